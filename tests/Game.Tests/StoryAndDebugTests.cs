using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The story, the live broadcast and the debug tools, driven from the Player's start against the game server's stand-in.
/// </summary>
[Collection("PlayerLoopRunner")]
public class StoryAndDebugTests : IDisposable
{
	public void Dispose()
	{
		Drive.Quit();
		TCGCommon.connectData = new BattleData.CONNECTDATA();
	}


	// My page's solo button opens the solo top, whose practice button opens the battle settings in practice mode; their
	// return comes back to the solo top.
	[Fact]
	public void TheSoloTopsPracticeOpensTheBattleSettingsInPracticeMode()
	{
		Drive.OnMyPage("Ichiro");
		Drive.Do("tap CommonMenuController.OnClickSoloButton");
		Assert.Equal("Solo", Drive.Until("Solo"));
		Drive.Do("tap SoloTopControl.OnClickPractice");
		Assert.Equal("Menu", Drive.Until("Menu"));
		Drive.Do("wait 6");
		Assert.Equal(("BattleSetting", UserConfig.BATTLE_MODE.PRACTICE), (AppConfig.gotoPageName, UserConfig.GetBattleSettingMode()));
		Drive.Do("tap PnlBattleSettingControl.OnClickReturn");
		Assert.Equal("Solo", Drive.Until("Solo"));
	}

	// The story's top makes a button a section; the second section's scenario, its deck picked, puts its characters on the anchors it
	// names and waits at its text page; the tap goes on to StoryToBeContinued, whose tap comes back to the top; the
	// header's home button goes back to my page.
	[Fact]
	public void AStorySectionPlaysItsScenarioToBeContinuedAndHome()
	{
		int exceptions = Player.Exceptions;
		Drive.OnMyPage("Goro");
		Drive.Do("tap CommonMenuController.OnClickSoloButton", "tap SoloTopControl.OnClickStory");
		Assert.Equal("Story", Drive.Until("Story"));
		Drive.Do("wait 2");
		Assert.Equal(Catalogue.StoryChapters[0][1].title, GameObject.Find("btnStory(Clone)").transform.GetChild(0).GetComponent<UILabel>().text);
		Drive.Do("tap btnStory(Clone)");
		Assert.Equal(Catalogue.StoryChapters[0][1].enemy, Drive.Label("enemyName"));

		Drive.Do("tap MainStoryControl.OnClickStart", "wait 2", "tap btnDeck(Clone)");
		Assert.Equal("StoryAdv", Drive.Until("StoryAdv"));
		Drive.Do("wait 2");
		Assert.Equal("SHINO(Clone)", GameObject.Find("Center").transform.GetChild(0).name);
		Assert.Equal(1, GameObject.Find("Right").transform.childCount);
		Drive.Do("tap AdvUiManager.OnInput");
		Assert.Equal("StoryToBeContinued", Drive.Until("StoryToBeContinued"));
		Drive.Do("wait 2", "tap StoryToBeContinuedControl.OnClickGoNext");
		Assert.Equal("Story", Drive.Until("Story"));

		Drive.Do("wait 2", "tap btnStory(Clone)", "tap MainStoryControl.OnClickStart", "wait 2", "tap btnDeck(Clone)");
		Assert.Equal("StoryAdv", Drive.Until("StoryAdv"));
		Drive.Do("wait 2", "tap HeaderButtonControl.OnClickHomeButton", "tap UGUICommonDialogManager.OnClickOk");
		Assert.Equal("NewMenu", Drive.Until("NewMenu"));
		Assert.Equal(exceptions, Player.Exceptions);
	}

