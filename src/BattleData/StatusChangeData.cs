/*
 * Carries a change to one card's base values. Change holds the card id, three-value arrays for
 * power, HP and cost, and flags for which of them changed; the flags stay false until their
 * setters run. GetChangeData returns the Change object itself, so flags set on it later show
 * through every getter. The cause values and status string go to CommondData.
 */
namespace BattleData
{
	//ステータスの変動（基礎値の変動）
	public class StatusChangeData : CommondData
	{
		//各配列は [今, 基礎, ボーナス]
		public class Change
		{
			public long cdid;
			public int[] pow;
			public int[] hp;
			public int[] cost;
			public bool changePow;
			public bool changeHp;
			public bool changeCost;

			public Change(long cdid_, int[] pow_, int[] hp_, int[] cost_)
			{
				cdid = cdid_;
				pow = pow_;
				hp = hp_;
				cost = cost_;
			}

			public void SetChangePow(bool f_) { changePow = f_; }
			public void SetChangeHp(bool f_) { changeHp = f_; }
			public void SetChangeCost(bool f_) { changeCost = f_; }
		}

		Change change;

		public StatusChangeData(ConnectControl.COMMOND commond_, long mid_, Change change_, long causeMid_, long causeCdid_, string statusStr_)
			: base(commond_, mid_, causeCdid_, causeMid_, statusStr_)
		{
			change = change_;
		}

		public Change GetChangeData() { return change; }
		public long GetCdid() { return change.cdid; }
		public int[] GetPow() { return change.pow; }
		public int[] GetHp() { return change.hp; }
		public int[] GetCst() { return change.cost; }
		public bool GetChangePow() { return change.changePow; }
		public bool GetChangeHp() { return change.changeHp; }
		public bool GetChangeCost() { return change.changeCost; }
		public override long[] GetTCDID() { return new long[] { change.cdid }; }
	}
}
