/*
 * Shows one enlarged card in a description panel and animates it with NGUI tweens. Awake caches
 * the tweens from the serialized textures. Init must supply the edit control before any slide or
 * press, since those read its button manager and phase. A press starts a swipe through
 * EditDeckFrick, and a swipe slides this card out and asks the parent deck or craft description
 * panel for the next card. When the position tween ends, an outgoing card destroys itself and an
 * incoming one starts the parent's dialog tween. CreateMove and OnFinishedTweenScaleCard grow and
 * tilt the card for crafting, then return it to normal size.
 */
using UnityEngine;

public class PnlDescCard : MonoBehaviour
{
	private enum SLIDE_TYPE
	{
		IN,
		OUT
	}

	/// <summary>
	/// Set by each slide call and read when the position tween finishes.
	/// </summary>
	private SLIDE_TYPE slideType;

	[SerializeField]
	private UITexture texCard;

	[SerializeField]
	private UITexture texAfterImageEffect;

	[SerializeField]
	private GameObject sprCardCovar;

	private TweenScale tweenAfterImageScl;

	private TweenAlpha tweenAfterImageAlpha;

	private TweenScale tweenCardScl;

	private TweenRotation tweenCardRot;

	private TweenPosition tweenCardPos;

	private int rareID;

	private GameObject usEffectObj;

	private PnlEditDeckControl control;

	private BtnManager btnManager;

	private void Awake()
	{
		this.tweenCardScl = this.texCard.GetComponent<TweenScale>();
		this.tweenCardRot = this.texCard.GetComponent<TweenRotation>();
		this.tweenCardPos = this.texCard.GetComponent<TweenPosition>();
		this.tweenAfterImageScl = this.texAfterImageEffect.GetComponent<TweenScale>();
		this.tweenAfterImageAlpha = this.texAfterImageEffect.GetComponent<TweenAlpha>();
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
		this.texCard = null;
		this.texAfterImageEffect = null;
		this.btnManager = null;
	}

	public void Init(PnlEditDeckControl con)
	{
		this.control = con;
		this.btnManager = this.control.GetBtnManager();
	}

