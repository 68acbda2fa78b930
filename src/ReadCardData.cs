/*
 * Text fields start with string defaults: cost zero, one copy, version one.
 */
using UnityEngine;

/// <summary>
/// デッキ閲覧で並べるカード1枚：ID・コスト・枚数・バージョン・絵。
/// </summary>
public class ReadCardData
{
	public string id = string.Empty;
	public string cost = "0";
	public string num = "1";
	public string ver = "1";
	public Texture tex;
	//タップで拡大できるか
	public bool isVisible = true;
}
