/*
 * Maps each Pages value to a Unity level name and starts a black fade transition through
 * LoadTransition.Load. When the level holds several pages, it also passes the sub-page to open.
 * LoadPage looks the page up in the level table first. It then checks the new-menu table (a
 * MenuManager.MenuPage target) before the old-menu table (a string target), and otherwise does a
 * plain level load. LoadLoadingPage uses two flags to choose between going through the Loading
 * level and loading a menu directly. Every callback it registers posts the device token when the
 * transition reports INIT.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageManager
{
	/// <summary>
	/// Several values share one level, e.g. MyPage and BattleSelect both load "NewMenu", so the
	/// enum value rather than the level name decides which sub-page opens.
	/// </summary>
	public enum Pages
	{
		Login = 0,     // ログイン
		Loading,       // ローディング
		DeckSelect,    // デッキ選択
		MyPage,        // マイページ(NewMenu)
		BattleSelect,  // バトル設定(NewMenu)
		BattleSetting, // バトル設定(Menu)
		BattleMain,    // バトルメイン(Menu)
		SoloTop,       // ソロプレイトップ(Solo)
		StoryTop,      // ストーリートップ(Story)
		StoryAdv,      // ストーリーアドベンチャー(StoryAdv)
		StoryEyeCatch, // ストーリーEyeCatch(StoryEyeCatch)
		StoryToBeContinued, //ストーリー ※初心者は無理へ進む(StoryToBeContinued)
		Friend,        // フレンド申請(Menu)
	};

	// ページ名とレベル名の対応表
	private static readonly Dictionary<Pages, string> PAGE_LEVEL_NAME_DICTIONARY = new Dictionary<Pages, string>()
	{
		{ Pages.Login,             "Login"             },
		{ Pages.Loading,           "Loading"           },
		{ Pages.DeckSelect,        "DeckSelect"        },
		{ Pages.MyPage,            "NewMenu"           },
		{ Pages.BattleSelect,      "NewMenu"           },
		{ Pages.BattleSetting,     "Menu"              },
		{ Pages.BattleMain,        "Menu"              },
		{ Pages.SoloTop,           "Solo"              },
		{ Pages.StoryTop,          "Story"             },
		{ Pages.StoryAdv,          "StoryAdv"          },
		{ Pages.StoryEyeCatch,     "StoryEyeCatch"     },
		{ Pages.StoryToBeContinued,"StoryToBeContinued"},
		{ Pages.Friend,            "Menu"              },
	};

	// 新Menuページ一覧
	private static readonly Dictionary<Pages, MenuManager.MenuPage> PAGE_NEW_MENU_PAGE_DICTIONARY = new Dictionary<Pages, MenuManager.MenuPage>()
	{
		{ Pages.MyPage,       MenuManager.MenuPage.MyPage       },
		{ Pages.BattleSelect, MenuManager.MenuPage.BattleSelect },
	};

	// 旧Menuページ一覧
	private static readonly Dictionary<Pages, string> PAGE_OLD_MENU_PAGE_DICTIONARY = new Dictionary<Pages, string>()
	{
		{ Pages.BattleSetting, "BattleSetting" },
		{ Pages.Friend,        "Friend"        },
	};

	/// <summary>
	/// Acts only on the INIT status: it finds the object named "Singleton", takes the DeviceToken
	/// component from it or its children, and runs PostDeviceToken as a coroutine hosted on
	/// DownLoadManager.self.
	/// </summary>
	private static void postDeviceToken(LoadingCallbackStatus stat)
	{
		if (stat == LoadingCallbackStatus.INIT) {
			var go = GameObject.Find ("Singleton");
			var dt = go.GetComponentInChildren<DeviceToken >();
			DownLoadManager.self.StartCoroutine(dt.PostDeviceToken());
		}
	}


	/// <summary>
	/// A page missing from the level table only logs an error and loads nothing; fadeTime defaults
	/// to 0.2, and no callbacks are passed on any branch.
	/// </summary>
	public static void LoadPage(PageManager.Pages page, float fadeTime = 0.2f)
	{
		if( true == PAGE_LEVEL_NAME_DICTIONARY.ContainsKey( page ) )
		{
			string levelName = PAGE_LEVEL_NAME_DICTIONARY[ page ];

			// ページごとの処理
			if( true == PAGE_NEW_MENU_PAGE_DICTIONARY.ContainsKey( page ) )
			{
				// 新Menu上のページ
				MenuManager.MenuPage nextPage = PAGE_NEW_MENU_PAGE_DICTIONARY [page];
				// For MyPage this loads "NewMenu" with target MenuPage.MyPage.
				LoadTransition.Load ( levelName, nextPage, fadeTime, Color.black, null, null);
		
			}
			else if( true == PAGE_OLD_MENU_PAGE_DICTIONARY.ContainsKey( page ) )
			{
				// 旧Menu上のページ
				string nextPage = PAGE_OLD_MENU_PAGE_DICTIONARY [page];
				// For Friend this loads "Menu" with the sub-page name "Friend".
				LoadTransition.Load ( levelName, nextPage, fadeTime, Color.black, null, null);
			}
			else
			{
				// 通常の処理
				LoadTransition.Load ( levelName, fadeTime, Color.black, null, null);

			}
		}
		else
		{
			UnityEngine.Debug.LogError( "PageManager.LoadPage, page not exist: " + page );
		}
	}

	/// <summary>
	/// With isGotoLoading true, the Loading level decides the destination only when its callback
	/// sees DONE: "NewMenu" with MyPage reserved after a completed tutorial, otherwise "Menu" with
	/// page "Tutorial".
	/// </summary>
	public static void LoadLoadingPage(bool isGotoLoading, bool isCompleteTutorial)
	{
		if (isGotoLoading)
		{
			LoadTransition.Load ("Loading", 0.2f, Color.black, (LoadingCallbackStatus stat, ref object obj, float fade) => {
				PageManager.postDeviceToken(stat);
				if (stat == LoadingCallbackStatus.DONE)
				{
					if(isCompleteTutorial == true){
						LoadingControl.self.nextStage = "NewMenu";
						MenuManager.ReservePage = MenuManager.MenuPage.MyPage;
					}else{
						LoadingControl.self.nextStage = "Menu";
						LoadingControl.self.nextPage = "Tutorial";
					}
				}
			}, null);
		}
		else
		{
			// Unlike the Loading path, this branch calls RemoveAssetData itself, then targets the
			// same two destinations as the DONE branch above.
			DownLoadManager.self.RemoveAssetData();
			if(isCompleteTutorial == true){
				// ReservePage is set before the load starts here, whereas the Loading path sets it
				// only inside its DONE callback.
				MenuManager.ReservePage = MenuManager.MenuPage.MyPage;
				LoadTransition.Load ("NewMenu", 0.2f, Color.black, (LoadingCallbackStatus stat, ref object obj, float fade) => {
					PageManager.postDeviceToken(stat);
					},null);
			}else{
				LoadTransition.Load ("Menu", "Tutorial", 0.2f, Color.black, (LoadingCallbackStatus stat, ref object obj, float fade) => {
					PageManager.postDeviceToken(stat);
					},null);
			}
		}
	}

}
