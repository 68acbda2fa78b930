/*
 * Confirms a pack purchase, and Type chooses the layout and how the purchase is paid. Money, BOX
 * and TimeSale go through in-app purchase with Purchaser, while NEURO and Ticket call shop methods
 * at once. The shop's btnManager used flag blocks repeat taps: OnClickBuy sets it, and a cancel or
 * failure clears it. On a successful in-app purchase, _ShopCallback sends an Adjust revenue event
 * and ends a time sale. The Buy coroutine then waits for the ticket refresh, grants the packs, and
 * destroys this dialog and the optional obj.
 */
using System.Collections;
using UnityEngine;
using com.adjust.sdk;

public class PnlConfirmationDialog : MonoBehaviour
{
	[SerializeField] private UILabel PackNum = default;
	[SerializeField] private UILabel CostNeuro = default;
	[SerializeField] private UILabel CostTicket = default;
	[SerializeField] private UILabel HaveItem = default;
	[SerializeField] private UITexture[] PackTitle = default;
	[SerializeField] private GameObject[] DialogType = default;
	[SerializeField] private GameObject[] Items = default;
	[SerializeField] private GameObject[] MoneyItems = default;
	[SerializeField] private TweenScale windowScale = default;

	[Header("Money--------------")]
	[SerializeField] private UILabel LabelMoney = default;
	[SerializeField] private UILabel Label48Money = default;
	[SerializeField] private UILabel Label48Time = default;
	[SerializeField] private UILabel LabelMoneyNum = default;

	AudioClip seClip;

	private int Type;
	private int Cost;
	private int _PackNum;
	private GameObject obj;
	private string item_code;
	private string receipt;

	/// <summary>
	/// Unit suffix after the held amount: index 0 for NEURO, 1 for tickets.
	/// </summary>
	private string[] item = { "NEURO", "枚" };
	string label;
	private string Label{ get { return label; } set{ label = value; } }

	enum BuyType
	{
		Money,
		NEURO,
		Ticket,
		BOX,
		TimeSale,
	}

	/// <summary>
	/// NGUI color tag for red text; "[-]" after the value restores the previous color.
	/// </summary>
	string labelColor = "[ff2121]";

	public void Init(int cost, int have, int packNum, int type = 0, bool tween = false, string _item_code = "", GameObject _obj = null)
	{
		obj = _obj;

		for (int i = 0; i < PackTitle.Length; i++)
		{
			PackTitle[i].mainTexture = PnlShopControl.self.TitleTex[PnlShopControl.self.SelectPack];
		}

		if (tween)
		{
			windowScale.enabled = true;
			windowScale.ResetToBeginning();
		}

		item_code = _item_code;
		Type = type;
		Cost = cost;
		_PackNum = packNum;

		// Index 0 is the real-money layout (Money, BOX, TimeSale); index 1 is the NEURO or Ticket
		// layout.
		DialogType[((type == (int)BuyType.Money) || (type == (int)BuyType.BOX) || ((type == (int)BuyType.TimeSale))) ? 0 : 1].SetActive(true);
		Label = packNum.ToString();
		PackNum.text = "× " + labelColor + Label;
		// Index 0 for Money and BOX; TimeSale shares index 1 with NEURO and Ticket.
		MoneyItems[((Type == (int)BuyType.Money) || (type == (int)BuyType.BOX)) ? 0 : 1].SetActive(true);

		if (Type == (int)BuyType.Money || type == (int)BuyType.BOX)
		{
			LabelMoneyNum.text = "× " + labelColor + packNum + "[-]";
			LabelMoney.text = labelColor + "¥" + string.Format("{0:#,##0}", Cost) + "[-]";
		}
		else if (Type == (int)BuyType.TimeSale)
		{
			LabelMoneyNum.text = "× " + labelColor + packNum + "[-]";
			Label48Money.text = labelColor + "¥" + string.Format("{0:#,##0}", Cost) + "[-]";

			string Time;
			// Remnant counts seconds: at least an hour shows whole hours, otherwise minutes, each
			// padded to two digits, e.g. 7500 gives "02時間" and 1800 gives "30分".
			if (PnlShopControl.self.Remnant / 60L >= 60L)
			{
				Time = (PnlShopControl.self.Remnant / 60L / 60L).ToString("D2") + "時間";
			}
			else
			{
				Time = (PnlShopControl.self.Remnant / 60L).ToString("D2") + "分";
			}

			Label48Time.text = "あと" + Time;
		}
		else
		{
			Items[((Type == (int)BuyType.NEURO) ? 0 : 1)].SetActive(true);
			// NEURO costs 100 per pack, e.g. a Cost of 3 shows "300".
			CostNeuro.text = labelColor + string.Format("{0:#,##0}", Cost * 100) + " ";
			CostTicket.text = labelColor + Cost + "[-]";
			HaveItem.text = " " + labelColor + string.Format("{0:#,##0}", have) + "[-] " +
				((Type == (int)BuyType.NEURO) ? item[0] : item[1]);
		}

		AndroidBackButtonMgr.self.Push(this, "OnClickCancel");
	}

