/*
 * Holds one battle log line as received: owner, card, acting user, indent, action and values. It
 * also has a line index for battles shown on two lines and a separate count, both set after
 * construction.
 */
namespace BattleData
{
	//バトルログ1行（サーバーの btl_logs の1件）
	public class LogData
	{
		//サーバーの act の値
		public enum ACT
		{
			PLAY,
			PLAY_TOKEN,
			BATTLE,
			DAMAGE_UNIT,
			DAMAGE_PLAYER,
			RECOVER,
			RECOVER_REVERSE,
			DRAW,
			DUST_CARD,
			BACK_HAND,
			BOOST,
			ABILITY,
			BOOT_TRAP,
			BOOT_TRRIGER,
			STATUS_UP,
			STATUS_DOWN,
			STATUS_CHANGE,
			KEY_ADD,
			CHARGE_RESET,
			MEMORY_ADD_SUB,
			MEMORY_CHANGE,
			SOUL_ADD_SUB,
			SOUL_CHANGE,
			SOUL_REVIVE,
			SOULBURST,
			OVER_HEAT,
			REVIVE,
			ROB,
			COPY,
			TRANS_BEFORE,
			TRANS_AFTER,
			MAX
		}

		long mid;
		long cdid;
		long actMid;
		int indent;
		ACT act;
		long[] value;
		int battleCount;
		int count;

		public LogData(long mid_, long cdid_, long actMid_, int indent_, int act_, long[] value_)
		{
			mid = mid_;
			cdid = cdid_;
			actMid = actMid_;
			indent = indent_;
			// The server's act integer is cast straight to ACT, so the order of the enum members
			// must match the server's numbering. An unknown number keeps its raw value.
			act = (ACT)act_;
			// A null value list becomes empty, so GetValue never returns null.
			value = value_ ?? new long[0];
		}

		//ログの持ち主、カード、行動したユーザー、字下げ、行動、値
		public long GetMID() { return mid; }
		public long GetCDID() { return cdid; }
		public long GetActMid() { return actMid; }
		public int GetIndent() { return indent; }
		public ACT GetACT() { return act; }
		public long[] GetValue() { return value; }
		//バトルを2行に分けたときの行（0か1）
		public int GetBattleCount() { return battleCount; }
		public void SetBattleCount(int count_) { battleCount = count_; }
		public int GetCount() { return count; }
		public void SetCount(int count_) { count = count_; }
	}
}
