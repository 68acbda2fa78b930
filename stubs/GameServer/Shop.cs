// Stand-in for the game's server: the shop and rewards part (shop and packs, presents and login bonus, missions, ranking rewards, arena).
// Paid items are listed (STORES_NATIVE_LIST) but nothing here sells them: the store is the device's, and it is not here.
using System;
using System.Collections.Generic;
using System.Linq;

public partial class PlayerState
{
	public Dictionary<int, int> packTickets = new Dictionary<int, int>();	// pack no -> tickets
	public Dictionary<int, int> boxTickets = new Dictionary<int, int>();	// pack no -> box tickets
	public Dictionary<int, int> sealedBox = new Dictionary<int, int>();	// pack no -> packs left in the opened box
	public Dictionary<int, int> unopened = new Dictionary<int, int>();	// pack no -> packs bought and not yet opened
	public DateTime? shopSince;	// the first visit to the shop, from which the one-time sale runs
	public bool shopOpening;	// the store's list asked, as the shop asks it on opening: the next ShopList is a visit
	public List<Present> presents = new List<Present>();
	public DateTime loginBonusDay = DateTime.Today;	// the day of the last login bonus (the first day has none)
	public int loginBonusCount;
	public Dictionary<string, int> counts = new Dictionary<string, int>();	// what missions go by, all days
	public Dictionary<string, int> todayCounts = new Dictionary<string, int>();	// the same, today's
	public DateTime countsDay = DateTime.Today;
	public DateTime? visitedDay;	// the last day my page was opened
	public List<int> dailies = Catalogue.Missions.FindAll(m => m.kind == 0).Take(3).Select(m => m.id).ToList();
	public bool swappedToday;
	public HashSet<int> claimed = new HashSet<int>();	// achievements' and events' rewards received, dailies' today
	public ArenaRun arena;	// the arena run entered, or null
}

/// <summary>An arena run: the country drawn, the cards offered (three a step), the deck picked so far, the battles'
/// results (1 win, 2 lose, in turn; the battle records them).</summary>
public class ArenaRun
{
	public int country, steps;
	public List<List<int>> offers = new List<List<int>>();
	public List<int> deck = new List<int>();
	public List<int> history = new List<int>();
}

/// <summary>A present waiting in the player's present box.</summary>
public class Present
{
	public int id, category, num;
	public string title, message;
}

