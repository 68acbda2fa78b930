/*
 * Maps card target types to yes-or-no answers for target selection in the battle UI.
 * GetSkillSelectOn walks the skill check entries from GetSkillCheckData and returns true at the
 * first entry whose target type passes. GetAbilitySelectOn gives a fixed answer per target type
 * for one card, reading the card's ability_target through ConnectControl.self when no target is
 * passed; for the chimera-only target it scans both sides of the bottom field panel instead.
 * GetAbilitySelect tests one collision area against a target type, using the area's collision type
 * and, for filtered targets, the power, cost or kind of the card cdid_. The useAbilityCardID field
 * of UIControl is shared with the rest of the class: it supplies the default target in
 * GetAbilitySelect and is the card excluded from several targets there.
 */
using UnityEngine;
using UnityEngine.UI;

using BattleData;

//--------------------------------------------
//  UIControl
//--------------------------------------------
public partial class UIControl : MonoBehaviour
{
    //--------------------------------------------
    //  スキル対象タイプ取得
    public bool GetSkillSelectOn(TCGCommon.CARDTYPE typeID , TCGCommon.CARDTARGET skilltarget_ = TCGCommon.CARDTARGET.NONE )
    {
        // Starts false and stays false when the entry range is empty, that is when the start
        // number is not below the max number, so a skill with no check entries returns false.
        bool ret = false;

        // Both bounds come from the CHOICE.NONE slot: the start is used as inclusive and the max
        // as exclusive by the loop below, and each loop index is later cast back to a CHOICE
        // value.
        int sNum = GetSkillCheckData().GetSkillCheckStartNum(BattleData.SKILLCHECKDATA.CHOICE.NONE );
        int mNum = GetSkillCheckData().GetSkillCheckMaxNum(BattleData.SKILLCHECKDATA.CHOICE.NONE );
        for (int i = sNum; i < mNum; i++)
        {
            // A zero skilltarget_ means no override, so each entry's own target is read by casting
            // i to CHOICE. A nonzero override is used on every pass, so every pass tests the same
            // target and the entry data itself is never read.
            TCGCommon.CARDTARGET st = skilltarget_ == 0 ? GetSkillCheckData().GetSkillTarget((BattleData.SKILLCHECKDATA.CHOICE)i) : skilltarget_;
            // Targets not listed in this switch leave ret unchanged; because the loop only reaches
            // another pass after a false result, an unlisted target also counts as false.
            switch (st)
            {
                // NONE is false here, whereas GetAbilitySelectOn returns true for it.
                case TCGCommon.CARDTARGET.NONE:            
                    ret = false;
                    break;
                // Character targets and USER_ALL return true whatever typeID is, which ends the
                // scan at once.
                case TCGCommon.CARDTARGET.CHARACTER_ALL:
                case TCGCommon.CARDTARGET.CHARACTER_MY:
                case TCGCommon.CARDTARGET.CHARACTER_ENEMY:
                    ret = true;
                    break;
                case TCGCommon.CARDTARGET.USER_ALL:
                    ret = true;
                    break;
                // Single-user targets are false here, although GetAbilitySelect accepts the
                // matching user area for them.
                case TCGCommon.CARDTARGET.USER_MY:
                case TCGCommon.CARDTARGET.USER_ENEMY:
                    ret = false;
                    break;
                // Unit targets are true for any typeID other than UNIT. For a UNIT card they also
                // need GetSkillTarget(st): typeID UNIT with GetSkillTarget false gives false, and
                // the loop goes on to the next entry.
                case TCGCommon.CARDTARGET.UNIT_ALL:
                case TCGCommon.CARDTARGET.UNIT_MY:
                case TCGCommon.CARDTARGET.UNIT_ENEMY:
                    ret = true;
                    if (typeID == TCGCommon.CARDTYPE.UNIT)
                    {
                        if (!GetSkillTarget(st))
                        {
                            ret = false;
                        }
                    }
                    break;
                // These whole-group targets are false here, while GetAbilitySelect accepts the
                // same seven targets for any area.
                case TCGCommon.CARDTARGET.ALL_CHARACTER:
                case TCGCommon.CARDTARGET.ALL_CHARACTER_MY:
                case TCGCommon.CARDTARGET.ALL_CHARACTER_ENEMY:
                case TCGCommon.CARDTARGET.ALL_USER:
                case TCGCommon.CARDTARGET.ALL_UNIT:
                case TCGCommon.CARDTARGET.ALL_MY_UNIT:
                case TCGCommon.CARDTARGET.ALL_ENEMY_UNIT:
                    ret = false;
                    break;
                // Filtered group targets defer entirely to GetSkillTarget(st); the power, cost or
                // kind test on each card is done per area in GetAbilitySelect.
                case TCGCommon.CARDTARGET.ALL_UNIT_POWERUP_6:
                case TCGCommon.CARDTARGET.ALL_UNIT_PLAYER_KIND_MACHINE:
                case TCGCommon.CARDTARGET.ALL_UNIT_KIND_DRAGON:
                case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_POWERUP_3:
                case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_COSTDOWN_2:
                case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_POWERDOWN_2:
                case TCGCommon.CARDTARGET.ALL_UNIT_POWERDOWN_2:
                    ret = GetSkillTarget(st) ? true : false;
                    break;
                case TCGCommon.CARDTARGET.ALL_CHARACTER_SOULUP__1:
                    ret = false;
                    break;
                // Multi-unit skill targets are false, while the _ONE variants just below are true
                // with no further test.
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_MY:
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ENEMY:
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT:
                    ret = false;
                    break;
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_MY_ONE:
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ENEMY_ONE: 
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ONE:
                    ret = true;
                    break;
                // TURN_END is false here and also matches no area in GetAbilitySelect.
                case TCGCommon.CARDTARGET.TURN_END:
                    ret = false;
                    break;
                // The chimera target defers to GetSkillTarget, whereas GetAbilitySelectOn decides
                // it by scanning the field.
                case TCGCommon.CARDTARGET.CHIMERIC_SELECT:
                    ret = GetSkillTarget(st) ? true : false;
                    break;
                case TCGCommon.CARDTARGET.SKILL_USE_ALL_CHARACTER:
                case TCGCommon.CARDTARGET.UNIT_MY_MIN_HP:
                case TCGCommon.CARDTARGET.UNIT_ENEMY_MIN_POWER:
                case TCGCommon.CARDTARGET.RANDOM_UNIT_ENEMY_ONE:
                    ret = false;
                    break;
                // These two filtered targets follow the same rule as the filtered group above and
                // defer to GetSkillTarget.
                case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_COSTDOWN_3:
                case TCGCommon.CARDTARGET.ALL_UNIT_POWERUP_4:
                    ret = GetSkillTarget(st) ? true : false;
                    break;
                // Attacked, trash, left, right, machine and random targets are all false here.
                case TCGCommon.CARDTARGET.ATTACKED_CHARACTER:
                case TCGCommon.CARDTARGET.UNIT_MY_TRUSH:
                case TCGCommon.CARDTARGET.UNIT_ENEMY_TRUSH:
                case TCGCommon.CARDTARGET.UNIT_TRUSH:
                case TCGCommon.CARDTARGET.LEFT_UNIT:
                case TCGCommon.CARDTARGET.RIGHT_UNIT:
                case TCGCommon.CARDTARGET.ALL_MY_UNIT_MACHINE:
                case TCGCommon.CARDTARGET.ALL_ENEMY_UNIT_RANDOM:
                    ret = false;
                    break;
                // Same effect as the GetSkillTarget ternaries above, written without the ternary.
                case TCGCommon.CARDTARGET.ALL_MY_UNIT_WARRIOR:
                    ret = GetSkillTarget(st);
                    break;
            }

            // The first true entry ends the scan, so one qualifying entry makes the whole result
            // true. For example, with no override and entries USER_MY then UNIT_ENEMY for a typeID
            // other than UNIT, the first pass gives false and the second gives true, which is
            // returned.
            if (ret) 
            {
                break;
            }
        }

        // True here can only come through the break above; a loop that runs to its end, or never
        // runs, returns false.
        return ret;
    }

