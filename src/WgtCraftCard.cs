/*
 * Is one card tile in the craft card list. Start finds the button manager through the parent
 * PnlEditDeckControl and the list page through PnlCardList. A press starts a swipe that pages the
 * list, and a click marks buttons busy and opens the craft dialog for this tile. SetCraftData
 * binds card data, loads the small texture when it is not cached, and updates the count label, the
 * object name and the cover. SetCardNum adjusts the counts, and SetTurnCard shows the card's back
 * or turns it to the front.
 */
using UnityEngine;

public class WgtCraftCard : MonoBehaviour
{
	public enum TURN_TYPE
	{
		FLONT,
		REVERSE
	}

	[SerializeField]
	private UITexture texCard;
	[SerializeField]
	private UILabel lblCardNum;
	[SerializeField]
	private GameObject cardCover;
	[SerializeField]
	private Texture texReverseCard;

	public CraftCardData craftCardData;

	private PnlCardList wgtCardListPage;

	private BtnManager btnManager;

	private AudioClip seClip;

	private bool useEffect;

	private void Start()
	{
		this.btnManager = base.GetComponentInParent<PnlEditDeckControl>().GetBtnManager();
		this.wgtCardListPage = base.GetComponentInParent<PnlCardList>();
	}

	private void OnDestroy()
	{
		this.btnManager = null;
		this.craftCardData = null;
	}

	public void OnPressCard()
	{
		if (!this.btnManager.GetUsedBtn())
		{
			EditDeckFrick.self.StartFrick(new EditDeckFrick.OnFrickNext(this.wgtCardListPage.OnClickNextPage), new EditDeckFrick.OnFrickPrev(this.wgtCardListPage.OnClickPrevPage));
		}
	}

	public void OnReleaseCard()
	{
		// When buttons are busy, a release leaves swipe tracking alone.
		if (!this.btnManager.GetUsedBtn())
		{
			EditDeckFrick.self.StopFrick();
		}
	}

	public void OnClickOpenCraftCardDialog()
	{
		if (this.btnManager) {
			// Stopping the swipe first keeps a pending page turn from firing after the dialog
			// opens.
			if (!this.btnManager.GetUsedBtn() && (bool)EditDeckFrick.self) {
				EditDeckFrick.self.StopFrick();
				SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1f, false);
				this.btnManager.SetUsedBtn(true);
				if ((bool)this.wgtCardListPage)
				{
					this.wgtCardListPage.OpenCraftCardDialog(base.gameObject);
				}
			}
		}
	}

	public void SetCraftData(CraftCardData craft_data, int user_bit_num)
	{
		this.craftCardData = new CraftCardData();
		// The field holds the caller's own object, so changes made by SetCardNum appear in it too.
		this.craftCardData = craft_data;
		if (craft_data.texCard == null)
		{
			AssetBundleManager.Instance.LoadAssetAsync<Texture>(AssetBundleNameConverter.GetAssetName(this.craftCardData.cardID, AssetBundleNameConverter.ASSETTYPE.CARD, AssetBundleNameConverter.SIZE.S, AssetBundleNameConverter.PLACE.DECK), delegate(Texture texture)
			{
				// The texture is cached on the data, so later binds skip loading. A failed load
				// shows the card back and caches that instead.
				craft_data.texCard = ((!(texture != null)) ? this.texReverseCard : texture);
				this.texCard.mainTexture = craft_data.texCard;
			}, false);
		}
		else
		{
			this.texCard.mainTexture = craft_data.texCard;
		}
		this.lblCardNum.text = craft_data.cardNum.ToString();
		// For example, cost 3 and ID "100" give "WgtCraftCard_c3_cid100".
		base.gameObject.name = "WgtCraftCard_c" + this.craftCardData.costNum.ToString() + "_cid" + this.craftCardData.cardID.ToString();
		// A count of zero or less shows the covered state.
		if (0 < craft_data.cardNum)
		{
			this.SetCardCover(false);
		}
		else
		{
			this.SetCardCover(true);
		}
	}

	public void SetCardNum(int card_num)
	{
		// card_num is a change, added to both cardNum and dustNum; for example, 1 plus -1 gives 0,
		// which brings the cover back.
		this.craftCardData.cardNum += card_num;
		this.craftCardData.dustNum += card_num;
		this.lblCardNum.text = this.craftCardData.cardNum.ToString();
		if (0 < this.craftCardData.cardNum)
		{
			this.SetCardCover(false);
		}
		else
		{
			this.SetCardCover(true);
		}
	}

	public void SetCardCover(bool active)
	{
		if (active)
		{
			// With notCrateFlg, the cover overlay shows over the card at full alpha; otherwise the
			// card is dimmed to half alpha with no overlay.
			if (this.craftCardData.notCrateFlg)
			{
				this.cardCover.SetActive(true);
				this.texCard.alpha = 1f;
			}
			else
			{
				this.texCard.alpha = 0.5f;
				this.cardCover.SetActive(false);
			}
		}
		else
		{
			this.cardCover.SetActive(false);
			this.texCard.alpha = 1f;
		}
	}

	public void SetTurnCard(TURN_TYPE status)
	{
		switch (status)
		{
		case TURN_TYPE.FLONT:
		{
			// The tween's start and end are configured outside this code; SetFlip clears the
			// back's horizontal mirror 0.1 s later.
			TweenRotation component = this.texCard.GetComponent<TweenRotation>();
			component.enabled = true;
			component.ResetToBeginning();
			base.StartCoroutine("SetFlip");
			this.lblCardNum.gameObject.SetActive(true);
			break;
		}
		case TURN_TYPE.REVERSE:
		default:
			// The back is rotated 180 degrees about Y and mirrored, with the count hidden and the
			// cover removed.
			this.texCard.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			this.texCard.mainTexture = this.texReverseCard;
			this.texCard.flip = UIBasicSprite.Flip.Horizontally;
			this.lblCardNum.gameObject.SetActive(false);
			this.SetCardCover(false);
			break;
		}
	}

	private System.Collections.IEnumerator SetFlip()
	{
		yield return new WaitForSeconds(0.1f);
		this.texCard.flip = UIBasicSprite.Flip.Nothing;
	}

	/// <summary>
	/// Resets rotation and mirroring and shows the count; the texture is left as it is.
	/// </summary>
	public void SetResetRotationCard()
	{
		this.texCard.flip = UIBasicSprite.Flip.Nothing;
		this.texCard.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		this.lblCardNum.gameObject.SetActive(true);
	}
}
