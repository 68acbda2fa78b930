using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// クラス名：バトルハンドカード
/// 作成日　：2016/09/17
/// </summary>
public class BattleHandCard : BattleBaseCard
{
    /// <summary>
    /// スプライトパーツリスト
    /// 2016/12/12
    /// </summary>
    public enum SPRPARTS
    {
        /// <summary>
        /// Indexes into uiSpr through (int) casts, so the order here has to match the order of the
        /// sprites in the serialized array.
        /// </summary>
        COST_BACK,      //コストフレーム
        HP_BACK,        //HPフレーム
        ATK_BACK,       //ATKフレーム
        MULLIGUN,       //マリガン

        /// <summary>
        /// MAX is a count, not a part: it sizes uiSpr, so any new part belongs above it.
        /// </summary>
        MAX,
    }

    /// <summary>
    /// テクスチャパーツリスト
    /// 2016/12/12
    /// </summary>
    public enum TEXPARTS
    {
        /// <summary>
        /// Indexes into uiTex through (int) casts. BASE carries the face texture or the sleeve,
        /// CHAR is turned on only for face-up cards of the two game-changer rarities, and BACKFRAME
        /// and OH_BACKFRAME are the two highlight layers SetFrameTex swaps between.
        /// </summary>
        BASE,           //ベース
        CHAR,           //キャラクター
        BACKFRAME,      //バックフレーム
        OH_BACKFRAME,   //OH用のバックフレーム

        /// <summary>
        /// Count of texture parts that sizes uiTex; keep it last so every earlier member stays a
        /// valid index.
        /// </summary>
        MAX,
    }

    /// <summary>
    /// Sprites indexed by SPRPARTS. The initializer only gives the default length; Unity fills the
    /// array from the serialized scene data, and SetMainSpr touches every entry without a null
    /// check, so each slot has to be assigned.
    /// </summary>
    [SerializeField]
    private UISprite[] uiSpr = new UISprite[(int)SPRPARTS.MAX];
    /// <summary>
    /// Textures indexed by TEXPARTS. UpdateCor reads the draw calls of BASE, BACKFRAME and
    /// OH_BACKFRAME every frame, SetMainTex fills BASE and CHAR, SetFrameTex swaps the two frame
    /// materials, and OnDestroy clears each non-null entry.
    /// </summary>
    [SerializeField]
    private UITexture[] uiTex = new UITexture[(int)TEXPARTS.MAX];

    /// <summary>
    /// World position of the card, copied from the transform at the end of every UpdateCor pass;
    /// serialized so it can be watched in the inspector.
    /// </summary>
    [SerializeField]
    private Vector3 vec3pos;
    /// <summary>
    /// Set in Init and needed by almost every path: it supplies the hand parents, the start and end
    /// pose arrays for each animation, the frame materials, the mulligan window state and the
    /// shared frame-rate value.
    /// </summary>
    private PnlCenterUI centerUI;
    private BattleEffectLine battleLine;
    /// <summary>
    /// Panel of the card: Init restores its alpha to 1, the two Dust_Hand coroutines fade it to 0,
    /// and SetDepth writes its depth to order cards against each other.
    /// </summary>
    [SerializeField]
    private UIPanel pnl;
    /// <summary>
    /// True while the card is marked for mulligan. Mulligun_Start sets it and Mulligun_End clears
    /// it before their first frame, and each fade stops early when it sees that the other one has
    /// flipped it.
    /// </summary>
    [SerializeField]
    private bool mulligunF;
    [SerializeField]
    private int debugLeftNum;           //2016/10/27 デバッグ用の左に何番目かを表示する用

    /// <summary>
    /// Guards CONNECT_WAIT so only one Connectwait loop is started at a time. Connectwait sets it;
    /// only UiMoveLocal, the two Dust_Hand coroutines and CardOff clear it, so until one of those
    /// runs, further CONNECT_WAIT requests start nothing.
    /// </summary>
    private bool connectF;
    private Coroutine uiCor;
    /// <summary>
    /// Handle of the last animation started through SwitchCor that callers can wait on; null means
    /// none is pending, which GetCorEnd reports as finished.
    /// </summary>
    private Coroutine cor;

    /// <summary>
    /// True from press-down to release; OnDrag ignores movement unless it is set.
    /// </summary>
    [SerializeField]
    private bool isPush;
    /// <summary>
    /// Latched true once a single drag event moves more than 3 units in positive y while pressed;
    /// OnExit_BASE refuses to pick the card up without it.
    /// </summary>
    [SerializeField]
    private bool isDrag_Y;
    /// <summary>
    /// Latched true once a single drag event moves more than 3 units either way in x while pressed;
    /// when a pick-up fails, OnExit_BASE uses it to send PACHI instead.
    /// </summary>
    [SerializeField]
    private bool isDrag_X;
    /// <summary>
    /// Set by OnExit_BASE when the card is picked up for play; while true, UpdateCor moves the card
    /// onto CollControl's base object every frame. Cleared on release and on a failed pick-up.
    /// </summary>
    [SerializeField]
    private bool isMove;
    /// <summary>
    /// True while the card's trigger overlaps a collider whose type falls in the UNIT_PLAYER to
    /// FILELD_PLAYER range; GetMaxTex turns it into the SELECT_PLAYER_NOW frame.
    /// </summary>
    [SerializeField]
    private bool isEnter;
    private Vector3 checkOffsetPos;

    /// <summary>
    /// Unity calls this when the card is destroyed; it drops the material and main texture from
    /// each assigned texture widget and skips empty slots.
    /// </summary>
    private void OnDestroy()
    {
        for(int i = 0; i < uiTex.Length; i++)
        {
            if (uiTex[i] != null)
            {
                uiTex[i].material = null;
                uiTex[i].mainTexture = null;
            }
        }
    }
    /// <summary>
    /// Must run before anything else here, since uiControl, centerUI and basecardData come from it.
    /// It activates the card, attaches bcData_ to cData_, restores full alpha and unit scale,
    /// clears every gesture flag, sets collider type, sprites, face or back texture, labels and
    /// frame, marks the card usable and starts an UpdateCor loop; each call starts another loop.
    /// </summary>
    public void Init(UIControl uiControl_, PnlCenterUI centerUI_, BattleData.CARDDATA cData_, BattleData.BATTLECARDDATA bcData_)
    {
        // Activation comes first, because the coroutine started at the end of Init cannot start on
        // an inactive object.
        this.gameObject.SetActive(true);
        uiControl = uiControl_;
        centerUI = centerUI_;

        basecardData = cData_;
        // The battle data is attached before any of the setup below reads ownership, rarity or
        // type from the card.
        basecardData.SetBattleCardData(bcData_);

        // Full alpha and unit scale undo any fade or tween a previous use of this object may have
        // left on it.
        pnl.alpha = 1.0f;
        gameObject.transform.localScale = Vector3.one;
        // Clearing all five gesture flags keeps a card that is set up again from starting
        // mid-press or mid-drag, which would make UpdateCor follow the collider at once.
        SetIsPush(false);
        SetIsDrag_Y(false);
        SetIsDrag_X(false);
        SetIsMove(false);
        SetIsEnter(false);
        // SetCollType runs before the texture calls and also sets the widget to 90 by 200.
        SetCollType();
        SetMainSpr();
        // GetIsDrop(USERCARD) is true only for own cards, so those show their face and every other
        // card shows its sleeve.
        SetMainTex(GetIsDrop(PnlCenterUI.CHECK_SELECT.USERCARD));
        SetLbl(GetIsDrop(PnlCenterUI.CHECK_SELECT.USERCARD), false);
        SetFrameTex();
        // Both SetUse overloads are called: the bool form, and the USESTATE form with USE_NOW so
        // the card counts as usable in hand.
        SetUse(true);
        SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
        // SetMainSpr above already hid the mulligan sprite, so clearing the flag keeps flag and
        // sprite in step.
        SetMulligunF(false);
        StartCoroutine(UpdateCor());
    }
    private void SetMulligunF(bool f_)
    {
        mulligunF = f_;
    }
    /// <summary>
    /// Read by UpdateCor, both mulligan release handlers and MULLIGUN_FRAME_PLAYER to decide
    /// whether the card is currently marked.
    /// </summary>
    public bool GetMulligunF()
    {
        return mulligunF;
    }


    private void SetConnectF(bool connectF_)
    {
        connectF = connectF_;
    }
    /// <summary>
    /// Read only by the CONNECT_WAIT branch of SwitchCor.
    /// </summary>
    private bool GetConnectF()
    {
        return connectF;
    }

