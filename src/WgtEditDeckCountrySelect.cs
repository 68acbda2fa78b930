/*
 * Drives a deck-edit panel where the player picks one of five countries and then opens a dialog to
 * create a deck for it. Start builds five country buttons in a grid and takes the parent panel's
 * button and sound managers. Init then fills the country data from a JSON response, sets up each
 * button and selects the first entry. SetCountryData turns a country post ID into an array index
 * and shows that country's description and lock state, then SetSelectCountry redraws the
 * highlight, exp bar and level. Every click handler acts only while the button manager's in-use
 * flag is false, and the deck type dialog is pushed onto and popped off the Android back-button
 * stack.
 */
using UnityEngine;
using System.Collections.Generic;

public class WgtEditDeckCountrySelect : MonoBehaviour {
	#region serialize

	[SerializeField] private GameObject BtnCountry;
	[SerializeField] private UIGrid scrollCountryGrid;
	/// <summary>
	/// Indexed by countryArrayID, so element 0 to 4 must match the order of the cases in
	/// SetCountryData.
	/// </summary>
	[SerializeField] private GameObject[] countryDesc = new GameObject[5];
	[SerializeField] private GameObject expBar;
	[SerializeField] private GameObject btnOk;
	[SerializeField] private GameObject btnNotOk;
	[SerializeField] private UILabel lblLevel;
	[SerializeField] private UILabel lblLockCountryDesc;
	[SerializeField] private TweenScale tweenDeckTypeWindow;

	#endregion

	private List<BtnEditDeckCountry> btnCountryList = new List<BtnEditDeckCountry>();
	private EditDeckCountryData[] countryData;

	private BtnManager btnManager;
	private SoundManager soundManager;
	private AudioClip seClip;

	/// <summary>
	/// countryPostID is the country ID that is sent to CreateNewDeck, while countryArrayID indexes
	/// the buttons, the country data and the descriptions.
	/// </summary>
	private int countryPostID;
	private int countryArrayID;

	void Start () {
		btnManager = GetComponentInParent<PnlEditDeckControl> ().GetBtnManager ();
		soundManager = GetComponentInParent<PnlEditDeckControl> ().GetSoundManager ();

		// Five buttons are made here, so Init can fill at most five country entries.
		for (int i = 0; i < 5; i++) {
			GameObject btnObj = Instantiate (BtnCountry);
			scrollCountryGrid.AddChild (btnObj.transform);
			btnObj.transform.localScale = Vector3.one;

			BtnEditDeckCountry btn = btnObj.GetComponent<BtnEditDeckCountry>();
			btnCountryList.Add (btn);
			btnObj = null;
		}

		countryPostID = CommonConst.POST_LAPIS; //初期値
	}

	public void Init (LitJson.JsonData jsonData) {
		// The last element of "data" holds the error message, so it is left out: six elements give
		// five countries.
		int num = jsonData ["data"].Count - 1; //Error_messageの部分
		countryData = new EditDeckCountryData [num];

		countryPostID = CommonConst.POST_LAPIS;

		tweenDeckTypeWindow.gameObject.SetActive(false);

		for (int i = 0; i < num; i++) {
			countryData[i] = new EditDeckCountryData ();

			countryData[i].id = int.Parse (jsonData ["data"] [i] ["id"].ToString());
			countryData[i].level = jsonData ["data"] [i] ["level"].ToString();
			countryData[i].expNow = float.Parse (jsonData ["data"] [i] ["exp"] ["now"].ToString());
			countryData[i].expFrom = float.Parse (jsonData ["data"] [i] ["exp"] ["from"].ToString());
			countryData[i].expNext = float.Parse (jsonData ["data"] [i] ["exp"] ["next"].ToString());
			countryData[i].unLock = int.Parse (jsonData ["data"] [i] ["unlock"].ToString());

			int ponNum = jsonData ["data"] [i] ["pon"].Count;
			countryData[i].ponDesc = new string[ponNum];
			for (int k = 0; k < ponNum; k++) {
				countryData[i].ponDesc[k] = jsonData ["data"] [i] ["pon"] [k] ["message"].ToString();
			}

			// Button i gets entry i, so the JSON order sets the button order.
			btnCountryList[i].Init (countryData[i].id, countryData[i].unLock);
		}

		// Shows the first country by default, which needs at least one entry.
		SetCountryData (countryData[0].id, countryData[0].unLock);
        btnCountryList[0].SetBrightActive(true);  //ボタン画像を光らせる

		// Clears the in-use flag so clicks are accepted once loading is done.
		btnManager.SetUsedBtn (false);
		PnlLoadingShort.self.LoadEnd();
	}

	//ボタン画像の処理
	private void SetSelectCountry () {
		for (int i = 0; i < btnCountryList.Count; i++) {
			btnCountryList[i].SetBrightActive(false);
		}
		btnCountryList[countryArrayID].SetBrightActive(true);

		//経験値ゲージ
		float scaleY = (countryData[countryArrayID].expNow - countryData[countryArrayID].expFrom) / (countryData[countryArrayID].expNext - countryData[countryArrayID].expFrom);
		expBar.transform.localScale = new Vector3 (1, scaleY, 1); 

		lblLevel.text = "Lv." + countryData[countryArrayID].level;
	}

