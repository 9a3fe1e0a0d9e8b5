using UnityEngine;
using System.Collections.Generic;

//SDK中间层, 安卓与其他平台各有实现
public abstract class SDKInterface
{
    private static SDKInterface _instance;

    protected Dictionary<string, object> m_u8Param = new Dictionary<string, object>();

    public static SDKInterface Instance
    {
        get
        {
            if (_instance == null)
            {
#if UNITY_ANDROID && !UNITY_EDITOR
                _instance = new SDKInterfaceAndroid();
#else
                _instance = new SDKInterfaceDaldanex();
#endif
            }
            return _instance;
        }
    }

    public virtual void Init()
    {
        m_u8Param[SDKConsts.TOKEN_APP_ID] = (int)Singleton<GameLogin>.Instance.AppID;
        m_u8Param[SDKConsts.TOKEN_CHANNEL_ID] = Singleton<GameLogin>.Instance.ChannelID;
        m_u8Param["u8URL"] = Singleton<GameLogin>.Instance.U8_URL;
    }

    public abstract void LoginCustom(string customData);
    public abstract void Login();
    public abstract void Login(string name, string pwd);
    public abstract void Pay(PayParams param);
    public abstract void Share(ShareParams param);
    public abstract bool Logout();
    public abstract bool SDKExit();
    public abstract void FastRegister();
    public abstract void Register(string name, string pwd);
    public abstract void SwitchLogin();
    public abstract bool ShowAccountCenter();
    public abstract void SubmitGameData(GameParams param);
    public abstract bool IsSupportExit();
    public abstract bool IsSupportAccountCenter();
    public abstract bool IsSupportLogout();
    public abstract void ClearSdkToken();
    public abstract void UnBindUser(string u8ID);
}

//Login

public class RegisterParams
{
    public string UserName
    {
        get;
        set;
    }

    public string Password
    {
        get;
        set;
    }
}

public class LoginParams
{
    public string U8ID
    {
        get;
        set;
    }

    public string SDKUserID
    {
        get;
        set;
    }

    public string Token
    {
        get;
        set;
    }

    public string UserName
    {
        get;
        set;
    }

    public string SDKUserName
    {
        get;
        set;
    }

    public bool IsSwitchAccount
    {
        get;
        set;
    }

    public string LoginPlatform
    {
        get;
        set;
    }

    public bool IsGuest
    {
        get;
        set;
    }
}

//Share
public class ShareParams
{
    public string Title
    {
        get;
        set;
    }

    public string TitleURL
    {
        get;
        set;
    }

    public string SourceName
    {
        get;
        set;
    }

    public string SourceURL
    {
        get;
        set;
    }

    public string Content
    {
        get;
        set;
    }

    public string URL
    {
        get;
        set;
    }

    public string ImageURL
    {
        get;
        set;
    }

    public bool DialogMode
    {
        get;
        set;
    }

    public int NotifyIcon
    {
        get;
        set;
    }

    public string NotifyIconText
    {
        get;
        set;
    }

    public string Comment
    {
        get;
        set;
    }
}

//Pay
public class PayParams
{
    public string U8ID
    {
        get;
        set;
    }

    public string SDKUserID
    {
        get;
        set;
    }

    public int Price
    {
        get;
        set;
    }

    public string ProductID
    {
        get;
        set;
    }

    public string ProductName
    {
        get;
        set;
    }

    public string ProductDesc
    {
        get;
        set;
    }

    public string Extension
    {
        get;
        set;
    }

    public string OrderID
    {
        get;
        set;
    }

    public string RoleID
    {
        get;
        set;
    }

    public string RoleName
    {
        get;
        set;
    }

    public int RoleLevel
    {
        get;
        set;
    }

    public string Vip
    {
        get;
        set;
    }

    public string ServerID
    {
        get;
        set;
    }

    public string ServerName
    {
        get;
        set;
    }

    public int BuyNum
    {
        get;
        set;
    }

    public int CoinNum
    {
        get;
        set;
    }
}

//Custom game data
public class GameParams
{
    public int DataType
    {
        get;
        set;
    }

    public string RoleID
    {
        get;
        set;
    }

    public string RoleName
    {
        get;
        set;
    }

    public string RoleLevel
    {
        get;
        set;
    }

    public int ServerID
    {
        get;
        set;
    }

    public string ServerName
    {
        get;
        set;
    }

    public int MoneyNum
    {
        get;
        set;
    }

    public string RoleCreateTime
    {
        get;
        set;
    }

    public string RoleLevelUpTime
    {
        get;
        set;
    }
}
