/*
 * Debug helpers on ConnectControl that make battle commands locally and feed them into the same
 * command list used in play. Most DEBUG methods clear commondList and build fake CARDDATA or
 * payload objects. They register each card's detail, card, texture and voice data and write the
 * effect into pcData, at index 0 for the local user or 1 for the other side. They then attach the
 * API and receive lists, mark the command last, queue it with AddCommondList and end with
 * StartDebugCor. DebugCommond takes a ready-made command instead and applies the same pcData
 * updates per command kind, so local state matches what the command reports.
 */
using BattleData;
using static TCGCommon;
using UnityEngine;
using static ConnectControl;

public partial class ConnectControl {

    #region DEBUGSetting

    /// <summary>
    /// Applies a given command's effect to the local player state and queues it as the only
    /// command. The side comes from comparing the command's user id with GetMiD: a match gives
    /// index 0, and any other id gives 1. Each case casts cmd_ to the payload class for that kind,
    /// so a payload of the wrong class throws InvalidCastException.
    /// </summary>
    public void DebugCommond(CommondData cmd_) {

        // Clearing first means the list holds only this command when StartDebugCor runs at the
        // end.
        commondList.Clear();
        bool user = cmd_.GetUSERID() == GetMiD();
        int index = (user) ? 0 : 1;
        switch (cmd_.GetCommond()) {

            // Add and subtract both overwrite max and current memory with the values carried in
            // the command, so those values are treated as totals, not deltas.
            case COMMOND.MEMORY_ADD:
            case COMMOND.MEMORY_SUBTRACT:
                MemoryData memoryData = (MemoryData)cmd_;
                pcData[index].SetInt(PCDATA.INTGER.MEMORY_MAX, memoryData.GetMaxCharge());
                pcData[index].SetInt(PCDATA.INTGER.MEMORY, memoryData.GetCurCharge());
                break;
            // Charge refills only current memory from GetMemCur and leaves the maximum as it was.
            case COMMOND.MEMORY_CHARGE:
                MemoryData memoryData2 = (MemoryData)cmd_;
                pcData[index].SetInt(PCDATA.INTGER.MEMORY, memoryData2.GetMemCur());
                break;
            case COMMOND.MEMORY_BREAK:
                MemoryData memoryData3 = (MemoryData)cmd_;
                pcData[index].SetInt(PCDATA.INTGER.MEMORY_MAX, memoryData3.GetMaxCharge());
                pcData[index].SetInt(PCDATA.INTGER.MEMORY, memoryData3.GetCurCharge());
                break;
            // Every card id in the result list is looked up and its detail, card, texture and
            // voice entries are registered. Texture is keyed by MID, while the others use the card
            // id. An empty list registers nothing, but the command is still queued.
            case COMMOND.DRAW:
            case COMMOND.DRAW_OS:
            case COMMOND.MULLIGAN:
                DrawData drawData = (DrawData)cmd_;
                for (int i = 0; i < drawData.GetResCdid().Length; i++) {
                    CARDDATA cardData = GetCardData(drawData.GetResCdid()[i]);
                    AddDetialData(cardData.GetId());
                    AddCardData(cardData.GetId(), cardData);
                    AddTexData(cardData.GetMID());
                    AddVoiceData(cardData.GetId());
                }
                break;
            // A summon registers its card the same way and also adds it to the save cost list.
            case COMMOND.SUMMON_UNIT:
            case COMMOND.SUMMON_UNIT_OS:
                SummonData summonData = (SummonData)cmd_;
                CARDDATA summon = GetCardData(summonData.GetCdid());
                AddDetialData(summon.GetId());
                AddCardData(summon.GetId(), summon);
                AddTexData(summon.GetMID());
                AddVoiceData(summon.GetId());
                SetSaveCostList(new SaveCostData(summon.GetId()));

                break;
            // These kinds carry two cards, the one from GetCdid and the one from GetBs_Cdid. Both
            // are registered, but only the second goes to the save cost list. The separate blocks
            // let the same local name be reused.
            case COMMOND.SUMMON_UNIT_OS_TRS:
            case COMMOND.SUMMON_UNIT_BOLT:
                SummonData summonData2 = (SummonData)cmd_;
                {
                    CARDDATA summon2 = GetCardData(summonData2.GetCdid());
                    AddDetialData(summon2.GetId());
                    AddCardData(summon2.GetId(), summon2);
                    AddTexData(summon2.GetMID());
                    AddVoiceData(summon2.GetId());
                }

                {
                    CARDDATA summon2 = GetCardData(summonData2.GetBs_Cdid());
                    AddDetialData(summon2.GetId());
                    AddCardData(summon2.GetId(), summon2);
                    AddTexData(summon2.GetMID());
                    AddVoiceData(summon2.GetId());
                    SetSaveCostList(new SaveCostData(summon2.GetId()));
                }
                break;
            // Attack, damage, status and payment-method kinds change no local state here, but they
            // are still queued below like any other kind.
            case COMMOND.ATTACK_UNIT:

                break;
            case COMMOND.DAMAGE_UNIT:
            case COMMOND.DAMAGE_USER:
                break;
            case COMMOND.STATUS_ADD:
            case COMMOND.STATUS_DOWN:
            case COMMOND.STATUS_CHANGE:
            case COMMOND.STATUS_RESET:
                break;
            case COMMOND.STATUS_CHANGE_USER:
                StatusChangeData statusChangeData = (StatusChangeData)cmd_;
                // Only the first entry of GetHp is written as the side's HP.
                pcData[index].SetInt(PCDATA.INTGER.HP, statusChangeData.GetHp()[0]);
                break;
            case COMMOND.STATUS_CHANGE_PAYMENT_METHOD_OF_COST:
                break;
            // Add, subtract and set all store GetPonAdd as the new count, so that value is used as
            // the resulting total whichever kind it is.
            case COMMOND.PON_ADD:
            case COMMOND.PON_SUB:
            case COMMOND.PON_SET:
                PonData ponData = (PonData)cmd_;
                pcData[index].SetInt(PCDATA.INTGER.PON_COUNT, ponData.GetPonAdd());
                break;
            // Reset leaves PON_COUNT alone and instead calls SetSpecailState with the side index,
            // 0 and true.
            case COMMOND.PON_RESET:
                PonData ponData2 = (PonData)cmd_;
                SetSpecailState(index, 0, true);
                break;
            // Using pon sets the count to 0 whatever the payload holds.
            case COMMOND.USE_PON:
                pcData[index].SetInt(PCDATA.INTGER.PON_COUNT, 0);
                break;
        }
        // These are set after the switch, so every kind, including those with no case, is queued
        // with the API list, the saved receive data and the last flag.
        cmd_.SetApiData(GetApiList());
        cmd_.SetReciveData(GetSaveRecive());
        cmd_.SetLastF(true);

        AddCommondList(cmd_);
        StartDebugCor();

    }

