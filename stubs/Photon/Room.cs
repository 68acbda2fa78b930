// Stand-in for Photon Unity Networking's RoomInfo, Room and RoomOptions, and Photon's ExitGames Hashtable.
// A room is the relay's (stubs/GameServer/Relay.cs), made with the options given; this device keeps its name, its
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

	public RoomInfo(string name)
	{
		this.name = name;
	}
}

public class Room : RoomInfo
{
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	internal PhotonPlayer master;

	public Room(string name) : base(name)
	{
	}
}
