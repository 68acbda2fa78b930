/*
 * Bundles the ranking screen's data: the period strings, the BP and RP rankings, RP rewards by
 * rank range, and the rank point borders.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingInitDataPack {
	public string fromTime;
	public string toTime;
	public RankingData bpRankingData;
	public RankingData rpRankingData;
	public List<RewardData> rpRewardList;
	
	public List<RankBorderData> borderList;

	public class UserData {
		public int memberId = 0;
		/// <summary>
		/// Ranking position; the BP list shows negative values as unranked, and the RP list does
		/// the same for zero or below.
		/// </summary>
		public int rank = 0;
		public int rankPoint = 0;
		public int rankId = 0;
		public int titleId = 0;
		public string nickname;
	}

	public class RankingData {
		//プレイヤーのデータ
		public UserData player;
		//ランキングに表示する順位のデータ
		public List<UserData> list;
	}

	public class RewardData {
		/// <summary>
		/// Rank range from fromRank to toRank that this reward covers.
		/// </summary>
		public int fromRank;
		public int toRank;
		public int itemId;
		public int itemCategory;
		public int num;
	}
	public class RankBorderData {
		public int rankId = 0;
		public int fromPoint = 0;
		public int toPoint = 0;
	}
}