    /// <summary>
    /// Queues a PON_ADD carrying debugMemory for the local user (user_ true) or for the fixed other
    /// id, and writes the same value into that side's PON_COUNT. Receive data comes from
    /// GetSaveRecive here, while the memory helpers below use GetReciveList.
    /// </summary>
    public void DEBUGPon(bool user_, int itera_ = 1) {
        commondList.Clear();
        long miD = GetMiD();


        // Fixed id used as the command owner when user_ is false; most helpers below repeat it.
        long def = 1000336;
        long attackCdid = user_ ? debugAttackCdid : debugDamageCdid;
        long USERID = (user_) ? miD : def;


        PonData.Pon add = new PonData.Pon(debugMemory);
        CommondData commondData2 = new PonData(COMMOND.PON_ADD, USERID, add);

        commondData2.SetApiData(GetApiList());
        commondData2.SetReciveData(GetSaveRecive());
        commondData2.SetLastF(true);
        AddCommondList(commondData2);
        int index = (user_) ? 0 : 1;
        pcData[index].SetInt(PCDATA.INTGER.PON_COUNT, debugMemory);

        StartDebugCor();
    }

    /// <summary>
    /// Queues USE_PON with an all-zero SkillData payload and sets the side's PON_COUNT to 0, the
    /// same state change the USE_PON case of DebugCommond makes.
    /// </summary>
    public void DEBUGPon_USE(bool user_, int itera_ = 1) {
        commondList.Clear();
        long miD = GetMiD();


        long def = 1000336;
        long attackCdid = user_ ? debugAttackCdid : debugDamageCdid;
        long USERID = (user_) ? miD : def;


        SkillData.Skill use = new SkillData.Skill(0, 0, 0);
        CommondData commondData2 = new SkillData(COMMOND.USE_PON, USERID, use);

        commondData2.SetApiData(GetApiList());
        commondData2.SetReciveData(GetSaveRecive());
        commondData2.SetLastF(true);
        AddCommondList(commondData2);
        int index = (user_) ? 0 : 1;
        pcData[index].SetInt(PCDATA.INTGER.PON_COUNT, 0);

        StartDebugCor();
    }

    /// <summary>
    /// Sets both max and current memory to debugMemory. With debugMemory 3 the command carries 3
    /// and 3, and pcData ends with MEMORY_MAX 3 and MEMORY 3.
    /// </summary>
    public void DEBUGMemoryAdd(bool user_) {
        commondList.Clear();
        long miD = GetMiD();


        long def = 1000336;
        long attackCdid = user_ ? debugAttackCdid : debugDamageCdid;
        long damageCdid = !user_ ? debugAttackCdid : debugDamageCdid;
        long USERID = (user_) ? miD : def;
        long TARGETUSER = (!user_) ? miD : def;




        int maxCharge = debugMemory;
        int curCharge = debugMemory;
        // The first two Memory slots carry max and current; the last two are left at 0 for an add.
        MemoryData.Memory add = new MemoryData.Memory(maxCharge, curCharge, 0, 0);
        CommondData commondData2 = new MemoryData(COMMOND.MEMORY_ADD, USERID, add);

        commondData2.SetApiData(GetApiList());
        commondData2.SetReciveData(GetReciveList());
        commondData2.SetLastF(true);
        AddCommondList(commondData2);
        int index = (user_) ? 0 : 1;
        pcData[index].SetInt(PCDATA.INTGER.MEMORY_MAX, maxCharge);
        pcData[index].SetInt(PCDATA.INTGER.MEMORY, curCharge);
        StartDebugCor();
    }

