//--------------------------------
// センター部分を担当するクラス
// Battleが管轄
//--------------------------------
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// UIに表示されるカードを担当するクラス
/// </summary>
public class PnlCenterUI : MonoBehaviour
{
    //-------------------------------------
    // システム系
    //-------------------------------------
#region システム系
    private UIControl uiCotrol;
    /// <summary>
    /// Set to true by Draw when a player draw arrives during the opening (mulligan or tutorial)
    /// phase. From then on Draw skips the phase check and treats every draw as an ordinary one.
    /// </summary>
    [SerializeField]private bool mulligunF;//マリガン済みかどうか
    /// <summary>
    /// Holds the coroutine started by SwitchSendCor for summon, spell, mulligan and trap sends. The
    /// routine clears it to null at its end, and GetSendCorEnd reports completion by testing for
    /// null.
    /// </summary>
    private Coroutine sendCor;
    /// <summary>
    /// The single card-action coroutine started by SwitchCor. While it is non-null, SwitchCor logs
    /// an error and drops any new command rather than queuing it. Each action routine sets it back
    /// to null as its last step, and GetCorEnd reads it.
    /// </summary>
    private Coroutine cor;
    /// <summary>
    /// The last command SwitchCor accepted. It is only read to build the error log when a second
    /// command arrives while cor is still set.
    /// </summary>
    private CenterUI_CMD oldcmd_;
#endregion
    //---------------------------------------
    // コンポーネント系
    // Spr_MemoryFrame_LのみPnlCenter_Fに配置
    // それ以外は、PnlCenter_BにSpr_Baseと一緒に設置
    // (-x) is userSide(+x) is enemySide
    //---------------------------------------
    #region コンポーネント系
    [SerializeField]private UIPanel pnl;
    [SerializeField]private UIPanel pnlHand;

    [SerializeField]private UILabel lblTurn;
    /// <summary>
    /// Number of slots in use on the dust side. SetHandCard writes it when its dust flag is true,
    /// GetHandCard returns it when asked for dust, and HandSelectCard uses it as a loop bound over
    /// dustCard. It is one count shared by both sides.
    /// </summary>
    [SerializeField] int dustCardNum;
    /// <summary>
    /// New parent for the HP core sprite when Hp_OUT takes the core back out of the HP frame.
    /// </summary>
    [SerializeField] GameObject wgtHpMain;
    /// <summary>
    /// Inactive instance of the HandCard prefab made in InitResLoad. CreateCard clones it with
    /// NGUITools.AddChild for every new hand or dust card, and OnDestroy destroys it.
    /// </summary>
    [SerializeField] GameObject cardBase;
    #endregion
    //---------------------------------------
    // カウント系
    //---------------------------------------
    #region カウント系
    float frameRateEasing_;
    /// <summary>
    /// The linear 0 to 1 phase of the same cycle, returned by GetFrameRate(false).
    /// </summary>
    float frameRate_;
    /// <summary>
    /// One running recover effect per side, indexed by status (0 player, 1 enemy). BattleRecover_In
    /// creates an effect only when the slot is null, and BattleRecover_Out stops it and clears the
    /// slot. OnPressIn_UserStateInfo opens the status info only when this slot is set and its
    /// effect has finished moving.
    /// </summary>
    [SerializeField]EffectBase[] recoverEffect=new EffectBase[2];

    /// <summary>
    /// X scale of the CENTER 2D layer, read at the end of Init. GetHandCardPos multiplies local
    /// layout offsets by it to turn them into world positions, so it stays 0 until Init has
    /// finished.
    /// </summary>
    float uiScaleX;
    //---------------------------------------
    // クラス系
    //	  以下４つはコンポーネントに設置
    //　クラスに入れておいて、リセットを許可するようにする
    //---------------------------------------		
    [SerializeField]
    PnlSoulBurst_UI[] pnlSoulBurst = new PnlSoulBurst_UI[2];
    /// <summary>
    /// The overheat panel is assigned in the inspector. The soul burst panels above are indexed 0
    /// for player and 1 for enemy, and the Pon and recover code indexes them directly with a side
    /// value.
    /// </summary>
    [SerializeField]
    PnlOverHeat pnlOverHeat;
    /// <summary>
    /// These panels are not serialized. InitResLoad creates them from Resources prefabs, so they
    /// are null until Init has run, and Init calls each one's own Init right after creating them.
    /// </summary>
    PnlMulligun pnlMulligun;
    PnlTurn pnlTurn;
    PnlChoice pnlChoice;
    PnlBoost pnlBoost;
    PnlTrap pnlTrap;
    PnlVirus pnlVirus;
    PnlSelectCard pnlSelectCard;
    #endregion
    //-------------------------------------
    // パーツ系
    //-------------------------------------
    #region パーツ系
    [SerializeField]private int[] handCardNum=new int[2];
    //---------------------------------------
    // ゲームオブジェクト系
    //　データ取得用にゲームオブジェクト配列を作成し、データを突っ込む。<br />
    //　自軍用と敵軍用を用意。基本は石場デッキ
    //---------------------------------------
    [SerializeField]private GameObject[] wgtCardHolder = new GameObject[2];	// 手札の位置を指定するのに使う。
    /// <summary>
    /// Parent transforms per side for cards created in the dust array; SetHandParent returns these
    /// for CONNECT_WAIT. DRAW_DUST targets for the enemy are offset from entry 1.
    /// </summary>
    [SerializeField]private GameObject[] wgtDustCardHolder = new GameObject[2];	// 手札の位置を指定するのに使う。
    /// <summary>
    /// Memory counter labels per side. UpdateMemory parses them as "current/max" with one digit on
    /// each side of the slash, for example "3/5".
    /// </summary>
    [SerializeField]private UILabel[] lblMemory = new UILabel[2];
    /// <summary>
    /// HP labels per side. Hp_Change parses the text with int.Parse, so the text must always be a
    /// plain integer.
    /// </summary>
    [SerializeField]private UILabel[] lblHp = new UILabel[2];
    [SerializeField]private UILabel[] lblPon = new UILabel[2];
    /// <summary>
    /// Nine player hand slots. A slot can be empty or hold a card in any use state, and SortCard
    /// packs USE_NOW cards to the left. Slot order drives layout through each card's leftNum.
    /// </summary>
    [SerializeField]private GameObject[] userHand = new GameObject[9];				// 手札を設置するゲームオブジェクト
    [SerializeField]private GameObject[] enemyHand = new GameObject[9];				// 手札を設置するゲームオブジェクト
    /// <summary>
    /// Dust card slots shared by both sides. CreateCard fills them when its dust flag is set, and
    /// the select-card panel receives the whole array in SwitchUI.
    /// </summary>
    [SerializeField]private GameObject[] dustCard = new GameObject[9];				// 手札を設置するゲームオブジェクト
    //---------------------------------------
    // メモリー部分で参照枠
    //　0はメモリー枠
    //　1はプレイヤーのフレームで背景
    //　2は選択時のパラメーター表示枠
    //　3はDeckフレーム
    //　4はオーバーヒートスライドフレーム
    //　5はホープのフレーム
    //---------------------------------------
    [SerializeField]private UISprite[] sprUserUI = new UISprite[(int)(SPR_USER_UI.MAX)];
    [SerializeField]private UISprite[] sprEnemyUI = new UISprite[(int)(SPR_ENEMY_UI.MAX)];
    [SerializeField]private UISprite[] sprUserFrame = new UISprite[(int)(SPR_USER_FRAME.MAX)];
    [SerializeField]private UISprite[] sprEnemyFrame = new UISprite[(int)(SPR_ENEMY_FRAME.MAX)];
    /// <summary>
    /// Target colour state for each frame sprite on each side. SetColorStateUpdate writes these,
    /// and SprFrameStart polls them every frame, starting a 0.2 s colour blend whenever a value
    /// changes. Hp_Change also reads them to restore the colours after a damage flash.
    /// </summary>
    UIControl.COLORSTATE[] isUserColorState_=new UIControl.COLORSTATE[(int)(SPR_USER_FRAME.MAX)];
    UIControl.COLORSTATE[] isEnemyColorState_=new UIControl.COLORSTATE[(int)(SPR_ENEMY_FRAME.MAX)];
    //---------------------------------------
    // テクスチャー系
    //　テクスチャーが何枚になるかわからないので、配列にしておく。
    //---------------------------------------
    [SerializeField]
    UITexture[] texDeckSleeve = new UITexture[2];//プレイヤーのデッキの裏面表示
    //-------------------------------------
    // メモリー系
    //-------------------------------------
    // 横長スプライトの４ドットの物をプレイヤー＿２体分用意し、２倍したドット分の横長スプライトを生成
    [SerializeField]private GameObject[] memoryHolder_User = new GameObject[2];
    /// <summary>
    /// Player memory pips. UpdateMemory switches pip i by index, so the number of pips caps how
    /// much memory can be shown.
    /// </summary>
    [SerializeField]private MemoryParts[] memoryParts_User = new MemoryParts[8];		//	ユーザーメモリー
    /// <summary>
    /// The enemy has a single memory part. It is also where the enemy overheat effect in
    /// UpdateMemory is anchored.
    /// </summary>
    [SerializeField]private MemoryParts[] memoryParts_Enemy = new MemoryParts[1];		//	敵軍のメモリー
    //-------------------------------------
    // 手札系
    //-------------------------------------
    private Vector3[] handPos=new Vector3[2];
    /// <summary>
    /// Start (0) and end (1) scales for the hand holder tween. HandCard_OUT reuses handScale[0],
    /// left over from the last HandCard_IN, as its end scale.
    /// </summary>
    private Vector3[] handScale=new Vector3[2];	
    /// <summary>
    /// One material per TEX_STATE, filled by InitMat and handed out by GetFrameMat. OnDestroy only
    /// drops the references.
    /// </summary>
    [SerializeField]Material[] baseMat=new Material[(int)(TEX_STATE.MAX)];
    #endregion

    public enum CHECK_SELECT
    {
        USERCARD=0,
        HAND,
        PHASE,
        TURN,
        MEMORY,
        OH,
        UNIT,
        BOOST,
        LIMITTIME,
        UNIT_OVER,
        SPELL_TARGET,
        TRAP_OVER,
        SELECT_ON,
        UNIT_DROP,
        
        END,
        USE_NOW,
        CONNECT_NOW,
        TUTORIAL,
        SEND_ACCSESS,
        CHECKUI,
        ERROR_CHECK,
    }

    /// <summary>
    /// Actions that SwitchCor dispatches. Most start a coroutine held in cor. USE_PON, PON_ADD,
    /// PON_SUB and PON_SET go straight to SwitchUI and leave cor untouched.
    /// </summary>
    public enum CenterUI_CMD
    {
        DRAW=0,
        DRAW_OS,
        MULLIGUN,
        BOOST_UNIT,
        USE_SPELL,
        USE_PON,
        SUMMON_ENEMY,
        DUST_CARD,
        BACK_HAND,
        ROB_UNIT,
        DUST_HAND_ALL,
        BOOT_TRAP,
        BOOT_VIRUS,
        MEMORY_ADD,
        MEMORY_SUBSTRACT,
        MEMORY_CAHRGE,
        MEMORY_BREAK,
        STATUS_BONUS,
        STATUS_CHANGE,
        STATUS_CHANGE_PAYMENT_METHOD_OF_COST,
        PLAYER_DMAGE,
        PLAYER_RECOVER,
        PLAYER_STATUS_CHANGE,
        PON_ADD,
        TUTORIAL_03,
        ERROR_CMD,
        PON_SUB,
        PON_SET,
        PON_RESET,
        MEMORY_SET,
        SELECT_CARD_END,
        HAND_BACK_DECK,
    }

    /// <summary>
    /// メモリー部分で参照位置を決める列挙型
    /// </summary>
    public enum MEMORY_PARTS
    {
        /// <summary>
        /// Indices into memoryHolder_User, used by the switch in SetUI.
        /// </summary>
        SPR_BASE=0,
        SPR_LIST,
        MAX,
    }

    /// <summary>
    /// プレイヤーとエネミーのフレーム部分・共通部分があるものは
    /// 後ろに配置しておくこと。
    /// デッキ部分は、変更可能にするため、後ろに配置しておくこと
    /// 【注意事項】
    /// ※MAXを突破した場合は、初期化を行っていない処理があるので、こまめに確認すること
    /// </summary>
    public enum SPR_ENEMY_FRAME
    {
        SOULBURST_MAIN_FRAME=0,		//　ソウルバーストパネルの背景枠
        MEMORY_FRAME_S,				//	エネミーメモリーの背景枠
        DECK_FRAME,					//	デッキ部分の枠
        MAX,
    }

    /// <summary>
    /// プレイヤーとエネミーのUI部分
    /// </summary>
    public enum SPR_ENEMY_UI
    {
        UI_OH=0,

        MAX,
    }

    /// <summary>
    /// プレイヤー・エネミー共通部分
    /// </summary>
    public enum SPR_USER_UI
    {
        MASK=0,			//　共通マスクパーツ
        UI_HP_FRAME,	//　HPフレーム
        UI_HP_CORE,		//  HPコア部分

        MAX,
    }

    /// <summary>
    /// プレイヤーとエネミーのフレーム部分・共通部分があるものは
    /// 後ろに配置しておくこと。
    /// デッキ部分は、変更可能にするため、後ろに配置しておくこと
    /// 【注意事項】
    /// ※MAXを突破した場合は、初期化を行っていない処理があるので、こまめに確認すること
    /// </summary>
    public enum SPR_USER_FRAME
    {
        SOULBURST_MAIN_FRAME=0,		//　ソウルバーストパネルの背景枠
        MEMORY_FRAME_S,				//	ユーザーメモリーの背景枠
        /// <summary>
        /// Index 2 is the value GetWorldPos and GetGameObj use as a literal for the large memory
        /// frame.
        /// </summary>
        MEMORY_FRAME_L,				//	メモリー全体のフレーム
        DECK_FRAME,					//	デッキ部分の枠
        OVERHEAT_SLIDE_FRAME,		//	オーバーヒートスライド時
        UI_HP_FRAME,				//	HPのフレーム
        MAX,
    }

    /// <summary>
    /// InitMat casts the first four values straight to UIControl.TEX_STATE to pick textures, so
    /// their order must match UIControl's. The rest are mapped case by case.
    /// </summary>
    public enum TEX_STATE
    {
        SELECT_PLAYER_OK=0,
        SELECT_PLAYER_NOW,
        SELECT_ENEMY_OK,
        SELECT_ENEMY_NOW,
        OH_HAND_01,
        OH_HAND_02,
        HAND_TRIGGER,
        HAND_TRIGGER_OH_01,
        HAND_TRIGGER_OH_02,
        PLAYER_SOUL_CORE_00,
        PLAYER_SOUL_CORE_01,
        ENEMY_SOUL_CORE_00,
        ENEMY_SOUL_CORE_01,
        SPECIAL,
        MAX,
    }

    /// <summary>
    /// ワールドポジション時に移動させる場所を特定する。
    /// </summary>
    public enum WORLD_POS
    {
        /// <summary>
        /// Keys for GetWorldPos. The hand entries look up a card by cdid, and the others ask the
        /// owning sub-panel or read a fixed transform.
        /// </summary>
        USER_HAND_POS=0,
        USER_HAND_WGT,
        ENEMY_HAND_POS,


        MULLIGUN_OK_POS,
        TURN_BUTTON_POS,
        OVER_HEAT_POS,
        SOUL_BURST_POS,
        MEMORY_L_FRAME,
        MAX,
    }

    /// <summary>
    /// Keys for GetGameObj. SOUL_FRAME_PLAYER and MESH_SOUL_TOP both resolve to the player soul
    /// burst MESH_TOP object.
    /// </summary>
    public enum OBJ_POS
    {
        MEMORY_FRAME_L=0,
        MESH_SOUL_TOP,
        MESH_SOUL_CENTER,
        DUSTCRADHOLDER_PLAYER,
        DUSTCRADHOLDER_ENEMY,
        MEMORY_FRAME_PLAYER,
        MEMORY_FRAME_ENEMY,
        SOUL_FRAME_PLAYER,
        SOUL_FRAME_ENEMY,

        MAX,
    }

    #region 初期化系
    /// <summary>
    /// Drops the material references, clears both sleeve textures and destroys the card template.
    /// Every texDeckSleeve entry must be assigned, because the loop touches each one without a null
    /// check.
    /// </summary>
    void OnDestroy()
    {
        TCGCommon.BattleDebugLog("PnlCenterUI::OnDestroy");
        for(int i=0;i<baseMat.Length;i++)
        {
            if(baseMat[i]!=null)
            {
                baseMat[i]=null;
            }
        }

        for(int i=0;i<texDeckSleeve.Length;i++)
        {
            texDeckSleeve[i].mainTexture=null;
        }

        Destroy(cardBase);
        cardBase=null;
    }
    /// <summary>
    /// バトルに関わるクラスをすべて同期させる形で初期化する。
    /// 呼び出し前にUIControl側で
    /// </summary>
    public void Init(UIControl uiControl_)
    {
		// Registers a do-nothing Android back handler for the start of the battle. FrameInit later
		// pops it and pushes OnClickOption in its place.
		AndroidBackButtonMgr.self.Push(this,"OnClickDummy");

        // ----- カウンター、フラグ系 -----

        // ----- 他のインスタンスから吸い取るシステム系 -----
        uiCotrol=uiControl_;

        // ----- クラス系、生成 -----
        InitResLoad();

        // uiCotrol must already be set here, because InitMat asks it for materials and textures.
        InitMat();
        // ----- パーツ系 -----
        UIPanel uiPanel=GetComponent<UIPanel>();
        // -- 位置関係 --
        // 手札の大きさと比率を合わせておく、その後、カードのサイズも同じにすること
        for(int i=0;i<wgtCardHolder.Length;i++)
        {
            // Both holders are shrunk to 0.6 so cards sit at the resting hand size. HandCard_IN
            // scales holder 0 up to 1 from here.
            wgtCardHolder[i].transform.localScale=Vector3.one*0.6f;
        }
        // 手札用の補正値
        Vector2 sizeP=uiPanel.GetWindowSize();
        // Parks the player hand in the lower right. For a 1280x720 window the holder goes to
        // (320,-360,0) and handPos[1] becomes (0,-300,0), the centred raised spot HandCard_IN
        // tweens to.
        wgtCardHolder[0].transform.localPosition=new Vector3(sizeP.x/4,-sizeP.y/2,0.0f);
        handPos[0]=wgtCardHolder[0].transform.localPosition;
        handPos[1]=new Vector3(0.0f,-sizeP.y/2+60.0f,0.0f);
        handScale[0]=wgtCardHolder[0].transform.localScale;
        handScale[1]=Vector3.one;
        // -- ゲームオブジェクト系 --
        texDeckSleeve[0].mainTexture=null;
        texDeckSleeve[1].mainTexture=null;
        // FRAME_START starts the FrameStart and SprFrameStart loops, which run for the life of
        // this object. It also sets every frame colour target to COLORSTATE.MAX, so no frame
        // blends until FrameInit gives them real targets.
        SwitchUI(UIControl.UI_STATE.FRAME_START);
        // -- クラス系 --
        pnlMulligun.Init(uiControl_,GetComponent<PnlCenterUI>());
        pnlTurn.Init(uiControl_,GetComponent<PnlCenterUI>());
        pnlSoulBurst[0].Init(uiControl_,GetComponent<PnlCenterUI>());
        pnlSoulBurst[1].Init(uiControl_,GetComponent<PnlCenterUI>());
        pnlOverHeat.Init(uiControl_,GetComponent<PnlCenterUI>());
        pnlChoice.Init(uiControl_,GetComponent<PnlCenterUI>());
        pnlBoost.Init(uiControl_,GetComponent<PnlCenterUI>());
        pnlTrap.Init(GetComponent<PnlCenterUI>());
        pnlVirus.Init(GetComponent<PnlCenterUI>());

        pnlSelectCard.Init(uiControl_,GetComponent<PnlCenterUI>());

        // -- カード生成 --
        // デッキフレーム用カードを生成する
        sprUserFrame[(int)SPR_USER_FRAME.DECK_FRAME].GetComponent<DeckFrame>().Init(uiCotrol);
        sprEnemyFrame[(int)SPR_ENEMY_FRAME.DECK_FRAME].GetComponent<DeckFrame>().Init(uiCotrol);
        { // -- メタ情報取得 --
            // Read last, after the layers exist. GetHandCardPos uses it to scale local offsets
            // into world space.
            uiScaleX=uiCotrol.GetLayer2D(UIControl.LAYER.CENTER).localScale.x;
        }
    }

    void InitMat()
    {
        // instanceName is never reset inside the loop, so each pass appends its index. Material
        // names grow as "Name::0", "Name::01", "Name::012" and so on.
        string instanceName=name+"::";
        for(int i=0;i<baseMat.Length;i++)
        {
            Material mat=null;
            instanceName+=i;
            // Every TEX_STATE value below MAX has a case. Each case takes a base frame material
            // from UIControl for its kind (hand, overheat hand, soul core) and sets its _MainTex;
            // the material is then stored at the same index.
            switch((TEX_STATE)i)
            {
            case TEX_STATE.SELECT_PLAYER_OK:
            case TEX_STATE.SELECT_PLAYER_NOW:
            case TEX_STATE.SELECT_ENEMY_OK:
            case TEX_STATE.SELECT_ENEMY_NOW:
                mat=uiCotrol.GetBaseFrameMaterial(UIControl.MATERIAL_STATE.HAND);
                mat.name=instanceName;
                mat.SetTexture("_MainTex",uiCotrol.GetBaseFrameTex((UIControl.TEX_STATE)(i)));
                break;
            case TEX_STATE.OH_HAND_01:
                mat=uiCotrol.GetBaseFrameMaterial(UIControl.MATERIAL_STATE.OH_HAND_01);
                mat.name=instanceName;
                mat.SetTexture("_MainTex",uiCotrol.GetBaseFrameTex(UIControl.TEX_STATE.OH_HAND));
                break;
            case TEX_STATE.OH_HAND_02:
                mat=uiCotrol.GetBaseFrameMaterial(UIControl.MATERIAL_STATE.OH_HAND_02);
                mat.name=instanceName;
                mat.SetTexture("_MainTex",uiCotrol.GetBaseFrameTex(UIControl.TEX_STATE.OH_HAND));
                break;
            case TEX_STATE.HAND_TRIGGER:
                mat=uiCotrol.GetBaseFrameMaterial(UIControl.MATERIAL_STATE.HAND);
                mat.name=instanceName;
                mat.SetTexture("_MainTex",uiCotrol.GetBaseFrameTex(UIControl.TEX_STATE.HAND_TRIIGER));
                break;
            case TEX_STATE.HAND_TRIGGER_OH_01:
                mat=uiCotrol.GetBaseFrameMaterial(UIControl.MATERIAL_STATE.OH_HAND_01);
                mat.name=instanceName;
                mat.SetTexture("_MainTex",uiCotrol.GetBaseFrameTex(UIControl.TEX_STATE.HAND_TRIIGER));
                break;
            case TEX_STATE.HAND_TRIGGER_OH_02:
                mat=uiCotrol.GetBaseFrameMaterial(UIControl.MATERIAL_STATE.OH_HAND_02);
                mat.name=instanceName;
                mat.SetTexture("_MainTex",uiCotrol.GetBaseFrameTex(UIControl.TEX_STATE.HAND_TRIIGER));
                break;
            case TEX_STATE.PLAYER_SOUL_CORE_00:
            case TEX_STATE.ENEMY_SOUL_CORE_00:
                mat=uiCotrol.GetBaseFrameMaterial(UIControl.MATERIAL_STATE.SOUL_CORE);
                mat.name=instanceName;
                mat.SetTexture("_MainTex",uiCotrol.GetBaseFrameTex(UIControl.TEX_STATE.SOUL_FIRE_00));
                break;
            case TEX_STATE.PLAYER_SOUL_CORE_01:
            case TEX_STATE.ENEMY_SOUL_CORE_01:
                mat=uiCotrol.GetBaseFrameMaterial(UIControl.MATERIAL_STATE.SOUL_CORE);
                mat.name=instanceName;
                mat.SetTexture("_MainTex",uiCotrol.GetBaseFrameTex(UIControl.TEX_STATE.SOUL_FIRE_01));
                break;
            case TEX_STATE.SPECIAL:
                mat=uiCotrol.GetBaseFrameMaterial(UIControl.MATERIAL_STATE.HAND);
                mat.name=instanceName;
                mat.SetTexture("_MainTex",uiCotrol.GetBaseFrameTex(UIControl.TEX_STATE.SPECIAL));
                break;
            }
            baseMat[i]=mat;
        }
    }


