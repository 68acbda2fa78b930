using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of the cards and decks part (deck edit, card list and craft, card history, profile, pay history, options),
/// driven from the Player's start against the game server's stand-in.
/// </summary>
[Collection("PlayerLoopRunner")]
public class CardsAndProfileTests : IDisposable
{
	const string DeckCards = "Controller/m_UIRoot/PnlEditDeck/PnlCardSelect(Clone)/deckCardGrid/WgtEditDeckCard_";
	const string HolderCards = "Controller/m_UIRoot/PnlEditDeck/PnlCardSelect(Clone)/selectCardGrid/WgtEditDeckCard_";

	public void Dispose()
	{
		Drive.Quit();
	}


	// The label of an item of a list, whose labels have the same names as the other items'.
	static string Child(string item, string label)
	{
		return GameObject.Find(item).transform.FindChild(label).GetComponent<UILabel>().text;
	}

	static void DeckPage()
	{
		Drive.Do("tap CommonMenuController.OnClickDeckButton");
		Assert.Equal("Menu", Drive.Until("Menu"));
		Drive.Do("wait 5");
	}

	// Cards dragged out of the starter deck and one dragged back in: the deck is short of forty, which the code asks
	// about before saving; the deck list then shows what the server kept. A card whose three copies are in the deck
	// can't be dragged in again.
	[Fact]
	public void ADeckShortOfFortyIsSavedAfterTheCodeAsks()
	{
		PlayerState p = Drive.OnMyPage("Goro");
		DeckPage();
		Assert.Equal("40/40", Drive.Label("lblCardNum"));
		Drive.Do("tap BtnEditSelectDeck.OnClickDeck BtnDeckName1_0", "tap WgtEditDeckSelect.OnFinishedDeckDespDialog",
			"tap WgtEditDeckSelect.OnClickOkDeckDespDialog", "wait 5", "drag " + DeckCards + "cost01_ver01_cid101 selectCardGrid",
			"drag " + DeckCards + "cost01_ver01_cid102 selectCardGrid");
		Assert.Equal("38/40", Drive.Label("lblDeckCardNum"));
		Drive.Do("drag " + HolderCards + "cost01_ver01_cid101 deckCardGrid");
		Assert.Equal("39/40", Drive.Label("lblDeckCardNum"));
		Assert.False(GameObject.Find(HolderCards + "cost01_ver01_cid101").GetComponent<UIDragDropItem>().enabled);
		Assert.True(GameObject.Find(HolderCards + "cost01_ver01_cid102").GetComponent<UIDragDropItem>().enabled);

		Drive.Do("tap PnlEditDeckCardSelect.OnClickOpenEditOKDialog");
		Assert.Equal("カード枚数が足りていません\n一旦保存しますか？", Drive.Label("lblText"));
		Drive.Do("wait 1", "tap CommonDialog.OnClickOk", "wait 5");
		Assert.Equal("39/40", Drive.Label("lblCardNum"));
		Assert.Equal((3, 2), (p.decks[0].cards.Count(id => id == 101), p.decks[0].cards.Count(id => id == 102)));
	}

