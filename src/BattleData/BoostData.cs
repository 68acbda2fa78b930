/*
 * Wraps one boost command on a card: cdid, sid and efid, with the boosted card reported both by
 * GetVCDID and in a fresh one-element GetTCDID array.
 */
namespace BattleData
{
	//ユニットのブースト
	public class BoostData : CommondData
	{
		public class Boost
		{
			public long cdid;
			public long sid;
			public long efid;

			public Boost(long cdid_, long sid_, long efid_)
			{
				cdid = cdid_;
				sid = sid_;
				efid = efid_;
			}
		}

		Boost boost;

		public BoostData(ConnectControl.COMMOND commond_, long mid_, Boost boost_) : base(commond_, mid_)
		{
			boost = boost_;
		}

		public long GetCdid() { return boost.cdid; }
		public long GetSid() { return boost.sid; }
		public override long GetEFID() { return boost.efid; }
		public override long GetVCDID() { return boost.cdid; }
		public override long[] GetTCDID() { return new long[] { boost.cdid }; }
	}
}
