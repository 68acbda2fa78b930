using UnityEngine;

/// <summary>
/// ミッション受け取りデータ
/// </summary>
public class MissionListData
{
	public int id;
	public string name;
	public int status;
	public int num;
	public int max;
	public int reward_type;
	public int reward_param;
	public string reward_param2;
	public int item_id;
	public int item_category;
	public int item_num;
	public string item_name;
	public int link;
	public string limit;
}

/// <summary>
/// ミッション
/// </summary>
public class MissionData
{
	/// <summary>
	/// Only this many missions are shown at once; any further ones are not displayed.
	/// </summary>
	public const int MISSION_MAX = 4; /// 表示ミッション数

	// ミッションタイプ
	// 表示優先度順
	public enum MISSION_TYPE
	{
		/// <summary>
		/// Types are listed in display priority order, so reordering them changes which missions
		/// show first.
		/// </summary>
		NORMAL,
		TUTORIAL,
		MONTHLY_1,
		MONTHLY_2,
		MONTHLY_3,
		EVENT,
		/// <summary>
		/// MAX is the count of real mission types, not a type itself, so any new type must go
		/// before it to keep the count right.
		/// </summary>
		MAX,
	}

	// 報酬タイプ
	public enum REWARD_TYPE
	{
		NEURO,
		BIT,
		PACK_TKT,
		BUILD_TKT,
		CARD,
		/// <summary>
		/// MAX is the count of real reward types, so any new reward type must go before it.
		/// </summary>
		MAX,
	}

	// ミッション状況
	public enum MISSION_STATE
	{
		NOT,
		READY,
		CLEAR,
	}

	// ページジャンプ
	public enum JUMP_PAGE_ID
	{
		non,		// なし
		MyPage,		// マイページ
		BattlePVP,	// 対人戦
		BattlePractice,	// 練習個人戦
		BattleBuild,	// 構築戦
		BtnRoomMatch,	// 合い言葉マッチング
		EditDeck,	// デッキ編集画面
		CardList,	// カードリスト
		Shop,		// ショップ画面
		Pofile,		// プロフィール画面
		ItemList,		// アイテムリスト画面
	}

	// ミッション内容
	public struct MISSIONDATA
	{
		public int				idx;			// 表示順		
		public int 				Id;				// ID
		public MISSION_TYPE 	msnType;		// ミッションタイプ
		public string 			strInfo;		// ミッション情報
		public int 				count;			// 達成数
		public int 				target;			// 目標数
		public Texture 			rewardTex;		// 報酬画像
		public REWARD_TYPE 		rewardType;		// 報酬タイプ
		public string 			rewardName;		// 報酬名前
		public int 				rewardParam;	// 報酬パラメータ
		public string 			rewardParam2;	// 報酬パラメータ2
		public int 				rewardCard;		// 報酬カードID
		public string 			strLimit;		// 期間
		public bool 			isCancel;		// 巻き戻し
		public bool				isDispCard;		// カードダイアログ表示
		public int				link;			// リンク先
		public int 				item_Id;
		public int 				item_Category;
		public int 				item_Num;
		public string 			item_Name;
	}
}