    /// <summary>
    /// Keeps the side's existing maximum and sets current memory to debugMemory. With max 5 and
    /// debugMemory 2 the result is 5 and 2. A debugMemory above the max is passed through as it is,
    /// with no clamping.
    /// </summary>
    public void DEBUGMemorySub(bool user_) {
        commondList.Clear();
        long miD = GetMiD();


        long def = 1000336;
        long attackCdid = user_ ? debugAttackCdid : debugDamageCdid;
        long damageCdid = !user_ ? debugAttackCdid : debugDamageCdid;
        long USERID = (user_) ? miD : def;
        long TARGETUSER = (!user_) ? miD : def;

        int index = (user_) ? 0 : 1;

        // Read before pcData is written, so the command and the state both carry the maximum the
        // side already had.
        int maxCharge = (int)pcData[index].GetInt(PCDATA.INTGER.MEMORY_MAX);
        int curCharge = debugMemory;
        MemoryData.Memory add = new MemoryData.Memory(maxCharge, curCharge, 0, 0);
        CommondData commondData2 = new MemoryData(COMMOND.MEMORY_SUBTRACT, USERID, add);

        commondData2.SetApiData(GetApiList());
        commondData2.SetReciveData(GetReciveList());
        commondData2.SetLastF(true);
        AddCommondList(commondData2);

        pcData[index].SetInt(PCDATA.INTGER.MEMORY_MAX, maxCharge);
        pcData[index].SetInt(PCDATA.INTGER.MEMORY, curCharge);
        StartDebugCor();

    }

    /// <summary>
    /// Takes the maximum as the charged amount. It goes into the third Memory slot and becomes the
    /// side's current memory, so a maximum of 4 gives MEMORY 4.
    /// </summary>
    public void DEBUGMemoryCharge(bool user_) {
        commondList.Clear();
        long miD = GetMiD();


        long def = 1000336;
        long attackCdid = user_ ? debugAttackCdid : debugDamageCdid;
        long damageCdid = !user_ ? debugAttackCdid : debugDamageCdid;
        long USERID = (user_) ? miD : def;
        long TARGETUSER = (!user_) ? miD : def;

        int maxCharge = GetPcData(STATUS.PLAYER).GetInt(PCDATA.INTGER.MEMORY_MAX);
        MemoryData.Memory add = new MemoryData.Memory(0, 0, maxCharge, 0);
        CommondData commondData2 = new MemoryData(COMMOND.MEMORY_CHARGE, USERID, add);

        commondData2.SetApiData(GetApiList());
        commondData2.SetReciveData(GetReciveList());
        commondData2.SetLastF(true);
        AddCommondList(commondData2);
        int index = (user_) ? 0 : 1;
        pcData[index].SetInt(PCDATA.INTGER.MEMORY, maxCharge);
        StartDebugCor();

    }

    /// <summary>
    /// Uses the same values as DEBUGMemoryAdd, setting both max and current to debugMemory, but
    /// queues them as MEMORY_BREAK.
    /// </summary>
    public void DEBUGMemoryBreak(bool user_) {
        commondList.Clear();
        long miD = GetMiD();


        long def = 1000336;
        long attackCdid = user_ ? debugAttackCdid : debugDamageCdid;
        long damageCdid = !user_ ? debugAttackCdid : debugDamageCdid;
        long USERID = (user_) ? miD : def;
        long TARGETUSER = (!user_) ? miD : def;

        int index = (user_) ? 0 : 1;

        int maxCharge = debugMemory;
        int curCharge = debugMemory;
        MemoryData.Memory add = new MemoryData.Memory(maxCharge, curCharge, 0, 0);
        CommondData commondData2 = new MemoryData(COMMOND.MEMORY_BREAK, USERID, add);

        commondData2.SetApiData(GetApiList());
        commondData2.SetReciveData(GetReciveList());
        commondData2.SetLastF(true);
        AddCommondList(commondData2);

        pcData[index].SetInt(PCDATA.INTGER.MEMORY_MAX, maxCharge);
        pcData[index].SetInt(PCDATA.INTGER.MEMORY, curCharge);
        StartDebugCor();
    }

