/*
 * Shows the player's deck list and the detail dialog for one deck. Init parses deck entries from
 * JSON, spawning list buttons once for deck types 1 and 3, filling them in order and sorting the
 * grid by object name. A tap on a list button calls OpenDeckDescDialog, which fills the dialog
 * from the shared DeckSelectData and starts its open tween. OnFinishedDeckDespDialog then clears
 * the input lock and animates the cost bars. Dialog buttons lead through PnlEditDeckControl to
 * card selection, deletion, renaming, the viewing deck or the card list.
 */
using UnityEngine;
using System.Collections.Generic;

public class WgtEditDeckSelect : MonoBehaviour {

	[SerializeField]
	private GameObject playerDeck;
	[SerializeField]
	private UIGrid gridDeck;
	
	[SerializeField]
	private TweenScale deckDespDialog;
	[SerializeField]
	private UISprite sprCountryIcon;
	[SerializeField]
	private UILabel lblCountryName;
	[SerializeField]
	private UILabel lblSubject;
	[SerializeField]
	private GameObject expBar;
	[SerializeField]
	private UILabel lblLevel;
	[SerializeField]
	private TweenScale[] tweenCostBar = new TweenScale[9];
	[SerializeField]
	private UILabel[] lblCostCardNum = new UILabel[9];
	[SerializeField]
	private UILabel lblPonDesc;
	[SerializeField]
	private GameObject[] btnReadDeck = new GameObject[2];
	[SerializeField]
	private UILabel lblSelectDeckName;

	private PnlEditDeckControl control;
	/// <summary>
	/// The button that opened the dialog; UpdateDeckName writes the edited name back through it.
	/// </summary>
	private BtnEditSelectDeck selectBtnDeck;
	/// <summary>
	/// Same object as that button's deck data, so a rename through either one is seen by both.
	/// </summary>
	private DeckSelectData selectDeckData;
	private string selectLevelObjName;
	private BtnManager btnManager;
	private AudioClip seClip;
	
	/// <summary>
	/// Spawned on the first Init and reused on later calls; each index matches the list_id given to
	/// its button.
	/// </summary>
	private List<GameObject> deckList = new List<GameObject> ();

	void Start () {
		btnManager = GetComponentInParent<PnlEditDeckControl>().GetBtnManager();
	}
	
