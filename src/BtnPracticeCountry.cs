/*
 * Backs one enemy-country button on the practice screen: Init records the owning selector, the
 * button lock and the country, and a click forwards that country to the selector's confirmation
 * dialog.
 */
using UnityEngine;

public class BtnPracticeCountry : MonoBehaviour {

	// PublicVariable
	// SerializeField
	[SerializeField]
	private UISprite btnEnemyCountry;

	// PrivateVariable
	private BtnManager btnManager = null;
	private WgtPracticeCountrySelect practiceCountrySelect = null;
	private AppConfig.COUNTRY_TYPE countryType;

	// ----------------------------------------------------------
	// ゲーム起動してから1度だけ通るルート
	private void Start(){

	}

	// ----------------------------------------------------------
	// Instanceが破棄された場合に呼ばれる
	// (シーン遷移した場合なども呼ばれる)
	// ※引数なし版が実装されていないとエラーLogが出力される に注意
	private void OnDestroy() {
		btnManager = null;
	}

	// ----------------------------------------------------------
	// インスタンス作成時に1度だけ通るルート
	public void Init(WgtPracticeCountrySelect practice_country_select, BtnManager btn, SoundManager sound, AppConfig.COUNTRY_TYPE country_type, bool lock_flg){
        practiceCountrySelect = practice_country_select;
		btnManager = btn;
		countryType = country_type;

		// A locked country swaps to the "_02" sprite variant. Types without a case, such as JAPAN,
		// keep the prefab sprite.
		if(lock_flg == true){
			switch(countryType){
			case AppConfig.COUNTRY_TYPE.CHINA:
				btnEnemyCountry.spriteName = "practice_taosin_02";
				break;
			case AppConfig.COUNTRY_TYPE.EU:
				btnEnemyCountry.spriteName = "practice_magna_02";
				break;
			case AppConfig.COUNTRY_TYPE.USA:
				btnEnemyCountry.spriteName = "practice_egunion_02";
				break;
			case AppConfig.COUNTRY_TYPE.INDIA:
				btnEnemyCountry.spriteName = "practice_shedo_02";
				break;		        
			}
		}
    }

	// ----------------------------------------------------------
	// クリック監視
	public void OnClickCountry(){

		// The Unity null check on btnManager makes taps before Init do nothing. Taps are also
		// ignored while another button holds the lock.
		if(btnManager && btnManager.GetUsedBtn() == false){
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1.0f, false);

            practiceCountrySelect.OpenCheckDialog(countryType);
        }
	}
}
