/*
 * Debug panel on the my page screen whose buttons each send one debug request to the server.
 * Handlers read an amount from the clicked object's name suffix, store it in debugItemNum, and
 * start a coroutine that posts through Connect.WaitForPost with a callback chosen by API type. The
 * callback adds post fields on INIT and parses the reply into jsonData on FINISH. The coroutine
 * then checks for status "ok" before hiding the loading indicator and, for item grants, reloads
 * the user data into the common menu.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// マイページ内のDEBUGツール
/// </summary>
public class PnlMyPageDebugDialog : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the most recently awoken instance, so other code can reach the dialog
	/// without holding a reference.
	/// </summary>
	public static PnlMyPageDebugDialog self;

	/* ダイアログを開閉 */
	[SerializeField]
	private TweenScale tweenWindow;
	[SerializeField]
	private UIScrollView scrollView;

	private JsonData jsonData = null;
	private int debugItemNum;

	private void Awake()
	{
		self = this;
	}

	// Use this for initialization
	void Start ()
	{
	}
		
	/// <summary>
	/// 画面を開く
	/// </summary>
	public void OpenDebugDialog()
	{
		tweenWindow.gameObject.SetActive(true);
		tweenWindow.enabled = true;
		// Rewinds the scale tween so each opening plays from the start, and the scroll view is
		// returned to its top as well.
		tweenWindow.ResetToBeginning();
		scrollView.ResetPosition();
	}

	/// <summary>
	/// 画面を閉じる
	/// </summary>
	public void OnClickCloseDebugDialog()
	{
		tweenWindow.gameObject.SetActive(false);
	}

	/// <summary>
	/// ニューロ付与
	/// </summary>
	public void OnClickNeuroGet(GameObject btnObj)
	{
		// The button name sets the amount: BtnNeuro_1000 leaves "1000" and grants 1000, and any
		// suffix other than the listed ones sends 0.
		string btnNum = btnObj.name.Replace("BtnNeuro_", string.Empty);
		switch(btnNum)
		{
		case "1000":
			DebugGetItem(ConnectConfig.ApiType.DEBUG_ADD_NEURO, 1000);
			break;
		case "100000":
			DebugGetItem(ConnectConfig.ApiType.DEBUG_ADD_NEURO, 100000);
			break;
		default:
			DebugGetItem(ConnectConfig.ApiType.DEBUG_ADD_NEURO, 0);
			break;
		}
	}

	/// <summary>
	/// ビット付与
	/// </summary>
	public void OnClickBitGet(GameObject btnObj)
	{
		string btnNum = btnObj.name.Replace("BtnBit_", string.Empty);
		switch(btnNum)
		{
		case "1000":
			DebugGetItem(ConnectConfig.ApiType.DEBUG_CREATE_DUST, 1000);
			break;
		case "100000":
			DebugGetItem(ConnectConfig.ApiType.DEBUG_CREATE_DUST, 100000);
			break;
		default:
			DebugGetItem(ConnectConfig.ApiType.DEBUG_CREATE_DUST, 0);
			break;
		}
	}

	/// <summary>
	/// BPポイント
	/// </summary>
	public void OnClickBattlePointGet(GameObject btnObj)
	{
		string btnNum = btnObj.name.Replace("BtnBp_", string.Empty);
		switch(btnNum)
		{
		case "100":
			DebugGetItem(ConnectConfig.ApiType.DEBUG_ADD_BP_POINT, 100);
			break;
		default:
			DebugGetItem(ConnectConfig.ApiType.DEBUG_ADD_BP_POINT, 0);
			break;
		}
	}

	/// <summary>
	/// 国レベル
	/// </summary>
	public void OnClickCountryLevel(GameObject btnObj)
	{
		// A suffix of Max calls the level-max API with amount 1, and every other suffix calls the
		// reset API with 0.
		string btnNum = btnObj.name.Replace("BtnCountry_", string.Empty);
		switch(btnNum)
		{
		case "Max":
			DebugGetItem(ConnectConfig.ApiType.DEBUG_COUNTRY_LEVEL_MAX, 1);
			break;
		default:
			DebugGetItem(ConnectConfig.ApiType.DEBUG_COUNTRY_LEVEL_RESET, 0);
			break;
		}
	}

	/// <summary>
	/// チケット付与
	/// </summary>
	public void OnClickTicketGet(GameObject btnObj)
	{
		string btnNum = btnObj.name.Replace("BtnTicket_", string.Empty);
		switch(btnNum)
		{
		case "1":
			DebugGetItem(ConnectConfig.ApiType.DEBUG_ADD_TICKET, 1);
			break;
		default:
			DebugGetItem(ConnectConfig.ApiType.DEBUG_ADD_TICKET, 0);
			break;
		}
	}

	/// <summary>
	/// ギフトアイテム付与
	/// </summary>
	public void OnClickGiftItemGet(GameObject btnObj)
	{
		// Only a button whose name contains Ticket sends a request; the pattern has no special
		// characters, so this is a plain substring test, and other names do nothing.
		if (System.Text.RegularExpressions.Regex.IsMatch(btnObj.name, "Ticket"))
		{
			DebugGetItem(ConnectConfig.ApiType.SET_PRESENT, 1);
		}
	}

	/// <summary>
	/// ログイン日をリセット
	/// </summary>
	public void OnClickDeleteLoginDate()
	{
		DebugCall(ConnectConfig.ApiType.DEBUG_DELETE_LOGIN_DATE);
	}

	/// <summary>
	/// ログイン日を前に戻す
	/// </summary>
	public void OnClickUpdateLoginDateToPrevious()
	{
		DebugCall(ConnectConfig.ApiType.DEBUG_UPDATE_LOGIN_DATE_TO_PREVIOUS);
	}

	/// <summary>
	/// ミッションを初期化
	/// </summary>
	public void OnClickResetMissions()
	{
		DebugCall(ConnectConfig.ApiType.DEBUG_RESET_MISSIONS);
	}

	public void DebugGetItem(ConnectConfig.ApiType connect_item_type, int num)
	{
		// Stored in a field instead of being passed along, because the connect callbacks read it
		// later when they build the post fields on INIT.
		debugItemNum = num;
		StartCoroutine(loadDebugItemGet(connect_item_type));
	}
	
	private IEnumerator loadDebugItemGet(ConnectConfig.ApiType connect_item_type)
	{
		PnlLoadingShort.self.LoadStart();

		Connect.WaitForPost post = null;
		// Gift and country-level requests need different post fields or none, so the callback is
		// picked by type; every other type sends the amount as n.
		if (connect_item_type == ConnectConfig.ApiType.SET_PRESENT)
		{
			post = new Connect.WaitForPost(connect_item_type, Connect.ResultType.JSON, true, false, new ConnctCallback(DEBUG_GET_PRESENT));
		}
		else if (connect_item_type == ConnectConfig.ApiType.DEBUG_COUNTRY_LEVEL_MAX)
		{
			post = new Connect.WaitForPost(connect_item_type, Connect.ResultType.JSON, true, false, new ConnctCallback(GET_PLAYER_DATA));
		}
		else if (connect_item_type == ConnectConfig.ApiType.DEBUG_COUNTRY_LEVEL_RESET)
		{
			post = new Connect.WaitForPost(connect_item_type, Connect.ResultType.JSON, true, false, new ConnctCallback(GET_PLAYER_DATA));
		}
		else
		{
			post = new Connect.WaitForPost(connect_item_type, Connect.ResultType.JSON, true, false, new ConnctCallback(DEBUG_GET_ITEM));
		}

		yield return post;
		
		// A nonzero connection error type ends the coroutine here; otherwise jsonData holds the
		// reply that the callback parsed at FINISH.
		if(post.con.errorType != 0){ yield break; }
		string status = jsonData["status"].ToString();
		if(status != "ok"){ ErrorSceneManager.GotoErrorScene(null); yield break; }
		
		PnlLoadingShort.self.LoadEnd();
		
		// After a successful grant, the user data is reloaded and pushed into the common menu when
		// one exists, so the menu reflects the new values.
		CommonMenuController controller = CommonMenuController.FindCommonMenuController();
		if (controller != null)
		{
			UserDataManager.Instance.LoadUserData(delegate(UserData userData) {
				controller.SetUserData(userData);
			});
		}
	}

	public void DebugCall(ConnectConfig.ApiType connect_item_type)
	{
		StartCoroutine(loadDebugCall(connect_item_type));
	}

	private IEnumerator loadDebugCall(ConnectConfig.ApiType connect_item_type)
	{
		PnlLoadingShort.self.LoadStart();
		
		Connect.WaitForPost post = null;
		// These calls send no post fields, so they reuse GET_PLAYER_DATA, which only parses the
		// reply.
		post = new Connect.WaitForPost(connect_item_type, Connect.ResultType.JSON, true, false, new ConnctCallback(GET_PLAYER_DATA));
		
		yield return post;
		
		if(post.con.errorType != 0){ yield break; }
		string status = jsonData["status"].ToString();
		if(status != "ok"){ ErrorSceneManager.GotoErrorScene(null); yield break; }
		
		PnlLoadingShort.self.LoadEnd();
	}

	private void DEBUG_GET_ITEM(ConnectStatus stat, ref ConnectContainer container)
	{
		switch (stat)
		{
		case ConnectStatus.INIT:
			// Sends the amount stored by DebugGetItem under the key n.
			container.post.Add("n",debugItemNum.ToString());
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string text = container.text;
			jsonData = JsonMapper.ToObject(text);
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
			// Every present field is fixed except num, which comes from debugItemNum; the ticket
			// button sets that to 1.
			container.post.Add("id", "1");
			container.post.Add("category", "3");
			container.post.Add("num", debugItemNum.ToString());
			container.post.Add("title", "test name");
			container.post.Add("message", "test message");
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string text = container.text;
			jsonData = JsonMapper.ToObject(text);
			break;
		case ConnectStatus.ERROR:
			break;
		}
	}

	private void GET_PLAYER_DATA(ConnectStatus stat, ref ConnectContainer container)
	{
		// Only FINISH is handled, so no fields are added on INIT.
		switch (stat)
		{
		case ConnectStatus.FINISH:
			string text = container.text;
			jsonData = JsonMapper.ToObject(text);
			break;
		}
	}
}
