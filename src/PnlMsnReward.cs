/*
 * Shows a mission reward. DispOpenMsnReward instantiates the prefab under a parent, Init locks
 * buttons and registers the back key, and OpenMsnReward posts the mission ID to the server.
 * _openReward reads the card list from the JSON reply and loads each card texture into the shared
 * cardTex field. It fills either the one-card or the three-card window, fades it in and unlocks
 * buttons half a second later. OnClickClose fades the window out and destroys the panel.
 */
using System.Collections;
using LitJson;
using UnityEngine;

public class PnlMsnReward : MonoBehaviour {

	[SerializeField]
	private GameObject wgt1CardWin;
	[SerializeField]
	private GameObject wgt3CardWin;
	[SerializeField]
	private GameObject wgtGrid;
	[SerializeField]
	private GameObject wgtColl;

	[SerializeField]
	private UITexture texReward;
	[SerializeField]
	private UILabel   lblVoice;
	[SerializeField]
	private UILabel   lblGraphic;
	[SerializeField]
	private UILabel   lblFlavor;
	[SerializeField]
	private UILabel   lblKeyword;
	[SerializeField]
	private UILabel   lblBgmName;

	[SerializeField]
	private GameObject wgtFlavor;
	[SerializeField]
	private GameObject wgtKeyword;
	[SerializeField]
	private GameObject wgtBgmName;

	[SerializeField]
	private WgtCard[] wgtCard= new WgtCard[3];

	// メニュー制御ルートクラス
	private MenuControl				menuControl;
	// メニューボタン管理クラス
	private BtnManager			btnManager;
	// SE
	private AudioClip			seClip;
	
	private JsonData	jsonData;
	private int			msnId;

	/// <summary>
	/// Tracks the live panel; Init destroys the earlier instance's component and OnDestroy clears
	/// the reference.
	/// </summary>
	private static PnlMsnReward self = null;

	private GameObject wgtWin;
	private int cardCount;
	private Texture cardTex;

	// Use this for initialization
	private void Start () {
		wgt1CardWin.SetActive (false);
		wgt3CardWin.SetActive (false);
	}

	public void Init (MenuControl menuControl_) {
		// Destroy receives the earlier PnlMsnReward component, so that component is removed, not
		// its GameObject.
		if( self ) Destroy( self );
		AndroidBackButtonMgr.self.Push( this ,"OnClickClose" );
		self = this;
		menuControl = menuControl_;

		btnManager = menuControl.GetBtnManager();
		// Buttons stay locked until _openReward finishes its fade-in wait.
		btnManager.SetUsedBtn(true);
	}
	
	public void OpenMsnReward( int id ) {
		msnId = id;
		StartCoroutine(_openReward());
	}
	
	/// <summary>
	/// Entry point: the prefab is added as a child of go, and Init must run before OpenMsnReward
	/// because the coroutine uses btnManager.
	/// </summary>
	public static void DispOpenMsnReward(GameObject go, MenuControl menuControl_, int id) {
		PnlMsnReward obj;
		GameObject asset = Resources.Load("Prefabs/SceneMenu/Mission/PnlMsnReward") as GameObject;
		obj = NGUITools.AddChild(go, asset).GetComponent<PnlMsnReward>();
		obj.Init(menuControl_);
		obj.OpenMsnReward(id);
	}

	void OnDestroy() {
		self = null;
	}

	/// <summary>
	/// Activates the object and fades its TweenAlpha from 0 to 1; SetTweenAlphaOut runs 1 to 0
	/// without changing active state.
	/// </summary>
	void SetTweenAlphaIn(GameObject obj) {
		obj.gameObject.SetActive ( true );
		TweenAlpha tweenAlpha = obj.GetComponent<TweenAlpha>();
		tweenAlpha.enabled = true;
		tweenAlpha.from = 0f;
		tweenAlpha.to	= 1f;
		tweenAlpha.ResetToBeginning();
	}

	void SetTweenAlphaOut(GameObject obj) {
		TweenAlpha tweenAlpha = obj.GetComponent<TweenAlpha>();
		tweenAlpha.enabled = true;
		tweenAlpha.from = 1f;
		tweenAlpha.to	= 0f;
		tweenAlpha.ResetToBeginning();
	}