    /// <summary>
    /// Makes debugMemory cards and queues one DRAW with their ids in the first array and an empty
    /// second array. Card i gets cost, HP and power all equal to i, so with debugMemory 3 the cards
    /// have 0, 1 and 2. With debugMemory 0 the DRAW carries no cards.
    /// </summary>
    public void DEBUGDraw(bool user_) {
        commondList.Clear();
        long miD = GetMiD();


        long def = 1000336;
        long attackCdid = user_ ? debugAttackCdid : debugDamageCdid;
        long damageCdid = !user_ ? debugAttackCdid : debugDamageCdid;
        long USERID = (user_) ? miD : def;
        long TARGETUSER = (!user_) ? miD : def;


        int[] voice = new int[] { 1, 3, 8 };
        long cid = 0;
        // Sized by debugMemory; a negative value makes the array allocation throw.
        long[] ids = new long[debugMemory];

        for (int i = 0; i < debugMemory; i++) {
            // Keyword ids rise with the loop index but stop at 31: with keyword_ 30, i = 0, 1 and
            // 2 give 30, 31 and 31.
            long[] keyind = new long[] { Mathf.Min(31, (int)keyword_ + i) };
            CARDDATA cardData = new CARDDATA();
            // The card id comes from GetDebugSummonCdid with true as the second argument, and that
            // id keys every registry call below except the texture.
            cardData.SetCDID(GetDebugSummonCdid(user_, true));
            // MID is the side's debug cdid plus i, so the cards' texture lookups use consecutive
            // MIDs.
            cardData.SetMID((int)attackCdid + i);


            var DEBUGCOMMENT_0 = "DEBUG::COMMENT_0::" + cardData.GetId().ToString();
            var DEBUGCOMMENT_1 = "DEBUG::COMMENT_1::" + cardData.GetId().ToString();
            cardData.SetCOMMENT(DEBUGCOMMENT_0, DEBUGCOMMENT_1);

            cardData.SetNow(STATUS_UPDATE.COST, i);
            cardData.SetBase(STATUS_UPDATE.COST, i);
            cardData.SetBonus(STATUS_UPDATE.COST, i);
            cardData.SetCOUNTRY_ID(2);
            cardData.SetNow(STATUS_UPDATE.HP, i);
            cardData.SetBase(STATUS_UPDATE.HP, i);
            cardData.SetBonus(STATUS_UPDATE.HP, i);
            cardData.SetKeywordIds(keyind);
            cardData.SetKIND_ID(1);
            cardData.SetNAME("DEBUG::DEBUGDraw");
            cardData.SetNow(STATUS_UPDATE.POWER, i);
            cardData.SetBase(STATUS_UPDATE.POWER, i);
            cardData.SetBonus(STATUS_UPDATE.POWER, i);
            cardData.SetRARE_ID(101);
            cardData.SetSUBJECT_ID(1);
            cardData.SetTYPE_ID(1);
            cardData.SetTarget(0, 0, 0);
            // UsFlag is 1 for an even MID and 0 for an odd one: MID 100 gives 1, MID 101 gives 0.
            cardData.SetUsFlag((cardData.GetMID() % 2 == 0) ? 1 : 0);
            cardData.SetVoice(new int[0]);
            cardData.SetTriggerBit((int)TCGCommon.CARDTRIGGER.NONE);
            AddDetialData(cardData.GetId());
            AddCardData(cardData.GetId(), cardData);
            AddTexData(cardData.GetMID());
            AddVoiceData(cardData.GetId());
            cid = cardData.GetId();
            // Each id is kept so the single DRAW command can list all of them.
            ids[i] = cid;
        }

        CommondData commondData;
        DrawData.Draw draw = new DrawData.Draw(ids, new long[0]);
        commondData = new DrawData(COMMOND.DRAW, USERID, draw);

        commondData.SetApiData(GetApiList());
        commondData.SetReciveData(GetReciveList());
        commondData.SetLastF(true);
        AddCommondList(commondData);

        StartDebugCor();
    }
    /// <summary>
    /// Makes debugMemory cards like DEBUGDraw, but every card gets the same one-entry keyword array
    /// built from keyword_. The DRAW puts nothing in the first array, and in the second it puts the
    /// last card's id and that id minus one.
    /// </summary>
    public void DEBUGDrawDust(bool user_) {
        commondList.Clear();
        long miD = GetMiD();


        long def = 1000336;
        long attackCdid = user_ ? debugAttackCdid : debugDamageCdid;
        long damageCdid = !user_ ? debugAttackCdid : debugDamageCdid;
        long USERID = (user_) ? miD : def;
        long TARGETUSER = (!user_) ? miD : def;



        int[] voice = new int[] { 1, 3, 8 };
        // Built once before the loop and handed to each card, so keyword_ is not capped here as it
        // is in DEBUGDraw.
        long[] keyind = new long[] { (int)keyword_ };


        long cid = 0;
        for (int i = 0; i < debugMemory; i++) {
            CARDDATA cardData = new CARDDATA();
            cardData.SetCDID(GetDebugSummonCdid(user_, true));
            cardData.SetMID((int)attackCdid + i);

            var DEBUGCOMMENT_0 = "DEBUG::COMMENT_0::" + cardData.GetId().ToString();
            var DEBUGCOMMENT_1 = "DEBUG::COMMENT_1::" + cardData.GetId().ToString();
            cardData.SetCOMMENT(DEBUGCOMMENT_0, DEBUGCOMMENT_1);

            cardData.SetNow(STATUS_UPDATE.COST, i);
            cardData.SetBase(STATUS_UPDATE.COST, i);
            cardData.SetBonus(STATUS_UPDATE.COST, i);
            cardData.SetCOUNTRY_ID(2);
            cardData.SetNow(STATUS_UPDATE.HP, i);
            cardData.SetBase(STATUS_UPDATE.HP, i);
            cardData.SetBonus(STATUS_UPDATE.HP, i);
            cardData.SetKeywordIds(keyind);
            cardData.SetKIND_ID(1);
            cardData.SetNAME("DEBUG::DEBUGDraw");
            cardData.SetNow(STATUS_UPDATE.POWER, i);
            cardData.SetBase(STATUS_UPDATE.POWER, i);
            cardData.SetBonus(STATUS_UPDATE.POWER, i);
            cardData.SetRARE_ID(101);
            cardData.SetSUBJECT_ID(1);
            cardData.SetTYPE_ID(1);
            cardData.SetTarget(0, 0, 0);
            cardData.SetUsFlag((cardData.GetMID() % 2 == 0) ? 1 : 0);
            cardData.SetVoice(new int[0]);
            cardData.SetTriggerBit((int)TCGCommon.CARDTRIGGER.NONE);
            AddDetialData(cardData.GetId());
            AddCardData(cardData.GetId(), cardData);
            AddTexData(cardData.GetMID());
            AddVoiceData(cardData.GetId());
            cid = cardData.GetId();
        }

        CommondData commondData;
        // cid holds the id of the last card built, so a last id of 500 gives {499, 500}. If
        // debugMemory is 0 the loop never runs, cid stays 0 and the pair is {-1, 0}.
        DrawData.Draw draw = new DrawData.Draw(new long[0], new long[] { cid - 1, cid });
        commondData = new DrawData(COMMOND.DRAW, USERID, draw);

        commondData.SetApiData(GetApiList());
        commondData.SetReciveData(GetReciveList());
        commondData.SetLastF(true);
        AddCommondList(commondData);

        StartDebugCor();
    }

