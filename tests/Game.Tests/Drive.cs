using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives the Player as a person would, against the game server's stand-in, started once in this process on a free
/// port of 127.0.0.1 (UserConfig.html_base points at it). The device's files are a folder of its own.
/// </summary>
static class Drive
{
	[ModuleInitializer]
	internal static void Device()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
	}

	static int s_Port;
	static string s_Base;

	/// <summary>The stand-in's address, started on first use.</summary>
	public static string Server
	{
		get
		{
			if (s_Port == 0) {
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				s_Port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				GameServer.Log = TextWriter.Null;
				GameServer.Start(s_Port);
			}
			return "http://127.0.0.1:" + s_Port + "/";
		}
	}

	/// <summary>A device that has never run the game: no PlayerPrefs, no cache, a new device id.</summary>
	public static void NewDevice()
	{
		PlayerPrefs.DeleteAll();
		UserConfig.SetSID("");
		foreach (string name in new[] { "device-id", "cache" }) {
			string path = Path.Combine(Application.persistentDataPath, name);
			if (Directory.Exists(path)) Directory.Delete(path, true);
			else File.Delete(path);
		}
	}

	/// <summary>A player of the stand-in's that this device logs in as, past the tutorial.</summary>
	public static PlayerState ReturningPlayer(string name)
	{
		PlayerState p = GameServer.NewPlayer(Platform.GetUniqID(), name);
		p.tutorialStatus = 99;
		return p;
	}

	/// <summary>The player of the stand-in's that this device is logged in as.</summary>
	public static PlayerState Me { get { return GameServer.Players.Find(p => p.mid == UserConfig.GetMID()); } }

	/// <summary>A new user made from the title: the agreement, then the name.</summary>
	public static void NewUser(string name)
	{
		Do("wait 6", "tap LoginControl.OnClickStartButton", "tap LoginControl.OnFinishedTweenDialog",
			"tap LoginControl.OnClickCheckBox CheckBox1", "tap LoginControl.OnClickCheckBox CheckBox2",
			"tap LoginControl.OnClickAgree", "type lblUserName " + name, "tap LoginControl.OnClickOkAccountDialog");
	}

	/// <summary>A returning player of a new device, arranged as given, on my page (its first guide passed).</summary>
	public static PlayerState OnMyPage(string name, Action<PlayerState> arrange = null)
	{
		NewDevice();
		PlayerState p = ReturningPlayer(name);
		arrange?.Invoke(p);
		ToMyPage();
		return p;
	}

	/// <summary>Starts the game and goes from the title to my page (its first guide passed).</summary>
	public static void ToMyPage()
	{
		Start();
		Do("wait 6", "tap LoginControl.OnClickStartButton");
		Xunit.Assert.Equal("NewMenu", Until("NewMenu"));
		Do("wait 3", "tap PnlMyPageTutorial.OnClickNext");
	}

	/// <summary>Starts the game and runs it up to the title.</summary>
	public static void Start()
	{
		s_Base = s_Base ?? UserConfig.html_base;
		UserConfig.html_base = Server;
		Relay();
		Player.Boot();
	}

	/// <summary>Points the Photon stand-in at the stand-in's relay, as the proxy setting does a device's.</summary>
	public static void Relay()
	{
		PhotonNetwork.PhotonServerSettings.ServerAddress = Server;
	}

	/// <summary>The Player's commands, each a person's second after the one before.</summary>
	public static void Do(params string[] commands)
	{
		foreach (string command in commands) {
			Player.Run(Player.Pace);
			Player.Execute(command);
		}
	}

	/// <summary>Runs game time until the scene is the one named, or a minute has passed.</summary>
	public static string Until(string scene)
	{
		for (int i = 0; i < 60 * 60 && SceneManager.GetActiveScene().name != scene; i++) Player.Frame();
		return SceneManager.GetActiveScene().name;
	}

	/// <summary>Runs game time until the condition holds, or two minutes have passed.</summary>
	public static bool Until(Func<bool> done)
	{
		for (int i = 0; i < 60 * 120 && !done(); i++) Player.Frame();
		return done();
	}

	/// <summary>On the battle settings in practice mode: the starter deck, then the computer's country.</summary>
	public static void Practice(int country)
	{
		Do("tap BtnPlayerDeck.OnClickPlayerDeck", "wait 2", "tap WgtPracticeCountrySelect.OnFinishedTweenUI",
			"tap WgtPracticeCountrySelect.OnClickCountry BtnCountry_id_" + country);
	}

	/// <summary>Matched with the computer: the battle opens with the first hand, which the redraw keeps.</summary>
	public static void Match()
	{
		Do("tap WgtPracticeCountrySelect.OnClickGotoMatching");
		Xunit.Assert.Equal("BattleMain_test", Until("BattleMain_test"));
		Xunit.Assert.True(Until(() => GameObject.Find("PnlMulligun(Clone)") != null && Me.battle.sides[0].hand.Count == GameServer.FirstHand));
		Do("wait 20", "tap PnlMulligun.OnClick_OK");
	}

	public static string Label(string name)
	{
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<UILabel>().text;
	}

	/// <summary>Ends the game once what it started is done (requests, downloads, a scene change), through the Player's quit
	/// (Photon leaves its room): no scene object keeps running, and no lock is left held, for the next test.</summary>
	public static void Quit()
	{
		for (int i = 0; i < 60 * 60 && (i < 60 || MutexTool.IsAnyLock() || LoadTransition.IsLoadTransition); i++) Player.Frame();
		Player.Quit();
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
			if (go.transform.parent == null) UnityEngine.Object.Destroy(go);
		PlayerLoopRunner.RunFrame(Player.Step);
		// What the quit game leaves in the process (a lock of an object now gone, a scene change cut off) goes with it, as
		// it would with the process.
		foreach (MutexTool.Type t in Enum.GetValues(typeof(MutexTool.Type)))
			while (t != MutexTool.Type.MAX && MutexTool.IsLock(t)) MutexTool.Release(t);
		typeof(LoadTransition).GetField("isLoadTransition", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
		// Photon's callbacks still due (its OnDisconnectedFromPhoton of the quit) go with it too.
		object due = typeof(PhotonNetwork).GetField("queue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		due.GetType().GetMethod("Clear").Invoke(due, null);
		UserConfig.html_base = s_Base;
	}
}

/// <summary>
/// Another device: the Player (Player.dll beside the tests) in a process of its own, with its own files, reaching the
/// stand-in through the proxy setting, as a returning player of the stand-in's, past the tutorial, on the title; fed
/// the Player's commands on its standard input, its lines read back.
/// </summary>
sealed class Device : IDisposable
{
	readonly System.Diagnostics.Process m_Process;
	readonly System.Collections.Concurrent.BlockingCollection<string> m_Lines = new System.Collections.Concurrent.BlockingCollection<string>();

	public readonly PlayerState Me;

	public Device(string name)
	{
		string files = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + "-" + name);
		if (Directory.Exists(files)) Directory.Delete(files, true);
		Directory.CreateDirectory(files);
		File.WriteAllText(Path.Combine(files, "device-id"), Guid.NewGuid().ToString("N"));
		Me = GameServer.NewPlayer(File.ReadAllText(Path.Combine(files, "device-id")), name);
		Me.tutorialStatus = 99;
		var start = new System.Diagnostics.ProcessStartInfo("dotnet", "Player.dll") {
			WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
		};
		start.Environment["http_proxy"] = Drive.Server;
		start.Environment["UNITY_PERSISTENT_DATA_PATH"] = files;
		m_Process = System.Diagnostics.Process.Start(start);
		m_Process.OutputDataReceived += (o, e) => { if (e.Data != null) m_Lines.Add(e.Data); };
		m_Process.ErrorDataReceived += (o, e) => { };
		m_Process.BeginOutputReadLine();
		m_Process.BeginErrorReadLine();
	}

	/// <summary>Carries out the commands (each a person's second after the one before), and gives the lines printed.</summary>
	public string[] Do(params string[] commands)
	{
		foreach (string command in commands) m_Process.StandardInput.WriteLine(command);
		// The Player prints each command as it starts it: the one after the last marks the end.
		m_Process.StandardInput.WriteLine("wait 0");
		m_Process.StandardInput.Flush();
		var lines = new System.Collections.Generic.List<string>();
		for (string line; m_Lines.TryTake(out line, TimeSpan.FromMinutes(1)) && line != "> wait 0";) lines.Add(line);
		return lines.ToArray();
	}

	/// <summary>Both devices' game time, a second each in turn (after the acting device's command, while not done), until
	/// the condition holds, or a minute of turns has passed (or the turns given).</summary>
	public bool Both(Func<bool> done, Action act = null, int turns = 30)
	{
		for (int i = 0; i < turns && !done(); i++) {
			act?.Invoke();
			Drive.Do("wait 1");
			Do("wait 1");
		}
		return done();
	}

	/// <summary>The text of the label of that name that the last show printed.</summary>
	public static string Label(string[] lines, string name)
	{
		string label = Array.FindLast(lines, l => l.StartsWith("label " + name + ": "));
		return label == null ? null : label.Substring(("label " + name + ": ").Length);
	}

	bool m_Quit;

	/// <summary>The Player quits (once, though disposed again).</summary>
	public void Dispose()
	{
		if (m_Quit) return;
		m_Quit = true;
		m_Process.StandardInput.WriteLine("quit");
		m_Process.StandardInput.Close();
		if (!m_Process.WaitForExit(10000)) m_Process.Kill();
		m_Process.Dispose();
	}
}