public static partial class GameServer
{
	static void RegisterShop()
	{
		MyPageInfo.Add((p, info) => {
			if (NewDay(p) || p.visitedDay != DateTime.Today) {
				p.visitedDay = DateTime.Today;
				Counted(p, "login");
			}
			info["unreceivedMissions"] = Catalogue.Missions.Count(m => (m.kind != 0 || p.dailies.Contains(m.id)) && MissionStatus(p, m) == 1);
			info["present"] = p.presents.Count;
			info["loginBonus"] = LoginBonusToday(p).Select(i => new { title = "ログインボーナス", message = LoginBonusText(p, i), i.name, itemId = i.id, itemCategory = i.category, i.num }).ToList();
		});

		// The shop: the age limit of payments ("-1" until the player's birthday is given, which the client then asks
		// for), the store's items, what the player holds of each pack.
		Api("GET_PAYMENT_STATUS", call => Ok(new { payment = call.player.birthday == null ? "-1" : "0" }));
		Api("STORES_NATIVE_LIST", call => {
			call.player.shopOpening = true;
			Dictionary<string, object> answer = Ok();
			answer["item_list"] = Catalogue.StoreItems.Select(s => new { store_id = s.storeId, item_code = s.itemCode, icon_name = s.itemCode, s.name, desc = s.name, pay_num = s.payNum, item_num = s.itemNum }).ToList();
			return answer;
		});
		Api("ShopList", call => {
			PlayerState p = call.player;
			p.shopSince = p.shopSince ?? DateTime.Now;
			// A visit counts once: the shop asks its list again after a purchase or a payment.
			if (p.shopOpening) Counted(p, "shop");
			p.shopOpening = false;
			long sale = (long)(p.shopSince.Value.AddHours(Catalogue.TimeSaleHours) - DateTime.Now).TotalSeconds;
			return Ok(new {
				packs = Catalogue.Packs.Select(k => new { ticket = Count(p.packTickets, k.no), seel_pack_in_box = Count(p.sealedBox, k.no), can_buy_box = Count(p.sealedBox, k.no) == 0 ? 1 : 0 }).ToList(),
				box_tickets = Catalogue.Packs.Where(k => Count(p.boxTickets, k.no) > 0).Select(k => new {
					id = k.no, item_category = 4, item_description = k.name + "のボックスチケット", item_id = k.no, item_name = k.name + " BOX", item_num = p.boxTickets[k.no],
				}).ToList(),
				day_pack_sale = 0,
				remnant = sale > 0 ? sale : -1,
			});
		});
		// Buying packs (p pack no, t BUYTYPE: 0 NEURO, 1 a pack ticket each, 2 a box: with box=1 a new one for a box
		// ticket, else the packs left in the opened one; n packs) pays for them; SHOP_PACK_OPEN draws their cards.
		Api("SHOP_PACK_BUY", call => {
			PlayerState p = call.player;
			int pack = call.Int("p", 1), n = call.Int("n", 1);
			if (!Catalogue.Packs.Any(k => k.no == pack) || n < 1) return Ng(2, "no such pack");
			switch (call.Int("t"))
			{
				case 0:
					if (p.neuro < n * Catalogue.PackNeuro) return Ng(2, "NEUROが不足しています。");
					p.neuro -= n * Catalogue.PackNeuro;
					break;
				case 1:
					if (Count(p.packTickets, pack) < n) return Ng(2, "パックチケットが不足しています。");
					p.packTickets[pack] -= n;
					break;
				default:
					if (call["box"] == "1") {
						if (Count(p.boxTickets, pack) < 1) return Ng(2, "ボックスチケットが不足しています。");
						p.boxTickets[pack]--;
						p.sealedBox[pack] = Catalogue.BoxPacks;
					}
					if (Count(p.sealedBox, pack) < n) return Ng(2, "ボックスのパックが不足しています。");
					p.sealedBox[pack] -= n;
					break;
			}
			p.unopened[pack] = Count(p.unopened, pack) + n;
			return Ok();
		});
		Api("SHOP_PACK_OPEN", call => {
			PlayerState p = call.player;
			int pack = call.Int("p", 1);
			List<Catalogue.Card> pool = Catalogue.Cards.FindAll(c => Catalogue.Packs.Find(k => k.no == pack).countries?.Contains(c.country) == true);
			var cards = new List<object>();
			for (int i = Count(p.unopened, pack) * Catalogue.PackCards; i > 0; i--) {
				Catalogue.Card card = pool[s_Random.Next(pool.Count)];
				cards.Add(new { id = card.id, rare = card.rare - 101, @new = Have(p, card.id) == 0 ? 1 : 0 });
				p.cards[card.id] = Have(p, card.id) + 1;
			}
			Counted(p, "packs", Count(p.unopened, pack));
			p.unopened[pack] = 0;
			return Ok(new { cards });
		});

		// The login bonus of the old my page: what today's first visit gives (my page's figures give it the same way).
		Api("LOGIN_BONUS", call => Ok(new {
			item_list = LoginBonusToday(call.player).Select(i => new {
				title = "ログインボーナス", item_name = i.name, item_num = i.num, item_id = i.id, item_category = i.category, description = LoginBonusText(call.player, i),
			}).ToList(),
		}));

		// Missions: the day's dailies, the events and the achievements (MissionDataPack in MsgPack); in JSON the dailies
		// as the old mission list reads them.
		Api("MISSION_GET_LIST", call => {
			PlayerState p = call.player;
			NewDay(p);
			if (!call.msgPack) return Ok(p.dailies.Select(id => OldMissionRow(p, Catalogue.Missions.Find(m => m.id == id))).ToList());
			List<Catalogue.Mission> achievements = Catalogue.Missions.FindAll(m => m.kind == 1);
			return Ok(new {
				missionList = p.dailies.Select(id => MissionRow(p, Catalogue.Missions.Find(m => m.id == id))).ToList(),
				eventList = Catalogue.Missions.FindAll(m => m.kind == 2).Select(m => MissionRow(p, m)).ToList(),
				achievementInfo = new { badge = achievements.Count(m => MissionStatus(p, m) == 1), achievementList = achievements.Select(m => MissionRow(p, m)).ToList() },
			});
		});
		// A daily mission not yet achieved is swapped for the next one, once a day.
		Api("MISSION_CANSEL", call => {
			PlayerState p = call.player;
			NewDay(p);
			int at = p.dailies.IndexOf(call.Int("id"));
			Catalogue.Mission next = Catalogue.Missions.Find(m => m.kind == 0 && !p.dailies.Contains(m.id));
			if (at < 0 || p.swappedToday || next == null || MissionStatus(p, Catalogue.Missions.Find(m => m.id == p.dailies[at])) != 0) return Ng(2, "入れ替えできません。");
			p.dailies[at] = next.id;
			p.swappedToday = true;
			return Ok(OldMissionRow(p, next));
		});
		Api("MISSION_GET_REWARD", call => MissionReward(call, 0, 2));
		Api("PLAYER_ACHIEVEMENTS_GET_REWARD", call => MissionReward(call, 1, 1));

		// The arena: 0 no run, 1 entered, 2 picking the deck, 3 deck made, 4 its battles done.
		Api("ARENA_GET_PARAM", call => Ok(new {
			param = call.player.arena == null ? 0 : call.player.arena.deck.Count == 0 ? 1 : call.player.arena.deck.Count < Catalogue.ArenaDeck ? 2
				: call.player.arena.history.Count < Catalogue.ArenaBattles ? 3 : 4,
		}));
		// Entry (payment 1 NEURO, 2 a build ticket; a paid entry is the store's, which is not here) draws the country.
		Api("ARENA_ENTRY", call => {
			PlayerState p = call.player;
			if (p.arena != null) return Ng(2, "エントリー済みです。");
			if (call["payment"] == "1" && p.neuro >= Catalogue.ArenaNeuro) p.neuro -= Catalogue.ArenaNeuro;
			else if (call["payment"] == "2" && p.arenaTicket > 0) p.arenaTicket--;
			else return Ng(2, "エントリーできません。");
			var run = new ArenaRun { country = Catalogue.Countries[s_Random.Next(Catalogue.Countries.Length)] };
			List<Catalogue.Card> pool = Catalogue.Cards.FindAll(c => c.country == run.country);
			for (int i = 0; i < Catalogue.ArenaDeck; i++) run.offers.Add(Enumerable.Range(0, 3).Select(k => pool[s_Random.Next(pool.Count)].id).ToList());
			p.arena = run;
			Counted(p, "arena");
			return Ok();
		});
		Api("ARENA_GET_COUNTRY", call => Arena(call, run => Ok(new { country_id = run.country, pon = Catalogue.ArenaPons.Select(m => new { message = m }).ToList() })));
		Api("ARENA_GET_RESULT", call => Arena(call, run => Ok(new {
			country_id = run.country, pon = Catalogue.ArenaPons.Select(m => new { message = m }).ToList(), is_pre_maintenance = false,
			win = run.history.Count(h => h == 1), lose = run.history.Count(h => h == 2),
			history1 = run.history.ElementAtOrDefault(0), history2 = run.history.ElementAtOrDefault(1), history3 = run.history.ElementAtOrDefault(2),
			history4 = run.history.ElementAtOrDefault(3), history5 = run.history.ElementAtOrDefault(4),
		})));
		// The cards offered, from the step reached: thirty steps of three.
		Api("ARENA_GET_SELECT_CARD", call => Arena(call, run => Ok(run.offers.Skip(run.steps).Concat(run.offers.Take(run.steps)).Select(step => step.Select(id => new {
			id = id.ToString(), cost = Catalogue.CardOf(id).cost, rare = Catalogue.CardOf(id).rare, ver = "1",
		}).ToList()).ToList())));
		Api("ARENA_GET_DECK_CARD", call => Arena(call, run => Ok(new {
			card_ids = run.deck.Select(id => new { id = id.ToString(), cost = Catalogue.CardOf(id).cost, ver = "1" }).ToList(),
			costs = Enumerable.Range(0, 9).Select(c => run.deck.Count(id => Math.Min(Catalogue.CardOf(id).cost, 8) == c)).ToList(),
		})));
		// The deck so far (ids): the last step's picks must be among the cards it offered.
		Api("ARENA_SET_DECK_CARD", call => Arena(call, run => {
			List<int> ids = (call["ids"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
			List<int> picked = ids.Skip(run.deck.Count).ToList();
			if (ids.Count > Catalogue.ArenaDeck || run.steps >= Catalogue.ArenaDeck || !run.deck.SequenceEqual(ids.Take(run.deck.Count)) || picked.Count == 0
				|| picked.Any(id => !run.offers[run.steps].Contains(id))) return Ng(2, "選べないカードです。");
			run.deck = ids;
			run.steps++;
			return Ok();
		}));
		// The run's rewards by its wins go to the present box, and the run ends.
		Api("ARENA_GET_ITEM", call => Arena(call, run => {
			List<Catalogue.Item> items = Catalogue.ArenaRewards(run.history.Count(h => h == 1));
			foreach (Catalogue.Item i in items) call.player.presents.Add(new Present { id = i.id, category = i.category, num = i.num, title = "ビルド戦の報酬", message = i.name });
			call.player.arena = null;
			return Ok(new { item_list = items.Select(i => new { item_id = i.id, item_category = i.category, item_name = i.name, item_num = i.num }).ToList() });
		}));

	}

	// A reward of a mission of those kinds that is achieved and not yet received: given, with the cards it gives (the
	// old list's reward window reads them).
	static object MissionReward(Call call, int kind, int otherKind)
	{
		PlayerState p = call.player;
		NewDay(p);
		Catalogue.Mission mission = Catalogue.Missions.Find(m => m.id == call.Int("id") && (m.kind == kind || m.kind == otherKind) && (m.kind != 0 || p.dailies.Contains(m.id)));
		if (mission == null || MissionStatus(p, mission) != 1) return Ng(2, "まだ達成していません。");
		p.claimed.Add(mission.id);
		Give(p, mission.item);
		Catalogue.Card card = mission.item.category == 1 ? Catalogue.CardOf(mission.item.id) : null;
		return Ok(new {
			card_count = card == null ? 0 : 1,
			card_list = card == null ? new List<object>() : new List<object> { new { id = card.id, voice = "", graphic = "", flavor_txt = card.comment, keyword_txt = "", bgm_name = "" } },
		});
	}

	// A new day: today's counts, dailies, swap and daily rewards start again. True when it is.
	static bool NewDay(PlayerState p)
	{
		if (p.countsDay == DateTime.Today) return false;
		p.countsDay = DateTime.Today;
		p.todayCounts.Clear();
		p.claimed.RemoveWhere(id => Catalogue.Missions.Find(m => m.id == id).kind == 0);
		p.dailies = new PlayerState().dailies;
		p.swappedToday = false;
		return true;
	}

	/// <summary>Counts what a mission goes by.</summary>
	public static void Counted(PlayerState p, string count, int n = 1)
	{
		NewDay(p);
		p.counts[count] = (p.counts.TryGetValue(count, out int all) ? all : 0) + n;
		p.todayCounts[count] = (p.todayCounts.TryGetValue(count, out int today) ? today : 0) + n;
	}

	static int MissionCount(PlayerState p, Catalogue.Mission m)
	{
		return Math.Min(m.max, (m.kind == 0 ? p.todayCounts : p.counts).TryGetValue(m.count, out int n) ? n : 0);
	}

	// 0 not achieved, 1 achieved, 2 its reward received.
	static int MissionStatus(PlayerState p, Catalogue.Mission m)
	{
		return p.claimed.Contains(m.id) ? 2 : MissionCount(p, m) >= m.max ? 1 : 0;
	}

	static string MissionLimit(Catalogue.Mission m)
	{
		return m.kind == 2 ? new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1).AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss") : null;
	}

	// MissionListData.
	static object MissionRow(PlayerState p, Catalogue.Mission m)
	{
		return new {
			m.id, m.name, status = MissionStatus(p, m), num = MissionCount(p, m), m.max, reward_type = m.rewardType, reward_param = m.item.id, reward_param2 = m.item.name,
			item_id = m.item.id, item_category = m.item.category, item_num = m.item.num, item_name = m.item.name, m.link, limit = MissionLimit(m),
		};
	}

	// The old mission list's row (category: MissionData.MISSION_TYPE, NORMAL or EVENT).
	static object OldMissionRow(PlayerState p, Catalogue.Mission m)
	{
		return new {
			m.id, category = m.kind == 2 ? 5 : 0, exp_text = m.name, count = MissionCount(p, m), target = m.max, item_type = m.rewardType, item_param = m.item.id,
			item_param2 = m.item.name, item_name = m.item.name, cancel = !p.swappedToday && MissionStatus(p, m) == 0 ? "1" : "0", m.link,
			item_id = m.item.id, item_category = m.item.category, item_num = m.item.num, limit = MissionLimit(m),
		};
	}

	// An arena API of the player's run; refused without one.
	static object Arena(Call call, Func<ArenaRun, object> answer)
	{
		return call.player.arena == null ? Ng(2, "エントリーしていません。") : answer(call.player.arena);
	}

	static int Count(Dictionary<int, int> counts, int key)
	{
		return counts.TryGetValue(key, out int n) ? n : 0;
	}

	/// <summary>Gives the player an item (Catalogue.Item's categories).</summary>
	public static void Give(PlayerState p, Catalogue.Item item)
	{
		switch (item.category)
		{
			case 0:
				if (item.id == 1) p.neuro += item.num;
				else p.powder += item.num;
				break;
			case 1: p.cards[item.id] = Have(p, item.id) + item.num; break;
			case 2: p.packTickets[item.id] = Count(p.packTickets, item.id) + item.num; break;
			case 3: p.arenaTicket += item.num; break;
			case 4: p.boxTickets[item.id] = Count(p.boxTickets, item.id) + item.num; break;
		}
	}

	// The first visit of a day after the last bonus's day gives the next bonus in turn: its items, else none.
	static List<Catalogue.Item> LoginBonusToday(PlayerState p)
	{
		if (p.loginBonusDay >= DateTime.Today) return new List<Catalogue.Item>();
		p.loginBonusDay = DateTime.Today;
		Catalogue.Item item = Catalogue.LoginBonus[p.loginBonusCount++ % Catalogue.LoginBonus.Count];
		Give(p, item);
		return new List<Catalogue.Item> { item };
	}

	static string LoginBonusText(PlayerState p, Catalogue.Item item)
	{
		return p.loginBonusCount + "日目のボーナス: " + item.name + " × " + item.num;
	}
}
