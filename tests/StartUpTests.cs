/*
 * Checks what start-up prints on a first run, and how it fails when the server list can't be
 * fetched, config.xml is broken or incomplete, or sdkconfig.txt is missing. Each test writes or
 * deletes files in host.Streaming or host.Persistent before calling Run to set up its case.
 */
using System.IO;
using System.Linq;
using Xunit;

// Job 1: start-up, and its error paths.
public class StartUpTests
{
    [Fact]
    public void FirstRunEndsInOwnLoginScreen()
    {
        using (Host host = new Host())
        {
            // An empty script runs only start-up. Lines are compared up to MivaRexUI with the
            // OnUpdateMessage prefix removed, because the last line carries no prefix.
            string[] lines = host.Run("").Split('\n');
            Assert.Equal(new[] {
                "配置游戏信息...", "游戏信息配置成功.", "下载服务器列表...", "等待中... ...", "服务器列表下载成功.",
                "配置帐号信息...", "帐号信息无法配置.第一次登录需注册.", "开始登录...", "MivaRexUI" },
                lines.Take(System.Array.IndexOf(lines, "MivaRexUI") + 1).Select(l => l.Replace("OnUpdateMessage ", "")));
        }
    }

    [Fact]
    public void ConfigReadsOwnSdkConfigAndMissingServerListStopsStartUp()
    {
        // With serve false and server_url on port 1, the last update message is expected to be the
        // server-list error.
        using (Host host = new Host(serve: false))
        {
            File.WriteAllText(Path.Combine(host.Streaming, "sdkconfig.txt"), "{\"AppID\":4,\"channelID\":7,\"channelName\":\"XiaoMi\",\"sdkUI\":2," +
                "\"clientID\":3,\"server_url\":\"http://127.0.0.1:1/list.xml\",\"notice_url\":\"http://127.0.0.1:1/n.json\"," +
                "\"appstore_url\":\"https://a\",\"share_url\":\"https://s\",\"ad\":1,\"buyOnce\":0,\"ShareEnable\":0}");
            string output = host.Run("config\n");
            Assert.Equal("OnUpdateMessage 服务器列表配置错误.", Host.Lines(output, "OnUpdateMessage").Last());
            // AppID 4 is expected as MC, sdkUI 2 as SDKWithoutUI, and ShareEnable 0 as False.
            Assert.Contains("AppID MC\nChannelID 7\nChannelName XiaoMi\nChannelUI SDKWithoutUI\nClientID 3\nSHARE_URL https://s\nAD 1\nBuyOnce 0\nShareEnable False\n", output);
        }
    }

    [Fact]
    public void MissingSdkConfigRetriesAndBrokenAccountFileFails()
    {
        using (Host host = new Host())
        {
            // The XML is cut off partway, so it can't be parsed.
            File.WriteAllText(Path.Combine(host.Persistent, "config.xml"), "<Config><Accounts");
            Assert.Contains("OnUpdateMessage 帐号信息配置失败.", host.Run(""));
            // an account with no zone, then settings with no music
            foreach (string config in new[] { "<Account UserName=\"a\" Password=\"p\" LastServer=\"101\" /></Accounts>",
                "</Accounts><Settings Agreement=\"True\" SoundSfx=\"True\" />" })
            {
                // Each variant is well formed but lacks a field: the account has no zone, or the
                // settings have no music. Each must still fail.
                File.WriteAllText(Path.Combine(host.Persistent, "config.xml"), "<Config><Accounts LastAccount=\"a\">" + config + "</Config>");
                Assert.Contains("OnUpdateMessage 帐号信息配置失败.", host.Run(""));
            }
            File.Delete(Path.Combine(host.Streaming, "sdkconfig.txt"));
            string[] messages = Host.Lines(host.Run(""), "OnUpdateMessage");
            Assert.Contains("OnUpdateMessage 游戏信息配置失败.", messages);
            // With sdkconfig.txt gone, configuring is expected to be tried more than once before
            // it fails.
            Assert.True(messages.Count(m => m == "OnUpdateMessage 配置游戏信息...") > 1);
        }
    }
}
