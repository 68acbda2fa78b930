// Stand-in for the Unity player's prefabs: they are not in the repository, so the Unity stand-in gives a blank
// placeholder for each, and the Player adds to it, by Resources path, what the prefab holds and the code neither asks
// for with GetComponent nor makes: the component(s) at its root (a page's controller, which runs as soon as the page
// is made), on its child objects, and the objects of an array that a component holds more of than a placeholder's one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Prefabs
{
	public static readonly Dictionary<string, string[]> Table = new Dictionary<string, string[]>
	{
		// My page: the new menu's page (MenuManager; with its debug dialog, whose grants refresh the new menu's header) and the old menu's (MenuControl: "Prefabs/Scene" + scene + "/" + page).
		["Prefabs/Menu/MyPage"] = new[] { "MyPageController", "PnlMyPageDebugDialog" },
		// The old menu's badges: a number and the mark past nine (PnlMyPageControl.SetItemNumber).
		["Prefabs/SceneMenu/MyPage"] = new[] { "PnlMyPageControl", "giftNumber/lblNum:UILabel", "giftNumber/lblPlus:UILabel",
			"friendNumber/lblNum:UILabel", "friendNumber/lblPlus:UILabel" },

		// Cards and decks.
		["Prefabs/SceneMenu/EditDeck"] = new[] { "PnlEditDeckControl", "EditDeckFrick" },
		// The profile page, with its avatar and degree dialogs (their windows found by path).
		["Prefabs/SceneMenu/Profile"] = new[] { "PnlProfileControl", "PnlAvaterSelectDialog:PnlProfileAvatarSeletct",
			"PnlAvaterSelectDialog/SprWindow", "PnlDegreeSelectDialog:PnlDegreeSelectDialog", "PnlDegreeSelectDialog/sprWindow" },
		["Prefabs/SceneMenu/CardHistory"] = new[] { "PnlCardHistory" },
		["Prefabs/SceneMenu/PayHistory"] = new[] { "PnlPayHistoryControl" },
		// The deck's card page: its separator lines, one more than the most kinds of cards a deck shows; the owned cards'
		// list above the deck's (a card dropped below y -70 goes into the deck, one dropped above 5 out of it), the cards
		// draggable.
		["Prefabs/SceneMenu/EditDeck/EditDeck/PnlCardSelect"] = new[] { "PnlEditDeckCardSelect", "selectCardGrid@0,100", "deckCardGrid@0,-200",
			"holderCard:UIDragDropItem", "deckCard:UIDragDropItem" }
			.Concat(Enumerable.Range(0, 61).Select(i => "deckCardLineGrid/line" + i + ":UISprite")).ToArray(),
		["Prefabs/SceneMenu/EditDeck/CardList/PnlCardList"] = new[] { "PnlCardList" },
		// A rank of the rank list: a tier and its grade on two labels, or one name.
		["Prefabs/SceneMenu/Common/RankList/WgtRank"] = new[] { "wgtProfileRank", "rankType0/lblTier:UILabel", "rankType0/lblGrade:UILabel", "rankType1/lblName:UILabel" },

		// Shop and rewards.
		// The shop's pages and dialogs (three packs, their art and the opening's screens), the missions' tabs and badges,
		// the ranking.
		["Prefabs/SceneMenu/Shop"] = new[] { "PnlShopControl", "PnlShopControl.PackTex=3", "PnlShopControl.TitleTex=3" },
		["Prefabs/SceneMenu/Shop/PnlGungnir"] = new[] { "PnlGungnir", "PnlGungnir.ShopBanner=3", "PnlGungnir.TicketTex=6", "PnlGungnir.Arrow=2",
			"PackObject:PnlGungnirPackItem.ShopAct=2", "PackObject:PnlGungnirPackItem.ShopActTarget=2", "PackObject:PnlGungnirPackItem.TicketFlame=2" },
		["Prefabs/SceneMenu/Shop/PnlPack"] = new[] { "PnlPack", "PnlPack.ItemButton=5", "PnlPack.SpecialObject=2", "PnlPack.PackTween=2",
			"PnlPack.PackTarget=2", "PnlPack.TexTicketIcon=2", "PnlPack.TicketIcon=6", "PnlPack.NonBoxTicket=^", "PnlPack.BoxLimmitDialog=^",
			"PnlPack.SelectDialog=@Prefabs/SceneMenu/Shop/PnlBuySelectDialog", "PnlPack.MoneyDialog=@Prefabs/SceneMenu/Shop/PnlMoneySelectDialog" },
		["Prefabs/SceneMenu/Shop/PnlMoneySelectDialog"] = new[] { "PnlMoneySelectDialog" },
		["Prefabs/SceneMenu/Shop/PnlBuySelectDialog"] = new[] { "PnlBuySelectDialog.DialogText=3", "PnlBuySelectDialog.dialog=@Prefabs/SceneMenu/Shop/PnlConfirmationDialog" },
		["Prefabs/SceneMenu/Shop/PnlConfirmationDialog"] = new[] { "PnlConfirmationDialog.DialogType=2", "PnlConfirmationDialog.Items=2", "PnlConfirmationDialog.MoneyItems=2" },
		["Prefabs/SceneMenu/Shop/PnlBuyCard"] = new[] { "PnlBuyCard.PackTex=3", "PnlBuyCard.PackLeft=3", "PnlBuyCard.PackLeftEffect=3", "PnlBuyCard.PackRight=3", "PnlBuyCard.PackCountLabel=^" },
		["Prefabs/SceneMenu/Shop/PnlBuyCardSkipDialog"] = new[] { "PnlBuyCardSkipDialog.ButtonSprite=6", "PnlBuyCardSkipDialog.DetaileObject=^" },
		["Prefabs/SceneMenu/Missions"] = new[] { "PnlMissionControl", "PnlMissionControl.toggleButton=3", "PnlMissionControl.badgeLabels=3" },
		["Prefabs/SceneMenu/Ranking"] = new[] { "PnlRankingControl" },
		// The arena: its deck's separator lines, one a kind of card, up to thirty kinds, and one more; the cards' effects.
		["Prefabs/SceneMenu/Arena"] = new[] { "PnlArenaControl", "PnlArenaEditDeckPage:PnlArenaEditDeck" }.Concat(Enumerable.Range(0, 31).Select(i => "PnlArenaEditDeckPage/deckCardLineGrid/line" + i + ":UISprite")).ToArray(),
		["Prefabs/SceneMenu/Arena/CountryEffect/Card_Effect_R"] = new[] { "ParticleSystem" },
		["Prefabs/SceneMenu/Arena/CountryEffect/Card_Effect_SR"] = new[] { "ParticleSystem" },
		["Prefabs/SceneMenu/Arena/CountryEffect/Card_Effect_GC"] = new[] { "ParticleSystem" },
		["Prefabs/SceneMenu/Arena/CountryEffect/Card_Effect_R_BG"] = new[] { "ParticleSystem" },
		["Prefabs/SceneMenu/Arena/CountryEffect/Card_Effect_SR_BG"] = new[] { "ParticleSystem" },
		["Prefabs/SceneMenu/Arena/CountryEffect/Card_Effect_GC_BG"] = new[] { "ParticleSystem" },

		// Battle.
		["Prefabs/SceneMenu/BattleSetting"] = new[] { "PnlBattleSettingControl" },
		["Prefabs/SceneMenu/BattleResult"] = new[] { "PnlBattleResultControl" },
		["Prefabs/SceneBattle/Effect/BattleEffectDamage"] = new[] { "lblDamage:" },
		["Prefabs/SceneBattle/new/CenterObj/HandCard"] = new[] { "BattleHandCard", "CollBase", "BoxCollider", "UIWidget" },
		["Prefabs/SceneBattle/new/BottomObj/FieldCard"] = new[] { "BattleFieldCard", "CollBase", "BoxCollider", "UIWidget" },
		["Prefabs/SceneBattle/new/BottomObj/TrapCard"] = new[] { "BattleTrapCard", "CollBase", "BoxCollider", "UIWidget" },

		// Room and friends: the friend's profile has a level label and a flag for each of the five countries.
		["Prefabs/Menu/BattleSelect"] = new[] { "BattleSelectController" },
		["Prefabs/SceneMenu/Friend"] = new[] { "PnlFriend", "friendProfile:FriendProfile.CountryLebel=5", "friendProfile:FriendProfile.CountryFlag=5",
			"PnlFriend.dialogButtons=7", "PnlFriend.friendListItem=@Prefabs/SceneMenu/Friend/FriendListItem" },
		// Friends: a row of the friend page's lists.
		["Prefabs/SceneMenu/Friend/FriendListItem"] = new[] { "FriendListItem" },
		// The room screen: each player's Photon object, the friend request after a battle.
		["Prefabs/SceneRoomMatch/PhotonRoomMatchObj"] = new[] { "PhotonView", "PhotonRoomMatchRPC" },
		["Prefabs/SceneRoomMatch/PnlFriendRequestDialog"] = new[] { "PnlFriendRequestDialog" },
		// The random and room match's Photon objects (PnlRoomMathing.GetPhotonObj), the room object with the RPCs of the
		// match and the battle, kept into the battle's scene (PhotonControl.GetPhotonObj) with the synchronised objects
		// placed under it.
		["Prefabs/SceneRoom/PhotonObj"] = new[] { "PhotonView", "PhotonRPC", "DontDestoryOnLoad.dontDestoryOnLoad=true" },
		["Prefabs/SceneRoom/PhotonSynchroObj"] = new[] { "PhotonView", "DontDestoryOnLoad.dontDestoryOnLoad=true" },

		// Story and debug: the live broadcast's panel (NicoNicoControl.LoadNicoPanel).
		["Prefabs/Niconico/PnlNicoNico"] = new[] { "PnlNiconico" },
		["Prefabs/Niconico/NiconicoPanelNew"] = new[] { "PnlNiconico" },
	};

	/// <summary>Prefabs whose root holds only what the table lists: a component the code looks for there before it makes
	/// it (a dialog it adds later) is not found.</summary>
	public static readonly HashSet<string> Complete = new HashSet<string>
	{
		// Cards and decks.
		"Prefabs/SceneMenu/EditDeck/EditDeck/PnlCardSelect",
		"Prefabs/SceneMenu/EditDeck/CardList/PnlCardList",
		// Battle: the cards (the code tells a hand card from a field card by asking for their components).
		"Prefabs/SceneBattle/new/CenterObj/HandCard", "Prefabs/SceneBattle/new/BottomObj/FieldCard", "Prefabs/SceneBattle/new/BottomObj/TrapCard",
	};

	// PlayerLoopRunner.PrefabBuilder. An entry names a component at the root, "child/path:Component" one on a child
	// object (made blank where the prefab has none; a path alone makes the child), "Component.field=N" an array or List
	// field of the component that holds N elements in the prefab (more than the one a placeholder's gets),
	// "Component.field=@path" a field that refers to the prefab at that Resources path, "Component.field=^" an
	// object in a parent of its own, "Component.field=true" a ticked check box, and "child@x,y" where a child object is
	// placed.
	public static void Build(string path, GameObject prefab)
	{
		if (!Table.TryGetValue(path, out string[] components)) return;
		foreach (string entry in components)
		{
			if (entry.Contains('@') && !entry.Contains('='))
			{
				string[] place = entry.Split('@'), xy = place[1].Split(',');
				Child(prefab, place[0]).transform.localPosition = new Vector3(float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture), 0f);
				continue;
			}
			GameObject target = prefab;
			string name = entry;
			int colon = name.IndexOf(':');
			if (colon >= 0 || (name.Contains('/') && !name.Contains('=')))
			{
				target = Child(prefab, colon >= 0 ? name.Substring(0, colon) : name);
				name = colon >= 0 ? name.Substring(colon + 1) : "";
			}
			int equals = name.IndexOf('=');
			int dot = equals < 0 ? -1 : name.LastIndexOf('.', equals);
			Type type = name.Length == 0 ? null : Scenes.Component(equals < 0 ? name : name.Substring(0, dot));
			if (type == null) continue;
			Component component = target.GetComponent(type) ?? target.AddComponent(type);
			if (equals < 0) continue;
			FieldInfo field = type.GetField(name.Substring(dot + 1, equals - dot - 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			string value = name.Substring(equals + 1);
			if (value.StartsWith("@")) Refer(component, field, value.Substring(1));
			else if (value == "true") field.SetValue(component, true);
			else if (value == "^") Home(component, field.GetValue(component) is GameObject go ? go.transform : (Component)field.GetValue(component));
			else Grow(component, field, int.Parse(value));
		}
		if (Complete.Contains(path)) PlayerLoopRunner.Completed(prefab);
	}

	// The prefab's object at that path of child names, each made blank where the prefab has none.
	static GameObject Child(GameObject target, string path)
	{
		foreach (string step in path.Split('/'))
		{
			Transform child = target.transform.FindChild(step);
			target = child != null ? child.gameObject : PlayerLoopRunner.Placeholder(step, target);
		}
		return target;
	}

	// An array or List field grown to length: a blank object for each more GameObject or component, the first element
	// again for each more asset (texture, material). Each object of the array gets a blank parent of its own (a badge's
	// label is in its badge), so that what the code does to an element's parent does not reach the prefab's root.
	static void Grow(Component component, FieldInfo field, int length)
	{
		var old = (System.Collections.IList)field.GetValue(component);
		Type element = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType.GetGenericArguments()[0];
		var grown = field.FieldType.IsArray ? Array.CreateInstance(element, length) : (System.Collections.IList)Activator.CreateInstance(field.FieldType);
		bool objects = element == typeof(GameObject) || typeof(Component).IsAssignableFrom(element);
		for (int i = 0; i < length; i++)
		{
			object value = i < old.Count ? old[i] : objects ? PlayerLoopRunner.Placeholder(field.Name + i, PlayerLoopRunner.Placeholder(field.Name + i + "Parent", component.gameObject)) : old[0];
			if (objects)
			{
				GameObject go = value as GameObject ?? ((Component)value).gameObject;
				Home(component, go.transform);
				value = element == typeof(GameObject) ? go : go.GetComponent(element);
			}
			if (grown is Array) grown[i] = value;
			else grown.Add(value);
		}
		field.SetValue(component, grown);
	}

	// An object of the prefab placed in a blank parent of its own (where the code shows and hides its parent).
	static void Home(Component component, Component part)
	{
		if (part.transform.parent == component.transform)
			part.transform.SetParent(PlayerLoopRunner.Placeholder(part.name + "Parent", component.gameObject).transform, false);
	}

	// A field that refers to another prefab (a template the code copies), not to an object of this one: it is pointed
	// at that prefab, and the child placeholder made for it goes.
	static void Refer(Component component, FieldInfo field, string path)
	{
		UnityEngine.Object made = (UnityEngine.Object)field.GetValue(component);
		GameObject prefab = Resources.Load<GameObject>(path);
		field.SetValue(component, field.FieldType == typeof(GameObject) ? prefab : prefab.GetComponent(field.FieldType));
		GameObject child = made as GameObject ?? (made as Component)?.gameObject;
		if (child != null && child.transform.parent == component.transform) UnityEngine.Object.DestroyImmediate(child);
	}
}
