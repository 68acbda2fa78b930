/*
 * Shows a reward dialog for presents, degrees or cards. Init fills the title and text, locks the
 * shared BtnManager, and starts one loader coroutine chosen by dialog type. Each loader shows the
 * short loading panel, fetches textures one at a time through DownLoadManager, and builds the
 * matching widget prefab. Half a second later it starts the window scale tween. Buttons stay
 * locked until OnFinshedTweenDialog or OnFinishedTweenTurnLogo clears the flag. OnClickOk or
 * OnClickClose then runs the stored callback once, pops the back-button entry and destroys the
 * dialog.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ミッション報酬ダイアログ.
/// </summary>
public class PnlMissionRewardDialog : MonoBehaviour {

	//ウィジェット取得==============
	[SerializeField]
	private UILabel lblTitle;
	[SerializeField]
	private UILabel lblText;

	[SerializeField]
	private TweenScale tweenWindowBg;

    [SerializeField]
    private UISprite sprTitleBg;

    [SerializeField]
	private UISprite sprWindowBg;

	[SerializeField]
	private UISprite sprLogo;

	[SerializeField]
	private GameObject btnOk;

	[SerializeField]
	private GameObject btnNotOk;

	[SerializeField]
    private UISprite btnClose;

	[SerializeField]
	private UIScrollView scrollView;

	[SerializeField]
	private UIGrid gridItem;

	[SerializeField]
	private GameObject scrollBar;
	[SerializeField]
	private GameObject bottonBtnBg;

	//=============================

	private CommonDialogData commonDialogData;

	private BtnManager btnManager;

	private AudioClip seClip;

	private int itemNum = 0;

	/// <summary>
	/// Init メッセージウィンドウ初期化関数
	/// </summary>
	/// <param name="type">表示するダイアログの種類の指定</param>
	public void Init( AppConfig.DIALOG_TYPE type,
		CommonDialogData data,
		BtnManager btn_manager,SoundManager sound_manager){

		// Registers this dialog on the back-button stack so the Android back key calls
		// OnClickClose; OnClickOk and OnClickClose pop it before destroying the dialog.
		AndroidBackButtonMgr.self.Push( this, "OnClickClose" );

		btnManager = btn_manager;
		// Locks every button handled by btnManager while the window opens; the lock is released
		// later in OnFinshedTweenDialog or OnFinishedTweenTurnLogo.
		btnManager.SetUsedBtn( true );

		SoundManager.Instance.PlaySE( SoundConfig.SE_Type.WINDOW_OPEN,false,1f,false );

		commonDialogData = new CommonDialogData ();
		commonDialogData = data;


		lblTitle.text = data.title;

		// An empty title falls back to the fixed reward-obtained caption.
		if(lblTitle.text.Length == 0){
			lblTitle.text = "報酬獲得";
		}

		lblText.text = data.text;

		// Kept for LoadItemData, which resets the scroll position only when there are two or more
		// items.
		itemNum = data.itemDataList.Count;

		// The scroll bar appears only for three or more items, while LoadItemData already resets
		// the scroll view at two, so two items reset the view without showing a bar.
		if(2 < data.itemDataList.Count ){
			scrollBar.SetActive( true );
		}
		else{
			scrollBar.SetActive( false );
		}

		// PRESENT and SP_LOGIN share the item loader; for any other dialog type no loader starts,
		// so the window tween is never started here.
		switch( type ){
		case AppConfig.DIALOG_TYPE.PRESENT:
			StartCoroutine( "LoadItemData" );
			break;
		case AppConfig.DIALOG_TYPE.DEGREE:
			StartCoroutine( "LoadDegreeData" );
			break;
		case AppConfig.DIALOG_TYPE.CARD:
			StartCoroutine( "LoadCardData" );
			break;
		case AppConfig.DIALOG_TYPE.SP_LOGIN:
			StartCoroutine( "LoadItemData" );
			break;
		}
	}

	/// <summary>
	/// Loads the item.
	/// </summary>
	/// <returns>The item.</returns>
	private IEnumerator LoadItemData(){
		// Each item gets its medium icon name built from category and item ID, is downloaded, gets
		// the texture stored on it, and is added to the grid as a WgtPresentItem. An empty list
		// skips the loop but still opens the window.
		PnlLoadingShort.self.LoadStart();

		int itemCnt = 0;

		while( itemCnt < commonDialogData.itemDataList.Count ){


			PresentItemData presentItemData = commonDialogData.itemDataList[ itemCnt ];


			string assetName = AssetNameManager.GetIconAssetName(
				presentItemData.categoryID ,
				presentItemData.itemID ,
				AssetNameManager.Size.M
			);

			DownLoadManager.self.SetResource( assetName ,
				DownLoadManager.ASSETTYPE.ICON , DownLoadManager.SIZE.MAX , DownLoadManager.PLACE.MAX , DownLoadManager.VOICE.MAX );
			DownLoadManager.self.LoadStart();

			// Polls once per frame until the queued download reports finished; the texture is read
			// only after this, and the next item is not queued until then.
			while( DownLoadManager.self.GetLoadEnd() == false ){
				yield return null;
			}

			Texture texIcon = DownLoadManager.self.GetTexture(
				assetName , DownLoadManager.ASSETTYPE.ICON , DownLoadManager.SIZE.MAX , DownLoadManager.PLACE.MAX , DownLoadManager.VOICE.MAX );
			commonDialogData.itemDataList[ itemCnt ].texIcon = texIcon;
			texIcon = null;


			// The prefab is parented to the grid and then reset to local origin and unit scale so
			// the grid alone decides its position.
			GameObject obj =  GameObject.Instantiate(
				Resources.Load<GameObject>( "Prefabs/Common/PresentDialog/WgtPresentItem" )
			) as GameObject;
			gridItem.AddChild( obj.transform );
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<WgtPresentItem> ().Init( commonDialogData.itemDataList[ itemCnt ] );
			obj = null;

			itemCnt ++;
		}

		PnlLoadingShort.self.LoadEnd() ;

		// Half-second pause after the loading panel closes, then the window scale tween is
		// restarted from its beginning.
		yield return new WaitForSeconds (0.5f);

		tweenWindowBg.gameObject.SetActive( true );
		tweenWindowBg.enabled = true;
		tweenWindowBg.ResetToBeginning();

		// Waits one frame after the window opens before scrollView.ResetPosition moves the list
		// back to its start.
		yield return null;

		if( 2 <= itemNum ){
			scrollView.ResetPosition();
		}
	}


	/// <summary>
	/// Loads the degree data.
	/// </summary>
	/// <returns>The degree data.</returns>
	private IEnumerator LoadDegreeData(){
		PnlLoadingShort.self.LoadStart();

		// The degree ID is zero-padded to three digits for the asset name, e.g. 7 becomes "007"
		// and 123 stays "123".
		string assetName = commonDialogData.degreeID.ToString("D3");

		DownLoadManager.self.SetResource( assetName ,
			DownLoadManager.ASSETTYPE.DEGREE ,
			DownLoadManager.SIZE.MAX , DownLoadManager.PLACE.MAX , DownLoadManager.VOICE.MAX );
		DownLoadManager.self.LoadStart();

		while( DownLoadManager.self.GetLoadEnd() == false ){
			yield return null;
		}

		Texture assetTex = DownLoadManager.self.GetTexture(
			assetName , DownLoadManager.ASSETTYPE.DEGREE , DownLoadManager.SIZE.MAX , DownLoadManager.PLACE.MAX , DownLoadManager.VOICE.MAX );

		// If no texture came back, no degree widget is added, but the window still opens.
		if( assetTex != null ){
			GameObject obj =  GameObject.Instantiate(
				Resources.Load<GameObject>( "Prefabs/Common/PresentDialog/WgtGetDegree"  )
			) as GameObject;
			// Parented under the window background rather than the grid, centred at unit scale.
			obj.transform.parent = sprWindowBg.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<WgtGetDegree>().Init(assetTex, commonDialogData.degreeGetText);
		}

		PnlLoadingShort.self.LoadEnd() ;

		yield return new WaitForSeconds (0.5f);

		tweenWindowBg.gameObject.SetActive( true );
		tweenWindowBg.enabled = true;
		tweenWindowBg.ResetToBeginning();

		yield return null;
	}

	/// <summary>
	/// Loads the card data.
	/// </summary>
	/// <returns>The card data.</returns>
	private IEnumerator LoadCardData(){
		PnlLoadingShort.self.LoadStart();

		Texture tex;

		// Requires at least one entry in itemDataList, and only the first is used. An even cardID
		// loads two textures: cardID minus one as texIcon and cardID itself as texUnderSideCard,
		// so 12 loads "11" then "12". An odd cardID such as 11 loads only "11" as texIcon.
		if ((commonDialogData.itemDataList [0].cardID % 2) == 0) {
			// In the two-texture case the OK button is hidden and the not-OK button shown until
			// OnFinishedTweenTurnLogo switches them back.
			SetBtnActive(false);
			string assetName = (commonDialogData.itemDataList [0].cardID - 1).ToString();
			DownLoadManager.self.SetResource(assetName,
				DownLoadManager.ASSETTYPE.CARD ,
				DownLoadManager.SIZE.S , DownLoadManager.PLACE.DECK , DownLoadManager.VOICE.MAX );
			DownLoadManager.self.LoadStart();

			while( DownLoadManager.self.GetLoadEnd() == false ){
				yield return null;
			}

			tex = DownLoadManager.self.GetTexture(
				assetName , DownLoadManager.ASSETTYPE.CARD , 
				DownLoadManager.SIZE.S ,DownLoadManager.PLACE.DECK ,  DownLoadManager.VOICE.MAX );
			commonDialogData.itemDataList [0].texIcon = tex;

			assetName = commonDialogData.itemDataList [0].cardID.ToString();
			DownLoadManager.self.SetResource(assetName,
				DownLoadManager.ASSETTYPE.CARD ,
				DownLoadManager.SIZE.S , DownLoadManager.PLACE.DECK , DownLoadManager.VOICE.MAX );
			DownLoadManager.self.LoadStart();

			while( DownLoadManager.self.GetLoadEnd() == false ){
				yield return null;
			}

			tex = DownLoadManager.self.GetTexture(
				assetName , DownLoadManager.ASSETTYPE.CARD , 
				DownLoadManager.SIZE.S ,DownLoadManager.PLACE.DECK ,  DownLoadManager.VOICE.MAX );
			commonDialogData.itemDataList [0].texUnderSideCard = tex;
		}
		else {
			string assetName = commonDialogData.itemDataList [0].cardID.ToString();
			DownLoadManager.self.SetResource(assetName,
				DownLoadManager.ASSETTYPE.CARD ,
				DownLoadManager.SIZE.S , DownLoadManager.PLACE.DECK , DownLoadManager.VOICE.MAX );
			DownLoadManager.self.LoadStart();

			while( DownLoadManager.self.GetLoadEnd() == false ){
				yield return null;
			}

			tex = DownLoadManager.self.GetTexture(
				assetName , DownLoadManager.ASSETTYPE.CARD , 
				DownLoadManager.SIZE.S ,DownLoadManager.PLACE.DECK ,  DownLoadManager.VOICE.MAX );
			commonDialogData.itemDataList [0].texIcon = tex;

		}

		GameObject obj =  GameObject.Instantiate(
			Resources.Load<GameObject>( "Prefabs/Common/PresentDialog/WgtGetCard"  )
		) as GameObject;
		gridItem.AddChild( obj.transform );
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;

		PnlLoadingShort.self.LoadEnd();

		yield return new WaitForSeconds (0.5f);

		tweenWindowBg.gameObject.SetActive( true );
		tweenWindowBg.enabled = true;
		tweenWindowBg.ResetToBeginning();

		// WgtGetCard is initialised only after the window tween has been restarted, with the item
		// that now holds the textures loaded above.
		obj.GetComponent<WgtGetCard>().Init(commonDialogData.itemDataList[0],SoundManager.Instance);

		obj = null;
	}

	/// <summary>
	/// ロゴアニメーション開始
	/// </summary>
	public void StartChangeLogo(){

		// タイトルロゴ回転
		TweenRotation logoTdweenRotation = sprLogo.GetComponent<TweenRotation>();
		// Restarts the logo's TweenRotation from the beginning, locks the buttons again, and runs
		// UpdateLogo every frame until OnFinishedTweenTurnLogo stops it.
		logoTdweenRotation.enabled = true;
		logoTdweenRotation.ResetToBeginning();

		btnManager.SetUsedBtn( true );

		StartCoroutine( "UpdateLogo" );
	}

	private IEnumerator UpdateLogo(){
		// 次の平面に張り替えるY回転角度 一枚目は表面に変更
		float changeTexRot_Y = 90f;
		while( true){
			if( changeTexRot_Y <= sprLogo.gameObject.transform.localEulerAngles.y ) {
				if( sprLogo.flip == UISprite.Flip.Nothing ) {
					// ２枚目をセット
					sprLogo.spriteName = "logo_02";
				}

				if( changeTexRot_Y == 90f ) {
					// ロゴの表面(裏)の回転値に近づいたら90°->270°
					changeTexRot_Y = 270f;
				}else {
					// ロゴの裏面(表)の回転値に近づいたら270°->360°
					changeTexRot_Y = 360f;
				}
			}
			if( changeTexRot_Y == 360f ) {
				if( sprLogo.gameObject.transform.localEulerAngles.y < 270f ) {
					// 360°の平面へ張り替えたらY回転度を90°と入れ替え
					changeTexRot_Y = 90f;
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// ロゴアニメーション終了
	/// </summary>
	public void OnFinishedTweenTurnLogo(){

		SetBtnActive(true);

		btnManager.SetUsedBtn( false );

		// Stops the UpdateLogo coroutine started by name in StartChangeLogo; the rotation tween is
		// not touched here.
		StopCoroutine( "UpdateLogo" );
	}

	/// <summary>
	/// True shows OK and hides not-OK, false does the reverse, so exactly one of the two is active.
	/// </summary>
	public void SetBtnActive(bool active){
		if( active ) {
			btnOk.SetActive (true);
			btnNotOk.SetActive (false);
		} else {
			btnOk.SetActive (false);
			btnNotOk.SetActive (true);
		}
	}

	//ボタンイベント==================================================

	/// <summary>
	/// デフォルトのボタン ウィンドウを閉じます
	/// </summary>
	public void OnClickOk(){

		// Ignored while the button lock is held. The callback runs with the lock set and is then
		// cleared so it cannot run twice. The dialog is destroyed whether or not a callback
		// existed.
		if( btnManager.GetUsedBtn() == false ) {
			//少しハードコーディング気味
			SoundManager.Instance.PlaySE( SoundConfig.SE_Type.OK,false,1f,false );

			if( commonDialogData.okCallback != null ) {
				btnManager.SetUsedBtn( true );
				commonDialogData.okCallback();
				commonDialogData.okCallback = null;
			}

			AndroidBackButtonMgr.self.Pop();
			Destroy( this.gameObject );
		}
	}

	/// <summary>
	/// Plays the refusal sound only; the dialog stays open.
	/// </summary>
	public void OnClickNotOk(){
		SoundManager.Instance.PlaySE( SoundConfig.SE_Type.NOT_PUSH,false,1f,false );
	}

	public void OnClickClose(){
		// Same flow as OnClickOk but with the close sound and closeCallback; the back key also
		// lands here.
		if( btnManager.GetUsedBtn() == false ) {
			//少しハードコーディング気味
			SoundManager.Instance.PlaySE( SoundConfig.SE_Type.WINDOW_CLOSE,false,1f,false );

			if( commonDialogData.closeCallback != null ) {
				btnManager.SetUsedBtn( true );
				commonDialogData.closeCallback();
				commonDialogData.closeCallback = null;
			}

			AndroidBackButtonMgr.self.Pop();
			Destroy( this.gameObject );
		}
	}

	public void OnFinshedTweenDialog(){

		// Releases the button lock so OK, close and the back key start responding.
		btnManager.SetUsedBtn( false );
	}
}
