/*
 * Drives one deck button in the battle-setting deck list. Init binds the deck data and the panel
 * control, and greys the button out unless the deck holds exactly 40 cards. A tap claims the
 * BtnManager lock, hands the deck to the parent panel and moves on to the next setting phase.
 * Holding the button for 0.4 s instead opens the deck viewer, through a coroutine that releasing
 * the button cancels.
 */
using UnityEngine;
using System.Collections;

public class BtnPlayerDeck : MonoBehaviour {

	// PublicVariable
	// SerializeField
	[SerializeField]
	private UILabel lblDeckName;
	
	[SerializeField]
	private UISprite sprCountryIcon;

	[SerializeField]
	private GameObject notUseDeck;

	// PrivateVariable
	private PnlBattleSettingControl control = null;
	private BtnManager btnManager = null;
	private BattleSettingDeckData battleSettingDeckData;

	// ----------------------------------------------------------
	// ゲーム起動してから1度だけ通るルート
	private void Start(){
	}
	
	// ----------------------------------------------------------
	// Instanceが破棄された場合に呼ばれる
	// (シーン遷移した場合なども呼ばれる)
	// ※引数なし版が実装されていないとエラーLogが出力される に注意
	private void OnDestroy() {
		battleSettingDeckData = null;
		control = null;
		btnManager = null;
	}
	
	// ----------------------------------------------------------
	// インスタンス作成時に1度だけ通るルート
	public void Init(BattleSettingDeckData deck_data, PnlBattleSettingControl con){
		// コントロールを参照
		control = con;
		// Taken from the control. Taps and presses below are ignored while its used flag is set.
		btnManager = control.GetBtnManager();
		
		battleSettingDeckData = new BattleSettingDeckData();
		battleSettingDeckData = deck_data;
        //--------
		//カード枚数
		if(battleSettingDeckData.cardNum == 40){
			notUseDeck.SetActive(false); 
		}else{
			notUseDeck.SetActive(true);
		}
		
		sprCountryIcon.spriteName = battleSettingDeckData.countryIconName;
		lblDeckName.text =battleSettingDeckData.deckName ;
	}

	// ----------------------------------------------------------
	// 国選択に移動
	public void OnClickPlayerDeck(){
		if(btnManager.GetUsedBtn() == false){
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1.0f, false);

            // Setting the flag blocks further taps gated by this BtnManager until something calls
            // SetUsedBtn(false).
            btnManager.SetUsedBtn(true);

			PnlBattleSettingControl battleSettingControl = GetComponentInParent<PnlBattleSettingControl>();

			//AndroidBackButton判定
			AndroidBackButtonMgr.self.Push(battleSettingControl, "OnClickReturn");
			//戻るボタンが押された際のイベントを追加する(引数：通知先、押された際の処理)

			//デッキデータを参照する
			battleSettingControl.SetSelectDeckData(battleSettingDeckData);

			// Mode 0 goes to battle-mode selection. Mode 2 jumps straight to the country stored in
			// StoryGlobal.selectedCountryId. Any other value, such as 1, opens country selection.
			int settingMode = UserConfig.GetBattleSettingMode();
			if( settingMode == 0 ){
				battleSettingControl.SetBattleSettingMode(PnlBattleSettingControl.SETTING_PHASE.BATTLE_MODE);
			}
			else if(settingMode == 2){
				battleSettingControl.SelectCountry((TCGCommon.COUNTRY)StoryGlobal.selectedCountryId);
			}
			else{
				battleSettingControl.SetBattleSettingMode(PnlBattleSettingControl.SETTING_PHASE.COUNTRY_SELECT_MODE);
			}
		}
	}

	// ----------------------------------------------------------
	// 長押し処理開始
	public void OnPressDeckBtn(){
		if(btnManager.GetUsedBtn() == false){
			// Started by name so that StopCoroutine with the same string in OnReleaseDeckBtn can
			// cancel it. A release within 0.4 s therefore never counts as a long press.
			StartCoroutine("LongPressDeckBtn");
		}
	}

	// ----------------------------------------------------------
	// 指定秒以上経過で長押し判定
	private IEnumerator LongPressDeckBtn(){

		yield return new WaitForSeconds(0.4f);
		// Only 40-card decks open in the viewer. Other decks just play the refusal sound.
		if(battleSettingDeckData.cardNum == 40)
		{
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1.0f, false);
            control.OpenReadDeck(battleSettingDeckData);
		}
		else{
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.NOT_PUSH, false, 1.0f, false);
        }
	}

	// ----------------------------------------------------------
	// 指を離した場合
	public void OnReleaseDeckBtn(){
		StopCoroutine("LongPressDeckBtn");
	}
}
