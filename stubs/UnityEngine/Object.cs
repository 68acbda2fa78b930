// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object, with Unity's null (a destroyed object equals null).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		int m_InstanceId = ++s_NextId;
		internal bool m_Destroyed;
		// Being destroyed: OnDisable/OnDestroy are running.
		internal bool m_Destroying;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }
		// A shallow copy with its own identity (Instantiate of an asset that is no GameObject).
		internal Object CloneRaw() { var o = (Object)MemberwiseClone(); o.m_InstanceId = ++s_NextId; o.m_Destroying = false; return o; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other)
		{
			if (other == null) return IsNull(this);
			return other is Object o && this == o;
		}
		public override int GetHashCode() { return m_InstanceId; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Destroyed at the end of the frame (or after t seconds of game time).
		public static void Destroy(Object obj, float t = 0f) { PlayerLoopRunner.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { PlayerLoopRunner.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original) { return ObjectCopier.Copy(original, null, null, null); }
		public static Object Instantiate(Object original, Transform parent) { return ObjectCopier.Copy(original, parent, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return ObjectCopier.Copy(original, null, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}
		// Active scene objects of the type (GameObjects, or components on active GameObjects).
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (GameObject go in PlayerLoopRunner.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (go is T g) found.Add(g);
				foreach (Component c in go.m_Components) if (!c.m_Destroyed && c is T t) found.Add(t);
			}
			return found.ToArray();
		}
	}
}