    /// <summary>
    /// While a unit card is being dragged, keeps UIControl's battle unit line in step with the
    /// field slot under the card. Nothing runs when UNIT_OVER holds or the boost UI is open, and
    /// nothing changes if no collider has been selected yet.
    /// </summary>
    private void CheckSummonLeftNum()
    {
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.UNIT_OVER) && !uiControl.GetUI_F(UIControl.UI_F.BOOST_UI,ConnectControl.STATUS.MAX))
        {
            // The last selected collider tells what the card is over: the player's field or a
            // player unit lead to the slot check, and any other type hides the line.
            CollBase coll = uiControl.GetSelectLast();          //2016/10/26 面倒なので、ここではソートのみで
            if (coll != null)
            {
                int f_ = 0;
                switch(coll.GetCollType())
                {
                    case CollControl.COLLTYPE.UNIT_PLAYER:
                    case CollControl.COLLTYPE.FILELD_PLAYER:
                        PnlBottomUI bottomUI = uiControl.GetPnlBottomUI();
                        // The slot is computed from the card's world position, which during a drag
                        // UpdateCor keeps on CollControl's base object.
                        int num_ = bottomUI.GetFieldCardPos(base.transform.position, 0);
                        f_ = 1;                             //2016/10/28 なにも変わってないなら

                        // Example: the stored slot is 2 and the card now sits over slot 3, so f_
                        // becomes 2, slot 3 is stored, and BATLLEUNITLINE_IN is sent here and
                        // again by the switch below; staying over slot 3 on the next frame gives
                        // f_ 1 and an UPDATE.
                        if (num_ != GetSummonLeftNum())
                        {
                            f_ = 2;                         //2016/10/28 手札の上ずっと動いてたら
                            SetSummonLeftNum(num_);
                            uiControl.SwitchUI(UIControl.UI_STATE.BATLLEUNITLINE_IN, ConnectControl.STATUS.MAX);
                        }
                        break;
                    default:
                        f_ = 0;                             //2016/10/28 範囲外は出てこない
                        break;
                }

                // f_ 0 hides the line with BATLLEUNITLINE_OUT, 1 refreshes it in place, 2 shows it
                // for the new slot.
                switch (f_)
                {
                    case 0:
                        uiControl.SwitchUI(UIControl.UI_STATE.BATLLEUNITLINE_OUT, ConnectControl.STATUS.MAX);
                        break;
                    case 1:
                        uiControl.SwitchUI(UIControl.UI_STATE.BATLLEUNITLINE_UPDATE, ConnectControl.STATUS.MAX);
                        break;
                    case 2:
                        uiControl.SwitchUI(UIControl.UI_STATE.BATLLEUNITLINE_IN, ConnectControl.STATUS.MAX);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// コルーチンの管理クラス
    /// 作成日　：　2016/10/19
    /// </summary>
    private IEnumerator UpdateCor()
    {
        // Runs every frame for as long as the card's GameObject stays active, since it only ever
        // yields null and never breaks. Each pass feeds the shaders, moves a picked-up card,
        // checks the mulligan flag and records the position, in that order.
        while (true)
        {
            //コストもどきシェーダー動かすよ！
            if (uiTex[(int)TEXPARTS.BASE].drawCall != null && uiTex[(int)TEXPARTS.BASE].drawCall.dynamicMaterial != null)
            {
                // The base texture's shader gets the fixed value -0.1 for _Flip each frame; both
                // the draw call and its dynamic material are checked first because either can be
                // null.
                uiTex[(int)TEXPARTS.BASE].drawCall.dynamicMaterial.SetFloat("_Flip", -0.1f);
            }

            //枠シェーダー動かすよ！
            if (uiTex[(int)TEXPARTS.BACKFRAME].drawCall != null)
            {
                // Both frame layers get the same value from centerUI.GetFrameRate(true), so their
                // shaders read a value held by centerUI rather than one kept per card.
                uiTex[(int)TEXPARTS.BACKFRAME].drawCall.dynamicMaterial.SetFloat("_Flip", centerUI.GetFrameRate(true));
            }
            if (uiTex[(int)TEXPARTS.OH_BACKFRAME].drawCall != null)
            {
                uiTex[(int)TEXPARTS.OH_BACKFRAME].drawCall.dynamicMaterial.SetFloat("_Flip", centerUI.GetFrameRate(true));
            }

            //ドラッグ、プッシュ時のコリジョン確認
            if (this.GetIsMove() && CollControl.self != null)
            {
                string debugLog_ = "UpdateCor::";
                Vector3 nowEndPos_ = CollControl.self.GetCollBaseObj().transform.position;
                Vector3 nowEndPos_Local = CollControl.self.GetCollBaseObj().transform.localPosition;
                
                CollControl.COLLTYPE baseType_ = CollControl.self.GetCollBaseType();
                this.transform.position = nowEndPos_;
                // Only unit cards have extra work while moving, the field-slot preview; spell,
                // trap and virus cards just follow the pointer.
                switch (baseType_)
                {
                    case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER:
                        //２０１６／１２／０６　左の数を調べるよ
                        CheckSummonLeftNum();
                        
                        break;
                    case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER:
                        break;

                    case CollControl.COLLTYPE.BASE_HAND_TRAP_PLAYER:
                        break;

                    case CollControl.COLLTYPE.BASE_HAND_VIRUS_PLAYER:
                        break;
                    default:
                        break;
                }

            }
            
            // Tutorial games and DEBUG_SOLO skip this check and leave the mulligan mark to the
            // tutorial flow.
            if (ConnectControl.self != null)
            {
                switch (ConnectControl.self.GetGameType(false))
                {
                    case TCGCommon.GAMETYPE.TUTORIAL_01:
                    case TCGCommon.GAMETYPE.TUTORIAL_02:
                    case TCGCommon.GAMETYPE.TUTORIAL_03:
                    case TCGCommon.GAMETYPE.TUTORIAL_04:
                    case TCGCommon.GAMETYPE.TUTORIAL_05:
                    case TCGCommon.GAMETYPE.DEBUG_SOLO:
                        break;
                    default:
                        // Once the phase is no longer MULLIGUN, any card still marked starts
                        // Mulligun_End. That coroutine clears the flag before its first yield, so
                        // this fires once per card instead of every frame.
                        if (GetMulligunF() && this.uiControl.GetNowPhase() != TCGCommon.PHASE.MULLIGUN)
                        {
                            SwitchUI(UIControl.UI_STATE.MULLIGUN_END);
                        }
                        break;
                }
            }

            // i is always 0, so vec3pos is refreshed with the card's world position on every pass.
            int i = 0;

            if(i == 0)
            {
                vec3pos = this.transform.position;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Only MULLIGUN_START and MULLIGUN_END are handled; any other state does nothing. Neither fade
    /// is assigned to cor, so GetCorEnd does not wait for it.
    /// </summary>
    public void SwitchUI(UIControl.UI_STATE ui_)
    {
        switch(ui_)
        {
            case UIControl.UI_STATE.MULLIGUN_START:
                StartCoroutine(Mulligun_Start());
                break;
            case UIControl.UI_STATE.MULLIGUN_END:
                StartCoroutine(Mulligun_End());
                break;
        }
    }

    /// <summary>
    /// マリガンスタートアニメ
    /// 作成日　：　2016/10/03
    /// </summary>
    private IEnumerator Mulligun_Start()
    {
        //アニメーションっぽいことに使う変数
        float startTime_ = Time.realtimeSinceStartup;
        // Fades the mulligan sprite in over 0.2 seconds measured with Time.realtimeSinceStartup,
        // which keeps counting when Time.timeScale is 0.
        float limitTime_ = 0.2f;
        float rate_ = 0f;

        // The flag and the sprite's GameObject are switched on before the first frame, so a
        // Mulligun_End started at any point afterwards sees the card as marked and can take over.
        this.SetMulligunF(true);
        uiSpr[(int)SPRPARTS.MULLIGUN].gameObject.SetActive(true);
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            // Linear progress clamped at 1: at 0.05 seconds rate_ is 0.25, and from 0.2 seconds on
            // it stays 1.
            rate_ = Mathf.Min(nowTime_ / limitTime_, 1.0f);

            // Max never lowers the alpha, so a fade-in started while the sprite is still partly
            // visible continues from there: with alpha 0.6 and rate_ 0.5 the sprite stays at 0.6.
            uiSpr[(int)SPRPARTS.MULLIGUN].alpha = Mathf.Max(uiSpr[(int)SPRPARTS.MULLIGUN].alpha, rate_);
            if (rate_ >= 1.0f)
            {
                break;
            }
            // A Mulligun_End started during the fade has cleared the flag; stopping here hands the
            // sprite to that fade-out.
            if (!this.GetMulligunF())
            {
                break;
            }
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// マリガンエンドアニメ
    /// 作成日　：　2016/10/03
    /// </summary>
    private IEnumerator Mulligun_End()
    {
        //アニメーションっぽいことに使う変数
        float startTime_ = Time.realtimeSinceStartup;
        // Fades the mulligan sprite out over 0.2 seconds of real time and deactivates it at the
        // end.
        float limitTime_ = 0.2f;
        float rate_ = 0f;

        // Clearing the flag before the first yield is what stops a running Mulligun_Start and
        // keeps UpdateCor from starting this again on the next frame.
        this.SetMulligunF(false);
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(nowTime_ / limitTime_, 1.0f);

            // Min never raises the alpha: with alpha 0.3 at rate_ 0.5 the sprite stays at 0.3, and
            // it reaches 0 when rate_ reaches 1.
            uiSpr[(int)SPRPARTS.MULLIGUN].alpha = Mathf.Min(uiSpr[(int)SPRPARTS.MULLIGUN].alpha, 1.0f - rate_);
            
            //イージングが終わったら
            if (rate_ >= 1.0f)
            {
                // The sprite is deactivated only when the fade completes; if a new Mulligun_Start
                // interrupts, the object stays active for it.
                uiSpr[(int)SPRPARTS.MULLIGUN].gameObject.SetActive(false);
                break;
            }
            // A Mulligun_Start begun during the fade has set the flag again, so this fade yields
            // to it.
            if (this.GetMulligunF())
            {
                break;
            }
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// CORのスイッチ処理
    /// 作成日　：　2016/09/17
    /// </summary>
    public void SwitchCor(UIControl.HANDCARD_STATE state_)
    {
        // Unity cannot start a coroutine on an inactive GameObject, so a hidden card is activated
        // before any animation is started.
        if(!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
        // States whose coroutine is assigned to cor are the ones callers can wait on with
        // GetCorEnd. SUMMON, SPELL, TRAP, the STATUS states, CONNECT_WAIT, the ENEMY_HAND states
        // and SELECT_CARD start without assigning cor, so GetCorEnd does not wait for them.
        switch (state_)
        {
            case UIControl.HANDCARD_STATE.DRAW_FIRST:
                cor = StartCoroutine(Draw_First());
                break;
            case UIControl.HANDCARD_STATE.DRAW:
                cor = StartCoroutine(Draw());
                break;
            case UIControl.HANDCARD_STATE.DRAW_OS:
                cor = StartCoroutine(Draw_OS());
                break;
            case UIControl.HANDCARD_STATE.DRAW_DUST:
                cor = StartCoroutine(Draw_Dust());
                break;
            case UIControl.HANDCARD_STATE.BACK_HAND:
                cor = StartCoroutine(BackHand());
                break;
            case UIControl.HANDCARD_STATE.BACK_DUST:
                cor = StartCoroutine(BackDust());
                break;

            case UIControl.HANDCARD_STATE.UI_MOVE:
                cor = StartCoroutine(UiMove());
                break;
            case UIControl.HANDCARD_STATE.UI_SELECT:
                cor = StartCoroutine(UiSelect());
                break;
            case UIControl.HANDCARD_STATE.UI_SELECT_OTHER_LOCAL:
                cor = StartCoroutine(UiSelect_Other_Local());
                break;
            case UIControl.HANDCARD_STATE.UI_MOVE_LOCAL:
                cor = StartCoroutine(UiMoveLocal());
                break;
            case UIControl.HANDCARD_STATE.UI_CHOICE:
                cor = StartCoroutine(UiChoice());
                break;
            case UIControl.HANDCARD_STATE.SUMMON:
                StartCoroutine(SUMMON());
                break;
            case UIControl.HANDCARD_STATE.SPELL:
                StartCoroutine(SPELL());
                break;
            case UIControl.HANDCARD_STATE.TRAP:
                StartCoroutine(TRAP());
                break;
            case UIControl.HANDCARD_STATE.STATUS_BOUNUS:
                StartCoroutine(STATUS_BOUNUS());
                break;
            case UIControl.HANDCARD_STATE.STATUS_CHANGE:
                StartCoroutine(STATUS_CHANGE());
                break;
            case UIControl.HANDCARD_STATE.STATUS_CHANGE_PAYMENT_METHOD_OF_COST:
                StartCoroutine(STATUS_CHANGE_PAYMENT_METHOD_OF_COST());
                break;
            case UIControl.HANDCARD_STATE.STATUS_UPDATA:
                StartCoroutine(STATUS_UPDATE());
                break;
            case UIControl.HANDCARD_STATE.DUST_HAND_CONNECT_OK:
                cor = StartCoroutine(Dust_Hand_Connect_Ok());
                break;
            case UIControl.HANDCARD_STATE.DUST_HAND_CONNECT_NOT:
                cor = StartCoroutine(Dust_Hand_Connect_Not());
                break;
            case UIControl.HANDCARD_STATE.TUTORIAL_03:
                cor = StartCoroutine(Tutorial_03());
                break;
            case UIControl.HANDCARD_STATE.CONNECT_WAIT:
                // A second CONNECT_WAIT while a Connectwait loop has been started is ignored,
                // because connectF is still set.
                if (!GetConnectF())
                {
                    StartCoroutine(Connectwait());
                }
                break;
            case UIControl.HANDCARD_STATE.ERROR_CMD:
                // Runs synchronously: puts the card back under the player's USE_NOW hand parent,
                // turns the collider on and marks the card usable again, reversing what SUMMON,
                // SPELL and TRAP change when they start.
                this.transform.SetParent(centerUI.SetHandParent(ConnectControl.STATUS.PLAYER, BattleData.BATTLECARDDATA.USESTATE.USE_NOW));
                this.GetComponent<BoxCollider>().enabled = true;
                SetUse(true);
                SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
                break;
            case UIControl.HANDCARD_STATE.ENEMY_HAND_IN:
                StartCoroutine(Enemy_Hand_In());
                break;
            case UIControl.HANDCARD_STATE.ENEMY_HAND_OUT:
                StartCoroutine(Enemy_Hand_Out());
                break;
            case UIControl.HANDCARD_STATE.SELECT_CARD:
                StartCoroutine(SelectCard());
                break;
            case UIControl.HANDCARD_STATE.HAND_BACK_DECK:
                cor = StartCoroutine(HandBackDeck());
                break;
        }
        // The frame is re-evaluated after every request, including states that have no case above.
        SetFrameTex();
    }

    /// <summary>
    /// コルーチンが終わったかを確認する
    /// 作成日　：　2016/10/04
    /// </summary>
    public bool GetCorEnd()
    {
        // True when no awaited animation is pending. It is also true before any animation has run,
        // right after CardOff, and while a coroutine that was not assigned to cor is still
        // running.
        if(this.cor == null)
        {
            return true;
        }
        return false;
    }

    private IEnumerator Connectwait()
    {
        this.SetConnectF(true);
        // The CENTER layer's x scale multiplies the depth offset, so the bob keeps the same size
        // relative to the UI at any layer scale.
        float uisScaleX_ = uiControl.GetLayer2D(UIControl.LAYER.CENTER).localScale.x;
        while (true)
        {
            // The shared frame-rate value is multiplied by 360 to give an angle: a value of 0.25
            // gives 90 degrees and sin 1, so z becomes 10 times the layer scale, while 0.5 gives z
            // 0.
            float deg_ = 360f * centerUI.GetFrameRate(false);
            float sin_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);

            Vector3 pos_ = this.transform.position;
            // Only z changes; x and y keep whatever the card had, and z is not reset when the loop
            // ends.
            this.transform.position = new Vector3(pos_.x, pos_.y, 10f * sin_ * uisScaleX_);
            // The loop ends once GetUseState returns the enum's zero value or USE_NOT; the
            // retiring coroutines and CardOff call SetUse with USE_NOT.
            if(this.GetUseState() == 0 || this.GetUseState() == BattleData.BATTLECARDDATA.USESTATE.USE_NOT)
            {
                break;
            }
            yield return null;
        }
        yield break;
    }
    /// <summary>
    /// カードの動き
    /// </summary>
    private IEnumerator UiMove()
    {
        // Returns the card to its hand slot. Like most animations here it tweens over 0.3 seconds
        // of real time, with PnlCenterUI supplying two-element arrays where index 0 is the start
        // and index 1 the end pose for this state, owner and hand index; this one sets position in
        // world space.
        float limitTime_ = 0.3f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0.0f;
        Vector3[] pos_ = centerUI.GetHandCardPos(UIControl.HANDCARD_STATE.UI_MOVE, GetUserID(), this.GetLeftNum());
        Vector3[] rot_ = centerUI.GetHandCardRot(UIControl.HANDCARD_STATE.UI_MOVE, GetUserID(), this.GetLeftNum());
        Vector3[] scale_ = centerUI.GetHandCardScale(UIControl.HANDCARD_STATE.UI_MOVE, GetUserID(), this.GetLeftNum());
        
        // The hand index is passed as depth, so a card with a higher index gets a higher panel
        // depth; see SetDepth for the numbers.
        SetDepth(GetLeftNum());
        while(true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            // EffectControl's Quadratic_OUT easing maps elapsed time to 0..1 over limitTime_; the
            // Min clamp makes rate_ end at exactly 1 so the loop exits with the final pose
            // applied.
            rate_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT, 0.0f, 1.0f, nowTime_, limitTime_));
            this.transform.position = Vector3.Lerp(pos_[0], pos_[1], rate_);
            // Rotations are blended as quaternions built from the Euler angles in the arrays.
            this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(rot_[0]), Quaternion.Euler(rot_[1]), rate_);
            this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_);
            if(rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }
        // Clearing cor marks the animation finished for GetCorEnd.
        cor = null;
        yield break;
    }

    /// <summary>
    /// サモン確認用の移動後UIで活用
    /// </summary>
    /// <returns></returns>
    private IEnumerator UiSelect()
    {
        // Moves the card to its selected pose with the collider off, so it cannot be touched
        // mid-move, then starts the CONNECT_WAIT bob.
        float limitTime_ = 0.3f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0.0f;

        this.GetComponent<BoxCollider>().enabled = false;
        Vector3[] pos_ = centerUI.GetHandCardPos(UIControl.HANDCARD_STATE.UI_SELECT, GetUserID(), this.GetLeftNum());
        Vector3[] rot_ = centerUI.GetHandCardRot(UIControl.HANDCARD_STATE.UI_SELECT, GetUserID(), this.GetLeftNum());
        Vector3[] scale_ = centerUI.GetHandCardScale(UIControl.HANDCARD_STATE.UI_SELECT, GetUserID(), this.GetLeftNum());
        SetDepth(GetLeftNum());
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT, 0.0f, 1.0f, nowTime_, limitTime_));
            this.transform.position = Vector3.Lerp(pos_[0], pos_[1], rate_);
            this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(rot_[0]), Quaternion.Euler(rot_[1]), rate_);
            this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_);
            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }
        // The collider comes back on before CONNECT_WAIT, which starts Connectwait only while
        // connectF is clear.
        this.GetComponent<BoxCollider>().enabled = true;
        //2017/01/28 攻撃網光っているときのやつ
        this.SwitchCor(UIControl.HANDCARD_STATE.CONNECT_WAIT);

        cor = null;
        yield break;
    }


    /// <summary>
    /// サモン確認用の移動後UI他人側
    /// </summary>
    /// <returns></returns>
    private IEnumerator UiSelect_Other_Local()
    {
        // Same tween as UiSelect but in local space, without the bob afterwards.
        float limitTime_ = 0.3f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0.0f;

        this.GetComponent<BoxCollider>().enabled = false;
        // Here the depth is set before the pose arrays are read, unlike most other animations.
        this.SetDepth(GetLeftNum());
        Vector3[] pos_ = centerUI.GetHandCardPos(UIControl.HANDCARD_STATE.UI_SELECT_OTHER_LOCAL, GetUserID(), this.GetLeftNum());
        Vector3[] rot_ = centerUI.GetHandCardRot(UIControl.HANDCARD_STATE.UI_SELECT_OTHER_LOCAL, GetUserID(), this.GetLeftNum());
        Vector3[] scale_ = centerUI.GetHandCardScale(UIControl.HANDCARD_STATE.UI_SELECT_OTHER_LOCAL, GetUserID(), this.GetLeftNum());
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT, 0.0f, 1.0f, nowTime_, limitTime_));
            this.transform.localPosition = Vector3.Lerp(pos_[0], pos_[1], rate_);
            this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(rot_[0]), Quaternion.Euler(rot_[1]), rate_);
            this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_);
            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }
        this.GetComponent<BoxCollider>().enabled = true ;
        cor = null;
        yield break;
    }

    /// <summary>
    /// カウンターで変換した際の移動処理
    /// ローカル変更も含む
    /// 作成日　：　2016/11/01
    /// </summary>
    private IEnumerator UiMoveLocal()
    {
        // Returns the card to its hand slot in local space; the release handlers use it whenever a
        // play is refused. connectF is cleared first so a later CONNECT_WAIT can start a new bob.
        this.SetConnectF(false);

        float limitTime_ = 0.3f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0.0f;
        Vector3[] pos_ = centerUI.GetHandCardPos(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL, GetUserID(), this.GetLeftNum());
        Vector3[] rot_ = centerUI.GetHandCardRot(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL, GetUserID(), this.GetLeftNum());
        Vector3[] scale_ = centerUI.GetHandCardScale(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL, GetUserID(), this.GetLeftNum());
        SetDepth(GetLeftNum());
        // SetCollType resets the collider type and the 90 by 200 widget size before the move and
        // again after it.
        SetCollType();
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT, 0.0f, 1.0f, nowTime_, limitTime_));
            this.transform.localPosition = Vector3.Lerp(pos_[0], pos_[1], rate_);
            this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(rot_[0]), Quaternion.Euler(rot_[1]), rate_);
            this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_);
            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }

        //ここのタイミングの方が多そう＼(^o^)／
        this.SetCollType();
        cor = null;
        yield break;
    }


    /// <summary>
    /// 選択ゾーン
    /// 
    /// 作成日　：　2016/11/2
    /// </summary>
    /// <returns></returns>
    private IEnumerator UiChoice()
    {
        // Moves the card to the choice pose in world space with the collider off for the duration
        // of the tween.
        float limitTime_ = 0.3f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0.0f;

        this.GetComponent<BoxCollider>().enabled = false;
        Vector3[] pos_ = centerUI.GetHandCardPos(UIControl.HANDCARD_STATE.UI_CHOICE, GetUserID(), this.GetLeftNum());
        Vector3[] rot_ = centerUI.GetHandCardRot(UIControl.HANDCARD_STATE.UI_CHOICE, GetUserID(), this.GetLeftNum());
        Vector3[] scale_ = centerUI.GetHandCardScale(UIControl.HANDCARD_STATE.UI_CHOICE, GetUserID(), this.GetLeftNum());
        SetDepth(GetLeftNum());
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT, 0.0f, 1.0f, nowTime_, limitTime_));
            this.transform.position = Vector3.Lerp(pos_[0], pos_[1], rate_);
            this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(rot_[0]), Quaternion.Euler(rot_[1]), rate_);
            this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_);
            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }
        this.GetComponent<BoxCollider>().enabled = true;
        cor = null;
        yield break;
    }

    /// <summary>
    /// カードドロー初回
    /// 作成日　：　2016/09/17
    /// </summary>
    private IEnumerator Draw_First()
    {
        // First-draw animation: world-space tween with the card-turn sound and the collider off
        // until it lands.
        float limitTime_ = 0.3f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0.0f;
        this.GetComponent<BoxCollider>().enabled = false;
        ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_TURN);
        Vector3[] pos_ = centerUI.GetHandCardPos(UIControl.HANDCARD_STATE.DRAW_FIRST, GetUserID(), this.GetLeftNum());
        Vector3[] rot_ = centerUI.GetHandCardRot(UIControl.HANDCARD_STATE.DRAW_FIRST, GetUserID(), this.GetLeftNum());
        Vector3[] scale_ = centerUI.GetHandCardScale(UIControl.HANDCARD_STATE.DRAW_FIRST, GetUserID(), this.GetLeftNum());
        SetDepth(GetLeftNum());
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT, 0.0f, 1.0f, nowTime_, limitTime_));

            this.transform.position = Vector3.Lerp(pos_[0], pos_[1], rate_);
            this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(rot_[0]), Quaternion.Euler(rot_[1]), rate_);
            this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_);
            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }
        this.GetComponent<BoxCollider>().enabled = true;
        // The widget grows to 200 by 200 after this draw, unlike the 90 by 200 size SetCollType
        // sets; SelectCard does the same.
        GetComponent<UIWidget>().width = 200;
        GetComponent<UIWidget>().height = 200;
        cor = null;
        yield break;
    }

    /// <summary>
    /// カードドロー
    /// ここで手札になるよ！！
    /// </summary>
    private IEnumerator Draw()
    {
        // Regular draw. The card flies under the commanding user's CONNECT_WAIT hand parent, then
        // moves to the USE_NOW parent and becomes touchable.
        float limitTime_ = 0.3f;    //2016/10/03 各パーツ速度に変更
        float startTime_ = Time.realtimeSinceStartup;
        float rate_Out_ = 0.0f;
        float rate_In_ = 0.0f;

        // ConnectControl's current commanding user decides whose hand parent is used, so the same
        // coroutine serves both sides.
        ConnectControl.STATUS status_ = ConnectControl.self.GetCommondUser();     //2016/11/08 自分か相手かを判断するよ

        this.GetComponent<BoxCollider>().enabled = false;
        this.transform.SetParent(centerUI.SetHandParent(status_, BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT));

        // Position and rotation also take the same-card index and count; 0L is passed where
        // BackHand passes the card's Cdid.
        Vector3[] pos_ = centerUI.GetHandCardPos(UIControl.HANDCARD_STATE.DRAW, GetUserID(), this.GetLeftNum(), 0L, GetSameNum(), GetSameLength());   //4回目のドローカードが左下から動いてるのは変なのか？
        Vector3[] scale_ = centerUI.GetHandCardScale(UIControl.HANDCARD_STATE.DRAW, GetUserID(), this.GetLeftNum());
        Vector3[] rot_ = centerUI.GetHandCardRot(UIControl.HANDCARD_STATE.DRAW, GetUserID(), this.GetLeftNum(), GetSameNum(), GetSameLength());

        SetDepth(GetLeftNum());
        ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_TURN);
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            //2016/12/05 ドローアニメーションの先が側が50%になっている事象を確認して修正、おそらく重複して同一手札のparenetがあるかもしれないそのせいだし、再抽選カードだったし
            if (this.transform.parent != centerUI.SetHandParent(status_, BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT))
            {
                this.transform.SetParent(centerUI.SetHandParent(status_, BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT));
                TCGCommon.BattleDebugLog("Draw::this.transform.SetParent::CHANGE");
            }
            // Two curves over the same 0.3 seconds: Quadratic_OUT drives the motion, and the loop
            // ends only when the Quartic_IN curve reaches 1.
            rate_Out_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT, 0.0f, 1.0f, nowTime_, limitTime_));
            rate_In_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN, 0.0f, 1.0f, nowTime_, limitTime_));

            this.transform.position = Vector3.Lerp(pos_[0], pos_[1], rate_Out_);
            this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_Out_);
            this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(rot_[0]), Quaternion.Euler(rot_[1]), rate_Out_);
            if (rate_In_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }

        // The player's card waits another 0.2 seconds before it becomes touchable; any other
        // commanding user's card goes on at once.
        if (status_ == ConnectControl.STATUS.PLAYER)
        {
            yield return new WaitForSeconds(0.2f);
        }

        this.transform.SetParent(centerUI.SetHandParent(status_, BattleData.BATTLECARDDATA.USESTATE.USE_NOW));        //2016/12/04 勝てるようになったので復活
        this.GetComponent<BoxCollider>().enabled = true;
        cor = null;
        yield break;
    }

    /// <summary>
    /// カードドロー穴
    /// オーバーキル、ヘッドアタック用
    /// </summary>
    private IEnumerator Draw_OS()
    {
        // The current command payload is cast to DrawData, so a payload of another type throws
        // here.
        BattleData.DrawData data_ = (BattleData.DrawData)ConnectControl.self.GetCommondList();                      //2016/11/15　対象IDのリストのはず
        //2016/11/17 引いているものの所有者がコマンド依存している
        ConnectControl.STATUS status_ = ConnectControl.self.GetCommondUser();     //2016/11/08 自分か相手かを判断するよ

        // A shorter 0.2-second local-space tween, followed by a 0.5-second hold before the card
        // joins the USE_NOW hand.
        float limitTime_ = 0.2f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0.0f;

        this.GetComponent<BoxCollider>().enabled = false;
        SetDepth(GetLeftNum());
        ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_TURN);

        // Reparented before the pose arrays are read; the tween below sets localPosition, so the
        // positions are applied relative to this parent.
        this.transform.SetParent(centerUI.SetHandParent(status_, BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT));
        Vector3[] pos_ = centerUI.GetHandCardPos(UIControl.HANDCARD_STATE.DRAW_OS, GetUserID(), this.GetLeftNum());
        Vector3[] scale_ = centerUI.GetHandCardScale(UIControl.HANDCARD_STATE.DRAW_OS, GetUserID(), this.GetLeftNum());
        Vector3[] rot_ = centerUI.GetHandCardRot(UIControl.HANDCARD_STATE.DRAW_OS, GetUserID(), this.GetLeftNum());
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT, 0.0f, 1.0f, nowTime_, limitTime_));
            this.transform.localPosition = Vector3.Lerp(pos_[0], pos_[1], rate_);
            this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_);
            this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(rot_[0]), Quaternion.Euler(rot_[1]), rate_);
            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }
        // The card stays untouchable during this hold and only moves to the USE_NOW parent
        // afterwards.
        yield return new WaitForSeconds(0.5f);
        this.transform.SetParent(centerUI.SetHandParent(status_, BattleData.BATTLECARDDATA.USESTATE.USE_NOW));    //2016/12/04 勝てるようになったので復活
        this.GetComponent<BoxCollider>().enabled = true;
        cor = null;
        yield break;
    }

    /// <summary>
    /// カードドローをダスト送り
    /// オーバーキル、ヘッドアタック用
    /// </summary>
    /// <returns></returns>
    private IEnumerator Draw_Dust()
    {
        // Shows a drawn card and then discards it: the card tweens into view, holds for 0.5
        // seconds, is marked unusable, plays effect STATUS_007 on itself and is hidden.
        float limitTime_ = 0.3f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0.0f;

        this.GetComponent<BoxCollider>().enabled = false;
        // SetDepth(9) treats the card as hand index 9: an own card outside BASE_CHOICE and not in
        // CONNECT_WAIT gets depth 11 + 9 = 20, another user's card 2 + 9 = 11.
        SetDepth(9);
        Vector3[] pos_ = centerUI.GetHandCardPos(UIControl.HANDCARD_STATE.DRAW_DUST, GetUserID(), this.GetLeftNum());
        Vector3[] scale_ = centerUI.GetHandCardScale(UIControl.HANDCARD_STATE.DRAW_DUST, GetUserID(), this.GetLeftNum());
        Vector3[] rot_ = centerUI.GetHandCardRot(UIControl.HANDCARD_STATE.DRAW_DUST, GetUserID(), this.GetLeftNum());
        ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_TURN);
        // SELECT_NOW is set after the depth, so SetDepth above used the earlier state.
        this.SetUse(BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW);
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT, 0.0f, 1.0f, nowTime_, limitTime_));
            this.transform.position = Vector3.Lerp(pos_[0], pos_[1], rate_);
            this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_);
            this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(rot_[0]), Quaternion.Euler(rot_[1]), rate_);
            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        this.SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOT);
        this.SetUse(false);
        // The EffectBase that StartEffect returns is not kept; the effect uses this card's own
        // GameObject for both source and target.
        EffectData eData_ = new EffectData(TCGCommon.EFFECT_ID.STATUS_007, EffectControl.EFFECTTARGET.PLAYER_UNIT, this.gameObject, this.gameObject, null, 0);
        EffectBase base_ = EffectControl.self.StartEffect(eData_, true);
        
        // The collider is turned back on before hiding, so the card starts with it enabled the
        // next time it is activated.
        this.GetComponent<BoxCollider>().enabled = true;
        this.gameObject.SetActive(false);
        cor = null;
        yield break;
    }


    /// <summary>
    /// 対象ＩＤを持つカードに戻る
    /// </summary>
    private IEnumerator BackHand()
    {
        // Returns the card to the slot PnlCenterUI finds for its Cdid. Position snaps to pos_[0]
        // every frame while rotation and scale tween, then the card holds for 0.5 seconds before
        // it can be touched again; unlike BackDust it stays visible.
        float limitTime_ = 0.3f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0.0f;

        this.GetComponent<BoxCollider>().enabled = false;
        Vector3[] pos_ = centerUI.GetHandCardPos(UIControl.HANDCARD_STATE.BACK_HAND, GetUserID(), this.GetLeftNum(), this.GetCdid(), 0, 0);       
        Vector3[] rot_ = centerUI.GetHandCardRot(UIControl.HANDCARD_STATE.BACK_HAND, GetUserID(), this.GetLeftNum());
        Vector3[] scale_ = centerUI.GetHandCardScale(UIControl.HANDCARD_STATE.BACK_HAND, GetUserID(), this.GetLeftNum());
        SetDepth(GetLeftNum());

        ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_TURN);
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT, 0.0f, 1.0f, nowTime_, limitTime_));
            this.transform.position = pos_[0];
            this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(rot_[0]), Quaternion.Euler(rot_[1]), rate_);
            this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_);
            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        this.GetComponent<BoxCollider>().enabled = true;
        cor = null;
        yield break;
    }



    /// <summary>
    /// ダスト送り戻し
    /// </summary>
    private IEnumerator BackDust()
    {
        // Same snap-then-tween as BackHand, after which the card is retired like Draw_Dust:
        // USE_NOT, effect STATUS_007, then hidden.
        float limitTime_ = 0.3f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0.0f;

        this.GetComponent<BoxCollider>().enabled = false;
        // Fixed index 9 instead of the hand index; see Draw_Dust for the resulting depth.
        SetDepth(9);
        Vector3[] pos_ = centerUI.GetHandCardPos(UIControl.HANDCARD_STATE.BACK_DUST, GetUserID(), this.GetLeftNum(), this.GetCdid(), 0, 0);
        Vector3[] rot_ = centerUI.GetHandCardRot(UIControl.HANDCARD_STATE.BACK_DUST, GetUserID(), this.GetLeftNum());
        Vector3[] scale_ = centerUI.GetHandCardScale(UIControl.HANDCARD_STATE.BACK_DUST, GetUserID(), this.GetLeftNum());
        ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_TURN);
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT, 0.0f, 1.0f, nowTime_, limitTime_));
            // Position is applied outright each frame rather than blended, so only rotation and
            // scale animate.
            this.transform.position = pos_[0];
            this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(rot_[0]), Quaternion.Euler(rot_[1]), rate_);
            this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_);
            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        this.SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOT);    //UPDATECARDで戻ってしまうので追加して対応
        this.SetUse(false);
        EffectData eData_ = new EffectData(TCGCommon.EFFECT_ID.STATUS_007, EffectControl.EFFECTTARGET.PLAYER_UNIT, this.gameObject, this.gameObject, null, 0);
        EffectBase base_ = EffectControl.self.StartEffect(eData_, true);
        this.GetComponent<BoxCollider>().enabled = true;
        this.gameObject.SetActive(false);
        cor = null;
        yield break;
    }

    /// <summary>
    /// 召喚送り
    /// </summary>
    /// <returns></returns>
    private IEnumerator SUMMON()
    {
        // Play animation for a unit. The collider goes off and the card is marked CONNECT_WAIT and
        // unusable before it moves, so GetIsDrop(CONNECT_NOW) already holds and MAIN_FRAME_PLAYER
        // stops highlighting it.
        this.GetComponent<BoxCollider>().enabled = false;
        this.SetUse(BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT);
        this.SetUse(false);
        // Only an own card is moved under the player's CONNECT_WAIT parent; another user's card
        // keeps its parent.
        if(GetIsDrop(PnlCenterUI.CHECK_SELECT.USERCARD))
        {
            transform.SetParent(centerUI.SetHandParent(ConnectControl.STATUS.PLAYER, BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT));
        }
        float limitTime_ = 0.2f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0.0f;

        Vector3[] pos_ = centerUI.GetHandCardPos(UIControl.HANDCARD_STATE.SUMMON, GetUserID(), this.GetLeftNum(), this.GetCdid(), 0, 0);
        Vector3[] scale_ = centerUI.GetHandCardScale(UIControl.HANDCARD_STATE.SUMMON, GetUserID(), this.GetLeftNum());
        Vector3[] rot_ = centerUI.GetHandCardRot(UIControl.HANDCARD_STATE.SUMMON, GetUserID(), this.GetLeftNum());
        // For own cards outside BASE_CHOICE, SetDepth takes its CONNECT_WAIT branch once the use
        // state reads CONNECT_WAIT: depth is 10 minus the player's USE_CARD_NUM, never below 3, so
        // 2 gives 8 and 9 gives 3.
        SetDepth(GetLeftNum());
        ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_TURN);
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT, 0.0f, 1.0f, nowTime_, limitTime_));
            this.transform.localPosition = Vector3.Lerp(pos_[0], pos_[1], rate_);
            this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_);
            this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(rot_[0]), Quaternion.Euler(rot_[1]), rate_);
            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }
        // The bob starts only if connectF is clear and runs until the card reaches USE_NOT.
        this.SwitchCor(UIControl.HANDCARD_STATE.CONNECT_WAIT);
        
        // cor is cleared at the end even though SwitchCor does not assign this coroutine to it.
        cor = null;
        yield break;
    }

    /// <summary>
    /// 魔法送り
    /// </summary>
    /// <returns></returns>
    private IEnumerator SPELL()
    {
        // Same sequence as SUMMON with the SPELL poses: mark CONNECT_WAIT, move an own card under
        // the player's parent, tween for 0.2 seconds and start the bob.
        this.GetComponent<BoxCollider>().enabled = false;
        this.SetUse(BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT);
        this.SetUse(false);
        if (GetIsDrop(PnlCenterUI.CHECK_SELECT.USERCARD))
        {
            transform.SetParent(centerUI.SetHandParent(ConnectControl.STATUS.PLAYER, BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT));
        }

        float limitTime_ = 0.2f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0.0f;

        Vector3[] pos_ = centerUI.GetHandCardPos(UIControl.HANDCARD_STATE.SPELL, GetUserID(), this.GetLeftNum(), this.GetCdid(), 0, 0);
        Vector3[] scale_ = centerUI.GetHandCardScale(UIControl.HANDCARD_STATE.SPELL, GetUserID(), this.GetLeftNum());
        Vector3[] rot_ = centerUI.GetHandCardRot(UIControl.HANDCARD_STATE.SPELL, GetUserID(), this.GetLeftNum());
        SetDepth(GetLeftNum());
        ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_TURN);
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT, 0.0f, 1.0f, nowTime_, limitTime_));
            this.transform.localPosition = Vector3.Lerp(pos_[0], pos_[1], rate_);
            this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_);
            this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(rot_[0]), Quaternion.Euler(rot_[1]), rate_);
            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }

        this.SwitchCor(UIControl.HANDCARD_STATE.CONNECT_WAIT);
        
        cor = null;
        yield break;
    }

    /// <summary>
    /// トラップ送り
    /// </summary>
    /// <returns></returns>
    private IEnumerator TRAP()
    {
        // Same sequence as SUMMON with the TRAP poses.
        this.GetComponent<BoxCollider>().enabled = false;
        this.SetUse(BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT);
        this.SetUse(false);
        if (GetIsDrop(PnlCenterUI.CHECK_SELECT.USERCARD))
        {
            transform.SetParent(centerUI.SetHandParent(ConnectControl.STATUS.PLAYER, BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT));
        }

        float limitTime_ = 0.2f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0.0f;

        Vector3[] pos_ = centerUI.GetHandCardPos(UIControl.HANDCARD_STATE.TRAP, GetUserID(), this.GetLeftNum(), this.GetCdid(), 0, 0);
        Vector3[] scale_ = centerUI.GetHandCardScale(UIControl.HANDCARD_STATE.TRAP, GetUserID(), this.GetLeftNum());
        Vector3[] rot_ = centerUI.GetHandCardRot(UIControl.HANDCARD_STATE.TRAP, GetUserID(), this.GetLeftNum());
        SetDepth(GetLeftNum());
        ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_TURN);
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT, 0.0f, 1.0f, nowTime_, limitTime_));
            this.transform.localPosition = Vector3.Lerp(pos_[0], pos_[1], rate_);
            this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_);
            this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(rot_[0]), Quaternion.Euler(rot_[1]), rate_);
            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }

        this.SwitchCor(UIControl.HANDCARD_STATE.CONNECT_WAIT);
        cor = null;
        yield break;
    }

    /// <summary>
    /// ステータス変更
    /// 加算
    /// </summary>
    private IEnumerator STATUS_BOUNUS()
    {
        // Applies a bonus change from the current command. The commanding user is cast to int only
        // to decide, below, whether the effect is played.
        int state_ = (int)ConnectControl.self.GetCommondUser();     //2016/11/08 自分か相手かを判断するよ
        // The payload must be a StatusBonusData; any other type makes the cast throw.
        BattleData.StatusBonusData data_ = (BattleData.StatusBonusData)ConnectControl.self.GetCommondList();           //2016/11/15 同上

        //比較用
        bool powerChange_ = data_.GetChangePow();
        bool hpChange_ = data_.GetChangeHp();
        bool costChange_ = data_.GetChangeCost();
        int[] pow_ = data_.GetPower();
        int[] hp_ = data_.GetHp();
        int[] cost_ = data_.GetCost();
        int powerBonus_ = 0;
        int hpBonus_ = 0;
        int costBounus_ = 0;
        //数値が変化した場合は
        if (powerChange_)
        {
            // Each difference is the new bonus minus the old one, read before the update. Example:
            // power bonus 1 becomes pow_[0] 3, so powerBonus_ is 2.
            powerBonus_ = pow_[0] - basecardData.GetBonus(BattleData.STATUS_UPDATE.POWER);    //2016/12/04 その差がしたい

            basecardData.UpdatePower(BattleData.STATUS_UPDATE.BONUS, pow_);
        }
        if (hpChange_)
        {
            hpBonus_ = hp_[0] - basecardData.GetBonus(BattleData.STATUS_UPDATE.HP);
            basecardData.UpdateHp(BattleData.STATUS_UPDATE.BONUS, 0, hp_);
        }
        if (costChange_)
        {
            costBounus_ = cost_[0] - basecardData.GetBonus(BattleData.STATUS_UPDATE.COST);
            basecardData.UpdateCost(BattleData.STATUS_UPDATE.BONUS, cost_);
        }

        if (state_ == 0)
        {
            // A positive hp or power difference picks STATUS_009, anything else STATUS_010; a
            // cost-only change leaves both differences at 0 and so gives STATUS_010. The effect
            // plays only when the commanding user cast to int is 0.
            TCGCommon.EFFECT_ID id_ = (hpBonus_ > 0 || powerBonus_ > 0 ? TCGCommon.EFFECT_ID.STATUS_009 : TCGCommon.EFFECT_ID.STATUS_010);
            EffectData eData_ = new EffectData(id_, EffectControl.EFFECTTARGET.PLAYER_UNIT, this.gameObject, this.gameObject, null, 0);
            EffectBase eBase_ = EffectControl.self.StartEffect(eData_, true);
        }

        // After the data changes, the card hands off to STATUS_UPDATA through SwitchCor; nothing
        // here yields, so all of this happens in the frame the coroutine starts.
        SwitchCor(UIControl.HANDCARD_STATE.STATUS_UPDATA);
        yield break;
    }

    /// <summary>
    /// ステータス変更
    /// 変更
    /// </summary>
    private IEnumerator STATUS_CHANGE()
    {
        // Replaces stats with the values from the current StatusChangeData, using CHANGE updates
        // instead of BONUS.
        int state_ = (int)ConnectControl.self.GetCommondUser();     //2016/12/08 自分か相手かを判断するよ
        BattleData.StatusChangeData data_ = (BattleData.StatusChangeData)ConnectControl.self.GetCommondList();         //2016/12/08 対象のデータだがなぜキャストできるのか判らん(なんか直った)

        BattleData.StatusChangeData.Change cData_ = data_.GetChangeData();                              //2016/12/08 コードもとってくる
        TCGCommon.EFFECT_ID id_ = TCGCommon.EFFECT_ID.STATUS_002;

        bool hpChange_ = data_.GetChangeHp();
        bool powerChange_ = data_.GetChangePow();
        bool costChange_ = data_.GetChangeCost();
        // GetHp, GetPow and GetCst each need at least one element: index 0 of all three is read
        // below whether or not that stat is flagged as changed.
        int[] hp_ = data_.GetHp();
        int[] pow_ = data_.GetPow();
        int[] cost_ = data_.GetCst();
        //2016/12/08 引いたほうが早いって
        int hpBonus_ = hp_[0] - basecardData.GetBonus(BattleData.STATUS_UPDATE.HP);
        // The differences are taken before any update. Example: hp bonus 2 and hp_[0] 1 give
        // hpBonus_ -1; with powBonus_ 0 as well, STATUS_010 is chosen.
        int powBonus_ = pow_[0] - basecardData.GetBonus(BattleData.STATUS_UPDATE.POWER);
        int costBonus_ = cost_[0] - basecardData.GetBonus(BattleData.STATUS_UPDATE.COST);
        
        if (hpChange_)
        {
            basecardData.UpdateHp(BattleData.STATUS_UPDATE.CHANGE, 0, hp_);
        }
        if (powerChange_)
        {
            basecardData.UpdatePower(BattleData.STATUS_UPDATE.CHANGE, pow_);
        }
        if (costChange_)
        {
            basecardData.UpdateCost(BattleData.STATUS_UPDATE.CHANGE, cost_);
        }

        // Same effect rule as STATUS_BOUNUS, played only when the commanding user cast to int is
        // 0.
        if (state_ == 0)
        {
            id_ = (hpBonus_ > 0 || powBonus_ > 0 ? TCGCommon.EFFECT_ID.STATUS_009 : TCGCommon.EFFECT_ID.STATUS_010);
            EffectData eData_ = new EffectData(id_, EffectControl.EFFECTTARGET.PLAYER_UNIT, this.gameObject, this.gameObject, null, 0);
            EffectBase eBase_ = EffectControl.self.StartEffect(eData_, true);
        }
        SwitchCor(UIControl.HANDCARD_STATE.STATUS_UPDATA);
        yield break;
    }

    /// <summary>
    /// ステータス変更
    /// 支払い方法の変更
    /// </summary>
    private IEnumerator STATUS_CHANGE_PAYMENT_METHOD_OF_COST()
    {
        // Changes how the card's cost is paid, along with the byUserId and byCdid values from the
        // payload. Nothing yields, and the STATUS_002 effect is used whenever the commanding user
        // cast to int is 0.
        int state_ = (int)ConnectControl.self.GetCommondUser();     //2016/12/08 自分か相手かを判断するよ
        BattleData.StatusChangePaymentMethodOfCostData data_ = (BattleData.StatusChangePaymentMethodOfCostData)ConnectControl.self.GetCommondList();

        BattleData.StatusChangePaymentMethodOfCostData.ChangePaymentMethodOfCost cData_ = data_.GetChangePaymentMethodOfCostData();
        TCGCommon.EFFECT_ID id_ = TCGCommon.EFFECT_ID.STATUS_002;

        bool paymentMethodOfCostChange_ = data_.GetChangePaymentMethodOfCost();
        ConnectControl.PAYMENT_METHOD_OF_COST paymentMethodOfCost = data_.GetPaymentMethodOfCost();
        long byUserId = data_.GetPaymentMethodOfCostByUserId();
        long byCdid = data_.GetPaymentMethodOfCostByCdid();

        // The card data is updated only when the payload flags the payment method as changed; the
        // effect plays either way.
        if (paymentMethodOfCostChange_)
        {
            basecardData.UpdatePaymentMethodOfCost(BattleData.STATUS_UPDATE.PAYMENT_METHOD_OF_COST, paymentMethodOfCost, byUserId, byCdid);
        }

        if (state_ == 0)
        {
            EffectData eData_ = new EffectData(id_, EffectControl.EFFECTTARGET.PLAYER_UNIT, this.gameObject, this.gameObject, null, 0);
            EffectBase eBase_ = EffectControl.self.StartEffect(eData_, true);
        }
        SwitchCor(UIControl.HANDCARD_STATE.STATUS_UPDATA);
        yield break;
    }

    /// <summary>
    /// キャラの登場のカード指定が可能だぜ
    /// </summary>
    private IEnumerator Dust_Hand_Connect_Ok()
    {
        // Retires a card whose request went through: it plays an appear effect, fades the panel
        // out, moves under the player's USE_NOT parent and hides.
        this.SetConnectF(false);
        // Setting USE_NOT lets a running Connectwait loop exit at its next check, which watches
        // for that state.
        this.SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOT);
        this.SetUse(false);

        BattleData.CommondData cData_ = (BattleData.CommondData)ConnectControl.self.GetCommondList();
        EffectData eData_ = default(EffectData);
        EffectBase eBase_ = null;
        // SUMMON_UNIT and BOOST_UNIT pick the unit appear effect, USE_SPELL and SET_TRAP the spell
        // appear effect; any other command leaves eData_ at its default, and that value is still
        // passed to StartEffect.
        switch(cData_.GetCommond())
        {
            case ConnectControl.COMMOND.SUMMON_UNIT:
            case ConnectControl.COMMOND.BOOST_UNIT:
                eData_ = new EffectData(TCGCommon.EFFECT_ID.APPEAR_UNIT_EFFECT_001, EffectControl.EFFECTTARGET.PLAYER_UNIT, this.gameObject, this.gameObject, null, 0);
                break;
            case ConnectControl.COMMOND.USE_SPELL:
                eData_ = new EffectData(TCGCommon.EFFECT_ID.APPEAR_SPELL_EFFECT_001, EffectControl.EFFECTTARGET.PLAYER_UNIT, this.gameObject, this.gameObject, null, 0);
                break;
            case ConnectControl.COMMOND.SET_TRAP:
                eData_ = new EffectData(TCGCommon.EFFECT_ID.APPEAR_SPELL_EFFECT_001, EffectControl.EFFECTTARGET.PLAYER_UNIT, this.gameObject, this.gameObject, null, 0);
                break;
        }
        eBase_ = EffectControl.self.StartEffect(eData_, true);

        
                
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            float rate_ = Mathf.Min(nowTime_ / limitTime_, 1);

            // Min keeps the fade from ever brightening the panel and Max keeps it from going below
            // 0: after 0.1 of 0.2 seconds alpha is 0.5 unless it was already lower.
            pnl.alpha = Mathf.Min(pnl.alpha, (1.0f - rate_));
            pnl.alpha = Mathf.Max(pnl.alpha, 0f);

            //透明度が無くなったら削除
            if (rate_ >= 1)
            {
                break;
            }
            yield return null;
        }

        // The card always goes under the PLAYER side's USE_NOT parent, whoever owns it.
        this.gameObject.transform.SetParent(centerUI.SetHandParent(ConnectControl.STATUS.PLAYER, BattleData.BATTLECARDDATA.USESTATE.USE_NOT));
        this.GetComponent<BoxCollider>().enabled = true;
        this.gameObject.SetActive(false);
        cor = null;
        yield break;
    }

    /// <summary>
    /// キャラの登場のカード指定が不可能だぜ
    /// </summary>
    private IEnumerator Dust_Hand_Connect_Not()
    {
        // Retires a card whose request did not go through: a 0.1-second linear fade with no effect
        // and no reparenting, then the card is hidden.
        this.SetConnectF(false);
        this.SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOT);
        this.SetUse(false);
        float limitTime_ = 0.1f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0.0f;
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);
            // Alpha is written straight from the progress: 1 at the start and 0.5 after 0.05
            // seconds.
            pnl.alpha = (1.0f - rate_);
            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }

        this.GetComponent<BoxCollider>().enabled = true;
        this.gameObject.SetActive(false);
        cor = null;
        yield break;
    }


    /// <summary>
    /// Tutorial step for this card. It first asks UIControl for a dialog tied to the card's Cdid
    /// with keyword MAX, then one per keyword on the card; whenever GetTutorial_03 answers
    /// something other than TUTORIAL3_STATE.MAX, the dialog is opened and the coroutine waits until
    /// the tutorial UI flag is false before the next check.
    /// </summary>
    private IEnumerator Tutorial_03()
    {
        //まずはキーワードが発動前にあるかどうかを確認する
        TCGCommon.TUTORIAL3_STATE t_State_ = this.uiControl.GetTutorial_03(TCGCommon.CARDKEYWORD.MAX, this.GetCdid(), 2);

        // Keywords are read once up front, before any dialog can run.
        long[] nowKeyWord_ = GetKeyWords();
        bool isCheckF_ = !(t_State_ == TCGCommon.TUTORIAL3_STATE.MAX);
        if (isCheckF_)
        {
            // Only cards whose user ID equals ConnectControl's MiD open the dialog; for other
            // cards the wait below still runs.
            if (this.GetUserID() == ConnectControl.self.GetMiD())
            {
                BattleBaseCard baseCard_ = base.GetComponent<BattleBaseCard>();
                this.uiControl.SwitchUI(UIControl.UI_STATE.TUTORIAL_DIALOG_IN, ConnectControl.STATUS.MAX, baseCard_, Vector3.one, (int)t_State_);
            }
            // The flag is read before the first yield, so if the tutorial UI is not open the loop
            // ends in the same frame.
            while (true)
            {
                //チュートリアルＵＩが終わるまで待たせる
                bool isF_ = this.uiControl.GetUI_F(UIControl.UI_F.TUTORIAL_UI, ConnectControl.STATUS.MAX);
                if (isF_ != true)
                {
                    isCheckF_ = false;
                    break;
                }
                yield return null;
            }
        }
        // Keywords are checked in their stored order, so several dialogs play one after another.
        for (int i = 0; i < nowKeyWord_.Length; i++)
        {
            TCGCommon.CARDKEYWORD key_ = (TCGCommon.CARDKEYWORD)nowKeyWord_[i];
            // For keywords the id argument is 0 rather than the Cdid.
            t_State_ = this.uiControl.GetTutorial_03(key_, 0, 2);
            isCheckF_ = !(t_State_ == TCGCommon.TUTORIAL3_STATE.MAX);
            if (isCheckF_)
            {
                if (this.GetUserID() == ConnectControl.self.GetMiD())
                {
                    BattleBaseCard baseCard_ = base.GetComponent<BattleBaseCard>();
                    this.uiControl.SwitchUI(UIControl.UI_STATE.TUTORIAL_DIALOG_IN, ConnectControl.STATUS.MAX, baseCard_, Vector3.one, (int)t_State_);
                }
                while (true)
                {
                    //チュートリアルＵＩが終わるまで待たせる
                    bool isF_ = this.uiControl.GetUI_F(UIControl.UI_F.TUTORIAL_UI, ConnectControl.STATUS.MAX);
                    if (isF_ != true)
                    {
                        isCheckF_ = false;
                        break;
                    }
                    yield return null;
                }
            }
        }
        cor = null;
        yield break;
    }

    /// <summary>
    /// 相手の手札表示だよ
    /// 作成日　：　2016　1022
    /// </summary>
    /// <returns></returns>
    private IEnumerator Enemy_Hand_In()
    {
        // Shows the other side's hand: a 0.2-second local-position tween only, with the collider
        // off while it moves.
        float limitTime_ = 0.2f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0.0f;

        this.GetComponent<BoxCollider>().enabled = false;
        // Only the position array is requested; rotation and scale keep their current values.
        Vector3[] pos_ = centerUI.GetHandCardPos(UIControl.HANDCARD_STATE.ENEMY_HAND_IN, this.GetUserID(), this.GetLeftNum());

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT, 0.0f, 1.0f, nowTime_, limitTime_));

            this.transform.localPosition = Vector3.Lerp(pos_[0], pos_[1], rate_);
            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }

        // The collider is re-enabled at the end; cor is never set or cleared here.
        this.GetComponent<BoxCollider>().enabled = true;
        yield break;
    }

    /// <summary>
    /// 相手の手札表示外すよ
    /// 作成日　：　2016　1022
    /// </summary>
    /// <returns></returns>
    private IEnumerator Enemy_Hand_Out()
    {
        // Reverse of Enemy_Hand_In using the ENEMY_HAND_OUT positions, with the same collider
        // handling.
        float limitTime_ = 0.2f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0.0f;

        this.GetComponent<BoxCollider>().enabled = false;
        Vector3[] pos_ = centerUI.GetHandCardPos(UIControl.HANDCARD_STATE.ENEMY_HAND_OUT, this.GetUserID(), this.GetLeftNum());

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT, 0.0f, 1.0f, nowTime_, limitTime_));

            this.transform.localPosition = Vector3.Lerp(pos_[0], pos_[1], rate_);
            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }

        this.GetComponent<BoxCollider>().enabled = true;
        yield break;
    }


    /// <summary>
    /// カード選択
    /// 作成日　:　2016/11/14
    /// </summary>
    /// <returns></returns>
    private IEnumerator SelectCard()
    {
        // Moves the card to the card-selection pose in world space with the card-turn sound, then
        // enlarges the widget like Draw_First.
        float limitTime_ = 0.3f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0.0f;

        this.GetComponent<BoxCollider>().enabled = false;
        ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_TURN);

        Vector3[] pos_ = centerUI.GetHandCardPos(UIControl.HANDCARD_STATE.SELECT_CARD, GetUserID(), this.GetLeftNum());
        Vector3[] rot_ = centerUI.GetHandCardRot(UIControl.HANDCARD_STATE.SELECT_CARD, GetUserID(), this.GetLeftNum());
        Vector3[] scale_ = centerUI.GetHandCardScale(UIControl.HANDCARD_STATE.SELECT_CARD, GetUserID(), this.GetLeftNum());
        SetDepth(GetLeftNum());
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT, 0.0f, 1.0f, nowTime_, limitTime_));

            this.transform.position = Vector3.Lerp(pos_[0], pos_[1], rate_);
            this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(rot_[0]), Quaternion.Euler(rot_[1]), rate_);
            this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_);
            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }
        this.GetComponent<BoxCollider>().enabled = true;
        GetComponent<UIWidget>().width = 200;
        GetComponent<UIWidget>().height = 200;
        cor = null;
        yield break;
    }


    /// <summary>
    /// 対象ＩＤを持つデッキに戻る
    /// </summary>
    private IEnumerator HandBackDeck()
    {
        // Sends the card back to the deck: the position comes from the HAND_BACK_DECK table with
        // the card's Cdid, while rotation and scale reuse the BACK_HAND tables. The card snaps to
        // pos_[0], tweens rotation and scale, holds 0.5 seconds and is retired like BackDust.
        float limitTime_ = 0.3f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0.0f;

        this.GetComponent<BoxCollider>().enabled = false;

        SetDepth(9);

        Vector3[] pos_ = centerUI.GetHandCardPos(UIControl.HANDCARD_STATE.HAND_BACK_DECK, GetUserID(), this.GetLeftNum(), this.GetCdid(), 0, 0);
        // Rotation and scale come from the BACK_HAND tables, so the turn matches BackHand while
        // the position differs.
        Vector3[] rot_ = centerUI.GetHandCardRot(UIControl.HANDCARD_STATE.BACK_HAND, GetUserID(), this.GetLeftNum());
        Vector3[] scale_ = centerUI.GetHandCardScale(UIControl.HANDCARD_STATE.BACK_HAND, GetUserID(), this.GetLeftNum());

        ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_TURN);

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT, 0.0f, 1.0f, nowTime_, limitTime_));

            this.transform.position = pos_[0];
            this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(rot_[0]), Quaternion.Euler(rot_[1]), rate_);
            this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_);
            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);

        this.SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOT);    //UPDATECARDで戻ってしまうので追加して対応
        this.SetUse(false);
        EffectData eData_ = new EffectData(TCGCommon.EFFECT_ID.STATUS_007, EffectControl.EFFECTTARGET.PLAYER_UNIT, this.gameObject, this.gameObject, null, 0);
        EffectBase base_ = EffectControl.self.StartEffect(eData_, true);
        this.GetComponent<BoxCollider>().enabled = true;
        this.gameObject.SetActive(false);
        cor = null;
        yield break;
    }

    /// <summary>
    /// バトル終了後はCor止める
    /// 作成日　：　2016/10/19
    /// </summary>
    public void CardOff()
    {
        // Takes the card out of the battle flow: clears connectF, marks it USE_NOT and unusable,
        // and clears cor. Running coroutines are not stopped; a Connectwait loop exits at its next
        // check because of USE_NOT, and GetCorEnd reports true at once.
        this.SetConnectF(false);
        this.SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOT);
        this.SetUse(false);
        cor = null;
    }

    /// <summary>
    /// プレス処理の変更
    /// </summary>
    /// <param name="isDown"></param>
    private void OnPress(bool isDown)
    {
        // NGUI sends OnPress with true on press and false on release. Pressing sets isPush and
        // lets the BASE handler open the hand; releasing clears every gesture flag and lets the
        // release handler act on CollControl's current base type. Both end by refreshing the
        // CENTER frame.
        if (isDown)
        {
           
            TCGCommon.BattleDebugLog("OnPress::PRESS::" + basecardData.GetNow(BattleData.STATUS_UPDATE.COST).ToString());
            SetIsPush(true);
            // Tutorial games use their own handlers; DEBUG_SOLO is not in this list, unlike in
            // UpdateCor, so it uses the normal ones.
            switch (ConnectControl.self.GetGameType())
            {
                case TCGCommon.GAMETYPE.TUTORIAL_01:
                case TCGCommon.GAMETYPE.TUTORIAL_02:
                case TCGCommon.GAMETYPE.TUTORIAL_03:
                case TCGCommon.GAMETYPE.TUTORIAL_04:
                case TCGCommon.GAMETYPE.TUTORIAL_05:
                    OnPressEvent_Tutorial();
                    break;
                default:
                    OnPressEvent();
                    break;
            }
            this.uiControl.UpdateFrame(UIControl.UI.CENTER);
        }
        else
        {
            TCGCommon.BattleDebugLog("OnPress::RELEASE::" + basecardData.GetNow(BattleData.STATUS_UPDATE.COST).ToString());
            // All gesture flags are cleared before the handler runs, so UpdateCor stops moving the
            // card from this frame on.
            SetIsPush(false);
            SetIsDrag_Y(false);
            SetIsDrag_X(false);
            SetIsMove(false);
            SetIsEnter(false);
            switch (ConnectControl.self.GetGameType())
            {
                case TCGCommon.GAMETYPE.TUTORIAL_01:
                case TCGCommon.GAMETYPE.TUTORIAL_02:
                case TCGCommon.GAMETYPE.TUTORIAL_03:
                case TCGCommon.GAMETYPE.TUTORIAL_04:
                case TCGCommon.GAMETYPE.TUTORIAL_05:
                    OnReleaseEvent_Tutorial();
                    break;
                default:
                    OnReleaseEvent();
                    break;
            }
            this.uiControl.UpdateFrame(UIControl.UI.CENTER);
        }
    }

    /// <summary>
    /// ドラッグ処理の変更
    /// </summary>
    /// <param name="delta"></param>
    private void OnDrag(Vector2 delta)
    {
        // Each NGUI drag event passes that event's movement, not a running total, so the 3-unit
        // thresholds apply per event: a delta of (2, 2) sets nothing and (4, -1) sets only
        // isDrag_X. Both flags stay set until release.
        if (GetIsPush())
        {
            if (delta.y > 3f && !GetIsDrag_Y())
            {
                SetIsDrag_Y(true);
            }
            if (delta.x > 3f || delta.x < -3f)
            {
                if (!GetIsDrag_X())
                {
                    SetIsDrag_X(true);
                }
            }
        }
    }

    /// <summary>
    /// Pressしたかの判定
    /// 作成日　：　2016/10/03
    /// </summary>
    private void OnPressEvent()
    {
        // Only the BASE collision type reacts to a press; pressing in any other mode does nothing
        // here.
        CollControl.COLLTYPE nowType_ = CollControl.self.GetCollBaseType();

        switch (nowType_)
        {
            case CollControl.COLLTYPE.BASE:
                OnPress_BASE();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Opens the hand UI when an own card is pressed while centerUI.GetMulligun(PLAYER_OUT) holds
    /// and the hand UI is not already open.
    /// </summary>
    private void OnPress_BASE()
    {
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.USERCARD))
        {
            return;
        }

        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.HAND))
        {
            return;
        }

        if (!uiControl.GetUI_F(UIControl.UI_F.HAND, ConnectControl.STATUS.MAX))
        {
            //偽じゃないとできず
            uiControl.SwitchUI(UIControl.UI_STATE.HANDCARD_IN, ConnectControl.STATUS.MAX);
        }
    }

    /// <summary>
    /// TUTORIALでのOnPress
    /// </summary>
    private void OnPressEvent_Tutorial()
    {
        // Tutorial version of OnPressEvent; again only the BASE type reacts.
        CollControl.COLLTYPE nowType_ = CollControl.self.GetCollBaseType();

        switch (nowType_)
        {
            case CollControl.COLLTYPE.BASE:
                OnPress_BASE_Tutorial();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Tutorial press: no GetMulligun(PLAYER_OUT) check, and in TUTORIAL_01 the hand opens only
    /// once GetTutorialF reports true for TUTORIAl_01_PLAYER_05_MULIIGIN.
    /// </summary>
    private void OnPress_BASE_Tutorial()
    {
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.USERCARD))
        {
            return;
        }
        switch (ConnectControl.self.GetGameType())
        {
            case TCGCommon.GAMETYPE.TUTORIAL_01:
                if (!ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_05_MULIIGIN, true))
                {
                    return;
                }
                break;
        }

        if (!uiControl.GetUI_F(UIControl.UI_F.HAND, ConnectControl.STATUS.MAX))
        {
            //偽じゃないとできず
            uiControl.SwitchUI(UIControl.UI_STATE.HANDCARD_IN, ConnectControl.STATUS.MAX);
        }
    }

    /// <summary>
    /// リリースした際の判定処理
    /// 更新日　：　2016/10/12
    /// </summary>
    private void OnReleaseEvent()
    {
        // errorCheck_ true means the release ends the gesture and everything is reset to the hand
        // default; false means a request was sent or a selection mode stays open, so the reset
        // below is skipped.
        bool errorCheck_ = true;
        CollControl.COLLTYPE base_ = CollControl.self.GetCollBaseType();
        switch (base_)
        {
            case CollControl.COLLTYPE.BASE:
                errorCheck_ = OnRelease_BASE();
                break;

            case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER:
                errorCheck_ = OnRelease_BASE_HAND_UNIT_PLAYER();
                break;

            case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER:
                errorCheck_ = OnRelease_BASE_HAND_SPELL_PLAYER();
                break;
            case CollControl.COLLTYPE.BASE_HAND_TRAP_PLAYER:
                errorCheck_ = OnRelease_BASE_HAND_TRAP_PLAYER();
                break;
            case CollControl.COLLTYPE.BASE_HAND_VIRUS_PLAYER:
                errorCheck_ = OnRelease_BASE_HAND_VIRUS_PLAYER();
                break;
            case CollControl.COLLTYPE.BASE_CHOICE:
            case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER_SKILL:
            case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER_SELECT:
                // In these selection modes a release keeps the current selection, so there is no
                // reset.
                errorCheck_ = false;
                break;

            case CollControl.COLLTYPE.BASE_MULLIGUN:
                errorCheck_ = this.OnRelease_BASE_MULLIGUN();
                break;
            case CollControl.COLLTYPE.BASE_SELECT_CARD:
                errorCheck_ = this.OnRelease_BASE_SELECT_CARD();
                break;
            // Closes the selection UI and, since errorCheck_ is still true, also resets.
            case CollControl.COLLTYPE.BASE_FIELD_UNIT_ABILITY:
                this.uiControl.SwitchUI(UIControl.UI_STATE.SELECT_END, ConnectControl.STATUS.MAX);
                break;
            default:
                errorCheck_ = true;
                break;
        }
        // The card detail panel is taken down on every release, whatever the outcome.
        this.uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_SUBSTRACT, this.basecardData);
        //リリースした際にデフォルトに戻るよ
        if (errorCheck_)
        {
            // Reset to default: the card is usable again, the base type returns to BASE, all
            // frames are refreshed, the selection list is emptied, the unit line is hidden and the
            // stored field slot becomes -1.
            SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
            CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE);
            uiControl.UpdateFrame(UIControl.UI.MAX);
            uiControl.ResetSelectList();
            uiControl.SwitchUI(UIControl.UI_STATE.BATLLEUNITLINE_OUT, ConnectControl.STATUS.MAX);

            //左に何番目だよ
            this.SetSummonLeftNum(-1);
            TCGCommon.BattleDebugLog("BattleHandCard::OnReleaseEvent::NONE");
        }
    }

    /// <summary>
    /// コールバッグ：タイプがBASEの際の、リリース
    /// </summary>
    private bool OnRelease_BASE()
    {
        // A release in plain BASE mode always asks for the reset.
        bool isPushErrorCheck_ = true;
        return isPushErrorCheck_;
    }

    /// <summary>
    /// コールバック：プレイヤーのユニット手札
    /// </summary>
    private bool OnRelease_BASE_HAND_UNIT_PLAYER()
    {
        // Release of a picked-up unit. The guards run in this order: phase, time limit, memory,
        // error state; the first failure sends the card back with UI_MOVE_LOCAL and returns true,
        // and only the error guard shows a caution.
        bool isPushErrorCheck_ = false;
        CollBase coll = uiControl.GetSelectLast();
        CollControl.COLLTYPE type = CollControl.COLLTYPE.MAX;
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.PHASE))
        {
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        if (GetIsDrop(PnlCenterUI.CHECK_SELECT.LIMITTIME))
        {
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.MEMORY))
        {
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.ERROR_CHECK))
        {
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ERRORNOT_USE);
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        // Drop target: over the player's field it summons unless UNIT_OVER holds (7 or more), over
        // a player unit it boosts when BOOST passes and summons otherwise; any other target, or
        // none, sends the card back.
        if (coll != null)
        {
            type = coll.GetCollType();
            switch (type)
            {
                case CollControl.COLLTYPE.FILELD_PLAYER://2016/10/28 フィールドに出す
                    TCGCommon.BattleDebugLog("BattleHandCard::OnReleaseEvent::SUMMON");
                    if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.UNIT_OVER))
                    {
                        uiControl.SwitchSendCor(UIControl.SEND_STATE.SUMMON);
                    }
                    else
                    {
                        isPushErrorCheck_ = true;
                        SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
                    }
                    break;
                case CollControl.COLLTYPE.UNIT_PLAYER://2016/10/28 ユニットにブーストする
                    TCGCommon.BattleDebugLog("BattleHandCard::OnReleaseEvent::BOOST?SUMMON?");
                    // BOOST fails during the SELECT_SLIDE, SELECT_PUSH and SELECT_WAS states of
                    // OVER_HEAT_USE and otherwise needs the BOOST keyword on the card.
                    if (GetIsDrop(PnlCenterUI.CHECK_SELECT.BOOST))
                    {
                        TCGCommon.BattleDebugLog("BattleHandCard::OnReleaseEvent::BOOST");
                        uiControl.SwitchSendCor(UIControl.SEND_STATE.BOOST);
                    }
                    else
                    {
                        TCGCommon.BattleDebugLog("BattleHandCard::OnReleaseEvent::SUMMON");
                        uiControl.SwitchSendCor(UIControl.SEND_STATE.SUMMON);
                    }
                    break;
                default:
                    isPushErrorCheck_ = true;
                    SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
                    break;
            }
        }
        else
        {
            isPushErrorCheck_ = true;
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
        }
        return isPushErrorCheck_;
    }

    /// <summary>
    /// コールバック：プレイヤーのスペル手札
    /// </summary>
    private bool OnRelease_BASE_HAND_SPELL_PLAYER()
    {
        // Release of a picked-up spell, with the same guards as the unit handler apart from the
        // memory exemption below.
        bool isPushErrorCheck_ = false;
        CollBase coll = uiControl.GetSelectLast();
        CollControl.COLLTYPE type = CollControl.COLLTYPE.MAX;
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.PHASE))
        {
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        if (GetIsDrop(PnlCenterUI.CHECK_SELECT.LIMITTIME))
        {
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        // A spell skips the memory check while UIControl.CheckFieldUnit(this) holds; every other
        // case must pass MEMORY.
        if (basecardData.GetTypeID() == (int)TCGCommon.CARDTYPE.SPELL && (uiControl.CheckFieldUnit(this)))
        {
        }
        else if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.MEMORY))
        {
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.ERROR_CHECK))
        {
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ERRORNOT_USE);
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        if (coll != null)
        {
            type = coll.GetCollType();
            // Any selected collider other than the card itself is taken as the spell target and
            // sends SPELL; ending on the card itself sends it back.
            if (!gameObject.Equals(coll.gameObject))
            {
                TCGCommon.BattleDebugLog("BattleHandCard::OnReleaseEvent::SPELL");
                uiControl.SwitchSendCor(UIControl.SEND_STATE.SPELL);
            }
            else
            {
                isPushErrorCheck_ = true;
                SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            }
        }
        else
        {
            isPushErrorCheck_ = true;
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
        }
        return isPushErrorCheck_;
    }

    /// <summary>
    /// コールバック：プレイヤーのトラップ手札
    /// </summary>
    private bool OnRelease_BASE_HAND_TRAP_PLAYER()
    {
        // Release of a picked-up trap: same guards as the unit handler, and only the player's
        // field is a valid drop target.
        bool isPushErrorCheck_ = false;
        CollBase coll = uiControl.GetSelectLast();
        CollControl.COLLTYPE type = CollControl.COLLTYPE.MAX;
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.PHASE))
        {
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        if (GetIsDrop(PnlCenterUI.CHECK_SELECT.LIMITTIME))
        {
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.MEMORY))
        {
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.ERROR_CHECK))
        {
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ERRORNOT_USE);
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        if (coll != null)
        {
            type = coll.GetCollType();
            switch (type)
            {
                case CollControl.COLLTYPE.FILELD_PLAYER:
                    TCGCommon.BattleDebugLog("BattleHandCard::OnReleaseEvent::TRAP");
                    uiControl.SwitchSendCor(UIControl.SEND_STATE.TRAP);
                    break;
                default:
                    isPushErrorCheck_ = true;
                    SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
                    break;
            }
        }
        else
        {
            isPushErrorCheck_ = true;
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
        }
        return isPushErrorCheck_;
    }

    /// <summary>
    /// コールバック：プレイヤーのウィルス手札
    /// </summary>
    private bool OnRelease_BASE_HAND_VIRUS_PLAYER()
    {
        // Release of a picked-up virus card: same guards and field-only target as the trap
        // handler, sending VIRUS.
        bool isPushErrorCheck_ = false;
        CollBase coll = uiControl.GetSelectLast();
        CollControl.COLLTYPE type = CollControl.COLLTYPE.MAX;
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.PHASE))
        {
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        if (GetIsDrop(PnlCenterUI.CHECK_SELECT.LIMITTIME))
        {
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.MEMORY))
        {
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.ERROR_CHECK))
        {
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ERRORNOT_USE);
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        if (coll != null)
        {
            type = coll.GetCollType();
            switch (type)
            {
                case CollControl.COLLTYPE.FILELD_PLAYER:
                    TCGCommon.BattleDebugLog("BattleHandCard::OnReleaseEvent::VIRUS");
                    uiControl.SwitchSendCor(UIControl.SEND_STATE.VIRUS);
                    break;
                default:
                    isPushErrorCheck_ = true;
                    SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
                    break;
            }
        }
        else
        {
            isPushErrorCheck_ = true;
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
        }
        return isPushErrorCheck_;
    }

    /// <summary>
    /// コールバック：マリガン
    /// 作成日　：　2016/10/03
    /// </summary>
    private bool OnRelease_BASE_MULLIGUN()
    {
        // Release during mulligan selection. It always returns false, so OnReleaseEvent never
        // resets and the selection list keeps its marked cards.
        bool isPushErrorCheck_ = false;
        // Without a ConnectControl this is false and the toggle below runs.
        bool f_ = ConnectControl.self != null ? ConnectControl.self.GetErrorTypeF((int)BattleData.CommondData.ERROR.NONE) : false;



        // When GetErrorTypeF(ERROR.NONE) is true, the same answer that makes ERROR_CHECK fail, the
        // card is not toggled; the OK sound and the ERRORNOT_USE caution are shown instead.
        if (f_)
        {
            ConnectControl.self.StartSe(SoundConfig.SE_Type.OK);
            this.uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ERRORNOT_USE);
        }
        else
        {
            // Toggling needs GetMulligun(BUTTON_OUT) to be false and the card to be own. Marking
            // adds it to the selection, unmarking removes it, and both play the OK sound.
            if (!centerUI.GetMulligun(PnlMulligun.WINDOW.BUTTON_OUT) && this.GetIsDrop(PnlCenterUI.CHECK_SELECT.USERCARD))
            {
                if (!GetMulligunF())
                {
                    SwitchUI(UIControl.UI_STATE.MULLIGUN_START);
                    uiControl.SetSelectObj(base.GetComponent<CollBase>(), true);
                }
                else if (GetMulligunF())
                {
                    SwitchUI(UIControl.UI_STATE.MULLIGUN_END);
                    uiControl.SetRemoveObj(base.GetComponent<CollBase>(), false);
                }
                //ここおしたら音出す
                ConnectControl.self.StartSe(SoundConfig.SE_Type.OK);
            }

        }



        return isPushErrorCheck_;
    }

    /// <summary>
    /// 選択スタートのカード指定
    ///  作成日　：　2016/11/25
    /// </summary>
    private bool OnRelease_BASE_SELECT_CARD()
    {
        // Release while cards are being chosen. The guards return true without sending the card
        // back; only the error guard shows a caution.
        bool isPushErrorCheck_ = false;
        CollBase coll = uiControl.GetSelectLast();
        CollControl.COLLTYPE type = CollControl.COLLTYPE.MAX;
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.PHASE))
        {
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        if (GetIsDrop(PnlCenterUI.CHECK_SELECT.LIMITTIME))
        {
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.ERROR_CHECK))
        {
            uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ERRORNOT_USE);
            isPushErrorCheck_ = true;
            return isPushErrorCheck_;
        }
        if (coll != null)
        {
            type = coll.GetCollType();
            // Choosing a hand card adds this card to the selection, sends SELECT_CARD and returns
            // true, so OnReleaseEvent resets the card afterwards; any other type or no target
            // returns false and leaves the selection mode as it is.
            switch (type)
            {
                // The last selected is the card the pointer entered (OnEnter_BASE_SELECT_CARD): one of the player's own.
                case CollControl.COLLTYPE.HAND_PLAYER:
                    this.uiControl.SetSelectObj(base.GetComponent<CollBase>(), true);
                    //２０１６／１２／０８　こう！
                    this.uiControl.SwitchSendCor(UIControl.SEND_STATE.SELECT_CARD);
                    ConnectControl.self.StartSe(SoundConfig.SE_Type.OK);
                    isPushErrorCheck_ = true;
                    break;
                default:
                    break;
            }
        }
        else
        {
            //範囲外では処理しない
        }
        return isPushErrorCheck_;
    }

    /// <summary>
    /// TutorialでのOnRelease
    /// </summary>
    private void OnReleaseEvent_Tutorial()
    {
        // Tutorial release: only the BASE, unit, spell and mulligan modes have handlers, and every
        // other mode keeps errorCheck_ true and resets. Unlike OnReleaseEvent it does not take
        // down the card detail.
        bool errorCheck_ = true;
        CollControl.COLLTYPE nowType_ = CollControl.self.GetCollBaseType();

        switch (nowType_)
        {
            case CollControl.COLLTYPE.BASE:
                errorCheck_ = OnRelease_BASE();
                break;

            case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER:
                errorCheck_ = OnRelease_BASE_HAND_UNIT_PLAYER_Tutorial();
                break;

            case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER:
                errorCheck_ = OnRelease_BASE_HAND_SPELL_PLAYER_Tutorial();
                break;

            case CollControl.COLLTYPE.BASE_MULLIGUN:
                errorCheck_ = this.OnRelease_BASE_MULLIGUN_Tutorial();
                break;
            default:
                break;
        }
        //リリースした際にデフォルトに戻るよ
        if (errorCheck_)
        {
            // Same reset as in OnReleaseEvent.
            SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
            CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE);
            uiControl.UpdateFrame(UIControl.UI.MAX);
            uiControl.ResetSelectList();
            uiControl.SwitchUI(UIControl.UI_STATE.BATLLEUNITLINE_OUT, ConnectControl.STATUS.MAX);

            //左に何番目だよ
            this.SetSummonLeftNum(-1);
            TCGCommon.BattleDebugLog("BattleHandCard::OnReleaseEvent::NONE");
        }
    }
    /// <summary>
    /// コールバック：プレイヤーのユニット手札
    /// </summary>
    private bool OnRelease_BASE_HAND_UNIT_PLAYER_Tutorial()
    {
        // Tutorial unit release: none of the phase, time, memory or error guards, and a drop on
        // the player's field summons without the UNIT_OVER check.
        bool isPushErrorCheck_ = false;
        CollBase coll = uiControl.GetSelectLast();
        CollControl.COLLTYPE type = CollControl.COLLTYPE.MAX;
        if (coll != null)
        {
            type = coll.GetCollType();
            switch (type)
            {
                case CollControl.COLLTYPE.FILELD_PLAYER://2016/10/28 フィールドに出す
                    TCGCommon.BattleDebugLog("BattleHandCard::OnReleaseEvent::SUMMON");
                    uiControl.SwitchSendCor(UIControl.SEND_STATE.SUMMON);
                    break;
                case CollControl.COLLTYPE.UNIT_PLAYER://2016/10/28 ユニットにブーストする
                    TCGCommon.BattleDebugLog("BattleHandCard::OnReleaseEvent::BOOST?SUMMON?");
                    if (GetIsDrop(PnlCenterUI.CHECK_SELECT.BOOST))
                    {
                        TCGCommon.BattleDebugLog("BattleHandCard::OnReleaseEvent::BOOST");
                        uiControl.SwitchSendCor(UIControl.SEND_STATE.BOOST);
                    }
                    else
                    {
                        TCGCommon.BattleDebugLog("BattleHandCard::OnReleaseEvent::SUMMON");
                        uiControl.SwitchSendCor(UIControl.SEND_STATE.SUMMON);
                    }
                    break;
                default:
                    isPushErrorCheck_ = true;
                    SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
                    break;
            }
        }
        else
        {
            isPushErrorCheck_ = true;
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
        }
        return isPushErrorCheck_;
    }

    /// <summary>
    /// コールバック：プレイヤーのスペル手札
    /// </summary>
    private bool OnRelease_BASE_HAND_SPELL_PLAYER_Tutorial()
    {
        // Tutorial spell release: no guards; any target other than the card itself sends SPELL.
        bool isPushErrorCheck_ = false;
        CollBase coll = uiControl.GetSelectLast();
        CollControl.COLLTYPE type = CollControl.COLLTYPE.MAX;
        if (coll != null)
        {
            type = coll.GetCollType();
            if (!gameObject.Equals(coll.gameObject))
            {
                TCGCommon.BattleDebugLog("BattleHandCard::OnReleaseEvent::SPELL");
                uiControl.SwitchSendCor(UIControl.SEND_STATE.SPELL);
            }
            else
            {
                isPushErrorCheck_ = true;
                SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            }
        }
        else
        {
            isPushErrorCheck_ = true;
            SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
        }
        return isPushErrorCheck_;
    }

    /// <summary>
    /// コールバック：マリガン
    /// 作成日　：　2016/10/03
    /// </summary>
    private bool OnRelease_BASE_MULLIGUN_Tutorial()
    {
        // Tutorial mulligan: besides the window and ownership checks, TutorialSelectOK must accept
        // this card's Cdid. There is no error check and no sound, and it always returns false.
        bool isPushErrorCheck_ = false;
        if (!centerUI.GetMulligun(PnlMulligun.WINDOW.BUTTON_OUT) && this.GetIsDrop(PnlCenterUI.CHECK_SELECT.USERCARD) && ConnectControl.self.TutorialSelectOK(TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_03_MULLIGUN_SELECT, this.GetCdid(), true))
        {
            if (!GetMulligunF())
            {
                SwitchUI(UIControl.UI_STATE.MULLIGUN_START);
                uiControl.SetSelectObj(base.GetComponent<CollBase>(), true);
            }
            else if (GetMulligunF())
            {
                SwitchUI(UIControl.UI_STATE.MULLIGUN_END);
                uiControl.SetRemoveObj(base.GetComponent<CollBase>(), false);
            }
        }
        return isPushErrorCheck_;
    }

    /// <summary>
    /// 手札入ったかどうか
    /// 更新日　：　2016/10/03
    /// 作成日　：　2016/09/03
    /// </summary>
    /// <param name="col_"></param>
    private void OnTriggerEnter(Collider col_)
    {
        // Unity calls this when the card's trigger meets another collider. Contacts are ignored
        // while CHECKUI reports a blocking UI; otherwise BASE shows the card detail and
        // BASE_SELECT_CARD adds the card to the selection. The frame is refreshed in every case,
        // blocked or not.
        CollBase colBase_ = col_.gameObject.GetComponent<CollBase>();


        // The null test skips colliders that carry no CollBase.
        if (colBase_ != null && !GetIsDrop(PnlCenterUI.CHECK_SELECT.CHECKUI))
        {
            switch (colBase_.GetCollType())
            {
                case CollControl.COLLTYPE.BASE:
                    OnEnter_BASE();
                    break;

                case CollControl.COLLTYPE.BASE_SELECT_CARD:
                    this.OnEnter_BASE_SELECT_CARD();
                    break;
                default:
                    break;
            }
            int Check_ = ((int)colBase_.GetCollType());
            // This relies on enum order: every type from UNIT_PLAYER to FILELD_PLAYER counts as
            // entering a target. Any type added inside that range will also set isEnter.
            if (Check_ >= (int)CollControl.COLLTYPE.UNIT_PLAYER && Check_ <= (int)CollControl.COLLTYPE.FILELD_PLAYER)
            {
                SetIsEnter(true);
            }
        }
        SetFrameTex();
    }

    /// <summary>
    /// カードがタイプがBASEのばあい
    /// </summary>
    private void OnEnter_BASE()
    {
        // Shows the card detail when a card enters the BASE area. Virus cards skip the ownership
        // check, so another user's virus also shows its detail; nothing shows during the END
        // phase.
        if (basecardData.GetTypeID() == (int)TCGCommon.CARDTYPE.VIRUS)
        {

        }
        else
        {
            if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.USERCARD))
            {
                return;
            }
            
        }
        
        if (GetIsDrop(PnlCenterUI.CHECK_SELECT.END))
        {
            return;
        }
        uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_IN, this.basecardData);
    }

    /// <summary>
    /// カードが選択される際のカード指定
    /// 作成日　：　2016/11/25
    /// </summary>
    private void OnEnter_BASE_SELECT_CARD()
    {
        // Adds this card to UIControl's selection; OnRelease_BASE_SELECT_CARD later reads the last
        // selected entry.
        uiControl.SetSelectObj(base.GetComponent<CollBase>(), true);
    }

    private void OnTriggerExit(Collider col_)
    {
        // Mirror of OnTriggerEnter: leaving the BASE area is where a card is picked up, leaving
        // BASE_SELECT_CARD removes it from the selection, and the frame is refreshed in every
        // case.
        CollBase colBase_ = col_.gameObject.GetComponent<CollBase>();
        if (colBase_ != null && !GetIsDrop(PnlCenterUI.CHECK_SELECT.CHECKUI))
        {
            // Tutorial games route a BASE exit through OnExit_BASE_Tutorial; DEBUG_SOLO is not
            // among them.
            bool isTutorialF_ = false;
            switch (ConnectControl.self.GetGameType())
            {
                case TCGCommon.GAMETYPE.TUTORIAL_01:
                case TCGCommon.GAMETYPE.TUTORIAL_02:
                case TCGCommon.GAMETYPE.TUTORIAL_03:
                case TCGCommon.GAMETYPE.TUTORIAL_04:
                case TCGCommon.GAMETYPE.TUTORIAL_05:
                    isTutorialF_ = true;
                    break;
                default:
                    break;
            }
            switch (colBase_.GetCollType())
            {
                case CollControl.COLLTYPE.BASE:
                    if (isTutorialF_)
                    {
                        OnExit_BASE_Tutorial();
                    }
                    else
                    {
                        OnExit_BASE();
                    }
                    break;
                case CollControl.COLLTYPE.BASE_SELECT_CARD:
                    this.OnExit_BASE_SELECT_CARD();
                    break;
                default:
                    break;
            }
            // Leaving a collider in the UNIT_PLAYER to FILELD_PLAYER range clears isEnter, undoing
            // what OnTriggerEnter set.
            int Check_ = ((int)colBase_.GetCollType());
            if (Check_ >= (int)CollControl.COLLTYPE.UNIT_PLAYER && Check_ <= (int)CollControl.COLLTYPE.FILELD_PLAYER)
            {
                SetIsEnter(false);
            }
        }
        SetFrameTex();
    }

    /// <summary>
    /// 通常手札から出てきた際
    /// 作成日　：　2016/10/03
    /// </summary>
    private void OnExit_BASE()
    {
        // Decides whether dragging a card out of the hand area picks it up for play. Failures are
        // collected in errorChecker_, and a caution is shown only for the first failure that has
        // one, because each caution is guarded by !errorChecker_.
        bool errorChecker_ = false;
        TCGCommon.CARDTYPE type = (TCGCommon.CARDTYPE)basecardData.GetTypeID();
        // Without an upward drag the card cannot be picked up; a sideways swipe only sets isDrag_X
        // and ends in the PACHI path below.
        if (!GetIsDrag_Y())
        {
            errorChecker_ = true;
        }
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.USERCARD))
        {
            errorChecker_ = true;
        }
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.PHASE))
        {
            errorChecker_ = true;
        }
        if (GetIsDrop(PnlCenterUI.CHECK_SELECT.LIMITTIME))
        {
            errorChecker_ = true;
        }

        // Same memory exemption for spells as in the release handler; when memory fails and
        // nothing earlier has, the HAND_MEMORY caution is shown.
        if(type == TCGCommon.CARDTYPE.SPELL && (uiControl.CheckFieldUnit(this)))
        {
        }
        else if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.MEMORY))
        {
            if (!errorChecker_)
            {
                this.uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.HAND_MEMORY);
            }
            errorChecker_ = true;
        }
        // While the selection UI is open nothing can be picked up.
        if (GetIsDrop(PnlCenterUI.CHECK_SELECT.SELECT_ON))
        {
            errorChecker_ = true;
        }
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.ERROR_CHECK))
        {
            if (!errorChecker_)
            {
                this.uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ERRORNOT_USE);
            }
            errorChecker_ = true;
        }

        //2017/01/09 宣言制限チェック
        if (!errorChecker_)
        {
            // Declaration limits: when UIControl reports the card's type as not usable, the
            // matching NOT_USE_CARD caution is shown. Virus cards have no limit here.
            switch (type)
            {
                case TCGCommon.CARDTYPE.UNIT:
                    if (uiControl.GetNotUseCard((int)TCGCommon.CARDTYPE.UNIT))
                    {
                        this.uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.NOT_USE_CARD_UNIT);
                        errorChecker_ = true;
                    }
                    break;
                case TCGCommon.CARDTYPE.SPELL:
                    if (uiControl.GetNotUseCard((int)TCGCommon.CARDTYPE.SPELL))
                    {
                        this.uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.NOT_USE_CARD_SPELL);
                        errorChecker_ = true;
                    }
                    break;
                case TCGCommon.CARDTYPE.TRAP:
                    if (uiControl.GetNotUseCard((int)TCGCommon.CARDTYPE.TRAP))
                    {
                        this.uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.NOT_USE_CARD_TRAP);
                        errorChecker_ = true;
                    }
                    break;
            }
        }
        //2017/01/09 宣言制限チェック終了

        if (!errorChecker_)
        {
            // Pick-up: the card starts following the pointer, is marked SELECT_NOW and hides the
            // detail before the per-type checks run.
            SetIsMove(true);
            SetUse(BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW);
            uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_SUBSTRACT, basecardData);
            switch ((TCGCommon.CARDTYPE)basecardData.GetTypeID())
            {
                case TCGCommon.CARDTYPE.UNIT:
                    // A unit needs UNIT_DROP. On success it previews the field slot, passes itself
                    // as skill data, joins the selection and switches the base type, which later
                    // routes the release to OnRelease_BASE_HAND_UNIT_PLAYER.
                    if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.UNIT_DROP))
                    {
                        errorChecker_ = true;
                    }
                    if(!errorChecker_)
                    {
                        CheckSummonLeftNum();
                        this.uiControl.SetSkillData(gameObject);
                        this.uiControl.SetSelectObj(base.GetComponent<CollBase>(), true);
                        CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER);
                    }
                    break;
                case TCGCommon.CARDTYPE.SPELL:
                    // Spells need a valid target and may not be played while OH holds, that is
                    // while OVER_HEAT_USE is SELECT_SLIDE or SELECT_PUSH.
                    if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.SPELL_TARGET))
                    {
                        errorChecker_ = true;
                    }
                    if(GetIsDrop(PnlCenterUI.CHECK_SELECT.OH))
                    {
                        errorChecker_ = true;
                    }
                    if (!errorChecker_)
                    {
                        this.uiControl.SetSkillData(gameObject);
                        this.uiControl.SetSelectObj(base.GetComponent<CollBase>(), true);
                        CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER);
                    }
                    break;
                case TCGCommon.CARDTYPE.TRAP:
                    // Traps fail when TRAP_OVER reaches its limit of 2, with the HAND_TRAP caution
                    // if that is the first failure, and also while OH holds.
                    if (GetIsDrop(PnlCenterUI.CHECK_SELECT.TRAP_OVER))
                    {
                        if (!errorChecker_)
                        {
                            this.uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.HAND_TRAP);
                        }
                        errorChecker_ = true;
                    }
                    if (GetIsDrop(PnlCenterUI.CHECK_SELECT.OH))
                    {
                        errorChecker_ = true;
                    }
                    if (!errorChecker_)
                    {
                        this.uiControl.SetSkillData(gameObject);
                        this.uiControl.SetSelectObj(base.GetComponent<CollBase>(), true);
                        CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE_HAND_TRAP_PLAYER);
                    }
                    break;
                // Viruses use the same target and OH rules as spells and set their own base type.
                case TCGCommon.CARDTYPE.VIRUS:
                    if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.SPELL_TARGET))
                    {
                        errorChecker_ = true;
                    }
                    if (GetIsDrop(PnlCenterUI.CHECK_SELECT.OH))
                    {
                        errorChecker_ = true;
                    }
                    if (!errorChecker_)
                    {
                        this.uiControl.SetSkillData(gameObject);
                        this.uiControl.SetSelectObj(base.GetComponent<CollBase>(), true);
                        CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE_HAND_VIRUS_PLAYER);
                    }
                    break;
            }
        }

        // On any failure the card stops following and the detail is hidden.
        if (errorChecker_)
        {
            SetIsMove(false);
            uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_SUBSTRACT, basecardData);
            // PACHI is sent only after a horizontal drag; a failed pick-up without one just drops
            // back.
            if (GetIsDrag_X())
            {
                uiControl.SetSelectObj(base.GetComponent<CollBase>(), true);
                uiControl.SwitchSendCor(UIControl.SEND_STATE.PACHI);
            }

        }
        
    }

    /// <summary>
    /// カードが選択される際のカード指定からでてきた際
    /// 作成日　：　2016/11/25
    /// </summary>
    private void OnExit_BASE_SELECT_CARD()
    {
        // Counterpart of OnEnter_BASE_SELECT_CARD: removes this card from the selection.
        uiControl.SetRemoveObj(base.GetComponent<CollBase>(), false);
    }


    /// <summary>
    /// Tutorial gate before OnExit_BASE: TutorialSelectOK must accept the card's Cdid and the card
    /// must be own; otherwise only the detail is hidden.
    /// </summary>
    private void OnExit_BASE_Tutorial()
    {
        bool errorChecker_ = false;

        if (!ConnectControl.self.TutorialSelectOK(TCGCommon.TUTORIAL_STATE.MAX, this.GetCdid(), true))
        {
            errorChecker_ = true;
        }
        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.USERCARD))
        {
            errorChecker_ = true;
        }

        if (!errorChecker_)
        {
            OnExit_BASE();
        }
        else
        {
            this.uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_SUBSTRACT, this.basecardData);
        }
    }

    private void SetIsPush(bool isPush_)
    {
        isPush = isPush_;
    }

    private bool GetIsPush()
    {
        return isPush;
    }

    private void SetIsDrag_Y(bool isDrag_Y_)
    {
        isDrag_Y = isDrag_Y_;
    }

    private bool GetIsDrag_Y()
    {
        return isDrag_Y;
    }

    private void SetIsDrag_X(bool isDrag_X_)
    {
        isDrag_X = isDrag_X_;
    }

    private bool GetIsDrag_X()
    {
        return isDrag_X;
    }

    private void SetIsMove(bool isMove_)
    {
        isMove = isMove_;
    }

    private bool GetIsMove()
    {
        return isMove;
    }

    private void SetIsEnter(bool isEnter_)
    {
        isEnter = isEnter_;
    }

    private bool GetIsEnter()
    {
        return isEnter;
    }

    /// <summary>
    /// True for a card whose battle data user ID equals ConnectControl's MiD and whose cost is paid
    /// with HP; GetMaxTex then forces the SPECIAL frame.
    /// </summary>
    private bool GetIsSpecial()
    {
        if (basecardData.GetBattleCardData().GetUserID() == ConnectControl.self.GetMiD() && basecardData.GetPaymentMethodOfCost() == ConnectControl.PAYMENT_METHOD_OF_COST.HP)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Answers one yes/no rule about this card or the game state. Callers treat some answers as
    /// permission (MEMORY, PHASE, UNIT_DROP) and others as a block (LIMITTIME, UNIT_OVER,
    /// TRAP_OVER, OH).
    /// </summary>
    public bool GetIsDrop(PnlCenterUI.CHECK_SELECT select_)
    {
        // Starts true, so any CHECK_SELECT value without a case below returns true.
        bool f_ = true;
        switch (select_)
        {
            //コレクトユーザー
            case PnlCenterUI.CHECK_SELECT.USERCARD:
                // A card is own in this class when its user ID equals UserConfig.GetMID().
                if (this.GetUserID() == UserConfig.GetMID())
                {
                    f_ = true;
                }
                else
                {
                    f_ = false;
                }
                break;
            //自分のターンならば
            case PnlCenterUI.CHECK_SELECT.TURN:
                if (ConnectControl.self.GetTurnMID())
                {
                    f_ = true;
                }
                else
                {
                    f_ = false;
                }
                break;
            //ハンド（通常）
            case PnlCenterUI.CHECK_SELECT.HAND:
                // HAND holds when centerUI.GetMulligun(PLAYER_OUT) is true.
                if (centerUI.GetMulligun(PnlMulligun.WINDOW.PLAYER_OUT))
                {
                    f_ = true;
                }
                else
                {
                    f_ = false;
                }
                break;
            //ユニットを取る場合
            case PnlCenterUI.CHECK_SELECT.PHASE:
                // In MAIN the result depends only on GetPhaseF(MAIN): the first assignment is
                // always overwritten, so MAIN with that flag clear gives true and with it set
                // gives false. Tutorial phases always pass and every other phase fails.
                TCGCommon.PHASE phase_ = this.uiControl.GetNowPhase();
                switch (phase_)
                {
                    case TCGCommon.PHASE.MAIN:
                        if (this.uiControl.GetNowPhase() == TCGCommon.PHASE.MAIN)
                        {
                            f_ = true;
                        }
                        if (!this.uiControl.GetPhaseF(TCGCommon.PHASE.MAIN))
                        {
                            f_ = true;
                        }
                        else
                        {
                            f_ = false;
                        }
                        break;

                    case TCGCommon.PHASE.TUTORIAL_01:
                    case TCGCommon.PHASE.TUTORIAL_02:
                    case TCGCommon.PHASE.TUTORIAL_03:
                    case TCGCommon.PHASE.TUTORIAL_04:
                    case TCGCommon.PHASE.TUTORIAL_05:
                        f_ = true;
                        break;
                    default:
                        f_ = false;
                        break;
                }

                break;
            case PnlCenterUI.CHECK_SELECT.LIMITTIME:
                // True when ConnectControl reports the time limit for the current phase; callers
                // treat true as blocking.
                bool limitTime_ = ConnectControl.self.GetLimitPhaseF(this.uiControl.GetNowPhase());
                if (limitTime_)
                {
                    f_ = true;
                }
                else
                {
                    f_ = false;
                }
                break;
            //フィールドの値が７以上だと
            case PnlCenterUI.CHECK_SELECT.UNIT_OVER:
                PnlBottomUI bottomUI = this.uiControl.GetPnlBottomUI();
                // Uses the value from GetFieldCard(-1): 6 gives false, 7 or more gives true.
                int num = bottomUI.GetFieldCard(-1);
                if (num >= 7)
                {
                    f_ = true;
                }
                else
                {
                    f_ = false;
                }
                break;
            //スペルのターゲットが流動的になる場合
            case PnlCenterUI.CHECK_SELECT.SPELL_TARGET:
                // A CHOICE card passes when either its left target (skill 0) or right target
                // (skill 1) is valid; any other card needs the left target of skill 0.
                if (GetKeyWord(TCGCommon.CARDKEYWORD.CHOICE))
                {
                    if (uiControl.GetSkillTarget(GetSkillTarget(0), BattleData.SKILLCHECKDATA.CHOICE.LEFT) == true || uiControl.GetSkillTarget(GetSkillTarget(1), BattleData.SKILLCHECKDATA.CHOICE.RIGHT) == true)
                    {
                        f_ = true;
                    }
                    else
                    {
                        f_ = false;
                    }
                }
                else if (uiControl.GetSkillTarget(GetSkillTarget(0), BattleData.SKILLCHECKDATA.CHOICE.LEFT) == true)
                {
                    f_ = true;
                }
                else
                {
                    f_ = false;
                }

                break;

            case PnlCenterUI.CHECK_SELECT.TRAP_OVER:
                PnlBottomUI botUI = this.uiControl.GetPnlBottomUI();
                BattleData.PCDATA p_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
                // The count from GetTrapCard(0) plus the player's USE_CARD_TRAP value: 1 + 1 = 2
                // already reaches the limit.
                int trap_ = botUI.GetTrapCard(0) + p_.GetInt(BattleData.PCDATA.INTGER.USE_CARD_TRAP);
                if (trap_ >= 2)
                {
                    f_ = true;
                }
                else
                {
                    f_ = false;
                }
                break;
            case PnlCenterUI.CHECK_SELECT.OH:
                BattleData.PCDATA  pData_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
                int oh_ = pData_.GetInt(BattleData.PCDATA.INTGER.OVER_HEAT_USE);
                // SELECT_SLIDE falls through to SELECT_PUSH, so both count as OH; every other
                // OVER_HEAT_USE state does not.
                switch ((BattleData.PCDATA.SPECIALSTATE)oh_)
                {
                    case BattleData.PCDATA.SPECIALSTATE.SELECT_SLIDE:

                    case BattleData.PCDATA.SPECIALSTATE.SELECT_PUSH:
                        f_ = true;
                        break;
                    default:
                        f_ = false;
                        break;
                }
                break;
            case PnlCenterUI.CHECK_SELECT.MEMORY:
                bool overHeat_ = GetIsDrop(PnlCenterUI.CHECK_SELECT.OH);
                BattleData.PCDATA pcData_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
                int memory_ = pcData_.GetInt(BattleData.PCDATA.INTGER.MEMORY);
                int memoryMax_ = pcData_.GetInt(BattleData.PCDATA.INTGER.MEMORY_MAX);
                int memoryNow_ = memory_;
                int cost_ = ConnectControl.self.GetSaveCostList_Cost();
                // While OH holds, the card's current cost is compared with MEMORY_MAX instead of
                // MEMORY. Example: memory 3, maximum 5, cost 4 fails normally and passes under OH;
                // a cost equal to the compared value passes.
                if (overHeat_)
                {
                    memoryNow_ = memoryMax_;
                    if (memoryNow_ >= basecardData.GetNow(BattleData.STATUS_UPDATE.COST))
                    {
                        f_ = true;
                    }
                    else
                    {
                        f_ = false;
                    }
                }
                else
                {
                    if (memoryNow_ >= basecardData.GetNow(BattleData.STATUS_UPDATE.COST))
                    {
                        f_ = true;
                    }
                    else
                    {
                        f_ = false;
                    }
                }
                break;

            case PnlCenterUI.CHECK_SELECT.UNIT:
                if (basecardData.GetTypeID() == (int)TCGCommon.CARDTYPE.UNIT)
                {
                    f_ = true;
                }
                else
                {
                    f_ = false;
                }
                break;

            case PnlCenterUI.CHECK_SELECT.BOOST:
                f_ = false;
                BattleData.PCDATA data_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
                int oStateInt_ = data_.GetInt(BattleData.PCDATA.INTGER.OVER_HEAT_USE);
                // f_ starts false, so during SELECT_SLIDE, SELECT_PUSH or SELECT_WAS it stays
                // false; otherwise the card's keyword IDs are scanned and the first BOOST makes it
                // true.
                switch ((BattleData.PCDATA.SPECIALSTATE)oStateInt_)
                {
                    case BattleData.PCDATA.SPECIALSTATE.SELECT_SLIDE:
                    case BattleData.PCDATA.SPECIALSTATE.SELECT_PUSH:
                    case BattleData.PCDATA.SPECIALSTATE.SELECT_WAS:
                        f_ = false;
                        break;
                    default:
                        long[] key_ = basecardData.GetKeyWordIDS();
                        for (int i = 0; i < key_.Length; i++)
                        {
                            TCGCommon.CARDKEYWORD key = (TCGCommon.CARDKEYWORD)key_[i];
                            if (key == TCGCommon.CARDKEYWORD.BOOST)
                            {
                                f_ = true;
                                break;
                            }
                        }
                        break;
                }
                break;

            // A unit may be dropped while UNIT_OVER is false; once it holds, only a BOOST-keyword
            // card that also passes BOOST may be.
            case PnlCenterUI.CHECK_SELECT.UNIT_DROP:
                if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.UNIT_OVER))
                {
                    f_ = true;
                }
                else
                {
                    f_ = false;
                    if (GetKeyWord(TCGCommon.CARDKEYWORD.BOOST))
                    {
                        if (GetIsDrop(PnlCenterUI.CHECK_SELECT.BOOST))
                        {
                            f_ = true;
                        }
                        else
                        {
                            f_ = false;
                        }
                    }
                    else
                    {
                        f_ = false;
                    }
                }
                break;
            case PnlCenterUI.CHECK_SELECT.SELECT_ON:
                // SELECT_ON, USE_NOW, CONNECT_NOW and END each mirror one thing: the selection UI
                // flag, the two use states, and the END phase.
                if (uiControl.GetUI_F(UIControl.UI_F.SELECT_UI, ConnectControl.STATUS.MAX))
                {
                    f_ = true;
                }
                else
                {
                    f_ = false;
                }
                break;
            case PnlCenterUI.CHECK_SELECT.USE_NOW:
                if (GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW))
                {
                    f_ = true;
                }
                else
                {
                    f_ = false;
                }
                break;
            case PnlCenterUI.CHECK_SELECT.CONNECT_NOW:
                if (GetUse(BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT))
                {
                    f_ = true;
                }
                else
                {
                    f_ = false;
                }
                break;
            case PnlCenterUI.CHECK_SELECT.END:
                TCGCommon.PHASE ePhase_ = this.uiControl.GetNowPhase();
                switch (ePhase_)
                {
                    //2017/01/06 エンドフェイズで一度エラーになったのでテストで追加した
                    case TCGCommon.PHASE.END:
                        f_ = true;
                        break;
                    default:
                        f_ = false;
                        break;
                }
                break;

            // True when any of the battle log, menu, soul burst dialog, tutorial skip or tutorial
            // UI is open; OnTriggerEnter and OnTriggerExit ignore contacts while it is true.
            case PnlCenterUI.CHECK_SELECT.CHECKUI:
                f_ = false;
                if (uiControl.GetUI_F(UIControl.UI_F.BATTLELOG_UI, ConnectControl.STATUS.MAX))
                {
                    f_ = true;
                }
                if(uiControl.GetUI_F(UIControl.UI_F.MENU_UI,ConnectControl.STATUS.MAX))
                {
                    f_ = true;
                }
                if (uiControl.GetUI_F(UIControl.UI_F.SOULBURST_DIALOG_UI, ConnectControl.STATUS.MAX))
                {
                    f_ = true;
                }
                if (uiControl.GetUI_F(UIControl.UI_F.TUTORIAL_SKIP_UI, ConnectControl.STATUS.MAX))
                {
                    f_ = true;
                }
                if (uiControl.GetUI_F(UIControl.UI_F.TUTORIAL_UI, ConnectControl.STATUS.MAX))
                {
                    f_ = true;
                }
                break;
            // Passes unless GetErrorTypeF(ERROR.NONE) is true; with no ConnectControl the check
            // passes.
            case PnlCenterUI.CHECK_SELECT.ERROR_CHECK:
                f_ = true;
                bool errorCheck_ = ConnectControl.self != null ? ConnectControl.self.GetErrorTypeF((int)BattleData.CommondData.ERROR.NONE) : false;
                   
                if (errorCheck_)
                {
                    f_ = false;
                }
                break;
        }
        return f_;
    }

    /// <summary>
    /// True when the player's HP is at least the card's current cost; HP 3 with cost 3 passes, HP 2
    /// fails.
    /// </summary>
    private bool CheckPlayerHp()
    {
        BattleData.PCDATA pData_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
        int hp_ = pData_.GetInt(BattleData.PCDATA.INTGER.HP);
        int cost_ = basecardData.GetNow(BattleData.STATUS_UPDATE.COST);
        if (hp_ >= cost_)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sets the collider type by owner, HAND_PLAYER for own cards and HAND_ENEMY for all others.
    /// </summary>
    private void SetCollType()
    {
        CollControl.COLLTYPE type_ = (CollControl.COLLTYPE)(GetUserID() == UserConfig.GetMID() ? CollControl.COLLTYPE.HAND_PLAYER : CollControl.COLLTYPE.HAND_ENEMY);
        GetComponent<CollBase>().SetCollType(type_);
        // The widget goes back to 90 by 200, undoing the 200 by 200 size Draw_First and SelectCard
        // set.
        GetComponent<UIWidget>().width = 90;
        GetComponent<UIWidget>().height = 200;
    }

    /// <summary>
    /// Sets the card panel's depth from the hand index passed in, the collision mode and the card's
    /// use state.
    /// </summary>
    private void SetDepth(int depth_)
    {

        if (GetIsDrop(PnlCenterUI.CHECK_SELECT.USERCARD))
        {
            switch(CollControl.self.GetCollBaseType())
            {
                case CollControl.COLLTYPE.BASE_CHOICE:
                    // In BASE_CHOICE mode own cards are lifted to 26 + index, e.g. 28 for index 2.
                    this.pnl.depth = 26 + depth_;
                    break;
                default:
                    switch(this.GetUseState())
                    {
                        case BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT:
                            BattleData.PCDATA data_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
                            int num = data_.GetInt(BattleData.PCDATA.INTGER.USE_CARD_NUM);
                            // An own card in CONNECT_WAIT is ordered by the player's USE_CARD_NUM
                            // value: 10 minus it, not below 3, so 1 gives 9 and 8 or more give 3.
                            this.pnl.depth = Mathf.Max(3, 10 - num);
                            break;
                        default:
                            // Own cards otherwise sit at 11 + index, index 0 at 11.
                            this.pnl.depth = 11 + depth_;
                            break;
                    }                    
                    break;
            }

        }
        else
        {
            // Other users' cards stay lower, at 2 + index.
            this.pnl.depth = 2 + depth_;
        }
    }

    /// <summary>
    /// カードの特定パーツのスプライトを決定する
    /// 作成日　：　2016/11/17
    /// </summary>
    private void SetMainSpr()
    {
        // Puts every sprite part back to invisible and half scale; only the mulligan part is also
        // deactivated, which Mulligun_Start reverses.
        for (int i = 0; i < uiSpr.Length; i++)
        {
            SPRPARTS nowPart_ = (SPRPARTS)i;
            uiSpr[i].alpha = 0f;
            // Half scale is applied to every part, the mulligan sprite included.
            uiSpr[i].transform.localScale = Vector3.one * 0.5f;
            switch (nowPart_)
            {
                case SPRPARTS.MULLIGUN:
                    uiSpr[i].gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// カードの特定パーツのメインTEXチェンジバージョン
    /// 作成日　：　2016/11/25　
    /// </summary>
    /// <param name="f_"></param>
    private void SetMainTex(bool f_)
    {
        //ひとまず表
        uiTex[(int)TEXPARTS.BASE].material = null;
        // The UV rectangles are reset first, after the BASE material was cleared, so a card set up
        // again starts with normal UVs.
        uiTex[(int)TEXPARTS.BASE].uvRect = new Rect(0f, 0f, 1f, 1f);
        uiTex[(int)TEXPARTS.CHAR].gameObject.SetActive(false);
        uiTex[(int)TEXPARTS.CHAR].uvRect = new Rect(0f, 0f, 1f, 1f);

        // Game-changer rarities face up show the hand texture on both BASE and CHAR; other
        // rarities show it on BASE only. f_ false means the card shows its back instead.
        switch((TCGCommon.CARDRARE)basecardData.GetRareID())
        {
            case TCGCommon.CARDRARE.GAMECHANGER:
            case TCGCommon.CARDRARE.PROMO_GAME_CHANGER:
                BattleData.TEXDATA hand = ConnectControl.self.GetTexData(basecardData.GetMID());
                Texture tex_ = hand.GetTexture(BattleData.TEXDATA.TEX.HAND);
                uiTex[(int)TEXPARTS.BASE].mainTexture = tex_;
                uiTex[(int)TEXPARTS.BASE].gameObject.SetActive(true);

                BattleData.TEXDATA cHand = ConnectControl.self.GetTexData(basecardData.GetMID());
                tex_ = cHand.GetTexture(BattleData.TEXDATA.TEX.HAND);
                uiTex[(int)TEXPARTS.CHAR].mainTexture = tex_;
                uiTex[(int)TEXPARTS.CHAR].gameObject.SetActive(true);
                // For game-changer cards the sleeve is requested with 0L as the last argument, for
                // other rarities with the card's MID.
                if (!f_)
                {
                    tex_ = uiControl.GetSleev((TCGCommon.CARDTYPE)basecardData.GetTypeID(), f_, 0L);
                    uiTex[(int)TEXPARTS.BASE].mainTexture = tex_;
                    // The sleeve is drawn with a UV rectangle of size -1 by -1, which reverses
                    // sampling along both axes.
                    uiTex[(int)TEXPARTS.BASE].uvRect = new Rect(0f, 0f, -1f, -1f);
                    uiTex[(int)TEXPARTS.CHAR].gameObject.SetActive(false);
                }
                break;
            default:
                BattleData.TEXDATA notHand = ConnectControl.self.GetTexData(basecardData.GetMID());
                Texture notTex_ = notHand.GetTexture(BattleData.TEXDATA.TEX.HAND);
                uiTex[(int)TEXPARTS.BASE].mainTexture = notTex_;
                uiTex[(int)TEXPARTS.BASE].gameObject.SetActive(true);
                uiTex[(int)TEXPARTS.CHAR].gameObject.SetActive(false);
                if (!f_)
                {
                    notTex_ = uiControl.GetSleev((TCGCommon.CARDTYPE)basecardData.GetTypeID(), f_, basecardData.GetMID());
                    uiTex[(int)TEXPARTS.BASE].mainTexture = notTex_;
                    uiTex[(int)TEXPARTS.BASE].uvRect = new Rect(0f, 0f, -1f, -1f);
                }
                break;
        }
    }

    /// <summary>
    /// Picks the frame state for the current phase, then shows and hides the two frame layers to
    /// match. Called after every SwitchCor request and on every trigger enter and exit.
    /// </summary>
    public void SetFrameTex()
    {
        
        PnlCenterUI.TEX_STATE tex_ = PnlCenterUI.TEX_STATE.MAX;
        bool user_ = GetIsDrop(PnlCenterUI.CHECK_SELECT.USERCARD) ? true : false;

        switch (uiControl.GetNowPhase())
        {
            case TCGCommon.PHASE.BEGIN:
                tex_ = BEGIN_FRAME(user_);
                break;

            case TCGCommon.PHASE.MULLIGUN:
                tex_ = MULLIGUN_FRAME(user_);
                break;

            case TCGCommon.PHASE.CHARGE:
            case TCGCommon.PHASE.DRAW:
            case TCGCommon.PHASE.REBOOT:
            case TCGCommon.PHASE.MAIN:
            case TCGCommon.PHASE.DEBUG_SOLO:
                tex_ = MAIN_FRAME(user_);
                break;

            case TCGCommon.PHASE.ENEMY:
                tex_ = ENEMY_FRAME(user_);
                break;

            case TCGCommon.PHASE.END:
                tex_ = END_FRAME(user_);
                break;

            // Any phase without its own case, including the tutorial phases, uses the tutorial
            // rule.
            default:
                tex_ = TUTORIAL_FRAME(user_);
                break;
        }
        // OH_BACKFRAME is hidden first; only the OH_HAND_02 and HAND_TRIGGER_OH_02 cases turn it
        // back on.
        uiTex[(int)TEXPARTS.OH_BACKFRAME].gameObject.SetActive(false);
        switch (tex_)
        {
            // Plain selection states use BACKFRAME with the material centerUI keeps for that
            // state.
            case PnlCenterUI.TEX_STATE.SELECT_PLAYER_OK:
            case PnlCenterUI.TEX_STATE.SELECT_PLAYER_NOW:
            case PnlCenterUI.TEX_STATE.SELECT_ENEMY_OK:
            case PnlCenterUI.TEX_STATE.SELECT_ENEMY_NOW:
                uiTex[(int)TEXPARTS.BACKFRAME].gameObject.SetActive(true);
                uiTex[(int)TEXPARTS.BACKFRAME].material = centerUI.GetFrameMat(tex_);
                break;
            // OH_01 and OH_02 alternate: GetMaxTex picks the 02 variant when BACKFRAME is active
            // and 01 when it is not, so a refresh that shows BACKFRAME (01) is followed by one
            // that hides it and shows OH_BACKFRAME (02), then 01 again, and so on.
            case PnlCenterUI.TEX_STATE.OH_HAND_01:
                uiTex[(int)TEXPARTS.OH_BACKFRAME].gameObject.SetActive(false);
                uiTex[(int)TEXPARTS.BACKFRAME].gameObject.SetActive(true);
                uiTex[(int)TEXPARTS.BACKFRAME].material = centerUI.GetFrameMat(PnlCenterUI.TEX_STATE.OH_HAND_01);
                break;
            case PnlCenterUI.TEX_STATE.OH_HAND_02:
                uiTex[(int)TEXPARTS.BACKFRAME].gameObject.SetActive(false);
                uiTex[(int)TEXPARTS.OH_BACKFRAME].gameObject.SetActive(true);
                uiTex[(int)TEXPARTS.OH_BACKFRAME].material = centerUI.GetFrameMat(PnlCenterUI.TEX_STATE.OH_HAND_02);
                break;
            case PnlCenterUI.TEX_STATE.HAND_TRIGGER:
                uiTex[(int)TEXPARTS.BACKFRAME].gameObject.SetActive(true);
                tex_ = PnlCenterUI.TEX_STATE.HAND_TRIGGER;
                uiTex[(int)TEXPARTS.BACKFRAME].material = centerUI.GetFrameMat(tex_);
                break;
            case PnlCenterUI.TEX_STATE.HAND_TRIGGER_OH_01:
                uiTex[(int)TEXPARTS.OH_BACKFRAME].gameObject.SetActive(false);
                uiTex[(int)TEXPARTS.BACKFRAME].gameObject.SetActive(true);
                uiTex[(int)TEXPARTS.BACKFRAME].material = centerUI.GetFrameMat(tex_);
                break;
            case PnlCenterUI.TEX_STATE.HAND_TRIGGER_OH_02:
                uiTex[(int)TEXPARTS.BACKFRAME].gameObject.SetActive(false);
                uiTex[(int)TEXPARTS.OH_BACKFRAME].gameObject.SetActive(true);
                uiTex[(int)TEXPARTS.OH_BACKFRAME].material = centerUI.GetFrameMat(tex_);
                break;
            case PnlCenterUI.TEX_STATE.SPECIAL:
                uiTex[(int)TEXPARTS.BACKFRAME].gameObject.SetActive(true);
                tex_ = PnlCenterUI.TEX_STATE.SPECIAL;
                uiTex[(int)TEXPARTS.BACKFRAME].material = centerUI.GetFrameMat(tex_);
                break;
            // MAX hides both layers, so no frame is drawn.
            case PnlCenterUI.TEX_STATE.MAX:
                uiTex[(int)TEXPARTS.BACKFRAME].gameObject.SetActive(false);
                uiTex[(int)TEXPARTS.OH_BACKFRAME].gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Refines a base frame state with live input and card state. From SELECT_PLAYER_OK, entering a
    /// target gives SELECT_PLAYER_NOW, an active hand trigger gives HAND_TRIGGER or an alternating
    /// OH variant while OH holds, and otherwise OH gives the alternating OH_HAND pair. A SPECIAL
    /// card overrides everything.
    /// </summary>
    private PnlCenterUI.TEX_STATE GetMaxTex(PnlCenterUI.TEX_STATE tex_, bool isF_)
    {
        PnlCenterUI.TEX_STATE resule_ = tex_;
        bool push_ = GetIsPush();
        bool enter_ = GetIsEnter();
        bool overHeat_ = GetIsDrop(PnlCenterUI.CHECK_SELECT.OH);
        bool aTrigger_ = uiControl.GetHandTrigger(GetHandTriggerID(), base.GetComponent<BattleHandCard>());
        // Whether BACKFRAME is currently shown drives the 01/02 alternation described in
        // SetFrameTex.
        bool overHeatActive_ = uiTex[(int)TEXPARTS.BACKFRAME].gameObject.activeSelf;
        bool target_ = (uiControl.GetSelectStart() != null ? gameObject.GetComponent<CollBase>().Equals(uiControl.GetSelectStart()) : false);//ターゲットの代入
        bool special_ = GetIsSpecial();
        
        switch (resule_)
        {
            case PnlCenterUI.TEX_STATE.SELECT_PLAYER_OK:
                if (enter_)
                {
                    resule_ = PnlCenterUI.TEX_STATE.SELECT_PLAYER_NOW;
                }
                // A hand trigger replaces the SELECT_PLAYER_NOW chosen just above.
                if (aTrigger_)
                {
                    resule_ = PnlCenterUI.TEX_STATE.HAND_TRIGGER;
                    if (overHeat_)
                    {
                        resule_ = (overHeatActive_ ? PnlCenterUI.TEX_STATE.HAND_TRIGGER_OH_02 : PnlCenterUI.TEX_STATE.HAND_TRIGGER_OH_01);
                    }
                }
                else if (overHeat_)
                {
                    resule_ = (overHeatActive_ ? PnlCenterUI.TEX_STATE.OH_HAND_02 : PnlCenterUI.TEX_STATE.OH_HAND_01);
                }
                break;

            case PnlCenterUI.TEX_STATE.SELECT_ENEMY_OK:
                break;

            // From MAX, isF_ carries whether the card is own, so another user's card never becomes
            // SELECT_PLAYER_NOW here.
            case PnlCenterUI.TEX_STATE.MAX:
                if (enter_)
                {
                    resule_ = (isF_ ? PnlCenterUI.TEX_STATE.SELECT_PLAYER_NOW : resule_);
                }
                break;
        }
        // SPECIAL is checked last and wins over every state above.
        if (special_)
        {
            resule_ = PnlCenterUI.TEX_STATE.SPECIAL;
        }
        return resule_;
    }

    /// <summary>
    /// BEGINフェイズ時にフレームを光らせる
    /// </summary>
    private PnlCenterUI.TEX_STATE BEGIN_FRAME(bool user_)
    {
        // BEGIN never lights a frame, and GetMaxTex is not applied, so even SPECIAL does not show
        // in this phase.
        PnlCenterUI.TEX_STATE resule_ = PnlCenterUI.TEX_STATE.MAX;
        return resule_;
    }

    /// <summary>
    /// Mulligan frame. The result goes through GetMaxTex only while GetMulligun(PLAYER_OUT) is
    /// true.
    /// </summary>
    private PnlCenterUI.TEX_STATE MULLIGUN_FRAME(bool user_)
    {
        CollControl.COLLTYPE coll_ = CollControl.self.GetCollBaseType();
        PnlCenterUI.TEX_STATE resule_ = PnlCenterUI.TEX_STATE.MAX;

        if(user_)
        {
            resule_ = MULLIGUN_FRAME_PLAYER();
        }
        else
        {
            resule_ = MULLIGUN_FRAME_ENEMY();
        }
        // Trace: while PLAYER_OUT is false, an own unmarked card is SELECT_PLAYER_OK and stays so;
        // once it is true, the player part gives MAX and GetMaxTex can only add SELECT_PLAYER_NOW
        // on enter or SPECIAL.
        if (centerUI.GetMulligun(PnlMulligun.WINDOW.PLAYER_OUT))
        {
            resule_ = GetMaxTex(resule_, user_);
        }
        return resule_;
    }

    /// <summary>
    /// Own card during mulligan: SELECT_PLAYER_OK while PLAYER_OUT is false and the card is
    /// unmarked, MAX otherwise.
    /// </summary>
    private PnlCenterUI.TEX_STATE MULLIGUN_FRAME_PLAYER()
    {
        PnlCenterUI.TEX_STATE resule_ = PnlCenterUI.TEX_STATE.MAX;
        if (centerUI.GetMulligun(PnlMulligun.WINDOW.PLAYER_OUT))
        {
            resule_ = PnlCenterUI.TEX_STATE.MAX;
        }
        else if (!centerUI.GetMulligun(PnlMulligun.WINDOW.PLAYER_OUT))
        {
            // A marked card has no frame; an unmarked one gets SELECT_PLAYER_OK.
            if (GetMulligunF())
            {
                resule_ = PnlCenterUI.TEX_STATE.MAX;
            }
            else if (!GetMulligunF())
            {
                resule_ = PnlCenterUI.TEX_STATE.SELECT_PLAYER_OK;
            }
        }
        return resule_;
    }

    /// <summary>
    /// Other users' cards start from MAX during mulligan.
    /// </summary>
    private PnlCenterUI.TEX_STATE MULLIGUN_FRAME_ENEMY()
    {
        PnlCenterUI.TEX_STATE resule_ = PnlCenterUI.TEX_STATE.MAX;
        return resule_;
    }

    /// <summary>
    /// MAINフェイズ時にフレームを光らせる
    /// </summary>
    private PnlCenterUI.TEX_STATE MAIN_FRAME(bool user_)
    {
        // Main-type phases (CHARGE, DRAW, REBOOT, MAIN, DEBUG_SOLO): an own card gets its own rule
        // with the current base type, and every result goes through GetMaxTex.
        CollControl.COLLTYPE coll_ = CollControl.self.GetCollBaseType();
        PnlCenterUI.TEX_STATE resule_ = PnlCenterUI.TEX_STATE.MAX;

        if (user_)
        {
            resule_ = MAIN_FRAME_PLAYER(coll_);
        }
        else
        {
            resule_ = MAIN_FRAME_ENEMY();
        }
        resule_ = GetMaxTex(resule_, user_);
        return resule_;
    }

    /// <summary>
    /// Gives SELECT_PLAYER_OK only when the card could be played right now. While a skill,
    /// spell-target or card-selection mode is active, no hand card glows.
    /// </summary>
    private PnlCenterUI.TEX_STATE MAIN_FRAME_PLAYER(CollControl.COLLTYPE collType_)
    {
        PnlCenterUI.TEX_STATE resule_ = PnlCenterUI.TEX_STATE.MAX;

        switch(collType_)
        {
            case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER_SKILL:
            case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER_SELECT:
            case CollControl.COLLTYPE.BASE_SELECT_CARD:
                resule_ = PnlCenterUI.TEX_STATE.MAX;
                break;
            default:


                // All five conditions must hold for the glow.
                bool unitF_ = false;		//カードを出せるかの判定
                bool memoryF_ = false;		//メモリのチェック
                bool limitF_ = false;		//終了時間の判定
                bool connectF_ = false;		//通信待ちの判定
                bool phaseF_ = false;		//フェイズの判定

                //カードタイプごとに分岐
                switch ((TCGCommon.CARDTYPE)GetCardData().GetTypeID())
                {
                    //	ユニットの場合
                    case TCGCommon.CARDTYPE.UNIT:
                        // Unit: UNIT_DROP and no declaration limit on units.
                        if (GetIsDrop(PnlCenterUI.CHECK_SELECT.UNIT_DROP))
                        {
                            unitF_ = true;
                            if (uiControl.GetNotUseCard((int)TCGCommon.CARDTYPE.UNIT))
                            {
                                unitF_ = false;
                            }
                        }
                        break;

                    //	魔法の場合
                    case TCGCommon.CARDTYPE.SPELL:
                        // Spell: OH false, a valid target and no declaration limit. Virus below
                        // has the same rule without the limit check; trap needs OH false, room
                        // under TRAP_OVER and no limit.
                        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.OH) && GetIsDrop(PnlCenterUI.CHECK_SELECT.SPELL_TARGET))
                        {
                            unitF_ = true;
                            if (uiControl.GetNotUseCard((int)TCGCommon.CARDTYPE.SPELL))
                            {
                                unitF_ = false;
                            }
                        }
                        break;

                    case TCGCommon.CARDTYPE.VIRUS:
                        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.OH) && GetIsDrop(PnlCenterUI.CHECK_SELECT.SPELL_TARGET))
                        {
                            unitF_ = true;
                        }
                        break;

                    case TCGCommon.CARDTYPE.TRAP:
                        if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.OH) && !GetIsDrop(PnlCenterUI.CHECK_SELECT.TRAP_OVER))
                        {
                            unitF_ = true;
                            if (uiControl.GetNotUseCard((int)TCGCommon.CARDTYPE.TRAP))
                            {
                                unitF_ = false;
                            }
                        }
                        break;


                    default:
                        break;

                }

                // Memory passes for a spell while CheckFieldUnit(this) holds; otherwise MEMORY
                // must pass.
                if (this.basecardData.GetTypeID() == (int)TCGCommon.CARDTYPE.SPELL && (uiControl.CheckFieldUnit(this)))
                {
                    memoryF_ = true;
                }
                else if (GetIsDrop(PnlCenterUI.CHECK_SELECT.MEMORY))
                {
                    memoryF_ = true;
                }
                if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.LIMITTIME))
                {
                    limitF_ = true;
                }
                if (!GetIsDrop(PnlCenterUI.CHECK_SELECT.CONNECT_NOW))
                {
                    connectF_ = true;
                }
                if (GetIsDrop(PnlCenterUI.CHECK_SELECT.PHASE))
                {
                    phaseF_ = true;
                }

                //各種条件をクリアしていたら
                if (unitF_ && memoryF_ && limitF_ && connectF_ && phaseF_)
                {
                    // Example: a unit with UNIT_DROP, enough memory, time left, not in
                    // CONNECT_WAIT and in an allowed phase glows; if its cost exceeds memory,
                    // memoryF_ stays false and the result stays MAX.
                    resule_ = PnlCenterUI.TEX_STATE.SELECT_PLAYER_OK;
                }
                break;
        }

        return resule_;
    }

    /// <summary>
    /// Other users' cards in main-type phases start from MAX.
    /// </summary>
    private PnlCenterUI.TEX_STATE MAIN_FRAME_ENEMY()
    {
        PnlCenterUI.TEX_STATE resule_ = PnlCenterUI.TEX_STATE.MAX;
        return resule_;
    }


    /// <summary>
    /// ENEMYフェイズ時にフレームを光らせる
    /// </summary>
    private PnlCenterUI.TEX_STATE ENEMY_FRAME(bool user_)
    {
        // Enemy phase: both sides start from MAX, so only GetMaxTex can light a card, through
        // entering a target with an own card or SPECIAL.
        CollControl.COLLTYPE coll_ = CollControl.self.GetCollBaseType();
        PnlCenterUI.TEX_STATE resule_ = PnlCenterUI.TEX_STATE.MAX;

        if (user_)
        {
            resule_ = ENEMY_FRAME_PLAYER();
        }
        else
        {
            resule_ = ENEMY_FRAME_ENEMY();
        }
        resule_ = GetMaxTex(resule_, user_);
        return resule_;
    }

    private PnlCenterUI.TEX_STATE ENEMY_FRAME_PLAYER()
    {
        PnlCenterUI.TEX_STATE resule_ = PnlCenterUI.TEX_STATE.MAX;
        return resule_;
    }

    private PnlCenterUI.TEX_STATE ENEMY_FRAME_ENEMY()
    {
        PnlCenterUI.TEX_STATE resule_ = PnlCenterUI.TEX_STATE.MAX;
        return resule_;
    }

    /// <summary>
    /// Tutorial phases: an own card glows when TutorialSelectOK accepts its Cdid, then GetMaxTex
    /// applies.
    /// </summary>
    private PnlCenterUI.TEX_STATE TUTORIAL_FRAME(bool user_)
    {
        CollControl.COLLTYPE coll_ = CollControl.self.GetCollBaseType();
        PnlCenterUI.TEX_STATE resule_ = PnlCenterUI.TEX_STATE.MAX;

        if (user_)
        {
            resule_ = TUTORIAL_FRAME_PLAYER();
        }
        else
        {
            resule_ = TUTORIAL_FRAME_ENEMY();
        }
        resule_ = GetMaxTex(resule_, user_);
        return resule_;
    }

    private PnlCenterUI.TEX_STATE TUTORIAL_FRAME_PLAYER()
    {
        PnlCenterUI.TEX_STATE resule_ = PnlCenterUI.TEX_STATE.MAX;
        if (ConnectControl.self.TutorialSelectOK(TCGCommon.TUTORIAL_STATE.MAX, this.GetCdid(), true))
        {
            resule_ = PnlCenterUI.TEX_STATE.SELECT_PLAYER_OK;
        }
        return resule_;
    }

    private PnlCenterUI.TEX_STATE TUTORIAL_FRAME_ENEMY()
    {
        PnlCenterUI.TEX_STATE resule_ = PnlCenterUI.TEX_STATE.MAX;
        return resule_;
    }

    /// <summary>
    /// END phase: MAX for both sides, and GetMaxTex is not applied.
    /// </summary>
    private PnlCenterUI.TEX_STATE END_FRAME(bool user_)
    {
        CollControl.COLLTYPE coll_ = CollControl.self.GetCollBaseType();
        PnlCenterUI.TEX_STATE resule_ = PnlCenterUI.TEX_STATE.MAX;
        
        if (user_)
        {
            resule_ = END_FRAME_PLAYER();
        }
        else
        {
            resule_ = END_FRAME_ENEMY();
        }
        return resule_;
    }

    private PnlCenterUI.TEX_STATE END_FRAME_PLAYER()
    {
        PnlCenterUI.TEX_STATE resule_ = PnlCenterUI.TEX_STATE.MAX;
        return resule_;
    }

    private PnlCenterUI.TEX_STATE END_FRAME_ENEMY()
    {
        PnlCenterUI.TEX_STATE resule_ = PnlCenterUI.TEX_STATE.MAX;
        return resule_;
    }


    /// <summary>
    /// 自身がアクティブになっているかをチェック
    /// </summary>
    /// <returns></returns>
    public bool GetNowTexActive()
    {
        // Public yes/no for whether the card is playable by type alone, with fewer checks than
        // MAIN_FRAME_PLAYER: no phase, time, connection, OH or declaration-limit test. Unit needs
        // MEMORY and UNIT_DROP; spell needs SPELL_TARGET with the CheckFieldUnit exemption or
        // MEMORY; trap only needs room under TRAP_OVER, with no memory test; any other type is
        // false.
        bool isF_ = false;

        //カードタイプごとに分岐
        switch ((TCGCommon.CARDTYPE)GetCardData().GetTypeID())
        {
            //	ユニットの場合
            case TCGCommon.CARDTYPE.UNIT:
                //メモリにはいれている
                if (GetIsDrop(PnlCenterUI.CHECK_SELECT.MEMORY))
                {
                    //ユニットドロップが出来る
                    isF_ = GetIsDrop(PnlCenterUI.CHECK_SELECT.UNIT_DROP);
                }
                break;

            //	魔法の場合
            case TCGCommon.CARDTYPE.SPELL:
                //魔法で且つ、フィールドに味方カードがあるならば
                if (this.basecardData.GetTypeID() == (int)TCGCommon.CARDTYPE.SPELL && (uiControl.CheckFieldUnit(this)))
                {
                    //スペルターゲット
                    isF_ = GetIsDrop(PnlCenterUI.CHECK_SELECT.SPELL_TARGET);
                }
                //どれにも当てはまらなかったのなら
                else if (GetIsDrop(PnlCenterUI.CHECK_SELECT.MEMORY))
                {
                    //スペルターゲット
                    isF_ = GetIsDrop(PnlCenterUI.CHECK_SELECT.SPELL_TARGET);
                }
                break;

            // Viruses get no CheckFieldUnit exemption: MEMORY must pass before SPELL_TARGET is
            // asked.
            case TCGCommon.CARDTYPE.VIRUS:
                if (GetIsDrop(PnlCenterUI.CHECK_SELECT.MEMORY))
                {
                    //スペルターゲット
                    isF_ = GetIsDrop(PnlCenterUI.CHECK_SELECT.SPELL_TARGET);
                }
                break;

            //	トラップの場合
            case TCGCommon.CARDTYPE.TRAP:
                //トラップを出す
                isF_ = !GetIsDrop(PnlCenterUI.CHECK_SELECT.TRAP_OVER);
                break;

            default:
                break;

        }
        // Stays false for a unit, spell or virus whose memory check fails, since the target or
        // drop check is then never asked.
        return isF_;
    }
}
