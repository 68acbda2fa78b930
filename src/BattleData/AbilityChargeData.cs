/*
 * Wraps one ability-charge command for the given commond and mid with the count and cdid arrays it
 * was built with; the arrays are kept, not copied, and GetTCDID returns that same cdid array.
 */
namespace BattleData
{
	//能力の使用回数の充填
	public class AbilityChargeData : CommondData
	{
		public class AbilityCharge
		{
			public int[] count;
			public long[] cdid;

			public AbilityCharge(int[] count_, long[] cdid_)
			{
				count = count_;
				cdid = cdid_;
			}
		}

		AbilityCharge charge;

		public AbilityChargeData(ConnectControl.COMMOND commond_, long mid_, AbilityCharge charge_) : base(commond_, mid_)
		{
			charge = charge_;
		}

		public int[] GetAbilityCount() { return charge.count; }
		public long[] GetCdid() { return charge.cdid; }
		public override long[] GetTCDID() { return charge.cdid; }
	}
}