	/// <summary>
	/// 購入ボタンを押した時の処理
	/// </summary>
	public void OnClickBuy()
	{
		// Ignores taps while another purchase is already in progress.
		if (!PnlShopControl.self.btnManager.GetUsedBtn())
		{
			PnlShopControl.self.btnManager.SetUsedBtn(true);
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			switch (Type)
			{
				case (int)BuyType.Money:
				case (int)BuyType.BOX:
				case (int)BuyType.TimeSale:
					// A PaymentID of "1" opens the payment error dialog instead of buying and
					// clears the used flag so the player can tap again.
					if (PnlShopControl.self.PaymentID == "1")
					{
						GameObject pnlPaymentErrorDialog = Instantiate(Resources.Load<GameObject>("Prefabs/Common/PnlPaymentErrorDialog_G"));
						pnlPaymentErrorDialog.transform.parent = gameObject.transform;
						pnlPaymentErrorDialog.transform.localPosition = Vector3.zero;
						pnlPaymentErrorDialog.transform.localScale = Vector3.one;
						pnlPaymentErrorDialog.GetComponent<PnlPaymentErrorDialog>().Init(PnlShopControl.self.btnManager, SoundManager.Instance);
						pnlPaymentErrorDialog = null;
						PnlShopControl.self.btnManager.SetUsedBtn(false);
					}
					else
					{
						Debug.Log(item_code);
						// The back button stays off during the store flow until _ShopCallback
						// turns it back on.
						Platform.IsEnableBackButton = false;
						Purchaser.Instance.Purchase(item_code, _ShopCallback);
						Debug.Log("IAP End");
					}
					break;
				case (int)BuyType.NEURO:
					PnlShopControl.self.OnClick_PackNEURO1(Cost);
					break;
				case (int)BuyType.Ticket:
					PnlShopControl.self.OnClick_PackTICKETO1(Cost);
					break;
			}

			// Pack buttons are re-enabled for every type, but only NEURO and Ticket close here;
			// money types stay open until Buy finishes.
			PnlPack.self.ActiveButtonCollder(true);

			if (Type == (int)BuyType.NEURO || Type == (int)BuyType.Ticket)
			{
				AndroidBackButtonMgr.self.Pop();
				Destroy(gameObject);
			}
		}
	}

