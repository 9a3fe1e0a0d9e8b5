#if UNITY_ANDROID
using Xunit;

// Jobs 12 and 13 on the Android player (built with UNITY_ANDROID): the SDK's calls reach the Java side.
public class AndroidTests
{
    [Fact]
    public void CallsReachTheJavaSideAndAccountsStillUseTheServer()
    {
        using (Host host = new Host())
        {
            string output = host.Run("register dan pw\nsubmit 1 hero 5\nshare t http://u\ncenter\npay 6 gem o1\ncustom WeChat\nswitch\n");
            const string activity = "AndroidJavaObject com.unity3d.player.UnityPlayer.currentActivity.";
            Assert.Contains(activity + "setParam({\"appID\":2,\"channelID\":1,\"u8URL\":\"http://127.0.0.1:" + host.Port + "/u8server/\"})\n", output);
            Assert.Contains("LoginSuccess {U8ID=1001 ", output);
            Assert.Contains(activity + "submitExtraData({\"dataType\":0,\"roleID\":\"1\",\"roleName\":\"hero\",\"roleLevel\":\"5\",", output);
            Assert.Contains(activity + "share({\"title\":\"t\",", output);
            Assert.Contains(activity + "isSupportAccountCenter()\nShowAccountCenter False\n", output);
            Assert.Contains(activity + "pay({\"productId\":\"gem\",\"productName\":null,\"productDesc\":null,\"price\":6,\"buyNum\":1,", output);
            Assert.Contains(activity + "loginCustom(WeChat)\n", output);
            Assert.Contains(activity + "switchLogin()\n", output);
        }
    }
}
#endif
