/*
 * Runs the arena draft. From server JSON it builds 30 rounds of three candidate cards, downloads
 * every card texture up front, and then shows one round at a time on three reusable card widgets.
 * Selections made on the widgets feed a running deck count through SetDeckCardNum. The next button
 * forwards the chosen cards to the edit panel after a decision animation. The button manager lock
 * is held during the slide-in and after a confirmed pick so clicks do not overlap the animations.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class PnlArenaSelectCard : MonoBehaviour {
	[SerializeField]
	private GameObject selectCard = null;
	
	[SerializeField]
	private UIGrid selectCardGrid = null;
	
	[SerializeField]
	private UILabel lblDeckCardNum = null;
	
	[SerializeField]
	private UILabel lblNextBtn = null;

	/// <summary>
	/// Static handle set in Awake; the latest instance replaces any earlier one.
	/// </summary>
	public static PnlArenaSelectCard self;

	private PnlArenaControl control = null;
	private PnlArenaEditDeck pnlArenaEditDeck = null;
	private JsonData jsonData = null;
	private BtnManager btnManager = null;

	private AudioClip selectCardSE = null;
	/// <summary>
	/// Index of the round currently shown, from 0 to 29. It advances when a pick is confirmed.
	/// </summary>
	private int selectCnt;
	/// <summary>
	/// Running deck size. The edit panel's count is added at load, then it goes up or down by one
	/// as widgets are selected or deselected.
	/// </summary>
	private int selectDeckCardCnt;
	
		      
	private List<GameObject> selectCardList = new List<GameObject>();
	
	/// <summary>
	/// Candidates per round: the first index is the round (30 of them), the second is the pick slot
	/// (3 of them).
	/// </summary>
	private ArenaCardData[,] selectCardDataArray = new ArenaCardData[30, 3];

	//-----------------------------------
	// MonoBehaviour
	//-----------------------------------
	private void Awake() {
		self = this;

		// カード作成
		if (selectCardList.Count == 0) {
			for (int i = 0; i < 3; i++) {
				GameObject select_card = Instantiate(selectCard) as GameObject;
				selectCardGrid.AddChild(select_card.transform);
				select_card.transform.localScale = Vector3.one;
				selectCardList.Add(select_card);
				select_card = null;
			}
			
			// カード配置を整える
			selectCardGrid.Reposition();
		}
	}
	
    void Start() {
	}
		
	private void OnDestroy() {
		control = null;
		pnlArenaEditDeck = null;
		selectCardList = null;
		selectCardDataArray = null;
		btnManager = null;
		selectCardSE = null;
	}
#region データ取得・表示
	// カードデータを設定する
	public void Init(PnlArenaControl con, PnlArenaEditDeck arena_edit_deck, JsonData data)
	{
		control = con;
		btnManager = control.GetBtnManager ();
		pnlArenaEditDeck = arena_edit_deck;
		jsonData = data;

		// Started by name, so StopCoroutine with the same string can stop it.
		StartCoroutine ("LoadEditDeck");
	}

	private IEnumerator LoadEditDeck()
	{
		PnlLoadingShort.self.LoadStart ();

		string assetName = SoundConfig.SE_Dic[SoundConfig.SE_Type.CARD_TURN];
		// Loads the card-turn sound from an asset bundle. Widgets fetch it through GetSeletSE when
		// a card is selected.
		yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip> (AssetBundleNameConverter.GetAssetName (assetName, AssetBundleNameConverter.ASSETTYPE.SE),
		                                                                              (AudioClip asset) => {
			selectCardSE = asset;
		},
		true);

		// Seeds the running count with the cards already in the deck.
		SetDeckCardNum (pnlArenaEditDeck.GetDeckCardIdList ().Count);

		if (selectCardList.Count == 0) {
			for (int i = 0; i < 3; i++) {
				GameObject select_card = Instantiate(selectCard) as GameObject;
				selectCardGrid.AddChild(select_card.transform);
				select_card.transform.localScale = Vector3.one;
				selectCardList.Add(select_card);
				select_card = null;
			}
			
			// カード配置を整える
			selectCardGrid.Reposition();
		}

		// The widgets stay hidden until SlideInCard activates each one.
		for (int i = 0; i < 3; i++) {
			selectCardList [i].SetActive (false);
		}

		for (int deck_card_cnt = 0; deck_card_cnt < 30; deck_card_cnt++) {
			for (int pick_cnt = 0; pick_cnt < 3; pick_cnt++) {
				selectCardDataArray [deck_card_cnt, pick_cnt] = new ArenaCardData ();
				// Expects data to hold 30 rows of three objects, each with id, cost and rare.
				selectCardDataArray [deck_card_cnt, pick_cnt].id = jsonData ["data"] [deck_card_cnt] [pick_cnt] ["id"].ToString ();
				selectCardDataArray [deck_card_cnt, pick_cnt].cost = int.Parse (jsonData ["data"] [deck_card_cnt] [pick_cnt] ["cost"].ToString ());

				selectCardDataArray [deck_card_cnt, pick_cnt].rare = (AppConfig.CARD_RARE_TYPE)int.Parse (jsonData ["data"] [deck_card_cnt] [pick_cnt] ["rare"].ToString ());
				// A missing or null ver falls back to "1".
				if (((IDictionary)jsonData ["data"] [deck_card_cnt] [pick_cnt]).Contains ("ver")
				    && jsonData ["data"] [deck_card_cnt] [pick_cnt] ["ver"] != null) {
					selectCardDataArray [deck_card_cnt, pick_cnt].ver =  jsonData ["data"] [deck_card_cnt] [pick_cnt] ["ver"].ToString ();
				}
				else {
					selectCardDataArray [deck_card_cnt, pick_cnt].ver = "1";
				}

				assetName = selectCardDataArray [deck_card_cnt, pick_cnt].id;

				DownLoadManager.self.SetResource (assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX);
				DownLoadManager.self.LoadStart ();
				// Textures download one at a time, so all 90 are fetched before the loading
				// indicator closes.
				while (!DownLoadManager.self.GetLoadEnd()) {
					yield return null;
				}
				
				Texture tex = DownLoadManager.self.GetTexture (assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX);
				selectCardDataArray [deck_card_cnt, pick_cnt].tex = tex;
			}
		}

		selectCnt = 0;

		PnlLoadingShort.self.LoadEnd ();

		// Half-second pause after the loading indicator ends, before the first round slides in.
		yield return new WaitForSeconds(0.5f);

		SetSelectCard();
	}
#endregion データ取得・表示
	
#region カードの設定・表示
	// カードの設定
	public void SetSelectCard()
	{
		StartCoroutine ("SlideInCard");
	}
	
	private IEnumerator SlideInCard()
	{
		// ボタン使用可能を解除
		btnManager.SetUsedBtn(true);

		// Initializes the three widgets 0.2 s apart. Each gets a fresh ArenaCardData holding
		// copies of the round's fields rather than the array entry itself.
		for (int pick_cnt = 0; pick_cnt < 3; pick_cnt++) {
			ArenaCardData card_data = new ArenaCardData ();
			card_data.tex = selectCardDataArray [selectCnt, pick_cnt].tex;
			card_data.id = selectCardDataArray [selectCnt, pick_cnt].id;
			card_data.cost = selectCardDataArray [selectCnt, pick_cnt].cost;
			card_data.rare = selectCardDataArray [selectCnt, pick_cnt].rare;
			card_data.ver = selectCardDataArray [selectCnt, pick_cnt].ver;
			selectCardList [pick_cnt].SetActive (true);
			selectCardList [pick_cnt].GetComponent<WgtArenaCard> ().Init (this, card_data, btnManager, SoundManager.Instance);

			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.SLIDE, false, 1f);
			yield return new WaitForSeconds(0.2f);
		}

		// Keeps buttons locked one more second after the last widget starts, about 1.6 s in total.
		yield return new WaitForSeconds(1f + 0f);

		// ボタン使用可能を設定
		btnManager.SetUsedBtn(false);
	}
#endregion カードの設定・表示
	
#region 選択カードの数を設定（非表示用）
	// 選択カードの数を設定
	public void SetDeckCardNum(int set_num)
	{
		// Adds to the total rather than setting it. With 27 cards in the deck and three picks
		// selected, the total is 30 and the button shows the completion label.
		selectDeckCardCnt += set_num;

		if (30 <= selectDeckCardCnt) {
			lblNextBtn.text = "完了";
		}
		else {
			lblNextBtn.text = "次へ";
		}

		lblDeckCardNum.text = selectDeckCardCnt.ToString () + "/30";
	}
#endregion 選択カードの数を設定（非表示用）
	
#region ボタン処理
	// デッキ確認
	public void OnClickCheckDeck () {
		if (!btnManager.GetUsedBtn ()) {
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false, 1f);
			pnlArenaEditDeck.OpenReadDeck ();		
		}
	}

	// 次のカードを選択
	public void OnClickNextSelectCard() {
		if (!btnManager.GetUsedBtn ()) {
			// ボタン使用可能を解除
			btnManager.SetUsedBtn(true);
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false, 1f);

			List<ArenaCardData> decide_card_list = new List<ArenaCardData>();
			for (int pick_cnt = 0; pick_cnt < 3; pick_cnt++) {
				bool check_select_card = selectCardList[pick_cnt].GetComponent<WgtArenaCard>().GetArenaCardSelectFlag();
				if (check_select_card) {
					ArenaCardData check_card_data = selectCardList[pick_cnt].GetComponent<WgtArenaCard>().GetArenaCardData();
					decide_card_list.Add(check_card_data);
					check_card_data = null;
				}
			}

			// Proceeds only with at least one pick and a total of 30 or less. Otherwise a
			// one-button dialog shows which rule failed.
			if (0 < decide_card_list.Count && selectDeckCardCnt <= 30) {
				SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false, 1f);
				// Advances the round before the decision animation, so the next SetSelectCard call
				// reads the following row.
				selectCnt++;
				StartCoroutine(StartDecisionEffect(decide_card_list));
			}
			else {
				CommonDialogData data = new CommonDialogData ();
				if (decide_card_list.Count == 0) {
					data.text = "カードを1枚以上選択してください。";
				}
				else if (30 < selectDeckCardCnt) {
					data.text = "デッキのカード枚数が\n30枚を超えています。";
				}
				data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
				GameObject obj = control.GetCommonDialogManager ().CreateCommonDialog (data, AppConfig.DIALOG_TYPE.COMMON);
				obj.layer = 23;
			}
		}
	}
	
	private IEnumerator StartDecisionEffect(List<ArenaCardData> decide_card_list)
	{
		for (int pick_cnt = 0; pick_cnt < 3; pick_cnt++) {
			// Each widget plays its own selected or not-selected animation.
			selectCardList[pick_cnt].GetComponent<WgtArenaCard>().StartDecisionEffect();
		}
		
		yield return new WaitForSeconds (1f + 0f);

		// Reached through the static handle, after a one-second wait for the animations.
		PnlArenaEditDeck.self.SelectCardFinish (decide_card_list);
	}
#endregion ボタン処理

#region Getter・Setter
	public AudioClip GetSeletSE () {
		return selectCardSE;
	}
#endregion Getter・Setter
}
