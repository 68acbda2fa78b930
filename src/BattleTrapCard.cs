/*
 * Drives one trap card on the battle board: its fly-in, flip and fade animations, three frame
 * sprites, a count label and the attached effects. Init must run first: it binds the UI and
 * collider, stores the card data, spawns the player or enemy variants of the always-on and flash
 * effects, and picks a face or sleeve texture. SwitchCor starts the animation for a state; set,
 * boot and dust runs are kept in cor, and a null cor is what lets StartTrapBanEffect create the
 * ban effect. Press and trigger callbacks show and hide the card detail view through UIControl.
 */
using UnityEngine;
using System.Collections;

public class BattleTrapCard : BattleBaseCard
{
    private PnlBottomUI bottonUI = null;
	private CollBase collBase = null;

	//ここからパーツ管理　------------
	
	[SerializeField] private UIPanel pnl = null;
	[SerializeField] private UITexture tex = null;

	[SerializeField] private GameObject lbl_Holder = null;
	[SerializeField] private UILabel lbl = null;
	[SerializeField] private UILabel lbl_Back = null;

	[SerializeField] private GameObject spr_Holder;
    [SerializeField] private BattleEffectTrap_Always trapEffect = null;
    [SerializeField] private BattleEffectTrap_Flash trapFlashEffect = null;
    [SerializeField] private EffectBase trapBanEffect = null;

    /// <summary>
    /// Set by the ban runs and Dust_Trap; StartTrapBanEffect reads it to decide whether the ban
    /// effect should exist.
    /// </summary>
    private bool isTrapBan = false;

	/// <summary>
	/// Order must match sprFrame: FrameInit and the frame coroutines cast the array index to this
	/// enum and use the same index into baseVec3.
	/// </summary>
	public enum SPR
	{
        FRAME_UP,
        FRAME_LEFT,
        FRAME_RIGHT,

		MAX
	}

	[SerializeField] private UISprite[] sprFrame = new UISprite[(int)SPR.MAX];

	//ここまでパーツ管理　------------

	//ここから演出 --------------------
    private Coroutine cor = null;

	//ここからカスタマイズ --------------------
	[SerializeField] private bool isPush = false;
	[SerializeField] private bool isDrag = false;

	//ここまでカスタマイズ --------------------

	//たった二枚だけそれぞれの状態の時の位置と回転を格納する
	//[0]：相手プレイヤー [1]：自分プレイヤー
	private Vector3[] baseVec_ = new Vector3[2];
	/// <summary>
	/// Index 0 is the pose above the slot (240 up, turned 180° about Y) and index 1 the resting
	/// pose; Init fills these and baseVec_, Set_Trap lerps from 0 to 1 and Boot_Trap from 1 to 0.
	/// </summary>
	private Quaternion[] baseQua_ = new Quaternion[2];

	/// <summary>
	/// Resting local positions of the up, left and right frames; TrapFrame_In starts from offsets
	/// of these and TrapFrame_Out ends at 1.1 times them.
	/// </summary>
	private Vector3[] baseVec3 = new Vector3[] {
		new Vector3(0.0f, 115.0f, 0.0f),
		new Vector3(-80.0f, 30.0f, 0.0f),
		new Vector3(80.0f, 30.0f, 0.0f),
	};
	//ここまで演出 --------------------
	void OnDestroy()
	{
		tex.material = null;
		tex.mainTexture = null;
	}

