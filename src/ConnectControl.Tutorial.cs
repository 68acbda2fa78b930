/*
 * Builds the scripted battle commands for tutorial matches and advances tutorial progress. Each
 * Tutorial* method turns a step into a BattleData command, queues it with AddCommondList and then
 * calls StartDebugCor. Several of them also change the pcData counters (memory, HP, deck, trash,
 * pon) directly, so the client's numbers keep up without a server reply. In most methods user_
 * true means the local side: GetMiD() and pcData slot 0. Otherwise the id is 1, slot 1 is used,
 * and card ids are shifted by enemyid. The damage, dust and pon methods flip this mapping.
 * SwitchTutorial moves the tutorial state forward through the tutorial_F flag array.
 */
using UnityEngine;
using System;


//最終更新2015/09/29
//Assets/ConnectControl.Tutorialに定義
//チュートリアルのコマンド宣言

//コマンドの定義
public partial class ConnectControl : AppBaseControl
{
	//コマンドの種類
	public enum COMMOND
	{

		/// <summary>
		/// Members count up from 0 in the order declared, so inserting or reordering a member
		/// shifts the number of every later member and of MAX.
		/// </summary>
		DRAW,				//通常状態でのドロー処理

		DRAW_OS,			//オーバーフローによるドロー処理

		MULLIGAN,			//マリガン

		MEMORY_CHARGE,		//メモリチャージ

		MEMORY_ADD,			//メモリ加算

		MEMORY_SUBTRACT,	//メモリ減算

		MEMORY_BREAK,		//メモリブレイク

		ATTACK_CHARGE,		//攻撃権の充填

		ATTACK_UNIT,		//ユニット攻撃(攻撃宣言)

		DAMAGE_UNIT,		//ユニットダメージ

		DAMAGE_USER,		//プレイヤーダメージ

		RECOVER_UNIT,		//ユニット回復

		RECOVER_USER,		//ユーザー回復

		SUMMON_UNIT,		//普通にユニットのサモン

		SUMMON_UNIT_OS,		//オーバーフロー発生状況下でのユニットのサモン

		SUMMON_UNIT_OS_SUB,	//オーバーフロー発生状況下でのユニットの（スポン用）サモン

		SUMMON_UNIT_OS_TRS,	//オーバーフロー発生状況下でのユニットの（トラッシュ用）サモン

		ROB_UNIT,			//ユニットの略奪

		USE_SPELL,			//スペルの使用

		USE_PON,			//必殺技使用

		SET_TRAP,			//トラップセット

		SET_TRAP_OS,		//オーバーフロー発生状況下でのトラップセット

		BOOT_TRAP,			//トラップ起動

		BOOT_SKILL,			//ブーストスキル発動

		BOOT_UNIT_CHARGE,	//ユニットブースト可能化

		BOOT_TRIGGER,		//トリガー発動

		BOOST_UNIT,			//ユニット起動（ブースト）

		DUST_UNIT,			//ユニットの撃破

		BACK_HAND,			//手札に戻される

		DUST_HAND_ALL,		//手札廃棄(全廃棄)

		DUST_TRAP,			//トラップ撃破

		PON_ADD,			//必殺技ポン獲得

		STATUS_ADD,			//ステータス上昇

		STATUS_DOWN,		//ステータス減少

		STATUS_CHANGE,		//ステータス変動（基礎値変動）

		STATUS_CHANGE_PAYMENT_METHOD_OF_COST,		//メモリの支払い方法がHP支払いor強制攻撃になった時のスキル参照用超常識コマンド（基礎値変）

		STATUS_RESET,		//当該カードのステータスリセット

		STATUS_CHANGE_USER,	//変わっちゃうユーザー

		KEY_ADD,			//能力値付与

		KEY_REM,			//能力値削除

		REVIVE_UNIT,		//ユニットの復活クソスキル用

		TURN_COUNT,			//ターン進行

		TURN_END,			//ターンエンド

		GAME_END,			//ゲーム終了

		ERROR_CMD,			//コマンドエラー

		COM_ACT,

		PON_SUB,			//ポン減らすやつ

		PON_SET,			//ポン増えるけど個数決まってるやつ	n個増えますん

		RESET_UNIT_CHARGE,	//ユニットブースト再充填

		PON_RESET,			//つぼみのポン情報リセット

		SUMMON_UNIT_BOLT,	//サモンクールタイムによるサモン拡張面倒さみ

		MEMORY_SET,			//完全なメモリ（量も最大値も）をリセット

		DUST_HAND,			//トラッシュ移動

		SET_TRIGGER,
		
		USE_ABILITY, 		//アビリティ使用

		ABILITY_CHARGE, 	//アビリティの充填可能化

		SELECT_CARD_START,	//カードセレクトはじまるよー

		SELECT_CARD, 		//カードセレクトするよー

		UNIT_BACK_DECK, 	//ユニットカードの山札戻し

		HAND_BACK_DECK,		//手札カードの山札戻し

        NOT_USE_CARD,		//使用失敗処理

        REVIVE_HAND,        //蘇生　手札を山札へ戻して　使用するつもりが廃棄ゾーンへ送られてしまったケース

        VOICE,				//ボイス用コマンド
		
		SPELL_COUNT,		//スペルを使った回数
		
		/// <summary>
		/// Since no member sets its own value, MAX equals the number of members above it.
		/// </summary>
		MAX,

	}



	//通信に関する切り替えステート（小)
	public enum CONNECT
	{
		/// <summary>
		/// Like the other state enums here, members are numbered from 0 in order, so MAX (where
		/// present) equals the number of real states.
		/// </summary>
		RPC_START,			//通信のスタート
		
		RPC_WAIT,			//通信待機
		
		API_START,			//API通信スタート
		
		API_WAIT,			//API通信待機
		
		API_END,			//通信終了
		
		ERROR,				//エラー
		
		END,				//処理終了
		
		GAME_END,			//ゲーム終了
	}
	
