// Stand-in for the game's server: its catalogue, the game's own small fixed data (a handful of each), defined
// once here for every part of the stand-in.
using System.Collections.Generic;

public static partial class Catalogue
{
	public class Asset
	{
		public string key;
		public string folder;	// as LoadingControl maps the key's prefix
		public int version;
		public string zip;	// the zip that holds it, or null for a bundle loaded on its own
		public Asset(string key, string folder, int version, string zip = null) { this.key = key; this.folder = folder; this.version = version; this.zip = zip; }
	}

	/// <summary>The asset list: key, folder, version, zip.</summary>
	public static readonly List<Asset> Assets = new List<Asset>
	{
		new Asset("BGM01", "sound", 1),
		new Asset("BGM02", "sound", 1),
		new Asset("navi01", "texture", 1, "texture01.zip"),
		new Asset("av0001", "texture", 1, "texture01.zip"),
		new Asset("bn0001", "banner", 1),
	};

	/// <summary>The room the asset list's size gives beside its own bundles (the client's cache keeps within the size)
	/// for the bundles the client asks for by name: sounds, cards, avatars and the rest.</summary>
	public const int AssetRoom = 32 * 1024 * 1024;

	/// <summary>The countries (their navi characters are the client's own).</summary>
	public static readonly int[] Countries = { 2, 3, 4, 5, 6 };

	/// <summary>The my page banners: kind, link id (a notice for kind 2), texture asset.</summary>
	public static readonly List<(int kind, int linkId, string assetId)> Banners = new List<(int, int, string)>
	{
		(2, 1, "bn0001"),
		(1, 0, "bn0002"),
	};

	public class NaviLine
	{
		public int country, page, category, pose, expression;
		public string text, asset;
	}

	/// <summary>The navi characters' lines by country and page (1 my page, 7 battle result: in category order win, win, lose,
	/// lose, level up, rank up, as the page reads them by index; others as the pages ask);
	/// country 0 for every country; "-" for a line with no voice.</summary>
	public static readonly List<NaviLine> NaviLines = new List<NaviLine>
	{
		new NaviLine { country = 0, page = 1, category = 1, pose = 1, expression = 1, text = "お疲れ様です、張り切って行きましょう！", asset = "v_navi_00_001" },
		new NaviLine { country = 0, page = 1, category = 2, pose = 1, expression = 3, text = "今日も一緒に頑張りましょう。", asset = "v_navi_00_002" },
		new NaviLine { country = 0, page = 7, category = 1, pose = 1, expression = 3, text = "いい勝負でした！", asset = "-" },
		new NaviLine { country = 0, page = 7, category = 2, pose = 1, expression = 3, text = "この調子で行きましょう！", asset = "-" },
		new NaviLine { country = 2, page = 1, category = 1, pose = 1, expression = 3, text = "ようこそ、司令官。", asset = "v_navi_02_001" },
	};

	/// <summary>A navi character's lines for a page: the country's own, else every country's.</summary>
	public static List<NaviLine> NaviLinesFor(int country, int page)
	{
		List<NaviLine> own = NaviLines.FindAll(l => l.country == country && l.page == page);
		return own.Count > 0 ? own : NaviLines.FindAll(l => l.country == 0 && l.page == page);
	}

	/// <summary>The ranks by battle points: rank id from 1, its points from and to (the last has no end).</summary>
	public static readonly List<(int rankId, int fromPoint, int toPoint)> Ranks = MakeRanks(21, 100);

	static List<(int, int, int)> MakeRanks(int count, int step)
	{
		var ranks = new List<(int, int, int)>();
		for (int i = 0; i < count; i++) ranks.Add((i + 1, i * step, i == count - 1 ? 999999 : (i + 1) * step - 1));
		return ranks;
	}

	/// <summary>The rank of a number of battle points.</summary>
	public static int RankOf(int points)
	{
		return Ranks.FindLast(r => points >= r.fromPoint).rankId;
	}

	/// <summary>The monthly ranking's rewards: ranks from and to, item id, category, number.</summary>
	public static readonly List<(int fromRank, int toRank, int itemId, int itemCategory, int num)> RpRewards = new List<(int, int, int, int, int)>
	{
		(1, 1, 1, 2, 500),
		(2, 10, 1, 2, 200),
		(11, 100, 1, 2, 50),
	};

	public class Card
	{
		public int id, country, cost, power, hp, rare, type, kind, subject;
		public string name, comment;
		public int[] keywords = new int[0];
	}

	static Card Unit(int id, int country, int cost, int power, int hp, int rare, string name, string comment = "")
	{
		return new Card { id = id, country = country, cost = cost, power = power, hp = hp, rare = rare, type = 1, kind = 8, subject = 1, name = name, comment = comment };
	}

	static Card Spell(int id, int country, int cost, int rare, string name, string comment)
	{
		return new Card { id = id, country = country, cost = cost, rare = rare, type = 2, kind = 1, subject = 1, name = name, comment = comment };
	}

