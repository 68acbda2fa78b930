using UnityEngine;


public partial class UIControl : MonoBehaviour
{
	//--------------------------------------
	// public enum
	//--------------------------------------
	//------ レイヤー. ------
	public enum LAYER
	{
		TOP,				// 画面最上位.
		CENTER,				// 画面中央位置.
		BOTTOM,				// 画面最下位.
		UNDERLINE,			// 下敷き.
		BG_2D,				// 背景用.
		
		/// <summary>
		/// MAX is not a layer; as the last member it equals the number of layers (5), so it can
		/// size per-layer arrays or bound loops. Keep it last when adding layers.
		/// </summary>
		MAX
	}

	//------ マテリアル状態. ------
	public enum MATERIAL_STATE
	{
		HAND,				// 手札.
		FIELD,				// 場.
		SELECT,				// 選択.
		OH_HAND_01,			// 手札枚数0枚.
		OH_HAND_02,			// 手札枚数1枚.
		VIRUS_HAND,			// バイルス手札.
		USER_CORE,			// ユーザー.
		SOUL_CORE,			// ソウル.
		GC_FRAME,			// GCフレーム.
		
		/// <summary>
		/// MAX equals the count of material states (9). New states must go above it so arrays sized
		/// by MAX stay in step.
		/// </summary>
		MAX
	}
	
	//------ 使用しないカード. ------
	public enum NOT_USE_CARD
	{
		ALL,				// 全て.
		UNIT,				// ユニット.
		SPELL,				// スペル.
		TRAP,				// トラップ.
		
		MAX
	}
	
	//------ 送信する状態. ------
	public enum SEND_STATE
	{
		SUMMON,				// 召喚.
		SPELL,				// スペル.
		TRAP,				// トラップ.
		VIRUS,				// ウィルス.
		/// <summary>
		/// MULLIGUN is the spelling used here and in UI_F and UI_STATE; keep it as is wherever
		/// these names are matched.
		/// </summary>
		MULLIGUN,			// もう一度引きなおす.
		BOOST,				// ブーストする.
		PON,				// ポン.
		PACHI,				// パチ.
		SELECT_CARD,		// カード選択.
		/// <summary>
		/// Unlike the other enums here, this one has no MAX member, so its count cannot be read
		/// from the enum itself.
		/// </summary>
		ABILITY,			// アビリティ.
	}
	
	//------ テクスチャ状態. ------
	public enum TEX_STATE
	{
		SELECT_PLAYER_OK,	// プレイヤー選択完了.
		SELECT_PLAYER_NOW,	// プレイヤー選択中.
		SELECT_ENEMY_OK,	// エネミー選択完了.
		SELECT_ENEMY_NOW,	// エネミー選択中.
		SELECT_LINE,		// 選択ライン.
		SELECT_TARGET,		// 選択ターゲット.
		OH_HAND,			// 手札なし時.
		HAND_TRIIGER,		// 手札引く時.
		SOUL_FIRE_00,		// ソウルバースト前.
		SOUL_FIRE_01,		// ソウルバースト後.
		AVATAR_ICON_QUESTION,	//OGコアとか、COMカードへの、大量流し込みとかを行ったときの、?マーク.

		// 神託による表示専用処理.
		AVATER_LAPIS,
		AVATER_TAOSIN,
		AVATER_SHEDO,
		AVATER_MAGNA,
		AVATER_UNION,
		SPECIAL,			// 特殊.
		
		/// <summary>
		/// MAX equals the number of texture states (17), counting the oracle entries and SPECIAL.
		/// </summary>
		MAX
	}
	
	//------ トップ状態. ------
	public enum TOP_STATE
	{
		REBOOT_ON,			// 再起動オン.
		REBOOT_MEMORY,		// 再起動メモリー.
		REBOOT_DRAW,		// 再起動ドロー.
		REBOOT_SELECT,		// 再起動セレクト.
		REBOOT_ENEMY_MEMORY,// 外部再起動メモリー.
		REBOOT_ENEMY_DRAW,	// 外部再起動ドロー.
		REBOOT_END,			// 再起動終了.
		DETIAL_IN,			// 詳細表示.
		DETIAL_OUT,			// 詳細破棄.
		DETIAL_SUBSTRACT,	// バースト後低下.
		/// <summary>
		/// Like SEND_STATE, this enum has no MAX member.
		/// </summary>
		FROM_IN,			// 相手の詳細表示.
	}
	
	//------ 罠状態. ------
	public enum TRAPCARD_STATE
	{
		SET_TRAP,			// トラップセット.
		BOOT_TRAP,			// トラップ発動.
		DUST_TRAP,			// トラップ破棄.
		TRAP_COUNT,			// 伏せられたカード数表示.
		TRAP_BAN_IN,		// トラップ禁止狩猟.
		TRAP_BAN_OUT,		// トラップ禁止終了.
		
