using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The room match (made, joined by number, a random match's entry) and the battle's RPCs between two players, driven
/// from the Player's start against the game server's stand-in.
/// </summary>
[Collection("PlayerLoopRunner")]
public class RoomAndFriendsTests : IDisposable
{
	public void Dispose()
	{
		Drive.Quit();
		PhotonNetwork.Disconnect();
		PlayerLoopRunner.RunFrame(Player.Step);
	}


	// A room made from the battle page gets the stand-in's number; the Room Match scene makes the Photon room of its
	// name and waits for the opponent until the cancel button closes it and goes back to the menu.
	[Fact]
	public void AMadeRoomWaitsForTheOpponentUntilItIsCancelled()
	{
		PlayerState p = Drive.OnMyPage("Hanako");
		Drive.Do("tap CommonMenuController.OnClickBattleButton", "wait 2", "tap BattleSelectController.OnClickRoomButton",
			"tap BattleSelectController.OnClickRoomMatch BtnRoomCrate");
		Assert.Equal("RoomMatch", Drive.Until("RoomMatch"));
		Drive.Do("wait 6");
		Assert.Equal("マッチング中…", Drive.Label("LblMatching"));
		Assert.Equal(p.room.no.ToString(), UserConfig.GetRoomMatchNo());
		Assert.Equal(p.room.name, PhotonNetwork.room.name);

		Drive.Do("tap PnlRoomMathing.OnClickCancel");
		Assert.Equal("Menu", Drive.Until("Menu"));
		Assert.Null(p.room);
		Assert.False(PhotonNetwork.connected);
	}

	// A number that no room has gets the code's message; another player's room number lets this player in, and the
	// Room Match scene, finding the player is not the room's maker, leaves it again.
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
		Assert.Equal("Menu", Drive.Until("Menu"));
		Assert.Null(p.room);
		Assert.Same(room, other.room);
	}

	// A random match's entry with nobody else here: the player makes the room and waits; after the code's minute the
	// wait times out, the entry is cancelled and the menu comes back.
	[Fact]
	public void ARandomMatchWithNobodyElseTimesOutAndIsCancelled()
	{
		PlayerState p = Drive.OnMyPage("Hanako");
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
	// what it relayed, the master's answer becomes this side's, and the waits that ConnectControl polls are received.
	[Fact]
	public void TheBattlesRpcsReachConnectControl()
	{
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