	/// <summary>The cards: country (AppConfig.COUNTRY_TYPE), cost, power, hp, rarity (TCGCommon.CARDRARE), type
	/// (TCGCommon.CARDTYPE: 1 unit, 2 spell), kind (TCGCommon.CARDKIND).</summary>
	public static readonly List<Card> Cards = new List<Card>
	{
		Unit(101, 2, 1, 1, 2, 101, "足軽"), Unit(102, 2, 1, 2, 1, 101, "忍者見習い"), Unit(103, 2, 2, 2, 3, 101, "侍"),
		Unit(104, 2, 2, 3, 2, 102, "弓兵"), Unit(105, 2, 3, 3, 4, 101, "騎馬武者"), Unit(106, 2, 3, 4, 3, 102, "鉄砲隊"),
		Unit(107, 2, 4, 5, 4, 103, "剣豪"), Unit(108, 2, 5, 6, 5, 103, "大将軍"), Unit(109, 2, 6, 7, 7, 104, "天下人"),
		Spell(110, 2, 2, 101, "奇襲", "相手ユニット1体に2ダメージ。"),
		Unit(201, 3, 1, 1, 2, 101, "農民兵"), Unit(202, 3, 2, 2, 3, 101, "槍兵"), Unit(203, 3, 4, 4, 5, 102, "将軍"),
		Spell(204, 3, 3, 102, "兵法", "カードを1枚引く。"),
		Unit(301, 4, 1, 2, 1, 101, "僧兵"), Unit(302, 4, 3, 3, 3, 101, "象兵"), Unit(303, 4, 5, 5, 6, 103, "王"),
		Spell(304, 4, 2, 101, "瞑想", "自分のユニット1体のHPを2回復。"),
		Unit(401, 5, 1, 1, 2, 101, "従士"), Unit(402, 5, 2, 2, 3, 101, "騎士"), Unit(403, 5, 4, 5, 4, 102, "聖騎士"),
		Spell(404, 5, 3, 102, "祝福", "自分のユニット1体のパワー+2。"),
		Unit(501, 6, 1, 2, 1, 101, "新兵"), Unit(502, 6, 2, 3, 2, 101, "狙撃兵"), Unit(503, 6, 5, 6, 5, 103, "戦車"),
		Spell(504, 6, 4, 102, "空爆", "相手ユニット全てに1ダメージ。"),
	};

	public static Card CardOf(int id)
	{
		return Cards.Find(c => c.id == id);
	}

	/// <summary>A new player's cards: three of each card of the starter deck's country, one of each other card.</summary>
	public static Dictionary<int, int> StarterCards()
	{
		var cards = new Dictionary<int, int>();
		foreach (Card c in Cards) cards[c.id] = c.country == StarterCountry ? 3 : 1;
		return cards;
	}

	public const int StarterCountry = 2;

	/// <summary>A new player's deck: three of each card of the starter country.</summary>
	public static List<int> StarterDeck()
	{
		var deck = new List<int>();
		foreach (Card c in Cards.FindAll(c => c.country == StarterCountry)) deck.AddRange(new[] { c.id, c.id, c.id });
		return deck;
	}

	/// <summary>The notices of the information page.</summary>
	public static readonly List<string> Informations = new List<string>
	{
		"Welcome to the game.",
		"A new card pack is in the shop.",
	};

	// ---- Cards and decks (part 10): what else its pages need (avatars, degrees, ...).

	// ---- Shop and rewards (part 11): shop items and packs, presents, login bonus, missions, arena.

	// ---- Battle (part 12): computer decks, practice, tutorial, rewards.

	/// <summary>The computer's member ids: this plus its country (no player's id comes near).</summary>
	public const int ComMid = 900000000;

	public static string ComName(int country)
	{
		return "COM " + new[] { "LAPIS", "TAOSIN", "SHEDO", "MAGNA", "E.G.UNION" }[country - 2];
	}

	/// <summary>The computer's deck of a country: its cards in turn, the cheapest first, to 30 (the tutorial's: its units
	/// of cost 2 and under).</summary>
	public static List<int> ComDeck(int country, bool tutorial)
	{
		List<Card> own = Cards.FindAll(c => c.country == country && (!tutorial || (c.type == 1 && c.cost <= 2)));
		own.Sort((x, y) => x.cost.CompareTo(y.cost));
		var deck = new List<int>();
		for (int i = 0; deck.Count < 30; i++) deck.Add(own[i % own.Count].id);
		return deck;
	}

	/// <summary>A card's summon and attack effects (TCGCommon.EFFECT_ID): the game changers' (rarity 103 up) and the others'.</summary>
	public static int SummonEffect(Card c) { return c.rare >= 103 ? 93 : 86; }
	public static int AttackEffect(Card c) { return 1; }