	public void Init(UIControl uiControl_, PnlBottomUI bottonUI_, BattleData.CARDDATA cData_, BattleData.BATTLECARDDATA bcData_)
	{
        gameObject.SetActive(true);

		uiControl	= uiControl_;
        this.bottonUI     = bottonUI_;
		collBase	= gameObject.GetComponent<CollBase>();

		basecardData = cData_;
		basecardData.SetBattleCardData( bcData_ );

		BattleData.PCDATA pcData_ = ConnectControl.self.GetPcData( ConnectControl.STATUS.PLAYER );

		Vector3 basetrevec3_ = new Vector3(0.0f, 240.0f, 0.0f);
		Vector3 basequavec3_ = Vector3.zero;

		Vector3 enemytrevec3_ = new Vector3(0.0f, 180.0f, 0.0f);
		Vector3 enemyquatvec3_ = Vector3.zero;

        // The player's MID is compared with this card's user ID to choose the player or enemy
        // effect variants; on the other branch the count label holder is also turned 180° about Z.
        if (pcData_.GetLong(BattleData.PCDATA.LONG.MID) == GetUserID())
		{
            trapEffect = EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.TRAP_ALWAYS_PLAYER, transform.position).GetComponent<BattleEffectTrap_Always>();
            trapFlashEffect = EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.TRAP_FLASH_PLAYER, transform.position).GetComponent<BattleEffectTrap_Flash>();
		}
		else
		{
			lbl_Holder.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 180.0f));
            trapEffect = EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.TRAP_ALWAYS_ENEMY, transform.position).GetComponent<BattleEffectTrap_Always>();
            trapFlashEffect = EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.TRAP_FLASH_ENEMY, transform.position).GetComponent<BattleEffectTrap_Flash>();
		}

		baseVec_[0] = basetrevec3_;
		baseVec_[1] = basequavec3_;

		baseQua_[0] = Quaternion.Euler(enemytrevec3_);
		baseQua_[1] = Quaternion.Euler(enemyquatvec3_);

        // Both effects stay off until Set_Trap finishes its frame animation.
        trapEffect.EffectOff();
        trapFlashEffect.EffectOff();

		transform.localScale = Vector3.one * 0.5f;

		SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
		SetUse(true);
        SetTrapLbl();
		SetTrapTex(UIControl.TRAPCARD_STATE.SET_TRAP);
		SetIsTrapBan(false);
        FrameInit();
    }

	/// <summary>
	/// Hides the three frames at their rest positions; TrapFrame_In reads those positions back as
	/// its end points.
	/// </summary>
	public void FrameInit()
	{
        for (int i = 0; i < sprFrame.Length; i++)
        {
			switch((SPR)i)
			{
                case SPR.FRAME_UP:
					sprFrame[i].alpha = 0.0f;
                    sprFrame[i].transform.localPosition = baseVec3[0];
					break;
                case SPR.FRAME_LEFT:
					sprFrame[i].alpha = 0.0f;
                    sprFrame[i].transform.localPosition = baseVec3[1];
					break;
                case SPR.FRAME_RIGHT:
					sprFrame[i].alpha = 0.0f;
                    sprFrame[i].transform.localPosition = baseVec3[2];
					break;
			}
        }
    }
    //ここからカード演出 --------------------
    public void SwitchCor(UIControl.TRAPCARD_STATE state_)
    {
        TCGCommon.BattleDebugLog("BattleTrapCard::" + state_.ToString());

        // Only set, boot and dust are stored in cor; count and ban runs are not tracked and so
        // never hold back StartTrapBanEffect.
        switch (state_)
        {
            case UIControl.TRAPCARD_STATE.SET_TRAP:
                this.cor = StartCoroutine(Set_Trap());
                break;
            case UIControl.TRAPCARD_STATE.BOOT_TRAP:
                this.cor = StartCoroutine(Boot_Trap());
                break;
            case UIControl.TRAPCARD_STATE.DUST_TRAP:
                this.cor = StartCoroutine(Dust_Trap());
                break;
            case UIControl.TRAPCARD_STATE.TRAP_COUNT:
                StartCoroutine(Trap_Count());
                break;
            case UIControl.TRAPCARD_STATE.TRAP_BAN_IN:
                StartCoroutine(TrapBan_In());
                break;
            case UIControl.TRAPCARD_STATE.TRAP_BAN_OUT:
                StartCoroutine(TrapBan_Out());
                break;
        }

    }

    /// <summary>
    /// カード演出の設定
    /// </summary>
    /// <returns></returns>
    private IEnumerator Set_Trap()
    {
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.5f;
        float rate_ = 0.0f;

		ConnectControl.self.StartSe(SoundConfig.SE_Type.TRAP_SET);

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            // Position and rotation follow the Quartic_IN eased value; rate_ is then overwritten
            // with the linear value that drives alpha and the exit check.
            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN, 0.0f, 1.0f, nowTime_, limitTime_);
            tex.transform.localPosition = Vector3.Lerp(baseVec_[0], baseVec_[1], rate_);
            tex.transform.localRotation = Quaternion.Lerp(baseQua_[0], baseQua_[1], rate_);

            rate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);
            pnl.alpha = rate_;

            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }

        // Cleared before StartTrapBanEffect, which creates the ban effect only when cor is null,
        // so a ban that arrived during the fly-in appears here.
        cor = null;

        StartTrapBanEffect();

        // This pause runs in scaled game time, unlike the loops timed with realtimeSinceStartup.
        yield return new WaitForSeconds(0.2f);
		// フレーム出現モーション
		yield return StartCoroutine( TrapFrame_In() );

        trapFlashEffect.EffectOn();
        trapFlashEffect.UpdatePos(transform.position);

        trapEffect.EffectOn();
        trapEffect.UpdatePos(transform.position);
    }

    private IEnumerator Boot_Trap()
    {
        SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOT);

        // startTime_ is taken before TrapFrame_Out, so its 0.2 s counts toward the 0.5 s flight:
        // the loop starts near linear rate 0.4, with alpha already around 0.6.
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.5f;
        float rate_ = 0.0f;

		yield return StartCoroutine( TrapFrame_Out() );

		while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN, 0.0f, 1.0f, nowTime_, limitTime_);
            tex.transform.localPosition = Vector3.Lerp(baseVec_[1], baseVec_[0], rate_);
            tex.transform.localRotation = Quaternion.Lerp(baseQua_[1], baseQua_[0], rate_);

            rate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);
            pnl.alpha = 1.0f - rate_;

            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }

        gameObject.SetActive(false);
        SetUse(false);
        trapEffect.EffectOff();
        cor = null;
    }

    private IEnumerator Dust_Trap()
    {
        // Clears the ban flag and releases any ban effect before the card is dusted.
        SwitchCor(UIControl.TRAPCARD_STATE.TRAP_BAN_OUT);

		// STATUS_007 plays on the card itself; the texture is then cleared and the object hidden
		// after 0.2 s of real time.
		EffectData eData_ = new EffectData(TCGCommon.EFFECT_ID.STATUS_007, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject, null, 0);

		EffectBase base_ = EffectControl.self.StartEffect(eData_);
		SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOT);
        SetUse(false);
        trapEffect.EffectOff();

        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;
        float rate_ = 0.0f;

        tex.mainTexture = null;

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = nowTime_ / limitTime_;

            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }
        gameObject.SetActive(false);
        cor = null;
    }

    /// <summary>
    /// Reveals the holder that SetTrapLbl hides, so SetTrapLbl must be called before this run. The
    /// backing label grows from scale 1 toward 2 as it fades, while the front label stays fully
    /// visible.
    /// </summary>
    private IEnumerator Trap_Count()
    {
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.5f;
        float rate_ = 0.0f;

        lbl_Holder.SetActive(true);

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT, 0.0f, 1.0f, nowTime_, limitTime_);

            Vector3 vec3_ = Vector3.one * rate_;

            lbl.alpha = 1.0f;
            lbl_Back.transform.localScale = Vector3.one + vec3_;
            lbl_Back.alpha = 1.0f - rate_;

            if (rate_ >= 1.0f)
            {
                break;
            }

            yield return null;
        }

    }

    /// <summary>
    /// Ban changes only flip the flag and sync the effect, finishing in a single step.
    /// </summary>
    private IEnumerator TrapBan_In()
    {
        SetIsTrapBan(true);
        StartTrapBanEffect();
        yield break;
    }

    private IEnumerator TrapBan_Out()
    {
        SetIsTrapBan(false);
        StartTrapBanEffect();
        yield break;
    }

	//=========================================================================
	// トラップフレーム演出
	//=========================================================================
	private IEnumerator TrapFrame_In()
	{
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.5f;
        float rate_ = 0.0f;

		// Frames are reset first so their rest positions can be read back as end points.
		FrameInit();

		// 初期位置と最終位置
		Vector3[] endPos_ = new Vector3[]{
			sprFrame[0].transform.localPosition,
			sprFrame[1].transform.localPosition,
			sprFrame[2].transform.localPosition
		};
		// Start offsets: the up frame sits 30 higher (y 145) and the side frames 10% farther out
		// (x ±88).
		Vector3[] StartPos_ = new Vector3[]{
			new Vector3(endPos_[0].x      , endPos_[0].y + 30.0f, endPos_[0].z),
			new Vector3(endPos_[1].x * 1.1f, endPos_[1].y       , endPos_[1].z),
			new Vector3(endPos_[2].x * 1.1f, endPos_[2].y       , endPos_[2].z)
		};
		// 左右フレーム出現
		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT, 0.0f, 1.0f, nowTime_, limitTime_);
			// ハネる
			int frame_ = (int)(SPR.FRAME_LEFT);
			// deg runs from 270 to 0, so the offset is -30 at the start, 0 at rate 1/3, +30 at
			// rate 2/3 and 0 at the end, leaving the side frames exactly on StartPos_ for the next
			// phase; the up frame stays hidden here.
			float deg_ = (270.0f * (1.0f - rate_));
			float sin_ = Mathf.Sin( deg_ * Mathf.Deg2Rad ) * 30.0f;
			sprFrame[frame_].transform.localPosition = StartPos_[frame_] + Vector3.up * sin_;
			sprFrame[frame_].alpha = 1.0f;
			// 左右は即出す
			frame_ = (int)(SPR.FRAME_RIGHT);
			sprFrame[frame_].transform.localPosition = StartPos_[frame_] + Vector3.up * sin_;
			sprFrame[frame_].alpha = 1.0f;
			// 終了
			if( rate_ >= 1.0f ) break;
			yield return null;
		}

		// 上フレーム出現
		startTime_ = Time.realtimeSinceStartup;
        // Second phase, 0.2 s: all three frames slide to their rest positions and the up frame
        // fades in.
        limitTime_ = 0.2f;
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT, 0.0f, 1.0f, nowTime_, limitTime_);
			for( int i = 0 ; i < sprFrame.Length ; i ++ )
			{
				Vector3 newVec3_ = Vector3.Lerp(StartPos_[i], endPos_[i], rate_);
				switch((SPR)i)
				{
					case SPR.FRAME_UP:
						sprFrame[i].alpha = rate_;
						sprFrame[i].transform.localPosition = newVec3_;
						break;
					case SPR.FRAME_LEFT:
						sprFrame[i].transform.localPosition = newVec3_;
						break;
					case SPR.FRAME_RIGHT:
						sprFrame[i].transform.localPosition = newVec3_;
						break;
				}
			}

            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }
		yield break;
	}
	/// <summary>
	/// Moves the frames from wherever they are to 1.1 times their rest positions, e.g. the left
	/// frame to (-88, 33), fading them out over 0.2 s.
	/// </summary>
	private IEnumerator TrapFrame_Out()
	{
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;
        float rate_ = 0.0f;

		// 初期位置と最終位置
		Vector3[] StartPos_ = new Vector3[]{
			sprFrame[0].transform.localPosition,
			sprFrame[1].transform.localPosition,
			sprFrame[2].transform.localPosition
		};
		Vector3[] endPos_ = new Vector3[]{
			baseVec3[0] * 1.1f,
			baseVec3[1] * 1.1f,
			baseVec3[2] * 1.1f
		};

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);
			for( int i = 0 ; i < sprFrame.Length ; i ++ )
			{
				Vector3 newVec3_ = Vector3.Lerp(StartPos_[i], endPos_[i], rate_);
				sprFrame[i].transform.localPosition = newVec3_;
				sprFrame[i].alpha = 1.0f - rate_;
			}
            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }
		yield break;
	}

	//ここまでカード演出 --------------------

	private void StartTrapBanEffect()
	{
		// While banned, the effect is created only when no stored card animation runs and none
		// exists yet, so repeated calls do not stack effects; otherwise any existing effect is
		// released with SetIsEvent(false) and the reference dropped.
		if(GetIsTrapBan())
		{
			if(GetCorEnd() && trapBanEffect == null)
			{
				TCGCommon.EFFECT_ID eID = TCGCommon.EFFECT_ID.STATUS_BAD_001;
				EffectControl.EFFECTTARGET target = EffectControl.EFFECTTARGET.NONE;
				EffectData eData_ = new EffectData(eID, target, gameObject, gameObject, null, 0);
				eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);

				trapBanEffect = EffectControl.self.StartEffect(eData_);
			}
		}
		else
		{
			if(trapBanEffect != null)
			{
                trapBanEffect.SetIsEvent(false);
				trapBanEffect = null;
			}
		}
	}

    /// <summary>
    /// Writes the same count to both labels and hides their holder until Trap_Count shows it.
    /// </summary>
    public void SetTrapLbl(int cnt_ = 0)
    {
        lbl_Holder.SetActive(false);
        lbl.text = cnt_.ToString();
        lbl_Back.text = cnt_.ToString();
    }

	/// <summary>
	/// For set and dust, the owner sees the card face and anyone else the trap sleeve; boot always
	/// shows the face. Any other state leaves setTex_ null and clears the texture.
	/// </summary>
	public void SetTrapTex(UIControl.TRAPCARD_STATE state_)
    {
        Texture setTex_ = null;

		switch (state_)
		{
            case UIControl.TRAPCARD_STATE.SET_TRAP:
                if (GetIsDrop(PnlBottomUI.CHECK_SELECT.USERCARD))
                {
                    BattleData.TEXDATA texData_ = ConnectControl.self.GetTexData(basecardData.GetMID());
                    setTex_ = texData_.GetTexture(BattleData.TEXDATA.TEX.HAND);
                }
                else
                {
                    setTex_ = uiControl.GetSleev(TCGCommon.CARDTYPE.TRAP);
                }
				break;
			
            case UIControl.TRAPCARD_STATE.BOOT_TRAP:
                BattleData.TEXDATA texData = ConnectControl.self.GetTexData(basecardData.GetMID());
                setTex_ = texData.GetTexture(BattleData.TEXDATA.TEX.HAND);
				break;
			
            case UIControl.TRAPCARD_STATE.DUST_TRAP:
                if (GetIsDrop(PnlBottomUI.CHECK_SELECT.USERCARD))
                {
                    BattleData.TEXDATA texData_ = ConnectControl.self.GetTexData(basecardData.GetMID());
                    setTex_ = texData_.GetTexture(BattleData.TEXDATA.TEX.HAND);
                }
                else
                {
                    setTex_ = uiControl.GetSleev(TCGCommon.CARDTYPE.TRAP);
                }
                break;
			
		}

		// カードテクスチャを設定
		tex.mainTexture = setTex_;
    }

	public void SetIsTrapBan(bool isTrap_)
	{
		this.isTrapBan = isTrap_;
	}

	public bool GetIsTrapBan()
	{
		return isTrapBan;
	}

	public bool GetCorEnd()
	{
		return cor == null;
	}

	//ここからマウスイベント --------------------
	private void OnPress(bool isDown)
	{
		// NGUI sends OnPress with true on press and false on release.
		if (isDown)
		{
			OnPressEvent();
		}
		else
		{
			OnReleaseEvent();
		}
	}

	/// <summary>
	/// 必要のあるCollider情報の設定諸々
	/// </summary>
	/// <param name="type_"></param>
	public void SetCollType(CollControl.COLLTYPE type_)
	{
		// collBase is bound in Init, so this must not be called before it.
		collBase.SetCollType(type_);
	}

	private CollControl.COLLTYPE GetCollType()
	{
		return collBase.GetCollType();
	}

	/// <summary>
	/// 押された事象の判定
	/// </summary>
	private void SetIsPush(bool isPush_)
	{
		isPush = isPush_;
	}


	private bool GetIsPush()
	{
		return isPush;
	}

	/// <summary>
	/// ドラッグ状態の判定
	/// </summary>
	private void SetIsDrag(bool isDrag_)
	{
		isDrag = isDrag_;
	}

	private bool GetIsDrag()
	{
		return isDrag;
	}

	/// <summary>
	/// ハンドカードを押した時の挙動
	/// </summary>
	private void OnPressEvent()
	{
		CollControl.COLLTYPE baseType_ = CollControl.self.GetCollBaseType();
        SetIsPush(true);
		switch (baseType_)
		{
		case CollControl.COLLTYPE.BASE:
			OnPress_BASE();
			break;
		}
	}

	private void OnPress_BASE()
	{
	}

	/// <summary>
	/// ハンドカードを離した時の挙動
	/// </summary>
	private void OnReleaseEvent()
	{
		// resetf starts true and OnRelease_BASE returns true, so every release hides the detail
		// view, resets the collision base type to BASE and clears the selection.
		CollControl.COLLTYPE collBaseType_ = CollControl.self.GetCollBaseType();
		bool resetf = true;

		switch (collBaseType_)
		{
		case CollControl.COLLTYPE.BASE:
            resetf = OnRelease_BASE();
			break;
		}
        uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_SUBSTRACT, basecardData);
		if(resetf)
		{
            CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE);
			uiControl.ResetSelectList();
			TCGCommon.BattleDebugLog("BattleTrapCard::OnReleaseEvent::NONE");
		}
        SetIsPush(false);
		SetIsDrag(false);
	}

	private bool OnRelease_BASE()
	{
		bool releaseRes_ = true;
		return releaseRes_;
	}

	/// <summary>
	/// Only colliders carrying a CollBase of type BASE are handled.
	/// </summary>
	private void OnTriggerEnter(Collider col_)
	{
        CollBase collBase = col_.gameObject.GetComponent<CollBase>();
		if (collBase != null)
		{
			CollControl.COLLTYPE colEnter = collBase.GetCollType();
			switch (colEnter)
			{
            case CollControl.COLLTYPE.BASE:
                OnEnter_BASE();
                break;
			}
		}
	}

	private void OnEnter_BASE()
	{
		// Detail is shown only when the hand UI flag is off and the card belongs to the local
		// user.
		if (uiControl.GetUI_F(UIControl.UI_F.HAND))
		{
			return;
		}

		if(!GetIsDrop(PnlBottomUI.CHECK_SELECT.USERCARD))
		{
			return;
		}

        uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_IN, basecardData); 
	}

	private void OnTriggerExit(Collider col_)
	{
		CollBase collBase = col_.gameObject.GetComponent<CollBase>();
		if (collBase != null)
		{
			CollControl.COLLTYPE colEnter = collBase.GetCollType();
			switch (colEnter)
			{
			case CollControl.COLLTYPE.BASE:
				OnExit_BASE();
				break;
			}
		}
	}

	private void OnExit_BASE()
	{
        uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_SUBSTRACT, basecardData);
    }
	//ここまでマウスイベント --------------------

	private bool GetIsDrop(PnlBottomUI.CHECK_SELECT check_)
	{
		// Only USERCARD is checked: true when this card's user ID equals the local MID from
		// UserConfig; any other value returns false.
		bool res_ = false;
		switch(check_)
		{
		case PnlBottomUI.CHECK_SELECT.USERCARD:
			if (GetUserID() == UserConfig.GetMID())
			{
				res_ = true;
			}
			else
			{
				res_ = false;
			}
			break;
		}
		return res_;
	}

}