	/// <summary>
	/// An ID that matches no case leaves countryArrayID at its previous value.
	/// </summary>
	public void SetCountryData (int county_id, int unLock_id) {
		countryPostID = county_id;

		for (int i = 0; i < countryDesc.Length; i++) 
		{
			countryDesc[i].SetActive(false);
		}
		lblLockCountryDesc.gameObject.SetActive(false);

		switch(countryPostID) {
		case CommonConst.POST_LAPIS:
			lblLockCountryDesc.text = "「PRACTICE」でLAPISに勝利することで使用可能になります。";
			countryArrayID = 0;
			break;
		case CommonConst.POST_TAOSIN:
			lblLockCountryDesc.text = "「PRACTICE」でTAOSINに勝利することで使用可能になります。";
			countryArrayID = 1;
			break;
		case CommonConst.POST_MAGNA:
			lblLockCountryDesc.text = "「PRACTICE」でMAGNAに勝利することで使用可能になります。";
			countryArrayID = 2;
			break;
		case CommonConst.POST_U:
			lblLockCountryDesc.text = "「PRACTICE」でE･G UNIONに勝利することで使用可能になります。";
			countryArrayID = 3;
			break;
		case CommonConst.POST_SHEDO:
			lblLockCountryDesc.text = "「PRACTICE」でSHEDOに勝利することで使用可能になります。";
			countryArrayID = 4;
			break;
		}
		countryDesc[countryArrayID].gameObject.SetActive(true);

		// Only 1 counts as unlocked; any other value shows the NotOk button and the lock hint.
		if (unLock_id == 1) {
			btnOk.SetActive (true);
			btnNotOk.SetActive (false);
			lblLockCountryDesc.gameObject.SetActive(false);
		} else {
			btnOk.SetActive (false);
			btnNotOk.SetActive (true);
			lblLockCountryDesc.gameObject.SetActive(true);
		}

		SetSelectCountry ();
	}

	//新規デッキ作成ダイアログを表示
	public void OnClickOpenDeckTypeDialog (GameObject btn_obj) {

		if (btnManager.GetUsedBtn () == false) {
			// The locked button is told apart by its object name and only plays the refusal sound.
			if (btn_obj.name != "BtnNotOk") {//countryが解放されているかどうか

				// Registers the close handler for the Android back button; it is popped again in
				// OnClickCloseDeckTypeDialog and OnClickCreateDeck.
				AndroidBackButtonMgr.self.Push(this, "OnClickCloseDeckTypeDialog");

				//効果音＆使用状態にする
				seClip = soundManager.GetSeCrip (SoundConfig.SE_Type.WINDOW_OPEN);
				soundManager.PlaySE (seClip, false, 1, false);
				btnManager.SetUsedBtn (true);

				tweenDeckTypeWindow.gameObject.SetActive(true);
				tweenDeckTypeWindow.enabled = true;
				// Resetting the tween replays the open animation each time the window opens.
				tweenDeckTypeWindow.ResetToBeginning();
			} else {

				//効果音
				seClip = soundManager.GetSeCrip (SoundConfig.SE_Type.NOT_PUSH);
				soundManager.PlaySE (seClip, false, 1, false);
			}
		}
	}

	//新規デッキ作成ダイアログを閉じる
	public void OnClickCloseDeckTypeDialog () {

		if (btnManager.GetUsedBtn () == false) {
			AndroidBackButtonMgr.self.Pop();
			//効果音
			seClip = soundManager.GetSeCrip (SoundConfig.SE_Type.WINDOW_CLOSE);
			soundManager.PlaySE (seClip, false, 1, false);
			
			tweenDeckTypeWindow.gameObject.SetActive(false);
		}
	}

	//Basic or Advance デッキを作成
	public void OnClickCreateDeck (GameObject btn_obj) {
		if (btnManager.GetUsedBtn () == false) {

			AndroidBackButtonMgr.self.Pop();

			//効果音＆使用状態にする
			seClip = soundManager.GetSeCrip (SoundConfig.SE_Type.OK);
			soundManager.PlaySE (seClip, false, 1, false);
			btnManager.SetUsedBtn (true);

			PnlEditDeckControl ctrl = GetComponentInParent<PnlEditDeckControl>();

			// "BtnBasic" creates a basic deck; any other button passes false.
			if (btn_obj.name == "BtnBasic") {
				ctrl.CreateNewDeck (countryPostID, true);
			} else {
				ctrl.CreateNewDeck (countryPostID, false);
			}
		}
	}

	//ソウルバースト説明ダイアログを表示
	public void OnClickOpenSoulDescDialog () {
		if (btnManager.GetUsedBtn () == false) {
			
			//使用状態にする
			btnManager.SetUsedBtn (true);

			// ダイアログロード
			GameObject dialogPref = Instantiate( Resources.Load<GameObject>("Prefabs/SceneMenu/Common/PnlSoulBurstDialog") ) as GameObject;

			// Hands the dialog the messages of the selected country together with the shared
			// managers.
			dialogPref.GetComponent< PnlSoulBurstDescDialog >().Init( countryData[countryArrayID].ponDesc, btnManager, soundManager );

			// ダイアログを子に追加
			dialogPref.transform.parent = this.gameObject.transform;
			dialogPref.transform.localPosition = Vector3.zero;
			dialogPref.transform.localScale = Vector3.one;
		}
	}
}
