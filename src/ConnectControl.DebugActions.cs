/*
 * Builds scripted battle command sequences locally so each battle action can be played back from a
 * debug trigger without real match traffic. Every method follows the same path: it empties the
 * shared commondList, builds one or more BattleData command objects, gives each the lists from
 * GetApiList and GetReciveList, flags the final one with SetLastF(true), appends each through
 * AddCommondList, and then calls StartDebugCor. The user_ flag picks the side: true acts as the
 * player from GetMiD, false as the fixed id 1000336. Methods that put a new card into play first
 * register its data through AddDetialData, AddCardData, AddTexData and AddVoiceData, so the
 * command can refer to the card by id.
 */
using UnityEngine;

public partial class ConnectControl : AppBaseControl
{
	/// <summary>
	/// Builds a ROB_UNIT command in which the acting side takes the opposing side's debug unit. It
	/// copies the target's cost, HP, power and keywords into a new card, then issues one summon
	/// that names that new card and the original target.
	/// </summary>
	public void DEBUGRob_Unit(bool user_)
	{
		long m_id		= GetMiD();
		long dummy_id	= 1000336;
		// The acting side uses debugAttackCdid when user_ is true and debugDamageCdid when it is
		// false.
		long att_cdid   = user_ ? debugAttackCdid : debugDamageCdid;
		long def_cdid   = !user_ ? debugAttackCdid : debugDamageCdid;
		long att_pid    = user_ ? m_id : dummy_id;
		long def_pid    = !user_ ? m_id : dummy_id;
		// Any queued commands are dropped, so the sequence holds only what this call builds.
		commondList.Clear();
		int	 retn		= 0;
		long command_m_id  = att_cdid;
		// The opponent's summoned card is the source of the copied stats and is passed as the last
		// real id in the Summon.
		long cdid    = GetDebugSummonCdid(!user_);

		BattleData.CARDDATA own_card_data = GetCardData(cdid);
		long[] keywords = own_card_data.GetKeyWordIDS();

		BattleData.CARDDATA curren_data = new BattleData.CARDDATA();
		curren_data.SetCDID(GetDebugSummonCdid(user_, true));
		curren_data.SetMID((int)command_m_id);
		string comment1 = "DEBUG::COMMENT_0::" + curren_data.GetId();
		string comment2 = "DEBUG::COMMENT_1::" + curren_data.GetId();
		curren_data.SetCOMMENT(comment1, comment2);
		// Cost, HP and power each get their now and base values from the source card, so the copy
		// enters play with the target's current numbers.
		curren_data.SetNow(BattleData.STATUS_UPDATE.COST, own_card_data.GetNow(BattleData.STATUS_UPDATE.COST));
		curren_data.SetBase(BattleData.STATUS_UPDATE.COST, own_card_data.GetBase(BattleData.STATUS_UPDATE.COST));
		curren_data.SetBonus(BattleData.STATUS_UPDATE.COST, own_card_data.GetBase(BattleData.STATUS_UPDATE.COST));
		curren_data.SetCOUNTRY_ID(2);
		curren_data.SetNow(BattleData.STATUS_UPDATE.HP, own_card_data.GetNow(BattleData.STATUS_UPDATE.HP));
		curren_data.SetBase(BattleData.STATUS_UPDATE.HP, own_card_data.GetBase(BattleData.STATUS_UPDATE.HP));
		curren_data.SetBonus(BattleData.STATUS_UPDATE.HP, own_card_data.GetBase(BattleData.STATUS_UPDATE.HP));
		curren_data.SetKeywordIds(keywords);
		curren_data.SetKIND_ID(1);
		curren_data.SetNAME("DEBUG::DEBUGRob_Unit");
		curren_data.SetNow(BattleData.STATUS_UPDATE.POWER, own_card_data.GetNow(BattleData.STATUS_UPDATE.POWER));
		curren_data.SetBase(BattleData.STATUS_UPDATE.POWER, own_card_data.GetBase(BattleData.STATUS_UPDATE.POWER));
		curren_data.SetBonus(BattleData.STATUS_UPDATE.POWER, own_card_data.GetBase(BattleData.STATUS_UPDATE.POWER));
		curren_data.SetRARE_ID(101);
		curren_data.SetSUBJECT_ID(1);
		curren_data.SetTYPE_ID(1);
		curren_data.SetTarget(0, 0, 0);
		// The flag comes from the parity of MID, which is att_cdid cast to int. For example, MID 4
		// gives 1 and MID 7 gives 0.
		curren_data.SetUsFlag(curren_data.GetMID() % 2 == 0 ? 1 : 0);
		curren_data.SetVoice(new int[0]);
		curren_data.SetTriggerBit(0);
		// All four registries are filled before the command is queued, so playback can find the
		// card's detail, data, texture and voice by id.
		AddDetialData(curren_data.GetId());
		AddCardData(curren_data.GetId(), curren_data);
		AddTexData(curren_data.GetMID());
		AddVoiceData(curren_data.GetId());
		
		BattleData.CommondData setCommond;
		// retn is 0 here, so the Summon gets an empty long array.
		var summon = new BattleData.SummonData.Summon(curren_data.GetId(), DebugSummonPos, 0, 0, 1, 1, new long[retn], cdid, curren_data.GetTriggerBit());
		setCommond = new BattleData.SummonData(COMMOND.ROB_UNIT, att_pid, summon);
		setCommond.SetApiData(GetApiList());
		setCommond.SetReciveData(GetReciveList());
		// This is the only command in the sequence, so it carries the last flag.
		setCommond.SetLastF(true);
		AddCommondList(setCommond);
		StartDebugCor();
	}

