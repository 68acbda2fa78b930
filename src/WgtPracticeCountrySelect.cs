/*
 * Shows the practice-battle country picker for the chosen deck. Init fills in the deck's icon,
 * name, level and experience, marks locked enemy countries from the unlock_list JSON and slides
 * the widget in. Tapping a country opens a confirmation dialog whose label depends on that
 * country's unlock flag. Confirming stores the country and the practice game type in
 * TCGCommon.connectData before asking the panel control to start matching.
 */
using UnityEngine;

using LitJson;

public class WgtPracticeCountrySelect : MonoBehaviour {

	// PublicVariable
	// SerializeField
	[SerializeField]
	private UISprite sprSelectDeckCountryIcon;
	
	[SerializeField]
	private UILabel lblSelectDeckName;
	
	[SerializeField]
	private UISprite[] btnEnemyCountry = new UISprite[5];
	
	[SerializeField]
	private GameObject expBar;
	
	[SerializeField]
	private UILabel lblCountryLevel;
	
	[SerializeField]
	private UILabel lblCountryNextExp;
	
	[SerializeField]
	private TweenScale tweenCheckDialog;
	
	[SerializeField]
	private UILabel lblSelectDeckName_Dialog;
	
	[SerializeField]
	private UILabel lblSelectEnemyCountry_Dialog;
	
	[SerializeField]
	private UILabel lblSelectFirstEnemyCountry_Dialog;

	// PrivateVariable
	private PnlBattleSettingControl battleSettingControl = null;
	private AppConfig.COUNTRY_TYPE countryType;
	private BtnManager btnManager = null;
	private AudioClip seClip = null;
	private BattleSettingDeckData selectDeckData;

	/// <summary>
	/// An unlock value equal to this means locked. Any other value counts as unlocked.
	/// </summary>
	private const int LOCK_COUNTRY = 0;
	private JsonData jsonData;

	// ----------------------------------------------------------
	// ゲーム起動してから1度だけ通るルート
	private void Start(){
	}

	// ----------------------------------------------------------
	// インスタンス作成時に1度だけ通るルート
	public void Init(PnlBattleSettingControl con, LitJson.JsonData json_data,  BattleSettingDeckData deck_data ){

		battleSettingControl = con;
		btnManager = battleSettingControl.GetBtnManager();
		jsonData = json_data;
		selectDeckData = deck_data;

		//デッキ情報
		sprSelectDeckCountryIcon.spriteName = selectDeckData.countryIconName;
		lblSelectDeckName.text = selectDeckData.deckName;
		lblCountryLevel.text = "Lv." + selectDeckData.Level.ToString();
		// Remaining experience with thousands separators. For example, expNext 12000 and expNow
		// 10500 give "NEXT 1,500".
		lblCountryNextExp.text = "NEXT "+string.Format("{0:#,##0}",selectDeckData.expNext - selectDeckData.expNow );
		
		// Progress within the level sets the bar's vertical scale. For example, from 10000, now
		// 10500 and next 12000 give 500/2000 = 0.25.
		float expRate = (selectDeckData.expNow - selectDeckData.expFrom) / (selectDeckData.expNext - selectDeckData.expFrom);
		expBar.transform.localScale = new Vector3(1,expRate,1);  
		
		//解放状況
		//今は直接配列で挿し込み
		int unlockListCount = jsonData["data"]["unlock_list"].Count;
		// Button n is paired with unlock_list key n + 2, so button 0 reads key "2" and button 1
		// reads key "3". The list must have no more entries than btnEnemyCountry has slots.
		int unlockList_id = 2;
		for(int country_id = 0; country_id < unlockListCount; country_id++){
			int lock_flg = int.Parse(jsonData["data"]["unlock_list"][unlockList_id.ToString()]["unlock"].ToString());
			if(lock_flg == LOCK_COUNTRY){
				//ロックされていたらスプライトを変更
				switch(unlockList_id ){
				case (int)TCGCommon.COUNTRY.TAOSIN:
					btnEnemyCountry[country_id].spriteName = "practice_taosin_02";
					break;
				case (int)TCGCommon.COUNTRY.MAGNA:
					btnEnemyCountry[country_id].spriteName = "practice_magna_02";
					break;
				case (int)TCGCommon.COUNTRY.UNION:
					btnEnemyCountry[country_id].spriteName = "practice_egunion_02";
					break;
				case (int)TCGCommon.COUNTRY.SHEDO:
					btnEnemyCountry[country_id].spriteName = "practice_shedo_02";
					break;		        
				}	
			}
			//カウント追加
			unlockList_id++;
		}

		//イーズイン
		TweenPosition tweenPos = gameObject.GetComponent<TweenPosition>();
		// Slides in from the screen width to its placed position. The finish callback then clears
		// the button lock.
		tweenPos.from = new Vector3(Screen.currentResolution.width,tweenPos.transform.localPosition.y, tweenPos.transform.localPosition.z);
		tweenPos.to = tweenPos.transform.localPosition;
		tweenPos.enabled = true;
		tweenPos.ResetToBeginning();
	}

