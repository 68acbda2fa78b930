// Stand-in for Photon Unity Networking's PhotonNetwork (the room-match service's client). Photon's server is the
// game server's stand-in, its relay (stubs/GameServer/Relay.cs), reached by HTTP under a host name of its own
// (PhotonServerSettings.ServerAddress) through the http_proxy setting, as the Player reaches the game's server: the
// rooms, their players, the objects instantiated in them and the RPCs are the relay's, shared by every device. Each
// operation is a request; what the relay then holds for this device (its results, what the others did and sent)
// comes back with the answers, and PhotonHandler asks for it once a frame and hands it on in that frame (what another
// device sent frames apart, as many frames apart), held while isMessageQueueRunning is false: a result reaches the
// MonoBehaviours by the callback's method name (OnConnectedToMaster, OnJoinedRoom, ...), as PUN delivers them. With no
// relay to reach, connecting ends in OnFailedToConnectToPhoton.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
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

// Why connecting failed (OnFailedToConnectToPhoton's parameter).
public enum DisconnectCause
{
	ExceptionOnConnect = 1023
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();
}

public class ServerSettings
{
	public string AppID = string.Empty;
	// Where the relay is asked (the game server's stand-in, through the http_proxy setting).
	public string ServerAddress = "http://photon.example/";
}

public class NetworkingPeer
{
	// The relay's address once connecting.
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

	static readonly HttpClient http = new HttpClient();
	// The objects instantiated in the room on this device (its own and the others').
	static readonly List<GameObject> instantiated = new List<GameObject>();
	// What is due, each with the frame of the device that sent it (null for this device's own results).
	static readonly Queue<KeyValuePair<string, Action>> queue = new Queue<KeyValuePair<string, Action>>();
	static PhotonHandler handler;
	static int peer;
	// The frames to wait before the next frame's worth of what another device sent is due.
	static int held;
	static int lastView;
	static PeerState beforeJoin;
	static bool createOnly;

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

