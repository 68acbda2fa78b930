using UnityEngine;


public class ShopTab : MonoBehaviour
{

    // シリアルライズマスコット ---------------------------------------------------------
    [SerializeField]
    private TweenPosition tabTweenpos;
    [SerializeField]
    private TweenAlpha tabTweenAlpha;
    [SerializeField]
    private UIDragScrollView scDragView;

    //スライドインアウト定義
    public enum TABPOS
    {
        START,
        END,
        MAX,
    }
    /// <summary>
    /// The tab slides in from 100 units to the right of endPos to endPos while fading in from alpha
    /// 0 to 1.
    /// </summary>
    private Vector3[] tab_Pos = new Vector3[(int)TABPOS.MAX];//リストに格納する
    private float[] tab_Alpha = new float[2];//Alpha

    //サイズの区分
    public enum TABSIZE
    {
        S,
        M,
        L,
    }
    private TABSIZE tab_size;

    //移動の時間
    private const float baseDuration = 0.2f;

    /// <summary>
    /// 初期化移動の初期位置終了位置名前の変更移動の時間モード
    /// </summary>
    /// <param name="endPos"></param>
    /// <param name="scview_"></param>
    /// <param name="size_"></param>
    public void Init(Vector3 endPos, UIScrollView scview_ = null, TABSIZE size_ = TABSIZE.M)
    {
        //ボタンの初期値位置を決めておく--------------------------
        // +仮にマジックナンバー
        tab_Pos[(int)TABPOS.START] = endPos + Vector3.right * 100;	//初期位置
        tab_Pos[(int)TABPOS.END] = endPos;     		//終了位置

        //アルファ値格納
        tab_Alpha[(int)TABPOS.START] = 0;
        tab_Alpha[(int)TABPOS.END] = 1;

        //スタート地点にする
        gameObject.transform.localPosition =
            tab_Pos[(int)TABPOS.START];

        //スクロールビュー切り替え
        scDragView.enabled = scview_ == null ? false : true;
        scDragView.scrollView = scview_;

        //スライドイン
        SetTweenStart();
        // Set replaces any earlier onFinished handler, so calling Init again does not stack
        // callbacks.
        EventDelegate.Set(tabTweenpos.onFinished, EndTweenPos);
    }


    // Use this for initialization
    void Start()
    {

    }



    // Update is called once per frame
    void Update()
    {

    }


    //動き始める
    private void SetTweenStart()
    {
        //パパッと用意する(左から右)
        tabTweenpos.from = tab_Pos[(int)TABPOS.START];
        tabTweenpos.to = tab_Pos[(int)TABPOS.END];
        tabTweenpos.duration = baseDuration;
        // ResetToBeginning rewinds the tween to its from value and PlayForward runs it, so the tab
        // replays the slide on each Init.
        tabTweenpos.ResetToBeginning();
        tabTweenpos.PlayForward();

        //だんだん透明になりたまる用意する
        tabTweenAlpha.from = tab_Alpha[(int)TABPOS.START];
        tabTweenAlpha.to = tab_Alpha[(int)TABPOS.END];
        tabTweenAlpha.duration = baseDuration;
        tabTweenAlpha.ResetToBeginning();
        tabTweenAlpha.PlayForward();
    }



    //動き終わった
    private void EndTweenPos() { }

    /// <summary>
    /// 移動のTweenが有効か(true：移動中)
    /// </summary>
    /// <returns></returns>
    public bool GetMoveEnd(){ return tabTweenpos.enabled; }

    //ボタンの高さ
    public float GetButtonHeight()
    {
        UISprite tmp_ = gameObject.GetComponent<UISprite>();
        return tmp_.height;
    }

}
