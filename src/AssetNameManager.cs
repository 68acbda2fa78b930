/*
 * Builds icon asset names from a category, an id and a size letter.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// アセット名を統括管理するクラス
/// </summary>
public static class AssetNameManager 
{
	private static readonly string[] sizeStrings = new string[3]{ "s", "m", "l" };
	
	/// <summary>
	/// サイズの列挙型
	/// </summary>
	public enum Size {
		S = 0,
		M = 1,
		L = 2,
	}

	/// <summary>
	/// アイコンアセット名の取得
	/// </summary>
	public static string GetIconAssetName(int categoory, int id, Size size) {
		// Numbers are zero-padded to at least three digits; e.g. category 5, id 12 and Size.M give
		// icon_c005_id012_m, while an id of 1234 stays at four digits.
		return string.Format("icon_c{0:D3}_id{1:D3}_{2}", categoory, id, sizeStrings[(int)size]);
	}
}
