// Stand-in for the Unity engine: Transform, the parent/child hierarchy with local and world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> m_Children = new List<Transform>();
		Transform m_Parent;

		internal Transform() { }

		// This transform's place, state and children handed to a new transform of another kind (a RectTransform).
		internal Transform Replace(Type type)
		{
			var t = (Transform)Activator.CreateInstance(type, true);
			t.m_GameObject = m_GameObject;
			t.localPosition = localPosition;
			t.localRotation = localRotation;
			t.localScale = localScale;
			t.m_Parent = m_Parent;
			if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = t;
			t.m_Children.AddRange(m_Children);
			foreach (Transform c in m_Children) c.m_Parent = t;
			m_Children.Clear();
			m_Destroyed = true;
			return t;
		}

		public Vector3 localPosition { get; set; } = Vector3.zero;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return m_Parent != null ? m_Parent.TransformPoint(localPosition) : localPosition; }
			set { localPosition = m_Parent != null ? m_Parent.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation
		{
			get { return m_Parent != null ? m_Parent.rotation * localRotation : localRotation; }
			set { localRotation = m_Parent != null ? Quaternion.Inverse(m_Parent.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Private here, although Unity's Transform exposes lossyScale publicly; it multiplies the
		/// parents' scales axis by axis and ignores their rotation, which Unity's approximation
		/// takes into account.
		/// </summary>
		Vector3 lossyScale { get { return m_Parent != null ? Vector3.Scale(m_Parent.lossyScale, localScale) : localScale; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return m_Parent != null ? m_Parent.TransformPoint(v) : v;
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = m_Parent != null ? m_Parent.InverseTransformPoint(p) : p;
			v = Quaternion.Inverse(localRotation) * (v - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			for (Transform t = p; t != null; t = t.m_Parent) if (t == this) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = p;
			if (p != null) p.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (p != null) { gameObject.m_IsAsset = p.gameObject.m_IsAsset; gameObject.m_DontDestroyOnLoad = false; }
			PlayerLoopRunner.UpdateActivation(gameObject);
		}
		// Parenting without moving, and without the life cycle (Instantiate builds the copy first).
		internal void AttachRaw(Transform p)
		{
			m_Parent = p;
			p.m_Children.Add(this);
		}
		public void DetachChildren() { foreach (Transform c in m_Children.ToArray()) c.SetParent(null, true); }
		// A descendant by a path of names separated by '/'.
		internal Transform FindPath(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.m_Children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return FindPath(name); }
		public void LookAt(Transform target) { LookAt(target.position); }
		// Turns the forward axis to the point, with the world's up kept up.
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
		public void Reset() { localPosition = Vector3.zero; localRotation = Quaternion.identity; localScale = Vector3.one; }
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
	}

	// The transform of a uGUI object, with its size.
	public class RectTransform : Transform
	{
		/// <summary>
		/// Only sizeDelta is kept, and it moves and sizes nothing; Unity's RectTransform also has
		/// anchors, pivot and rect, and sizeDelta there changes the laid-out rectangle.
		/// </summary>
		internal RectTransform() { }
		public Vector2 sizeDelta { get; set; }
	}
}
