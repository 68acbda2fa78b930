using LitJson;

/// <summary>
/// The callers ask a JsonData for a key with Contains(key); LitJson's JsonData answers that as ContainsKey.
/// </summary>
public static class JsonDataExtension
{
	public static bool Contains(this JsonData data, string key)
	{
		return data.ContainsKey(key);
	}
}
