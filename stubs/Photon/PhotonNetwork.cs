// Stand-in for Photon Unity Networking's PhotonNetwork (the room-match service's client).
// Works as Photon's offline mode does: no server is reached. Connecting succeeds, rooms are
// created, listed, joined and left in this process's memory, and each result reaches the
// MonoBehaviours by the callback's method name (OnConnectedToMaster, OnJoinedRoom, ...) on the
// next frame, as PUN delivers them from its network update.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum PeerState
{
	PeerCreated,
	ConnectingToMasterserver,
	ConnectedToMaster,
	JoinedLobby,
	Joining,
	Joined
}

public enum PhotonTargets
{
	All,
	Others
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();
}

public class ServerSettings
{
	public string AppID = string.Empty;
}

public class NetworkingPeer
{
	// No server is reached, so there is no address.
	public string ServerAddress = string.Empty;
}

public static class PhotonNetwork
{
	// The game's callers join the lobby themselves after OnConnectedToMaster.
	public static bool autoJoinLobby = false;
	// While false, results and callbacks wait in the queue, as PUN holds incoming messages.
	public static bool isMessageQueueRunning = true;
	public static int sendRateOnSerialize = 10;
	public static int QuickResends = 0;
	public static int MaxResendsBeforeDisconnect = 7;
	public static readonly ServerSettings PhotonServerSettings = new ServerSettings();
	public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();
	public static PeerState connectionStateDetailed = PeerState.PeerCreated;
	public static readonly PhotonPlayer player = new PhotonPlayer();
	public static Room room;

	// The rooms of this process, by name.
	static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
	static readonly List<GameObject> instantiated = new List<GameObject>();
	static readonly Queue<Action> queue = new Queue<Action>();
	static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
	static PhotonHandler handler;
	static int lastView;

	public static bool connected
	{
		get { return connectionStateDetailed != PeerState.PeerCreated && connectionStateDetailed != PeerState.ConnectingToMasterserver; }
	}

	public static bool inRoom
	{
		get { return room != null; }
	}

	public static PhotonPlayer masterClient
	{
		get { return room == null ? null : room.master; }
	}

	public static bool isMasterClient
	{
		get { return room != null && room.master == player; }
	}

	public static PhotonPlayer[] playerList
	{
		get { return room == null ? new PhotonPlayer[0] : room.players.ToArray(); }
	}

