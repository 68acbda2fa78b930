/*
 * Owns the menu scene. It keeps one cached instance per menu page under UIRoot, shows only the
 * current one, and forwards header updates to CommonMenuController. Other code reaches it through
 * Instance, which Awake fills and which otherwise falls back to finding the MenuManager object by
 * name. The static ReservePage lets a caller choose which page Awake opens; Awake defaults it to
 * MyPage, opens that page and resets it to None. Awake also leaves any Photon room, clears the
 * stored room-match values and starts loading sound effects in the background.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Maps page enum values to prefab names under MENU_PREFAB_BASE. None has no entry, so only
    /// MyPage and BattleSelect can be loaded.
    /// </summary>
    private static readonly Dictionary<int, string> MENU_PAGE_NAME_DICTIONARY = new Dictionary<int, string>() {
        {(int)MenuPage.MyPage, "MyPage"},
        {(int)MenuPage.BattleSelect, "BattleSelect"}
    };

    public enum MenuPage
    {
        None,MyPage,BattleSelect
    }

    /// <summary>
    /// Starts as None, so the first LoadPage call with a real page always proceeds.
    /// </summary>
    private MenuPage NowPage;

    [SerializeField]
    private GameObject UIRoot;
    [SerializeField]
    private GameObject UI3DRoot;
    [SerializeField]
    private CommonMenuController CommonMenuController;

    public CommonDialogManager CommonDialogManager;

    /// <summary>
    /// Page instances keyed by enum value. Each is created on its first visit and only hidden
    /// afterwards, so a page's Start runs once while its OnEnable runs on every visit.
    /// </summary>
    private Dictionary<int, GameObject> MenuPageCache = new Dictionary<int, GameObject>();

    private const string MENU_PREFAB_BASE = "Prefabs/Menu/";

    private static MenuManager instance = null;
    /// <summary>
    /// Static so it keeps its value across scene loads. It is set before the menu scene loads to
    /// pick the first page.
    /// </summary>
    public static MenuManager.MenuPage ReservePage = MenuPage.None;

    public static MenuManager Instance
    {
        get
        {
            // Lazy lookup for calls made before this object's Awake. It logs an error and returns
            // null when the object or the component is missing.
            if (instance == null)
            {
                GameObject obj = GameObject.Find("MenuManager");
                if (obj != null)
                {
                    instance = obj.GetComponent<MenuManager>();

                    if (instance == null)
                    {
                        Debug.LogError("MenuManagerオブジェクトにMenuManagerが配置されていません");
                    }
                }
                else
                {
                    Debug.LogError("シーンにMenuManagerプレハブが配置されていません");
                }
            }
            return instance;
        }
    }

	void Awake ()
	{
		// Set first so pages created by LoadPage below can already use Instance.
		instance = this;
		GameObject obj = GameObject.Find("Singleton");

        if (ReservePage == MenuPage.None)
        {
            ReservePage = MenuPage.MyPage;
            Debug.Log("MyPageを自動ロードします");
        }

		// Relies on a Singleton object in the scene; the dialog manager is taken from its
		// children.
		CommonDialogManager = obj.GetComponentInChildren<CommonDialogManager>();

		//sleepタイムをオフにする
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		//Adjust
		com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent("ADJUST_EVENT_TOKEN");
		com.adjust.sdk.Adjust.trackEvent(adjustEvent);
		
		// Leaves any Photon room and clears the room-match settings each time the menu scene
		// starts.
		DisconnectPhoton ();

		// Sound effects load in the background, so the page loaded below does not wait for them.
		StartCoroutine(LoadSystemSound());
		

        // Always true after the default above. ReservePage is reset so the next menu scene load
        // opens MyPage unless a caller sets it again.
        if (ReservePage != MenuPage.None) {
            LoadPage(ReservePage);
        }
        ReservePage = MenuPage.None;
    }

	private IEnumerator LoadSystemSound()
	{
		//  後で読み込むSEを SetSeClip で設定する
		List<SoundConfig.SE_Type> seList = new List<SoundConfig.SE_Type>()
		{
			SoundConfig.SE_Type.CANCEL,
			SoundConfig.SE_Type.CHAT_MY,
			SoundConfig.SE_Type.CHAT_OPPO,
			SoundConfig.SE_Type.FIRE,
			SoundConfig.SE_Type.ITEM_BAGUETTE,
			SoundConfig.SE_Type.ITEM_COKE,
			SoundConfig.SE_Type.ITEM_COROKE,
			SoundConfig.SE_Type.ITEM_ROLL_CAKE,
			SoundConfig.SE_Type.ITEM_STICK,
			SoundConfig.SE_Type.KAIFUKU,
			SoundConfig.SE_Type.KORYAKU_FAILED,
			SoundConfig.SE_Type.KORYAKU_GAUGE,
			SoundConfig.SE_Type.KORYAKU_GAUGE_FAILED,
			SoundConfig.SE_Type.LEVEL_UP,
			SoundConfig.SE_Type.LOGIN_ANIME,
			SoundConfig.SE_Type.MONOLOGUE,
			SoundConfig.SE_Type.MYPAGE_PVP_ENTRY,
			SoundConfig.SE_Type.MYPAGE_PVP_ENTRY_CURSOR,
			SoundConfig.SE_Type.MYPAGE_PVP_ENTRY_LIGHT,
			SoundConfig.SE_Type.MYPAGE_PVP_ENTRY_OK,
			SoundConfig.SE_Type.MYPAGE_PVP_ENTRY_UNLOCK,
			SoundConfig.SE_Type.OK,
			SoundConfig.SE_Type.PHOTO,
			SoundConfig.SE_Type.PROMOTION_ANIME,
			SoundConfig.SE_Type.PVP_CHARACTER_EQUIP,
			SoundConfig.SE_Type.PVP_CHARACTER_HAVE,
			SoundConfig.SE_Type.PVP_CHARACTER_LOCK,
			SoundConfig.SE_Type.PVP_CHARACTER_MOVE,
			SoundConfig.SE_Type.PVP_HEAD_SELECT,
			SoundConfig.SE_Type.REWARD,
			SoundConfig.SE_Type.ROULETTE_END,
			SoundConfig.SE_Type.ROULETTE_START,
			SoundConfig.SE_Type.ROULETTE_STOP,
			SoundConfig.SE_Type.ROULETTE_TICK,
			SoundConfig.SE_Type.SCENARIO_BOX_OPEN,
			SoundConfig.SE_Type.SCENARIO_BUTTLE,
			SoundConfig.SE_Type.SCENARIO_BUTTLE_WIN,
			SoundConfig.SE_Type.SCENARIO_END,
			SoundConfig.SE_Type.SCENARIO_MATCHING,
			SoundConfig.SE_Type.SCENARIO_TIMEUP,
			SoundConfig.SE_Type.SCENARIO_TRUNK_OPEN,
			SoundConfig.SE_Type.SHAKE,
			SoundConfig.SE_Type.SLASH,
			SoundConfig.SE_Type.SLEEP,
			SoundConfig.SE_Type.SUCCERS,
			SoundConfig.SE_Type.TOUCH_VOICE,
			SoundConfig.SE_Type.WEAPON_BATH,
			SoundConfig.SE_Type.WEAPON_BELL,
			SoundConfig.SE_Type.WEAPON_BOOK,
			SoundConfig.SE_Type.WEAPON_CLOTH,
			SoundConfig.SE_Type.WEAPON_COOK,
			SoundConfig.SE_Type.WEAPON_CRASH,
			SoundConfig.SE_Type.WEAPON_DAGGER,
			SoundConfig.SE_Type.WEAPON_DOOR,
			SoundConfig.SE_Type.WEAPON_EFUDA,
			SoundConfig.SE_Type.WEAPON_EYE,
			SoundConfig.SE_Type.WEAPON_FINGER_SNAP,
			SoundConfig.SE_Type.WEAPON_FOODSTUFF,
			SoundConfig.SE_Type.WEAPON_FORK,
			SoundConfig.SE_Type.WEAPON_FREEZE,
			SoundConfig.SE_Type.WEAPON_FRUIT,
			SoundConfig.SE_Type.WEAPON_GEM,
			SoundConfig.SE_Type.WEAPON_GLASSES,
			SoundConfig.SE_Type.WEAPON_GLOVE,
			SoundConfig.SE_Type.WEAPON_HARP,
			SoundConfig.SE_Type.WEAPON_HEADPHONE,
			SoundConfig.SE_Type.WEAPON_HEEL,
			SoundConfig.SE_Type.WEAPON_MANEKI,
			SoundConfig.SE_Type.WEAPON_MASK,
			SoundConfig.SE_Type.WEAPON_MIZUHIKI,
			SoundConfig.SE_Type.WEAPON_MUGCUP,
			SoundConfig.SE_Type.WEAPON_PAINT,
			SoundConfig.SE_Type.WEAPON_PIANO,
			SoundConfig.SE_Type.WEAPON_RING,
			SoundConfig.SE_Type.WEAPON_SAW,
			SoundConfig.SE_Type.WEAPON_SHRIMP,
			SoundConfig.SE_Type.WEAPON_SNEAKER,
			SoundConfig.SE_Type.WEAPON_SPEAKER,
			SoundConfig.SE_Type.WEAPON_SPLASH,
			SoundConfig.SE_Type.WEAPON_TIKO,
			SoundConfig.SE_Type.WEAPON_WATERSPLASH,
			SoundConfig.SE_Type.WEAPON_WELCOME,
			SoundConfig.SE_Type.WEAPON_WIND,
			SoundConfig.SE_Type.WEAPON_WINDOW,
			SoundConfig.SE_Type.WEAPON_YUBA
		};
		// Clips load one at a time: each yield waits for one load, and its callback stores the
		// clip in SoundManager under the same type.
		foreach(SoundConfig.SE_Type seType in seList)
		{
			yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip>(
				AssetBundleNameConverter.GetAssetName(SoundManager.Instance.GetSeName(seType), AssetBundleNameConverter.ASSETTYPE.SE),
				(AudioClip asset) =>
				{
					SoundManager.Instance.SetSeClip(seType, asset);
				}
			);
		}
	}

    public void LoadPage (MenuPage page, System.Action callback = null) {
        // Asking for the page already shown does nothing, and its callback is not run.
        if (NowPage == page) return;
        NowPage = page;
        int index = (int)page;
        string pageName = MENU_PAGE_NAME_DICTIONARY[index];

        // 表示中のキャッシュをすべて非表示にする
        foreach (var keyPair in MenuPageCache)
        {
            // Every cached page is hidden first, so only the requested one is active afterwards.
            MenuPageCache[keyPair.Key].SetActive(false);
        }

        // On a first visit the prefab is loaded from Resources at MENU_PREFAB_BASE plus the page
        // name, for example Prefabs/Menu/BattleSelect, and parented under UIRoot.
        if (!MenuPageCache.ContainsKey(index))
        {
            // キャッシュがなければ生成して保持する
            GameObject res = Resources.Load(MENU_PREFAB_BASE + pageName) as GameObject;
            GameObject newObj = Instantiate(res);
            newObj.transform.SetParent(UIRoot.transform);
            newObj.transform.Reset();
            MenuPageCache[index] = newObj;
        }

        // キャッシュしたいい感じの表示にする
        MenuPageCache[index].SetActive(true);

        //読み込み完全に終わった
        PnlLoading.self.LoadStart ();
        PnlLoading.self.LoadEnd ();

        if (callback != null) {
            // The callback runs only after the page has been activated.
            callback();
        }
	}

	public void LoadUserData (System.Action<UserData> callBack) {
		// The header labels are refreshed from the loaded data before callBack receives it.
		// Without a CommonMenuController only callBack runs.
		UserDataManager.Instance.LoadUserData(data => {
			if ( CommonMenuController != null ) {
				CommonMenuController.SetBitNum(data.bitNum);
				CommonMenuController.SetNeuroNum(data.neuroNum);
			}
			callBack(data);
		});
	}
	public void SetFriendReqestNum (int num) {
		// This setter and all the header setters below do nothing when no CommonMenuController is
		// assigned.
		if ( CommonMenuController != null ) {
			CommonMenuController.SetFriendReqestNum(num);
		}
	}
	public void SetFriendBattleReqest (bool enable) {
		if ( CommonMenuController != null ) {
			CommonMenuController.SetFriendBattleReqest(enable);
		}
	}
	/// <summary>
	/// global:: is needed because the field named CommonMenuController hides the type name inside
	/// this class.
	/// </summary>
	public void SetCommonMenuPage (global::CommonMenuController.Page page) {
		if ( CommonMenuController != null ) {
			CommonMenuController.SetNowPage(page);
		}
	}
	public void SetCommonMenuUserData (UserData data = null) {
		if ( CommonMenuController != null ) {
			// With no data passed, the current user data is taken from UserDataManager.
			if ( data == null ) {
				data = UserDataManager.Instance.GetUserData();
			}
			CommonMenuController.SetUserData(data);
		}
	}
	public void SetCommonMenuReturnButtonText (string text, System.Action callBack) {
		if ( CommonMenuController != null ) {
			CommonMenuController.SetReturnButtonText(text, callBack);
		}
	}
	public void SetCommonMenuReturnButtonSprite (string spriteName, System.Action callBack) {
		if ( CommonMenuController != null ) {
			CommonMenuController.SetReturnButtonSprite(spriteName, callBack);
		}
	}
	public void HideCommonMenuReturnButton () {
		if ( CommonMenuController != null ) {
			CommonMenuController.HideReturnButton();
		}
	}
	public static void DisconnectPhoton () {
		// Disconnects only while joined, in a lobby or joining; in any other state no disconnect
		// is requested.
		if ( PhotonNetwork.connectionStateDetailed == PeerState.Joined
			||PhotonNetwork.connectionStateDetailed == PeerState.JoinedLobby
			||PhotonNetwork.connectionStateDetailed == PeerState.Joining) {
			PhotonNetwork.Disconnect();
		}
		// The room-match values that BattleSelectController stores before loading RoomMatch are
		// deleted whether or not a disconnect happened.
		UserConfig.DeleteRoomMatchParentType();
		UserConfig.DeleteRoomMatchType();
		UserConfig.DeleteRoomMatchNo();
		UserConfig.DeleteRoomMatchName();
	}
}
