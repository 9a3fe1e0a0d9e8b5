/*
 * Checks the zone and server lists, server choice, the printed SDK settings, pay checked against a
 * balance, and the logout, switch, store-link, extra-SDK and exit commands. Each test registers an
 * account in its script before using it.
 */
using Xunit;

// Jobs 6 to 9 and 13: servers, config, pay, logout, switch, store, exit, SDK extras.
public class GameTests
{
    [Fact]
    public void ServersAndConfig()
    {
        using (Host host = new Host())
        {
            // Zone 2 server 201 lies outside the listed zone, and zone 9 server 999 is unknown.
            string output = host.Run("register sam pw\nzones\nservers 1\nserver 2 201\nserver 9 999\nserver 1 101\nconfig\n");
            Assert.Contains("GetZones zone 1 一区, zone 2 二区\n", output);
            Assert.Contains("GetServersByZoneID server 101 晨曦, server 102 星辰\n", output);
            // The first of the four expected results comes before any server command, so
            // registering alone already sets zone 1 server 102.
            Assert.Equal(new[] {
                "ServerConfigSuccess zone 1 一区, server 102 星辰", "ServerConfigSuccess zone 2 二区, server 201 远山",
                "ServerConfigFailed", "ServerConfigSuccess zone 1 一区, server 101 晨曦" },
                Host.Lines(output, "ServerConfigSuccess", "ServerConfigFailed"));
            // A failed choice must be followed straight away by its update message.
            Assert.Contains("ServerConfigFailed\nOnUpdateMessage 服务器信息配置失败.\n", output);
            // config prints the settings in a fixed order. U8_URL points at the host's own server,
            // so it is built from host.Port.
            Assert.Contains("AppID DaldanexBase\nChannelID 1\nChannelName Daldanex\nChannelUI DaldanexUI\nClientID 1\n" +
                "SHARE_URL https://share.example.com/daldanex\nAD 0\nBuyOnce 1\nShareEnable True\n" +
                "U8_URL http://127.0.0.1:" + host.Port + "/u8server/\nPayType 1\n", output);
        }
    }

    [Fact]
    public void PayNeedsTheBalance()
    {
        using (Host host = new Host())
        {
            Assert.Contains("PayFailed daldanex 支付余额不足\n", host.Run("register payer pw\npay 60 gem o1\n"));
            // Once 100 is credited, the first payment of 60 is expected to succeed, and the
            // second, which would need 120 in all, to fail.
            host.Server.Credit("payer", 100);
            Assert.Equal(new[] { "PaySuccess", "PayFailed daldanex 支付余额不足" },
                Host.Lines(host.Run("pay 60 gem o2\npay 60 gem o3\n"), "PaySuccess", "PayFailed"));
        }
    }

    [Fact]
    public void LogoutSwitchStoreExtrasAndExit()
    {
        using (Host host = new Host())
        {
            string output = host.Run("register tom pw\nlogout\nswitch\nopenurl\n" +
                "sdk SettingAppStoreURL {\"appStoreURL\": \"https://store.example.com/x\"}\nopenurl\n" +
                "submit 1 hero 5\nshare t http://u\ncenter\nexit\nconfig\n");
            // The second LogoutSuccess line is read, so this script must print at least two.
            Assert.StartsWith("LogoutSuccess {UserName=tom Password=pw ", Host.Lines(output, "LogoutSuccess")[1]);
            Assert.Single(Host.Lines(output, "SwitchLoginSuccess"));
            // Before the SettingAppStoreURL callback, openurl uses the default link; after it,
            // openurl uses the link the SDK sent.
            Assert.Equal(new[] { "OpenURL https://apps.example.com/daldanex", "OpenURL https://store.example.com/x" }, Host.Lines(output, "OpenURL"));
            Assert.Contains("ShowAccountCenter True\n", output);
            // submit and share print nothing of their own, so the test checks for them in
            // host.Log.
            Assert.Contains("Daldanex SDK run SubmitGameData!", host.Log);
            Assert.Contains("Daldanex SDK run Share!", host.Log);
            // the player quit: the last command never ran
            Assert.EndsWith("Exit True\n", output);
        }
    }
}
