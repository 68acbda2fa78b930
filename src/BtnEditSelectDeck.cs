/*
 * Drives one deck button in the deck list. Init fills its icon, name and card count from a
 * DeckSelectData. A tap does one of three things by deck type: nothing, switching the edit panel
 * to country selection, or opening the parent WgtEditDeckSelect's detail dialog. Holding the
 * button for 0.4 seconds asks the panel for the viewing deck through CreateReadDeckCard. The tap
 * and press handlers act only while the shared BtnManager flag is clear, and they rely on Start
 * having fetched control and btnManager.
 */
using UnityEngine;
using System.Collections;

public class BtnEditSelectDeck : MonoBehaviour {

	[SerializeField]
	private UILabel lblDeckName;
	[SerializeField]
	private UILabel lblCardNum;
	[SerializeField]
	private GameObject lblEmpty;
	[SerializeField]
	private UISprite sprCountryIcon;
	[SerializeField]
	private GameObject sprNotFinish;
	
	private PnlEditDeckControl control;
	private BtnManager btnManager;
	private AudioClip seClip;
	
	/// <summary>
	/// This is the same object later handed to OpenDeckDescDialog, so SetDeckName also changes the
	/// data the dialog holds.
	/// </summary>
	private DeckSelectData deckData;
	/// <summary>
	/// Position of this button in the parent's deckList; it is passed to control as the delete ID.
	/// </summary>
	private int listID;	//ID
	
	void Awake(){
	}
	// Use this for initialization
	void Start () {
		control = GetComponentInParent<PnlEditDeckControl>();
		btnManager = control.GetBtnManager();
	}
	
	void OnDestroy(){
		control = null;
		btnManager = null;
	}
	
	public void Init(DeckSelectData data , int list_id){
		deckData = data;
		listID = list_id;
		// Every part is shown first. The default case below hides them again when countryID is not
		// 2 to 6, leaving only the empty label.
		sprCountryIcon.gameObject.SetActive(true);
		lblDeckName.gameObject.SetActive(true);
		lblCardNum.gameObject.SetActive(true);
		lblEmpty.gameObject.SetActive(false);
		switch (data.countryID){
		case 2 :
			sprCountryIcon.spriteName = "LAPIS_01";
			break;
		case 3 :
			sprCountryIcon.spriteName = "TAOSIN_01";
			break;
		case 4 :
			sprCountryIcon.spriteName = "SHEDO_01";
			break;
		case 5 :
			sprCountryIcon.spriteName = "MAGNA_01";
			break;
		case 6 :
			sprCountryIcon.spriteName = "EG-UNION_01";
			break;
		default :
			lblEmpty.SetActive(true);
			sprCountryIcon.gameObject.SetActive(false);
			lblDeckName.gameObject.SetActive(false);
			lblCardNum.gameObject.SetActive(false);
			sprNotFinish.gameObject.SetActive(false);
			break;
		}
		// With 40 cards the count is white and the unfinished marker is hidden. With fewer, e.g.
		// 35, the count reads "35/40" in red and the marker shows, but only while the empty label
		// is hidden.
		if(deckData.deckName != null){
			lblDeckName.text = deckData.deckName;
			lblCardNum.text = deckData.cardNum + "/40";
			if(deckData.cardNum == 40){	//40枚揃っているか否か
				lblCardNum.color = Color.white;
				sprNotFinish.gameObject.SetActive(false);
			}else{
				if(!lblEmpty.activeSelf){
					sprNotFinish.gameObject.SetActive(true);
				}
				lblCardNum.color = Color.red;
			}
		}
	}
	
	/// <summary>
	/// デッキ選択
	/// </summary>
	public void OnClickDeck(){
		if(!btnManager.GetUsedBtn()){
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK , false , 1.0f);
			WgtEditDeckSelect selectWgt = GetComponentInParent<WgtEditDeckSelect>();
			// The deck number is recorded for every type, including type 0, which otherwise does
			// nothing.
			control.SetSelectDeckID(deckData.deckNo);
			switch (deckData.deckType){
				case 0 :
					//何も無し
					break;
				case 1 :	//新規デッキ
					control.SetEditDeckMode(PnlEditDeckControl.EDIT_DECK_PHASE.COUNTRY_SELECT_MODE);
					break;
				case 2 :	//基本外交デッキ
				case 3 :	//じぶん外交デッキ
					// Locks input while the detail dialog opens;
					// WgtEditDeckSelect.OnFinishedDeckDespDialog clears it.
					btnManager.SetUsedBtn(true);
					control.SetSelectCountryID(deckData.countryID);
					// listID, the slot in the list rather than deckNo, is stored as the delete ID.
					control.SetDeleteDeckID(listID);
					selectWgt.OpenDeckDescDialog(this , deckData);
					break;
			}
		}
	}
	
	/// <summary>
	/// デッキ名変更
	/// </summary>
	/// <param name="deck_name">Deck name.</param>
	public void SetDeckName(string deck_name){
		// Writes into the shared DeckSelectData, so WgtEditDeckSelect.OnSubmitDeckName then sees
		// this name as the stored one.
		deckData.deckName = deck_name;
		lblDeckName.text = deckData.deckName;
	}
	
	/// <summary>
	/// 長押し開始
	/// </summary>
	public void OnPressDeckBtn(){
		if(!btnManager.GetUsedBtn()){
			// Started by name so that OnReleaseDeckBtn can stop it with the same string. Releasing
			// within 0.4 seconds cancels the long press.
			StartCoroutine("LongPressDeckBtn");
		}
	}
	
	/// <summary>
	/// 長押し時（閲覧デッキ作成）
	/// </summary>
	/// <returns>The deck button.</returns>
	IEnumerator LongPressDeckBtn () {
		yield return new WaitForSeconds (0.4f);
		// Only a full 40-card deck can be viewed; any other count just gets the refusal sound.
		if(deckData.cardNum == 40){
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK , false , 1.0f);
			control.SetSelectDeckID(deckData.deckNo);
			control.SetSelectCountryID(deckData.countryID);
			control.CreateReadDeckCard();
		}else{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.NOT_PUSH , false , 1.0f);
		}
	}
	
	/// <summary>
	/// 長押し停止
	/// </summary>
	public void OnReleaseDeckBtn(){
		StopCoroutine("LongPressDeckBtn");
	}
}