	// The server's clock in seconds: here the device's own, which runs at the pace of its frames.
	public static double time
	{
		get { return Time.realtimeSinceStartup; }
	}

	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (connectionStateDetailed != PeerState.PeerCreated)
		{
			return false;
		}
		connectionStateDetailed = PeerState.ConnectingToMasterserver;
		networkingPeer.ServerAddress = PhotonServerSettings.ServerAddress;
		JsonElement? answer = Ask("connect");
		if (answer == null)
		{
			Enqueue(() =>
			{
				connectionStateDetailed = PeerState.PeerCreated;
				SendMonoMessage("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
			});
			return true;
		}
		peer = answer.Value.GetProperty("peer").GetInt32();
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

	// The relay's visible rooms.
	public static RoomInfo[] GetRoomList()
	{
		JsonElement? answer = peer == 0 ? null : Ask("rooms");
		return answer == null ? new RoomInfo[0] : answer.Value.GetProperty("rooms").EnumerateArray().Select(r => new RoomInfo(r.GetString())).ToArray();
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

	// Asks the relay to create and/or join a room; the result comes with what the relay holds for this device.
	static bool StartJoin(string roomName, RoomOptions options, bool create, bool join)
	{
		if (connectionStateDetailed != PeerState.ConnectedToMaster && connectionStateDetailed != PeerState.JoinedLobby)
		{
			Debug.LogWarning("Cannot join a room in state " + connectionStateDetailed);
			return false;
		}
		beforeJoin = connectionStateDetailed;
		createOnly = create && !join;
		connectionStateDetailed = PeerState.Joining;
		options = options ?? new RoomOptions();
		Ask("join", "name", roomName, "create", create ? "1" : "0", "join", join ? "1" : "0", "open", options.isOpen ? "1" : "0",
			"visible", options.isVisible ? "1" : "0", "max", options.maxPlayers.ToString(), "cleanup", options.cleanupCacheOnLeave ? "1" : "0");
		return true;
	}

	// Takes the local player out of its room at once; the relay tells the others.
	public static bool LeaveRoom()
	{
		if (room == null)
		{
			return false;
		}
		Ask("leave");
		room = null;
		player.ID = -1;
		queue.Clear();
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
		if (peer == 0 || Ask("disconnect") != null)
		{
			queue.Clear();
			Drop();
		}
	}

	// The connection is gone: OnDisconnectedFromPhoton follows.
	static void Drop()
	{
		room = null;
		player.ID = -1;
		peer = 0;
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
		Ask("master", "actor", masterClientPlayer.ID.ToString());
		return true;
	}

	public static void NetworkStatisticsReset()
	{
	}

	// Loads the prefab from Resources and gives the copy a PhotonView owned by the local player; every device of the
	// room makes its copy (one that joins later too, while the room keeps it).
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		if (room == null)
		{
			Debug.LogError("PhotonNetwork.Instantiate: not in a room");
			return null;
		}
		int viewID = player.ID * 1000 + ++lastView;
		GameObject obj = Make(prefabName, position, rotation, viewID, player.ID);
		if (obj != null)
		{
			Send("instantiate", "prefab", prefabName, "view", viewID.ToString(), "owner", player.ID.ToString());
		}
		return obj;
	}

	static GameObject Make(string prefabName, Vector3 position, Quaternion rotation, int viewID, int owner)
	{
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
		view.ownerId = owner;
		view.viewID = viewID;
		instantiated.Add(obj);
		return obj;
	}

	public static void Destroy(GameObject targetGo)
	{
		PhotonView view = targetGo == null ? null : targetGo.GetComponent<PhotonView>();
		if (view != null && inRoom)
		{
			Send("destroy", "view", view.viewID.ToString());
		}
		instantiated.Remove(targetGo);
		UnityEngine.Object.Destroy(targetGo);
	}

	public static void DestroyAll()
	{
		if (inRoom)
		{
			Send("destroyall");
		}
		DestroyInstantiated();
	}

	static void DestroyInstantiated()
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

	// An RPC to the other devices of the room: run there on the view of the same id, in the order sent.
	internal static void SendRpc(PhotonView view, string methodName, object[] parameters)
	{
		Send("rpc", "view", view.viewID.ToString(), "method", methodName, "args", Pack(parameters));
	}

	// What this device sends to the others of its room, in this frame.
	static void Send(string ev, params string[] fields)
	{
		Ask("send", new[] { "ev", ev, "frame", Time.frameCount.ToString() }.Concat(fields).ToArray());
	}

	// One request to the relay (an operation and its fields); what the relay holds for this device comes back with the
	// answer and waits in the queue. Null when the relay cannot be reached, which ends a connection.
	static JsonElement? Ask(string op, params string[] fields)
	{
		var form = new Dictionary<string, string> { ["peer"] = peer.ToString() };
		for (int i = 0; i + 1 < fields.Length; i += 2)
		{
			form[fields[i]] = fields[i + 1];
		}
		JsonElement answer;
		try
		{
			var request = new HttpRequestMessage(HttpMethod.Post, networkingPeer.ServerAddress + "relay/" + op) { Content = new FormUrlEncodedContent(form) };
			using (HttpResponseMessage response = http.Send(request))
			{
				response.EnsureSuccessStatusCode();
				answer = JsonDocument.Parse(response.Content.ReadAsStream()).RootElement;
			}
		}
		catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException || e is JsonException)
		{
			Debug.LogWarning("Photon relay " + networkingPeer.ServerAddress + " (" + op + "): " + e.Message);
			if (op != "connect")
			{
				Drop();
			}
			return null;
		}
		foreach (JsonElement ev in answer.GetProperty("events").EnumerateArray())
		{
			Enqueue(() => Receive(ev), ev.TryGetProperty("frame", out JsonElement frame) ? ev.GetProperty("from").GetString() + ":" + frame.GetString() : null);
		}
		return answer;
	}

