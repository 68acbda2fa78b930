/*
 * Runs the title and login screen. Start resets shared services and sets the first phase; Update
 * then steps a timed phase machine that fades the note in and out, starts LoadTitle, and on a tap
 * either opens the agreement flow or logs in. Each network callback parses its response into the
 * shared jsonData field, and the coroutines read that field only after their yield on the matching
 * WaitForPost returns. The btnManager used-button flag acts as a screen-wide input lock: most
 * handlers do nothing while it is set, and OnFinishedTweenDialog clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginControl : AppBaseControl
{
	private const string RESPONSE_CODE_LOGINS_USER_CREATE_ERROR = "2";
	private const string RESPONSE_CODE_LOGINS_USER_NONAME_ERROR = "3";
	private const string RESPONSE_CODE_LOGINS_USER_UID_ERROR = "4";
	private const string RESPONSE_CODE_LOGINS_NODATA_ERROR = "5";
	
	private AssetBundleControl assetBundleControl;
	
	/// <summary>
	/// Holds only the latest parsed response, because every CB_ callback overwrites it on FINISH. A
	/// read made before the current request finishes sees the previous request's data.
	/// </summary>
	private LitJson.JsonData			jsonData;						//< json解析結果

	private Connect.WaitForPost post;

	/// <summary>
	/// Set to true in LoadTitle and never set back to false in this class. It decides whether the
	/// tap opens the agreement dialog or logs in at once, and whether UESR_LOGIN creates an account
	/// first.
	/// </summary>
	private bool						m_NewUser;

	[SerializeField] private DispAppVersion dispAppVersion;
	[SerializeField] private GameObject[]	dispDebugWgt;

	#region Title
	[SerializeField] private GameObject titleLogo;
	#endregion

	#region MediaLogo
	[SerializeField] private TweenAlpha	companyLogoTween;
	[SerializeField] private TweenAlpha	noteTween;
	[SerializeField] private TweenAlpha	tapStartTween;
	[SerializeField] private GameObject	blackBg;
	#endregion

	#region Menu Dialog
	[SerializeField] private TweenScale	tweenMenuDialog;
	[SerializeField] private GameObject btnTransfer;
	#endregion

	#region Transfer Dialog
	[SerializeField] private TweenScale tweenTransferDialog;
	[SerializeField] private UILabel 	lblTransferCode;
	[SerializeField] private UILabel 	lblTransferPass;
	[SerializeField] private UIButton	btnTransferOk;
	[SerializeField] private GameObject	btnTransferOk_bright;
	#endregion

	#region CacheClearDialog
	[SerializeField] private TweenScale	tweenCacheClearDialog;
	#endregion

	#region Agreement Dialog
	[SerializeField] private TweenScale	tweenAgreementDialog;
	[SerializeField] private UIButton	btnAgree;
	[SerializeField] private GameObject	btnAgreeBright;
	#endregion

	#region Agreement Dialog
	[SerializeField] private TweenScale	tweenAgreeDialog;
	#endregion

	#region Account Dialog
	[SerializeField] private TweenScale	tweenAccountDialog;
	[SerializeField] private UILabel	lblUserName;
	#endregion

	[SerializeField] private GameObject	transferGuideObj;

	[SerializeField] private Material matLine;

	AudioClip	bgmClip ;

	private BtnManager						btnManager;

	/// <summary>
	/// A handshake flag: callers set it to true, start LoadAsset_BGM_SE, then poll each frame until
	/// that coroutine clears it.
	/// </summary>
	bool									assetLoading;
	/// <summary>
	/// Set when the server's asset size differs from the stored one, or after a cache clear.
	/// OnCompleteLoadUserData passes it on to PageManager.LoadLoadingPage.
	/// </summary>
	bool									goToLoading;

	[SerializeField] private UILabel		midLbl;

	/// <summary>
	/// INIT adds the device UDID to the request and FINISH parses the body into jsonData.
	/// UESR_LOGIN also uses this callback for the asset-size request, so that request sends the
	/// UDID as well.
	/// </summary>
	private void CB_USER_MANAGE( ConnectStatus stat , ref ConnectContainer container ) {
		switch( stat ) {
		case ConnectStatus.INIT :
			container.post.Add( "udid" , UserConfig.GetUDID() );
			break;
		case ConnectStatus.VALIDATE :
			break;
		case ConnectStatus.FINISH :
			string s = container.text;
			jsonData = LitJson.JsonMapper.ToObject( s );
			break;
		case ConnectStatus.ERROR:
			break;
		default: break;
		}
	}
	
	/// <summary>
	/// The nickname comes from lblUserName's label text, so the account dialog must hold a name
	/// before UESR_LOGIN runs for a new user.
	/// </summary>
	private void CB_USER_CREATE( ConnectStatus stat , ref ConnectContainer container ) {
		switch( stat ) {
		case ConnectStatus.INIT :
			container.post.Add( "udid" , UserConfig.GetUDID() );
			container.post.Add( "nickname" , lblUserName.text );
			break;
		case ConnectStatus.VALIDATE :
			break;
		case ConnectStatus.FINISH :
			var s = container.text;
			jsonData = LitJson.JsonMapper.ToObject( s );
			break;
		case ConnectStatus.ERROR:
			break;
		default: break;
		}
	}

	/// <summary>
	/// The code is taken from the label text, but the password is read from the UIInput value. The
	/// two sources can differ while the input is being edited.
	/// </summary>
	private void CB_USER_TRANSFER( ConnectStatus stat , ref ConnectContainer container ) {
		switch( stat ) {
		case ConnectStatus.INIT :
			container.post.Add( "udid" , UserConfig.GetUDID() );
			container.post.Add( "code" , lblTransferCode.text );
			string sPass = lblTransferPass.GetComponent<UIInput>().value;
			container.post.Add( "pass" , sPass );
			break;
		case ConnectStatus.VALIDATE :
			break;
		case ConnectStatus.FINISH :
			string s = container.text;
			jsonData = LitJson.JsonMapper.ToObject( s );
			break;
		case ConnectStatus.ERROR:
			break;
		default: break;
		}
	}

	
	/// <summary>
	/// Shows the title logo and hides the version display. In non-debug builds it also disables
	/// every debug widget, then calls the base Awake.
	/// </summary>
	public override void Awake() {
		Debug.Log( "*** LoginControl.Awake()" );
		titleLogo.gameObject.SetActive( true );
		dispAppVersion.gameObject.SetActive( false );
		if (!Debug.isDebugBuild) {
			foreach (GameObject wgt in dispDebugWgt) {
				wgt.SetActive(false);
			}
		}

		base.Awake();
	}
	
	private void Start() {
		Debug.Log( "*** AppBaseControl.Start()" );

		init();

		// The session check stays off during the title. It is restarted in LoadTitle for known
		// users, or in UESR_LOGIN after an account is created.
		GetSessionCheck().StopSessionCheck();
		Platform.NetworkDisConnectOff();

		com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent("YOUR_ADJUST_EVENT_TOKEN");
		com.adjust.sdk.Adjust.trackEvent (adjustEvent);

		Platform.GetReachabilityStatusStart(null);
		Platform.GetBatteryStatusStart();

		titleLogo.SetActive(true);
		blackBg.SetActive(true);

		btnManager								= GetBtnManager();
		// Clears the input lock so the start and skip buttons respond.
		btnManager.SetUsedBtn( false );

		assetLoading							= false;

		/////////////////BGM/////////////////
		SoundManager.Instance.StopBgm(0);

		DownLoadManager.ResetDic();
		AndroidBackButtonMgr.self.Reset();

		var tapMgr = GetTapEffectManager();
		tapMgr.SetScreenTapEffectParent();

		// A stored MID of 0 leaves the label empty. Any other value is shown, for example "USER
		// ID:1234".
		midLbl.text = UserConfig.GetMID() != 0 ? "USER ID:" + UserConfig.GetMID().ToString() : string.Empty;

		// START_LOGO leaves on the first Update whose elapsed time is above zero, so the note fade
		// starts almost at once.
		SetPhase( COMPANYLOGO_PHASE.START_LOGO );
	}
	
	/// <summary>
	/// Authenticates with the social platform unless the user cancelled it, then asks the server
	/// about this UDID. It decides whether the user is new, loads the sound effects, and finally
	/// removes the title cover and loading panel.
	/// </summary>
	IEnumerator LoadTitle() {
		PnlLoading.self.LoadStart();

		Debug.Log("PlayGamesPlatform Activate : " + UserConfig.GetSocialPlatform());
		// SNS
		if (!SocialPlatform.isCancel())
		{
			SocialPlatform.Auth(null);
		}

		yield return new WaitForSeconds(0.5f);

		Debug.Log("User Check ....");

		GameObject singleton = GameObject.Find("Singleton");
		assetBundleControl = singleton.GetComponentInChildren<AssetBundleControl>();

		post = new Connect.WaitForPost( ConnectConfig.ApiType.UESR_LOGIN , Connect.ResultType.JSON , true , false , CB_USER_MANAGE );

		Debug.Log("UESR_LOGIN");
		yield return post;

		// On a transport error the coroutine stops here, before jsonData is read.
		if( post.con.errorType != Connect.ErrorType.NONE ) {
			yield break;
		}

		LoginUserData response = new LoginUserData();
		response.status			= jsonData["status"].ToString();
		response.asset_version	= jsonData["asset_version"].ToString();
		response.response_code	= jsonData["response_code"].ToString();

		// Worked cases: status "ok" goes on to read the IDs. A non-ok status with code "703" marks
		// the user as new. A non-ok status with any other code opens the error scene.
		if (response.status != "ok" && response.response_code != "703") {
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}

		if (response.status != "ok" && response.response_code == "703") {
			m_NewUser = true;
		} else {
			// getUserData parses the raw body again. If uuid, sid or mid is missing, the user is
			// treated as new even though the status was ok.
			bool isCheck = getUserData(post.con.text);
			if(isCheck == false) {
				Debug.Log("Don't Get Sid");
				m_NewUser = true;
			}
		}

		// A new user loses the stored navi ID and transfer pass size, and sees the transfer button
		// and guide. A known user has them hidden, gets the session check restarted, and has the
		// server config applied.
		if (m_NewUser) {
			UserConfig.DeleteNaviID();
			UserConfig.DeleteTransferPassSize();
			btnTransfer.SetActive(true);
			transferGuideObj.SetActive(true);
		}
		else
		{
			btnTransfer.SetActive(false);
			transferGuideObj.SetActive(false);
			GetSessionCheck().StartSessionCheck();
			setConfig(jsonData);
		}
		Debug.Log("User Check End");

		assetLoading = true;

		// The coroutine is started by its name as a string, so renaming the method breaks this
		// call without a compile error.
		StartCoroutine( "LoadAsset_BGM_SE" );

		while( assetLoading ) yield return null;

		titleLogo.SetActive(false);
		blackBg.SetActive(false);

		// The timed waits space out removing the cover, hiding the loading panel and showing the
		// version label.
		yield return new WaitForSeconds(1f);

		PnlLoading.self.LoadEnd();

		yield return new WaitForSeconds(0.5f);

		dispAppVersion.gameObject.SetActive( true );

		yield return null;
	}

	/**
	 * OnDestroy
	 */
	private void OnDestroy() {
		Debug.Log( "*** AppBaseControl.OnDestroy()" );

		if (SoundManager.Instance != null) {
			SoundManager.Instance.ClearSeClips();
		}

		assetBundleControl = null;
		btnManager = null;

		Platform.GetReachabilityStatusStop();
		Platform.GetBatteryStatusStop();

		destroy();
	}

	#region App MediaLogo
	/// <summary>
	/// Phase timing uses Time.realtimeSinceStartup, so Time.timeScale has no effect on it.
	/// phaseStep is 0 when a phase is entered and 1 once that phase's one-time action has run.
	/// </summary>
	private COMPANYLOGO_PHASE companyLogoFhase;
	
	private float		phaseStartTime;
	private float		phaseTime;
	private int			phaseStep;

	/// <summary>
	/// Each frame computes the seconds since SetPhase was called. The phaseStep guard runs each
	/// phase's action only once. Timeline: the note fades in over 0.5 s; after 3 s the fade-out
	/// starts; 2 s later LOAD starts LoadTitle. LOAD has no timed exit, and TAP_START is entered
	/// only through OnClickStartButton.
	/// </summary>
	private void Update() {
		
		phaseTime = Time.realtimeSinceStartup - phaseStartTime;

		switch( companyLogoFhase ) {
		case COMPANYLOGO_PHASE.START_LOGO :
			if(0.0f < phaseTime) {
				SetPhase( COMPANYLOGO_PHASE.NOTE_FADE_IN );
			}
			break;
		case COMPANYLOGO_PHASE.NOTE_FADE_IN :
			if( phaseStep == 0 ) {
				noteTween.from = 1.0f;
				TweenAlpha.Begin( noteTween.gameObject , 0.5f , 1.0f );
				phaseStep = 1;
			}
			if(3.0f < phaseTime) {
				SetPhase( COMPANYLOGO_PHASE.NOTE_FADE_OUT );
			}
			break;
		case COMPANYLOGO_PHASE.NOTE_FADE_OUT :
			if( phaseStep == 0 ) {
				noteTween.from = 1.0f;
				TweenAlpha.Begin( noteTween.gameObject , 0.5f , 0 );
				phaseStep = 1;
			}
			if(2.0f < phaseTime) {
				SetPhase( COMPANYLOGO_PHASE.LOAD );
			}
			break;
		case COMPANYLOGO_PHASE.LOAD :
			if( phaseStep == 0 ) {
				StartCoroutine( "LoadTitle" ); 
				phaseStep = 1;
			}
			break;
		case COMPANYLOGO_PHASE.END :
			break;

		// Makes the tap prompt blink in ping-pong. It then branches once: new users get the
		// agreement dialog, and known users go straight to UESR_LOGIN.
		case COMPANYLOGO_PHASE.TAP_START :
			if( phaseStep == 0 ) {
				tapStartTween.GetComponent<UISprite>().alpha = 1.0f;
				tapStartTween.from = 1.0f;
				TweenAlpha.Begin( tapStartTween.gameObject , 0.2f , 0 );
				tapStartTween.style = UITweener.Style.PingPong;

				if(m_NewUser) {
					OpenAgreementDialog();
				}
				else {
					StartCoroutine(UESR_LOGIN());
				}
				phaseStep = 1;
			}
			break;
		default :
			break;
		}

		// Scrolls the line texture by 0.0008 per frame and wraps at 1. That is 1250 frames per
		// cycle, about 21 s at 60 fps, so the speed depends on the frame rate.
		matLine.mainTextureOffset += new Vector2(0.0008f, 0);
		if (1f <= matLine.mainTextureOffset.x) {
			matLine.mainTextureOffset = new Vector2(0f, 0f);
		}
	}
	
	/// <summary>
	/// Sets the lock before changing phase so repeated taps cannot run TAP_START again.
	/// </summary>
	public void OnClickStartButton() {
		if ( btnManager.GetUsedBtn() == false ) {
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			btnManager.SetUsedBtn( true );
			SetPhase( COMPANYLOGO_PHASE.TAP_START );
		}
	}
	#endregion

	/// <summary>
	/// For a new user it first creates the account and stores the returned IDs. Then, for both
	/// kinds of user, it fetches the asset size, compares it with the stored size, checks free
	/// storage, loads the user data, and moves to the loading page from that callback.
	/// </summary>
	IEnumerator UESR_LOGIN() {
		bool goPage = false;
		if(m_NewUser) {
			PnlLoadingShort.self.LoadStart();

			post = new Connect.WaitForPost( ConnectConfig.ApiType.UESR_CREATE , Connect.ResultType.JSON , true , false , CB_USER_CREATE );

			yield return post;
			
			LoginUserData response = new LoginUserData();
			response.status			= jsonData["status"].ToString();
			response.asset_version	= jsonData["asset_version"].ToString();
			response.response_code	= jsonData["response_code"].ToString();
			// The server config is applied before the response code is checked, so it takes effect
			// even on the error paths below.
			setConfig(jsonData);
			// These three codes show the server's data.msg text in a one-button error dialog and
			// stop here. They do not go to the error scene.
			if (int.Parse(response.response_code) == 710
				|| int.Parse(response.response_code) == 701
				|| int.Parse(response.response_code) == 711) {
				CommonDialogData data = new CommonDialogData();
				data.title					= "エラー";
				data.text					= jsonData["data"]["msg"].ToString();
				data.buttonNumType			= CommonDialogData.BUTTON_NUM_TYPE.ONE;
				data.colorType              = CommonDialogData.COLOR_TYPE.BLUE;
				GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
				
				PnlLoadingShort.self.LoadEnd();
				
				yield break;
			}
			
			if (response.status != "ok") {
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}
			
			bool isCheck = getUserData(post.con.text);
			// If the IDs are missing despite an ok status, goPage stays false. The coroutine then
			// only closes the short loading panel.
			if(isCheck == true) {
				Debug.Log("----- OK -----");
				goPage = true;
			}
			
			GetSessionCheck().StartSessionCheck();
		} else {
			PnlLoading.self.LoadStart();
			goPage = true;
		}
		
		//-------------------------------------------------goto
		if(goPage == true) {
			AppConfig.gotoPageName = "MyPage";
			
			// This local hides the field of the same name. The field still holds the earlier login
			// or create request.
			Connect.WaitForPost post = null;
			post = new Connect.WaitForPost( ConnectConfig.ApiType.GET_ASSET_SIZE , Connect.ResultType.JSON , true , false , CB_USER_MANAGE );
			yield return post;
			
			if( post.con.errorType != Connect.ErrorType.NONE ) {
				LoadTransition.Load( "Error" );
				yield break;
			}
			
			string status		= jsonData["status"].ToString();
			
			if(status != "ok") {
				Debug.Log("ステータスNG：LoginControl.cs");
				LoadTransition.Load( "Error" );
				yield break;
			}
			
			// Parsed as a long, so a size field that is not a number throws here.
			long assetSize			= long.Parse(jsonData["version_data"]["size"].ToString());
			Debug.Log("アセットバンドルの最大容量:" + assetSize);
			
			// 記録されているアセットの最大サイズを取得
			string asset_size	= PlayerPrefs.GetString("ASSET_SIZE", "0");
			// The stored value defaults to "0". For example, a server size of 5000 on a first run
			// differs from 0, so the storage check runs and goToLoading is set.
			long oldAssetSize		= long.Parse(asset_size);
			Debug.Log("過去のアセットバンドルの最大容量:" + asset_size);
			// When the sizes differ and storage is too small, the downloaded asset data is removed
			// and the coroutine ends without leaving this screen.
			if (assetSize != oldAssetSize)
			{
				// ストレージを空を確認
				if ( CheckStrage.GetStrageOver(assetSize) == true )
				{
					if( DownLoadManager.self ) {
						DownLoadManager.self.RemoveAssetData();
					}
					yield break;
				}
				goToLoading = true;
			}
			
			// The page change happens inside this callback. The lambda reads the goToLoading field
			// when it runs, not when it is created.
			UserDataManager.Instance.LoadUserData((userData) =>
			{
				OnCompleteLoadUserData(goToLoading);
			});
		}
		// Runs as soon as LoadUserData returns, not after its callback.
		PnlLoadingShort.self.LoadEnd();
	}
	
	/// <summary>
	/// Applies the saved tutorial step before the loading page is chosen, so isCompleteTutorial
	/// reflects this user's progress.
	/// </summary>
	void OnCompleteLoadUserData(bool goToLoading)
	{
		UserData userData = UserDataManager.Instance.GetUserData();
		TutorialControl.setStep(userData.tutorialStatus);
		PageManager.LoadLoadingPage( goToLoading, TutorialControl.isCompleteTutorial() );
	}

	/// <summary>
	/// Returns true and stores the IDs only when the data object holds all three of uuid, sid and
	/// mid. For example, {"data":{"uuid":"a","sid":"b"}} returns false and stores nothing. A mid
	/// that is not a number makes int.Parse throw.
	/// </summary>
	public bool getUserData(string res)
	{
		string uuid = null;
		string sid = null;
		string mid = null;

		LitJson.JsonData jd = LitJson.JsonMapper.ToObject(res);
		
		// The Contains and Count checks skip a missing or empty data object, leaving all three
		// values null.
		if(((IDictionary)jd).Contains("data") && jd["data"] != null && jd["data"].Count > 0) {
			IDictionary dataDict = jd["data"];
			uuid	= dataDict.Contains("uuid") ? jd["data"]["uuid"].ToString() : null;
			sid		= dataDict.Contains("sid") ? jd["data"]["sid"].ToString() : null;
			mid		= dataDict.Contains("mid") ? jd["data"]["mid"].ToString() : null;
		}
		
		if (uuid != null && sid != null && mid != null) {
			UserConfig.SetUUID(uuid);
			UserConfig.SetSID(sid);
			UserConfig.SetMID(int.Parse(mid));
			Debug.Log("Get Sid < UDID=" + UserConfig.GetUDID() + " >");
			
			return true;
		} else {
			Debug.Log("Don't Get Sid");
		}

		return false;
	}

	public bool GetDownload()  {
		return true;
	}

	/// <summary>
	/// Resetting the start time and step makes the next Update measure from zero and run the new
	/// phase's one-time action.
	/// </summary>
	private void SetPhase( COMPANYLOGO_PHASE phase ) {
		companyLogoFhase	= phase;
		phaseStartTime		= Time.realtimeSinceStartup;
		phaseStep			= 0;
	}

	// デバッグ用エラー回避
	public void OnClick_Debug() {
		ErrorSceneManager.GotoErrorScene();
	}

	/// <summary>
	/// Jumps to LOAD, so the next Update starts LoadTitle without waiting for the note fade.
	/// </summary>
	public void OnClickSkipCompanyLogo() {
		if ( btnManager.GetUsedBtn() == false ) {
			SetPhase( COMPANYLOGO_PHASE.LOAD );
		}
	}

	public void OnClickOpenMenuDialog() {
		if ( btnManager.GetUsedBtn() == false ) {
			// Registers the close handler for the Android back button. Each close path pops it
			// again to keep the stack balanced.
			AndroidBackButtonMgr.self.Push(this, "OnClickCloseMenuDialog");
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
			tweenMenuDialog.gameObject.SetActive(true);
			tweenMenuDialog.enabled = true;
			tweenMenuDialog.ResetToBeginning();

			if (!m_NewUser) {
				// Known users have the transfer button hidden, so the grid is laid out again to
				// close the gap.
				btnTransfer.GetComponentInParent<UIGrid>().Reposition();
			}
		}
	}

	public void OnClickCloseMenuDialog() {
		if ( btnManager.GetUsedBtn() == false ) {
			AndroidBackButtonMgr.self.Pop();
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
			tweenMenuDialog.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Only the object named "BtnTransfer" opens the dialog; any other caller just plays the
	/// refusal sound. Both the label and the input are cleared so no earlier entry is left behind.
	/// </summary>
	public void OnClickOpenTransferDialog( GameObject btn_obj ) {
		if( btnManager.GetUsedBtn() == false ) {
			if( btn_obj.name == "BtnTransfer" ) {
				SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
				btnManager.SetUsedBtn( true );

				lblTransferCode.text = string.Empty;
				lblTransferCode.GetComponent<UIInput>().value = string.Empty;

				lblTransferPass.text = string.Empty;
				lblTransferPass.GetComponent<UIInput>().value = string.Empty;

				tweenTransferDialog.gameObject.SetActive(true);
				tweenTransferDialog.enabled = true;
				tweenTransferDialog.ResetToBeginning();
			} else {
				SoundManager.Instance.PlaySE(SoundConfig.SE_Type.NOT_PUSH);
			}
		}
	}

	/// <summary>
	/// The OK button's sprite name serves as its enabled state: it is gray unless both fields hold
	/// text. OnClickLoadTransfer reads that sprite.
	/// </summary>
	public void OnChangeTransfer() {

		if (0 < lblTransferCode.text.Length && 0 < lblTransferPass.text.Length) {
			btnTransferOk.GetComponent<UISprite>().spriteName = "button_b_m_01";
			btnTransferOk.normalSprite = "button_b_m_01";
			btnTransferOk_bright.SetActive(true);
		} else {
			btnTransferOk.GetComponent<UISprite>().spriteName = "button_gray_m";
			btnTransferOk.normalSprite = "button_gray_m";
			btnTransferOk_bright.SetActive(false);
		}
	}

	public void OnClickLoadTransfer() {
		if (btnManager.GetUsedBtn() == false) {
			if (btnTransferOk.GetComponent<UISprite>().spriteName != "button_gray_m"
					&& 0 < lblTransferCode.text.Length && 0 < lblTransferPass.text.Length) {
				
				SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
				
				btnManager.SetUsedBtn( true );
				StartCoroutine("LoadTransfer");
			} else {
				SoundManager.Instance.PlaySE(SoundConfig.SE_Type.NOT_PUSH);
			}
		}
	}

	/// <summary>
	/// Sends the transfer code and password. Any response code other than 1 shows the input-error
	/// message. Success sets tutorial ID 1 and shows a dialog whose OK and close buttons both
	/// reload the Login scene.
	/// </summary>
	IEnumerator LoadTransfer() {
		PnlLoadingShort.self.LoadStart();

		Connect.WaitForPost post = null;
		post = new Connect.WaitForPost( ConnectConfig.ApiType.USER_TRANSFER , Connect.ResultType.JSON , true , false , CB_USER_TRANSFER );

		yield return post;

		if( post.con.errorType != Connect.ErrorType.NONE ) {
			LoadTransition.Load( "Error" );
			yield break;
		}

		int response = int.Parse(jsonData["response_code"].ToString());


		CommonDialogData data = new CommonDialogData();
		// The loading panel is closed and 0.5 s passes before the error dialog opens.
		if (response != 1) {
			PnlLoadingShort.self.LoadEnd();
			yield return new WaitForSeconds(0.5f);

			data.text				= AppConfig.TRANSFER_ERROR_MESSAGE_INPUT;
			data.buttonNumType			= CommonDialogData.BUTTON_NUM_TYPE.ONE;
			GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
			data = null;
			yield break;
		}

		// The status is checked only after the code is accepted, so a non-ok status at this point
		// goes to the error scene.
		string status		= jsonData["status"].ToString();
		if(status != "ok") {
			LoadTransition.Load( "Error" );
			yield break;
		}

		UserConfig.SetTutorialID(1);
		
		data.text					= AppConfig.TRANSFER_SUCCESS_MESSAGE_TRANSFER;
		data.buttonNumType			= CommonDialogData.BUTTON_NUM_TYPE.ONE;
		data.okCallback				= CB_ReturnTitle;
		data.closeCallback			= CB_ReturnTitle;
		
		GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
		data = null;

		PnlLoadingShort.self.LoadEnd();
		yield return null;
	}

	/// <summary>
	/// Locks input so nothing else runs while the Login scene reloads.
	/// </summary>
	void CB_ReturnTitle() {
		btnManager.SetUsedBtn( true );
		LoadTransition.Load( "Login" );
	}

	public void OnClickCloseTransferDialog() {
		if ( btnManager.GetUsedBtn() == false ) {
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
			tweenTransferDialog.gameObject.SetActive(false);
		}
	}

	public void OnClickOpenCacheClearDialog() {
		if ( btnManager.GetUsedBtn() == false ) {
			AndroidBackButtonMgr.self.Push(this, "OnClickCloseCacheClearDialog");
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
			btnManager.SetUsedBtn( true );
			tweenCacheClearDialog.gameObject.SetActive(true);
			tweenCacheClearDialog.enabled = true;
			tweenCacheClearDialog.ResetToBeginning();
		}
	}

	public void OnClickCloseCacheClearDialog() {
		if ( btnManager.GetUsedBtn() == false ) {
			AndroidBackButtonMgr.self.Pop();
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
			tweenCacheClearDialog.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Clears the cache in order: downloaded data first, then loaded bundles, then the Unity and
	/// AssetBundleCache caches. It marks the next login for the loading page and resets the stored
	/// asset size, then reloads the sound effects.
	/// </summary>
	public void OnClickStartCacheClear() {
		if ( btnManager.GetUsedBtn() == false ) {
			AndroidBackButtonMgr.self.Pop();
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			tweenMenuDialog.gameObject.SetActive(false);

			// ダウンロード済みのアセットを削除
			DownLoadManager.self.RemoveAssetData();

			// ロードしているアセットを解放
			assetBundleControl.ClearAssetBundles (false);

			// ダウンロード済みのアセットを削除
			UnityEngine.Caching.CleanCache();
			AssetBundleCache.ClearCache();

			goToLoading = true;
			UserConfig.SetAssetSize("0");
			StartCoroutine("OpenFinishCacheClearDialog");
		}
	}

	/// <summary>
	/// The sound-effect bundles are loaded again before the dialog closes and the success message
	/// appears.
	/// </summary>
	IEnumerator OpenFinishCacheClearDialog() {
		assetLoading = true;

		StartCoroutine( "LoadAsset_BGM_SE" );
		
		while( assetLoading ) yield return null;
		
		tweenCacheClearDialog.gameObject.SetActive(false);
		
		CommonDialogData data		= new CommonDialogData();
		data.title					= "キャッシュクリア";
		data.text					= "キャッシュクリアに成功しました。";
		data.buttonNumType			= CommonDialogData.BUTTON_NUM_TYPE.ONE;
		GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
	}

	/// <summary>
	/// Loads each listed sound effect in turn, yielding until one bundle finishes before starting
	/// the next. Its callback stores the clip under its type. A sound is available after the title
	/// only if its type is in this list.
	/// </summary>
	IEnumerator LoadAsset_BGM_SE() {
		List<SoundConfig.SE_Type> seType = new List<SoundConfig.SE_Type>() {
			SoundConfig.SE_Type.OK,
			SoundConfig.SE_Type.CANCEL,
			SoundConfig.SE_Type.TAP,
			SoundConfig.SE_Type.FLICK,
			SoundConfig.SE_Type.WINDOW_OPEN,
			SoundConfig.SE_Type.WINDOW_CLOSE,
			SoundConfig.SE_Type.PAGE_TRANSITION,
			SoundConfig.SE_Type.NOT_PUSH,
			SoundConfig.SE_Type.ATTACK,
			SoundConfig.SE_Type.JINRYOKU,
			SoundConfig.SE_Type.ENERGY,
			SoundConfig.SE_Type.JUMP,
			SoundConfig.SE_Type.MAGNET,
			SoundConfig.SE_Type.MISS,
			SoundConfig.SE_Type.DEVOLUTION,
			SoundConfig.SE_Type.EVOLUTION,
			SoundConfig.SE_Type.PREMIUM_GACHA_KARI,
			SoundConfig.SE_Type.LVL_UP,
			SoundConfig.SE_Type.DECISION,
			SoundConfig.SE_Type.KIRA,
			SoundConfig.SE_Type.LEVEL_UP_OR_EVOLUTION,
			SoundConfig.SE_Type.ENERGY_CHARGE,
			SoundConfig.SE_Type.BEAT,
			SoundConfig.SE_Type.GEM_GET,
			SoundConfig.SE_Type.SLOT_GACHA_01,
		};
		
		foreach( SoundConfig.SE_Type t in seType ) {
			string assetPath = SoundConfig.SE_PATH + SoundManager.Instance.GetSeName(t) + AssetPath.ASSETBANDLE_NAME_EXT;
			yield return StartCoroutine(GetAssetBundleVoice(assetPath, SoundManager.Instance.GetSeName(t),
			                                       (asset) => {
				SoundManager.Instance.SetSeClip(t, asset);
			}));
		}

		// Clearing the flag releases the callers polling assetLoading.
		assetLoading = false;
		yield return null;
	}

	public void OpenAccountDialog() {
		if ( btnManager.GetUsedBtn() == false ) {
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
			tweenAccountDialog.gameObject.SetActive(true);
			tweenAccountDialog.enabled = true;
			tweenAccountDialog.ResetToBeginning();
		}
	}

	/// <summary>
	/// An empty or whitespace-only name shows a prompt and restores the input to its savedAs value.
	/// </summary>
	public void OnSubmitUserName() {
		if (lblUserName.text == null || lblUserName.text.Trim().Length == 0) {
			CommonDialogData data	= new CommonDialogData();
			data.title				= "確認";
			data.text				= "名前が未入力です。";
			data.buttonNumType		= CommonDialogData.BUTTON_NUM_TYPE.ONE;
			GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
			lblUserName.text = lblUserName.GetComponent<UIInput>().savedAs;
			lblUserName.GetComponent<UIInput>().value = lblUserName.GetComponent<UIInput>().savedAs;
		}
	}

	/// <summary>
	/// Starts the login only for a non-blank name, and locks input first so a second tap cannot
	/// start a second login.
	/// </summary>
	public void OnClickOkAccountDialog() {
		if ( btnManager.GetUsedBtn() == false ) {
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			string sName	= lblUserName.text;
			if (sName != null && sName.Trim().Length != 0) {
				btnManager.SetUsedBtn( true );
				StartCoroutine(UESR_LOGIN());
			} else {
				CommonDialogData data	= new CommonDialogData();
				data.title				= "確認";
				data.text				= "名前が未入力です。";
				data.buttonNumType		= CommonDialogData.BUTTON_NUM_TYPE.ONE;
				GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
			}
		}
	}

	private void OpenAgreementDialog() {
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
		tweenAgreementDialog.gameObject.SetActive(true);
		tweenAgreementDialog.enabled = true;
		tweenAgreementDialog.ResetToBeginning();
	}

	/// <summary>
	/// Counts the checked agreement boxes. A count of 2 enables the agree button.
	/// </summary>
	private int agreeCnt = 0;

	/// <summary>
	/// The current sprite serves as the checked state, with "checkbox_01" meaning checked. For
	/// example, checking both boxes gives 2 and lights the button; unchecking one drops it to 1 and
	/// grays it.
	/// </summary>
	public void OnClickCheckBox( GameObject checkBoxObj ) {
		string sFlag = checkBoxObj.GetComponent<UISprite>().spriteName;
		if (sFlag == "checkbox_01") {
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CANCEL);
			checkBoxObj.GetComponent<UIButton>().normalSprite	= "checkbox_02";
			checkBoxObj.GetComponent<UISprite>().spriteName		= "checkbox_02";
			agreeCnt--;
		} else {
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			checkBoxObj.GetComponent<UIButton>().normalSprite	= "checkbox_01";
			checkBoxObj.GetComponent<UISprite>().spriteName		= "checkbox_01";
			agreeCnt++;
		}

		if (agreeCnt == 2) {
			btnAgree.GetComponent<UISprite>().spriteName = "button_b_m_01";
			btnAgree.GetComponent<UIButton>().normalSprite = "button_b_m_01";
			btnAgreeBright.SetActive(true);
		} else {
			btnAgree.GetComponent<UISprite>().spriteName = "button_gray_m";
			btnAgree.GetComponent<UIButton>().normalSprite = "button_gray_m";
			btnAgreeBright.gameObject.SetActive(false);
		}
	}

	public void OnClickOpenAgreeDialog() {
		if ( btnManager.GetUsedBtn() == false ) {
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
			tweenAgreeDialog.gameObject.SetActive(true);
			tweenAgreeDialog.enabled = true;
			tweenAgreeDialog.ResetToBeginning();
		}
	}
	
	public void OnClickOpenGotoPrivacy() {
		if ( btnManager.GetUsedBtn() == false ) {
			CommonDialogData data	= new CommonDialogData();
			data.title				= "確認";
			data.text				= "「個人情報保護方針」に移動しますか？";
			data.buttonNumType		= CommonDialogData.BUTTON_NUM_TYPE.TWO;
			data.okCallback			= CB_OpenPrivacyPage;
			GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
			data = null;
		}
	}
	
	/// <summary>
	/// Releases the input lock before the external page is opened.
	/// </summary>
	void CB_OpenPrivacyPage() {
		btnManager.SetUsedBtn(false);
		Application.OpenURL("http://www.publisher.example/privacypolicy/index.html");
	}

	/// <summary>
	/// Proceeds to the account dialog only when both boxes are checked; otherwise it plays the
	/// refusal sound.
	/// </summary>
	public void OnClickAgree() {
		if ( btnManager.GetUsedBtn() == false ) {
			if (agreeCnt == 2) {
				SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
				OpenAccountDialog();
			} else {
				SoundManager.Instance.PlaySE(SoundConfig.SE_Type.NOT_PUSH);
			}
		}
	}

	public void OnClickCloseDialog( GameObject dialog ) {
		if ( btnManager.GetUsedBtn() == false ) {
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
			dialog.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Clears the lock that the dialog-opening handlers set once their open tween finishes.
	/// </summary>
	public void OnFinishedTweenDialog() {
		btnManager.SetUsedBtn( false );
	}

	// デバイストークンをサーバに登録
	void postDeviceToken(LoadingCallbackStatus stat) {
		// Acts only on FINISH: it finds the DeviceToken under the Singleton object and starts its
		// post coroutine. Every other status is ignored.
		switch( stat ) {
		case LoadingCallbackStatus.FINISH :
			GameObject singleton = GameObject.Find("Singleton");
			DeviceToken deviceToken = singleton.GetComponentInChildren<DeviceToken>();
			
			StartCoroutine(deviceToken.PostDeviceToken());
			break;
		}
	}
	
	/// <summary>
	/// Reads each key under data.config and applies only network_connect_timeout. A missing data or
	/// config entry, or a timeout that is not a number, is caught and logged, so the config section
	/// is optional.
	/// </summary>
	private void setConfig (LitJson.JsonData json) {
		try {
			IDictionary config = json["data"]["config"];
			foreach (string key in config.Keys) {
				switch (key) {
					case "network_connect_timeout":
						float timeout = float.Parse(config["network_connect_timeout"].ToString());
						UserConfig.SetConnectTimeOut(timeout);
						break;
					default:
						break;
				}
			}
		} catch (System.Exception e) {
			Debug.Log("Config:" + e.Message);
		}
	}

	private enum COMPANYLOGO_PHASE {
		NONE ,
		LOAD ,
		START_LOGO,
		COMPANYLOGO_FADE_IN ,
		COMPANYLOGO_FADE_OUT ,
		NOTE_FADE_IN ,
		NOTE_FADE_OUT ,
		TAP_START ,
		END ,
	}

	/// <summary>
	/// All three fields are copied as strings from jsonData, so comparisons such as "703" are
	/// string comparisons.
	/// </summary>
	public class LoginUserData {
		public string    status;
		public string	 response_code;
		public string    asset_version;
	}

	public class ResData {
		public string uuid;
		public string mid;
		public string sid;
		public string info_code;
		public string user_code;
	}
}
