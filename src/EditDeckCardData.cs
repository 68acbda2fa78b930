/*
 * Holds one card's data for deck editing: identifiers, cost, rarity, counts of copies owned and
 * placed in the deck or holder, and parallel lists of own IDs and indexes. It also holds the
 * card's texture and whether the card sits in the holder or the deck.
 */
using System.Collections.Generic;
using UnityEngine;

public class EditDeckCardData
{
	public enum CARD_TYPE
	{
		HOLDER,
		DECK
	}

	public string cardID;

	public string cardName;

	public int subject;

	public int costNum;

	public int rareNum;

	public int dustNum;

	public bool underSideFlg;

	public string usID;

	public bool notCrateFlg;

	public int haveCardNum;

	public int deckInCardNum;

	public int holderInCardNum;

	/// <summary>
	/// Created empty so callers can add entries without a null check.
	/// </summary>
	public List<string> ownIDList = new List<string>();

	public List<string> indexList = new List<string>();

	public Texture texCard;

	public int createBitNum;

	public int dustBitNum;

	public int useOtherDeckCardNum;

	public string voiceName;

	public string keywordText;

	public string ver;

	public CARD_TYPE cardType;
}