	private IEnumerator _openReward()
	{
		// Runs the request to completion first; jsonData is filled by its FINISH callback and read
		// straight after.
		yield return StartCoroutine (getMissionReward(msnId.ToString()));

		cardCount  = int.Parse(jsonData["data"]["card_count"].ToString());

		int i = 0;

		// A card_count of 1 uses the one-card window with flavor, keyword and BGM labels. Any
		// other count uses the three-card window, which always reads exactly entries 0 to 2 of
		// card_list.
		if (cardCount == 1) {
			wgtWin = wgt1CardWin;

			int cardId  = int.Parse(jsonData["data"]["card_list"][i]["id"].ToString());
			// _loadCardTex writes the shared cardTex field, so it is read here before the next
			// load can overwrite it.
			yield return StartCoroutine (_loadCardTex(cardId));

			texReward.mainTexture = cardTex;
			lblVoice.text		  = jsonData["data"]["card_list"][i]["voice"].ToString();
			lblGraphic.text		  = jsonData["data"]["card_list"][i]["graphic"].ToString();
			lblFlavor.text 		  = jsonData ["data"] ["card_list"] [i] ["flavor_txt"].ToString();
			lblKeyword.text 	  = jsonData ["data"] ["card_list"] [i] ["keyword_txt"].ToString();
			lblBgmName.text 	  = jsonData ["data"] ["card_list"] [i] ["bgm_name"].ToString();

			// Each optional block is shown only when its text is non-empty.
			wgtFlavor.SetActive(0 < lblFlavor.text.Length);
			wgtKeyword.SetActive(0 < lblKeyword.text.Length);
			wgtBgmName.SetActive (0 < lblBgmName.text.Length);

		} else {
			wgtWin = wgt3CardWin;
			for (i = 0; i < 3; i++) {
				int cardId  = int.Parse(jsonData["data"]["card_list"][i]["id"].ToString());
				yield return StartCoroutine (_loadCardTex(cardId));

				string  voice= jsonData["data"]["card_list"][i]["voice"].ToString();
				string  graphic= jsonData["data"]["card_list"][i]["graphic"].ToString();

				wgtCard[i].set(cardTex, voice, graphic);
			}			
		}		
		
		SetTweenAlphaIn(wgtWin);

		yield return new WaitForSeconds(0.5f);
		
		btnManager.SetUsedBtn( false );

		yield break;
	}

	/// <summary>
	/// Fades out during the 0.4 s wait, hides the window, unlocks buttons and destroys the whole
	/// panel.
	/// </summary>
	private IEnumerator close() {
		SetTweenAlphaOut(wgtWin);
		yield return new WaitForSeconds(0.4f);
		wgtWin.SetActive (false);

		btnManager.SetUsedBtn( false );
		Destroy(this.gameObject);
		
		yield break;
	}

	private IEnumerator getMissionReward(string id)
	{
		Connect.WaitForPost wwwMissionReward = new Connect.WaitForPost(
			ConnectConfig.ApiType.MISSION_GET_REWARD
			, Connect.ResultType.JSON
			, true
			, false
			, (ConnectStatus stat , ref ConnectContainer container) => {
				// INIT adds the mission ID as the "id" post field; FINISH parses the response text
				// into jsonData.
				switch( stat ) {
				case ConnectStatus.INIT:
					container.post.Add("id",id);
					break;
				case ConnectStatus.VALIDATE:
					break;
				case ConnectStatus.FINISH:
					string message = container.text;
					jsonData = JsonMapper.ToObject(message);
					break;
				case ConnectStatus.ERROR:
					break;
				}
			}
			, null
			, 3f);

		yield return wwwMissionReward;

		// A connection error, or any status other than "ok", sends the game to the error scene.
		if(wwwMissionReward.con.errorType != Connect.ErrorTypeID.None) {
			// エラー発生
			ErrorSceneManager.GotoErrorScene(null);
			yield break;
		} else {
			string status= jsonData["status"].ToString();
			
			if( status != "ok"){
				ErrorSceneManager.GotoErrorScene(null);
				yield break;
			}
		}
	}

	private IEnumerator _loadCardTex(int id) {
		// Waits for any download already in progress before queuing this card as a large texture
		// for the battle placement.
		while( DownLoadManager.self.GetLoadEnd () == false ){
			yield return null;
		}
		
		DownLoadManager.self.SetResource( id.ToString(), DownLoadManager.ASSETTYPE.CARD
		                                 , DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX );
		DownLoadManager.self.LoadStart();
		
		while( DownLoadManager.self.GetLoadEnd () == false ){
			yield return null;
		}
		
		cardTex = DownLoadManager.self.GetTexture( id.ToString(), DownLoadManager.ASSETTYPE.CARD
		                                               , DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX );
	}

	public void OnClickClose() {
		if( btnManager.GetUsedBtn () == false ) {

			AndroidBackButtonMgr.self.Pop();
			//少しハードコーディング気味
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.WINDOW_CLOSE,false,1f,false);

			// The back-button entry is popped first. The lock is set after close starts, and close
			// clears it again just before destroying the panel.
			StartCoroutine ("close");

			btnManager.SetUsedBtn (true);
		}
	}

}
