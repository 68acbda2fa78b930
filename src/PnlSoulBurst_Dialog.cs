/*
 * Drives the player's soul burst confirmation dialog in battle. Init links it to the UI controller
 * and top UI and hides it. SwitchSoulBurst_DialogCor records the state and starts either the
 * opening or the closing coroutine. The opening coroutine refills sprites, labels and textures
 * from the player's PC data through TexInit, grows the frame in, then pulses the button textures,
 * replaying the whole sequence whenever the level changes. OnClickOk turns the result code from
 * ConnectControl into either closing the dialog or showing a caution dialog. The state field is
 * shared: the setter writes it and the running opening coroutine polls it on every pass to know
 * when to stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PnlSoulBurst_Dialog : MonoBehaviour
{
    /// <summary>
    /// Only DIALOG_IN and DIALOG_OUT start a coroutine in SwitchSoulBurst_DialogCor; MAX is only
    /// stored.
    /// </summary>
    public enum SOULBURST_DIALOG_STATE
    {
        DIALOG_IN,
        DIALOG_OUT,
        MAX
    }

    public enum OBJ
    {
        SPR_MAIN_FRAME,
        SPR_MAIN_BUTTON,
        SPR_SUB_BUTTON_L,
        SPR_SUB_BUTTON_R,
        SPR_CANCEL_BUTTON,
        LBL_EFFECT,

        MAX
    }

    /// <summary>
    /// Used as indices into lbl, and TexInit casts each loop index back to this enum, so the
    /// inspector array order must match.
    /// </summary>
    public enum LABEL
    {
        MAIN,
        TOKEN,
        LEVEL,

        MAX
    }

    /// <summary>
    /// Index order must match spr; GetWorldPos reads spr[1], which is MAIN_BUTTON.
    /// </summary>
    public enum SPRITE
    {
        MAIN_FRAME,
        MAIN_BUTTON,
        CLOSE_BUTTON,

        MAX
    }

    /// <summary>
    /// Index order must match tex; TOP and CENTER take materials from the center UI instead of
    /// being tinted.
    /// </summary>
    public enum TEXTURE
    {
        MAIN_BUTTON,
        SUB_BUTTON_L,
        SUB_BUTTON_R,
        TOP,
        CENTER,

        MAX
    }
    
    private UIControl               uiControl;
    private PnlTopUI                topUI;

    /// <summary>
    /// Read by the opening coroutine after every pass; setting DIALOG_OUT is what ends it.
    /// </summary>
    [SerializeField]
    private SOULBURST_DIALOG_STATE  state;

    [SerializeField]
    private UIPanel                 pnl;

    /// <summary>
    /// Sized from the enum MAX; every slot must be assigned, because TexInit and OnDestroy
    /// dereference each element without a null check.
    /// </summary>
    [SerializeField]
    private UISprite[]              spr = new UISprite[ (int)SPRITE.MAX ];

    [SerializeField]
    private UILabel[]               lbl = new UILabel[ (int)LABEL.MAX ];

    [SerializeField]
    private UITexture[]             tex = new UITexture[ (int)TEXTURE.MAX ];

    /// <summary>
    /// Drops the material and texture references on every UITexture, including the TOP and CENTER
    /// materials taken from the center UI's mesh renderers.
    /// </summary>
    private void OnDestroy()
    {
        for ( int i = 0; i < tex.Length; i++ )
        {
            tex[ i ].material = null;
            tex[ i ].mainTexture = null;
        }

    }

    /// <summary>
    /// Must run before any other call, since TexInit and GetSoulLvColor go through uiControl. The
    /// panel starts fully transparent and the object inactive until DIALOG_IN reactivates it.
    /// </summary>
    public void Init( UIControl uiControl_, PnlTopUI topUI_ )
    {
        uiControl   = uiControl_;
        topUI       = topUI_;

        pnl.alpha = 0.0f;

        TexInit( true );

        gameObject.SetActive( false );
    }

    /// <summary>
    /// Rebuilds all visuals from a single read of the player's PC data. The frame's y scale is
    /// collapsed to 0 so the opening animation can grow it back.
    /// </summary>
    private void TexInit( bool f_ )
    {
        BattleData.PCDATA   pcData  = ConnectControl.self.GetPcData( ConnectControl.STATUS.PLAYER );
        int soulPonlevel            = pcData.GetInt( BattleData.PCDATA.INTGER.PON_LEVEL );

        for ( int i = 0; i < spr.Length; i++ )
        {
            SPRITE      type    = ( SPRITE )i;
            UISprite    thisSpr = spr[ i ];

            switch ( type )
            {
                case SPRITE.MAIN_FRAME        : thisSpr.transform.localScale = new Vector3( 1.0f, 0.0f, 1.0f ); thisSpr.color = GetSoulLvColor( soulPonlevel ); break;
                case SPRITE.MAIN_BUTTON       : break;
                case SPRITE.CLOSE_BUTTON      : break;
            }

        }

        for ( int i = 0; i < lbl.Length; i++ )
        {
            LABEL       type    = ( LABEL )i;
            UILabel     thisLbl = lbl[ i ];

            switch ( type )
            {
                // Picks the main text by level 0 to 3; any other level leaves the label's previous
                // text unchanged.
                case LABEL.MAIN : 
                    switch ( pcData.GetInt( BattleData.PCDATA.INTGER.PON_LEVEL ) )
                    {
                        case 0: thisLbl.text = pcData.GetString( BattleData.PCDATA.STRING.SOULBURST_Lv0 ); break;
                        case 1: thisLbl.text = pcData.GetString( BattleData.PCDATA.STRING.SOULBURST_Lv1 ); break;
                        case 2: thisLbl.text = pcData.GetString( BattleData.PCDATA.STRING.SOULBURST_Lv2 ); break;
                        case 3: thisLbl.text = pcData.GetString( BattleData.PCDATA.STRING.SOULBURST_Lv3 ); break;
                    }
                    break;

                case LABEL.TOKEN        : 
                    // Country is stored as a long and cast to the enum. Only SHEDO shows token
                    // text, and at level 0 even SHEDO shows nothing.
                    TCGCommon.COUNTRY country = ( TCGCommon.COUNTRY ) pcData.GetLong( BattleData.PCDATA.LONG.CONTRY_ID );

                    switch ( country )
                    {
                        case TCGCommon.COUNTRY.SHEDO:
                            switch ( pcData.GetInt( BattleData.PCDATA.INTGER.PON_LEVEL ) )
                            {
                                case 0: thisLbl.text = string.Empty; break;
                                case 1: thisLbl.text = pcData.GetString( BattleData.PCDATA.STRING.TOKEN_Lv1 ); break;
                                case 2: thisLbl.text = pcData.GetString( BattleData.PCDATA.STRING.TOKEN_Lv2 ); break;
                                case 3: thisLbl.text = pcData.GetString( BattleData.PCDATA.STRING.TOKEN_Lv3 ); break;
                            }
                            break;

                        default :
                            thisLbl.text    = string.Empty;
                            break;
                    }


                    break;

                case LABEL.LEVEL        : 
                    int soulLevel = pcData.GetInt( BattleData.PCDATA.INTGER.PON_LEVEL );
                    thisLbl.text = soulLevel.ToString();
                    break;
            }

        }

        for ( int i = 0; i < tex.Length; i++ )
        {
            TEXTURE     type        = ( TEXTURE )i;
            UITexture   thisTex     = tex[ i ];

            switch ( type )
            {
                // Button textures start invisible and tinted with the level color; phase 1 of the
                // opening coroutine then drives their alpha.
                case TEXTURE.MAIN_BUTTON : 
                    thisTex.alpha = 0.0f; 
                    thisTex.color = GetSoulLvColor( soulPonlevel );
                    break;

                case TEXTURE.SUB_BUTTON_L: 
                case TEXTURE.SUB_BUTTON_R:
                    thisTex.alpha = 0.0f; 
                    thisTex.color = GetSoulLvColor( soulPonlevel );
                    break;

                // Borrows the material of the center UI's soul top mesh. The object is deactivated
                // and reactivated around the assignment, the same toggle the opening coroutine
                // repeats every frame.
                case TEXTURE.TOP:
                    Material            topMat      = null;
                    PnlCenterUI         centerUI    = uiControl.GetPnlCenterUI();
                    GameObject          soulTop     = centerUI.GetGameObj( PnlCenterUI.OBJ_POS.MESH_SOUL_TOP, 0 );
                    topMat = soulTop.GetComponent< MeshRenderer >().material;

                   
                    thisTex.gameObject.SetActive( false );
                    thisTex.material = topMat;
                    thisTex.gameObject.SetActive( true );

                    break;

                case TEXTURE.CENTER:
                    Material            gateMat     = null;
                    PnlCenterUI         gateUI      = uiControl.GetPnlCenterUI();
                    GameObject          soulGate    = gateUI.GetGameObj( PnlCenterUI.OBJ_POS.MESH_SOUL_CENTER, 0 );

                    gateMat = soulGate.GetComponent< MeshRenderer >().material;
                   

                    thisTex.gameObject.SetActive( false );
                    thisTex.material = gateMat;
                    thisTex.gameObject.SetActive( true );


                    break;
            }
        }
        
    }

    /// <summary>
    /// Only logs and stores the state; a running opening coroutine picks up the change on its next
    /// pass.
    /// </summary>
    public void SwitchSoulBurst_DialogState( SOULBURST_DIALOG_STATE state_ )
    {
        TCGCommon.BattleDebugLog( "SwitchSoulBurst_DialogState::" + state_.ToString() );
        state = state_;
    }

    /// <summary>
    /// For DIALOG_IN the object is activated first, because Unity cannot start a coroutine on an
    /// inactive GameObject. DIALOG_OUT does not stop the opening coroutine: that coroutine leaves
    /// on its next pass, so during that pass it can still write alpha or scale in the same frame as
    /// the closing one.
    /// </summary>
    public void SwitchSoulBurst_DialogCor( SOULBURST_DIALOG_STATE state_ )
    {
        SwitchSoulBurst_DialogState( state_ );
        
        switch ( state )
        {
            case SOULBURST_DIALOG_STATE.DIALOG_IN :
                gameObject.SetActive( true );
                StartCoroutine( SoulBurst_Dialog_In() );
                break;

            case SOULBURST_DIALOG_STATE.DIALOG_OUT:
                StartCoroutine( SoulBurst_Dialog_Out() );
                break;
        }
    }



    /// <summary>
    /// Registers OnClickCancel for the Android back button; the closing coroutine pops it again.
    /// </summary>
    private IEnumerator SoulBurst_Dialog_In()
    {
        AndroidBackButtonMgr.self.Push( this, "OnClickCancel" );

        float   startTime_  = Time.realtimeSinceStartup;
        Vector3 baseVec3_   = new Vector3( 1.0f, 0.0f, 1.0f );
        Vector3 ChangeVec3_ = new Vector3( 1.0f, 1.0f, 1.0f );

        TexInit( false );

        BattleData.PCDATA   pData_  = ConnectControl.self.GetPcData( ConnectControl.STATUS.PLAYER );
        int                 level_  = pData_.GetInt( BattleData.PCDATA.INTGER.PON_LEVEL );

        float               rate_   = 0.0f;

        int                 count_  = 0;

        // count_ is the phase: 0 grows the frame in over 0.2 seconds, 1 pulses the buttons until
        // the level changes, and 2 rebuilds and returns to 0.
        while( true )
        {
            float   nowTime_    = Time.realtimeSinceStartup - startTime_;

            int     oldCount_   = count_;

            switch ( count_ )
            {
                case 0:
                    // For example, at 0.1 seconds rate is 0.5, the sine of 90 degrees times 0.5
                    // adds 0.5, and the lerped y of 0.5 becomes 1.0. The frame overshoots mid-way
                    // and settles at y 1 when rate reaches 1 and the sine returns to about 0.
                    rate_ = Mathf.Min( nowTime_ / 0.2f, 1.0f );

                    float   deg_    = 180.0f * rate_;
                    float   sin_    = Mathf.Sin( deg_ * Mathf.Deg2Rad ) * 0.5f;

                    Vector3 nowVec3_ = Vector3.Lerp( baseVec3_, ChangeVec3_, rate_ );
                    nowVec3_ += Vector3.up * sin_;

                    pnl.alpha = rate_;
                    spr[ (int)SPRITE.MAIN_FRAME ].transform.localScale = nowVec3_;

                    if ( rate_ >= 1.0f )
                    {
                        count_      = 1;
                        startTime_  = Time.realtimeSinceStartup;
                    }
                    break;

                case 1:
                    // The alpha follows a half sine of the top UI's frame rate: a rate of 0.5
                    // gives full alpha, and 0 or 1 gives none. All three button textures share the
                    // same value.
                    rate_           = topUI.GetFrameRate();
                    float   topEff  = 180.0f * rate_;
                    float   sinEff  = Mathf.Sin( topEff * Mathf.Deg2Rad );
                    tex[ (int)TEXTURE.MAIN_BUTTON ].alpha   = sinEff;
                    tex[ (int)TEXTURE.SUB_BUTTON_L ].alpha  = sinEff;
                    tex[ (int)TEXTURE.SUB_BUTTON_R ].alpha  = sinEff;

                    // Compares against pData_ refreshed at the end of the previous pass. A change
                    // sends the loop to phase 2, which calls TexInit and replays the grow-in with
                    // the new level's colors and texts.
                    if ( level_ != pData_.GetInt( BattleData.PCDATA.INTGER.PON_LEVEL ) )
                    {
                        level_      = pData_.GetInt( BattleData.PCDATA.INTGER.PON_LEVEL );
                        count_      = 2;
                        startTime_  = Time.realtimeSinceStartup;
                    }

                    // Toggles TOP and CENTER off and on every frame in phase 1, matching the
                    // toggle TexInit does around the material assignment.
                    tex[ (int)TEXTURE.TOP ].gameObject.SetActive( false );
                    tex[ (int)TEXTURE.CENTER ].gameObject.SetActive( false );
                    tex[ (int)TEXTURE.TOP ].gameObject.SetActive( true );
                    tex[ (int)TEXTURE.CENTER ].gameObject.SetActive( true );

                    break;

                case 2:
                    TexInit( false );

                    count_ = 0;
                    startTime_ = Time.realtimeSinceStartup;
                    break;
            }

            // Fetches the PC data again so the level check in phase 1 sees the latest value.
            pData_  = ConnectControl.self.GetPcData( ConnectControl.STATUS.PLAYER );

            if ( state == SOULBURST_DIALOG_STATE.DIALOG_OUT ) break; 

            if ( count_ == 3 ) break;

            // Waits a frame only when the phase did not change, so a new phase starts running in
            // the same frame.
            if ( oldCount_ == count_ ) yield return null;
        }

        yield break;

    }

    /// <summary>
    /// Pops the back button entry, then shrinks the frame's y scale to 0 and fades the panel out
    /// over 0.2 seconds with a quartic ease. The loop ends only once GetEasing returns at least 1,
    /// after which the object is deactivated.
    /// </summary>
    private IEnumerator SoulBurst_Dialog_Out()
    {
        AndroidBackButtonMgr.self.Pop();

        float   startTime_ = Time.realtimeSinceStartup;

        float   limitTime_ = 0.2f;

        Vector3 baseVec3_   = new Vector3( 1.0f, 1.0f, 1.0f );
        Vector3 ChangeVec3_ = new Vector3( 1.0f, 0.0f, 1.0f );

        while ( true )
        {
            float   nowTime_    = Time.realtimeSinceStartup - startTime_;
            float   rate_       = EffectControl.self.GetEasing( EffectControl.EASING.Quartic_IN, 0.0f, 1.0f, nowTime_, limitTime_ ); 

            Vector3 nowVec3_ = Vector3.Lerp( baseVec3_, ChangeVec3_, rate_ );

            pnl.alpha = 1.0f - rate_;
            spr[ ( int )SPRITE.MAIN_FRAME ].transform.localScale = nowVec3_;

            if ( rate_ >= 1.0f ) break; 

            yield return null;
        }

        gameObject.SetActive( false );

        yield break;
    }
    
    /// <summary>
    /// Does nothing unless the soul burst dialog UI flag is set. Codes 0 and 100 both close the
    /// dialog, set the SELECT_WAS special state and play the SE, but only 0 also starts the PON
    /// send. Codes 1, 6 and 101 show the generic not-usable caution, 2 to 5 show their own
    /// cautions, and any other code does nothing.
    /// </summary>
    public void OnClickOk()
    {
        if ( uiControl.GetUI_F( UIControl.UI_F.SOULBURST_DIALOG_UI, ConnectControl.STATUS.MAX ) )
        {
            switch ( ConnectControl.self.GetSoulBurstUse( ConnectControl.STATUS.PLAYER ) )
            {
                case 0  :

                    // Places the tap effect at the world point under the current mouse or touch
                    // position.
                    Vector3     worldPos    = CollControl.self.GetCollBase().GetPos( Input.mousePosition );
                    EffectControl.self.StartClientEffect( EffectControl.EFFECT_CLIENT.TAPEFFECT, worldPos );

                    uiControl.SwitchUI( UIControl.UI_STATE.SOULBURST_DIALOG_OUT, ConnectControl.STATUS.MAX );
                    ConnectControl.self.SetSpecailState( (int)ConnectControl.STATUS.PLAYER, (int)BattleData.PCDATA.SPECIALSTATE.SELECT_WAS, true );
                    ConnectControl.self.StartSe( SoundConfig.SE_Type.SOUL_BURST_B, false );

                    uiControl.SwitchSendCor( UIControl.SEND_STATE.PON );

                    break;

                case 1  :
                    uiControl.SetCautionDialog( PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.NOT_USE ); // 通常エラー
                    break;

                case 2  :
                    uiControl.SetCautionDialog( PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.SOULBURST_ONCE );
                    break;

                case 3  :
                    uiControl.SetCautionDialog( PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.SOULBURST_IMPROPER );
                    break;
                
                case 4  :
                    uiControl.SetCautionDialog( PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.SOULBURST_00 );
                    break;
                
                case 5  :
                    uiControl.SetCautionDialog( PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ERRORNOT_USE );  // 使用失敗　オンライン時
                    break;

                case 6 :
                    uiControl.SetCautionDialog( PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.NOT_USE ); // 通常エラー
                    break;

                case 100                :

                    Vector3     worldPos2    = CollControl.self.GetCollBase().GetPos( Input.mousePosition );
                    EffectControl.self.StartClientEffect( EffectControl.EFFECT_CLIENT.TAPEFFECT, worldPos2 );

                    uiControl.SwitchUI( UIControl.UI_STATE.SOULBURST_DIALOG_OUT, ConnectControl.STATUS.MAX );
                    ConnectControl.self.SetSpecailState( (int)ConnectControl.STATUS.PLAYER, (int)BattleData.PCDATA.SPECIALSTATE.SELECT_WAS, true );
                    ConnectControl.self.StartSe( SoundConfig.SE_Type.SOUL_BURST_B, false );

                    break;

                case 101   :
                    uiControl.SetCautionDialog( PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.NOT_USE ); // 通常エラー
                    break;
            }
        }
    }

    /// <summary>
    /// Also reached through the Android back button registered by the opening coroutine. Like
    /// OnClickOk, it is ignored while the dialog UI flag is off.
    /// </summary>
    public void OnClickCancel()
    {
        if ( uiControl.GetUI_F( UIControl.UI_F.SOULBURST_DIALOG_UI, ConnectControl.STATUS.MAX ) )
        {
            uiControl.SwitchUI( UIControl.UI_STATE.SOULBURST_DIALOG_OUT, ConnectControl.STATUS.MAX );
            ConnectControl.self.StartSe( SoundConfig.SE_Type.WINDOW_CLOSE, false );
        }
    }

    /// <summary>
    /// Levels 1 to 3 map to their own color states, with level 3 using the _BASE entry. Level 0 and
    /// any out-of-range level fall back to the MAX color state.
    /// </summary>
    public Color GetSoulLvColor( int soulLv_ )
    {
        Color       color       = uiControl.GetColorState( UIControl.COLORSTATE.MAX );

        switch ( soulLv_ )
        {
            case 1: color = uiControl.GetColorState( UIControl.COLORSTATE.SOUL_LV_01 ); break;
            case 2: color = uiControl.GetColorState( UIControl.COLORSTATE.SOUL_LV_02 ); break;
            case 3: color = uiControl.GetColorState( UIControl.COLORSTATE.SOUL_LV_03_BASE ); break;
        }

        return color;
    }

    /// <summary>
    /// Only SOUL_BURST_DIALOG_POS is handled; other states return the zero vector. The main
    /// button's y is scaled by 1.2, so y 10 gives 12, while a negative y moves further down, so -10
    /// gives -12.
    /// </summary>
    public Vector3 GetWorldPos( PnlTopUI.WORLD_POS state_ )
    {
        Vector3     basePos = Vector3.zero;

        switch ( state_ )
        {
            case PnlTopUI.WORLD_POS.SOUL_BURST_DIALOG_POS  :
                basePos     = spr[ 1 ].transform.position;
                basePos     = new Vector3( basePos.x, basePos.y + basePos.y / 5.0f, basePos.z );
                break;
        }

        return basePos;
    }
}
