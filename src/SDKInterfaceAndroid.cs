/*
 * Android implementation of the SDK layer: game-facing calls are passed to the current Unity
 * activity as Java method calls, mostly with a JSON string built from the parameter objects. Init
 * sends the shared appID, channelID and U8 URL through setParam. Name-and-password login,
 * register, fast register and unbind skip Java and go to SDKDaldanex's HTTP path. Every Java call
 * passes through a wrapper that catches and logs exceptions, so a failing call never reaches the
 * caller.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//因为安卓与iOS端可能使用不同的SDK，因此抽象一个中间层来单独处理
public class SDKInterfaceAndroid : SDKInterface
{
    /// <summary>
    /// The Unity player's current activity, taken once in the constructor and the target of every
    /// Java call.
    /// </summary>
    AndroidJavaObject jo;

    /// <summary>
    /// Calls a Java method that returns a value; if it throws, the error is logged and default(T)
    /// is returned, which for bool is false.
    /// </summary>
    T SDKCall<T>(string method, params object[] param)
    {
        try
        {
            return jo.Call<T>(method, param);
        }
        catch (Exception e)
        {
            Debugger.LogError("SDKCall<T> {0}", e);
        }
        return default(T);
    }

    void SDKCall(string method, params object[] param)
    {
        try
        {
            jo.Call(method, param);
        }
        catch (Exception e)
        {
            Debugger.LogError("SDKCall {0}", e);
        }
    }

    /// <summary>
    /// Reads the static currentActivity field of UnityPlayer; the AndroidJavaClass wrapper is
    /// disposed once the activity reference is held.
    /// </summary>
    public SDKInterfaceAndroid()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    public override void Init()
    {
        Debugger.Log("Android SDK Initialization!");
        base.Init();

        //Json
        string json = Json.Serialize(m_u8Param);
        // Base Init must run before this line, since it fills m_u8Param with the values serialized
        // here.
        SDKCall("setParam", json);
    }

    public override void LoginCustom(string customData)
    {
        Debugger.Log("Android SDK run Custom Data!");
        SDKCall("loginCustom", customData);
    }

    public override void Login()
    {
        Debugger.Log("Android SDK run Login!");
        SDKCall("login");
    }

    public override void SwitchLogin()
    {
        SDKCall("switchLogin");
    }

    public override void Pay(PayParams param)
    {
        Debugger.Log("Android SDK run Pay!");
        // Overwrites the caller's PayParams so every Android payment is sent as one item with no
        // coin count.
        param.BuyNum = 1;
        param.CoinNum = 0;
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("productId", param.ProductID);
        dict.Add("productName", param.ProductName);
        dict.Add("productDesc", param.ProductDesc);
        dict.Add("price", param.Price);
        dict.Add("buyNum", param.BuyNum);
        dict.Add("coinNum", param.CoinNum);
        dict.Add("serverId", param.ServerID);
        dict.Add("serverName", param.ServerName);
        dict.Add("roleId", param.RoleID);
        dict.Add("roleName", param.RoleName);
        dict.Add("roleLevel", param.RoleLevel);
        dict.Add("vip", param.Vip);
        dict.Add("orderID", param.OrderID);
        dict.Add("extension", param.Extension);
        string json = Json.Serialize(dict);
        SDKCall("pay", json);
    }

    public override bool Logout()
    {
        Debugger.Log("Android SDK run Logout!");
        // A failed isSupportLogout call yields false, so logout is then reported as unsupported
        // and skipped.
        if (!IsSupportLogout())
        {
            return false;
        }
        SDKCall("logout");
        return true;
    }

    public override bool SDKExit()
    {
        Debugger.Log("Android SDK run Exit!");
        if (!IsSupportExit())
        {
            return false;
        }
        SDKCall("exit");
        return true;
    }

    public override bool ShowAccountCenter()
    {
        Debugger.Log("Android SDK run ShowAccountCenter!");
        if (!IsSupportAccountCenter())
        {
            return false;
        }
        SDKCall("showAccountCenter");
        return true;
    }

    /// <summary>
    /// Key spellings differ from Pay's JSON (roleID and serverID here, roleId and serverId there);
    /// each must match what its Java method reads.
    /// </summary>
    public override void SubmitGameData(GameParams param)
    {
        Debugger.Log("Android SDK run SubmitGameData!");
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("dataType", param.DataType);
        dict.Add("roleID", param.RoleID);
        dict.Add("roleName", param.RoleName);
        dict.Add("roleLevel", param.RoleLevel);
        dict.Add("serverID", param.ServerID);
        dict.Add("serverName", param.ServerName);
        dict.Add("moneyNum", param.MoneyNum);
        dict.Add("roleCreateTime", param.RoleCreateTime);
        string json = Json.Serialize(dict);
        SDKCall("submitExtraData", json);
    }

    /// <summary>
    /// Each support query asks the Java side and falls back to false if the call throws.
    /// </summary>
    public override bool IsSupportExit()
    {
        return SDKCall<bool>("isSupportExit");
    }

    public override bool IsSupportAccountCenter()
    {
        return SDKCall<bool>("isSupportAccountCenter");
    }

    public override bool IsSupportLogout()
    {
        return SDKCall<bool>("isSupportLogout");
    }

    public override void Share(ShareParams param)
    {
        Debugger.Log("Android SDK run Share!");
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("title", param.Title);
        dict.Add("titleUrl", param.TitleURL);
        dict.Add("sourceName", param.SourceName);
        dict.Add("sourceUrl", param.SourceURL);
        dict.Add("content", param.Content);
        dict.Add("url", param.URL);
        dict.Add("imgUrl", param.ImageURL);
        dict.Add("dialogMode", param.DialogMode);
        dict.Add("notifyIcon", param.NotifyIcon);
        dict.Add("notifyIconText", param.NotifyIconText);
        dict.Add("comment", param.Comment);
        string json = Json.Serialize(dict);
        SDKCall("share", json);
    }

    public override void ClearSdkToken()
    {
        Debugger.Log("Android SDK run ClearSdkToken!");
        SDKCall("clearSdkToken");
    }

    /// <summary>
    /// Unbinding goes through the HTTP path rather than Java.
    /// </summary>
    public override void UnBindUser(string u8ID)
    {
        Debugger.Log("Android SDK run UnBindUser!");
        Singleton<SDKDaldanex>.Instance.UnBindUser(u8ID);
    }

    public override void Login(string name, string pwd)
    {
        Debugger.Log("Android SDK run Login with name and password!");
        Singleton<SDKDaldanex>.Instance.Login(name, pwd);
    }

    public override void FastRegister()
    {
        Debugger.Log("Android SDK run Fast Register!");
        Singleton<SDKDaldanex>.Instance.FastRegister();
    }

    public override void Register(string name, string pwd)
    {
        Debugger.Log("Android SDK run Register!");
        Singleton<SDKDaldanex>.Instance.Register(name, pwd);
    }
}