	public static double time
	{
		get { return clock.Elapsed.TotalSeconds; }
	}

	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (connectionStateDetailed != PeerState.PeerCreated)
		{
			return false;
		}
		connectionStateDetailed = PeerState.ConnectingToMasterserver;
		Enqueue(() =>
		{
			connectionStateDetailed = PeerState.ConnectedToMaster;
			SendMonoMessage("OnConnectedToPhoton");
			ReachedMaster();
		});
		return true;
	}

	static void ReachedMaster()
	{
		connectionStateDetailed = PeerState.ConnectedToMaster;
		if (autoJoinLobby)
		{
			JoinLobby();
		}
		else
		{
			SendMonoMessage("OnConnectedToMaster");
		}
	}

	public static bool JoinLobby()
	{
		if (connectionStateDetailed != PeerState.ConnectedToMaster)
		{
			Debug.LogWarning("JoinLobby: not connected to the master server (" + connectionStateDetailed + ")");
			return false;
		}
		Enqueue(() =>
		{
			if (connectionStateDetailed == PeerState.ConnectedToMaster)
			{
				connectionStateDetailed = PeerState.JoinedLobby;
				SendMonoMessage("OnJoinedLobby");
			}
		});
		return true;
	}

	public static RoomInfo[] GetRoomList()
	{
		return rooms.Values.Where(r => r.isVisible).ToArray();
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		return StartJoin(roomName, roomOptions, true, false);
	}

	public static bool JoinRoom(string roomName)
	{
		return StartJoin(roomName, null, false, true);
	}

	public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		return StartJoin(roomName, roomOptions, true, true);
	}

	// Asks to create and/or join a room; the result arrives on the next frame.
	static bool StartJoin(string roomName, RoomOptions options, bool create, bool join)
	{
		if (connectionStateDetailed != PeerState.ConnectedToMaster && connectionStateDetailed != PeerState.JoinedLobby)
		{
			Debug.LogWarning("Cannot join a room in state " + connectionStateDetailed);
			return false;
		}
		PeerState before = connectionStateDetailed;
		connectionStateDetailed = PeerState.Joining;
		Enqueue(() =>
		{
			Room r;
			rooms.TryGetValue(roomName, out r);
			if (r == null && create)
			{
				r = new Room(roomName, options ?? new RoomOptions());
				rooms[roomName] = r;
				Enter(r);
				SendMonoMessage("OnCreatedRoom");
				SendMonoMessage("OnJoinedRoom");
				return;
			}
			string error = r == null ? (join ? "Game does not exist" : null)
				: !join ? "A game with the specified id already exist."
				: !r.isOpen ? "Game closed"
				: r.maxPlayers > 0 && r.players.Count >= r.maxPlayers ? "Game full" : null;
			if (error != null)
			{
				connectionStateDetailed = before;
				short code = (short)(r == null ? 32758 : !join ? 32766 : !r.isOpen ? 32764 : 32765);
				SendMonoMessage(create && !join ? "OnPhotonCreateRoomFailed" : "OnPhotonJoinRoomFailed", new object[] { code, error });
				return;
			}
			Enter(r);
			SendMonoMessage("OnJoinedRoom");
		});
		return true;
	}

	static void Enter(Room r)
	{
		player.ID = ++r.lastActorNumber;
		r.players.Add(player);
		if (r.master == null)
		{
			r.master = player;
		}
		room = r;
		connectionStateDetailed = PeerState.Joined;
	}

	// Takes the local player out of its room; an empty room is gone.
	static void Exit()
	{
		if (room == null)
		{
			return;
		}
		room.players.Remove(player);
		room.master = room.players.FirstOrDefault();
		if (room.players.Count == 0)
		{
			rooms.Remove(room.name);
		}
		room = null;
		player.ID = -1;
	}

	public static bool LeaveRoom()
	{
		if (room == null)
		{
			return false;
		}
		Exit();
		Enqueue(() =>
		{
			SendMonoMessage("OnLeftRoom");
			ReachedMaster();
		});
		return true;
	}

	public static void Disconnect()
	{
		if (connectionStateDetailed == PeerState.PeerCreated)
		{
			return;
		}
		Exit();
		connectionStateDetailed = PeerState.PeerCreated;
		Enqueue(() => SendMonoMessage("OnDisconnectedFromPhoton"));
	}

	public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
	{
		if (!isMasterClient || !room.players.Contains(masterClientPlayer))
		{
			return false;
		}
		room.master = masterClientPlayer;
		return true;
	}

	public static void NetworkStatisticsReset()
	{
	}

	// Loads the prefab from Resources and gives the copy a PhotonView owned by the local player.
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		if (room == null)
		{
			Debug.LogError("PhotonNetwork.Instantiate: not in a room");
			return null;
		}
		GameObject prefab = Resources.Load<GameObject>(prefabName);
		if (prefab == null)
		{
			Debug.LogError("PhotonNetwork.Instantiate: prefab not found: " + prefabName);
			return null;
		}
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
		PhotonView view = obj.GetComponent<PhotonView>();
		if (view == null)
		{
			view = obj.AddComponent<PhotonView>();
		}
		view.ownerId = player.ID;
		view.viewID = player.ID * 1000 + ++lastView;
		instantiated.Add(obj);
		return obj;
	}

	public static void Destroy(GameObject targetGo)
	{
		instantiated.Remove(targetGo);
		UnityEngine.Object.Destroy(targetGo);
	}

	public static void DestroyAll()
	{
		foreach (GameObject obj in instantiated)
		{
			if (obj != null)
			{
				UnityEngine.Object.Destroy(obj);
			}
		}
		instantiated.Clear();
	}

	static void Enqueue(Action action)
	{
		if (handler == null)
		{
			GameObject obj = new GameObject("PhotonMono");
			UnityEngine.Object.DontDestroyOnLoad(obj);
			handler = obj.AddComponent<PhotonHandler>();
		}
		queue.Enqueue(action);
	}

	// Runs the results that are due; PhotonHandler calls it once a frame.
	internal static void Dispatch()
	{
		for (int n = queue.Count; n > 0 && isMessageQueueRunning; n--)
		{
			queue.Dequeue()();
		}
	}

	// Calls the named method, where defined, on every MonoBehaviour of the scene, as PUN does.
	internal static void SendMonoMessage(string methodName, params object[] args)
	{
		foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
		{
			System.Reflection.MethodInfo method = mb.GetType().GetMethod(methodName,
				System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			if (method == null)
			{
				continue;
			}
			int count = method.GetParameters().Length;
			if (count == 0 || count == args.Length || (count == 1 && args.Length > 1))
			{
				method.Invoke(mb, count == 0 ? null : count == args.Length ? args : new object[] { args });
			}
		}
	}
}

// Pumps PhotonNetwork's queue once a frame.
public class PhotonHandler : MonoBehaviour
{
	void Update()
	{
		PhotonNetwork.Dispatch();
	}
}
