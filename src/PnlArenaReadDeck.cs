/*
 * Shows a read-only summary of an arena deck: one card widget per entry with a nonzero count, a
 * cost curve of nine bars, the soul burst name and descriptions, and a card count out of 30. Init
 * must run first, because it stores the edit panel and button manager that every click handler
 * uses. Each handler does nothing while the button manager reports buttons as in use. Init
 * registers one back-key handler, and whichever close path runs pops it before the panel destroys
 * itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PnlArenaReadDeck : MonoBehaviour {
	[SerializeField]
	private UIGrid gridDeckCard = null;
	[SerializeField]
	private UILabel lblCardNum = null;
	[SerializeField]
	private UILabel lblSoulBurstName = null;
	[SerializeField]
	private UILabel[] lblSoulBurstDesc = new UILabel [3];
	[SerializeField]
	private UITexture texExpandCard = null;
	[SerializeField]
	private GameObject btnReturn = null;
	[SerializeField]
	private GameObject btnTapScreen = null;
	[SerializeField]
	private TweenScale tweenWindow = null;
	[SerializeField]
	private TweenScale[] tweenCostBar = new TweenScale [9];
	[SerializeField]
	private UILabel[] lblCostCardNum = new UILabel [9];
	[SerializeField]
	private UISprite sprCostBg = null;
	
	private PnlArenaEditDeck pnlArenaEditDeck = null;

	private BtnManager btnManager = null;

	private AudioClip seClip = null;
		                
	private List<GameObject> deckCardList = new List<GameObject>();

	/// <summary>
	/// Card counts per cost, index 0 to 8. Init adds into it without clearing it first.
	/// </summary>
	private int[] costCardNum = new int [9];
	// Use this for initialization
	private void Start()
	{
	}
	
	public void Init(PnlArenaEditDeck arena_edit_deck, List<ReadCardData> read_card_list, int country_id, string[] soul_burst, BtnManager btn, SoundManager sound)
	{
		pnlArenaEditDeck = arena_edit_deck;
		btnManager = btn;

		int totalNum = 0;
		for (int i = 0; i < read_card_list.Count; i++) {
			int num = int.Parse(read_card_list [i].num);
			totalNum += num;

			if (num != 0) {
				int cost = int.Parse (read_card_list [i].cost);
				// Costs above 8 fall into the last bucket, so a cost-10 card is counted at index 8
				// together with the cost-8 cards.
				if (8 < cost) {
					cost = costCardNum.Length - 1;
				}
				costCardNum [cost] += num;
			}
		
			if (read_card_list [i].num != "0") {
				GameObject go_deck_card = Instantiate (Resources.Load<GameObject> ("Prefabs/SceneMenu/Arena/ReadDeck/WgtArenaReadCard")) as GameObject;
				gridDeckCard.AddChild (go_deck_card.transform);
				go_deck_card.transform.localScale = Vector3.one;
				go_deck_card.GetComponent<WgtArenaReadCard> ().Init (this, read_card_list [i], btnManager, SoundManager.Instance);
				deckCardList.Add (go_deck_card);
				go_deck_card = null;
			}
		}

		// Finds the tallest bucket so every bar can be scaled against it.
		float costNum = 0f;
		for (int i = 0; i < costCardNum.Length; i++) {
			if (costNum < costCardNum[i]) {
				costNum = costCardNum[i];
			}
		}
		
		for (int i = 0; i < costCardNum.Length; i++) {
			tweenCostBar[i].transform.localScale = new Vector3(1f, 0f, 1f);
			
			if (costCardNum[i] != 0) {
				// Each bar is scaled against the tallest one. With 4 cards at cost 3 and 8 at the
				// peak cost, that bar gets a Y scale of 0.5. Empty buckets keep the zero height
				// set above, so no division happens when a bucket is empty.
				float scale_y = ((float)costCardNum[i] / costNum);
				tweenCostBar[i].transform.localScale = new Vector3(1f, scale_y, 1f);
			}
			lblCostCardNum[i].text = costCardNum[i].ToString();
		}

		sprCostBg.spriteName = "cost_frame_0" + country_id.ToString();
		// Only country ids 2 to 6 set a name, and any other id leaves the label text as it was.
		// The background sprite name is still built from the id.
		switch (country_id)
		{
		case 2:
			lblSoulBurstName.text = "RAGE（強化）";
			break;
		case 3:
			lblSoulBurstName.text = "SALVAGE（蘇生）";
			break;
		case 5:
			lblSoulBurstName.text = "HEAL（回復）";
			break;
		case 6:
			lblSoulBurstName.text = "DOWN（弱体）";
			break;
		case 4:
			lblSoulBurstName.text = "SUMMON（召喚）";
			break;
		}

		// Writes one label per description, so soul_burst is expected to have no more entries than
		// lblSoulBurstDesc.
		for (int i = 0; i < soul_burst.Length; i++) {
			lblSoulBurstDesc[i].text = soul_burst[i];
		}

		lblCardNum.text = totalNum.ToString() + "/30";
		
		// Registers the back-key handler that matches the visible button, so the Android back key
		// does what the shown button does.
		if (totalNum == 30) {
			// デッキが３０枚の場合、キャンセルボタンは非表示
			btnReturn.SetActive(false);
			btnTapScreen.SetActive(true);
			
			AndroidBackButtonMgr.self.Push (this, "OnClickTapScreen");
		}
		else {
			// 編集ボタンを表示
			btnReturn.SetActive(true);
			btnTapScreen.SetActive(false);
			
			AndroidBackButtonMgr.self.Push (this, "OnClickCloseReadDeck");
		}
	}

	/// <summary>
	/// Compares two transforms by name, culture-sensitively, in the shape of a Comparison delegate.
	/// </summary>
	public int SortByObjectName(Transform a, Transform b) {
		return string.Compare(a.name, b.name);
	}
	
#region ボタン処理関連
	public void DispExpandCard(string card_id){
		StartCoroutine (LoadExpandCard (card_id));
	}

	private IEnumerator LoadExpandCard(string card_id){
		PnlLoadingShort.self.LoadStart ();

		string assetName = card_id;
		DownLoadManager.self.SetResource (assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX);
		DownLoadManager.self.LoadStart ();
		// Polls once per frame until the download manager reports that the L-size card texture is
		// ready.
		while (!DownLoadManager.self.GetLoadEnd()) {
			yield return null;
		}
		
		Texture tex = DownLoadManager.self.GetTexture (assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX);

		texExpandCard.gameObject.SetActive (true);
		texExpandCard.mainTexture = tex;
		tex = null;
		
		PnlLoadingShort.self.LoadEnd ();
	}

	// 拡大表示を閉じる
	public void OnClickCloseExpandCard () {
		texExpandCard.gameObject.SetActive (false);
	}

	// スキル説明を表示
	public void OnClickOpenSoulBurstDialog()
	{
		if (!btnManager.GetUsedBtn ()) {

			// Pushes a back-key handler before opening so the Android back key closes this dialog.
			// The close handler pops it.
			AndroidBackButtonMgr.self.Push(this, "OnClickCloseSoulBurstDialog");
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.WINDOW_OPEN, false, 1f);
			tweenWindow.gameObject.SetActive (true);
			tweenWindow.enabled = true;
			// Restarting the tween from its beginning replays the open animation on every open.
			tweenWindow.ResetToBeginning();
		}
	}
	
	// スキル説明を閉じる
	public void OnClickCloseSoulBurstDialog ()
	{
		if (!btnManager.GetUsedBtn ()) {
			AndroidBackButtonMgr.self.Pop();
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.WINDOW_CLOSE, false, 1f);
			tweenWindow.gameObject.SetActive (false);
		}	
	}

	// デッキ選択画面に戻る
	public void OnClickTapScreen ()
	{
		if (!btnManager.GetUsedBtn ()) {
			AndroidBackButtonMgr.self.Pop();
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false, 1f);
			// Asks the edit panel to redisplay its deck before this panel destroys itself.
			pnlArenaEditDeck.DispDeckCard ();
			Destroy (gameObject);
		}
	}

	// デッキ編集画面に戻る
	public void OnClickCloseReadDeck ()
	{
		if (!btnManager.GetUsedBtn ()) {
			AndroidBackButtonMgr.self.Pop();
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.WINDOW_CLOSE, false, 1f);
			Destroy (gameObject);
		}
	}
#endregion ボタン処理関連
}