	//バトルのステートの外部読み込み用enum
	public enum SYNCHRO_STATE
	{
		WAIT,				//サーバーからの直前コマンドの受け取り待機状態
		
		RECIVE,				//サーバーから直前コマンドを受け取り直した状態
		
		END,				//クライアント側に記録された直前のコマンドを記録している状態

		MAX
	}
	
	//コネクトエラーに関する外部切り替えステート（小)
	public enum ERROR_CONNECT
	{
		CHECK,							//収容モード、消失振り分け
		
		REMAIN,							//残り処理
		
		REMAIN_WAIT,					//残り待機
		
		REMAIN_CONFRIMATION,			//残り確認

		DROP,							//消失処理
		
		DROP_WAIT,						//消失待機
		
		DROP_RECONNECT,					//消失リコネクト

		DROP_CONFRIMATION,				//消失確認

		GAME_RESTART,					//ゲームの再開処理

		GAME_END,						//ゲーム終了返還処理

		MAX								//ステート量
	}
	//コネクトエラーステート
	public enum ERROR_STATE
	{
		REMAIN_WAIT,		//収容含み待機
		
		REMAIN,				//収容処理

		DROP_WAIT,			//消失含み待機
		
		DROP,				//消失処理

		MAX
	}
	
	
	//通信に関する切り替えステート（大）
	public enum MAIN_CONNECT
	{
		SYNCHRO_START,		//同期処理スタート

		SYNCHRO_WAIT,		//同期待機

		SYNCHRO_END,		//同期してません

		API_START,			//API通信スタート
		
		API_WAIT,			//API通信待機
		
		API_END,			//API終了

		COMMOND_START,		//コマンド処理

		COMMOND_WAIT,		//コマンド待機
		
		COMMOND_END,		//コマンド終了

		APICHECK_START,		//APIによる通信確認用スタート

		ERROR,				//エラー処理

		END,				//処理終了

		GAME_END,			//ゲーム終了

		COMMOND_LOAD
	}
	
	//通信に関する切り替えステート（中）
	public enum MAINCONNECT_STATE
	{
		RPC_WAIT,			//通信待機

		RPC_NOWAIT,			//通信なし状態

		MAX					//ステート量
	}
	



	//おひさまステータスタイプ
	public enum STATUS
	{
		PLAYER,

		ENEMY,

		MAX
	}
	
	//サウンドの切り替えステート
	public enum SOUNDSTATE
	{
		MULLIGUN,			//マリガン終了を知らせる音

		MAIN,				//メインフェイズ　BGM

		SP_ADD,				//必殺技ポン獲得　ほほほいっ

		SP_ADD_TRS,			//必殺技完全回復時　ほほほきもちいいっ！

		SP_SUB,				//必殺技借り入れ　　ほっっ

		SP_SUB_TRS,			//必殺技完全ブースト時　ほっっじゃるじゃるじゃるっ

		STOP,				//BGM再生ストップ

		WIN,				//勝利

		LOSE,				//敗北

		SP_SUB_REP,			//つぼみ複数ブースト時のおよびの音

		MAX
	}

	//支払いの方法は何かな～～？ってメソッド作って定義しよう
	public enum PAYMENT_METHOD_OF_COST
	{
		MEMORY,		//メモリで支払い

		HP,			//HPで支払い

		MAX
	}

	/// <summary>
	/// おさらいしておきましょうね。チュートリアル手動版。
	/// </summary>
	public void SwitchTutorial(TCGCommon.TUTORIAL_STATE state_=TCGCommon.TUTORIAL_STATE.MAX,
	                              bool skipF=false)
	{
		// The default of MAX means "use the current state", read from GetTutorialState(); any
		// other value is used as passed.
		state_ = state_ == TCGCommon.TUTORIAL_STATE.MAX ? 
			GetTutorialState () : state_;

		// The next state is the current one plus one, so this depends on TUTORIAL_STATE listing
		// its steps in play order.
		TCGCommon.TUTORIAL_STATE nextState=
			(TCGCommon.TUTORIAL_STATE)((int)state_ + 1);

		switch(state_)
		{
		// The five start states always set their own flag and advance, with no check of an earlier
		// flag.
		case TCGCommon.TUTORIAL_STATE.TUTORIAL_01_START:
		case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_START:
		case TCGCommon.TUTORIAL_STATE.TUTORIAL_03_START:
		case TCGCommon.TUTORIAL_STATE.TUTORIAL_04_START:
		case TCGCommon.TUTORIAL_STATE.TUTORIAL_05_START:

			tutorial_F [(int)state_] = true;
			
			SetTutorial_State(nextState);
			break;
		
		default:

			// With skipF, the current state is ignored; the game type picks two fixed flag indices
			// to set and the matching END state to jump to. Game types not listed change nothing.
			if(skipF)
			{
				//チュートリアルスキップを許可する場合のみ
				switch ( GetGameType () ) 
				{
				case TCGCommon.GAMETYPE.TUTORIAL_01:

					tutorial_F [(int)9] = true;
					tutorial_F [(int)10] = true;
					
					SetTutorial_State(TCGCommon.TUTORIAL_STATE.TUTORIAL_01_END);

					break;

				case TCGCommon.GAMETYPE.TUTORIAL_02:
					
					tutorial_F [(int)16] = true;
					tutorial_F [(int)17] = true;
					
					SetTutorial_State(TCGCommon.TUTORIAL_STATE.TUTORIAL_02_END);
					
					break;
					
				case TCGCommon.GAMETYPE.TUTORIAL_03:
					
					tutorial_F [(int)23] = true;
					tutorial_F [(int)24] = true;
					
					SetTutorial_State(TCGCommon.TUTORIAL_STATE.TUTORIAL_03_END);
					
					break;
					
				case TCGCommon.GAMETYPE.TUTORIAL_04:
					
					tutorial_F [(int)54] = true;
					tutorial_F [(int)55] = true;
					
					SetTutorial_State(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_END);
					
					break;

				case TCGCommon.GAMETYPE.TUTORIAL_05:
					
					tutorial_F [(int)80] = true;
					tutorial_F [(int)81] = true;
					
					SetTutorial_State(TCGCommon.TUTORIAL_STATE.TUTORIAL_05_END);
					
					break;
				}
			}
			else
			{
				// Without skipping, a step completes only if the step before it already has its
				// flag set. For example, at state k with flag k-1 true, flag k becomes true and
				// the state moves to k+1; if flag k-1 is false, nothing happens.
				TCGCommon.TUTORIAL_STATE befState=
					(TCGCommon.TUTORIAL_STATE)((int)state_ -1);

				if(tutorial_F[(int)befState])
				{
					tutorial_F [(int)state_] = true;
					
					SetTutorial_State(nextState);
				}
			}
			break;
		}
	}






