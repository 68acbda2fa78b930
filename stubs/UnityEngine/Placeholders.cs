// Stand-in for the Unity engine: blank placeholders for the scenes', prefabs' and other assets' missing content.
// A placeholder GameObject answers GetComponent<T>() with a T it adds when it has none. When a placeholder's component,
// or a component on a scene's root object, is created, each serialized reference field of the project's classes that
// is empty gets a placeholder named after the field (a child object for a GameObject or component), and a serialized
// string that is null is empty, as Unity's serializer leaves it. The placeholders' own fields are filled the same way.
// A placeholder belongs to the component whose field it fills; the chain ends where a type and field name would come
// again inside its own placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Placeholders
	{
		// While a component's fields are filled: the placeholders being made.
		static HashSet<(Type, string)> s_InProgress;

		// A blank object of the type named name; GameObjects and components are assets (outside the scene) when asset is true.
		internal static Object Create(Type type, string name, bool asset, Transform parent)
		{
			// A texture asset is a Texture2D, whatever type it is asked by.
			if (type == typeof(Texture)) type = typeof(Texture2D);
			if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
			{
				if (type != typeof(GameObject) && type != typeof(Object) && type != typeof(Transform) && !PlayerLoopRunner.CanAdd(type)) return null;
				var go = new GameObject(name, asset, true);
				if (!asset) PlayerLoopRunner.Register(go);
				if (parent != null) go.transform.AttachRaw(parent);
				if (type == typeof(GameObject) || type == typeof(Object)) return go;
				return go.GetComponent(type);
			}
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		internal static void Fill(Component owner)
		{
			bool outer = s_InProgress == null;
			if (outer) s_InProgress = new HashSet<(Type, string)>();
			try
			{
				// The project's own classes only: the stand-ins' fields are their own business.
				for (Type t = owner.GetType(); t != null && t.Assembly != typeof(Placeholders).Assembly; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) FillField(owner, f);
			}
			finally { if (outer) s_InProgress = null; }
		}

		static void FillField(Component owner, FieldInfo f)
		{
			Type ft = f.FieldType;
			object value = f.GetValue(owner);
			// Unity's serializer leaves no string null.
			if (ft == typeof(string) && value == null) f.SetValue(owner, "");
			else if (typeof(Object).IsAssignableFrom(ft))
			{
				if (value == null) f.SetValue(owner, Make(owner, ft, f.Name));
			}
			else if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
			{
				Type et = ft.GetElementType();
				var array = (Array)value ?? Array.CreateInstance(et, 1);
				for (int i = 0; i < array.Length; i++)
					if (array.GetValue(i) == null) array.SetValue(Make(owner, et, array.Length == 1 ? f.Name : f.Name + i), i);
				f.SetValue(owner, array);
			}
			else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(ft.GetGenericArguments()[0]))
			{
				Type et = ft.GetGenericArguments()[0];
				var list = (IList)value;
				if (list == null) { list = (IList)Activator.CreateInstance(ft); list.Add(null); }
				for (int i = 0; i < list.Count; i++)
					if (list[i] == null) list[i] = Make(owner, et, list.Count == 1 ? f.Name : f.Name + i);
				f.SetValue(owner, list);
			}
		}

		static Object Make(Component owner, Type type, string name)
		{
			var key = (type, name);
			if (!s_InProgress.Add(key)) return null;
			try { return Create(type, name, owner.gameObject.m_IsAsset, owner.transform); }
			finally { s_InProgress.Remove(key); }
		}
	}
}
