using UnityEngine;

/// <summary>
/// ダウンロードの前に端末の空き容量を確かめる.
/// </summary>
public static class CheckStrage
{
	/// <summary>
	/// size バイトを置けないなら true.
	/// </summary>
	public static bool GetStrageOver(long size)
	{
		long free = Platform.GetAvailableStorage();
		if (free < size) {
			Debug.LogWarning("storage over: " + free + " < " + size);
			return true;
		}
		return false;
	}
}
