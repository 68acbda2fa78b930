// Stand-in for the game's server: the battle part (battle settings, the battle against the computer, practice, tutorial,
// the battle of two players that a full room starts, each player's result).
// The battle's rules are plain and computed from the requests and the two decks: each side draws from the top of its
// deck, shuffled as the battle starts; a turn charges the memory to its maximum, draws a card, and (reboot) adds one memory or one
// more card as the side chooses; a unit costs its cost in memory, goes into the row of units where the client put it
// (seven at most) and can attack from its owner's next turn, once a turn; an attack deals the attacker's power to the
// unit or player attacked; a unit at 0 hp is dusted, a player at 0 hp loses. Some units have an ability, once a turn, or
// offer the top cards of the deck to choose from as they are summoned (Catalogue.Abilities, .Selections). The computer
// plays the same rules: the units it can pay for, the spells it can aim, then an attack on the player with each unit
// that can. In a battle of two players the room's master posts both sides' actions, each with its side (sd).
using System;
using System.Collections.Generic;
using System.Linq;

public partial class PlayerState
{
	public Battle battle;	// the battle being played (or the last one, whose result BATTLE_RESULT answers)
	public int battles, wins, winStreak;
	public int seed;	// the seed of the decks' shuffle in the player's battles; 0: a new one each battle
}

/// <summary>One battle: its game id, the two sides (0 mid1's, 1 mid2's; against the computer 0 the player, 1 the
/// computer) and whose turn it is.</summary>
public class Battle
{
	public long gid;
	public int first;	// 1: side 0 (mid1) goes first, 2: side 1
	public bool tutorial, arena;	// arena: a battle of the players' arena decks, whose results their arena runs keep
	public int turn, now;	// turns played, the side whose turn it is
	public int winner = -1;	// the side that won, when over
	public Side[] sides = new Side[2];
	public readonly Dictionary<long, int> cards = new Dictionary<long, int>();	// cdid -> card id

	public Side Other(Side s) { return sides[1 - s.index]; }
	public bool Over { get { return winner >= 0; } }
}

public class Side
{
	public int index;
	public long mid;
	public string name;
	public PlayerState player;	// null: the computer
	public int rankBefore, pointBefore, expBefore;	// the player's figures before the battle, for its result
	public int country, hp = GameServer.StartHp, memCur, memMax, pon = 1, ponUse;
	public List<long> deck = new List<long>(), hand = new List<long>(), trash = new List<long>(), traps = new List<long>();
	public List<long> offered = new List<long>();	// the cards offered to choose from, until one is chosen
	public List<Unit> field = new List<Unit>();
}

public class Unit
{
	public long cdid;
	public int power, hp, atk;
	public int ability;	// the uses of its ability left this turn
}

public static partial class GameServer
{
	public const int StartHp = 10, FirstHand = 5, MemoryLimit = 8, FieldSize = 7;

