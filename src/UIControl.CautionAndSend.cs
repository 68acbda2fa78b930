/*
 * Drives the battle caution dialogs and the card-send flows of UIControl. CheckCautionDialog is a
 * coroutine that polls ConnectControl.self every frame, turns its status into flags, and opens or
 * closes PnlBattleCaution_Dialog states only when a flag changes. CheckCautionState sets the same
 * dialogs directly for a given side. EndCommond and EndApi refresh the center and bottom panels
 * from each side's BattleData.PCDATA. SwitchSendCor starts one send coroutine per SEND_STATE and
 * stores its handle in sendcor. Each send coroutine is a per-frame state machine that calls
 * StartApi, starts hand and center animations, waits for the center panel to finish, and sets
 * sendcor back to null when it exits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static TCGCommon;

public partial class UIControl : MonoBehaviour
{
    /********************************************************************
	 * コルーチン処理
	 ********************************************************************/
    IEnumerator CheckCautionDialog()
    {
        // Current and previous frame values for each caution flag, indexed by CAUTION_F. Comparing
        // the two gives rising, held and falling edges, so a dialog is opened or closed once
        // rather than every frame. Both arrays start all false, so a flag that is already true on
        // the first frame counts as rising.
        bool[] isF_ = new bool[(int)UIControl.CAUTION_F.MAX];
        bool[] isF_Old_ = new bool[(int)UIControl.CAUTION_F.MAX];

        // Runs for the coroutine's lifetime, one pass per frame through the yield at the bottom.
        while (true)
        {
            // When ConnectControl.self is null every flag reads false. Any flag that was set last
            // frame then produces a falling edge, and its dialog is closed.
            isF_[(int)UIControl.CAUTION_F.TURN] = ConnectControl.self == null ? false : ConnectControl.self.GetTurnMID();
            isF_[(int)UIControl.CAUTION_F.PLAYER_DROP] = ConnectControl.self == null ? false : ConnectControl.self.GetErrorTypeF(1);
            isF_[(int)UIControl.CAUTION_F.ENEMY_DROP] = ConnectControl.self == null ? false : ConnectControl.self.GetErrorTypeF(2);
            isF_[(int)UIControl.CAUTION_F.CONNECT] = ConnectControl.self == null ? false : !ConnectControl.self.GetConnectEnd();
            // MIDDLE_ERROR and MIDDLE split on the parity of the main wait count. With a count of
            // 3, MIDDLE_ERROR is true and MIDDLE is false. With 4, MIDDLE_ERROR is false and
            // MIDDLE is true only if commands and the connection have both ended.
            isF_[(int)UIControl.CAUTION_F.MIDDLE_ERROR] = ConnectControl.self == null ? false : ConnectControl.self.GetMainConnectWaitCount() % 2 == 1;
            isF_[(int)UIControl.CAUTION_F.MIDDLE] = ConnectControl.self == null ? false : (ConnectControl.self.GetCommondEnd() && ConnectControl.self.GetConnectEnd() && ConnectControl.self.GetMainConnectWaitCount() % 2 == 0);
            isF_[(int)UIControl.CAUTION_F.API_ERROR] = ConnectControl.self == null ? false : ConnectControl.self.GetErrorTypeF(0);

            // The loop starts at index 1, so the flag with value 0 gets no case here and its old
            // value stays false; it is only read through isF_. isF_Old_ is written at the end of
            // each index, so for indices after API_ERROR the two API_ERROR edge flags compare
            // against this frame's value.
            for (int i = 1; i < isF_.Length; i++)
            {
                // Wake is false-to-true, wait is true-to-true and end is true-to-false, each for
                // the flag at index i. No case below reads isWaitF_.
                bool isWakeF_ = !isF_Old_[i] && isF_[i];
                bool isWaitF_ = isF_Old_[i] && isF_[i];
                bool isEndF_ = isF_Old_[i] && !isF_[i];
                // isErrorWakeF_ holds while API_ERROR was set last frame and still is;
                // isErrorEndF_ holds when API_ERROR has just cleared. CONNECT and MIDDLE_ERROR use
                // them to hide their dialog while the API error lasts and to open it again once
                // the error clears.
                bool isErrorWakeF_ = isF_Old_[(int)UIControl.CAUTION_F.API_ERROR] && isF_[(int)UIControl.CAUTION_F.API_ERROR];
                bool isErrorEndF_ = isF_Old_[(int)UIControl.CAUTION_F.API_ERROR] && !isF_[(int)UIControl.CAUTION_F.API_ERROR];

                switch ((UIControl.CAUTION_F)i)
                {
                    // Drop dialogs follow their own flag directly: they open on the rising edge
                    // and close on the falling edge.
                    case UIControl.CAUTION_F.PLAYER_DROP:
                        if (isWakeF_)
                        {
                            SetCautionDialog(
                                PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.PLAYER_DROP_NOW
                                );
                        }
                        if (isEndF_)
                        {
                            SetCautionDialog(
                                PnlBattleCaution_Dialog.STATE.WINDOW_OUT, PnlBattleCaution_Dialog.MAINSTATUS.PLAYER_DROP_NOW
                                );
                        }
                        break;
                    case UIControl.CAUTION_F.ENEMY_DROP:
                        if (isWakeF_)
                        {
                            SetCautionDialog(
                                PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ENEMY_DROP_NOW
                                );
                        }
                        if (isEndF_)
                        {
                            SetCautionDialog(
                                PnlBattleCaution_Dialog.STATE.WINDOW_OUT, PnlBattleCaution_Dialog.MAINSTATUS.ENEMY_DROP_NOW
                                );
                        }
                        break;
                    // The TURN flag picks which side's connect dialog is used. Closing makes the
                    // same choice, so the dialog that was opened is the one closed, provided TURN
                    // has not changed in between.
                    case UIControl.CAUTION_F.CONNECT:
                        if (isWakeF_ || isErrorEndF_)
                        {
                            if (isF_[(int)UIControl.CAUTION_F.TURN])
                            {
                                SetCautionDialog(
                                    PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.PLAYER_CONNECT_NOW
                                    );
                            }
                            else
                            {
                                SetCautionDialog(
                                    PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ENEMY_CONNECT_NOW
                                    );
                            }
                        }
                        if (isEndF_ || isErrorWakeF_)
                        {
                            if (isF_[(int)UIControl.CAUTION_F.TURN])
                            {
                                SetCautionDialog(
                                    PnlBattleCaution_Dialog.STATE.WINDOW_OUT, PnlBattleCaution_Dialog.MAINSTATUS.PLAYER_CONNECT_NOW
                                    );
                            }
                            else
                            {
                                SetCautionDialog(
                                    PnlBattleCaution_Dialog.STATE.WINDOW_OUT, PnlBattleCaution_Dialog.MAINSTATUS.ENEMY_CONNECT_NOW
                                    );
                            }
                        }
                        break;
                    // MIDDLE_ERROR uses the opposite mapping to CONNECT: TURN true shows
                    // ENEMY_CONNECT_NOW and TURN false shows PLAYER_CONNECT_NOW.
                    case UIControl.CAUTION_F.MIDDLE_ERROR:
                        if (isWakeF_ || isErrorEndF_)
                        {
                            if (isF_[(int)UIControl.CAUTION_F.TURN])
                            {
                                SetCautionDialog(
                                    PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ENEMY_CONNECT_NOW
                                    );
                            }
                            else
                            {
                                // In the TURN-false branch the player dialog opens only while
                                // GetCheckDialogF is false. Closing has no such check.
                                if (ConnectControl.self.GetCheckDialogF() == false)
                                {
                                    SetCautionDialog(
                                        PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.PLAYER_CONNECT_NOW
                                        );
                                }
                            }
                        }
                        if (isEndF_ || isErrorWakeF_)
                        {
                            if (isF_[(int)UIControl.CAUTION_F.TURN])
                            {
                                SetCautionDialog(
                                    PnlBattleCaution_Dialog.STATE.WINDOW_OUT, PnlBattleCaution_Dialog.MAINSTATUS.ENEMY_CONNECT_NOW
                                    );
                            }
                            else
                            {
                                SetCautionDialog(
                                    PnlBattleCaution_Dialog.STATE.WINDOW_OUT, PnlBattleCaution_Dialog.MAINSTATUS.PLAYER_CONNECT_NOW
                                    );
                            }
                        }
                        break;
                    // MIDDLE only ever opens a dialog, on its rising edge or when an API error
                    // clears. It shows ENEMY_TURN_NOW when TURN is false and the phase is neither
                    // BEGIN nor MULLIGUN. Nothing in this coroutine closes that dialog; the ENEMY
                    // branch of CheckCautionState can close it.
                    case UIControl.CAUTION_F.MIDDLE:
                        if (isWakeF_ || isErrorEndF_)
                        {
                            if (!isF_[(int)UIControl.CAUTION_F.TURN])
                            {
                                bool isBegin_ = GetNowPhase() == TCGCommon.PHASE.BEGIN;
                                bool isMulligun_ = GetNowPhase() == TCGCommon.PHASE.MULLIGUN;
                                if (!isBegin_ && !isMulligun_)
                                {
                                    SetCautionDialog(
                                        PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ENEMY_TURN_NOW
                                        );
                                }
                            }
                        }
                        break;
                }
                // Stored after the switch so that next frame's edges compare against this frame.
                isF_Old_[i] = isF_[i];
            }
            // Waits one frame before polling again.
            yield return null;
        }
    }

    /// <summary>
    /// Sets the caution dialogs at once for one side instead of waiting for edges. An API error
    /// takes priority: the player connect dialog is closed and a drop dialog is shown, with player
    /// drop checked before enemy drop. Otherwise the player drop dialog is closed and state_ picks
    /// the branch. In that branch endF_ closes that side's dialog and connectF_ forces the enemy
    /// connect dialog. States other than PLAYER and ENEMY change nothing beyond closing the player
    /// drop dialog.
    /// </summary>
    public void CheckCautionState(ConnectControl.STATUS state_, bool endF_ = false, bool connectF_ = false)
    {
        var pnlTopUI = GetPnlTopUI();

        // Each flag reads false when ConnectControl.self is null. For example, with self null,
        // state_ ENEMY and both optional flags false, the ENEMY branch skips the turn dialog.
        // Because the connection does not count as ended, it opens ENEMY_CONNECT_NOW.
        bool isMainCorEnd = ConnectControl.self == null ? false : ConnectControl.self.GetMainCorEnd();
        bool isEndCommond = ConnectControl.self == null ? false : ConnectControl.self.GetCommondEnd();
        bool isConnectEnd = ConnectControl.self == null ? false : ConnectControl.self.GetConnectEnd();
        bool isMainCorEnd2 = ConnectControl.self == null ? false : GetCorEnd();
        bool isErrorAPI = ConnectControl.self == null ? false : ConnectControl.self.GetErrorTypeF(0);

        if (isErrorAPI) 
        {
            SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_OUT, PnlBattleCaution_Dialog.MAINSTATUS.PLAYER_CONNECT_NOW);

            bool isDropF = ConnectControl.self == null ? false : ConnectControl.self.GetErrorTypeF(1);
            bool isDropF2 = ConnectControl.self == null ? false : ConnectControl.self.GetErrorTypeF(2);
            if (isDropF)
            {
                SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.PLAYER_DROP_NOW);
            }
            else if (isDropF2)
            {
                SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ENEMY_DROP_NOW);
            }
        }
        else
        {
            // Only the player drop dialog is closed here; the enemy drop dialog is left as it is.
            SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_OUT, PnlBattleCaution_Dialog.MAINSTATUS.PLAYER_DROP_NOW);

            switch (state_)
            {
                case ConnectControl.STATUS.PLAYER:
                    // endF_ closes the player connect dialog whatever the connection state is.
                    if (endF_)
                    {
                        SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_OUT, PnlBattleCaution_Dialog.MAINSTATUS.PLAYER_CONNECT_NOW);
                    }
                    else
                    {
                        // For the player side, the connect dialog stays open until the connection
                        // reports that it has ended.
                        if (!isConnectEnd)
                        {
                            SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.PLAYER_CONNECT_NOW);
                        }
                        else
                        {
                            SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_OUT, PnlBattleCaution_Dialog.MAINSTATUS.PLAYER_CONNECT_NOW);
                        }
                    }
                    break;

                case ConnectControl.STATUS.ENEMY:
                    // endF_ closes ENEMY_TURN_NOW. The enemy connect dialog is not closed in this
                    // branch.
                    if (endF_)
                    {
                        SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_OUT, PnlBattleCaution_Dialog.MAINSTATUS.ENEMY_TURN_NOW);
                    }
                    else
                    {
                        // The order sets the priority. An explicit connectF_ wins first. Next
                        // comes the enemy turn dialog once the main coroutine and commands have
                        // both ended. Then the connect dialog shows while the connection is still
                        // open. With none of these, the turn dialog is closed.
                        if (connectF_)
                        {
                            SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ENEMY_CONNECT_NOW);
                        }
                        else if (isMainCorEnd && isEndCommond)
                        {
                            SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ENEMY_TURN_NOW);
                        }
                        else if (!isConnectEnd)
                        {
                            SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ENEMY_CONNECT_NOW);
                        }
                        else
                        {
                            SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_OUT, PnlBattleCaution_Dialog.MAINSTATUS.ENEMY_TURN_NOW);
                        }
                    }
                    break;
            }
        }
    }

    /********************************************************************
     * 終了演出
     ********************************************************************/
    /* ターン終了状態を作る */
    public void EndCommond()
    {
        // Rebuilds the turn-end UI in several steps. It picks the OK or NG end state for the
        // center panel by phase, recolours both deck frames by remaining deck size, and toggles
        // trap and recover effects for each side. The deck step reads ConnectControl.self
        // directly; the trap and recover steps run only when it is set.
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        PnlBottomUI bottomUI_ = GetPnlBottomUI();

        // 操作待ち枠のクリア
        UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);

        // 継続完了条件取得
        switch (GetNowPhase())
        {
            // MULLIGUN and REBOOT always end with TURN_NG_END, whatever the use counts are.
            case TCGCommon.PHASE.MULLIGUN:
            case TCGCommon.PHASE.REBOOT:
                centerUI_.SwitchUI(UIControl.UI_STATE.TURN_NG_END);
                break;
            // In every phase not listed, the turn ends OK only when both the center and bottom
            // panels report a use count of 0. For example, counts of 0 and 2 give TURN_NG_END.
            default:
                bool isMain = centerUI_.GetUseCount() == 0;
                bool isBmain = bottomUI_.GetUseCount() == 0;
                // 操作ブロック解除
                if (isMain && isBmain)
                {
                    centerUI_.SwitchUI(UIControl.UI_STATE.TURN_OK_END);
                }
                else
                {
                    centerUI_.SwitchUI(UIControl.UI_STATE.TURN_NG_END);
                }
                break;

            // Tutorial phases leave the center panel's end state untouched.
            case TCGCommon.PHASE.TUTORIAL_01:
            case TCGCommon.PHASE.TUTORIAL_02:
            case TCGCommon.PHASE.TUTORIAL_03:
            case TCGCommon.PHASE.TUTORIAL_04:
            case TCGCommon.PHASE.TUTORIAL_05:
                break;
        }

        // ターン終了時にデッキが5枚以下ならフレーム枠を黄色と赤色にする
        BattleData.PCDATA pcData_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
        // The player's deck count is checked against thresholds. A count of 0 or less hides the
        // deck sleeve and sets DECK_FRAME_NONE. A count of 1 to 5 sets DANGER, and 6 to 10 sets
        // CAUTION. A count of 11 or more makes no call, so the frame keeps its previous colour
        // state. The enemy frame argument is MAX here, and the user frame argument is MAX in the
        // enemy block below.
        int deckSize_ = pcData_.GetInt(BattleData.PCDATA.INTGER.DECK_COUNT);
        if( deckSize_ < 1 )
        {
            centerUI_.SwitchUI(UIControl.UI_STATE.DECK_SLEEVE_OUT, ConnectControl.STATUS.PLAYER);
            centerUI_.SetColorStateUpdate(ConnectControl.STATUS.PLAYER, UIControl.COLORSTATE.DECK_FRAME_NONE,
                                          PnlCenterUI.SPR_USER_FRAME.DECK_FRAME, PnlCenterUI.SPR_ENEMY_FRAME.MAX);
        }
        else if (deckSize_ < 6)
        {
            centerUI_.SetColorStateUpdate(ConnectControl.STATUS.PLAYER, UIControl.COLORSTATE.DECK_FRAME_DANGER,
                                          PnlCenterUI.SPR_USER_FRAME.DECK_FRAME, PnlCenterUI.SPR_ENEMY_FRAME.MAX);
        }
        else if (deckSize_ < 11)
        {
            centerUI_.SetColorStateUpdate(ConnectControl.STATUS.PLAYER, UIControl.COLORSTATE.DECK_FRAME_CAUTION,
                                          PnlCenterUI.SPR_USER_FRAME.DECK_FRAME, PnlCenterUI.SPR_ENEMY_FRAME.MAX);
        }

        // The same thresholds apply to the enemy, reusing pcData_ and deckSize_. For example, a
        // count of 7 gives DECK_FRAME_CAUTION.
        pcData_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.ENEMY);
        deckSize_ = pcData_.GetInt(BattleData.PCDATA.INTGER.DECK_COUNT);
        if (deckSize_ < 1)
        {
            centerUI_.SwitchUI(UIControl.UI_STATE.DECK_SLEEVE_OUT, ConnectControl.STATUS.ENEMY);
            centerUI_.SetColorStateUpdate(ConnectControl.STATUS.ENEMY, UIControl.COLORSTATE.DECK_FRAME_NONE,
                                          PnlCenterUI.SPR_USER_FRAME.MAX, PnlCenterUI.SPR_ENEMY_FRAME.DECK_FRAME);
        }
        else if (deckSize_ < 6)
        {
            centerUI_.SetColorStateUpdate(ConnectControl.STATUS.ENEMY, UIControl.COLORSTATE.DECK_FRAME_DANGER,
                                          PnlCenterUI.SPR_USER_FRAME.MAX, PnlCenterUI.SPR_ENEMY_FRAME.DECK_FRAME);
        }
        else if (deckSize_ < 11)
        {
            centerUI_.SetColorStateUpdate(ConnectControl.STATUS.ENEMY, UIControl.COLORSTATE.DECK_FRAME_CAUTION,
                                          PnlCenterUI.SPR_USER_FRAME.MAX, PnlCenterUI.SPR_ENEMY_FRAME.DECK_FRAME);
        }

        // 罠エフェクト表示非表示
        if (ConnectControl.self != null)
        {
            // Visits every status value below MAX. Each side's trap effect is shown when its
            // TRAP_F is set and hidden otherwise.
            for (int i = 0; i < (int)ConnectControl.STATUS.MAX; i++)
            {
                ConnectControl.STATUS state_ = (ConnectControl.STATUS)i;
                BattleData.PCDATA pc_ = ConnectControl.self.GetPcData(state_);
                if (pc_.GetBool(BattleData.PCDATA.BOOL.TRAP_F))
                {
                    bottomUI_.SwitchUI(UIControl.UI_STATE.BATTLETRAP_IN, state_);
                }
                else
                {
                    bottomUI_.SwitchUI(UIControl.UI_STATE.BATTLETRAP_OUT, state_);
                }
            }
        }

        // 蘇生表示非表示
        if (ConnectControl.self != null)
        {
            for (int i = 0; i < (int)ConnectControl.STATUS.MAX; i++)
            {
                ConnectControl.STATUS state_ = (ConnectControl.STATUS)i;
                BattleData.PCDATA pc_ = ConnectControl.self.GetPcData(state_);
                // The recover display needs three things: RECOVER_F, no SUMMON_UNIT command data,
                // and a SummonData at the head of the command list. Only then is it shown and that
                // summon's cdid stored with SetRecoverCdid for this side. If RECOVER_F is set but
                // the other checks fail, neither IN nor OUT is called, so the previous display
                // stays.
                if (pc_.GetBool(BattleData.PCDATA.BOOL.RECOVER_F))
                {
                    if (!ConnectControl.self.GetCommondData(ConnectControl.COMMOND.SUMMON_UNIT))
                    {
                        BattleData.CommondData commond_ = ConnectControl.self.GetCommondList(0);
                        if (commond_ is BattleData.SummonData)
                        {
                            centerUI_.SwitchUI(UIControl.UI_STATE.BATTLERECOVER_IN, state_);

                            // Fetches and casts the same list entry that was type-checked just
                            // above.
                            BattleData.SummonData sumData_ = (BattleData.SummonData)ConnectControl.self.GetCommondList(0);
                            long cdid_ = sumData_.GetCdid();
                            ConnectControl.self.SetRecoverCdid(state_, cdid_);
                        }
                    }
                }
                else
                {
                    centerUI_.SwitchUI(UIControl.UI_STATE.BATTLERECOVER_OUT, state_);
                }
            }
        }
    }

    /// <summary>
    /// Refreshes per-side effects after an API result. After the bottom panel's back-card update,
    /// it shows or hides each side's barrier on the bottom panel and soul effect on the center
    /// panel, based on that side's PCDATA flags.
    /// </summary>
    public void EndApi()
    {
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        PnlBottomUI bottomUI_ = GetPnlBottomUI();

        // バックカードを次ターンのために減らす
        bottomUI_.UpdateBackCard();

        // マジックサークル表示非表示
        if (ConnectControl.self != null)
        {
            // The barrier and soul toggles each visit every status below MAX. They always call
            // either IN or OUT, so after each call the display matches the flag.
            for (int i = 0; i < (int)ConnectControl.STATUS.MAX; i++)
            {
                ConnectControl.STATUS state_ = (ConnectControl.STATUS)i;
                BattleData.PCDATA pc_ = ConnectControl.self.GetPcData(state_);
                if (pc_.GetBool(BattleData.PCDATA.BOOL.BARRIER_F))
                {
                    bottomUI_.SwitchUI(UIControl.UI_STATE.BATTLEBARRIER_IN, state_);
                }
                else
                {
                    bottomUI_.SwitchUI(UIControl.UI_STATE.BATTLEBARRIER_OUT, state_);
                }
            }
        }

        // ソウルチャージ演出
        if (ConnectControl.self != null)
        {
            for (int i = 0; i < (int)ConnectControl.STATUS.MAX; i++)
            {
                ConnectControl.STATUS state_ = (ConnectControl.STATUS)i;
                BattleData.PCDATA pc_ = ConnectControl.self.GetPcData(state_);
                if (pc_.GetBool(BattleData.PCDATA.BOOL.SOUL_F))
                {
                    centerUI_.SwitchUI(UIControl.UI_STATE.BATTLESOULIMPROPER_IN, state_);
                }
                else
                {
                    centerUI_.SwitchUI(UIControl.UI_STATE.BATTLESOULIMPROPER_OUT, state_);
                }
            }
        }
    }

    /********************************************************************
     * カード操作演出
     ********************************************************************/
    // 各操作コルーチンのスイッチ
    public void SwitchSendCor(UIControl.SEND_STATE send_)
    {
        // Each started coroutine's handle replaces sendcor; any earlier coroutine is not stopped
        // here. Every send coroutine sets sendcor to null on exit. MULLIGUN, PACHI and values not
        // listed start nothing.
        switch (send_)
        {
            case SEND_STATE.MULLIGUN:
                // 動作ナシ：マリガン初期時にのみ使用し、Start以降は個別に起動
                break;

            case SEND_STATE.SUMMON:
            case SEND_STATE.SPELL:
                // SUMMON and SPELL share SendCard, which branches on send_ inside.
                sendcor = StartCoroutine(SendCard(send_));  //指定したカードを使用する
                break;

            case SEND_STATE.TRAP:
                sendcor = StartCoroutine(SendTrap());     //指定したカードを使用する(トラップ)
                break;

            case SEND_STATE.VIRUS:
                sendcor = StartCoroutine(SendVirus());    //指定したカードを使用する(ウイルス)
                break;

            case SEND_STATE.BOOST:
                sendcor = StartCoroutine(SendBoost());    //指定したカードを使用する(増殖)
                break;

            case SEND_STATE.PON:
                sendcor = StartCoroutine(SendPon());      //指定したカードを使用する(ポン)
                break;

            case SEND_STATE.PACHI:
                break;

            case SEND_STATE.SELECT_CARD:           //デッキ検索で１枚抽出
                sendcor = StartCoroutine(SendSelectCard());
                break;

            case SEND_STATE.ABILITY:           //設定検索で抽出
                sendcor = StartCoroutine(SendAbility());
                break;
        }
    }

    /* カード使用済みか送信する */
    IEnumerator SendCard(UIControl.SEND_STATE send_State_)
    {
        // Sends a summon or spell from the hand, using the first BattleHandCard in selectList. The
        // run moves through SEND_COUNT states: an optional choice panel, an optional target
        // selection, then the API call and animations. It always finishes in ALL_OFF, which resets
        // collision and UI, and on cancel also undoes the summon slot and clears the selection.
        PnlBottomUI bottomUi_ = GetPnlBottomUI();
        PnlCenterUI centerUi_ = GetPnlCenterUI();

        // CHOICE records whether the card has the CHOICE keyword. SKILL records whether its type
        // needs a target selection. Together they decide the starting state below.
        bool[] selectF_ = new bool[(int)PnlChoice.SELECT.MAX];
        selectF_[(int)PnlChoice.SELECT.CHOICE] = false;
        selectF_[(int)PnlChoice.SELECT.SKILL] = false;

        bool cancelF_ = false;
        bool isMyself = false;

        // selectList is copied to an array first. The scan stops at the first entry that has a
        // BattleHandCard.
        CollBase[] coll_ = selectList.ToArray();
        BattleHandCard hand_ = null;
        for (int i = 0; i < coll_.Length; i++)
        {
            hand_ = coll_[i].GetComponent<BattleHandCard>();
            if (hand_ != null)
            {
                //選択効果持ち情報取得
                selectF_[(int)PnlChoice.SELECT.CHOICE] = hand_.GetKeyWord(TCGCommon.CARDKEYWORD.CHOICE);
                selectF_[(int)PnlChoice.SELECT.SKILL] = GetSkillSelectOn(
                    (TCGCommon.CARDTYPE)hand_.GetCardData().GetTypeID(),
                    TCGCommon.CARDTARGET.NONE
                    );
                // 武装解除・頭つかむは特別に一回目は選択させない
                if (hand_.GetCdmid() == 300123 || hand_.GetCdmid() == 300124)
                {
                    // For these two ids only the SKILL flag is cleared while spellCount is 0; the
                    // CHOICE flag is kept.
                    if (spellCount == 0)
                    {
                        selectF_[(int)PnlChoice.SELECT.SKILL] = false;
                    }
                }

                // セレクト判定：デジトイ
                if (hand_.GetCdmid() == 500143 || hand_.GetCdmid() == 500144)
                {
                    // isMyself later blocks the CHOICE_ON skip, so these cards always show the
                    // choice panel when they enter CHOICE_ON.
                    isMyself = true;
                }

                // Records the field slot that the card's current position maps to. ALL_OFF sets it
                // back to -1 on cancel.
                hand_.SetSummonLeftNum(bottomUi_.GetFieldCardPos(hand_.transform.position, 0));

                // Breaking here skips the cancel flag below. So cancelF_ stays false only if the
                // very first entry is a hand card; any non-hand entry before it leaves cancelF_
                // true.
                break;
            }

            // 念のため
            cancelF_ = true;
        }

        bool initF_ = false;
        bool endF_ = false;
        // nowCount_ is the state to run and oldCount_ is the state that ran last; a difference
        // between them resets initF_. Starting both equal lets the first state run its setup
        // without an extra reset.
        int nowCount_ = (int)SEND_COUNT.SEND;
        int oldCount_ = (int)SEND_COUNT.SEND;
        // The start state is CHOICE_ON when the card has the CHOICE keyword, else SELECT_ON when
        // it needs a skill target, else SEND.
        if (selectF_[(int)PnlChoice.SELECT.CHOICE])
        {
            //効果選択状態へ遷移
            nowCount_ = (int)SEND_COUNT.CHOICE_ON;
            oldCount_ = (int)SEND_COUNT.CHOICE_ON;
        }
        else if (selectF_[(int)PnlChoice.SELECT.SKILL])
        {
            //スペルタップ状態へ遷移
            nowCount_ = (int)SEND_COUNT.SELECT_ON;
            oldCount_ = (int)SEND_COUNT.SELECT_ON;
        }

        while (true)
        {
            // Checked every tick: reaching PHASE.END forces ALL_OFF from any state, which ends the
            // flow.
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if (error_)
            {
                // カード選択を解除してターン終了
                nowCount_ = (int)SEND_COUNT.ALL_OFF;
            }

            // Cases that need one-time setup guard it with initF_. The loop resets initF_ whenever
            // the state changes.
            switch (nowCount_)
            {
                // The final state, reached on success, cancel or phase end. Only a cancel resets
                // the summon slot and clears selectList.
                case (int)SEND_COUNT.ALL_OFF:
                    CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE);
                    SwitchUI(UIControl.UI_STATE.SELECT_END);
                    SwitchUI(UIControl.UI_STATE.BATLLEUNITLINE_OUT);

                    // キャンセル時のみ召喚数のキャンセル
                    if (cancelF_)
                    {
                        if (hand_ != null)
                        {
                            hand_.SetSummonLeftNum(-1);
                        }

                        ResetSelectList();
                    }

                    // Clears all waiting frames, the same call EndCommond starts with.
                    UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);

                    endF_ = true;   //終了

                    break;

                //チップ選択状態開始
                case (int)SEND_COUNT.CHOICE_ON:
                    // On first entry, either skips the choice panel or opens it with this hand
                    // card.
                    if (!initF_)
                    {
                        //選択演出情報無しの場合スキップ
                        bool skip_ = ((int)send_State_ == 0) &&
                                       !selectF_[(int)PnlChoice.SELECT.SKILL] && !isMyself &&
                                       ((int)hand_.GetSkillTarget(0) != 0);
                        // skip_ needs four things: a send state whose value is 0, no skill
                        // selection, a card that is not one of the isMyself cards, and a nonzero
                        // first skill target. Then the flow goes straight to SEND. The break
                        // leaves the switch, and the state change resets initF_.
                        if (skip_)
                        {
                            nowCount_ = (int)SEND_COUNT.SEND;
                            break;
                        }

                        CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE_CHOICE);
                        SwitchUI(UIControl.UI_STATE.CHOICE_IN);
                        centerUi_.SwitchUI(UIControl.UI_STATE.CHOICE_START, ConnectControl.STATUS.PLAYER, hand_);
                        UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);

                        initF_ = true;
                    }

                    // Polls every frame until the choice panel reports CHOICE_OUT.
                    bool isSelectEnd_ = centerUi_.GetSelect(PnlChoice.CHOICESTATE.CHOICE_OUT);
                    if (isSelectEnd_)
                    {
                        // YESで演出スキップ
                        bool isSelectOk_ = centerUi_.GetSelect(PnlChoice.CHOICESTATE.SELECT_OK);
                        // On OK the skill flag is recomputed from the card type only. The
                        // first-use exception for the two ids checked at the start is not applied
                        // again here.
                        if (isSelectOk_)
                        {
                            //選択効果持ち情報取得
                            selectF_[(int)PnlChoice.SELECT.SKILL] = GetSkillSelectOn(
                                (TCGCommon.CARDTYPE)hand_.GetCardData().GetTypeID(),
                                TCGCommon.CARDTARGET.NONE
                                );
                        }
                        else
                        {
                            // Any answer other than OK counts as a cancel and closes the choice
                            // panel.
                            cancelF_ = true;
                            if (hand_ != null)
                            {
                                centerUi_.SwitchUI(UIControl.UI_STATE.CHOICE_END);
                            }
                        }

                        if (cancelF_)
                        {
                            //キャンセル状態へ遷移
                            nowCount_ = (int)SEND_COUNT.ALL_OFF;
                        }
                        else if (selectF_[(int)PnlChoice.SELECT.SKILL])
                        {
                            //スペルタップ状態へ遷移
                            nowCount_ = (int)SEND_COUNT.SELECT_ON;
                        }
                        else
                        {
                            //送信状態へ遷移
                            nowCount_ = (int)SEND_COUNT.SEND;

                        }
                    }
                    break;

                //スペルタップ状態開始
                case (int)SEND_COUNT.SELECT_ON:
                    // On first entry, sets the targeting collision mode by send state and shows
                    // the selection UI, unless the main phase is time-limited.
                    if (!initF_)
                    {
                        switch (send_State_)
                        {
                            case UIControl.SEND_STATE.SUMMON:
                                CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER_SKILL);
                                break;

                            case UIControl.SEND_STATE.SPELL:
                                CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER_SELECT);
                                break;
                        }

                        bool isLimitTime_ = ConnectControl.self.GetLimitPhaseF(TCGCommon.PHASE.MAIN);

                        if (!isLimitTime_)
                        {
                            SwitchUI(UIControl.UI_STATE.SELECT_START);
                            centerUi_.SwitchUI(UIControl.UI_STATE.SELECT_START, ConnectControl.STATUS.PLAYER, hand_);
                        }
                        UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);

                        initF_ = true;
                    }

                    // Checked every tick: once the SELECT_UI flag is false, the flow is cancelled.
                    bool isSelectEnd_now_ = GetUI_F(UIControl.UI_F.SELECT_UI, ConnectControl.STATUS.MAX);
                    if (!isSelectEnd_now_)
                    {
                        cancelF_ = true;
                        if (hand_ != null)
                        {
                            centerUi_.SwitchUI(UIControl.UI_STATE.SELECT_END);
                        }

                        //キャンセル状態へ遷移
                        nowCount_ = (int)SEND_COUNT.ALL_OFF;
                    }

                    // Checked after the cancel test. If CONNECT_WAIT is selected in the same tick,
                    // the state becomes SEND, but cancelF_ stays set, so the later ALL_OFF still
                    // takes the cancel path.
                    bool isConnectF = bottomUi_.GetSelect(PnlSelect.WINDOW.CONNECT_WAIT);
                    if (isConnectF)
                    {
                        //送信状態へ遷移
                        nowCount_ = (int)SEND_COUNT.SEND;
                    }
                    break;

                //送信状態開始
                case (int)SEND_COUNT.SEND:
                    // SEND only picks the next state, SUMMON or SPELL, by send_State_.
                    // SwitchSendCor starts SendCard only for those two values.
                    switch (send_State_)
                    {
                        case UIControl.SEND_STATE.SUMMON:
                            nowCount_ = (int)SEND_COUNT.SUMMON;
                            break;

                        case UIControl.SEND_STATE.SPELL:
                            nowCount_ = (int)SEND_COUNT.SPELL;
                            break;
                    }
                    break;

                //ユニット送信
                case (int)SEND_COUNT.SUMMON:
                    if (!initF_)
                    {
                        // Setup runs once. It starts the summon API, starts the hand card's and
                        // the center panel's summon animations, and stores the card's cdid with
                        // SetUseSelectState.
                        StartApi(ConnectConfig.ApiType.BATTLE_SUMMON_UNIT, 0); // アクションアニメ指定
                        hand_.SwitchCor(UIControl.HANDCARD_STATE.SUMMON);
                        centerUi_.SwitchSendCor(UIControl.SEND_STATE.SUMMON);
                        ConnectControl.self.SetUseSelectState(0, hand_.GetCdid());

                        initF_ = true;
                    }

                    // Polled every frame. Until the center panel's send coroutine ends, the state
                    // does not change and the loop yields; then the flow goes to ALL_OFF.
                    bool isSendCor_summon_ = centerUi_.GetSendCorEnd();
                    if (isSendCor_summon_)
                    {
                        nowCount_ = (int)SEND_COUNT.ALL_OFF;
                    }
                    break;

                //スペル送信
                case (int)SEND_COUNT.SPELL:
                    if (!initF_)
                    {
                        // Same sequence as SUMMON, using the spell API and spell animations.
                        StartApi(ConnectConfig.ApiType.BATTLE_USE_SPELL, 0); // アクションアニメ指定
                        hand_.SwitchCor(UIControl.HANDCARD_STATE.SPELL);
                        centerUi_.SwitchSendCor(UIControl.SEND_STATE.SPELL);
                        ConnectControl.self.SetUseSelectState(0, hand_.GetCdid());

                        initF_ = true;
                    }

                    bool isSendCor_spell_ = centerUi_.GetSendCorEnd();
                    if (isSendCor_spell_)
                    {
                        nowCount_ = (int)SEND_COUNT.ALL_OFF;
                    }
                    break;
            }

            // Leaves the loop right after ALL_OFF has run, with no further yield.
            if (endF_)
            {
                break;
            }

            // On a state change the loop runs again in the same frame with initF_ cleared, so
            // several states can pass in one frame, for example SEND to SUMMON. It yields only
            // when a tick leaves the state unchanged.
            if (nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
            {
                yield return null;
            }
        }   //--- while ---//

        // Clears the handle that SwitchSendCor stored.
        sendcor = null;
        yield break;
    }

    /* カード送信(トラップ) */
    IEnumerator SendTrap()
    {
        // Sets a trap card. State 0 starts the BATTLE_SET_TRAP API with trap animations on the
        // hand card and center panel, then waits for the center panel to finish. State 1 refreshes
        // the center frame and ends. PHASE.END jumps straight to state 1. Uses the first hand card
        // in selectList and does not clear the list.
        PnlCenterUI centerUI_ = GetPnlCenterUI();

        CollBase[] coll_ = selectList.ToArray();
        BattleHandCard hand_ = null;
        for (int i = 0; i < coll_.Length; i++)
        {
            hand_ = coll_[i].GetComponent<BattleHandCard>();
            if (hand_ != null)
            {
                break;
            }
        }

        bool initF_ = false;
        bool endF_ = false;
        // 0 is the send state and 1 the finish state, as plain numbers rather than SEND_COUNT
        // values.
        int nowCount_ = 0;
        int oldCount_ = 0;

        while (true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if (error_)
            {
                // カード選択を解除してターン終了
                nowCount_ = 1;
            }

            switch (nowCount_)
            {
                case 0:
                    // Setup runs once per entry into state 0; later ticks only poll the center
                    // panel.
                    if (!initF_)
                    {
                        StartApi(ConnectConfig.ApiType.BATTLE_SET_TRAP); // アクションアニメ指定なし
                        hand_.SwitchCor(UIControl.HANDCARD_STATE.TRAP);
                        centerUI_.SwitchSendCor(UIControl.SEND_STATE.TRAP);

                        initF_ = true;
                    }

                    bool isCenterSendCor_ = centerUI_.GetSendCorEnd();
                    if (isCenterSendCor_)
                    {
                        nowCount_ = 1;
                    }
                    break;

                case 1:
                    UpdateFrame(UIControl.UI.CENTER, ConnectControl.STATUS.MAX);

                    endF_ = true;   //終了
                    break;
            }

            if (endF_)
            {
                break;
            }

            // Same step rule as SendCard: a state change runs again at once with initF_ cleared;
            // otherwise the loop waits a frame.
            if (nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
            {
                yield return null;
            }
        }   //--- while ---//

        sendcor = null;
        yield break;
    }

    /* カード送信(ウイルス) */
    IEnumerator SendVirus()
    {
        // Same two-state flow as SendTrap, but uses the BATTLE_USE_SPELL API with spell animations
        // on the hand card and center panel.
        PnlCenterUI centerUI_ = GetPnlCenterUI();

        CollBase[] coll_ = selectList.ToArray();
        BattleHandCard hand_ = null;
        for (int i = 0; i < coll_.Length; i++)
        {
            hand_ = coll_[i].GetComponent<BattleHandCard>();
            if (hand_ != null)
            {
                break;
            }
        }

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while (true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if (error_)
            {
                // カード選択を解除してターン終了
                nowCount_ = 1;
            }

            switch (nowCount_)
            {
                case 0:
                    if (!initF_)
                    {
                        StartApi(ConnectConfig.ApiType.BATTLE_USE_SPELL); // アクションアニメ指定なし
                        hand_.SwitchCor(UIControl.HANDCARD_STATE.SPELL);
                        centerUI_.SwitchSendCor(UIControl.SEND_STATE.SPELL);

                        initF_ = true;
                    }

                    bool isCenterSendCor_ = centerUI_.GetSendCorEnd();
                    if (isCenterSendCor_)
                    {
                        nowCount_ = 1;
                    }
                    break;

                case 1:
                    UpdateFrame(UIControl.UI.CENTER, ConnectControl.STATUS.MAX);

                    endF_ = true;   //終了
                    break;
            }

            if (endF_)
            {
                break;
            }

            if (nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
            {
                yield return null;
            }
        }   //--- while ---//

        sendcor = null;
        yield break;
    }

    /* カード送信(増殖) */
    IEnumerator SendBoost()
    {
        // Same two-state flow as SendTrap, using BATTLE_BOOST_UNIT with summon animations on the
        // hand card and center panel.
        PnlCenterUI centerUI_ = GetPnlCenterUI();

        CollBase[] coll_ = selectList.ToArray();
        BattleHandCard hand_ = null;
        for (int i = 0; i < coll_.Length; i++)
        {
            hand_ = coll_[i].GetComponent<BattleHandCard>();
            if (hand_ != null)
            {
                break;
            }
        }

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while (true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if (error_)
            {
                // カード選択を解除してターン終了
                nowCount_ = 1;
            }

            switch (nowCount_)
            {
                case 0:
                    if (!initF_)
                    {
                        // The boost UI is hidden before the API starts.
                        SwitchUI(UIControl.UI_STATE.BOOST_OUT);

                        StartApi(ConnectConfig.ApiType.BATTLE_BOOST_UNIT); // アクションアニメ指定なし
                        hand_.SwitchCor(UIControl.HANDCARD_STATE.SUMMON);
                        centerUI_.SwitchSendCor(UIControl.SEND_STATE.SUMMON);

                        initF_ = true;
                    }

                    bool isCenterSendCor_ = centerUI_.GetSendCorEnd();
                    if (isCenterSendCor_)
                    {
                        nowCount_ = 1;
                    }
                    break;

                case 1:
                    UpdateFrame(UIControl.UI.CENTER, ConnectControl.STATUS.MAX);

                    endF_ = true;   //終了
                    break;
            }

            if (endF_)
            {
                break;
            }

            if (nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
            {
                yield return null;
            }
        }   //--- while ---//

        sendcor = null;
        yield break;
    }

    /* カード送信(ポン) */
    IEnumerator SendPon()
    {
        // A single step. It starts BATTLE_USE_PON unless the phase is already END, does not wait
        // for any result, and ends at once.
        bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
        if (!error_)
        {
            StartApi(ConnectConfig.ApiType.BATTLE_USE_PON); // アクションアニメ指定なし
        }

        // Cleared here like in the other send coroutines.
        sendcor = null;
        yield break;
    }
}