    /// <summary>
    /// Makes one card with TYPE_ID 4, keywords 3 and 9, cost 0 and HP and power 1, and queues it as
    /// DRAW_OS. commondList is not cleared here, so the command is added after whatever is already
    /// in the list.
    /// </summary>
    public void DEBUGDrawOS(bool user_) {
        long miD = GetMiD();


        long def = 1000336;
        long attackCdid = user_ ? debugAttackCdid : debugDamageCdid;
        long damageCdid = !user_ ? debugAttackCdid : debugDamageCdid;
        long USERID = (user_) ? miD : def;
        long TARGETUSER = (!user_) ? miD : def;



        long[] keyind = new long[] { 3, 9 };
        CARDDATA cardData = new CARDDATA();
        cardData.SetCDID(GetDebugSummonCdid(user_, true));
        cardData.SetMID((int)attackCdid);


        var DEBUGCOMMENT_0 = "DEBUG::COMMENT_0::" + cardData.GetId().ToString();
        var DEBUGCOMMENT_1 = "DEBUG::COMMENT_1::" + cardData.GetId().ToString();
        cardData.SetCOMMENT(DEBUGCOMMENT_0, DEBUGCOMMENT_1);

        cardData.SetNow(STATUS_UPDATE.COST, 0);
        cardData.SetBase(STATUS_UPDATE.COST, 0);
        cardData.SetBonus(STATUS_UPDATE.COST, 0);
        cardData.SetCOUNTRY_ID(2);
        cardData.SetNow(STATUS_UPDATE.HP, 1);
        cardData.SetBase(STATUS_UPDATE.HP, 1);
        cardData.SetBonus(STATUS_UPDATE.HP, 1);
        cardData.SetKeywordIds(keyind);
        cardData.SetKIND_ID(1);
        cardData.SetNAME("DEBUG::DEBUGDrawOS");
        cardData.SetNow(STATUS_UPDATE.POWER, 1);
        cardData.SetBase(STATUS_UPDATE.POWER, 1);
        cardData.SetBonus(STATUS_UPDATE.POWER, 1);
        cardData.SetRARE_ID(101);
        cardData.SetSUBJECT_ID(1);
        cardData.SetTYPE_ID(4);
        cardData.SetTarget(0, 0, 0);
        cardData.SetUsFlag((cardData.GetMID() % 2 == 0) ? 1 : 0);
        cardData.SetVoice(new int[0]);
        cardData.SetTriggerBit((int)TCGCommon.CARDTRIGGER.NONE);
        AddDetialData(cardData.GetId());
        AddCardData(cardData.GetId(), cardData);
        AddTexData(cardData.GetMID());
        AddVoiceData(cardData.GetId());


        CommondData commondData;
        // A single-entry first array holding the new card, with an empty second array, the same
        // layout DEBUGDraw uses.
        DrawData.Draw draw = new DrawData.Draw(new long[] { cardData.GetId() }, new long[0]);
        commondData = new DrawData(COMMOND.DRAW_OS, USERID, draw);

        commondData.SetApiData(GetApiList());
        commondData.SetReciveData(GetReciveList());
        commondData.SetLastF(true);
        AddCommondList(commondData);

        StartDebugCor();
    }

