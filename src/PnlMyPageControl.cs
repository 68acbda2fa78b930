/*
 * Drives the home page: Start fills the profile header from cached user data, restyles icons by
 * rank, fires one-time Adjust events, slides the main widgets in, and starts coroutines that load
 * the page data pack, the option menu and the guide character. The data pack from LoadMyPageInit
 * feeds the badge counters, the banner carousel and OpenPreMenuDialog. OpenPreMenuDialog shows
 * queued dialogs one at a time by polling until each dialog object is destroyed, then fetches
 * login bonuses. Server replies are parsed by callbacks into shared JsonData fields, which the
 * coroutine that issued the request reads right after yielding on the post. Button handlers share
 * one lock in btnManager: each returns early while it is set and sets it before opening a window
 * or changing page, and OnFinishedWindow and OnFinishedMenuWindow clear it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using com.adjust.sdk;

public class PnlMyPageControl : PageBaseControl
{
	[SerializeField] private TweenScale		tweenBattleWindow;
	[SerializeField] private TweenScale		tweenRoomMatchWindow;
	
	/// <summary>
	/// Banner objects that SetBanner centers by index; SetBanner only centers when the index is
	/// below this list's count, and OnDestroy clears it.
	/// </summary>
	private List<GameObject>	bannerList = new List<GameObject>();
	/// <summary>
	/// Real-time stamp (Time.realtimeSinceStartup) of the last banner change or drag; Update
	/// measures the 3-second auto-advance from here.
	/// </summary>
	private float				phaseStartTime;
	private float 				phaseTime;
	[SerializeField] private UICenterOnChild	centerBannerGO;
	[SerializeField] private TweenPosition		tweenWgtScrollBanner;
	/// <summary>
	/// Index of the banner currently centered; Start sets it to bannerNum - 1, and Update and
	/// DragBanner move it.
	/// </summary>
	private int		centerBannerID;
	/// <summary>
	/// Banner slot count used by the rotation in Update; it equals the data pack's banner count,
	/// except that two banners are counted as four.
	/// </summary>
	private int		bannerNum;
	[SerializeField] private WgtNaviCharacterManager 	naviManager;
	[SerializeField] private UISprite			sprProfileBg;
	[SerializeField] private UISprite			sprMissionIcon;
	[SerializeField] private UISprite			sprRankingIcon;
	[SerializeField] private UISprite			sprInfoIcon;
	[SerializeField] private UISprite			sprGiftIcon;
	[SerializeField] private UISprite			sprFriendIcon;
	[SerializeField] private UILabel			lblUseName;
	[SerializeField] private UILabel			lblNeuroNum;
	[SerializeField] private UILabel			lblBitNum;
	[SerializeField] private TweenPosition		tweenWgtProfile;
	[SerializeField] private GameObject			missionNumber;
	[SerializeField] private GameObject			friendNumber;
	[SerializeField] private GameObject			infoNumber;
	[SerializeField] private GameObject			giftNumber;
	[SerializeField] private GameObject			sprFriendBattle;
	[SerializeField] private UILabel			lblOnlineFriendNum;
	[SerializeField] private GameObject			battleCoverBtn;
	[SerializeField] private GameObject			buildCoverBtn;
	[SerializeField] private UITexture			texRankIcon;
	[SerializeField] private TweenPosition		tweenMenuWindow;
	[SerializeField] private GameObject			menuWindowcoverBg;
	/// <summary>
	/// Exactly three entries are expected; Start reads the transform and UISprite width of each one
	/// to build its slide-in tween.
	/// </summary>
	[SerializeField] private TweenPosition[]	tweenBtnGameMode = new TweenPosition[3];
	[SerializeField] private UIButton			btnMenu;
	/// <summary>
	/// Open and closed local positions of the slide-out menu, captured once in Start; the open
	/// position is 325 units left of where the menu starts.
	/// </summary>
	private Vector3 menuOpenPos;
	private Vector3 menuClosePos;
	/// <summary>
	/// True while the slide-out menu is open or opening; OnClickMenuDialog toggles it and
	/// OnFinishedMenuWindow reads it to decide whether to hide the window.
	/// </summary>
	private bool	menuOpenFlg;
	[SerializeField] private PnlInfoN pnlInfo;
	private PnlMenuDialog pnlMenuDialog;
	private PnlNicoMenu pnlNicoMenu;
	private BtnManager btnManager;
	private AudioClip bgmClip;
	private AudioClip voiceClip;
	private AudioClip naviVClip;
	
	/// <summary>
	/// Filled by CB_MYPAGE_MANAGE and by the join-room callback; each reader reads it right after
	/// its own post finishes, so it holds whichever reply arrived last.
	/// </summary>
	private JsonData jsonData;
	/// <summary>
	/// Filled by CB_GET_INFO; OpenGetDegreeDialog and OnClickOpenMainteWindow read title and
	/// maintenance entries from it.
	/// </summary>
	private JsonData infoJsonData;
	private JsonData msnJsonData;
	/// <summary>
	/// Filled by the NAVI_GET_DATA callback in InitNavi, which checks its "status" field.
	/// </summary>
	private JsonData naviJsonData;
	
	/// <summary>
	/// Set by OpenGetSecretRewardDialog when any reward has category 1, which makes
	/// OpenPreMenuDialog show a separate card dialog for each such reward.
	/// </summary>
	private bool cardGetFlg = false;
	
	private bool flgBattleClose;
	/// <summary>
	/// Mirrors whether the data pack reported the arena as unavailable; isBuildClose exposes it.
	/// </summary>
	private bool flgBuildClose;
	
	/// <summary>
	/// Guide-character speech lines keyed by serif type; InitNavi fills it and then picks one entry
	/// at random.
	/// </summary>
	private Dictionary<NaviSerifConfig.MYPAGE_SERIF_TYPE, NaviData> dict_naviData = new Dictionary<NaviSerifConfig.MYPAGE_SERIF_TYPE, NaviData>();

	private UserData userData;

	[SerializeField] private GameObject debugBtn;
	[SerializeField] private GameObject soundTestBtn;

	/// <summary>
	/// Defers entirely to the base page setup.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	void Start ()
	{
		// The base page setup has to run first, because m_PageBaseMenuControl is used right after
		// it.
		init();
		
		// Android戻るボタン初期化
		AndroidBackButtonMgr.self.Reset();

		// Buttons stay locked until the final SetUsedBtn(false) at the end of Start, after the
		// entry tweens are set up.
		btnManager = m_PageBaseMenuControl.GetBtnManager();
		m_PageBaseMenuControl.SetBtnHomeActive(false);

		//デバッグオプションはDebugビルドのときのみ表示
		debugBtn.SetActive(Debug.isDebugBuild);
		// The debug and sound-test buttons are shown only when Debug.isDebugBuild is true.
		soundTestBtn.SetActive(Debug.isDebugBuild);

		// Fire-and-forget request; it runs alongside the rest of Start and only affects this page
		// if it fails.
		StartCoroutine(SetPlayerMission());

		// User data must be loaded before the labels and rank checks below read it.
		m_PageBaseMenuControl.LoadUserDataStart();
		userData = m_PageBaseMenuControl.GetUserData();

		// The format adds thousands separators and no decimals, so 1234567 shows as "1,234,567"
		// and 0 shows as "0".
		lblNeuroNum.text = string.Format("{0:#,##0}", userData.neuroNum);
		lblBitNum.text = string.Format("{0:#,##0}", userData.bitNum);
		lblUseName.text = userData.userName;
		
		// Shifts the rank icon texture 0.005 of its width to the right, with its size unchanged.
		texRankIcon.uvRect = new Rect(new Vector2(0.005f,0.0f),Vector2.one);
		
		// Ranks 21, 20 and 19 each get their own header sprite, and lower ranks keep the default
		// one. The button's normalSprite is set as well, so the sprite is not reset to the old
		// name when the button changes state.
		if(userData.rankID == 21)
		{
			sprProfileBg.spriteName = "mypage_header_04";
			sprProfileBg.GetComponent<UIButton>().normalSprite = "mypage_header_04";
		}
		else if(userData.rankID == 20)
		{
			sprProfileBg.spriteName = "mypage_header_03";
			sprProfileBg.GetComponent<UIButton>().normalSprite = "mypage_header_03";
		}
		else if(userData.rankID == 19)
		{
			sprProfileBg.spriteName = "mypage_header_02";
			sprProfileBg.GetComponent<UIButton>().normalSprite = "mypage_header_02";
		}
		
		// Every rank of 19 or more switches the whole icon set, both counter frames and the menu
		// button to the "_02" variants; OnClickMenuDialog uses the same threshold.
		if(19 <= userData.rankID)
		{
			sprMissionIcon.spriteName = "button_quest_02";
			sprMissionIcon.GetComponent<UIButton>().normalSprite = "button_quest_02";
			
			sprRankingIcon.spriteName = "button_ranking_02";
			sprRankingIcon.GetComponent<UIButton>().normalSprite = "button_ranking_02";
			
			sprGiftIcon.spriteName = "button_present_02";
			sprGiftIcon.GetComponent<UIButton>().normalSprite = "button_present_02";
			
			sprInfoIcon.spriteName = "button_info_02";
			sprInfoIcon.GetComponent<UIButton>().normalSprite = "button_info_02";
			
			sprFriendIcon.spriteName = "button_friend_02";
			sprFriendIcon.GetComponent<UIButton>().normalSprite = "button_friend_02";
			
			lblNeuroNum.GetComponentInParent<UISprite>().spriteName = "nuero_frame_02";
			lblBitNum.GetComponentInParent<UISprite>().spriteName = "bit_frame_02";
			
			btnMenu.GetComponent<UISprite>().spriteName = "menu_open_02";
			btnMenu.normalSprite = "menu_open_02";
		}

		//アジャストイベント発行（三代目）

		if(PlayerPrefs.GetInt("ADJUST_THIRD_REGULAR", 0) == 0 && userData.rankID >= 7)
		{
			// Sent at most once per device: the PlayerPrefs flag is set right after, so later
			// visits skip this block even when the rank is still 7 or higher.
			AdjustEvent adEvent = new AdjustEvent ("ADJUST_EVENT_TOKEN_1");
			Adjust.trackEvent (adEvent);

			PlayerPrefs.SetInt("ADJUST_THIRD_REGULAR", 1);
		}

		// The callback runs only when the request succeeds; on failure LoadMyPageInit switches to
		// the error scene, so none of the setup below happens.
		LoadMyPageInit((datapack)=>
		{
			//セッカイチイベント発行

			if(PlayerPrefs.GetInt("ADJUST_UNLOCK_COUNTRY", 0) == 0)
			{
				// The event fires when every country in the list is enabled. With an empty list
				// both counts are 0 and 0 >= 0 holds, so it also fires. Example: 3 of 3 enabled
				// fires it, 2 of 3 does not.
				int maxCountryCount = datapack.countryUnlockList.Count;
				int setCountryCount = 0;

				for(int i=0; i < maxCountryCount; i++)
				{
					if(datapack.countryUnlockList[i].enable == true)
					{
						setCountryCount++;
					}
				}

				if(setCountryCount >= maxCountryCount)
				{
					AdjustEvent adEvent = new AdjustEvent ("ADJUST_EVENT_TOKEN_2");
					Adjust.trackEvent (adEvent);

					PlayerPrefs.SetInt("ADJUST_UNLOCK_COUNTRY", 1);
				}
			}

			// The cover button is shown over the build-battle entry when the arena is not
			// available, and the flag records the same state for isBuildClose.
			buildCoverBtn.SetActive(!datapack.arena);
			flgBuildClose = (datapack.arena==false);
			
			SetItemNumber(giftNumber, datapack.present);
			SetItemNumber(friendNumber, datapack.requestFriend);
			// "D2" pads to two digits, so 1 online friend shows as "01"; 123 still shows all three
			// digits.
			lblOnlineFriendNum.text = datapack.onlineFriend.ToString("D2");
			// The friend-battle marker is visible only when the count is positive.
			sprFriendBattle.SetActive(0<datapack.friendBattle);
			
			// With no banners, bannerNum is 0 and Update never rotates, because it needs more than
			// one.
			bannerNum = datapack.bannerList.Count;
			if(0<bannerNum)
			{
				if(bannerNum == 1)
				{
					// A single banner cannot be dragged, since its scroll view is disabled.
					centerBannerGO.GetComponentInParent<UIScrollView>().enabled = false;
				}
				// Starting at the last index makes the first auto-advance wrap. Example with 4
				// banners: 3, then 4, then 0, 1, 2, 3, 4 and so on, because Update resets to 0
				// only once the index is above bannerNum.
				centerBannerID = bannerNum - 1;
				
				Queue<int> bannerQueue = new Queue<int>();
				for(int i=0; i < bannerNum; i++)
				{
					bannerQueue.Enqueue(i);
				}
				if(bannerNum == 2)
				{
					//ドラッグ時にデータ不足させないための対策
					Queue<int> tmpBannerQueue = new Queue<int>();
					// With two banners the rotation treats them as four slots, so Update cycles
					// through indices 0 to 4 instead of 0 to 2.
					bannerNum = 4;
					for(int i=0; i<2; i++)
					{
						tmpBannerQueue.Enqueue(i + 2);
					}
				}
				// NGUI calls DragBanner whenever a banner becomes centered, whether by a drag or
				// by CenterOn.
				centerBannerGO.onCenter = DragBanner;
			}
			
			// Both coroutines start from the same data pack and run at the same time; the dialog
			// queue does not wait for the guide character.
			StartCoroutine(OpenPreMenuDialog(datapack));
			
			StartCoroutine(InitNavi(datapack));
		});
		
		// Creates the option menu dialog; it finishes in a single frame because the coroutine
		// yields nothing before completing.
		StartCoroutine(InitOptionDialog());
		
		// チュートリアルモードの時は、チュートリアルダイアログを表示する
		if(PnlMyPageTutorial.IsTutorial())
		{
			// The tutorial dialog is added as a child of this page; OpenPreMenuDialog waits while
			// IsTutorial still reports true.
			GameObject res_ = Resources.Load("Prefabs/SceneMenu/Tutorial/PnlMyPageTutorial") as GameObject;
			GameObject dialog = NGUITools.AddChild(this.gameObject, res_);

			// チュートリアルモードのダイアログの初期化
			PnlMyPageTutorial myTutorial = dialog.GetComponent<PnlMyPageTutorial>();
		}

		// ニコ生と連携ダイアログ対応
		{
			// The live-stream menu dialog is created up front so OnClickOpenNicoNamaDialog can
			// open it later.
			GameObject res_ = Resources.Load("Prefabs/SceneMenu/Common/PnlNicoMenu") as GameObject;
			pnlNicoMenu = NGUITools.AddChild(this.gameObject, res_).GetComponent<PnlNicoMenu>();
			pnlNicoMenu.Init();
		}
		
		// コマンドメニュー格納
		menuOpenPos = new Vector3( tweenMenuWindow.transform.localPosition.x - 325, tweenMenuWindow.transform.localPosition.y, tweenMenuWindow.transform.localPosition.z );
		// The closed position is the menu's current scene position, so the menu has to sit in its
		// closed spot when Start runs.
		menuClosePos = tweenMenuWindow.transform.localPosition;
		
		// ボタンボタン・ナビ登場演出用時間点取得
		phaseStartTime = Time.realtimeSinceStartup;
		
		// 最初に画面外に押し出して非表示にしていく。
		for( int i = 0; i < tweenBtnGameMode.Length; ++ i )
		{
			// The widgets are hidden before the loading overlay ends and turned on again below
			// with their slide-in tweens.
			tweenBtnGameMode[i].gameObject.SetActive( false );
		}
		tweenWgtScrollBanner.gameObject.SetActive( false );
		tweenWgtProfile.gameObject.SetActive( false );
		
		//ロード演出終了
		PnlLoading.self.LoadEnd();
		
		// Each game-mode button slides in from the right by its own sprite width to its scene
		// position. Example: at x = 100 with width 200, it moves from 300 to 100. ResetToBeginning
		// restarts the tween from 'from'.
		for( int i = 0; i < tweenBtnGameMode.Length; ++ i )
		{
			tweenBtnGameMode[i].gameObject.SetActive( true );

			tweenBtnGameMode[i].from = new Vector3( tweenBtnGameMode[i].transform.localPosition.x + tweenBtnGameMode[i].GetComponent<UISprite>().width
			                                       , tweenBtnGameMode[i].transform.localPosition.y
			                                       , tweenBtnGameMode[i].transform.localPosition.z );
			tweenBtnGameMode[i].to = new Vector3( tweenBtnGameMode[i].transform.localPosition.x
			                                     , tweenBtnGameMode[i].transform.localPosition.y
			                                     , tweenBtnGameMode[i].transform.localPosition.z );
			tweenBtnGameMode[i].enabled = true;
			tweenBtnGameMode[i].ResetToBeginning();
		}
		tweenWgtScrollBanner.gameObject.SetActive( true );
		// The banner strip slides in from the right by its widget width, while the profile panel
		// below slides in from the left by its width.
		tweenWgtScrollBanner.from = new Vector3( tweenWgtScrollBanner.transform.localPosition.x + tweenWgtScrollBanner.GetComponent<UIWidget>().width
		                                        , tweenWgtScrollBanner.transform.localPosition.y
		                                        , tweenWgtScrollBanner.transform.localPosition.z );
		tweenWgtScrollBanner.to = new Vector3( tweenWgtScrollBanner.transform.localPosition.x
		                                      , tweenWgtScrollBanner.transform.localPosition.y
		                                      , tweenWgtScrollBanner.transform.localPosition.z );
		tweenWgtScrollBanner.enabled = true;
		tweenWgtScrollBanner.ResetToBeginning();
		tweenWgtProfile.gameObject.SetActive( true );
		tweenWgtProfile.from = new Vector3( tweenWgtProfile.transform.localPosition.x - tweenWgtProfile.GetComponent<UIWidget>().width
		                                   , tweenWgtProfile.transform.localPosition.y
		                                   , tweenWgtProfile.transform.localPosition.z );
		tweenWgtProfile.to = new Vector3( tweenWgtProfile.transform.localPosition.x
		                                 , tweenWgtProfile.transform.localPosition.y
		                                 , tweenWgtProfile.transform.localPosition.z );
		tweenWgtProfile.enabled = true;
		tweenWgtProfile.ResetToBeginning();
		
		// Buttons unlock only here, after every entry tween has been configured.
		btnManager.SetUsedBtn( false );
	}
	
	/// <summary>
	/// Requests the rank-list URL with a msgpack=1 query. On success it builds a MyPageInitDataPack
	/// from fixed values: 8 presents, 1 friend request, 1 online friend, 1 friend battle, arena
	/// open, mission info shown, and four banners of kind 2. It then passes that pack to onLoadEnd,
	/// which may be null. On failure it goes to the error scene.
	/// </summary>
	private void LoadMyPageInit(System.Action<MyPageInitDataPack> onLoadEnd = null)
	{
		HttpClient.Get(UserConfig.html_base + ConnectConfig.apiUrl[ConnectConfig.ApiType.GET_RANK_LIST] + "?msgpack=1", (www)=>
		               {
			MyPageInitDataPack data = new MyPageInitDataPack();
			data.missionUpdate = false;
			data.missionInfo = true;
			data.present = 8;
			data.requestFriend = 1;
			data.onlineFriend = 1;
			data.friendBattle = 1;
			data.arena = true;
			data.missionUpdate = false;
			data.missionInfo = true;
			data.battleLoseDisc = false;
			data.bannerList = new List<MyPageInitDataPack.BannerData>();
			
			MyPageInitDataPack.BannerData banner1 = new MyPageInitDataPack.BannerData();
			banner1.assetId = "20170323003";
			banner1.linkId = 115;
			banner1.kind = 2;
			data.bannerList.Add(banner1);
			
			MyPageInitDataPack.BannerData banner2 = new MyPageInitDataPack.BannerData();
			banner2.assetId = "20170309001";
			banner2.linkId = 104;
			banner2.kind = 2;
			data.bannerList.Add(banner2);
			
			MyPageInitDataPack.BannerData banner3 = new MyPageInitDataPack.BannerData();
			banner3.assetId = "20170302001";
			banner3.linkId = 99;
			banner3.kind = 2;
			data.bannerList.Add(banner3);
			
			MyPageInitDataPack.BannerData banner4 = new MyPageInitDataPack.BannerData();
			banner4.assetId = "20161201002";
			banner4.linkId = 3;
			banner4.kind = 2;
			data.bannerList.Add(banner4);
			
			// secretRewerd, newTitleIdList and countryUnlockList must not be null, because OpenPreMenuDialog and Start read
			// their Count.
			data.secretRewerd = new List<MyPageInitDataPack.RewardData>();
			data.newTitleIdList = new List<MyPageInitDataPack.TitileData>();
			data.countryUnlockList = new List<MyPageInitDataPack.CountoryUnlockData>();
			
			// The lists are all created before the callback, because the callback and
			// OpenPreMenuDialog read their counts without null checks.
			if(onLoadEnd != null) onLoadEnd(data);
		},
		(www)=>
		{
			ErrorSceneManager.GotoErrorScene(null);
		});
	}
	
	/// <summary>
	/// Instantiates the option menu prefab under this page and hands it the page menu control and
	/// screen tap effect manager. The voice clips are passed as they are, since nothing in this
	/// class assigns them.
	/// </summary>
	private IEnumerator InitOptionDialog()
	{
		// オプションウィンドウの登録
		GameObject res_ = Resources.Load("Prefabs/SceneMenu/Common/PnlMenuDialog") as GameObject;
		pnlMenuDialog = NGUITools.AddChild(this.gameObject, res_).GetComponent<PnlMenuDialog>();
		pnlMenuDialog.Init( m_PageBaseMenuControl, voiceClip, naviVClip, GetScreenTapEffectManager() );
		yield break;
	}
	
	/// <summary>
	/// Loads the guide character for the saved navi ID, fetches its data from the server, fails to
	/// the error scene on a connection error or a status other than "ok", registers its home speech
	/// line, waits for loading to end, then shows a line and plays its voice.
	/// </summary>
	private IEnumerator InitNavi(MyPageInitDataPack datapack)
	{
		int	naviID = UserConfig.GetNaviID();
		
		// ものしり君の初期設定
		yield return naviManager.PreInit(naviID);
		
		// 同一スレッドでAPIを叩く（ここは待つ箇所じゃないので）
		Connect.WaitForPost post = new Connect.WaitForPost (ConnectConfig.ApiType.NAVI_GET_DATA, Connect.ResultType.JSON, true, false, (ConnectStatus stat, ref ConnectContainer container) => 
		                                    {
			switch( stat )
			{
			case ConnectStatus.INIT:
				// The request sends the character ID as "cid" and a fixed "pid" of 1.
				container.post.Add("cid", naviID.ToString());
				container.post.Add("pid", "1");
				break;
			case ConnectStatus.VALIDATE:
				break;
			case ConnectStatus.FINISH:
				{
					string text = container.text;
					// The reply is parsed here, inside the FINISH callback, so naviJsonData is set
					// before the coroutine continues after yielding on the post.
					naviJsonData = JsonMapper.ToObject (text);
				}
				break;
			case ConnectStatus.ERROR:
				break;
			}
		});
		
		// 通信の終わりを待ってからシーンを再度呼び出す
		yield return post;
		
		// 接続エラーが返っているようならタイトルに強制送還
		if(post.con.errorType != ConnectConfig.ErrorType.NONE)
		{
			ErrorSceneManager.GotoErrorScene(null);
			yield break;
		}
		
		// 違うステータスが返ってきたら、エラー
		string status = naviJsonData["status"].ToString();
		// A reply with no "status" key, or any status other than "ok", ends the coroutine on the
		// error scene, and the guide character is never shown.
		if( status != "ok")
		{
			ErrorSceneManager.GotoErrorScene(null);
			yield break;
		}
		
		// タイプごとの吹き出し検索
		for(int i = 0; i < 1; ++i)
		{
			// The loop runs once, so only serif type 0 is registered, with a fixed happy face,
			// pose A and the greeting text.
			NaviSerifConfig.MYPAGE_SERIF_TYPE serifType = (NaviSerifConfig.MYPAGE_SERIF_TYPE)i;
			
			// 吹き出しが見つかったら登録
			NaviData naviData = new NaviData();
			naviData.text = "お疲れ様です、張り切って行きましょう！";
			naviData.faceID = AppConfig.NAVI_FACE_TYPE.HAPPINNESS_A;
			naviData.poseID = AppConfig.NAVI_POSE_TYPE.BODY_A;
			dict_naviData.Add(serifType, naviData);
		}
		
		// もの知り君の設定
		naviManager.InitNavi(naviID, SoundManager.Instance);
		
		// もの知り君の終了を待つ
		while(naviManager.GetLoadEndNavi() == false)
		{
			yield return null;
		}
		
		// ホームの吹き出しを決める
		int serifNum = 21;
		int type = 0;
		while(true)
		{
			// Random.Range with ints excludes the upper bound, so this draws from 0 to 20. It
			// retries once per frame until the drawn type has an entry; with only type 0
			// registered, each frame has a 1 in 21 chance.
			type = UnityEngine.Random.Range(0, serifNum);
			if(dict_naviData.ContainsKey((NaviSerifConfig.MYPAGE_SERIF_TYPE)type))
			{
				naviManager.SetNaviData(dict_naviData[(NaviSerifConfig.MYPAGE_SERIF_TYPE)type]);
				break;
			}
			yield return null;
		}
		
		// キャラクター音声の再生
		naviManager.PlayVoice(0.0f);
	}
	
	/// <summary>
	/// Drops references to scene objects and data before calling the base destroy routine.
	/// </summary>
	void OnDestroy ()
	{
		tweenBtnGameMode = null;
		tweenWgtScrollBanner = null;
		texRankIcon = null;
		pnlInfo = null;
		dict_naviData = null;
		
		bannerList.Clear();
		bannerList = null;
		
		btnManager = null;
		voiceClip = null;
		naviManager = null;
		
		// The base page cleanup runs last, after the fields of this page have been released.
		destroy();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Banner auto-rotation starts only once the loading overlay exists and reports that
		// loading has ended.
		if (PnlLoading.self && PnlLoading.self.GetLoadEnd())
		{
			phaseTime = Time.realtimeSinceStartup - phaseStartTime;
			// Advances when there is more than one banner slot and over 3 real seconds have passed
			// since the last change or drag; time scale does not slow this.
			if( 1 < bannerNum && 3.0f < phaseTime )
			{
				centerBannerID++;
				// The index wraps to 0 only once it exceeds bannerNum, so index bannerNum itself
				// is also used before the wrap.
				if(bannerNum<centerBannerID)
				{
					centerBannerID = 0;
				}
				
				SetBanner(centerBannerID);
			}
		}
	}
	
	/// バナーの設定
	private void SetBanner(int id)
	{
		// 先頭のオブジェクトを後ろに
		if(centerBannerGO && id < bannerList.Count)
		{
			// Centering through NGUI fires onCenter, which calls DragBanner with the same ID;
			// DragBanner then only resets the timer.
			centerBannerGO.CenterOn(	bannerList[id].transform	);
		}
		
		// The timer restarts even when no banner was centered, so an out-of-range index still
		// waits 3 seconds before the next step.
		phaseStartTime = Time.realtimeSinceStartup;
	}
	
	// onCenterからコールされるドラッグ用バナー制御関数
	public void DragBanner(GameObject obj)
	{
		// 子供のオブジェクト名を基に、次自分はどこ?
		int _id = int.Parse(obj.name.Replace("BtnBanner", string.Empty));
		// The banner index comes from the object name with "BtnBanner" removed, so "BtnBanner2"
		// gives 2. A name with any other text left over makes int.Parse throw.
		if(centerBannerID != _id)
		{
			centerBannerID = _id;
			SetBanner(_id);
		}
		phaseStartTime = Time.realtimeSinceStartup;
	}
	
	// 下にプレゼントとフレンド申請の数を置く
	private void SetItemNumber(GameObject numberObj, int item_num)
	{
		// A count of 0 or less leaves the badge as it was; it is neither hidden nor updated.
		if(0<item_num)
		{
			numberObj.SetActive(true);
			UILabel[] labelList = numberObj.GetComponentsInChildren<UILabel>();
			
			// The badge shows at most 9 and turns on the second child label for larger counts.
			// Example: 12 shows "9" with the second label on, and 8 shows "8" with it off. At
			// least two labels are needed under the badge, in hierarchy order.
			if(9<item_num)
			{
				item_num = 9;
				labelList[1].gameObject.SetActive(true);
			}
			else
			{
				labelList[1].gameObject.SetActive(false);
			}
			labelList[0].text = item_num.ToString();
		}
		
	}
	
	/// <summary>
	/// Shows the pre-menu dialogs in a fixed order, each waiting for the previous one to close: the
	/// mission list, earned titles, secret rewards and their cards, then, once any tutorial ends,
	/// login bonuses, the battle-loss notice and finally the info panel.
	/// </summary>
	private IEnumerator OpenPreMenuDialog(MyPageInitDataPack datapack)
	{
		if(datapack.missionInfo == false)
		{
			PnlMissionList.DispMissionList(this, gameObject, m_PageBaseMenuControl, true);
			// The mission list opens only when missionInfo is false, and the queue waits for as
			// long as the list stays active.
			while(PnlMissionList.IsMissionListActive()){yield return null;}
		}
		
		//称号獲得のお知らせ
		for(int i = 0; i < datapack.newTitleIdList.Count; i++)
		{
			GameObject dialogObj = OpenGetDegreeDialog(i);
			// Unity's overloaded == makes a destroyed GameObject compare equal to null, so this
			// loop ends once the dialog is destroyed. A dialog that was never created ends the
			// loop at once.
			while(dialogObj != null){yield return null;}
		}
		
		if( 0 < datapack.secretRewerd.Count )
		{
			// When every reward is a card, no present dialog is created, null is returned and the
			// wait below passes at once.
			GameObject dialogObj = OpenGetSecretRewardDialog( datapack.secretRewerd );
			while(dialogObj != null){yield return null;}
			
			//カードがもらえた場合 
			if(cardGetFlg)
			{
				// cardGetFlg was set inside OpenGetSecretRewardDialog, so this check has to follow
				// that call.
				for(int i = 0; i < datapack.secretRewerd.Count; i++)
				{
					MyPageInitDataPack.RewardData secretReward = datapack.secretRewerd[i];
					CommonDialogData secretDialog = new CommonDialogData();
					secretDialog.title = "スペシャルプレゼント";
					PresentItemData tmp = new PresentItemData();
					
					secretDialog.text = secretReward.title + "\n";
					secretDialog.text += secretReward.message;
					tmp.itemID = secretReward.itemId;
					tmp.categoryID = secretReward.itemCategory; 
					tmp.itemNum = secretReward.num;
					tmp.itemName = secretReward.name;
					
					// Each card reward gets its own CARD dialog; the item ID is moved into cardID
					// and itemID is set to 0. Rewards in other categories were already shown in
					// the present dialog.
					if(tmp.categoryID == 1)
					{
						tmp.cardID = tmp.itemID;
						tmp.itemID = 0;
						secretDialog.itemDataList.Add(tmp);
						dialogObj = GetCommonDialogManager().CreateCommonDialog(secretDialog, AppConfig.DIALOG_TYPE.CARD);
						while(dialogObj != null){yield return null;}
					}
				}
			}
		}
		
		// チュートリアル中は, デイリーログインボーナス等表示させない
		while(PnlMyPageTutorial.IsTutorial())
		{
			yield return null;
		}
		
		//ログインボーナスの取得リスト
		Connect.WaitForPost post = new Connect.WaitForPost (ConnectConfig.ApiType.LOGIN_BONUS, Connect.ResultType.JSON, true, false, CB_MYPAGE_MANAGE );
		// The login-bonus request runs only after the tutorial ends, and its reply lands in the
		// shared jsonData through CB_MYPAGE_MANAGE.
		yield return post;
		
		// 接続エラーが返っているようならタイトルに強制送還
		if(post.con.errorType != ConnectConfig.ErrorType.NONE)
		{
			ErrorSceneManager.GotoErrorScene(null);
			yield break;
		}
		
		string status = jsonData["status"].ToString();
		
		// ステータスがokでなければエラー表示
		if( status != "ok")
		{
			ErrorSceneManager.GotoErrorScene(null);
			yield break;
		}
		
		// An empty item_list skips every bonus dialog and also the info panel at the end.
		int loginItemNum = jsonData["data"]["item_list"].Count;
		bool getLoginBonus = false;
		if(0<loginItemNum)
		{
			getLoginBonus = true;
			for(int itemCnt = 0; itemCnt < loginItemNum; itemCnt++)
			{
				CommonDialogData dialog = new CommonDialogData();
				dialog.title = jsonData["data"]["item_list"][itemCnt]["title"].ToString();
				PresentItemData tmp = new PresentItemData();
				tmp.itemName = jsonData["data"]["item_list"][itemCnt]["item_name"].ToString();
				tmp.itemNum = int.Parse(jsonData["data"]["item_list"][itemCnt]["item_num"].ToString());
				tmp.itemID = int.Parse(jsonData["data"]["item_list"][itemCnt]["item_id"].ToString());
				tmp.categoryID = int.Parse(jsonData["data"]["item_list"][itemCnt]["item_category"].ToString());
				dialog.itemDataList.Add(tmp);
				dialog.text = jsonData["data"]["item_list"][itemCnt]["description"].ToString();
				GameObject loginDialog = null;
				// The first bonus item is shown as a PRESENT dialog and every later one as
				// SP_LOGIN. Each one is closed before the next is created.
				if(itemCnt == 0)
				{
					loginDialog = GetCommonDialogManager().CreateCommonDialog(dialog, AppConfig.DIALOG_TYPE.PRESENT);
				}
				else
				{
					loginDialog = GetCommonDialogManager().CreateCommonDialog(dialog, AppConfig.DIALOG_TYPE.SP_LOGIN);
				}
				
				while(loginDialog!=null){yield return null;}
			}
		}
		
		// The battle-loss notice comes after the login bonuses and is shown only when the data
		// pack sets battleLoseDisc.
		if(datapack.battleLoseDisc)
		{
			CommonDialogData dialogObj = new CommonDialogData();
			dialogObj.text = "直近のバトルの勝敗は、\nお客様側端末の通信エラーにより、\nLOSE（敗北）となりました。";
			dialogObj.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
			GameObject loseDialog = GetCommonDialogManager().CreateCommonDialog( dialogObj, AppConfig.DIALOG_TYPE.COMMON );
			while(loseDialog!=null){yield return null;}
		}
		///////どうしても見せたいお知らせ
		if(getLoginBonus)
		{
			// The info panel opens automatically only when at least one login bonus was shown.
			OpenInfo();
		}
	}
	
	// 称号獲得ダイアログを開く
	private GameObject OpenGetDegreeDialog(int index)
	{
		// Builds a DEGREE dialog from the index-th entry of infoJsonData["data"]["title"]. Its
		// "title_id" is parsed as an int and its "description" becomes the earned-title text. The
		// dialog object is returned so the caller can wait until it is destroyed.
		CommonDialogData dialog = new CommonDialogData();
		dialog.title = "称号獲得";
		
		dialog.text = "称号はプロフィールで変更できます。";
		dialog.degreeID = int.Parse(infoJsonData["data"]["title"][index]["title_id"].ToString());
		dialog.degreeGetText = infoJsonData["data"]["title"][index]["description"].ToString();
		GameObject dialogObj = GetCommonDialogManager().CreateCommonDialog( dialog, AppConfig.DIALOG_TYPE.DEGREE );
		return dialogObj;
	}
	
	/// <summary>
	/// Merges every non-card reward into one PRESENT dialog and flags cards through cardGetFlg.
	/// Example: a card and an item set the flag and produce a dialog listing only the item; two
	/// cards set the flag and return null.
	/// </summary>
	private GameObject OpenGetSecretRewardDialog( List<MyPageInitDataPack.RewardData> rewardList )
	{
		CommonDialogData dialog = new CommonDialogData();
		dialog.title = "スペシャルプレゼント";
		for(int i = 0; i < rewardList.Count; i++)
		{
			MyPageInitDataPack.RewardData reward = rewardList[i];
			PresentItemData tmp = new PresentItemData();
			
			// The text is overwritten on every pass, so the dialog shows the title and message of
			// the last reward in the list.
			dialog.text = reward.title + "\n";
			dialog.text += reward.message;
			tmp.itemID = reward.itemId;
			tmp.categoryID = reward.itemCategory; 
			tmp.itemNum = reward.num;
			tmp.itemName = reward.name;
			
			//カード
			if(tmp.categoryID == 1)
			{
				cardGetFlg = true;
			}
			else
			{
				dialog.itemDataList.Add(tmp);
			}
		}
		
		//カード以外が一つ以上あれば表示
		GameObject dialogObj = null;
		if(0<dialog.itemDataList.Count)
		{
			dialogObj = GetCommonDialogManager().CreateCommonDialog(dialog, AppConfig.DIALOG_TYPE.PRESENT);
		}
		
		return dialogObj;
	}
	
	//バトルボタン
	public void OnClickOpenSelectBattleWindow()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		EventDelegate delegateData = AndroidBackButtonMgr.self.Push(this, "OnClickCloseDialog");
		// The back-key entry gets the window's SprWindow child as its parameter, so pressing back
		// runs OnClickCloseDialog on that child and hides it.
		Transform unityWindow = transform.FindChild("PnlBattleWindow/SprWindow");
		delegateData.parameters[0].value = unityWindow.gameObject;

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
		btnManager.SetUsedBtn(true);
		tweenBattleWindow.gameObject.SetActive(true);
		tweenBattleWindow.enabled = true;
		tweenBattleWindow.ResetToBeginning();

	}

	// メンテナンス時のウィンドウ表示
	public void OnClickOpenMainteWindow()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		// The maintenance message is shown only when pre_mainte parses to 1, the "pre_mainte_mes"
		// key exists and its text is not empty. This handler checks the lock but does not set it.
		if(int.Parse (infoJsonData["data"]["pre_mainte"].ToString ()) == 1 && ((IDictionary)infoJsonData["data"]).Contains("pre_mainte_mes"))
		{
			CommonDialogData dialog = new CommonDialogData ();
			dialog.text = infoJsonData["data"]["pre_mainte_mes"].ToString ();
			dialog.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
			if(0<dialog.text.Length)
			{
				GetCommonDialogManager().CreateCommonDialog( dialog, AppConfig.DIALOG_TYPE.COMMON );
			}
		}
	}

	// ビルド戦のメンテナンス時のウィンドウ表示
	public void OnClickOpenBuildManteWindow()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		CommonDialogData dialog = new CommonDialogData ();
		dialog.text = "ただ今ビルド戦は改修中のため入場できません。\n";
		dialog.text += "ご不便をおかけいたしますが、\n";
		dialog.text += "再開までお待ちいただけますよう\n";
		dialog.text += "お願いいたします。";
		dialog.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
		GetCommonDialogManager().CreateCommonDialog( dialog, AppConfig.DIALOG_TYPE.COMMON );

	}

	/// <summary>
	/// Does nothing while the button lock is held, for example during a window tween. Otherwise it
	/// pops the back-key entry that the matching open pushed and hides the given object.
	/// </summary>
	public void OnClickCloseDialog( GameObject obj )
	{
		//ウィンドウ動いてるときは操作させない
		if(btnManager.GetUsedBtn()) return;

		//Pop
		AndroidBackButtonMgr.self.Pop();

		//ウィンドウクローズ効果音
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
		// The object is only deactivated, so the same window can be opened again by running its
		// tween from the beginning.
		obj.SetActive(false);
	}
	
	//バトル ボタン
	public void OnClickBattle(GameObject btn_obj)
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		
		btnManager.SetUsedBtn(true);
		// The clicked button's object name picks the action: PvP and practice set the battle mode
		// before going to BattleSetting, the arena goes straight to its page, and room match opens
		// its window.
		switch(btn_obj.name)
		{
		case "BtnPvP":
			UserConfig.SetBattleSettingMode(UserConfig.BATTLE_MODE.PVP);
			gotoPage("BattleSetting");
			break;

		case "BtnPractice":
			UserConfig.SetBattleSettingMode(UserConfig.BATTLE_MODE.PRACTICE);
			gotoPage("BattleSetting");
			break;

		case "BtnArena":
			gotoPage("Arena");
			break;

		case "BtnRoomMatch":
			{
				//Push
				EventDelegate delegateData = AndroidBackButtonMgr.self.Push(this, "OnClickCloseDialog");
				// The room-match window itself is the back-key parameter, so pressing back hides
				// it through OnClickCloseDialog.
				delegateData.parameters[0].value = tweenRoomMatchWindow.gameObject;

				tweenRoomMatchWindow.gameObject.SetActive(true);
				tweenRoomMatchWindow.enabled = true;
				tweenRoomMatchWindow.ResetToBeginning();
			}
			break;
		}
	}

	//-------------------バトルウィンドウ処理（ユニティ上でバトル選択としてまとめる要検討）-------------------
	//対戦モード
	public void OnClickBattlePVP()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		btnManager.SetUsedBtn(true);
		UserConfig.SetBattleSettingMode(UserConfig.BATTLE_MODE.PVP);
		gotoPage("BattleSetting");
	}
	
	//一人プレイ
	public void OnClickBattlePractice()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		btnManager.SetUsedBtn(true);
		UserConfig.SetBattleSettingMode(UserConfig.BATTLE_MODE.PRACTICE);
		gotoPage("BattleSetting");
	}
	
	//ビルド戦
	public void OnClickBattleBuild()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		btnManager.SetUsedBtn(true);
		gotoPage("Arena");
	}

	//ルームマッチ
	public void OnClickBattleRoomMatch()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

		btnManager.SetUsedBtn(true);

		//Push
		EventDelegate delegateData = AndroidBackButtonMgr.self.Push(this, "OnClickCloseDialog");
		// Unlike OnClickBattleRoomMatch_, this version plays a sound and takes the button lock
		// before opening the same window.
		delegateData.parameters[0].value = tweenRoomMatchWindow.gameObject;
		
		tweenRoomMatchWindow.gameObject.SetActive(true);
		tweenRoomMatchWindow.enabled = true;
		tweenRoomMatchWindow.ResetToBeginning();
	}

	//ルームマッチ（確認無しでウィンドウを開く)
	public void OnClickBattleRoomMatch_()
	{
		//Push
		EventDelegate delegateData = AndroidBackButtonMgr.self.Push(this, "OnClickCloseDialog");
		// Opens the room-match window without checking or setting the button lock and without a
		// sound.
		delegateData.parameters[0].value = tweenRoomMatchWindow.gameObject;
		
		tweenRoomMatchWindow.gameObject.SetActive(true);
		tweenRoomMatchWindow.enabled = true;
		tweenRoomMatchWindow.ResetToBeginning();
	}

	
	public void OnClickGotoShop()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

		btnManager.SetUsedBtn(true);
		
		gotoPage("Shop");
	}
	
	public void OnClickGotoEditDeck()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		btnManager.SetUsedBtn(true);
		gotoPage("EditDeck");
	}

	// 表示閉じる
	public void OnFinishedWindow()
	{
		btnManager.SetUsedBtn(false);
	}
	
	//プロフィールを見る
	public void OnClickProfile()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);

		btnManager.SetUsedBtn(true);
		
		gotoPage("Profile");
	}
	
	//プレゼント箱に行く
	public void OnClickGotoGiftBox()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);

		gotoPage("GiftBox");
	}
	
	//おしらせ
	public void OnClickInfo(int kind = 1, int id = 0)
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
		btnManager.SetUsedBtn(true);
		//@:1も通る
		if(kind != 2)
		{
			// Only kind 2 passes its ID to the info panel; every other kind, including the default
			// of 1, sends -1.
			id = -1;
		}

		// The lock set above stays held while the info dialog is open.
		pnlInfo.OpenInfoDialog(userData, id);
	}

	/// <summary>
	/// Opens the info panel without checking the button lock; OpenPreMenuDialog calls it after
	/// login bonuses are shown.
	/// </summary>
	private void OpenInfo()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
		btnManager.SetUsedBtn(true);
		pnlInfo.OpenInfoDialog(userData);
	}
	
	//ゲームモードボタン
	public void OnClickGotoTitle()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

		TCGCommon.BattleDebugLog("PnlMyPageControl::OnClickGotoTitle");

		btnManager.SetUsedBtn(true);			//ボタンを使用不能にする
		// Goes back to the Login scene with a 0.2 transition time and keeps the buttons locked.
		LoadTransition.Load("Login",0.2f);
	}

	//友達リスト
	public void OnClickFriend()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);

		btnManager.SetUsedBtn(true);
		gotoPage("Friend");
	}

	//ミッションシーンへ
	public void OnClickQuest()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		// The top back-key entry is popped before leaving for the missions page.
		AndroidBackButtonMgr.self.Pop();
		
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

		btnManager.SetUsedBtn(true);
		gotoPage("Missions");
	}

	//ランキングシーンへ
	public void OnClickGotoRanking()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		btnManager.SetUsedBtn(true);
		gotoPage("Ranking");
	}

	//設定ウィンドウへ
	public void OnClickOpenOptionDialog()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);

		btnManager.SetUsedBtn(true);
		pnlMenuDialog.OpenOptionWindow();
	}

	//ニコ生メニューへ
	public void OnClickOpenNicoNamaDialog()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);

		btnManager.SetUsedBtn(true);
		pnlNicoMenu.OpenNicoDialog();
	}

	//アイテムボックスへ
	public void OnClickGotoItemBox()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;
		
		//Pop
		AndroidBackButtonMgr.self.Pop();
		
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		
		btnManager.SetUsedBtn(true);
		
		gotoPage("ItemBox");
	}

	//ヘルプへ
	public void OnClickGotoHelp()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		//Pop
		AndroidBackButtonMgr.self.Pop();

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

		btnManager.SetUsedBtn(true);
		gotoPage("Help");
	}

	//メニューを開く
	public void OnClickMenuDialog()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		btnManager.SetUsedBtn(true);

		// Toggles the slide-out menu. Closing pops the back-key entry and tweens from the open to
		// the closed position. Opening pushes this same method as the back-key handler, so the
		// back key closes the menu, and tweens the other way.
		if( menuOpenFlg )
		{
			//Pop
			AndroidBackButtonMgr.self.Pop();

			//メニューウィンドウを閉じる
			SoundManager.Instance.PlaySE( SoundConfig.SE_Type.WINDOW_CLOSE );
			menuOpenFlg = false;
			// The 'from' and 'to' positions are swapped for each direction, and ResetToBeginning
			// replays the tween from 'from'.
			tweenMenuWindow.from = menuOpenPos;
			tweenMenuWindow.to = menuClosePos;
			tweenMenuWindow.enabled = true;
			tweenMenuWindow.ResetToBeginning();
			if(userData.rankID >= 19)
			{
				btnMenu.GetComponent<UISprite>().spriteName = "menu_open_02";
				btnMenu.normalSprite = "menu_open_02";
			}
			else
			{
				btnMenu.GetComponent<UISprite>().spriteName = "menu_open";
				btnMenu.normalSprite = "menu_open";
			}
			menuWindowcoverBg.SetActive(false);
		}
		else
		{
			//Push
			AndroidBackButtonMgr.self.Push(this, "OnClickMenuDialog");

			//メニューウィンドウを開く
			SoundManager.Instance.PlaySE( SoundConfig.SE_Type.WINDOW_OPEN );
			menuOpenFlg = true;
			tweenMenuWindow.gameObject.SetActive( true );
			tweenMenuWindow.from = menuClosePos;
			tweenMenuWindow.to = menuOpenPos;
			tweenMenuWindow.enabled = true;
			tweenMenuWindow.ResetToBeginning();
			// The menu is moved to the closed position right away, so the first frame before the
			// tween moves it does not show it at a stale spot.
			tweenMenuWindow.transform.localPosition = menuClosePos;
			if(userData.rankID >= 19)
			{
				btnMenu.GetComponent<UISprite>().spriteName = "menu_close_02";
				btnMenu.normalSprite = "menu_close_02";
			}
			else
			{
				btnMenu.GetComponent<UISprite>().spriteName = "menu_open";
				btnMenu.normalSprite = "menu_close";
			}
			menuWindowcoverBg.SetActive(true);
		}
	}

	// 表示閉じる
	public void OnFinishedMenuWindow()
	{
		// ボタンを使用可能状態に戻す
		btnManager.SetUsedBtn( false );
		// A closed menu is hidden only once its closing tween has finished, so it stays visible
		// while it slides back.
		if( ! menuOpenFlg )
		{
			tweenMenuWindow.gameObject.SetActive( false );
		}
	}
	
	//ルームマッチ ボタンボタン
	public void OnClickRoomMatch(GameObject btn_obj)
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

		btnManager.SetUsedBtn(true);
		// The button named "BtnRoomCrate" creates a room; any other button opens the room-number
		// input dialog.
		if(btn_obj.name == "BtnRoomCrate")
		{
			//Pop
			AndroidBackButtonMgr.self.Pop();

			// Started by name, so this coroutine could also be stopped by name.
			StartCoroutine( "LoadCreateRoom" );
		}
		else
		{
			// The input dialog is parented to this page with zero local position and unit scale,
			// and gets this page through Init.
			GameObject dialog_go = Instantiate( Resources.Load( "Prefabs/SceneMenu/MyPage/PnlRoomMatchInputDialog") ) as GameObject;
			dialog_go.transform.parent = gameObject.transform;
			dialog_go.transform.localPosition = Vector3.zero;
			dialog_go.transform.localScale = Vector3.one;
			// 初期化
			PnlRoomMatchInput roomMatchInput = dialog_go.GetComponent<PnlRoomMatchInput>();
			roomMatchInput.Init( this );
		}
	}

	// ルーム作成処理
	private IEnumerator LoadCreateRoom()
	{
		// ローディング画面ON
		PnlLoadingShort.self.LoadStart();
		// 同一スレッドでAPIを叩く（ここは待つ箇所じゃないので）
		Connect.WaitForPost post = new Connect.WaitForPost (ConnectConfig.ApiType.ROOM_MATCH_CREATE, Connect.ResultType.JSON, true, false, CB_MYPAGE_MANAGE );
		yield return post;

		// 接続エラーが返っているようならタイトルに強制送還
		if(post.con.errorType != ConnectConfig.ErrorType.NONE)
		{
			ErrorSceneManager.GotoErrorScene(null);
			yield break;
		}

		// 違うステータスが返ってきたら、エラー
		string status = jsonData["status"].ToString();
		if( status != "ok")
		{
			ErrorSceneManager.GotoErrorScene(null);
			yield break;
		}

		// The room number and name from the reply are stored in UserConfig, marked as the parent
		// side, before the RoomMatch scene loads.
		string roomNo = jsonData["data"]["room_no"].ToString();
		string roomName = jsonData["data"]["room_name"].ToString();
		UserConfig.SetRoomMatchNo( roomNo );
		UserConfig.SetRoomMatchName( roomName );
		// The loading overlay is turned off after the scene transition starts.
		UserConfig.SetRoomMatchParentType( AppConfig.ROOM_MATCH_PARENT );

		// ルームマッチシーンへ
		LoadTransition.Load("RoomMatch",0.2f);
		
		// ローディング画面OFF
		PnlLoadingShort.self.LoadEnd();
	}

	// ルームに参加する
	public void JoinRoomMatch( string room_no )
	{
		StartCoroutine( LoadJoinRoom( room_no ) );
	}

	// ルーム参加処理
	private IEnumerator LoadJoinRoom( string room_no )
	{
		if(PnlLoadingShort.self)
		{
			// ローディング画面ON
			PnlLoadingShort.self.LoadStart();
		}
		// 同一スレッドでAPIを叩く
		Connect.WaitForPost post = new Connect.WaitForPost (ConnectConfig.ApiType.ROOM_MATCH_JOIN, Connect.ResultType.JSON, true, false, (ConnectStatus stat, ref ConnectContainer container) => 
		{
			switch( stat )
			{
			case ConnectStatus.INIT:
				container.post.Add("no", room_no);
				break;
			case ConnectStatus.VALIDATE:
				break;
			case ConnectStatus.FINISH:
				{
					string text = container.text;
					jsonData = JsonMapper.ToObject (text);
				}
				break;
			case ConnectStatus.ERROR:
				break;
			}
		});
		yield return post;

		// 接続エラーが返っているようならタイトルに強制送還
		if(post.con.errorType != ConnectConfig.ErrorType.NONE)
		{
			ErrorSceneManager.GotoErrorScene(null);
			yield break;
		}

		// response_code 1 means the room exists, 720 means it was not found and 721 means it is
		// full. Any other code goes to the error scene.
		int resultCode = int.Parse(jsonData["response_code"].ToString());
		if(resultCode != 1)//NG　ルームが見つかりませんでした
		{
			if(resultCode == 720)
			{
				//ローディング画面を消す時に少し間を開ける
				PnlLoadingShort.self.LoadEnd();
				// The loading overlay is hidden and the code waits one second before the message
				// dialog appears.
				yield return new WaitForSeconds(1.0f);

				CommonDialogData dialog = new CommonDialogData ();
				dialog.text = "ルームが見つかりませんでした。";
				dialog.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
				GetCommonDialogManager().CreateCommonDialog(dialog, AppConfig.DIALOG_TYPE.COMMON);
			}
			else if(resultCode == 721)//NG　満員
			{
				//ローディング画面を消す時に少し間を開ける
				PnlLoadingShort.self.LoadEnd();
				yield return new WaitForSeconds(1.0f);

				CommonDialogData dialog = new CommonDialogData ();
				dialog.text = "ルームが満員で入れませんでした。";
				dialog.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
				GetCommonDialogManager().CreateCommonDialog(dialog, AppConfig.DIALOG_TYPE.COMMON);
			}
			else
			{
				ErrorSceneManager.GotoErrorScene(null);
			}
		}
		else//OK　ルームがあった
		{
			// 違うステータスが返ってきたら、エラー
			string status = jsonData["status"].ToString();
			if( status != "ok")
			{
				ErrorSceneManager.GotoErrorScene(null);
			}
			else
			{
				// Joining stores the room in UserConfig as matching state with the child type,
				// using the number the player typed and the name from the reply.
				string room_name = jsonData["data"]["room_name"].ToString();
				UserConfig.SetRoomMatchType( (int)AppConfig.ROOM_MATCH_STATE.MATCHING );
				UserConfig.SetRoomMatchNo( room_no );
				UserConfig.SetRoomMatchName( room_name );
				UserConfig.SetRoomMatchParentType( AppConfig.ROOM_MATCH_CHILD );

				// ルームマッチシーンへ
				LoadTransition.Load("RoomMatch",0.2f);

				if(PnlLoadingShort.self)
				{
					// ローディング画面OFF
					PnlLoadingShort.self.LoadEnd();
				}
			}
		}
	}
	
	//--------------毎回フォロワーのチェックをしに行きたい処理---------------
	//プレイヤーのミッションを全て選択状態にする
	private IEnumerator SetPlayerMission()
	{
		//問答無用で装着解除処理を走らせて返事も受け取らない
		HttpClient.Get(UserConfig.html_base + ConnectConfig.apiUrl[ConnectConfig.ApiType.MISSION_SET_PLAYER], (www) =>
		{}, (www) =>{
			// Any request failure sends the game to the error scene; a successful reply is
			// ignored.
			ErrorSceneManager.GotoErrorScene(null);});

		// The five-second wait runs after the request has been sent and has no effect on it.
		yield return new WaitForSeconds (5.0f);
	}
	//---------------------解放処理系フラグの更新処理----------------------
	private IEnumerator GetUnlockStatus()
	{
		//データのアップデートがある場合はこちら
		Connect.WaitForPost post = new Connect.WaitForPost (ConnectConfig.ApiType.GET_UNLOCK_STATUS, Connect.ResultType.JSON, true, false, CB_MYPAGE_MANAGE );
		// Requests the unlock status and fails to the error scene on a connection error or a
		// status other than "ok"; the reply stays in jsonData.
		yield return post;
		
		// 接続エラーが返っているようならタイトルに強制送還
		if(post.con.errorType != ConnectConfig.ErrorType.NONE)
		{
			ErrorSceneManager.GotoErrorScene(null);
			yield break;
		}
		
		string status = jsonData["status"].ToString();
		// ステータスがokでなければエラー表示
		if( status != "ok")
		{
			ErrorSceneManager.GotoErrorScene(null);
			yield break;
		}
	}

	//--------------------汎用コールバック処理-----------------------
	void CB_MYPAGE_MANAGE (ConnectStatus stat, ref ConnectContainer container)
	{
		// Shared callback for posts without their own handler: on FINISH it parses the reply text
		// into jsonData, and every other state does nothing.
		switch( stat )
		{
		case ConnectStatus.INIT:
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			{
				string text = container.text;
				jsonData = JsonMapper.ToObject (text);
			}
			break;
		case ConnectStatus.ERROR:
			break;
		}
	}
	
	/// <summary>
	/// Same pattern as CB_MYPAGE_MANAGE, but the reply goes into infoJsonData.
	/// </summary>
	void CB_GET_INFO (ConnectStatus stat, ref ConnectContainer container)
	{
		switch( stat )
		{
		case ConnectStatus.INIT:
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			{
				string text = container.text;
				infoJsonData = JsonMapper.ToObject (text);
			}
			break;
		case ConnectStatus.ERROR:
			break;
		}
	}
	
	//---------------------外部公開関数---------------------
	
	public bool isBattleClose()
	{
		return flgBattleClose;
	}
	public bool isBuildClose()
	{
		return flgBuildClose;
	}
	
	//デバッグ機能一覧をOpenする
	public void OnClickDebugDialog()
	{
		//ボタンがクリックできる状態しか処理しない
		if(Debug.isDebugBuild && !btnManager.GetUsedBtn())
		{
			btnManager.SetUsedBtn(true);

			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);

			PnlMyPageDebugDialog.self.OpenDebugDialog();
		}
	}

	private void OnGUI()
	{
		if(Debug.isDebugBuild)
		{
			// A depth of -100 draws this overlay in front of other OnGUI output.
			GUI.depth = -100;
			GUIStyle style = new GUIStyle ();
			GUIStyleState styleState = new GUIStyleState ();

			// 文字色を設定する
			styleState.textColor = Color.white;

			// 文字位置を設定する
			style.alignment = TextAnchor.UpperLeft;

			// 文字サイズを設定する
			if(Screen.width < Screen.height)
			{
				// The font scales with screen width: width/30 in portrait and width/50 in
				// landscape. Integer division gives 36 for 1080 wide and 38 for 1920 wide.
				style.fontSize = Screen.width / 30;
			}
			else
			{
				style.fontSize = Screen.width / 50;
			}

			// 設定を適用
			style.normal = styleState;

			// Shows the plug state, battery level and network reachability in a label near the
			// bottom-left corner.
			float batt = Platform.GetBattaryLevel();
			int plug = Platform.GetBatteryPlug();
			ReachabilityStatus status = global::Platform.GetCurrentReachabilityStatus ();

			// 文字表示
			GUI.Label(new Rect(10,Screen.height-20,300,44), "Plug:" + plug + " Bat:" + batt + " " + status, style);
		}
	}

	/// <summary>
	/// Reached from the sound-test button, which Start shows only in debug builds; it goes to the
	/// SoundTest page under the usual button lock.
	/// </summary>
	public void OnClickGotoSoundTest()
	{
		//ボタンがクリックできる状態しか処理しない
		if(btnManager.GetUsedBtn()) return;
		
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		
		btnManager.SetUsedBtn(true);
		
		gotoPage("SoundTest");
	}
}
