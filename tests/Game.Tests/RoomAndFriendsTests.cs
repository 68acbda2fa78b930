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
	// the maker's kick sends the opponent back to my page and takes its name off this screen, and it joins again;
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
		Drive.Do("tap PnlRoomMatchControl.OnClickKick");
		Assert.Contains("[scene] NewMenu", device.Do("wait 2"));
		Drive.Do("wait 1");
		Assert.Equal("", Drive.Label("lblEnemyName"));

		device.Do(new[] { "tap CommonMenuController.OnClickBattleButton", "wait 2", "tap BattleSelectController.OnClickRoomButton",
			"tap BattleSelectController.OnClickRoomMatch BtnRoomJoin" }.Concat(p.room.no.ToString().Select(digit => "tap PnlRoomMatchInput.OnClickNumBer BtnNumber_" + digit))
			.Concat(new[] { "tap PnlRoomMatchInput.OnClickOK", "wait 3", "tap PnlRoomMatchControl.OnClickReady" }).ToArray());
		Drive.Do("wait 5");
		Assert.Equal("Jiro", Drive.Label("lblEnemyName"));
		Assert.Equal("準備OK", Drive.Label("lblEnemyPhase"));
		Drive.Do("tap PnlRoomMatchControl.OnClickReady", "tap PnlRoomMatchControl.OnClickStart");
		Assert.Equal("Room", Drive.Until("Room"));
		Assert.Contains("[scene] Room", device.Do("wait 8"));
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

	// A room battle of two devices, as Photon relays it between them: this one (the room's maker, its master, which
	// posts every action to the server) and the other's (2P, which relays its actions to the master). Each side plays a
	// unit on its turn (a messenger, whose cards it leaves unpicked): the server's one battle plays it on that side, and
	// the other device shows it on its enemy row; its turn end gives the other its turn, and both devices go on to the
	// next turn after each side's. 2P gives up (posting it itself, as the give-up names no side): the server
	// charges its side, each device's result screen shows its own result, a win here and a loss there, and both go
	// back to the room screen, as a room match does, each showing the other's name.
	[Fact]
	public void ARoomBattlesActionIsRelayedToTheOtherSide()
	{
		using var device = new Device("Jiro");
		PlayerState other = device.Me;
		other.decks[0].cards = Enumerable.Repeat(111, Catalogue.DeckSize).ToList();
		device.Do("wait 6", "tap LoginControl.OnClickStartButton", "wait 10", "tap CommonMenuController.OnClickBattleButton", "wait 2",
			"tap BattleSelectController.OnClickRoomButton", "tap BattleSelectController.OnClickRoomMatch BtnRoomJoin");
		PlayerState me = Drive.OnMyPage("Hanako", p => p.decks[0].cards = Enumerable.Repeat(111, Catalogue.DeckSize).ToList());
		Drive.Do("tap CommonMenuController.OnClickBattleButton", "wait 2", "tap BattleSelectController.OnClickRoomButton",
			"tap BattleSelectController.OnClickRoomMatch BtnRoomCrate");
		Assert.Equal("RoomMatch", Drive.Until("RoomMatch"));
		Drive.Do("wait 2");
		device.Do(me.room.no.ToString().Select(digit => "tap PnlRoomMatchInput.OnClickNumBer BtnNumber_" + digit)
			.Concat(new[] { "tap PnlRoomMatchInput.OnClickOK", "wait 3", "tap PnlRoomMatchControl.OnClickReady" }).ToArray());
		Drive.Do("wait 2", "tap PnlRoomMatchControl.OnClickReady", "tap PnlRoomMatchControl.OnClickStart");
		Assert.True(device.Both(() => GameObject.Find("PnlMulligun(Clone)") != null && other.battle == me.battle
			&& me.battle.sides.All(s => s.hand.Count == GameServer.FirstHand)));
		device.Both(() => false, null, 10);
		Drive.Do("tap PnlMulligun.OnClick_OK");
		device.Do("tap PnlMulligun.OnClick_OK");

		Battle b = me.battle;
		Side first = b.sides[b.now];
		foreach (Side s in new[] { first, b.Other(first) }) {
			bool here = s.mid == me.mid;
			Action<string> play = command => { if (here) Drive.Do(command); else device.Do(command); };
			Assert.True(device.Both(() => b.now == s.index && s.hand.Count > GameServer.FirstHand));
			Assert.True(device.Both(() => s.memCur > 0, () => play("tap PnlTopUI.OnClick_Reboot BtnMemory")));
			device.Both(() => false, null, 3);
			play("drag HandCard(Clone)(Clone)#1 userFieldBase");
			Assert.True(device.Both(() => s.field.Count > 0));
			long unit = s.field.Single().cdid;
			Assert.Equal(111, b.cards[unit]);
			if (here) Assert.True(device.Both(() => EnemyRow(device.Do("show")) == 1));
			else Assert.True(device.Both(() => UnityEngine.Object.FindObjectsOfType<BattleFieldCard>()
				.Any(c => c.GetCdid() == unit && c.transform.parent.name == "wgtField1")));
			play("tap PnlTurn.OnClick_Phase");
		}
		int hand = first.hand.Count;
		Assert.True(device.Both(() => first.hand.Count > hand));

		device.Do("tap PnlCenterUI.OnClickOption", "tap PnlBattleMenu_Dialog.OnClick_GiveUp");
		bool won = false, lost = false;
		Assert.True(device.Both(() => (won |= GameObject.Find("holder_1") != null && GameObject.Find("holder_2") == null)
			& (lost |= Result(device.Do("show")) == "holder_2")));
		Assert.Equal(GameServer.Own(b, me).index, b.winner);
		Assert.True(device.Both(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "RoomMatch"
			&& device.Do("show").Contains("scene RoomMatch")));
		Assert.True(device.Both(() => Drive.Label("lblEnemyName") == "Jiro" && Device.Label(device.Do("show"), "lblEnemyName") == "Hanako"));
	}

	// The result that a device's show lists on the battle's result screen: holder_1 a win, holder_2 a loss.
	static string Result(string[] lines)
	{
		return lines.Select(l => l.Trim()).FirstOrDefault(l => l == "holder_1" || l == "holder_2");
	}

	// The units that a device's show lists on its enemy row (wgtField1).
	static int EnemyRow(string[] lines)
	{
		int row = Array.FindLastIndex(lines, l => l.Trim() == "wgtField1");
		int count = 0;
		for (int i = row + 1; row >= 0 && i < lines.Length && lines[i].StartsWith(lines[row].Replace("wgtField1", "  ")); i++)
			if (lines[i].Trim() == "FieldCard(Clone)(Clone)") count++;
		return count;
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
	// the enemy's plate; the other device quits mid-battle, and this one wins.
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
		device.Both(() => GameObject.Find("PnlMulligun(Clone)") != null && (other = device.Do("show")).Any(l => l.Trim() == "PnlMulligun(Clone)"), null, 40);
		Assert.Equal("BattleMain_test", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.NotNull(GameObject.Find("PnlMulligun(Clone)"));
		Assert.Contains("scene BattleMain_test", other);
		Assert.Contains(other, l => l.Trim() == "PnlMulligun(Clone)");
		Assert.Same(p.battle, device.Me.battle);
		Assert.Equal(p.battle.gid, TCGCommon.connectData.GetGameData().GetGID());
		Drive.Do("tap PnlCenterUI.OnHoverOver_UserInfo SprPlate_Enemy", "wait 2");
		Assert.Equal("Jiro", Drive.Label("enemyInfo5"));
		Assert.Equal("Hanako", Device.Label(device.Do("tap PnlCenterUI.OnHoverOver_UserInfo SprPlate_Enemy", "wait 2", "show"), "enemyInfo5"));

		// Both keep their hands (the other, if first, ends its turn); at this player's turn the other's Player quits, and so
		// leaves the room: this side, alone in it, shows the code's caution while it waits for the other's return, then
		// tells the server that the opponent has gone, which gives it the win, and the result page comes.
		device.Both(() => false, null, 10);
		Drive.Do("tap PnlMulligun.OnClick_OK");
		device.Do("tap PnlMulligun.OnClick_OK");
		Battle b = p.battle;
		Side mine = GameServer.Own(b, p);
		Assert.True(device.Both(() => b.sides[b.now].hand.Count > GameServer.FirstHand));
		if (b.now != mine.index) {
			Assert.True(device.Both(() => b.Other(mine).memCur > 0, () => device.Do("tap PnlTopUI.OnClick_Reboot BtnMemory")));
			device.Do("wait 3", "tap PnlTurn.OnClick_Phase");
		}
		Assert.True(device.Both(() => b.now == mine.index && mine.hand.Count > GameServer.FirstHand));
		device.Dispose();
		Drive.Do("wait 10");
		Assert.Single(PhotonNetwork.playerList);
		Assert.Equal("通信が不安定になっています", Drive.Label("mainObj1"));
		Drive.Do("wait 50");
		Assert.Equal("Menu", Drive.Until("Menu"));
		Assert.Equal(mine.index, b.winner);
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

	// This device alone makes a room on the relay, as a battle's device has one.
	static void MakeARoom()
	{
		Drive.Relay();
		PhotonNetwork.ConnectUsingSettings("1.0");
		for (int i = 0; i < 3; i++) PlayerLoopRunner.RunFrame(Player.Step);
		PhotonNetwork.CreateRoom("battle", new RoomOptions(), null);
		for (int i = 0; i < 3; i++) PlayerLoopRunner.RunFrame(Player.Step);
	}

	// The battle's RPCs, as Photon delivers them on the room object's view: the other player's action is queued with
	// what it relayed, the master's answer becomes this side's, and the waits that ConnectControl polls are received.
	[Fact]
	public void TheBattlesRpcsReachConnectControl()
	{
		MakeARoom();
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

	// Slots left empty are filled from the room's synchronised objects, as a search finds them: the other player's
	// first, then player 1's. Each is filed once, player 1's in slot 0.
	[Fact]
	public void EmptySynchroSlotsAreFilledWithBothObjects()
	{
		MakeARoom();
		GameObject other = new GameObject("PhotonSynchroObj(Clone)"), first = new GameObject("PhotonSynchroObj(Clone)");
		other.AddComponent<PhotonView>().ownerId = 2;
		first.AddComponent<PhotonView>().ownerId = 1;
		PhotonControl control = new GameObject("Photon").AddComponent<PhotonControl>();
		Assert.Same(first, control.GetSynchroObj(0));
		Assert.Same(other, control.GetSynchroObj(1));
		foreach (GameObject o in new[] { other, first, control.gameObject }) UnityEngine.Object.DestroyImmediate(o);
	}
}