	public void Init(LitJson.JsonData jsonData){
		
		// Buttons are created only while the list is empty, one per entry of deck type 1 or 3, so
		// later Init calls refill the existing buttons.
		if(deckList.Count == 0){
			for(int i = 0 ; i < jsonData["data"].Count ; i ++){
				int deck_type = int.Parse(jsonData["data"][i]["deck_type"].ToString());
				if(deck_type == 1 || deck_type == 3){
					GameObject deck_obj;
					deck_obj = Instantiate(playerDeck) as GameObject;
					gridDeck.AddChild(deck_obj.transform);
					deck_obj.transform.localScale = Vector3.one;
					deckList.Add(deck_obj);
					deck_obj = null;
				}
			}
		}
		
		int count = 0;
		for(int i = 0 ; i < jsonData["data"].Count ; i ++){
			DeckSelectData deckData = new DeckSelectData();
			deckData.deckNo = int.Parse(jsonData["data"][i]["deck_no"].ToString());
			deckData.deckType = int.Parse(jsonData["data"][i]["deck_type"].ToString());
			deckData.countryID = int.Parse(jsonData["data"][i]["country_id"].ToString());
			deckData.cardNum = int.Parse(jsonData["data"][i]["card_num"].ToString());
			deckData.deckName = jsonData["data"][i]["name"].ToString();
			deckData.level= jsonData["data"][i]["country"]["level"].ToString();
			deckData.expNow = float.Parse(jsonData["data"][i]["country"]["exp"].ToString());
			deckData.expFrom = float.Parse(jsonData["data"][i]["country"]["exp_from"].ToString());
			deckData.expNext = float.Parse(jsonData["data"][i]["country"]["exp_next"].ToString());
			int ponNum = jsonData["data"][i]["pon"].Count;
			deckData.ponDesc = new string[ponNum];
			for(int j = 0 ; j < ponNum; j ++){
				deckData.ponDesc[j] = jsonData["data"][i]["pon"][j]["message"].ToString();			
			}
			int card_num = int.Parse(jsonData["data"][i]["card_num"].ToString());
			
			// Cost counts are read only for decks with cards; an empty deck keeps all nine slots
			// at zero.
			if(0 < card_num){
				for(int k = 0 ; k < jsonData["data"][i]["cost_list"].Count ; k ++){
					int num = int.Parse(jsonData["data"][i]["cost_list"][k]["cost"].ToString());
					// Costs above 8 share the last slot, so cost 10 goes to index 8.
					if(8 < num){
						num = 8;
					}
					deckData.costCardNum[num] = int.Parse(jsonData["data"][i]["cost_list"][k]["num"].ToString());
				}
			}
			// Only types 1 and 3 fill a button, matching the creation loop above, and count walks
			// deckList in JSON order.
			if(deckData.deckType == 1 || deckData.deckType == 3){
				if(deckData.deckType == 3){
					// The name feeds the grid's custom sort: type 3 becomes BtnDeckName1_n and
					// type 1 becomes BtnDeckName2_n, so the first type-3 entry is BtnDeckName1_0.
					deckList[count].name = "BtnDeckName1_" + count;
				}else{
					deckList[count].name = "BtnDeckName2_" + count;
				}
				deckList[count].GetComponent<BtnEditSelectDeck>().Init(deckData , count);
				count ++;
			}
		}
		gridDeck.onCustomSort = PnlEditDeckControl.SortByObjectName;
		gridDeck.Reposition();
		
		// control is set here and used later by the delete, rename and read-deck handlers.
		control = GetComponentInParent<PnlEditDeckControl>();
		gridDeck.GetComponentInParent<UIScrollView>().ResetPosition();
		
		PnlFirstTutorial.DispFirstTimeTutorial(gameObject, PnlFirstTutorial.TUTORIAL_DISP_ID.DECK_1);	//デッキ1・初回チュートリアル表示
		
		btnManager.SetUsedBtn(false);
	}
		
	/// <summary>
	/// Refills one slot from a single deck object under "data" rather than an array, reading only
	/// number, type, country and name. It names the slot with the BtnDeckName2_ prefix before
	/// sorting again.
	/// </summary>
	public void ResetDeck(int list_id, LitJson.JsonData jsonData){
		DeckSelectData deckData = new DeckSelectData();
		deckData.deckNo = int.Parse(jsonData["data"]["deck_no"].ToString());
		deckData.deckType = int.Parse(jsonData["data"]["deck_type"].ToString());
		deckData.countryID = int.Parse(jsonData["data"]["country_id"].ToString());
		deckData.deckName = jsonData["data"]["name"].ToString();
		deckList[list_id].name = "BtnDeckName2_" + list_id;
		deckList[list_id].GetComponent<BtnEditSelectDeck>().Init(deckData , list_id);
		gridDeck.onCustomSort = PnlEditDeckControl.SortByObjectName;
		gridDeck.Reposition();
		btnManager.SetUsedBtn(false);
		PnlLoadingShort.self.LoadEnd();
	}