	// A new deck in a free slot, filled by the automatic deck and saved, renamed, then deleted: the slot is free again.
	[Fact]
	public void ANewDeckIsFilledAutomaticallyRenamedAndDeleted()
	{
		PlayerState p = Drive.OnMyPage("Rokuro");
		DeckPage();
		Drive.Do("tap BtnEditSelectDeck.OnClickDeck BtnDeckName2_1", "wait 3", "tap PnlEditDeckCountrySelect.OnClickCreateDeck BtnOriginal", "wait 5");
		Assert.Equal("0/40", Drive.Label("lblDeckCardNum"));
		Drive.Do("tap PnlEditDeckCardSelect.OnClickCreateAutoDeck", "wait 1", "tap CommonDialog.OnClickOk", "wait 4");
		Assert.Equal("40/40", Drive.Label("lblDeckCardNum"));
		Drive.Do("tap PnlEditDeckCardSelect.OnClickOpenEditOKDialog", "wait 5");
		Assert.Equal(40, p.decks.Find(d => d.no == 2).cards.Count);

		Drive.Do("tap BtnEditSelectDeck.OnClickDeck BtnDeckName1_1", "tap WgtEditDeckSelect.OnFinishedDeckDespDialog",
			"type lblSelectDeckName 二番", "tap WgtEditDeckSelect.OnSubmitDeckName", "wait 2");
		Assert.Equal("二番", p.decks.Find(d => d.no == 2).name);
		Assert.Equal("二番", Child("BtnDeckName1_1", "lblDeckName"));
		Drive.Do("tap WgtEditDeckSelect.OnClickDeleteDeckDespDialog", "wait 1", "tap CommonDialog.OnClickOk", "wait 3");
		Assert.Null(p.decks.Find(d => d.no == 2));
		Assert.NotNull(GameObject.Find("BtnDeckName2_1"));
	}

	// In the card list a card is broken for bits (a deck that held it keeps what is left), another made for bits, and
	// one that costs more than the bits held gets the code's message; the history tells of each.
	[Fact]
	public void CardsAreBrokenAndMadeForBitsAndTooFewBitsAreRefused()
	{
		PlayerState p = Drive.OnMyPage("Shichiro");
		p.powder = 30;
		DeckPage();
		Drive.Do("tap WgtEditDeckSelect.OnClickGotoCraft", "wait 4", "tap PnlCardList.OpenCraftCardDialog WgtCraftCard_c2_cid104", "wait 2",
			"tap PnlCraftCardDesc.OnClickDust", "wait 1", "tap CommonDialog.OnClickOk", "wait 5");
		Assert.Equal(50, p.powder);
		Assert.Equal(2, p.cards[104]);
		Assert.Equal(2, p.decks[0].cards.Count(id => id == 104));

		Drive.Do("tap PnlCardList.OpenCraftCardDialog WgtCraftCard_c1_cid201", "wait 2");
		Assert.Equal("50", Drive.Label("lblUserBitNum"));
		Drive.Do("tap PnlCraftCardDesc.OnClickCreate", "wait 1", "tap CommonDialog.OnClickOk", "wait 6");
		Assert.Equal(10, p.powder);
		Assert.Equal(2, p.cards[201]);
		Assert.Equal("10", Drive.Label("lblUserBitNum"));
		Assert.Equal("2", Child("WgtCraftCard_c1_cid201", "lblCardNum"));

		Drive.Do("tap PnlCraftCardDesc.OnClickCloseDescCardDialog", "tap PnlCardList.OpenCraftCardDialog WgtCraftCard_c1_cid301", "wait 2",
			"tap PnlCraftCardDesc.OnClickCreate", "wait 1");
		Assert.Equal("所持ビットが足りていません。", Drive.Label("lblText"));
		Assert.Equal(1, p.cards[301]);
		Assert.Equal(new[] { "「農民兵」をクリエイトしました", "「弓兵」を1枚ブレイクしました" }, p.cardHistory.Select(h => h.title));
	}

	// The bulk break counts the copies past the most a deck takes, by rarity, and turns them to bits.
	[Fact]
	public void TheBulkBreakTurnsTheCopiesPastTheMostToBits()
	{
		PlayerState p = Drive.OnMyPage("Hachiro");
		p.cards[201] = 5;
		p.cards[104] = 4;
		DeckPage();
		Drive.Do("tap WgtEditDeckSelect.OnClickGotoCraft", "wait 4", "tap PnlCardList.OnClickOpenAllBreakDialog", "wait 2");
		Assert.Equal("2", Drive.Label("lblCardNum_C0"));
		Assert.Equal("1", Drive.Label("lblCardNum_R1"));
		Assert.Equal("+30", Drive.Label("lblTotalBitNum"));
		Drive.Do("tap PnlCraftAllBreakDialog.OnFinishedTweenDialog", "tap PnlCraftAllBreakDialog.OnClickAllBreak", "wait 5");
		Assert.Equal("一括ブレイクが完了しました。", Drive.Label("lblText"));
		Assert.Equal(30, p.powder);
		Assert.Equal(3, p.cards[201]);
		Assert.Equal(3, p.cards[104]);
	}

