/*
 * Describes a shop card as a Unity texture, effect object and audio clip, plus its type,
 * acquisition state and rarity from the nested enums; the outer class holds no state itself.
 */
using UnityEngine;

public class ShopData {
	
	
	public enum CARDTYPE {
		NONE,
		UNDERSIDE
	}
	
	public enum GETTYPE {
		NONE,NEW
	}
	
	public enum RARETYPE {
		COMMON,
		RARE,
		SUPERARE,
		GAMECHANGER
	}
	
	public ShopData() { }
	/// <summary>
	/// Being a struct, copying a CARDDATA copies its fields, but the Texture, GameObject and
	/// AudioClip fields still refer to shared objects.
	/// </summary>
	public struct CARDDATA {
		public string	cardName_;
		public int	newCard;
		public string	assetName_;
		
		public Texture	cardTex_;
		public Texture	cardTex_Sub;
		public Texture	backTex_;
		
		public CARDTYPE	cardType_;
		public GETTYPE	getType_;
		public RARETYPE	rareType_;
		
		public GameObject	effectTapObj;
		public GameObject	effectSpecialObj;
		public GameObject	effectBackObj;
		public GameObject	effectBackObjsub1;
		public GameObject	effectBackObjsub2;
		public GameObject	effectunderSideBackObj;
		public GameObject	effectunderSideMarkObj;
		public GameObject	effectTapBgObj;
		public GameObject	effectTapBgCardObj;
		public GameObject	effectTapFlashObj;
		
		public AudioClip	Voice;
	}
}
