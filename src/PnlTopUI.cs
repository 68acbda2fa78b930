/*
 * Drives the top layer of the battle screen. Init loads and wires child panels for results, turn
 * change, coin toss, the VS intro, access effects, caution dialogs, emotes, soul burst and more,
 * then builds the selection materials and resets the player and enemy info widgets. The rest of
 * the game then calls the dispatchers (SwitchUI, SwitchCor, SwitchSendCor, SwitchDetialCor and
 * others). They either forward to a child panel or start a local coroutine that animates scales
 * and alphas in real time. Three shared handles report progress: cor for the main effect (read by
 * GetCorEnd), sendCor for the reboot flow (read by GetSendCorEnd) and naviTextCor for navigation
 * text (read by GetNaviCor). rebootState is written by the reboot button handler and polled by the
 * Reboot_On loop. Init must run before any dispatcher, because every child reference it uses is
 * filled in during Init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// PnlTopUIです
/// </summary>
public class PnlTopUI : MonoBehaviour
{
    /// <summary>
    /// UIコントロールです
    /// </summary>
    private UIControl uiCotrol;

    /// <summary>
    /// 演出用のフレームレートです
    /// </summary>
    private float frameRate;

    /// <summary>
    /// Topのメイン演出の状態です
    /// </summary>
    public enum Top_UI
    {
        /// <summary>
        /// Values accepted by SwitchCor. ACCESS_IN and ACCESS_OUT start nothing there; access
        /// effects are driven through SwitchUI instead.
        /// </summary>
        TURN_CHANGE,
        COINTOSS,
        GAME_END,
        VS_WAIT,
        VS_IN,
        VS_OUT,
        ACCESS_IN,
        ACCESS_OUT,
        FRAME_START,
        BOOT_CARD,
        SOULBURST_PLAYER_IN,
        SOULBURST_ENEMY_IN,
        BRAIN_UP_IN,
    }

    /// <summary>
    /// ユーザーのフレームです
    /// </summary>
    public enum SPR_USER_FRAME
    {
        /// <summary>
        /// Slots of the sprUserFrame inspector array, with MAX as its length. InitFrame tints every
        /// element of that array with the player colour, whatever slot it sits in.
        /// </summary>
        DECK_FRAME,                 // デッキのフレーム
        STATUS_FARME,               // ステータスのフレーム
        ICON_FRAME,                 // アイコンのフレーム
        HEADER_LINE,                // ヘッダのライン
        SOULBURST_LINE_Lv1,         // ソウルバーストのライン：Lv1
        SOULBURST_LINE_Lv2,         // ソウルバーストのライン：Lv2
        SOULBURST_LINE_Lv3,         // ソウルバーストのライン：Lv3
        SPR_TOKEN_01,               // ライフ
        SPR_TOKEN_02,               // ライフ
        SPR_TOKEN_03,               // ライフ
        SPR_INFO_FRAME,             // インフォメーションのフレーム
        MAX
    }

    /// <summary>
    /// 相手のフレームです
    /// </summary>
    public enum SPR_ENEMY_FRAME
    {
        /// <summary>
        /// Mirrors SPR_USER_FRAME slot for slot for the enemy side. InitFrame tints every element
        /// of sprEnemyFrame with the enemy colour.
        /// </summary>
        DECK_FRAME,                 // デッキのフレーム
        STATUS_FARME,               // ステータスのフレーム
        ICON_FRAME,                 // アイコンのフレーム
        HEADER_LINE,                // ヘッダのライン
        SOULBURST_LINE_Lv1,         // ソウルバーストのライン：Lv1
        SOULBURST_LINE_Lv2,         // ソウルバーストのライン：Lv2
        SOULBURST_LINE_Lv3,         // ソウルバーストのライン：Lv3
        SPR_TOKEN_01,               // ライフ
        SPR_TOKEN_02,               // ライフ
        SPR_TOKEN_03,               // ライフ
        SPR_INFO_FRAME,             // インフォメーションのフレーム
        MAX
    }

    /// <summary>
    /// 各ゲームオブジェクトの座標状態です
    /// </summary>
    public enum GAMEOBJ_POS
    {
        /// <summary>
        /// Keys for GetGameObj. Only BOOT_CARD_POS resolves to an object (taken from the boot-card
        /// effect); MAX returns null.
        /// </summary>
        BOOT_CARD_POS,
        MAX
    }
    /// <summary>
    /// ユーザーのパーツです
    /// </summary>
    public enum USERINFO
    {
        /// <summary>
        /// Indexes both userInfo and enemyInfo, so both inspector arrays must hold their objects in
        /// exactly this order. InitInfo(false) starts its loop at TEX_ICON, so the deck frame,
        /// deck/trash labels and status frame are never refreshed from player data there; Deck_IN
        /// sets the deck and trash labels itself.
        /// </summary>
        SPR_DECK_FRAME,          // デッキのフレーム
        LBL_DECK,                // デッキのカウント
        LBL_TRASH,               // トラッシュのカウント
        SPR_STATUS_FRAME,        // ステータスのフレーム
        TEX_ICON,                // アバター
        LBL_NAME,                // 名前
        LBL_SOUL_LV_1,           // ソウルレベル１
        LBL_SOUL_LV_2,           // ソウルレベル２
        LBL_SOUL_LV_3,           // ソウルレベル３
        WGT_TOKEN,               // 割引情報
        SPR_TOKEN_01,            // ライフ
        LBL_TOKEN_01,            // ライフ
        SPR_TOKEN_02,            // ライフ
        LBL_TOKEN_02,            // ライフ
        SPR_TOKEN_03,            // ライフ
        LBL_TOKEN_03,            // ライフ
        LBL_RANK,                // 階級
        SPR_INFO_FRAME,          // インフォメーションのフレーム
        LBL_INFO,                // インフォメーション
        MAX
    }

    /// <summary>
    /// 各ボタンケースです
    /// </summary>
    public enum BUTTON
    {
        /// <summary>
        /// Indexes buttonHolder. Visibility is chosen per phase in InitInfo(true), and
        /// OnClick_Button dispatches on the GameObject names "ButtonLog" and "ButtonTutorialSkip"
        /// rather than on this enum.
        /// </summary>
        BATTLE_LOG,
        TUTORIAL_SKIP,
        MAX
    }

    /// <summary>
    /// 再起動のコライダーケースです
    /// </summary>
    public enum REBOOT
    {
        /// <summary>
        /// Indexes BtnReboot and FlashReboot. MEMORY pairs with the button named "BtnMemory" and
        /// the state REBOOT_MEMORY; HAND pairs with "BtnHand" and REBOOT_DRAW.
        /// </summary>
        MEMORY,
        HAND,
        MAX
    }
    /// <summary>
    /// ユーザーのフレームテクスチャです
    /// </summary>
    [SerializeField]
    private UISprite[] sprUserFrame = new UISprite[(int)SPR_USER_FRAME.MAX];

    /// <summary>
    /// 相手のフレームテクスチャです
    /// </summary>
    [SerializeField]
    private UISprite[] sprEnemyFrame = new UISprite[(int)SPR_USER_FRAME.MAX];

    /// <summary>
    /// ユーザーのインフォメーションオブジェクトです
    /// </summary>
    [SerializeField]
    private GameObject[] userInfo = new GameObject[(int)USERINFO.MAX];

    /// <summary>
    /// 相手のインフォメーションオブジェクトです
    /// </summary>
    [SerializeField]
    private GameObject[] enemyInfo = new GameObject[(int)USERINFO.MAX];

    /// <summary>
    /// 各ボタンのオブジェクトです
    /// </summary>
    [SerializeField]
    private UISprite[] buttonHolder = new UISprite[(int)BUTTON.MAX];

    /// <summary>
    /// 再起動パネルです
    /// </summary>
    [SerializeField]
    private UIPanel PnlReboot;

    /// <summary>
    /// 再起動のホルダーです
    /// </summary>
    [SerializeField]
    private GameObject RebootHolder;

    /// <summary>
    /// 再起動の選択肢です
    /// </summary>
    [SerializeField]
    private GameObject[] BtnReboot = new GameObject[(int)REBOOT.MAX];

    /// <summary>
    /// 再起動の選択肢のフラッシュです
    /// </summary>
    [SerializeField]
    private GameObject[] FlashReboot = new GameObject[(int)REBOOT.MAX];

    /// <summary>
    /// 再起動の状態です
    /// </summary>
    private UIControl.TOP_STATE rebootState;

    /// <summary>
    /// カードベースのマテリアルです
    /// </summary>
    private Material[] cardBaseMat = new Material[4];

    /// <summary>
    /// 選択ベースのマテリアルです
    /// </summary>
    private Material[] baseMat = new Material[2];

    /// <summary>
    /// 起動演出のオブジェクトです
    /// </summary>
    private EffectAccess[] effectAccess = new EffectAccess[2];

    /// <summary>
    /// リザルトオブジェクトです
    /// </summary>
    private BattleEffectRezult effectRezult;

    /// <summary>
    /// ターンチェンジオブジェクトです
    /// </summary>
    private BattleEffectTurn effectTurn;

    /// <summary>
    /// コイントスオブジェクトです
    /// </summary>
    private BattleCoinToss effectCoinToss;

    /// <summary>
    /// バトルスタートオブジェクトです
    /// </summary>
    private BattleEffectVs effectVs;

    /// <summary>
    /// システム状況を確認するダイアログオブジェクトです
    /// </summary>
    private PnlBattleCaution_Dialog[] pnlBattleCaution_Dialog = new PnlBattleCaution_Dialog[3];

    /// <summary>
    /// 相手の絵文字のオブジェクトです
    /// </summary>
    private PnlEmotes[] pnlEmotes = new PnlEmotes[(int)ConnectControl.STATUS.MAX];

    /// <summary>
    /// TOPにある詳細演出の座標です
    /// </summary>
    public enum WORLD_POS
    {
        /// <summary>
        /// Keys for GetWorldPos. The two reboot entries return the world position of the matching
        /// reboot button; the soul burst entry is answered by the soul burst dialog itself.
        /// </summary>
        REBOOT_MEMORY_POS,                              // 起動演出のメモリー
        REBOOT_DRAW_POS,                                // 起動演出のドロー
        SOUL_BURST_DIALOG_POS,                          // ソウルバースト
        MAX
    }

    /// <summary>
    /// 詳細演出オブジェクトです
    /// </summary>
    private EffectBootDetial effectBootDetial;

    /// <summary>
    /// ソウルバーストの宣言のオブジェクトです
    /// </summary>
    private PnlSoulBurst_Dialog pnlSoulBurst_Dialog;

    /// <summary>
    /// ソウルバーストの演出のオブジェクトです
    /// </summary>
    private PnlSoulBurst[] pnlSoulBurst = new PnlSoulBurst[(int)ConnectControl.STATUS.MAX];

    /// <summary>
    /// メニューのオブジェクトです
    /// </summary>
    private PnlBattleMenu_Dialog pnlBattleMenu_Dialog;

    /// <summary>
    /// 制限時間表示のオブジェクトです
    /// </summary>
    private BattleLimitTime battleLimitTime;

    /// <summary>
    /// 行動順序のオブジェクトです
    /// </summary>
    private PnlBattleOrder pnlBattleOrder;

    /// <summary>
    /// ターンの最初のログのオブジェクトです
    /// </summary>
    private PnlBattleLog pnlBattleLog;

    /// <summary>
    /// チュートリアルのオブジェクトです
    /// </summary>
    private PnlBattleTutorial_Dialog pnlBattleTutorial_Dialog;

    /// <summary>
    /// チュートリアル用Window：矢印のオブジェクトです
    /// </summary>
    private PnlBattleNaviWindow pnlBattleNaviWindow;

    /// <summary>
    /// TOP画面切り替え時のマスクのオブジェクトです
    /// </summary>
    private PnlTopMask pnlTopMask;

    /// <summary>
    /// 状態表示のオブジェクトです
    /// </summary>
    private PnlFromState pnlFromState;

    /// <summary>
    /// バトルのオプション選択のオブジェクトです
    /// </summary>
    private PnlBattleOption_Dialog pnlBattleOption_Dialog;

    /// <summary>
    /// バトルのヘルプのオブジェクトです
    /// </summary>
    private PnlBattleHelp_Dialog pnlBattleHelp_Dialog;

    /// <summary>
    /// ブレインアップのオブジェクトです
    /// </summary>
    private PnlBattleBrainUp pnlBattleBrainUp;

    /// <summary>
    /// メインのコルーチンです
    /// </summary>
    private Coroutine cor;

    /// <summary>
    /// 送信コルーチンです
    /// </summary>
    private Coroutine sendCor;

    /// <summary>
    /// 詳細表示のコルーチンです
    /// </summary>
    private Coroutine detialCor;

    /// <summary>
    /// ナビゲーション表示のコルーチンです
    /// </summary>
    private Coroutine naviTextCor;

    /// <summary>
    /// カードの詳細の情報です
    /// </summary>
    private BattleData.CARDDATA detialCardData = new BattleData.CARDDATA();

    /// <summary>
    /// 同種表示が何個あるか分かるカウンターです
    /// </summary>
    [SerializeField]
    private int detialCount;

    /// <summary>
    /// 選択ラインの登録情報です
    /// </summary>
    private List<BattleEffectLine> selectList = new List<BattleEffectLine>();

    /// <summary>
    /// 同種表示の切り替えオブジェクトです
    /// </summary>
    [SerializeField]
    private BattleDetialCard detialCard;

    /// <summary>
    /// Parent panel under which AddSelectLine clones the effectLine template; every clone is kept
    /// in selectList for reuse.
    /// </summary>
    [SerializeField]
    private UIPanel pnlSelectLine;

    /// <summary>
    /// 選択ラインの見分けるオブジェクトです
    /// </summary>
    [SerializeField]
    private BattleEffectLine effectLine;

    /// <summary>
    /// 再起動のテストです
    /// </summary>
    [ContextMenu("リブート表示")]
    private void Debug_Reboot()
    {
        // Editor context-menu entry that starts the reboot selection exactly as a real REBOOT_ON
        // request would, overwriting sendCor.
        SwitchSendCor(UIControl.TOP_STATE.REBOOT_ON);        
    }

    /// <summary>
    /// 消えるときの処理です
    /// </summary>
    public void OnDestroy()
    {
        // Only the references in baseMat and cardBaseMat are cleared; nothing here calls Destroy
        // on the materials themselves.
        TCGCommon.BattleDebugLog("PnlTopUI::OnDestroy");
        for (int ii = 0; ii < baseMat.Length; ii++)
        {
            if (baseMat [ii] != null) {
                baseMat [ii] = null;
            }
        }

        for (int ii = 0; ii < cardBaseMat.Length; ii++)
        {
            if (cardBaseMat[ii] != null) {
                cardBaseMat[ii] = null;
            }
        }
    }

    /// <summary>
    /// 初期設定です
    /// </summary>
    public void Init(UIControl uiControl_)
    {
        // uiCotrol must be stored first, because InitMat and every child Init below read it.
        // InitResLoad must run before InitMat's callers and before all the child Init calls, since
        // it is what fills those fields.
        uiCotrol = uiControl_;

        InitResLoad();

        InitMat();

        // Starts the endless FrameStart loop that keeps frameRate cycling for GetFrameRate; it is
        // not stored in cor, so GetCorEnd never waits on it.
        SwitchCor(Top_UI.FRAME_START);

        // The result effect is set up with REZULT.MAX here; GameEnd initialises it again with WIN
        // or LOSE once the end data arrives. Turn, coin toss and VS get Init(true) here and
        // Init(false) when their coroutines play them.
        effectRezult.Init(uiCotrol, this.GetComponent<PnlTopUI>(), BattleData.EndData.REZULT.MAX);
        effectTurn.Init(true);
        effectCoinToss.Init(true);
        effectVs.Init(true);
        // The loop index is cast to ConnectControl.STATUS, so effectAccess[0] and [1] must line up
        // with that enum's order. The same holds for pnlEmotes and pnlSoulBurst below, whose
        // lengths are STATUS.MAX.
        for (int ii = 0; ii < effectAccess.Length; ii++)
        {
            effectAccess[ii].Init(this.GetComponent<PnlTopUI>(), true, (ConnectControl.STATUS)ii);
        }
        effectBootDetial.Init(uiCotrol);
        pnlSoulBurst_Dialog.Init(uiControl_, this.GetComponent<PnlTopUI>());
        pnlBattleMenu_Dialog.Init(uiControl_, this.GetComponent<PnlTopUI>());
        for (int ii = 0; ii < pnlBattleCaution_Dialog.Length; ii++)
        {
            pnlBattleCaution_Dialog[ii].Init(uiControl_);
        }
        battleLimitTime.Init(uiControl_, this.GetComponent<PnlTopUI>());
        pnlBattleOrder.Init(uiControl_);
        pnlBattleLog.Init(uiControl_, this.GetComponent<PnlTopUI>());
        for (int ii = 0; ii < pnlEmotes.Length; ii++)
        {
            pnlEmotes[ii].Init(uiControl_, this.GetComponent<PnlTopUI>(), (ConnectControl.STATUS)ii);
        }
        for (int ii = 0; ii < pnlSoulBurst.Length; ii++)
        {
            pnlSoulBurst[ii].Init(uiControl_, this.GetComponent<PnlTopUI>(), (ConnectControl.STATUS)ii);
        }
        detialCard.Init(uiControl_, this.GetComponent<PnlTopUI>());
        pnlTopMask.Init(uiControl_);
        pnlFromState.Init(uiControl_, this.GetComponent<PnlTopUI>());
        pnlBattleOption_Dialog.Init(uiControl_, this.GetComponent<PnlTopUI>());
        pnlBattleHelp_Dialog.Init(uiControl_, this.GetComponent<PnlTopUI>());
        pnlBattleBrainUp.Init();
        // チュートリアル追加分
        switch (ConnectControl.self.GetGameType())
        {
            case TCGCommon.GAMETYPE.PRACTICE:
            case TCGCommon.GAMETYPE.TUTORIAL_01:
            case TCGCommon.GAMETYPE.TUTORIAL_02:
            case TCGCommon.GAMETYPE.TUTORIAL_03:
            case TCGCommon.GAMETYPE.TUTORIAL_04:
            case TCGCommon.GAMETYPE.TUTORIAL_05:
            case TCGCommon.GAMETYPE.DEBUG_SOLO:
            case TCGCommon.GAMETYPE.DEBUG_QUARATOR_PRACTICE:
            case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_RPACTICE:
            {
                // The tutorial dialog is loaded from a different folder than the TopObj prefabs
                // and is attached as a child of this object, like the others.
                GameObject obj = Resources.Load("Prefabs/SceneBattle/new/PnlTutorial") as GameObject;
                obj = NGUITools.AddChild(this.gameObject, obj);
                pnlBattleTutorial_Dialog = obj.GetComponent<PnlBattleTutorial_Dialog>();
                pnlBattleTutorial_Dialog.Init(uiControl_, this.GetComponent<PnlTopUI>());
                // With battle setting mode 2 the navigation window is not created, so
                // SwitchNaviCor and NaviTextReset do nothing and GetTextShowtime returns 0.
                if (UserConfig.GetBattleSettingMode() != 2)
                {
                    obj = Resources.Load("Prefabs/SceneBattle/new/TopObj/PnlBattleNaviWindow") as GameObject;
                    obj = NGUITools.AddChild(this.gameObject, obj);
                    pnlBattleNaviWindow = obj.GetComponent<PnlBattleNaviWindow>();
                    pnlBattleNaviWindow.Init(uiControl_);
                }
                break;
            }
        }
        // 以下追加分は上でInitしています
        /*
         * PnlBattleTutorial_Dialog 
         * PnlBattleNaviWindow
         */

        
        InitFrame();                // フレームの更新
        // Resets every info widget to its hidden or empty starting state, so the later IN
        // coroutines can grow the frames from zero height.
        InitInfo(true);             // インフォメーションの更新

        // リブートパネル
        PnlReboot.gameObject.SetActive(false);
        // The panel is deactivated first; InitReboot then zeroes its alpha, disables the buttons
        // and sets rebootState to REBOOT_ON.
        InitReboot();
    }

    /// <summary>
    /// マテリアルの初期化です
    /// </summary>
    private void InitMat()
    {
        // Each material name is built by appending to this one running string. Names therefore
        // grow across iterations: the second base material is named with both the "baseMat::0" and
        // "baseMat::1" suffixes after the object name, and the card materials carry all earlier
        // suffixes too.
        string name_ = this.name + "::";
        for (int ii = 0; ii < baseMat.Length; ii++)
        {
            name_ += "baseMat::" + ii;
            // The texture index is offset from SELECT_LINE, so baseMat[0] gets the SELECT_LINE
            // texture and baseMat[1] the next TEX_STATE value. GetBaseMat hands baseMat[1] out for
            // SELECT_TARGET.
            Material mat_ = uiCotrol.GetBaseFrameMaterial(UIControl.MATERIAL_STATE.SELECT);
            UIControl.TEX_STATE tex_ = (UIControl.TEX_STATE)((int)UIControl.TEX_STATE.SELECT_LINE + ii);
            mat_.name = name_;
            mat_.SetTexture("_MainTex", uiCotrol.GetBaseFrameTex(tex_));
            baseMat[ii] = mat_;
        }

        for (int jj = 0; jj < cardBaseMat.Length; jj++)
        {
            name_ += "cardBaseMat::" + jj;
            Material mat_ = uiCotrol.GetBaseFrameMaterial(UIControl.MATERIAL_STATE.HAND);
            // The card materials use the raw TEX_STATE values 0 to 3. GetBaseMat returns them for
            // SELECT_PLAYER_OK, SELECT_PLAYER_NOW, SELECT_ENEMY_OK and SELECT_ENEMY_NOW, in that
            // order.
            UIControl.TEX_STATE tex_ = (UIControl.TEX_STATE)jj;
            mat_.name = name_;
            mat_.SetTexture("_MainTex", uiCotrol.GetBaseFrameTex(tex_));
            cardBaseMat[jj] = mat_;
        }
    }

    /// <summary>
    /// リソースのロードです
    /// </summary>
    private void InitResLoad()
    {
        // リソースを読み込む
        string path_ = "Prefabs/SceneBattle/new/TopObj/";
        // Positions in this list form a contract with the switch in the loop below: entry N is
        // read by case N. PnlLoad, PnlCaution, PnlEmotes and PnlSoulBurst appear more than once so
        // that separate instances are created for each slot. Inserting or removing an entry shifts
        // every later case.
        string[] setObj = new string[]
            {
                "PnlRezult",
                // リザルト演出（エフェクト）
                "PnlMenu_Dialog",
                // メニュー（ダイアログ）
                "PnlSoulBurst_Dialog",
                // ソウルバースト（ダイアログ）
                "PnlLoad",
                // 起動演出（エフェクト）
                "PnlLoad",
                // 起動演出（エフェクト）
                "PnlVs",
                // スタート演出（エフェクト）
                "PnlTurn",
                // ターンチェンジ演出（エフェクト）
                "PnlBattleLog",
                // バトルログ
                "PnlLimitTime",
                // 制限時間表示
                "PnlOrder",
                // 行動順序表示
                "PnlCoinToss",
                // コイントス演出（エフェクト）
                "PnlBootCard",
                // スキル詳細演出（エフェクト）
                "PnlCaution",
                // システム状態表示（ロード）
                "PnlCaution",
                // システム状態表示（進行中）
                "PnlCaution",
                //  システム状態表示（切断）
                "PnlEmotes",
                // 表情演出（味方）
                "PnlEmotes",
                // 表情演出（相手）
                "PnlSoulBurst",
                // ソウルバースト（味方）
                "PnlSoulBurst",
                // ソウルバースト（敵）
                "PnlTopMask",
                // 画面マスク（フェードアウトやフェードインする際に使用）
                "PnlFromState",
                // ダメージ状態表示
                "PnlBattleOption_Dialog",
                // バトルのオプション
                "PnlBattleHelp_Dialog",
                // バトルのヘルプ
                "PnlBattleBrainUp",
                //　ブレインアップ        
            };
        // Each prefab is instantiated as a child of this object through NGUITools.AddChild, and
        // the component matching its slot is fetched from the new instance.
        for (int ii = 0; ii < setObj.Length; ii++)
        {
            // プレハブを指定したパスからロードする
            GameObject prefab = Resources.Load<GameObject>(path_ + setObj[ii]);
            GameObject obj = NGUITools.AddChild(this.gameObject, prefab);
            // The list has 24 entries and the cases run from 0 to 23, so the default branch is
            // only reached if the list grows without a matching case.
            switch (ii)
            {
                default:
                    break;

                case 0:
                    effectRezult = obj.GetComponent<BattleEffectRezult>();
                    break;

                case 1:
                    pnlBattleMenu_Dialog = obj.GetComponent<PnlBattleMenu_Dialog>();
                    break;

                case 2:
                    pnlSoulBurst_Dialog = obj.GetComponent<PnlSoulBurst_Dialog>();
                    break;

                case 3:
                    effectAccess[0] = obj.GetComponent<EffectAccess>();
                    break;

                case 4:
                    effectAccess[1] = obj.GetComponent<EffectAccess>();
                    break;

                case 5:
                    effectVs = obj.GetComponent<BattleEffectVs>();
                    break;

                case 6:
                    effectTurn = obj.GetComponent<BattleEffectTurn>();
                    break;

                case 7:
                    pnlBattleLog = obj.GetComponent<PnlBattleLog>();
                    break;

                case 8:
                    battleLimitTime = obj.GetComponent<BattleLimitTime>();
                    break;

                case 9:
                    pnlBattleOrder = obj.GetComponent<PnlBattleOrder>();
                    break;

                case 10:
                    effectCoinToss = obj.GetComponent<BattleCoinToss>();
                    break;

                case 11:
                    // Slot 11 is the "PnlBootCard" prefab; its EffectBootDetial component plays
                    // the card detail in BootDetialCard and supplies the BOOT_CARD_POS object.
                    effectBootDetial = obj.GetComponent<EffectBootDetial>();
                    break;

                case 12:
                    // Caution dialog slots 0, 1 and 2 are the values returned by
                    // GetPnlCationDialogNum: 0 for the default status, 1 for in-progress states
                    // and 2 for disconnect states.
                    pnlBattleCaution_Dialog[0] = obj.GetComponent<PnlBattleCaution_Dialog>();
                    break;
                case 13:
                    pnlBattleCaution_Dialog[1] = obj.GetComponent<PnlBattleCaution_Dialog>();
                    break;
                case 14:
                    pnlBattleCaution_Dialog[2] = obj.GetComponent<PnlBattleCaution_Dialog>();
                    break;

                case 15:
                    // Emote slots 0 and 1 are later addressed by (int)STATUS.PLAYER and
                    // (int)STATUS.ENEMY in SwitchUI.
                    pnlEmotes[0] = obj.GetComponent<PnlEmotes>();
                    break;
                case 16:
                    pnlEmotes[1] = obj.GetComponent<PnlEmotes>();
                    break;

                case 17:
                    pnlSoulBurst[0] = obj.GetComponent<PnlSoulBurst>();
                    break;
                case 18:
                    pnlSoulBurst[1] = obj.GetComponent<PnlSoulBurst>();
                    break;

                case 19:
                    pnlTopMask = obj.GetComponent<PnlTopMask>();
                    break;

                case 20:
                    pnlFromState = obj.GetComponent<PnlFromState>();
                    break;
                case 21:
                    pnlBattleOption_Dialog = obj.GetComponent<PnlBattleOption_Dialog>();
                    break;
                case 22:
                    pnlBattleHelp_Dialog = obj.GetComponent<PnlBattleHelp_Dialog>();
                    break;
                case 23:
                    pnlBattleBrainUp = obj.GetComponent<PnlBattleBrainUp>();
                    break;
            }
        }
    }

    /// <summary>
    /// フレームの初期化です
    /// </summary>
    private void InitFrame()
    {
        // プレイヤーフレーム
        for (int ii = 0; ii < sprUserFrame.Length; ii++)
        {
            // Every sprite on each side receives the same colour from UIControl, so the frames are
            // tinted rather than textured per side.
            sprUserFrame[ii].color = uiCotrol.GetColorState(UIControl.COLORSTATE.PLAYER);
        }

        // 敵フレーム
        for (int ii = 0; ii < sprEnemyFrame.Length; ii++)
        {
            sprEnemyFrame[ii].color = uiCotrol.GetColorState(UIControl.COLORSTATE.ENEMY);
        }
    }

    /// <summary>
    /// インフォメーションの初期化です
    /// </summary>
    /// <param name="initF_"></param>
    private void InitInfo(bool initF_)
    {
        // With true, widgets are reset to hidden or empty; with false, the labels and icons on
        // both sides are filled from the current PCDATA.
        if (initF_)
        {
            for (int ii = 0; ii < (int)USERINFO.MAX; ii++)
            {
                switch ((USERINFO)ii)
                {
                    default:
                        break;
					// The deck frame is hidden and flattened to zero Y scale; Deck_IN reactivates
					// it and grows it from (1,0,1).
					case USERINFO.SPR_DECK_FRAME:
						userInfo [ii].SetActive (false);
						userInfo [ii].transform.localScale = new Vector3 (1f, 0f, 1f);

						enemyInfo [ii].SetActive (false);
						enemyInfo [ii].transform.localScale = new Vector3 (1f, 0f, 1f);

						break;
					// The deck and trash labels are kept at full scale; their visibility follows
					// the deck frame they belong to.
					case USERINFO.LBL_DECK:
						userInfo [ii].transform.localScale = Vector3.one;
						enemyInfo [ii].transform.localScale = Vector3.one;

						break;
	                case USERINFO.LBL_TRASH:
		                userInfo[ii].transform.localScale = Vector3.one;
		                enemyInfo[ii].transform.localScale = Vector3.one;

		                break;

	                case USERINFO.SPR_STATUS_FRAME:
		                userInfo[ii].transform.localScale = new Vector3(1f, 0f, 1f);
		                userInfo[ii].SetActive(false);

		                enemyInfo[ii].transform.localScale = new Vector3(1f, 0f, 1f);
		                enemyInfo[ii].SetActive(false);

		                break;

	                case USERINFO.LBL_NAME:
		                userInfo[ii].GetComponent<UILabel>().text = string.Empty;
		                enemyInfo[ii].GetComponent<UILabel>().text = string.Empty;

		                break;

                    case USERINFO.LBL_RANK:
                        userInfo[ii].GetComponent<UILabel>().text = string.Empty;
                        enemyInfo[ii].GetComponent<UILabel>().text = string.Empty;

                        break;

                    // The three token sprites are flattened but left active; User_IN and User_OUT
                    // scale them together with the status frame.
                    case USERINFO.SPR_TOKEN_01:
                    case USERINFO.SPR_TOKEN_02:
                    case USERINFO.SPR_TOKEN_03:
                        userInfo[ii].transform.localScale = new Vector3(1f, 0f, 1f);

                        enemyInfo[ii].transform.localScale = new Vector3(1f, 0f, 1f);

                        break;

                    case USERINFO.LBL_SOUL_LV_1:
                    case USERINFO.LBL_SOUL_LV_2:
                    case USERINFO.LBL_SOUL_LV_3:
                        userInfo[ii].GetComponent<UILabel>().text = string.Empty;
                        enemyInfo[ii].GetComponent<UILabel>().text = string.Empty;

                        break;

                    // The token widget starts hidden. InitInfo(false) only ever turns it on, so
                    // once shown it stays visible until the next InitInfo(true).
                    case USERINFO.WGT_TOKEN:
                        userInfo[ii].gameObject.SetActive(false);
                        enemyInfo[ii].gameObject.SetActive(false);

                        break;
                     
                    case USERINFO.SPR_INFO_FRAME:
                        userInfo[ii].transform.localScale = new Vector3(1f, 0f, 1f);
                        userInfo[ii].SetActive(false);

                        enemyInfo[ii].transform.localScale = new Vector3(1f, 0f, 1f);
                        enemyInfo[ii].SetActive(false);

                        break;

                }
            }
            // Only BATTLE_LOG and TUTORIAL_SKIP are handled. Visibility depends on the phase
            // reported by UIControl at the moment Init runs.
            for (int ii = 0; ii < (int)BUTTON.MAX; ii++)
            {
                switch ((BUTTON)ii)
                {
                    case BUTTON.BATTLE_LOG:
                        {
                            // During the five tutorial phases the log button is hidden. In any
                            // other phase it is shown at full alpha; BattleLogButton_In later
                            // drives that alpha from 0 up to 1.
                            switch (uiCotrol.GetNowPhase())
                            {
                                case TCGCommon.PHASE.TUTORIAL_01:
                                case TCGCommon.PHASE.TUTORIAL_02:
                                case TCGCommon.PHASE.TUTORIAL_03:
                                case TCGCommon.PHASE.TUTORIAL_04:
                                case TCGCommon.PHASE.TUTORIAL_05:
                                    {
                                        buttonHolder[ii].gameObject.SetActive(false);
                                        break;
                                    }

                                default:
                                    {
                                        buttonHolder[ii].gameObject.SetActive(true);
                                        buttonHolder[ii].alpha = 1f;
                                        break;
                                    }

                            }
                            break;
                        }

                    case BUTTON.TUTORIAL_SKIP:
                        {
                            // The skip button is shown only in a development build and only during
                            // tutorial phases or DEBUG_SOLO. Release builds always hide it.
                            switch (uiCotrol.GetNowPhase())
                            {
                                case TCGCommon.PHASE.TUTORIAL_01:
                                case TCGCommon.PHASE.TUTORIAL_02:
                                case TCGCommon.PHASE.TUTORIAL_03:
                                case TCGCommon.PHASE.TUTORIAL_04:
                                case TCGCommon.PHASE.TUTORIAL_05:
                                case TCGCommon.PHASE.DEBUG_SOLO:
                                    {
                                        if (Debug.isDebugBuild)
                                        {
                                            buttonHolder[ii].gameObject.SetActive(true);
                                        }
                                        else
                                        {
                                            buttonHolder[ii].gameObject.SetActive(false);
                                        }
                                        break;
                                    }

                                default:
                                    {
                                        buttonHolder[ii].gameObject.SetActive(false);
                                        break;
                                    }

                            }
                            break;
                        }

                }
            }
        }
        else
        {
            // Both players' data is read on every call, whichever side is being animated, so
            // User_IN for one side also refreshes the other side's labels.
            BattleData.PCDATA pData_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
            BattleData.PCDATA pData2_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.ENEMY);

            // The loop starts at TEX_ICON, so deck, trash and frame entries are skipped. Sprite
            // entries and SPR_INFO_FRAME fall into default and are not touched.
            for (int ii = (int)USERINFO.TEX_ICON; ii < (int)USERINFO.MAX; ii++)
            {
                switch ((USERINFO)ii)
                {
                    default:
                        break;

                    case USERINFO.LBL_NAME:
                        userInfo[ii].GetComponent<UILabel>().text = pData_.GetString(BattleData.PCDATA.STRING.NAME);
                        enemyInfo[ii].GetComponent<UILabel>().text = pData2_.GetString(BattleData.PCDATA.STRING.NAME);
                        break;
                    case USERINFO.LBL_RANK:
                        userInfo[ii].GetComponent<UILabel>().text = pData_.GetString(BattleData.PCDATA.STRING.CLASS_NAME);
                        enemyInfo[ii].GetComponent<UILabel>().text = pData2_.GetString(BattleData.PCDATA.STRING.CLASS_NAME);
                        break;


                    case USERINFO.LBL_SOUL_LV_1:
                        userInfo[ii].GetComponent<UILabel>().text = pData_.GetString(BattleData.PCDATA.STRING.SOULBURST_Lv1);
                        enemyInfo[ii].GetComponent<UILabel>().text = pData2_.GetString(BattleData.PCDATA.STRING.SOULBURST_Lv1);
                        break;
                    case USERINFO.LBL_SOUL_LV_2:
                        userInfo[ii].GetComponent<UILabel>().text = pData_.GetString(BattleData.PCDATA.STRING.SOULBURST_Lv2);
                        enemyInfo[ii].GetComponent<UILabel>().text = pData2_.GetString(BattleData.PCDATA.STRING.SOULBURST_Lv2);
                        break;
                    case USERINFO.LBL_SOUL_LV_3:
                        userInfo[ii].GetComponent<UILabel>().text = pData_.GetString(BattleData.PCDATA.STRING.SOULBURST_Lv3);
                        enemyInfo[ii].GetComponent<UILabel>().text = pData2_.GetString(BattleData.PCDATA.STRING.SOULBURST_Lv3);
                        break;

					case USERINFO.TEX_ICON:
						userInfo [ii].GetComponent<UITexture> ().mainTexture = pData_.GetTexture(BattleData.PCDATA.TEXTURE.AVATER);
						enemyInfo [ii].GetComponent<UITexture> ().mainTexture = pData2_.GetTexture(BattleData.PCDATA.TEXTURE.AVATER);
						break;

                    case USERINFO.WGT_TOKEN:
                        // The player and enemy token widgets are checked separately, so one side
                        // can show tokens while the other does not.
                        if (pData_.GetBool(BattleData.PCDATA.BOOL.TOKEN_F))
                        {
                            userInfo[ii].gameObject.SetActive(true);
                        }
                        if (pData2_.GetBool(BattleData.PCDATA.BOOL.TOKEN_F))
                        {
                            enemyInfo[ii].gameObject.SetActive(true);
                        }
                        break;
                    case USERINFO.LBL_TOKEN_01:
                        userInfo[ii].GetComponent<UILabel>().text = pData_.GetString(BattleData.PCDATA.STRING.INFO_TOKEN_Lv1);
                        enemyInfo[ii].GetComponent<UILabel>().text = pData2_.GetString(BattleData.PCDATA.STRING.INFO_TOKEN_Lv1);
                        break;
                    case USERINFO.LBL_TOKEN_02:
                        userInfo[ii].GetComponent<UILabel>().text = pData_.GetString(BattleData.PCDATA.STRING.INFO_TOKEN_Lv2);
                        enemyInfo[ii].GetComponent<UILabel>().text = pData2_.GetString(BattleData.PCDATA.STRING.INFO_TOKEN_Lv2);
                        break;
                    case USERINFO.LBL_TOKEN_03:
                        userInfo[ii].GetComponent<UILabel>().text = pData_.GetString(BattleData.PCDATA.STRING.INFO_TOKEN_Lv3);
                        enemyInfo[ii].GetComponent<UILabel>().text = pData2_.GetString(BattleData.PCDATA.STRING.INFO_TOKEN_Lv3);
                        break;

                    case USERINFO.LBL_INFO:
                        // The info label shows the RECOVER_STR string; UserInfo_IN grows the frame
                        // that contains it.
                        userInfo[ii].GetComponent<UILabel>().text = pData_.GetString(BattleData.PCDATA.STRING.RECOVER_STR);
                        enemyInfo[ii].GetComponent<UILabel>().text = pData2_.GetString(BattleData.PCDATA.STRING.RECOVER_STR);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 再起動の初期化
    /// </summary>
    private void InitReboot()
    {
        // リブートパネル
        PnlReboot.alpha = 0f;
        // Puts the selection panel back in its idle state: fully transparent, holder centred,
        // buttons unclickable and flashes invisible. Reboot_On enables the buttons only after its
        // fade-in.
        RebootHolder.transform.localPosition = Vector3.zero;

        // ボタンの初期化
        for (int ii = 0; ii < BtnReboot.Length; ii++)
        {
            // 内容物
            UISprite spr = BtnReboot[ii].GetComponent<UISprite>();
            spr.alpha = 1f;

            UIButton btn = BtnReboot[ii].GetComponent<UIButton>();
            btn.enabled = false;

            // This fetches the same UIButton again and sets its resting colour to white.
            UIButton btn2 = BtnReboot[ii].GetComponent<UIButton>();
            btn2.defaultColor = Color.white;

            BtnReboot[ii].transform.localEulerAngles = Vector3.zero;
        }

        for (int ii = 0; ii < FlashReboot.Length; ii++)
        {
            UISprite spr = FlashReboot[ii].GetComponent<UISprite>();
            spr.alpha = 0f;
            FlashReboot[ii].transform.localScale = Vector3.one;
        }

        // 状態の初期化
        rebootState = UIControl.TOP_STATE.REBOOT_ON;
    }

    /// <summary>
    /// UIが何のステータスか
    /// </summary>
    /// <param name="state_">ステータス</param>
    /// <param name="status_">プレイヤーか相手か</param>
    public void SwitchUI(UIControl.UI_STATE state_, ConnectControl.STATUS status_ = ConnectControl.STATUS.MAX, Vector3 wPos_ = new Vector3(), long cdid_ = -1, long param_ = -1)
    {
        switch (state_)
        {
            // アバター表示系
            case UIControl.UI_STATE.USER_IN:
                // Coroutines started in this method are not stored. Each ends on its own, either
                // when its animation completes or when the matching UIControl flag changes, and
                // none can be polled from here.
                StartCoroutine(User_IN(status_));
                break;

            case UIControl.UI_STATE.USER_OUT:
                StartCoroutine(User_OUT(status_));
                break;

            case UIControl.UI_STATE.DECK_IN:
                StartCoroutine(Deck_IN(status_));
                break;

            case UIControl.UI_STATE.DECK_OUT:
                StartCoroutine(Deck_OUT(status_));
                break;

            // マスク表示系
            case UIControl.UI_STATE.TOP_MASK_START:
                StartCoroutine(Mask_In());
                break;

            case UIControl.UI_STATE.TOP_MASK_END:
                StartCoroutine(Mask_Out());
                break;

            // ダイアログ系
            case UIControl.UI_STATE.SOULBURST_DIALOG_IN:
                pnlSoulBurst_Dialog.SwitchSoulBurst_DialogCor(PnlSoulBurst_Dialog.SOULBURST_DIALOG_STATE.DIALOG_IN);
                break;

            case UIControl.UI_STATE.SOULBURST_DIALOG_OUT:
                pnlSoulBurst_Dialog.SwitchSoulBurst_DialogCor(PnlSoulBurst_Dialog.SOULBURST_DIALOG_STATE.DIALOG_OUT);
                break;

            case UIControl.UI_STATE.MENU_IN:
                pnlBattleMenu_Dialog.SwitchBattleMenu_DialogCor(PnlBattleMenu_Dialog.BATTLE_MENU_DIALOG_STATE.DIALOG_IN);
                break;

            case UIControl.UI_STATE.MENU_OUT:
                pnlBattleMenu_Dialog.SwitchBattleMenu_DialogCor(PnlBattleMenu_Dialog.BATTLE_MENU_DIALOG_STATE.DIALOG_OUT);
                break;

            // チュートリアル用
            case UIControl.UI_STATE.TUTORIAL_DIALOG_IN:
                // The tutorial entries forward the world position, card id and parameter to the
                // tutorial dialog, which exists only for the game types listed in Init. The OUT
                // and SKIP variants pass a zero vector and -1 ids.
                pnlBattleTutorial_Dialog.SwitchBattleTutorial_DialogCor(PnlBattleTutorial_Dialog.BATTLETUTORIAL_DIALOG_STATE.DIALOG_IN, wPos_, cdid_, param_);
                break;

            case UIControl.UI_STATE.TUTORIAL_DIALOG_OUT:
                pnlBattleTutorial_Dialog.SwitchBattleTutorial_DialogCor(PnlBattleTutorial_Dialog.BATTLETUTORIAL_DIALOG_STATE.DIALOG_OUT, new Vector3(), -1, -1);
                break;

            case UIControl.UI_STATE.TUTORIAL_ARROW_IN:
                pnlBattleTutorial_Dialog.SwitchBattleTutorial_DialogCor(PnlBattleTutorial_Dialog.BATTLETUTORIAL_DIALOG_STATE.ARROW_IN, wPos_, -1, -1);
                break;

            case UIControl.UI_STATE.TUTORIAL_ARROW_OUT:
                pnlBattleTutorial_Dialog.SwitchBattleTutorial_DialogCor(PnlBattleTutorial_Dialog.BATTLETUTORIAL_DIALOG_STATE.ARROW_OUT, new Vector3(), -1, -1);
                break;

            case UIControl.UI_STATE.TUTORIAL_ARROW_UPDATE:
                pnlBattleTutorial_Dialog.SwitchBattleTutorial_DialogCor(PnlBattleTutorial_Dialog.BATTLETUTORIAL_DIALOG_STATE.ARROW_UPDATE, wPos_, -1, -1);
                break;

            case UIControl.UI_STATE.TUTORIAL_DIALOG_SKIP_IN:
                pnlBattleTutorial_Dialog.SwitchBattleTutorial_DialogCor(PnlBattleTutorial_Dialog.BATTLETUTORIAL_DIALOG_STATE.DIALOG_SKIP_IN, new Vector3(), -1, -1);
                break;

            case UIControl.UI_STATE.TUTORIAL_DIALOG_SKIP_OUT:
                pnlBattleTutorial_Dialog.SwitchBattleTutorial_DialogCor(PnlBattleTutorial_Dialog.BATTLETUTORIAL_DIALOG_STATE.DIALOG_SKIP_OUT, new Vector3(), -1, -1);
                break;

            // 待機時間
            case UIControl.UI_STATE.LIMIT_TIME_IN:
                battleLimitTime.SwitchBattleLimitTime_Cor(BattleLimitTime.BATTLE_LIMIT_TIME_STATE.DIALOG_IN);
                break;
            case UIControl.UI_STATE.LIMIT_TIME_OUT:
                battleLimitTime.SwitchBattleLimitTime_Cor(BattleLimitTime.BATTLE_LIMIT_TIME_STATE.DIALOG_OUT);
                break;
            // 行動順序系
            case UIControl.UI_STATE.BATTLEORDER_IN:
                pnlBattleOrder.SwitchCor(PnlBattleOrder.BATTLE_ORDER_STATE.WINDOW_IN);
                break;
            case UIControl.UI_STATE.BATTLEORDER_OUT:
                pnlBattleOrder.SwitchCor(PnlBattleOrder.BATTLE_ORDER_STATE.WINDOW_OUT);
                break;

            // ログ系
            case UIControl.UI_STATE.BATTLELOG_IN:
                pnlBattleLog.SwitchStatus(PnlBattleLog.STATUS.WINDOW_IN);
                break;
            case UIControl.UI_STATE.BATTLELOG_OUT:
                pnlBattleLog.SwitchStatus(PnlBattleLog.STATUS.WINDOW_OUT);
                break;
            case UIControl.UI_STATE.BATTLELOG_BUTTON_IN:
                StartCoroutine(BattleLogButton_In());
                break;

            // 絵文字系
            case UIControl.UI_STATE.EMOTES_IN:
                // The player's emote window opens and closes with EMOTES.MAX as a placeholder,
                // whereas EMOTES_ENEMY_IN below casts param_ into the emote to show on the enemy
                // panel.
                pnlEmotes[(int)ConnectControl.STATUS.PLAYER].SwitchWindow(PnlEmotes.WIDNOWTYPE.IN, TCGCommon.EMOTES.MAX);
                break;

            case UIControl.UI_STATE.EMOTES_OUT:
                pnlEmotes[(int)ConnectControl.STATUS.PLAYER].SwitchWindow(PnlEmotes.WIDNOWTYPE.OUT, TCGCommon.EMOTES.MAX);
                break;

            case UIControl.UI_STATE.EMOTES_ENEMY_IN:
                var emoteNow = (TCGCommon.EMOTES)param_;
                pnlEmotes[(int)ConnectControl.STATUS.ENEMY].SwitchWindow(PnlEmotes.WIDNOWTYPE.EMOTE_IN, emoteNow);
                break;

            // アクセス系
            case UIControl.UI_STATE.ACCESS_IN:
                // status_ is used directly as an index into effectAccess, which has two entries.
                effectAccess[(int)status_].SwitchCoroutine(EffectAccess.STATE.LOAD);
                break;

            case UIControl.UI_STATE.ACCESS_OUT:
                effectAccess[(int)status_].SwitchCoroutine(EffectAccess.STATE.OUT);
                break;

            // オプション系
            case UIControl.UI_STATE.OPTION_DIALOG_IN:
                pnlBattleOption_Dialog.SwitchCor(PnlBattleOption_Dialog.WINDOW.IN);
                break;
            case UIControl.UI_STATE.OPTION_DIALOG_OUT:
                pnlBattleOption_Dialog.SwitchCor(PnlBattleOption_Dialog.WINDOW.OUT);
                break;

            // ヘルプ系
            case UIControl.UI_STATE.HELP_DIALOG_IN:
                pnlBattleHelp_Dialog.SwitchCor(PnlBattleHelp_Dialog.WINDOW.IN);
                break;
            case UIControl.UI_STATE.HELP_DIALOG_OUT:
                pnlBattleHelp_Dialog.SwitchCor(PnlBattleHelp_Dialog.WINDOW.OUT);
                break;

            // ユーザーインフォメーション
            case UIControl.UI_STATE.USER_INFO_IN:
                StartCoroutine(UserInfo_IN(status_));
                break;

            case UIControl.UI_STATE.USER_INFO_OUT:
                StartCoroutine(UserInfo_OUT(status_));
                break;
        }
    }

    /// <summary>
    /// デッキのイン
    /// </summary>
    /// <returns></returns>
    private IEnumerator Deck_IN(ConnectControl.STATUS status_)
    {
        // The side is chosen by comparing integer values; anything that is not PLAYER uses
        // enemyInfo.
        GameObject[] obj_ = (int)status_ == (int)ConnectControl.STATUS.PLAYER ? userInfo : enemyInfo;
        obj_[(int)USERINFO.SPR_DECK_FRAME].SetActive(true);

        // Timing uses realtimeSinceStartup, so the animation keeps its 0.2 s length even if
        // Time.timeScale is changed.
        float windowStartTime_ = Time.realtimeSinceStartup;
        float windowLimitTime_ = 0.2f;

        Vector3 windowStartScale_ = new Vector3(1f, 0f, 1f);
        Vector3 windowEndScale_ = Vector3.one;

        // The counts are written once before the loop. Each frame afterwards, the label is
        // rewritten only when a count differs from the last one shown.
        int deck_Cnt_ = ConnectControl.self.GetPcData(status_).GetInt(BattleData.PCDATA.INTGER.DECK_COUNT);
        int trash_Cnt_ = ConnectControl.self.GetPcData(status_).GetInt(BattleData.PCDATA.INTGER.TRASH_COUNT);
        obj_[(int)USERINFO.LBL_DECK].GetComponent<UILabel>().text = deck_Cnt_.ToString();
        obj_[(int)USERINFO.LBL_TRASH].GetComponent<UILabel>().text = trash_Cnt_.ToString();

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - windowStartTime_;
            // rate_ grows linearly from 0 and is clamped at 1 after 0.2 seconds.
            float rate_ = Mathf.Min(1f, nowTime_ / windowLimitTime_);

            Vector3 nowVec3_ = Vector3.Lerp(windowStartScale_, windowEndScale_, rate_);
            // Adding half a sine bump on Y makes the frame overshoot and settle back. At 0.05 s,
            // rate 0.25 gives 0.25 + 0.5*sin45 ≈ 0.60; at 0.1 s, rate 0.5 gives 0.5 + 0.5 = 1.0;
            // at 0.2 s, sin180 is about 0, leaving exactly 1.
            float deg_ = 180f * rate_;
            float rad_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);
            nowVec3_ += Vector3.up * rad_ * 0.5f;
            obj_[(int)USERINFO.SPR_DECK_FRAME].transform.localScale = nowVec3_;

            int deck_Cnt_Now_ = ConnectControl.self.GetPcData(status_).GetInt(BattleData.PCDATA.INTGER.DECK_COUNT);
            int trash_Cnt_Now_ = ConnectControl.self.GetPcData(status_).GetInt(BattleData.PCDATA.INTGER.TRASH_COUNT);
            if (deck_Cnt_ != deck_Cnt_Now_)
            {
                deck_Cnt_ = deck_Cnt_Now_;
                obj_[(int)USERINFO.LBL_DECK].GetComponent<UILabel>().text = deck_Cnt_.ToString();
            }
            if (trash_Cnt_ != trash_Cnt_Now_)
            {
                trash_Cnt_ = trash_Cnt_Now_;
                obj_[(int)USERINFO.LBL_TRASH].GetComponent<UILabel>().text = trash_Cnt_.ToString();
            }

            // 終了判定
            if (!uiCotrol.GetUI_F(UIControl.UI_F.DECK_PLAYER, status_))
            {
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// デッキのアウト
    /// </summary>
    /// <returns></returns>
    private IEnumerator Deck_OUT(ConnectControl.STATUS status_)
    {
        GameObject[] obj_ = (int)status_ == (int)ConnectControl.STATUS.PLAYER ? userInfo : enemyInfo;

        float windowStartTime_ = Time.realtimeSinceStartup;
        float windowLimitTime_ = 0.2f;

        // Starting from the current scale keeps the shrink continuous even when it interrupts a
        // Deck_IN that is still growing.
        Vector3 windowStartScale_ = obj_[(int)USERINFO.SPR_DECK_FRAME].transform.localScale;
        Vector3 windowEndScale_ = new Vector3(1f, 0f, 1f);

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - windowStartTime_;
            // The eased Quartic_IN value runs from 0 to 1 over 0.2 s, starting slowly and speeding
            // up toward the end.
            float rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN, 0, 1, nowTime_, windowLimitTime_);

            Vector3 nowVec3_ = Vector3.Lerp(windowStartScale_, windowEndScale_, rate_);
            float deg_ = 180f * rate_;
            float rad_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);
            obj_[(int)USERINFO.SPR_DECK_FRAME].transform.localScale = nowVec3_;

            // 終了判定
            if (rate_ >= 1f)
            {
                obj_[(int)USERINFO.SPR_DECK_FRAME].SetActive(false);
                break;
            }
            if (uiCotrol.GetUI_F(UIControl.UI_F.DECK_PLAYER, status_))
            {
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// ユーザーのイン
    /// </summary>
    /// <returns></returns>
    private IEnumerator User_IN(ConnectControl.STATUS status_)
    {
        // Refreshes names, ranks, icons and token texts before the status frame and its token
        // sprites are grown.
        InitInfo(false);
        GameObject[] obj_ = (int)status_ == (int)ConnectControl.STATUS.PLAYER ? userInfo : enemyInfo;
        obj_[(int)USERINFO.SPR_STATUS_FRAME].SetActive(true);

        float windowStartTime_ = Time.realtimeSinceStartup;
        float windowLimitTime_ = 0.2f;

        Vector3 windowStartScale_ = new Vector3(1f, 0f, 1f);
        Vector3 windowEndScale_ = Vector3.one;

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - windowStartTime_;
            float rate_ = Mathf.Min(1f, nowTime_ / windowLimitTime_);

            Vector3 nowVec3_ = Vector3.Lerp(windowStartScale_, windowEndScale_, rate_);
            float deg_ = 180f * rate_;
            float rad_ = Mathf.Sin(deg_ * Mathf.Deg2Rad) * 0.5f;
            nowVec3_ += Vector3.up * rad_;
            obj_[(int)USERINFO.SPR_STATUS_FRAME].transform.localScale = nowVec3_;
            // The token sprites share the status frame's scale each frame, so they grow and
            // overshoot together with it.
            obj_[(int)USERINFO.SPR_TOKEN_01].transform.localScale = nowVec3_;
            obj_[(int)USERINFO.SPR_TOKEN_02].transform.localScale = nowVec3_;
            obj_[(int)USERINFO.SPR_TOKEN_03].transform.localScale = nowVec3_;

            // 終了判定
            if (!uiCotrol.GetUI_F(UIControl.UI_F.INFO_PLAYER, status_))
            {
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// ユーザーのアウト
    /// </summary>
    /// <returns></returns>
    private IEnumerator User_OUT(ConnectControl.STATUS status_)
    {
        InitInfo(false);
        GameObject[] obj_ = (int)status_ == (int)ConnectControl.STATUS.PLAYER ? userInfo : enemyInfo;

        float windowStartTime_ = Time.realtimeSinceStartup;
        float windowLimitTime_ = 0.2f;

        // Unlike Deck_OUT, the shrink always starts from full height rather than the current
        // scale.
        Vector3 windowStartScale_ = new Vector3(1f, 1f, 1f);
        Vector3 windowEndScale_ = new Vector3(1f, 0f, 1f);

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - windowStartTime_;
            float rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN, 0, 1, nowTime_, windowLimitTime_);

            Vector3 nowVec3_ = Vector3.Lerp(windowStartScale_, windowEndScale_, rate_);
            float deg_ = 180f * rate_;
            float rad_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);
            obj_[(int)USERINFO.SPR_STATUS_FRAME].transform.localScale = nowVec3_;
            obj_[(int)USERINFO.SPR_TOKEN_01].transform.localScale = nowVec3_;
            obj_[(int)USERINFO.SPR_TOKEN_02].transform.localScale = nowVec3_;
            obj_[(int)USERINFO.SPR_TOKEN_03].transform.localScale = nowVec3_;

            // 終了判定
            if (rate_ >= 1f)
            {
                // Only the status frame is deactivated. The token sprites stay active at zero
                // height, matching the state InitInfo(true) leaves them in.
                obj_[(int)USERINFO.SPR_STATUS_FRAME].SetActive(false);
                break;
            }
            if (uiCotrol.GetUI_F(UIControl.UI_F.INFO_PLAYER, status_))
            {
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// バトルログボタンのイン
    /// </summary>
    /// <returns></returns>
    private IEnumerator BattleLogButton_In()
    {
        float StartTime_ = Time.realtimeSinceStartup;
        float LimitTime_ = 0.2f;
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - StartTime_;
            float rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN, 0, 1, nowTime_, LimitTime_);
            // The log button's alpha follows the eased rate, fading in from 0 to 1 over 0.2
            // seconds.
            buttonHolder[(int)BUTTON.BATTLE_LOG].alpha = rate_;
            if (rate_ >= 1f)
            {
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// マスク（イン）
    /// </summary>
    /// <returns></returns>
    private IEnumerator Mask_In()
    {
        float StartTime_ = Time.realtimeSinceStartup;
        float LimitTime_ = 0.2f;

        // The mask panel runs its own animation. This coroutine only waits for it to report
        // completion and then publishes the result through a UIControl flag.
        pnlTopMask.SwitchWindow(PnlTopMask.WINDOW.IN);
        while (true)
        {
            bool isF_ = pnlTopMask.GetCorEnd();
            if (isF_)
            {
                break;
            }
            yield return null;
        }
        // Callers learn that the mask is fully in by reading TOP_MASK_UI; Mask_Out clears the same
        // flag once the mask has faded away.
        uiCotrol.SetUI_F(true, UIControl.UI_F.TOP_MASK_UI, ConnectControl.STATUS.MAX);
    }

    /// <summary>
    /// マスク（アウト）
    /// </summary>
    /// <returns></returns>
    private IEnumerator Mask_Out()
    {
        float StartTime_ = Time.realtimeSinceStartup;
        float LimitTime_ = 0.5f;

        pnlTopMask.SwitchWindow(PnlTopMask.WINDOW.OUT);
        while (true)
        {
            bool isF_ = pnlTopMask.GetCorEnd();
            if (isF_)
            {
                break;
            }
            yield return null;
        }
        uiCotrol.SetUI_F(false, UIControl.UI_F.TOP_MASK_UI, ConnectControl.STATUS.MAX);
    }

    /// <summary>
    /// ユーザーのインフォメーションイン
    /// </summary>
    /// <returns></returns>
    private IEnumerator UserInfo_IN(ConnectControl.STATUS status_)
    {
        InitInfo(false);
        GameObject[] obj_ = (int)status_ == (int)ConnectControl.STATUS.PLAYER ? userInfo : enemyInfo;
        // Same overshoot grow as User_IN, applied to the info frame alone after refreshing its
        // text from PCDATA.
        obj_[(int)USERINFO.SPR_INFO_FRAME].SetActive(true);

        float windowStartTime_ = Time.realtimeSinceStartup;
        float windowLimitTime_ = 0.2f;

        Vector3 windowStartScale_ = new Vector3(1f, 0f, 1f);
        Vector3 windowEndScale_ = new Vector3(1f, 1f, 1f);

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - windowStartTime_;
            float rate_ = Mathf.Min(1f, nowTime_ / windowLimitTime_);

            Vector3 nowVec3_ = Vector3.Lerp(windowStartScale_, windowEndScale_, rate_);
            float deg_ = 180f * rate_;
            float rad_ = Mathf.Sin(deg_ * Mathf.Deg2Rad) * 0.5f;
            nowVec3_ += Vector3.up * rad_;
            obj_[(int)USERINFO.SPR_INFO_FRAME].transform.localScale = nowVec3_;

            // 終了判定
            if (!uiCotrol.GetUI_F(UIControl.UI_F.STATUS_INFO_PLAYER, status_))
            {
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// ユーザーのインフォメーションアウト
    /// </summary>
    /// <returns></returns>
    private IEnumerator UserInfo_OUT(ConnectControl.STATUS status_)
    {
        InitInfo(false);
        GameObject[] obj_ = (int)status_ == (int)ConnectControl.STATUS.PLAYER ? userInfo : enemyInfo;

        float windowStartTime_ = Time.realtimeSinceStartup;
        float windowLimitTime_ = 0.2f;

        Vector3 windowStartScale_ = new Vector3(1f, 1f, 1f);
        Vector3 windowEndScale_ = new Vector3(1f, 0f, 1f);

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - windowStartTime_;
            // This shrink is linear rather than eased. Like User_OUT, it starts from full height.
            float rate_ = Mathf.Min(1f, nowTime_ / windowLimitTime_);

            Vector3 nowVec3_ = Vector3.Lerp(windowStartScale_, windowEndScale_, rate_);
            obj_[(int)USERINFO.SPR_INFO_FRAME].transform.localScale = nowVec3_;

            // 終了判定
            if (rate_ >= 1f)
            {
                obj_[(int)USERINFO.SPR_INFO_FRAME].SetActive(false);
                break;
            }
            if (uiCotrol.GetUI_F(UIControl.UI_F.STATUS_INFO_PLAYER, status_))
            {
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Topにあるメインコルーチンのスイッチングです
    /// </summary>
    public void SwitchCor(Top_UI state_, BattleData.CARDDATA cData_ = new BattleData.CARDDATA())
    {
        // Effects that finish on their own are stored in cor. Each of those coroutines sets cor
        // back to null when its child effect ends, which is what GetCorEnd reports.
        switch (state_)
        {
            case Top_UI.TURN_CHANGE:
                cor = StartCoroutine(TurnChange());
                break;

            case Top_UI.COINTOSS:
                cor = StartCoroutine(CoinToss());
                break;

            case Top_UI.GAME_END:
                cor = StartCoroutine(GameEnd());
                break;

            case Top_UI.VS_WAIT:
                cor = StartCoroutine(VS_Wait());
                // Starting the VS wait also asks UIControl to play the access effect for both
                // players; VS_IN asks for the matching access-out.
                uiCotrol.SwitchUI(UIControl.UI_STATE.ACCESS_IN, ConnectControl.STATUS.PLAYER);
                uiCotrol.SwitchUI(UIControl.UI_STATE.ACCESS_IN, ConnectControl.STATUS.ENEMY);
                break;

            case Top_UI.VS_IN:
                cor = StartCoroutine(VS_In());
                uiCotrol.SwitchUI(UIControl.UI_STATE.ACCESS_OUT, ConnectControl.STATUS.PLAYER);
                uiCotrol.SwitchUI(UIControl.UI_STATE.ACCESS_OUT, ConnectControl.STATUS.ENEMY);
                break;

            case Top_UI.VS_OUT:
                // Vs_Out and FrameStart are not stored in cor, so GetCorEnd does not wait for
                // them.
                StartCoroutine(Vs_Out());
                break;

            case Top_UI.ACCESS_IN:
                break;

            case Top_UI.ACCESS_OUT:
                break;

            case Top_UI.FRAME_START:
                StartCoroutine(FrameStart());
                break;

            case Top_UI.BOOT_CARD:
                // When cData_ is omitted, a default-constructed CARDDATA is passed on to the boot
                // card effect.
                cor = StartCoroutine(BootDetialCard(cData_));
                break;

            case Top_UI.SOULBURST_PLAYER_IN:
                cor = StartCoroutine(SoulBurst_In(ConnectControl.STATUS.PLAYER));
                break;

            case Top_UI.SOULBURST_ENEMY_IN:
                cor = StartCoroutine(SoulBurst_In(ConnectControl.STATUS.ENEMY));
                break;
            case Top_UI.BRAIN_UP_IN:
                cor = StartCoroutine(Brain_Up_In());
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// ターンチェンジです
    /// </summary>
    /// <returns></returns>
    private IEnumerator TurnChange()
    {
        // Turn change, coin toss and VS wait all follow one pattern: re-initialise the child
        // effect with false, poll its GetCorEnd once per frame, then clear cor.
        effectTurn.Init(false);

        while (true)
        {
            if (effectTurn.GetCorEnd())
            {
                break;
            }
            yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// コイントスです
    /// </summary>
    /// <returns></returns>
    private IEnumerator CoinToss()
    {
        effectCoinToss.Init(false);

        while (true)
        {
            if (effectCoinToss.GetCorEnd())
            {
                break;
            }
            yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// ゲーム終了です
    /// </summary>
    /// <returns></returns>
    private IEnumerator GameEnd()
    {
        // The end data is taken from the first entry of ConnectControl's command list and cast to
        // EndData. DRAW makes no Init call, so the wait below depends on the state effectRezult
        // already has from its REZULT.MAX setup in Init.
        BattleData.EndData data_ = (BattleData.EndData)ConnectControl.self.GetCommondList(0);
        switch ((BattleData.EndData.REZULT)data_.GetRezult())
        {
            case BattleData.EndData.REZULT.DRAW:
                break;

            case BattleData.EndData.REZULT.LOSE:
                effectRezult.Init(uiCotrol, this.GetComponent<PnlTopUI>(), BattleData.EndData.REZULT.LOSE);
                break;

            case BattleData.EndData.REZULT.WIN:
                effectRezult.Init(uiCotrol, this.GetComponent<PnlTopUI>(), BattleData.EndData.REZULT.WIN);
                break;
        }
        while (true)
        {
            if (effectRezult.GetCorEnd())
            {
                break;
            }
            yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// バトルスタート待機です
    /// </summary>
    /// <returns></returns>
    private IEnumerator VS_Wait()
    {
        effectVs.Init(false);

        while (true)
        {
            if (effectVs.GetCorEnd())
            {
                break;
            }
            yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// バトルスタートインです
    /// </summary>
    /// <returns></returns>
    private IEnumerator VS_In()
    {
        // Unlike VS_Wait, the VS effect is not re-initialised here; it is switched to its USER_IN
        // stage and awaited.
        effectVs.SwitchCoroutine(BattleEffectVs.STATE.USER_IN);

        while (true)
        {
            if (effectVs.GetCorEnd())
            {
                break;
            }
            yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// バトルスタートアウトです
    /// </summary>
    /// <returns></returns>
    private IEnumerator Vs_Out()
    {
        effectVs.SwitchCoroutine(BattleEffectVs.STATE.OUT);
        while (true)
        {
            if (effectVs.GetCorEnd())
            {
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// フレームのスタートです
    /// </summary>
    /// <returns></returns>
    private IEnumerator FrameStart()
    {
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 1.0f;
        float rate_ = 0f;

        while (true)
        {
            // The elapsed time is forced to 0 on a frame where no real time has passed since the
            // start. Each time the eased value reaches 0.99, the start time is reset, so frameRate
            // loops from 0 toward 0.99 about once per second for the life of this object.
            float nowTime_ = Time.realtimeSinceStartup == startTime_ ? 0.0f : Time.realtimeSinceStartup - startTime_;
            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT, 0, 0.99f, nowTime_, limitTime_); 
            this.frameRate = rate_;

            if (rate_ >= 0.99f)
            {
                startTime_ = Time.realtimeSinceStartup;
            }
            yield return null;
        }
    }

    /// <summary>
    /// 詳細の表示です
    /// </summary>
    /// <returns></returns>
    private IEnumerator BootDetialCard(BattleData.CARDDATA cData)
    {
        effectBootDetial.SwitchCor(cData);

        while (true)
        {
            if (effectBootDetial.GetCorEnd())
            {
                break;
            }
            yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// ソウルバーストの召喚インです
    /// </summary>
    /// <returns></returns>
    private IEnumerator SoulBurst_In(ConnectControl.STATUS status_)
    {
        int status = (int)status_;
        pnlSoulBurst[status].SwitchWidnow(PnlSoulBurst.WINDOW.IN);
        while (true)
        {
            // The soul burst panel reports completion through GetCor, which this loop treats as
            // true when the animation is done.
            if (pnlSoulBurst[status].GetCor())
            {
                break;
            }
            yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// ブレインアップです
    /// </summary>
    /// <returns></returns>
    private IEnumerator Brain_Up_In()
    {
        pnlBattleBrainUp.StartCor(PnlBattleBrainUp.STATE.IN);

        while (true)
        {
            bool isBrainUp_ = pnlBattleBrainUp.GetCorEnd();
            if (isBrainUp_)
            {
                break;
            }
            yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// フレームレートを取得します
    /// </summary>
    /// <returns></returns>
    public float GetFrameRate()
    {
        // Returns the value FrameStart writes each frame, cycling from 0 toward 0.99.
        return frameRate;
    }

    /// <summary>
    /// 選択ステータスです
    /// </summary>
    /// <param name="tex_"></param>
    /// <returns></returns>
    public Material GetBaseMat(UIControl.TEX_STATE tex_)
    {
        Material mat1_ = null;

        // Maps the four card-selection states to cardBaseMat and the line and target states to
        // baseMat. Any other TEX_STATE returns null.
        switch (tex_)
        {
            default:
                break;

            case UIControl.TEX_STATE.SELECT_PLAYER_OK:
                mat1_ = cardBaseMat[0];
                break;

            case UIControl.TEX_STATE.SELECT_PLAYER_NOW:
                mat1_ = cardBaseMat[1];
                break;

            case UIControl.TEX_STATE.SELECT_ENEMY_OK:
                mat1_ = cardBaseMat[2];
                break;

            case UIControl.TEX_STATE.SELECT_ENEMY_NOW:
                mat1_ = cardBaseMat[3];
                break;

            case UIControl.TEX_STATE.SELECT_TARGET:
                mat1_ = baseMat[1];
                break;

            case UIControl.TEX_STATE.SELECT_LINE:
                mat1_ = baseMat[0];
                break;
        }
        return mat1_;
    }

    /// <summary>
    /// 終了ステータスです
    /// </summary>
    /// <returns></returns>
    public bool GetCorEnd()
    {
        // True when no stored main effect is running. It becomes false right after SwitchCor
        // starts a stored effect.
        return cor == null;
    }

    /// <summary>
    /// 終了へ向かいます
    /// </summary>
    public void EndGame()
    {
        // Only sets UIControl's END phase flag; the shutdown itself is handled outside this class.
        uiCotrol.SetPhaseF(TCGCommon.PHASE.END, true);

    }

    /// <summary>
    /// 送信先のスイッチです
    /// </summary>
    /// <param name="state_"></param>
    public void SwitchSendCor(UIControl.TOP_STATE state_)
    {
        // Steps of the reboot flow. REBOOT_ON shows the selection, the memory, draw and select
        // states send the player's choice, the enemy states replay the opponent's choice, and
        // REBOOT_END fades the panel out.
        switch (state_)
        {
            case UIControl.TOP_STATE.REBOOT_ON:
                // 再起動のセレクトを表示する
                sendCor = StartCoroutine(Reboot_On());
                break;

            case UIControl.TOP_STATE.REBOOT_MEMORY:
            case UIControl.TOP_STATE.REBOOT_DRAW:
            case UIControl.TOP_STATE.REBOOT_SELECT:            
                {
                    // 再起動（共通）
                    int sendState_ = rebootState == UIControl.TOP_STATE.REBOOT_DRAW ? 1 : 0;
                    // The value sent comes from rebootState, not from state_. REBOOT_DRAW sends 1;
                    // REBOOT_MEMORY, or any other state, sends 0. Reboot_On calls this with
                    // rebootState itself, so the two agree there.
                    uiCotrol.StartApi(ConnectConfig.ApiType.BATTLE_REBOOT_PHASE, sendState_);
                    // Once the REBOOT phase flag is set, OnClick_Reboot's general branch ignores
                    // further button presses.
                    uiCotrol.SetPhaseF(TCGCommon.PHASE.REBOOT, true);
                    break;
                }
            case UIControl.TOP_STATE.REBOOT_ENEMY_MEMORY:
            case UIControl.TOP_STATE.REBOOT_ENEMY_DRAW:
                {
                    // 再起動画面を表示させる（相手の場合）
                    sendCor = StartCoroutine(Reboot_Enemy_On(state_));
                    break;
                }

            case UIControl.TOP_STATE.REBOOT_END:
                sendCor = StartCoroutine(Reboot_END());
                break;
        
        }
    }

    /// <summary>
    /// 送信先のステータスです
    /// </summary>
    /// <returns></returns>
    public bool GetSendCorEnd()
    {
        // True once no reboot coroutine is pending. Reboot_On, Reboot_Enemy_On and Reboot_END each
        // clear sendCor at their end.
        return sendCor == null;
    }

    /// <summary>
    /// 再起動の選択要求表示です
    /// </summary>
    /// <returns></returns>
    private IEnumerator Reboot_On()
    {
        // 表示が消えているので、表示させる
        PnlReboot.gameObject.SetActive(true);
        // The panel is activated before InitReboot, so the reset alpha of 0 applies to a visible
        // panel that then fades in over 0.2 seconds.
        InitReboot(); // 初期化

        //---------------------------------
        // ダイアログの表示
        //---------------------------------
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;

        float rate_ = 0f;
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT, 0f, 1f, nowTime_, limitTime_);

            PnlReboot.alpha = rate_;

            if (rate_ >= 1f)
            {
                break;
            }

            yield return null;
        }

        // 再起動のヤツをオンにする
        foreach (GameObject obj in BtnReboot)
        {
            var button_ = obj.GetComponent<UIButton>();
            // The buttons become clickable only after the fade-in, so no choice can be recorded
            // while the panel is still appearing.
            button_.enabled = true;
        }
        //---------------------------------

        startTime_ = Time.realtimeSinceStartup;
        limitTime_ = 2f;

        BattleData.PCDATA pData_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
        while (true)
        {
            // selectF_ is true while no choice has been recorded. The time-limit flag forces
            // MEMORY; a memory maximum equal to 8 forces DRAW, and because it is checked second it
            // wins when both hold.
            bool selectF_ = GetRebootEnd();
            bool selectTimeF_ = ConnectControl.self.GetLimitPhaseF(TCGCommon.PHASE.REBOOT);         // 時間制限
            bool selectMemoryF_ = pData_.GetInt(BattleData.PCDATA.INTGER.MEMORY_MAX) == 8 ? true : false;  // メモリー上限
            bool isErrorF_ = ConnectControl.self.GetErrorTypeF(0);

            
            if (selectF_)
            {
                if (selectTimeF_)
                {
                    rebootState = UIControl.TOP_STATE.REBOOT_MEMORY;
                }
                if (selectMemoryF_)
                {
                    rebootState = UIControl.TOP_STATE.REBOOT_DRAW;
                }
                if (selectTimeF_ || selectMemoryF_)
                {
                    // Rechecking after a forced choice lets the loop exit on the same frame the
                    // choice is made.
                    selectF_ = GetRebootEnd();
                }
            }

            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = nowTime_ / limitTime_;
            // The flash alpha pulses over a 2-second cycle, scaled by 1.2 and capped at 1. At rate
            // 0.25 it is sin45*1.2 ≈ 0.85; at 0.5 it reaches 1.2 and is capped to 1; the cycle
            // restarts once rate reaches 1.
            float sin_ = Mathf.Min(Mathf.Sin(180f * rate_ * Mathf.Deg2Rad) * 1.2f, 1f);

            foreach (GameObject obj in FlashReboot)
            {
                UISprite spr_ = obj.GetComponent<UISprite>();
                spr_.alpha = sin_;
            }

            // 終了判定
            if (rate_ >= 1f)
            {
                startTime_ = Time.realtimeSinceStartup;
                rate_ = 0f;
            }

            // The loop leaves only when a choice exists and error flag 0 is clear. While that
            // error persists, the flashes keep pulsing even after a choice.
            if (!selectF_ && !isErrorF_)
            {
                break;
            }
            yield return null;
        }

        // 送信する
        SwitchSendCor(rebootState);

        // 残った方を退場させる
        int targetState_ = rebootState == UIControl.TOP_STATE.REBOOT_DRAW ? (int)REBOOT.HAND : (int)REBOOT.MEMORY;
        // The choice has just been sent through SwitchSendCor, which starts no coroutine, so
        // sendCor still refers to this one. A DRAW choice highlights the HAND button and fades out
        // MEMORY; any other choice does the reverse.
        int disposeState_ = rebootState == UIControl.TOP_STATE.REBOOT_DRAW ? (int)REBOOT.MEMORY : (int)REBOOT.HAND;

        UISprite targetSpr_ = BtnReboot[targetState_].GetComponent<UISprite>();
        UISprite targetFlashSpr_ = FlashReboot[targetState_].GetComponent<UISprite>();
        UISprite disposeSpr_ = BtnReboot[disposeState_].GetComponent<UISprite>();

        // Moving the holder by the negated local position of the chosen button brings that button
        // to the holder's origin. For a button at (-150,0,0), the holder slides to (150,0,0).
        Vector3 vec3_ = -BtnReboot[targetState_].transform.localPosition;

        startTime_ = Time.realtimeSinceStartup;
        limitTime_ = 0.3f;

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT, 0f, 1f, nowTime_, limitTime_);
            // The scale bump peaks mid-animation. sin*1.2 is capped at 1, so the chosen button
            // grows to 1.5 times its size and returns to 1 as the eased rate reaches 1.
            float sin_ = Mathf.Min(Mathf.Sin(180f * rate_ * Mathf.Deg2Rad) * 1.2f, 1f);

            // 画像表示の変更
            RebootHolder.transform.localPosition = Vector3.Lerp(Vector3.zero, vec3_, rate_);

            // The unchosen button fades out while the chosen button's flash is held fully visible.
            disposeSpr_.alpha = 1f - rate_;
            targetFlashSpr_.alpha = 1f;
            targetSpr_.transform.localScale = Vector3.one + Vector3.one * sin_ * 0.5f;

            // 終了判定
            if (rate_ >= 1f)
            {
                break;
            }

            yield return null;
        }

        // The panel stays visible after this coroutine ends; only a REBOOT_END request fades it
        // out and deactivates it.
        sendCor = null;
    }

    /// <summary>
    /// 再起動の表示要求です
    /// </summary>
    /// <returns></returns>
    private IEnumerator Reboot_Enemy_On(UIControl.TOP_STATE tState_)
    {
        // Here InitReboot runs before activation and the buttons are never enabled, so the
        // opponent's choice is only displayed, never selectable.
        InitReboot();

        // 表示が消えているので、表示させる
        PnlReboot.gameObject.SetActive(true);
        rebootState = tState_;

        //---------------------------------

        float startTime_ = Time.realtimeSinceStartup;
        // There are two stages: the panel fades in over 0.2 s, then the choice animation runs for
        // 0.3 s. The second stage is delayed by subtracting the first stage's length and clamping
        // the result at 0.
        float[] limitTime_ = new float[2] { 0.2f, 0.3f };

        float[] rate_ = new float[2];

        // The opponent's DRAW highlights the HAND button; any other enemy state highlights MEMORY.
        int targetState_ = rebootState == UIControl.TOP_STATE.REBOOT_ENEMY_DRAW ? (int)REBOOT.HAND : (int)REBOOT.MEMORY;
        int disposeState_ = rebootState == UIControl.TOP_STATE.REBOOT_ENEMY_DRAW ? (int)REBOOT.MEMORY : (int)REBOOT.HAND;

        UISprite targetSpr_ = BtnReboot[targetState_].GetComponent<UISprite>();
        UISprite targetFlashSpr_ = FlashReboot[targetState_].GetComponent<UISprite>();
        UISprite disposeSpr_ = BtnReboot[disposeState_].GetComponent<UISprite>();
        Vector3 vec3_ = -BtnReboot[targetState_].transform.localPosition;

        while (true)
        {
            {
                float nowTime_ = Time.realtimeSinceStartup - startTime_;
                rate_[0] = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT, 0f, 1f, nowTime_, limitTime_[0]);
            }

            PnlReboot.alpha = rate_[0];

            {
                float nowTime_ = Mathf.Max(0f, Time.realtimeSinceStartup - startTime_ - limitTime_[0]);
                rate_[1] = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT, 0f, 1f, nowTime_, limitTime_[1]);
            }
            // Without the 1.2 factor used in Reboot_On, the bump peaks at exactly 1.5 times the
            // size when the eased second-stage rate is 0.5.
            float sin_ = Mathf.Min(Mathf.Sin(180f * rate_[1] * Mathf.Deg2Rad), 1f);

            targetSpr_.alpha = 1f;
            targetSpr_.transform.localScale = Vector3.one + Vector3.one * sin_ * 0.5f;

            disposeSpr_.alpha = 1f - rate_[1];
            targetFlashSpr_.alpha = rate_[1];
            targetFlashSpr_.transform.localScale = Vector3.one + Vector3.one * sin_ * 0.5f;
            RebootHolder.transform.localPosition = Vector3.Lerp(Vector3.zero, vec3_, rate_[1]);

            // 終了判定
            if (rate_[1] >= 1f)
            {
                break;
            }

            yield return null;
        }
        // Unlike Reboot_On, this hides the panel as soon as the animation ends, so no REBOOT_END
        // is needed afterwards.
        PnlReboot.gameObject.SetActive(false);
        sendCor = null;
    }

    /// <summary>
    /// 再起動が終わりました
    /// </summary>
    /// <returns></returns>
    private IEnumerator Reboot_END()
    {
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;

        float rate_ = 0f;

        // The target and dispose buttons are resolved from rebootState in the same way as in
        // Reboot_On.
        int targetState_ = rebootState == UIControl.TOP_STATE.REBOOT_DRAW ? (int)REBOOT.HAND : (int)REBOOT.MEMORY;
        int disposeState_ = rebootState == UIControl.TOP_STATE.REBOOT_DRAW ? (int)REBOOT.MEMORY : (int)REBOOT.HAND;

        UISprite targetSpr_ = BtnReboot[targetState_].GetComponent<UISprite>();
        UISprite targetFlashSpr_ = FlashReboot[targetState_].GetComponent<UISprite>();
        UISprite disposeSpr_ = BtnReboot[disposeState_].GetComponent<UISprite>();

        Vector3 vec3_ = -BtnReboot[targetState_].transform.localPosition;

        startTime_ = Time.realtimeSinceStartup;
        float alphaRate_ = 0f;
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            // The panel fades over 0.2 s, but the loop lasts 0.7 s because rate_ uses a 0.5 s
            // longer duration. Taking the Min with the current alpha means the fade never raises
            // alpha; a panel already at 0 stays at 0.
            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT, 0f, 1f, nowTime_, limitTime_ + 0.5f);
            alphaRate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT, 0f, 1f, nowTime_, limitTime_);
            
            PnlReboot.alpha = Mathf.Min(PnlReboot.alpha, 1f - alphaRate_);

            // 終了判定
            if (rate_ >= 1f)
            {
                break;
            }

            yield return null;
        }

        PnlReboot.gameObject.SetActive(false);
        sendCor = null;
    }

    /// <summary>
    /// 再起動が終わったかどうか
    /// </summary>
    /// <returns></returns>
    private bool GetRebootEnd()
    {
        // Returns true while rebootState is still REBOOT_ON, meaning no choice has been recorded;
        // Reboot_On keeps waiting while this is true.
        return (rebootState == UIControl.TOP_STATE.REBOOT_ON);
    }

    /// <summary>
    /// 詳細表示のスイッチングです
    /// </summary>
    /// <param name="state_"></param>
    public void SwitchDetialCor(UIControl.TOP_STATE state_, BattleData.CARDDATA detialCardData_)
    {
        switch (state_)
        {
            case UIControl.TOP_STATE.DETIAL_IN:
                {
                    // The card data is copied before use. SET_DATA is always sent, but the window
                    // is opened only when the counter is zero. For example: the first IN opens it
                    // and sets the count to 1; a second IN updates the data and sets 2; SUBSTRACT
                    // drops it to 1; OUT resets it to 0 and closes the window whatever the count.
                    this.detialCardData = new BattleData.CARDDATA(detialCardData_);
                    detialCard.SwitchWindowCor(BattleDetialCard.WINDOW.SET_DATA, detialCardData);
                    if (GetDetialCount())
                    {
                        AddDetialCount(true);
                        detialCard.SwitchWindowCor(BattleDetialCard.WINDOW.WINDOW_IN, detialCardData);
                    }
                    else
                    {
                        AddDetialCount(true);
                    }
                    break;
                }

            case UIControl.TOP_STATE.DETIAL_OUT:
                {
                    detialCount = 0;
                    detialCard.SwitchWindowCor(BattleDetialCard.WINDOW.WINDOW_OUT, detialCardData);
                    break;
                }

            case UIControl.TOP_STATE.DETIAL_SUBSTRACT:
                {
                    AddDetialCount(false);
                    break;
                }
        }
    }

    /// <summary>
    /// 詳細表示を制御するカウンターです
    /// trueで+1、falseで-1
    /// </summary>
    private void AddDetialCount(bool add_)
    {
        // The counter is clamped at zero, so extra SUBSTRACT requests cannot make it negative and
        // block the next opening.
        detialCount = add_ ? detialCount + 1 : detialCount - 1;
        detialCount = Mathf.Max(0, detialCount);
    }

    /// <summary>
    /// 詳細が出ているかのカウントです
    /// </summary>
    /// <returns></returns>
    public bool GetDetialCount()
    {
        // True means no detail window is counted as open; SwitchDetialCor opens the window only in
        // that case.
        return (detialCount == 0);
    }

    /// <summary>
    /// 詳細表示のステータスです
    /// </summary>
    /// <returns></returns>
    private bool GetDetialCor()
    {
        return detialCor == null;
    }

    /// <summary>
    /// 状態表示のスイッチです
    /// </summary>
    /// <param name="state_"></param>
    /// <param name="cData"></param>
    public void SwitchFromCor(UIControl.TOP_STATE state_, BattleData.CARDDATA cData)
    {
        switch (state_)
        {
            // Only FROM_IN is handled; any other state does nothing.
            case UIControl.TOP_STATE.FROM_IN:
                pnlFromState.SwicthWindow(PnlFromState.WINDOW.IN, cData);
                break;
        }
    }

    /// <summary>
    /// システムの情報を表示するダイアログのスイッチングです
    /// </summary>
    /// <param name="state_"></param>
    /// <param name="status_"></param>
    public void SwitchCautionCor(PnlBattleCaution_Dialog.STATE state_, PnlBattleCaution_Dialog.MAINSTATUS status_, Vector3 changeVec3_)
    {
        // The status selects which of the three caution dialog instances receives the request, so
        // in-progress and disconnect messages can be shown separately from the default one.
        pnlBattleCaution_Dialog[GetPnlCationDialogNum(status_)].SwitchCor(state_, status_, changeVec3_);
    }

    /// <summary>
    /// システムの情報を表示するダイアログ番号を出します
    /// </summary>
    /// <param name="status_"></param>
    /// <returns></returns>
    public int GetPnlCationDialogNum(PnlBattleCaution_Dialog.MAINSTATUS status_)
    {
        // Any status not listed falls back to instance 0. In-progress states map to 1 and
        // disconnect states to 2, matching the slot order in which InitResLoad created them.
        int ret_ = 0;
        switch (status_)
        {
            // 進行中
            case PnlBattleCaution_Dialog.MAINSTATUS.PLAYER_CONNECT_NOW:
            case PnlBattleCaution_Dialog.MAINSTATUS.ENEMY_TURN_NOW:
			case PnlBattleCaution_Dialog.MAINSTATUS.ENEMY_CONNECT_NOW:
                ret_ = 1;
                break;
            // 切断
            case PnlBattleCaution_Dialog.MAINSTATUS.PLAYER_DROP_NOW:
            case PnlBattleCaution_Dialog.MAINSTATUS.ENEMY_DROP_NOW:
                ret_ = 2;
                break;
            default:
                break;
        }

        return ret_;
    }

    /// <summary>
    /// 選択ラインのスイッチングです
    /// </summary>
    /// <param name="startPos_">スタート位置</param>
    public BattleEffectLine StartSelectLine(Vector3 startPos_)
    {
        BattleEffectLine line_ = null;

        // OKになっているラインを使い回す
        for (int ii = 0; ii < selectList.Count; ii++)
        {
            if (selectList[ii].GetOK())
            {
                line_ = selectList[ii];
                break;
            }
        }
        if (line_ == null)
        {
            line_ = AddSelectLine(startPos_);
        }
        // Every line returned here, reused or new, is re-initialised at the requested start
        // position.
        line_.Init(startPos_);

        return line_;
    }

    /// <summary>
    /// 選択ラインの追加制御です
    /// </summary>
    /// <param name="startPos_"></param>
    /// <returns></returns>
    private BattleEffectLine AddSelectLine(Vector3 startPos_)
    {
        // The clone is parented under pnlSelectLine and given this panel and UIControl once, at
        // creation; later reuse only calls the position Init.
        GameObject obj = NGUITools.AddChild(pnlSelectLine.gameObject, effectLine.gameObject);
        BattleEffectLine line_ = obj.GetComponent<BattleEffectLine>();
        line_.Init(uiCotrol, this.GetComponent<PnlTopUI>());
        selectList.Add(line_);

        return line_;
    }

    /// <summary>
    /// ナビゲーションを表示するコルーチンです
    /// </summary>
    public void SwitchNaviCor(PnlBattleNaviWindow.NAVITEXT naviType_)
    {
        if (pnlBattleNaviWindow != null)
        {
            // NAVITEXT.MAX closes the current text. Any other type starts a display only if the
            // window has not already checked that type. Starting again overwrites naviTextCor.
            if (naviType_ == PnlBattleNaviWindow.NAVITEXT.MAX)
            {
                pnlBattleNaviWindow.OutText();
            }
            else
            {
                if (!pnlBattleNaviWindow.GetNaviCheckF(naviType_))
                {
                    naviTextCor = StartCoroutine(NaviTextCor(naviType_));
                }
            }
        }
    }

    /// <summary>
    /// Countdown shared between NaviTextCor and tappedWaitForSecondsOrTap; setting it to 0 ends the
    /// tutorial wait early.
    /// </summary>
    private float _gWaitSystem = 0f;
    /// <summary>
    /// ナビゲーションを表示するか否か
    /// </summary>
    /// <returns></returns>
    private IEnumerator NaviTextCor(PnlBattleNaviWindow.NAVITEXT naviType_)
    {
        pnlBattleNaviWindow.StartCor(naviType_, PnlBattleNaviWindow.TYPE.IN);

        // In tutorials the wait lasts GetTextShowtime seconds, counted with deltaTime, so unlike
        // the realtime animations here it follows timeScale. Because the loop runs while the value
        // is at least 0, a tap that sets it to 0 still lasts one more frame. Outside tutorials the
        // wait is a fixed 0.5 seconds.
        if (uiCotrol.isTutorial())
        {
            this._gWaitSystem = GetTextShowtime(naviType_);
            while(this._gWaitSystem >= 0f)
            {
                this._gWaitSystem -= Time.deltaTime;
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
        }


        // Clearing the handle makes GetNaviCor report that the navigation text has finished.
        naviTextCor = null;
    }

    /// <summary>
    /// ナビゲーションテキストをリセットします
    /// </summary>
    public void NaviTextReset()
    {
        if (pnlBattleNaviWindow != null)
        {
            // Passes false to the window's reset; nothing happens when no navigation window was
            // created.
            pnlBattleNaviWindow.SetReste(false);
        }
    }

    /// <summary>
    /// ナビゲーションの終了状態です
    /// </summary>
    /// <returns></returns>
    public bool GetNaviCor()
    {
        return (naviTextCor == null);
    }

    /// <summary>
    /// 再起動のボタンの押した状態です
    /// </summary>
    public void OnClick_Reboot()
    {
        // UIButton.current identifies which reboot button fired. In the tutorials only BtnMemory
        // is accepted, and only when ConnectControl confirms the expected tutorial step. A
        // rejected tap changes nothing and plays no sound.
        UIButton button = UIButton.current;

        switch(ConnectControl.self.GetGameType())
        {
            case TCGCommon.GAMETYPE.TUTORIAL_01:
                {
                    switch (button.name)
                    {
                        case "BtnMemory":
                            {
                                if (ConnectControl.self.TutorialSelectOK(TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_08_REBOOT, 0))
                                {
                                    this.rebootState = UIControl.TOP_STATE.REBOOT_MEMORY;
                                    ConnectControl.self.StartSe(SoundConfig.SE_Type.OK);
                                }
                                break;
                            }
                    }
                    break;
                }
            case TCGCommon.GAMETYPE.TUTORIAL_02:
            case TCGCommon.GAMETYPE.TUTORIAL_03:
            case TCGCommon.GAMETYPE.TUTORIAL_04:
            case TCGCommon.GAMETYPE.TUTORIAL_05:
                {
                    switch (button.name)
                    {
                        case "BtnMemory":
                            {

                                if (ConnectControl.self.TutorialSelectOK(TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_29_REBOOT, 0))
                                {
                                    this.rebootState = UIControl.TOP_STATE.REBOOT_MEMORY;
                                    ConnectControl.self.StartSe(SoundConfig.SE_Type.OK);
                                }
                                // Both tutorial steps are checked on every tap, so whichever step
                                // ConnectControl currently accepts records the MEMORY choice.
                                if (ConnectControl.self.TutorialSelectOK(TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_42_REBOOT, 0))
                                {
                                    this.rebootState = UIControl.TOP_STATE.REBOOT_MEMORY;
                                    ConnectControl.self.StartSe(SoundConfig.SE_Type.OK);
                                }
                                break;
                            }
                    }
                    break;
                }
            default:
                {
                    // Outside tutorials, a tap counts only before the REBOOT phase flag is set. A
                    // tap effect is spawned at the mouse position converted to world space, and
                    // the button name sets the choice that the Reboot_On loop is polling for.
                    if (uiCotrol.GetPhaseF(TCGCommon.PHASE.REBOOT) == false)
                    {
                        Vector3 worldPos_ = CollControl.self.GetCollBase().GetPos(Input.mousePosition);
                        EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.TAPEFFECT, worldPos_);
                        switch (button.name)
                        {
                            case "BtnMemory":
                                this.rebootState = UIControl.TOP_STATE.REBOOT_MEMORY;
                                break;
                            case "BtnHand":
                                this.rebootState = UIControl.TOP_STATE.REBOOT_DRAW;
                                break;
                            default:
                                break;
                        }
                        // The confirmation sound plays for any button in this branch, even one
                        // whose name matches neither case and so leaves rebootState unchanged.
                        ConnectControl.self.StartSe(SoundConfig.SE_Type.OK);
                    }
                    break;
                }
                    
        }
    }

    /// <summary>
    /// ボタンの表示
    /// </summary>
    public void OnClick_Button()
    {
        // The null check covers calls made outside a button event. Each button opens its panel
        // only when UIControl reports it is not already shown, which stops repeated taps from
        // reopening it.
        UIButton button = UIButton.current; if (button != null)
        {
            switch (button.name)
            {
                case "ButtonLog":
                    {
                        if (!uiCotrol.GetUI_F(UIControl.UI_F.BATTLELOG_UI, ConnectControl.STATUS.MAX))
                        {
                            uiCotrol.SwitchUI(UIControl.UI_STATE.BATTLELOG_IN);
                            ConnectControl.self.StartSe(SoundConfig.SE_Type.OK);
                        }
                        break;
                    }

                case "ButtonTutorialSkip":
                    {
                        if (!uiCotrol.GetUI_F(UIControl.UI_F.TUTORIAL_SKIP_UI, ConnectControl.STATUS.MAX))
                        {
                            uiCotrol.SwitchUI(UIControl.UI_STATE.TUTORIAL_DIALOG_SKIP_IN);
                            ConnectControl.self.StartSe(SoundConfig.SE_Type.OK);
                        }
                        break;
                    }


            }
        }
    }

    /// <summary>
    /// ワールド座標を返します
    /// </summary>
    /// <param name="state_"></param>
    /// <returns></returns>
    public Vector3 GetWorldPos(WORLD_POS state_, long cdid_ = 0)
    {
        // REBOOT_MEMORY_POS and REBOOT_DRAW_POS return the buttons' world positions, which follow
        // RebootHolder as it slides. MAX and any unlisted value return the zero vector.
        Vector3 ret_ = Vector3.zero;
        switch (state_)
        {
            case WORLD_POS.REBOOT_MEMORY_POS:
                ret_ = BtnReboot[(int)REBOOT.MEMORY].transform.position;
                break;

            case WORLD_POS.REBOOT_DRAW_POS:
                ret_ = BtnReboot[(int)REBOOT.HAND].transform.position;
                break;

            case WORLD_POS.SOUL_BURST_DIALOG_POS:
                ret_ = pnlSoulBurst_Dialog.GetWorldPos(WORLD_POS.SOUL_BURST_DIALOG_POS);
                break;
        }
        return ret_;
    }

    /// <summary>
    /// ゲームオブジェクトを返します
    /// </summary>
    /// <param name="state_"></param>
    /// <returns></returns>
    public GameObject GetGameObj(GAMEOBJ_POS state_)
    {
        GameObject ret_ = null;
        switch (state_)
        {
            case GAMEOBJ_POS.BOOT_CARD_POS:
                // Delegates to the boot card effect, which owns the card object; nothing else
                // resolves to an object.
                ret_ = effectBootDetial.GetGameObj(EffectBootDetial.GAMEOBJ_POS.BOOT_CARD_POS);
                break;

            case GAMEOBJ_POS.MAX:
            default:
                break;
        }
        return ret_;
    }

    /// <summary>
    /// ナビゲーション画像を見せておく時間です
    /// </summary>
    /// <param name="naviText">ナビゲーション表示したい文字列</param>
    /// <returns></returns>
    public float GetTextShowtime(PnlBattleNaviWindow.NAVITEXT naviText)
    {
        // Returns 0 when no navigation window exists; otherwise the window supplies the display
        // time that NaviTextCor counts down in tutorials.
        if (this.pnlBattleNaviWindow != null)
        {
            return this.pnlBattleNaviWindow.GetTextShowtime(naviText);
        }

        return 0f;
    }

    /// <summary>
    /// Ends a running tutorial navigation wait early by zeroing the shared countdown; NaviTextCor
    /// then exits on a following frame.
    /// </summary>
    public void tappedWaitForSecondsOrTap()
    {
        this._gWaitSystem = 0f;
    }
}