    private void InitResLoad()
    {
        // Prefabs load from Resources under this folder. Each instance becomes a child of this
        // panel through NGUITools.AddChild, which parents it and keeps its layer.
        string path="Prefabs/SceneBattle/new/CenterObj/";
        string[] prefabs=new string[]{
            "PnlChoice",
            "PnlBoost",
            "PnlVirus",
            "PnlTrap",
            "PnlMulligun",
            "PnlTurn",
            "HandCard",
        };

        for(int i=0;i<prefabs.Length;i++)
        {
            GameObject prefab=Resources.Load<GameObject>(path+prefabs[i]);
            GameObject instance=NGUITools.AddChild(gameObject,prefab);
            // The switch index must match the order of the prefabs array above. Reordering the
            // names without changing the cases wires the wrong component to each field.
            switch(i)
            {
            case 0:
                pnlChoice=instance.GetComponent<PnlChoice>();
                break;
            case 1:
                pnlBoost=instance.GetComponent<PnlBoost>();
                break;
            case 2:
                pnlVirus=instance.GetComponent<PnlVirus>();
                break;
            case 3:
                pnlTrap=instance.GetComponent<PnlTrap>();
                break;
            case 4:
                pnlMulligun=instance.GetComponent<PnlMulligun>();
                break;
            case 5:
                pnlTurn=instance.GetComponent<PnlTurn>();
                break;
            case 6:
                cardBase=instance;
                // The card template stays inactive. CreateCard clones it, so only the clones take
                // part in the battle.
                cardBase.gameObject.SetActive(false);
                break;
            }
        }

        // PnlSelectCard is loaded outside the array and is added after the other panels.
        GameObject selectPrefab=Resources.Load<GameObject>(path+"PnlSelectCard");
        GameObject selectInstance=NGUITools.AddChild(gameObject,selectPrefab);
        pnlSelectCard=selectInstance.GetComponent<PnlSelectCard>();
    }
    #endregion

    #region フレーム系
        void SetUI()
    {
        // Resets the centre UI to its opening look. The HP frame is flattened to zero height until
        // Hp_IN grows it, the mask is invisible, and the memory sprites are opaque. Each memory
        // part learns its index, and both soul burst panels reset their frames.
        BattleData.PCDATA p_pData=ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
        // ----- プレイヤーユーザーUI情報 -----
        {
            for(int i=0;i<sprUserUI.Length;i++)
            {
                if(sprUserUI[i]!=null)
                {
                    UISprite uiSpr=sprUserUI[i].GetComponent<UISprite>();
                    switch((SPR_USER_UI)i)
                    {
                    case SPR_USER_UI.MASK:
                        // 初期アルファ値0
                        uiSpr.alpha=0.0f;
                        break;
                        case SPR_USER_UI.UI_HP_CORE:
                        sprUserUI[i].transform.localScale=Vector3.one;
                        break;

                        case SPR_USER_UI.UI_HP_FRAME:
                        // A y scale of 0 hides the HP frame. Hp_IN tweens it back to (1,1,1).
                        sprUserUI[i].transform.localScale=new Vector3(1,0,1);
                        break;
                    }
                }
            }
        }
        // ----- エネミーユーザーUI情報 -----
        BattleData.PCDATA e_pData=ConnectControl.self.GetPcData(ConnectControl.STATUS.ENEMY);
        {
            
        }
        // ----- プレイヤー・エネミーメモリー情報 -----
        {
            for(int i=0;i<memoryHolder_User.Length;i++)
            {
                // Only two holder entries exist, and each MEMORY_PARTS case sets that sprite fully
                // opaque.
                switch((MEMORY_PARTS)i)
                {
                case MEMORY_PARTS.SPR_BASE:
                {
                    UISprite uiSpr=memoryHolder_User[i].GetComponent<UISprite>();
                    uiSpr.alpha=1.0f;
                }
                    break;

                case MEMORY_PARTS.SPR_LIST:
                    {
                        UISprite uiSpr=memoryHolder_User[i].GetComponent<UISprite>();
                        uiSpr.alpha=1.0f;
                    }
                    break;
                    }
            }
            PnlCenterUI p=GetComponent<PnlCenterUI>();
            for(int i=0;i<memoryParts_User.Length;i++)
            {
                // Each pip is given this panel and its own index, which UpdateMemory relies on
                // when it switches pips by position.
                memoryParts_User[i].Init(p,i);
            }
            for(int i=0;i<memoryParts_Enemy.Length;i++)
            {
                memoryParts_Enemy[i].Init(p,i);
            }
        }
        // -- ソウルバースト系 --
        pnlSoulBurst[0].FrameInit();
        pnlSoulBurst[1].FrameInit();
    }
    #endregion

    #region 起動系
    // アニメーションを並列で動かしたい場合は分割する。
    public void SwitchUI(UIControl.UI_STATE ui_,ConnectControl.STATUS state_=ConnectControl.STATUS.MAX,BattleHandCard hand_=null,BattleFieldCard field_=null)
    {
        // Central dispatcher for centre-panel animations. Most cases start a coroutine on this
        // MonoBehaviour, so Unity stops them if this object is disabled or destroyed. Others
        // forward to a sub-panel. state_ defaults to MAX, which the Pon and recover coroutines
        // resolve to the current command user.
        switch(ui_)
        {
        case UIControl.UI_STATE.INIT:
            StartCoroutine(Init());
            break;
        case UIControl.UI_STATE.HANDCARD_IN:
            // Raising the hand also starts the memory and HP slide-ins in the same frame, so all
            // three animate together.
            StartCoroutine(HandCard_IN());
            SwitchUI(UIControl.UI_STATE.MEMORY_IN);
            SwitchUI(UIControl.UI_STATE.HP_IN);
            break;
        case UIControl.UI_STATE.HANDCARD_OUT:
            // Lowering the hand likewise starts the memory and HP slide-outs alongside it.
            StartCoroutine(HandCard_OUT());
            SwitchUI(UIControl.UI_STATE.MEMORY_OUT);
            SwitchUI(UIControl.UI_STATE.HP_OUT);
            break;
        case UIControl.UI_STATE.MEMORY_IN:
            StartCoroutine(Memory_IN());
            break;
        case UIControl.UI_STATE.MEMORY_OUT:
            StartCoroutine(Memory_OUT());
            break;
        case UIControl.UI_STATE.HP_IN:
            StartCoroutine(Hp_IN());
            break;
        case UIControl.UI_STATE.HP_OUT:
            StartCoroutine(Hp_OUT());
            break;
        case UIControl.UI_STATE.SOULBURST_IN:
            pnlSoulBurst[0].SwitchSoulCor(PnlSoulBurst_UI.SOULBURSTSTATE.SOULBURST_IN);
            break;
        case UIControl.UI_STATE.SOULBURST_OUT:
            pnlSoulBurst[0].SwitchSoulCor(PnlSoulBurst_UI.SOULBURSTSTATE.SOULBURST_OUT);
            break;
        case UIControl.UI_STATE.OVERHEAT_IN:
            pnlOverHeat.SwitchOverHeatCor(PnlOverHeat.OVERHEATSTATE.OVERHEAT_IN);
            break;
        case UIControl.UI_STATE.OVERHEAT_OUT:
            pnlOverHeat.SwitchOverHeatCor(PnlOverHeat.OVERHEATSTATE.OVERHEAT_OUT);
            break;
        case UIControl.UI_STATE.CHOICE_IN:
            pnlChoice.SwitchChoiceCor(PnlChoice.CHOICESTATE.CHOICE_IN,BattleData.SKILLCHECKDATA.CHOICE.NONE);
            break;
        case UIControl.UI_STATE.CHOICE_OUT:
            pnlChoice.SwitchChoiceCor(PnlChoice.CHOICESTATE.CHOICE_OUT,BattleData.SKILLCHECKDATA.CHOICE.NONE);
            break;
        case UIControl.UI_STATE.BOOST_IN:
            pnlBoost.SwitchBoostCor(PnlBoost.BOOSTSTATE.BOOST_IN,field_);
            break;
        case UIControl.UI_STATE.BOOST_OUT:
            pnlBoost.SwitchBoostCor(PnlBoost.BOOSTSTATE.BOOST_OUT,null);
            break;
        case UIControl.UI_STATE.FRAME_START:
            StartCoroutine(FrameStart());
            StartCoroutine(SprFrameStart());
            pnlTurn.SwitchTurnCor(PnlTurn.TURNSTATE.FRAME_START);
            // Resets every frame colour target on both sides to COLORSTATE.MAX. SprFrameStart's
            // own tracking also starts at MAX, so it sees no change and does not blend yet.
            SetColorStateUpdate(ConnectControl.STATUS.MAX,UIControl.COLORSTATE.MAX);
            break;
        case UIControl.UI_STATE.FRAME_INIT:
            StartCoroutine(FrameInit());
            break;
        case UIControl.UI_STATE.HP_CHANGE:
            StartCoroutine(Hp_Change(state_));
            break;
        case UIControl.UI_STATE.MEMORY_CHANGE:
            StartCoroutine(Memory_Change());
            break;
        case UIControl.UI_STATE.PON_ADD:
            StartCoroutine(Pon_Add(state_));
            break;
        case UIControl.UI_STATE.PON_USE:
            StartCoroutine(Pon_Use());
            break;
        case UIControl.UI_STATE.CENTER_MASK_START:
            StartCoroutine(Center_Mask_Start());
            break;
        case UIControl.UI_STATE.CENTER_MASK_END:
            StartCoroutine(Center_Mask_End());
            break;
        case UIControl.UI_STATE.SELECT_START:
            StartCoroutine(Select_Start(hand_));
            break;
        case UIControl.UI_STATE.SELECT_END:
            StartCoroutine(Select_End());
            break;
        case UIControl.UI_STATE.CHOICE_START:
            StartCoroutine(Choice_Start(hand_));
            break;
        case UIControl.UI_STATE.CHOICE_END:
            StartCoroutine(Choice_End());
            break;
        case UIControl.UI_STATE.MULLIGUN_START:
            StartCoroutine(Mulligun_Start());
            break;
        case UIControl.UI_STATE.MULLIGUN_PLAYER_END://マリガンでプレイヤーが終了した
            StartCoroutine(MulligunPlayer_End());
            break;
        case UIControl.UI_STATE.MULLIGUN_ENEMY_END://マリガンでエネミーが終了した
            StartCoroutine(MulligunEnemy_End());
            break;
        case UIControl.UI_STATE.MULLIGUN_END:
            StartCoroutine(Mulligun_End());
            break;
        case UIControl.UI_STATE.TURN_TIME_START:
            // Only a fresh turn timer resets the base time. The retry variant below restarts the
            // timer display without touching it.
            ConnectControl.self.SetBaseTime();
            pnlTurn.SwitchTurnCor(PnlTurn.TURNSTATE.TIME_START);
            break;
        case UIControl.UI_STATE.TURN_TIME_RETLY_START:
            pnlTurn.SwitchTurnCor(PnlTurn.TURNSTATE.TIME_START);
            break;
        case UIControl.UI_STATE.TURN_TIME_END:
            pnlTurn.SwitchTurnCor(PnlTurn.TURNSTATE.TIME_END);
            break;
        case UIControl.UI_STATE.TURN_BUTTON_IN:
            pnlTurn.SwitchTurnCor(PnlTurn.TURNSTATE.BUTTON_IN);
            break;
        case UIControl.UI_STATE.TURN_BUTTON_OUT:
            pnlTurn.SwitchTurnCor(PnlTurn.TURNSTATE.BUTTON_OUT);
            break;
        case UIControl.UI_STATE.TURN_OK_END:
            pnlTurn.SwitchTurnCor(PnlTurn.TURNSTATE.TIME_OK);
            break;
        case UIControl.UI_STATE.TURN_NG_END:
            pnlTurn.SwitchTurnCor(PnlTurn.TURNSTATE.TIME_NG);
            break;
        case UIControl.UI_STATE.DECK_SLEEVE_IN:
            StartCoroutine(DeckSleeve_In(state_));
            break;
        case UIControl.UI_STATE.DECK_SLEEVE_OUT:
            StartCoroutine(DeckSleeve_Out(state_));
            break;
        case UIControl.UI_STATE.ENEMY_HAND_UPDATE:
            // Synchro data carries the enemy's current (NOW) and previous (OLD) card id. One
            // coroutine raises the card now in focus and the other lowers the one before it.
            BattleData.SynchroData sData_=ConnectControl.self.GetSynchroData(ConnectControl.STATUS.ENEMY);
            StartCoroutine(Enemy_Hand_In(sData_));
            StartCoroutine(Enemy_Hand_Out(sData_));
            break;
        case UIControl.UI_STATE.MULLIGUN_RETLY:
            StartCoroutine(MulligunRetly());
            break;
        case UIControl.UI_STATE.PON_SUB:
            StartCoroutine(Pon_Sub(state_));
            break;
        case UIControl.UI_STATE.PON_SET:
            StartCoroutine(Pon_Set(state_));
            break;
        case UIControl.UI_STATE.BATTLESOULIMPROPER_IN:
            // These three cases index pnlSoulBurst with state_ directly, without resolving MAX, so
            // callers must pass PLAYER or ENEMY.
            pnlSoulBurst[(int)state_].SwitchSoulCor(PnlSoulBurst_UI.SOULBURSTSTATE.SOULBURST_IMPROPER_IN);
            break;
        case UIControl.UI_STATE.BATTLESOULIMPROPER_OUT:
            pnlSoulBurst[(int)state_].SwitchSoulCor(PnlSoulBurst_UI.SOULBURSTSTATE.SOULBURST_IMPROPER_OUT);
            break;
        case UIControl.UI_STATE.PON_RESET:
            pnlSoulBurst[(int)state_].SwitchSoulCor(PnlSoulBurst_UI.SOULBURSTSTATE.SOULBURST_RESET);
            break;
        case UIControl.UI_STATE.BATTLERECOVER_IN:
            StartCoroutine(BattleRecover_In(state_));
            break;
        case UIControl.UI_STATE.BATTLERECOVER_OUT:
            StartCoroutine(BattleRecover_Out(state_));
            break;
        case UIControl.UI_STATE.SELECT_CARD_IN:
            // The select-card panel receives the dust array, since the selectable cards live in
            // those slots.
            StartCoroutine(pnlSelectCard.SelectCardMain(dustCard));
            break;
        case UIControl.UI_STATE.SELECT_CARD_OUT:
            StartCoroutine(pnlSelectCard.SelectCardOut());
            break;
        }
    }

    IEnumerator Init()
    { // 始まった時に呼び出す
        // Runs to completion in the frame it is started. It rebuilds the UI, shows both HP labels
        // and refreshes memory; with no pending command, Hp_Change only copies the current HP into
        // the label.
        int state_=(int)ConnectControl.self.GetCommondUser();
        BattleData.PCDATA pData_=ConnectControl.self.GetPcData((ConnectControl.STATUS)(state_));
        SetUI();
        // -- 初期数値表示 --
        SwitchUI(UIControl.UI_STATE.HP_CHANGE,ConnectControl.STATUS.PLAYER);
        SwitchUI(UIControl.UI_STATE.HP_CHANGE,ConnectControl.STATUS.ENEMY);
        SwitchUI(UIControl.UI_STATE.MEMORY_CHANGE);
        yield break;
    }

    /// <summary>
    /// カードデッキを出現させる
    /// </summary>
    /// <returns>The card in.</returns>
    IEnumerator HandCard_IN()
    {
        // Raises the player hand: holder 0 tweens over 0.2 s of real time with Quartic_OUT easing,
        // so it ignores Time.timeScale. The holder moves from (w/4,-h/2) to (0,-h/2+60) and scales
        // from its current size to 1.
        UIPanel pnl_=GetComponent<UIPanel>();
        Vector2 vec2_=pnl_.GetWindowSize();

        // -- カウンター系初期化 --
        float limitTime_=0.2f;
        float startTime_=Time.realtimeSinceStartup;
        float rate_=0.0f;
        // -- パーツ系初期化 --
        GameObject wgtHolder_=wgtCardHolder[0];
        // Anchors updating every frame would pull the holder back to its anchor while it tweens.
        // Switching to OnStart lets the code-driven position stick.
        if(wgtCardHolder[0].GetComponent<UIWidget>().updateAnchors==UIRect.AnchorUpdate.OnUpdate)
        {
            wgtCardHolder[0].GetComponent<UIWidget>().updateAnchors=UIRect.AnchorUpdate.OnStart;
        }
        handPos[0]=new Vector3(vec2_.x/4,-vec2_.y/2,0.0f);
        handPos[1]=new Vector3(0.0f,-vec2_.y/2+60.0f,0.0f);
        handScale[0]=wgtCardHolder[0].transform.localScale;
        handScale[1]=Vector3.one;

        int state_=0;// 0:player,1:enemy
        GameObject[] hand_=state_==0?userHand:enemyHand;
        // Each active player card is told to re-lay itself out locally, so the fan adapts to the
        // holder's new size.
        for(int i=0;i<GetHandCard(state_);i++)
        {
            BattleHandCard handCard_=GetBattleHandCard((ConnectControl.STATUS)state_,i);
            if(handCard_!=null)
            {
                handCard_.SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            }
        }
        // basePos_ is the holder's offset from the target when the tween starts, and it decides
        // the X special case below.
        Vector3 basePos_=wgtCardHolder[0].transform.localPosition-handPos[1];
        while(true)
        {
            float nowTime_=Time.realtimeSinceStartup-startTime_;
            rate_=EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT,0.0f,1.0f,nowTime_,limitTime_);
            Vector3 movePos_=Vector3.Lerp(handPos[0],handPos[1],rate_);
            Vector3 baseMovePos_=movePos_-handPos[1];
            Vector3 ansPos_=Vector3.zero;
            // If the tweened offset is still wider in x than where the holder already is, the
            // holder keeps its current position and only the scale changes. For example, a holder
            // already at the target has basePos_.x 0, so it stays put while the scale grows to 1.
            if(Mathf.Abs(basePos_.x)<Mathf.Abs(baseMovePos_.x))
            {// X軸だけ特殊操作
                ansPos_=wgtCardHolder[0].transform.localPosition;
            }
            else
            {
                ansPos_=movePos_;
            }
            wgtCardHolder[0].transform.localPosition=ansPos_;
            wgtCardHolder[0].transform.localScale=Vector3.Lerp(handScale[0],handScale[1],rate_);
            if(rate_>=1.0f)
            {
                break;
            }
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// カードデッキを消す
    /// </summary>
    /// <returns>The card out.</returns>
    IEnumerator HandCard_OUT()
    {
        // During this tutorial step the hand must stay up, so the slide-down is skipped entirely.
        if(ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_20_OVERHEAT_SELECT,true))
        {
            yield break;
        }
        // -- カウンター系初期化 --
        UIPanel pnl_=GetComponent<UIPanel>();
        Vector2 vec2_=pnl_.GetWindowSize();
        float limitTime_=0.2f;
        float startTime_=Time.realtimeSinceStartup;
        float rate_=0.0f;
        // -- パーツ系初期化 --
        GameObject wgtHolder_=wgtCardHolder[0];
        // The path is the reverse of HandCard_IN: from the centred raised spot back to (w/4,-h/2).
        handPos[1]=new Vector3(vec2_.x/4,-vec2_.y/2,0.0f);
        handPos[0]=new Vector3(0.0f,-vec2_.y/2+60.0f,0.0f);
        // handScale[0] still holds the scale HandCard_IN started from (0.6 after Init), so it
        // becomes the target. The holder then shrinks from its current size, for example 1 to 0.6.
        handScale[1]=handScale[0];
        handScale[0]=wgtCardHolder[0].transform.localScale;

        int state_=0;// 0:player,1:enemy
        GameObject[] hand_=state_==0?userHand:enemyHand;
        for(int i=0;i<GetHandCard(state_);i++)
        {
            BattleHandCard handCard_=GetBattleHandCard((ConnectControl.STATUS)state_,i);
            if(handCard_!=null)
            {
                handCard_.SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            }
        }
        Vector3 basePos_=wgtCardHolder[0].transform.localPosition-handPos[1];
        while(true)
        {
            float nowTime_=Time.realtimeSinceStartup-startTime_;
            rate_=EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT,0.0f,1.0f,nowTime_,limitTime_);
            Vector3 movePos_=Vector3.Lerp(handPos[0],handPos[1],rate_);
            Vector3 baseMovePos_=movePos_-handPos[1];

            Vector3 ansPos_=Vector3.zero;
            if(Mathf.Abs(basePos_.x)<Mathf.Abs(baseMovePos_.x))
            {// X軸だけ特殊操作
                ansPos_=wgtCardHolder[0].transform.localPosition;
            }
            else
            {
                ansPos_=movePos_;
            }
            wgtCardHolder[0].transform.localPosition=ansPos_;
            wgtCardHolder[0].transform.localScale=Vector3.Lerp(handScale[0],handScale[1],rate_);
            if(rate_>=1.0f)
            {
                break;
            }
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// メモリーを設定する
    /// </summary>
    /// <returns>The in.</returns>
    IEnumerator Memory_IN()
    { // 始まった時に呼び出す
        // Fades the memory base out (alpha 1 to 0) and slides the list sprite to x=0 over 0.2 s.
        UISprite uiSpr_Base=memoryHolder_User[0].GetComponent<UISprite>();
        UISprite uiSpr_List=memoryHolder_User[1].GetComponent<UISprite>();
        float limitTime_=0.2f;
        float startTime_=Time.realtimeSinceStartup;
        float rate_=0.0f;
        Vector3[] PosList_=new Vector3[2];
        {// 初期設定Pos
            // -- List --
            PosList_[0]=uiSpr_List.transform.localPosition;
            PosList_[1]=new Vector3(0,uiSpr_List.transform.localPosition.y,0);
        }
            while(true)
            {
            float nowTime_=Time.realtimeSinceStartup-startTime_;
            rate_=EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT,0.0f,1.0f,nowTime_,limitTime_);
            // base
            uiSpr_Base.alpha=1.0f-rate_;
            // list
            uiSpr_List.transform.localPosition=Vector3.Lerp(PosList_[0],PosList_[1],rate_);
            // base
            if(rate_>=1.0f || !uiCotrol.GetUI_F(UIControl.UI_F.HAND,ConnectControl.STATUS.MAX))
            {
                break;
            }
            yield return null;
        }
            yield break;
    }

