/*
 * Keeps a fixed table of on/off flags for the battle screen's UI parts, caches the four panel
 * components, records which colliders the player has touched in an ordered selection list, and
 * turns that selection, or the first queued computer command, into request data for a battle API
 * call. SetUI_F and GetUI_F map each UI_F value to its own slot of isUI_, sending player-side
 * values to the enemy slot unless the state is PLAYER. SetSelectObj and SetRemoveObj keep
 * selectList, selectStart and selectLast in step, and StartApi reads them to find the acting card
 * and its target. StartApi then builds one ReciveData payload, stores damage data and starts the
 * main coroutine depending on the game type, and clears the selection.
 */
using ExitGames.Client.Photon;
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using BattleData;
using System.Linq;
using UnityEngine.Purchasing;

public partial class UIControl : MonoBehaviour {

    #region PUBLIC_VOID
    /// <summary>
    /// UIの表示非表示
    /// </summary>
    public void SetUI_F(bool is_,UI_F ui_State_,ConnectControl.STATUS state_ = ConnectControl.STATUS.MAX) {
        // Each UI_F value owns one fixed index of isUI_, from 0 to 25, and GetUI_F reads the same
        // indices, so both switches must change together; a value not listed here leaves the array
        // unchanged.
        switch(ui_State_) {
            case UI_F.HAND:
                isUI_[0] = is_;
                break;
            case UI_F.INFO_PLAYER:
                // The player slot is written only when state_ is PLAYER; any other state,
                // including the default MAX, goes to the enemy case instead, so SetUI_F(true,
                // UI_F.INFO_PLAYER) with no state sets isUI_[2], not isUI_[1].
                if(state_ == ConnectControl.STATUS.PLAYER) {
                    isUI_[1] = is_;
                } else {
                    // The enemy case ignores the state argument, so this recursion always ends
                    // after one extra call.
                    SetUI_F( is_ ,  UI_F.INFO_ENEMY , ConnectControl.STATUS.ENEMY );
                }
                break;
            case UI_F.INFO_ENEMY:
                isUI_[2] = is_;
                break;
            case UI_F.DECK_PLAYER:
                // As with INFO_PLAYER, only an explicit PLAYER state reaches slot 3; anything else
                // writes the DECK_ENEMY slot 4.
                if(state_ == ConnectControl.STATUS.PLAYER) {
                    isUI_[3] = is_;
                } else {
                    SetUI_F( is_ ,  UI_F.DECK_ENEMY , ConnectControl.STATUS.ENEMY );
                }
                break;
            case UI_F.DECK_ENEMY:
                isUI_[4] = is_;
                break;
            case UI_F.SELECT_UI:
                isUI_[5] = is_;
                break;
            case UI_F.SOULBURST_UI:
                isUI_[6] = is_;
                break;
            case UI_F.OVERHEAT_UI:
                isUI_[7] = is_;
                break;
            case UI_F.CHOICE_UI:
                isUI_[8] = is_;
                break;
            case UI_F.BOOST_UI:
                isUI_[9] = is_;
                break;
            case UI_F.SOULBURST_DIALOG_UI:
                isUI_[10] = is_;
                break;
            case UI_F.MENU_UI:
                isUI_[11] = is_;
                break;
            case UI_F.TUTORIAL_UI:
                isUI_[12] = is_;
                break;
            case UI_F.TUTORIAL_ARROW_UI:
                isUI_[13] = is_;
                break;
            case UI_F.TUTORIAL_SKIP_UI:
                isUI_[14] = is_;
                break;
            case UI_F.LIMITTIME_UI:
                isUI_[15] = is_;
                break;
            case UI_F.BATTLEORDER_UI:
                isUI_[16] = is_;
                break;
            case UI_F.MULLIGUN_UI:
                isUI_[17] = is_;
                break;
            case UI_F.BATTLELOG_UI:
                isUI_[18] = is_;
                break;
            case UI_F.EMOTES_IN:
                isUI_[19] = is_;
                break;
            case UI_F.TOP_MASK_UI:
                isUI_[20] = is_;
                break;
            case UI_F.OPTION_DIALOG_UI:
                isUI_[21] = is_;
                break;
            case UI_F.HELP_DIALOG_UI:
                isUI_[22] = is_;
                break;
            case UI_F.STATUS_INFO_PLAYER:
                // Only an explicit PLAYER state reaches slot 23; any other state writes the
                // STATUS_INFO_ENEMY slot 24.
                if(state_ == ConnectControl.STATUS.PLAYER) {
                    isUI_[23] = is_;
                } else {
                    SetUI_F( is_ ,  UI_F.STATUS_INFO_ENEMY , ConnectControl.STATUS.ENEMY );
                }
                break;
            case UI_F.STATUS_INFO_ENEMY:
                isUI_[24] = is_;
                break;
            case UI_F.SELECT_CARD:
                isUI_[25] = is_;
                break;
        }
    }
    /// <summary>
    /// UIの表示非表示の呼び出し
    /// </summary>
    public bool GetUI_F(UI_F ui_State_ , ConnectControl.STATUS state_ = ConnectControl.STATUS.MAX) {
        // Starts false, so a UI_F value with no case below reads as hidden.
        bool ret_ = false;
        switch(ui_State_) {
            case UI_F.HAND:
                ret_ = isUI_[0];
                break;
            case UI_F.INFO_PLAYER:
                // Mirrors SetUI_F: without an explicit PLAYER state this reads the enemy slot, so
                // a caller that leaves out the state gets isUI_[2].
                if(state_ == ConnectControl.STATUS.PLAYER) {
                    ret_ = isUI_[1];
                } else {
                    ret_ = GetUI_F( UI_F.INFO_ENEMY , ConnectControl.STATUS.ENEMY );
                }
                break;
            case UI_F.INFO_ENEMY:
                ret_ = isUI_[2];
                break;
            case UI_F.DECK_PLAYER:
                if(state_ == ConnectControl.STATUS.PLAYER) {
                    ret_ = isUI_[3];
                } else {
                    ret_ = GetUI_F( UI_F.DECK_ENEMY , ConnectControl.STATUS.ENEMY );
                }
                break;
            case UI_F.DECK_ENEMY:
                ret_ = isUI_[4];
                break;
            case UI_F.SELECT_UI:
                ret_ = isUI_[5];
                break;
            case UI_F.SOULBURST_UI:
                ret_ = isUI_[6];
                break;
            case UI_F.OVERHEAT_UI:
                ret_ = isUI_[7];
                break;
            case UI_F.CHOICE_UI:
                ret_ = isUI_[8];
                break;
            case UI_F.BOOST_UI:
                ret_ = isUI_[9];
                break;
            case UI_F.SOULBURST_DIALOG_UI:
                ret_ = isUI_[10];
                break;
            case UI_F.MENU_UI:
                ret_ = isUI_[11];
                break;
            case UI_F.TUTORIAL_UI:
                ret_ = isUI_[12];
                break;
            case UI_F.TUTORIAL_ARROW_UI:
                ret_ = isUI_[13];
                break;
            case UI_F.TUTORIAL_SKIP_UI:
                ret_ = isUI_[14];
                break;
            case UI_F.LIMITTIME_UI:
                ret_ = isUI_[15];
                break;
            case UI_F.BATTLEORDER_UI:
                ret_ = isUI_[16];
                break;
            case UI_F.MULLIGUN_UI:
                ret_ = isUI_[17];
                break;
            case UI_F.BATTLELOG_UI:
                ret_ = isUI_[18];
                break;
            case UI_F.EMOTES_IN:
                ret_ = isUI_[19];
                break;
            case UI_F.TOP_MASK_UI:
                ret_ = isUI_[20];
                break;
            case UI_F.OPTION_DIALOG_UI:
                ret_ = isUI_[21];
                break;
            case UI_F.HELP_DIALOG_UI:
                ret_ = isUI_[22];
                break;
            case UI_F.STATUS_INFO_PLAYER:
                if(state_ == ConnectControl.STATUS.PLAYER) {
                    ret_ = isUI_[23];
                } else {
                    ret_ = GetUI_F( UI_F.STATUS_INFO_ENEMY , ConnectControl.STATUS.ENEMY );
                }
                break;
            case UI_F.STATUS_INFO_ENEMY:
                ret_ = isUI_[24];
                break;
            case UI_F.SELECT_CARD:
                ret_ = isUI_[25];
                break;
        }
        return ret_;
    }