	#region チュートリアルコマンド
	
	#region ステ上昇
	/// <summary>
	/// Queues a STATUS_ADD command that raises pow, hp and cost on one card. Index 0 of each delta
	/// array is added to the current value and index 2 to the bonus. Index 1 is not read; the base
	/// always comes from the card. For example, current power 3, bonus 0 and pow_ = {2,0,2} give
	/// {5, base, 2}.
	/// </summary>
	public void TutorialStatusADD(bool user_,
	                                  long cdid_,
	                                  int[] cost_,
	                                  int[] hp_,
	                                  int[] pow_,
	                                  int cause_User_=0,
	                                  long cause_Cdid_=0)
	{
		// Owner id: the local player's id for user_, otherwise the fixed id 1.
		long mid = user_ ? GetMiD() : 1;
		
		long cause_mid = 0;
		string cause = string.Empty;
		
		//有効化
		BattleData.CommondData st;
				
		//キャッシュ
		BattleData.CARDDATA cd=GetCardData(cdid_);
		
		//役をもらう
		if (!user_)
		{
			// Opponent cards are addressed by their id plus enemyid.
			cdid_ += enemyid;
		}
		
		
		//ステを取得する
		int now_cost = cd.GetNow(BattleData.STATUS_UPDATE.COST)+cost_[0];
		int now_pow = cd.GetNow(BattleData.STATUS_UPDATE.POWER)+pow_[0];
		int now_hp = cd.GetNow(BattleData.STATUS_UPDATE.HP)+hp_[0];
		
		int base_cost = cd.GetBase(BattleData.STATUS_UPDATE.COST);
		int base_pow = cd.GetBase(BattleData.STATUS_UPDATE.POWER);
		int base_hp = cd.GetBase(BattleData.STATUS_UPDATE.HP);
		
		int bonus_cost = cd.GetBonus(BattleData.STATUS_UPDATE.COST)+cost_[2];
		int bonus_pow = cd.GetBonus(BattleData.STATUS_UPDATE.POWER)+pow_[2];
		int bonus_hp = cd.GetBonus(BattleData.STATUS_UPDATE.HP)+hp_[2];
		
		
		int[] powAry = {now_pow,base_pow,bonus_pow};
		int[] hpAry = {now_hp,base_hp,bonus_hp};
		int[] costAry = {now_cost,base_cost,bonus_cost};
		// keyAry is built here, but the Bonus below receives an empty keyword array instead.
		long[] keyAry = {(int)keyword_};
		
						
		//ステセット
		switch(cause_User_)
		{
		case 0:
			//システム効果バフ
			cause_mid=0;
			break;
			
		case 1:
			//自身の効果バフ
			cause_mid=GetMiD();
			cause = cause_Cdid_ == 0 ? "RAGE-LEVEL3-\n▶ターンの終了時まで+2/+2する。" :
				"[b]「猪戦士 ダンベル」[/b]\n▶ターン終了時まで+2/+2する。";
			break;
			
		case 2:
			//相手の効果バフ
			cause_mid=1;
			cause_Cdid_ += enemyid;
			cause = "[b]ビルド・アーマー[/b]\n▶+0/+2する。";
			break;
		}

		BattleData.StatusBonusData.Bonus dt = new BattleData.StatusBonusData.Bonus(
			cdid_,//int cdid_,
			powAry,//int[] pow_,
			hpAry,//int[] hp_,
			costAry,//int[] cost_,
			new long[0]);//long[] key_
		
		// Both flags are set, so power and HP are both marked as changed; cost is not flagged.
		dt.SetChangePow(true);
		dt.SetChangeHp(true);
				
		st = new BattleData.StatusBonusData(ConnectControl.COMMOND.STATUS_ADD,
		                                  mid,
		                                  dt,
		                                  cause_mid,
		                                  cause_Cdid_,
		                                  cause,
		                                  0);//mid_=No=IDどのユーザーのものか
		
		
		// Every command method ends with this pair: queue the command, then start the coroutine
		// that processes the queue.
		AddCommondList(st);
		StartDebugCor();
	}
	
	#endregion
	
