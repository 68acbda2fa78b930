/*
 * Shows a list of bought cards in a grid of 16 reusable slots (two rows of 8), one page at a time,
 * with tabs that filter by rarity or by the new flag. Init saves the list and works out the page
 * count, then builds the slots from a template. CardSort splits the cards into per-rarity lists
 * and a New list, sorts them, and starts InitCardObj on the All tab. InitCardObj downloads each
 * card texture on the current page through DownLoadManager, attaches a rarity background effect,
 * and caches the page's textures in the active tab's dictionary. Page buttons, horizontal drags
 * and tab clicks stop the running coroutine and start a new one; data, Dic and page hold the
 * active tab's state between runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PnlBuyCardSkipDialog : MonoBehaviour
{
	private const string pageText = "Page";
	/// <summary>最大数</summary>
	private const int objMax = 16;
	/// <summary>
	/// A page turn needs the pointer's x to move more than 30 screen pixels between DragStart and
	/// DragEnd; shorter drags are ignored.
	/// </summary>
	private const int FrickLength = 30;
	/// <summary>
	/// SetDetailTex divides the background height by this to get the detail zoom, e.g. a height of
	/// 628 gives 628 / 157 * 0.95 = 3.8.
	/// </summary>
	private const int cardBaseSize = 157;

	[SerializeField] private SkipDialogCardBase cardBase = default;
	[SerializeField] private Transform cardStorage = default;
	[SerializeField] private UILabel PageNoether = default;
	[SerializeField] private GameObject GetLabel = default;

	[SerializeField] private GameObject DetaileObject = default;
	[SerializeField] private UIWidget DetaileBg = default;

	[SerializeField] private UIButton[] ButtonSprite = default;
	[SerializeField] private TweenPosition TweenPos = default;
	[SerializeField] private UISprite bg = default;
	[SerializeField] private UIButton btnNext = default;
	[SerializeField] private UIButton btnPrev = default;

	/// <summary>
	/// The same 16 slots are reused for every page; card i of the list goes into slot i - pageNo *
	/// 16.
	/// </summary>
	private GameObject[] card = new GameObject[objMax];
	private List<BuyCardData> cardData = new List<BuyCardData>();
	private List<BuyCardData> commonList = new List<BuyCardData>();
	private List<BuyCardData> rareList = new List<BuyCardData>();
	private List<BuyCardData> superRareList = new List<BuyCardData>();
	private List<BuyCardData> gameChangerList = new List<BuyCardData>();
	private List<BuyCardData> NewList = new List<BuyCardData>();
	/// <summary>
	/// Each tab keys its dictionary by 1-based page number, storing the 16 textures for that page
	/// so a revisited page skips downloading.
	/// </summary>
	private Dictionary<int, Texture[]> cardDic = new Dictionary<int, Texture[]>();
	private Dictionary<int, Texture[]> commonDic = new Dictionary<int, Texture[]>();
	private Dictionary<int, Texture[]> rareDic = new Dictionary<int, Texture[]>();
	private Dictionary<int, Texture[]> superRareDic = new Dictionary<int, Texture[]>();
	private Dictionary<int, Texture[]> gameChangerDic = new Dictionary<int, Texture[]>();
	private Dictionary<int, Texture[]> NewDic = new Dictionary<int, Texture[]>();

	private Coroutine cor;

	private enum TabType
	{
		All,
		GC,
		SR,
		R,
		C,
		New,
	}
	/// <summary>
	/// Index 0 is the sprite for unselected tab buttons and index 1 is for the selected one.
	/// </summary>
	private string[] SpriteName = { "button_filter_01", "button_filter_02" };

	private float Start;
	private float End;
	public float setStart { set { Start = value; } }
	public float setEnd { set { End = value; } }
	/// <summary>現在開示中のページ</summary>
	private int nowPage = 1;
	/// <summary>カードデータ</summary>
	private List<BuyCardData> data = new List<BuyCardData>();
	private Dictionary<int, Texture[]> Dic = new Dictionary<int, Texture[]>();
	/// <summary>前ページカード開示の判定用</summary>
	private int page = -1;
	/// <summary>
	/// Write-only switch for all 16 slots; the slots are null until InstantiateCardObj fills them.
	/// </summary>
	bool CardObjectActive
	{
		set
		{
			for (int i = 0; i < card.Length; i++)
				card[i].SetActive(value);
		}
	}

	///サウンドのやつ
	AudioClip seClip;

	/// <summary>最大ページ番号</summary>
	private int pageNumMax;

	private void OnDestroy()
	{
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(List<BuyCardData> bcd)
	{
		//戻るキーの登録
		AndroidBackButtonMgr.self.Push(this, "OnClickClose");

		// Keeps the caller's list itself, so SortRare(cardData) in CardSort also reorders the
		// caller's list.
		cardData = bcd;

		// Rounds up, e.g. 17 cards gives (17 + 15) / 16 = 2 pages; 0 cards gives 0 here, while
		// TabClick sets a minimum of 1.
		pageNumMax = (cardData.Count + objMax - 1) / objMax;

		// With num 0 this only refreshes the page label and arrow buttons, with no slide tween.
		SetPageNoether(0);

		// The slots must exist before CardSort hides them and starts filling them.
		InstantiateCardObj();
		CardSort();
	}

	/// <summary>
	/// カードオブジェクトの初期化
	/// </summary>
	void InstantiateCardObj()
	{
		for (int i = 0; i < card.Length; i++)
		{
			card[i] = Instantiate(cardBase.gameObject);
			card[i].transform.parent = cardStorage;
			card[i].transform.localScale = Vector3.one;
			// Column x starts at -434 and steps 119.5; the first 8 slots go at y 114, the rest at
			// -109, e.g. i = 9 gives (-314.5, -109).
			card[i].transform.localPosition = new Vector3(-434f + 119.5f * (i % 8), i < 8 ? 114f : -109f, 0f);
			card[i].SetActive(false);
		}

		// Only the clones remain, so the template is no longer in the scene.
		Destroy(cardBase.gameObject);
	}

	/// <summary>
	/// カードデータの分別
	/// </summary>
	private void CardSort()
	{
		CardObjectActive = false;

		for (int i = 0; i < cardData.Count; i++)
		{
			// rareType 0 to 3 go to common, rare, super rare and game changer; any other value
			// appears only under All, or New if flagged.
			switch (cardData[i].rareType)
			{
				case 0:
					commonList.Add(cardData[i]);
					break;
				case 1:
					rareList.Add(cardData[i]);
					break;
				case 2:
					superRareList.Add(cardData[i]);
					break;
				case 3:
					gameChangerList.Add(cardData[i]);
					break;
			}

			// New is independent of rarity, so a card can be in a rarity list and in New.
			InsertNewList(cardData[i]);
		}

		// All and New are ordered by rarity, highest first; each rarity list needs only Id order
		// because its rarities are equal.
		SortRare(cardData);
		SortId(commonList);
		SortId(rareList);
		SortId(superRareList);
		SortId(gameChangerList);
		SortRare(NewList);

		cor = StartCoroutine(InitCardObj(cardData, cardDic));

		// 0 is TabType.All, matching the All list just started.
		SetButtonSprite(0);
	}

	/// <summary>
	/// Newカードを条件で分別
	/// </summary>
	void InsertNewList(BuyCardData data)
	{
		// Only a NewCard value of exactly 1 counts as new.
		if (data.NewCard == 1)
		{
			NewList.Add(data);
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	IEnumerator InitCardObj(List<BuyCardData> _data = null, Dictionary<int, Texture[]> _dic = null)
	{
		// Page turns pass no arguments and keep the current tab's list and cache; a tab switch
		// swaps them and clears the caches through DicReset.
		if (_data != null)
		{
			data = _data;
			Dic = _dic;

			DicReset();
		}

		// GetLabel is shown only when the active list is empty.
		GetLabel.SetActive(data.Count == 0 ? true : false);

		/// <summary>計算用にページ番号を調整する</summary>
		int pageNo = nowPage - 1;

		// The page is already on screen, so the coroutine ends the short loading indicator and
		// stops; TabClick resets page to -1 so a tab switch always redraws.
		if (page == pageNo)
		{
			PnlLoadingShort.self.LoadEnd();
			yield break;
		}

		page = pageNo;

		CardObjectActive = false;

		/// <summary>カードを表示する</summary>
		CardObjectInitTex(data.Count);

		Texture[] _Tex = new Texture[objMax];

		if (!Dic.ContainsKey(nowPage))
		{
			// Covers indexes pageNo * 16 to pageNo * 16 + 15 and stops at the list end, e.g. 20
			// cards on page 2 gives i = 16 to 19.
			for (int i = pageNo * objMax; i < pageNo * objMax + objMax; i++)
			{
				if (data.Count <= i)
					break;

				/// <summary>テクスチャがダウンロードできているか</summary>
				while (!DownLoadManager.self.GetLoadEnd())
				{
					yield return null;
				}

				// Requests the large card texture keyed by the card Id, then waits for it before
				// fetching the texture.
				DownLoadManager.self.SetResource(data[i].Id.ToString(), DownLoadManager.ASSETTYPE.CARD,
					DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX);
				DownLoadManager.self.LoadStart();

				while (!DownLoadManager.self.GetLoadEnd())
				{
					yield return null;
				}

				Texture tex = DownLoadManager.self.GetTexture(data[i].Id.ToString(), DownLoadManager.ASSETTYPE.CARD,
					DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX);

				// The texture and effect are written onto the shared BuyCardData, so the same card
				// in other tab lists carries them too.
				data[i].mainTex = tex;

				GameObject effect = null;
				// Common cards get no background effect, and a rareType outside the enum also
				// leaves the effect null.
				switch ((ShopData.RARETYPE)data[i].rareType)
				{
					case ShopData.RARETYPE.GAMECHANGER:
						effect = PnlShopControl.self.GetEffectObj(PnlShopControl.CARDEFFECT.BG_GAMECHANGER);
						break;
					case ShopData.RARETYPE.SUPERARE:
						effect = PnlShopControl.self.GetEffectObj(PnlShopControl.CARDEFFECT.BG_SUPERRARE);
						break;
					case ShopData.RARETYPE.RARE:
						effect = PnlShopControl.self.GetEffectObj(PnlShopControl.CARDEFFECT.BG_RARE);
						break;
					case ShopData.RARETYPE.COMMON:
						effect = null;
						break;
				}

				data[i].EffectBg = effect;

				// Both branches give the same slot index, e.g. i = 19 on page 2 (pageNo 1) maps to
				// slot 3.
				_Tex[pageNo == 0 ? i : i - pageNo * objMax] = tex;

				card[pageNo == 0 ? i : i - pageNo * objMax].GetComponent<SkipDialogCardBase>().Init(data[i], this);

				// Waits half of the flip duration that StartTweenRot returns before loading the
				// next card, so the flips are staggered.
				yield return new WaitForSeconds(card[pageNo == 0 ? i : i - pageNo * objMax]
					.GetComponent<SkipDialogCardBase>().StartTweenRot() / 2f);
			}

			// The page is cached only after every card has loaded; if the coroutine is stopped
			// part way, the page downloads again next time.
			Dic.Add(nowPage, _Tex);
		}
		else
		{
			/// <summary>カードを表示する</summary>
			CardObjectInitTex(data.Count);

			// Cached page: the stored textures are reused and all flips start together, with no
			// waiting.
			if (Dic.ContainsKey(nowPage))
				_Tex = Dic[nowPage];
			else
				yield break;

			for (int i = pageNo * objMax; i < pageNo * objMax + objMax; i++)
			{
				if (data.Count <= i)
					break;

				data[i].mainTex = _Tex[pageNo == 0 ? i : i - pageNo * objMax];
				card[pageNo == 0 ? i : i - pageNo * objMax].GetComponent<SkipDialogCardBase>().Init(data[i], this);
				card[pageNo == 0 ? i : i - pageNo * objMax].GetComponent<SkipDialogCardBase>().StartTweenRot();
			}
		}
		// Clearing cor keeps StopCardCor from stopping a coroutine that has already finished.
		cor = null;
	}

	private void DicReset()
	{
		cardDic.Clear();

		commonDic.Clear();
		rareDic.Clear();
		superRareDic.Clear();
		gameChangerDic.Clear();
	}

	/// <summary>
	/// コルーチンストップ
	/// </summary>
	private void StopCardCor()
	{
		if (cor != null)
		{
			StopCoroutine(cor);
			cor = null;
		}
	}

	/// <summary>
	/// IDの若い順にソートする
	/// </summary>
	private void SortId(List<BuyCardData> list)
	{
		list.Sort((mca1, mca2) =>
		{
			// Sorts by Id, smallest first.
			return mca1.Id - mca2.Id;
		});
	}

	/// <summary>
	/// レアリティの高い順にソートする
	/// </summary>
	private void SortRare(List<BuyCardData> list)
	{
		list.Sort((mca1, mca2) =>
		{
			// Higher rareType comes first; equal rarities fall back to Id, smallest first.
			int result = mca2.rareType - mca1.rareType;
			return result != 0 ? result : mca1.Id - mca2.Id;
		});
	}

	/// <summary>
	/// ページVIEWのセット
	/// </summary>
	private bool SetPageNoether(int num)
	{
		bool isActive = false;

		// Wraps around, e.g. with 3 pages, +1 from page 3 gives 1 and -1 from page 1 gives 3.
		nowPage += num;

		if (nowPage < 1)
		{
			nowPage = pageNumMax;
		}
		else if (pageNumMax < nowPage)
		{
			nowPage = 1;
		}

		// Slides the grid in from 150 units right when moving forward and from the left when
		// moving back; there is no slide with one page or with num 0.
		if (pageNumMax != 1 && num > 0)
		{
			TweenPos.from = Vector3.right * 150f;
			TweenPos.enabled = true;
			TweenPos.ResetToBeginning();
		}
		else if (pageNumMax != 1 && num < 0)
		{
			TweenPos.from = Vector3.left * 150f;
			TweenPos.enabled = true;
			TweenPos.ResetToBeginning();
		}

		// Produces text such as "Page2/3".
		PageNoether.text = pageText + nowPage.ToString() + "/" + pageNumMax.ToString();

		// With only one page, both arrows are disabled and gray.
		if (pageNumMax == 1)
		{
			// ページ内にカードがない場合
			SetPagiNateBtnActive(btnNext, false);
			SetPagiNateBtnActive(btnPrev, false);
		}
		else
		{
			SetPagiNateBtnActive(btnNext, true);
			SetPagiNateBtnActive(btnPrev, true);
		}

		return isActive;
	}

	private void SetButtonSprite(int num)
	{
		for (int i = 0; i < ButtonSprite.Length; i++)
			ButtonSprite[i].normalSprite = SpriteName[0];

		// num is a TabType value, so ButtonSprite must be ordered like TabType.
		ButtonSprite[num].normalSprite = SpriteName[1];
	}

	/// <summary>
	/// ページ送り
	/// </summary>
	public void FrickPage()
	{
		int page = 0;

		// Dragging right to left moves forward, e.g. Start 500 and End 450 give vec 50, which is
		// over 30, so page is +1.
		float vec = Start - End;

		if (vec > FrickLength)
			page = 1;
		else if (vec < -FrickLength)
			page = -1;

		//ページ送りがなかった場合はカード画像の制作を行わない
		if (SetPageNoether(page) || page == 0) return;

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

		/// <summary>カードを表示する</summary>
		StopCardCor();
		cor = StartCoroutine(InitCardObj());
	}

	/// <summary>
	/// ウィンドウが消去される瞬間の処理
	/// </summary>
	IEnumerator WindowClose()
	{
		for (int i = 0; i < card.Length; i++)
		{
			// Removes each slot's card effects before the fade.
			card[i].GetComponent<SkipDialogCardBase>().EffectObjectDestroy();
		}

		// Fades only if no alpha tween is already running, and waits until the tween disables
		// itself at the end.
		if (!GetComponent<TweenAlpha>().enabled)
		{
			//tweenで半透明にする
			TweenAlpha pnl_tweenAlpha = GetComponent<TweenAlpha>();
			pnl_tweenAlpha.enabled = true;
			pnl_tweenAlpha.from = 1.0f;
			pnl_tweenAlpha.to = 0.0f;
			pnl_tweenAlpha.ResetToBeginning();

			while (pnl_tweenAlpha.enabled)
			{
				yield return null;
			}
		}

		// After the fade, the shop clears its card data and resets back-button handling before
		// this object is destroyed.
		PnlShopControl.self.ClearCardData();
		PnlShopControl.self.ResetBackButton();

		Destroy(gameObject);
		cor = null;
		yield break;
	}

	private void CardObjectInitTex(int count)
	{
		// The last page shows data.Count % 16 slots, or 16 when that remainder is 0; other pages
		// show 16 and an empty list shows 0, e.g. 20 cards on page 2 gives 4.
		int number = nowPage == pageNumMax ? data.Count % objMax : card.Length;
		number = number == 0 ? objMax : number;
		number = count == 0 ? 0 : number;

		for (int i = 0; i < number; i++)
		{
			card[i].SetActive(true);
			card[i].GetComponent<SkipDialogCardBase>().InitTex();
		}
	}

	#region ボタン
	/// <summary>
	/// ページ送りボタンを左に送る
	/// </summary>
	public void OnClickLeft()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

		//ページ送りがなかった場合はカード画像の制作を行わない
		if (SetPageNoether(-1)) return;

		/// <summary>カードを表示する</summary>
		StopCardCor();
		cor = StartCoroutine(InitCardObj());
	}

	/// <summary>
	/// ページ送りボタンを右に送る
	/// </summary>
	public void OnClickRight()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

		//ページ送りがなかった場合はカード画像の制作を行わない
		if (SetPageNoether(1)) return;

		/// <summary>カードを表示する</summary>
		StopCardCor();
		cor = StartCoroutine(InitCardObj());
	}

	/// <summary>
	/// 閉じるボタン(ウィンドウを閉じるアクションへ移行)
	/// </summary>
	public void OnClickClose()
	{
		// Close is ignored while PnlLoading reports that loading has not ended.
		if (PnlLoading.self.GetLoadEnd())
		{
			// Removes the back-key handler pushed in Init.
			AndroidBackButtonMgr.self.Pop();

			StopCardCor();
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
			StartCoroutine(WindowClose());
		}
	}

	/// <summary>
	/// カードのタブソート
	/// </summary>
	void TabClick(List<BuyCardData> card, Dictionary<int, Texture[]> _dic)
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

		pageNumMax = (card.Count + objMax - 1) / objMax;
		// Even an empty tab gets one page, e.g. 0 cards gives 1, so the label and wrap logic stay
		// within range.
		pageNumMax = pageNumMax == 0 ? 1 : pageNumMax;
		nowPage = 1;
		// Setting page to -1 makes InitCardObj redraw page 1 even if the previous tab was also
		// showing page 1.
		page = -1;
		SetPageNoether(0);

		Debug.Log(card.Count);

		/// <summary>カードを表示する</summary>
		StopCardCor();
		cor = StartCoroutine(InitCardObj(card, _dic));
	}

	public void OnClickAll()
	{
		SetButtonSprite((int)TabType.All);
		TabClick(cardData, cardDic);
	}

	public void OnClickGameChanger()
	{
		SetButtonSprite((int)TabType.GC);
		TabClick(gameChangerList, gameChangerDic);
	}

	public void OnClickSuperRare()
	{
		SetButtonSprite((int)TabType.SR);
		TabClick(superRareList, superRareDic);
	}

	public void OnClickRare()
	{
		SetButtonSprite((int)TabType.R);
		TabClick(rareList, rareDic);
	}

	public void OnClickCommon()
	{
		SetButtonSprite((int)TabType.C);
		TabClick(commonList, commonDic);
	}

	public void OnClickNew()
	{
		SetButtonSprite((int)TabType.New);
		TabClick(NewList, NewDic);
	}

	/// <summary>
	/// ページめくりスタート
	/// </summary>
	public void DragStart()
	{
		// FrickPage compares this x with the one recorded in DragEnd.
		setStart = Input.mousePosition.x;
	}

	/// <summary>
	/// ページめくりエンド
	/// </summary>
	public void DragEnd()
	{
		setEnd = Input.mousePosition.x;

		FrickPage();
	}

	public void OnClickDetailEnd()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CARD_TURN);
		// Hiding the detail object's parent closes the whole zoom overlay.
		DetaileObject.transform.parent.gameObject.SetActive(false);
	}
	#endregion

	/// <summary>
	/// Shows an enlarged card: it starts at the tapped slot's position, then tweens to the center
	/// and scales up to fit DetaileBg's height.
	/// </summary>
	public void SetDetailTex(Texture _tex, Vector3 _pos)
	{
		DetaileObject.GetComponent<UITexture>().mainTexture = _tex;
		DetaileObject.transform.localPosition = _pos;
		DetaileObject.transform.localScale = Vector3.one;
		DetaileObject.transform.parent.gameObject.SetActive(true);

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CARD_TURN);

		//値の最大最小値決め
		TweenPosition tp = DetaileObject.GetComponent<TweenPosition>();
		tp.from = _pos;
		tp.to = Vector3.zero;

		tp.enabled = true;
		tp.ResetToBeginning();

		TweenScale ts = DetaileObject.GetComponent<TweenScale>();
		ts.from = Vector3.one;
		// Both axes use the same factor, e.g. a height of 314 gives 314 / 157 * 0.95 = 1.9.
		Vector3 _v = new Vector3((float)DetaileBg.height / cardBaseSize * 0.95f,
			(float)DetaileBg.height / cardBaseSize * 0.95f, 0);
		ts.to = _v;

		ts.enabled = true;
		ts.ResetToBeginning();
	}

	/// <summary>
	/// ページ送りボタンの色変更
	/// </summary>
	private void SetPagiNateBtnActive(UIButton btn, bool active)
	{
		// Sets the default and disabled colors to the same value, so a button looks white when
		// active and gray when inactive.
		if (active)
		{
			btn.GetComponent<UIButton>().enabled = true;
			btn.GetComponent<UIButton>().defaultColor = Color.white;
			btn.GetComponent<UIButton>().disabledColor = Color.white;
		}
		else
		{
			btn.GetComponent<UIButton>().enabled = false;
			btn.GetComponent<UIButton>().defaultColor = Color.gray;
			btn.GetComponent<UIButton>().disabledColor = Color.gray;
		}
	}
}
