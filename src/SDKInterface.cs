using UnityEngine;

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
