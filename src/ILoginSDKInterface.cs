using UnityEngine;
public delegate void LoginDelegate();

/// <summary>
/// 接入登录接口
/// </summary>
public interface ILoginSDKInterface
{
    //SDK提供
    //注册同时登陆，不需要再调用Login
    void RegisterSuccess(RegisterParams param);
    void RegisterFailed(string msg);

    //SDK提供
    void LoginInitialized();

    //SDK提供
    void LoginSuccess(LoginParams param);
    void LoginFailed(string msg);

    //SDK提供
    //重试按钮会调用此方法
    void LoginReTry(LoginDelegate action);

    //SDK提供
    //如果Login传入AutoLoginAccount，请调用此方法
    void AutoLogin(AccountInfo account);

    //SDK提供
    //如果Login传入tryGuestLogin，请调用此方法
    void GuestLoginSuccess(LoginParams param);

    //SDK提供
    //退出登出
    void LogoutSuccess(AccountInfo oldAccount, AccountInfo newAccount);

    //SDK提供
    void SwitchLoginSuccess();


    //SDK提供
    void ServerConfigSuccess(GameZone zone, GameServer server);
    void ServerConfigFailed();

    //服务器列表下载出错
    void OnUpdateMessage(string msg);

    //飘出公告
    void LoginNoticeUI();
    //自建登录界面
    void MivaRexUI();
    //调起渠道SDK登录界面
    void NoUISDKLoginUI();

    //绑定成功
    void BindSucceeded();
    //已经绑定此账号
    void BindFailedBinded(string msg);
    //账号已经被绑定
    void BindFailedHaveData(string msg);
    //绑定失败
    void BindFailed(string msg);
    //解绑成功
    void UnBindUserSucceeded();
    //解绑失败
    void UnBindUserFailed();
}
