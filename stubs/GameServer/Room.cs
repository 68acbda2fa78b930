// Stand-in for the game's server: the room part (room match by number, the random match's entry, the
// game that a full room starts: a battle of its two players, Battle.cs).
using System.Collections.Generic;
using System.Linq;

public partial class PlayerState
{
	public MatchRoom room;	// the room this player made, joined or waits in
}

/// <summary>A room: its number (0 for a random match's), the Photon room's name, its game id and type, who made it and
/// who came in. It is open while its maker is in it.</summary>
public class MatchRoom
{
	public int no;
	public string name;
	public long gid;
	public int tp;
	public PlayerState host;
	public PlayerState guest;
}

public static partial class GameServer
{
	const int ArenaGame = 3, RoomMatching = 10;	// TCGCommon.GAMETYPE.ARENA, .ROOM_MATCHING
	static long s_LastGame;
	static int s_LastNo = 10000;

	static void RegisterRoom()
	{
		// A room match: a new room's number (five digits, as the client's keypad takes) and its Photon room's name.
		Api("ROOM_MATCH_CREATE", call => RoomMatch(call.player));
		// A number that no open room has answers 720, a room that has its second player 721.
		Api("ROOM_MATCH_JOIN", call => {
			MatchRoom r = Rooms().FirstOrDefault(o => o.no != 0 && o.no.ToString() == call["no"]);
			if (r == null) return Ng(720, "room not found");
			if (r.host != call.player && r.guest != call.player)
			{
				if (r.guest != null) return Ng(721, "room full");
				Leave(call.player);
				r.guest = call.player;
				call.player.room = r;
			}
			return Ok(new { room_name = r.name });
		});
		// The matching's entry: the room the player made or joined, else a random match's room of the same type that waits
		// for its second player, else a new one (make_rm 1: this player makes the Photon room and waits). A random match's
		// entry (any type but the room match's) leaves the numbered room the player was left in.
		Api("BATTLE_MATCHING_ENTRY", call => {
			PlayerState p = call.player;
			if (call.Int("tp") != RoomMatching && p.room != null && p.room.no != 0) Leave(p);
			MatchRoom r = p.room ?? Rooms().FirstOrDefault(o => o.no == 0 && o.tp == call.Int("tp") && o.guest == null && o.host != p);
			if (r == null) r = Open(p, 0, call.Int("tp"));
			else if (r.host != p && r.guest == null) { r.guest = p; p.room = r; }
			if (r.host == p) r.tp = call.Int("tp");
			Dictionary<string, object> answer = Ok(new { game_id = r.gid, room_name = r.name, make_rm = r.host == p ? 1 : 0 });
			answer["asset_version"] = Catalogue.Assets.Max(a => a.version);
			return answer;
		});
		// Leaving before the game: the room's maker closes it, a guest leaves it.
		Api("BATTLE_MATCHING_CANCEL", call => {
			string name = call.player.room == null ? "" : call.player.room.name;
			Leave(call.player);
			return Ok(new { room_name = name });
		});
		// The room's master reports a match that could not start (the other player went): the room is closed.
		Api("BATTLE_MATCHING_NG", call => {
			MatchRoom r = Rooms().FirstOrDefault(o => o.name == call["rn"]);
			if (r != null) Leave(r.host);
			return Ok(new { gid = call.Int("gid") });
		});
		// The game of a full room (the master asks): its id, type, the two players and who goes first. The room match's
		// names its first player (mid1), the random match's is the room's maker.
		Api("BATTLE_MATCHING_SUCCESS", call => Game(call, r => r.host));
		Api("BATTLE_MATCHING_ROOM", call => Game(call, r => r.guest.mid == call.Int("mid1") ? r.guest : r.host));
	}

	// A room match's new room, made by the player: its number and name.
	static Dictionary<string, object> RoomMatch(PlayerState p)
	{
		MatchRoom r = Open(p, ++s_LastNo, 0);
		return Ok(new { room_no = r.no, room_name = r.name });
	}

	// A new room with its own game id, made by the player (who leaves any other, and its invitation with it).
	static MatchRoom Open(PlayerState p, int no, int tp)
	{
		Leave(p);
		p.invited = null;
		var r = new MatchRoom { no = no, gid = ++s_LastGame, tp = tp, host = p };
		r.name = "room_" + r.gid;
		p.room = r;
		return r;
	}

	static void Leave(PlayerState p)
	{
		MatchRoom r = p.room;
		if (r == null) return;
		p.room = null;
		if (r.host != p) { r.guest = null; return; }
		if (r.guest != null) r.guest.room = null;
	}

	// The open rooms: their makers'.
	static IEnumerable<MatchRoom> Rooms()
	{
		return s_Players.Where(p => p.room != null && p.room.host == p).Select(p => p.room);
	}

	// A full room's game (the room by its name): one battle of its two players (mid1 the one named), the battle of both.
	// A random match's room is done with once the game starts; a room match's stays for the next, with a new game id.
	static object Game(Call call, System.Func<MatchRoom, PlayerState> mid1)
	{
		MatchRoom r = Rooms().FirstOrDefault(o => o.name == call["rn"]);
		if (r == null || r.guest == null) return Ng(722, "no opponent");
		PlayerState one = mid1(r);
		Battle b = Duel(r.gid, new[] { one, one == r.host ? r.guest : r.host }, r.tp == ArenaGame);
		if (r.no == 0) Leave(r.host);
		else r.gid = ++s_LastGame;
		return Ok(new { gid = b.gid, r.tp, mid1 = b.sides[0].mid, mid2 = b.sides[1].mid, fst = b.first });
	}
}
