/*
 * Shows the purchase options for the pack chosen in the shop. Start registers the dialog as the
 * static instance and on the Android back-button stack, and sets the title texture and single-pack
 * price from PnlShopControl.self. Each price button maps the selected pack index to a PACKTYPE;
 * OnCkickBuy then finds the matching store entry, and InstantiateDialog opens a confirmation
 * dialog beside this one. Closing pops the back-button entry, re-enables the PnlPack buttons and
 * destroys the dialog.
 */
using UnityEngine;

public class PnlMoneySelectDialog : MonoBehaviour
{
    public static PnlMoneySelectDialog self;

    [SerializeField]
    private UILabel BuySinglePackValue;

    //デイリーパックのエフェクト
    [SerializeField]
    private GameObject DayPackSaleEffect;

    [SerializeField]
    private UITexture PackTitle;

    private AudioClip seClip;

    void Start()
    {
        self = this;
        // OnClickClose is registered by name, so the back button closes this dialog the same way
        // the close button does.
        AndroidBackButtonMgr.self.Push(this, "OnClickClose");

        if( PnlShopControl.self != null )
        {
            PackTitle.mainTexture = PnlShopControl.self.TitleTex[PnlShopControl.self.SelectPack];
        }

        bool DayPack_ = PnlShopControl.self.IsDayPackSale;

        DayPackSaleEffect.SetActive(DayPack_);

        // The daily sale only switches the single-pack price label between 120 and 240.
        BuySinglePackValue.text = DayPack_ ? ( "¥      " + "120") : ("¥      " + "240");
    }

	void OnDestroy()
	{
		// Clears the static reference so it never points at a destroyed dialog.
		self = null;
	}

    public void OnClickClose()
    {
        AndroidBackButtonMgr.self.Pop();
        //ここからSE鳴らす
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);

        //ボタンのコライダーをオン
        PnlPack.self.ActiveButtonCollder(true);

        Destroy(this.gameObject);
    }

    public void OnClick240()
    {
        // Pack indices outside 0 to 2 keep this default, the first pack's type; the other price
        // buttons fall back the same way.
        PnlShopControl.PACKTYPE packtype = PnlShopControl.PACKTYPE.A1_240;

        // Only the single-pack button switches to the sale types; the larger bundles ignore
        // IsDayPackSale.
        if ( PnlShopControl.self.IsDayPackSale == false)
        {
            switch (PnlShopControl.self.SelectPack)
            {
                case 0:
                    packtype = PnlShopControl.PACKTYPE.A1_240;
                    break;
                case 1:
                    packtype = PnlShopControl.PACKTYPE.A2_240;
                    break;
                case 2:
                    packtype = PnlShopControl.PACKTYPE.A3_240;
                    break;
            }
        }
        else
        {
            switch (PnlShopControl.self.SelectPack)
            {
                case 0:
                    packtype = PnlShopControl.PACKTYPE.A1_DayPackSale;
                    break;
                case 1:
                    packtype = PnlShopControl.PACKTYPE.A2_DayPackSale;
                    break;
                case 2:
                    packtype = PnlShopControl.PACKTYPE.A3_DayPackSale;
                    break;
            }
        }
        
        // The first argument is the number of packs in the bundle, from 1 here up to 5 for
        // OnClick1200.
        OnCkickBuy(1, packtype);
    }
    public void OnClick480()
    {
        PnlShopControl.PACKTYPE packtype = PnlShopControl.PACKTYPE.A1_480;

        switch (PnlShopControl.self.SelectPack)
        {
            case 0:
                packtype = PnlShopControl.PACKTYPE.A1_480;
                break;
            case 1:
                packtype = PnlShopControl.PACKTYPE.A2_480;
                break;
            case 2:
                packtype = PnlShopControl.PACKTYPE.A3_480;
                break;
        }
        OnCkickBuy(2, packtype);
    }
    public void OnClick720()
    {
        PnlShopControl.PACKTYPE packtype = PnlShopControl.PACKTYPE.A1_720;

        switch (PnlShopControl.self.SelectPack)
        {
            case 0:
                packtype = PnlShopControl.PACKTYPE.A1_720;
                break;
            case 1:
                packtype = PnlShopControl.PACKTYPE.A2_720;
                break;
            case 2:
                packtype = PnlShopControl.PACKTYPE.A3_720;
                break;
        }
        OnCkickBuy(3, packtype);
    }
    public void OnClick960()
    {
        PnlShopControl.PACKTYPE packtype = PnlShopControl.PACKTYPE.A1_960;

        switch (PnlShopControl.self.SelectPack)
        {
            case 0:
                packtype = PnlShopControl.PACKTYPE.A1_960;
                break;
            case 1:
                packtype = PnlShopControl.PACKTYPE.A2_960;
                break;
            case 2:
                packtype = PnlShopControl.PACKTYPE.A3_960;
                break;
        }
        OnCkickBuy(4, packtype);
    }
    public void OnClick1200()
    {
        PnlShopControl.PACKTYPE packtype = PnlShopControl.PACKTYPE.A1_1200;

        switch (PnlShopControl.self.SelectPack)
        {
            case 0:
                packtype = PnlShopControl.PACKTYPE.A1_1200;
                break;
            case 1:
                packtype = PnlShopControl.PACKTYPE.A2_1200;
                break;
            case 2:
                packtype = PnlShopControl.PACKTYPE.A3_1200;
                break;
        }
        OnCkickBuy(5, packtype);
    }
    void OnCkickBuy(int packnum, PnlShopControl.PACKTYPE pack)
    {
        //ここからSE鳴らす
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

        //経路の長い道を通って検索
        for (int i = 0; i < PnlShopControl.self._StoreData.Count; i++)
        {
            // A linear search over the store entries for the store id mapped from the pack type.
            // The dictionary indexer throws if the type has no entry, and every matching entry
            // opens its own dialog.
            if (PnlShopControl.self._StoreData[i].store_id == PnlShopControl.self.packStoreDic[pack])
            {
                InstantiateDialog(PnlShopControl.self._StoreData[i].pay_num, packnum, PnlShopControl.self._StoreData[i].item_code);
            }
        }
    }
    void InstantiateDialog(int num = 0, int pack = 0, string item_code = "")
    {
        // The prefab is loaded from Resources on each purchase tap.
        GameObject obj = Resources.Load("Prefabs/SceneMenu/Shop/PnlConfirmationDialog") as GameObject;
        obj = Instantiate(obj) as GameObject;

        // Parenting to this dialog's parent makes the confirmation a sibling, so it stays when
        // this dialog is destroyed.
        obj.transform.parent = this.transform.parent;

        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        // Passes the store price, the bundle count, the item code and this dialog's object; the
        // zero arguments are fixed.
        obj.GetComponent<PnlConfirmationDialog>().Init(num, 0, pack, 0, true , item_code, this.gameObject);
    }
}