	// The first section's start opens the deck choice, a button for each of the player's decks; the section's scenario
	// hands on to the battle settings in story mode (mode 2), which set the deck picked, and the Room scene asks
	// BATTLE_MATCHING_STORY for that section and loads the battle. The title's debug switcher (its room label following
	// the game type) goes through the Room to the story's battle too.
	[Fact]
	public void TheStoryBattleIsFoughtWithTheDeckPickedOnDeckSelect()
	{
		int exceptions = Player.Exceptions;
		PlayerState p = Drive.OnMyPage("Rokuro", me => me.decks.Add(new Deck { no = 2, name = "TAOSIN", country = 3, cards = Catalogue.ComDeck(3, false) }));
		Drive.Do("tap CommonMenuController.OnClickSoloButton", "tap SoloTopControl.OnClickStory", "wait 2", "tap sectionBtnControl", "tap MainStoryControl.OnClickStart");
		Assert.Equal("DeckSelect", Drive.Until("DeckSelect"));
		Drive.Do("wait 2", "tap btnDeck(Clone)#2");
		Assert.Equal("StoryAdv", Drive.Until("StoryAdv"));
		Drive.Do("wait 2", "tap AdvUiManager.OnInput");
		Assert.Equal("Menu", Drive.Until("Menu"));
		Assert.Equal("BattleSetting", AppConfig.gotoPageName);
		Assert.Equal(2, UserConfig.GetBattleSettingMode());
		Assert.True(StoryGlobal.isExistBPart);
		Assert.Equal("BattleMain_test", Drive.Until("BattleMain_test"));
		Assert.Equal((2, 3, 0, 0), (p.battleDeckNo, p.battle.sides[0].country, p.storyChapter, p.storySection));
		Assert.Equal(exceptions, Player.Exceptions);
		Drive.Quit();

		p.storyChapter = p.storySection = -1;
		TCGCommon.connectData.SetGameID(TCGCommon.GAMETYPE.PRACTICE, false);
		Drive.Start();
		Drive.Do("wait 6", "tap DebugServerSwitcher.OnClickRoomDebug", "wait 1");
		Assert.Equal("DEBUGTYPE::1000", Drive.Label("debugroomLbl"));
		Drive.Do("tap DebugServerSwitcher.OnClickRoomGo");
		Assert.Equal("BattleMain_test", Drive.Until("BattleMain_test"));
		Assert.Equal((0, 0), (p.storyChapter, p.storySection));
		Assert.Equal(p.mid, TCGCommon.connectData.GetGameData().GetMID01());
	}

	// The live broadcast: the agreement, live mode on, then the broadcast button: the portal view goes on to the publish
	// menu, whose publisher starts the broadcast (on air; the server is told once); the on-air button's publish menu
	// stops it, and the broadcast button is back.
	[Fact]
	public void ALiveBroadcastIsStartedAndStopped()
	{
		PlayerState p = Drive.OnMyPage("Nanako");
		Drive.Do("tap CommonMenuController.OnClickNicoButton", "tap PnlNicoMenu.OnClickCheckBox btnRulesCheck1",
			"tap PnlNicoMenu.OnClickCheckBox btnRulesCheck2", "tap PnlNicoMenu.OnClickAgree", "wait 1",
			"tap PnlNicoMenu.OnClickNicoLiveMode btnNicoStart", "tap PnlNicoMenu.OnClickNicoDispOk", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("NICO_MODE"));
		Drive.Do("tap PnlNiconico.OnClickStart", "wait 1");
		Assert.True(NicoNicoControl.self.getPublishingFlag());
		Assert.NotNull(GameObject.Find("sprOnAir"));
		Assert.Equal(1, p.deliveries);
		Drive.Do("tap PnlNiconico.OnClickTVChan", "wait 1");
		Assert.False(NicoNicoControl.self.getPublishingFlag());
		Assert.Null(GameObject.Find("sprOnAir"));
		Assert.NotNull(GameObject.Find("btnStart"));
	}

