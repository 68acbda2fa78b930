// Stand-in for the Unity engine: GameObject, the holder of components in the scene's hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroyOnLoad;
		// An asset (a loaded prefab): outside the scene, never active in the hierarchy, no life cycle.
		internal bool m_IsAsset;
		// A blank placeholder for missing content: GetComponent adds what is asked for.
		internal bool m_Placeholder;
		Transform m_Transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components) : this(name, false, false)
		{
			PlayerLoopRunner.Register(this);
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool asset, bool placeholder)
		{
			this.name = name;
			m_IsAsset = asset;
			m_Placeholder = placeholder;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool CompareTag(string t) { return tag == t; }
		public bool isStatic { get; set; }
		public UnityEngine.SceneManagement.Scene scene { get { return m_DontDestroyOnLoad ? new UnityEngine.SceneManagement.Scene("DontDestroyOnLoad", -1) : UnityEngine.SceneManagement.SceneManager.GetActiveScene(); } }

		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool activeInHierarchy
		{
			get
			{
				if (m_IsAsset || m_Destroyed) return false;
				Transform p = m_Transform.parent;
				return m_ActiveSelf && (p == null || p.gameObject.activeInHierarchy);
			}
		}
		public bool GetActive() { return m_ActiveSelf; }
		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			PlayerLoopRunner.UpdateActivation(this);
		}
		public void SetActiveRecursively(bool state)
		{
			SetActive(state);
			foreach (Transform c in m_Transform.m_Children.ToArray()) c.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return PlayerLoopRunner.AddComponent(this, componentType, true); }

		// Live components in order, the Transform first.
		internal IEnumerable<Component> LiveComponents()
		{
			foreach (Component c in m_Components.ToArray()) if (!c.m_Destroyed) yield return c;
		}
		Component Own(Type type)
		{
			foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		// A placeholder answers with the component it is asked for, adding it when it has none.
		internal Component OwnOrPlaceholder(Type type)
		{
			Component c = Own(type);
			if (c == null && m_Placeholder && PlayerLoopRunner.CanAdd(type)) c = PlayerLoopRunner.AddComponent(this, type, true);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return OwnOrPlaceholder(type); }
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components) if (!c.m_Destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
		public T[] GetComponents<T>() { return Collect<T>(false, false, true); }
		public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
		public Component[] GetComponents(Type type) { return Array.ConvertAll(Collect<Component>(false, false, true), c => c).FindAll(c => type.IsInstanceOfType(c)); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			foreach (GameObject go in Descendants(this, includeInactive))
			{
				Component c = go.Own(type);
				if (c != null) return c;
			}
			return m_Placeholder ? OwnOrPlaceholder(type) : null;
		}
		public T[] GetComponentsInChildren<T>() { return Collect<T>(true, false, false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(true, false, includeInactive); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(Collect<T>(true, false, includeInactive)); }
		public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public T GetComponentInParent<T>(bool includeInactive) { return GetComponentInParent<T>(); }
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_Transform; t != null; t = t.parent)
			{
				Component c = t.gameObject.Own(type);
				if (c != null) return c;
			}
			return m_Placeholder ? OwnOrPlaceholder(type) : null;
		}
		public T[] GetComponentsInParent<T>() { return Collect<T>(false, true, false); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { return Collect<T>(false, true, includeInactive); }

		static IEnumerable<GameObject> Descendants(GameObject root, bool includeInactive)
		{
			if (!includeInactive && !root.activeInHierarchy && !root.m_IsAsset) yield break;
			yield return root;
			foreach (Transform c in root.m_Transform.m_Children.ToArray())
			{
				if (!includeInactive && !c.gameObject.m_ActiveSelf) continue;
				foreach (GameObject d in Descendants(c.gameObject, includeInactive)) yield return d;
			}
		}
		T[] Collect<T>(bool children, bool parents, bool includeInactive)
		{
			var found = new List<T>();
			IEnumerable<GameObject> objects = new[] { this };
			if (children) objects = Descendants(this, includeInactive);
			else if (parents)
			{
				var up = new List<GameObject>();
				for (Transform t = m_Transform; t != null; t = t.parent) if (includeInactive || t.gameObject.activeInHierarchy) up.Add(t.gameObject);
				objects = up;
			}
			foreach (GameObject go in objects)
				foreach (Component c in go.m_Components)
					if (!c.m_Destroyed && c is T t) found.Add(t);
			return found.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!PlayerLoopRunner.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			for (Transform t = m_Transform; t != null; t = t.parent) any |= PlayerLoopRunner.Send(t.gameObject, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool any = false;
			foreach (GameObject go in Descendants(this, false)) any |= PlayerLoopRunner.Send(go, methodName, parameter);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		// The first active scene object with the name; a name with '/' is a path from a root.
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string first = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject root in PlayerLoopRunner.SceneObjects())
				{
					if (root.m_Transform.parent != null || root.name != first || !root.activeInHierarchy) continue;
					if (slash < 0) return root;
					Transform t = root.m_Transform.Find(path.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in PlayerLoopRunner.SceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var found = new List<GameObject>();
			foreach (GameObject go in PlayerLoopRunner.SceneObjects()) if (go.tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}
		public static GameObject CreatePrimitive(PrimitiveType type) { return new GameObject(type.ToString()); }
	}

	static class ArrayExtensions
	{
		internal static T[] FindAll<T>(this T[] array, Predicate<T> match) { return Array.FindAll(array, match); }
	}
}