	/// <summary>
	/// Builds a REVIVE_UNIT command for a new card with fixed cost, HP and power of 9. The card's
	/// single keyword comes from keyword_.
	/// </summary>
	public void DEBUGRevive(bool user_)
	{
		long m_id		= GetMiD();
		long dummy_id	= 1000336;
		long att_cdid   = user_ ? debugAttackCdid : debugDamageCdid;
		long def_cdid   = !user_ ? debugAttackCdid : debugDamageCdid;
		long att_pid    = user_ ? m_id : dummy_id;
		long def_pid    = !user_ ? m_id : dummy_id;
		commondList.Clear();
		long command_m_id  = att_cdid;
		int	 area		= 1;
		// keyword_ is cast to int and then widened to long, so the array holds exactly one keyword
		// id.
		long[] next_keywords = { (int)keyword_ };

		BattleData.CARDDATA curren_data = new BattleData.CARDDATA();
		curren_data.SetCDID(GetDebugSummonCdid(user_));
		curren_data.SetMID((int)command_m_id);
		string comment1 = "DEBUG::COMMENT_0::" + curren_data.GetId();
		string comment2 = "DEBUG::COMMENT_1::" + curren_data.GetId();
		curren_data.SetCOMMENT(comment1, comment2);
		curren_data.SetNow(BattleData.STATUS_UPDATE.COST, 9);
		curren_data.SetBase(BattleData.STATUS_UPDATE.COST, 9);
		curren_data.SetBonus(BattleData.STATUS_UPDATE.COST, 9);
		curren_data.SetCOUNTRY_ID(2);
		curren_data.SetNow(BattleData.STATUS_UPDATE.HP, 9);
		curren_data.SetBase(BattleData.STATUS_UPDATE.HP, 9);
		curren_data.SetBonus(BattleData.STATUS_UPDATE.HP, 9);
		curren_data.SetKeywordIds(next_keywords);
		curren_data.SetKIND_ID(1);
		curren_data.SetNAME("DEBUG::DEBUGSummon_OS_TRS");
		curren_data.SetNow(BattleData.STATUS_UPDATE.POWER, 9);
		curren_data.SetBase(BattleData.STATUS_UPDATE.POWER, 9);
		curren_data.SetBonus(BattleData.STATUS_UPDATE.POWER, 9);
		curren_data.SetRARE_ID(101);
		curren_data.SetSUBJECT_ID(1);
		curren_data.SetTYPE_ID(1);
		curren_data.SetTarget(0, 0, 0);
		curren_data.SetUsFlag(curren_data.GetMID() % 2 == 0 ? 1 : 0);
		curren_data.SetVoice(new int[0]);
		curren_data.SetTriggerBit(0);
		AddDetialData(curren_data.GetId());
		AddCardData(curren_data.GetId(), curren_data);
		AddTexData(curren_data.GetMID());
		AddVoiceData(curren_data.GetId());
		
		BattleData.CommondData setCommond;
		// The same one-keyword array given to the card goes into the Revive payload, together with
		// the fixed values 0 and 5 as passed.
		var revive = new BattleData.ReviveData.Revive(curren_data.GetId(), 0, 0, 0, 5, 5, 5, 5, 5, next_keywords, curren_data.GetTriggerBit());
		setCommond = new BattleData.ReviveData(COMMOND.REVIVE_UNIT, att_pid, revive);
		setCommond.SetApiData(GetApiList());
		setCommond.SetReciveData(GetReciveList());
		setCommond.SetLastF(true);
		AddCommondList(setCommond);

		StartDebugCor();
	}

	/// <summary>
	/// Builds a USE_SPELL command for a new type-2 card with all stats at 1 and no keywords. The
	/// spell is aimed at the opposing side's debug unit.
	/// </summary>
	public void DEBUGBootSpell(bool user_)
	{
		long m_id		= GetMiD();
		long dummy_id	= 1000336;
		long att_cdid   = user_ ? debugAttackCdid : debugDamageCdid;
		long def_cdid   = !user_ ? debugAttackCdid : debugDamageCdid;
		long att_pid    = user_ ? m_id : dummy_id;
		long def_pid    = !user_ ? m_id : dummy_id;
		commondList.Clear();
		long command_m_id  = att_cdid;
		int	 retn		= 1;
		
		BattleData.CARDDATA curren_data = new BattleData.CARDDATA();
		curren_data.SetCDID(GetDebugSummonCdid(user_, true));
		curren_data.SetMID((int)command_m_id);
		string comment1 = "DEBUG::COMMENT_0::" + curren_data.GetId();
		string comment2 = "DEBUG::COMMENT_1::" + curren_data.GetId();
		curren_data.SetCOMMENT(comment1, comment2);
		curren_data.SetNow(BattleData.STATUS_UPDATE.COST, 1);
		curren_data.SetBase(BattleData.STATUS_UPDATE.COST, 1);
		curren_data.SetBonus(BattleData.STATUS_UPDATE.COST, 1);
		curren_data.SetCOUNTRY_ID(2);
		curren_data.SetNow(BattleData.STATUS_UPDATE.HP, 1);
		curren_data.SetBase(BattleData.STATUS_UPDATE.HP, 1);
		curren_data.SetBonus(BattleData.STATUS_UPDATE.HP, 1);
		curren_data.SetKeywordIds(new long[0]);
		curren_data.SetKIND_ID(1);
		curren_data.SetNAME("DEBUG::DEBUGBootSpell");
		curren_data.SetNow(BattleData.STATUS_UPDATE.POWER, 1);
		curren_data.SetBase(BattleData.STATUS_UPDATE.POWER, 1);
		curren_data.SetBonus(BattleData.STATUS_UPDATE.POWER, 1);
		curren_data.SetRARE_ID(101);
		curren_data.SetSUBJECT_ID(1);
		curren_data.SetTYPE_ID(2);
		curren_data.SetTarget(0, 0, 0);
		curren_data.SetUsFlag(curren_data.GetMID() % 2 == 0 ? 1 : 0);
		curren_data.SetVoice(new int[0]);
		curren_data.SetTriggerBit(0);
		AddDetialData(curren_data.GetId());
		AddCardData(curren_data.GetId(), curren_data);
		AddTexData(curren_data.GetMID());
		AddVoiceData(curren_data.GetId());
		
		BattleData.CommondData setCommond;
		// The second argument is the opposing side's summoned card. The other values are passed
		// through unchanged.
		var spell = new BattleData.SpellData.Spell(curren_data.GetId(), GetDebugSummonCdid(!user_), 0, 0, 0, 115);
		setCommond = new BattleData.SpellData(COMMOND.USE_SPELL, att_pid, spell);
		setCommond.SetApiData(GetApiList());
		setCommond.SetReciveData(GetReciveList());
		setCommond.SetLastF(true);
		AddCommondList(setCommond);
		
		StartDebugCor();
	}

