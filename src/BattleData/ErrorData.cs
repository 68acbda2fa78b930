/*
 * Carries a failed action returned by the server: an ERROR_TYPE naming the action that failed, the
 * content that was sent for it and, for a disconnect, its type code. Each Error starts with an
 * empty payload for every action, so the getters for the other actions return empty objects rather
 * than null.
 */
namespace BattleData
{
	//コマンドエラー：失敗した行動と送った内容
	public class ErrorData : CommondData
	{
		public enum ERROR_TYPE
		{
			NONE,
			SUMMON,
			ATTACK,
			BOOST,
			TRAP,
			SPELL,
			SOULBUSRT,
			DISCONNECT,
			MAX
		}

		public class Error
		{
			public ERROR_TYPE type;
			public ReciveData.SUMMON summon = new ReciveData.SUMMON();
			public ReciveData.ATTACK attack = new ReciveData.ATTACK();
			public ReciveData.BOOST boost = new ReciveData.BOOST();
			public ReciveData.TRAP trap = new ReciveData.TRAP();
			public ReciveData.SPELL spell = new ReciveData.SPELL();
			public int disConnectType;

			/// <summary>
			/// Defaults to NONE, with every payload empty.
			/// </summary>
			public Error() : this(ERROR_TYPE.NONE)
			{
			}

			public Error(ERROR_TYPE type_)
			{
				type = type_;
			}

			/// <summary>
			/// Each setter replaces the default payload; passing null makes the matching getter
			/// return null.
			/// </summary>
			public void SetSummon(ReciveData.SUMMON summon_) { summon = summon_; }
			public void SetAttack(ReciveData.ATTACK attack_) { attack = attack_; }
			public void SetBoost(ReciveData.BOOST boost_) { boost = boost_; }
			public void SetTrap(ReciveData.TRAP trap_) { trap = trap_; }
			public void SetSpell(ReciveData.SPELL spell_) { spell = spell_; }
			public void SetDisConnectType(int type_) { disConnectType = type_; }
		}

		Error error;

		public ErrorData(ConnectControl.COMMOND commond_, long mid_, Error error_) : base(commond_, mid_)
		{
			error = error_;
		}

		public ERROR_TYPE GetErrorType() { return error.type; }
		public ReciveData.SUMMON GetSummon() { return error.summon; }
		public ReciveData.ATTACK GetAttack() { return error.attack; }
		public ReciveData.BOOST GetBoost() { return error.boost; }
		public ReciveData.TRAP GetTrap() { return error.trap; }
		public ReciveData.SPELL GetSpell() { return error.spell; }
		public int GetDisConnectType() { return error.disConnectType; }
	}
}
