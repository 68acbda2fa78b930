/*
 * Runs the battle screen's coroutines that each play out one received command: the game-end
 * sequence, sending a command to its battle API, rolling back a rejected action, several pon, unit
 * and card animations, card selection, ability effects, voice playback and leaving the Photon
 * room. Each reads the head of ConnectControl's command list (GetCommondList(0)) and casts it to
 * the data type it expects, so it must only run when that entry has that type. Most animation
 * coroutines share one pattern: a stage counter starts a panel coroutine once, polls that panel's
 * GetCorEnd each frame, then moves to a final stage, and an END phase sends them straight to that
 * final stage. Most end by setting the shared cor field to null, the same field SelectCardStart
 * waits on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static TCGCommon;
using UnityEngine.EventSystems;

public partial class UIControl : MonoBehaviour {
	/// <summary>
	/// ゲーム終了処理
	/// </summary>
	/// <param name="error_">エラーフラグ</param>
	/// <param name="nonTitle_">1=メニューへ戻る, それ以外=エラー画面</param>
	IEnumerator Game_End(bool connectF_, bool rpcF_, bool error_ = false, int nonTitle_ = 0) {
		// Closes every overlay dialog first, so none of them stays open during the end sequence.
		SwitchUI(UI_STATE.BATTLELOG_OUT);
		SwitchUI(UI_STATE.MENU_OUT);
		SwitchUI(UI_STATE.SOULBURST_DIALOG_OUT);
		SwitchUI(UI_STATE.TUTORIAL_DIALOG_SKIP_OUT);
		SwitchUI(UI_STATE.TUTORIAL_DIALOG_OUT);

		// The back-button stack is emptied and a dummy handler pushed, so the Android back key has
		// no effect while the game ends; the stack is reset again before the scene changes.
		AndroidBackButtonMgr.self.Reset();
		AndroidBackButtonMgr.self.Push(this, "OnClick_Dummy");

		PnlTopUI	topUI_ = GetPnlTopUI();

		// Ends the game on the connection side and ends the API before the first wait.
		ConnectControl.self.GameEnd();
		EndApi();

		//BGM OFF
		ConnectControl.self.StopSound();

		// WaitForSeconds uses scaled time, so this pause follows Time.timeScale.
		yield return new WaitForSeconds(1f);

		// True when at most one player remains in the room; this flag later decides whether the
		// message queue resumes and whether room matching returns to NewMenu or RoomMatch.
		bool	playerCountF_ = ConnectControl.self.GetPlayerCount() <= 1;

		if(!error_) {
			//お互いの状態をサイド送信する
			if(connectF_ && rpcF_) {
				// Only when both connectF_ and rpcF_ are set: marks this side as WAIT, sends
				// GameEndRPC, then loops below until the opponent's end state arrives.
				ConnectControl.self.SetGameEndWait(ConnectControl.SYNCHRO_STATE.WAIT);
				BattleData.SaveRpc	rpc_ = new BattleData.SaveRpc();
				rpc_.SetRpcName("GameEndRPC");
				photonControl.StartRpc(rpc_);

				while(true) {
					bool gameWaitF = ConnectControl.self.GetGameEndWait(ConnectControl.SYNCHRO_STATE.RECIVE);
					playerCountF_ = ConnectControl.self.GetPlayerCount() <= 1;
					// The handshake also ends when the player count drops to one or less, because
					// a player who has left can never send the RECIVE state.
					gameWaitF = gameWaitF ? gameWaitF : playerCountF_;

					SetDebugName("ENEMY::ConnectControl::GetGameEndWait::");
					if(gameWaitF) {
						break;
					}

					// While waiting, the enemy's caution dialog state is still checked every
					// frame.
					CheckCautionState(ConnectControl.STATUS.ENEMY);
					yield return null;
				}
			}

			//Cationの削除
			SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_OUT, PnlBattleCaution_Dialog.MAINSTATUS.PLAYER_CONNECT_NOW);

			//フォトンを終了する
			bool disconnectF_ = (TCGCommon.connectData.GetGame_Id(false) == GAMETYPE.ROOM_MATCHING) ? false : true;
			// Room matching keeps the Photon connection so the player can return to the room, holding what the
			// other side sends (unless it has left) until the room screen is up. Synchro and Photon objects are torn
			// down in every case.
			yield return StartCoroutine(DisConnectRoom(disconnectF_));
			// The queue stays paused only for room matching with the opponent still present; for
			// example ROOM_MATCHING with two players gives false || false = false.
			PhotonNetwork.isMessageQueueRunning = disconnectF_ || playerCountF_;

			// The result comes from the head command, which must be an EndData here.
			BattleData.EndData data_ = ConnectControl.self.GetCommondList(0) as BattleData.EndData;
			// A LOSE result shows the WIN navigation and a WIN result the LOSE navigation, in both
			// cases only when ConnectRpc returns 1 or 3; DRAW shows no navigation.
			switch((BattleData.EndData.REZULT)data_.GetRezult()) {
				case BattleData.EndData.REZULT.DRAW:
					break;
				case BattleData.EndData.REZULT.LOSE:
					switch(ConnectRpc()) {
						case 1:
						case 3:
							pnlTopUI.SwitchNaviCor(PnlBattleNaviWindow.NAVITEXT.WIN);
							break;
					}
					break;
				case BattleData.EndData.REZULT.WIN:
					switch(ConnectRpc()) {
						case 1:
						case 3:
							pnlTopUI.SwitchNaviCor(PnlBattleNaviWindow.NAVITEXT.LOSE);
							break;
					}
					break;
			}

			// This wait happens only on the path that skipped the GameEndRPC handshake.
			if(!rpcF_) {
				//エネミーの接続決着が付かないのでナビゲーションを待つ
				while(true) {
					if(pnlTopUI.GetNaviCor() == true) {
						break;
					}
					yield return null;
				}
			}

			//勝敗の演出
			topUI_.SwitchCor(PnlTopUI.Top_UI.GAME_END);
			// Polls the top panel each frame until the GAME_END presentation finishes; this wait
			// has no timeout.
			while(true) {
				if(topUI_.GetCorEnd() == true) {
					break;
				}
				yield return null;
			}

			// Waits for the END phase but gives up after about 10 seconds of real time, since
			// realtimeSinceStartup ignores timeScale; if END never comes, the loop exits on the
			// first frame after nowTime_ passes 10.0.
			float	startTime_ = Time.realtimeSinceStartup;
			while(true) {
				float	nowTime_ = Time.realtimeSinceStartup - startTime_;

				//ゲームの状態チェック
				bool	endF_ = GetPhaseF(PHASE.END);
				if(!endF_) {
					endF_ = (nowTime_ > 10.0f) ? true : endF_;
				}
				if(endF_){
					break;
				}
				yield return null;
			}
		}
		else {
			// On error the handshake, result navigation and presentation are all skipped, and the
			// room is always disconnected with isError_ passed to the Photon teardown.
			yield return StartCoroutine(DisConnectRoom(true, true));
		}

		// Clears the stack again, which drops the dummy handler pushed at the start.
		AndroidBackButtonMgr.self.Reset();

		// Pending downloads must finish before ResetDic clears the download dictionary.
		while(!DownLoadManager.self.GetLoadEnd()) {
			yield return null;
		}
		DownLoadManager.ResetDic();

		//ログ送信
		yield return StartCoroutine(ConnectControl.self.GetPost());

		//BGM OFF
		if(error_) {
			ConnectControl.self.StopSound();
		}

		yield return null;

		//ロードトランジション
		LoadTransition	control_ = null;
		// isFast_ starts false, so the tutorial cases below advance the tutorial step once before
		// loading.
		bool			isFast_ = false;

		//スリープOFF
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		// Scene choice on a normal end: tutorial IDs open Menu on the Tutorial page, room matching
		// goes to RoomMatch unless the opponent left (then NewMenu), arena types go to Menu, and
		// any other type goes either through the tutorial-flag branch or to Menu on the
		// BattleResult page.
		if(!error_) {
			switch(TCGCommon.connectData.GetGame_Id(false)) {
				case GAMETYPE.TUTORIAL_01:
				case GAMETYPE.TUTORIAL_02:
				case GAMETYPE.TUTORIAL_03:
				case GAMETYPE.TUTORIAL_04:
				case GAMETYPE.TUTORIAL_05:
					if(!isFast_) {
						isFast_ = true;
						TutorialControl.setNextStep();
					}
					AppConfig.gotoPageName = "Tutorial";
					LoadTransition.Load("Menu", "Tutorial", 0.2f, Color.black);
					break;
				case GAMETYPE.ROOM_MATCHING:
					if(playerCountF_) {
						LoadTransition.Load("NewMenu", 0.2f, Color.black);
					}
					else {
						LoadTransition.Load("RoomMatch", 0.2f, Color.black);
					}
					break;
				case GAMETYPE.ARENA:
				case GAMETYPE.DEBUG_QUARATOR_ARENA:
				case GAMETYPE.DEBUG_GAMEROOM_ARENA:
					LoadTransition.Load("Menu", 0.2f, Color.black);
					break;
				default:
					// A game flagged as tutorial outside the tutorial game IDs advances the
					// tutorial step and clears the flag, so later games take the BattleResult
					// path.
					if(TCGCommon.connectData.GetIsTutorial()) {
						TutorialControl.setNextStep();
						LoadTransition.Load("NewMenu", 0.2f, Color.black);
						TCGCommon.connectData.SetIsTutorial(false);
					}
					else {
						AppConfig.gotoPageName = "BattleResult";
						control_ = LoadTransition.Load("Menu", 0.2f, Color.black);
					}
					break;
			}
		}
		else {
			//接続エラーの処理
			if(nonTitle_ == 1) {
				// Error with nonTitle_ equal to 1: room matching goes to NewMenu and every other
				// type to Menu; any other nonTitle_ value opens the error scene.
				switch(TCGCommon.connectData.GetGame_Id(false)) {
					case GAMETYPE.ROOM_MATCHING:
						LoadTransition.Load("NewMenu", 0.2f, Color.black);
						break;
					case GAMETYPE.ARENA:
					case GAMETYPE.DEBUG_QUARATOR_ARENA:
					case GAMETYPE.DEBUG_GAMEROOM_ARENA:
						LoadTransition.Load("Menu", 0.2f, Color.black);
						break;
					default:
						LoadTransition.Load("Menu", 0.2f, Color.black);
						break;
				}
			}
			else {
				ErrorSceneManager.GotoErrorScene(null);
			}
		}

		// cor is cleared only after the scene load has been requested.
		cor = null;
	}

	/// <summary>
	/// 指示コマンド状態
	/// </summary>
	IEnumerator ComAct() {
		// Turns the posted command of the head ComData into its battle API type; a command with no
		// case here leaves ApiType.Max, and that value is still passed to StartApi.
		BattleData.ComData	cData_ = ConnectControl.self.GetCommondList(0) as BattleData.ComData;
		ConnectConfig.ApiType	api_ = ConnectConfig.ApiType.Max;
		switch(cData_.GetPostCmd()) {
			case ConnectControl.COMMOND.SUMMON_UNIT :
				api_ = ConnectConfig.ApiType.BATTLE_SUMMON_UNIT;
				break;
			case ConnectControl.COMMOND.ATTACK_UNIT :
				api_ = ConnectConfig.ApiType.BATTLE_ATTACK_UNIT;
				break;
			case ConnectControl.COMMOND.BOOST_UNIT :
				api_ = ConnectConfig.ApiType.BATTLE_BOOST_UNIT;
				break;
			case ConnectControl.COMMOND.SET_TRAP :
				api_ = ConnectConfig.ApiType.BATTLE_SET_TRAP;
				break;
			case ConnectControl.COMMOND.USE_SPELL :
				api_ = ConnectConfig.ApiType.BATTLE_USE_SPELL;
				break;
			case ConnectControl.COMMOND.USE_PON :
				api_ = ConnectConfig.ApiType.BATTLE_USE_PON;
				break;
			case ConnectControl.COMMOND.TURN_END :
				api_ = ConnectConfig.ApiType.BATTLE_TURN_END;
				break;
		}
		StartApi(api_, 0, true);
		cor = null;
		yield break;
	}

	/// <summary>
	/// エラー処理
	/// </summary>
	IEnumerator ErrorCmd() {
		// Undoes a rejected action with a stage counter: stage 0 picks the path from the error
		// type, 1 rolls back a normal action, 2 a soul burst, 3 handles a disconnect, and 100
		// refreshes the frame and exits.
		BattleData.ErrorData	eData_ = ConnectControl.self.GetCommondList(0) as BattleData.ErrorData;
		BattleData.PCDATA		pData_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
		PnlTopUI				topUI_ = GetPnlTopUI();
		PnlCenterUI				centerUI_ = GetPnlCenterUI();
		PnlBottomUI				bottomUI_ = GetPnlBottomUI();
		PnlUnderLineUI			underLineUI_ = GetPnlUnderLineUI();

		bool	initF_ = false;
		bool	endF_ = false;

		//state
		int		nowCount_ = 0;
		int		oldCount_ = 0;

		while(true) {
			//高速演出
			bool	error_ = (GetNowPhase() == PHASE.END) ? true : false;
			if(error_) {
				nowCount_ = 100;
			}

			switch(nowCount_) {
				//最初の行動を判定
				case 0:
					switch(eData_.GetErrorType()) {
						case BattleData.ErrorData.ERROR_TYPE.SUMMON :
						case BattleData.ErrorData.ERROR_TYPE.ATTACK :
						case BattleData.ErrorData.ERROR_TYPE.BOOST :
						case BattleData.ErrorData.ERROR_TYPE.TRAP :
						case BattleData.ErrorData.ERROR_TYPE.SPELL :
							// Only errors for the local user (GetUSERID equal to GetMiD) are
							// rolled back; errors about the opponent go straight to 100.
							if(eData_.GetUSERID() != ConnectControl.self.GetMiD()) {
								nowCount_ = 100;
							}
							else {
								nowCount_ = 1;
							}
							break;
						case BattleData.ErrorData.ERROR_TYPE.SOULBUSRT :
							if(eData_.GetUSERID() != ConnectControl.self.GetMiD()) {
								nowCount_ = 100;
							}
							else {
								nowCount_ = 2;
							}
							break;
						case BattleData.ErrorData.ERROR_TYPE.DISCONNECT :
							// A disconnect is handled whichever user it names, since it ends the
							// game.
							nowCount_ = 3;
							break;
						default :
							nowCount_ = 100;
							break;
					}
					break;
				//通常行動
				case 1:
					if(!initF_) {
						// cdid_ stays 0 if the error type has no case below, and the cost and
						// card-use cleanup after the switch still runs with that value.
						long	cdid_ = 0;
						switch(eData_.GetErrorType()) {
							case BattleData.ErrorData.ERROR_TYPE.SUMMON:
								BattleData.ReciveData.SUMMON summon_ = eData_.GetSummon();
								cdid_ = summon_.GetCdid();
								// A failed summon also clears the special state, rechecks overheat
								// and closes the hand card detail.
								ConnectControl.self.SetSpecailState(0, 0 ,false);

								//オーバーヒートを判定
								centerUI_.CheckOverHeat(ConnectControl.STATUS.PLAYER);

								//カードの説明を閉じる
								SwitchUI(UI_STATE.HANDCARD_OUT);
								break;
							case BattleData.ErrorData.ERROR_TYPE.ATTACK:
								BattleData.ReciveData.ATTACK attack = eData_.GetAttack();
								// Removes the saved damage entry keyed by the attacking card's
								// cdid and sid.
								ConnectControl.self.DeleteSaveDamageList(new BattleData.SaveDamageData(attack.GetCdid(), attack.GetSid()), 1);
								cdid_ = attack.GetCdid();
								break;
							case BattleData.ErrorData.ERROR_TYPE.BOOST:
								BattleData.ReciveData.BOOST boost_ = eData_.GetBoost();
								cdid_ = boost_.GetCdid();
								break;
							case BattleData.ErrorData.ERROR_TYPE.TRAP:
								BattleData.ReciveData.TRAP trap_ = eData_.GetTrap();
								cdid_ = trap_.GetCdid();
								break;
							case BattleData.ErrorData.ERROR_TYPE.SPELL:
								BattleData.ReciveData.SPELL spell_ = eData_.GetSpell();
								cdid_ = spell_.GetCdid();
								break;
						}
						BattleData.CARDDATA	cardData_ = ConnectControl.self.GetCardData(cdid_);
						// Shared rollback for all five action types: drops the saved cost entry
						// for the card and marks it as not in use, then starts the ERROR_CMD
						// animation on both the center and bottom panels.
						ConnectControl.self.DeleteSaveCostList(new BattleData.SaveCostData(cdid_), 1);
						ConnectControl.self.SetUseCardState(0, cdid_, false);

						centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.ERROR_CMD);
						bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.ERROR_CMD);

						initF_ = true;
					}

					bool	isCenterCor_ = centerUI_.GetCorEnd();
					bool	isBottomCor_ = bottomUI_.GetCorEnd();
					// Stage 1 leaves only when both panels report their coroutine finished.
					if(isCenterCor_ && isBottomCor_) {
						nowCount_ = 100;
					}

					break;
				//ソウルバーストの行動
				case 2:
					// A soul burst rollback sets the special state back to true and rechecks the
					// soul burst display; there is nothing to wait for.
					ConnectControl.self.SetSpecailState(0, 0 ,true);
					centerUI_.CheckSoulBurst();
					nowCount_ = 100;
					break;
				//切断時の処理
				case 3:
					// Moves to the END phase with the disconnect type; from the next pass the END
					// check keeps the counter at 100.
					SwichPhase(PHASE.END, true, eData_.GetDisConnectType());
					nowCount_ = 100;
					break;
				//状態変更
				case 100:
					UpdateFrame(UI.MAX);
					endF_ = true;

					break;
			}

			//終了判定
			if(endF_){
				break;
			}

			//処理内容が変わったら次処理へ
			if(nowCount_ != oldCount_) {
				oldCount_ = nowCount_;
				initF_ = false;
			}
			else {
				yield return null;
			}
		}

		cor = null;
	}

	/// <summary>
	/// フィニッシャーポン
	/// </summary>
	IEnumerator Pon_Sub() {
		// Plays the center panel's PON_SUB animation once, polls until it ends, then calls
		// UpdateFrame(UI.MAX) and exits.
		PnlCenterUI	centerUI_ = GetPnlCenterUI();

		bool	initF_ = false;
		bool	endF_ = false;

		//state
		int		nowCount_ = 0;
		int		oldCount_ = 0;

		while(true) {
			//高速演出
			bool	error_ = (GetNowPhase() == PHASE.END) ? true : false;
			// The END check runs every pass, so a phase change partway through cuts the animation
			// wait short.
			if(error_) {
				nowCount_ = 1;
			}

			switch(nowCount_) {
			//演出を実行
			case 0:
				if(!initF_) {
					centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.PON_SUB);
					initF_ = true;
				}

				bool	isCenterUI_ = centerUI_.GetCorEnd();
				if(isCenterUI_) {
					nowCount_ = 1;
				}

				break;
			//状態変更
			case 1:
				UpdateFrame(UI.MAX);
				endF_ = true;

				break;
			}

			//終了判定
			if(endF_){
				break;
			}

			//処理内容が変わったら次処理へ
			if(nowCount_ != oldCount_) {
				oldCount_ = nowCount_;
				initF_ = false;
			}
			else {
				yield return null;
			}
		}

		cor = null;
	}

	/// <summary>
	/// セットポン演出
	/// </summary>
	IEnumerator Pon_Set() {
		// Same two-stage pattern as Pon_Sub, using the center panel's PON_SET animation.
		PnlCenterUI	centerUI_ = GetPnlCenterUI();

		bool	initF_ = false;
		bool	endF_ = false;

		//state
		int		nowCount_ = 0;
		int		oldCount_ = 0;

		while(true) {
			//高速演出
			bool	error_ = (GetNowPhase() == PHASE.END) ? true : false;
			if(error_) {
				nowCount_ = 1;
			}

			switch(nowCount_) {
			//演出を実行
			case 0:
				if(!initF_) {
					centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.PON_SET);
					initF_ = true;
				}

				bool	isCenterUI_ = centerUI_.GetCorEnd();
				if(isCenterUI_) {
					nowCount_ = 1;
				}

				break;
			//状態変更
			case 1:
				UpdateFrame(UI.MAX);
				endF_ = true;

				break;
			}

			//終了判定
			if(endF_){
				break;
			}

			//処理内容が変わったら次処理へ
			if(nowCount_ != oldCount_) {
				oldCount_ = nowCount_;
				initF_ = false;
			}
			else {
				yield return null;
			}
		}

		cor = null;
	}

	/// <summary>
	/// ユニットリセットの演出
	/// </summary>
	IEnumerator Reset_Unit_Charge() {
		// Same two-stage pattern, using the bottom panel's RESET_UNIT_CHARGE animation.
		PnlBottomUI	bottomUI_ = GetPnlBottomUI();

		bool	initF_ = false;
		bool	endF_ = false;

		//state
		int		nowCount_ = 0;
		int		oldCount_ = 0;

		while(true) {
			//高速演出
			bool	error_ = (GetNowPhase() == PHASE.END) ? true : false;
			if(error_) {
				nowCount_ = 1;
			}

			switch(nowCount_) {
				//演出を実行
				case 0:
					if(!initF_) {
						bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.RESET_UNIT_CHARGE);
						initF_ = true;
					}

					bool	isBottomUI_ = bottomUI_.GetCorEnd();
					if(isBottomUI_) {
						nowCount_ = 1;
					}

					break;
				//状態変更
				case 1:
					UpdateFrame(UI.MAX);
					endF_ = true;

					break;
			}

			//終了判定
			if(endF_){
				break;
			}

			//処理内容が変わったら次処理へ
			if(nowCount_ != oldCount_) {
				oldCount_ = nowCount_;
				initF_ = false;
			}
			else {
				yield return null;
			}
		}

		cor = null;
	}

	/// <summary>
	/// ポンリセット
	/// </summary>
	IEnumerator Pon_Reset() {
		// Same two-stage pattern, using the center panel's PON_RESET animation.
		PnlCenterUI	centerUI_ = GetPnlCenterUI();

		bool	initF_ = false;
		bool	endF_ = false;

		//state
		int		nowCount_ = 0;
		int		oldCount_ = 0;

		while(true) {
			//高速演出
			bool	error_ = (GetNowPhase() == PHASE.END) ? true : false;
			if(error_) {
				nowCount_ = 1;
			}

			switch(nowCount_) {
			//演出を実行
			case 0:
				if(!initF_) {
					centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.PON_RESET);
					initF_ = true;
				}

				bool	isCenterUI_ = centerUI_.GetCorEnd();
				if(isCenterUI_) {
					nowCount_ = 1;
				}

				break;
			//状態変更
			case 1:
				UpdateFrame(UI.MAX);
				endF_ = true;

				break;
			}

			//終了判定
			if(endF_){
				break;
			}

			//処理内容が変わったら次処理へ
			if(nowCount_ != oldCount_) {
				oldCount_ = nowCount_;
				initF_ = false;
			}
			else {
				yield return null;
			}
		}

		cor = null;
	}

	/// <summary>
	/// ユニットのボルトを消す
	/// </summary>
	IEnumerator Summon_Unit_Bolt() {
		// Same two-stage pattern, using the bottom panel's SUMMON_UNIT_BOLT animation.
		PnlBottomUI	bottomUI_ = GetPnlBottomUI();

		bool	initF_ = false;
		bool	endF_ = false;

		//state
		int		nowCount_ = 0;
		int		oldCount_ = 0;

		while(true) {
			//高速演出
			bool	error_ = (GetNowPhase() == PHASE.END) ? true : false;
			if(error_) {
				nowCount_ = 1;
			}

			switch(nowCount_) {
				//演出を実行
				case 0:
					if(!initF_) {
						bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.SUMMON_UNIT_BOLT);
						initF_ = true;
					}

					bool	isBottomUI_ = bottomUI_.GetCorEnd();
					if(isBottomUI_) {
						nowCount_ = 1;
					}

					break;
				//状態変更
				case 1:
					UpdateFrame(UI.MAX);
					endF_ = true;

					break;
			}

			//終了判定
			if(endF_){
				break;
			}

			//処理内容が変わったら次処理へ
			if(nowCount_ != oldCount_) {
				oldCount_ = nowCount_;
				initF_ = false;
			}
			else {
				yield return null;
			}
		}

		cor = null;
	}

	/// <summary>
	/// メモリセット
	/// </summary>
	IEnumerator Memory_Set() {
		// Plays the center panel's MEMORY_SET animation and waits for it; its final stage only
		// exits and does not call UpdateFrame.
		PnlCenterUI	centerUI_ = GetPnlCenterUI();

		bool	initF_ = false;
		bool	endF_ = false;

		//state
		int		nowCount_ = 0;
		int		oldCount_ = 0;

		while(true) {
			//高速演出
			bool	error_ = (GetNowPhase() == PHASE.END) ? true : false;
			if(error_) {
				nowCount_ = 1;
			}

			switch(nowCount_) {
				//最初の行動を判定
				case 0:
					if(!initF_) {
						centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.MEMORY_SET);
						initF_ = true;
					}

					bool	isCenterCor_ = centerUI_.GetCorEnd();
					if(isCenterCor_) {
						nowCount_ = 1;
					}

					break;
				//状態変更
				case 1:
					endF_ = true;

					break;
			}

			//終了判定
			if(endF_){
				break;
			}

			//処理内容が変わったら次処理へ
			if(nowCount_ != oldCount_) {
				oldCount_ = nowCount_;
				initF_ = false;
			}
			else {
				yield return null;
			}
		}

		cor = null;
	}

	/// <summary>
	/// カード破棄演出
	/// </summary>
	IEnumerator Dust_Hand() {
		// Plays the center panel's DUST_CARD animation and waits for it; like Memory_Set, it exits
		// without calling UpdateFrame.
		PnlCenterUI	centerUI_ = GetPnlCenterUI();

		bool	initF_ = false;
		bool	endF_ = false;

		//state
		int		nowCount_ = 0;
		int		oldCount_ = 0;

		while(true) {
			//高速演出
			bool	error_ = (GetNowPhase() == PHASE.END) ? true : false;
			if(error_) {
				nowCount_ = 1;
			}

			switch(nowCount_) {
				//最初の行動を判定
				case 0:
					if(!initF_) {
						centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.DUST_CARD);
						initF_ = true;
					}

					bool	isCenterCor_ = centerUI_.GetCorEnd();
					if(isCenterCor_) {
						nowCount_ = 1;
					}

					break;
				//状態変更
				case 1:
					endF_ = true;

					break;
			}

			//終了判定
			if(endF_){
				break;
			}

			//処理内容が変わったら次処理へ
			if(nowCount_ != oldCount_) {
				oldCount_ = nowCount_;
				initF_ = false;
			}
			else {
				yield return null;
			}
		}

		cor = null;
	}

	/// <summary>
	/// トリガーカード
	/// </summary>
	IEnumerator Set_Trigger() {
		// Plays the bottom panel's SET_TRIGGER animation and waits for it, exiting without calling
		// UpdateFrame.
		PnlBottomUI	bottomUI_ = GetPnlBottomUI();

		bool	initF_ = false;
		bool	endF_ = false;

		//state
		int		nowCount_ = 0;
		int		oldCount_ = 0;

		while(true) {
			//高速演出
			bool	error_ = (GetNowPhase() == PHASE.END) ? true : false;
			if(error_) {
				nowCount_ = 1;
			}

			switch(nowCount_) {
				//最初の行動を判定
				case 0:
					if(!initF_) {
						bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.SET_TRIGGER);
						initF_ = true;
					}

					bool	isBottomCor_ = bottomUI_.GetCorEnd();
					if(isBottomCor_) {
						nowCount_ = 1;
					}

					break;
				//状態変更
				case 1:
					endF_ = true;

					break;
			}

			//終了判定
			if(endF_){
				break;
			}

			//処理内容が変わったら次処理へ
			if(nowCount_ != oldCount_) {
				oldCount_ = nowCount_;
				initF_ = false;
			}
			else {
				yield return null;
			}
		}

		cor = null;
	}

	/// <summary>
	/// カード選択
	/// </summary>
	IEnumerator SelectCardStart() {
		// Switches collision to card selection; SelectCardEnd sets it back to BASE.
		CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE_SELECT_CARD);

		// The hand card detail is closed only when the selecting user is the local one.
		long	mid_ = ConnectControl.self.GetCommondList(0).GetUSERID();
		BattleData.DrawData	data_ = ConnectControl.self.GetCommondList(0) as BattleData.DrawData;

		//対象が自分なのか相手なのか
		if(ConnectControl.self.GetMiD() == mid_) {
			//カードの説明を閉じる
			SwitchUI(UI_STATE.HANDCARD_OUT);
		}

		SwitchUI(UI_STATE.SELECT_CARD_IN);

		// Yields every frame while cor is non-null and never sets cor itself.
		yield return new WaitWhile(() => { return (cor != null);});
	}

	/// <summary>
	/// カード選択
	/// </summary>
	IEnumerator SelectCardEnd() {
		PnlCenterUI	centerUI_ = GetPnlCenterUI();
		// Plays SELECT_CARD_END and waits for it before collision returns to BASE and cor is
		// cleared.
		centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.SELECT_CARD_END);

		yield return new WaitUntil(() => {return centerUI_.GetCorEnd();});

		CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE);
		cor = null;
	}

	/// <summary>
	/// カードを使わない処理
	/// </summary>
	IEnumerator NotUseCard() {
		// Only the local user's SpellData is acted on: sid, cast to int, and the selection value
		// go to SetNotUseCard, while an opponent's command just clears cor.
		long				mid_ = ConnectControl.self.GetCommondList(0).GetUSERID();
		BattleData.SpellData	data_ = ConnectControl.self.GetCommondList(0) as BattleData.SpellData;

		//対象が自分なのか相手なのか
		if(ConnectControl.self.GetMiD() == mid_) {
			SetNotUseCard((int)data_.GetSid(), data_.GetSel());
		}
		cor = null;
		yield break;
	}

	/// <summary>
	/// 何枚選択したか
	/// </summary>
	IEnumerator SpellCount() {
		// Stores the local user's selection count in spellCount; an opponent's command leaves the
		// field unchanged.
		long				mid_ = ConnectControl.self.GetCommondList(0).GetUSERID();
		BattleData.SpellData	data_ = ConnectControl.self.GetCommondList(0) as BattleData.SpellData;

		//対象が自分なのか相手なのか
		if(ConnectControl.self.GetMiD() == mid_) {
			spellCount = data_.GetSel();
		}
		cor = null;
		yield break;
	}

	/// <summary>
	/// カード能力発動
	/// </summary>
	IEnumerator Use_Ability() {
		// state_ is the acting user's status as an int; the target choice below treats 0 as the
		// user side. Stages: 0 plays DUST_CARD, 2 starts the ability effect and voice, 3 exits.
		int					state_ = (int)ConnectControl.self.GetCommondUser();
		BattleData.SpellData	data_ = ConnectControl.self.GetCommondList(0) as BattleData.SpellData;
		PnlTopUI				topUI_ = GetPnlTopUI();
		PnlCenterUI				centerUI_ = GetPnlCenterUI();
		PnlBottomUI				bottomUI_ = GetPnlBottomUI();

		bool	initF_ = false;
		bool	endF_ = false;

		//state
		int		nowCount_ = 0;
		int		oldCount_ = 0;

		EffectData	eData_ = new EffectData();
		EffectBase	eBase_ = null;

		while(true) {
			//高速演出
			bool	error_ = (GetNowPhase() == PHASE.END) ? true : false;
			if(error_) {
				nowCount_ = 2;
			}

			switch(nowCount_) {
				//最初の行動を判定
				case 0:
					if(!initF_) {
						BattleData.PCDATA	pData_ = ConnectControl.self.GetPcData((ConnectControl.STATUS)state_);
						if(pData_.GetLong(BattleData.PCDATA.LONG.USE_SELECT_CDID) == data_.GetCdid()) {
						}

						centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.DUST_CARD);
						initF_ = true;
					}

					bool	isCenterCor_ = centerUI_.GetCorEnd();
					if(isCenterCor_) {
						nowCount_ = 2;
					}

					break;
				//発動演出
				case 2:
					if(!initF_) {
						GameObject	pObj_ = topUI_.GetGameObj(PnlTopUI.GAMEOBJ_POS.BOOT_CARD_POS);
						GameObject	sObj_ = gameObject;

						// eState_ is the side opposite state_: 0 maps to ENEMY, any other value to
						// PLAYER.
						ConnectControl.STATUS	eState_ = (state_ == 0) ? ConnectControl.STATUS.ENEMY : ConnectControl.STATUS.PLAYER;

						EffectControl.EFFECTTARGET	eff_Target_ = EffectControl.EFFECTTARGET.NONE;
						bool	user_ = (state_ == 0);

						switch(data_.GetSel()) {
							//ユニットに発射
							case 0:
								// Selection 0 aims at a field unit: it looks up the sid on the
								// opposing side first, then on the acting user's own side, and
								// falls back to the enemy dummy object when neither has the card.
								BattleFieldCard	fCard_ = bottomUI_.GetCommondCard_Field((int)eState_, data_.GetSid(), true);
								fCard_ = (fCard_ == null) ? bottomUI_.GetCommondCard_Field(state_, data_.GetSid(), true) : fCard_;
								sObj_ = (fCard_ == null) ? EffectControl.self.dummy_Enemy : fCard_.gameObject;
								eff_Target_ = user_ ? EffectControl.EFFECTTARGET.ENEMY_UNIT : EffectControl.EFFECTTARGET.PLAYER_UNIT;
								break;
							//シールドに発射
							case 1:
								// Selection 1 aims at the acting user's own core and selection 2
								// at the opposing core; for state_ 0, selection 1 gives USER_CORE
								// with target PLAYER.
								sObj_ = (user_) ? bottomUI_.GetGameObj(PnlBottomUI.GAMEOBJ_POS.USER_CORE) : bottomUI_.GetGameObj(PnlBottomUI.GAMEOBJ_POS.ENEMY_CORE);
								eff_Target_ = user_ ? EffectControl.EFFECTTARGET.PLAYER : EffectControl.EFFECTTARGET.ENEMY;
								break;
							//敵シールドに発射
							case 2:
								sObj_ = (user_) ? bottomUI_.GetGameObj(PnlBottomUI.GAMEOBJ_POS.ENEMY_CORE) : bottomUI_.GetGameObj(PnlBottomUI.GAMEOBJ_POS.USER_CORE);
								eff_Target_ = user_ ? EffectControl.EFFECTTARGET.ENEMY : EffectControl.EFFECTTARGET.PLAYER;
								break;
							//ターゲット無し
							case 3:
								// Selection 3 uses this object at both ends and keeps target NONE;
								// any selection value with no case also keeps NONE, with the boot
								// card position as the source.
								pObj_ = gameObject;
								sObj_ = gameObject;

								break;
						}

						eData_ = new EffectData((TCGCommon.EFFECT_ID)data_.GetEfid(), eff_Target_, pObj_, sObj_);

						//起動演出
						eData_.SetEffectOpen(EffectControl.EFFECTOPEN.SKILL);

						eBase_ = EffectControl.self.StartEffect(eData_);
		
						//ボイスの演出
						BattleData.VOICECHECKDATA vData_ = new BattleData.VOICECHECKDATA(BattleData.VOICECHECKDATA.TIMING.ABILITY, data_.GetCdid());
						// The voice that plays is the check data returned by GetVoice_Specials.
						vData_ = ConnectControl.self.GetVoice_Specials(vData_);
						ConnectControl.self.StartVoice(vData_);

						initF_ = true;
					}

					bool	isEffectcEnd = true;

					// The stage ends when no effect was created or the effect reports GetIsEvent
					// as true; a running effect with GetIsEvent false holds stage 2.
					if(eBase_ != null && (eBase_.GetIsEvent() == false)) {
						isEffectcEnd = false;
					}

					if(isEffectcEnd) {
						nowCount_ = 3;
					}

					break;
				//状態変更
				case 3:
					endF_ = true;

					break;
			}

			//終了判定
			if(endF_){
				break;
			}

			//処理内容が変わったら次処理へ
			if(nowCount_ != oldCount_) {
				oldCount_ = nowCount_;
				initF_ = false;
			}
			else {
				yield return null;
			}
		}

		cor = null;
	}

	/// <summary>
	/// ボイスを再生するだけ
	/// </summary>
	IEnumerator Voice_Play() {
		BattleData.VoiceData	data_ = ConnectControl.self.GetCommondList(0) as BattleData.VoiceData;

		//特殊ボイスは別処理に行く
		long cdmid_ = ConnectControl.self.GetVoiceMiD(data_.GetVoiceCheckData().GetCdid());
		// One specific voice master id goes to SetSpecialVoice with only its voice value; every
		// other card plays its full check data through StartVoice.
		if(cdmid_ == 200127)
		{
			ConnectControl.self.SetSpecialVoice(data_.GetVoiceCheckData().GetVoice());
		}
		else
		{
			ConnectControl.self.StartVoice(data_.GetVoiceCheckData());
		}
		cor = null;
		yield break;
	}

	/// <summary>
	/// ルームから切断する
	/// </summary>
	IEnumerator DisConnectRoom(bool disConnectF_ = true, bool isError_ = false) {
		//シンクロ、フォトンを閉じる等の処理
		yield return StartCoroutine(photonControl.SynchroDestroy(isError_));
		// Synchro teardown finishes before Photon teardown starts, and both run even when
		// disConnectF_ is false.
		yield return StartCoroutine(photonControl.PhotonDestroy(isError_));

		//ルームを終了する
		if(disConnectF_ && PhotonNetwork.connected == true) {
			// Disconnects only when asked and still connected, then polls each frame until
			// PhotonNetwork.connected turns false; this wait has no timeout.
			PhotonNetwork.Disconnect();
			while(true) {
				if(PhotonNetwork.connected == false) {
					break;
				}
				yield return null;
			}
		}
	}
}