    //--------------------------------------------
    //  アビリティ対象タイプ取得
    public bool GetAbilitySelectOn(long cdid_ ,  TCGCommon.CARDTYPE typeID , TCGCommon.CARDTARGET target_ = TCGCommon.CARDTARGET.NONE)
    {
        // Targets that match no case keep this false.
        bool ret = false;

        // A zero target_ falls back to the ability_target stored on the card cdid_. cardData is
        // read with no null check, so a card record for cdid_ has to exist whenever no target is
        // passed.
        if ( target_ == 0 )
        {
            CARDDATA cardData = ConnectControl.self.GetCardData(cdid_);
            target_ = (TCGCommon.CARDTARGET)cardData.ability_target;
        }

        // Every case is a fixed answer except CHIMERIC_SELECT, which depends on the cards
        // currently on the field.
        switch (target_)
        {
            // NONE is true here, unlike in GetSkillSelectOn.
            case TCGCommon.CARDTARGET.NONE:                
                ret = true;
                break;
            case TCGCommon.CARDTARGET.CHARACTER_ALL:         
            case TCGCommon.CARDTARGET.CHARACTER_MY:         
            case TCGCommon.CARDTARGET.CHARACTER_ENEMY:
                ret = true;
                break;
            case TCGCommon.CARDTARGET.USER_ALL:         
                ret = true;
                break;
            // Single-user targets are false, although GetAbilitySelect accepts the matching user
            // area for them.
            case TCGCommon.CARDTARGET.USER_MY:         
            case TCGCommon.CARDTARGET.USER_ENEMY:
                ret = false;
                break;
            // Unit targets are true with no extra test, unlike GetSkillSelectOn, which also checks
            // GetSkillTarget for UNIT cards.
            case TCGCommon.CARDTARGET.UNIT_ALL:
            case TCGCommon.CARDTARGET.UNIT_MY:
            case TCGCommon.CARDTARGET.UNIT_ENEMY:
                ret = true;
                break;
            // Whole-group targets are false here, but GetAbilitySelect accepts any area for them.
            case TCGCommon.CARDTARGET.ALL_CHARACTER:
            case TCGCommon.CARDTARGET.ALL_CHARACTER_MY:
            case TCGCommon.CARDTARGET.ALL_CHARACTER_ENEMY:
            case TCGCommon.CARDTARGET.ALL_USER:
            case TCGCommon.CARDTARGET.ALL_UNIT:
            case TCGCommon.CARDTARGET.ALL_MY_UNIT:
            case TCGCommon.CARDTARGET.ALL_ENEMY_UNIT:
                ret = false;
                break;
            // Filtered group targets are true unconditionally here; the filter on power, cost or
            // kind is applied to each area by GetAbilitySelect.
            case TCGCommon.CARDTARGET.ALL_UNIT_POWERUP_6:
            case TCGCommon.CARDTARGET.ALL_UNIT_PLAYER_KIND_MACHINE:
            case TCGCommon.CARDTARGET.ALL_UNIT_KIND_DRAGON:
            case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_POWERUP_3:
            case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_COSTDOWN_2:
            case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_POWERDOWN_2:
            case TCGCommon.CARDTARGET.ALL_UNIT_POWERDOWN_2:
                ret= true;
                break;
            case TCGCommon.CARDTARGET.ALL_CHARACTER_SOULUP__1:
                ret = false;
                break;
            // Multi-unit skill targets are false, and their _ONE variants below are true, matching
            // GetSkillSelectOn.
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_MY:
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ENEMY:
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT:
                ret = false;
                break;
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_MY_ONE:
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ENEMY_ONE:
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ONE:
                ret = true;
                break;
            case TCGCommon.CARDTARGET.TURN_END:
                ret = false;
                break;
            //--------------------------
            // カメレオン専用
            case TCGCommon.CARDTARGET.CHIMERIC_SELECT:
            {
                // The chimera-only target is true only when some field card other than cdid_
                // itself has kind CHIMERA, on either side.
                PnlBottomUI bottomUi = GetPnlBottomUI();
                // cnt counts sides, not cards: each loop breaks at its first match, so cnt ends at
                // 0, 1 or 2, and only zero versus nonzero matters.
                int cnt = 0;
            
                BattleFieldCard card = null;
                // GetFieldCard for the player side gives the slot bound; a slot can hold no card,
                // hence the null test before each card is used.
                for (int i = 0; i < bottomUi.GetFieldCard((int)ConnectControl.STATUS.PLAYER); i++)
                {
                    card = bottomUi.GetBattleFieldCard(ConnectControl.STATUS.PLAYER, i);
                    if (card != null)
                    {
                        // Comparing against cdid_ keeps a chimera from counting itself: if cdid_
                        // is the only chimera on the field, both loops find nothing and the result
                        // is false.
                        if (( cdid_ != card.GetCdid()) && card.GetKind(TCGCommon.CARDKIND.CHIMERA))
                        {
                            cnt++;
                            break;
                        }
                    }
                }
                // The enemy side is scanned the same way whether or not the player side already
                // matched.
                for (int i = 0; i < bottomUi.GetFieldCard((int)ConnectControl.STATUS.ENEMY); i++)
                {
                    card =  bottomUi.GetBattleFieldCard(ConnectControl.STATUS.ENEMY, i);
                    if (card != null)
                    {
                        if (( cdid_ != card.GetCdid()) && card.GetKind(TCGCommon.CARDKIND.CHIMERA))
                        {
                            cnt++;
                            break;
                        }
                    }
                }
                // For example, one other chimera on the enemy side and none on the player side
                // gives cnt 1 and true.
                ret = cnt != 0 ? true : false;
            }
                break;
            // These targets are false, as they are in GetSkillSelectOn and as they are for every
            // area in GetAbilitySelect.
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_CHARACTER:
            case TCGCommon.CARDTARGET.UNIT_MY_MIN_HP:
            case TCGCommon.CARDTARGET.UNIT_ENEMY_MIN_POWER:
            case TCGCommon.CARDTARGET.RANDOM_UNIT_ENEMY_ONE:
                ret = false;
                break;
            // These two filtered targets are likewise true here and are tested per area in
            // GetAbilitySelect.
            case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_COSTDOWN_3:
            case TCGCommon.CARDTARGET.ALL_UNIT_POWERUP_4:
                ret = true;
                break;
            // Attacked, trash, left, right, machine and random targets are false.
            case TCGCommon.CARDTARGET.ATTACKED_CHARACTER:
            case TCGCommon.CARDTARGET.UNIT_MY_TRUSH:
            case TCGCommon.CARDTARGET.UNIT_ENEMY_TRUSH:
            case TCGCommon.CARDTARGET.UNIT_TRUSH:
            case TCGCommon.CARDTARGET.LEFT_UNIT:
            case TCGCommon.CARDTARGET.RIGHT_UNIT:
            case TCGCommon.CARDTARGET.ALL_MY_UNIT_MACHINE:
            case TCGCommon.CARDTARGET.ALL_ENEMY_UNIT_RANDOM:
                ret = false;
                break;
            // ALL_MY_UNIT_WARRIOR is true, while ALL_MY_UNIT_MACHINE in the group just above is
            // false.
            case TCGCommon.CARDTARGET.ALL_MY_UNIT_WARRIOR:
                ret = true;
                break;
        }
        return ret;
    }

