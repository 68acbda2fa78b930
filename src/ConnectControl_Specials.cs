/*
 * Chooses which voice clip a card plays at each battle timing, and provides lookups over the
 * loaded asset dictionaries, the saved BGM list, the log list and the saved damage and cost lists.
 * GetVoice_Specials reads the timing from a VOICECHECKDATA and maps the card's cdid to a voice mid
 * with GetVoiceMiD. It then sets a DownLoadManager.VOICE on the data, and at some timings it also
 * moves the speaking cdid to another card on the field. Its conditions read the pending command
 * list, each side's field cards through uiControl's bottom panel, player data, and the
 * specialVoice field, which SetSpecialVoice fills and the SUMMON branch uses up. A card's side is
 * found by comparing its owner's user id with GetMiD(): a match means PLAYER. Most other methods
 * are thin wrappers, but GetSaveDamageList_Pow totals attack values by keyword and dumps the
 * damage list in debug builds.
 */
using System;
using UnityEngine;

public partial class ConnectControl : AppBaseControl
{

    /// <summary>
    /// Returns cData_ after setting its voice, and at some timings its cdid, from the timing and
    /// the card's voice mid. Timings without a case, and cases whose conditions fail, return it
    /// with the voice it arrived with. Several SUMMON cases return early at the first match; this
    /// skips the outer break but ends at the same return value.
    /// </summary>
    public BattleData.VOICECHECKDATA GetVoice_Specials (BattleData.VOICECHECKDATA cData_)
    {
        // Every card-specific case below compares the voice mid, not the cdid. Any cdids that
        // GetVoiceMiD maps to the same mid therefore take the same branch.
        long mid = GetVoiceMiD (cData_.GetCdid());
        switch (cData_.GetTiming())
        {
            //召喚
            case BattleData.VOICECHECKDATA.TIMING.SUMMON:
                {
                    //デフォルト
                    cData_.SetVoice (DownLoadManager.VOICE.SUMMON);
                    // SUMMON is already preset, so a case whose condition fails leaves the plain
                    // summon voice.
                    switch (mid)
                    {
                        // Only the first entry in the command list is read. OTHER_01 is chosen
                        // when that entry is SummonData whose GetOh() is exactly 1; otherwise the
                        // preset summon voice stays.
                        case 100001:
                        case 100087:
                            {
                                // Index 0 is the first pending command; a null result is treated
                                // as nothing to inspect.
                                BattleData.CommondData commondData = GetCommondList (0);
                                if (commondData != null)
                                {
                                    // The as-cast gives null for any other command type, which
                                    // counts as no match.
                                    BattleData.SummonData sData = commondData as BattleData.SummonData;
                                    if (sData != null)
                                    {
                                        if (sData.GetOh() == 1)
                                        {
                                            cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                            return cData_;
                                        }
                                    }
                                }
                                break;
                            }
                        // Matches when the first pending command is SUMMON_UNIT_OS_TRS. Any other
                        // command, or none, keeps the summon voice.
                        case 100003:
                        case 200003:
                            {
                                BattleData.CommondData commondData = GetCommondList (0);
                                if (commondData != null)
                                {
                                    // GetCommond reads the command type stored on that entry.
                                    ConnectControl.COMMOND commond = commondData.GetCommond();
                                    if (commond == ConnectControl.COMMOND.SUMMON_UNIT_OS_TRS)
                                    {
                                        cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                    }
                                }
                            }
                            break;
                        // Scans the summoning card's own side for a card with voice mid 200033.
                        // The first one found selects OTHER_02 and returns at once.
                        case 200035:
                            {
                                var field = uiControl.GetPnlBottomUI ();
                                // The card data is fetched by cdid only to learn its owner. The
                                // owner's user id decides which side counts as its own.
                                BattleData.CARDDATA card = GetCardData(cData_.GetCdid());
                                BattleData.BATTLECARDDATA user_ = card.GetBattleCardData();
                                ConnectControl.STATUS status = user_.GetUserID() == GetMiD() ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY;
                                // GetFieldCard gives the number of cards on a side. An empty side
                                // skips the loop and keeps the summon voice.
                                for (int i = 0; i < field.GetFieldCard((int)status); i++)
                                {
                                    // Null slots are skipped rather than ending the scan.
                                    BattleFieldCard battleFieldCard = field.GetBattleFieldCard (status, i);
                                    if (battleFieldCard != null)
                                    {
                                        // Field cards are also compared by voice mid, so any cdid
                                        // that shares the mid matches.
                                        long fidMid = GetVoiceMiD (battleFieldCard.GetCdid());
                                        if ( fidMid == 200033 )
                                        {
                                            cData_.SetVoice(DownLoadManager.VOICE.OTHER_02);
                                            return cData_;
                                        }
                                    }
                                }
                                break;
                            }
                        // Same own-side scan as the case above, but it matches voice mid 400005
                        // and chooses OTHER_01.
                        case 400033:
                            {
                                var field = uiControl.GetPnlBottomUI ();
                                BattleData.CARDDATA card = GetCardData(cData_.GetCdid());
                                BattleData.BATTLECARDDATA user_ = card.GetBattleCardData();
                                ConnectControl.STATUS status = user_.GetUserID() == GetMiD() ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY;
                                for (int i = 0; i < field.GetFieldCard((int)status); i++)
                                {
                                    BattleFieldCard battleFieldCard = field.GetBattleFieldCard (status, i);
                                    if (battleFieldCard != null)
                                    {
                                        long fidMid = GetVoiceMiD (battleFieldCard.GetCdid());
                                        if ( fidMid == 400005 )
                                        {
                                            cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                            return cData_;
                                        }
                                    }
                                }
                                break;
                            }
                        //朱竜の聖璃　ヨルハン
                        case 500023:
                            {
                                var field = uiControl.GetPnlBottomUI ();
                                BattleData.CARDDATA card = GetCardData(cData_.GetCdid());
                                BattleData.BATTLECARDDATA user_ = card.GetBattleCardData();
                                // The ternary is reversed here: status is the side opposite the
                                // owner.
                                ConnectControl.STATUS status = user_.GetUserID() == GetMiD() ? ConnectControl.STATUS.ENEMY : ConnectControl.STATUS.PLAYER;
                                // OTHER_01 needs at least one card on the opposite side and no
                                // DUST_UNIT command recorded for this cdid through
                                // self.GetCommondCardData. If either test fails, the summon voice
                                // stays.
                                if (field.GetFieldCard((int)status) > 0)
                                {
                                    if (self.GetCommondCardData (cData_.GetCdid(), COMMOND.DUST_UNIT) == false)
                                    {
                                        cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                        return cData_;
                                    }
                                }
                                break;
                            }
                        // Opposite-side scan that matches on card kind instead of voice mid. The
                        // first DRAGON card found selects OTHER_01.
                        case 500025:
                            {
                                var field = uiControl.GetPnlBottomUI ();
                                BattleData.CARDDATA card = GetCardData(cData_.GetCdid());
                                BattleData.BATTLECARDDATA user_ = card.GetBattleCardData();
                                ConnectControl.STATUS status = user_.GetUserID() == GetMiD() ? ConnectControl.STATUS.ENEMY : ConnectControl.STATUS.PLAYER;
                                for (int i = 0; i < field.GetFieldCard((int)status); i++)
                                {
                                    BattleFieldCard battleFieldCard = field.GetBattleFieldCard (status, i);
                                    if (battleFieldCard != null && battleFieldCard.GetKind (TCGCommon.CARDKIND.DRAGON))
                                    {
                                        cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                        return cData_;
                                    }
                                }
                                break;
                            }
                        // Opposite-side scan that accepts either of two voice mids, 100001 or
                        // 100087. That is the same pair that has its own case at the top of this
                        // switch.
                        case 100093:
                            {
                                var field = uiControl.GetPnlBottomUI ();
                                BattleData.CARDDATA card = GetCardData(cData_.GetCdid());
                                BattleData.BATTLECARDDATA user_ = card.GetBattleCardData();
                                ConnectControl.STATUS status = user_.GetUserID() == GetMiD() ? ConnectControl.STATUS.ENEMY : ConnectControl.STATUS.PLAYER;
                                for (int i = 0; i < field.GetFieldCard((int)status); i++)
                                {
                                    BattleFieldCard battleFieldCard = field.GetBattleFieldCard (status, i);
                                    if (battleFieldCard != null)
                                    {
                                        long fidMid = GetVoiceMiD (battleFieldCard.GetCdid());
                                        if ( fidMid == 100001 || fidMid == 100087 )
                                        {
                                            cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                            return cData_;
                                        }
                                    }
                                }
                                break;
                            }
                        // Opposite-side scan for voice mid 400003.
                        case 400097:
                            {
                                var field = uiControl.GetPnlBottomUI ();
                                BattleData.CARDDATA card = GetCardData(cData_.GetCdid());
                                BattleData.BATTLECARDDATA user_ = card.GetBattleCardData();
                                ConnectControl.STATUS status = user_.GetUserID() == GetMiD() ? ConnectControl.STATUS.ENEMY : ConnectControl.STATUS.PLAYER;
                                for (int i = 0; i < field.GetFieldCard((int)status); i++)
                                {
                                    BattleFieldCard battleFieldCard = field.GetBattleFieldCard (status, i);
                                    if (battleFieldCard != null)
                                    {
                                        long fidMid = GetVoiceMiD (battleFieldCard.GetCdid());
                                        if ( fidMid == 400003 )
                                        {
                                            cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                            return cData_;
                                        }
                                    }
                                }
                                break;
                            }
                        // Own-side scan, with the ternary not reversed, for voice mid 300001.
                        case 300099:
                            {
                                var field = uiControl.GetPnlBottomUI ();
                                BattleData.CARDDATA card = GetCardData(cData_.GetCdid());
                                BattleData.BATTLECARDDATA user_ = card.GetBattleCardData();
                                ConnectControl.STATUS status = user_.GetUserID() == GetMiD() ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY;
                                for (int i = 0; i < field.GetFieldCard((int)status); i++)
                                {
                                    BattleFieldCard battleFieldCard = field.GetBattleFieldCard (status, i);
                                    if (battleFieldCard != null)
                                    {
                                        long fidMid = GetVoiceMiD (battleFieldCard.GetCdid());
                                        if ( fidMid == 300001 )
                                        {
                                            cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                            return cData_;
                                        }
                                    }
                                }
                                break;
                            }
                        // Scans both sides, PLAYER first and then ENEMY, for voice mid 500007. The
                        // owner plays no part in choosing the side.
                        case 500105:
                            {
                                var field = uiControl.GetPnlBottomUI ();
                                BattleData.CARDDATA card = GetCardData(cData_.GetCdid());
                                BattleData.BATTLECARDDATA user_ = card.GetBattleCardData();
                                // i == 0 maps to PLAYER and i == 1 to ENEMY; the first match on
                                // either side returns.
                                for (int i = 0; i < 2; i++)
                                {
                                    ConnectControl.STATUS status = i == 0 ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY;
                                    for (int p = 0; p < field.GetFieldCard((int)status); p++)
                                    {
                                        BattleFieldCard battleFieldCard = field.GetBattleFieldCard (status, p);
                                        if (battleFieldCard != null)
                                        {
                                            long fidMid = GetVoiceMiD (battleFieldCard.GetCdid());
                                            if (fidMid == 500007)
                                            {
                                                cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                                return cData_;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        //ウガガ,ドンビビ
                        case 300085:
                            {
                                BattleData.CARDDATA card = GetCardData(cData_.GetCdid());
                                BattleData.BATTLECARDDATA user_ = card.GetBattleCardData();
                                ConnectControl.STATUS status = user_.GetUserID() == GetMiD() ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY;
                                // GetPcData is called with the owner's side, so each player's own
                                // count drives their card's voice.
                                BattleData.PCDATA sData = GetPcData (status);
                                int pcCount = sData.GetInt (BattleData.PCDATA.INTGER.PON_COUNT);
                                if (pcCount < 5)
                                {
                                    cData_.SetVoice(DownLoadManager.VOICE.SUMMON);
                                }
                                else if (pcCount >= 5 && pcCount <= 8)
                                {
                                    cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                }
                                else if (pcCount == 9)
                                {
                                    cData_.SetVoice(DownLoadManager.VOICE.OTHER_02);
                                }
                            }
                            break;
                        // Same two-side scan for voice mid 500007 as case 500105.
                        case 500101:
                            {
                                var field = uiControl.GetPnlBottomUI ();
                                BattleData.CARDDATA card = GetCardData(cData_.GetCdid());
                                BattleData.BATTLECARDDATA user_ = card.GetBattleCardData();
                                for (int i = 0; i < 2; i++)
                                {
                                    ConnectControl.STATUS status = i == 0 ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY;
                                    for (int p = 0; p < field.GetFieldCard((int)status); p++)
                                    {
                                        BattleFieldCard battleFieldCard = field.GetBattleFieldCard (status, p);
                                        if (battleFieldCard != null)
                                        {
                                            long fidMid = GetVoiceMiD (battleFieldCard.GetCdid());
                                            if (fidMid == 500007)
                                            {
                                                cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                                return cData_;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        //稼ぐは土地！常陸路ミツナリ
                        case 500087:
                            {
                                // Walks the whole command list for the first StatusBonusData that
                                // is self-caused, meaning its cause cdid is 0 or equals its own
                                // cdid.
                                for (int i = 0; i < GetCommondCount(); i++)
                                {
                                    BattleData.CommondData commondData = GetCommondList (i);
                                    if (commondData is BattleData.StatusBonusData)
                                    {
                                        BattleData.StatusBonusData statusBonusData = (BattleData.StatusBonusData)commondData;
                                        if (statusBonusData.GetCauseCdid() == 0 || statusBonusData.GetCauseCdid() == statusBonusData.GetCdid())
                                        {
                                            bool changeHp = statusBonusData.GetChangeHp();
                                            bool changePow = statusBonusData.GetChangePow();
                                            // An HP change takes priority. HP changed gives
                                            // OTHER_02; otherwise a power change gives OTHER_01;
                                            // otherwise the summon voice stays.
                                            if (changeHp)
                                            {
                                                cData_.SetVoice(DownLoadManager.VOICE.OTHER_02);
                                            }
                                            else if (changePow)
                                            {
                                                cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                            }
                                            // This break leaves only the for loop, so just the
                                            // first qualifying bonus decides. The break after the
                                            // block then leaves the switch.
                                            break;
                                        }
                                    }
                                }
                            }
                            break;
                        //白斬費ウルウル
                        case 100171:
                            {
                                // CheckFieldUnit looks at the side opposite the summoning card's
                                // owner. This case and the ones that use it below therefore react
                                // to the opponent's units, compared by voice mid.
                                if (CheckFieldUnit (cData_, 100017))
                                {
                                    cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                }
                            }
                            break;
                        //アルクル超超奮迅バッフィアイアン
                        case 200123:
                            {
                                if (CheckFieldUnit (cData_, 200085))
                                {
                                    cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                }
                            }
                            break;
                        //何だコイツ?
                        case 200127:
                            {
                                //拳勝利時発動スキルフラグが立っていたらそのボイスを採用
                                if (specialVoice != DownLoadManager.VOICE.MAX)
                                {
                                    // A pending specialVoice, where MAX means none, is applied and
                                    // then reset to MAX so it is used only once.
                                    cData_.SetVoice(specialVoice);
                                    specialVoice = DownLoadManager.VOICE.MAX;
                                }
                                //場にミウルダがいたら
                                if (CheckFieldUnit (cData_, 200033))
                                {
                                    // This check runs after the special voice, so when both apply,
                                    // OTHER_02 overrides it.
                                    cData_.SetVoice(DownLoadManager.VOICE.OTHER_02);
                                }
                            }
                            break;
                        //風滅翔の守護者　ミツムシ
                        case 200133:
                            {
                                // Cases 200133 and 200135 each check for the other on the opposite
                                // side, so either card of the pair reacts when the other is
                                // already there.
                                if (CheckFieldUnit (cData_, 200135))
                                {
                                    cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                }
                            }
                            break;
                        case 200135:
                            {
                                if (CheckFieldUnit (cData_, 200133))
                                {
                                    cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                }
                            }
                            break;
                        //終焉の斬　ミウルグス
                        case 300123:
                            {
                                // Cases 300123 and 300125 form the same kind of mutual pair as the
                                // two cases above.
                                if (CheckFieldUnit (cData_, 300125))
                                {
                                    cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                }
                            }
                            break;
                        case 300125:
                            {
                                if (CheckFieldUnit (cData_, 300123))
                                {
                                    cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                }
                            }
                            break;
                        //白袖椀　ミウルルー ミウルスルー海賊のミウルミ
                        case 400131:
                            {
                                // Either of two voice mids on the opposite side selects OTHER_01.
                                // The second check runs only when the first fails.
                                if (CheckFieldUnit (cData_, 400003) || CheckFieldUnit (cData_, 400097))
                                {
                                    cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                }
                            }
                            break;
                        //双迅首星鉄ゼレムルグン
                        case 500173:
                            {
                                var field = uiControl.GetPnlBottomUI ();
                                BattleData.CARDDATA card = GetCardData(cData_.GetCdid());
                                BattleData.BATTLECARDDATA user_ = card.GetBattleCardData();
                                ConnectControl.STATUS status = user_.GetUserID() == GetMiD() ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY;
                                // Counts the owner's own field cards, but both branches select
                                // SUMMON, the value already preset.
                                if (field.GetFieldCard((int)status) > 1)
                                {
                                    //ボイス分岐
                                    cData_.SetVoice(DownLoadManager.VOICE.SUMMON);
                                }
                                else
                                {
                                    cData_.SetVoice(DownLoadManager.VOICE.SUMMON);
                                }
                            }
                            break;
                        //デフォルトボイス
                        default:
                            {
                                // Any other voice mid sets SUMMON again, the same voice preset
                                // before this switch.
                                cData_.SetVoice (DownLoadManager.VOICE.SUMMON);
                            }
                            break;
                    }
                    // Leaves the timing switch. Every SUMMON path that did not return early
                    // reaches the shared return.
                    break;
                }
            //召喚後が必要なセリフをする場合
            case BattleData.VOICECHECKDATA.TIMING.SUMMON_END:
                {
                    // No voice is preset at this timing. Unless a case sets one, cData_ keeps the
                    // voice it came in with.
                    switch (mid)
                    {
                        //ラング
                        case 100005:
                            // Voice mid 100005 plays its EFFECT voice after its own summon.
                            cData_.SetVoice (DownLoadManager.VOICE.EFFECT);
                            break;
                        default:
                            {
                                // Checks whether another card answers this summon. The summoned
                                // card, now on its owner's field, must have the GUARDIAN keyword,
                                // and the opposite side must hold a card with voice mid 100005. If
                                // so, the voice becomes OTHER_01 and cdid switches to that card,
                                // so a different card speaks.
                                bool checkGuardian = false;
                                long checkCdid = 0;
                                var field = uiControl.GetPnlBottomUI ();
                                BattleData.CARDDATA card = GetCardData(cData_.GetCdid());
                                BattleData.BATTLECARDDATA user_ = card.GetBattleCardData();
                                ConnectControl.STATUS status = user_.GetUserID() == GetMiD() ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY;
                                BattleData.BATTLECARDDATA user = card.GetBattleCardData();
                                // opponentStatus is the side opposite the summoned card's owner;
                                // status is the owner's side.
                                ConnectControl.STATUS opponentStatus = user.GetUserID() == GetMiD() ? ConnectControl.STATUS.ENEMY : ConnectControl.STATUS.PLAYER;
                                // GetCommondCard_Field finds the summoned card on the owner's
                                // field by its id. If it returns null, the guardian check is
                                // skipped.
                                BattleFieldCard summon = field.GetCommondCard_Field ((int)status, card.GetId(), true);
                                if (summon != null && summon.GetKeyWord(TCGCommon.CARDKEYWORD.GUARDIAN) == true)
                                {
                                    for (int i = 0; i < field.GetFieldCard((int)opponentStatus); i++)
                                    {
                                        BattleFieldCard battleFieldCard = field.GetBattleFieldCard (opponentStatus, i);
                                        if (battleFieldCard != null)
                                        {
                                            long fidMid = GetVoiceMiD (battleFieldCard.GetCdid());
                                            if (fidMid == 100005)
                                            {
                                                checkGuardian = true;
                                                checkCdid = battleFieldCard.GetCdid();
                                                // Stops at the first match, so when there are
                                                // several copies, the lowest field index speaks.
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (checkGuardian == true)
                                {
                                    cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                    // Replacing the cdid changes whose voice is played. Callers
                                    // reading cData_ afterwards see the responding card, not the
                                    // summoned one.
                                    cData_.SetCdid(checkCdid);
                                }
                            }
                            break;
                    }
                }
                break;


            //召喚後が必要なセリフをする場合
            case BattleData.VOICECHECKDATA.TIMING.KEY_ADD_END:
                {
                    // Repeats the SUMMON_END guardian check for this timing. Unlike SUMMON_END,
                    // there is no separate case for voice mid 100005, so every card goes through
                    // the check.
                    bool checkGuardian = false;
                    long checkCdid = 0;
                    var field = uiControl.GetPnlBottomUI ();
                    BattleData.CARDDATA card = GetCardData(cData_.GetCdid());
                    BattleData.BATTLECARDDATA user = card.GetBattleCardData();
                    ConnectControl.STATUS status = user.GetUserID() == GetMiD() ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY;
                    // user and us come from the same card. status is the owner's side and
                    // opponentStatus is the other side.
                    BattleData.BATTLECARDDATA us = card.GetBattleCardData();
                    ConnectControl.STATUS opponentStatus = us.GetUserID() == GetMiD() ? ConnectControl.STATUS.ENEMY : ConnectControl.STATUS.PLAYER;
                    // If the lookup returns null, or the card lacks GUARDIAN, checkGuardian stays
                    // false and the voice is untouched.
                    BattleFieldCard summon = field.GetCommondCard_Field ((int)status, card.GetId(), true);
                    if (summon != null && summon.GetKeyWord(TCGCommon.CARDKEYWORD.GUARDIAN) == true)
                    {
                        for (int i = 0; i < field.GetFieldCard((int)opponentStatus); i++)
                        {
                            BattleFieldCard battleFieldCard = field.GetBattleFieldCard (opponentStatus, i);
                            if (battleFieldCard != null)
                            {
                                long fidMid = GetVoiceMiD (battleFieldCard.GetCdid());
                                if (fidMid == 100005)
                                {
                                    checkGuardian = true;
                                    checkCdid = battleFieldCard.GetCdid();
                                    break;
                                }
                            }
                        }
                    }
                    if (checkGuardian == true)
                    {
                        cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                        // As in SUMMON_END, the responding card on the opposite side becomes the
                        // speaker.
                        cData_.SetCdid(checkCdid);
                    }
                }
                break;
            //アビリティ時
            case BattleData.VOICECHECKDATA.TIMING.SKILL:
                {
                    // Voice mid 500133 keeps whatever voice cData_ arrived with; every other card
                    // uses EFFECT.
                    switch (mid)
                    {
                        //ラングの能力時
                        case 500133:
                            break;
                        default:
                            {
                                cData_.SetVoice(DownLoadManager.VOICE.EFFECT);
                                break;
                            }
                    }
                }
                break;
            case BattleData.VOICECHECKDATA.TIMING.SKILL_END:
                {
                    //ミツフブギ
                    if (mid == 400003)
                    {
                        // Only voice mid 400003 is handled here. OTHER_02 needs both no pending
                        // ROB_UNIT command and at least one card on the side opposite the owner.
                        // Failing either keeps the incoming voice.
                        bool check = true;
                        var field = uiControl.GetPnlBottomUI ();
                        BattleData.CARDDATA card = GetCardData(cData_.GetCdid());
                        BattleData.BATTLECARDDATA user = card.GetBattleCardData();
                        // Reversed ternary: status is the opposite side.
                        ConnectControl.STATUS status = user.GetUserID() == GetMiD() ? ConnectControl.STATUS.ENEMY : ConnectControl.STATUS.PLAYER;
                        if (GetCommondData (ConnectControl.COMMOND.ROB_UNIT, false) == true)
                        {
                            check = false;
                        }
                        if (field.GetFieldCard((int)status) == 0)
                        {
                            check = false;
                        }
                        if (check == true)
                        {
                            cData_.SetVoice(DownLoadManager.VOICE.OTHER_02);
                        }
                    }
                }
                break;
            case BattleData.VOICECHECKDATA.TIMING.TRIGGER:
                {
                    // Each listed voice mid gets a fixed voice, except 200085, which also needs a
                    // SUMMON_UNIT command. Mids without a case keep their incoming voice.
                    switch (mid)
                    {
                        //有翼巨獣アビス
                        case 100033:
                            {
                                cData_.SetVoice(DownLoadManager.VOICE.EFFECT);
                            }
                            break;
                        //初めまして。バッフィアイアン
                        case 200085:
                            {
                                // OTHER_01 only when GetCommondData reports a SUMMON_UNIT command;
                                // otherwise nothing changes.
                                if (GetCommondData (ConnectControl.COMMOND.SUMMON_UNIT, false) == true)
                                {
                                    cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                }
                            }
                            break;
                        //私が紹介しよう！ツーヤ
                        case 400005:
                            {
                                cData_.SetVoice(DownLoadManager.VOICE.EFFECT);
                            }
                            break;
                        //新生アンカの明星　シュアミタリス
                        case 500017:
                            {
                                cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                            }
                            break;
                        //トキの宝具検分役キト
                        case 500099:
                            {
                                cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                            }
                            break;
                        //そこらのトカゲ
                        case 400101:
                            {
                                cData_.SetVoice(DownLoadManager.VOICE.EFFECT);
                            }
                            break;
                        //青空魔槍の乙女シロキ    
                        case 400127:
                            {
                                cData_.SetVoice(DownLoadManager.VOICE.EFFECT);
                            }
                            break;

                        // These two voice mids share the EFFECT voice.
                        case 300087:
                        case 300089:
                            {
                                cData_.SetVoice(DownLoadManager.VOICE.EFFECT);
                            }
                            break;
                        //迅華流　ミ=ツムシ
                        case 500133:
                            {
                                cData_.SetVoice(DownLoadManager.VOICE.EFFECT);
                            }
                            break;
                        //トキの支配者　ベロッカ
                        case 100093:
                            {
                                // 100093 uses OTHER_02 at this timing. At SUMMON the same mid uses
                                // OTHER_01 when a matching card is on the opposite side.
                                cData_.SetVoice(DownLoadManager.VOICE.OTHER_02);
                            }
                            break;
                        default:
                            {
                                break;
                            }
                    }
                }
                break;
            case BattleData.VOICECHECKDATA.TIMING.TRIGGER_END:
                // TRIGGER_END, ATTACK_END and DEATH_END leave cData_ untouched.
                break;



            //攻撃時
            case BattleData.VOICECHECKDATA.TIMING.ATTACK:
                {
                    // ATTACK is preset, so cards without a case, and attack values without a
                    // branch, fall back to it.
                    cData_.SetVoice (DownLoadManager.VOICE.ATTACK);
                    switch (mid)
                    {
                        //女神クマウナ
                        case 100007:
                            {
                                // With int arguments, Random.Range excludes the upper bound. rand
                                // is therefore 0, 1 or 2 with equal chance, selecting ATTACK,
                                // OTHER_01 or OTHER_02.
                                int rand = UnityEngine.Random.Range (0, 3);
                                switch (rand)
                                {
                                    case 0:
                                        cData_.SetVoice (DownLoadManager.VOICE.ATTACK);
                                        break;
                                    case 1:
                                        cData_.SetVoice (DownLoadManager.VOICE.OTHER_01);
                                        break;
                                    case 2:
                                        cData_.SetVoice (DownLoadManager.VOICE.OTHER_02);
                                        break;
                                }
                            }
                            break;
                        //シュアムトリス
                        case 100147:
                            {
                                var field = uiControl.GetPnlBottomUI ();
                                BattleData.CARDDATA card = GetCardData(cData_.GetCdid());
                                // The card's attack value selects the voice: exactly 1 gives
                                // OTHER_01, anything else gives ATTACK.
                                int pow = card.GetAtk();
                                //攻撃力に応じてボイスを変える
                                switch (pow)
                                {
                                    case 1:
                                        cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                        break;
                                    default:
                                        cData_.SetVoice(DownLoadManager.VOICE.ATTACK);
                                        break;
                                }
                            }
                            break;
                        //ココノ
                        case 200125:
                            {
                                var field = uiControl.GetPnlBottomUI ();
                                BattleData.CARDDATA card = GetCardData(cData_.GetCdid());
                                // Exactly 2 gives OTHER_01 and exactly 1 gives OTHER_02. Any other
                                // value, such as 3 or 0, gives ATTACK.
                                int pow = card.GetAtk();
                                //攻撃力に応じてボイスを変える
                                switch (pow)
                                {
                                    case 2:
                                        cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                        break;
                                    case 1:
                                        cData_.SetVoice(DownLoadManager.VOICE.OTHER_02);
                                        break;
                                    default:
                                        cData_.SetVoice(DownLoadManager.VOICE.ATTACK);
                                        break;
                                }
                            }
                            break;
                    }
                }
                break;
            case BattleData.VOICECHECKDATA.TIMING.ATTACK_END:
                break;
            case BattleData.VOICECHECKDATA.TIMING.DEATH:
                // Every card gets the DEATH voice; this timing has no per-card cases.
                cData_.SetVoice (DownLoadManager.VOICE.DEATH);
                break;
            case BattleData.VOICECHECKDATA.TIMING.DEATH_END:
                break;
            case BattleData.VOICECHECKDATA.TIMING.ROB_END:
                {
                    // end starts true and is cleared if a ROB_UNIT command is pending or the
                    // owner's field still has cards. Only when neither holds does a card on the
                    // opposite side get to speak.
                    bool end = true;
                    BattleData.CARDDATA card = GetCardData(cData_.GetCdid());
                    // status is the owner's side and status_ is the opposite side.
                    ConnectControl.STATUS status = card.GetBattleCardData().GetUserID() == GetMiD() ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY;
                    ConnectControl.STATUS status_ = card.GetBattleCardData().GetUserID() == GetMiD() ? ConnectControl.STATUS.ENEMY : ConnectControl.STATUS.PLAYER;
                    var field = uiControl.GetPnlBottomUI ();
                    //カードが取られた場合
                    if (GetCommondData (ConnectControl.COMMOND.ROB_UNIT, false) == true)
                    {
                        end = false;
                    }
                    //自分のフィールドにカードがあった場合
                    if (field.GetFieldCard((int)status) != 0)
                    {
                        end = false;
                    }
                    //自分のフィールドにカードがない場合
                    if (end == true)
                    {
                        //相手のフィールドのカードを見る
                        long checkCdid = 0;
                        // Picks the first card on the opposite side whose voice mid is 400003 or
                        // 500163.
                        for (int i = 0; i < field.GetFieldCard((int)status_); i++)
                        {
                            BattleFieldCard battleFieldCard = field.GetBattleFieldCard (status_, i);
                            if (battleFieldCard != null)
                            {
                                long fidMid = GetVoiceMiD (battleFieldCard.GetCdid());
                                if (fidMid == 400003 || fidMid == 500163)
                                {
                                    checkCdid = battleFieldCard.GetCdid();
                                    break;
                                }
                            }
                        }
                        // checkCdid stays 0 when no card matched, which leaves both voice and cdid
                        // unchanged.
                        if (checkCdid != 0)
                        {
                            cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                            cData_.SetCdid(checkCdid);
                        }
                    }
                }
                break;

            //ダメージ後
            case BattleData.VOICECHECKDATA.TIMING.DAMAGE_END:
                {
                    //カウントが1以上ある場合
                    bool end = true;
                    // Runs only on the last hit: GetCountMax must be at least 1 and GetCount must
                    // equal it. For example, max 2 with count 1 skips, while max 2 with count 2
                    // goes on to the scan.
                    if (cData_.GetCountMax() < 1)
                    {
                        end = false;
                    }
                    //カウントが最後でなければチェックしない
                    if (cData_.GetCountMax() != cData_.GetCount())
                    {
                        end = false;
                    }
                    if (end == true)
                    {
                        var field = uiControl.GetPnlBottomUI ();
                        long checkCdid = 0;
                        // The loop index 0 or 1 is passed to GetFieldCard as an int and cast to
                        // STATUS for GetBattleFieldCard, reaching each side in turn.
                        for (int status = 0; status < 2; status++)
                        {
                            for (int i = 0; i < field.GetFieldCard (status); i++)
                            {
                                BattleFieldCard battleFieldCard = field.GetBattleFieldCard ((ConnectControl.STATUS)status, i);
                                if (battleFieldCard != null)
                                {
                                    long fidMid = GetVoiceMiD (battleFieldCard.GetCdid());
                                    if (fidMid == 200063)
                                    {
                                        checkCdid = battleFieldCard.GetCdid();
                                        // This break leaves only the inner loop, and checkCdid is
                                        // not reset between sides. A match on the first side runs
                                        // the switch, but the second side is still scanned; a
                                        // match there overwrites the cdid and runs the switch
                                        // again.
                                        break;
                                    }
                                }
                            }

                            if (checkCdid != 0)
                            {
                                // Count 1 gives OTHER_01 and count 2 gives OTHER_02, each moving
                                // the cdid to the found card. Because count equals max here, a max
                                // of 3 or more matches neither case and nothing changes.
                                switch (cData_.GetCount())
                                {
                                    case 1:
                                        cData_.SetVoice(DownLoadManager.VOICE.OTHER_01);
                                        cData_.SetCdid(checkCdid);
                                        break;
                                    case 2:
                                        cData_.SetVoice(DownLoadManager.VOICE.OTHER_02);
                                        cData_.SetCdid(checkCdid);
                                        break;
                                }
                            }
                        }
                    }
                }
                break;
            case BattleData.VOICECHECKDATA.TIMING.ABILITY:
                // Every card uses the ABILITY voice.
                cData_.SetVoice(DownLoadManager.VOICE.ABILITY);
                break;
        }

        // Single exit for every path that did not return early; cData_ carries the chosen voice
        // and possibly a new cdid.
        return cData_;
    }


    /// <summary>
    /// Returns true when the side opposite the card in cData_ holds a card whose voice mid equals
    /// checkCdid_. The side checked is ENEMY when the owner's user id equals GetMiD(), otherwise
    /// PLAYER. Null slots are skipped, and an empty side returns false.
    /// </summary>
    private bool CheckFieldUnit (BattleData.VOICECHECKDATA cData_, long checkCdid_)
    {
        var field = uiControl.GetPnlBottomUI ();
        BattleData.CARDDATA card = GetCardData(cData_.GetCdid());
        BattleData.BATTLECARDDATA user_ = card.GetBattleCardData();
        ConnectControl.STATUS status = user_.GetUserID() == GetMiD() ? ConnectControl.STATUS.ENEMY : ConnectControl.STATUS.PLAYER;
        for (int i = 0; i < field.GetFieldCard((int)status); i++)
        {
            BattleFieldCard battleFieldCard = field.GetBattleFieldCard (status, i);
            if (battleFieldCard != null)
            {
                long fidMid = GetVoiceMiD (battleFieldCard.GetCdid());
                if (fidMid == checkCdid_)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Stores a voice for GetVoice_Specials to use at the next SUMMON of voice mid 200127, which
    /// applies it once and resets it to MAX.
    /// </summary>
    public void SetSpecialVoice (DownLoadManager.VOICE voice_)
    {
        specialVoice = voice_;
    }
    /// <summary>
    /// Returns the pending special voice; MAX means none is pending.
    /// </summary>
    public DownLoadManager.VOICE GetSpecialVoice ()
    {
        return specialVoice;
    }
    /// <summary>
    /// Reports whether cardDic has an entry for this cdid.
    /// </summary>
    public bool GetCardDataF(long cdid_)
    {
        return cardDic.ContainsKey(cdid_);
    }
    /// <summary>
    /// Keyed by mid, unlike GetCardDataF, which is keyed by cdid.
    /// </summary>
    public bool GetTexDataF (long mid_)
    {
        return texDic.ContainsKey (mid_);
    }
    public bool GetVoiceDataF (long cdid_)
    {
        // Converts the cdid to its voice mid first, because voiceDic is keyed by mid. Any cdids
        // that map to the same voice mid give the same answer.
        long mid_ = GetVoiceMiD (cdid_);
        return voiceDic.ContainsKey (mid_);
    }
    /// <summary>
    /// Keyed by country, not by card.
    /// </summary>
    public bool GetVoiceNaviDataF (TCGCommon.COUNTRY country_)
    {
        return voiceNaviDic.ContainsKey (country_);
    }
    public bool GetSeDataF(SoundConfig.SE_Type se_)
    {
        return seDic.ContainsKey(se_);
    }
    public bool GetBgmDataF(SoundConfig.BGM_Type bgm_)
    {
        return bgmDic.ContainsKey(bgm_);
    }
    /// <summary>
    /// Looks up detialDic by cdid.
    /// </summary>
    public bool GetDeialF (long cdid_)
    {
        return detialDic.ContainsKey (cdid_);
    }
    public SoundConfig.BGM_Type GetBgmSaveList (int checkCount_ = -1)
    {
        // Index -1, the default, means the last entry: with three saved entries it becomes 2. An
        // empty list with the default gives -1, so MAX is returned instead of indexing.
        int count = checkCount_ == -1 ? bgmSaveList.Count - 1 : checkCount_;
        SoundConfig.BGM_Type bgm = SoundConfig.BGM_Type.MAX;
        // Any negative index, not only -1 on an empty list, returns MAX.
        if (count >= 0)
        {
            bgm = bgmSaveList [count];
        }
        return bgm;
    }
    public bool GetBgmSaveListF (SoundConfig.BGM_Type bgm_)
    {
        // True if the BGM type appears anywhere in the saved list.
        return bgmSaveList.Contains (bgm_);
    }
    public BattleData.VOICECHECKDATA GetCheckVoiceData ()
    {
        // Returns the stored checkVoiceData field as it is.
        return checkVoiceData;
    }

    /*
     * ログ
     */
    public BattleData.LogData GetLogList (int itera_ = 0)
    {
        // itera_ defaults to 0, the first entry.
        return logList [itera_];
    }

    /// <summary>
    /// Totals the attack contribution of every saved damage entry whose ECdid equals eCdid_. Each
    /// entry's card adds the player's PON_COUNT if it has ATTACK_SOUL_UP_5 and that count is at
    /// least 5. Otherwise it adds its current HP if it has ATTACK_HP, or else its current power.
    /// For example, an ATTACK_HP card with HP 3 plus a plain card with power 2 gives 5; no matching
    /// entry gives 0.
    /// </summary>
    public int GetSaveDamageList_Pow (long eCdid_)
    {
        int count_return = 0;
        for (int i = 0; i < saveDamageList.Count; i++)
        {
            // Entries aimed at other targets are skipped.
            if (saveDamageList [i].GetECdid() == eCdid_)
            {
                // The entry's own cdid names the card whose values are added.
                BattleData.CARDDATA card = GetCardData(saveDamageList[i].GetCdid());
                bool attack_Hp = false;
                bool attack_soul_up_5 = false;
                long[] keys = card.GetKeyWordIDS();
                for (int ii = 0; ii < keys.Length; ii++)
                {
                    // Each keyword ID is cast to CARDKEYWORD; keywords other than the two below
                    // are ignored.
                    TCGCommon.CARDKEYWORD keyId = (TCGCommon.CARDKEYWORD)keys [ii];
                    switch (keyId)
                    {
                        case TCGCommon.CARDKEYWORD.ATTACK_HP:
                            attack_Hp = true;
                            break;
                        case TCGCommon.CARDKEYWORD.ATTACK_SOUL_UP_5:
                            // PON_COUNT is read from the PLAYER side here, whichever side the card
                            // belongs to.
                            BattleData.PCDATA pcData = GetPcData (ConnectControl.STATUS.PLAYER);
                            if (pcData.GetInt (BattleData.PCDATA.INTGER.PON_COUNT) >= 5)
                            {
                                attack_soul_up_5 = true;
                            }
                            break;
                    }
                }
                // Priority is soul, then HP, then power. A card with both keywords and a count of
                // at least 5 adds the count, not its HP.
                if (attack_soul_up_5)
                {
                    BattleData.PCDATA pcData = GetPcData (ConnectControl.STATUS.PLAYER);
                    count_return += pcData.GetInt (BattleData.PCDATA.INTGER.PON_COUNT);
                }
                else if (attack_Hp)
                {
                    count_return += card.GetNow (BattleData.STATUS_UPDATE.HP);
                }
                else
                {
                    count_return += card.GetNow (BattleData.STATUS_UPDATE.POWER);
                }
            }
        }
        // The total is put before the debug dump of the list.
        GetSaveDamageList_Log ("GetSaveDamageList_Pow::POW::" + count_return.ToString () + "\n");
        return count_return;
    }

    /// <summary>
    /// Adds the current COST of each saved cost entry's card, read through GetNow; an empty list
    /// gives 0.
    /// </summary>
    public int GetSaveCostList_Cost ()
    {
        int count_return = 0;
        for (int ii = 0; ii < saveCostList.Count; ii++)
        {
            BattleData.CARDDATA card = GetCardData(saveCostList[ii].GetCdid());
            count_return += card.GetNow (BattleData.STATUS_UPDATE.COST);
        }
        return count_return;
    }

    public void GetSaveDamageList_Log (string log_)
    {
        // Only debug builds, as reported by Unity's Debug.isDebugBuild, build the text. It holds
        // the caller's message, then each entry's index, cdid and ECdid, then the entry count, and
        // goes to TCGCommon.BattleDebugLog.
        if (Debug.isDebugBuild)
        {
            string log = log_ + "GetSaveDamageLog::\n";
            for (int i = 0; i < saveDamageList.Count; i++)
            {
                log += "COUNT::" + i + "\n";
                log += "CDID::" + saveDamageList[i].GetCdid() + "\n";
                log += "ECDID::" + saveDamageList[i].GetECdid() + "\n";
            }
            log += "ENDCOUNT::" + saveDamageList.Count;
            TCGCommon.BattleDebugLog (log);
        }
    }
}
