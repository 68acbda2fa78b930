// Stand-in for the Unity engine: the player loop. The host (stubs/Player) calls RunFrame once a frame;
// it runs the life cycle (Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy), coroutines,
// destroys, scene loads and time. Scenes are built by the callback the host sets in SceneBuilder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class PlayerLoopRunner
	{
		class DestroyEntry { public Object target; public float time; }

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Scripts = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<DestroyEntry> s_Destroys = new List<DestroyEntry>();
		static readonly List<Task> s_Requests = new List<Task>();
		static readonly List<Action> s_FramePolls = new List<Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
		static string s_PendingScene;
		internal static bool s_BuildingScene;

		// The player's runtime holds the code pages (DotNetZip's zip names are IBM437); .NET has them as a provider.
		static PlayerLoopRunner() { System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance); }

		// Called with a scene's name after SceneManager.LoadScene has destroyed what DontDestroyOnLoad does not keep;
		// it builds the scene's root objects (their components get placeholders for their empty serialized fields).
		public static Action<string> SceneBuilder { get; set; }
		// Scene names in build order, for SceneManager.LoadScene(int) and Scene.buildIndex.
		public static readonly List<string> SceneNames = new List<string>();
		// Called with a prefab's path (or a bundle's asset name) when its placeholder is made, so that the host adds the
		// components that the prefab holds at its root and the code does not ask for.
		public static Action<string, GameObject> PrefabBuilder { get; set; }
		// True once Application.Quit has been called.
		public static bool QuitRequested { get; internal set; }
		// True while a WWW or other web request has not finished.
		public static bool WebRequestPending
		{
			get
			{
				lock (s_Requests) { s_Requests.RemoveAll(t => t.IsCompleted); return s_Requests.Count > 0; }
			}
		}

		// Input, as the host sees it; read by Input from the next frame on.
		public static void SetKey(KeyCode key, bool pressed) { Input.SetKey(key, pressed); }
		/// <summary>The texts of the immediate-mode GUI's buttons that the last frame's OnGUI calls drew.</summary>
		public static IReadOnlyList<string> GuiButtons { get { return GUI.s_Drawn; } }
		/// <summary>A person's press of the n-th GUI button of that text: GUI.Button answers true for it in the next frame.</summary>
		public static void PressButton(string text, int n) { GUI.Press(text, n); }
		public static void SetMouseButton(int button, bool pressed) { Input.SetMouseButton(button, pressed); }
		/// <summary>A blank placeholder object in the scene, for one that the scene would hold and no placeholder does; with a
		/// parent, its child (an asset's child when the parent is an asset, as a prefab's content).</summary>
		public static GameObject Placeholder(string name, GameObject parent = null) { return (GameObject)Placeholders.Create(typeof(GameObject), name, parent != null && parent.m_IsAsset, parent?.transform); }
		/// <summary>Marks a placeholder whose own components are all there (a prefab's root the host has built): asked
		/// for another, it has none, as the prefab would.</summary>
		public static void Completed(GameObject go) { go.m_Placeholder = false; }

		// Runs one frame of deltaTime seconds (real time; game time is scaled by Time.timeScale).
		public static void RunFrame(float deltaTime)
		{
			if (s_PendingScene != null) LoadPendingScene();
			Time.frameCount++;
			Time.realtimeSinceStartup += deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			foreach (Action poll in s_FramePolls.ToArray()) poll();

			foreach (MonoBehaviour mb in s_Scripts.ToArray())
			{
				if (!mb.m_Destroyed && mb.m_Awoken && !mb.m_Started && mb.isActiveAndEnabled)
				{
					mb.m_Started = true;
					if (CallLifecycle(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, "Start");
				}
			}
			ForEachRunning("Update");
			ResumeCoroutines(false);
			ForEachRunning("LateUpdate");
			ForEachRunning("OnGUI");
			GUI.EndFrame();
			ResumeCoroutines(true);
			RunDestroys();
			s_Scripts.RemoveAll(mb => mb.m_Destroyed);
			s_Objects.RemoveAll(go => go.m_Destroyed);
		}

		static void ForEachRunning(string method)
		{
			foreach (MonoBehaviour mb in s_Scripts.ToArray())
				if (!mb.m_Destroyed && mb.m_Started && mb.isActiveAndEnabled) CallLifecycle(mb, method);
		}

		internal static void Register(GameObject go) { s_Objects.Add(go); }
		internal static void RegisterRequest(Task request) { lock (s_Requests) s_Requests.Add(request); }
		// An action run at the start of every frame (web requests use it to publish their results on the main thread).
		internal static void AddFramePoll(Action poll) { s_FramePolls.Add(poll); }
		internal static void RemoveFramePoll(Action poll) { s_FramePolls.Remove(poll); }
		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed && !go.m_IsAsset) yield return go;
		}

		// ---- components and the life cycle ----

		internal static bool CanAdd(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters && !typeof(Transform).IsAssignableFrom(type);
		}

		// Adds a component; with runLifecycle false (Instantiate's copy) it adds no required component, no placeholder and runs no Awake.
		internal static Component AddComponent(GameObject go, Type type, bool runLifecycle)
		{
			if (typeof(Transform).IsAssignableFrom(type)) return type.IsInstanceOfType(go.transform) ? go.transform : go.UseTransform(type);
			if (!CanAdd(type)) { Debug.LogError("AddComponent: cannot add " + type); return null; }
			if (runLifecycle) foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(req.m_Type) == null && CanAdd(req.m_Type)) AddComponent(go, req.m_Type, true);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour mb) s_Scripts.Add(mb);
			if (!runLifecycle) return c;
			if (go.m_Placeholder || (s_BuildingScene && go.transform.parent == null)) Placeholders.Fill(c);
			Activate(c);
			return c;
		}

		static void Activate(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				CallLifecycle(mb, "Awake");
			}
			if (mb.enabled && !mb.m_OnEnabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.m_OnEnabled = true;
				CallLifecycle(mb, "OnEnable");
			}
		}

		static void Deactivate(Component c)
		{
			if (!(c is MonoBehaviour mb) || !mb.m_OnEnabled) return;
			mb.m_OnEnabled = false;
			CallLifecycle(mb, "OnDisable");
		}

		// After SetActive or SetParent: Awake/OnEnable or OnDisable on what has become active or inactive.
		internal static void UpdateActivation(GameObject go)
		{
			if (go.m_Destroyed) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.LiveComponents())
			{
				if (active) Activate(c);
				else if (c is MonoBehaviour mb)
				{
					Deactivate(mb);
					StopCoroutines(mb, co => true);
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray()) UpdateActivation(child.gameObject);
		}

		internal static void UpdateEnabled(Behaviour b)
		{
			if (b.m_GameObject == null || !b.m_GameObject.activeInHierarchy) return;
			if (b.enabled) Activate(b); else Deactivate(b);
		}

		// A method of the script's own classes (any access, most derived first) with no parameter, or one when a value is given.
		static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			lock (s_Methods)
			{
				if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length == parameters && !m.ContainsGenericParameters) { found = m; break; }
					if (found != null) break;
				}
				s_Methods[key] = found;
				return found;
			}
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		internal static object CallLifecycle(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			return m == null ? null : Invoke(mb, m, null);
		}

		// Calls a method by name with the value, or without it when the method takes none. False when there is no such method.
		internal static bool TryCall(MonoBehaviour mb, string name, object value, out object result)
		{
			MethodInfo one = FindMethod(mb.GetType(), name, 1), none = FindMethod(mb.GetType(), name, 0);
			result = null;
			if (one != null && (value != null || none == null))
			{
				Type pt = one.GetParameters()[0].ParameterType;
				object arg = value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null);
				result = Invoke(mb, one, new[] { arg });
				return true;
			}
			if (none == null) return false;
			result = Invoke(mb, none, null);
			return true;
		}
		internal static object Call(MonoBehaviour mb, string name, object value, bool required)
		{
			if (!TryCall(mb, name, value, out object result) && required) Debug.LogError(mb.GetType().Name + " has no method " + name);
			return result;
		}

		// SendMessage on one object: every script that has the method (none on an inactive object). False when none has it.
		internal static bool Send(GameObject go, string method, object value)
		{
			bool any = false;
			if (!go.activeInHierarchy) return false;
			foreach (Component c in go.LiveComponents())
				if (c is MonoBehaviour mb) any |= TryCall(mb, method, value, out _);
			return any;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.m_Destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { m_Owner = owner, m_MethodName = methodName };
			co.m_Stack.Add(routine);
			s_Coroutines.Add(co);
			Step(co);
			// As in Unity, a coroutine that ends in its first step gives no handle.
			return co.m_Done ? null : co;
		}

		// Runs the coroutine until it waits on something that is not yet ready, or ends.
		static void Step(Coroutine co)
		{
			while (!co.m_Done)
			{
				if (co.m_Owner.m_Destroyed) { co.m_Done = true; return; }
				IEnumerator top = co.m_Stack[co.m_Stack.Count - 1];
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.m_Done = true; return; }
				if (co.m_Done) return;
				if (!moved)
				{
					co.m_Stack.RemoveAt(co.m_Stack.Count - 1);
					if (co.m_Stack.Count > 0) continue;
					co.m_Done = true;
					// What waits on this coroutine goes on at once.
					foreach (Coroutine waiter in s_Coroutines.ToArray())
						if (!waiter.m_Done && waiter.m_Waiting == co) { waiter.m_Waiting = null; Step(waiter); }
					return;
				}
				object y = top.Current;
				// A custom yield instruction is first asked in the next frame, as Unity asks keepWaiting each frame after Update.
				if (y is CustomYieldInstruction custom) { co.m_Stack.Add(custom); co.m_Waiting = null; co.m_YieldFrame = Time.frameCount; return; }
				// As in Unity, a yielded enumerator runs as a coroutine of its own that this one waits on: stopping this
				// one leaves it running.
				if (y is IEnumerator nested && (y = StartCoroutine(co.m_Owner, nested, null)) == null) continue;
				if (y is Coroutine other && other.m_Done) continue;
				co.m_Waiting = y;
				co.m_YieldFrame = Time.frameCount;
				if (y is WaitForSeconds w) co.m_ResumeTime = Time.time + w.m_Seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object y = co.m_Waiting;
			if (y is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (y is Coroutine other) return other.m_Done;
			if (y is AsyncOperation op) return op.isDone;
			if (Time.frameCount <= co.m_YieldFrame) return false;
			if (y is WaitForSeconds) return Time.time >= co.m_ResumeTime;
			return true;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Owner.m_Destroyed) co.m_Done = true;
				if (co.m_Done || !Ready(co, endOfFrame)) continue;
				co.m_Waiting = null;
				Step(co);
			}
			s_Coroutines.RemoveAll(co => co.m_Done);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine co in s_Coroutines) if (co.m_Owner == (object)owner && !co.m_Done && match(co)) co.m_Done = true;
		}

		// ---- destroying ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (obj == null) return;
			s_Destroys.Add(new DestroyEntry { target = obj, time = t > 0f ? Time.time + t : float.NegativeInfinity });
		}

		static void RunDestroys()
		{
			foreach (DestroyEntry e in s_Destroys.ToArray())
			{
				if (e.time > Time.time) continue;
				s_Destroys.Remove(e);
				DestroyNow(e.target);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null || obj.m_Destroying) return;
			obj.m_Destroying = true;
			if (obj is GameObject go)
			{
				var all = new List<GameObject>();
				Collect(go, all);
				foreach (GameObject g in all) foreach (Component c in g.LiveComponents()) Deactivate(c);
				foreach (GameObject g in all)
					foreach (Component c in g.LiveComponents())
						if (c is MonoBehaviour mb && mb.m_Awoken) CallLifecycle(mb, "OnDestroy");
				foreach (GameObject g in all)
				{
					foreach (Component c in g.m_Components) c.m_Destroyed = true;
					g.m_Destroyed = true;
				}
				Transform p = go.transform.parent;
				if (p != null) p.m_Children.Remove(go.transform);
			}
			else if (obj is Transform)
			{
				obj.m_Destroying = false;
				Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject.");
				return;
			}
			else if (obj is Component comp)
			{
				Deactivate(comp);
				if (comp is MonoBehaviour mb && mb.m_Awoken) CallLifecycle(mb, "OnDestroy");
				comp.m_Destroyed = true;
				comp.m_GameObject?.m_Components.Remove(comp);
			}
			else obj.m_Destroyed = true;
		}

		static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform c in go.transform.m_Children.ToArray()) Collect(c.gameObject, into);
		}

		// ---- scenes ----

		internal static void RequestScene(string name) { s_PendingScene = name; }

		static void LoadPendingScene()
		{
			string name = s_PendingScene;
			s_PendingScene = null;
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null && !go.m_DontDestroyOnLoad) DestroyNow(go);
			// The new scene is the active one while its objects wake; activeSceneChanged follows.
			Scene previous = SceneManager.s_Active;
			SceneManager.s_Active = new Scene(name);
			if (SceneBuilder == null) Debug.LogWarning("No scene builder: scene " + name + " is empty");
			s_BuildingScene = true;
			try { SceneBuilder?.Invoke(name); }
			catch (Exception e) { Debug.LogException(e); }
			finally { s_BuildingScene = false; }
			SceneManager.RaiseActiveSceneChanged(previous);
		}
	}
}
