/// <summary>
/// Plain data holders for a parsed server list: the auth endpoint, the zones and the servers, with
/// each GameServer linked to a GameZone through ZoneId.
/// </summary>
public class ServerConfig
{
	public AuthServer AuthServer { get; set; }
	
	public GameZone[] GameZones { get; set; }
	
	public GameServer[] GameServers { get; set; }
}

public class AuthServer
{ 
	public string Address { get; set; }
	
	public string Port { get; set; }
}

public class GameZone
{
	public int Id { get; set; }
	
	public string Name { get; set; }
	
	public int Default { get; set; }

	public GameZone()
	{
		Id = 0;
		Name = "";
		Default = 0;
	}
}

public class GameServer
{
	public int Id { get; set; }
    
	public int Number { get; set; }
	
	public int ZoneId { get; set; }
	
	public string Name { get; set; }
	
	public string Address { get; set; }
	
	public string Port { get; set; }
    
	public int PayType { get; set; }
	
	public bool NewServer { get; set; }
	
	public int Heat { get; set; }
	
	/// <summary>
	/// These defaults cover the optional PayType, NewServer and Heat attributes, which ServerArgs
	/// sets only when they are present.
	/// </summary>
	public GameServer()
	{
		Id = 0;
		Number = 0;
		ZoneId = 0;
		Name = "";
		Address = "";
		Port = "";
		PayType = 0;
		NewServer = false;
		Heat = 0;
	}
}