	public const string PonExplain = "必殺技：相手プレイヤーに3ダメージ。";
	public const int PonDamage = 3;

	/// <summary>The keyword (TCGCommon.CARDKEYWORD) of a unit that boosts another.</summary>
	public const int BoostKeyword = 9;

	/// <summary>The spells' plain effects by card id: whom they reach (TCGCommon.CARDTARGET: an own unit, an enemy unit,
	/// every enemy unit, 0 none), damage, heal, power, cards drawn.</summary>
	public const int TargetMyUnit = 8, TargetEnemyUnit = 9, TargetEnemyUnits = 16;
	public static readonly Dictionary<int, (int target, int damage, int heal, int power, int draw)> Spells = new Dictionary<int, (int, int, int, int, int)>
	{
		[110] = (TargetEnemyUnit, 2, 0, 0, 0), [204] = (0, 0, 0, 0, 1), [304] = (TargetMyUnit, 0, 2, 0, 0),
		[404] = (TargetMyUnit, 0, 0, 2, 0), [504] = (TargetEnemyUnits, 1, 0, 0, 0),
	};

	/// <summary>A country's level from its experience: one level every ExpLevel, to MaxCountryLevel.</summary>
	public const int ExpLevel = 100, MaxCountryLevel = 99;
	public static int LevelOf(int exp) { return System.Math.Min(exp / ExpLevel + 1, MaxCountryLevel); }
	public static int ExpFrom(int exp) { return (LevelOf(exp) - 1) * ExpLevel; }

	/// <summary>The rank's name (AppConfig.RANK_TYPE), the last for the ranks past it.</summary>
	public static string RankName(int rankId)
	{
		string[] names = { "BEGINNER", "BRONZE", "SILVER", "GOLD", "PLATINUM", "DIAMOND", "MASTER", "LEGEND" };
		return names[System.Math.Min(System.Math.Max(rankId, 1), names.Length) - 1];
	}

	/// <summary>A battle's reward to the player: battle points (30 a win, 10 a loss), the deck's country experience (50 a
	/// win, 20 a loss), and the counts.</summary>
	public static void Reward(PlayerState p, Battle b)
	{
		bool won = b.winner == 0;
		p.battles++;
		p.wins += won ? 1 : 0;
		p.winStreak = won ? p.winStreak + 1 : 0;
		p.rankPoint += won ? 30 : 10;
		p.rankId = RankOf(p.rankPoint);
		int country = b.sides[0].country;
		p.countryExp[country] = (p.countryExp.TryGetValue(country, out int e) ? e : 0) + (won ? 50 : 20);
	}

	/// <summary>The navi lines of the battle pages: 2 mode, 3 and 4 the PvP and practice deck choice, 5 the country choice;
	/// and the result's (7) after the two of a win: two of a loss, a level up, a rank up.</summary>
	public static readonly List<NaviLine> BattleNaviLines = new List<NaviLine>
	{
		new NaviLine { country = 0, page = 7, category = 3, pose = 1, expression = 7, text = "惜しかったですね。", asset = "-" },
		new NaviLine { country = 0, page = 7, category = 4, pose = 1, expression = 7, text = "デッキを見直してみましょう。", asset = "-" },
		new NaviLine { country = 0, page = 7, category = 5, pose = 1, expression = 3, text = "国のレベルが上がりました！", asset = "-" },
		new NaviLine { country = 0, page = 7, category = 6, pose = 1, expression = 3, text = "ランクアップです！", asset = "-" },
		new NaviLine { country = 0, page = 2, category = 1, pose = 1, expression = 1, text = "どのモードで戦いますか？", asset = "-" },
		new NaviLine { country = 0, page = 2, category = 2, pose = 1, expression = 3, text = "ランクを上げましょう！", asset = "-" },
		new NaviLine { country = 0, page = 2, category = 3, pose = 1, expression = 1, text = "気軽に対戦もできます。", asset = "-" },
		new NaviLine { country = 0, page = 3, category = 1, pose = 1, expression = 1, text = "デッキを選んでください。", asset = "-" },
		new NaviLine { country = 0, page = 3, category = 2, pose = 1, expression = 3, text = "自慢のデッキで挑みましょう。", asset = "-" },
		new NaviLine { country = 0, page = 4, category = 1, pose = 1, expression = 1, text = "練習に使うデッキを選んでください。", asset = "-" },
		new NaviLine { country = 0, page = 4, category = 2, pose = 1, expression = 3, text = "新しいデッキを試しましょう。", asset = "-" },
		new NaviLine { country = 0, page = 5, category = 1, pose = 1, expression = 1, text = "相手の国を選んでください。", asset = "-" },
		new NaviLine { country = 0, page = 5, category = 2, pose = 1, expression = 3, text = "どの国と戦いますか？", asset = "-" },
	};

	// ---- Room and friends (part 13).

	// ---- Story and debug (part 14): story sections.
}
