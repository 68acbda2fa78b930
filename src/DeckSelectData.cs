/*
 * Plain holder for one deck's list and detail data, filled from JSON by WgtEditDeckSelect;
 * costCardNum has nine cost slots.
 */
using UnityEngine;

public class DeckSelectData {
	public int deckNo;			//プレイヤーのデッキNo
	public int deckType;		//デッキタイプ
	public int countryID;	//国ID
	public string deckName;	// デッキ名
	public int cardNum;			//カード枚数
	public string level;
	public string[] ponDesc;
	public float expNow;
	public float expFrom;
	public float expNext;
	public int[] costCardNum = new int[9];
}
