/*
 * Drives one unit card on the field: it draws the card's textures, frame sprites and keyword
 * icons, animates server commands, and turns presses and drags into attack, skill and ability
 * selections. After Init, SwitchCor maps each UIControl.FIELDCARD_STATE to a coroutine that reads
 * its payload from ConnectControl.self.GetCommondList(0). Tracked coroutines clear cor when done,
 * so GetCorEnd lets callers wait, and keyword effects do the same through SwitchKeyCor and keyCor.
 * Status effects live in uiKey slots and end with SetIsEvent(false). Input branches into tutorial
 * or normal handlers by game type, and SetFrameTex picks the highlight frame from the phase and
 * the GetIsDrop checks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static TCGCommon;

/// <summary>
/// Field-side view of one card. Inherited BattleBaseCard state such as basecardData, uiControl and
/// isAbility holds the game data, while this class owns the widgets, the command coroutines and the
/// press, drag and trigger handling. The widget system calls OnPress, and Unity calls the trigger
/// and destroy callbacks. Everything else is reached through Init, SwitchCor, UpdateFrame,
/// DrawUpdate and the public getters.
/// </summary>
public class BattleFieldCard : BattleBaseCard
{

    /// <summary>
    /// UIのパーツ
    /// </summary>
    public enum TEXPARTS
    {
        /// <summary>
        /// Indexes into uiTex; MAX sizes that array. BASE carries the battle texture. CHAR gets the
        /// same texture but SetMainTex keeps it hidden. BACKFRAME is the selection highlight,
        /// toggled by SetFrameTex and flipped every frame by UpdateCor. MAINFRAME is the card
        /// frame, which Gc_Frame_Start animates for game changer rarities.
        /// </summary>
        BASE = 0,
        CHAR,
        BACKFRAME,
        MAINFRAME,

        MAX,
    }

    /// <summary>
    /// UIのパーツ
    /// </summary>
    public enum SPRPARTS
    {
        /// <summary>
        /// Indexes into uiSpr. SetFrame walks every value below MAX and gives each sprite a name
        /// and depth, so a new value here needs a matching case there or its sprite gets an empty
        /// name and depth 0.
        /// </summary>
        ATK = 0,
        HP,
        FRAME,
        RARE_FRAME,
        MAX,
    }

    /// <summary>
    /// UIのパーツ
    /// </summary>
    public enum SPRFRAMEPARTS
    {
        /// <summary>
        /// Unlike the other part enums, these values are set explicitly and leave gaps (0, 2, 6,
        /// 7). MAX here is therefore not a count of entries and cannot size an array the way the
        /// other MAX members do.
        /// </summary>
        FRAME = 0,
        RARE = 2,
        RARE_DOWN = 6,

        MAX = 7,
    }

    /// <summary>
    /// UIのパーツ
    /// </summary>
    public enum LBLPARTS
    {
        HP = 0,
        ATK,

        MAX,
    }

    /// <summary>
    /// UIのパーツ
    /// </summary>
    public enum KEYPARTS
    {
        /// <summary>
        /// Slots in uiKey. The SPR_ entries are sprite objects set in the inspector; SetKeyFrame
        /// resets them and KeywWordFrame animates them every frame. The OBJ_ entries are filled at
        /// runtime with the GameObject of a running status effect. A non-null slot means that icon
        /// is on screen, and it is what the spawn code checks before starting another copy.
        /// </summary>
        SPR_KEY_ICON_MAIN    = 0,
        SPR_KEY_ICON_MAIN_SUB   ,
        SPR_KEY_ICON_MAIN_BLUR  ,

        SPR_KEY_CHARGE_BASE ,

        /// <summary>
        /// The charge parts come as main/blur pairs after CHARGE_BASE. KeywWordFrame builds
        /// keyCharge_ in this order, so in that array index 0 is the base, the odd indexes 1, 3 and
        /// 5 are the mains, and the even indexes 2, 4 and 6 are the blurs. Its index arithmetic
        /// depends on this layout.
        /// </summary>
        SPR_KEY_CHARGE_MAIN_01,
        SPR_KEY_CHARGE_BLUR_01,
                                
        SPR_KEY_CHARGE_MAIN_02,
        SPR_KEY_CHARGE_BLUR_02,

        SPR_KEY_CHARGE_MAIN_03,
        SPR_KEY_CHARGE_BLUR_03,

        OBJ_KEY_GURDIAN         ,
        OBJ_KEY_SHADOW          ,
        OBJ_KEY_VIRUS           ,
        OBJ_KEY_OVERHEAT       ,
        OBJ_KEY_ATTACK_IMPROPER,
        OBJ_KEY_ATTACK_INVALID,
        OBJ_KEY_BEHAVIOR_DUST,
        OBJ_KEY_SILENT,
        OBJ_KEY_SPELL_SKILL_INVAILD,
        OBJ_KEY_TURN_END_DUST,
        OBJ_KEY_ATTACK_HP,
        OBJ_SOUL_UP_5,
        OBJ_KEY_ATTACK_IMPROPER_FOREVER,
        OBJ_BOOST,

        MAX ,
    }

    /// <summary>
    /// Ability icon sprite names. GetIconName returns one of these in place of the whole key_Icon_
    /// name, choosing ON when the card's ability can be used right now.
    /// </summary>
    const string ABILITY_ICON_ON = "keyIconStartup";
    const string ABILITY_ICON_OFF = "keyIconStartupOff";

    /// <summary>
    /// Bottom panel taken in Init. It supplies slot positions, per-frame animation rates, frame
    /// materials and the per-side guardian registry that the keyword coroutines update.
    /// </summary>
    PnlBottomUI bottonUI;
    /// <summary>
    /// CollBase on this same GameObject, looked up once in Init. SetCollType and GetCollType
    /// forward to it, so both need Init to have run first.
    /// </summary>
    CollBase collBase;
    /// <summary>
    /// Targeting line drawn from this card. SelectLine(NOW) in OnExit_BASE creates it and
    /// SelectLine(END) ends it. UpdateCor moves its ends each frame while the card is pressed.
    /// GetMaxTex treats an existing line whose GetOK is false as a selection still in progress.
    /// </summary>
    BattleEffectLine battleLine;

    /// <summary>
    /// Panel holding all the card widgets. Init sets its alpha to 0, so a freshly placed card stays
    /// invisible until a summon, rob or revive coroutine sets alpha 1. Its depth is 10 while
    /// summoning or attacking and 1 at rest.
    /// </summary>
    [SerializeField]
    UIPanel pnl;
    /// <summary>
    /// Serialized, so the scene's references replace the array built here. Code indexes it with
    /// TEXPARTS and assumes each entry is set; only OnDestroy checks for null.
    /// </summary>
    [SerializeField]
    UITexture[] uiTex = new UITexture[(int)TEXPARTS.MAX];
    /// <summary>
    /// Indexed with SPRPARTS; SetFrame writes the sprite name and depth of every entry.
    /// </summary>
    [SerializeField]
    UISprite[] uiSpr = new UISprite[(int)SPRPARTS.MAX];
    /// <summary>
    /// See KEYPARTS for what each slot holds. SetKeyFrame and KeywWordFrame call
    /// GetComponent&lt;UISprite&gt; on each SPR_ slot, so those entries must be wired in the
    /// inspector.
    /// </summary>
    [SerializeField]
    GameObject[] uiKey = new GameObject[(int)KEYPARTS.MAX];
    [SerializeField]
    int debugLeftNum;
    [SerializeField]
    int debugAtkNum;
    [SerializeField]
    PnlBottomUI.TEX_STATE bottomTex;

    /// <summary>
    /// True from the moment ATTACK_WAIT starts AttackWait until the attack resolves. Attack_Unit
    /// and Attack_User clear it once the server reply for this card has arrived, or in a tutorial.
    /// ERROR_CMD may also clear it. AttackWait stops bobbing when it drops, and while it is set a
    /// second ATTACK_WAIT is ignored.
    /// </summary>
    bool attackF;
    /// <summary>
    /// Set when an attack animation ends without ConnectControl holding an ATTACK_UNIT command for
    /// this card. It decides which return move SwitchCor allows: UI_MOVE_LOCAL and
    /// UI_MOVE_LOCAL_ENEMY run only while it is false, BACK_UNIT only while it is true. Back_Unit
    /// clears it.
    /// </summary>
    bool backF;
    /// <summary>
    /// Running keyword-effect coroutine. GetKeyWordEnd reports completion as this being null, which
    /// the keyword coroutines set on their last step.
    /// </summary>
    Coroutine keyCor;
    /// <summary>
    /// Cleared at the start of each summon-style coroutine and set by Summon_CallBack when
    /// EffectControl finishes the summon movement. Those coroutines poll it every frame.
    /// </summary>
    bool summonEndF;

    /// <summary>
    /// Current UI movement. SwitchCor stores the state before starting UiMoveLocal,
    /// UiMoveLocal_Enemy, Back_Unit or an attack. Each move loop stops as soon as GetUIStateF no
    /// longer matches its own state, so a newer state cancels an older move.
    /// </summary>
    [SerializeField]
    UIControl.FIELDCARD_STATE uiState;

    [SerializeField]
    bool debugLogOn;
    /// <summary>
    /// 実行中のコルーチン.
    /// </summary>
    Coroutine uiCor;
    /// <summary>
    /// Tracked command coroutine. SwitchCor stores it for most commands, and each such coroutine
    /// sets it back to null on its last step, so GetCorEnd is true only between commands. Starting
    /// a new tracked command overwrites it, while the older coroutine keeps running and still nulls
    /// it when it ends. Status updates, ATTACK_WAIT, UNIT_QUAKE, BOOT_BOOST, GC_FRAME_START and the
    /// UI moves are started without it.
    /// </summary>
    Coroutine cor;

    /// <summary>
    /// isPush, isDrag and isEnter are serialized for inspection. OnPressEvent sets isPush and
    /// release clears it. The trigger callbacks set or clear isEnter for drag-type colliders.
    /// GetMaxTex reads push and enter to choose the NOW frames.
    /// </summary>
    [SerializeField]
    bool isPush;
    [SerializeField]
    bool isDrag;
    [SerializeField]
    bool isEnter;

    Vector3 checkOffsetPos;

    /// <summary>
    /// Detaches the material and texture from every assigned uiTex widget when the card is
    /// destroyed, so no widget keeps pointing at them.
    /// </summary>
    private void OnDestroy()
    {
        for (int loop = 0; loop < uiTex.Length; ++loop)
        {
            if (uiTex[loop] != null)
            {
                uiTex[loop].material = null;
                uiTex[loop].mainTexture = null;
            }
        }
    }

    /// <summary>
    /// Prepares the card for a unit. It stores the controllers and takes cData_ as the card data,
    /// but overwrites the cost's now, base and bonus with the values from ConnectControl's card
    /// table for the same id. It then attaches bcData_ and resets scale, rotation, visibility and
    /// all input flags. Passing isDrawF_ false skips DrawUpdate, leaving the widgets as they were.
    /// Each call starts another UpdateCor loop.
    /// </summary>
    public void Init( UIControl uiControl_, PnlBottomUI bottonUI_, BattleData.CARDDATA cData_ , BattleData.BATTLECARDDATA bcData_ , bool isDrawF_ = true)
    {
        // Activated first because Unity cannot start a coroutine on an inactive GameObject, and
        // this method ends with StartCoroutine.
        SetActive(true);

        uiControl = uiControl_;
        bottonUI = bottonUI_;
        collBase = this.gameObject.GetComponent<CollBase>();
		
		BattleData.CARDDATA cardData = cData_;
		// Table copy looked up by id. Only its cost values are used, so cost comes from the table
		// even when cData_ carries another cost.
		BattleData.CARDDATA tblData = ConnectControl.self.GetCardData(cData_.GetId());
		
		this.basecardData = cardData;
		this.basecardData.SetNow(BattleData.STATUS_UPDATE.COST, tblData.GetNow(BattleData.STATUS_UPDATE.COST));
		this.basecardData.SetBase(BattleData.STATUS_UPDATE.COST, tblData.GetBase(BattleData.STATUS_UPDATE.COST));
		this.basecardData.SetBonus(BattleData.STATUS_UPDATE.COST, tblData.GetBonus(BattleData.STATUS_UPDATE.COST));
        basecardData.SetBattleCardData(bcData_);
        // Field cards sit at three quarters scale. Rotation is reset because Unit_Quake rotates
        // the transform.
        transform.localScale = Vector3.one * 0.75f;
        transform.localRotation = Quaternion.identity;
        isAbility = cData_.is_ability;
        // Hidden until Summon, Summon_Trs, Rob_Unit, Revive or Summon_Bolt sets alpha 1.
        pnl.alpha = 0;
        // Input and attack flags start cleared, so no hover, press, pending attack or pending
        // return carries over.
        SetIsPush(false);
        SetIsDrag(false);
        SetIsEnter(false);
        SetAttackF(false);
        SetBackF(false);

        if (isDrawF_)
        {
            DrawUpdate();
        }
		
		// Depth 1 is the resting depth. Summon and attack raise it to 10 so the card's panel sorts
		// above its neighbours.
		SetDepth(1);
        SetUse(true);
        // Both SetUse overloads are applied: first the flag, then the CONNECT_WAIT state, which
        // the summon-style coroutines later replace with USE_NOW.
        SetUse(BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT);
        // Per-frame loop for the highlight flip and the target line. It runs until the GameObject
        // is deactivated or destroyed.
        StartCoroutine(UpdateCor());
	}

    void SetAttackF( bool attackF_ )
    {
        attackF = attackF_;
    }

    bool GetAttackF()
    {
        return attackF;
    }

    void SetBackF( bool backF_ )
    {
        backF = backF_;
    }

    bool GetBackF()
    {
        return backF;
    }

    /// <summary>
    /// Deactivating the GameObject also stops every coroutine running on this component, including
    /// UpdateCor and KeywWordFrame. A card shown again needs Init, or DrawUpdate, to restart them.
    /// </summary>
    public void SetActive(bool isF_)
    {
        gameObject.SetActive(isF_);
    }

    /// <summary>
    /// Endless per-frame loop started by Init. It feeds the bottom panel's frame rate 1 into the
    /// highlight's _Flip shader value. While this card is pressed and the current drag is a
    /// field-unit attack, it also stretches the target line from the drag collider to this card.
    /// </summary>
    private IEnumerator UpdateCor()
    {
        while (true)
        {
            //フレームレート.
            if( uiTex[(int)TEXPARTS.BACKFRAME].drawCall!= null )
            {
                // The dynamic material exists only once the highlight widget has a draw call, so
                // the value is skipped on frames where the widget is not drawn, for example while
                // SetFrameTex keeps it inactive.
                uiTex[(int)TEXPARTS.BACKFRAME].drawCall.dynamicMaterial.SetFloat("_Flip", bottonUI.GetFrameRate(1));
            }

            //ドラッグ対象時
            if (GetIsPush() && CollControl.self != null && battleLine != null)
            {
                // Uses the global drag type from CollControl, not this card's own collision type.
                // Only BASE_FIELD_UNIT_PLAYER moves the line.
                CollControl.COLLTYPE type = CollControl.self.GetCollBaseType();
                switch (type)
                {
                    case CollControl.COLLTYPE.BASE_FIELD_UNIT_PLAYER:
                        battleLine.UpdatePos(CollControl.self.GetCollBaseObj().transform.position, transform.position);
                        break;
                }
            }

            int loop = 0;
            // Yields once per frame; nothing inside the loop ends it.
            yield return null;
        }
    }

	/// <summary>
	/// Starts the keyword-effect coroutine for a state and stores it in keyCor. States without a
	/// case leave keyCor untouched. Callers follow this call with a loop on GetKeyWordEnd.
	/// </summary>
	private void SwitchKeyCor( UIControl.FIELDCARD_STATE state_ )
	{
        switch (state_)
        {
            //召喚
            case UIControl.FIELDCARD_STATE.SUMMON:
                {
                    keyCor = StartCoroutine(SummonKeyWordCor());
                }
                break;

            //ダストコマンド.
            case UIControl.FIELDCARD_STATE.DUST_UNIT:
                {
                    keyCor = StartCoroutine(DustKeyWordCor());
                }
                break;

            //キーワード付与.
            case UIControl.FIELDCARD_STATE.KEYWORD_ADD:
                {
                    keyCor = StartCoroutine(AddKeyWordCor());
                }
                break;

            //キーワード削除.
            case UIControl.FIELDCARD_STATE.KEYWORD_REM:
                {
                    // KEYWORD_REM and KEYWORD_RESET share ResetKeyWordCor. The state is passed on
                    // so that only a reset also shows the silence icon.
                    keyCor = StartCoroutine(ResetKeyWordCor(state_));
                }
                break;

            //キーワード削除.
            case UIControl.FIELDCARD_STATE.KEYWORD_RESET:
                {
                    keyCor = StartCoroutine(ResetKeyWordCor(state_));
                }
                break;

            //ロボコマンド
            case UIControl.FIELDCARD_STATE.ROB_UNIT:
                {
                    keyCor = StartCoroutine(RobKeyWordCor());
                }
                break;

        }
	}

	/// <summary>
	/// Starts the status icons for every keyword the card holds once it enters the field. Icons
	/// opened with EFFECTOPEN.STATUS stay on the card, and their GameObject is kept in the matching
	/// uiKey slot for later teardown. IMPACT and CHARGE play once and are not kept. The coroutine
	/// finishes within its first step.
	/// </summary>
	private IEnumerator SummonKeyWordCor()
	{
        
        // 0 when this card belongs to the local user and 1 otherwise; SetGurdian takes this side
        // index.
        int state_ = GetIsDrop(PnlBottomUI.CHECK_SELECT.USERCARD) ? 0 : 1;
        // GetKeyWords(0) is the card's current keyword list. Each entry is cast to CARDKEYWORD, so
        // values without a case are skipped.
        long[] keywords = GetKeyWords(0);
		EffectData eData_ = new EffectData();
		EffectBase eBase_ = null;
		BattleBaseCard baseCrad_ = GetComponent<BattleBaseCard>();
        for ( int loop = 0; loop < keywords.Length; ++loop )
        {

			// One case per keyword; the slot chosen in each case is the one DustKeyWordCor and
			// ResetKeyWordCor later clear for the same keyword.
			switch( (TCGCommon.CARDKEYWORD)keywords[loop] )
			{
			    //毒：
			    case TCGCommon.CARDKEYWORD.VIRUS:
                    // Virus, guardian and shadow check their slot first, so a repeated summon pass
                    // does not start a second copy of these icons.
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_VIRUS] == null)
                    {
                        eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_008, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                        eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                        eBase_ = EffectControl.self.StartEffect(eData_);
                        uiKey[(int)KEYPARTS.OBJ_KEY_VIRUS] = eBase_.gameObject;
                    }
                    break;

			    //衝撃
			    case TCGCommon.CARDKEYWORD.IMPACT:
					// One-shot keyword animation with no STATUS open flag and no slot, so nothing
					// needs to be removed later.
					eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.KEYWORD_002, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
					eBase_ = EffectControl.self.StartEffect(eData_);
					break;

                //守護:
			    case TCGCommon.CARDKEYWORD.GUARDIAN:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_GURDIAN] == null)
                    {
                        eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.KEYWORD_001, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                        eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                        // The guardian is registered with the bottom panel only while the card is
                        // not hidden. AddKeyWordCor and ResetKeyWordCor keep the same rule when
                        // either keyword changes, and SetCollType reads the registry through
                        // GetGurdian.
                        if (GetKeyWord(TCGCommon.CARDKEYWORD.HIDDEN) == false)
                        {
                            bottonUI.SetGurdian(state_);
                        }
                        eBase_ = EffectControl.self.StartEffect(eData_);
                        uiKey[(int)KEYPARTS.OBJ_KEY_GURDIAN] = eBase_.gameObject;
                    }
					break;

                //潜伏:
                case TCGCommon.CARDKEYWORD.HIDDEN:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_SHADOW] == null)
                    {
                        eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.KEYWORD_003, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                        eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                        eBase_ = EffectControl.self.StartEffect(eData_);
                        uiKey[(int)KEYPARTS.OBJ_KEY_SHADOW] = eBase_.gameObject;
                    }
                    break;

                //チャージ:
                case TCGCommon.CARDKEYWORD.CHARGE:
					eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.KEYWORD_004, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
					eBase_ = EffectControl.self.StartEffect(eData_);
					break;

                //攻撃不適正.
                case TCGCommon.CARDKEYWORD.ATTACK_IMPROPER:
                    // These cases write their slot without checking it first, unlike virus,
                    // guardian and shadow above.
                    eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_BAD_002, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                    eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                    eBase_ = EffectControl.self.StartEffect(eData_);
                    uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_IMPROPER] = eBase_.gameObject;

                    break;

				//攻撃不可.
                case TCGCommon.CARDKEYWORD.ATTACK_INVALID:
                    eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_BAD_005, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                    eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                    eBase_ = EffectControl.self.StartEffect(eData_);
                    uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_INVALID] = eBase_.gameObject;

                    break;

				//行動不能
				case TCGCommon.CARDKEYWORD.ATTACK_BEHAVIOR_DUST:
                    eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_BAD_003, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                    eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                    eBase_ = EffectControl.self.StartEffect(eData_);
                    uiKey[(int)KEYPARTS.OBJ_KEY_BEHAVIOR_DUST] = eBase_.gameObject;

                    break;

				//沈黙
				case TCGCommon.CARDKEYWORD.SILENT:
                    eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_BAD_004, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                    eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                    eBase_ = EffectControl.self.StartEffect(eData_);
                    uiKey[(int)KEYPARTS.OBJ_KEY_SILENT] = eBase_.gameObject;

                    break;

				//スペルスキル無効
				case TCGCommon.CARDKEYWORD.SPELL_SKILL_INVALID:
                    eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.KEYWORD_007, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                    eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                    eBase_ = EffectControl.self.StartEffect(eData_);
                    uiKey[(int)KEYPARTS.OBJ_KEY_SPELL_SKILL_INVAILD] = eBase_.gameObject;

					break;

                //ターンエンドでダスト
                case TCGCommon.CARDKEYWORD.TURN_END_DUST:
                    eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_021, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                    eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                    eBase_ = EffectControl.self.StartEffect(eData_);
                    uiKey[(int)KEYPARTS.OBJ_KEY_TURN_END_DUST] = eBase_.gameObject;
                    break;

                //攻撃不適正永続.
                case TCGCommon.CARDKEYWORD.ATTACK_IMPROPER_FOREVER:
                    // Uses the same effect id as ATTACK_IMPROPER but its own slot, so both icons
                    // can show together and each is removed on its own.
                    eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_BAD_002, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                    eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                    eBase_ = EffectControl.self.StartEffect(eData_);
                    uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_IMPROPER_FOREVER] = eBase_.gameObject;

                    break;


                //短期決戦.
                case TCGCommon.CARDKEYWORD.FAST:
                    // The keywords from here down start no field icon when summoned.
                    break;

                //再攻撃:
                case TCGCommon.CARDKEYWORD.REWORD:
                    break;

                //ブースト:
                case TCGCommon.CARDKEYWORD.BOOST:
                    break;

                //オーバー:
                case TCGCommon.CARDKEYWORD.OVER:
                    break;

                //選択:
                case TCGCommon.CARDKEYWORD.CHOICE:
                    break;

                //1周間後蘇生:
                case TCGCommon.CARDKEYWORD.REVIVE_WEEK:
                    break;

                //蘇生:
                case TCGCommon.CARDKEYWORD.REVIVE:
                    break;

                //攻撃後ダスト:
                case TCGCommon.CARDKEYWORD.ATTACK_DID_DUST:
                    break;

                //ソウル＋5:
                case TCGCommon.CARDKEYWORD.ATTACK_SOUL_UP_5:
                    break;

                //攻撃HPゲージが減る:
                case TCGCommon.CARDKEYWORD.ATTACK_HP:
                    break;

                //ブランク:
                case TCGCommon.CARDKEYWORD.BLANK_00:
                    break;

                //ロボ守護：:
                case TCGCommon.CARDKEYWORD.UNIT_GUARD_01:
                    break;

                //機械族守護:
                case TCGCommon.CARDKEYWORD.UNIT_GUARD_02:
                    break;

            }
        }
        
        // Cleared before finishing so GetKeyWordEnd turns true for the waiting caller.
        keyCor = null;
		yield break;
	}

    /// <summary>
    /// Removes the status icons for every keyword the card still holds, for cards leaving the
    /// field. Each kept effect is ended with SetIsEvent(false) and its slot is nulled, so a later
    /// summon can start it again. The boost icon is removed as well because it is not tied to a
    /// keyword. The overheat icon is left to Dust_Unit and Ddprived_Unit, which end it themselves.
    /// </summary>
    private IEnumerator DustKeyWordCor()
    {
        // Same owner index as in SummonKeyWordCor, so the guardian is unregistered from the side
        // it was registered on.
        int state_ = GetIsDrop(PnlBottomUI.CHECK_SELECT.USERCARD) ? 0 : 1;
        long[] keywords = GetKeyWords(0);
        for (int loop = 0; loop < keywords.Length; ++loop)
        {
            switch ((TCGCommon.CARDKEYWORD)keywords[loop])
            {
                //守護:
                case TCGCommon.CARDKEYWORD.GUARDIAN:
                    // Mirrors the summon rule: only a guardian that was registered, meaning one
                    // without HIDDEN, is unregistered here.
                    if (GetKeyWord(TCGCommon.CARDKEYWORD.HIDDEN) == false)
                    {
                        bottonUI.SetGurdian(state_, false);
                    }

                    if (uiKey[(int)KEYPARTS.OBJ_KEY_GURDIAN] != null)
                    {
                        // SetIsEvent(false) is how every kept effect in this file is ended.
                        // Nulling the slot afterwards keeps the null checks in the add paths
                        // accurate.
                        uiKey[(int)KEYPARTS.OBJ_KEY_GURDIAN].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_GURDIAN] = null;
                    }

                    break;
                //潜伏:
                case TCGCommon.CARDKEYWORD.HIDDEN:

                    if (uiKey[(int)KEYPARTS.OBJ_KEY_SHADOW] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_SHADOW].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_SHADOW] = null;
                    }

                    break;
                //毒:
                case TCGCommon.CARDKEYWORD.VIRUS:

                    if (uiKey[(int)KEYPARTS.OBJ_KEY_VIRUS] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_VIRUS].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_VIRUS] = null;
                    }

                    break;

                //攻撃不適正.
                case TCGCommon.CARDKEYWORD.ATTACK_IMPROPER:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_IMPROPER] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_IMPROPER].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_IMPROPER] = null;
                    }
                    break;

				//攻撃不可.
                case TCGCommon.CARDKEYWORD.ATTACK_INVALID:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_INVALID] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_INVALID].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_INVALID] = null;
                    }
                    break;

				//行動不能
				case TCGCommon.CARDKEYWORD.ATTACK_BEHAVIOR_DUST:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_BEHAVIOR_DUST] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_BEHAVIOR_DUST].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_BEHAVIOR_DUST] = null;
                    }
                    break;

				//沈黙
				case TCGCommon.CARDKEYWORD.SILENT:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_SILENT] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_SILENT].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_SILENT] = null;
                    }

                    break;

				//スペルスキル無効
				case TCGCommon.CARDKEYWORD.SPELL_SKILL_INVALID:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_SPELL_SKILL_INVAILD] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_SPELL_SKILL_INVAILD].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_SPELL_SKILL_INVAILD] = null;
                    }
                    break;

                //ターンエンドでダスト
                case TCGCommon.CARDKEYWORD.TURN_END_DUST:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_TURN_END_DUST] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_TURN_END_DUST].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_TURN_END_DUST] = null;
                    }

                    break;


                //攻撃OH時不適正.
                case TCGCommon.CARDKEYWORD.ATTACK_IMPROPER_FOREVER:

                    if (uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_IMPROPER_FOREVER] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_IMPROPER_FOREVER].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_IMPROPER_FOREVER] = null;
                    }

                    break;


                //短期決戦.
                case TCGCommon.CARDKEYWORD.FAST:
                    break;
                
                //衝撃
                case TCGCommon.CARDKEYWORD.IMPACT:
                    break;

                //再攻撃:
                case TCGCommon.CARDKEYWORD.REWORD:
                    break;
			
				//チャージ:
				case TCGCommon.CARDKEYWORD.CHARGE:
					break;

                //ブースト:
                case TCGCommon.CARDKEYWORD.BOOST:
                    break;

                //オーバー:
                case TCGCommon.CARDKEYWORD.OVER:
                    break;

                //選択:
                case TCGCommon.CARDKEYWORD.CHOICE:
                    break;

                //1周間後蘇生:
                case TCGCommon.CARDKEYWORD.REVIVE_WEEK:
                    break;

                //蘇生:
                case TCGCommon.CARDKEYWORD.REVIVE:
                    break;

                //攻撃後ダスト:
                case TCGCommon.CARDKEYWORD.ATTACK_DID_DUST:
                    break;

                //ソウル＋5:
                case TCGCommon.CARDKEYWORD.ATTACK_SOUL_UP_5:
                    break;

                //攻撃HPゲージが減る:
                case TCGCommon.CARDKEYWORD.ATTACK_HP:
                    break;

                //ブランク:
                case TCGCommon.CARDKEYWORD.BLANK_00:
                    break;

                //ロボ守護：:
                case TCGCommon.CARDKEYWORD.UNIT_GUARD_01:
                    break;

                //機械族守護:
                case TCGCommon.CARDKEYWORD.UNIT_GUARD_02:
                    break;
            }
        }

        // OBJ_BOOST is filled by Boot_Boost, not by a keyword case, so it is cleared outside the
        // loop.
        if (uiKey[(int)KEYPARTS.OBJ_BOOST] != null)
        {
            uiKey[(int)KEYPARTS.OBJ_BOOST].GetComponent<EffectBase>().SetIsEvent(false);
            uiKey[(int)KEYPARTS.OBJ_BOOST] = null;
        }

        keyCor = null;
        yield break;
    }

    /// <summary>
    /// Starts icons for keywords newly given to the card. Only positions past the length of the old
    /// list count as new, which assumes additions are appended. With old [GUARDIAN] and now
    /// [GUARDIAN, HIDDEN], index 0 is skipped and only HIDDEN is handled. Slots that already hold
    /// an icon are left as they are.
    /// </summary>
    private IEnumerator AddKeyWordCor()
    {
        int state_ = GetIsDrop(PnlBottomUI.CHECK_SELECT.USERCARD) ? 0 : 1;
        // Previous keyword list from the card data. Keyword_Add calls UpdataKeyWord before
        // starting this coroutine, so the two lists differ by the added keywords.
        long[] basekeyword = basecardData.GetOldKeyWordIDS();
        long[] nowkeywords = GetKeyWords(0);
        EffectData eData_ = new EffectData();
        EffectBase eBase_ = null;


        for ( int n = 0; n < nowkeywords.Length; ++n)
        {
            // Positional comparison only: index n is skipped whenever the old list has at least n
            // + 1 entries, whatever those entries are.
            if (basekeyword.Length > n)
            {
                continue;
            }

            switch ((TCGCommon.CARDKEYWORD)nowkeywords[n])
            {
                //毒：
                case TCGCommon.CARDKEYWORD.VIRUS:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_VIRUS] == null)
                    {
                        eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_008, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                        eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                        eBase_ = EffectControl.self.StartEffect(eData_);
                        uiKey[(int)KEYPARTS.OBJ_KEY_VIRUS] = eBase_.gameObject;
                    }

                    break;

                //衝撃
                case TCGCommon.CARDKEYWORD.IMPACT:
                    // Unlike the summon path, this one-shot effect is opened as a STATUS effect,
                    // but it is still not kept in a slot.
                    eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.KEYWORD_002, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                    eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                    eBase_ = EffectControl.self.StartEffect(eData_);

                    break;
				
				//守護:
                case TCGCommon.CARDKEYWORD.GUARDIAN:
                    // Registration runs even when the guardian icon already exists, and is skipped
                    // while the card is hidden.
                    if (GetKeyWord(TCGCommon.CARDKEYWORD.HIDDEN) == false)
                    {
                        bottonUI.SetGurdian(state_);
                    }
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_GURDIAN] == null)
                    {
                        eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.KEYWORD_001, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                        eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                        eBase_ = EffectControl.self.StartEffect(eData_);
                        uiKey[(int)KEYPARTS.OBJ_KEY_GURDIAN] = eBase_.gameObject;
                    }
                    break;

				//潜伏:
				case TCGCommon.CARDKEYWORD.HIDDEN:
                    // A card that becomes hidden while holding GUARDIAN is unregistered, matching
                    // the rule that a hidden guardian never counts in the bottom panel's registry.
                    if (GetKeyWord(TCGCommon.CARDKEYWORD.GUARDIAN))
                    {
                        bottonUI.SetGurdian(state_, false);
                    }
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_SHADOW] == null)
                    {
                        eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.KEYWORD_003, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                        eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                        eBase_ = EffectControl.self.StartEffect(eData_);
                        uiKey[(int)KEYPARTS.OBJ_KEY_SHADOW] = eBase_.gameObject;
                    }

                    break;

				//チャージ:
				case TCGCommon.CARDKEYWORD.CHARGE:
					eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.KEYWORD_004, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
					eBase_ = EffectControl.self.StartEffect(eData_);
					break;

                //攻撃不適正.
                case TCGCommon.CARDKEYWORD.ATTACK_IMPROPER:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_IMPROPER] == null)
                    {
                        eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_BAD_002, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                        eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                        eBase_ = EffectControl.self.StartEffect(eData_); 

                        uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_IMPROPER] = eBase_.gameObject;
                    }
                    break;

				//攻撃不可.
                case TCGCommon.CARDKEYWORD.ATTACK_INVALID:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_INVALID] == null)
                    {
                        eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_BAD_005, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                        eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                        eBase_ = EffectControl.self.StartEffect(eData_);
                        uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_INVALID] = eBase_.gameObject;
                    }
                    break;

				//行動不能
				case TCGCommon.CARDKEYWORD.ATTACK_BEHAVIOR_DUST:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_BEHAVIOR_DUST] == null)
                    {
                        eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_BAD_003, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                        eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                        eBase_ = EffectControl.self.StartEffect(eData_);
                        uiKey[(int)KEYPARTS.OBJ_KEY_BEHAVIOR_DUST] = eBase_.gameObject;
                    }
                    break;

				//沈黙
				case TCGCommon.CARDKEYWORD.SILENT:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_SILENT] == null)
                    {
                        eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_BAD_004, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                        eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                        eBase_ = EffectControl.self.StartEffect(eData_);
                        uiKey[(int)KEYPARTS.OBJ_KEY_SILENT] = eBase_.gameObject;
                    }
                    break;


                //スペルスキル無効
                case TCGCommon.CARDKEYWORD.SPELL_SKILL_INVALID:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_SPELL_SKILL_INVAILD] == null)
                    {
                        eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.KEYWORD_007, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                        eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                        eBase_ = EffectControl.self.StartEffect(eData_);
                        uiKey[(int)KEYPARTS.OBJ_KEY_SPELL_SKILL_INVAILD] = eBase_.gameObject;
                    }

					break;

                //ターンエンドでダスト
                case TCGCommon.CARDKEYWORD.TURN_END_DUST:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_TURN_END_DUST] == null)
                    {
                        eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_021, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                        eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                        eBase_ = EffectControl.self.StartEffect(eData_);
                        uiKey[(int)KEYPARTS.OBJ_KEY_TURN_END_DUST] = eBase_.gameObject;
                    }

                    break;

                //攻撃不適正ForEvert.
                case TCGCommon.CARDKEYWORD.ATTACK_IMPROPER_FOREVER:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_IMPROPER_FOREVER] == null)
                    {
                        eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_BAD_002, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                        eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                        eBase_ = EffectControl.self.StartEffect(eData_);
                        uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_IMPROPER_FOREVER] = eBase_.gameObject;
                    }

                    break;


                //短期決戦.
                case TCGCommon.CARDKEYWORD.FAST:
                    break;

                //再攻撃:
                case TCGCommon.CARDKEYWORD.REWORD:
                    break;

                //ブースト:
                case TCGCommon.CARDKEYWORD.BOOST:
                    break;

                //オーバー:
                case TCGCommon.CARDKEYWORD.OVER:
                    break;

                //選択:
                case TCGCommon.CARDKEYWORD.CHOICE:
                    break;

                //1周間後蘇生:
                case TCGCommon.CARDKEYWORD.REVIVE_WEEK:
                    break;

                //蘇生:
                case TCGCommon.CARDKEYWORD.REVIVE:
                    break;

                //攻撃後ダスト:
                case TCGCommon.CARDKEYWORD.ATTACK_DID_DUST:
                    break;

                //ソウル＋5:
                case TCGCommon.CARDKEYWORD.ATTACK_SOUL_UP_5:
                    break;

                //攻撃HPゲージが減る:
                case TCGCommon.CARDKEYWORD.ATTACK_HP:
                    break;

                //ブランク:
                case TCGCommon.CARDKEYWORD.BLANK_00:
                    break;

                //ロボ守護：:
                case TCGCommon.CARDKEYWORD.UNIT_GUARD_01:
                    break;

                //機械族守護:
                case TCGCommon.CARDKEYWORD.UNIT_GUARD_02:
                    break;
            }
        }
        
        keyCor = null;
        yield break;
    }

    /// <summary>
    /// Ends the icons of keywords the card has lost by comparing the old list with the current one.
    /// Old entries are walked from last to first. A keyword still present is swapped for the value
    /// 1 before the switch, so only dropped keywords reach their teardown case under their own
    /// value. Guardian and shadow also adjust the guardian registry, and a KEYWORD_RESET adds the
    /// silence icon afterwards.
    /// </summary>
    private IEnumerator ResetKeyWordCor( UIControl.FIELDCARD_STATE fieldState_ )
    {
        int state_ = GetIsDrop(PnlBottomUI.CHECK_SELECT.USERCARD) ? 0 : 1;
        long[] nowkeywords = GetKeyWords(0);
        long[] oldkeywords = GetOldKeyWords();
        for (int loop = oldkeywords.Length - 1; loop >= 0; --loop)
        {
            // Starts as the old keyword itself and is replaced below only if the same value
            // appears in the current list.
            long acsessKey_ = oldkeywords[loop];
            for (int n = 0; n < nowkeywords.Length; ++n)
            {
                if (oldkeywords[loop].Equals(nowkeywords[n]))
                {
                    // Equality is on the raw long value; the first match ends the search.
                    acsessKey_ = 1;
                    break;
                }
            }

            switch ((TCGCommon.CARDKEYWORD)acsessKey_)
            {
                //毒：
                case TCGCommon.CARDKEYWORD.VIRUS:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_VIRUS] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_VIRUS].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_VIRUS] = null;
                    }
                    break;

                //守護:
                case TCGCommon.CARDKEYWORD.GUARDIAN:
                    // The old list decides here. If the card was hidden before, its guardian was
                    // never registered, so there is nothing to unregister.
                    if (GetOldKeyWord(TCGCommon.CARDKEYWORD.HIDDEN) == false)
                    {
                        bottonUI.SetGurdian(state_, false);
                    }
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_GURDIAN] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_GURDIAN].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_GURDIAN] = null;
                    }
                    break;

                //潜伏:
                case TCGCommon.CARDKEYWORD.HIDDEN:
                    // Losing HIDDEN while still holding GUARDIAN registers the guardian again, the
                    // reverse of the case in AddKeyWordCor.
                    if (GetKeyWord(TCGCommon.CARDKEYWORD.GUARDIAN))
                    {
                        bottonUI.SetGurdian(state_, true);
                    }
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_SHADOW] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_SHADOW].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_SHADOW] = null;
                    }

                    break;

                //衝撃
                case TCGCommon.CARDKEYWORD.IMPACT:
                    break;

                //攻撃不適正.
                case TCGCommon.CARDKEYWORD.ATTACK_IMPROPER:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_IMPROPER] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_IMPROPER].GetComponent<EffectBase>().SetIsEvent(false);

                        uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_IMPROPER] = null;
                    }
                    break;

                //攻撃不可.
                case TCGCommon.CARDKEYWORD.ATTACK_INVALID:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_INVALID] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_INVALID].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_INVALID] = null;
                    }
                    break;

                //行動不能
                case TCGCommon.CARDKEYWORD.ATTACK_BEHAVIOR_DUST:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_BEHAVIOR_DUST] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_BEHAVIOR_DUST].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_BEHAVIOR_DUST] = null;
                    }
                    break;

                //沈黙
                case TCGCommon.CARDKEYWORD.SILENT:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_SILENT] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_SILENT].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_SILENT] = null;
                    }
                    break;

                //スペルスキル無効
                case TCGCommon.CARDKEYWORD.SPELL_SKILL_INVALID:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_SPELL_SKILL_INVAILD] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_SPELL_SKILL_INVAILD].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_SPELL_SKILL_INVAILD] = null;
                    }
                    break;

                //ターンエンドでダスト
                case TCGCommon.CARDKEYWORD.TURN_END_DUST:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_TURN_END_DUST] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_TURN_END_DUST].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_TURN_END_DUST] = null;
                    }

                    break;

                //攻撃不適正ForEver.
                case TCGCommon.CARDKEYWORD.ATTACK_IMPROPER_FOREVER:
                    if (uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_IMPROPER_FOREVER] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_IMPROPER_FOREVER].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_ATTACK_IMPROPER_FOREVER] = null;
                    }

                    break;


                //短期決戦.
                case TCGCommon.CARDKEYWORD.FAST:
                    break;

                //再攻撃:
                case TCGCommon.CARDKEYWORD.REWORD:
                    break;

                //チャージ:
                case TCGCommon.CARDKEYWORD.CHARGE:
                    break;

                //ブースト:
                case TCGCommon.CARDKEYWORD.BOOST:
                    break;

                //オーバー:
                case TCGCommon.CARDKEYWORD.OVER:
                    break;

                //選択:
                case TCGCommon.CARDKEYWORD.CHOICE:
                    break;

                //1周間後蘇生:
                case TCGCommon.CARDKEYWORD.REVIVE_WEEK:
                    break;

                //蘇生:
                case TCGCommon.CARDKEYWORD.REVIVE:
                    break;

                //攻撃後ダスト:
                case TCGCommon.CARDKEYWORD.ATTACK_DID_DUST:
                    break;

                //ソウル＋5:
                case TCGCommon.CARDKEYWORD.ATTACK_SOUL_UP_5:
                    break;

                //攻撃HPゲージが減る:
                case TCGCommon.CARDKEYWORD.ATTACK_HP:
                    break;

                //ブランク:
                case TCGCommon.CARDKEYWORD.BLANK_00:
                    break;

                //ロボ守護：:
                case TCGCommon.CARDKEYWORD.UNIT_GUARD_01:
                    break;

                //機械族守護:
                case TCGCommon.CARDKEYWORD.UNIT_GUARD_02:
                    break;
            }
        }

        // Only the reset path shows the silence icon, and only if its slot is empty. Status_Reset
        // waits for this coroutine before playing its own effect.
        if( fieldState_ == UIControl.FIELDCARD_STATE.KEYWORD_RESET )
        {
			EffectData eData_ = new EffectData();
			EffectBase eBase_ = null;
            if (uiKey[(int)KEYPARTS.OBJ_KEY_SILENT] == null)
            {
                eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_BAD_004, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                eBase_ = EffectControl.self.StartEffect(eData_);
                uiKey[(int)KEYPARTS.OBJ_KEY_SILENT] = eBase_.gameObject;
            }
        }

        // The boost icon is ended on both removal and reset, whatever keywords changed.
        if (uiKey[(int)KEYPARTS.OBJ_BOOST] != null)
        {
            uiKey[(int)KEYPARTS.OBJ_BOOST].GetComponent<EffectBase>().SetIsEvent(false);
            uiKey[(int)KEYPARTS.OBJ_BOOST] = null;
        }
        yield break;
    }

	/// <summary>
	/// Keyword pass for ROB_UNIT. Only GUARDIAN acts: it registers the guardian with the side this
	/// card now belongs to, unless the card is hidden. No icons are started or ended. Rob_Unit
	/// itself calls SwitchKeyCor with SUMMON, not ROB_UNIT.
	/// </summary>
	private IEnumerator RobKeyWordCor()
	{
        int state_ = GetIsDrop(PnlBottomUI.CHECK_SELECT.USERCARD) ? 0 : 1;
		long[] keywords = GetKeyWords(0);
		EffectData eData_ = new EffectData();
		EffectBase eBase_ = null;
        for (int loop = 0; loop < keywords.Length; ++loop)
        {

			switch( (TCGCommon.CARDKEYWORD)keywords[loop] )
			{
                //守護
                case TCGCommon.CARDKEYWORD.GUARDIAN:
                    if (GetKeyWord(TCGCommon.CARDKEYWORD.HIDDEN) == false)
                    {
                        bottonUI.SetGurdian(state_);
                    }
                    break;

			    case TCGCommon.CARDKEYWORD.VIRUS:
                    break;
			    //短期決戦.
			    case TCGCommon.CARDKEYWORD.FAST:
					break;

			    //衝撃
			    case TCGCommon.CARDKEYWORD.IMPACT:
					break;

                //潜伏:
                case TCGCommon.CARDKEYWORD.HIDDEN:
					break;

			    //再攻撃:
			    case TCGCommon.CARDKEYWORD.REWORD:
					break;

				//チャージ:
				case TCGCommon.CARDKEYWORD.CHARGE:
					break;

			    //ブースト:
			    case TCGCommon.CARDKEYWORD.BOOST:
					break;

			    //オーバー:
			    case TCGCommon.CARDKEYWORD.OVER:
					break;

			    //選択:
			    case TCGCommon.CARDKEYWORD.CHOICE:
					break;

			    //1周間後蘇生:
			    case TCGCommon.CARDKEYWORD.REVIVE_WEEK:
					break;

			    //蘇生:
			    case TCGCommon.CARDKEYWORD.REVIVE:
					break;

                //ターンエンドでダスト
                case TCGCommon.CARDKEYWORD.TURN_END_DUST:
                    break;

			    //攻撃後ダスト:
			    case TCGCommon.CARDKEYWORD.ATTACK_DID_DUST:
					break;

				//スペルスキル無効
				case TCGCommon.CARDKEYWORD.SPELL_SKILL_INVALID:
					break;

			    //ソウル＋5:
			    case TCGCommon.CARDKEYWORD.ATTACK_SOUL_UP_5:
					break;

			    //攻撃HPゲージが減る:
			    case TCGCommon.CARDKEYWORD.ATTACK_HP:
					break;
			}
        }
		
        keyCor = null;
        yield break;
	}

	/// <summary>
	/// True once the running keyword coroutine has cleared keyCor; the command coroutines poll this
	/// each frame.
	/// </summary>
	private bool GetKeyWordEnd()
	{
		return keyCor == null;
	}

    bool GetSummonEnd()
    {
        return summonEndF;
    }

    /// <summary>
    /// Callback handed to EffectControl.GetSummonMoveCor. It signals the waiting summon coroutine
    /// and drops the panel back to resting depth 1 as the animation ends.
    /// </summary>
    void Summon_CallBack()
    {
        summonEndF = true;
        SetDepth(1);
    }

    /// <summary>
    /// Single entry point for card commands and UI states. Each case starts the coroutine for its
    /// state. Most command cases keep it in cor for GetCorEnd, while status updates, attack wait,
    /// quake, boost, frame animation and UI moves run untracked. States without a case start
    /// nothing. Every call ends with SetFrameTex so the highlight reflects the new state.
    /// </summary>
    public void SwitchCor(UIControl.FIELDCARD_STATE state_)
    {
        // The log text is built on every call but only written when debugLogOn is set in the
        // inspector.
        string test_ = "";
        test_ += "BattleFieldCard";
        test_ += "::";
        test_ += state_.ToString();
        if (debugLogOn)
        {
            BattleDebugLog(test_);
        }


        switch (state_)
        {
            //-------------------------------------------pos---------------------------------------------
            //召喚時
            case UIControl.FIELDCARD_STATE.SUMMON:
                {
                    cor = StartCoroutine(Summon());
                }
                break;
            //召喚(トラップ時)
            case UIControl.FIELDCARD_STATE.SUMMON_TRS:
                {
                    cor = StartCoroutine(Summon_Trs());
                }
                break;

            //ロボコマンド
            case UIControl.FIELDCARD_STATE.ROB_UNIT:
                {
                    cor = StartCoroutine(Rob_Unit());
                }
                break;

            //蘇生コマンド
            case UIControl.FIELDCARD_STATE.REVIVE:
                {
                    cor = StartCoroutine(Revive());
                }
                break;

            case UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL:
                {
                    // The two return paths exclude each other through backF. A card that must
                    // slide back after an attack (backF true) ignores UI_MOVE_LOCAL and waits for
                    // BACK_UNIT.
                    if (GetBackF() == false)
                    {
                        SetUiState(state_);
                        StartCoroutine(UiMoveLocal());
                    }
                    else
                    {
                    }
                }
                break;

            //相手側に戻る時.
            case UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL_ENEMY:
                {
                    if (GetBackF() == false)
                    {
                        SetUiState(state_);
                        StartCoroutine(UiMoveLocal_Enemy());
                    }
                    else
                    {
                    }
                }
                break;

            //チャージ攻撃時.
            case UIControl.FIELDCARD_STATE.ATTACK_CHARGE:
                {
                    cor = StartCoroutine(Attack_Charge());
                }
                break;

            //相手ユニット攻撃時.
            case UIControl.FIELDCARD_STATE.ATTACK_UNIT:
                {
                    SetUiState(state_);
                    cor = StartCoroutine(Attack_Unit());
                }
                break;

            //相手ユーザー攻撃時.
            case UIControl.FIELDCARD_STATE.ATTACK_USER:
                {
                    SetUiState(state_);
                    cor = StartCoroutine(Attack_User());
                }
                break;
            //ダメージ時.
            case UIControl.FIELDCARD_STATE.DAMAGE_UNIT:
                {
                    cor = StartCoroutine(Damage_Unit());
                }
                break;

            //起動時チャージ数
            case UIControl.FIELDCARD_STATE.BOOT_UNIT_CHARGE:
                {
                    cor = StartCoroutine(Boot_Unit_Charge());
                }
                break;

            //起動時トリガーアイコン
            case UIControl.FIELDCARD_STATE.BOOT_TRIGGER:
                {
                    cor = StartCoroutine(Boot_Trigger());
                }
                break;

            //対象ユニットダストコマンド時
            case UIControl.FIELDCARD_STATE.DUST_UNIT:
                {
                    cor = StartCoroutine(Dust_Unit());
                }
                break;

            //対象ユニットダストコマンド時
            case UIControl.FIELDCARD_STATE.DEPRIVED_UNIT:
                {
                    cor = StartCoroutine(Ddprived_Unit());
                }
                break;

            //キーワード付与:
            case UIControl.FIELDCARD_STATE.KEYWORD_ADD:
                {
                    cor = StartCoroutine(Keyword_Add());
                }
                break;

            //キーワード削除:
            case UIControl.FIELDCARD_STATE.KEYWORD_REM:
                {
                    cor = StartCoroutine(Keyword_Rem());
                }
                break;

            //元の位置に戻る時
            case UIControl.FIELDCARD_STATE.BACK_UNIT:
                {
                    if (GetBackF())
                    {
                        SetUiState(state_);
                        StartCoroutine(Back_Unit());
                    }
                    else
                    {
                    }
                }
                break;


			//手札に戻すコマンド
			case UIControl.FIELDCARD_STATE.BACK_HAND:
				{
					// BACK_HAND, DUST_SUMMON_TRS and DUST_SUMMON_BOLT all reuse Dust_Unit, which
					// picks its behaviour from the queued command rather than from this state.
					cor = StartCoroutine(Dust_Unit());
				}
				break;

			//デッキサマリーに戻すコマンド
			case UIControl.FIELDCARD_STATE.DUST_SUMMON_TRS:
				{
					cor = StartCoroutine(Dust_Unit());
				}
				break;

            //ステータスボーナス時
            case UIControl.FIELDCARD_STATE.STATUS_BOUNUS:
                {
                    // Status changes start untracked, so GetCorEnd does not wait for them. Each
                    // one ends by calling SwitchCor(STATUS_UPDATA) itself.
                    StartCoroutine(Status_Bounus());
                }
                break;

            //ステータスチェンジ時
            case UIControl.FIELDCARD_STATE.STATUS_CHANGE:
				{
					StartCoroutine(Status_Change());
				}
				break;

			//ステータスリセット時
			case UIControl.FIELDCARD_STATE.STATUS_RESET:
				{
					StartCoroutine(Status_Reset());
				}
				break;

            //ステータス回復時
			case UIControl.FIELDCARD_STATE.STATUS_RECOVER:
				{
					StartCoroutine(Status_Recover());
				}
				break;

			//ダメージ以外の時のステータス共通更新.
			case UIControl.FIELDCARD_STATE.STATUS_UPDATA:
				{
					StartCoroutine(STATUS_UPDATE());
				}
				break;

			//ターンエンド.
			case UIControl.FIELDCARD_STATE.TURN_END:
				{
					// Turn end resets the attack count to 0 through SetAtk and ends any target
					// line still on screen.
					SetAtk(0, BattleData.BATTLECARDDATA.ATKSTATE.RESET);
                    SelectLine(BattleEffectLine.STATE.END);
				}
				break;

			//アタック待機状態.
            case UIControl.FIELDCARD_STATE.ATTACK_WAIT:
                {
                    // attackF stops a second wait loop from starting while one is running;
                    // AttackWait ends when the flag is cleared.
                    if (GetAttackF() == false)
                    {
                        SetAttackF(true);
                        StartCoroutine(AttackWait());
                    }
                }
                break;

            //ユニット被ダメージ時クエイク.
            case UIControl.FIELDCARD_STATE.UNIT_QUAKE:
                {
                    StartCoroutine(Unit_Quake());
                }
                break;

            //チュートリアル:サモンの時に発動
            case UIControl.FIELDCARD_STATE.TUTORIAL_03:
                {
                    cor = StartCoroutine(Tutorial_03());
                }
                break;

            //エラーコマンド.
            case UIControl.FIELDCARD_STATE.ERROR_CMD:
				{
                    // Server error while this card was waiting on an attack. The attack spent in
                    // OnRelease_BASE_FIELD_UNIT_PLAYER (SetAtk 1, SUBSTRACT) is given back with
                    // SetAtk 1 ADD, and the card stays in use. The wait loop ends only if
                    // ConnectControl already holds this card's reply; otherwise attackF stays set.
                    // Without a pending attack, the card is marked unused and hidden.
                    if (GetAttackF())
                    {

                        //エラー前に自身のログが返ってきていればフラグを戻す.
                        if (ConnectControl.self.GetReciveData_F(GetCdid()))
                        {
                            SetAttackF(false);
                        }
                        else
                        {
                        }

                        //アタックを戻す.
                        SetAtk(1, BattleData.BATTLECARDDATA.ATKSTATE.ADD);

                        SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
                    }
                    else
                    {
                        SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOT);
                        SetUse(false);
                        SetActive(false);
                    }
				}
				break;

            //フレームの取得開始.
			case UIControl.FIELDCARD_STATE.GC_FRAME_START:
			{
                StartCoroutine(Gc_Frame_Start());
			} 
			break;

            //時限爆弾.
            case UIControl.FIELDCARD_STATE.RESET_UNIT_CHARGE:
            {
                cor = StartCoroutine(Reset_Unit_Charge());
            }
            break;

			//召喚(ボルト時)
			case UIControl.FIELDCARD_STATE.DUST_SUMMON_BOLT:
				{
					cor = StartCoroutine(Dust_Unit());
				}
				break;

			//召喚(ボルト時)
			case UIControl.FIELDCARD_STATE.SUMMON_BOLT:
				{
					// Activated before StartCoroutine because a coroutine cannot start on an
					// inactive GameObject.
					SetActive(true);
					cor = StartCoroutine(Summon_Bolt());
				}
				break;

            //イベントキーワード："星光"
            case UIControl.FIELDCARD_STATE.SET_TRRIGER:
				{
					cor = StartCoroutine(Set_Trigger());
				}
				break;

            //イベントキーワード:"オーバー"
            case UIControl.FIELDCARD_STATE.BOOT_BOOST:
                {
                    StartCoroutine(Boot_Boost());
                }
                break;

        }
        // Runs for every state, including ones with no case, so any state change can refresh the
        // highlight frame.
        SetFrameTex();
    }

    /// <summary>
    /// True when no tracked command coroutine is running; untracked ones such as status updates are
    /// not covered.
    /// </summary>
    public bool GetCorEnd()
    {
        return cor == null;
    }

    /// <summary>
    /// Bobs the card along z while an attack is pending. x and y follow whatever else moves the
    /// card. z oscillates around the captured starting z by -30 times the sine of 180 degrees times
    /// frame rate 0; a rate of 0.5 gives sin 90 = 1, putting z 30 below the start. The loop ends
    /// when attackF is cleared or the card becomes USE_NOT.
    /// </summary>
    private IEnumerator AttackWait()
    {
        Vector3 startPos_ = transform.localPosition;

        while (true)
        {

            // The base is rebuilt from the current x and y each frame but keeps the captured z, so
            // the offset does not accumulate.
            Vector3 nowPos_ = new Vector3(transform.localPosition.x, transform.localPosition.y, startPos_.z);
            float deg_ = 180.0f * bottonUI.GetFrameRate(0);
            float sin_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);
            transform.localPosition = nowPos_ + (Vector3.forward * -30.0f * sin_);

            if ((GetAttackF() == false) || (GetUseState() == BattleData.BATTLECARDDATA.USESTATE.USE_NOT))
            {
                break;
            }

            yield return null;

        }

        yield break;
    }

    /// <summary>
    /// Short shake after damage. The quake vector comes from EffectControl for the queued
    /// DamageData and the eased rate. Its sign flips every frame, so the card rocks to alternate
    /// sides for 0.5 seconds of real time. Rotation returns to identity at the end.
    /// </summary>
    private IEnumerator Unit_Quake()
    {
		// Command 0 must be DamageData; otherwise the explicit cast throws InvalidCastException.
		BattleData.DamageData data_ = (BattleData.DamageData)ConnectControl.self.GetCommondList(0);
        // The integer Random.Range excludes its upper bound, so this gives 0 or 1 with equal odds
        // and a starting sign of +1 or -1.
        float randItera_ = UnityEngine.Random.Range(0, 2)==0?1:-1; 
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.5f;
        while(true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            // Real time is used, so Time.timeScale does not slow the shake. The rate reaches 1
            // once 0.5 seconds have passed, which ends the loop.
            float rate_ = EffectControl.self.GetEasing( EffectControl.EASING.Exponential_OUT , 0 , 1 , nowTime_ , limitTime_ );
            Vector3 rot_ = EffectControl.self.GetUnitQuakeVec3( data_ , rate_ );
            rot_ *= randItera_;
            transform.localRotation = Quaternion.Euler(rot_);

            if( rate_ >= 1 )
            {
            break;
            }

            // Flipping the sign every frame is what makes the shake alternate sides.
            randItera_ *= -1;
            yield return null;
        }
        // Clears the last frame's rotation so the card settles level.
        transform.localRotation = Quaternion.identity;
        yield break;
    }

    /// <summary>
    /// Summon sequence. The card is shown at its slot and the BGM stopped if required.
    /// EffectControl then runs the summon animation for the command's effect id while the coroutine
    /// waits for Summon_CallBack. After that the sound restarts, the overheat icons are added when
    /// the summon is flagged, and the SUMMON keyword pass runs and is waited for. The collider
    /// stays off for the whole sequence, and cor is cleared at the end.
    /// </summary>
    private IEnumerator Summon()
    {

        // Reveals the panel that Init left at alpha 0 and marks the card in use.
        pnl.alpha = 1;
        SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
        summonEndF = false;
        float limitTime_ = 0.5f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0;

        // Disabled so the card takes no touches or trigger events until the sequence re-enables it
        // at the bottom.
        GetComponent<BoxCollider>().enabled = false;
        // pos_[1] is the slot for this user and left number; the card jumps there before the
        // animation.
        Vector3[] pos_ = bottonUI.GetFieldCardPos(UIControl.FIELDCARD_STATE.SUMMON, GetUserID(), GetLeftNum());
        transform.localPosition = pos_[1];
		// Both reads take command 0: once cast to SummonData for the overheat flag, once as the
		// base type for the effect id. The cast throws if command 0 is another type.
		BattleData.SummonData sData_ = (BattleData.SummonData)ConnectControl.self.GetCommondList(0);
		BattleData.CommondData cData_ = ConnectControl.self.GetCommondList(0);
        UpdataLbl(false);

        // GetBgmChange decides per card whether the music stops now and whether the summon sound
        // starts after the animation.
        bool changeBgm_ = GetBgmChange(ConnectControl.SOUNDSTATE.STOP);
        if (changeBgm_)
        {
            ConnectControl.self.StopSound();
        }

        // Raised so the card draws above its neighbours during the animation; Summon_CallBack
        // lowers it again.
        SetDepth(10);
        // The animation ends by calling Summon_CallBack, which sets summonEndF and restores depth
        // 1.
        EffectControl.self.GetSummonMoveCor(new SummonWaitAction(Summon_CallBack), (EFFECT_ID)cData_.GetEFID(), gameObject, GetCdid());

        // Polls once per frame; the coroutine waits here for as long as the callback has not run.
        while (true)
        {
            if (GetSummonEnd())
            {
                break;
            }
            yield return null;
        }

        changeBgm_ = GetBgmChange(ConnectControl.SOUNDSTATE.SP_ADD);
        if (changeBgm_)
        {
            ConnectControl.self.StartSound(GetCdid(), ConnectControl.SOUNDSTATE.SP_ADD);
        }
		
        //オーバーヒート.
		if( sData_.GetOh() == 1)
		{
            // An overheat flag of 1 plays a one-shot KEYWORD_005 and keeps a STATUS_014 icon in
            // OBJ_KEY_OVERHEAT, which Dust_Unit and Ddprived_Unit end when the card leaves.
            EffectData eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.KEYWORD_005, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
            EffectControl.self.StartEffect(eData_);
            eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_014, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
            eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
            EffectBase eBase_ = EffectControl.self.StartEffect(eData_);
            uiKey[(int)KEYPARTS.OBJ_KEY_OVERHEAT] = eBase_.gameObject;
		}


        // Keyword icons start only after the summon animation, so they appear on the card in its
        // final place.
        SwitchKeyCor(UIControl.FIELDCARD_STATE.SUMMON);
        while (true)
        {
            if (GetKeyWordEnd())
            {
                break;
            }
            yield return null;
        }

        // Touch and trigger events come back only once the keyword icons are in place.
        GetComponent<BoxCollider>().enabled = true;
        cor = null;
        yield break;
    }

	/// <summary>
	/// Summon variant with no slot move and no overheat check. The command's effect id drives the
	/// animation, falling back to STATUS_010 when that id is 0. The sound check asks about
	/// SP_ADD_TRS, while the sound started is SP_ADD.
	/// </summary>
	private IEnumerator Summon_Trs()
	{

		pnl.alpha = 1;
		SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
		summonEndF = false;
		float limitTime_ = 0.5f;
		float startTime_ = Time.realtimeSinceStartup;
		float rate_ = 0;
        BattleData.CommondData cData_ = ConnectControl.self.GetCommondList(0);

		GetComponent<BoxCollider>().enabled = false;

        UpdataLbl(false);

        // Example: a command with effect id 0 plays STATUS_010; any other id is used as it stands.
        EFFECT_ID effID_ = EFFECT_ID.STATUS_010;
        if(cData_.GetEFID() != 0 )
        {
            effID_ = (EFFECT_ID)cData_.GetEFID();
        }

		//エフェクトが入っている場合召喚エフェクトとは別のエフェクトを再生。
		bool changeBgm_ = GetBgmChange(ConnectControl.SOUNDSTATE.STOP);
		if (changeBgm_)
		{
			ConnectControl.self.StopSound();
		}
		
        SetDepth(10);
        EffectControl.self.GetSummonMoveCor(new SummonWaitAction(Summon_CallBack), effID_, gameObject, GetCdid());

		while (true)
		{
			if (GetSummonEnd())
			{
				break;
			}
			yield return null;
		}

		changeBgm_ = GetBgmChange(ConnectControl.SOUNDSTATE.SP_ADD_TRS);
		if (changeBgm_)
		{
			ConnectControl.self.StartSound(GetCdid(), ConnectControl.SOUNDSTATE.SP_ADD);
		}
		
        SwitchKeyCor(UIControl.FIELDCARD_STATE.SUMMON);
		while (true)
		{
			if (GetKeyWordEnd())
			{
				break;
			}
			yield return null;
		}

		GetComponent<BoxCollider>().enabled = true;
		cor = null;
		yield break;
	}

	/// <summary>
	/// Slides the card from pos_[0] to pos_[1] in 0.2 seconds with linear timing while a one-shot
	/// STATUS_009 plays, then runs the SUMMON keyword pass. Unlike the summons, it neither waits
	/// for a callback nor touches depth or sound.
	/// </summary>
	private IEnumerator Rob_Unit()
	{
        SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
        pnl.alpha = 1;
        float limitTime_ = 0.2f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0;

        GetComponent<BoxCollider>().enabled = false;

        Vector3[] pos_ = bottonUI.GetFieldCardPos(UIControl.FIELDCARD_STATE.ROB_UNIT, GetUserID(), GetLeftNum());

        UpdataLbl(false);
        EffectData eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_009, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
        EffectBase base_ = EffectControl.self.StartEffect(eData_);
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            // Linear rate: at 0.1 seconds it is 0.5, halfway. It can pass 1 on the last frame, but
            // Vector3.Lerp clamps t to 0..1, so the card stops exactly at pos_[1].
            rate_ = nowTime_ / limitTime_;

            transform.localPosition = Vector3.Lerp(pos_[0], pos_[1], rate_);

            if (rate_ >= 1)
            {
                break;
            }
            yield return null;
        }

        // The icons are started with the SUMMON keyword pass once the slide is over.
        SwitchKeyCor(UIControl.FIELDCARD_STATE.SUMMON);
        while (true)
        {
            if (GetKeyWordEnd())
            {
                break;
            }
            yield return null;
        }

        GetComponent<BoxCollider>().enabled = true;
        cor = null;
        yield break;
	}

	/// <summary>
	/// Revival. Cost, power and HP (current and base), keywords and trigger bits are copied from
	/// ReviveData into the card data, which is then written back to ConnectControl. The summon
	/// animation follows with the fixed STATUS_005 effect, then the SUMMON keyword pass.
	/// </summary>
	private IEnumerator Revive()
	{
        SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
		pnl.alpha = 1;
		summonEndF = false;
        float limitTime_ = 0.5f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0;

        GetComponent<BoxCollider>().enabled = false;
        Vector3[] pos_ = bottonUI.GetFieldCardPos(UIControl.FIELDCARD_STATE.SUMMON, GetUserID(), GetLeftNum());
        transform.localPosition = pos_[1];
		
		BattleData.ReviveData rData_ = (BattleData.ReviveData)ConnectControl.self.GetCommondList(0);

		// Cost gets the same value for now and base, while power and HP take their current and
		// maximum values separately.
		basecardData.SetNow(BattleData.STATUS_UPDATE.COST		, rData_.GetCost());
		basecardData.SetBase(BattleData.STATUS_UPDATE.COST		, rData_.GetCost());
		basecardData.SetNow(BattleData.STATUS_UPDATE.POWER		, rData_.GetPowerNow());
		basecardData.SetBase(BattleData.STATUS_UPDATE.POWER	, rData_.GetPowerMax());
		basecardData.SetNow(BattleData.STATUS_UPDATE.HP		, rData_.GetHpNow());
		basecardData.SetBase(BattleData.STATUS_UPDATE.HP		, rData_.GetHpMax());

		// Keywords are replaced before the keyword pass below, so the icons match the revived
		// state.
		basecardData.SetKeywordIds(rData_.GetKeyWords());
		basecardData.SetTriggerBit(rData_.GetTriggerBit());
		// Stored under the command's cdid so later lookups through ConnectControl see the revived
		// values.
		ConnectControl.self.SetCardData(rData_.GetCdid() , basecardData);

        UpdataLbl(false);
        bool changeBgm_ = GetBgmChange( ConnectControl.SOUNDSTATE.STOP );
        if (changeBgm_)
		{
			ConnectControl.self.StopSound();
		}
		
        SetDepth(10);
        // STATUS_005 is fixed here; the command's effect id is not read.
        EffectControl.self.GetSummonMoveCor(new SummonWaitAction(Summon_CallBack), EFFECT_ID.STATUS_005, gameObject, GetCdid());

		while (true)
		{
			if (GetSummonEnd())
			{
				break;
			}
			yield return null;
		}

        changeBgm_ = GetBgmChange(ConnectControl.SOUNDSTATE.SP_ADD);
        if (changeBgm_)
		{
			ConnectControl.self.StartSound(GetCdid(), ConnectControl.SOUNDSTATE.SP_ADD);
		}
		
        SwitchKeyCor(UIControl.FIELDCARD_STATE.SUMMON);
		while (true)
		{
			if (GetKeyWordEnd())
			{
				break;
			}
			yield return null;
		}

		GetComponent<BoxCollider>().enabled = true;
		cor = null;
		yield break;
    }

    /// <summary>
    /// Eases the card from pos_[0] to pos_[1] in 0.5 seconds with Exponential_OUT. It stops early
    /// once uiState is no longer UI_MOVE_LOCAL, and it does not reset uiState when it completes.
    /// </summary>
    private IEnumerator UiMoveLocal()
    {
        float limitTime_ = 0.5f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0;
        Vector3[] pos_ = bottonUI.GetFieldCardPos(UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL, GetUserID(), GetLeftNum());
        while (true)
        {
            //終了の場合はコルーチン終了
            if (GetUIStateF(UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL) == false )
            {
                break;
            }

            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            // GetEasing maps elapsed real time against limitTime_ onto 0..1; the loop ends when it
            // reports 1.
            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0, 1, nowTime_, limitTime_);
            transform.localPosition = Vector3.Lerp(pos_[0], pos_[1], rate_);
            if (rate_ >= 1)
            {
                break;
            }
            yield return null;
        }

        yield break;
    }

    /// <summary>
    /// Same move as UiMoveLocal, using the enemy-side positions and its own state check; it clears
    /// uiCor when it ends.
    /// </summary>
    private IEnumerator UiMoveLocal_Enemy()
    {

        float limitTime_ = 0.5f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0;
        Vector3[] pos_ = bottonUI.GetFieldCardPos(UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL_ENEMY, GetUserID(), GetLeftNum());

        while (true)
        {
            //終了の場合はコルーチン終了
            if (GetUIStateF(UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL_ENEMY) == false)
            {
                break;
            }

            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0, 1, nowTime_, limitTime_);
            transform.localPosition = Vector3.Lerp(pos_[0], pos_[1], rate_);
            if (rate_ >= 1)
            {
                break;
            }
            yield return null;
        }

		uiCor = null;
        yield break;
    }

    /// <summary>
    /// Only re-enables the collider and clears cor; no movement plays for a charge attack.
    /// </summary>
    private IEnumerator Attack_Charge()
    {
        float limitTime_ = 0.3f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0;

		GetComponent<BoxCollider>().enabled = true;
		cor = null;
		yield break;
    }

    /// <summary>
    /// Lunge toward an enemy unit. attackF, and with it AttackWait, is cleared when ConnectControl
    /// already holds this card's reply or the game is any tutorial. The attack voice starts here
    /// only for the other side's cards, because OnRelease_BASE_FIELD_UNIT_PLAYER already started it
    /// for the local user. After the lunge, backF is set unless ConnectControl holds an ATTACK_UNIT
    /// command for this card, which enables BACK_UNIT.
    /// </summary>
    private IEnumerator Attack_Unit()
    {
        //チェック前にソウルを下げたため自分で戻すようにした.
        if( ConnectControl.self.GetReciveData_F( GetCdid() ) ||
            ConnectControl.self.GetGameType( false ) == TCGCommon.GAMETYPE.TUTORIAL_01 ||
            ConnectControl.self.GetGameType( false ) == TCGCommon.GAMETYPE.TUTORIAL_02 ||
            ConnectControl.self.GetGameType( false ) == TCGCommon.GAMETYPE.TUTORIAL_03 ||
			ConnectControl.self.GetGameType( false ) == TCGCommon.GAMETYPE.TUTORIAL_04 ||
            ConnectControl.self.GetGameType( false ) == TCGCommon.GAMETYPE.TUTORIAL_05 )
        {
            SetAttackF(false);
        }

        if( !GetIsDrop( PnlBottomUI.CHECK_SELECT.USERCARD ) )
        {
            BattleData.VOICECHECKDATA vData_ = new BattleData.VOICECHECKDATA( BattleData.VOICECHECKDATA.TIMING.ATTACK , basecardData.GetId() );
            vData_ = ConnectControl.self.GetVoice_Specials( vData_ );
            ConnectControl.self.StartVoice( vData_ );
        }

		
        // Start and target positions for the lunge, in the order Attack_Move reads them: index 0
        // the start, index 1 the target.
        Vector3[] pos_ = bottonUI.GetFieldCardPos(UIControl.FIELDCARD_STATE.ATTACK_UNIT, GetUserID(), GetLeftNum());
        SetDepth(10);
        // Waits for the lunge. 150 is how far short of the target the card stops, in bottom-layer
        // units; Attack_User uses 180.
        yield return StartCoroutine( Attack_Move( pos_ , 150 ) );
        if(!ConnectControl.self.GetCommondCardData( GetCdid() , ConnectControl.COMMOND.ATTACK_UNIT ) )
        {
            SetBackF(true);
        }
        cor = null;
        yield break;
    }

    /// <summary>
    /// Same flow as Attack_Unit, with the user-target position and a lunge length of 180. It also
    /// checks for an ATTACK_UNIT command, the one both release paths send.
    /// </summary>
    private IEnumerator Attack_User()
    {
        if( ConnectControl.self.GetReciveData_F( GetCdid() ) ||
            ConnectControl.self.GetGameType( false ) == TCGCommon.GAMETYPE.TUTORIAL_01 ||
            ConnectControl.self.GetGameType( false ) == TCGCommon.GAMETYPE.TUTORIAL_02 ||
            ConnectControl.self.GetGameType( false ) == TCGCommon.GAMETYPE.TUTORIAL_03 ||
			ConnectControl.self.GetGameType( false ) == TCGCommon.GAMETYPE.TUTORIAL_04 ||
            ConnectControl.self.GetGameType( false ) == TCGCommon.GAMETYPE.TUTORIAL_05 )
        {
            SetAttackF(false);
        }

		
        float limitTime_ = 0.3f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0;

        SetDepth(10);


        Vector3[] pos_ = bottonUI.GetFieldCardPos(UIControl.FIELDCARD_STATE.ATTACK_USER, GetUserID(), GetLeftNum());
        if( !GetIsDrop( PnlBottomUI.CHECK_SELECT.USERCARD ) )
        {
            BattleData.VOICECHECKDATA vData_ = new BattleData.VOICECHECKDATA( BattleData.VOICECHECKDATA.TIMING.ATTACK , basecardData.GetId() );
            vData_ = ConnectControl.self.GetVoice_Specials( vData_ );
            ConnectControl.self.StartVoice( vData_ );
        }

        yield return StartCoroutine( Attack_Move( pos_ , 180 ) );
        if (!ConnectControl.self.GetCommondCardData(GetCdid(), ConnectControl.COMMOND.ATTACK_UNIT))
        {
            SetBackF(true);
        }
        cor = null;
        yield break;
    }

    /// <summary>
    /// Lunges in world space from pos[0] toward pos[1], stopping length_ short of it along the line
    /// between them, over 0.2 seconds with Exponential_OUT. Example: direction (1, 0, 0), length_
    /// 150 and a bottom layer x scale of 0.0025 give an offset of 0.375, so the card stops 0.375
    /// world units before pos[1].
    /// </summary>
    private IEnumerator Attack_Move( Vector3[] pos , float length_)
    {
        float limitTime_ = 0.2f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0;

		Vector3[] pos_;
		// pos_ refers to the same array as pos; nothing here writes to it.
		pos_ = pos;

		Vector3 sa_ = pos[1] - pos_[0];
		sa_.Normalize();
        // The layer scale converts length_ from layer units to world units, because this move sets
        // transform.position rather than localPosition.
        float scaleX_ = uiControl.GetLayer2D(UIControl.LAYER.BOTTOM).localScale.x;
        sa_ = sa_ * length_ * scaleX_;
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0, 1, nowTime_, limitTime_);
            transform.position = Vector3.Lerp(pos_[0], pos_[1] - sa_, rate_);
            if (rate_ >= 1)
            {
                break;
            }
            yield return null;
        }
        yield break;
    }


    /// <summary>
    /// Plays the attack effect for the queued DamageData and waits until it reports its event. It
    /// then lowers HP by the damage, shows the damage number, and starts the status refresh and the
    /// quake. HP changes only after the hit effect has signalled.
    /// </summary>
    private IEnumerator Damage_Unit()
    {
        BattleData.DamageData data_ = (BattleData.DamageData)ConnectControl.self.GetCommondList(0);

        // The target is EFFECTTARGET value 2 when the command user is 0, and 4 otherwise.
        EffectControl.EFFECTTARGET eff_Target_ = (EffectControl.EFFECTTARGET)( (int)ConnectControl.self.GetCommondUser() == 0 ? 2 : 4);
        int damage_ = data_.GetDamage();
		EffectData eData_ = EffectControl.self.GetAttakEffectBase((EFFECT_ID)data_.GetEfid(), damage_ , eff_Target_, gameObject, gameObject );
		EffectBase eBase_ = EffectControl.self.StartEffect(eData_);

		//エフェクト終了まで待機
		if (eBase_ != null)
		{
			// Waits for GetIsEvent to turn true; a null effect skips the wait.
			while (true)
			{
				if (eBase_.GetIsEvent())
				{
					break;
				}
				yield return null;
			}
		}

        basecardData.UpdateHp(BattleData.STATUS_UPDATE.DAMAGE, damage_);

        EffectData dmData_ = EffectControl.self.GetDamageEffectBase(damage_, eff_Target_, gameObject, gameObject);
        EffectBase base_ = EffectControl.self.StartEffect(dmData_);

        // STATUS_UPDATA runs first so the labels show the new HP, then the quake; both run
        // untracked.
        SwitchCor(UIControl.FIELDCARD_STATE.STATUS_UPDATA);
        SwitchCor(UIControl.FIELDCARD_STATE.UNIT_QUAKE);
        cor = null;
        yield break;
    }

    /// <summary>
    /// Sets the charge count from the skill data's GetItera value and starts the status refresh.
    /// </summary>
    private IEnumerator Boot_Unit_Charge()
    {


		BattleData.SkillData sData_ = (BattleData.SkillData)ConnectControl.self.GetCommondList(0);
		SetChargeCount(sData_.GetItera());
        //オーバーヒートの場合はチャージ数の変化の変更が反映されないのでここでアイコンのフレーム変化を開始させています.
        SwitchCor( UIControl.FIELDCARD_STATE.STATUS_UPDATA );

        cor = null;
        yield break;
    }

    /// <summary>
    /// Flashes a trigger icon on the card. The icon id from GetItera is stored as the save trigger
    /// icon, which KeywWordFrame polls every frame; a change makes it jump to that icon and play
    /// the flash. After the STATUS_013 skill effect signals, the id goes back to -1, the idle value
    /// KeywWordFrame also starts from.
    /// </summary>
    private IEnumerator Boot_Trigger()
	{
        BattleData.SkillData sData_ = (BattleData.SkillData)ConnectControl.self.GetCommondList(0);
        EffectControl.EFFECTTARGET eff_Target_ = (EffectControl.EFFECTTARGET)((int)ConnectControl.self.GetCommondUser() == 0 ? 2 : 4);
        basecardData.SetSaveTriggerIcon(sData_.GetItera());
		
		EffectData eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_013, eff_Target_, gameObject, gameObject);
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.SKILL);
		EffectBase eBase_ = EffectControl.self.StartEffect(eData_);

		if (eBase_ != null)
		{
			while (true)
			{
				if (eBase_.GetIsEvent())
				{
					break;
				}
				yield return null;
			}
		}

		// Reset so that a later trigger with the same icon id is seen as a change again.
		basecardData.SetSaveTriggerIcon(-1);
		cor = null;
        yield break;
	}

    /// <summary>
    /// Removal without a death effect. It marks the card unused, ends the overheat icon and the
    /// target line, runs the DUST_UNIT keyword teardown and waits for it, then hides the card.
    /// </summary>
    private IEnumerator Ddprived_Unit()
    {
        BattleData.CommondData cmd_ = ConnectControl.self.GetCommondList(0);

        // USE_NOT also ends KeywWordFrame on its next frame and AttackWait at its next check.
        SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOT);
        SetUse(false);

        if (uiKey[(int)KEYPARTS.OBJ_KEY_OVERHEAT] != null)
        {
            uiKey[(int)KEYPARTS.OBJ_KEY_OVERHEAT].GetComponent<EffectBase>().SetIsEvent(false);
            uiKey[(int)KEYPARTS.OBJ_KEY_OVERHEAT] = null;
        }

        SelectLine(BattleEffectLine.STATE.END);

		SwitchKeyCor(UIControl.FIELDCARD_STATE.DUST_UNIT);

		while (true)
		{
			if (GetKeyWordEnd())
			{
				break;
			}
			yield return null;
		}
		// Hiding the GameObject also stops the other coroutines on this card.
		SetActive(false);

        cor = null;
		yield break;
    }

    /// <summary>
    /// Shared exit path for dust, return to hand, return to deck and bolt commands. The first
    /// switch turns the queued command into stateItera_: 0 does no teardown, 1 ends the use state,
    /// overheat, line and keyword icons, and 2 ends keyword icons only. The second switch then
    /// plays the exit sound, voice and effect for each command and hides the card.
    /// </summary>
    private IEnumerator Dust_Unit()
    {
        BattleData.CommondData cmd_ = ConnectControl.self.GetCommondList(0);
        ConnectControl.COMMOND commond = cmd_.GetCommond();
        int stateItera_ = 0;
        int normalDust = 1;

        switch (commond)
        {
            case ConnectControl.COMMOND.DUST_UNIT:
                // A DUST_UNIT command without an effect id leaves stateItera_ at 0. There is no
                // teardown here, and the default branch below is skipped too, so the card stays
                // visible.
                if (cmd_.GetIsEffectID())
                {
                    stateItera_ = normalDust;
                }
                break;

            case ConnectControl.COMMOND.SUMMON_UNIT_BOLT:
                stateItera_ = 2;
                break;
            case ConnectControl.COMMOND.UNIT_BACK_DECK:
                stateItera_ = 1;
                break;
            // Every other command, including BACK_HAND, takes the full teardown.
            default:
                stateItera_ = normalDust;
                break;
        }


        switch (stateItera_)
        {
            case 0:
                break;

            //ロボコマンド.
            case 1:
                {
                    SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOT);
                    SetUse(false);

                    if (uiKey[(int)KEYPARTS.OBJ_KEY_OVERHEAT] != null)
                    {
                        uiKey[(int)KEYPARTS.OBJ_KEY_OVERHEAT].GetComponent<EffectBase>().SetIsEvent(false);
                        uiKey[(int)KEYPARTS.OBJ_KEY_OVERHEAT] = null;
                    }

                    SelectLine(BattleEffectLine.STATE.END);

                    SwitchKeyCor(UIControl.FIELDCARD_STATE.DUST_UNIT);

                    while (true)
                    {
                        if (GetKeyWordEnd())
                        {
                            break;
                        }
                        yield return null;
                    }
                }
                break;

            //ボルトcmd.
            case 2:
                {
                    // Bolt removal keeps the use state and overheat icon and only ends keyword
                    // icons.
                    SwitchKeyCor(UIControl.FIELDCARD_STATE.DUST_UNIT);

                    while (true)
                    {
                        if (GetKeyWordEnd())
                        {
                            break;
                        }
                        yield return null;
                    }
                }
                break;
        }

        switch (commond)
        {
            // Both return commands play STATUS_011, hide the card and close its detail panel,
            // after the optional SP_SUB sound.
            case ConnectControl.COMMOND.BACK_HAND:
            case ConnectControl.COMMOND.UNIT_BACK_DECK:
                if (GetBgmChange(ConnectControl.SOUNDSTATE.SP_SUB))
                {
                    ConnectControl.self.StartSound(GetCdid(), ConnectControl.SOUNDSTATE.SP_SUB);
                }

                {
                    EffectData eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_011, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                    {
                        EffectBase base_ = EffectControl.self.StartEffect(eData_);
                    }

                    SetActive(false);
                    uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_SUBSTRACT, basecardData);
                }
                break;

            // This command only starts the sound; the card is not hidden here.
            case ConnectControl.COMMOND.SUMMON_UNIT_OS_TRS:

                if (GetBgmChange(ConnectControl.SOUNDSTATE.SP_SUB_TRS))
                {
                    ConnectControl.self.StartSound(GetCdid(), ConnectControl.SOUNDSTATE.SP_SUB);
                }
                break;

            // Bolt plays the death voice and the SP_SUB_REP sound, then hides the card without a
            // separate effect.
            case ConnectControl.COMMOND.SUMMON_UNIT_BOLT:

                {
                    BattleData.VOICECHECKDATA vData_ = new BattleData.VOICECHECKDATA( BattleData.VOICECHECKDATA.TIMING.DEATH , basecardData.GetId() );
                    vData_ = ConnectControl.self.GetVoice_Specials( vData_ );
                    ConnectControl.self.StartVoice( vData_ );
                }

                if (GetBgmChange(ConnectControl.SOUNDSTATE.SP_SUB_REP))
                {
                    ConnectControl.self.StartSound(GetCdid(), ConnectControl.SOUNDSTATE.SP_SUB_REP);
                }
                SetActive(false);
                uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_SUBSTRACT, basecardData);
                break;

            default:
                // Reached only with stateItera_ 1, so the DUST_UNIT-without-effect case does
                // nothing at all here.
                if (stateItera_ == normalDust)
                {
					// The death voice plays only when GetCommondData(DUST_UNIT, false) returns
					// false.
					bool isF_ = ConnectControl.self.GetCommondData(ConnectControl.COMMOND.DUST_UNIT, false);

					if( isF_ == false )
					{
						BattleData.VOICECHECKDATA vData_ = new BattleData.VOICECHECKDATA( BattleData.VOICECHECKDATA.TIMING.DEATH , basecardData.GetId() );
						vData_ = ConnectControl.self.GetVoice_Specials( vData_ );
						ConnectControl.self.StartVoice( vData_ );
					}
					
                    if (GetBgmChange(ConnectControl.SOUNDSTATE.SP_SUB))
                    {
                        ConnectControl.self.StartSound(GetCdid(), ConnectControl.SOUNDSTATE.SP_SUB);
                    }

                    // Hides every uiTex widget before the command's own effect plays over the
                    // empty slot.
                    SetMainTex(UIControl.FIELDCARD_STATE.DUST_UNIT);

                    EffectData eData_ = new EffectData((EFFECT_ID)(int)cmd_.GetEFID(), EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
                    EffectBase base_ = EffectControl.self.StartEffect(eData_);

                    SetActive(false);
                    uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_SUBSTRACT, basecardData);
				}
				break;
        }
        cor = null;
        yield break;
    }

    /// <summary>
    /// Adds the command's keywords to the card data, runs the add pass that starts icons only for
    /// the appended entries, then refreshes the status display. The update has to come first
    /// because AddKeyWordCor compares the old and current lists.
    /// </summary>
    private IEnumerator Keyword_Add()
    {

		int state_ = (int)ConnectControl.self.GetCommondUser();
		BattleData.StatusBonusData data_ = (BattleData.StatusBonusData)ConnectControl.self.GetCommondList(0);
        basecardData.UpdataKeyWord(BattleData.STATUS_UPDATE.ADD, data_.GetKeyword());

        SwitchKeyCor(UIControl.FIELDCARD_STATE.KEYWORD_ADD);
        while (true)
        {
            if (GetKeyWordEnd())
            {
                break;
            }
            yield return null;
        }

        SwitchCor(UIControl.FIELDCARD_STATE.STATUS_UPDATA);
        cor = null;
        yield break;
    }

    /// <summary>
    /// Removal counterpart: subtracts the keywords, then ResetKeyWordCor ends the icons of keywords
    /// missing from the current list.
    /// </summary>
    private IEnumerator Keyword_Rem()
    {
		int state_ = (int)ConnectControl.self.GetCommondUser();
		BattleData.StatusBonusData data_ = (BattleData.StatusBonusData)ConnectControl.self.GetCommondList(0);
        basecardData.UpdataKeyWord(BattleData.STATUS_UPDATE.SUBSTRACT, data_.GetKeyword());

        SwitchKeyCor(UIControl.FIELDCARD_STATE.KEYWORD_REM);
        while (true)
        {
            if (GetKeyWordEnd())
            {
                break;
            }
            yield return null;
        }

        SwitchCor(UIControl.FIELDCARD_STATE.STATUS_UPDATA);
        cor = null;
        yield break;
    }

    /// <summary>
    /// Slides the card back to its slot after an attack. The start is captured once, but the
    /// destination is asked for each frame, so the card follows the slot if it moves. uiState goes
    /// to MAX on arrival. Whether the move arrives or is cancelled by another state, depth, frame,
    /// backF and uiCor are reset afterwards.
    /// </summary>
    private IEnumerator Back_Unit()
    {
        BattleData.PCDATA pData_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
        int state_ = pData_.GetLong(BattleData.PCDATA.LONG.MID) == GetUserID() ? 0 : 1;
        Vector3[] pos_ = bottonUI.GetFieldCardPos(UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL, GetUserID(), GetLeftNum());


        float limitTime_ = 0.5f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0;
        
        while (true)
        {
            // Recomputed every frame because the slot can shift during the 0.5 second move.
            Vector3[] nowPos_ = bottonUI.GetFieldCardPos(UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL, GetUserID(), GetLeftNum());

            //基本終了_終了の場合はコルーチン終了
            if (GetUIStateF(UIControl.FIELDCARD_STATE.BACK_UNIT) == false)
            {
                break;
            }

            
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0, 1, nowTime_, limitTime_);

            transform.localPosition = Vector3.Lerp(pos_[0], nowPos_[1], rate_);

            if (rate_ >= 1)
            {
                // MAX marks no UI move as active, so later GetUIStateF checks for any move state
                // fail until SwitchCor sets one.
                SetUiState(UIControl.FIELDCARD_STATE.MAX);
                break;
            }
            yield return null;
        }

        // These resets run after both loop exits, so a cancelled return still lands at resting
        // depth with backF cleared.
        SetDepth(1);
        SetFrameTex();
        SetBackF(false);
        uiCor = null;

        yield break;
    }

    /// <summary>
    /// Applies status bonuses from StatusBonusData. For each flagged stat, the gain is the new
    /// bonus minus the current one, read before the update replaces it. The buff effect STATUS_001
    /// plays when HP or power gained. Otherwise, including zero change and cost-only changes, the
    /// debuff STATUS_BAD_001 plays.
    /// </summary>
    private IEnumerator Status_Bounus()
    {
		int state_ = (int)ConnectControl.self.GetCommondUser();
		BattleData.StatusBonusData data_ = (BattleData.StatusBonusData)ConnectControl.self.GetCommondList(0);

        bool powerChange_ = data_.GetChangePow();
        bool hpChange_ = data_.GetChangeHp();
        bool costChange_ = data_.GetChangeCost();
        int[] pow_ = data_.GetPower();
        int[] hp_ = data_.GetHp();
        int[] cost_ = data_.GetCost();
        int powerBonus_ = 0;
        int hpBonus_ = 0;
        int costBounus_ = 0;

        if (powerChange_)
        {
            // Example: a current power bonus of 1 and pow_[0] of 3 give a gain of 2, which selects
            // STATUS_001.
            powerBonus_ = (pow_[0] - GetCardData().GetBonus(BattleData.STATUS_UPDATE.POWER));
            basecardData.UpdatePower( BattleData.STATUS_UPDATE.BONUS, pow_ );
        }
        if (hpChange_)
        {
            hpBonus_ = (hp_[0] - GetCardData().GetBonus(BattleData.STATUS_UPDATE.HP));
            basecardData.UpdateHp(BattleData.STATUS_UPDATE.BONUS, 0, hp_);
        }
        if (costChange_)
        {
            costBounus_ = (cost_[0] - GetCardData().GetBonus(BattleData.STATUS_UPDATE.COST));
            basecardData.UpdateCost(BattleData.STATUS_UPDATE.BONUS, cost_);

        }


        EFFECT_ID id_ = (hpBonus_ > 0 || powerBonus_ > 0) ? EFFECT_ID.STATUS_001 : EFFECT_ID.STATUS_BAD_001;
        EffectData eData_ = new EffectData(id_, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
		EffectBase eBase_ = EffectControl.self.StartEffect( eData_ );

        SwitchCor(UIControl.FIELDCARD_STATE.STATUS_UPDATA);

        yield break;
    }

    private IEnumerator Status_Change()
    {
		int state_ = (int)ConnectControl.self.GetCommondUser();
		BattleData.StatusChangeData data_ = (BattleData.StatusChangeData)ConnectControl.self.GetCommondList(0);

        bool hpChange_ = data_.GetChangeHp();
        bool powerChange_ = data_.GetChangePow();
        bool costChange_ = data_.GetChangeCost();
        int[] hp_ 			= data_.GetHp();
        int[] pow_ 			= data_.GetPow();
        int[] cost_ 		= data_.GetCst();
        // These gains are computed for all three stats before the flags are checked, so each array
        // must have at least one element even when its flag is false.
        int hpBonus_ = hp_[0] - basecardData.GetBonus(BattleData.STATUS_UPDATE.HP);
        int powBonus_ = pow_[0] - basecardData.GetBonus(BattleData.STATUS_UPDATE.POWER);
        int costBonus_ = cost_[0] - basecardData.GetBonus(BattleData.STATUS_UPDATE.COST);

        if (hpChange_)
        {
            basecardData.UpdateHp(BattleData.STATUS_UPDATE.CHANGE, 0, hp_);
        }
        if (powerChange_)
        {
            basecardData.UpdatePower( BattleData.STATUS_UPDATE.CHANGE, pow_ );
        }
        if (costChange_)
        {
            basecardData.UpdateCost(BattleData.STATUS_UPDATE.CHANGE, cost_);
        }


        // Same effect choice as Status_Bounus: a positive HP or power gain plays STATUS_001,
        // anything else STATUS_BAD_001.
        EFFECT_ID id_ = (hpBonus_ > 0 || powBonus_ > 0) ? EFFECT_ID.STATUS_001 : EFFECT_ID.STATUS_BAD_001;
        EffectData eData_ = new EffectData(id_, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
		EffectBase eBase_ = EffectControl.self.StartEffect( eData_ );

        SwitchCor(UIControl.FIELDCARD_STATE.STATUS_UPDATA);
        yield break;
    }

    /// <summary>
    /// Full reset. HP, power and cost go back to their reset values, keywords are replaced by a
    /// fixed one-entry list, triggers and the hand trigger are cleared, and targets are set again.
    /// The KEYWORD_RESET pass then ends lost icons and adds the silence icon, and only after that
    /// does STATUS_012 play.
    /// </summary>
    private IEnumerator Status_Reset()
    {
        int state_ = (int)ConnectControl.self.GetCommondUser();
        BattleData.StatusResetData data_ = (BattleData.StatusResetData)ConnectControl.self.GetCommondList(0);
        BattleData.StatusResetData.Reset rData_ = data_.GetResetData();

        int[] hp_ = rData_.GetHp();
        int[] pow_ = rData_.GetPow();
        int[] cost_ = rData_.GetCost();
		basecardData.UpdateHp( BattleData.STATUS_UPDATE.RESET, 0 , hp_);
		basecardData.UpdatePower(BattleData.STATUS_UPDATE.RESET, pow_);
		basecardData.UpdateCost(BattleData.STATUS_UPDATE.RESET, cost_);
		// The keyword list is replaced before the keyword pass, so ResetKeyWordCor sees every
		// other old keyword as lost.
		basecardData.UpdataKeyWord(BattleData.STATUS_UPDATE.RESET, new long[]{16});
        basecardData.UpdataTrigger(BattleData.STATUS_UPDATE.RESET, 0);
        // SetTarget receives the card's current skill targets 0 and 1, with 0 as its third value.
        basecardData.SetTarget(basecardData.GetSkillTarget(0), basecardData.GetSkillTarget(1), 0);
        SetHandTriggerID(TCGCommon.CARDHANDTRIGGER.NONE);

        //足をきって前にのめるのでキーワードリセットを待ってから再生.
		SwitchKeyCor( UIControl.FIELDCARD_STATE.KEYWORD_RESET );
		while( true )
		{
			if( GetKeyWordEnd() )
			{
				break;
			}
			yield return null;
		}

        EffectData eData_ = new EffectData(EFFECT_ID.STATUS_012, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
        EffectBase eBase_ = EffectControl.self.StartEffect(eData_);

		SwitchCor( UIControl.FIELDCARD_STATE.STATUS_UPDATA );
        yield break;
    }

    private IEnumerator Status_Recover()
    {
        int state_ = (int)ConnectControl.self.GetCommondUser();
        BattleData.RecoverData data_ = (BattleData.RecoverData)ConnectControl.self.GetCommondList(0);
		// Heals by the command's amount, plays STATUS_004 and refreshes the status display.
		basecardData.UpdateHp( BattleData.STATUS_UPDATE.RECOVER , data_.GetRecover());
        EffectData eData_ = new EffectData(EFFECT_ID.STATUS_004, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
        EffectBase eBase_ = EffectControl.self.StartEffect(eData_);

        SwitchCor(UIControl.FIELDCARD_STATE.STATUS_UPDATA);
        yield break;
    }

#region ---release---
    //チュートリアル:付与されたステータスに対応するキーワードに反応して発動
    private IEnumerator Tutorial_03()
    {

        // Tutorial step tied to keywords. For each keyword it asks uiControl whether a tutorial
        // state applies. When one does, the dialog opens only for the local user's own card, and
        // the coroutine waits until the tutorial UI flag is off before checking the next keyword.
        // cor is cleared once every keyword has been checked.
        TUTORIAL3_STATE t_State_ = uiControl.GetTutorial_03( CARDKEYWORD.MAX , GetCdid() , 1 );
        long[] nowKeyWord_ = GetKeyWords(0);


        bool isCheckF_ = ( t_State_ != TUTORIAL3_STATE.MAX );

        //全キーワードでチェック.
		for (int loop = 0; loop < nowKeyWord_.Length; ++loop)
		{
            TCGCommon.CARDKEYWORD key_ = (TCGCommon.CARDKEYWORD)nowKeyWord_[loop];
            // TUTORIAL3_STATE.MAX means no tutorial step for this keyword.
            t_State_ = uiControl.GetTutorial_03(key_ , 0 , 1);

            isCheckF_ = ( t_State_ != TUTORIAL3_STATE.MAX );
            if (isCheckF_)
            {
                //自分がマスターの場合ステート表示.
                if (GetUserID() == ConnectControl.self.GetMiD())
                {
                    BattleBaseCard baseCard_ = GetComponent<BattleBaseCard>();
                    uiControl.SwitchUI(UIControl.UI_STATE.TUTORIAL_DIALOG_IN, ConnectControl.STATUS.MAX, baseCard_, Vector3.one, ((int)t_State_));
                }

                //チュートリアル表示が閉じるまで待機.
                while (true)
                {
                    // For an opponent's card no dialog is opened, so this wait ends as soon as no
                    // tutorial UI is showing.
                    bool isF_ = uiControl.GetUI_F(UIControl.UI_F.TUTORIAL_UI, ConnectControl.STATUS.MAX);
                    if (isF_ == false)
                    {
                        isCheckF_ = false;
                        break;
                    }
                    yield return null;
                }
            }

		}


        cor = null;
        yield break;
    }

#endregion
    /// <summary>
    /// Endless loop started from SetMainTex for game changer rarities. Each frame it writes frame
    /// rate 2 into the main frame material's _Flip value and turns the frame's GameObject off and
    /// on. It stops only when the card is deactivated or destroyed, and each SetMainTex call on
    /// such a card starts another one.
    /// </summary>
    private IEnumerator Gc_Frame_Start()
    {
        while (true)
        {
            //GC用.
            if (uiTex[(int)TEXPARTS.MAINFRAME].material != null)
            {
                uiTex[(int)TEXPARTS.MAINFRAME].material.SetFloat("_Flip", bottonUI.GetFrameRate(2));

                uiTex[(int)TEXPARTS.MAINFRAME].gameObject.SetActive(false);
                uiTex[(int)TEXPARTS.MAINFRAME].gameObject.SetActive(true);

            }
            switch ((TCGCommon.CARDRARE)basecardData.GetRareID())
            {
                case TCGCommon.CARDRARE.GAMECHANGER:
                case TCGCommon.CARDRARE.PROMO_GAME_CHANGER:
                    break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Plays the KEYWORD_008 skill effect on the card and waits until it reports GetIsEvent false;
    /// Damage_Unit and Boot_Trigger wait for true instead. Then it sets the charge count from the
    /// skill data and refreshes the status display. StartEffect must return an effect here, since
    /// the wait dereferences it.
    /// </summary>
    private IEnumerator Reset_Unit_Charge()
    {
        BattleData.SkillData sData_ = (BattleData.SkillData)ConnectControl.self.GetCommondList(0);

        GameObject startObj_ = this.gameObject;
        GameObject endObj_ = this.gameObject;

        // Start and end objects are both this card, with no extra targets.
        EffectData eData_ = new EffectData(EFFECT_ID.KEYWORD_008, EffectControl.EFFECTTARGET.NONE, startObj_, endObj_, new GameObject[0], 0);
        eData_.SetEffectOpen(EffectControl.EFFECTOPEN.SKILL);
        EffectBase eBase_ = null;
        eBase_ = EffectControl.self.StartEffect(eData_);

        while (true)
        {
            if (!eBase_.GetIsEvent())
            {
                break;
            }
            yield return null;
        }

        SetChargeCount(sData_.GetItera());
        //オーバーヒートの場合はチャージ数の変化の変更が反映されないのでここでアイコンのフレーム変化を開始させています.
        SwitchCor(UIControl.FIELDCARD_STATE.STATUS_UPDATA);

        cor = null;
        yield break;
    }

    /// <summary>
    /// Summon for the bolt command. It matches Summon except that labels are not refreshed first;
    /// overheat still adds its icons.
    /// </summary>
    private IEnumerator Summon_Bolt()
    {
        pnl.alpha = 1;
        SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
        summonEndF = false;
        float limitTime_ = 0.5f;
        float startTime_ = Time.realtimeSinceStartup;
        float rate_ = 0;

        GetComponent<BoxCollider>().enabled = false;
        Vector3[] pos_ = bottonUI.GetFieldCardPos(UIControl.FIELDCARD_STATE.SUMMON, GetUserID(), GetLeftNum());
        transform.localPosition = pos_[1];
		BattleData.SummonData sData_ = (BattleData.SummonData)ConnectControl.self.GetCommondList(0);
		BattleData.CommondData cData_ = ConnectControl.self.GetCommondList(0);

		//エフェクトが入っている場合召喚エフェクトとは別のエフェクトを再生。
		bool changeBgm_ = GetBgmChange(ConnectControl.SOUNDSTATE.STOP);
		if (changeBgm_)
		{
			ConnectControl.self.StopSound();
		}

        SetDepth(10);
        EffectControl.self.GetSummonMoveCor(new SummonWaitAction(Summon_CallBack), (EFFECT_ID)cData_.GetEFID(), gameObject, GetCdid());

		while (true)
		{
			if( GetSummonEnd() )
			{
				break;
			}
			yield return null;
		}

		changeBgm_ = GetBgmChange(ConnectControl.SOUNDSTATE.SP_ADD);
		if (changeBgm_)
		{
			ConnectControl.self.StartSound(GetCdid(), ConnectControl.SOUNDSTATE.SP_ADD);
		}
		
        //オーバーヒート.
		if( sData_.GetOh() == 1 )
		{
            EffectData eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.KEYWORD_005, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
            EffectControl.self.StartEffect(eData_);
            eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.STATUS_014, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
            eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
            EffectBase eBase_ = EffectControl.self.StartEffect(eData_);
            uiKey[(int)KEYPARTS.OBJ_KEY_OVERHEAT] = eBase_.gameObject;
		}


        SwitchKeyCor(UIControl.FIELDCARD_STATE.SUMMON);
        while (true)
        {
            if (GetKeyWordEnd())
            {
                break;
            }
            yield return null;
        }

        GetComponent<BoxCollider>().enabled = true;
        cor = null;
        yield break;
    }

    /// <summary>
    /// Stores the trigger bits from GetItera and writes the card data back under the command's
    /// cdid.
    /// </summary>
    private IEnumerator Set_Trigger()
	{
		BattleData.SkillData sData_ = (BattleData.SkillData)ConnectControl.self.GetCommondList(0);
		basecardData.SetTriggerBit(sData_.GetItera());
		ConnectControl.self.SetCardData(sData_.GetCdid(), basecardData);
		cor = null;
        yield break;
	}

    /// <summary>
    /// Shows the boost icon for as long as GetTurnMID(-1, false, false) stays true, then ends it. A
    /// filled slot makes the call do nothing. The slot is not cleared here; DustKeyWordCor and
    /// ResetKeyWordCor clear it when they end the icon.
    /// </summary>
    private IEnumerator Boot_Boost()
    {
        if (uiKey[(int)KEYPARTS.OBJ_BOOST] == null)
        {
            EffectData eData_ = new EffectData((EFFECT_ID)TCGCommon.EFFECT_ID.KEYWORD_006, EffectControl.EFFECTTARGET.PLAYER_UNIT, gameObject, gameObject);
            eData_.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
            EffectBase eBase = EffectControl.self.StartEffect(eData_);
            uiKey[(int)KEYPARTS.OBJ_BOOST] = eBase.gameObject;

            while (true)
            {
                bool isTurn_ = ConnectControl.self.GetTurnMID(-1, false, false);
                if (!isTurn_)
                {
                    break;
                }
                yield return null;
            }

            // UnityEngine.Object converts to false when null or destroyed, so the effect is ended
            // here only if the slot still holds a live object. If a teardown already nulled the
            // slot, the effect was ended there.
            if (uiKey[(int)KEYPARTS.OBJ_BOOST])
            {
                eBase.SetIsEvent(false);
            }
        }
        yield break;
    }

    /// <summary>
    /// Press callback from the widget system: isDown is true on press and false on release. Any
    /// tutorial game type sends both to the tutorial handlers.
    /// </summary>
    void OnPress(bool isDown)
    {
        switch (ConnectControl.self.GetGameType(false))
        {
            case TCGCommon.GAMETYPE.TUTORIAL_01:
            case TCGCommon.GAMETYPE.TUTORIAL_02:
            case TCGCommon.GAMETYPE.TUTORIAL_03:
            case TCGCommon.GAMETYPE.TUTORIAL_04:
            case TCGCommon.GAMETYPE.TUTORIAL_05:
                {
                    if (isDown)
                    {
                        OnPressEvent_Tutorial();
                    }
                    else
                    {
                        OnReleaseEvent_Tutorial();
                    }
                }
                break;
            default:
                {
                    if (isDown)
                    {
                        OnPressEvent();
                    }
                    else
                    {
                        OnReleaseEvent();
                    }
                }
                break;
        }
    }

    void OnDrag(Vector2 delta)
    {
    }


    /// <summary>
    /// Forwards to the CollBase cached in Init.
    /// </summary>
    public void SetCollType( CollControl.COLLTYPE type_ )
    {
        collBase.SetCollType( type_ );
    }

    CollControl.COLLTYPE GetCollType()
    {
        return collBase.GetCollType();
    }

    void SetIsPush(bool isPush_ )
    {
        isPush = isPush_;
    }
    public bool GetIsPush()
    {
        return isPush;
    }

    void SetIsDrag(bool isDrag_)
    {
        isDrag = isDrag_;
    }
    bool GetIsDrag()
    {
        return isDrag;
    }

    void SetIsEnter(bool isEnter_)
    {
        isEnter = isEnter_;
    }
    bool GetIsEnter()
    {
        return isEnter;
    }

    /// <summary>
    /// Pressイベント.
    /// </summary>
    void OnPressEvent()
    {

        // Press only records the push and dispatches by the global drag type. The real work starts
        // in OnExit_BASE when the drag leaves the card, and in OnReleaseEvent.
        CollControl.COLLTYPE _collType = CollControl.self.GetCollBaseType();
        SetIsPush(true);
        switch (_collType)
        {
            case CollControl.COLLTYPE.BASE:
                OnPress_BASE();
               break;
        }
    }

    void OnPressEvent_Tutorial()
    {
        CollControl.COLLTYPE _collType = CollControl.self.GetCollBaseType();
        SetIsPush(true);
        switch (_collType)
        {
            case CollControl.COLLTYPE.BASE:
                OnPress_Base_Tutorial();
                break;
        }
    }

    void OnPress_BASE()
    {

    }

    void OnPress_Base_Tutorial()
    {
    }

    /// <summary>
    /// Touchイベント.
    /// </summary>
    void OnReleaseEvent()
    {

        // Release handler. The global drag type, set by OnExit_BASE when this card started an
        // attack drag, picks the handler, and each handler returns whether the interaction is
        // over. When it is, the line ends, the drag type returns to BASE and the selection list is
        // cleared. The detail panel closes and the input flags reset either way.
        CollControl.COLLTYPE _collType = CollControl.self.GetCollBaseType();
        bool _isEnd = true;
        switch (_collType)
        {
            case CollControl.COLLTYPE.BASE:
                _isEnd = OnRelease_BASE();
                break;
            //フィールド上のプレイヤーユニットを選択した場合.
            case CollControl.COLLTYPE.BASE_FIELD_UNIT_PLAYER:
                _isEnd = OnRelease_BASE_FIELD_UNIT_PLAYER();
                break;

            //手札のプレイヤースキルを選択した場合.
            case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER_SKILL:
                _isEnd = OnRelease_HAND_UNIT_PLAYER_SKILL();
                break;

            //スペルスキルを使用対象を選択している場合.
            case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER_SELECT:
                _isEnd = OnRelease_HAND_SPELL_PLAYER_SELECT();
                break;

            //召喚済みキャラの能力
            case CollControl.COLLTYPE.BASE_FIELD_UNIT_ABILITY:
                _isEnd = OnRelease_BASE_FIELD_UNIT_ABILITY();
                break;

        }

        uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_SUBSTRACT, basecardData);
        // A false result keeps the drag type and selection, as after an attack sent from
        // OnRelease_BASE_FIELD_UNIT_PLAYER.
        if (_isEnd)
        {
            SelectLine(BattleEffectLine.STATE.END);
            CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE);
            uiControl.ResetSelectList();
            BattleDebugLog("BattleFieldCard::OnReleaseEvent::NONE");
        }

        // The flags are cleared after the handler ran, because the handlers and SelectLine may
        // still read the pressed state.
        SetIsPush(false);
        SetIsDrag(false);
        SetIsEnter(false);
        uiControl.UpdateFrame(UIControl.UI.BOTTOM, ConnectControl.STATUS.MAX);
    }

    /// <summary>
    /// チュートリアル用.
    /// </summary>
    void OnReleaseEvent_Tutorial()
    {
        // Tutorial release with the same flow, plus tutorial gates for the base and field cases.
        // The hand-skill case is absent, and the spell case calls the normal handler.
        CollControl.COLLTYPE _collType = CollControl.self.GetCollBaseType();
        bool _isEnd = true;
        switch (_collType)
        {
            case CollControl.COLLTYPE.BASE:
                _isEnd = OnRelease_BASE_Tutorial();
                break;
            //フィールド上のプレイヤーユニットを選択した場合.
            case CollControl.COLLTYPE.BASE_FIELD_UNIT_PLAYER:
                _isEnd = OnRelease_BASE_FIELD_UNIT_PLAYER_Tutorial();
                break;
            //手札のプレイヤー対象のスペル付き
            case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER_SELECT:
                _isEnd = OnRelease_HAND_SPELL_PLAYER_SELECT();
                break;

            //召喚済みキャラの能力
            case CollControl.COLLTYPE.BASE_FIELD_UNIT_ABILITY:
                _isEnd = OnRelease_BASE_FIELD_UNIT_ABILITY();
                break;
                
        }

        uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_SUBSTRACT, basecardData);
        if (_isEnd)
        {
            SelectLine(BattleEffectLine.STATE.END);
            CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE);
            uiControl.ResetSelectList();
            BattleDebugLog("BattleFieldCard::OnReleaseEvent::NONE");
        }

        SetIsPush(false);
        SetIsDrag(false);
        SetIsEnter(false);
        uiControl.UpdateFrame(UIControl.UI.BOTTOM, ConnectControl.STATUS.MAX);
    }

    bool OnRelease_BASE()
    {

        bool _isEnd = true;
        return _isEnd;
    }

    bool OnRelease_BASE_Tutorial()
    {
        bool _isEnd = true;
        return _isEnd;
    }

    /// <summary>
    /// Finishes an attack or ability drag started from this card, based on the last selected
    /// collider. For an enemy unit, it sends ATTACK_UNIT after spending one attack, unless the
    /// pending damage would already bring this card to 0 HP. For the own user, it sends the
    /// ability; for the enemy user, it sends the attack without the HP check. A server error shows
    /// a dialog instead.
    /// </summary>
    bool OnRelease_BASE_FIELD_UNIT_PLAYER()
    {
        bool _isEnd = false;
        CollBase _SelectLast = uiControl.GetSelectLast();

        // ERROR_CHECK returns true when no server error is flagged, so errorF_ true means the send
        // may proceed.
        bool errorF_ = GetIsDrop( PnlBottomUI.CHECK_SELECT.ERROR_CHECK ); //サーバーエラー.

        // With no error but no selection, the result stays false and nothing is sent.
        if (_SelectLast != null && errorF_)
        {
            CollControl.COLLTYPE _lastType = _SelectLast.GetCollType();

            // The voice data is prepared for every target but started only in the two attack
            // branches.
            BattleData.VOICECHECKDATA vData_ = new BattleData.VOICECHECKDATA( BattleData.VOICECHECKDATA.TIMING.ATTACK , basecardData.GetId() );
            vData_ = ConnectControl.self.GetVoice_Specials( vData_ );

            switch (_lastType)
            {
                case CollControl.COLLTYPE.UNIT_ENEMY:
                case CollControl.COLLTYPE.UNIT_ENEMY_SPELL_SKILL:
                    // An ability-ready card must still have ATK and power to attack. For other
                    // cards, OnExit_BASE checked those before the drag could start.
                    if(!IsAttackWithAbility())
                    {
                        uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.FIELD_ATK_00);
                        return true;
                    }

                    //ユニット戦時.
                    if (GetIsDrop(PnlBottomUI.CHECK_SELECT.HP) == false)
                    {
                        // Attack order: spend one attack, end the line, queue ATTACK_UNIT through
                        // the bottom panel, start the voice, then bob the card until the reply.
                        // ERROR_CMD gives the attack back if the server fails.
                        BattleDebugLog("BattleFieldCard::OnReleaseEvent::BATTLE_UNIT");
                        SetAtk(1, BattleData.BATTLECARDDATA.ATKSTATE.SUBSTRACT);
                        
                        SelectLine(BattleEffectLine.STATE.END);
                        bottonUI.SwitchSendCor(UIControl.FIELDCARD_STATE.ATTACK_UNIT);
						ConnectControl.self.StartVoice( vData_ );
                        
						SwitchCor(UIControl.FIELDCARD_STATE.ATTACK_WAIT);
                    }
                    break;

                case CollControl.COLLTYPE.USER_PLAYER:

                    //能力を発動していたらコールバックを返す.
                    if (basecardData.is_ability )
                    {
                        // Ability use: the card id and ability id go to uiControl before the
                        // ABILITY send starts.
                        uiControl.SetAbilityCardID(basecardData.GetId());
                        uiControl.SetAbilityID(basecardData.ability_id);
                        uiControl.SwitchSendCor(UIControl.SEND_STATE.ABILITY);
                        SelectLine(BattleEffectLine.STATE.END);
                    }
                    break;

                case CollControl.COLLTYPE.USER_ENEMY:
                    if(!IsAttackWithAbility())
                    {
                        uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.FIELD_ATK_00);
                        return true;
                    }
                    BattleDebugLog("BattleFieldCard::OnReleaseEvent::BATTLE_USER");
                    // Attacks on the user skip the HP check but otherwise match the unit case,
                    // including the ATTACK_UNIT send.
                    SetAtk( 1 , BattleData.BATTLECARDDATA.ATKSTATE.SUBSTRACT );
                    SelectLine(BattleEffectLine.STATE.END);
                    bottonUI.SwitchSendCor( UIControl.FIELDCARD_STATE.ATTACK_UNIT );
                    ConnectControl.self.StartVoice( vData_ );
                    SwitchCor(UIControl.FIELDCARD_STATE.ATTACK_WAIT);
					
					
                    break;

                default:
                    _isEnd = true;
                    break;
            }
        }
        //サーバーエラー時はエラー表示.
        else if( !errorF_ )
        {
            // A server error blocks the drag with ERRORNOT_USE and ends the interaction.
            uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ERRORNOT_USE);
            _isEnd = true;
            return _isEnd;
        }

        return _isEnd;
    }

    bool OnRelease_BASE_FIELD_UNIT_PLAYER_Tutorial()
    {
        bool _isEnd = false;

        // TutorialSelectOK gates the normal handler; a card the tutorial does not allow ends the
        // interaction.
        if( ConnectControl.self.TutorialSelectOK( TUTORIAL_STATE.MAX , GetCdid() ) )
        {
            _isEnd = OnRelease_BASE_FIELD_UNIT_PLAYER();
        }
        else
        {
            _isEnd = true;
        }
        return _isEnd;
    }

    /// <summary>
    /// Release while a hand unit's skill is targeting. If this card is a valid target and the last
    /// selection, and the pending damage leaves it alive, the select window opens in CONNECT_WAIT.
    /// It returns false in every case, so the drag type and selection stay for the window. It reads
    /// _SelectLast.gameObject, so a selection must exist whenever the skill check passes.
    /// </summary>
    bool OnRelease_HAND_UNIT_PLAYER_SKILL()
    {
        bool _isEnd = false;
        CollBase _collSelf = gameObject.GetComponent<CollBase>();
        CollBase _SelectLast = uiControl.GetSelectLast();

        //スキル発動対象でなければ処理を無視する
        if (uiControl.GetSkillSelect(_collSelf, GetCdid(), CARDTARGET.NONE ))
        {
            //右スワイプ可能範囲外の場合.
            if (gameObject.Equals( _SelectLast.gameObject ))
            {
                //OHでない場合.
                if (GetIsDrop(PnlBottomUI.CHECK_SELECT.HP) == false)
                {
                    bottonUI.SetSelect(PnlSelect.WINDOW.CONNECT_WAIT);
                }
            }
        }
        else
        {
        }

        return _isEnd;
    }

    bool OnRelease_BASE_FIELD_UNIT_ABILITY()
    {
        bool _isEnd = false;
        CollBase _collSelf = gameObject.GetComponent<CollBase>();
        CollBase _SelectLast = uiControl.GetSelectLast();

        //能力発動対象でなければ処理を無視する
        if (uiControl.GetAbilitySelect(_collSelf, GetCdid(), CARDTARGET.NONE))
        {
            //右スワイプ可能範囲外の場合.
            if (gameObject.Equals(_SelectLast.gameObject) && GetIsDrop(PnlBottomUI.CHECK_SELECT.HP) == false)
            {
                // The same window opens for ability targets; the result stays false.
                bottonUI.SetSelect(PnlSelect.WINDOW.CONNECT_WAIT);

            }
        }



        return _isEnd;
    }

    bool OnRelease_HAND_SPELL_PLAYER_SELECT()
    {
        bool _isEnd = false;
        CollBase _collSelf = gameObject.GetComponent<CollBase>();
        CollBase _SelectLast = uiControl.GetSelectLast();

        if (uiControl.GetSkillSelect(_collSelf, GetCdid(), CARDTARGET.NONE))
        {
            if (gameObject.Equals(_SelectLast.gameObject) && GetIsDrop(PnlBottomUI.CHECK_SELECT.HP) == false)
            {
                // Same rule for spells that target a player unit.
                bottonUI.SetSelect(PnlSelect.WINDOW.CONNECT_WAIT);
            }
        }
        else
        {
        }

        return _isEnd;
    }

    /// <summary>
    /// Tutorial gate for the spell case, returning true when the tutorial does not allow this card.
    /// </summary>
    bool OnRelease_HAND_SPELL_PLAYER_SELECT_Tutorial()
    {
        bool _isEnd = false;

        if (ConnectControl.self.TutorialSelectOK(TUTORIAL_STATE.MAX, GetCdid()))
        {
            _isEnd = OnRelease_HAND_SPELL_PLAYER_SELECT();
        }
        else
        {
            _isEnd = true;
        }

        return _isEnd;
    }

    /// <summary>
    /// Trigger entry from another collider that has a CollBase. It is ignored while an unrelated
    /// dialog such as the battle log, menu or tutorial is open (CHECKUI). It branches by game type,
    /// marks hover for drag-type colliders, and refreshes the highlight frame in every case.
    /// </summary>
    void OnTriggerEnter(Collider col_)
    {
        CollBase _colBase = col_.gameObject.GetComponent<CollBase>();
        if (_colBase != null && !GetIsDrop(PnlBottomUI.CHECK_SELECT.CHECKUI))
        {
            bool tutorialF = false;
            switch (ConnectControl.self.GetGameType(false))
            {
                case TCGCommon.GAMETYPE.TUTORIAL_01:
                case TCGCommon.GAMETYPE.TUTORIAL_02:
                case TCGCommon.GAMETYPE.TUTORIAL_03:
                case TCGCommon.GAMETYPE.TUTORIAL_04:
                case TCGCommon.GAMETYPE.TUTORIAL_05:
                    {
                        tutorialF = true;
                    }
                    break;
            }
            if( tutorialF )
            {
                OnTriggerEnter_Tutorial(col_);
            }
            else
            {
                OnTriggerEnter_Normal(col_);
            }

            // Depends on the declaration order of COLLTYPE: any type from BASE_HAND_UNIT_PLAYER
            // through BASE_FIELD_UNIT_ABILITY marks the card as hovered. Reordering that enum
            // changes which drags light the card up.
            if ((int)_colBase.GetCollType() >= (int)CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER && (int)_colBase.GetCollType() <= (int)CollControl.COLLTYPE.BASE_FIELD_UNIT_ABILITY)
            {
                SetIsEnter(true);
            }

        }
        SetFrameTex();
    }

    /// <summary>
    /// Dispatches on the other collider's type to the matching enter handler.
    /// </summary>
    void OnTriggerEnter_Normal(Collider col_)
    {
        CollBase _colBase = col_.gameObject.GetComponent<CollBase>();
        if (_colBase != null)
        {
            CollControl.COLLTYPE _myColType = GetCollType();
            switch (_colBase.GetCollType())
            {
                case CollControl.COLLTYPE.BASE:
                    OnEnter_BASE();
                    break;

                //フィールド
                case CollControl.COLLTYPE.BASE_FIELD_UNIT_PLAYER:
                    OnEnter_BASE_FIELD_UNIT_PLAYER();
                    break;

                //手札
                case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER:
                    OnEnter_BASE_HAND_UNIT_PLAYER();
                    break;

                case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER_SKILL:
                    OnEnter_HAND_UNIT_PLAYER_SKILL();
                    break;

                case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER_SELECT:
                    OnEnter_HAND_SPELL_PLAYER_SELECT();
                    break;

                case CollControl.COLLTYPE.BASE_FIELD_UNIT_ABILITY:
                    OnEnter_BASE_FIELD_UNIT_ABILITY();
                    break;

            }
        }
    }

    void OnTriggerEnter_Tutorial(Collider col_)
    {
        CollBase _colBase = col_.gameObject.GetComponent<CollBase>();
        if (_colBase != null)
        {
            CollControl.COLLTYPE _myColType = GetCollType();
            switch (_colBase.GetCollType())
            {

                // Trap and virus hand cards do nothing in the tutorial, and skill and ability
                // drags have no tutorial case at all.
                case CollControl.COLLTYPE.BASE_HAND_TRAP_PLAYER:

                    break;

                case CollControl.COLLTYPE.BASE_HAND_VIRUS_PLAYER:

                    break;

                case CollControl.COLLTYPE.BASE:
                    OnEnter_BASE_Tutorial();
                    break;

                //フィールド
                case CollControl.COLLTYPE.BASE_FIELD_UNIT_PLAYER:
                    OnEnter_BASE_FIELD_UNIT_PLAYER_Tutorial();
                    break;

                //手札
                case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER:
                    OnEnter_BASE_HAND_UNIT_PLAYER_Tutorial();
                    break;

                case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER_SELECT:
                    OnEnter_HAND_SPELL_PLAYER_SELECT_Tutorial();
                    break;
            }
        }
    }

    /// <summary>
    /// Shows this card's detail panel when the plain base pointer enters it, except in the end
    /// phase or while an unrelated dialog is open.
    /// </summary>
    void OnEnter_BASE()
    {
        //簡易OHを実行した後にスワイプ対象であれば処理を無視する.
        if (GetIsDrop(PnlBottomUI.CHECK_SELECT.END))
        {
            return;
        }

        //チュートリアルスキップダイアログの表示中は無視
        if( GetIsDrop( PnlBottomUI.CHECK_SELECT.CHECKUI ) )
        {
            return;
        }

        uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_IN, basecardData);
    }

    void OnEnter_BASE_Tutorial()
    {
        OnEnter_BASE();
    }

    /// <summary>
    /// An attack drag from another field unit reached this card. If uiControl accepts it as a
    /// target and the pending damage leaves it alive, it joins the selection. Otherwise its own
    /// collision type, set by SetCollType, picks the caution: guardian friend types warn of a
    /// blocking guardian, hidden types of a shadowed unit, and plain enemy types give the
    /// player-attack caution. Own units show nothing.
    /// </summary>
    void OnEnter_BASE_FIELD_UNIT_PLAYER()
    {
        CollBase _collSelf = gameObject.GetComponent<CollBase>();
        CollControl.COLLTYPE collType_ = GetCollType();
        // GetAttackSelect is called with false here and with true in MAIN_FRAME_ENEMY.
        if (uiControl.GetAttackSelect(_collSelf, false))
        {
            //OHでない場合.
            if (GetIsDrop(PnlBottomUI.CHECK_SELECT.HP) == false)
            {
                uiControl.SetSelectObj(gameObject.GetComponent<CollBase>(), true);
                BattleDebugLog("OnEnter_BASE_FIELD_UNIT_PLAYER::GetAttackSelect::TRUE");
            }
        }
        else
        {
            //ガーディアン対象の場合かつガーディアン持ち以外　又はみぼうじんユニット時.
            switch (collType_)
            {
                case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND:
                case CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND_SPELL_SKILL:
                    uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.FIELD_GURDIAN);
                    break;

                case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON:
                case CollControl.COLLTYPE.UNIT_ENEMY_HIDDON_SPELL_SKILL:
                    uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.FIELD_SHADOW);
                    break;

                case CollControl.COLLTYPE.UNIT_ENEMY_SPELL_SKILL:
                case CollControl.COLLTYPE.UNIT_ENEMY:
                    uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.FIELD_SELECT_PLAYER_ATK);
                    break;
            }
        }
    }

    void OnEnter_BASE_FIELD_UNIT_PLAYER_Tutorial()
    {
        if( ConnectControl.self.TutorialSelectOK( TUTORIAL_STATE.MAX , GetCdid() ) )
        {
            OnEnter_BASE_FIELD_UNIT_PLAYER();
        }
    }
    
    void OnEnter_BASE_HAND_UNIT_PLAYER_Tutorial()
    {
        if (ConnectControl.self.TutorialSelectOK(TUTORIAL_STATE.MAX, GetCdid()))
        {
            OnEnter_BASE_HAND_UNIT_PLAYER();
        }
    }

    /// <summary>
    /// A hand unit dragged onto one of the player's own field units. The unit joins the selection.
    /// The boost UI opens for this card, with the line hidden, when three things hold: the dragged
    /// hand card has BOOST, this unit survives the pending damage, and the player is not in an
    /// overheat select state.
    /// </summary>
    void OnEnter_BASE_HAND_UNIT_PLAYER()
    {
        CollControl.COLLTYPE collType_ = GetCollType();
        switch (collType_)
        {
            case CollControl.COLLTYPE.UNIT_PLAYER:
                {
                    uiControl.SetSelectObj(gameObject.GetComponent<CollBase>(), true);
                    CollBase startColl_ = uiControl.GetSelectStart();
                    BattleHandCard startHand_ = startColl_.GetComponent<BattleHandCard>();
                    // GetIsDrop(OH) is true while the player's overheat use state is SELECT_SLIDE
                    // or SELECT_PUSH, so boost is offered only outside those states.
                    if (GetIsDrop(PnlBottomUI.CHECK_SELECT.HP) == false && GetIsDrop(PnlBottomUI.CHECK_SELECT.OH) == false && startHand_ != null && startHand_.GetKeyWord( CARDKEYWORD.BOOST ) )
                    {
                        //エフェクト専用のラインを非表示にして.
                        uiControl.SwitchUI(UIControl.UI_STATE.BATLLEUNITLINE_OUT, ConnectControl.STATUS.MAX);

						uiControl.SwitchUI(UIControl.UI_STATE.BOOST_IN, ConnectControl.STATUS.MAX, GetComponent<BattleBaseCard>());
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Skill, spell and ability hovers share one rule: select this card when it is in range and
    /// survives the pending damage.
    /// </summary>
    void OnEnter_HAND_UNIT_PLAYER_SKILL()
    {
        CollControl.COLLTYPE collType_ = GetCollType();
        CollBase _collSelf = gameObject.GetComponent<CollBase>();

        if (GetIsDrop(PnlBottomUI.CHECK_SELECT.HP) == false)
        {
            //スキルの効果範囲内ならユニット選択.
            if (uiControl.GetSkillSelect(_collSelf, GetCdid(), CARDTARGET.NONE))
            {
                uiControl.SetSelectObj(_collSelf, true);
            }
            else
            {
            }
        }
    }

    void OnEnter_HAND_SPELL_PLAYER_SELECT()
    {
        CollControl.COLLTYPE collType_ = GetCollType();
        CollBase _collSelf = gameObject.GetComponent<CollBase>();

        if (GetIsDrop(PnlBottomUI.CHECK_SELECT.HP) == false)
        {
            //スキルの効果範囲内ならユニット選択.
            if (uiControl.GetSkillSelect(_collSelf, GetCdid(), CARDTARGET.NONE))
            {
                uiControl.SetSelectObj(_collSelf, true);
            }
            else
            {
            }
        }
    }

    void OnEnter_HAND_SPELL_PLAYER_SELECT_Tutorial()
    {
        CollControl.COLLTYPE collType_ = GetCollType();
        CollBase _collSelf = gameObject.GetComponent<CollBase>();

        if (ConnectControl.self.TutorialSelectOK(TUTORIAL_STATE.TUTORIAL_02_PLAYER_18_SPELL, GetCdid() ))
        {
            OnEnter_HAND_SPELL_PLAYER_SELECT();
        }
    }
    
    void OnEnter_BASE_FIELD_UNIT_ABILITY()
    {
		CollControl.COLLTYPE collType_ = GetCollType();
		CollBase _collSelf = gameObject.GetComponent<CollBase>();
        
		if( GetIsDrop( PnlBottomUI.CHECK_SELECT.HP ) == false )
		{
			//能力の効果範囲内ならユニット選択.
            if (uiControl.GetAbilitySelect(_collSelf, GetCdid(), CARDTARGET.NONE))
			{
				uiControl.SetSelectObj( _collSelf , true );
			}
			else
			{
			}
		}
    }

    /// <summary>
    /// Trigger exit counterpart of OnTriggerEnter. The hover clear below uses a range ending at
    /// USER_ENEMY rather than BASE_FIELD_UNIT_ABILITY, and it too depends on COLLTYPE declaration
    /// order.
    /// </summary>
    void OnTriggerExit(Collider col_)
    {
        CollBase _colBase = col_.gameObject.GetComponent<CollBase>();
        if (_colBase != null && !GetIsDrop(PnlBottomUI.CHECK_SELECT.CHECKUI))
        {
            bool tutorialF_ = false;
            switch (ConnectControl.self.GetGameType(false))
            {
                case TCGCommon.GAMETYPE.TUTORIAL_01:
                case TCGCommon.GAMETYPE.TUTORIAL_02:
                case TCGCommon.GAMETYPE.TUTORIAL_03:
                case TCGCommon.GAMETYPE.TUTORIAL_04:
                case TCGCommon.GAMETYPE.TUTORIAL_05:
                    {
                        tutorialF_ = true;
                    }
                    break;
            }

            if( tutorialF_ )
            {
                OnTriggerExit_Tutorial( col_ );
            }
            else
            {
                OnTriggerExit_Normal( col_ );
            }

            if ((int)_colBase.GetCollType() >= (int)CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER && (int)_colBase.GetCollType() <= (int)CollControl.COLLTYPE.USER_ENEMY)
            {
                SetIsEnter(false);
            }
        }
        // The highlight is refreshed on every exit, including ignored ones.
        SetFrameTex();
    }

	void OnTriggerExit_Normal( Collider col_ )
	{
        CollBase _colBase = col_.gameObject.GetComponent<CollBase>();
        if (_colBase != null)
        {
            switch (_colBase.GetCollType())
            {
                case CollControl.COLLTYPE.BASE:
                    OnExit_BASE();
                    break;
                //フィールド
                case CollControl.COLLTYPE.BASE_FIELD_UNIT_PLAYER:
                    OnExit_BASE_FIELD_UNIT_PLAYER();
                    break;

                //手札.
                case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER:
                    OnExit_BASE_HAND_UNIT_PLAYER();
                    break;

                //手札スキル.
                case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER_SKILL:
                    OnExit_BASE_HAND_UNIT_PLAYER_SKILL();
                    break;

                //スペル.
                case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER_SELECT:
                    OnExit_HAND_SPELL_PLAYER_SELECT();
                    break;

                //能力
                case CollControl.COLLTYPE.BASE_FIELD_UNIT_ABILITY:
                    OnExit_BASE_FIELD_UNIT_ABILITY();
                    break;

            }
        }
	}

	/// <summary>
	/// Tutorial exits: trap and virus do nothing, and there is no skill or ability case.
	/// </summary>
	void OnTriggerExit_Tutorial( Collider col_ )
	{
		CollBase _colBase = col_.gameObject.GetComponent<CollBase>();
		if (_colBase != null)
		{
			switch (_colBase.GetCollType())
			{
					
                case CollControl.COLLTYPE.BASE_HAND_TRAP_PLAYER:
                    break;
                case CollControl.COLLTYPE.BASE_HAND_VIRUS_PLAYER:
                    break;

                case CollControl.COLLTYPE.BASE:
					OnExit_BASE_Tutorial();
					break;

					//手札.
				case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER:
					OnExit_BASE_HAND_UNIT_PLAYER_Tutorial();
					break;
					//フィールド
				case CollControl.COLLTYPE.BASE_FIELD_UNIT_PLAYER:
					OnExit_BASE_FIELD_UNIT_PLAYER_Tutorial();
					break;

				case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER_SELECT:
					OnExit_HAND_SPELL_PLAYER_SELECT_Tutorial();
					break;
			}
		}
	}

	/// <summary>
	/// Starts an attack or ability drag when the pointer pressing this card leaves it. The checks
	/// are: pressed, own card, main phase, an attack target exists, ATK and power for non-ability
	/// cards, and no server error. Failures accumulate in _isEnd, and only a check that fails while
	/// _isEnd is still false shows a caution, so at most one dialog appears. If all pass, the line
	/// starts, this card becomes the selection start, and the drag type turns to
	/// BASE_FIELD_UNIT_PLAYER.
	/// </summary>
	void OnExit_BASE()
    {
        bool _isEnd = false;
        if (GetIsPush() == false)
        {
            _isEnd = true;
        }
        //自分のカードでなければ終了.
        if (GetIsDrop(PnlBottomUI.CHECK_SELECT.USERCARD) == false)
        {
            // Push, ownership and phase failures end the drag silently.
            _isEnd = true;
        }
        //メインフェイズ以外
        if (GetIsDrop(PnlBottomUI.CHECK_SELECT.PHASE) == false)
        {
            _isEnd = true;
        }

        if (GetIsDrop(PnlBottomUI.CHECK_SELECT.UNIT_ATTACKCHECK) == false)
        {
            if (_isEnd == false)
            {
                // The player-attack caution shows only when the third skill target is USER_ENEMY;
                // other targets fail silently.
                TCGCommon.CARDTARGET target_ = GetSkillTarget(2);
                if (target_ == TCGCommon.CARDTARGET.USER_ENEMY)
                {
                    uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.FIELD_SELECT_PLAYER_ATK);

                }
            }
            else
            {
            }
            // No attack target always ends the drag, whether or not a dialog was shown.
            _isEnd = true;
        }


        // Ability-ready cards skip the ATK and power checks here. If such a card attacks,
        // IsAttackWithAbility checks them at release.
        if (isAbility == false)
        {
            //ATKがない.
            if (GetIsDrop(PnlBottomUI.CHECK_SELECT.ATK) == false)
            {
                // Example: a pressed non-ability own card in the main phase with ATK 0 shows
                // FIELD_ATK_00, and no line is drawn.
                if (_isEnd == false)
                {
                    uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.FIELD_ATK_00);
                }
                _isEnd = true;
            }
            //POWがない.
            if (GetIsDrop(PnlBottomUI.CHECK_SELECT.POWER) == false)
            {
                // Having no power ends the drag without a dialog of its own.
                _isEnd = true;
            }
        }

        //サーバーエラー時.
        if (GetIsDrop(PnlBottomUI.CHECK_SELECT.ERROR_CHECK) == false)
        {
            if (_isEnd == false)
            {
                uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ERRORNOT_USE);
            }
            _isEnd = true;
        }

        // The line starts first, then the ability flag and selection start are set. The drag type
        // change lets OnRelease and the enter handlers recognise an attack drag from now on.
        if (_isEnd == false)
        {
            {
                //エフェクト専用のラインを表示する.
                SelectLine(BattleEffectLine.STATE.NOW);
            }
            uiControl.isAbility = isAbility;
            CollControl.self.GetUiControl().SetSelectObj(GetComponent<CollBase>(), true);
            CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE_FIELD_UNIT_PLAYER);
            uiControl.UpdateFrame(UIControl.UI.BOTTOM, ConnectControl.STATUS.MAX);
        }

        // The detail panel opened on enter closes whether or not the drag starts.
        uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_SUBSTRACT, basecardData);
    }

    void OnExit_BASE_Tutorial()
    {
		if( ConnectControl.self.TutorialSelectOK( TUTORIAL_STATE.MAX , GetCdid() ) )
        {
            OnExit_BASE();
        }
    }

    /// <summary>
    /// The attack drag left this card. An enemy unit leaves the selection, and an own unit closes
    /// the detail panel. Guardian and hidden types are not removed, because OnEnter shows them a
    /// caution instead of selecting them.
    /// </summary>
    void OnExit_BASE_FIELD_UNIT_PLAYER()
    {
        CollControl.COLLTYPE collType_ = GetCollType();
        switch (collType_)
        {
            case CollControl.COLLTYPE.UNIT_ENEMY:
            case CollControl.COLLTYPE.UNIT_ENEMY_SPELL_SKILL:
                {
                    uiControl.SetRemoveObj(gameObject.GetComponent<CollBase>());
                }
                break;
            case CollControl.COLLTYPE.UNIT_PLAYER:
                uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_SUBSTRACT, basecardData);
                break;
        }
    }

    void OnExit_BASE_FIELD_UNIT_PLAYER_Tutorial()
    {
        OnExit_BASE_FIELD_UNIT_PLAYER();
    }
    
	/// <summary>
	/// The hand drag left this own unit. It leaves the selection and, if the dragged hand card has
	/// BOOST, the boost UI closes, without the HP and overheat conditions that OnEnter used to open
	/// it.
	/// </summary>
	void OnExit_BASE_HAND_UNIT_PLAYER()
    {
        CollControl.COLLTYPE collType_ = GetCollType();
        switch (collType_)
        {
            case CollControl.COLLTYPE.UNIT_PLAYER:
                {
                    uiControl.SetRemoveObj(gameObject.GetComponent<CollBase>());
					// GetSelectStart is expected to be the dragged hand card, and its
					// BattleHandCard is looked up directly.
					CollBase startColl_ = uiControl.GetSelectStart();
					BattleHandCard startHand_ = startColl_.GetComponent<BattleHandCard>();
					if (startHand_ != null)
					{
						if (startHand_.GetKeyWord(CARDKEYWORD.BOOST))
						{
							uiControl.SwitchUI(UIControl.UI_STATE.BOOST_OUT, ConnectControl.STATUS.MAX);
						}
					}
                }
                break;
        }
    }

    void OnExit_BASE_HAND_UNIT_PLAYER_Tutorial()
    {
        OnExit_BASE_HAND_UNIT_PLAYER();
    }

    void OnExit_BASE_HAND_UNIT_PLAYER_SKILL()
    {
        CollControl.COLLTYPE collType_ = GetCollType();
        CollBase _collSelf = gameObject.GetComponent<CollBase>();

            uiControl.SetRemoveObj(_collSelf);
    }

    void OnExit_HAND_SPELL_PLAYER_SELECT()
    {
        CollControl.COLLTYPE collType_ = GetCollType();
        CollBase _collSelf = gameObject.GetComponent<CollBase>();

        uiControl.SetRemoveObj(_collSelf);
    }

    void OnExit_BASE_FIELD_UNIT_ABILITY()
    {
		CollControl.COLLTYPE collType_ = GetCollType();
		CollBase _collSelf = gameObject.GetComponent<CollBase>();
		
		uiControl.SetRemoveObj( _collSelf );
    }

    void OnExit_HAND_SPELL_PLAYER_SELECT_Tutorial()
    {
        OnExit_HAND_SPELL_PLAYER_SELECT();
    }

    /// <summary>
    /// Controls the target line. NOW creates a new line at this card through the top panel and
    /// keeps it. END is ignored when there is no line. OK and MAX call the line directly, so they
    /// need one to exist.
    /// </summary>
    void SelectLine(BattleEffectLine.STATE lineState_)
    {
        switch (lineState_)
        {
            case BattleEffectLine.STATE.OK:
                battleLine.SwitchState(lineState_);
                break;

            case BattleEffectLine.STATE.NOW:
                // Each NOW creates a new line and replaces the stored reference.
                battleLine = uiControl.GetPnlTopUI().StartSelectLine(this.gameObject.transform.position);
                break;

            case BattleEffectLine.STATE.END:
                {
                    if (battleLine != null)
                    {
                        battleLine.SwitchState(lineState_);
                    }
                }
                break;

            case BattleEffectLine.STATE.MAX:
                battleLine.SwitchState(lineState_);
                break;
        }
    }

    /// <summary>
    /// Shared yes/no check behind most input and frame decisions. Each select has its own meaning:
    /// own card, main phase, this user's turn, ATK and power left, an attack target, select UI
    /// open, end phase, overheat select state, an unrelated dialog open (CHECKUI), pending damage
    /// lethal (HP), no server error (ERROR_CHECK), or BOOST held. Selects without a case return
    /// true.
    /// </summary>
    public bool GetIsDrop( PnlBottomUI.CHECK_SELECT select_ )
    {
        bool isF_ = false;
        isF_ = true;
        switch (select_)
        {
            //ユーザー判定.
            case PnlBottomUI.CHECK_SELECT.USERCARD:
                {

                    // Ownership is decided here by UserConfig's id, while SetIsAbility and
                    // Tutorial_03 compare with ConnectControl.self.GetMiD.
                    if ( GetUserID() == UserConfig.GetMID())
                    {
                        isF_ = true;
                    }
                    else
                    {
                        isF_ = false;
                    }
                }
                break;

            //フェイズ.
            case PnlBottomUI.CHECK_SELECT.PHASE:
                {
                    PHASE nowPhase_ = uiControl.GetNowPhase();
                    switch (nowPhase_)
                    {
                        //メインフェイズ検査.
                        case PHASE.MAIN:
                            {
                                if (uiControl.GetNowPhase() == PHASE.MAIN)
                                {
                                    isF_ = true;
                                }
                                else
                                {
                                }
                                // In MAIN, GetPhaseF(MAIN) alone decides the answer: the result is
                                // true when it reports false.
                                if (uiControl.GetPhaseF(PHASE.MAIN) == false)
                                {
                                    isF_ = true;
                                }
                                else
                                {
                                    isF_ = false;
                                }
                            }
                            break;

                        //キャッチアップ中.
                        case PHASE.TUTORIAL_01:
                        // Every tutorial phase counts as main; any other phase gives false.
                        case PHASE.TUTORIAL_02:
                        case PHASE.TUTORIAL_03:
                        case PHASE.TUTORIAL_04:
                        case PHASE.TUTORIAL_05:
                            isF_ = true;
                            break;
                        default:
                            isF_ = false;
                            break;
                    }
                }
                break;

            //ターン.
            case PnlBottomUI.CHECK_SELECT.TURN:
                {
                    if( ConnectControl.self.GetTurnMID( -1 ) )
                    {
                        isF_ = true;
                    }
                    else
                    {
                        isF_ = false;
                    }
                }
                break;


            //ATKの残量.
            case PnlBottomUI.CHECK_SELECT.ATK:
                {
                    // Both the current attacks and GetAtk_St must be at least 1; either one at 0
                    // gives false.
                    int atk_ = GetAtk();
                    int reqAtk_ = GetAtk_St();
                    if(atk_ >= 1 && reqAtk_ >= 1)
                    {
                        isF_ = true;
                    }
                    else
                    {
                        isF_ = false;
                    }
                }
                break;

            //POWERの残量.
            case PnlBottomUI.CHECK_SELECT.POWER:
                {
                    // Uses current power; 0 or less gives false.
                    int power_ = basecardData.GetNow(BattleData.STATUS_UPDATE.POWER);
                    if(power_ >= 1)
                    {
                        isF_ = true;
                    }
                    else
                    {
                        isF_ = false;
                    }
                }
                break;

            //ユニットアタック時の途中確認.
            case PnlBottomUI.CHECK_SELECT.UNIT_ATTACKCHECK:
                {
                    // Asks uiControl whether any target exists for the third skill target, on this
                    // user's behalf.
                    if (uiControl.GetAttackTarget(GetSkillTarget(2) , GetUserID() ))
                    {
                        isF_ = true;
                    }
                    else
                    {
                        isF_ = false;
                    }
                }
                break;


            //選択肢発現時かどうか.
            case PnlBottomUI.CHECK_SELECT.SELECT_ON:
                {
                    if (uiControl.GetUI_F(UIControl.UI_F.SELECT_UI, ConnectControl.STATUS.MAX))
                    {
                        isF_ = true;
                    }
                    else
                    {
                        isF_ = false;
                    }
                }
                break;

            //ターンエンド時かどうか.
            case PnlBottomUI.CHECK_SELECT.END:
                {
                    PHASE nowPhase_ = uiControl.GetNowPhase();
                    switch (nowPhase_)
                    {
                        case PHASE.END:
                            isF_ = true;
                            break;
                        default:
                            isF_ = false;
                            break;
                    }
                }
                break;//OHかどうか.
            // Reads the local player's data rather than this card's owner, so it reflects the
            // player's overheat select state.
            case PnlBottomUI.CHECK_SELECT.OH:
                {
                    BattleData.PCDATA pcData_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
                    int state_ = pcData_.GetInt(BattleData.PCDATA.INTGER.OVER_HEAT_USE);

                    switch( ( BattleData.PCDATA.SPECIALSTATE )state_ )
                    {
                        case BattleData.PCDATA.SPECIALSTATE.SELECT_SLIDE:
                        case BattleData.PCDATA.SPECIALSTATE.SELECT_PUSH:
                            isF_ = true;
                            break;

                        default:
                            isF_ = false;
                            break;
                    }


                }
                break;

            //関係ないダイアログ表示中かどうか.
            case PnlBottomUI.CHECK_SELECT.CHECKUI:
                {
                    // Starts false and becomes true if any of the five listed UIs is open.
                    isF_ = false;
                    if (uiControl.GetUI_F(UIControl.UI_F.BATTLELOG_UI, ConnectControl.STATUS.MAX))
                    {
                        isF_ = true;
                    }
					if( uiControl.GetUI_F(UIControl.UI_F.MENU_UI, ConnectControl.STATUS.MAX))
					{
						isF_ = true;
					}
					if( uiControl.GetUI_F(UIControl.UI_F.SOULBURST_DIALOG_UI, ConnectControl.STATUS.MAX))
					{
						isF_ = true;
					}
					if( uiControl.GetUI_F(UIControl.UI_F.TUTORIAL_SKIP_UI, ConnectControl.STATUS.MAX))
					{
						isF_ = true;
					}
                    if (uiControl.GetUI_F(UIControl.UI_F.TUTORIAL_UI, ConnectControl.STATUS.MAX))
                    {
                        isF_ = true;
                    }
                }
                break;

            //HPがダメージ判定をした後もOKかどうか.
            case PnlBottomUI.CHECK_SELECT.HP:
                {
                    // True when current HP minus the damage ConnectControl has saved for this card
                    // is 0 or less. Example: HP 4 with 4 saved damage gives 0, so the card counts
                    // as already defeated, and callers treat it as unable to attack or be picked.
                    isF_ = false;

                    //fieldはNetWork上で処理するものが多いためNetworkね値を参照して無視/無視しないを判定する.
                    if ((basecardData.GetNow(BattleData.STATUS_UPDATE.HP) - ConnectControl.self.GetSaveDamageList_Pow(GetCdid())) <= 0)
                    {
                        isF_ = true;
                    }
                }
                break;

            //サーバーエラーが発生しているかどうか.
            case PnlBottomUI.CHECK_SELECT.ERROR_CHECK:
                {
                    isF_ = true;
                    // With no ConnectControl instance no error is assumed, so the result stays
                    // true.
                    bool errorF_ = ConnectControl.self != null ? ConnectControl.self.GetErrorTypeF(0) : false;
                    if (errorF_)
                    {
                        isF_ = false;
                    }
                }
                break;

            //イベントキーワード:"ボースト".
            case PnlBottomUI.CHECK_SELECT.BOOST:
                {
                    // Reads the card's own keywords.
                    isF_ = false;
                    if (GetKeyWord(TCGCommon.CARDKEYWORD.BOOST))
                    {
                        isF_ = true;
                    }
                }
                break;

        }
        return isF_;
    }

    /// <summary>
    /// Recomputes the card's collision type, highlight frame and ability availability. Collision
    /// type comes first because the caution dialogs and target checks read it.
    /// </summary>
    public void UpdateFrame(PnlBottomUI.TEX_STATE state_)
    {
        SetCollType();
        SetFrameTex();
        SetIsAbility();
    }

    /// <summary>
    /// Full redraw: labels, the three UpdateFrame steps, frame sprites, main texture and keyword
    /// frames. Each call starts another KeywWordFrame loop through SetKeyFrame, and on game changer
    /// rarities another Gc_Frame_Start loop.
    /// </summary>
    public void DrawUpdate()
    {
        UpdataLbl(false);
        SetLbl(true);
        UpdateFrame(PnlBottomUI.TEX_STATE.MAX);

        SetFrame();
        SetMainTex();
        SetKeyFrame();
    }

    /// <summary>
    /// Chooses the CollBase type that target checks and caution dialogs read. Own cards are
    /// UNIT_PLAYER, and enemy cards start at UNIT_ENEMY. An enemy card without GUARDIAN becomes a
    /// guardian friend when the enemy side's registry reports a guardian. SPELL_SKILL_INVALID adds
    /// the spell-skill variant, and HIDDEN overrides both with the hidden variants. Example: a
    /// hidden, spell-invalid card with a guardian present gives UNIT_ENEMY_HIDDON_SPELL_SKILL.
    /// </summary>
    void SetCollType()
    {

        bool userIsPlayerF_ = GetIsDrop(PnlBottomUI.CHECK_SELECT.USERCARD) ? true : false;
        CollControl.COLLTYPE type_;
        //プレイヤー使用の場合.
        if (userIsPlayerF_)
        {
            type_ = CollControl.COLLTYPE.UNIT_PLAYER;
        }
        else
        {
            type_ = CollControl.COLLTYPE.UNIT_ENEMY;
            long[] keyWords = GetKeyWords(0);
            bool hasGurdianF = GetKeyWord(TCGCommon.CARDKEYWORD.GUARDIAN);
            bool hasHiddenF = GetKeyWord(TCGCommon.CARDKEYWORD.HIDDEN);
            bool hasSpellInvalidF = GetKeyWord( TCGCommon.CARDKEYWORD.SPELL_SKILL_INVALID );

            //ガーディアンユニットが相手側にいるかどうか.
            if( bottonUI.GetGurdian( 1 ) && hasGurdianF == false )
            {
                // Side 1 is the index the keyword coroutines pass to SetGurdian for cards the
                // local user does not own.
                type_ = CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND;
            }

            if (hasSpellInvalidF)
            {
                if (type_ == CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND)
                {
                    type_ = CollControl.COLLTYPE.UNIT_ENEMY_GURDIAN_FRIEND_SPELL_SKILL;
                }
                else
                {
                    type_ = CollControl.COLLTYPE.UNIT_ENEMY_SPELL_SKILL;
                }
            }

            if (hasHiddenF)
            {
                if (hasSpellInvalidF)
                {
                    type_ = CollControl.COLLTYPE.UNIT_ENEMY_HIDDON_SPELL_SKILL;
                }
                else
                {
                    type_ = CollControl.COLLTYPE.UNIT_ENEMY_HIDDON;
                }
            }
        }

        //skil範囲探査用.
        GetComponent<CollBase>().SetCollType(type_);
    }

#region Set_Frame

    /// <summary>
    /// Sets the sprite name and depth of each SPRPARTS widget. ATK and HP use fixed names at depth
    /// 4. The main frame is named by country at depth 2, and the rarity frame by the adjusted
    /// rarity at depth 3.
    /// </summary>
    void SetFrame()
    {
        string frameHead_ = "cFrame_";
        string atkBonusFrameName_ = string.Empty;
        string atkFrameName_ = string.Empty;
        string powFrameName_ = string.Empty;
        string frameName_ = string.Empty;
        string rareName_ = string.Empty;
        string chargeName_ = "00";
        string triggerName_ = "00";
        CARDTYPE cType_ = (CARDTYPE)basecardData.GetTypeID();
        CARDEDU cEdu_ = (CARDEDU)basecardData.GetSubjectID();
        COUNTRY cCountry_ = (COUNTRY)basecardData.GetCountryID();
        // Rarity ids above PROMO_GAME_CHANGER use that rarity's frame, and BASE_TYPE_CHANGER uses
        // BASE_TYPE_6's frame.
        CARDRARE cRare_ = (CARDRARE)((basecardData.GetRareID() > (long)CARDRARE.PROMO_GAME_CHANGER ? (long)CARDRARE.PROMO_GAME_CHANGER : basecardData.GetRareID()));

        // This compares the raw rarity id, so BASE_TYPE_CHANGER maps to BASE_TYPE_6 whether or not
        // the clamp above applied.
        cRare_ = (CARDRARE)(basecardData.GetRareID() == (long)CARDRARE.BASE_TYPE_CHANGER ? (long)CARDRARE.BASE_TYPE_6 : (long)cRare_);

		for (int loop = 0; loop < (int)SPRPARTS.MAX; ++loop)
		{
			string frameKey_ = string.Empty;

            SPRPARTS sprKey_ = (SPRPARTS)loop;

            int depth_ = 0;
            int sprKeyNum_ = 0;
            switch (sprKey_)
            {
                case SPRPARTS.ATK:
                    {
                        frameKey_ = "cFrame_Atk_Unit";
                        depth_ = 4;
                    }
                    break;

                case SPRPARTS.HP:
                    {
                        frameKey_ = "cFrame_Hp_Unit";
                        depth_ = 4;
                    }
                    break;

                case SPRPARTS.FRAME:
                    {
                        frameKey_ += frameHead_;
                        frameKey_ += "Main_";
                        // Two-digit country: country 3 gives cFrame_Main_03.
                        frameKey_ += ((int)cCountry_).ToString("D2");
                        depth_ = 2;
                    }
                    break;

                case SPRPARTS.RARE_FRAME:
                    {
                        frameKey_ += frameHead_;
                        frameKey_ += "Rare_";
                        // Three-digit rarity: 5 gives cFrame_Rare_005.
                        frameKey_ += ((int)cRare_).ToString("D3");
                        depth_ = 3;
                    }
                    break;
            }

            uiSpr[loop].spriteName = frameKey_;
            uiSpr[loop].depth = depth_;
        }

    }

    /// <summary>
    /// With the default MAX, it loads the battle texture into BASE and picks the frame. Game
    /// changer rarities get the bottom panel's material for their country and start Gc_Frame_Start;
    /// others get uiControl's country frame texture. DUST_UNIT hides every texture widget, and
    /// other states do nothing.
    /// </summary>
    void SetMainTex( UIControl.FIELDCARD_STATE state_ = UIControl.FIELDCARD_STATE.MAX)
    {
        switch (state_)
        {
            case UIControl.FIELDCARD_STATE.MAX:
                {
                    uiTex[(int)TEXPARTS.MAINFRAME].gameObject.SetActive(false);
                    uiTex[(int)TEXPARTS.MAINFRAME].mainTexture = null;
                    uiTex[(int)TEXPARTS.MAINFRAME].material = null;
                    // The raw rarity id is used here, so rarities above PROMO_GAME_CHANGER, which
                    // SetFrame draws with that rarity's frame, still take the plain texture
                    // branch.
                    switch ((TCGCommon.CARDRARE)basecardData.GetRareID())
                    {
                        //ゲームチェンジャーは特殊フレーム演出の取得.
                        case TCGCommon.CARDRARE.GAMECHANGER:
                        case TCGCommon.CARDRARE.PROMO_GAME_CHANGER:
                            {

                                BattleData.TEXDATA tData_ = ConnectControl.self.GetTexData(basecardData.GetMID());

                                Texture baseTex_ = tData_.GetTexture(BattleData.TEXDATA.TEX.BATTLE);

                                //基本.
                                uiTex[(int)TEXPARTS.BASE].gameObject.SetActive(true);
                                uiTex[(int)TEXPARTS.BASE].mainTexture = baseTex_;

                                //キャラ.
                                uiTex[(int)TEXPARTS.CHAR].gameObject.SetActive(false);
                                // CHAR gets the same texture but stays hidden.
                                uiTex[(int)TEXPARTS.CHAR].mainTexture = baseTex_;
                                uiTex[(int)TEXPARTS.MAINFRAME].material = bottonUI.GetFrameMat(PnlBottomUI.TEX_STATE.MAX, (TCGCommon.COUNTRY)basecardData.GetCountryID());
                                // Routed through SwitchCor, so this also refreshes the highlight
                                // frame and starts an untracked frame loop.
                                SwitchCor( UIControl.FIELDCARD_STATE.GC_FRAME_START );
                            }

                            break;

                        default:
                            {
                                Texture baseTex_ = ConnectControl.self.GetTexData(basecardData.GetMID()).GetTexture(BattleData.TEXDATA.TEX.BATTLE);

                                //基本.
                                uiTex[(int)TEXPARTS.BASE].gameObject.SetActive(true);
                                uiTex[(int)TEXPARTS.BASE].mainTexture = baseTex_;
                                uiTex[(int)TEXPARTS.CHAR].gameObject.SetActive(false);
                                uiTex[(int)TEXPARTS.MAINFRAME].mainTexture = uiControl.GetFieldFrameTex((COUNTRY)basecardData.GetCountryID(), false);

                            }
                            break;


                    }
                    // Depths: BASE 1, MAINFRAME 2, CHAR 5. SetFrame's sprites sit at depths 2 to
                    // 4.
                    uiTex[(int)TEXPARTS.MAINFRAME].gameObject.SetActive(true);
                    uiTex[(int)TEXPARTS.MAINFRAME].depth = 2;
                    uiTex[(int)TEXPARTS.BASE].depth = 1;
                    uiTex[(int)TEXPARTS.CHAR].depth = 5;
                }


                break;

            case UIControl.FIELDCARD_STATE.DUST_UNIT:

                // Every uiTex entry must be set here, because this loop has no null check.
                for (int loop = 0; loop < uiTex.Length; ++loop)
                {
					uiTex[loop].gameObject.SetActive( false );
                }
                break;

            default:
                break;

        }
    }

    /// <summary>
    /// Resets the keyword sprites before KeywWordFrame animates them. Icon sprites are hidden at
    /// full alpha, the charge base is hidden and transparent, blurs are at full alpha, and the
    /// charge mains show by count. MAIN_01 is visible only for a count of 2 or less, MAIN_02 for 1
    /// or less, and MAIN_03 for 0, so with count 2 only MAIN_01 shows. OBJ_ slots have no case and
    /// are left alone.
    /// </summary>
    void SetKeyFrame()
    {
        long[] keywordIds_ = basecardData.GetKeyWordIDS();



        //初期化.
        for ( int loop = 0; loop < uiKey.Length; ++loop)
        {
            switch ((KEYPARTS)loop)
            {
                case KEYPARTS.SPR_KEY_ICON_MAIN:
                case KEYPARTS.SPR_KEY_ICON_MAIN_SUB:
				case KEYPARTS.SPR_KEY_ICON_MAIN_BLUR:
					uiKey[loop].gameObject.SetActive(false);
					uiKey[loop].GetComponent<UISprite>().alpha = 1f;
					break;

				case KEYPARTS.SPR_KEY_CHARGE_BASE:
					uiKey[loop].gameObject.SetActive(false);
					uiKey[loop].GetComponent<UISprite>().alpha = 0f;
                    break;

                case KEYPARTS.SPR_KEY_CHARGE_BLUR_01:
                case KEYPARTS.SPR_KEY_CHARGE_BLUR_02:
                case KEYPARTS.SPR_KEY_CHARGE_BLUR_03:
					uiKey[loop].GetComponent<UISprite>().alpha = 1f;
					break;

				case KEYPARTS.SPR_KEY_CHARGE_MAIN_01:
					uiKey[loop].GetComponent<UISprite>().alpha = ( GetChargeCount() > 2 ? 0f : 1f );
					break;

				case KEYPARTS.SPR_KEY_CHARGE_MAIN_02:
					uiKey[loop].GetComponent<UISprite>().alpha = ( GetChargeCount() > 1 ? 0f : 1f );
					break;

				case KEYPARTS.SPR_KEY_CHARGE_MAIN_03:
					uiKey[loop].GetComponent<UISprite>().alpha = ( GetChargeCount() > 0 ? 0f : 1f );
					break;
            }
            
        }

		// Each call starts a new loop; earlier ones end only when the card is USE_NOT or
		// deactivated.
		StartCoroutine( KeywWordFrame() );
    }

    /// <summary>
    /// Per-frame keyword display, running until the card is USE_NOT. Three parts share the loop:
    /// the charge gauge in keyCharge_, the rotating icon pair in keyMain_[0] (current) and
    /// keyMain_[1] (next), and the trigger flash in keyMain_[2]. Icons rotate every 1.5 seconds,
    /// crossfading from current to next during the first 0.8. A change in icon count or a new
    /// trigger icon forces the next pair at once.
    /// </summary>
    IEnumerator KeywWordFrame()
    {
        //基本アイコン.
        int iconCount_ = 0;
        // baseIcons_, newIcons_ and checkIcons_ start as the same list. checkIcons_ is re-read
        // every frame and compared by length with newIcons_.
        long[] baseIcons_ = basecardData.GetEventIconIDs(true , true,basecardData.is_ability );
        long[] newIcons_ = basecardData.GetEventIconIDs(true, true,basecardData.is_ability);
        long[] checkIcons_ = basecardData.GetEventIconIDs(true, true,basecardData.is_ability);
        long[] baseKey_ = basecardData.GetEventIconIDs(true, false , false);
        long[] baseTrriger_ = basecardData.GetEventIconIDs(false , true , basecardData.is_ability );
        // Two ids: the icon at iconCount_ and the one after it.
        long[] eventNewIconKey_ = GetIconFrame(baseIcons_, newIcons_, iconCount_);
        long[] eventOldIconKey_ = GetIconFrame(baseIcons_, newIcons_, iconCount_);
        float startTime_ = Time.realtimeSinceStartup;
        float upStartTime_ = 0;
        // fadeLimit_ is how long each pair stays; changeLimit_ is the crossfade length within it.
        float fadeLimit_ = 1.5f;
        float fadeRate_ = 0;
        float changeLimit_ = 0.8f;
        float changeRate_ = 0;
        float chargeRate_ = 0;


        //基本読み込み中表示する系.
        UISprite[] keyMain_ = { uiKey[(int)KEYPARTS.SPR_KEY_ICON_MAIN].GetComponent<UISprite>(), uiKey[(int)KEYPARTS.SPR_KEY_ICON_MAIN_SUB].GetComponent<UISprite>(), uiKey[(int)KEYPARTS.SPR_KEY_ICON_MAIN_BLUR].GetComponent<UISprite>()};
		// Order matters: index 0 is the base, then each main is followed by its blur, which the
		// charge index arithmetic below relies on.
		UISprite[] keyCharge_ = { uiKey[(int)KEYPARTS.SPR_KEY_CHARGE_BASE].GetComponent<UISprite>()
									, uiKey[(int)KEYPARTS.SPR_KEY_CHARGE_MAIN_01].GetComponent<UISprite>(), uiKey[(int)KEYPARTS.SPR_KEY_CHARGE_BLUR_01].GetComponent<UISprite>()
									, uiKey[(int)KEYPARTS.SPR_KEY_CHARGE_MAIN_02].GetComponent<UISprite>(), uiKey[(int)KEYPARTS.SPR_KEY_CHARGE_BLUR_02].GetComponent<UISprite>()
									, uiKey[(int)KEYPARTS.SPR_KEY_CHARGE_MAIN_03].GetComponent<UISprite>(), uiKey[(int)KEYPARTS.SPR_KEY_CHARGE_BLUR_03].GetComponent<UISprite>() };
		bool[] chargeF_ = { GetKeyWord( CARDKEYWORD.CHARGE ) , false};
		float[] chargenowTime_ = new float[2];
		float[] chargeStartTime_ = { Time.realtimeSinceStartup , Time.realtimeSinceStartup };
		int chargeCount = GetChargeCount();
		// Index arithmetic on the 7-entry keyCharge_. With count c, nowChargeCount is 6 - 2c (the
		// last blur to pulse) and dustChargeCount is 8 - 2c (the blur of the pair to fade out).
		// Example: c = 1 gives 4 and 6, so blurs 4 and 2 pulse and pair 5/6 fades. c = 0 gives 8,
		// past the end, so nothing fades.
		int oldChargeCount = keyCharge_.Length + 1 - ( chargeCount * 2 );
		int nowChargeCount = keyCharge_.Length - 1 - ( chargeCount * 2 );
		int dustChargeCount = keyCharge_.Length + 1 - ( chargeCount * 2 );
        bool iconChangeF = false;
        int iconF_ = 0;
        // The saved trigger icon is reset to -1 so the loop starts idle; Boot_Trigger sets it to
        // flash an icon.
        basecardData.SetSaveTriggerIcon(-1);
        long saveTriggerIcon_ = basecardData.GetSaveTriggerIcon();
        float iconStartTime_ = 0.0f;
        while (true)
        {
            // CHARGE is re-read every frame so the gauge appears and disappears with the keyword.
            chargeF_[0] = GetKeyWord( CARDKEYWORD.CHARGE );
            //チャージが残っている場合.
            if( chargeF_[0] )
            {
                keyCharge_[0].gameObject.SetActive( true );
                // On the frame CHARGE appears, both timers restart: the base fades in over 0.2
                // seconds and the fade-out pair animation starts over.
                if( chargeF_[1] == false )
                {
                    chargeF_[1] = true;
                    chargeStartTime_[0] = Time.realtimeSinceStartup;
                    chargeStartTime_[1] = Time.realtimeSinceStartup;
                }
                chargenowTime_[0] = Time.realtimeSinceStartup - chargeStartTime_[0];
                chargeRate_ = Mathf.Min( 1 , chargenowTime_[0] / 0.2f );
                keyCharge_[0].alpha = chargeRate_;
                // Pulse value from 180 degrees times frame rate 1. A rate of 0.5 gives sin 1, so
                // each pulsing blur reaches scale 2 and alpha 1.
                float deg_ = 180.0f * bottonUI.GetFrameRate(1);
                float sin_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);


                //チャージ用フレーム On　x0-X mod2=0 < keyCount_+1-X mod2=0
				if( chargeCount != 3 )
				{
					// Walks down in steps of 2 over the blur indexes from nowChargeCount to 2, and
					// is skipped when the count is 3. Example: count 2 gives nowChargeCount 2, so
					// only blur 01 pulses.
					for (int loop = nowChargeCount; loop > 0; loop -= 2)
					{
						int access_ = loop;

						keyCharge_[access_].transform.localScale = Vector3.one + ( Vector3.one * sin_ );
						keyCharge_[access_].alpha = sin_;
					}
				}
                
                //ダストされる用のアイコンフレーム表示.
                chargenowTime_[1] = Time.realtimeSinceStartup - chargeStartTime_[1];
                chargeRate_ = EffectControl.self.GetEasing( EffectControl.EASING.Quartic_IN , 0 , 1 , chargenowTime_[1] , 0.5f );
                if(  chargeRate_ <= 1 &&  keyCharge_.Length > dustChargeCount )
                {
                    // Scale falls from 4 to 1 and alpha from 1 to 0 over 0.5 seconds with
                    // Quartic_IN, on the blur at dustChargeCount and the main just before it.
                    keyCharge_[dustChargeCount].transform.localScale = Vector3.one + ( Vector3.one * 3.0f * Mathf.Max( 1 - chargeRate_  ,  0 ));
                    keyCharge_[dustChargeCount].alpha = Mathf.Max( 1 - chargeRate_  ,  0 );
					keyCharge_[dustChargeCount-1].alpha = Mathf.Max( 1 - chargeRate_  ,  0 );
                }

                //切り替え前のフレームが切り替え後のチャージ量より大きい場合.
                if( chargeRate_ <= 1 && oldChargeCount < dustChargeCount )
                {
                    // Pairs between the old and new fade index grow their main back in: alpha 0 to
                    // 1 and scale 4 to 1 with Quartic_OUT.
                    float inChangeRate_ = EffectControl.self.GetEasing( EffectControl.EASING.Quartic_OUT , 0 , 1 , chargenowTime_[1] , 0.5f );
                    for (int loop = oldChargeCount; loop < dustChargeCount; loop += 2)
                    {
                        keyCharge_[loop-1].transform.localScale = Vector3.one + ( Vector3.one * 3.0f * Mathf.Max( 1 - inChangeRate_  , 0 ));
                        keyCharge_[loop-1].alpha = Mathf.Min( 1.0f , inChangeRate_ );
                    }

                    // Once the fade completes, the old index catches up, ending this step.
                    if( chargeRate_ >= 1)
                    {
                        oldChargeCount = dustChargeCount;
                    }
                }

                //フレームチャージ量とユーザーのチャージ量が一致していない場合.
                if (chargeCount != GetChargeCount())
                {
                    // A count change restarts the fade timer and keeps the old fade index for the
                    // catch-up step. Example: going from count 3 to 2 moves the fade index from 2
                    // to 4, fading pair 3/4 while main 1 grows back in. nowChargeCount is clamped
                    // to at least 1.
                    chargeStartTime_[1] = Time.realtimeSinceStartup;
                    oldChargeCount = dustChargeCount;
                    chargeCount = GetChargeCount();
                    nowChargeCount = keyCharge_.Length - 1 - ( chargeCount * 2 );
                    nowChargeCount = Mathf.Max( 1 , nowChargeCount );
				    dustChargeCount = keyCharge_.Length + 1 - ( chargeCount * 2 );
                }
            }
            //チャージが残っていない場合.
            else
            {
                // When CHARGE goes away, the base fades over 0.2 seconds from whatever alpha it
                // had and is then deactivated.
                if (chargeF_[1] )
                {
                    chargeF_[1] = false;
                    chargeStartTime_[0] = Time.realtimeSinceStartup;
                }
                chargenowTime_[0] = Time.realtimeSinceStartup - chargeStartTime_[0];
                chargeRate_ = Mathf.Min( 1 , chargenowTime_[0] / 0.2f );
                // Min keeps the alpha from jumping up if the base was still fading in.
                keyCharge_[0].alpha = Mathf.Min( keyCharge_[0].alpha , 1.0f - chargeRate_ );
                if(  chargeRate_ >= 1 )
                {
                    keyCharge_[0].gameObject.SetActive( false );
                }

            }

            //表示アイコンに差分があった場合.
            if (eventNewIconKey_[0] != 0 && eventNewIconKey_[1] == 0)
            {
                // While the back slot is 0 and the front is set, the timer restarts every frame,
                // so the front stays fully visible and the pair never advances by time.
                startTime_ = Time.realtimeSinceStartup;
            }

            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            // Example: 0.4 seconds in, changeRate_ is 0.5, putting front and back at half alpha,
            // and fadeRate_ is about 0.27.
            changeRate_ = Mathf.Min((nowTime_ / changeLimit_), 1);
            fadeRate_ = Mathf.Min((nowTime_ / fadeLimit_), 1);


            //アイコン差異がないかチェック.
            checkIcons_ = basecardData.GetEventIconIDs(true, true, basecardData.is_ability);
            // A length change clears the pair and forces a refresh this frame. iconF_ becomes 2
            // when the current list is longer than the snapshot and 1 when it is shorter.
            if (checkIcons_.Length != newIcons_.Length)
            {
                iconChangeF = true;
                eventNewIconKey_[0] = 0;
                eventNewIconKey_[1] = 0;
                //アイコン数が減っていた場合.
                if (newIcons_.Length < checkIcons_.Length)
                {
                    fadeRate_ = 1.0f;
                    iconF_ = 2;
                }
                //アイコン数が増えた場合.
                else if (newIcons_.Length > checkIcons_.Length)
                {
                    fadeRate_ = 1.0f;
                    iconF_ = 1;
                }
            }

            // Front slot alpha is 1 - changeRate_, back slot alpha is changeRate_; a zero id hides
            // its sprite.
            for (int loop = 0; loop < eventNewIconKey_.Length; ++loop)
            {
                string keyName_ = GetIconName(eventNewIconKey_[loop]);
                switch (loop)
                {
                    //表面.
                    case 0:
                        {
                            float alpha_ = 1.0f - changeRate_;
                            alpha_ = eventNewIconKey_[0] == 0 ? 0 : alpha_;
                            keyMain_[loop].spriteName = keyName_;
                            keyMain_[loop].alpha = alpha_;

                            // Bounce on the front icon: scale is 1 + sin(180 * rate) over 0.2
                            // seconds from upStartTime_, rising to 2 at 0.1 seconds and settling
                            // back to 1. While upStartTime_ is still 0, the rate is already 1 and
                            // the scale stays about 1.
                            float upNowTime_ = Time.realtimeSinceStartup - upStartTime_;
                            float upRate_ = Mathf.Min( 1.0f , upNowTime_ / 0.2f );
                            float upSin_ = Mathf.Sin(180.0f * upRate_ * Mathf.Deg2Rad);
                            Vector3 vec3_ = Vector3.one + ( Vector3.one * upSin_ );



                            //削除時無効.
                            if (iconF_ == 2)
                            {
                                // Restarting the bounce when iconF_ is 2 makes it play after the
                                // icon list grows.
                                upStartTime_ = Time.realtimeSinceStartup;
                            }
                            
                            keyMain_[loop].transform.localScale = vec3_;


                            if (alpha_ > 0)
                            {
                                keyMain_[loop].gameObject.SetActive( true );
                            }
                            else
                            {
                                keyMain_[loop].gameObject.SetActive( false );
                            }
                        }
                        break;

                    //裏面.
                    case 1:
                        {
                            // The back icon keeps scale 1 and only fades in.
                            float alpha_ = changeRate_;
                            alpha_ = eventNewIconKey_[1] == 0 ? 0 : alpha_;
                            keyMain_[loop].spriteName = keyName_;
                            keyMain_[loop].alpha = alpha_;

                            //追加時無効.
                            Vector3 vec3_ = Vector3.one;


                            keyMain_[loop].transform.localScale = vec3_;

                            if (alpha_ > 0)
                            {
                                keyMain_[loop].gameObject.SetActive( true );
                            }
                            else
                            {
                                keyMain_[loop].gameObject.SetActive( false );
                            }
                        }
                        break;
                }
            }

			// A new saved trigger icon jumps the rotation to that icon's index in newIcons_ and
			// starts the flash. An id not in the list changes nothing except the stored value.
			if( saveTriggerIcon_ != basecardData.GetSaveTriggerIcon() )
			{
				saveTriggerIcon_ = basecardData.GetSaveTriggerIcon();
				int saveIconNum_ = GetIconNum( newIcons_ , saveTriggerIcon_ );
				if( saveIconNum_ != -1 )
				{
					iconCount_ = saveIconNum_;
					iconStartTime_ = Time.realtimeSinceStartup;
					// Forcing fadeRate_ to 1 makes the refresh below pick the pair starting at the
					// trigger icon on this same frame.
					fadeRate_ = 1;
					keyMain_[2].spriteName = GetIconName( saveTriggerIcon_ );
				}
			}

			float changeIconNowTime_ = Time.realtimeSinceStartup - iconStartTime_;
			// Flash on keyMain_[2]: alpha goes from 1 to 0 with Quartic_IN and scale from 1 to 2
			// with Exponential_OUT, both over 0.5 seconds from iconStartTime_.
			float changeIconAlpha_ = 1.0f - EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN, 0, 1, changeIconNowTime_, 0.5f);
			float changeIconScale_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0, 1, changeIconNowTime_, 0.5f);
			Vector3 changeScaleVec3 = Vector3.one + ( Vector3.one * changeIconScale_ );
			keyMain_[2].transform.localScale = changeScaleVec3;
			keyMain_[2].alpha = changeIconAlpha_;

			if( changeIconAlpha_ > 0 )
			{
				keyMain_[2].gameObject.SetActive( true );
			}
			else
			{
				keyMain_[2].gameObject.SetActive( false );
			}


			// Refresh: snapshot the list, restart the timer, take the pair at iconCount_, then
			// advance iconCount_, wrapping it to 0 at the longer of the two lists.
			if (fadeRate_ >= 1)
            {
                newIcons_ = basecardData.GetEventIconIDs(true, true, basecardData.is_ability);
                startTime_ = Time.realtimeSinceStartup;

                int iconMax_ = newIcons_.Length >= baseIcons_.Length ? newIcons_.Length : baseIcons_.Length;
                int newIcon_ = -1;
                
				// The pair uses iconCount_ before it advances. Example with three icons A, B, C
				// and iconCount_ 2: the pair is C then A, and iconCount_ wraps to 0.
				eventNewIconKey_ = GetIconFrame(baseIcons_, newIcons_, iconCount_, newIcon_);
                iconCount_ = iconCount_ + 1 >= iconMax_ ? 0 : iconCount_ + 1;
                baseIcons_ = basecardData.GetEventIconIDs(true, true, basecardData.is_ability);

                iconChangeF = false;
                iconF_ = 0;
            }


            // USE_NOT ends the loop, and the sprites keep their last state.
            if (GetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOT))
            {

                break;
            }
            yield return null;
        }

        yield break;
    }


    /// <summary>
    /// Builds the keyword icon sprite name: key_Icon_ plus the icon name, or for ABILITY one of the
    /// ability constants chosen by isAbility. An unknown icon returns key_Icon_ alone.
    /// </summary>
    public string GetIconName(long iconKey_)
    {
        string returnString_ = "key_Icon_";
        switch ((TCGCommon.CARDICON)iconKey_)
        {
            case TCGCommon.CARDICON.REWORD:
                returnString_ += "Reword";
                break;
            case TCGCommon.CARDICON.IMPACT:
                returnString_ += "Impact";
                break;
			case TCGCommon.CARDICON.CHARGE:
				returnString_ += "Charge";
				break;
			case TCGCommon.CARDICON.TRIGGER:
				returnString_ += "Trigger";
				break;
            case TCGCommon.CARDICON.LOGOUT:
				returnString_ += "Destroy"; 
			    break;
            case TCGCommon.CARDICON.ABILITY:
                if( isAbility )
                {
                    returnString_ = ABILITY_ICON_ON;
                }
                else
                {
                    returnString_ = ABILITY_ICON_OFF;
                }
            break;
        }
        return returnString_;
    }

    /// <summary>
    /// Returns the ids of two icons from newIcons_: the one at iconCount_ and, by default, the next
    /// one, or the one at iconNext_ when that is not -1. Any index at or past the end becomes 0,
    /// and an empty list returns {0, 0}. Example: [A, B] with iconCount_ 1 gives {B, A}; with a
    /// single icon A, both entries are A.
    /// </summary>
    long[] GetIconFrame(long[] baseIcons_, long[] newIcons_, int iconCount_, int iconNext_ = -1)
    {
        bool plus1F_ = baseIcons_.Length < newIcons_.Length ? true : false;
        long[] plusIcons_ = newIcons_ ;
        long[] minusIcons_ = baseIcons_;
        
        //長さが短い方のIDを呼び出す.
        long[] eventIconKey_ = new long[2];
        int eventIconKeyCount_ = 0;

        //0距離1距離アイコンを呼び込み.
        if (plusIcons_.Length > 0)
        {
            for (int loop = 0; loop < 2; ++loop)
            {
                int step_ = iconCount_;
                switch (loop)
                {
                    //二つ目はステップ;
                    case 1:
                        step_ = iconNext_ == -1 ? step_ + 1 : iconNext_; 
                        break;
                }

                step_ = plusIcons_.Length <= step_ ? 0 : step_;
                TCGCommon.CARDICON icon_ = (TCGCommon.CARDICON)plusIcons_[step_];
                if (eventIconKeyCount_ < 2)
                {
                    eventIconKey_[eventIconKeyCount_] = (long)icon_;
                    eventIconKeyCount_ += 1;
                }
                if (eventIconKeyCount_ == 2)
                {
                    break;
                }
            }

        }

        return eventIconKey_;
    }

    /// <summary>
    /// Index of the first entry in newIcons_ equal to saveTriggerIcon, or -1 if there is none.
    /// Example: [A, B, C] with C gives 2.
    /// </summary>
    int GetIconNum( long[] newIcons_ , long saveTriggerIcon)
    {
        int returnNum_ = -1;

        TCGCommon.CARDICON baseIconKey_ = (TCGCommon.CARDICON)saveTriggerIcon;
        for (int loop = 0; loop < newIcons_.Length; loop += 1)
        {
            TCGCommon.CARDICON ichiranIconKey_ = (TCGCommon.CARDICON)newIcons_[loop];

            if( baseIconKey_ == ichiranIconKey_ )
            {
                returnNum_ = loop;
                break;
            }
        }

        return returnNum_;
    }
    
    /// <summary>
    /// Chooses and shows the highlight frame. The phase picks the builder: begin, mulligan and end
    /// always give MAX; charge, draw, reboot, main and debug solo use MAIN_FRAME; enemy uses
    /// ENEMY_FRAME; any other phase uses the tutorial builder. Only the four SELECT states show
    /// BACKFRAME with the bottom panel's material, and anything else hides it.
    /// </summary>
    public void SetFrameTex()
    {
        PnlBottomUI.TEX_STATE texState_ = PnlBottomUI.TEX_STATE.MAX;

        bool userIsPlayerF_ = GetIsDrop( PnlBottomUI.CHECK_SELECT.USERCARD ) ? true : false;

        switch (uiControl.GetNowPhase())
        {
                //ビギン
                case TCGCommon.PHASE.BEGIN:
                    texState_ = BEGIN_FRAME(userIsPlayerF_);
                    break;

                //マリガン
                case TCGCommon.PHASE.MULLIGUN:
                    texState_ = MULLIGUN_FRAME(userIsPlayerF_);
                    break;

                case TCGCommon.PHASE.CHARGE:
                case TCGCommon.PHASE.DRAW:
                case TCGCommon.PHASE.REBOOT:
                case TCGCommon.PHASE.MAIN:
                case TCGCommon.PHASE.DEBUG_SOLO:
                    texState_ = MAIN_FRAME(userIsPlayerF_);
                    break;

                //エネミー
                case TCGCommon.PHASE.ENEMY:
                    texState_ = ENEMY_FRAME(userIsPlayerF_);
                    break;

                //エンド
                case TCGCommon.PHASE.END:
                    texState_ = END_FRAME(userIsPlayerF_);
                    break;

                //チュートリアル.
                default:
                    texState_ = TUTORIAL_FRAME(userIsPlayerF_);
                    break;
        }

        switch (texState_)
        {
            case PnlBottomUI.TEX_STATE.SELECT_PLAYER_OK:
            case PnlBottomUI.TEX_STATE.SELECT_PLAYER_NOW:
            case PnlBottomUI.TEX_STATE.SELECT_ENEMY_OK:
            case PnlBottomUI.TEX_STATE.SELECT_ENEMY_NOW:
                uiTex[(int)TEXPARTS.BACKFRAME].gameObject.SetActive(true);
                uiTex[(int)TEXPARTS.BACKFRAME].material = bottonUI.GetFrameMat(texState_, TCGCommon.COUNTRY.MAX);
                break;

            default:
                uiTex[(int)TEXPARTS.BACKFRAME].gameObject.SetActive(false);
                break;
        }

    }

    /// <summary>
    /// Refines a builder's result with the input state. Hovering turns OK, or MAX, into the
    /// matching NOW. Without hover, a player card that is the selection start of a line not yet
    /// confirmed becomes SELECT_PLAYER_NOW, while the enemy OK state stays as it is. Example:
    /// dragging from an own card before the line is confirmed shows PLAYER_NOW on it.
    /// </summary>
    PnlBottomUI.TEX_STATE GetMaxTex( PnlBottomUI.TEX_STATE tex_ , bool isF_)
    {
        PnlBottomUI.TEX_STATE state_ = tex_;
        bool isPush_ = GetIsPush();
        bool isEnter_ = GetIsEnter();
        bool selectF_ = uiControl.GetSelectStart() != null ? this.gameObject.GetComponent<CollBase>().Equals( uiControl.GetSelectStart() ) : false;
        // True only when a line exists and has not reached its OK state.
        bool selectLine_ = battleLine == null ? false : !battleLine.GetOK();

        switch ( state_ )
        {
            case PnlBottomUI.TEX_STATE.SELECT_PLAYER_OK:
                {
                    if( isEnter_ )
                    {
                        state_ = PnlBottomUI.TEX_STATE.SELECT_PLAYER_NOW;
                        if( isPush_ )
                        {
                            state_ = PnlBottomUI.TEX_STATE.SELECT_PLAYER_NOW;
                        }
                    }
                    else
                    {
                        //プッシュ済みの場合は切り替えなし.
                        if (isPush_ )
                        {
                            state_ = state_;
                        }
                        //選択済みのコマンドの場合は無視する.
                        if( selectF_ && selectLine_ )
                        {
                            state_ = PnlBottomUI.TEX_STATE.SELECT_PLAYER_NOW;
                        }
                    }
                    
                }
                break;

            case PnlBottomUI.TEX_STATE.SELECT_ENEMY_OK:
                {
                    if( isEnter_ )
                    {
                        state_ = PnlBottomUI.TEX_STATE.SELECT_ENEMY_NOW;
                        if( isPush_ )
                        {
                            state_ = PnlBottomUI.TEX_STATE.SELECT_ENEMY_NOW;
                        }
                    }
                    else
                    {
                        if (isPush_ )
                        {
                            state_ = state_;
                        }
                        if( selectF_ )
                        {
                            state_ = state_;
                        }
                    }
                    
                }
                break;

            case PnlBottomUI.TEX_STATE.MAX:
                {
                    if( isEnter_ )
                    {
                        state_ = ( isF_ ? PnlBottomUI.TEX_STATE.SELECT_PLAYER_NOW : PnlBottomUI.TEX_STATE.SELECT_ENEMY_NOW );
                        if( isPush_ )
                        {
                            state_ = ( isF_ ? PnlBottomUI.TEX_STATE.SELECT_PLAYER_NOW : PnlBottomUI.TEX_STATE.SELECT_ENEMY_NOW );
                        }
                    }
                    else
                    {
                        //プッシュ済みの場合は切り替えなし.
                        if (isPush_ )
                        {
                            state_ = isF_ ? state_ : state_;
                        }
                        //選択済みのコマンドの場合は無視する.
                        if( selectF_ && selectLine_ )
                        {
                            state_ = ( isF_ ? PnlBottomUI.TEX_STATE.SELECT_PLAYER_NOW : state_ );
                        }
                    }
                }
                break;

        }
        return state_;
    }

    /// <summary>
    /// No highlight in the begin phase; hover is not applied either, since GetMaxTex is not called
    /// on this path.
    /// </summary>
    PnlBottomUI.TEX_STATE BEGIN_FRAME(bool user_)
    {
        PnlBottomUI.TEX_STATE state_ = PnlBottomUI.TEX_STATE.MAX;

        return state_;
    }

    /// <summary>
    /// Mulligan shows no highlight on either side. Both helpers return MAX, and GetMaxTex is not
    /// applied.
    /// </summary>
    PnlBottomUI.TEX_STATE MULLIGUN_FRAME(bool user_)
    {
        CollControl.COLLTYPE collType_ = CollControl.self.GetCollBaseType();
        PnlBottomUI.TEX_STATE returnState_ = PnlBottomUI.TEX_STATE.MAX;
        if (user_)
        {
            returnState_ = MULLIGUN_FRAME_PLAYER();
        }
        else
        {
            returnState_ = MULLIGUN_FRAME_ENEMY();
        }

        return returnState_;
    }

    PnlBottomUI.TEX_STATE MULLIGUN_FRAME_PLAYER()
    {
        PnlBottomUI.TEX_STATE state_ = PnlBottomUI.TEX_STATE.MAX;
        return state_;
    }
    
    PnlBottomUI.TEX_STATE MULLIGUN_FRAME_ENEMY()
    {
        PnlBottomUI.TEX_STATE state_ = PnlBottomUI.TEX_STATE.MAX;
        return state_;
    }

    /// <summary>
    /// Builds the main-phase frame by owner, then applies hover and selection through GetMaxTex.
    /// </summary>
    PnlBottomUI.TEX_STATE MAIN_FRAME(bool user_)
    {
        CollControl.COLLTYPE collType_ = CollControl.self.GetCollBaseType();
        PnlBottomUI.TEX_STATE returnState_ = PnlBottomUI.TEX_STATE.MAX;
        if (user_) 
        {
            returnState_ = MAIN_FRAME_PLAYER(collType_);
        }
        else
        {
            returnState_ = MAIN_FRAME_ENEMY(collType_);
        }

        returnState_ = GetMaxTex(returnState_, user_);

        return returnState_;
    }

    /// <summary>
    /// Own card in main-phase frames, chosen by the global drag type. During an attack drag by the
    /// player's units it shows nothing. As a skill, spell or ability target, it shows OK when the
    /// check accepts it. When idle, it shows OK only in the main phase with power, an attack target
    /// and ATK, that is, when it could start an attack.
    /// </summary>
    PnlBottomUI.TEX_STATE MAIN_FRAME_PLAYER( CollControl.COLLTYPE collType_ )
    {
        PnlBottomUI.TEX_STATE state_ = PnlBottomUI.TEX_STATE.MAX;
        switch (collType_)
        {
			case CollControl.COLLTYPE.BASE_FIELD_UNIT_PLAYER:
                state_ = PnlBottomUI.TEX_STATE.MAX;
				break;

            case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER_SKILL:
            case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER_SELECT:
                CollBase _collSelf = gameObject.GetComponent<CollBase>();

                if (uiControl.GetSkillSelect(_collSelf, GetCdid(), CARDTARGET.NONE))
                {
                    state_ = PnlBottomUI.TEX_STATE.SELECT_PLAYER_OK;
                }
                break;

            case CollControl.COLLTYPE.BASE_FIELD_UNIT_ABILITY:
                CollBase collSelf_ = gameObject.GetComponent<CollBase>();

                if (uiControl.GetAbilitySelect(collSelf_, GetCdid(), CARDTARGET.NONE))
                {
                    state_ = PnlBottomUI.TEX_STATE.SELECT_PLAYER_OK;
                }
                break;

            default:
                bool checkPhaseF_ = false;
                bool checkPowF_ = false;
                bool checkUnitAttackF_ = false;
                bool checkAtkF_ = false;
                //とりあえずフェイズがメイン.
                if (GetIsDrop(PnlBottomUI.CHECK_SELECT.PHASE))
                {
                    checkPhaseF_ = true;
                }

                //power/ATK/ユニットアタックの途中チェック(能力)が回避できていた場合
                if (GetIsDrop(PnlBottomUI.CHECK_SELECT.POWER))
                {
                    checkPowF_ = true;
                }
                if ( GetIsDrop(PnlBottomUI.CHECK_SELECT.UNIT_ATTACKCHECK))
                {
                    checkUnitAttackF_ = true;
                }
                if ( GetIsDrop( PnlBottomUI.CHECK_SELECT.ATK ) )
                {
                    checkAtkF_ = true;
                }
                // Unlike OnExit_BASE, this check does not exempt ability-ready cards from the
                // power and ATK requirements.
                if (checkPhaseF_ && checkPowF_ && checkUnitAttackF_ && checkAtkF_)
                {
                    state_ = PnlBottomUI.TEX_STATE.SELECT_PLAYER_OK;
                }
                break;
        }

        return state_;

    }

    /// <summary>
    /// Enemy card in main-phase frames. It shows OK when the current drag, whether attack, skill,
    /// spell or ability, can target it and the pending damage leaves it alive; when idle, it shows
    /// nothing.
    /// </summary>
    PnlBottomUI.TEX_STATE MAIN_FRAME_ENEMY( CollControl.COLLTYPE collType_)
    {
        PnlBottomUI.TEX_STATE state_ = PnlBottomUI.TEX_STATE.MAX;

        switch (collType_)
        {
            case CollControl.COLLTYPE.BASE_FIELD_UNIT_PLAYER:
                {
                    CollBase _collSelf = gameObject.GetComponent<CollBase>();

                    bool attackCheckF_ = false;
                    bool ohF_ = false;
                    // GetAttackSelect is called with true here and with false in
                    // OnEnter_BASE_FIELD_UNIT_PLAYER.
                    if (uiControl.GetAttackSelect(_collSelf, true))
                    {
                        attackCheckF_ = true;
                    }

                    if (GetIsDrop(PnlBottomUI.CHECK_SELECT.HP) == false)
                    {
                        ohF_ = true;
                    }

                    if (attackCheckF_ && ohF_)
                    {
                        state_ = PnlBottomUI.TEX_STATE.SELECT_ENEMY_OK;
                    }
                }
                break;

            case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER_SKILL:
            case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER_SELECT:
                {
                    //スキル発動対象の場合.
                    CollBase _collSelf = gameObject.GetComponent<CollBase>();
                    bool skillSelectF_ = false;
                    bool ohF_ = false;

                    if (uiControl.GetSkillSelect(_collSelf, GetCdid(), CARDTARGET.NONE))
                    {
                        skillSelectF_ = true;
                    }

                    if (GetIsDrop(PnlBottomUI.CHECK_SELECT.HP) == false)
                    {
                        ohF_ = true;
                    }

                    if (skillSelectF_ && ohF_)
                    {
                        state_ = PnlBottomUI.TEX_STATE.SELECT_ENEMY_OK;
                    }
                }
                break;

            //能力.
            case CollControl.COLLTYPE.BASE_FIELD_UNIT_ABILITY:
                CollBase collSelf_ = gameObject.GetComponent<CollBase>();
                bool abilitySelectF_ = false;
                bool isOh_ = false;

                if (uiControl.GetAbilitySelect(collSelf_, GetCdid(), CARDTARGET.NONE))
                {
                    abilitySelectF_ = true;
                }

                if (GetIsDrop(PnlBottomUI.CHECK_SELECT.HP) == false)
                {
                    isOh_ = true;
                }

                if (abilitySelectF_ && isOh_)
                {
                    state_ = PnlBottomUI.TEX_STATE.SELECT_ENEMY_OK;
                }
                break;

            default:

                state_ = PnlBottomUI.TEX_STATE.MAX;
                break;

        }
        return state_;

    }

    /// <summary>
    /// Enemy-phase frame, built the same way as MAIN_FRAME.
    /// </summary>
    PnlBottomUI.TEX_STATE ENEMY_FRAME( bool user_ )
    {
        CollControl.COLLTYPE collType_ = CollControl.self.GetCollBaseType();
        PnlBottomUI.TEX_STATE returnState_ = PnlBottomUI.TEX_STATE.MAX;
        if (user_)
        {
            returnState_ = ENEMY_FRAME_PLAYER(collType_);
        }
        else
        {
            returnState_ = ENEMY_FRAME_ENEMY(collType_);
        }

        returnState_ = GetMaxTex(returnState_, user_);

        return returnState_;
    }

    /// <summary>
    /// Own cards show nothing during the enemy phase.
    /// </summary>
    PnlBottomUI.TEX_STATE ENEMY_FRAME_PLAYER( CollControl.COLLTYPE collType_ )
    {
        PnlBottomUI.TEX_STATE state_ = PnlBottomUI.TEX_STATE.MAX;
        return state_;
    }

    /// <summary>
    /// During the enemy phase, an enemy card shows OK when it has ATK, power and an attack target,
    /// whatever the drag type, which marks the cards that could attack.
    /// </summary>
    PnlBottomUI.TEX_STATE ENEMY_FRAME_ENEMY( CollControl.COLLTYPE collType_ )
    {
        PnlBottomUI.TEX_STATE state_ = PnlBottomUI.TEX_STATE.MAX;
        bool checkAtkF_ = false;
        bool checkPowF_ = false;
        bool checkUnitAttackF_ = false;

        //ATK/power/ユニットアタックの途中チェックが回避できていた場合.
        if (GetIsDrop(PnlBottomUI.CHECK_SELECT.ATK))
        {
            checkAtkF_ = true;
        }
        if (GetIsDrop(PnlBottomUI.CHECK_SELECT.POWER))
        {
            checkPowF_ = true;
        }
        if (GetIsDrop(PnlBottomUI.CHECK_SELECT.UNIT_ATTACKCHECK))
        {
            checkUnitAttackF_ = true;
        }
        if (checkAtkF_ && checkPowF_ && checkUnitAttackF_)
        {
            state_ = PnlBottomUI.TEX_STATE.SELECT_ENEMY_OK;
        }
        return state_;
    }

    /// <summary>
    /// Tutorial phases leave the choice to ConnectControl.TutorialSelectOK for this card, on either
    /// side.
    /// </summary>
    PnlBottomUI.TEX_STATE TUTORIAL_FRAME( bool user_ )
    {
        CollControl.COLLTYPE collType_ = CollControl.self.GetCollBaseType();
        PnlBottomUI.TEX_STATE returnState_ = PnlBottomUI.TEX_STATE.MAX;
        if (user_)
        {
            returnState_ = TUTORIAL_FRAME_PLAYER(collType_);
        }
        else
        {
            returnState_ = TUTORIAL_FRAME_ENEMY(collType_);
        }

        returnState_ = GetMaxTex(returnState_, user_);

        return returnState_;
    }

    PnlBottomUI.TEX_STATE TUTORIAL_FRAME_PLAYER( CollControl.COLLTYPE collType_ )
    {
        PnlBottomUI.TEX_STATE state_ = PnlBottomUI.TEX_STATE.MAX;

        if( ConnectControl.self.TutorialSelectOK( TUTORIAL_STATE.MAX , GetCdid() , false , true ) )
        {
            state_ = PnlBottomUI.TEX_STATE.SELECT_PLAYER_OK;
        }

        return state_;

    }

    PnlBottomUI.TEX_STATE TUTORIAL_FRAME_ENEMY( CollControl.COLLTYPE collType_)
    {
        PnlBottomUI.TEX_STATE state_ = PnlBottomUI.TEX_STATE.MAX;

        if( ConnectControl.self.TutorialSelectOK( TUTORIAL_STATE.MAX , GetCdid() , false, true ) )
        {
            state_ = PnlBottomUI.TEX_STATE.SELECT_ENEMY_OK;
        }
        return state_;
    }

    /// <summary>
    /// The end phase shows no highlight; as in begin and mulligan, GetMaxTex is not applied.
    /// </summary>
    PnlBottomUI.TEX_STATE END_FRAME(bool user_)
    {
        CollControl.COLLTYPE collType_ = CollControl.self.GetCollBaseType();
        PnlBottomUI.TEX_STATE returnState_ = PnlBottomUI.TEX_STATE.MAX;
        if (user_)
        {
            returnState_ = END_FRAME_PLAYER();
        }
        else
        {
            returnState_ = END_FRAME_ENEMY();
        }

        return returnState_;
    }

    PnlBottomUI.TEX_STATE END_FRAME_PLAYER()
    {
        PnlBottomUI.TEX_STATE state_ = PnlBottomUI.TEX_STATE.MAX;
        return state_;
    }

    PnlBottomUI.TEX_STATE END_FRAME_ENEMY()
    {
        PnlBottomUI.TEX_STATE state_ = PnlBottomUI.TEX_STATE.MAX;
        return state_;
    }

#endregion

    /// <summary>
    /// Panel depth sets draw order among panels: summons and attacks use 10, rest uses 1.
    /// </summary>
    void SetDepth( int depth_)
    {
        pnl.depth = depth_;
    }

    /// <summary>
    /// True when no attack is pending and the card has both power and ATK.
    /// </summary>
    public bool GetNowTexActive()
    {

        //攻撃中ではなく且つ通常攻撃及び特殊攻撃可能ならフレームを表示する.
        bool kurikaesiNandayoFlag_ = false;
        if (GetAttackF() == false && GetIsDrop(PnlBottomUI.CHECK_SELECT.POWER) && GetIsDrop(PnlBottomUI.CHECK_SELECT.ATK))
        {
            kurikaesiNandayoFlag_ = true;
        }

        return kurikaesiNandayoFlag_;
    }

    public void SetUiState(UIControl.FIELDCARD_STATE state_)
    {
        uiState = state_;
    }

    /// <summary>
    /// Plain equality with the stored state; the UI move loops use it to notice when a newer state
    /// replaced theirs.
    /// </summary>
    public bool GetUIStateF(UIControl.FIELDCARD_STATE state_)
    {
        bool isF_ = state_ == uiState;
        return isF_;
    }

	/// <summary>
	/// Computes whether the card's ability can be used now and stores the result in IsAbility.
	/// Non-ability cards return at once and keep the value Init set. Every check runs, and any
	/// failure gives false: uses left, the kind check when kind is above 1, cost against the
	/// owner's MEMORY value, an available target, and extra rules for three specific MIDs.
	/// </summary>
	void SetIsAbility()
	{
        //能力を持っていなければ何もしない.
        if( basecardData.is_ability == false )
        {
            return;
        }
        
        int state_ = 0;
		BattleData.BATTLECARDDATA bcData_ = basecardData.GetBattleCardData();
		// 0 for the local user's card and 1 otherwise; it feeds the kind check, the player data
		// lookup and the hand count.
		state_ = bcData_.GetUserID() == ConnectControl.self.GetMiD() ? 0 : 1;
		bool isF_ = true;

        //能力ユニットを使用できる回数が0以下の場合.
        if (basecardData.ability_count <= 0)
        {
            isF_ = false;
        }

        //能力ユニット種類限定チェック.
        if( basecardData.ability_kind > 1 &&
            bottonUI.CheckAbilityKind( state_ , basecardData.GetId() , basecardData.ability_kind ) == false )
        {
            isF_ = false;
        }
        

        //所持ソウルとコストの差異.
		BattleData.PCDATA pData_ = ConnectControl.self.GetPcData( (ConnectControl.STATUS)state_ );
		int soul_ = pData_.GetInt(BattleData.PCDATA.INTGER.MEMORY);
		// Example: an ability cost of 3 with MEMORY 2 gives false.
		if (basecardData.ability_cost > soul_)
		{
			isF_ = false;
		}


        //発動対象のチェック.
        bool targetF_ = uiControl.GetAbilitySelectOn(basecardData.GetId(), (TCGCommon.CARDTYPE)basecardData.GetTypeID(), (TCGCommon.CARDTARGET)basecardData.ability_target);

        //対象がいなかった場合以下処理.
        if (targetF_ == false)
        {
                isF_ = false;
        }

        //特定ユニットの発動条件.
        long mid_ = basecardData.GetMID();
        // MIDs 300119 to 300121 are taken as offsets from 300119. Offset 0 needs at least 6 hand
        // cards, offset 2 needs HP of exactly 13, and offset 1 adds no rule.
        if (mid_ >= 300119 && mid_ <= 300121)
        {
            switch ((int)(mid_ - 300119))
            {
                //最低手札枚数チェック.
                case 0:
                    int myHand_ = uiControl.GetPnlCenterUI().GetHandCard(state_, false);
                    if (myHand_ < 6)
                    {
                        isF_ = false;
                    }
                    break;

                //Hpチェック.
                case 2:
                    if (pData_.GetInt(BattleData.PCDATA.INTGER.HP) != 13)
                    {
                        isF_ = false;
                    }
                    break;
            }
        }

        // Stored through the property so that GetIconName and OnExit_BASE see the new value.
        IsAbility = isF_;
	}

    /// <summary>
    /// Property over the inherited isAbility field.
    /// </summary>
    public bool IsAbility
    {
        get
        {
            return isAbility;
        }
        set
        {
            isAbility = value;
        }
    }

    /// <summary>
    /// True unless the card is ability-ready and lacks ATK or power. Non-ability cards return true
    /// because OnExit_BASE already required ATK and power before their drag could start.
    /// </summary>
    public bool IsAttackWithAbility()
    {
        if (isAbility)
        {
            //ATKがない.
            if (GetIsDrop(PnlBottomUI.CHECK_SELECT.ATK) == false)
            {
                return false;
            }
            //POWがない.
            if (GetIsDrop(PnlBottomUI.CHECK_SELECT.POWER) == false)
            {
                return false;
            }
        }
        return true;
    }


}
