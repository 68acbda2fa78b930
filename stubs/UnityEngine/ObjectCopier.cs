// Stand-in for the Unity engine: what Instantiate does. It copies the object with its children and components and
// their serialized field values (public or [SerializeField], and the stand-ins' auto-properties); references
// to objects inside the copied tree point at their copies. The copy's life cycle starts when it is complete.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class ObjectCopier
	{
		class RefComparer : IEqualityComparer<object>
		{
			public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
		}

		static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Copy(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object clone = original.CloneRaw();
				clone.name = original.name + "(Clone)";
				return clone;
			}
			var map = new Dictionary<object, object>(new RefComparer());
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, c.GetType(), map);
			if (parent != null) copy.transform.AttachRaw(parent);
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			PlayerLoopRunner.UpdateActivation(copy);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name, false, source.m_Placeholder) { m_FromBundle = source.m_FromBundle };
			PlayerLoopRunner.Register(copy);
			copy.m_ActiveSelf = source.m_ActiveSelf;
			copy.layer = source.layer;
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			if (parent != null) ct.AttachRaw(parent);
			foreach (Component c in source.LiveComponents())
			{
				if (c is Transform) continue;
				Component cc = PlayerLoopRunner.AddComponent(copy, c.GetType(), false);
				if (c is Behaviour b) ((Behaviour)cc).SetEnabledRaw(b.enabled);
				map[c] = cc;
			}
			foreach (Transform child in st.m_Children.ToArray()) CloneTree(child.gameObject, ct, map);
			return copy;
		}

		static bool IsStandIn(Type t) { return t.Assembly == typeof(Object).Assembly; }

		// Public or [SerializeField] fields; in the stand-ins' own classes also the fields behind auto-properties.
		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) return true;
			return IsStandIn(f.DeclaringType) && f.Name.EndsWith(">k__BackingField", StringComparison.Ordinal);
		}

		// Copies the fields of every class from the object's own down to MonoBehaviour.
		static void CopyFields(object source, object target, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (!IsSerialized(f)) continue;
					object v = f.GetValue(source);
					if (TryCopyValue(v, IsStandIn(f.DeclaringType), map, out object copied)) f.SetValue(target, copied);
				}
			}
		}

		// The copy of a field's value: objects inside the copied tree are remapped, collections and serializable classes copied.
		// False for what the engine would not serialize (the target keeps its own value).
		static bool TryCopyValue(object v, bool standIn, Dictionary<object, object> map, out object copied)
		{
			copied = v;
			if (v == null || v is string) return true;
			Type t = v.GetType();
			if (v is Object o) { if (map.TryGetValue(o, out object m)) copied = m; return true; }
			if (t.IsValueType) return true;
			if (map.TryGetValue(v, out object seen)) { copied = seen; return true; }
			if (v is Array array)
			{
				Array a = (Array)array.Clone();
				map[v] = a;
				for (int i = 0; i < a.Length; i++)
					if (TryCopyValue(array.GetValue(i), standIn, map, out object e)) a.SetValue(e, i);
				copied = a;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				map[v] = list;
				foreach (object item in (IList)v) list.Add(TryCopyValue(item, standIn, map, out object e) ? e : null);
				copied = list;
				return true;
			}
			if (v is Delegate || v is IDictionary || !(t.IsDefined(typeof(SerializableAttribute), false) || IsStandIn(t)))
				return standIn;
			object clone = s_MemberwiseClone.Invoke(v, null);
			map[v] = clone;
			CopyFields(v, clone, t, map);
			copied = clone;
			return true;
		}
	}
}
