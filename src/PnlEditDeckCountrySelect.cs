/*
 * Builds the country picker for a new deck. Init spawns five country buttons, parses each
 * country's level, experience, unlock flag and skill messages from JSON, and selects the first
 * one. SetCountryData maps a country ID to a slot index, which picks the description panel,
 * highlighted button, experience bar and level label, and it shows the OK or locked button by the
 * unlock flag. The deck-type dialog then leads to PnlEditDeckControl.CreateNewDeck with the chosen
 * country ID. Handlers act only while the shared BtnManager flag is clear, and opening a dialog
 * sets it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PnlEditDeckCountrySelect : MonoBehaviour {

	[SerializeField]
	private GameObject BtnCountry;
	[SerializeField]
	private UIGrid scrollCountryGrid;

	[SerializeField]
	private GameObject expBar;
	[SerializeField]
	private GameObject btnOk;
	[SerializeField]
	private GameObject btnNotOk;
	[SerializeField]
	private UILabel lblLevel;
	[SerializeField]
	private GameObject[] countryDesc = new GameObject[5];
	[SerializeField]
	private UILabel lblLockCountryDesc;
	[SerializeField]
	private TweenScale tweenDeckTypeWindow;
	
	/// <summary>
	/// 国ごとのデータ保存
	/// </summary>
	private EditDeckCountryData[] countryData;

	/// <summary>
	/// Filled in Init in creation order; the same countryArrayID index is used for this list and
	/// for countryData.
	/// </summary>
	private List<BtnEditDeckCountry> btnCountryList = new List<BtnEditDeckCountry>();
	private BtnManager btnManager;
	private AudioClip seClip;

	/// <summary>
	/// 選択した国のID保存
	/// </summary>
	private int countryPostID;
	/// <summary>
	/// Slot index derived from countryPostID in SetCountryData; it indexes countryDesc,
	/// btnCountryList and countryData together.
	/// </summary>
	private int countryArrayID;

	void Start () {
	}

	public void Init(LitJson.JsonData jsonData){
		
		btnManager = GetComponentInParent<PnlEditDeckControl>().GetBtnManager();
		countryPostID = 2;
		// Exactly five buttons are made whatever the JSON holds; the loop below initialises one
		// per parsed country.
		for(int i = 0 ; i < 5 ; i ++){
			GameObject ins;
			ins = Instantiate(BtnCountry) as GameObject;
			scrollCountryGrid.AddChild(ins.transform);
			ins.transform.localScale = Vector3.one;
			BtnEditDeckCountry wgt = ins.GetComponent<BtnEditDeckCountry>();
			btnCountryList.Add(wgt);
			ins = null;
		}
		// The last element of "data" is not read, so e.g. 6 entries give 5 countries.
		int countryNum = jsonData["data"].Count - 1;	//非公開グループ除く
		countryData = new EditDeckCountryData[countryNum];
		countryPostID = 2;
		tweenDeckTypeWindow.gameObject.SetActive(false);
		for(int i = 0 ; i < countryNum ; i ++){
			countryData[i] = new EditDeckCountryData();
			countryData[i].id = int.Parse(jsonData["data"][i]["id"].ToString());
			countryData[i].level = jsonData["data"][i]["level"].ToString();
			countryData[i].expNow = float.Parse(jsonData["data"][i]["exp"]["now"].ToString());
			countryData[i].expFrom = float.Parse(jsonData["data"][i]["exp"]["from"].ToString());
			countryData[i].expNext = float.Parse(jsonData["data"][i]["exp"]["next"].ToString());
			// SetCountryData compares unLock with 1; any other value marks the country as locked.
			countryData[i].unLock = int.Parse(jsonData["data"][i]["unlock"].ToString());
			int ponNum = jsonData["data"][i]["pon"].Count;
			countryData[i].ponDesc = new string[ponNum];
			for(int j = 0 ; j < ponNum ; j ++){
				countryData[i].ponDesc[j] = jsonData["data"][i]["pon"][j]["message"].ToString();
			}
			btnCountryList[i].Init(countryData[i].id , countryData[i].unLock);
		}
		
		// Starts with the first parsed country selected and highlighted.
		SetCountryData(countryData[0].id , countryData[0].unLock);
		btnCountryList[0].SetBrightActive(true);
		
		PnlFirstTutorial.DispFirstTimeTutorial(gameObject, PnlFirstTutorial.TUTORIAL_DISP_ID.DECK_3);	//デッキ3・初回チュートリアル表示
		
		// Clears the input lock so the picker accepts taps once loaded, then ends the loading
		// indicator.
		btnManager.SetUsedBtn(false);
		
		PnlLoadingShort.self.LoadEnd();
	}
	
	private void SetSelectCountry(){
		
		// Unhighlights every button before lighting only the selected one.
		for(int i = 0 ; i < btnCountryList.Count ; i ++){
			btnCountryList[i].SetBrightActive(false);
		}
		btnCountryList[countryArrayID].SetBrightActive(true);
		// Bar height is progress within the current level: expNow 150, expFrom 100 and expNext 200
		// give (150-100)/(200-100) = 0.5.
		float expScale = (countryData[countryArrayID].expNow - countryData[countryArrayID].expFrom) / 
						(countryData[countryArrayID].expNext - countryData[countryArrayID].expFrom);
		expBar.transform.localScale = new Vector3(1 , expScale , 1);
		lblLevel.text = "Lv." + countryData[countryArrayID].level;
	}
	
	public void SetCountryData(int county_id ,int unLock_id){
		countryPostID = county_id;
		for(int i = 0 ; i < countryDesc.Length ; i ++){
			countryDesc[i].SetActive(false);
		}
		lblLockCountryDesc.gameObject.SetActive(false);
		// IDs 2, 3, 5, 6 and 4 map to slots 0 to 4, which is not ID order. An ID outside these
		// five leaves countryArrayID at its previous value.
		switch (countryPostID){
			case 2 :	//LAPIS
				lblLockCountryDesc.text = "「PRACTICE」でLAPISに勝利することで使用可能になります。";
				countryArrayID = 0;
				break;
			case 3 :	//TAOSIN
				lblLockCountryDesc.text = "「PRACTICE」でTAOSINに勝利することで使用可能になります。";
				countryArrayID = 1;
				break;
			case 5 :	//MAGNA
				lblLockCountryDesc.text = "「PRACTICE」でMAGNAに勝利することで使用可能になります。";
				countryArrayID = 2;
				break;
			case 6 :	//E･G UNION
				lblLockCountryDesc.text = "「PRACTICE」でE･G UNIONに勝利することで使用可能になります。";
				countryArrayID = 3;
				break;
			case 4 :	//SHEDO
				lblLockCountryDesc.text = "「PRACTICE」でSHEDOに勝利することで使用可能になります。";
				countryArrayID = 4;
				break;
		}
		countryDesc[countryArrayID].gameObject.SetActive(true);
		
		// Only unLock_id 1 shows the OK button; anything else shows the not-OK button and the lock
		// text.
		if(unLock_id == 1){
			btnOk.SetActive(true);
			btnNotOk.SetActive(false);
			lblLockCountryDesc.gameObject.SetActive(false);
		}else{
			btnOk.SetActive(false);
			btnNotOk.SetActive(true);
			lblLockCountryDesc.gameObject.SetActive(true);
		}
		SetSelectCountry();
	}
	
	/// <summary>
	/// デッキ作成テイクン起動
	/// </summary>
	/// <param name="btn_obj"></param>
	public void OnClickOpenDeckTypeDialog(GameObject btn_obj){
		if(!btnManager.GetUsedBtn()){
			// The not-OK button also routes here and only gets the refusal sound.
			if(btn_obj.name != "BtnNotOk"){
				// Registers the close handler with the back-button stack;
				// OnClickCloseDeckTypeDialog and OnClickCreateDeck both pop it.
				AndroidBackButtonMgr.self.Push(this , "OnClickCloseDeckTypeDialog");
				SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN , false , 1.0f);
				// Input stays locked until OnFinishedTweenDialog clears it.
				btnManager.SetUsedBtn(true);
				tweenDeckTypeWindow.gameObject.SetActive(true);
				tweenDeckTypeWindow.enabled = true;
				tweenDeckTypeWindow.ResetToBeginning();
			}else{
				SoundManager.Instance.PlaySE(SoundConfig.SE_Type.NOT_PUSH , false , 1.0f);
			}
		}
	}
	
	/// <summary>
	/// デッキ作成テイクン閉じる
	/// </summary>
	public void OnClickCloseDeckTypeDialog(){
		if(!btnManager.GetUsedBtn()){
			AndroidBackButtonMgr.self.Pop();
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE , false , 1.0f);
			tweenDeckTypeWindow.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 新規デッキ生成
	/// </summary>
	/// <param name="btn_obj">Button object.</param>
	public void OnClickCreateDeck(GameObject btn_obj){
		if(!btnManager.GetUsedBtn()){
			// Pops the entry pushed when the deck-type dialog opened.
			AndroidBackButtonMgr.self.Pop();
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK , false , 1.0f);
			// The lock is not released here; it stays set while the panel creates the deck.
			btnManager.SetUsedBtn(true);
			PnlEditDeckControl control = GetComponentInParent<PnlEditDeckControl>();
			// BtnBasic creates the deck with true; every other button passes false.
			if(btn_obj.name == "BtnBasic"){
				control.CreateNewDeck(countryPostID , true);
			}else{
				control.CreateNewDeck(countryPostID , false);
			}
		}
	}
	
	/// <summary>
	/// スキル説明ダイアログ起動
	/// </summary>
	public void OnClickOpenSoulDescDialog(){
		if(!btnManager.GetUsedBtn()){
			// Locks input before the prefab is spawned; the dialog receives btnManager as well.
			btnManager.SetUsedBtn(true);
			GameObject ins = Instantiate(Resources.Load<GameObject>("Prefabs/SceneMenu/Common/PnlSoulBurstDialog")) as GameObject;
			// Passes the skill messages of the currently selected country slot.
			ins.GetComponent<PnlSoulBurstDescDialog>().Init(countryData[countryArrayID].ponDesc , btnManager , SoundManager.Instance);
			ins.transform.parent = gameObject.transform;
			ins.transform.localPosition = Vector3.zero;
			ins.transform.localScale = Vector3.one;
		}
	}
	
	public void OnFinishedTweenDialog(){
		btnManager.SetUsedBtn(false);
	}
}
