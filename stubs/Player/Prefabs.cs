// Stand-in for the Unity player's prefabs: they are not in the repository, so the Unity stand-in gives a blank
// placeholder for each, and the Player adds to it the component(s) that the prefab holds at its root and that the code
// does not ask for with GetComponent (a page's controller, which runs as soon as the page is made). By Resources path.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Prefabs
{
	public static readonly Dictionary<string, string[]> Table = new Dictionary<string, string[]>
	{
		// My page: the new menu's page (MenuManager) and the old menu's (MenuControl: "Prefabs/Scene" + scene + "/" + page).
		["Prefabs/Menu/MyPage"] = new[] { "MyPageController" },
		["Prefabs/SceneMenu/MyPage"] = new[] { "PnlMyPageControl" },

		// Cards and decks (part 10).
		["Prefabs/SceneMenu/EditDeck"] = new[] { "PnlEditDeckControl", "EditDeckFrick" },
		// The profile page, with its avatar and degree dialogs (their windows found by path).
		["Prefabs/SceneMenu/Profile"] = new[] { "PnlProfileControl", "PnlAvaterSelectDialog:PnlProfileAvatarSeletct",
			"PnlAvaterSelectDialog/SprWindow", "PnlDegreeSelectDialog:PnlDegreeSelectDialog", "PnlDegreeSelectDialog/sprWindow" },
		["Prefabs/SceneMenu/CardHistory"] = new[] { "PnlCardHistory" },
		["Prefabs/SceneMenu/PayHistory"] = new[] { "PnlPayHistoryControl" },
		// The deck's card page: its separator lines, one more than the most kinds of cards a deck shows.
		["Prefabs/SceneMenu/EditDeck/EditDeck/PnlCardSelect"] = new[] { "PnlEditDeckCardSelect" }
			.Concat(Enumerable.Range(0, 61).Select(i => "deckCardLineGrid/line" + i + ":UISprite")).ToArray(),
		["Prefabs/SceneMenu/EditDeck/CardList/PnlCardList"] = new[] { "PnlCardList" },
		// A rank of the rank list: a tier and its grade on two labels, or one name.
		["Prefabs/SceneMenu/Common/RankList/WgtRank"] = new[] { "wgtProfileRank", "rankType0/lblTier:UILabel", "rankType0/lblGrade:UILabel", "rankType1/lblName:UILabel" },

		// Shop and rewards (part 11).

		// Battle (part 12).

		// Room and friends (part 13).

		// Story and debug (part 14).
	};

	/// <summary>Prefabs whose root holds only what the table lists: a component the code looks for there before it makes
	/// it (a dialog it adds later) is not found.</summary>
	public static readonly HashSet<string> Complete = new HashSet<string>
	{
		// Cards and decks (part 10).
		"Prefabs/SceneMenu/EditDeck/EditDeck/PnlCardSelect",
		"Prefabs/SceneMenu/EditDeck/CardList/PnlCardList",
	};

	// PlayerLoopRunner.PrefabBuilder. "path/to/child:Component" (or a path alone) is a child of the prefab, made blank
	// where the components added before have not made it, with that component.
	public static void Build(string path, GameObject prefab)
	{
		if (!Table.TryGetValue(path, out string[] components)) return;
		foreach (string entry in components)
		{
			int colon = entry.IndexOf(':');
			string childPath = colon >= 0 ? entry.Substring(0, colon) : entry.Contains('/') ? entry : null;
			string name = colon >= 0 ? entry.Substring(colon + 1) : childPath == null ? entry : "";
			Transform at = prefab.transform;
			if (childPath != null)
				foreach (string part in childPath.Split('/')) at = at.FindChild(part) ?? PlayerLoopRunner.Placeholder(part, at).transform;
			Type type = name.Length > 0 ? Scenes.Component(name) : null;
			if (type != null) at.gameObject.AddComponent(type);
		}
		if (Complete.Contains(path)) PlayerLoopRunner.Completed(prefab);
	}
}
