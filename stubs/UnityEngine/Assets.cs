// Stand-in for the Unity engine: asset types (textures, sprites, materials, shaders, sounds, text, meshes). Nothing is
// drawn or played: an asset holds its values and blank pixels.
using System;
using System.Text;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, BGRA32 = 14, ETC_RGB4 = 34, ETC2_RGBA8 = 47 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7, BGRA32 = 20 }
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2 }
	[Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

	public class Texture : Object
	{
		internal int m_Width = 2, m_Height = 2;
		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; }
		public Vector2 texelSize { get { return new Vector2(1f / width, 1f / height); } }
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			m_Width = Math.Max(1, width);
			m_Height = Math.Max(1, height);
			this.format = format;
		}
		internal Texture2D() : this(2, 2) { }
		public TextureFormat format { get; private set; }
		public int mipmapCount { get { return 1; } }
		public bool isReadable { get { return true; } }
		Color[] Pixels { get { return m_Pixels ?? (m_Pixels = new Color[m_Width * m_Height]); } }
		public Color GetPixel(int x, int y) { return Pixels[Mathf.Clamp(y, 0, m_Height - 1) * m_Width + Mathf.Clamp(x, 0, m_Width - 1)]; }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) Pixels[y * m_Width + x] = color; }
		public Color[] GetPixels() { return (Color[])Pixels.Clone(); }
		public void SetPixels(Color[] colors) { if (colors.Length == Pixels.Length) m_Pixels = (Color[])colors.Clone(); }
		public Color32[] GetPixels32() { return Array.ConvertAll(Pixels, c => (Color32)c); }
		public void SetPixels32(Color32[] colors) { if (colors.Length == Pixels.Length) m_Pixels = Array.ConvertAll(colors, c => (Color)c); }
		public void Apply() { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }
		// Nothing is rendered: the pixels read from the screen are blank.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
		public bool Resize(int width, int height) { m_Width = width; m_Height = height; m_Pixels = null; return true; }
		// The image is not decoded: a PNG's or JPEG's size is read from its header, the pixels stay blank.
		public bool LoadImage(byte[] data, bool markNonReadable = false)
		{
			if (data == null || data.Length < 24) return false;
			if (data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
			{
				Resize(BigEndian(data, 16), BigEndian(data, 20));
				return true;
			}
			if (data[0] == 0xFF && data[1] == 0xD8)
			{
				for (int i = 2; i + 8 < data.Length;)
				{
					if (data[i] != 0xFF) { i++; continue; }
					byte marker = data[i + 1];
					if (marker >= 0xC0 && marker <= 0xC3) { Resize(data[i + 7] << 8 | data[i + 8], data[i + 5] << 8 | data[i + 6]); return true; }
					i += 2 + (data[i + 2] << 8 | data[i + 3]);
				}
			}
			return false;
		}
		static int BigEndian(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }
		public byte[] EncodeToPNG() { return new byte[0]; }
		public byte[] EncodeToJPG() { return new byte[0]; }
		public static Texture2D whiteTexture { get { return new Texture2D(4, 4) { name = "white" }; } }
		public static Texture2D blackTexture { get { return new Texture2D(4, 4) { name = "black" }; } }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { m_Width = width; m_Height = height; this.depth = depth; this.format = format; }
		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
		public int antiAliasing { get; set; } = 1;
		public static RenderTexture active { get; set; }
		public bool Create() { return true; }
		public void Release() { }
		public bool IsCreated() { return true; }
		public void DiscardContents() { }
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default) { return new RenderTexture(width, height, depthBuffer, format); }
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); } }
		internal Sprite() { }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
		}
	}

	public sealed class Shader : Object
	{
		internal Shader() { }
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static int PropertyToID(string name) { return name.GetHashCode(); }
		public bool isSupported { get { return true; } }
	}

	// Keeps the values set on it, by property name.
	public class Material : Object
	{
		readonly System.Collections.Generic.Dictionary<string, object> m_Properties = new System.Collections.Generic.Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			foreach (var p in source.m_Properties) m_Properties[p.Key] = p.Value;
			name = source.name;
		}
		internal Material() { shader = Shader.Find("Standard"); }
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return Get("_MainTex_ST_scale", Vector2.one); } set { m_Properties["_MainTex_ST_scale"] = value; } }
		T Get<T>(string key, T fallback) { return m_Properties.TryGetValue(key, out object v) && v is T t ? t : fallback; }
		public bool HasProperty(string propertyName) { return m_Properties.ContainsKey(propertyName); }
		public void SetColor(string propertyName, Color value) { m_Properties[propertyName] = value; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetFloat(string propertyName, float value) { m_Properties[propertyName] = value; }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public void SetInt(string propertyName, int value) { m_Properties[propertyName] = value; }
		public int GetInt(string propertyName) { return Get(propertyName, 0); }
		public void SetVector(string propertyName, Vector4 value) { m_Properties[propertyName] = value; }
		public Vector4 GetVector(string propertyName) { return Get(propertyName, Vector4.zero); }
		public void SetTexture(string propertyName, Texture value) { m_Properties[propertyName] = value; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTextureOffset(string propertyName, Vector2 value) { m_Properties[propertyName + "_ST_offset"] = value; }
		public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_ST_offset", Vector2.zero); }
		public void EnableKeyword(string keyword) { m_Properties["#" + keyword] = true; }
		public void DisableKeyword(string keyword) { m_Properties.Remove("#" + keyword); }
		public bool IsKeywordEnabled(string keyword) { return m_Properties.ContainsKey("#" + keyword); }
	}

	public sealed class AudioClip : Object
	{
		internal AudioClip() { }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
		public int samples { get; private set; }
		public int frequency { get; private set; } = 44100;
		public int channels { get; private set; } = 2;
		public bool LoadAudioData() { return true; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) { return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency }; }
	}

	public class TextAsset : Object
	{
		byte[] m_Bytes = new byte[0];
		public TextAsset() { }
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; this.name = name; }
		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
		public byte[] bytes { get { return m_Bytes; } }
		public override string ToString() { return text; }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector2[] uv2 { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public Color32[] colors32 { get; set; } = new Color32[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }
		public int vertexCount { get { return vertices.Length; } }
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; uv2 = new Vector2[0]; colors = new Color[0]; colors32 = new Color32[0]; triangles = new int[0]; }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			var b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
		public void RecalculateNormals() { normals = new Vector3[vertices.Length]; }
		public void MarkDynamic() { }
	}
}
