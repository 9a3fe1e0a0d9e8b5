/*
 * Holds the login notice text and its version, fetched as JSON from a URL, and records in
 * PlayerPrefs which notice version the player has already seen.
 */
using System;
using System.Collections.Generic;

public class LoginNotice : Singleton<LoginNotice>
{  
    public string Notice
    {
        get {
            return m_notice; 
        }
    }

    public string Version
    {
        get {
            return m_version; 
        }
    }

	//是否已经是看过的了
	public bool IsShow
	{
		// Reading this has a side effect: a new version is stored, so the getter returns true only
		// on the first read for each version. An empty version never shows.
		get{
			if (string.IsNullOrEmpty(Version))
				return false;
			if (string.Equals(Version, UnityEngine.PlayerPrefs.GetString("login_notice_version")))
				return false;
			UnityEngine.PlayerPrefs.SetString("login_notice_version", Instance.Version);
			return true;
		}
	}

    private string m_notice = "没有公告";

    private string m_version = "";

    public void ParseNotice(string url)
    {
		UnitySingleton<URLPost>.Instance.Post (url, (obj) =>
		{
			// The fields keep their defaults until a response arrives and parses, and a key
			// missing from the JSON leaves its field unchanged.
			DeserializeNotice(Convert.ToString(obj));
		});
    }

    private void DeserializeNotice(string json)
    {
        object dictData = Json.Deserialize(json);

        if (dictData == null)
        {
            return;
        }
        
        object obj;
        Dictionary<string, object> data = dictData as Dictionary<string, object>;

        if (data.TryGetValue("version", out obj))
        {
            m_version = obj.ToString();

            Debugger.Log("Current Login Notice Version is {0}", m_version);
        }

        if (data.TryGetValue("desc", out obj))
        {
            m_notice = obj.ToString();

            Debugger.Log("Current Login Notice Content is {0}", m_notice);
        }
    }
}
