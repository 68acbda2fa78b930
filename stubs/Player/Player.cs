// Stand-in for the Unity player: a console program that does the player's part and nothing of the game's. It
// builds the first scene (Scenes), runs frames on the Unity stand-in's PlayerLoopRunner, a fixed step of game time
// each, as fast as the machine goes (waiting while a web request is pending), and reads a person's commands from
// standard input or a file:
//   tap Component.Method [arg]   calls that public handler of the active component, as the scene's button would
//                                (several arguments for a handler of several parameters, a plain class as JSON;
//                                its optional parameters left to their defaults; a handler without a parameter,
//                                given a name, as the click of that object: its own handler when it holds the
//                                component, an item of a list, else with UIButton.current its button)
//   tap NAME                     clicks the active object of that name the NGUI way (UICamera.Click)
//   press TEXT                   presses the immediate-mode GUI's button of that text (OnGUI's GUI.Button)
//   type NAME TEXT               fills the input field (UIInput) of that object
//   drag NAME TARGET             presses that object, drags it up onto TARGET and lets go there, as a touch would: NGUI's
//                                OnPress and OnDrag to the object, and the enter and exit of the touch's collider (the
//                                battle's pointer, CollControl's tracker) with each object it passes over
//                                (with no battle pointer, NGUI's drag with mouse button 0 held: OnDragStart, OnDrag's
//                                moves, OnDragEnd)
//   wait SECONDS                 runs that much game time more
//   show                         prints the active scene, its active objects, the text of its visible labels and the GUI's
//                                buttons
//   quit                         (or the end of the input) gives the scenes' objects OnApplicationQuit and ends
// A NAME (or TEXT) may end in #N: the N-th active object (or button) of that name (from 1), in the order show lists them.
// Each command is carried out after one second of game time since the one before (a person's pace). It prints
// each scene change and each web request (not the Photon stand-in's requests to its relay); the game's errors and
// exceptions always, its other log with --log.
// The Unity stand-in's Debug writes to the console: plain lines to standard output, "[Error]" and the like to
// standard error; the Player keeps standard output for its own lines and passes the game's on with --log only.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using DiagnosticListener = System.Diagnostics.DiagnosticListener;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Debug = UnityEngine.Debug;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Player
{
	public const float Step = 1f / 60f;
	public const float Pace = 1f;

	static readonly ConcurrentQueue<string> s_Web = new ConcurrentQueue<string>();
	static readonly TextWriter s_Out = Console.Out;
	static bool s_Booted;

	/// <summary>Exceptions that the game's code threw (and the engine logged) since the start.</summary>
	public static int Exceptions;

	public static int Main(string[] args)
	{
		bool log = Array.IndexOf(args, "--log") >= 0;
		string file = Array.Find(args, a => !a.StartsWith("--"));
		TextReader input = file != null ? File.OpenText(file) : Console.In;
		Boot(log);
		string line;
		while ((line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Run(Pace);
			Print("> " + line);
			if (!Execute(line) || PlayerLoopRunner.QuitRequested) break;
		}
		Flush();
		Quit();
		if (PlayerLoopRunner.QuitRequested) Print("[quit] the game quit (Application.Quit)");
		return 0;
	}

	/// <summary>Builds the first scene and runs frames until it has loaded the next one (Login).</summary>
	public static void Boot(bool log = false)
	{
		if (!s_Booted)
		{
			s_Booted = true;
			Console.SetOut(log ? s_Out : TextWriter.Null);
			Console.SetError(new GameErrors(Console.Error, log));
			DiagnosticListener.AllListeners.Subscribe(new Listeners());
			PlayerLoopRunner.SceneBuilder = Scenes.Build;
			PlayerLoopRunner.PrefabBuilder = Prefabs.Build;
			foreach (KeyValuePair<string, string[]> scene in Scenes.Table) PlayerLoopRunner.SceneNames.Add(scene.Key);
		}
		SceneManager.LoadScene(Scenes.First);
		for (int i = 0; i < 60 * 60 && (i == 0 || SceneManager.GetActiveScene().name == Scenes.First); i++) Frame();
	}

	/// <summary>One frame of game time; waits first while a web request is pending.</summary>
	public static void Frame()
	{
		while (PlayerLoopRunner.WebRequestPending) Thread.Sleep(1);
		Flush();
		PlayerLoopRunner.RunFrame(Step);
		// The game turns its log off (UserConfig); the player still shows its errors and exceptions.
		Debug.logger.logEnabled = true;
		Flush();
	}

	/// <summary>The game quits: the scenes' active objects (those kept across scenes too) get OnApplicationQuit, as the
	/// engine gives them.</summary>
	public static void Quit()
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>()) go.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
	}

	public static void Run(float seconds)
	{
		for (float t = 0; t < seconds - Step / 2 && !PlayerLoopRunner.QuitRequested; t += Step) Frame();
	}

	static void Flush()
	{
		while (s_Web.TryDequeue(out string line)) Print(line);
	}

	public static void Print(string line)
	{
		s_Out.WriteLine(line);
		s_Out.Flush();
	}

	/// <summary>Carries out one command; false for quit.</summary>
	public static bool Execute(string line)
	{
		string[] words = line.Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
		string verb = words[0], name = words.Length > 1 ? words[1] : null, rest = words.Length > 2 ? words[2] : null;
		switch (verb)
		{
		case "quit":
			return false;
		case "show":
			Show();
			break;
		case "wait":
			if (name != null && float.TryParse(name, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds)) Run(seconds);
			else Print("wait SECONDS");
			break;
		case "tap" when name != null && name.Contains("."):
			Tap(name.Substring(0, name.IndexOf('.')), name.Substring(name.IndexOf('.') + 1), rest);
			break;
		case "tap" when name != null:
			GameObject target = Find(name);
			if (target == null) Print("no active object " + name);
			else UICamera.Click(target);
			break;
		case "type" when name != null:
			GameObject field = Find(name);
			// A slider (the option dialog's volumes) takes the number typed.
			UISlider[] slider = field == null ? new UISlider[0] : field.GetComponents<UISlider>();
			UIInput uiInput = field == null || slider.Length > 0 ? null : field.GetComponent<UIInput>() ?? field.GetComponentInChildren<UIInput>();
			if (slider.Length > 0 && float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v)) slider[0].value = v;
			else if (uiInput == null) Print("no active input " + name);
			else uiInput.value = rest ?? "";
			break;
		case "press" when name != null:
			string text = Nth(line.Substring(verb.Length).Trim(), out int nth);
			if (!PlayerLoopRunner.GuiButtons.Contains(text)) Print("no button " + text);
			else PlayerLoopRunner.PressButton(text, nth);
			break;
		case "drag" when rest != null:
			Drag(Find(name), Find(rest));
			break;
		default:
			Print("commands: tap Component.Method [arg] | tap NAME | press TEXT | type NAME TEXT | drag NAME TARGET | wait SECONDS | show | quit");
			break;
		}
		return true;
	}

	// A NAME#N's name and N (1 when it names no N).
	static string Nth(string name, out int n)
	{
		int mark = name.LastIndexOf('#');
		if (mark > 0 && int.TryParse(name.Substring(mark + 1), out n)) return name.Substring(0, mark);
		n = 1;
		return name;
	}

	// An active object by its name, or by NAME#N the N-th of that name.
	static GameObject Find(string name)
	{
		string bare = Nth(name, out int n);
		if (bare == name) return GameObject.Find(name);
		var all = new List<GameObject>();
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
			if (go.transform.parent == null) Collect(go.transform, bare, all);
		return n >= 1 && n <= all.Count ? all[n - 1] : null;
	}

	static void Collect(Transform t, string name, List<GameObject> found)
	{
		if (!t.gameObject.activeSelf) return;
		if (t.name == name) found.Add(t.gameObject);
		foreach (Transform child in t) Collect(child, name, found);
	}

	// A finger's drag: it touches the object (the pointer's collider enters it), presses it, moves up out of it onto
	// the target (exit, enter) and lifts there; the pointer, sent away, then leaves the target. Frames between the steps.
	static void Drag(GameObject from, GameObject to)
	{
		if (from == null || to == null) { Print("no active object to drag from or onto"); return; }
		Collider touch = CollControl.self == null ? null : CollControl.self.GetCollBase().GetComponent<BoxCollider>();
		if (touch == null) { DragUI(from, to); return; }
		from.SendMessage("OnTriggerEnter", touch, SendMessageOptions.DontRequireReceiver);
		from.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		Run(Step * 2);
		from.SendMessage("OnDrag", new Vector2(0, 10), SendMessageOptions.DontRequireReceiver);
		from.SendMessage("OnTriggerExit", touch, SendMessageOptions.DontRequireReceiver);
		Run(Step * 2);
		to.SendMessage("OnTriggerEnter", touch, SendMessageOptions.DontRequireReceiver);
		Run(Step * 2);
		from.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		Run(Step * 2);
		to.SendMessage("OnTriggerExit", touch, SendMessageOptions.DontRequireReceiver);
	}

	// NGUI's drag, where there is no battle pointer: the finger (mouse button 0) presses the object, starts the drag,
	// moves onto the target in two moves (OnDrag's move in the object's parent's space, which its UIDragDropItem follows),
	// ends the drag there and lifts. Frames between the steps.
	static void DragUI(GameObject from, GameObject to)
	{
		PlayerLoopRunner.SetMouseButton(0, true);
		from.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		Run(Step * 2);
		from.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
		Run(Step * 2);
		for (int moves = 2; moves > 0 && from != null && to != null; moves--)
		{
			Transform parent = from.transform.parent;
			Vector3 onto = parent == null ? to.transform.position : parent.InverseTransformPoint(to.transform.position);
			Vector3 move = (onto - from.transform.localPosition) / moves;
			from.SendMessage("OnDrag", new Vector2(move.x, move.y), SendMessageOptions.DontRequireReceiver);
			Run(Step * 2);
		}
		if (from != null)
		{
			from.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
			from.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		}
		PlayerLoopRunner.SetMouseButton(0, false);
		Run(Step * 2);
	}

	// Calls the public handler of the first active and enabled component of that class, with the argument turned
	// into the handler's parameter (a GameObject or component by the name of its object); a handler of several
	// parameters takes as many words, one each.
	static void Tap(string component, string method, string arg)
	{
		Type type = Scenes.Component(component);
		if (type == null) return;
		Behaviour target = Active(type);
		if (target == null) { Print("no active " + component); return; }
		string[] args = arg == null ? new string[0] : new[] { arg };
		MethodInfo m = Handler(type, method, args.Length);
		// A handler without a parameter, given a name: the click of that object, its own component's handler when it
		// holds one (an item of a list), else the active one's with the object as the button clicked (UIButton.current)
		// or the trigger that calls it (UIEventTrigger.current).
		UIButton button = null;
		UIEventTrigger trigger = null;
		if (m == null && arg != null && (m = Handler(type, method, 0)) != null)
		{
			var named = (GameObject)Value(typeof(GameObject), arg);
			Component own = Array.Find(named.GetComponents<Component>(), c => type.IsInstanceOfType(c));
			if (own is Behaviour item) target = item;
			else { button = named.GetComponent<UIButton>(); trigger = named.GetComponent<UIEventTrigger>(); }
			args = new string[0];
		}
		if (m == null && arg != null) m = Handler(type, method, (args = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Length);
		if (m == null) { Print(component + " has no public " + method + (arg == null ? "()" : "(arg)")); return; }
		// The parameters past those given keep their defaults, as the scene's button leaves them.
		object[] values = Array.ConvertAll(m.GetParameters(), p => p.Position < args.Length ? Value(p.ParameterType, args[p.Position]) : p.DefaultValue);
		UIButton.current = button;
		UIEventTrigger.current = trigger;
		try { m.Invoke(target, values); }
		catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
		finally { UIButton.current = null; UIEventTrigger.current = null; }
	}

	// A public handler that takes count arguments, its optional parameters past them left out.
	static MethodInfo Handler(Type type, string method, int count)
	{
		return Array.Find(type.GetMethods(BindingFlags.Instance | BindingFlags.Public),
			x => x.Name == method && x.GetParameters().Length >= count && x.GetParameters().Count(p => !p.IsOptional) <= count);
	}

	static object Value(Type pt, string arg)
	{
		// An object that the scene would hold and the placeholders don't is made as a blank one of that name.
		GameObject named = typeof(UnityEngine.Object).IsAssignableFrom(pt) ? Find(arg) ?? PlayerLoopRunner.Placeholder(arg) : null;
		if (pt == typeof(GameObject)) return named;
		if (typeof(Component).IsAssignableFrom(pt)) return named == null ? null : named.GetComponent(pt);
		if (pt.IsEnum) return Enum.Parse(pt, arg);
		// A plain class, the data that a list's row holds, is written as the JSON of its fields.
		if (pt.IsClass && pt != typeof(string)) return System.Text.Json.JsonSerializer.Deserialize(arg, pt, new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
		return Convert.ChangeType(arg, pt, System.Globalization.CultureInfo.InvariantCulture);
	}

	// The active scene's objects, as their roots show them (the Singleton, kept across scenes, in one line).
	/// <summary>The first active and enabled component of the class in the scenes.</summary>
	public static Behaviour Active(Type type)
	{
		MethodInfo find = typeof(UnityEngine.Object).GetMethod("FindObjectsOfType").MakeGenericMethod(type);
		foreach (UnityEngine.Object o in (UnityEngine.Object[])find.Invoke(null, null))
			if (o is Behaviour b && b.isActiveAndEnabled) return b;
		return null;
	}

	static void Show()
	{
		Print("scene " + SceneManager.GetActiveScene().name);
		var labels = new List<string>();
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
			if (go.transform.parent == null)
			{
				if (go.name == "Singleton") Print("  Singleton (kept across scenes)");
				else ShowObject(go.transform, "  ", labels);
			}
		foreach (string label in labels) Print(label);
		foreach (string button in PlayerLoopRunner.GuiButtons) Print("button " + button);
	}

	static void ShowObject(Transform t, string indent, List<string> labels)
	{
		Print(indent + t.name);
		foreach (UILabel label in t.GetComponents<UILabel>())
			if (label.enabled && !string.IsNullOrEmpty(label.text)) labels.Add("label " + t.name + ": " + label.text.Replace("\n", "\\n"));
		foreach (UISlider s in t.GetComponents<UISlider>())
			if (s.enabled) labels.Add("slider " + t.name + ": " + s.value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		foreach (Transform child in t)
			if (child.gameObject.activeSelf) ShowObject(child, indent + "  ", labels);
	}

	// The game's standard error: counts its exceptions; passes its warnings on with --log only.
	class GameErrors : TextWriter
	{
		readonly TextWriter m_Inner;
		readonly bool m_Warnings;
		public GameErrors(TextWriter inner, bool warnings) { m_Inner = inner; m_Warnings = warnings; }
		public override System.Text.Encoding Encoding { get { return m_Inner.Encoding; } }
		public override void Write(char value) { m_Inner.Write(value); }
		public override void WriteLine(string value)
		{
			if (value != null && value.StartsWith("[Exception]")) Exceptions++;
			if (m_Warnings || value == null || !value.StartsWith("[Warning]")) m_Inner.WriteLine(value);
		}
	}

	// Prints each web request (the Unity stand-in's WWW goes through HttpClient) and its
	// outcome, in the order they come, between frames.
	class Listeners : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
	{
		public void OnNext(DiagnosticListener listener)
		{
			if (listener.Name == "HttpHandlerDiagnosticListener") listener.Subscribe(this);
		}

		public void OnNext(KeyValuePair<string, object> e)
		{
			object Get(string property) { return e.Value?.GetType().GetProperty(property)?.GetValue(e.Value); }
			var request = Get("Request") as System.Net.Http.HttpRequestMessage;
			// The Photon stand-in's requests to its relay (a poll each frame) are not the game's.
			if ((request ?? (Get("Response") as System.Net.Http.HttpResponseMessage)?.RequestMessage)?.RequestUri?.AbsolutePath.StartsWith("/relay/") == true) return;
			string what = "[web] " + request?.Method + " " + request?.RequestUri;
			if (e.Key == "System.Net.Http.Request") s_Web.Enqueue(what);
			else if (e.Key == "System.Net.Http.Exception" && Get("Exception") is Exception ex) s_Web.Enqueue(what + " -> failed: " + ex.Message);
			else if (e.Key == "System.Net.Http.Response" && Get("Response") is System.Net.Http.HttpResponseMessage response)
				s_Web.Enqueue("[web] " + response.RequestMessage?.Method + " " + response.RequestMessage?.RequestUri + " -> " + (int)response.StatusCode + " " + response.ReasonPhrase);
		}

		public void OnCompleted() { }
		public void OnError(Exception error) { }
	}
}
