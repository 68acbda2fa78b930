/*
 * Gathers the battle client's shared rules in one class: limits and scale factors as constants,
 * card, phase, tutorial and effect codes as enums, and lookup tables keyed by EFFECT_ID and
 * BATTLEBG_ID. GetGameStartLoadEffect scans the main effect ids below EFFECT_ID.MAX and keeps the
 * ones that effect_Times and effect_IsGame select. SetLoadEffect takes one main id, expands it to
 * part ids by the main * 1000 + k rule using counts from effect_PartsNum, and requests each name
 * from effect_AssetNames through DownLoadManager.self, parts before the main asset. The
 * dictionaries and connectData are static, so all callers share the same objects. GetEasing turns
 * elapsed time into an eased value, BattleDebugLog logs only in development builds, and ConvertStr
 * and ConvertByte convert between strings and UTF-8 bytes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// TCG共通処理
/// クラスのため、ローカル変数のみ記入する
/// </summary>
public class TCGCommon {

    /// <summary>
    /// デバックタイトル定義
    /// </summary>
    public enum DEBUGTYPE {
        /// <summary>
        /// DEBUGTYPE counts from 0 with no gaps: QUARATOR_Debug is 0, COMPANY_Debug 1, EPICS_Debug
        /// 2 and MAX 3, which is the number of real members. MAX can therefore size an array, and a
        /// loop from 0 to below MAX visits each debug title once. A new title placed just above MAX
        /// keeps these values, while one placed earlier shifts every later member.
        /// </summary>
        QUARATOR_Debug = 0,
        COMPANY_Debug,
        EPICS_Debug,
        /// <summary>
        /// MAX is a bound, not a title. Any value from 0 to 2 names a title, and 3 or higher names
        /// none.
        /// </summary>
        MAX
    }

    /// <summary>
    /// PLAYER is 0 and ENEMY is 1, so the two sides can index a two-element array sized by MAX (2).
    /// The Follower enum below numbers its my and enemy places differently, starting MyHand at 1,
    /// so its values cannot be cast to this type and keep their meaning.
    /// </summary>
    public enum PLAYERTYPE {
        PLAYER = 0,
        ENEMY,
        MAX
    }

    /// <summary>
    /// Unitの最大数
    /// フィールドの最大数
    /// </summary>
    public const int Target_Max = 2;
    /// <summary>
    /// Trap_Max and Target_Max are both 2 but are separate constants, so changing one leaves the
    /// other at 2. Because they are const, each value is copied into every place that uses it when
    /// that code compiles.
    /// </summary>
    public const int Trap_Max = 2;
    /// <summary>
    /// Field_Max is 7, larger than Target_Max and Trap_Max. Nothing here ties the three together,
    /// so each limit has to be kept consistent with the others by hand.
    /// </summary>
    public const int Field_Max = 7;

    /// <summary>
    /// 手札の最大
    /// 溜め箱の最大
    /// </summary>
    public const int Hand_Max = 9;
    /// <summary>
    /// Memory_Max (8) is one below Hand_Max (9). The two are independent numbers, so raising the
    /// hand limit does not move this one.
    /// </summary>
    public const int Memory_Max = 8;
    /// <summary>
    /// Charge_Max is 3. It shares its value with Damage_SMALL but not its name, so a search for one
    /// constant will not find uses of the other.
    /// </summary>
    public const int Charge_Max = 3;

    /// <summary>
    /// ソウルの最大
    /// 必要ダメージ数
    /// </summary>
    public const int Soul_Max = 9;
    /// <summary>
    /// The three damage thresholds rise 3, 5, 9. Damage_BIG equals Soul_Max (9), so a comparison
    /// against either constant gives the same answer now but would give different answers if one of
    /// them changed.
    /// </summary>
    public const int Damage_SMALL = 3;
    public const int Damage_DURING = 5;
    public const int Damage_BIG = 9;
    /// <summary>
    /// Soul_Skill_Border is 5, the same number as Damage_DURING. With Soul_Max 9, the soul values 5
    /// through 9 pass a greater-or-equal comparison against it, five values in all.
    /// </summary>
    public const int Soul_Skill_Border = 5;

    /// <summary>
    /// バトルルーム数
    /// </summary>
    public const int Room_Max = 4;

    /// <summary>
    /// Time_UP_Max is 2. Like the other limits here it is a const int, so it is built into using
    /// code at compile time and cannot be changed at run time.
    /// </summary>
    public const int Time_UP_Max = 2;

    /// <summary>
    /// Static, so one value is shared by every user of TCGCommon.
    /// </summary>
    public static BattleData.CONNECTDATA connectData = new BattleData.CONNECTDATA();

    /// <summary>
    /// Numbering starts at 1, so default(CARDTYPE), the value of an unset field, is 0 and matches
    /// no member. VIRUS is 4.
    /// </summary>
    public enum CARDTYPE
    {
        /// <summary>
        /// UNIT through TRAP (1 to 3) have the same values as LOGCARDTYPE.UNIT through TRAP, so a
        /// cast between the two carries those three names across. VIRUS (4) lands on
        /// LOGCARDTYPE.MAX, not on a card type, and LOGCARDTYPE.ALL (0) has no member here.
        /// </summary>
        UNIT = 1,
        SPELL,
        TRAP,
        VIRUS,
    }

    /// <summary>
    /// NONE is 1 and MAX is 8, with seven members before it. An array sized by MAX and indexed by
    /// value leaves slot 0 unused.
    /// </summary>
    public enum COUNTRY
    {
        NONE = 1,
        /// <summary>
        /// LAPIS, TAOSIN, SHEDO, MAGNA and UNION are 2 to 6 in that order. The SOUL_* effect ids
        /// list the same five countries in a different order (LAPIS, UNION, TAOSIN, MAGNA, SHEDO),
        /// so an effect id cannot be found by adding a fixed offset to a COUNTRY value.
        /// </summary>
        LAPIS,
        TAOSIN,
        SHEDO,
        MAGNA,
        UNION,
        /// <summary>
        /// ___HIDE is 7, the last value before MAX. A loop from NONE to below MAX reaches it, and
        /// there is no SOUL_* effect id for it or for NONE.
        /// </summary>
        ___HIDE,
        MAX,
    }

    /// <summary>
    /// Starts at 1 like CARDTYPE, so 0 is no member and DEVEL is 11.
    /// </summary>
    public enum CARDKIND
    {
        NONE = 1,
        /// <summary>
        /// BEAST is 2, so CARDKIND runs from 1 for NONE to 11 for DEVEL with no gaps.
        /// CARDEDU.MACHINE is 2 while CARDKIND.MACHINE is 4, so the two enums do not share values
        /// even where they share a name.
        /// </summary>
        BEAST,
        CHIMERA,
        MACHINE,
        SCIENTIST,
        DOCTOR,
        DRAGON,
        WARRIOR,
        ASSASSIN,
        GOD,
        DEVEL,
    }
    /// <summary>
    /// Covers every CARDKIND member, with NONE mapping to an empty string. The indexer throws
    /// KeyNotFoundException for any int cast to CARDKIND outside 1 to 11.
    /// </summary>
    public static readonly Dictionary<CARDKIND, string> Kind_Str = new Dictionary<CARDKIND, string>()
    {
        { CARDKIND.NONE, string.Empty},
        { CARDKIND.BEAST, "獣" },
        { CARDKIND.CHIMERA, "キメラ" },
        { CARDKIND.MACHINE, "機械" },
        { CARDKIND.SCIENTIST, "科学者" },
        { CARDKIND.DOCTOR, "医者" },
        { CARDKIND.DRAGON, "ドラゴン" },
        { CARDKIND.WARRIOR, "戦士" },
        { CARDKIND.ASSASSIN, "暗殺者" },
        { CARDKIND.GOD, "神" },
        { CARDKIND.DEVEL, "悪魔" },
    };

    /// <summary>
    /// The hundreds digit separates the regular set (101 to 104) from the promo set (201 to 204).
    /// MAX is 205, so it is neither a count nor next to COMMON.
    /// </summary>
    public enum CARDRARE
    {
        /// <summary>
        /// NONE is 100, so a rarity of 0, which is what an unset field holds, matches no member
        /// here either. The regular rarities count up from 101 and the promo rarities from 201.
        /// </summary>
        NONE = 100,
        COMMON = 101,
        RARE,
        SUPERRARE,
        GAMECHANGER,
        /// <summary>
        /// Subtracting 100 from a promo value lands on the regular member in the same position.
        /// PROMO_RARE 202 gives RARE 102, and PROMO_GAME_CHANGER 204 gives GAMECHANGER 104.
        /// </summary>
        PROMO_COMMON = 201,
        PROMO_RARE,
        PROMO_S_PARE,
        PROMO_GAME_CHANGER,
        MAX,
        //基本の6種類目。ゲームチェンジャーの基本型はこの枠を使う
        BASE_TYPE_6 = 105,
        /// <summary>
        /// BASE_TYPE_6 restarts the numbering at 105, so BASE_TYPE_CHANGER becomes 106. Both are
        /// declared after MAX but valued far below it, inside the regular hundred-block right after
        /// GAMECHANGER (104). A test such as value below MAX is therefore true for them.
        /// </summary>
        BASE_TYPE_CHANGER,
    }

    /// <summary>
    /// Numbered by position from 0, so MAX equals the 48 members before it. Inserting a member
    /// renumbers every later one; new targets belong just above MAX.
    /// </summary>
    public enum CARDTARGET
    {
        NONE,
        CHARACTER_ALL,
        CHARACTER_MY,
        CHARACTER_ENEMY,
        USER_ALL,
        USER_MY,
        USER_ENEMY,
        UNIT_ALL,
        UNIT_MY,
        UNIT_ENEMY,
        ALL_CHARACTER,
        ALL_CHARACTER_MY,
        ALL_CHARACTER_ENEMY,
        ALL_USER,
        ALL_UNIT,
        ALL_MY_UNIT,
        ALL_ENEMY_UNIT,
        /// <summary>
        /// The 6 in this name is text, not the value; this member is 17. Likewise
        /// ALL_UNIT_ENEMY_POWERUP_3 is 20, ALL_CHARACTER_SOULUP__1 is 24 and ALL_UNIT_POWERUP_4 is
        /// 38.
        /// </summary>
        ALL_UNIT_POWERUP_6,
        ALL_UNIT_PLAYER_KIND_MACHINE,
        ALL_UNIT_KIND_DRAGON,
        ALL_UNIT_ENEMY_POWERUP_3,
        ALL_UNIT_ENEMY_COSTDOWN_2,
        ALL_UNIT_ENEMY_POWERDOWN_2,
        ALL_UNIT_POWERDOWN_2,
        ALL_CHARACTER_SOULUP__1,
        /// <summary>
        /// The early triples run ALL, MY, ENEMY, for example USER_ALL 4, USER_MY 5 and USER_ENEMY
        /// 6. The SKILL_USE triple runs MY 25, ENEMY 26, then the unsided SKILL_USE_ALL_UNIT 27. No
        /// single offset tells the side of a target across the whole enum.
        /// </summary>
        SKILL_USE_ALL_UNIT_MY,
        SKILL_USE_ALL_UNIT_ENEMY,
        SKILL_USE_ALL_UNIT,
        SKILL_USE_ALL_UNIT_MY_ONE,
        SKILL_USE_ALL_UNIT_ENEMY_ONE,
        SKILL_USE_ALL_UNIT_ONE,
        TURN_END,
        CHIMERIC_SELECT,
        SKILL_USE_ALL_CHARACTER,
        UNIT_MY_MIN_HP,
        UNIT_ENEMY_MIN_POWER,
        RANDOM_UNIT_ENEMY_ONE,
        ALL_UNIT_ENEMY_COSTDOWN_3,
        ALL_UNIT_POWERUP_4,
        ATTACKED_CHARACTER,
        /// <summary>
        /// UNIT_MY_TRUSH 40, UNIT_ENEMY_TRUSH 41 and UNIT_TRUSH 42 follow the same MY, ENEMY,
        /// unsided order as the SKILL_USE triples, not the ALL-first order of the early members.
        /// </summary>
        UNIT_MY_TRUSH,
        UNIT_ENEMY_TRUSH,
        UNIT_TRUSH,
        LEFT_UNIT,
        RIGHT_UNIT,
        ALL_MY_UNIT_MACHINE,
        ALL_ENEMY_UNIT_RANDOM,
        /// <summary>
        /// ALL_MY_UNIT_WARRIOR is 47, the last target, so valid targets run 0 to 47 and MAX is 48.
        /// </summary>
        ALL_MY_UNIT_WARRIOR,
        MAX
    }

    /// <summary>
    /// Starts at 1, so MAX is 32 while there are 31 members.
    /// </summary>
    public enum CARDKEYWORD
    {
        NONE = 1,
        VIRUS,
        FAST,
        IMPACT,
        GUARDIAN,
        HIDDEN,
        REWORD,
        CHARGE,
        BOOST,
        OVER,
        CHOICE,
        ATTACK_IMPROPER,
        ATTACK_INVALID,
        ATTACK_BEHAVIOR_DUST,
        REVIVE_WEEK,
        SILENT,
        REVIVE,
        TURN_END_DUST,
        ATTACK_DID_DUST,
        SPELL_SKILL_INVALID,
        ATTACK_SOUL_UP_5,
        ATTACK_HP,
        ATTACK_IMPROPER_FOREVER,
        /// <summary>
        /// BLANK_00 is 24 and holds that position. Removing it would turn UNIT_GUARD_01 into 24 and
        /// shift every later keyword down by one.
        /// </summary>
        BLANK_00,
        UNIT_GUARD_01,
        UNIT_GUARD_02,
        NOT_AFFECTED_DESTORY,
        ABSORB,
        COUNTERACT_SPELL,
        ACTIVATION,
        /// <summary>
        /// DAMAGE_CUT_X_AND_LESS is 31, the highest real keyword. Valid keyword values therefore
        /// run 1 to 31, and MAX 32 is one past them.
        /// </summary>
        DAMAGE_CUT_X_AND_LESS,
        MAX,
    }

    /// <summary>
    /// CARDICON counts from 0, so MAX (8) equals its member count. It reuses keyword names at other
    /// values: CARDICON.VIRUS is 1 where CARDKEYWORD.VIRUS is 2, and CARDICON.CHARGE is 4 where
    /// CARDKEYWORD.CHARGE is 8. Converting between the two through int changes the name.
    /// </summary>
    public enum CARDICON
    {
        NONE = 0,
        VIRUS,
        IMPACT,
        REWORD,
        CHARGE,
        /// <summary>
        /// TRIGGER is 5 and LOGOUT is 6 here, but CARDTRIGGER.TRIGGER is 1 and CARDTRIGGER.LOGOUT
        /// is 2. The icon and trigger enums also differ by value.
        /// </summary>
        TRIGGER,
        LOGOUT,
        ABILITY,
        MAX
    }
    /// <summary>
    /// CARDEDU counts from 0 with NONE first, so BIOLOGY through CULTURE are 1 to 5 and MAX (6)
    /// equals the member count.
    /// </summary>
    public enum CARDEDU
    {
        NONE = 0,
        BIOLOGY,
        MACHINE,
        SCIENCE,
        MEDICAL,
        CULTURE,
        MAX,
    }

    /// <summary>
    /// FROM through PAYMENT_METHOD_OF_COST are 1 to 6 and MAX is 7. KEYWORD (4) and TRIGGER (5)
    /// here have different values from the CARDKEYWORD and CARDTRIGGER members of similar names.
    /// </summary>
    public enum CARDDETIAL
    {
        NONE = 0,
        FROM,
        STATUS,
        TOKEN,
        KEYWORD,
        TRIGGER,
        PAYMENT_METHOD_OF_COST,
        MAX,
    }

    /// <summary>
    /// CARDFRAME has no NONE or MAX. HAND is 0, so an unset CARDFRAME field reads as HAND rather
    /// than as no frame. Where an array is sized for all frames, its length of 6 has to be written
    /// out, because no member holds it.
    /// </summary>
    public enum CARDFRAME
    {
        HAND = 0,
        FIELD,
        /// <summary>
        /// Player and enemy frames alternate: SPELL_PLAYER 2, SPELL_ENEMY 3, TRAP_PLAYER 4,
        /// TRAP_ENEMY 5. For these two pairs the enemy frame is the player frame plus 1.
        /// </summary>
        SPELL_PLAYER,
        SPELL_ENEMY,
        TRAP_PLAYER,
        TRAP_ENEMY,
    }

    /// <summary>
    /// トラップの対象（サーバーの target の値）。
    /// </summary>
    public enum CARDTARGET_TYPE
    {
        /// <summary>
        /// Numbered by position, from NONE 0 through E_P_HERO 6, with MAX 7. Each value has to
        /// agree with a number that comes from outside this code, so inserting or reordering a
        /// member shifts every later target.
        /// </summary>
        NONE,
        E_FIELD,
        P_FIELD,
        E_HERO,
        FIELD,
        P_HERO,
        E_P_HERO,
        MAX
    }

    /// <summary>
    /// ログのカード種類のアイコン番号（log_ の後ろの2桁）。UNIT から TRAP は CARDTYPE と同じ番号。
    /// </summary>
    public enum LOGCARDTYPE
    {
        /// <summary>
        /// ALL takes 0, a value for which CARDTYPE has no member. It is the one log icon with no
        /// card-type counterpart, and it sits below the shared range of 1 to 3.
        /// </summary>
        ALL,
        UNIT,
        SPELL,
        TRAP,
        MAX
    }

    /// <summary>
    /// NONE 0, TRIGGER 1, LOGOUT 2 and LOGIN 3, so MAX (4) equals the member count. LOGIN has no
    /// CARDICON counterpart.
    /// </summary>
    public enum CARDTRIGGER
    {
        NONE = 0,
        TRIGGER,
        LOGOUT,
        LOGIN,
        MAX,
    }

    /// <summary>
    /// Positional from NONE 0 to FIELD_UNIT_DAMAGE 21, with MAX 22. Numbers inside the names are
    /// text only: PLAYER_SOUL_UP_5 is 9, PLAYER_HAND_UP_7 is 13 and FIELD_UNIT_400133 is 17.
    /// </summary>
    public enum CARDHANDTRIGGER
    {
        NONE = 0,
        OVERHEAT_ON,
        /// <summary>
        /// The kind-based members take their values from their order here, not from CARDKIND.
        /// DRAGON is 2, DOCTOR 3, MACHINE 4 and BEAST 5 here, while CARDKIND.DRAGON is 7 and
        /// CARDKIND.BEAST is 2.
        /// </summary>
        PLAYER_FIELD_UNIT_KIND_DRAGON_UP_1,
        PLAYER_FIELD_UNIT_KIND_DOCTOR_UP_1,
        PLAYER_FIELD_UNIT_KIND_MACHINE_UP_1,
        PLAYER_FIELD_UNIT_KIND_BEAST_UP_1,
        PLAYER_FIELD_UNIT_KEY_CHARGE_OK_UP_1,
        PLAYER_FIELD_TRAP_UP_1,
        ENEMY_HAND_VIRUS_UP_1,
        PLAYER_SOUL_UP_5,
        PLAYER_SOUL_MAX,
        PLAYER_SOUL_ENEMY_SOUL_UP,
        PLAYER_SOUL_GET,
        PLAYER_HAND_UP_7,
        FIELD_UNIT_KIND_CHIMERA_UP_1,
        /// <summary>
        /// PLAYER_FIELD_UNIT_1 (15) comes before PLAYER_FIELD_UNIT_0 (16), so between these two the
        /// value rises as the number in the name falls.
        /// </summary>
        PLAYER_FIELD_UNIT_1,
        PLAYER_FIELD_UNIT_0,
        FIELD_UNIT_400133,
        FIELD_UNIT_KIND_WARRIOR_UP_1,
        FIELD_UNIT_KIND_SCIENTIST_UP_1,
        FIELD_POWER_UP_4_PLAYER_SOUL_UP_5,
        FIELD_UNIT_DAMAGE,
        MAX
    }

    /// <summary>
    /// Values 1 to 11 match CARDKEYWORD member for member, NONE 1 through CHOICE 11, so a cast
    /// between the two keeps the name. BACK_MEMORY (12) has no counterpart there, where 12 is
    /// ATTACK_IMPROPER. Adding or moving a member in either enum breaks the match.
    /// </summary>
    public enum TUTORIAL3_STATE
    {
        NONE = 1,
        VIRUS,
        FAST,
        IMPACT,
        GUARDIAN,
        HIDDEN,
        REWORD,
        CHARGE,
        BOOST,
        OVER,
        CHOICE,
        /// <summary>
        /// BACK_MEMORY is 12 and MAX is 13, one more than the twelve members. A new member placed
        /// after BACK_MEMORY and before MAX leaves the value match with CARDKEYWORD for 1 to 11 in
        /// place.
        /// </summary>
        BACK_MEMORY,
        MAX,
    }


    /// <summary>
    /// These float constants are plain factors. fieldBootCardScale (1.3) is the only one above 1,
    /// and fieldMaskBgMin (0.25) is the smallest.
    /// </summary>
    public const float cardHolderScale = 0.6f;
    public const float fieldMaskBgMin = 0.25f;
    public const float filedTrapScale = 0.5f;
    /// <summary>
    /// filedCardScale, fieldMaskBg and centerCoreScale all hold 0.75 but are separate constants, so
    /// changing one leaves the others. filedTrapScale (0.5) is two thirds of filedCardScale.
    /// </summary>
    public const float filedCardScale = 0.75f;
    public const float fieldBootCardScale = 1.3f;
    public const float fieldMaskBg = 0.75f;
    public const float centerCoreScale = 0.75f;

    /// <summary>
    /// waitTime is a fixed 10.0 built in at compile time, while errorTime below is read from the
    /// user settings on each access. The two can differ, and neither follows the other.
    /// </summary>
    public const float waitTime = 10.0f;

    /// <summary>
    /// This is a static property rather than a const, since a const cannot hold the result of a
    /// method call. Callers read it like a field, but every read makes a UserConfig call, so code
    /// that needs one stable value during a wait can copy it once.
    /// </summary>
    public static float errorTime
    {
        // Read again from UserConfig.GetConnectTimeOut() on every access, so a changed setting
        // applies from the next read on.
        get { return UserConfig.GetConnectTimeOut(); }
        // The setter has no body, so any assignment made inside this class is discarded.
        private set { }
    }

    public const int battleNaviVoiceMax = 13; // バトルナビボイスMAX
    public const int battleNaviVoiceAdd = 40; // デフォルトで登録されている数。これ以降からランダムボイス登録開始（40未満は必定ボイス）

    // バトルエモート
    public const string battleEmotesOption = "BattleEmotes_Option";

    // ====================ファイルパス集====================

    // バトル用// ルーム用
    public const string photonFilePath = "Prefabs/SceneRoom/";
    // バトル用
    public const string photonObjName = "PhotonObj";
    /// <summary>
    /// Unity would name an instantiated copy of this prefab RoomMathing_BG(Clone). Unlike
    /// photonObjName and photonSynchroName, it has no lookup constant with that text here.
    /// </summary>
    public const string photonRoomObjName = "RoomMathing_BG"; // マッチング用（ルームへ遷移する前に作成する）
    /// <summary>
    /// Unity names an instantiated copy after its source with "(Clone)" appended. This string must
    /// stay equal to photonObjName plus "(Clone)", or a lookup by name finds nothing.
    /// </summary>
    public const string photonObjFindName = "PhotonObj(Clone)";
    /// <summary>
    /// photonObjName and photonSynchroName are prefab names without a path. Joining them to
    /// photonFilePath by plain concatenation works because that path ends in a slash.
    /// </summary>
    public const string photonSynchroName = "PhotonSynchroObj";
    /// <summary>
    /// The same rule applies to photonSynchroName.
    /// </summary>
    public const string photonSynchroFindName = "PhotonSynchroObj(Clone)";
    // battleの再生はbattle_mainへ。
    public const string battleSceneName = "BattleMain_test";
    /// <summary>
    /// battleObjPath also ends in a slash, so appending a prefab name to it forms a full resource
    /// path without an extra separator.
    /// </summary>
    public const string battleObjPath = "Prefabs/SceneBattle/new/";

    /// <summary>
    /// lobbyName is a string, not a number, so any comparison against it is by exact text, where
    /// 1.0 and 1 differ.
    /// </summary>
    public const string lobbyName = "1.0";

    /// <summary>
    /// The \n splits the message into two lines wherever the text is shown with line breaks
    /// honoured.
    /// </summary>
    public const string braunUpStr = "このバトルで\nBrain昇格のチャンス！";


    /// <summary>
    /// None is 0, so an unset Follower is None. My and enemy places alternate from MyHand 1 and
    /// EnemyHand 2 up to MyTrap 5 and EnemyTrap 6, so each enemy place is its my place plus 1.
    /// There is no MAX, and 0 to 6 are the only named values.
    /// </summary>
    public enum Follower
    {
        None,
        MyHand,
        EnemyHand,
        MyFiled,
        EnemyFiled,
        MyTrap,
        EnemyTrap
    }


    /// <summary>
    /// The debug types sit in blocks starting at 1000 and 2000. MAX follows the last block at 2004,
    /// so it is not a count, and a loop up to it passes through large unused ranges.
    /// </summary>
    public enum GAMETYPE
    {
        PRACTICE = 0,
        CASUAL,
        RANK,
        ARENA,
        /// <summary>
        /// TUTORIAL_01 to TUTORIAL_05 are 4 to 8, a contiguous block, so a single range test from
        /// TUTORIAL_01 to TUTORIAL_05 covers all five tutorials. DEBUG_SOLO (9) and ROOM_MATCHING
        /// (10) follow right after.
        /// </summary>
        TUTORIAL_01,
        TUTORIAL_02,
        TUTORIAL_03,
        TUTORIAL_04,
        TUTORIAL_05,
        /// <summary>
        /// DEBUG_SOLO is 9 here and 13 in PHASE, another case where the same name carries different
        /// values in the two enums.
        /// </summary>
        DEBUG_SOLO,
        ROOM_MATCHING,
        /// <summary>
        /// Each debug block repeats PRACTICE, CASUAL, RANK and ARENA in the order of 0 to 3, so
        /// value % 1000 gives the matching regular mode. DEBUG_QUARATOR_RANK (1002) gives 2, RANK,
        /// and DEBUG_GAMEROOM_ARENA (2003) gives 3, ARENA. This works only for the eight debug
        /// members.
        /// </summary>
        DEBUG_QUARATOR_PRACTICE = 1000,
        DEBUG_QUARATOR_CASUAL,
        DEBUG_QUARATOR_RANK,
        DEBUG_QUARATOR_ARENA,
        /// <summary>
        /// The name is spelled RPACTICE, and any lookup of this member by name has to use that
        /// exact spelling.
        /// </summary>
        DEBUG_GAMEROOM_RPACTICE = 2000,
        DEBUG_GAMEROOM_CASUAL,
        DEBUG_GAMEROOM_RANK,
        DEBUG_GAMEROOM_ARENA,
        MAX
    }


    /// <summary>
    /// Shares the tutorial and DEBUG_SOLO names with GAMETYPE but not their values. TUTORIAL_01 is
    /// 8 here and 4 there, so converting through int does not carry the name across.
    /// </summary>
    public enum PHASE
    {
        BEGIN,
        MULLIGUN,
        CHARGE,
        DRAW,
        REBOOT,
        /// <summary>
        /// MAIN is 5 and ENEMY is 7, with END 6 between them. The normal turn flow from BEGIN to
        /// ENEMY occupies 0 to 7, and the tutorial and debug entries take 8 to 13 after it.
        /// </summary>
        MAIN,
        END,
        ENEMY,
        TUTORIAL_01,
        TUTORIAL_02,
        TUTORIAL_03,
        TUTORIAL_04,
        TUTORIAL_05,
        DEBUG_SOLO,
        /// <summary>
        /// MAX is 14, one more than DEBUG_SOLO (13).
        /// </summary>
        MAX
    }

    /// <summary>
    /// Offset by one from PHASE because None takes 0. PHASE.MAIN is 5, which here is Reboot, so
    /// converting between the two by int value shifts the phase.
    /// </summary>
    public enum Phase
    {
        None,
        Beginning,
        Mulligan,
        Charge,
        Draw,
        Reboot,
        /// <summary>
        /// Main is 6 here, while PHASE.MAIN is 5 and PHASE.END is 6. A stored 6 therefore means
        /// Main in this enum and END in PHASE.
        /// </summary>
        Main,
        End,
        /// <summary>
        /// Enemy is 8, the last member, and there is no MAX and no tutorial entries.
        /// PHASE.TUTORIAL_01 (8) would read as Enemy here, and PHASE values from 9 up match no
        /// member at all.
        /// </summary>
        Enemy
    }

    /// <summary>
    /// Each value comes from declaration position, not from the numbers in the names, and the
    /// declarations are out of name order. TUTORIAL_04_TEXT_09 follows TUTORIAL_04_END and
    /// TUTORIAL_05_TEXT_15 follows TUTORIAL_05_END, so both have larger values than their END.
    /// Inserting a member renumbers every later step.
    /// </summary>
    public enum TUTORIAL_STATE {
        /// <summary>
        /// TUTORIAL_01_START is 0, so an unset TUTORIAL_STATE field already reads as the first
        /// step. The START and END pairs are 0 and 10 for tutorial 1, 11 and 17 for tutorial 2, 18
        /// and 24 for tutorial 3, 25 and 55 for tutorial 4, and 57 and 81 for tutorial 5.
        /// </summary>
        TUTORIAL_01_START,
        /// <summary>
        /// Some names spell TUTORIAl with a lowercase l. Enum.Parse without ignoreCase treats that
        /// spelling and TUTORIAL as different names.
        /// </summary>
        TUTORIAl_01_PLAYER_05_MULIIGIN,
        /// <summary>
        /// Runs of underscores pad some names, such as this one. The exact count is part of the
        /// name, so a name built from text must match it underscore for underscore.
        /// </summary>
        TUTORIAl_01_PLAYER_02_DRAW_FIRST______WINDOW_END,
        TUTORIAl_01_PLAYER_07_DRAW____________WINDOW_END,
        TUTORIAl_01_PLAYER_06_DRAW,
        TUTORIAl_01_PLAYER_10_MAIN_SUMMON_____WINDOW_END,
        TUTORIAl_01_PLAYER_08_REBOOT,
        TUTORIAl_01_PLAYER_09_MAIN_SUMMON,
        TUTORIAl_01_PLAYER_16_DRAW____________WINDOW_END,
        TUTORIAl_01_PLAYER_23_MAIN_ATTACK,
        /// <summary>
        /// TUTORIAL_01_END is 10 and TUTORIAL_02_START follows at 11. The tutorials sit back to
        /// back in this way, except that TUTORIAL_04_TEXT_09 (56) falls between tutorial 4's END
        /// and tutorial 5's START.
        /// </summary>
        TUTORIAL_01_END,
        TUTORIAL_02_START,
        TUTORIAL_02_PLAYER_01_START_______WINDOW_END,
        TUTORIAl_02_PLAYER_07_DRAW,
        TUTORIAl_02_PLAYER_09_MAIN_SUMMON,
        TUTORIAL_02_PLAYER_18_SPELL,
        TUTORIAL_02_PLAYER_21_MAIN_ATTACK,
        TUTORIAL_02_END,
        /// <summary>
        /// Every member between TUTORIAL_03_START (18) and TUTORIAL_03_END (24) carries a
        /// TUTORIAL_02 name. A range test between START and END puts them in tutorial 3 by value,
        /// whatever the prefix says.
        /// </summary>
        TUTORIAL_03_START,
        TUTORIAL_02_PLAYER_03_COINTOSS____WINDOW_END,
        TUTORIAL_02_PLAYER_44_MAIN_ATTACK,
        TUTORIAL_02_PLAYER_45_MAIN_ATTACK_WINDOW_END,
        TUTORIAL_02_PLAYER_66_MAIN_ATTACK,
        TUTORIAL_02_PLAYER_68_MAIN_ATTACK,
        TUTORIAL_03_END,
        /// <summary>
        /// The same holds for tutorial 4. Its range from 26 to 54 also holds TUTORIAL_02 and
        /// TUTORIAl_01 names, such as TUTORIAl_01_PLAYER_20_OVERHEAT_SELECT at 38.
        /// </summary>
        TUTORIAL_04_START,
        TUTORIAL_02_PLAYER_05_DRAW_FIRST__WINDOW_END,
        TUTORIAL_02_PLAYER_27_DRAW,
        TUTORIAL_02_PLAYER_29_REBOOT,
        TUTORIAL_04_TEXT_01,
        TUTORIAL_04_TEXT_02,
        TUTORIAL_02_PLAYER_34_MAIN_SUMMON,
        TUTORIAL_04_TEXT_03,
        TUTORIAL_04_TEXT_04,
        TUTORIAL_04_TEXT_05,
        TUTORIAL_04_TEXT_05_2,
        TUTORIAL_04_TEXT_06,
        TUTORIAL_04_TEXT_06_2,
        TUTORIAl_01_PLAYER_20_OVERHEAT_SELECT,
        TUTORIAL_04_TEXT_07,
        TUTORIAL_04_TEXT_08,
        TUTORIAL_04_TEXT_10,
        TUTORIAL_04_TEXT_11,
        TUTORIAL_04_TEXT_12,
        TUTORIAl_01_PLAYER_21_MAIN_SUMMON,
        TUTORIAL_04_TEXT_13,
        TUTORIAL_04_TEXT_14,
        TUTORIAL_04_TEXT_15,
        TUTORIAL_04_TEXT_15_2,
        TUTORIAL_04_TEXT_16,
        TUTORIAL_04_TEXT_16_2,
        TUTORIAL_04_TEXT_17,
        TUTORIAL_04_TEXT_17_2,
        TUTORIAL_04_TEXT_18,
        TUTORIAL_04_TEXT_19,
        TUTORIAL_04_END,
        TUTORIAL_04_TEXT_09,
        /// <summary>
        /// TUTORIAL_05_START is 57. Its range from 58 to 80 mixes TUTORIAL_05_TEXT steps with
        /// TUTORIAL_02 steps, such as TUTORIAL_02_PLAYER_64_SOULBURST at 72.
        /// </summary>
        TUTORIAL_05_START,
        TUTORIAL_02_ENEMY__13_MAIN_SUMMON_WINDOW_END,
        TUTORIAL_05_TEXT_01,
        TUTORIAL_05_TEXT_02,
        TUTORIAL_05_TEXT_03,
        TUTORIAL_05_TEXT_04,
        TUTORIAL_05_TEXT_05,
        TUTORIAL_02_ENEMY__53_MAIN_ATTACK,
        TUTORIAL_05_TEXT_06,
        TUTORIAL_05_TEXT_07,
        TUTORIAL_02_ENEMY__41_MAIN_END,
        TUTORIAL_02_PLAYER_42_DRAW,
        TUTORIAL_02_PLAYER_42_REBOOT,
        TUTORIAL_05_TEXT_08,
        TUTORIAL_05_TEXT_09,
        TUTORIAL_02_PLAYER_64_SOULBURST,
        TUTORIAL_05_TEXT_10,
        TUTORIAL_02_PLAYER_65_SOULBURST,
        TUTORIAL_05_TEXT_11,
        TUTORIAL_05_TEXT_12,
        TUTORIAL_05_TEXT_13,
        TUTORIAL_05_TEXT_14,
        TUTORIAL_02_PLAYER_32_MAIN_ATTACK,
        TUTORIAL_02_PLAYER_67_MAIN_ATTACK,
        /// <summary>
        /// TUTORIAL_05_END is 81. Every member after it, from TUTORIAL_05_TEXT_15 (82) to the last
        /// step (147), lies outside all five START to END ranges.
        /// </summary>
        TUTORIAL_05_END,
        TUTORIAL_05_TEXT_15,
        TUTORIAL_05_TEXT_16,
        /// <summary>
        /// From here on the members are TUTORIAL_02 and TUTORIAl_01 steps whose values start at 84,
        /// after every END. A comparison against TUTORIAL_02_END (17) therefore finds all of them
        /// greater.
        /// </summary>
        TUTORIAL_02_PLAYER_17_MAIN_SUMMON,
        TUTORIAL_02_PLAYER_10_MAIN_END,
        TUTORIAL_02_PLAYER_02_COINTOSS,
        TUTORIAL_02_PLAYER_04_DRAW_FIRST,
        TUTORIAL_02_PLAYER_06_MULIIGUNOK,
        TUTORIAL_02_ENEMY__11_DRAW,
        TUTORIAL_02_ENEMY__12_MAIN_SUMMON,
        TUTORIAL_02_ENEMY__14_MAIN_END,
        TUTORIAL_02_PLAYER_15_DRAW,
        TUTORIAL_02_PLAYER_16_DRAW________WINDOW_END,
        TUTORIAL_02_PLAYER_19_SPELL_______WINDOW_END,
        TUTORIAL_02_PLAYER_20_MAIN_ATTACK_WINDOW_END,
        TUTORIAL_02_PLAYER_22_MAIN_END,
        TUTORIAL_02_ENEMY__23_DRAW,
        TUTORIAL_02_ENEMY__24_MAIN_SUMMON,
        TUTORIAL_02_ENEMY__25_MAIN_SUMMON_WINDOW_END,
        TUTORIAL_02_ENEMY__26_MAIN_END,
        TUTORIAL_02_PLAYER_28_DRAW________WINDOW_END,
        TUTORIAL_02_PLAYER_30_REBOOT______WINDOW_END,
        TUTORIAL_02_PLAYER_31_MAIN_ATTACK,
        TUTORIAL_02_PLAYER_32_MAIN_ATTACK_WINDOW_END,
        TUTORIAL_02_PLAYER_33_MAIN_ATTACK_WINDOW_END,
        TUTORIAL_02_PLAYER_35_MAIN_END,
        TUTORIAL_02_ENEMY__36_DRAW,
        TUTORIAL_02_ENEMY__37_REBOOT,
        TUTORIAL_02_ENEMY__38_MAIN_SUMMON,
        TUTORIAL_02_ENEMY__39_SET_TRAP,
        TUTORIAL_02_ENEMY__40_SET_TRAP____WINDOW_END,
        TUTORIAL_02_PLAYER_43_REBOOT______WINDOW_END,
        TUTORIAL_02_PLAYER_46_MAIN_SUMMON_WINDOW_END,
        TUTORIAL_02_PLAYER_47_MAIN_SUMMON,
        TUTORIAL_02_PLAYER_48_MAIN_SUMMON,
        TUTORIAL_02_PLAYER_49_MAIN_SUMMON,
        TUTORIAL_02_PLAYER_50_MAIN_END,
        TUTORIAL_02_ENEMY__51_DRAW,
        TUTORIAL_02_ENEMY__52_REBOOT,
        TUTORIAL_02_ENEMY__54_SPELL,
        TUTORIAL_02_ENEMY__55_SPELL,
        TUTORIAL_02_ENEMY__56_MAIN_SUMMON,
        TUTORIAL_02_ENEMY__57_MAIN_SUMMON_WINDOW_END,
        TUTORIAL_02_ENEMY__58_MAIN_END,
        TUTORIAL_02_PLAYER_59_DRAW,
        TUTORIAL_02_PLAYER_60_REBOOT______WINDOW_END,
        TUTORIAL_02_PLAYER_61_REBOOT,
        TUTORIAL_02_PLAYER_62_BOOST_______WINDOW_END,
        TUTORIAL_02_PLAYER_63_BOOST,
        TUTORIAL_02_PLAYER_64_SOULBURST___WINDOW_END,
        TUTORIAL_02_PLAYER_69_MAIN_ATTACK_WINDOW_END,
        /// <summary>
        /// TUTORIAL_02_END_DUMMY is 132, far from TUTORIAL_02_END (17). They are distinct members,
        /// and only TUTORIAL_02_END bounds tutorial 2's range.
        /// </summary>
        TUTORIAL_02_END_DUMMY,
        /// <summary>
        /// TUTORIAl_01_PLAYER_01_DRAW_FIRST is 133, above TUTORIAL_01_END (10), so the first
        /// tutorial-1 player step by name compares greater than that tutorial's END.
        /// </summary>
        TUTORIAl_01_PLAYER_01_DRAW_FIRST,
        TUTORIAl_01_PLAYER_03_MULLIGUN_SELECT,
        TUTORIAl_01_PLAYER_04_MULIIGUN_OK,
        TUTORIAl_01_PLAYER_11_MAIN_END,
        TUTORIAl_01_ENEMY__12_DRAW,
        TUTORIAl_01_ENEMY__13_REBOOT,
        TUTORIAl_01_ENEMY__14_MAIN_END,
        TUTORIAl_01_PLAYER_15_DRAW,
        TUTORIAl_01_PLAYER_17_REBOOT,
        TUTORIAl_01_PLAYER_18_MAIN_SUMMON,
        TUTORIAl_01_PLAYER_19_OVERHEAT________WINDOW_END,
        TUTORIAl_01_PLAYER_22_MAIN_SUMMON_____WINDOW_END,
        /// <summary>
        /// TUTORIAL_01_END_DUMMY is 145 and is a separate member from TUTORIAL_01_END (10).
        /// </summary>
        TUTORIAL_01_END_DUMMY,
        TUTORIAl_02_PLAYER_08_DRAW________WINDOW_END,
        /// <summary>
        /// TUTORIAl_02_PLAYER_41_DRAW________WINDOW_END is 147, the last step, which makes MAX 148.
        /// </summary>
        TUTORIAl_02_PLAYER_41_DRAW________WINDOW_END,

        /// <summary>
        /// One past the last step, so it equals the number of steps.
        /// </summary>
        MAX,
    }


    /// <summary>
    /// Counted from 0, from Quadratic_IN 0 through SIN 7. GetEasing has cases for seven of the
    /// eight; SIN is the one without a case.
    /// </summary>
    public enum EASING
    {
        Quadratic_IN = 0,   // 緩やかにただ動く（線形補間みたいな感じ
        Quadratic_OUT,      // 勢いよく止まる
        Quartic_IN,
        Quartic_OUT,
        Quartic_IN_OUT,
        Exponential_IN,
        Exponential_OUT,
        SIN,                // sine

    }

    /// <summary>
    /// Returns start_ plus a share of end_ that grows from 0 to 1 as nowTime_ goes from 0 to
    /// endTime_, so end_ is the distance to travel, not the final value. With start_ 2 and end_ 3,
    /// the clamped cases give 5 at endTime_. endTime_ must be above 0: with 0, the clamped cases
    /// compute 0 / 0 and return NaN.
    /// </summary>
    public static float GetEasing(EASING easing_, float start_, float end_, float nowTime_, float endTime_) {

        // Stays 0 for any EASING value that has no case below, so such a call returns 0 rather
        // than start_.
        float ans = 0.0f;

        // Every case except Exponential_OUT first limits nowTime_ to endTime_ and then turns it
        // into a fraction t of the duration. Exponential_OUT computes its curve first and only
        // then swaps in the end value.
        switch (easing_) {

            case EASING.Quadratic_IN:
                // Clamps only from above. Past endTime_ the curve holds its end value, but a
                // negative nowTime_ is not raised to 0 and extrapolates before start_.
                nowTime_ = nowTime_ >= endTime_ ? endTime_ : nowTime_;
                // With nowTime_ 1.5 and endTime_ 3, t1 is 0.5. Once nowTime_ passes endTime_, the
                // clamp above keeps t1 at exactly 1.
                float t1 = nowTime_ / endTime_;
                // Halfway t1 is 0.5, so start_ 2 and end_ 4 give 4 * 0.25 + 2 = 3.
                ans = end_ * t1 * t1 + start_;
                break;

            case EASING.Quadratic_OUT:
                nowTime_ = nowTime_ >= endTime_ ? endTime_ : nowTime_;
                // At t2 1 the expression is -end_ * 1 * (1 - 2), which equals end_, so the clamped
                // end is exactly start_ + end_.
                float t2 = nowTime_ / endTime_;
                // Equal to end_ * (2t - t²), so halfway already covers 0.75 of end_. With start_ 2
                // and end_ 4 that is 5.
                ans = -end_ * t2 * (t2 - 2) + start_;
                break;

            case EASING.Quartic_IN:
                nowTime_ = nowTime_ >= endTime_ ? endTime_ : nowTime_;
                // At t3 1 the result is start_ + end_, and at t3 0 it is start_, so both ends
                // match Quadratic_IN and only the shape in between differs.
                float t3 = nowTime_ / endTime_;
                // Halfway covers only 0.5⁴ = 0.0625 of end_.
                ans = end_ * t3 * t3 * t3 * t3 + start_;
                break;

            case EASING.Quartic_OUT:
                // After the clamp t4 is at most 1, so the decrement below leaves it at most 0 and
                // the curve never goes past start_ + end_.
                nowTime_ = nowTime_ >= endTime_ ? endTime_ : nowTime_;
                float t4 = nowTime_ / endTime_;
                // Moves t into -1..0, so (t - 1)⁴ - 1 runs from 0 down to -1 and the negation
                // turns it into a rise from 0 to end_. Halfway gives 1 - 0.0625 = 0.9375 of end_.
                t4--;
                // At nowTime_ 0, t4 is -1 and (-1)^4 - 1 is 0, so the result is start_. At
                // endTime_, t4 is 0 and the bracket is -1, which gives start_ + end_.
                ans = -end_ * (t4 * t4 * t4 * t4 - 1) + start_;
                break;

            case EASING.Quartic_IN_OUT:
                // With endTime_ 4 and nowTime_ 1, t5 is 0.5 and the first branch gives end_ / 2 *
                // 0.0625, so start_ 0 and end_ 8 give 0.25.
                nowTime_ = nowTime_ >= endTime_ ? endTime_ : nowTime_;
                // Dividing by half the duration puts t5 in 0..2, and values below 1 are the first
                // half.
                float t5 = nowTime_ / (endTime_ / 2);
                // A t5 of exactly 1, the midpoint, takes the else branch. There t5 becomes -1,
                // Pow(-1, 4) - 2 is -1, and the result is start_ + end_ / 2, the value the first
                // branch approaches.
                if (t5 < 1) {
                    // The first half ends at end_ / 2 at the midpoint.
                    ans = end_ / 2 * Mathf.Pow(t5, 4) + start_;
                }
                else {
                    // Moves t5 into -1..0, so the second half runs from end_ / 2 at the midpoint
                    // to end_ at endTime_ and meets the first half without a jump.
                    t5 -= 2;
                    // At endTime_, t5 is 2 before the shift and 0 after it, so the bracket is -2
                    // and the result is start_ + end_.
                    ans = -end_ / 2 * (Mathf.Pow(t5, 4) - 2) + start_;
                }
                break;

            case EASING.Exponential_IN:
                // Clamping first keeps the exponent at or below 0, so the factor never exceeds 1
                // and the value stays at or below start_ + end_ when end_ is not negative.
                nowTime_ = nowTime_ >= endTime_ ? endTime_ : nowTime_;
                // At nowTime_ 0 the factor is 2^-10 = 1/1024, so the curve starts at start_ + end_
                // / 1024 rather than exactly at start_. It reaches start_ + end_ at endTime_.
                ans = end_ * Mathf.Pow(2, 10 * (nowTime_ / endTime_ - 1)) + start_;
                break;

            case EASING.Exponential_OUT:
                // nowTime_ is not clamped here. At endTime_ the formula alone gives start_ + end_
                // * 1023/1024, and halfway it gives 1 - 1/32 = 0.96875 of end_.
                float t6 = end_ * (-Mathf.Pow(2, -10 * nowTime_ / endTime_) + 1) + start_;
                // From endTime_ on, this case returns start_ + end_ in place of the formula.
                ans = nowTime_ >= endTime_ ? start_ + end_ : t6;
                break;

            default:
                break;
        }

        // Only the upper end is guarded: no case clamps a negative nowTime_. A negative end_
        // simply runs each curve downward from start_.
        return ans;
    }

    /// <summary>
    /// バトル用デバッグログ出力
    /// </summary>
    public static void BattleDebugLog(string log_text_) {
        // Logs only in development builds. ConnectControl.self is tested before its bochi field is
        // read, and && stops at a null, so a missing instance suppresses the log instead of
        // throwing. Messages sent before that instance exists are dropped.
        if (Debug.isDebugBuild && ConnectControl.self != null && !ConnectControl.self.bochi) {
            // Debug.Log receives the text unchanged. Nothing marks it as a battle message, so any
            // prefix has to be part of log_text_.
            Debug.Log(log_text_);
        }
    }



    //====================演出のアセット読み込みデータ==============


    /// <summary>
    /// カード演出読み込み登録
    /// </summary>
    public static List<TCGCommon.EFFECT_ID> GetGameStartLoadEffect() {
        // Builds the preload list in ascending id order. Only main ids come back; their parts are
        // added later by SetLoadEffect.
        List<TCGCommon.EFFECT_ID> eff_keys = new List<EFFECT_ID>();
        // MAX is 231, so only values 0 to 230 are visited. APPEAR_GAMECHANGER_027 to 038 (250 to
        // 261), APPEAR_NORMAL_020 to 022 (262 to 265) and every part id lie above that, so they
        // are never returned.
        int max = (int)TCGCommon.EFFECT_ID.MAX;
        // The scan always makes 231 passes, however many ids exist, and each pass does up to three
        // dictionary lookups.
        for (int i = 0; i < max; i++) {
            // Gaps in the numbering, such as 35 and 36, are still cast. They have no dictionary
            // entry and end up skipped.
            TCGCommon.EFFECT_ID eff_id = (TCGCommon.EFFECT_ID)i;
            // For i = 1 (ATTACK_NORMAL_001), effect_Times has 0.5 and effect_IsGame has true, so
            // the id is kept. For i = 52 (ATTACK_GAMECHANGER_NORMAL_016), neither table has an
            // entry, so load_effect stays false.
            bool load_effect = false;
            // Only presence is checked, so an effect_Times value of 0.0 still makes the id a
            // candidate.
            if (TCGCommon.effect_Times.ContainsKey(eff_id)) { load_effect = true; }
            // An effect_IsGame entry overrides the effect_Times check. false drops an id that
            // effect_Times lists, and true would add one that effect_Times lacks.
            // ATTACK_NORMAL_003 has a time of 0.5 but false here, so it is left out.
            if (TCGCommon.effect_IsGame.ContainsKey(eff_id)) { load_effect = TCGCommon.effect_IsGame[eff_id]; }
            // Each i is visited once, so no id is added twice.
            if (load_effect) { eff_keys.Add(eff_id); }
        }

        // An empty list when nothing qualifies, never null.
        return eff_keys;


    }
    /// <summary>
    /// 演出素材（パーツ含む）を読み込む
    /// </summary>
    /// <param name="eff_id_"></param>
    public static void SetLoadEffect(TCGCommon.EFFECT_ID eff_id_) {

        // Whether anything loads depends only on an asset name for the main id. effect_Times and
        // effect_IsGame play no part here.
        int main_num = TCGCommon.effect_AssetNames.ContainsKey(eff_id_) ? 1 : 0;

        // An id with no effect_PartsNum entry is treated as having no parts.
        int child_num = TCGCommon.effect_PartsNum.ContainsKey(eff_id_) ? TCGCommon.effect_PartsNum[eff_id_] : 0;

        // One slot for the main asset plus one per part. APPEAR_GAMECHANGER_009 (101) with 3 parts
        // gives a length of 4.
        string[] asset_name_s = new string[main_num + child_num];
        // If the main id has no asset name, nothing is requested, not even its parts.
        if (main_num > 0) {
            // Counts down, so parts are requested from the highest part number to the lowest and
            // the main asset comes last. For ATTACK_GAMECHANGER_NORMAL_012 (48), which has 2
            // parts, the order is 48002, 48001, then 48.
            for (int i = asset_name_s.Length - 1; i >= 0; i--) {
                //子オブジェクト→メインの順に設定する
                int set_num = i == 0 ? (int)eff_id_ : (int)eff_id_ * 1000 + i;
                // A part id is the main value times 1000 plus the part number, so STATUS_001 (65)
                // with part 1 becomes 65001, which is STATUS_001_001. The cast accepts any int, so
                // a number with no named member compiles here and only fails at the lookup below.
                TCGCommon.EFFECT_ID now_id = (TCGCommon.EFFECT_ID)set_num;
                // The indexer throws KeyNotFoundException when an id has no entry. Every part id
                // from 1 up to the parts count must therefore have an asset name.
                string asset_name = TCGCommon.effect_AssetNames[now_id];
                // Goes through DownLoadManager.self, so that instance must exist before any effect
                // is loaded.
                DownLoadManager.self.SetResource(asset_name
                    , DownLoadManager.ASSETTYPE.EFFECT
                    , DownLoadManager.SIZE.MAX
                    , DownLoadManager.PLACE.MAX
                    , DownLoadManager.VOICE.MAX);
            }

        }
    }


    /// <summary>
    /// Main ids are small numbers. Part k of main id n is numbered n * 1000 + k, with k counted
    /// from 1. SetLoadEffect finds parts by this rule alone, so a part's value must follow it
    /// whatever its name says.
    /// </summary>
    public enum EFFECT_ID {
        /// <summary>
        /// NONE has no entry in any effect table. The scan passes over 0, and SetLoadEffect with
        /// NONE requests nothing because effect_AssetNames has no name for it.
        /// </summary>
        NONE = 0,

        #region ユニット攻撃演出 (アタックエフェクト)

        /// <summary>
        /// ATTACK_NORMAL_001 to 034 are 1 to 34, each value equal to the number in its name. Each
        /// has an asset name, a time, a layer, an effect_IsGame flag and a sound entry.
        /// </summary>
        ATTACK_NORMAL_001 = 1,
        ATTACK_NORMAL_002 = 2,
        ATTACK_NORMAL_003 = 3,
        ATTACK_NORMAL_004 = 4,
        ATTACK_NORMAL_005 = 5,
        ATTACK_NORMAL_006 = 6,
        ATTACK_NORMAL_007 = 7,
        ATTACK_NORMAL_008 = 8,
        ATTACK_NORMAL_009 = 9,
        ATTACK_NORMAL_010 = 10,
        ATTACK_NORMAL_011 = 11,
        ATTACK_NORMAL_012 = 12,
        ATTACK_NORMAL_013 = 13,
        ATTACK_NORMAL_014 = 14,
        ATTACK_NORMAL_015 = 15,
        ATTACK_NORMAL_016 = 16,
        ATTACK_NORMAL_017 = 17,
        ATTACK_NORMAL_018 = 18,
        ATTACK_NORMAL_019 = 19,
        ATTACK_NORMAL_020 = 20,
        ATTACK_NORMAL_021 = 21,
        ATTACK_NORMAL_022 = 22,
        /// <summary>
        /// ATTACK_NORMAL_023 is the only ATTACK_NORMAL id with a part. Loading it requests 23001
        /// and then 23, while the other ATTACK_NORMAL ids request one asset each.
        /// </summary>
        ATTACK_NORMAL_023 = 23,
        /// <summary>
        /// Part 1 of ATTACK_NORMAL_023 (23 * 1000 + 1).
        /// </summary>
        ATTACK_NORMAL_023_001 = 23001,
        /// <summary>
        /// ATTACK_NORMAL_024 comes after the part member in the listing but is 24. Every member
        /// here has an explicit value, so its position in the source does not affect numbering.
        /// </summary>
        ATTACK_NORMAL_024 = 24,
        ATTACK_NORMAL_025 = 25,
        ATTACK_NORMAL_026 = 26,
        ATTACK_NORMAL_027 = 27,
        ATTACK_NORMAL_028 = 28,
        ATTACK_NORMAL_029 = 29,
        ATTACK_NORMAL_030 = 30,
        ATTACK_NORMAL_031 = 31,
        ATTACK_NORMAL_032 = 32,
        ATTACK_NORMAL_033 = 33,
        /// <summary>
        /// The ATTACK_NORMAL block ends at 34, and the game-changer block starts at 37.
        /// </summary>
        ATTACK_NORMAL_034 = 34,

        #endregion
        #region ゲームチェンジャー攻撃演出 (アタックエフェクト)

        /// <summary>
        /// Game-changer attacks 001 to 028 are 37 to 64, so each value is 36 plus the number in the
        /// name: 012 is 48 and 027 is 63.
        /// </summary>
        ATTACK_GAMECHANGER_NORMAL_001 = 37,
        ATTACK_GAMECHANGER_NORMAL_002 = 38,
        ATTACK_GAMECHANGER_NORMAL_002_001 = 38001,
        ATTACK_GAMECHANGER_NORMAL_003 = 39,
        ATTACK_GAMECHANGER_NORMAL_004 = 40,
        ATTACK_GAMECHANGER_NORMAL_005 = 41,
        ATTACK_GAMECHANGER_NORMAL_006 = 42,
        ATTACK_GAMECHANGER_NORMAL_007 = 43,
        ATTACK_GAMECHANGER_NORMAL_008 = 44,
        ATTACK_GAMECHANGER_NORMAL_009 = 45,
        ATTACK_GAMECHANGER_NORMAL_010 = 46,
        ATTACK_GAMECHANGER_NORMAL_011 = 47,
        ATTACK_GAMECHANGER_NORMAL_012 = 48,
        ATTACK_GAMECHANGER_NORMAL_012_001 = 48001,
        ATTACK_GAMECHANGER_NORMAL_012_002 = 48002,
        ATTACK_GAMECHANGER_NORMAL_013 = 49,
        ATTACK_GAMECHANGER_NORMAL_014 = 50,
        ATTACK_GAMECHANGER_NORMAL_014_001 = 50001,
        ATTACK_GAMECHANGER_NORMAL_015 = 51,
        /// <summary>
        /// ATTACK_GAMECHANGER_NORMAL_016 (52) has no entry in any effect table. The scan skips it,
        /// and SetLoadEffect with it requests nothing.
        /// </summary>
        ATTACK_GAMECHANGER_NORMAL_016 = 52,
        ATTACK_GAMECHANGER_NORMAL_017 = 53,
        ATTACK_GAMECHANGER_NORMAL_018 = 54,
        /// <summary>
        /// Despite the _002 suffix, this is 54 * 1000 + 1, part 1 of ATTACK_GAMECHANGER_NORMAL_018.
        /// SetLoadEffect goes by value, not by name.
        /// </summary>
        ATTACK_GAMECHANGER_NORMAL_018_002 = 54001,
        ATTACK_GAMECHANGER_NORMAL_019 = 55,
        ATTACK_GAMECHANGER_NORMAL_020 = 56,
        ATTACK_GAMECHANGER_NORMAL_021 = 57,
        /// <summary>
        /// effect_PartsNum gives ATTACK_GAMECHANGER_NORMAL_021 one part, so 57001 is requested and
        /// then 57.
        /// </summary>
        ATTACK_GAMECHANGER_NORMAL_021_001 = 57001,
        ATTACK_GAMECHANGER_NORMAL_022 = 58,
        ATTACK_GAMECHANGER_NORMAL_023 = 59,
        ATTACK_GAMECHANGER_NORMAL_024 = 60,
        ATTACK_GAMECHANGER_NORMAL_025 = 61,
        ATTACK_GAMECHANGER_NORMAL_026 = 62,
        ATTACK_GAMECHANGER_NORMAL_027 = 63,
        ATTACK_GAMECHANGER_NORMAL_027_001 = 63001,
        /// <summary>
        /// ATTACK_GAMECHANGER_NORMAL_028 is 64, the top of the first game-changer block, and the
        /// status block picks up at 65.
        /// </summary>
        ATTACK_GAMECHANGER_NORMAL_028 = 64,

        #endregion
        #region 攻撃演出　最大
        /// <summary>
        /// While main ids stay below 1000, every main and part id is below this value, so comparing
        /// an id against it does not tell attack ids from the rest. The same holds for STATEMAX,
        /// KEYWORDMAX, APPEARMAX, BLANK_MAX and POWER_OF_NATION_MAX.
        /// </summary>
        ATTACKMAX = 1000000,

        #endregion

        #region ステータス演出 (アップダウンエフェクト)

        /// <summary>
        /// STATUS_001 to STATUS_013 are 65 to 77, so each value is 64 plus the number in its name.
        /// Later STATUS ids are scattered: 014 is 152 and 015 is 176.
        /// </summary>
        STATUS_001 = 65,
        STATUS_001_001 = 65001,
        /// <summary>
        /// STATUS_002 has one part in effect_PartsNum, so SetLoadEffect requests 66001 and then 66,
        /// just as STATUS_001 gives 65001 and then 65.
        /// </summary>
        STATUS_002 = 66,
        STATUS_002_001 = 66001,
        STATUS_003 = 67,
        STATUS_004 = 68,
        STATUS_005 = 69,
        STATUS_006 = 70,
        STATUS_007 = 71,
        STATUS_008 = 72,
        STATUS_009 = 73,
        STATUS_010 = 74,
        STATUS_011 = 75,
        STATUS_012 = 76,
        STATUS_013 = 77,


        #endregion
        STATEMAX = 1000001,

#region キーワード演出 (キーワードエフェクト)

        /// <summary>
        /// KEYWORD_001 to KEYWORD_005 are 78 to 82, which is 77 plus the name's number. KEYWORD_006
        /// to 008 are scattered at 185, 214 and 215.
        /// </summary>
        KEYWORD_001 = 78,
        KEYWORD_002 = 79,
        KEYWORD_003 = 80,
        KEYWORD_004 = 81,
        KEYWORD_005 = 82,
        /// <summary>
        /// With two parts for KEYWORD_005, the request order is 82002, 82001, then 82.
        /// </summary>
        KEYWORD_005_001 = 82001,
        /// <summary>
        /// Value 82002, part 2 of KEYWORD_005. It is requested together with 82001 because
        /// effect_PartsNum gives KEYWORD_005 two parts.
        /// </summary>
        KEYWORD_005_001_U = 82002,
        #endregion

        KEYWORDMAX = 1000002,
        #region 自然環境関連
        /// <summary>
        /// Declared after KEYWORDMAX but numbered 185, between the soul level ids and the ability
        /// ids. Where a member sits in the source does not set its value.
        /// </summary>
        KEYWORD_006 = 185,
        #endregion

        #region 出現演出 (アップダウンエフェクト)

        /// <summary>
        /// APPEAR_UNIT_EFFECT_001, APPEAR_SPELL_EFFECT_001 and APPEAR_TRAP_EFFECT_001 are 83 to 85.
        /// effect_IsGame is true for the unit and spell ones and false for the trap one, so only 83
        /// and 84 come back from the start-of-game scan.
        /// </summary>
        APPEAR_UNIT_EFFECT_001 = 83,
        APPEAR_SPELL_EFFECT_001 = 84,
        APPEAR_TRAP_EFFECT_001 = 85,
        /// <summary>
        /// APPEAR_NORMAL_001 to 007 are 86 to 92, each 85 plus the name's number, and from 008 on
        /// the numbering jumps to 216. All APPEAR_NORMAL ids are false in effect_IsGame, so the
        /// scan leaves them out.
        /// </summary>
        APPEAR_NORMAL_001 = 86,
        APPEAR_NORMAL_002 = 87,
        APPEAR_NORMAL_003 = 88,
        APPEAR_NORMAL_004 = 89,
        APPEAR_NORMAL_005 = 90,
        APPEAR_NORMAL_006 = 91,
        APPEAR_NORMAL_007 = 92,
        /// <summary>
        /// APPEAR_NORMAL_008 to 012 are 216 to 220, each 208 plus the name's number. Only 008 has a
        /// part, so loading it requests 216001 and then 216.
        /// </summary>
        APPEAR_NORMAL_008 = 216,
        APPEAR_NORMAL_008_001 = 216001,
        APPEAR_NORMAL_009 = 217,
        APPEAR_NORMAL_010 = 218,
        APPEAR_NORMAL_011 = 219,
        APPEAR_NORMAL_012 = 220,

        /// <summary>
        /// APPEAR_NORMAL_020 is 262. Even if the scan reached this far, the false effect_IsGame
        /// entries for 020, 021_001, 021_002 and 022 would keep them out.
        /// </summary>
        APPEAR_NORMAL_020 = 262,
        /// <summary>
        /// A main id (263), not a part, despite the suffix. APPEAR_NORMAL_021_002 is likewise main
        /// id 265, and both lie above MAX.
        /// </summary>
        APPEAR_NORMAL_021_001 = 263,
        /// <summary>
        /// APPEAR_NORMAL_022 (264) sits between APPEAR_NORMAL_021_001 (263) and
        /// APPEAR_NORMAL_021_002 (265), so value order differs from name order here.
        /// </summary>
        APPEAR_NORMAL_022 = 264,
        APPEAR_NORMAL_021_002 = 265,
        /// <summary>
        /// Game-changer appear ids 001 to 016 are 93 to 108, each 92 plus the name's number.
        /// </summary>
        APPEAR_GAMECHANGER_001 = 93,
        /// <summary>
        /// This part's asset name, Eff_U_GAp_001_01, is also given to APPEAR_GAMECHANGER_027_001
        /// and APPEAR_GAMECHANGER_035_001, so the same name is requested through three different
        /// ids.
        /// </summary>
        APPEAR_GAMECHANGER_001_001 = 93001,
        APPEAR_GAMECHANGER_002 = 94,
        APPEAR_GAMECHANGER_002_001 = 94001,
        /// <summary>
        /// APPEAR_GAMECHANGER_002 has two parts, so the request order is 94002, 94001, then 94.
        /// </summary>
        APPEAR_GAMECHANGER_002_002 = 94002,
        APPEAR_GAMECHANGER_003 = 95,
        APPEAR_GAMECHANGER_004 = 96,
        APPEAR_GAMECHANGER_004_001 = 96001,
        APPEAR_GAMECHANGER_004_002 = 96002,
        APPEAR_GAMECHANGER_005 = 97,
        APPEAR_GAMECHANGER_006 = 98,
        APPEAR_GAMECHANGER_006_001 = 98001,
        APPEAR_GAMECHANGER_007 = 99,
        APPEAR_GAMECHANGER_007_001 = 99001,
        APPEAR_GAMECHANGER_007_002 = 99002,
        APPEAR_GAMECHANGER_008 = 100,
        APPEAR_GAMECHANGER_009 = 101,
        APPEAR_GAMECHANGER_009_001 = 101001,
        APPEAR_GAMECHANGER_009_002 = 101002,
        APPEAR_GAMECHANGER_009_003 = 101003,
        /// <summary>
        /// For APPEAR_GAMECHANGER_010 the asset names do not follow the id suffixes: the main id
        /// 102 maps to Eff_GAp_010_01 and part 102001 maps to Eff_U_GAp_010. Loading goes by id, so
        /// only the pairing in the dictionary matters.
        /// </summary>
        APPEAR_GAMECHANGER_010 = 102,
        APPEAR_GAMECHANGER_010_001 = 102001,
        APPEAR_GAMECHANGER_010_002 = 102002,
        APPEAR_GAMECHANGER_010_003 = 102003,
        APPEAR_GAMECHANGER_011 = 103,
        APPEAR_GAMECHANGER_011_001 = 103001,
        APPEAR_GAMECHANGER_011_002 = 103002,
        APPEAR_GAMECHANGER_012 = 104,
        APPEAR_GAMECHANGER_013 = 105,
        APPEAR_GAMECHANGER_013_001 = 105001,
        APPEAR_GAMECHANGER_014 = 106,
        APPEAR_GAMECHANGER_014_001 = 106001,
        /// <summary>
        /// APPEAR_GAMECHANGER_015 (107) is the only appear game-changer id set to true in
        /// effect_IsGame, so it is the one the scan returns. Its part 107001 is requested before
        /// 107.
        /// </summary>
        APPEAR_GAMECHANGER_015 = 107,
        APPEAR_GAMECHANGER_015_001 = 107001,
        APPEAR_GAMECHANGER_016 = 108,
        /// <summary>
        /// The _U suffix does not change the rule. 108001 is part 1 of APPEAR_GAMECHANGER_016, and
        /// with two parts the order is 108002, 108001, then 108.
        /// </summary>
        APPEAR_GAMECHANGER_016_001_U = 108001,
        APPEAR_GAMECHANGER_016_002 = 108002,
        /// <summary>
        /// APPEAR_GAMECHANGER_017 to 026 are 186 to 195, each 169 plus the name's number, placed
        /// right after KEYWORD_006 (185).
        /// </summary>
        APPEAR_GAMECHANGER_017 = 186,
        APPEAR_GAMECHANGER_017_001 = 186001,
        APPEAR_GAMECHANGER_018 = 187,
        APPEAR_GAMECHANGER_018_001 = 187001,
        APPEAR_GAMECHANGER_019 = 188,
        APPEAR_GAMECHANGER_020 = 189,
        APPEAR_GAMECHANGER_020_001 = 189001,
        APPEAR_GAMECHANGER_020_002 = 189002,
        APPEAR_GAMECHANGER_021 = 190,
        APPEAR_GAMECHANGER_022 = 191,
        APPEAR_GAMECHANGER_022_001 = 191001,
        APPEAR_GAMECHANGER_023 = 192,
        APPEAR_GAMECHANGER_023_001 = 192001,
        APPEAR_GAMECHANGER_024 = 193,
        APPEAR_GAMECHANGER_024_001 = 193001,
        APPEAR_GAMECHANGER_025 = 194,
        APPEAR_GAMECHANGER_025_001 = 194001,
        APPEAR_GAMECHANGER_026 = 195,
        /// <summary>
        /// APPEAR_GAMECHANGER_027 to 038 are 250 to 261, each 223 plus the name's number. These
        /// main ids lie above MAX, so they load only through an explicit SetLoadEffect call.
        /// </summary>
        APPEAR_GAMECHANGER_027 = 250,
        /// <summary>
        /// effect_PartsNum gives APPEAR_GAMECHANGER_027 one part, so SetLoadEffect with it requests
        /// 250001 and then 250.
        /// </summary>
        APPEAR_GAMECHANGER_027_001 = 250001,
        APPEAR_GAMECHANGER_028 = 251,
        APPEAR_GAMECHANGER_029 = 252,
        APPEAR_GAMECHANGER_030 = 253,
        APPEAR_GAMECHANGER_031 = 254,
        APPEAR_GAMECHANGER_032 = 255,
        APPEAR_GAMECHANGER_033 = 256,
        APPEAR_GAMECHANGER_034 = 257,
        APPEAR_GAMECHANGER_035 = 258,
        /// <summary>
        /// 258001 belongs to APPEAR_GAMECHANGER_035 in the same way and is requested before 258.
        /// </summary>
        APPEAR_GAMECHANGER_035_001 = 258001,
        APPEAR_GAMECHANGER_036 = 259,
        APPEAR_GAMECHANGER_037 = 260,
        APPEAR_GAMECHANGER_038 = 261,
        #endregion

        APPEARMAX = 1000003,

        #region 夜演出
        /// <summary>
        /// BLANK_SPECIAL_001 to 007 are 109 to 115 and 011 to 018 are 119 to 126, both 108 plus the
        /// name's number. 116 to 118 have no member; the scan casts them and finds no entries.
        /// </summary>
        BLANK_SPECIAL_001 = 109,
        BLANK_SPECIAL_002 = 110,
        BLANK_SPECIAL_003 = 111,
        BLANK_SPECIAL_004 = 112,
        BLANK_SPECIAL_005 = 113,
        BLANK_SPECIAL_006 = 114,
        BLANK_SPECIAL_007 = 115,

        /// <summary>
        /// Of the BLANK_SPECIAL ids, 004, 005, 007 and 018 are true in effect_IsGame, so only 112,
        /// 113, 115 and 126 come back from the scan.
        /// </summary>
        BLANK_SPECIAL_011 = 119,
        BLANK_SPECIAL_012 = 120,
        BLANK_SPECIAL_013 = 121,
        BLANK_SPECIAL_014 = 122,
        BLANK_SPECIAL_015 = 123,
        BLANK_SPECIAL_016 = 124,
        BLANK_SPECIAL_017 = 125,
        BLANK_SPECIAL_018 = 126,
        BLANK_MAX = 1000004,

        #endregion

        #region 国力
        /// <summary>
        /// The level-1 soul ids are 127 to 131 in the order LAPIS, UNION, TAOSIN, MAGNA, SHEDO.
        /// Level 2 starts at 133 and level 3 at 139, six apart, so level n of the country at place
        /// k (0 to 4) is 127 + 6 * (n - 1) + k. 132, 138 and 144 have no member.
        /// </summary>
        SOUL_LAPIS_01 = 127,
        SOUL_UNION_01 = 128,
        SOUL_TAOSIN_01 = 129,
        SOUL_MAGNA_01 = 130,
        SOUL_SHEDO_01 = 131,

        /// <summary>
        /// effect_PartParent puts every TAOSIN soul id on BOTTOM and the other four countries on
        /// TOP, at all three levels.
        /// </summary>
        SOUL_LAPIS_02 = 133,
        SOUL_UNION_02 = 134,
        SOUL_TAOSIN_02 = 135,
        SOUL_MAGNA_02 = 136,
        SOUL_SHEDO_02 = 137,

        /// <summary>
        /// Level-3 times are 2.0 except SOUL_UNION_03, which is 2.5; level 1 is 1.5 and level 2 is
        /// 1.8 for all five. Every soul id is false in effect_IsGame, so none comes from the scan.
        /// </summary>
        SOUL_LAPIS_03 = 139,
        SOUL_UNION_03 = 140,
        SOUL_TAOSIN_03 = 141,
        SOUL_MAGNA_03 = 142,
        SOUL_SHEDO_03 = 143,
        POWER_OF_NATION_MAX = 1000005,
        #endregion

        #region やり忘れリスト1
        /// <summary>
        /// ATTACK_GAMECHANGER_NORMAL_029 (145) and 030 (146) are main ids below MAX and true in
        /// effect_IsGame. The scan returns them, so their asset names load at game start.
        /// </summary>
        ATTACK_GAMECHANGER_NORMAL_029 = 145,
        ATTACK_GAMECHANGER_NORMAL_030 = 146,
        #endregion

        #region やり忘れリスト2
        /// <summary>
        /// STATUS_014 is 152; 147 to 151 have no member.
        /// </summary>
        STATUS_014 = 152,

        #endregion

        #region スペル魔法演出（追加）
        /// <summary>
        /// ATTACK_SPELL_001 to 015 are 155 to 169, each 154 plus the name's number, and all are
        /// true in effect_IsGame. 153, 154 and 170 have no member.
        /// </summary>
        ATTACK_SPELL_001 = 155,
        ATTACK_SPELL_002 = 156,
        ATTACK_SPELL_003 = 157,
        ATTACK_SPELL_004 = 158,
        ATTACK_SPELL_005 = 159,
        ATTACK_SPELL_006 = 160,
        /// <summary>
        /// ATTACK_SPELL_006 has one part, so 160001 is requested and then 160.
        /// </summary>
        ATTACK_SPELL_006_001 = 160001,
        ATTACK_SPELL_007 = 161,
        ATTACK_SPELL_008 = 162,
        ATTACK_SPELL_009 = 163,
        ATTACK_SPELL_010 = 164,
        ATTACK_SPELL_011 = 165,
        ATTACK_SPELL_012 = 166,
        ATTACK_SPELL_013 = 167,
        ATTACK_SPELL_014 = 168,
        ATTACK_SPELL_015 = 169,
        #endregion
        #region バッドステータス演出
        /// <summary>
        /// STATUS_BAD_001 to 005 are 171 to 175, each 170 plus the name's number, followed by
        /// STATUS_015 (176) and STATUS_016 (177).
        /// </summary>
        STATUS_BAD_001 = 171,
        STATUS_BAD_002 = 172,
        STATUS_BAD_003 = 173,
        STATUS_BAD_004 = 174,
        STATUS_BAD_005 = 175,

        STATUS_015 = 176,

        STATUS_016 = 177,


        #endregion

        #region ソウルレベル演出
        /// <summary>
        /// SOUL_LV1 to SOUL_LV3 are 178 to 180. Their effect_Times entries are 0.0 and their
        /// effect_IsGame entries are true, so the scan keeps them despite the zero time.
        /// </summary>
        SOUL_LV1 = 178,
        SOUL_LV2 = 179,
        SOUL_LV3 = 180,
        #endregion

        #region やり忘れリスト3
        /// <summary>
        /// ATTACK_GAMECHANGER_NORMAL_031 (181) has an asset name, a time, a layer and an
        /// effect_IsGame flag but no effect_Se entry, unlike 029, 030 and 032.
        /// </summary>
        ATTACK_GAMECHANGER_NORMAL_031 = 181,
        #endregion

        #region 詳細パネルがあるが最近見なかったパーツ
        /// <summary>
        /// STATUS_017 to 019 are 182 to 184, and all three are true in effect_IsGame, so the scan
        /// returns them.
        /// </summary>
        STATUS_017 = 182,
        STATUS_018 = 183,
        STATUS_019 = 184,

        // アビリティ
        ATTACK_GAMECHANGER_NORMAL_032 = 196,
        /// <summary>
        /// ATTACK_GAMECHANGER_NORMAL_032 to 038 are 196 to 202. Among 032 to 041, only 034 is true
        /// in effect_IsGame, so it is the one the scan returns.
        /// </summary>
        ATTACK_GAMECHANGER_NORMAL_033 = 197,
        /// <summary>
        /// When ATTACK_GAMECHANGER_NORMAL_033 is loaded, 197001 is requested before 197.
        /// </summary>
        ATTACK_GAMECHANGER_NORMAL_033_001 = 197001,
        ATTACK_GAMECHANGER_NORMAL_034 = 198,
        ATTACK_GAMECHANGER_NORMAL_035 = 199,
        ATTACK_GAMECHANGER_NORMAL_036 = 200,
        ATTACK_GAMECHANGER_NORMAL_037 = 201,
        ATTACK_GAMECHANGER_NORMAL_037_001 = 201001,
        /// <summary>
        /// 201002 has no asset name. ATTACK_GAMECHANGER_NORMAL_037 has one part in effect_PartsNum,
        /// so only 201001 is requested. Raising that count to 2 would make SetLoadEffect throw on
        /// 201002.
        /// </summary>
        ATTACK_GAMECHANGER_NORMAL_037_002 = 201002,
        ATTACK_GAMECHANGER_NORMAL_038 = 202,
        /// <summary>
        /// 039, 040 and 041 jump to 227, 229 and 230. Since MAX is 231, 230 is the largest value
        /// the scan reaches.
        /// </summary>
        ATTACK_GAMECHANGER_NORMAL_039 = 227,
        ATTACK_GAMECHANGER_NORMAL_040 = 229,
        ATTACK_GAMECHANGER_NORMAL_041 = 230,

        // スペルアビリティ
        ATTACK_SPELL_016 = 203,
        /// <summary>
        /// ATTACK_SPELL_016 to 024 are 203 to 211, each 187 plus the name's number. All nine are
        /// false in effect_IsGame, so none comes from the scan.
        /// </summary>
        ATTACK_SPELL_017 = 204,
        ATTACK_SPELL_018 = 205,
        ATTACK_SPELL_019 = 206,
        ATTACK_SPELL_020 = 207,
        ATTACK_SPELL_021 = 208,
        ATTACK_SPELL_022 = 209,
        ATTACK_SPELL_023 = 210,
        ATTACK_SPELL_024 = 211,
        /// <summary>
        /// Value 211001, part 1 of ATTACK_SPELL_024, despite the _002 suffix.
        /// </summary>
        ATTACK_SPELL_024_002 = 211001,

        /// <summary>
        /// DUMMY_00 to DUMMY_03 (212, 222, 225, 228) have no entry in any effect table. The scan
        /// skips them, and SetLoadEffect with any of them requests nothing.
        /// </summary>
        DUMMY_00 = 212,
        /// <summary>
        /// STATUS_021 is 213, next to KEYWORD_007 (214) and KEYWORD_008 (215). STATUS_022 to 025
        /// continue at 221, 223, 224 and 226.
        /// </summary>
        STATUS_021 = 213,
        KEYWORD_007 = 214,
        KEYWORD_008 = 215,

        STATUS_022 = 221,
        DUMMY_01 = 222,
        STATUS_023 = 223,
        STATUS_024 = 224,
        DUMMY_02 = 225,
        STATUS_025 = 226,
        DUMMY_03 = 228,
        #endregion

        /// <summary>
        /// SetLoadEffect multiplies by a literal 1000, not by this member, so changing it does not
        /// move part ids. Every part id is at least 1001.
        /// </summary>
        PARTS_START = 1000,

        /// <summary>
        /// This is the bound of GetGameStartLoadEffect's scan, not the largest value. Ids 250 to
        /// 265 and all part ids lie above it.
        /// </summary>
        MAX = 231,

    }


    // ===================各パーツの演出時間===================


    public static readonly Dictionary<EFFECT_ID, string> effect_AssetNames = new Dictionary<EFFECT_ID, string>()
    {
        {EFFECT_ID.ATTACK_NORMAL_001 , "Eff_At_001zang" },
        {EFFECT_ID.ATTACK_NORMAL_002 , "Eff_At_002zang" },
        {EFFECT_ID.ATTACK_NORMAL_003 , "Eff_At_003tuki" },
        {EFFECT_ID.ATTACK_NORMAL_004 , "Eff_At_004tuki" },
        {EFFECT_ID.ATTACK_NORMAL_005 , "Eff_At_005blow" },
        {EFFECT_ID.ATTACK_NORMAL_006 , "Eff_At_006blow" },
        {EFFECT_ID.ATTACK_NORMAL_007 , "Eff_At_007nuti" },
        {EFFECT_ID.ATTACK_NORMAL_008 , "Eff_At_008nuti" },
        {EFFECT_ID.ATTACK_NORMAL_009 , "Eff_At_009scra" },
        {EFFECT_ID.ATTACK_NORMAL_010 , "Eff_At_010scra" },
        {EFFECT_ID.ATTACK_NORMAL_011 , "Eff_At_011bite" },
        {EFFECT_ID.ATTACK_NORMAL_012 , "Eff_At_012bite" },
        {EFFECT_ID.ATTACK_NORMAL_013 , "Eff_At_013shoo" },
        {EFFECT_ID.ATTACK_NORMAL_014 , "Eff_At_014shoo" },
        {EFFECT_ID.ATTACK_NORMAL_015 , "Eff_At_015beam" },
        {EFFECT_ID.ATTACK_NORMAL_016 , "Eff_At_016beam" },
        {EFFECT_ID.ATTACK_NORMAL_017 , "Eff_At_017arro" },
        {EFFECT_ID.ATTACK_NORMAL_018 , "Eff_At_018arro" },
        {EFFECT_ID.ATTACK_NORMAL_019 , "Eff_At_019expl" },
        {EFFECT_ID.ATTACK_NORMAL_020 , "Eff_At_020expl" },
        {EFFECT_ID.ATTACK_NORMAL_021 , "Eff_At_021pois" },
        {EFFECT_ID.ATTACK_NORMAL_022 , "Eff_At_022pois" },
        {EFFECT_ID.ATTACK_NORMAL_023 , "Eff_At_023fire" },
        {EFFECT_ID.ATTACK_NORMAL_023_001 , "Eff_At_023fire_01" },
        {EFFECT_ID.ATTACK_NORMAL_024 , "Eff_At_024fire" },
        {EFFECT_ID.ATTACK_NORMAL_025 , "Eff_At_025ice" },
        {EFFECT_ID.ATTACK_NORMAL_026 , "Eff_At_026ice" },
        {EFFECT_ID.ATTACK_NORMAL_027 , "Eff_At_027turn" },
        {EFFECT_ID.ATTACK_NORMAL_028 , "Eff_At_028turn" },
        {EFFECT_ID.ATTACK_NORMAL_029 , "Eff_At_029thun" },
        {EFFECT_ID.ATTACK_NORMAL_030 , "Eff_At_030thun" },
        {EFFECT_ID.ATTACK_NORMAL_031 , "Eff_At_031light" },
        {EFFECT_ID.ATTACK_NORMAL_032 , "Eff_At_032light" },
        {EFFECT_ID.ATTACK_NORMAL_033 , "Eff_At_033dark" },
        {EFFECT_ID.ATTACK_NORMAL_034 , "Eff_At_034dark" },

        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_001 , "Eff_GAt_001" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_002 , "Eff_GAt_002_02" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_002_001 , "Eff_GAt_002_01" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_003 , "Eff_GAt_003" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_004 , "Eff_GAt_004" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_005 , "Eff_GAt_005" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_006 , "Eff_GAt_006" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_007 , "Eff_GAt_007" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_008 , "Eff_GAt_008" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_009 , "Eff_GAt_009" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_010 , "Eff_GAt_010" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_011 , "Eff_GAt_011" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_012 , "Eff_GAt_012" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_012_001 , "Eff_GAt_012_01" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_012_002 , "Eff_GAt_012_02" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_013 , "Eff_GAt_013" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_014 , "Eff_GAt_014" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_014_001 , "Eff_GAt_014_01" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_015 , "Eff_GAt_015" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_017 , "Eff_GAt_017" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_018 , "Eff_GAt_018" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_018_002 , "Eff_GAt_018_02" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_019 , "Eff_GAt_019" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_020 , "Eff_GAt_020" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_021 , "Eff_GAt_021" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_021_001 , "Eff_GAt_021_01" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_022 , "Eff_GAt_022" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_023 , "Eff_GAt_023" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_024 , "Eff_GAt_024" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_025 , "Eff_GAt_025" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_026 , "Eff_GAt_026" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_027 , "Eff_GAt_027" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_027_001 , "Eff_GAt_027_01" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_028 , "Eff_GAt_028" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_029 , "Eff_GAt_002_01" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_030 , "Eff_GAt_018_02" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_031 , "Eff_GAt_029" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_032 , "Eff_GAt_030" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_033 , "Eff_GAt_031" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_033_001 , "Eff_GAt_031_001" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_034 , "Eff_GAt_032" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_035 , "Eff_GAt_033_01" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_036 , "Eff_GAt_034" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_037 , "Eff_GAt_035_001" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_037_001 , "Eff_GAt_035_002" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_038 , "Eff_GAt_036" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_039 , "Eff_GAt_037" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_040 , "Eff_GAt_039" },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_041 , "Eff_GAt_040" },

        {EFFECT_ID.STATUS_001 , "Eff_Sta_001up" },
        {EFFECT_ID.STATUS_001_001 , "Eff_Sta_001up_02" },
        {EFFECT_ID.STATUS_002 , "Eff_Sta_002down" },
        {EFFECT_ID.STATUS_002_001 , "Eff_Sta_002down_02" },
        {EFFECT_ID.STATUS_003 , "Eff_Sta_003chan" },
        {EFFECT_ID.STATUS_004 , "Eff_Sta_004reco" },
        {EFFECT_ID.STATUS_005 , "Eff_Sta_005reco" },
        {EFFECT_ID.STATUS_006 , "Eff_Sta_006dama" },
        {EFFECT_ID.STATUS_007 , "Eff_Sta_007dest" },
        {EFFECT_ID.STATUS_008 , "Eff_Sta_008viru" },
        {EFFECT_ID.STATUS_009 , "Eff_Sta_009cont" },
        {EFFECT_ID.STATUS_010 , "Eff_Sta_010tran" },
        {EFFECT_ID.STATUS_011 , "Eff_Sta_011coll" },
        {EFFECT_ID.STATUS_012 , "Eff_Sta_012deni" },
        {EFFECT_ID.STATUS_013 , "Eff_Sta_013spec" },

        {EFFECT_ID.STATUS_014 , "Eff_U_Sta_014over" },

        {EFFECT_ID.STATUS_015 , "Eff_damage_001_box" },
        {EFFECT_ID.STATUS_016 , "Eff_shc_001_wave" },
        {EFFECT_ID.STATUS_017 , "Eff_damage_002_box" },
        {EFFECT_ID.STATUS_018 , "Eff_win_effect_001" },
        {EFFECT_ID.STATUS_019 , "Eff_win_effect_002" },



        {EFFECT_ID.STATUS_BAD_001 , "Eff_badST_001" },
        {EFFECT_ID.STATUS_BAD_002 , "Eff_badST_002" },
        {EFFECT_ID.STATUS_BAD_003 , "Eff_badST_003" },
        {EFFECT_ID.STATUS_BAD_004 , "Eff_badST_004" },
        {EFFECT_ID.STATUS_BAD_005 , "Eff_badST_005" },
        {EFFECT_ID.STATUS_021 , "Eff_badST_006" },
        {EFFECT_ID.STATUS_022 , "Eff_Sta_014change" },
        {EFFECT_ID.STATUS_023 , "Eff_badST_008" },
        {EFFECT_ID.STATUS_024 , "Eff_badST_009" },
        {EFFECT_ID.STATUS_025 , "Eff_Sta_015nosoul" },


        {EFFECT_ID.KEYWORD_001 , "Eff_Key_001guar" },
        {EFFECT_ID.KEYWORD_002 , "Eff_Key_002impa" },
        {EFFECT_ID.KEYWORD_003 , "Eff_Key_003shad" },
        {EFFECT_ID.KEYWORD_004 , "Eff_Key_004char" },
        {EFFECT_ID.KEYWORD_005 , "Eff_Key_005over" },
        {EFFECT_ID.KEYWORD_005_001 , "Eff_Key_005over_01" },
        {EFFECT_ID.KEYWORD_005_001_U , "Eff_U_Key_005over" },
        {EFFECT_ID.KEYWORD_006 , "Eff_U_Sta_015bost" },
        {EFFECT_ID.KEYWORD_007 , "Eff_Key_006shad" },
        {EFFECT_ID.KEYWORD_008 , "Eff_Key_007char" },



        {EFFECT_ID.APPEAR_UNIT_EFFECT_001 , "Eff_EAp_001unit" },
        {EFFECT_ID.APPEAR_SPELL_EFFECT_001 , "Eff_EAp_002spel" },
        {EFFECT_ID.APPEAR_TRAP_EFFECT_001 , "Eff_EAp_003trap" },
        {EFFECT_ID.APPEAR_NORMAL_001 , "Eff_U_OAp_001circ" },
        {EFFECT_ID.APPEAR_NORMAL_002 , "Eff_OAp_002pain" },
        {EFFECT_ID.APPEAR_NORMAL_003 , "Eff_OAp_003mach" },
        {EFFECT_ID.APPEAR_NORMAL_004 , "Eff_OAp_004quic" },
        {EFFECT_ID.APPEAR_NORMAL_005 , "Eff_U_OAp_005crat" },
        {EFFECT_ID.APPEAR_NORMAL_006 , "Eff_OAp_006fog" },
        {EFFECT_ID.APPEAR_NORMAL_007 , "Eff_OAp_007lig" },
        {EFFECT_ID.APPEAR_NORMAL_008 , "Eff_OAp_008merge_001" },
        {EFFECT_ID.APPEAR_NORMAL_008_001 , "Eff_U_OAp_008merge_002" },
        {EFFECT_ID.APPEAR_NORMAL_009 , "Eff_OAp_009weapon" },
        {EFFECT_ID.APPEAR_NORMAL_010 , "Eff_OAp_010holy" },
        {EFFECT_ID.APPEAR_NORMAL_011 , "Eff_OAp_011dark" },
        {EFFECT_ID.APPEAR_NORMAL_012 , "Eff_OAp_012wind" },

        {EFFECT_ID.APPEAR_NORMAL_020 , "Eff_OAp_020StartOver" },
        {EFFECT_ID.APPEAR_NORMAL_021_001 , "Eff_OAp_021Light_1" },
        {EFFECT_ID.APPEAR_NORMAL_021_002 , "Eff_OAp_021Light_2" },
        {EFFECT_ID.APPEAR_NORMAL_022 , "Eff_OAp_022ReversalOfFate" },

        {EFFECT_ID.APPEAR_GAMECHANGER_001 , "Eff_GAp_001" },
        {EFFECT_ID.APPEAR_GAMECHANGER_001_001 , "Eff_U_GAp_001_01" },
        {EFFECT_ID.APPEAR_GAMECHANGER_002 , "Eff_GAp_002" },
        {EFFECT_ID.APPEAR_GAMECHANGER_002_001 , "Eff_GAp_002_01" },
        {EFFECT_ID.APPEAR_GAMECHANGER_002_002 , "Eff_GAp_002_02" },
        {EFFECT_ID.APPEAR_GAMECHANGER_003 , "Eff_GAp_003" },
        {EFFECT_ID.APPEAR_GAMECHANGER_004 , "Eff_GAp_004" },
        {EFFECT_ID.APPEAR_GAMECHANGER_004_001 , "Eff_GAp_004_01" },
        {EFFECT_ID.APPEAR_GAMECHANGER_004_002 , "Eff_GAp_004_02" },
        {EFFECT_ID.APPEAR_GAMECHANGER_005 , "Eff_GAp_005" },
        {EFFECT_ID.APPEAR_GAMECHANGER_006 , "Eff_GAp_006" },
        {EFFECT_ID.APPEAR_GAMECHANGER_006_001 , "Eff_GAp_006_01" },
        {EFFECT_ID.APPEAR_GAMECHANGER_007 , "Eff_GAp_007" },
        {EFFECT_ID.APPEAR_GAMECHANGER_007_001 , "Eff_GAp_007_01" },
        {EFFECT_ID.APPEAR_GAMECHANGER_007_002 , "Eff_GAp_007_02" },
        {EFFECT_ID.APPEAR_GAMECHANGER_008 , "Eff_GAp_008" },
        {EFFECT_ID.APPEAR_GAMECHANGER_009 , "Eff_GAp_009" },
        {EFFECT_ID.APPEAR_GAMECHANGER_009_001 , "Eff_GAp_009_01" },
        {EFFECT_ID.APPEAR_GAMECHANGER_009_002 , "Eff_GAp_009_02" },
        {EFFECT_ID.APPEAR_GAMECHANGER_009_003 , "Eff_GAp_009_03" },
        {EFFECT_ID.APPEAR_GAMECHANGER_010 , "Eff_GAp_010_01" },
        {EFFECT_ID.APPEAR_GAMECHANGER_010_001 , "Eff_U_GAp_010" },
        {EFFECT_ID.APPEAR_GAMECHANGER_010_002 , "Eff_GAp_010_02" },
        {EFFECT_ID.APPEAR_GAMECHANGER_010_003 , "Eff_GAp_010_03" },
        {EFFECT_ID.APPEAR_GAMECHANGER_011 , "Eff_GAp_011" },
        {EFFECT_ID.APPEAR_GAMECHANGER_011_001 , "Eff_GAp_011_01" },
        {EFFECT_ID.APPEAR_GAMECHANGER_011_002 , "Eff_GAp_011_02" },
        {EFFECT_ID.APPEAR_GAMECHANGER_012 , "Eff_GAp_012" },
        {EFFECT_ID.APPEAR_GAMECHANGER_013 , "Eff_GAp_013_01" },
        {EFFECT_ID.APPEAR_GAMECHANGER_013_001 , "Eff_U_GAp_013" },
        {EFFECT_ID.APPEAR_GAMECHANGER_014 , "Eff_GAp_014_01" },
        {EFFECT_ID.APPEAR_GAMECHANGER_014_001 , "Eff_U_GAp_014" },
        {EFFECT_ID.APPEAR_GAMECHANGER_015 , "Eff_GAp_015" },
        {EFFECT_ID.APPEAR_GAMECHANGER_015_001 , "Eff_GAp_015_01" },
        {EFFECT_ID.APPEAR_GAMECHANGER_016 , "Eff_GAp_016" },
        {EFFECT_ID.APPEAR_GAMECHANGER_016_001_U , "Eff_U_GAp_016_01" },
        {EFFECT_ID.APPEAR_GAMECHANGER_016_002 , "Eff_GAp_016_02" },
        {EFFECT_ID.APPEAR_GAMECHANGER_017 , "Eff_GAp_017" },
        {EFFECT_ID.APPEAR_GAMECHANGER_017_001 , "Eff_U_GAp_017" },
        {EFFECT_ID.APPEAR_GAMECHANGER_018 , "Eff_GAp_018" },
        {EFFECT_ID.APPEAR_GAMECHANGER_018_001 , "Eff_U_GAp_018" },
        {EFFECT_ID.APPEAR_GAMECHANGER_019 , "Eff_GAp_019" },
        {EFFECT_ID.APPEAR_GAMECHANGER_020 , "Eff_GAp_020_001" },
        {EFFECT_ID.APPEAR_GAMECHANGER_020_001 , "Eff_U_GAp_020_002" },
        {EFFECT_ID.APPEAR_GAMECHANGER_020_002 , "Eff_GAp_020_003" },
        {EFFECT_ID.APPEAR_GAMECHANGER_021 , "Eff_GAp_021" },
        {EFFECT_ID.APPEAR_GAMECHANGER_022 , "Eff_GAp_022" },
        {EFFECT_ID.APPEAR_GAMECHANGER_022_001 , "Eff_GAp_022_001" },
        {EFFECT_ID.APPEAR_GAMECHANGER_023 , "Eff_GAp_023" },
        {EFFECT_ID.APPEAR_GAMECHANGER_023_001 , "Eff_U_GAp_023" },
        {EFFECT_ID.APPEAR_GAMECHANGER_024 , "Eff_GAp_024" },
        {EFFECT_ID.APPEAR_GAMECHANGER_024_001 , "Eff_U_GAp_024" },
        {EFFECT_ID.APPEAR_GAMECHANGER_025 , "Eff_GAp_025" },
        {EFFECT_ID.APPEAR_GAMECHANGER_025_001 , "Eff_GAp_025_001" },
        {EFFECT_ID.APPEAR_GAMECHANGER_026 , "Eff_GAp_026" },
        {EFFECT_ID.APPEAR_GAMECHANGER_027 , "Eff_GAp_027" },
        {EFFECT_ID.APPEAR_GAMECHANGER_027_001 , "Eff_U_GAp_001_01" },
        {EFFECT_ID.APPEAR_GAMECHANGER_028 , "Eff_GAp_028" },
        {EFFECT_ID.APPEAR_GAMECHANGER_029 , "Eff_GAp_029" },
        {EFFECT_ID.APPEAR_GAMECHANGER_030 , "Eff_GAp_030" },
        {EFFECT_ID.APPEAR_GAMECHANGER_031 , "Eff_GAp_031" },
        {EFFECT_ID.APPEAR_GAMECHANGER_032 , "Eff_GAp_032" },
        {EFFECT_ID.APPEAR_GAMECHANGER_033 , "Eff_GAp_033" },
        {EFFECT_ID.APPEAR_GAMECHANGER_034 , "Eff_GAp_034" },
        {EFFECT_ID.APPEAR_GAMECHANGER_035 , "Eff_GAp_035" },
        {EFFECT_ID.APPEAR_GAMECHANGER_035_001 , "Eff_U_GAp_001_01" },
        {EFFECT_ID.APPEAR_GAMECHANGER_036 , "Eff_GAp_036" },
        {EFFECT_ID.APPEAR_GAMECHANGER_037 , "Eff_GAp_037" },
        {EFFECT_ID.APPEAR_GAMECHANGER_038 , "Eff_GAp_038" },


        {EFFECT_ID.BLANK_SPECIAL_001 , "Eff_Bla_001smok" },
        {EFFECT_ID.BLANK_SPECIAL_002 , "Eff_Bla_002shie" },
        {EFFECT_ID.BLANK_SPECIAL_003 , "Eff_Bla_003fire" },
        {EFFECT_ID.BLANK_SPECIAL_004 , "Eff_Bla_004conc" },
        {EFFECT_ID.BLANK_SPECIAL_005 , "Eff_Bla_005fire" },
        {EFFECT_ID.BLANK_SPECIAL_006 , "Eff_Bla_006spid" },
        {EFFECT_ID.BLANK_SPECIAL_007 , "Eff_Bla_007spea" },
        {EFFECT_ID.BLANK_SPECIAL_011 , "Eff_Bla_011copp" },
        {EFFECT_ID.BLANK_SPECIAL_012 , "Eff_Bla_012silv" },
        {EFFECT_ID.BLANK_SPECIAL_013 , "Eff_Bla_013gold" },
        {EFFECT_ID.BLANK_SPECIAL_014 , "Eff_Bla_014red" },
        {EFFECT_ID.BLANK_SPECIAL_015 , "Eff_Bla_015gree" },
        {EFFECT_ID.BLANK_SPECIAL_016 , "Eff_Bla_016blue" },
        {EFFECT_ID.BLANK_SPECIAL_017 , "Eff_Bla_017purp" },
        {EFFECT_ID.BLANK_SPECIAL_018 , "Eff_Bla_018expl" },

        {EFFECT_ID.SOUL_LAPIS_01 , "Eff_Pon_001japa" },
        {EFFECT_ID.SOUL_UNION_01 , "Eff_Pon_002usa" },
        {EFFECT_ID.SOUL_TAOSIN_01 , "Eff_Pon_003cha" },
        {EFFECT_ID.SOUL_MAGNA_01 , "Eff_Pon_004eu" },
        {EFFECT_ID.SOUL_SHEDO_01 , "Eff_Pon_005ind" },

        {EFFECT_ID.SOUL_LAPIS_02 , "Eff_Pon_001japa_02" },
        {EFFECT_ID.SOUL_UNION_02 , "Eff_Pon_002usa_02" },
        {EFFECT_ID.SOUL_TAOSIN_02 , "Eff_Pon_003cha_02" },
        {EFFECT_ID.SOUL_MAGNA_02 , "Eff_Pon_004eu_02" },
        {EFFECT_ID.SOUL_SHEDO_02 , "Eff_Pon_005ind_02" },

        {EFFECT_ID.SOUL_LAPIS_03 , "Eff_Pon_001japa_03" },
        {EFFECT_ID.SOUL_UNION_03 , "Eff_Pon_002usa_03" },
        {EFFECT_ID.SOUL_TAOSIN_03 , "Eff_Pon_003cha_03" },
        {EFFECT_ID.SOUL_MAGNA_03 , "Eff_Pon_004eu_03" },
        {EFFECT_ID.SOUL_SHEDO_03 , "Eff_Pon_005ind_03" },

        {EFFECT_ID.ATTACK_SPELL_001 , "Eff_SAt_001" },
        {EFFECT_ID.ATTACK_SPELL_002 , "Eff_SAt_002" },
        {EFFECT_ID.ATTACK_SPELL_003 , "Eff_SAt_003" },
        {EFFECT_ID.ATTACK_SPELL_004 , "Eff_SAt_004" },
        {EFFECT_ID.ATTACK_SPELL_005 , "Eff_SAt_005" },
        {EFFECT_ID.ATTACK_SPELL_006 , "Eff_SAt_006" },
        {EFFECT_ID.ATTACK_SPELL_006_001 , "Eff_SAt_006_01" },
        {EFFECT_ID.ATTACK_SPELL_007 , "Eff_SAt_007" },
        {EFFECT_ID.ATTACK_SPELL_008 , "Eff_SAt_008" },
        {EFFECT_ID.ATTACK_SPELL_009 , "Eff_SAt_009" },
        {EFFECT_ID.ATTACK_SPELL_010 , "Eff_SAt_010" },
        {EFFECT_ID.ATTACK_SPELL_011 , "Eff_SAt_011" },
        {EFFECT_ID.ATTACK_SPELL_012 , "Eff_SAt_012" },
        {EFFECT_ID.ATTACK_SPELL_013 , "Eff_SAt_013" },
        {EFFECT_ID.ATTACK_SPELL_014 , "Eff_SAt_014" },
        {EFFECT_ID.ATTACK_SPELL_015 , "Eff_SAt_015" },
        {EFFECT_ID.ATTACK_SPELL_016 , "Eff_SAt_016" },
        {EFFECT_ID.ATTACK_SPELL_017 , "Eff_SAt_017" },
        {EFFECT_ID.ATTACK_SPELL_018 , "Eff_SAt_018" },
        {EFFECT_ID.ATTACK_SPELL_019 , "Eff_SAt_019" },
        {EFFECT_ID.ATTACK_SPELL_020 , "Eff_SAt_020" },
        {EFFECT_ID.ATTACK_SPELL_021 , "Eff_SAt_021" },
        {EFFECT_ID.ATTACK_SPELL_022 , "Eff_SAt_022" },
        {EFFECT_ID.ATTACK_SPELL_023 , "Eff_SAt_023" },
        {EFFECT_ID.ATTACK_SPELL_024 , "Eff_SAt_024_001" },
        {EFFECT_ID.ATTACK_SPELL_024_002 , "Eff_SAt_024_002" },

        {EFFECT_ID.SOUL_LV1 , "Eff_Soul_001" },
        {EFFECT_ID.SOUL_LV2 , "Eff_Soul_002" },
        {EFFECT_ID.SOUL_LV3 , "Eff_Soul_003" },

    };

    /// <summary>
    /// Keys are main ids only. GetGameStartLoadEffect checks presence, not the value, so a 0.0
    /// entry still makes an id a preload candidate unless effect_IsGame says false.
    /// </summary>
    public static readonly Dictionary<EFFECT_ID, float> effect_Times = new Dictionary<EFFECT_ID, float>()
    {
        {EFFECT_ID.ATTACK_NORMAL_001 , 0.5f },
        {EFFECT_ID.ATTACK_NORMAL_002 , 1.5f },
        {EFFECT_ID.ATTACK_NORMAL_003 , 0.5f },
        {EFFECT_ID.ATTACK_NORMAL_004 , 0.5f },
        {EFFECT_ID.ATTACK_NORMAL_005 , 1.0f },
        {EFFECT_ID.ATTACK_NORMAL_006 , 0.5f },
        {EFFECT_ID.ATTACK_NORMAL_007 , 0.5f },
        {EFFECT_ID.ATTACK_NORMAL_008 , 0.5f },
        {EFFECT_ID.ATTACK_NORMAL_009 , 0.5f },
        {EFFECT_ID.ATTACK_NORMAL_010 , 0.5f },
        {EFFECT_ID.ATTACK_NORMAL_011 , 0.5f },
        {EFFECT_ID.ATTACK_NORMAL_012 , 0.5f },
        {EFFECT_ID.ATTACK_NORMAL_013 , 0.5f },
        {EFFECT_ID.ATTACK_NORMAL_014 , 0.5f },
        {EFFECT_ID.ATTACK_NORMAL_015 , 1.0f },
        {EFFECT_ID.ATTACK_NORMAL_016 , 1.5f },
        {EFFECT_ID.ATTACK_NORMAL_017 , 1.0f },
        {EFFECT_ID.ATTACK_NORMAL_018 , 1.0f },
        {EFFECT_ID.ATTACK_NORMAL_019 , 1.0f },
        {EFFECT_ID.ATTACK_NORMAL_020 , 1.5f },
        {EFFECT_ID.ATTACK_NORMAL_021 , 1.5f },
        {EFFECT_ID.ATTACK_NORMAL_022 , 2.0f },
        {EFFECT_ID.ATTACK_NORMAL_023 ,2.2f },
        {EFFECT_ID.ATTACK_NORMAL_024 , 3.0f},
        {EFFECT_ID.ATTACK_NORMAL_025 , 1.0f },
        {EFFECT_ID.ATTACK_NORMAL_026 , 2.0f },
        {EFFECT_ID.ATTACK_NORMAL_027 , 3.0f },
        {EFFECT_ID.ATTACK_NORMAL_028 , 3.0f },
        {EFFECT_ID.ATTACK_NORMAL_029 , 1.0f },
        {EFFECT_ID.ATTACK_NORMAL_030 , 1.5f },
        {EFFECT_ID.ATTACK_NORMAL_031 , 1.2f },
        {EFFECT_ID.ATTACK_NORMAL_032 , 1.2f },
        {EFFECT_ID.ATTACK_NORMAL_033 , 1.5f },
        {EFFECT_ID.ATTACK_NORMAL_034 , 3.0f },


        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_001 , 0.5f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_002 , 1.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_003 , 1.5f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_004 , 2.5f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_005 , 1.5f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_006 , 1.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_007 , 2.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_008 , 1.5f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_009 , 1.5f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_010 , 3.5f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_011 , 1.5f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_012 , 2.5f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_013 , 1.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_014 , 1.5f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_015 , 1.5f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_017 , 1.4f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_018 , 2.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_019 , 3.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_020 , 3.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_021 , 0.7f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_022 , 3.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_023 , 2.5f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_024 , 1.5f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_025 , 1.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_026 , 2.5f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_027 , 2.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_028 , 2.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_029 , 1.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_030 , 2.0f },





        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_031 , 2.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_032 , 0.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_033 , 0.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_034 , 0.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_035 , 0.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_036 , 0.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_037 , 0.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_038 , 0.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_039 , 0.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_040 , 0.0f },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_041 , 0.0f },




        {EFFECT_ID.APPEAR_NORMAL_020 , 0f },
        {EFFECT_ID.APPEAR_NORMAL_021_001 , 0f },
        {EFFECT_ID.APPEAR_NORMAL_021_002 , 0f },
        {EFFECT_ID.APPEAR_NORMAL_022 , 0f },


        {EFFECT_ID.STATUS_001 , 1.0f },
        {EFFECT_ID.STATUS_002 , 1.0f },
        {EFFECT_ID.STATUS_003 , 2.5f },
        {EFFECT_ID.STATUS_004 , 0.0f },
        {EFFECT_ID.STATUS_005 , 2.0f },
        {EFFECT_ID.STATUS_006 , 1.0f },
        {EFFECT_ID.STATUS_007 , 0.8f },
        {EFFECT_ID.STATUS_008 , 1.0f },
        {EFFECT_ID.STATUS_009 , 1.5f },
        {EFFECT_ID.STATUS_010 , 2.0f },
        {EFFECT_ID.STATUS_011 , 3.0f },
        {EFFECT_ID.STATUS_012 , 1.0f },
        {EFFECT_ID.STATUS_013 , 0.5f },
        {EFFECT_ID.STATUS_014 , 0.2f },
        {EFFECT_ID.STATUS_015 , 1.0f },
        {EFFECT_ID.STATUS_016 , 1.0f },
        {EFFECT_ID.STATUS_017 , 1.0f },
        {EFFECT_ID.STATUS_018 , 2.0f },
        {EFFECT_ID.STATUS_019 , 0.0f },//画面端に置いておく

        {EFFECT_ID.STATUS_BAD_001 ,0.0f },
        {EFFECT_ID.STATUS_BAD_002 ,0.0f },
        {EFFECT_ID.STATUS_BAD_003 ,0.0f },
        {EFFECT_ID.STATUS_BAD_004 ,0.0f },
        {EFFECT_ID.STATUS_BAD_005 ,0.0f },
        {EFFECT_ID.STATUS_021 ,0.0f },
        {EFFECT_ID.STATUS_022 ,0.0f },
        {EFFECT_ID.STATUS_023 ,0.0f },
        {EFFECT_ID.STATUS_024 ,0.0f },
        {EFFECT_ID.STATUS_025 ,0.0f },


        {EFFECT_ID.KEYWORD_001 , 0.0f },
        {EFFECT_ID.KEYWORD_002 , 0.5f },
        {EFFECT_ID.KEYWORD_003 , 0.0f },
        {EFFECT_ID.KEYWORD_004 , 1.0f },
        {EFFECT_ID.KEYWORD_005 , 0.5f },
        {EFFECT_ID.KEYWORD_006 , 0.0f },
        {EFFECT_ID.KEYWORD_007 , 0.0f },
        {EFFECT_ID.KEYWORD_008 , 0.0f },



        {EFFECT_ID.APPEAR_UNIT_EFFECT_001 , 1.5f },
        {EFFECT_ID.APPEAR_SPELL_EFFECT_001 , 1.5f },
        {EFFECT_ID.APPEAR_TRAP_EFFECT_001 , 1.5f },
        {EFFECT_ID.APPEAR_NORMAL_001 , 0.5f },
        {EFFECT_ID.APPEAR_NORMAL_002 , 1.0f },
        {EFFECT_ID.APPEAR_NORMAL_003 , 0.8f },
        {EFFECT_ID.APPEAR_NORMAL_004 , 1.3f },
        {EFFECT_ID.APPEAR_NORMAL_005 , 1.0f },
        {EFFECT_ID.APPEAR_NORMAL_006 , 2.0f },
        {EFFECT_ID.APPEAR_NORMAL_007 , 2.0f },
        {EFFECT_ID.APPEAR_NORMAL_008 , 0.0f },
        {EFFECT_ID.APPEAR_NORMAL_009 , 0.1f },
        {EFFECT_ID.APPEAR_NORMAL_010 , 0.0f },
        {EFFECT_ID.APPEAR_NORMAL_011 , 0.0f },
        {EFFECT_ID.APPEAR_NORMAL_012 , 0.0f },

        {EFFECT_ID.APPEAR_GAMECHANGER_001 , 3.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_002 , 4.7f },
        {EFFECT_ID.APPEAR_GAMECHANGER_003 , 2.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_004 , 4.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_005 , 4.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_006 , 5.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_007 , 3.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_008 , 4.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_009 , 4.5f },
        {EFFECT_ID.APPEAR_GAMECHANGER_010 , 3.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_011 , 4.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_012 , 4.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_013 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_014 , 4.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_015 , 4.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_016 , 2.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_017 , 0.3f },
        {EFFECT_ID.APPEAR_GAMECHANGER_018 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_019 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_020 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_021 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_022 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_023 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_024 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_025 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_026 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_027 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_028 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_029 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_030 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_031 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_032 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_033 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_034 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_035 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_036 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_037 , 0.0f },
        {EFFECT_ID.APPEAR_GAMECHANGER_038 , 0.0f },




        {EFFECT_ID.BLANK_SPECIAL_001 , 1.5f },
        {EFFECT_ID.BLANK_SPECIAL_002 , 3.0f },
        {EFFECT_ID.BLANK_SPECIAL_003 , 3.0f },
        {EFFECT_ID.BLANK_SPECIAL_004 , 0.5f },
        {EFFECT_ID.BLANK_SPECIAL_005 , 1.5f },
        {EFFECT_ID.BLANK_SPECIAL_006 , 3.0f },
        {EFFECT_ID.BLANK_SPECIAL_007 , 2.2f },
        {EFFECT_ID.BLANK_SPECIAL_011 , 3.0f },
        {EFFECT_ID.BLANK_SPECIAL_012 , 3.0f },
        {EFFECT_ID.BLANK_SPECIAL_013 , 3.0f },
        {EFFECT_ID.BLANK_SPECIAL_014 , 3.0f },
        {EFFECT_ID.BLANK_SPECIAL_015 , 3.0f },
        {EFFECT_ID.BLANK_SPECIAL_016 , 3.0f },
        {EFFECT_ID.BLANK_SPECIAL_017 , 3.0f },
        {EFFECT_ID.BLANK_SPECIAL_018 , 3.0f },

        {EFFECT_ID.SOUL_LAPIS_01 , 1.5f },
        {EFFECT_ID.SOUL_UNION_01 , 1.5f },
        {EFFECT_ID.SOUL_TAOSIN_01 , 1.5f },
        {EFFECT_ID.SOUL_MAGNA_01 , 1.5f },
        {EFFECT_ID.SOUL_SHEDO_01 , 1.5f },

        {EFFECT_ID.SOUL_LAPIS_02 , 1.8f },
        {EFFECT_ID.SOUL_UNION_02 , 1.8f },
        {EFFECT_ID.SOUL_TAOSIN_02 , 1.8f },
        {EFFECT_ID.SOUL_MAGNA_02 , 1.8f },
        {EFFECT_ID.SOUL_SHEDO_02 , 1.8f },

        {EFFECT_ID.SOUL_LAPIS_03 , 2.0f },
        {EFFECT_ID.SOUL_UNION_03 , 2.5f },
        {EFFECT_ID.SOUL_TAOSIN_03 , 2.0f },
        {EFFECT_ID.SOUL_MAGNA_03 , 2.0f },
        {EFFECT_ID.SOUL_SHEDO_03 , 2.0f },


        {EFFECT_ID.ATTACK_SPELL_001 , 1.0f },
        {EFFECT_ID.ATTACK_SPELL_002 , 2.0f },
        {EFFECT_ID.ATTACK_SPELL_003 , 1.0f },
        {EFFECT_ID.ATTACK_SPELL_004 , 2.0f },
        {EFFECT_ID.ATTACK_SPELL_005 , 2.5f },
        {EFFECT_ID.ATTACK_SPELL_006 , 2.5f },
        {EFFECT_ID.ATTACK_SPELL_007 , 2.5f },
        {EFFECT_ID.ATTACK_SPELL_008 , 5.0f },
        {EFFECT_ID.ATTACK_SPELL_009 , 6.0f },
        {EFFECT_ID.ATTACK_SPELL_010 , 2.5f },
        {EFFECT_ID.ATTACK_SPELL_011 , 2.5f },
        {EFFECT_ID.ATTACK_SPELL_012 , 3.0f },
        {EFFECT_ID.ATTACK_SPELL_013 , 1.5f },
        {EFFECT_ID.ATTACK_SPELL_014 , 2.2f },
        {EFFECT_ID.ATTACK_SPELL_015 , 1.5f },
        {EFFECT_ID.ATTACK_SPELL_016 , 0.0f },
        {EFFECT_ID.ATTACK_SPELL_017 , 0.0f },
        {EFFECT_ID.ATTACK_SPELL_018 , 0.0f },
        {EFFECT_ID.ATTACK_SPELL_019 , 0.0f },
        {EFFECT_ID.ATTACK_SPELL_020 , 0.0f },
        {EFFECT_ID.ATTACK_SPELL_021 , 0.0f },
        {EFFECT_ID.ATTACK_SPELL_022 , 0.0f },
        {EFFECT_ID.ATTACK_SPELL_023 , 0.0f },
        {EFFECT_ID.ATTACK_SPELL_024 , 0.0f },
        {EFFECT_ID.ATTACK_SPELL_024_002 , 0.0f },

        {EFFECT_ID.SOUL_LV1 , 0.0f},
        {EFFECT_ID.SOUL_LV2 , 0.0f},
        {EFFECT_ID.SOUL_LV3 , 0.0f},

    };

    /// <summary>
    /// A count of N makes SetLoadEffect request main * 1000 + 1 through main * 1000 + N, and each
    /// of those needs an entry in effect_AssetNames or the lookup throws. For example,
    /// APPEAR_GAMECHANGER_009 (101) with 3 requests 101001, 101002 and 101003. A part whose main id
    /// has no entry here is never requested through that main id. The asset names given to
    /// ATTACK_GAMECHANGER_NORMAL_002_001 and _018_002 are instead reached through
    /// ATTACK_GAMECHANGER_NORMAL_029 and _030, which map to the same strings.
    /// </summary>
    public static readonly Dictionary<EFFECT_ID, int> effect_PartsNum = new Dictionary<EFFECT_ID, int>()
    {
        // ユニットアタック
        {EFFECT_ID.ATTACK_NORMAL_023 , 1 },
        // ゲームチェンジャーアタック
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_012 , 2 },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_014 , 1 },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_021 , 1 },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_027 , 1 },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_033 , 1 },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_037 , 1 },
        // ステータス
        {EFFECT_ID.STATUS_001 , 1 },
        {EFFECT_ID.STATUS_002 , 1 },
        // キーワード
        {EFFECT_ID.KEYWORD_005 , 2 },
        // ユニット出現
        {EFFECT_ID.APPEAR_NORMAL_008 , 1 },
        {EFFECT_ID.APPEAR_GAMECHANGER_001 , 1 },
        {EFFECT_ID.APPEAR_GAMECHANGER_002 , 2 },
        {EFFECT_ID.APPEAR_GAMECHANGER_004 , 2 },
        {EFFECT_ID.APPEAR_GAMECHANGER_006 , 1 },
        {EFFECT_ID.APPEAR_GAMECHANGER_007 , 2 },
        {EFFECT_ID.APPEAR_GAMECHANGER_009 , 3 },
        {EFFECT_ID.APPEAR_GAMECHANGER_010 , 3 },
        {EFFECT_ID.APPEAR_GAMECHANGER_011 , 2 },
        {EFFECT_ID.APPEAR_GAMECHANGER_013 , 1 },
        {EFFECT_ID.APPEAR_GAMECHANGER_014 , 1 },
        {EFFECT_ID.APPEAR_GAMECHANGER_015 , 1 },
        {EFFECT_ID.APPEAR_GAMECHANGER_016 , 2 },
        {EFFECT_ID.APPEAR_GAMECHANGER_017 , 1 },
        {EFFECT_ID.APPEAR_GAMECHANGER_018 , 1 },
        {EFFECT_ID.APPEAR_GAMECHANGER_020 , 2 },
        {EFFECT_ID.APPEAR_GAMECHANGER_022 , 1 },
        {EFFECT_ID.APPEAR_GAMECHANGER_023 , 1 },
        {EFFECT_ID.APPEAR_GAMECHANGER_024 , 1 },
        {EFFECT_ID.APPEAR_GAMECHANGER_025 , 1 },
        {EFFECT_ID.APPEAR_GAMECHANGER_027 , 1 },
        {EFFECT_ID.APPEAR_GAMECHANGER_035 , 1 },
        // スペル
        {EFFECT_ID.ATTACK_SPELL_006 , 1 },
        {EFFECT_ID.ATTACK_SPELL_024 , 1 },
    };


    /// <summary>
    /// 親、演出
    /// 
    /// ゲームデータから必要な演出をDictionaryから読み込む仕様に変更したがために
    /// 必要な値だったため、移動できなかった。
    /// </summary>
    public static readonly Dictionary<EFFECT_ID, EffectControl.LAYER> effect_PartParent = new Dictionary<EFFECT_ID, EffectControl.LAYER>()
    {
        {EFFECT_ID.ATTACK_NORMAL_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_002 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_003 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_004 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_005 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_006 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_007 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_008 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_009 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_010 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_011 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_012 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_013 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_014 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_015 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_016 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_017 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_018 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_019 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_020 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_021 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_022 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_023 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_023_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_024 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_025 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_026 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_027 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_028 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_029 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_030 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_031 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_032 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_033 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_NORMAL_034 , EffectControl.LAYER.TOP },


        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_002 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_002_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_003 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_004 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_005 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_006 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_007 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_008 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_009 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_010 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_011 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_012 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_012_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_012_002 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_013 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_014 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_014_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_015 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_017 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_018 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_018_002 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_019 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_020 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_021 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_021_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_022 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_023 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_024 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_025 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_026 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_027 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_027_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_028 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_029 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_030 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_031 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_032 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_033 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_033_001 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_034 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_035 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_036 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_037 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_037_001 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_038 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_039 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_040 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_041 , EffectControl.LAYER.CENTER },

        {EFFECT_ID.STATUS_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.STATUS_001_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.STATUS_002 , EffectControl.LAYER.TOP },
        {EFFECT_ID.STATUS_002_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.STATUS_003 , EffectControl.LAYER.TOP },
        {EFFECT_ID.STATUS_004 , EffectControl.LAYER.TOP },
        {EFFECT_ID.STATUS_005 , EffectControl.LAYER.TOP },
        {EFFECT_ID.STATUS_006 , EffectControl.LAYER.TOP },
        {EFFECT_ID.STATUS_007 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.STATUS_008 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.STATUS_009 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.STATUS_010 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.STATUS_011 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.STATUS_012 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.STATUS_013 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.STATUS_014 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.STATUS_015 , EffectControl.LAYER.TOP },
        {EFFECT_ID.STATUS_016 , EffectControl.LAYER.TOP },
        {EFFECT_ID.STATUS_017 , EffectControl.LAYER.TOP },
        {EFFECT_ID.STATUS_018 , EffectControl.LAYER.TAP_EFFECT },
        {EFFECT_ID.STATUS_019 , EffectControl.LAYER.TOP },



        {EFFECT_ID.STATUS_BAD_001 ,  EffectControl.LAYER.CENTER },
        {EFFECT_ID.STATUS_BAD_002 ,  EffectControl.LAYER.CENTER },
        {EFFECT_ID.STATUS_BAD_003 ,  EffectControl.LAYER.CENTER },
        {EFFECT_ID.STATUS_BAD_004 ,  EffectControl.LAYER.CENTER },
        {EFFECT_ID.STATUS_BAD_005 ,  EffectControl.LAYER.CENTER },
        {EFFECT_ID.STATUS_021 ,  EffectControl.LAYER.CENTER },
        { EFFECT_ID.STATUS_022 ,EffectControl.LAYER.TOP },
        {EFFECT_ID.STATUS_023 ,  EffectControl.LAYER.CENTER },
        { EFFECT_ID.STATUS_024 ,EffectControl.LAYER.TOP },
        {EFFECT_ID.STATUS_025 ,  EffectControl.LAYER.CENTER },



        {EFFECT_ID.KEYWORD_001 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.KEYWORD_002 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.KEYWORD_003 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.KEYWORD_004 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.KEYWORD_005 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.KEYWORD_005_001 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.KEYWORD_005_001_U , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.KEYWORD_006 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.KEYWORD_007 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.KEYWORD_008 , EffectControl.LAYER.CENTER },

        {EFFECT_ID.APPEAR_UNIT_EFFECT_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_SPELL_EFFECT_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_TRAP_EFFECT_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_NORMAL_001 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_NORMAL_002 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_NORMAL_003 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_NORMAL_004 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_NORMAL_005 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_NORMAL_006 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_NORMAL_007 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_NORMAL_008 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_NORMAL_008_001 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_NORMAL_009 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_NORMAL_010 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_NORMAL_011 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_NORMAL_012 , EffectControl.LAYER.CENTER },

        {EFFECT_ID.APPEAR_NORMAL_020 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_NORMAL_021_001 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_NORMAL_021_002 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_NORMAL_022 , EffectControl.LAYER.CENTER },

        {EFFECT_ID.APPEAR_GAMECHANGER_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_GAMECHANGER_001_001 , EffectControl.LAYER.BOTTOM },  
        {EFFECT_ID.APPEAR_GAMECHANGER_002 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_002_001 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_002_002 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_003 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_004 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_GAMECHANGER_004_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_GAMECHANGER_004_002 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_GAMECHANGER_005 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_GAMECHANGER_006 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_GAMECHANGER_006_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_GAMECHANGER_007 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_GAMECHANGER_007_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_GAMECHANGER_007_002 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_008 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_GAMECHANGER_009 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_GAMECHANGER_009_001 , EffectControl.LAYER.CENTER },
        { EFFECT_ID.APPEAR_GAMECHANGER_009_002 ,EffectControl.LAYER.CENTER },
        { EFFECT_ID.APPEAR_GAMECHANGER_009_003 ,EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_010 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_010_001 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_010_002 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_010_003 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_011 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_011_001 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_011_002 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_GAMECHANGER_012 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_013 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_GAMECHANGER_013_001 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_014 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_GAMECHANGER_014_001 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_015 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_015_001 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_016 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_016_001_U , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_016_002 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_017 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_GAMECHANGER_017_001 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_018 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_018_001 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_019 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_020 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_GAMECHANGER_020_001 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_020_002 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_GAMECHANGER_021 , EffectControl.LAYER.CENTER },
        { EFFECT_ID.APPEAR_GAMECHANGER_022 ,EffectControl.LAYER.CENTER },
        { EFFECT_ID.APPEAR_GAMECHANGER_022_001 ,EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_023 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_023_001 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_024 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_024_001 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_025 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_025_001 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_026 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_027 , EffectControl.LAYER.TOP },
        {EFFECT_ID.APPEAR_GAMECHANGER_027_001 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_028 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_029 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_030 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_031 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_032 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_033 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_034 , EffectControl.LAYER.CENTER },
        { EFFECT_ID.APPEAR_GAMECHANGER_035 ,EffectControl.LAYER.TOP },
        { EFFECT_ID.APPEAR_GAMECHANGER_035_001 ,EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.APPEAR_GAMECHANGER_036 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_037 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.APPEAR_GAMECHANGER_038 , EffectControl.LAYER.CENTER },


        {EFFECT_ID.BLANK_SPECIAL_001 , EffectControl.LAYER.CENTER },
        { EFFECT_ID.BLANK_SPECIAL_002 ,EffectControl.LAYER.CENTER },
        { EFFECT_ID.BLANK_SPECIAL_003 ,EffectControl.LAYER.CENTER },
        {EFFECT_ID.BLANK_SPECIAL_004 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.BLANK_SPECIAL_005 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.BLANK_SPECIAL_006 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.BLANK_SPECIAL_007 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.BLANK_SPECIAL_011 , EffectControl.LAYER.CENTER },
        { EFFECT_ID.BLANK_SPECIAL_012 ,EffectControl.LAYER.CENTER },
        { EFFECT_ID.BLANK_SPECIAL_013 ,EffectControl.LAYER.CENTER },
        {EFFECT_ID.BLANK_SPECIAL_014 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.BLANK_SPECIAL_015 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.BLANK_SPECIAL_016 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.BLANK_SPECIAL_017 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.BLANK_SPECIAL_018 , EffectControl.LAYER.CENTER },


        {EFFECT_ID.SOUL_LAPIS_01 , EffectControl.LAYER.TOP },
        {EFFECT_ID.SOUL_UNION_01 , EffectControl.LAYER.TOP },
        {EFFECT_ID.SOUL_TAOSIN_01 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.SOUL_MAGNA_01 , EffectControl.LAYER.TOP },
        {EFFECT_ID.SOUL_SHEDO_01 , EffectControl.LAYER.TOP },

        {EFFECT_ID.SOUL_LAPIS_02 , EffectControl.LAYER.TOP },
        {EFFECT_ID.SOUL_UNION_02 , EffectControl.LAYER.TOP },
        {EFFECT_ID.SOUL_TAOSIN_02 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.SOUL_MAGNA_02 , EffectControl.LAYER.TOP },
        {EFFECT_ID.SOUL_SHEDO_02 , EffectControl.LAYER.TOP },

        {EFFECT_ID.SOUL_LAPIS_03 , EffectControl.LAYER.TOP },
        {EFFECT_ID.SOUL_UNION_03 , EffectControl.LAYER.TOP },
        {EFFECT_ID.SOUL_TAOSIN_03 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.SOUL_MAGNA_03 , EffectControl.LAYER.TOP },
        {EFFECT_ID.SOUL_SHEDO_03 , EffectControl.LAYER.TOP },


        {EFFECT_ID.ATTACK_SPELL_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_SPELL_002 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_SPELL_003 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_SPELL_004 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_SPELL_005 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_SPELL_006 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_SPELL_006_001 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_SPELL_007 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_SPELL_008 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_SPELL_009 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_SPELL_010 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_SPELL_011 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_SPELL_012 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_SPELL_013 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_SPELL_014 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_SPELL_015 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_SPELL_016 , EffectControl.LAYER.TOP },
        {EFFECT_ID.ATTACK_SPELL_017 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_SPELL_018 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_SPELL_019 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_SPELL_020 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_SPELL_021 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_SPELL_022 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_SPELL_023 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_SPELL_024 , EffectControl.LAYER.CENTER },
        {EFFECT_ID.ATTACK_SPELL_024_002 , EffectControl.LAYER.CENTER },


        {EFFECT_ID.SOUL_LV1 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.SOUL_LV2 , EffectControl.LAYER.BOTTOM },
        {EFFECT_ID.SOUL_LV3 , EffectControl.LAYER.BOTTOM },

    };


    /// <summary>
    /// 演出中に同時に処理を行うかどうか
    /// 間に大きな演出挿すときはfalse
    /// 演出の間に大きな演出挿さない（戦闘の演出以外　例：ダメージ）ときはtureで処理タイミングで処理をしないようにする
    /// </summary>
    public static readonly Dictionary<EFFECT_ID, bool> effect_IsGame = new Dictionary<EFFECT_ID, bool>()
    {
        {EFFECT_ID.ATTACK_NORMAL_001 , true },
        {EFFECT_ID.ATTACK_NORMAL_002 , true },
        {EFFECT_ID.ATTACK_NORMAL_003 , false},
        {EFFECT_ID.ATTACK_NORMAL_004 , false },
        {EFFECT_ID.ATTACK_NORMAL_005 , true },
        {EFFECT_ID.ATTACK_NORMAL_006 , false },
        {EFFECT_ID.ATTACK_NORMAL_007 , false },
        {EFFECT_ID.ATTACK_NORMAL_008 , false },
        {EFFECT_ID.ATTACK_NORMAL_009 , true },
        {EFFECT_ID.ATTACK_NORMAL_010 , false },
        {EFFECT_ID.ATTACK_NORMAL_011 , false },
        {EFFECT_ID.ATTACK_NORMAL_012 , false },
        {EFFECT_ID.ATTACK_NORMAL_013 , true },
        {EFFECT_ID.ATTACK_NORMAL_014 , false },
        {EFFECT_ID.ATTACK_NORMAL_015 , false },
        {EFFECT_ID.ATTACK_NORMAL_016 , false },
        {EFFECT_ID.ATTACK_NORMAL_017 , false},
        {EFFECT_ID.ATTACK_NORMAL_018 , false },
        {EFFECT_ID.ATTACK_NORMAL_019 , true },
        {EFFECT_ID.ATTACK_NORMAL_020 , false },
        {EFFECT_ID.ATTACK_NORMAL_021 , true},
        {EFFECT_ID.ATTACK_NORMAL_022 , false },
        {EFFECT_ID.ATTACK_NORMAL_023 ,true },
        {EFFECT_ID.ATTACK_NORMAL_024 , true},
        {EFFECT_ID.ATTACK_NORMAL_025 , false },
        {EFFECT_ID.ATTACK_NORMAL_026 , false },
        {EFFECT_ID.ATTACK_NORMAL_027 , false },
        {EFFECT_ID.ATTACK_NORMAL_028 , false },
        {EFFECT_ID.ATTACK_NORMAL_029 , false },
        {EFFECT_ID.ATTACK_NORMAL_030 , false },
        {EFFECT_ID.ATTACK_NORMAL_031 , false },
        {EFFECT_ID.ATTACK_NORMAL_032 , false },
        {EFFECT_ID.ATTACK_NORMAL_033 , true },
        {EFFECT_ID.ATTACK_NORMAL_034 , true},


        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_001 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_002 , true },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_003 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_004 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_005 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_006 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_007 , true },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_008 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_009 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_010 , true },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_011 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_012 , true },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_013 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_014 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_015 , true },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_017 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_018 , true },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_019 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_020 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_021 , true },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_022 , true },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_023 , true },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_024 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_025 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_026 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_027 , true },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_028 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_029 , true },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_030 , true },


        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_031 , true },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_032 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_033 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_034 , true },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_035 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_036 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_037 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_038 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_039 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_040 , false },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_041 , false },


        {EFFECT_ID.STATUS_001 , true },
        {EFFECT_ID.STATUS_002 , true },
        {EFFECT_ID.STATUS_003 , true },
        {EFFECT_ID.STATUS_004 ,true },
        {EFFECT_ID.STATUS_005 , true },
        {EFFECT_ID.STATUS_006 , true },
        {EFFECT_ID.STATUS_007 , true },
        {EFFECT_ID.STATUS_008 , true },
        {EFFECT_ID.STATUS_009 , true },
        {EFFECT_ID.STATUS_010 , true },
        {EFFECT_ID.STATUS_011 , true },
        {EFFECT_ID.STATUS_012 , true },
        {EFFECT_ID.STATUS_013 , true },
        {EFFECT_ID.STATUS_014 , true },
        {EFFECT_ID.STATUS_015 , true },
        {EFFECT_ID.STATUS_016 , true },
        {EFFECT_ID.STATUS_017 , true },
        {EFFECT_ID.STATUS_018 , true },
        {EFFECT_ID.STATUS_019 , true },

        {EFFECT_ID.STATUS_BAD_001 ,  true },
        {EFFECT_ID.STATUS_BAD_002 ,  true },
        {EFFECT_ID.STATUS_BAD_003 ,  true },
        {EFFECT_ID.STATUS_BAD_004 ,  true },
        {EFFECT_ID.STATUS_BAD_005 ,  true },
        {EFFECT_ID.STATUS_021 ,  true },
        {EFFECT_ID.STATUS_022 ,  true },
        {EFFECT_ID.STATUS_023 ,  true },
        {EFFECT_ID.STATUS_024 ,  true },
        {EFFECT_ID.STATUS_025 ,  true },



        {EFFECT_ID.KEYWORD_001 , true },
        {EFFECT_ID.KEYWORD_002 , true },
        {EFFECT_ID.KEYWORD_003 , true },
        {EFFECT_ID.KEYWORD_004 , true },
        {EFFECT_ID.KEYWORD_005 , true },
        {EFFECT_ID.KEYWORD_006 , false },
        {EFFECT_ID.KEYWORD_007 , true },
        {EFFECT_ID.KEYWORD_008 , true },

        {EFFECT_ID.APPEAR_UNIT_EFFECT_001 , true },
        {EFFECT_ID.APPEAR_SPELL_EFFECT_001 , true },
        {EFFECT_ID.APPEAR_TRAP_EFFECT_001 , false },
        {EFFECT_ID.APPEAR_NORMAL_001 , false },
        {EFFECT_ID.APPEAR_NORMAL_002 , false },
        {EFFECT_ID.APPEAR_NORMAL_003 , false },
        {EFFECT_ID.APPEAR_NORMAL_004 , false },
        {EFFECT_ID.APPEAR_NORMAL_005 , false },
        {EFFECT_ID.APPEAR_NORMAL_006 , false },
        {EFFECT_ID.APPEAR_NORMAL_007 , false },
        {EFFECT_ID.APPEAR_NORMAL_008 , false },
        {EFFECT_ID.APPEAR_NORMAL_009 , false },
        {EFFECT_ID.APPEAR_NORMAL_010 , false },
        {EFFECT_ID.APPEAR_NORMAL_011 , false },
        {EFFECT_ID.APPEAR_NORMAL_012 , false },

        {EFFECT_ID.APPEAR_NORMAL_020 , false },
        {EFFECT_ID.APPEAR_NORMAL_021_001 , false },
        {EFFECT_ID.APPEAR_NORMAL_021_002 , false },
        {EFFECT_ID.APPEAR_NORMAL_022 , false },

        {EFFECT_ID.APPEAR_GAMECHANGER_001 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_002 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_003 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_004 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_005 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_006 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_007 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_008 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_009 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_010 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_011 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_012 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_013 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_014 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_015 , true },
        {EFFECT_ID.APPEAR_GAMECHANGER_016 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_017 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_018 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_019 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_020 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_021 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_022 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_023 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_024 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_025 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_026 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_027 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_028 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_029 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_030 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_031 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_032 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_033 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_034 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_035 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_036 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_037 , false },
        {EFFECT_ID.APPEAR_GAMECHANGER_038 , false },


        {EFFECT_ID.BLANK_SPECIAL_001 , false },
        {EFFECT_ID.BLANK_SPECIAL_002 , false },
        {EFFECT_ID.BLANK_SPECIAL_003 , false },
        {EFFECT_ID.BLANK_SPECIAL_004 , true },
        {EFFECT_ID.BLANK_SPECIAL_005 , true },
        {EFFECT_ID.BLANK_SPECIAL_006 , false },
        {EFFECT_ID.BLANK_SPECIAL_007 , true },
        {EFFECT_ID.BLANK_SPECIAL_011 , false },
        {EFFECT_ID.BLANK_SPECIAL_012 , false },
        {EFFECT_ID.BLANK_SPECIAL_013 , false },
        {EFFECT_ID.BLANK_SPECIAL_014 , false },
        {EFFECT_ID.BLANK_SPECIAL_015 , false },
        {EFFECT_ID.BLANK_SPECIAL_016 , false },
        {EFFECT_ID.BLANK_SPECIAL_017 , false },
        { EFFECT_ID.BLANK_SPECIAL_018 , true },

        {EFFECT_ID.SOUL_LAPIS_01 , false },
        {EFFECT_ID.SOUL_UNION_01 , false },
        {EFFECT_ID.SOUL_TAOSIN_01 , false },
        {EFFECT_ID.SOUL_MAGNA_01 , false },
        {EFFECT_ID.SOUL_SHEDO_01 , false },
        {EFFECT_ID.SOUL_LAPIS_02 , false },
        {EFFECT_ID.SOUL_UNION_02 , false },
        {EFFECT_ID.SOUL_TAOSIN_02 , false },
        {EFFECT_ID.SOUL_MAGNA_02 , false },
        {EFFECT_ID.SOUL_SHEDO_02 , false },
        {EFFECT_ID.SOUL_LAPIS_03 , false },
        {EFFECT_ID.SOUL_UNION_03 , false },
        {EFFECT_ID.SOUL_TAOSIN_03 , false },
        {EFFECT_ID.SOUL_MAGNA_03 , false },
        {EFFECT_ID.SOUL_SHEDO_03 , false },


        {EFFECT_ID.ATTACK_SPELL_001 , true },
        {EFFECT_ID.ATTACK_SPELL_002 , true },
        {EFFECT_ID.ATTACK_SPELL_003 , true },
        {EFFECT_ID.ATTACK_SPELL_004 , true },
        {EFFECT_ID.ATTACK_SPELL_005 , true },
        {EFFECT_ID.ATTACK_SPELL_006 , true },
        {EFFECT_ID.ATTACK_SPELL_007 , true },
        {EFFECT_ID.ATTACK_SPELL_008 , true },
        {EFFECT_ID.ATTACK_SPELL_009 , true },
        {EFFECT_ID.ATTACK_SPELL_010 , true },
        {EFFECT_ID.ATTACK_SPELL_011 , true },
        {EFFECT_ID.ATTACK_SPELL_012 , true },
        {EFFECT_ID.ATTACK_SPELL_013 , true },
        {EFFECT_ID.ATTACK_SPELL_014 , true },
        {EFFECT_ID.ATTACK_SPELL_015 , true},
        {EFFECT_ID.ATTACK_SPELL_016 , false },
        {EFFECT_ID.ATTACK_SPELL_017 , false },
        {EFFECT_ID.ATTACK_SPELL_018 , false },
        {EFFECT_ID.ATTACK_SPELL_019 , false },
        {EFFECT_ID.ATTACK_SPELL_020 , false },
        {EFFECT_ID.ATTACK_SPELL_021 , false },
        {EFFECT_ID.ATTACK_SPELL_022 , false },
        {EFFECT_ID.ATTACK_SPELL_023 , false },
        {EFFECT_ID.ATTACK_SPELL_024 , false },
        {EFFECT_ID.ATTACK_SPELL_024_002  , false },


        {EFFECT_ID.SOUL_LV1 , true },
        {EFFECT_ID.SOUL_LV2 , true },
        {EFFECT_ID.SOUL_LV3 , true },
    };

    /// <summary>
    /// 攻撃エフェクト再生時の音声定義
    /// </summary>
    public static readonly Dictionary<EFFECT_ID, SoundConfig.SE_Type[]> effect_Se = new Dictionary<EFFECT_ID, SoundConfig.SE_Type[]>()
    {
        {EFFECT_ID.ATTACK_NORMAL_001 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SLASH_1 } },
        {EFFECT_ID.ATTACK_NORMAL_002 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SLASH_2 } },
        {EFFECT_ID.ATTACK_NORMAL_003 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SLASH_1 } },
        {EFFECT_ID.ATTACK_NORMAL_004 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SLASH_2 } },
        {EFFECT_ID.ATTACK_NORMAL_005 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STRIKE_1 } },
        {EFFECT_ID.ATTACK_NORMAL_006 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STRIKE_2 } },
        {EFFECT_ID.ATTACK_NORMAL_007 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STRIKE_1 } },
        {EFFECT_ID.ATTACK_NORMAL_008 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STRIKE_2 } },
        {EFFECT_ID.ATTACK_NORMAL_009 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SCRATCH_1 } },
        {EFFECT_ID.ATTACK_NORMAL_010 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SCRATCH_2 } },
        {EFFECT_ID.ATTACK_NORMAL_011 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SCRATCH_1 } },
        {EFFECT_ID.ATTACK_NORMAL_012 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SCRATCH_2 } },
        {EFFECT_ID.ATTACK_NORMAL_013 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SHOOT_1 } },
        {EFFECT_ID.ATTACK_NORMAL_014 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SHOOT_2 } },
        {EFFECT_ID.ATTACK_NORMAL_015 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SHOOT_EFFECT_1 } },
        {EFFECT_ID.ATTACK_NORMAL_016 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SHOOT_EFFECT_2 } },
        {EFFECT_ID.ATTACK_NORMAL_017 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SLASH_1 }} ,
        {EFFECT_ID.ATTACK_NORMAL_018 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SLASH_2 }} ,
        {EFFECT_ID.ATTACK_NORMAL_019 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.EXPLOSION_1 }},
        {EFFECT_ID.ATTACK_NORMAL_020 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.EXPLOSION_2 } },
        {EFFECT_ID.ATTACK_NORMAL_021 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.LIQUID_1 } },
        {EFFECT_ID.ATTACK_NORMAL_022 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.LIQUID_2,SoundConfig.SE_Type.MELT} },
        {EFFECT_ID.ATTACK_NORMAL_023 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_FIRE }} ,
        {EFFECT_ID.ATTACK_NORMAL_024 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.ATTACK_FIRE_ALL}} ,
        {EFFECT_ID.ATTACK_NORMAL_025 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_ICE } },
        {EFFECT_ID.ATTACK_NORMAL_026 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.ATTACK_ICE_ALL}} ,
        {EFFECT_ID.ATTACK_NORMAL_027 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_WIND }} ,
        {EFFECT_ID.ATTACK_NORMAL_028 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.ATTACK_WIND_ALL}} ,
        {EFFECT_ID.ATTACK_NORMAL_029 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_THUNDER } },
        {EFFECT_ID.ATTACK_NORMAL_030 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.ATTACK_THUNDER_ALL}} ,
        {EFFECT_ID.ATTACK_NORMAL_031 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_SHINE } },
        {EFFECT_ID.ATTACK_NORMAL_032 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_SHINE_ALL } },
        {EFFECT_ID.ATTACK_NORMAL_033 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_DARK } },
        {EFFECT_ID.ATTACK_NORMAL_034 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_DARK_ALL } },


        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_001 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SCRATCH_2 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_002 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SLASH_2, SoundConfig.SE_Type.SLASH_1 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_003 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SLASH_1 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_004 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_WIND } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_005 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SLASH_2 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_006 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCATK_06,SoundConfig.SE_Type.SLASH_1 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_007 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_THUNDER_ALL } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_008 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_THUNDER_ALL } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_009 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.LIQUID_1 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_010 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.GAS_SPOUT} },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_011 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.LIQUID_1 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_012 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCATK_12, SoundConfig.SE_Type.METAL_FLASH, SoundConfig.SE_Type.RECOVERY } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_013 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCATK_13, SoundConfig.SE_Type.SHOOT_1, SoundConfig.SE_Type.COIN } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_014 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SLASH_2 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_015 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SHOOT_2 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_017 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SLASH_1 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_018 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCATK_18, SoundConfig.SE_Type.ATTACK_WIND } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_019 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_WIND } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_020 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.TIDAL_WAVE} },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_021 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SHOOT_EFFECT_1,SoundConfig.SE_Type.EXPLOSION_1} },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_022 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCATK_22, SoundConfig.SE_Type.ENERGY_CHARGE} },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_023 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.LIQUID_2 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_024 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SLASH_1 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_025 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STRIKE_2 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_026 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.SLASH_2} },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_027 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_FIRE_ALL } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_028 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.EXPLOSION_1 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_029 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCATK_002_01 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_030 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCATK_018_02 } },


        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_032 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCATK_32 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_033 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SHOOT_EFFECT_1, SoundConfig.SE_Type.GCATK_22} },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_034 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_04} },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_035 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_THUNDER } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_036 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCATK_36 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_037 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STRIKE_1,SoundConfig.SE_Type.STRIKE_2} },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_038 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SCRATCH_1, SoundConfig.SE_Type.SCRATCH_2} },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_039 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SLASH_1 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_040 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SLASH_1 } },
        {EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_041 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_15 } },

        {EFFECT_ID.STATUS_001 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STATUS_UP } },
        {EFFECT_ID.STATUS_002 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STATUS_DOWN } },
        {EFFECT_ID.STATUS_003 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STATUS_REPLACE } },
        {EFFECT_ID.STATUS_004 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.RECOVERY } },
        {EFFECT_ID.STATUS_005 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.REVIVE } },
        {EFFECT_ID.STATUS_006 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.DAMAGE } },
        {EFFECT_ID.STATUS_007 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.DESTROY } },
        {EFFECT_ID.STATUS_008 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.VIRUS } },
        {EFFECT_ID.STATUS_009 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.CONTROL } },
        {EFFECT_ID.STATUS_010 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.TRANS } },
        {EFFECT_ID.STATUS_011 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.CARD_RETURN_HAND } },
        {EFFECT_ID.STATUS_012 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.CARD_EFFECT_CANCEL } },
        {EFFECT_ID.STATUS_013 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ABILITY } },
        {EFFECT_ID.STATUS_015 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.DAMAGE } },
        {EFFECT_ID.STATUS_017 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.DAMAGE } },


        {EFFECT_ID.STATUS_BAD_001 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STATUS_DOWN } },
        {EFFECT_ID.STATUS_BAD_002 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STATUS_DOWN } },
        {EFFECT_ID.STATUS_BAD_003 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STATUS_DOWN } },
        {EFFECT_ID.STATUS_BAD_004 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STATUS_DOWN } },
        {EFFECT_ID.STATUS_BAD_005 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STATUS_DOWN } },
        {EFFECT_ID.STATUS_021 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STATUS_UP } },
        {EFFECT_ID.STATUS_022 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STATUS_UP } },
        {EFFECT_ID.STATUS_023 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STATUS_UP } },
        {EFFECT_ID.STATUS_024 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STATUS_UP } },
        {EFFECT_ID.STATUS_025 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STATUS_UP } },



        {EFFECT_ID.KEYWORD_001 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GUARDIAN } },
        {EFFECT_ID.KEYWORD_002 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.IMPACT } },
        {EFFECT_ID.KEYWORD_003 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SHADOW } },
        {EFFECT_ID.KEYWORD_004 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.CHARGE } },
        {EFFECT_ID.KEYWORD_005 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.OVER_HEAT } },


        {EFFECT_ID.APPEAR_UNIT_EFFECT_001 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.UNIT_EFFECT } },
        {EFFECT_ID.APPEAR_SPELL_EFFECT_001 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SPELL_EFFECT } },
        {EFFECT_ID.APPEAR_TRAP_EFFECT_001 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.TRAP_EFFECT } },
        {EFFECT_ID.APPEAR_NORMAL_001 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ENTER_EFFECT_1 } },
        {EFFECT_ID.APPEAR_NORMAL_002 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ENTER_EFFECT_2 } },
        {EFFECT_ID.APPEAR_NORMAL_003 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ENTER_EFFECT_3 } },
        {EFFECT_ID.APPEAR_NORMAL_004 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ENTER_EFFECT_4 } },
        {EFFECT_ID.APPEAR_NORMAL_005 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ENTER_EFFECT_5 } },
        {EFFECT_ID.APPEAR_NORMAL_006 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ENTER_EFFECT_6 } },
        {EFFECT_ID.APPEAR_NORMAL_007 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ENTER_EFFECT_7 } },
        {EFFECT_ID.APPEAR_NORMAL_008 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ENTER_EFFECT_8 } },
        {EFFECT_ID.APPEAR_NORMAL_009 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCATK_06,SoundConfig.SE_Type.SLASH_2} },
        {EFFECT_ID.APPEAR_NORMAL_010 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ENTER_EFFECT_10} },
        {EFFECT_ID.APPEAR_NORMAL_011 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.ATTACK_DARK_ALL} },
        {EFFECT_ID.APPEAR_NORMAL_012 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ENTER_EFFECT_12 } },
       
        {EFFECT_ID.APPEAR_NORMAL_020 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ENTER_EFFECT_20 } },
        {EFFECT_ID.APPEAR_NORMAL_021_001 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ENTER_EFFECT_21_001 } },
        {EFFECT_ID.APPEAR_NORMAL_021_002 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ENTER_EFFECT_21_002 } },
        { EFFECT_ID.APPEAR_NORMAL_022 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ENTER_EFFECT_22}},

        {EFFECT_ID.APPEAR_GAMECHANGER_001 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SCRATCH_2 } },
        {EFFECT_ID.APPEAR_GAMECHANGER_002 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_02 ,SoundConfig.SE_Type.ENTER_EFFECT_3 } },
        {EFFECT_ID.APPEAR_GAMECHANGER_003 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_ICE_ALL } },
        { EFFECT_ID.APPEAR_GAMECHANGER_004 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.GCAPR_04, SoundConfig.SE_Type.ENTER_EFFECT_6 } },
        { EFFECT_ID.APPEAR_GAMECHANGER_005 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GATE_OPEN_RE, SoundConfig.SE_Type.ENTER_EFFECT_3 } },
        {EFFECT_ID.APPEAR_GAMECHANGER_006 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_06, SoundConfig.SE_Type.ATTACK_SHINE_ALL } },
        {EFFECT_ID.APPEAR_GAMECHANGER_007 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_THUNDER, SoundConfig.SE_Type.ATTACK_THUNDER_ALL } },
        { EFFECT_ID.APPEAR_GAMECHANGER_008 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_08 ,SoundConfig.SE_Type.LIQUID_1, SoundConfig.SE_Type.MELT} },
        {EFFECT_ID.APPEAR_GAMECHANGER_009 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_09, SoundConfig.SE_Type.GAS_SPOUT } },
        { EFFECT_ID.APPEAR_GAMECHANGER_010 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_10, SoundConfig.SE_Type.COIN} },
        { EFFECT_ID.APPEAR_GAMECHANGER_011 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_11, SoundConfig.SE_Type.ATTACK_DARK_ALL }},
        { EFFECT_ID.APPEAR_GAMECHANGER_012 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_12, SoundConfig.SE_Type.GAS_SPOUT } },
        { EFFECT_ID.APPEAR_GAMECHANGER_013 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GATE_OPEN} },
        { EFFECT_ID.APPEAR_GAMECHANGER_014 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_14, SoundConfig.SE_Type.POISON_MARSH } },
        { EFFECT_ID.APPEAR_GAMECHANGER_015 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_15, SoundConfig.SE_Type.ATTACK_SHINE_ALL} },
        {EFFECT_ID.APPEAR_GAMECHANGER_016 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.EXPLOSION_1,SoundConfig.SE_Type.EXPLOSION_2} },
        {EFFECT_ID.APPEAR_GAMECHANGER_017 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_17 } },
        { EFFECT_ID.APPEAR_GAMECHANGER_018 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.STRIKE_1 , SoundConfig.SE_Type.STRIKE_2} },
        {EFFECT_ID.APPEAR_GAMECHANGER_019 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_WIND_ALL ,SoundConfig.SE_Type.SHOOT_EFFECT_2} },
        { EFFECT_ID.APPEAR_GAMECHANGER_020 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_20 } },
        { EFFECT_ID.APPEAR_GAMECHANGER_021 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_SHINE_ALL, SoundConfig.SE_Type.GAS_SPOUT, SoundConfig.SE_Type.METAL_FLASH} },
        {EFFECT_ID.APPEAR_GAMECHANGER_022 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SHOOT_2, SoundConfig.SE_Type.SHOOT_EFFECT_2} },
        {EFFECT_ID.APPEAR_GAMECHANGER_023 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_23 } },
        { EFFECT_ID.APPEAR_GAMECHANGER_024 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SCRATCH_1, SoundConfig.SE_Type.SHOOT_2} },
        {EFFECT_ID.APPEAR_GAMECHANGER_025 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_25} },
        { EFFECT_ID.APPEAR_GAMECHANGER_026 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_26} },
        { EFFECT_ID.APPEAR_GAMECHANGER_027 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_27 } },
        { EFFECT_ID.APPEAR_GAMECHANGER_028 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_28 } },
        { EFFECT_ID.APPEAR_GAMECHANGER_029 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_29} },
        { EFFECT_ID.APPEAR_GAMECHANGER_030 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_30 } },
        { EFFECT_ID.APPEAR_GAMECHANGER_031 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_31} },
        { EFFECT_ID.APPEAR_GAMECHANGER_032 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_32 } },
        { EFFECT_ID.APPEAR_GAMECHANGER_033 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_33} },
        { EFFECT_ID.APPEAR_GAMECHANGER_034 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_34 } },
        { EFFECT_ID.APPEAR_GAMECHANGER_035 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_35 } },
        { EFFECT_ID.APPEAR_GAMECHANGER_036 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_36} },
        { EFFECT_ID.APPEAR_GAMECHANGER_037 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_37} },
        { EFFECT_ID.APPEAR_GAMECHANGER_038 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GCAPR_38} },


        {EFFECT_ID.BLANK_SPECIAL_001 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.SCRATCH_2} },
        {EFFECT_ID.BLANK_SPECIAL_002 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.ATTACK_SHINE_ALL} },
        {EFFECT_ID.BLANK_SPECIAL_003 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.MELT} },
        {EFFECT_ID.BLANK_SPECIAL_004 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.SCRATCH_2} },
        // 3個モードの暗転演出のサウンド挿入
        {EFFECT_ID.BLANK_SPECIAL_005 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.SCRATCH_2} },
        {EFFECT_ID.BLANK_SPECIAL_006 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.GATE_OPEN} },
        {EFFECT_ID.BLANK_SPECIAL_007 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.SLASH_2} },
        {EFFECT_ID.BLANK_SPECIAL_011 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.METAL_FLASH} },//角帯色きんいろ
        {EFFECT_ID.BLANK_SPECIAL_012 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.METAL_FLASH} },//角帯色しろ
        {EFFECT_ID.BLANK_SPECIAL_013 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.METAL_FLASH} },//角帯色おうごん
        {EFFECT_ID.BLANK_SPECIAL_014 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.DROP} },//角帯色あか
        {EFFECT_ID.BLANK_SPECIAL_015 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.DROP} },//角帯色みど
        {EFFECT_ID.BLANK_SPECIAL_016 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.DROP} },//角帯色あお
        {EFFECT_ID.BLANK_SPECIAL_017 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.DROP} },//角帯色むらさき
        {EFFECT_ID.BLANK_SPECIAL_018 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.BLK_18, SoundConfig.SE_Type.EXPLOSION_2} },


        {EFFECT_ID.SOUL_LAPIS_01 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SOUL_LAPIS_01 } },
        {EFFECT_ID.SOUL_UNION_01 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SOUL_UNION_01 } },
        {EFFECT_ID.SOUL_TAOSIN_01 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SOUL_TAOSHIN_01 } },
        {EFFECT_ID.SOUL_MAGNA_01 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SOUL_MAGNA_01 } },
        {EFFECT_ID.SOUL_SHEDO_01 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SOUL_SHEDO_01 } },
        {EFFECT_ID.SOUL_LAPIS_02 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SOUL_LAPIS_02 } },
        {EFFECT_ID.SOUL_UNION_02 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SOUL_UNION_02 } },
        {EFFECT_ID.SOUL_TAOSIN_02 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SOUL_TAOSHIN_02 } },
        {EFFECT_ID.SOUL_MAGNA_02 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SOUL_MAGNA_02 } },
        {EFFECT_ID.SOUL_SHEDO_02 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SOUL_SHEDO_02 } },
        {EFFECT_ID.SOUL_LAPIS_03 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SOUL_LAPIS_03 } },
        {EFFECT_ID.SOUL_UNION_03 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SOUL_UNION_03 } },
        {EFFECT_ID.SOUL_TAOSIN_03 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SOUL_TAOSHIN_03 } },
        {EFFECT_ID.SOUL_MAGNA_03 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SOUL_MAGNA_03 } },
        {EFFECT_ID.SOUL_SHEDO_03 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SOUL_SHEDO_03 } },


        {EFFECT_ID.ATTACK_SPELL_001 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SPELL_EFFECT_01 } },
        {EFFECT_ID.ATTACK_SPELL_002 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SPELL_EFFECT_02 } },
        {EFFECT_ID.ATTACK_SPELL_003 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SPELL_EFFECT_03 } },
        {EFFECT_ID.ATTACK_SPELL_004 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SPELL_EFFECT_04 } },
        {EFFECT_ID.ATTACK_SPELL_005 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SPELL_EFFECT_05 } },
        {EFFECT_ID.ATTACK_SPELL_006 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SPELL_EFFECT_06 ,SoundConfig.SE_Type.EXPLOSION_1} },
        {EFFECT_ID.ATTACK_SPELL_007 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GAS_SPOUT } },
        {EFFECT_ID.ATTACK_SPELL_008 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SPELL_EFFECT_08 } },
        {EFFECT_ID.ATTACK_SPELL_009 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SPELL_EFFECT_09 } },
        {EFFECT_ID.ATTACK_SPELL_010 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SPELL_EFFECT_10 } },
        {EFFECT_ID.ATTACK_SPELL_011 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SPELL_EFFECT_11 } },
        {EFFECT_ID.ATTACK_SPELL_012 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SPELL_EFFECT_12 } },
        {EFFECT_ID.ATTACK_SPELL_013 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SPELL_EFFECT_13 } },
        {EFFECT_ID.ATTACK_SPELL_014 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SPELL_EFFECT_14 } },
        {EFFECT_ID.ATTACK_SPELL_015 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SPELL_EFFECT_15 } },
        {EFFECT_ID.ATTACK_SPELL_016 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_FIRE,SoundConfig.SE_Type.SHOOT_EFFECT_2} },
        {EFFECT_ID.ATTACK_SPELL_017 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.GAS_SPOUT  } },
        {EFFECT_ID.ATTACK_SPELL_018 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SPELL_EFFECT_18 } },
        {EFFECT_ID.ATTACK_SPELL_019 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.SPELL_EFFECT_19 } },
        {EFFECT_ID.ATTACK_SPELL_020 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_DARK} },
        {EFFECT_ID.ATTACK_SPELL_021 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.ATTACK_SHINE_ALL} },
        {EFFECT_ID.ATTACK_SPELL_022 , new SoundConfig.SE_Type[]{ SoundConfig.SE_Type.EXPLOSION_2 } },
        {EFFECT_ID.ATTACK_SPELL_023 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.SPELL_EFFECT_23 } },
        {EFFECT_ID.ATTACK_SPELL_024 , new SoundConfig.SE_Type[]{SoundConfig.SE_Type.ATTACK_FIRE,SoundConfig.SE_Type.ATTACK_FIRE_ALL} },

    };

    /// <summary>
    /// HI is 0 through SORRY 4, and MAX is 5, the number of emotes.
    /// </summary>
    public enum EMOTES
    {
        HI = 0,
        THINK,
        GOOD,
        MISS,
        SORRY,
        MAX,
    }


    /// <summary>
    /// MAP_1 to MAP_4 are 1 to 4, each equal to the number in its name, with NONE 0 and MAX 5 on
    /// either side.
    /// </summary>
    public enum BATTLEBG_ID {
        NONE = 0,
        MAP_1,
        MAP_2,
        MAP_3,
        MAP_4,
        MAX,
    }

    /// <summary>
    /// NONE and MAX have no entry, so the indexer throws KeyNotFoundException for them. Use
    /// ContainsKey or TryGetValue when the id can be one of those.
    /// </summary>
    public static readonly Dictionary<BATTLEBG_ID, string> battleBg_AssetNames = new Dictionary<BATTLEBG_ID, string>()
    {
        {BATTLEBG_ID.MAP_1 , "Map_digital_001" },
        {BATTLEBG_ID.MAP_2 , "Map_normal_001" },
        {BATTLEBG_ID.MAP_3 , "Map_practice_001" },
        {BATTLEBG_ID.MAP_4 , "Map_water_001" },

    };
    /// <summary>
    /// Decodes a byte array as UTF-8 into a string, the reverse of ConvertByte. For ordinary text,
    /// ConvertByte followed by this returns the same characters: 獣 becomes three bytes and comes
    /// back as 獣.
    /// </summary>
    public static string ConvertStr(byte[] byte_) {

        // A null array is treated as empty, so the result is an empty string rather than an
        // exception.
        byte[] tmp = byte_ == null ? new byte[0] : byte_;

        // Encoding.UTF8 replaces invalid byte sequences with U+FFFD. Bytes that are not valid
        // UTF-8 therefore do not survive a round trip through ConvertByte.
        string str = System.Text.Encoding.UTF8.GetString(tmp);
        return str;

    }

    /// <summary>
    /// Encodes text as UTF-8, with one byte per ASCII character and more for other characters. The
    /// single character 獣 gives 3 bytes, so the length of the result can exceed the character
    /// count.
    /// </summary>
    public static byte[] ConvertByte(string str_) {
        // A null string becomes an empty array.
        string tmp = str_ == null ? string.Empty : str_;
        // GetBytes writes no byte-order mark, so the result holds exactly the UTF-8 bytes of the
        // text.
        byte[] byte_ = System.Text.Encoding.UTF8.GetBytes(tmp);
        // Encoding.GetBytes allocates a new array on each call, so changing the returned bytes
        // affects no other caller.
        return byte_;

    }
}
