// Stand-in for the game's server: its catalogue, the game's own small fixed data (a handful of each), defined
// once here for every part of the stand-in.
using System.Collections.Generic;
using System.Linq;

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

	/// <summary>The navi characters' lines by country and page (1 my page, 2 to 5 the battle settings, 7 battle result: in
	/// category order win, win, lose, lose, level up, rank up, as the page reads them by index; 8 arena, 9 arena country);
	/// country 0 for every country; "-" for a line with no voice.</summary>
	public static readonly List<NaviLine> NaviLines = new List<NaviLine>
	{
		new NaviLine { country = 0, page = 1, category = 1, pose = 1, expression = 1, text = "お疲れ様です、張り切って行きましょう！", asset = "v_navi_00_001" },
		new NaviLine { country = 0, page = 1, category = 2, pose = 1, expression = 3, text = "今日も一緒に頑張りましょう。", asset = "v_navi_00_002" },
		new NaviLine { country = 0, page = 7, category = 1, pose = 1, expression = 3, text = "いい勝負でした！", asset = "-" },
		new NaviLine { country = 0, page = 7, category = 2, pose = 1, expression = 3, text = "この調子で行きましょう！", asset = "-" },
		new NaviLine { country = 2, page = 1, category = 1, pose = 1, expression = 3, text = "ようこそ、司令官。", asset = "v_navi_02_001" },
		new NaviLine { country = 0, page = 8, category = 1, pose = 1, expression = 1, text = "ビルド戦へようこそ！", asset = "-" },
		new NaviLine { country = 0, page = 8, category = 2, pose = 1, expression = 3, text = "デッキを組んで5戦に挑みましょう。", asset = "-" },
		new NaviLine { country = 0, page = 9, category = 1, pose = 1, expression = 3, text = "この国のカードで戦います。", asset = "-" },
		new NaviLine { country = 0, page = 9, category = 2, pose = 1, expression = 1, text = "カードを選んでデッキを作りましょう。", asset = "-" },
		// The battle pages: 2 mode, 3 and 4 the PvP and practice deck choice, 5 the country choice; the result's (7) after
		// the two of a win: two of a loss, a level up, a rank up.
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
		Unit(101, 2, 1, 1, 2, 101, "足軽"), Unit(102, 2, 1, 2, 1, 101, "忍者見習い", "能力(1メモリー)：相手プレイヤーに1ダメージ。"), Unit(103, 2, 2, 2, 3, 101, "侍"),
		Unit(104, 2, 2, 3, 2, 102, "弓兵"), Unit(105, 2, 3, 3, 4, 101, "騎馬武者"), Unit(106, 2, 3, 4, 3, 102, "鉄砲隊"),
		Unit(107, 2, 4, 5, 4, 103, "剣豪"), Unit(108, 2, 5, 6, 5, 103, "大将軍"), Unit(109, 2, 6, 7, 7, 104, "天下人"),
		Spell(110, 2, 2, 101, "奇襲", "相手ユニット1体に2ダメージ。"),
		Unit(111, 2, 1, 1, 1, 101, "伝令", "登場時：山札の上から3枚のうち1枚を選んで手札に加え、残りを捨てる。"), Unit(112, 2, 2, 1, 4, 101, "足軽大将"),
		Unit(113, 2, 4, 4, 4, 101, "槍衾", "能力(2メモリー)：カードを1枚引く。"),
		Spell(114, 2, 1, 101, "鼓舞", "自分のユニット1体のパワー+1。"),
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

	/// <summary>A new player's cards: three of each card of the starter deck's country (one of a game changer), one of
	/// each other card.</summary>
	public static Dictionary<int, int> StarterCards()
	{
		var cards = new Dictionary<int, int>();
		foreach (Card c in Cards) cards[c.id] = c.country == StarterCountry && c.rare != 104 ? 3 : 1;
		return cards;
	}

	public const int StarterCountry = 2;

	/// <summary>A new player's deck: three of each card of the starter country (one of a game changer), a full deck.</summary>
	public static List<int> StarterDeck()
	{
		var deck = new List<int>();
		foreach (Card c in Cards.FindAll(c => c.country == StarterCountry)) deck.AddRange(c.rare == 104 ? new[] { c.id } : new[] { c.id, c.id, c.id });
		return deck;
	}

	/// <summary>The notices of the information page.</summary>
	public static readonly List<string> Informations = new List<string>
	{
		"Welcome to the game.",
		"A new card pack is in the shop.",
	};

	// ---- Cards and decks: what else its pages need (avatars, degrees, ...).

	/// <summary>The deck slots a player has, the cards of a full deck, the most a deck holds while edited.</summary>
	public const int DeckSlots = 6, DeckSize = 40, DeckMax = 60;

	/// <summary>The experience of a country's level.</summary>
	public const int LevelExp = 100;

	/// <summary>Bits that crafting a card costs and that breaking one gives, by rarity.</summary>
	public static readonly Dictionary<int, (int create, int dust)> CraftBits = new Dictionary<int, (int, int)>
	{
		[101] = (40, 5), [102] = (100, 20), [103] = (400, 100), [104] = (1600, 400), [201] = (0, 20),
	};

	/// <summary>The rarities as the bulk break counts them: common, rare, super rare, game changer, promo.</summary>
	public static readonly int[] Rarities = { 101, 102, 103, 104, 201 };

	/// <summary>The countries' skills (soul burst) as the deck pages describe them.</summary>
	public static readonly List<(int country, string message)> Pons = new List<(int, string)>
	{
		(2, "RAGE：自分のユニット全てのパワー+1。"), (3, "SALVAGE：破壊された自分のユニット1体を手札に戻す。"),
		(4, "SUMMON：コスト1のユニットを1体出す。"), (5, "HEAL：自分のユニット全てのHPを2回復。"), (6, "DOWN：相手のユニット全てのパワー-1。"),
	};

	/// <summary>The ranks' names by rank id from 1 (the client's rank table's, lowest first): a grade and its tier up to
	/// rank 18, then one or two words.</summary>
	public static readonly string[] RankNames = new[] { "Beginner", "Challenger" }.SelectMany(tier => new[] { "Bronze " + tier, "Silver " + tier, "Gold " + tier })
		.Concat(new[] { "Regular", "Captain", "Colonel", "General" }.SelectMany(tier => new[] { "Third " + tier, "Second " + tier, "First " + tier }))
		.Concat(new[] { "Brain", "Brain Master", "Brain Emperor" }).ToArray();

	/// <summary>The avatars by id, and those a new player has.</summary>
	public static readonly Dictionary<string, string> Avatars = new Dictionary<string, string>
	{
		["1"] = "ルーキー", ["2"] = "サムライ", ["3"] = "ニンジャ", ["4"] = "ナイト",
	};

	public static readonly string[] StarterAvatars = { "1", "2" };

	/// <summary>The degrees (titles): id, name, how one gets it; and those a new player has.</summary>
	public static readonly List<(int id, string name, string description)> Degrees = new List<(int, string, string)>
	{
		(1, "新人", "ゲームを始める。"), (2, "見習い", "チュートリアルを終える。"), (3, "勝利者", "対戦で1回勝利する。"),
		(4, "連勝者", "対戦で3連勝する。"), (5, "歴戦", "対戦で100回勝利する。"), (6, "収集家", "カードを50種類集める。"),
		(7, "職人", "カードを10回クリエイトする。"), (8, "破壊者", "カードを10回ブレイクする。"), (9, "旅人", "全ての国でデッキを作る。"),
		(10, "ブロンズ", "ランクBRONZEに上がる。"), (11, "シルバー", "ランクSILVERに上がる。"), (12, "ゴールド", "ランクGOLDに上がる。"),
		(13, "アリーナ王", "アリーナで優勝する。"), (14, "伝説", "ランクLEGENDに上がる。"),
	};

	public static readonly int[] StarterDegrees = { 1, 2 };

	// ---- Shop and rewards: shop items and packs, presents, login bonus, missions, arena.

	/// <summary>The card packs (the shop shows three): number, name and the countries whose cards they hold.</summary>
	public static readonly List<(int no, string name, int[] countries)> Packs = new List<(int, string, int[])>
	{
		(1, "第一弾スタンダードパック", new[] { 2, 3, 4, 5, 6 }),
		(2, "第二弾スタンダードパック", new[] { 2, 3 }),
		(3, "第三弾スタンダードパック", new[] { 4, 5, 6 }),
	};

	/// <summary>Cards in a pack, NEURO a pack, packs in a box.</summary>
	public const int PackCards = 7, PackNeuro = 100, BoxPacks = 24;

	/// <summary>Hours of a new player's one-time sale.</summary>
	public const int TimeSaleHours = 48;

	/// <summary>The store's paid items: the arena's build ticket first (the arena takes the first), then each pack's
	/// (the shop finds them by the end of the item code).</summary>
	public static readonly List<(int storeId, string itemCode, string name, int payNum, int itemNum)> StoreItems = new List<(int, string, string, int, int)>
	{
		(1, "arena.build_ticket", "ビルドチケット", 120, 1),
		(11, "pack.a1_240", "パック1", 240, 1), (12, "pack.a1_1800", "パック8", 1800, 8), (13, "pack.a1_4800", "ボックス", 4800, 24), (14, "pack.a1_timesale", "パック8", 480, 8),
		(21, "pack.a2_240", "パック1", 240, 1), (22, "pack.a2_1800", "パック8", 1800, 8), (23, "pack.a2_4800", "ボックス", 4800, 24), (24, "pack.a2_timesale", "パック8", 480, 8),
		(31, "pack.a3_240", "パック1", 240, 1), (32, "pack.a3_1800", "パック8", 1800, 8), (33, "pack.a3_4800", "ボックス", 4800, 24), (34, "pack.a3_timesale", "パック8", 480, 8),
	};

	/// <summary>An item given as a reward, a present or a bonus: its category (AppConfig.ITEM_CATEGORY: 1 card, 2 pack
	/// ticket of pack id, 3 build ticket, 4 box ticket of pack id; 0 a currency: id 1 NEURO, 2 bit), id and number.</summary>
	public class Item
	{
		public int category, id, num;
		public string name;
		public Item(int category, int id, int num, string name) { this.category = category; this.id = id; this.num = num; this.name = name; }
	}

	/// <summary>A mission: kind (0 daily, 1 achievement, 2 event, to the month's end), name, the count it goes by
	/// (login: days of my page, shop: visits, packs: packs opened, arena: arena entries) and its target, the reward
	/// (MissionData.REWARD_TYPE: 0 NEURO, 1 bit, 2 pack ticket, 3 build ticket, 4 card; and the item), the page it
	/// leads to (MissionData.JUMP_PAGE_ID).</summary>
	public class Mission
	{
		public int id, kind, max, rewardType, link;
		public string name, count;
		public Item item;
	}

	static Mission Task(int id, int kind, string name, string count, int max, int rewardType, Item item, int link)
	{
		return new Mission { id = id, kind = kind, name = name, count = count, max = max, rewardType = rewardType, item = item, link = link };
	}

	/// <summary>The missions; a day's dailies are the first three, and one may be swapped a day for the next.</summary>
	public static readonly List<Mission> Missions = new List<Mission>
	{
		Task(1, 0, "マイページを開く", "login", 1, 0, new Item(0, 1, 100, "NEURO"), 1),
		Task(2, 0, "ショップを見る", "shop", 1, 0, new Item(0, 1, 200, "NEURO"), 8),
		Task(3, 0, "パックを2パック開ける", "packs", 2, 2, new Item(2, 1, 1, "第一弾パックチケット"), 8),
		Task(4, 0, "ビルド戦にエントリーする", "arena", 1, 1, new Item(0, 2, 100, "ビット"), 4),
		Task(101, 1, "パックを10パック開ける", "packs", 10, 2, new Item(4, 1, 1, "第一弾 BOX"), 8),
		Task(102, 1, "ビルド戦に3回エントリーする", "arena", 3, 3, new Item(3, 1, 1, "ビルドチケット"), 4),
		Task(103, 1, "5日マイページを開く", "login", 5, 4, new Item(1, 109, 1, "天下人"), 1),
		Task(201, 2, "ショップを3回見る", "shop", 3, 2, new Item(2, 2, 1, "第二弾パックチケット"), 8),
	};

	/// <summary>The arena (build battle): its NEURO price, the soul burst lines of a country, the cards of a deck, the
	/// battles of a run; the rewards by wins (to the present box).</summary>
	public const int ArenaNeuro = 150, ArenaDeck = 30, ArenaBattles = 5;

	public static readonly List<string> ArenaPons = new List<string>
	{
		"ソウルバースト: 国の力を解放する。",
		"ソウル3以上で発動できる。",
		"1回のバトルで1度だけ使える。",
	};

	public static List<Item> ArenaRewards(int wins)
	{
		var items = new List<Item> { new Item(2, 1, 1 + wins / 3, "第一弾パックチケット") };
		if (wins > 0) items.Add(new Item(0, 1, wins * 100, "NEURO"));
		if (wins == ArenaBattles) items.Add(new Item(3, 1, 1, "ビルドチケット"));
		return items;
	}

	/// <summary>The login bonus, one a day in turn from the second day on.</summary>
	public static readonly List<Item> LoginBonus = new List<Item>
	{
		new Item(0, 1, 100, "NEURO"),
		new Item(2, 1, 1, "第一弾パックチケット"),
		new Item(0, 2, 50, "ビット"),
		new Item(3, 1, 1, "ビルドチケット"),
	};

	// ---- Battle: computer decks, practice, tutorial, rewards.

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
		[404] = (TargetMyUnit, 0, 0, 2, 0), [504] = (TargetEnemyUnits, 1, 0, 0, 0), [114] = (TargetMyUnit, 0, 0, 1, 0),
	};

	/// <summary>The effect id (TCGCommon.EFFECT_ID) of a unit's dust, without which the client keeps the unit on the field.</summary>
	public const int DustEffect = 71;

	/// <summary>The units' abilities by card id (none aims at a card: used by dragging the unit onto its own player):
	/// the ability id, its memory cost, damage to the other player, cards drawn. Each unit may use it once a turn.</summary>
	public static readonly Dictionary<int, (int id, int cost, int damage, int draw)> Abilities = new Dictionary<int, (int, int, int, int)>
	{
		[102] = (1, 1, 1, 0), [113] = (2, 2, 0, 1),
	};

	/// <summary>The units whose summon offers the top cards of the deck, by card id: how many; the one chosen goes to the
	/// hand, the others to the trash.</summary>
	public static readonly Dictionary<int, int> Selections = new Dictionary<int, int> { [111] = 3 };
	public const string SelectText = "手札に加えるカードを1枚選んでください。";

	/// <summary>A country's level from its experience: one level every LevelExp, to CountryLevelMax.</summary>
	public static int LevelOf(int exp) { return System.Math.Min(exp / LevelExp + 1, CountryLevelMax); }
	public static int ExpFrom(int exp) { return (LevelOf(exp) - 1) * LevelExp; }

	/// <summary>The rank's name, the last for the ranks past it.</summary>
	public static string RankName(int rankId)
	{
		return RankNames[System.Math.Min(System.Math.Max(rankId, 1), RankNames.Length) - 1];
	}

	/// <summary>A battle's reward to a player of it, by its own side: battle points (30 a win, 10 a loss), the deck's
	/// country experience (50 a win, 20 a loss), the counts, and an arena battle's result in the arena run.</summary>
	public static void Reward(PlayerState p, Battle b)
	{
		Side own = GameServer.Own(b, p);
		bool won = b.winner == own.index;
		p.battles++;
		p.wins += won ? 1 : 0;
		p.winStreak = won ? p.winStreak + 1 : 0;
		p.rankPoint += won ? 30 : 10;
		p.rankId = RankOf(p.rankPoint);
		int country = own.country;
		p.countryExp[country] = (p.countryExp.TryGetValue(country, out int e) ? e : 0) + (won ? 50 : 20);
		if (b.arena && p.arena != null) p.arena.history.Add(won ? 1 : 2);
	}

	// ---- Story and debug: story sections.

	public class StorySection
	{
		public string title, enemy;
		public int enemyCountry;
		public List<string[]> scenarioA, scenarioB;	// the scenario: SendMessage rows (receiver, command, its arguments), text pages
	}

	static string[] Say(params string[] row)
	{
		var full = new List<string> { "UtageResieveMessage" };
		full.AddRange(row);
		return full.ToArray();
	}

	// A text page, which waits for the reader's tap: a row that names no receiver.
	static string[] Text(string text)
	{
		return new[] { "", text };
	}

	/// <summary>The story's country (AppConfig.COUNTRY_TYPE) and its chapters' sections, numbered from 0 as the client does.</summary>
	public const int StoryCountry = 2;
	public static readonly List<List<StorySection>> StoryChapters = new List<List<StorySection>>
	{
		new List<StorySection>
		{
			new StorySection { title = "出陣", enemy = "明の先鋒", enemyCountry = 3,
				scenarioA = new List<string[]> { Say("ChangeBG", "0"), Say("ShowNaviChara", "Left", "SHINO", "BODY_A", "NORMAL_A"),
					Say("ShowNaviChara", "Right", "MEIYO", "BODY_A", "ANGER_A"), Say("PlayBGM", "BGM01"), Text("いざ、出陣です！"),
					Say("SetExistBPart"), Say("TransitionToBattle") },
				scenarioB = new List<string[]> { Say("ShowNaviChara", "Center", "SHINO", "BODY_A", "JOY_A"), Text("勝ちました！"), Say("TransitionToToBeContinued") } },
			new StorySection { title = "国境の砦", enemy = "砦の守将", enemyCountry = 3,
				scenarioA = new List<string[]> { Say("ShowNaviChara", "Center", "SHINO", "BODY_A", "NORMAL_B"), Say("ShowChara", "Right", "Card103"),
					Say("MoveAnchor", "Center", "0.5", "250", "0", "0"), Text("砦が見えてきました。"), Say("FadeOutAnchor", "Right", "0.5"),
					Say("TransitionToToBeContinued") },
				scenarioB = new List<string[]>() },
		},
	};

	/// <summary>A country's highest level (the debug tool's "max").</summary>
	public const int CountryLevelMax = 10;
}
