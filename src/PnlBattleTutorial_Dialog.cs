/*
 * Drives a battle tutorial overlay made of three parts: a main explanation dialog, a
 * skip-confirmation dialog and a bobbing pointer arrow. Each part is shown or hidden by a short
 * coroutine that fades alpha and stretches plate scale over real time. Init must run first. It
 * stores the UI helpers and reads the TOP layer's X scale, and through PartsInit it caches
 * components from the serialized obj array and puts them in their hidden start pose. Callers then
 * use SwitchBattleTutorial_DialogCor, which writes the shared state field and starts the matching
 * coroutine. Running coroutines poll that field every frame and stop early when the opposite
 * request arrives, while click callbacks hand their changes to UIControl.SwitchUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BattleData;

/// <summary>
/// パネルバトルチュートリアル[会話]
/// </summary>
public class PnlBattleTutorial_Dialog : MonoBehaviour
{
    #region PRIVATE_VALIABLE
    /* - private - */
    /* 便利用クラス */
    private UIControl uiControl;
    /// <summary>
    /// Used only for its GetFrameRate value, which sets the phase of the arrow's up-and-down motion
    /// in ArrowMove_02.
    /// </summary>
    private PnlTopUI topUI;
    /* UIステータス */
    [SerializeField]
    private BATTLETUTORIAL_DIALOG_STATE state;
    /* パネル */
    [SerializeField]
    private UIPanel pnl;
    /* Ｘスケール(レイヤーの大きさによる算出する際に利用) */
    private float rootScaleX_;
    /* デバッグ用 */
    [SerializeField]
    private Vector3 debugvec3;

    /* 表示部品 */
    [SerializeField]
    private GameObject[] obj = new GameObject[(int)BATTLETUTORIAL_DIALOG_OBJPARTS.MAX];
    /* 表示部品（スプライト） */
    private UISprite[] spr = new UISprite[(int)BATTLETUTORIAL_DIALOG_SPRPARTS.MAX];
    /* 表示部品（テクスチャー） */
    private UITexture[] tex = new UITexture[(int)BATTLETUTORIAL_DIALOG_TEXPARTS.MAX];
    /* 表示部品（ラベル） */
    private UILabel[] lbl = new UILabel[(int)BATTLETUTORIAL_DIALOG_LBLPARTS.MAX];
    /* ワールド位置の保管 */
    private Vector3 localPos = Vector3.zero;
    /* カードＩＤ */
    private long cdid = -1;
	/* チュートリアル3ステータス */
	private long tutorial3_State_ = -1;
	/* バトルチュートリアル３ワード */
	private readonly Dictionary<TCGCommon.TUTORIAL3_STATE, string> lblHeaderDic =
		new Dictionary<TCGCommon.TUTORIAL3_STATE, string>() {
			{TCGCommon.TUTORIAL3_STATE.VIRUS		,"-ウイルス-"},
			{TCGCommon.TUTORIAL3_STATE.FAST			,"-クイック-"},
			{TCGCommon.TUTORIAL3_STATE.IMPACT		,"-インパクト-"},
			{TCGCommon.TUTORIAL3_STATE.GUARDIAN		,"-ガーディアン-"},
			{TCGCommon.TUTORIAL3_STATE.HIDDEN		,"-シャドウ-"},
			{TCGCommon.TUTORIAL3_STATE.REWORD		,"-リワード-"},
			{TCGCommon.TUTORIAL3_STATE.CHARGE		,"-チャージ-"},
			{TCGCommon.TUTORIAL3_STATE.BOOST		,"-ブースト-"},
			{TCGCommon.TUTORIAL3_STATE.OVER			,"-オーバーヒート-"},
			{TCGCommon.TUTORIAL3_STATE.CHOICE		,"-チョイス-"},
			{TCGCommon.TUTORIAL3_STATE.BACK_MEMORY	,"-MEMORY-"},
        };
	/* チュートリアル３ワード */
	private readonly Dictionary<TCGCommon.TUTORIAL3_STATE, string> lblDetialDic =
		new Dictionary<TCGCommon.TUTORIAL3_STATE, string>() {
			{TCGCommon.TUTORIAL3_STATE.VIRUS		,"相手プレイヤーに直接ダメージを与えることで、そのユニット"
													+ "と同じ学問のウイルスカードを相手の手札に押し付ける。ウ"
													+ "イルスカードは５種類あり、効果は学問によって異なる。\n\n"
													+ "生物学\u3000：最初に使用するユニットのコストが（１）"
													+ "\u3000\u3000\u3000\u3000\u3000増える。\n"
													+ "機械工学：ターン開始時、あなたは１ダメージを受け"
													+ "\u3000\u3000\u3000\u3000\u3000る。\n"
													+ "文化学\u3000：ターン終了時までランダムで１枚のカード"
													+ "\u3000\u3000\u3000\u3000\u3000のコストが（１）増える。\n"
													+ "医学\u3000\u3000：ターン開始時、相手は１回復する。\n"
													+ "化学\u3000\u3000：最初に使用するスペルのコストが（１）増"
													+ "\u3000\u3000\u3000\u3000\u3000える。"},
			{TCGCommon.TUTORIAL3_STATE.FAST			,"場に出したターンからすぐに攻撃することができる。"},
			{TCGCommon.TUTORIAL3_STATE.IMPACT		,"相手ユニットを攻撃したとき、"
													+ "攻撃したユニットのパワーが相手"
													+ "ユニットのＨＰを超えていた場合、"
													+ "超えた分のダメージを相手プレイヤ"
													+ "ーに与える。"},
			{TCGCommon.TUTORIAL3_STATE.GUARDIAN		,"相手ユニットはガーディアンを持つユ"
													+ "ニットしか攻撃できない。"},
			{TCGCommon.TUTORIAL3_STATE.HIDDEN		,"相手はこのユニットを攻撃対象として選ぶことができない。（攻撃"
													+ "してもシャドウ能力は失われない。能力やスペルの効果で選ぶこと"
													+ "はできる。）"},
			{TCGCommon.TUTORIAL3_STATE.REWORD		,"相手ユニットを攻撃し、相手ユニットのみが破壊されたとき、"
													+ "〈リワードカード〉１枚を手札に加える。（リワードカードは全３"
													+ "種類。ランダムに１枚が手札に加わる）\n\n"
													+ "金貨：ユニット１体を+1/+0する。\n"
													+ "銀貨：ユニット１体を+0/+1する。\n"
													+ "銅貨：ターンの終了時までメモリーを２増やす。"},
			{TCGCommon.TUTORIAL3_STATE.CHARGE		,"あなたのターン終了時、「チャージ：」以下に記載された効果が"
													+ "１回発動する。（チャージは３回まで行われる。）"},
			{TCGCommon.TUTORIAL3_STATE.BOOST		,"あなたの場にあるユニットに重ねて出すことで「ブースト：」以下"
													+ "の効果をそのユニットに与えることができる。（ブーストとして使"
													+ "用したカードは墓地に置かれるが、ソウルは増加しない。）"},
			{TCGCommon.TUTORIAL3_STATE.OVER			,"1.自身のメモリーを破壊することでユニットを配置することが可能"
													+ "となる。画面右下のオーバーヒートボタンを押し下げることでオ"
													+ "ーバーヒート状態となり、メモリーが空でもユニットの配置が可"
													+ "能となる。\n\n"
													+ "2.ユニットをオーバーヒート状態で使用した際に発動する能力。"
													+ "「オーバーヒート:」以下の効果が発動する。"},
			{TCGCommon.TUTORIAL3_STATE.CHOICE		,"複数の効果からいずれか１つを選択して使用する。"},
			{TCGCommon.TUTORIAL3_STATE.BACK_MEMORY	,"・ゲーム開始時、「後攻プレイヤー」に自動\u3000"
													+ "的に与えられる。\n"
													+ "・1ターンだけ、使えるメモリーを１つ増や\u3000"
													+ "せる。\n"
													+ "・オーバーヒートでの使用はできない。"},
        };
	/* チュートリアル３ワードサイズ */
	private readonly Dictionary<TCGCommon.TUTORIAL3_STATE, int>	lblDetialSizeDic =
		new Dictionary<TCGCommon.TUTORIAL3_STATE, int>() {
			{TCGCommon.TUTORIAL3_STATE.VIRUS		,25},
			{TCGCommon.TUTORIAL3_STATE.FAST			,30},
			{TCGCommon.TUTORIAL3_STATE.IMPACT		,30},
			{TCGCommon.TUTORIAL3_STATE.GUARDIAN		,30},
			{TCGCommon.TUTORIAL3_STATE.HIDDEN		,30},
			{TCGCommon.TUTORIAL3_STATE.REWORD		,28},
			{TCGCommon.TUTORIAL3_STATE.CHARGE		,30},
			{TCGCommon.TUTORIAL3_STATE.BOOST		,30},
			{TCGCommon.TUTORIAL3_STATE.OVER			,30},
			{TCGCommon.TUTORIAL3_STATE.CHOICE		,30},
			{TCGCommon.TUTORIAL3_STATE.BACK_MEMORY	,30},
        };
    #endregion
    #region Public_Enum
    /* 表示部品リスト */
    public enum BATTLETUTORIAL_DIALOG_OBJPARTS
    {
        /* スプライト関係 */
        SPR_BG = 0,             //背景
        /// <summary>
        /// Each value is an index into the serialized obj array, so the inspector slots must be
        /// filled in this same order; PartsInit reads the component at every index below MAX.
        /// </summary>
        SPR_PLATE_MAIN,         //メインのプレート
        SPR_BUTTON_MAIN,        //進行の制御ボタン
        SPR_ARROW_CENTER,       //矢印（センター）
        SPR_BG_SKIP,            //背景（スキップ）
        SPR_PLATE_SKIP,         //スキップ制御のプレート
        /* ラベル関係 */
        LBL_HEADER_MAIN,        //ヘッダーのTEXT
        LBL_DETIAL_MAIN,        //説明のTEXT
        LBL_HEADER_SKIP,        //ヘッダーのTEXT
        LBL_DETIAL_SKIP,        //説明のTEXT
        /* テクスチャー関係 */
        TEX_DETIAL_MAIN,        //説明一覧の画像
        /* 雑用 */
        OBJ_ARROW_HOLDER,       //矢印の保管庫		
        TEX_CARD,               //共通UIにあったカード画像
        OBJ_TUTORIAL_00,
        OBJ_TUTORIAL_03,
        OBJ_SKIP_BUTTON,        //スキップボタン

        /// <summary>
        /// Sizes the obj array and bounds the PartsInit loop, so any new part must be added above
        /// it.
        /// </summary>
        MAX,
    }
    /* スプライト */
    public enum BATTLETUTORIAL_DIALOG_SPRPARTS
    {
        /// <summary>
        /// Indexes the spr cache. PartsInit fills each slot from the obj part of the matching name,
        /// then SprInit and the coroutines read the slots back.
        /// </summary>
        BG = 0,     //背景
        PLATE_MAIN, //メインのプレート

        BUTTON_MAIN,//進行の制御スプライト

        ARROW_CENTER, //矢印（センター）

        BG_SKIP,	//背景（スキップ）
        PLATE_SKIP, //プレート（スキップ）

        /// <summary>
        /// Sizes the spr array and bounds the SprInit loop.
        /// </summary>
        MAX,
    }
    /* ラベル */
    public enum BATTLETUTORIAL_DIALOG_LBLPARTS
    {
        /// <summary>
        /// Indexes the lbl cache; LblInit writes text only into HEADER and DETIAL, and the two skip
        /// labels keep whatever the scene gives them.
        /// </summary>
        HEADER = 0,			//ヘッダーTEXT
        DETIAL,				//説明のTEXT
        HEADER_SKIP,		//ヘッダーTEXT
        DETIAL_SKIP,		//説明のTEXT

        MAX,
    }
    /* テクスチャー */
    public enum BATTLETUTORIAL_DIALOG_TEXPARTS
    {
        /// <summary>
        /// Indexes the tex cache: DETIAL_MAIN receives the tutorial explanation image and CARD the
        /// card's hand texture.
        /// </summary>
        DETIAL_MAIN = 0,    //説明一覧の画像
        CARD,               //共通UIにあったカード画像

        MAX,
    }
    /* ステータス更新 */
    public enum BATTLETUTORIAL_DIALOG_STATE
    {
        /// <summary>
        /// SwitchBattleTutorial_DialogState writes these values into state. Within each IN/OUT
        /// pair, the newer value also tells the other value's running coroutine to stop.
        /// </summary>
        DIALOG_IN = 0,      //ダイアログ前景を表示
        DIALOG_OUT,         //ダイアログ前景を非表示
		DIALOG_SKIP_IN,		//ダイアログ前景（スキップ確認）を表示
		DIALOG_SKIP_OUT,	//ダイアログ前景（スキップ確認）を非表示
		ARROW_IN,           //矢印を表示
        ARROW_OUT,          //矢印を非表示
        /// <summary>
        /// This value only converts a new world position into localPos; a running ArrowMove_02
        /// notices the change on its next frame and re-anchors the arrow.
        /// </summary>
        ARROW_UPDATE,       //矢印を更新
        MAX,
    }
    #endregion

    #region Public_Method
    /* 初期化					*/
	public void Init(UIControl uiControl_, PnlTopUI topUI_) 
    {
        //UIコントロールクラスの取得
        uiControl = uiControl_;
        // Both references must be set before anything else runs: TypeInit, the coroutines and the
        // callbacks go through uiControl, and ArrowMove_02 goes through topUI.
        topUI = topUI_;
        //Ｘスケールの取得
        rootScaleX_ = uiControl.GetLayer2D(UIControl.LAYER.TOP).transform.localScale.x;
        // The X scale read above is later used to divide world positions in ARROW_UPDATE.
        // PartsInit(true) then caches the components, applies start alphas and scales, and runs
        // TypeInit once.
        PartsInit(true);	//部品の初期化

        // The panel starts hidden; the DIALOG_IN, ARROW_IN and DIALOG_SKIP_IN requests reactivate
        // it.
        gameObject.SetActive(false);
    }

    /* 表示部品の初期化         */
    private void PartsInit(bool initF_)
    {
        //最初はすべての部品を取得する。
        if (initF_)
        {
            //表示登録リストと合わせて取得
            for (int i = 0; i < (int)BATTLETUTORIAL_DIALOG_OBJPARTS.MAX; ++i)
            {
                // Casting the loop index back to the enum lets one switch send each serialized
                // object to the cache slot of its kind.
                BATTLETUTORIAL_DIALOG_OBJPARTS objParts = (BATTLETUTORIAL_DIALOG_OBJPARTS)i;
                switch (objParts)
                {
                    /* スプライト系 */
                    case BATTLETUTORIAL_DIALOG_OBJPARTS.SPR_BG:
                        // The loops in SprInit, LblInit and TexInit dereference these cached slots
                        // without null checks, so each object needs the matching component.
                        spr[(int)BATTLETUTORIAL_DIALOG_SPRPARTS.BG] = obj[(int)objParts].GetComponent<UISprite>();
                        break;

                    case BATTLETUTORIAL_DIALOG_OBJPARTS.SPR_PLATE_MAIN:
                        spr[(int)BATTLETUTORIAL_DIALOG_SPRPARTS.PLATE_MAIN] = obj[(int)objParts].GetComponent<UISprite>();
                        break;

                    case BATTLETUTORIAL_DIALOG_OBJPARTS.SPR_BUTTON_MAIN:
                        spr[(int)BATTLETUTORIAL_DIALOG_SPRPARTS.BUTTON_MAIN] = obj[(int)objParts].GetComponent<UISprite>();
                        break;

                    case BATTLETUTORIAL_DIALOG_OBJPARTS.SPR_ARROW_CENTER:
                        spr[(int)BATTLETUTORIAL_DIALOG_SPRPARTS.ARROW_CENTER] = obj[(int)objParts].GetComponent<UISprite>();
                        break;

					case BATTLETUTORIAL_DIALOG_OBJPARTS.SPR_BG_SKIP:
						spr[(int)BATTLETUTORIAL_DIALOG_SPRPARTS.BG_SKIP] = obj[(int)objParts].GetComponent<UISprite>();
						break;
					case BATTLETUTORIAL_DIALOG_OBJPARTS.SPR_PLATE_SKIP:
						spr[(int)BATTLETUTORIAL_DIALOG_SPRPARTS.PLATE_SKIP] = obj[(int)objParts].GetComponent<UISprite>();
						break;

					/* ラベル系 */
					case BATTLETUTORIAL_DIALOG_OBJPARTS.LBL_HEADER_MAIN:
                        lbl[(int)BATTLETUTORIAL_DIALOG_LBLPARTS.HEADER] = obj[(int)objParts].GetComponent<UILabel>();
                        break;

                    case BATTLETUTORIAL_DIALOG_OBJPARTS.LBL_DETIAL_MAIN:
                        lbl[(int)BATTLETUTORIAL_DIALOG_LBLPARTS.DETIAL] = obj[(int)objParts].GetComponent<UILabel>();
                        break;

					case BATTLETUTORIAL_DIALOG_OBJPARTS.LBL_HEADER_SKIP:
						lbl[(int)BATTLETUTORIAL_DIALOG_LBLPARTS.HEADER_SKIP] = obj[(int)objParts].GetComponent<UILabel>();
						break;

					case BATTLETUTORIAL_DIALOG_OBJPARTS.LBL_DETIAL_SKIP:
						lbl[(int)BATTLETUTORIAL_DIALOG_LBLPARTS.DETIAL_SKIP] = obj[(int)objParts].GetComponent<UILabel>();
						break;

					/* テクスチャー */
					case BATTLETUTORIAL_DIALOG_OBJPARTS.TEX_DETIAL_MAIN:
                        tex[(int)BATTLETUTORIAL_DIALOG_TEXPARTS.DETIAL_MAIN] = obj[(int)objParts].GetComponent<UITexture>();
                        break;

                    /* 雑用 */
                    case BATTLETUTORIAL_DIALOG_OBJPARTS.OBJ_ARROW_HOLDER:
                        // The arrow holder is not cached. Its widget alpha is zeroed here so the
                        // arrow starts invisible, and ArrowIn and ArrowOut fetch the widget again
                        // each time they run.
                        UIWidget wgt;
                        wgt = obj[(int)objParts].GetComponent<UIWidget>();
                        wgt.alpha = 0.0f;
                        break;

					case BATTLETUTORIAL_DIALOG_OBJPARTS.TEX_CARD:
						tex[(int)BATTLETUTORIAL_DIALOG_TEXPARTS.CARD] = obj[(int)objParts].GetComponent<UITexture>();
						break;

					/* 例外 */
					case BATTLETUTORIAL_DIALOG_OBJPARTS.OBJ_TUTORIAL_00:
					// These objects need no set-up here and are reached only through obj.
					case BATTLETUTORIAL_DIALOG_OBJPARTS.OBJ_SKIP_BUTTON:
						break;
					case BATTLETUTORIAL_DIALOG_OBJPARTS.OBJ_TUTORIAL_03:	//スキップボタンをコントロールできるやつ
						// The tutorial-03 object is shown or hidden once, at init, by game type.
						// The four practice and debug types listed turn it on, and every other
						// type turns it off.
						TCGCommon.GAMETYPE gState =	ConnectControl.self.GetGameType(false);
						switch (gState) {
							case TCGCommon.GAMETYPE.PRACTICE:
							case TCGCommon.GAMETYPE.DEBUG_SOLO:
							case TCGCommon.GAMETYPE.DEBUG_QUARATOR_PRACTICE:
							case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_RPACTICE:
								obj[(int)BATTLETUTORIAL_DIALOG_OBJPARTS.OBJ_TUTORIAL_03].SetActive(true);
								break;
							default:
								obj[(int)BATTLETUTORIAL_DIALOG_OBJPARTS.OBJ_TUTORIAL_03].SetActive(false);
								break;
						}
						break;
				}
            }
            //初期化に必要な状況を入れていく。
            SprInit();
        }
        // Runs on every PartsInit call, while component caching and SprInit happen only when
        // initF_ is true.
        TypeInit(); //行動状況を確認して欲しいTypeをリセットする。
    }

    /* リストの仕様状況を用いて、部品の必要な初期化を行う。     */
    private void TypeInit()
    {
        //現在のチュートリアル進行状況を取得する。
        TCGCommon.TUTORIAL_STATE status_ = ConnectControl.self.GetTutorialState();

        // Restores full panel alpha on each refresh; the fade coroutines change only sprite and
        // widget alphas.
        pnl.alpha = 1.0f;

        //テキスト
        LblInit(status_);
        //テクスチャー
        TexInit(status_);

        //カード展開用のコンポーネントがTexから分離したので、別で読み込むように変更した。
        BattleTutorialCard btc =
            obj[(int)BATTLETUTORIAL_DIALOG_OBJPARTS.TEX_CARD].GetComponent<BattleTutorialCard>();
        // The card view component is optional, and card set-up is skipped when the card-image
        // object lacks it. Otherwise it receives the data looked up for cdid, which is -1 when
        // DIALOG_IN passed no card.
        if (btc != null)
        {
            BattleData.CARDDATA cd_ = ConnectControl.self.GetBaseCardData(cdid);
            btc.Init(uiControl, cd_);
        }
    }

    /* スプライトの初期化       */
    private void SprInit()
    {
        // Puts every dialog sprite in its hidden start pose. Backgrounds and the centre arrow
        // become fully transparent, plates are flattened to zero Y scale for the entry coroutines
        // to grow, and the button sprite is left as is.
        for (int i = 0; i < (int)BATTLETUTORIAL_DIALOG_SPRPARTS.MAX; i++)
        {
            UISprite spr_ = spr[i];
            BATTLETUTORIAL_DIALOG_SPRPARTS id_ = (BATTLETUTORIAL_DIALOG_SPRPARTS)i;
            switch (id_)
            {
                case BATTLETUTORIAL_DIALOG_SPRPARTS.BG:
                    spr_.alpha = 0.0f;
                    break;
                case BATTLETUTORIAL_DIALOG_SPRPARTS.PLATE_MAIN:
                    // Zero Y scale matches startScale_ in BattleTutorial_DialogIn, which grows Y
                    // from 0 to 1.
                    spr_.transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);
                    break;
                case BATTLETUTORIAL_DIALOG_SPRPARTS.BUTTON_MAIN:
                    break;
                case BATTLETUTORIAL_DIALOG_SPRPARTS.ARROW_CENTER:
                    //インスペクター側で常時ループ再生させるので、アルファ値を変更するだけ
                    spr_.alpha = 0.0f;
                    break;
				case BATTLETUTORIAL_DIALOG_SPRPARTS.BG_SKIP:
					spr_.alpha = 0.0f;
					break;
				case BATTLETUTORIAL_DIALOG_SPRPARTS.PLATE_SKIP:
					spr_.transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);
					break;
			}
        }
    }

    /* ラベルの初期化           */
    private void LblInit(TCGCommon.TUTORIAL_STATE state_)
    {
        // The text depends on cdid and tutorial3_State_, both stored by the last DIALOG_IN
        // request.
        for (int i = 0; i < (int)BATTLETUTORIAL_DIALOG_LBLPARTS.MAX; i++)
        {
            UILabel lbl_ = lbl[i];
            BATTLETUTORIAL_DIALOG_LBLPARTS id_ = (BATTLETUTORIAL_DIALOG_LBLPARTS)i;
            switch (id_)
            {
                case BATTLETUTORIAL_DIALOG_LBLPARTS.HEADER:
                    // A cdid of -1, the default when DIALOG_IN gets no card, selects the generic
                    // header; any other id switches to the keyword header for tutorial3_State_.
                    if (cdid == -1) {
                        lbl_.text = "-TUTORIAL-";
                    } else {
						// The long is narrowed to int and cast to the enum. A value with no entry
						// in lblHeaderDic leaves the previous header text in place. Example:
						// DIALOG_IN with a card id and param_ set to GUARDIAN shows the guardian
						// header here and, below, the guardian text at font size 30.
						TCGCommon.TUTORIAL3_STATE status = (TCGCommon.TUTORIAL3_STATE)(int)tutorial3_State_;
						if (lblHeaderDic.ContainsKey(status)) {
							lbl_.text = lblHeaderDic[status];
						}
                    }
                    break;
                case BATTLETUTORIAL_DIALOG_LBLPARTS.DETIAL:
                    // Clearing the text and resetting the size to 30 first means a dialog without
                    // a card shows an empty detail label, and a previous keyword's smaller font
                    // does not carry over.
                    lbl_.text = string.Empty;
                    lbl_.fontSize = 30;
                    //詳細文字
                    if (cdid != -1)
                    {  
						TCGCommon.TUTORIAL3_STATE status = (TCGCommon.TUTORIAL3_STATE)(int)tutorial3_State_;
						if (lblDetialDic.ContainsKey(status)) {
							lbl_.text = lblDetialDic[status];
						}
                        //フォントサイズ更新
						if (lblDetialSizeDic.ContainsKey(status)) {
							// VIRUS uses 25 and REWORD 28, and every other entry stays at 30.
							lbl_.fontSize = (int)lblDetialSizeDic[status];
						}
                    }

                    break;
                // The skip labels are not touched here.
                case BATTLETUTORIAL_DIALOG_LBLPARTS.HEADER_SKIP:

                    break;
                case BATTLETUTORIAL_DIALOG_LBLPARTS.DETIAL_SKIP:

                    break;
            }
        }
    }

    /* テクスチャーの初期化     */
    private void TexInit(TCGCommon.TUTORIAL_STATE state_)
    {
        //現在のチュートリアル進行状況を取得する。
        TCGCommon.TUTORIAL_STATE status_ = ConnectControl.self.GetTutorialState();

        // The image follows the tutorial's current progress, as returned by GetTutorialState.
        for (int i = 0; i < (int)BATTLETUTORIAL_DIALOG_TEXPARTS.MAX; i++)
        {
            BATTLETUTORIAL_DIALOG_TEXPARTS id_ = (BATTLETUTORIAL_DIALOG_TEXPARTS)i;
            UITexture tex_ = tex[i];
            switch (id_)
            {
                #region CASE_MAIN
                //詳細説明（画像参照）
                case BATTLETUTORIAL_DIALOG_TEXPARTS.DETIAL_MAIN:
                    // Replaces the explanation image on every refresh with whatever
                    // GetTutorialData returns for that progress.
                    tex_.mainTexture = ConnectControl.self.GetTutorialData(status_);
                    break;
				#endregion
				#region CASE_SKIP
				//カード画像
				case BATTLETUTORIAL_DIALOG_TEXPARTS.CARD:
                    // With no card (cdid -1), the card texture keeps its previous image.
                    if (cdid != -1) {
                        CARDDATA cd_ = ConnectControl.self.GetBaseCardData(cdid);
                        // The texture lookup is keyed by the card data's MID, not by cdid, and the
                        // HAND variant is the one displayed.
                        TEXDATA td_ = ConnectControl.self.GetTexData(cd_.GetMID());
                        tex_.mainTexture = td_.GetTexture(TEXDATA.TEX.HAND);
                    }
					break;
				#endregion
			}
        }
    }
	#endregion

	#region External_Method
	/* ダイアログを操作するためのステータス更新を行う。		*/
	public void SwitchBattleTutorial_DialogState(BATTLETUTORIAL_DIALOG_STATE state_)
    {
        // Every transition is written to the battle debug log before it is stored.
        TCGCommon.BattleDebugLog("SwitchBattleTutorial_DialogState::" + state_.ToString());
        // The coroutines read this field each frame, so writing it is also how a running animation
        // is told to stop.
        state = state_;
    }

    /* ダイアログを操作するためのステータス更新（コルーチン）   */
    public void SwitchBattleTutorial_DialogCor(BATTLETUTORIAL_DIALOG_STATE state_,
        Vector3 wPos_ = new Vector3(), long cdid_ = -1, long param_ = -1)
    {
        // Storing the new state first lets coroutines that are already running see it on their
        // next frame.
        SwitchBattleTutorial_DialogState(state_);
        switch (state)
        {
            case BATTLETUTORIAL_DIALOG_STATE.DIALOG_IN:
                // These must be stored before the coroutine starts, because
                // BattleTutorial_DialogIn calls TypeInit, which reads them to choose the header,
                // detail text and card image.
                cdid = cdid_;
				tutorial3_State_ = param_;
				// The object is activated before StartCoroutine because Unity cannot start
				// coroutines on an inactive GameObject.
				gameObject.SetActive(true);
                StartCoroutine(BattleTutorial_DialogIn());
                break;

            case BATTLETUTORIAL_DIALOG_STATE.DIALOG_OUT:
                StartCoroutine(BattleTutorial_DialogOut());
                break;

            case BATTLETUTORIAL_DIALOG_STATE.ARROW_IN:
                gameObject.SetActive(true);
                // This nested call turns wPos_ into localPos before ArrowIn starts ArrowMove_02,
                // which reads localPos at once. It also leaves state set to ARROW_UPDATE rather
                // than ARROW_IN.
                SwitchBattleTutorial_DialogCor(BATTLETUTORIAL_DIALOG_STATE.ARROW_UPDATE, wPos_);
                StartCoroutine(BattleTutorial_ArrowIn());
                break;

            case BATTLETUTORIAL_DIALOG_STATE.ARROW_OUT:
                StartCoroutine(BattleTutorial_ArrowOut());
                break;

            case BATTLETUTORIAL_DIALOG_STATE.ARROW_UPDATE:
                //※ワールド座標からローカルに直して行っているので、この特殊な処理がある。
                localPos = new Vector3(wPos_.x / rootScaleX_, wPos_.y / rootScaleX_, wPos_.z);
                break;

			case BATTLETUTORIAL_DIALOG_STATE.DIALOG_SKIP_IN:
				// Activation again comes first so the coroutine can start.
				gameObject.SetActive(true);
				StartCoroutine(BattleTutorial_Dialog_Skip_In());
				break;

			case BATTLETUTORIAL_DIALOG_STATE.DIALOG_SKIP_OUT:
				StartCoroutine(BattleTutorial_Dialog_Skip_Out());
				break;
		}
    }
	#endregion

	#region Internal_Method
	/*	ダイアログの動きを制御する。													*/
	private IEnumerator BattleTutorial_DialogIn()
    {
		// While the dialog is open, the Android back button calls OnClick_Dialog;
		// BattleTutorial_DialogOut pops this entry.
		AndroidBackButtonMgr.self.Push(this, "OnClick_Dialog");

        //部品の初期化
        TypeInit();

        //リアルタイムを用いて、計測していく。
        float startTime_;
        float limitTime_;
        float rate_;

        //入場設定
        startTime_ = Time.realtimeSinceStartup;
        // Real time is used, so the 0.2-second entry plays at the same speed whatever
        // Time.timeScale is.
        limitTime_ = 0.2f;
        rate_ = 0.0f;

        Vector3 startScale_ = new Vector3(1.0f, 0.0f, 1.0f);//スケールの最初の値を保管しておく。

        while (true)
        {
            //リアルタイムを用いて、計測していく。
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            // rate_ climbs from 0 to 1 over limitTime_; at 0.1 s it is 0.5.
            rate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);

            UISprite spr_Bg_ = spr[(int)BATTLETUTORIAL_DIALOG_SPRPARTS.BG];
            UISprite plate_ = spr[(int)BATTLETUTORIAL_DIALOG_SPRPARTS.PLATE_MAIN];

            // The added sine makes the plate open faster early without overshooting. At rate 0.5
            // the Y scale is 0.5 + 0.2 = 0.7, and at rate 1 the sine is 0, so Y ends at exactly 1.
            float deg_ = 180 * rate_;
            float sin_ = Mathf.Sin(Mathf.Deg2Rad * deg_);

            Vector3 endScale_ = startScale_ + new Vector3(0.0f, rate_, 0.0f) 
                + new Vector3(0.0f, sin_ * 0.2f, 0.0f);

            // Max only ever raises alpha, so a part left brighter by an earlier fade does not dip.
            // The background tops out at 0.3 and the plate at 1.
            spr_Bg_.alpha = Mathf.Max(spr_Bg_.alpha, rate_ * 0.3f);
            plate_.alpha = Mathf.Max(plate_.alpha, rate_);
            plate_.transform.localScale = endScale_;

            // A DIALOG_OUT request ends the entry early, leaving the plate scale wherever it
            // reached.
            if (rate_ >= 1.0f || state == BATTLETUTORIAL_DIALOG_STATE.DIALOG_OUT)
            {
                break;
            }
            yield return null;
        }
    }

    /*  ダイアログの動きを停止する。                                    */
    private IEnumerator BattleTutorial_DialogOut()
    {
		// Paired with the Push in BattleTutorial_DialogIn.
		AndroidBackButtonMgr.self.Pop();

		//リアルタイムを用いて、計測していく。
		float startTime_;
        float limitTime_;
        float rate_;

        //停止設定
        startTime_ = Time.realtimeSinceStartup;
        limitTime_ = 0.2f;
        rate_ = 0.0f;

        while (true)
        {
            //リアルタイムを用いて、計測していく。
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            // rate_ again goes from 0 to 1 over 0.2 s of real time.
            rate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);

            UISprite spr_Bg_ = spr[(int)BATTLETUTORIAL_DIALOG_SPRPARTS.BG];
            UISprite plate_ = spr[(int)BATTLETUTORIAL_DIALOG_SPRPARTS.PLATE_MAIN];

            // Min only ever lowers alpha: the background goes from 0.3 to 0 and the plate from 1
            // to 0. At rate 0.5 they are 0.15 and 0.5. The plate's Y scale is not reset.
            spr_Bg_.alpha = Mathf.Min(spr_Bg_.alpha, 0.3f - rate_ * 0.3f);
            plate_.alpha = Mathf.Min(plate_.alpha, 1.0f - rate_);

            // A new DIALOG_IN stops this fade so the entry coroutine can raise alpha again without
            // competition.
            if (rate_ >= 1.0f || state == BATTLETUTORIAL_DIALOG_STATE.DIALOG_IN)
            {
                break;
            }
            yield return null;
        }
    }

    /*  矢印の動きを制御する。                                          */
    private IEnumerator BattleTutorial_ArrowIn()
    {
        //リアルタイムを用いて、計測していく。
        float startTime_;
        float limitTime_;
        float rate_;

        //入場設定
        startTime_ = Time.realtimeSinceStartup;
        // The arrow fades in over 0.2 s.
        limitTime_ = 0.2f;
        rate_ = 0.0f;

        UIWidget wgt_ = obj[(int)BATTLETUTORIAL_DIALOG_OBJPARTS.OBJ_ARROW_HOLDER].GetComponent<UIWidget>();

        //コルーチンで矢印を動かしていく。
        StartCoroutine(ArrowMove_02());

        // ArrowMove_02, started just above, keeps running after this fade-in ends, until state
        // becomes ARROW_OUT.
        while (true)
        {
            //リアルタイムを用いて、計測していく。
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);

            // Max only ever raises alpha, so an arrow caught half-faded does not drop back to
            // zero.
            wgt_.alpha = Mathf.Max(wgt_.alpha, rate_);
            // An ARROW_OUT request cuts the fade-in short.
            if (state == BATTLETUTORIAL_DIALOG_STATE.ARROW_OUT || rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }
    }

    /*  矢印の動きを制御する。（点滅するタイプ）    */
    private IEnumerator ArrowMove_01()
    {
        //センターの矢印に透明しておく
        spr[(int)BATTLETUTORIAL_DIALOG_SPRPARTS.ARROW_CENTER].alpha = 0.0f;

        //矢印のループの値
        float arrowLimitTime_ = 1.5f;
        // Each blink lasts 1.5 s. Alpha follows sin(180°·rate), rising from 0 to 1 at 0.75 s and
        // falling back to 0 at 1.5 s.
        float arrow_One_LimitTime_ = arrowLimitTime_;
        float arrowStartTime = Time.realtimeSinceStartup;
        while (true)
        {
            //矢印の点滅ループ
            float arrowNowTime_ = Mathf.Max(0.0f, Time.realtimeSinceStartup - arrowStartTime);
            // The Max with 0 above keeps the elapsed time non-negative, and the Min here caps the
            // rate at 1 at the end of a cycle.
            float arrowRate_ = Mathf.Min(1.0f, arrowNowTime_ / arrow_One_LimitTime_);

            float deg_ = 180 * arrowRate_;
            float sin_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);

            spr[(int)BATTLETUTORIAL_DIALOG_SPRPARTS.ARROW_CENTER].alpha = sin_;
            if (arrowRate_ >= 1.0f)
            {
                // Resetting the start time when a cycle completes is what makes the blink repeat.
                arrowStartTime = Time.realtimeSinceStartup;
            }

            // Only ARROW_OUT ends the loop.
            if (state == BATTLETUTORIAL_DIALOG_STATE.ARROW_OUT)
            {
                break;
            }
            yield return null;
        }
    }

    /*  矢印の動きを制御する。（位置が分かりやすいから、上下するタイプ）    */
    private IEnumerator ArrowMove_02()
    {
        //センターの矢印を不透明にしておく
        spr[(int)BATTLETUTORIAL_DIALOG_SPRPARTS.ARROW_CENTER].alpha = 1.0f;

        //矢印でなぞるオブジェクトに現在位置を入れる
        obj[(int)BATTLETUTORIAL_DIALOG_OBJPARTS.OBJ_ARROW_HOLDER].transform.localPosition = new Vector3(localPos.x, localPos.y, 0);
        // localPos.z becomes the holder's Z rotation, so the arrow points at the angle passed in
        // wPos_.z.
        obj[(int)BATTLETUTORIAL_DIALOG_OBJPARTS.OBJ_ARROW_HOLDER].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, localPos.z));
        //動き始めのＥｕｌｅｒの値を正常か異常かの例外のため
        float itera_ = localPos.z;
        // itera_ sets the motion direction. For any nonzero angle the arrow moves up to 50 units
        // along positive parent Y, and for zero it moves along negative Y.
        itera_ = itera_ != 0.0f ? 1.0f : -1.0f;

        //調整用の現在位置の値とEｕｌｅｒの値
        Vector3 startVec3_ = obj[(int)BATTLETUTORIAL_DIALOG_OBJPARTS.OBJ_ARROW_HOLDER].transform.localPosition;
        // checkVec3_ remembers the last applied localPos, so a later ARROW_UPDATE or SetDebugPos
        // can be detected by comparison.
        Vector3 checkVec3_ = localPos;

        //矢印のループの値
        while (true)
        {
            // The phase comes from topUI's GetFrameRate value rather than from this coroutine's
            // own clock.
            float rate_ = topUI.GetFrameRate();

            float deg_ = 180 * rate_;
            float sin_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);
            // sin(180°·rate) gives an offset of 0 at rate 0 and 1, and the full 50 units at rate
            // 0.5.
            Vector3 calcVec3_ = new Vector3(0, 50.0f * itera_, 0) * sin_;

            obj[(int)BATTLETUTORIAL_DIALOG_OBJPARTS.OBJ_ARROW_HOLDER].transform.localPosition = startVec3_ + calcVec3_;
            // Vector3.Equals compares components exactly, so any change to localPos, even in z
            // alone, re-anchors the arrow.
            if (!checkVec3_.Equals(localPos))
            {
                //位置調整
                checkVec3_ = localPos;
                //持続記憶用現在位置の最新化と例外用のEｕｌｅｒの値の最新化
                itera_ = obj[(int)BATTLETUTORIAL_DIALOG_OBJPARTS.OBJ_ARROW_HOLDER].transform.localEulerAngles.z;
                itera_ = itera_ != 0.0f ? 1.0f : -1.0f;
                // z is dropped from the anchor because it holds a rotation, not a depth.
                startVec3_ = new Vector3(localPos.x, localPos.y, 0);
                //矢印でなぞるオブジェクトに更新して現在位置を入れる
                obj[(int)BATTLETUTORIAL_DIALOG_OBJPARTS.OBJ_ARROW_HOLDER].transform.localPosition = startVec3_;
                obj[(int)BATTLETUTORIAL_DIALOG_OBJPARTS.OBJ_ARROW_HOLDER].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, localPos.z));
            }

            // Only ARROW_OUT ends the motion loop; ArrowOut then fades the holder.
            if (state == BATTLETUTORIAL_DIALOG_STATE.ARROW_OUT)
            {
                break;
            }
            yield return null;
        }
    }

    /* 矢印の動きを停止する。                                          */
    private IEnumerator BattleTutorial_ArrowOut()
    {
        //リアルタイムを用いて、計測していく。
        float startTime_;
        float limitTime_;
        float rate_;

        //停止設定
        startTime_ = Time.realtimeSinceStartup;
        // The fade-out takes 0.1 s, half as long as the fade-in.
        limitTime_ = 0.1f;
        rate_ = 0.0f;

        UIWidget wgt_ = obj[(int)BATTLETUTORIAL_DIALOG_OBJPARTS.OBJ_ARROW_HOLDER].GetComponent<UIWidget>();

        //係るオブジェクトの透明度を変えていく。（同時なので、アルファ値で対応する。
        while (true)
        {
            //リアルタイムを用いて、計測していく。
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);

            // Min only ever lowers alpha, from its current value towards 0.
            wgt_.alpha = Mathf.Min(wgt_.alpha, 1.0f - rate_);

            // Both values are checked because an ARROW_IN request ends with state set to
            // ARROW_UPDATE. Either one stops this fade so the arrow can be shown again.
            if (state == BATTLETUTORIAL_DIALOG_STATE.ARROW_IN
                || state == BATTLETUTORIAL_DIALOG_STATE.ARROW_UPDATE)
            {
                break;
            }

            if (rate_ >= 1.0f)
            {
                break;
            }
            yield return null;
        }
    }

	/*	ダイアログの動きを制御する（スキップ確認）										*/
	private IEnumerator BattleTutorial_Dialog_Skip_In() {

		// While the confirmation is open, the Android back button calls OnClick_Cancel.
		AndroidBackButtonMgr.self.Push(this, "OnClick_Cancel");

		//部品の初期化
		TypeInit();

		//リアルタイムを用いて、計測していく。
		float startTime_;
		float limitTime_;
		float rate_;

		//入場設定
		startTime_ = Time.realtimeSinceStartup;
		limitTime_ = 0.2f;
		rate_ = 0.0f;

		Vector3 startScale_ = new Vector3(1.0f, 0.0f, 1.0f);//スケールの最初の値を保管しておく。

		while (true) {
			//リアルタイムを用いて、計測していく。
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			rate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);

			UISprite spr_Bg_ = spr[(int)BATTLETUTORIAL_DIALOG_SPRPARTS.BG_SKIP];
			UISprite plate_Skip_ = spr[(int)BATTLETUTORIAL_DIALOG_SPRPARTS.PLATE_SKIP];

			float deg_ = 180 * rate_;
			float sin_ = Mathf.Sin(Mathf.Deg2Rad * deg_);

			// Unlike the main dialog, the full sine is added here, so the plate overshoots. At
			// rate 0.5 the Y scale is 0.5 + 1 = 1.5, and it settles back to 1 at rate 1.
			Vector3 endScale_ = startScale_ + new Vector3(0.0f, rate_, 0.0f)
				+ new Vector3(0.0f, sin_, 0.0f);

			// The skip background stops at 0.3 alpha and the skip plate at 1.
			spr_Bg_.alpha = Mathf.Max(spr_Bg_.alpha, rate_ * 0.3f);
			plate_Skip_.alpha = Mathf.Max(plate_Skip_.alpha, rate_);
			plate_Skip_.transform.localScale = endScale_;

			// A DIALOG_SKIP_OUT request ends the entry early.
			if (rate_ >= 1.0f || state == BATTLETUTORIAL_DIALOG_STATE.DIALOG_SKIP_OUT) {
				break;
			}
			yield return null;
		}
	}

	/*	ダイアログの動きを停止する（スキップ確認）										*/
	private IEnumerator BattleTutorial_Dialog_Skip_Out() {
		// Paired with the Push in BattleTutorial_Dialog_Skip_In.
		AndroidBackButtonMgr.self.Pop();

		//部品の初期化
		TypeInit();

		//リアルタイムを用いて、計測していく。
		float startTime_;
		float limitTime_;
		float rate_;

		//停止設定
		startTime_ = Time.realtimeSinceStartup;
		limitTime_ = 0.2f;
		rate_ = 0.0f;
		
		while (true) {
            //リアルタイムを用いて、計測していく。
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
			rate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);

			UISprite spr_Bg_ = spr[(int)BATTLETUTORIAL_DIALOG_SPRPARTS.BG_SKIP];
			UISprite plate_Skip_ = spr[(int)BATTLETUTORIAL_DIALOG_SPRPARTS.PLATE_SKIP];

			// Same fade as the main dialog: background from 0.3 to 0 and plate from 1 to 0 over
			// 0.2 s.
			spr_Bg_.alpha = Mathf.Min(spr_Bg_.alpha, 0.3f - rate_ * 0.3f);
			plate_Skip_.alpha = Mathf.Min(plate_Skip_.alpha, 1.0f - rate_);

			// A new DIALOG_SKIP_IN interrupts the fade-out.
			if (state == BATTLETUTORIAL_DIALOG_STATE.DIALOG_SKIP_IN) {
				break;
			}

			if (rate_ >= 1.0f) {
				break;
			}
			yield return null;
		}
	}
	#endregion

	#region Callback
	//ダイアログをクリックしたときのイベント
	public void OnClick_Dialog()
    {
        //ダイアログを閉じる時だけや。
        if (state != BATTLETUTORIAL_DIALOG_STATE.DIALOG_OUT)
        {
            //マウスポインターの位置にもエフェクト
            UIButton btn = UIButton.current;
            // UIButton.current is set only while NGUI is dispatching a button event, so the tap
            // effect is skipped when no button event is being dispatched.
            if (btn != null)
            {
                // The collision base converts the mouse screen position into the position the
                // effect system takes.
                Vector3 pos = CollControl.self.GetCollBase().GetPos(Input.mousePosition);
                EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.TAPEFFECT, pos);
            }

            // Closing goes through UIControl.SwitchUI with TUTORIAL_DIALOG_OUT, and the OK sound
            // plays afterwards.
            uiControl.SwitchUI(UIControl.UI_STATE.TUTORIAL_DIALOG_OUT);
			ConnectControl.self.StartSe(SoundConfig.SE_Type.OK);
		}
    }

	//スキップ確認ダイアログをクリックしたときのイベント
	public void OnClick_Dialog_Skip() {

		// Clicks are ignored until the download manager reports that loading has ended.
		if (!DownLoadManager.self.GetLoadEnd()) {
			return;
		}

		// The sender's object name chooses the action. A UIButton name overrides a UIEventTrigger
		// name, and with neither the name is empty, so no case matches.
		string nameTemp_ = UIEventTrigger.current != null ? UIEventTrigger.current.name : string.Empty;
		nameTemp_ = UIButton.current != null ? UIButton.current.name : nameTemp_;

		switch (nameTemp_) {
			//スキップボタン
			case "SkipButton":
			//スキップ確認ダイアログいなければ、表示
			if (!uiControl.GetUI_F(UIControl.UI_F.TUTORIAL_SKIP_UI)) {

				// The confirmation opens only while the skip UI flag is off, so repeated taps on
				// the skip button do not reopen it.
				uiControl.SwitchUI(UIControl.UI_STATE.TUTORIAL_DIALOG_SKIP_IN);
				ConnectControl.self.StartSe(SoundConfig.SE_Type.WINDOW_OPEN);
			}
				break;
			//スキップ確認ダイアログのボタン（左）
			case "SprButtonLeft":
				OnClick_Cancel();
				break;
			//スキップ確認ダイアログのボタン（右）
			case "SprButtonRight":
			//スキップ確認ダイアログいる時
            if (uiControl.GetUI_F(UIControl.UI_F.TUTORIAL_SKIP_UI)) {
				// What happens on confirm depends on game type. DEBUG_SOLO closes the confirmation
				// and jumps to the END phase; any other type plays a tap effect, closes the
				// confirmation and switches the tutorial to TUTORIAL_STATE.MAX.
				TCGCommon.GAMETYPE gType = ConnectControl.self.GetGameType(false);
				switch (gType) {
					//デバッグ用ソロプレイの場合、スキップ確認ダイアログを消して、終了処理へ
					case TCGCommon.GAMETYPE.DEBUG_SOLO:
						uiControl.SwitchUI(UIControl.UI_STATE.TUTORIAL_DIALOG_SKIP_OUT);
						uiControl.SwichPhase(TCGCommon.PHASE.END, true);
						break;
					//その他	
					default:
						//マウスポインターの位置にもエフェクト
						Vector3 pos = CollControl.self.GetCollBase().GetPos(Input.mousePosition);
						EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.TAPEFFECT, pos);
						uiControl.SwitchUI(UIControl.UI_STATE.TUTORIAL_DIALOG_SKIP_OUT);
						ConnectControl.self.SwitchTutorial(TCGCommon.TUTORIAL_STATE.MAX, true);
						break;
				}
				// The OK sound plays after either branch, but only when the confirmation was open.
				ConnectControl.self.StartSe(SoundConfig.SE_Type.OK);
			}
				break;
			//スキップ確認ダイアログの背景
			case "SprClose":
			// Taps on the close sprite or on either background act as cancel.
			case "BG_SKIP":
			case "BG":
				OnClick_Cancel();
				break;
		}
	}

	//スキップ確保ダイアログにおけるキャンセルを返したときのイベント
	public void OnClick_Cancel() {
		//スキップ確認ダイアログいる時
		if (uiControl.GetUI_F(UIControl.UI_F.TUTORIAL_SKIP_UI)) {
			// Nothing happens while the skip UI flag is off, so a back press or background tap
			// with no confirmation open plays no sound.
			uiControl.SwitchUI(UIControl.UI_STATE.TUTORIAL_DIALOG_SKIP_OUT);
			ConnectControl.self.StartSe(SoundConfig.SE_Type.WINDOW_CLOSE);
		}
	}
	#endregion

	#region Editor_Clicked_Method
	/* デバッグ用 */
	[ContextMenu("TEST")]
    public void SetDebugPos()
    {
        // Run from the TEST context menu, this sets the arrow target to the inspector vector, and
        // a running ArrowMove_02 moves there. No scale division is applied, so the vector is taken
        // as local units.
        localPos = debugvec3;
    }
    #endregion
}
