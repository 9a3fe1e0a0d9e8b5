/*
 * Drives the game host with scripted console commands and checks the messages the game prints in
 * reply. Lines that start with "sdk" stand in for callbacks from the channel SDK. WeChatLogin
 * builds one successful login callback with a chosen userID, so a test can log in as a new account
 * or one already in use. The binding test runs three scripts on one host, and the later two get
 * new folders of their own.
 */
using Xunit;

// Jobs 10 and 11: third-party login and binding, and the channel SDK's messages.
public class ChannelSdkTests
{
    static string WeChatLogin(string userID)
    {
        // The trailing newline ends the command. The fixed sdk fields are the values the
        // LoginSuccess assertion expects to see echoed back.
        return "sdk OnLoginSuc {\"userID\": \"" + userID + "\", \"sdkUserID\": \"wx9\", \"username\": \"wx\", \"sdkUsername\": \"wxname\", \"token\": \"tk\"}\n";
    }

    [Fact]
    public void ChannelSdkMessages()
    {
        using (Host host = new Host())
        {
            // The second OnLoginSuc has isSuc false, so both it and OnUserLoginFailed are expected
            // to print a failure and then a retry.
            string output = host.Run("custom WeChat\n" + WeChatLogin("900") + "sdk OnLoginSuc {\"isSuc\": false}\nsdk OnUserLoginFailed oops\n" +
                "sdk OnLogout {}\nsdk OnSwitchLogin {}\nsdk OnPaySuc {}\nsdk OnPayFailure no\n");
            Assert.Contains("LoginSuccess {U8ID=900 SDKUserID=wx9 Token=tk UserName=wx SDKUserName=wxname IsSwitchAccount=False LoginPlatform=WeChat IsGuest=False}\n", output);
            Assert.Equal(new[] { "LoginFailed U8返回登录失败", "LoginReTry", "LoginFailed oops", "LoginReTry" }, Host.Lines(output, "LoginFailed", "LoginReTry"));
            Assert.StartsWith("LogoutSuccess {UserName=wxname ", Host.Lines(output, "LogoutSuccess")[0]);
            Assert.Equal(new[] { "SwitchLoginSuccess", "PaySuccess", "PayFailed no" }, Host.Lines(output, "SwitchLoginSuccess", "PaySuccess", "PayFailed"));
        }
    }

    [Fact]
    public void GuestBindsAndUnbinds()
    {
        using (Host host = new Host())
        {
            // The guest enters the game before binding, which gives the guest game data. The later
            // scripts reuse this prefix.
            string bind = "guest\nenter\nguest\nbind WeChat\n" + WeChatLogin("900");
            string output = host.Run(bind + "bind WeChat\n" + WeChatLogin("901") + "unbind 999\n");
            Assert.Single(Host.Lines(output, "GuestLoginSuccess"));
            // Binding account 901 after 900 is expected to fail as already bound. Unbinding 999 is
            // expected to fail.
            Assert.Equal(new[] { "BindSucceeded", "BindFailedBinded daldanex 游客帐号已被绑定过", "UnBindUserFailed" },
                Host.Lines(output, "BindSucceeded", "BindFailedBinded", "BindFailedHaveData", "BindFailed", "UnBindUserSucceeded", "UnBindUserFailed"));
            // another guest, on another phone, binding the account that the first guest has bound
            output = host.Run(bind + "unbind 900\n", Host.NewFolder());
            Assert.Equal(new[] { "BindFailedHaveData daldanex 正式帐号已有游戏数据", "UnBindUserSucceeded" },
                Host.Lines(output, "BindFailedHaveData", "UnBindUserSucceeded"));
            // a new guest, not yet in the game, binds at once
            output = host.Run("guest\nbind WeChat\n" + WeChatLogin("902"), Host.NewFolder());
            Assert.Single(Host.Lines(output, "BindSucceeded"));
        }
    }
}
