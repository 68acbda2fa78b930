/*
 * Wraps one attack command: the attacking card's cdid, the sel target code, sid, efid and the atk
 * count after the attack, read through getters and the CommondData overrides.
 */
namespace BattleData
{
	//ユニットの攻撃宣言
	public class AttackData : CommondData
	{
		//攻撃先（sel）
		public enum TARGET
		{
			UNIT,
			PLAYER,
			ENEMY,
			MAX
		}

		public class Attack
		{
			public long cdid;
			public int sel;
			public long sid;
			public long efid;
			public int atk;

			public Attack(long cdid_, int sel_, long sid_, long efid_, int atk_)
			{
				cdid = cdid_;
				sel = sel_;
				sid = sid_;
				efid = efid_;
				atk = atk_;
			}
		}

		Attack attack;

		public AttackData(ConnectControl.COMMOND commond_, long mid_, Attack attack_) : base(commond_, mid_)
		{
			attack = attack_;
		}

		public long GetCdid() { return attack.cdid; }
		public int GetSel() { return attack.sel; }
		public long GetSid() { return attack.sid; }
		//攻撃後の攻撃権
		public int GetAtk() { return attack.atk; }
		public override long GetEFID() { return attack.efid; }
		/// <summary>
		/// GetVCDID and GetTCDID both report the attacking cdid; GetTCDID builds a new one-element
		/// array on every call.
		/// </summary>
		public override long GetVCDID() { return attack.cdid; }
		public override long[] GetTCDID() { return new long[] { attack.cdid }; }
	}
}
