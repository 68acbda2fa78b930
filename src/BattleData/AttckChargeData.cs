/*
 * Wraps one attack-charge command with the attack, cdid and atkSt arrays stored as passed;
 * GetTCDID hands back the cdid array itself, so a change made through it shows in GetCdid too.
 */
namespace BattleData
{
	//攻撃権の充填
	public class AttckChargeData : CommondData
	{
		public class AttackCharge
		{
			public int[] attack;
			public long[] cdid;
			public int[] atkSt;

			public AttackCharge(int[] attack_, long[] cdid_, int[] atkSt_)
			{
				attack = attack_;
				cdid = cdid_;
				atkSt = atkSt_;
			}
		}

		AttackCharge charge;

		public AttckChargeData(ConnectControl.COMMOND commond_, long mid_, AttackCharge charge_) : base(commond_, mid_)
		{
			charge = charge_;
		}

		public int[] GetAttack() { return charge.attack; }
		public long[] GetCdid() { return charge.cdid; }
		public int[] GetAtk_St() { return charge.atkSt; }
		public override long[] GetTCDID() { return charge.cdid; }
	}
}
