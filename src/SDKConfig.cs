/// <summary>
/// Holds the SDK and channel settings that SDKArgs decodes from JSON. The constructor sets
/// defaults, so fields read without decoding have defined values; ShareUrl is the only property
/// left null.
/// </summary>
public class SDKConfig
{
	public APP_ID AppID { get; set; }
	
	public int ChannelID { get; set; }
	
	public string ChannelName { get; set; }

	public CHANNEL_UI ChannelUI { get; set; }
	
	public int ClientID { get; set; }
	
	public string ServerUrl { get; set; }
    
	public string NoticeUrl { get; set; }

    public string AppStoreUrl { get; set; }

    public string ShareUrl { get; set; }

    public int AD { get; set; }

    public int BuyOnce { get; set; }

	public int ShareEnable { get; set; }

	public SDKConfig() 
	{
		AppID = APP_ID.None;
		ChannelID = 0;
		ChannelName = CHANNEL_NAME.iOS.ToString();
		ChannelUI = CHANNEL_UI.DaldanexUI;
		ClientID = 1;
        ServerUrl = "";
		NoticeUrl = "";
        AppStoreUrl = "";
        AD = 0;
        BuyOnce = 0;
        ShareEnable = 0;
	}
}