	#region キーワード付与
	/// <summary>
	/// Queues a KEY_ADD command that gives one keyword to a card. The status arrays repeat the
	/// card's current, base and bonus values unchanged, so only the keyword differs from the card's
	/// current state.
	/// </summary>
	public void TutorialKeyADD(bool user_,
	                               long cdid_,
	                               TCGCommon.CARDKEYWORD key_,
	                               int cause_User_=0,
	                               long cause_Cdid_=0)
	{

		long mid = user_ ? GetMiD() : 1;
		
		long cause_mid = 0;
		string cause = string.Empty;
		
		//有効化
		BattleData.CommondData st;

		//キャッシュ
		BattleData.CARDDATA cd=GetCardData(cdid_);
		
		
		//役をもらう
		if (!user_)
		{
			cdid_ += enemyid;
		}
		
		//ステを取得する
		int now_cost = cd.GetNow(BattleData.STATUS_UPDATE.COST);
		int now_pow = cd.GetNow(BattleData.STATUS_UPDATE.POWER);
		int now_hp = cd.GetNow(BattleData.STATUS_UPDATE.HP);
				
		int base_cost = cd.GetBase(BattleData.STATUS_UPDATE.COST);
		int base_pow = cd.GetBase(BattleData.STATUS_UPDATE.POWER);
		int base_hp = cd.GetBase(BattleData.STATUS_UPDATE.HP);

		int bonus_cost = cd.GetBonus(BattleData.STATUS_UPDATE.COST);
		int bonus_pow = cd.GetBonus(BattleData.STATUS_UPDATE.POWER);
		int bonus_hp = cd.GetBonus(BattleData.STATUS_UPDATE.HP);
		
		
		int[] powAry = {now_pow,base_pow,bonus_pow};
		int[] hpAry = {now_hp,base_hp,bonus_hp};
		int[] costAry = {now_cost,base_cost,bonus_cost};
		// The keyword goes into the command as a one-element array of its enum value.
		long[] keyAry = {(int)key_};

		
		//ステセット
		switch(cause_User_)
		{
		case 0:
			//システム効果バフ
			cause_mid=0;
			break;
			
		case 1:
			//自身の効果バフ
			cause_mid=GetMiD();
			cause = "[b]「猪戦士 ダンベル」[/b]\n▶ガーディアンを与える。";
			break;
			
		case 2:
			//相手の効果バフ
			cause_mid=1;
			cause_Cdid_ += enemyid;
			cause = "[b]ビルド・アーマー[/b]\n▶+0/+2する。";
			break;
		}
		
		
		BattleData.StatusBonusData.Bonus dt = new BattleData.StatusBonusData.Bonus(
			cdid_,//int cdid_,
			powAry,//int[] pow_,
			hpAry,//int[] hp_,
			costAry,//int[] cost_,
			keyAry);//long[] key_
		
		
		st = new BattleData.StatusBonusData(ConnectControl.COMMOND.KEY_ADD,
		                                  mid,
		                                  dt,
		                                  cause_mid,
		                                  cause_Cdid_,
		                                  cause,
		                                  0);//mid_=No=IDどのユーザーのものか
		
		
		AddCommondList(st);
		StartDebugCor();
	}
	#endregion
	
	#region ドロー
	
	/// <summary>
	/// チュートリアル用ドロー処理。
	/// </summary>
	public void TutorialDraw(bool user_,
				             long[] cdid_)
	{

		long mid = user_ ? GetMiD() : 1;
		
		
		//コマンドのアドレス確保
		BattleData.CommondData draw_stack; 
		
		//引いてくるカードのＩＤを指定する
		long[] draw_Cdid = cdid_;
		
		
		//相手か？
		if (!user_) 
		{
			for(int i=0;i<cdid_.Length;i++)
			{
				draw_Cdid[i] += enemyid;
			}
		}
		
		
		//サモン対象のカードを引かないものにする
		long[] noDraw_Cdid = new long[0];
		
				
		//引いてくるカードのＩＤを参照して引く
		BattleData.DrawData.Draw dt = 
			new BattleData.DrawData.Draw(draw_Cdid, noDraw_Cdid);
		
		
		//構造体宣言
		draw_stack = new BattleData.DrawData(
			ConnectControl.COMMOND.DRAW, //コマンド名
			mid,							//ユーザーＩＤ
			dt								//ドロー情報構造体を構造体として読みかえ
			);
		
		// Deck counts are lowered before the command is queued, one per id. Three ids lower
		// DECK_COUNT by 3.
		for(int i=0;i<draw_Cdid.Length;i++)
		{
			//カウントを減らす
			TutorialDeclCount(user_);
		}
		
		//プライオリティリストに追加
		AddCommondList(draw_stack);
		StartDebugCor ();
	}
	#endregion
	
	#region サモン
	/// <summary>
	/// Queues a SUMMON_UNIT for one card at pos_, after first queuing the memory payment. oh_ == 1
	/// selects the overflow payment path.
	/// </summary>
	public void TutorialSummon(bool user_,
	                               long cdid_,
	                               int pos_,
	                               int oh_=0)
	{

		long mid = user_ ? GetMiD() : 1;
		
		
		//相手だったら
		if (!user_)
		{
			cdid_ += enemyid; //CommonDefine参考
		}
		
		//コマンドのアドレス確保
		BattleData.CommondData summon_stack; 
		
		//エフェクトＩＤ
		TCGCommon.EFFECT_ID[] eID=null;
		
		// Index into the effect table. Ids above 100 drop 101 and others drop 1, so both 3 and 103
		// map to index 2. The id used here already includes any enemy offset.
		long eff_id=cdid_ > 100 ? cdid_-101 : cdid_ - 1;

		int trigger=GetCardData(cdid_).GetTriggerBit();
		
		// The table depends on game type. TUTORIAL_01 has its own table and types 02 to 05 share
		// one. Any other type leaves eID null.
		switch(GetGameType ()) 
		{
		case TCGCommon.GAMETYPE.TUTORIAL_01:

			eID = tutorial01_Summon_IDs_;

			break;
			
		case TCGCommon.GAMETYPE.TUTORIAL_02:
		case TCGCommon.GAMETYPE.TUTORIAL_03:
		case TCGCommon.GAMETYPE.TUTORIAL_04:
		case TCGCommon.GAMETYPE.TUTORIAL_05:

			eID = tutorial02_Summon_IDs_;

			break;
		}
		
		//個別召喚情報
		BattleData.SummonData.Summon dt = 
			new BattleData.SummonData.Summon(cdid_,
				                             //召喚位置
				                             pos_,
				                             //オーバーフロー
				                             oh_,
				                             //エフェクトＩＤ
				                             (int)eID[eff_id],
				                             //一般召喚はドロー１（最大ドロー数が１だから）
				                             1,
				                             //同条件召喚１体
				                             1,
				                             //召喚トリガーなし
				                             new long[0],
				                             0,
											  trigger);

		
		//バトルコマンド
		summon_stack = new BattleData.SummonData (
			ConnectControl.COMMOND.SUMMON_UNIT, //コマンド名
			mid,						        //ユーザーＩＤ
			dt						         	//
			);
		
		
		// TutorialMemory queues its command at once, so the payment enters the list before
		// summon_stack, even though the summon was built first. With overflow, a break of 2 then a
		// subtract of 1 leaves max +2 and memory +1. Otherwise memory drops by the card's current
		// cost.
		if(oh_ == 1)
		{
			//メモリマイナス割カード枚数
			self.TutorialMemory(ConnectControl.COMMOND.MEMORY_BREAK,user_,2,-1);			
			self.TutorialMemory(ConnectControl.COMMOND.MEMORY_SUBTRACT,user_,1,-1);						
		}
		else
		{
			//メモリマイナス
			int num=GetCardData(cdid_).GetNow(BattleData.STATUS_UPDATE.COST);
			self.TutorialMemory(ConnectControl.COMMOND.MEMORY_SUBTRACT,user_,num,-1);			
		}

		
		//プライオリティリストに追加
		AddCommondList(summon_stack);
		StartDebugCor ();
	}
	#endregion


