// Stand-in for the Unity engine: asset types (textures, sprites, materials, shaders, sounds, text, meshes). Nothing is
// drawn or played: an asset holds its values and blank pixels.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { RGBA32 = 4, RGB24 = 3 }
	public enum RenderTextureFormat { ARGB32 = 0, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7, BGRA32 = 20 }

	public class Texture : Object
	{
		internal int m_Width = 2, m_Height = 2;
		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			m_Width = Math.Max(1, width);
			m_Height = Math.Max(1, height);
		}
		internal Texture2D() : this(2, 2) { }
		public void SetPixel(int x, int y, Color color)
		{
			if (m_Pixels == null) m_Pixels = new Color[m_Width * m_Height];
			if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) m_Pixels[y * m_Width + x] = color;
		}
		/// <summary>
		/// This does nothing here. Unity uploads the pixels set so far to the graphics card.
		/// </summary>
		public void Apply() { }
		// Nothing is rendered: the pixels read from the screen are blank.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		// The image is not decoded: a PNG's size is read from its header, the pixels stay blank.
		internal bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G') return false;
			m_Width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			m_Height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			m_Pixels = null;
			return true;
		}
	}

	public class RenderTexture : Texture
	{
		internal RenderTexture() { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { m_Width = width; m_Height = height; }
	}

	public class Sprite : Object
	{
		internal Sprite() { }
		public Texture2D texture { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
		/// <summary>
		/// The rect, pivot and pixelsPerUnit are ignored: the sprite keeps only the texture and its
		/// name. Unity's sprite takes its area, pivot and size from them.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, name = texture != null ? texture.name : "" };
		}
	}

	public sealed class Shader : Object
	{
		internal Shader() { }
		/// <summary>
		/// Any name gives a new shader here. Unity gives null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	// Keeps the values set on it, by property name.
	public class Material : Object
	{
		readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();
		internal Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			foreach (var p in source.m_Properties) m_Properties[p.Key] = p.Value;
			name = source.name;
		}
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Texture mainTexture { get { return Get<Texture>("_MainTex", null); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return Get("_MainTex_offset", Vector2.zero); } set { m_Properties["_MainTex_offset"] = value; } }
		public Vector2 mainTextureScale { get { return Get("_MainTex_scale", Vector2.one); } set { m_Properties["_MainTex_scale"] = value; } }
		T Get<T>(string key, T fallback) { return m_Properties.TryGetValue(key, out object v) && v is T t ? t : fallback; }
		public void SetColor(string propertyName, Color value) { m_Properties[propertyName] = value; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetFloat(string propertyName, float value) { m_Properties[propertyName] = value; }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public void SetInt(string propertyName, int value) { m_Properties[propertyName] = value; }
		public void SetTexture(string propertyName, Texture value) { m_Properties[propertyName] = value; }
	}

	public sealed class AudioClip : Object
	{
		internal AudioClip() { }
		// A placeholder clip is silent and lasts no time.
		public float length { get { return 0f; } }
	}

	// A placeholder text is empty.
	public class TextAsset : Object
	{
		public string text { get { return ""; } }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector2[] uv2 { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
	}
}