    /// <summary>
    /// Finds the TOP panel object once through GetPnlObj and caches its PnlTopUI in pnlTopUI; later
    /// calls return the cached reference. If the object has no such component the field stays null
    /// and the lookup runs again on the next call.
    /// </summary>
    public PnlTopUI GetPnlTopUI() {
        PnlTopUI ret_ = null;
        if(pnlTopUI == null) {
            pnlTopUI = GetPnlObj( UI.TOP ).GetComponent<PnlTopUI>();
        }
        ret_ = pnlTopUI;
        return ret_;
    }

    /// <summary>
    /// Same lazy lookup and cache as GetPnlTopUI, for the CENTER panel and pnlCenterUI.
    /// </summary>
    public PnlCenterUI GetPnlCenterUI() {
        PnlCenterUI ret_ = null;
        if(pnlCenterUI == null) {
            pnlCenterUI = GetPnlObj( UI.CENTER ).GetComponent<PnlCenterUI>();
        }
        ret_ = pnlCenterUI;
        return ret_;
    }

    /// <summary>
    /// Same lazy lookup and cache, for the BOTTOM panel; StartApi uses it to place a summoned card
    /// on the field.
    /// </summary>
    public PnlBottomUI GetPnlBottomUI() {
        PnlBottomUI ret_ = null;
        if(pnlBottomUI == null) {
            pnlBottomUI = GetPnlObj( UI.BOTTOM ).GetComponent<PnlBottomUI>();
        }
        ret_ = pnlBottomUI;
        return ret_;
    }

