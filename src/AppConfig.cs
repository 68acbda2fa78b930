/// <summary>
/// アプリの設定値と、サーバーの数値に名前を付けた列挙.
/// </summary>
public static class AppConfig
{
	// マイページで最初に開くページ(LoadTransition, MenuControl が読み書きする)
	public static string gotoPageName = null;

	// ルームマッチで部屋を作った側/入った側 (UserConfig.SetRoomMatchParentType)
	public const string ROOM_MATCH_PARENT = "parent";
	public const string ROOM_MATCH_CHILD = "child";

	// 順位表に出す上限を超えたときの表示
	public const string BP_RANKING_MAX_OVER = "100+";
	public const string RP_RANKING_MAX_OVER = "500+";

	// 引き継ぎの結果のメッセージ
	public const string TRANSFER_ERROR_MESSAGE_INPUT = "引き継ぎコードまたはパスワードが正しくありません。";
	public const string TRANSFER_ERROR_MESSAGE_RECORD = "パスワードを登録できませんでした。\n英数字で入力してください。";
	public const string TRANSFER_SUCCESS_MESSAGE_PASS = "パスワードを登録しました。\n引き継ぎコードとパスワードを控えてください。";
	public const string TRANSFER_SUCCESS_MESSAGE_TRANSFER = "引き継ぎが完了しました。\nタイトルへ戻ります。";

	/// <summary>
	/// カード一覧の表示 (PnlEditDeckControl.GetViewMode の値): HOLD は全カード、HAVE は持っているカード.
	/// </summary>
	public static class MODE_VIEW_CARD
	{
		public const int HOLD = 0;
		public const int HAVE = 1;
	}

	/// <summary>
	/// ランク (サーバーの rank_id は 1 から, WgtWpRankingList の名前の表の逆順). 最後のものが最高ランク.
	/// </summary>
	public enum RANK_TYPE
	{
		BRONZE_BEGINNER, SILVER_BEGINNER, GOLD_BEGINNER,
		BRONZE_CHALLENGER, SILVER_CHALLENGER, GOLD_CHALLENGER,
		THIRD_REGULAR, SECOND_REGULAR, FIRST_REGULAR,
		THIRD_CAPTAIN, SECOND_CAPTAIN, FIRST_CAPTAIN,
		THIRD_COLONEL, SECOND_COLONEL, FIRST_COLONEL,
		THIRD_GENERAL, SECOND_GENERAL, FIRST_GENERAL,
		BRAIN, BRAIN_MASTER, BRAIN_EMPEROR,
	}

	/// <summary>
	/// rank_id (1 から) の名前: WgtWpRankingList の名前の表 (最高ランクが先頭). 範囲外は空.
	/// </summary>
	public static string RankTypeToName(int rankId)
	{
		if (rankId < 1 || rankId > WgtWpRankingList.rankNameArray.Length) {
			return string.Empty;
		}
		return WgtWpRankingList.rankNameArray[WgtWpRankingList.rankNameArray.Length - rankId];
	}

	public enum RANKING_TYPE
	{
		BP,
		RP,
	}

	public enum ROOM_MATCH_STATE
	{
		NONE,
		MATCHING,
	}

	public enum DIALOG_TYPE
	{
		COMMON,
		CARD,
		PRESENT,
		DEGREE,
		SP_LOGIN,
		REWARD_CARD,
		RECEIPT,
	}

	/// <summary>
	/// 陣営 (サーバーの country_id. TCGCommon.COUNTRY と同じ値: JAPAN は LAPIS、CHINA は TAOSIN、
	/// INDIA は SHEDO、EU は MAGNA、USA は UNION).
	/// </summary>
	public enum COUNTRY_TYPE
	{
		JAPAN = 2,
		CHINA,
		INDIA,
		EU,
		USA,
	}

	/// <summary>
	/// カードのレア度 (TCGCommon.CARDRARE の RARE, SUPERRARE, GAMECHANGER と同じ値).
	/// </summary>
	public enum CARD_RARE_TYPE
	{
		RARE = 102,
		SUPER = 103,
		GC = 104,
	}

	/// <summary>
	/// 報酬の種類 (サーバーの item_category).
	/// </summary>
	public enum ITEM_CATEGORY
	{
		CARD = 1,
		PACK,
		TICKET,
		BOX,
		PROMOTION_PACK,
	}

	// 連続ログインの報酬
	public enum CON_LOG_ITEM_TYPE
	{
		CARD,
		OTHER,
	}

	// 連続ログインの報酬の枠
	public enum CON_LOG_ITEM_GET_TYPE
	{
		NOMAL,
		GOLD,
		SILVER,
	}

	// バトル画面の表示 (UserConfig.GetBattleFieldMode の値)
	public enum FIELD_TYPE
	{
		NORMAL,
		SIMPLE,
	}

	/// <summary>
	/// ナビキャラの表情 (サーバーの expression_id). 各表情は _A と目を閉じた _B の組.
	/// </summary>
	public enum NAVI_FACE_TYPE
	{
		NORMAL_A = 1,
		NORMAL_B,
		JOY_A,
		JOY_B,
		ANGER_A,
		ANGER_B,
		SORROW_A,
		SORROW_B,
		HAPPINNESS_A,
		HAPPINNESS_B,
		MAX,
	}

	public enum NAVI_POSE_TYPE
	{
		BODY_A = 1,
		MAX,
	}
}
