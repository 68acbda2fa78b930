/*
 * Drives one candidate card in the arena draft: it slides in face down, turns over to show its
 * texture with a rarity effect, toggles selection on click, and plays a closing animation when a
 * pick is confirmed. Init resets the widget for each round and starts the slide, and the slide's
 * finish callback starts the turn coroutine. OnFinishedTweenScale handles the two-step pop after a
 * selection, until StartDecisionEffect sets usedDecisionEffectFlg so it leaves the closing scale
 * tween alone. Effect prefabs are loaded once per widget and cached, and their instances are kept
 * in EffectObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class WgtArenaCard : MonoBehaviour {
	[SerializeField]
	private UITexture texCard = null;

	[SerializeField]
	private GameObject selectIcon = null;

	[SerializeField]
	private GameObject cardFlash = null;
			
	/// <summary>
	/// Six effect kinds: a foreground and a background variant for each of three rarities.
	/// </summary>
	private enum CARDEFFECT
	{
		RARE,
		SUPERRARE,
		GAMECHANGER,
		BG_RARE,
		BG_SUPERRARE,
		BG_GAMECHANGER,

	}
	
	/// <summary>
	/// Slot indices into EffectObject; MAX sets the array size.
	/// </summary>
	private enum effectType
	{
		NORMAL = 0,
		BG = 1,
		MAX = 2,
	}

	//PnlArenaSelectCardのオブジェクトでInitで初期化しています
	private PnlArenaSelectCard arenaSelectCard = null;

	private Texture texDefaultCard;

	private BtnManager btnManager = null;

	private AudioClip seSelectCardClip = null;

	/// <summary>
	/// True while this card counts toward the deck; OnClickSelectCard toggles it.
	/// </summary>
	private bool selected;

	private bool usedDecisionEffectFlg;

	private ArenaCardData cardData;

	/// <summary>
	/// Counts finishes of the card scale tween after a selection, so the return half of the pop
	/// runs once.
	/// </summary>
	private int tweenCnt;

	/// <summary>
	/// Handle to the running StartTurnCard coroutine, so StartDecisionEffect can stop it.
	/// </summary>
	private Coroutine cor = null;

	private TweenScale tweenScale_selectIcon = null;
	private TweenAlpha tweenAlpha_selectIcon = null;
	private TweenPosition tweenPos_card = null;
	private TweenRotation tweenRot_card = null;
	private TweenScale tweenScale_card = null;
	private TweenAlpha tweenAlpha_card = null;

	private readonly Dictionary<CARDEFFECT, string> ArenaEffectNameDic = new Dictionary<CARDEFFECT, string>() 
	{
		{CARDEFFECT.RARE				,"Prefabs/SceneMenu/Arena/CountryEffect/Card_Effect_R"},
		{CARDEFFECT.SUPERRARE			,"Prefabs/SceneMenu/Arena/CountryEffect/Card_Effect_SR"},
		{CARDEFFECT.GAMECHANGER			,"Prefabs/SceneMenu/Arena/CountryEffect/Card_Effect_GC"},
		{CARDEFFECT.BG_RARE				,"Prefabs/SceneMenu/Arena/CountryEffect/Card_Effect_R_BG"},
		{CARDEFFECT.BG_SUPERRARE		,"Prefabs/SceneMenu/Arena/CountryEffect/Card_Effect_SR_BG"},
		{CARDEFFECT.BG_GAMECHANGER		,"Prefabs/SceneMenu/Arena/CountryEffect/Card_Effect_GC_BG"},
	};
	
	/// <summary>
	/// Cache of loaded prefabs, filled lazily by GetEffectObj. It is an instance field, so each
	/// widget keeps its own cache.
	/// </summary>
	private readonly Dictionary<CARDEFFECT, GameObject> ArenaEffectResDic = new Dictionary<CARDEFFECT, GameObject>()
	{
		{CARDEFFECT.RARE				,null},
		{CARDEFFECT.SUPERRARE			,null},
		{CARDEFFECT.GAMECHANGER			,null},
		{CARDEFFECT.BG_RARE				,null},
		{CARDEFFECT.BG_SUPERRARE		,null},
		{CARDEFFECT.BG_GAMECHANGER		,null},
	};

	private GameObject[] EffectObject = new GameObject[(int)effectType.MAX];
	
#region MonoBehavior
	private void Awake()
	{
		// Keeps the inspector texture as the card back, which every Init restores.
		texDefaultCard = texCard.mainTexture;
		tweenScale_selectIcon = selectIcon.GetComponent<TweenScale> ();
		tweenAlpha_selectIcon = selectIcon.GetComponent<TweenAlpha> ();
		tweenPos_card = texCard.GetComponent<TweenPosition> ();
		// The slide starts offset on x by the screen resolution's width and ends at the local
		// origin.
		tweenPos_card.from = new Vector3(Screen.currentResolution.width, 0, 0);
		tweenPos_card.to = Vector3.zero;
		tweenRot_card = texCard.GetComponent<TweenRotation> ();
		tweenScale_card = texCard.GetComponent<TweenScale> ();
		tweenAlpha_card = texCard.GetComponent<TweenAlpha> ();
		
	}
	
	// Use this for initialization
	void Start () {
	
	}

	void OnDestroy() {
		texDefaultCard = null;
		texCard = null;
		btnManager = null;
		seSelectCardClip = null;
	}
#endregion MonoBehavior
	
	// カードデータを設定する
	// arena_select_card -> PnlArenaSelectCardのオブジェクト
	// data				 -> 選択されたカードのデータ
	// btn				 -> btnManager
	public void Init(PnlArenaSelectCard arena_select_card, ArenaCardData data, BtnManager btn_manager, SoundManager sound_manager) {
		arenaSelectCard = arena_select_card;
		btnManager = btn_manager;
		
		tweenCnt = 0;
		
		cardData = data;
		selected = false;
		usedDecisionEffectFlg = false;
		
		// Shows the back texture, flipped horizontally to pair with the 180-degree Y rotation.
		// StartTurnCard clears the flip once the turn is underway.
		texCard.mainTexture = texDefaultCard;
		texCard.flip = UIBasicSprite.Flip.Horizontally;
		texCard.color = Color.white;
		texCard.transform.localEulerAngles = new Vector3 (0, 180, 0);
		texCard.transform.localScale = Vector3.one;
		selectIcon.transform.localScale = Vector3.one;
		selectIcon.gameObject.SetActive (false);
				
		// Rarities other than these three select no effect prefabs.
		switch(cardData.rare)
		{
		case AppConfig.CARD_RARE_TYPE.RARE:
			EffectObject[(int)effectType.NORMAL] = GetEffectObj(CARDEFFECT.RARE);
			EffectObject[(int)effectType.BG] = GetEffectObj(CARDEFFECT.BG_RARE);
			break;
		case AppConfig.CARD_RARE_TYPE.SUPER:
			EffectObject[(int)effectType.NORMAL] = GetEffectObj(CARDEFFECT.SUPERRARE);
			EffectObject[(int)effectType.BG] = GetEffectObj(CARDEFFECT.BG_SUPERRARE);
			break;
		case AppConfig.CARD_RARE_TYPE.GC:
			EffectObject[(int)effectType.NORMAL] = GetEffectObj(CARDEFFECT.GAMECHANGER);
			EffectObject[(int)effectType.BG] = GetEffectObj(CARDEFFECT.BG_GAMECHANGER);
			break;
		}

		// The foreground instance sits 15 units lower than the background instance.
		if(null != EffectObject[(int)effectType.NORMAL])
		{
			GameObject obj = EffectObject[(int)effectType.NORMAL];
			EffectObject[(int)effectType.NORMAL] = InstantiateEffect(obj, true);
			obj = EffectObject[(int)effectType.BG];
			EffectObject[(int)effectType.BG] = InstantiateEffect(obj);
		}

		// Restarts the slide-in; the end of the slide leads to the turn.
		tweenPos_card.enabled = true;
		tweenPos_card.ResetToBeginning ();
	}
	
	private GameObject InstantiateEffect(GameObject obj_, bool down = false)
	{
		GameObject instantObj = GameObject.Instantiate(obj_ ) as GameObject;
		instantObj.transform.parent = this.gameObject.transform;
		instantObj.transform.localPosition = down? Vector3.down * 15f:Vector3.zero;
		instantObj.transform.localScale = Vector3.one;
		
		ParticleSystem[] particles = instantObj.GetComponentsInChildren<ParticleSystem>() as ParticleSystem[];
		if(particles != null)
		{
			// Scales each particle start size by 320 divided by the UI root's pixel-size
			// adjustment; an adjustment of 2 gives a factor of 160.
			float particleSize = (float)320 / texCard.root.GetPixelSizeAdjustment(1);
			for (int i = 0; i < particles.Length; i++) {
				particles[i].startSize *= particleSize;	
			}
			// Stops the first particle system and leaves the instance inactive until the card
			// turns.
			particles[0].Stop();
		}
		instantObj.SetActive(false);
		return instantObj;
	}
	
	public void StartDecisionEffect () {
		// 既に実行されている場合、消す
		if (EffectObject[(int)effectType.NORMAL] != null) { 
			Destroy (EffectObject[(int)effectType.NORMAL].gameObject);
			Destroy (EffectObject[(int)effectType.BG].gameObject);
		}

		// Stops a turn that is still in progress so it cannot show effects after this point.
		if (null != cor) {
			StopCoroutine(cor);
			cor = null;
		}

		// From here on, OnFinishedTweenScale ignores tween finishes and leaves the closing scale
		// tween alone.
		usedDecisionEffectFlg = true;

		if (selected) {
			StartCoroutine ("SelectCardEffect");
		}
		else {
			StartCoroutine ("NotSelectCardEffect");
		}
	}
	
	/// <summary>
	/// Selected card: the icon grows to 1.2 and fades over 0.4 s, a 0.1 s flash plays, then the
	/// card itself grows to 1.2 and fades over 0.4 s.
	/// </summary>
	private IEnumerator SelectCardEffect () {
		tweenScale_selectIcon.from = Vector3.one;
		tweenScale_selectIcon.to = new Vector3 (1.2f, 1.2f, 1f);
		tweenScale_selectIcon.duration = 0.4f;
		tweenScale_selectIcon.enabled = true;
		tweenScale_selectIcon.ResetToBeginning ();
		
		tweenAlpha_selectIcon.from = 1f;
		tweenAlpha_selectIcon.to = 0f;
		tweenAlpha_selectIcon.duration = 0.4f;
		tweenAlpha_selectIcon.enabled = true;
		tweenAlpha_selectIcon.ResetToBeginning ();
		
		cardFlash.SetActive(true);
		yield return new WaitForSeconds (0.1f);
		cardFlash.SetActive(false);
		
		tweenScale_card.from = Vector3.one;
		tweenScale_card.to = new Vector3 (1.2f, 1.2f, 1f);
		tweenScale_card.duration = 0.4f;
		tweenScale_card.enabled = true;
		tweenScale_card.ResetToBeginning ();
		
		tweenAlpha_card.from = 1f;
		tweenAlpha_card.to = 0f;
		tweenAlpha_card.duration = 0.4f;
		tweenAlpha_card.enabled = true;
		tweenAlpha_card.ResetToBeginning ();

	}
	
	/// <summary>
	/// An unselected card shrinks to zero and fades. Its color tween uses the settings already on
	/// the component.
	/// </summary>
	private IEnumerator NotSelectCardEffect () {
		tweenScale_card.from = Vector3.one;
		tweenScale_card.to = new Vector3 (0f, 0f, 1f);
		tweenScale_card.duration = 0.4f;
		tweenScale_card.enabled = true;
		tweenScale_card.ResetToBeginning ();
		
		tweenAlpha_card.from = 1f;
		tweenAlpha_card.to = 0f;
		tweenAlpha_card.enabled = true;
		tweenAlpha_card.ResetToBeginning ();
		
		TweenColor tweenColor = texCard.GetComponent<TweenColor> ();
		tweenColor.enabled = true;
		tweenColor.ResetToBeginning ();

		yield return null;
	}

#region イベント

	// ボタンを押した際のイベント
	public void OnClickSelectCard() {
		// Clicks are ignored while buttons are locked or while the card is still sliding or
		// turning.
		if (!btnManager.GetUsedBtn ()
		    && !tweenPos_card.enabled && !tweenRot_card.enabled) {
			if (!selected) {
				seSelectCardClip = arenaSelectCard.GetSeletSE ();
				SoundManager.Instance.PlaySE (seSelectCardClip, false, 1f);
				selected = true;
				
				tweenAlpha_selectIcon.from = 0f;
				tweenAlpha_selectIcon.to = 1f;
				tweenAlpha_selectIcon.duration = 0.08f;
				tweenAlpha_selectIcon.enabled = true;
				tweenAlpha_selectIcon.ResetToBeginning ();
				tweenAlpha_selectIcon.gameObject.SetActive (true);
				
				// Resets the count so the pop sequence in OnFinishedTweenScale starts over.
				tweenCnt = 0;
				
				tweenScale_card.from = Vector3.one;
				tweenScale_card.to = new Vector3 (1.05f, 1.05f, 1f);
				tweenScale_card.duration = 0.1f;
				tweenScale_card.enabled = true;
				tweenScale_card.ResetToBeginning ();
				
				// Adds one to the panel's running deck count; deselecting below subtracts it
				// again.
				arenaSelectCard.SetDeckCardNum(1);
			}
			else {
				SoundManager.Instance.PlaySE (SoundConfig.SE_Type.CANCEL, false, 1f);
				selected = false;
				// Hides the icon at once instead of fading it out.
				selectIcon.gameObject.SetActive (false);
				
				arenaSelectCard.SetDeckCardNum(-1);
			}
		}
	}
#endregion イベント

	
#region Getter\Setter
	public ArenaCardData GetArenaCardData () {
		return cardData;
	}
	
	public bool GetArenaCardSelectFlag () {
		return selected;
	}
#endregion Getter\Setter
	
#region TweenScale終了
	public void OnFinishedTweenScale () {
		if (!usedDecisionEffectFlg) {
			tweenCnt++;
			// On the first finish after a selection, the card tweens back from its current 1.05
			// scale to one over 0.1 s. The second finish disables the tween and ends the pop.
			if (tweenCnt == 1) {
				tweenScale_card.from = tweenScale_card.transform.localScale;
				tweenScale_card.to = Vector3.one;
				tweenScale_card.duration = 0.1f;
				tweenScale_card.enabled = true;
				tweenScale_card.ResetToBeginning ();
			}
			else if (tweenCnt == 2){
				tweenScale_card.enabled = false;
			}
		}
	}
#endregion TweenScale終了


#region TweenPositio終了
	public void OnFinishedTweenSlideCard () {
		cor = StartCoroutine("StartTurnCard");
	}

	private IEnumerator StartTurnCard () {
		// Waits half a second after the slide ends, then rotates. 0.1 s into the rotation, the
		// face texture replaces the back.
		yield return new WaitForSeconds (0.5f + 0f);

		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.CARD_TURN, false, 1f);
		tweenRot_card.enabled = true;
		tweenRot_card.ResetToBeginning ();

		yield return new WaitForSeconds (0.1f);

		texCard.flip = UIBasicSprite.Flip.Nothing;
		// Keeps the back texture when the card has no texture set.
		if (cardData.tex) {
			texCard.mainTexture = cardData.tex;
		}

		if(null != EffectObject[(int)effectType.NORMAL])
		{
			EffectObject[(int)effectType.NORMAL].SetActive(true);
			ParticleSystem[] particles = EffectObject[(int)effectType.NORMAL].GetComponentsInChildren<ParticleSystem>() as ParticleSystem[];
			if(particles != null)
			{
				// effectType.NORMAL is 0, so this plays the first particle system found.
				particles[(int)effectType.NORMAL].Play();
				switch(cardData.rare)
				{
				case AppConfig.CARD_RARE_TYPE.RARE:
					SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CARD_OPEN_R, false, 1f);
					break;
				case AppConfig.CARD_RARE_TYPE.SUPER:
					SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CARD_OPEN_SR, false, 1f);
					break;
				case AppConfig.CARD_RARE_TYPE.GC:
					SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CARD_OPEN_GC, false, 1f);
					break;
				}
			}

			EffectObject[(int)effectType.BG].SetActive(true);
			particles = EffectObject[(int)effectType.BG].GetComponentsInChildren<ParticleSystem>() as ParticleSystem[];
			if(particles != null)
			{
				particles[(int)effectType.NORMAL].Play();
			}

			// Effects run for five seconds, then the foreground instance is hidden while the
			// background instance stays active.
			yield return new WaitForSeconds (5f);

			if(null != EffectObject[(int)effectType.NORMAL])
			{
				EffectObject[(int)effectType.NORMAL].SetActive(false);
			}
		}

		// Clears the handle once the turn completes.
		cor = null;
	}
#endregion TweenPositio終了

	private GameObject GetEffectObj (CARDEFFECT effect_)
	{
		GameObject res = null;
		// Loads from Resources on first use of each effect kind; later calls return the cached
		// prefab.
		if(null == ArenaEffectResDic[effect_])
		{
			res = Resources.Load(ArenaEffectNameDic[effect_] ) as GameObject;
			ArenaEffectResDic[effect_] = res;
		}
		else
		{
			res = ArenaEffectResDic[effect_];
		}
		
		return res;
	}
}
