/// <summary>
/// Numeric ids for apps, channels and UI modes; an APP_ID selects the app key and is posted as its
/// number.
/// </summary>
public enum APP_ID : int
{
    None = 0,
    PVM = 1,
    DaldanexBase = 2,
    CodeGame = 3,
    MC = 4,
    MineSweeping = 5,
    TT = 6,
}

public enum CHANNEL_NAME : int
{
    None = 0,
    iOS = 1,
    Daldanex = 2,
    GooglePlay = 3,
    XiaoMi = 4,
    OPPO = 5,
    HuaWei = 6,
    Qihoo360 = 7,
    UC = 8,
    YSDK = 9,
    Baidu = 10,
    M4399 = 11,
    VIVO = 12,
}

public enum CHANNEL_UI : int
{
    None = 0,
    DaldanexUI = 1,
    SDKWithoutUI = 2,
}
