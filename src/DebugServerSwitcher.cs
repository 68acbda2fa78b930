/*
 * Debug-build panel that shows the current server base URL and game type, with buttons to open a
 * debug web view, load the battle or room scene, and cycle the game id through normal, debug and
 * tutorial types. Start finds MainWebView under the Singleton object and waits for it to
 * initialise before hiding it, so OnClickDebug needs Start to have finished. Update relabels every
 * frame from TCGCommon.connectData, which OnClickRoomDebug changes, so the label follows each
 * click on the next frame.
 */
using UnityEngine;
using System.Collections;

public class DebugServerSwitcher : MonoBehaviour {

	private MainWebView mainWebView;

	/// <summary>
	/// Starts from the serialized value; only OnClickDebug changes it, and only to true.
	/// </summary>
	[SerializeField] private bool isVisible = false;					///< WEBVIEWが表示されているか
	[SerializeField] private UILabel label;
	[SerializeField] private UILabel debugroomLbl;
	/// <summary>
	/// Serialized, so the inspector value overrides this default; DebugCallback loads it on
	/// BUILD_URL.
	/// </summary>
	[SerializeField] private string debugURL = "http://dev-server.example/debug.php";

	public DebugServerSwitcher() {
	}
#region 初期化処理

	private void Awake() {
		// In release builds the object is deactivated here, so Start and Update never run, but the
		// label is still set on the next line.
		gameObject.SetActive(Debug.isDebugBuild);
		label.text = UserConfig.html_base;
	}

	/// <summary>
	/// Polls once per frame until MainWebView reports IsInit, then hides it unless isVisible was
	/// set in the inspector.
	/// </summary>
	private IEnumerator Start() {
		// MainWebViewを探してくる
		mainWebView = GameObject.Find("Singleton").GetComponentInChildren<MainWebView>();

		//WebView初期化待ち
		while( !mainWebView.IsInit ) {
			yield return null;
		}

		// WebViewを非表示にする
		if (!isVisible) {
			mainWebView.SetVisible(false, null);
		}
	}
#endregion
#region 更新処理

	private void Update(){
		

		if(debugroomLbl != null) {
			// Game types without a case leave the label unchanged.
			switch(TCGCommon.connectData.GetGame_Id(false)) {
			case TCGCommon.GAMETYPE.PRACTICE:
			case TCGCommon.GAMETYPE.CASUAL:
			case TCGCommon.GAMETYPE.RANK:
			case TCGCommon.GAMETYPE.ARENA:
			case TCGCommon.GAMETYPE.ROOM_MATCHING:
			// MAX is grouped with the normal types, so it also shows DEBUGTYPE::0.
			case TCGCommon.GAMETYPE.MAX:
				debugroomLbl.text = "DEBUGTYPE::0";
				break;
			case TCGCommon.GAMETYPE.DEBUG_QUARATOR_PRACTICE:
			case TCGCommon.GAMETYPE.DEBUG_QUARATOR_CASUAL:
			case TCGCommon.GAMETYPE.DEBUG_QUARATOR_RANK:
			case TCGCommon.GAMETYPE.DEBUG_QUARATOR_ARENA:
				debugroomLbl.text = "DEBUGTYPE::1000";
				break;
			case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_RPACTICE:
			case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_CASUAL:
			case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_RANK:
			case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_ARENA:
				debugroomLbl.text = "DEBUGTYPE::10001";
				break;
			case TCGCommon.GAMETYPE.TUTORIAL_01:
				debugroomLbl.text =  "TUTORIAL_01";
				break;
			case TCGCommon.GAMETYPE.TUTORIAL_02:
				debugroomLbl.text =  "TUTORIAL_02";
				break;
			}
		}
	}

	public void OnClickDebug() {
		// Each handler rechecks the debug flag, so calls from other code in a release build do
		// nothing.
		if (Debug.isDebugBuild) {
			mainWebView.Open(
					WebViewConfig.URLID.DEBUG,
					DebugCallback,
					null
					);
			mainWebView.SetVisible(true, null);
			isVisible = true;
		}
	}

