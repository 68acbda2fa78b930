/*
 * Declares the shared state of the bottom battle panel, a partial MonoBehaviour whose other parts
 * read and write these fields. Most arrays are per side, with index 0 for the player and 1 for the
 * enemy, and hold field and trap card objects, card counts, guardian counts, frame color states
 * and frame materials. The enums below are what those parts switch on.
 */
using UnityEngine;
public partial class PnlBottomUI : MonoBehaviour {

	// UIControl.csの参照用
	private UIControl uiCotrol;
	// Selectパネル
	[SerializeField] private PnlSelect									pnlSelect;
	// ユーザー用Field
	[SerializeField] private GameObject									userFieldBase; 
	// カード
	[SerializeField] private GameObject									cardBase; 
	// トラップカード
	[SerializeField] private GameObject									trapBase;
	[SerializeField] private BattleEffectUnitLine						battleEffectUnitLine;
	/// <summary>
	/// Written every frame by FrameStart and returned by GetFrameRate: type 0 gives this linear
	/// value, 1 the eased value and 2 the Gc value.
	/// </summary>
	private float frameRate_;
	private float frameRateEasing_;
	private float frameRateEasing_Gc;
	/// <summary>
	/// Set in Init from the bottom layer's local x scale and used to scale EFFECT_UNITLINE
	/// positions in GetFieldCardPos.
	/// </summary>
	private float uiScaleX;
	private Coroutine sendCor;
	/// <summary>
	/// Holds the coroutine started by SwitchCor; command coroutines set it back to null as their
	/// last step, and GetCorEnd tests it for null.
	/// </summary>
	private Coroutine cor;
	/// <summary>
	/// Per side, the count written by UpdateFieldCard: one past the last in-use slot after
	/// compaction, or 0 when no card is in use.
	/// </summary>
	[SerializeField] private int[]										fieldCardNum 				= new int[2];	// 場に出ているカード
	/// <summary>
	/// Per side, the trap slot count minus the slots that are null or USE_NOT, as counted by
	/// UpdateTrapCard.
	/// </summary>
	[SerializeField] private int[]										trapCardNum 				= new int[2];	// 場に出ているトラップカード
	[SerializeField] private GameObject[]								wgtField					= new GameObject[2];
	[SerializeField] private GameObject[]								wgtUserCore 				= new GameObject[2];
	/// <summary>
	/// SetGurdian changes this count and SetSaveGurdian rewrites saveGurdianCount; GetGurdian
	/// reports true only while this count is the larger of the two.
	/// </summary>
	[SerializeField] private int[]										GurdianCount 				= new int[2];
	[SerializeField] private int[]										saveGurdianCount 			= new int[2];
	[SerializeField] private GameObject[]								wgtPlayerTrap 				= new GameObject[2];
	[SerializeField] private GameObject[]								wgtEnemyTrap 				= new GameObject[2];
	/// <summary>
	/// Trap card objects, each created as a child of the wgtPlayerTrap or wgtEnemyTrap slot with
	/// the same index.
	/// </summary>
	[SerializeField] private GameObject[]								UserTrap 					= new GameObject[2];
	[SerializeField] private GameObject[]								EnemyTrap 					= new GameObject[2];
	/// <summary>
	/// Seven slots per side. UpdateFieldCard reorders them so in-use cards come first, and loops
	/// bounded by fieldCardNum rely on that order.
	/// </summary>
	[SerializeField] private GameObject[]								userField 					= new GameObject[7];
	[SerializeField] private GameObject[]								enemyField 					= new GameObject[7];
	[SerializeField] private UISprite[]									sprUserFrame				= new UISprite[4];
	[SerializeField] private UISprite[]									sprEnemyFrame				= new UISprite[4];
	[SerializeField] private BattleEffectBarrier[]						battleEffectBarrier 		= new BattleEffectBarrier[2];
	/// <summary>
	/// Half the card spacing, indexed in GetFieldCardPos by card count minus one; for example,
	/// three cards use -85, which puts the slots at -170, 0 and 170.
	/// </summary>
	[SerializeField] private float[]									fieldCardStartX_ 			= new float[]{0.0f,-90.0f, -85.0f,-80.0f,-75.0f,-70.0f,-65.0f,-60.0f};
	/// <summary>
	/// Target color state for each frame sprite, set by SetColorStateUpdate; SprFrameStart eases
	/// the sprites toward it.
	/// </summary>
	private UIControl.COLORSTATE[]										isUserColorState_			= new UIControl.COLORSTATE[(int)SPR_FRAME.MAX];
	private UIControl.COLORSTATE[]										isEnemyColorState_			= new UIControl.COLORSTATE[(int)SPR_FRAME.MAX];
	private Material[]													baseMat						= new Material[(int)TEX_STATE.MAX];
	/// <summary>
	/// Index 0 holds the attacking card and index 1 the attacked unit; AttackUnit sets them, and
	/// GetFieldCardPos and UpdateBackCard read them.
	/// </summary>
	private BattleFieldCard[]											battleObj_					= new BattleFieldCard[2];