	/// <summary>
	/// Builds a SET_TRAP command that places up to two trap cards of type 3 for the acting side.
	/// The count is taken from debugMemory.
	/// </summary>
	public void DEBUGSetTrap(bool user_)
	{
		long m_id		= GetMiD();
		long dummy_id	= 1000336;
		long att_cdid   = user_ ? debugAttackCdid : debugDamageCdid;
		long def_cdid   = !user_ ? debugAttackCdid : debugDamageCdid;
		long att_pid    = user_ ? m_id : dummy_id;
		long def_pid    = !user_ ? m_id : dummy_id;
		commondList.Clear();
		long command_m_id  = att_cdid;
		int	 retn		= 1;
		// The trap count is capped at 2. For example, debugMemory 5 gives 2 traps, 1 gives 1, and
		// 0 gives none.
		int datumCount = Mathf.Min(debugMemory, 2);
		long[] triggerIds = new long[datumCount];

		// One CARDDATA instance is refilled on each pass, so every AddCardData call in the loop
		// receives the same object.
		BattleData.CARDDATA curren_data = new BattleData.CARDDATA();
		for(int i=0; i<triggerIds.Length; i++)
		{
			curren_data.SetCDID(GetDebugSummonCdid(user_, true));
			curren_data.SetMID((int)command_m_id);
			string comment1 = "DEBUG::COMMENT_0::" + curren_data.GetId();
			string comment2 = "DEBUG::COMMENT_1::" + curren_data.GetId();
			curren_data.SetCOMMENT(comment1, comment2);
			curren_data.SetNow(BattleData.STATUS_UPDATE.COST, 1);
			curren_data.SetBase(BattleData.STATUS_UPDATE.COST, 1);
			curren_data.SetBonus(BattleData.STATUS_UPDATE.COST, 1);
			curren_data.SetCOUNTRY_ID(2);
			curren_data.SetNow(BattleData.STATUS_UPDATE.HP, 1);
			curren_data.SetBase(BattleData.STATUS_UPDATE.HP, 1);
			curren_data.SetBonus(BattleData.STATUS_UPDATE.HP, 1);
			curren_data.SetKeywordIds(new long[0]);
			curren_data.SetKIND_ID(1);
			curren_data.SetNAME("DEBUG::DEBUGSetTrap");
			curren_data.SetNow(BattleData.STATUS_UPDATE.POWER, 1);
			curren_data.SetBase(BattleData.STATUS_UPDATE.POWER, 1);
			curren_data.SetBonus(BattleData.STATUS_UPDATE.POWER, 1);
			curren_data.SetRARE_ID(101);
			curren_data.SetSUBJECT_ID(1);
			curren_data.SetTYPE_ID(3);
			curren_data.SetTarget(0, 0, 0);
			curren_data.SetUsFlag(curren_data.GetMID() % 2 == 0 ? 1 : 0);
			curren_data.SetVoice(new int[0]);
			curren_data.SetTriggerBit(0);
			// The current pass's id is recorded before registration, so triggerIds keeps one id
			// per pass even though the object is reused.
			triggerIds[i] = curren_data.GetId();
			AddDetialData(curren_data.GetId());
			AddCardData(curren_data.GetId(), curren_data);
			AddTexData(curren_data.GetMID());
			AddVoiceData(curren_data.GetId());
		}
		
		BattleData.CommondData setCommond;
		// The Trap's own id is whatever the last loop pass left in curren_data, and its effect
		// comes from appearEffect_.
		var set_trap = new BattleData.TrapData.Trap(curren_data.GetId(), (int)appearEffect_, triggerIds, 0, 0, 0, 0);
		setCommond = new BattleData.TrapData(COMMOND.SET_TRAP, att_pid, set_trap);
		setCommond.SetApiData(GetApiList());
		setCommond.SetReciveData(GetReciveList());
		setCommond.SetLastF(true);
		AddCommondList(setCommond);
		
		StartDebugCor();
	}

