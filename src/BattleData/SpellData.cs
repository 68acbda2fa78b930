/*
 * Carries a spell or ability use: the card id, the sid, the selection and the effect id, kept in
 * Spell. The card id is both the VCDID and the single TCDID, and the effect id is the EFID.
 */
namespace BattleData
{
	//スペル・能力の使用（使用失敗・スペル回数も同じ形）
	public class SpellData : CommondData
	{
		public class Spell
		{
			public long cdid;
			public long sid;
			public int sel;
			public long efid;

			public Spell(long cdid_, long sid_, int sel_, int oh_, long efid_, long sEfid_)
			{
				cdid = cdid_;
				sid = sid_;
				sel = sel_;
				efid = efid_;
			}
		}

		Spell spell;

		public SpellData(ConnectControl.COMMOND commond_, long mid_, Spell spell_) : base(commond_, mid_)
		{
			spell = spell_;
		}

		public long GetCdid() { return spell.cdid; }
		public long GetSid() { return spell.sid; }
		public int GetSel() { return spell.sel; }
		public long GetEfid() { return spell.efid; }
		public override long GetEFID() { return spell.efid; }
		public override long GetVCDID() { return spell.cdid; }
		public override long[] GetTCDID() { return new long[] { spell.cdid }; }
	}
}
