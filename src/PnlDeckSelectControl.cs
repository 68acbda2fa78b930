using System.Collections;
using LitJson;
using UnityEngine;

/// <summary>
/// The story's deck choice, the "DeckSelect" scene that a story section's start opens: the player's
/// decks as the battle settings list them (the basic and player decks of BATTLE_SETTING_PVP_READY),
/// a button each. The deck picked is kept for the story's battle, which the battle settings page
/// takes up in story mode (mode 2), and the section's story plays on to it.
/// </summary>
public class PnlDeckSelectControl : MonoBehaviour
{
	public static BattleSettingDeckData selectDeckData = null;

	// The scene's deck button: a copy of it for each deck, the deck's name on its label.
	[SerializeField]
	private GameObject btnDeck = null;

	private IEnumerator Start()
	{
		JsonData deck_jsonData = null;
		var post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_SETTING_PVP_READY, Connect.ResultType.JSON, true, false,
			(ConnectStatus stat, ref ConnectContainer container) =>
			{
				if (stat == ConnectStatus.FINISH) deck_jsonData = JsonMapper.ToObject(container.text);
			}, null, 3f);
		yield return post;

		if (post.con.errorType != ConnectConfig.ErrorType.NONE || deck_jsonData["status"].ToString() != "ok")
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}

		JsonData deckList = deck_jsonData["data"]["deck_list"];
		for (int i = 0; i < deckList.Count; i++)
		{
			JsonData deck = deckList[i];
			int deck_type = int.Parse(deck["deck_type"].ToString());
			// 基本デッキかプレイヤーデッキ
			if (deck_type != 2 && deck_type != 3) continue;

			var deckData = new BattleSettingDeckData();
			deckData.deckID = int.Parse(deck["deck_no"].ToString());
			deckData.countryID = int.Parse(deck["country_id"].ToString());
			deckData.deckName = deck["name"].ToString();
			deckData.Level = deck["country"]["level"].ToString();
			deckData.expNow = float.Parse(deck["country"]["exp"].ToString());
			deckData.expFrom = float.Parse(deck["country"]["exp_from"].ToString());
			deckData.expNext = float.Parse(deck["country"]["exp_next"].ToString());

			GameObject btn = NGUITools.AddChild(btnDeck.transform.parent.gameObject, btnDeck);
			btn.GetComponentInChildren<UILabel>().text = deckData.deckName;
			btn.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => OnClickDeck(deckData)));
		}
		btnDeck.SetActive(false);
	}

	/// <summary>A deck's button: the deck kept, then the section's story.</summary>
	private void OnClickDeck(BattleSettingDeckData deckData)
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		selectDeckData = deckData;
		PageManager.LoadPage(PageManager.Pages.StoryAdv);
	}
}
