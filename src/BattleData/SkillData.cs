/*
 * Carries a skill or trigger activation: the card id, the effect id and a count or trigger value,
 * all kept in Skill. The effect id answers both GetEfid and the GetEFID override, and the card id
 * is the single TCDID.
 */
namespace BattleData
{
	//スキル・トリガーの発動、攻撃権チャージの変化
	public class SkillData : CommondData
	{
		public class Skill
		{
			public long cdid;
			public long efid;
			public int itera;

			public Skill(long cdid_, long efid_, int itera_)
			{
				cdid = cdid_;
				efid = efid_;
				itera = itera_;
			}
		}

		Skill skill;

		public SkillData(ConnectControl.COMMOND commond_, long mid_, Skill skill_) : base(commond_, mid_)
		{
			skill = skill_;
		}

		public long GetCdid() { return skill.cdid; }
		public long GetEfid() { return skill.efid; }
		//回数・トリガー番号などの値
		public int GetItera() { return skill.itera; }
		public override long GetEFID() { return skill.efid; }
		public override long[] GetTCDID() { return new long[] { skill.cdid }; }
	}
}
