/*
 * Decides, for the battle screen, which objects may be picked as attack targets, whether an attack
 * of a given target kind is allowed, and whether the conditions named by a hand card's trigger
 * hold on the current board. It also refreshes panel frames. GetAttackSelect reads the target kind
 * of the attacker currently chosen through GetSelectStart and tests one candidate object against
 * it. GetHandTrigger finds the cards a trigger depends on, on the field or in the enemy hand, and
 * passes each one to GetHandTriggerSelect, which holds the per-card test. Board-wide triggers are
 * passed a null card. All methods read shared state from the bottom and center panels
 * (GetPnlBottomUI, GetPnlCenterUI) and from the battle data held by ConnectControl.self, so
 * results always reflect the board at the moment of the call.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIControl : MonoBehaviour
{
    /// <summary>
    /// 攻撃するターゲットを選択しているかどうか
    /// </summary>
    /// <param name="collBase_"></param>
    /// <param name="frame_"></param>
    /// <returns></returns>
    public bool GetAttackSelect(CollBase collBase_, bool frame_ = true)
    {
        // The result starts false. Any target kind without a branch below, and any call made while
        // no attacker is selected, therefore returns false. Callers can test each candidate object
        // in turn; frame_ decides whether the attacker's own object also counts as a hit.
        bool ret = false;
        //CARDTARGET_KEYに合ってるか選択されたターゲット
        CollBase bk = GetSelectStart();
        // The attacker's target kind comes from the BattleFieldCard component on the selected
        // object, read with GetSkillTarget(2). With no selection the kind falls back to NONE, and
        // the NONE branch checks bk again, so the result stays false.
        TCGCommon.CARDTARGET ct = bk != null ? bk.GetComponent<BattleFieldCard>().GetSkillTarget(2) : TCGCommon.CARDTARGET.NONE;
        switch (ct)
        {
            // NONE is the plain attack rule. Any other object passes when its COLLTYPE is
            // UNIT_ENEMY, USER_ENEMY or UNIT_ENEMY_SPELL_SKILL. For example, a UNIT_PLAYER object
            // that is not the attacker gives false, and an enemy unit gives true.
            case TCGCommon.CARDTARGET.NONE:
                if (bk != null)
                {
                    // Comparing the two gameObjects separates the attacker itself from every other
                    // candidate. Only the attacker's own object reaches the frame_ branch.
                    if (!bk.gameObject.Equals(collBase_.gameObject))
                    {
                        switch (collBase_.GetCollType())
                        {
                            case CollControl.COLLTYPE.UNIT_ENEMY:
                            case CollControl.COLLTYPE.USER_ENEMY:
                            case CollControl.COLLTYPE.UNIT_ENEMY_SPELL_SKILL:
                                ret = true;
                                break;
                        }
                    }
                    else if (frame_)
                    {
                        // The attacker's own object is reported only when frame_ is true, which is
                        // the default. With false, only real targets return true.
                        ret = true;
                    }
                }
                break;
            // This kind and every other kind below that has only a break leave ret false, so no
            // object counts as an attack target for them.
            case TCGCommon.CARDTARGET.CHARACTER_ALL:
                break;
            case TCGCommon.CARDTARGET.CHARACTER_MY:
                break;
            case TCGCommon.CARDTARGET.CHARACTER_ENEMY:
                break;
            case TCGCommon.CARDTARGET.USER_ALL:
                break;
            case TCGCommon.CARDTARGET.USER_MY:
                break;
            case TCGCommon.CARDTARGET.USER_ENEMY:
                // USER_ENEMY narrows the NONE rule to the enemy user alone. Enemy units and
                // UNIT_ENEMY_SPELL_SKILL objects return false here, while the attacker itself
                // still follows frame_.
                if (bk != null)
                {
                    if (!bk.gameObject.Equals(collBase_.gameObject))
                    {
                        switch (collBase_.GetCollType())
                        {
                            case CollControl.COLLTYPE.USER_ENEMY:
                                ret = true;
                                break;
                        }
                    }
                    else if (frame_)
                    {
                        ret = true;
                    }
                }
                break;
            case TCGCommon.CARDTARGET.UNIT_ALL:
                break;
            case TCGCommon.CARDTARGET.UNIT_MY:
                break;
            case TCGCommon.CARDTARGET.UNIT_ENEMY:
                break;
            case TCGCommon.CARDTARGET.ALL_CHARACTER:
                break;
            case TCGCommon.CARDTARGET.ALL_CHARACTER_MY:
                break;
            case TCGCommon.CARDTARGET.ALL_CHARACTER_ENEMY:
                break;
            case TCGCommon.CARDTARGET.ALL_USER:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT:
                break;
            case TCGCommon.CARDTARGET.ALL_MY_UNIT:
                break;
            case TCGCommon.CARDTARGET.ALL_ENEMY_UNIT:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT_POWERUP_6:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT_PLAYER_KIND_MACHINE:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT_KIND_DRAGON:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_POWERUP_3:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_COSTDOWN_2:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_POWERDOWN_2:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT_POWERDOWN_2:
                break;
            case TCGCommon.CARDTARGET.ALL_CHARACTER_SOULUP__1:
                // ALL_CHARACTER_SOULUP__1 repeats the NONE rule exactly: enemy units, the enemy
                // user and enemy spell-skill objects pass, and the attacker's own object passes
                // when frame_ is true.
                if (bk != null)
                {
                    if (!bk.gameObject.Equals(collBase_.gameObject))
                    {
                        switch (collBase_.GetCollType())
                        {
                            case CollControl.COLLTYPE.UNIT_ENEMY:
                            case CollControl.COLLTYPE.USER_ENEMY:
                            case CollControl.COLLTYPE.UNIT_ENEMY_SPELL_SKILL:
                                ret = true;
                                break;
                        }
                    }
                    else if (frame_)
                    {
                        ret = true;
                    }
                }
                break;
            // The remaining kinds down to the end of the switch have no branch body, so they
            // return false like the empty cases above.
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_MY:
                break;
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ENEMY:
                break;
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT:
                break;
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_MY_ONE:
                break;
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ENEMY_ONE:
                break;
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ONE:
                break;
            case TCGCommon.CARDTARGET.TURN_END:
                break;
            case TCGCommon.CARDTARGET.CHIMERIC_SELECT:
                break;
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_CHARACTER:
                break;
            case TCGCommon.CARDTARGET.UNIT_MY_MIN_HP:
                break;
            case TCGCommon.CARDTARGET.UNIT_ENEMY_MIN_POWER:
                break;
            case TCGCommon.CARDTARGET.RANDOM_UNIT_ENEMY_ONE:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_COSTDOWN_3:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT_POWERUP_4:
                break;
            case TCGCommon.CARDTARGET.ATTACKED_CHARACTER:
                break;
            case TCGCommon.CARDTARGET.UNIT_MY_TRUSH:
                break;
            case TCGCommon.CARDTARGET.UNIT_ENEMY_TRUSH:
                break;
            case TCGCommon.CARDTARGET.UNIT_TRUSH:
                break;
            case TCGCommon.CARDTARGET.LEFT_UNIT:
                break;
            case TCGCommon.CARDTARGET.RIGHT_UNIT:
                break;
            case TCGCommon.CARDTARGET.ALL_MY_UNIT_MACHINE:
                break;
            case TCGCommon.CARDTARGET.ALL_ENEMY_UNIT_RANDOM:
                break;
            case TCGCommon.CARDTARGET.ALL_MY_UNIT_WARRIOR:
                break;
        }
        // Each branch assigns ret at most once and only to true, so the value returned is decided
        // by a single path through the nested switches.
        return ret;
    }
    /// <summary>
    /// 攻撃可否
    /// </summary>
    /// <param name="attackTarget_"></param>
    /// <param name="userID_"></param>
    /// <returns></returns>
    public bool GetAttackTarget(TCGCommon.CARDTARGET attackTarget_, long userID_)
    {
        // Here the result starts true, the opposite of GetAttackSelect. Every target kind allows
        // the attack unless its branch clears ret, and only USER_ENEMY has such a branch.
        bool ret = true;
        switch (attackTarget_)
        {
            case TCGCommon.CARDTARGET.NONE:
                break;
            case TCGCommon.CARDTARGET.CHARACTER_ALL:
                break;
            case TCGCommon.CARDTARGET.CHARACTER_MY:
                break;
            case TCGCommon.CARDTARGET.CHARACTER_ENEMY:
                break;
            case TCGCommon.CARDTARGET.USER_ALL:
                break;
            case TCGCommon.CARDTARGET.USER_MY:
                break;
            case TCGCommon.CARDTARGET.USER_ENEMY:
                // For USER_ENEMY the attack is refused when the bottom panel's GetGurdian(1)
                // reports true. The index 1 is a literal, so only that one side of the bottom
                // panel is consulted, whatever userID_ holds.
                PnlBottomUI pnl = GetPnlBottomUI();
                if (pnl.GetGurdian(1))
                {
                    ret = false;
                }
                break;
            case TCGCommon.CARDTARGET.UNIT_ALL:
                break;
            case TCGCommon.CARDTARGET.UNIT_MY:
                break;
            case TCGCommon.CARDTARGET.UNIT_ENEMY:
                break;
            case TCGCommon.CARDTARGET.ALL_CHARACTER:
                break;
            case TCGCommon.CARDTARGET.ALL_CHARACTER_MY:
                break;
            case TCGCommon.CARDTARGET.ALL_CHARACTER_ENEMY:
                break;
            case TCGCommon.CARDTARGET.ALL_USER:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT:
                break;
            case TCGCommon.CARDTARGET.ALL_MY_UNIT:
                break;
            case TCGCommon.CARDTARGET.ALL_ENEMY_UNIT:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT_POWERUP_6:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT_PLAYER_KIND_MACHINE:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT_KIND_DRAGON:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_POWERUP_3:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_COSTDOWN_2:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_POWERDOWN_2:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT_POWERDOWN_2:
                break;
            case TCGCommon.CARDTARGET.ALL_CHARACTER_SOULUP__1:
                break;
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_MY:
                break;
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ENEMY:
                break;
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT:
                break;
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_MY_ONE:
                break;
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ENEMY_ONE:
                break;
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ONE:
                break;
            case TCGCommon.CARDTARGET.TURN_END:
                break;
            case TCGCommon.CARDTARGET.CHIMERIC_SELECT:
                break;
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_CHARACTER:
                break;
            case TCGCommon.CARDTARGET.UNIT_MY_MIN_HP:
                break;
            case TCGCommon.CARDTARGET.UNIT_ENEMY_MIN_POWER:
                break;
            case TCGCommon.CARDTARGET.RANDOM_UNIT_ENEMY_ONE:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_COSTDOWN_3:
                break;
            case TCGCommon.CARDTARGET.ALL_UNIT_POWERUP_4:
                break;
            case TCGCommon.CARDTARGET.ATTACKED_CHARACTER:
                break;
            case TCGCommon.CARDTARGET.UNIT_MY_TRUSH:
                break;
            case TCGCommon.CARDTARGET.UNIT_ENEMY_TRUSH:
                break;
            case TCGCommon.CARDTARGET.UNIT_TRUSH:
                break;
            case TCGCommon.CARDTARGET.LEFT_UNIT:
                break;
            case TCGCommon.CARDTARGET.RIGHT_UNIT:
                break;
            case TCGCommon.CARDTARGET.ALL_MY_UNIT_MACHINE:
                break;
            case TCGCommon.CARDTARGET.ALL_ENEMY_UNIT_RANDOM:
                break;
            case TCGCommon.CARDTARGET.ALL_MY_UNIT_WARRIOR:
                break;
        }
        // Only the USER_ENEMY check can change the result, so every other kind returns true.
        return ret;
    }

    /// <summary>
    /// HANDのトリガー条件による変化確認
    /// </summary>
    /// <param name="trigger_"></param>
    /// <param name="card_"></param>
    /// <returns></returns>
    public bool GetHandTriggerSelect(TCGCommon.CARDHANDTRIGGER trigger_,BattleBaseCard card_)
    {
        // col and data both come from card_. With a null card_, col is null and data is a default
        // CARDDATA. Every per-card branch then stops at its col == null check, and only the
        // board-wide branches (trap, PON_COUNT, soul flag, hand and field counts, fixed results)
        // can return true.
        CollBase col = card_ != null ? card_.GetComponent<CollBase>() : null;
        // The card's data is looked up by its cdid through ConnectControl.self on each call, so
        // status values such as charge count reflect the current battle state.
        BattleData.CARDDATA data = card_ != null ? ConnectControl.self.GetCardData(card_.GetCdid()) : default(BattleData.CARDDATA);
        // okFrag is only ever set to true. A trigger whose branch finds no match, or that has no
        // branch, returns false.
        bool okFrag = false;
        switch (trigger_)
        {
            case TCGCommon.CARDHANDTRIGGER.NONE:
                break;
            // OVERHEAT_ON holds for a card whose COLLTYPE is UNIT_PLAYER and whose keyword list
            // from GetKeyWordIDS(0) contains OVER. Any other collision type, including hand or
            // enemy types, gives false.
            case TCGCommon.CARDHANDTRIGGER.OVERHEAT_ON:
                if (col == null) { break; }
                //通常ならFIELD_PLAYER
                CollControl.COLLTYPE type = col.GetCollType();
                switch (type)
                {
                    case CollControl.COLLTYPE.UNIT_PLAYER:
                        // Keyword IDs arrive as longs and are cast through int to CARDKEYWORD. An
                        // empty array skips the loop and leaves false.
                        long[] keyword = data.GetKeyWordIDS(0);
                        for(int i = 0; i < keyword.Length; i++)
                        {
                            // The inner break only leaves the keyword switch, not the for loop.
                            // The loop keeps running after a match, but nothing resets okFrag, so
                            // one OVER keyword anywhere in the list is enough.
                            TCGCommon.CARDKEYWORD key = (TCGCommon.CARDKEYWORD)(int)keyword[i];
                            switch (key)
                            {
                                case TCGCommon.CARDKEYWORD.OVER:
                                    okFrag = true;
                                    break;
                            }
                        }
                        break;
                }
                break;
            // The kind triggers share one pattern. The card must be UNIT_PLAYER and its GetKindID,
            // cast to CARDKIND, must equal the kind in the trigger's name, here DRAGON. A matching
            // kind on any other collision type gives false.
            case TCGCommon.CARDHANDTRIGGER.PLAYER_FIELD_UNIT_KIND_DRAGON_UP_1:
                if (col == null) { break; }
                //通常ならFIELD_PLAYER
                type = col.GetCollType();
                switch (type)
                {
                    case CollControl.COLLTYPE.UNIT_PLAYER:
                        TCGCommon.CARDKIND kind = (TCGCommon.CARDKIND)(int)data.GetKindID();
                        switch (kind)
                        {
                            case TCGCommon.CARDKIND.DRAGON:
                                okFrag = true;
                                break;
                        }
                        break;
                }
                break;
            // Same pattern as the DRAGON trigger, matching CARDKIND.DOCTOR on a UNIT_PLAYER card.
            case TCGCommon.CARDHANDTRIGGER.PLAYER_FIELD_UNIT_KIND_DOCTOR_UP_1:
                if (col == null) { break; }
                //通常ならFIELD_PLAYER
                type = col.GetCollType();
                switch (type)
                {
                    case CollControl.COLLTYPE.UNIT_PLAYER:
                        TCGCommon.CARDKIND kind = (TCGCommon.CARDKIND)(int)data.GetKindID();
                        switch (kind)
                        {
                            case TCGCommon.CARDKIND.DOCTOR:
                                okFrag = true;
                                break;
                        }
                        break;
                }
                break;
            // Same pattern, matching CARDKIND.MACHINE on a UNIT_PLAYER card.
            case TCGCommon.CARDHANDTRIGGER.PLAYER_FIELD_UNIT_KIND_MACHINE_UP_1:
                if (col == null) { break; }
                //通常ならFIELD_PLAYER
                type = col.GetCollType();
                switch (type)
                {
                    case CollControl.COLLTYPE.UNIT_PLAYER:
                        TCGCommon.CARDKIND kind = (TCGCommon.CARDKIND)(int)data.GetKindID();
                        switch (kind)
                        {
                            case TCGCommon.CARDKIND.MACHINE:
                                okFrag = true;
                                break;
                        }
                        break;
                }
                break;
            // Same pattern, matching CARDKIND.BEAST on a UNIT_PLAYER card.
            case TCGCommon.CARDHANDTRIGGER.PLAYER_FIELD_UNIT_KIND_BEAST_UP_1:
                if (col == null) { break; }
                //通常ならFIELD_PLAYER
                type = col.GetCollType();
                switch (type)
                {
                    case CollControl.COLLTYPE.UNIT_PLAYER:
                        TCGCommon.CARDKIND kind = (TCGCommon.CARDKIND)(int)data.GetKindID();
                        switch (kind)
                        {
                            case TCGCommon.CARDKIND.BEAST:
                                okFrag = true;
                                break;
                        }
                        break;
                }
                break;
            // The card must be UNIT_PLAYER, carry the CHARGE keyword, and have a charge count
            // below 3. For example, a count of 2 gives true, while 3 or more gives false even
            // though the keyword is present.
            case TCGCommon.CARDHANDTRIGGER.PLAYER_FIELD_UNIT_KEY_CHARGE_OK_UP_1:
                if (col == null) { break; }
                //通常ならFIELD_PLAYER
                type = col.GetCollType();
                switch (type)
                {
                    case CollControl.COLLTYPE.UNIT_PLAYER:
                        long[] keyword = data.GetKeyWordIDS(0);
                        for (int i = 0; i < keyword.Length; i++)
                        {
                            TCGCommon.CARDKEYWORD key = (TCGCommon.CARDKEYWORD)(int)keyword[i];
                            switch (key)
                            {
                                case TCGCommon.CARDKEYWORD.CHARGE:
                                    if (3 > data.GetChargeCount())
                                    {
                                        okFrag = true;
                                    }
                                    break;
                            }
                        }
                        break;
                }
                break;
            case TCGCommon.CARDHANDTRIGGER.PLAYER_FIELD_TRAP_UP_1:
                // This trap trigger ignores card_ entirely. It passes the int value of
                // STATUS.PLAYER to GetTrapCard and holds when that count is at least 1.
                PnlBottomUI pnl = GetPnlBottomUI();
                ConnectControl.STATUS status = ConnectControl.STATUS.PLAYER;
                int player = (int)status;
                int count = pnl.GetTrapCard(player);
                if (count > 0)
                {
                    okFrag = true;
                }
                break;
            // The card must be HAND_ENEMY and its GetTypeID, cast to CARDTYPE, must be VIRUS.
            // Field objects never satisfy this trigger.
            case TCGCommon.CARDHANDTRIGGER.ENEMY_HAND_VIRUS_UP_1:
                if (col == null) { break; }
                //通常ならHAND_ENEMY
                type = col.GetCollType();
                switch (type)
                {
                    case CollControl.COLLTYPE.HAND_ENEMY:
                        TCGCommon.CARDTYPE cardtype = (TCGCommon.CARDTYPE)(int)data.GetTypeID();
                        switch (cardtype)
                        {
                            case TCGCommon.CARDTYPE.VIRUS:
                                okFrag = true;
                                break;
                        }
                        break;
                }
                break;
            case TCGCommon.CARDHANDTRIGGER.PLAYER_SOUL_UP_5:
                //コア5以上
                BattleData.PCDATA pc = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
                // The player's PON_COUNT is read from ConnectControl.self. The threshold is
                // inclusive: 5 gives true and 4 gives false.
                int playerPon = pc.GetInt(BattleData.PCDATA.INTGER.PON_COUNT);
                if (playerPon >= 5)
                {
                    okFrag = true;
                }
                break;
            case TCGCommon.CARDHANDTRIGGER.PLAYER_SOUL_MAX:
                //コアMAX
                pc = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
                playerPon = pc.GetInt(BattleData.PCDATA.INTGER.PON_COUNT);
                // The same counter with an inclusive threshold of 9. A count of 9 or more gives
                // true.
                if (playerPon >= 9)
                {
                    okFrag = true;
                }
                break;
            case TCGCommon.CARDHANDTRIGGER.PLAYER_SOUL_ENEMY_SOUL_UP:
                //コアが相手より多い
                BattleData.PCDATA p1 = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
                BattleData.PCDATA p2 = ConnectControl.self.GetPcData(ConnectControl.STATUS.ENEMY);
                int player1 = p1.GetInt(BattleData.PCDATA.INTGER.PON_COUNT);
                int player2 = p2.GetInt(BattleData.PCDATA.INTGER.PON_COUNT);
                // The comparison is strict. If the player's PON_COUNT is 4 and the enemy's is 4,
                // the result is false; only 5 against 4 gives true.
                if (player1 > player2)
                {
                    okFrag = true;
                }
                break;
            case TCGCommon.CARDHANDTRIGGER.PLAYER_SOUL_GET:
                //ターン中にコアゲットフラグがあるか
                bool getFrag = ConnectControl.self.GetSoulAddF();
                if (getFrag)
                {
                    okFrag = true;
                }
                break;
            case TCGCommon.CARDHANDTRIGGER.PLAYER_HAND_UP_7:
                //Handの枚数が7以上
                PnlCenterUI center = GetPnlCenterUI();
                ConnectControl.STATUS status2 = ConnectControl.STATUS.PLAYER;
                int num = (int)status2;
                // The player's hand size is read from the center panel with GetHandCard(num,
                // false) and compared inclusively. A hand of 7 gives true and 6 gives false.
                int num2 = center.GetHandCard(num, false);
                if (num2 >= 7)
                {
                    okFrag = true;
                }
                break;
            case TCGCommon.CARDHANDTRIGGER.FIELD_UNIT_KIND_CHIMERA_UP_1:
                if (col == null) { break; }
                // Unlike the other kind triggers, the CHIMERA test accepts units of either side.
                // UNIT_PLAYER, UNIT_ENEMY, UNIT_ENEMY_GURDIAN_FRIEND and UNIT_ENEMY_HIDDON all
                // qualify, provided the card's kind is CHIMERA.
                switch (col.GetCollType())
                {
                    case CollControl.COLLTYPE.UNIT_PLAYER:
                    case CollControl.COLLTYPE.UNIT_ENEMY:
                    case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                    case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                        //キメラか
                        TCGCommon.CARDKIND cardkind = (TCGCommon.CARDKIND)(int)data.GetKindID();
                        switch (cardkind)
                        {
                            case TCGCommon.CARDKIND.CHIMERA:
                                okFrag = true;
                                break;
                        }
                        break;
                }
                break;
            case TCGCommon.CARDHANDTRIGGER.PLAYER_FIELD_UNIT_1:
                pnl = GetPnlBottomUI();
                // The count comes from GetFieldCard(0) and must equal exactly 1. A field with 2
                // units gives false, as does an empty one.
                int field = pnl.GetFieldCard(0);
                if(field == 1)
                {
                    okFrag = true;
                }
                break;
            case TCGCommon.CARDHANDTRIGGER.PLAYER_FIELD_UNIT_0:
                pnl = GetPnlBottomUI();
                // The reverse check: the same GetFieldCard(0) count must be exactly 0.
                field = pnl.GetFieldCard(0);
                if (field == 0)
                {
                    okFrag = true;
                }
                break;
            case TCGCommon.CARDHANDTRIGGER.FIELD_UNIT_400133:
                // This check is unconditional here. The search for the specific card is done in
                // GetHandTrigger, which never routes this trigger through this method.
                okFrag = true;
                break;
            case TCGCommon.CARDHANDTRIGGER.FIELD_UNIT_KIND_WARRIOR_UP_1:
                if (col == null) { break; }
                //戦士かどうか
                if (col.GetCollType().Equals(CollControl.COLLTYPE.UNIT_PLAYER) && data.GetKindID() == 8)
                {
                    okFrag = true;
                }
                break;
            case TCGCommon.CARDHANDTRIGGER.FIELD_UNIT_KIND_SCIENTIST_UP_1:
                if (col == null) { break; }
                //科学者かどうか
                if (col.GetCollType().Equals(CollControl.COLLTYPE.UNIT_PLAYER) && data.GetKindID() == 5)
                {
                    okFrag = true;
                }
                break;
            case TCGCommon.CARDHANDTRIGGER.FIELD_POWER_UP_4_PLAYER_SOUL_UP_5:
                // No test is made here, so this method returns false for this trigger.
                // GetHandTrigger evaluates it itself by combining a PON_COUNT check with a power
                // scan.
                break;
            case TCGCommon.CARDHANDTRIGGER.FIELD_UNIT_DAMAGE:
                // Unconditional true here. The scan for a damaged unit lives in GetHandTrigger.
                okFrag = true;
                break;
        }
        // Because some branches ignore card_, the result only concerns card_ for triggers whose
        // branch reads col or data.
        return okFrag;
    }

    /// <summary>
    /// HANDのトリガー条件を満たしているか
    /// </summary>
    /// <param name="trigger_"></param>
    /// <param name="card_"></param>
    /// <returns></returns>
    public bool GetHandTrigger(TCGCommon.CARDHANDTRIGGER trigger_, BattleBaseCard card_)
    {
        // For each trigger, GetHandTrigger gathers the relevant cards from the panels and feeds
        // them to GetHandTriggerSelect. It returns true as soon as any card satisfies the
        // condition. Triggers that have no case here return false.
        bool okFrag = false;
        switch (trigger_)
        {
            case TCGCommon.CARDHANDTRIGGER.NONE:
                break;
            case TCGCommon.CARDHANDTRIGGER.OVERHEAT_ON:
                // OVERHEAT_ON needs a non-null card_ carrying a BattleHandCard component. The card
                // is tested with GetHandTriggerSelect only after GetIsDrop(CHECK_SELECT.OH)
                // reports true; otherwise the result stays false.
                BattleHandCard hand = card_.GetComponent<BattleHandCard>();
                if (hand.GetIsDrop(PnlCenterUI.CHECK_SELECT.OH))
                {
                    okFrag = GetHandTriggerSelect(trigger_, card_);
                }
                break;
            case TCGCommon.CARDHANDTRIGGER.PLAYER_FIELD_UNIT_KIND_DRAGON_UP_1:
            case TCGCommon.CARDHANDTRIGGER.PLAYER_FIELD_UNIT_KIND_DOCTOR_UP_1:
            case TCGCommon.CARDHANDTRIGGER.PLAYER_FIELD_UNIT_KIND_MACHINE_UP_1:
            case TCGCommon.CARDHANDTRIGGER.PLAYER_FIELD_UNIT_KIND_BEAST_UP_1:
            case TCGCommon.CARDHANDTRIGGER.PLAYER_FIELD_UNIT_KEY_CHARGE_OK_UP_1:
            case TCGCommon.CARDHANDTRIGGER.FIELD_UNIT_KIND_CHIMERA_UP_1:
            case TCGCommon.CARDHANDTRIGGER.FIELD_UNIT_KIND_WARRIOR_UP_1:
            case TCGCommon.CARDHANDTRIGGER.FIELD_UNIT_KIND_SCIENTIST_UP_1:
                // The per-card field triggers scan the enemy field first and then the player's,
                // stopping at the first match. The loop bound calls GetFieldCard on every pass.
                // Null slots are skipped without changing okFrag. For example, if the enemy's
                // second unit matches, the loop stops at j = 1 and the player's field is never
                // scanned.
                PnlBottomUI pnl = GetPnlBottomUI();
                //相手
                ConnectControl.STATUS status = ConnectControl.STATUS.ENEMY;
                int player = (int)status;
                for (int j = 0; j < pnl.GetFieldCard(player); j++)
                {
                    BattleFieldCard enemyCard = pnl.GetBattleFieldCard(status, j);
                    if (enemyCard != null)
                    {
                        BattleBaseCard baseCard = enemyCard.GetComponent<BattleBaseCard>();
                        // Each call overwrites okFrag, but the loop breaks right after the first
                        // true, so only a true result survives the loop. An enemy card matches
                        // only if its COLLTYPE is one that the per-card rule accepts.
                        okFrag = GetHandTriggerSelect(trigger_, baseCard);
                    }
                    if (okFrag)
                    {
                        break;
                    }
                }
                //自分
                if (!okFrag)
                {
                    // The player's field is scanned only when no enemy card matched. It uses the
                    // same skip-null and stop-on-true steps as the enemy scan.
                    status = ConnectControl.STATUS.PLAYER;
                    player = (int)status;
                    for (int j = 0; j < pnl.GetFieldCard(player); j++)
                    {
                        BattleFieldCard playerCard = pnl.GetBattleFieldCard(status, j);
                        if (playerCard != null)
                        {
                            BattleBaseCard baseCard = playerCard.GetComponent<BattleBaseCard>();
                            okFrag = GetHandTriggerSelect(trigger_, baseCard);
                        }
                        if (okFrag)
                        {
                            break;
                        }
                    }
                }
                break;
            case TCGCommon.CARDHANDTRIGGER.ENEMY_HAND_VIRUS_UP_1:
                //相手の手札
                PnlCenterUI center = GetPnlCenterUI();
                // The enemy's hand is read through the center panel, with GetHandCard(player,
                // false) as the bound and GetBattleHandCard for each slot. Each card is tested
                // with the HAND_ENEMY virus rule, stopping at the first match.
                status = ConnectControl.STATUS.ENEMY;
                player = (int)status;
                for (int j = 0; j < center.GetHandCard(player, false); j++)
                {
                    BattleHandCard handCard = center.GetBattleHandCard(status, j);
                    if (handCard != null)
                    {
                        BattleBaseCard baseCard = handCard.GetComponent<BattleBaseCard>();
                        okFrag = GetHandTriggerSelect(trigger_, baseCard);
                    }
                    if (okFrag)
                    {
                        break;
                    }
                }
                break;
            case TCGCommon.CARDHANDTRIGGER.PLAYER_FIELD_TRAP_UP_1:
            case TCGCommon.CARDHANDTRIGGER.PLAYER_SOUL_UP_5:
            case TCGCommon.CARDHANDTRIGGER.PLAYER_SOUL_MAX:
            case TCGCommon.CARDHANDTRIGGER.PLAYER_SOUL_ENEMY_SOUL_UP:
            case TCGCommon.CARDHANDTRIGGER.PLAYER_SOUL_GET:
            case TCGCommon.CARDHANDTRIGGER.PLAYER_HAND_UP_7:
            case TCGCommon.CARDHANDTRIGGER.PLAYER_FIELD_UNIT_1:
            case TCGCommon.CARDHANDTRIGGER.PLAYER_FIELD_UNIT_0:
                // These triggers depend only on board-wide counts and flags. The card is passed as
                // null so that GetHandTriggerSelect takes its board-wide branches.
                okFrag = GetHandTriggerSelect(trigger_, null);
                break;
            case TCGCommon.CARDHANDTRIGGER.FIELD_UNIT_400133:
                //特定カードが自分のフィールドにいるか
                pnl = GetPnlBottomUI();
                BattleFieldCard unit = null;
                // Only the player's field is searched. The trigger holds when any unit's cdmid
                // equals either of the two listed IDs, and the first match ends the loop.
                status = ConnectControl.STATUS.PLAYER;
                for (int j = 0; j < pnl.GetFieldCard((int)status); j++)
                {
                    unit = pnl.GetBattleFieldCard(status, j);
                    if (unit != null)
                    {
                        if (unit.GetCdmid() == 400133 || unit.GetCdmid() == 400134)
                        {
                            okFrag = true;
                            break;
                        }
                    }
                }
                break;
            case TCGCommon.CARDHANDTRIGGER.FIELD_POWER_UP_4_PLAYER_SOUL_UP_5:
                // The PON_COUNT part (an inclusive threshold of 5) is evaluated first, reusing
                // GetHandTriggerSelect with a null card. The power scan then runs regardless of
                // its outcome, and the trigger holds only if both checks pass.
                bool soulCheck = GetHandTriggerSelect(TCGCommon.CARDHANDTRIGGER.PLAYER_SOUL_UP_5, null);
                bool powerCheck = false;
                //どっちかのパワーが4以上のユニットがいるか
                pnl = GetPnlBottomUI();
                BattleFieldCard card;
                BattleData.CARDDATA cdata;
                //自分
                for(int j = 0; j < pnl.GetFieldCard(0); j++)
                {
                    // The player-side loop uses the literal 0 for its bound while fetching cards
                    // with STATUS.PLAYER. Current power comes from GetNow on that card's data from
                    // ConnectControl.self.
                    card = pnl.GetBattleFieldCard(ConnectControl.STATUS.PLAYER, j);
                    if (card != null)
                    {
                        cdata = ConnectControl.self.GetCardData(card.GetCdid());
                        int power = cdata.GetNow(BattleData.STATUS_UPDATE.POWER);
                        // The power threshold is inclusive: a unit with power 4 satisfies it and
                        // one with power 3 does not. The first such unit ends the scan.
                        if (power >= 4)
                        {
                            powerCheck = true;
                            break;
                        }
                    }
                }
                //相手
                if (!powerCheck)
                {
                    // The enemy field, bounded by GetFieldCard(1), is scanned only when no player
                    // unit reached power 4.
                    for (int j = 0; j < pnl.GetFieldCard(1); j++)
                    {
                        card = pnl.GetBattleFieldCard(ConnectControl.STATUS.ENEMY, j);
                        if (card != null)
                        {
                            cdata = ConnectControl.self.GetCardData(card.GetCdid());
                            int power = cdata.GetNow(BattleData.STATUS_UPDATE.POWER);
                            if (power >= 4)
                            {
                                powerCheck = true;
                                break;
                            }
                        }
                    }
                }
                //両方okならok
                okFrag = soulCheck && powerCheck;
                break;
            case TCGCommon.CARDHANDTRIGGER.FIELD_UNIT_DAMAGE:
                //どちらかのフィールドに負傷ユニットがいるかどうか
                pnl = GetPnlBottomUI();
                //自分
                for (int j = 0; j < pnl.GetFieldCard(0); j++)
                {
                    // A unit counts as damaged when its current HP, from GetNow, is below its base
                    // HP, from GetBase. For example, 2 of 3 counts as damaged, while 3 of 3 or 4
                    // of 3 does not.
                    card = pnl.GetBattleFieldCard(ConnectControl.STATUS.PLAYER, j);
                    if (card != null)
                    {
                        cdata = ConnectControl.self.GetCardData(card.GetCdid());
                        int now = cdata.GetNow(BattleData.STATUS_UPDATE.HP);
                        int bas = cdata.GetBase(BattleData.STATUS_UPDATE.HP);
                        if (now < bas)
                        {
                            okFrag = true;
                            break;
                        }
                    }
                }
                //相手
                if (!okFrag)
                {
                    // The enemy field is checked only if no damaged player unit was found, with
                    // the same strict now < base comparison.
                    for (int j = 0; j < pnl.GetFieldCard(1); j++)
                    {
                        card = pnl.GetBattleFieldCard(ConnectControl.STATUS.ENEMY, j);
                        if (card != null)
                        {
                            cdata = ConnectControl.self.GetCardData(card.GetCdid());
                            int now = cdata.GetNow(BattleData.STATUS_UPDATE.HP);
                            int bas = cdata.GetBase(BattleData.STATUS_UPDATE.HP);
                            if (now < bas)
                            {
                                okFrag = true;
                                break;
                            }
                        }
                    }
                }
                break;
        }
        // At most one branch runs per call, and each one stops scanning on its first hit, so the
        // result reflects whether at least one qualifying card or condition exists.
        return okFrag;
    }

    /// <summary>
    /// 特定カードがフィールドにいるか
    /// </summary>
    /// <param name="card_"></param>
    /// <returns></returns>
    public bool CheckFieldUnit(BattleBaseCard card_)
    {
        // The result is true when the player's field holds a unit whose cdmid equals either of two
        // fixed IDs. The result depends only on the player's field.
        bool okFrag = false;
        PnlBottomUI pnl = GetPnlBottomUI();
        ConnectControl.STATUS status = ConnectControl.STATUS.PLAYER;
        // The bound is re-read from GetFieldCard((int)status) on every pass, and empty slots
        // returned as null are skipped.
        for (int j = 0; j < pnl.GetFieldCard((int)status); j++)
        {
            BattleFieldCard card = pnl.GetBattleFieldCard(status, j);
            if (card != null)
            {
                // A match on either ID ends the loop at once, so later slots are not examined.
                if (card.GetCdmid() == 300157 || card.GetCdmid() == 300158)
                {
                    okFrag = true;
                    break;
                }
            }
        }
        // An empty player field returns false.
        return okFrag;
    }

    /// <summary>
    /// 画面フレームを更新する
    /// </summary>
    /// <param name="ui_"></param>
    public void UpdateFrame(UI ui_ = UI.MAX, ConnectControl.STATUS status_ = ConnectControl.STATUS.MAX)
    {
        // With ui_ left at its default of MAX, the center panel and both bottom-panel sides are
        // refreshed. TOP does nothing, and any other UI value has no case, so it does nothing
        // either.
        switch (ui_)
        {
            case UI.TOP:
                break;
            case UI.CENTER:
                PnlCenterUI pnlCenter = GetPnlCenterUI();
                pnlCenter.UpdateFrame();
                break;
            case UI.BOTTOM:
                PnlBottomUI pnlBottom = GetPnlBottomUI();
                // Inside the BOTTOM case, status_ left at MAX refreshes both bottom indices, 0 and
                // 1. Any other status refreshes only the index given by its int value.
                if (status_ == ConnectControl.STATUS.MAX)
                {
                    pnlBottom.UpdateFrame(0);
                    pnlBottom.UpdateFrame(1);
                }
                else
                {
                    // Casting status_ to int assumes the STATUS value lines up with the bottom
                    // panel's side index, matching the 0 and 1 used when both sides are refreshed.
                    pnlBottom.UpdateFrame((int)status_);
                }
                break;
            case UI.MAX:
                // MAX is the full refresh: the center frame first, then bottom sides 0 and 1, in
                // that order.
                PnlCenterUI pnlc = GetPnlCenterUI();
                pnlc.UpdateFrame();
                PnlBottomUI pnlb = GetPnlBottomUI();
                pnlb.UpdateFrame(0);
                pnlb.UpdateFrame(1);
                break;
        }
    }
}
