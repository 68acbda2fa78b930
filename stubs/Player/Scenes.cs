// Stand-in for the Unity player's scenes: the scenes themselves are not in the repository, so the Player
// builds each one from this table. The first scene holds the "Singleton" object, kept across scenes, with the
// app-wide components that the code finds on or under it, and an object with InitPlatform, which then loads
// "Login". Every other scene holds the root controller component(s) that the table names for it; the rest comes
// from the project's code and the Unity stand-in's placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	public const string First = "Init";

	// The app-wide components under "Singleton", as the code's GameObject.Find("Singleton").GetComponentInChildren
	// calls and the components' own comments show; one child object each (DownLoadManager looks for
	// AssetBundleControl under its parent), "A+B" one object with both (AssetBundleControl takes its
	// AssetBundleCache from its own object). PlatformUtilObject, the bridge to the Android device's plug-in, is not
	// among them: there is no device here to answer it, and Platform answers in its place while it is absent.
	public static readonly string[] Singleton =
	{
		"Connect", "BtnManager", "CommonDialogManager", "SoundManager", "TapScreenEffectManager",
		"SessionCheck", "AssetBundleControl+AssetBundleCache", "DownLoadManager", "FileCacheManager", "MainWebView", "DeviceToken",
		"ErrorSceneManager", "LocalNotify", "SocialPlatformPlugin", "AndroidInputMgr", "AndroidBackButtonMgr",
		"PnlLoading", "PnlLoadingShort", "NicoNicoControl",
	};

	static readonly string[] UIRoot = { "UIRoot", "UIPanel", "NGUIUtilScalableUIRoot" };

	static readonly string[] Battle = { "ConnectControl", "UIControl", "EffectControl", "CollControl", "PhotonControl", "DebugControl" };

	// Each scene that the code loads by name (LevelNames, PageManager, LoadTransition.Load, SceneManager.LoadScene),
	// in build order, with its root controller component(s). StoryEyeCatch is loaded by name, but no class of the
	// code is its controller.
	public static readonly List<KeyValuePair<string, string[]>> Table = new List<KeyValuePair<string, string[]>>
	{
		Scene(First, "InitPlatform"),
		Scene("Login", "LoginControl", "DebugTutorial", "DebugServerSwitcher"),
		Scene("Loading", "LoadingControl"),
		Scene("Menu", "MenuControl", "PnlDebug"),
		Scene("NewMenu", "MenuManager", "PnlDebug"),
		Scene("BattleMain_test", Battle),
		Scene("BattleMain", Battle),
		Scene("Room", "PnlRoomMathing"),
		Scene("RoomMatch", "PnlRoomMatchControl"),
		Scene("DeckSelect", "PnlDeckSelectControl"),
		Scene("Solo", "SoloTopControl"),
		Scene("Story", "MainStoryControl", "StoryBtnCreator"),
		Scene("StoryAdv", "StoryAdvControl", "UtageResieveMessage", "AdvEngine", "HeaderButtonControl"),
		Scene("StoryEyeCatch"),
		Scene("StoryToBeContinued", "StoryToBeContinuedControl"),
		Scene("Error", "ErrorControl"),
	};

	// What a scene's objects hold from the start and the code reads before it sets it, which a blank placeholder
	// doesn't: the Loading scene's bar starts empty (LoadingControl grows it to the share downloaded); the battle's
	// center panel shows each side's hp and memory as numbers ("0", "0/0"), which PnlCenterUI reads back, the slots of
	// the hands, the discards, the fields and the traps start empty (the code makes a card in each as it comes), and
	// the fields and the players' cores hold their components, the player's field and the two cores being touch targets
	// of their kinds (CollBase types).
	static readonly Dictionary<string, Action> Initial = new Dictionary<string, Action>
	{
		["Loading"] = () => GameObject.Find("sprLoadingBar").transform.localScale = new Vector3(0, 1, 1),
		// The new menu's header is the object "CommonMenu" (CommonMenuController.FindCommonMenuController finds it).
		// PnlDebug finds the object "Controller", which holds no MenuControl here.
		["NewMenu"] = () =>
		{
			GameObject.Find("CommonMenuController").name = "CommonMenu";
			PlayerLoopRunner.Placeholder("Controller");
			DebugPanel();
		},
		// The Menu scene's controller is the object "Controller" (PnlDebug finds it).
		["Menu"] = () =>
		{
			GameObject.Find("MenuControl").name = "Controller";
			DebugPanel();
		},
		// The story engine's scene: the standing pictures' anchors, Left, Right and Center (StoryAdvControl.Anchor).
		["StoryAdv"] = () =>
		{
			StoryAdvControl adv = UnityEngine.Object.FindObjectOfType<StoryAdvControl>();
			var anchors = (List<Transform>)Field(adv, "anchorTransformList").GetValue(adv);
			foreach (string name in new[] { "Left", "Right", "Center" }) anchors.Add(PlayerLoopRunner.Placeholder(name, adv.gameObject).transform);
		},
		// The room screen's message dialog: in its window, closed at first, its buttons of set messages, each on its label
		// (PnlMessageDialog.OnClickMessage).
		["RoomMatch"] = () =>
		{
			PnlMessageDialog dialog = UnityEngine.Object.FindObjectOfType<PnlMessageDialog>();
			var window = (Component)Field(dialog, "tweenDialog").GetValue(dialog);
			string[] messages = { "よろしくお願いします", "準備OKです", "少し待ってください" };
			for (int i = 0; i < messages.Length; i++)
				PlayerLoopRunner.Placeholder("Label", PlayerLoopRunner.Placeholder("BtnMessage" + (i + 1), window.gameObject)).AddComponent<UILabel>().text = messages[i];
			window.gameObject.SetActive(false);
		},
		["BattleMain_test"] = BattleStart,
		["BattleMain"] = BattleStart,
	};

	static void BattleStart()
	{
		UIControl ui = UnityEngine.Object.FindObjectOfType<UIControl>();
		PnlCenterUI center = ui.GetPnlCenterUI();
		PnlBottomUI bottom = ui.GetPnlBottomUI();
		Empty(center, "userHand", "enemyHand", "dustCard");
		Empty(bottom, "userField", "enemyField", "UserTrap", "EnemyTrap");
		Hold(bottom, "userFieldBase", 0, typeof(UserField), typeof(CollBase), typeof(BoxCollider)).SetCollType(CollControl.COLLTYPE.FILELD_PLAYER);
		Hold(bottom, "wgtField", 1, typeof(UserField), typeof(CollBase), typeof(BoxCollider));
		Hold(bottom, "wgtUserCore", 0, typeof(UserCore), typeof(CollBase), typeof(BoxCollider)).SetCollType(CollControl.COLLTYPE.USER_PLAYER);
		Hold(bottom, "wgtUserCore", 1, typeof(UserCore), typeof(CollBase), typeof(BoxCollider)).SetCollType(CollControl.COLLTYPE.USER_ENEMY);
		foreach (string side in new[] { "0", "1" })
		{
			GameObject.Find("lblHp" + side).GetComponent<UILabel>().text = "0";
			GameObject.Find("lblMemory" + side).GetComponent<UILabel>().text = "0/0";
		}
	}

	// A touch target of the panel (its field, or its element i) as the scene holds it: an object with its components, not
	// a blank placeholder, which would take any component the code probes it for. Its CollBase.
	static CollBase Hold(Component panel, string name, int i, params Type[] components)
	{
		System.Reflection.FieldInfo f = Field(panel, name);
		var array = f.GetValue(panel) as GameObject[];
		GameObject placeholder = array != null ? array[i] : (GameObject)f.GetValue(panel);
		var held = new GameObject(placeholder.name);
		foreach (Type t in components) held.AddComponent(t);
		held.transform.SetParent(placeholder.transform.parent, false);
		if (array != null) array[i] = held;
		else f.SetValue(panel, held);
		UnityEngine.Object.DestroyImmediate(placeholder);
		return held.GetComponent<CollBase>();
	}

	static void Empty(Component panel, params string[] slots)
	{
		foreach (string name in slots)
		{
			var slot = (GameObject[])Field(panel, name).GetValue(panel);
			foreach (GameObject placeholder in slot) UnityEngine.Object.DestroyImmediate(placeholder);
			Array.Clear(slot, 0, slot.Length);
		}
	}

	// A private serialized field of the scene's component (what the scene sets in it).
	static System.Reflection.FieldInfo Field(Component c, string name)
	{
		return c.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
	}

	// The debug panel's button template runs the panel's click handler.
	static void DebugPanel()
	{
		PnlDebug debug = UnityEngine.Object.FindObjectOfType<PnlDebug>();
		GameObject.Find("btnBase").AddComponent<UIButton>().onClick.Add(new EventDelegate(debug.OnClick_Debug));
	}

	static KeyValuePair<string, string[]> Scene(string name, params string[] controllers)
	{
		return new KeyValuePair<string, string[]>(name, controllers);
	}

	// A component class of the build by its name; null (and said so) when the build has none of that name.
	public static Type Component(string name)
	{
		Type found = Type.GetType(name + ", Game") ?? Type.GetType(name + ", Stubs");
		if (found != null && !typeof(Component).IsAssignableFrom(found)) found = null;
		if (found == null)
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				try { foreach (Type t in a.GetTypes()) if (t.Name == name && typeof(Component).IsAssignableFrom(t)) found = t; }
				catch (System.Reflection.ReflectionTypeLoadException) { }
				if (found != null) break;
			}
		if (found == null) Player.Print("no component " + name + " in the build; left out");
		return found;
	}

	// PlayerLoopRunner.SceneBuilder: builds the scene's root objects.
	public static void Build(string scene)
	{
		Player.Print("[scene] " + scene);
		int i = Table.FindIndex(e => e.Key == scene);
		if (i < 0) { Player.Print("[scene] " + scene + " is not in the Player's table; it is empty"); return; }
		if (scene == First) BuildSingleton();
		// Every later scene is an NGUI scene: its "UI Root" (the code finds it by name and through UIRoot.list).
		else
		{
			var uiRoot = new GameObject("UI Root");
			foreach (string name in UIRoot)
			{
				Type type = Component(name);
				if (type != null) Add(uiRoot, type);
			}
		}
		// The controllers are built inactive, so that a field of one that the scene points at another (DebugTutorial's
		// loginControl) is pointed at it in place of its placeholder before any of them wakes.
		var roots = new List<GameObject>();
		foreach (string name in Table[i].Value)
		{
			Type type = Component(name);
			if (type == null) continue;
			var go = new GameObject(name);
			go.SetActive(false);
			Add(go, type);
			roots.Add(go);
		}
		foreach (GameObject go in roots) Link(go, roots);
		foreach (GameObject go in roots) go.SetActive(true);
		if (Initial.TryGetValue(scene, out Action initial)) initial();
	}

	static void Link(GameObject go, List<GameObject> roots)
	{
		foreach (Component c in go.GetComponents<Component>())
			for (Type t = c.GetType(); t != null && t.Assembly == c.GetType().Assembly; t = t.BaseType)
				foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					if (!(f.GetValue(c) is Component placeholder) || roots.Contains(placeholder.gameObject)) continue;
					GameObject other = roots.Find(r => r != go && r.GetComponent(f.FieldType) != null && r.name == f.FieldType.Name);
					if (other == null) continue;
					f.SetValue(c, other.GetComponent(f.FieldType));
					// At once, so that the placeholder's own copy of the controller never starts.
					UnityEngine.Object.DestroyImmediate(placeholder.gameObject);
				}
	}

	// One component failing as it is set up leaves the rest of the scene standing, as in the player.
	static void Add(GameObject go, Type type)
	{
		try { go.AddComponent(type); }
		catch (Exception e) { Debug.LogException(e); }
	}

	static void BuildSingleton()
	{
		var singleton = new GameObject("Singleton");
		UnityEngine.Object.DontDestroyOnLoad(singleton);
		foreach (string entry in Singleton)
		{
			string[] names = entry.Split('+');
			// Built inactive at the root, so that the stand-in gives its serialized fields placeholders, then moved
			// under "Singleton" and woken there.
			var child = new GameObject(names[0]);
			child.SetActive(false);
			foreach (string name in names)
			{
				Type type = Component(name);
				if (type != null) Add(child, type);
			}
			child.transform.SetParent(singleton.transform, false);
			child.SetActive(true);
		}
		// A field of one that the Singleton points at another of its own (CommonDialogManager's btnManager, the app's lock).
		var children = new List<GameObject>();
		foreach (Transform t in singleton.transform) children.Add(t.gameObject);
		foreach (GameObject go in children) Link(go, children);
	}
}
