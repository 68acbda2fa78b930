/*
 * Drives the battle selection page of the menu. Its buttons either hand off to other pages through
 * scene transitions or run the room-match flow. Opening the room window registers a back-key
 * handler that closes it. Choosing create or join then posts to the server in a coroutine, where a
 * connection callback parses the reply into the shared jsonData field that the coroutine reads
 * after the post completes. On success the room number, name and parent or child role are stored
 * in UserConfig before the RoomMatch scene loads. A connection error or a non-ok status sends the
 * app to the error scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;


public class BattleSelectController : MonoBehaviour
{
	/// <summary>
	/// Holds the last parsed server reply. The FINISH case of whichever post callback ran writes
	/// it, and a coroutine reads it only after its yield on the post returns; both room coroutines
	/// share it.
	/// </summary>
	private JsonData jsonData;

	[SerializeField]
	private TweenScale tweenRoomMatchWindow;
	
	/// <summary>
	/// Runs every time MenuManager.LoadPage reactivates this cached page, not just the first time,
	/// so the header return button and its callback are set again on each visit.
	/// </summary>
	private void OnEnable () {
		MenuManager.Instance.SetCommonMenuReturnButtonSprite("pagetitle_battle",OnClickReturn);
	}


	// Use this for initialization
	void Start () {
		// Marks the header as on the battle tab so CheckNowPage ignores a repeat tap on that tab.
		// Passing null below makes MenuManager use the current data from UserDataManager.
		MenuManager.Instance.SetCommonMenuPage(CommonMenuController.Page.BATTLE);
		MenuManager.Instance.SetCommonMenuUserData(null);
	}
	

	public void OnClickPvpButton () {
		UserConfig.SetBattleSettingMode(0);
		LoadOldPage ("BattleSetting");
	}
	
	public void OnClickBuildButton () {
		LoadOldPage ("Arena");
	}

	public void OnClickReturn () {
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false, 1f, false);
		MenuManager.Instance.LoadPage (MenuManager.MenuPage.MyPage);
	}

	public void OnClickRoomButton(){
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false, 1f, false);
		// Push returns the back-key entry for OnClickCloseDialog. Its first parameter is set to
		// the window object so the back key closes this same window; OnClickRoomMatch or
		// OnClickCloseDialog pops it again.
		EventDelegate	self	=	AndroidBackButtonMgr.self.Push(this,"OnClickCloseDialog");
		self.parameters[0].value = tweenRoomMatchWindow.gameObject;
		tweenRoomMatchWindow.gameObject.SetActive(true);
		tweenRoomMatchWindow.enabled = true;
		// Enabling and resetting the scale tween replays the open animation from its start on each
		// open.
		tweenRoomMatchWindow.ResetToBeginning();
	}
	private void LoadOldPage(string pageName){
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false, 1f, false);
        LoadTransition.Load(
            "Menu",
            pageName,
            0.2f,
            UnityEngine.Color.black
        );
	}

	public void OnClickRoomMatch(GameObject btn_obj){
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false, 1f, false);
		// Chooses by the clicked object's name: only BtnRoomCrate creates a room, and every other
		// button opens the number input dialog.
		if(btn_obj.name == "BtnRoomCrate"){
			// Removes the room window's back-key entry, pushed in OnClickRoomButton, before
			// starting room creation.
			AndroidBackButtonMgr.self.Pop();
			StartCoroutine(LoadCreateRoom());
		}else{
			GameObject	obj	=	Instantiate(Resources.Load("Prefabs/SceneMenu/MyPage/PnlRoomMatchInputDialog"))as GameObject;
			// Setting parent keeps world position, so local position and scale are reset to put
			// the dialog at this page's origin at normal size. The dialog later hands the entered
			// number to JoinRoomMatch.
			obj.transform.parent			=	this.gameObject.transform;
			obj.transform.localPosition		=	Vector3.zero;
			obj.transform.localScale		=	Vector3.one;
			PnlRoomMatchInput pnl			=	obj.GetComponent<PnlRoomMatchInput>();
			pnl.Init(JoinRoomMatch);
		}
	}

	public void OnClickCloseDialog(GameObject obj){
		AndroidBackButtonMgr.self.Pop();
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.WINDOW_CLOSE, false, 1f, false);
		obj.SetActive(false);
	}

	public void JoinRoomMatch(string room_no){
		StartCoroutine(LoadJoinRoom(room_no));
	}

	private IEnumerator LoadJoinRoom(string room_no){
		if(PnlLoadingShort.self){
			PnlLoadingShort.self.LoadStart();
		}
		Connect.WaitForPost post = null;
		post = new Connect.WaitForPost (
			ConnectConfig.ApiType.ROOM_MATCH_JOIN,
			Connect.ResultType.JSON,
			true,
			false,
			(ConnectStatus stat, ref ConnectContainer container) => {
				switch (stat) {
					case ConnectStatus.INIT:
						// INIT adds the room number as the post field no; FINISH parses the reply
						// into jsonData.
						container.post.Add("no",room_no);
						break;
					case ConnectStatus.VALIDATE:
						break;
					case ConnectStatus.FINISH:
						string ret = container.text;
						jsonData = JsonMapper.ToObject(ret);
						break;
					case ConnectStatus.ERROR:
						break;
				}
			}
			,
			null, 
			3
		);
		yield return post;

		// Checked before any reply field is read, since after a connection error jsonData may not
		// hold this reply.
		if ( post.con.errorType != Connect.ErrorType.NONE ) {
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}
		var response_code = int.Parse(jsonData["response_code"].ToString());
		// Only 720 and 721 get a dialog. Each one ends the loading panel, waits one second, shows
		// a one-button common dialog and stops. Any other code that is not 1 falls through to the
		// status check.
		if ( response_code != 1 ) {
			//エラー処理
			if( response_code == 720){
				PnlLoadingShort.self.LoadEnd();
				yield return new WaitForSeconds(1f);
				CommonDialogData dialogData = new CommonDialogData();
				dialogData.text = "ルームが見つかりませんでした。";
				dialogData.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
				MenuManager.Instance.CommonDialogManager.CreateCommonDialog(dialogData, AppConfig.DIALOG_TYPE.COMMON);
				dialogData = null;
				yield break;

			}else if(response_code == 721){
				PnlLoadingShort.self.LoadEnd();
				yield return new WaitForSeconds(1f);
				CommonDialogData dialogData = new CommonDialogData();
				dialogData.text = "ルームが満員で入れませんでした。";
				dialogData.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
				MenuManager.Instance.CommonDialogManager.CreateCommonDialog(dialogData, AppConfig.DIALOG_TYPE.COMMON);
				dialogData = null;
				yield break;

			}
		}
		var status = jsonData["status"].ToString();
		if ( status != "ok" ) {
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}
		var room_name = jsonData["data"]["room_name"].ToString();
		UserConfig.SetRoomMatchType(0);
		UserConfig.SetRoomMatchNo(room_no); //遷移前にIDをセットしておく
		UserConfig.SetRoomMatchName(room_name);
		// Marks this client as the joining child, where LoadCreateRoom sets the parent role.
		// MenuManager.DisconnectPhoton clears all these values when the menu scene starts again.
		UserConfig.SetRoomMatchParentType(AppConfig.ROOM_MATCH_CHILD);
		LoadTransition.Load(
			"RoomMatch",
			0.2f,
			Color.black
		);
		if(PnlLoadingShort.self){
			PnlLoadingShort.self.LoadEnd();
		}
	}
	private IEnumerator LoadCreateRoom(){
		PnlLoadingShort.self.LoadStart();
		Connect.WaitForPost post = null;
		post = new Connect.WaitForPost (
			ConnectConfig.ApiType.ROOM_MATCH_CREATE,
			Connect.ResultType.JSON,
			true,
			false,
			CB_MYPAGE_MANAGE
			,
			null, 
			3
		);
		yield return post;

		if ( post.con.errorType != Connect.ErrorType.NONE ) {
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}
		var status = jsonData["status"].ToString();
		if ( status != "ok" ) {
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}
		var room_no = jsonData["data"]["room_no"].ToString();
		var room_name = jsonData["data"]["room_name"].ToString();
		UserConfig.SetRoomMatchNo(room_no);
		UserConfig.SetRoomMatchName(room_name);
		UserConfig.SetRoomMatchParentType(AppConfig.ROOM_MATCH_PARENT);
		LoadTransition.Load(
			"RoomMatch",
			0.2f,
			Color.black
		);
		
		
		PnlLoadingShort.self.LoadEnd();
		yield break;
	}

	/// <summary>
	/// Connection callback for room creation. Like the lambda in LoadJoinRoom it acts only on
	/// FINISH, storing the parsed reply in jsonData, and it adds no post fields.
	/// </summary>
	private void CB_MYPAGE_MANAGE	( ConnectStatus stat, ref ConnectContainer container ) {
		switch (stat) {
			case ConnectStatus.INIT:
				break;
			case ConnectStatus.VALIDATE:
				break;
			case ConnectStatus.FINISH:
				string ret = container.text;
				jsonData = JsonMapper.ToObject(ret);
				break;
			case ConnectStatus.ERROR:
				break;
		}
	}
}
