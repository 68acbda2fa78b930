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

	/// <summary>The navi characters' lines by country and page (1 my page, 7 battle result, others as the pages ask);
	/// country 0 for every country; "-" for a line with no voice.</summary>
	public static readonly List<NaviLine> NaviLines = new List<NaviLine>
	{
		new NaviLine { country = 0, page = 1, category = 1, pose = 1, expression = 1, text = "お疲れ様です、張り切って行きましょう！", asset = "v_navi_00_001" },
		new NaviLine { country = 0, page = 1, category = 2, pose = 1, expression = 3, text = "今日も一緒に頑張りましょう。", asset = "v_navi_00_002" },
		new NaviLine { country = 0, page = 7, category = 1, pose = 1, expression = 3, text = "いい勝負でした！", asset = "-" },
		new NaviLine { country = 0, page = 7, category = 2, pose = 1, expression = 7, text = "次は勝ちましょう。", asset = "-" },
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

	/// <summary>The notices of the information page.</summary>
	public static readonly List<string> Informations = new List<string>
	{
		"Welcome to the game.",
		"A new card pack is in the shop.",
	};
}
