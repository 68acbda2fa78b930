/*
 * Runs the battle screen's send steps as coroutines and decides which field objects a skill may
 * target. SendPachi, SendSelectCard and SendAbility each either wait for the center panel or run a
 * per-frame state loop. SendSelectCard and SendAbility clear the shared sendcor field when they
 * finish, and GetSendCor reports true once it is null. In the state loops, whenever the state
 * number changes, the loop reruns in the same frame with initF reset so the new state's one-time
 * setup runs; otherwise it yields a frame. GetSkillSelect and GetSkillTarget read the skill check
 * data stored by SetSkillCheckData, and GetSkillTarget calls GetSkillSelect on each field card to
 * find at least one valid target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// UIの切り替わりを制御するクラス
/// </summary>
public partial class UIControl : MonoBehaviour
{
    /// <summary>
    /// パチを出すコルーチン
    /// </summary>
    /// <returns></returns>
    private IEnumerator SendPachi()
    {
        var centerUI = GetPnlCenterUI();
        var initF = false;
        var endF = false;
        var nowCount = 0;
        var oldCount = 0;

        // At most two passes happen here. State 0 starts the pachi send once and moves to state 1.
        // Because the state changed, the loop repeats in the same frame instead of yielding, so
        // state 1 ends the coroutine without waiting a frame.
        while (true)
        {
            // Once the phase is END the state jumps straight to 1, so if that already holds on the
            // first pass, SwitchSendCor is never called.
            var error = GetNowPhase() == TCGCommon.PHASE.END ? true : false;

            if (error) { nowCount = 1; }

            switch (nowCount)
            {
                case 0:
                    // initF guards the one-time setup of the current state and is reset whenever
                    // the state number changes.
                    if (!initF)
                    {
                        centerUI.SwitchSendCor(SEND_STATE.PACHI);

                        initF = true;
                    }
                    nowCount = 1;
                    break;
                case 1:
                    endF = true;
                    break;
            }

            if (endF)
                break;

            // A state change skips the yield so the next state starts in this frame with initF
            // cleared; an unchanged state waits one frame before polling again.
            if (nowCount != oldCount)
            {
                oldCount = nowCount;
                initF = false;
            }
            else yield return null;
        }

        yield break;
    }

    /// <summary>
    /// selectListに保存したカウントを送る
    /// </summary>
    /// <returns></returns>
    private IEnumerator SendSelectCard()
    {
        var centerUI = GetPnlCenterUI();

        // Input on hand and dust cards is switched off first, and then the select-card API is
        // started with argument 0; neither card group is switched back on in this method.
        centerUI.HandCardAllEnabled(false);
        centerUI.DustCardAllEnabled(false);

        StartApi(ConnectConfig.ApiType.BATTLE_SELECT_CARD, 0);

        // Suspends until the center panel reports its send finished, then clears sendcor so
        // GetSendCor returns true again.
        yield return new WaitUntil(() => centerUI.GetSendCorEnd());

        sendcor = null;
    }

    /// <summary>
    /// ユニットの能力を選択して送る
    /// </summary>
    /// <returns></returns>
    private IEnumerator SendAbility()
    {
        var bottomUi = GetPnlBottomUI();
        var centerUi = GetPnlCenterUI();
        var selectF = false;
        var cancelF = false;
        // selectList is copied into an array. Only the first entry that carries a BattleFieldCard
        // decides selectF, and any entry before it that has no BattleFieldCard sets cancelF.
        CollBase[] coll = selectList.ToArray();
        BattleFieldCard fieldCard = null;

        for (int i = 0; i < coll.Length; i++)
        {
            fieldCard = coll[i].GetComponent<BattleFieldCard>();

            if (fieldCard != null)
            {
                // An ability_target of 0 leaves selectF false, so the state loop below starts in
                // state 3 and sends without showing the selection UI.
                if (fieldCard.GetCardData().ability_target == 0)
                {
                    // 能力ターゲットが0の物は選択しない
                    selectF = false;
                }
                else
                {
                    // スキル条件を満たしているかを確認
                    selectF = GetAbilitySelectOn(fieldCard.GetCardData().GetId(), (TCGCommon.CARDTYPE)fieldCard.GetCardData().GetTypeID(), (TCGCommon.CARDTARGET)fieldCard.GetCardData().ability_target);
                }

                // The scan stops at the first card found. If no entry has a BattleFieldCard,
                // fieldCard stays null and selectF stays false, and cancelF is true whenever the
                // list was non-empty.
                break;
            }
            else { cancelF = true; }
        }

        bool initF = false;
        bool endF = false;
        // State 0 cleans up and ends, state 2 shows ability selection and waits, and state 3 calls
        // the use-ability API and waits for its send. Example: selectF true starts at 2, and a
        // cancel moves to 0; selectF false starts at 3, and then moves to 0 when the send ends.
        // oldCount starts equal to nowCount, so the first state's setup runs on the first pass.
        int nowCount = selectF ? 2 : 3;
        int oldCount = selectF ? 2 : 3;

        while (true)
        {
            // This is checked on every pass, so a phase END overrides whatever state the switch
            // was in and forces cleanup.
            var error = GetNowPhase() == TCGCommon.PHASE.END ? true : false;

            if (error) { nowCount = 0; }

            switch (nowCount)
            {
                // Cleanup restores the BASE coll type, then switches out the selection UI and the
                // unit line, and then refreshes the frame. This state always sets endF, so it runs
                // only once.
                case 0:
                    // ゲームのフェーズが終了していたら終了

                    // コルタイプをベースに戻す
                    CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE);

                    // ユニット能力選択終了時の処理
                    SwitchUI(UI_STATE.SELECT_END);
                    SwitchUI(UI_STATE.BATLLEUNITLINE_OUT);

                    // 設定用
                    if (cancelF)
                    {
                        if (fieldCard != null)
                        {
                            // On cancel, the found card's summon-left count is set to 0 - 1, that
                            // is -1, and the selection list is emptied before the frame update.
                            fieldCard.SetSummonLeftNum(0 - 1);
                        }
                        ResetSelectList();
                    }

                    UpdateFrame();
                    // 終了処理
                    endF = true;
                    break;
                case 2:

                    // Setup sets the coll type to BASE_FIELD_UNIT_ABILITY. The selection UI on
                    // this controller and on the bottom panel is opened only when GetLimitPhaseF
                    // reports false for the MAIN phase.
                    if (!initF)
                    {
                        // スキルのコールタイプを追加
                        CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE_FIELD_UNIT_ABILITY);

                        // 制限時間か
                        var isLimitTime = ConnectControl.self.GetLimitPhaseF(TCGCommon.PHASE.MAIN);
                        if (isLimitTime)
                        {
                        }
                        else
                        {
                            // ユニット能力選択時の処理
                            SwitchUI(UI_STATE.SELECT_START);
                            bottomUi.SwitchUI(UI_STATE.SELECT_START, ConnectControl.STATUS.PLAYER);
                        }
                        UpdateFrame();

                        initF = true;
                    }

                    // A false SELECT_UI flag is treated as the selection being closed, which marks
                    // a cancel and moves to cleanup.
                    var isSelectEnd = GetUI_F(UI_F.SELECT_UI);

                    if (!isSelectEnd)
                    {
                        // キャンセル
                        cancelF = true;

                        if (fieldCard != null)
                        {
                            // The bottom panel's selection UI is closed here only when a field
                            // card was found; this controller's own SELECT_END switch happens
                            // later, in state 0.
                            bottomUi.SwitchUI(UI_STATE.SELECT_END);
                        }

                        nowCount = 0;
                    }
                    // This is checked after the cancel test, so if the CONNECT_WAIT window is up
                    // in the same pass, the state becomes 3 instead of 0. cancelF still stays set
                    // and takes effect during cleanup.
                    var isConnectF = bottomUi.GetSelect((PnlSelect.WINDOW)PnlSelect.WINDOW.CONNECT_WAIT);
                    if (isConnectF)
                    {
                        nowCount = 3;
                    }

                    break;
                case 3:
                    // The API call and the ConnectControl state save with the card's cdid run once
                    // per entry into state 3; after that, each frame only polls the center panel
                    // until its send ends.
                    if (!initF)
                    {
                        // 選んだユニットの能力発動を送る
                        StartApi(ConnectConfig.ApiType.BATTLE_USE_ABILITY);

                        // 戦場にいるユニットのステータスを保存する
                        ConnectControl.self.SetUseSelectState(0, fieldCard.GetCdid());

                        initF = true;
                    }

                    var isSendCor = centerUi.GetSendCorEnd();

                    if (isSendCor)
                    {
                        nowCount = 0;
                    }

                    break;
            }

            if (endF)
                break;

            if (nowCount != oldCount)
            {
                oldCount = nowCount;
                initF = false;
            }
            else yield return null;
        }

        // sendcor is cleared only after the loop exits, so GetSendCor keeps returning false until
        // cleanup has run.
        sendcor = null;

        yield break;
    }

    /// <summary>
    /// Returns true when sendcor holds no coroutine reference and false while one is stored.
    /// </summary>
    public bool GetSendCor()
    {
        if (sendcor == null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// SKillCheckDataを設定する
    /// </summary>
    /// <param name="checkData_"></param>
    public void SetSkillCheckData(BattleData.SKILLCHECKDATA checkData_)
    {
        // Stores a new SKILLCHECKDATA built from the argument rather than the caller's own
        // reference; GetSkillCheckData returns this stored instance.
        skillCheckData = new BattleData.SKILLCHECKDATA(checkData_);
    }

    /// <summary>
    /// SKillCheckDataを取得する
    /// </summary>
    /// <returns></returns>
    public BattleData.SKILLCHECKDATA GetSkillCheckData()
    {
        return skillCheckData;
    }

    /// <summary>
    /// なんのコルタイプを張っているかとスキルのターゲットに入っているタイプの合計から選択を有効にする
    /// 通常スキルでは無く、特殊なスキルに使用する
    /// </summary>
    /// <param name="collBase_"></param>
    /// <returns></returns>
    public bool GetSkillSelect(CollBase collBase_, long cdid_ = 0, TCGCommon.CARDTARGET cardTarget_ = TCGCommon.CARDTARGET.NONE)
    {
        // ret starts false, so an empty start..max range returns false even when cardTarget_ is
        // given.
        bool ret = false;

        // The slot range comes from CHOICE.NONE. Each slot supplies its own target unless
        // cardTarget_ overrides it, in which case every iteration tests that same target.
        int start = GetSkillCheckData().GetSkillCheckStartNum(BattleData.SKILLCHECKDATA.CHOICE.NONE);
        int max = GetSkillCheckData().GetSkillCheckMaxNum(BattleData.SKILLCHECKDATA.CHOICE.NONE);

        for (int i = start; i < max; i++)
        {
            TCGCommon.CARDTARGET skilltarget = cardTarget_ != TCGCommon.CARDTARGET.NONE ? cardTarget_ : GetSkillCheckData().GetSkillTarget((BattleData.SKILLCHECKDATA.CHOICE)i);

            // Targets fall into four groups: those accepted outright, those filtered only by coll
            // type, those that also look up the card by cdid_ and compare a stat, and those that
            // never select here and leave ret false.
            switch (skilltarget)
            {
                case TCGCommon.CARDTARGET.NONE:
                    ret = true;
                    break;

                // Each coll type listed counts as a character: both users and units, including the
                // enemy GURDIAN_FRIEND and HIDDON variants.
                case TCGCommon.CARDTARGET.CHARACTER_ALL:

                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_PLAYER:
                        case CollControl.COLLTYPE.UNIT_ENEMY:
                        case CollControl.COLLTYPE.USER_PLAYER:
                        case CollControl.COLLTYPE.USER_ENEMY:
                        case CollControl.COLLTYPE.USER_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                            ret = true;
                            break;
                    }

                    break;
                case TCGCommon.CARDTARGET.CHARACTER_MY:

                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_PLAYER:
                        case CollControl.COLLTYPE.USER_PLAYER:
                            ret = true;
                            break;
                    }

                    break;
                case TCGCommon.CARDTARGET.CHARACTER_ENEMY:

                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_ENEMY:
                        case CollControl.COLLTYPE.USER_ENEMY:
                        case CollControl.COLLTYPE.USER_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                            ret = true;
                            break;
                    }

                    break;
                // USER targets include USER_ENEMY_GURDIAN_FRIEND but no UNIT_ coll types.
                case TCGCommon.CARDTARGET.USER_ALL:

                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.USER_PLAYER:
                        case CollControl.COLLTYPE.USER_ENEMY:
                        case CollControl.COLLTYPE.USER_ENEMY_GURDIAN_FRIEND:
                            ret = true;
                            break;
                    }

                    break;
                case TCGCommon.CARDTARGET.USER_MY:

                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.USER_PLAYER:
                            ret = true;
                            break;
                    }

                    break;
                case TCGCommon.CARDTARGET.USER_ENEMY:

                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.USER_ENEMY:
                        case CollControl.COLLTYPE.USER_ENEMY_GURDIAN_FRIEND:
                            ret = true;
                            break;
                    }

                    break;
                // UNIT targets cover the player unit and the three enemy unit coll types, with no
                // USER types.
                case TCGCommon.CARDTARGET.UNIT_ALL:

                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_PLAYER:
                        case CollControl.COLLTYPE.UNIT_ENEMY:
                        case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                            ret = true;
                            break;
                    }

                    break;
                case TCGCommon.CARDTARGET.UNIT_MY:

                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_PLAYER:
                            ret = true;
                            break;
                    }

                    break;

                // Enemy units in any of the three enemy unit coll types are selected.
                case TCGCommon.CARDTARGET.UNIT_ENEMY:
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                        case CollControl.COLLTYPE.UNIT_ENEMY:

                            ret = true;
                            break;
                    }
                    break;
                // These ALL_ targets return true without reading collBase_ at all.
                case TCGCommon.CARDTARGET.ALL_CHARACTER:
                case TCGCommon.CARDTARGET.ALL_CHARACTER_MY:
                case TCGCommon.CARDTARGET.ALL_CHARACTER_ENEMY:
                case TCGCommon.CARDTARGET.ALL_USER:
                case TCGCommon.CARDTARGET.ALL_UNIT:
                case TCGCommon.CARDTARGET.ALL_MY_UNIT:
                case TCGCommon.CARDTARGET.ALL_ENEMY_UNIT:
                    ret = true;
                    break;

                // The conditional targets first check collBase_ for null, which leaves ret false,
                // and then read the card through cdid_ rather than through collBase_. Example: a
                // UNIT_ENEMY with current power 5 fails the at-least-6 test, while power 6 passes.
                case TCGCommon.CARDTARGET.ALL_UNIT_POWERUP_6:
                    if (collBase_ != null)
                    {
                        switch (collBase_.GetCollType())
                        {
                            case CollControl.COLLTYPE.UNIT_PLAYER:
                            case CollControl.COLLTYPE.UNIT_ENEMY:
                            case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                            case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:

                                var cardData1 = ConnectControl.self.GetCardData(cdid_);

                                int num1 = cardData1.GetNow(BattleData.STATUS_UPDATE.POWER);

                                if (num1 >= 6)
                                {
                                    ret = true;
                                }

                                break;
                        }
                    }
                    break;
                // Only the player's own units qualify, and only when the card's kind is MACHINE;
                // any other coll type falls to default and stays false.
                case TCGCommon.CARDTARGET.ALL_UNIT_PLAYER_KIND_MACHINE:

                    if (collBase_ != null)
                    {
                        switch (collBase_.GetCollType())
                        {
                            case CollControl.COLLTYPE.UNIT_PLAYER:

                                var cardData2 = ConnectControl.self.GetCardData(cdid_);

                                switch ((TCGCommon.CARDKIND)cardData2.GetKindID())
                                {
                                    case TCGCommon.CARDKIND.MACHINE:
                                        ret = true;
                                        break;
                                }

                                break;

                            default:
                                break;
                        }
                    }

                    break;

                // Units on either side qualify when their kind is DRAGON.
                case TCGCommon.CARDTARGET.ALL_UNIT_KIND_DRAGON:

                    if (collBase_ != null)
                    {
                        switch (collBase_.GetCollType())
                        {
                            case CollControl.COLLTYPE.UNIT_PLAYER:
                            case CollControl.COLLTYPE.UNIT_ENEMY:
                            case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                            case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:

                                var cardData1 = ConnectControl.self.GetCardData(cdid_);

                                switch ((TCGCommon.CARDKIND)cardData1.GetKindID())
                                {
                                    case TCGCommon.CARDKIND.DRAGON:
                                        ret = true;
                                        break;
                                }

                                break;
                        }
                    }
                    break;

                // Enemy-side units qualify when their current power is at least 3.
                case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_POWERUP_3:

                    if (collBase_ != null)
                    {
                        switch (collBase_.GetCollType())
                        {
                            case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                            case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                            case CollControl.COLLTYPE.UNIT_ENEMY:
                                var cardData = ConnectControl.self.GetCardData(cdid_);

                                int num1 = cardData.GetNow(BattleData.STATUS_UPDATE.POWER);

                                if (num1 >= 3)
                                {
                                    ret = true;
                                }
                                break;
                        }
                    }

                    break;

                // Cost is read with GetMaster, while the power tests use GetNow; a GetMaster cost
                // of 2 or less selects.
                case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_COSTDOWN_2:

                    if (collBase_ != null)
                    {
                        switch (collBase_.GetCollType())
                        {
                            case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                            case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                            case CollControl.COLLTYPE.UNIT_ENEMY:
                                var cardData = ConnectControl.self.GetCardData(cdid_);

                                int num = cardData.GetMaster(BattleData.STATUS_UPDATE.COST);

                                if (num <= 2)
                                {
                                    ret = true;
                                }
                                break;
                        }
                    }
                    break;

                // Enemy-side units qualify when their current power is 2 or less.
                case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_POWERDOWN_2:

                    if (collBase_ != null)
                    {
                        switch (collBase_.GetCollType())
                        {
                            case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                            case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                            case CollControl.COLLTYPE.UNIT_ENEMY:
                                var cardData = ConnectControl.self.GetCardData(cdid_);

                                int num = cardData.GetNow(BattleData.STATUS_UPDATE.POWER);

                                if (num <= 2)
                                {
                                    ret = true;
                                }
                                break;
                        }
                    }
                    break;

                // Unlike ALL_UNIT_ENEMY_POWERDOWN_2, this target also includes player units.
                case TCGCommon.CARDTARGET.ALL_UNIT_POWERDOWN_2:

                    if (collBase_ != null)
                    {
                        switch (collBase_.GetCollType())
                        {
                            case CollControl.COLLTYPE.UNIT_PLAYER:
                            case CollControl.COLLTYPE.UNIT_ENEMY:
                            case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                            case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                                var cardData = ConnectControl.self.GetCardData(cdid_);

                                int num = cardData.GetNow(BattleData.STATUS_UPDATE.POWER);

                                if (num <= 2)
                                {
                                    ret = true;
                                }
                                break;
                        }
                    }
                    break;

                // These targets never select through this method; ret stays false for this slot
                // and the loop moves on to the next one.
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_MY:
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ENEMY:
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT:
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_MY_ONE:
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ENEMY_ONE:
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ONE:
                case TCGCommon.CARDTARGET.TURN_END:
                case TCGCommon.CARDTARGET.CHIMERIC_SELECT:
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_CHARACTER:
                case TCGCommon.CARDTARGET.UNIT_MY_MIN_HP:
                case TCGCommon.CARDTARGET.UNIT_ENEMY_MIN_POWER:
                case TCGCommon.CARDTARGET.RANDOM_UNIT_ENEMY_ONE:
                    break;

                // Same test as ALL_UNIT_ENEMY_COSTDOWN_2, but a GetMaster cost of 3 or less
                // selects.
                case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_COSTDOWN_3:

                    if (collBase_ != null)
                    {
                        switch (collBase_.GetCollType())
                        {
                            case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                            case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                            case CollControl.COLLTYPE.UNIT_ENEMY:
                                var cardData = ConnectControl.self.GetCardData(cdid_);

                                int num = cardData.GetMaster(BattleData.STATUS_UPDATE.COST);

                                if (num <= 3)
                                {
                                    ret = true;
                                }
                                break;
                        }
                    }
                    break;

                // Units on either side qualify when their current power is at least 4.
                case TCGCommon.CARDTARGET.ALL_UNIT_POWERUP_4:

                    if (collBase_ != null)
                    {
                        switch (collBase_.GetCollType())
                        {
                            case CollControl.COLLTYPE.UNIT_PLAYER:
                            case CollControl.COLLTYPE.UNIT_ENEMY:
                            case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                            case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:

                                var cardData = ConnectControl.self.GetCardData(cdid_);

                                int num = cardData.GetNow(BattleData.STATUS_UPDATE.POWER);

                                if (num >= 4)
                                {
                                    ret = true;
                                }

                                break;
                        }
                    }
                    break;

                // ATTACKED_CHARACTER never selects here, while GetSkillTarget reports it as
                // available without a field scan.
                case TCGCommon.CARDTARGET.ATTACKED_CHARACTER:

                    break;

                case TCGCommon.CARDTARGET.UNIT_MY_TRUSH:
                case TCGCommon.CARDTARGET.UNIT_ENEMY_TRUSH:
                case TCGCommon.CARDTARGET.UNIT_TRUSH:
                case TCGCommon.CARDTARGET.LEFT_UNIT:
                case TCGCommon.CARDTARGET.RIGHT_UNIT:
                    break;

                // Uses the same test as ALL_UNIT_PLAYER_KIND_MACHINE: a player unit whose kind is
                // MACHINE.
                case TCGCommon.CARDTARGET.ALL_MY_UNIT_MACHINE:

                    if (collBase_ != null)
                    {
                        switch (collBase_.GetCollType())
                        {
                            case CollControl.COLLTYPE.UNIT_PLAYER:

                                var cardData2 = ConnectControl.self.GetCardData(cdid_);
                                switch ((TCGCommon.CARDKIND)cardData2.GetKindID())
                                { 
                                    case TCGCommon.CARDKIND.MACHINE:
                                        ret = true;
                                        break;
                                }

                                break;

                            default:
                                break;
                        }
                    }

                    break;

                case TCGCommon.CARDTARGET.ALL_ENEMY_UNIT_RANDOM:
                    break;

                // Player units qualify when their kind is WARRIOR.
                case TCGCommon.CARDTARGET.ALL_MY_UNIT_WARRIOR:

                    if (collBase_ != null)
                    {
                        switch (collBase_.GetCollType())
                        {
                            case CollControl.COLLTYPE.UNIT_PLAYER:

                                var cardData2 = ConnectControl.self.GetCardData(cdid_);
                                switch ((TCGCommon.CARDKIND)cardData2.GetKindID())
                                {
                                    case TCGCommon.CARDKIND.WARRIOR:
                                        ret = true;
                                        break;
                                }

                                break;

                            default:
                                break;
                        }
                    }

                    break;

                // Any target not listed above is accepted outright.
                default:
                    ret = true;
                    break;
            }

            // The first slot that selects ends the search, so later slots cannot turn the result
            // back to false.
            if (ret == true)
            {
                break;
            }

        } // for()

        return ret;
    }

    /// <summary>
    /// スキルのターゲットになっているかを確認する
    /// </summary>
    /// <param name="skilltarget_"></param>
    /// <returns></returns>
    public bool GetSkillTarget(TCGCommon.CARDTARGET skilltarget_ = TCGCommon.CARDTARGET.NONE, BattleData.SKILLCHECKDATA.CHOICE choice_ = BattleData.SKILLCHECKDATA.CHOICE.NONE)
    {
        // Returns whether any slot in choice_'s range has at least one usable target. ret stays
        // false for an empty range, and for a target missing from the switch, which differs from
        // GetSkillSelect's accepting default.
        bool ret = false;

        int start = GetSkillCheckData().GetSkillCheckStartNum(choice_);
        int max = GetSkillCheckData().GetSkillCheckMaxNum(choice_);

        for (int i = start; i < max; i++)
        {
            // skilltargetがnoneならスキルチェックのターゲット
            TCGCommon.CARDTARGET skilltarget = skilltarget_ == TCGCommon.CARDTARGET.NONE ? GetSkillCheckData().GetSkillTarget((BattleData.SKILLCHECKDATA.CHOICE)i) : skilltarget_;

            // Targets in the first group are reported available without looking at the field; the
            // unit groups below scan field cards.
            switch (skilltarget)
            {
                // 1つ選べればいい奴

                // 全部1つでいい奴
                case TCGCommon.CARDTARGET.NONE:
                case TCGCommon.CARDTARGET.CHARACTER_ALL:
                case TCGCommon.CARDTARGET.CHARACTER_MY:
                case TCGCommon.CARDTARGET.CHARACTER_ENEMY:
                case TCGCommon.CARDTARGET.USER_ALL:
                case TCGCommon.CARDTARGET.USER_MY:
                case TCGCommon.CARDTARGET.USER_ENEMY:
                case TCGCommon.CARDTARGET.ALL_CHARACTER:
                case TCGCommon.CARDTARGET.ALL_CHARACTER_MY:
                case TCGCommon.CARDTARGET.ALL_CHARACTER_ENEMY:
                case TCGCommon.CARDTARGET.ALL_USER:
                case TCGCommon.CARDTARGET.ALL_UNIT:
                case TCGCommon.CARDTARGET.ALL_MY_UNIT:
                case TCGCommon.CARDTARGET.ALL_ENEMY_UNIT:
                case TCGCommon.CARDTARGET.TURN_END:
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_CHARACTER:

                case TCGCommon.CARDTARGET.ATTACKED_CHARACTER:

                    ret = true;
                    break;


                case TCGCommon.CARDTARGET.UNIT_ALL:
                case TCGCommon.CARDTARGET.ALL_UNIT_POWERUP_6:
                case TCGCommon.CARDTARGET.ALL_UNIT_KIND_DRAGON:
                case TCGCommon.CARDTARGET.ALL_UNIT_POWERDOWN_2:
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT:
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ONE:
                case TCGCommon.CARDTARGET.CHIMERIC_SELECT:
                case TCGCommon.CARDTARGET.ALL_UNIT_POWERUP_4:

                case TCGCommon.CARDTARGET.UNIT_TRUSH:
                case TCGCommon.CARDTARGET.LEFT_UNIT:
                case TCGCommon.CARDTARGET.RIGHT_UNIT:
                    {
                        // For targets that can hit either side, both rows, STATUS values 0 and 1,
                        // are scanned. Each card goes to GetSkillSelect with this target forced,
                        // so the coll type and stat tests there decide. GetSkillSelect still loops
                        // its own CHOICE.NONE slot range and gives false if that range is empty.
                        var bottomUi = GetPnlBottomUI();

                        int num = 0;
                        BattleFieldCard unitCard = null;

                        // num only ever reaches 1, because the inner loop breaks on the first
                        // matching card and the outer loop stops once num is set. Example: no
                        // match in row 0, and the second card of row 1 matches, so num becomes 1
                        // and ret is true.
                        for (int j = 0; j < 2; j++)
                        {
                            var ans = (ConnectControl.STATUS)j;

                            // GetFieldCard(j) bounds the slots scanned in row j, and null cards
                            // are skipped.
                            for (int k = 0; k < bottomUi.GetFieldCard(j); k++)
                            {
                                unitCard = bottomUi.GetBattleFieldCard(ans, k);

                                if (unitCard != null)
                                {
                                    if (GetSkillSelect(unitCard.GetComponent<CollBase>(), unitCard.GetCdid(), skilltarget))
                                    {
                                        num++;
                                        break;
                                    }
                                }
                            }

                            if (num != 0)
                            {
                                break;
                            }
                        }

                        ret = num != 0 ? true : false;
                    }
                    break;

                case TCGCommon.CARDTARGET.UNIT_MY:
                case TCGCommon.CARDTARGET.ALL_UNIT_PLAYER_KIND_MACHINE:
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_MY:
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_MY_ONE:
                case TCGCommon.CARDTARGET.UNIT_MY_MIN_HP:
                case TCGCommon.CARDTARGET.UNIT_MY_TRUSH:
                case TCGCommon.CARDTARGET.ALL_MY_UNIT_MACHINE:
                case TCGCommon.CARDTARGET.ALL_MY_UNIT_WARRIOR:
                    {
                        var bottomUi = GetPnlBottomUI();

                        int num = 0;
                        BattleFieldCard unitCard = null;
                        // Player-owned targets scan only the PLAYER row, using the enum's int
                        // value as the row index for GetFieldCard.
                        var id = ConnectControl.STATUS.PLAYER;

                        for (int k = 0; k < bottomUi.GetFieldCard((int)id); k++)
                        {
                            unitCard = bottomUi.GetBattleFieldCard(id, k);

                            if (unitCard != null)
                            {
                                if (GetSkillSelect(unitCard.GetComponent<CollBase>(), unitCard.GetCdid(), skilltarget))
                                {
                                    num++;
                                    break;
                                }
                            }
                        }

                        ret = num != 0 ? true : false;
                    }
                    break;

                case TCGCommon.CARDTARGET.UNIT_ENEMY:
                case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_POWERUP_3:
                case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_COSTDOWN_2:
                case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_POWERDOWN_2:
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ENEMY:
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ENEMY_ONE:
                case TCGCommon.CARDTARGET.UNIT_ENEMY_MIN_POWER:
                case TCGCommon.CARDTARGET.RANDOM_UNIT_ENEMY_ONE:
                case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_COSTDOWN_3:
                case TCGCommon.CARDTARGET.UNIT_ENEMY_TRUSH:
                case TCGCommon.CARDTARGET.ALL_ENEMY_UNIT_RANDOM:
                    {
                        var bottomUi = GetPnlBottomUI();

                        int num = 0;
                        BattleFieldCard unitCard = null;
                        // Enemy-side targets scan only the ENEMY row in the same way, stopping at
                        // the first card that GetSkillSelect accepts.
                        var id = ConnectControl.STATUS.ENEMY;

                        for (int k = 0; k < bottomUi.GetFieldCard((int)id); k++)
                        {
                            unitCard = bottomUi.GetBattleFieldCard(id, k);

                            if (unitCard != null)
                            {
                                if (GetSkillSelect(unitCard.GetComponent<CollBase>(), unitCard.GetCdid(), skilltarget))
                                {
                                    num++;
                                    break;
                                }
                            }
                        }

                        ret = num != 0 ? true : false;
                    }
                    break;

                // This target is reported available without a field scan.
                case TCGCommon.CARDTARGET.ALL_CHARACTER_SOULUP__1:
                    ret = true;
                    break;

            }

            // 処理が終了していたら終わる
            if (ret)
            {
                break;
            }
        }

        return ret;
    }
}
