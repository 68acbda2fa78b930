// Stand-in for the game's server: the cards and decks part (deck edit, card list and craft, card history, profile, pay history).
// A copy of a card is known to the client by its own id, card id * 100 + its number among the player's copies (1 for
// the first); a deck's cards are its slots 0.., in order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public partial class PlayerState
{
	public Dictionary<int, int> countryExp = new Dictionary<int, int>();	// country -> experience
	public List<string> avatars = new List<string>(Catalogue.StarterAvatars);
	public List<int> degrees = new List<int>(Catalogue.StarterDegrees);
	public string birthday;	// yyyy-MM-dd, null until the player gives it
	public List<(string title, string date)> cardHistory = new List<(string, string)>();	// newest first
	public List<PayRecord> payHistory = new List<PayRecord>();	// newest first
}

/// <summary>A purchase of the pay history.</summary>
public class PayRecord
{
	public string name, price, date;
	public int itemId, itemCategory;
}

public static partial class GameServer
{
	const int DeckHolderLimit = 8, CardListLimit = 16, HistoryLimit = 50, IconLimit = 12;

	static void RegisterCards()
	{
		// Deck edit: the deck slots, a new deck, one deck, the countries, the cards a deck may take.
		Api("EDIT_DECK_GET_DECK_MANAGE", (call, p) => Ok(Enumerable.Range(1, Catalogue.DeckSlots).Select(no => Slot(p, no)).ToList()));
		Api("EDIT_DECK_SET_DECK_MANAGE", (call, p) => {
			int no = call.Int("dno"), country = call.Int("cid");
			if (no < 1 || no > Catalogue.DeckSlots || DeckOf(p, no) != null || !Catalogue.Countries.Contains(country)) return Ng(2, "デッキを作成できません。");
			p.decks.Add(new Deck { no = no, name = "デッキ" + no, country = country });
			return Ok(Slot(p, no));
		});
		Api("EDIT_DECK_GET_DECK", (call, p) => {
			Deck deck = DeckOf(p, call.Int("dno"));
			if (deck == null) return Ng(2, "デッキがありません。");
			List<int> cards = call["bs"] == "1" ? AutoFill(p, deck.country, new List<int>()) : deck.cards;
			return Ok(new Dictionary<string, object> {
				["deck_no"] = deck.no, ["deck_name"] = deck.name, ["country_id"] = deck.country, ["pon"] = Pon(deck.country),
				["card_list"] = cards.Select((id, i) => CardLine(p, Catalogue.CardOf(id), deck.no, OwnId(cards, i), i)).ToList(),
			});
		});
		// The countries in the order the country page shows them, and the closed group it leaves out last.
		Api("EDIT_DECK_GET_COUNTRY", (call, p) => Ok(new[] { 2, 3, 5, 6, 4, 1 }.Select(c => new Dictionary<string, object> {
			["id"] = c, ["level"] = Level(p, c), ["unlock"] = Catalogue.Countries.Contains(c) ? 1 : 0, ["pon"] = Pon(c),
			["exp"] = new { now = Exp(p, c), from = (Level(p, c) - 1) * Catalogue.LevelExp, next = Level(p, c) * Catalogue.LevelExp },
		}).ToList()));
		Api("EDIT_DECK_GET_CARD_LIST", (call, p) => Ok(CardPage(p, call, DeckHolderLimit, c => c.country == call.Int("cid"))));
		// The changed slots: "slot,own id,..." (own id 0 empties the slot); a deck the rules refuse is kept as it was.
		Api("EDIT_DECK_SET_DECK", (call, p) => {
			Deck deck = DeckOf(p, call.Int("dno"));
			if (deck == null) return Ng(2, "デッキがありません。");
			var slots = new SortedDictionary<int, int>();
			for (int i = 0; i < deck.cards.Count; i++) slots[i] = OwnId(deck.cards, i);
			int[] pairs = (call["deck"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
			for (int i = 0; i + 1 < pairs.Length; i += 2) {
				if (pairs[i + 1] == 0) slots.Remove(pairs[i]);
				else slots[pairs[i]] = pairs[i + 1];
			}
			string refusal = DeckRefusal(p, deck.country, slots.Values.ToList());
			if (refusal != null) return Ng(3, refusal);
			deck.cards = slots.Values.Select(o => o / 100).ToList();
			return Ok(Slot(p, deck.no));
		});
		Api("EDIT_DECK_SET_DECK_NAME", (call, p) => {
			Deck deck = DeckOf(p, call.Int("dno"));
			string name = (call["name"] ?? "").Trim();
			if (deck == null) return Ng(2, "デッキがありません。");
			if (NameRefusal(name, "デッキ名") is { } refusal) return refusal;
			deck.name = name;
			return Ok(Slot(p, deck.no));
		});
		// The emptied slot; the battle deck passes to the first deck left.
		Api("EDIT_DECK_DELETE_DECK", (call, p) => {
			Deck deck = DeckOf(p, call.Int("dno"));
			if (deck == null) return Ng(2, "デッキがありません。");
			p.decks.Remove(deck);
			if (p.battleDeckNo == deck.no) p.battleDeckNo = p.decks.Count > 0 ? p.decks.Min(d => d.no) : 0;
			return Ok(Slot(p, deck.no));
		});
		// The copies that fill the deck's free places (the own ids it holds are sent), one entry a copy.
		Api("EDIT_DECK_GET_AUTO_DECK", (call, p) => {
			List<int> held = (call["deck"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(o => int.Parse(o) / 100).ToList();
			List<int> filled = AutoFill(p, call.Int("cid"), held);
			return Ok(filled.Skip(held.Count).Select((id, i) => CardLine(p, Catalogue.CardOf(id), 0, OwnId(filled, held.Count + i), held.Count + i)).ToList());
		});

		// Craft and break: a card for bits, cards to bits; the decks keep no more copies than are left.
		Api("EDIT_DECK_CREATE_CARD", (call, p) => {
			Catalogue.Card c = Catalogue.CardOf(call.Int("cid"));
			if (c == null) return Ng(2, "カードがありません。");
			int have = Have(p, c.id);
			if (have >= MaxCopies(c)) return Ng(3, "これ以上クリエイトできません。");
			if (p.powder < Catalogue.CraftBits[c.rare].create) return Ng(4, "所持ビットが足りていません。");
			p.powder -= Catalogue.CraftBits[c.rare].create;
			p.cards[c.id] = have + 1;
			History(p, "「" + c.name + "」をクリエイトしました");
			return Ok(new { oid = c.id * 100 + have + 1 });
		});
		Api("EDIT_DECK_DEL_CARD", (call, p) => {
			Catalogue.Card c = Catalogue.CardOf(call.Int("cid"));
			int n = call.Int("n");
			if (c == null || n < 1 || n > Have(p, c.id)) return Ng(2, "ブレイクできません。");
			Break(p, c, n);
			return Ok();
		});
		Api("CARD_LIST_GET_CARD", (call, p) => Ok(CardPage(p, call, CardListLimit, c => true)));
		// The copies past the most a deck takes, by rarity (common, rare, super rare, game changer, promo), each as
		// those of cards no deck holds and those of cards a deck holds.
		Api("CARD_LIST_GET_DELETE_DATA", (call, p) => Ok(Catalogue.Rarities.Select(r => new[] { false, true }.Select(inDeck => {
			List<Catalogue.Card> cards = Surplus(p).Where(c => c.rare == r && p.decks.Any(d => d.cards.Contains(c.id)) == inDeck).ToList();
			return new { card_num = cards.Sum(c => Have(p, c.id) - MaxCopies(c)), kona_num = cards.Sum(c => (Have(p, c.id) - MaxCopies(c)) * Catalogue.CraftBits[c.rare].dust) };
		}).ToList()).ToList()));
		Api("CARD_LIST_DELETE", (call, p) => {
			foreach (Catalogue.Card c in Surplus(p).ToList()) Break(p, c, Have(p, c.id) - MaxCopies(c));
			return Ok();
		});
		Api("GET_CARD_HISTORY", (call, p) => new {
			limit = HistoryLimit, allCount = p.cardHistory.Count,
			list = p.cardHistory.Skip(call.Int("offset")).Take(HistoryLimit).Select(h => new { h.title, h.date }).ToList(),
		});
		Api("PAY_HISTORY", (call, p) => Ok(new {
			limit = HistoryLimit, allCount = p.payHistory.Count,
			list = p.payHistory.Skip(call.Int("offset")).Take(HistoryLimit).Select(h => new { h.name, h.price, h.itemId, h.itemCategory, h.date }).ToList(),
		}));

		// Profile: the player's (or, by id, another player's) figures, name, avatar, degree, birthday.
		Api("GET_PROFILE", (call, me) => {
			PlayerState p = call["id"] == null ? me : Other(call);
			if (p == null) return Ng(2, "プレイヤーがいません。");
			return Ok(new Dictionary<string, object> {
				["id"] = p.mid, ["nickname"] = p.nickname,
				["rank"] = new { name = Catalogue.RankName(p.rankId), point = p.rankPoint },
				["monthly_ranking"] = new { ranking = MonthlyRanking(p), point = p.rpPoint },
				["country"] = Catalogue.Countries.Select(c => new { lv = Level(p, c) }).ToList(),
				["pvp"] = new { win = 0 }, ["arena"] = new { total_win = 0 }, ["friend"] = p.friends.Count,
			});
		});
		Api("GET_RP_REWARD_LIST", call => Ok(RpRewardRows()));
		Api("CREATE_NICKNAME", (call, p) => {
			string name = (call["nickname"] ?? "").Trim();
			if (NameRefusal(name, "名前") is { } refusal) return refusal;
			p.nickname = name;
			return Ok();
		});
		Api("GET_AVATAR", (call, p) => Ok(new {
			limit = IconLimit, all_count = p.avatars.Count,
			list = p.avatars.Select(a => new { avatar_id = a, name = Catalogue.Avatars[a] }).ToList(),
		}));
		Api("SET_AVATAR", (call, p) => {
			if (!p.avatars.Contains(call["avatar"])) return Ng(2, "アバターを持っていません。");
			p.avatarId = call["avatar"];
			return Ok();
		});
		Api("GET_DEGREE", (call, p) => Ok(new {
			limit = IconLimit,
			list = Catalogue.Degrees.Skip(call.Int("off")).Take(IconLimit).Select(d => new { d.id, d.name, d.description, own_title = p.degrees.Contains(d.id) ? 1 : 0 }).ToList(),
		}));
		Api("SET_DEGREE", (call, p) => {
			if (!p.degrees.Contains(call.Int("title"))) return Ng(2, "称号を持っていません。");
			p.titleId = call.Int("title").ToString();
			return Ok();
		});
		Api("SET_BIRTHDAY", (call, p) => {
			string[] parts = { call["year"], call["month"], call["day"] };
			if (parts.Any(string.IsNullOrWhiteSpace)) return Ng(712, "未入力の項目があります");
			if (parts.Any(s => !s.Trim().All(char.IsAsciiDigit))) return Ng(713, "入力できない文字が含まれています。");
			if (!DateTime.TryParseExact(string.Join("-", parts.Select(s => s.Trim())), "yyyy-M-d", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime day)
				|| day > DateTime.Today || day.Year < 1900) return Ng(714, "入力できない値が含まれています。");
			p.birthday = day.ToString("yyyy-MM-dd");
			return Ok();
		});
	}

	// The monthly ranking's rewards, as the profile and the ranking list read them.
	static object RpRewardRows()
	{
		return Catalogue.RpRewards.Select(r => new { r.fromRank, r.toRank, r.itemId, r.itemCategory, r.num }).ToList();
	}

	static Deck DeckOf(PlayerState p, int no)
	{
		return p.decks.Find(d => d.no == no);
	}

	static int Have(PlayerState p, int id)
	{
		return Count(p.cards, id);
	}

	/// <summary>The most copies of a card a deck takes, and a player may craft to.</summary>
	static int MaxCopies(Catalogue.Card c)
	{
		return c.rare == 104 ? 1 : 3;
	}

	static int Exp(PlayerState p, int country)
	{
		return Count(p.countryExp, country);
	}

	static int Level(PlayerState p, int country)
	{
		return Catalogue.LevelOf(Exp(p, country));
	}

	/// <summary>A country's level for the player, from the experience the battles gave (Catalogue.LevelOf).</summary>
	static object CountryLevel(PlayerState p, int country)
	{
		int exp = Exp(p, country);
		return new { level = Catalogue.LevelOf(exp), exp, exp_from = Catalogue.ExpFrom(exp), exp_next = Catalogue.ExpFrom(exp) + Catalogue.LevelExp };
	}

	static List<object> Pon(int country)
	{
		return Catalogue.Pons.Where(n => n.country == country).Select(n => (object)new { n.message }).ToList();
	}

	// The own id of the card at place i of a list of card ids: its number among the copies before it, from 1.
	static int OwnId(List<int> cards, int i)
	{
		return cards[i] * 100 + cards.Take(i + 1).Count(id => id == cards[i]);
	}

	// A deck slot of the deck list: 3 a deck, 1 a free slot.
	static Dictionary<string, object> Slot(PlayerState p, int no)
	{
		Deck d = DeckOf(p, no);
		List<int> cards = d == null ? new List<int>() : d.cards;
		int country = d == null ? 0 : d.country;
		return new Dictionary<string, object> {
			["deck_no"] = no, ["deck_type"] = d == null ? 1 : 3, ["country_id"] = country, ["name"] = d == null ? "" : d.name,
			["card_num"] = cards.Count, ["pon"] = Pon(country),
			["country"] = CountryLevel(p, country),
			["cost_list"] = cards.GroupBy(id => Catalogue.CardOf(id).cost).OrderBy(g => g.Key).Select(g => new { cost = g.Key, num = g.Count() }).ToList(),
		};
	}

	// A card as the deck and card lists show it; slot >= 0 for a deck's card (its own id and slot).
	static Dictionary<string, object> CardLine(PlayerState p, Catalogue.Card c, int deckNo, int ownId = 0, int slot = -1)
	{
		int have = Have(p, c.id);
		var line = new Dictionary<string, object> {
			["id"] = c.id, ["name"] = c.name, ["rare_id"] = c.rare, ["cost"] = c.cost, ["subject_id"] = c.subject, ["country_id"] = c.country,
			["card_num"] = have, ["dcard_num"] = have, ["create_num"] = Catalogue.CraftBits[c.rare].create, ["kona_num"] = Catalogue.CraftBits[c.rare].dust,
			["dcard_deck_num"] = p.decks.Where(d => d.no != deckNo).Select(d => d.cards.Count(id => id == c.id)).DefaultIfEmpty(0).Max(),
			["ver"] = "1", ["voice"] = "-", ["keyword_txt"] = c.comment, ["under_side_flag"] = 0, ["us_id"] = 0, ["not_create"] = 0,
			["ids"] = Enumerable.Range(1, have).Select(k => (c.id * 100 + k).ToString()).ToList(), ["bgm"] = new { asset_name = new string[0] },
		};
		if (slot >= 0) { line["own_id"] = ownId; line["deck_index"] = slot; }
		return line;
	}

	// A page of the card list from "off": the player's cards ("all" 0) or every card ("all" 1) that pass the filter.
	static Dictionary<string, object> CardPage(PlayerState p, Call call, int limit, Func<Catalogue.Card, bool> filter)
	{
		List<Catalogue.Card> cards = Catalogue.Cards.Where(c => filter(c) && (call["all"] == "1" || Have(p, c.id) > 0)).OrderBy(c => c.cost).ThenBy(c => c.id).ToList();
		var page = new Dictionary<string, object> { ["limit"] = limit, ["all_count"] = cards.Count };
		List<Catalogue.Card> shown = cards.Skip(call.Int("off")).Take(limit).ToList();
		if (shown.Count > 0) page["list"] = shown.Select(c => CardLine(p, c, call.Int("dno"))).ToList();
		return page;
	}

	// Why a deck of these own ids is refused: a copy not held, another country's card, too many copies, too many cards.
	static string DeckRefusal(PlayerState p, int country, List<int> ownIds)
	{
		if (ownIds.Count > Catalogue.DeckMax) return "デッキに入れられるのは" + Catalogue.DeckMax + "枚までです。";
		if (ownIds.Distinct().Count() != ownIds.Count) return "同じIDを持ったカードがありました";
		foreach (int own in ownIds) {
			Catalogue.Card c = Catalogue.CardOf(own / 100);
			if (c == null || own % 100 < 1 || own % 100 > Have(p, c.id)) return "持っていないカードがあります。";
			if (c.country != country) return "他の国のカードは入れられません。";
			if (ownIds.Count(o => o / 100 == c.id) > MaxCopies(c)) return "「" + c.name + "」は" + MaxCopies(c) + "枚までです。";
		}
		return null;
	}

	// The deck's cards, then held copies of the country's cards, cheapest first, up to a full deck.
	static List<int> AutoFill(PlayerState p, int country, List<int> cards)
	{
		var filled = new List<int>(cards);
		foreach (Catalogue.Card c in Catalogue.Cards.Where(c => c.country == country).OrderBy(c => c.cost).ThenBy(c => c.id))
			while (filled.Count < Catalogue.DeckSize && filled.Count(id => id == c.id) < Math.Min(MaxCopies(c), Have(p, c.id))) filled.Add(c.id);
		return filled;
	}

	// The cards held past the most a deck takes.
	static IEnumerable<Catalogue.Card> Surplus(PlayerState p)
	{
		return Catalogue.Cards.Where(c => Have(p, c.id) > MaxCopies(c));
	}

	static void Break(PlayerState p, Catalogue.Card c, int n)
	{
		p.cards[c.id] = Have(p, c.id) - n;
		p.powder += n * Catalogue.CraftBits[c.rare].dust;
		foreach (Deck d in p.decks)
			while (d.cards.Count(id => id == c.id) > p.cards[c.id]) d.cards.RemoveAt(d.cards.LastIndexOf(c.id));
		History(p, "「" + c.name + "」を" + n + "枚ブレイクしました");
	}

	/// <summary>A line of the player's card history (crafts, breaks, and cards got elsewhere).</summary>
	public static void History(PlayerState p, string title)
	{
		p.cardHistory.Insert(0, (title, DateTime.Now.ToString("yyyy/MM/dd HH:mm")));
	}
}
