/*
 * Carries a reset of one card's cost, power and HP, each as a three-value array. Reset keeps its
 * fields private and unchangeable after construction, and StatusResetData reads them only through
 * Reset's getters. The card id is the single TCDID, and the cause values and status string go to
 * CommondData.
 */
namespace BattleData
{
	//ステータスのリセット
	public class StatusResetData : CommondData
	{
		//各配列は [今, 基礎(最大), ボーナス]
		public class Reset
		{
			long cdid;
			int[] cost;
			int[] pow;
			int[] hp;

			public Reset(long cdid_, int[] cost_, int[] pow_, int[] hp_, int triggerBit_)
			{
				cdid = cdid_;
				cost = cost_;
				pow = pow_;
				hp = hp_;
			}

			public long GetCdid() { return cdid; }
			public int[] GetCost() { return cost; }
			public int[] GetPow() { return pow; }
			public int[] GetHp() { return hp; }
		}

		Reset reset;

		public StatusResetData(ConnectControl.COMMOND commond_, long mid_, Reset reset_, long causeMid_, long causeCdid_, string statusStr_)
			: base(commond_, mid_, causeCdid_, causeMid_, statusStr_)
		{
			reset = reset_;
		}

		public Reset GetResetData() { return reset; }
		public long GetCdid() { return reset.GetCdid(); }
		public int[] GetCst() { return reset.GetCost(); }
		public int[] GetPow() { return reset.GetPow(); }
		public int[] GetHp() { return reset.GetHp(); }
		public override long[] GetTCDID() { return new long[] { reset.GetCdid() }; }
	}
}
