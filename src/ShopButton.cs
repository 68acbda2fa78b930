/*
 * Drives one shop button or pack-opening card through tweened movement states on top of BtnBase.
 * Init stores the shop and button types, works out start and end positions, and hands the chosen
 * BTNMOVE to SetTween. SetTween disables the collider and UIButton, then starts the coroutine for
 * that state. Most coroutines turn input back on through EndTweenPos and clear cor, which is what
 * GetMoveEnd reads. For BUY_CARD buttons, Update polls mouse raycasts in the wait state, and its
 * hit flag lets PuckBuy_Card_Wait flip the linked EffectShopCard. SetCardData builds the effect
 * children and SetShopCard links that card, so the pack sequences need both called first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
[ExecuteInEditMode]
public class ShopButton : BtnBase
{
    /// <summary>
    /// START and END index the btn_Pos, btn_Alpha, btn_Euler and btn_Scale arrays, and MAX sizes
    /// each of them to two entries.
    /// </summary>
    public enum BUTTONPOS
    {
        START,
        END,

        MAX
    }

    //ボタンの種類。
    public enum BUTTONTYPE
    {
        NORMAL,
        CARD,
        BUY_CARD,
    }

    /// <summary>
    /// Each value except MAX picks one coroutine in SetTween; MAX matches no case and starts
    /// nothing. Update also checks for PUCKBUY_CARD_WAIT.
    /// </summary>
    public enum BTNMOVE
    {
        SLIDE_IN,
        SLIDE_OUT,

        PUCKBUY_PUCK_CENTER,
        PUCKBUY_CARD_IN,
        PUCKBUY_CARD_SLIDE_2,
        PUCKBUY_CARD_SLIDE,
        PUCKBUY_CARD_WAIT,
        PUCKBUY_CARD_SLIDE_OPEN,
        PUCKBUY_CARD_SLIDE_OUT,
        DETIAL_IN,
        DETIAL_OUT,

        MAX
    }
    public enum BUTTONCOLOR
    {
        GREEN,
    }

    /// <summary>
    /// Indexes effectObj. BG is picked at random by rarity from the card's back-effect prefabs;
    /// BG_UNDERSIDE comes from the underside prefab.
    /// </summary>
    public enum EFFECT
    {
        BG,
        BG_UNDERSIDE,
        MAX
    }

    [Header("以下ShopButton内の変数部分--------------")]
    [SerializeField]
    private UIButton btnBase = null;

    [SerializeField]
    private BoxCollider collBase = null;

    [SerializeField]
    private TweenPosition btnTweenpos = null;
    [SerializeField]
    private TweenAlpha btnTweenAlpha = null;

    [SerializeField]
    private GameObject PanelDetail;
    [SerializeField]
    private GameObject DetailCard;

    [SerializeField]
    private UIDragScrollView scDragView = null;

    [SerializeField]
    private GameObject newCard = null;

    //ショップの種類
    private PnlShopControl.BUTTONTYPE shop_Type;
    //ボタンの種類
    private ShopButton.BUTTONTYPE btn_Type = ShopButton.BUTTONTYPE.NORMAL;
    /// <summary>
    /// Current movement state. SetTween sets it before starting the coroutine, and Update reads it
    /// to decide whether to poll for the reveal tap.
    /// </summary>
    private ShopButton.BTNMOVE btn_Move;
    private BUTTONSIZE btn_size;
    private BUTTONCOLOR btn_color = BUTTONCOLOR.GREEN;

    //Tweenさせるポジション
    private Vector3[] btn_Pos = new Vector3[(int)BUTTONPOS.MAX];
    //Tweenさせるアルファ
    private float[] btn_Alpha = new float[(int)BUTTONPOS.MAX];
    //Tweenさせる角度
    private Vector3[] btn_Euler = new Vector3[(int)BUTTONPOS.MAX];
    //Tweenさせる大きさ
    private Vector3[] btn_Scale = new Vector3[(int)BUTTONPOS.MAX];
    //コルーチン管理させるための変数
    private Coroutine cor = null;

    /// <summary>
    /// Called by OnClickButton with this gameObject; while it is null, clicks do nothing.
    /// </summary>
    private ShopButtonCallBack cb = null;

    //ボタンのtween時間
    public float baseDuration = 0.2f;
    //ボタンのtween距離
    private float baseMove = 100.0f;
    //ラジアントパーティクル
    private float baseParticalSize = 640.0f;

    //透明化するためのための変数
    private Renderer _renderer = null;
    //カードのあたり判定
    private bool isColl = false;

    //デッキが開いているか確認。
    private bool isOpen = false;

    //詳細表示中か確認。
    private bool isDetial = false;
    //生成された時のdepth値を記憶する。
    private int startDepth = 0;

    //ショップカードの表示する絵を管理する。
    private EffectShopCard shopCrad = null;
    //SE用
    private AudioClip seClip = null;
    //カードを捲る前のエフェクト
    private GameObject[] effectObj = new GameObject[(int)EFFECT.MAX];
    //アニメーションカーブ
    private UnityEngine.AnimationCurve TweenCurve = null;
    /// <summary>
    /// Instantiated candidates for the BG effect, rebuilt each time GetEffect(BG) runs;
    /// SecondSetCardEffect keeps only index 0.
    /// </summary>
    private List<GameObject> CardEffectObj = null;

    private string packType = null;
    private int buyType = 0;

    /// <summary>
    /// Stays default until SetCardData. The pack coroutines read cardTex_, rareType_ and newCard
    /// from it.
    /// </summary>
    private ShopData.CARDDATA data = default(ShopData.CARDDATA);

    private TweenRotation btnTweenRotatin = null;

    /// <summary>
    /// Scale that Detial_In stores as the start scale of the detail view.
    /// </summary>
    private Vector3 initScal = new Vector3(0.5f, 0.5f, 0.5f);

    /// <summary>
    /// Offset that SetDepth(-1) adds to startDepth to lift the card above its starting depth.
    /// </summary>
    private int baseDepth = 10;

    /// <summary>
    /// Write-only switch for this object's UITexture, so the card face can be hidden or shown
    /// without touching the shop card object.
    /// </summary>
    public bool ActiveTex
    {
        set
        {
            GetComponent<UITexture>().enabled = value;
        }
    }
    /// <summary>
    /// Cleans up what this button owns outside the normal flow: the UITexture's material and the
    /// linked shop card object, unless PuckBuy_Card_Slide_Out has already destroyed it. Unity's
    /// overloaded == makes a destroyed object compare equal to null, so the check skips it then.
    /// </summary>
    private void OnDestroy()
    {
        var a = GetComponent<UITexture>();

        if (a != null && a.material != null)
        {
            Destroy(a.material);
        }

        if (shopCrad != null)
        {
            Destroy(shopCrad.gameObject);
        }
    }
    /// <summary>
    /// ボタンのスライド初期化。
    /// </summary>
    /// <param name="shop_Type_">登録したショップの種類。</param>
    /// <param name="cb_">コールバック処理</param>
    /// <param name="endPos">スライドさせた後の場所。</param>
    /// <param name="btn_type_">スクロールできるオブジェクトかどうか。</param>
    /// <param name="btn_move_">オートスライドするかしないか。</param>
    /// <param name="size_">切り替えるサイズ</param>
    /// <param name="color_">切り替える色</param>
    /// <param name="scview_">ボタンをドラッグしてスクロールできるオブジェクト。</param>
    /// <param name="duration_">オートスライドの時間。</param>
    public void Init(PnlShopControl.BUTTONTYPE shop_Type_, ShopButtonCallBack cb_, Vector3 endPos,
        string lblText, float duration_ = 0.2f, UIScrollView scview_ = null,
        ShopButton.BUTTONTYPE btn_type_ = BUTTONTYPE.NORMAL, ShopButton.BTNMOVE btn_move_ = ShopButton.BTNMOVE.SLIDE_IN,
        BtnBase.BUTTONSIZE size_ = BUTTONSIZE.M, BtnBase.BUTTONLBLSIZE lblSize_ = BtnBase.BUTTONLBLSIZE.M, BUTTONCOLOR color_ = BUTTONCOLOR.GREEN, BUTTONALIGMENT aligment_ = BUTTONALIGMENT.CENTER)
    {
        // Every flag is reset so a reused button starts from a clean state.
        shop_Type = shop_Type_;
        btn_Type = btn_type_;
        btn_Move = btn_move_;
        cor = null;
        isColl = false;
        isOpen = false;
        isDetial = false;

        //スライドインさせるかどうかの判定。
        if (btn_move_ == BTNMOVE.SLIDE_IN)
        {
            //ボタンをスライドインさせるときにスライドさせたい場所(start)、スライドを終わりにさせる場所(end)の設定。
            SetTweenPos(BUTTONPOS.START, endPos + Vector3.right * baseMove);
            // Example with baseMove 100: endPos (0, 50, 0) gives START (100, 50, 0) and END (0,
            // 50, 0), so the button slides in from 100 units to the right.
            SetTweenPos(BUTTONPOS.END, endPos);
        }
        else
        {
            // For any other move START and END are equal, so a tween that reads them here does not
            // move until they are set again.
            SetTweenPos(BUTTONPOS.START, endPos);
            SetTweenPos(BUTTONPOS.END, endPos);
        }

        //ボタンをスライドインさせるときの透明値を設定。
        btn_Alpha[0] = 0.0f;
        // Alpha goes 0 to 1 from START to END; SLIDE_OUT plays these two values in reverse.
        btn_Alpha[1] = 1.0f;

        //ボタンのドラッグ設定。
        SetDragScroll(scview_);
        //TWeenの時間をセット
        baseDuration = duration_;
        // SetTween gets only the move, so its own duration_ stays 0.2. The slide coroutines use
        // baseDuration instead, which was just set from Init's duration_. The coroutine's set-up
        // runs right away, before the size and text set-up and before cb is assigned.
        SetTween(btn_move_);

        //ボタンのサイズ、テキストを設定。
        if (size_ != BUTTONSIZE.MAX)
        {
            // Passing BUTTONSIZE.MAX skips the BtnBase set-up, and Update likewise skips
            // base.Update while m_ButtonSize is MAX.
            Init_(true, size_, lblText, aligment_, lblSize_);
        }

        if (GetComponent<TweenPosition>() != null)
        {
            // Keeps the curve of this object's TweenPosition, which PuckBuy_Card_Slide_Out puts
            // back onto btnTweenpos.
            TweenCurve = GetComponent<TweenPosition>().animationCurve;
        }

        // Until this line, OnClickButton has no callback to call.
        cb = cb_;
    }

    public override void Update()
    {
        if (m_ButtonSize != BUTTONSIZE.MAX)
        {
            base.Update();
        }

        // The reveal tap is checked only when all of these hold: the button is BUY_CARD, it is in
        // the wait state, it has not been hit yet, the left mouse button is held, a main-camera
        // ray hits this card's box collider within 100 units, and no detail view is open.
        if (btn_Type == BUTTONTYPE.BUY_CARD)
        {
            if (btn_Move == BTNMOVE.PUCKBUY_CARD_WAIT)
            {
                if (!GetIsColl())
                {
                    if (Input.GetMouseButton(0))
                    {
                        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        RaycastHit hit;
                        if (collBase.Raycast(ray, out hit, 100f))
                        {
                            if (!PnlBuyCard.self.DetialNaw)
                            {
                                SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CARD_TURN, false, 1.0f, false);
                                SecondSetCardEffect();
                                // The object's name must be a plain integer, the card's index, or
                                // int.Parse throws a FormatException.
                                PnlBuyCard.self.SlideOpen(int.Parse(name));
                                // Setting isColl stops any further polling and releases the loop
                                // in PuckBuy_Card_Wait.
                                isColl = true;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// UI click entry point; it forwards this object to the callback stored by Init.
    /// </summary>
    public void OnClickButton()
    {
        if (cb != null)
        {
            cb(gameObject);
        }
    }
    /// <summary>
    /// ボタンのTween
    /// </summary>
    /// <param name="move_">Tween</param>
    /// <param name="duration_">時間</param>
    public void SetTween(BTNMOVE move_ = BTNMOVE.SLIDE_IN, float duration_ = 0.2f)
    {
        // Input is switched off before any movement starts. EndTweenPos turns it back on at the
        // end of each coroutine except PuckBuy_Pack_Center, which leaves the collider and UIButton
        // disabled.
        StartTweenPos();

        btn_Move = move_;

        // Both tweens are stopped so an unfinished earlier tween cannot keep driving the object;
        // the coroutines re-enable the ones they use.
        if (btnTweenpos != null)
        {
            btnTweenpos.enabled = false;
        }

        if (btnTweenAlpha != null)
        {
            btnTweenAlpha.enabled = false;
        }

        // Only DETIAL_OUT stops the coroutine held in cor before starting a new one; in every
        // other case cor is simply replaced.
        switch (move_)
        {
            case BTNMOVE.SLIDE_IN:
                cor = StartCoroutine(SLIDE_IN());
                break;
            case BTNMOVE.SLIDE_OUT:
                cor = StartCoroutine(SLIDE_OUT());
                break;
            case BTNMOVE.PUCKBUY_PUCK_CENTER:
                cor = StartCoroutine(PuckBuy_Pack_Center());
                break;
            case BTNMOVE.PUCKBUY_CARD_IN:
                cor = StartCoroutine(PuckBuy_Card_IN());
                break;
            case BTNMOVE.PUCKBUY_CARD_SLIDE_2:
                cor = StartCoroutine(PuckBuy_Card_Slide_2(duration_));
                break;
            case BTNMOVE.PUCKBUY_CARD_SLIDE:
                cor = StartCoroutine(PuckBuy_Card_Slide(duration_));
                break;
            case BTNMOVE.PUCKBUY_CARD_WAIT:
                cor = StartCoroutine(PuckBuy_Card_Wait());
                break;
            case BTNMOVE.PUCKBUY_CARD_SLIDE_OPEN:
                cor = StartCoroutine(PuckBuy_Card_Slide_Open());
                break;
            case BTNMOVE.PUCKBUY_CARD_SLIDE_OUT:
                cor = StartCoroutine(PuckBuy_Card_Slide_Out());
                break;
            case BTNMOVE.DETIAL_IN:
                cor = StartCoroutine(Detial_In());
                break;
            case BTNMOVE.DETIAL_OUT:
                if (cor != null)
                {
                    StopCoroutine(cor);
                }
                cor = StartCoroutine(Detial_Out());
                break;
        }
    }

    /// <summary>
    /// Unlike StartTweenPos it has no null checks, so collBase and btnBase must both be assigned.
    /// </summary>
    private void EndTweenPos()
    {
        collBase.enabled = true;
        btnBase.enabled = true;
    }

    private void StartTweenPos()
    {
        if (collBase != null)
        {
            collBase.enabled = false;
        }
        if (btnBase != null)
        {
            btnBase.enabled = false;
        }
    }
    /// <summary>
    /// ボタンをスライドインさせる。
    /// </summary>
    /// <returns></returns>
    private IEnumerator SLIDE_IN()
    {
        // ResetToBeginning restarts each tween from its new from value. Position and alpha share
        // baseDuration, so they finish together.
        btnTweenpos.enabled = true;
        btnTweenpos.from = btn_Pos[(int)BUTTONPOS.START];
        btnTweenpos.to = btn_Pos[(int)BUTTONPOS.END];
        btnTweenpos.duration = baseDuration;
        btnTweenpos.ResetToBeginning();

        btnTweenAlpha.enabled = true;
        btnTweenAlpha.from = btn_Alpha[(int)BUTTONPOS.START];
        btnTweenAlpha.to = btn_Alpha[(int)BUTTONPOS.END];
        btnTweenAlpha.duration = baseDuration;
        btnTweenAlpha.ResetToBeginning();

        // Only the position tween is watched; the coroutine keeps waiting for as long as
        // btnTweenpos stays enabled.
        while (btnTweenpos.enabled)
        {
            yield return null;
        }

        EndTweenPos();

        // Clearing cor is what lets GetMoveEnd report that the movement is over.
        cor = null;
        yield break;
    }
    /// <summary>
    /// ボタンをスライドアウトさせる。
    /// </summary>
    /// <returns></returns>
    private IEnumerator SLIDE_OUT()
    {
        btnTweenpos.enabled = true;
        btnTweenpos.from = btn_Pos[(int)BUTTONPOS.END];
        // The button leaves leftward from END instead of going back to START. Example: END (0, 50,
        // 0) tweens to (-100, 50, 0) while alpha fades from 1 to 0.
        btnTweenpos.to = btn_Pos[(int)BUTTONPOS.END] + Vector3.left * baseMove;
        btnTweenpos.duration = baseDuration;
        btnTweenpos.ResetToBeginning();

        btnTweenAlpha.enabled = true;
        btnTweenAlpha.from = btn_Alpha[(int)BUTTONPOS.END];
        btnTweenAlpha.to = btn_Alpha[(int)BUTTONPOS.START];
        btnTweenAlpha.duration = baseDuration;
        btnTweenAlpha.ResetToBeginning();

        while (btnTweenpos.enabled)
        {
            yield return null;
        }

        EndTweenPos();

        cor = null;
        yield break;
    }

    private IEnumerator PuckBuy_Pack_Center()
    {
        // START and END are overwritten here, so any later tween that reads them starts from this
        // centering move.
        SetTweenPos(ShopButton.BUTTONPOS.START, transform.localPosition);
        SetTweenPos(ShopButton.BUTTONPOS.END, Vector3.zero);

        // The button moves from its current local position to the local origin. There is no alpha
        // tween and no EndTweenPos call here.
        btnTweenpos.enabled = true;
        btnTweenpos.from = btn_Pos[(int)BUTTONPOS.START];
        btnTweenpos.to = btn_Pos[(int)BUTTONPOS.END];
        btnTweenpos.duration = baseDuration;
        btnTweenpos.ResetToBeginning();

        while (btnTweenpos.enabled)
        {
            yield return null;
        }

        cor = null;
        yield break;
    }

    private IEnumerator PuckBuy_Card_IN()
    {
        // Resets the reveal flags and puts the depth back to startDepth for a fresh pack card.
        isColl = false;
        isOpen = false;
        isDetial = false;
        SetDepth(-2);
        // btnTweenRotatin is fetched only here, so this state must run before PUCKBUY_CARD_SLIDE
        // or PUCKBUY_CARD_SLIDE_2, which use it.
        btnTweenRotatin = GetComponent<TweenRotation>();
        // The scale runs from 0.5 at START to 1 at END. The card starts at half size, and later
        // states read these slots.
        btn_Scale[(int)BUTTONPOS.START] = new Vector3(0.5f, 0.5f, 0.5f);
        btn_Scale[(int)BUTTONPOS.END] = new Vector3(1.0f, 1.0f, 1.0f);

        GetComponent<UITexture>().mainTexture = data.cardTex_;
        GetComponent<UITexture>().alpha = 1.0f;
        transform.localScale = btn_Scale[(int)BUTTONPOS.START];
        // The face texture is loaded but hidden, so only the shop card shows until the flip
        // reveals it.
        GetComponent<UITexture>().enabled = false;
        EndTweenPos();

        cor = null;
        yield break;
    }

    private IEnumerator PuckBuy_Card_Slide_2(float duration_)
    {
        btnTweenpos.enabled = true;
        btnTweenpos.from = btn_Pos[(int)BUTTONPOS.START];
        btnTweenpos.to = btn_Pos[(int)BUTTONPOS.END];
        btnTweenpos.duration = duration_;
        btnTweenpos.ResetToBeginning();

        // Rotation runs alongside position with the same duration_, between the btn_Euler START
        // and END values.
        btnTweenRotatin.enabled = true;
        btnTweenRotatin.from = btn_Euler[(int)BUTTONPOS.START];
        btnTweenRotatin.to = btn_Euler[(int)BUTTONPOS.END];
        btnTweenRotatin.duration = duration_;
        btnTweenRotatin.ResetToBeginning();

        // Called once before the wait. If the shop card has a TweenPosition, the call starts it
        // toward this card's END x; otherwise it snaps the shop card into place.
        SetShopCardPos_1(gameObject);


        while (btnTweenpos.enabled)
        {
            yield return null;
        }

        // The second call also resizes the shop card to this button's scaled width and height.
        SetShopCardPos_1(gameObject, true);

        EndTweenPos();

        // The chosen BG effect is shown and played after the card lands.
        StartEffect(EFFECT.BG, true);

        // Puts the scale back to the START value (0.5 after PuckBuy_Card_IN).
        transform.localScale = btn_Scale[(int)BUTTONPOS.START];
        cor = null;
        yield break;
    }


    private IEnumerator PuckBuy_Card_Slide(float duration_)
    {
        btnTweenpos.enabled = true;
        btnTweenpos.from = btn_Pos[(int)BUTTONPOS.START];
        btnTweenpos.to = btn_Pos[(int)BUTTONPOS.END];
        btnTweenpos.duration = duration_;
        btnTweenpos.ResetToBeginning();

        btnTweenRotatin.enabled = true;
        btnTweenRotatin.from = btn_Euler[(int)BUTTONPOS.START];
        btnTweenRotatin.to = btn_Euler[(int)BUTTONPOS.END];
        btnTweenRotatin.duration = duration_;
        btnTweenRotatin.ResetToBeginning();

        // Unlike the _2 variant, the shop card copies this card's position and rotation every
        // frame while the tween runs.
        while (btnTweenpos.enabled)
        {
            SetShopCardPos(gameObject, false);
            yield return null;
        }

        // One last sync after the tween, this time also resizing the shop card to the button.
        SetShopCardPos(gameObject, true);

        EndTweenPos();

        StartEffect(EFFECT.BG, true);

        cor = null;
        yield break;
    }

    /// <summary>
    /// Input is re-enabled first, then the coroutine waits for Update to set isColl from a raycast
    /// hit.
    /// </summary>
    private IEnumerator PuckBuy_Card_Wait()
    {
        EndTweenPos();
        while (!GetIsColl())
        {
            yield return null;
        }

        // Starts the shop card's flip.
        shopCrad.State_Coroutine(EffectShopCard.STATE.ROT_SATRT);

        //エフェクト後は裏表を表示する。
        if (data.rareType_ == ShopData.RARETYPE.GAMECHANGER)
        {
            // Game-changer cards hold the BG effect 0.5 s longer before it is switched off.
            yield return new WaitForSeconds(0.5f);
        }
        StartEffect(EFFECT.BG, false);

        while (!shopCrad.GetMoveEnd())
        {
            // The face and the new-card badge are shown as soon as the shop card reports it has
            // rotated; this repeats each frame until its move ends.
            if (shopCrad.GetIsRot())
            {
                GetComponent<UITexture>().enabled = true;
                if (data.newCard == 1)
                {
                    newCard.SetActive(true);
                }
            }
            yield return null;
        }

        // Shown again after the loop, so the face and badge appear even if GetIsRot never reported
        // true.
        GetComponent<UITexture>().enabled = true;
        if (data.newCard == 1)
        {
            newCard.SetActive(true);
        }
        StartEffect(EFFECT.BG_UNDERSIDE, true);
        // Example: startDepth 5 puts the revealed card at depth 15 (5 + baseDepth 10).
        SetDepth(-1);

        cor = null;
        yield break;
    }

    private IEnumerator PuckBuy_Card_Slide_Open()
    {
        // Marks the card as open for detail, which GetIsDetial reports; input comes back on and
        // there is no movement.
        isDetial = true;

        EndTweenPos();


        cor = null;
        yield break;
    }

    private IEnumerator PuckBuy_Card_Slide_Out()
    {
        btnTweenpos.enabled = true;
        btnTweenpos.from = btn_Pos[(int)BUTTONPOS.START];
        btnTweenpos.to = btn_Pos[(int)BUTTONPOS.END];
        // Twice the base time, for example 0.2 s becomes 0.4 s, using the curve saved in Init.
        btnTweenpos.duration = baseDuration * 2.0f;
        btnTweenpos.ResetToBeginning();
        btnTweenpos.animationCurve = TweenCurve;

        while (btnTweenpos.enabled)
        {
            SetShopCardPos(gameObject);
            yield return null;
        }

        SetShopCardPos(gameObject, true);

        // The shop card is destroyed once it has followed this card out.
        Destroy(shopCrad.gameObject);
        EndTweenPos();

        cor = null;
        yield break;
    }

    private IEnumerator Detial_In()
    {
        // Puts the buy panel into detail mode and records this card's index. Other buttons stay
        // locked through SetUsedBtn(true) until 0.1 s after the zoom.
        PnlBuyCard.self.UseDetail = false;
        PnlBuyCard.self.DetialObj = int.Parse(name);
        PnlBuyCard.self.SetSkipButtonLayer = 23;
        PnlShopControl.self.btnManager.SetUsedBtn(true);

        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CARD_TURN, false, 1.0f, false);

        GetComponent<BoxCollider>().enabled = false;

        PnlBuyCard.self.DetialNaw = true;
        if (data.newCard == 1)
        {
            newCard.SetActive(false);
        }
        StartEffect(EFFECT.BG_UNDERSIDE, false);

        // The enlarged view shows a copy of this card's texture on DetailCard, and this card's own
        // texture is hidden.
        DetailCard.GetComponent<UITexture>().mainTexture = GetComponent<UITexture>().mainTexture;

        GetComponent<UITexture>().enabled = false;
        PanelDetail.SetActive(true);
        SetTweenScale(BUTTONPOS.START, initScal);

        //拡大率を求める。(baseの高さとしたい欲しいでデバイス側の高さは求めないこと。)
        UITexture tex = GetComponent<UITexture>();
        // The zoom factor is the DetialEnd height divided by this texture's height, trimmed to
        // 90%. Example: 1000 / 400 = 2.5, which becomes 2.25.
        float height = float.Parse(PnlBuyCard.self.DetialEnd.size.y.ToString()) / float.Parse(tex.height.ToString());
        //　大きすぎて見切れるていることへの対応
        height *= 0.9f;

        // The z scale is set to zero; only x and y carry the zoom.
        SetTweenScale(BUTTONPOS.END, new Vector3(height, height, 0.0f));

        TweenPosition tp = DetailCard.GetComponent<TweenPosition>();
        tp.from = Vector3.zero;
        // DetailCard moves opposite to this card's offset, divided by its scale. Example: local
        // (200, 100, 0) at scale 0.5 goes to (-400, -200, 0).
        tp.to = transform.localPosition / -transform.localScale.x;

        tp.enabled = true;
        tp.ResetToBeginning();

        TweenScale ts = DetailCard.GetComponent<TweenScale>();
        ts.from = Vector3.one;
        // The zoom is also divided by this card's scale, for example 2.25 / 0.5 = 4.5.
        ts.to = btn_Scale[(int)BUTTONPOS.END] / transform.localScale.x;
        ts.enabled = true;
        ts.ResetToBeginning();

        // The wait uses DetailCard's TweenPosition duration, not baseDuration.
        yield return new WaitForSeconds(tp.duration);


        EndTweenPos();

        // cor is cleared before the last 0.1 s wait, so GetMoveEnd reports true while the other
        // buttons are still locked.
        cor = null;
        PnlBuyCard.self.UseDetail = true;

        yield return new WaitForSeconds(0.1f);

        PnlShopControl.self.btnManager.SetUsedBtn(false);

        yield break;
    }

    private IEnumerator Detial_Out()
    {
        // Leaves detail mode and turns this card's input back on directly.
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CARD_TURN, false, 1.0f, false);
        PnlBuyCard.self.DetialNaw = false;
        GetComponent<BoxCollider>().enabled = true;
        GetComponent<UIButton>().enabled = true;

        // Stores the positions and scales for later tweens; this coroutine itself only tweens
        // DetailCard back to the origin and to scale one.
        SetTweenPos(ShopButton.BUTTONPOS.END, btn_Pos[(int)BUTTONPOS.START]);
        SetTweenPos(ShopButton.BUTTONPOS.START, transform.localPosition);

        TweenPosition tp = DetailCard.GetComponent<TweenPosition>();
        tp.from = DetailCard.transform.localPosition;
        tp.to = Vector3.zero;

        tp.enabled = true;
        tp.ResetToBeginning();

        SetTweenScale(BUTTONPOS.END, btn_Scale[(int)BUTTONPOS.START]);
        SetTweenScale(BUTTONPOS.START, transform.localScale);

        TweenScale ts = DetailCard.GetComponent<TweenScale>();
        ts.from = DetailCard.transform.localScale;
        ts.to = Vector3.one;
        ts.enabled = true;
        ts.ResetToBeginning();

        // Waits half of baseDuration, for example 0.1 s, whatever durations DetailCard's tweens
        // use, before hiding the panel and showing this card again.
        yield return new WaitForSeconds(baseDuration / 2.0f);

        PnlBuyCard.self.SetSkipButtonLayer = 5;
        PanelDetail.SetActive(false);
        GetComponent<UITexture>().enabled = true;
        if (data.newCard == 1)
        {
            newCard.SetActive(true);
        }
        EndTweenPos();
        StartEffect(EFFECT.BG_UNDERSIDE, true);

        cor = null;
        yield break;
    }

    /// <summary>
    /// ボタンをスクロールビューでScollするかどうかの設定をおこなう。
    /// </summary>
    /// <param name="scView_">スクロールビュー.</param>
    public void SetDragScroll(UIScrollView scView_ = null)
    {
        //UIDragScrillView(スクロール機能のあるオブジェクト)が入っていないものは取得しようがないためここでははじかれる。
        scDragView.enabled = scView_ == null ? false : true;
        scDragView.scrollView = scView_;
    }
    /// <summary>
    /// Tweenポジションを設定するのに使う。
    /// </summary>
    /// <param name="pos_">ポジション</param>
    /// <param name="vec3_">値。</param>
    public void SetTweenPos(ShopButton.BUTTONPOS pos_, Vector3 vec3_)
    {
        // Only stores the value; it takes effect when the next coroutine reads btn_Pos.
        btn_Pos[(int)pos_] = vec3_;
    }

    public void SetTweenScale(ShopButton.BUTTONPOS pos_, Vector3 vec3_)
    {
        // Only stores the value; it takes effect when the next coroutine reads btn_Scale.
        btn_Scale[(int)pos_] = vec3_;
    }
    /// <summary>
    /// Tweenが終了しているかどうかを確認する。
    /// </summary>
    /// <returns></returns>
    public bool GetMoveEnd()
    {
        // True once the running coroutine has cleared cor.
        return cor == null;
    }
    /// <summary>
    /// ボタンの高さを取得する。
    /// </summary>
    /// <returns></returns>
    public float GetButtonHeight()
    {
        float height = 0.0f;

        var ss = base.gameObject.GetComponent<UISprite>();
        var tex = base.gameObject.GetComponent<UITexture>();

        // Uses the UISprite height if there is one, otherwise the UITexture's, then multiplies by
        // the local y scale. Example: 200 × 0.5 = 100.
        height = ss != null ? ss.height : tex.height;


        height *= transform.localScale.y;

        return height;
    }
    public float GetButtonWidth()
    {
        float width = 0.0f;

        var ss = base.gameObject.GetComponent<UISprite>();
        var tex = base.gameObject.GetComponent<UITexture>();

        // Same lookup as the height, scaled by local x.
        width = ss != null ? ss.width : tex.width;

        width *= transform.localScale.x;

        return width;
    }
    public PnlShopControl.BUTTONTYPE GetButtonType()
    {
        return shop_Type;
    }

    public void ColliderControl(bool enabled)
    {
        GetComponent<BoxCollider>().enabled = enabled;
    }
    public void SetBuyType(int type)
    {
        buyType = type;
    }
    public int GetBuyType()
    {
        return buyType;
    }
    public string GetPackType()
    {
        return packType;
    }
    public void SetIsOpen()
    {
        isOpen = true;
    }
    public bool GetIsOpen()
    {
        return isOpen;
    }
    public bool GetIsColl()
    {
        return isColl;
    }
    public bool GetIsDetial()
    {
        return isDetial;
    }

    public void SetCardData(ShopData.CARDDATA data_)
    {
        // Each call instantiates a new set of effect children from the new data.
        data = data_;
        SetEffect();
    }

    /// <summary>
    /// depthを決める。
    /// </summary>
    /// <param name="i">＞ｰ１＝＞任意のdepthにする　ー１＝＞ｂａｓｅからの＋設定　ー２－＞ｂａｓｅに設定</param>
    public void SetDepth(int i = -1)
    {
        // Example with startDepth 5: -1 gives 15 and -2 gives 5. Any other value, including other
        // negatives, becomes the new startDepth and the depth.
        switch (i)
        {
            case -1:
                btnBase.GetComponent<UITexture>().depth = startDepth + baseDepth;

                break;
            case -2:
                btnBase.GetComponent<UITexture>().depth = startDepth;
                break;
            default:
                startDepth = i;
                btnBase.GetComponent<UITexture>().depth = i;
                break;
        }

    }
    public void SetShopCard(GameObject obj_, int i)
    {
        // The shop card is sized to 1.5 times the button less 10 units. Example: a 200 × 300
        // button gives (285, 435, 1).
        obj_.transform.localScale = new Vector3(GetButtonWidth() - 10.0f, GetButtonHeight() - 10.0f, 1.0f) * 1.5f;
        // Each index shifts the shop card slightly and moves it 20 units along z. Example: i = 2
        // adds (1, -43, -260).
        obj_.transform.localPosition = obj_.transform.localPosition + new Vector3(3 - i, -45 + i, -300.0f + i * 20);
        shopCrad = obj_.GetComponent<EffectShopCard>();
        // Passes the current data, so SetCardData must come first. The slide coroutines need this
        // link, because they use shopCrad.
        shopCrad.Init(data, EffectShopCard.STATE.INIT, i, this);
    }

    public void SetShopCardPos(GameObject obj_, bool scale_ = false)
    {
        // The shop card takes this card's x and y and rotation but keeps its own z.
        Vector3 vec = obj_.transform.localPosition;
        vec.z = shopCrad.transform.localPosition.z;
        shopCrad.transform.localPosition = vec;
        shopCrad.transform.localRotation = obj_.transform.localRotation;

        if (scale_)
        {
            shopCrad.transform.localScale = new Vector3(GetButtonWidth(), GetButtonHeight(), 1.0f);
        }
    }

    public void SetShopCardPos_1(GameObject obj_, bool scale_ = false)
    {
        if (shopCrad.GetComponent<TweenPosition>() == null)
        {
            Vector3 vec = obj_.transform.localPosition;
            vec.z = shopCrad.transform.localPosition.z;

            // This makes y equal to the shop card's own y, so only x follows the card.
            vec.y += shopCrad.transform.localPosition.y - vec.y;
            shopCrad.transform.localPosition = vec;

            shopCrad.transform.localRotation = obj_.transform.localRotation;
        }
        else
        {
            TweenPosition tp = shopCrad.GetComponent<TweenPosition>();

            Vector3 vec = shopCrad.transform.localPosition;
            tp.from = vec;
            // Tweens the shop card's x to the END x over 0.6 s, keeping its y and z.
            tp.to = new Vector3(btn_Pos[1].x, vec.y, vec.z);
            tp.duration = 0.6f;
            tp.enabled = true;
            tp.ResetToBeginning();
        }
        if (scale_)
        {
            shopCrad.transform.localScale = new Vector3(GetButtonWidth(), GetButtonHeight(), 1.0f);
        }
    }

    /// <summary>
    /// エフェクトのオンオフ。
    /// </summary>
    /// <param name="effe_"></param>
    /// <param name="flag_"></param>
    private void StartEffect(EFFECT effe_, bool flag_)
    {
        var a = effectObj[(int)effe_];

        // With no underside effect, BG_UNDERSIDE falls back to the BG effect. Either may be null,
        // and then nothing happens.
        a = (effe_ == EFFECT.BG_UNDERSIDE && a == null) ? effectObj[0] : a;

        if (a != null)
        {
            if (flag_)
            {

                a.SetActive(true);
                // Each effect object needs a first child with a ParticleSystem.
                var b = a.transform.GetChild(0);
                b.GetComponent<ParticleSystem>().Play();
            }
            else
            {
                a.SetActive(false);
                var b = a.transform.GetChild(0);
                b.GetComponent<ParticleSystem>().Stop();
            }
        }
    }

    /// <summary>
    /// エフェクトを設定する。
    /// </summary>
    private void SetEffect()
    {
        // Fills every slot of effectObj, one per EFFECT value.
        for (int i = 0; i < effectObj.Length; i++)
        {
            effectObj[i] = GetEffect((EFFECT)i);
        }

    }
    private GameObject GetEffect(EFFECT eff_)
    {
        GameObject ret = null;

        switch (eff_)
        {
            case EFFECT.BG:
                //エフェクトをレアリティごとに分割するためにリストを使う。
                ret = data.effectBackObj;
                // Only non-null prefabs are added, so when one is null the later entries move down
                // an index.
                CardEffectObj = new List<GameObject>();

                if (data.effectBackObj != null)
                {
                    CardEffectObj.Add(data.effectBackObj);
                }
                if (data.effectBackObjsub1 != null)
                {
                    CardEffectObj.Add(data.effectBackObjsub1);
                }
                if (data.effectBackObjsub2 != null)
                {
                    CardEffectObj.Add(data.effectBackObjsub2);
                }

                if (CardEffectObj != null)
                {
                    for (int i = 0; i < CardEffectObj.Count; i++)
                    {
                        // Each prefab is replaced in the list by its instance under this card,
                        // placed at the centre, scaled 1.5, particles resized, stopped and hidden.
                        CardEffectObj[i] = NGUITools.AddChild(gameObject, CardEffectObj[i]);
                        CardEffectObj[i].transform.localPosition = Vector3.zero;
                        CardEffectObj[i].transform.localScale = Vector3.one * 1.5f;
                        SetParticleSize(CardEffectObj[i].GetComponentsInChildren<ParticleSystem>(), 0.15f);

                        var a = CardEffectObj[i].transform.GetChild(0);
                        a.GetComponent<ParticleSystem>().Stop();

                        CardEffectObj[i].SetActive(false);
                    }
                }

                // The random pick becomes the BG slot; the other instances stay hidden until
                // SecondSetCardEffect.
                ret = FirstSetCardEffect();

                break;
            case EFFECT.BG_UNDERSIDE:
                ret = data.effectunderSideBackObj;

                if (ret != null)
                {
                    // The underside effect is set up the same way as the BG instances: child of
                    // this card, centred, scale 1.5, stopped and hidden.
                    ret = NGUITools.AddChild(gameObject, ret);
                    ret.transform.localPosition = Vector3.zero;
                    ret.transform.localScale = Vector3.one * 1.5f;
                    SetParticleSize(ret.GetComponentsInChildren<ParticleSystem>(), 0.15f);


                    var a = ret.transform.GetChild(0);
                    a.GetComponent<ParticleSystem>().Stop();

                    ret.SetActive(false);
                }
                break;
        }
        

        return ret;
    }
    /// <summary>
    /// カードがでるときのエフェクトをランダムに決める。
    /// </summary>
    /// <returns></returns>
    private GameObject FirstSetCardEffect()
    {
        GameObject effe = null;
        // Random.Range(0, 10) gives 0 to 9. RARE: 80% index 0, else none. SUPERARE: 80% index 0,
        // 20% index 1. GAMECHANGER: 50% index 0, 40% index 1, 10% index 2. Other rarities get no
        // effect, and the list must hold the indexes used.
        switch (data.rareType_)
        {
            case ShopData.RARETYPE.COMMON:
                break;
            case ShopData.RARETYPE.RARE:
                effe = ((Random.Range(0, 10)) < (8)) ? CardEffectObj[0] : null;
                break;
            case ShopData.RARETYPE.SUPERARE:
                effe = (Random.Range(0, 10)) < (8) ? CardEffectObj[0] : CardEffectObj[1];
                break;
            case ShopData.RARETYPE.GAMECHANGER:
                {
                    int a = Random.Range(0, 10);
                    if (a < (5))
                    {
                        effe = CardEffectObj[0];
                    }
                    else if (a >= (5) && a < 9)
                    {
                        effe = CardEffectObj[1];
                    }
                    else
                    {
                        effe = CardEffectObj[2];
                    }
                }
                break;
        }

        return effe;
    }
    /// <summary>
    /// パーティクル調整(大きくする)ここが固定にならないように多端末化。
    /// </summary>
    /// <param name="ps"></param>
    private void SetParticleSize(ParticleSystem[] ps, float adjust)
    {
        ParticleSystem[] particleSystems = ps != null ? ps : null;
        // Example: a DetialEnd height of 1280 gives 640 / 1280 = 0.5, plus 0.15, so each startSize
        // is multiplied by 0.65.
        float rate = baseParticalSize / PnlBuyCard.self.DetialEnd.size.y;

        rate += adjust;

        for (int i = 0; i < particleSystems.Length; i++)
        {
            // Each call multiplies again, so a particle system passed twice is scaled twice.
            particleSystems[i].startSize *= rate;
        }
      
    }

    /// <summary>
    /// パック購入時に一つ目のエフェクトを残して消す。
    /// </summary>
    private void SecondSetCardEffect()
    {
        // On the reveal tap, index 0 is made the BG effect whatever the random pick was, and it
        // plays until PuckBuy_Card_Wait switches BG off.
        if (CardEffectObj.Count > 0)
        {
            CardEffectObj[0].SetActive(true);
            effectObj[0] = CardEffectObj[0];
            var a = effectObj[0].transform.GetChild(0);
            a.GetComponent<ParticleSystem>().Play();
            for (int i = 1; i < CardEffectObj.Count; i++)
            {
                // The destroyed instances stay in the list as destroyed references.
                Destroy(CardEffectObj[i]);
            }
        }
    }
}
