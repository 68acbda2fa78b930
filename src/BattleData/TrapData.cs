/*
 * Carries a trap command: the card id, effect id, field list, position, remaining turns and a
 * target value, kept in Trap. A null field list becomes an empty array. The card id serves as the
 * VCDID and the single TCDID, and the effect id serves as the EFID.
 */
namespace BattleData
{
	//トラップのセット・起動・廃棄・ターンカウント
	public class TrapData : CommondData
	{
		public class Trap
		{
			public long cdid;
			public long efid;
			public long[] fld;
			public int pos;
			public int cnt;
			public int target;

			public Trap(long cdid_, long efid_, long[] fld_, int pos_, int cnt_, int target_, long tCdid_)
			{
				cdid = cdid_;
				efid = efid_;
				fld = fld_ ?? new long[0];
				pos = pos_;
				cnt = cnt_;
				target = target_;
			}
		}

		Trap trap;

		public TrapData(ConnectControl.COMMOND commond_, long mid_, Trap trap_) : base(commond_, mid_)
		{
			trap = trap_;
		}

		public long GetCdid() { return trap.cdid; }
		public long GetEfid() { return trap.efid; }
		public long[] GetFld() { return trap.fld; }
		public int GetPos() { return trap.pos; }
		//残りターン
		public int GetCnt() { return trap.cnt; }
		public int GetTarget() { return trap.target; }
		public override long GetEFID() { return trap.efid; }
		public override long GetVCDID() { return trap.cdid; }
		public override long[] GetTCDID() { return new long[] { trap.cdid }; }
	}
}
