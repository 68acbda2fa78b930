using System.Reflection;
using BattleData;
using UnityEngine;
using Xunit;

[Collection("PlayerLoopRunner")]
public class BattleTests : System.IDisposable
{
	// The battle objects made here don't run on into the tests that run frames after.
	public void Dispose()
	{
		foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
			if (go.transform.parent == null) Object.DestroyImmediate(go);
	}

	// The battle screen reads the server's answer through ConnectControl: UpdataBaseData takes the
	// body of the API that StartConnect set, and queues one record per command. The scene links
	// ConnectControl to the battle's UIControl.
	static ConnectControl Answer(ConnectConfig.ApiType api_, string res_)
	{
		GameObject battle_ = new GameObject("Battle");
		ConnectControl control_ = battle_.AddComponent<ConnectControl>();
		Set(control_, "uiControl", battle_.AddComponent<UIControl>());
		Set(control_, "api", api_);
		control_.UpdataBaseData(res_);
		return control_;
	}

	static void Set(ConnectControl control_, string field_, object value_)
	{
		typeof(ConnectControl).GetField(field_, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(control_, value_);
	}

	[Fact]
	public void AnswerCommandsBecomeQueuedRecords()
	{
		ConnectControl control_ = Answer(ConnectConfig.ApiType.BATTLE_TURN_END,
			"{\"data\":{\"cmd\":[" +
			"{\"type\":\"draw\",\"mid\":7,\"hnd_cdid\":[11,12],\"dst_cdid\":[3]}," +
			"{\"type\":\"no_such_command\",\"mid\":7}," +
			"{\"type\":\"status_add\",\"mid\":7,\"cdid\":11,\"pow\":5,\"pow_b\":3,\"pow_bns\":2,\"cause_mid\":7,\"cause_cdid\":40}," +
			"{\"type\":\"damage_unit\",\"mid\":8,\"cdid\":11,\"hp_cur\":1,\"dmg\":2,\"efid\":5}]}}");

		// The unknown command is dropped; the others keep the server's order.
		Assert.Equal(3, control_.GetCommondCount());

		DrawData draw_ = Assert.IsType<DrawData>(control_.GetCommondList(0));
		Assert.Equal(ConnectControl.COMMOND.DRAW, draw_.GetCommond());
		Assert.Equal(7, draw_.GetUSERID());
		Assert.Equal(new long[] { 11, 12 }, draw_.GetHandCdid());
		Assert.Equal(new long[] { 11, 12, 3 }, draw_.GetResCdid());
		Assert.False(draw_.GetLastF());

		StatusBonusData bonus_ = Assert.IsType<StatusBonusData>(control_.GetCommondList(1));
		Assert.Equal(new[] { 5, 3, 2 }, bonus_.GetPower());
		Assert.True(bonus_.GetChangePow());
		Assert.False(bonus_.GetChangeHp());
		Assert.Equal(7, bonus_.GetCauseMid());
		Assert.Equal(40, bonus_.GetCauseCdid());

		DamageData damage_ = Assert.IsType<DamageData>(control_.GetCommondList(2));
		Assert.Equal(2, damage_.GetDamage());
		Assert.Equal(5, damage_.GetEFID());
		Assert.True(damage_.GetLastF());
	}

	[Fact]
	public void AnswerWithoutDataIsAnError()
	{
		ConnectControl control_ = Answer(ConnectConfig.ApiType.BATTLE_TURN_END, "{\"status\":\"ng\"}");

		Assert.Equal(ConnectControl.CONNECT.ERROR, control_.GetConnectState());
		Assert.Equal(0, control_.GetCommondCount());
	}

	[Fact]
	public void CreatedGameGivesTheFirstTurnToTheFirstPlayer()
	{
		ConnectControl control_ = Answer(ConnectConfig.ApiType.BATTLE_CREATE_GAME,
			"{\"data\":{\"gid\":900,\"tp\":1,\"mid1\":7,\"mid2\":8,\"fst\":2}}");
		GAMEDATA game_ = control_.GetGameData();
		Assert.Equal(900, game_.GetGID());

		game_.SetNowMID();
		Assert.True(control_.GetTurnMID(8));
		Assert.False(control_.GetTurnMID(7));

		control_.ChangeNowMID();
		Assert.True(control_.GetTurnMID(7));
		Assert.Equal(1, control_.GetTurnCount());
	}

	// A card's HP bonus, then a power change, then a change of power and HP: the new change
	// replaces the older one and marks the HP bonus as changed over, so it leaves the card's detail.
	[Fact]
	public void AChangeMarksTheBonusItChangesAfterDroppingTheOlderChange()
	{
		ConnectControl control_ = Answer(ConnectConfig.ApiType.BATTLE_TURN_END,
			"{\"data\":{\"cmd\":[" +
			"{\"type\":\"status_add\",\"mid\":7,\"cdid\":11,\"hp\":6,\"hp_b\":4,\"hp_bns\":2,\"cause_mid\":7,\"cause_cdid\":40}," +
			"{\"type\":\"status_change\",\"mid\":7,\"cdid\":11,\"st_pow\":1,\"cause_mid\":7,\"cause_cdid\":41}," +
			"{\"type\":\"status_change\",\"mid\":7,\"cdid\":11,\"st_pow\":2,\"st_hp\":2,\"cause_mid\":7,\"cause_cdid\":42}]}}");
		control_.AddDetialData(11);
		foreach (var save_ in new[] { DetialData.SAVESTATUS.ADD, DetialData.SAVESTATUS.CHANGE, DetialData.SAVESTATUS.CHANGE })
		{
			control_.SetDetialData(TCGCommon.CARDDETIAL.STATUS, save_);
			control_.DeleteCommondList();
		}

		Assert.Equal(2, control_.GetDetialList(11).Count);
		Assert.Single(control_.GetDetialStatusList(11, 7, BATTLECARDDATA.PLACESTATE.HAND));
	}

	// BattleFieldCard feeds status commands to its card data; the labels show the current value
	// and colour it by comparing it with the printed value.
	[Fact]
	public void StatusUpdatesChangePowerAndHitPoints()
	{
		CARDDATA card_ = new CARDDATA();
		card_.SetMaster(STATUS_UPDATE.POWER, 3);
		card_.SetNow(STATUS_UPDATE.POWER, 3);
		card_.SetMaster(STATUS_UPDATE.HP, 4);
		card_.SetNow(STATUS_UPDATE.HP, 4);

		card_.UpdatePower(STATUS_UPDATE.BONUS, new[] { 5, 3, 2 });
		Assert.Equal(5, card_.GetNow(STATUS_UPDATE.POWER));
		Assert.Equal(2, card_.GetBonus(STATUS_UPDATE.POWER));
		Assert.True(card_.GetF(STATUS_UPDATE.POWER));
		Assert.Equal(STATUS_UPDATE.UP, card_.GetStatusState(STATUS_UPDATE.POWER));

		card_.UpdateHp(STATUS_UPDATE.DAMAGE, 3);
		Assert.Equal(1, card_.GetNow(STATUS_UPDATE.HP));
		Assert.Equal(STATUS_UPDATE.DOWN, card_.GetStatusState(STATUS_UPDATE.HP));

		// A reset puts the printed values back, so neither label is coloured.
		card_.UpdatePower(STATUS_UPDATE.RESET, new[] { 3, 3, 0 });
		card_.UpdateHp(STATUS_UPDATE.RESET, 0, new[] { 4, 4, 0 });
		Assert.Equal(STATUS_UPDATE.NONE, card_.GetStatusState(STATUS_UPDATE.POWER));
		Assert.Equal(STATUS_UPDATE.NONE, card_.GetStatusState(STATUS_UPDATE.HP));

		// A copy made for another view does not change with the card.
		CARDDATA copy_ = new CARDDATA(card_);
		card_.UpdateHp(STATUS_UPDATE.DAMAGE, 1);
		Assert.Equal(4, copy_.GetNow(STATUS_UPDATE.HP));
	}

	// An attack is spent on the card before it is sent; an error gives it back and the server's
	// answer replaces the count.
	[Fact]
	public void AttackIsSpentBeforeTheAnswerAndRestoredOnError()
	{
		CARDDATA card_ = new CARDDATA();
		card_.SetBattleCardData(new BATTLECARDDATA(7, 0, 0, 1, false, 0, BATTLECARDDATA.PLACESTATE.FIELD, 0, 0));
		card_.SetAtk(2, BATTLECARDDATA.ATKSTATE.RESET);

		card_.SetAtk(1, BATTLECARDDATA.ATKSTATE.SUBSTRACT);
		Assert.Equal(1, card_.GetAtk() - card_.GetStackAtk());

		card_.SetAtk(1, BATTLECARDDATA.ATKSTATE.ADD);
		Assert.Equal(2, card_.GetAtk() - card_.GetStackAtk());

		card_.SetAtk(1, BATTLECARDDATA.ATKSTATE.SUBSTRACT);
		card_.SetAtk(1, BATTLECARDDATA.ATKSTATE.ADD_BASE);
		Assert.Equal(1, card_.GetAtk());
		Assert.Equal(0, card_.GetStackAtk());
	}

	[Fact]
	public void KeywordsAddRemoveAndResetKeepThePreviousList()
	{
		CARDDATA card_ = new CARDDATA();
		card_.SetKeywordIds(new long[] { (long)TCGCommon.CARDKEYWORD.GUARDIAN });

		card_.UpdataKeyWord(STATUS_UPDATE.ADD, new long[] { (long)TCGCommon.CARDKEYWORD.CHARGE, (long)TCGCommon.CARDKEYWORD.GUARDIAN });
		Assert.Equal(new long[] { (long)TCGCommon.CARDKEYWORD.GUARDIAN, (long)TCGCommon.CARDKEYWORD.CHARGE }, card_.GetKeyWordIDS());
		Assert.Equal(new long[] { (long)TCGCommon.CARDICON.CHARGE }, card_.GetEventIconIDs(true, false, false));

		card_.UpdataKeyWord(STATUS_UPDATE.SUBSTRACT, new long[] { (long)TCGCommon.CARDKEYWORD.GUARDIAN });
		Assert.Equal(new long[] { (long)TCGCommon.CARDKEYWORD.CHARGE }, card_.GetKeyWordIDS());
		Assert.Equal(new long[] { (long)TCGCommon.CARDKEYWORD.GUARDIAN, (long)TCGCommon.CARDKEYWORD.CHARGE }, card_.GetOldKeyWordIDS());

		card_.UpdataKeyWord(STATUS_UPDATE.RESET, new long[] { (long)TCGCommon.CARDKEYWORD.SILENT });
		Assert.Equal(new long[] { (long)TCGCommon.CARDKEYWORD.SILENT }, card_.GetKeyWordIDS());
	}
}
