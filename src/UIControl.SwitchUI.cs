/*
 * Routes each requested battle-screen UI change to the top, center or bottom panel, keeping a flag
 * per element so the same element is not opened or closed twice. Most cases follow one pattern:
 * read the flag with GetUI_F, flip it with SetUI_F, then forward the same UI_STATE to that panel's
 * SwitchUI, so the flag changes before the panel acts. Game type, tutorial step and current
 * command, all read from the shared ConnectControl.self, gate several cases. Some cases call
 * SwitchUI recursively so that companion elements open or close together, such as the hand pulling
 * in the overheat and soul burst displays.
 */
using UnityEngine;

using static TCGCommon;
using BattleData;

public partial class UIControl : MonoBehaviour
{
    //---　=== ＵＩＮＥＴ ===　--------
    public void SwitchUI(UI_STATE ui_, ConnectControl.STATUS state_ = ConnectControl.STATUS.MAX, BattleBaseCard card_ = null, Vector3 wPos_ = new Vector3(), long param_ = 0)
    {
        // state_ picks the side for flags that are kept per side, and defaults to STATUS.MAX,
        // which many cases forward unchanged. card_, wPos_ and param_ matter only to the cases
        // that read them; every other case ignores them. A ui_ value with no matching case does
        // nothing.
        switch (ui_)
        {
            case UI_STATE.HANDCARD_IN: //　手札カードの表示 オン
                // The hand opens only when its flag is clear and the current command is not a
                // draw, opponent-side draw or revive-to-hand. A request made while one of those
                // commands is current has no effect, and nothing here retries it.
                if (!GetUI_F(UI_F.HAND)
                    && ConnectControl.self.GetCommondType() != ConnectControl.COMMOND.DRAW
                    && ConnectControl.self.GetCommondType() != ConnectControl.COMMOND.DRAW_OS
                    && ConnectControl.self.GetCommondType() != ConnectControl.COMMOND.REVIVE_HAND
                    )
                {
                    // The companion displays are requested first, but each one still applies its
                    // own flag check and gating. For example, overheat stays hidden in most
                    // tutorials or when the player's OVER_HEAT_USE is 1, even though the hand
                    // opens.
                    SwitchUI(UI_STATE.OVERHEAT_IN);
                    SwitchUI(UI_STATE.SOULBURST_IN);

                    //　カード移動のSE
                    ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_MOVE);
                    //　ＵＩフラグセット
                    SetUI_F(true, UI_F.HAND);
                    // The sound plays and the flag is set before the panel call, so a second
                    // HANDCARD_IN issued before the panel finishes is skipped by the flag check.
                    PnlCenterUI center = GetPnlCenterUI();
                    center.SwitchUI(ui_);
                }
                break;
            case UI_STATE.HANDCARD_OUT: //　手札カードの表示 オフ
                // In TUTORIAL_04 this case never closes the hand, whatever param_ holds.
                if (ConnectControl.self.GetGameType() != GAMETYPE.TUTORIAL_04)
                {
                    bool flag = false;
                    // param_ values 0 and 1 apply the same test: the hand must be open and no
                    // selection UI may be showing. Any other param_ leaves flag false and the hand
                    // stays open. While SELECT_START is in effect, the hand cannot be closed here.
                    switch (param_)
                    {
                        case 0:
                            if (!GetUI_F(UI_F.SELECT_UI)
                                && GetUI_F(UI_F.HAND)
                                )
                            {
                                flag = true;
                            }
                            break;
                        case 1:
                            if (!GetUI_F(UI_F.SELECT_UI)
                                && GetUI_F(UI_F.HAND)
                                )
                            {
                                flag = true;
                            }
                            break;
                    }
                    // The same command exclusions as HANDCARD_IN apply, so a close requested
                    // during a draw or revive-to-hand has no effect.
                    if (flag
                    && ConnectControl.self.GetCommondType() != ConnectControl.COMMOND.DRAW
                    && ConnectControl.self.GetCommondType() != ConnectControl.COMMOND.DRAW_OS
                    && ConnectControl.self.GetCommondType() != ConnectControl.COMMOND.REVIVE_HAND
                    )
                    {
                        // The companions are closed before the hand flag is cleared, in the same
                        // order used when opening.
                        SwitchUI(UI_STATE.OVERHEAT_OUT);
                        SwitchUI(UI_STATE.SOULBURST_OUT);

                        //　カード移動のSE
                        ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_MOVE);
                        //　ＵＩフラグセット
                        SetUI_F(false, UI_F.HAND);
                        PnlCenterUI center = GetPnlCenterUI();
                        center.SwitchUI(ui_);
                    }
                }
                break;