	/// <summary>
	/// SwitchCor dispatches on these values and starts one coroutine for each value it has a case
	/// for.
	/// </summary>
	public enum BottomUI_CMD{
		SUMMON_UNIT,				//ユニット召喚
		SUMMON_UNIT_TRS,			//ユニット召喚　合体
		ROB_UNIT,					//スロットルライド
		ATTACK_CHARGE,				//攻撃力アップ
		ATTACK_UNIT,				//ユニット攻撃召喚
		DAMAGE_UNIT,				//ユニットダメージ
		DAMAGE_PLAYER,				//プレイヤーダメージ
		RECOVER_UNIT,				//ユニット回復。HP変化。
		SET_TRAP,					//トラップ設置
		SET_TRAP_OS,				//トラップ設置
		BOOT_SKILL,					//スキル起動
		BOOT_UNIT_CHARGE,			//ユニット起動チャージ
		BOOT_TRAP,					//トラップ起動
		BOOT_TRIGGER,				//トリガー起動
		DUST_UNIT,					//ユニット破棄
		BACK_HAND,					//手札に帰る
		DUST_TRAP,					//トラップ破棄
		STATUS_BONUS,				//ステータスボーナス
		STATUS_CHANGE,				//ステータス変更
		STATUS_RESET,				//ステータス消去		
		KEY_ADD,					//キーワード付き	
		KEY_REM,					//キーワード剥奪
		REVIVE_UNIT,				//起動ユニット蘇生
		TRAP_COUNT,					//トラップカウント
		TURN_END,					//ターンエンド
		ERROR_CMD,					//ERRORCMD
		RESET_UNIT_CHARGE,			//ユニット起動チャージ解除
		SUMMON_UNIT_BOLT,			//ユニット召喚ボルト
		SET_TRIGGER,				//トリガー設置
		ABILITY_CHARGE,				//アビリティチャージ
		UNIT_BACK_DECK,				//ユニットを山札に戻す
	}

	/// <summary>
	/// MAX is both the array length and, in SetColorStateUpdate, the value that means every frame.
	/// </summary>
	public enum SPR_FRAME{
		CORE_MAIN = 0,
		CORE_PARTS_03,
		TRAP_MAIN_LEFT,
		TRAP_MAIN_RIGHT,
		MAX,
	}

	/// <summary>
	/// Indexes baseMat. InitMat casts the first four values straight to UIControl.TEX_STATE, so
	/// their order must match that enum; GetFrameMat chooses the six GC frame values by country.
	/// </summary>
	public enum TEX_STATE{
		SELECT_PLAYER_OK = 0,
		SELECT_PLAYER_NOW,
		SELECT_ENEMY_OK,
		SELECT_ENEMY_NOW,
		SELECT_PLAYER_USER_OK,
		SELECT_PLAYER_USER_NOW,
		SELECT_ENEMY_USER_OK,
		SELECT_ENEMY_USER_NOW,
		SELECT_NONE_GC_FRAME,
		SELECT_LAPIS_GC_FARAM,
		SELECT_TAOSIN_GC_FRAME,
		SELECT_SHEDO_GC_FRAME,
		SELECT_MAGNA_GC_FRAME,
		SELECT_UNION_GC_FRAME,
		MAX,
	}

	public enum WORLD_POS{
		USER_FIELD_POS = 0,
		ENEMY_FIELD_POS,
		MAX,
	}

	public enum CHECK_SELECT{
		USERCARD,
		PHASE,
		TURN,
		ATK,
		POWER,
		UNIT_ATTACKCHECK,
		SELECT_ON,
		OH,
		END,
		HP,
		ERROR_CHECK,
		BOOST,
		CHECKUI,
	}

	public enum GAMEOBJ_POS{
		USER_CORE,
		ENEMY_CORE,
		MAX,
	}
}
