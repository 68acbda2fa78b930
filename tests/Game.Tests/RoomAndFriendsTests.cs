using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The room match (made, joined by number, a random match's entry), the battle's RPCs between two players, and the
/// friend page (its lists, the search by user id, requests, friendships and invitations to a room match), driven from
/// the Player's start against the game server's stand-in.
/// </summary>
[Collection("PlayerLoopRunner")]
public class RoomAndFriendsTests : IDisposable
{
	public void Dispose()
	{
		Drive.Quit();
		PhotonNetwork.Disconnect();
		PlayerLoopRunner.RunFrame(Player.Step);
		TCGCommon.connectData = new BattleData.CONNECTDATA();
	}


	// A room made from the battle page: the room screen makes the Photon room that the stand-in named and shows the
	// room's number, the player and the messages sent; the opponent, on another device, joins it by its number: each
	// screen shows the other (this player's data sent back to the one who came in), the opponent's ready shows here;
	// both ready, the maker starts the battle: both devices go to the "Room" scene's room match of the two players,
	// never a battle against the computer.
	[Fact]
	public void AMadeRoomShowsItsNumberThePlayersAndMessagesAndStartsTheRoomMatch()
	{
		using var device = new Device("Jiro");
		PlayerState other = device.Me;
		device.Do("wait 6", "tap LoginControl.OnClickStartButton", "wait 10", "tap CommonMenuController.OnClickBattleButton", "wait 2",
			"tap BattleSelectController.OnClickRoomButton", "tap BattleSelectController.OnClickRoomMatch BtnRoomJoin");
		PlayerState p = Drive.OnMyPage("Hanako");
		Drive.Do("tap CommonMenuController.OnClickBattleButton", "wait 2", "tap BattleSelectController.OnClickRoomButton",
			"tap BattleSelectController.OnClickRoomMatch BtnRoomCrate");
		Assert.Equal("RoomMatch", Drive.Until("RoomMatch"));
		Drive.Do("wait 2");
		Assert.Equal(p.room.no.ToString(), Drive.Label("lblRoomNo"));
		Assert.Equal("Hanako", Drive.Label("lblPlayerName"));
		Assert.Equal(p.room.name, PhotonNetwork.room.name);
		Drive.Do("tap PnlRoomMatchControl.OnClickMessage", "tap PnlMessageDialog.OnFinishedMessageDialog",
			"tap PnlMessageDialog.OnClickMessage BtnMessage2");
		Assert.Equal("準備OKです", Drive.Label("lblMessage"));

		device.Do(p.room.no.ToString().Select(digit => "tap PnlRoomMatchInput.OnClickNumBer BtnNumber_" + digit)
			.Concat(new[] { "tap PnlRoomMatchInput.OnClickOK", "wait 2" }).ToArray());
		Assert.Same(p.room, other.room);
		Drive.Do("wait 1");
		Assert.Equal("Hanako", Device.Label(device.Do("wait 1", "tap PnlRoomMatchControl.OnClickReady", "wait 1", "show"), "lblEnemyName"));
		Drive.Do("wait 2");
		Assert.Equal("Jiro", Drive.Label("lblEnemyName"));
		Assert.Equal("準備OK", Drive.Label("lblEnemyPhase"));
		Drive.Do("tap PnlRoomMatchControl.OnClickReady", "tap PnlRoomMatchControl.OnClickStart");
		Assert.Equal("Room", Drive.Until("Room"));
		Assert.Contains("[scene] Room", device.Do("wait 2"));
		Assert.Equal(TCGCommon.GAMETYPE.ROOM_MATCHING, TCGCommon.connectData.GetGame_Id());
		Assert.Equal(new long[] { p.mid, other.mid }, new[] { TCGCommon.connectData.GetMID01(), TCGCommon.connectData.GetMID02() });
	}

	// A number that no room has gets the code's message; another player's room number lets this player in, and the
	// room screen, finding no such Photon room (the other player's device never made it), says so and goes back to my
	// page.
	[Fact]
	public void AWrongNumberIsRefusedAndAnotherPlayersRoomIsJoined()
	{
		PlayerState other = GameServer.NewPlayer("another-device", "Jiro");
		var room = new MatchRoom { no = 54321, name = "room_of_jiro", host = other };
		other.room = room;
		PlayerState p = Drive.OnMyPage("Hanako");
		Drive.Do("tap CommonMenuController.OnClickBattleButton", "wait 2", "tap BattleSelectController.OnClickRoomButton",
			"tap BattleSelectController.OnClickRoomMatch BtnRoomJoin", "tap PnlRoomMatchInput.OnClickNumBer BtnNumber_9",
			"tap PnlRoomMatchInput.OnClickOK", "wait 2");
		Assert.Equal("ルームが見つかりませんでした。", Drive.Label("lblText"));

		Drive.Do("tap CommonDialog.OnClickOk", "tap PnlRoomMatchInput.OnClickBackSpace");
		foreach (char digit in "54321") Drive.Do("tap PnlRoomMatchInput.OnClickNumBer BtnNumber_" + digit);
		Assert.Equal("54321", Drive.Label("lblInputNum"));
		Drive.Do("tap PnlRoomMatchInput.OnClickOK");
		Assert.Equal("RoomMatch", Drive.Until("RoomMatch"));
		Assert.Equal("room_of_jiro", UserConfig.GetRoomMatchName());
		Assert.Same(room, p.room);
		Drive.Do("wait 2");
		Assert.Equal("ルームに入れませんでした。", Drive.Label("lblText"));
		Drive.Do("tap CommonDialog.OnClickOk");
		Assert.Equal("NewMenu", Drive.Until("NewMenu"));
		Assert.False(PhotonNetwork.inRoom);
		Assert.Equal("", UserConfig.GetRoomMatchNo());
	}

	// An action played on one side of a room match reaches the other as Photon delivers it: the side that plays it (2P,
	// not the room's master) has the other queue it and start its connection, then sends what it played; the master,
	// given those, posts it to the server, whose battle plays it, and sends the answer back; given the answer, the
	// first side plays it as well. (Two devices: this one as each side in turn, the other's part on the server the
	// battle's second side.)
	[Fact]
	public void ARoomBattlesActionIsRelayedToTheOtherSide()
	{
		PlayerState me = Drive.OnMyPage("Hanako");
		Battle game = GameServer.NewBattle(me, me.decks[0], 3, false);
		Side other = game.sides[1];
		long card = other.deck.First(c => Catalogue.CardOf(game.cards[c]).type == 1);
		other.deck.Remove(card);
		other.hand.Add(card);
		other.memCur = GameServer.MemoryLimit;
		game.now = 1;
		var data = new BattleData.GAMEDATA();
		data.SetGID(game.gid);
		data.SetMID01(me.mid);
		data.SetMID02(other.mid);
		TCGCommon.connectData.SetGameData(data);
		TCGCommon.connectData.SetGameID(TCGCommon.GAMETYPE.ROOM_MATCHING, false);
		PhotonNetwork.ConnectUsingSettings("1.0");
		Drive.Do("wait 1");
		PhotonNetwork.CreateRoom("battle", new RoomOptions(), null);
		Drive.Do("wait 1");
		var remote = new PhotonPlayer { ID = 2 };
		((System.Collections.Generic.List<PhotonPlayer>)RoomField("players").GetValue(PhotonNetwork.room)).Add(remote);
		PhotonRPC receiver = new GameObject("PhotonObj(Clone)").AddComponent<PhotonRPC>();
		receiver.gameObject.AddComponent<PhotonView>();

		ConnectControl two = BattleSide(other.mid, remote);
		PhotonView.Sent.Clear();
		var summon = new BattleData.ReciveData { summon = new BattleData.ReciveData.SUMMON(card, 2, 0, 0, 0, 0) };
		two.UpdataMainCor(new BattleData.ApiData(ConnectConfig.ApiType.BATTLE_SUMMON_UNIT, other.mid), summon);
		two.StartMainCor();
		var played = PhotonView.Sent.ToList();
		Assert.Equal(new[] { "UpdataMainCor", "StartMainCor", "SendSummonRPC" }, played.Select(r => r.Item2));
		Assert.Equal(new object[] { (int)ConnectConfig.ApiType.BATTLE_SUMMON_UNIT, other.mid.ToString() }, played[0].Item3);
		Assert.Equal(new object[] { card, 2, 0L, 0, 0, 0 }, played[2].Item3);

		ConnectControl one = BattleSide(me.mid, PhotonNetwork.player);
		PhotonView.Sent.Clear();
		Deliver(receiver, played);
		Drive.Until(() => PhotonView.Sent.Any(r => r.Item2 == "ConnectRPC"));
		Assert.Equal(card, other.field.Single().cdid);
		Assert.Contains(Commands(one), c => c.GetCommond() == ConnectControl.COMMOND.SUMMON_UNIT && c.GetUSERID() == other.mid);
		var answer = PhotonView.Sent.ToList();
		Assert.Equal(new[] { "SendDataRPC_Byte", "ConnectRPC" }, answer.Select(r => r.Item2));

		ConnectControl.self = two;
		UserConfig.SetMID((int)other.mid);
		Deliver(receiver, answer);
		Drive.Until(() => two.GetCommondCount() > 0);
		Assert.Equal(Commands(one).Select(c => c.GetCommond()), Commands(two).Select(c => c.GetCommond()));
		Assert.True(two.GetConnectWait(ConnectControl.SYNCHRO_STATE.END));
	}

	static System.Collections.Generic.IEnumerable<BattleData.CommondData> Commands(ConnectControl side)
	{
		return Enumerable.Range(0, side.GetCommondCount()).Select(i => side.GetCommondList(i)).ToList();
	}

	static System.Reflection.FieldInfo RoomField(string name)
	{
		return typeof(Room).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
	}

	// One side of the battle: its player, the room's master, its ConnectControl (its UIControl not started: no battle
	// screen is here).
	static ConnectControl BattleSide(long mid, PhotonPlayer master)
	{
		UserConfig.SetMID((int)mid);
		RoomField("master").SetValue(PhotonNetwork.room, master);
		var go = new GameObject("ConnectControl");
		go.SetActive(false);
		ConnectControl control = go.AddComponent<ConnectControl>();
		var ui = new GameObject("UIControl");
		ui.SetActive(false);
		var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		typeof(ConnectControl).GetField("uiControl", flags).SetValue(control, ui.AddComponent<UIControl>());
		typeof(ConnectControl).GetField("photonControl", flags).SetValue(control, go.AddComponent<PhotonControl>());
		go.SetActive(true);
		return control;
	}

	// What one side sent, delivered to the other's receivers in order, as Photon does.
	static void Deliver(PhotonRPC receiver, System.Collections.Generic.List<Tuple<PhotonView, string, object[]>> sent)
	{
		foreach (var rpc in sent)
			typeof(PhotonRPC).GetMethod(rpc.Item2, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(receiver, rpc.Item3);
	}

	// A random match's entry with nobody else here: the player makes the room and waits, though left in a room joined
	// by its number (leaving the room screen tells the server nothing); after the code's minute the wait times out, the
	// entry is cancelled and the menu comes back.
	[Fact]
	public void ARandomMatchWithNobodyElseTimesOutAndIsCancelled()
	{
		PlayerState p = Drive.OnMyPage("Hanako");
		PlayerState other = GameServer.NewPlayer("another-device", "Jiro");
		p.room = other.room = new MatchRoom { no = 54321, name = "room_of_jiro", host = other, guest = p };
		Drive.Do("tap CommonMenuController.OnClickFriendButton");
		Assert.Equal("Menu", Drive.Until("Menu"));
		Drive.Do("wait 2", "tap PageBaseControl.gotoPage Room");
		Assert.Equal("Room", Drive.Until("Room"));
		Drive.Do("wait 6");
		Assert.Equal("マッチング中…", Drive.Label("LblMatching"));
		Assert.Equal(0, p.room.no);
		Assert.Same(p, p.room.host);

		Drive.Do("wait 40");
		Assert.Equal("Room", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal("Menu", Drive.Until("Menu"));
		Assert.Null(p.room);
	}

	// Two players' random matches (free mode) meet in one room, the first one's: both devices open the battle of the
	// server's one game (the game id this device has), its first hand to keep or redraw, each with the other's name on
	// the enemy's plate.
	[Fact]
	public void TwoRandomMatchesMeetAndBothOpenTheBattle()
	{
		string[] match = { "tap CommonMenuController.OnClickBattleButton", "wait 2", "tap BattleSelectController.OnClickPvpButton", "wait 2",
			"tap BtnPlayerDeck.OnClickPlayerDeck", "wait 2", "tap WgtPVPBattleModeSelect.OnFinishedTweenUI", "tap WgtPVPBattleModeSelect.OnClickFreeMode",
			"tap WgtPVPBattleModeSelect.OnFinishedTweenUI", "tap WgtPVPBattleModeSelect.OnClickGotoMatching" };
		using var device = new Device("Jiro");
		device.Do("wait 6", "tap LoginControl.OnClickStartButton", "wait 10");
		PlayerState p = Drive.OnMyPage("Hanako");
		Drive.Do(match);
		Assert.Equal("Room", Drive.Until("Room"));
		device.Do(match);
		string[] other = new string[0];
		for (int i = 0; i < 40 && !(GameObject.Find("PnlMulligun(Clone)") != null && other.Any(l => l.Trim() == "PnlMulligun(Clone)")); i++) {
			Drive.Do("wait 1");
			other = device.Do("wait 1", "show");
		}
		Assert.Equal("BattleMain_test", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.NotNull(GameObject.Find("PnlMulligun(Clone)"));
		Assert.Contains("scene BattleMain_test", other);
		Assert.Contains(other, l => l.Trim() == "PnlMulligun(Clone)");
		Assert.Same(p.battle, device.Me.battle);
		Assert.Equal(p.battle.gid, TCGCommon.connectData.GetGameData().GetGID());
		Drive.Do("tap PnlCenterUI.OnHoverOver_UserInfo SprPlate_Enemy", "wait 2");
		Assert.Equal("Jiro", Drive.Label("enemyInfo5"));
		Assert.Equal("Hanako", Device.Label(device.Do("tap PnlCenterUI.OnHoverOver_UserInfo SprPlate_Enemy", "wait 2", "show"), "enemyInfo5"));
	}

	// The names on the rows of the page's list.
	static string[] Rows()
	{
		return GameObject.Find("listGrid").GetComponentsInChildren<UILabel>().Where(l => l.name == "LblUserName").Select(l => l.text).ToArray();
	}

	// The friend page, from my page.
	static void FriendPage()
	{
		Drive.Do("tap CommonMenuController.OnClickFriendButton");
		Assert.Equal("Menu", Drive.Until("Menu"));
		Drive.Do("wait 2");
	}

	// An id that nobody has gets the server's message; a player found by id is sent a request, which the requests sent
	// list; a request received is approved, and the friend's row opens the profile with the server's figures (points,
	// monthly ranking, each country's level) until the friend is removed.
	[Fact]
	public void FriendsAreFoundRequestedApprovedAndRemoved()
	{
		PlayerState hanako = GameServer.NewPlayer("device-b", "Hanako");
		PlayerState jiro = GameServer.NewPlayer("device-c", "Jiro");
		jiro.rankPoint = 1234;
		jiro.rpPoint = 50;
		jiro.countryExp[3] = 250;
		PlayerState taro = Drive.OnMyPage("Taro", p => jiro.requests.Add(p));
		FriendPage();
		Drive.Do("type searchInput 99999", "tap PnlFriend.OnClickPage BtnSearch", "wait 1");
		Assert.Equal("ユーザーが見つかりませんでした。", Drive.Label("lblText"));

		Drive.Do("tap CommonDialog.OnClickOk", "type searchInput " + hanako.mid, "tap PnlFriend.OnClickPage BtnSearch", "wait 1",
			"tap FriendListItem.OnClickThis FriendListItem(Clone)", "wait 1", "tap FriendProfile.OnClickSearch", "tap PnlFriend.OnClickDialogOk",
			"tap PnlFriend.OnClickPage BtnApplying", "wait 1");
		Assert.Equal(new[] { "Hanako" }, Rows());
		Assert.Contains(hanako, taro.requests);

		Drive.Do("tap PnlFriend.OnClickPage BtnApplicant", "wait 1", "tap FriendListItem.OnClickThis FriendListItem(Clone)", "wait 1",
			"tap FriendProfile.OnClickApproval", "tap PnlFriend.OnClickDialogOk", "wait 1");
		Assert.Empty(Rows());
		Drive.Do("tap PnlFriend.OnClickPage BtnFriend", "wait 1");
		Assert.Equal(new[] { "Jiro" }, Rows());
		Assert.Contains(taro, jiro.friends);

		Drive.Do("tap FriendListItem.OnClickThis FriendListItem(Clone)", "wait 1");
		Assert.Equal("USER ID:" + jiro.mid, Drive.Label("UserId"));
		Assert.Equal("1,234pt", Drive.Label("RankNum"));
		Assert.Equal("50pt", Drive.Label("RPNum"));
		Assert.Equal(GameServer.Players.Count(o => o.rpPoint > 50) + 1 + "位", Drive.Label("RPRank"));
		Assert.Equal("Lv.1", Drive.Label("CountryLebel"));
		Assert.Equal("Lv.3", Drive.Label("CountryLebel1"));

		Drive.Do("tap FriendProfile.OnClickRemove", "tap PnlFriend.OnClickDialogOk", "wait 1");
		Assert.Empty(Rows());
		Assert.Empty(jiro.friends);
	}

	// A friend's row invites to a room match: the room is made and its screen shows the number. On the friend's device
	// the inviter's row has the battle badge, and taking the invitation joins that room by its number: both on the one
	// room screen, each with the other's name, the friend as the room's child (no kick). The exit leaves the Photon room
	// for my page.
	[Fact]
	public void AFriendIsInvitedToARoomAndJoinsItByItsNumber()
	{
		using var device = new Device("Jiro");
		PlayerState jiro = device.Me;
		PlayerState taro = Drive.OnMyPage("Taro", p => { p.friends.Add(jiro); jiro.friends.Add(p); });
		device.Do("wait 6", "tap LoginControl.OnClickStartButton", "wait 10");
		FriendPage();
		Drive.Do("tap FriendListItem.OnClickBattle FriendListItem(Clone)", "tap PnlFriend.OnClickDialogOk");
		Assert.Equal("RoomMatch", Drive.Until("RoomMatch"));
		Drive.Do("wait 1");
		Assert.Equal(taro.room.no.ToString(), Drive.Label("lblRoomNo"));
		Assert.Same(jiro, taro.invited);

		Assert.Contains(device.Do("tap CommonMenuController.OnClickFriendButton", "wait 3", "show"), l => l.Trim() == "BattleBadge");
		Assert.Contains("[scene] RoomMatch", device.Do("tap FriendListItem.OnClickBattle FriendListItem(Clone)", "tap PnlFriend.OnClickDialogOk", "wait 3"));
		Assert.Same(taro.room, jiro.room);
		Drive.Do("wait 1");
		Assert.Equal("Jiro", Drive.Label("lblEnemyName"));
		string[] lines = device.Do("wait 1", "show");
		Assert.Equal(taro.room.no.ToString(), Device.Label(lines, "lblRoomNo"));
		Assert.Equal("Taro", Device.Label(lines, "lblEnemyName"));
		Assert.DoesNotContain(lines, l => l.Trim() == "btnKick");
		Assert.NotNull(GameObject.Find("btnKick"));
		Drive.Do("tap PnlRoomMatchControl.OnClickExit");
		Assert.Equal("NewMenu", Drive.Until("NewMenu"));
		Assert.False(PhotonNetwork.connected);
	}
}

/// <summary>The battle's RPCs between two players, delivered as Photon does; no second player is in this process.</summary>
[Collection("PlayerLoopRunner")]
public class BattleRpcTests : IDisposable
{
	public void Dispose()
	{
		PhotonNetwork.Disconnect();
		PlayerLoopRunner.RunFrame(Player.Step);
	}

	// The battle's RPCs, as Photon delivers them on the room object's view: the other player's action is queued with
	// what it relayed, the master's answer becomes this side's, and the waits that ConnectControl polls are received (a
	// sync's resend by a side that waits for it).
	[Fact]
	public void TheBattlesRpcsReachConnectControl()
	{
		Drive.Relay();
		PhotonNetwork.ConnectUsingSettings("1.0");
		for (int i = 0; i < 3; i++) PlayerLoopRunner.RunFrame(Player.Step);
		PhotonNetwork.CreateRoom("battle", new RoomOptions(), null);
		for (int i = 0; i < 3; i++) PlayerLoopRunner.RunFrame(Player.Step);
		ConnectControl control = new GameObject("Battle").AddComponent<ConnectControl>();
		var room = new GameObject("PhotonObj(Clone)");
		PhotonView view = room.AddComponent<PhotonView>();
		room.AddComponent<PhotonRPC>();

		view.RPC("UpdataMainCor", PhotonTargets.All, (int)ConnectConfig.ApiType.BATTLE_SUMMON_UNIT, "8");
		view.RPC("SendSummonRPC", PhotonTargets.All, 31L, 2, 0L, 1, 0, 0);
		Assert.Equal(ConnectConfig.ApiType.BATTLE_SUMMON_UNIT, control.GetApiList(0).GetApi());
		Assert.Equal(8, control.GetApiList(0).GetMid());
		Assert.Equal(31, control.GetReciveList(0).summon.GetCdid());
		Assert.Equal(2, control.GetReciveList(0).summon.GetPos());
		Assert.True(control.GetRpcWait(ConnectControl.SYNCHRO_STATE.RECIVE));

		view.RPC("SendDataRPC_Byte", PhotonTargets.All, TCGCommon.ConvertByte("{\"data\":{}}"));
		Assert.Equal("{\"data\":{}}", control.GetConnectStr());
		control.SetTurnChangeWait(ConnectControl.SYNCHRO_STATE.WAIT);
		view.RPC("RetlyTurnChangeRpc", PhotonTargets.All, 1);
		Assert.True(control.GetTurnChangeWait(ConnectControl.SYNCHRO_STATE.RECIVE));
		view.RPC("GameEndRPC", PhotonTargets.All);
		Assert.True(control.GetGameEndWait(ConnectControl.SYNCHRO_STATE.RECIVE));

		view.RPC("ErrorStartDropRPC", PhotonTargets.All);
		view.RPC("ErrorRPC", PhotonTargets.All, "8");
		Assert.True(control.GetConnectErrorData().GetIsEnemyDropF());
		Assert.Equal(8, control.GetConnectErrorData().GetEnemyTurnMid());
		Assert.True(control.GetErrorWait(ConnectControl.SYNCHRO_STATE.RECIVE));
		view.RPC("DataConfrimationRPC", PhotonTargets.All, new byte[0], 3);
		Assert.Equal(3, control.GetConnectErrorData().GetDataCount());
		Assert.False(control.GetConnectErrorData().GetIsConnectByteF());
		Assert.True(control.GetErrorConfrimationWait(ConnectControl.SYNCHRO_STATE.RECIVE));
		UnityEngine.Object.DestroyImmediate(control.gameObject);
		UnityEngine.Object.DestroyImmediate(room);
	}
}