    /// <summary>
    /// Queues a MULLIGAN for the given owner id, with the two fixed id lists as the Draw's first
    /// and second arrays. No card data is registered, and no API list, receive data or last flag is
    /// attached before queuing.
    /// </summary>
    public void DEBUGMulligun(long mid_) {
        commondList.Clear();
        CommondData commondData;
        var drawData = new DrawData.Draw(new long[] {
           100011, 100012, 100007, 100008
        }, new long[] {
            100007, 100008, 100009, 100010
        });

        commondData = new DrawData(COMMOND.MULLIGAN, mid_, drawData);
        AddCommondList(commondData);

        StartDebugCor();

    }

    /// <summary>
    /// Makes a unit with cost, HP and power 1 for the side, registers it, and queues SUMMON_UNIT at
    /// DebugSummonPos with appearEffect_ as its effect. It then adds SET_UNIT and APP log entries.
    /// </summary>
    public void DEBUGSummon(bool user_) {

        long miD = GetMiD();

        long def = 1000336;
        long attackCdid = user_ ? debugAttackCdid : debugDamageCdid;
        long damageCdid = !user_ ? debugAttackCdid : debugDamageCdid;
        long USERID = (user_) ? miD : def;
        long TARGETUSER = (!user_) ? miD : def;



        commondList.Clear();
        long aCdid = attackCdid;
        int appnum = 1;

        long[] keyind = new long[] { (int)keyword_ };
        CARDDATA cardData = new CARDDATA();
        cardData.SetCDID(GetDebugSummonCdid(user_));
        cardData.SetMID((int)aCdid);


        var DEBUGCOMMENT_0 = "DEBUG::COMMENT_0::" + cardData.GetId().ToString();
        var DEBUGCOMMENT_1 = "DEBUG::COMMENT_1::" + cardData.GetId().ToString();
        cardData.SetCOMMENT(DEBUGCOMMENT_0, DEBUGCOMMENT_1);

        cardData.SetNow(STATUS_UPDATE.COST, 1);
        cardData.SetBase(STATUS_UPDATE.COST, 1);
        cardData.SetBonus(STATUS_UPDATE.COST, 1);
        cardData.SetCOUNTRY_ID(2);
        cardData.SetNow(STATUS_UPDATE.HP, 1);
        cardData.SetBase(STATUS_UPDATE.HP, 1);
        cardData.SetBonus(STATUS_UPDATE.HP, 1);
        cardData.SetKeywordIds(keyind);
        cardData.SetKIND_ID(1);
        cardData.SetNAME("DEBUG::DEBUGSummon");
        cardData.SetNow(STATUS_UPDATE.POWER, 1);
        cardData.SetBase(STATUS_UPDATE.POWER, 1);
        cardData.SetBonus(STATUS_UPDATE.POWER, 1);
        cardData.SetRARE_ID(101);
        cardData.SetSUBJECT_ID(1);
        cardData.SetTYPE_ID(1);
        cardData.SetTarget(0, 0, 0);
        cardData.SetUsFlag((cardData.GetMID() % 2 == 0) ? 1 : 0);
        cardData.SetVoice(new int[0]);
        cardData.SetTriggerBit((int)TCGCommon.CARDTRIGGER.NONE);
        AddDetialData(cardData.GetId());
        AddCardData(cardData.GetId(), cardData);
        AddTexData(cardData.GetMID());
        AddVoiceData(cardData.GetId());
        SetSaveCostList(new SaveCostData(cardData.GetId()));
        CommondData commondData;

        // One entry for each appnum, counting up from miD; with appnum 1 the array is just {miD},
        // whichever side summons.
        long[] DummyCID = new long[appnum];
        for (int i = 0; i < DummyCID.Length; i++) {
            DummyCID[i] = miD + i;
        }
        SetSaveCostList(new SaveCostData(cardData.GetId()));
        // Where this passes 0 after DebugSummonPos, DEBUGSummon_OS passes 1. The trigger bit is
        // read back from the card, so the command carries the NONE value set above.
        SummonData.Summon summon = new SummonData.Summon(cardData.GetId(), DebugSummonPos, 0, (int)appearEffect_
            , 1, 1, DummyCID, 0, cardData.GetTriggerBit());
        commondData = new SummonData(global::ConnectControl.COMMOND.SUMMON_UNIT, USERID, summon);

        commondData.SetApiData(GetApiList());
        commondData.SetReciveData(GetReciveList());
        commondData.SetLastF(true);
        AddCommondList(commondData);

        // Log entries go to their own list through AddLogList, SET_UNIT first and then APP, with
        // the same owner and card id.
        LogData logcommand = new LogData(USERID, cardData.GetId(), 0, LOGSET.SET_UNIT, 0, new long[0]);
        AddLogList(logcommand);
        logcommand = new LogData(USERID, cardData.GetId(), 0, LOGSET.APP, 0, new long[0]);
        AddLogList(logcommand);


        StartDebugCor();

    }

