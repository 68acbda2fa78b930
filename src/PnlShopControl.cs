using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The shop page. It loads what the player holds for each pack (tickets, box tickets, the packs
/// left in the sealed box), the paid products and the time sale, then shows the pack list
/// (PnlGungnir). A chosen pack opens its panel (PnlPack); a purchase buys and opens the packs on the
/// server, then PnlBuyCard opens them one by one and PnlBuyCardSkipDialog lists every card bought.
/// </summary>
public class PnlShopControl : PageBaseControl
{
	/// <summary>The paid products of each pack (A1 to A3), found in the store list by item code.</summary>
	public enum PACKTYPE
	{
		A1_240, A1_480, A1_720, A1_960, A1_1200, A1_1800, A1_4800, A1_TimeSale, A1_DayPackSale,
		A2_240, A2_480, A2_720, A2_960, A2_1200, A2_1800, A2_4800, A2_TimeSale, A2_DayPackSale,
		A3_240, A3_480, A3_720, A3_960, A3_1200, A3_1800, A3_4800, A3_TimeSale, A3_DayPackSale,
	}

	/// <summary>The shop's buttons (ShopButton); BIT_ITEM is the item bought with bits.</summary>
	public enum BUTTONTYPE
	{
		GUNGNIR,
		LUCKY_AEGIS,
		PACK_CARD,
		BACK,
		BIT_ITEM,
		MAX
	}

	/// <summary>What Go shows: a page, or a step of opening the bought packs.</summary>
	public enum PAGETYPE
	{
		GUNGNIR,
		LUCKY_AEGIS,
		PACK,
		GUNGRIR_OPEN,
		GUNGRIR_SKIP,
	}

	/// <summary>The background effects of a card by its rarity.</summary>
	public enum CARDEFFECT
	{
		BG_RARE,
		BG_SUPERRARE,
		BG_GAMECHANGER,
	}

	private const string PREFAB_PATH = "Prefabs/SceneMenu/Shop/";
	private const int PACK_CARD_MAX = 7;

	private static readonly Dictionary<CARDEFFECT, string> effectNameDic = new Dictionary<CARDEFFECT, string>()
	{
		{ CARDEFFECT.BG_RARE, "Card_Effect_R_BG" },
		{ CARDEFFECT.BG_SUPERRARE, "Card_Effect_SR_BG" },
		{ CARDEFFECT.BG_GAMECHANGER, "Card_Effect_GC_BG" },
	};

	public static PnlShopControl self = null;

	[System.NonSerialized]
	public BtnManager btnManager;
	[System.NonSerialized]
	public TapScreenEffectManager tapEffect;

	// The art of each pack, by pack number.
	public Texture[] PackTex;
	public Texture[] TitleTex;
	// The card's back.
	public Texture backTex;
	public UILabel lblTicketNum;
	[SerializeField]
	private GameObject buttonPrefab = null;
	[SerializeField]
	private GameObject lblPrefab = null;

	[System.NonSerialized]
	public Texture PackTicketTex;
	[System.NonSerialized]
	public Texture BoxTicketTex;

	public Dictionary<BUTTONTYPE, string> buttonNameDic = new Dictionary<BUTTONTYPE, string>()
	{
		{ BUTTONTYPE.GUNGNIR, "パック" },
		{ BUTTONTYPE.LUCKY_AEGIS, "ラッキーイージス" },
		{ BUTTONTYPE.PACK_CARD, string.Empty },
		{ BUTTONTYPE.BACK, "戻る" },
		{ BUTTONTYPE.BIT_ITEM, "ビット交換" },
	};

	// The selected pack's number.
	[System.NonSerialized]
	public int SelectPack = 0;
	// Seconds left of the time sale; negative once it is over or bought.
	[System.NonSerialized]
	public long Remnant = -1;
	[System.NonSerialized]
	public bool IsDayPackSale = false;
	// "1" when the player may not pay (age limit reached).
	[System.NonSerialized]
	public string PaymentID = null;
	[System.NonSerialized]
	public List<StoreData> _StoreData = new List<StoreData>();
	[System.NonSerialized]
	public Dictionary<PACKTYPE, int> packStoreDic = new Dictionary<PACKTYPE, int>();
	// The pack panel is open.
	[System.NonSerialized]
	public bool PackActive = false;
	// Every pack bought was opened by hand.
	[System.NonSerialized]
	public bool AllOpen = false;
	// The ticket counts are being fetched again after a payment.
	[System.NonSerialized]
	public bool MoneyF = false;
	// The payment state and the time sale are being fetched again.
	[System.NonSerialized]
	public bool _remnantF = false;

	private JsonData shopJson = null;
	private JsonData jsonData = null;
	private List<BoxTicketData> boxTicketList = new List<BoxTicketData>();
	private GameObject pageObj = null;
	private GameObject gungnirObj = null;
	private Dictionary<CARDEFFECT, GameObject> effectResDic = new Dictionary<CARDEFFECT, GameObject>();

	// The cards of the last purchase, in the order they came, and those loaded for PnlBuyCard.
	private List<BuyCardData> buyCardList = new List<BuyCardData>();
	private List<ShopData.CARDDATA> saveCardDatas = new List<ShopData.CARDDATA>();
	private bool loadEnd = true;
	private bool cutF = false;

	public bool TicketDisp
	{
		get { return lblTicketNum.gameObject.activeSelf; }
		set { lblTicketNum.gameObject.SetActive(value); }
	}

	public string SeelPackInBox
	{
		get { return GetSeelPackInBoxNum(SelectPack).ToString(); }
	}

	void Start()
	{
		self = this;
		init();
		btnManager = GetBtnManager();
		tapEffect = GetTapEffectManager();
		StartCoroutine(LoadShop());
	}

	void OnDestroy()
	{
		if (self == this) self = null;
		destroy();
	}

	private IEnumerator LoadShop()
	{
		PnlLoading.self.LoadStart();
		btnManager.SetUsedBtn(true);
		AndroidBackButtonMgr.self.Push(this, "OnClickBack");

		yield return StartCoroutine(LoadPayment());
		if (PaymentID == "-1")
		{
			GameObject ageCheckObj = NGUITools.AddChild(gameObject, Resources.Load<GameObject>("Prefabs/Common/AgeCheck/PnlAgeCheckDialog_G"));
			ageCheckObj.GetComponent<PnlAgeCheckDialog>().Init(m_PageBaseMenuControl);
		}

		yield return StartCoroutine(Post(ConnectConfig.ApiType.STORES_NATIVE_LIST, null));
		_StoreData.Clear();
		packStoreDic.Clear();
		for (int i = 0; i < jsonData["item_list"].Count; i++)
		{
			_StoreData.Add(JsonMapper.ToObject<StoreData>(jsonData["item_list"][i].ToJson()));
		}
		foreach (PACKTYPE type in System.Enum.GetValues(typeof(PACKTYPE)))
		{
			StoreData store = _StoreData.Find(s => s.item_code != null && s.item_code.ToLower().EndsWith(type.ToString().ToLower()));
			if (store != null) packStoreDic[type] = store.store_id;
		}
		Purchaser.Instance.InitializePurchasing(_StoreData, UserConfig.productPrefix);

		yield return StartCoroutine(LoadShopInfo());

		btnManager.SetUsedBtn(false);
		Go(PAGETYPE.GUNGNIR, BUTTONTYPE.MAX, null);
	}

	/// <summary>Posts api (with the form of post, if any) and keeps the reply; a failure leaves for the error scene.</summary>
	private IEnumerator Post(ConnectConfig.ApiType api, Dictionary<string, string> post)
	{
		jsonData = null;
		Connect.WaitForPost wait = new Connect.WaitForPost(api, Connect.ResultType.JSON, true, false,
			delegate(ConnectStatus stat, ref ConnectContainer container)
			{
				switch (stat)
				{
				case ConnectStatus.INIT:
					if (post != null)
					{
						foreach (KeyValuePair<string, string> pair in post) container.post.Add(pair.Key, pair.Value);
					}
					break;
				case ConnectStatus.FINISH:
					jsonData = JsonMapper.ToObject(container.text);
					break;
				}
			}, null, 3.0f);
		yield return wait;
		if (wait.con.errorType != Connect.ErrorType.NONE || jsonData == null || jsonData["status"].ToString() != "ok")
		{
			ErrorSceneManager.GotoErrorScene();
			while (true) yield return null;
		}
	}

	private IEnumerator LoadPayment()
	{
		yield return StartCoroutine(Post(ConnectConfig.ApiType.GET_PAYMENT_STATUS, new Dictionary<string, string>() { { "storeId", "101" } }));
		if (0 < jsonData["data"].Count)
		{
			PaymentID = jsonData["data"]["payment"].ToString();
		}
	}

	/// <summary>What the player holds of each pack, and the sales (ShopList).</summary>
	private IEnumerator LoadShopInfo()
	{
		yield return StartCoroutine(Post(ConnectConfig.ApiType.ShopList, null));
		shopJson = jsonData;
		JsonData data = shopJson["data"];
		boxTicketList.Clear();
		for (int i = 0; i < data["box_tickets"].Count; i++)
		{
			boxTicketList.Add(JsonMapper.ToObject<BoxTicketData>(data["box_tickets"][i].ToJson()));
		}
		IsDayPackSale = (int)data["day_pack_sale"] != 0;
		// A time sale bought on this device stays over.
		Remnant = UserConfig.GetRemnant() ? -1 : long.Parse(data["remnant"].ToString());
	}

	//------------------------------------------------------------------ pages

	public void Go(PAGETYPE page, BUTTONTYPE button, GameObject obj)
	{
		switch (page)
		{
		case PAGETYPE.GUNGNIR:
			OpenPage();
			gungnirObj = AddPage("PnlGungnir");
			gungnirObj.GetComponent<PnlGungnir>().Init(this, shopJson);
			break;
		case PAGETYPE.LUCKY_AEGIS:
			OpenPage();
			AddPage("PnlLucky_Ageis").GetComponent<PnlLucky_Ageis>().Init(this);
			break;
		case PAGETYPE.PACK:
			if (pageObj != null) Destroy(pageObj);
			pageObj = AddPage("PnlPack");
			pageObj.GetComponent<PnlPack>().Init(this, gungnirObj);
			break;
		case PAGETYPE.GUNGRIR_OPEN:
			StartCoroutine(LoadPackCards());
			break;
		case PAGETYPE.GUNGRIR_SKIP:
			cutF = true;
			AddPage("PnlBuyCardSkipDialog").GetComponent<PnlBuyCardSkipDialog>().Init(buyCardList);
			break;
		}
	}

	// Closes the open page before another opens.
	private void OpenPage()
	{
		if (pageObj != null) Destroy(pageObj);
		if (gungnirObj != null) Destroy(gungnirObj);
		pageObj = null;
		gungnirObj = null;
		PackActive = false;
	}

	private GameObject AddPage(string name)
	{
		return NGUITools.AddChild(gameObject, Resources.Load<GameObject>(PREFAB_PATH + name));
	}

	public GameObject AddButton(BUTTONTYPE type, GameObject parent, GameObject baseObj = null)
	{
		GameObject obj = NGUITools.AddChild(parent, baseObj != null ? baseObj : buttonPrefab);
		obj.name = type.ToString();
		return obj;
	}

	public GameObject AddLbl(GameObject parent)
	{
		return NGUITools.AddChild(parent, lblPrefab);
	}

	/// <summary>What a shop button does when released (ShopButtonCallBack).</summary>
	public void OnRelease_Button(GameObject obj)
	{
		ShopButton btn = obj.GetComponent<ShopButton>();
		switch (btn.GetButtonType())
		{
		case BUTTONTYPE.GUNGNIR:
			if (btnManager.GetUsedBtn()) return;
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			Go(PAGETYPE.GUNGNIR, BUTTONTYPE.GUNGNIR, obj);
			break;
		case BUTTONTYPE.LUCKY_AEGIS:
		case BUTTONTYPE.BIT_ITEM:
			if (btnManager.GetUsedBtn()) return;
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			Go(PAGETYPE.LUCKY_AEGIS, btn.GetButtonType(), obj);
			break;
		case BUTTONTYPE.PACK_CARD:
			// An opened card shows large.
			if (PnlBuyCard.self != null && btn.GetIsOpen()) PnlBuyCard.self.SelectCardDetialSet(btn);
			break;
		case BUTTONTYPE.BACK:
			OnClickBack();
			break;
		}
	}

	/// <summary>Back: from a pack's panel to the pack list, else out of the shop.</summary>
	public void OnClickBack()
	{
		if (btnManager.GetUsedBtn()) return;
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CANCEL);
		if (PackActive && PnlPack.self != null)
		{
			PackActive = false;
			TicketDisp = false;
			PnlPack.self.OnClick_BackBtn();
			pageObj = null;
			gungnirObj.GetComponent<PnlGungnir>().ShopPartsAct();
			return;
		}
		AndroidBackButtonMgr.self.Pop();
		gotoPage("MyPage");
	}

	public void OnClick_PackButton()
	{
		Go(PAGETYPE.PACK, BUTTONTYPE.MAX, null);
	}

	/// <summary>After the bought cards' list closes: back on the pack's panel, with what is held now.</summary>
	public void ResetBackButton()
	{
		DispTicketUpdate();
		if (PnlPack.self != null) PnlPack.self.UpdateButtonState();
	}

	//------------------------------------------------------------------ what the player holds

	public int GetPackTypeNum()
	{
		return shopJson["data"]["packs"].Count;
	}

	public int GetPackTicketNum(int pack)
	{
		return (int)shopJson["data"]["packs"][pack]["ticket"];
	}

	/// <summary>The packs left in pack's sealed box.</summary>
	public int GetSeelPackInBoxNum(int pack)
	{
		return (int)shopJson["data"]["packs"][pack]["seel_pack_in_box"];
	}

	public bool CanBuyBox(int pack)
	{
		return (int)shopJson["data"]["packs"][pack]["can_buy_box"] != 0;
	}

	/// <summary>The box ticket of pack number pack.</summary>
	public static int GetBoxTicketId(int pack)
	{
		return pack + 1;
	}

	public BoxTicketData GetBoxTicketData(int id)
	{
		return boxTicketList.Find(b => b.id == id);
	}

	public int GetBoxTicketNum(int pack)
	{
		BoxTicketData data = GetBoxTicketData(GetBoxTicketId(pack));
		return (data == null) ? 0 : data.item_num;
	}

	public void DispTicketUpdate()
	{
		lblTicketNum.text = GetPackTicketNum(SelectPack).ToString();
	}

	/// <summary>Fetches the ticket counts again (after a payment); MoneyF holds until they are in.</summary>
	public void TicketUpdate()
	{
		MoneyF = true;
		StartCoroutine(TicketUpdateCoroutine());
	}

	private IEnumerator TicketUpdateCoroutine()
	{
		yield return StartCoroutine(LoadShopInfo());
		DispTicketUpdate();
		MoneyF = false;
	}

	/// <summary>Fetches the payment state and the time sale again; _remnantF holds until they are in.</summary>
	public void UpdataPayment()
	{
		_remnantF = true;
		StartCoroutine(UpdataPaymentCoroutine());
	}

	private IEnumerator UpdataPaymentCoroutine()
	{
		yield return StartCoroutine(LoadPayment());
		yield return StartCoroutine(LoadShopInfo());
		_remnantF = false;
	}

	//------------------------------------------------------------------ buying

	public void OnClick_PackNEURO1(int num)
	{
		StartCoroutine(Buy(BUYTYPE.NEURO, num));
	}

	public void OnClick_PackTICKETO1(int num)
	{
		StartCoroutine(Buy(BUYTYPE.TICKET_ONE, num));
	}

	/// <summary>Opens num packs of the sealed box with a box ticket.</summary>
	public void OnClick_PackBoxTICKET(int num)
	{
		StartCoroutine(Buy(BUYTYPE.MANY_ONE, num));
	}

	/// <summary>Opens a new box of num packs with a box ticket.</summary>
	public void OnClick_PackBoxTICKET02(int num)
	{
		StartCoroutine(Buy(BUYTYPE.MANY_ONE, num, true));
	}

	/// <summary>
	/// Buys num packs of the selected pack and opens them on the server (SHOP_PACK_BUY, then
	/// SHOP_PACK_OPEN for the cards), then shows them being opened.
	/// </summary>
	private IEnumerator Buy(BUYTYPE type, int num, bool newBox = false)
	{
		btnManager.SetUsedBtn(true);
		PnlLoadingShort.self.LoadStart();
		string pack = (SelectPack + 1).ToString();
		Dictionary<string, string> post = new Dictionary<string, string>()
		{
			{ "p", pack },
			{ "t", ((int)type).ToString() },
			{ "n", num.ToString() },
			{ "box", newBox ? "1" : "0" },
		};
		yield return StartCoroutine(Post(ConnectConfig.ApiType.SHOP_PACK_BUY, post));
		yield return StartCoroutine(Post(ConnectConfig.ApiType.SHOP_PACK_OPEN, new Dictionary<string, string>() { { "p", pack } }));

		ClearCardData();
		CardDataClear();
		JsonData cards = jsonData["data"]["cards"];
		for (int i = 0; i < cards.Count; i++)
		{
			BuyCardData card = new BuyCardData();
			card.Id = (int)cards[i]["id"];
			card.rareType = (int)cards[i]["rare"];
			card.NewCard = (int)cards[i]["new"];
			card.Count = 1;
			buyCardList.Add(card);
		}
		AllOpen = false;
		cutF = false;

		m_PageBaseMenuControl.LoadUserDataStart();
		while (m_PageBaseMenuControl.LoadUserDataEnd()) yield return null;
		yield return StartCoroutine(LoadShopInfo());
		DispTicketUpdate();
		PnlLoadingShort.self.LoadEnd();

		GameObject buyCard = AddPage("PnlBuyCard");
		buyCard.GetComponent<PnlBuyCard>().Init(this, type, PnlPack.self.GetTexPack(), cards.Count / PACK_CARD_MAX);
	}

	public int GetPackCardMax()
	{
		return PACK_CARD_MAX;
	}

	public bool GetLoadEnd()
	{
		return loadEnd;
	}

	/// <summary>The opening was skipped: the cards need not be turned one by one.</summary>
	public bool GetCutF()
	{
		return cutF;
	}

	/// <summary>The cards loaded for opening so far, seven a pack.</summary>
	public List<ShopData.CARDDATA> GetSaveCardData()
	{
		return saveCardDatas;
	}

	/// <summary>Loads the next pack's cards (picture, rarity, effects) into the saved card data.</summary>
	private IEnumerator LoadPackCards()
	{
		loadEnd = false;
		int start = saveCardDatas.Count;
		for (int i = start; i < start + PACK_CARD_MAX && i < buyCardList.Count; i++)
		{
			BuyCardData card = buyCardList[i];
			string assetName = card.Id.ToString();
			DownLoadManager.self.SetResource(assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX);
			DownLoadManager.self.LoadStart();
			while (!DownLoadManager.self.GetLoadEnd()) yield return null;
			Texture tex = DownLoadManager.self.GetTexture(assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX);
			card.mainTex = tex;
			card.EffectBg = GetRareEffect((ShopData.RARETYPE)card.rareType);

			ShopData.CARDDATA data = default(ShopData.CARDDATA);
			data.assetName_ = assetName;
			data.cardTex_ = tex;
			data.backTex_ = backTex;
			data.rareType_ = (ShopData.RARETYPE)card.rareType;
			data.newCard = card.NewCard;
			data.getType_ = (card.NewCard == 1) ? ShopData.GETTYPE.NEW : ShopData.GETTYPE.NONE;
			data.effectBackObj = card.EffectBg;
			saveCardDatas.Add(data);
		}
		loadEnd = true;
	}

	private GameObject GetRareEffect(ShopData.RARETYPE rare)
	{
		switch (rare)
		{
		case ShopData.RARETYPE.RARE: return GetEffectObj(CARDEFFECT.BG_RARE);
		case ShopData.RARETYPE.SUPERARE: return GetEffectObj(CARDEFFECT.BG_SUPERRARE);
		case ShopData.RARETYPE.GAMECHANGER: return GetEffectObj(CARDEFFECT.BG_GAMECHANGER);
		}
		return null;
	}

	/// <summary>The effect's prefab, loaded once.</summary>
	public GameObject GetEffectObj(CARDEFFECT effect)
	{
		GameObject obj;
		if (!effectResDic.TryGetValue(effect, out obj) || obj == null)
		{
			obj = Resources.Load<GameObject>(PREFAB_PATH + "Effect/" + effectNameDic[effect]);
			effectResDic[effect] = obj;
		}
		return obj;
	}

	/// <summary>Drops the cards loaded for opening.</summary>
	public void CardDataClear()
	{
		saveCardDatas.Clear();
	}

	/// <summary>Drops the cards of the last purchase.</summary>
	public void ClearCardData()
	{
		buyCardList.Clear();
	}
}
