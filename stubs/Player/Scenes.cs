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
	// AssetBundleControl under its parent). PlatformUtilObject, the bridge to the Android device's plug-in, is not
	// among them: there is no device here to answer it, and Platform answers in its place while it is absent.
	public static readonly string[] Singleton =
	{
		"Connect", "BtnManager", "CommonDialogManager", "SoundManager", "TapScreenEffectManager",
		"SessionCheck", "AssetBundleControl", "DownLoadManager", "FileCacheManager", "MainWebView", "DeviceToken",
		"ErrorSceneManager", "LocalNotify", "SocialPlatformPlugin", "AndroidInputMgr", "AndroidBackButtonMgr",
		"PnlLoading", "PnlLoadingShort",
	};

	static readonly string[] UIRoot = { "UIRoot", "UIPanel", "NGUIUtilScalableUIRoot" };

	static readonly string[] Battle = { "ConnectControl", "UIControl", "EffectControl", "CollControl", "PhotonControl" };

	// Each scene that the code loads by name (LevelNames, PageManager, LoadTransition.Load, SceneManager.LoadScene),
	// in build order, with its root controller component(s). Solo and StoryEyeCatch are loaded by name, but no
	// class of the code is their controller.
	public static readonly List<KeyValuePair<string, string[]>> Table = new List<KeyValuePair<string, string[]>>
	{
		Scene(First, "InitPlatform"),
		Scene("Login", "LoginControl"),
		Scene("Loading", "LoadingControl"),
		Scene("Menu", "MenuControl"),
		Scene("NewMenu", "MenuManager"),
		Scene("BattleMain_test", Battle),
		Scene("BattleMain", Battle),
		Scene("Room", "PnlRoomMathing"),
		Scene("RoomMatch", "PnlRoomMathing"),
		Scene("DeckSelect", "PnlDeckSelectControl"),
		Scene("Solo"),
		Scene("Story", "MainStoryControl"),
		Scene("StoryAdv", "StoryAdvControl"),
		Scene("StoryEyeCatch"),
		Scene("StoryToBeContinued", "StoryToBeContinuedControl"),
		Scene("Error", "ErrorControl"),
	};

	static KeyValuePair<string, string[]> Scene(string name, params string[] controllers)
	{
		return new KeyValuePair<string, string[]>(name, controllers);
	}

	// A component class of the build by its name; null (and said so) when it is not in the build.
	public static Type Component(string name)
	{
		Type found = Type.GetType(name + ", Game") ?? Type.GetType(name + ", Stubs");
		if (found == null)
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				try { foreach (Type t in a.GetTypes()) if (t.Name == name && typeof(Component).IsAssignableFrom(t)) found = t; }
				catch (System.Reflection.ReflectionTypeLoadException) { }
				if (found != null) break;
			}
		if (found == null) Player.Print("[scene] " + name + " is not in the build; left out");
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
		foreach (string name in Table[i].Value)
		{
			Type type = Component(name);
			if (type != null) Add(new GameObject(name), type);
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
		foreach (string name in Singleton)
		{
			Type type = Component(name);
			if (type == null) continue;
			// Built inactive at the root, so that the stand-in gives its serialized fields placeholders, then moved
			// under "Singleton" and woken there.
			var child = new GameObject(name);
			child.SetActive(false);
			Add(child, type);
			child.transform.SetParent(singleton.transform, false);
			child.SetActive(true);
		}
	}
}