	/// <summary>
	/// Builds a SET_TRAP command for exactly one type-3 trap card. A value derived from debugMemory
	/// is placed in the Trap payload.
	/// </summary>
	public void DEBUGSetTrap_OS(bool user_)
	{
		long m_id		= GetMiD();
		long dummy_id	= 1000336;
		long att_cdid   = user_ ? debugAttackCdid : debugDamageCdid;
		long def_cdid   = !user_ ? debugAttackCdid : debugDamageCdid;
		long att_pid    = user_ ? m_id : dummy_id;
		long def_pid    = !user_ ? m_id : dummy_id;
		commondList.Clear();
		long command_m_id  = att_cdid;
		int	 retn		= 1;
		int dataCount = 1;
		// The value is one less than debugMemory. For example, 3 gives 2, which is passed as the
		// Trap's fourth argument.
		int odMemory = debugMemory - 1;
		long[] triggerIds = new long[dataCount];

		BattleData.CARDDATA curren_data = new BattleData.CARDDATA();
		curren_data.SetCDID(GetDebugSummonCdid(user_, true));
		curren_data.SetMID((int)command_m_id);
		string comment1 = "DEBUG::COMMENT_0::" + curren_data.GetId();
		string comment2 = "DEBUG::COMMENT_1::" + curren_data.GetId();
		curren_data.SetCOMMENT(comment1, comment2);
		curren_data.SetNow(BattleData.STATUS_UPDATE.COST, 1);
		curren_data.SetBase(BattleData.STATUS_UPDATE.COST, 1);
		curren_data.SetBonus(BattleData.STATUS_UPDATE.COST, 1);
		curren_data.SetCOUNTRY_ID(2);
		curren_data.SetNow(BattleData.STATUS_UPDATE.HP, 1);
		curren_data.SetBase(BattleData.STATUS_UPDATE.HP, 1);
		curren_data.SetBonus(BattleData.STATUS_UPDATE.HP, 1);
		curren_data.SetKeywordIds(new long[0]);
		curren_data.SetKIND_ID(1);
		curren_data.SetNAME("DEBUG::DEBUGSetTrap");
		curren_data.SetNow(BattleData.STATUS_UPDATE.POWER, 1);
		curren_data.SetBase(BattleData.STATUS_UPDATE.POWER, 1);
		curren_data.SetBonus(BattleData.STATUS_UPDATE.POWER, 1);
		curren_data.SetRARE_ID(101);
		curren_data.SetSUBJECT_ID(1);
		curren_data.SetTYPE_ID(3);
		curren_data.SetTarget(0, 0, 0);
		curren_data.SetUsFlag(curren_data.GetMID() % 2 == 0 ? 1 : 0);
		curren_data.SetVoice(new int[0]);
		curren_data.SetTriggerBit(0);
		AddDetialData(curren_data.GetId());
		AddCardData(curren_data.GetId(), curren_data);
		AddTexData(curren_data.GetMID());
		AddVoiceData(curren_data.GetId());
		// The single trigger id is filled only after the card is registered, and it matches the
		// Trap's own id.
		triggerIds[0] = curren_data.GetId();
		
		BattleData.CommondData setCommond;
		// The effect argument is 0 here, unlike DEBUGSetTrap, which passes appearEffect_.
		var set_trap = new BattleData.TrapData.Trap(curren_data.GetId(), 0, triggerIds, odMemory, 0, 0, 0);
		setCommond = new BattleData.TrapData(COMMOND.SET_TRAP, att_pid, set_trap);
		setCommond.SetApiData(GetApiList());
		setCommond.SetReciveData(GetReciveList());
		setCommond.SetLastF(true);
		AddCommondList(setCommond);
		
		StartDebugCor();
	}

	/// <summary>
	/// Builds a two-step sequence: the acting side fires a trap with BOOT_TRAP, then a DAMAGE_USER
	/// hits the defending player.
	/// </summary>
	public void DEBUGBootTrap(bool user_)
	{
		long m_id		= GetMiD();
		long dummy_id	= 1000336;
		long att_cdid   = user_ ? debugAttackCdid : debugDamageCdid;
		long def_cdid   = !user_ ? debugAttackCdid : debugDamageCdid;
		long att_pid    = user_ ? m_id : dummy_id;
		long def_pid    = !user_ ? m_id : dummy_id;
		commondList.Clear();
		BattleData.CommondData bootCommond;
		long own_cdid	= GetDebugSummonCdid(user_);
		int	 retn		= 1;

		// The trap is identified by the acting side's summoned card and aimed at the opposing
		// side's summoned card, with debugMemory and attackEffect_ passed through.
		var boot_trap = new BattleData.TrapData.Trap(own_cdid, (int)attackEffect_, new long[0], 0, 0, debugMemory, GetDebugSummonCdid(!user_));
		bootCommond = new BattleData.TrapData(COMMOND.BOOT_TRAP, att_pid, boot_trap);
		bootCommond.SetApiData(GetApiList());
		bootCommond.SetReciveData(GetReciveList());
		// This first command is not flagged as last, because the damage command still follows.
		AddCommondList(bootCommond);

		// The damage source is att_cdid, which is the acting side's debug card id and not the
		// summoned card used for the trap.
		var damage = new BattleData.DamageData.Damage(att_cdid, 2, debugMemory, (int)attackEffect_, 0, 0, 0);
		// The defending player id is the reverse of att_pid, so the hit always lands on the other
		// side.
		bootCommond = new BattleData.DamageData(COMMOND.DAMAGE_USER, def_pid, damage);
		bootCommond.SetApiData(GetApiList());
		bootCommond.SetReciveData(GetReciveList());
		bootCommond.SetLastF(true);
		AddCommondList(bootCommond);
		
		StartDebugCor();
	}


