/*
 * Drives the home page. Start hides the loading panel, starts the home BGM and fetches an init
 * data pack over HTTP as MessagePack. From that pack it fills the user labels and icons, banners,
 * gift and mission badges and friend indicators, and places the navigator character under
 * NaviPosition. After the tutorial check, AfterInitCoroutine shows the navigator's texture and
 * message. It then runs login bonus, title, secret reward, disconnect and info dialogs one at a
 * time, each waiting for its dialog to close, and finally plays the navigator voice. Button
 * handlers either load another Menu page or open the info dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class MyPageController : MonoBehaviour
{
	/// <summary>
	/// This cap is shared by the gift and mission badges. A count above it shows the cap plus a
	/// separate plus marker.
	/// </summary>
	private const int GIFT_LIMMIT = 9;

	[SerializeField] private BannerController BannerController;
	[SerializeField] private Transform NaviPosition;
	[SerializeField] private UILabel UserNameLabel;
	[SerializeField] private UILabel BPLabel;
	[SerializeField] private UILabel NaviNameLabel;
	[SerializeField] private UILabel NaviMessageLabel;
	[SerializeField] private UITexture AvaterTexture;
	[SerializeField] private UITexture RankIconTextre;
	[SerializeField] private GameObject Gift;
	[SerializeField] private UILabel GiftNum;
	[SerializeField] private GameObject GiftPlus;
	[SerializeField] private GameObject Mission;
	[SerializeField] private UILabel MissionNum;
	[SerializeField] private GameObject MissionPlus;
	/// <summary>
	/// Not serialized; it is assigned only in Start's data callback. AfterInitCoroutine and
	/// PlayNaviVoice rely on it being set, so they must run after that point.
	/// </summary>
	private NaviCharacterController NaviCharacterController;
    [SerializeField]
    PnlInfoN pnlInfo;

	private void Awake()
	{
		// Blanks the labels and hides both badges so nothing from the scene shows before the
		// server data arrives.
		ClearUI();
	}

	/// <summary>
	/// Runs each time the page becomes active. The null checks let the page enable even when these
	/// managers are absent.
	/// </summary>
	private void OnEnable()
	{
		if( MenuManager.Instance != null )
		{
			MenuManager.Instance.SetCommonMenuPage( CommonMenuController.Page.HOME );
			MenuManager.Instance.HideCommonMenuReturnButton();
		}
		if( AndroidBackButtonMgr.self != null )
		{
			AndroidBackButtonMgr.self.Reset();
		}
	}
	
	private void Start()
	{
		PnlLoading.self.LoadEnd();
		
		AssetBundleManager.Instance.LoadAssetAsync<AudioClip>( AssetBundleNameConverter.GetAssetName( SoundConfig.BGM_Dic[SoundConfig.BGM_Type.BGM_02_LOOP], AssetBundleNameConverter.ASSETTYPE.BGM ), ( AudioClip audioClip ) =>
		{
			SoundManager.Instance.PlayBGM( audioClip );
		});
		
		// start loading data
		LoadMyPageInit((MyPageInitDataPack datapack) =>
		{
			MenuManager.Instance.LoadUserData((UserData data)=>
			{
				UserData user = data;
				UserNameLabel.text = user.userName;
				BPLabel.text = user.rankPoint.ToString();
				AssetBundleManager.Instance.LoadAssetAsync<Texture>( AssetBundleNameConverter.GetAssetName( user.avatarID, AssetBundleNameConverter.ASSETTYPE.AVATAR ), ( Texture texture ) =>
				{
					AvaterTexture.mainTexture = texture;
				},false);
				// The rank ID is formatted with three digits, so rank 7 becomes "007" in the asset
				// name.
				AssetBundleManager.Instance.LoadAssetAsync<Texture>( AssetBundleNameConverter.GetAssetName( user.rankID.ToString( "D3" ), AssetBundleNameConverter.ASSETTYPE.RANK, AssetBundleNameConverter.SIZE.M ), ( Texture texture ) =>
				{
					RankIconTextre.mainTexture = texture;
				},false);
			});
			BannerController.SetBannerClickEvent( OnClickBanner );
			// One banner locks scrolling and two banners use two-banner mode. Any other count
			// leaves the controller's default behaviour.
			switch( datapack.bannerList.Count )
			{
				case 1:
					BannerController.SetScrollLock( true );
					break;

				case 2:
					BannerController.SetTwoBannerMode( true );
					break;
			}
			
			for( int index = 0, num = datapack.bannerList.Count; index < num; index++ )
			{
				BannerController.Add( datapack.bannerList[index] );
			}
			
			SetGiftNum( datapack.present );
			SetMissionNum( datapack.unreceivedMissions );
			MenuManager.Instance.SetFriendReqestNum( (int)datapack.requestFriend );
			// Any nonzero friendBattle count just turns the indicator on.
			MenuManager.Instance.SetFriendBattleReqest( datapack.friendBattle > 0);

			var naviData = datapack.naviDataPack;
			// The navigator prefab is chosen by countryId. The component is cached in the field
			// before the object is parented and its transform reset under NaviPosition.
			GameObject go = NaviCharacterController.CreateGameObject( naviData.countryId );
			NaviCharacterController = go.GetComponent<NaviCharacterController>();
			NaviCharacterController.Reset();
			go.transform.SetParent( NaviPosition );
			go.transform.Reset();
    		// If the tutorial check returns false, AfterInit runs now. Otherwise AfterInit is
    		// reached only through the lambda handed to the tutorial.
    		if ( !PnlMyPageTutorial.CheckInitMypageTutorial(this.gameObject, NaviCharacterController, () => { AfterInit(datapack); }) )
            {
        		AfterInit(datapack);
            }
		});
	}

	private void AfterInit( MyPageInitDataPack datapack )
	{
		StartCoroutine( AfterInitCoroutine( datapack ) );
	}

	/// <summary>
	/// Each yield return waits for the previous check's dialogs to close, so the dialogs appear
	/// strictly in this order and the voice plays last.
	/// </summary>
	private IEnumerator AfterInitCoroutine( MyPageInitDataPack datapack )
	{
		var naviData = datapack.naviDataPack;
		NaviCharacterController.SetNaviTexture( naviData, true );
		NaviCharacterController.SetBlink( true );
		NaviNameLabel.text = NaviCharacterController.CountryIdToNaviName( naviData.countryId );
		NaviMessageLabel.text = naviData.message;
		
		yield return CheckLoginBonus( datapack.loginBonus, datapack.exLoginBonus );
		yield return CheckNewTitle( datapack.newTitleIdList );
		yield return CheckSecredReward( datapack.secretRewerd );
		yield return CheckBattleDisconnect( datapack.battleLoseDisc );
		yield return CheckInfo( datapack );
	
		PlayNaviVoice(naviData.voiceAsset);
	}
	
	private void ClearUI()
	{
		UserNameLabel.text = String.Empty;
		BPLabel.text = String.Empty;
		NaviNameLabel.text = String.Empty;
		NaviMessageLabel.text = String.Empty;
		SetGiftNum( 0 );
		SetMissionNum( 0 );
	}

	public void OnClickGiftButton()
	{
		LoadOldPage("GiftBox");
	}

	public void OnClickMissionButton()
	{
		LoadOldPage("Missions");
	}
	
	public void OnClickInfoButton()
	{
		OpenInfo();
	}

	public void OnClickProfile()
	{
		LoadOldPage("Profile");
	}
	
	public void OnClickBanner( int kind, int linkId )
	{
        OpenInfo(kind, linkId);
	}

	public void OnClickRankingButton()
	{
		LoadOldPage("Ranking");
	}
	
	/// <summary>
	/// The query asks for a MessagePack response and passes the navigator ID as cid. The response
	/// bytes are deserialized straight into MyPageInitDataPack. callBack is optional and is skipped
	/// when null.
	/// </summary>
	private void LoadMyPageInit(Action<MyPageInitDataPack> callBack = null) 
	{
		HttpClient.Get(UserConfig.html_base + ConnectConfig.apiUrl[ConnectConfig.ApiType.MYPAGE_GET_INFO] + "?msgpack=1" + string.Format("&cid={0}&pid=1",UserConfig.GetNaviID()), 
		               ( HttpClient.Request www ) =>
		{
			var response = (MyPageInitDataPack)GameDevWare.Serialization.MsgPack.Deserialize(typeof(MyPageInitDataPack), new MemoryStream(www.bytes));
			
			//初期化データのコールバック
			if(callBack != null) {
				callBack(response);
			}
		},
		( HttpClient.Request www ) =>
		{
			ErrorSceneManager.GotoErrorScene();
		});
	}

	/// <summary>
	/// The clip plays through the voice channel, and lip sync runs for the clip's full length in
	/// seconds.
	/// </summary>
	public void PlayNaviVoice(string assetName)
	{
		StartCoroutine( LoadNaviVoice( assetName, ( AudioClip audioClip ) =>
		{
			SoundManager.Instance.PlayVOICE( audioClip, true );
			NaviCharacterController.LipSync( audioClip.length );
		}));
	}

	private IEnumerator LoadNaviVoice( string assetName, Action<AudioClip> callBack )
	{
		yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip>( AssetBundleNameConverter.GetAssetName( assetName, AssetBundleNameConverter.ASSETTYPE.NAVI_VOICE ), ( AudioClip asset ) =>
		{
			callBack( asset );
		});
	}
	
	/// <summary>
	/// A count of zero or less hides the badge. A count from 1 to 9 shows the number. For example,
	/// 12 shows "9" with the plus marker on.
	/// </summary>
	private void SetGiftNum( int num )
	{
		if( num <= 0 )
		{
			Gift.SetActive( false );
			return;
		}
		
		if( num <= GIFT_LIMMIT )
		{
			Gift.SetActive( true );
			GiftNum.text = num.ToString();
			GiftPlus.SetActive( false );
		}
		else
		{
			Gift.SetActive( true );
			GiftNum.text = GIFT_LIMMIT.ToString();
			GiftPlus.SetActive( true );
		}
	}
	
	/// <summary>
	/// Uses the same cap and display rule as the gift badge.
	/// </summary>
	private void SetMissionNum( int num )
	{
		if( num <= 0 )
		{
			Mission.SetActive( false );
			return;
		}
		
		if( num <= GIFT_LIMMIT )
		{
			Mission.SetActive( true );
			MissionNum.text = num.ToString();
			MissionPlus.SetActive( false );
		}
		else
		{
			Mission.SetActive( true );
			MissionNum.text = GIFT_LIMMIT.ToString();
			MissionPlus.SetActive( true );
		}
	}
	
	/// <summary>
	/// Plays the confirm sound, then loads the Menu scene opened at the named page.
	/// </summary>
	private void LoadOldPage( string pageName )
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1);
		LoadTransition.Load( "Menu", pageName );
	}

    /// <summary>
    /// The info button opens the dialog with id 0.
    /// </summary>
    void OpenInfo()
    {
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN, false, 1);
		pnlInfo.OpenInfoDialog(UserDataManager.Instance.GetUserData(), 0);
    }

    public void OpenInfo(int kind, int id)
    {
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN, false, 1);
        // Only banner kind 2 forwards its linkId. Any other kind passes -1, so kind 1 with linkId
        // 5 opens with -1.
        if (kind != 2)
        {
            id = -1;
        }
        pnlInfo.OpenInfoDialog(UserDataManager.Instance.GetUserData(), id);
    }
	
	/// <summary>
	/// Registers one resource request, starts the download and polls GetLoadEnd once per frame. It
	/// then passes callBack the texture looked up with the same parameters.
	/// </summary>
	private IEnumerator LoadAvaterTexture( string assetName, Action<Texture> callBack )
	{
		DownLoadManager.self.SetResource( assetName, DownLoadManager.ASSETTYPE.AVATAR, DownLoadManager.SIZE.MAX, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX );
		DownLoadManager.self.LoadStart();
		while( !DownLoadManager.self.GetLoadEnd() )
		{
			yield return null;
		}
		callBack( DownLoadManager.self.GetTexture( assetName, DownLoadManager.ASSETTYPE.AVATAR, DownLoadManager.SIZE.MAX, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX ) );
	}
	
	/// <summary>
	/// Same polling flow as LoadAvaterTexture, using the RANK type at size M.
	/// </summary>
	private IEnumerator LoadRankTexture( string assetName, Action<Texture> callBack )
	{
		DownLoadManager.self.SetResource( assetName, DownLoadManager.ASSETTYPE.RANK, DownLoadManager.SIZE.M, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX );
		DownLoadManager.self.LoadStart();
		while( !DownLoadManager.self.GetLoadEnd() )
		{
			yield return null;
		}
		callBack( DownLoadManager.self.GetTexture( assetName, DownLoadManager.ASSETTYPE.RANK, DownLoadManager.SIZE.M, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX ) );
	}
	
	/// <summary>
	/// Extra login bonuses come first, one PnlContinueLogin panel each, then the regular reward
	/// list. Every dialog must close before the next one opens.
	/// </summary>
	private IEnumerator CheckLoginBonus( List<MyPageInitDataPack.RewardData> list, List<MyPageInitDataPack.ExLoginBonusData> exLoginBonusList )
	{
		
		int exLoginItemNum = exLoginBonusList.Count;
		Debug.Log (StringHelper.Magenta("exLoginBonusList.Count: " + exLoginBonusList.Count));
		if( 0 < exLoginItemNum ) {
			
			int loginCnt = 0;
			while(loginCnt < exLoginItemNum) {
				
				//ダイアログポップアップアニメあり
				BtnManager.self.SetUsedBtn( true );
				GameObject continueLogin = Instantiate( Resources.Load("Prefabs/SceneMenu/ContinueLoginBonus/PnlContinueLogin") ) as GameObject;
				// The panel is made a child of this page with zero local position and unit scale,
				// so it sits at the page origin at prefab size.
				continueLogin.transform.parent = this.gameObject.transform;
				continueLogin.transform.localPosition = Vector3.zero;
				continueLogin.transform.localScale = Vector3.one;
				// Each panel receives its index and the whole extra bonus list.
				continueLogin.GetComponent<PnlContinueLogin>().Init( loginCnt, exLoginBonusList, BtnManager.self, SoundManager.Instance );
				
				//while文でダイアログが閉じまで待ち続ける
				while( continueLogin != null ) {
					yield return null;
				}
				
				++loginCnt;
			}
		}
		
		int loginItemNum = list.Count;
		Debug.Log (StringHelper.Magenta("list.Count: " + list.Count));
		if( 0 < loginItemNum ) {
			for(int i = 0; i < loginItemNum; ++i ) {
				
				MyPageInitDataPack.RewardData rewardData = list[i];
				CommonDialogData loginDialogData = new CommonDialogData();
				loginDialogData.title = rewardData.title;
				loginDialogData.text = rewardData.message;
				PresentItemData presentItemData = new PresentItemData();
				presentItemData.itemName = rewardData.name;
				presentItemData.itemNum = rewardData.num;
				presentItemData.itemID = rewardData.itemId;
				presentItemData.categoryID = rewardData.itemCategory;
				loginDialogData.itemDataList.Add( presentItemData );
				
				GameObject loginDialog = null;
				// The first reward uses the PRESENT dialog type and every later one uses SP_LOGIN.
				if( i == 0 ) {
					loginDialog = MenuManager.Instance.CommonDialogManager.CreateCommonDialog( loginDialogData, AppConfig.DIALOG_TYPE.PRESENT );
				} else {
					loginDialog = MenuManager.Instance.CommonDialogManager.CreateCommonDialog( loginDialogData, AppConfig.DIALOG_TYPE.SP_LOGIN );
				}
				
				//while文でダイアログが閉じまで待ち続ける
				while( loginDialog != null ) {
					yield return null;
				}
			}
		}
	}

	private IEnumerator CheckNewTitle( List<MyPageInitDataPack.TitileData> newTitleIdList )
	{
		// A null or empty list yields nothing, and one DEGREE dialog is shown per title.
		if( newTitleIdList != null && newTitleIdList.Count > 0 )
		{
			for( int i = 0, n = newTitleIdList.Count; i < n; i++ )
			{
				var info = newTitleIdList[i];
				GameObject newTitle = OpenGetDegreeDialog( info.titleId, info.description );
				while( newTitle != null )
				{
					yield return null;
				}
			}
		}
	}

	private IEnumerator CheckSecredReward( List<MyPageInitDataPack.RewardData> list )
	{
		if( list != null && list.Count > 0 )
		{
            for( int i = 0, n = list.Count; i < n; i++ )
			{
				MyPageInitDataPack.RewardData reward = list[i];
				var dialogData = new CommonDialogData();
				dialogData.title = "スペシャルプレゼント";
				// The dialog text is the reward title, a newline, then its message.
				dialogData.text = reward.title + "\n";
				dialogData.text += reward.message;

				var itemData = new PresentItemData();
				itemData.itemID = reward.itemId;
				itemData.categoryID = reward.itemCategory;
				itemData.itemNum = reward.num;
				itemData.itemName = reward.name;

                GameObject secretReward = null;
				
				// Category 1 is shown as a card. With itemId 120 the item gets cardID 120 and
				// itemID 0, and the CARD dialog type is used. Other categories use PRESENT.
				if( itemData.categoryID == 1 )
				{
					itemData.cardID = itemData.itemID;
					itemData.itemID = 0;
					dialogData.itemDataList.Add( itemData );
					secretReward = MenuManager.Instance.CommonDialogManager.CreateCommonDialog( dialogData, AppConfig.DIALOG_TYPE.CARD );
				}
				else
				{
					dialogData.itemDataList.Add( itemData );
					secretReward = MenuManager.Instance.CommonDialogManager.CreateCommonDialog( dialogData, AppConfig.DIALOG_TYPE.PRESENT );
				}
				
				while( secretReward != null )
				{
					yield return null;
				}
			}
		}
	}
	
	private IEnumerator CheckInfo( MyPageInitDataPack datapack )
	{
		// The info panel opens automatically only when the pack has at least one regular login
		// bonus. The loop polls IsOpen once per frame until the panel is closed.
		if( datapack != null 
			&& datapack.loginBonus != null
			&& datapack.loginBonus.Count > 0 )
		{
    		OpenInfo();
			while (pnlInfo.IsOpen())
			{
				yield return null;
			}
		}
	}
	
	private IEnumerator CheckBattleDisconnect( bool isDisconnect )
	{
		// A single-button COMMON dialog is shown only when the flag is set, and the coroutine
		// waits until it is destroyed.
		if( isDisconnect )
		{
			CommonDialogData data = new CommonDialogData();
        	data.text = "直近のバトルの勝敗は、\nお客様側端末の通信エラーにより、\nLOSE（敗北）となりました。";
        	data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
       		GameObject getDialog = MenuManager.Instance.CommonDialogManager.CreateCommonDialog( data, AppConfig.DIALOG_TYPE.COMMON );
			while( getDialog != null ) {
				yield return null;			
			}
		}
	}
	
	/// <summary>
	/// Plays the BGM mapped to bgmType and ends within the same step.
	/// </summary>
	private IEnumerator LoadBGM( SoundConfig.BGM_Type bgmType ) 
	{
		SoundManager.Instance.PlayBGM( SoundConfig.BGM_Dic[bgmType] );
		yield break;
	}
	
	private GameObject OpenGetDegreeDialog( int titleId, string desc )
	{
		CommonDialogData dialogData = new CommonDialogData();
		dialogData.title = "称号獲得";
		dialogData.text = "称号はプロフィールで変更できます。";
		dialogData.degreeID = titleId;
		dialogData.degreeGetText = desc;
		// The dialog object is returned so the caller can wait for it to be destroyed.
		GameObject dialog = MenuManager.Instance.CommonDialogManager.CreateCommonDialog( dialogData, AppConfig.DIALOG_TYPE.DEGREE );
		return dialog;
	}
}
