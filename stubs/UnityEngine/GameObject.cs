// Stand-in for the Unity engine: GameObject, the holder of components in the scene's hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps an object's components in a list with its Transform first, and answers component
	/// lookups, activity and name searches from that list and the Transform tree; the public
	/// constructors register the object with PlayerLoopRunner, which adds components and handles
	/// activation changes.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroyOnLoad;
		// An asset (a loaded prefab): outside the scene, never active in the hierarchy, no life cycle.
		internal bool m_IsAsset;
		// A blank placeholder for missing content: GetComponent adds what is asked for.
		internal bool m_Placeholder;
		internal bool m_FromBundle;
		Transform m_Transform;

		public GameObject() : this("New Game Object") { }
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
		// Turns the Transform into one of the kind given (a RectTransform), as adding a uGUI part does.
		internal Transform UseTransform(Type type)
		{
			m_Transform = m_Transform.Replace(type);
			m_Components[0] = m_Transform;
			return m_Transform;
		}
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }

		public bool activeSelf { get { return m_ActiveSelf; } }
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
		// A placeholder answers with the component it is asked for, adding it when it has none; a bundle's asset holds art
		// and none of the project's scripts, which the code attaches itself.
		internal Component OwnOrPlaceholder(Type type)
		{
			Component c = Own(type);
			if (c == null && m_Placeholder && type == typeof(RectTransform)) return UseTransform(type);
			if (c == null && m_Placeholder && PlayerLoopRunner.CanAdd(type) && !(m_FromBundle && type.Assembly != typeof(GameObject).Assembly))
				c = PlayerLoopRunner.AddComponent(this, type, true);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		/// <summary>
		/// On an object marked as a blank placeholder, this stub adds a missing component that it
		/// can add and returns it, unlike Unity, whose GetComponent returns null when the object
		/// has none; the children and parent searches fall back the same way.
		/// </summary>
		public Component GetComponent(Type type) { return OwnOrPlaceholder(type); }
		public T[] GetComponents<T>() { return Collect<T>(false, true); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			foreach (GameObject go in Descendants(this, includeInactive))
			{
				Component c = go.Own(type);
				if (c != null) return c;
			}
			return m_Placeholder ? OwnOrPlaceholder(type) : null;
		}
		public T[] GetComponentsInChildren<T>() { return Collect<T>(true, false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(true, includeInactive); }

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_Transform; t != null; t = t.parent)
			{
				Component c = t.gameObject.Own(type);
				if (c != null) return c;
			}
			return m_Placeholder ? OwnOrPlaceholder(type) : null;
		}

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
		T[] Collect<T>(bool children, bool includeInactive)
		{
			var found = new List<T>();
			foreach (GameObject go in children ? Descendants(this, includeInactive) : new[] { this })
				foreach (Component c in go.m_Components)
					if (!c.m_Destroyed && c is T t) found.Add(t);
			return found.ToArray();
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!PlayerLoopRunner.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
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
					Transform t = root.m_Transform.FindPath(path.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in PlayerLoopRunner.SceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

}