    /// <summary>
    /// メモリーを表示させる
    /// </summary>
    /// <returns>The out.</returns>
    IEnumerator Memory_OUT()
    { // 始まった時に呼び出す
        // The reverse of Memory_IN: the base fades back to opaque and the list slides to x=150
        // over 0.2 s.
        UISprite uiSpr_Base=memoryHolder_User[0].GetComponent<UISprite>();
        UISprite uiSpr_List=memoryHolder_User[1].GetComponent<UISprite>();
        float limitTime_=0.2f;
        float startTime_=Time.realtimeSinceStartup;
        float rate_=0.0f;
        Vector3[] PosList_=new Vector3[2];
        {// 初期設定Pos
         // -- List --
            PosList_[0]=uiSpr_List.transform.localPosition;
            PosList_[1]=new Vector3(150.0f,uiSpr_List.transform.localPosition.y,0);
        }
            while(true)
            {
            float nowTime_=Time.realtimeSinceStartup-startTime_;
            rate_=EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT,0.0f,1.0f,nowTime_,limitTime_);
            // base
            uiSpr_Base.alpha=rate_;
            // list
            uiSpr_List.transform.localPosition=Vector3.Lerp(PosList_[0],PosList_[1],rate_);
            // This one stops early once the hand UI flag is set again, which hands control back to
            // Memory_IN.
            if(rate_>=1.0f || uiCotrol.GetUI_F(UIControl.UI_F.HAND,ConnectControl.STATUS.MAX))
            {
                break;
            }
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// HP表示のスプライトを表示した
    /// </summary>
    /// <returns>The in.</returns>
    IEnumerator Hp_IN()
    {
        // -- カウント系初期化 --
        float limitTime_=0.2f;
        // Grows the HP frame from its current scale to (1,1,1) over 0.2 s. The HP core is first
        // put inside the frame at 0.75 scale, centred and unrotated.
        float startTime_=Time.realtimeSinceStartup;
        float rate_=0.0f;
        Vector3 startScale_=sprUserUI[(int)SPR_USER_UI.UI_HP_FRAME].transform.localScale;
        Vector3 endScale_=Vector3.one;
        Vector3 nowVec3_=startScale_;

        sprUserUI[(int)(SPR_USER_UI.UI_HP_CORE)].GetComponent<UISprite>().spriteName="status_Core";
        sprUserUI[(int)SPR_USER_UI.UI_HP_CORE].transform.parent=sprUserUI[(int)SPR_USER_UI.UI_HP_FRAME].transform;
        sprUserUI[(int)SPR_USER_UI.UI_HP_CORE].transform.localPosition=Vector3.zero;
        sprUserUI[(int)SPR_USER_UI.UI_HP_CORE].transform.localScale=Vector3.one*0.75f;
        sprUserUI[(int)SPR_USER_UI.UI_HP_CORE].transform.localRotation=Quaternion.identity;
        while(true)
        {
            float nowTime_=Time.realtimeSinceStartup-startTime_;
            rate_=Mathf.Min(1.0f,nowTime_/limitTime_);

            // A half sine bump on y gives an overshoot. Starting from (1,0,1), at rate 0.5 the
            // scale is (1,0.5,1)+(0,1,0)=(1,1.5,1), and at rate 1 the bump is back to about 0.
            float degree_=180.0f*rate_;
            float radian_=Mathf.Sin(degree_*Mathf.Deg2Rad);
            nowVec3_=Vector3.Lerp(startScale_,endScale_,rate_);
            nowVec3_+=Vector3.up*radian_;
            sprUserUI[(int)SPR_USER_UI.UI_HP_FRAME].transform.localScale=nowVec3_;
            // Like Memory_IN, it stops early if the hand UI flag is cleared partway through.
            if(rate_>=1.0f || !uiCotrol.GetUI_F(UIControl.UI_F.HAND,ConnectControl.STATUS.MAX))
            {
                break;
            }
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// HP表示のスプライトを消した
    /// </summary>
    /// <returns>The out.</returns>
    IEnumerator Hp_OUT()
    {
        // -- カウント系初期化 --
        float limitTime_=0.2f;
        // Collapses the HP frame to (1,0,1) over 0.2 s with the bump on x instead of y. The core
        // first moves back under wgtHpMain at full scale.
        float startTime_=Time.realtimeSinceStartup;
        float rate_=0.0f;
        Vector3 startScale_=sprUserUI[(int)SPR_USER_UI.UI_HP_FRAME].transform.localScale;
        Vector3 endScale_=new Vector3(1.0f,0,1.0f);
        Vector3 nowVec3_=startScale_;

        sprUserUI[(int)(SPR_USER_UI.UI_HP_CORE)].GetComponent<UISprite>().spriteName="status_Core";
        sprUserUI[(int)SPR_USER_UI.UI_HP_CORE].transform.parent=wgtHpMain.transform;
        sprUserUI[(int)SPR_USER_UI.UI_HP_CORE].transform.localPosition=Vector3.zero;
        sprUserUI[(int)SPR_USER_UI.UI_HP_CORE].transform.localScale=Vector3.one;
        sprUserUI[(int)SPR_USER_UI.UI_HP_CORE].transform.localRotation=Quaternion.identity;
        while(true)
        {
            float nowTime_=Time.realtimeSinceStartup-startTime_;
            rate_=Mathf.Min(1.0f,nowTime_/limitTime_);

            float degree_=180.0f*rate_;
            float radian_=Mathf.Sin(degree_*Mathf.Deg2Rad);
            nowVec3_=Vector3.Lerp(startScale_,endScale_,rate_);
            nowVec3_+=Vector3.right*radian_;
            sprUserUI[(int)SPR_USER_UI.UI_HP_FRAME].transform.localScale=nowVec3_;

            if(rate_>=1.0f || uiCotrol.GetUI_F(UIControl.UI_F.HAND,ConnectControl.STATUS.MAX))
            {
                break;
            }
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// A persistent loop started by FRAME_START. It keeps a one-second linear and eased clock for
    /// frame animations and watches the player's overheat state. It ends only once
    /// ConnectControl.self is null.
    /// </summary>
    IEnumerator FrameStart()
    {// フレーム初期化までの演出を行う
        // -- カウント系初期化 --
        float startTime_=Time.realtimeSinceStartup;
        float limitTime_=1.0f;
        float rate_=0.0f;
        // -- オーバーヒートフレーム用演出 --
        BattleData.PCDATA pcData_=ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
        BattleData.PCDATA.SPECIALSTATE startState_=(BattleData.PCDATA.SPECIALSTATE)pcData_.GetInt(BattleData.PCDATA.INTGER.OVER_HEAT_USE);
        float ohStartTime_=Time.realtimeSinceStartup;
        float ohlimitTime_=0.05f;
        float ohRate_=0.0f;
        while(true)
        {
            float nowTime_=Time.realtimeSinceStartup-startTime_;
            rate_=Mathf.Min(1.0f,nowTime_/limitTime_);
            frameRate_=rate_;
            // The eased value tops out at 0.99. Reaching it restarts the clock, so the cycle
            // repeats about once a second and consumers see 0 to 0.99 over and over.
            rate_=EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT,0.0f,0.99f,nowTime_,limitTime_);
            frameRateEasing_=rate_;
            if(rate_>=0.99f)
            {
                startTime_=Time.realtimeSinceStartup;
            }

            float ohNowTime_=Time.realtimeSinceStartup-ohStartTime_;
            if(ConnectControl.self==null)
            {
                break;
            }

            pcData_=ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
            BattleData.PCDATA.SPECIALSTATE checkState_=(BattleData.PCDATA.SPECIALSTATE)pcData_.GetInt(BattleData.PCDATA.INTGER.OVER_HEAT_USE);
            // A change in the overheat state restarts its small timer. While the state is
            // SELECT_SLIDE, the centre player frame is asked to redraw every frame.
            if(startState_!=checkState_)
            {
                startState_=checkState_;
                ohStartTime_=Time.realtimeSinceStartup;
                ohRate_=0.0f;
            }
            if(startState_==BattleData.PCDATA.SPECIALSTATE.SELECT_SLIDE)
            {
                uiCotrol.UpdateFrame(UIControl.UI.CENTER,ConnectControl.STATUS.PLAYER);
                ohRate_=Mathf.Min(1.0f,ohNowTime_/ohlimitTime_);
            }
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// フレームを順次初期化する
    /// </summary>
    /// <returns>The init.</returns>
    IEnumerator FrameInit()
    {// フレーム初期化までの演出を行う
        // From here the back button opens the options menu instead of the dummy handler registered
        // in Init.
        AndroidBackButtonMgr.self.Pop();
		AndroidBackButtonMgr.self.Push(this,"OnClickOption");

        // Giving both sides real colour targets is what starts the first frame blends in
        // SprFrameStart.
        SetColorStateUpdate(ConnectControl.STATUS.PLAYER,UIControl.COLORSTATE.PLAYER);
        SetColorStateUpdate(ConnectControl.STATUS.ENEMY,UIControl.COLORSTATE.ENEMY);

        // Both deck backs fade in at the same time. Player is index 0 and enemy index 1 in
        // texDeckSleeve.
        SwitchUI(UIControl.UI_STATE.DECK_SLEEVE_IN,ConnectControl.STATUS.PLAYER);
        SwitchUI(UIControl.UI_STATE.DECK_SLEEVE_IN,ConnectControl.STATUS.ENEMY);
        yield break;
    }

    /// <summary>
    /// An endless per-frame colour blender for both sides' frame sprites. Each sprite tracks its
    /// own last target, start time and start colour, so sprites blend independently.
    /// </summary>
    IEnumerator SprFrameStart()
    {
        float rate_=0.0f;
        float limitTime_=0.2f;
        float nowTime_=0.0f;
        float[] userStartTime=new float[(int)SPR_USER_FRAME.MAX];
        Color[] userBaseColor=new Color[(int)SPR_USER_FRAME.MAX];
        bool[] userBaseF=new bool[(int)SPR_USER_FRAME.MAX];
        UIControl.COLORSTATE[] userColorState_=new UIControl.COLORSTATE[(int)SPR_USER_FRAME.MAX];
        // Tracking starts at COLORSTATE.MAX, the same value FRAME_START writes, so nothing
        // animates until a different target appears.
        for(int i=0;i<(int)SPR_USER_FRAME.MAX;i++)
        {
            userStartTime[i]=Time.realtimeSinceStartup;
            userBaseColor[i]=sprUserFrame[i].color;
            userColorState_[i]=UIControl.COLORSTATE.MAX;
            userBaseF[i]=false;
        }
        float[] enemyStartTime=new float[(int)SPR_ENEMY_FRAME.MAX];
        Color[] enemyBaseColor=new Color[(int)SPR_ENEMY_FRAME.MAX];
        bool[] enemyBaseF=new bool[(int)SPR_ENEMY_FRAME.MAX];
        UIControl.COLORSTATE[] enemyColorState_=new UIControl.COLORSTATE[(int)SPR_ENEMY_FRAME.MAX];
        for(int i=0;i<(int)SPR_ENEMY_FRAME.MAX;i++)
        {
            enemyStartTime[i]=Time.realtimeSinceStartup;
            enemyBaseColor[i]=sprEnemyFrame[i].color;
            enemyColorState_[i]=UIControl.COLORSTATE.MAX;
            enemyBaseF[i]=false;
        }
        while(true)
        {
                for(int i=0;i<(int)SPR_USER_FRAME.MAX;i++)
                {
                    SPR_USER_FRAME userFrame_=(SPR_USER_FRAME)(i);
                    UIControl.COLORSTATE changeColorState_=GetColorStateUpdate(ConnectControl.STATUS.PLAYER,(SPR_USER_FRAME)(i));
                    UISprite spr_=sprUserFrame[i];
                    Color color_=spr_.color;
                    Color ChangeColor_=uiCotrol.GetColorState(changeColorState_);
                    // On a new target, the sprite's current colour becomes the blend start. A
                    // blend that is already running is redirected smoothly instead of jumping.
                    if(userColorState_[i]!=changeColorState_)
                    {
                        userStartTime[i]=Time.realtimeSinceStartup;
                        userBaseColor[i]=color_;
                        userColorState_[i]=changeColorState_;
                        userBaseF[i]=true;
                    }
                    // Once a blend completes, the sprite is left alone. This lets Hp_Change flash
                    // colours directly without this loop overwriting them each frame.
                    if(!userBaseF[i])
                    {
                        continue;
                    }
                    nowTime_=Time.realtimeSinceStartup-userStartTime[i];
                    rate_=Mathf.Min(1.0f,nowTime_/limitTime_);
                    spr_.color=Color.Lerp(userBaseColor[i],ChangeColor_,rate_);
                    if(rate_>=1.0f)
                    {
                        userBaseF[i]=false;
                    }
                }

                for(int i=0;i<(int)SPR_ENEMY_FRAME.MAX;i++)
                {
                    SPR_ENEMY_FRAME userFrame_=(SPR_ENEMY_FRAME)(i);
                    // For the enemy, the user frame argument is ignored, and only the enemy frame
                    // index selects the target.
                    UIControl.COLORSTATE changeColorState_=GetColorStateUpdate(ConnectControl.STATUS.ENEMY,SPR_USER_FRAME.MAX,(SPR_ENEMY_FRAME)(i));
                    UISprite spr_=sprEnemyFrame[i];
                    Color color_=spr_.color;
                    if(enemyColorState_[i]!=changeColorState_)
                    {
                    enemyStartTime[i]=Time.realtimeSinceStartup;
                    enemyBaseColor[i]=color_;
                    enemyColorState_[i]=changeColorState_;
                    enemyBaseF[i]=true;
                    }
                    if(!enemyBaseF[i])
                    {
                        continue;
                    }
                    nowTime_=Time.realtimeSinceStartup-enemyStartTime[i];
                    rate_=Mathf.Min(1.0f,nowTime_/limitTime_);
                    spr_.color=Color.Lerp(enemyBaseColor[i],uiCotrol.GetColorState(changeColorState_),rate_);
                    if(rate_>=1.0f)
                    {//きっちり仕上げる
                        enemyBaseF[i]=false;
                    }
                }
            yield return null;
        }
    }

    #endregion
    #region HitPoint系
    /// <summary>
    /// HPリストを保存し、適切な表記に直す。
    /// 相手側の値も受け取るので、一応通しでチェックする。
    /// 演出を表観させることで、数値を動かす。
    /// </summary>
    /// <returns>The change.</returns>
    IEnumerator Hp_Change(ConnectControl.STATUS status_)
    { // HPの数値を指定した分動かす
        // -- 基本システム初期化 --
        int state_=(int)status_;
        // itera_ selects the animation: 0 flashes the frames, 1 pulses the label, 2 (no pending
        // command) just writes the value. Any command not listed below keeps 0 and the label
        // value, so it flashes without changing the number.
        int itera_=0;
        BattleData.PCDATA pData_=ConnectControl.self.GetPcData((ConnectControl.STATUS)(state_));
        // -- 各種データ取得 --
        BattleData.CommondData cmd_=ConnectControl.self.GetCommondList(0);
        int nowHp_=pData_.GetInt(BattleData.PCDATA.INTGER.HP);
        // The shown HP is the starting point, and the command moves it toward the authoritative HP
        // read just above.
        int changeHp_=int.Parse(lblHp[state_].text);
        if(cmd_!=null)
        {
            switch(cmd_.GetCommond())
            {
            case ConnectControl.COMMOND.DAMAGE_USER:
                {
                    BattleData.DamageData bCmd_=(BattleData.DamageData)cmd_;
                    // The shown HP drops by the damage but never below the real HP. With label 20,
                    // damage 5 and real HP 15 it becomes 15; if the real HP is 18 it stops at 18.
                    changeHp_=Mathf.Max(nowHp_,changeHp_-bCmd_.GetDamage());
                    itera_=0;
                }
                break;
            case ConnectControl.COMMOND.RECOVER_USER:
                {
                    BattleData.RecoverData rCmd_=(BattleData.RecoverData)cmd_;
                    // The shown HP rises by the recovery but never above the real HP. With label
                    // 10, recover 8 and real HP 15 it shows 15.
                    changeHp_=Mathf.Min(nowHp_,changeHp_+rCmd_.GetRecover());
                }
                itera_=1;
                break;
            case ConnectControl.COMMOND.STATUS_CHANGE_USER:
                changeHp_=nowHp_;
                itera_=0;
                break;
            }
        }
        else
        {
            itera_=2;
            changeHp_=nowHp_;
        }
        lblHp[state_].text=changeHp_.ToString();

        switch(itera_)
        {
        case 0:
            {
                // The flash toggles every 0.1 s, starting at once because rate_ begins at 1. Odd
                // counts use the damage colour and even ones restore the base, and it stops at
                // count 6: three flashes in about half a second.
                int count_=0;
                float limitTime_=0.1f;
                float startTime_=Time.realtimeSinceStartup;
                float rate_=1.0f;
                UISprite[] spr_=state_==0?sprUserFrame:sprEnemyFrame;
                Color[] baseColor_=new Color[spr_.Length];
                for(int i=0;i<spr_.Length;i++)
                {
                    baseColor_[i]=spr_[i].color;
                }
                while(true)
                {
                    float nowTime_=Time.realtimeSinceStartup-startTime_;
                    if(rate_>=1.0f)
                    {
                        count_++;
                        startTime_=Time.realtimeSinceStartup;
                        for(int i=0;i<spr_.Length;i++)
                        {
                            spr_[i].color=((count_%2)==1)?uiCotrol.GetColorState(UIControl.COLORSTATE.DAMAGE):baseColor_[i];
                        }
                        if(count_==6)
                        {
                            break;
                        }
                    }
                    rate_=(nowTime_)/limitTime_;
                    yield return null;
                }
                // After the flash each frame takes the colour of its current target state, not the
                // colour saved before the flash.
                for(int i=0;i<spr_.Length;i++)
                {
                    UIControl.COLORSTATE colorState_=GetColorStateUpdate((ConnectControl.STATUS)(state_),(SPR_USER_FRAME)(i),(SPR_ENEMY_FRAME)(i));
                    spr_[i].color=uiCotrol.GetColorState(colorState_);
                }
            }
            break;
        case 1:
            {
                // The label scale pulses as 1+0.8·sin over about 0.33 s (0.5 s sped up by 1.5),
                // peaking at 1.8 halfway through.
                float t_MaxTime=0.5f;
                {
                    float startTime_=Time.realtimeSinceStartup;
                    float nowRate_=1.0f;
                    while(true)
                    {
                        float calcTime_=Time.realtimeSinceStartup-startTime_;
                        nowRate_=Mathf.Min(calcTime_/t_MaxTime*1.5f,1.0f);
                        Vector3 add_=Mathf.Sin(180.0f*nowRate_*Mathf.Deg2Rad)*0.8f*Vector3.one;
                        lblHp[state_].transform.localScale=(Vector3.one+add_);
                        if(nowRate_>=1.0f)
                        {
                            break;
                        }
                        yield return null;
                    }
                }
            }
            break;
        }
    }
    #endregion
    #region メモリー系
    /// <summary>
    /// 上限は変動しないので、数値だけ変えましょう
    /// </summary>
    /// <returns>The memory change.</returns>
    IEnumerator Memory_Change()
    {
        float startTime_=Time.realtimeSinceStartup;
        float limitTime_=0.2f;
        float rate_=0.0f;
        while(true)
        {
            if(rate_>=1.0f)
            {
                break;
            }
            yield break;
        }
    }

    /// <summary>
    /// MAX resolves to the current command user, which then indexes pnlSoulBurst (0 player, 1
    /// enemy). The panel runs the gauge animation itself.
    /// </summary>
    IEnumerator Pon_Add(ConnectControl.STATUS status_=ConnectControl.STATUS.MAX)
    {
        int state_=(int)(status_==ConnectControl.STATUS.MAX?ConnectControl.self.GetCommondUser():status_);
        pnlSoulBurst[state_].SwitchSoulCor(PnlSoulBurst_UI.SOULBURSTSTATE.SOULBURST_ADD);
        yield break;
    }

    /// <summary>
    /// Same resolution as Pon_Add, asking the soul burst panel to show a decrease.
    /// </summary>
    IEnumerator Pon_Sub(ConnectControl.STATUS status_=ConnectControl.STATUS.MAX)
    {
        int state_=(int)(status_==ConnectControl.STATUS.MAX?ConnectControl.self.GetCommondUser():status_);
        pnlSoulBurst[state_].SwitchSoulCor(PnlSoulBurst_UI.SOULBURSTSTATE.SOULBURST_SUB);
        yield break;
    }

    /// <summary>
    /// Same resolution, asking the soul burst panel to jump to a set value.
    /// </summary>
    IEnumerator Pon_Set(ConnectControl.STATUS status_=ConnectControl.STATUS.MAX)
    {
        int state_=(int)(status_==ConnectControl.STATUS.MAX?ConnectControl.self.GetCommondUser():status_);
        pnlSoulBurst[state_].SwitchSoulCor(PnlSoulBurst_UI.SOULBURSTSTATE.SOULBURST_SET);
        yield break;
    }

    /// <summary>
    /// Always uses the current command user, with no override.
    /// </summary>
    IEnumerator Pon_Use()
    {
        int state_=(int)ConnectControl.self.GetCommondUser();
        pnlSoulBurst[state_].SwitchSoulCor(PnlSoulBurst_UI.SOULBURSTSTATE.SOULBURST_USE);
        yield break;
    }
    #endregion
    #region 新機能マスク処理
    /// <summary>
    /// フレーム以下の画面の不透明度を変更する
    /// </summary>
    /// <returns>The mask start.</returns>
    IEnumerator Center_Mask_Start()
    {
        // Darkens everything under the frames by fading the mask alpha from 0 to 0.75 over 0.2 s
        // with Quartic_OUT easing.
        float startTime_=Time.realtimeSinceStartup;
        float limitTime_=0.2f;
        float rate_=0.0f;
        while(true)
        {
            float nowTime_=Time.realtimeSinceStartup-startTime_;
            rate_=EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT,0.0f,1.0f,nowTime_,limitTime_);
            sprUserUI[(int)SPR_USER_UI.MASK].alpha=(rate_*0.75f);
            if(rate_>=1.0f)
            {
                break;
            }
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// The reverse fade, from 0.75 back to 0 over the same time.
    /// </summary>
    IEnumerator Center_Mask_End()
    {
        float startTime_=Time.realtimeSinceStartup;
        float limitTime_=0.2f;
        float rate_=0.0f;
        while(true)
        {
            float nowTime_=Time.realtimeSinceStartup-startTime_;
            rate_=EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT,0.0f,1.0f,nowTime_,limitTime_);
            sprUserUI[(int)SPR_USER_UI.MASK].alpha=(0.75f-rate_*0.75f);
            if(rate_>=1.0f)
            {
                break;
            }
            yield return null;
        }
        yield break;
    }
    #endregion

    /// <summary>
    /// 手札に加わった一枚だけをハイライトさせて、それ以外を阻害させる
    /// handの時だけ判定
    /// </summary>
    /// <returns>The start.</returns>
    IEnumerator Choice_Start(BattleHandCard hand_)
    {
        // Only active player cards (USE_NOW or SELECT_NOW) are touched. The given card moves to
        // the choice spot and the rest drop aside. The loop bound comes from GetHandCard(), which
        // reads the current command user's count.
        for(int i=0;i<GetHandCard();i++)
        {
            BattleHandCard checkCard_=GetBattleHandCard(ConnectControl.STATUS.PLAYER,i);
            if(checkCard_!=null)
            {
                if(checkCard_!=hand_)
                {
                    checkCard_.SwitchCor(UIControl.HANDCARD_STATE.UI_SELECT_OTHER_LOCAL);
                }
                else
                {
                    checkCard_.SwitchCor(UIControl.HANDCARD_STATE.UI_CHOICE);
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Every active player card is reset to USE_NOW, which also releases a SELECT_NOW card, and
    /// re-laid out in the normal fan.
    /// </summary>
    IEnumerator Choice_End()
    {
        for(int i=0;i<GetHandCard();i++)
        {
            BattleHandCard checkCard_=GetBattleHandCard(ConnectControl.STATUS.PLAYER,i);
            if(checkCard_!=null)
            {
                checkCard_.SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
                checkCard_.SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            }
        }
        yield break;
    }
    /// <summary>
    /// Same split as Choice_Start, but the chosen card goes to the select spot near the lower
    /// right, from UI_SELECT in GetHandCardPos.
    /// </summary>
    IEnumerator Select_Start(BattleHandCard hand_)
    {
        for(int i=0;i<GetHandCard();i++)
        {
            BattleHandCard checkCard_=GetBattleHandCard(ConnectControl.STATUS.PLAYER,i);
            if(checkCard_!=null)
            {
                if(checkCard_!=hand_)
                {
                    checkCard_.SwitchCor(UIControl.HANDCARD_STATE.UI_SELECT_OTHER_LOCAL);
                }
                else
                {
                    checkCard_.SwitchCor(UIControl.HANDCARD_STATE.UI_SELECT);
                }
            }
        }
        yield break;
    }
    /// <summary>
    /// Same reset as Choice_End once a selection closes.
    /// </summary>
    IEnumerator Select_End()
    {
        for(int i=0;i<GetHandCard();i++)
        {
            BattleHandCard checkCard_=GetBattleHandCard(ConnectControl.STATUS.PLAYER,i);
            if(checkCard_!=null)
            {
                checkCard_.SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
                checkCard_.SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
            }
        }
        yield break;
    }

    /// <summary>
    /// The four mulligan helpers only forward a window state to PnlMulligun and finish at once.
    /// </summary>
    IEnumerator Mulligun_Start()
    {
        pnlMulligun.SwitchCorWindow(PnlMulligun.WINDOW.MAIN_IN);
        yield break;
    }

    IEnumerator MulligunPlayer_End()
    {
        pnlMulligun.SwitchCorWindow(PnlMulligun.WINDOW.PLAYER_OUT);
        yield break;
    }

    IEnumerator MulligunEnemy_End()
    {
        pnlMulligun.SwitchCorWindow(PnlMulligun.WINDOW.ENEMY_OUT);
        yield break;
    }

    IEnumerator Mulligun_End()
    {
        pnlMulligun.SwitchCorWindow(PnlMulligun.WINDOW.END);
        yield break;
    }

    /// <summary>
    /// Puts the unit sleeve texture on that side's deck back (true for the player) and fades its
    /// alpha linearly from 0 to 1 over 0.2 s.
    /// </summary>
    IEnumerator DeckSleeve_In(ConnectControl.STATUS status_)
    {
        // -- システム系 --
        int state_=(int)(status_);
        bool isF_=((int)(status_)==0)?true:false;
        // -- パーツ系 --
        texDeckSleeve[state_].mainTexture=uiCotrol.GetSleev(TCGCommon.CARDTYPE.UNIT,isF_);
        float startTime_=Time.realtimeSinceStartup;
        float limitTime_=0.2f;
        float rate_=0.0f;
        while(true)
        {
            float nowTime_=Time.realtimeSinceStartup-startTime_;
            rate_=Mathf.Min(1.0f,nowTime_/limitTime_);
            texDeckSleeve[state_].alpha=rate_;
            if(rate_>=1.0f)
            {
                break;
            }
            yield return null;
        }
        yield break;
    }

    IEnumerator DeckSleeve_Out(ConnectControl.STATUS status_)
    {
        // -- システム系 --
        int state_=(int)(status_);
        bool isF_=((int)(status_)==0)?true:false;
        // -- パーツ系 --
        float startTime_=Time.realtimeSinceStartup;
        float limitTime_=0.2f;
        float rate_=0.0f;
        // The fade-out only runs when alpha is exactly 1. A sleeve stopped partway through fading
        // in keeps its alpha.
        if(texDeckSleeve[state_].alpha==1.0f)
        {
            while(true)
            {
                float nowTime_=Time.realtimeSinceStartup-startTime_;
                rate_=Mathf.Min(1.0f,nowTime_/limitTime_);
                texDeckSleeve[state_].alpha=(1.0f-rate_);
                if(rate_>=1.0f)
                {
                    break;
                }
                yield return null;
            }
        }
        yield break;
    }
    /// <summary>
    /// Raises the enemy card the synchro data marks as current, if an active one is found.
    /// </summary>
    IEnumerator Enemy_Hand_In(BattleData.SynchroData sData_)
    {
        ConnectControl.STATUS status_=ConnectControl.STATUS.ENEMY;
        BattleHandCard hand_=GetBattleHandCard(status_,sData_.GetCdid(BattleData.SynchroData.NUM.NOW));
        if(hand_!=null)
        {
            hand_.SwitchCor(UIControl.HANDCARD_STATE.ENEMY_HAND_IN);
        }
        yield break;
    }
    /// <summary>
    /// Lowers the enemy card that was current before.
    /// </summary>
    IEnumerator Enemy_Hand_Out(BattleData.SynchroData sData_)
    {
        ConnectControl.STATUS status_=ConnectControl.STATUS.ENEMY;
        BattleHandCard hand_=GetBattleHandCard(status_,sData_.GetCdid(BattleData.SynchroData.NUM.OLD));
        if(hand_!=null)
        {
            hand_.SwitchCor(UIControl.HANDCARD_STATE.ENEMY_HAND_OUT);
        }
        yield break;
    }
    /// <summary>
    /// Only player cards flagged for mulligan are told that the mulligan has ended.
    /// </summary>
    IEnumerator MulligunRetly()
    {
        ConnectControl.STATUS status_=ConnectControl.STATUS.PLAYER;
        for(int i=0;i<GetHandCard();i++)
        {
            BattleHandCard hand_=GetBattleHandCard(status_,i);
            if(hand_!=null && hand_.GetMulligunF())
            {
                hand_.SwitchUI(UIControl.UI_STATE.MULLIGUN_END);
            }
        }
        yield break;
    }


    /// <summary>
    /// Starts the STATUS_023 effect from this panel toward the soul burst recover object, at most
    /// once per side. A second call while the slot is filled does nothing.
    /// </summary>
    IEnumerator BattleRecover_In(ConnectControl.STATUS status_=ConnectControl.STATUS.MAX)
    {
        int state_=(int)(status_==ConnectControl.STATUS.MAX?ConnectControl.self.GetCommondUser():status_);
        if(recoverEffect[state_]==null)
        {
            GameObject startObj_=gameObject;
            GameObject endObj_=pnlSoulBurst[state_].GetGameObj(PnlSoulBurst_UI.OBJ.RECOVER_OBJ);
            EffectControl.EFFECTTARGET target_=EffectControl.EFFECTTARGET.NONE;
            switch(status_)
            {
                case ConnectControl.STATUS.PLAYER:
                target_=EffectControl.EFFECTTARGET.PLAYER;
                break;
                case ConnectControl.STATUS.ENEMY:
                target_=EffectControl.EFFECTTARGET.ENEMY;
                break;
            }
            EffectData eData_=new EffectData(TCGCommon.EFFECT_ID.STATUS_023,target_,startObj_,endObj_,null);
            eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
            recoverEffect[state_]=EffectControl.self.StartEffect(eData_,true);
        }
        yield break;
    }

    IEnumerator BattleRecover_Out(ConnectControl.STATUS status_=ConnectControl.STATUS.MAX)
    {
        int state_=(int)(status_==ConnectControl.STATUS.MAX?ConnectControl.self.GetCommondUser():status_);
        if(recoverEffect[state_]!=null)
        {
            // The effect is told its event is over and the slot cleared, so a later
            // BattleRecover_In can create a new one.
            recoverEffect[state_].SetIsEvent(false);
            recoverEffect[state_]=null;
        }
        yield break;
    }

    #region カード送出
    /// <summary>
    /// 送出されるカードを動かす系
    /// なくなったら消すものとか
    /// </summary>
    /// <param name="state_">State.</param>
    public void SwitchSendCor(UIControl.SEND_STATE state_)
    {
        // Starts the follow-up for a card being sent. For most states the coroutine is kept in
        // sendCor, which the draw and mulligan code consult through GetSendCorEnd before re-laying
        // out cards.
        switch(state_)
        {
        case UIControl.SEND_STATE.SUMMON:
            sendCor=StartCoroutine(SEND_SUMMON());
            break;
        case UIControl.SEND_STATE.SPELL:
            sendCor=StartCoroutine(SEND_SPELL());
            break;
        case UIControl.SEND_STATE.MULLIGUN:
            sendCor=StartCoroutine(SEND_MULLIGUN());
            break;
        case UIControl.SEND_STATE.TRAP:
            sendCor=StartCoroutine(SEND_TRAP());
            break;
        case UIControl.SEND_STATE.PACHI:
            StartCoroutine(SEND_TRAP());
            break;
        }
    }

    /// <summary>
    /// True when no send coroutine is recorded.
    /// </summary>
    public bool GetSendCorEnd()
    {
        return sendCor==null?true:false;
    }

    /// <summary>
    /// Packs the hand and refreshes slot numbers, then moves every remaining active card of the
    /// command user to its new fan position. If the hand is now empty, the hand area is lowered
    /// through UIControl.
    /// </summary>
    IEnumerator SEND_SUMMON()
    {
        SortCard(ConnectControl.STATUS.MAX);
        UpdateFieldCard();
        int state_=(int)ConnectControl.self.GetCommondUser();
        GameObject[] hand_=state_==0?userHand:enemyHand;

        for(int i=0;i<hand_.Length;i++)
        {
            if(hand_[i]!=null)
            {
                BattleHandCard handCard_=hand_[i].GetComponent<BattleHandCard>();
                if(handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW) || handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW))
                {
                    handCard_.SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE);
                }
            }
        }
        if(GetHandCard()==0)
        {
            uiCotrol.SwitchUI(UIControl.UI_STATE.HANDCARD_OUT);
        }
        sendCor=null;
        yield break;
    }
    /// <summary>
    /// Same steps as SEND_SUMMON, run after a spell is sent.
    /// </summary>
    IEnumerator SEND_SPELL()
    {
        SortCard(ConnectControl.STATUS.MAX);
        UpdateFieldCard();
        int state_=(int)ConnectControl.self.GetCommondUser();
        GameObject[] hand_=state_==0?userHand:enemyHand;

        for(int i=0;i<hand_.Length;i++)
        {
            if(hand_[i]!=null)
            {
                BattleHandCard handCard_=hand_[i].GetComponent<BattleHandCard>();
                if(handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW) || handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW))
                {
                    handCard_.SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE);
                }
            }
        }
        if(GetHandCard()==0)
        {
            uiCotrol.SwitchUI(UIControl.UI_STATE.HANDCARD_OUT);
        }
        sendCor=null;
        yield break;
    }

    /// <summary>
    /// 手札を一枚変更
    /// </summary>
    /// <returns>The retty.</returns>
    IEnumerator SEND_MULLIGUN()
    {
        // Shows the mulligan button and waits until the window reports BUTTON_OUT. Running out of
        // mulligan time forces the button out, and an error flag keeps it waiting. Once it passes,
        // the retry-card API call is started.
        pnlMulligun.SwitchCorWindow(PnlMulligun.WINDOW.BUTTON_IN);
        while(true)
        {
            bool f_=pnlMulligun.GetWindowF(PnlMulligun.WINDOW.BUTTON_OUT);
            bool timef_=ConnectControl.self.GetLimitPhaseF(TCGCommon.PHASE.MULLIGUN);
            bool isErrorF_=ConnectControl.self!=null?ConnectControl.self.GetErrorTypeF():false;
            if(timef_)
            {
                pnlMulligun.SwitchCorWindow(PnlMulligun.WINDOW.BUTTON_OUT);
                f_=pnlMulligun.GetWindowF(PnlMulligun.WINDOW.BUTTON_OUT);
            }
            if(isErrorF_)
            {
                f_=false;
            }
            if(f_)
            {
                break;
            }
            yield return null;
        }
        // -- やり直すカードの選定 --
        uiCotrol.StartApi(ConnectConfig.ApiType.BATTLE_RETLY_CARD);
        sendCor=null;
        yield break;
    }

    /// <summary>
    /// Same pack, renumber and re-layout as SEND_SUMMON. It also runs for PACHI.
    /// </summary>
    IEnumerator SEND_TRAP()
    {
        SortCard(ConnectControl.STATUS.MAX);
        UpdateFieldCard();
        int state_=(int)ConnectControl.self.GetCommondUser();
        GameObject[] hand_=state_==0?userHand:enemyHand;

        for(int i=0;i<hand_.Length;i++)
        {
            if(hand_[i]!=null)
            {
                BattleHandCard handCard_=hand_[i].GetComponent<BattleHandCard>();
                if(handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW) || handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW))
                {
                    handCard_.SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE);
                }
            }
        }
        if(GetHandCard()==0)
        {
            uiCotrol.SwitchUI(UIControl.UI_STATE.HANDCARD_OUT);
        }
        sendCor=null;
        yield break;
    }

    IEnumerator SEND_PACHI()
    {
        GameObject[] hand_=userHand;
        CollBase collCard_=uiCotrol.GetSelectLast();
        CollBase collBase_=CollControl.self.GetCollBase();
        BattleHandCard selectCard_=collCard_.GetComponent<BattleHandCard>();
        int selectLeftNum_=selectCard_.GetLeftNum();
        int handCardMax_=GetHandCard(0)-1;
        int accessNum_=(selectLeftNum_==handCardMax_)?0:(selectLeftNum_);
        for(int i=accessNum_;i<hand_.Length;i++)
        {// 選択されたカードの左隣から始める。
        // 右端だったら0からスタート
            if(hand_[i]!=null)
            {
                BattleHandCard handCard_=hand_[i].GetComponent<BattleHandCard>();
                if(!handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW) && handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW))
                {
                }
            }
        }
        for(int i=0;i<hand_.Length;i++)
        {
            if(hand_[i]!=null)
            {
                BattleHandCard handCard_=hand_[i].GetComponent<BattleHandCard>();
                if(handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW) || handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW))
                {
                    handCard_.SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
                }
            }
        }
        SortCard(ConnectControl.STATUS.MAX);
        UpdateFieldCard();
        yield break;
    }
    #endregion

    #region カードアクション

    /// <summary>
    /// CenterUIに関わるのみで関係するものは全部ここにまとめる
    /// 範囲は別にして、一応設置だけしています。
    /// </summary>
    /// <param name="cmd_">Command.</param>
    public void SwitchCor(CenterUI_CMD cmd_)
    {
        // Only one action runs at a time. A command that arrives while cor is set is logged with
        // the running and the rejected command and then discarded.
        if(cor!=null)
        {
            Debug.LogError("PnlCenterUI::SwitchCor::ERROR::OLDERROR::"+oldcmd_.ToString()+"::NEWEEROR::"+cmd_.ToString());
            return;
        }

        TCGCommon.BattleDebugLog("PnlCenterUI::"+cmd_.ToString());
        oldcmd_=cmd_;

        switch(cmd_)
        {
            case CenterUI_CMD.DRAW:
                cor=StartCoroutine(Draw());
                break;
            case CenterUI_CMD.DRAW_OS:
                cor=StartCoroutine(Draw_OS());
                break;
            case CenterUI_CMD.MULLIGUN:
                cor=StartCoroutine(Mulligun());
                break;
            case CenterUI_CMD.DUST_CARD:
                cor=StartCoroutine(Dust_Card());
                break;
            case CenterUI_CMD.BACK_HAND:
                cor=StartCoroutine(Back_Hand());
                break;
            case CenterUI_CMD.DUST_HAND_ALL:
                cor=StartCoroutine(Dust_Hand_All());
                break;
            case CenterUI_CMD.BOOT_TRAP:
                cor=StartCoroutine(BOOT_TRAP());
                break;
            case CenterUI_CMD.BOOT_VIRUS:
                cor=StartCoroutine(BOOT_VIRUS());
                break;
            case CenterUI_CMD.MEMORY_ADD:
                cor=StartCoroutine(Memory_Add());
                break;
            case CenterUI_CMD.MEMORY_SUBSTRACT:
                cor=StartCoroutine(Memory_Substract());
                break;
            case CenterUI_CMD.MEMORY_CAHRGE:
                cor=StartCoroutine(Memory_Charge());
                break;
            case CenterUI_CMD.MEMORY_BREAK:
                cor=StartCoroutine(Memory_Break());
                break;
            case CenterUI_CMD.STATUS_BONUS:
                cor=StartCoroutine(Status_Bonus());
                break;
            case CenterUI_CMD.STATUS_CHANGE:
                cor=StartCoroutine(Status_Change());
                break;
            case CenterUI_CMD.STATUS_CHANGE_PAYMENT_METHOD_OF_COST:
                cor=StartCoroutine(Status_Change_Payment_Method_Of_Cost());
                break;
            case CenterUI_CMD.PLAYER_DMAGE:
                cor=StartCoroutine(Player_Dmg());
                break;
            case CenterUI_CMD.PLAYER_RECOVER:
                cor = StartCoroutine(Player_Recv());
                break;
            case CenterUI_CMD.PLAYER_STATUS_CHANGE:
                cor = StartCoroutine(Player_Status_Change());
                break;
            case CenterUI_CMD.USE_PON:
                SwitchUI(UIControl.UI_STATE.PON_USE);
                break;
            case CenterUI_CMD.PON_ADD:
                SwitchUI(UIControl.UI_STATE.PON_ADD);
                break;
            case CenterUI_CMD.TUTORIAL_03:
                cor=StartCoroutine(Tutorial_03());
                break;
            case CenterUI_CMD.ERROR_CMD:
                cor=StartCoroutine(Error_Cmd());
                break;
            case CenterUI_CMD.PON_SUB:
                SwitchUI(UIControl.UI_STATE.PON_SUB);
                break;
            case CenterUI_CMD.PON_SET:
                SwitchUI(UIControl.UI_STATE.PON_SET);
                break;
            case CenterUI_CMD.PON_RESET:
                cor=StartCoroutine(Reset_Pon());
                break;
            case CenterUI_CMD.MEMORY_SET:
                cor=StartCoroutine(Memory_Set());
                break;
            case CenterUI_CMD.SELECT_CARD_END:
                cor=StartCoroutine(HandSelectCard());
                break;
            case CenterUI_CMD.HAND_BACK_DECK:
                cor=StartCoroutine(HandBackDeck());
                break;
        }
    }

    /// <summary>
    /// True when no card action is recorded as running.
    /// </summary>
    public bool GetCorEnd()
    {
        return cor==null;
    }

    /// <summary>
    /// カードを引いて、手札に加える処理を行います。
    /// </summary>
    /// <returns>The draw.</returns>
    IEnumerator Draw()
    { // カードを引く INT指定、手札リストにソートして、新規ハンドカードを一つ作成し、手持ちの手札にあるGameobjectを指定
            // first_ marks the opening draw. It can only be true before the mulligan is done and
            // when the player is the command user. For the listed game types it also needs the
            // phase that game type opens with; types not listed keep it true. It sets mulligunF so
            // the check happens once.
            bool first_=false;
        BattleHandCard checkHandCard_=null;
        // タイミングがあってるか
        if(!mulligunF)
        {// マリガン前
            first_=((int)ConnectControl.self.GetCommondUser()==0)?true:false;
            if(first_)
            {// たまに地球最速男がのぞむと、フレームに先行して指令が来るので、マリガン前にマリガン演出を入れる
                switch(ConnectControl.self.GetGameType(false))
                {
                    case TCGCommon.GAMETYPE.PRACTICE:
                    case TCGCommon.GAMETYPE.CASUAL:
                    case TCGCommon.GAMETYPE.RANK:
                    case TCGCommon.GAMETYPE.ARENA:
                    case TCGCommon.GAMETYPE.ROOM_MATCHING:
                    case TCGCommon.GAMETYPE.DEBUG_QUARATOR_PRACTICE:
                    case TCGCommon.GAMETYPE.DEBUG_QUARATOR_CASUAL:
                    case TCGCommon.GAMETYPE.DEBUG_QUARATOR_RANK:
                    case TCGCommon.GAMETYPE.DEBUG_QUARATOR_ARENA:
                    case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_RPACTICE:
                    case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_CASUAL:
                    case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_RANK:
                    case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_ARENA:
                    first_=uiCotrol.GetNowPhase()==TCGCommon.PHASE.MULLIGUN?true:false;
                    break;
                    case TCGCommon.GAMETYPE.TUTORIAL_01:
                    first_=uiCotrol.GetNowPhase()==TCGCommon.PHASE.TUTORIAL_01?true:false;
                    break;
                    case TCGCommon.GAMETYPE.TUTORIAL_02:
                    first_=uiCotrol.GetNowPhase()==TCGCommon.PHASE.TUTORIAL_02?true:false;
                    break;
                    case TCGCommon.GAMETYPE.TUTORIAL_03:
                    first_=uiCotrol.GetNowPhase()==TCGCommon.PHASE.TUTORIAL_03?true:false;
                    break;
                    case TCGCommon.GAMETYPE.TUTORIAL_04:
                    first_=uiCotrol.GetNowPhase()==TCGCommon.PHASE.TUTORIAL_04?true:false;
                    break;
                    case TCGCommon.GAMETYPE.TUTORIAL_05:
                    first_=uiCotrol.GetNowPhase()==TCGCommon.PHASE.TUTORIAL_05?true:false;
                    break;
                }
                if(first_)
                {
                mulligunF=true;
                }
            }
        }
        // The first queued command must be a DrawData. Its hand ids become new hand cards and its
        // dust ids become dust cards.
        BattleData.DrawData data_=(BattleData.DrawData)ConnectControl.self.GetCommondList(0);
        long[] hnd_cdid_=data_.GetHandCdid();
        long[] dst_cdid_=data_.GetDustCdid();
        if(hnd_cdid_!=null && hnd_cdid_.Length>0)
        {
        for(int i=0;i<hnd_cdid_.Length;i++)
        {// 例外リスト作成までは正常に作動
            BattleData.CARDDATA cData_=ConnectControl.self.GetBaseCardData(hnd_cdid_[i]);
            // maxNum counts down (3,2,1 for three cards), so CreateCard sets the count to slot
            // plus remainder. Filling an empty hand gives 0+3, 1+2 and 2+1, so the count stays 3.
            // i and the length give each card its place within the group.
            GameObject handObj_=CreateCard(data_.GetUSERID(),cData_,hnd_cdid_.Length-i,false,i,hnd_cdid_.Length);
            if(handObj_!=null)
            {
                if(first_)
                {
                    handObj_.GetComponent<BattleHandCard>().SwitchCor(UIControl.HANDCARD_STATE.DRAW_FIRST);
                }
                else
                {
                    handObj_.GetComponent<BattleHandCard>().SwitchCor(UIControl.HANDCARD_STATE.DRAW);
                    // Only a normal draw remembers the card, so the code below can wait for the
                    // last draw animation before re-laying out.
                    checkHandCard_=handObj_.GetComponent<BattleHandCard>();
                }
            }
        }
        }
        if(!first_)
        {// マリガン時以外
            // The dust count starts from zero, so dust cards fill the dust slots from the left and
            // CreateCard rebuilds the count.
            SetHandCard(0,true);
            if(dst_cdid_!=null && dst_cdid_.Length>0)
            {
            for(int i=0;i<dst_cdid_.Length;i++)
            {// 例外リスト作成までは正常に作動
                BattleData.CARDDATA cData_=ConnectControl.self.GetBaseCardData(dst_cdid_[i]);
                GameObject handObj_=CreateCard(data_.GetUSERID(),cData_,dst_cdid_.Length-i,true,i,dst_cdid_.Length);
                if(handObj_!=null)
                {
                    handObj_.GetComponent<BattleHandCard>().SwitchCor(UIControl.HANDCARD_STATE.DRAW_DUST);
                }
                yield return null;
            }
            }
        }
        // Recounts the hand and gives every slot its leftNum before anything waits on the
        // animations.
        UpdateFieldCard();
        int state_=(int)ConnectControl.self.GetCommondUser();
        GameObject[] hand_=state_==0?userHand:enemyHand;
        if(!first_)
        { // 手札に説明枠を出す
            if(checkHandCard_!=null)
            {
                while(true)
                {
                    if(checkHandCard_.GetCorEnd())
                    {
                        break;
                    }
                    yield return null;
                }
            }
            // Cards are only re-laid out when no send coroutine is pending, so a card in the
            // middle of being sent is not pulled back.
            for(int i=0;i<GetHandCard();i++)
            {
                if(hand_[i]!=null)
                {
                    BattleHandCard handCard_=hand_[i].GetComponent<BattleHandCard>();
                    if(handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW) && GetSendCorEnd())
                    {
                        handCard_.SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
                    }
                }
            }
        }
        // Waits for every hand and dust slot that holds a card to finish its current animation,
        // one after another.
        for(int i=0;i<hand_.Length;i++)
        {
            if(hand_[i]!=null)
            {
                BattleHandCard handCard_=hand_[i].GetComponent<BattleHandCard>();
                while(true)
                {
                    if(handCard_.GetCorEnd())
                    {
                        break;
                    }
                    yield return null;
                }
            }
        }
        for(int i=0;i<dustCard.Length;i++)
        {
            if(dustCard[i]!=null)
            {
                BattleHandCard handCard_=dustCard[i].GetComponent<BattleHandCard>();
                while(true)
                {
                    if(handCard_.GetCorEnd())
                    {
                        break;
                    }
                    yield return null;
                }
            }
        }
        // After a normal draw, each newly drawn card that is still USE_NOW plays the TUTORIAL_03
        // step in turn, each waiting for the one before.
        if(!first_)
        { // チュートリアル１
            for(int i=0;i<hnd_cdid_.Length;i++)
            {
                BattleHandCard handCard_=GetCommondCard(0,hnd_cdid_[i],BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
                if(handCard_!=null)
                {
                    handCard_.SwitchCor(UIControl.HANDCARD_STATE.TUTORIAL_03);
                    while(true)
                    {
                        if(handCard_.GetCorEnd())
                        {
                            break;
                        }
                        yield return null;
                    }
                }
            }
        }
        cor=null;
        yield break;
    }

    /// <summary>
    /// カードを引いて、手札に加える処理を行います。
    /// </summary>
    /// <returns>The draw.</returns>
    IEnumerator Draw_OS()
    { // カードを引く INT指定、手札リストにソートして、新規ハンドカードを一つ作成し、手持ちの手札にあるGameobjectを指定
        // Draws a card straight into the hand with the DRAW_OS animation. It waits only for the
        // last card created, then packs, renumbers and re-lays out the hand, and finally runs the
        // tutorial step on that last card.
        BattleData.DrawData data_=(BattleData.DrawData)ConnectControl.self.GetCommondList(0);
        long[] hnd_cdid_=data_.GetHandCdid();
        long[] dst_cdid_=data_.GetDustCdid();
        GameObject handObj_=null;
        BattleHandCard handCard_ =null;
        if(hnd_cdid_!=null && hnd_cdid_.Length>0)
        {
        for(int i=0;i<hnd_cdid_.Length ;i++)
        {// 例外リスト作成までは正常に作動
            BattleData.CARDDATA cData_=ConnectControl.self.GetBaseCardData(hnd_cdid_[i]);
            // Without group arguments the card uses the default layout rather than a spread across
            // the group.
            handObj_=CreateCard(data_.GetUSERID(),cData_,hnd_cdid_.Length-i);
            if(handObj_!=null)
            {
                handCard_=handObj_.GetComponent<BattleHandCard>();
                handCard_.SwitchCor(UIControl.HANDCARD_STATE.DRAW_OS);
            }
        }
            if(handCard_!=null)
            {
                while(true)
                {
                    if(handCard_.GetCorEnd())
                    {
                        break;
                    }
                    yield return null;
                }
            }
        }

        int state_ =(int)ConnectControl.self.GetCommondUser();
        GameObject[] hand_=state_==0?userHand:enemyHand;
        SortCard(ConnectControl.STATUS.MAX);
        UpdateFieldCard();
        for (int i = 0; i<hand_.Length; i++)
        {
            if (hand_[i] != null)
            {
                handCard_ = hand_[i].GetComponent<BattleHandCard>();
                if (handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW) && GetSendCorEnd())
                {
                    handCard_.SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
                }
            }
        }
        for (int i = 0; i< hand_.Length; i++)
        {
            if (hand_[i] != null && handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW))
            {
                handCard_ = hand_[i].GetComponent<BattleHandCard>();
                while (true)
                {

                    if (handCard_.GetCorEnd())
                    {
                        break;
                    }
                    yield return null;
                }
            }
        }
        if(handObj_!=null)
        { // チュートリアル１
            handCard_=handObj_.GetComponent<BattleHandCard>();
            if(handCard_!=null)
            {
                handCard_.SwitchCor(UIControl.HANDCARD_STATE.TUTORIAL_03);
                while(true)
                {
                    if(handCard_.GetCorEnd())
                    {
                        break;
                    }
                    yield return null;
                }
            }
        }
        cor=null;
        yield break;
    }

    IEnumerator Dust_Card()
    {
        // Works out which card a summon, spell, boost, trap or discard command refers to. That
        // card plays its discard animation, and the hand is then packed and re-laid out. An
        // unlisted command leaves the id as 0.
        int state_ =(int)ConnectControl.self.GetCommondUser();
        // - データ系取得 -
        BattleData.CommondData cData_=ConnectControl.self.GetCommondList(0);
        BattleData.PCDATA pData_=ConnectControl.self.GetPcData((ConnectControl.STATUS)(state_));
        GameObject[] hand_=state_==0?userHand:enemyHand;
        bool updata_=false;
        bool dustHandF_=false;

        long[] cdid_=new long[1];
        switch(cData_.GetCommond())
        {
        case ConnectControl.COMMOND.SUMMON_UNIT:
            BattleData.SummonData sData=(BattleData.SummonData)cData_;
            cdid_[0]=sData.GetCdid();
            break;
        case ConnectControl.COMMOND.USE_SPELL:
            BattleData.SpellData uData=(BattleData.SpellData)cData_;
            cdid_[0]=uData.GetCdid();
            break;
        case ConnectControl.COMMOND.BOOST_UNIT:
            BattleData.BoostData bData=(BattleData.BoostData)cData_;
            cdid_[0]=bData.GetCdid();
            break;
        case ConnectControl.COMMOND.SET_TRAP:
            BattleData.TrapData tData=(BattleData.TrapData)cData_;
            cdid_[0]=tData.GetCdid();
            break;
        case ConnectControl.COMMOND.DUST_HAND:
            BattleData.DustData dData=(BattleData.DustData)cData_;
            cdid_[0]=dData.GetCdid();
            break;
        }
        BattleHandCard card_=null;
        for(int i=0;i<cdid_.Length;i++)
        {
            card_=null;
            if(state_==0)
            {
                // The player's card is searched first as CONNECT_WAIT (sent and awaiting the
                // server), then USE_NOW. Enemy cards are only searched in USE_NOW.
                card_=GetCommondCard(state_,cdid_[i],BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT);
                if(card_==null)
                {
                    card_=GetCommondCard(state_,cdid_[i],BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
                }
                // 選択中でのダスト処理
                if(card_==null)
                {
                    // Failing those, it is taken as the card being selected. The choice and select
                    // UIs are closed here whether or not that card is found.
                    card_=GetCommondCard(state_,cdid_[i],BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW);
                    uiCotrol.SwitchUI(UIControl.UI_STATE.CHOICE_OUT);
                    uiCotrol.SwitchUI(UIControl.UI_STATE.SELECT_END);
                }
            }
            else
            {
                card_=GetCommondCard(state_,cdid_[i],BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
            }
            if(card_!=null)
            {
                updata_=true;
                if(state_==0)
                {
                    // dustHandF_ stays false in this method, so a player card takes the CONNECT_OK
                    // discard and an enemy card the CONNECT_NOT one.
                    if(dustHandF_)
                    {// 何かがダストにされフラグがたっている可能性
                        card_.SwitchCor(UIControl.HANDCARD_STATE.DUST_HAND_CONNECT_NOT);
                    }
                    else
                    {// 通常処理通り
                        card_.SwitchCor(UIControl.HANDCARD_STATE.DUST_HAND_CONNECT_OK);
                    }
                }
                else
                {// プレイヤー以外はダストには送らない
                    card_.SwitchCor(UIControl.HANDCARD_STATE.DUST_HAND_CONNECT_NOT);
                }
            }
        }
        if(updata_)
        {
            while(true)
            {
                // Waits for the last card that was found, then packs and renumbers the hand before
                // the other cards move into the gap.
                if(card_.GetCorEnd())
                {
                    break;
                }
                yield return null;
            }
            SortCard(ConnectControl.STATUS.MAX);
            UpdateFieldCard();
            for(int i=0;i<hand_.Length;i++)
            {
                if(hand_[i]!=null)
                {
                    card_=hand_[i].GetComponent<BattleHandCard>();
                    if(card_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW))
                    {
                        card_.SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
                    }
                }
            }
        }
        cor=null;
        yield break;
    }

    IEnumerator Back_Hand()
    {
        // Returns cards from the field to the hand. Hand cards fly from their field card to their
        // slot, and dust ids become dust cards with the BACK_DUST animation. After the last hand
        // card lands, the hand is packed and re-laid out.
        int state_ =(int)ConnectControl.self.GetCommondUser();
        GameObject[] hand_=state_==0?userHand:enemyHand;
        BattleHandCard handCard_=null;
        BattleData.DrawData data_=(BattleData.DrawData)ConnectControl.self.GetCommondList(0);

        // 手札データ取得
        long[] hnd_cdid_=data_.GetHandCdid();
        long[] dst_cdid_=data_.GetDustCdid();

        if(hnd_cdid_!=null && hnd_cdid_.Length>0)
        {
        for(int i=0;i<hnd_cdid_.Length;i++)
        {
            BattleData.CARDDATA cData_=ConnectControl.self.GetBaseCardData(hnd_cdid_[i]);
            GameObject handObj_=CreateCard(data_.GetUSERID(),cData_,hnd_cdid_.Length-i);
            if(handObj_!=null)
            {
                handCard_=handObj_.GetComponent<BattleHandCard>();
                handCard_.SwitchCor(UIControl.HANDCARD_STATE.BACK_HAND);
            }
            yield return null;
        }
        }
        // ソートまとめ
        SetHandCard(0,true);
        // ダスト処理
        if(dst_cdid_!=null && dst_cdid_.Length>0)
        {
        for(int i=0;i<dst_cdid_.Length;i++)
        {
            BattleData.CARDDATA cData_=ConnectControl.self.GetBaseCardData(dst_cdid_[i]);
            GameObject handObj_=CreateCard(data_.GetUSERID(),cData_,dst_cdid_.Length-i,true,i,dst_cdid_.Length);
            if(handObj_!=null)
            {
                handObj_.GetComponent<BattleHandCard>().SwitchCor(UIControl.HANDCARD_STATE.BACK_DUST);
            }
            yield return null;
        }
        }
        // With no hand card created the wait is skipped. Otherwise it waits for the last one
        // created.
        while(true)
        {
            if(handCard_!=null)
            {
                if(handCard_.GetCorEnd())
                {
                    break;
                }
            }
            else
            {
                break;
            }
            yield return null;
        }
        SortCard(ConnectControl.STATUS.MAX);
        UpdateFieldCard();
        for(int i=0;i<hand_.Length;i++)
        {
            if(hand_[i]!=null)
            {
                handCard_=hand_[i].GetComponent<BattleHandCard>();
                if(handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW))
                {
                    handCard_.SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
                }
            }
        }
        cor=null;
        yield break;
    }

    IEnumerator HandBackDeck()
    {
        // Sends matching hand cards back to the deck. For each id in the dust list, matching cards
        // among the counted slots have their detail entry updated and play the discard animation.
        // The dust count is then reset and the hand recounted.
        int state_ = (int)ConnectControl.self.GetCommondUser();
        GameObject[] hand_ = state_ == 0 ? userHand : enemyHand;
        BattleHandCard handCard_ = null;
        BattleData.DrawData data_ = (BattleData.DrawData)ConnectControl.self.GetCommondList(0);

        // デッキに戻すカードデータ取得
        long[] dst_cdid_ = data_.GetDustCdid();
        if (dst_cdid_ != null && dst_cdid_.Length>0)
        {
            for (int i = 0; i < dst_cdid_.Length; i++)
            {
                long cdid_ = dst_cdid_[i];
                for (int n = 0; n < GetHandCard(); n++)
                {
                    if (hand_[n] != null)
                    {
                        handCard_ = hand_[n].GetComponent<BattleHandCard>();
                        if(handCard_.GetCdid() == cdid_)
                        {
                            // This call runs before the animation starts, for every hand card
                            // whose id matches.
                            ConnectControl.self.SetDetialList(cdid_, null, true);
                            handCard_.SwitchCor(UIControl.HANDCARD_STATE.DUST_HAND_CONNECT_NOT);
                        }
                    }
                }
                yield return null;
            }
        }

        while (true)
        {
            if (handCard_ != null)
            {
                if (handCard_.GetCorEnd())
                {
                    break;
                }
            }
            else
            {
                break;
            }
            yield return null;
        }
        SetHandCard(0, true);
        UpdateFieldCard();
        cor = null;
        yield break;
    }

    IEnumerator Dust_Hand_All()
    {
        // Discards the whole hand of the command user. The choice and select UIs are closed first.
        // Every card not in USE_NOT plays the discard, one at a time, waiting for each.
        int state_ =(int)ConnectControl.self.GetCommondUser();
        GameObject[] hand_=state_==0?userHand:enemyHand;
        BattleHandCard handCard_=null;
        BattleData.DrawData data_=(BattleData.DrawData)ConnectControl.self.GetCommondList(0);

        uiCotrol.SwitchUI(UIControl.UI_STATE.CHOICE_OUT);
        uiCotrol.SwitchUI(UIControl.UI_STATE.SELECT_END);
        for(int i=0;i<hand_.Length;i++)
        {
            if(hand_[i]!=null)
            {
                handCard_=hand_[i].GetComponent<BattleHandCard>();
                BattleData.BATTLECARDDATA.USESTATE state=handCard_.GetUseState();
                switch(state)
                {
                case BattleData.BATTLECARDDATA.USESTATE.USE_NOT:
                    break;
                default:
                    handCard_.SwitchCor(UIControl.HANDCARD_STATE.DUST_HAND_CONNECT_NOT);
                    break;
                }
                while(true)
                {
                    if(handCard_.GetCorEnd())
                    {
                        break;
                    }
                    yield return null;
                }
            }
            // This extra frame per slot means the method takes at least nine frames even for an
            // empty hand.
            yield return null;
        }
        UpdateFieldCard();
        cor=null;
        yield break;
    }

    /// <summary>
    /// Opens the trap panel and polls it until it reports its sequence has ended.
    /// </summary>
    IEnumerator BOOT_TRAP()
    {
        pnlTrap.SwitchTrapCor(PnlTrap.TRAPSTATE.IN);
        while(true)
        {
            if(pnlTrap.GetEndCor())
            {
                break;
            }
            yield return null;
        }
        cor=null;
        yield break;
    }

    /// <summary>
    /// Same polling pattern for the virus panel, which is told which side triggered it.
    /// </summary>
    IEnumerator BOOT_VIRUS()
    {
        ConnectControl.STATUS status_=ConnectControl.self.GetCommondUser();
        pnlVirus.SwitchVirusCor(PnlVirus.VIRUSSTATE.IN,status_);
        while(true)
        {
            if(pnlVirus.GetEndCor())
            {
                break;
            }
            yield return null;
        }
        cor=null;
        yield break;
    }

    /// <summary>
    /// カードを引いて、手札に加える処理を行います。
    /// </summary>
    /// <returns>The draw.</returns>
    IEnumerator Mulligun()
    { // カードを引く INT指定、手札リストにソートして、新規ハンドカードを一つ作成し、手持ちの手札にあるGameobjectを指定
        // Runs a mulligan result. Discarded cards leave first, one at a time. Replacements are
        // then created in the slots the discards freed, the hand is packed and re-laid out, and
        // after half a second the matching side's mulligan-end state is raised.
        int state_ =(int)ConnectControl.self.GetCommondUser();
        BattleData.DrawData dData_ =(BattleData.DrawData)ConnectControl.self.GetCommondList(0);
        BattleData.PCDATA pData_=ConnectControl.self.GetPcData((ConnectControl.STATUS)(state_));
        BattleData.ApiData apiData_=dData_.GetApiData();
        GameObject[] hand_=state_==0?userHand:enemyHand;
        // Missing id lists become empty arrays, so the counts below stay valid.
        long[] hnd_cdid_=dData_.GetHandCdid()==null?new long[0]:dData_.GetHandCdid();
        long[] dst_cdid_=dData_.GetDustCdid()==null?new long[0]:dData_.GetDustCdid();
        int[] num_=new int[hnd_cdid_.Length];
        BattleHandCard handCard_=null;
        if(dst_cdid_.Length!=0)
        { // 捨てられたカードが存在する場合はダスト行きを行う
            for(int i=0;i<dst_cdid_.Length;i++)
            {
                long cdid_=dst_cdid_[i];
                for(int n=0;n<GetHandCard();n++)
                {
                    if(hand_[n]!=null)
                    {
                        handCard_=hand_[n].GetComponent<BattleHandCard>();
                        if(handCard_.GetCdid()==cdid_)
                        {
                            handCard_.SwitchCor(UIControl.HANDCARD_STATE.DUST_HAND_CONNECT_NOT);
                            while(true)
                            {
                                if(handCard_.GetCorEnd())
                                {
                                    break;
                                }
                                yield return null;
                            }
                        }
                    }
                }
            }
        }

        if(hnd_cdid_.Length!=0)
        {
            int count_=0;
            // Records the USE_NOT slots among the counted ones in order; the discards above have
            // just freed them. There must be at least as many as new cards, or later num_ entries
            // stay 0.
            for(int i=0;i<GetHandCard();i++)
            {// すでに存在している場所とOKが出た場所判定
                if(hand_[i]!=null)
                {
                    handCard_=hand_[i].GetComponent<BattleHandCard>();
                    if(handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOT))
                    {
                        num_[count_]=i;
                        count_++;
                    }
                }
            }
            for(int i=0;i<hnd_cdid_.Length;i++)
            {
                BattleData.CARDDATA cData_=ConnectControl.self.GetBaseCardData(hnd_cdid_[i]);
                TCGCommon.BattleDebugLog("PnlCenter::Mulligun::GetHandCard()"+GetHandCard().ToString()+"NUM["+i.ToString()+"]::"+num_[i].ToString());
                // maxNum is the count minus the freed slot. With count 5 and slots {1,3} freed,
                // the first card lands in slot 1 and the count is set to 1+(5-1)=5, so the hand
                // size is kept.
                GameObject handObj_=CreateCard(dData_.GetUSERID(),cData_,GetHandCard()-num_[i]);
                handCard_=handObj_.GetComponent<BattleHandCard>();
                if(state_==0)
                {
                    handCard_.SwitchCor(UIControl.HANDCARD_STATE.DRAW_FIRST);
                }
                else
                {
                    handCard_.SwitchCor(UIControl.HANDCARD_STATE.DRAW);
                }
            }
            while(true)
            {
                if(handCard_.GetCorEnd())
                {
                    break;
                }
                yield return null;
            }
            SortCard(ConnectControl.STATUS.MAX);
            UpdateFieldCard();
            for(int i=0;i<hand_.Length;i++)
            { // right!!手札に説明枠を出す
                if(hand_[i]!=null)
                {
                    handCard_=hand_[i].GetComponent<BattleHandCard>();
                    if(handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW))
                    {
                        // The enemy hand is always re-laid out. The player's waits for no pending
                        // send coroutine.
                        if(GetSendCorEnd() || state_==1)
                        {
                            handCard_.SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
                        }
                    }
                }
            }
        }

        yield return new WaitForSeconds(0.5f);
        // The id on the API data decides whose mulligan just finished, by comparing it with this
        // client's own id.
        bool isMineF_=(apiData_.GetMid()==ConnectControl.self.GetMiD());
        ConnectControl.STATUS retly_Status_=isMineF_?ConnectControl.STATUS.PLAYER:ConnectControl.STATUS.ENEMY;

        if(retly_Status_==ConnectControl.STATUS.ENEMY)
        {
            uiCotrol.SwitchUI(UIControl.UI_STATE.MULLIGUN_ENEMY_END);
        }
        if((int)retly_Status_==0)
        {// 次のフェイズに進める処理
            uiCotrol.SwitchUI(UIControl.UI_STATE.MULLIGUN_PLAYER_END);
        }
        cor=null;
        yield break;
    }
    /// <summary>
    /// メモリー増加時
    /// </summary>
    IEnumerator Memory_Add()
    {
        // The memory commands share one pattern: UpdateMemory turns the queued MemoryData into
        // label and pip changes for the command user, then the centre frames redraw.
        int state_ =(int)ConnectControl.self.GetCommondUser();
        BattleData.MemoryData mData_=(BattleData.MemoryData)ConnectControl.self.GetCommondList(0);
        BattleData.PCDATA pData_=ConnectControl.self.GetPcData((ConnectControl.STATUS)(state_));

        UpdateMemory(mData_,state_);
        uiCotrol.UpdateFrame(UIControl.UI.CENTER);
        cor=null;
        yield break;
    }
    /// <summary>
    /// メモリー部分が減少した場合
    /// </summary>
    IEnumerator Memory_Substract()
    {
        // A subtract follows the same path. UpdateMemory decides whether max is kept or a break
        // animation plays.
        int state_ =(int)ConnectControl.self.GetCommondUser();
        BattleData.MemoryData mData_=(BattleData.MemoryData)ConnectControl.self.GetCommondList(0);
        BattleData.PCDATA pData_=ConnectControl.self.GetPcData((ConnectControl.STATUS)(state_));

        UpdateMemory(mData_,state_);

        uiCotrol.UpdateFrame(UIControl.UI.CENTER);
        cor=null;
        yield break;
    }
    /// <summary>
    /// メモリー部分が減少した場合(setもあるよ)
    /// </summary>
    IEnumerator Memory_Charge()
    {
        // A charge sets the current value directly from the command data inside UpdateMemory.
        int state_ =(int)ConnectControl.self.GetCommondUser();
        BattleData.MemoryData mData_=(BattleData.MemoryData)ConnectControl.self.GetCommondList(0);
        BattleData.PCDATA pData_=ConnectControl.self.GetPcData((ConnectControl.STATUS)(state_));

        UpdateMemory(mData_,state_);
        uiCotrol.UpdateFrame(UIControl.UI.CENTER);
        cor=null;
        yield break;
    }
    /// <summary>
    /// メモリー部分が崩壊した場合(setもあるよ)
    /// </summary>
    IEnumerator Memory_Break()
    {
        // A break replaces both current and max with the command's values and can play the
        // overflow collapse.
        int state_ =(int)ConnectControl.self.GetCommondUser();
        BattleData.MemoryData mData_=(BattleData.MemoryData)ConnectControl.self.GetCommondList(0);
        BattleData.PCDATA pData_=ConnectControl.self.GetPcData((ConnectControl.STATUS)(state_));

        UpdateMemory(mData_,state_);
        uiCotrol.UpdateFrame(UIControl.UI.CENTER);
        cor=null;
        yield break;
    }

    /// <summary>
    /// ステータスボーナス
    /// </summary>
    IEnumerator Status_Bonus()
    {
        // データ取得系
        int state_ =(int)ConnectControl.self.GetCommondUser();
        // The target card is searched as USE_NOW, then CONNECT_WAIT, then SELECT_NOW. The bonus
        // animation plays only if one is found, and cor is cleared after one frame.
        BattleData.StatusBonusData data_=(BattleData.StatusBonusData)ConnectControl.self.GetCommondList(0);
        BattleHandCard card_=null;
        card_=GetCommondCard(state_,data_.GetCdid(),BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
        if(card_==null)
        {
            card_=GetCommondCard(state_,data_.GetCdid(),BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT);
        }
        if(card_==null)
        {
            card_=GetCommondCard(state_,data_.GetCdid(),BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW);
        }
        if(card_!=null)
        {
            card_.SwitchCor(UIControl.HANDCARD_STATE.STATUS_BOUNUS);
        }
        yield return null;
        cor=null;
        yield break;
    }

    /// <summary>
    /// ステータス変更
    /// </summary>
    IEnumerator Status_Change()
    {
        // データ取得系
        int state_ =(int)ConnectControl.self.GetCommondUser();
        // Same three-state search as Status_Bonus. The centre frames are also redrawn, since a
        // status change can affect what they show.
        BattleData.StatusChangeData sData_=(BattleData.StatusChangeData)ConnectControl.self.GetCommondList(0);
        BattleHandCard card_=GetCommondCard(state_,sData_.GetCdid(),BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
        if(card_==null)
        {
            card_=GetCommondCard(state_,sData_.GetCdid(),BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT);
        }
        if(card_==null)
        {
            card_=GetCommondCard(state_,sData_.GetCdid(),BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW);
        }
        if(card_!=null)
        {
            card_.SwitchCor(UIControl.HANDCARD_STATE.STATUS_CHANGE);
        }
        uiCotrol.UpdateFrame(UIControl.UI.CENTER);
        yield return null;
        cor=null;
        yield break;
    }

    /// <summary>
    /// Same search again for a change to how a card's cost is paid, with its own card animation.
    /// </summary>
    IEnumerator Status_Change_Payment_Method_Of_Cost()
    {
        // データ取得系
        int state_ =(int)ConnectControl.self.GetCommondUser();
        BattleData.StatusChangePaymentMethodOfCostData sData_=(BattleData.StatusChangePaymentMethodOfCostData)ConnectControl.self.GetCommondList(0);
        BattleHandCard card_=GetCommondCard(state_,sData_.GetCdid(),BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
        if(card_==null)
        {
            card_=GetCommondCard(state_,sData_.GetCdid(),BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT);
        }
        if(card_==null)
        {
            card_=GetCommondCard(state_,sData_.GetCdid(),BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW);
        }
        if(card_!=null)
        {
            card_.SwitchCor(UIControl.HANDCARD_STATE.STATUS_CHANGE_PAYMENT_METHOD_OF_COST);
        }
        uiCotrol.UpdateFrame(UIControl.UI.CENTER);
        yield return null;
        cor=null;
        yield break;
    }

    /// <summary>
    /// プレイヤーがダメージ系の処理
    /// </summary>
    IEnumerator Player_Dmg()
    { // データ取得系
        // Plays the attack effect named by the command on the HP label and waits for its event
        // flag. It then plays the damage-number effect, waits the damage delay if any, and finally
        // plays a damage-end voice when one is defined, waiting another half second.
        int state_=(int)ConnectControl.self.GetCommondUser();
        BattleData.DamageData data_=(BattleData.DamageData)ConnectControl.self.GetCommondList(0);
        BattleData.PCDATA pData_=ConnectControl.self.GetPcData((ConnectControl.STATUS)(state_));
        GameObject obj_=lblHp[state_].gameObject;
        EffectControl.EFFECTTARGET eff_Target_;
        // The effect target is PLAYER only when the command user is the player, and ENEMY for
        // every other value.
        switch((ConnectControl.STATUS)(int)ConnectControl.self.GetCommondUser())
        {
            case ConnectControl.STATUS.PLAYER:
            eff_Target_=EffectControl.EFFECTTARGET.PLAYER;
            break;
            default:
            eff_Target_=EffectControl.EFFECTTARGET.ENEMY;
            break;
        }
        int damage_=data_.GetDamage();
        EffectData eData_=EffectControl.self.GetAttakEffectBase(
            (TCGCommon.EFFECT_ID)data_.GetEfid(),damage_,
            eff_Target_,obj_,obj_
            );
        EffectBase eBase_=EffectControl.self.StartEffect(eData_,true);

        // 演出補助
        if(eBase_!=null)
        {
            while(true)
            {
                if(eBase_.GetIsEvent())
                {
                    break;
                }
                yield return null;
            }
        }
        EffectData dData_=EffectControl.self.GetDamageEffectBase(damage_,eff_Target_,obj_,obj_);
        EffectBase dBase_=EffectControl.self.StartEffect(dData_,true);
        // プレイヤー用
        {
            float waitTime_=EffectControl.self.GetDamageWaitTime(data_);
            if(waitTime_!=0)
            {
                yield return new WaitForSeconds(waitTime_);
            }
            // ボイスチェック
            BattleData.VOICECHECKDATA cData_=new BattleData.VOICECHECKDATA(BattleData.VOICECHECKDATA.TIMING.DAMAGE_END,0);
            cData_.SetCount(data_.GetCount());
            cData_.SetCountMax(data_.GetCountMax());
            cData_=ConnectControl.self.GetVoice_Specials(cData_);
            if(cData_.GetVoice()!=DownLoadManager.VOICE.MAX)
            {// ボイスあり
                ConnectControl.self.StartVoice(cData_);
                yield return new WaitForSeconds(0.5f);
            }
        }
        cor=null;
        yield break;
    }
    /// <summary>
    /// プレイヤー回復処理
    /// </summary>
    IEnumerator Player_Recv()
    {
        // データ取得系
        int state_=(int)ConnectControl.self.GetCommondUser();
        // Starts the STATUS_004 effect on the command user's HP label and kicks off HP_CHANGE,
        // whose recover branch rises toward the real HP.
        BattleData.RecoverData data_=(BattleData.RecoverData)ConnectControl.self.GetCommondList(0);
        BattleData.PCDATA pData_=ConnectControl.self.GetPcData((ConnectControl.STATUS)(state_));
        GameObject obj_=lblHp[state_].gameObject;
        EffectData eData_=new EffectData(TCGCommon.EFFECT_ID.STATUS_004,EffectControl.EFFECTTARGET.PLAYER_UNIT,obj_,obj_,null);
        EffectBase eBase_=EffectControl.self.StartEffect(eData_,true);
        SwitchUI(UIControl.UI_STATE.HP_CHANGE,(ConnectControl.STATUS)(state_));
        yield return new WaitForSeconds(0.01f);
        cor=null;
        yield break;
    }

    /// <summary>
    /// HPの増減処理
    /// </summary>
    IEnumerator Player_Status_Change()
    {
        // データ取得系
        int state_=(int)ConnectControl.self.GetCommondUser();
        // Only refreshes the HP label. Hp_Change's STATUS_CHANGE_USER branch jumps it straight to
        // the real HP with a flash.
        SwitchUI(UIControl.UI_STATE.HP_CHANGE,(ConnectControl.STATUS)(state_));
        cor=null;
        yield break;
    }

    /// <summary>
    /// チュートリアル専用の待機処理
    /// </summary>
    IEnumerator Tutorial_03()
    {// ユーザーの手札全部に該当
        // Plays the TUTORIAL_03 step on each active player card in order, then pads the whole run
        // to at least one second. If the cards already took longer, there is no extra wait.
        GameObject[] hand_=userHand;

        float startTime_=Time.realtimeSinceStartup;
        float limitTime_=1.0f;
        for(int i=0;i<hand_.Length;i++)
        {
            BattleHandCard handCard_=null;
            if(hand_[i]!=null)
            {
                handCard_=hand_[i].GetComponent<BattleHandCard>();
                if(handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW))
                {// 活用中
                    handCard_.SwitchCor(UIControl.HANDCARD_STATE.TUTORIAL_03);
                    while(true)
                    {
                        if(handCard_.GetCorEnd())
                        {
                            break;
                        }
                        yield return null;
                    }
                }
            }
        }
        while(true)
        {
            float rate_=(Time.realtimeSinceStartup-startTime_)/limitTime_;
            if(rate_>=1.0f)
            {
                break;
            }
            yield return null;
        }
        cor=null;
        yield break;
    }

    /// <summary>
    /// エラー化による特別動作
    /// </summary>
    IEnumerator Error_Cmd()
    {
        // Reads which card the failed API call was about. If the call was one of the five listed
        // card actions, the player card still waiting on the server plays ERROR_CMD, and the
        // player hand is packed and re-laid out.
        BattleData.ApiData aData_=ConnectControl.self.GetCommondList(0).GetApiData();
        BattleData.ReciveData reData_=ConnectControl.self.GetCommondList(0).GetReciveData();
        long cdid_=0;
        switch(aData_.GetApi())
        {
            case ConnectConfig.ApiType.BATTLE_SUMMON_UNIT:
            BattleData.ReciveData.SUMMON summon_=reData_.summon;
            cdid_=summon_.GetCdid();
            break;
            case ConnectConfig.ApiType.BATTLE_ATTACK_UNIT:
            BattleData.ReciveData.ATTACK attack=reData_.attack;
            cdid_=attack.GetCdid();
            break;
            case ConnectConfig.ApiType.BATTLE_BOOST_UNIT:
            BattleData.ReciveData.BOOST boost_=reData_.boost;
            cdid_=boost_.GetCdid();
            break;
            case ConnectConfig.ApiType.BATTLE_SET_TRAP:
            BattleData.ReciveData.TRAP trap_=reData_.trap;
            cdid_=trap_.GetCdid();
            break;
            case ConnectConfig.ApiType.BATTLE_USE_SPELL:
            BattleData.ReciveData.SPELL spell_=reData_.spell;
            cdid_=spell_.GetCdid();
            break;
        }
        if(cdid_!=0)
        {
            BattleHandCard handCard_=GetCommondCard(0,cdid_,BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT);
            if(handCard_!=null)
            {
                handCard_.SwitchCor(UIControl.HANDCARD_STATE.ERROR_CMD);
                SortCard(ConnectControl.STATUS.PLAYER);
                UpdateFieldCard(ConnectControl.STATUS.PLAYER);
                GameObject[] hand_=userHand;
                for(int i=0;i<hand_.Length;i++)
                {
                    if(hand_[i]!=null)
                    {
                        handCard_=hand_[i].GetComponent<BattleHandCard>();
                        if(handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW))
                        {
                            handCard_.SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
                        }
                    }
                }
                while(true)
                {
                    if(handCard_.GetCorEnd())
                    {
                        break;
                    }
                    yield return null;
                }
            }
        }
        cor=null;
        yield break;
    }

    /// <summary>
    /// ソウルバーストゲージのリセット処理
    /// </summary>
    /// <returns>The pon.</returns>
    IEnumerator Reset_Pon()
    {
        // Resets the command user's soul burst gauge and polls that panel until its animation
        // ends.
        ConnectControl.STATUS status_=ConnectControl.self.GetCommondUser();
        SwitchUI(UIControl.UI_STATE.PON_RESET,status_);
        while(true)
        {
            bool isF_=pnlSoulBurst[(int)(status_)].GetCorEnd();
            if(isF_)
            {
                break;
            }
            yield return null;
        }
        cor=null;
        yield break;
    }


    /// <summary>
    /// メモリー部分が崩壊した場合(Setありよ)
    /// </summary>
    IEnumerator Memory_Set()
    {
        // MEMORY_SET arrives here. UpdateMemory takes the absolute values from the command and
        // marks the pips to animate as a set.
        int state_ =(int)ConnectControl.self.GetCommondUser();
        BattleData.MemoryData mData_=(BattleData.MemoryData)ConnectControl.self.GetCommondList(0);
        BattleData.PCDATA pData_=ConnectControl.self.GetPcData((ConnectControl.STATUS)(state_));
        UpdateMemory(mData_,state_,false);
        uiCotrol.UpdateFrame(UIControl.UI.CENTER);
        cor=null;
        yield break;
    }
    #region 手札決定場所
    IEnumerator HandSelectCard()
    {
        // Waits for the select-card panel to finish its own animation before moving any card.
        yield return new WaitWhile(() =>
        {
            return pnlSelectCard.IsSelectCardAction();
        });

        int state_ = (int)ConnectControl.self.GetCommondUser();
        BattleData.DrawData dData_ = (BattleData.DrawData)ConnectControl.self.GetCommondList(0);
        GameObject[] hand_ = state_ == 0 ? userHand : enemyHand;
        long[] hnd_cdid_ = dData_.GetHandCdid() == null ? new long[0] : dData_.GetHandCdid();
        long[] dst_cdid_ = dData_.GetDustCdid() == null ? new long[0] : dData_.GetDustCdid();
        BattleHandCard handCard_ = null;
        GameObject handObj_ = null;

        // ダスト場へ戻す為の処理
        if (dst_cdid_.Length != 0)
        { // 捨てられたカードが存在する場合はダスト行きを行う
            for (int i = 0; i < dst_cdid_.Length; i++)
            {
                long cdid_ = dst_cdid_[i];
                for (int n = 0; n < dustCardNum; n++)
                {
                    if (dustCard[n] != null)
                    {
                        handCard_ = dustCard[n].GetComponent<BattleHandCard>();
                        if (handCard_.GetCdid() == cdid_)
                        {
                            // A matching dust card on the player side plays the discard animation.
                            // On the enemy side it is simply turned off. Each one is waited for
                            // before the next.
                            if (state_ == 0)
                            {
                                handCard_.SwitchCor(UIControl.HANDCARD_STATE.DUST_HAND_CONNECT_NOT);
                            }
                            else
                            {
                                handCard_.CardOff();
                            }
                            while (true)
                            {
                                if (handCard_.GetCorEnd())
                                {
                                    break;
                                }
                                yield return null;
                            }
                        }
                    }
                }
            }
        }
        yield return new WaitForSeconds(0.2f);
        // デッキから戻す為の処理
        if (hnd_cdid_ != null && hnd_cdid_.Length > 0)
        {
            for (int i = 0; i < hnd_cdid_.Length; i++)
            {// 例外リスト作成までは正常に作動
                BattleData.CARDDATA cData_ = ConnectControl.self.GetBaseCardData(hnd_cdid_[i]);
                handObj_ = CreateCard(dData_.GetUSERID(), cData_, hnd_cdid_.Length - i, false, i, hnd_cdid_.Length);
                handCard_ = handObj_.GetComponent<BattleHandCard>();
                handCard_.SwitchCor(UIControl.HANDCARD_STATE.DRAW);
                for (int n = 0; n < dustCardNum; n++)
                {
                    if (handObj_ != null)
                    {
                        if (dustCard[n] != null)
                        {
                            BattleHandCard dustHandCard_ = dustCard[n].GetComponent<BattleHandCard>();
                            // If the drawn card was shown in a dust slot, the new hand card starts
                            // from that card's world position and scale, and the dust copy is
                            // hidden. The card appears to fly from the selection into the hand.
                            if (dustHandCard_.GetCdid() == hnd_cdid_[i])
                            {
                                handObj_.gameObject.transform.position = dustHandCard_.gameObject.transform.position;
                                handObj_.gameObject.transform.localScale = dustHandCard_.gameObject.transform.localScale;
                                dustHandCard_.CardOff();
                                dustHandCard_.gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
        SortCard();
        UpdateFieldCard();
        // The hand is raised while the new cards finish drawing, then re-laid out. Dust colliders
        // are switched back on once the select-card panel closes.
        uiCotrol.SwitchUI(UIControl.UI_STATE.HANDCARD_IN);
        while (!handCard_.GetCorEnd())
        {
            yield return null;
        }
        for (int i = 0; i < GetHandCard(); i++)
        { // right!!手札に説明枠を出す
            if (hand_[i] != null)
            {
                handCard_ = hand_[i].GetComponent<BattleHandCard>();
                if (handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW) && GetSendCorEnd())
                {
                    handCard_.SwitchCor(UIControl.HANDCARD_STATE.UI_MOVE_LOCAL);
                }
            }
        }
        while (!handCard_.GetCorEnd())
        {
            yield return null;
        }
        uiCotrol.SwitchUI(UIControl.UI_STATE.SELECT_CARD_OUT);
        DustCardAllEnabled(true);
        cor = null;
        yield break;
    }
    #endregion
    #endregion

    /// <summary>
    /// 手札のboxcoliderを操作する
    /// </summary>
    /// <param name="val">If set to <c>true</c> value.</param>
    public void HandCardAllEnabled(bool val)
    {
        // Every occupied slot of both hands must carry a BoxCollider. Switching it off stops the
        // card from receiving touches.
        for( int i = 0; i < userHand.Length; i++ )
        {
            if ( userHand[i] != null )
            {
                userHand[i].GetComponent<BoxCollider>().enabled = val;
            }
        }
        for( int i = 0; i < enemyHand.Length; i++ )
        {
            if ( enemyHand[i] != null )
            {
                enemyHand[i].GetComponent<BoxCollider>().enabled = val;
            }
        }
    }

    /// <summary>
    /// デッキのboxcolliderを操作する
    /// </summary>
    public void DustCardAllEnabled(bool val)
    {
        // The same for the dust slots. HandSelectCard turns them back on when it ends.
        for (int i = 0; i < dustCard.Length; i++)
        {
            if (dustCard[i] != null)
            {
                dustCard[i].GetComponent<BoxCollider>().enabled = val;
            }
        }
    }

    public void UpdateFrame()
    {
        // Only on this client's turn does each player card refresh its frame texture from the
        // shared frame clock.
        if(ConnectControl.self.GetTurnMID())
        {
            GameObject[] hand_=userHand;
            for(int i=0;i<hand_.Length;i++)
            {
                if(hand_[i]!=null)
                {// ゲームのプレイヤースプライトのアニメーション更新
                 //　時間経過して変更された文字を受け取り始める(ソウルバースト中)
                    BattleHandCard handCard_=hand_[i].GetComponent<BattleHandCard>();
                    handCard_.SetFrameTex();
                }
            }
        }
    }

    /// <summary>
    /// ゲームオブジェクトを左から順番に配置構築して並べ替え（左詰め）を行う
    /// null部分は右側に集める
    /// </summary>
    /// <param name="state_">State.</param>
    public void SortCard(ConnectControl.STATUS status_=ConnectControl.STATUS.MAX)
    {
        // Packs USE_NOW cards to the left in their original order. Empty, USE_NOT and CONNECT_WAIT
        // slots are filled from the right. SELECT_NOW cards are never moved, and slots in any
        // other state are left alone.
        int state_=(int)(status_==ConnectControl.STATUS.MAX?ConnectControl.self.GetCommondUser():status_);
        GameObject[] hand_=state_==0?userHand:enemyHand;
        for(int i=0;i<hand_.Length;i++)
        {
            bool swapF_=false;
            if(hand_[i]!=null)
            {
                BattleHandCard card_=hand_[i].GetComponent<BattleHandCard>();
                switch(card_.GetUseState())
                {
                    case BattleData.BATTLECARDDATA.USESTATE.USE_NOW:
                    break;
                    case BattleData.BATTLECARDDATA.USESTATE.USE_NOT:
                    swapF_=true;
                    break;
                    case BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT:
                    swapF_=true;
                    break;
                }
            }
            else
            {
                swapF_=true;
            }
            if(swapF_)
            { // 次の場所を探し出す
                // The scan runs from the right end and swaps at every USE_NOW card it meets,
                // without stopping at the first. [empty, A, B] becomes [B, A, empty] and then [A,
                // B, empty], so the leftmost card ends in the gap and order is kept.
                for(int n=hand_.Length-1;n>i;n--)
                {
                    if(hand_[n]!=null)
                    {
                        BattleHandCard card_=hand_[n].GetComponent<BattleHandCard>();
                        switch(card_.GetUseState())
                        {
                            case BattleData.BATTLECARDDATA.USESTATE.USE_NOW:
                            GameObject change_=hand_[i];
                            hand_[i]=hand_[n];
                            hand_[n]=change_;
                            break;
                            }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 表示させているハンドカードのフィールドのBattleFieldCardのカード情報を更新し
    /// その後ソートを行う。　ソートは終了してから行うこと
    /// </summary>
    public void UpdateFieldCard(ConnectControl.STATUS status_=ConnectControl.STATUS.MAX)
    {
        // Sets each card's leftNum to its slot and the hand count to one past the last USE_NOW or
        // SELECT_NOW slot. Gaps are counted: [A active, B unused, C selected] gives a count of 3.
        // Call it after SortCard so the count matches the packed order.
        int state_=(int)(status_==ConnectControl.STATUS.MAX?ConnectControl.self.GetCommondUser():status_);
        GameObject[] hand_=state_==0?userHand:enemyHand;
        SetHandCard(0,false,status_);
        for(int i=0;i<hand_.Length;i++)
        {
            if(hand_[i]!=null)
            {
                BattleHandCard card_=hand_[i].GetComponent<BattleHandCard>();
                hand_[i].GetComponent<BattleHandCard>().SetLeftNum(i);
                if(card_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW) || card_.GetUse(BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW))
                {
                    SetHandCard(i+1,false,status_);
                }
            }
        }
    }

    /// <summary>
    /// 使用可能カードの数値を取得する
    /// </summary>
    /// <returns>The use count.</returns>
    public int GetUseCount()
    {
        // Counts active player cards whose current texture is marked active.
        int count_=0;
        GameObject[] hand_=userHand;
        for(int i=0;i<hand_.Length;i++)
        {
            if(hand_[i]!=null)
            {
                BattleHandCard handCard_=hand_[i].GetComponent<BattleHandCard>();
                if(handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW) ||handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW))
                {
                    if(handCard_.GetNowTexActive())
                    {
                        count_++;
                    }
                }
            }
        }
        return count_;
    }

    public Vector3[] GetHandCardPos(UIControl.HANDCARD_STATE state,long uMid_,int leftNum,long cdid_=0,int sameNum_=0,int sameLenght_=0)
    {
        // 後ろから数えてどこに配置するかを決める
        int hStatee_=uMid_==ConnectControl.self.GetMiD()?0:1;
        int handCount_=Mathf.Max(0,GetHandCard(hStatee_)-1);
        int checkNum_=Mathf.Max(0,leftNum);
        float moveDiffX_=40.0f;
        float moveStartX_=-20.0f;
        float moveDiffZ_=3.0f;
        float moveStartZ_=moveDiffZ_*handCount_/2;
        GameObject[] hand_=hStatee_==0? userHand:enemyHand;
        Vector3[] vecList_=new Vector3[2];
        float sync_=hStatee_==0?1.0f:-1.0f;
        if(uiCotrol.GetUI_F(UIControl.UI_F.HAND,ConnectControl.STATUS.MAX)
            && hStatee_==0)
        {
            moveDiffX_=100.0f;
            moveStartX_=-50.0f;
            moveDiffZ_=5.0f;
            moveStartZ_=moveDiffZ_*handCount_/2;
        }
        // A one-card hand has an arc length of 0, so 10 is used instead to keep the PingPong
        // length non-zero.
        float standZeroCheck_=moveStartZ_==0?10.0f:moveStartZ_;
        // The x values are centred: five cards (handCount_ 4) at the default spacing give -80+40i,
        // from -80 to 80.
        float posX_=(moveStartX_*handCount_+checkNum_*moveDiffX_)/1;
        // The arc uses PingPong. With five cards startZ is 6, the inputs 6, 9, 12, 15 and 18 fold
        // to 6, 3, 0, 3 and 6, and after negation y is -6, -3, 0, -3, -6. The middle card sits
        // highest, and the enemy's sign flips.
        float posZ_=Mathf.PingPong(moveStartZ_+moveDiffZ_*checkNum_,standZeroCheck_)*-1.0f*sync_;
        Vector3 movePos_=new Vector3(posX_,posZ_,0.0f);
        switch(state)
        {
            case UIControl.HANDCARD_STATE.DRAW_FIRST:
            // The opening draw spreads cards wide and flat. With three cards the gap is
            // 250+100/3≈283.3, giving x of about -283, 0 and 283, from the deck back to a world
            // point scaled by uiScaleX.
            standZeroCheck_=100.0f/(handCount_+1);
            moveDiffX_=250.0f+standZeroCheck_;
            moveStartX_=(handCount_/2.0f)*-moveDiffX_;
            posX_=moveStartX_+checkNum_*moveDiffX_;
            posX_=float.IsNaN(posX_)?0.0f:posX_;
            movePos_=new Vector3(posX_,0.0f,0.0f);
            vecList_[0]=texDeckSleeve[hStatee_].transform.position;
            vecList_[1]=movePos_*uiScaleX;
            break;
            case UIControl.HANDCARD_STATE.DRAW:
            if(uiCotrol.GetUI_F(UIControl.UI_F.CHOICE_UI,ConnectControl.STATUS.MAX) && hStatee_==0)
            {
                posZ_+=-120.0f;
            }
            else if(uiCotrol.GetUI_F(UIControl.UI_F.SELECT_UI,ConnectControl.STATUS.MAX))
            {
                PnlBottomUI pnlBottom_=uiCotrol.GetPnlBottomUI();
                if(!pnlBottom_.GetSelect(PnlSelect.WINDOW.CONNECT_WAIT))
                {
                    posZ_+=-120.0f;
                }
            }
            vecList_[0]=texDeckSleeve[hStatee_].transform.position;
            if(hStatee_==0)
            {
                moveStartX_=-150.0f;
                // The player draw spreads the group across 300 units from w/8-150. For two cards
                // at w=1280 that is x=10 and x=160. A zero group length yields NaN for the first
                // card, which the guard turns into 0.
                moveDiffX_=300.0f/sameLenght_;
                posX_=moveDiffX_*sameNum_+moveStartX_;
                posX_=float.IsNaN(posX_)?0.0f:posX_;
                movePos_=new Vector3(pnl.GetWindowSize().x/8+posX_,0.0f,0.0f);
                vecList_[1]=movePos_*uiScaleX;
            }
            else
            {
                vecList_[1]=wgtCardHolder[hStatee_].transform.position+movePos_*uiScaleX;
            }
            break;
            case UIControl.HANDCARD_STATE.DRAW_OS:
            if(uiCotrol.GetUI_F(UIControl.UI_F.CHOICE_UI,ConnectControl.STATUS.MAX) && hStatee_==0)
            {
                posZ_+=-120.0f;
            }
            else if(uiCotrol.GetUI_F(UIControl.UI_F.SELECT_UI,ConnectControl.STATUS.MAX))
            {
                PnlBottomUI pnlBottom_=uiCotrol.GetPnlBottomUI();
                if(!pnlBottom_.GetSelect(PnlSelect.WINDOW.CONNECT_WAIT))
                {
                    posZ_+=-120.0f;
                }
            }
            movePos_=new Vector3(posX_,posZ_,0.0f);
            switch((ConnectControl.STATUS)(hStatee_))
            {
                case ConnectControl.STATUS.PLAYER:
                // The player DRAW_OS path is all zeros. The enemy card drops 100 units straight
                // down.
                vecList_[0]=Vector3.zero;
                vecList_[1]=Vector3.zero;
                break;
                case ConnectControl.STATUS.ENEMY:
                vecList_[0]=Vector3.zero;
                vecList_[1]=Vector3.down*100.0f;
                break;
            }
            break;
            case UIControl.HANDCARD_STATE.DRAW_DUST:
            // darwのコピー
            handCount_=Mathf.Max(0,GetHandCard(-1,true)-1);	// 1以上の数値を代入する（０より大きい数値）
            if(hStatee_==0)
            {
                moveDiffX_=200.0f;
                moveStartX_=-100.0f;
            }
            else
            {
                moveDiffX_=100.0f;
                moveStartX_=-50.0f;
            }
            posX_=moveStartX_*handCount_+checkNum_*moveDiffX_;
            posX_=float.IsNaN(posX_)?0.0f:posX_;
            movePos_=new Vector3(posX_,0.0f,0.0f);
            vecList_[0]=texDeckSleeve[hStatee_].transform.position;
            if(hStatee_==0)
            {
                vecList_[1]=movePos_*uiScaleX;
            }
            else
            {
                vecList_[1]=wgtDustCardHolder[hStatee_].transform.position+movePos_*uiScaleX;
            }
            break;
            case UIControl.HANDCARD_STATE.UI_MOVE:
            // UI_MOVE uses the default fan relative to the side's holder, in world space.
            standZeroCheck_=moveStartZ_==0?10.0f:moveStartZ_;
            posX_=(moveStartX_*handCount_+checkNum_*moveDiffX_)/1;
            posZ_=Mathf.PingPong(moveStartZ_+moveDiffZ_*checkNum_,standZeroCheck_)*-1.0f*sync_;
            posX_=float.IsNaN(posX_)?0.0f:posX_;
            movePos_=new Vector3(posX_,posZ_,0.0f);
            vecList_[0]=hand_[checkNum_].transform.position;
            vecList_[1]=wgtCardHolder[hStatee_].transform.position+movePos_*uiScaleX;
            break;
            case UIControl.HANDCARD_STATE.UI_SELECT:
            // The selected card goes to a fixed spot near the lower right: (w/2-100, -h/2+150) in
            // panel units, scaled into world space.
            posX_=pnl.GetWindowSize().x/2-100.0f;
            posZ_=-pnl.GetWindowSize().y/2+150.0f;
            movePos_=new Vector3(posX_,posZ_,0.0f);
            vecList_[0]=hand_[checkNum_].transform.position;
            vecList_[1]=movePos_*uiScaleX;
            break;
            case UIControl.HANDCARD_STATE.UI_SELECT_OTHER_LOCAL:
            // Cards pushed aside by a choice or selection keep their fan x and drop 120 units, in
            // local space.
            movePos_+=Vector3.down*120.0f;
            vecList_[0]=hand_[checkNum_].transform.localPosition;
            vecList_[1]=movePos_;
            break;
            case UIControl.HANDCARD_STATE.UI_MOVE_LOCAL:
            bool isMove=false;
            // If a choice is open on the player side, or a selection that is not waiting on the
            // server, the card is laid out as pushed aside.
            if(uiCotrol.GetUI_F(UIControl.UI_F.CHOICE_UI,ConnectControl.STATUS.MAX) && hStatee_==0)
            {
                vecList_=GetHandCardPos(UIControl.HANDCARD_STATE.UI_SELECT_OTHER_LOCAL,uMid_,checkNum_);
            }
            else if(uiCotrol.GetUI_F(UIControl.UI_F.SELECT_UI,ConnectControl.STATUS.MAX))
            {
                PnlBottomUI pnlBottom_=uiCotrol.GetPnlBottomUI();
                if(!pnlBottom_.GetSelect(PnlSelect.WINDOW.CONNECT_WAIT))
                {
                    vecList_=GetHandCardPos(UIControl.HANDCARD_STATE.UI_SELECT_OTHER_LOCAL,uMid_,checkNum_);
                }
                else
                {
                    isMove=true;
                }
            }
            else
            {
                isMove=true;
            }
            if(isMove)
            {
                BattleData.SynchroData sData_=ConnectControl.self.GetSynchroData(ConnectControl.STATUS.ENEMY);
                // 相手のプレイヤーの手札　プレイが重ならないように調整
                if(sData_.GetCdid(BattleData.SynchroData.NUM.NOW)==hand_[checkNum_].GetComponent<BattleBaseCard>().GetCdid())
                {
                    vecList_[0]=hand_[checkNum_].transform.localPosition;
                    vecList_[1]=new Vector3(movePos_.x,hand_[checkNum_].transform.localPosition.y,movePos_.z);
                }else
                {
                    vecList_[0]=hand_[checkNum_].transform.localPosition;
                    vecList_[1]=movePos_;
                }
            }
            break;
            case UIControl.HANDCARD_STATE.UI_CHOICE:
            movePos_=new Vector3(0,0,0);
            vecList_[0]=hand_[checkNum_].transform.position;
            vecList_[1]=movePos_;
            break;
            case UIControl.HANDCARD_STATE.BACK_HAND:
            // Cards returning from the field start at their field card's world position and end at
            // their slot's current position.
            PnlBottomUI pnlBottomHand_=uiCotrol.GetPnlBottomUI();
            BattleFieldCard battleFieldCard=pnlBottomHand_.GetCommondCard_Field(hStatee_,cdid_,false);
            vecList_[0]=battleFieldCard.transform.position;
            vecList_[1]=hand_[checkNum_].transform.position;
            break;
            case UIControl.HANDCARD_STATE.HAND_BACK_DECK:
            PnlBottomUI pnlDeckHand_ = uiCotrol.GetPnlBottomUI();
            BattleHandCard deckHandCard = GetCommondCard(hStatee_, cdid_, BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
            vecList_[0] = deckHandCard.transform.position;
            vecList_[1] = hand_[checkNum_].transform.position;
            break;
            case UIControl.HANDCARD_STATE.UNIT_BACK_DECK:
            PnlBottomUI pnlBottomDeck_ = uiCotrol.GetPnlBottomUI();
            BattleFieldCard deckBattleFieldCard = pnlBottomDeck_.GetCommondCard_Field(hStatee_, cdid_, false);
            vecList_[0] = deckBattleFieldCard.transform.position;
            vecList_[1] = hand_[checkNum_].transform.position;
            break;
            case UIControl.HANDCARD_STATE.BACK_DUST:
            PnlBottomUI pnlBottomDust_=uiCotrol.GetPnlBottomUI();
            BattleFieldCard battleFieldDust_=pnlBottomDust_.GetCommondCard_Field(hStatee_,cdid_,false);
            vecList_[0]=battleFieldDust_.transform.position;
            vecList_[1]=Vector3.zero;
            break;
            case UIControl.HANDCARD_STATE.SUMMON:
            case UIControl.HANDCARD_STATE.SPELL:
            case UIControl.HANDCARD_STATE.TRAP:

            BattleData.PCDATA pData_=ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
            int cardNum_=pData_.GetInt(BattleData.PCDATA.INTGER.USE_CARD_NUM);
            int useSelectNum_=pData_.GetInt(BattleData.PCDATA.INTGER.USE_CARD_SELECT);
            int useNonSelectNum_=pData_.GetInt(BattleData.PCDATA.INTGER.USE_CARD_NON_SELECT);
            // When more than one card is played at once, selected cards gather at (w/2-175,
            // -h/2+175) in the lower right and unselected ones at (-w/2+150, -h/2+200) in the
            // lower left. A lone card stays where it is.
            if(pData_.GetBool(BattleData.PCDATA.BOOL.SELECT_CARD_F,cdid_))
            {// 選択時の処理状態
                posX_=hand_[checkNum_].transform.localPosition.x;
                posZ_=hand_[checkNum_].transform.localPosition.y;
                movePos_ = new Vector3(posX_, posZ_, 0.0f);
                if(useSelectNum_>1)
                {
                    posX_=pnl.GetWindowSize().x/2-175.0f;
                    posZ_=-pnl.GetWindowSize().y/2+175.0f;
                    movePos_=new Vector3(posX_,posZ_,0.0f);
                }
            }
            else
            {// 死に行き場
                posX_=hand_[checkNum_].transform.localPosition.x;
                posZ_=hand_[checkNum_].transform.localPosition.y;	
                movePos_=new Vector3(posX_,posZ_,0.0f);
                if(useNonSelectNum_>1)
                {
                    posX_=-pnl.GetWindowSize().x/2+150.0f;
                    posZ_=-pnl.GetWindowSize().y/2+200.0f;
                    movePos_=new Vector3(posX_,posZ_,0.0f);
                }
            }
            vecList_[0]=hand_[checkNum_].transform.localPosition;
            vecList_[1]=movePos_;
            break;
            case UIControl.HANDCARD_STATE.ENEMY_HAND_IN:
            // Raises the enemy card to y=-40, keeping its fan x.
            vecList_[0]=movePos_;
            vecList_[1]=new Vector3(movePos_.x,-40.0f,movePos_.y);
            break;
            case UIControl.HANDCARD_STATE.ENEMY_HAND_OUT:
            vecList_[0]=hand_[checkNum_].transform.localPosition;
            vecList_[1]=movePos_;
            break;
            case UIControl.HANDCARD_STATE.SELECT_CARD:
          
            // Same spread as DRAW_FIRST, but the number of cards comes from the select-card panel.
            int maxCardSelect_ = pnlSelectCard.GetCount();
            standZeroCheck_ = 100.0f / maxCardSelect_;
            moveDiffX_ = 250.0f + standZeroCheck_;
            moveStartX_ = ((maxCardSelect_ - 1) / 2.0f) * -moveDiffX_;
            posX_ = moveStartX_ + checkNum_ * moveDiffX_;
            posX_ = float.IsNaN(posX_) ? 0.0f : posX_;
            movePos_ = new Vector3(posX_, 0.0f, 0.0f);
            vecList_[0] = texDeckSleeve[hStatee_].transform.position;
            vecList_[1] = movePos_ * uiScaleX;
            break;
        }
        return vecList_;
    }

    public Vector3[] GetHandCardRot(UIControl.HANDCARD_STATE state,long uMid_,int leftNum,int sameNum_=0,int sameLenght_=0)
    {
        // The default tilt in degrees is (count-1)-2·index. Five cards give 4, 2, 0, -2 and -4,
        // mirrored for the enemy. Draw states use the group length and position instead: three
        // cards give 3, 1, -1.
        int handCount_=Mathf.Max(0,GetHandCard()-1);	// 1以上の数値を代入する（０より大きい数値）
        int checkNum_=Mathf.Max(0,leftNum);
        float radianStartZ_=2.0f*handCount_/2;
        float radianDiffZ_=-2.0f;
        int hStatee_=uMid_==ConnectControl.self.GetMiD()?0:1;
        GameObject[] hand_=hStatee_==0? userHand:enemyHand;
        Vector3[] vecList_=new Vector3[2];
        float sync_=hStatee_==0?1.0f:-1.0f;
        float posZ_=radianStartZ_+radianDiffZ_*checkNum_;
        Vector3 moveRot_=new Vector3(0.0f,0.0f,posZ_*sync_);
        switch(state)
        {
            case UIControl.HANDCARD_STATE.DRAW_FIRST:
            case UIControl.HANDCARD_STATE.DRAW:
            case UIControl.HANDCARD_STATE.SELECT_CARD:
            radianStartZ_=2.0f*sameLenght_/2;
            posZ_=radianStartZ_+radianDiffZ_*sameNum_;
            moveRot_=new Vector3(0.0f,0.0f,posZ_*sync_);
            // Draws start from the deck back turned 180° on y, so the card flips face up as it
            // rotates to its tilt.
            vecList_[0]=texDeckSleeve[hStatee_].transform.localRotation.eulerAngles+Vector3.up*180.0f;
            vecList_[1]=moveRot_;
            break;
            case UIControl.HANDCARD_STATE.UI_MOVE:
            case UIControl.HANDCARD_STATE.UI_MOVE_LOCAL:
            // An open choice or selection makes normal re-layouts use the pushed-aside rotation
            // instead.
            if(uiCotrol.GetUI_F(UIControl.UI_F.CHOICE_UI,ConnectControl.STATUS.MAX))
            {
                vecList_=GetHandCardRot(UIControl.HANDCARD_STATE.UI_SELECT_OTHER_LOCAL,uMid_,checkNum_);
            }else if(uiCotrol.GetUI_F(UIControl.UI_F.SELECT_UI,ConnectControl.STATUS.MAX))
            {
                vecList_=GetHandCardRot(UIControl.HANDCARD_STATE.UI_SELECT_OTHER_LOCAL,uMid_,checkNum_);
            }
            else
            {
                vecList_[0]=hand_[checkNum_].transform.localRotation.eulerAngles;
                vecList_[1]=moveRot_;
            }
            break;
            case UIControl.HANDCARD_STATE.DRAW_DUST:
            // DrawDust
            handCount_=Mathf.Max(0,GetHandCard(-1,true)-1);	// 1以上の数値を代入する（０より大きい数値）
            checkNum_=Mathf.Max(0,leftNum);
            radianStartZ_=2.0f*handCount_/2;
            radianDiffZ_=-2.0f;
            posZ_=radianStartZ_+radianDiffZ_*checkNum_;
            moveRot_=new Vector3(0.0f,0.0f,posZ_*sync_);
            vecList_[0]=texDeckSleeve[hStatee_].transform.localRotation.eulerAngles+Vector3.up*180.0f;
            vecList_[1]=moveRot_;
            break;
            case UIControl.HANDCARD_STATE.UI_SELECT_OTHER_LOCAL:
            vecList_[0]=hand_[checkNum_].transform.localRotation.eulerAngles;
            vecList_[1]=moveRot_;
            break;
            case UIControl.HANDCARD_STATE.DRAW_OS:
            case UIControl.HANDCARD_STATE.BACK_HAND:
            case UIControl.HANDCARD_STATE.BACK_DUST:
            case UIControl.HANDCARD_STATE.UI_SELECT:
            case UIControl.HANDCARD_STATE.SUMMON:
            case UIControl.HANDCARD_STATE.SPELL:
            case UIControl.HANDCARD_STATE.TRAP:
            case UIControl.HANDCARD_STATE.UNIT_BACK_DECK:
            // These states turn the card back to no rotation from a 180° flipped start.
            vecList_[0]=hand_[checkNum_].transform.localRotation.eulerAngles+Vector3.up*180.0f;
            vecList_[1]=Vector3.zero;
            break;
        }
        return vecList_;
    }
    public Vector3[] GetHandCardScale(UIControl.HANDCARD_STATE state,long uMid_,int leftNum)
    { // 枚数分、Scaleを取得する。
        // End scales per state. A player draw grows from 0.5 to 2, and the enemy's to 1. A
        // selected card grows to 1.25, an opening player draw to (3.1,3.2,1), and select-card
        // entries to (1.86,1.92,1). Dust states read the start scale from the dust slot.
        int checkNum_=Mathf.Max(0,leftNum);
        int handStatee_=uMid_==ConnectControl.self.GetMiD()?0:1;
        GameObject[] hand_=handStatee_==0?userHand:enemyHand;
        Vector3[] vec3_=new Vector3[2];
        Vector3 vecX1_=Vector3.one;	// 最終的な通常時のサイズ
        switch(state)
        {
            case UIControl.HANDCARD_STATE.DRAW:
            vec3_[0]=Vector3.one/2;
            if(handStatee_==0)
            {
                vec3_[1]=vecX1_*2.0f;
            }
            else
            {
                vec3_[1]=vecX1_*1;
            }
            break;
            case UIControl.HANDCARD_STATE.UI_MOVE:
            case UIControl.HANDCARD_STATE.UI_MOVE_LOCAL:
            case UIControl.HANDCARD_STATE.UI_CHOICE:
            vec3_[0]=hand_[checkNum_].transform.localScale;
            vec3_[1]=vecX1_;
            break;
            case UIControl.HANDCARD_STATE.UI_SELECT:
            vec3_[0]=hand_[checkNum_].transform.localScale;
            vec3_[1]=vecX1_*1.25f;
            break;
            case UIControl.HANDCARD_STATE.DRAW_OS:
            vec3_[0]=hand_[checkNum_].transform.localScale;
            vec3_[1]=vecX1_*3.0f;
            break;
            case UIControl.HANDCARD_STATE.BACK_HAND:
            vecX1_=new Vector3(2.0f,2.0f,1.0f);
            vec3_[0]=hand_[checkNum_].transform.localScale;
            vec3_[1]=vecX1_;
            break;
            case UIControl.HANDCARD_STATE.UI_SELECT_OTHER_LOCAL:
            vec3_[0]=hand_[checkNum_].transform.localScale;
            vec3_[1]=vecX1_;
            break;
            case UIControl.HANDCARD_STATE.DRAW_DUST:
            case UIControl.HANDCARD_STATE.BACK_DUST:
            vecX1_=new Vector3(2.0f,2.0f,1.0f);
            vec3_[0]=dustCard[checkNum_].transform.localScale;
            vec3_[1]=vecX1_;
            break;
            case UIControl.HANDCARD_STATE.SUMMON:
            case UIControl.HANDCARD_STATE.SPELL:
            case UIControl.HANDCARD_STATE.TRAP:
            vec3_[0]=hand_[checkNum_].transform.localScale;
            vec3_[1]=vecX1_;
            break;
            case UIControl.HANDCARD_STATE.DRAW_FIRST:
            if(handStatee_==0)
            {
                vecX1_=new Vector3(3.1f,3.2f,1.0f);
            }
            else
            {
                vecX1_=vecX1_*1.0f;
            }
            vec3_[0]=hand_[checkNum_].transform.localScale;
            vec3_[1]=vecX1_;
            break;
            case UIControl.HANDCARD_STATE.SELECT_CARD:
            vec3_[0]=hand_[checkNum_].transform.localScale;
            vec3_[1] = new Vector3(1.86f, 1.92f, 1.0f);
            break;
        }
        return vec3_;
    }

    /// <summary>
    /// BattleHandCardを新規生成する
    /// </summary>
    /// <returns>The battle hand card.</returns>
    public GameObject CreateCard(long mid_,BattleData.CARDDATA cData_,int maxNum=0,bool dust_=false,int sameNum_=0,int sameLength_=0)
    {
        // The side comes from the current command user, not from mid_. A dust card goes into the
        // dust slots under the dust holder.
        int state_=(int)ConnectControl.self.GetCommondUser();
        GameObject obj_=null;
        GameObject[] hand_=state_==0?userHand:enemyHand;
        GameObject parObj_=SetHandParent((ConnectControl.STATUS)state_).gameObject;
        if(dust_)
        {
            hand_=dustCard;
            parObj_=SetHandParent((ConnectControl.STATUS)state_,BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT).gameObject;
        }
        // Takes the first slot that is empty (cloning the template) or holds a USE_NOT card
        // (reusing and re-parenting it). The card is initialised with that slot index and the
        // count set to slot plus maxNum. Returns null when every slot is busy.
        for(int i=0;i<hand_.Length;i++)
        {
            BattleHandCard handCard_;
            int onceTurn_=ConnectControl.self.GetTurnCount();
            BattleData.BATTLECARDDATA bcData_=new BattleData.BATTLECARDDATA(mid_,0,0,i,true,0,BattleData.BATTLECARDDATA.PLACESTATE.HAND,sameNum_,sameLength_);
            if(hand_[i]==null)
            {
                hand_[i]=NGUITools.AddChild(parObj_,cardBase);
                handCard_=hand_[i].GetComponent<BattleHandCard>();
                handCard_.Init(uiCotrol,GetComponent<PnlCenterUI>(),cData_,bcData_);
                SetHandCard(i+maxNum,dust_);
                return hand_[i];
            }
            handCard_=hand_[i].GetComponent<BattleHandCard>();
            if(handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOT))
            {
                handCard_.transform.SetParent(parObj_.transform);
                handCard_.Init(uiCotrol,GetComponent<PnlCenterUI>(),cData_,bcData_);
                SetHandCard(i+maxNum,dust_);
                return hand_[i];
            }
        }
        return obj_;
    }



    /// <summary>
    /// ゲーム内のカードの枚数を取得する(num_=-1で全部の値を取得する)
    /// </summary>
    /// <returns>The hand card.</returns>
    /// <param name="player">Player.</param>
    public int GetHandCard(int num_=-1,bool dust_=false)
    {
        // -1 means the current command user. Asking for dust ignores the side and returns the
        // single dust count.
        int num=num_==-1? (int)ConnectControl.self.GetCommondUser():(int)num_;
        int handNum_=0;
        handNum_=!dust_?handCardNum[num]:dustCardNum;
        return handNum_;
    }

    /// <summary>
    /// カードの数をinputにして修正する。上書きが可能。
    /// </summary>
    /// <param name="add_">Add.</param>
    /// <param name="player_">If set to <c>true</c> player.</param>
    public void SetHandCard(int check_,bool dust_=false,ConnectControl.STATUS status_=ConnectControl.STATUS.MAX)
    {
        // Overwrites the count, never adds. MAX resolves to the current command user, and the dust
        // flag redirects the write to dustCardNum.
        int state_=(int)(status_==ConnectControl.STATUS.MAX?ConnectControl.self.GetCommondUser():status_);
        if(!dust_)
        {
            handCardNum[state_]=check_;
        }
        else
        {
            dustCardNum=check_;
        }
    }

    /// <summary>
    /// フレームに使用するマテリアルを取得する
    /// </summary>
    /// <returns>The frame mat.</returns>
    public Material GetFrameMat(TEX_STATE state_,Texture tex_=null)
    {
        // Returns the material InitMat built for that state.
        return baseMat[(int)state_];
    }

    /// <summary>
    /// Eased or linear phase of the one-second frame cycle kept by FrameStart.
    /// </summary>
    public float GetFrameRate(bool easing_=true)
    {
        float rate=easing_?frameRateEasing_:frameRate_;
        return rate;
    }

    /// <summary>
    /// Asks the mulligan panel whether the given window state is reached.
    /// </summary>
    public bool GetMulligun(PnlMulligun.WINDOW state_)
    {
        bool val=pnlMulligun.GetWindowF(state_);
        return val;
    }

    /// <summary>
    /// Index lookup with bounds checking. It returns the card only when it is USE_NOW or
    /// SELECT_NOW, and null for empty, out-of-range or other slots.
    /// </summary>
    public BattleHandCard GetBattleHandCard(ConnectControl.STATUS status_,int count_)
    {
        BattleHandCard battleHand_=null;
        GameObject[] hands_=(int)status_==0?userHand:enemyHand;
        if(hands_.Length>count_ && count_>=0)
        {
            if(hands_[count_]!=null)
            {
                BattleHandCard handCard_=hands_[count_].GetComponent<BattleHandCard>();
                if(handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW)|| handCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW))
                {
                    battleHand_=handCard_;
                }
            }
        }
        return battleHand_;
    }

    /// <summary>
    /// カードデータから一枚のカードを特定する
    /// </summary>
    public BattleHandCard GetBattleHandCard(ConnectControl.STATUS status_,long cdid_)
    {
        // Returns the first USE_NOW card of that side with the given id, or null.
        BattleHandCard battleHand_=null;
        GameObject[] handCards_=(int)status_==0?userHand:enemyHand;
        for(int i=0;i<handCards_.Length;i++)
        {
            if(handCards_[i]!=null)
            {
                BattleHandCard ret_=handCards_[i].GetComponent<BattleHandCard>();
                if(ret_.GetCdid()==cdid_ && ret_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW))
                {
                    battleHand_=ret_;
                    break;
                }
            }
        }
        return battleHand_;
    }
    /// <summary>
    /// カードの使用状態に応じてカードをゲット
    /// </summary>
    /// <returns>The commond card.</returns>
    /// <param name="state_">State.</param>
    /// <param name="cdid_">Cdid.</param>
    /// <param name="useState_">Use state.</param>
    public BattleHandCard GetCommondCard(int state_,long cdid_,BattleData.BATTLECARDDATA.USESTATE useState_=BattleData.BATTLECARDDATA.USESTATE.USE_NOW)
    {
        // Returns the first card of that side whose use state equals useState_ and whose id
        // matches. Cards in the four listed states that fail either test are skipped.
        GameObject[] hand_=state_==0?userHand:enemyHand;
        BattleHandCard retCard_=null;
        for(int i=0;i<hand_.Length;i++)
        {
            if(hand_[i]!=null)
            {
                retCard_=hand_[i].GetComponent<BattleHandCard>();
                switch(retCard_.GetUseState())
                {
                    case BattleData.BATTLECARDDATA.USESTATE.USE_NOW:
                    case BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW:
                    case BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT:
                    case BattleData.BATTLECARDDATA.USESTATE.USE_NOT:
                    if(useState_==retCard_.GetUseState())
                    {
                        if(retCard_.GetCdid()!=cdid_)
                        {
                            retCard_=null;
                        }
                    }
                    else
                    {
                        retCard_=null;
                    }
                    break;
                }
                if(retCard_!=null)
                {
                    break;
                }
            }
        }
        return retCard_;
    }

    public void UpdateMemory(BattleData.MemoryData mem_,int state_,bool Oh_=false)
    {
        // Animates a memory change for one side. The label "current/max" is parsed as single
        // digits, so "3/5" gives 3 and 5. The command then gives new values and deltas, and pips
        // are switched on or off from the deltas.
        BattleData.PCDATA pData_=ConnectControl.self.GetPcData((ConnectControl.STATUS)state_);
        MemoryParts[] memoryUI_=state_==0?memoryParts_User:memoryParts_Enemy;
        string lbl_=lblMemory[state_].text;
        int nowCur_=int.Parse(lbl_[0].ToString());
        int nowMax_=int.Parse(lbl_[2].ToString());
        int charge_=0;
        int addMax_=0;
        int aftCur_=int.Parse(lbl_[0].ToString());
        int aftMax_=int.Parse(lbl_[2].ToString());
        int breakCount_=0;
        int breakMax_=0;
        MemoryParts[] memoryParts_=state_==0?memoryParts_User:memoryParts_Enemy;
        bool soundF_=false;
        bool chargeNum_=false;
        bool limitSet_=false;
        bool downUi_=false;
        if(mem_!=null)
        {
            charge_=mem_.GetCurCharge();
            addMax_=mem_.GetMaxCharge();
            switch(mem_.GetCommond())
            {
                case ConnectControl.COMMOND.MEMORY_ADD:
                    // An add raises both values by the command amounts. If the player's current
                    // then exceeds max, limitSet_ lights pips up to the current value instead of
                    // the max.
                    aftCur_=nowCur_+charge_;
                    charge_=aftCur_-nowCur_;
                    aftMax_=nowMax_+addMax_;
                    addMax_=aftMax_-nowMax_;
                    if(aftCur_>aftMax_ && state_==0)
                    {
                        limitSet_=true;
                    }
                    break;
                case ConnectControl.COMMOND.MEMORY_SUBTRACT:
                    aftCur_=nowCur_-charge_;
                    charge_=aftCur_-nowCur_;
                    aftMax_=nowMax_-addMax_;
                    addMax_=aftMax_-nowMax_;
                    // A subtract keeps max when a MEMORY_SET is queued for this user. It changes
                    // nothing when a MEMORY_BREAK is queued. Otherwise a player who was over max
                    // gets the collapse animation from the old current down to the new max.
                    if(ConnectControl.self.GetCommondUserCardData(ConnectControl.COMMOND.MEMORY_SET))
                    {
                        addMax_=0;
                    }
                    if(ConnectControl.self.GetCommondUserCardData(ConnectControl.COMMOND.MEMORY_BREAK))
                    {
                        charge_=0;
                        addMax_=0;
                    }
                    else
                    {
                            if(nowCur_>nowMax_ && state_==0)
                            {
                            breakCount_=nowCur_;
                            breakMax_=aftMax_;
                            downUi_=true;
                            chargeNum_=true;
                            }
                    }
                    ConnectControl.self.DeleteSaveCostList(new BattleData.SaveCostData(0),1);
                    break;
                case ConnectControl.COMMOND.MEMORY_CHARGE:
                    // A charge sets current directly from the command, leaving max alone.
                    charge_=mem_.GetMemCur();
                    aftCur_=charge_;
                    charge_=aftCur_-nowCur_;
                    ConnectControl.self.DeleteSaveCostList(new BattleData.SaveCostData(0),1);
                    break;
                case ConnectControl.COMMOND.MEMORY_BREAK:
                    // Break and set take both values as absolute numbers from the command. A break
                    // from over-max collapses from the old current down to the new current.
                    aftCur_=charge_;
                    charge_=aftCur_-nowCur_;
                    aftMax_=addMax_;
                    addMax_=aftMax_-nowMax_;
                    if(nowCur_>nowMax_ && state_==0)
                    {
                        breakCount_=nowCur_;
                        breakMax_=aftCur_;
                        downUi_=true;
                    }
                    break;
                case ConnectControl.COMMOND.MEMORY_SET:
                    aftCur_=charge_;
                    charge_=aftCur_-nowCur_;
                    aftMax_=addMax_;
                    addMax_=aftMax_-nowMax_;
                    chargeNum_=true;
                    break;
            }
        }
        if(charge_!=0 || addMax_!=0)
        {
            if(charge_!=0 && addMax_!=0)
            {
                // The label is rewritten only for the values that changed. For example, "5/5"
                // minus 2 current becomes "3/5".
                lblMemory[state_].text=aftCur_.ToString()+"/"+aftMax_.ToString();
            }else if(charge_!=0)
            {
                lblMemory[state_].text=aftCur_.ToString()+"/"+nowMax_.ToString();
            }else if(addMax_!=0)
            {
                lblMemory[state_].text=nowCur_.ToString()+"/"+aftMax_.ToString();
            }
            // A drop in the enemy's max plays the STATUS_007 effect once on its memory part,
            // instead of changing any pips.
            if(state_ == 1 && addMax_ < 0 && aftMax_ != 0)
            {// エネミーはオーバーヒートは内部のみで解決
                addMax_=0;
                if(!chargeNum_)
                {
                    chargeNum_=true;
                    EffectData eData_=new EffectData(TCGCommon.EFFECT_ID.STATUS_007,EffectControl.EFFECTTARGET.PLAYER_UNIT,memoryParts_Enemy[0].gameObject,memoryParts_Enemy[0].gameObject,null);
                    EffectBase eBase_=EffectControl.self.StartEffect(eData_,true);
                }
            }
            if(addMax_>0 || limitSet_)
            {// 上限状況を変化させる
                if(limitSet_)
                {
                    // Pips from 0 up to the new max (or the new current when over the limit) are
                    // switched to IN_MAX. soundF_ is passed into and returned from each call.
                    for(int i=0;i<Mathf.Min(memoryUI_.Length,aftCur_);i++)
                    {
                         soundF_=memoryParts_[i].SwitchState(MemoryParts.STATE.IN_MAX,soundF_);
                    }
                }
                else
                {
                    for(int i=0;i<Mathf.Min(memoryParts_.Length,aftMax_);i++)
                    {
                        soundF_=memoryParts_[i].SwitchState(MemoryParts.STATE.IN_MAX,soundF_);
                    }
                }
            }
            else if(addMax_<0 || downUi_)
            {// 上限状況を変化させたいが、減るケースなので、特例を設ける
                if(downUi_)
                {
                    // Collapsing pips are switched from the top down, from the old value to the
                    // new floor, each clamped to the pip range.
                    for(int i=Mathf.Min(breakCount_,memoryParts_.Length-1);i>=Mathf.Max(0,breakMax_);i--)
                    {
                        soundF_=memoryParts_[i].SwitchState(MemoryParts.STATE.OUT_MAX,soundF_,chargeNum_);
                    }
                }
                else
                {
                    for(int i=Mathf.Min(nowMax_,memoryParts_.Length-1);i>=Mathf.Max(0,aftMax_);i--)
                    {
                        soundF_=memoryParts_[i].SwitchState(MemoryParts.STATE.OUT_MAX,soundF_,chargeNum_);
                    }
                }
            }
            // A positive charge plays the charge sound once, unless a pip already reported playing
            // one, and lights pips 0 up to the new current minus 1.
            if(charge_>0)
            {
                if(!soundF_)
                {
                    soundF_=true;
                    ConnectControl.self.StartSe(SoundConfig.SE_Type.MEMORY_CHARGE);
                }
                for(int i=0;i<Mathf.Min(memoryParts_.Length,aftCur_);i++)
                {
                    soundF_=memoryParts_[i].SwitchState(MemoryParts.STATE.IN,soundF_);
                }


            }else if(charge_<0)
            { //  UPはなくcharge又はbreakから選ぶ
                // A negative charge darkens pips from the old current down to the new one. From
                // "5/5" to 3, pips 5, 4 and 3 are switched.
                for(int i=Mathf.Min(nowCur_,memoryParts_.Length-1);i>=Mathf.Max(0,aftCur_);i--)
                {
                    soundF_=memoryParts_[i].SwitchState(MemoryParts.STATE.OUT,soundF_);
                }
            }
        }
    }
    /// <summary>
    /// カードの親を特定する処理を行う
    /// </summary>
    /// <returns>The parent.</returns>
    public Transform SetHandParent(ConnectControl.STATUS status_=ConnectControl.STATUS.PLAYER,BattleData.BATTLECARDDATA.USESTATE state_=BattleData.BATTLECARDDATA.USESTATE.USE_NOW)
    {
        // CONNECT_WAIT cards hang under the dust holder, and USE_NOW or USE_NOT cards under the
        // hand holder. Any other state returns null.
        Transform tran_=null;
        switch(state_)
        {
            case BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT:
            tran_=wgtDustCardHolder[(int)status_].transform;
            break;
            case BattleData.BATTLECARDDATA.USESTATE.USE_NOW:
            case BattleData.BATTLECARDDATA.USESTATE.USE_NOT:
            tran_=wgtCardHolder[(int)status_].transform;
            break;
        }
        return tran_;
    }

    /// <summary>
    //対象色設定タイプ
    //  playerのみ(参照カウント省略のため)使用
    /// </summary>
    /// <param name="status_">Status m.</param>
    /// <param name="colorState_">Color state m.</param>
    /// <param name="userFrame_">User frame m.</param>
    /// <param name="enemyFrame_">Enemy frame m.</param>
    public void SetColorStateUpdate(ConnectControl.STATUS status_,UIControl.COLORSTATE colorState_,SPR_USER_FRAME userFrame_=SPR_USER_FRAME.MAX,SPR_ENEMY_FRAME enemyFrame_=SPR_ENEMY_FRAME.MAX)
    {
        // A frame of MAX applies the colour to every frame of that side. A side of MAX applies it
        // to every frame of both sides, one entry at a time.
        switch(status_)
        {
            case ConnectControl.STATUS.PLAYER:
            if(userFrame_==SPR_USER_FRAME.MAX)
            {
                for(int i=0;i<isUserColorState_.Length;i++)
                {
                    SetColorStateUpdate(ConnectControl.STATUS.PLAYER,colorState_,(SPR_USER_FRAME)(i));
                }
            }
            else
            {
                isUserColorState_[(int)(userFrame_)]=colorState_;
            }
            break;
            case ConnectControl.STATUS.ENEMY:
            if(enemyFrame_==SPR_ENEMY_FRAME.MAX)
            {
                for(int i=0;i<isEnemyColorState_.Length;i++)
                {
                    SetColorStateUpdate(ConnectControl.STATUS.ENEMY,colorState_,SPR_USER_FRAME.MAX,(SPR_ENEMY_FRAME)(i));
                }
            }
            else
            {
                isEnemyColorState_[(int)(enemyFrame_)]=colorState_;
            }
            break;
            case ConnectControl.STATUS.MAX:
            for(int i=0;i<isUserColorState_.Length;i++)
            {
                SetColorStateUpdate(ConnectControl.STATUS.PLAYER,colorState_,(SPR_USER_FRAME)(i));
            }
            for(int i=0;i<isEnemyColorState_.Length;i++)
            {
                SetColorStateUpdate(ConnectControl.STATUS.ENEMY,colorState_,SPR_USER_FRAME.MAX,(SPR_ENEMY_FRAME)(i));
            }
            break;
        }
    }


    /// <summary>
    /// 各PNL単位で色を状態を聞くやつ
    /// playerで使用するので、プレイヤーに使用する
    /// </summary>
    /// <returns>The color state.</returns>
    /// <param name="userFrame_">User frame m.</param>
    public UIControl.COLORSTATE GetColorStateUpdate(ConnectControl.STATUS status_,SPR_USER_FRAME userFrame_=SPR_USER_FRAME.MAX,SPR_ENEMY_FRAME enemyFrame_=SPR_ENEMY_FRAME.MAX)
    {
        // Needs a real frame index for the side asked about, since MAX would fall outside the
        // arrays. Any other side returns COLORSTATE.MAX.
        UIControl.COLORSTATE state_=UIControl.COLORSTATE.MAX;
        switch(status_)
        {
            case ConnectControl.STATUS.PLAYER:
            state_=isUserColorState_[(int)(userFrame_)];
            break;
            case ConnectControl.STATUS.ENEMY:
            state_=isEnemyColorState_[(int)(enemyFrame_)];
            break;
        }
        return state_;
    }

    /// <summary>
    /// UIControl側でPhase名を取得して、PhaseのUIを更新する。
    /// </summary>
    public void SetPhaseLbl(TCGCommon.PHASE phase_)
    {
        string text_=string.Empty;// たまに地球最速が望むため、Labelが更新前が表示される可能性があるので、初期化を行う
        string phaseName="\nPHASE";
        switch(phase_)
        {
            case TCGCommon.PHASE.BEGIN:
            text_="PHASE";
            phaseName=string.Empty;
            break;
            case TCGCommon.PHASE.MULLIGUN:
            text_="MULIIGUN";
            break;
            case TCGCommon.PHASE.CHARGE:
            text_="CHARGE";
            break;
            case TCGCommon.PHASE.DRAW:
            text_="DRAW";
            break;
            case TCGCommon.PHASE.REBOOT:
            text_="REBOOT";
            break;
            case TCGCommon.PHASE.MAIN:
            text_="MAIN";
            break;
            case TCGCommon.PHASE.ENEMY:
            text_="ENEMY";
            break;
        }
    }

    /// <summary>
    /// オーバーヒート使用可能かどうか判断を行う
    /// </summary>
    public void CheckOverHeat(ConnectControl.STATUS status_=ConnectControl.STATUS.MAX)
    {
        // Re-checks whether overheat is available for a side. In NONE it becomes USE_OK as soon as
        // one active card costs no more than max memory. USE_WAS retracts the overheat panel
        // (player) or hides its sprite (enemy). The frames and memory pip names are refreshed at
        // the end.
        ConnectControl.STATUS state_=status_==ConnectControl.STATUS.MAX?ConnectControl.self.GetCommondUser():status_;
        UIControl.UI_STATE frameState_=((int)state_==0)?UIControl.UI_STATE.OVERHEAT_IN:UIControl.UI_STATE.OVERHEAT_IN;
        BattleData.PCDATA pData_=ConnectControl.self.GetPcData(state_);
        int memMax=pData_.GetInt(BattleData.PCDATA.INTGER.MEMORY_MAX);

        int oh_=pData_.GetInt(BattleData.PCDATA.INTGER.OVER_HEAT_USE);//オーバーヒート実行確認
        int state=(int)state_;
        switch((BattleData.PCDATA.SPECIALSTATE)(oh_))
        {
            case BattleData.PCDATA.SPECIALSTATE.NONE:
                GameObject[] objList_=(int)state_==0?userHand:enemyHand;

                for(int i=0;i<GetHandCard();i++)
                {
                    if(objList_[i]!=null)
                    {// 使用可能カードか枠外の手札（キャンセルした場合も？）
                        BattleHandCard bhCard_=objList_[i].GetComponent<BattleHandCard>();
                        if(bhCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW)||
                        bhCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW))
                        {
                            BattleData.CARDDATA cData_=bhCard_.GetCardData();
                            int cost_=cData_.GetNow(BattleData.STATUS_UPDATE.COST);
                            // The break only leaves the card loop, so USE_OK is set once, for the
                            // first affordable card.
                            if(memMax>=cost_)
                            {// 必要条件を満たした
                                ConnectControl.self.SetSpecailState(state,(int)(BattleData.PCDATA.SPECIALSTATE.USE_OK));
                            break;
                            }
                        }
                    }
                }
            break;
            case BattleData.PCDATA.SPECIALSTATE.USE_OK:
            case BattleData.PCDATA.SPECIALSTATE.SELECT_SLIDE:
            case BattleData.PCDATA.SPECIALSTATE.SELECT_PUSH:
                // -- OHフレームを使用可能状態に変更する --
                ConnectControl.self.SetSpecailState(state,oh_);
            break;
            case BattleData.PCDATA.SPECIALSTATE.USE_WAS:
                if((int)state_==0)
                {
                    uiCotrol.SwitchUI(UIControl.UI_STATE.OVERHEAT_OUT);
                }
                else
                {
                    sprEnemyUI[(int)(SPR_ENEMY_UI.UI_OH)].gameObject.SetActive(false);
                }
            break;
        }
        uiCotrol.UpdateFrame(UIControl.UI.CENTER);
        UpdateUserOh();
    }

    /// <summary>
    /// ソウルバーストの状態をチェックし
    /// 一つでも使用されたら状態を終了させる。
    /// </summary>
    public void CheckSoulBurst()
    {
        // Both soul burst panels check whether their gauge has been used.
        pnlSoulBurst[0].CheckUsePon();
        pnlSoulBurst[1].CheckUsePon();
    }

    /// <summary>
    /// Every player memory pip refreshes its sprite name after an overheat check.
    /// </summary>
    void UpdateUserOh()
    {
        for(int i=0;i<memoryParts_User.Length;i++)
        {
            memoryParts_User[i].UpdateName();
        }
    }

    /// <summary>
    /// パニプレコンポーネント１で選ばれた選択をプニパレ3に送る
    /// </summary>
    /// <param name="state_">State.</param>
    public bool GetSelect(PnlChoice.CHOICESTATE state_)
    {
        // Asks the choice panel whether the given window state is reached.
        bool val=false;
        val=pnlChoice.GetWindowF(state_);
        return val;
    }





    #region UIButton処理
    /// <summary>
    /// Android_back使用
    /// </summary>
    public void OnClickDummy()
    {
    }

    /// <summary>
    /// In a tutorial the back button opens a caution dialog instead of the menu. Otherwise the menu
    /// opens only if it is not already open.
    /// </summary>
    public void OnClickOption()
    {
        if(ConnectControl.self.isTutorial())
		{
			uiCotrol.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN,PnlBattleCaution_Dialog.MAINSTATUS.TUTORIAL);
			return;
		}

        if(!uiCotrol.GetUI_F(UIControl.UI_F.MENU_UI,ConnectControl.STATUS.MAX))
        {
            uiCotrol.SwitchUI(UIControl.UI_STATE.MENU_IN);
            ConnectControl.self.StartSe(SoundConfig.SE_Type.OK);
        }
    }

    #region デッキ系

    /// <summary>
    /// デッキリストをみます
    /// </summary>
    public void OnPress_PlayerDeck()
    {
        // The deck list opens on press and closes on release. Each handler checks the open flag
        // first, so a repeated press or release does nothing.
        string name_=UIEventTrigger.current.name;
        string log_="OnPress_PlayerDeck::NAME::"+name_;
        if(!uiCotrol.GetUI_F(UIControl.UI_F.DECK_PLAYER,ConnectControl.STATUS.PLAYER))
        {
            log_+="::OK";
            uiCotrol.SwitchUI(UIControl.UI_STATE.DECK_IN,ConnectControl.STATUS.PLAYER);
            ConnectControl.self.StartSe(SoundConfig.SE_Type.OK);
        }
        log_+="::END";
        TCGCommon.BattleDebugLog(log_);
    }


    /// <summary>
    /// デッキリストをみます
    /// </summary>
    public void OnPress_EnemyDeck()
    {
        string name_=UIEventTrigger.current.name;
        string log_="OnPress_EnemyDeck::NAME::"+name_;
        if(!uiCotrol.GetUI_F(UIControl.UI_F.DECK_ENEMY,ConnectControl.STATUS.ENEMY))
        {
            log_+="::OK";
            uiCotrol.SwitchUI(UIControl.UI_STATE.DECK_IN,ConnectControl.STATUS.ENEMY);
            ConnectControl.self.StartSe(SoundConfig.SE_Type.OK);
        }
        log_+="::END";
        TCGCommon.BattleDebugLog(log_);
    }

    /// <summary>
    /// デッキリストをみます
    /// </summary>
    public void OnRelease_PlayerDeck()
    {
        // Closes the player deck list only if it is showing.
        string name_=UIEventTrigger.current.name;
        string log_="OnRelease_PlayerDeck::NAME::"+name_;
        if(uiCotrol.GetUI_F(UIControl.UI_F.DECK_PLAYER,ConnectControl.STATUS.PLAYER))
        {
            log_+="::OK";
            uiCotrol.SwitchUI(UIControl.UI_STATE.DECK_OUT,ConnectControl.STATUS.PLAYER);
            ConnectControl.self.StartSe(SoundConfig.SE_Type.WINDOW_CLOSE);
        }
        log_+="::END";
        TCGCommon.BattleDebugLog(log_);
    }

    /// <summary>
    /// デッキリストをみます
    /// </summary>
    public void OnRelease_EnemyDeck()
    {
        string name_=UIEventTrigger.current.name;
        string log_="OnRelease_EnemyDeck::NAME::"+name_;
        if(uiCotrol.GetUI_F(UIControl.UI_F.DECK_ENEMY,ConnectControl.STATUS.ENEMY))
        {
            log_+="::OK";
            uiCotrol.SwitchUI(UIControl.UI_STATE.DECK_OUT,ConnectControl.STATUS.ENEMY);
            ConnectControl.self.StartSe(SoundConfig.SE_Type.WINDOW_CLOSE);
        }
        log_+="::END";
        TCGCommon.BattleDebugLog(log_);
    }
    #endregion
    #region ユーザー情報系
    /// <summary>
    /// ユーザーパーツ上にカーソルを持っていく
    /// </summary>
    public void OnHoverOver_UserInfo()
    {

        // Dispatches on the name of the object that raised the event, so the scene objects must be
        // named exactly "SprPlate_User" and "SprPlate_Enemy".
        string name_=UIEventTrigger.current.name;
        TCGCommon.BattleDebugLog("OnHoverOver_UserInfo::NAME::"+name_);
        switch(name_)
        {
            case "SprPlate_User":
            if(!uiCotrol.GetUI_F(UIControl.UI_F.INFO_PLAYER,ConnectControl.STATUS.PLAYER))
            {
                uiCotrol.SwitchUI(UIControl.UI_STATE.USER_IN,ConnectControl.STATUS.PLAYER);
                ConnectControl.self.StartSe(SoundConfig.SE_Type.OK);
            }
            break;
            case "SprPlate_Enemy":
            if(!uiCotrol.GetUI_F(UIControl.UI_F.INFO_ENEMY,ConnectControl.STATUS.ENEMY))
            {
                uiCotrol.SwitchUI(UIControl.UI_STATE.USER_IN,ConnectControl.STATUS.ENEMY);
                ConnectControl.self.StartSe(SoundConfig.SE_Type.OK);
            }
            break;
        }
    }

    /// <summary>
    /// ユーザーパーツからカーソルを離す
    /// </summary>
    public void OnHoverOut_UserInfo()
    {
        // Closes the hovered side's info panel if it is open, again keyed by object name.
        string name_=UIEventTrigger.current.name;

        TCGCommon.BattleDebugLog("OnHoverOut_UserInfo::NAME::"+name_);

        switch(name_)
        {
            case "SprPlate_User":
            if(uiCotrol.GetUI_F(UIControl.UI_F.INFO_PLAYER,ConnectControl.STATUS.PLAYER))
            {
                uiCotrol.SwitchUI(UIControl.UI_STATE.USER_OUT,ConnectControl.STATUS.PLAYER);
                ConnectControl.self.StartSe(SoundConfig.SE_Type.WINDOW_CLOSE);
            }
            break;
            case "SprPlate_Enemy":
            if(uiCotrol.GetUI_F(UIControl.UI_F.INFO_ENEMY,ConnectControl.STATUS.ENEMY))
            {
                uiCotrol.SwitchUI(UIControl.UI_STATE.USER_OUT,ConnectControl.STATUS.ENEMY);
                ConnectControl.self.StartSe(SoundConfig.SE_Type.WINDOW_CLOSE);
            }
            break;
        }
        // In a debug build, leaving the plate also toggles the API debug overlay, except in
        // tutorials and the listed debug game types.
        if(Debug.isDebugBuild)
        {
            switch(ConnectControl.self.GetGameType())
            {
                case TCGCommon.GAMETYPE.TUTORIAL_01:
                case TCGCommon.GAMETYPE.TUTORIAL_02:
                case TCGCommon.GAMETYPE.TUTORIAL_03:
                case TCGCommon.GAMETYPE.TUTORIAL_04:
                case TCGCommon.GAMETYPE.TUTORIAL_05:
                case TCGCommon.GAMETYPE.DEBUG_QUARATOR_PRACTICE:
                case TCGCommon.GAMETYPE.DEBUG_QUARATOR_CASUAL:
                case TCGCommon.GAMETYPE.DEBUG_QUARATOR_RANK:
                case TCGCommon.GAMETYPE.DEBUG_QUARATOR_ARENA:
                break;
                default:
                DebugControl.self.SwitchONGUI(DebugControl.DEBUG.DRAW_API);
                break;
            }
        }
    }
    #endregion
    #region ユーザーステータス表示系
    /// <summary>
    /// ユーザーParameter参照
    /// </summary>
    public void OnPressIn_UserStateInfo()
    {
        // Status info opens only if it is not already open and the side's recover effect exists
        // and has finished moving. Before BattleRecover_In has run, a press does nothing.
        string name_=UIEventTrigger.current.name;
        TCGCommon.BattleDebugLog("OnOPressIn_UserStateInfo::NAME::"+name_);

        ConnectControl.STATUS state_=ConnectControl.STATUS.MAX;
        bool ok_=false;

        switch(name_)
        {
            case "WgtState_User":
            state_=ConnectControl.STATUS.PLAYER;
            if(!uiCotrol.GetUI_F(UIControl.UI_F.STATUS_INFO_PLAYER,state_))
            {
                if(recoverEffect[(int)(state_)]!=null)
                {
                    if(recoverEffect[(int)(state_)].GetComponent<Eff_Sta_023>().GetMoveEnd())
                    {
                        ok_=true;
                    }
                }
            }
            break;
            case "WgtState_Enemy":
            state_=ConnectControl.STATUS.ENEMY;
            if(!uiCotrol.GetUI_F(UIControl.UI_F.STATUS_INFO_ENEMY,state_))
            {
                if(recoverEffect[(int)(state_)]!=null)
                {
                    if(recoverEffect[(int)(state_)].GetComponent<Eff_Sta_023>().GetMoveEnd())
                    {
                        ok_=true;
                    }
                }
            }
            break;
        }
        if(ok_)
        {
            uiCotrol.SwitchUI(UIControl.UI_STATE.USER_INFO_IN,state_);
            ConnectControl.self.StartSe(SoundConfig.SE_Type.OK);
        }
    }

    /// <summary>
    /// ユーザーParameter参照を終了する
    /// </summary>
    public void OnPressOut_UserStateInfo()
    {
        // Closes the status info for the named side if it is showing.
        string name_=UIEventTrigger.current.name;
        TCGCommon.BattleDebugLog("OnPressOut_UserStateInfo::NAME::"+name_);
        ConnectControl.STATUS state_=ConnectControl.STATUS.MAX;
        bool ok_=false;
        switch(name_)
        {
            case "WgtState_User":
            state_=ConnectControl.STATUS.PLAYER;
            if(uiCotrol.GetUI_F(UIControl.UI_F.STATUS_INFO_PLAYER,state_))
            {
                ok_=true;
            }
            break;
            case "WgtState_Enemy":
            state_=ConnectControl.STATUS.ENEMY;
            if(uiCotrol.GetUI_F(UIControl.UI_F.STATUS_INFO_ENEMY,state_))
            {
                ok_=true;
            }
            break;
        }
        if(ok_)
        {
            uiCotrol.SwitchUI(UIControl.UI_STATE.USER_INFO_OUT,state_);
            ConnectControl.self.StartSe(SoundConfig.SE_Type.WINDOW_CLOSE);
        }
    }
    #endregion
    #endregion
    #region 引数要求

    /// <summary>
    /// ワールドポジションを取得する
    /// </summary>
    /// <returns>The world position.</returns>
    /// <param name="state_">State.</param>
    public Vector3 GetWorldPos(WORLD_POS state_,long cdid_=0)
    {
        // The hand entries look up the USE_NOW card with that id, player for USER and enemy for
        // ENEMY. The panel entries ask the owning sub-panel for the point.
        Vector3 vec3_=Vector3.zero;
        switch(state_)
        {
            case WORLD_POS.USER_HAND_POS:
            vec3_=GetCommondCard(0,cdid_).transform.position;
            break;
            case WORLD_POS.USER_HAND_WGT:
            vec3_=wgtCardHolder[0].transform.position;
            break;
            case WORLD_POS.ENEMY_HAND_POS:
            vec3_=GetCommondCard(1,cdid_).transform.position;
            break;
            case WORLD_POS.MULLIGUN_OK_POS:
            vec3_=pnlMulligun.GetWorldPos(PnlCenterUI.WORLD_POS.MULLIGUN_OK_POS);
            break;
            case WORLD_POS.TURN_BUTTON_POS:
            vec3_=pnlTurn.GetWorldPos(PnlCenterUI.WORLD_POS.TURN_BUTTON_POS);
            break;
            case WORLD_POS.OVER_HEAT_POS:
            vec3_=pnlOverHeat.GetWorldPos(PnlCenterUI.WORLD_POS.OVER_HEAT_POS);
            break;
            case WORLD_POS.SOUL_BURST_POS:
            vec3_=pnlSoulBurst[0].GetWorldPos(PnlSoulBurst_UI.POS.MAIN_SPHERE);
            // The soul burst point is raised by a fifth of its y: y=100 becomes 120.
            vec3_=new Vector3(vec3_.x,vec3_.y+vec3_.y/5,vec3_.z);
            break;
            case WORLD_POS.MEMORY_L_FRAME:
            vec3_=sprUserFrame[2].transform.position;//METORY_L_FRAME
            break;
        }
        return vec3_;
    }
    public GameObject GetGameObj(OBJ_POS state_,long cdid_=0)
    {
        // Returns the object for each key. Player and enemy keys pick index 0 or 1 of the matching
        // arrays or panels.
        GameObject obj_=null;
        switch(state_)
        {
            case OBJ_POS.MEMORY_FRAME_L:
            obj_=sprUserFrame[2].gameObject;//METORY_L_FRAME
            break;
            case OBJ_POS.MESH_SOUL_TOP:
            obj_=pnlSoulBurst[0].GetGameObj(PnlSoulBurst_UI.OBJ.MESH_TOP);
            break;
            case OBJ_POS.MESH_SOUL_CENTER:
            obj_=pnlSoulBurst[0].GetGameObj(PnlSoulBurst_UI.OBJ.MESH_CENTER);
            break;
            case OBJ_POS.DUSTCRADHOLDER_PLAYER:
            obj_=wgtDustCardHolder[0].gameObject;
            break;
            case OBJ_POS.DUSTCRADHOLDER_ENEMY:
            obj_=wgtDustCardHolder[1].gameObject;
            break;
            case OBJ_POS.MEMORY_FRAME_PLAYER:
            obj_=sprUserFrame[(int)SPR_USER_FRAME.MEMORY_FRAME_S].gameObject;
            break;
            case OBJ_POS.MEMORY_FRAME_ENEMY:
            obj_=sprEnemyFrame[(int)SPR_ENEMY_FRAME.MEMORY_FRAME_S].gameObject;
            break;
            case OBJ_POS.SOUL_FRAME_PLAYER:
            obj_=pnlSoulBurst[0].GetGameObj(PnlSoulBurst_UI.OBJ.MESH_TOP);
            break;
            case OBJ_POS.SOUL_FRAME_ENEMY:
            obj_=pnlSoulBurst[1].GetGameObj(PnlSoulBurst_UI.OBJ.MESH_TOP);
            break;
        }
        return obj_;
    }

    /// <summary>
    /// Asks the overheat panel to play its exit effect.
    /// </summary>
    public void OhEffectOut()
    {
        pnlOverHeat.EffectOut();
    }
    #endregion
}