	// The card history pages by fifty, newest first; the last page has no next.
	[Fact]
	public void TheCardHistoryPagesByFifty()
	{
		Drive.OnMyPage("Kuro", o => { for (int i = 1; i <= 51; i++) GameServer.History(o, "line " + i); });
		Drive.Do("tap PnlMenuDialog.OnClick_GotoCardHistory");
		Assert.Equal("Menu", Drive.Until("Menu"));
		Drive.Do("wait 3");
		Assert.Equal("1/2", Drive.Label("lblPageNum"));
		Assert.Equal("line 51", Drive.Label("lblTitle"));
		Drive.Do("tap PnlCardHistory.OnClickNextPage", "wait 2");
		Assert.Equal("2/2", Drive.Label("lblPageNum"));
		Assert.Equal("line 1", Drive.Label("lblTitle"));
		Drive.Do("tap PnlCardHistory.OnClickNextPage", "wait 2");
		Assert.Equal("2/2", Drive.Label("lblPageNum"));
	}

	// The pay history shows the purchases kept; none shows its empty note.
	[Fact]
	public void ThePayHistoryShowsThePurchases()
	{
		PlayerState p = Drive.OnMyPage("Juro", o => o.payHistory.Add(new PayRecord { name = "チップ100個", price = "¥120", itemId = 1, itemCategory = 1, date = "2026/12/01" }));
		Drive.Do("tap PnlMenuDialog.OnClick_GotoPayHistory");
		Assert.Equal("Menu", Drive.Until("Menu"));
		Drive.Do("wait 3");
		Assert.Equal("チップ100個", Drive.Label("lblTitle"));
		Assert.Equal("¥120", Drive.Label("lblPrice"));
		Assert.Null(GameObject.Find("lblNoneItem"));
		p.payHistory.Clear();
		Drive.Do("tap PnlPayHistoryControl.OnClickReturn");
		Assert.Equal("NewMenu", Drive.Until("NewMenu"));
		Drive.Do("wait 3", "tap PnlMenuDialog.OnClick_GotoPayHistory");
		Assert.Equal("Menu", Drive.Until("Menu"));
		Drive.Do("wait 3");
		Assert.NotNull(GameObject.Find("lblNoneItem"));
	}

	// The profile: an empty name gets the code's message, a new one is kept; an avatar and a degree held are set, a
	// degree not held shows only how it is got.
	[Fact]
	public void TheProfileSetsNameAvatarAndDegree()
	{
		PlayerState p = Drive.OnMyPage("Ichiro");
		Drive.Do("tap MyPageController.OnClickProfile");
		Assert.Equal("Menu", Drive.Until("Menu"));
		Drive.Do("wait 4");
		Assert.Equal("USER ID:" + p.mid, Drive.Label("lblUserID"));
		Assert.Equal("Bronze Beginner", Drive.Label("lblUserRank"));

		Drive.Do("type lblUserName", "tap PnlProfileControl.OnSubmitUserName", "wait 1");
		Assert.Equal("名前が未入力です。", Drive.Label("lblText"));
		Assert.Equal("Ichiro", Drive.Label("lblUserName"));
		Drive.Do("tap CommonDialog.OnClickOk", "type lblUserName Hanako", "tap PnlProfileControl.OnSubmitUserName", "wait 2");
		Assert.Equal("Hanako", p.nickname);

		Drive.Do("tap PnlProfileControl.OnClickOpenAvaterDialog", "wait 2", "tap PnlProfileControl.OnFinishedTweenDialog",
			"tap BtnProfileAvatarIcon.OnClickAvaterIcon avatarObj1", "tap PnlProfileAvatarSeletct.OnClickCheckDialogOK", "wait 2");
		Assert.Equal("選択中：サムライ", Drive.Label("lblSelectavatarName"));
		Assert.Equal("2", p.avatarId);

		Drive.Do("tap PnlProfileControl.OnClickOpenDegreeDialog", "wait 3", "tap WgtDegree.OnClickDegreeIcon degreeObj2", "wait 1");
		Assert.Equal("？？？", Drive.Label("DegreeName"));
		Drive.Do("tap PnlDegreeSelectDialog.OnClickConditionsDialogOk", "tap WgtDegree.OnClickDegreeIcon degreeObj1",
			"tap PnlDegreeSelectDialog.OnClickSelectDegree", "wait 2");
		Assert.Equal("2", p.titleId);
	}

