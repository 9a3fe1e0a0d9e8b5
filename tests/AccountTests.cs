/*
 * End-to-end tests of the login flow: each test feeds typed commands to the example host through
 * host.Run, then checks the callback lines printed and the files left behind. Runs on one host
 * share saved state unless another folder is passed, and the first account registered is expected
 * as id 1001.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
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
            string output = host.Run("login carol\nlogin carol wrong\nlogin carol pw\n", Host.NewFolder());
            Assert.Equal(2, Host.Lines(output, "LogoutSuccess").Length);
            string[] lines = Host.Lines(output, "LoginFailed", "LoginReTry", "LoginSuccess");
            // Three logins yield exactly three matching lines, so only one of the first two
            // attempts (empty password, then wrong password) reports a failure with a retry
            // prompt.
            Assert.Equal(new[] { "LoginFailed daldanex 登录验证失败", "LoginReTry" }, lines.Take(2));
            // the retyped password, not the mistyped one that the first try kept
            Assert.StartsWith("LoginSuccess {U8ID=1001 ", lines.Skip(2).Single());
        }
    }

    [Fact]
    public void FailedLoginOrTokenRequestIsALoginFailure()
    {
        using (Host host = new Host(serve: false))
        using (HttpListener auth = new HttpListener())
        {
            // an auth server that lets only "ok" log in and fails every other request but the server list
            auth.Prefixes.Add("http://127.0.0.1:" + host.Port + "/");
            auth.Start();
            string list = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "serverlist.xml"))
                .Replace("{address}", "127.0.0.1").Replace("{port}", host.Port.ToString());
            Task.Run(() =>
            {
                while (true)
                {
                    HttpListenerContext context = auth.GetContext();
                    string path = context.Request.Url.AbsolutePath, body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    // A login for "ok" succeeds with id 1, but its token request gets an empty 500
                    // reply, like every other path except the list. The "&" keeps a longer name
                    // such as "okay" from matching.
                    string answer = path.EndsWith("serverlist.xml") ? list
                        : path.EndsWith("daldanex/login") && body.Contains("userName=ok&") ? "{\"result\":0,\"id\":1}" : "";
                    context.Response.StatusCode = answer == "" ? 500 : 200;
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
            // A failed auth login and a failed token request both end as LoginFailed plus
            // LoginReTry, with no LoginSuccess.
            Assert.Equal(new[] { "LoginFailed daldanex 登录验证失败", "LoginReTry", "LoginFailed daldanex u8 Token 验证失败", "LoginReTry" },
                Host.Lines(host.Run("login bad pw\nlogin ok pw\n"), "LoginFailed", "LoginReTry", "LoginSuccess"));
        }
    }

    [Fact]
    public void GuestIsRegisteredOnceAndKnownAsGuestAfterEnteringTheGame()
    {
        using (Host host = new Host())
        {
            string output = host.Run("guest\nguest\nenter\n");
            // Exactly one RegisterSuccess across two guest commands shows the guest account is
            // made once and reused. Its name is GUEST_ followed by six word characters.
            string guest = Regex.Match(Host.Lines(output, "RegisterSuccess").Single(), @"UserName=(GUEST_\w{6}) ").Groups[1].Value;
            Assert.Equal(2, Host.Lines(output, "LoginSuccess").Count(l => l.Contains(" UserName=" + guest + " ")));
            // Entering the game in this run does not yet report a guest login; the next Run must
            // report it.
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
            // Register logs in and the explicit login logs in again, yet the notice shows only
            // once.
            Assert.Equal(2, Host.Lines(output, "LoginSuccess").Length);
            Assert.Equal(new[] { "LoginNoticeUI 维护公告: 12月15日 02:00-04:00 停服维护." }, Host.Lines(output, "LoginNoticeUI"));
        }
    }
}
