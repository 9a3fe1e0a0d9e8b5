// The example host: plays Unity's part (the frame loop) and the game's part (a console login
// screen and payment handler that print each callback on standard output), and turns each typed
// command into a call on the module. Standard error carries the module's log.
using System;
using System.Collections;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// Stands in for the game on both callback interfaces. Every callback prints one line on standard
/// output, giving its name and then its arguments, and the tests search those lines.
/// </summary>
public class ConsoleGame : ILoginSDKInterface, IPaySDKInterface
{
    /// <summary>
    /// Holds the last message shown. OnUpdateMessage prints only when the text changes, so a
    /// message repeated every frame appears once.
    /// </summary>
    string m_message;
    /// <summary>
    /// PayInit sets this. The pay command reads the U8 and SDK user ids from it, so paying before
    /// PayInit throws, and Main's catch logs the exception.
    /// </summary>
    LoginParams m_login;

    /// <summary>
    /// Formats a callback argument as text. A zone or server becomes "zone 1 &lt;name&gt;" or
    /// "server 102 &lt;name&gt;", and parameter and account objects become {Property=value ...} by
    /// reflection. Other collections become their items joined by ", ", and null becomes "null".
    /// </summary>
    static string Describe(object value)
    {
        GameZone zone = value as GameZone;
        GameServer server = value as GameServer;
        if (zone != null) return string.Format("zone {0} {1}", zone.Id, zone.Name);
        if (server != null) return string.Format("server {0} {1}", server.Id, server.Name);
        if (value is LoginParams || value is AccountInfo || value is RegisterParams)
            return "{" + string.Join(" ", value.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(value))) + "}";
        if (value is IEnumerable && !(value is string)) return string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Describe));
        return value == null ? "null" : value.ToString();
    }

    public static void Print(string member, params object[] args)
    {
        // TrimEnd drops the space left after the name when no arguments are passed, so a line such
        // as LoginInitialized ends without a trailing blank.
        Console.WriteLine((member + " " + string.Join(", ", args.Select(Describe))).TrimEnd());
    }

    public void RegisterSuccess(RegisterParams param) { Print("RegisterSuccess", param); }
    public void RegisterFailed(string msg) { Print("RegisterFailed", msg); }
    public void LoginInitialized() { Print("LoginInitialized"); }
    public void LoginSuccess(LoginParams param) { Print("LoginSuccess", param); }
    public void LoginFailed(string msg) { Print("LoginFailed", msg); }
    public void LoginReTry(LoginDelegate action) { Print("LoginReTry"); }
    public void AutoLogin(AccountInfo account) { Print("AutoLogin", account); }
    public void GuestLoginSuccess(LoginParams param) { Print("GuestLoginSuccess", param); }
    public void LogoutSuccess(AccountInfo oldAccount, AccountInfo newAccount) { Print("LogoutSuccess", oldAccount, newAccount); }
    public void SwitchLoginSuccess() { Print("SwitchLoginSuccess"); }
    public void ServerConfigSuccess(GameZone zone, GameServer server) { Print("ServerConfigSuccess", zone, server); }
    public void ServerConfigFailed() { Print("ServerConfigFailed"); }
    public void LoginNoticeUI() { Print("LoginNoticeUI", Singleton<LoginNotice>.Instance.Notice); }
    public void MivaRexUI() { Print("MivaRexUI"); }
    public void NoUISDKLoginUI() { Print("NoUISDKLoginUI"); }
    public void BindSucceeded() { Print("BindSucceeded"); }
    public void BindFailedBinded(string msg) { Print("BindFailedBinded", msg); }
    public void BindFailedHaveData(string msg) { Print("BindFailedHaveData", msg); }
    public void BindFailed(string msg) { Print("BindFailed", msg); }
    public void UnBindUserSucceeded() { Print("UnBindUserSucceeded"); }
    public void UnBindUserFailed() { Print("UnBindUserFailed"); }
    public void PaySuccess() { Print("PaySuccess"); }
    public void PayFailed(string msg) { Print("PayFailed", msg); }

    public void PayInit(LoginParams param)
    {
        m_login = param;
        Print("PayInit", param);
    }

    public void OnUpdateMessage(string msg)
    {
        if (msg == m_message) return;
        m_message = msg;
        Print("OnUpdateMessage", msg);
    }

    public void Command(string line)
    {
        // Lines starting with "sdk " split into at most three parts and all others into four, so
        // the last argument keeps its inner spaces: "sdk OnLogin a b" gives "a b". Runs of spaces
        // count as one separator.
        string[] a = line.Split(new[] { ' ' }, line.StartsWith("sdk ") ? 3 : 4, StringSplitOptions.RemoveEmptyEntries);
        // A missing argument reads as an empty string, so "login name" sends an empty password. A
        // numeric command with no number throws FormatException into Main's catch.
        Func<int, string> arg = i => i < a.Length ? a[i] : "";
        GameLogin login = Singleton<GameLogin>.Instance;
        switch (arg(0))
        {
            case "login": login.Login(arg(1), arg(2)); break;
            case "register": login.Register(arg(1), arg(2)); break;
            case "guest": login.LoginGuest(); break;
            case "zones": Print("GetZones", login.GetZones()); break;
            case "servers": Print("GetServersByZoneID", login.GetServersByZoneID(int.Parse(arg(1)))); break;
            case "server": login.Server(int.Parse(arg(1)), int.Parse(arg(2))); break;
            case "config":
                Print("AppID", login.AppID);
                Print("ChannelID", login.ChannelID);
                Print("ChannelName", login.ChannelName);
                Print("ChannelUI", login.ChannelUI);
                Print("ClientID", login.ClientID);
                Print("SHARE_URL", login.SHARE_URL);
                Print("AD", login.AD);
                Print("BuyOnce", login.BuyOnce);
                Print("ShareEnable", login.ShareEnable);
                Print("U8_URL", login.U8_URL);
                Print("PayType", login.PayType);
                break;
            case "enter": login.EnterGameFlag = true; break;
            case "pay":
                login.Pay(new PayParams { U8ID = m_login.U8ID, SDKUserID = m_login.SDKUserID, Price = int.Parse(arg(1)), ProductID = arg(2), OrderID = arg(3) });
                break;
            case "submit": login.SubmitGameData(new GameParams { RoleID = arg(1), RoleName = arg(2), RoleLevel = arg(3) }); break;
            case "share": SDKInterface.Instance.Share(new ShareParams { Title = arg(1), URL = arg(2) }); break;
            case "center": Print("ShowAccountCenter", SDKInterface.Instance.ShowAccountCenter()); break;
            case "logout": login.Logout(); break;
            case "switch": login.SwitchLogin(); break;
            // Enum.Parse matches the platform name case-sensitively, and an unknown name throws
            // ArgumentException, which Main logs.
            case "custom": login.LoginCustom((LoginPlatform)Enum.Parse(typeof(LoginPlatform), arg(1))); break;
            case "bind": login.LoginCustomBind((LoginPlatform)Enum.Parse(typeof(LoginPlatform), arg(1))); break;
            case "unbind": login.UnBindUser(arg(1)); break;
            case "openurl": login.OpenURL(); break;
            case "exit": Print("Exit", login.Exit()); break;
            // a message from the phone's channel SDK
            case "sdk": GameObject.Find("(eyeahsdk_callback)").SendMessage(arg(1), arg(2)); break;
            case "": break;
            default: Console.Error.WriteLine("unknown command: " + line); break;
        }
    }
}

