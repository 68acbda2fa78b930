/*
 * Carries one discarded card and the effect id played for it.
 */
namespace BattleData
{
	//カードの廃棄
	public class DustData : CommondData
	{
		public class Dust
		{
			public long cdid;
			public long efid;

			public Dust(long cdid_, long efid_)
			{
				cdid = cdid_;
				efid = efid_;
			}
		}

		Dust dust;

		public DustData(ConnectControl.COMMOND commond_, long mid_, Dust dust_) : base(commond_, mid_)
		{
			dust = dust_;
		}

		public long GetCdid() { return dust.cdid; }
		public override long GetEFID() { return dust.efid; }
		/// <summary>
		/// Builds a new one-element array on each call, so the discarded card is the only target.
		/// </summary>
		public override long[] GetTCDID() { return new long[] { dust.cdid }; }
	}
}
