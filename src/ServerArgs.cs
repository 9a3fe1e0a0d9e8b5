/*
 * Downloads a server list over the web and parses its XML into a ServerConfig holding an auth
 * server, game zones and game servers, then indexes the servers by zone. The constructor starts
 * the request, and the response handler streams the bytes into HandleStream. HandleStream fills
 * the config, builds the zone index and calls the success callback once. The lookup methods read
 * the parsed arrays, so they need a completed parse.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class ServerArgs : IRequestHandler
{
	private Action OnSuccess;
	private Action OnFailed;
	
	private ServerConfig m_config;
	
	public ServerConfig Config {
		get { 
			return m_config; 
		}
	}
	
	public ServerArgs(string url, Action finished, Action timeout, Action failed)
	{
		OnSuccess = finished;
		OnFailed = failed;
		m_config = new ServerConfig();

        // The request is asynchronous, so Config stays empty until OnServerListResponse runs.
        UnitySingleton<UnityWebHandler>.Instance.GetContents(url, OnServerListResponse);
	}

    void OnServerListResponse(bool res, byte[] text)
    {
        Debugger.Log("OnServerListResponse {0} {1}", res, text == null);

        if (res)
        {
            HandleStream(new MemoryStream(text));
        }
        else if (OnFailed != null)
        {
            OnFailed();
        }
    }
	
	/// <summary>
	/// Maps each zone id to the servers whose ZoneId matches it; SetZoneServers rebuilds it after
	/// each parse.
	/// </summary>
	private Dictionary<int, List<GameServer>> m_zoneServers = new Dictionary<int, List<GameServer>>();
	
    public GameZone GetGameZoneWithId(int id)
    {
        GameZone zone = null;
        // A linear scan that returns the first zone with a matching id, or null when none matches.
        for (var i = 0; i < m_config.GameZones.Length; ++i) {
            if (m_config.GameZones[i].Id == id) {
                zone = m_config.GameZones[i];
                break;
            }
        }
        return zone;
    }

    public GameServer GetGameServerWithId(int id)
    {
        GameServer server = null;
        for (var i = 0; i < m_config.GameServers.Length; ++i)
        {
            if (m_config.GameServers[i].Id == id)
            {
                server = m_config.GameServers[i];
                break;
            }
        }
        return server;
    }

    public GameServer[] GetZoneServers(int zone)
    {
        // Uses the indexer, so a zone id absent from the parsed zones throws KeyNotFoundException
        // instead of returning an empty array. The result is a fresh copy of the list.
        var zoneList = m_zoneServers[zone];
        return zoneList.ToArray();
    }

	private void SetZoneServers()
	{
		for (int i = 0; i < m_config.GameZones.Length; ++i) {
			var zone = m_config.GameZones[i];
			
			// Each zone gets a fresh list, so servers whose ZoneId names no listed zone are left
			// out of the index.
			m_zoneServers[zone.Id] = new List<GameServer>();
			
			for (int j = 0; j < m_config.GameServers.Length; ++j) {
				var server = m_config.GameServers[j];
				if (server.ZoneId == zone.Id) {
					m_zoneServers[zone.Id].Add(server);
				}
			}
		}
	}

	public void HandleStream(Stream stream)
	{

        using (XmlTextReader reader = new XmlTextReader(stream))
        {
            reader.XmlResolver = null;

            var zones = new List<GameZone>();
            var servers = new List<GameServer>();

            // Makes a single forward pass over the XML, collecting elements into local lists. The
            // arrays are assigned only when the closing GameZones or GameServers tag is reached,
            // so elements without that wrapper are never stored.
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (reader.Name)
                        {
                            case "AuthServer":
                                var authServer = new AuthServer();
                                authServer.Address = reader.GetAttribute("Address");
                                authServer.Port = reader.GetAttribute("Port");
                                m_config.AuthServer = authServer;
                                break;

                            case "GameZone":
                                var zone = new GameZone();
                                // Id, Default, Number and Zone are required integers; a missing
                                // attribute makes int.Parse throw, and the exception propagates to
                                // the caller.
                                zone.Id = int.Parse(reader.GetAttribute("Id"));
                                zone.Name = reader.GetAttribute("Name");
                                zone.Default = int.Parse(reader.GetAttribute("Default"));

                                zones.Add(zone);
                                break;

                            case "GameServer":
                                var server = new GameServer();
                                server.Id = int.Parse(reader.GetAttribute("Id"));
                                server.Number = int.Parse(reader.GetAttribute("Number"));
                                server.ZoneId = int.Parse(reader.GetAttribute("Zone"));
                                server.Name = reader.GetAttribute("Name");
                                server.Address = reader.GetAttribute("Address");
                                server.Port = reader.GetAttribute("Port");
                                
                                var szPayType = reader.GetAttribute("PayType");
                                if (!string.IsNullOrEmpty(szPayType))
                                    server.PayType = int.Parse(szPayType);

                                // NewServer is stored as an integer flag in which any non-zero
                                // value means true; for example, NewServer="2" parses to 2 and
                                // converts to true.
                                var szNewServer = reader.GetAttribute("NewServer");
                                if (!string.IsNullOrEmpty(szNewServer))
                                    server.NewServer = Convert.ToBoolean(int.Parse(szNewServer));

                                var szHeat = reader.GetAttribute("Heat");
                                if (!string.IsNullOrEmpty(szHeat))
                                    server.Heat = int.Parse(szHeat);


                                servers.Add(server);
                                break;
                        }
                        
                        break;

                    case XmlNodeType.EndElement:
                        switch (reader.Name)
                        {
                            case "GameZones":
                                m_config.GameZones = zones.ToArray();
                                break;

                            case "GameServers":
                                m_config.GameServers = servers.ToArray();
                                break;
                        }
                        break;
                }
            }
        }

        // Runs after the reader is disposed and relies on both arrays having been assigned by the
        // closing tags above.
        SetZoneServers();

        if (OnSuccess != null)
        {
            OnSuccess();
            OnSuccess = null;
        }
	}
}
