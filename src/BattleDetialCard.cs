/*
 * Shows an enlarged detail view of one battle card, with its art, frame, silence overlay and a
 * scrolling list of keyword and effect entries. SwitchWindowCor is the entry point. It stores the
 * card data and starts one of the Window_In, Window_Out or Key_Scroll coroutines. Those coroutines
 * coordinate only through windowState_ and the shown card data, so a newer request makes the older
 * coroutine exit. Window_In lays the card out with SetDetialTex, which builds the key list with
 * UpdateBaseKey and may start Key_Scroll. Init must run first, because it supplies uiControl and
 * pnlTopUi.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleDetialCard : BattleBaseCard
{

    /// <summary>
    /// Requests handled by SwitchWindowCor. Only WINDOW_IN and WINDOW_OUT are stored in
    /// windowState_. MAX is the starting value, so the first WINDOW_IN request is never skipped.
    /// </summary>
    public enum WINDOW
    {
        SET_DATA,
        WINDOW_IN,
        WINDOW_OUT,
        KEY_SCROLL,
        MAX,
    }

    /// <summary>
    /// Indices into tex. MAX equals the array's three slots, and code that writes tex[1] is
    /// addressing FRAME.
    /// </summary>
    public enum TEX
    {
        MAIN,
        FRAME,
        SILENT,
        MAX
    }

    /// <summary>
    /// Set by Init. It supplies the frame rate, the frame materials and the decision to close the
    /// detail view.
    /// </summary>
    private PnlTopUI pnlTopUi = null;

    [Header("------------------------BattleDetialCard")]

    private Vector3 detial_Pos;
    /// <summary>
    /// Both are rebuilt on every SetDetialTex call: the left-side offset of the card art and its
    /// tilt. The right side uses the negated values.
    /// </summary>
    private Vector3 detial_Euler;

    [SerializeField] UIPanel pnl;
    [SerializeField] GameObject ObjKeyHolder;
    [SerializeField] WgtDetialKey wgtDetialKey;
    /// <summary>
    /// Pool of key entry widgets cloned from wgtDetialKey. UpdateBaseKey reuses them by index and
    /// only ever adds to it; surplus entries are switched OUT, not destroyed.
    /// </summary>
    List<WgtDetialKey> baseKeys = new List<WgtDetialKey>();

    [SerializeField] UITexture[] tex = new UITexture[3];
    /// <summary>
    /// Holds the last WINDOW_IN or WINDOW_OUT request. The running Window_In, Window_Out and
    /// Key_Scroll coroutines poll it each frame to know when to stop.
    /// </summary>
    [SerializeField] WINDOW windowState_ = WINDOW.MAX;

    /// <summary>
    /// Drops the material and texture references of every slot in tex when the object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        for (int i = 0; i < tex.Length; i++)
        {
            tex[i].material = null;
            tex[i].mainTexture = null;
        }
    }

    /// <summary>
    /// Must be called before SwitchWindowCor. The view starts hidden, with panel and art at zero
    /// alpha. The template key is hidden so only its clones appear, and the per-frame frame shader
    /// update is started.
    /// </summary>
    public void Init( UIControl uiControl_, PnlTopUI pnlTopUi_ )
    {
        uiControl = uiControl_;
        pnlTopUi = pnlTopUi_;
        tex[(int)TEX.MAIN].alpha = 0;
        pnl.alpha = 0;
        transform.localScale = Vector3.one;
        wgtDetialKey.gameObject.SetActive( false );
        SetUse( BattleData.BATTLECARDDATA.USESTATE.USE_NOW );
        SetUse( true );
        StartCoroutine( UpdateCor() );
    }

    /// <summary>
    /// Runs for the object's lifetime. Every frame it copies the top panel's frame rate into the
    /// _Flip float of the frame texture's material. The null check skips frames before NGUI has
    /// built a draw call for that texture.
    /// </summary>
    IEnumerator UpdateCor()
    {
        while ( true )
        {
            if ( tex[(int)TEX.FRAME].drawCall != null )
            {
                tex[(int)TEX.FRAME].drawCall.dynamicMaterial.SetFloat(
                    "_Flip",
                    pnlTopUi.GetFrameRate()
                );
            }
            yield return null;
        }
    }

    public void SwitchWindowCor( WINDOW state_, BattleData.CARDDATA cData_ )
    {
        // The card data is stored first for every request, including SET_DATA, which only plays
        // the card-turn sound.
        basecardData = cData_;
        switch ( state_ )
        {
            case WINDOW.SET_DATA:
                ConnectControl.self.StartSe( SoundConfig.SE_Type.CARD_TURN, false );
                break;
            case WINDOW.WINDOW_IN:
                // A WINDOW_IN while already in is ignored, so two fade-ins never run at once.
                if ( windowState_ != WINDOW.WINDOW_IN )
                {
                    SwitchWindowState( state_ );
                    StartCoroutine( Window_In() );
                }
                break;
            case WINDOW.WINDOW_OUT:
                // WINDOW_OUT always records the state, which also makes a running Window_In exit
                // on its next frame.
                SwitchWindowState( state_ );
                StartCoroutine( Window_Out() );
                break;
            // Not stored in windowState_, so it does not stop Window_In. UpdateBaseKey issues this
            // request.
            case WINDOW.KEY_SCROLL:
                StartCoroutine( Key_Scroll() );
                break;
        }
    }

    void SwitchWindowState( WINDOW state_ )
    {
        windowState_ = state_;
    }

    /// <summary>
    /// Fades the panel and card art up to 1 over 0.2 s with Quartic_OUT easing. The view then stays
    /// open until the top panel asks to close, the button is released or WINDOW_OUT is requested.
    /// </summary>
    IEnumerator Window_In()
    {
        SetDetialTex();
        BattleData.CARDDATA cData_ = GetCardData();
        tex[(int)TEX.MAIN].alpha = 1f;
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;
        float pnlAlphaRate_ = 0;
        float texAlphaRate_ = 0;
        float subTime_ = GetSubTime();
        while ( true )
        {
            bool isPush_ = GetIsPushCheck();
            // nowTime_ is clamped at 0, so a delay from GetSubTime never yields a negative easing
            // time.
            float nowTime_ = Mathf.Max( 0f, Time.realtimeSinceStartup - startTime_ - subTime_ );
            pnlAlphaRate_ = EffectControl.self.GetEasing(
                EffectControl.EASING.Quartic_OUT,
                pnl.alpha,
                1,
                nowTime_,
                limitTime_
            );
            texAlphaRate_ = EffectControl.self.GetEasing(
                EffectControl.EASING.Quartic_OUT,
                tex[(int)TEX.MAIN].alpha,
                1,
                nowTime_,
                limitTime_
            );
            // Mathf.Max keeps alpha from going down, so easing from the current alpha cannot dim a
            // view that is already more visible.
            pnl.alpha = Mathf.Max( pnl.alpha, pnlAlphaRate_ );
            tex[(int)TEX.MAIN].alpha = Mathf.Max( tex[(int)TEX.MAIN].alpha, texAlphaRate_ );
            // The card is fetched again by its cdid every frame. When it differs from the shown
            // data, the view is rebuilt and the fade timer restarts with no delay.
            BattleData.CARDDATA connectData_ =
                ConnectControl.self.GetCardData( GetCdid() );

            if ( !cData_.Equals( connectData_ ) )
            {
                cData_ = connectData_;
                basecardData = cData_;
                SetDetialTex( false );
                startTime_ = Time.realtimeSinceStartup;
                subTime_ = 0;
            }

            // Closing on release or on a top-panel request goes back through pnlTopUi with
            // DETIAL_OUT. A WINDOW_OUT already requested just ends this loop, because
            // SwitchWindowCor has started Window_Out.
            if ( pnlTopUi.GetDetialCount() || isPush_ )
            {
                pnlTopUi.SwitchDetialCor( UIControl.TOP_STATE.DETIAL_OUT, cData_ );
                break;
            } else if ( windowState_ == WINDOW.WINDOW_OUT ) {
                break;
            }
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// Hides the frame at once and resets any card slot this view published, when CheckSendAccess
    /// allows. It then fades panel and art to 0 over 0.1 s.
    /// </summary>
    IEnumerator Window_Out()
    {
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.1f;

        tex[1].gameObject.SetActive( false );

        if ( CheckSendAccess() )
        {
            BattleData.SynchroData sData_ = ConnectControl.self.GetSynchroData(
                ConnectControl.STATUS.PLAYER
            );
            ConnectControl.self.SetSynhroData(
                sData_,
                BattleData.SynchroData.TYPE.RESET
            );
        }

        while ( true )
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            float rate_ = (nowTime_) / limitTime_;

            rate_ = EffectControl.self.GetEasing(
                EffectControl.EASING.Quartic_OUT,
                0,
                1,
                nowTime_,
                limitTime_
            );

            // Mathf.Min means this never raises alpha. A WINDOW_IN request ends the fade early and
            // leaves alpha where it stopped, for Window_In to raise again.
            pnl.alpha = Mathf.Min( pnl.alpha, 1 - rate_ );
            tex[(int)TEX.MAIN].alpha = Mathf.Min( tex[(int)TEX.MAIN].alpha, 1 - rate_ );

            // The loop ends once the eased rate reaches 1 or a WINDOW_IN request takes over.
            if ( rate_ >= 1 || windowState_ == WINDOW.WINDOW_IN )
            {
                break;
            }
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// Lays out the detail view for the current card data. It picks the owner and frame material,
    /// reports a player's hand card slot, and places the art on the left or right. It also sets the
    /// art texture and silence overlay, then rebuilds or hides the key list.
    /// </summary>
    void SetDetialTex( bool inF = true )
    {
        PnlBottomUI bottomUi_ = uiControl.GetPnlBottomUI();
        ConnectControl.STATUS status_ = ConnectControl.STATUS.PLAYER;
        int posHand = 0;
        Vector3 pos_ = Vector3.zero;
        Vector3 euler_ = Vector3.zero;
        BattleData.CARDDATA cData_ = GetCardData();
        BattleData.BATTLECARDDATA bData_ = cData_.GetBattleCardData();

        // The owner decides the frame material (player or enemy variant) and which side's field
        // value is read below.
        if ( bData_.GetUserID() == ConnectControl.self.GetMiD() )
        {
            status_ = ConnectControl.STATUS.PLAYER;
            tex[1].material = pnlTopUi.GetBaseMat( UIControl.TEX_STATE.SELECT_PLAYER_NOW );

        }
        else
        {
            BattleData.CARDDATA cData2_ = GetCardData();
            BattleData.BATTLECARDDATA bData2_ = cData2_.GetBattleCardData();
            if ( bData2_.GetUserID() != ConnectControl.self.GetMiD() )
            {
                status_ = ConnectControl.STATUS.ENEMY;
                tex[1].material = pnlTopUi.GetBaseMat( UIControl.TEX_STATE.SELECT_ENEMY_NOW );
            }
        }

        BattleData.CARDDATA cData3_ = GetCardData();
        BattleData.BATTLECARDDATA bData3_ = cData3_.GetBattleCardData();
        switch ( bData3_.GetPlaceState() )
        {
            case BattleData.BATTLECARDDATA.PLACESTATE.FIELD:
                // For a field card, posHand takes GetFieldCard for the owner's side; for a hand
                // card it stays 0.
                posHand = bottomUi_.GetFieldCard( (int)status_ );
                break;
            case BattleData.BATTLECARDDATA.PLACESTATE.HAND:
                posHand = 0;
                switch ( status_ )
                {
                    case ConnectControl.STATUS.PLAYER:
                        // Viewing one's own hand card publishes its hand index (GetLeftNum) and
                        // cdid as the NOW entry of the player's synchro data. Window_Out later
                        // sends RESET for it.
                        if ( CheckSendAccess() )
                        {
                            BattleData.SynchroData sData_ = ConnectControl.self.GetSynchroData(
                                ConnectControl.STATUS.PLAYER
                            );
                            sData_.SetAccessNum(
                                BattleData.SynchroData.NUM.NOW,
                                GetLeftNum()
                            );
                            sData_.SetCdid(
                                BattleData.SynchroData.NUM.NOW,
                                GetCdid()
                            );
                            ConnectControl.self.SetSynhroData(
                                sData_,
                                BattleData.SynchroData.TYPE.SEND
                            );
                        }
                        break;
                    case ConnectControl.STATUS.ENEMY:
                        break;
                }
                break;
        }

        // Example with a 1280-wide panel: detial_Pos is (-284.4, 0, 0) and the tilt is (0, -6, 3).
        // By default the art sits on the mirrored side at +284.4 with tilt (0, 6, -3). The key
        // holder always sits at the opposite x with the opposite y tilt.
        detial_Pos = new Vector3( -pnl.GetWindowSize().x / 4.5f, 0, 0 );
        detial_Euler = new Vector3( 0, -6, 3 );
        int hand_ = GetCardData().GetLeftNum();

        pos_ = detial_Pos * -1;
        euler_ = detial_Euler * -1;

        // With posHand 0 (hand cards), any non-negative index picks the left side. For a field
        // value of 5, integer division gives 2, so indices 2 and up go left. An open battle log
        // always keeps the art on the default side.
        if ( hand_ >= posHand / 2 &&
            !uiControl.GetUI_F( UIControl.UI_F.BATTLELOG_UI, ConnectControl.STATUS.MAX )
        )
        {
            pos_ = detial_Pos;
            euler_ = detial_Euler;
        }
        tex[(int)TEX.MAIN].mainTexture =
        ConnectControl.self.GetTexData( GetCardData().GetMID() ).GetTexture(
            BattleData.TEXDATA.TEX.HAND
        );

        tex[(int)TEX.MAIN].transform.localPosition = pos_;
        tex[(int)TEX.MAIN].transform.localRotation = Quaternion.Euler( euler_ );
        ObjKeyHolder.transform.localPosition = new Vector3( pos_.x * -1, 0, 0 );
        ObjKeyHolder.transform.localRotation = Quaternion.Euler( new Vector3( 0, euler_.y * -1, 0 ) );

        // The silence overlay follows GetSilentF on every rebuild.
        if ( GetSilentF() )
        {
            tex[(int)TEX.SILENT].gameObject.SetActive( true );
        } else {
            tex[(int)TEX.SILENT].gameObject.SetActive( false );
        }

        // Re-enables the frame that Window_Out hid.
        if ( !tex[1].gameObject.activeSelf ) { tex[1].gameObject.SetActive( true ); }
        SetLbl( true, true );

        // While the battle log UI is shown, the key list is hidden instead of rebuilt.
        if ( !uiControl.GetUI_F( UIControl.UI_F.BATTLELOG_UI, ConnectControl.STATUS.MAX ) )
        {
            UpdateBaseKey();
        } else {
            ResetBaseKey();
        }

    }

    /// <summary>
    /// Fills the key list from the card's detail keys. Each key kind has its own counter into its
    /// own array, so the n-th key of a kind takes that kind's n-th entry, wherever it sits in the
    /// list. Entries are stacked downward from the top of the scroll view. If the stack outgrows
    /// the view, Key_Scroll is started.
    /// </summary>
    void UpdateBaseKey()
    {
        UIScrollView sc_ = ObjKeyHolder.GetComponent<UIScrollView>();
        WgtDetialKey wgt_ = null;
        int baseKeysCount_ = baseKeys.Count;
        int keyCount_ = GetDetialKey().Length;
        int fromCount_ = 0;
        int statusCount_ = 0;
        int tokenCount_ = 0;
        int triggerCount_ = 0;
        int keyWordCount_ = 0;
        ConnectControl.STATUS[] statusArray_ = GetDetialStatus();
        long[] dKeyArray_ = GetDetialKey();
        string[] keyFrom_ = GetFrom();
        string[] keyStatus_ = GetStatus();
        string[] keyToken_ = GetToken();
        int[] keyTrigger_ = GetTriggers( 2 );
        long[] keyKeyWord_ = GetKeyWords( 3 );
        ConnectControl.PAYMENT_METHOD_OF_COST paymentMethodOfCost = GetPaymentMethodOfCost();
        long paymentMethodOfCostByUserId = GetPaymentMethodOfCostByUserId();
        long paymentMethodOfCostByCdid = GetPaymentMethodOfCostByCdid();

        // When the pool is too small, every key is filled and the missing widgets are cloned.
        // Otherwise the first keyCount_ widgets are refilled and the rest are switched OUT.
        bool add_ = (baseKeysCount_ < keyCount_) ? true : false;
        float js = 0;
        // Stacking starts 10 units below the view's top edge; for example, a view height of 400
        // gives y = 190.
        Vector3 pos_ = new Vector3( js, sc_.panel.GetViewSize().y / 2 - 10, 0 );
        Vector3 height_ = Vector3.zero;
        string console = "UpdateBaseKey::\n";

        if ( add_ )
        {
            for ( int i = 0; i < keyCount_; i++ )
            {
                // Default owner for the entry. FROM replaces it with GetFromStatus, and STATUS
                // with statusArray_ when that array has an entry at the current index.
                ConnectControl.STATUS kStatus_ = ( GetUserID() == ConnectControl.self.GetMiD() ) ?
                    ConnectControl.STATUS.PLAYER :
                    ConnectControl.STATUS.ENEMY;
                TCGCommon.CARDDETIAL kDetial_ = (TCGCommon.CARDDETIAL)dKeyArray_[i];
                TCGCommon.CARDKEYWORD kKeyWord_ = TCGCommon.CARDKEYWORD.MAX;
                TCGCommon.CARDTRIGGER kTrigger_ = TCGCommon.CARDTRIGGER.MAX;
                string setString_ = string.Empty;
                long cdidNum = GetCdid();
                switch ( (TCGCommon.CARDDETIAL)dKeyArray_[i] )
                {
                    case TCGCommon.CARDDETIAL.FROM:
                        setString_ = keyFrom_[fromCount_];
                        kStatus_ = GetFromStatus();
                        fromCount_++;
                        break;
                    case TCGCommon.CARDDETIAL.STATUS:
                        setString_ = keyStatus_[statusCount_];
                        kStatus_ = ( statusCount_ < statusArray_.Length ) ? statusArray_[statusCount_] : kStatus_;
                        statusCount_++;
                        break;
                    case TCGCommon.CARDDETIAL.TOKEN:
                        setString_ = keyToken_[tokenCount_];
                        tokenCount_++;
                        break;
                    case TCGCommon.CARDDETIAL.TRIGGER:
                        kTrigger_ = (TCGCommon.CARDTRIGGER)keyTrigger_[triggerCount_];
                        setString_ = GetTriggerString( kTrigger_ );
                        triggerCount_++;
                        break;
                    case TCGCommon.CARDDETIAL.KEYWORD:
                        kKeyWord_ = (TCGCommon.CARDKEYWORD)keyKeyWord_[keyWordCount_];
                        setString_ = GetKeyString( kKeyWord_ );
                        keyWordCount_++;
                        break;
                    // PAYMENT_METHOD_OF_COST leaves the text empty when no description string is
                    // produced.
                    case TCGCommon.CARDDETIAL.PAYMENT_METHOD_OF_COST:
                        var paymentMethodOfCostString = GetPaymentMethodOfCostString(paymentMethodOfCost,  paymentMethodOfCostByUserId, paymentMethodOfCostByCdid);
                        if ( !string.IsNullOrEmpty(paymentMethodOfCostString) )
                        {
                            setString_ = paymentMethodOfCostString;
                        }
                        break;
                }
                BattleData.DetialData data_ = new BattleData.DetialData(
                    kStatus_,
                    kDetial_,
                    kKeyWord_,
                    kTrigger_,
                    paymentMethodOfCost,
                    paymentMethodOfCostByUserId,
                    paymentMethodOfCostByCdid,
                    setString_,
                    cdidNum
                );
                // Indices past the pool clone the template under ObjKeyHolder and keep the clone
                // in baseKeys for later reuse.
                if ( i >= baseKeysCount_ )
                {
                    wgt_ = NGUITools.AddChild(
                        ObjKeyHolder,
                        wgtDetialKey.gameObject
                    ).GetComponent<WgtDetialKey>();
                    wgt_.Init( uiControl );
                    wgt_.InitParts( data_ );
                    // Each entry is centred in its slot: the position moves down half its height,
                    // the widget is placed, then it moves down another half. Example: from y 190,
                    // a 60-high entry is centred at 160 and the next one starts at 130.
                    pos_ -= wgt_.GetHeight() / 2f;
                    wgt_.SetPos( pos_ );
                    wgt_.SwitchWindow( WgtDetialKey.DETIALPARTS.IN );
                    baseKeys.Add( wgt_ );
                    console = console + "if(add_)::if(i >= baseKeysCount_)::Height::" + wgt_.GetHeight() + "::";

                } else {
                    wgt_ = baseKeys[i];
                    wgt_.InitParts( data_ );
                    pos_ -= wgt_.GetHeight() / 2f;
                    wgt_.SetPos( pos_ );
                    wgt_.SwitchWindow( WgtDetialKey.DETIALPARTS.IN );
                    console = console + "if(add_)::else(i >= baseKeysCount_)::Height::" + wgt_.GetHeight() + "::";
                }
                pos_ -= wgt_.GetHeight() / 2f;
                console = console + i.ToString() + "::" + pos_ + "\n";

            }
        } else {
            for ( int i = 0; i < baseKeysCount_; i++ )
            {
                wgt_ = baseKeys[i];
                // Surplus pooled widgets are only switched OUT, and only if they are still active.
                if ( i >= keyCount_ )
                {
                    if ( wgt_.gameObject.activeSelf )
                    {
                        wgt_.SwitchWindow( WgtDetialKey.DETIALPARTS.OUT );
                        console = console + "else(add_)if(i >= baseKeysCount_)::Height::" + wgt_.GetHeight() + "::";
                    }
                } else {
                    ConnectControl.STATUS kStatus_ = ( GetUserID() == ConnectControl.self.GetMiD() ) ?
                        ConnectControl.STATUS.PLAYER :
                        ConnectControl.STATUS.ENEMY;
                    TCGCommon.CARDDETIAL kDetial_ = (TCGCommon.CARDDETIAL)dKeyArray_[i];
                    TCGCommon.CARDKEYWORD kKeyWord_ = TCGCommon.CARDKEYWORD.MAX;
                    TCGCommon.CARDTRIGGER kTrigger_ = TCGCommon.CARDTRIGGER.MAX;
                    string keySetString_ = string.Empty;
                    long cdidNum = GetCdid();
                    switch ( (TCGCommon.CARDDETIAL)dKeyArray_[i] )
                    {
                        case TCGCommon.CARDDETIAL.FROM:
                            keySetString_ = keyFrom_[fromCount_];
                            kStatus_ = GetFromStatus();
                            fromCount_++;
                            break;
                        case TCGCommon.CARDDETIAL.STATUS:
                            keySetString_ = keyStatus_[statusCount_];
                            kStatus_ = ( statusCount_ < statusArray_.Length ) ? statusArray_[statusCount_] : kStatus_;
                            statusCount_++;
                            break;
                        case TCGCommon.CARDDETIAL.TOKEN:
                            keySetString_ = keyToken_[tokenCount_];
                            tokenCount_++;
                            break;
                        case TCGCommon.CARDDETIAL.TRIGGER:
                            kTrigger_ = (TCGCommon.CARDTRIGGER)keyTrigger_[triggerCount_];
                            keySetString_ = GetTriggerString( kTrigger_ );
                            triggerCount_++;
                            break;
                        case TCGCommon.CARDDETIAL.KEYWORD:
                            kKeyWord_ = (TCGCommon.CARDKEYWORD)keyKeyWord_[keyWordCount_];
                            keySetString_ = GetKeyString( kKeyWord_ );
                            keyWordCount_++;
                            break;
                    case TCGCommon.CARDDETIAL.PAYMENT_METHOD_OF_COST:
                        var paymentMethodOfCostString = GetPaymentMethodOfCostString(paymentMethodOfCost,  paymentMethodOfCostByUserId, paymentMethodOfCostByCdid);
                        if ( !string.IsNullOrEmpty(paymentMethodOfCostString) )
                        {
                            keySetString_ = paymentMethodOfCostString;
                        }
                        break;
                    }
                    BattleData.DetialData data_ = new BattleData.DetialData(
                        kStatus_,
                        kDetial_,
                        kKeyWord_,
                        kTrigger_,
                        paymentMethodOfCost,
                        paymentMethodOfCostByUserId,
                        paymentMethodOfCostByCdid,
                        keySetString_,
                        cdidNum
                    );
                    wgt_.InitParts( data_ );
                    pos_ -= wgt_.GetHeight() / 2f;
                    wgt_.SetPos( pos_ );
                    pos_ -= wgt_.GetHeight() / 2f;
                    wgt_.SwitchWindow( WgtDetialKey.DETIALPARTS.IN );
                    console = console + "else(add_)else(i >= baseKeysCount_)::Height::" + wgt_.GetHeight() + "::";
                }
                console = console + i.ToString() + "::" + pos_ + "\n";
            }
        }
        // Resets the scroll clipping and this object's y, so each rebuilt list starts at the top.
        sc_.panel.clipOffset = Vector2.zero;
        gameObject.transform.localPosition = new Vector3(
            gameObject.transform.localPosition.x,
            0,
            gameObject.transform.localPosition.z
        );
        TCGCommon.BattleDebugLog( console );
        // pos_ now holds the bottom of the stack. With a 400-high view, five 60-high entries end
        // at -110, inside the 200 half-height, so no scroll starts. Eight entries end at -290 and
        // start Key_Scroll.
        Vector3 resPos_ = pos_ - height_;
        Vector2 viewSize_ = sc_.panel.GetViewSize();
        float resPosY = Mathf.Abs( resPos_.y );
        float viewPosY = Mathf.Abs( viewSize_.y ) / 2f;
        if ( resPosY > viewPosY )
        {
            SwitchWindowCor( WINDOW.KEY_SCROLL, basecardData );
        }
    }

    /// <summary>
    /// Switches every active pooled key OUT without touching its content; used while the battle log
    /// UI is shown.
    /// </summary>
    void ResetBaseKey()
    {
        int baseKeysCount_ = baseKeys.Count;
        WgtDetialKey wgt_ = null;
        for ( int i = 0; i < baseKeysCount_; i++ )
        {
            wgt_ = baseKeys[i];
            if ( wgt_.gameObject.activeSelf )
            {
                wgt_.SwitchWindow( WgtDetialKey.DETIALPARTS.OUT );
            }
        }
    }

    /// <summary>
    /// Loops the key list through three phases sized by the pool count. limitTime_ is 0.5 s per
    /// pooled widget, and the scroll phase is 80% of it. Example with 5 widgets (2.5 s and 2.0 s):
    /// phase 0 holds at the top for 0.5 s, and phase 1 drags linearly to the end over 2.0 s, then
    /// holds until 2.5 s. Phase 2 eases back over 0.5 s with Exponential_OUT, and the cycle
    /// repeats.
    /// </summary>
    IEnumerator Key_Scroll()
    {
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = baseKeys.Count * 0.5f;
        float actionlimitTime_ = limitTime_ * 0.8f;
        UIScrollView sc_View_ = ObjKeyHolder.GetComponent<UIScrollView>();
        BattleData.CARDDATA cData_ = GetCardData();
        int count_ = 0;
        while ( true )
        {
            // A phase change skips the yield and resets startTime_, so the next phase begins in
            // the same frame at time 0.
            int checkCount_ = count_;
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            float rate_ = ( nowTime_ ) / limitTime_;
            float actionRate_ = 0;
            switch ( count_ )
            {
                case 0:
                    nowTime_ = Time.realtimeSinceStartup - startTime_;
                    rate_ = Mathf.Min( nowTime_ / ( limitTime_ - actionlimitTime_ ), 1 );
                    sc_View_.SetDragAmount( 0, 0, false );
                    if ( rate_ >= 1 )
                    {
                        count_ = 1;
                    }
                    break;
                case 1:
                    nowTime_ = Time.realtimeSinceStartup - startTime_;
                    rate_ = Mathf.Min( nowTime_ / limitTime_, 1 );
                    actionRate_ = Mathf.Min( nowTime_ / actionlimitTime_, 1 );
                    sc_View_.SetDragAmount( actionRate_, actionRate_, false );
                    if ( rate_ >= 1 )
                    {
                        count_ = 2;
                    }
                    break;
                case 2:
                    nowTime_ = Time.realtimeSinceStartup - startTime_;
                    rate_ = EffectControl.self.GetEasing(
                        EffectControl.EASING.Exponential_OUT,
                        0,
                        1,
                        nowTime_,
                        ( limitTime_ - actionlimitTime_ )
                    );
                    sc_View_.SetDragAmount( 1 - rate_, 1 - rate_, false );
                    if ( rate_ >= 1 )
                    {
                        count_ = 0;
                        startTime_ = Time.realtimeSinceStartup;
                    }
                    break;
                default:
                    break;
            }
            // Ends on a WINDOW_OUT request or when the shown card data changes. A rebuild for new
            // data starts its own scroll if needed.
            if ( windowState_ == WINDOW.WINDOW_OUT )
            {
                TCGCommon.BattleDebugLog(
                    "Key_Scroll::" + windowState_.ToString()
                );
                break;
            } else if ( !cData_.Equals( GetCardData() ) ) {
                break;
            } else if ( checkCount_ == count_ ) {
                yield return null;
            } else {
                startTime_ = Time.realtimeSinceStartup;
            }
        }
        yield break;
    }

    /// <summary>
    /// Delay subtracted from Window_In's fade clock. Each branch shown leaves it at 0.
    /// </summary>
    float GetSubTime()
    {
        float ret_ = 0;
        switch ( GetCardData().GetBattleCardData().GetPlaceState() )
        {
            case BattleData.BATTLECARDDATA.PLACESTATE.FIELD:
                break;
            case BattleData.BATTLECARDDATA.PLACESTATE.HAND:
                ret_ = 0.0f;
                break;
            default:
                break;
        }
        return ret_;
    }

    /// <summary>
    /// True once the left mouse button is no longer held while the card is in the hand or on the
    /// field, which closes Window_In. Cards in other places never close this way.
    /// </summary>
    bool GetIsPushCheck()
    {
        bool ret_ = false;
        switch ( GetCardData().GetBattleCardData().GetPlaceState() )
        {
            case BattleData.BATTLECARDDATA.PLACESTATE.HAND:
            case BattleData.BATTLECARDDATA.PLACESTATE.FIELD:
                bool mInput_ = Input.GetMouseButton( (int)MOUSE_STATUS.LEFT );
                if ( !mInput_ )
                {
                    ret_ = true;
                }
                break;
        }
        return ret_;
    }

    //表示しているカードの持ち主
    ConnectControl.STATUS STATUS
    {
        get { return GetUserID() == ConnectControl.self.GetMiD() ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY; }
    }

    /// <summary>
    /// True only for a card owned by this player outside the ENEMY phase. It gates both the SEND of
    /// the hand slot and its later RESET.
    /// </summary>
    bool CheckSendAccess()
    {
        bool ret_ = false;
        TCGCommon.PHASE nPhase_ = uiControl.GetNowPhase();
        if ( STATUS == ConnectControl.STATUS.PLAYER )
        {
            switch ( nPhase_ )
            {
                case TCGCommon.PHASE.ENEMY:
                    break;
                default:
                    ret_ = true;
                    break;
            }
        }
        return ret_;
    }
}
