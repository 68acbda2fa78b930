// Stand-in for the Unity engine: PlayerPrefs, kept in the file PlayerPrefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> s_Values;

		/// <summary>
		/// Unlike Unity, which keeps prefs in a platform store such as the Windows registry, this
		/// stub keeps them in a JSON file.
		/// </summary>
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = new Dictionary<string, JsonElement>();
					try
					{
						if (File.Exists(FilePath)) s_Values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) ?? s_Values;
					}
					catch (JsonException e) { Debug.LogWarning("PlayerPrefs: unreadable " + FilePath + ": " + e.Message); }
				}
				return s_Values;
			}
		}

		// Each value is stored as {"i": int}, {"f": float} or {"s": string}, so that a Get of another type answers the default.
		static void Set(string key, string kind, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(new Dictionary<string, object> { { kind, value } });
			// Each set writes the file at once, whereas Unity writes prefs to disk on Save or when
			// the application quits.
			Save();
		}
		static bool TryGet(string key, string kind, out JsonElement value)
		{
			value = default(JsonElement);
			return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Object && e.TryGetProperty(kind, out value);
		}

		public static void SetInt(string key, int value) { Set(key, "i", value); }
		public static void SetFloat(string key, float value) { Set(key, "f", value); }
		public static void SetString(string key, string value) { Set(key, "s", value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return TryGet(key, "i", out JsonElement v) ? v.GetInt32() : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return TryGet(key, "f", out JsonElement v) ? v.GetSingle() : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return TryGet(key, "s", out JsonElement v) ? v.GetString() : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save()
		{
			string tmp = FilePath + ".tmp";
			File.WriteAllText(tmp, JsonSerializer.Serialize(Values));
			File.Move(tmp, FilePath, true);
		}
	}
}
