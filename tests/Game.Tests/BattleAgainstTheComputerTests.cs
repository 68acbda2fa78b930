using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle against the computer, practice, the tutorial and the battle result, driven from the Player's start against
/// the game server's stand-in.
/// </summary>
[Collection("PlayerLoopRunner")]
public class BattleAgainstTheComputerTests : IDisposable
{
	// A battle queues its sounds and effects: their downloads end before the game does.
	public void Dispose()
	{
		Drive.Until(() => !MutexTool.IsAnyLock());
		Drive.Quit();
	}

	// A returning player opens the battle settings in practice mode from the solo top, and picks the starter deck and
	// the country.
	static PlayerState ToPractice(string name, int country, Action<PlayerState> arrange = null)
	{
		PlayerState me = Drive.OnMyPage(name, arrange);
		Drive.Do("tap CommonMenuController.OnClickSoloButton", "tap SoloTopControl.OnClickPractice", "wait 8");
		Drive.Practice(country);
		return me;
	}

	// The player's turn comes: its reboot picks one more memory.
	static void MyTurn()
	{
		Assert.True(Drive.Until(() => UnityEngine.Object.FindObjectOfType<UIControl>().GetNowPhase() == TCGCommon.PHASE.REBOOT));
		Drive.Do("wait 3", "tap PnlTopUI.OnClick_Reboot BtnMemory", "wait 5");
	}

	// Battle settings, the computer's match, the first draw and redraw, the phases, the power option, a summon (a drag
	// onto the field), the computer's turn, an attack on the computer, then the client's own refusals: a second attack
	// by the same unit and a summon past the memory send nothing; giving up ends the battle lost, the result's sequence
	// ending on its tap prompt shown.
	[Fact]
	public void ABattleAgainstTheComputerIsPlayedAndGivenUp()
	{
		int exceptions = Player.Exceptions;
		PlayerState me = ToPractice("Goro", 3, p => p.seed = 2028);
		Drive.Match();
		Battle b = me.battle;
		MyTurn();
		Drive.Do("tap PnlSoulBurst_UI.OnClick_Pon", "tap PnlSoulBurst_Dialog.OnClickOk", "wait 5");
		int hp = GameServer.StartHp - Catalogue.PonDamage;
		Assert.Equal(hp, b.sides[1].hp);
		Drive.Do("drag HandCard(Clone)(Clone)#1 userFieldBase", "wait 5");
		Assert.Single(b.sides[0].field);
		Assert.Equal("0/1", Drive.Label("lblMemory0"));
		Drive.Do("tap PnlTurn.OnClick_Phase");
		Assert.True(Drive.Until(() => b.turn == 2));
		Assert.NotEmpty(b.sides[1].field);

		MyTurn();
		Drive.Do("drag FieldCard(Clone)(Clone)#1 wgtUserCore1", "wait 5");
		hp -= b.sides[0].field[0].power;
		Assert.Equal(hp, b.sides[1].hp);
		Assert.Equal(hp.ToString(), Drive.Label("lblHp1"));
		Drive.Do("drag FieldCard(Clone)(Clone)#1 wgtUserCore1", "wait 5");
		Assert.Equal(hp, b.sides[1].hp);
		Drive.Do("drag HandCard(Clone)(Clone)#1 userFieldBase", "wait 5", "drag HandCard(Clone)(Clone)#1 userFieldBase", "wait 5");
		Assert.Equal(3, b.sides[0].field.Count);
		Assert.Equal(0, b.sides[0].memCur);
		int hand = b.sides[0].hand.Count;
		Drive.Do("drag HandCard(Clone)(Clone)#1 userFieldBase", "wait 5");
		Assert.Equal(3, b.sides[0].field.Count);
		Assert.Equal(hand, b.sides[0].hand.Count);

		Drive.Do("tap PnlCenterUI.OnClickOption", "tap PnlBattleMenu_Dialog.OnClick_GiveUp");
		Assert.True(Drive.Until(() => UnityEngine.Object.FindObjectOfType<BattleEffectRezult>() is BattleEffectRezult r && r.GetCorEnd()));
		Assert.Equal(1f, UnityEngine.Object.FindObjectsOfType<UILabel>().Single(l => l.text == "TAP SCREEN").alpha);
		Assert.Equal("Menu", Drive.Until("Menu"));
		Assert.Equal(1, b.winner);
		Assert.Equal(exceptions, Player.Exceptions);
	}