	/// <summary>
	/// Queues a single DUST_TRAP command for the acting side's summoned card, with all other Trap
	/// fields set to zero.
	/// </summary>
	public void DEBUGDustTrap(bool user_)
	{
		long m_id		= GetMiD();
		long dummy_id	= 1000336;
		long att_cdid   = user_ ? debugAttackCdid : debugDamageCdid;
		long def_cdid   = !user_ ? debugAttackCdid : debugDamageCdid;
		long att_pid    = user_ ? m_id : dummy_id;
		long def_pid    = !user_ ? m_id : dummy_id;
		commondList.Clear();
		BattleData.CommondData bootCommond;
		long own_cdid	= GetDebugSummonCdid(user_);
		int	 retn		= 1;
		
		var boot_trap = new BattleData.TrapData.Trap(own_cdid, 0, new long[0], 0, 0, 0, 0);
		bootCommond = new BattleData.TrapData(COMMOND.DUST_TRAP, att_pid, boot_trap);
		bootCommond.SetApiData(GetApiList());
		bootCommond.SetReciveData(GetReciveList());
		bootCommond.SetLastF(true);
		AddCommondList(bootCommond);
		
		StartDebugCor();
	}

	/// <summary>
	/// Plays a unit-versus-unit fight in three commands: an ATTACK_UNIT, damage to the defending
	/// unit, then damage back to the attacking unit. Only the final command is flagged as last.
	/// </summary>
	public void DEBUGAttackUnit(bool user_)
	{
		long m_id		= GetMiD();
		long dummy_id	= 1000336;
		// Unlike the trap methods, both card ids here come from GetDebugSummonCdid, so the two
		// summoned units fight each other.
		long att_cdid    = GetDebugSummonCdid(user_);
		long def_cdid    = GetDebugSummonCdid(!user_);
		long att_pid	= user_ ? m_id : dummy_id;
		long def_pid	= user_ ? dummy_id : m_id;
		commondList.Clear();
		BattleData.CommondData attackCommond;

		var attack = new BattleData.AttackData.Attack(att_cdid, 0, def_cdid, 0, 0);
		attackCommond = new BattleData.AttackData(COMMOND.ATTACK_UNIT, att_pid, attack);
		attackCommond.SetApiData(GetApiList());
		attackCommond.SetReciveData(GetReciveList());
		AddCommondList(attackCommond);

		// The defending unit takes damage first, under the defending player's id, with debugMemory
		// and attackEffect_ passed through.
		var damage = new BattleData.DamageData.Damage(def_cdid, 2, debugMemory, (int)attackEffect_, 0, 0, 0);
		attackCommond = new BattleData.DamageData(COMMOND.DAMAGE_UNIT, def_pid, damage);
		attackCommond.SetApiData(GetApiList());
		attackCommond.SetReciveData(GetReciveList());
		AddCommondList(attackCommond);

		// The same damage values are then applied to the attacker under its own player id, which
		// gives the counter hit.
		damage = new BattleData.DamageData.Damage(att_cdid, 2, debugMemory, (int)attackEffect_, 0, 0, 0);
		attackCommond = new BattleData.DamageData(COMMOND.DAMAGE_UNIT, att_pid, damage);
		attackCommond.SetApiData(GetApiList());
		attackCommond.SetReciveData(GetReciveList());
		attackCommond.SetLastF(true);
		AddCommondList(attackCommond);
		
		StartDebugCor();
	}

	/// <summary>
	/// Plays an attack on the opposing player: an ATTACK_UNIT with no defending card, followed by
	/// one DAMAGE_USER against the defending player.
	/// </summary>
	public void DEBUGAttackUser(bool user_)
	{
		long m_id		= GetMiD();
		long dummy_id	= 1000336;
		long att_cdid    = GetDebugSummonCdid(user_);
		long def_cdid    = GetDebugSummonCdid(!user_);
		// retn is 2 when user_ is true and 1 otherwise. It is passed as the Attack's second
		// argument and also selects the switch case.
		int	 retn        = user_ ? 2 : 1;
		long att_pid	= user_ ? m_id : dummy_id;
		long def_pid	= user_ ? dummy_id : m_id;
		commondList.Clear();
		BattleData.CommondData attackCommond;

		// The third argument is 0 rather than a card id, because the attack is aimed at the
		// player.
		var attack = new BattleData.AttackData.Attack(att_cdid, retn, 0, 0, 0);
		attackCommond = new BattleData.AttackData(COMMOND.ATTACK_UNIT, att_pid, attack);
		attackCommond.SetApiData(GetApiList());
		attackCommond.SetReciveData(GetReciveList());
		AddCommondList(attackCommond);

		// Both cases build the same DAMAGE_USER command from the attacking card. The only value
		// that differs by side is retn inside the Attack.
		switch(retn)
		{
		case 1:
			var damage = new BattleData.DamageData.Damage(att_cdid, 2, debugMemory, (int)attackEffect_, 0, 0, 0);
			attackCommond = new BattleData.DamageData(COMMOND.DAMAGE_USER, def_pid, damage);
			attackCommond.SetApiData(GetApiList());
			attackCommond.SetReciveData(GetReciveList());
			attackCommond.SetLastF(true);
			AddCommondList(attackCommond);
			break;
		case 2:
			damage = new BattleData.DamageData.Damage(att_cdid, 2, debugMemory, (int)attackEffect_, 0, 0, 0);
			attackCommond = new BattleData.DamageData(COMMOND.DAMAGE_USER, def_pid, damage);
			attackCommond.SetApiData(GetApiList());
			attackCommond.SetReciveData(GetReciveList());
			attackCommond.SetLastF(true);
			AddCommondList(attackCommond);
			break;
		}
		
		StartDebugCor();
	}


