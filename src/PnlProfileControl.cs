/*
 * Drives the profile page: a Start coroutine fetches the profile, the rank-border list and the
 * ranking-reward list in that order, fills labels and icons, and builds the rank and reward
 * dialogs from the last two responses. Every request's finish callback parses its response into
 * the shared jsonData field, so each response must be read right after its yield, before the next
 * request replaces it. Avatar, title and nickname changes update userData or the name input first,
 * because the INIT callbacks read those values into the post body. Button handlers check
 * btnManager's used flag, which dialog openings set and request completions or
 * OnFinishedTweenDialog clear.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class PnlProfileControl : PageBaseControl {
	
	[SerializeField] private UITexture texAvatarIcon;
	[SerializeField] private UITexture texRankIcon;
	[SerializeField] private UITexture texDewgreeIcon;

	[SerializeField] private UILabel lblUserID;
	[SerializeField] private UILabel lblUserName;
	[SerializeField] private UILabel lblUserRank;
	[SerializeField] private UILabel lblUserBP_PointNum;
	[SerializeField] private UILabel lblUserRP_RankingNum;
	[SerializeField] private UILabel lblUserRP_PointNum;
	/// <summary>
	/// Start writes entry i of data.country into slot i, so this array needs a slot for every
	/// country entry the server returns.
	/// </summary>
	[SerializeField] private UILabel[] lblCountryLevel = new UILabel[5];
	[SerializeField] private UILabel lblPvpWinNum;
	[SerializeField] private UILabel lblArenaWinNum;
	[SerializeField] private UILabel lblFriendNum;
	
	[SerializeField] private GameObject RPObject;

    private PnlProfileAvatarSeletct pnlProfileAvatarSeletct;
	private PnlRankDescDialog pnlRankDescDialog;
	private PnlDegreeSelectDialog pnlDegreeSelectDialog;
	private PnlRankingReward pnlRankingRewardDialog;

	private BtnManager btnManager;
	private CommonDialogManager dialogManager;
	
	/// <summary>
	/// Holds the parsed response of whichever request finished most recently; each request callback
	/// overwrites it on FINISH.
	/// </summary>
	private JsonData jsonData;

	/// <summary>
	/// Loaded from the page menu control in Start; the Set methods write new ids here before
	/// posting so the request callbacks can read them.
	/// </summary>
	public UserData userData;
	
	//------------------------------------------------
	//initialize
	//------------------------------------------------
	public override void Awake(){
		base.Awake();
	}
	
	private IEnumerator Start(){
		
		init();
		
		btnManager = GetBtnManager();
		dialogManager = GetCommonDialogManager();

		// Registers OnClickReturn as this page's Android back-button handler; OnClickReturn pops
		// it again.
		AndroidBackButtonMgr.self.Push(this, "OnClickReturn");

		// All loading, including the lookups of the child dialogs, happens only when the loading
		// panel exists; without it none of the profile data is filled in.
		if(PnlLoading.self != null){
			PnlLoading.self.LoadStart();                          
			
			pnlProfileAvatarSeletct = GetComponentInChildren<PnlProfileAvatarSeletct>();
			pnlDegreeSelectDialog = GetComponentInChildren<PnlDegreeSelectDialog>();
			
			
			//プロフィール情報取得
			Connect.WaitForPost post = new Connect.WaitForPost(ConnectConfig.ApiType.GET_PROFILE, Connect.ResultType.JSON, true, false, CB_PROFILE_MANAGE);
			// Yielding the WaitForPost suspends the coroutine until the request ends; the code
			// then reads jsonData, relying on CB_PROFILE_MANAGE having parsed the body on FINISH.
			yield return post;
			// A transport failure or a non-ok status both jump to the error scene and stop the
			// coroutine, so later steps never see a partial profile.
			if (post.con.errorType != Connect.ErrorType.SUCCESS){
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}
			
			string status = this.jsonData["status"].ToString();
			if(status != "ok"){
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}
			
			//プロフィール情報UI更新
			lblUserID.text = "USER ID:" + this.jsonData["data"]["id"].ToString();
			lblUserRank.text = this.jsonData["data"]["rank"]["name"].ToString();
			// The BP point is kept as an int because it also picks the highlighted band in the
			// rank dialog built later; the format turns 12345 into "12,345pt".
			int bpRankPoint = int.Parse(this.jsonData["data"]["rank"]["point"].ToString());
			lblUserBP_PointNum.text = string.Format("{0:#,##0}", bpRankPoint) + "pt";
			
			// A negative monthly ranking hides the whole RP block and skips its labels.
			int rankingNum = (int)this.jsonData["data"]["monthly_ranking"]["ranking"];
			bool isRPEnable = (rankingNum >= 0);
			
			//ランキング挑戦中の時にランキング情報を表示
			RPObject.SetActive(isRPEnable);
			
			if(isRPEnable){
				// Ranking 0 shows a dash, 1 to 500 shows the formatted number (37 gives "37位"),
				// and anything above 500, such as 1234, shows the fixed
				// AppConfig.RP_RANKING_MAX_OVER text.
				if(rankingNum>0){
					if(rankingNum <= 500){
						lblUserRP_RankingNum.text = string.Format("{0:#,##0}", rankingNum) + "位";
					}else{
						lblUserRP_RankingNum.text = AppConfig.RP_RANKING_MAX_OVER + "位";
					}
				}else{
					lblUserRP_RankingNum.text = "-" + "   " + "位";
				}
				
				// The point field may be absent or null; both cases show 0pt instead of reaching
				// int.Parse.
				if( ((IDictionary)this.jsonData["data"]["monthly_ranking"]).Contains("point") &&
				   this.jsonData["data"]["monthly_ranking"]["point"] != null){
					int rpRankPoint = int.Parse(this.jsonData["data"]["monthly_ranking"]["point"].ToString());
					lblUserRP_PointNum.text =  string.Format("{0:#,##0}", rpRankPoint) + "pt";
				}else{
					lblUserRP_PointNum.text = "0pt";
				}
			}
			
			for(int i = 0;i < this.jsonData["data"]["country"].Count;i++){
				lblCountryLevel[i].text = "Lv." + this.jsonData["data"]["country"][i]["lv"].ToString();
			}
			
			int pvpWinNum = int.Parse(this.jsonData["data"]["pvp"]["win"].ToString());
			lblPvpWinNum.text = string.Format("{0:#,##0}", pvpWinNum);
			
			int arenaWinNum = int.Parse(this.jsonData["data"]["arena"]["total_win"].ToString());
			lblArenaWinNum.text = string.Format("{0:#,##0}", arenaWinNum);

			int friendNum = int.Parse(this.jsonData["data"]["friend"].ToString());
			lblFriendNum.text = string.Format("{0:#,##0}", friendNum);
			
			// Starts the menu's user-data load and yields one frame at a time for as long as
			// LoadUserDataEnd returns true, then reads the result.
			m_PageBaseMenuControl.LoadUserDataStart();
			while(m_PageBaseMenuControl.LoadUserDataEnd()){
				yield return null;
			}
			
			this.userData = m_PageBaseMenuControl.GetUserData();
			
			this.lblUserName.text = this.userData.userName;
			// Both the input value and savedAs receive the loaded name; savedAs is what
			// OnSubmitUserName and ChangeUserNickName compare against and restore from.
			this.lblUserName.GetComponent<UIInput>().value = this.lblUserName.text;
			this.lblUserName.GetComponent<UIInput>().savedAs = this.lblUserName.text;
			
			string assetName = this.userData.avatarID;
			// Icon loads are not awaited; each texture is assigned whenever its callback fires,
			// possibly after the rest of Start has run.
			AssetBundleManager.Instance.LoadAssetAsync<Texture>(AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.AVATAR),
			                                                    (texture) => {
			                                                        this.texAvatarIcon.mainTexture = texture;
			                                                    }
			                                                    );
			
			// Rank and title ids are zero-padded to three digits to form the asset name, so rankID
			// 7 gives "007"; degreeID is a string, so it is parsed to an int first.
			assetName = this.userData.rankID.ToString("D3");
			AssetBundleManager.Instance.LoadAssetAsync<Texture>(AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.RANK, AssetBundleNameConverter.SIZE.M),
			                                                    (texture) => {
			                                                        this.texRankIcon.mainTexture = texture;
			                                                    }
			                                                    );
			
			assetName = int.Parse(this.userData.degreeID).ToString("D3");
			AssetBundleManager.Instance.LoadAssetAsync<Texture>(AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.DEGREE),
			                                                    (texture) => {
			                                                        this.texDewgreeIcon.mainTexture = texture;
			                                                    }
			                                                    );
			
			//ランキング情報取得
			post = new Connect.WaitForPost(ConnectConfig.ApiType.GET_RANK_LIST, Connect.ResultType.JSON, true, false, CB_PROFILE_MANAGE);
			// This request reuses CB_PROFILE_MANAGE, so jsonData now holds the rank list and the
			// profile response is gone; only bpRankPoint survives, as a local.
			yield return post;
			if (post.con.errorType != Connect.ErrorType.SUCCESS){
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}
			
			status = this.jsonData["status"].ToString();
			if(status != "ok"){
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}
			
			//ランキングUI
			GameObject objRankDescDialog = Instantiate(Resources.Load("Prefabs/SceneMenu/Common/RankList/PnlRankDescDialog")) as GameObject;
			// The dialog prefab is parented under this page and reset to zero position and unit
			// scale so it sits at the page origin.
			objRankDescDialog.transform.parent = this.gameObject.transform;
			objRankDescDialog.transform.localPosition = Vector3.zero;
			objRankDescDialog.transform.localScale = Vector3.one;
			
			pnlRankDescDialog = objRankDescDialog.GetComponent<PnlRankDescDialog>();
			
			// Receives the whole rank-list response plus the player's BP so the dialog can mark
			// the band containing that point.
			pnlRankDescDialog.Init( this.jsonData, bpRankPoint );
			
			//ランキング報酬情報取得
			post = new Connect.WaitForPost(ConnectConfig.ApiType.GET_RP_REWARD_LIST, Connect.ResultType.JSON, true, false, CB_PROFILE_MANAGE);
			// The reward-list response replaces jsonData in turn and is handed whole to
			// PnlRankingReward.Init.
			yield return post;
			if (post.con.errorType != Connect.ErrorType.SUCCESS){
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}
			
			status = this.jsonData["status"].ToString();
			if(status != "ok"){
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}
			
			//ランキング報酬UI
			objRankDescDialog = Instantiate(Resources.Load("Prefabs/SceneMenu/Common/RankingReward/PnlRankingReward")) as GameObject;
			objRankDescDialog.transform.parent = this.gameObject.transform;
			objRankDescDialog.transform.localPosition = Vector3.zero;
			objRankDescDialog.transform.localScale = Vector3.one;
			
			this.pnlRankingRewardDialog = objRankDescDialog.GetComponent<PnlRankingReward>();
			
			this.pnlRankingRewardDialog.Init( this.jsonData );

			// 初回のときはチュートリアル実行
			PnlFirstTutorial.DispFirstTimeTutorial(gameObject, PnlFirstTutorial.TUTORIAL_DISP_ID.PROFILE);

			// The button lock is released and the loader hidden only after all three requests
			// succeeded; every error path leaves through the error scene instead.
			btnManager.SetUsedBtn(false);
			PnlLoading.self.LoadEnd();
			
		}
	}
	
	/// <summary>
	/// Drops the manager references before destroy(), so OnClickReturn's btnManager check fails
	/// from then on.
	/// </summary>
	private void OnDestroy() {
		this.dialogManager = null;
		this.btnManager = null;
		destroy();
	}
	
	
	public void SetAvatarIcon(string avatar_id, Texture avatar_tex) {
		
		// The new id is stored before the coroutine starts because SET_AVATAR reads
		// userData.avatarID at INIT to build the request.
		this.userData.avatarID = avatar_id;
		
		StartCoroutine(LoadSetAvatarIcon(avatar_id, avatar_tex));
	}
	
	private IEnumerator LoadSetAvatarIcon(string avatar_id, Texture avatar_tex){
		
		if(PnlLoadingShort.self != null){
			PnlLoadingShort.self.LoadStart();
			
			//プロフィール情報変更
			Connect.WaitForPost post = new Connect.WaitForPost(ConnectConfig.ApiType.SET_AVATAR, Connect.ResultType.JSON, true, false, SET_AVATAR);
			yield return post;
			if (post.con.errorType != Connect.ErrorType.SUCCESS){
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}
			
			string status = this.jsonData["status"].ToString();
			if(status != "ok"){
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}
			
			//UI更新
			texAvatarIcon.mainTexture = avatar_tex;
			// The caller's texture is shown only once the server accepted the change; then the
			// lock is released and the selection dialog closed.
			btnManager.SetUsedBtn(false);
			PnlLoadingShort.self.LoadEnd();
			
			pnlProfileAvatarSeletct.CloseAvatarCheckDialog();
		}
	}
	
	public void SetDegreeIcon(string degree_id, Texture degree_tex) {
		
		// Same order as SetAvatarIcon: SET_DEGREE posts userData.degreeID as the title field, so
		// it is set first.
		this.userData.degreeID = degree_id;
		
		StartCoroutine(LoadSetDegreeIcon(degree_id, degree_tex));
	}
	
	private IEnumerator LoadSetDegreeIcon(string degree_id, Texture degree_tex){
		
		if(PnlLoadingShort.self != null){
			PnlLoadingShort.self.LoadStart();
			
			//プロフィール情報変更
			Connect.WaitForPost post = new Connect.WaitForPost(ConnectConfig.ApiType.SET_DEGREE, Connect.ResultType.JSON, true, false, SET_DEGREE);
			yield return post;
			if (post.con.errorType != Connect.ErrorType.SUCCESS){
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}
			
			string status = this.jsonData["status"].ToString();
			if(status != "ok"){
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}
			
			//UI更新
			texDewgreeIcon.mainTexture = degree_tex;
			btnManager.SetUsedBtn(false);
			PnlLoadingShort.self.LoadEnd();
			
			pnlDegreeSelectDialog.CloseDegreeSelectDialog();
		}
		
	}

	public void OnClickReturn() {
		if(btnManager && !btnManager.GetUsedBtn()){
			AndroidBackButtonMgr.self.Pop();
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
			// Leaves for MyPage with 0.2 passed to LoadPage; ignored while btnManager is missing
			// or the buttons are locked.
			PageManager.LoadPage(PageManager.Pages.MyPage, 0.2f);
		}
	} 
	
	public void OnSubmitUserName() {
		// An empty or whitespace-only name shows an error dialog and restores both label and input
		// from savedAs.
		if(this.lblUserName.text == null || this.lblUserName.text.Trim().Length == 0){
			CommonDialogData data = new CommonDialogData();				
			
			data.title = "エラー";
			data.text = "名前が未入力です。";
			data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
			
			dialogManager.CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
			
			this.lblUserName.text = this.lblUserName.GetComponent<UIInput>().savedAs;
			this.lblUserName.GetComponent<UIInput>().value = this.lblUserName.GetComponent<UIInput>().savedAs;
			
		}else{
			// Posts only when the name differs from savedAs, so resubmitting the current name
			// sends nothing.
			if(this.lblUserName.text != this.lblUserName.GetComponent<UIInput>().savedAs){
				StartCoroutine("ChangeUserNickName");
			}
		}
	}
	
	private IEnumerator ChangeUserNickName(){
		if(PnlLoadingShort.self != null){
			PnlLoadingShort.self.LoadStart();
			
			//プロフィール情報変更
			Connect.WaitForPost post = new Connect.WaitForPost(ConnectConfig.ApiType.CREATE_NICKNAME, Connect.ResultType.JSON, true, false, CREATE_NICKNAME);
			yield return post;
			if (post.con.errorType != Connect.ErrorType.SUCCESS){
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}
			
			// response_code is checked before status because these three rejections carry a server
			// message to show instead of a jump to the error scene; the name then reverts to
			// savedAs.
			int response = int.Parse(this.jsonData["response_code"].ToString());
			if(response == 701 || response == 710 || response == 711){
				//名前が短い,100文字超え,NGワードが含まれている場合
				CommonDialogData dialog = new CommonDialogData();				
				
				dialog.title = "エラー";
				dialog.text = this.jsonData["data"]["msg"].ToString();
				dialog.colorType = CommonDialogData.COLOR_TYPE.BLUE;
				dialog.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
				
				GetCommonDialogManager().CreateCommonDialog(dialog, AppConfig.DIALOG_TYPE.COMMON);
				
				this.lblUserName.text = this.lblUserName.GetComponent<UIInput>().savedAs;
				this.lblUserName.GetComponent<UIInput>().value = this.lblUserName.GetComponent<UIInput>().savedAs;
				
			}else{
				
				string status = this.jsonData["status"].ToString();
				if(status != "ok"){
					ErrorSceneManager.GotoErrorScene();
					yield break;
				}
				
				// On success the accepted name is copied into userData and becomes the new savedAs
				// for later comparisons.
				this.userData.userName = this.lblUserName.text;
				
				this.lblUserName.GetComponent<UIInput>().savedAs = this.lblUserName.text;
				this.lblUserName.GetComponent<UIInput>().value = this.lblUserName.text;
			}
			
			//UI更新
			if(btnManager != null){
				// Released for both the rejected and the accepted case.
				btnManager.SetUsedBtn(false);
			}
			
			PnlLoadingShort.self.LoadEnd();
		}
	}

	public void OnClickOpenAvaterDialog() {
		if(btnManager.GetUsedBtn() == false){
			//dialog
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
			// Locks the other button handlers; OnFinishedTweenDialog clears the lock.
			btnManager.SetUsedBtn(true);
			// Push returns the registered back-button delegate; its first parameter is set to the
			// dialog window so a back press hides that window through OnClickCloseProfileDialog.
			EventDelegate eventDelegate = AndroidBackButtonMgr.self.Push(this, "OnClickCloseProfileDialog");
			Transform spr = transform.FindChild("PnlAvaterSelectDialog/SprWindow");
			eventDelegate.parameters[0].value = spr.gameObject;
			
			pnlProfileAvatarSeletct.OpenAvatarSelectDialog();
		}
	}
	
	public void OnClickOpenBP_DescDialog() {
		if(btnManager.GetUsedBtn() == false){
			// Neither locks the buttons nor plays a sound here; the rank dialog plays its own
			// sound and pushes its own back-button entry.
			pnlRankDescDialog.OpenRankDescDialog();
		}
	}
	
	public void OnClickOpenDegreeDialog() {
		if(btnManager.GetUsedBtn() == false){
			//dialog
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
			btnManager.SetUsedBtn(true);
			EventDelegate eventDelegate = AndroidBackButtonMgr.self.Push(this, "OnClickCloseProfileDialog");
			Transform spr = transform.FindChild("PnlDegreeSelectDialog/sprWindow");
			eventDelegate.parameters[0].value = spr.gameObject;
			
			pnlDegreeSelectDialog.OpenDegreeDialog();
		}
	}
	
	public void OnClickOpenRP_DescDialog() {
		if(btnManager.GetUsedBtn() == false){
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
			this.pnlRankingRewardDialog.OpenRewardDialog();
		}
	}
	
	public void OnClickCloseProfileDialog(GameObject dialog) {
		// Pops the back-button entry pushed when the dialog opened and hides the passed window;
		// ignored while the lock is set.
		if(btnManager.GetUsedBtn() == false){
			AndroidBackButtonMgr.self.Pop();
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
			dialog.SetActive(false);
		}
	}
	
	public void OnFinishedTweenDialog() {
		btnManager.SetUsedBtn(false);
	}
	
	
	//------------------------------------------------
	//connect
	//------------------------------------------------
	
	//プロフィール情報取得
	private void CB_PROFILE_MANAGE(ConnectStatus stat, ref ConnectContainer container) {
		// Only FINISH is handled: the body text is parsed with LitJson into jsonData for the
		// waiting coroutine.
		switch(stat) {
		case ConnectStatus.FINISH:
			string jsonStr = container.text;
			this.jsonData =  JsonMapper.ToObject(jsonStr);	
			break;
		}
	}
	
	//ユーザーネーム設定
	private void CREATE_NICKNAME(ConnectStatus stat, ref ConnectContainer container) {
		switch(stat) {
		case ConnectStatus.INIT:
			// At INIT the current label text is posted as nickname, so the label must already hold
			// the new name when the request starts.
			container.post.Add("nickname", this.lblUserName.text);
			break;
		case ConnectStatus.FINISH:
			string jsonStr = container.text;
			this.jsonData =  JsonMapper.ToObject(jsonStr);	
			break;
		}
	}
	
	//アバター変更
	private void SET_AVATAR(ConnectStatus stat, ref ConnectContainer container) {
		switch(stat) {
		case ConnectStatus.INIT:
			// Posts the avatar id that SetAvatarIcon stored beforehand.
			container.post.Add("avatar", this.userData.avatarID);
			break;
		case ConnectStatus.FINISH:
			string jsonStr = container.text;
			this.jsonData =  JsonMapper.ToObject(jsonStr);	
			break;
		}
	}
	
	//称号変更
	private void SET_DEGREE(ConnectStatus stat, ref ConnectContainer container) {
		switch(stat) {
		case ConnectStatus.INIT:
			// Posts the stored degreeID under the title field.
			container.post.Add("title", this.userData.degreeID);
			break;
		case ConnectStatus.FINISH:
			string jsonStr = container.text;
			this.jsonData =  JsonMapper.ToObject(jsonStr);	
			break;
		}
	}
}
