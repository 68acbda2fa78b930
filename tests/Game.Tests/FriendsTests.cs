using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The friend page (its lists, the search by user id, requests, friendships and invitations to a room match),
/// driven from the Player's start against the game server's stand-in, with the other players there.</summary>
[Collection("PlayerLoopRunner")]
public class FriendsTests : IDisposable
{
	public void Dispose()
	{
		Drive.Quit();
		PhotonNetwork.Disconnect();
		PlayerLoopRunner.RunFrame(Player.Step);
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
		Assert.Equal("Lv.3", Drive.Label("CountryLebel1"));

		Drive.Do("tap FriendProfile.OnClickRemove", "tap PnlFriend.OnClickDialogOk", "wait 1");
		Assert.Empty(Rows());
		Assert.Empty(jiro.friends);
	}

	// A friend's row invites to a room match: the room is made and its screen shows the number; on the friend's device
	// the inviter's row has the battle badge, and taking the invitation joins that room by its number.
	[Fact]
	public void AFriendIsInvitedToARoomAndJoinsItByItsNumber()
	{
		PlayerState jiro = GameServer.NewPlayer("device-c", "Jiro");
		jiro.tutorialStatus = 99;
		PlayerState taro = Drive.OnMyPage("Taro", p => { p.friends.Add(jiro); jiro.friends.Add(p); });
		FriendPage();
		Drive.Do("tap FriendListItem.OnClickBattle FriendListItem(Clone)", "tap PnlFriend.OnClickDialogOk");
		Assert.Equal("RoomMatch", Drive.Until("RoomMatch"));
		Drive.Do("wait 1");
		Assert.Equal(taro.room.no.ToString(), Drive.Label("lblRoomNo"));
		Assert.Same(jiro, taro.invited);

		Drive.Quit();
		Drive.OnMyPage("device of Jiro", p => { jiro.udid = p.udid; p.udid = null; });
		FriendPage();
		Assert.NotNull(GameObject.Find("BattleBadge"));
		Drive.Do("tap FriendListItem.OnClickBattle FriendListItem(Clone)", "tap PnlFriend.OnClickDialogOk");
		Assert.Equal("RoomMatch", Drive.Until("RoomMatch"));
		Assert.Same(taro.room, jiro.room);
		Assert.Equal(taro.room.no.ToString(), UserConfig.GetRoomMatchNo());
		Assert.Equal(AppConfig.ROOM_MATCH_CHILD, UserConfig.GetRoomMatchParentType());
	}
}
