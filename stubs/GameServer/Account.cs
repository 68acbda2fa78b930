// Stand-in for the game's server: the account and my page part (title, new user, login, transfer, player data,
// my page, navi character, unlocks, missions' player entry, ranking list).
using System;
using System.Collections.Generic;
using System.Linq;

public partial class PlayerState
{
	public string userCode;
	public string transferPass;
	public int rankId = 1;
	public int rankPoint;
	public int neuro;
	public int arenaTicket;
	public int powder;
	public string avatarId = "1";
	public string titleId = "1";
	public int tutorialStatus;
	public string lastLogin;
	public int rpPoint;
}

public static partial class GameServer
{
	static readonly Random s_Random = new Random();

	static void RegisterAccount()
	{
		// A udid the server does not know is a new user: response_code 703.
		Api("UESR_LOGIN", call => {
			PlayerState p = s_Players.FirstOrDefault(o => o.udid == call["udid"]);
			if (p == null) return Login(Ng(703, "new user"));
			p.lastLogin = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			return Login(Ok(Ids(p)));
		}, true);
		Api("UESR_CREATE", call => {
			string name = (call["nickname"] ?? "").Trim();
			return Login(NameRefusal(name, "名前") ?? Ok(Ids(NewPlayer(call["udid"], name))));
		}, true);
		// The code and password that SET_USER_CODE saved move that player to this device.
		Api("USER_TRANSFER", call => {
			PlayerState p = s_Players.FirstOrDefault(o => o.userCode == call["code"] && o.transferPass != null && o.transferPass == call["pass"]);
			if (p == null) return Ng(2, "code or password is wrong");
			p.udid = call["udid"];
			p.sid = Guid.NewGuid().ToString("N");
			return Ok(Ids(p));
		}, true);
		Api("SET_USER_CODE", call => {
			if (call["code"] != call.player.userCode) return Ng(715, "not your code");
			if (string.IsNullOrEmpty(call["pass"])) return Ng(716, "no password");
			call.player.transferPass = call["pass"];
			return Ok();
		});
		Api("SET_TUTORIAL_STATUS", call => {
			call.player.tutorialStatus = call.Int("status", call.player.tutorialStatus);
			return Ok();
		});
		Api("GET_PLAYER_DATA", call => Ok(PlayerData(call.player)));

		// My page: its figures, banners, countries and navi line (MyPageInitDataPack); each part adds its own figures.
		Api("MYPAGE_GET_INFO", call => {
			Catalogue.NaviLine line = Catalogue.NaviLinesFor(call.Int("cid", 2), call.Int("pid", 1))[0];
			var info = new Dictionary<string, object> {
				["present"] = 0, ["requestFriend"] = 0, ["onlineFriend"] = 0, ["friendBattle"] = 0, ["arena"] = true,
				["missionUpdate"] = false, ["missionInfo"] = false, ["unreceivedMissions"] = 0, ["battleLoseDisc"] = false,
				["newTitleIdList"] = new List<object>(), ["secretRewerd"] = new List<object>(),
				["loginBonus"] = new List<object>(), ["exLoginBonus"] = new List<object>(),
				["bannerList"] = Catalogue.Banners.Select(b => new { b.kind, b.linkId, b.assetId }).ToList(),
				["countryUnlockList"] = Catalogue.Countries.Select(c => new { countryId = c, enable = true }).ToList(),
				["naviDataPack"] = new { countryId = call.Int("cid", 2), poseId = line.pose, faceId = line.expression, message = line.text, voiceAsset = line.asset },
			};
			foreach (Action<PlayerState, Dictionary<string, object>> part in MyPageInfo) part(call.player, info);
			return info;
		});
		// The navi character's lines for a page (cid country, pid page): a list in JSON, NaviCharaDataPack in MsgPack.
		Api("NAVI_GET_DATA", call => {
			var answer = Ok(Catalogue.NaviLinesFor(call.Int("cid", 2), call.Int("pid", 1)).Select(l => new {
				page_id = l.page, category_id = l.category, l.text, pose_id = l.pose, expression_id = l.expression, asset_name = l.asset,
			}).ToList());
			answer["asset_version"] = Catalogue.Assets.Max(a => a.version).ToString();
			return answer;
		});
		Api("GET_UNLOCK_STATUS", call => Ok(Catalogue.Countries.Select(c => new { country_id = c, enable = true }).ToList()));
		// The missions' player entry: my page sends it and reads nothing back.
		Api("MISSION_SET_PLAYER", call => Ok());
		// The battle point ranking and the monthly one, with the rank borders: the same keys in JSON and MsgPack.
		Api("GET_RANK_LIST", call => {
			Dictionary<string, object> answer = Ok();
			answer["fromTime"] = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToString("yyyy/MM/dd");
			answer["toTime"] = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1).ToString("yyyy/MM/dd");
			answer["bpRankingData"] = Ranking(call.player, p => p.rankPoint, null);
			answer["rpRankingData"] = Ranking(call.player, p => p.rpPoint, MonthlyRanking);
			answer["rpRewardList"] = RpRewardRows();
			answer["borderList"] = Catalogue.Ranks.Select(r => new { r.rankId, r.fromPoint, r.toPoint }).ToList();
			return answer;
		});
	}

	/// <summary>What the other parts add to my page's figures (presents, missions, friends, login bonus).</summary>
	public static readonly List<Action<PlayerState, Dictionary<string, object>>> MyPageInfo = new List<Action<PlayerState, Dictionary<string, object>>>();

	// A ranking of every player by the points given, the asking player's own line beside it; with a place rule, only
	// the players it places.
	static object Ranking(PlayerState me, Func<PlayerState, int> points, Func<PlayerState, int> place)
	{
		List<PlayerState> order = s_Players.OrderByDescending(points).Where(p => place == null || place(p) > 0).ToList();
		Func<PlayerState, object> line = p => new {
			memberId = p.mid, rank = place != null ? place(p) : order.IndexOf(p) + 1, rankPoint = points(p), rankId = p.rankId, titleId = int.TryParse(p.titleId, out int t) ? t : 0, p.nickname,
		};
		return new { player = line(me), list = order.Take(100).Select(line).ToList() };
	}

	// The place in this month's ranking by regal points; 0 for a player with none.
	static int MonthlyRanking(PlayerState p)
	{
		return p.rpPoint <= 0 ? 0 : s_Players.Count(o => o.rpPoint > p.rpPoint) + 1;
	}

	/// <summary>A new player of the device, with the starter cards and deck; the device's earlier player is let go.</summary>
	public static PlayerState NewPlayer(string udid, string name)
	{
		var p = new PlayerState {
			mid = s_Players.Count + 1, uuid = Guid.NewGuid().ToString("N"), sid = Guid.NewGuid().ToString("N"),
			udid = udid, nickname = name, lastLogin = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
		};
		p.userCode = (100000000 + p.mid * 7919 % 900000000).ToString();
		foreach (PlayerState other in s_Players.Where(o => o.udid == udid)) other.udid = null;
		s_Players.Add(p);
		return p;
	}

	// A name's refusal, or null: none given, or past 12 letters (what: the name asked for, in the message).
	static Dictionary<string, object> NameRefusal(string name, string what)
	{
		if (name.Length == 0) return Ng(701, what + "を入力してください。");
		return name.Length > 12 ? Ng(710, what + "は12文字以内で入力してください。") : null;
	}

	// The login answers carry the asset version beside the status.
	static Dictionary<string, object> Login(Dictionary<string, object> answer)
	{
		answer["asset_version"] = Catalogue.Assets.Max(a => a.version);
		return answer;
	}

	static Dictionary<string, object> Ids(PlayerState p)
	{
		return new Dictionary<string, object> { ["uuid"] = p.uuid, ["sid"] = p.sid, ["mid"] = p.mid };
	}

	static Dictionary<string, object> PlayerData(PlayerState p)
	{
		return new Dictionary<string, object> {
			["id"] = p.mid, ["nickname"] = p.nickname, ["user_code"] = p.userCode, ["rank_id"] = p.rankId,
			["rank_point"] = p.rankPoint, ["neuro"] = p.neuro, ["arena_ticket"] = p.arenaTicket, ["powder"] = p.powder,
			["avatar_id"] = p.avatarId, ["title_id"] = p.titleId, ["tutorial_status"] = p.tutorialStatus, ["last_login"] = p.lastLogin,
		};
	}
}