    //--------------------------------------------
    //  エリア内かチェック
    public bool GetAbilitySelect( CollBase collBase_ , long cdid_ = 0 , TCGCommon.CARDTARGET target_ = TCGCommon.CARDTARGET.NONE )
    {
        // ret starts false, so in the cases below any area type that no inner case lists is
        // rejected.
        bool ret = false;

        // With no target passed, the fallback reads the ability_target of useAbilityCardID, not of
        // cdid_; in the cases below cdid_ is the card in the area being tested.
        if ( target_ == 0 )
        {
            CARDDATA cardData = ConnectControl.self.GetCardData(useAbilityCardID);
            target_ = (TCGCommon.CARDTARGET)cardData.ability_target;
        }

        // The cases from CHARACTER_ALL through UNIT_ENEMY call GetCollType with no null test, so
        // collBase_ must be non-null for them; the filtered cases further down test for null and
        // return false on it.
        switch (target_)
        {
            // NONE accepts any area, and never reads collBase_.
            case TCGCommon.CARDTARGET.NONE:         ret = true;     break;
            // CHARACTER_ALL accepts every unit and user area type, including the enemy
            // guardian-friend and hidden variants.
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
            // Only the player's own unit and user areas qualify.
            case TCGCommon.CARDTARGET.CHARACTER_MY:         
                switch (collBase_.GetCollType())
                {
                    case CollControl.COLLTYPE.UNIT_PLAYER:
                    case CollControl.COLLTYPE.USER_PLAYER:
                        ret = true;
                        break;
                }
                break;
            // The enemy guardian-friend and hidden variants count as enemy areas, for both units
            // and users.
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
            // User areas on either side qualify, including the enemy guardian-friend user; unit
            // areas do not.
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
            // Only the player's user area qualifies.
            case TCGCommon.CARDTARGET.USER_MY:         
                switch (collBase_.GetCollType())
                {
                    case CollControl.COLLTYPE.USER_PLAYER:
                        ret = true;
                        break;
                }
                break;
            // The enemy user area and its guardian-friend variant qualify.
            case TCGCommon.CARDTARGET.USER_ENEMY:
                switch (collBase_.GetCollType())
                {
                    case CollControl.COLLTYPE.USER_ENEMY:
                    case CollControl.COLLTYPE.USER_ENEMY_GURDIAN_FRIEND:
                        ret = true;
                        break;
                }
                break;
            // Unit targets ignore user areas; UNIT_ALL takes the player unit and every enemy unit
            // variant.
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
            // Enemy unit areas of all three variants qualify; the player's units do not.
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
            // Whole-group targets accept any area, even a null collBase_, because neither the area
            // nor cdid_ is read.
            case TCGCommon.CARDTARGET.ALL_CHARACTER:
            case TCGCommon.CARDTARGET.ALL_CHARACTER_MY:
            case TCGCommon.CARDTARGET.ALL_CHARACTER_ENEMY:
            case TCGCommon.CARDTARGET.ALL_USER:
            case TCGCommon.CARDTARGET.ALL_UNIT:
            case TCGCommon.CARDTARGET.ALL_MY_UNIT:
            case TCGCommon.CARDTARGET.ALL_ENEMY_UNIT:
                ret = true;
                break;
            // Any unit area whose card cdid_ has a GetNow POWER of at least 6 qualifies: power 6
            // gives true, 5 gives false.
            case TCGCommon.CARDTARGET.ALL_UNIT_POWERUP_6:
                if (collBase_ != null)
                {
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_PLAYER:
                        case CollControl.COLLTYPE.UNIT_ENEMY:
                        case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                        {
                            // Power is read with GetNow here, while the cost filters below read
                            // GetMaster.
                            CARDDATA cardData = ConnectControl.self.GetCardData(cdid_);
                            int power = cardData.GetNow(STATUS_UPDATE.POWER);
                            if (power >= 6)
                            {
                                ret = true;
                            }
                        }
                        break;
                    }
                }
                break;
            // Only the player's unit areas qualify, and only for a card whose kind ID is MACHINE;
            // an enemy machine is rejected.
            case TCGCommon.CARDTARGET.ALL_UNIT_PLAYER_KIND_MACHINE:
                if (collBase_ != null)
                {
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_PLAYER:
                        {
                            CARDDATA cardData = ConnectControl.self.GetCardData(cdid_);
                            TCGCommon.CARDKIND kindId = (TCGCommon.CARDKIND)cardData.GetKindID();
                            if (kindId == TCGCommon.CARDKIND.MACHINE)
                            {
                                ret = true;
                            }
                        }
                        break;
                    }
                }
                break;
            // The dragon filter applies to unit areas on both sides, including the enemy
            // guardian-friend and hidden variants.
            case TCGCommon.CARDTARGET.ALL_UNIT_KIND_DRAGON:
                if (collBase_ != null)
                {
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_PLAYER:
                        case CollControl.COLLTYPE.UNIT_ENEMY:
                        case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                        {
                            CARDDATA cardData = ConnectControl.self.GetCardData(cdid_);
                            TCGCommon.CARDKIND kindId = (TCGCommon.CARDKIND)cardData.GetKindID();
                            if (kindId == TCGCommon.CARDKIND.DRAGON)
                            {
                                ret = true;
                            }
                        }
                        break;
                    }
                }
                break;
            // Enemy unit areas only, with GetNow power of at least 3: power 3 gives true, 2 gives
            // false.
            case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_POWERUP_3:
                if (collBase_ != null)
                {
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                        case CollControl.COLLTYPE.UNIT_ENEMY:
                        {
                            CARDDATA cardData = ConnectControl.self.GetCardData(cdid_);
                            int power = cardData.GetNow(STATUS_UPDATE.POWER);
                            if (power >= 3)
                            {
                                ret = true;
                            }
                        }
                        break;
                    }
                }
                break;
            // Enemy unit areas only, with a GetMaster cost of 2 or less: cost 2 gives true, cost 3
            // gives false.
            case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_COSTDOWN_2:
                if (collBase_ != null)
                {
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                        case CollControl.COLLTYPE.UNIT_ENEMY:
                        {
                            CARDDATA cardData = ConnectControl.self.GetCardData(cdid_);
                            int cost = cardData.GetMaster(STATUS_UPDATE.COST);
                            if (cost <= 2)
                            {
                                ret = true;
                            }
                        }
                        break;
                    }
                }
                break;
            // Enemy unit areas with GetNow power of 2 or less: power 2 gives true, 3 gives false.
            case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_POWERDOWN_2:
                if (collBase_ != null)
                {
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                        case CollControl.COLLTYPE.UNIT_ENEMY:
                        {
                            CARDDATA cardData = ConnectControl.self.GetCardData(cdid_);
                            int power = cardData.GetNow(STATUS_UPDATE.POWER);
                            if (power <= 2)
                            {
                                ret = true;
                            }
                        }
                        break;
                    }
                }
                break;
            // Same power limit as the case above, but the player's unit areas qualify as well.
            case TCGCommon.CARDTARGET.ALL_UNIT_POWERDOWN_2:
                if (collBase_ != null)
                {
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_PLAYER:
                        case CollControl.COLLTYPE.UNIT_ENEMY:
                        case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                        {
                            CARDDATA cardData = ConnectControl.self.GetCardData(cdid_);
                            int power = cardData.GetNow(STATUS_UPDATE.POWER);
                            if (power <= 2)
                            {
                                ret = true;
                            }
                        }
                        break;
                    }
                }
                break;
            // SKILL_USE targets accept a unit area of the given side unless its card is
            // useAbilityCardID itself: cdid_ equal to useAbilityCardID gives false.
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_MY:                    
                if (collBase_ != null)
                {
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_PLAYER:
                            if (useAbilityCardID != cdid_)
                            {
                                ret = true;
                            }
                                break;
                    }
                }
                break;
            // Enemy unit areas of all three variants, excluding the card useAbilityCardID.
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ENEMY:
                if (collBase_ != null)
                {
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                        case CollControl.COLLTYPE.UNIT_ENEMY:
                            if (useAbilityCardID != cdid_)
                            {
                                ret = true;
                            }
                            break;
                    }
                }
                break;
            // Unit areas on both sides, excluding the card useAbilityCardID.
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT: 
                if (collBase_ != null)
                {
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_PLAYER:
                        case CollControl.COLLTYPE.UNIT_ENEMY:
                        case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                            if (useAbilityCardID != cdid_)
                            {
                                ret = true;
                            }
                            break;
                    }
                }
                break;
            // The _ONE variants apply the same side test and the same exclusion of
            // useAbilityCardID as the three cases above.
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_MY_ONE:                    
                if (collBase_ != null)
                {
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_PLAYER:
                            if (useAbilityCardID != cdid_)
                            {
                                ret = true;
                            }
                            break;
                    }
                }
                break;
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ENEMY_ONE:
                if (collBase_ != null)
                {
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                        case CollControl.COLLTYPE.UNIT_ENEMY:
                            if (useAbilityCardID != cdid_)
                            {
                                ret = true;
                            }
                            break;
                    }
                }
                break;
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_UNIT_ONE: 
                if (collBase_ != null)
                {
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_PLAYER:
                        case CollControl.COLLTYPE.UNIT_ENEMY:
                        case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                            if (useAbilityCardID != cdid_)
                            {
                                ret = true;
                            }
                            break;
                    }
                }
                break;
            // TURN_END matches no area, so ret stays false.
            case TCGCommon.CARDTARGET.TURN_END:
                break;
            //--------------------------
            // カメレオン専用
            case TCGCommon.CARDTARGET.CHIMERIC_SELECT:
                // Any unit area whose card has kind CHIMERA and is not useAbilityCardID qualifies;
                // GetAbilitySelectOn excludes by its cdid_ argument instead when it counts
                // chimeras.
                if (collBase_ != null)
                {
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_PLAYER:
                        case CollControl.COLLTYPE.UNIT_ENEMY:
                        case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                        {
                            CARDDATA cardData = ConnectControl.self.GetCardData(cdid_);
                            TCGCommon.CARDKIND kindId = (TCGCommon.CARDKIND)cardData.GetKindID();
                            if (useAbilityCardID != cdid_ && kindId == TCGCommon.CARDKIND.CHIMERA)
                            {
                                ret = true;
                            }
                        }
                        break;
                    }
                }
                break;
            // These targets match no area, so ret stays false.
            case TCGCommon.CARDTARGET.SKILL_USE_ALL_CHARACTER:
            case TCGCommon.CARDTARGET.UNIT_MY_MIN_HP:
            case TCGCommon.CARDTARGET.UNIT_ENEMY_MIN_POWER:
            case TCGCommon.CARDTARGET.RANDOM_UNIT_ENEMY_ONE:
                break;
            // Enemy unit areas with a GetMaster cost of 3 or less: cost 3 gives true, cost 4 gives
            // false.
            case TCGCommon.CARDTARGET.ALL_UNIT_ENEMY_COSTDOWN_3:
                if (collBase_ != null)
                {
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                        case CollControl.COLLTYPE.UNIT_ENEMY:
                        {
                            CARDDATA cardData = ConnectControl.self.GetCardData(cdid_);
                            int cost = cardData.GetMaster(STATUS_UPDATE.COST);
                            if (cost <= 3)
                            {
                                ret = true;
                            }
                        }
                        break;
                    }
                }
                break;
            // Unit areas on both sides with GetNow power of at least 4: power 4 gives true, 3
            // gives false.
            case TCGCommon.CARDTARGET.ALL_UNIT_POWERUP_4:
                if (collBase_ != null)
                {
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_PLAYER:
                        case CollControl.COLLTYPE.UNIT_ENEMY:
                        case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                        case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                        {
                            CARDDATA cardData = ConnectControl.self.GetCardData(cdid_);
                            int power = cardData.GetNow(STATUS_UPDATE.POWER);
                            if (power >= 4)
                            {
                                ret = true;
                            }
                        }
                        break;
                    }
                }
                break;
            // Attacked, trash, left and right targets match no area.
            case TCGCommon.CARDTARGET.ATTACKED_CHARACTER:
            case TCGCommon.CARDTARGET.UNIT_MY_TRUSH:
            case TCGCommon.CARDTARGET.UNIT_ENEMY_TRUSH:
            case TCGCommon.CARDTARGET.UNIT_TRUSH:
            case TCGCommon.CARDTARGET.LEFT_UNIT:
            case TCGCommon.CARDTARGET.RIGHT_UNIT:
                break;
            // Same test as ALL_UNIT_PLAYER_KIND_MACHINE: only player unit areas whose card has
            // kind MACHINE qualify.
            case TCGCommon.CARDTARGET.ALL_MY_UNIT_MACHINE:
                if (collBase_ != null)
                {
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_PLAYER:
                        {
                            CARDDATA cardData = ConnectControl.self.GetCardData(cdid_);
                            TCGCommon.CARDKIND kindId = (TCGCommon.CARDKIND)cardData.GetKindID();
                            if (kindId == TCGCommon.CARDKIND.MACHINE)
                            {
                                ret = true;
                            }
                        }
                        break;
                    }
                }
                break;
            // ALL_ENEMY_UNIT_RANDOM matches no area.
            case TCGCommon.CARDTARGET.ALL_ENEMY_UNIT_RANDOM:
                break;
            // Only player unit areas whose card has kind WARRIOR qualify.
            case TCGCommon.CARDTARGET.ALL_MY_UNIT_WARRIOR:
                if (collBase_ != null)
                {
                    switch (collBase_.GetCollType())
                    {
                        case CollControl.COLLTYPE.UNIT_PLAYER:
                        {
                            CARDDATA cardData = ConnectControl.self.GetCardData(cdid_);
                            TCGCommon.CARDKIND kindId = (TCGCommon.CARDKIND)cardData.GetKindID();
                            if (kindId == TCGCommon.CARDKIND.WARRIOR)
                            {
                                ret = true;
                            }
                        }
                        break;
                    }
                }
                break;
            // Targets not listed accept any area, the opposite of GetAbilitySelectOn, where a
            // target that matches no case gives false.
            default:
                ret = true;
                break;
        }

        return ret;
    }
}
