/*
 * Maps each login state to a fixed status message for display, and returns a generic fallback text
 * for states that have no entry.
 */
using System.Collections.Generic;

public class LoginConsts
{
    /// <summary>
    /// This map is static and shared by all callers. Each state must appear once, since a duplicate
    /// key in a collection initializer throws when the class is first used.
    /// </summary>
    private static Dictionary<ELoginState, string> m_loginProcessMsg = new Dictionary<ELoginState,string>(){
		{ELoginState.GameConfigure, "配置游戏信息..."}, 
		{ELoginState.GameConfigureSuccess, "游戏信息配置成功."}, 
		{ELoginState.GameConfigureFailed, "游戏信息配置失败."}, 

		{ELoginState.ServerListDownLoading, "下载服务器列表..."}, 
		{ELoginState.ServerListDownLoadSuccess, "服务器列表下载成功."}, 
		{ELoginState.ServerListDownLoadFailed, "服务器列表配置错误."}, 
		{ELoginState.ServerListDownLoadTimeout, "服务器列表下载超时.请点击重试."}, 
		
		{ELoginState.AccountConfigure, "配置帐号信息..."}, 
		{ELoginState.AccountConfigureSuccess, "帐号信息配置成功."}, 
		{ELoginState.AccountConfigureFailed, "帐号信息配置失败."},
		{ELoginState.AccountConfigureFirst, "帐号信息无法配置.第一次登录需注册."}, 
		
		{ELoginState.ServerConfigure, "配置服务器信息..."}, 
		{ELoginState.ServerConfigureSuccess, "服务器信息配置成功."}, 
		{ELoginState.ServerConfigureFailed, "服务器信息配置失败."},       
		
		{ELoginState.LoginStart, "开始登录..."}, 
		{ELoginState.Logining, "登录中..."}, 
		{ELoginState.LoginSuccess, "登录成功."}, 
		{ELoginState.LoginFailed, "登录失败.请点击重试."}, 

        {ELoginState.Logout, "正在登出当前帐号..."},
        {ELoginState.LogoutSuccess, "登出当前帐号成功."}, 
        {ELoginState.LogoutFailed, "登出当前帐号失败."},

        {ELoginState.SwitchAccountSuccess, "切换帐号成功."}, 
        { ELoginState.Pay , "支付中..."},
        {ELoginState.PaySuccess, "支付成功."},
        {ELoginState.PayFailed, "支付失败."},

        {ELoginState.BindFailed, "帐号绑定失败."}, 
        {ELoginState.BindSuccess, "帐号绑定成功."}, 

		{ELoginState.None, "等待中... ..."},
        {ELoginState.UnBindSuccess, "解绑帐号成功."},
        {ELoginState.UnBindFailed, "解绑帐号失败."}
	};

	public static string ProcessMsg(ELoginState state)
    {
        string msg = "";
		// TryGetValue sets msg to null when the state is missing. The empty check below therefore
		// covers both an absent key and an entry mapped to an empty string, and either case
		// returns the fallback message.
		m_loginProcessMsg.TryGetValue(state, out msg);

		if (string.IsNullOrEmpty(msg)) {
			msg = "不明确的登录状态.";
		}

		return msg;
	}
}
