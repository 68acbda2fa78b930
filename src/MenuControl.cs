/*
 * Runs the menu scene. Start leaves any Photon room, clears room-match settings, and reloads a
 * fixed set of sound effects when SoundManager reports them cleared. It then fetches player data
 * and waits on the userDataLoad flag before opening the page held in AppConfig.gotoPageName.
 * gotoPage swaps the 3D background and the side shadow colour by page name, and then a coroutine
 * replaces the active panel with a prefab named "Pnl" plus the page. Server calls share jsonData:
 * each connect callback overwrites it on FINISH, and the calling coroutine reads it after the post
 * completes. While enabled, a coroutine refreshes the battery and reachability icons once a
 * second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using com.adjust.sdk;

public class MenuControl : AppBaseControl
{
    /// <summary>
    /// The page panel currently shown. GotoPage destroys and replaces it, and it stays null until
    /// the first page loads.
    /// </summary>
    private GameObject m_PnlActive;

    /// <summary>
    /// Prefix built in Awake from the active scene name, e.g. scene "Menu" gives "SceneMenu".
    /// GotoPage passes it to PrefabUtil.Load as "SceneMenu/Shop" for the Shop page.
    /// </summary>
    private string m_PagePrefabName;

    [SerializeField] private UIRoot m_UIRoot;
    [SerializeField] private UIRoot m_UIRoot3D;

    [SerializeField] private UICamera m_UICamera;
    [SerializeField] private GameObject m_EffectCamera2D;
    [SerializeField] private GameObject m_EffectMain;
    [SerializeField] private Camera m_2dCamera;
    [SerializeField] private Camera m_EffectCamera;

    /// <summary>
    /// True while a request is pending. Start polls it through LoadUserDataEnd, and SaveBirthDay
    /// reuses the same flag for its own request.
    /// </summary>
    private bool userDataLoad;
    private UserData userData;

    private string userName;
    private int avatarID;

    /// <summary>
    /// Last parsed server response, written by whichever connect callback reached FINISH most
    /// recently.
    /// </summary>
    private JsonData jsonData;

	private int powderNum = 0;

	private BtnManager btnManager;

	//背景モデル
	[SerializeField] private GameObject menuObj;
    [SerializeField] private GameObject btnHome;

    [SerializeField] private GameObject wgtBattery;	
	[SerializeField] private GameObject batteryChargeIcon;
	[SerializeField] private UISprite sprBatteryVol;    
	
	[SerializeField] private GameObject wgtReachability;		
	[SerializeField] private GameObject reachabilityIcon;

    // 背景のシャドウ用
    [SerializeField] private UISprite[] sprSideBg = new UISprite[2];

    [SerializeField] private TutorialControl tutorialControl;

    /// <summary>
    /// Last state applied by SetBtnBattery_ReachabilityActive. It starts false, so the first call
    /// with true starts the status coroutine.
    /// </summary>
    private bool BtnBattery_ReachabilityActive;

    public override void Awake()
    {
        Debug.Log("*** MenuControl.Awake()");
        base.Awake();
        m_PnlActive = null;
        // Runs before Start, so the prefix is ready before any page is loaded.
        m_PagePrefabName = "Scene" + SceneManager.GetActiveScene().name;
    }

    private IEnumerator Start()
    {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
		Debug.Log("*** MenuControl.Start()");
        init();

        // Adjust専用タグ
        var adjustEvent = new AdjustEvent("ADJUST_MENU_EVENT_TOKEN");
        Adjust.trackEvent(adjustEvent);

        PnlLoading.self.LoadStart();

		// Fetched once and reused by the click handlers. The reachability and battery polling
		// started here is stopped in OnDestroy.
		btnManager = GetBtnManager();
		Platform.GetReachabilityStatusStart(null);
		Platform.GetBatteryStatusStart();

        // Disconnects when in a room or lobby, or still joining one, so the menu starts outside
        // any Photon session.
        if (PhotonNetwork.connectionStateDetailed == PeerState.Joined ||
            PhotonNetwork.connectionStateDetailed == PeerState.JoinedLobby ||
            PhotonNetwork.connectionStateDetailed == PeerState.Joining)
        {
            PhotonNetwork.Disconnect();
        }
        // Removes stored room-match settings so no match selection carries over into the menu.
        UserConfig.DeleteRoomMatchParentType();
        UserConfig.DeleteRoomMatchType();
        UserConfig.DeleteRoomMatchNo();
        UserConfig.DeleteRoomMatchName();
        //ダウンロード中のassetbundleをクリア
        DownLoadManager.ResetDic();

        //////再度呼ぶとエラー回避のためClearSeClipsでクリアチェックを入れる
        SoundManager.Instance.ClearSeClips();
        if (SoundManager.Instance.IsClearSeClips())
        {
            // The order of this array fixes the indices used below: titleSeClip[k] goes to the
            // k-th type listed here. Adding or moving an entry needs the same change in the
            // SetSeClip calls.
            string[] seArray = new string[] {
                SoundConfig.SE_Dic[SoundConfig.SE_Type.OK],
                SoundConfig.SE_Dic[SoundConfig.SE_Type.CANCEL],
                SoundConfig.SE_Dic[SoundConfig.SE_Type.NOT_PUSH],
                SoundConfig.SE_Dic[SoundConfig.SE_Type.WINDOW_OPEN],
                SoundConfig.SE_Dic[SoundConfig.SE_Type.WINDOW_CLOSE],
                SoundConfig.SE_Dic[SoundConfig.SE_Type.PACK_OPEN],
                SoundConfig.SE_Dic[SoundConfig.SE_Type.CARD_TURN],
                SoundConfig.SE_Dic[SoundConfig.SE_Type.SLIDE],
                SoundConfig.SE_Dic[SoundConfig.SE_Type.BREAK],
                SoundConfig.SE_Dic[SoundConfig.SE_Type.CREATE],
                SoundConfig.SE_Dic[SoundConfig.SE_Type.ATTACK_SHINE_ALL],
                SoundConfig.SE_Dic[SoundConfig.SE_Type.TAB_CHANGE],
                SoundConfig.SE_Dic[SoundConfig.SE_Type.CARD_OPEN_GC],
                SoundConfig.SE_Dic[SoundConfig.SE_Type.CARD_OPEN_SR],
                SoundConfig.SE_Dic[SoundConfig.SE_Type.CARD_OPEN_R],
                SoundConfig.SE_Dic[SoundConfig.SE_Type.CARD_OPEN_US],
                SoundConfig.SE_Dic[SoundConfig.SE_Type.CROSS_IN],
                SoundConfig.SE_Dic[SoundConfig.SE_Type.CURSOR_MOVE],
            };
            AudioClip[] titleSeClip = new AudioClip[seArray.Length];
            for (int i = 0;i < seArray.Length;i++)
            {
                // Loads each clip one after another, yielding until each load is done. The
                // callback writes into slot i, which relies on it running during this yield,
                // before the loop advances i.
                yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip>(AssetBundleNameConverter.GetAssetName(seArray[i], AssetBundleNameConverter.ASSETTYPE.SE), (asset) =>
                {
                    titleSeClip[i] = asset;
                }, true);
            }
            // Indices mirror seArray: 0 is OK and 17 is CURSOR_MOVE.
            SoundManager.Instance.SetSeClip(SoundConfig.SE_Type.OK, titleSeClip[0]);
            SoundManager.Instance.SetSeClip(SoundConfig.SE_Type.CANCEL, titleSeClip[1]);
            SoundManager.Instance.SetSeClip(SoundConfig.SE_Type.NOT_PUSH, titleSeClip[2]);
            SoundManager.Instance.SetSeClip(SoundConfig.SE_Type.WINDOW_OPEN, titleSeClip[3]);
            SoundManager.Instance.SetSeClip(SoundConfig.SE_Type.WINDOW_CLOSE, titleSeClip[4]);
            SoundManager.Instance.SetSeClip(SoundConfig.SE_Type.PACK_OPEN, titleSeClip[5]);
            SoundManager.Instance.SetSeClip(SoundConfig.SE_Type.CARD_TURN, titleSeClip[6]);
            SoundManager.Instance.SetSeClip(SoundConfig.SE_Type.SLIDE, titleSeClip[7]);
            SoundManager.Instance.SetSeClip(SoundConfig.SE_Type.BREAK, titleSeClip[8]);
            SoundManager.Instance.SetSeClip(SoundConfig.SE_Type.CREATE, titleSeClip[9]);
            SoundManager.Instance.SetSeClip(SoundConfig.SE_Type.ATTACK_SHINE_ALL, titleSeClip[10]);
            SoundManager.Instance.SetSeClip(SoundConfig.SE_Type.TAB_CHANGE, titleSeClip[11]);
            SoundManager.Instance.SetSeClip(SoundConfig.SE_Type.CARD_OPEN_GC, titleSeClip[12]);
            SoundManager.Instance.SetSeClip(SoundConfig.SE_Type.CARD_OPEN_SR, titleSeClip[13]);
            SoundManager.Instance.SetSeClip(SoundConfig.SE_Type.CARD_OPEN_R, titleSeClip[14]);
            SoundManager.Instance.SetSeClip(SoundConfig.SE_Type.CARD_OPEN_US, titleSeClip[15]);
            SoundManager.Instance.SetSeClip(SoundConfig.SE_Type.CROSS_IN, titleSeClip[16]);
            SoundManager.Instance.SetSeClip(SoundConfig.SE_Type.CURSOR_MOVE, titleSeClip[17]);
        }
        // LoadUserDataEnd returns true while loading, so this loop yields one frame at a time
        // until the response is parsed. If the request fails, LoadUserData goes to the error scene
        // and leaves the flag true, so the loop never exits here.
        LoadUserDataStart();
        while (LoadUserDataEnd())
        {
            yield return null;
        }

		// Gives the effect root the same scale as the UI root.
		m_EffectMain.transform.localScale = m_UIRoot.transform.localScale;
		TapScreenEffectManager tapEffect = GetTapEffectManager();
		tapEffect.SetScreenTapEffectParent();


		NicoNicoControl.LoadNicoPanel(m_UIRoot.transform);

        // Shows the battery and reachability widgets and starts their update loop.
        SetBtnBattery_ReachabilityActive(true);
        
        // Defaults to MyPage when no page was requested. Passing useOld false keeps gotoPage from
        // redirecting MyPage to the NewMenu scene.
        if (AppConfig.gotoPageName == null)
        {
            AppConfig.gotoPageName = "MyPage";
        }
        this.gotoPage(AppConfig.gotoPageName, false);
        yield return null;
    }

    void OnDestroy()
    {
        // Stops the reachability and battery polling that Start began, then calls destroy().
        Debug.Log("*** MenuControl.OnDestroy()");
		btnManager = null;
		Platform.GetReachabilityStatusStop();
		Platform.GetBatteryStatusStop();
        destroy();
    }

	/// <summary>
	/// Loops until SetBtnBattery_ReachabilityActive(false) stops it or the object is destroyed,
	/// refreshing once per second. Unplugged, it shows icon 01 above a 0.2 level and icon 02 at or
	/// below it. Plugged, it shows the charge icon and icon 03.
	/// </summary>
	IEnumerator Battery_ReachabilityUpdate()
	{
		bool reachabilityActive = false;
		while (true)
		{
			float batteryVol = Platform.GetBattaryLevel();
			ReachabilityStatus rea = Platform.GetCurrentReachabilityStatus();
			int batteryPlug = Platform.GetBatteryPlug();
			// A plug value of 0 counts as not charging. Any other value shows the charge icon.
			if (batteryPlug == 0)
			{
				batteryChargeIcon.SetActive(false);
				if (0.2f < batteryVol)
				{
					sprBatteryVol.spriteName = "battery_icon_01";
				}
				else
				{
					sprBatteryVol.spriteName = "battery_icon_02";
				}
			}
			else
			{
				batteryChargeIcon.SetActive(true);
				sprBatteryVol.spriteName = "battery_icon_03";
			}
			// The level, capped at 1, becomes the bar's x scale, e.g. a level of 0.45 scales the
			// bar to 0.45 width.
			if (1f < batteryVol)
			{
				batteryVol = 1f;
			}
			sprBatteryVol.transform.localScale = new Vector3(batteryVol, 1f, 1f);

			// While unreachable, the widget stays shown and the icon flips on each pass. With
			// one-second passes, it blinks on for a second and off for a second.
			if (rea == ReachabilityStatus.NotReachable)
			{
				wgtReachability.SetActive(true);

				if (reachabilityActive)
				{
					reachabilityActive = false;
				}
				else
				{
					reachabilityActive = true;
				}
				reachabilityIcon.SetActive(reachabilityActive);
			}
			else
			{
				wgtReachability.SetActive(false);
			}
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// With useOld true (the default), a MyPage request leaves this scene for NewMenu instead.
	/// Otherwise it picks the background by page: red for BattleSetting and BattleResult, green for
	/// Shop, blue for the listed menu pages and any unlisted page, and a world map for Arena with
	/// the shadows hidden. Room loads its own scene and skips the panel swap.
	/// </summary>
	public void gotoPage(string pageName, bool useOld = true)
    {
        if (useOld && pageName == "MyPage")
        {
            Debug.Log("既存の遷移を新マイページに向けました");
            DownLoadManager.ResetDic();
            LoadTransition.Load("NewMenu", 0.2f, Color.black);
            return;
        }
        
        //ダウンロード中のassetbundleをクリア
        DownLoadManager.ResetDic();

        // バックに設置しているシャドウを表示しておく
        sprSideBg[0].gameObject.SetActive(true);
        sprSideBg[1].gameObject.SetActive(true);

        //チュートリアルフラグが完了しているまではマイページに遷移させない
        if (pageName == "MyPage" && userData.tutorialStatus < 99)
        {
            // For example, tutorialStatus 50 with MyPage requested loads the Tutorial panel
            // instead. A status of 99 or more lets MyPage through.
            pageName = "Tutorial";
        }

        if (TutorialControl.isCompleteTutorial())
        {
            // The home button is only switched on here, never off, so it keeps any earlier state
            // until the tutorial is complete.
            btnHome.SetActive(true);
        }

        //Pageロード
        if (pageName == "Room")
        {
            LoadTransition.Load("Room", 0.2f, Color.black);
        }
        else
        {
            //背景が違う場合はここで指定する
            switch (pageName)
            {
                case "BattleSetting":
                case "BattleResult":
                    {
                        // Rebuilds the background only when the current object's name differs from
                        // the target prefab name. The old object is destroyed before the new one
                        // is created.
                        if (menuObj.name != "MenuBg_Red")
                        {
                            Destroy(menuObj);
                            menuObj = null;
                            GameObject menuObjBase = Resources.Load("Prefabs/SceneMenu/Common/MenuBg_Red") as GameObject;
                            menuObj = Instantiate(menuObjBase) as GameObject;
                        }

                        // 色を指定する
                        this.sprSideBg[0].spriteName = "r_shadow_01";
                        this.sprSideBg[1].spriteName = "r_shadow_01";
                        break;
                    }
                case "Shop":
                    {
                        if (menuObj.name != "MenuBg_Green")
                        {
                            Destroy(menuObj);
                            menuObj = null;
                            GameObject menuObjBase = Resources.Load("Prefabs/SceneMenu/Common/MenuBg_Green") as GameObject;
                            menuObj = Instantiate(menuObjBase) as GameObject;
                        }

                        // 色を指定する
                        this.sprSideBg[0].spriteName = "g_shadow_01";
                        this.sprSideBg[1].spriteName = "g_shadow_01";
                        break;
                    }
                case "MyPage":
                case "EditDeck":
                case "GiftBox":
                case "ItemBox":
                case "Tutorial":
                case "Help":
                case "Profile":
                case "Friend":
                case "Ranking":
                case "Missions":
                    {
                        if (menuObj.name != "MenuBg_Blue")
                        {
                            Destroy(menuObj);
                            menuObj = null;
                            GameObject menuObjBase = Resources.Load("Prefabs/SceneMenu/Common/MenuBg_Blue") as GameObject;
                            menuObj = Instantiate(menuObjBase) as GameObject;
                        }

                        // 色を指定する
                        this.sprSideBg[0].spriteName = "b_shadow_01";
                        this.sprSideBg[1].spriteName = "b_shadow_01";
                        break;
                    }
                case "Arena":
                    {
                        // Arena always rebuilds its background, with no name check.
                        Destroy(menuObj);
                        menuObj = null;
                        GameObject menuObjBase = Resources.Load("Prefabs/SceneMenu/Common/WorldMapBg") as GameObject;
                        menuObj = Instantiate(menuObjBase) as GameObject;

                        // アリーナはシャドウを非表示にする
                        this.sprSideBg[0].gameObject.SetActive(false);
                        this.sprSideBg[1].gameObject.SetActive(false);
                        break;
                    }
                case "Room":
                     {                        
                        LoadTransition.Load("Room", 0.2f, Color.black);
                        break;
                    }
                default:
                    {
                        // Unlike the blue case above, the shadow colour is set only when the
                        // background is rebuilt. An unlisted page keeps the earlier shadow colour
                        // if the blue background is already present.
                        if (menuObj.name != "MenuBg_Blue")
                        {
                            Destroy(menuObj);
                            menuObj = null;
                            GameObject menuObjBase = Resources.Load("Prefabs/SceneMenu/Common/MenuBg_Blue") as GameObject;
                            menuObj = Instantiate(menuObjBase) as GameObject;

                            // 色を指定する
                            this.sprSideBg[0].spriteName = "b_shadow_01";
                            this.sprSideBg[1].spriteName = "b_shadow_01";
                        }
                        break;
                    }
            }
            // Parents the background under the 3D UI root and resets its local placement, whether
            // or not it was rebuilt.
            menuObj.transform.parent = m_UIRoot3D.transform;
            menuObj.transform.localPosition = Vector3.zero;
            menuObj.transform.localScale = Vector3.one;

            // The panel swap runs as a coroutine, so the new panel appears at least a frame later.
            StartCoroutine(GotoPage(pageName));
        }
    }

    /// <summary>
    /// Shows the loading panel and records the page in AppConfig.gotoPageName, which SaveBirthDay
    /// later reads to tint dialogs on Shop. It waits one frame, frees buttons, destroys the old
    /// panel and loads the new one.
    /// </summary>
    private IEnumerator GotoPage(string pageName)
    {
        PnlLoading.self.LoadStart();
        AppConfig.gotoPageName = pageName;
        yield return null;

		BtnManager.self.SetUsedBtn(false);

        DestroyPnlActive();

        // 画面遷移
        m_PnlActive = PrefabUtil.Load("Pnl" + pageName, m_UIRoot, m_PagePrefabName + "/" + pageName);
        
        PageBaseControl pbc = m_PnlActive.GetComponent<PageBaseControl>();
        // A panel without PageBaseControl is still kept as the active panel; it just gets no link
        // back to this control.
        if (pbc != null)
        {
            pbc.m_PageBaseMenuControl = this;
        }
        else
        {
            pbc = null;
            Debug.Log("PageBaseControlが設定されていません！");
        }
        yield break;
    }

    protected void DestroyPnlActive()
    {
        // Removes the current panel, then asks Unity to unload assets that are no longer
        // referenced.
        UnityEngine.Object.Destroy(m_PnlActive);
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Sets the flag before starting, so callers polling LoadUserDataEnd see loading at once. The
    /// coroutine is started by name, so it can also be stopped by that name.
    /// </summary>
    public void LoadUserDataStart()
    {
        userDataLoad = true;
        StartCoroutine("LoadUserData");
    }

    /// <summary>
    /// GET_PLAYER_DATA fills jsonData when the post finishes. This coroutine then checks status and
    /// copies the data fields into a fresh UserData. Numeric fields go through int.Parse, so a
    /// non-numeric value throws and leaves userDataLoad true.
    /// </summary>
    private IEnumerator LoadUserData()
    {
        var post = new Connect.WaitForPost(ConnectConfig.ApiType.GET_PLAYER_DATA, Connect.ResultType.JSON, true, false, new ConnctCallback(this.GET_PLAYER_DATA));
        yield return post;

        if (post.con.errorType != ConnectErrorType.NONE)
        {
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }

        //状態
        string status = jsonData["status"].ToString();
        if (status != "ok")
        {
            //ここでエラー
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }

        //データ
        userData = new UserData();
        userData.userID = int.Parse(jsonData["data"]["id"].ToString());
        userData.rankID = int.Parse(jsonData["data"]["rank_id"].ToString());
        userData.rankPoint = int.Parse(jsonData["data"]["rank_point"].ToString());
        userData.neuroNum = int.Parse(jsonData["data"]["neuro"].ToString());
        userData.arenaTicketNum = int.Parse(jsonData["data"]["arena_ticket"].ToString());
        userData.bitNum = int.Parse(jsonData["data"]["powder"].ToString());
        userData.avatarID = jsonData["data"]["avatar_id"].ToString();
        userData.degreeID = jsonData["data"]["title_id"].ToString();
        userData.tutorialStatus = int.Parse(jsonData["data"]["tutorial_status"].ToString());
        userData.userName = jsonData["data"]["nickname"].ToString();
        userData.userCode = jsonData["data"]["user_code"].ToString();
        userData.lastLogin = jsonData["data"]["last_login"].ToString();

        // Clearing the flag is the signal that ends Start's wait loop.
        userDataLoad = false;
    }

    /// <summary>
    /// Returns true while a request is still pending and false once it has completed.
    /// </summary>
    public bool LoadUserDataEnd()
    {
        return userDataLoad;
    }

    /// <summary>
    /// Null until LoadUserData first succeeds.
    /// </summary>
    public UserData GetUserData()
    {
        return userData;
    }

    public Transform GetEffectCamera2DTrans()
    {
        return m_EffectCamera2D.transform;
    }

	// クリック
    public void OnClickOpenUserMoneyDialog()
	{
		// Ignores the click while the shared button lock is held, then takes the lock and hands
		// btnManager to the dialog through Init.
		if (!btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);

			btnManager.SetUsedBtn(true);
			GameObject PnlUserMoneyDialogObj = Instantiate(Resources.Load<GameObject>("Prefabs/Common/PnlUserMoneyDialog")) as GameObject;
			PnlUserMoneyDialog PnlUserMoneyDialogCs = PnlUserMoneyDialogObj.GetComponent<PnlUserMoneyDialog>();
			PnlUserMoneyDialogCs.Init(btnManager);
			PnlUserMoneyDialogObj.transform.parent = this.transform;
			PnlUserMoneyDialogObj.transform.localPosition = Vector3.zero;
			PnlUserMoneyDialogObj.transform.localScale = Vector3.one;
		}
	}

    // ホーム遷移
    public void OnClickGotoHome()
	{
		// Takes the button lock before loading MyPage, so repeated taps during the load do
		// nothing.
		if (!btnManager.GetUsedBtn())
		{
			btnManager.SetUsedBtn(true);
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
            PageManager.LoadPage(PageManager.Pages.MyPage, 0.2f);
        }
	}

    public void SetBtnHomeActive(bool active)
    {
        btnHome.SetActive(active);
    }

	/// <summary>
	/// Acts only when the state changes, so repeated calls with true never start a second update
	/// loop. Both calls use the coroutine's name, because Unity's StopCoroutine by name only stops
	/// coroutines started by name.
	/// </summary>
	public void SetBtnBattery_ReachabilityActive(bool active)
	{
		if (BtnBattery_ReachabilityActive != active)
		{
			BtnBattery_ReachabilityActive = active;
			wgtBattery.SetActive(active);
			reachabilityIcon.gameObject.SetActive(active);

			if (active)
			{
				StartCoroutine("Battery_ReachabilityUpdate");
			}
			else
			{
				StopCoroutine("Battery_ReachabilityUpdate");
			}
		}
	}

    /// <summary>
    /// Year, month and day strings that SET_BIRTHDAY sends in that order. SaveBirthDay replaces the
    /// whole array with the caller's.
    /// </summary>
    private string[] birthDay = new string[3];

    /// <summary>
    /// Sets userDataLoad as a data load does, so LoadUserDataEnd reports busy until the save
    /// succeeds.
    /// </summary>
    public void SaveBirthDay(PnlAgeCheckDialog ageCheckDialog, string[] birth)
    {
        userDataLoad = true;
        birthDay = birth;
        StartCoroutine(SaveBirthDay(ageCheckDialog));
    }

    /// <summary>
    /// Does nothing when no short loading panel exists. Codes 712 to 714 show a one-button dialog,
    /// leave the age dialog open and leave userDataLoad true. Any other status that is not ok goes
    /// to the error scene. Success destroys the age dialog, frees buttons and clears the flag.
    /// </summary>
    private IEnumerator SaveBirthDay(PnlAgeCheckDialog ageCheckDialog)
    {
        if (PnlLoadingShort.self)
        {
            PnlLoadingShort.self.LoadStart();

            var post = new Connect.WaitForPost(ConnectConfig.ApiType.SET_BIRTHDAY, Connect.ResultType.JSON, true, false, new ConnctCallback(this.SET_BIRTHDAY));
            yield return post;

            if (post.con.errorType != ConnectErrorType.NONE)
            {
                ErrorSceneManager.GotoErrorScene();
                yield break;
            }

            // Checked before status, so a rejected input produces a dialog rather than the error
            // scene.
            int response = int.Parse(jsonData["response_code"].ToString());

            // ダイアログに出す用
            if (response == 712 ||
                response == 713 ||
                response == 714)
            {
                CommonDialogData dialog = new CommonDialogData();
                dialog.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;

                // On the Shop page the dialog is green. Other pages keep the dialog's default
                // colour.
                if ("Shop" == AppConfig.gotoPageName)
                {
                    dialog.colorType = CommonDialogData.COLOR_TYPE.GREEN;
                }

                if (response == 712)
                {
                    // 未入力
                    dialog.text = "未入力の項目があります";
                }
                else if (response == 713)
                {
                    // 存在しない値
                    dialog.text = "入力できない文字が含まれています。";
                }
                else if (response == 714)
                {
                    // 存在しない値
                    dialog.text = "入力できない値が含まれています。\n生年月日が正しいか確認してください。";
                }

                GetCommonDialogManager().CreateCommonDialog(dialog, AppConfig.DIALOG_TYPE.COMMON);

                dialog = null;
                PnlLoadingShort.self.LoadEnd();
                yield break;
            }

            //状態
            string status = jsonData["status"].ToString();
            if (status != "ok")
            {
                //ここでエラー
                ErrorSceneManager.GotoErrorScene();
                yield break;
            }

            Destroy(ageCheckDialog.gameObject);
            btnManager.SetUsedBtn(false);

            userDataLoad = false;
            PnlLoadingShort.self.LoadEnd();
        }
    }

    public GameObject GetPnlActive()
    {
        return m_PnlActive;
    }

    public TutorialControl GetTutorialControl()
    {
        return tutorialControl;
    }

	/// <summary>
	/// Connect callback that acts only on FINISH, parsing the response text into jsonData. The two
	/// debug country-level calls reuse it as well.
	/// </summary>
	private void GET_PLAYER_DATA(ConnectStatus stat, ref ConnectContainer container)
	{
		switch (stat)
		{
		case ConnectStatus.INIT:
			break;
		case ConnectStatus.VALIDATE:

			break;
		case ConnectStatus.FINISH:
			string str = container.text;
			jsonData = JsonMapper.ToObject(str);
			break;
		case ConnectStatus.ERROR:
			break;
		}
	}

    /// <summary>
    /// At INIT it adds year, month and day form fields from birthDay, so birthDay must be set
    /// before the post starts.
    /// </summary>
    private void SET_BIRTHDAY(ConnectStatus stat, ref ConnectContainer container)
    {
        switch (stat)
        {
            case ConnectStatus.INIT:
                container.post.Add("year", this.birthDay[0]);
                container.post.Add("month", this.birthDay[1]);
                container.post.Add("day", this.birthDay[2]);
                break;
            case ConnectStatus.VALIDATE:

                break;
            case ConnectStatus.FINISH:
                string str = container.text;
                jsonData = JsonMapper.ToObject(str);
                break;
            case ConnectStatus.ERROR:
                break;
        }
    }

    /// <summary>
    /// Public coroutine that the caller must start. Codes 715 and 716 show the record error dialog
    /// and stop, and any other status that is not ok goes to the error scene. On success it stores
    /// the password length, hides loading and waits half a second. It then shows a dialog with no
    /// close button whose OK calls menu_dialog.CB_DispTransfer.
    /// </summary>
    public IEnumerator SaveUserCode(PnlMenuDialog menu_dialog ,string code, string pass)
    {
        PnlLoadingShort.self.LoadStart();

        var post = new Connect.WaitForPost(ConnectConfig.ApiType.SET_USER_CODE, Connect.ResultType.JSON, true, false, new ConnctCallback((ConnectStatus stat, ref ConnectContainer container) =>
        {
            switch (stat)
            {
                case ConnectStatus.INIT:
                    // Captured by the lambda, so these values are read only when the request
                    // reaches INIT.
                    container.post.Add("code", code);
                    container.post.Add("pass", pass);
                    break;
                case ConnectStatus.VALIDATE:

                    break;
                case ConnectStatus.FINISH:
                    string str = container.text;
                    jsonData = JsonMapper.ToObject(str);
                    break;
                case ConnectStatus.ERROR:
                    break;
            }
        }));
        yield return post;

        if (post.con.errorType != ConnectErrorType.NONE)
        {
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }

        int response = int.Parse(jsonData["response_code"].ToString());

        // One dialog object serves both outcomes and is filled differently on each path.
        var dialog = new CommonDialogData();

        // ダイアログに出す用
        if (response == 715 ||
            response == 716)
        {
            dialog.text = AppConfig.TRANSFER_ERROR_MESSAGE_RECORD;            
            dialog.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
            GetCommonDialogManager().CreateCommonDialog(dialog, AppConfig.DIALOG_TYPE.COMMON);
            dialog = null;
            PnlLoadingShort.self.LoadEnd();
            yield break;
        }            

        //状態
        string status = jsonData["status"].ToString();
        if (status != "ok")
        {
            //ここでエラー
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }

        // Only the length is kept, e.g. an eight-character pass stores 8.
        UserConfig.SetTransferPassSize(pass.Length);

        PnlLoadingShort.self.LoadEnd();

        yield return new WaitForSeconds(0.5f);

        dialog.text = AppConfig.TRANSFER_SUCCESS_MESSAGE_PASS;
		dialog.btnCloseActive = false;
        dialog.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
        dialog.okCallback = menu_dialog.CB_DispTransfer;
		GetCommonDialogManager().CreateCommonDialog(dialog, AppConfig.DIALOG_TYPE.COMMON);
		dialog = null;
    }

    private int debugItemNum;

    public void DebugGetItem(ConnectConfig.ApiType connect_item_type, int num)
	{
        // Kept in a field because the callbacks read it at INIT, after this method has returned.
        debugItemNum = num;
		StartCoroutine(loadDebugItemGet(connect_item_type));
	}

	/// <summary>
	/// SET_PRESENT uses DEBUG_GET_PRESENT. The two country-level calls use GET_PLAYER_DATA, which
	/// only parses the response. Every other type sends n through DEBUG_GET_ITEM.
	/// </summary>
	private IEnumerator loadDebugItemGet(ConnectConfig.ApiType connect_item_type)
	{
		PnlLoadingShort.self.LoadStart();

        Connect.WaitForPost post = null;
        if (connect_item_type == ConnectConfig.ApiType.SET_PRESENT)
        {
            post = new Connect.WaitForPost(connect_item_type, Connect.ResultType.JSON, true, false, new ConnctCallback(this.DEBUG_GET_PRESENT));
        }
        else if (connect_item_type == ConnectConfig.ApiType.DEBUG_COUNTRY_LEVEL_MAX)
        {
            post = new Connect.WaitForPost(connect_item_type, Connect.ResultType.JSON, true, false, new ConnctCallback(this.GET_PLAYER_DATA));
        }
        else if (connect_item_type == ConnectConfig.ApiType.DEBUG_COUNTRY_LEVEL_RESET)
        {
            post = new Connect.WaitForPost(connect_item_type, Connect.ResultType.JSON, true, false, new ConnctCallback(this.GET_PLAYER_DATA));
        }
        else
        {
            post = new Connect.WaitForPost(connect_item_type, Connect.ResultType.JSON, true, false, new ConnctCallback(this.DEBUG_GET_ITEM));
        }
		yield return post;

        if (post.con.errorType != ConnectErrorType.NONE)
        {
            // A failed post ends here without LoadEnd or freeing buttons, so loading stays shown.
            yield break;
        }

        //状態
        string status = jsonData["status"].ToString();
        if (status != "ok")
        {
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }

		btnManager.SetUsedBtn(false);
		PnlLoadingShort.self.LoadEnd();
	}

    private void DEBUG_GET_ITEM(ConnectStatus stat, ref ConnectContainer container)
    {
        switch (stat)
        {
            case ConnectStatus.INIT:
                // Sends the stored count as form field n.
                container.post.Add("n", debugItemNum.ToString());
                break;
            case ConnectStatus.VALIDATE:

                break;
            case ConnectStatus.FINISH:
                string str = container.text;
                jsonData = JsonMapper.ToObject(str);
                break;
            case ConnectStatus.ERROR:
                break;
        }
    }

    private void DEBUG_GET_PRESENT(ConnectStatus stat, ref ConnectContainer container)
    {
        switch (stat)
        {
            case ConnectStatus.INIT:
                // Sends a fixed present with id 1, category 3 and a test title and message, with
                // the stored count as num.
                container.post.Add("id", "1");
                container.post.Add("category", "3");
                container.post.Add("num", debugItemNum.ToString());
                container.post.Add("title", "test name");
                container.post.Add("message", "test message");
                break;
            case ConnectStatus.VALIDATE:

                break;
            case ConnectStatus.FINISH:
                string str = container.text;
                jsonData = JsonMapper.ToObject(str);
                break;
            case ConnectStatus.ERROR:
                break;
        }
    }
}