	#region ブースト

	/// <summary>
	/// 脳内検証用ブースト
	/// つまるところマニュアル操作をしたときに
	/// 作られるコマンドって事だけど
	/// たとえばサモンユニットについては、ＫＣが受け取ったオペレーションから保持しているエナカードに引かれたサモンコストと、ＫＣがもつマスターから引かれた値の整合性がとれているかどうかを確認しているけど、それとおなじ検証をしているってだけ
	/// </summary>
	public void TutorialBoost(bool user_,
				               long cdid_,
				               long sid_)
	{
		long mid = user_ ? GetMiD() : 1;
		
		
		//相手だったら
		if (!user_)
		{
			cdid_ += enemyid; //CommonDefine参考
		}
		
		//個別ブースト情報
		BattleData.BoostData.Boost dt = 
			new BattleData.BoostData.Boost
				(cdid_,
					sid_,  //CowDec追加データ
					0 //CowDec追加データ
				);
		
		//バトルコマンド
		BattleData.CommondData boost_stack = 
			new BattleData.BoostData (
				ConnectControl.COMMOND.BOOST_UNIT, //コマンド名
				mid,						        //ユーザーＩＤ
				dt						         	//ブースト情報構造体を構造体として読みかえ
			);
		
		//ブーストの支払い
		int num=GetCardData(cdid_).GetNow(BattleData.STATUS_UPDATE.COST);
		self.TutorialMemory(ConnectControl.COMMOND.MEMORY_SUBTRACT,user_,num,-1);
		
		
		//プライオリティリストに追加
		AddCommondList(boost_stack);
		StartDebugCor ();
	}
	#endregion

	#region メモリ


	/// <summary>
	/// チュートリアル用メモリ変動系処理。
	/// </summary>
	public void TutorialMemory(ConnectControl.COMMOND cmd_, 
                                   bool user_, 
                                   int itera_Max_=0, 
                                   int itera_Cur_=-1)
	{
		long mid = user_ ? GetMiD() : 1;
		
		// pcData slot 0 is the local player and slot 1 the opponent, matching the id choice above.
		int iUser = user_ ? 0 : 1;
		
		//最大　＝　
		int mx = itera_Max_;

		//現在値    
		int cur = itera_Cur_==-1 ? itera_Max_ :itera_Cur_;

		//最大メモリ拡張用 暫定値 ０
		int count = 0;






		switch(cmd_)
		{
		// MEMORY_ADD and MEMORY_BREAK pass mx and cur through unchanged.
		case COMMOND.MEMORY_ADD:
			mx = mx;
			cur = cur;
			break;
			
		case COMMOND.MEMORY_BREAK:			
			break;
			
		case COMMOND.MEMORY_CHARGE:
			// A charge sends the side's current MEMORY_MAX in the count field.
			count =	pcData[iUser].GetInt(BattleData.PCDATA.INTGER.MEMORY_MAX);
			break;
			
		case COMMOND.MEMORY_SUBTRACT:
			//保険　たすけそ
			mx =0;
			cur = cur;
			break;
		}
		
		//個別ブースト情報
		BattleData.MemoryData.Memory dt = new BattleData.MemoryData.Memory(mx,cur,count,0);
		
		//バトルコマンド
		BattleData.CommondData memory_stack = 
			new BattleData.MemoryData (
				cmd_, //コマンド名
				mid,						        //ユーザーＩＤ
				dt						         	//ブースト情報構造体を構造体として読みかえ
			);
		
		//プライオリティリストに追加
		AddCommondList(memory_stack);
		
		// Both counters are increased by mx and cur, except that a subtract lowers memory by cur. A
		// cur of -1 stands for mx: break (2, -1) raises both by 2.
		pcData[iUser].SetInt(BattleData.PCDATA.INTGER.MEMORY_MAX,
		                     pcData[iUser].GetInt(BattleData.PCDATA.INTGER.MEMORY_MAX) + mx);
		
		pcData[iUser].SetInt(BattleData.PCDATA.INTGER.MEMORY,
		                     pcData[iUser].GetInt(BattleData.PCDATA.INTGER.MEMORY) + (cmd_ == COMMOND.MEMORY_SUBTRACT ? -cur : cur));
		
		// The coroutine starts after pcData is updated, so it sees the new memory values.
		StartDebugCor ();
	}
	#endregion

	#region マリガン

