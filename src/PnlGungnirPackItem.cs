/*
 * Shows one pack in the shop carousel and runs its buy-button effect. PnlGungnir clones it and
 * calls Init with a GungnirData, then later calls SetPackTicketNum and StartButtonEffect. Init
 * records the resting positions of the ShopAct tweens so ReturnTween can send them back. A tap on
 * the centered item stores the pack index in PnlShopControl.self, slides its parts out and stops
 * the effect, while a tap on any other item just centers it. FrameStart feeds a looping eased
 * value to the button material's _Flip property.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PnlGungnirPackItem : MonoBehaviour {

    enum ShopParts
    {
        ShopLeft,
        ShopRight
    }

    [SerializeField]
    private UITexture PackTex;

    [SerializeField]
    private UITexture TitleTex;

    [SerializeField]
    private UITexture TexPackTicket;

    //切符の入っている箱の画像
    [SerializeField]
    private UITexture TexBoxTicket;

    //パックの絵を描いた画像
    [SerializeField]
    private UITexture PackIllust;

    [SerializeField]
    private UILabel PackTicketNum;

    [SerializeField]
    private UILabel BoxTicketNum;

    [SerializeField]
    private UILabel PackDescription;

    [SerializeField]
    private MeshRenderer BuyButton;

    [SerializeField]
    private TweenPosition[] ShopAct;

    [SerializeField]
    private Transform[] ShopActTarget;

    [SerializeField]
    private UITexture[] TicketFlame;

    [SerializeField]
    private UISprite NamePlate;

    [SerializeField]
    private UILabel PackNumber;

    [SerializeField]
    private UILabel lblExplanatoryText;


    //元に戻す位置
    List<Vector3> ShopActBase = new List<Vector3>();

    /// <summary>
    /// The owning panel, used to recenter on this item and to hide the panel when the outgoing
    /// tween ends.
    /// </summary>
    PnlGungnir pnlGung;

    [HideInInspector]
    public GungnirData data = new GungnirData();


    /// <summary>
    /// Holds the handle of the most recent FrameStart loop, which is stopped when the pack is
    /// chosen.
    /// </summary>
    Coroutine cor;

    float frameRateEasing = 0.0f;
    /// <summary>
    /// Set by PnlGungnir.OnGridCenter so that only the centered item treats a tap as a purchase.
    /// </summary>
    bool clickF = false;
    public bool ClickF
    {
        set
        {
            clickF = value;
        }
        get
        {
            return clickF;
        }
    }
    public int SetRenderQueue
    {
        set
        {
            // Reading material gives this renderer its own material instance, so the queue and
            // _Flip changes stay per item.
            BuyButton.material.renderQueue = value;
        }
    }
    void OnDestroy()
    {
        BuyButton.material = null;
    }

    public void Init( PnlGungnir Gung , GungnirData _data = null)
    {
        PackTex.mainTexture = _data.PackTex;
        TitleTex.mainTexture = _data.TitleTex;
        PackIllust.mainTexture = _data.PackIllust;
        TicketFlame[0].mainTexture = _data.PackTicketTex;
        TicketFlame[1].mainTexture = _data.BoxTicketTex;
        lblExplanatoryText.text = _data.PackDescription;

        pnlGung = Gung;
        data = _data;

        clickF = true;

        // A value of -1 makes the material use its shader's render queue until the item is
        // centered.
        SetRenderQueue = -1;

        BuyButton.gameObject.SetActive(true);

        
        // Resting positions are captured once, index for index with ShopAct, and ReturnTween
        // relies on this pairing.
        for (int i = 0; i < ShopAct.Length; i++)
        {
            ShopActBase.Add(ShopAct[i].transform.localPosition);
        }
        
        

        StartButtonEffect();

        // The name is the pack index given by PnlGungnir and chooses the name plate and label
        // below; indices above 2 fall to the default plate.
        int val = int.Parse(this.name);

        switch (val)
        {
            case 0:
                NamePlate.spriteName = "counter_02";
                PackNumber.text = "第一弾スタンダードパック";
                break;
            case 1:
                NamePlate.spriteName = "counter_03";
                PackNumber.text = "第二弾スタンダードパック";
                break;
            case 2:
                NamePlate.spriteName = "counter_04";
                PackNumber.text = "第三弾スタンダードパック";
                break;
            default:
                NamePlate.spriteName = "counter_01";
                PackNumber.text = "default";
                break;
        }
    }

    /// <summary>
    /// TweenのQuartにロジック改良したイージング
    /// </summary>
    float GetEasing(float start_,float end_,float nowTime_,float endTime_)
    {
        float easingVal_ = 0.0f;

        // Time past endTime_ is clamped, so the result stops at its final value.
        nowTime_ = (nowTime_ >= endTime_) ? endTime_ : nowTime_;

        float timeRate_ = nowTime_ / endTime_;
        timeRate_ -= 1.0f;
        // This is a quartic ease-out where end_ is the amount added to start_. With start 0, end 1
        // and half the time gone, timeRate_ is -0.5 and its fourth power is 0.0625, giving 0.9375;
        // at full time the result is exactly start_ + end_.
        easingVal_ = -end_ * (timeRate_ * timeRate_ * timeRate_ * timeRate_ - 1f) + start_;

        return easingVal_;
    }
    IEnumerator FrameStart()
    {
        // Using unscaled real time keeps the effect running when the time scale changes.
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 1.0f;
        float rate_ = 0;

        bool isRate_Gc_ = true;
        int count_Gc_ = 0;

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = GetEasing(0, 1, nowTime_, limitTime_);

            // Cycles alternate: one second easing from 0 to 1, then one second where
            // frameRateEasing holds at 1 while rate_ climbs again unused, and so on.
            if (isRate_Gc_)
            {
                frameRateEasing = rate_;
            }

            if (rate_ >= 1)
            {
                count_Gc_++;
                // count_Gc_ reaches 1 on its first increment, so the flag flips every time a cycle
                // completes.
                if (count_Gc_ >= 1)
                {
                    count_Gc_ = 0;
                    isRate_Gc_ = !isRate_Gc_;
                }
            }

            if( rate_ >= 1)
            {
                // Restarts the one-second cycle.
                startTime_ = Time.realtimeSinceStartup;
            }

            BuyButton.material.SetFloat("_Flip", frameRateEasing);

            yield return null;
        }
    }

	void SetParts()
	{
        PackTex.mainTexture = data.PackTex;
        TitleTex.mainTexture = data.TitleTex;
	}

	void PartsTween(TweenPosition tp, Vector3 Target, bool FinishedF = false)
	{
		tp.from = tp.transform.localPosition;
		tp.to = Target;
		tp.enabled = true;
		tp.ResetToBeginning();

		// The finish handler is removed first so that a tween reused by ReturnTween does not keep
		// hiding the panel from an earlier selection.
		EventDelegate.Remove(tp.onFinished, ShopFinished);

		if ( FinishedF)
		{
			EventDelegate.Set(tp.onFinished, ShopFinished);
		}
	}

	public void ReturnTween()
	{
		for (int i = 0; i < ShopAct.Length; i++)
		{
			PartsTween(ShopAct[i], ShopActBase[i]);
		}
	}

	void ShopFinished()
	{
		// Hides the whole carousel panel once the outgoing tween of a selection ends.
		pnlGung.gameObject.SetActive(false);
	}

    public void StartButtonEffect()
    {
        // Each call starts another loop, and only the latest handle is kept in cor.
        cor = StartCoroutine(FrameStart());
    }

    //外部呼び出し用関数
    public void SetPackTicketNum(int packTicketNum , BoxTicketData box = null )
    {
        data.PackTicketNum = packTicketNum;
        data.BoxData = box;

        PackTicketNum.text = data.PackTicketNum.ToString();

        // A missing box entry shows 0.
        BoxTicketNum.text = ( data.BoxData == null) ? "0" : data.BoxData.item_num.ToString();
        PnlShopControl.self.lblTicketNum.text = data.PackTicketNum.ToString();
    }

    public void OnClick_PackButton()
    {
        // GetUsedBtn on the shop's button manager blocks both actions while another button is in
        // use.
        if (ClickF && !PnlShopControl.self.btnManager.GetUsedBtn() )
        {
            //ここからSE鳴らす
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);

            PnlShopControl.self.SelectPack = int.Parse(this.name);

            PnlShopControl.self.DispTicketUpdate();

            // Only the first part's tween carries the finish handler, so the panel hides once,
            // when that tween ends.
            PartsTween(ShopAct[0], ShopActTarget[0].localPosition, true);
            PartsTween(ShopAct[1], ShopActTarget[1].localPosition);


            PnlShopControl.self.OnClick_PackButton();

            PnlShopControl.self.PackTicketTex = TicketFlame[0].mainTexture;
            PnlShopControl.self.BoxTicketTex = TicketFlame[1].mainTexture;

            if (cor != null)
            {
                StopCoroutine(cor);
                cor = null;
            }
        }
        else if (!ClickF && !PnlShopControl.self.btnManager.GetUsedBtn() )
        {
            // An item that is not centered is scrolled to the middle instead of being bought.
            pnlGung.GetCenterChild.CenterOn(this.transform);
        }

        Debug.Log("object name :" + this.name);
    }
}