	// A player who holds no avatar opens the avatar dialog on its one empty page.
	[Fact]
	public void TheAvatarDialogOpensForAPlayerWithNoAvatar()
	{
		Drive.OnMyPage("Saburo", p => p.avatars.Clear());
		Drive.Do("tap MyPageController.OnClickProfile");
		Assert.Equal("Menu", Drive.Until("Menu"));
		Drive.Do("wait 4", "tap PnlProfileControl.OnClickOpenAvaterDialog", "wait 2");
		Assert.Equal("Page 1/1", Drive.Label("lblPageNum"));
	}

	// The option dialog keeps the volumes, which the next start applies; the transfer password must be given twice alike.
	[Fact]
	public void TheVolumesAreKeptForTheNextStartAndTheTransferPasswordIsRecorded()
	{
		PlayerState p = Drive.OnMyPage("Jiro");
		Drive.Do("tap CommonMenuController.OnClickOptionButton", "wait 1", "type sliderBgm 0.3", "tap PnlMenuDialog.OnValueChangeBgmVol",
			"tap PnlMenuDialog.OnClick_WindowClose", "tap PnlMenuDialog.OnClick_OpenPanel SprCodeBG",
			"type inpPass secret1", "type inpPassConf secret2", "tap PnlMenuDialog.OnClick_PassRecord", "wait 1");
		Assert.Equal(AppConfig.TRANSFER_ERROR_MESSAGE_RECORD, Drive.Label("lblText"));
		Drive.Do("tap CommonDialog.OnClickOk", "type inpPassConf secret1", "tap PnlMenuDialog.OnClick_PassRecord", "wait 2");
		Assert.Equal(AppConfig.TRANSFER_SUCCESS_MESSAGE_PASS, Drive.Label("lblText"));
		Assert.Equal("secret1", p.transferPass);
		Drive.Quit();

		// The same device's next start.
		Drive.ToMyPage();
		Assert.Equal(0.3f, SoundManager.Instance.bgmVol);
		Drive.Do("tap CommonMenuController.OnClickOptionButton", "wait 1");
		Assert.Equal(0.3f, GameObject.Find("sliderBgm").GetComponent<UISlider>().value);
	}

	// Paying waits for the birthday: the shop asks for it until it is given; an impossible date gets the code's message.
	[Fact]
	public void TheShopAsksTheBirthdayAndAnImpossibleDateIsRefused()
	{
		PlayerState p = Drive.OnMyPage("Kyuro");
		Drive.Do("tap CommonMenuController.OnClickShopButton", "wait 5", "type inputYear 2030", "type inputMonth 13", "type inputDay 1",
			"tap PnlAgeCheckDialog.OnClickOk", "wait 2");
		Assert.Equal("入力できない値が含まれています。\n生年月日が正しいか確認してください。", Drive.Label("lblText"));
		Assert.Null(p.birthday);
		Drive.Do("tap CommonDialog.OnClickOk", "type inputYear 1990", "type inputMonth 4", "type inputDay 1", "tap PnlAgeCheckDialog.OnClickOk", "wait 2");
		Assert.Equal("1990-04-01", p.birthday);
	}
}