	/// <summary>
	/// チュートリアル用マリガン処理。
	/// </summary>
	public void TutorialMulligun(bool user_,long[] cdid_,long[] cdid_dst_)
	{
		//自分と相手のフィールドと、プレイヤーカテゴリを特定特定
		long mid = user_ ? GetMiD() : 1;
		
		BattleData.CommondData mulligun_stack; 
		
		//カードＩＤ
		//引いてくるカードのＩＤを指定する
		long[] mulligun_Cdid=cdid_;
		
		//相手のカードだったら
		if (!user_) 
		{
			for(int i=0;i<cdid_.Length;i++)
			{
				mulligun_Cdid[i] += enemyid;
			}
			
			for(int i=0;i<cdid_dst_.Length;i++)
			{
				cdid_dst_[i] += enemyid;
			}
		}
		
		//引いてくるカードのＩＤを参照して引く
		BattleData.DrawData.Draw dt = 
			new BattleData.DrawData.Draw(mulligun_Cdid,cdid_dst_);
		
		mulligun_stack = new BattleData.DrawData(
			ConnectControl.COMMOND.MULLIGAN, //コマンド名
			mid,							//ユーザーＩＤ
			dt								//構造体
		);
		
		//プライオリティリストに追加
		AddCommondList(mulligun_stack);
		StartDebugCor ();
	}
	
	#endregion

	#region 攻撃権の充填処理

	/// <summary>
	/// チュートリアル用攻撃権充填処理。
	/// </summary>
	public void TutorialAttackCharge(bool user_,long[] cdid)
	{
		//ユーザーＩＤ
		long mid = user_ ? GetMiD() : 1;
		
		BattleData.CommondData attckCharge_stack;
		
		int[] iRot=new int[cdid.Length];
		int[] iCnt=new int[cdid.Length];
		
		
		//相手なら
		if (!user_) 
		{
			// The enemy offset is written into the caller's cdid array itself.
			for(int i=0;i<cdid.Length;i++)
			{
				cdid[i] += enemyid;
			}
		}
		
		//カード１枚のみ
		for(int i=0;i<iRot.Length;i++)
		{
			iRot[i] = 1;
		}

		for(int i=0;i<iCnt.Length;i++)
		{
			iCnt[i] = 1;
		}
		
		
		//個別ブースト情報
		BattleData.AttckChargeData.AttackCharge dt = 
			new BattleData.AttckChargeData.AttackCharge(iRot,cdid,iCnt);
		
		//バトルコマンド
		attckCharge_stack = new BattleData.AttckChargeData (
			ConnectControl.COMMOND.ATTACK_CHARGE, //コマンド名
			mid,						        //ユーザーＩＤ
			dt							         	//攻撃権充填構造体を構造体として読みかえ
			);
		
		//プライオリティリストに追加
		AddCommondList(attckCharge_stack);
		StartDebugCor ();
	}
	#endregion

	#region 攻撃処理

	/// <summary>
	/// チュートリアル用攻撃処理。
	/// </summary>
	public void TutorialAttack(bool user_,long cdid_,long enemy_Cdid_ = 0)
	{
		
		long mid = user_ ? GetMiD() : 1;
		
		BattleData.CommondData attck_stack; 
		
		//自分が被攻撃側の攻撃ターゲット決め
		int target=0;
		//相手が被攻撃側ならば ０
		//phaseで切れば最終的には同じにできるからね・・・
		
		long chg_cdid=enemy_Cdid_;
		
		//相手の場合
		if (!user_)
		{
			target = enemy_Cdid_ == 0 ? 1 : target;
			
		}
		else 
		{
			target = enemy_Cdid_ == 0 ? 2 : target;
			
		}
		
		TCGCommon.EFFECT_ID[] eID=null;

		BattleData.AttackData.Attack dt = 
			new BattleData.AttackData.Attack(
				cdid_,
				target,
				chg_cdid,
				0,
				0);

		attck_stack = new BattleData.AttackData (
			ConnectControl.COMMOND.ATTACK_UNIT,//コマンド名
			mid,						        //ユーザーＩＤ
			dt//１名車体のカードＩＤを吐き出すよ
			);
		
		//プライオリティリストに追加
		AddCommondList(attck_stack);
		StartDebugCor ();
	}
	#endregion

	#region トラップをセットする処理
	/// <summary>
	/// Queues a SET_TRAP for cdid_, with the trap's own id as the only entry of the id list. The id
	/// is not shifted for the opponent, and no memory is paid.
	/// </summary>
	public void TutorialSetTrap(bool user_, long cdid_)
	{
		//ユーザーＩＤ
		long mid = user_ ? GetMiD() : 1;
		
		long[] noUse=new long[1];
		
		
		//自分が被攻撃側の攻撃ターゲット決め
		noUse[0]=cdid_;//
		
		BattleData.CommondData trapSet_stack; 
		
		
		BattleData.TrapData.Trap dt = new BattleData.TrapData.Trap(cdid_,
			0,//エフェクトＩＤ
			noUse,
			0,
			0,
			0,
			0);
		
		
		
		trapSet_stack = new BattleData.TrapData (
			ConnectControl.COMMOND.SET_TRAP,//コマンド名
			mid,						        //ユーザーＩＤ
			dt
		);
		
		//プライオリティリストに追加
		AddCommondList(trapSet_stack);
		StartDebugCor ();
	}

	#endregion

	#region スペル使用

	/// <summary>
	/// チュートリアル用スペル使用処理 ひふみん
	/// </summary>
	public void TutorialUseSpell(bool user_, 
                                   long cdid_,
                                   long enemyCdid_ )
	{
		//ユーザーＩＤ
		long mid = user_ ? GetMiD() : 1;
		
		//スペル使用者か被使用者を決める
		int target=0;
		
		//相手が使用者
		if (!user_)
		{
			target = enemyCdid_ == 0 ? 1 : target;
			// Only the target id is shifted for an opponent cast, and that happens even when it is
			// 0. In that case it becomes enemyid itself.
			enemyCdid_ += enemyid;
		}
		else 
		{
			target = enemyCdid_ == 0 ? 2 : target;
		}
		
		BattleData.CommondData useSpell_stack;
		BattleData.SpellData.Spell dt = 
			new BattleData.SpellData.Spell(
			cdid_,
			enemyCdid_,
			target,
			0,
			0,
			0);
		
		useSpell_stack = new BattleData.SpellData (
			ConnectControl.COMMOND.USE_SPELL,	//コマンド名
			mid,								//ユーザーＩＤ
			dt
		);
		
		//メモリマイナス
		int num=GetCardData(cdid_).GetNow(BattleData.STATUS_UPDATE.COST);
		// Payment and trash are handled before the spell is queued. The memory command is queued
		// ahead of the spell, and the caster's TRASH_COUNT goes up by one.
		self.TutorialMemory(ConnectControl.COMMOND.MEMORY_SUBTRACT,user_,num,-1);
		
		TutorialTrash(user_);
		
		//プライオリティリストに追加
		AddCommondList(useSpell_stack);
		StartDebugCor ();
	}
	#endregion
	
