using UnityEngine;

/// <summary>
/// Runs in edit mode, so Awake sets the sprites in the editor too, while Update acts only in play
/// mode.
/// </summary>
[ExecuteInEditMode]
public class SocialPlatformButton : MonoBehaviour {

	[SerializeField] private UIButton btnSocialPlatform;

	[SerializeField] private UISprite sprSocialPlatform;

	//---------------------------------------------------------------------------------
	/// <summary>
	/// constructor
	/// </summary>
	//---------------------------------------------------------------------------------

	public SocialPlatformButton(){
	}

	// 初期化コールバック
	private void Awake(){
		//----- ボタンのスプライト設定
		if(this.sprSocialPlatform != null){
			this.sprSocialPlatform.spriteName = "games_controller_128";
			// All four states share one sprite, so the image never changes with state.
			// btnSocialPlatform must be assigned whenever the sprite is.
			this.btnSocialPlatform.normalSprite = this.sprSocialPlatform.spriteName;
			this.btnSocialPlatform.pressedSprite = this.sprSocialPlatform.spriteName;
			this.btnSocialPlatform.hoverSprite = this.sprSocialPlatform.spriteName;
			this.btnSocialPlatform.disabledSprite = this.sprSocialPlatform.spriteName;
		}
		//-----
	}

	// Use this for initialization
	private void Start(){
	}

	// Update is called once per frame
	private void Update(){
		// プレイ中のみ
		if(Application.isPlaying){

			// コネクト状態
			switch(UserConfig.GetSocialPlatform()){
			case SOCIAL_PLATFORM.INIT :
				// Disabled only in INIT; CANCEL and LOGGEDIN leave the state as it is, so nothing
				// here re-enables the button.
				this.btnSocialPlatform.SetState(UIButtonColor.State.Disabled, false);
				break;
			case SOCIAL_PLATFORM.CANCEL :
				break;
			case SOCIAL_PLATFORM.LOGGEDIN :
				break;
			}
		}
	}

	/// <summary>
	/// クリック - ソーシャルプラットフォーム
	/// </summary>
	public void OnClickSocial(){

		// コネクト状態
		switch(UserConfig.GetSocialPlatform()){
		case SOCIAL_PLATFORM.INIT :
			// Clicks in INIT do nothing.
			break;
		case SOCIAL_PLATFORM.CANCEL :
			// Google Play Games (or Game Center) Auth to native
			SocialPlatform.Auth((bool ret) => {SocialPlatform.ShowAchievementsUI();});
			break;
		case SOCIAL_PLATFORM.LOGGEDIN :
			// Google Play Games (or Game Center) Show Achievement Panel
			SocialPlatform.ShowAchievementsUI();
			break;
		}
	}
}