	/// <summary>
	/// Queues add_ BOOT_SKILL commands, one for each card starting at the acting side's summoned
	/// card. Each of these commands is flagged as last.
	/// </summary>
	public void DEBUGUnitBOOST(bool user_, int add_ = 1)
	{
		long m_id   = GetMiD();
		long dummy_id = 1000336;
		commondList.Clear();
		BattleData.CommondData bootCommond;
		long cdid	= GetDebugSummonCdid(user_);
		long pid	= user_ ? m_id : dummy_id;

		// Card ids are assumed to be consecutive. For example, cdid 100 with add_ 3 targets 100,
		// 101 and 102. If add_ is 0 or less, no command is queued, but StartDebugCor is still
		// called.
		for(int i=0; i<add_; i++)
		{
			var boot_skill = new BattleData.SkillData.Skill(cdid+i, (int)attackEffect_, 0);
			bootCommond = new BattleData.SkillData(COMMOND.BOOT_SKILL, pid, boot_skill);
			bootCommond.SetApiData(GetApiList());
			bootCommond.SetReciveData(GetReciveList());
			bootCommond.SetLastF(true);
			AddCommondList(bootCommond);
		}

		StartDebugCor();
	}

	/// <summary>
	/// Queues one BOOT_UNIT_CHARGE skill command for the acting side's summoned card, with
	/// debugMemory as the skill's third value.
	/// </summary>
	public void DEBUGUnitCharge(bool user_, int add_ = 1)
	{
		long m_id   = GetMiD();
		long dummy_id = 1000336;
		commondList.Clear();
		BattleData.CommondData bootCommond;
		long cdid	= GetDebugSummonCdid(user_);
		long pid	= user_ ? m_id : dummy_id;
		var boot_skill = new BattleData.SkillData.Skill(cdid, 0, debugMemory);
		bootCommond = new BattleData.SkillData(COMMOND.BOOT_UNIT_CHARGE, pid, boot_skill);
		bootCommond.SetApiData(GetApiList());
		bootCommond.SetReciveData(GetReciveList());
		bootCommond.SetLastF(true);
		AddCommondList(bootCommond);
		StartDebugCor();
	}


	/// <summary>
	/// Queues one BOOT_TRIGGER skill command for the acting side's summoned card, with debugMemory
	/// as the skill's third value.
	/// </summary>
	public void DEBUGUnitBootTrigger(bool user_, int add_ = 1)
	{
		long m_id   = GetMiD();
		long dummy_id = 1000336;
		commondList.Clear();
		BattleData.CommondData bootCommond;
		long cdid	= GetDebugSummonCdid(user_);
		long pid	= user_ ? m_id : dummy_id;
		var boot_skill = new BattleData.SkillData.Skill(cdid, 0, debugMemory);
		bootCommond = new BattleData.SkillData(COMMOND.BOOT_TRIGGER, pid, boot_skill);
		bootCommond.SetApiData(GetApiList());
		bootCommond.SetReciveData(GetReciveList());
		bootCommond.SetLastF(true);
		AddCommondList(bootCommond);
		StartDebugCor();
	}


	/// <summary>
	/// For each of add_ consecutive cards, queues a DAMAGE_UNIT followed by a DUST_UNIT. Every dust
	/// command carries the last flag, but no damage command does.
	/// </summary>
	public void DEBUGUnitDust(bool user_, int add_ = 1)
	{
		long m_id   = GetMiD();
		long dummy_id = 1000336;
		commondList.Clear();
		BattleData.CommondData bootCommond;
		long cdid = GetDebugSummonCdid(user_);
		long pid = user_ ? m_id : dummy_id;
		for (int i = 0; i < add_; i++)
		{
			// The fixed values 2, 2 and 70 are passed as they stand. They do not depend on
			// debugMemory or attackEffect_.
			var damage = new BattleData.DamageData.Damage(cdid + i, 2, 2, 70, 0, 0, 0);
			bootCommond = new BattleData.DamageData(COMMOND.DAMAGE_UNIT, pid,damage);
			bootCommond.SetApiData(GetApiList());
			bootCommond.SetReciveData(GetReciveList());
			AddCommondList(bootCommond);
			var dust = new BattleData.DustData.Dust(cdid + i, 75);
			bootCommond = new BattleData.DustData(COMMOND.DUST_UNIT, pid, dust);
			bootCommond.SetApiData(GetApiList());
			bootCommond.SetReciveData(GetReciveList());
			bootCommond.SetLastF(true);
			AddCommondList(bootCommond);
		}
		StartDebugCor();
	}


