/// <summary>
/// String constants shared by the SDK layer: the keys used for posted form fields and for reading
/// JSON replies from the U8 server, plus the messages that are logged or passed to GameLogin when a
/// login, register, pay, bind or unbind step succeeds or fails. The SDKDaldanex request and result
/// methods read them, so changing a key's value changes what is sent to, or looked up in, the
/// server's data.
/// </summary>
public class SDKConsts
{
    //this login sdk information

    public const string SDK_USER_NAME = "sdkUsername";
    public const string USER_ID = "userID";
    public const string SDK_SWITCH_ACCOUNT = "isSwitchAccount";
    public const string USER_NAME = "username";
    public const string SDK_USER_ID = "sdkUserID";
    public const string USER_TOKEN = "token";
    /// <summary>
    /// IsSuccess key; the reply handlers in this document read RESULT or TOKEN_RESULT_STATE
    /// instead.
    /// </summary>
    public const string IS_SUCCESS = "isSuc"; 

    //mivarex information
    public const string USER_NAME2 = "userName";
    /// <summary>
    /// The value posted under this key is the MD5 hash of the password, never the plain text.
    /// </summary>
    public const string USER_PASSWORD = "password";

    //daldanex token information
    public const string SDK_USER_ID2 = "id";
    public const string TOKEN_APP_ID = "appID";
    public const string TOKEN_CHANNEL_ID = "channelID";
    public const string TOKEN_SIGN = "sign";
    /// <summary>
    /// A token reply reports success as state "1", while login, register and pay replies report
    /// success as result "0".
    /// </summary>
    public const string TOKEN_RESULT_STATE = "state";

    //daldanex pay information
    public const string PAY_MONEY = "payMoney";
    public const string PAY_PRODUCT_CODE = "productCode";
    public const string PAY_ORDER_ID = "orderID";

    //common
    public const string RESULT = "result";
    public const string EXTENSION = "extension";
    public const string DATA = "data";

    //daldanex un bind user id
    public const string UN_BIND_USER_ID = "newUserID";


    public const string DALDANEX_ACCOUNT_ERROR = "daldanex 账号或密码错误";
    /// <summary>
    /// Also passed to RegisterFailed when a register reply has result "1".
    /// </summary>
    public const string MIVAREX_CHECK_FAILED = "daldanex 登录验证失败";
    public const string MIVAREX_CHECK_EXCEPTION = "daldanex 登录异常";
    public const string MIVAREX_CHECK_SUCCESS = "daldanex 登录验证成功";

    public const string DALDANEX_TOKEN_CHECK_FAILED = "daldanex u8 Token 验证失败";
    public const string DALDANEX_TOKEN_CHECK_SUCCESS = "daldanex u8 Token 验证成功";

    public const string DALDANEX_REGISTER_CHECK_FAILED = "daldanex 注册失败";
    public const string DALDANEX_REGISTER_CHECK_FAILED_USER_ALREADY = "daldanex 注册失败 用户已存在";
    public const string DALDANEX_REGISTER_CHECK_SUCCESS = "daldanex 注册成功";

    public const string DALDANEX_PAY_CHECK_SUCCESS = "daldanex 支付成功";
    public const string DALDANEX_PAY_CHECK_FAILED = "daldanex 支付系统错误";
    public const string DALDANEX_PAY_CHECK_NOT_ENOUGH = "daldanex 支付余额不足";

    public const string DALDANEX_BIND_GUEST_SUCCESS = "daldanex 游客绑定第三方成功";
    public const string DALDANEX_BIND_GUEST_FAILED = "daldanex 游客绑定第三方失败";
    public const string DALDANEX_BIND_GUEST_FAILED_BINDED = "daldanex 游客帐号已被绑定过";
    public const string DALDANEX_BIND_GUEST_FAILED_HAVE_DATA = "daldanex 正式帐号已有游戏数据";

    public const string DALDANEX_UN_BIND_USER_SUCCESS = "解绑帐号成功";
    public const string DALDANEX_UN_BIND_USER_FAILED = "解绑帐号失败";


    public const string LOGIN_CHECK_FAILED = "U8返回登录失败";
    public const string LOGIN_CHECK_SUCCESS = "U8返回登录成功";
}
