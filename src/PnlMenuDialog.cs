/*
 * Drives the in-game menu dialog. It fills the transfer code label and the four volume sliders
 * from saved settings, and opens sub-windows with a scale tween while registering a close handler
 * with the Android back-button stack. It also lets the player store a transfer password through a
 * server call. Init must run before any click handler, because the sliders, the dialog manager
 * cache and the history actions are only set there. The slider handlers share per-slider
 * timestamps and countdowns so sample sounds do not restart on every drag step, and each change
 * saves all four volumes together.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

public class PnlMenuDialog : MonoBehaviour {
	private MenuControl menuControl;
	private GameObject nowObj;
	[SerializeField]
	private TweenScale tweenWindow;
	[SerializeField]
	private UISlider sliderBgm;
	[SerializeField]
	private UISlider sliderSe;
	[SerializeField]
	private UISlider sliderVoice;
	[SerializeField]
	private UISlider sliderNavi;
	[SerializeField]
	private GameObject wgtTransferID;
	[SerializeField]
	private GameObject wgtRecordPass;
	[SerializeField]
	private UIInput inpPass;
	[SerializeField]
	private UIInput inpPassConf;
	[SerializeField]
	private UILabel lblCode;
	[SerializeField]
	private UILabel lblRecordedPass;

	/// <summary>
	/// Only the first Init overload sets this, so it stays null after the second overload; every
	/// use checks for null.
	/// </summary>
	TapScreenEffectManager tapEffectManager;
	Coroutine cor;
	AudioClip voiceClip;
	AudioClip naviVClip;
	/// <summary>
	/// The sv fields are the Time.realtimeSinceStartup values of each slider's previous change
	/// event, and the timer fields are countdowns in seconds that gate the next sample sound.
	/// </summary>
	float svVoiceTime;
	float svNaviVTime;
	float svSeTime;
	float voiceTimer;
	float naviVTimer;
	float seTimer;

	UserData UserDataStock;
	CommonDialogManager CommonDialogManagerCache;

	/// <summary>
	/// Set by Init: the first overload plays the OK sound and switches menu pages, while the second
	/// stores the caller's actions. The history buttons invoke these directly.
	/// </summary>
	System.Action LoadPayHistory;
	System.Action LoadCardHistory;

	/// <summary>
	/// Built by OnClick_Help and read by CB_OpenWebHelpPage when the confirm dialog's OK is
	/// pressed, so it holds the URL from the latest help click.
	/// </summary>
	string helpPageUrl;

	// JSON
	JsonData jsonData;
	static Action<bool> authCallback;

	/// <summary>
	/// Setup used when a MenuControl is present: user data, the dialog manager and page navigation
	/// all come from it. The tap effect manager is kept so the option window can switch tap effects
	/// off and OnDestroy can switch them back on.
	/// </summary>
	public void Init(MenuControl menuControl_, AudioClip clip, AudioClip naviClip, TapScreenEffectManager tap_effect_manager){
		menuControl = menuControl_;
		tapEffectManager = tap_effect_manager;
		UserDataStock = menuControl.GetUserData();

		lblCode.text = UserDataStock.userCode;

		sliderBgm.value = UserConfig.GetOptionBgm();
		sliderSe.value = UserConfig.GetOptionSe();
		sliderVoice.value = UserConfig.GetOptionVoice();
		sliderNavi.value = UserConfig.GetOptionNaviVoice();

		// The sliders stay hidden until InitSound re-enables them one frame after the option
		// window opens.
		sliderBgm.gameObject.SetActive( false );
		sliderSe.gameObject.SetActive( false );
		sliderVoice.gameObject.SetActive( false );
		sliderNavi.gameObject.SetActive( false );

		voiceClip = clip;
		naviVClip = naviClip;

		LoadPayHistory = () => {
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1f, false);
			menuControl.gotoPage("PayHistory", true);
		};

		LoadCardHistory = () => {
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1f, false);
			menuControl.gotoPage("CardHistory", true);
		};

		CommonDialogManagerCache = menuControl.GetCommonDialogManager();

	}

	/// <summary>
	/// Setup without a MenuControl. The user data may be null, in which case the code label is left
	/// empty, and the dialog manager is looked up under a scene object named Singleton.
	/// </summary>
	public void Init( UserData userData, AudioClip clip, AudioClip naviClip, System.Action loadPayHistory, System.Action loadCardHistory ){
		UserDataStock = userData;
		lblCode.text = UserDataStock != null ? UserDataStock.userCode : string.Empty;

		sliderBgm.value = UserConfig.GetOptionBgm();
		sliderSe.value = UserConfig.GetOptionSe();
		sliderVoice.value = UserConfig.GetOptionVoice();
		sliderNavi.value = UserConfig.GetOptionNaviVoice();

		sliderBgm.gameObject.SetActive( false );
		sliderSe.gameObject.SetActive( false );
		sliderVoice.gameObject.SetActive( false );
		sliderNavi.gameObject.SetActive( false );

		voiceClip = clip;
		naviVClip = naviClip;

		// GameObject.Find returns null when no active object has this name, so the scene must
		// contain it before this runs.
		GameObject singleton = GameObject.Find("Singleton");
		CommonDialogManagerCache = singleton.GetComponentInChildren<CommonDialogManager>();

		LoadPayHistory = loadPayHistory;
		LoadCardHistory = loadCardHistory;
	}

	/// <summary>
	/// Restores tap effects in case the dialog is destroyed while the option window had them
	/// disabled.
	/// </summary>
	void OnDestroy(){
		if( tapEffectManager != null ){
			tapEffectManager.SetTapScreenEffectActive( true );
		}

		menuControl = null;
		voiceClip = null;
		naviVClip = null;
	}

	/// <summary>
	/// Raises the click open panel event.
	/// </summary>
	/// <param name="window_obj">Window_obj.</param>
	public void OnClick_OpenPanel( GameObject window_obj )
	{
		// Registers OnClick_ClosePanel on the back-button stack and binds its GameObject parameter
		// to this window, so the back key closes the same panel that was opened.
		EventDelegate ed = AndroidBackButtonMgr.self.Push( this, "OnClick_ClosePanel" );
		ed.parameters[0].value = window_obj;

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN, false, 1f, false);

		window_obj.gameObject.SetActive( true );
		// The window must carry a TweenScale; resetting it replays the open animation from its
		// start scale on each open.
		TweenScale ts = window_obj.GetComponent<TweenScale>();
		ts.enabled = true;
		ts.ResetToBeginning();

		// Only the panel named SprCodeBG shows the transfer section. If a password length above 0
		// was recorded earlier, the code is shown with a masked password; otherwise the password
		// entry form opens.
		if (window_obj.name == "SprCodeBG")
        {
            int transferPassSize = UserConfig.GetTransferPassSize();

            if (0 < transferPassSize)
            {
                SetTransferMode(TRANSFER_MODE.TRANSFER_VIEW);
            }
            else
            {
                SetTransferMode(TRANSFER_MODE.PASS_CHANGE);
            }
        }
    }

	/// <summary>
	/// Pops the top back-button entry, on the assumption that it is the one pushed by
	/// OnClick_OpenPanel.
	/// </summary>
	public void OnClick_ClosePanel( GameObject obj )
	{
		AndroidBackButtonMgr.self.Pop();

		obj.SetActive( false );
	}

	public void OnClick_Achive(){
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN, false, 1f, false);
		// INIT does nothing. CANCEL first runs authentication and opens the achievements UI in its
		// callback whatever the result is. LOGGEDIN opens the UI directly.
		switch( UserConfig.GetSocialPlatform() ){
			case SOCIAL_PLATFORM.INIT: break;
			case SOCIAL_PLATFORM.CANCEL:
				//未ログイン時
				SocialPlatform.Auth(
					( ret ) => {
						SocialPlatform.ShowAchievementsUI();
					}
				);
				break;
			case SOCIAL_PLATFORM.LOGGEDIN:
				//ログイン成功時
				SocialPlatform.ShowAchievementsUI();
				break;
		}

	}

	public void OnClick_GotoPayHistory(){
		LoadPayHistory();
	}

	public void OnClick_GotoCardHistory(){
		LoadCardHistory();
	}

	public void OnFinishedTweenDialog(){
		
	}

	/// <summary>
	/// オプション画面の表示.
	/// </summary>
	public void OpenOptionWindow(){
		// Registers OnClick_WindowClose for the back key; the tween is reset so the window scales
		// in from its start on each open.
		AndroidBackButtonMgr.self.Push( this, "OnClick_WindowClose" );
		tweenWindow.enabled = true;
		tweenWindow.ResetToBeginning();
		tweenWindow.gameObject.SetActive( true );
		if( tapEffectManager != null ){
			tapEffectManager.SetTapScreenEffectActive( false );
		}
		
		// Started by name, which needs InitSound to stay an IEnumerator method of this class under
		// that exact name.
		StartCoroutine( "InitSound" );
	}

	/// <summary>
	/// Waits a frame, then sets both voice timestamps to now and both countdowns to 0.2 seconds, so
	/// no voice sample plays for changes in the first 0.2 seconds. The SE slider has no such delay.
	/// </summary>
	IEnumerator InitSound(){
		yield return null;
		float t = Time.realtimeSinceStartup;
		svVoiceTime = t;
		svNaviVTime = t;

		voiceTimer = 0.2f;
		naviVTimer = 0.2f;

		sliderBgm.gameObject.SetActive( true );
		sliderSe.gameObject.SetActive( true );
		sliderVoice.gameObject.SetActive( true );
		sliderNavi.gameObject.SetActive( true );
	}

	/// <summary>
	/// オプション画面を非表示にする
	/// </summary>
	public void OnClick_WindowClose(){
		// Pops the entry pushed by OpenOptionWindow.
		AndroidBackButtonMgr.self.Pop();

		SoundConfig.SE_Type se = SoundConfig.SE_Type.WINDOW_CLOSE;
		SoundManager.Instance.PlaySE(se, false, 1f,false);

		if( tapEffectManager != null ){
			tapEffectManager.SetTapScreenEffectActive( true );
		}

		tweenWindow.gameObject.SetActive( false );
	}

	/// <summary>
	/// bgmのスライダーを動かした時に餅ぱん.
	/// </summary>
	public void OnValueChangeBgmVol(){
		// Every slider handler saves all four volumes in one call, with the arguments in the order
		// BGM, SE, voice, navi.
		SoundManager.Instance.SaveSoundVolume(sliderBgm.value, sliderSe.value, sliderVoice.value, sliderNavi.value);
	}

	/// <summary>
	/// Thumb release runs the same path as a value change, so releasing the thumb can also play the
	/// sample.
	/// </summary>
	public void OnReleaseThumbSEVol(){
		OnValueChangeSE();
	}

	/// <summary>
	/// seのスライダーを動かした時に餅ぱん.
	/// </summary>
	public void OnValueChangeSE(){
		// Throttles the cursor sound. The countdown drops by the real time since the last SE
		// event, and when it reaches zero a sound plays and the countdown restarts at 0.15 s.
		// Example: with events 0.05 s apart it goes 0.10, 0.05, 0, so every third event plays.
		// Volumes of 0.02 or less play nothing.
		float t = Time.realtimeSinceStartup;
		float delta = t - svSeTime;
		svSeTime = t;

		seTimer -= delta;
		if(seTimer <= 0 &&  0.02f < sliderSe.value){
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CURSOR_MOVE, false, 1f,false);
			seTimer = 0.15f;
		}
		
		SoundManager.Instance.SaveSoundVolume(sliderBgm.value, sliderSe.value, sliderVoice.value, sliderNavi.value);
	}

	public void OnReleaseThumbVoiceVol(){
		OnValueChangeVoice();
	}

	/// <summary>
	/// voiceのスライダーを動かした時に餅ぱん.
	/// </summary>
	public void OnValueChangeVoice(){
		// Once the countdown runs out it is clamped to 0. If the voice volume is above 0.02 and a
		// clip is set, the current voice is stopped and the clip restarts, and the countdown
		// becomes the clip length. Example: with a 1.5 s clip, continuous dragging restarts it on
		// the first event after each 1.5 s.
		float t = Time.realtimeSinceStartup;
		float delta = t - svVoiceTime;
		svVoiceTime = t;

		voiceTimer -= delta;
		if(voiceTimer <= 0){
			
			voiceTimer = 0;

			if(sliderVoice.value > 0.02f && voiceClip){
				SoundManager.Instance.StopVoice();

				SoundManager.Instance.PlayVOICE(voiceClip, true);
				voiceTimer = voiceClip.length;
			}
		}

		SoundManager.Instance.SaveSoundVolume(sliderBgm.value, sliderSe.value, sliderVoice.value, sliderNavi.value);
		
	}

	public void OnReleaseThumbNaviVol(){
		OnValueChangeNaviVoice();
	}

	/// <summary>
	/// naviのスライダーを動かした時に餅ぱん.
	/// </summary>
	public void OnValueChangeNaviVoice(){
		// Same gating as the voice slider, using the navi clip and its own timestamp and
		// countdown.
		float t = Time.realtimeSinceStartup;
		float delta = t - svNaviVTime;
		svNaviVTime = t;

		naviVTimer -= delta;
		if(naviVTimer <= 0){
			if(naviVTimer <= 0 && sliderNavi.value > 0.02f && naviVClip){
				SoundManager.Instance.StopNaviVoice();
				SoundManager.Instance.PlayNaviVOICE(naviVClip, true);
				naviVTimer = naviVClip.length;
			}
		}

		SoundManager.Instance.SaveSoundVolume(sliderBgm.value, sliderSe.value, sliderVoice.value, sliderNavi.value);
	}

    /// <summary>
    /// Selects which of the two transfer widgets SetTransferMode shows.
    /// </summary>
    enum TRANSFER_MODE{
		TRANSFER_VIEW,
		PASS_CHANGE
	}

	private void SetTransferMode( TRANSFER_MODE mode ){

		switch( mode ){
			case TRANSFER_MODE.TRANSFER_VIEW:
				wgtTransferID.gameObject.SetActive( true );
				wgtRecordPass.gameObject.SetActive( false );

				// Shows one asterisk per recorded password character, so a size of 8 gives eight
				// asterisks. With size 0 the widgets are still switched but the label keeps its
				// old text.
				int size = UserConfig.GetTransferPassSize();

				string buf = string.Empty;
				for(int i = 0; i < size; i++){
					buf += "*";
				}

				if( buf.Length == 0 ) return;

				lblRecordedPass.text = buf;

				return;
            case TRANSFER_MODE.PASS_CHANGE:
				wgtTransferID.gameObject.SetActive( false );
				wgtRecordPass.gameObject.SetActive( true );
				// Both inputs are cleared so each password entry starts empty.
				inpPass.value = string.Empty;
				inpPassConf.value = string.Empty;
				return;
			default: break;
		}

	}
	/// <summary>
	/// 引き継ぎIDをコピー.
	/// </summary>
	public void OnClick_CodeCopy(){
		// Copies the displayed code, which Init filled from user data, and confirms with a
		// one-button dialog.
		Platform.SetClipboard(lblCode.text);

		CommonDialogData dialogData = new CommonDialogData();
		dialogData.text = "引き継ぎコードをコピーしました。";
		dialogData.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
		CommonDialogManagerCache.CreateCommonDialog(dialogData, AppConfig.DIALOG_TYPE.COMMON);
	}
    /// <summary>
    /// 引き継ぎパスを保存.
    /// </summary>
    public void OnClick_PassRecord()
    {
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN, false, 1f, false);

        // Saves only when both inputs match and have at least 6 characters: "abc123" twice passes,
        // while "abc12" fails and shows the record error dialog.
        if (inpPass.value == inpPassConf.value && 6 <= inpPass.value.Length)
        {

            StartCoroutine(SaveUserCode(this, lblCode.text, inpPass.value));

        }
        else
        {
            CommonDialogData dialogData = new CommonDialogData();
            dialogData.text = AppConfig.TRANSFER_ERROR_MESSAGE_RECORD;
            dialogData.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
            CommonDialogManagerCache.CreateCommonDialog(dialogData, AppConfig.DIALOG_TYPE.COMMON);
        }
    }

    /// <summary>
    /// OK callback of the success dialog in SaveUserCode; the masked view reads the length saved
    /// there.
    /// </summary>
    public void CB_DispTransfer()
    {
        SetTransferMode(TRANSFER_MODE.TRANSFER_VIEW);
    }

    /// <summary>
    /// パスの変更画面を表示
    /// </summary>
    public void OnClick_PassChange()
    {
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN, false, 1f, false);
        SetTransferMode(TRANSFER_MODE.PASS_CHANGE);
    }

    /// <summary>
    /// お問い合わせ.
    /// </summary>
    public void OnClick_Help()
    {

		// The query carries the user ID, the escaped user name, the app version, the device model
		// and the escaped OS string. The page opens only if the player confirms.
		helpPageUrl= "https://support.example/confidential/app/?";
		helpPageUrl += "userid="+ UserDataStock.userID;
		helpPageUrl += "&nickname="+ WWW.EscapeURL(UserDataStock.userName );
		helpPageUrl += "&app_version=1.0.2";
		helpPageUrl += "&device="+ SystemInfo.deviceModel;
		helpPageUrl += "&os_version="+ WWW.EscapeURL(SystemInfo.operatingSystem );

		CommonDialogData dialogData = new CommonDialogData();
		dialogData.title = "確認";
		dialogData.text = "「お問い合わせ」に移動しますか？";
		dialogData.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.TWO;
		dialogData.okCallback = CB_OpenWebHelpPage;
		CommonDialogManagerCache.CreateCommonDialog(dialogData, AppConfig.DIALOG_TYPE.COMMON);
    }

	private void CB_OpenWebHelpPage(){
		//ブラウザでhelpページを開く
		Application.OpenURL(helpPageUrl);
	}

	/// <summary>
	/// デバッグ用ボタン表示
	/// </summary>
	public void OnClick_DebugButton()
	{
		PnlDebug.self.WindowState(PnlDebug.WINDOW.OPEN);
	}

	/// <summary>
	/// 引き継ぎコード変更.
	/// </summary>
	public IEnumerator SaveUserCode( PnlMenuDialog menu_dialog, string code, string pass )
	{
        // Shows the short loading overlay while the request runs. The callback adds the code and
        // pass post fields on INIT and parses the reply body into jsonData on FINISH.
        PnlLoadingShort.self.LoadStart();

        var dialogData = default(CommonDialogData);
        Connect.WaitForPost conn = new Connect.WaitForPost(
            ConnectConfig.ApiType.SET_USER_CODE,
            Connect.ResultType.JSON,
            true,
            false,
            ( ConnectStatus stat, ref ConnectContainer container ) => {

                switch( stat ){
                    case ConnectStatus.INIT:
                        container.post.Add( "code", code );
                        container.post.Add( "pass", pass );
                        break;
                    case ConnectStatus.VALIDATE:
                        break;
                    case ConnectStatus.FINISH:
                        var data = container.text;
                        this.jsonData = JsonMapper.ToObject(data);

                        break;
                    case ConnectStatus.ERROR: break;
                }

            },
            null,
            3f
        );
        yield return conn;

        PnlLoadingShort.self.LoadEnd();
        // Any connection error sends the player to the error scene instead of showing a dialog.
        if (conn.con.errorType != Connect.ErrorType.NONE)
        {
            ErrorSceneManager.GotoErrorScene(null);
            yield break;
        }

        // response_code is parsed as an int. Codes 715 and 716 show the same record error message
        // as a failed local check and return before anything is saved.
        int response_code = int.Parse(this.jsonData["response_code"].ToString());
        dialogData = default(CommonDialogData);
        if (response_code == 715 || response_code == 716)
        {
            dialogData = new CommonDialogData();
            dialogData.text = AppConfig.TRANSFER_ERROR_MESSAGE_RECORD;
            dialogData.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
            CommonDialogManagerCache.CreateCommonDialog(dialogData, AppConfig.DIALOG_TYPE.COMMON);
            dialogData = null;
            yield break;
        }

        // Any status other than "ok" leads to the error scene.
        string result = this.jsonData["status"].ToString();

        if (result != "ok")
        {
            ErrorSceneManager.GotoErrorScene(null);
            yield break;
        }

        // Only the length is stored; SetTransferMode uses it to draw the mask and
        // OnClick_OpenPanel uses it to choose the view.
        UserConfig.SetTransferPassSize(pass.Length);

        PnlLoadingShort.self.LoadEnd();

        // Waits half a second before the success dialog. Its close button is hidden, leaving OK,
        // which runs CB_DispTransfer on the dialog passed as menu_dialog.
        yield return new WaitForSeconds(0.5f);

        dialogData = new CommonDialogData();
        dialogData.text = AppConfig.TRANSFER_SUCCESS_MESSAGE_PASS;
        dialogData.btnCloseActive = false;
        dialogData.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
        dialogData.okCallback = menu_dialog.CB_DispTransfer;
        CommonDialogManagerCache.CreateCommonDialog(dialogData, AppConfig.DIALOG_TYPE.COMMON);
    }

}