	public void OnClickEffectDebug(){
		if (Debug.isDebugBuild) {
			LoadTransition.Load(LevelNames.BattleMain, 0.2f);
		}
	}

	/// <summary>
	/// Each click moves one step: a normal type goes to DEBUG_QUARATOR_PRACTICE, any quarator type
	/// to DEBUG_GAMEROOM_RPACTICE, any gameroom type to TUTORIAL_01, then TUTORIAL_02, then back to
	/// PRACTICE; ROOM_MATCHING and MAX have no case and stay as they are.
	/// </summary>
	public void OnClickRoomDebug() {
		if (Debug.isDebugBuild) {
			switch(TCGCommon.connectData.GetGame_Id(false)) {
			case TCGCommon.GAMETYPE.PRACTICE:
			case TCGCommon.GAMETYPE.CASUAL:
			case TCGCommon.GAMETYPE.RANK:
			case TCGCommon.GAMETYPE.ARENA:
				TCGCommon.connectData.SetGameID(TCGCommon.GAMETYPE.DEBUG_QUARATOR_PRACTICE, true);
				break;

			case TCGCommon.GAMETYPE.DEBUG_QUARATOR_PRACTICE:
			case TCGCommon.GAMETYPE.DEBUG_QUARATOR_CASUAL:
			case TCGCommon.GAMETYPE.DEBUG_QUARATOR_RANK:
			case TCGCommon.GAMETYPE.DEBUG_QUARATOR_ARENA:
				TCGCommon.connectData.SetGameID(TCGCommon.GAMETYPE.DEBUG_GAMEROOM_RPACTICE, true);
				break;

			case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_RPACTICE:
			case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_CASUAL:
			case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_RANK:
			case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_ARENA:
				TCGCommon.connectData.SetGameID(TCGCommon.GAMETYPE.TUTORIAL_01, false);
				break;

			case TCGCommon.GAMETYPE.TUTORIAL_01:
				TCGCommon.connectData.SetGameID(TCGCommon.GAMETYPE.TUTORIAL_02, false);
				break;

			case TCGCommon.GAMETYPE.TUTORIAL_02:
				TCGCommon.connectData.SetGameID(TCGCommon.GAMETYPE.PRACTICE, false);
				// PRACTICE is set twice, once with false and once with true as the second
				// argument.
				TCGCommon.connectData.SetGameID(TCGCommon.GAMETYPE.PRACTICE, true);
				break;

			}
		}
	}

	public void OnClickRoomGo(){
		if (Debug.isDebugBuild) {
			LoadTransition.Load("Room", 0.2f);
		}
	}

	/// <summary>
	/// DEBUG用WEBVIEWのコールバック
	/// </summary>
	/// <param name="webview">Web view.</param>
	/// <param name="status">Status.</param>
	/// <param name="obj">Object.</param>
	private WEBVIEW_CB_RESULT DebugCallback(BaseWebView webview, WEBVIEW_CB status, object obj) {
		switch (status) {
			case WEBVIEW_CB.BUILD_URL:	// WebView生成
				// URL生成
				webview.htmlUrl = UserConfig.ReplaceUrl(debugURL);
				// ReplaceUrl returns its input unchanged, so htmlUrl becomes debugURL exactly as
				// set in the inspector.
				break;
			case WEBVIEW_CB.CLOSED:		// WebView非表示化
				break;
			case WEBVIEW_CB.JS_CMD:		// WebView JS連携
				JS_CMD jsCmd = webview.jsonCmd;	// JS制御コマンドを取得
				break;
		}
		// Every status, including CLOSED, returns CONTINUE, and CLOSED does not reset isVisible.
		return WEBVIEW_CB_RESULT.CONTINUE;
	}

	public bool GetVisible() {
		return isVisible;
	}
#endregion
}