	#region トラップ使用

	/// <summary>
	/// チュートリアル用トラップ使用処理。
	/// </summary>
	public void TutorialBootTrap(bool user_, long cdid_)
	{
		//ユーザーＩＤ
		long mid = user_ ? GetMiD() : 1;
		
		//スペル使用者か被使用者を決める
		long[] noTarget=new long[0];
		
		
		BattleData.CommondData bootTrap_stack; 
		BattleData.TrapData.Trap dt = 
			new BattleData.TrapData.Trap(cdid_,
				51,//エフェクトＩＤ
				noTarget,
				0,
				0,
				0,
				0);
		
		bootTrap_stack = new BattleData.TrapData (
			ConnectControl.COMMOND.BOOT_TRAP,	//コマンド名
			mid,								//ユーザーＩＤ
			dt
		);
		
		TutorialTrash(user_);
		
		//プライオリティリストに追加
		AddCommondList(bootTrap_stack);
		StartDebugCor ();
	}
	#endregion


	#region ダメージ処理

	/// <summary>
	/// チュートリアル用ダメージ処理。
	/// </summary>
	public void TutorialDamage(bool user_, long cdid_, long efcdid_, int damage_)
	{
		//ユーザーＩＤ
		long mid = !user_ ? GetMiD() : 1;
		
		BattleData.CommondData damage_stack;
		COMMOND cmd = cdid_ != 0 ?
			COMMOND.DAMAGE_UNIT : COMMOND.DAMAGE_USER;
		
		
		//エフェクトＩＤ
		TCGCommon.EFFECT_ID[] eID=null;
		
		// Same id-to-index mapping as TutorialSummon, applied to efcdid_, which picks the row in
		// the game type's attack effect table.
		long eff_id=efcdid_ > 100 ? efcdid_-101 : efcdid_ - 1;
		
		switch(GetGameType ()) 
		{
		case TCGCommon.GAMETYPE.TUTORIAL_01:
			
			eID = tutorial01_Attack_IDs_;
			
			break;
			
		case TCGCommon.GAMETYPE.TUTORIAL_02:
		case TCGCommon.GAMETYPE.TUTORIAL_03:
		case TCGCommon.GAMETYPE.TUTORIAL_04:
		case TCGCommon.GAMETYPE.TUTORIAL_05:
			
			eID = tutorial02_Attack_IDs_;
			
			break;
		}
		
		//引いてくるカードのＩＤを参照してダメージ処理
		BattleData.DamageData.Damage dt = 
			new BattleData.DamageData.Damage(cdid_,
		                                 	damage_,
		                                 	damage_,
		                                 	(int)eID[eff_id],
		                                 	0,
		                                 	 0,
											 0);
		
		
		//構造体宣言
		damage_stack = new BattleData.DamageData(
			cmd, 							//コマンド名
			mid,							//ユーザーＩＤ
			dt								//ドロー情報構造体を構造体として読みかえ
		);
		
		
		
		//ダメージがある場合のみコマンドを作る
		if(damage_ != 0)
		{
			//プライオリティリストに追加
			AddCommondList(damage_stack);

			// The damage command is queued before any dust command, so a destroyed unit's removal
			// follows its hit in the list.
			if(cmd == COMMOND.DAMAGE_UNIT)
			{
				TutorialDust(user_, cdid_,damage_);
			}
			else
			{
				//ＨＰを計算
				int iUser = !user_ ? 0 : 1;
						
				// Player HP is reduced by the full damage with no lower bound. HP 2 minus 5 stores
				// -3.
				int hpVal = pcData[iUser].GetInt(BattleData.PCDATA.INTGER.HP)
					- damage_;
				
				pcData[iUser].SetInt(BattleData.PCDATA.INTGER.HP,
				                     hpVal);
			}
			
			StartDebugCor ();
		}
	}
	#endregion
	
	#region 撃破
	
	/// <summary>
	/// チュートリアル用ユニットのダストチェック処理。
	/// </summary>
	void TutorialDust(bool user_, long cdid_, int damage_)
	{
		long mid = !user_ ? GetMiD() : 1;
		
		BattleData.CommondData dust_stack;
		
		//ステを取得する
		BattleData.CARDDATA cd=GetCardData(cdid_);
		
		// The card's current HP is read here, so damage not yet applied by the queue is counted
		// only once. For example, HP 3 with damage 3 gives 0, which counts as destroyed.
		int hp=cd.GetNow(BattleData.STATUS_UPDATE.HP) - damage_;
		
		if(hp <= 0)
		{
			//引いてくるカードのＩＤを参照してダメージ処理
			BattleData.DustData.Dust dt = 
				new BattleData.DustData.Dust(cdid_,71);
			
			
			//構造体宣言
			dust_stack = new BattleData.DustData(
				COMMOND.DUST_UNIT, 							//コマンド名
				mid,										//ユーザーＩＤ
				dt											//ドロー情報構造体を構造体として読みかえ
			);
			
			//プライオリティリストに追加
			AddCommondList(dust_stack);
			
			// With the flipped mapping of TutorialPonAdd and the negation passed to TutorialTrash,
			// both calls reach the same pcData slot: the side whose unit was destroyed.
			TutorialPonAdd(user_);
			
			TutorialTrash(!user_);
			
			StartDebugCor ();
		}
	}
	
