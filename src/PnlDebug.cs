/*
 * Runs a debug panel that opens and closes with a 0.2 second scale tween on windowBase and an
 * alpha tween on bg. On first open it clones btnBase once for each DEBUGBUTTON into the scroll
 * view, naming and labelling each clone from the two dictionaries. Every clone routes its click to
 * OnClick_Debug, which chooses the action by the clicked object's name. Server actions run as
 * coroutines that wait on Connect.WaitForPost, with a callback adding the POST fields at INIT. The
 * loading overlay is closed only after every request succeeds.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class PnlDebug : AppBaseControl {
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so other code reaches the live panel through this
	/// field.
	/// </summary>
	public static PnlDebug self;			//シングルトン
	
    [SerializeField]
    private GameObject scrollView;          //スクロールビュー
	[SerializeField]
	private GameObject windowBase;			//ウィンドウベースのオブジェクト
	[SerializeField]
	private GameObject bg;					//背景のオブジェクト
    [SerializeField]
    private GameObject btnBase;             //ボタンベース
    /// <summary>
    /// Found in Start on the object named "Controller". OnClick_Debug checks it for null before
    /// going to the title page.
    /// </summary>
    private MenuControl menuControl;        //メニューコントロール
    private GameObject debugButton;         //デバッグボタン　ログ画面を開くボタン
    public enum WINDOW                      //画面の状態
    {
        OPEN,
        CLOSE
    }
	
	private Coroutine connectCor;			// リトライで使う
	/// <summary>
	/// Shared by both coroutines and overwritten by each request. Its con.errorType is read right
	/// after the yield that waits on it.
	/// </summary>
	private Connect.WaitForPost post;		// 通信
	private bool debugOff;					// デバッグモードオフ

    /// <summary>
    /// Stays null until the first OPEN, and is used as the flag that the buttons have already been
    /// built.
    /// </summary>
    private GameObject[] btnCreate;         //ボタン生成用
    private enum DEBUGBUTTON                //デバッグ用ボタン
    {
        DEBUGOFF,                           //デバッグをオフ ログは残す
        TITLE,                              //タイトルへ戻る
        HEADERCHANGE,                       //ヘッダー入れ替え
        PACK,                               //カードパックを購入
        CREATEDUST_100000,                  //粉を生成（100000）
        
        MAX
    }
    /// <summary>
    /// Must hold a key for every DEBUGBUTTON below MAX, because WindowState indexes it with
    /// (DEBUGBUTTON)i and a missing key throws. The values must match the case labels in
    /// OnClick_Debug, or the click does nothing.
    /// </summary>
    private readonly Dictionary<DEBUGBUTTON, string> buttonObjName_ = new Dictionary<DEBUGBUTTON, string>(){
        {DEBUGBUTTON.DEBUGOFF                            ,"BtnDebug_OFF"}
        ,{DEBUGBUTTON.TITLE                              ,"BtnTitle"   }
        ,{DEBUGBUTTON.HEADERCHANGE                       ,"BtnHeaderChange"   }
        ,{DEBUGBUTTON.PACK                               ,"BtnPackBuy"   }
        ,{DEBUGBUTTON.CREATEDUST_100000                  ,"BtnCreateDust_100000"   }
    };
    /// <summary>
    /// Label text for each button, set on the clone's child UILabel. It needs the same complete set
    /// of keys as buttonObjName_.
    /// </summary>
    private readonly Dictionary<DEBUGBUTTON, string> buttonName_ = new Dictionary<DEBUGBUTTON, string>(){
        {DEBUGBUTTON.DEBUGOFF                            ,"デバッグモードをオフにします（もう一度表示させたいときはアプリを落としてください）"}
        ,{DEBUGBUTTON.TITLE                              ,"タイトルへ戻る"   }
        ,{DEBUGBUTTON.HEADERCHANGE                       ,"新、旧のヘッダーを入れ替えます"   }
        ,{DEBUGBUTTON.PACK                               ,"カードを7枚追加します（パックの購入）"   }
        ,{DEBUGBUTTON.CREATEDUST_100000                  ,"粉を生成します（100000）"   }
    };


    #region 継承メソッド
    public override void Awake()
    {
        self = this;
    }
    #endregion

    void Start()
    {
		init();

        debugOff = false;
        menuControl = GameObject.Find("Controller").GetComponent<MenuControl>();
    }

	void OnDestroy()
	{
		destroy();
		//シングルトン
		self=null;
	}

    /*
     * 初期化処理
     * デバッグウィンドウを非アクティブにしておく
     */
    public void Init()
    {
        // Hides the window and the template btnBase. Each clone is made active on its own when it
        // is built.
        windowBase.gameObject.SetActive(false);
        btnBase.SetActive(false);
    }

    /*
     * ウィンドウの表示状態の変更
     * 引数　window　画面の状態
     */
    public void WindowState(WINDOW window)
    {
        switch (window)
        {
            case WINDOW.OPEN:
                windowBase.SetActive(true);
                
                // The window grows from zero to full scale. localScale is set to the start value
                // as well, so it begins collapsed before the tween's first update.
                TweenScale ws_Open = windowBase.GetComponent<TweenScale>();
                ws_Open.from = Vector3.zero;
                ws_Open.to = Vector3.one;
                ws_Open.duration = 0.2f;
                ws_Open.enabled = true;
                ws_Open.ResetToBeginning();
                // EventDelegate.Set replaces any earlier onFinished handler, so the close handler
                // left from a previous close will not hide the window again after an open.
                EventDelegate.Set(ws_Open.onFinished, OnFinish_WindowOpen);
                windowBase.transform.localScale = ws_Open.from;
                
                bg.SetActive(true);
                TweenAlpha ta_Open = bg.GetComponent<TweenAlpha>();
                ta_Open.from = 0.0f;
                // The background fades in only to half opacity, dimming the screen behind the
                // window.
                ta_Open.to = 0.5f;
                ta_Open.duration = 0.2f;
                ta_Open.enabled = true;
                ta_Open.ResetToBeginning();
                bg.GetComponent<UISprite>().alpha = ta_Open.from;

                // The buttons are built only once, and later opens reuse them.
                if (btnCreate == null)
                {
                    btnCreate = new GameObject[(int)DEBUGBUTTON.MAX];
                    // Button i is placed at y = -100 * i, so PACK (3) sits at -300 and
                    // CREATEDUST_100000 (4) at -400.
                    float distence = 100;
                    for (int i = 0; i < (int)DEBUGBUTTON.MAX; i++)
                    {
                        Vector3 localpos = new Vector3(0, i * -distence, 0);
                        // NGUITools.AddChild instantiates a copy of btnBase as a child of
                        // scrollView.
                        btnCreate[i] = NGUITools.AddChild(scrollView, btnBase);
                        btnCreate[i].transform.localPosition = localpos;
                        btnCreate[i].name = buttonObjName_[(DEBUGBUTTON)i];
                        btnCreate[i].SetActive(true);
                        
                        btnCreate[i].GetComponentInChildren<UILabel>().text = buttonName_[(DEBUGBUTTON)i];
                    }
                }

                break;
            // Close does not deactivate anything here. Both objects stay visible until the scale
            // tween finishes and OnFinish_WindowClose runs.
            case WINDOW.CLOSE:
                TweenScale ws_Close = windowBase.GetComponent<TweenScale>();
                ws_Close.from = Vector3.one;
                ws_Close.to = Vector3.zero;
                ws_Close.duration = 0.2f;
                ws_Close.enabled = true;
				ws_Close.ResetToBeginning();
                EventDelegate.Set(ws_Close.onFinished, OnFinish_WindowClose);
                windowBase.transform.localScale = ws_Close.from;

                TweenAlpha ta_Close = bg.GetComponent<TweenAlpha>();
                ta_Close.from = 0.5f;
                ta_Close.to = 0.0f;
                ta_Close.duration = 0.2f;
                ta_Close.enabled = true;
				ta_Close.ResetToBeginning();
                bg.GetComponent<UISprite>().alpha = ta_Close.from;
                break;
        }
    }

    public void OnFinish_WindowOpen()
    {
    }

    /// <summary>
    /// Hooked as the close tween's onFinished. It hides the window and the background once the
    /// shrink animation ends.
    /// </summary>
    public void OnFinish_WindowClose()
    {
        windowBase.SetActive(false);
        bg.SetActive(false);
    }

    #region ボタン系の処理

    //ウィンドウ消去
    public void OnClick_Back()
    {
        WindowState(WINDOW.CLOSE);
    }

    public void OnClick_Debug()
    {
        // UIButton.current is the button whose click is being handled. Its object name, taken from
        // buttonObjName_, picks the action.
        GameObject obj = UIButton.current.gameObject;
        switch (obj.name)
        {
            case "BtnDebug_OFF":
                // Records that debug mode was turned off, then closes the window.
                debugOff = true;
                WindowState(WINDOW.CLOSE);
                break;
            case "BtnTitle":
                //メインメニューの取得
                if (menuControl != null)
                {
                    menuControl.gotoPage("Title", true);
                }
                break;
            case "BtnHeaderChange":
                break;
            case "BtnPackBuy":
                StartCoroutine(Pack());       //パック購入
                break;
            case "BtnCreateDust_100000":
                StartCoroutine(Create_Dust_100000());   //粉を生成（100000）
                break;
            
            default:
                break;
        }
    }

    #endregion

    #region デバッグ用メソッド

    //デバッグ可動用オブジェクトの登録
    // 登録するのはSTARTENTRYSCENEなので、ログ画面を作るデバッグボタンを作ってもらい、そこから配置してもらいます。
    // ログ
    public void SetDebugButton(GameObject obj_)
    {
        // Keeps a reference to the given object and hides it straight away.
        debugButton = obj_;
        debugButton.SetActive(false);
    }

    /// <summary>
    /// Sends two requests in order: buy, then open, and the open is sent only if the buy reports
    /// errorType 0. A nonzero errorType at either step ends the coroutine at once, and LoadEnd runs
    /// only when both succeed.
    /// </summary>
    private IEnumerator Pack()
    {
        PnlLoadingShort.self.LoadStart();

        //購入
        post = new Connect.WaitForPost(ConnectConfig.ApiType.SHOP_PACK_BUY, Connect.ResultType.JSON, true, false, PACK_BUY, null, 3f);
        yield return post;
        if (post.con.errorType == 0)
        {
            //開封
            post = new Connect.WaitForPost(ConnectConfig.ApiType.SHOP_PACK_OPEN, Connect.ResultType.JSON, true, false, PACK_OPEN, null, 3f);
            yield return post;
            if (post.con.errorType == 0)
            {
            }else{
                yield break;
            }
        }
        else
        {
            yield break;
        }

        PnlLoadingShort.self.LoadEnd();
    }

    //粉を生成（100000）
    //サーバーに粉生成命令を出している処理
    private IEnumerator Create_Dust_100000()
    {
        // Works like Pack, but with a single DEBUG_CREATE_DUST request. LoadEnd is reached only
        // when errorType is 0.
        PnlLoadingShort.self.LoadStart();
        
        //粉生成
        post = new Connect.WaitForPost(ConnectConfig.ApiType.DEBUG_CREATE_DUST, Connect.ResultType.JSON, true, false, CREATE_DUST_100000, null, 3f);
        yield return post;
        if (post.con.errorType == 0)
        {
        }
        else
        {
            yield break;
        }
        
        PnlLoadingShort.self.LoadEnd();
    }
    
    /// <summary>
    /// Connect calls this at each stage through ref on the container. Only INIT acts, adding field
    /// "p" with the value "1" to the POST data.
    /// </summary>
    private void PACK_BUY(ConnectStatus stat, ref ConnectContainer container)
    {
        switch (stat)
        {
            case ConnectStatus.INIT:

                container.post.Add("p", 1.ToString());
                break;
            case ConnectStatus.VALIDATE:
                break;
            case ConnectStatus.FINISH:
                break;
            case ConnectStatus.ERROR:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Same shape as PACK_BUY: at INIT it adds "p" = "1" for the open request.
    /// </summary>
    private void PACK_OPEN(ConnectStatus stat, ref ConnectContainer container)
    {
        switch (stat)
        {
            case ConnectStatus.INIT:

                container.post.Add("p", 1.ToString());
                break;
            case ConnectStatus.VALIDATE:
                break;
            case ConnectStatus.FINISH:
                break;
            case ConnectStatus.ERROR:
                break;
            default:
                break;
        }
    }

    private void CREATE_DUST_100000(ConnectStatus stat, ref ConnectContainer container)
    {
        switch (stat)
        {
            case ConnectStatus.INIT:
                
                // Sends the amount as the string "100000", which matches the value in the button's
                // label.
                container.post.Add("n", 100000.ToString());
                break;
            case ConnectStatus.VALIDATE:
                break;
            case ConnectStatus.FINISH:
                break;
            case ConnectStatus.ERROR:
                break;
            default:
                break;
        }
    }
    
	#endregion
}
