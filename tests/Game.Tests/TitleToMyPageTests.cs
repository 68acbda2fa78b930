using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs from the title to my page, driven from the Player's start against the game server's stand-in.
/// </summary>
[Collection("PlayerLoopRunner")]
public class TitleToMyPageTests : IDisposable
{
	public void Dispose()
	{
		Drive.Quit();
		GameServer.Maintenance = null;
	}

	// A device the server doesn't know is a new user: agreement, name, UESR_CREATE, then the Loading scene and the
	// Menu scene (its Tutorial page, as the tutorial isn't done). The next start logs the same player in.
	[Fact]
	public void ANewUserIsMadeAndTheNextStartLogsTheSamePlayerIn()
	{
		int exceptions = Player.Exceptions;
		Drive.NewDevice();
		Drive.Start();
		Drive.NewUser("Hanako");
		Assert.Equal("Menu", Drive.Until("Menu"));
		PlayerState made = Drive.Me;
		Assert.Equal("Hanako", made.nickname);
		int players = GameServer.Players.Count;
		Drive.Quit();

		Drive.Start();
		Drive.Do("wait 6");
		Assert.Equal("USER ID:" + made.mid, Drive.Label("midLbl"));
		Drive.Do("tap LoginControl.OnClickStartButton");
		Assert.Equal("Menu", Drive.Until("Menu"));
		Assert.Equal(players, GameServer.Players.Count);
		Assert.Equal(exceptions, Player.Exceptions);
	}

	// A transfer code and password move a player to this device; a wrong password gets the code's message.
	[Fact]
	public void ATransferMovesThePlayerHereAndAWrongPasswordIsRefused()
	{
		Drive.NewDevice();
		PlayerState other = GameServer.NewPlayer("another-device", "Jiro");
		other.tutorialStatus = 99;
		other.transferPass = "secret1";
		Drive.Start();
		Drive.Do("wait 6", "tap LoginControl.OnClickOpenMenuDialog", "tap LoginControl.OnClickOpenTransferDialog BtnTransfer",
			"tap LoginControl.OnFinishedTweenDialog", "type lblTransferCode " + other.userCode, "type lblTransferPass wrong12",
			"tap LoginControl.OnChangeTransfer", "tap LoginControl.OnClickLoadTransfer", "wait 2");
		Assert.Equal(AppConfig.TRANSFER_ERROR_MESSAGE_INPUT, Drive.Label("lblText"));
		Assert.Equal("another-device", other.udid);

		Drive.Do("tap CommonDialog.OnClickOk", "tap LoginControl.OnFinishedTweenDialog", "type lblTransferPass secret1",
			"tap LoginControl.OnChangeTransfer", "tap LoginControl.OnClickLoadTransfer", "wait 2");
		Assert.Equal(AppConfig.TRANSFER_SUCCESS_MESSAGE_TRANSFER, Drive.Label("lblText"));
		Assert.Equal(Platform.GetUniqID(), other.udid);
		Drive.Do("tap CommonDialog.OnClickOk", "wait 6", "tap LoginControl.OnClickStartButton");
		Assert.Equal("NewMenu", Drive.Until("NewMenu"));
		Assert.Equal(other.mid, UserConfig.GetMID());
	}

	// The Loading scene gets the asset list and puts the bundles and the zip's entries in the cache; a cache clear on
	// the title empties it, and the next start downloads again.
	[Fact]
	public void LoadingFillsTheCacheAndAfterACacheClearTheNextStartLoadsAgain()
	{
		Drive.NewDevice();
		Drive.ReturningPlayer("Saburo");
		Drive.Start();
		Drive.Do("wait 6", "tap LoginControl.OnClickStartButton");
		Assert.Equal("Loading", Drive.Until("Loading"));
		Assert.Equal("NewMenu", Drive.Until("NewMenu"));
		string cache = Path.Combine(Application.persistentDataPath, "cache");
		foreach (Catalogue.Asset asset in Catalogue.Assets) Assert.True(File.Exists(Path.Combine(cache, asset.key)), asset.key);
		Assert.NotEqual("0", PlayerPrefs.GetString("ASSET_SIZE", "0"));
		Drive.Quit();

		Drive.Start();
		Drive.Do("wait 6", "tap LoginControl.OnClickOpenMenuDialog", "tap LoginControl.OnClickOpenCacheClearDialog",
			"tap LoginControl.OnFinishedTweenDialog", "tap LoginControl.OnClickStartCacheClear", "wait 3");
		Assert.Equal("キャッシュクリアに成功しました。", Drive.Label("lblText"));
		Assert.False(File.Exists(Path.Combine(cache, Catalogue.Assets[0].key)));
		Drive.Do("tap CommonDialog.OnClickOk", "tap LoginControl.OnClickStartButton");
		Assert.Equal("Loading", Drive.Until("Loading"));
	}

	// A bundle asked for twice before its first download ends (as two screens may): both callers get it.
	[Fact]
	public void ABundleAskedTwiceAtOnceReachesBothCallers()
	{
		Drive.OnMyPage("Goro");
		AssetBundleControl control = GameObject.Find("Singleton").GetComponentInChildren<AssetBundleControl>();
		string url = UserConfig.html_base + "res/assetbundles/card/" + UserConfig.assetBundle + "cd_d_s_101.unitydata";
		int done = 0;
		AssetBundleCallback count = (AssetBundleCallbackStatus stat, ref AssetBundleContainer c) => { if (stat == AssetBundleCallbackStatus.DONE && c.assetBundle != null) done++; };
		control.RegisterDownloadQueue(url, 0, count);
		control.RegisterDownloadQueue(url, 0, count);
		Assert.True(Drive.Until(() => done == 2));
	}

	// My page shows the player's name and figures and the navi character's line; its buttons switch to the old
	// menu's pages and the home button comes back.
	[Fact]
	public void MyPageShowsThePlayerAndItsButtonsSwitchPages()
	{
		// The first guide waits to be passed before the navi character speaks.
		PlayerState p = Drive.OnMyPage("Shiro", o => { o.rankPoint = 120; o.neuro = 3000; });
		Assert.Equal("Shiro", Drive.Label("UserNameLabel"));
		Assert.Equal("120", Drive.Label("BPLabel"));
		Assert.Equal("3,000", Drive.Label("NeuroLabel"));
		Assert.Equal(Catalogue.NaviLinesFor(2, 1)[0].text, Drive.Label("NaviMessageLabel"));

		Drive.Do("tap MyPageController.OnClickRankingButton");
		Assert.Equal("Menu", Drive.Until("Menu"));
		Drive.Do("wait 2");
		Assert.NotNull(GameObject.Find("PnlRanking"));
		Drive.Do("tap MenuControl.OnClickGotoHome");
		Assert.Equal("NewMenu", Drive.Until("NewMenu"));
	}

	// In maintenance every API answers 900 with the comment: the Error scene shows it, and its button goes back to
	// the title.
	[Fact]
	public void MaintenanceShowsItsCommentAndTheButtonGoesBackToTheTitle()
	{
		GameServer.Maintenance = "Back at three.";
		Drive.Start();
		Assert.Equal("Error", Drive.Until("Error"));
		Assert.Equal("Back at three.", Drive.Label("lblMaintenanceText"));
		GameServer.Maintenance = null;
		Drive.Do("tap ErrorControl.onClickLogin");
		Assert.Equal("Login", Drive.Until("Login"));
	}
}