	// What the relay sent this device: the result of its join, or what the room's others did.
	static void Receive(JsonElement ev)
	{
		string kind = ev.GetProperty("ev").GetString();
		if (kind == "failed")
		{
			connectionStateDetailed = beforeJoin;
			SendMonoMessage(createOnly ? "OnPhotonCreateRoomFailed" : "OnPhotonJoinRoomFailed",
				new object[] { (short)ev.GetProperty("code").GetInt32(), ev.GetProperty("msg").GetString() });
			return;
		}
		if (kind == "joined")
		{
			room = new Room(ev.GetProperty("room").GetString());
			player.ID = ev.GetProperty("actor").GetInt32();
			foreach (JsonElement actor in ev.GetProperty("actors").EnumerateArray())
			{
				room.players.Add(actor.GetInt32() == player.ID ? player : new PhotonPlayer { ID = actor.GetInt32() });
			}
			room.master = Actor(ev.GetProperty("master").GetInt32());
			connectionStateDetailed = PeerState.Joined;
			if (ev.GetProperty("created").GetBoolean())
			{
				SendMonoMessage("OnCreatedRoom");
			}
			SendMonoMessage("OnJoinedRoom");
			return;
		}
		if (room == null)
		{
			return;
		}
		PhotonView view = kind == "destroy" || kind == "rpc" ? View(int.Parse(ev.GetProperty("view").GetString())) : null;
		switch (kind)
		{
		case "enter":
			PhotonPlayer entered = new PhotonPlayer { ID = ev.GetProperty("actor").GetInt32() };
			room.players.Add(entered);
			SendMonoMessage("OnPhotonPlayerConnected", entered);
			break;
		case "leave":
			PhotonPlayer left = Actor(ev.GetProperty("actor").GetInt32());
			room.players.Remove(left);
			PhotonPlayer master = Actor(ev.GetProperty("master").GetInt32());
			if (master != room.master)
			{
				room.master = master;
				SendMonoMessage("OnMasterClientSwitched", master);
			}
			SendMonoMessage("OnPhotonPlayerDisconnected", left);
			break;
		case "master":
			room.master = Actor(int.Parse(ev.GetProperty("actor").GetString()));
			SendMonoMessage("OnMasterClientSwitched", room.master);
			break;
		case "instantiate":
			Make(ev.GetProperty("prefab").GetString(), Vector3.zero, Quaternion.identity, int.Parse(ev.GetProperty("view").GetString()),
				int.Parse(ev.GetProperty("owner").GetString()));
			break;
		case "destroy":
			if (view != null)
			{
				instantiated.Remove(view.gameObject);
				UnityEngine.Object.Destroy(view.gameObject);
			}
			break;
		case "destroyall":
			DestroyInstantiated();
			break;
		case "rpc":
			if (view == null)
			{
				Debug.LogWarning("Received RPC " + ev.GetProperty("method").GetString() + " for view " + ev.GetProperty("view").GetString() + ", which does not exist here");
				break;
			}
			view.Run(ev.GetProperty("method").GetString(), Unpack(ev.GetProperty("args").GetString()));
			break;
		}
	}

	static PhotonPlayer Actor(int id)
	{
		return room.players.FirstOrDefault(p => p.ID == id);
	}

	static PhotonView View(int viewID)
	{
		return UnityEngine.Object.FindObjectsOfType<PhotonView>().FirstOrDefault(v => v.viewID == viewID);
	}

	// Values as they travel, each with its type (int, long, string, byte[], ...), so that they arrive as they were sent.
	static string Pack(object[] values)
	{
		return JsonSerializer.Serialize(Array.ConvertAll(values, v => v == null ? null
			: new[] { v.GetType().FullName, v is byte[] bytes ? Convert.ToBase64String(bytes) : Convert.ToString(v, CultureInfo.InvariantCulture) }));
	}

	static object[] Unpack(string packed)
	{
		return Array.ConvertAll(JsonSerializer.Deserialize<string[][]>(packed), v => v == null ? null
			: v[0] == typeof(byte[]).FullName ? Convert.FromBase64String(v[1]) : Convert.ChangeType(v[1], Type.GetType(v[0]), CultureInfo.InvariantCulture));
	}

	static void Enqueue(Action action, string sent = null)
	{
		if (handler == null)
		{
			GameObject obj = new GameObject("PhotonMono");
			UnityEngine.Object.DontDestroyOnLoad(obj);
			handler = obj.AddComponent<PhotonHandler>();
		}
		queue.Enqueue(new KeyValuePair<string, Action>(sent, action));
	}

	// Takes what the relay holds and runs what is due, PhotonHandler once a frame: what another device sent in one of
	// its frames arrives in one frame here, what it sent in a later frame as many frames later (as over a network of
	// even delay, though this device ran no frames meanwhile).
	internal static void Dispatch()
	{
		if (isMessageQueueRunning && peer != 0)
		{
			Ask("poll");
		}
		if (isMessageQueueRunning && held > 0 && queue.Count > 0 && queue.Peek().Key != null)
		{
			held--;
			return;
		}
		string sent = null;
		for (int n = queue.Count; n > 0 && isMessageQueueRunning && (sent == null || queue.Peek().Key == sent); n--)
		{
			sent = queue.Peek().Key;
			queue.Dequeue().Value();
		}
		string[] was = sent?.Split(':'), next = queue.Count > 0 ? queue.Peek().Key?.Split(':') : null;
		held = was != null && next != null && was[0] == next[0] ? int.Parse(next[1]) - int.Parse(was[1]) - 1 : 0;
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

// Pumps PhotonNetwork's queue once a frame, and disconnects as the app quits (the relay takes the device out of its room).
public class PhotonHandler : MonoBehaviour
{
	void Update()
	{
		PhotonNetwork.Dispatch();
	}

	void OnApplicationQuit()
	{
		PhotonNetwork.Disconnect();
	}
}