	// アプリ内課金購入結果受け取りコールバック
	void _ShopCallback(Purchaser.STAT stat)
	{
		Platform.IsEnableBackButton = true;
		switch (stat)
		{
			case Purchaser.STAT.OK:
				Debug.Log("SHOP OK");

				// Once the time sale is bought, Remnant is set to -1 and saved so the sale ends.
				if (Type == (int)BuyType.TimeSale)
				{
					//購入したら販売時間の値を-1にする
					PnlShopControl.self.Remnant = -1;

					//販売終了を保存する
					UserConfig.SetRemnant();
				}

				//Adjustのイベントチェック
				_AdjustEventCheck(item_code);

				StartCoroutine(Buy());
				break;
			case Purchaser.STAT.CANCEL:
				// On cancel or a failed connection, the used flag is cleared so the buttons
				// respond again.
				PnlShopControl.self.btnManager.SetUsedBtn(false);
				Debug.Log("SHOP CANCEL");
				break;
			case Purchaser.STAT.NOT_CONNECT:
				PnlShopControl.self.btnManager.SetUsedBtn(false);
				StartCoroutine(CommonDialog("エラー", "ネットへの接続ができません\n\nマイページへ戻ります"));
				break;
            case Purchaser.STAT.NOT_CONNECT_PURCHASE:
                PnlShopControl.self.btnManager.SetUsedBtn(false);
                StartCoroutine(CommonDialog("エラー", "購入処理中にネットが切断されました\n再度ショップへ入ると\nパックチケットが追加されます\n\nマイページへ戻ります"));
                break;
        }
	}

	private IEnumerator CommonDialog(string title, string message)
	{
		var singleton = GameObject.Find("Singleton");
		if (singleton != null)
		{
			var commonDialog = singleton.GetComponentInChildren<CommonDialogManager>();
			var dialog = new CommonDialogData();
			dialog.title = title;
			dialog.text = message;
			dialog.colorType = CommonDialogData.COLOR_TYPE.GREEN;
			dialog.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
			var cd = commonDialog.CreateCommonDialog(dialog, AppConfig.DIALOG_TYPE.COMMON);
			// Waits while the dialog reference is still not null before leaving for MyPage.
			yield return new WaitWhile(() => cd != null);
		}
		// Runs even without a Singleton object, so the player still returns to MyPage.
		AndroidBackButtonMgr.self.Pop();
		PageManager.LoadPage(PageManager.Pages.MyPage, 0.2f);
		yield break;
	}

	IEnumerator Buy()
	{
		AndroidBackButtonMgr.self.Pop();

		// Keeps the used flag set while the packs are granted.
		PnlShopControl.self.btnManager.SetUsedBtn(true);
		PnlLoadingShort.self.LoadStart();

		//チケットの数を最新のものに更新
		PnlShopControl.self.TicketUpdate();

		//Websocketでチケットをもらって最新を保つまで
		while (PnlShopControl.self.MoneyF)
		{
			yield return null;
		}

		// Money and TimeSale grant through the ticket path; BOX grants through the box path.
		if (Type == (int)BuyType.Money || Type == (int)BuyType.TimeSale)
		{
			PnlShopControl.self.OnClick_PackTICKETO1(_PackNum);
		}
		else
		{
			PnlShopControl.self.OnClick_PackBoxTICKET(_PackNum);
		}

		/// <summary>ダイアログを消す</summary>
		if (obj != null)
		{
			Destroy(obj);
		}

		Destroy(gameObject);
		PnlLoadingShort.self.LoadEnd();
		yield break;
	}

	/// <summary>
	/// キャンセルボタンを押した時の処理
	/// </summary>
	public void OnClickCancel()
	{
		// Cancel does nothing while a purchase is in progress.
		if (!PnlShopControl.self.btnManager.GetUsedBtn())
		{
			AndroidBackButtonMgr.self.Pop();

			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
			PnlPack.self.ActiveButtonCollder(true);
			Destroy(gameObject);
		}
	}

	private void _AdjustEventCheck(string _item_code)
	{
		// Uses the first store entry whose item_code matches and reports its pay_num as JPY
		// revenue; with no match, no event is sent.
		for (int i = 0; i < PnlShopControl.self._StoreData.Count; i++)
		{
			if (PnlShopControl.self._StoreData[i].item_code == _item_code)
			{
				int value = PnlShopControl.self._StoreData[i].pay_num;
				AdjustEvent adjustEvent = new AdjustEvent("ADJUST_EVENT_TOKEN");
				adjustEvent.setRevenue(value, "JPY");
				Adjust.trackEvent(adjustEvent);
				break;
			}
		}
	}
}
