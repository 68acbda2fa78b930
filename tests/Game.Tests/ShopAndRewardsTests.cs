using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop and packs, presents and the login bonus, missions, ranking and the arena, driven from the Player's start
/// against the game server's stand-in.
/// </summary>
[Collection("PlayerLoopRunner")]
public class ShopAndRewardsTests : IDisposable
{
	public void Dispose()
	{
		Drive.Quit();
	}

	// A returning player on my page (the first guide passed).
	static PlayerState OnMyPage(string name, Action<PlayerState> arrange = null)
	{
		Drive.NewDevice();
		PlayerState p = Drive.ReturningPlayer(name);
		arrange?.Invoke(p);
		Drive.Start();
		Drive.Do("wait 6", "tap LoginControl.OnClickStartButton");
		Assert.Equal("NewMenu", Drive.Until("NewMenu"));
		Drive.Do("wait 3", "tap PnlMyPageTutorial.OnClickNext");
		return p;
	}

	// The shop's first pack, bought with NEURO: two packs, whose fourteen cards go into the player's cards and are
	// listed once the opening is skipped.
	[Fact]
	public void TwoPacksBoughtWithNeuroAreOpenedIntoThePlayersCards()
	{
		PlayerState p = OnMyPage("Goro", o => o.neuro = 250);
		int cards = p.cards.Values.Sum();
		Drive.Do("tap CommonMenuController.OnClickShopButton", "wait 8", "tap PnlGungnir.OnClickLeftArrow", "tap PnlGungnir.OnClickLeftArrow",
			"tap PnlGungnirPackItem.OnClick_PackButton", "wait 2");
		Assert.Equal("250", Drive.Label("lblNeuroNum"));
		Drive.Do("tap PnlPack.OnClick_PackNEURO1", "tap PnlBuySelectDialog.OnClickRight", "tap PnlBuySelectDialog.OnClickOk", "tap PnlConfirmationDialog.OnClickBuy", "wait 5");
		Assert.Equal(50, p.neuro);
		Assert.Equal(cards + 2 * Catalogue.PackCards, p.cards.Values.Sum());
		// The loading overlay's fade ends (its tweens' handler), then the opening is skipped to the list of the cards.
		Drive.Do("tap PnlLoading.OnFinishedTweenFadeIn", "tap PnlLoading.OnFinishedTweenFadeIn", "tap PnlBuyCard.OnClickSkip", "wait 3");
		Assert.Equal("Page1/1", Drive.Label("PageNoether"));
		Drive.Do("tap PnlBuyCardSkipDialog.OnClickClose", "wait 2", "show");
		Assert.Equal("50", Drive.Label("lblNeuroNum"));
	}

	// The arena: entry for NEURO draws a country; its cards, one picked a step, make the deck of thirty; the battle's
	// start hands on to the room scene.
	[Fact]
	public void TheArenaIsEnteredTheDeckPickedAndTheBattleStarted()
	{
		Console.SetOut(new System.IO.StreamWriter("/tmp/p11/test.out") { AutoFlush = true });
		PlayerState p = OnMyPage("Rokuro", o => o.neuro = 200);
		Drive.Do("tap CommonMenuController.OnClickBattleButton", "wait 3", "tap BattleSelectController.OnClickBuildButton", "wait 8",
			"tap PnlArenaTop.OnClickGotoAdmission BtnPlayNeuro", "wait 4", "show",
			"tap PnlArenaCountrySelect.OnFinishedTweenTargetMove", "tap PnlArenaCountrySelect.OnFinishedTweenTargetMove", "tap PnlArenaCountrySelect.OnFinishedTweenTargetMove", "wait 3",
			"tap PnlArenaCountrySelect.OnClickScreen", "wait 2", "show");
		Assert.Equal(50, p.neuro);
		Drive.Do("tap PnlArenaAdmission.OnClickGotoEditDeck", "wait 30", "show");
		Drive.Do("tap PnlArenaSelectCard.OnClickNextSelectCard", "wait 1", "show");
		Drive.Do("tap CommonDialog.OnClickOk", "wait 1");
		for (int i = 0; i < Catalogue.ArenaDeck; i++)
			Drive.Do("tap WgtArenaCard.OnClickSelectCard", "tap PnlArenaSelectCard.OnClickNextSelectCard", "wait 2");
		Drive.Do("wait 2", "show");
		Assert.Equal(Catalogue.ArenaDeck, p.arena.deck.Count);
		Drive.Do("tap PnlArenaEditDeck.OnClickGotoBattle", "wait 3", "show");
	}
}
