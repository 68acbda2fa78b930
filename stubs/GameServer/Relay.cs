// Stand-in for Photon's server: the relay for PUN's rooms, which the Photon stand-in (stubs/Photon) of every device
// reaches by HTTP under its own host name through the http_proxy setting, as the Player reaches this server. A device
// that connects is a peer, with an inbox of what is meant for it; each of its requests (relay/OP, form fields) answers
// that inbox ("events"), which its poll once a frame takes. A room is made and joined by name (with PUN's failures),
// counts its players by actor number, has a master (the lowest actor number left once the master goes), keeps the
// instantiations of its players for a device that joins later, as PUN caches them (a leaving player's go, destroyed on
// the others, where the room cleans up on leave), and hands what a device sends on to the others, in order.
using System.Collections.Generic;
using System.Linq;

public static partial class GameServer
{
	class Peer
	{
		public int id;
		public RelayRoom room;
		public int actor;
		public readonly List<object> inbox = new List<object>();
	}

	class RelayRoom
	{
		public string name;
		public bool open, visible, cleanup;
		public int max, master, lastActor;
		public readonly List<Peer> peers = new List<Peer>();
		public readonly List<Dictionary<string, string>> cache = new List<Dictionary<string, string>>();
	}

	static readonly Dictionary<int, Peer> s_Peers = new Dictionary<int, Peer>();
	static readonly Dictionary<string, RelayRoom> s_RelayRooms = new Dictionary<string, RelayRoom>();
	static int s_LastPeer;

	static void RegisterRelay()
	{
		Route("relay/connect", call => {
			var p = new Peer { id = ++s_LastPeer };
			s_Peers[p.id] = p;
			return Events(p, new Dictionary<string, object> { ["peer"] = p.id });
		});
		// A poll that takes nothing is not printed.
		Relay("poll", (call, p) => { call.quiet = p.inbox.Count == 0; return null; });
		Relay("rooms", (call, p) => new Dictionary<string, object> { ["rooms"] = s_RelayRooms.Values.Where(r => r.visible).Select(r => r.name).ToList() });
		Relay("join", Join);
		Relay("leave", (call, p) => { Exit(p); return null; });
		Relay("disconnect", (call, p) => { Exit(p); s_Peers.Remove(p.id); return null; });
		// The master hands the room to another of its players.
		Relay("master", (call, p) => {
			if (p.room != null && p.room.master == p.actor && p.room.peers.Any(o => o.actor == call.Int("actor"))) {
				p.room.master = call.Int("actor");
				Tell(p.room.peers.Where(o => o != p), new Dictionary<string, string> { ["ev"] = "master", ["actor"] = call["actor"] });
			}
			return null;
		});
		// What a device sends to the others of its room: an instantiation (kept for a device that joins later), a destroy
		// (the instantiation it undoes goes), every instantiation destroyed, or an RPC, with the sender and its frame.
		Relay("send", (call, p) => {
			RelayRoom r = p.room;
			if (r == null) return null;
			Dictionary<string, string> ev = call.form.Where(f => f.Key != "peer").ToDictionary(f => f.Key, f => f.Value);
			ev["from"] = p.actor.ToString();
			if (ev["ev"] == "instantiate") r.cache.Add(ev);
			if (ev["ev"] == "destroy") r.cache.RemoveAll(e => e["view"] == ev["view"]);
			if (ev["ev"] == "destroyall") r.cache.Clear();
			Tell(r.peers.Where(o => o != p), ev);
			return null;
		});
	}

	// An operation of a connected device (an unknown one answers 404); the answer carries what waits for the device.
	static void Relay(string op, System.Func<Call, Peer, Dictionary<string, object>> handler)
	{
		Route("relay/" + op, call => s_Peers.TryGetValue(call.Int("peer"), out Peer p) ? Events(p, handler(call, p)) : null);
	}

	static Dictionary<string, object> Events(Peer p, Dictionary<string, object> answer)
	{
		answer = answer ?? new Dictionary<string, object>();
		answer["events"] = p.inbox.ToList();
		p.inbox.Clear();
		return answer;
	}

	static void Tell(IEnumerable<Peer> peers, object ev)
	{
		foreach (Peer o in peers) o.inbox.Add(ev);
	}

	// PUN's create (create=1), join (join=1) or both, and its failures with their codes and messages.
	static Dictionary<string, object> Join(Call call, Peer p)
	{
		bool create = call["create"] == "1", join = call["join"] == "1";
		s_RelayRooms.TryGetValue(call["name"], out RelayRoom r);
		bool made = r == null && create;
		if (made) {
			r = s_RelayRooms[call["name"]] = new RelayRoom { name = call["name"], open = call["open"] == "1", visible = call["visible"] == "1",
				max = call.Int("max"), cleanup = call["cleanup"] == "1" };
		}
		string error = made ? null : r == null ? "Game does not exist" : !join ? "A game with the specified id already exist."
			: !r.open ? "Game closed" : r.max > 0 && r.peers.Count >= r.max ? "Game full" : null;
		if (error != null) {
			p.inbox.Add(new { ev = "failed", code = r == null ? 32758 : !join ? 32766 : !r.open ? 32764 : 32765, msg = error });
			return null;
		}
		p.room = r;
		p.actor = ++r.lastActor;
		r.peers.Add(p);
		if (r.master == 0) r.master = p.actor;
		Tell(r.peers.Where(o => o != p), new { ev = "enter", p.actor });
		p.inbox.Add(new { ev = "joined", created = made, room = r.name, p.actor, actors = r.peers.Select(o => o.actor).ToList(), r.master });
		p.inbox.AddRange(r.cache);
		return null;
	}

	// A device leaves its room: the others are told (its instantiations destroyed first where the room cleans up), and
	// the lowest actor number left is the master if the master went; an empty room is gone.
	static void Exit(Peer p)
	{
		RelayRoom r = p.room;
		if (r == null) return;
		p.room = null;
		r.peers.Remove(p);
		if (r.peers.Count == 0) {
			s_RelayRooms.Remove(r.name);
			return;
		}
		if (r.master == p.actor) r.master = r.peers.Min(o => o.actor);
		foreach (Dictionary<string, string> made in r.cache.Where(e => r.cleanup && e["owner"] == p.actor.ToString()).ToList()) {
			r.cache.Remove(made);
			Tell(r.peers, new Dictionary<string, string> { ["ev"] = "destroy", ["view"] = made["view"] });
		}
		Tell(r.peers, new { ev = "leave", p.actor, r.master });
	}
}