	/// <summary>
	/// Raises power, HP and cost by one on each of add_ consecutive cards with STATUS_ADD. The new
	/// values are read from each card's current data.
	/// </summary>
	public void DEBUGUnitStatusAdd(bool user_, int add_ = 1)
	{
		long m_id   = GetMiD();
		long dummy_id = 1000336;
		commondList.Clear();
		BattleData.CommondData bootCommond;
		long cdid = GetDebugSummonCdid(user_);
		long pid = user_ ? m_id : dummy_id;

		for (int i = 0; i < add_; i++)
		{
			// GetCardData must return data for every id cdid through cdid+add_-1, because each
			// value below is read from it.
			BattleData.CARDDATA own_card_data = GetCardData(cdid + i);
			// Each array is {now+1, base, bonus+1}. For example, now 3, base 2 and bonus 1 become
			// {4, 2, 2}, so the base value never changes.
			int[] pow = { own_card_data.GetNow(BattleData.STATUS_UPDATE.POWER) + 1, own_card_data.GetBase(BattleData.STATUS_UPDATE.POWER), own_card_data.GetBonus(BattleData.STATUS_UPDATE.POWER) + 1 };
			int[] hp = { own_card_data.GetNow(BattleData.STATUS_UPDATE.HP) + 1, own_card_data.GetBase(BattleData.STATUS_UPDATE.HP), own_card_data.GetBonus(BattleData.STATUS_UPDATE.HP) + 1 };
			int[] cost = { own_card_data.GetNow(BattleData.STATUS_UPDATE.COST) + 1, own_card_data.GetBase(BattleData.STATUS_UPDATE.COST), own_card_data.GetBonus(BattleData.STATUS_UPDATE.COST) + 1 };
			long[] keywords = new long[0];
			// An empty keyword array means the bonus changes only the three stats.
			var status = new BattleData.StatusBonusData.Bonus(cdid + i, pow, hp, cost, keywords);
			status.SetChangeHp(true);
			status.SetChangePow(true);
			status.SetChangeCost(true);
			// The acting player is passed both as the command owner and as the source, with
			// detialAddCdid as the source card.
			bootCommond = new BattleData.StatusBonusData(COMMOND.STATUS_ADD, pid, status, pid, detialAddCdid, string.Empty, 0);
			bootCommond.SetApiData(GetApiList());
			bootCommond.SetReciveData(GetReciveList());
			bootCommond.SetLastF(true);
			AddCommondList(bootCommond);
		}

		StartDebugCor();
	}


	/// <summary>
	/// Mirrors DEBUGUnitStatusAdd but lowers each stat by one under STATUS_DOWN.
	/// </summary>
	public void DEBUGUnitStatusSub(bool user_, int add_ = 1)
	{
		long m_id   = GetMiD();
		long dummy_id = 1000336;
		commondList.Clear();
		BattleData.CommondData bootCommond;
		long cdid = GetDebugSummonCdid(user_);
		long pid = user_ ? m_id : dummy_id;
		for (int i = 0; i < add_; i++)
		{
			BattleData.CARDDATA own_card_data = GetCardData(cdid + i);
			// Each array is {now-1, base, bonus-1}. For example, now 3, base 2 and bonus 0 become
			// {2, 2, -1}, and nothing stops the values from going below zero.
			int[] pow = { own_card_data.GetNow(BattleData.STATUS_UPDATE.POWER) - 1, own_card_data.GetBase(BattleData.STATUS_UPDATE.POWER), own_card_data.GetBonus(BattleData.STATUS_UPDATE.POWER) - 1 };
			int[] hp = { own_card_data.GetNow(BattleData.STATUS_UPDATE.HP) - 1, own_card_data.GetBase(BattleData.STATUS_UPDATE.HP), own_card_data.GetBonus(BattleData.STATUS_UPDATE.HP) - 1 };
			int[] cost = { own_card_data.GetNow(BattleData.STATUS_UPDATE.COST) - 1, own_card_data.GetBase(BattleData.STATUS_UPDATE.COST), own_card_data.GetBonus(BattleData.STATUS_UPDATE.COST) - 1 };
			long[] keywords = new long[0];
			var status = new BattleData.StatusBonusData.Bonus(cdid + i, pow, hp, cost, keywords);
			status.SetChangeHp(true);
			status.SetChangePow(true);
			status.SetChangeCost(true);
			bootCommond = new BattleData.StatusBonusData(COMMOND.STATUS_DOWN, pid, status, pid, detialAddCdid, string.Empty, 0);
			bootCommond.SetApiData(GetApiList());
			bootCommond.SetReciveData(GetReciveList());
			bootCommond.SetLastF(true);
			AddCommondList(bootCommond);
		}

		StartDebugCor();
	}


	/// <summary>
	/// Queues one KEY_ADD command that gives the acting side's summoned card the keyword in
	/// keyword_. Placeholder stat arrays of ones are sent with it.
	/// </summary>
	public void DEBUGUnitKeywordAdd(bool user_)
	{
		long m_id   = GetMiD();
		long dummy_id = 1000336;
		BattleData.CommondData bootCommond;
		long cdid = GetDebugSummonCdid(user_);
		long pid = user_ ? m_id : dummy_id;

		commondList.Clear();
		int[] pow = { 1, 1, 1 };
		int[] hp = { 1, 1, 1 };
		int[] co = { 1, 1, 1 };
		// As in DEBUGRevive, keyword_ becomes a one-element keyword array.
		long[] keywords = { (int)keyword_ };
		var status = new BattleData.StatusBonusData.Bonus(cdid, pow, hp, co, keywords);
		bootCommond = new BattleData.StatusBonusData(COMMOND.KEY_ADD, pid, status, pid, detialAddCdid, string.Empty, 0);
		bootCommond.SetApiData(GetApiList());
		bootCommond.SetReciveData(GetReciveList());
		bootCommond.SetLastF(true);
		AddCommondList(bootCommond);

		StartDebugCor();
	}


	/// <summary>
	/// Queues one KEY_REM command for the acting side's summoned card. It uses the same payload as
	/// DEBUGUnitKeywordAdd and differs only in the command type.
	/// </summary>
	public void DEBUGUnitKeywordRem(bool user_)
	{
		long m_id   = GetMiD();
		long dummy_id = 1000336;
		BattleData.CommondData bootCommond;
		long cdid = GetDebugSummonCdid(user_);
		long pid = user_ ? m_id : dummy_id;
		commondList.Clear();
		int[] pow = { 1, 1, 1 };
		int[] hp = { 1, 1, 1 };
		int[] co = { 1, 1, 1 };
		long[] keywords = { (int)keyword_ };
		var status = new BattleData.StatusBonusData.Bonus(cdid, pow, hp, co, keywords);
		bootCommond = new BattleData.StatusBonusData(COMMOND.KEY_REM, pid, status, pid, detialAddCdid, string.Empty, 0);
		bootCommond.SetApiData(GetApiList());
		bootCommond.SetReciveData(GetReciveList());
		bootCommond.SetLastF(true);
		AddCommondList(bootCommond);

		StartDebugCor();
	}