	public void SetUsEffect(bool active)
	{
		if (active)
		{
			// The effect prefab is created only once and then reused; later calls just set its
			// particles' layer again.
			if (this.usEffectObj == null)
			{
				this.usEffectObj = (Object.Instantiate(Resources.Load("Prefabs/Common/Zoom_Effect_US")) as GameObject);
				this.usEffectObj.transform.parent = this.texCard.gameObject.transform;
				this.usEffectObj.transform.localPosition = new Vector3(0f, -30f, 0f);
				this.usEffectObj.transform.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
			}
			ParticleSystem[] componentsInChildren = this.usEffectObj.GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem particleSystem in componentsInChildren)
			{
				particleSystem.gameObject.layer = 23;
			}
		}
		else if ((bool)this.usEffectObj)
		{
			// After Destroy, Unity's == treats the field as null, so the next activation creates a
			// fresh effect.
			Object.Destroy(this.usEffectObj);
		}
	}

	public void SetCardTex(Texture tex_card)
	{
		this.texCard.mainTexture = tex_card;
		// The after-image shares the card's texture, so the effect copies the card shown.
		this.texAfterImageEffect.mainTexture = tex_card;
	}

	public void SetCardCavarActive(bool active)
	{
		this.sprCardCovar.SetActive(active);
	}

	public void SlideIn_Right()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.SLIDE, false, 1f, false);
		this.slideType = SLIDE_TYPE.IN;
		// Starts one screen width to the right and ends at x 0. The start takes y from this
		// object, while the end takes y from the card texture.
		this.tweenCardPos.from = new Vector3(Screen.currentResolution.width, base.gameObject.transform.localPosition.y, 0f);
		this.tweenCardPos.to = new Vector3(0f, this.texCard.transform.localPosition.y, 0f);
		this.tweenCardPos.enabled = true;
		this.tweenCardPos.ResetToBeginning();
	}

	public void SlideIn_Left()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.SLIDE, false, 1f, false);
		this.slideType = SLIDE_TYPE.IN;
		this.tweenCardPos.from = new Vector3(0 - Screen.currentResolution.width, base.gameObject.transform.localPosition.y, 0f);
		this.tweenCardPos.to = new Vector3(0f, this.texCard.transform.localPosition.y, 0f);
		this.tweenCardPos.enabled = true;
		this.tweenCardPos.ResetToBeginning();
	}

	public void SlideOut_Right()
	{
		// Marks buttons busy until reset elsewhere; OnPressCard checks this, so no new swipe
		// starts during the slide.
		this.btnManager.SetUsedBtn(true);
		this.slideType = SLIDE_TYPE.OUT;
		this.tweenCardPos.from = this.texCard.transform.localPosition;
		// The target is one screen width to the left. This is the callback for a leftward swipe,
		// so the parent is told LEFT.
		this.tweenCardPos.to = new Vector3(0 - Screen.currentResolution.width, this.texCard.transform.localPosition.y, 0f);
		this.tweenCardPos.enabled = true;
		this.tweenCardPos.ResetToBeginning();
		// The phase selects the parent: the deck-edit description in card selection mode,
		// otherwise the craft description.
		if (this.control.editPhase == PnlEditDeckControl.EDIT_DECK_PHASE.SELECT_CARD_MODE)
		{
			base.GetComponentInParent<PnlEditDeckCardDesc>().slideNextCard(PnlEditDeckCardDesc.SLIDE_TYPE.LEFT);
		}
		else
		{
			base.GetComponentInParent<PnlCraftCardDesc>().slideNextCard(PnlCraftCardDesc.SLIDE_TYPE.LEFT);
		}
	}

	public void SlideOut_Left()
	{
		this.btnManager.SetUsedBtn(true);
		this.slideType = SLIDE_TYPE.OUT;
		this.tweenCardPos.from = this.texCard.transform.localPosition;
		// The target is one screen width to the right, the callback for a rightward swipe.
		this.tweenCardPos.to = new Vector3(Screen.currentResolution.width, base.gameObject.transform.localPosition.y, 0f);
		this.tweenCardPos.enabled = true;
		this.tweenCardPos.ResetToBeginning();
		if (this.control.editPhase == PnlEditDeckControl.EDIT_DECK_PHASE.SELECT_CARD_MODE)
		{
			base.GetComponentInParent<PnlEditDeckCardDesc>().slideNextCard(PnlEditDeckCardDesc.SLIDE_TYPE.RIGHT);
		}
		else
		{
			base.GetComponentInParent<PnlCraftCardDesc>().slideNextCard(PnlCraftCardDesc.SLIDE_TYPE.RIGHT);
		}
	}

	public void OnPressCard()
	{
		if (!this.btnManager.GetUsedBtn())
		{
			// A left swipe calls SlideOut_Right and a right swipe calls SlideOut_Left.
			EditDeckFrick.self.StartFrick(SlideOut_Right, SlideOut_Left);
		}
	}

	public void OnReleaseCard()
	{
		// Releasing stops swipe tracking even if no swipe has fired.
		EditDeckFrick.self.StopFrick();
	}

	public void SetCardAlpha(float vol)
	{
		this.texCard.alpha = vol;
	}

	public void OnFinishedTweenPostionCard()
	{
		// An outgoing card removes itself; an incoming card hands off to its parent's dialog
		// tween.
		if (this.slideType == SLIDE_TYPE.OUT)
		{
			Object.Destroy(base.gameObject);
		}
		else if (this.control.editPhase == PnlEditDeckControl.EDIT_DECK_PHASE.SELECT_CARD_MODE)
		{
			base.GetComponentInParent<PnlEditDeckCardDesc>().StartTweenDialog();
		}
		else
		{
			base.GetComponentInParent<PnlCraftCardDesc>().StartTweenDialog();
		}
	}

	public void CreateMove(int rare_id)
	{
		this.rareID = rare_id;
		// If any of these four tweens is missing, the whole animation is skipped.
		if (this.tweenAfterImageScl != null && this.tweenAfterImageAlpha != null && this.tweenCardScl != null && this.tweenCardRot != null)
		{
			this.texAfterImageEffect.gameObject.SetActive(true);
			this.tweenAfterImageScl.enabled = true;
			this.tweenAfterImageScl.ResetToBeginning();
			this.tweenAfterImageAlpha.enabled = true;
			this.tweenAfterImageAlpha.ResetToBeginning();
			// Scales from the current size to 1.2 and tilts z from 0 to 2 degrees, over 1.4 s
			// after a 0.7 s delay.
			this.tweenCardScl.from = this.tweenCardScl.transform.localScale;
			this.tweenCardScl.to = new Vector3(1.2f, 1.2f, 1.2f);
			this.tweenCardScl.delay = 0.7f;
			this.tweenCardScl.duration = 1.4f;
			this.tweenCardScl.enabled = true;
			this.tweenCardScl.ResetToBeginning();
			this.tweenCardRot.from = Vector3.zero;
			this.tweenCardRot.to = new Vector3(0f, 0f, 2f);
			this.tweenCardRot.delay = 0.7f;
			this.tweenCardRot.duration = 1.4f;
			this.tweenCardRot.enabled = true;
			this.tweenCardRot.ResetToBeginning();
		}
	}

	public void OnFinishedTweenScaleCard()
	{
		// This callback also runs after the return tween. The check for normal size stops it
		// there: after CreateMove the scale is 1.2, so it returns over 0.6 s; back at 1, nothing
		// restarts.
		if (this.tweenCardScl.transform.localScale != Vector3.one)
		{
			this.tweenCardScl.from = this.tweenCardScl.transform.localScale;
			this.tweenCardScl.to = Vector3.one;
			this.tweenCardScl.duration = 0.6f;
			this.tweenCardRot.from = new Vector3(0f, 0f, 2f);
			this.tweenCardRot.to = Vector3.zero;
			this.tweenCardRot.duration = 0.6f;
			// Rarity 104 holds the enlarged pose for 1 s before returning; every other rarity
			// waits 0.1 s.
			if (this.rareID == 104)
			{
				this.tweenCardScl.delay = 1f;
				this.tweenCardRot.delay = 1f;
			}
			else
			{
				this.tweenCardScl.delay = 0.1f;
				this.tweenCardRot.delay = 0.1f;
			}
			this.tweenCardScl.enabled = true;
			this.tweenCardScl.ResetToBeginning();
			this.tweenCardRot.enabled = true;
			this.tweenCardRot.ResetToBeginning();
		}
	}

	public void OnFinishedAfterImage()
	{
		// Hidden when its tween ends; CreateMove turns it on again.
		this.texAfterImageEffect.gameObject.SetActive(false);
	}
}