	static void RegisterBattle()
	{
		// The battle settings: the player's decks with their countries' levels, rank and the countries unlocked.
		Api("BATTLE_SETTING_PVP_READY", call => Ok(new {
			deck_list = call.player.decks.Select(d => Slot(call.player, d.no)).ToList(),
			rank_list = new { rank = call.player.rankId, point = call.player.rankPoint, wins_rank = call.player.winStreak },
			monthly_ranking = new { ranking = MonthlyRanking(call.player) > 0 ? MonthlyRanking(call.player).ToString() : "-", point = call.player.rpPoint },
			unlock_list = Catalogue.Countries.ToDictionary(c => c.ToString(), c => new { unlock = 1 }),
		}));
		Api("SET_BTL_DECK_NO", call => {
			if (DeckOf(call.player, call.Int("dno")) == null) return Ng(2, "no such deck");
			call.player.battleDeckNo = call.Int("dno");
			return Ok(new { dno = call.player.battleDeckNo });
		});
		// The computer's match: a new game against the computer's deck of the country asked (cid; com_tp 2 the tutorial's).
		Api("BATTLE_MATCHING_COM", call => {
			int cid = Catalogue.Countries.Contains(call.Int("cid")) ? call.Int("cid") : Catalogue.Countries[0];
			return ComMatch(call.player, cid, call.Int("com_tp") == 2);
		});
		Api("BATTLE_GET_INIT", call => OnBattle(call, b => Ok(new { m1 = InitOf(b, b.sides[0]), m2 = InitOf(b, b.sides[1]) })));
		Api("BATTLE_GET_DECKS", call => OnBattle(call, b => Ok(new {
			m1 = b.cards.Keys.Where(c => c < 2000).Select(c => CardJson(b, c)).ToList(),
			m2 = b.cards.Keys.Where(c => c >= 2000).Select(c => CardJson(b, c)).ToList(),
		})));
		Api("BATTLE_DRAW_CARD_FIRST", call => OnBattle(call, b => Answer(b, b.sides.Select(s => Draw(b, s, FirstHand)).ToList())));
		// The redraw: the cards named (rcd, cdids by commas) go back under the deck and as many come from its top.
		Api("BATTLE_RETLY_CARD", call => OnBattle(call, b => {
			Side s = SideOf(b, call);
			List<long> back = (call["rcd"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).Where(s.hand.Contains).ToList();
			List<long> drawn = s.deck.Take(back.Count).ToList();
			s.deck.RemoveRange(0, drawn.Count);
			foreach (long c in back) { s.hand.Remove(c); s.deck.Add(c); }
			s.hand.AddRange(drawn);
			return Answer(b, new List<object> { new { type = "mulligan", mid = s.mid, bef_cdid = back.Take(drawn.Count).ToList(), aft_cdid = drawn } });
		}));
		// The turn's start: the memory charged to its maximum, each unit's attack charged; then a draw; then the reboot.
		Api("BATTLE_CHARGE_PHASE", call => OnBattle(call, b => {
			Side s = SideOf(b, call);
			s.memCur = s.memMax;
			foreach (Unit u in s.field) u.atk = 1;
			var cmd = new List<object> { new { type = "memory_charge", mid = s.mid, mem_cur = s.memCur, reboot_flag = 1 } };
			if (s.field.Count > 0) cmd.Add(new { type = "attack_charge", mid = s.mid, unit = s.field.Select(u => new { u.atk, atk_st = 1, u.cdid }).ToList() });
			List<Unit> able = s.field.Where(u => Catalogue.Abilities.ContainsKey(b.cards[u.cdid])).ToList();
			foreach (Unit u in able) u.ability = 1;
			if (able.Count > 0) cmd.Add(AbilityCharge(s, able));
			return Answer(b, cmd);
		}));
		Api("BATTLE_DRAW_CARD", call => OnBattle(call, b => Answer(b, new List<object> { Draw(b, SideOf(b, call), 1) })));
		// sel 0: one more memory; 1: one more card. (The memory commands carry amounts: added, subtracted; a charge the new
		// figure.)
		Api("BATTLE_REBOOT_PHASE", call => OnBattle(call, b => {
			Side s = SideOf(b, call);
			if (call.Int("sel") == 1 || s.memMax >= MemoryLimit) return Answer(b, new List<object> { Draw(b, s, 1) });
			s.memMax++;
			s.memCur++;
			return Answer(b, new List<object> { new { type = "memory_add", mid = s.mid, ad_max = 1, ad_cur = 1 } });
		}));
		Api("BATTLE_SUMMON_UNIT", call => OnBattle(call, b => Act(b, call, (s, cmd) => Summon(b, s, call.Int("cdid"), call.Int("pos"), cmd))));
		Api("BATTLE_ATTACK_UNIT", call => OnBattle(call, b => Act(b, call, (s, cmd) => Attack(b, s, call.Int("cdid"), call.Int("sel"), call.Int("target_card_id"), cmd))));
		Api("BATTLE_USE_SPELL", call => OnBattle(call, b => Act(b, call, (s, cmd) => Spell(b, s, call.Int("cdid"), call.Int("sel"), call.Int("target_card_id"), cmd))));
		// A hand unit with the boost keyword onto an own unit: the unit gains the card's power and hp.
		Api("BATTLE_BOOST_UNIT", call => OnBattle(call, b => Act(b, call, (s, cmd) => {
			Catalogue.Card card = Pay(b, s, call.Int("cdid"), c => c.type == 1 && c.keywords.Contains(Catalogue.BoostKeyword), cmd);
			Unit t = s.field.FirstOrDefault(u => u.cdid == call.Int("target_card_id"));
			if (card == null || t == null) return false;
			t.power += card.power;
			t.hp += card.hp;
			cmd.Add(new { type = "boost_unit", mid = s.mid, cdid = call.Int("cdid"), sid = t.cdid, efid = 0 });
			cmd.Add(Status(b, s, t));
			return true;
		})));
		// A trap card into the side's trap zone (two at most), face down; it stays set.
		Api("BATTLE_SET_TRAP", call => OnBattle(call, b => Act(b, call, (s, cmd) => {
			if (s.traps.Count >= 2 || Pay(b, s, call.Int("cdid"), c => c.type == 3, cmd) == null) return false;
			s.traps.Add(call.Int("cdid"));
			cmd.Add(new { type = "set_trap", mid = s.mid, cdid = call.Int("cdid"), pos = s.traps.Count - 1, fld = s.traps });
			return true;
		})));
		// The side's power option, once a battle: three damage to the other player.
		Api("BATTLE_USE_PON", call => OnBattle(call, b => Act(b, call, (s, cmd) => {
			if (s.ponUse >= s.pon) return false;
			s.ponUse++;
			cmd.Add(new { type = "use_pon", mid = s.mid, count = s.ponUse });
			Hit(b, b.Other(s), Catalogue.PonDamage, cmd);
			return true;
		})));
		Api("BATTLE_USE_ABILITY", call => OnBattle(call, b => Act(b, call, (s, cmd) => Ability(b, s, call.Int("cdid"), call.Int("ability_id"), cmd))));
		// The card chosen of those offered (cdid) goes to the hand, the others to the trash.
		Api("BATTLE_SELECT_CARD", call => OnBattle(call, b => Act(b, call, (s, cmd) => {
			long cdid = call.Int("cdid");
			if (!s.offered.Contains(cdid)) return false;
			cmd.Add(new { type = "select_card", mid = s.mid, hnd_cdid = new[] { cdid }, dst_cdid = Choose(s, cdid) });
			return true;
		})));
		Api("BATTLE_TURN_END", call => OnBattle(call, b => {
			Side s = SideOf(b, call);
			if (b.now != s.index || b.Over) return Answer(b, new List<object> { new { type = "error_cmd", mid = s.mid } });
			b.now = 1 - b.now;
			b.turn++;
			List<object> cmd = Settled(b);
			cmd.Add(new { type = "turn_end", mid = s.mid, next_mid = b.sides[b.now].mid });
			return Answer(b, cmd);
		}));
		// The computer's next action (one command, not a list), which the client then posts as the computer's (sd 1).
		Api("BATTLE_COM_ACTION", call => OnBattle(call, b => Answer(b, ComAction(b, b.sides[1]))));
		// The side of the player who posts it gives up (the post names no side).
		Api("BATTLE_GIVE_UP", call => OnBattle(call, b => {
			if (!b.Over) End(b, b.Other(Own(b, call.player)));
			return Answer(b, EndCommands(b));
		}));
		// The player who posts it has been alone in the room past the wait: its side wins (unless the game is over).
		Api("BATTLE_DISCONNECT", call => OnBattle(call, b => {
			if (!b.Over) End(b, Own(b, call.player));
			return Answer(b, EndCommands(b));
		}));
		Api("BATTLE_RESULT", Result);
	}

	// A match against the computer's deck of that country, with the player's battle deck (else its first): the new game.
	static Dictionary<string, object> ComMatch(PlayerState p, int country, bool tutorial)
	{
		Battle b = NewBattle(p, DeckOf(p, p.battleDeckNo) ?? p.decks[0], country, tutorial);
		return Ok(new { gid = b.gid, tp = 1, mid1 = b.sides[0].mid, mid2 = b.sides[1].mid, fst = b.first });
	}

	// The player's battle, by the game id the client sends (when it sends one), else refused.
	static object OnBattle(Call call, Func<Battle, object> then)
	{
		Battle b = call.player.battle;
		if (b == null || (call["gid"] != null && call["gid"] != b.gid.ToString())) return Ng(2, "no such game");
		return then(b);
	}

	// The side a post acts for: sd 0 is mid1's, 1 mid2's, from either player.
	static Side SideOf(Battle b, Call call)
	{
		return b.sides[call.Int("sd") == 1 ? 1 : 0];
	}

	/// <summary>The player's own side of the battle.</summary>
	public static Side Own(Battle b, PlayerState p)
	{
		return b.sides.First(s => s.mid == p.mid);
	}

	// An action of the side whose turn it is; one the rules refuse answers error_cmd, which rolls it back.
	static object Act(Battle b, Call call, Func<Side, List<object>, bool> action)
	{
		Side s = SideOf(b, call);
		var cmd = new List<object>();
		if (b.Over || b.now != s.index || !action(s, cmd)) return Answer(b, new List<object> { new { type = "error_cmd", mid = s.mid } });
		if (b.Over) cmd.AddRange(EndCommands(b));
		return Answer(b, cmd);
	}

	static bool Summon(Battle b, Side s, long cdid, int pos, List<object> cmd)
	{
		Catalogue.Card card = s.hand.Contains(cdid) ? Catalogue.CardOf(b.cards[cdid]) : null;
		if (card == null || card.type != 1 || card.cost > s.memCur || pos < 0 || s.field.Count >= FieldSize) return false;
		s.hand.Remove(cdid);
		s.memCur -= card.cost;
		pos = Math.Min(pos, s.field.Count);
		s.field.Insert(pos, new Unit { cdid = cdid, power = card.power, hp = card.hp, ability = Catalogue.Abilities.ContainsKey(card.id) ? 1 : 0 });
		cmd.Add(new { type = "memory_subtract", mid = s.mid, sb_cur = card.cost, sb_max = 0 });
		cmd.Add(new { type = "summon_unit", mid = s.mid, cdid, pos, efid = Catalogue.SummonEffect(card), atk = 0, atk_st = 0, fld = s.field.Select(u => u.cdid).ToList() });
		if (Catalogue.Selections.TryGetValue(card.id, out int count) && s.deck.Count > 0) Offer(b, s, count, cmd);
		return true;
	}

	// The top cards of the deck offered to the side: a player chooses one (BATTLE_SELECT_CARD), the computer takes the
	// first at once.
	static void Offer(Battle b, Side s, int count, List<object> cmd)
	{
		s.offered = s.deck.Take(count).ToList();
		s.deck.RemoveRange(0, s.offered.Count);
		if (s.player != null) cmd.Add(new { type = "select_card_start", mid = s.mid, select_text = Catalogue.SelectText, hnd_cdid = s.offered });
		else {
			cmd.Add(new { type = "draw", mid = s.mid, hnd_cdid = new[] { s.offered[0] } });
			Choose(s, s.offered[0]);
		}
	}

	// The card chosen of those offered to the hand, the others to the trash (which it gives).
	static List<long> Choose(Side s, long cdid)
	{
		List<long> rest = s.offered.Where(c => c != cdid).ToList();
		s.hand.Add(cdid);
		s.trash.AddRange(rest);
		s.offered.Clear();
		return rest;
	}

	// A unit's ability (Catalogue.Abilities) by the id its card gives, paid from the memory, once a turn.
	static bool Ability(Battle b, Side s, long cdid, int id, List<object> cmd)
	{
		Unit u = s.field.FirstOrDefault(x => x.cdid == cdid);
		if (u == null || u.ability <= 0 || !Catalogue.Abilities.TryGetValue(b.cards[cdid], out var a) || a.id != id || a.cost > s.memCur) return false;
		u.ability--;
		s.memCur -= a.cost;
		cmd.Add(new { type = "memory_subtract", mid = s.mid, sb_cur = a.cost, sb_max = 0 });
		cmd.Add(new { type = "use_ability", mid = s.mid, cdid, sid = 0, sel = a.damage > 0 ? 2 : 3, oh = 0, efid = 0, s_efid = 0 });
		cmd.Add(AbilityCharge(s, new List<Unit> { u }));
		if (a.draw > 0) cmd.Add(Draw(b, s, a.draw));
		if (a.damage > 0) Hit(b, b.Other(s), a.damage, cmd);
		return true;
	}

	static object AbilityCharge(Side s, List<Unit> units)
	{
		return new { type = "ability_charge", mid = s.mid, unit = units.Select(u => new { u.cdid, ability_count = u.ability }).ToList() };
	}

	// A card of the side's hand of the kind asked, paid from its memory into the trash; null when it can't be.
	static Catalogue.Card Pay(Battle b, Side s, long cdid, Func<Catalogue.Card, bool> kind, List<object> cmd)
	{
		Catalogue.Card card = s.hand.Contains(cdid) ? Catalogue.CardOf(b.cards[cdid]) : null;
		if (card == null || !kind(card) || card.cost > s.memCur) return null;
		s.hand.Remove(cdid);
		s.trash.Add(cdid);
		s.memCur -= card.cost;
		cmd.Add(new { type = "memory_subtract", mid = s.mid, sb_cur = card.cost, sb_max = 0 });
		return card;
	}

	// A spell (Catalogue.Spells): sel 0 on the unit target, 3 with no target; damage, heal, power, cards drawn.
	static bool Spell(Battle b, Side s, long cdid, int sel, long target, List<object> cmd)
	{
		if (!s.hand.Contains(cdid) || !Catalogue.Spells.TryGetValue(b.cards[cdid], out var e)) return false;
		Side o = b.Other(s);
		List<Unit> units = e.target == Catalogue.TargetEnemyUnits ? o.field.ToList()
			: sel == 0 ? (e.target == Catalogue.TargetMyUnit ? s : o).field.Where(u => u.cdid == target).ToList() : new List<Unit>();
		if (e.target != 0 && e.target != Catalogue.TargetEnemyUnits && units.Count == 0) return false;
		if (Pay(b, s, cdid, c => c.type == 2, cmd) == null) return false;
		cmd.Add(new { type = "use_spell", mid = s.mid, cdid, sid = sel == 0 ? target : 0, sel, oh = 0, efid = 0, s_efid = 0 });
		foreach (Unit u in units)
		{
			Side owner = s.field.Contains(u) ? s : o;
			if (e.damage > 0) Wound(owner, u, e.damage, cmd);
			if (e.heal > 0) {
				u.hp = Math.Min(u.hp + e.heal, Catalogue.CardOf(b.cards[u.cdid]).hp);
				cmd.Add(new { type = "recover_unit", mid = owner.mid, u.cdid, recv = e.heal });
			}
			if (e.power > 0) {
				u.power += e.power;
				cmd.Add(Status(b, owner, u));
			}
		}
		if (e.draw > 0) cmd.Add(Draw(b, s, e.draw));
		return true;
	}

	// A unit's new figures (its card's are the base, the rest the bonus).
	static object Status(Battle b, Side owner, Unit u)
	{
		Catalogue.Card c = Catalogue.CardOf(b.cards[u.cdid]);
		return new { type = "status_add", mid = owner.mid, u.cdid, pow = u.power, pow_b = c.power, pow_bns = u.power - c.power, hp = u.hp, hp_b = c.hp, hp_bns = u.hp - c.hp };
	}

	// Damage to a unit of owner's, dusted at 0 hp.
	static void Wound(Side owner, Unit t, int damage, List<object> cmd, int efid = 0)
	{
		t.hp = Math.Max(0, t.hp - damage);
		cmd.Add(new { type = "damage_unit", mid = owner.mid, cdid = t.cdid, dmg = damage, hp_cur = t.hp, efid });
		if (t.hp > 0) return;
		owner.field.Remove(t);
		owner.trash.Add(t.cdid);
		cmd.Add(new { type = "dust_unit", mid = owner.mid, cdid = t.cdid, efid = Catalogue.DustEffect });
	}

	// Damage to a player, who loses at 0 hp.
	static void Hit(Battle b, Side o, int damage, List<object> cmd, int efid = 0)
	{
		o.hp = Math.Max(0, o.hp - damage);
		cmd.Add(new { type = "damage_user", mid = o.mid, dmg = damage, hp_cur = o.hp, efid });
		if (o.hp == 0) End(b, b.Other(o));
	}

	// sel 0: the unit target; 2: the other player.
	static bool Attack(Battle b, Side s, long cdid, int sel, long target, List<object> cmd)
	{
		Unit a = s.field.FirstOrDefault(u => u.cdid == cdid);
		Side o = b.Other(s);
		Unit t = sel == 0 ? o.field.FirstOrDefault(u => u.cdid == target) : null;
		if (a == null || a.atk <= 0 || (sel == 0 && t == null) || (sel != 0 && sel != 2)) return false;
		a.atk--;
		int efid = Catalogue.AttackEffect(Catalogue.CardOf(b.cards[cdid]));
		cmd.Add(new { type = "attack_unit", mid = s.mid, cdid, sel, sid = t == null ? 0 : t.cdid, efid, a.atk });
		if (t == null) Hit(b, o, a.power, cmd, efid);
		else Wound(o, t, a.power, cmd, efid);
		return true;
	}

	// The computer: each unit in hand it can pay for (the dearest first) at the row's end, then each spell it can pay for
	// and aim (at the player's first unit, or its own), then each unit that can attack on the player; then the turn's
	// end. One action an answer.
	static object ComAction(Battle b, Side s)
	{
		var post = new Dictionary<string, object> { ["sd"] = 1 };
		string act = "turn_end";
		long summon = s.hand.Where(c => Catalogue.CardOf(b.cards[c]).type == 1 && Catalogue.CardOf(b.cards[c]).cost <= s.memCur)
			.OrderByDescending(c => Catalogue.CardOf(b.cards[c]).cost).FirstOrDefault();
		Unit attacker = s.field.FirstOrDefault(u => u.atk > 0);
		long spell = s.hand.FirstOrDefault(c => Catalogue.Spells.TryGetValue(b.cards[c], out var e) && Catalogue.CardOf(b.cards[c]).cost <= s.memCur
			&& (e.target != Catalogue.TargetEnemyUnit || b.Other(s).field.Count > 0) && (e.target != Catalogue.TargetMyUnit || s.field.Count > 0));
		if (!b.Over && b.now == 1 && summon != 0 && s.field.Count < FieldSize) {
			act = "summon_unit";
			post["cdid"] = summon;
			post["pos"] = s.field.Count;
		} else if (!b.Over && b.now == 1 && spell != 0) {
			int target = Catalogue.Spells[b.cards[spell]].target;
			act = "use_spell";
			post["cdid"] = spell;
			post["sel"] = target == Catalogue.TargetMyUnit || target == Catalogue.TargetEnemyUnit ? 0 : 3;
			post["sid"] = target == Catalogue.TargetMyUnit ? s.field[0].cdid : target == Catalogue.TargetEnemyUnit ? b.Other(s).field[0].cdid : 0;
		} else if (!b.Over && b.now == 1 && attacker != null) {
			act = "attack_unit";
			post["cdid"] = attacker.cdid;
			post["sel"] = 2;
		}
		return new { type = "com_act", mid = s.mid, act, post };
	}

	static void End(Battle b, Side winner)
	{
		b.winner = winner.index;
		foreach (Side s in b.sides) if (s.player != null) Catalogue.Reward(s.player, b);
	}

	// The end, as each side sees it: result 1 a win, 2 a loss.
	static List<object> EndCommands(Battle b)
	{
		return Settled(b).Concat(b.sides.Select(s => (object)new { type = "game_end", mid = s.mid, result = s.index == b.winner ? 1 : 2 })).ToList();
	}

	// A choice still open when the turn or the game ends (the client lets either come while the cards are offered, and
	// its selection waits for a select_card): the side takes the first card offered, as its pick would.
	static List<object> Settled(Battle b)
	{
		return b.sides.Where(s => s.offered.Count > 0)
			.Select(s => (object)new { type = "select_card", mid = s.mid, hnd_cdid = new[] { s.offered[0] }, dst_cdid = Choose(s, s.offered[0]) }).ToList();
	}

	static object Draw(Battle b, Side s, int count)
	{
		List<long> drawn = s.deck.Take(count).ToList();
		s.deck.RemoveRange(0, drawn.Count);
		s.hand.AddRange(drawn);
		return new { type = "draw", mid = s.mid, hnd_cdid = drawn };
	}

	// An action's answer: its commands, both players' figures and whether this turn reboots (every turn does).
	static Dictionary<string, object> Answer(Battle b, object cmd)
	{
		return Ok(new Dictionary<string, object> {
			["cmd"] = cmd, ["reboot_flag"] = 1,
			["players"] = new { m1 = Figures(b.sides[0]), m2 = Figures(b.sides[1]) },
		});
	}

	static object Figures(Side s)
	{
		return new {
			s.mid, s.hp, pon_cnt = s.pon, pon_use = s.ponUse, mem_cur = s.memCur, mem_max = s.memMax, oh_use = 0,
			cnt_deck = s.deck.Count, cnt_trush = s.trash.Count, param = 0,
		};
	}

	static object InitOf(Battle b, Side s)
	{
		PlayerState p = s.player;
		return new {
			s.mid, s.name, country_id = s.country, rank_id = p?.rankId ?? 0, avatar_id = p == null ? 0 : int.Parse(p.avatarId), floor_mat_id = 1, sleeve_id = 1,
			first = b.first == s.index + 1 ? 1 : 0, s.hp, pon_count = s.pon, pon_count_use = s.ponUse, memory = s.memCur, memory_max = s.memMax,
			over_heat_use = 0, btl_point = p?.rankPoint ?? 0, title = p == null ? 0 : int.Parse(p.titleId), wins = p?.winStreak ?? 0,
			pon_explain = new[] { Catalogue.PonExplain },
		};
	}

	// A card of the battle as the client's card data reads it (ConnectControl.SetCardData).
	static object CardJson(Battle b, long cdid)
	{
		Catalogue.Card c = Catalogue.CardOf(b.cards[cdid]);
		return new {
			cdid, cdmid = c.id, c.name, c.comment, rare_id = c.rare, type_id = c.type, country_id = c.country, kind_id = c.kind, subject_id = c.subject,
			c.cost, cost_b = c.cost, cost_ms = c.cost, c.power, power_b = c.power, power_ms = c.power, c.hp, hp_b = c.hp, hp_ms = c.hp,
			us_flag = 0, keyword_ids = c.keywords, voice = new int[0], efid = Catalogue.SummonEffect(c),
			target = Catalogue.Spells.TryGetValue(c.id, out var e) ? e.target : 0,
			is_ability = Catalogue.Abilities.TryGetValue(c.id, out var a), ability_id = a.id, ability_cost = a.cost, ability_kind = 1, ability_target = 0,
			ability_count = a.id == 0 ? 0 : 1,
		};
	}

	/// <summary>A new battle of the player's deck against the computer's deck of that country; the player goes first in
	/// every other battle, from the first.</summary>
	public static Battle NewBattle(PlayerState p, Deck deck, int comCountry, bool tutorial)
	{
		var com = new Side { mid = Catalogue.ComMid + comCountry, name = Catalogue.ComName(comCountry), country = comCountry };
		Random shuffle = Shuffle(p);
		return NewBattle(++s_LastGame, new[] { Seat(p, deck), com }, new[] { deck.cards, Catalogue.ComDeck(comCountry, tutorial) },
			new[] { shuffle, shuffle }, p.battles % 2 == 0 ? 1 : 2, tutorial);
	}

	// The game of two players (mid1's, mid2's), each with its battle deck (else its first), or its arena deck in an arena
	// game; each deck shuffled by its player's seed; the side going first drawn.
	static Battle Duel(long gid, PlayerState[] players, bool arena)
	{
		Deck[] decks = players.Select(p => arena && p.arena != null ? new Deck { country = p.arena.country, cards = p.arena.deck }
			: DeckOf(p, p.battleDeckNo) ?? p.decks[0]).ToArray();
		Battle b = NewBattle(gid, new[] { Seat(players[0], decks[0]), Seat(players[1], decks[1]) }, decks.Select(d => d.cards).ToArray(),
			players.Select(Shuffle).ToArray(), s_Random.Next(1, 3), false);
		b.arena = arena;
		return b;
	}

	// The shuffle of the player's decks: by its seed when one is fixed.
	static Random Shuffle(PlayerState p)
	{
		return p.seed != 0 ? new Random(p.seed) : new Random();
	}

	// The player's side with its deck, and its figures before the battle.
	static Side Seat(PlayerState p, Deck deck)
	{
		return new Side {
			mid = p.mid, name = p.nickname, country = deck.country, player = p,
			rankBefore = p.rankId, pointBefore = p.rankPoint, expBefore = Exp(p, deck.country),
		};
	}

	// A new battle of the two sides and their decks (card ids), each shuffled by its Random; the battle of each side's
	// player.
	static Battle NewBattle(long gid, Side[] sides, List<int>[] decks, Random[] shuffles, int first, bool tutorial)
	{
		var b = new Battle { gid = gid, first = first, tutorial = tutorial, sides = sides };
		for (int i = 0; i < 2; i++) {
			b.sides[i].index = i;
			if (b.sides[i].player != null) b.sides[i].player.battle = b;
			for (int j = 0; j < decks[i].Count; j++) {
				long cdid = (i + 1) * 1000 + j + 1;
				b.cards[cdid] = decks[i][j];
				b.sides[i].deck.Add(cdid);
			}
			// A card game's shuffle: each place from the last takes a card from those up to it.
			List<long> d = b.sides[i].deck;
			for (int j = d.Count - 1; j > 0; j--) {
				int k = shuffles[i].Next(j + 1);
				(d[j], d[k]) = (d[k], d[j]);
			}
		}
		b.now = b.first - 1;
		return b;
	}

	// The result of the player's last battle, from its own side (BattleResultData's fields, strings where it reads
	// strings): the page asks it in MsgPack with those fields at the top; in JSON they come as Connect's data.
	static object Result(Call call)
	{
		PlayerState p = call.player;
		Battle b = p.battle;
		if (b == null || !b.Over) return Ng(2, "no battle result");
		Side own = Own(b, p);
		int country = own.country, exp = Exp(p, country);
		var band = Catalogue.Ranks.Find(r => r.rankId == own.rankBefore);
		var result = new Dictionary<string, object> {
			["result"] = b.winner == own.index ? "1" : "2", ["btlType"] = "1", ["nickname"] = p.nickname, ["countryId"] = country.ToString(),
			["winsRank"] = p.winStreak.ToString(), ["maxCountryLevel"] = Catalogue.CountryLevelMax,
			["beforeLevel"] = Catalogue.LevelOf(own.expBefore).ToString(), ["nowLevel"] = Catalogue.LevelOf(exp).ToString(),
			["beforeExp"] = own.expBefore.ToString(), ["nowExp"] = exp.ToString(),
			["expTableInfo"] = new[] { own.expBefore, exp }.Select(x => new { expFrom = Catalogue.ExpFrom(x).ToString(), expNext = (Catalogue.ExpFrom(x) + Catalogue.LevelExp).ToString() }).ToList(),
			["beforeRank"] = own.rankBefore.ToString(), ["nowRank"] = p.rankId.ToString(),
			["beforeRankName"] = Catalogue.RankName(own.rankBefore), ["nowRankName"] = Catalogue.RankName(p.rankId),
			["beforePoint"] = own.pointBefore.ToString(), ["nowPoint"] = p.rankPoint.ToString(),
			["minRankPoint"] = band.fromPoint.ToString(), ["maxRankPoint"] = (band.toPoint + 1).ToString(),
			["beforeMonthlyRankingPoint"] = "-", ["nowMonthlyRankingPoint"] = "-",
			["unlockCid"] = "0", ["eventParam"] = "0", ["eventMessage"] = "", ["getMissionReward"] = 0,
			["nowRewardList"] = new List<object>(), ["storyClearRewardList"] = new List<object>(), ["secretRewardList"] = new List<object>(),
			["titleList"] = new List<object>(), ["achievementList"] = new List<string>(),
			["isPreMaintenance"] = false, ["preMaintenanceMessage"] = "",
		};
		if (!call.msgPack) return Ok(result);
		result["status"] = "ok";
		result["response_code"] = result["responseCode"] = 1;
		result["asset_version"] = Catalogue.Assets.Max(a => a.version).ToString();
		return result;
	}
}
