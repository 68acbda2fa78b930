/*
 * Drives a shop panel that opens two windows in sequence, fills them with a label and buttons, and
 * closes them in reverse before destroying itself. Init opens the base window and hooks its scale
 * tween's finish to OnFinish_WindowOpen. That callback uses openCount to open the item window
 * next, and after that to start the LoadOther coroutine. LoadOther places a title label, waits for
 * its animation, then adds a button inside the base scroll view plus BACK and GUNGNIR buttons on
 * the base window. Pressing BACK closes the item window, and OnFinish_WindowClose uses closeCount
 * to close the base window and then destroy this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


//ラッキーエイジス画面
public class PnlLucky_Ageis : MonoBehaviour
{
    //親クラス
    private PnlShopControl shopControl;

    // シリアルライズマスコット ---------------------------------------------------------
    [SerializeField]
    private ShopWindow window_Base;//BASE
    [SerializeField]
    private ShopWindow window_Item;//ITEM

    [SerializeField]
    private UIScrollView baseScView;//BASEのスクロールビュー
    [SerializeField]
    private UIScrollView itemScView;//アイテムのスクロールビュー

    //変数 --------------------------------------------------------------------------------------

    //オープンステップ
    private enum WINDOWOPEN
    {
        /// <summary>
        /// The cast of openCount onto this enum picks the step: 0 means the base window just
        /// finished opening, 1 means the item window did.
        /// </summary>
        BASE,
        ITEM,
    }
    private enum WINDOWClOSE
    {
        /// <summary>
        /// Closing runs in the opposite order: closeCount 0 means the item window finished closing,
        /// 1 means the base window did.
        /// </summary>
        ITEM,
        BASE,
    }
    private int openCount;
    private int closeCount;

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="shopControl_"></param>
    public void Init(PnlShopControl shopControl_)
    {
        // マスコット関連 --------------------------------------------
        //親クラスセット
        shopControl = shopControl_;
        // Both counters are cast onto the enums above, so they must start at 0 for the open and
        // close sequences to begin at their first step.
        openCount = 0;
        closeCount = 0;

        //windowを生成
        window_Base.Init(Vector3.one);
        // EventDelegate.Set replaces whatever callbacks the tween's finish list held, so only
        // OnFinish_WindowOpen runs when the base window's scale tween ends.
        EventDelegate.Set(window_Base.GetTweenScale().onFinished, OnFinish_WindowOpen);
    }

    //各パーツ群をコルーチンで取ってくる
    private IEnumerator LoadOther()
    {
        //ランチャーバッテン
        GameObject Obj_Lbl = shopControl.AddLbl(window_Base.gameObject);
        ShopLbl btn_Lbl = Obj_Lbl.GetComponent<ShopLbl>();
        Vector3 vec3_Lbl = new Vector3(-385, 215, 0);
        btn_Lbl.Init(vec3_Lbl, shopControl.buttonNameDic[PnlShopControl.BUTTONTYPE.LUCKY_AEGIS], 0.2f, ShopLbl.LBLUPDATETYPE.ACTION, ShopLbl.LBLWINDOWSIZE.S, ShopLbl.LBLSIZE.S, ShopLbl.LBLALIGMENT.LEFT);
        // Waits until the label's slide coroutine has cleared itself before any button is created.
        while (!btn_Lbl.GetLoadEnd()) { yield return null; }

        //3:その他ビットから
        Vector3 other_vec3 = new Vector3(0,0,0);
        // Each button's height is added here so that a following button in the scroll view would
        // be placed directly below the previous one.
        float btn_offsetY = 0;
        // The index is cast to PnlShopControl.BUTTONTYPE, so with bounds 4 and 5 the only button
        // made here is the one whose enum value is 4.
        for (var i = 4; i < 5; i++)
        {
            GameObject Obj_other = shopControl.AddButton((PnlShopControl.BUTTONTYPE)i, baseScView.gameObject);
            ShopButton btn_other = Obj_other.GetComponent<ShopButton>();
            Vector3 vec3_ = other_vec3 + Vector3.down * btn_offsetY;
            var type_ = (PnlShopControl.BUTTONTYPE)i;
            btn_other.Init(type_, shopControl.OnRelease_Button, vec3_, shopControl.buttonNameDic[type_], 0.2f, baseScView, ShopButton.BUTTONTYPE.NORMAL, ShopButton.BTNMOVE.SLIDE_IN, BtnBase.BUTTONSIZE.M, BtnBase.BUTTONLBLSIZE.S, ShopButton.BUTTONCOLOR.GREEN, BtnBase.BUTTONALIGMENT.CENTER);
            btn_offsetY += btn_other.GetButtonHeight();


            // i starts at 4, so the first pass takes the else branch: it waits for the button's
            // move and then adds the window's fixed buttons.
            if (i != 4) { yield return new WaitForSeconds(Time.deltaTime); }//最初の一回は待たない

            else
            {

                while (!btn_other.GetMoveEnd()) { yield return null; }//動いている間は止まる

                //戻るボタン
                GameObject Obj_Back = shopControl.AddButton(PnlShopControl.BUTTONTYPE.BACK, window_Base.gameObject);
                ShopButton btn_Back = Obj_Back.GetComponent<ShopButton>();
                Vector3 vec3_Back = new Vector3(-470, -200, 0);
                type_ = PnlShopControl.BUTTONTYPE.BACK;
                // BACK routes its release to this panel's OnClick_BackBtn, which starts the close
                // sequence, and it gets no scroll view because it sits on the window itself.
                btn_Back.Init(type_, OnClick_BackBtn, vec3_Back, shopControl.buttonNameDic[type_], btn_Back.baseDuration, null, ShopButton.BUTTONTYPE.NORMAL, ShopButton.BTNMOVE.SLIDE_IN, BtnBase.BUTTONSIZE.BACK, BtnBase.BUTTONLBLSIZE.M, ShopButton.BUTTONCOLOR.GREEN, BtnBase.BUTTONALIGMENT.CENTER);

                //グングニル星人(ってかジャック星人)
                GameObject Obj_Gungnir = shopControl.AddButton(PnlShopControl.BUTTONTYPE.GUNGNIR, window_Base.gameObject);
                ShopButton btn_Gungnir = Obj_Gungnir.GetComponent<ShopButton>();
                Vector3 vec3_Gungnir = new Vector3(380, -200, 0);
                type_ = PnlShopControl.BUTTONTYPE.GUNGNIR;
                btn_Gungnir.Init(type_, shopControl.OnRelease_Button, vec3_Gungnir, shopControl.buttonNameDic[type_], btn_Gungnir.baseDuration, null, ShopButton.BUTTONTYPE.NORMAL, ShopButton.BTNMOVE.SLIDE_IN, BtnBase.BUTTONSIZE.M, BtnBase.BUTTONLBLSIZE.M, ShopButton.BUTTONCOLOR.GREEN, BtnBase.BUTTONALIGMENT.CENTER);
            }
        }

        yield break;
    }

    //箱左下の戻るボタンを押した
    public void OnClick_BackBtn(GameObject obj_)
    {
        //アイテムwindowをクローズ
        window_Item.SetTween(ShopWindow.WINDOWTWEEN.CLOSE);
        // Set replaces the item window's OnFinish_WindowOpen hook, so the end of this close tween
        // enters the close sequence instead of the open one.
        EventDelegate.Set(window_Item.GetTweenScale().onFinished, OnFinish_WindowClose);

    }

    //windowOpen終了処理
    public void OnFinish_WindowOpen()
    {
        // openCount increments after every call, so each finished open tween advances one step;
        // counts beyond 1 match no case and do nothing.
        switch ((WINDOWOPEN)openCount)
        {
            case WINDOWOPEN.BASE:
                window_Item.Init(Vector3.one);
                EventDelegate.Set(window_Item.GetTweenScale().onFinished, OnFinish_WindowOpen);
                break;

            //item
            case WINDOWOPEN.ITEM:
                // Buttons load only after both windows have finished opening.
                StartCoroutine(LoadOther());//ボタンロード
                break;

        }//end switch
        openCount++;
    }

    //windowClose終了処理
    public void OnFinish_WindowClose()
    {

        // Same stepping as the open sequence: call 0 closes the base window and hooks its tween
        // back here, call 1 destroys this panel's object.
        switch ((WINDOWClOSE)closeCount)
        {
            //item
            case WINDOWClOSE.ITEM:
                //baseをクローズ
                window_Base.SetTween(ShopWindow.WINDOWTWEEN.CLOSE);
                EventDelegate.Set(window_Base.GetTweenScale().onFinished, OnFinish_WindowClose);
                break;

            //base
            case WINDOWClOSE.BASE:
                //自身を破棄
                Destroy(gameObject);
                break;
        }
        closeCount++;

    }

}
