/// <summary>
/// 登录状态
/// </summary>
public enum ELoginState
{
    /// <summary>
    /// None is 0, the default for an unset ELoginState; each later member counts up in declaration
    /// order, so inserting one renumbers every member after it.
    /// </summary>
    None,

    //游戏配置
    GameConfigure,
    GameConfigureSuccess,
    GameConfigureFailed,

    //服务器列表
    ServerListDownLoading,
    ServerListDownLoadSuccess,
    ServerListDownLoadFailed,
    /// <summary>
    /// A timed-out download has its own value, separate from a failed download.
    /// </summary>
    ServerListDownLoadTimeout,

    //帐号配置
    AccountConfigure,
    AccountConfigureSuccess,
    AccountConfigureFailed,
    AccountConfigureFirst,

    //服务器配置
    ServerConfigure,
    ServerConfigureSuccess,
    ServerConfigureFailed,

    //登录
    LoginStart,
    Logining,
    LoginSuccess,
    LoginFailed,

    //绑定帐号
    BindSuccess,
    BindFailed,

    //登出
    Logout,
    LogoutSuccess,
    LogoutFailed,

    //切换
    SwitchAccountSuccess,

    //支付
    Pay,
    PaySuccess,
    PayFailed,

    //解绑
    UnBindSuccess,
    UnBindFailed,
}
