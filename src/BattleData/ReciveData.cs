/*
 * Groups the contents of the actions the player sent, with one nested payload for each kind of
 * action: mulligan, reboot, summon, attack, boost, spell, trap and ability. Each payload keeps
 * private fields set in its constructor and exposes only getters. The parameterless constructor
 * fills every slot with an empty payload, so untouched actions read as zeros instead of null.
 * ErrorData reuses the SUMMON, ATTACK, BOOST, TRAP and SPELL types.
 */
namespace BattleData
{
	//送った行動の内容（APIの送信内容、エラー時の巻き戻し、相手へのRPCに使う）
	public class ReciveData
	{
		public class MULLIGUN
		{
			string mulligunStr;
			/// <summary>
			/// Defaults to an empty string.
			/// </summary>
			public MULLIGUN() : this(string.Empty) { }
			/// <summary>
			/// The string is stored as given, so a null argument stays null.
			/// </summary>
			public MULLIGUN(string mulligunStr_) { mulligunStr = mulligunStr_; }
			//戻す手札の cdid をカンマでつないだもの
			public string GetMulligunStr() { return mulligunStr; }
		}

		public class REBOOT
		{
			int rebootType;
			/// <summary>
			/// The reboot type defaults to 0.
			/// </summary>
			public REBOOT() : this(0) { }
			public REBOOT(int rebootType_) { rebootType = rebootType_; }
			public int GetRebootType() { return rebootType; }
		}

		public class SUMMON
		{
			long cdid;
			int pos;
			long sid;
			int oh;
			int cho;
			int sel;
			/// <summary>
			/// The parameterless payloads leave every id and value at 0.
			/// </summary>
			public SUMMON() { }
			/// <summary>
			/// The argument order is cdid, pos, sid, oh, cho, sel, while Com in ComData puts sel
			/// before oh and cho; check the order when mapping between them.
			/// </summary>
			public SUMMON(long cdid_, int pos_, long sid_, int oh_, int cho_, int sel_)
			{
				cdid = cdid_;
				pos = pos_;
				sid = sid_;
				oh = oh_;
				cho = cho_;
				sel = sel_;
			}
			public long GetCdid() { return cdid; }
			public int GetPos() { return pos; }
			public long GetSid() { return sid; }
			public int GetOh() { return oh; }
			public int GetCho() { return cho; }
			public int GetSel() { return sel; }
		}

		public class ATTACK
		{
			long cdid;
			int sel;
			long sid;
			public ATTACK() { }
			/// <summary>
			/// The argument order is cdid, sel, sid.
			/// </summary>
			public ATTACK(long cdid_, int sel_, long sid_)
			{
				cdid = cdid_;
				sel = sel_;
				sid = sid_;
			}
			public long GetCdid() { return cdid; }
			public int GetSel() { return sel; }
			public long GetSid() { return sid; }
		}

		public class BOOST
		{
			long cdid;
			long sid;
			public BOOST() { }
			public BOOST(long cdid_, long sid_)
			{
				cdid = cdid_;
				sid = sid_;
			}
			public long GetCdid() { return cdid; }
			public long GetSid() { return sid; }
		}

		public class SPELL
		{
			long cdid;
			int sel;
			long sid;
			int oh;
			int cho;
			public SPELL() { }
			/// <summary>
			/// The argument order is cdid, sel, sid, oh, cho.
			/// </summary>
			public SPELL(long cdid_, int sel_, long sid_, int oh_, int cho_)
			{
				cdid = cdid_;
				sel = sel_;
				sid = sid_;
				oh = oh_;
				cho = cho_;
			}
			public long GetCdid() { return cdid; }
			public int GetSel() { return sel; }
			public long GetSid() { return sid; }
			public int GetOh() { return oh; }
			public int GetCho() { return cho; }
		}

		public class TRAP
		{
			long cdid;
			public TRAP() { }
			public TRAP(long cdid_) { cdid = cdid_; }
			public long GetCdid() { return cdid; }
		}

		public class ABILITY
		{
			long cdid;
			int sel;
			long sid;
			int abilityID;
			public ABILITY() { }
			/// <summary>
			/// The argument order is cdid, sel, sid, abilityID.
			/// </summary>
			public ABILITY(long cdid_, int sel_, long sid_, int abilityID_)
			{
				cdid = cdid_;
				sel = sel_;
				sid = sid_;
				abilityID = abilityID_;
			}
			public long GetCdid() { return cdid; }
			public int GetSel() { return sel; }
			public long GetSid() { return sid; }
			public int GetAbilityID() { return abilityID; }
		}

		/// <summary>
		/// These are public fields, so callers may replace any payload, or set it to null, after
		/// construction.
		/// </summary>
		public MULLIGUN mulligun;
		public REBOOT reboot;
		public SUMMON summon;
		public ATTACK attack;
		public BOOST boost;
		public SPELL spell;
		public TRAP trap;
		public ABILITY ability;

		public ReciveData() : this(new MULLIGUN(), new REBOOT(), new SUMMON(), new ATTACK(), new BOOST(), new SPELL(), new TRAP(), new ABILITY())
		{
		}

		/// <summary>
		/// Stores each argument as given; nulls are not replaced with empty payloads.
		/// </summary>
		public ReciveData(MULLIGUN mulligun_, REBOOT reboot_, SUMMON summon_, ATTACK attack_, BOOST boost_, SPELL spell_, TRAP trap_, ABILITY ability_)
		{
			mulligun = mulligun_;
			reboot = reboot_;
			summon = summon_;
			attack = attack_;
			boost = boost_;
			spell = spell_;
			trap = trap_;
			ability = ability_;
		}
	}
}
