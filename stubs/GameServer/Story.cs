// Stand-in for the game's server: the story and debug part (story, live broadcast, the debug tools, the battle's debug
// panels).
using System;
using System.Collections.Generic;
using System.Linq;

public partial class PlayerState
{
	public int storyChapter = -1, storySection = -1;	// the story battle begun (BATTLE_MATCHING_STORY), for the battle
	public int deliveries;	// live broadcasts the client told of (SET_DELIVERY)
}

public static partial class GameServer
{

	static void RegisterStory()
	{
		// The story: its country and its chapters' sections, with each section's enemy and scenario (StoryInfoItemDataPack).
		Api("STORY_GET_INFO", call => Ok(new {
			story = new {
				countryId = Catalogue.StoryCountry,
				chapters = Catalogue.StoryChapters.Select(sections => new {
					sections = sections.Select((s, i) => new {
						sectionId = i, s.title, enemyInfo = new { name = s.enemy, countryId = s.enemyCountry }, s.scenarioA, s.scenarioB,
					}).ToList(),
				}).ToList(),
			},
		}));
		// A story section's battle against the computer: the client sends the story's country less one.
		Api("BATTLE_MATCHING_STORY", call => {
			int chapter = call.Int("chapterId", -1), section = call.Int("sectionId", -1);
			if (call.Int("countryId") + 1 != Catalogue.StoryCountry || chapter < 0 || chapter >= Catalogue.StoryChapters.Count
				|| section < 0 || section >= Catalogue.StoryChapters[chapter].Count) return Ng(2, "no such story section");
			call.player.storyChapter = chapter;
			call.player.storySection = section;
			return ComMatch(call.player, Catalogue.StoryChapters[chapter][section].enemyCountry, false);
		});
		// The live broadcast's start, which the client tells once.
		Api("SET_DELIVERY", call => {
			call.player.deliveries++;
			return Ok();
		});

		// The debug tools: each adds n to a figure, or sets a state, and answers the player's data.
		DebugApi("DEBUG_ADD_NEURO", (p, call) => p.neuro += call.Int("n"));
		DebugApi("DEBUG_CREATE_DUST", (p, call) => p.powder += call.Int("n"));
		DebugApi("DEBUG_ADD_TICKET", (p, call) => p.arenaTicket += call.Int("n"));
		DebugApi("DEBUG_ADD_BP_POINT", (p, call) => p.rankId = Catalogue.RankOf(p.rankPoint += call.Int("n")));
		DebugApi("DEBUG_COUNTRY_LEVEL_MAX", (p, call) => { foreach (int c in Catalogue.Countries) p.countryExp[c] = (Catalogue.CountryLevelMax - 1) * Catalogue.LevelExp; });
		DebugApi("DEBUG_COUNTRY_LEVEL_RESET", (p, call) => p.countryExp.Clear());
		// The login date, and with it the day of the last login bonus: deleted, or a day earlier.
		DebugApi("DEBUG_DELETE_LOGIN_DATE", (p, call) => { p.lastLogin = ""; p.loginBonusDay = DateTime.MinValue; });
		DebugApi("DEBUG_UPDATE_LOGIN_DATE_TO_PREVIOUS", (p, call) => {
			p.lastLogin = (DateTime.TryParse(p.lastLogin, out DateTime last) ? last : DateTime.Now).AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss");
			p.loginBonusDay = p.loginBonusDay.AddDays(-1);
		});
		DebugApi("DEBUG_RESET_MISSIONS", (p, call) => { p.counts.Clear(); p.todayCounts.Clear(); p.claimed.Clear(); });
		DebugApi("SET_PRESENT", (p, call) => p.presents.Add(new Present {
			id = call.Int("id"), category = call.Int("category"), num = call.Int("num"), title = call["title"], message = call["message"],
		}));
		// The battle's debug panels, for the player's side: the cards asked for (card ids by commas) drawn from its deck into
		// its hand; its memory added to (up to the limit) or charged, its power option counts, its hp set (0: unchanged).
		Api("DEBUG_BATTLE_DRAW", call => OnBattle(call, b => {
			Side s = b.sides[0];
			var drawn = new List<long>();
			foreach (string id in (call["cds"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
			{
				long cdid = s.deck.FirstOrDefault(c => b.cards[c].ToString() == id);
				if (cdid == 0) continue;
				s.deck.Remove(cdid);
				s.hand.Add(cdid);
				drawn.Add(cdid);
			}
			return Answer(b, new List<object> { new { type = "draw", mid = s.mid, hnd_cdid = drawn } });
		}));
		Api("DEBUG_BATTLE_STATUS", call => OnBattle(call, b => {
			Side s = b.sides[0];
			var cmd = new List<object>();
			int add = Math.Min(call.Int("ad_mem"), MemoryLimit - s.memMax), hp = call.Int("st_hp");
			if (add > 0) {
				s.memMax += add;
				s.memCur += add;
				cmd.Add(new { type = "memory_add", mid = s.mid, ad_max = add, ad_cur = add });
			}
			if (call.Int("ch_mem") == 1) {
				s.memCur = s.memMax;
				cmd.Add(new { type = "memory_charge", mid = s.mid, mem_cur = s.memCur });
			}
			s.pon += call.Int("ad_pon");
			if (call.Int("re_pon") == 1) s.ponUse = 0;
			if (hp > 0 && hp < s.hp) cmd.Add(new { type = "damage_user", mid = s.mid, dmg = s.hp - hp, hp_cur = hp, efid = 0 });
			if (hp > s.hp) cmd.Add(new { type = "recover_user", mid = s.mid, recv = hp - s.hp });
			if (hp > 0) s.hp = hp;
			return Answer(b, cmd);
		}));
		// The server switcher's debug page (DebugServerSwitcher's debugURL): this server and its players.
		Route("debug.php", call => new Page("<html><body><p>server: 127.0.0.1</p>"
			+ string.Concat(s_Players.Select(p => "<p>" + p.mid + " " + p.nickname + "</p>")) + "</body></html>"));
	}

	static void DebugApi(string apiType, Action<PlayerState, Call> change)
	{
		Api(apiType, call => {
			change(call.player, call);
			return Ok(PlayerData(call.player));
		});
	}
}
