/*
 * Receives SDK events as JSON strings on a single persistent scene object. It forwards login,
 * logout, switch, payment and app-store events to the GameLogin singleton. InitCallback must run
 * before the native side sends messages, because it creates or finds that object and keeps it
 * across scene loads. OnLoginSuc validates the payload, builds LoginParams and reports success or
 * failure, while several handlers only log.
 */
using System;
using UnityEngine;

public class SDKCallback : MonoBehaviour
{
	private static SDKCallback _instance;
	private static object _lock = new object ();

	/// <summary>
	/// Looks the object up by name first, so a second call, or an object made elsewhere, is reused.
	/// The lock guards only the check-and-create step, not the callbacks.
	/// </summary>
	public static SDKCallback InitCallback()
	{
		lock(_lock)
		{
			if (_instance == null)
			{
				GameObject callback = GameObject.Find("(eyeahsdk_callback)");
				if (callback == null)
				{
					callback = new GameObject ("(eyeahsdk_callback)");
					GameObject.DontDestroyOnLoad(callback);
					_instance = callback.AddComponent<SDKCallback>();
				}
				else
					_instance = callback.GetComponent<SDKCallback>();
			}
			return _instance;
        }
	}

	public void OnInitSuc(string jsonData) 
	{
		Debugger.Log("[U8 SDK Callback] OnInitSuc value={0}", jsonData);
	}
	
	public void OnLoginSuc(string jsonData)
	{ 
        Debugger.Log("[U8 SDK Callback] OnLoginSuc");

        var dataDict = Singleton<JsonSerialize>.Instance.DecodeJsonToDict(jsonData);
        if (dataDict == null)
        {
            Singleton<GameLogin>.Instance.LoginFailed(SDKConsts.LOGIN_CHECK_FAILED);
            return;
        }
        object obj = null;
        // A missing success flag counts as success; only an explicit false fails the login.
        if (dataDict.TryGetValue(SDKConsts.IS_SUCCESS, out obj) && !Convert.ToBoolean(obj))
        {
            Singleton<GameLogin>.Instance.LoginFailed(SDKConsts.LOGIN_CHECK_FAILED);
            return;
        }

        object isSwitchAccount = null;
        //有些平台是需要在objectvie-C层实现登出的
        //objectvie-C层判断是切换账号就不回传给c#层的
        if (!dataDict.TryGetValue(SDKConsts.SDK_SWITCH_ACCOUNT, out isSwitchAccount))
        {
            // Without the switch flag, the login is treated as a fresh login rather than an
            // account switch.
            isSwitchAccount = false;
			Debugger.Log("iOS切换账号直接在objective-c层实现");
        }

        // These five keys must be present, because the indexer throws KeyNotFoundException
        // otherwise and nothing here catches it.
        var userID = dataDict[SDKConsts.USER_ID].ToString();
        var sdkUserID = dataDict[SDKConsts.SDK_USER_ID].ToString();
        var userName = dataDict[SDKConsts.USER_NAME].ToString();
        var sdkUsername = dataDict[SDKConsts.SDK_USER_NAME].ToString();
        var token = dataDict[SDKConsts.USER_TOKEN].ToString();
        Debugger.Log(SDKConsts.LOGIN_CHECK_SUCCESS);

		LoginParams par = new LoginParams
		{
			U8ID = userID,
			Token = token,
			UserName = userName,
			SDKUserName = sdkUsername,
			SDKUserID = sdkUserID,
			IsSwitchAccount = Convert.ToBoolean(isSwitchAccount),
			IsGuest = false
		};

		// The token is replaced by asterisks in the log so it is not written out.
		Debugger.Log("U8ID = {0} Token = {1} UserName = {2} SDKUserName = {3} SDKUserID = {4} IsSwitchAccount = {5} IsVisitor = {6}",par.U8ID,"***",par.UserName,par.SDKUserName,par.SDKUserID,par.IsSwitchAccount,par.IsGuest);
        
		Singleton<GameLogin>.Instance.LoginSucceeded(par);
	}

    public void OnSwitchLogin(string jsonData)
    {
        Debugger.Log("[U8 SDK Callback] OnSwitchLogin value={0}", jsonData);

        // Switch and logout payloads are only logged; GameLogin is called without them.
        Singleton<GameLogin>.Instance.SwitchLogined();
    }

	public void OnLogout(string jsonData) 
	{ 
		Debugger.Log("[U8 SDK Callback] OnLogout value={0}", jsonData);
		
        Singleton<GameLogin>.Instance.Logouted();
	}
	
	public void OnPaySuc(string jsonData)
	{ 
		Debugger.Log("[U8 SDK Callback] OnPaySuc value={0}", jsonData);

        Singleton<GameLogin>.Instance.PaySucceeded();
	}

    public void OnPayFailure(string jsonData)
    { 
        Debugger.Log("[U8 SDK Callback] OnPayFailure value={0}", jsonData);

        Singleton<GameLogin>.Instance.PayFailed(jsonData);
    }

	public void OnUserLoginFailed(string jsonData)
	{
		Debugger.Log("[U8 SDK Callback] OnUserLoginFailed value={0}", jsonData); 

		Singleton<GameLogin>.Instance.LoginFailed(jsonData);
	}

	public void OnRegister(string jsonData) 
	{
		Debugger.Log("[daldanex SDK Callback] OnRegister value={0}", jsonData);
	}
	public void OnFastRegister(string jsonData) 
	{
		Debugger.Log("[daldanex SDK Callback] OnFastRegister value={0}", jsonData);
	}
	public void OnLogin(string jsonData) 
	{
		Debugger.Log("[daldanex SDK Callback] OnLogin value={0}", jsonData);
	}

    public void SettingAppStoreURL(string jsonData)
    {
        var dictData = Singleton<JsonSerialize>.Instance.DecodeJsonToDict(jsonData);
        object obj = null;
        // A missing appStoreURL key leaves obj null, and then nothing is forwarded.
        dictData.TryGetValue("appStoreURL", out obj);
        if (obj != null)
            Singleton<GameLogin>.Instance.SettingAppStoreURL(obj.ToString());
    }

}
