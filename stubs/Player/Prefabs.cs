// Stand-in for the Unity player's prefabs: they are not in the repository, so the Unity stand-in gives a blank
// placeholder for each, and the Player adds to it the component(s) that the prefab holds at its root and that the code
// does not ask for with GetComponent (a page's controller, which runs as soon as the page is made), by Resources path,
// and the objects of an array that a component holds more of than a placeholder's one (Arrays).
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

		// Room and friends (part 13).
		["Prefabs/Menu/BattleSelect"] = new[] { "BattleSelectController" },
		["Prefabs/SceneMenu/Friend"] = new[] { "PnlFriend" },
		["Prefabs/SceneMenu/BattleSetting"] = new[] { "PnlBattleSettingControl" },

		// Story and debug (part 14).
	};

	// The arrays of objects that a prefab's component holds more of than the one a blank placeholder's array has (by
	// class and field), which the code reads by index.
	public static readonly Dictionary<string, int> Arrays = new Dictionary<string, int>
	{
		// Room and friends (part 13): the friend's profile has a level label and a flag for each of the five countries.
		["FriendProfile.CountryLebel"] = 5, ["FriendProfile.CountryFlag"] = 5,
	};

	// PlayerLoopRunner.PrefabBuilder.
	public static void Build(string path, GameObject prefab)
	{
		if (Table.TryGetValue(path, out string[] components))
			foreach (string name in components)
			{
				Type type = Scenes.Component(name);
				if (type != null) prefab.AddComponent(type);
			}
		foreach (MonoBehaviour c in prefab.GetComponentsInChildren<MonoBehaviour>(true))
			foreach (System.Reflection.FieldInfo f in c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
				if (Arrays.TryGetValue(c.GetType().Name + "." + f.Name, out int count) && f.GetValue(c) is Array held && held.Length < count)
				{
					// The more elements are objects of their own under the component's, named after the field.
					Array grown = Array.CreateInstance(held.GetType().GetElementType(), count);
					held.CopyTo(grown, 0);
					for (int i = held.Length; i < count; i++)
					{
						var go = new GameObject(f.Name + i);
						go.transform.SetParent(c.transform, false);
						grown.SetValue(grown.GetType().GetElementType() == typeof(GameObject) ? go : (object)go.AddComponent(grown.GetType().GetElementType()), i);
					}
					f.SetValue(c, grown);
				}
	}
}
