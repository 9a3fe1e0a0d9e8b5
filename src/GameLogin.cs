/*
 * Drives the login flow as a state machine stepped once per frame by OnUpdate: it loads the SDK
 * config, then the server list, then the saved account config, then logs in and picks a game
 * server. Asynchronous loaders and SDK callbacks do not perform steps themselves; they set
 * m_state, and the next OnUpdate carries out the step for that state. Start must run first so that
 * the interfaces are stored and the state is GameConfigure. m_fixedAccount is the working account:
 * it is copied into m_loginArgs.CurrentAccount, merged into the account list on login and written
 * out through SaveAccount.
 */
using UnityEngine;
using System;


public class GameLogin : Singleton<GameLogin> {
    /// <summary>
    /// Cleared by the two bind failures that also drop the SDK token, and set again by
    /// LoginSucceeded; while it is false, EnterGameFlag changes the account without saving it.
    /// </summary>
    private bool m_bSaveUserInfoFlag = true;
    public GameLogin() { }

    #region property
    /// <summary>
    /// Only valid once the server list has loaded, because the auth server address and port are
    /// read from m_serverArgs.
    /// </summary>
    public string U8_URL
    {
        get
        {
            return string.Format("http://{0}:{1}/u8server/", m_serverArgs.Config.AuthServer.Address,
                          m_serverArgs.Config.AuthServer.Port);

        }
    }

    public int PayType
    {
        get
        {
            // The current account's GameServer id must exist in the downloaded list for the lookup
            // to return a server to read PayType from.
            int zone = m_loginArgs.CurrentAccount.GameServer;
            GameServer s= m_serverArgs.GetGameServerWithId(zone);
            return s.PayType;
        }
    }

    public int ClientID
    {
        get { return m_sdkArgs.Config.ClientID; }
    }
    public APP_ID AppID
    {
        get { return m_sdkArgs.Config.AppID; }
    }
    public int ChannelID
    {
        get { return m_sdkArgs.Config.ChannelID; }
    }
    public CHANNEL_NAME ChannelName
    {
        get {
            // Enum.Parse is case-sensitive and throws ArgumentException when the configured
            // channel name matches no CHANNEL_NAME member.
            return (CHANNEL_NAME)Enum.Parse(typeof(CHANNEL_NAME), m_sdkArgs.Config.ChannelName);
        }
    }
    public CHANNEL_UI ChannelUI
    {
        get { return m_sdkArgs.Config.ChannelUI; }
    }

    public string SHARE_URL
    {
        get { return m_sdkArgs.Config.ShareUrl; }
    }

    public int AD
    {
        get { return m_sdkArgs.Config.AD; }
    }

    public int BuyOnce
    {
        get { return m_sdkArgs.Config.BuyOnce; }
    }

    public bool ShareEnable
    {
        get { return m_sdkArgs.Config.ShareEnable == 1; }
    }

    /// <summary>
    /// Write-only: sets EnterGame on the current account and saves the account file, unless
    /// m_bSaveUserInfoFlag has suppressed saving.
    /// </summary>
    public bool EnterGameFlag
    {
        set { m_loginArgs.CurrentAccount.EnterGame = value;
            if (m_bSaveUserInfoFlag) {
                SaveAccount();
            }
        }
    }
    #endregion property

    #region member
    /// <summary>
    /// Current step of the login flow; callbacks and OnUpdate write it, and OnUpdate reads it once
    /// per frame.
    /// </summary>
    private ELoginState m_state;

    private SDKArgs m_sdkArgs;
    private LoginArgs m_loginArgs;

    private ServerArgs m_serverArgs;
    private ILoginSDKInterface m_loginInterface;
    private IPaySDKInterface m_payInterface;
    private LoginPlatform m_loginPlatform;
    /// <summary>
    /// Set by LoginCustomBind and cleared by LoginCustom; when true, a successful login links the
    /// earlier guest's U8ID to the new login's U8ID.
    /// </summary>
    private bool m_bLoginBind=false;
    /// <summary>
    /// Filled by guest logins (LoginSuccess with IsGuest) and used as the source identity when
    /// binding.
    /// </summary>
    private LoginParams m_guestLoginParam;
    private LoginParams m_loginParam;

