// Stand-in for Photon Unity Networking's RoomInfo, Room and RoomOptions, and Photon's ExitGames Hashtable.
// A room is the relay's (stubs/GameServer/Relay.cs); this device keeps its options, as the relay gives them, its
// players and its master.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object>
	{
	}
}

public class RoomOptions
{
	public bool isOpen = true;
	public bool isVisible = true;
	public byte maxPlayers;
	public bool cleanupCacheOnLeave = true;
	public ExitGames.Client.Photon.Hashtable customRoomProperties;
	public string[] customRoomPropertiesForLobby;
}

public class RoomInfo
{
	public readonly string name;
	public readonly bool isOpen;
	public readonly bool isVisible;
	public readonly byte maxPlayers;
	// The properties named for the lobby, which the room list shows.
	public readonly ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();

	public RoomInfo(string name, RoomOptions options)
	{
		this.name = name;
		isOpen = options.isOpen;
		isVisible = options.isVisible;
		maxPlayers = options.maxPlayers;
		if (options.customRoomProperties != null && options.customRoomPropertiesForLobby != null)
		{
			foreach (string key in options.customRoomPropertiesForLobby)
			{
				object value;
				if (options.customRoomProperties.TryGetValue(key, out value))
				{
					customProperties[key] = value;
				}
			}
		}
	}
}

public class Room : RoomInfo
{
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	internal PhotonPlayer master;

	public Room(string name, RoomOptions options) : base(name, options)
	{
	}
}
