/*
 * Draws one in-game IMGUI debug panel at a time, chosen by the debugGui field that SwitchONGUI
 * sets and OnGUI reads on every GUI pass. The panels edit shared fields (cardID, size, rare,
 * nowEffectID, drawApiStr, statusApi) and pass them to other singletons: DownLoadManager fetches
 * card textures and effect assets, EffectControl plays effects between dummy objects,
 * ConnectControl handles sound and debug commands, and UIControl starts the debug draw and status
 * APIs. Most actions are checked against DownLoadManager.GetLoadEnd or
 * ConnectControl.GetConnectEnd, so a click is ignored while the previous load or connection is
 * still running. Each panel's "変更" button moves on to the next panel, and "閉じる" hides them all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DebugControl : MonoBehaviour 
{
    /// <summary>
    /// Static handle set in Awake; each Awake overwrites it, so with several DebugControl objects
    /// the last one to wake is kept.
    /// </summary>
    public static DebugControl self;
    //---------------------------------------------------------
    [SerializeField]
    private UIControl uiControl;
    //---------------------------------------------------------
    [SerializeField]
    public BattleData.CARDDATA nowCardData;

    //---------------------------------------------------------
    // デバッグ用
    //---------------------------------------------------------
    static List<string> debugStringList = new List<string>();
    [SerializeField]
    private string drawApiStr;
    [SerializeField]
    private DEBUG debugGui = DEBUG.MAX;
    [SerializeField]
    public TCGCommon.EFFECT_ID nowEffectID = TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_002;
    [SerializeField]
    public long cardID = 100000;
    [SerializeField]
    public DownLoadManager.SIZE size = DownLoadManager.SIZE.L;
    [SerializeField]
    public TCGCommon.CARDRARE rare = TCGCommon.CARDRARE.COMMON;
    [SerializeField]
    public Texture[] tex = new Texture[2];
    [SerializeField]
    int[] statusApi = new int[(int)STATUS_API.MAX];
    
    //---------------------------------------------------------
    public enum DEBUG
    {
        RES_TEX,
        EFFECT_RES,
        EFFECT_UICHANGE,

        DRAW_API,
        USER_API,

        MAX
    }
    //---------------------------------------------------------
    public enum STATUS_API
    {
        MEMORY_ADD,
        MEMORY_CHARGE,

        PON_ADD,
        PON_RECOVER,

        HP_SET,
        OH_RECOVER,


        MAX
    }

    private void Awake()
    {
        // GetComponent returns the first DebugControl on this GameObject, which is this component
        // when only one is attached.
        self = GetComponent<DebugControl>();
    }
    // Use this for initialization
    void Start () 
    {
        // Starts with every panel hidden; nothing appears until SwitchONGUI is called with a real
        // panel.
        SwitchONGUI(DEBUG.MAX);
    }
	// Update is called once per frame
	void Update () 
	{
    }

    // The panel SwitchONGUI chose; none for MAX.
    void OnGUI()
    {
        // OnGUI can run several times per frame (layout, repaint and input events), so each panel
        // method both draws its controls and handles clicks in the same call.
        switch (debugGui)
        {
            case DEBUG.RES_TEX:
                Resource_Tex();
                break;
            case DEBUG.EFFECT_RES:
                Effect_Res();
                break;
            case DEBUG.EFFECT_UICHANGE:
                Effect_Uichange();
                break;
            case DEBUG.DRAW_API:
                Debug_DrawApi();
                break;
            case DEBUG.USER_API:
                Debug_StatusApi();
                break;
        }
    }

    //--------------------------------------------------------------------
    // 何か情報を出したいとき
    //--------------------------------------------------------------------
    public static void DrawDebugString()
    {

    }
    public static void AddDebugString(string str)
    {

    }

    //--------------------------------------------------------------------
    // テクスチャチェッカー
    //--------------------------------------------------------------------
    void Resource_Tex()
    {
        // Texture checker: six digit columns edit cardID, two toggles set size and rarity, one
        // button queues the card for download and another reads the loaded textures into tex.
        Vector2 screenSize = GetScreenSize();

        // Scale against a 1136x640 reference layout; on a 2272x1280 screen adjustX and adjustY are
        // 2, so addX is 400 and addY is 200.
        float adjustX = screenSize.x / 1136.0f;
        float adjustY = screenSize.y / 640.0f;

        Rect debugFrame = new Rect(10, 10, screenSize.x - 20, screenSize.y - 20);
        Vector2 vec = new Vector2(debugFrame.x + 10, debugFrame.y + 20);

        float addX = 200 * adjustX;
        float addY = 100 * adjustY;

        GUI.Box(debugFrame, "テクスチャチェッカー");
        vec = new Vector2(debugFrame.x + 10, debugFrame.y + 20);

        // iteraID is the place value of the current column; it starts at 100000 and is divided by
        // 10 after each column, so the columns edit 100000, 10000, 1000, 100, 10 and 1.
        long iteraID = 100000;
        for (int i = 6; i > 0; i--)
        {
            vec = new Vector2(vec.x, debugFrame.y + 20);
            // The numbered button only labels the column, from 6 for the highest place down to 1,
            // and does nothing when pressed.
            if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), i.ToString()))
            {

            }
            vec = new Vector2(vec.x, vec.y + addY + 10);

            int iteraAdd = (int)(cardID / iteraID) % 10;

            if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), "UP"))
            {
                iteraAdd = Mathf.Min(9, iteraAdd + 1);
                // UP adds one unit of this column's place value: with cardID 100000, UP in the
                // first column gives 200000 and in the last column gives 100001.
                cardID += 1 * iteraID;
            }
            vec = new Vector2(vec.x, vec.y + addY + 10);
            if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), "DOWN"))
            {
                iteraAdd = Mathf.Max(0, iteraAdd - 1);
                cardID += -1 * iteraID;
            }
            vec = new Vector2(vec.x + addX / 2 + 10, vec.y);
            iteraID /= 10;
        }
        // vec.y is still on the DOWN row, so this row is placed below the digit columns.
        vec = new Vector2(debugFrame.x + 10, vec.y + addY + 10);
        if (GUI.Button(new Rect(vec.x, vec.y, addX * 2, addY), "ID::" + cardID.ToString()))
        {

        }
        vec = new Vector2(vec.x + addX * 2 + 10, vec.y);
        if (GUI.Button(new Rect(vec.x,vec.y,addX,addY),
            "DOWNLOAD_SIZE::" + size.ToString())) 
        {
            // Two-way toggle: L becomes M, and any other size becomes L.
            size = size == DownLoadManager.SIZE.L ? DownLoadManager.SIZE.M : DownLoadManager.SIZE.L;
        }
        vec = new Vector2(vec.x + addX + 10, vec.y);
        if (GUI.Button(new Rect(vec.x, vec.y, addX * 2, addY),
            "CARDRARE::" + rare.ToString()))
        {
            // Rarity steps through COMMON to COMMON+4, then jumps to PROMO_COMMON through
            // PROMO_COMMON+3, then wraps to COMMON. Values between the two runs are skipped.
            int ras = (int)rare;
            ras++;
            
            if (ras > ((int)(TCGCommon.CARDRARE.COMMON) + 4) &&
                ras < (int)(TCGCommon.CARDRARE.PROMO_COMMON))
            {
                ras = (int)(TCGCommon.CARDRARE.PROMO_COMMON);
            }
            if (ras > (int)(TCGCommon.CARDRARE.PROMO_COMMON) + 3)
            {
                ras = (int)(TCGCommon.CARDRARE.COMMON);
            }
            rare = (TCGCommon.CARDRARE)ras;
        }
        vec = new Vector2(debugFrame.x + 10, vec.y + addY + 10);
        string str = "読み込み開始";
        // The label becomes a loading notice while DownLoadManager is busy, and the click is also
        // checked against GetLoadEnd, so pressing it during a load does nothing.
        if (!DownLoadManager.self.GetLoadEnd())
        {
            str = "読み込み中";
        }
        if (GUI.Button(new Rect(vec.x, vec.y, addX * 3, addY), str) && DownLoadManager.self.GetLoadEnd())
        {
            // GAMECHANGER and PROMO_GAME_CHANGER cards are requested as two resources with _01 and
            // _02 suffixes (cardID 123456 gives 123456_01 and 123456_02); every other rarity uses
            // the bare ID.
            string[] iteraIDStr = new string[1];
            switch (rare)
            {
                case TCGCommon.CARDRARE.GAMECHANGER:
                case TCGCommon.CARDRARE.PROMO_GAME_CHANGER:
                    iteraIDStr = new string[2];

                    for (int i = 0; i < iteraIDStr.Length; i++)
                    {
                        iteraIDStr[i] = cardID.ToString() + "_" + (i + 1).ToString("D2");
                    }
                    break;
                default:
                    iteraIDStr[0] = cardID.ToString();
                    break;
            }
            for (int i = 0; i < iteraIDStr.Length; i++)
            {
                // Every ID is queued with SetResource first, and LoadStart is called once after
                // the loop to start them all.
                DownLoadManager.self.SetResource(iteraIDStr[i],
                    DownLoadManager.ASSETTYPE.CARD,
                    size,
                    DownLoadManager.PLACE.BATTLE);
            }
            DownLoadManager.self.LoadStart();
        }
        vec = new Vector2(vec.x + addX * 3 + 10, vec.y);
        // Uses the same label and ID rules as the download button but reads the textures back with
        // the same asset type, size and place, so it gives results only after a load for the
        // current cardID, size and rarity has finished.
        if (GUI.Button(new Rect(vec.x, vec.y, addX * 3, addY), str) && DownLoadManager.self.GetLoadEnd())
        {
            string[] iteraIDStr = new string[1];
            switch (rare)
            {
                case TCGCommon.CARDRARE.GAMECHANGER:
                case TCGCommon.CARDRARE.PROMO_GAME_CHANGER:
                    iteraIDStr = new string[2];

                    for (int i = 0; i < iteraIDStr.Length; i++)
                    {
                        iteraIDStr[i] = cardID.ToString() + "_" + (i + 1).ToString("D2");
                    }
                    break;
                default:
                    iteraIDStr[0] = cardID.ToString();
                    break;
            }
            for (int i = 0; i < iteraIDStr.Length; i++)
            {
                // At most two IDs are built, which fits tex's two initial slots; rarities other
                // than the two GAMECHANGER ones fill only tex[0].
                tex[i] = DownLoadManager.self.GetTexture(iteraIDStr[i],
                    DownLoadManager.ASSETTYPE.CARD,
                    size,
                    DownLoadManager.PLACE.BATTLE);
            }
        }
    }

    //--------------------------------------------------------------------
    // エフェクトチェッカー
    //--------------------------------------------------------------------
    void Effect_Res()
    {
        // Effect checker: left and right step nowEffectID through EFFECT_ID with wraparound and
        // load its assets when needed, DEST clears loaded data, and the long button plays the
        // effect from dummy_Player to dummy_Enemy.
        Vector2 screenSize = GetScreenSize();

        float adjustX = screenSize.x / 1136.0f;
        float adjustY = screenSize.y / 640.0f;

        Rect debugFrame = new Rect(10, 10, screenSize.x - 20, screenSize.y - 20);
        Vector2 vec = new Vector2(debugFrame.x + 10, debugFrame.y + 20);

        float addX = 200 * adjustX;
        float addY = 100 * adjustY;

        string str = string.Empty;

        GUI.Box(debugFrame, "リソースチェッカー");


        vec = new Vector2(vec.x, vec.y);
        if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), "左"))
        {
            // Stepping left from the first ID wraps to MAX - 1; the new ID is taken only if
            // LoadEffect finds DownLoadManager idle.
            StartCoroutine(LoadEffect(nowEffectID <= 0 ? (TCGCommon.EFFECT_ID)((int)TCGCommon.EFFECT_ID.MAX - 1) : (TCGCommon.EFFECT_ID)((int)nowEffectID - 1)));
        }
        vec = new Vector2(vec.x + addX / 2 + 10, vec.y);
        if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), "右"))
        {
            // Stepping right from MAX - 1 wraps to 0.
            StartCoroutine(LoadEffect(nowEffectID >= (TCGCommon.EFFECT_ID)((int)TCGCommon.EFFECT_ID.MAX - 1) ? 0 : (TCGCommon.EFFECT_ID)((int)nowEffectID + 1)));
        }
        vec = new Vector2(vec.x + addX / 2 + 10, vec.y);
        if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), "DEST"))
        {
            DownLoadManager.ResetDic();
            EffectControl.self.OnDestroy_Data();
        }
        vec = new Vector2(vec.x + (addX / 2 + 10), vec.y + addY);

        str = " ダウンロードセット::" + nowEffectID.ToString();

        vec = new Vector2(debugFrame.x + 10, vec.y + addY + 10);

        vec = new Vector2(vec.x + addX + 10, vec.y);

        vec = new Vector2(debugFrame.x + 10, vec.y + addY + 10);
        
        str = "NOTSTARTEFFECT::dictinaryに保存されていません";

        // Label rules: an ID missing from effect_Resources, or present with a null value, shows
        // the not-stored text; a non-null resource with an effect_Times entry shows the ready
        // text; a non-null resource without timing shows the parts-selected text. The loading
        // notice below overrides all three.
        if (EffectControl.self.effect_Resources.ContainsKey(nowEffectID))
        {
            if (EffectControl.self.effect_Resources[nowEffectID] != null)
            {
                if (TCGCommon.effect_Times.ContainsKey(nowEffectID))
                {
                    str = "STARTEFFECT!::" + nowEffectID.ToString();
                }
                else
                {
                    str = "NOTSTARTEFFECT:: パーツが選択されています";
                }
            }
        }

        if (!DownLoadManager.self.GetLoadEnd())
        {
            str = "読み込み中";
        }
        vec = new Vector2(debugFrame.x + 10, vec.y);
        // Starting also requires the ID to be a key in effect_Resources, even though its value may
        // still be null at this point.
        if (GUI.Button(new Rect(vec.x, vec.y, addX * 4, addY), str) &&
            EffectControl.self.effect_Resources.ContainsKey(nowEffectID) &&
            DownLoadManager.self.GetLoadEnd())
        {
            EffectData eff = new EffectData
            {
                effect_id_ = nowEffectID,
                effect_target_ = EffectControl.EFFECTTARGET.PLAYER_UNIT,

                startObj_ = EffectControl.self.dummy_Player,
                endObj_ = EffectControl.self.dummy_Enemy,
                
                param_ = 1
            };
            EffectControl.self.StartEffect(eff);
        }
        vec = new Vector2(vec.x + addX * 4 + 10, vec.y);
        if (GUI.Button(new Rect(vec.x, vec.y, addX, addY), "PON_SUB"))
        {
            BattleData.CommondData data = new BattleData.CommondData();
            BattleData.PonData.Pon pon = new BattleData.PonData.Pon(0);
            // Builds PonData for the PON_SUB command with the fixed argument 10000 and a Pon built
            // with 0, then passes it to ConnectControl.DebugCommond.
            data = new BattleData.PonData(ConnectControl.COMMOND.PON_SUB,
                10000,
                pon);
            ConnectControl.self.DebugCommond(data);
        }
        vec = new Vector2(debugFrame.x + 10, vec.y + addY + 10);
        if (GUI.Button(new Rect(vec.x, vec.y, addX, addY), "ATTACK"))
        {
            // These shortcut buttons jump to fixed effect IDs through LoadEffect, with the same
            // idle check as left and right.
            StartCoroutine(LoadEffect(TCGCommon.EFFECT_ID.ATTACK_NORMAL_001));
        }
        vec = new Vector2(vec.x + addX + 10, vec.y);
        if (GUI.Button(new Rect(vec.x, vec.y, addX, addY), "STATUS"))
        {
            StartCoroutine(LoadEffect(TCGCommon.EFFECT_ID.STATUS_001));
        }
        vec = new Vector2(vec.x + addX + 10, vec.y);
        if (GUI.Button(new Rect(vec.x, vec.y, addX, addY), "KEYWORD"))
        {
            StartCoroutine(LoadEffect(TCGCommon.EFFECT_ID.KEYWORD_001));
        }
        vec = new Vector2(vec.x + addX + 10, vec.y);
        if (GUI.Button(new Rect(vec.x, vec.y, addX, addY), "APPEAR"))
        {
            StartCoroutine(LoadEffect(TCGCommon.EFFECT_ID.APPEAR_NORMAL_001));
        }
        vec = new Vector2(vec.x + addX + 10, vec.y);
        if (GUI.Button(new Rect(vec.x, vec.y, addX, addY), "VOL.2"))
        {
            StartCoroutine(LoadEffect(TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_017));
        }
        // Close and change buttons are anchored to the frame's bottom-right corner, with change
        // stacked one button height above close.
        vec = new Vector2(debugFrame.width - addX / 2, debugFrame.height - addY);
        if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), " 閉じる"))
        {
            SwitchONGUI();
        }
        vec = new Vector2(debugFrame.width - addX / 2, vec.y - addY - 10);
        if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), " 変更"))
        {
            // Change cycles EFFECT_RES to EFFECT_UICHANGE, then DRAW_API, USER_API and back to
            // EFFECT_RES; RES_TEX is not part of this cycle.
            SwitchONGUI(DEBUG.EFFECT_UICHANGE);
        }
    }

    void Effect_Uichange()
    {
        // Compact effect panel with no frame box: only left and right, a play button at the
        // bottom, and the close and change pair.
        Vector2 screenSize = GetScreenSize();

        float adjustX = screenSize.x / 1136.0f;
        float adjustY = screenSize.y / 640.0f;

        Rect debugFrame = new Rect(10, 10, screenSize.x - 20, screenSize.y - 20);
        Vector2 vec = new Vector2(debugFrame.x + 10, debugFrame.y + 20);

        float addX = 200 * adjustX;
        float addY = 100 * adjustY;

        string str = string.Empty;

        vec = new Vector2(vec.x, vec.y);
        if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), "左"))
        {
            StartCoroutine(LoadEffect(nowEffectID <= 0 ? (TCGCommon.EFFECT_ID)((int)TCGCommon.EFFECT_ID.MAX - 1) : (TCGCommon.EFFECT_ID)((int)nowEffectID - 1)));
        }
        vec = new Vector2(vec.x + addX / 2 + 10, vec.y);
        if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), "右"))
        {
            StartCoroutine(LoadEffect(nowEffectID >= (TCGCommon.EFFECT_ID)((int)TCGCommon.EFFECT_ID.MAX - 1) ? 0 : (TCGCommon.EFFECT_ID)((int)nowEffectID + 1)));
        }
        vec = new Vector2(debugFrame.x + 10, debugFrame.y + 10);

        str = "NOTSTARTEFFECT::dictinaryに保存されていません";

        // Unlike Effect_Res, a key with a null value still counts as stored here, the play button
        // below checks only that loading is idle and not the key, and the target is ENEMY.
        if (EffectControl.self.effect_Resources.ContainsKey(nowEffectID))
        {
            if (TCGCommon.effect_Times.ContainsKey(nowEffectID))
            {
                str = "STARTEFFECT!::" + nowEffectID.ToString();
            }
            else
            {
                str = "NOTSTARTEFFECT:: パーツが選択されています";
            }
        }

        if (!DownLoadManager.self.GetLoadEnd())
        {
            str = "読み込み中";
        }

        vec = new Vector2(debugFrame.x + 10, debugFrame.height - addY - 10);
        if (GUI.Button(new Rect(vec.x, vec.y, addX * 4, addY), str) &&
            DownLoadManager.self.GetLoadEnd())
        {
            EffectData eff = new EffectData
            {
                effect_id_ = nowEffectID,
                effect_target_ = EffectControl.EFFECTTARGET.ENEMY,

                startObj_ = EffectControl.self.dummy_Player,
                endObj_ = EffectControl.self.dummy_Enemy,

                param_ = 1
            };
            EffectControl.self.StartEffect(eff);
        }
        vec = new Vector2(debugFrame.width - addX / 2, debugFrame.height - addY - 10);
        if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), " 閉じる"))
        {
            SwitchONGUI();
        }
        vec = new Vector2(debugFrame.width - addX / 2, vec.y - addY - 10);
        if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), " 変更"))
        {
            SwitchONGUI(DEBUG.DRAW_API);
        }
    }

    /// <summary>
    /// Coroutine that switches nowEffectID and loads its assets when needed. If DownLoadManager is
    /// busy, nothing changes, including nowEffectID. Loading runs only when the ID is a key in
    /// effect_Resources with a null value and has an effect_Times entry; otherwise only the ID
    /// changes.
    /// </summary>
    IEnumerator LoadEffect(TCGCommon.EFFECT_ID id_)
    {
        if (DownLoadManager.self.GetLoadEnd())
        {
            nowEffectID = id_;

            if (EffectControl.self.effect_Resources.ContainsKey(nowEffectID) &&
                TCGCommon.effect_Times.ContainsKey(nowEffectID) &&
                EffectControl.self.effect_Resources[nowEffectID] == null)
            {
                // The effect and its sound are both requested before LoadStart begins the
                // download.
                TCGCommon.SetLoadEffect(nowEffectID);
                ConnectControl.self.SetLoadSE(nowEffectID);

                DownLoadManager.self.LoadStart();
                // Yields once per frame until DownLoadManager reports the load finished.
                while (true)
                {
                    if (DownLoadManager.self.GetLoadEnd())
                    {
                        break;
                    }
                    yield return null;
                }
                // ConnectControl and EffectControl take their loaded data first, and the
                // dictionary is reset only after both have done so.
                ConnectControl.self.GetLoadSE(nowEffectID);
                EffectControl.self.GetLoadEffect(nowEffectID);
                DownLoadManager.ResetDic();
            }
        }
    }
    
    void Debug_DrawApi()
    {
        // Draw API panel: the same six digit columns set cardID, "カード追加" appends it to drawApiStr,
        // and the long button starts DEBUG_BATTLE_DRAW on UIControl when ConnectControl is idle
        // and the list is not empty.
        Vector2 screenSize = GetScreenSize();

        float adjustX = screenSize.x / 1136.0f;
        float adjustY = screenSize.y / 640.0f;

        Rect debugFrame = new Rect(10, 10, screenSize.x - 20, screenSize.y - 20);
        Vector2 vec = new Vector2(debugFrame.x + 10, debugFrame.y + 20);

        float addX = 200 * adjustX;
        float addY = 100 * adjustY;

        string str = string.Empty;

        GUI.Box(debugFrame, "Debug用DrawApi");
        vec = new Vector2(debugFrame.x + 10, debugFrame.y + 20);

        long iteraID = 100000;
        for(int i = 6; i > 0 ; i--)
        {
            vec = new Vector2(vec.x, debugFrame.y + 20);
            if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), i.ToString()))
            {

            }
            vec = new Vector2(vec.x, vec.y + addY + 10);

            int iteraAdd = (int)(cardID / iteraID) % 10;

            if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), "UP"))
            {
                iteraAdd = Mathf.Min(9, iteraAdd + 1);
                cardID += 1 * iteraID;
            }
            vec = new Vector2(vec.x, vec.y + addY + 10);
            if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), "DOWN"))
            {
                iteraAdd = Mathf.Max(0, iteraAdd - 1);
                cardID += -1 * iteraID;
            }
            vec = new Vector2(vec.x + addX / 2 + 10, vec.y);
            iteraID /= 10;
        }
        // vec keeps the x after the last column and the y of the DOWN row, so the ID button sits
        // to the right of the digits.
        if (GUI.Button(new Rect(vec.x, vec.y, addX * 2, addY), "ID::" + cardID.ToString()))
        {

        }
        // Read once per pass so the label and the click check use the same value.
        bool isEnd = ConnectControl.self.GetConnectEnd();
        vec = new Vector2(debugFrame.x + 10, vec.y + addY + 10);
        if (GUI.Button(new Rect(vec.x, vec.y, addX, addY), "カード追加"))
        {
            // SetDrawStr does no duplicate check, so adding the same ID twice lists it twice.
            SetDrawStr(cardID.ToString());
        }

        vec = new Vector2(vec.x + addX + 10, vec.y);
        str = "今のID::" + GetDrawStr();
        if (!isEnd)
        {
            str = "読み込み中";
        }
        if (GUI.Button(new Rect(vec.x, vec.y, addX * 4, addY), str) &&
            isEnd &&
            GetDrawStr() != string.Empty)
        {
            uiControl.StartApi(ConnectConfig.ApiType.DEBUG_BATTLE_DRAW);
        }

        vec = new Vector2(debugFrame.width - addX / 2, debugFrame.height - addY - 10);
        if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), " 閉じる"))
        {
            SwitchONGUI();
        }
        vec = new Vector2(debugFrame.width - addX / 2, vec.y - addY - 10);
        if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), " 変更"))
        {
            SwitchONGUI(DEBUG.USER_API);
        }
    }
    void Debug_StatusApi()
    {
        // Status API panel: one row per STATUS_API entry with name, current value, plus, minus and
        // reset buttons, then a send button that starts DEBUG_BATTLE_STATUS when ConnectControl is
        // idle.
        Vector2 screenSize = GetScreenSize();

        float adjustX = screenSize.x / 1136.0f;
        float adjustY = screenSize.y / 640.0f;

        Rect debugFrame = new Rect(10, 10, screenSize.x - 20, screenSize.y - 20);
        Vector2 vec = new Vector2(debugFrame.x + 10, debugFrame.y + 20);

        float addX = 200 * adjustX;
        float addY = 100 * adjustY;

        string str = string.Empty;

        GUI.Box(debugFrame, "Debug用StatusApi::1が立つとそのフラグをリセットします");
        vec = new Vector2(debugFrame.x + 10, debugFrame.y + 20);

        for (int i = 0; i < (int)STATUS_API.MAX; i++)
        {
            STATUS_API status = (STATUS_API)i;
            // The value is read before the buttons, so plus and minus in the same pass both start
            // from it, and SetStatusApi clamps the result.
            int iteraStatusInt = GetStatusApi(status);

            vec = new Vector2(debugFrame.x + 10, vec.y);
            if (GUI.Button(new Rect(vec.x, vec.y, addX, addY / 2), status.ToString()))
            {

            }
            vec = new Vector2(vec.x + addX + 10, vec.y);
            if (GUI.Button(new Rect(vec.x, vec.y, addX, addY / 2), "今の値::" + iteraStatusInt.ToString()))
            {

            }
            vec = new Vector2(vec.x + addX + 10, vec.y);
            if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY / 2), "+"))
            {
                // For example, HP_SET at 20 plus one requests 21, which SetStatusApi clamps back
                // to 20.
                SetStatusApi(status, iteraStatusInt + 1);
            }
            vec = new Vector2(vec.x + addX / 2 + 10, vec.y);
            if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY / 2), "-"))
            {
                SetStatusApi(status, iteraStatusInt - 1);
            }
            vec = new Vector2(vec.x + addX / 2 + 10, vec.y);
            if (GUI.Button(new Rect(vec.x, vec.y, addX, addY / 2), "リセット"))
            {
                SetStatusApi(status, 0);
            }
            // Each row is half a button tall plus 10 pixels; x goes back to the frame's left edge
            // at the start of each row.
            vec = new Vector2(vec.x, vec.y + addY / 2 + 10);
        }

        bool isEnd = ConnectControl.self.GetConnectEnd();
        vec = new Vector2(debugFrame.x + 10, vec.y);

        str = "以上のデータを送ります";
        if (!isEnd)
        {
            str = "読み込み中";
        }
        if (GUI.Button(new Rect(vec.x, vec.y, addX * 4, addY), str) &&
            isEnd)
        {
            uiControl.StartApi(ConnectConfig.ApiType.DEBUG_BATTLE_STATUS);
        }

        vec = new Vector2(debugFrame.width - addX / 2, debugFrame.height - addY - 10);
        if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), " 閉じる"))
        {
            SwitchONGUI();
        }
        vec = new Vector2(debugFrame.width - addX / 2, vec.y - addY - 10);
        if (GUI.Button(new Rect(vec.x, vec.y, addX / 2, addY), " 変更"))
        {
            SwitchONGUI(DEBUG.EFFECT_RES);
        }
    }

    /// <summary>
    /// Sets the panel OnGUI draws from the next pass on; calling it with no argument passes MAX and
    /// hides every panel.
    /// </summary>
    public void SwitchONGUI(DEBUG debugType_ = DEBUG.MAX)
    {
        debugGui = debugType_;
    }

    /// <summary>
    /// An empty argument clears the list; otherwise the ID is appended after a comma, or becomes
    /// the whole list if the list was empty. For example, "100000" then "100001" gives
    /// "100000,100001".
    /// </summary>
    public void SetDrawStr(string str_ = "")
    {
        if (str_ == string.Empty)
        {
            drawApiStr = str_;
        }
        else if (GetDrawStr() != string.Empty)
        {
            string iteraStr = "," + str_;

            drawApiStr += iteraStr;
        }
        else
        {
            string iteraStr = str_;

            drawApiStr = iteraStr;
        }
    }
    public string GetDrawStr()
    {
        return drawApiStr;
    }

    /// <summary>
    /// Clamps the value to a range for each status before storing it: MEMORY_ADD 0 to 8, PON_ADD 0
    /// to 9, HP_SET 0 to 20, and MEMORY_CHARGE, PON_RECOVER and OH_RECOVER 0 to 1. MAX matches no
    /// case and stores nothing.
    /// </summary>
    public void SetStatusApi(STATUS_API status_, int itera_ = 0)
    {
        int iteraInt = itera_;
        switch (status_)
        {
            case STATUS_API.MEMORY_ADD:
                iteraInt = Mathf.Max(iteraInt, 0);
                iteraInt = Mathf.Min(iteraInt, 8);
                statusApi[(int)status_] = iteraInt;
                break;
            case STATUS_API.MEMORY_CHARGE:
                iteraInt = Mathf.Max(iteraInt, 0);
                iteraInt = Mathf.Min(iteraInt, 1);
                statusApi[(int)status_] = iteraInt;
                break;

            case STATUS_API.PON_ADD:
                iteraInt = Mathf.Max(iteraInt, 0);
                iteraInt = Mathf.Min(iteraInt, 9);
                statusApi[(int)status_] = iteraInt;
                break;
            case STATUS_API.PON_RECOVER:
                iteraInt = Mathf.Max(iteraInt, 0);
                iteraInt = Mathf.Min(iteraInt, 1);
                statusApi[(int)status_] = iteraInt;
                break;

            case STATUS_API.HP_SET:
                iteraInt = Mathf.Max(iteraInt, 0);
                iteraInt = Mathf.Min(iteraInt, 20);
                statusApi[(int)status_] = iteraInt;
                break;
            case STATUS_API.OH_RECOVER:
                iteraInt = Mathf.Max(iteraInt, 0);
                iteraInt = Mathf.Min(iteraInt, 1);
                statusApi[(int)status_] = iteraInt;
                break;
        }
    }
    /// <summary>
    /// status_ must be below MAX, because statusApi has MAX entries and is indexed directly.
    /// </summary>
    public int GetStatusApi(STATUS_API status_)
    {
        return statusApi[(int)status_];
    }

    /// <summary>
    /// Reads Screen on every call, so each panel's layout follows resolution changes.
    /// </summary>
    static Vector2 GetScreenSize()
    {
        return new Vector2(Screen.width, Screen.height);
    }
}