    /// <summary>
    /// Working account; Logouted replaces it with a blank account, and the login, server and guest
    /// paths fill it in before making it current.
    /// </summary>
    private AccountInfo m_fixedAccount;

    /// <summary>
    /// Set through SettingAppStoreURL; when non-empty, OpenURL uses it in place of the configured
    /// store URL.
    /// </summary>
    private string m_appStoreURL;
    #endregion member

    #region func
    /// <summary>
    /// m_fixedAccount is created before the SDK callbacks are installed, so callbacks and Login
    /// have an account to fill; OnLoginStarted then sets GameConfigure so the next OnUpdate starts
    /// loading the config.
    /// </summary>
    public void Start( ILoginSDKInterface login, IPaySDKInterface pay ) {
        m_loginInterface = login;
        m_payInterface = pay;
        m_fixedAccount = new AccountInfo();
        SDKCallback.InitCallback();
        OnLoginStarted();
    }

    public void OnUpdate( float deltaTime ) {
        // The progress message is sent before the switch, so it reflects the state the frame
        // started in.
        OnUpdateMessage();
        switch ( m_state ) {
            case ELoginState.GameConfigure:
            // The state is left unchanged here, so a new SDKArgs is built on every update until
            // OnGameConfigSuccess or OnGameConfigFailed changes m_state.
            m_sdkArgs = new SDKArgs( OnGameConfigSuccess, OnGameConfigFailed );
            break;
            case ELoginState.GameConfigureSuccess:
            // The notice URL comes from the loaded config; the server list download starts on the
            // next update.
            Singleton<LoginNotice>.Instance.ParseNotice( m_sdkArgs.Config.NoticeUrl );
            m_state = ELoginState.ServerListDownLoading;
            break;
            case ELoginState.GameConfigureFailed:
            // A failed config load returns to GameConfigure, so loading is retried on the next
            // update with no retry limit.
            m_state = ELoginState.GameConfigure;
            break;
            case ELoginState.ServerListDownLoading:
            m_serverArgs = new ServerArgs( m_sdkArgs.Config.ServerUrl, OnServerListDownLoadFinished, OnServerListDownLoadTimeout, OnServerListDownLoadFailed );
            // None parks the machine until a download callback sets a new state;
            // ServerListDownLoadFailed has no case below, so after a failed download this switch
            // takes no further step.
            m_state = ELoginState.None;
            break;
            case ELoginState.ServerListDownLoadSuccess:
            // SDK initialisation waits for the server list; account configuration starts on the
            // next update.
            SDKInterface.Instance.Init();
            Singleton<SDKDaldanex>.Instance.Init();
            m_state = ELoginState.AccountConfigure;
            break;
            case ELoginState.ServerListDownLoadTimeout:
            // A timeout restarts the download with a new ServerArgs.
            m_state = ELoginState.ServerListDownLoading;
            break;
            case ELoginState.AccountConfigure:
            // As with GameConfigure, the state is not changed here, so LoginArgs is rebuilt on
            // every update until one of its callbacks fires.
            m_loginArgs = new LoginArgs( OnAccountConfigSuccess, OnAccountConfigFailed, OnAccountConfigFirst );
            break;
            case ELoginState.AccountConfigureSuccess:
            // The saved current account becomes the working account, and AutoLogining picks the
            // login route from the channel UI.
            m_fixedAccount = m_loginArgs.CurrentAccount;
            AutoLogining();
            break;
            case ELoginState.AccountConfigureFirst:
            // With no saved account, the flow goes straight to the login UI or the SDK login.
            m_state = ELoginState.LoginStart;
            break;
            case ELoginState.AccountConfigureFailed:
            m_state = ELoginState.None;
            break;
            case ELoginState.LoginStart:
            LoginInit();
            m_state = ELoginState.None;
            break;
            case ELoginState.Logining:
            Logining();
            m_state = ELoginState.None;
            break;
            case ELoginState.LoginFailed:
            break;
            case ELoginState.LoginSuccess:
            case ELoginState.SwitchAccountSuccess:
            // A normal login and an account switch both continue with server selection.
            m_state = ELoginState.ServerConfigure;
            break;
            case ELoginState.BindSuccess:
            break;
            case ELoginState.BindFailed:
            break;
            case ELoginState.ServerConfigure:
            // ServerInit finishes synchronously and sets ServerConfigureSuccess, so this case runs
            // once.
            ServerInit();
            break;
            case ELoginState.ServerConfigureSuccess:
            m_state = ELoginState.None;
            break;
            case ELoginState.ServerConfigureFailed:
            m_state = ELoginState.None;
            break;
            case ELoginState.Logout:
            m_state = ELoginState.None;
            break;
            case ELoginState.LogoutSuccess:
            m_state = ELoginState.None;
            break;
            case ELoginState.LogoutFailed:
            break;
            case ELoginState.Pay:
            break;
            case ELoginState.PaySuccess:
            break;
            case ELoginState.PayFailed:
            break;
        }
    }

