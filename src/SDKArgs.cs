/*
 * Reads SDK and channel settings from JSON text into an SDKConfig; the text comes either from a
 * file in streaming assets or from a URL response. Both constructors start with a default config.
 * The file constructor reads synchronously, while the URL constructor fills the config only when
 * the web handler calls OnRes. DecodeConfig parses every field and then calls the success callback
 * once, and a failure to read the source calls the failed callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class SDKArgs
{
	private const string SDK_CONFIG_FILENAME = "sdkconfig.txt";
	
	private Action OnSuccess;
	private Action OnFailed;
	
	private SDKConfig m_config;
	
	public SDKConfig Config {
		get { 
			return m_config; 
		}
	}
	
	public SDKArgs(Action success, Action failed)
	{
		OnSuccess = success;
		OnFailed = failed;
		m_config = new SDKConfig();

        ReadFile();
	}

    /// <summary>
    /// Reads the sdkconfig text asset from a loaded bundle, then unloads the bundle with false,
    /// which keeps objects already loaded from it.
    /// </summary>
    void loadAssetBundle(bool result, AssetBundle ab)
    {
        if (ab == null || !result)
        {
            if (OnFailed != null)
            {
                OnFailed();
            }
            return;
        }

        var ta = ab.LoadAsset<TextAsset>("sdkconfig");
        DecodeConfig(ta.text);

        ab.Unload(false);
    }

    void OnRes(bool b, object str)
    {
        if (!b)
        {
            if (OnFailed != null)
            {
                OnFailed();
            }
            return;
        }

        DecodeConfig(str.ToString());
    }

    public SDKArgs(Action success, Action failed, string url)
    {
        OnSuccess = success;
        OnFailed = failed;
        m_config = new SDKConfig();

        UnitySingleton<UnityWebHandler>.Instance.Get(url, OnRes);
        
    }

	private void ReadFile()
	{
        string filePath = Application.streamingAssetsPath + "/" + SDK_CONFIG_FILENAME;

        // A null stream from FileEx.OpenRead is treated as a missing file; the using block
        // disposes the stream after decoding.
        using (var stream = FileEx.OpenRead(filePath))
        {
            if (stream == null)
            {
                Debugger.LogError("File not exist:" + filePath);
                if (OnFailed != null)
                {
                    OnFailed();
                    OnFailed = null;
                }
                return;
            }

            Debugger.Log("Loading {0}", filePath);
            var streamReader = new StreamReader(stream);
            var jsonData = streamReader.ReadToEnd();

            DecodeConfig(jsonData);
        }
	}

    private void DecodeConfig(string jsonData)
    {
        var jsonDic = Singleton<JsonSerialize>.Instance.DecodeJsonToDict(jsonData);

        // Every key here is required. A missing or empty value makes DecodeElement return null,
        // and int.Parse throws on null, so decoding stops and the success callback is not called.
        // An AppID of 3 becomes (APP_ID)3 whether or not the enum defines that value.
        m_config.AppID = (APP_ID)int.Parse(DecodeElement(jsonDic, "AppID"));
        m_config.ChannelID = int.Parse(DecodeElement(jsonDic, "channelID"));
        m_config.ChannelName = DecodeElement(jsonDic, "channelName");
        m_config.ChannelUI = (CHANNEL_UI)int.Parse(DecodeElement(jsonDic, "sdkUI"));
        m_config.ClientID = int.Parse(DecodeElement(jsonDic, "clientID"));
        m_config.ServerUrl = DecodeElement(jsonDic, "server_url");
        m_config.NoticeUrl = DecodeElement(jsonDic, "notice_url");
        m_config.AppStoreUrl = DecodeElement(jsonDic, "appstore_url");
        m_config.ShareUrl = DecodeElement(jsonDic, "share_url");
        m_config.AD = int.Parse(DecodeElement(jsonDic, "ad"));
        m_config.BuyOnce = int.Parse(DecodeElement(jsonDic, "buyOnce"));
        m_config.ShareEnable = int.Parse(DecodeElement(jsonDic, "ShareEnable"));

        if (OnSuccess != null)
        {
            OnSuccess();
            OnSuccess = null;
        }
    }

    /// <summary>
    /// Logs and returns null both for a missing key and for a value whose text is empty, so callers
    /// cannot tell the two cases apart.
    /// </summary>
    private string DecodeElement(Dictionary<string,object> dict, string key)
    {
        object val = null;
        if (!dict.TryGetValue(key,out val))
        {
            Debugger.LogError("file={0} is wrong! key is wrong! key={1}", SDK_CONFIG_FILENAME, key);
            return null;
        }
        if (string.IsNullOrEmpty(val.ToString()))
        {
            Debugger.LogError("file={0} is wrong! val is wrong! key={1}", SDK_CONFIG_FILENAME, key);
            return null;
        }
        return val.ToString();
    }
}