	public void OpenDeckDescDialog(BtnEditSelectDeck instance , DeckSelectData data){
		// Pushed here and popped in OnClickCloseDeckDespDialog, so the back button closes this
		// dialog.
		AndroidBackButtonMgr.self.Push(this , "OnClickCloseDeckDespDialog");
		selectBtnDeck = instance;
		selectDeckData = data;
		lblSelectDeckName.text = selectDeckData.deckName;
		lblLevel.text = "Lv." + selectDeckData.level;
		// Also resets the UIInput value, discarding any unsubmitted edit.
		ResetDeckName();
		// A non-positive expNext leaves the bar empty. Otherwise, e.g., expNow 30, expFrom 20 and
		// expNext 60 give 10/40 = 0.25.
		if(0 < selectDeckData.expNext){
			float levelScale = (selectDeckData.expNow - selectDeckData.expFrom) / (selectDeckData.expNext - selectDeckData.expFrom);
			expBar.transform.localScale = new Vector3(1 , levelScale , 1);
		}else{
			expBar.transform.localScale = new Vector3(1 , 0 , 1);
		}
		switch (selectDeckData.countryID){
			case 2 :	//LAPIS
				sprCountryIcon.spriteName = "LAPIS_02";
				lblCountryName.text = "LAPIS";
				lblSubject.text = "生物学・機械工学";
				lblPonDesc.text = "RAGE（強化）";
				break;
			case 3 :	//TAOSIN
				sprCountryIcon.spriteName = "TAOSIN_02";
				lblCountryName.text = "TAOSIN";
				lblSubject.text = "機械工学・文化学";
				lblPonDesc.text = "SALVAGE（蘇生）";
				break;
			case 5 :	//MAGNA
				sprCountryIcon.spriteName = "MAGNA_02";
				lblCountryName.text = "MAGNA";
				lblSubject.text = "医学・化学";
				lblPonDesc.text = "HEAL（回復）";
				break;
			case 6 :	//E･G UNION
				sprCountryIcon.spriteName = "EG-UNION_02";
				lblCountryName.text = "E･G UNION";
				lblSubject.text = "化学・生物学";
				lblPonDesc.text = "DOWN（弱体）";
				break;
			case 4 :	//SHEDO
				sprCountryIcon.spriteName = "SHEDO_02";
				lblCountryName.text = "SHEDO";
				lblSubject.text = "文化学・医学";
				lblPonDesc.text = "SUMMON（召喚）";
				break;
		}
		// Bars start flat with zero counts; their real heights are set once the open tween
		// finishes.
		for(int i = 0 ; i < tweenCostBar.Length ; i ++){
			tweenCostBar[i].transform.localScale = Vector3.zero;
			tweenCostBar[i].to = new Vector3(1.0f , 0f , 1.0f);
			lblCostCardNum[i].text = "0";
		}
		// A full 40-card deck shows the first read button; any other count shows the second.
		if(selectDeckData.cardNum == 40){
			btnReadDeck[0].SetActive(true);
			btnReadDeck[1].SetActive(false);
		}else{
			btnReadDeck[0].SetActive(false);
			btnReadDeck[1].SetActive(true);
		}
		// ResetToBeginning replays the open tween from its start on every opening.
		deckDespDialog.gameObject.SetActive(true);
		deckDespDialog.enabled = true;
		deckDespDialog.ResetToBeginning();
	}

	
	public void OnFinishedDeckDespDialog(){
		// Clears the lock set by BtnEditSelectDeck.OnClickDeck when it opened this dialog.
		btnManager.SetUsedBtn(false);
		int a = 0;
		// Bars are scaled against the largest count, so counts 2, 6 and 4 give 0.33, 1 and 0.67.
		float max = 0.0f;
		for(int i = 0 ; i < 9 ; i ++){
			if(max < selectDeckData.costCardNum[i]){
				max = selectDeckData.costCardNum[i];
			}
		}
		for(int i = 0 ; i < 9 ; i ++){
			tweenCostBar[i].to = new Vector3(1.0f , 0f , 1.0f);
			// Zero counts keep a flat bar, which also avoids dividing by a zero max when every
			// slot is empty.
			if(selectDeckData.costCardNum[a] != 0){
				float scale = selectDeckData.costCardNum[a] / max;
				tweenCostBar[i].to = new Vector3(1.0f , scale , 1.0f);
			}
			lblCostCardNum[i].text = selectDeckData.costCardNum[a].ToString();
			a ++;
			// Each bar's tween is restarted with its new target height.
			tweenCostBar[i].enabled = true;
			tweenCostBar[i].ResetToBeginning();
		}
	}
	