    void OnUpdateMessage() {
        string msg = LoginConsts.ProcessMsg( m_state );
        if ( m_loginInterface != null ) {
            m_loginInterface.OnUpdateMessage( msg );
        }
    }

    void OnGameConfigSuccess() {
        m_state = ELoginState.GameConfigureSuccess;
    }

    void OnGameConfigFailed() {
        m_state = ELoginState.GameConfigureFailed;
    }

    void OnAccountConfigSuccess() {
        m_state = ELoginState.AccountConfigureSuccess;
    }

    void OnAccountConfigFailed() {
        m_state = ELoginState.AccountConfigureFailed;
    }

    void OnAccountConfigFirst() {
        m_state = ELoginState.AccountConfigureFirst;
    }

    void OnServerListDownLoadFinished() {
        m_state = ELoginState.ServerListDownLoadSuccess;
    }

    void OnServerListDownLoadTimeout() {
        m_state = ELoginState.ServerListDownLoadTimeout;
    }

    void OnServerListDownLoadFailed() {
        m_state = ELoginState.ServerListDownLoadFailed;
    }

    void OnServerConfigSuccess() {
        // Reports the zone and server stored on the current account; either lookup may return null
        // when the id is not in the list, and the result is passed on as it is.
        GameZone zone = m_serverArgs.GetGameZoneWithId( m_loginArgs.CurrentAccount.GameZone );
        GameServer server = m_serverArgs.GetGameServerWithId( m_loginArgs.CurrentAccount.GameServer );
        if ( m_loginInterface != null ) {
            m_loginInterface.ServerConfigSuccess( zone, server );
        }
        m_state = ELoginState.ServerConfigureSuccess;
    }

    void OnServerConfigFailed() { 
        if ( m_loginInterface != null ) {
            m_loginInterface.ServerConfigFailed();
        }
        m_state = ELoginState.ServerConfigureFailed;
    }

    /// <summary>
    /// Also handed to LoginReTry, so a retry restarts the whole flow from loading the config.
    /// </summary>
    void OnLoginStarted() {
        m_state = ELoginState.GameConfigure;
    }

    void OnLogining() {
        m_state = ELoginState.Logining;
    }

    void GuestLoginSuccess( LoginParams param ) {
        m_guestLoginParam = param;

        if ( m_loginInterface != null ) {
            m_loginInterface.GuestLoginSuccess( param );
        }
    }

    /// <summary>
    /// Guest logins are remembered in m_guestLoginParam and saved at once, so a later bind can link
    /// that guest to a new login.
    /// </summary>
    void LoginSuccess( LoginParams param ) {
        m_loginParam = param;
        if ( m_loginInterface != null ) {
            m_loginInterface.LoginSuccess( param );
        }

        if ( param.IsGuest ) {
            m_guestLoginParam = param;
            SaveAccount();
        }
    }

