/*
 * Plays the animated reveal of one purchased card as a chain of coroutine stages. Init stores the
 * card data, builds the effect objects and runs INIT; a caller then starts ROT_SATRT, and each
 * stage starts the next through State_Coroutine, which stops the stage held in cor first. The
 * route branches on rarity and on whether the card is UNDERSIDE: ROT_END leads to RARE, TYPE or
 * END, and END tweens the card back and re-enables its button. Stages share the tween components
 * on this object and on mesh, the shader properties _Flag, _Slider, _Rnd, _MainTex and _SubTex,
 * and PnlBuyCard.self (panel size, ActiveCgEffect, BGM volume). A second part tiles a grid with
 * quads of sizes 5 down to 1, each showing its own slice of the card texture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectShopCard : MonoBehaviour {

	/// <summary>
	/// Card face renderer; INIT gives it a fresh material, and the TweenRotation on its object
	/// turns the card.
	/// </summary>
	[SerializeField] private MeshRenderer mesh;
	
	/// <summary>
	/// INIT copies baseMaterial_Card into newMaterial_Card, so shader changes made during the
	/// reveal stay on this card's own material.
	/// </summary>
	[SerializeField] private Material baseMaterial_Card = null;
	[SerializeField] private Material newMaterial_Card = null;
	
	/// <summary>
	/// SetSquare copies baseMaterial_Quad into newMaterial_Quad, and every quad it places shares
	/// that copy.
	/// </summary>
	[SerializeField] private Material baseMaterial_Quad = null;
	[SerializeField] private Material newMaterial_Quad = null;
	
	[SerializeField] private GameObject specialObj;     // 特殊演出オブジェクト
	[SerializeField] private GameObject texUnderMark;   // 裏表の印

	/// <summary>
	/// Shown on the face while the card turns; later stages swap in the real card textures.
	/// </summary>
	[SerializeField] private Texture MaskWhite;

    private ShopButton button;
    /// <summary>
    /// END sets this to true 0.15 s into its return tween (0.2/2 + 0.2/4); GetIsRot reads it.
    /// </summary>
    private bool isRot = false;
	
	private GameObject EffectCardObj;
	private GameObject UnderMark;
	/// <summary>
	/// Growth factor worked out in ROTStart for SUPERARE and GAMECHANGER; it also enlarges the
	/// under-mark particles by the same amount.
	/// </summary>
	private float num;
	/// <summary>
	/// Panel height divided by 640. For example, a height of 1280 gives 2, which scales the
	/// under-mark particles and, times 1.5, the GAMECHANGER flash to 3.
	/// </summary>
	private float particleNum;
	
	/// <summary>
	/// Values index effectObj, and MAX is its length. SetEffect also reads MAX as "both TAP and
	/// SPECIAL".
	/// </summary>
	public enum EFFECT
    {
        TAP = 0,
        SPECIAL,

		BG,
		
		FLASH,

        MAX,
    };

    private ShopData.CARDDATA cardData;

    /// <summary>
    /// Added to 2500 to give this card's render queue, so cards with different values draw in a
    /// fixed order.
    /// </summary>
    private int render = 0;
    
    private float baseDuration = 0.2f;
    private float basePosDuration = 0.2f;
    
    /// <summary>
    /// Handle of the running stage; GetMoveEnd reports true only while it is null. INIT and END set
    /// it to null as they finish.
    /// </summary>
    private Coroutine cor = null;

    public enum STATE
    {
        INIT = 0,
        ROT_SATRT,
        ROT_END,
        RARE,
        TYPE,
        END,
        MAX,
    }

	public enum SETTEX
    {
        INIT = 0,		// 準備前
		IN,				// 燃え
		OPEN,
		
		UD,			// カードの裏側
    }
    
    /// <summary>
    /// SetEffect fills TAP and SPECIAL. Init fills BG for SUPERARE and GAMECHANGER, and FLASH only
    /// for GAMECHANGER; other slots stay null.
    /// </summary>
    private GameObject[] effectObj = new GameObject[(int)EFFECT.MAX];

    private float baseParticalSize = 640.0f;

	/// <summary>
	/// The mesh moves to layer 21 for GAMECHANGER in ROT_END and back to 20 in END. The under-mark
	/// moves to 22.
	/// </summary>
	private const int ShopScreenLayer = 21;
	private const int ShopCardLayer = 20;
	private const int ShopPackEffectLayer = 22;
    
    /// <summary>
    /// Sent to the shader as _Flag. TYPE_Coroutine moves from NOIZE to CHANGE.
    /// </summary>
    public enum US_FLAG
    {
        WHITE_AND_BLACK_NOIZE = 0,
        NOIZE,
        NORMAL_SUB,
        CHANGE,
        NORMAL,
    }


	void Start ()
    {
	}

    /// <summary>
    /// Must run before any other stage. INIT never yields, so it finishes inside the StartCoroutine
    /// call, before the rarity objects below are created.
    /// </summary>
    public void Init(ShopData.CARDDATA cardData_, EffectShopCard.STATE type_,int render_, ShopButton sb)
    {
		cardData = cardData_;
		render = render_;
        button = sb;
		
		State_Coroutine(STATE.INIT);
	
		// Turning the float to a string and parsing it back gives the same panel height, so this
		// is height / 640.
		particleNum = float.Parse(PnlBuyCard.self.DetialEnd.size.y.ToString())/baseParticalSize;
		
		// Only UNDERSIDE cards get UnderMark. TYPE_Coroutine and ROTStart use it, so they rely on
		// this branch having run.
		if(cardData.cardType_ == ShopData.CARDTYPE.UNDERSIDE){
			UnderMark = InstantiateEffectObject(cardData.effectunderSideMarkObj);
			
			ParticleSystem[] ps = UnderMark.GetComponentsInChildren<ParticleSystem>();
			for(int i = 0; i < ps.Length; ++i){
				// InstantiateEffectObject has already scaled these particles by 640/height.
				// Multiplying by height/640 here cancels that: at height 1280, ×0.5 then ×2 gives
				// ×1.
				ps[i].startSize *= particleNum;
			}
		}
		
		float z = this.transform.localPosition.z;
		switch(cardData.rareType_){
			case ShopData.RARETYPE.SUPERARE:
				// Index 2 is EFFECT.BG and index 3 is EFFECT.FLASH.
				effectObj[2] = InstantiateEffectObject(cardData.effectTapBgObj);
				break;
			case ShopData.RARETYPE.GAMECHANGER:
				effectObj[2] = InstantiateEffectObject(cardData.effectTapBgObj);
				
				// The flash and the backing card hang off the card's parent, not the card, so the
				// card's own position and scale tweens do not move them. Their z is offset from
				// the card's z captured above.
				effectObj[3] = Instantiate(cardData.effectTapFlashObj) as GameObject;
				effectObj[3].transform.parent = transform.parent;
				effectObj[3].transform.localPosition = new Vector3(0.0f,0.0f,z + 5.0f);
				effectObj[3].transform.localScale = Vector3.one;
				effectObj[3].transform.localScale *= (particleNum*1.5f);
				effectObj[3].SetActive(false);
				
				
				EffectCardObj = Instantiate(cardData.effectTapBgCardObj) as GameObject;
				EffectCardObj.transform.parent = transform.parent;
				EffectCardObj.transform.localPosition = new Vector3(0.0f,0.0f,z - 50.0f);
				EffectCardObj.transform.localScale = Vector3.one;
				EffectCardObj.transform.localScale *= particleNum;
				EffectCardObj.SetActive(false);
				break;
		}		
    }

    /// <summary>
    /// Clones a prefab under the card at its origin and leaves it inactive. The prefab needs at
    /// least one child; particles are stopped and resized only when that first child has a
    /// ParticleSystem.
    /// </summary>
    private GameObject InstantiateEffectObject(GameObject base_)
    {
		GameObject obj = Instantiate(base_) as GameObject;
		
		obj.transform.parent = transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
        Transform trss = obj.transform.GetChild(0);
        if(trss.GetComponent<ParticleSystem>() != null)
        {
		    trss.GetComponent<ParticleSystem>().Stop();

            SetParticleSize(obj.GetComponentsInChildren<ParticleSystem>());
        }

        obj.SetActive(false);
        
        return obj;
    }

    /// <summary>
    /// Reading Renderer.materials creates per-renderer material instances, and this destroys them
    /// together with the card.
    /// </summary>
    private void OnDestroy()
    {
        Renderer article = GetComponent<Renderer>();
        if(article != null && article.materials != null)
        foreach(Material n in article.materials)
        {
            Destroy(n);
        }

        Renderer[] arr = GetComponentsInChildren<Renderer>();
        if(arr != null){
            for(int i = 0;i < arr.Length;i++)
            foreach(Material n in arr[i].materials)
            {
                Destroy(n);
            }
        }
    }

	
	// 通常演出
	private IEnumerator INIT_Coroutine()
    {
		// Resets the card to its back: the x texture scale of -1 mirrors the texture until ROTEnd
		// sets it back to 1.
		mesh.enabled = true;
        isRot = false;
        
		newMaterial_Card = new Material(baseMaterial_Card);
		mesh.material = newMaterial_Card;
		mesh.material.mainTextureScale = new Vector2(-1.0f,1.0f);
		
		// ROTStart turns the card from here to 90° and ROTEnd from 90° to 0°, so the face texture
		// can be swapped while the card is edge-on.
		mesh.transform.localEulerAngles = new Vector3(0.0f,179.9f,0.0f);
		mesh.material.renderQueue = 2500 + render;
		
		mesh.material.mainTexture = GetCardTex(SETTEX.IN);

		// _Slider -2 and the NORMAL flag are the starting shader state; later stages write over
		// them.
		mesh.material.SetFloat("_Rnd",0.0f);
		mesh.material.SetFloat("_Slider",-2.0f);
		mesh.material.SetInt("_Flag",(int)US_FLAG.NORMAL);
		
		switch(cardData.cardType_){
			case ShopData.CARDTYPE.NONE:
				break;
			case ShopData.CARDTYPE.UNDERSIDE:
				break;
		}
		
		// Creates the TAP and SPECIAL effect objects from the card's prefabs.
		SetEffect(EFFECT.MAX);
		
		// Tweens are disabled here, with durations set; later stages fill in from/to and enable
		// them.
		TweenRotation rot = mesh.GetComponent<TweenRotation>();
		rot.enabled = false;
		rot.from = mesh.transform.localEulerAngles;
		rot.to = Vector3.zero;
		rot.duration = baseDuration;
		
		TweenPosition pos = this.GetComponent<TweenPosition>();
		pos.enabled = false;
		pos.duration = basePosDuration;

		TweenScale scale = this.GetComponent<TweenScale>();
		scale.enabled = false;
		scale.duration = baseDuration;



        cor = null;
		yield break;
	}

	// 回転開始
	private IEnumerator ROTStart_Coroutine()
    {
		
		switch(cardData.rareType_){
			case ShopData.RARETYPE.GAMECHANGER:
				// GAMECHANGER puts the mesh back at its parent's origin at unit scale before the
				// card grows.
				mesh.transform.localPosition = Vector3.zero;
				mesh.transform.localScale = Vector3.one;
				break;
		}
		
		Vector3 baseScalev3 = this.transform.localScale;
		// Extra growth of 1/5.5 of the current scale, e.g. scale.x 110 gives 20. It is added only
		// for UNDERSIDE COMMON and RARE cards.
		float basex = baseScalev3.x/5.5f;
		Vector3 baseScalev = this.transform.localScale;
		float basey = baseScalev.y/5.5f;
		float x = 0.0f;
		float y = 0.0f;
		
		Vector3 tweenRot = Vector3.up*90.0f;
		Vector3 tweenPos = this.transform.localPosition;
		Vector3 tweenScale = this.transform.localScale;
		
		// Default z offset. Every rarity except GAMECHANGER replaces it, so GAMECHANGER ends at z
		// = -1000 + z - 30.
		Vector3 tweenVec3 = new Vector3(0.0f,0.0f,this.transform.localPosition.z - 30.0f);
		
        // Raises the card above its neighbours while enlarged: +100, then +100 more for RARE, +200
        // for SUPERARE, +300 for GAMECHANGER, +50 for UNDERSIDE. For example, render 3 on a
        // SUPERARE UNDERSIDE card gives 2503 + 100 + 200 + 50 = 2853.
        mesh.material.renderQueue += 100;
		switch(cardData.rareType_)
        {
			case ShopData.RARETYPE.COMMON:
				x = 0.0f;
				y = 0.0f;
				
				if(cardData.cardType_ == ShopData.CARDTYPE.UNDERSIDE){
					tweenVec3 = new Vector3(0.0f,0.0f,-50.0f);
				}else{
					tweenVec3 = new Vector3(0.0f,0.0f,0.0f);
				}
				break;
			case ShopData.RARETYPE.RARE:
				SetTapEffectSe();
				
				x = 0.0f;
				y = 0.0f;
				mesh.material.renderQueue += 100;
								
				if(cardData.cardType_ == ShopData.CARDTYPE.UNDERSIDE){
					tweenVec3 = new Vector3(0.0f,0.0f,-50.0f);
				}else{
					tweenVec3 = new Vector3(0.0f,0.0f,-25.0f);
				}
				break;
			case ShopData.RARETYPE.SUPERARE:
				tweenVec3 = new Vector3(0.0f,0.0f,-300.0f);
				
				// Because scale.to = scale + (x, y, 0), these offsets make the final scale exactly
				// 350 × 508 whatever the starting size.
				x = 350.0f - this.transform.transform.localScale.x;
				y = 508 - this.transform.transform.localScale.y;
				
				// For example, scale.y 127 gives num 4, matching how much the card grows.
				num = 508/this.transform.localScale.y;
				mesh.material.renderQueue += 200;
				
				// Moves the card 90 toward the vertical centre and 35 toward the horizontal
				// centre, or not sideways at all when x is exactly 0.
				tweenPos += this.transform.localPosition.y > 0.0f ? Vector3.down*90.0f : Vector3.up*90.0f;
				if(this.transform.localPosition.x > 0.0f){
					tweenPos += Vector3.left*35.0f;
				}else if(this.transform.localPosition.x < 0.0f){
					tweenPos += Vector3.right*35.0f;
				}
				
				if(cardData.cardType_ == ShopData.CARDTYPE.UNDERSIDE){
					ParticleSystem[] particle = UnderMark.GetComponentsInChildren<ParticleSystem>();
                    for (int i = 0; i < particle.Length; ++i)
                    {
                        particle[i].startSize *= num;
                    }
				}
					break;
			case ShopData.RARETYPE.GAMECHANGER:
				// The card's height becomes 95% of the panel height. For example, a panel of 1000
				// and scale.y 200 give num 4.75, so y = 950. These values are used as the final
				// scale itself (see below).
				num = float.Parse(PnlBuyCard.self.DetialEnd.size.y.ToString()) / float.Parse(this.transform.localScale.y.ToString());
				num = num*0.95f;
				x = this.transform.localScale.x*num;
				y = this.transform.localScale.y*num;
				
				mesh.material.renderQueue += 300;
				
				tweenPos = new Vector3(0,0,-1000);
				if(cardData.cardType_ == ShopData.CARDTYPE.UNDERSIDE){
					ParticleSystem[] particle = UnderMark.GetComponentsInChildren<ParticleSystem>();
					for(int i = 0; i < particle.Length; ++i){
						particle[i].startSize *= num;
					}
				}
					break;
		}
		
		switch(cardData.cardType_)
        {
			case ShopData.CARDTYPE.NONE:
				break;
			case ShopData.CARDTYPE.UNDERSIDE:
				if(cardData.rareType_ == ShopData.RARETYPE.COMMON || cardData.rareType_ == ShopData.RARETYPE.RARE)
				{
					x += basex;
					y += basey;
				}
				
				mesh.material.renderQueue += 50;
				break;
		}
				
		// COMMON and RARE start the tap effect and turn white while turning. UNDERSIDE cards also
		// switch the shader to CHANGE with both textures white.
		switch(cardData.rareType_)
        {
			case ShopData.RARETYPE.COMMON:
			case ShopData.RARETYPE.RARE:
				StartEffect(EFFECT.TAP);
				switch(cardData.cardType_){
					case ShopData.CARDTYPE.UNDERSIDE:
                        mesh.material.SetFloat("_Rnd", -2.0f);
                        mesh.material.SetFloat("_Slider", -2.0f);
                        mesh.material.SetInt("_Flag", (int)US_FLAG.CHANGE);
                        mesh.material.SetTexture("_MainTex", MaskWhite);
                        mesh.material.SetTexture("_SubTex", MaskWhite);
						
						break;
					default : 
						mesh.material.SetTexture("_MainTex", MaskWhite);
						break;
				}
				break;
		}

		// If ActiveCgEffect is already set, this card grows 10%, tilts to -2° over 3 s and then
		// swings between -2° and 2° until the flag clears. END_Coroutine of a GAMECHANGER card
		// clears it, so these reveals run one after another.
		if(cardData.rareType_ == ShopData.RARETYPE.GAMECHANGER)
        {
			//自販機でユーザーがGCを見ているフラグ
			if (PnlBuyCard.self.ActiveCgEffect == true){
				TweenScale scale = this.GetComponent<TweenScale>();
				scale.enabled = true;
				scale.from = this.transform.localScale;
				scale.to = this.transform.localScale * 1.1f;
				scale.duration = baseDuration / 2.0f;
				scale.ResetToBeginning();

				{
					TweenRotation rot = mesh.GetComponent<TweenRotation>();
					rot.enabled = true;
					rot.from = mesh.transform.localEulerAngles;
					rot.to = new Vector3(0, mesh.transform.localEulerAngles.y, -2.0f);
					rot.duration = 3.0f;
					rot.ResetToBeginning();

					while (rot.enabled == true)
					{
						yield return null;
					}
				}
				{
					TweenRotation rot = mesh.GetComponent<TweenRotation>();
					rot.enabled = true;
					rot.from = new Vector3(0, mesh.transform.localEulerAngles.y, -2.0f);
					rot.to = new Vector3(0, mesh.transform.localEulerAngles.y, 2.0f);
					rot.duration = 6.0f;
					rot.style = UITweener.Style.PingPong;
					rot.ResetToBeginning();
				}

				//ゲームチェンジャー演出が終わるまで回転
				while(PnlBuyCard.self.ActiveCgEffect == true)
				{
					yield return new WaitForSeconds(0.1f);
				}
				// Puts the rotation tween back to Once so later rotations play a single time.
				mesh.GetComponent<TweenRotation>().style = UITweener.Style.Once;
				mesh.GetComponent<TweenRotation>().enabled = false;
				
			}
			// Marks this card as the active GAMECHANGER reveal; its END stage clears the flag.
			PnlBuyCard.self.ActiveCgEffect = true;
		}
		
		if(cardData.rareType_ == ShopData.RARETYPE.GAMECHANGER)
        {
		// This is where the card will end up. The backing card goes 25 further back in z so it
		// sits behind the enlarged card.
		Vector3 vec = tweenPos + tweenVec3;
			// 光の演出
			StartEffect(EFFECT.FLASH);
			
			// The flash starts 1000 back from the card; RARE_Coroutine later centres it on x and
			// y.
			effectObj[(int)EFFECT.FLASH].transform.localPosition = this.transform.localPosition + Vector3.back*1000.0f;
			

			// 裏カードの作成
			
			EffectCardObj.SetActive(true);
			EffectCardObj.transform.localPosition = vec;
			EffectCardObj.transform.localPosition += Vector3.back*25.0f;
			
			// Gives the flash and the backing card 0.5 s on screen before the card turns.
			yield return new WaitForSeconds(0.5f);
		}
		
		{
			// Rotation, position and scale all run linearly for 0.1 s. Since they last equally
			// long, waiting on the scale tween alone covers all three.
			TweenRotation rot = mesh.GetComponent<TweenRotation>();
			rot.enabled = true;
			rot.from = mesh.transform.localEulerAngles;
			rot.to = tweenRot;
			rot.animationCurve = AnimationCurve.Linear(0.0f,0.0f,1.0f,1.0f);
			rot.duration = baseDuration / 2.0f;
			rot.ResetToBeginning();
		}
		
		{
			TweenPosition pos = this.GetComponent<TweenPosition>();
			pos.enabled = true;
			pos.from = this.transform.localPosition;
			pos.to = tweenPos + tweenVec3;
			pos.animationCurve = AnimationCurve.Linear(0.0f,0.0f,1.0f,1.0f);
			pos.duration = basePosDuration / 2.0f;
			pos.ResetToBeginning();
		}
				
		{
			TweenScale scale = this.GetComponent<TweenScale>();
			Vector3 vec3 = new Vector3(x,y,0);
			scale.enabled = true;
			scale.from = this.transform.localScale;
			
			// GAMECHANGER sizes are absolute; the other rarities add the offsets to the starting
			// scale.
			if(cardData.rareType_ == ShopData.RARETYPE.GAMECHANGER)
			{
				scale.to = vec3;
			}else{
				scale.to = tweenScale + vec3;
			}

			scale.animationCurve = AnimationCurve.Linear(0.0f,0.0f,1.0f,1.0f);
			scale.duration = baseDuration / 2.0f;
			scale.ResetToBeginning();

			while(scale.enabled == true)
				yield return null;
		}
		
		State_Coroutine(STATE.ROT_END);
		yield break;
	}
	
	// 回転終了
	private IEnumerator ROTEnd_Coroutine()
    {
		
		// The card is edge-on at 90° here, so swapping textures is hidden. COMMON and RARE show
		// the face now; SUPERARE and GAMECHANGER stay white until RARE_Coroutine.
		switch(cardData.rareType_){
			case ShopData.RARETYPE.COMMON:
				case ShopData.RARETYPE.RARE:
					StartEffect(EFFECT.TAP);
					switch(cardData.cardType_){
						case ShopData.CARDTYPE.UNDERSIDE:
							mesh.material.SetTexture("_MainTex",GetCardTex(SETTEX.OPEN));
							mesh.material.SetTexture("_SubTex",GetCardTex(SETTEX.UD));
							break;
						default : 
							mesh.material.SetTexture("_MainTex",GetCardTex(SETTEX.OPEN));
							break;
					}
					break;
				
				case ShopData.RARETYPE.SUPERARE:
					switch(cardData.cardType_){
						case ShopData.CARDTYPE.UNDERSIDE:
							mesh.material.SetTexture("_MainTex",MaskWhite);
							mesh.material.SetTexture("_SubTex",GetCardTex(SETTEX.UD));
							break;
						default : 
							mesh.material.SetTexture("_MainTex",MaskWhite);
							break;
					}
					break;
				case ShopData.RARETYPE.GAMECHANGER:
					switch(cardData.cardType_){
						case ShopData.CARDTYPE.UNDERSIDE:
							mesh.material.SetTexture("_MainTex",MaskWhite);
							mesh.material.SetTexture("_SubTex",GetCardTex(SETTEX.UD));
							break;
						default : 
							mesh.material.SetTexture("_MainTex",MaskWhite);
							break;
					}
					break;
		}
		
		// Undoes the mirroring set in INIT now that the front faces the camera.
		mesh.material.mainTextureScale = new Vector2(1.0f,1.0f);
		
		{
			TweenRotation rot = mesh.GetComponent<TweenRotation>();
			rot.enabled = true;
			rot.from = mesh.transform.localEulerAngles;
			rot.to = Vector3.up*0.0f;
			rot.duration = baseDuration / 2.0f;
			rot.ResetToBeginning();

			while(rot.enabled == true)
				yield return null;
		}
		
        if(cardData.rareType_ == ShopData.RARETYPE.GAMECHANGER)
        {
			// Only UnderMark and its first two levels of children move to the pack-effect layer;
			// deeper children keep their layer.
			mesh.gameObject.layer = ShopScreenLayer;
			if(cardData.cardType_ == ShopData.CARDTYPE.UNDERSIDE){
				UnderMark.layer = ShopPackEffectLayer;
				foreach (Transform ts in UnderMark.transform) {
					ts.gameObject.layer = ShopPackEffectLayer;
					foreach (Transform tss in ts) {
						tss.gameObject.layer = ShopPackEffectLayer;
					}
				}
			}
		}
		
		// COMMON NONE cards finish, COMMON UNDERSIDE cards go straight to the flip, and every
		// other rarity gets its rarity show first.
		switch(cardData.rareType_){
			case ShopData.RARETYPE.COMMON:
				switch(cardData.cardType_){
					case ShopData.CARDTYPE.NONE:
						State_Coroutine(STATE.END);
						break;
					case ShopData.CARDTYPE.UNDERSIDE:
						State_Coroutine(STATE.TYPE);
						break;
				}
				break;
			case ShopData.RARETYPE.RARE:
			case ShopData.RARETYPE.SUPERARE:
			case ShopData.RARETYPE.GAMECHANGER:
				State_Coroutine(STATE.RARE);
				break;
		}
		yield break;
	}
	
	// レアリティごとの演出
	private IEnumerator RARE_Coroutine()
    {
		bool specialF = false;

		// Hold time after the rarity effects: 0 s for RARE, 1.5 s for SUPERARE, 5.5 s for
		// GAMECHANGER.
		float time = 0;

		// 演出待機秒調整
		switch(cardData.rareType_){
			case ShopData.RARETYPE.RARE:
				time = 0.0f;

				// てれれれん
				StartEffect(EFFECT.TAP);
				
				break;
			
			case ShopData.RARETYPE.SUPERARE:
				
				time = 1.5f;
				
				// Tilts the whole card by 1° about world z; END rotates it back to zero.
				this.transform.eulerAngles += Vector3.forward;
				
				SetTapEffectSe();
				yield return new WaitForSeconds(0.2f);

				StartEffect(EFFECT.TAP);
				
					//マントル
				StartEffect(EFFECT.BG);
				
				if(cardData.cardType_ == ShopData.CARDTYPE.UNDERSIDE)
				{
					mesh.material.SetTexture("_MainTex",GetCardTex(SETTEX.UD));
				}else{
					mesh.material.SetTexture("_MainTex",GetCardTex(SETTEX.OPEN));
				}
					break;

			case ShopData.RARETYPE.GAMECHANGER:

				time = 5.5f;
				specialF = true;
					break;
		}

		if (specialF) {
			SetTapEffectSe();
			//認識率を上げるためにcgカードを回転しない
			foreach(Transform t in this.transform)
			{
				t.localRotation = Quaternion.Euler(0, 0, 0);
			}
			this.transform.rotation = Quaternion.Euler(0, 0, 2.5f);
			EffectCardObj.transform.rotation = Quaternion.Euler(0, 0, 2.5f);
			
			if(cardData.cardType_ == ShopData.CARDTYPE.UNDERSIDE)
			{
				mesh.material.SetTexture("_MainTex",GetCardTex(SETTEX.UD));
			}else{
				mesh.material.SetTexture("_MainTex",GetCardTex(SETTEX.OPEN));
			}
			yield return new WaitForSeconds(0.2f);
			
			// Keeps the flash's depth but centres it on x and y.
			effectObj[(int)EFFECT.FLASH].transform.localPosition = new Vector3(0.0f,0.0f,effectObj[(int)EFFECT.FLASH].transform.localPosition.z);

			//BGタメ
			StartEffect(EFFECT.BG);
			//タタンタタンタ　きゃらら～
			StartEffect(EFFECT.TAP);
			
			// Plays the card's voice and lowers the BGM for the length of the clip.
			if(cardData.rareType_ == ShopData.RARETYPE.GAMECHANGER && cardData.Voice != null){
				SoundManager.Instance.PlayVOICE (cardData.Voice, true);
                StartCoroutine(BGMDown(cardData.Voice));
			}
			
			yield return new WaitForSeconds(time);

		}else
		{
			yield return new WaitForSeconds(time);
		}
		
		switch(cardData.cardType_){
			case ShopData.CARDTYPE.NONE:
				State_Coroutine(STATE.END);
				break;
			case ShopData.CARDTYPE.UNDERSIDE:

				// When every quad has been counted as disposed, their renderers are hidden before
				// the flip stage.
				if(CheckDisposeCount()){
					for (int i = 0; i < cardEffect_List.Count; i++)
					{
						cardEffect_List[i].GetComponent<MeshRenderer>().enabled = false;
					}
				}
				
				State_Coroutine(STATE.TYPE);
				break;
		}

		StartEffect(EFFECT.BG, false);
		StartEffect(EFFECT.TAP, false);
		
		yield break;
	}
	
	// 裏か表かに合わせた演出
	private IEnumerator TYPE_Coroutine()
    {
		// Holds the CHANGE state at _Slider -2 for 0.5 s. SUPERARE and GAMECHANGER then get their
		// face texture back, since RARE_Coroutine may have left the UD texture showing.
		US_FLAG flag = US_FLAG.CHANGE;
		mesh.material.SetInt("_Flag",(int)flag);
		mesh.material.SetFloat("_Slider",-2.0f);
        yield return new WaitForSeconds(0.5f);
		if (cardData.rareType_ == ShopData.RARETYPE.GAMECHANGER || cardData.rareType_ == ShopData.RARETYPE.SUPERARE){
			mesh.material.SetTexture("_MainTex",GetCardTex(SETTEX.OPEN));
		}		
		
		//裏表フラグ演出
		texUnderMark.GetComponent<TweenScale>().enabled = true;
		texUnderMark.GetComponent<TweenScale>().ResetToBeginning();
		texUnderMark.GetComponent<TweenAlpha>().enabled = true;
		texUnderMark.GetComponent<TweenAlpha>().ResetToBeginning();
		texUnderMark.SetActive(true);
        //裏表カーでる音
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CARD_OPEN_US);

        yield return new WaitForSeconds(1.0f);
		
		// A second later the particle under-mark appears; its first child must hold a
		// ParticleSystem.
		UnderMark.SetActive(true);
        
		Transform trss = UnderMark.transform.GetChild(0);
        trss.GetComponent<ParticleSystem>().Play();
		
		yield return new WaitForSeconds(1.0f);
		
		// Timing uses real time, so it is not affected by Time.timeScale. rate is the elapsed
		// share of targetTime.
		float startTime = Time.realtimeSinceStartup;
		float calcTime = 0.0f;
		float targetTime = 0.2f;
		float rate = calcTime / targetTime;
		
		float slide = 0.0f;
		float calc = slide;
		
		// Starts in NOIZE with a 0.2 s target. After that it switches to CHANGE, waits 0.5 s, then
		// sweeps for 1.5 s.
		flag = US_FLAG.NOIZE;
		mesh.material.SetInt("_Flag",(int)flag);
		mesh.material.SetFloat("_Slider",-2.0f);
		
		while(true)
        {
			bool endF = false;
			// A new random value goes to _Rnd every frame for the noise effect.
			float random = UnityEngine.Random.Range(-1.0f,1.0f);
			switch(flag)
            {
				// Ramps _Slider from -1 to 1 over the target time, then moves to NOIZE for 0.3 s.
				case US_FLAG.WHITE_AND_BLACK_NOIZE:
					if(rate < 1.0f)
                    {
						calc = -1.0f + rate * 2.0f;
                        mesh.material.SetFloat("_Slider", calc);
                    }else
                    {
						flag = US_FLAG.NOIZE;
						targetTime = 0.3f;
						startTime = Time.realtimeSinceStartup;
					}
					break;
				case US_FLAG.NOIZE:
					if(rate < 1.0f)
                    {

                    }else
                    {
						flag = US_FLAG.CHANGE;
						mesh.material.SetInt("_Flag",(int)flag);
						mesh.material.SetFloat("_Slider",-2.0f);
						
						yield return new WaitForSeconds(0.5f);
						
						// startTime is reset after the wait, so the 1.5 s sweep starts from rate
						// 0.
						targetTime = 1.5f;
						startTime = Time.realtimeSinceStartup;
					}
					break;
				case US_FLAG.CHANGE:
					// calc runs from 0 to 2. For example, 0.75 s into the sweep gives rate 0.5 and
					// calc 1.0, and the SPECIAL effect moves from x 0.5 toward -1.5.
					calc = rate*2.0f;
					if(rate < 1.0f)
                    {
                        mesh.material.SetFloat("_Slider", calc);
						effectObj[(int)EFFECT.SPECIAL].transform.localPosition = new Vector3(0.5f - calc,0.0f,0.0f);
						// The SPECIAL effect is switched off once the sweep is past halfway.
						if(calc > 1.0f)
                        {
							StartEffect(EFFECT.SPECIAL, false);
						}
					}else
                    {
						StartEffect(EFFECT.SPECIAL, false);
						endF = true;
					}
					break;
			}
			
			calcTime = Time.realtimeSinceStartup - startTime;
			rate = calcTime / targetTime;
			
            mesh.material.SetFloat("_Rnd", random);
            mesh.material.SetInt("_Flag", (int)flag);
			
            if (endF)
            {
				break;
			}
            yield return null;
		}

        // calc holds the last sweep value (at least 2), so the shader is left at the end of the
        // sweep.
        mesh.material.SetFloat("_Slider", calc);

		// NONE and NEW both go to END; any other value starts no further stage.
		switch (cardData.getType_)
        {
			case ShopData.GETTYPE.NONE:
				State_Coroutine(STATE.END);
				break;
			case ShopData.GETTYPE.NEW:
				State_Coroutine(STATE.END);
				break;

		}
		
		StartEffect(EFFECT.BG, false);
		StartEffect(EFFECT.TAP, false);
		
		Destroy(EffectCardObj);
		
		yield break;
	}
	
	// 終了
	private IEnumerator END_Coroutine()
    {
		// Swaps from and to on the position and scale tweens, so the card goes back to where
		// ROTStart took it from. The TweenRotation on this object undoes the tilts set earlier.
		float time = Time.realtimeSinceStartup;
		TweenPosition pos = this.GetComponent<TweenPosition>();
		{
			Vector3 vec3 = pos.from;
			pos.enabled = true;
			pos.from = pos.to;
			pos.to = vec3;
		}
		pos.duration = basePosDuration;
		pos.ResetToBeginning();
		
		TweenRotation rot = this.GetComponent<TweenRotation>();
		rot.enabled = true;
		rot.from = this.transform.eulerAngles;
		rot.to = Vector3.zero;
		rot.duration = basePosDuration;
		rot.ResetToBeginning();
		
		TweenScale scale = this.GetComponent<TweenScale>();
		{
			Vector3 vec3 = scale.from;
			scale.enabled = true;
			scale.from = scale.to;
			scale.to = vec3;
		}
		
		scale.duration = baseDuration;
		scale.ResetToBeginning();
		
		
		// The scale tween lasts 0.2 s, so isRot turns true for about its last quarter.
		while(scale.enabled == true)
        {
			float calcTime = Time.realtimeSinceStartup - time;
			if(calcTime > (baseDuration / 2.0f) + ( baseDuration / 4.0f ))
            {
                isRot = true;
			}
			yield return null;
		}

		// Lets a waiting GAMECHANGER card go on from its polling loop in ROTStart.
		if(cardData.rareType_ == ShopData.RARETYPE.GAMECHANGER)
        {
			PnlBuyCard.self.ActiveCgEffect = false;
		}
			
        button.ActiveTex = true;
		// The button texture comes back 0.1 s before the card mesh is hidden and put back on the
		// card layer.
		yield return new WaitForSeconds(0.1f);
        mesh.gameObject.layer = ShopCardLayer;
		mesh.enabled = false;
		
		if(CheckDisposeCount())
        {
			for (int i = 0; i < cardEffect_List.Count; i++)
			{
				cardEffect_List[i].GetComponent<MeshRenderer>().enabled = false;
			}
		}
		
		texUnderMark.SetActive(false);
		
		PnlBuyCard.self.BackButtonActive();
        cor = null;
		yield break;
	}

	/// <summary>
	/// Stops the current stage before starting the requested one; STATE.MAX only stops it. When a
	/// stage calls this, it stops the calling coroutine itself.
	/// </summary>
	public void State_Coroutine(STATE type_)
    {
		if(cor != null)
        {
			StopCoroutine(cor);
		}
		
		switch (type_) {
			case STATE.INIT:
				cor = StartCoroutine(INIT_Coroutine());
				break;
			case STATE.ROT_SATRT:
				cor = StartCoroutine(ROTStart_Coroutine());
				break;
			case STATE.ROT_END:
				cor = StartCoroutine(ROTEnd_Coroutine());
				break;
			case STATE.RARE:
				cor = StartCoroutine(RARE_Coroutine());
				break;
			case STATE.TYPE:
				cor = StartCoroutine(TYPE_Coroutine());
				break;
			case STATE.END:
				cor = StartCoroutine(END_Coroutine());
				break;
			case STATE.MAX:
                break;
		}
    }

    /// <summary>
    /// INIT and OPEN both give the front texture, IN the back and UD the sub texture. The result is
    /// null if the card data has no texture for it.
    /// </summary>
    public Texture GetCardTex(SETTEX tex_)
    {
		Texture tex = null;
        switch (tex_)
        {
            case SETTEX.INIT:
                tex = cardData.cardTex_;
                break;
            case SETTEX.IN:
                tex = cardData.backTex_;
                break;
            case SETTEX.OPEN:
                tex = cardData.cardTex_;
                break;
            case SETTEX.UD:
                tex = cardData.cardTex_Sub;
                break;
        }
		return tex;
	}

    public bool GetMoveEnd()
    {
        return cor == null;
    }

    public bool GetIsRot()
    {
        return isRot;
    }

    // TweenRotを書き換えて移動
    void SetTweenRot(TweenRotation rot_,Vector3 to_)
    {
        rot_.from = transform.eulerAngles;
        rot_.to = to_;
        rot_.enabled = true;
        rot_.ResetToBeginning();
    }

    /// <summary>
    /// Null slots are skipped. TAP, SPECIAL and BG also play or stop the particle system on their
    /// first child after being toggled; FLASH is only toggled.
    /// </summary>
    private void StartEffect(EFFECT effect_ = EFFECT.MAX, bool flag = true)
    {
        if(effectObj[(int)effect_] != null)
        {
            switch (effect_)
            {
                case EFFECT.TAP:
			        effectObj[(int)effect_].SetActive(flag);
			
                    break;
                case EFFECT.SPECIAL:
			        effectObj[(int)effect_].SetActive(flag);
                    break;
				case EFFECT.BG:
					effectObj[(int)effect_].SetActive(flag);
					break;
				case EFFECT.FLASH:
					effectObj[(int)effect_].SetActive(flag);
					return;
            }
			
            if(!flag)
            {
				effectObj[(int)effect_].transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
			}else
            {
				effectObj[(int)effect_].transform.GetChild(0).GetComponent<ParticleSystem>().Play();
			}
		}
    }
	
	// レアリティによるタッチ演出
	private void SetTapEffectSe()
    {
		switch(cardData.rareType_)
        {
			case ShopData.RARETYPE.COMMON:
                break;
			case ShopData.RARETYPE.RARE:
		        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CARD_OPEN_R);
				break;
			case ShopData.RARETYPE.SUPERARE:
		        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CARD_OPEN_SR);
				break;
			case ShopData.RARETYPE.GAMECHANGER:
		        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CARD_OPEN_GC);
				break;
				
		}
	}
	
	/// <summary>
	/// Only TAP and SPECIAL are built here; BG and FLASH come from Init.
	/// </summary>
	private void SetEffect(EFFECT effect_ = EFFECT.MAX)
    {
        switch(effect_)
        {
            case EFFECT.TAP:
                effectObj[(int)effect_] = GetEffect(effect_);
                break;
            case EFFECT.SPECIAL:
                effectObj[(int)effect_] = GetEffect(effect_);
                break;
            
            case EFFECT.MAX:
                SetEffect(EFFECT.TAP);
                SetEffect(EFFECT.SPECIAL);
                break;
        }
	}
	
	/// <summary>
	/// Gives back an inactive, stopped copy placed one unit back in z with its particles resized.
	/// It gives null when the card has no prefab for that effect, and StartEffect then skips it.
	/// </summary>
	private GameObject GetEffect(EFFECT effect_)
    {
		GameObject effect = null;
		switch(effect_){
			case EFFECT.TAP:
				effect = cardData.effectTapObj;
				break;
			case EFFECT.SPECIAL:
				effect = cardData.effectSpecialObj;
				break;
			case EFFECT.MAX:
				break;
		}
		
		if(effect != null)
        {
			effect = Instantiate(effect) as GameObject;
			effect.transform.parent = transform;
			effect.transform.localPosition = Vector3.back*1.0f;
			effect.transform.localScale = Vector3.one;
            Transform trss = effect.transform.GetChild(0);
			trss.GetComponent<ParticleSystem>().Stop();
			
            SetParticleSize(effect.GetComponentsInChildren<ParticleSystem>());
			
            effect.SetActive(false);
		}
		
		return effect;
	}

    private void SetParticleSize(ParticleSystem[] ps)
    {
        // Multiplies each particle's startSize by 640 / panel height. For example, a height of
        // 1280 halves every particle.
        ParticleSystem[] arr = ps != null ? ps : null;

		float ratei = baseParticalSize / PnlBuyCard.self.DetialEnd.size.y;
		for(int i = 0; i < arr.Length; ++i){
			arr[i].startSize *= ratei;
		}
    }

    /// <summary>
    /// Shows the card back on the face material.
    /// </summary>
    public void SetCardTex()
    {
        mesh.material.mainTexture = this.GetCardTex(SETTEX.IN);
	}
	

	// ---------- 背景を飛ばすカードです ----------
	[SerializeField] private Vector2 maxBaseSize = new Vector2(10.0f, 20.0f);	// いらない QuadMeshの試験的な画像を置く場所

	/// <summary>
	/// Attempt counts for squares of side 1 to 5. SetList returns early when there is no room, so
	/// surplus attempts cost only a scan of the grid.
	/// </summary>
	[SerializeField] private int size1_max = 1000;
	[SerializeField] private int size2_max;
	[SerializeField] private int size3_max;
	[SerializeField] private int size4_max;
	[SerializeField] private int size5_max;

	[SerializeField] private GameObject quadObj;// Quadを管理するオブジェクト

	/// <summary>
	/// A quad's wait is a random value from 0 to sporadic plus its row times speed. For example,
	/// sporadic 0.5, speed 0.1 and row 7 give 0.7 to 1.2.
	/// </summary>
	public float sporadic;	// 弾く基準値
	public float speed;		// 弾く基準値(Y軸が上にあるほどどれぐらい加算するか)

	private List<EffectCardQuad> cardEffect_List = new List<EffectCardQuad>();
	
	/// <summary>
	/// Raised by AddDisposeCount; CheckDisposeCount compares it with the number of placed quads.
	/// </summary>
	[SerializeField] private int disposeCount = 0;

	/// <summary>
	/// Occupied grid cells indexed [x, y], sized by maxBaseSize (10 × 20 by default). SetedClear
	/// must allocate it before any square is placed.
	/// </summary>
	private bool[,] seted;    // 配置できているかどうかを試験的保持

	private void SetedClear()
    {
		seted = new bool[(int)maxBaseSize.x,(int)maxBaseSize.y];
		for(int i = 0; i < (int)maxBaseSize.x; ++i){
			for(int j = 0; j < (int)maxBaseSize.y; ++j){
				seted[i,j] = false;
			}
		}
	}

	/// <summary>
	/// Places the largest squares first so they still find room, then fills the gaps with smaller
	/// ones. Quads draw 10 queue slots above the card.
	/// </summary>
	private void SetSquare()
    {
		// 背景に使う箱を配置します。
		newMaterial_Quad = new Material(baseMaterial_Quad);

		if(cardData.rareType_ == ShopData.RARETYPE.GAMECHANGER && cardData.cardType_ == ShopData.CARDTYPE.UNDERSIDE)
        {
			newMaterial_Quad.mainTexture = GetCardTex(SETTEX.UD);
		}else
        {
			newMaterial_Quad.mainTexture = GetCardTex(SETTEX.OPEN);
		}
		
		newMaterial_Quad.renderQueue = mesh.material.renderQueue + 10;
		
		mesh.material.mainTextureScale = new Vector2(1.0f,1.0f);
		
		SetSize(5,size5_max);
		SetSize(4,size4_max);
		SetSize(3,size3_max);
		SetSize(2,size2_max);
        SetSize(1,size1_max);
	}

	/// <summary>
	/// Each attempt places one square of the given size, plus a 1×1 square at i = 0, 8, 16, and so
	/// on. For example, maxcount 10 gives 10 large attempts and 2 small ones.
	/// </summary>
	private void SetSize(int maxsize,int maxcount)
    {
        for(int i = 0;i < maxcount;++i)
		{
			SetList(maxsize);
			if (i % 8 == 0)
			{
				SetList(1);
			}
		}
	}

	/// <summary>
	/// Collects every free top-left cell that fits the square and picks one at random. For size 5
	/// on a 10×20 grid, j runs 0 to 5 and k runs 0 to 15.
	/// </summary>
	private void SetList(int maxsize)
    {
		List<Vector2> list = new List<Vector2>();
		
		{
			for(int j = 0; j < (int)maxBaseSize.x - (maxsize - 1); ++j)
            {
				for(int k = 0; k < (int)maxBaseSize.y - (maxsize - 1); ++k)
                {
					if(IsSet(j,k,maxsize))
                    {
						list.Add(new Vector2(j,k));
					}
				}
			}
			
			if(list.Count < 1)
            {
				return;
			}
			
			int num = UnityEngine.Random.Range(0,list.Count);
			
			GameObject obj = Instantiate(quadObj) as GameObject;
			obj.transform.parent = specialObj.transform;
			// Scale is the square's share of the grid, and the position centres it on a -0.5 to
			// 0.5 card space. For example, cell (2,4) with size 5 gives scale (0.5, 0.25) and
			// position (-0.05, -0.175).
			obj.transform.localScale = new Vector3(1.0f/maxBaseSize.x*maxsize,1.0f/maxBaseSize.y*maxsize,1.0f);
			obj.transform.localPosition = new Vector3((list[num].x/maxBaseSize.x) - 0.5f + obj.transform.localScale.x/2,(list[num].y/maxBaseSize.y) - 0.5f + obj.transform.localScale.y/2,-5.0f);
			obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
			
			MeshFilter mf = obj.GetComponent<MeshFilter>();
			EffectCardQuad mce = obj.GetComponent<EffectCardQuad>();
			MeshRenderer mr = obj.GetComponent<MeshRenderer>();

			cardEffect_List.Add(mce);

            mr.material = newMaterial_Quad;

			mce.wait = UnityEngine.Random.Range(0.0f,sporadic) + (list[num].y)*speed;
			mce.StartMove();

            mce.SetEffectShop(GetComponent<EffectShopCard>());

            // MeshFilter.mesh gives each quad its own mesh copy, so the UV and colour edits stay
            // with that quad. Vertex colours start white with alpha 0.
            Mesh mesh = mf.mesh;
			Vector3[] vertices = mesh.vertices;
			
			Color[] colors = new Color[vertices.Length];
			for(int i = 0; i < colors.Length; ++i)
            {
				colors[i] = new Color(1.0f,1.0f,1.0f,0.0f);
			}

			mesh.colors = colors;
			
			Vector2[] uv = mesh.uv;
			
			// The UVs cover the same grid cells of the card texture, so together the quads rebuild
			// the whole image; the index order follows the quad mesh's vertices.
			uv[0] = new Vector2((list[num].x/maxBaseSize.x),(list[num].y/maxBaseSize.y));
			uv[1] = new Vector2((list[num].x/maxBaseSize.x + 1.0f/maxBaseSize.x * maxsize),(list[num].y/maxBaseSize.y + 1.0f/maxBaseSize.y * maxsize));
			uv[2] = new Vector2((list[num].x/maxBaseSize.x + 1.0f/maxBaseSize.x * maxsize),(list[num].y/maxBaseSize.y));
			uv[3] = new Vector2((list[num].x/maxBaseSize.x),(list[num].y/maxBaseSize.y + 1.0f/maxBaseSize.y * maxsize));
			
			mesh.uv = uv;
			
			mf.mesh = mesh;
			
			// Marks the covered cells so later squares cannot overlap them.
			for(int i = (int)list[num].x; i < list[num].x + maxsize; ++i)
            {
				for(int j = (int)list[num].y; j < list[num].y + maxsize; ++j)
                {
					seted[i,j] = true;
				}
			}

			list.Clear();
		}
	}

	private bool IsSet(int _x,int _y,int _size)
    {
		
		// Rejects squares that run past the grid edge before any cell is read.
		if(_x + _size > (int)maxBaseSize.x || _y + _size > (int)maxBaseSize.y)
        {
			return false;
		}
		
		for(int i = _x; i < _x + _size; ++i)
        {
			for(int j = _y; j < _y + _size; ++j)
            {
				if(seted[i,j])
                {
					return false;
				}
			}
		}

		return true;
	}

	public void AddDisposeCount()
    {
		++disposeCount;
	}

	/// <summary>
	/// True only when at least one quad exists and the count has reached the number of quads.
	/// </summary>
	private bool CheckDisposeCount()
    {
		return cardEffect_List.Count <= disposeCount && cardEffect_List.Count > 0;
	}
    
    // ---------- ボイスの時にＢＧＭが下がるメソッド ----------
    IEnumerator BGMDown(AudioClip clip_)
    {
        // Runs only when the saved BGM volume is at least 0.1. It sets the volume to 0.1 for the
        // clip's length, then restores the saved value.
        if(clip_ != null && PnlBuyCard.self.BgmVol >= 0.1f)
        {
			// BGMを下げる
            SoundManager.Instance.SaveSoundVolume(0.1f);
			// ボイスが再生されている時間待つ
            yield return new WaitForSeconds(clip_.length);
			// BGMを戻す
            SoundManager.Instance.SaveSoundVolume(PnlBuyCard.self.BgmVol);
        }
    }
}
