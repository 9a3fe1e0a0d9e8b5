/*
 * Loads and saves the locally stored login configuration, a list of remembered accounts plus a few
 * settings, as an XML file under the app's persistent data folder. The constructor starts with an
 * empty LoginConfig, and LoadXml then reads the file. It reports the outcome through one of three
 * callbacks: first-run when the file is absent, failed on an empty document or on a parse, IO or
 * format error, and success otherwise. CurrentAccount falls back from an explicitly set account to
 * the last-used one, and then to a newly created one. SaveXml writes the same layout back so a
 * later LoadXml can read it.
 */
using System;
using System.Xml;
using System.IO;
using UnityEngine;

public class LoginArgs
{
	private const  string LOGIN_ARGS_FILENAME = "config.xml";

	/// <summary>
	/// LoadXml clears each callback right after firing it, so each runs at most once per instance.
	/// </summary>
	private Action OnSuccess;
	private Action OnFailed;
    private Action OnFirst;

	private LoginConfig m_config;

	private AccountInfo m_currentAccount;

	public LoginConfig Config {
		get { 
			return m_config;
		}
	}
	
	public AccountInfo LastAccount {
		get {
			// Looks up the account whose user name is stored as last-used; CurrentAccount treats a
			// null result here as no previous account.
			return m_config.Accounts.GetAccount(m_config.Accounts.LastAccount);
		}
	}

	/// <summary>
	/// Resolved lazily and cached. The first read picks the stored last-used account, or asks the
	/// account list to create one if there is none. Later reads return that same object until the
	/// setter replaces it.
	/// </summary>
	public AccountInfo CurrentAccount {
		get {
			if (m_currentAccount != null) {
				return m_currentAccount;
			}

			if (LastAccount != null) {
				m_currentAccount = LastAccount;
				return m_currentAccount;
			}

			m_currentAccount = m_config.Accounts.CreateAccount();
			return m_currentAccount;
		}

		set {
			m_currentAccount = value;
			// Setting also marks this user name as last-used and stores the account in the list,
			// so LastAccount and the next SaveXml both reflect it.
			m_config.Accounts.LastAccount = m_currentAccount.UserName;
			m_config.Accounts.SetAccount(m_currentAccount);
		}
	}
	
	public LoginArgs(Action success, Action failed, Action first)
	{
		OnSuccess = success;
		OnFailed = failed;
        OnFirst = first;

		// A blank config is in place before loading, so Config is usable even when the file is
		// missing or loading fails. LoadXml runs synchronously, so the callbacks fire before the
		// constructor returns.
		m_config = new LoginConfig();
		LoadXml();
	}

	/// <summary>
	/// Returns the raw attribute text. A missing attribute gives an empty string, which is only
	/// logged, so callers must handle empty values or let a parse throw.
	/// </summary>
	private string DecodeElement(XmlElement element, string key)
	{
		string szValue = element.GetAttribute(key);
		if (string.IsNullOrEmpty(szValue)) {
			//文件错误或者需要兼容
			Debugger.LogWarning("{0}文件错误或者需要兼容 key={1}", LOGIN_ARGS_FILENAME, key);
		}
		return szValue;
	}

