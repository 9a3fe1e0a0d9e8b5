/*
 * Talks to the U8 server over HTTP form posts for account and payment work: register,
 * name-and-password login, token fetch, guest binding, payment and unbinding. Init must run first,
 * since it builds every endpoint URL from GameLogin's U8_URL. Each request builds a WWWForm, posts
 * it through URLPost, and a result method parses the JSON reply into a dictionary and reports the
 * outcome to GameLogin. Login is a two-step chain: a successful login reply is sent whole as the
 * extension of a token request, and the token reply becomes the LoginParams. Between calls only
 * the URLs and the id from the last login reply are kept.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

//因为安卓与iOS端可能使用不同的SDK，因此抽象一个中间层来单独处理
public class SDKDaldanex : Singleton<SDKDaldanex>
{
    /// <summary>
    /// All URLs stay empty until Init runs; register and login check for that and return without
    /// posting or calling back.
    /// </summary>
    string m_daldanexRegisterURL = "";
    string m_mivaRexURL = "";
    string m_daldanexTokenURL = "";
    string m_daldanexPayURL = "";
    string m_daldanexBindGuestURL = "";
    string m_daldanexUnBindUserURL = "";
    /// <summary>
    /// Filled from the "id" field of a successful login reply and copied into LoginParams.SDKUserID
    /// when the token reply arrives.
    /// </summary>
    string m_sdkUserID = "";

    /// <summary>
    /// Casts GameLogin's APP_ID enum to its number, e.g. APP_ID.MC gives 4; this number goes into
    /// the token form and its sign.
    /// </summary>
    int AppID
    {
        get { return (int)Singleton<GameLogin>.Instance.AppID; }
    }

    /// <summary>
    /// Picks the per-app key for the current APP_ID; an id with no case, such as None, logs an
    /// error and yields an empty string.
    /// </summary>
    string AppKey
    {
        get
        {
            string appKey = "";
            switch (Singleton<GameLogin>.Instance.AppID)
            {
                case APP_ID.PVM:
                    appKey = "YOUR_PVM_APP_KEY";
                    break;
                case APP_ID.DaldanexBase:
                    appKey = "YOUR_BASE_APP_KEY";
                    break;
                case APP_ID.CodeGame:
                    appKey = "YOUR_CODEGAME_APP_KEY";
                    break;
                case APP_ID.MC:
                    appKey = "YOUR_MC_APP_KEY";
                    break;
                case APP_ID.MineSweeping:
                    appKey = "YOUR_MINESWEEPING_APP_KEY";
                    break;
                case APP_ID.TT:
                    appKey = "YOUR_TT_APP_KEY";
                    break;
                default:
                    Debugger.LogError("Daldanex SDK App key is not existed!");
                    break;
            }
            return appKey;
        }
    }

    /// <summary>
    /// Builds the six endpoint URLs by appending fixed paths to U8_URL, so U8_URL must already end
    /// with a separator for the paths to join correctly.
    /// </summary>
    public void Init()
    {
        Debugger.Log("Daldanex SDK Common Init!");
        
        string u8URL = Singleton<GameLogin>.Instance.U8_URL;
        m_daldanexRegisterURL = string.Format("{0}daldanex/register", u8URL);
        m_mivaRexURL = string.Format("{0}daldanex/login", u8URL);
        m_daldanexTokenURL = string.Format("{0}user/getToken", u8URL);
        m_daldanexPayURL = string.Format("{0}daldanex/pay", u8URL);
        m_daldanexBindGuestURL = string.Format("{0}user/bindGuest", u8URL);
        m_daldanexUnBindUserURL = string.Format("{0}user/unBindUser", u8URL);

        Debugger.Log("U8URL={0}", u8URL);
        Debugger.Log("RegisterURL={0}", m_daldanexRegisterURL);
        Debugger.Log("LoginURL={0}", m_mivaRexURL);
        Debugger.Log("TokenURL={0}", m_daldanexTokenURL);
        Debugger.Log("PayURL={0}", m_daldanexPayURL);
        Debugger.Log("BindGuestURL={0}", m_daldanexBindGuestURL);
        Debugger.Log("m_daldanexUnBindUserURL={0}", m_daldanexUnBindUserURL);

        Debugger.Log("AppID={0}", AppID);
        // Logs only whether a key was found, not the key itself.
        Debugger.Log("AppKey set={0}", !string.IsNullOrEmpty(AppKey));
        Debugger.Log("ChannelID={0}", Singleton<GameLogin>.Instance.ChannelID);
        Debugger.Log("AD={0}", Singleton<GameLogin>.Instance.AD);
    }

    /// <summary>
    /// Entry point for account login; empty name or password logs a warning and returns with no
    /// GameLogin callback.
    /// </summary>
    public void Login(string name, string pwd)
    {
        Debugger.Log("Daldanex SDK Common run Login with name and password!");

        if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(pwd))
        {
            Debugger.LogWarning("name = {0} pwd empty = {1} ", name, string.IsNullOrEmpty(pwd));
            return;
        }

        MivaRex(name, pwd);
    }

    /// <summary>
    /// Creates a guest account: a "GUEST_" name with a random suffix and a random password,
    /// registered through the same path as Register.
    /// </summary>
    public void FastRegister()
    {
        Debugger.Log("Daldanex SDK Common run Fast Register!");
        
        string name = "GUEST_" + Singleton<LoginUtils>.Instance.GetRandomString(6);
        string pwd = GenerateGuestPassword();
        DaldanexRegister(name, pwd);
    }

    /// <summary>
    /// Draws 8 bytes from a cryptographic generator and renders them as 16 lowercase hex digits.
    /// </summary>
    string GenerateGuestPassword()
    {
        byte[] bytes = new byte[8];
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            rng.GetBytes(bytes);
        }
        // BitConverter gives pairs like "1F-A0-..."; removing dashes and lowering case turns bytes
        // 0x1F, 0xA0 into "1fa0".
        return BitConverter.ToString(bytes).Replace("-", "").ToLower();
    }

    public void Register(string name, string pwd)
    {
        Debugger.Log("Daldanex SDK Common run Register!");
        DaldanexRegister(name, pwd);
    }

    /// <summary>
    /// Posts the name and hashed password to the register URL; the callback closes over the plain
    /// name and password so they can be handed back on success.
    /// </summary>
    void DaldanexRegister(string name, string pwd)
    {
        if (string.IsNullOrEmpty(m_daldanexRegisterURL))
        {
            return;
        }

        Debugger.Log("check register: " + name);
        
        WWWForm form = new WWWForm();
        form.AddField(SDKConsts.USER_NAME2, name);
        form.AddField(SDKConsts.USER_PASSWORD, Network.MD5Hash(pwd));
        URLPost.Instance.Post(m_daldanexRegisterURL, form, delegate(object obj)
        {
            DaldanexRegisterResult(obj, name, pwd);
        });
    }

    /// <summary>
    /// Null reply, unparsable JSON or a missing result field all report the generic register
    /// failure.
    /// </summary>
    void DaldanexRegisterResult(object obj, string name, string pwd)
    {
        if (obj == null)
        {
            Singleton<GameLogin>.Instance.RegisterFailed(SDKConsts.DALDANEX_REGISTER_CHECK_FAILED);
            return;
        }

        Debugger.Log("check register result: " + obj.ToString());

        Dictionary<string, object> dict = Singleton<JsonSerialize>.Instance.DecodeJsonToDict(obj.ToString());
        object retObj = null;
        if (dict != null)
            dict.TryGetValue(SDKConsts.RESULT, out retObj);
        if (retObj == null)
        {
            Singleton<GameLogin>.Instance.RegisterFailed(SDKConsts.DALDANEX_REGISTER_CHECK_FAILED);
            return;
        }

        // Result "0" is success, "1" a failed check, "2" a name already taken.
        switch (retObj.ToString())
        {
            case "0":
                {
                    Debugger.Log(SDKConsts.DALDANEX_REGISTER_CHECK_SUCCESS);
                    RegisterParams param = new RegisterParams();
                    param.UserName = name;
                    // The plain password is returned, not the hash that was posted, so the caller
                    // can log in with it.
                    param.Password = pwd;
                    Singleton<GameLogin>.Instance.RegisterSucceeded(param); 
                }
                break;
            case "1":
                {
                    Singleton<GameLogin>.Instance.RegisterFailed(SDKConsts.MIVAREX_CHECK_FAILED);
                }
                break;
            case "2":
                {
                    Singleton<GameLogin>.Instance.RegisterFailed(SDKConsts.DALDANEX_REGISTER_CHECK_FAILED_USER_ALREADY);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// First step of login: posts name and hashed password; the reply is turned into a string
    /// before parsing.
    /// </summary>
    void MivaRex(string name, string pwd)
    {
        if (string.IsNullOrEmpty(m_mivaRexURL))
        {
            return;
        }

        Debugger.Log("check login: " + name);

        WWWForm form = new WWWForm();
        form.AddField(SDKConsts.USER_NAME2, name);
        form.AddField(SDKConsts.USER_PASSWORD, Network.MD5Hash(pwd));
        URLPost.Instance.Post(m_mivaRexURL, form, delegate(object obj)
        {
            string strRet = Convert.ToString(obj);
            MivaRexResult(strRet);
        });
    }

    /// <summary>
    /// On result "0" moves to the token step; "1" and "2" report distinct failures; a reply that
    /// does not parse or lacks a result reports the check failure.
    /// </summary>
    void MivaRexResult(string value)
    {
        Debugger.Log("check login result: " + value);
        Dictionary<string, object> dict = Singleton<JsonSerialize>.Instance.DecodeJsonToDict(value);
        if (dict == null)
        {
            Singleton<GameLogin>.Instance.LoginFailed(SDKConsts.MIVAREX_CHECK_FAILED);
            return;
        }

        object retObj = null;
        dict.TryGetValue(SDKConsts.RESULT, out retObj);
        if (retObj == null)
        {
            Singleton<GameLogin>.Instance.LoginFailed(SDKConsts.MIVAREX_CHECK_FAILED);
            return;
        }

        switch (retObj.ToString())
        {
            case "0":
                {
                    Debugger.Log(SDKConsts.MIVAREX_CHECK_SUCCESS);
                    // The whole raw login reply, not just a field, is forwarded as the token
                    // request's extension.
                    DaldanexToken(value);
                }
                break;
            case "1":
                {
                    Singleton<GameLogin>.Instance.LoginFailed(SDKConsts.MIVAREX_CHECK_FAILED);
                }
                break;
            case "2":
                {
                    Singleton<GameLogin>.Instance.LoginFailed(SDKConsts.MIVAREX_CHECK_EXCEPTION);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Takes the login reply, keeps its "id" for later, and posts appID, channelID and the reply as
    /// extension, signed so the server can check them.
    /// </summary>
    void DaldanexToken(string extension)
    {
        Debugger.Log("check token: " + extension);

        Dictionary<string, object> dict = Singleton<JsonSerialize>.Instance.DecodeJsonToDict(extension);
        object idObj = null;
        if (dict.TryGetValue(SDKConsts.SDK_USER_ID2, out idObj))
        {
            m_sdkUserID = idObj.ToString();
        }

        WWWForm form = new WWWForm();
        form.AddField(SDKConsts.TOKEN_APP_ID, AppID);
        form.AddField(SDKConsts.TOKEN_CHANNEL_ID, Singleton<GameLogin>.Instance.ChannelID);
        form.AddField(SDKConsts.EXTENSION, extension);
        // The sign is MD5 over keys and values joined with no separators, then the app key; with
        // AppID 2 and ChannelID 3 the hashed text is "appID=2channelID=3extension=" plus the reply
        // plus the key.
        string sign = Network.MD5Hash(SDKConsts.TOKEN_APP_ID + "="
            + AppID + SDKConsts.TOKEN_CHANNEL_ID
            + "=" + Singleton<GameLogin>.Instance.ChannelID + SDKConsts.EXTENSION
            + "=" + extension + AppKey);
        form.AddField(SDKConsts.TOKEN_SIGN, sign);
        URLPost.Instance.Post(m_daldanexTokenURL, form, delegate(object obj)
        {
            string strRet = Convert.ToString(obj);
            DaldanexTokenResult(strRet);
        });
    }

    /// <summary>
    /// Only state "1" with a "data" object counts as success; any other state, a missing state or
    /// missing data reports the token failure.
    /// </summary>
    void DaldanexTokenResult(string value)
    {
        Debugger.Log("check token result: " + value);
        Dictionary<string, object> dict = Singleton<JsonSerialize>.Instance.DecodeJsonToDict(value);
        if (dict == null)
        {
            Singleton<GameLogin>.Instance.LoginFailed(SDKConsts.DALDANEX_TOKEN_CHECK_FAILED);
            return;
        }

        object retObj = null;
        dict.TryGetValue(SDKConsts.TOKEN_RESULT_STATE, out retObj);
        if (retObj == null)
        {
            Singleton<GameLogin>.Instance.LoginFailed(SDKConsts.DALDANEX_TOKEN_CHECK_FAILED);
            return;
        }

        string state = retObj.ToString();
        switch (state)
        {
            case "1":
                {
                    object dataObj = null;
                    dict.TryGetValue(SDKConsts.DATA, out dataObj);
                    if (dataObj == null)
                    {
                        Singleton<GameLogin>.Instance.LoginFailed(SDKConsts.DALDANEX_TOKEN_CHECK_FAILED);
                        return;
                    }

                    object userIDObj = null;
                    object tokenObj = null;
                    object usernameObj = null;
                    object sdkUserIDObj = null;
                    // The data object must be a string-keyed dictionary holding userID, token,
                    // username and sdkUserID, since each is converted with ToString.
                    var v = dataObj as Dictionary<string, object>;
                    v.TryGetValue(SDKConsts.USER_ID, out userIDObj);
                    v.TryGetValue(SDKConsts.USER_TOKEN, out tokenObj);
                    v.TryGetValue(SDKConsts.USER_NAME, out usernameObj);
                    v.TryGetValue(SDKConsts.SDK_USER_ID, out sdkUserIDObj);
                    Debugger.Log(SDKConsts.DALDANEX_TOKEN_CHECK_SUCCESS);

                    LoginParams param = new LoginParams();
                    param.U8ID = userIDObj.ToString();
                    param.Token = tokenObj.ToString();
                    param.UserName = usernameObj.ToString();
                    // SDKUserName receives the value under the sdkUserID key, while SDKUserID
                    // comes from the id saved in the login step.
                    param.SDKUserName = sdkUserIDObj.ToString();
                    param.SDKUserID = m_sdkUserID;
                    param.IsSwitchAccount = false;
                    // Accounts that come through this login path are always marked as guests and
                    // never as account switches.
                    param.IsGuest = true;

                    Debugger.Log("U8ID = {0} Token = {1} UserName = {2} "
                        + "SDKUserName = {3} SDKUserID = {4} IsSwitchAccount = {5} "
                        + "IsVisitor = {6}",
                        param.U8ID, param.Token, param.UserName, param.SDKUserName,
                        param.SDKUserID, param.IsSwitchAccount, param.IsGuest);
                    Singleton<GameLogin>.Instance.LoginSucceeded(param);
                }
                break;
            default:
                {
                    Singleton<GameLogin>.Instance.LoginFailed(SDKConsts.DALDANEX_TOKEN_CHECK_FAILED);
                }
                break;
        }
    }

    /// <summary>
    /// Asks the server to bind a guest account (old U8 id) to the current account (new U8 id).
    /// </summary>
    public void BindGuest(string oldU8ID, string curU8ID)
    {
        Debugger.Log("bind guest: old = {0} new = {1}", oldU8ID, curU8ID);
        DaldanexBindGuest(oldU8ID, curU8ID);
    }

    void DaldanexBindGuest(string oldU8ID, string curU8ID)
    {
        WWWForm form = new WWWForm();
        // Field names are written inline here; the new id uses the same key as UN_BIND_USER_ID.
        form.AddField("oldUserID", oldU8ID);
        form.AddField("newUserID", curU8ID);
        URLPost.Instance.Post(m_daldanexBindGuestURL, form, delegate(object obj)
        {
            string strRet = Convert.ToString(obj);
            DaldanexBindGuestResult(strRet);
        });
    }

    void DaldanexBindGuestResult(string value)
    {
        Dictionary<string, object> dict = Singleton<JsonSerialize>.Instance.DecodeJsonToDict(value);
        if (dict == null)
        {
            Singleton<GameLogin>.Instance.BindFailed(SDKConsts.DALDANEX_BIND_GUEST_FAILED);
            return;
        }

        object retObj = null;
        dict.TryGetValue(SDKConsts.RESULT, out retObj);
        if (retObj == null)
        {
            Singleton<GameLogin>.Instance.BindFailed(SDKConsts.DALDANEX_BIND_GUEST_FAILED);
            return;
        }

        // Binding uses its own codes: "1" success, "5" guest already bound, "8" target account
        // already has game data; anything else is a generic failure.
        switch (retObj.ToString())
        {
            case "1":
                {
                    Debugger.Log(SDKConsts.DALDANEX_BIND_GUEST_SUCCESS);
                    Singleton<GameLogin>.Instance.BindSucceeded();
                }
                break;
            case "5":
                {
                    Singleton<GameLogin>.Instance.BindFailedBinded(SDKConsts.DALDANEX_BIND_GUEST_FAILED_BINDED);
                }
                break;
            case "8":
                {
                    Singleton<GameLogin>.Instance.BindFailedHaveData(SDKConsts.DALDANEX_BIND_GUEST_FAILED_HAVE_DATA);
                }
                break;
            default:
                {
                    Singleton<GameLogin>.Instance.BindFailed(SDKConsts.DALDANEX_BIND_GUEST_FAILED);
                }
                break;
        }
    }

    /// <summary>
    /// Posts a payment for the logged-in SDK user; the outcome reaches GameLogin through
    /// PaySucceeded or PayFailed.
    /// </summary>
    public void Pay(PayParams param)
    {
        Debugger.Log("pay!");
        DaldanexPay(param);
    }

    void DaldanexPay(PayParams param)
    {
        WWWForm form = new WWWForm();
        // The SDK user id is sent under the "userID" key, and the price is sent as an integer.
        form.AddField(SDKConsts.USER_ID, param.SDKUserID);
        form.AddField(SDKConsts.PAY_MONEY, param.Price);
        form.AddField(SDKConsts.PAY_PRODUCT_CODE, param.ProductID);
        form.AddField(SDKConsts.PAY_ORDER_ID, param.OrderID);
        form.AddField(SDKConsts.EXTENSION, param.Extension);
        URLPost.Instance.Post(m_daldanexPayURL, form, delegate(object obj)
        {
            DaldanexPayResult(obj);
        });
    }

    /// <summary>
    /// Result "0" is paid, "1" not enough balance, "2" a system error; a null or unparsable reply
    /// is reported as the system error.
    /// </summary>
    void DaldanexPayResult(object obj)
    {
        if (obj == null)
        {
            Singleton<GameLogin>.Instance.PayFailed(SDKConsts.DALDANEX_PAY_CHECK_FAILED);
            return;
        }

        Debugger.Log("check pay result: " + obj.ToString());

        Dictionary<string, object> dict = Singleton<JsonSerialize>.Instance.DecodeJsonToDict(obj.ToString());
        object retObj = null;
        if (dict != null)
            dict.TryGetValue(SDKConsts.RESULT, out retObj);
        if (retObj == null)
        {
            Singleton<GameLogin>.Instance.PayFailed(SDKConsts.DALDANEX_PAY_CHECK_FAILED);
            return;
        }

        switch (retObj.ToString())
        {
            case "0":
                {
                    Debugger.Log(SDKConsts.DALDANEX_PAY_CHECK_SUCCESS);
                    Singleton<GameLogin>.Instance.PaySucceeded();
                }
                break;
            case "1":
                {
                    Singleton<GameLogin>.Instance.PayFailed(SDKConsts.DALDANEX_PAY_CHECK_NOT_ENOUGH);
                }
                break;
            case "2":
                {
                    Singleton<GameLogin>.Instance.PayFailed(SDKConsts.DALDANEX_PAY_CHECK_FAILED);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Posts the U8 id under "newUserID"; a reply with result "1" is success, and any other result
    /// or an unparsable reply reports UnBindUserFailed.
    /// </summary>
    public void UnBindUser(string u8ID)
    {
        WWWForm form = new WWWForm();
        form.AddField(SDKConsts.UN_BIND_USER_ID, u8ID);
        URLPost.Instance.Post(m_daldanexUnBindUserURL, form, delegate(object obj)
        {
            Debugger.Log("UnBindUser result: " + Convert.ToString(obj));
            Dictionary<string, object> dict = Singleton<JsonSerialize>.
                Instance.DecodeJsonToDict(Convert.ToString(obj));
            object retObj = null;
            if (dict != null)
                dict.TryGetValue(SDKConsts.RESULT, out retObj);
            if (retObj == null)
            {
                Singleton<GameLogin>.Instance.UnBindUserFailed();
                return;
            }

            switch (retObj.ToString())
            {
                case "1":
                    {
                        Debugger.Log(SDKConsts.DALDANEX_UN_BIND_USER_SUCCESS);
                        Singleton<GameLogin>.Instance.UnBindUserSucceeded();
                    }
                    break;
                default:
                    {
                        Debugger.Log(SDKConsts.DALDANEX_UN_BIND_USER_FAILED);
                        Singleton<GameLogin>.Instance.UnBindUserFailed();
                    }
                    break;
            }
        });
    }
}