    /// <summary>
    /// Works like DEBUGSummon but with cost 3, HP 1 and power 3. It sets RARE_ID 104 for the local
    /// side and 101 otherwise, takes COUNTRY_ID from debugMemory, and passes a voice array. The
    /// command kind is SUMMON_UNIT_OS_SUB.
    /// </summary>
    public void DEBUGSummon_OS(bool user_) {

        long miD = GetMiD();


        long def = 1000336;
        long attackCdid = user_ ? debugAttackCdid : debugDamageCdid;
        long damageCdid = !user_ ? debugAttackCdid : debugDamageCdid;
        long USERID = (user_) ? miD : def;
        long TARGETUSER = (!user_) ? miD : def;


        long num = (user_) ? 104 : 101;

        commondList.Clear();
        long aCdid = attackCdid;
        int appnum = 1;

        long[] keyind = new long[] { (int)keyword_,
             };
        // Passed to SetVoice below, where the other summon and draw helpers give an empty array.
        int[] voice = new int[] { 1, 0, 0, 0, 0, 0, 1, 1 };

        CARDDATA cardData = new CARDDATA();
        cardData.SetCDID(GetDebugSummonCdid(user_, true));
        cardData.SetMID((int)aCdid);


        var DEBUGCOMMENT_0 = "DEBUG::COMMENT_0::" + cardData.GetId().ToString();
        var DEBUGCOMMENT_1 = "DEBUG::COMMENT_1::" + cardData.GetId().ToString();
        cardData.SetCOMMENT(DEBUGCOMMENT_0, DEBUGCOMMENT_1);

        cardData.SetNow(STATUS_UPDATE.COST, 3);
        cardData.SetBase(STATUS_UPDATE.COST, 3);
        cardData.SetBonus(STATUS_UPDATE.COST, 3);
        cardData.SetCOUNTRY_ID(debugMemory);
        cardData.SetNow(STATUS_UPDATE.HP, 1);
        cardData.SetBase(STATUS_UPDATE.HP, 1);
        cardData.SetBonus(STATUS_UPDATE.HP, 1);
        cardData.SetKeywordIds(keyind);
        cardData.SetKIND_ID(1);
        cardData.SetNAME("DEBUG::DEBUGSummon_OS");
        cardData.SetNow(STATUS_UPDATE.POWER, 3);
        cardData.SetBase(STATUS_UPDATE.POWER, 3);
        cardData.SetBonus(STATUS_UPDATE.POWER, 3);
        cardData.SetRARE_ID(num);
        cardData.SetSUBJECT_ID(1);
        cardData.SetTYPE_ID(1);
        cardData.SetTarget(0, 0, 0);
        cardData.SetUsFlag((cardData.GetMID() % 2 == 0) ? 1 : 0);
        cardData.SetVoice(voice);
        cardData.SetTriggerBit((int)TCGCommon.CARDTRIGGER.NONE);
        AddDetialData(cardData.GetId());
        AddCardData(cardData.GetId(), cardData);
        AddTexData(cardData.GetMID());
        AddVoiceData(cardData.GetId());
        CommondData commondData;

        long[] DummyCID = new long[appnum];
        for (int i = 0; i < DummyCID.Length; i++) {
            DummyCID[i] = miD + i;
        }
        SetSaveCostList(new SaveCostData(cardData.GetId()));
        SummonData.Summon summon = new SummonData.Summon(cardData.GetId(), DebugSummonPos, 1, (int)appearEffect_
            , 1, 1, DummyCID, 0, cardData.GetTriggerBit());
        commondData = new SummonData(COMMOND.SUMMON_UNIT_OS_SUB, USERID, summon);

        commondData.SetApiData(GetApiList());
        commondData.SetReciveData(GetReciveList());
        commondData.SetLastF(true);
        AddCommondList(commondData);

        // Two APP log entries are added; only the first has its battle count set to 1.
        LogData logcommand = new LogData(USERID, cardData.GetId(), 0, LOGSET.APP, 0, new long[0]);
        logcommand.SetBattleCount(1);
        AddLogList(logcommand);
        logcommand = new LogData(USERID, cardData.GetId(), 0, LOGSET.APP, 0, new long[0]);
        AddLogList(logcommand);

        StartDebugCor();

    }

