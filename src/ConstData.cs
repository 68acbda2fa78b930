/*
 * Holds named string constants, most with a Prefs prefix, covering identity, sound volumes,
 * tutorial progress, battle settings and room matching, plus one network timeout name. Callers
 * read them through the type name, with no instance of this component needed.
 */
using UnityEngine;

public class ConstData : MonoBehaviour
{
    /// <summary>
    /// Const values are compiled into every call site that uses them, so a changed string takes
    /// effect there only after those callers are rebuilt. Each value shown is distinct, so no two
    /// names share a key.
    /// </summary>
    public const string PrefsUUID = "uuid";
    public const string PrefsMID = "mid";
    public const string PrefsSOCIAL = "soci";
    public const string PrefsDebugBaseUrl = "baseurl";
    public const string PrefsFileCache = "cache";
    public const string PrefsRemnant = "remnant";
    public const string PrefsSe = "SoundManager_se";
    public const string PrefsBgm = "SoundManager_bgm";
    public const string PrefsVoice = "SoundManager_voice";
    public const string PrefsNaviVoice = "SoundManager_naviVoice";
    public const string PrefsAssetSize = "ASSET_SIZE";
    public const string PrefsTransferPassSize = "TRANSFER_PASS_SIZE";
    public const string PrefsNaviID = "NAVI_ID";
    public const string PrefsTutoID = "TUTO_CLEAR";
    public const string PrefsTutoMode = "TUTO_MODE";
    public const string PrefsTutoFirstBATTLE = "TUTO_BATTLE";
    public const string PrefsTutoFirstBUILD = "TUTO_BUILD";
    public const string PrefsTutoFirstDECK_1 = "TUTO_DECK_1";
    public const string PrefsTutoFirstDECK_2 = "TUTO_DECK_2";
    public const string PrefsTutoFirstDECK_3 = "TUTO_DECK_3";
    public const string PrefsTutoFirstPROFILE = "TUTO_PROFILE";
    public const string PrefsTutoFirstSHOP = "TUTO_SHOP";
    public const string PrefsBattleSettingMode = "BATTLE_SETTING_MODE";
    public const string PrefsBattleFieldMode = "BATTLE_FIELD_MODE";
    public const string PrefsParentType = "ROOM_MATCH_PARENT_TYPE";
    public const string PrefsRoomType = "ROOM_MATCH_TYPE";
    public const string PrefsRoomNo = "ROOM_MATCH_NO";
    public const string PrefsRoomName = "ROOM_MATCH_NAME";
    public const string PrefsRoomViewID_Player = "PLAYER_VIEW_ID";
    public const string PrefsRoomViewID_Enemy = "ENEMY_VIEW_ID";
    public const string PrefsRoomFriendID = "ROOM_MATCH_FRIEND_ID";
    /// <summary>
    /// This constant and the next both name a timeout but hold different strings, so they are
    /// separate keys.
    /// </summary>
    public const string PrefsConfigNetTimeout = "NetTimeOut";
    public const string ConfigNetworkConnectTimeout = "network_connect_timeout";
}
