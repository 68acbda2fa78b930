/*
 * Drives a horizontally scrolling shop panel of card packs. Init opens the window, then WindowOpen
 * waits for the window tween to finish. PackLoad then clones one PnlGungnirPackItem per pack from
 * a template, fills it from PnlShopControl.self and this panel's textures, and centers the last
 * one. ScrollObjectCount tracks the centered index: OnGridCenter sets it when the grid centers a
 * child, and the arrow handlers and mouse swipes in Update step it and recenter. Clone names are
 * their indices, and both this class and the items parse them back, so they must stay numeric.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class PnlGungnir : MonoBehaviour {

    enum AROOW
    {
        LEFT,
        RIGHT
    }

	public enum WINDOW
	{
		OPEN,
		CLOSE,
		LOAD
	}

    public UICenterOnChild GetCenterChild
    {
        get
        {
            return CenterChild;
        }
    }

    [SerializeField]
    private ShopWindow window;

    [SerializeField]
    private UIScrollView scView;

    [SerializeField]
    private UIGrid Grid;

    [SerializeField]
    private UICenterOnChild CenterChild;

    [SerializeField]
    private GameObject PackObject;

    [SerializeField]
    private UISprite[] Arrow;

    [SerializeField]
    private Texture[] ShopBanner;

    [SerializeField]
    private Texture[] TicketTex;

    //外部からアクセス
    [HideInInspector]
    public List<PnlGungnirPackItem> PackList = new List<PnlGungnirPackItem>();

    [SerializeField]
    private TweenPosition WindowTween;

    public void Init(PnlShopControl shopControl_, JsonData data)
    {
        WindowState(WINDOW.OPEN);
    }

    int ScrollObjectCount = 0;

    bool InitPos = false;

    float StartPos = 0.0f;
    float EndPos = 0.0f;

    const float FrickLength = 30f;

    void Update()
    {
        // The press position is latched once per drag, and InitPos stops later held frames from
        // overwriting it.
        if (Input.GetMouseButton(0) && !InitPos)
        {
            StartPos = Input.mousePosition.x;
            InitPos = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            InitPos = false;
            EndPos = Input.mousePosition.x;

            // The difference is positive when the pointer moved left. For example, pressing at x
            // 500 and releasing at 420 gives 80, which passes the 30-pixel threshold and steps
            // right; a move within 30 pixels either way does nothing.
            float sa = StartPos - EndPos;

            if (sa > FrickLength)
            {
                OnClickRightArrow();
            }
            else if (sa < -FrickLength)
            {
                OnClickLeftArrow();
            }
        }
    }

	IEnumerator WindowOpen()
	{
		window.Init(Vector3.one);

		//tweenが切れるまで
		while (!window.GetMoveEnd())
		{
			yield return null;
		}

		yield return StartCoroutine(PackLoad());
	}

	//コルーチンで実行
	IEnumerator PackLoad()
	{
        //パック数分だけ生成
        int packMax_ = PnlShopControl.self.GetPackTypeNum();

        // The handler is hooked before any CenterOn call, so centering during and after loading
        // reaches OnGridCenter.
        CenterChild.onCenter = OnGridCenter;

        for(int i = 0; i < packMax_; i++)
        {
            GungnirData _data = new GungnirData();

            GameObject obj = Instantiate(PackObject);
            // Parenting the clone beside the template puts it under the same grid, which
            // Reposition lays out after the loop.
            obj.transform.parent = PackObject.transform.parent;
            obj.transform.localScale = Vector3.one;
            
            // The index used as the name is how OnGridCenter, PnlGungnirPackItem.Init and the
            // item's click handler recover this pack's position.
            obj.name = i.ToString();

            _data.PackTicketNum = PnlShopControl.self.GetPackTicketNum(i);
            _data.PackTex = PnlShopControl.self.PackTex[i];
            _data.TitleTex = PnlShopControl.self.TitleTex[i];
            _data.PackIllust = ShopBanner[i];
            // TicketTex holds two textures per pack, the pack ticket then the box ticket, so pack
            // 1 uses entries 2 and 3. ShopBanner and the shop control's PackTex and TitleTex also
            // need at least packMax_ entries.
            _data.PackTicketTex = TicketTex[(i * 2)];
            _data.BoxTicketTex = TicketTex[(i * 2) + 1];

            int ticketId = -1;

            switch (i)
            {
                case 0:
                    _data.PackDescription = "様々なデッキの核となる強力カードを収録！\n１パック７枚入り、全１３３種類！";
                    ticketId = 1;
                    break;
                case 1:
                    _data.PackDescription = "ソウルを使った新たな戦略！その魂で勝利を掴め！\n１パック７枚入り、全６０種類！";
                    ticketId = 2;
                    break;
                case 2:
                    _data.PackDescription = "起動せよ！新たなる力！運命を己で導け！\n１パック７枚入り、全１００種類！";
                    ticketId = 3;
                    break;
                // Packs beyond the third get an empty description and keep ticketId -1 for the box
                // lookup below.
                default:
                    _data.PackDescription = string.Empty;
                    break;
            }

            _data.BoxData = PnlShopControl.self.GetBoxTicketData(ticketId);
            obj.GetComponent<PnlGungnirPackItem>().Init(this, _data);

            PackList.Add(obj.GetComponent<PnlGungnirPackItem>());
        }

        Grid.Reposition();

        scView.ResetPosition();

		// The view starts with the last pack centered.
		GetCenterChild.CenterOn(PackList[PackList.Count - 1].transform);

        // The template is destroyed only after every clone has been made from it.
        Destroy(PackObject);

        // Ticket counts are filled in here, once the list is complete; UpdateTicket also restarts
        // each item's button effect.
        UpdateTicket();

        // The loading screen is ended half a second after the packs are in place.
        yield return new WaitForSeconds(0.5f);

        PnlLoading.self.LoadEnd();
	}

	public void WindowState( WINDOW window_ )
	{
		switch (window_)
		{
			case WINDOW.OPEN:
				StartCoroutine(WindowOpen());
				break;
			case WINDOW.CLOSE:

				break;
			case WINDOW.LOAD:

				break;
		}
	}

    public void OnGridCenter( GameObject obj)
    {
        // The index comes from the clone's name set in PackLoad.
        ScrollObjectCount = int.Parse(obj.name);

        for (int i = 0; i < PackList.Count; i++)
        {
            // Only the centered item keeps ClickF, so tapping it opens the pack while tapping any
            // other item just centers it.
            PackList[i].ClickF = false;
        }

        obj.GetComponent<PnlGungnirPackItem>().ClickF = true;
        obj.GetComponent<PnlGungnirPackItem>().SetRenderQueue = 3015;

        // The first arrow gets shop_arrow_02 when the first pack is centered and the second arrow
        // gets it when the last is; both show shop_arrow_01 in between. With a single pack, the
        // first branch wins.
        if( int.Parse(obj.name) == 0 )
        {
            Arrow[0].spriteName = "shop_arrow_02";
            Arrow[0].GetComponent<UIButton>().normalSprite = "shop_arrow_02";

            Arrow[1].spriteName = "shop_arrow_01";
            Arrow[1].GetComponent<UIButton>().normalSprite = "shop_arrow_01";
        }
        else if( int.Parse(obj.name) == (PackList.Count - 1))
        {
            Arrow[0].spriteName = "shop_arrow_01";
            Arrow[0].GetComponent<UIButton>().normalSprite = "shop_arrow_01";

            Arrow[1].spriteName = "shop_arrow_02";
            Arrow[1].GetComponent<UIButton>().normalSprite = "shop_arrow_02";
        }
        else
        {
            Arrow[0].spriteName = "shop_arrow_01";
            Arrow[0].GetComponent<UIButton>().normalSprite = "shop_arrow_01";

            Arrow[1].spriteName = "shop_arrow_01";
            Arrow[1].GetComponent<UIButton>().normalSprite = "shop_arrow_01";
        }
    }

    public void UpdateTicket()
    {
        int count = 0;
        foreach( PnlGungnirPackItem pack in PackList)
        {
            BoxTicketData data = null;
            int WindowPackType = -1;

            // Box ticket ids come from the static mapping by list position, and pack ticket counts
            // are looked up by that same position.
            WindowPackType = PnlShopControl.GetBoxTicketId(count);
            data = PnlShopControl.self.GetBoxTicketData(WindowPackType);
            
            // Each call also writes the shop control's shared ticket label, so after the loop it
            // shows the last pack's count.
            pack.SetPackTicketNum(PnlShopControl.self.GetPackTicketNum(count), data);
            pack.StartButtonEffect();
            count++;
        }
    }

    public void OnFinish_WindowClose()
    {
        Destroy(gameObject);
    }

	public void ShopPartsAct()
	{
		// Returns the parts of the pack whose index OnClick_PackButton stored in SelectPack.
		PackList[PnlShopControl.self.SelectPack].ReturnTween();
	}

    void Scroll(float delta)
    {
        scView.Scroll(delta);
    }

    public void OnClickLeftArrow()
    {
        // The index is clamped at 0. The sound plays only when the index actually changes, but the
        // current pack is recentered either way.
        if (ScrollObjectCount > 0)
        {
            ScrollObjectCount--;
            //ここからSE鳴らす
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
        }
        GetCenterChild.CenterOn(PackList[ScrollObjectCount].transform);
    }
    public void OnClickRightArrow()
    {
        // Works like the left arrow, but clamped at the last index.
        if (ScrollObjectCount < PackList.Count - 1)
        {
            ScrollObjectCount++;
            //ここからSE鳴らす
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
        }
        GetCenterChild.CenterOn(PackList[ScrollObjectCount].transform);
    }
}