	// A spell played onto the field and then aimed at the computer's unit (a drag onto it) deals its damage there
	// (Catalogue.Spells), paid from the memory; the unit it kills leaves the field.
	[Fact]
	public void ASpellOnTheComputersUnitDamagesIt()
	{
		PlayerState me = ToPractice("Kuro", 3, p => { p.battles = 1; p.seed = 1; p.decks[0].cards.Insert(0, 110); });
		Drive.Match();
		Battle b = me.battle;
		MyTurn();
		Drive.Do("tap PnlTurn.OnClick_Phase");
		MyTurn();
		Unit target = b.sides[1].field[0];
		int hp = target.hp;
		Drive.Do("drag HandCard(Clone)(Clone)#1 userFieldBase", "wait 3", "drag FieldCard(Clone)(Clone)#1 FieldCard(Clone)(Clone)#1", "wait 5");
		Assert.Equal(Math.Max(0, hp - 2), target.hp);
		Assert.Equal(0, b.sides[0].memCur);
		Assert.Contains(b.sides[0].trash, c => b.cards[c] == 110);
		Assert.Equal(0, target.hp);
		Assert.DoesNotContain(b.sides[1].field, u => u == target);
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<BattleFieldCard>(), c => c.GetCdid() == target.cdid);
	}

	// A unit's ability, used by dragging the unit onto one's own player, is paid from the memory and deals its damage to
	// the computer, once a turn; spell 114 raises one's own unit's power, and the computer's unit that the unit then
	// kills leaves the field.
	[Fact]
	public void AnAbilityOnceATurnAndSpell114ThenAKillByAttack()
	{
		PlayerState me = ToPractice("Shiro", 3, p => { p.battles = 1; p.seed = 154; });
		Drive.Match();
		Battle b = me.battle;
		MyTurn();
		Drive.Do("drag HandCard(Clone)(Clone)#1 userFieldBase", "wait 3", "tap PnlTurn.OnClick_Phase");
		MyTurn();
		Unit mine = b.sides[0].field[0], target = b.sides[1].field[0];
		Assert.Equal(102, b.cards[mine.cdid]);
		Drive.Do("drag FieldCard(Clone)(Clone)#1 wgtUserCore0", "wait 5");
		Assert.Equal(GameServer.StartHp - 1, b.sides[1].hp);
		Assert.Equal(1, b.sides[0].memCur);
		Drive.Do("drag FieldCard(Clone)(Clone)#1 wgtUserCore0", "wait 5");
		Assert.Equal(GameServer.StartHp - 1, b.sides[1].hp);

		Drive.Do("drag HandCard(Clone)(Clone)#1 userFieldBase", "wait 3", "drag FieldCard(Clone)(Clone)#1 FieldCard(Clone)(Clone)#1", "wait 5");
		Assert.Equal(3, mine.power);
		Drive.Do("drag FieldCard(Clone)(Clone)#1 FieldCard(Clone)(Clone)#2", "wait 5");
		Assert.DoesNotContain(b.sides[1].field, u => u == target);
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<BattleFieldCard>(), c => c.GetCdid() == target.cdid);
	}

	// The messenger's summon offers the deck's top three cards (select_card_start); the one the player picks comes to
	// the hand, the others go to the trash.
	[Fact]
	public void TheMessengersSummonOffersTheTopCardsAndThePickComesToHand()
	{
		PlayerState me = ToPractice("Kinta", 3, p => p.seed = 9);
		Drive.Match();
		Battle b = me.battle;
		MyTurn();
		Drive.Do("drag HandCard(Clone)(Clone)#1 userFieldBase", "wait 5");
		Assert.Equal(Catalogue.SelectText, Drive.Label("labelTitle"));
		var offered = b.sides[0].offered.ToList();
		Assert.Equal(3, offered.Count);
		Drive.Do("drag HandCard(Clone)(Clone)#12 HandCard(Clone)(Clone)#12", "wait 5");
		Assert.Contains(offered[1], b.sides[0].hand);
		Assert.Equal(new[] { offered[0], offered[2] }, b.sides[0].trash);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<BattleHandCard>(), c => c.GetCdid() == offered[1]);
		Assert.Null(GameObject.Find("PnlSelectCard(Clone)"));
	}

	// A game changer's summon plays its own effect, loaded as the summon comes.
	[Fact]
	public void AGameChangerIsSummoned()
	{
		PlayerState me = ToPractice("Goemon", 3, p => { p.seed = 1; p.decks[0].cards = Enumerable.Repeat(107, Catalogue.DeckSize).ToList(); });
		Drive.Match();
		Battle b = me.battle;
		int exceptions = Player.Exceptions;
		for (int i = 0; i < 3; i++) {
			MyTurn();
			Drive.Do("tap PnlTurn.OnClick_Phase");
		}
		MyTurn();
		Drive.Do("drag HandCard(Clone)(Clone)#1 userFieldBase", "wait 5");
		Assert.Single(b.sides[0].field);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<BattleFieldCard>(), c => c.GetCdid() == b.sides[0].field[0].cdid);
		Assert.Equal(exceptions, Player.Exceptions);
	}

	// In a practice battle (from the solo top), the player's plate shows its status frame while hovered and hides it when
	// left, and its debug opener shows the draw panel: its digit buttons make the id of a card of the deck, which its send
	// button draws (DEBUG_BATTLE_DRAW) into the hand; the next panel's memory buttons send DEBUG_BATTLE_STATUS, and the
	// memory shows the two added.
	[Fact]
	public void TheBattlesDebugPanelsDrawACardIntoTheHandAndAddMemory()
	{
		int exceptions = Player.Exceptions;
		PlayerState p = ToPractice("Shiro", 3, me => me.seed = 1);
		Drive.Match();
		Drive.Do("wait 10", "tap PnlCenterUI.OnHoverOver_UserInfo SprPlate_User", "wait 1");
		Assert.NotNull(GameObject.Find("userInfo3"));
		Drive.Do("tap PnlCenterUI.OnHoverOut_UserInfo SprPlate_User", "wait 1");
		Assert.Null(GameObject.Find("userInfo3"));
		Assert.Contains("カード追加", PlayerLoopRunner.GuiButtons);
		Drive.Do("press DOWN#1", "press UP#4", "press UP#5", "press カード追加", "press 今のID::110", "wait 5");
		long drawn = p.battle.sides[0].hand.Last();
		Assert.Equal(110, p.battle.cards[drawn]);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<BattleHandCard>(), c => c.GetCdid() == drawn);
		Drive.Do("press 変更", "press +#1", "press +#1", "press +#2", "press 以上のデータを送ります", "wait 5");
		Assert.Equal("2/2", Drive.Label("lblMemory0"));
		Assert.Equal(exceptions, Player.Exceptions);
	}

	// Practice: the country chosen is the computer's, its deck the computer's deck of that country.
	[Fact]
	public void PracticeIsAgainstTheCountryChosen()
	{
		ToPractice("Rokuro", 5);
		Assert.Equal("MAGNA", Drive.Label("lblSelectEnemyCountry_Dialog"));
		Drive.Match();
		Battle b = Drive.Me.battle;
		Assert.Equal(5, b.sides[1].country);
		Assert.All(b.sides[1].deck.Concat(b.sides[1].hand), c => Assert.Equal(5, Catalogue.CardOf(b.cards[c]).country));
		Assert.False(b.tutorial);
	}

	// A new user's tutorial page starts the tutorial's battle: the status is saved done, the battle settings open for
	// practice, the computer brings its tutorial lineup, and the battle's end goes to my page.
	[Fact]
	public void TheTutorialsBattleSavesTheTutorialDoneAndEndsOnMyPage()
	{
		Drive.NewDevice();
		Drive.Start();
		Drive.NewUser("Nanami");
		Assert.Equal("Menu", Drive.Until("Menu"));
		Drive.Do("wait 5", "tap TutorialControl.OnClickStart", "wait 6");
		Assert.Equal(TutorialControl.COMPLETE_STEP, Drive.Me.tutorialStatus);
		Assert.Contains(Drive.Label("lblNaviCharaInfo0").Trim(), Catalogue.NaviLinesFor(2, 4).Select(l => l.text));
		Drive.Practice(2);
		Drive.Match();
		Assert.True(Drive.Me.battle.tutorial);
		Assert.All(Drive.Me.battle.sides[1].deck, c => Assert.True(Catalogue.CardOf(Drive.Me.battle.cards[c]).cost <= 2));
		MyTurn();
		Drive.Do("tap PnlCenterUI.OnClickOption", "tap PnlBattleMenu_Dialog.OnClick_GiveUp");
		Assert.Equal("NewMenu", Drive.Until("NewMenu"));
		Assert.True(TutorialControl.isCompleteTutorial());
	}

	// The result page shows the figures of the battle just played, counted up from before it: the country's experience
	// and the battle points a win gives; its next button goes back to the battle settings.
	[Fact]
	public void TheResultShowsTheBattlesFiguresAndGoesBackToTheBattleSettings()
	{
		PlayerState me = Drive.OnMyPage("Hachiro", o => {
			PlayerPrefs.SetInt("BATTLE_SETTING_MODE", UserConfig.BATTLE_MODE.PRACTICE);
			o.rankPoint = 80;
			Battle b = GameServer.NewBattle(o, o.decks[0], 3, false);
			b.sides[1].hp = 0;
			b.winner = 0;
			Catalogue.Reward(o, b);
		});
		Drive.Do("tap MyPageController.OnClickGiftButton", "wait 3", "tap MenuControl.gotoPage BattleResult", "wait 20");
		Assert.Equal("50", Drive.Label("lblExpNum"));
		Assert.Equal("110", Drive.Label("lblBpNum"));
		Assert.Equal(Catalogue.RankName(me.rankId), Drive.Label("lblNowRank"));
		Drive.Do("tap PnlBattleResultControl.OnClickNext", "wait 6");
		Assert.NotNull(GameObject.Find("PnlBattleSetting"));
	}
}
