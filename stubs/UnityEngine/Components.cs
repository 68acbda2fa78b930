// Stand-in for the Unity engine: the built-in components (cameras, renderers, colliders, audio, particles).
// Nothing is drawn, played or simulated: each keeps its values, and what is timed (a sound, a particle effect)
// ends after its length of game time.
using System;

namespace UnityEngine
{
	[Flags] public enum DepthTextureMode { Depth = 1 }

	// A perspective camera over the screen (or its rect of it).
	public class Camera : Behaviour
	{
		// The first enabled camera on an active object (no tags are kept).
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled) return c;
				return null;
			}
		}
		public float fieldOfView { get; set; } = 60f;
		public DepthTextureMode depthTextureMode { get; set; }
		public RenderTexture targetTexture { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		// The world point at a viewport point (0..1 on each axis, z the distance from the camera).
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float halfH = v.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float halfW = halfH * (rect.height > 0f ? rect.width * Screen.width / (rect.height * Screen.height) : 1f);
			return transform.position + transform.rotation * new Vector3((v.x * 2f - 1f) * halfW, (v.y * 2f - 1f) * halfH, v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float halfH = local.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float halfW = halfH * (rect.height > 0f ? rect.width * Screen.width / (rect.height * Screen.height) : 1f);
			if (halfH == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3((local.x / halfW + 1f) * 0.5f, (local.y / halfH + 1f) * 0.5f, local.z);
		}
		Vector3 ScreenToViewportPoint(Vector3 p)
		{
			Rect r = rect;
			return new Vector3((p.x - r.x * Screen.width) / (r.width * Screen.width), (p.y - r.y * Screen.height) / (r.height * Screen.height), p.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 v = ScreenToViewportPoint(p);
			return new Ray(transform.position, ViewportToWorldPoint(new Vector3(v.x, v.y, 1f)) - transform.position);
		}
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 origin { get; }
		public Vector3 direction { get; }
	}

	public struct RaycastHit
	{
	}

	public struct LayerMask
	{
		static readonly System.Collections.Generic.List<string> s_Names = new System.Collections.Generic.List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		// The layer's number; a name not yet seen gets the next free one.
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			int i = s_Names.IndexOf(layerName);
			if (i >= 0) return i;
			if (s_Names.Count >= 32) return -1;
			s_Names.Add(layerName);
			return s_Names.Count - 1;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		// The collider's box in world space, as centre and half sizes along the world axes.
		internal virtual void GetBox(out Vector3 center, out Vector3 extents) { center = transform.position; extents = Vector3.zero; }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			if (!enabled || !gameObject.activeInHierarchy) return false;
			GetBox(out Vector3 c, out Vector3 e);
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { c.x - e.x, c.y - e.y, c.z - e.z }, hi = { c.x + e.x, c.y + e.y, c.z + e.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			float distance = Math.Max(tmin, 0f);
			if (tmax < tmin || tmax < 0f || distance > maxDistance) return false;
			hitInfo = new RaycastHit();
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		// Axis-aligned: the box's rotation is not followed.
		internal override void GetBox(out Vector3 center, out Vector3 extents)
		{
			center = transform.position;
			Vector3 a = transform.TransformPoint(size * 0.5f) - transform.TransformPoint(size * -0.5f);
			extents = new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z)) * 0.5f;
		}
	}

	public class Renderer : Component
	{
		[SerializeField] Material[] m_Materials = { new Material() };
		bool m_OwnMaterials;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { m_Materials = new[] { value }; } }
		// Like the engine, the first use of material gives this renderer its own copies.
		public Material material
		{
			get { MakeOwn(); return sharedMaterial; }
			set { m_Materials = new[] { value }; m_OwnMaterials = true; }
		}
		public Material[] materials { get { MakeOwn(); return m_Materials; } set { m_Materials = value; m_OwnMaterials = true; } }
		void MakeOwn()
		{
			if (m_OwnMaterials) return;
			m_OwnMaterials = true;
			m_Materials = Array.ConvertAll(m_Materials, m => m != null ? new Material(m) { name = m.name + " (Instance)" } : null);
		}
	}

	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	public class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;
		public Mesh mesh { get { return m_Mesh ?? (m_Mesh = new Mesh()); } set { m_Mesh = value; } }
	}

	// Plays nothing: a sound "plays" for its clip's length of game time.
	public class AudioSource : Behaviour
	{
		float m_StartedAt = -1f;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get { return m_StartedAt >= 0f && clip != null && (loop || Time.time - m_StartedAt < clip.length); } }
		public float time { get { return m_StartedAt < 0f ? 0f : Time.time - m_StartedAt; } set { m_StartedAt = Time.time - value; } }
		public void Play() { m_StartedAt = Time.time; }
		public void Stop() { m_StartedAt = -1f; }
	}

	// Simulates nothing: an effect (with the effects below it) is alive for its duration of game time after Play.
	public class ParticleSystem : Component
	{
		const float Duration = 5f;
		float m_StartedAt = -1f, m_PausedAt = -1f;
		public float startSize { get; set; } = 1f;
		public bool isPlaying { get { return m_StartedAt >= 0f && m_PausedAt < 0f && Time.time - m_StartedAt < Duration; } }
		public void Play()
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
			{
				p.m_StartedAt = p.m_PausedAt >= 0f ? Time.time - (p.m_PausedAt - p.m_StartedAt) : Time.time;
				p.m_PausedAt = -1f;
			}
		}
		public void Pause() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p.isPlaying) p.m_PausedAt = Time.time; }
		public void Stop() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.m_StartedAt = p.m_PausedAt = -1f; }
		public bool IsAlive()
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p.isPlaying || p.m_PausedAt >= 0f) return true;
			return false;
		}
	}
}
