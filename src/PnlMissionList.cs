/*
 * Shows the player's missions in a popup panel and runs the related server calls and reward
 * presentation. DispMissionList loads the prefab, Init registers the Android back-button handler
 * and locks input, then _openMsnList fetches the list, fills the four-slot msnData array, loads
 * one reward icon per entry and spawns a WgtMsnPlate per mission into the grid. The swap,
 * completion and progress flows reuse the same msnData slots and the shared jsonData field, which
 * every server reply overwrites. btnManager's used flag works as an input lock: each flow sets it
 * while busy and clears it when the panel is ready, and the click handlers return early while it
 * is set. The static self field tracks the most recently initialised panel.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

public class PnlMissionList : MonoBehaviour
{
	/// <summary>
	/// Window that is faded in and out; it needs a TweenAlpha component for SetTweenAlphaIn and
	/// SetTweenAlphaOut.
	/// </summary>
	[SerializeField]
	private GameObject	wgtWin;
	/// <summary>
	/// Parent of the mission plates; _getItem, _delAllItem and the CountUp loops call
	/// GetComponent&lt;WgtMsnPlate&gt; on every child without a null check, so only plates should
	/// be placed here.
	/// </summary>
	[SerializeField]
	private GameObject	wgtGrid;
	[SerializeField]
	private GameObject	wgtBase;
	/// <summary>
	/// Must carry a UIButton, whose onClick the result flows rebind to OnClickNext.
	/// </summary>
	[SerializeField]
	private GameObject	wgtColl;
	/// <summary>
	/// Template cloned once per mission by _addItem.
	/// </summary>
	[SerializeField]
	private WgtMsnPlate wgtPlate;
	[SerializeField]
	private UILabel		lblTitle;
	[SerializeField]
	private UISprite	sprTitle;

	private PnlMyPageControl	control;
	private MenuControl		menuControl;
	private BtnManager		btnManager;

	private AudioClip		seClip;
	private AudioClip		fanfareClip;

	/// <summary>
	/// Number of entries in the last list reply; it is passed as the max argument when a swapped
	/// plate is rebuilt.
	/// </summary>
	private int				count;
	/// <summary>
	/// Latest server reply, replaced by GetMissionList and postMissionCansel; _MsnComplet and
	/// _MsnProgress read the "success" and "update" arrays from whatever it holds when they start.
	/// </summary>
	private JsonData		jsonData;
	/// <summary>
	/// When true, GetMissionList adds first=1 to the request.
	/// </summary>
	private bool			firstMode;

	/// <summary>
	/// Coroutines cannot return values, so _loadIcon writes here and the caller reads it right
	/// after the yield.
	/// </summary>
	private Texture			iconTex;
	private Texture			loadTex;
	/// <summary>
	/// Set by OpenRewardDialog and cleared by OnClickRewardClose; _MsnComplet polls it to wait for
	/// each reward dialog.
	/// </summary>
	private bool			isOpenDialog;

	/// <summary>
	/// Set by OnClickNext; the result flows poll it before closing.
	/// </summary>
	private bool			isClicked;

	/// <summary>
	/// Mission id stored by OnClickMissionCansel and read later by _MissionCansel once the confirm
	/// dialog's OK fires.
	/// </summary>
	private int				canselId;


	/// <summary>
	/// Most recently initialised panel; IsMissionListActive reports on it and OnDestroy clears it.
	/// </summary>
	private static PnlMissionList	self = null;
	/// <summary>
	/// Must run before OpenMissionList, because it sets btnManager, which every flow uses.
	/// </summary>
	public void Init( MenuControl menuControl_ )
	{
		// Destroy here removes only the older panel's component, not its game object.
		if( self )
		{
			Destroy (self);
		}
		// 追加 戻ボタン検知
		AndroidBackButtonMgr.self.Push( this, "OnClickClose" );

		// Kept hidden until a flow has built its plates and calls SetTweenAlphaIn, which
		// reactivates it.
		wgtWin.SetActive (false);

		self = this;
		control = null;
		menuControl = menuControl_;
		btnManager = menuControl.GetBtnManager();
		
		// Input stays locked from here until _openMsnList finishes its fade-in.
		btnManager.SetUsedBtn( true );
	}

	public void OpenMissionList( bool flg )
	{
		firstMode = flg;

		StartCoroutine (_openMsnList());
	}

	/// <summary>
	/// Init resets control to null, so the panel controller must be assigned after Init; otherwise
	/// OnClickJump would always return early.
	/// </summary>
	public static void DispMissionList( PnlMyPageControl cnt, GameObject go, MenuControl menuControl_, bool flg = false )
	{
		GameObject	prefab = Resources.Load("Prefabs/SceneMenu/Mission/PnlMissionList") as GameObject;
		PnlMissionList	pnl = NGUITools.AddChild(go, prefab).GetComponent<PnlMissionList>();
		pnl.Init( menuControl_ );
		pnl.control = cnt;

		pnl.OpenMissionList (flg);
	}

	public static bool IsMissionListActive()
	{
		return (self != null)? true : false;
	}

	/// <summary>
	/// Clears the plates and the shared state when the panel object is destroyed, for example by
	/// close().
	/// </summary>
	void OnDestroy()
	{
		_delAllItem();
		msnData = null;
		self = null;

		fanfareClip = null;
	}

	//----------
	//アニメーション

	//------
	//アルファアニメーション
	/// <summary>
	/// 白表示アニメーション
	/// </summary>
	/// <param name="obj"></param>
	private void SetTweenAlphaIn(GameObject obj)
	{
		// The object is activated before the tween restarts, so a hidden window becomes visible as
		// it fades from 0 to 1.
		obj.gameObject.SetActive(true);
		TweenAlpha tw = obj.GetComponent<TweenAlpha>();
		tw.enabled = true;
		tw.from = 0.0f;
		tw.to = 1.0f;
		tw.ResetToBeginning();
	}
	
	/// <summary>
	/// 白非表示アニメーション
	/// </summary>
	/// <param name="obj"></param>
	private void SetTweenAlphaOut(GameObject obj)
	{
		// Does not deactivate the object; callers wait 0.4 seconds and then call SetActive(false)
		// themselves.
		TweenAlpha tw = obj.GetComponent<TweenAlpha>();
		tw.enabled = true;
		tw.from = 1.0f;
		tw.to = 0.0f;
		tw.ResetToBeginning();
	}
	//******
	//----------

	// ----------
	// データ作成

	private WgtMsnPlate _addItem( MissionData.MISSIONDATA _data, int idx, int max )
	{
		// The plate gets a reference back to this panel; idx must be the msnData slot, because
		// _MissionCansel reads it back through getMsnData().idx.
		WgtMsnPlate	plate = GameObject.Instantiate( wgtPlate ) as WgtMsnPlate;
		plate.pnlMissionList = this;
		plate.transform.parent = wgtGrid.transform;

		plate.Init( _data, idx, max );
		
		return plate;
	}

	private WgtMsnPlate _getItem( int id )
	{
		// Linear search that returns the first plate whose data Id matches, or null when none
		// does.
		foreach (Transform child in wgtGrid.transform)
		{
			GameObject	obj = child.gameObject;

			WgtMsnPlate	objPlate = obj.GetComponent<WgtMsnPlate>();
			MissionData.MISSIONDATA	wkData;
			wkData = objPlate.getMsnData();
			if (wkData.Id == id)
			{
				return objPlate;
			}
		}

		return null;
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so the children remain in the grid until then.
	/// </summary>
	private void _delAllItem()
	{
		foreach (Transform child in wgtGrid.transform)
		{
			GameObject	obj = child.gameObject;
			Destroy (obj);
		}
	}

	// ****************
	// メインアクション


	IEnumerator _openMsnList()
	{
		lblTitle.text = "現在のミッション一覧です。\n※達成済みのミッションは、毎日0時に更新されます。";
		sprTitle.spriteName = "mission_title_01";


		// Activates the collider widget while the list view is open.
		wgtColl.SetActive (true);

		//リストの取得
		yield return StartCoroutine(GetMissionList());

		// The loop writes msnData[i] directly, so the reply's data array must hold at most four
		// entries, the array's length.
		count = jsonData ["data"].Count;
		for(int  i = 0; i < count; i++ )
		{
			// Each numeric field goes through int.Parse on its ToString value, so a missing key or
			// a non-numeric value throws and stops the coroutine.
			msnData[i].Id = int.Parse(jsonData["data"][i]["id"].ToString());
			msnData[i].msnType = (MissionData.MISSION_TYPE)(int.Parse(jsonData ["data"][i]["category"].ToString ()));
			msnData[i].strInfo = jsonData ["data"][i]["exp_text"].ToString();
			msnData[i].count = int.Parse(jsonData ["data"][i]["count"].ToString ());
			msnData[i].target = int.Parse(jsonData ["data"][i]["target"].ToString ());
			msnData[i].rewardType = (MissionData.REWARD_TYPE)(int.Parse(jsonData ["data"][i]["item_type"].ToString ()));
			msnData[i].rewardParam = int.Parse(jsonData ["data"][i]["item_param"].ToString ());
			msnData[i].rewardParam2 = jsonData ["data"][i]["item_param2"].ToString();
			msnData[i].rewardName = jsonData ["data"][i]["item_name"].ToString();
			// Only the exact string "1" counts as cancellable.
			msnData[i].isCancel = (jsonData ["data"][i]["cancel"].ToString () == "1")? true : false;
			msnData[i].link = int.Parse(jsonData ["data"][i]["link"].ToString ());
			msnData[i].isDispCard = false;

			msnData[i].item_Id = int.Parse(jsonData ["data"][i]["item_id"].ToString ());
			msnData[i].item_Category = int.Parse(jsonData ["data"][i]["item_category"].ToString ());
			msnData[i].item_Num = int.Parse(jsonData ["data"][i]["item_num"].ToString ());
			msnData[i].item_Name = jsonData ["data"][i]["item_name"].ToString();

			// Monthly missions are shown as a promotion pack: the category becomes 5, the id 0 and
			// the name a fixed label. Unlike the other flows, this path leaves rewardParam and
			// rewardParam2 as the server sent them.
			if((msnData[i].item_Category != 5) && (IsPromoMission(msnData[i].msnType)))
			{
				msnData[i].item_Category = 5;
				msnData[i].item_Id = 0;
				msnData[i].item_Name = "プロモーションパック";
			}

			// Categories 1 and 5 are flagged to display as cards.
			if((msnData[i].item_Category == 1)||(msnData[i].item_Category == 5))
			{
				msnData[i].isDispCard = true;
			}

			// Icons load one entry at a time. For category 0, _loadIcon returns at once and leaves
			// iconTex unchanged, so the slot receives whatever texture the previous load left
			// there.
			yield return StartCoroutine(_loadIcon( msnData[i].item_Category, msnData[i].item_Id ));
			msnData[i].rewardTex = iconTex;

			msnData[i].strLimit = string.Empty;
			// The limit key is optional; when present, "まで" is appended, so a limit of X is shown
			// as "Xまで".
			if (((IDictionary)jsonData["data"][i]).Contains("limit") && jsonData["data"][i]["limit"] != null)
			{
				msnData[i].strLimit = jsonData["data"][i]["limit"].ToString () + "まで";
			}

			_addItem (msnData[i], i, count);
		}

		// The 0.5-second wait covers the fade-in before input is unlocked.
		SetTweenAlphaIn (wgtWin);
		yield return new WaitForSeconds (0.5f);

		btnManager.SetUsedBtn( false );

		yield break;
	}

	/// <summary>
	/// Four slots shared by all flows; each flow overwrites them starting at index 0.
	/// </summary>
	private MissionData.MISSIONDATA[]	msnData = new MissionData.MISSIONDATA[ 4 ];

	IEnumerator _MissionCansel()
	{
		//キャンセルしたデータ
		WgtMsnPlate	_obj = _getItem (canselId);
		// Unlocks input and stops when no plate has the stored id.
		if (_obj == null)
		{
			btnManager.SetUsedBtn( false );
			yield break;
		}
		// The position is remembered so the replacement plate can take the old plate's place.
		Vector3		_pos = _obj.transform.localPosition;
		_obj.blackOut ();

		// After this call, jsonData holds the swap reply, whose "data" is a single mission object
		// rather than an array.
		yield return StartCoroutine(postMissionCansel (canselId.ToString ()));

		//色々メモる
		MissionData.MISSIONDATA	objData;
		objData = _obj.getMsnData ();
		// The replacement mission is written into the same slot the old plate used.
		int	i = objData.idx;

		msnData[i].Id = int.Parse(jsonData["data"]["id"].ToString());
		msnData[i].msnType = (MissionData.MISSION_TYPE)(int.Parse(jsonData ["data"]["category"].ToString ()));
		msnData[i].strInfo = jsonData ["data"]["exp_text"].ToString();
		msnData[i].count = int.Parse(jsonData ["data"]["count"].ToString ());
		msnData[i].target = int.Parse(jsonData ["data"]["target"].ToString ());
		msnData[i].rewardType = (MissionData.REWARD_TYPE)(int.Parse(jsonData ["data"]["item_type"].ToString ()));
		msnData[i].rewardParam = int.Parse(jsonData ["data"]["item_param"].ToString ());
		msnData[i].rewardParam2 = jsonData ["data"]["item_param2"].ToString();
		msnData[i].rewardName = jsonData ["data"]["item_name"].ToString();
		msnData[i].isCancel = (jsonData ["data"]["cancel"].ToString () == "1")? true : false;
		msnData[i].link = 0;

		msnData[i].isDispCard = false;

		msnData[i].item_Id = int.Parse(jsonData ["data"]["item_id"].ToString ());
		msnData[i].item_Category = int.Parse(jsonData ["data"]["item_category"].ToString ());
		msnData[i].item_Num = int.Parse(jsonData ["data"]["item_num"].ToString ());
		msnData[i].item_Name = jsonData ["data"]["item_name"].ToString();

		// This path copies the original item id and name into rewardParam and rewardParam2 before
		// overwriting them, so OpenRewardDialog and GetPackDemo can still reach them.
		if((msnData[i].item_Category != 5) && (IsPromoMission(msnData[i].msnType)))
		{
			msnData[i].rewardParam = msnData[i].item_Id;
			msnData[i].rewardParam2 = msnData[i].item_Name;
			
			msnData[i].item_Category = 5;
			msnData[i].item_Id = 0;
			msnData[i].item_Name = "プロモーションパック";
		}

		yield return StartCoroutine(_loadIcon( msnData[i].item_Category, msnData[i].item_Id ));
		msnData[i].rewardTex = iconTex;

		msnData[i].strLimit = string.Empty;
		if (((IDictionary)jsonData["data"]).Contains("limit") && jsonData["data"]["limit"] != null)
		{
			msnData[i].strLimit = jsonData["data"]["limit"].ToString () + "まで";
		}

		// The new plate is appended to the grid and moved to the saved position.
		_obj = _addItem (msnData[i], i, count);
		_obj.transform.localPosition = _pos;
		
		// Every plate, including the new one, has its swap option disabled after a swap.
		foreach (Transform child in wgtGrid.transform)
		{
			GameObject	obj = child.gameObject;
			_obj = obj.GetComponent<WgtMsnPlate>();
			_obj.disableCansel();
		}

		btnManager.SetUsedBtn(false );

		yield break;
	}

	/// <summary>
	/// Expects jsonData to already hold a reply with a data.success array; the local count hides
	/// the field of the same name.
	/// </summary>
	IEnumerator _MsnComplet()
	{
		lblTitle.text = "ミッション達成！";
		sprTitle.spriteName = "mission_title_02";
		sprTitle.gameObject.SetActive (true);

		// The fanfare clip is loaded before the plates are built, so it is ready at the fade-in.
		yield return StartCoroutine(_loadSE());

		int	count;
		count = jsonData ["data"] ["success"].Count;

		for (int i = 0; i < count; i++ ) {
			msnData [i].Id = 0;
			msnData [i].msnType = (MissionData.MISSION_TYPE)(int.Parse (jsonData ["data"] ["success"] [i] ["category"].ToString ()));
			msnData [i].strInfo = jsonData ["data"] ["success"] [i] ["exp_text"].ToString ();
			// The plate receives one less than the server count; for example, a server count of 5
			// is stored as 4. CountUp is called on each plate later.
			msnData [i].count = int.Parse (jsonData ["data"] ["success"] [i] ["count"].ToString ()) - 1;	//実績では-1にしたのを渡す
			msnData [i].target = int.Parse (jsonData ["data"] ["success"] [i] ["target"].ToString ());
			msnData [i].rewardType = (MissionData.REWARD_TYPE)(int.Parse (jsonData ["data"] ["success"] [i] ["item_type"].ToString ()));
			msnData [i].rewardParam = int.Parse (jsonData ["data"] ["success"] [i] ["item_param"].ToString ());
			msnData [i].rewardParam2 = jsonData ["data"] ["success"] [i] ["item_param2"].ToString ();
			msnData [i].rewardName = jsonData ["data"] ["success"] [i] ["item_name"].ToString ();
			msnData [i].isCancel = (jsonData ["data"] ["success"] [i] ["cancel"].ToString () == "1") ? true : false;
			msnData [i].link = 0;

			msnData [i].isDispCard = false;


			msnData[i].item_Id = int.Parse(jsonData ["data"] ["success"] [i] ["item_id"].ToString ());
			msnData[i].item_Category = int.Parse(jsonData ["data"] ["success"] [i] ["item_category"].ToString ());
			msnData[i].item_Num = int.Parse(jsonData ["data"] ["success"] [i] ["item_num"].ToString ());
			msnData[i].item_Name = jsonData ["data"] ["success"] [i] ["item_name"].ToString ();

			// Same monthly-to-pack conversion as in the swap flow, preserving the original id and
			// name in rewardParam and rewardParam2.
			if((msnData[i].item_Category != 5) && (IsPromoMission(msnData[i].msnType)))
			{
				msnData[i].rewardParam = msnData[i].item_Id;
				msnData[i].rewardParam2 = msnData[i].item_Name;
				
				msnData[i].item_Category = 5;
				msnData[i].item_Id = 0;
				msnData[i].item_Name = "プロモーションパック";
			}
		
			yield return StartCoroutine (_loadIcon (msnData [i].item_Category, msnData [i].item_Id));
			msnData [i].rewardTex = iconTex;

			msnData[i].strLimit = string.Empty;

			_addItem (msnData[i], i, count);
		}

		SetTweenAlphaIn (wgtWin);
		SoundManager.Instance.PlaySE( fanfareClip, false, 1.0f, false );

		yield return new WaitForSeconds (0.5f);


		// Plates are counted up in grid order, 0.5 seconds apart, so three plates take 1.5
		// seconds.
		foreach (Transform child in wgtGrid.transform) {
			GameObject obj = child.gameObject;

			WgtMsnPlate msnPlate = obj.GetComponent<WgtMsnPlate> ();
			msnPlate.CountUp ();
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.CURSOR_MOVE, false, 1.0f, false);

			yield return new WaitForSeconds (0.5f);
		}


		// The flag is cleared before the button is bound, so an earlier click cannot skip this
		// wait.
		isClicked = false;
		EventDelegate.Set (wgtColl.GetComponent<UIButton>().onClick, new EventDelegate.Callback(OnClickNext));

		wgtColl.SetActive (true);

		// Unlocking lets OnClickNext pass its guard; OnClickNext then locks input again.
		btnManager.SetUsedBtn( false );
		while( !isClicked )
		{
			yield return null;
		}

		yield return new WaitForSeconds( 0.2f );


		//報酬パック開封 デモ
		for (int i = 0; i < count; i++ )
		{
			// For each mission, the pack animation plays only for category 5; then the reward
			// dialog opens, and the loop waits until its callback clears isOpenDialog.
			yield return StartCoroutine(GetPackDemo(msnData [i]));
			OpenRewardDialog(msnData[i]);
			while(isOpenDialog)
			{
				yield return null;
			}
		}
		//****************

		SetTweenAlphaOut (wgtWin);
		yield return new WaitForSeconds (0.4f);

		wgtWin.SetActive (false);
		wgtColl.SetActive (false);

		//データを削除
		_delAllItem ();
		
		yield break;
	}

	//************

	IEnumerator _MsnProgress()
	{
		// Reads jsonData's data.update array, which must already be present when this coroutine
		// starts.
		lblTitle.text = "ミッションが進みました！";
		sprTitle.spriteName = "mission_title_01";

		int	count;
		count = jsonData ["data"] ["update"].Count;
		
		for (int i = 0; i < count; i++) {
			msnData [i].Id = 0;
			msnData [i].msnType = (MissionData.MISSION_TYPE)(int.Parse (jsonData ["data"] ["update"] [i] ["category"].ToString ()));
			msnData [i].strInfo = jsonData ["data"] ["update"] [i] ["exp_text"].ToString ();
			msnData [i].count = int.Parse (jsonData ["data"] ["update"] [i] ["count"].ToString ()) - 1;	//実績では-1にしたのを渡す
			msnData [i].target = int.Parse (jsonData ["data"] ["update"] [i] ["target"].ToString ());
			msnData [i].rewardType = (MissionData.REWARD_TYPE)(int.Parse (jsonData ["data"] ["update"] [i] ["item_type"].ToString ()));
			msnData [i].rewardParam = int.Parse (jsonData ["data"] ["update"] [i] ["item_param"].ToString ());
			msnData [i].rewardParam2 = jsonData ["data"] ["update"] [i] ["item_param2"].ToString ();
			msnData [i].rewardName = jsonData ["data"] ["update"] [i] ["item_name"].ToString ();
			msnData [i].isCancel = (jsonData ["data"] ["update"] [i] ["cancel"].ToString () == "1") ? true : false;
			msnData [i].link = 0;

			msnData [i].isDispCard = false;

			msnData[i].item_Id = int.Parse(jsonData ["data"] ["update"] [i] ["item_id"].ToString ());
			msnData[i].item_Category = int.Parse(jsonData ["data"] ["update"] [i] ["item_category"].ToString ());
			msnData[i].item_Num = int.Parse(jsonData ["data"] ["update"] [i] ["item_num"].ToString ());
			msnData[i].item_Name = jsonData ["data"] ["update"] [i] ["item_name"].ToString ();

			if((msnData[i].item_Category != 5) && (IsPromoMission(msnData[i].msnType)))
			{
				msnData[i].rewardParam = msnData[i].item_Id;
				msnData[i].rewardParam2 = msnData[i].item_Name;
				
				msnData[i].item_Category = 5;
				msnData[i].item_Id = 0;
				msnData[i].item_Name = "プロモーションパック";
			}

			yield return StartCoroutine (_loadIcon (msnData [i].item_Category, msnData [i].item_Id));
			msnData [i].rewardTex = iconTex;

			msnData[i].strLimit = string.Empty;

			_addItem (msnData[i], i, count);
		}

		// Repositions the grid explicitly, and hides the title sprite in this view.
		wgtGrid.GetComponent<UIGrid> ().Reposition ();
		sprTitle.gameObject.SetActive (false);

		SetTweenAlphaIn (wgtWin);
		yield return new WaitForSeconds (0.5f);


		foreach (Transform child in wgtGrid.transform) {
			GameObject obj = child.gameObject;

			WgtMsnPlate msnPlate = obj.GetComponent<WgtMsnPlate> ();
			msnPlate.CountUp ();

			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.CURSOR_MOVE, false, 1.0f, false);

			yield return new WaitForSeconds (0.5f);
		}


		// Same wait-for-Next pattern as the completion flow; no reward dialogs follow.
		isClicked = false;
		EventDelegate.Set (wgtColl.GetComponent<UIButton>().onClick, new EventDelegate.Callback(OnClickNext));
		
		wgtColl.SetActive (true);

		btnManager.SetUsedBtn( false );
		while( !isClicked )
		{
			yield return null;
		}

		SetTweenAlphaOut (wgtWin);
		yield return new WaitForSeconds (0.4f);

		wgtWin.SetActive (false);
		wgtColl.SetActive (false);

		//データを削除
		_delAllItem ();

		yield break;
	}

	//ダイアログを閉じる
	IEnumerator close()
	{
		// Fades the window out, unlocks input, then destroys the whole panel object, which runs
		// OnDestroy.
		SetTweenAlphaOut (wgtWin);
		yield return new WaitForSeconds (0.4f);

		wgtWin.SetActive (false);

		
		btnManager.SetUsedBtn( false );
		
		Destroy (this.gameObject);

		yield break;
	}

	/// <summary>
	/// Category 0 means no icon. For category 1 the id is forced to 0, so every card reward shares
	/// one icon asset.
	/// </summary>
	IEnumerator _loadIcon( int cate, int id )
	{
		if( cate == 0 ) yield break;
		if( cate == 1 ) id = 0;	//カード以外はIDは使わない

		string	assetFileName = AssetNameManager.GetIconAssetName( cate, id, AssetNameManager.Size.L );
		DownLoadManager.self.SetResource( assetFileName, DownLoadManager.ASSETTYPE.ICON, DownLoadManager.SIZE.MAX, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX );

		// Starts the download of the resource registered just above and polls each frame until it
		// finishes.
		DownLoadManager.self.LoadStart();
		while( !DownLoadManager.self.GetLoadEnd() )
		{
			yield return null;
		}
		iconTex = DownLoadManager.self.GetTexture( assetFileName, DownLoadManager.ASSETTYPE.ICON, DownLoadManager.SIZE.MAX, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX );

		yield break;
	}

	IEnumerator _loadPackTex( int id, string p )
	{
		// The id is zero-padded to three digits; for example, id 7 with part "a" gives
		// "ppack_007_a".
		string assetName = "ppack_" + id.ToString("D3") + "_" + p;
		DownLoadManager.self.SetResource( assetName, DownLoadManager.ASSETTYPE.PPACK, DownLoadManager.SIZE.MAX, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX );
		
		DownLoadManager.self.LoadStart();
		while( !DownLoadManager.self.GetLoadEnd() )
		{
			yield return null;
		}
		loadTex = DownLoadManager.self.GetTexture( assetName, DownLoadManager.ASSETTYPE.PPACK, DownLoadManager.SIZE.MAX, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX );
		
		yield break;
	}

	/// <summary>
	/// The load callback stores the clip in fanfareClip, which _MsnComplet plays after the fade-in.
	/// </summary>
	IEnumerator _loadSE() {
		yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip>(
			AssetBundleNameConverter.GetAssetName(SoundConfig.SE_Dic[SoundConfig.SE_Type.FANFARE_MISSION_CLEAR], AssetBundleNameConverter.ASSETTYPE.SE),
			(AudioClip asset)=>{
				fanfareClip = asset;
			},
			true
		);
	}


	/// <summary>
	/// On success, jsonData holds the parsed reply. A connection error or any status other than
	/// "ok" sends the app to the error scene, and the coroutine ends.
	/// </summary>
	IEnumerator GetMissionList()
	{
		//念のためログインしていない状態と、WEBAPIが失敗した場合はエラーへ飛ぶ

		Connect.WaitForPost wait = new Connect.WaitForPost(ConnectConfig.ApiType.MISSION_GET_LIST, Connect.ResultType.JSON, true, false, delegate(ConnectStatus stat, ref ConnectContainer container)
		{
			switch (stat)
			{
			case ConnectStatus.INIT:
				// The first flag is added only when OpenMissionList was called with true.
				if (firstMode) container.post.Add("first", "1");
				break;
				
			case ConnectStatus.VALIDATE:
				break;
				
			case ConnectStatus.FINISH:
				string _text = container.text;
				jsonData = JsonMapper.ToObject(_text);
				break;
				
			case ConnectStatus.ERROR:
				break;
			}
		}, null, 3f);
		yield return wait;
		
		// Checked before jsonData is read, so a failed request never parses a stale or missing
		// reply.
		if( wait.con.errorType != 0 )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}
		
		string _status = jsonData["status"].ToString();
		if( _status != "ok" )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}
		yield break;
	}

	/// <summary>
	/// Same request pattern as GetMissionList, posting the mission id; on success, jsonData is
	/// replaced with the swap reply.
	/// </summary>
	IEnumerator postMissionCansel( string id )
	{
		//念のためログインしていない状態と、WEBAPIが失敗した場合はエラーへ飛ぶ
		
		Connect.WaitForPost wait = new Connect.WaitForPost(ConnectConfig.ApiType.MISSION_CANSEL, Connect.ResultType.JSON, true, false, delegate(ConnectStatus stat, ref ConnectContainer container)
		{
			switch (stat)
			{
			case ConnectStatus.INIT:
				container.post.Add("id", id);
				break;
				
			case ConnectStatus.VALIDATE:
				break;
				
			case ConnectStatus.FINISH:
				string _text = container.text;
				jsonData = JsonMapper.ToObject(_text);
				break;
				
			case ConnectStatus.ERROR:
				break;
			}
		}, null, 3f);
		yield return wait;
		
		if( wait.con.errorType != 0 )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}
		
		string _status = jsonData["status"].ToString();
		if( _status != "ok" )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}
		yield break;
	}

	/// <summary>
	/// True for the three monthly mission types only; these are the missions converted into
	/// promotion packs.
	/// </summary>
	private bool IsPromoMission(MissionData.MISSION_TYPE msnType)
	{
		return ((msnType == MissionData.MISSION_TYPE.MONTHLY_1)
			|| (msnType == MissionData.MISSION_TYPE.MONTHLY_2)
			|| (msnType == MissionData.MISSION_TYPE.MONTHLY_3));
	}

	/// <summary>
	/// Only category 5 plays the animation. The card texture is named by rewardParam, and the two
	/// pack textures by item_Id, which is 0 for converted monthly missions, giving "ppack_000_a"
	/// and "ppack_000_b".
	/// </summary>
	IEnumerator GetPackDemo( MissionData.MISSIONDATA mData )
	{
		if (mData.item_Category == 5)
		{
			string	assetNameCard = mData.rewardParam.ToString();
			DownLoadManager.self.SetResource( assetNameCard, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX );
			DownLoadManager.self.LoadStart();
			while( !DownLoadManager.self.GetLoadEnd() )
			{
				yield return null;
			}
			Texture	texCard = DownLoadManager.self.GetTexture( assetNameCard, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX );

			yield return StartCoroutine(_loadPackTex(mData.item_Id, "a" ));
			Texture	texBody = loadTex;
			
			yield return StartCoroutine(_loadPackTex(mData.item_Id, "b" ));
			Texture	texParts = loadTex;

			GameObject prefab = Resources.Load<GameObject>("Prefabs/Common/PresentDialog/PnlGetPack");
			GameObject	obj = GameObject.Instantiate(prefab) as GameObject;
			obj.transform.parent = this.gameObject.transform;
			obj.transform.transform.localPosition = Vector3.zero;
			obj.transform.transform.localScale = Vector3.one;
			PnlGetPack	pgp = obj.GetComponent<PnlGetPack>();
			pgp.Init( SoundManager.Instance, texCard, texBody, texParts );

	
			
			// The destroyed pack object compares equal to null in Unity, which ends this wait.
			while( obj != null )
			{
				yield return null;
			}
		}
		yield break;
	}

	//----------

	//-------------------
	//報酬受取ダイアログ表示
	private void OpenRewardDialog( MissionData.MISSIONDATA mData )
	{
		//ダイアログ作る
		
		
		CommonDialogData _cData = new CommonDialogData();
		// The same callback serves OK and close, so either button ends the wait in _MsnComplet.
		_cData.title = "ミッション達成！";
		_cData.text = "報酬はプレゼントボックスへ送られます";
		_cData.okCallback		= OnClickRewardClose;
		_cData.closeCallback	= OnClickRewardClose;
		
		
		PresentItemData pData = new PresentItemData();
		// Category 5 is checked before the reward type, so a pack is always shown as a card dialog
		// using rewardParam.
		if (mData.item_Category == 5)
		{
			pData.cardID = mData.rewardParam;
			pData.itemID = 0;
			pData.categoryID = mData.item_Category;
			pData.itemNum = mData.item_Num;
			// For converted missions, rewardParam2 holds the original item name copied in by the
			// conversion.
			pData.itemName = mData.rewardParam2;//アイテム名１に代入
			
			_cData.itemDataList.Add(pData);
			menuControl.GetCommonDialogManager().CreateCommonDialog(_cData, AppConfig.DIALOG_TYPE.CARD);

		}
		else if(mData.rewardType == MissionData.REWARD_TYPE.CARD)
		{
			pData.cardID = mData.item_Id;
			pData.itemID = 0;
			pData.categoryID = mData.item_Category;
			pData.itemNum = mData.item_Num;
			pData.itemName = mData.item_Name;
			
			_cData.itemDataList.Add(pData);
			menuControl.GetCommonDialogManager().CreateCommonDialog(_cData, AppConfig.DIALOG_TYPE.CARD);
		}
		else
		{
			pData.itemID = mData.item_Id;
			pData.categoryID = mData.item_Category;
			pData.itemNum = mData.item_Num;
			pData.itemName = mData.item_Name;
			
			_cData.itemDataList.Add(pData);
			menuControl.GetCommonDialogManager().CreateCommonDialog(_cData, AppConfig.DIALOG_TYPE.PRESENT);
		}

		// Set after the dialog is created; OnClickRewardClose clears it.
		isOpenDialog = true;
	}

	// ****************
	// 外部呼び出し

	public void OnClickMissionCansel( int id )
	{
		//キャンセル可能かどうか
		if (btnManager.GetUsedBtn ())
		{
			return;
		}

		//SE
		SoundManager.Instance.PlaySE( SoundConfig.SE_Type.WINDOW_CLOSE, false, 1.0f, false );

		// Input is locked before the confirm dialog opens; only the OK callback starts the swap.
		btnManager.SetUsedBtn (true);
		canselId = id;

		CommonDialogData _cData = new CommonDialogData();
		_cData.title = "ミッション交換";
		_cData.text  = "このミッションを入れ替えますか？\n入れ替えは１日１回だけ行えます。";
		_cData.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.TWO;
		_cData.okCallback = MissionCanselExec;
		menuControl.GetCommonDialogManager().CreateCommonDialog(_cData, AppConfig.DIALOG_TYPE.COMMON);
	}

	public void MissionCanselExec()
	{
		//キャンセル処理へ
		btnManager.SetUsedBtn (true);
		// Starts the swap flow that reads canselId.
		StartCoroutine("_MissionCansel");
	}

	public void OnClickRewardClose()
	{
		isOpenDialog = false;
	}

	/// <summary>
	/// 親から閉じる
	/// </summary>
	public void OnClickClose()
	{
		// While any flow holds the lock, closing is ignored.
		if (btnManager.GetUsedBtn ())
		{
			return;
		}

		// Removes this panel's back-button entry, so the back key no longer routes here once
		// closing starts.
		AndroidBackButtonMgr.self.Pop();

		//SE
		SoundManager.Instance.PlaySE( SoundConfig.SE_Type.WINDOW_CLOSE, false, 1.0f, false );

		StartCoroutine ("close");
		btnManager.SetUsedBtn (true);
	}

	/// <summary>
	/// Reached through wgtColl's button; it is ignored while input is locked.
	/// </summary>
	public void OnClickNext()
	{
		if (btnManager.GetUsedBtn ())
		{
			return;
		}

		//SE
		SoundManager.Instance.PlaySE( SoundConfig.SE_Type.OK, false, 1.0f, false );

		isClicked = true;
		btnManager.SetUsedBtn (true);
	}


	/// <summary>
	/// 飛ぶ
	/// </summary>
	public void OnClickJump( int id )
	{
		if (btnManager.GetUsedBtn ())
		{
			return;
		}

		// control is set only by DispMissionList, so a panel created any other way cannot jump.
		if (control == null) {
			return;
		}

		btnManager.SetUsedBtn( true );

		StartCoroutine(_ClickJump(id));
	}

	private IEnumerator _ClickJump( int id )
	{
		//戻る処理で戻ってくると困るので。
		AndroidBackButtonMgr.self.Pop();

		//SE
		SoundManager.Instance.PlaySE( SoundConfig.SE_Type.WINDOW_CLOSE, false, 1.0f, false );

		// Any id without a case here falls to default, which just closes the panel.
		MissionData.JUMP_PAGE_ID	jID = (MissionData.JUMP_PAGE_ID)id;
		switch( jID )
		{
		case MissionData.JUMP_PAGE_ID.non:
		case MissionData.JUMP_PAGE_ID.MyPage:
			yield return StartCoroutine(close());
			break;

		case MissionData.JUMP_PAGE_ID.BattlePVP:
			// When battle is closed, the panel only closes; otherwise the battle setting mode is
			// set and the page is opened.
			if( control.isBattleClose() )
			{
				yield return StartCoroutine(close());
			}
			else
			{
				// Mode 0 is used here for PVP and mode 1 for practice.
				UserConfig.SetBattleSettingMode( 0 );
				control.gotoPage( "BattleSetting" );
			}
			break;

		case MissionData.JUMP_PAGE_ID.BattlePractice:
			if( control.isBattleClose() )
			{
				yield return StartCoroutine(close());
			}
			else
			{
				UserConfig.SetBattleSettingMode( 1 );
				control.gotoPage( "BattleSetting" );
			}
			break;


		case MissionData.JUMP_PAGE_ID.BattleBuild:
			// Build jumps close the panel if either battle or build is closed; otherwise they go
			// to the Arena page.
			if( control.isBattleClose() || control.isBuildClose() )
			{
				yield return StartCoroutine(close());
			}
			else
			{
					//メインメニューからいけるのはフリー対戦のみ
					control.gotoPage( "Arena" );
			}
			break;

		case MissionData.JUMP_PAGE_ID.BtnRoomMatch:
			if( control.isBattleClose() )
			{
				yield return StartCoroutine(close());
			}
			else
			{
				// Both branches close the panel; only the open branch also calls
				// OnClickBattleRoomMatch_.
				yield return StartCoroutine(close());
				control.OnClickBattleRoomMatch_( );	//ルームマッチ
			}
			break;

		// Page jumps in these cases call gotoPage without closing the panel or unlocking input
		// here.
		case MissionData.JUMP_PAGE_ID.EditDeck:
		case MissionData.JUMP_PAGE_ID.CardList:
			control.gotoPage( "EditDeck" );
			break;

		case MissionData.JUMP_PAGE_ID.Shop:
			control.gotoPage( "Shop" );
			break;

		case MissionData.JUMP_PAGE_ID.Pofile:
			control.gotoPage( "Profile" );
			break;

		case MissionData.JUMP_PAGE_ID.ItemList:
			control.gotoPage( "ItemBox" );
			break;

		default:
			yield return StartCoroutine(close());
			break;
		}
	}

	public void OnClickReward( int id )
	{
		//キャンセル可能かどうか
		if (btnManager.GetUsedBtn ())
		{
			return;
		}

		// Opens the reward panel as a child of this panel's object, passing the mission id.
		PnlMsnReward.DispOpenMsnReward( base.gameObject, menuControl, id );
	}
}