	public void OnClickOkDeckDespDialog(){
		if(!btnManager.GetUsedBtn()){
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK , false , 1.0f);
			control = GetComponentInParent<PnlEditDeckControl>();
			deckDespDialog.gameObject.SetActive(false);
			// Moves the panel to card selection for the deck recorded by
			// BtnEditSelectDeck.OnClickDeck.
			control.SetEditDeckMode(PnlEditDeckControl.EDIT_DECK_PHASE.SELECT_CARD_MODE);
		}
	}
	
	/// <summary>
	/// スキル説明ダイアログ起動
	/// </summary>
	public void OnClickOpenSoulBurstDialog(){
		if(!btnManager.GetUsedBtn()){
			// Locks input before spawning the skill dialog, which also receives btnManager.
			btnManager.SetUsedBtn(true);
			GameObject ins = Instantiate(Resources.Load<GameObject>("Prefabs/SceneMenu/Common/PnlSoulBurstDialog")) as GameObject;
			ins.GetComponent<PnlSoulBurstDescDialog>().Init(selectDeckData.ponDesc , btnManager , SoundManager.Instance);
			ins.transform.parent = gameObject.transform;
			ins.transform.localPosition = Vector3.zero;
			ins.transform.localScale = Vector3.one;
		}
	}
	
	/// <summary>
	/// デッキ詳細ウィンドウ閉じる
	/// </summary>
	public void OnClickCloseDeckDespDialog(){
		if(!btnManager.GetUsedBtn()){
			AndroidBackButtonMgr.self.Pop();
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE , false , 1.0f);
			deckDespDialog.gameObject.SetActive(false);
		}
	}
	
	public void OnClickDeleteDeckDespDialog(){
		if(!btnManager.GetUsedBtn()){
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK , false , 1.0f);
			// Two-button confirmation; DeleteDeck runs only through its OK callback.
			CommonDialogData dialogData = new CommonDialogData();
			dialogData.title = "デッキ削除";
			dialogData.text = "使用中のデッキです\n";
			dialogData.text += "「" + lblSelectDeckName.text + "」を削除しますか？";
			dialogData.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.TWO;
			dialogData.okCallback = DeleteDeck;
			control.GetCommonDialogManager().CreateCommonDialog(dialogData , AppConfig.DIALOG_TYPE.COMMON);
			dialogData = null;
		}
	}
	
	private void DeleteDeck(){
		control = GetComponentInParent<PnlEditDeckControl>();
		// Deletes through control, which received this slot's list index as the delete ID in
		// BtnEditSelectDeck.OnClickDeck.
		control.DeleteDeck();
		deckDespDialog.gameObject.SetActive(false);
	}

	public void OnSubmitDeckName(){
		// Only a changed name is passed to control.ChangeDeckName, with input locked first.
		if(selectDeckData.deckName != lblSelectDeckName.text){
			btnManager.SetUsedBtn(true);
			control.ChangeDeckName(lblSelectDeckName.text);
		}
	}
	
	public void OnClickOpenReadDeck(GameObject btn_obj){
		if(!btnManager.GetUsedBtn()){
			// Only the button named BtnRead opens the viewing deck; any other button gets the
			// refusal sound.
			if(btn_obj.name == "BtnRead"){
				SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK , false , 1.0f);
				btnManager.SetUsedBtn(true);
				control.CreateReadDeckCard();
			}else{
				SoundManager.Instance.PlaySE(SoundConfig.SE_Type.NOT_PUSH , false , 1.0f);
			}
		}
	}
	
	public void UpdateDeckName(){
		// Unity's bool check skips this when no deck has been opened or the button has been
		// destroyed.
		if(selectBtnDeck){
			selectBtnDeck.SetDeckName(lblSelectDeckName.text);
		}
	}
	
	public void ResetDeckName(){
		// Both the label and the UIInput value are set, so the input field matches the stored
		// name.
		UIInput wgt = lblSelectDeckName.GetComponent<UIInput>();
		lblSelectDeckName.text = selectDeckData.deckName;
		wgt.value = selectDeckData.deckName;
	}
	private void SetDeckName(string name){
		lblSelectDeckName.text = name;
	}
	
	public void OnClickGotoCraft(){
		if(!btnManager.GetUsedBtn()){
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK , false , 1.0f);
			control = GetComponentInParent<PnlEditDeckControl>();
			// Switches the panel to the card list mode.
			control.SetEditDeckMode(PnlEditDeckControl.EDIT_DECK_PHASE.CARD_LIST_MODE);
		}
	}


}