	#endregion
	
	#region トリガー起動

	/// <summary>
	/// チュートリアル用トリガー起動処理。
	/// </summary>
	public void TutorialBootTrigger(bool user_, long cdid_)
	{
		//ユーザーＩＤ
		long mid = user_ ? GetMiD() : 1;
		
		BattleData.CommondData bootTrigger_stack;
		
		BattleData.SkillData.Skill dt= 
			new BattleData.SkillData.Skill(cdid_,0,0);
		
		
		//構造体宣言
		bootTrigger_stack = new BattleData.SkillData(
			COMMOND.BOOT_TRIGGER, 							//コマンド名
			mid,										//ユーザーＩＤ
			dt											//ドロー情報構造体を構造体として読みかえ
		);
		
		
		//プライオリティリストに追加
		AddCommondList(bootTrigger_stack);
		StartDebugCor ();
	}
	
	#endregion

	#region ポン増えるよう
	
	/// <summary>
	/// チュートリアル用ポン増えるよう処理。
	/// </summary>
	public void TutorialPonAdd(bool user_)
	{
		//ユーザーＩＤ
		long mid = !user_ ? GetMiD() : 1;
		int iUser= !user_ ? 0 : 1;
		
		BattleData.CommondData ponAdd_stack;
		
		
		BattleData.PonData.Pon dt =
			new BattleData.PonData.Pon(1);
		
		
		//構造体宣言
		ponAdd_stack = new BattleData.PonData(
			COMMOND.PON_ADD, 							//コマンド名
			mid,										//ユーザーＩＤ
			dt											//ドロー情報構造体を構造体として読みかえ
		);
		
		// The new count is computed before queuing but stored only after StartDebugCor is called.
		int ponCount=pcData[iUser].GetInt(BattleData.PCDATA.INTGER.PON_COUNT) + 1;
		
		//プライオリティリストに追加
		AddCommondList(ponAdd_stack);
		StartDebugCor ();
		
		pcData[iUser].SetInt(BattleData.PCDATA.INTGER.PON_COUNT, ponCount);
		
	}
	#endregion
	
	#region ソウルバースト
	
	/// <summary>
	/// チュートリアル用ソウルバースト処理。
	/// </summary>
	public void TutorialSoulBurst(bool user_)
	{
		//ユーザーＩＤ
		long mid = user_ ? GetMiD() : 1;
		int iUser= user_ ? 0 : 1;
		
		BattleData.CommondData soulburst_stack;
		BattleData.SkillData.Skill dt= 
			new BattleData.SkillData.Skill(0,139,1);
		
		
		//構造体宣言
		soulburst_stack = new BattleData.SkillData (
			COMMOND.USE_PON, 							//コマンド名
			mid,										//ユーザーＩＤ
			dt											//ドロー情報構造体を構造体として読みかえ
		);
		
		//プライオリティリストに追加
		AddCommondList(soulburst_stack);
		StartDebugCor ();
		
		
		pcData[iUser].SetInt(BattleData.PCDATA.INTGER.PON_COUNT, 0);
		pcData[iUser].SetInt(BattleData.PCDATA.INTGER.PON_COUNT_USE, 1);
	}
	#endregion

	#region デッキカウント変更
	/// <summary>
	/// Lowers a side's DECK_COUNT by one with no lower bound; TutorialDraw calls it once per drawn
	/// card.
	/// </summary>
	void TutorialDeclCount(bool user_)
	{
		long mid = user_ ? GetMiD() : 1;
		
		int iUser = user_ ? 0 : 1;
		
		int declCnt = -1 + 
			pcData[iUser].GetInt(BattleData.PCDATA.INTGER.DECK_COUNT);
		
		pcData[iUser].SetInt(BattleData.PCDATA.INTGER.DECK_COUNT,declCnt);
		
	}
	#endregion
	
	#region トラッシュカウント変更
	/// <summary>
	/// Raises a side's TRASH_COUNT by one. Spells, trap boots and unit destruction call it.
	/// </summary>
	void TutorialTrash(bool user_)
	{
		long mid = user_ ? GetMiD() : 1;
		
		int iUser = user_ ? 0 : 1;
		
		int trashCnt = 1 + 
			pcData[iUser].GetInt(BattleData.PCDATA.INTGER.TRASH_COUNT);
		
		pcData[iUser].SetInt(BattleData.PCDATA.INTGER.TRASH_COUNT,trashCnt);
		
	}
	#endregion

	#region チュートリアル終了

	/// <summary>
	/// チュートリアル用終了処理。
	/// </summary>
	public void TutorialEnd()
	{

		long mid = GetMiD();
		
		BattleData.CommondData end_stack;
		BattleData.EndData.End dt= 
			new BattleData.EndData.End(1);
		
		//構造体宣言
		end_stack = new BattleData.EndData(	
			COMMOND.GAME_END, 							//コマンド名
			mid,										//ユーザーＩＤ
			dt											//ドロー情報構造体を構造体として読みかえ
		);
		
		//プライオリティリストに追加
		AddCommondList(end_stack);
		StartDebugCor ();
	}
	#endregion
	#endregion

	#region チュートリアル用召喚フラグゲット
	/// <summary>
	/// チュートリアル用召喚サモンチェックフラグセット
	/// </summary>
	/// <param name="isTutorialSummonF_">チュートリアル用サモンチェックフラグ</param>
	public void SetTutorial_SummonF(bool isTutorialSummonF_ )
	{
		isTutorialSummonF = isTutorialSummonF_;
	}
	/// <summary>
	/// チュートリアル用召喚サモンチェックフラグゲット
	/// </summary>
	/// <returns>false=召喚OK　true=召喚NG</returns>
	public bool GetTutorial_SummonF()
	{
		return isTutorialSummonF;
	}
	#endregion
}