            case UI_STATE.USER_IN: //　ユーザー情報の表示 オン
                // In any of the five tutorial game types the player panel stays closed and a
                // tutorial caution dialog is shown instead. The INFO_PLAYER flag is not touched,
                // so a later USER_IN in another game type still works.
                bool sw = true;
                switch (ConnectControl.self.GetGameType())
                {
                    case GAMETYPE.TUTORIAL_01:
                    case GAMETYPE.TUTORIAL_02:
                    case GAMETYPE.TUTORIAL_03:
                    case GAMETYPE.TUTORIAL_04:
                    case GAMETYPE.TUTORIAL_05:
                        sw = false;

                        SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.TUTORIAL);
                        break;
                }
                if (sw)
                {
                    // INFO_PLAYER is read and set together with state_, so the info panels of
                    // different sides are tracked separately, and each side can be open while the
                    // other is closed.
                    if (!GetUI_F(UI_F.INFO_PLAYER, state_))
                    {
                        SetUI_F(true, UI_F.INFO_PLAYER, state_);
                        PnlTopUI top = GetPnlTopUI();
                        top.SwitchUI(ui_, state_);
                    }
                }
                break;
            case UI_STATE.USER_OUT: //　ユーザー情報の表示 オフ
                if (GetUI_F(UI_F.INFO_PLAYER, state_))
                {
                    SetUI_F(false, UI_F.INFO_PLAYER, state_);
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_, state_);
                }
                break;
            case UI_STATE.DECK_IN: //　デッキ情報の表示 オン
                // Deck info uses the same flag-per-side scheme as user info, but it has no
                // tutorial gate.
                if (!GetUI_F(UI_F.DECK_PLAYER, state_))
                {
                    SetUI_F(true, UI_F.DECK_PLAYER, state_);
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_, state_);
                }
                break;
            case UI_STATE.DECK_OUT: //　デッキ情報の表示 オフ
                if (GetUI_F(UI_F.DECK_PLAYER, state_))
                {
                    SetUI_F(false, UI_F.DECK_PLAYER, state_);
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_, state_);
                }
                break;

            case UI_STATE.SELECT_START: //　選択ＵＩの表示 オン
                // While this flag is set, HANDCARD_OUT with param_ 0 or 1 refuses to close the
                // hand.
                if (!GetUI_F(UI_F.SELECT_UI))
                {
                    SetUI_F(true, UI_F.SELECT_UI);
                    PnlBottomUI bottom = GetPnlBottomUI();
                    bottom.SwitchUI(ui_);
                }
                break;
            case UI_STATE.SELECT_END: //　選択ＵＩの表示 オフ
                if (GetUI_F(UI_F.SELECT_UI))
                {
                    SetUI_F(false, UI_F.SELECT_UI);
                    PnlBottomUI bottom = GetPnlBottomUI();
                    bottom.SwitchUI(ui_);
                }
                break;
            case UI_STATE.SOULBURST_IN: //　ソウルバースト情報の表示 オン
                // When this case is reached through the hand cases, state_ is the default
                // STATUS.MAX, and that value is passed on to the center panel.
                if (!GetUI_F(UI_F.SOULBURST_UI))
                {
                    SetUI_F(true, UI_F.SOULBURST_UI);
                    PnlCenterUI bottom = GetPnlCenterUI();
                    bottom.SwitchUI(ui_, state_);
                }
                break;
            case UI_STATE.SOULBURST_OUT: //　ソウルバースト情報の表示 オフ
                if (GetUI_F(UI_F.SOULBURST_UI))
                {
                    SetUI_F(false, UI_F.SOULBURST_UI);
                    PnlCenterUI bottom = GetPnlCenterUI();
                    bottom.SwitchUI(ui_, state_);
                }
                break;
            case UI_STATE.OVERHEAT_IN: //　オーバーヒート情報の表示 オン
                // next decides whether overheat may appear. In TUTORIAL_04 it is true only once
                // the tutorial accepts the overheat-select step. In the other four tutorials it
                // stays false. In every other game type it is true.
                bool next = false;
                switch (ConnectControl.self.GetGameType())
                {
                    case GAMETYPE.TUTORIAL_04:
                        if (ConnectControl.self.TutorialSelectOK(TUTORIAL_STATE.TUTORIAl_01_PLAYER_20_OVERHEAT_SELECT))
                        {
                            next = true;
                        }
                        break;
                    case GAMETYPE.TUTORIAL_01:
                    case GAMETYPE.TUTORIAL_02:
                    case GAMETYPE.TUTORIAL_03:
                    case GAMETYPE.TUTORIAL_05:
                        break;
                    default:
                        next = true;
                        break;
                }

                if (next)
                {
                    PCDATA pcData = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
                    // The player's data is read whatever state_ holds. A stored OVER_HEAT_USE of 1
                    // keeps the display closed; any other value, 0 included, lets it open if its
                    // flag is clear.
                    if (pcData.GetInt(PCDATA.INTGER.OVER_HEAT_USE) != 1)
                    {
                        if (!GetUI_F(UI_F.OVERHEAT_UI))
                        {
                            SetUI_F(true, UI_F.OVERHEAT_UI);
                            PnlCenterUI bottom = GetPnlCenterUI();
                            bottom.SwitchUI(ui_, state_);
                        }
                    }
                }
                break;
            case UI_STATE.OVERHEAT_OUT: //　オーバーヒート情報の表示 オフ
                bool nextd = false;
                switch (ConnectControl.self.GetGameType())
                {
                    // In TUTORIAL_04 the center panel receives OVERHEAT_OUT before the flag is
                    // checked, so it gets the call even when the flag is clear. When the flag is
                    // set, the block below sends it a second OVERHEAT_OUT.
                    case GAMETYPE.TUTORIAL_04:
                        PnlCenterUI cbottom = GetPnlCenterUI();
                        cbottom.SwitchUI(ui_, state_);

                        nextd = true;
                        break;
                    default:
                        nextd = true;
                        break;
                }
                // nextd ends true in both branches, so the flag check below runs for every game
                // type.
                if (nextd)
                {
                    if (GetUI_F(UI_F.OVERHEAT_UI))
                    {
                        SetUI_F(false, UI_F.OVERHEAT_UI);
                        PnlCenterUI bottom = GetPnlCenterUI();
                        bottom.SwitchUI(ui_, state_);
                    }
                }
                break;
            case UI_STATE.CHOICE_IN: //　○○選択　ＵＩの表示　オン
                if (!GetUI_F(UI_F.CHOICE_UI))
                {
                    SetUI_F(true, UI_F.CHOICE_UI);
                    PnlCenterUI bottom = GetPnlCenterUI();
                    bottom.SwitchUI(ui_, state_);
                }
                break;
            case UI_STATE.CHOICE_OUT: //　○○選択　ＵＩの表示　オフ
                if (GetUI_F(UI_F.CHOICE_UI))
                {
                    SetUI_F(false, UI_F.CHOICE_UI);
                    PnlCenterUI bottom = GetPnlCenterUI();
                    bottom.SwitchUI(ui_, state_);
                }
                break;
            case UI_STATE.BOOST_IN: //　ブースト　ＵＩの表示　オン
                if (!GetUI_F(UI_F.BOOST_UI))
                {
                    SetUI_F(true, UI_F.BOOST_UI);
                    PnlCenterUI bottom = GetPnlCenterUI();
                    // The center panel receives the card as its BattleFieldCard component. A null
                    // card_ gives null, and so does a card without that component, because Unity's
                    // GetComponent returns null when the component is missing. The third argument
                    // is passed as null.
                    BattleFieldCard card = card_ != null ? card_.GetComponent<BattleFieldCard>() : null;
                    bottom.SwitchUI(ui_, state_, null, card);
                }
                break;
            case UI_STATE.BOOST_OUT: //　ブースト　ＵＩの表示　オフ
                if (GetUI_F(UI_F.BOOST_UI))
                {
                    SetUI_F(false, UI_F.BOOST_UI);
                    PnlCenterUI bottom = GetPnlCenterUI();
                    bottom.SwitchUI(ui_, state_);
                }
                break;
            case UI_STATE.SOULBURST_DIALOG_IN: //　ソウルバースト通知の表示 オン
                // The soul burst notification lives on the top panel and has no state_ of its own,
                // so there is one flag for both sides.
                if (!GetUI_F(UI_F.SOULBURST_DIALOG_UI))
                {
                    SetUI_F(true, UI_F.SOULBURST_DIALOG_UI);
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_);
                }
                break;
            case UI_STATE.SOULBURST_DIALOG_OUT: //　ソウルバースト通知の表示 オフ
                // Closing is refused during these two tutorial steps, and the flag stays set. A
                // later SOULBURST_DIALOG_OUT issued outside those steps can still close the
                // dialog.
                if (ConnectControl.self.GetTutorialState() != TUTORIAL_STATE.TUTORIAL_05_TEXT_10
                    && ConnectControl.self.GetTutorialState() != TUTORIAL_STATE.TUTORIAL_02_PLAYER_65_SOULBURST //　試合終了を優先
                    && GetUI_F(UI_F.SOULBURST_DIALOG_UI))
                {
                    SetUI_F(false, UI_F.SOULBURST_DIALOG_UI);
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_);
                }
                break;
            case UI_STATE.MENU_IN: //　メニュー表示 オン
                // The battle menu is opened and closed through a single flag on the top panel.
                if (!GetUI_F(UI_F.MENU_UI))
                {
                    SetUI_F(true, UI_F.MENU_UI);
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_);
                }
                break;
            case UI_STATE.MENU_OUT: //　メニュー表示 オフ
                if (GetUI_F(UI_F.MENU_UI))
                {
                    SetUI_F(false, UI_F.MENU_UI);
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_);
                }
                break;
            case UI_STATE.TUTORIAL_DIALOG_IN: //　チュートリアル通知の表示 オン
                // tutoialusecd stays -1 unless a practice-mode hint supplies a card, so the top
                // panel receives -1 in every other path.
                bool tutorialon = false;
                long tutoialusecd = -1;

                TCGCommon.TUTORIAL3_STATE tutorial3;
                switch (ConnectControl.self.GetGameType())
                {
                    case GAMETYPE.PRACTICE:
                    case GAMETYPE.DEBUG_SOLO:
                    case GAMETYPE.DEBUG_QUARATOR_PRACTICE:
                    case GAMETYPE.DEBUG_GAMEROOM_RPACTICE:
                        // In practice and debug modes, param_ carries a TUTORIAL3_STATE, narrowed
                        // to int before the cast. GetTutorial_03 decides whether that hint
                        // applies. Even then, the dialog opens only when card_ is supplied, and
                        // that card's id is what reaches the top panel.
                        tutorial3 = (TCGCommon.TUTORIAL3_STATE)(int)param_;
                        if (GetTutorial_03(tutorial3))
                        {
                            tutorialon = false;

                            if (card_ != null)
                            {
                                tutorialon = true;
                                tutoialusecd = card_.GetCdid();
                            }
                        }
                        break;
                    case GAMETYPE.TUTORIAL_01:
                    case GAMETYPE.TUTORIAL_02:
                    case GAMETYPE.TUTORIAL_03:
                    case GAMETYPE.TUTORIAL_04:
                    case GAMETYPE.TUTORIAL_05:
                        // In the scripted tutorials only param_ 0 opens the dialog; any nonzero
                        // value suppresses it. For example, param_ 0 in TUTORIAL_02 gives
                        // tutorialon true with card id -1.
                        if(param_ != 0)
                        {
                            tutorialon = false;
                        }
                        else
                        {
                            tutorialon = true;
                        }
                        break;
                    default:
                        tutorialon = false;
                        break;
                }


                // Game types not listed above leave tutorialon false, so the dialog never opens
                // for them.
                if (tutorialon
                    && !GetUI_F(UI_F.TUTORIAL_UI))
                {
                    SetUI_F(true, UI_F.TUTORIAL_UI);
                    PnlTopUI top = GetPnlTopUI();
                    // param_ is forwarded unchanged, so the top panel gets the TUTORIAL3_STATE
                    // value in practice modes and 0 in the tutorials.
                    top.SwitchUI(ui_, ConnectControl.STATUS.MAX,  Vector3.zero, tutoialusecd, param_);
                }
                break;
            case UI_STATE.TUTORIAL_DIALOG_OUT: //　チュートリアル通知の表示 オフ
                if (GetUI_F(UI_F.TUTORIAL_UI))
                {
                    SetUI_F(false, UI_F.TUTORIAL_UI);
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_);
                }
                break;
            case UI_STATE.TUTORIAL_ARROW_IN: //　チュートリアル矢印の表示 オン
                // wPos_ is the position handed to the top panel for the arrow. If the caller omits
                // it, it is the default all-zero vector.
                if (!GetUI_F(UI_F.TUTORIAL_ARROW_UI))
                {
                    SetUI_F(true, UI_F.TUTORIAL_ARROW_UI);
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_, ConnectControl.STATUS.MAX, wPos_);
                }
                break;
            case UI_STATE.TUTORIAL_ARROW_OUT: //　チュートリアル矢印の表示 オフ
                if (GetUI_F(UI_F.TUTORIAL_ARROW_UI))
                {
                    SetUI_F(false, UI_F.TUTORIAL_ARROW_UI);
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_);
                }
                break;
            case UI_STATE.TUTORIAL_ARROW_UPDATE: //　チュートリアル矢印の更新
                // UPDATE moves an arrow that is already showing. If the arrow is closed, UPDATE
                // recurses into TUTORIAL_ARROW_IN with the same arguments, which sets the flag, so
                // callers can use UPDATE both to show the arrow and to move it.
                if (GetUI_F(UI_F.TUTORIAL_ARROW_UI))
                {
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_, ConnectControl.STATUS.MAX, wPos_);
                }
                else
                {
                    SwitchUI(UI_STATE.TUTORIAL_ARROW_IN, state_, card_, wPos_);
                }
                break;
            case UI_STATE.TUTORIAL_DIALOG_SKIP_IN: //　チュートリアルスキップ表示 オン
                // The skip prompt forwards wPos_ both when opening and when closing, unlike the
                // arrow, whose close call sends no position.
                if (!GetUI_F(UI_F.TUTORIAL_SKIP_UI))
                {
                    SetUI_F(true, UI_F.TUTORIAL_SKIP_UI);
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_, ConnectControl.STATUS.MAX, wPos_);
                }
                break;
            case UI_STATE.TUTORIAL_DIALOG_SKIP_OUT: //　チュートリアルスキップ表示 オフ
                if (GetUI_F(UI_F.TUTORIAL_SKIP_UI))
                {
                    SetUI_F(false, UI_F.TUTORIAL_SKIP_UI);
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_, ConnectControl.STATUS.MAX, wPos_);
                }
                break;
            case UI_STATE.LIMIT_TIME_IN: //　持ち時間 オン
                // The time-limit display is toggled under its own flag, with no game-type gate.
                if (!GetUI_F(UI_F.LIMITTIME_UI))
                {
                    SetUI_F(true, UI_F.LIMITTIME_UI);
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_);
                }
                break;
            case UI_STATE.LIMIT_TIME_OUT: //　持ち時間 オフ
                if (GetUI_F(UI_F.LIMITTIME_UI))
                {
                    SetUI_F(false, UI_F.LIMITTIME_UI);
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_);
                }
                break;
            case UI_STATE.BATTLEORDER_IN:
                // The battle-order display follows the same single-flag pattern on the top panel.
                if (!GetUI_F(UI_F.BATTLEORDER_UI))
                {
                    SetUI_F(true, UI_F.BATTLEORDER_UI);
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_);
                }
                break;
            case UI_STATE.BATTLEORDER_OUT:
                if (GetUI_F(UI_F.BATTLEORDER_UI))
                {
                    SetUI_F(false, UI_F.BATTLEORDER_UI);
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_);
                }
                break;
            case UI_STATE.MULLIGUN_START://!< マリガン開始！！
                // The mulligan overlay is flagged once for both sides. The per-side end cases
                // below do not clear this flag; only MULLIGUN_END does.
                if (!GetUI_F(UI_F.MULLIGUN_UI))
                {
                    SetUI_F(true, UI_F.MULLIGUN_UI);
                    PnlCenterUI center = GetPnlCenterUI();
                    center.SwitchUI(ui_);
                }
                break;
            case UI_STATE.MULLIGUN_PLAYER_END: //!< プレイヤーマリガン終了！！
                // Both per-side ends call the pnlCenterUI field directly, without checking any
                // flag, so each call reaches the panel even if MULLIGUN_START never ran.
                pnlCenterUI.SwitchUI(ui_);
                break;
            case UI_STATE.MULLIGUN_ENEMY_END: //!<エネミーマリガン終了！！
                pnlCenterUI.SwitchUI(ui_);
                break;
            case UI_STATE.MULLIGUN_END://!< マリガン終わり！！
                if (GetUI_F(UI_F.MULLIGUN_UI))
                {
                    SetUI_F(false, UI_F.MULLIGUN_UI);
                    PnlCenterUI center = GetPnlCenterUI();
                    center.SwitchUI(ui_);
                }
                break;
            case UI_STATE.BATLLEUNITLINE_IN:
                // The unit line cases keep no flag, so every IN, UPDATE or OUT request reaches the
                // bottom panel, repeats included.
                PnlBottomUI bottom_in = GetPnlBottomUI();
                bottom_in.SwitchUI(ui_);
                break;
            case UI_STATE.BATLLEUNITLINE_UPDATE:
                PnlBottomUI bottom_update = GetPnlBottomUI();
                bottom_update.SwitchUI(ui_);
                break;
            case UI_STATE.BATLLEUNITLINE_OUT:
                PnlBottomUI bottom_out = GetPnlBottomUI();
                bottom_out.SwitchUI(ui_);
                break;
            case UI_STATE.BATTLELOG_IN: //　バトルログ通知の表示 オン
                // The battle log is toggled under its own flag on the top panel.
                if (!GetUI_F(UI_F.BATTLELOG_UI))
                {
                    SetUI_F(true, UI_F.BATTLELOG_UI);
                    PnlTopUI Ptop = GetPnlTopUI();
                    Ptop.SwitchUI(ui_);
                }
                break;
            case UI_STATE.BATTLELOG_OUT: //　バトルログ通知の表示 オフ
                if (GetUI_F(UI_F.BATTLELOG_UI))
                {
                    SetUI_F(false, UI_F.BATTLELOG_UI);
                    PnlTopUI Ptop = GetPnlTopUI();
                    Ptop.SwitchUI(ui_);
                }
                break;
            case UI_STATE.ENEMY_HAND_UPDATE:
                // Updating the enemy hand keeps no flag, so each request is forwarded to the
                // center panel.
                PnlCenterUI enemyonhead = GetPnlCenterUI();
                enemyonhead.SwitchUI(ui_);
                break;
            case UI_STATE.EMOTES_IN: //　エモート表示 オン
                // The player's emote display keeps its open state in the EMOTES_IN flag for both
                // the IN and OUT cases.
                if (!GetUI_F(UI_F.EMOTES_IN))
                {
                    SetUI_F(true, UI_F.EMOTES_IN);
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_);
                }
                break;
            case UI_STATE.EMOTES_OUT: //　エモート表示 オフ
                if (GetUI_F(UI_F.EMOTES_IN))
                {
                    SetUI_F(false, UI_F.EMOTES_IN);
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_);
                }
                break;
            case UI_STATE.EMOTES_ENEMY_IN:
                // Enemy emotes appear only when the stored BattleEmotes_Option preference is 0,
                // which is also the value when the key is unset; any other value drops the
                // request. No flag is kept, and param_ is forwarded with a card id of -1.
                int emotes_op = PlayerPrefs.GetInt("BattleEmotes_Option", 0);
                if (emotes_op == 0)
                {
                    PnlTopUI top = GetPnlTopUI();
                    top.SwitchUI(ui_, ConnectControl.STATUS.MAX, Vector3.zero, -1, param_);
                }
                break;
            case UI_STATE.TOP_MASK_START:
                {
                    // The mask start and end cases keep no flag, so each request is forwarded to
                    // the top panel as is.
                    PnlTopUI p = GetPnlTopUI();
                    p.SwitchUI(UI_STATE.TOP_MASK_START);
                }
                break;
            case UI_STATE.TOP_MASK_END:
                {
                    PnlTopUI p = GetPnlTopUI();
                    p.SwitchUI(UI_STATE.TOP_MASK_END);
                }
                break;


            case UI_STATE.ACCESS_IN:
                {
                    // The access cases keep no flag and forward state_, so the top panel alone
                    // decides what repeated calls do.
                    PnlTopUI p = GetPnlTopUI();
                    p.SwitchUI(ui_, state_);
                }
                break;
            case UI_STATE.ACCESS_OUT:
                {
                    PnlTopUI p = GetPnlTopUI();
                    p.SwitchUI(ui_, state_);
                }
                break;


            case UI_STATE.OPTION_DIALOG_IN:
                // The option dialog is toggled under its own flag, and state_ is passed through to
                // the top panel.
                if (!GetUI_F(UI_F.OPTION_DIALOG_UI))
                {
                    SetUI_F(true, UI_F.OPTION_DIALOG_UI);
                    PnlTopUI p = GetPnlTopUI();
                    p.SwitchUI(ui_, state_);
                }
                break;
            case UI_STATE.OPTION_DIALOG_OUT:
                if (GetUI_F(UI_F.OPTION_DIALOG_UI))
                {
                    SetUI_F(false, UI_F.OPTION_DIALOG_UI);
                    PnlTopUI p = GetPnlTopUI();
                    p.SwitchUI(ui_, state_);
                }
                break;
            case UI_STATE.HELP_DIALOG_IN:
                // The help dialog follows the same pattern as the option dialog, with a separate
                // flag.
                if (!GetUI_F(UI_F.HELP_DIALOG_UI))
                {
                    SetUI_F(true, UI_F.HELP_DIALOG_UI);
                    PnlTopUI p = GetPnlTopUI();
                    p.SwitchUI(ui_, state_);
                }
                break;
            case UI_STATE.HELP_DIALOG_OUT:
                if (GetUI_F(UI_F.HELP_DIALOG_UI))
                {
                    SetUI_F(false, UI_F.HELP_DIALOG_UI);
                    PnlTopUI p = GetPnlTopUI();
                    p.SwitchUI(ui_, state_);
                }
                break;

            case UI_STATE.USER_INFO_IN:
                // This case mirrors USER_IN: the tutorial types get the caution dialog instead.
                // Its flag, STATUS_INFO_PLAYER, is kept per state_ and is separate from
                // INFO_PLAYER, so the two panels can be open at the same time.
                bool swi = true;
                switch (ConnectControl.self.GetGameType())
                {
                    case GAMETYPE.TUTORIAL_01:
                    case GAMETYPE.TUTORIAL_02:
                    case GAMETYPE.TUTORIAL_03:
                    case GAMETYPE.TUTORIAL_04:
                    case GAMETYPE.TUTORIAL_05:
                        swi = false;

                        SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.TUTORIAL);
                        break;
                }
                if (swi)
                {
                    if (!GetUI_F(UI_F.STATUS_INFO_PLAYER, state_))
                    {
                        SetUI_F(true, UI_F.STATUS_INFO_PLAYER, state_);
                        PnlTopUI P_top = GetPnlTopUI();
                        P_top.SwitchUI(ui_, state_);
                    }
                }
                break;
            case UI_STATE.USER_INFO_OUT:
                if (GetUI_F(UI_F.STATUS_INFO_PLAYER, state_))
                {
                    SetUI_F(false, UI_F.STATUS_INFO_PLAYER, state_);
                    PnlTopUI P_top = GetPnlTopUI();
                    P_top.SwitchUI(ui_, state_);
                }
                break;

            case UI_STATE.SELECT_CARD_IN:
                // SELECT_CARD has a single flag shared by both sides, yet state_ is forwarded, so
                // a second open for another side is skipped while the first is still showing.
                if (!GetUI_F(UI_F.SELECT_CARD))
                {
                    SetUI_F(true, UI_F.SELECT_CARD);
                    PnlCenterUI bottom = GetPnlCenterUI();
                    bottom.SwitchUI(ui_, state_);
                }
                break;
            case UI_STATE.SELECT_CARD_OUT:
                if (GetUI_F(UI_F.SELECT_CARD))
                {
                    SetUI_F(false, UI_F.SELECT_CARD);
                    PnlCenterUI bottom = GetPnlCenterUI();
                    bottom.SwitchUI(ui_, state_);
                }
                break;
        }
    }
}
