using System;
using System.Collections.Generic;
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


	// The shop's first pack's page.
	static void PackPage()
	{
		Drive.Do("tap CommonMenuController.OnClickShopButton", "wait 8", "tap PnlGungnir.OnClickLeftArrow", "tap PnlGungnir.OnClickLeftArrow",
			"tap PnlGungnirPackItem.OnClick_PackButton", "wait 2");
	}

	// The shop's first pack, bought with NEURO: two packs, whose fourteen cards go into the player's cards and are
	// listed once the opening is skipped.
	[Fact]
	public void TwoPacksBoughtWithNeuroAreOpenedIntoThePlayersCards()
	{
		PlayerState p = Drive.OnMyPage("Goro", o => o.neuro = 250);
		int cards = p.cards.Values.Sum();
		PackPage();
		Assert.Equal("250", Drive.Label("lblNeuroNum"));
		Drive.Do("tap PnlPack.OnClick_PackNEURO1", "tap PnlBuySelectDialog.OnClickRight", "tap PnlBuySelectDialog.OnClickOk", "tap PnlConfirmationDialog.OnClickBuy", "wait 5");
		Assert.Equal(50, p.neuro);
		Assert.Equal(cards + 2 * Catalogue.PackCards, p.cards.Values.Sum());
		// The loading overlay's fade ends (its tweens' handler), then the opening is skipped to the list of the cards.
		Drive.Do("tap PnlLoading.OnFinishedTweenFadeIn", "tap PnlLoading.OnFinishedTweenFadeIn", "tap PnlBuyCard.OnClickSkip", "wait 3");
		Assert.Equal("Page1/1", Drive.Label("PageNoether"));
		Drive.Do("tap PnlBuyCardSkipDialog.OnClickClose", "wait 2");
		Assert.Equal("50", Drive.Label("lblNeuroNum"));
		Assert.Equal(1, p.counts["shop"]);
	}

	// The arena: entry for NEURO draws a country; its cards, one picked a step, make the deck of thirty; the battle's
	// start hands on to the room scene, where another player's arena entry (on another device, its deck made) meets it:
	// both devices open the battle of the server's arena game, each side's deck its player's arena deck.
	[Fact]
	public void TheArenaIsEnteredTheDeckPickedAndTheBattleStarted()
	{
		using var device = new Device("Shiro");
		List<int> cards = Catalogue.Cards.FindAll(c => c.country == 3).Select(c => c.id).ToList();
		device.Me.arena = new ArenaRun { country = 3, steps = Catalogue.ArenaDeck, deck = Enumerable.Range(0, Catalogue.ArenaDeck).Select(i => cards[i % cards.Count]).ToList() };
		PlayerState p = Drive.OnMyPage("Rokuro", o => o.neuro = 200);
		Drive.Do("tap CommonMenuController.OnClickBattleButton", "wait 3", "tap BattleSelectController.OnClickBuildButton", "wait 8",
			"tap PnlArenaTop.OnClickGotoAdmission BtnPlayNeuro", "wait 4",
			"tap PnlArenaCountrySelect.OnFinishedTweenTargetMove", "tap PnlArenaCountrySelect.OnFinishedTweenTargetMove", "tap PnlArenaCountrySelect.OnFinishedTweenTargetMove", "wait 3",
			"tap PnlArenaCountrySelect.OnClickScreen", "wait 2");
		Assert.Equal(50, p.neuro);
		Assert.Equal(new[] { "LAPIS", "TAOSIN", "SHEDO", "MAGNA", "E.G-UNION" }[p.arena.country - 2], Drive.Label("lblCountryName"));
		// Going on with no card picked gets the code's message.
		Drive.Do("tap PnlArenaAdmission.OnClickGotoEditDeck", "wait 8", "tap PnlArenaSelectCard.OnClickNextSelectCard", "wait 1");
		Assert.Equal("カードを1枚以上選択してください。", Drive.Label("lblText"));
		Drive.Do("tap CommonDialog.OnClickOk");
		for (int i = 0; i < Catalogue.ArenaDeck; i++)
			Drive.Do("tap WgtArenaCard.OnClickSelectCard", "tap PnlArenaSelectCard.OnClickNextSelectCard", "wait 2");
		Drive.Do("wait 2");
		Assert.Equal(Catalogue.ArenaDeck, p.arena.deck.Count);
		Assert.Equal("30/30", Drive.Label("lblDeckCardNum"));
		Drive.Do("tap PnlArenaEditDeck.OnClickGotoBattle");
		Assert.Equal("Room", Drive.Until("Room"));
		Assert.Equal(TCGCommon.GAMETYPE.ARENA, TCGCommon.connectData.GetGame_Id());

		device.Do("wait 6", "tap LoginControl.OnClickStartButton", "wait 10", "tap CommonMenuController.OnClickBattleButton", "wait 3",
			"tap BattleSelectController.OnClickBuildButton", "wait 8", "tap PnlArenaEditDeck.OnClickGotoBattle");
		string[] other = new string[0];
		device.Both(() => GameObject.Find("PnlMulligun(Clone)") != null && (other = device.Do("show")).Any(l => l.Trim() == "PnlMulligun(Clone)"), null, 40);
		Assert.NotNull(GameObject.Find("PnlMulligun(Clone)"));
		Assert.Contains(other, l => l.Trim() == "PnlMulligun(Clone)");
		Battle b = p.battle;
		Assert.Same(b, device.Me.battle);
		Assert.True(b.arena);
		foreach (Side side in b.sides)
			Assert.Equal(side.player.arena.deck.OrderBy(id => id), b.cards.Where(c => c.Key / 1000 == side.index + 1).Select(c => c.Value).OrderBy(id => id));
	}

	// Paid packs (eight, or one through the money dialog) go to the device's store, which is not here: the purchase is
	// not made and nothing is given; the error leads back to my page.
	[Fact]
	public void APaidPackIsNotSold()
	{
		PlayerState p = Drive.OnMyPage("Kuro");
		int cards = p.cards.Values.Sum();
		foreach (string[] buy in new[] { new[] { "tap PnlPack.OnClick_PackBuy02" }, new[] { "tap PnlPack.OnClick_PackBuy01", "tap PnlMoneySelectDialog.OnClick240" } })
		{
			PackPage();
			Drive.Do(buy);
			Drive.Do("tap PnlConfirmationDialog.OnClickBuy", "wait 2");
			Assert.Equal("ネットへの接続ができません\n\nマイページへ戻ります", Drive.Label("lblText"));
			Drive.Do("tap CommonDialog.OnClickOk");
			Assert.Equal("NewMenu", Drive.Until("NewMenu"));
			Drive.Do("wait 3");
		}
		Assert.Equal(cards, p.cards.Values.Sum());
		Assert.Equal(0, p.packTickets.Values.Sum());
	}

	// Too little NEURO for the packs asked: the server refuses, the shop leaves for the Error scene, nothing is drawn.
	[Fact]
	public void PacksForTooLittleNeuroAreRefused()
	{
		PlayerState p = Drive.OnMyPage("Juro", o => o.neuro = 150);
		int cards = p.cards.Values.Sum();
		PackPage();
		Drive.Do("tap PnlPack.OnClick_PackNEURO1", "tap PnlBuySelectDialog.OnClickRight",
			"tap PnlBuySelectDialog.OnClickRight", "tap PnlBuySelectDialog.OnClickOk");
		Assert.Equal("1", Drive.Label("BuyCount"));
		p.neuro = 50;
		Drive.Do("tap PnlConfirmationDialog.OnClickBuy");
		Assert.Equal("Error", Drive.Until("Error"));
		Assert.Equal(50, p.neuro);
		Assert.Equal(cards, p.cards.Values.Sum());
	}

	// The first my page of a new day gives the next login bonus, shown in the present dialog; the next my page that day
	// gives none. The present box's count is the gift badge.
	[Fact]
	public void TheLoginBonusIsGivenOnceADay()
	{
		PlayerState p = Drive.OnMyPage("Nanako", o => {
			o.loginBonusDay = DateTime.Today.AddDays(-1);
			o.presents.Add(new Present { id = 1, category = 3, num = 1, title = "お詫び", message = "どうぞ" });
		});
		Drive.Do("wait 2");
		Assert.Equal("1", Drive.Label("GiftNum"));
		Assert.Equal(Catalogue.LoginBonus[0].name, Drive.Label("lblItemName"));
		Assert.Equal(Catalogue.LoginBonus[0].num, p.neuro);
		Drive.Do("tap PnlPresentDialog.OnFinshedTweenDialog", "tap PnlPresentDialog.OnClickOk", "tap MyPageController.OnClickRankingButton", "wait 4",
			"tap MenuControl.OnClickGotoHome");
		Assert.Equal("NewMenu", Drive.Until("NewMenu"));
		Drive.Do("wait 3", "tap PnlMyPageTutorial.OnClickNext", "wait 2");
		Assert.Null(Drive.Label("lblItemName"));
		Assert.Equal(Catalogue.LoginBonus[0].num, p.neuro);
	}

	// A run's retirement gives the rewards of its wins to the present box, which my page's gift badge counts.
	[Fact]
	public void ArenaRewardsGoToThePresentBox()
	{
		PlayerState p = Drive.OnMyPage("Saburo", o => o.arena = new ArenaRun {
			country = 2, steps = Catalogue.ArenaDeck, deck = Enumerable.Repeat(101, Catalogue.ArenaDeck).ToList(), history = new List<int> { 1, 1, 2 },
		});
		Drive.Do("tap CommonMenuController.OnClickBattleButton", "wait 3", "tap BattleSelectController.OnClickBuildButton", "wait 8");
		Assert.Equal("3戦 2勝 1負", Drive.Label("lblBattleNum"));
		Drive.Do("tap PnlArenaEditDeck.OnClickRertire", "wait 2", "tap CommonDialog.OnClickOk", "wait 3");
		Assert.Equal("報酬はプレゼントボックスへ送られます。", Drive.Label("lblText"));
		Assert.Null(p.arena);
		Assert.Equal(Catalogue.ArenaRewards(2).Count, p.presents.Count);
		Drive.Do("tap PnlPresentDialog.OnFinshedTweenDialog", "tap PnlPresentDialog.OnClickOk");
		Assert.Equal("NewMenu", Drive.Until("NewMenu"));
		Drive.Do("wait 3");
		Assert.Equal(Catalogue.ArenaRewards(2).Count.ToString(), Drive.Label("GiftNum"));
	}

	// Missions: the day's first my page achieves the login mission, whose reward is received (a daily that is not one
	// of the day's is not counted); one not achieved is refused; a mission's dialog jumps to the page it names.
	[Fact]
	public void AMissionsRewardIsReceivedAndItsDialogJumpsToItsPage()
	{
		PlayerState p = Drive.OnMyPage("Hachiro", o => o.todayCounts["arena"] = 1);
		Assert.Equal("1", Drive.Label("MissionNum"));
		Drive.Do("tap MyPageController.OnClickMissionButton", "wait 6");
		Assert.Equal("達成", Drive.Label("lblBtnText"));
		Drive.Do("tap WgtMission.OnClickGetReward", "wait 3");
		Assert.Equal("クリア報酬", Drive.Label("lblTitle"));
		Assert.Equal(100, p.neuro);
		Assert.Equal("ショップを見る", Drive.Label("lblMissionName"));
		Assert.Equal("未達成", Drive.Label("lblBtnText"));
		Drive.Do("tap WgtMission.OnClickGetReward", "wait 3");
		Assert.Equal(100, p.neuro);
		Assert.Equal("未達成", Drive.Label("lblBtnText"));
		Drive.Do("tap WgtMission.OnClickWidgetArea", "wait 1");
		Assert.Equal("ショップへ", Drive.Label("lblConfirmButton"));
		Drive.Do("tap PnlMissionConfirmDialog.OnClickOK", "wait 10");
		Assert.NotNull(GameObject.Find("PnlShop"));
	}

	// An event mission runs to the month's end: its time left counts the whole days in its hours.
	[Fact]
	public void AnEventMissionsTimeLeftCountsItsDaysInHours()
	{
		Drive.OnMyPage("Juichiro");
		Drive.Do("tap MyPageController.OnClickMissionButton", "wait 6");
		GameObject.Find("toggleButton2").GetComponent<UIToggle>().value = true;
		Drive.Do("tap PnlMissionControl.OnChangeTab toggleButton2", "wait 3");
		string label = Drive.Label("lblLimit");
		int hours = (int)(new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1).AddSeconds(-1) - DateTime.Now).TotalHours;
		Assert.StartsWith("残り時間：", label);
		Assert.InRange(int.Parse(label.Substring(5, label.IndexOf("時間", 5) - 5)), hours, hours + 1);
	}

	// The ranking: the player's rank and points in the battle point list (a rank table that names every rank has come
	// up), the monthly rewards, the monthly list's period and points, each list with its own labels.
	[Fact]
	public void TheRankingShowsThePlayersRankAndTheMonthlyRewards()
	{
		Drive.OnMyPage("Kyuro", o => { o.rankPoint = 250; o.rankId = Catalogue.RankOf(250); o.rpPoint = 0; });
		Drive.Do("tap MyPageController.OnClickRankingButton", "wait 6");
		Assert.Equal(AppConfig.RankTypeToName(Catalogue.RankOf(250)), Drive.Label("lblRankName"));
		Assert.Equal("250", Drive.Label("Controller/m_UIRoot/PnlRanking/wgtBpRankingList/lblRankPoint"));
		Assert.Equal(Catalogue.RpRewards[0].num.ToString(), Drive.Label("lblItemNum"));
		Drive.Do("tap PnlRankingControl.OnClickChangeRankingList", "wait 1");
		Assert.StartsWith("集計期間：" + DateTime.Now.ToString("yyyy/MM/01"), Drive.Label("LblTimePeriod"));
		Assert.Equal("0", Drive.Label("Controller/m_UIRoot/PnlRanking/wgtRpRankingList/lblRankPoint"));
		Assert.Equal("-     ", Drive.Label("Controller/m_UIRoot/PnlRanking/wgtRpRankingList/lblRankingNum"));	// unplaced, as the profile has it
	}
}