		MAX
	}

	//------ 中身の状態. ------
	public enum TWEENSTATE
	{
		START,				// 開始.
		END,				// 終了.
		/// <summary>
		/// MAX is 2, the count of tween phases.
		/// </summary>
		MAX
	}

	//------ 分割状態. ------
	public enum UI
	{
		TOP,			// 最上部.
		CENTER,			// 中間部.
		BOTTOM,			// 最下部.
		UNDERLINE,		// 下敷.
		/// <summary>
		/// These values match the first four LAYER values (0 to 3), but nothing here ties the two
		/// enums together. Reordering either can make them disagree if one is cast to the other.
		/// </summary>
		MAX
	}

	//------ UI状態. ------
	public enum UI_F
	{
		/// <summary>
		/// The explicit 0 fixes the base; each later panel counts up from it, so the order sets
		/// every panel's number.
		/// </summary>
		HAND        = 0,// ハンド.       
		INFO_PLAYER,	// インフォ.
		INFO_ENEMY,		// インフォ（相手）.
		DECK_PLAYER,	// デッキ.
		DECK_ENEMY,     // デッキ（相手）.
		SELECT_UI,		// 選択.
		SOULBURST_UI,	// ソウルバースト表示.
		OVERHEAT_UI,	// オーバーヒート.
		CHOICE_UI,		// 選択肢.
		BOOST_UI,		// ブースト.
		SOULBURST_DIALOG_UI,	// ソウルバースト確認ダイアログ
		MENU_UI,			// メニュー表示
		TUTORIAL_UI,		// チュートリアルメッセージ表示
		TUTORIAL_ARROW_UI,	// チュートリアル矢印表示
		TUTORIAL_SKIP_UI,	// チュートリアルスキップ ダイアログ
		LIMITTIME_UI,		// ターン制限時間可視化ゲージ
		BATTLEORDER_UI,	    // バトルオーダー表示
		MULLIGUN_UI,        // マリガン表示
		BATTLELOG_UI,		// バトルログ表示
		EMOTES_IN,			// エモート(スタンプ)
		TOP_MASK_UI,		// 上画面スタンプ用のマスク
		OPTION_DIALOG_UI,	// オプション　ダイアログ
		HELP_DIALOG_UI,		// ヘルプ its戦とは ダイヤログ
		STATUS_INFO_PLAYER, // ステータス専用.
		STATUS_INFO_ENEMY,  // ステータス専用（相手）.
		SELECT_CARD,		//カード選択UI、CP死闘時の山札のカード枚数選択.
		/// <summary>
		/// MAX equals the panel count (26). New panels belong above it.
		/// </summary>
		MAX
	}

	//------ UI状態. ------
	public enum UI_STATE
	{
		INIT,				// 初期化.
		HANDCARD_IN,		// ハンドカード登場.
		HANDCARD_OUT,		// ハンドカード破棄.

		MEMORY_IN,			// メモリー登場.
		MEMORY_OUT,			// メモリー破棄.

		HP_IN,				// HP登場.
		HP_OUT,				// HP破棄.

		USER_IN,			// ユーザー登場.
		USER_OUT,			// ユーザー破棄.

		DECK_IN,			// デッキ登場.
		DECK_OUT,			// デッキ破棄.

		SOULBURST_IN,		// ソウルバースト登場.
		SOULBURST_OUT,		// ソウルバースト破棄.

		SOULBURST_DIALOG_IN,	// ソウルバースト確認 登場.
		SOULBURST_DIALOG_OUT,	// ソウルバースト確認 破棄.

		TUTORIAL_DIALOG_IN,		// チュートリアル表示
		TUTORIAL_DIALOG_OUT,	// チュートリアル非表示

		TUTORIAL_ARROW_IN,		// チュートリアル矢印 登場
		TUTORIAL_ARROW_OUT,		// チュートリアル矢印 破棄　
		TUTORIAL_ARROW_UPDATE,	// チュートリアル矢印 アップデート(座標更新)  

		TUTORIAL_DIALOG_SKIP_IN,	// チュートリアルスキップ 登場
		TUTORIAL_DIALOG_SKIP_OUT,	// チュートリアルスキップ 破棄

		LIMIT_TIME_IN,		 // ターン制限時間　表示
		LIMIT_TIME_OUT,		 // ターン制限時間　見えなくなる表示

		MENU_IN,			// メニュー表示
		MENU_OUT,			// メニュー非表示

		OVERHEAT_IN,		// オーバーヒート登場.
		OVERHEAT_OUT,		// オーバーヒート破棄.

