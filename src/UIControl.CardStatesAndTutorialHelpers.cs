/*
 * Holds this UI controller's card, hand and color state enums and its tutorial helpers, plus small
 * accessors for ability, turn-end and card-selection state. TutorialSetArrow reads the current
 * tutorial step from ConnectControl.self, picks a world position from the top, center or bottom
 * panel, and passes it to SwitchUI with TUTORIAL_ARROW_UPDATE. The first GetTutorial_03 overload
 * stores per-state "already shown" flags in PlayerPrefs, so it reports true only once for each
 * state until those flags are reset. The second overload maps a card keyword, or a card id, to a
 * tutorial-3 state, with MAX meaning no match.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIControl : MonoBehaviour
{
	#region FIELDCARD
	/// <summary>
	/// States for field-card actions and effects. MAX comes after the last real entry and no entry
	/// has an explicit value, so (int)MAX equals the number of states before it and can size arrays
	/// or bound loops.
	/// </summary>
	public enum FIELDCARD_STATE
	{
		SUMMON,
		SUMMON_TRS,
		ROB_UNIT,
		REVIVE,
		UI_MOVE_LOCAL,
		UI_MOVE_LOCAL_ENEMY,
		ATTACK_CHARGE,
		ATTACK_UNIT,
		ATTACK_USER,
		DAMAGE_UNIT,
		BOOT_UNIT_CHARGE,
		BOOT_TRIGGER,
		DUST_UNIT,
		KEYWORD_ADD,
		KEYWORD_REM,
		RESET_UNIT_CHARGE,
		DUST_SUMMON_BOLT,
		SUMMON_BOLT,
		SET_TRRIGER,
		ABILITY_CHARGE,
		BACK_UNIT,
		BACK_HAND,
		DUST_SUMMON_TRS,
		DEPRIVED_UNIT,
		STATUS_BOUNUS,
		STATUS_CHANGE,
		STATUS_RESET,
		STATUS_RECOVER,
		STATUS_UPDATA,
		KEYWORD_RESET,
		TURN_END,
		ATTACK_WAIT,
		UNIT_QUAKE,
		GC_FRAME_START,
		TUTORIAL_03,
		ERROR_CMD,
		EFFECT_UNITLINE,
		BOOT_BOOST,
		MAX
	}
	#endregion

	#region HANDCARD
	/// <summary>
	/// States for hand-card actions, with the same MAX convention as FIELDCARD_STATE: its integer
	/// value is the count of the entries before it.
	/// </summary>
	public enum HANDCARD_STATE
	{
		DRAW_FIRST,
		DRAW,
		DRAW_OS,
		DRAW_DUST,
		BACK_HAND,
		BACK_DUST,
		UI_MOVE,
		UI_MOVE_LOCAL,
		UI_SELECT,
		UI_SELECT_OTHER,
		UI_SELECT_OTHER_LOCAL,
		UI_CHOICE,
		SUMMON,
		SPELL,
		TRAP,
		STATUS_BOUNUS,
		STATUS_CHANGE,
		STATUS_CHANGE_PAYMENT_METHOD_OF_COST,
		STATUS_UPDATA,
		DUST_HAND_CONNECT_OK,
		DUST_HAND_CONNECT_NOT,
		TUTORIAL_03,
		CONNECT_WAIT,
		ERROR_CMD,
		ENEMY_HAND_IN,
		ENEMY_HAND_OUT,
		SELECT_CARD,
		UNIT_BACK_DECK,
		HAND_BACK_DECK,
		MAX
	}
	#endregion

	#region COLORSTATE
	/// <summary>
	/// Color presets keyed by name, again ending in MAX so the integer value of MAX is the number
	/// of presets.
	/// </summary>
	public enum COLORSTATE
	{
		PLAYER,
		ENEMY,
		DAMAGE,
		STATUS_UP,
		STATUS_DOWN,
		TIME_0_3_BASE,
		TIME_1_3_BASE,
		TIME_2_3_BASE,
		TIME_0_3,
		TIME_1_3,
		TIME_2_3,
		CHOICE_MAIN_FRAME,
		CHOICE_MAIN_FOG,
		CHOICE_LBL_FRAME,
		CHOICE_NOT_SELECT,
		OVERHEAT_FRAME,
		DECK_FRAME_CAUTION,
		DECK_FRAME_DANGER,
		DECK_FRAME_NONE,
		SOUL_LV_01_BASE,
		SOUL_LV_01,
		SOUL_LV_02_BASE,
		SOUL_LV_02,
		SOUL_LV_03_BASE,
		SOUL_LV_03,
		PAYMENT_METHOD_OF_COST_HP,
		MAX
	}
	#endregion

	#region TUTORIAL
	/// <summary>
	/// 矢印のステートとかんり
	/// </summary>
	private void TutorialSetArrow(UI_STATE uiState_,long cdid_ = 0,ConnectControl.STATUS status_ = ConnectControl.STATUS.PLAYER)
	{
		// Every branch below except arrow-out is chosen from this tutorial step, not from
		// uiState_. Steps with no case in the switch, or with a case that only breaks, make no
		// SwitchUI call, so the arrow stays where it was.
		TCGCommon.TUTORIAL_STATE tutorial_stat = ConnectControl.self.GetTutorialState();

		PnlTopUI pnlTropUI = GetPnlTopUI();
		PnlCenterUI pnlCenterUI = GetPnlCenterUI();
		PnlBottomUI pnlBottomUI = GetPnlBottomUI();

		// Arrow-out ignores the tutorial step, cdid_ and status_, and hides the arrow through
		// SwitchUI before any position is looked up.
		if(uiState_ == UI_STATE.TUTORIAL_ARROW_OUT)
		{
			SwitchUI(UI_STATE.TUTORIAL_ARROW_OUT, ConnectControl.STATUS.MAX, null, Vector3.zero, 0L);
			return;
		}

		switch(tutorial_stat)
		{
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_01_START:										//チュートリアル開始時
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_02_DRAW_FIRST______WINDOW_END:		//１ターン自分のドロー
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_01_DRAW_FIRST:										//初めてのドロー
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_03_MULLIGUN_SELECT:									//マリガン宣言
				// Both branches point at the hand card cdid_ via the center panel. The z value is
				// replaced with 180 before the position goes to SwitchUI, as in most branches
				// here.
				if (status_ == ConnectControl.STATUS.PLAYER)
				{
					//プレイヤーの手札
					Vector3 worldPos = pnlCenterUI.GetWorldPos(PnlCenterUI.WORLD_POS.USER_HAND_POS,cdid_);
					worldPos = new Vector3(worldPos.x,worldPos.y,180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				else
				{
					// 上で対応
					Vector3 worldPos = pnlCenterUI.GetWorldPos(PnlCenterUI.WORLD_POS.USER_HAND_POS, cdid_);
					worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				break;
			// Mulligan confirmation: the arrow targets the mulligan OK button, so cdid_ is not
			// used.
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_04_MULIIGUN_OK:						//マリガンOK
				{
					//マリガンボタンの指定
					Vector3 worldPos = pnlCenterUI.GetWorldPos(PnlCenterUI.WORLD_POS.MULLIGUN_OK_POS);
					worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				break;
			// End of the player's main phase: the arrow targets the turn button.
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_11_MAIN_END:										//自分のメインフェイズエンド
				{
					// メインエンドボタンの指定
					Vector3 worldPos = pnlCenterUI.GetWorldPos(PnlCenterUI.WORLD_POS.TURN_BUTTON_POS);
					worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				break;
			// Overheat discard: the arrow targets the overheat area for card cdid_.
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_20_OVERHEAT_SELECT:					// 自分の手札をオーバーヒートで破棄させる
				{
					// フィールドカード上エリアの指定
					Vector3 worldPos = pnlCenterUI.GetWorldPos(PnlCenterUI.WORLD_POS.OVER_HEAT_POS, cdid_);
					worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				break;
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_09_MAIN_SUMMON:						//自分の手札を召喚する
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_21_MAIN_SUMMON:
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_18_MAIN_SUMMON:
				if (status_ == ConnectControl.STATUS.PLAYER)
				{
					//プレイヤーの手札
					Vector3 worldPos = pnlCenterUI.GetWorldPos(PnlCenterUI.WORLD_POS.USER_HAND_POS, cdid_);
					worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				else
				{
					//敵側だっとたらここにいる
					Vector3 worldPos = pnlCenterUI.GetWorldPos(PnlCenterUI.WORLD_POS.USER_HAND_POS, cdid_);
					worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				break;
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_23_MAIN_ATTACK:						// ユニットもしくは、核でアタック最初はどちらもやらせる
				// Player attack: if cdid_ is found on the player's field, the arrow points at that
				// unit with z 180. Otherwise it points at the enemy core object's transform, with
				// z forced to 0 instead of 180.
				if (status_ == ConnectControl.STATUS.PLAYER)
				{
					Vector3 worldPos = Vector3.zero;
					if (pnlBottomUI.GetCommondCard_Field((int)status_, cdid_) != null)
					{
						//プレイヤーのユニット
						worldPos = pnlBottomUI.GetWorldPos(PnlBottomUI.WORLD_POS.USER_FIELD_POS, cdid_);
						worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					}
					else
					{
						//敵のコア
						worldPos = pnlBottomUI.GetGameObj(PnlBottomUI.GAMEOBJ_POS.ENEMY_CORE).transform.position;
						worldPos = new Vector3(worldPos.x, worldPos.y, 0.0f);
					}
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				else
				{
					//敵側だったらここにいる
					Vector3 worldPos = pnlBottomUI.GetWorldPos(PnlBottomUI.WORLD_POS.USER_FIELD_POS, cdid_);
					worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				break;
			// Deck-count explanation steps: the arrow targets the reboot memory position on the
			// top panel for each of these five steps.
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_05_MULIIGIN:							// 自分のデッキの枚数表示
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_06_DRAW:
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_08_REBOOT:
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_15_DRAW:
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_17_REBOOT:
				{
					Vector3 worldPos = pnlTropUI.GetWorldPos(PnlTopUI.WORLD_POS.REBOOT_MEMORY_POS);
					worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				break;
			// These window-end, enemy draw, reboot and main-end steps take no arrow action, so the
			// arrow keeps its last position.
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_07_DRAW____________WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_10_MAIN_SUMMON_____WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_16_DRAW____________WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_ENEMY__12_DRAW:
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_ENEMY__13_REBOOT:
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_ENEMY__14_MAIN_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_19_OVERHEAT________WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_22_MAIN_SUMMON_____WINDOW_END:
				// いまの所何もなし
				break;
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_06_MULIIGUNOK:									//マリガンOK
				{
					//マリガンボタンの指定
					Vector3 worldPos = pnlCenterUI.GetWorldPos(PnlCenterUI.WORLD_POS.MULLIGUN_OK_POS);
					worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				break;
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_18_SPELL:										//スペルをセット
				// Spell setting: for the player, the arrow targets the hand card cdid_. For any
				// other status it targets the enemy field slot for cdid_ on the bottom panel.
				if (status_ == ConnectControl.STATUS.PLAYER)
				{
					//プレイヤーの手札
					Vector3 worldPos = pnlCenterUI.GetWorldPos(PnlCenterUI.WORLD_POS.USER_HAND_POS, cdid_);
					worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				else
				{
					//敵側だっとたらここにいる
					Vector3 worldPos = pnlBottomUI.GetWorldPos(PnlBottomUI.WORLD_POS.ENEMY_FIELD_POS, cdid_);
					worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				break;
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_29_REBOOT:										// 自分のデッキの枚数表示
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_42_REBOOT:
			{
					Vector3 worldPos = pnlTropUI.GetWorldPos(PnlTopUI.WORLD_POS.REBOOT_MEMORY_POS);		//TOPのデッキの部分を指定
					worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				break;
			// Refresh-count explanation: the arrow uses the top panel's reboot draw position, not
			// the reboot memory position used by the other reboot steps.
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_61_REBOOT:										// 自分のリフレッシュ枚数表示
				{
					Vector3 worldPos = pnlTropUI.GetWorldPos(PnlTopUI.WORLD_POS.REBOOT_DRAW_POS);		//TOPのリフレッシュ部分を指定
					worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				break;
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_63_BOOST:									// ブースト説明
				// Boost explanation looks for cdid_ first among the player's hand cards in USE_NOW
				// state, then on the player's field. If the card is in neither place, or status_
				// is not PLAYER, SwitchUI is not called and the arrow is left unchanged. These
				// lookups use the class's panel fields, not the locals fetched at the top of the
				// method.
				if (status_ == ConnectControl.STATUS.PLAYER)
				{
					//手札にあるか
					if(this.pnlCenterUI.GetCommondCard((int)status_, cdid_, BattleData.BATTLECARDDATA.USESTATE.USE_NOW) != null)
					{
						//プレイヤーの手札
						Vector3 worldPos = pnlCenterUI.GetWorldPos(PnlCenterUI.WORLD_POS.USER_HAND_POS, cdid_);
						worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
						SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
					}
					else if(this.pnlBottomUI.GetCommondCard_Field((int)status_, cdid_) != null)
					{
						//フィールドにあるか
						Vector3 worldPos = pnlBottomUI.GetWorldPos(PnlBottomUI.WORLD_POS.USER_FIELD_POS, cdid_);
						worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
						SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
					}
				}
				break;
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_64_SOULBURST:										// ソウルバースト
				{
					Vector3 worldPos = Vector3.zero;
					worldPos = pnlCenterUI.GetWorldPos(PnlCenterUI.WORLD_POS.SOUL_BURST_POS);			//ソウルバーストを指定
					worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				break;
			// If the soul-burst dialog UI flag is set, the arrow targets the dialog's discard
			// position. If it is not set, worldPos stays Vector3.zero and SwitchUI is still
			// called, so the arrow is moved to the origin rather than left alone.
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_65_SOULBURST:										//ソウルバースト
				{
					Vector3 worldPos = Vector3.zero;
					if (GetUI_F(UI_F.SOULBURST_DIALOG_UI))
					{
						worldPos = pnlTropUI.GetWorldPos(PnlTopUI.WORLD_POS.SOUL_BURST_DIALOG_POS);		//ソウル破棄をTOPから指定
						worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					}
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				break;
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_02_PLAYER_09_MAIN_SUMMON:									//自分の手札を召喚する
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_34_MAIN_SUMMON:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_17_MAIN_SUMMON:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_47_MAIN_SUMMON:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_48_MAIN_SUMMON:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_49_MAIN_SUMMON:
				if (status_ == ConnectControl.STATUS.PLAYER)
				{
					//プレイヤーの手札
					Vector3 worldPos = pnlCenterUI.GetWorldPos(PnlCenterUI.WORLD_POS.USER_HAND_POS, cdid_);
					worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				else
				{
					//敵側だっとたらここにいる
					Vector3 worldPos = pnlCenterUI.GetWorldPos(PnlCenterUI.WORLD_POS.USER_HAND_POS, cdid_);
					worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				break;
			// Turn-end steps for both sides share one target, the turn button on the center panel.
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__41_MAIN_END:												//敵がターンエンド
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_10_MAIN_END:												// ターンエンド
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__14_MAIN_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_22_MAIN_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__26_MAIN_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_35_MAIN_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_50_MAIN_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__58_MAIN_END:
				{
					// メインエンドボタンの指定
					Vector3 worldPos = pnlCenterUI.GetWorldPos(PnlCenterUI.WORLD_POS.TURN_BUTTON_POS);
					worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				break;
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_21_MAIN_ATTACK:												//アタック
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_44_MAIN_ATTACK:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_66_MAIN_ATTACK:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_68_MAIN_ATTACK:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_32_MAIN_ATTACK:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_67_MAIN_ATTACK:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_31_MAIN_ATTACK:
				// The player side points at its own attacking unit cdid_. The enemy side treats
				// cdid_ == 0 as an attack on the core, using the core's transform with z 0, and
				// any other id as an enemy field slot with z 180. The initial Vector3.one is
				// overwritten on both paths.
				if (status_ == ConnectControl.STATUS.PLAYER)
				{
					Vector3 worldPos = pnlBottomUI.GetWorldPos(PnlBottomUI.WORLD_POS.USER_FIELD_POS, cdid_);
					worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				else
				{
					Vector3 worldPos = Vector3.one;

					if (cdid_ == 0)
					{
						worldPos = pnlBottomUI.GetGameObj(PnlBottomUI.GAMEOBJ_POS.ENEMY_CORE).transform.position;
						worldPos = new Vector3(worldPos.x, worldPos.y, 0.0f);
					}
					else
					{
						worldPos = pnlBottomUI.GetWorldPos(PnlBottomUI.WORLD_POS.ENEMY_FIELD_POS, cdid_);
						worldPos = new Vector3(worldPos.x, worldPos.y, 180.0f);
					}
					SwitchUI(UI_STATE.TUTORIAL_ARROW_UPDATE, ConnectControl.STATUS.MAX, null, worldPos, 0L);
				}
				break;
			// Steps that explicitly take no arrow action. Steps absent from every case also fall
			// out of the switch with no call.
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_START:                                  //開始
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_01_START_______WINDOW_END:       //ウィンドウの後
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_02_PLAYER_07_DRAW:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_45_MAIN_ATTACK_WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_27_DRAW:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__13_MAIN_SUMMON_WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_42_DRAW:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_02_COINTOSS:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_04_DRAW_FIRST:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__11_DRAW:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__12_MAIN_SUMMON:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_15_DRAW:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_16_DRAW________WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_19_SPELL_______WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_20_MAIN_ATTACK_WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__23_DRAW:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__24_MAIN_SUMMON:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__25_MAIN_SUMMON_WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_28_DRAW________WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_30_REBOOT______WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_32_MAIN_ATTACK_WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_33_MAIN_ATTACK_WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__36_DRAW:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__37_REBOOT:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__38_MAIN_SUMMON:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__39_SET_TRAP:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__40_SET_TRAP____WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_43_REBOOT______WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_46_MAIN_SUMMON_WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__52_REBOOT:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__54_SPELL:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__55_SPELL:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__56_MAIN_SUMMON:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__57_MAIN_SUMMON_WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_59_DRAW:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_60_REBOOT______WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_62_BOOST_______WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_64_SOULBURST___WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_69_MAIN_ATTACK_WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_02_PLAYER_08_DRAW________WINDOW_END:
			case TCGCommon.TUTORIAL_STATE.TUTORIAl_02_PLAYER_41_DRAW________WINDOW_END:
				break;
		}
	}

	/// <summary>
	/// Returns true only the first time it is called for a given state, and records that in
	/// PlayerPrefs. For a state whose integer value is 3, the keys are "TUTORIAL_03::3" and
	/// "STORY_TUTORIAL_03::3". With reset_ in a debug build it clears the flags and returns false.
	/// </summary>
	public bool GetTutorial_03(TCGCommon.TUTORIAL3_STATE state_,bool reset_ = false)
	{
		bool flag = false;
		const string DIALOG_PREFIX_STR = "TUTORIAL_03::";
		long state = (int)state_;
		string filde_name = DIALOG_PREFIX_STR + state.ToString();
		int filde_flag;
		int battle_setting = UserConfig.GetBattleSettingMode();
		const string VALUE_STR = "STORY_TUTORIAL_03::";
		string value = VALUE_STR + state.ToString();
		// In battle setting mode 2 only the story key gates the result, and both keys are set
		// together. A state already shown in another mode sets only the plain key, so it still
		// returns true once in mode 2.
		if(battle_setting == 2)
		{
			filde_flag = PlayerPrefs.GetInt(value,0);
			if(filde_flag == 0)
			{
				PlayerPrefs.SetInt(value,1);
				PlayerPrefs.SetInt(filde_name,1);
				PlayerPrefs.Save();
				flag = true;
			}
		}
		else
		{
			// In any other mode only the plain key is read and written, and the story key is left
			// untouched.
			filde_flag = PlayerPrefs.GetInt(filde_name,0);
			if(filde_flag == 0)
			{
				// まだフラグが入っていない
				PlayerPrefs.SetInt(filde_name, 1);
				PlayerPrefs.Save();
				flag = true;
			}
		}

		// The reset runs after the check above, so a flag set in this same call is cleared again,
		// provided its state value is in the loop's range. The call then returns false.
		if(Debug.isDebugBuild && reset_)
		{
			// Clears both keys for the integer values 0 through 12 only. Flags for any state
			// valued 13 or higher keep their stored values.
			for(int i = 0; i < 13; i++)
			{
				state_ = (TCGCommon.TUTORIAL3_STATE)i;
				state = (int)state_;
				filde_name = DIALOG_PREFIX_STR + state.ToString();
				value = VALUE_STR + state.ToString();
				PlayerPrefs.SetInt(filde_name, 0);
				PlayerPrefs.SetInt(value,0);
			}
			PlayerPrefs.Save();
			flag = false;
		}

		return flag;
	}

	/// <summary>
	/// チュートリアル３でSTATEを得る
	/// </summary>
	public TCGCommon.TUTORIAL3_STATE GetTutorial_03(TCGCommon.CARDKEYWORD key_, long cdid_ = 0,int type_ = 0)
	{
		// MAX is the "no tutorial state" result. A non-zero cdid_ takes priority over key_: it
		// yields BACK_MEMORY only when type_ is 2 and that card's base data MID is 100127L. Every
		// other non-zero cdid_ returns MAX.
		TCGCommon.TUTORIAL3_STATE state = TCGCommon.TUTORIAL3_STATE.MAX;

		// cdid_があったらそっち優先
		if(cdid_ != 0)
		{
			if(type_ == 2)
			{
				if(ConnectControl.self.GetBaseCardData(cdid_).GetMID() == 100127L)
				{
					state = TCGCommon.TUTORIAL3_STATE.BACK_MEMORY;
				}
			}
		}
		else
		{
			switch(type_)
			{
				// Type 0 always returns MAX, and so does any type_ not handled here.
				case 0:			// キーワードスキル時
					break;
				case 1:			// キーワービュー
					switch(key_)
					{
						case TCGCommon.CARDKEYWORD.VIRUS:
						case TCGCommon.CARDKEYWORD.FAST:
						case TCGCommon.CARDKEYWORD.IMPACT:
						case TCGCommon.CARDKEYWORD.GUARDIAN:
						case TCGCommon.CARDKEYWORD.HIDDEN:
						case TCGCommon.CARDKEYWORD.REWORD:
						case TCGCommon.CARDKEYWORD.CHARGE:
							// A plain numeric cast, so the result is correct only while these
							// seven CARDKEYWORD values match their TUTORIAL3_STATE counterparts
							// numerically. Keywords outside this list leave the result as MAX.
							state = (TCGCommon.TUTORIAL3_STATE)key_;
							break;
					}
					break;
				case 2:			// ブーストフレーム
					switch(key_)
					{
						case TCGCommon.CARDKEYWORD.BOOST:
						case TCGCommon.CARDKEYWORD.OVER:
						case TCGCommon.CARDKEYWORD.CHOICE:
							// Same numeric cast for the three frame keywords, used only when type_
							// is 2 and cdid_ is 0.
							state = (TCGCommon.TUTORIAL3_STATE)key_;
							break;
					}
					break;
			}
		}

		return state;
	}
	#endregion

	#region その他メソッド
	/// <summary>
	/// Its body is empty, so binding it to a click produces no action.
	/// </summary>
	public void OnClick_Dummy()
	{
	}

	/// <summary>
	/// Forwards the tap to the top panel, which is the code that acts on it.
	/// </summary>
	public void tappedWaitForSecondsOrTap()
	{
		PnlTopUI pnlTopUI = GetPnlTopUI();
		pnlTopUI.tappedWaitForSecondsOrTap();
	}

	public bool isTutorial()
	{
		// Returns true only for the five tutorial game types, based on the current connection's
		// game id. Every other game type gives false.
		TCGCommon.GAMETYPE type = TCGCommon.connectData.GetGame_Id();
		bool tutorialFlg = false;

		switch(type)
		{
			case TCGCommon.GAMETYPE.TUTORIAL_01:
			case TCGCommon.GAMETYPE.TUTORIAL_02:
			case TCGCommon.GAMETYPE.TUTORIAL_03:
			case TCGCommon.GAMETYPE.TUTORIAL_04:
			case TCGCommon.GAMETYPE.TUTORIAL_05:
				tutorialFlg = true;
				break;
			default:
				tutorialFlg = false;
				break;

		}
		return tutorialFlg;
	}

	/// <summary>
	/// バトル中のBGMセーブデータを削除
	/// </summary>
	public void DeleteBgmSaveList(long cdid)
	{
		// Looks up the special BGM type tied to card cdid and removes that type from the saved
		// list. The removal goes by type, not by card id.
		SoundConfig.BGM_Type bgmType = ConnectControl.self.GetBgm_Special(cdid);
		ConnectControl.self.DeleteBgmSaveList(bgmType);
	}

	#endregion

	#region ゲッター＆セッター

	/// <summary>
	/// Direct wrapper around isAbilityFieldCard, with no validation or side effects.
	/// </summary>
	public bool isAbility
	{
		get{ return isAbilityFieldCard;}
		set{ isAbilityFieldCard = value;}
	}

	/// <summary>
	/// Returns the card id last stored by SetAbilityCardID.
	/// </summary>
	public long GetAbilityCardID()
	{
		return useAbilityCardID;
	}
	public void SetAbilityCardID(long id_)
	{
		useAbilityCardID = id_;
	}

	/// <summary>
	/// Returns the ability id stored by SetAbilityID. It is kept separate from the ability card id
	/// above.
	/// </summary>
	public int GetAbilityID()
	{
		return abilityID;
	}

	public void SetAbilityID(int id_)
	{
		abilityID = id_;
	}

	/// <summary>
	/// Direct wrapper around isTurnEnd. Setting it does nothing beyond storing the value.
	/// </summary>
	public bool IsTurnEnd
	{
		get{ return isTurnEnd; }
		set{ isTurnEnd = value; }
	}

	/// <summary>
	/// Stores the text as given. GetSelectCardText returns the same reference.
	/// </summary>
	public void SetSelectCardText(string str)
	{
		selectCardText = str;
	}

	public string GetSelectCardText()
	{
		return selectCardText;
	}

	/// <summary>
	/// Writes val_ at index num_ without a range check. Index 0 has a special meaning in
	/// GetNotUseCard.
	/// </summary>
	public void SetNotUseCard(int num_,int val_)
	{
		notUseCard[num_] = val_;
	}
	
	public bool GetNotUseCard(int num_)
	{
		// A non-zero entry at index 0 overrides all others. For example, with entries [0, 0, 5],
		// GetNotUseCard(2) is true and GetNotUseCard(1) is false, but once index 0 holds 1, every
		// index reports true.
		if (notUseCard[0] != 0)
		{
			return true;
		}

		return (notUseCard[num_] != 0);
	}

	public void SetPhaseCoroutinNull()
	{
		// Only drops the stored coroutine reference. No StopCoroutine call is made here.
		phaseCor = null;
	}
	#endregion
}
