/*
 * Lets the player choose how many packs to buy with NEURO (100 per pack) or with tickets, capped
 * at 24. Init registers the back key, sets the pack title, and works out the maximum from the
 * player's holdings; the spinner buttons then move buyCount within 1 to that maximum. OK opens
 * PnlConfirmationDialog with the count and holdings and destroys this dialog, while Cancel
 * re-enables the pack buttons.
 */
using UnityEngine;

public class PnlBuySelectDialog : MonoBehaviour
{
	[SerializeField] private UILabel[] DialogText = default;
	[SerializeField] private UILabel BuyCount = default;
	[SerializeField] private UITexture TexTitle = default;

	[SerializeField] private PnlConfirmationDialog dialog = default;

	AudioClip seClip;

	private PnlShopControl shop;
	private int buyCount = 1;
	private int buyCountMax;
	private BUYTYPE buy;

	public void Init(PnlShopControl _shop, BUYTYPE _buy)
	{
		//戻るキーの登録
		AndroidBackButtonMgr.self.Push(this, "OnClickCancel");

		shop = _shop;
		buy = _buy;
		TexTitle.mainTexture = shop.TitleTex[shop.SelectPack];

		switch (buy)
		{
			case BUYTYPE.NEURO:
				// The maximum is NEURO / 100, capped at 24, e.g. 950 gives 9 and 3000 gives 24.
				buyCountMax = shop.m_PageBaseMenuControl.GetUserData().neuroNum / 100 > 24 ?
					24 : shop.m_PageBaseMenuControl.GetUserData().neuroNum / 100;
				DialogText[0].text = "1PACK 100NEURO";
				DialogText[2].text = "NEURO";
				break;
			case BUYTYPE.TICKET_ONE:
				// Reads the ticket count from the shop label's text, so that label must hold a
				// plain integer.
				buyCountMax = int.Parse(shop.lblTicketNum.text) > 24 ? 24 : int.Parse(shop.lblTicketNum.text);
				DialogText[0].text = "1PACK 1枚";
				DialogText[2].text = "枚";
				break;
			case BUYTYPE.MANY_ONE:
				// MANY_ONE uses a fixed maximum of 7 and leaves the text labels unchanged.
				buyCountMax = 7;
				break;
		}

		SetBuyCount(0);
	}

	/// <summary>
	/// 購入数を変更
	/// </summary>
	private void SetBuyCount(int num)
	{
		// Clamps the count: below 1 becomes 1, and at or above the maximum becomes the maximum (or
		// 1 when the maximum is 0); OnClickMax adds the whole maximum so it lands there.
		buyCount += num;
		if (buyCount < 1)
		{
			buyCount = 1;
		}
		else if (buyCount >= buyCountMax)
		{
			buyCount = buyCountMax == 0 ? 1 : buyCountMax;
		}

		// NEURO shows the total price, e.g. 12 packs gives "1,200"; tickets show the pack count.
		DialogText[1].text = string.Format("{0:#,##0}", (buy == BUYTYPE.NEURO) ? buyCount * 100 : buyCount);

		BuyCount.text = buyCount.ToString();
	}

	/// <summary>
	/// 確認ダイアログの生成
	/// </summary>
	private void InstantiateDialog(int num, int _max)
	{
		GameObject _dialog = Instantiate(dialog.gameObject);
		_dialog.transform.parent = this.transform.parent;
		_dialog.transform.localPosition = Vector3.zero;
		_dialog.transform.localScale = Vector3.one;
		// buyCount is passed as both the cost and the pack count; num 1 or 2 selects the NEURO or
		// Ticket layout in PnlConfirmationDialog.
		_dialog.GetComponent<PnlConfirmationDialog>().Init(buyCount, _max, buyCount, num);
	}

	/// <summary>
	/// OKボタンを押した時の処理
	/// </summary>
	public void OnClickOk()
	{
		//戻るキー関連の処理更新
		AndroidBackButtonMgr.self.Pop();

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		// MANY_ONE opens no confirmation; the dialog only closes.
		switch (buy)
		{
			case BUYTYPE.NEURO:
				InstantiateDialog(1, shop.m_PageBaseMenuControl.GetUserData().neuroNum);
				break;
			case BUYTYPE.TICKET_ONE:
				InstantiateDialog(2, int.Parse(shop.lblTicketNum.text));
				break;
		}

		Destroy(gameObject);
	}

	/// <summary>
	/// キャンセルボタンを押した時の処理
	/// </summary>
	public void OnClickCancel()
	{
		//戻るキー関連の処理更新
		AndroidBackButtonMgr.self.Pop();

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
		// Restores the pack screen's button colliders.
		PnlPack.self.ActiveButtonCollder(true);
		Destroy(gameObject);
	}

	/// <summary>
	/// スピナーボタンを押した時の処理（左）
	/// </summary>
	public void OnClickLeft()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		SetBuyCount(-1);
	}

	/// <summary>
	/// スピナーボタンを押した時の処理（右）
	/// </summary>
	public void OnClickRight()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		SetBuyCount(1);
	}

	/// <summary>
	/// スピナーボタンを押した時の処理（最大値）
	/// </summary>
	public void OnClickMax()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		SetBuyCount(buyCountMax);
	}
}
