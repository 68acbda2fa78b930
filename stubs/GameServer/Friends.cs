// Stand-in for the game's server: the friends part (the friend page's lists, the search by user id, friend requests,
// friendships and invitations to a room match). A player is known to the others by its user id, the member id that the
// profile shows.
using System.Collections.Generic;
using System.Linq;

public partial class PlayerState
{
	public readonly HashSet<PlayerState> friends = new HashSet<PlayerState>();
	public readonly HashSet<PlayerState> requests = new HashSet<PlayerState>();	// the players this one asked to be friends
	public PlayerState invited;	// the friend whom this player's room invites
}

public static partial class GameServer
{
	static void RegisterFriends()
	{
		// The friend page's lists: friends, the requests sent, the requests received, and the search by user id.
		Api("FRIEND_GET_LIST", (call, p) => Ok(Rows(p, p.friends)));
		Api("FRIEND_GET_APPLYING", (call, p) => Ok(Rows(p, p.requests)));
		Api("FRIEND_GET_APPLICANT", (call, p) => Ok(Rows(p, Applicants(p))));
		Api("FRIEND_SEARCH", (call, p) => {
			PlayerState o = Other(call);
			return o == null || o == p ? Ng(730, "ユーザーが見つかりませんでした。") : Ok(Rows(p, new[] { o }));
		});
		// A request to a player who is no friend and has none from this one; cancelled by the sender, approved (both
		// become friends) or refused by the one asked.
		Api("FRIEND_REQUEST", (call, p) => {
			PlayerState o = Other(call);
			if (o == null || o == p) return Ng(730, "ユーザーが見つかりませんでした。");
			if (p.friends.Contains(o) || p.requests.Contains(o) || o.requests.Contains(p)) return Ng(731, "すでにフレンドか申請中です。");
			p.requests.Add(o);
			return Ok();
		});
		Api("FRIEND_CANCEL", (call, p) => p.requests.Remove(Other(call)) ? Ok() : NoRequest());
		Api("FRIEND_APPROVAL", (call, p) => {
			PlayerState o = Other(call);
			if (o == null || !o.requests.Remove(p)) return NoRequest();
			p.friends.Add(o);
			o.friends.Add(p);
			return Ok();
		});
		Api("FRIEND_REFUSE", (call, p) => Other(call)?.requests.Remove(p) == true ? Ok() : NoRequest());
		Api("FRIEND_REMOVE", (call, p) => {
			PlayerState o = Other(call);
			if (o == null || !p.friends.Remove(o)) return Ng(733, "フレンドではありません。");
			o.friends.Remove(p);
			return Ok();
		});
		// An invitation makes the player's room (as ROOM_MATCH_CREATE does); the friend invited is given its number while
		// it waits for its second player, and joins it by that number.
		Api("FRIEND_INVITE", (call, p) => {
			PlayerState o = Other(call);
			if (o == null || !p.friends.Contains(o)) return Ng(733, "フレンドではありません。");
			Dictionary<string, object> answer = RoomMatch(p);
			p.invited = o;
			return answer;
		});
		Api("FRIEND_RECEIVE", (call, p) => {
			PlayerState o = Other(call);
			return o != null && Inviting(o, p) ? Ok(new { room_no = o.room.no }) : Ng(720, "ルームが見つかりませんでした。");
		});
		MyPageInfo.Add((p, info) => {
			info["requestFriend"] = Applicants(p).Count();
			info["friendBattle"] = p.friends.Count(o => Inviting(o, p));
		});
	}

	// The player of the user id posted.
	static PlayerState Other(Call call)
	{
		return s_Players.FirstOrDefault(o => o.mid == call.Int("id"));
	}

	static IEnumerable<PlayerState> Applicants(PlayerState p)
	{
		return s_Players.Where(o => o.requests.Contains(p));
	}

	// Whether the player's open room, still waiting for its second player, invites the friend.
	static bool Inviting(PlayerState p, PlayerState friend)
	{
		return p.invited == friend && p.room != null && p.room.host == p && p.room.guest == null;
	}

	static Dictionary<string, object> NoRequest()
	{
		return Ng(732, "申請がありません。");
	}

	// The rows of a player's list, as the client's FriendData reads them; friendStatus 1 is a friend, 2 a friend who
	// invites the player.
	static List<object> Rows(PlayerState me, IEnumerable<PlayerState> players)
	{
		return players.Select(o => (object)new {
			id = o.mid, name = o.nickname, o.avatarId, rankId = o.rankId.ToString(), title = o.titleId,
			rankName = Catalogue.RankName(o.rankId), friendStatus = !me.friends.Contains(o) ? 0 : Inviting(o, me) ? 2 : 1, status_ward = "最終ログイン " + o.lastLogin,
		}).ToList();
	}
}