    /// <summary>
    /// Entry point for the SDK's login result. The platform name stamped on the parameters and the
    /// account comes from m_loginPlatform, which LoginGuest, LoginCustom, LoginCustomBind or
    /// Logining set beforehand. Saving is re-enabled here after any bind failure.
    /// </summary>
    internal void LoginSucceeded( LoginParams param ) {
        m_bSaveUserInfoFlag = true;
        param.LoginPlatform = m_loginPlatform.ToString();
        Debugger.Log( "callback LoginSucceeded {0} {1} {2} {3}", param.IsSwitchAccount, param.LoginPlatform, param.IsGuest, m_bLoginBind );
        if ( param.IsSwitchAccount ) {
            SwitchLogined();
        }

        // An empty SDK user name falls back to the channel name, so SetAccount, which ignores
        // accounts without a name, still records the account.
        m_fixedAccount.UserName = string.IsNullOrEmpty( param.SDKUserName ) ? m_sdkArgs.Config.ChannelName : param.SDKUserName;
        m_fixedAccount.LoginPlatform = param.LoginPlatform;
        m_loginArgs.CurrentAccount = m_fixedAccount;
        // Merges the account into the in-memory list; it reaches disk only through a later
        // SaveAccount.
        m_loginArgs.Config.Accounts.SetAccount( m_loginArgs.CurrentAccount );
        // Every UI callback in this block, including LoginSuccess and the bind request, is skipped
        // when no login interface was given; the pay init below still runs.
        if ( m_loginInterface != null ) {
            if ( Singleton<LoginNotice>.Instance.IsShow ) {
                m_loginInterface.LoginNoticeUI();
            }

            // LoginSuccess runs before the bind, so m_loginParam already holds this login's U8ID.
            LoginSuccess( param );

            // A guest account that has entered the game before, logging in outside a bind, also
            // gets the guest notification.
            if ( param.IsGuest && !m_bLoginBind && m_loginArgs.CurrentAccount.EnterGame ) {
                GuestLoginSuccess( param );
            }

            if ( m_bLoginBind ) {
                // Expects an earlier guest login to have set m_guestLoginParam; the guest's U8ID
                // is passed first and the new login's U8ID second.
                Singleton<SDKDaldanex>.Instance.BindGuest( m_guestLoginParam.U8ID, m_loginParam.U8ID );
            }
        }

        if ( m_payInterface != null ) {
            m_payInterface.PayInit( param );
        }

        // Both success states lead OnUpdate into ServerConfigure.
        if ( param.IsSwitchAccount ) {
            m_state = ELoginState.SwitchAccountSuccess;
        } else {
            m_state = ELoginState.LoginSuccess;
        }
    }

    internal void LoginFailed( string msg ) {
        // Only platforms other than None and the two named ones are logged as warnings; the named
        // ones pass silently.
        switch ( m_loginPlatform ) {
            case LoginPlatform.None:
            break;
            case LoginPlatform.WeChat:
            break;
            case LoginPlatform.FaceBook:
            break;
            default:
            Debugger.LogWarning( "LoginFailed no login platform {0}", m_loginPlatform.ToString() );
            break;
        }

        if ( m_loginInterface != null ) {
            m_loginInterface.LoginFailed( msg );
            // The retry hook restarts the flow from GameConfigure.
            m_loginInterface.LoginReTry( OnLoginStarted );
        }

        m_state = ELoginState.LoginFailed;
    }

    internal void PaySucceeded() {
        if ( m_payInterface != null ) {
            m_payInterface.PaySuccess();
        }
        m_state = ELoginState.PaySuccess;
    }

    internal void PayFailed( string msg ) {
        if ( m_payInterface != null ) {
            m_payInterface.PayFailed( msg );
        }
        m_state = ELoginState.PayFailed;
    }

    /// <summary>
    /// Also called by Logout and at the start of Login. The old current account is captured before
    /// a blank one is created, and both go to LogoutSuccess. SetDefaultServer checks the old
    /// current account, so the blank account becomes current only when the old one had no zone;
    /// otherwise CurrentAccount keeps the old account while m_fixedAccount is blank.
    /// </summary>
    internal void Logouted() {
        AccountInfo accountinfo = m_loginArgs.CurrentAccount;
        AccountInfo account = m_loginArgs.Config.Accounts.CreateAccount();
        m_fixedAccount = account;
        SetDefaultServer();
        if ( m_loginInterface != null ) {
            m_loginInterface.LogoutSuccess( accountinfo, account );
        }
        m_state = ELoginState.LogoutSuccess;
    }

