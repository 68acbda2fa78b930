/*
 * Carries a summon: the card id, position, oh, effect id, attack values, and the id of the card it
 * was based on. SummonData reads each value through getters and also hands out the Summon object
 * itself. The card id is the VCDID and the single TCDID, and the effect id is the EFID.
 */
namespace BattleData
{
	//ユニットの召喚（ロブ・合体・ボルト召喚も）
	public class SummonData : CommondData
	{
		public class Summon
		{
			public long cdid;
			public int pos;
			public int oh;
			public long efid;
			public int atk;
			public int atkSt;
			public long bsCdid;

			public Summon(long cdid_, int pos_, int oh_, long efid_, int atk_, int atkSt_, long[] fld_, long bsCdid_, int triggerBit_)
			{
				cdid = cdid_;
				pos = pos_;
				oh = oh_;
				efid = efid_;
				atk = atk_;
				atkSt = atkSt_;
				bsCdid = bsCdid_;
			}

			public int GetPos() { return pos; }
		}

		Summon summon;

		public SummonData(ConnectControl.COMMOND commond_, long mid_, Summon summon_) : base(commond_, mid_)
		{
			summon = summon_;
		}

		public Summon GetSummon() { return summon; }
		public long GetCdid() { return summon.cdid; }
		public int GetPos() { return summon.pos; }
		public int GetOh() { return summon.oh; }
		public int GetAtk() { return summon.atk; }
		public int GetAtkSt() { return summon.atkSt; }
		//元になったカード（ロブ・合体の相手）
		public long GetBs_Cdid() { return summon.bsCdid; }
		public override long GetEFID() { return summon.efid; }
		public override long GetVCDID() { return summon.cdid; }
		public override long[] GetTCDID() { return new long[] { summon.cdid }; }
	}
}
