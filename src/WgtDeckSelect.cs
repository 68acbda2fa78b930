/*
 * Builds and animates the two deck lists of the battle-setting screen. Init, on its first call
 * only, turns the server's deck_list JSON into BattleSettingDeckData objects. It clones one
 * BtnPlayerDeck button per basic (type 2) or custom (type 3) deck into the matching grid, and
 * picks which tab starts in front. A tab tap claims the BtnManager lock and swaps the two tab
 * sprites along an ellipse with two coroutines. It then runs ChangeDeckType, which hides the other
 * list, slides the chosen list's buttons in one by one and finally releases the lock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WgtDeckSelect : MonoBehaviour {

  	// SerializeField
	[SerializeField]
	private GameObject btnPlayerDeck;

	[SerializeField]
	private GameObject wgtBasicDeck;
	
	[SerializeField]
	private GameObject wgtCustomDeck;
	
	[SerializeField]
	private GameObject sprTitle_PVP;

	[SerializeField]
	private GameObject sprTitle_Practice;

	[SerializeField]
	private UIScrollView scrollBasicDeck;
	
	[SerializeField]
	private UIScrollView scrollCustomDeck;
	
	[SerializeField]
	private GameObject scrollBarBasicDeck;
	
	[SerializeField]
	private GameObject scrollBarCustomDeck;

	[SerializeField]
	private GameObject btnBasicDeck;

	[SerializeField]
	private GameObject btnCustomDeck;

	[SerializeField]
	private UILabel lblDeckNone;
	
	
	// Privateフィールド
	private DECK_SELECT_TYPE deckSelectType = DECK_SELECT_TYPE.CUSTOM;

	// バトルタイプ
	// enum列挙定義
	public enum BATTLE_TYPE{
		RANK = 0,	// ランク
		CASUAL,		// カジュアル
		MAX
	}
	private BATTLE_TYPE battleType;
	private BattleSettingDeckData selectDeckData;
	private PnlBattleSettingControl battleSettingControl = null;
	private BtnManager btnManager = null;
	private AudioClip seClip = null;
	private UISprite SprBasicBtn = null;
	private UISprite SprCustomBtn = null;
	
	// enum列挙定義
	public enum DECK_SELECT_TYPE{
		BASIC = 0,		// デッキ表示：基本(初期装備)の場合
		CUSTOM,		// デッキ表示：カスタムの場合
		MAX
	}
	/// <summary>
	/// Buttons created by Init, kept per list so ChangeDeckType can hide them and replay their
	/// entry.
	/// </summary>
	private List<GameObject> basicDeckBtnList = new List<GameObject>();
	private List<GameObject> customDeckBtnList = new List<GameObject>();
	// ----------------------------------------------------------
	// ゲーム起動してから1度だけ通るルート
	private void Start(){
	}
	
	// インスタンス作成時に1度だけ通るルート
	public void Init(PnlBattleSettingControl control,LitJson.JsonData jsonData){
		// Building runs only on the first call. Later calls skip straight to resetting the scroll
		// views and replaying the current list, so decks are not added twice.
		if(battleSettingControl == null){
			// コントロールを参照
			battleSettingControl = control;
			btnManager = battleSettingControl.GetBtnManager();
		
			//初期デッキの表示ータイプ
			wgtBasicDeck.SetActive(true);
			wgtCustomDeck.SetActive(true);
			
			// 0 shows the PVP title, and any other value shows the practice title. A missing key
			// reads as 0.
			int work = PlayerPrefs.GetInt("BATTLE_SETTING_MODE");
			
			if(work == 0){
				sprTitle_PVP.SetActive(true);
				sprTitle_Practice.SetActive(false);
			}else{
				sprTitle_PVP.SetActive(false);
				sprTitle_Practice.SetActive(true);
			}

			//初めてのチュートリアル
			PnlFirstTutorial.DispFirstTimeTutorial(gameObject, PnlFirstTutorial.TUTORIAL_DISP_ID.BATTLE);
			
			//読み込まれたデッキリストをリソース化する
			UIGrid gridBasic = scrollBasicDeck.GetComponentInChildren<UIGrid>();
			UIGrid gridCustom = scrollCustomDeck.GetComponentInChildren<UIGrid>();
			
			int deckCnt = 0;
			int deck_count = jsonData["data"]["deck_list"].Count;
			// Entries are read by index. Any entry whose deck_type is not 2 or 3 is skipped
			// entirely.
			for (deckCnt = 0; deckCnt < deck_count; deckCnt++) {

				// デッキの種類
				int deck_type = int.Parse(jsonData["data"]["deck_list"][deckCnt]["deck_type"].ToString());
				
				// デッキタイプが基本デッキかプレイヤーデッキだった場合
				if (deck_type == 2 || deck_type == 3)
				{
					// BattleSettingDeckDataを作る
					BattleSettingDeckData deckData = new BattleSettingDeckData();
					
					//デッキID
					deckData.deckID = int.Parse(jsonData["data"]["deck_list"][deckCnt]["deck_no"].ToString());  
					//デッキを出す
					deckData.deckType = deck_type;
					//デッキの国 SHEDO,TAOSIN,EG-UNION,MAGNA,LAPIS
					deckData.countryID = int.Parse(jsonData["data"]["deck_list"][deckCnt]["country_id"].ToString());
					//デッキの名前
					deckData.deckName = jsonData["data"]["deck_list"][deckCnt]["name"].ToString();
					// デッキの枚数(40枚か、パスなし)
					deckData.cardNum = int.Parse(jsonData["data"]["deck_list"][deckCnt]["card_num"].ToString());
					//国、デッキのレベル
					deckData.Level = jsonData["data"]["deck_list"][deckCnt]["country"]["level"].ToString();
					//国、デッキの経験値
					deckData.expNow = float.Parse(jsonData["data"]["deck_list"][deckCnt]["country"]["exp"].ToString());
					//国、デッキのLv開始経験値
					deckData.expFrom = float.Parse(jsonData["data"]["deck_list"][deckCnt]["country"]["exp_from"].ToString());
					//国、デッキのLv終了経験値
					deckData.expNext = float.Parse(jsonData["data"]["deck_list"][deckCnt]["country"]["exp_next"].ToString());
					//国、デッキのアイコンい
					deckData.countryIconName = "flag_001";
					//switch文で SHEDO,TAOSIN,EG-UNION,MAGNA,LAPIS を分ける
					switch (deckData.countryID)
					{
					// Country IDs 2 to 6 get their own icon. Any other ID keeps the "flag_001"
					// default set just above.
					case 2 /*COUNTRY.JAPAN*/ :	deckData.countryIconName = "LAPIS_05";
						break;
					case 3 /*COUNTRY.CHINA*/ :	deckData.countryIconName = "TAOSIN_05";
						break;
					case 6 /*COUNTRY.USA*/ :	deckData.countryIconName = "EG-UNION_05";
						break;
					case 5 /*COUNTRY.EU*/:		deckData.countryIconName = "MAGNA_05";
						break;		        
					case 4 /*COUNTRY.INDIA*/:	deckData.countryIconName = "SHEDO_05";
						break;
					default:
						break;
					}
					
					// 各カードの枚数がわからないので、後でCostに応じてカードの枚数を取ってくる
					int costNum = 0;
					// cost_list gives card counts per cost. Costs above 8 share the last slot of
					// the 9-slot costCardNum array, and a later entry for the same slot replaces
					// the earlier count. For example, costs 9 then 10 leave slot 8 holding the
					// count given for 10.
					var costCount = jsonData["data"]["deck_list"][deckCnt]["cost_list"].Count;
					
					for (costNum = 0; costNum < costCount; costNum++){
						int value = int.Parse(jsonData["data"]["deck_list"][deckCnt]["cost_list"][costNum]["cost"].ToString());
						if (8 < value){
							value = 8;
						}

						// value のコストのカードの枚数を取ってくる
						deckData.costCardNum[(int)value] = int.Parse(jsonData["data"]["deck_list"][deckCnt]["cost_list"][costNum]["num"].ToString());
					}
					
					//----------------------
					//ボタンにリソースセット
					if (deck_type == 2)
					{
						// Each button is a clone of the serialized template, initialised before
						// parenting so it already shows the deck's name and icon.
						GameObject btnPlayerDeck_Basic = (GameObject)Instantiate(btnPlayerDeck);
						BtnPlayerDeck playerDeckScript_Basic = btnPlayerDeck_Basic.GetComponent<BtnPlayerDeck>(); //"BtnPlayerDeck"
						playerDeckScript_Basic.Init(deckData, control);
						
						//Gridにセット and scaleをリセット
						gridBasic.AddChild(btnPlayerDeck_Basic.transform);
						btnPlayerDeck_Basic.transform.localScale = Vector3.one;

						basicDeckBtnList.Add(btnPlayerDeck_Basic);
					}
					else if (deck_type == 3)
					{
						GameObject btnPlayerDeck_Custom = (GameObject)Instantiate(btnPlayerDeck);
						BtnPlayerDeck playerDeckScript_Custom = btnPlayerDeck_Custom.GetComponent<BtnPlayerDeck>(); //"BtnPlayerDeck"
						playerDeckScript_Custom.Init(deckData, control);
						//Gridにセット and scaleをリセット
						gridCustom.AddChild(btnPlayerDeck_Custom.transform);
						btnPlayerDeck_Custom.transform.localScale = Vector3.one;

						customDeckBtnList.Add(btnPlayerDeck_Custom);
					}
					//------
				}
			}
			
			//-----------------
			SprBasicBtn = btnBasicDeck.GetComponent<UISprite>();
			SprCustomBtn = btnCustomDeck.GetComponent<UISprite>();
			
			// The custom tab starts in front when at least one custom deck exists. Otherwise the
			// basic tab starts in front.
			if (0 < customDeckBtnList.Count)
			{
				deckSelectType = DECK_SELECT_TYPE.CUSTOM;
				//基本
				SprBasicBtn.depth = 6;
				SprBasicBtn.color = Color.gray;
				// 2.61799387 rad is 150° and 5.7595863 rad is 330°, the end angles of
				// UpDeckChangeBtn and DownDeckChangeBtn. The starting layout therefore matches a
				// finished swap: the front tab sits at (cos150°·90, sin150°·30) ≈ (-77.9, 15) and
				// the back tab at ≈ (77.9, -15), with depth 7 over 6.
				float work1 = 5.7595863f;
				float posX1 = Mathf.Cos( work1 ) *90f;
				float posY1 = Mathf.Sin( work1 ) *30f ;
				btnBasicDeck.transform.localPosition = new Vector3(posX1,posY1,0);
				//カスタム
				SprCustomBtn.depth = 7;
				SprCustomBtn.color = Color.white;
				float work2 = 2.61799387f;
				float posX2 = Mathf.Cos( work2 ) *90f;
				float posY2 = Mathf.Sin( work2 ) *30f ;
				btnCustomDeck.transform.localPosition = new Vector3(posX2,posY2,0);
			}
			else
			{
				deckSelectType = DECK_SELECT_TYPE.BASIC;
				//基本
				SprBasicBtn.depth = 7;
				SprBasicBtn.color = Color.white;
				float work1 = 2.61799387f;
				float posX1 = Mathf.Cos( work1 ) *90f;
				float posY1 = Mathf.Sin( work1 ) *30f ;
				btnBasicDeck.transform.localPosition = new Vector3(posX1,posY1,0);
				//カスタム
				SprCustomBtn.depth = 6;
				SprCustomBtn.color = Color.gray;
				
				float work2 = 5.7595863f;
				float posX2 = Mathf.Cos( work2 ) *90f;
				float posY2 = Mathf.Sin( work2 ) *30f ;
				btnCustomDeck.transform.localPosition = new Vector3(posX2,posY2,0);
			}

		}
		//わかりませんが、背景が残るので表示を再度検索。
		scrollBasicDeck.ResetPosition();
		scrollCustomDeck.ResetPosition();
		StartCoroutine( ChangeDeckType (deckSelectType));
	}

	// ----------------------------------------------------------
	// デッキ切り替え
	public void OnClickChangeDeck(){
		// The lock set here is released only at the end of ChangeDeckType, so taps during the
		// animation are ignored.
		if(btnManager.GetUsedBtn() == false){
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1.0f, false);
            btnManager.SetUsedBtn(true);
			// The tab for the new type rises and the other sinks, while the matching list is
			// shown.
			if(deckSelectType == DECK_SELECT_TYPE.CUSTOM){
				deckSelectType = DECK_SELECT_TYPE.BASIC;
				StartCoroutine(UpDeckChangeBtn(btnBasicDeck,SprBasicBtn));
				StartCoroutine(DownDeckChangeBtn(btnCustomDeck,SprCustomBtn));
			}else{
				deckSelectType = DECK_SELECT_TYPE.CUSTOM;
				StartCoroutine(DownDeckChangeBtn(btnBasicDeck,SprBasicBtn));
				StartCoroutine(UpDeckChangeBtn(btnCustomDeck,SprCustomBtn));
			}
			StartCoroutine( ChangeDeckType (deckSelectType));
			
		}
	}
	
	// ----------------------------------------------------------
	// リポジション上へ
	private IEnumerator UpDeckChangeBtn(GameObject obj ,UISprite sprBtn){
		float posY = 0f;
		float posX = 0f;
		// vol is an angle in degrees, stepped by 20 per frame from -30 to 150 (10 frames). Each
		// step places the tab on an ellipse with radius 90 horizontally and 30 vertically; for
		// example, 90° gives (0, 30).
		float vol = -30;
		sprBtn.color = Color.white;
		while(vol < 160){
			// Depth 7 puts the rising tab above the sinking one. Because vol starts at -30, this
			// applies from the first frame.
			if(vol <= 90f){
				//見栄を良くするため
				sprBtn.depth = 7;
			}
			float radian = Mathf.Deg2Rad * vol;
			posY = Mathf.Sin( radian ) *30f ;
			posX = Mathf.Cos( radian ) *90f;
			
			vol += 20f;
			obj.transform.localPosition = new Vector3(posX,posY,0);
			yield return null;
		}
	}
	
	// ----------------------------------------------------------
	// リポジション下へ
	private IEnumerator DownDeckChangeBtn(GameObject obj, UISprite sprBtn){
		float posY = 0f;
		float posX = 0f;
		// Steps from 150 to 330 in 20° frames (10 frames), ending at about (77.9, -15) behind the
		// front tab.
		float vol = 150;
		sprBtn.color = Color.gray;
		while(vol < 340){
			// Depth 6 is applied from the first frame, since vol starts at 150.
			if(vol <= 180f){
				//見栄を良くするため
				sprBtn.depth = 6;
			}
			float radian = Mathf.Deg2Rad * vol;
			posY = Mathf.Sin( radian ) *30f ;
			posX = Mathf.Cos( radian ) *90f;
			
			vol += 20f;
			obj.transform.localPosition = new Vector3(posX,posY,0);
			yield return null;
		}
	}
	
	// ----------------------------------------------------------
	// デッキリストを切り替える
	private IEnumerator ChangeDeckType( DECK_SELECT_TYPE deck_type ){
		// Custom branch: the whole basic widget is hidden. With no custom decks only the "none"
		// label shows, after a 0.4 s pause.
		if( deck_type == DECK_SELECT_TYPE.CUSTOM )
		{
			wgtBasicDeck.SetActive(false);

			if(customDeckBtnList.Count == 0){
				lblDeckNone.gameObject.SetActive(true);
				yield return new WaitForSeconds(0.4f);
			}else{
				//前のデッキボタンをOFF
				int deckCnt = 0;
				// Buttons are hidden first so each can be re-enabled and tweened in turn.
				while( deckCnt < customDeckBtnList.Count ){
					customDeckBtnList[deckCnt].SetActive(false);
					deckCnt++;
				}
				scrollBarCustomDeck.SetActive(false);
				
				//表示リストを新しいデッキ設定に変更
				wgtCustomDeck.SetActive(true);
				scrollCustomDeck.ResetPosition();
				lblDeckNone.gameObject.SetActive(false);
				
				int customDeckCnt = 0;
				while( customDeckCnt < customDeckBtnList.Count ){
					customDeckBtnList[customDeckCnt].SetActive(true);
					TweenPosition tweenPos = customDeckBtnList[customDeckCnt].GetComponent<TweenPosition>();		        
					// Each button slides in from the screen width to its own resting position.
					// With 0.05 s between buttons and 0.4 s afterwards, 4 decks take about 0.6 s
					// before the scroll bar returns.
					tweenPos.from = new Vector3(Screen.currentResolution.width,tweenPos.transform.localPosition.y, tweenPos.transform.localPosition.z);
					tweenPos.to = tweenPos.transform.localPosition;
					tweenPos.enabled = true;
					tweenPos.ResetToBeginning();
					
					yield return new WaitForSeconds(0.05f);
					customDeckCnt++;
				}
				yield return new WaitForSeconds(0.4f);
				scrollBarCustomDeck.SetActive(true);
				
			}

		}
		else if( deck_type == DECK_SELECT_TYPE.BASIC )
		{
			//前のデッキボタンをOFF
			int deckCnt = 0;
			// The basic branch hides its own buttons and scroll bar, and also the custom widget,
			// before deciding what to show.
			while( deckCnt < basicDeckBtnList.Count ){
				basicDeckBtnList[deckCnt].SetActive(false);
				deckCnt++;
			}
			scrollBarBasicDeck.SetActive(false);
			wgtCustomDeck.SetActive(false);

			// With no basic decks the label shows, and wgtBasicDeck keeps whatever active state it
			// had.
			if(basicDeckBtnList.Count == 0){
				lblDeckNone.gameObject.SetActive(true);
				yield return new WaitForSeconds(0.4f);	
			}else{
				//表示リストを新しいデッキ設定に変更
				wgtBasicDeck.SetActive(true);
				scrollBasicDeck.ResetPosition();
				lblDeckNone.gameObject.SetActive(false);
				
				int basicDeckCnt = 0;
				while( basicDeckCnt < basicDeckBtnList.Count ){
					basicDeckBtnList[basicDeckCnt].SetActive(true);
					TweenPosition tweenPos = basicDeckBtnList[basicDeckCnt].GetComponent<TweenPosition>();
					tweenPos.from = new Vector3(Screen.currentResolution.width,tweenPos.transform.localPosition.y, tweenPos.transform.localPosition.z);
					tweenPos.to = tweenPos.transform.localPosition;
					tweenPos.enabled = true;
					tweenPos.ResetToBeginning();
					
					yield return new WaitForSeconds(0.05f);
					basicDeckCnt++;
				}
				yield return new WaitForSeconds(0.4f);
				scrollBarBasicDeck.SetActive(true);
			}
		}

		// Reached only after the whole staggered entry or the empty-list pause, so the lock covers
		// the full animation.
		btnManager.SetUsedBtn(false);

		yield return null;
	}
}