	// コンポーネントの再表示時
	// for tweenCallback
	public void OnFinishedTweenUI(){
		btnManager.SetUsedBtn(false);
	}

	// ----------------------------------------------------------
	// 国が押された時のチェックダイアログ
	public void OpenCheckDialog(AppConfig.COUNTRY_TYPE country_type){

		countryType = country_type;

		//AndroidBackButton判定
		AndroidBackButtonMgr.self.Push(this, "OnClickCheckDialogClose");
		//戻るボタンが押された際のイベントを追加する(引数：通知先、押された際の処理)
		
		
		lblSelectDeckName_Dialog.text = selectDeckData.deckName;
		
		string countryName = string.Empty;
		
		switch(countryType){
		case AppConfig.COUNTRY_TYPE.JAPAN:
			countryName = "LAPIS";
			break;
		case AppConfig.COUNTRY_TYPE.CHINA:
			countryName = "TAOSIN";
			break;
		case AppConfig.COUNTRY_TYPE.INDIA:
			countryName = "SHEDO";
			
			break;
		case AppConfig.COUNTRY_TYPE.EU:
			countryName = "MAGNA";
			
			break;
		case AppConfig.COUNTRY_TYPE.USA:
			countryName = "E･G UNION";
			break;		        
		}

		// The flag is looked up with the enum's integer as a string key, the same key form Init
		// uses. AppConfig.COUNTRY_TYPE values must therefore match the unlock_list keys.
		int lock_flg = int.Parse(jsonData["data"]["unlock_list"][((int)countryType).ToString()]["unlock"].ToString());
		
		// A locked country shows its name in the "first" label and an unlocked one in the normal
		// label. Only one of the two labels is visible.
		if(lock_flg == LOCK_COUNTRY){
			lblSelectFirstEnemyCountry_Dialog.gameObject.SetActive(true);
			lblSelectFirstEnemyCountry_Dialog.text = countryName;
			lblSelectEnemyCountry_Dialog.gameObject.SetActive(false);
		}
		else{
			lblSelectEnemyCountry_Dialog.gameObject.SetActive(true);
			lblSelectEnemyCountry_Dialog.text = countryName;
			lblSelectFirstEnemyCountry_Dialog.gameObject.SetActive(false);
		}

		tweenCheckDialog.gameObject.SetActive(true);
		tweenCheckDialog.enabled = true;
		tweenCheckDialog.ResetToBeginning();
	}
	
	// ----------------------------------------------------------
	// ボタンが押された場合
	public void OnClickGotoMatching(){
		// Pops the dialog's back handler and locks the buttons. The lock stays set while matching
		// begins.
		if(btnManager.GetUsedBtn() == false){
			AndroidBackButtonMgr.self.Pop();

			btnManager.SetUsedBtn(true);
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1.0f, false);

            //設定ゲームIDとカウントリキュ
            TCGCommon.connectData.SetCountryID((int)countryType);
			TCGCommon.connectData.SetGameID(TCGCommon.GAMETYPE.PRACTICE, false);
			battleSettingControl.GotoMacthing();
		}
	}
	
	// ----------------------------------------------------------
	// ボタンが押された場合(パック画面から)
	public void SeleCountryAndGotoMatching( TCGCommon.COUNTRY country ){
		//設定ゲームIDとカウントリキュ
		TCGCommon.connectData.SetCountryID((int)country);
		// Same effect as confirming the dialog, but with no lock check, sound or dialog, for
		// callers that already have the country.
		TCGCommon.connectData.SetGameID(TCGCommon.GAMETYPE.PRACTICE, false);
		battleSettingControl.GotoMacthing();
	}
	
	// ----------------------------------------------------------
	// ダイアログのBtnが押された場合
	public void OnClickCheckDialogClose(){
		if(btnManager.GetUsedBtn() == false){
			AndroidBackButtonMgr.self.Pop();
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE, false, 1.0f, false);

            // Closing hides the dialog at once. countryType stays at the last chosen value.
            tweenCheckDialog.gameObject.SetActive(false);
		}
	}
	
	// ----------------------------------------------------------
	// タップされた国のチェックダイアログを出す
	public void OnClickCountry(GameObject obj){
		if(btnManager && btnManager.GetUsedBtn() == false){
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1.0f, false);
            // The country comes from the tapped object's name; for example, "BtnCountry_id_4"
            // gives 4. A name that does not end in a number makes int.Parse throw.
            int countryNum = int.Parse(obj.name.Replace("BtnCountry_id_",string.Empty));
			OpenCheckDialog((AppConfig.COUNTRY_TYPE)countryNum);
		}
	}
}
