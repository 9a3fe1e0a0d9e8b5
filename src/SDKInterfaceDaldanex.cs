/*
 * SDK layer used in the editor and on non-Android builds: login by name and password, register,
 * pay and unbind go to SDKDaldanex's HTTP calls, while logout, switch login and exit are handled
 * locally through GameLogin or Application. The remaining platform features only log.
 */
using UnityEngine;

//因为安卓与iOS端可能使用不同的SDK，因此抽象一个中间层来单独处理
public class SDKInterfaceDaldanex : SDKInterface
{
    public override void Init()
    {
        Debugger.Log("Daldanex SDK Initialization!");
        base.Init();
    }

    /// <summary>
    /// Only logs; neither login overload without credentials starts a login here.
    /// </summary>
    public override void LoginCustom(string customData)
    {
        Debugger.Log("Daldanex SDK run Login Data!");
    }

    public override void Login()
    {
        Debugger.Log("Daldanex SDK run Login!");
    }

    public override void Login(string name, string pwd)
    {
        Debugger.Log("Daldanex SDK run Login with name and password!");
       
        Singleton<SDKDaldanex>.Instance.Login(name, pwd);
    }

    public override void Pay(PayParams param)
    {
        Debugger.Log("Daldanex SDK run Pay!");

        Singleton<SDKDaldanex>.Instance.Pay(param);
    }

    public override void Share(ShareParams param)
    {
        Debugger.Log("Daldanex SDK run Share!");
    }

    public override bool Logout()
    {
        Debugger.Log("Daldanex SDK run Logout!");
        // IsSupportLogout always returns true here, so this guard never stops the logout.
        if (!IsSupportLogout())
        {
            return false;
        }
        
        Singleton<GameLogin>.Instance.Logouted();
        return true;
    }

    public override bool SDKExit()
    {
        Debugger.Log("Daldanex SDK run Exit!");
        if (!IsSupportExit())
        {
            return false;
        }
        
        // Quits the player; in the editor Application.Quit has no effect, yet true is still
        // returned.
        Application.Quit();
        return true;
    }

    public override void FastRegister()
    {
        Debugger.Log("Daldanex SDK run Fast Register!");
        Singleton<SDKDaldanex>.Instance.FastRegister();
    }

    public override void Register(string name, string pwd)
    {
        Debugger.Log("Daldanex SDK run Register!");
        Singleton<SDKDaldanex>.Instance.Register(name, pwd);
    }

    public override void SwitchLogin()
    {
        Debugger.Log("Daldanex SDK run SwitchLogin!");
        Singleton<GameLogin>.Instance.SwitchLogined();
    }

    /// <summary>
    /// Reports success without showing any account screen.
    /// </summary>
    public override bool ShowAccountCenter()
    {
        Debugger.Log("Daldanex SDK run ShowAccountCenter!");
        if (!IsSupportAccountCenter())
        {
            return false;
        }
        
        return true;
    }

    public override void SubmitGameData(GameParams param)
    {
        Debugger.Log("Daldanex SDK run SubmitGameData!");
    }

    /// <summary>
    /// All three support checks return true, so every guarded call proceeds.
    /// </summary>
    public override bool IsSupportExit()
    {
        return true;
    }

    public override bool IsSupportAccountCenter()
    {
        return true;
    }

    public override bool IsSupportLogout()
    {
        return true;
    }

    /// <summary>
    /// No SDK token is held here, so there is nothing to clear.
    /// </summary>
    public override void ClearSdkToken()
    {
    }

    public override void UnBindUser(string u8ID)
    {
        Debugger.Log("Daldanex SDK run UnBindUser!");
        Singleton<SDKDaldanex>.Instance.UnBindUser(u8ID);
    }
}