	/// <summary>
	/// Queues one TURN_COUNT command for the acting side's summoned card, with debugMemory as the
	/// Trap's fifth argument.
	/// </summary>
	public void DEBUGTrapCount(bool user_)
	{
		long m_id   = GetMiD();
		long dummy_id = 1000336;
		BattleData.CommondData bootCommond;
		long cdid	= GetDebugSummonCdid(user_);
		long pid	= user_ ? m_id : dummy_id;
		commondList.Clear();
		var trap = new BattleData.TrapData.Trap(cdid, 0, new long[0], 0, debugMemory, 0, 0);
		bootCommond = new BattleData.TrapData(COMMOND.TURN_COUNT, pid, trap);
		bootCommond.SetApiData(GetApiList());
		bootCommond.SetReciveData(GetReciveList());
		bootCommond.SetLastF(true);
		AddCommondList(bootCommond);
		StartDebugCor();
	}

	/// <summary>
	/// Sets power, HP and cost on add_ consecutive cards to debugMemory through STATUS_CHANGE, with
	/// the acting player and detialAddCdid as the source.
	/// </summary>
	public void DEBUGUnitStatusChange(bool user_, int add_ = 1)
	{
		long m_id   = GetMiD();
		long dummy_id = 1000336;
		commondList.Clear();
		BattleData.CommondData bootCommond;
		long cdid	= GetDebugSummonCdid(user_);
		long pid	= user_ ? m_id : dummy_id;
		for (int i = 0; i < add_; i++)
		{
			// Each array is {debugMemory, debugMemory, 0}. For example, debugMemory 4 gives now 4,
			// base 4 and bonus 0.
			int[] pow = { debugMemory, debugMemory, 0 };
			int[] hp = { debugMemory, debugMemory, 0 };
			int[] cost = { debugMemory, debugMemory, 0 };
			// Change takes HP before power, which is a different order from the Bonus constructor
			// used in the status add and sub methods.
			var change = new BattleData.StatusChangeData.Change(cdid + i, hp, pow, cost);
			// All three change flags are set, so every stat in the payload applies.
			change.SetChangeHp(true);
			change.SetChangePow(true);
			change.SetChangeCost(true);
			bootCommond = new BattleData.StatusChangeData(COMMOND.STATUS_CHANGE, pid, change, pid, detialAddCdid, string.Empty);
			bootCommond.SetApiData(GetApiList());
			bootCommond.SetReciveData(GetReciveList());
			bootCommond.SetLastF(true);
			AddCommondList(bootCommond);
		}


		StartDebugCor();
	}


	/// <summary>
	/// Builds the same STATUS_CHANGE payload as DEBUGUnitStatusChange, but only the cost flag is
	/// set, and the source player and card are both 0.
	/// </summary>
	public void DEBUGHandStatusChange(bool user_, int add_ = 1)
	{
		long m_id = GetMiD();
		long dummy_id = 1000336;
		commondList.Clear();
		BattleData.CommondData bootCommond;
		long cdid = GetDebugSummonCdid(user_);
		long pid = user_ ? m_id : dummy_id;
		for (int i = 0; i < add_; i++)
		{
			int[] pow = { debugMemory, debugMemory, 0 };
			int[] hp = { debugMemory, debugMemory, 0 };
			int[] cost = { debugMemory, debugMemory, 0 };
			var change = new BattleData.StatusChangeData.Change(cdid + i, hp, pow, cost);
			change.SetChangeCost(true);
			// Passing 0 for the source player and card is the only difference in the command
			// itself from the unit version.
			bootCommond = new BattleData.StatusChangeData(COMMOND.STATUS_CHANGE, pid, change, 0, 0, string.Empty);
			bootCommond.SetApiData(GetApiList());
			bootCommond.SetReciveData(GetReciveList());
			bootCommond.SetLastF(true);
			AddCommondList(bootCommond);
		}

		StartDebugCor();
	}


	/// <summary>
	/// Queues a STATUS_RESET for each of add_ consecutive cards, with every stat array set to
	/// {debugMemory, debugMemory, 0}.
	/// </summary>
	public void DEBUGUnitStatusReset(bool user_, int add_ = 1)
	{
		long m_id = GetMiD();
		long dummy_id = 1000336;
		commondList.Clear();
		BattleData.CommondData bootCommond;
		long cdid = GetDebugSummonCdid(user_);
		long pid = user_ ? m_id : dummy_id;
		for (int i = 0; i < add_; i++)
		{
			int[] hp = { debugMemory, debugMemory, 0 };
			int[] cost = { debugMemory, debugMemory, 0 };
			int[] pow = { debugMemory, debugMemory, 0 };
			// Reset takes its arrays in the order cost, power, HP, which differs from both Bonus
			// and Change. The trailing 0 is passed as it stands.
			var reset = new BattleData.StatusResetData.Reset(cdid + i, cost, pow, hp, 0);
			bootCommond = new BattleData.StatusResetData(COMMOND.STATUS_RESET, pid, reset, pid, detialAddCdid, string.Empty);
			bootCommond.SetApiData(GetApiList());
			bootCommond.SetReciveData(GetReciveList());
			bootCommond.SetLastF(true);
			AddCommondList(bootCommond);
		}

		StartDebugCor();
	}

}
