/*
 * Represents one card entry in the deck list. Each widget holds an own-ID list and a deck-index
 * list for its copies. CreateDeckCardData starts it from a holder card, InitAddSameDeckCardNum
 * adds copies and RemoveDeckCardData removes the last one. Dragging leaves a clone in the list and
 * moves the original onto the select panel; dropping it high enough sends the clone to the holder
 * list. CardNumTextUpdate removes the widget once the deck count reaches zero. PlayDeckInEffect
 * fades a colored sprite in and out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WgtEditDeck_DeckCard : MonoBehaviour
{
	[SerializeField] private UILabel cardID;
	[SerializeField] private UILabel lblCardNum;
	[SerializeField] private UITexture texCardImage;
	[SerializeField] private UIDragDropItem dropItem;
	[SerializeField] private Texture texReverseCard;
	[SerializeField] private UISprite sprDeckInEffect = null;

	private bool dragCardFlg = false;
	public EditDeckCardData cardData = new EditDeckCardData();
	private GameObject clone = null;

	private BtnManager btnManager = null;
	private AudioClip seClip;

	[SerializeField] private UILabel lblHaveID = null;
	[SerializeField] private UILabel lblIndexID = null;

	private PnlEditDeckCardSelect pnlEditDeckCardSelect = null;

	/// <summary>
	/// Local position after the drag setup, used by OnDrag to detect real movement.
	/// </summary>
	private Vector3 defaultCardPos;

	// Use this for initialization
	void Start ()
	{
		pnlEditDeckCardSelect = GetComponentInParent<PnlEditDeckCardSelect>();
	}

	void OnDestroy()
	{
		pnlEditDeckCardSelect = null;
		texCardImage = null;
		clone = null;
	}

	public void OnRelaseCard()
	{
		if (dragCardFlg)
		{
			dragCardFlg = false;
			// Restores the clone left in the list, un-greying it and re-enabling its scroll
			// dragging, and then destroys the dragged original.
			clone.GetComponentInChildren<UITexture>().color = Color.white;
			clone.GetComponentInChildren<UIDragScrollView>().enabled = true;

			if(this.gameObject != null)
			{
				Destroy(this.gameObject);
			}
		}
	}

	public void OnClickCard()
	{
		// btnManager is assigned only in CreateDeckCardData or SetCardData, so one of them must
		// run before any click.
		if (!btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1.0f);

			// Unlike OnClickCoverPanel, this also re-enables scroll dragging on the card before
			// opening the description dialog.
			gameObject.GetComponent<UIDragScrollView>().enabled = true;

			btnManager.SetUsedBtn(true);
			GameObject cardObj = Instantiate(Resources.Load("Prefabs/SceneMenu/EditDeck/EditDeck/PnlCardDescDialog")) as GameObject;
			cardObj.transform.parent = pnlEditDeckCardSelect.gameObject.transform;
			cardObj.transform.localPosition = Vector3.zero;
			cardObj.transform.transform.localScale = Vector3.one;
			PnlEditDeckCardDesc cardDesc = cardObj.GetComponent<PnlEditDeckCardDesc>();
			cardDesc.OpenDescCardDialog(gameObject);
		}
	}

	public void OnClickCoverPanel()
	{
		if (!btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1.0f);
			btnManager.SetUsedBtn(true);
			GameObject cloneDesc = Instantiate(Resources.Load("Prefabs/SceneMenu/EditDeck/EditDeck/PnlCardDescDialog")) as GameObject;
			cloneDesc.transform.parent = pnlEditDeckCardSelect.gameObject.transform;
			cloneDesc.transform.localPosition = Vector3.zero;
			cloneDesc.transform.transform.localScale = Vector3.one;
			PnlEditDeckCardDesc cardDesc = cloneDesc.GetComponent<PnlEditDeckCardDesc>();
			cardDesc.OpenDescCardDialog(gameObject);
		}
	}

	void OnDragStart()
	{
		dragCardFlg = true;
		// The copy takes this card's place in the list, while the original becomes the item that
		// follows the pointer.
		clone = NGUITools.AddChild(transform.parent.gameObject, this.gameObject);
		clone.transform.localPosition = this.transform.localPosition;
		clone.transform.localScale = this.transform.localScale;
		clone.name = this.gameObject.name;
		// Layer 5 is Unity's built-in UI layer.
		clone.layer = 5;

		BoxCollider boxCollider = clone.GetComponent<BoxCollider>();
		boxCollider.enabled = true;
		WgtEditDeck_DeckCard cloneDeckCard = clone.GetComponent<WgtEditDeck_DeckCard>();
		cloneDeckCard.SetCardData(cardData);

		pnlEditDeckCardSelect.SetDeckCardList(gameObject, clone);

		// This name marks the dragged original, and OnDragEnd checks for it. The clone keeps the
		// card's sort name.
		this.name = "DraggedDeckCard";
		this.transform.parent = pnlEditDeckCardSelect.transform.transform;

		// A dedicated panel at depth 150 draws the dragged card above the list.
		UIPanel panel = this.gameObject.AddComponent<UIPanel>();
		panel.depth = 150;
		pnlEditDeckCardSelect.DragCardUpdate(this.gameObject);	//ドラッグ前の位置に戻りたいので保存する
		defaultCardPos = this.gameObject.transform.localPosition;
		// The image and count stay hidden until OnDrag sees the card move away from
		// defaultCardPos.
		texCardImage.gameObject.SetActive(false);
		lblCardNum.gameObject.SetActive(false);
	}

	void OnDrag()
	{
		// Once moved, only the image is shown and the clone in the list is greyed to mark the
		// source.
		if (defaultCardPos != this.gameObject.transform.localPosition)
		{
			texCardImage.gameObject.SetActive(true);
			lblCardNum.gameObject.SetActive(false);
			clone.GetComponentInChildren<UITexture>().color = Color.gray;
		}
	}

	void OnDragEnd()
	{
		if(clone)
		{
			clone.GetComponentInChildren<UITexture>().color = Color.white;
			if (this.gameObject.name == "DraggedDeckCard")
			{
				// Disabling the drag item stops the dropped original from being picked up again.
				this.transform.gameObject.GetComponent<UIDragDropItem>().enabled = false;
				// Only a drop above 5.0 in local y counts as leaving the deck. For example, y =
				// 5.0 does not move the clone to the holder list.
				if (this.transform.localPosition.y > 5.0f)
				{
					clone.GetComponentInParent<PnlEditDeckCardSelect>().AddHolderCard(clone);	//所持リストに追加
				}
			}
		}
	}

	public void CreateDeckCardData(EditDeckCardData holderCardData, bool effect)
	{
		// The panel and button lock are resolved here so the widget works right after this call,
		// without waiting for Start.
		pnlEditDeckCardSelect = GetComponentInParent<PnlEditDeckCardSelect>();
		PnlEditDeckControl control = GetComponentInParent<PnlEditDeckControl>();
		btnManager = control.m_PageBaseMenuControl.GetBtnManager();

		cardData.cardID			= holderCardData.cardID;
		cardData.cardName		= holderCardData.cardName;
		cardData.costNum		= holderCardData.costNum;
		cardData.rareNum		= holderCardData.rareNum;
		cardData.dustNum		= holderCardData.dustNum;
		cardData.deckInCardNum	= holderCardData.deckInCardNum;
		cardData.haveCardNum	= holderCardData.haveCardNum;
		// Overrides the value copied two lines up, so a new deck widget always starts at one copy.
		cardData.deckInCardNum	= 1;
		cardData.holderInCardNum = holderCardData.holderInCardNum;
		cardData.subject		= holderCardData.subject;
		cardData.underSideFlg	= holderCardData.underSideFlg;
		cardData.usID			= holderCardData.usID;
		cardData.notCrateFlg    = holderCardData.notCrateFlg;
		cardData.createBitNum	= holderCardData.createBitNum;
		cardData.dustBitNum		= holderCardData.dustBitNum;
		cardData.useOtherDeckCardNum = holderCardData.useOtherDeckCardNum;
		cardData.voiceName		= holderCardData.voiceName;
		cardData.keywordText	= holderCardData.keywordText;
		cardData.ver			= holderCardData.ver;
		cardData.cardType = EditDeckCardData.CARD_TYPE.DECK;

		//カードテクスチャ設定
		if(holderCardData.texCard == null)
		{
			// Cards without a texture show the card-back texture instead.
			cardData.texCard = texReverseCard;
		}
		else
		{
			cardData.texCard = holderCardData.texCard;
		}

		//名前ソート用
		string costText = cardData.costNum.ToString("D2");
		// ver must be a numeric string, or int.Parse throws. Zero padding keeps the names ordered:
		// cost 3, ver "1", ID 120 gives "WgtEditDeckCard_cost03_ver01_cid120", which sorts before
		// cost 10.
		string verText = int.Parse(cardData.ver).ToString("D2");
		string cidText = cardData.cardID.ToString();
		gameObject.name = "WgtEditDeckCard";
		gameObject.name += "_cost" + costText;
		gameObject.name += "_ver" + verText;
		gameObject.name += "_cid" + cidText;

		texCardImage.mainTexture = cardData.texCard;


		// The holder's count selects which own ID moves into the deck. For example, deckInCardNum
		// 2 takes ownIDList[1]. A count of 0 gives index -1 and throws.
		int cardNum = holderCardData.deckInCardNum - 1;
		cardData.ownIDList.Add(holderCardData.ownIDList[cardNum]);

		// The panel hands out a deck index as a string, and RemoveDeckIndex later gets it back as
		// an int.
		string cardIndex = pnlEditDeckCardSelect.AddDeckIndex();
		cardData.indexList.Add(cardIndex);

		ChangedCardData changedCardData = new ChangedCardData();
		changedCardData.ownID		= holderCardData.ownIDList[cardNum];
		changedCardData.index	= cardIndex;

		cardID.text = "ID:" + cardData.cardID;
		CardNumTextUpdate();

		if(effect)
		{
			PlayDeckInEffect();
		}
	}

	//デッキから同じカードを減らす
	public void RemoveDeckCardData()
	{
		pnlEditDeckCardSelect.removeDeckCardNum();

		// Copies are removed last-in-first-out. Both lists need at least one entry, or the index
		// becomes -1 and throws.
		int cardNum = cardData.ownIDList.Count - 1;
		int indexNum = cardData.indexList.Count - 1;

		ChangedCardData changedCardData = new ChangedCardData();
		changedCardData.ownID	= cardData.ownIDList[cardNum];
		changedCardData.index	= cardData.indexList[indexNum];

		pnlEditDeckCardSelect.RemoveDeckIndex(int.Parse(changedCardData.index));
		cardData.ownIDList.Remove(cardData.ownIDList[cardNum]);
		cardData.indexList.Remove(cardData.indexList[indexNum]);

		CardNumTextUpdate();
	}

	IEnumerator GridDeckReposition(UIGrid grid)
	{
		// Runs on the grid, so it outlives this card; waits a frame so the grid lays out without it.
		yield return null;
		grid.Reposition();
	}

	public void InitAddSameDeckCardNum(string own_id, string index_id,bool effect)
	{
		cardData.ownIDList.Add(own_id);
		cardData.indexList.Add(index_id);

		CardNumTextUpdate();
		if(effect)
		{
			PlayDeckInEffect();
		}
	}

	public void SetCardData(EditDeckCardData data)
	{
		pnlEditDeckCardSelect = GetComponentInParent<PnlEditDeckCardSelect>();
		PnlEditDeckControl control = GetComponentInParent<PnlEditDeckControl>();
		btnManager = control.m_PageBaseMenuControl.GetBtnManager();

		cardData = data;
		cardID.text = "ID:" + cardData.cardID;

		//名前ソート用
		string costText = cardData.costNum.ToString("D2");
		string verText = int.Parse(cardData.ver).ToString("D2");
		string cidText = cardData.cardID.ToString();
		gameObject.name = "WgtEditDeckCard";
		gameObject.name += "_cost" + costText;
		gameObject.name += "_ver" + verText;
		gameObject.name += "_cid" + cidText;

		texCardImage.mainTexture = cardData.texCard;

		CardNumTextUpdate();
	}

	//カードの枚数更新
	public void CardNumTextUpdate()
	{
		lblCardNum.text = cardData.deckInCardNum.ToString();
		// At zero the widget repositions its grid, leaves the panel's list, clears the panel's
		// displayed card with -1 and destroys itself.
		if(cardData.deckInCardNum == 0)
		{ 
			if(gameObject.activeSelf)
			{
				UIGrid grid = GetComponentInParent<UIGrid>();
				grid.StartCoroutine(GridDeckReposition(grid));
			}
			else
			{
				// When the card is already inactive, the grid is repositioned at once instead of a
				// frame later.
				GetComponentInParent<UIGrid>().Reposition();
			}
			gameObject.SetActive(false);
			pnlEditDeckCardSelect.RemoveDeckCardList(gameObject);
			pnlEditDeckCardSelect.SetDespDeckCard(-1);
			Destroy(gameObject);		//消す
		}
	}

	private void PlayDeckInEffect()
	{
		sprDeckInEffect.gameObject.SetActive(true);

		Color color = Color.white;
		string status = string.Empty;

		// underSideFlg takes precedence over subject. A subject outside 1–5 leaves status empty
		// and unmatched.
		if (cardData.underSideFlg)
		{
			status = "#d245ffd7";                                       // サポート;
		}
		else
		{
			switch (cardData.subject)                               // Subject設定;
			{
				case 1: status = "#70ff35d7"; break;                      // Attack(攻撃) 薄い緑;
				case 2: status = "#bfbfbfd7"; break;                    // Deffence(防御) 水色＋灰色;
				case 4: status = "#ff5353d7"; break;                    // debuff(弱体) 少し薄い赤;
				case 5: status = "#fff45cd7"; break;                    // 全体攻撃 薄い黄色;
				case 3: status = "#449effd7"; break;                    // 支援 薄い青;
			}
		}
		ColorUtility.TryParseHtmlString(status, out color);

		sprDeckInEffect.color = color;
		TweenAlpha effAlpha = sprDeckInEffect.GetComponent<TweenAlpha>();
		// Each effect is a fade-in that OnFinishedAlphaDeckInEffect turns into a fade-out.
		effAlpha.from = 0.0f;
		effAlpha.to = 1.0f;
		effAlpha.enabled = true;
		effAlpha.ResetToBeginning();

		TweenScale effScale = sprDeckInEffect.GetComponent<TweenScale>();
		effScale.enabled = true;
		effScale.ResetToBeginning();
	}

	public void OnFinishedAlphaDeckInEffect()
	{
		TweenAlpha tweenAlpha = sprDeckInEffect.GetComponent<TweenAlpha>();
		// from == 0 marks the fade-in phase. The first finish reverses the tween to 1→0, and the
		// second finish hides the sprite.
		if(tweenAlpha.from == 0.0f)
		{
			tweenAlpha.from = 1.0f;
			tweenAlpha.to = 0.0f;
			tweenAlpha.enabled = true;
			tweenAlpha.ResetToBeginning();
		}
		else
		{
			sprDeckInEffect.gameObject.SetActive(false);
		}
	}

	//作成or破棄したカードの画像を設定する
	public void SetEditDeckCardTex(Texture tex)
	{
		// Updates the card data and the displayed image together so the two stay in step.
		cardData.texCard = tex;
		texCardImage.mainTexture = cardData.texCard;
	}
}