    internal void SwitchLogined() {
        if ( m_loginInterface != null ) {
            m_loginInterface.SwitchLoginSuccess();
        }
    }

    internal void SettingAppStoreURL( string appStoreURL ) {
        m_appStoreURL = appStoreURL;
    }

    /// <summary>
    /// A successful registration logs straight in with the same name and password through Login.
    /// </summary>
    internal void RegisterSucceeded( RegisterParams param ) {
        if ( m_loginInterface != null ) {
            m_loginInterface.RegisterSuccess( param );
        }
        Login( param.UserName, param.Password );
    }

    internal void RegisterFailed( string msg ) {
        if ( m_loginInterface != null ) {
            m_loginInterface.RegisterFailed( msg );
        }
    }

    internal void BindSucceeded() {
        // Overwrites the identity fields of the last login with the guest's, so after a bind the
        // current parameters carry the guest's SDK user, U8ID and token; the account file is saved
        // afterwards.
        m_loginParam.SDKUserID = m_guestLoginParam.SDKUserID;
        m_loginParam.SDKUserName = m_guestLoginParam.SDKUserName;
        m_loginParam.U8ID = m_guestLoginParam.U8ID;
        m_loginParam.UserName = m_guestLoginParam.UserName;
        m_loginParam.Token = m_guestLoginParam.Token;

        if ( m_loginInterface != null ) {
            m_loginInterface.BindSucceeded();
        }

        m_state = ELoginState.BindSuccess;

        SaveAccount();
    }

    internal void BindFailedBinded( string msg ) {
        if ( m_loginInterface != null ) {
            m_loginInterface.BindFailedBinded( msg );
        }
        // After this failed bind, the SDK token is dropped and saving stays blocked until the next
        // LoginSucceeded.
        m_bSaveUserInfoFlag = false;
        SDKInterface.Instance.ClearSdkToken();
        m_state = ELoginState.BindFailed;
    }

    internal void BindFailedHaveData( string msg ) {
        if ( m_loginInterface != null ) {
            m_loginInterface.BindFailedHaveData( msg );
        }
        m_state = ELoginState.BindFailed;
        SDKInterface.Instance.ClearSdkToken();
        m_bSaveUserInfoFlag = false;
    }

    internal void BindFailed( string msg ) {
        if ( m_loginInterface != null ) {
            m_loginInterface.BindFailed( msg );
        }
        m_state = ELoginState.BindFailed;
    }

    /// <summary>
    /// An empty name or password returns without any change. Logouted runs first and resets
    /// m_fixedAccount to a blank account, so a name not yet in the list is written into a fresh
    /// account; the state Logouted sets is overwritten below.
    /// </summary>
    public void Login( string name, string pwd ) {
        if ( string.IsNullOrEmpty( name ) ) {
            return;
        }

        if ( string.IsNullOrEmpty( pwd ) ) {
            return;
        }

        Logouted();
        AccountInfo account = m_loginArgs.Config.Accounts.GetAccount( name );
        if ( account != null ) {
            account.Password = pwd;
            // The current and working account become the same stored object, so later edits change
            // the list entry directly.
            m_loginArgs.CurrentAccount = m_fixedAccount = account;
            AutoLogining();
        } else {
            m_fixedAccount.UserName = name;
            m_fixedAccount.Password = pwd;
            // Names with the GUEST_ prefix are marked as visitors; the account joins the list only
            // when LoginSucceeded calls SetAccount.
            if ( m_fixedAccount.UserName.StartsWith( "GUEST_" ) ) {
                m_fixedAccount.Visitor = true;
            } else {
                m_fixedAccount.Visitor = false;
            }
            m_loginArgs.CurrentAccount = m_fixedAccount;

            // On the next update, Logining sends the stored name and password.
            OnLogining();
        }
    }

