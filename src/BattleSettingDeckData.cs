using UnityEngine;

public class BattleSettingDeckData {
	
	public int deckID = 0;				//デッキID
	public int deckType = 0;			//デッキの種類(2 基本デッキ 3 プレイヤーデッキ)
	public int countryID = 0;			//デッキの国(TCGCommon.COUNTRY)
	public string deckName = null;		//デッキ名
	public int cardNum = 0;				//カード枚数[0:パスカード枚数][40:通常カード枚数]
	public string Level = null;			//デッキの国のレベル
	public float expNow = 0;			//デッキの国の経験値
	public float expFrom = 0;			//デッキの国のLv開始経験値
	public float expNext = 0;			//デッキの国のLv終了経験値
	/// <summary>
	/// The index is the card cost, 0 to 8. Costs above 8 are written to slot 8.
	/// </summary>
	public int[] costCardNum  = new int[9];//デッキの各コスト枚数
	public string countryIconName = null; //国のアイコン用
} 
