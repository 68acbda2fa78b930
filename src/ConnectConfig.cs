/*
 * Lists the server APIs as an enum, and the static constructor builds apiUrl from each member's
 * name, so the enum names are the URL paths. The remaining static fields hold what the last
 * response reported: its response code (starting as NG), the maintenance comment and the store
 * URL. ErrorType.NONE is a constant alias of Connect.ErrorTypeID.None.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// サーバーAPIの一覧と、最後の応答から分かったこと(応答コード、メンテナンスのコメント、ストアのURL).
/// </summary>
public static class ConnectConfig
{
	/// <summary>
	/// サーバーAPI. パスは apiUrl を参照.
	/// </summary>
	public enum ApiType
	{
		/// <summary>
		/// Has no underscore, so its path is the whole name lowercased: getassetbundleversion.
		/// </summary>
		GetAssetBundleVersion,
		GET_ASSET_SIZE,
		/// <summary>
		/// The path is built from the name as written, so this one is uesr/create; renaming any
		/// member changes the path it calls.
		/// </summary>
		UESR_CREATE,
		UESR_LOGIN,
		USER_TRANSFER,
		SET_USER_CODE,
		CREATE_NICKNAME,
		SET_BIRTHDAY,
		SET_TUTORIAL_STATUS,
		LOGIN_BONUS,
		GET_PLAYER_DATA,
		GET_PROFILE,
		GET_AVATAR,
		SET_AVATAR,
		GET_DEGREE,
		SET_DEGREE,
		GET_UNLOCK_STATUS,
		GET_CARD_HISTORY,
		GET_PAYMENT_STATUS,
		PAY_HISTORY,
		GET_RANK_LIST,
		GET_RP_REWARD_LIST,
		MYPAGE_GET_INFO,
		NAVI_GET_DATA,
		SET_PRESENT,
		SET_DELIVERY,
		SET_BTL_DECK_NO,
		PLAYER_ACHIEVEMENTS_GET_REWARD,
		ShopList,
		STORES_NATIVE_LIST,
		SHOP_PACK_BUY,
		SHOP_PACK_OPEN,
		CARD_LIST_GET_CARD,
		CARD_LIST_GET_DELETE_DATA,
		CARD_LIST_DELETE,
		EDIT_DECK_GET_DECK_MANAGE,
		EDIT_DECK_SET_DECK_MANAGE,
		EDIT_DECK_GET_DECK,
		EDIT_DECK_SET_DECK,
		EDIT_DECK_SET_DECK_NAME,
		EDIT_DECK_DELETE_DECK,
		EDIT_DECK_GET_AUTO_DECK,
		EDIT_DECK_GET_CARD_LIST,
		EDIT_DECK_GET_COUNTRY,
		EDIT_DECK_CREATE_CARD,
		EDIT_DECK_DEL_CARD,
		MISSION_GET_LIST,
		MISSION_GET_PARAM,
		MISSION_GET_REWARD,
		MISSION_SET_PLAYER,
		MISSION_CANSEL,
		ARENA_GET_PARAM,
		ARENA_GET_ITEM,
		ARENA_ENTRY,
		ARENA_GET_COUNTRY,
		ARENA_GET_SELECT_CARD,
		ARENA_GET_DECK_CARD,
		ARENA_SET_DECK_CARD,
		ARENA_GET_RESULT,
		FRIEND_GET_LIST,
		FRIEND_GET_APPLYING,
		FRIEND_GET_APPLICANT,
		FRIEND_SEARCH,
		FRIEND_REQUEST,
		FRIEND_APPROVAL,
		FRIEND_REFUSE,
		FRIEND_CANCEL,
		FRIEND_REMOVE,
		FRIEND_INVITE,
		FRIEND_RECEIVE,
		ROOM_MATCH_CREATE,
		ROOM_MATCH_JOIN,
		BATTLE_SETTING_PVP_READY,
		BATTLE_MATCHING_ENTRY,
		BATTLE_MATCHING_CANCEL,
		BATTLE_MATCHING_COM,
		BATTLE_MATCHING_ROOM,
		BATTLE_MATCHING_STORY,
		BATTLE_MATCHING_SUCCESS,
		BATTLE_MATCHING_NG,
		BATTLE_CREATE_GAME,
		BATTLE_GET_INIT,
		BATTLE_GET_DECKS,
		BATTLE_DRAW_CARD_FIRST,
		BATTLE_RETLY_CARD,
		BATTLE_DRAW_CARD,
		BATTLE_CHARGE_PHASE,
		BATTLE_REBOOT_PHASE,
		BATTLE_SELECT_CARD,
		BATTLE_SUMMON_UNIT,
		BATTLE_BOOST_UNIT,
		BATTLE_ATTACK_UNIT,
		BATTLE_USE_SPELL,
		BATTLE_USE_ABILITY,
		BATTLE_USE_PON,
		BATTLE_SET_TRAP,
		BATTLE_COM_ACTION,
		BATTLE_TURN_END,
		BATTLE_GIVE_UP,
		BATTLE_DISCONNECT,
		BATTLE_RESULT,
		DEBUG_ADD_BP_POINT,
		DEBUG_ADD_NEURO,
		DEBUG_ADD_TICKET,
		DEBUG_BATTLE_DRAW,
		DEBUG_BATTLE_STATUS,
		DEBUG_COUNTRY_LEVEL_MAX,
		DEBUG_COUNTRY_LEVEL_RESET,
		DEBUG_CREATE_DUST,
		DEBUG_DELETE_LOGIN_DATE,
		DEBUG_RESET_MISSIONS,
		/// <summary>
		/// Only the first underscore becomes a slash, so this path is
		/// debug/update_login_date_to_previous.
		/// </summary>
		DEBUG_UPDATE_LOGIN_DATE_TO_PREVIOUS,
		STORY_GET_INFO,
		/// <summary>
		/// Max is a member too, so the static constructor also gives it a path, max.
		/// </summary>
		Max,
	}

	/// <summary>
	/// 各APIの UserConfig.html_base からのパス: 名前を小文字にして最初の "_" を "/" にしたもの.
	/// 例: BATTLE_ATTACK_UNIT は "battle/attack_unit"、ShopList は "shoplist".
	/// </summary>
	public static readonly Dictionary<ApiType, string> apiUrl = new Dictionary<ApiType, string>();

	/// <summary>
	/// Connect.ErrorTypeID の別名 (呼び出し側が ConnectConfig.ErrorType.NONE と比べる).
	/// </summary>
	public static class ErrorType
	{
		public const Connect.ErrorTypeID NONE = Connect.ErrorTypeID.None;
	}

	// 最後の応答の response_code (ErrorControl が表示を選ぶ)
	public static Connect.RESPONSE_CODE m_ResponseCode = Connect.RESPONSE_CODE.NG;

	// メンテナンス中のコメント
	public static string m_MaintComment = string.Empty;

	// バージョンアップ時のストアのURL
	public static string m_StoreUrl = string.Empty;

	/// <summary>
	/// Runs once, before any static member is first used and after the field initializers, so
	/// apiUrl already exists here and is full before anyone reads it.
	/// </summary>
	static ConnectConfig()
	{
		// Dictionary.Add throws on a repeated key, so each member must keep its own value; two
		// members sharing one value would fail here.
		foreach (ApiType at in Enum.GetValues(typeof(ApiType))) {
			// ToLowerInvariant gives the same path under every device culture.
			string name = at.ToString().ToLowerInvariant();
			int sep = name.IndexOf('_');
			apiUrl.Add(at, sep < 0 ? name : name.Substring(0, sep) + "/" + name.Substring(sep + 1));
		}
	}
}