    /// <summary>
    /// A current visitor account that has a name logs in again with its stored credentials;
    /// otherwise the current account is marked as a visitor and SDK fast registration is asked for
    /// a new guest. Expects the account config to be loaded.
    /// </summary>
    public void LoginGuest() {
        m_loginPlatform = LoginPlatform.None;
        m_fixedAccount = m_loginArgs.CurrentAccount;
        if ( m_loginArgs.CurrentAccount != null && !string.IsNullOrEmpty( m_loginArgs.CurrentAccount.UserName ) && m_loginArgs.CurrentAccount.Visitor ) {
            OnLogining();
        } else {
            m_fixedAccount.Visitor = true;
            m_loginArgs.CurrentAccount = m_fixedAccount;
            SDKInterface.Instance.FastRegister();
        }
    }

    /// <summary>
    /// The current account is marked as non-visitor before registration; RegisterSucceeded then
    /// logs in with the new credentials.
    /// </summary>
    public void Register( string name, string pwd ) {
        m_fixedAccount.Visitor = false;
        m_loginArgs.CurrentAccount = m_fixedAccount;
        SDKInterface.Instance.Register( name, pwd );
    }

    /// <summary>
    /// The two custom logins differ only in m_bLoginBind; both pick a default server first if the
    /// account has none.
    /// </summary>
    public void LoginCustom( LoginPlatform loginPlatform ) {
        m_bLoginBind = false;
        m_loginPlatform = loginPlatform;
        SetDefaultServer();
        SDKInterface.Instance.LoginCustom( loginPlatform.ToString() );
    }

    public void LoginCustomBind( LoginPlatform loginPlatform ) {
        m_bLoginBind = true;
        m_loginPlatform = loginPlatform;
        SetDefaultServer();
        SDKInterface.Instance.LoginCustom( loginPlatform.ToString() );
    }

    public void UnBindUser( string u8ID ) {
        SDKInterface.Instance.UnBindUser( u8ID );
    }

    public void UnBindUserSucceeded() {
        if ( m_loginInterface != null ) {
            m_loginInterface.UnBindUserSucceeded();
        }

        // Calls the same BindGuest as a bind login, with the stored guest and login U8IDs;
        // OnUpdate has no case for UnBindSuccess, so the state stays there.
        Singleton<SDKDaldanex>.Instance.BindGuest( m_guestLoginParam.U8ID, m_loginParam.U8ID );

        m_state = ELoginState.UnBindSuccess;
    }

    public void UnBindUserFailed() {
        if ( m_loginInterface != null ) {
            m_loginInterface.UnBindUserFailed();
        }
        m_state = ELoginState.UnBindFailed;
    }

    /// <summary>
    /// Chooses the login route from the channel UI setting: the game's own login screen, an SDK
    /// login behind a placeholder UI (only when a login interface exists), or a direct SDK login.
    /// Any other value does nothing.
    /// </summary>
    void LoginInit() {
        switch ( m_sdkArgs.Config.ChannelUI ) {
            case CHANNEL_UI.DaldanexUI: {
                if ( m_loginInterface != null ){
                    m_loginInterface.MivaRexUI();
                }
            }
            break;
            case CHANNEL_UI.SDKWithoutUI: {
                if ( m_loginInterface != null ) {
                    m_loginInterface.NoUISDKLoginUI();
                    SDKInterface.Instance.Login();
                }
            }
            break;
            case CHANNEL_UI.None:
            SDKInterface.Instance.Login();
            break;
        }
    }

    /// <summary>
    /// Only the game's own login UI channel acts; for any other ChannelUI this returns without
    /// logging in. The stored platform string is compared with enum names: None means a name and
    /// password login; otherwise m_loginPlatform is restored from the string, so LoginSucceeded
    /// stamps the same platform again.
    /// </summary>
    void Logining() {
        AccountInfo account = m_loginArgs.CurrentAccount;
        switch ( m_sdkArgs.Config.ChannelUI ) {
            case CHANNEL_UI.DaldanexUI:
            if ( account.LoginPlatform == LoginPlatform.None.ToString() ) {
                SDKInterface.Instance.Login( account.UserName, account.Password );
            } else {
                if ( account.LoginPlatform == LoginPlatform.WeChat.ToString() ) {
                    m_loginPlatform = LoginPlatform.WeChat;
                } else if ( account.LoginPlatform == LoginPlatform.FaceBook.ToString() ) {
                    m_loginPlatform = LoginPlatform.FaceBook;
                }
                SDKInterface.Instance.LoginCustom( account.LoginPlatform );
            }
            break;
            default:
            return;
        }
    }

