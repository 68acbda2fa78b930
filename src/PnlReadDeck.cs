/*
 * Shows a deck read-only. Init makes one card widget per entry and hands each this panel, sums the
 * entries' counts for the total label, and pushes OnClickClose onto the Android back stack, which
 * OnClickClose pops before destroying the panel. DispExpandCard starts a coroutine that downloads
 * the card's large texture while the short loading panel shows, then reveals the expanded texture
 * until OnClickCloseExpandCard hides it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows a deck's cards (one WgtReadCard each, with its count), its name and its card total; a
/// tapped card is shown large until the tap that closes it. The edit deck and battle settings
/// pages open it.
/// </summary>
public class PnlReadDeck : MonoBehaviour
{
	[SerializeField]
	private UIGrid gridDeckCard = null;
	[SerializeField]
	private UILabel lblDeckName = null;
	[SerializeField]
	private UILabel lblCardNum = null;
	[SerializeField]
	private UISprite sprCostBg = null;
	[SerializeField]
	private UITexture texExpandCard = null;

	public void Init(List<ReadCardData> read_card_list, string deck_name, int country_id)
	{
		int totalNum = 0;
		for (int i = 0; i < read_card_list.Count; i++)
		{
			// num arrives as a string; int.Parse throws if it is not numeric. Entries of "3" and
			// "2" give a total of 5.
			totalNum += int.Parse(read_card_list[i].num);
			GameObject go_card = Instantiate(Resources.Load<GameObject>("Prefabs/SceneMenu/Common/ReadDeck/WgtReadCard")) as GameObject;
			gridDeckCard.AddChild(go_card.transform);
			go_card.transform.localScale = Vector3.one;
			go_card.GetComponent<WgtReadCard>().Init(this, read_card_list[i]);
		}
		gridDeckCard.Reposition();

		lblDeckName.text = deck_name;
		// The total is shown against a fixed 30, so the example above reads "5/30".
		lblCardNum.text = totalNum.ToString() + "/30";
		// The country ID is appended after "cost_frame_0", so 2 gives "cost_frame_02".
		sprCostBg.spriteName = "cost_frame_0" + country_id.ToString();
		texExpandCard.gameObject.SetActive(false);

		// The back button calls OnClickClose by name; that method pops this entry.
		AndroidBackButtonMgr.self.Push(this, "OnClickClose");
	}

	public void DispExpandCard(string card_id)
	{
		StartCoroutine(LoadExpandCard(card_id));
	}

	private IEnumerator LoadExpandCard(string card_id)
	{
		PnlLoadingShort.self.LoadStart();
		DownLoadManager.self.SetResource(card_id, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX);
		DownLoadManager.self.LoadStart();
		// Polls once per frame with no time limit until the download manager reports the load is
		// done.
		while (!DownLoadManager.self.GetLoadEnd())
		{
			yield return null;
		}
		texExpandCard.mainTexture = DownLoadManager.self.GetTexture(card_id, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX);
		texExpandCard.gameObject.SetActive(true);
		PnlLoadingShort.self.LoadEnd();
	}

	public void OnClickCloseExpandCard()
	{
		texExpandCard.gameObject.SetActive(false);
	}

	public void OnClickClose()
	{
		AndroidBackButtonMgr.self.Pop();
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE, false, 1f);
		Destroy(gameObject);
	}
}