	// My page's debug dialog: each button changes the player on the server, the header shows the new neuro and bits,
	// and my page, opened again, the battle points and the present.
	[Fact]
	public void MyPagesDebugDialogChangesThePlayerAndTheScreenShowsIt()
	{
		PlayerState p = Drive.OnMyPage("Hachiro");
		p.lastLogin = "2030-05-02 10:00:00";
		p.counts["shop"] = 3;
		Drive.Do("tap PnlMyPageDebugDialog.OpenDebugDialog", "tap PnlMyPageDebugDialog.OnClickNeuroGet BtnNeuro_1000", "wait 1",
			"tap PnlMyPageDebugDialog.OnClickBitGet BtnBit_100000", "wait 1", "tap PnlMyPageDebugDialog.OnClickBattlePointGet BtnBp_100",
			"tap PnlMyPageDebugDialog.OnClickTicketGet BtnTicket_1", "tap PnlMyPageDebugDialog.OnClickCountryLevel BtnCountry_Max",
			"tap PnlMyPageDebugDialog.OnClickUpdateLoginDateToPrevious", "tap PnlMyPageDebugDialog.OnClickResetMissions",
			"tap PnlMyPageDebugDialog.OnClickGiftItemGet BtnGift_Ticket", "wait 1");
		Assert.Equal("1,000", Drive.Label("NeuroLabel"));
		Assert.Equal("100,000", Drive.Label("BitLabel"));
		Assert.Equal((100, Catalogue.RankOf(100), 1), (p.rankPoint, p.rankId, p.arenaTicket));
		Assert.Equal((Catalogue.CountryLevelMax - 1) * Catalogue.LevelExp, p.countryExp[Catalogue.StarterCountry]);
		Assert.Equal("2030-05-01 10:00:00", p.lastLogin);
		Assert.Empty(p.counts);
		Assert.Equal(("test name", 1), (p.presents[0].title, p.presents[0].num));

		Drive.Do("tap PnlMyPageDebugDialog.OnClickCloseDebugDialog", "tap MyPageController.OnClickRankingButton");
		Assert.Equal("Menu", Drive.Until("Menu"));
		Drive.Do("wait 2", "tap MenuControl.OnClickGotoHome");
		Assert.Equal("NewMenu", Drive.Until("NewMenu"));
		Drive.Do("wait 3");
		Assert.Equal("100", Drive.Label("BPLabel"));
		Assert.Equal("1", Drive.Label("GiftNum"));
	}

	// My page's menu opens the options, whose debug button opens the debug panel with its buttons; its bit button adds
	// 100000 bits, which my page, opened again, shows.
	[Fact]
	public void TheOptionsDebugButtonOpensTheDebugPanelWhoseBitButtonCreatesBits()
	{
		PlayerState p = Drive.OnMyPage("Kuro");
		Drive.Do("tap CommonMenuController.OnClickMenuDialog", "wait 1", "tap PnlMenuDialog.OnClick_DebugButton", "wait 1");
		Assert.Equal("粉を生成します（100000）", Drive.Label("BtnCreateDust_100000"));
		Drive.Do("tap BtnCreateDust_100000", "wait 1", "tap PnlDebug.OnClick_Back");
		Assert.Equal(100000, p.powder);
		Drive.Quit();
		Drive.ToMyPage();
		Assert.Equal("100,000", Drive.Label("BitLabel"));
	}

	// The title's tutorial reset sends the player back to the tutorial (the Menu scene's Tutorial page); the skip
	// then opens my page. The server switcher shows the server's address and opens its debug page.
	[Fact]
	public void TheTitlesTutorialResetAndSkipAndTheServerSwitcher()
	{
		Drive.NewDevice();
		PlayerState p = Drive.ReturningPlayer("Juro");
		Drive.Start();
		Drive.Do("wait 6");
		Assert.Equal(UserConfig.html_base, UnityEngine.Object.FindObjectOfType<DebugServerSwitcher>().transform.FindChild("label").GetComponent<UILabel>().text);
		Drive.Do("tap DebugTutorial.OnClickDebugReset", "wait 2");
		Assert.Equal(0, p.tutorialStatus);
		Drive.Do("tap DebugServerSwitcher.OnClickDebug", "wait 2", "tap LoginControl.OnClickStartButton");
		Assert.Equal("Menu", Drive.Until("Menu"));
		Drive.Do("wait 3");
		Assert.Equal("Tutorial", AppConfig.gotoPageName);
		Drive.Quit();

		Drive.Start();
		Drive.Do("wait 6", "tap DebugTutorial.OnClickDebugClear", "wait 2");
		Assert.Equal(99, p.tutorialStatus);
		Drive.Do("tap LoginControl.OnClickStartButton");
		Assert.Equal("NewMenu", Drive.Until("NewMenu"));
	}
}
