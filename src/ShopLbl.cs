/*
 * Animates a text label: it slides in from 100 units to the right while fading from transparent to
 * opaque, and it can slide 100 units to the left while fading out and then destroy itself. It can
 * also reveal its text one character per frame. Init computes the start and end positions and
 * alphas, sets font size, rect and alignment from the enum tables, then starts the slide in. Each
 * animation runs as a coroutine stored in cor and cleared at its end, so GetLoadEnd tells callers
 * when the current animation has finished. SetText stores the text for the character reveal and
 * picks its behaviour from the update type saved by the previous call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//注意メッセージを管理する
public class ShopLbl : MonoBehaviour
{


    // シリアルライズマスコット ---------------------------------------------------------
    [SerializeField]
    private UILabel lblText;
    [SerializeField]
    private TweenPosition lblTweenpos;
    [SerializeField]
    private TweenAlpha lblTweenAlpha;


    //スライドインアウト定義
    public enum LBLMOVE
    {
        SLIDE_IN,
        SLIDE_OUT,
        LBL_IN,
        MAX,
    }
    private LBLMOVE lbl_Move;

    //初期値
    public enum LBLPOS
    {
        START,
        END,
        MAX,
    }
    /// <summary>
    /// Index 0 (START) is the slide-in point beside the target and index 1 (END) is the resting
    /// point given to Init.
    /// </summary>
    private Vector3[] lbl_Pos = new Vector3[(int)LBLPOS.MAX];

    //初期値
    private float[] tab_Alpha = new float[2];
    
    //サイズの区分
    public enum LBLWINDOWSIZE
    {
        S,
        M,
        L,
        HEADER,
        MAX,
    }
    private LBLWINDOWSIZE window_size_;
    //数値を格納
    public Dictionary<LBLWINDOWSIZE, Vector2> LblWindowSizeDic = new Dictionary<LBLWINDOWSIZE, Vector2>()
    {
        {LBLWINDOWSIZE.S , new Vector2(220, 35) },
        {LBLWINDOWSIZE.M , new Vector2(340, 70) },
        {LBLWINDOWSIZE.L , new Vector2(460, 70) },
        {LBLWINDOWSIZE.HEADER , new Vector2(540,70) },
    };



    //サイズの区分
    public enum LBLSIZE
    {
        S,
        M,
        L,
        HEADER
    }
    //数値を格納
    public Dictionary<LBLSIZE, float> LblSizeDic = new Dictionary<LBLSIZE, float>()
    {
        {LBLSIZE.S , 23 },
        {LBLSIZE.M , 40 },
        {LBLSIZE.L , 65 },
        {LBLSIZE.HEADER , 38 },
    };

    //タイムベースの変数を作る
    public enum LBLUPDATETYPE
    {
        NONE,
        ACTION_MOVE,
        ACTION,
        MAX,
    }
    /// <summary>
    /// Starts at MAX, so the first SetText call takes its default branch and starts a slide in.
    /// </summary>
    private LBLUPDATETYPE update_Type = LBLUPDATETYPE.MAX;

    //移動の時間 ああ、アルファも変わるけど今回時間は同じく
    private float baseDuration = 0.2f;

    //移動量
    private float baseMove = 100f;

 


    //コルーチン
    private Coroutine cor;
    /// <summary>
    /// Text kept for Create_Lbl, which reveals it piece by piece.
    /// </summary>
    private string saveText;

    //ロケーションの値を格納するためだけの列挙子を作る
    public enum LBLALIGMENT
    {
        LEFT,
        RIGHT,
        CENTER,
    }



    /// <summary>
    /// 初期化移動の初期位置終了位置名前の変更移動の時間モード
    /// </summary>
    /// <param name="endPos"></param>
    public void Init(Vector3 endPos, string text_, float duration_ = 0.2f, LBLUPDATETYPE update_Type_ = LBLUPDATETYPE.NONE, LBLWINDOWSIZE window_size_ = LBLWINDOWSIZE.M,LBLSIZE size_ = LBLSIZE.M, LBLALIGMENT aligment_ = LBLALIGMENT.CENTER)
    {
        //ボタンの初期値位置を決めておく--------------------------
        // +仮にマジックナンバー
        lbl_Pos[0] = endPos + Vector3.right * baseMove;	//初期位置
        // Example: endPos (-385, 215, 0) gives a start of (-285, 215, 0) with baseMove 100.
        lbl_Pos[1] = endPos;     		//終了位置


        //アルファ値格納
        tab_Alpha[0] = 0;
        tab_Alpha[1] = 1;

        //時間を入れる
        baseDuration = duration_;

        //名前を変更
        SetText(text_, update_Type_);
        
        //サイズを変更
        lblText.fontSize = (int)LblSizeDic[size_];

        
        // MAX has no entry in LblWindowSizeDic, so passing it keeps the label's current rect; any
        // other size sets the rect at the start point with that width and height, e.g. S gives 220
        // by 35.
        if (window_size_ != LBLWINDOWSIZE.MAX)
        {
            //boundまで
            Vector2 window_ = LblWindowSizeDic[window_size_];
            lblText.SetRect(lbl_Pos[(int)LBLPOS.START].x, lbl_Pos[(int)LBLPOS.START].y, window_.x, window_.y);
        }
        // CENTER maps to Automatic in GetAligment.
        lblText.alignment = GetAligment(aligment_);

        //スタート地点にする
        gameObject.transform.localPosition = lbl_Pos[(int)LBLPOS.START];

        //スライドイン
        SetTween(LBLMOVE.SLIDE_IN);


    }


    ///デフォルト値(UIが出てくるのでTRUE)
    public void SetTween(LBLMOVE move_ = LBLMOVE.SLIDE_IN)
    {
        lbl_Move = move_;

        // Each case starts a new coroutine and overwrites cor without stopping one that is already
        // running.
        switch (move_)
        {
            case LBLMOVE.SLIDE_IN:
                cor = StartCoroutine(Slide_In());
                break;

            case LBLMOVE.SLIDE_OUT:
                cor = StartCoroutine(Slide_Out());
                break;
            case LBLMOVE.LBL_IN:
                cor = StartCoroutine(Create_Lbl());
                break;
        }
    }

    //スライドイン
    private IEnumerator Slide_In()
    {

        //パパッと用意する(左から右)
        lblTweenpos.enabled = true;
        lblTweenpos.from = lbl_Pos[(int)LBLPOS.START];
        lblTweenpos.to = lbl_Pos[(int)LBLPOS.END];
        lblTweenpos.duration = baseDuration;
        // Rewinding both tweens to their from values restarts the animation even if it has run
        // before.
        lblTweenpos.ResetToBeginning();

        //だんだん透明になりたまる用意する
        lblTweenAlpha.enabled = true;
        lblTweenAlpha.from = tab_Alpha[(int)LBLPOS.START];
        lblTweenAlpha.to = tab_Alpha[(int)LBLPOS.END];
        lblTweenAlpha.duration = baseDuration;
        lblTweenAlpha.ResetToBeginning();

        // The label counts as loading until the position tween is disabled; clearing cor
        // afterwards is what makes GetLoadEnd return true.
        while (lblTweenpos.enabled) { yield return null; }

        cor = null;
        yield return null;
    }

    //スライドアウト
    private IEnumerator Slide_Out()
    {
        //パパッと用意する（右から左）
        lblTweenpos.enabled = true;
        lblTweenpos.from = lbl_Pos[(int)LBLPOS.END];
        // Example: resting at (-385, 215, 0), the label moves to (-485, 215, 0) while fading to 0,
        // leaving on the side opposite its entry.
        lblTweenpos.to = lbl_Pos[(int)LBLPOS.END] + (Vector3.left * baseMove);
        lblTweenpos.duration = baseDuration;
        lblTweenpos.ResetToBeginning();

        //だんだん不透明になる用意する
        lblTweenAlpha.enabled = true;
        lblTweenAlpha.from = tab_Alpha[(int)LBLPOS.END];
        lblTweenAlpha.to = tab_Alpha[(int)LBLPOS.START];
        lblTweenAlpha.duration = baseDuration;
        lblTweenAlpha.ResetToBeginning();

        while (lblTweenpos.enabled) { yield return null; }
        // The object is destroyed once the slide ends, so a label cannot be reused after a slide
        // out.
        Destroy(gameObject);

        cor = null;
        yield return null;
    }

    //ラベルを浮かばせる
    private IEnumerator Create_Lbl()
    {
        // Starting at -1 makes ACTION show zero characters on the first frame, so a five-letter
        // text takes six frames, showing 0 through 5 characters. NONE and every other type,
        // including ACTION_MOVE, jump to the full text in one frame.
        int count_ = -1;
        float charTime_ = baseDuration / saveText.Length;
        while (count_ != saveText.Length)
        {
            switch (update_Type)
            {
                case LBLUPDATETYPE.NONE:
                default:
                    count_ = saveText.Length;
                    break;
                case LBLUPDATETYPE.ACTION:
                    count_++;
                    break;
            }

            int Str_Length = Mathf.Max(0, count_);
            // The text is wrapped in NGUI's [ffffff] ... [-] colour tags, so it is drawn in white.
            lblText.text = "[ffffff]" + saveText.Substring(0, Str_Length) + "[-]";

            yield return null;
        }

        cor = null;
        yield return null;
    }
    
    //アライメントを返す
    public NGUIText.Alignment GetAligment(LBLALIGMENT aligment_)
    {
        // Automatic is the result for CENTER and for any unmatched value.
        NGUIText.Alignment return_Aligment = NGUIText.Alignment.Automatic;
        switch (aligment_)
        {
            case LBLALIGMENT.LEFT:
                return_Aligment = NGUIText.Alignment.Left;
                break;
            case LBLALIGMENT.RIGHT:
                return_Aligment = NGUIText.Alignment.Right;
                break;
            
        }

        return return_Aligment;
    }


    /// <summary>
    /// コルーチンが終了しているか(true:終了)
    /// </summary>
    /// <returns></returns>
    public bool GetLoadEnd()
    {
        // Also true before any animation has been started.
        if (cor == null) { return true; }
        else { return false; }
    }

    //ボタンの高さ
    public float GetButtonHeight()
    {
        // Reads the height of a UISprite on this same object, so the object must carry one.
        UISprite tmp_ = gameObject.GetComponent<UISprite>();
        return tmp_.height;
    }

    /// <summary>
    /// テキストを変える
    /// </summary>
    /// <param name="text_"></param>
    public void SetText(string text_, LBLUPDATETYPE update_Type_ = LBLUPDATETYPE.NONE)
    {
        saveText = text_;

        // The switch reads the update type saved by the previous call, not update_Type_; the new
        // type is stored only at the end and affects the next SetText and Create_Lbl.
        switch (update_Type)
        {
            //直書き
            case LBLUPDATETYPE.NONE:
                lblText.text = text_;
                break;
            case LBLUPDATETYPE.ACTION:
                lblText.text = text_;//パフォーマンスを計ったら文字列毎あった方が早い
                SetTween(LBLMOVE.SLIDE_IN);
                break;

            case LBLUPDATETYPE.ACTION_MOVE:
                lblText.text = text_;//パフォーマンスを計ったら文字列毎あった方が早い
                SetTween(LBLMOVE.SLIDE_IN);
                break;


            default:
                lblText.text = text_;//パフォーマンスを計ったら文字列毎あった方が早い
                SetTween(LBLMOVE.SLIDE_IN);
                break;
        }

        //アクション設定
        update_Type = update_Type_;
    }
}