    /// <summary>
    /// The game's own login UI logs in with the saved account on the next update; the SDK channels
    /// go to LoginStart instead. The UI, if present, is then told about the auto login.
    /// </summary>
    void AutoLogining() {
        switch ( m_sdkArgs.Config.ChannelUI ) {
            case CHANNEL_UI.DaldanexUI:
            OnLogining();
            break;
            case CHANNEL_UI.SDKWithoutUI:
            m_state = ELoginState.LoginStart;
            break;
            case CHANNEL_UI.None:
            m_state = ELoginState.LoginStart;
            break;
        }
        if ( m_loginInterface != null ) {
            m_loginInterface.AutoLogin( m_loginArgs.CurrentAccount );
        }
    }

    /// <summary>
    /// Both int.MinValue, as set by CreateAccount, and 0 count as no zone chosen. The first zone in
    /// the list and its Default server are used; for example, a first zone with Id 5 and Default 12
    /// gives zone 5, server 12. Needs at least one zone.
    /// </summary>
    void SetDefaultServer() {
        if ( m_loginArgs.CurrentAccount.GameZone == int.MinValue ||
                m_loginArgs.CurrentAccount.GameZone == 0 ) {
            GameZone zone = GetZones()[0];
            m_fixedAccount.GameZone = zone.Id;
            m_fixedAccount.GameServer = zone.Default;
            m_loginArgs.CurrentAccount = m_fixedAccount;
        }
    }

    void ServerInit() {
        SetDefaultServer();
        OnServerConfigSuccess();
    }

    /// <summary>
    /// Both ids must resolve in the server list; on failure the account is left as it was, and the
    /// failure callback sets ServerConfigureFailed.
    /// </summary>
    public void Server( int zone, int server ) {
        if ( m_serverArgs.GetGameZoneWithId( zone ) == null || m_serverArgs.GetGameServerWithId( server ) == null ) {
            OnServerConfigFailed();
        } else {
            m_fixedAccount.GameZone     = zone;
            m_fixedAccount.GameServer   = server;
            m_loginArgs.CurrentAccount = m_fixedAccount;
            OnServerConfigSuccess();
        }
    }

    /// <summary>
    /// Logouted sets LogoutSuccess, which is then overwritten with Logout; both lead to None on the
    /// next update.
    /// </summary>
    public void Logout() {
        SDKInterface.Instance.Logout();
        Logouted();
        m_state = ELoginState.Logout;
    }

    public bool Exit() {
        return SDKInterface.Instance.SDKExit();
    }

    public void Pay( PayParams param ) {
        SDKInterface.Instance.Pay( param );
    }

    public void SubmitGameData( GameParams param ) {
        SDKInterface.Instance.SubmitGameData( param );
    }

    public void SwitchLogin() {
        // Logs out locally before the SDK switch, so the switched login starts from a blank
        // working account.
        Logout();
        SDKInterface.Instance.SwitchLogin();
    }

    public void OpenURL() {
        if ( !string.IsNullOrEmpty( m_appStoreURL ) ) {
            Application.OpenURL( m_appStoreURL );
        } else {
            Application.OpenURL( m_sdkArgs.Config.AppStoreUrl );
        }
    }

    /// <summary>
    /// Every save in this class goes through here, via LoginArgs.SaveXml.
    /// </summary>
    void SaveAccount(){
        m_loginArgs.SaveXml();
    }

    /// <summary>
    /// These lookups read m_serverArgs, so they need the server list loaded.
    /// </summary>
    public GameServer[] GetServersByZoneID( int zoneID ) {
        return m_serverArgs.GetZoneServers( zoneID );
    }

    public GameZone[] GetZones() {
        return m_serverArgs.Config.GameZones;
    }

    public GameZone GetZoneWithId( int zone ){
        return m_serverArgs.GetGameZoneWithId( zone );
    }

    public GameServer GetServerWithId( int server ) {
        return m_serverArgs.GetGameServerWithId( server );
    }
    #endregion func
}
