// Stand-in for the Unity engine: the built-in components (cameras, renderers, colliders, audio, animation, particles).
// Nothing is drawn, played or simulated: each keeps its values, and what is timed (a sound, a particle effect) ends
// after its length of game time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras) if (c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public static Camera current { get { return main; } }
		public static Camera[] allCameras { get { return Array.FindAll(Array.ConvertAll(FindObjectsOfType(typeof(Camera)), o => (Camera)o), c => c.enabled); } }
		public static int allCamerasCount { get { return allCameras.Length; } }

		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public int eventMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public DepthTextureMode depthTextureMode { get; set; }
		public RenderTexture targetTexture { get; set; }
		public bool useOcclusionCulling { get; set; } = true;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public Rect pixelRect { get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); } }
		public float aspect { get { Rect p = pixelRect; return p.height > 0f ? p.width / p.height : 1f; } }
		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }
		public void Render() { }

		// The world point at a viewport point (0..1 on each axis, z the distance from the camera).
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float halfH = orthographic ? orthographicSize : v.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float halfW = halfH * aspect;
			Vector3 local = new Vector3((v.x * 2f - 1f) * halfW, (v.y * 2f - 1f) * halfH, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float halfH = orthographic ? orthographicSize : local.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float halfW = halfH * aspect;
			if (halfH == 0f || halfW == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3((local.x / halfW + 1f) * 0.5f, (local.y / halfH + 1f) * 0.5f, local.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 p) { Rect r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }
		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.forward : near - transform.position;
			return new Ray(near, dir);
		}
	}

	public struct Ray
	{
		Vector3 m_Origin, m_Direction;
		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
		public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.GetComponent<Rigidbody>() : null; } }
	}

	public struct LayerMask
	{
		static readonly List<string> s_Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int i) { return new LayerMask { m_Mask = i }; }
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
		public static string LayerToName(int layer) { return layer >= 0 && layer < s_Names.Count ? s_Names[layer] : ""; }
		public static int GetMask(params string[] layerNames) { int m = 0; foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			Bounds b = bounds;
			if (!enabled || !gameObject.activeInHierarchy || !IntersectRay(b, ray, out float distance) || distance > maxDistance) return false;
			hitInfo = new RaycastHit { point = ray.GetPoint(distance), distance = distance, collider = this, normal = -ray.direction };
			return true;
		}
		static bool IntersectRay(Bounds b, Ray ray, out float distance)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			Vector3 mn = b.min, mx = b.max, o = ray.origin, d = ray.direction;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < mn[i] || o[i] > mx[i]) { distance = 0f; return false; } continue; }
				float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			distance = Math.Max(tmin, 0f);
			return tmax >= tmin && tmax >= 0f;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale);
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public Vector3 velocity { get; set; }
	}

	public class Renderer : Component
	{
		Material[] m_Materials = { new Material() };
		public bool enabled { get; set; } = true;
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public Material sharedMaterial { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { m_Materials = new[] { value }; } }
		public Material[] sharedMaterials { get { return m_Materials; } set { m_Materials = value; } }
		// Like the engine, the first use of material gives this renderer its own copy.
		bool m_OwnMaterials;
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
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
		public Mesh mesh { get { return m_Mesh ?? (m_Mesh = new Mesh()); } set { m_Mesh = value; } }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	// Plays nothing: a sound "plays" for its clip's length of game time.
	public class AudioSource : Behaviour
	{
		float m_StartedAt = -1f;
		bool m_Paused;
		float m_PausedAt;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public int priority { get; set; } = 128;
		public float spatialBlend { get; set; }
		public bool isPlaying
		{
			get
			{
				if (m_StartedAt < 0f || m_Paused || clip == null) return false;
				return loop || Time.time - m_StartedAt < clip.length;
			}
		}
		public float time
		{
			get { return m_StartedAt < 0f ? 0f : m_Paused ? m_PausedAt : Time.time - m_StartedAt; }
			set { m_StartedAt = Time.time - value; }
		}
		public void Play() { m_StartedAt = Time.time; m_Paused = false; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { m_StartedAt = Time.time + delay; m_Paused = false; }
		public void PlayOneShot(AudioClip oneShot) { }
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { }
		public void Stop() { m_StartedAt = -1f; m_Paused = false; }
		public void Pause() { if (m_StartedAt >= 0f && !m_Paused) { m_PausedAt = time; m_Paused = true; } }
		public void UnPause() { if (m_Paused) { m_Paused = false; m_StartedAt = Time.time - m_PausedAt; } }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public struct AnimatorStateInfo
	{
		internal int m_Hash;
		internal float m_Time;
		public int shortNameHash { get { return m_Hash; } }
		public int fullPathHash { get { return m_Hash; } }
		public float normalizedTime { get { return m_Time; } }
		public float length { get { return 1f; } }
		public bool IsName(string name) { return Animator.StringToHash(name) == m_Hash; }
	}

	// Keeps the parameters and the state it was told to play; no animation runs.
	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> m_Parameters = new Dictionary<int, object>();
		int m_State;
		float m_StateStart;
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { Play(StringToHash(stateName), layer, normalizedTime); }
		public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f) { m_State = stateNameHash; m_StateStart = Time.time; }
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void SetTrigger(string name) { m_Parameters[StringToHash(name)] = true; }
		public void ResetTrigger(string name) { m_Parameters.Remove(StringToHash(name)); }
		public void SetBool(string name, bool value) { m_Parameters[StringToHash(name)] = value; }
		public bool GetBool(string name) { return m_Parameters.TryGetValue(StringToHash(name), out object v) && v is bool b && b; }
		public void SetInteger(string name, int value) { m_Parameters[StringToHash(name)] = value; }
		public int GetInteger(string name) { return m_Parameters.TryGetValue(StringToHash(name), out object v) && v is int i ? i : 0; }
		public void SetFloat(string name, float value) { m_Parameters[StringToHash(name)] = value; }
		public float GetFloat(string name) { return m_Parameters.TryGetValue(StringToHash(name), out object v) && v is float f ? f : 0f; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_Hash = m_State, m_Time = Time.time - m_StateStart }; }
		public void Rebind() { m_Parameters.Clear(); }
		public void Update(float deltaTime) { }
	}

	public class RuntimeAnimatorController : Object { }

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public bool legacy { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationState
	{
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float normalizedTime { get { return length > 0f ? time / length : 1f; } set { time = value * length; } }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public WrapMode wrapMode { get; set; }
		public bool enabled { get; set; }
		public float weight { get; set; } = 1f;
	}

	// Legacy animation: a clip "plays" for its length of game time.
	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		string m_Playing;
		float m_StartedAt;
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public AnimationState this[string name]
		{
			get
			{
				if (!m_States.TryGetValue(name, out AnimationState s)) m_States[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
				return s;
			}
		}
		public bool isPlaying { get { return m_Playing != null && (this[m_Playing].wrapMode == WrapMode.Loop || Time.time - m_StartedAt < this[m_Playing].length); } }
		public bool IsPlaying(string name) { return isPlaying && m_Playing == name; }
		public bool Play() { return clip != null ? Play(clip.name) : false; }
		public bool Play(string animation) { m_Playing = animation; m_StartedAt = Time.time; this[animation].enabled = true; return true; }
		public bool Play(string animation, PlayMode mode) { return Play(animation); }
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { m_Playing = null; }
		public void Stop(string name) { if (m_Playing == name) m_Playing = null; }
		public void Sample() { }
		public void AddClip(AnimationClip c, string newName) { this[newName].clip = c; }
		public int GetClipCount() { return m_States.Count; }
		public System.Collections.IEnumerator GetEnumerator() { return m_States.Values.GetEnumerator(); }
	}

	// Simulates nothing: an effect is alive for its duration of game time after Play.
	public class ParticleSystem : Component
	{
		float m_StartedAt = -1f;
		bool m_Paused;
		public float duration { get; set; } = 5f;
		public bool loop { get; set; }
		public float startSize { get; set; } = 1f;
		public float startLifetime { get; set; } = 5f;
		public float startSpeed { get; set; } = 5f;
		public Color startColor { get; set; } = Color.white;
		public float playbackSpeed { get; set; } = 1f;
		public float time { get { return m_StartedAt < 0f ? 0f : Time.time - m_StartedAt; } set { m_StartedAt = Time.time - value; } }
		public int particleCount { get { return isPlaying ? 1 : 0; } }
		public bool isPlaying { get { return m_StartedAt >= 0f && !m_Paused && (loop || time < duration); } }
		public bool isPaused { get { return m_Paused; } }
		public bool isStopped { get { return !isPlaying && !m_Paused; } }
		public bool isEmitting { get { return isPlaying; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			if (!m_Paused) m_StartedAt = Time.time;
			m_Paused = false;
			if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false);
		}
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { m_Paused = true; if (withChildren) foreach (ParticleSystem p in Children()) p.Pause(false); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { m_StartedAt = -1f; m_Paused = false; if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false); }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { }
		public void Simulate(float t) { }
		public void Emit(int count) { }
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren)
		{
			if (isPlaying || m_Paused) return true;
			if (withChildren) foreach (ParticleSystem p in Children()) if (p.IsAlive(false)) return true;
			return false;
		}
		IEnumerable<ParticleSystem> Children()
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) yield return p;
		}
	}
}
