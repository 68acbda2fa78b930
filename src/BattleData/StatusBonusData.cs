/*
 * Carries a status bonus or penalty on one card. Bonus holds the card id, three-value arrays for
 * power, HP and cost, the keywords, and flags that tell which of the three changed. The flags
 * start false and are set through their setters after construction. The outer class passes the
 * cause values and status string to CommondData and keeps the turn-end value itself.
 */
namespace BattleData
{
	//ステータスの加算・減算とキーワードの付与・削除
	public class StatusBonusData : CommondData
	{
		//各配列は [今, 基礎, ボーナス]
		public class Bonus
		{
			public long cdid;
			public int[] pow;
			public int[] hp;
			public int[] cost;
			public long[] keyword;
			public bool changePow;
			public bool changeHp;
			public bool changeCost;

			public Bonus(long cdid_, int[] pow_, int[] hp_, int[] cost_, long[] keyword_)
			{
				cdid = cdid_;
				pow = pow_;
				hp = hp_;
				cost = cost_;
				// A null keyword list is stored as an empty array, so GetKeyword never gives back
				// null for it.
				keyword = keyword_ ?? new long[0];
			}

			public void SetChangePow(bool f_) { changePow = f_; }
			public void SetChangeHp(bool f_) { changeHp = f_; }
			public void SetChangeCost(bool f_) { changeCost = f_; }
		}

		Bonus bonus;
		int turnEndBonus;

		public StatusBonusData(ConnectControl.COMMOND commond_, long mid_, Bonus bonus_, long causeMid_, long causeCdid_, string statusStr_, int turnEndBonus_)
			: base(commond_, mid_, causeCdid_, causeMid_, statusStr_)
		{
			bonus = bonus_;
			turnEndBonus = turnEndBonus_;
		}

		public long GetCdid() { return bonus.cdid; }
		public int[] GetPower() { return bonus.pow; }
		public int[] GetHp() { return bonus.hp; }
		public int[] GetCost() { return bonus.cost; }
		public long[] GetKeyword() { return bonus.keyword; }
		public bool GetChangePow() { return bonus.changePow; }
		public bool GetChangeHp() { return bonus.changeHp; }
		public bool GetChangeCost() { return bonus.changeCost; }
		//ターン終了までのボーナスか
		public int GetTurnEndBonus() { return turnEndBonus; }
		public override long[] GetTCDID() { return new long[] { bonus.cdid }; }
	}
}
