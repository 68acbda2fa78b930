/*
 * Declares the enum sets of SERIF_TYPE identifiers, one set per screen situation: my page notices,
 * mode, country and deck selection, matching, arena entry and battle results. Numbered members
 * such as _1 and _2 are variants for the same situation. MYPAGE_SERIF_TYPE also ends in MAX.
 */
using UnityEngine;

public class NaviSerifConfig
{

	public enum MYPAGE_SERIF_TYPE
	{
		//フレンドリクエスト着信
		FRIEND_REQUEST_1,
		FRIEND_REQUEST_2,
		
		//メール着信
		MESSAGE_RECEIVE_1,
		MESSAGE_RECEIVE_2,
		
		//バトルリクエスト着信
		BATTLE_REQUEST_1,
		BATTLE_REQUEST_2,
		
		//マイページランダム
		MYPAGE_RANDAM_1,
		MYPAGE_RANDAM_2,
		MYPAGE_RANDAM_3,
		MYPAGE_RANDAM_4,
		MYPAGE_RANDAM_5,
		MYPAGE_RANDAM_6,
		MYPAGE_RANDAM_7,
		MYPAGE_RANDAM_8,
		MYPAGE_RANDAM_9,
		
		//ミッション未完了（達成数存在）
		MISSION_EXIST_1,
		MISSION_EXIST_2,

		//ミッション未完了（達成数0）
		MISSION_NOT_EXIST,

		//プレゼント未受領
		GIFT_EXIST,
		//イベント情報
		EVENT_INFO,
		//アリーナ参加中
		JOINED_ARENA,

		/// <summary>
		/// MAX comes after the last real member, so (int)MAX is 21, the number of values before it,
		/// and can bound loops or size arrays.
		/// </summary>
		MAX
	}

	public enum BS_SELECT_MODE_SERIF_TYPE
	{
		SELECT_MODE_1,
		SELECT_MODE_2,
		SELECT_MODE_3
	}
	public enum BS_SELECT_COUNTRY_SERIF_TYPE
	{
		SELECT_COUNTRY_1,
		SELECT_COUNTRY_2
	}
	public enum ARENA_SELECT_COUNTRY_SERIF_TYPE
	{
		ARENA_SELECT_COUNTRY_1,
		ARENA_SELECT_COUNTRY_2
	}	
	public enum BS_PVP_SELECT_DECK_SERIF_TYPE
	{
		PVP_SELECT_DECK_1,
		PVP_SELECT_DECK_2
	}
	public enum BS_PRACTICE_SELECT_DECK_SERIF_TYPE
	{
		PRACTICE_SELECT_DECK_1,
		PRACTICE_SELECT_DECK_2
	}
	public enum BS_MATCHING_CHEAK_SERIF_TYPE
	{
		MATCHING_CHEAK_1,
		MATCHING_CHEAK_2
	}
	
	public enum ARENA_ENTRY_SERIF_TYPE
	{
		ENTRY_ARENA_1,
		ENTRY_ARENA_2
	}
	
	public enum RESULT_SERIF_TYPE
	{
		BATTLE_WIN_1,
		BATTLE_WIN_2,
		BATTLE_LOSE_1,
		BATTLE_LOSE_2,
		LEVEL_UP,
		RANK_UP
	}
}