public static class Program
{
    /// <summary>
    /// A command is read only after this many frames in a row with no coroutine running. This lets
    /// the callbacks from one command's web requests print before the next command is read.
    /// </summary>
    const int IdleFrames = 10;
    /// <summary>
    /// Seconds per frame: OnUpdate receives this as the frame's delta, and the loop sleeps it as 10
    /// milliseconds.
    /// </summary>
    const float FrameTime = 0.01f;

    public static void Main()
    {
        ConsoleGame game = new ConsoleGame();
        Singleton<GameLogin>.Instance.Start(game, game);
        int idle = 0;
        while (!PlayerLoop.QuitRequested)
        {
            // Any running coroutine resets the count. For example, a login whose request takes 5
            // frames holds input for those 5 frames plus 10 idle ones.
            idle = PlayerLoop.Running > 0 ? 0 : idle + 1;
            try
            {
                // one command a frame, once no web request has been in flight for some frames
                if (idle >= IdleFrames)
                {
                    string line = Console.ReadLine();
                    // Input is only read with no request in flight, so by the time end of input
                    // stops the loop, the last command's requests have finished.
                    if (line == null) break;
                    idle = 0;
                    game.Command(line.Trim());
                }
                Singleton<GameLogin>.Instance.OnUpdate(FrameTime);
            }
            catch (Exception e)
            {
                // A bad command or a failing update is logged to standard error, and the loop goes
                // on to the next frame.
                Debug.LogError(e);
            }
            // Coroutines advance after OnUpdate, so a request started by this frame's command is
            // first stepped in this same frame.
            PlayerLoop.Step();
            Thread.Sleep((int)(FrameTime * 1000));
        }
    }
}