		CHOICE_IN,			// 選択肢登場.
		CHOICE_OUT,			// 選択肢破棄.

		BOOST_IN,			// ブースト登場.
		BOOST_OUT,			// ブースト破棄.


		/// <summary>
		/// Members are numbered by position, so an entry added inside a group renumbers every state
		/// after it.
		/// </summary>
		FRAME_START,		// フレームステート.
		FRAME_INIT,			// 初期フレーム.

		HP_CHANGE,			// HP変更.
		MEMORY_CHANGE,		// メモリー変更.

		PON_ADD,			// ポン 足す.
		PON_USE,			// ポン 使う.

		MULLIGUN_START,		// マリガン開始.
		MULLIGUN_PLAYER_END,// マリガン 自分のマリガン終了.
		MULLIGUN_ENEMY_END,	// マリガン 相手のマリガン終了.
		MULLIGUN_RETLY,		// マリガン 引きなおす.
		MULLIGUN_END,		// マリガン終了.

		TURN_TIME_START,		//	ターン制限時間開始
		TURN_TIME_RETLY_START,	//	ターン制限時間リトライ開始.
		TURN_TIME_END,			//	ターン制限時間終了

		TURN_BUTTON_IN,		// ターンボタン　表示
		TURN_BUTTON_OUT,	// ターンボタン　非表示

		TURN_CHANGE,		// ターンステートの変更.
		TURN_OK_END,		// ターンオッケーの場合.
		TURN_NG_END,		// ターンノッケーの場合.

		SELECT_START,		// 選択UI
		SELECT_END,			// 選択UI

		CHOICE_START,		// 選択肢ステート変更.
		CHOICE_END,			// 選択肢ステート変更.

		OVERHEAT_USER,		// オーバーヒートユーザー登場.

		TOP_MASK_START,		// 上画面のマスク　スタンプ投下面が前に表示されるように
		TOP_MASK_END,		// 0下げる

		CENTER_MASK_START,		// 上下画面のマスク　スタンプ投下面が前に表示されるように
		CENTER_MASK_END,		// 0下げる

		BATTLEORDER_IN,		// バトルオーダー 表示
		BATTLEORDER_OUT,	// バトルオーダー 非表示

		BATTLEBARRIER_IN,	// バトルバリア 表示
		BATTLEBARRIER_OUT,	// バトルバリア 非表示

		BATTLETRAP_IN,		// バトルトラップ 表示
		BATTLETRAP_OUT,		// バトルトラップ 非表示

		DECK_SLEEVE_IN,		// デッキスリーブ 表示
		DECK_SLEEVE_OUT,	// デッキスリーブ 非表示

		BATLLEUNITLINE_IN,		// バトルユニットライン 表示
		BATLLEUNITLINE_UPDATE,	// バトルユニットライン 更新.
		BATLLEUNITLINE_OUT,		// バトルユニットライン 非表示

		BATTLELOG_IN,		// バトルログ 表示
		BATTLELOG_OUT,		// バトルログ 非表示

		BATTLELOG_BUTTON_IN,		// バトルログボタン 表示

		ENEMY_HAND_UPDATE,		// 相手のハンド枚数更新.

		EMOTES_IN,			// エモート 表示
		EMOTES_OUT,			// エモート 非表示
		EMOTES_ENEMY_IN,	// エモート 表示(相手側)

		ACCESS_IN,			// アクセス中.
		ACCESS_OUT,			// アクセス終了.

		OPTION_DIALOG_IN,		// オプション　ダイアログ 登場.
		OPTION_DIALOG_OUT,		// オプション　ダイアログ 破棄　
		
		HELP_DIALOG_IN,			// ヘルプ its戦とは ダイアログ 登場　
		HELP_DIALOG_OUT,		// ヘルプ its戦とは ダイアログ 破棄　

		PON_SUB,				// ポンちゃん 減らされた
		PON_SET,				// ポンちゃん 初期化時に使用　

		BATTLESOULIMPROPER_IN,	// 不適合器意アイコン　表示.
		BATTLESOULIMPROPER_OUT,	// 不適合器意アイコン　非表示.

		PON_RESET,				// 減らされたものが乗算された場合のリセット.
		
		BATTLERECOVER_IN,		// 回復アイコン、表示.
		BATTLERECOVER_OUT,		// 回復アイコン、非表示.

		USER_INFO_IN,			// ユーザーインフォが開く.
		USER_INFO_OUT,			// ユーザーインフォが閉じる.

		SELECT_CARD_IN,			//カード選択UI.
		SELECT_CARD_OUT,		//カード選択UI.
		
		/// <summary>
		/// MAX is a count, not a state. New states must be added above it.
		/// </summary>
		MAX
	}
}
