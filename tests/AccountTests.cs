using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Jobs 2 to 5 and 14: register, login, auto-login, guest, notice.
public class AccountTests
{
    [Fact]
    public void RegisterLogsInAndTheNextStartLogsInByItself()
    {
        using (Host host = new Host())
        {
            string output = host.Run("register alice pw1\n");
            Assert.Single(Host.Lines(output, "RegisterSuccess"));
            Assert.Contains("LoginSuccess {U8ID=1001 SDKUserID=1001 ", output);
            Assert.Contains("PayInit {U8ID=1001 ", output);
            Assert.Contains("ServerConfigSuccess zone 1 一区, server 102 星辰\n", output);
            Assert.Contains("UserName=\"alice\"", File.ReadAllText(Path.Combine(host.Persistent, "config.xml")));

            output = host.Run("");
            Assert.Contains("AutoLogin {UserName=alice Password=pw1 GameZone=1 GameServer=102 ", output);
            Assert.Contains("UserName=alice SDKUserName=alice ", Host.Lines(output, "LoginSuccess").Single());
            Assert.Contains("ServerConfigSuccess zone 1 一区, server 102 星辰\n", output);
        }
    }

    [Fact]
    public void TakenNameWrongPasswordAndEmptyFields()
    {
        using (Host host = new Host())
        {
            Assert.Contains("RegisterFailed daldanex 注册失败 用户已存在\n", host.Run("register carol pw\nregister carol pw\n"));
            // another phone, which has not saved carol
            string output = host.Run("login carol\nlogin carol wrong\n", Host.NewFolder());
            Assert.Single(Host.Lines(output, "LogoutSuccess"));
            Assert.Equal(new[] { "LoginFailed daldanex 登录验证失败", "LoginReTry" }, Host.Lines(output, "LoginFailed", "LoginReTry", "LoginSuccess"));
        }
    }

    [Fact]
    public void GuestIsRegisteredOnceAndKnownAsGuestAfterEnteringTheGame()
    {
        using (Host host = new Host())
        {
            string output = host.Run("guest\nguest\nenter\n");
            string guest = Regex.Match(Host.Lines(output, "RegisterSuccess").Single(), @"UserName=(GUEST_\w{6}) ").Groups[1].Value;
            Assert.Equal(2, Host.Lines(output, "LoginSuccess").Count(l => l.Contains(" UserName=" + guest + " ")));
            Assert.Empty(Host.Lines(output, "GuestLoginSuccess"));

            Assert.Contains(" UserName=" + guest + " ", Host.Lines(host.Run(""), "GuestLoginSuccess").Single());
        }
    }

    [Fact]
    public void NoticeShowsOncePerVersion()
    {
        using (Host host = new Host())
        {
            string output = host.Run("register erin pw\nlogin erin pw\n");
            Assert.Equal(2, Host.Lines(output, "LoginSuccess").Length);
            Assert.Equal(new[] { "LoginNoticeUI 维护公告: 12月15日 02:00-04:00 停服维护." }, Host.Lines(output, "LoginNoticeUI"));
        }
    }
}
