/*
 * Defines the XML shapes for the saved login config: a Config root holding the account list and
 * the settings, with each account's fields stored as attributes. AccountsList also looks up,
 * merges and creates accounts.
 */
using UnityEngine;

using System.Collections.Generic;
using System;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("Config")]
public class LoginConfig {
    /// <summary>
    /// Both children are created here, so they are non-null on a newly built config.
    /// </summary>
    public LoginConfig() {
        this.Accounts = new AccountsList();
        this.Settings = new Settings();
    }

    public AccountsList Accounts { get; set; }

    public Settings Settings { get; set; }
}

[XmlRoot("Account")]
public class AccountInfo {
    [XmlAttribute("UserName")]
    public string UserName { get; set; }

    [XmlAttribute("Password")]
    public string Password { get; set; }

    /// <summary>
    /// GameZone and GameServer are stored under the attribute names LastZone and LastServer.
    /// </summary>
    [XmlAttribute("LastZone")]
    public int GameZone { get; set; }

    [XmlAttribute("LastServer")]
    public int GameServer { get; set; }

    [XmlAttribute("Visitor")]
    public bool Visitor { get; set; }

    [XmlAttribute("LoginPlatform")]
    public string LoginPlatform { get; set; }

    [XmlAttribute("EnterGame")]
    public bool EnterGame { get; set; }
}

[XmlRoot("Accounts")]
public class AccountsList {
    [XmlAttribute("LastAccount")]
    public string LastAccount { get; set; }

    [XmlElement("Account")]
    public AccountInfo[] AccountInfoList { get; set; }

    /// <summary>
    /// Uses an exact, case-sensitive match on UserName; returns null when the list is missing or
    /// has no match, and with duplicate names the first match wins.
    /// </summary>
    public AccountInfo GetAccount(string name) {
        if ( AccountInfoList == null ) {
            return null;
        }
        for ( int i = 0; i < AccountInfoList.Length; i++ ) {
            AccountInfo account = AccountInfoList[i];
            if ( string.Equals(account.UserName, name) ) {
                return account;
            }
        }

        return null;
    }

    /// <summary>
    /// Null accounts and empty names are ignored. For a name already in the list, the other fields
    /// are copied onto the stored entry; otherwise the account is appended. The array is rebuilt in
    /// both cases.
    /// </summary>
    public void SetAccount(AccountInfo account) {
        if ( account == null ) {
            return;
        }

        if ( string.IsNullOrEmpty(account.UserName) ) {
            return;
        }

        var acclist = new List<AccountInfo>();
        if ( AccountInfoList != null ) {
            foreach ( var acc in AccountInfoList ) {
                acclist.Add(acc);
            }
        }
        foreach ( var local in acclist ) {
            if ( string.Equals(local.UserName, account.UserName) ) {
                local.Password = account.Password;
                local.GameServer = account.GameServer;
                local.GameZone = account.GameZone;
                local.Visitor = account.Visitor;
                local.LoginPlatform = account.LoginPlatform;
                local.EnterGame = account.EnterGame;
                AccountInfoList = acclist.ToArray();
                return;
            }
        }
        acclist.Add(account);
        AccountInfoList = acclist.ToArray();
    }

    /// <summary>
    /// int.MinValue for zone and server marks that no server has been chosen, which
    /// GameLogin.SetDefaultServer checks for; the new account is not added to the list.
    /// </summary>
    public AccountInfo CreateAccount() {
        return new AccountInfo {
            UserName = string.Empty,
            Password = string.Empty,
            GameServer        = int.MinValue,
            GameZone       = int.MinValue,
            Visitor = true,
            LoginPlatform = LoginPlatform.None.ToString()
        };
    }
}

[XmlRoot("Settings")]
public class Settings {
    [XmlAttribute("Agreement")]
    public bool Agreement { get; set; }

    [XmlAttribute("Music")]
    public bool Music { get; set; }

    [XmlAttribute("SoundSfx")]
    public bool SoundSfx { get; set; }
}
