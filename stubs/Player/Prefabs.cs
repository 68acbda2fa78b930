// Stand-in for the Unity player's prefabs: they are not in the repository, so the Unity stand-in gives a blank
// placeholder for each, and the Player adds to it the component(s) that the prefab holds at its root and that the code
// does not ask for with GetComponent (a page's controller, which runs as soon as the page is made), or a child object that
// the code reads ("Name/"). By Resources path.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Prefabs
{
	public static readonly Dictionary<string, string[]> Table = new Dictionary<string, string[]>
	{
		// My page: the new menu's page (MenuManager) and the old menu's (MenuControl: "Prefabs/Scene" + scene + "/" + page).
		["Prefabs/Menu/MyPage"] = new[] { "MyPageController" },
		["Prefabs/SceneMenu/MyPage"] = new[] { "PnlMyPageControl" },

		// Cards and decks (part 10).

		// Shop and rewards (part 11).

		// Battle (part 12).
		["Prefabs/SceneMenu/BattleSetting"] = new[] { "PnlBattleSettingControl" },
		["Prefabs/SceneMenu/BattleResult"] = new[] { "PnlBattleResultControl" },
		["Prefabs/SceneBattle/Effect/BattleEffectDamage"] = new[] { "lblDamage/" },
		["Prefabs/SceneBattle/new/CenterObj/HandCard"] = new[] { "BattleHandCard", "CollBase", "BoxCollider", "UIWidget" },
		["Prefabs/SceneBattle/new/BottomObj/FieldCard"] = new[] { "BattleFieldCard", "CollBase", "BoxCollider", "UIWidget" },
		["Prefabs/SceneBattle/new/BottomObj/TrapCard"] = new[] { "BattleTrapCard", "CollBase", "BoxCollider", "UIWidget" },

		// Room and friends (part 13).

		// Story and debug (part 14).
	};

	// The cards' prefabs hold just their components (the code tells a hand card from a field card by asking for them).
	static readonly HashSet<string> Held = new HashSet<string>
	{
		"Prefabs/SceneBattle/new/CenterObj/HandCard", "Prefabs/SceneBattle/new/BottomObj/FieldCard", "Prefabs/SceneBattle/new/BottomObj/TrapCard",
	};

	// PlayerLoopRunner.PrefabBuilder.
	public static void Build(string path, GameObject prefab)
	{
		if (!Table.TryGetValue(path, out string[] components)) return;
		foreach (string name in components)
		{
			if (name.EndsWith("/"))
			{
				// A child of the prefab that the code reads (a blank one of that name, an asset as the prefab is).
				((GameObject)Resources.Load(path + "/" + name.TrimEnd('/'))).transform.SetParent(prefab.transform, false);
				continue;
			}
			Type type = Scenes.Component(name);
			if (type != null) prefab.AddComponent(type);
		}
		if (Held.Contains(path)) PlayerLoopRunner.Hold(prefab);
	}
}