    /// <summary>
    /// Makes a unit with cost, HP and power 9 and queues SUMMON_UNIT_OS_TRS. The Summon's eighth
    /// argument, 0 in the other summon helpers, is the card id minus one, so card id 500 gives 499.
    /// No card is built or registered for that id here.
    /// </summary>
    public void DEBUGSummon_OS_TRS(bool user_) {

        long miD = GetMiD();


        long def = 1000336;
        long attackCdid = user_ ? debugAttackCdid : debugDamageCdid;
        long damageCdid = !user_ ? debugAttackCdid : debugDamageCdid;
        long USERID = (user_) ? miD : def;
        long TARGETUSER = (!user_) ? miD : def;




        commondList.Clear();
        long aCdid = attackCdid;
        int appnum = 1;

        long[] keyind = new long[] { (int)keyword_ };
        CARDDATA cardData = new CARDDATA();
        cardData.SetCDID(GetDebugSummonCdid(user_, true));
        cardData.SetMID((int)aCdid);


        var DEBUGCOMMENT_0 = "DEBUG::COMMENT_0::" + cardData.GetId().ToString();
        var DEBUGCOMMENT_1 = "DEBUG::COMMENT_1::" + cardData.GetId().ToString();
        cardData.SetCOMMENT(DEBUGCOMMENT_0, DEBUGCOMMENT_1);

        cardData.SetNow(STATUS_UPDATE.COST, 9);
        cardData.SetBase(STATUS_UPDATE.COST, 9);
        cardData.SetBonus(STATUS_UPDATE.COST, 9);
        cardData.SetCOUNTRY_ID(2);
        cardData.SetNow(STATUS_UPDATE.HP, 9);
        cardData.SetBase(STATUS_UPDATE.HP, 9);
        cardData.SetBonus(STATUS_UPDATE.HP, 9);
        cardData.SetKeywordIds(keyind);
        cardData.SetKIND_ID(1);
        cardData.SetNAME("DEBUG::DEBUGSummon_OS_TRS");
        cardData.SetNow(STATUS_UPDATE.POWER, 9);
        cardData.SetBase(STATUS_UPDATE.POWER, 9);
        cardData.SetBonus(STATUS_UPDATE.POWER, 9);
        cardData.SetRARE_ID(101);
        cardData.SetSUBJECT_ID(1);
        cardData.SetTYPE_ID(1);
        cardData.SetTarget(0, 0, 0);
        cardData.SetUsFlag((cardData.GetMID() % 2 == 0) ? 1 : 0);
        cardData.SetVoice(new int[0]);
        cardData.SetTriggerBit((int)TCGCommon.CARDTRIGGER.NONE);
        AddDetialData(cardData.GetId());
        AddCardData(cardData.GetId(), cardData);
        AddTexData(cardData.GetMID());
        AddVoiceData(cardData.GetId());
        CommondData commondData;

        long[] DummyCID = new long[appnum];
        for (int i = 0; i < DummyCID.Length; i++) {
            DummyCID[i] = miD + i;
        }
        SetSaveCostList(new SaveCostData(cardData.GetId()));
        SummonData.Summon summon = new SummonData.Summon(cardData.GetId(), DebugSummonPos, 0, (int)appearEffect_
            , 1, 1, DummyCID, cardData.GetId() - 1, cardData.GetTriggerBit());
        commondData = new SummonData(COMMOND.SUMMON_UNIT_OS_TRS, USERID, summon);

        commondData.SetApiData(GetApiList());
        commondData.SetReciveData(GetReciveList());
        commondData.SetLastF(true);
        AddCommondList(commondData);

        StartDebugCor();
    }

    /// <summary>
    /// Queues a BOOST_UNIT for the side without building or registering any card. Three ids are
    /// requested in turn from GetDebugSummonCdid(user_). The third goes into the Boost's first slot
    /// and the second into its second slot, with 0 as the last argument.
    /// </summary>
    public void DEBUGBoostUnit(bool user_) {
        long miD = GetMiD();


        long def = 1000336;
        long attackCdid = user_ ? debugAttackCdid : debugDamageCdid;
        long damageCdid = !user_ ? debugAttackCdid : debugDamageCdid;
        long USERID = (user_) ? miD : def;
        long TARGETUSER = (!user_) ? miD : def;


        commondList.Clear();
        CommondData commondData;
        long ng_cdid = GetDebugSummonCdid(user_);
        int itera = 1;
        long aCdid = GetDebugSummonCdid(user_);
        long dCdid = GetDebugSummonCdid(user_);

        BoostData.Boost attack = new BoostData.Boost(dCdid, aCdid, 0);

        commondData = new BoostData(COMMOND.BOOST_UNIT, USERID, attack);

        commondData.SetApiData(GetApiList());
        commondData.SetReciveData(GetReciveList());
        commondData.SetLastF(true);
        AddCommondList(commondData);


        StartDebugCor();

    }

    #endregion
}