    /// <summary>
    /// Same lazy lookup and cache, for the UNDERLINE panel and pnlUnderLineUI.
    /// </summary>
    public PnlUnderLineUI GetPnlUnderLineUI() {
        PnlUnderLineUI ret_ = null;
        if(pnlUnderLineUI == null) {
            pnlUnderLineUI = GetPnlObj( UI.UNDERLINE ).GetComponent<PnlUnderLineUI>();
        }
        ret_ = pnlUnderLineUI;
        return ret_;
    }
    /// <summary>
    /// アクション候補の追加
    /// </summary>
    public void SetSelectObj(CollBase select_ , bool last_ = true) {
        // select_ is used for the log before any check, so the argument must not be null.
        TCGCommon.BattleDebugLog( "SetSelectObj::" + select_.GetCollType() );
        // An object already in selectList is ignored, so each object appears at most once; the
        // list is still logged.
        if(!selectList.Contains( select_ )) {
            // With last_ true the object is appended and becomes selectLast, the entry StartApi
            // treats as the target.
            if(last_) {
                selectList.Add( select_ );
                selectLast = select_;
            }
            if(!last_) {
                if(selectList.Count != 0) {
                    // With last_ false the object goes just before the current last entry, so
                    // selectLast is unchanged. For example, [A] plus B gives [B, A]; the count is
                    // then 2, so B also becomes selectStart. With three or more entries
                    // selectStart is not changed.
                    selectList.Insert( selectList.Count - 1 , select_ );
                    if(selectList.Count == 2) {
                        selectStart = select_;
                    }
                } else {
                    // On an empty list a non-last object is simply appended and becomes
                    // selectLast.
                    selectList.Add( select_ );
                    selectLast = select_;
                }

            }
            // The first object in the list is also recorded as selectStart.
            if(selectList.Count == 1) {
                selectStart = selectLast;
            }
        }
        DebugList();
    }
    /// <summary>
    /// アクション候補の削除
    /// </summary>
    public void SetRemoveObj(CollBase select_ , bool all_ = false) {
        // As in SetSelectObj, select_ must not be null because it is logged before any check.
        TCGCommon.BattleDebugLog( "SetRemoveObj::" + select_.GetCollType() );
        if(selectList.Contains( select_ )) {
            // With all_ true the whole list is cleared, but only when select_ itself is in the
            // list; otherwise the call changes nothing.
            if(!all_) {
                selectList.Remove( select_ );
            } else {
                selectList.Clear();
            }
            // After a removal selectLast moves to the new final entry. selectStart is only reset
            // when the list becomes empty.
            if(selectList.Count != 0) {
                selectLast = selectList[selectList.Count - 1];
            } else {
                selectLast = null;
                selectStart = null;
            }
        }
        DebugList();
    }
    /// <summary>
    /// Builds one multi-line log string with each entry's index and object, with a NULL header when
    /// the list is empty.
    /// </summary>
    void DebugList() {
        string ins_ = selectList.Count == 0 ? "SelectList::NULL" : "SelectList::";
        for(int i = 0;i < selectList.Count;i++) {
            ins_ += "\ni::_" + i + "::LENGTH::" + selectList[i];
        }
        TCGCommon.BattleDebugLog( ins_ );
    }
    /// <summary>
    /// 選択した行動を実行
    /// </summary>
    public void StartApi(ConnectConfig.ApiType api_ ,int state_ = 0 ,bool com_ = false) {
        // Both players' data are read up front. mid is the player's MID unless com_ is true, in
        // which case the enemy's MID is sent with the request.
        PCDATA m_pcdata = ConnectControl.self.GetPcData( ConnectControl.STATUS.PLAYER );
        PCDATA e_pcdata = ConnectControl.self.GetPcData(ConnectControl.STATUS.ENEMY);
        long mid = com_ == false?m_pcdata.GetLong(PCDATA.LONG.MID):e_pcdata.GetLong( PCDATA.LONG.MID );
        ApiData api_data = null;
        ReciveData recive_data = null;
        // Every payload part starts as a default instance, and only the part that matches api_ is
        // replaced. All eight are packed into ReciveData together after the switch.
        ReciveData.MULLIGUN recive_mulligun = new ReciveData.MULLIGUN();
        ReciveData.REBOOT recive_reboot = new ReciveData.REBOOT();
        ReciveData.SUMMON recive_summon = new ReciveData.SUMMON();
        ReciveData.ATTACK recive_attack = new ReciveData.ATTACK();
        ReciveData.BOOST recive_boost = new ReciveData.BOOST();
        ReciveData.SPELL recive_spell = new ReciveData.SPELL();
        ReciveData.TRAP recive_trap = new ReciveData.TRAP();
        ReciveData.ABILITY recive_ability = new ReciveData.ABILITY();
        // saveData stays default unless an attack on an enemy unit fills it; after the switch only
        // a pair with nonzero cdid and ECdid is stored.
        SaveDamageData saveData = new SaveDamageData();
        bool is_unit = false;
        bool is_burst = false;

        switch(api_) {
            // Initial and deck requests use GetMID01 from the game data instead of either player's
            // MID.
            case ConnectConfig.ApiType.BATTLE_GET_INIT:
            case ConnectConfig.ApiType.BATTLE_GET_DECKS:
            GAMEDATA game_data = ConnectControl.self.GetGameData();
            mid = game_data.GetMID01();
                break;
            case ConnectConfig.ApiType.BATTLE_RETLY_CARD:
                string cdids = string.Empty;
                // Mulligan joins the cdids of every hand card in selectList with commas, for
                // example "12,15", and skips other selected objects. On the computer path the
                // string stays empty.
                if(!com_) {
                    for(int i = 0;i < selectList.Count;i++) {
                        BattleHandCard retly_card = null;
                        retly_card = selectList[i].GetComponent<BattleHandCard>();
                        if(retly_card != null) {
                            if(cdids != string.Empty) {
                                cdids += ",";
                            }
                            cdids += retly_card.GetCdid();
                        }
                    }
                } else {

                }
                TCGCommon.BattleDebugLog( "StartApi::BATTLE_RETLY_CARD::mulligun_::" + cdids );
                recive_mulligun = new ReciveData.MULLIGUN( cdids );
                break;
            case ConnectConfig.ApiType.BATTLE_REBOOT_PHASE:
                TCGCommon.BattleDebugLog( "StartApi::" + api_ );
                // state_ is passed straight into the REBOOT payload; no other branch uses it.
                recive_reboot = new ReciveData.REBOOT( state_ );
                break;
            case ConnectConfig.ApiType.BATTLE_SUMMON_UNIT:
                long cdid = 0;
                long cdmid = 0;
                long sid = 0;
                int pos = 0;
                int oh = 0;
                int ch = 0;
                int anim = 0;

                if(!com_) {
                    PnlBottomUI pnl_bottom_ui = GetPnlBottomUI();
                    BattleHandCard summon_hand = null;
                    BattleFieldCard summon_field = null;
                    // Scans selectList from the end. The hand card is overwritten on each hit
                    // until a field card has also been found, while the field card is the first
                    // one seen from the end. For example, [H1, F1, H2] gives H2 and F1, but [F1,
                    // H1, H2] gives H1 and F1.
                    for(int i = selectList.Count - 1;i >= 0;i--) {
                        BattleHandCard hand = selectList[i].GetComponent<BattleHandCard>();
                        BattleFieldCard field = selectList[i].GetComponent<BattleFieldCard>();
                        if(hand != null) {
                            summon_hand = hand;
                        } else if(field != null && summon_field == null) {
                            summon_field = field;
                        }

                        if(summon_hand != null && summon_field != null) {
                            break;
                        }
                    }

                    // summon_hand is used without a check, so a player summon requires at least
                    // one hand card in the selection.
                    cdmid = summon_hand.GetCdmid();
                    cdid = summon_hand.GetCdid();
                    // The summon position comes from GetSummonLeftNum on the hand card.
                    pos = summon_hand.GetSummonLeftNum();
                    sid = 0;
                    oh = 0;

                    SKILLCHECKDATA c_data = GetSkillCheckData();
                    ch = c_data.GetSendChoiceID();
                    anim = 0;

                    //overheat
                    long[] keywords = summon_hand.GetKeyWords( 0 );
                    // Keyword id 3 in the card's first keyword set sets is_burst, which stops the
                    // local SummonData record further down.
                    foreach(long trance in keywords) {
                        if(trance == 3) {
                            is_burst = true;
                        }
                    }

                    PCDATA pdata = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
                    int use_oh = pdata.GetInt(PCDATA.INTGER.OVER_HEAT_USE);
                    // oh is 1 only when OVER_HEAT_USE equals 3 and 0 for every other value;
                    // SetSpecailState(0, 5, false) is called only in the oh 1 case.
                    oh = (int)(use_oh == 3?1:0);
                    if(oh == 1) {
                        ConnectControl.self.SetSpecailState( 0 , 5 , false );
                    }

                    // The target is read only in BASE_HAND_UNIT_PLAYER_SKILL mode, from the type
                    // of selectLast. Any unit type sends the selected field card's cdid with anim
                    // 0, the own user sends anim 1, the enemy user sends anim 2, and anything else
                    // sends anim 3. Other modes keep sid 0 and anim 0.
                    CollControl.COLLTYPE coll_type = CollControl.self.GetCollBaseType();
                    switch(coll_type) {
                        case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER_SKILL:
                        CollBase cb = selectLast.GetComponent<CollBase>();
                        switch(cb.GetCollType()) {
                            case CollControl.COLLTYPE.UNIT_PLAYER:
                            case CollControl.COLLTYPE.UNIT_ENEMY:
                            case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                            case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                                // summon_field comes from the earlier scan and must be non-null
                                // when the target is a unit.
                                sid = summon_field.GetCdid();
                                anim = 0;
                                break;
                            case CollControl.COLLTYPE.USER_PLAYER:
                                sid = 0;
                                anim = 1;
                                break;
                            case CollControl.COLLTYPE.USER_ENEMY:
                            case CollControl.COLLTYPE.USER_ENEMY_GURDIAN_FRIEND:
                                sid = 0;
                                anim = 2;
                                break;
                            default:
                                sid = 0;
                                anim = 3;
                                break;
                        }
                        break;
                    }
                    // The cost record is saved only when overheat is not used (oh 0).
                    if(oh == 0) {
                        ConnectControl.self.SetSaveCostList( new SaveCostData( cdid ) );
                    }
                    // Before the server replies, the card is marked as used, created on the
                    // player's field at pos, and the field cards and their positions are
                    // refreshed. The collision mode then goes back to BASE.
                    ConnectControl.self.SetUseCardState( 0 , cdid , true );
                    CARDDATA cd = ConnectControl.self.GetCardData( cdid );
                    pnl_bottom_ui.CreateCard( ConnectControl.STATUS.PLAYER , cd , 0 , pos , 0 , ConnectControl.COMMOND.MAX );
                    pnl_bottom_ui.UpdateFieldCard();
                    pnl_bottom_ui.UpdateFieldPos( 0 ,UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL );
                    CollControl.self.SetCollBaseType( CollControl.COLLTYPE.BASE );

                    // Type id 1 sets is_unit, one of the conditions for the local summon record
                    // below.
                    if(cd.GetTypeID() == 1) {
                        is_unit = true;
                    }
                } else {
                    // The computer path takes every summon field from the first queued command,
                    // which must be a ComData.
                    ComData task = (ComData)ConnectControl.self.GetCommondList( 0 );
                    cdid = task.GetCdid();
                    pos = task.GetPos();
                    sid = task.GetSid();
                    oh = task.GetOh();
                    ch = task.GetCho();
                    anim = task.GetSel();
                }
                
                recive_summon = new ReciveData.SUMMON( cdid , pos , sid , oh , ch , anim );
                // A local summon record is queued only for a player summon outside a tutorial,
                // while summonId is still 0, for a type-1 card without keyword 3. summonId then
                // holds this cdid, so later summons skip this block until summonId is set back to
                // 0.
                if(!com_ && !ConnectControl.self.isTutorial() && summonId == 0 && is_unit && !is_burst) {
                    UnityEngine.Debug.Log("######## SUMMON cdid_" + cdid);
                    summonId = cdid;
                    long efId = 0;
                    efId = efIdMap[cdmid];
                    int choice = 0;
                    int burst = 0;
                    long[] sidList = new long[1] { 0 };
                    long hideSid = 0;
                    // The record carries the card's cdid, pos, oh and the effect id looked up from
                    // efIdMap by cdmid. Choice, burst and hidden sid are 0, and the sid list has a
                    // single 0.
                    SummonData.Summon summonData = new SummonData.Summon(cdid, pos, oh, efId, choice, burst, sidList, hideSid,0);

                    SummonData SAVE_DATA = new SummonData(ConnectControl.COMMOND.SUMMON_UNIT, mid, summonData);
                    SAVE_DATA.SetApiData(api_data);
                    SAVE_DATA.SetLastF(true);
                    ConnectControl.self.AddCommondList( SAVE_DATA );
                }
                TCGCommon.BattleDebugLog( "StartApi::" + api_ + "\nCDID::" + cdid + "\nPOS::" + pos + "\nSID::" + sid + "\nOH::" + oh + "\nCHO::" + ch + "\nSEL::" + anim );
                break;
            case ConnectConfig.ApiType.BATTLE_BOOST_UNIT:
                long contact_cdid = 0;
                long boost_sid = 0;

                if(!com_) {
                    BattleHandCard s_unit = null;
                    BattleFieldCard f_unit = null;
                    // The boost scan runs forward. The hand card is overwritten until a field card
                    // is also found; the first field card seen is kept, and the loop stops once
                    // both exist. Both are used without a check.
                    for(int i = 0;i < selectList.Count;i++) {
                        BattleHandCard summon_char = selectList[i].GetComponent<BattleHandCard>();
                        BattleFieldCard field_char = selectList[i].GetComponent<BattleFieldCard>();
                        if(summon_char != null) {
                            s_unit = summon_char;
                        } else if(field_char != null) {
                            f_unit = field_char;
                        }

                        if(s_unit != null && f_unit != null) {
                            break;
                        }
                    }

                    contact_cdid = s_unit.GetCdid();
                    boost_sid = f_unit.GetCdid();
                    // Boost saves cost data but, unlike summon, spell, trap and ability, does not
                    // call SetUseCardState.
                    ConnectControl.self.SetSaveCostList( new SaveCostData( contact_cdid ) );
                    CollControl.self.SetCollBaseType( CollControl.COLLTYPE.BASE );
                } else {
                    ComData task = (ComData)ConnectControl.self.GetCommondList( 0 );
                    contact_cdid = task.GetCdid();
                    boost_sid = task.GetSid();
                }
                recive_boost = new ReciveData.BOOST( contact_cdid , boost_sid );
                TCGCommon.BattleDebugLog( "StartApi::" + api_ );
                break;
            case ConnectConfig.ApiType.BATTLE_ATTACK_UNIT:
                long field_cdid = 0;
                int arg = 0;
                long target_sid = 0;

                if(!com_) {
                    BattleFieldCard attack_field = null;
                    // The attacker is the first field card in selection order, and it must exist.
                    for(int i = 0;i < selectList.Count;i++) {
                        attack_field = selectList[i].GetComponent<BattleFieldCard>();
                        if(attack_field != null) {
                            break;
                        }
                    }
                    field_cdid = attack_field.GetCdid();
                    arg = 0;
                    target_sid = 0;
                    // The target depends on selectLast's type. An enemy unit, including the
                    // spell-skill variant, gives arg 0, its cdid as target and a SaveDamageData
                    // pair. The enemy user gives arg 2 with target 0. Any other type keeps arg 0
                    // and target 0.
                    CollBase cb = selectLast.GetComponent<CollBase>();
                    switch(cb.GetCollType()) {
                        case CollControl.COLLTYPE.UNIT_ENEMY:
                        case CollControl.COLLTYPE.UNIT_ENEMY_SPELL_SKILL:
                            arg = 0;
                            target_sid = selectLast.GetComponent<BattleFieldCard>().GetCdid();
                            saveData = new SaveDamageData( field_cdid , target_sid );
                            break;
                        case CollControl.COLLTYPE.USER_ENEMY:
                            arg = 2;
                            break;
                    }
                    CollControl.self.SetCollBaseType( CollControl.COLLTYPE.BASE );
                } else {
                    ComData task = (ComData)ConnectControl.self.GetCommondList( 0 );
                    field_cdid = task.GetCdid();
                    arg = task.GetSel();
                    target_sid = task.GetSid();
                }

                recive_attack = new ReciveData.ATTACK( field_cdid , arg , target_sid );
                TCGCommon.BattleDebugLog( "StartApi::" + api_ );
                break;
            case ConnectConfig.ApiType.BATTLE_USE_SPELL:
                long spell_cdid = 0;
                int use_spell_target_id = 0;
                long use_spell_target_cdid = 0;
                int use_spell_oh = 0;
                int use_choice_id = 0;

                if(!com_) {

                    BattleHandCard hand_card = null;
                    BattleFieldCard f_card = null;
                    // Same forward scan as boost: the hand card is overwritten until a field card
                    // is also found, and hand_card must end non-null.
                    for(int i = 0;i < selectList.Count;i++) {
                        BattleHandCard spell_char = selectList[i].GetComponent<BattleHandCard>();
                        BattleFieldCard spell_card = selectList[i].GetComponent<BattleFieldCard>();
                        if(spell_char != null) {
                            hand_card = spell_char;
                        } else if(spell_card != null) {
                            f_card = spell_card;
                        }

                        if(hand_card != null && f_card != null) {
                            break;
                        }
                    }
                    spell_cdid = hand_card.GetCdid();
                    use_spell_target_id = 0;
                    use_spell_target_cdid = 0;
                    use_spell_oh = 0;

                    use_choice_id = GetSkillCheckData().GetSendChoiceID();

                    PCDATA pdata = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
                    int use_oh = pdata.GetInt(PCDATA.INTGER.OVER_HEAT_USE);
                    // use_spell_oh follows the same OVER_HEAT_USE == 3 rule as summon, but no
                    // SetSpecailState call is made here.
                    use_spell_oh = (int)(use_oh == 3?1:0);

                    // The target id depends on the collision mode. Choice or plain player spell
                    // modes send 3. Select mode uses selectLast's type like summon: 0 with the
                    // field card's cdid, 1 for the own user, 2 for the enemy user, 3 otherwise.
                    // Virus mode sends 3. Any other mode leaves 0.
                    switch(CollControl.self.GetCollBaseType()) {
                        case CollControl.COLLTYPE.BASE_CHOICE:
                        case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER:
                            use_spell_target_id = 3;
                            use_spell_target_cdid = 0;
                            break;
                        case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER_SELECT:
                            CollBase cb = selectLast.GetComponent<CollBase>();
                            switch(cb.GetCollType())
                            {
                                case CollControl.COLLTYPE.UNIT_PLAYER:
                                case CollControl.COLLTYPE.UNIT_ENEMY:
                                case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                                case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                                    use_spell_target_id = 0;
                                    // f_card must have been found by the scan when the last
                                    // selection is a unit.
                                    use_spell_target_cdid = f_card.GetCdid();
                                    break;
                                case CollControl.COLLTYPE.USER_PLAYER:
                                    use_spell_target_id = 1;
                                    use_spell_target_cdid = 0;
                                    break;
                                case CollControl.COLLTYPE.USER_ENEMY:
                                case CollControl.COLLTYPE.USER_ENEMY_GURDIAN_FRIEND:
                                    use_spell_target_id = 2;
                                    use_spell_target_cdid = 0;
                                    break;
                                default:
                                    use_spell_target_id = 3;
                                    use_spell_target_cdid = 0;
                                    break;
                            }
                            break;
                        case CollControl.COLLTYPE.BASE_HAND_VIRUS_PLAYER:
                            use_spell_target_id = 3;
                            use_spell_target_cdid = 0;
                            break;
                    }

                    ConnectControl.self.SetSaveCostList( new SaveCostData( spell_cdid ) );
                    ConnectControl.self.SetUseCardState( 0 , spell_cdid , true );
                    CollControl.self.SetCollBaseType( CollControl.COLLTYPE.BASE );
                } else {
                    // The computer path reads cdid, target, overheat and choice from the first
                    // queued command.
                    ComData task = (ComData)ConnectControl.self.GetCommondList( 0 );
                    spell_cdid = task.GetCdid();
                    use_spell_target_id = task.GetSel();
                    use_spell_target_cdid = task.GetSid();
                    use_spell_oh = task.GetOh();
                    use_choice_id = task.GetCho();
                }
                recive_spell = new ReciveData.SPELL( spell_cdid , use_spell_target_id , use_spell_target_cdid , use_spell_oh , use_choice_id );
                TCGCommon.BattleDebugLog( "StartApi::" + api_ + "\nCDID::" + spell_cdid + "\nSEL::" + use_spell_target_id + "\nOH::" + use_spell_oh + "\nCHO::" + use_choice_id );
                break;
            case ConnectConfig.ApiType.BATTLE_SET_TRAP:
                long trap_cdid = 0;
                int sel = 0;
                long sid2 = 0;
                int oh2 = 0;
                if(!com_) {
                    BattleHandCard trap_hand = null;
                    // The trap card is the first hand card in selection order; the loop stops as
                    // soon as one is found.
                    for(int i = 0;i < selectList.Count;i++) {
                        BattleHandCard trap_card = selectList[i].GetComponent<BattleHandCard>();
                        if(trap_card != null) {
                            trap_hand = trap_card;
                        }

                        if(trap_hand != null) {
                            break;
                        }
                    }
                    trap_cdid = trap_hand.GetCdid();
                    sel = 0;
                    sid2 = 0;
                    oh2 = 0;
                    ConnectControl.self.SetSaveCostList( new SaveCostData( trap_cdid ) );
                    ConnectControl.self.SetUseCardState( 0 , trap_cdid , true );
                    CollControl.self.SetCollBaseType( CollControl.COLLTYPE.BASE );
                } else {
                    ComData task = (ComData)ConnectControl.self.GetCommondList( 0 );
                    trap_cdid = task.GetCdid();
                    sel = task.GetSel();
                    sid2 = task.GetSid();
                    oh2 = task.GetOh();
                }
                
                // The TRAP payload is built from the card's cdid alone.
                recive_trap = new ReciveData.TRAP( trap_cdid );
                TCGCommon.BattleDebugLog( "StartApi::" + api_ );
                break;
            case ConnectConfig.ApiType.BATTLE_USE_ABILITY:
                long ability_cdid = 0;
                int ability_sel = 0;
                long ability_sid = 0;
                int ability_id = 0;

                if(!com_) {

                    BattleHandCard ability_char = null;
                    BattleFieldCard ability_card = null;
                    for(int i = 0;i < selectList.Count;i++) {
                        BattleHandCard spell_char = selectList[i].GetComponent<BattleHandCard>();
                        BattleFieldCard spell_card = selectList[i].GetComponent<BattleFieldCard>();
                        if(spell_char != null) {
                            ability_char = spell_char;
                        } else if(spell_card != null) {
                            ability_card = spell_card;
                        }

                        if(ability_char != null && ability_card != null) {
                            break;
                        }
                    }
                    // The ability's cdid and default target sid come from useAbilityCardID and its
                    // id from abilityID, not from the scanned cards. The scan only supplies
                    // ability_card for a unit target.
                    ability_cdid = useAbilityCardID;
                    ability_sel = 0;
                    ability_sid = useAbilityCardID;
                    ability_id = abilityID;
                    CollControl.COLLTYPE coll_type = CollControl.self.GetCollBaseType();
                    // In BASE_FIELD_UNIT_ABILITY mode selectLast's type gives ability_sel 0 with
                    // the field card's cdid, 1 for the own user, 2 for the enemy user, and 3
                    // otherwise.
                    switch(coll_type) {
                        case CollControl.COLLTYPE.BASE_FIELD_UNIT_ABILITY:
                        CollBase cb = selectLast.GetComponent<CollBase>();
                        switch(cb.GetCollType()) {
                            case CollControl.COLLTYPE.UNIT_PLAYER:
                            case CollControl.COLLTYPE.UNIT_ENEMY:
                            case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                            case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                                ability_sel = 0;
                                ability_sid = ability_card.GetCdid();
                                break;
                            case CollControl.COLLTYPE.USER_PLAYER:
                                ability_sel = 1;
                                ability_sid = 0;
                                break;
                            case CollControl.COLLTYPE.USER_ENEMY:
                            case CollControl.COLLTYPE.USER_ENEMY_GURDIAN_FRIEND:
                                ability_sel = 2;
                                ability_sid = 0;
                                break;
                            default:
                                ability_sel = 3;
                                ability_sid = 0;
                                break;
                        }
                        break;
                    }
                    ConnectControl.self.SetSaveCostList( new SaveCostData( ability_cdid ) );
                    ConnectControl.self.SetUseCardState( 0 , ability_cdid , true );
                    CollControl.self.SetCollBaseType( CollControl.COLLTYPE.BASE );
                } else {
                    // The computer path sets cdid, sel and sid from the queued command; ability_id
                    // still comes from abilityID.
                    ComData task = (ComData)ConnectControl.self.GetCommondList( 0 );
                    ability_cdid = task.GetCdid();
                    ability_sel = task.GetSel();
                    ability_sid = task.GetSid();
                }
                recive_ability = new ReciveData.ABILITY( ability_cdid , ability_sel , ability_sid , ability_id );
                TCGCommon.BattleDebugLog( "StartApi::" + api_ + "\nCDID::" + ability_cdid + "\nSEL::" + ability_sel + "\nSID::" + ability_sid + "\nABILITY ID::" + ability_id );
                break;
            case ConnectConfig.ApiType.BATTLE_SELECT_CARD:
                long select_cdid = 0;
                if(!com_) {
                    BattleHandCard hand_select_card = null;
                    // The selected card is the first hand card in selection order and must exist.
                    for(int i = 0;i < selectList.Count;i++) {
                        BattleHandCard spell_select_char = selectList[i].GetComponent<BattleHandCard>();
                        if(spell_select_char != null) {
                            hand_select_card = spell_select_char;
                            break;
                        }
                    }
                    select_cdid = hand_select_card.GetCdid();
                    ConnectControl.self.SetSaveCostList( new SaveCostData( select_cdid ) );
                    ConnectControl.self.SetUseCardState( 0 , select_cdid , true );
                    CollControl.self.SetCollBaseType( CollControl.COLLTYPE.BASE );
                } else {
                    ComData task = (ComData)ConnectControl.self.GetCommondList( 0 );
                    select_cdid = task.GetCdid();
                }
                // Card selection reuses the SPELL payload slot with target, overheat and choice
                // all 0, overwriting nothing else.
                recive_spell = new ReciveData.SPELL( select_cdid , 0 , 0 , 0 , 0 );
                TCGCommon.BattleDebugLog( "StartApi::" + api_ + "\nCDID::" + select_cdid );
                break;
        }

        // The request header pairs the API type with the MID chosen at the top or in the init and
        // deck cases.
        api_data = new ApiData( api_ , mid  );
        recive_data = new ReciveData( recive_mulligun , recive_reboot , recive_summon , recive_attack , recive_boost , recive_spell , recive_trap , recive_ability);
        TCGCommon.BattleDebugLog( "StartApi::" + api_ );
        // DEBUG_SOLO only stores a filled damage pair. The five tutorial types do nothing further.
        // Every other game type stores the pair, then passes the request to UpdataMainCor and
        // starts the main coroutine, so only those types hand the built request on from here.
        switch(ConnectControl.self.GetGameType(false) ) {
            case TCGCommon.GAMETYPE.DEBUG_SOLO:
                if(saveData.GetCdid() != 0 && saveData.GetECdid() != 0) {
                    ConnectControl.self.SetSaveDamageList( saveData );
                }
                break;
            case TCGCommon.GAMETYPE.TUTORIAL_01:
            case TCGCommon.GAMETYPE.TUTORIAL_02:
            case TCGCommon.GAMETYPE.TUTORIAL_03:
            case TCGCommon.GAMETYPE.TUTORIAL_04:
            case TCGCommon.GAMETYPE.TUTORIAL_05:
                break;
            default:
                if(saveData.GetCdid() != 0 && saveData.GetECdid() != 0) {
                    ConnectControl.self.SetSaveDamageList( saveData );
                }
                ConnectControl.self.UpdataMainCor( api_data , recive_data );
                ConnectControl.self.StartMainCor();
                break;
        }


        // The selection is reset for every api_ and game type, so StartApi must run after the
        // selection is complete, and the next action starts from an empty list.
        ResetSelectList();
    }

    #endregion PUBLIC_VOID

    #region PUBLIC_GET
    /// <summary>
    /// Returns the entry recorded as the start by SetSelectObj; it becomes null once SetRemoveObj
    /// empties the list.
    /// </summary>
    public CollBase GetSelectStart() {
        return selectStart;
    }

    /// <summary>
    /// Returns the final list entry, which StartApi reads as the target of summon skills, attacks,
    /// spells and abilities.
    /// </summary>
    public CollBase GetSelectLast() {
        return selectLast;
    }
    #endregion PUBLIC_GET
}
