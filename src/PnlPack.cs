/*
 * Runs the shop panel for the pack whose index is in PnlShopControl.self.SelectPack. The panel
 * shows the currency and ticket counts, a sale countdown and the purchase buttons. Init must run
 * first: it stores the shop controller, loads that pack's textures, records the resting positions
 * of the two sliding parts and tweens them into place. Update counts down the shared Remnant
 * seconds and refreshes the sale labels. Each purchase handler waits on the shared button manager
 * and then opens a dialog or hands off to the shop controller. The back button slides the parts
 * out and destroys the panel when the right-hand tween finishes.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class PnlPack : MonoBehaviour {
	[SerializeField] UILabel lblNeuroNum;
	[SerializeField] UILabel lblBoxTicketNum;
	[SerializeField] GameObject PackProvides;
	[SerializeField] BoxCollider[] btnCollider;
	[SerializeField] GameObject[] ItemButton;
	[SerializeField] GameObject SelectDialog;
	[SerializeField] GameObject MoneyDialog;
	[SerializeField] GameObject NonBoxTicket;
	[SerializeField] GameObject BoxLimmitDialog;
	[SerializeField] GameObject[] SpecialObject = null;
	[SerializeField] UILabel SaleValue = null;
	[SerializeField] UILabel SaleText = null;
	[SerializeField] GameObject DayPackSaleEffect = null;
	[SerializeField] UILabel BuySinglePackValue = null;
	[SerializeField] UISprite BoxButton = null;
	/// <summary>
	/// Assigned in Start, so it refers to the most recently started panel.
	/// </summary>
	public static PnlPack self;
	private PnlShopControl shopControl;
	private List<StoreData> storedata = new List<StoreData>();
	/// <summary>
	/// Indexed by SelectPack, so with three entries SelectPack must be 0 to 2 here.
	/// </summary>
	string[] BoxSpriteName = { "shop_button_04","shop_button_05","shop_button_07" };
	[SerializeField] TweenPosition[] PackTween;
	[SerializeField] Transform[] PackTarget;
	/// <summary>
	/// Filled in Init with each tween's starting local position; it is appended to and never
	/// cleared, and only indices 0 and 1 are read.
	/// </summary>
	List<Vector3> PackTweenBase = new List<Vector3>();
	[SerializeField] GameObject texPack;
	[SerializeField] UITexture texTitle;
	[SerializeField] UITexture[] TexTicketIcon;
	/// <summary>
	/// Holds two icons per pack: pack n uses entries 2n and 2n+1, so pack 2 uses entries 4 and 5.
	/// </summary>
	[SerializeField] Texture[] TicketIcon;
	GameObject Gungnir;
	string[] sid;
	string[] stid;
	AudioClip seClip;
	void Start () {
		self = this;
	}

	/// <summary>
	/// Used as an index into PackTween, PackTarget and PackTweenBase, so those arrays must line up
	/// in this order.
	/// </summary>
	private enum PackParts {
		LeftParts,
		RightParts,
	};

	public void Init (PnlShopControl shopControl_ ,GameObject gungnir) {
		shopControl = shopControl_;
		shopControl.TicketDisp = true;
		// Restarts the fraction of a second that Update carries over, so the countdown starts
		// fresh.
		remnantDelta = 0.0f;
		UpdateSpecialObject();
		storedata = shopControl._StoreData;
		// Rest positions must be captured before PackTweenAct moves the parts. They are the end
		// points when opening and the start points when closing.
		for (int i = 0; i < PackTween.Length; i++) {
			PackTweenBase.Add(PackTween[i].gameObject.transform.localPosition);
		}
		int n = PnlShopControl.self.SelectPack;
		texPack.GetComponent<UITexture>().mainTexture = PnlShopControl.self.PackTex[n];
		texTitle.mainTexture = PnlShopControl.self.TitleTex[n];
		TexTicketIcon[0].mainTexture = TicketIcon[n * 2];
		TexTicketIcon[1].mainTexture = TicketIcon[n * 2 + 1];
		shopControl_.PackActive = true;
		BoxButton.spriteName = BoxSpriteName[PnlShopControl.self.SelectPack];
		// Opening slides each part from its target position back to its recorded rest position,
		// with no close callback.
		PackTweenAct(PackTween[(int)PackParts.LeftParts],	PackTarget[(int)PackParts.LeftParts].localPosition	, PackTweenBase[(int)PackParts.LeftParts]);
		PackTweenAct(PackTween[(int)PackParts.RightParts],	PackTarget[(int)PackParts.RightParts].localPosition	, PackTweenBase[(int)PackParts.RightParts]);

		UpdateButtonState();
	}

	public void UpdateSpecialObject(bool test = false) {
		// A negative Remnant means the time sale is over. The first object shows the full price,
		// and otherwise the second shows the sale price.
		if (PnlShopControl.self.Remnant < 0) {
			SpecialObject [0].SetActive (true);
			SpecialObject [1].SetActive (false);
			SaleValue.text = "1,800";
		} else {
			SpecialObject [1].SetActive (true);
			SpecialObject [0].SetActive (false);
			SaleValue.text = "480";
		}
		// Remnant is in seconds and integer division drops leftover seconds. For 3725, 3725/60 =
		// 62 minutes, which is at least 60, so the text shows 01 hours and 02 minutes. For 125 it
		// falls to the else branch and shows 00 hours and 02 minutes.
		if (PnlShopControl.self.Remnant / 60 >= 60) {
			SaleText.text = "１回限り！\nあと" + (PnlShopControl.self.Remnant / 60 / 60).ToString ("D2") + "時間" + (PnlShopControl.self.Remnant / 60 % 60).ToString ("D2") + "分";
		} else {
			SaleText.text = "１回限り！\nあと00時間"+(PnlShopControl.self.Remnant / 60).ToString ("D2")+"分[-]";
		}
	}

	/// <summary>
	/// Collects frame time between one-second ticks of Remnant.
	/// </summary>
	float remnantDelta = 0.0f;
	void Update () {
		if (PnlShopControl.self.Remnant > 0) {
			remnantDelta += Time.deltaTime;
			// Subtracting 1 instead of zeroing carries the extra fraction into the next second.
			// After the countdown ends, the else branch refreshes the labels every frame.
			if (remnantDelta > 1) {
				remnantDelta -= 1;
				PnlShopControl.self.Remnant -= 1;
				UpdateSpecialObject ();
			}
		} else {
			UpdateSpecialObject ();
		}
	}

	/// <summary>
	/// The dialog is parented to this panel and reset to the local origin at unit scale before it
	/// is initialised with the buy type.
	/// </summary>
	private void InstantiateDialog(BUYTYPE _buy) {
		GameObject pref = Instantiate(SelectDialog) as GameObject;
		pref.transform.parent = this.transform;
		pref.transform.localPosition = Vector3.zero;
		pref.transform.localScale = Vector3.one;
		pref.GetComponent<PnlBuySelectDialog> ().Init (shopControl, _buy);
	}

	/// <summary>
	/// Restarts the tween from its new from value. The close callback is removed first so that an
	/// earlier closing registration cannot destroy the panel at the end of an opening tween. Only
	/// FinishedF re-adds it.
	/// </summary>
	private void PackTweenAct (TweenPosition tp, Vector3 From, Vector3 Target, bool FinishedF = false) {
		tp.from = From;
		tp.to = Target;
		tp.enabled = true;
		tp.ResetToBeginning();
		EventDelegate.Remove (tp.onFinished, OnFinish_WindowClose);
		if(FinishedF)EventDelegate.Set(tp.onFinished, OnFinish_WindowClose);
	}

	/// <summary>
	/// Rebuilds every count and button state from current data. It should be called again after
	/// anything that changes balances or tickets.
	/// </summary>
	public void UpdateButtonState () {
		UserData userdata = shopControl.m_PageBaseMenuControl.GetUserData();

		// ネクサス所持量を更新
		lblNeuroNum.text = String.Format("{0:#,##0}", userdata.neuroNum);

		int n = PnlShopControl.self.SelectPack;

		// The box count is shown out of a fixed 24, the same count OnClick_BoxTICKET02 requests.
		lblBoxTicketNum.text = PnlShopControl.self.GetSeelPackInBoxNum(n) +"/24";

		// Each ItemButton entry is active exactly when its condition holds. For example, neuroNum
		// 99 activates NEURO_PACK and 100 hides it.
		ItemButton[(int)btnItemCol.NEURO_PACK].SetActive(userdata.neuroNum < 100);
		ItemButton[(int)btnItemCol.TICKET_PACK].SetActive(PnlShopControl.self.GetPackTicketNum(n) <= 0);
		ItemButton[(int)btnItemCol.TICKET_BOX].SetActive(PnlShopControl.self.GetBoxTicketNum(n) <= 0);
		ItemButton[(int)btnItemCol.SEEL_PACK_IN_BOX].SetActive(PnlShopControl.self.GetSeelPackInBoxNum(n) <= 0);
		ItemButton[(int)btnItemCol.MONEY_BOX].SetActive(!PnlShopControl.self.CanBuyBox(n));
		bool DaySale = PnlShopControl.self.IsDayPackSale;
		DayPackSaleEffect.SetActive(DaySale);
		// During a day sale only the displayed single-pack price changes, from 240 to 120.
		BuySinglePackValue.text = DaySale ? "120" : "240";
	}

	public void OnClick_BackBtn()
	{
		// Closing swaps from and to so the parts slide back out. Only the right tween carries the
		// close callback, so the panel is destroyed once that tween ends.
		PackTweenAct(PackTween[(int)PackParts.LeftParts],	PackTweenBase[(int)PackParts.LeftParts] ,PackTarget[(int)PackParts.LeftParts].localPosition,false);
		PackTweenAct(PackTween[(int)PackParts.RightParts],	PackTweenBase[(int)PackParts.RightParts],PackTarget[(int)PackParts.RightParts].localPosition,true);
	}

	public void OnFinish_WindowClose()
	{
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Switches every button collider on or off together. The buy handlers turn them off before a
	/// dialog opens.
	/// </summary>
	public void ActiveButtonCollder(bool active) {
		for (int i = 0; i < btnCollider.Length; i++) {
			btnCollider [i].enabled = active;
		}
	}

	/// <summary>
	/// Indexes into ItemButton, so the inspector order must match these values.
	/// </summary>
	public enum btnItemCol{
		NEURO_PACK		= 0,
		TICKET_PACK		= 1,
		SEEL_PACK_IN_BOX= 2,
		MONEY_BOX		= 3,
		TICKET_BOX		= 4,
	}

	public GameObject GetTexPack () {
		return texPack;
	}

	/// <summary>
	/// ＰＡＣＫを購入（ネクサス支払い）
	/// </summary>
	public void OnClick_PackNEURO1()
	{
		// Every handler does nothing while the button manager reports a button in use.
		if(!PnlShopControl.self.btnManager.GetUsedBtn()){
			ActiveButtonCollder (false);
			PlaySe(SoundConfig.SE_Type.OK);
			InstantiateDialog(BUYTYPE.NEURO);
		}
	}

	/// <summary>
	/// ＰＡＣＫを購入（チケット支払い）
	/// </summary>
	public void OnClick_PackTICKET()
	{
		if (!PnlShopControl.self.btnManager.GetUsedBtn())
		{
			ActiveButtonCollder(false);
			PlaySe(SoundConfig.SE_Type.OK);
			InstantiateDialog(BUYTYPE.TICKET_ONE);
		}
	}

	/// <summary>
	/// ＢＯＸＰＡＣＫを購入（チケット支払い）
	/// </summary>
	public void OnClick_BoxTICKET() {
		if(!PnlShopControl.self.btnManager.GetUsedBtn()){
			NonBoxTicket.transform.parent.gameObject.SetActive(false);
			ActiveButtonCollder(false);
			PlaySe(SoundConfig.SE_Type.OK);
			// SeelPackInBox is a string passed through int.Parse, which throws on text that is not
			// a number.
			shopControl.OnClick_PackBoxTICKET(int.Parse(PnlShopControl.self.SeelPackInBox));
		}
	}
	/// <summary>
	/// ＢＯＸＰＡＣＫを購入（チケット支払い）大箱
	/// </summary>
	public void OnClick_BoxTICKET02() {
		// This check comes before the button manager gate. While the MONEY_BOX entry is active,
		// the handler only shows the no-ticket popup and buys nothing.
		if (ItemButton [(int)btnItemCol.MONEY_BOX].GetActive ()) {
			NonBoxTicket.transform.parent.gameObject.SetActive (true);
			NonBoxTicket.GetComponent<TweenScale> ().enabled = true;
			NonBoxTicket.GetComponent<TweenScale> ().ResetToBeginning ();
		} else if(!PnlShopControl.self.btnManager.GetUsedBtn()){
			NonBoxTicket.transform.parent.gameObject.SetActive(false);
			ActiveButtonCollder(false);
			PlaySe(SoundConfig.SE_Type.OK);
			shopControl.OnClick_PackBoxTICKET02(24);
		}
	}
	/// <summary>
	/// ＢＯＸＰＡＣＫに入っているパックの内容・確率表
	/// </summary>
	public void OnClick_PackProvides()
	{
		if(!PnlShopControl.self.btnManager.GetUsedBtn()){
			PlaySe(SoundConfig.SE_Type.WINDOW_OPEN);
			// The probability table is added under this panel's parent, so it is a sibling of the
			// panel rather than a child.
			NGUITools.AddChild(this.transform.parent.gameObject, PackProvides);
		}
	}
	/// <summary>
	/// ＢＯＸＰＡＣＫを購入ボタン（チケット購入に限らず対象パックが’ない’とき、"ボックスボタン"を押したときに出現するダイアログ）
	/// </summary>
	public void OnClick_NonBoxTICKET()
	{
		if(!PnlShopControl.self.btnManager.GetUsedBtn()){
			PlaySe(SoundConfig.SE_Type.WINDOW_OPEN);
			NonBoxTicket.transform.parent.gameObject.SetActive(true);
			NonBoxTicket.GetComponent<TweenScale>().enabled = true;
			NonBoxTicket.GetComponent<TweenScale>().ResetToBeginning();
		}
	}

	public void OnClick_NonBoxTICKET_Close()
	{
		if(!PnlShopControl.self.btnManager.GetUsedBtn()){
			PlaySe(SoundConfig.SE_Type.WINDOW_CLOSE);
			NonBoxTicket.transform.parent.gameObject.SetActive(false);
		}
	}

	public void OnClick_BoxLimmit()
	{
		if (!PnlShopControl.self.btnManager.GetUsedBtn())
		{
			PlaySe(SoundConfig.SE_Type.WINDOW_OPEN);
			BoxLimmitDialog.transform.parent.gameObject.SetActive(true);
			BoxLimmitDialog.GetComponent<TweenScale>().enabled = true;
			BoxLimmitDialog.GetComponent<TweenScale>().ResetToBeginning();
		}
	}

	public void OnClick_BoxLimmit_Close()
	{
		if (!PnlShopControl.self.btnManager.GetUsedBtn())
		{
			PlaySe(SoundConfig.SE_Type.WINDOW_CLOSE);
			BoxLimmitDialog.transform.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// ＰＡＣＫを課金購入（現金支払い）
	/// </summary>
	public void OnClick_PackBuy01()
	{
		if(!PnlShopControl.self.btnManager.GetUsedBtn()){
			PlaySe(SoundConfig.SE_Type.WINDOW_OPEN);
			// The money dialog is only placed under the panel; it gets no Init call here.
			GameObject pref = Instantiate(MoneyDialog) as GameObject;
			pref.transform.parent = this.transform;
			pref.transform.localPosition = Vector3.zero;
			pref.transform.localScale = Vector3.one;
		}
	}

	public void OnClick_PackBuy02()
	{
		if(!PnlShopControl.self.btnManager.GetUsedBtn()){
			PlaySe(SoundConfig.SE_Type.OK);
			int store_ID;
			int Remnant = 0;
			// Reads shopControl.Remnant. A negative value picks the regular 1800 product, and
			// otherwise the time-sale product with type 4. A SelectPack value outside 0 to 2 falls
			// back to the first pack.
			if (shopControl.Remnant < 0) {
				switch (PnlShopControl.self.SelectPack) {
				case 0:
					store_ID = PnlShopControl.self.packStoreDic [PnlShopControl.PACKTYPE.A1_1800];
					break;
				case 1:
					store_ID = PnlShopControl.self.packStoreDic [PnlShopControl.PACKTYPE.A2_1800];
					break;
				case 2:
					store_ID = PnlShopControl.self.packStoreDic [PnlShopControl.PACKTYPE.A3_1800];
					break;
				default:
					store_ID = PnlShopControl.self.packStoreDic [PnlShopControl.PACKTYPE.A1_1800];
					break;
				}
			} else {
				switch (PnlShopControl.self.SelectPack) {
				case 0:
					store_ID = PnlShopControl.self.packStoreDic [PnlShopControl.PACKTYPE.A1_TimeSale];
					break;
				case 1:
					store_ID = PnlShopControl.self.packStoreDic [PnlShopControl.PACKTYPE.A2_TimeSale];
					break;
				case 2:
					store_ID = PnlShopControl.self.packStoreDic [PnlShopControl.PACKTYPE.A3_TimeSale];
					break;
				default:
					store_ID = PnlShopControl.self.packStoreDic [PnlShopControl.PACKTYPE.A1_TimeSale];
					break;
				}
				Remnant = 4;
			}
			// Opens one dialog for each store entry with a matching id, so a missing id opens none
			// and duplicate ids open several.
			for (int i = 0; i < storedata.Count; i++)
			{
				if (storedata [i].store_id == store_ID)
				{
					InstantiateDialog( storedata [i].pay_num, 8, Remnant, storedata [i].item_code );
				}
			}
		}
	}
	public void OnClick_PackBuy03()
	{
		if(!PnlShopControl.self.btnManager.GetUsedBtn()){
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			Debug.Log("OnClick_PackBuy03");
			// Buys the 4800 box as 24 packs with type 3 only while the MONEY_BOX entry is
			// inactive. Otherwise it shows the no-ticket popup.
			if (!ItemButton [(int)btnItemCol.MONEY_BOX].GetActive ()) {
				int store_ID;
				switch (PnlShopControl.self.SelectPack) {
				case 0:
					store_ID = PnlShopControl.self.packStoreDic [PnlShopControl.PACKTYPE.A1_4800];
					break;
				case 1:
					store_ID = PnlShopControl.self.packStoreDic [PnlShopControl.PACKTYPE.A2_4800];
					break;
				case 2:
					store_ID = PnlShopControl.self.packStoreDic [PnlShopControl.PACKTYPE.A3_4800];
					break;
				default:
					store_ID = PnlShopControl.self.packStoreDic [PnlShopControl.PACKTYPE.A1_4800];
					break;
				}
				for (int i = 0; i < storedata.Count; i++) {
					if (storedata [i].store_id == store_ID) {
						InstantiateDialog (storedata [i].pay_num, 24, 3, storedata [i].item_code);
					}
				}
			} else {
				NonBoxTicket.transform.parent.gameObject.SetActive(true);
				NonBoxTicket.GetComponent<TweenScale>().enabled = true;
				NonBoxTicket.GetComponent<TweenScale>().ResetToBeginning();
			}
		}
	}

	/// <summary>
	/// The prefab is loaded by resource path on each call and parented to this panel's parent. The
	/// second and fifth Init arguments are always 0 and true.
	/// </summary>
	private void InstantiateDialog(int num = 0, int pack = 0, int type = 0, string item_code = "") {
		GameObject pref = Resources.Load("Prefabs/SceneMenu/Shop/PnlConfirmationDialog") as GameObject;
		pref = Instantiate(pref) as GameObject;
		pref.transform.parent = this.transform.parent;
		pref.transform.localPosition = Vector3.zero;
		pref.transform.localScale = Vector3.one;
		pref.GetComponent<PnlConfirmationDialog> ().Init (num, 0, pack, type, true, item_code);
	}

	void PlaySe(SoundConfig.SE_Type type)
	{
		SoundManager.Instance.PlaySE(type);
	}

}
