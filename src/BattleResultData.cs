using System.Collections.Generic;
using UnityEngine;

//リザルト取得時に返却されます
public class BattleResultData {
	// messageData
	public string result;					// 勝ち、引き分け、負けのいずれか
	/// <summary>
	/// Ranks, levels, experience and points arrive as strings, so parse them before doing
	/// arithmetic or comparisons; each before/now pair gives the change over the match.
	/// </summary>
	public string beforeRank;				// 対戦前のランク
	public string nowRank;					// 対戦後のランク
	public string nickname;					// 自分の現在のニックネーム
	public string countryId;
	public string winsRank;
	public List<ExpData> expTableInfo;
	public string nowLevel;					// 対戦後のレベル
	public string nowExp;					// 対戦後の経験値
	public string beforeLevel;				// 対戦前のレベル
	public string beforeExp;				// 対戦前の経験値
	public int expUpNum;
	public int maxCountryLevel;				// 自国の現在の最高レベル
	public string btlType;
	public string beforePoint;				// 対戦前ランクポイント
	public string nowPoint;					// 対戦後ランクポイント
	public string beforeRankName;			// 対戦前ランク名称
	public string nowRankName;				// 対戦後ランク名称
	/// <summary>
	/// These matching bounds are also strings, so parse them before comparing them with nowPoint.
	/// </summary>
	public string minRankPoint;				// マッチング時のレートポイント下限
	public string maxRankPoint;				// マッチング時のレートポイント上限
	public int pointUpNum;
	public string beforeMonthlyRankingPoint;// 対戦前月間ランキングポイント
	public string nowMonthlyRankingPoint;	// 対戦後月間ランキングポイント
	public int monthlyRankingUpNum;			// 獲得した月間ランキングポイント
	public string unlockCid;
	public string eventParam;
	public string eventMessage;
	public int getMissionReward;

	// MISSION REWARD
	public List<RewardItemData> nowRewardList;			// 獲得報酬リスト
	/// <summary>
	/// Rewards are split by source into separate lists, so a full total needs all three.
	/// </summary>
	public List<RewardItemData> storyClearRewardList;	// 獲得ストーリー報酬リスト
	public List<RewardItemData> secretRewardList;		// シークレット報酬リスト

	// TITLE・称号
	public List<TitleData> titleList;		// 獲得称号リスト

	// ACHIEVEMENT
	public List<string> achievementList;	// 獲得実績リスト

	// TOP LEVEL
	public int     responseCode;			// 対戦結果取得時、万が一リザルト返却時に
	public string  status;					// 不正が見つかった時の対策
	public string  asset_version;
	/// <summary>
	/// This is a separate field from responseCode above; both are kept, so read the one that
	/// matches the level being handled.
	/// </summary>
	public int     response_code;			// トップレベル　自体の処理　と　messageDataの処理
	public bool    isPreMaintenance;		// 先行メンテナンス中か否か
	public string  preMaintenanceMessage;	// 先行メンテナンスの理由
}
