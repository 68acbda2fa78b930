using UnityEngine;

/// <summary>
/// カードデータ
/// </summary>
public class CraftCardData {
	/// <summary>
	/// Only holds values; nothing in this class sets or checks them.
	/// </summary>
	public string cardID;				//的カードID
	public string cardName;				//カード名称
	public int costNum;					//クリアランク
	public int rareNum;					// レアランク
	public int dustNum;					//カードのダスト
	public bool underSideFlg;			//裏面フラグ
	public int usID;					//USID
	public int cardNum;					//カードのナンバー

	//-- レアリティごとのカードのテクスチャ.
	public Texture texCard;
	//-- カード生成で作られるビット数.
	public int createBitNum;
	//-- カードのダスト数から割られるビット数.
	public int dustBitNum;

	//-- カード生成フラグ(作れるカードはfalse、作れないカードはtrue).
	public bool notCrateFlg;

	//-- デッキのカード枚数.
	public int useDeckCardNum;

	public string voiceName;

	public string graphicName;

	public string flavorText;

	public string keywordText;

	/// <summary>
	/// Values run from 0 in declared order, so inserting or reordering members renumbers every
	/// member after the change.
	/// </summary>
	public enum COUNTRY_TYPE
	{
		JAPAN,		// 日本 0
		USA,			// アメリカ 1
		INDIAN,		// インド 2
		EU,			// EU 3
		CHINA,		// 中国 4
	}
	public COUNTRY_TYPE countryType;

	public 	string bgmName;

	public	string[] bgmAssetName;

	//　この違いが読み込み処理を作り込まなきゃいけないキーです
	public 	string textureAssetName;
}