	private void LoadXml()
	{
		XmlDocument xDoc = new XmlDocument();
		// With no resolver, external entities referenced by the file are not fetched.
		xDoc.XmlResolver = null;
		try {        
			string szPath = Application.persistentDataPath + "/" + LOGIN_ARGS_FILENAME;
			// A missing file is treated as a first launch rather than a failure.
			if (!File.Exists(szPath)) {
				Debugger.Log("File not exist:" + szPath);
				if (OnFirst != null) {
					OnFirst();
					OnFirst = null;
				}
				return;
			}

			Debugger.Log("Loading {0}", szPath);

			xDoc.Load(szPath);
			if (xDoc == null || !xDoc.HasChildNodes) {
				if (OnFailed != null) {
					OnFailed();
					OnFailed = null;
				}
				return;
			}

			m_config = new LoginConfig();

			// Skips leading nodes that have no children, such as an XML declaration, to reach the
			// root element.
			XmlNode xResourceNode = xDoc.FirstChild;
			while (!xResourceNode.HasChildNodes) {
				xResourceNode = xResourceNode.NextSibling;
			}

			AccountsList accounts = new AccountsList();
			// Reads by position the layout SaveXml writes: the root's first child holds the
			// accounts and the LastAccount attribute, and the second holds the settings.
			XmlElement xElm = (XmlElement)xResourceNode.ChildNodes[0];
			accounts.LastAccount = DecodeElement(xElm, "LastAccount");
			
			if (xElm.HasChildNodes) {
				int nCount = xElm.ChildNodes.Count;
				// Every child of the accounts element is cast to XmlElement and read as one
				// account, so the array length equals the child count.
				accounts.AccountInfoList = new AccountInfo[nCount];

				for (int i = 0; i < nCount; ++i) {
					AccountInfo info = new AccountInfo();

					XmlElement xElm2 = (XmlElement)xElm.ChildNodes[i];
					info.UserName = DecodeElement(xElm2, "UserName");
					info.Password = DecodeElement(xElm2, "Password");
					// Server and zone ids must be present and numeric. An empty value makes
					// int.Parse throw FormatException, which fails the whole load.
					info.GameServer = int.Parse(DecodeElement(xElm2, "LastServer"));
					info.GameZone = int.Parse(DecodeElement(xElm2, "LastZone"));
					string szVisitor = DecodeElement(xElm2, "Visitor");
					// A missing Visitor value defaults to a visitor account; below, a missing
					// LoginPlatform defaults to None and a missing EnterGame to false.
					if (string.IsNullOrEmpty(szVisitor)) {
						info.Visitor = true;
					}
					else {
						info.Visitor = bool.Parse(szVisitor);
					}

					string szPlatform = DecodeElement(xElm2, "LoginPlatform");
					if (string.IsNullOrEmpty(szPlatform)) {
						info.LoginPlatform = LoginPlatform.None.ToString();
					}
					else {
						info.LoginPlatform = szPlatform;
					}

					string szEnterGame = DecodeElement(xElm2, "EnterGame");
					if (string.IsNullOrEmpty(szEnterGame)) {
						info.EnterGame = false;
					}
					else {
						info.EnterGame = bool.Parse(szEnterGame);
					}

					Debugger.Log("load xml user {0}", info.UserName);
					accounts.AccountInfoList[i] = info;
				}
			}

			m_config.Accounts = accounts;

			Settings setting = new Settings();
			// Settings are optional: when the root has only the accounts child, the defaults of a
			// new Settings object are kept.
			if (xResourceNode.ChildNodes.Count > 1) {
				XmlElement settingxml = (XmlElement)xResourceNode.ChildNodes[1];
				setting.Agreement = bool.Parse(DecodeElement(settingxml, "Agreement"));
				setting.Music = bool.Parse(DecodeElement(settingxml, "Music"));
				setting.SoundSfx = bool.Parse(DecodeElement(settingxml, "SoundSfx"));
			}
			m_config.Settings = setting;

			if (OnSuccess != null) {
				OnSuccess();
				OnSuccess = null;
			}
		}
		catch (XmlException e) {   
			// Malformed XML, IO errors and unparsable values all end in the failed callback; other
			// exception types are not caught here.
			Debugger.Log("LoadXml" + e.ToString());

			if (OnFailed != null) {
				OnFailed();
				OnFailed = null;
			}
		}
		catch (IOException e) {
			Debugger.Log("LoadXml" + e.ToString());

			if (OnFailed != null) {
				OnFailed();
				OnFailed = null;
			}
		}
		catch (FormatException e) {
			Debugger.Log("LoadXml" + e.ToString());

			if (OnFailed != null) {
				OnFailed();
				OnFailed = null;
			}
		}
	}

	public void SaveXml ()
	{
		string szResource = Application.persistentDataPath + "/" + LOGIN_ARGS_FILENAME;
		Debugger.Log(string.Format("Saving {0}", szResource));

		XmlDocument xDoc = new XmlDocument();
		// The root is Config, and its first child must stay Accounts and its second Settings,
		// because LoadXml reads them by position.
		XmlElement root = xDoc.CreateElement("Config");

		XmlElement accounts = xDoc.CreateElement("Accounts");
		accounts.SetAttribute("LastAccount", m_config.Accounts.LastAccount);
		Debugger.Log("save xml user LastAccount {0}", m_config.Accounts.LastAccount);

		root.AppendChild(accounts);

		AccountInfo[] aAccount = m_config.Accounts.AccountInfoList;
		// With no accounts, an empty Accounts element is still written, so Settings keeps second
		// position.
		if (aAccount != null && aAccount.Length > 0) {
			for (int i = 0; i < aAccount.Length; ++i) {
				Debugger.Log("save xml user {0} {1}", aAccount[i].UserName, aAccount[i].LoginPlatform);
				XmlElement account = xDoc.CreateElement("Account");
				account.SetAttribute("UserName", aAccount[i].UserName);
				account.SetAttribute("Password", aAccount[i].Password);
				account.SetAttribute("LastZone", aAccount[i].GameZone.ToString());
				account.SetAttribute("LastServer", aAccount[i].GameServer.ToString());
				// Booleans are written with bool.ToString, giving True or False, which bool.Parse
				// accepts on load.
				account.SetAttribute("Visitor", aAccount[i].Visitor.ToString());
				account.SetAttribute("LoginPlatform", aAccount[i].LoginPlatform);
				account.SetAttribute("EnterGame", aAccount[i].EnterGame.ToString());
				accounts.AppendChild(account);
			}
		}

		XmlElement setting = xDoc.CreateElement("Settings");
		setting.SetAttribute("Agreement", m_config.Settings.Agreement.ToString());
		setting.SetAttribute("Music", m_config.Settings.Music.ToString());
		setting.SetAttribute("SoundSfx", m_config.Settings.SoundSfx.ToString());
		root.AppendChild(setting);

		xDoc.AppendChild(root);

		// Save errors are only logged; the caller gets no signal that the file was not written.
		try {
			xDoc.Save(szResource);
		}
		catch (FileNotFoundException e) {       
			Debugger.Log("创建失败 {0}", e.ToString());
		}
		catch (XmlException e) {
			Debugger.Log(e.ToString());
		}
		catch (IOException e) {
			Debugger.Log(e.ToString());
		}
	}
}
