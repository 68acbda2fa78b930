/*
 * Plays the board side of each battle command. SwitchCor starts one coroutine per command, and
 * each coroutine reads the side from ConnectControl.self.GetCommondUser and its payload from
 * GetCommondList(0). It then finds or creates the card object, drives the card's own coroutine
 * through SwitchCor, and polls GetCorEnd once per frame until the card is done. Afterwards it
 * relays out the field, refreshes frames and may start a voice. Every command coroutine except
 * Turn_End sets cor to null as its final step.
 */
using UnityEngine;
using System.Collections;
public partial class PnlBottomUI : MonoBehaviour {

	/// <summary>
	/// アップデートに吸われてしまうため区別
	/// </summary>
	/// <param name="cmd_">コマンド</param>
	public void SwitchCor(BottomUI_CMD cmd_){
		// Each case stores the started coroutine in cor and replaces any earlier reference; a
		// command started before the previous one finishes runs alongside it.
		TCGCommon.BattleDebugLog ("PnlButtomUI::" + cmd_.ToString ());
		switch (cmd_) {
		// ユニット召喚
		case BottomUI_CMD.SUMMON_UNIT:
			cor = StartCoroutine (SummonUnit ());
			break;
		// ユニット合体
		case BottomUI_CMD.SUMMON_UNIT_TRS:
			cor = StartCoroutine (SummonUnit_Trs ());
			break;
		// スロットル
		case BottomUI_CMD.ROB_UNIT:
			cor = StartCoroutine (Rob_Unit ());
			break;
		// 攻撃力上昇
		case BottomUI_CMD.ATTACK_CHARGE: 
			cor = StartCoroutine (AttackCharge ());
			break;
		// アビリティチャージ
		case BottomUI_CMD.ABILITY_CHARGE:
			cor = StartCoroutine (AbilityCharge ());
			break;
			// ユニット攻撃
		case BottomUI_CMD.ATTACK_UNIT:
			cor = StartCoroutine (AttackUnit ());
			break;
			// ダメージ
		case BottomUI_CMD.DAMAGE_UNIT:
			cor = StartCoroutine (DamegeUnit());
			break;
		// 回復
		case BottomUI_CMD.RECOVER_UNIT:
			cor = StartCoroutine (Recover_Unit());
			break;
		// トラップ設置
		case BottomUI_CMD.SET_TRAP:
			cor = StartCoroutine (Set_Trap());
			break;
		case BottomUI_CMD.SET_TRAP_OS:
			cor = StartCoroutine (Set_Trap_Os());
			break;
		// スキル発動
		case BottomUI_CMD.BOOT_SKILL:
			cor = StartCoroutine (Boot_Skill());
			break;
		// ユニット起動チャージ
		case BottomUI_CMD.BOOT_UNIT_CHARGE:
			cor = StartCoroutine (Boot_Unit_Charge());
			break;
		// トラップ起動
		case BottomUI_CMD.BOOT_TRAP:
			cor = StartCoroutine (Boot_Trap());
			break;
			// トリガー発動
		case BottomUI_CMD.BOOT_TRIGGER:
			cor = StartCoroutine (Boot_Trigger());
			break;
		// ユニット破棄
		case BottomUI_CMD.DUST_UNIT:
			cor = StartCoroutine (DustUnit ());
			break;
		// 手札に戻る
		case BottomUI_CMD.BACK_HAND:
			cor = StartCoroutine (BackHand ());
			break;
			// トラップ破棄
		case BottomUI_CMD.DUST_TRAP:
			cor = StartCoroutine (Dust_Trap ());
			break;
		// ステータスボーナス
		case BottomUI_CMD.STATUS_BONUS:
			cor = StartCoroutine (Status_Bonus ());
			break;
		// ステータス変更
		case BottomUI_CMD.STATUS_CHANGE:
			cor = StartCoroutine (Status_Change ());
			break;
		// ステータス変更初期化
		case BottomUI_CMD.STATUS_RESET:
			cor = StartCoroutine (Status_Reset ());
			break;
		// こーキード追加
		case BottomUI_CMD.KEY_ADD:
			cor = StartCoroutine (Keyword_Add ());
			break;
		// こーキード剥奪
		case BottomUI_CMD.KEY_REM:
			cor = StartCoroutine (Keyword_Rem ());
			break;
		// 破棄されたユニットの蘇生
		case BottomUI_CMD.REVIVE_UNIT:
			cor = StartCoroutine (Revive_Unit ());
			break;
		case BottomUI_CMD.TRAP_COUNT:
			cor = StartCoroutine (Trap_Count());
			break;
		case BottomUI_CMD.TURN_END:
			// Turn_End is started without being stored in cor and does not clear cor, so it has no
			// effect on GetCorEnd.
			StartCoroutine (Turn_End ());
			break;
		// エラーが返ってきた
		case BottomUI_CMD.ERROR_CMD:
			cor = StartCoroutine (Error_Cmd());
			break;
		// ユニット起動チャージ解除
		case BottomUI_CMD.RESET_UNIT_CHARGE:
			cor = StartCoroutine (Reset_Unit_Charge());
			break;
		// ユニット召喚（オーバーブースト）
			case BottomUI_CMD.SUMMON_UNIT_BOLT:
			cor = StartCoroutine (SummonUnit_Bolt());
			break;
		case BottomUI_CMD.SET_TRIGGER:
			cor = StartCoroutine (Set_Trigger());
			break;
		// ユニットを山札に戻す
		case BottomUI_CMD.UNIT_BACK_DECK:
			cor = StartCoroutine (UnitBackDeck ());
			break;
		}
	}

	/// <summary>
	/// True when cor holds no coroutine; the command coroutines set it to null on their final step.
	/// </summary>
	public bool GetCorEnd(){
		return (cor == null);
	}

	/// <summary>
	/// ユニット召喚
	/// </summary>
	private IEnumerator SummonUnit(){
		// Side of the command's user as an int; 0 selects userField in every helper below.
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.SummonData data_ = (BattleData.SummonData)ConnectControl.self.GetCommondList (0);
		BattleData.CARDDATA cData_ 	= ConnectControl.self.GetBaseCardData (data_.GetCdid ());
		// Passing the command lets CreateCard reinitialize a CONNECT_WAIT card already on the
		// field for this card id instead of taking a new slot.
		GameObject unitObj_ = CreateCard ((ConnectControl.STATUS)state_, cData_, data_.GetAtk (), data_.GetSummon().GetPos(), data_.GetAtkSt(), data_.GetCommond ());
		BattleFieldCard fieldCard_ = unitObj_.GetComponent<BattleFieldCard> ();

		// このターンの最初の召喚であった場合、オーバーヒートフラグをたたせます。
		if (data_.GetOh () == 1) {
			uiCotrol.GetPnlCenterUI().CheckOverHeat((ConnectControl.STATUS)state_);
		}

		if (fieldCard_ != null) {
			// スケール変更
			UpdateFieldCard (state_);
			// SUMMON starts after compaction has updated fieldCardNum, which GetFieldCardPos uses
			// to space the cards.
			fieldCard_.SwitchCor (UIControl.FIELDCARD_STATE.SUMMON);
			// Z変更
			GameObject[] field_ 		= (state_ == (int)ConnectControl.STATUS.PLAYER) ? userField : enemyField;
			// The new card is passed as fCard_, so only the other cards get UI_MOVE_LOCAL and the
			// new card's SUMMON animation is not replaced.
			UpdateFieldPos(state_, UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL, unitObj_.GetComponent<BattleFieldCard>());
			// Polls the card's own coroutine once per frame until it reports finished.
			while (true) {
				if (fieldCard_.GetCorEnd ()) {
					break;
				}
				yield return null;
			}
			// なぜか守護者の処理がはぶかれてしまうため発動
			fieldCard_.SwitchCor (UIControl.FIELDCARD_STATE.TUTORIAL_03);
			while (true) {
				if (fieldCard_.GetCorEnd ()) {
					break;
				}
				yield return null;
			}

			// The voice is chosen after the animations; GetVoice_Specials can replace the check
			// data before StartVoice plays it.
			BattleData.VOICECHECKDATA vData_ = new BattleData.VOICECHECKDATA (BattleData.VOICECHECKDATA.TIMING.SUMMON_END, data_.GetCdid ());
			vData_ = ConnectControl.self.GetVoice_Specials (vData_);
			ConnectControl.self.StartVoice (vData_);
		}
		// Frames are refreshed through UIControl even when no BattleFieldCard component was found.
		uiCotrol.UpdateFrame (UIControl.UI.BOTTOM, (ConnectControl.STATUS)state_);
		cor = null;
		yield break;
	}

	/// <summary>
	/// 合体召喚
	/// </summary>
	/// <returns>The unit trs.</returns>
	private IEnumerator SummonUnit_Trs(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.SummonData data_ = (BattleData.SummonData)ConnectControl.self.GetCommondList (0);
		// The base card named by Bs_Cdid is transformed in place. When it is not on the field,
		// nothing animates and only the frame refresh runs.
		BattleFieldCard fieldCard_ 	= GetCommondCard_Field (state_, data_.GetBs_Cdid(), true);

		if (fieldCard_ != null) {
			// The base card's slot is read before DUST_SUMMON_TRS runs.
			int bs_Cdid_SummonPos_ = fieldCard_.GetLeftNum ();
			fieldCard_.SwitchCor (UIControl.FIELDCARD_STATE.DUST_SUMMON_TRS);
			while(true){
				if (fieldCard_.GetCorEnd ()) {
					break;
				}
				yield return null;
			}
				
			// カード情報更新
			BattleData.SummonData 		sData_			= (BattleData.SummonData)ConnectControl.self.GetCommondList (0);
			// Both branches yield the saved slot: saved 2 with server 4 gives 2, and saved 2 with
			// server 2 gives 2.
			bs_Cdid_SummonPos_ 							= (sData_.GetPos () != bs_Cdid_SummonPos_) ? bs_Cdid_SummonPos_ : sData_.GetPos ();
			BattleData.CARDDATA 		newData_		= ConnectControl.self.GetBaseCardData (sData_.GetCdid ());
			BattleData.BATTLECARDDATA 	newBattleData_	= new BattleData.BATTLECARDDATA (sData_.GetUSERID (), sData_.GetAtk (), sData_.GetAtkSt (), bs_Cdid_SummonPos_, false, 0, BattleData.BATTLECARDDATA.PLACESTATE.FIELD, 0, 0);
			// The same object is reinitialized with the new card's data instead of being destroyed
			// and replaced by another.
			fieldCard_.Init (uiCotrol, gameObject.GetComponent<PnlBottomUI>(), newData_, newBattleData_, true);

			fieldCard_.SwitchCor (UIControl.FIELDCARD_STATE.SUMMON_TRS);
			while(true){
				if (fieldCard_.GetCorEnd ()) {
					break;
				}
				yield return null;
			}

			// なぜか守護者の処理がはぶかれてしまうため発動
			fieldCard_.SwitchCor (UIControl.FIELDCARD_STATE.TUTORIAL_03);
			while (true) {
				if (fieldCard_.GetCorEnd ()) {
					break;
				}
				yield return null;
			}

			// The voice uses the cdid from data_, which was read before the waits, not the one
			// from sData_.
			BattleData.VOICECHECKDATA vData_ = new BattleData.VOICECHECKDATA (BattleData.VOICECHECKDATA.TIMING.SUMMON_END, data_.GetCdid ());
			vData_ = ConnectControl.self.GetVoice_Specials (vData_);
			ConnectControl.self.StartVoice (vData_);
		}
		uiCotrol.UpdateFrame (UIControl.UI.BOTTOM, (ConnectControl.STATUS)state_);
		cor = null;
		yield break;
	}

	/// <summary>
	/// スロットルライド
	/// </summary>
	/// <returns>The unit_.</returns>
	private IEnumerator Rob_Unit(){

		//ユーザー判別
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		// The robbed card sits on the other side, so this is the opposite index.
		int enemyState_ = (state_ == 0) ? 1 : 0;
		BattleData.SummonData data_ = (BattleData.SummonData)ConnectControl.self.GetCommondList (0);
		BattleData.CARDDATA cData_ = ConnectControl.self.GetCardData (data_.GetCdid());
		BattleData.CARDDATA robData_ = ConnectControl.self.GetCardData (data_.GetBs_Cdid());
		// COMMOND.MAX skips CreateCard's reuse branches; the charge count is carried over from the
		// robbed card's data.
		GameObject unitObj_ = CreateCard ((ConnectControl.STATUS)state_, cData_, data_.GetAtk (), data_.GetSummon().GetPos(), data_.GetAtkSt(), ConnectControl.COMMOND.MAX, robData_.GetChargeCount());
		BattleFieldCard robFieldCard_ = unitObj_.GetComponent<BattleFieldCard> ();

		// スケール変更
		UpdateFieldCard (state_);
		robFieldCard_.SwitchCor (UIControl.FIELDCARD_STATE.ROB_UNIT);
		// Z変更
		GameObject[] field_ 		= (state_ == 0) ? userField : enemyField;
		GameObject[] enemyField_ 	= (state_ == 0) ? enemyField : userField;
		// Looks up the robbed card on the opposing field by its base cdid.
		BattleFieldCard fieldCard_ = GetCommondCard_Field(enemyState_ , data_.GetBs_Cdid(), true);
		if ( fieldCard_ != null) {
			fieldCard_.SwitchCor (UIControl.FIELDCARD_STATE.DEPRIVED_UNIT);
		}

		// Both sides are compacted and moved, and no card is passed as fCard_ here.
		UpdateFieldPos (state_, UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL);
		UpdateFieldCard (enemyState_);
		UpdateFieldPos (enemyState_, UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL);

		// Waits only on the new card, not on the robbed card's DEPRIVED_UNIT animation.
		while(true){
			if (robFieldCard_.GetCorEnd ()) {
				break;
			}
			yield return null;
		}
		uiCotrol.UpdateFrame (UIControl.UI.BOTTOM, ConnectControl.STATUS.MAX);
		// cor is cleared before the two voices start.
		cor = null;

		// The robbed card's ROB_END voice starts first, followed by the new card's SUMMON_END
		// voice.
		BattleData.VOICECHECKDATA vData_01 = new BattleData.VOICECHECKDATA (BattleData.VOICECHECKDATA.TIMING.ROB_END, data_.GetBs_Cdid ());
		vData_01 = ConnectControl.self.GetVoice_Specials (vData_01);
		ConnectControl.self.StartVoice (vData_01);

		BattleData.VOICECHECKDATA vData_ = new BattleData.VOICECHECKDATA (BattleData.VOICECHECKDATA.TIMING.SUMMON_END, data_.GetCdid ());
		vData_ = ConnectControl.self.GetVoice_Specials (vData_);
		ConnectControl.self.StartVoice (vData_);
		yield break;
	}

	/// <summary>
	/// 攻撃力チャージ
	/// </summary>
	/// <returns>The charge.</returns>
	private IEnumerator AttackCharge(){
		BattleData.AttckChargeData data_ = (BattleData.AttckChargeData)ConnectControl.self.GetCommondList (0);
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		GameObject[] field_ 		= (state_ == 0) ? userField : enemyField;
		int[] atk_					= data_.GetAttack ();
		int[] atk_St_				= data_.GetAtk_St ();
		long[] cdid_				= data_.GetCdid ();
		BattleFieldCard lastCard_	= null;
		// The three arrays are parallel and indexed together, so GetAtk_St and GetCdid must be at
		// least as long as GetAttack.
		for (int i = 0; i < atk_.Length; i++) {
			BattleFieldCard fieldCard_ = GetCommondCard_Field (state_, cdid_ [i], true);
			if (fieldCard_ != null) {
				// The attack value is set with ATKSTATE.RESET here, whereas AttackUnit uses
				// ADD_BASE.
				fieldCard_.SetAtk (atk_ [i], BattleData.BATTLECARDDATA.ATKSTATE.RESET);
				fieldCard_.SetAtk_St (atk_St_[i]);
				fieldCard_.SwitchCor (UIControl.FIELDCARD_STATE.ATTACK_CHARGE);
				lastCard_ = fieldCard_;
			}
		}

		// Only the last card found is waited on. When no cdid matched, lastCard_ stays null and
		// the loop exits at once.
		while (true) {
			if (lastCard_ == null) {
				break;
			}
			if (lastCard_.GetCorEnd ()) {
				break;
			}
			yield return null;
		}
		// This is the panel's own UpdateFrame (guardian count and frame textures), not
		// uiCotrol.UpdateFrame.
		UpdateFrame (state_);
		cor = null;
		yield break;
	}

	/// <summary>
	/// 能力チャージ
	/// </summary>
	/// <returns>The charge.</returns>
	private IEnumerator AbilityCharge(){
		BattleData.AbilityChargeData data_ = (BattleData.AbilityChargeData)ConnectControl.self.GetCommondList (0);
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		GameObject[] field_ 		= (state_ == 0) ? userField : enemyField;
		int[] ability_count_		= data_.GetAbilityCount ();
		long[] cdid_				= data_.GetCdid ();
		BattleFieldCard lastCard_	= null;
		// Same pattern as AttackCharge, with GetCdid parallel to the ability counts and only the
		// last matched card waited on.
		for (int i = 0; i < ability_count_.Length; i++) {
			BattleFieldCard fieldCard_ = GetCommondCard_Field (state_, cdid_ [i], true);
			if (fieldCard_ != null) {
				fieldCard_.SetAbilityCount (ability_count_ [i]);
				fieldCard_.SwitchCor (UIControl.FIELDCARD_STATE.ABILITY_CHARGE);
				lastCard_ = fieldCard_;
			}
		}

		while (true) {
			if (lastCard_ == null) {
				break;
			}
			if (lastCard_.GetCorEnd ()) {
				break;
			}
			yield return null;
		}
		UpdateFrame (state_);
		cor = null;
		yield break;
	}

	/// <summary>
	/// ユニット攻撃。アニメーション
	/// </summary>
	private IEnumerator AttackUnit(){
		BattleData.AttackData data_ 		= (BattleData.AttackData)ConnectControl.self.GetCommondList (0);
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleFieldCard card_ 	= GetCommondCard_Field (state_, data_.GetCdid(), true);
		if (card_ != null) {
			// The attacker is stored for GetFieldCardPos, which reads battleObj_ for the
			// ATTACK_UNIT and ATTACK_USER positions, and for UpdateBackCard.
			battleObj_[0] = card_;
			card_.SetAtk (data_.GetAtk (), BattleData.BATTLECARDDATA.ATKSTATE.ADD_BASE);
		}
		// GetSel picks the target, either a unit on the other side or one of the two players; both
		// player targets run the same ATTACK_USER state.
		switch ((BattleData.AttackData.TARGET)data_.GetSel ()) {
		case BattleData.AttackData.TARGET.UNIT:
			int newState_ = (state_ == 0) ? 1 : 0;
			BattleFieldCard eCard_ 	= null;
			// The target unit is looked up on the opposite side by its sid.
			eCard_ = GetCommondCard_Field (newState_, data_.GetSid (), true);
			if (eCard_ != null) {
				battleObj_ [1] = eCard_;
			}
			battleObj_[0].SwitchCor (UIControl.FIELDCARD_STATE.ATTACK_UNIT);
			break;
		case BattleData.AttackData.TARGET.PLAYER:
			battleObj_[0].SwitchCor (UIControl.FIELDCARD_STATE.ATTACK_USER);
			break;
		case BattleData.AttackData.TARGET.ENEMY:
			battleObj_[0].SwitchCor (UIControl.FIELDCARD_STATE.ATTACK_USER);
			break;
		}

		// The wait polls card_, the attacker found above.
		while (true) {
			bool isF_ = card_.GetCorEnd ();
			if (isF_) {
				break;
			}
			yield return null;
		}
		cor = null;

		yield break;
	}

	/// <summary>
	/// ダメージ
	/// </summary>
	private IEnumerator DamegeUnit(){
		BattleData.DamageData data_ 		= (BattleData.DamageData)ConnectControl.self.GetCommondList (0);
		BattleFieldCard card_ = null;
		int state_ = (int)ConnectControl.self.GetCommondUser();
		GameObject userCore_ = wgtUserCore [state_];
		// The damaged unit is looked up on the command user's side.
		card_ = GetCommondCard_Field (state_, data_.GetCdid(), true);
		if (card_ != null) {
			card_.SwitchCor (UIControl.FIELDCARD_STATE.DAMAGE_UNIT);
			while (true) {
				if (card_.GetCorEnd ()) {
					break;
				}
				yield return null;
			}
		}

		// ダメージ発動時のディレイ
		float waitTime_ = EffectControl.self.GetDamageWaitTime (data_);
		// EffectControl supplies the delay for this damage data, and a value of 0 skips the wait.
		if (waitTime_ != 0) {
			yield return new WaitForSeconds (waitTime_);
		}

		// ダメージ時のコール
		// 演出終了まで待たないため
		BattleData.VOICECHECKDATA cData_ = new BattleData.VOICECHECKDATA (BattleData.VOICECHECKDATA.TIMING.DAMAGE_END, 0);
		// Count and maximum are copied so GetVoice_Specials can choose a voice from them.
		cData_.SetCount (data_.GetCount ());
		cData_.SetCountMax (data_.GetCountMax ());
		cData_ = ConnectControl.self.GetVoice_Specials (cData_);
		// VOICE.MAX means no voice was chosen; the extra 0.5 second wait is added only when a
		// voice plays.
		if (cData_.GetVoice () != DownLoadManager.VOICE.MAX) {
			ConnectControl.self.StartVoice (cData_);
			yield return new WaitForSeconds (0.5f);
		}

		cor = null;
		yield break;
	}

	/// <summary>
	/// 回復
	/// </summary>
	/// <returns>The unit.</returns>
	private IEnumerator Recover_Unit(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.RecoverData rData_ = (BattleData.RecoverData)ConnectControl.self.GetCommondList (0);
		BattleFieldCard field_ = GetCommondCard_Field (state_, rData_.GetCdid(), true);
		if (field_ != null) {
			// The recover animation is started but not waited on.
			field_.SwitchCor (UIControl.FIELDCARD_STATE.STATUS_RECOVER);
		}
		cor = null;
		yield break;
	}
	
	/// <summary>
	/// トラップ設置
	/// </summary>
	private IEnumerator Set_Trap(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.TrapData tData_ = (BattleData.TrapData)ConnectControl.self.GetCommondList (0);
		BattleData.CARDDATA cData_ = ConnectControl.self.GetBaseCardData (tData_.GetCdid ());
		// CreateTrapCard picks the side from the command user, not from the USERID passed here.
		GameObject trapObj_ = CreateTrapCard (tData_.GetUSERID (), cData_, tData_);
		if (trapObj_ != null) {
			BattleTrapCard trapCard_ = trapObj_.GetComponent<BattleTrapCard> ();
			trapCard_.SwitchCor (UIControl.TRAPCARD_STATE.SET_TRAP);
			// The effect starts and ends on the trap object itself, and the returned EffectBase is
			// not waited on.
			EffectData eData_ = new EffectData ((TCGCommon.EFFECT_ID)(int)tData_.GetEfid (), EffectControl.EFFECTTARGET.ENEMY_UNIT, trapCard_.gameObject, trapCard_.gameObject);
			EffectBase eBase_ = EffectControl.self.StartEffect (eData_, true);
		}
		// Recounts the side's trap slots after the new card is placed.
		UpdateTrapCard (state_);
		cor = null;
		yield break;
	}

	/// <summary>
	/// トラップ設置
	/// </summary>
	private IEnumerator Set_Trap_Os(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.TrapData tData_ = (BattleData.TrapData)ConnectControl.self.GetCommondList (0);
		BattleData.CARDDATA cData_ = ConnectControl.self.GetBaseCardData (tData_.GetCdid ());
		// Same as Set_Trap, but without starting the trap effect.
		GameObject trapObj_ = CreateTrapCard (tData_.GetUSERID (), cData_, tData_);
		if (trapObj_ != null) {
			BattleTrapCard trapCard_ = trapObj_.GetComponent<BattleTrapCard> ();
			trapCard_.SwitchCor (UIControl.TRAPCARD_STATE.SET_TRAP);
		}
		UpdateTrapCard (state_);
		cor = null;
		yield break;
	}

	/// <summary>
	/// スキル起動
	/// </summary>
	private IEnumerator Boot_Skill(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.SkillData sData = (BattleData.SkillData)ConnectControl.self.GetCommondList (0);
		BattleFieldCard field_ = GetCommondCard_Field (state_, sData.GetCdid(), true);
		// When no in-use card matches, the lookup is repeated with useF_ false so that a card in
		// any use state is accepted.
		field_ = (field_ == null) ? GetCommondCard_Field (state_, sData.GetCdid(), false) : field_;
		EffectData eData_ = new EffectData ();
		EffectBase base_ = null;
		if (field_ != null) {

			BattleData.VOICECHECKDATA cData_ = new BattleData.VOICECHECKDATA (BattleData.VOICECHECKDATA.TIMING.SKILL, field_.GetCdid ());
			cData_ = ConnectControl.self.GetVoice_Specials (cData_);
			ConnectControl.self.StartVoice (cData_);

			// field_ is non-null in this branch, so both end points start at the card's object;
			// the switch below moves them for two effect ids.
			GameObject startObj_ = (field_ == null) ? this.gameObject : field_.gameObject;
			GameObject endObj_ = (field_ == null) ? this.gameObject : field_.gameObject;

			EffectControl.EFFECTTARGET target_ = (state_ == 0) ? EffectControl.EFFECTTARGET.PLAYER : EffectControl.EFFECTTARGET.ENEMY;
			switch ((TCGCommon.EFFECT_ID)(int)sData.GetEfid ()) {
			// ゲームチェンジャー
			case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_037:
				// For this effect id, the effect ends at the acting side's dust holder in the
				// center panel.
				PnlCenterUI pnlCenterUI_ = uiCotrol.GetPnlCenterUI ();
				if (target_ == EffectControl.EFFECTTARGET.PLAYER) {
					endObj_ = pnlCenterUI_.GetGameObj (PnlCenterUI.OBJ_POS.DUSTCRADHOLDER_PLAYER);
				} else {
					endObj_ = pnlCenterUI_.GetGameObj (PnlCenterUI.OBJ_POS.DUSTCRADHOLDER_ENEMY);
				}
				break;
			// インストール
			case TCGCommon.EFFECT_ID.STATUS_022:
				// For this effect id, the effect runs from the side's memory frame to its soul
				// frame instead of from the card.
				PnlCenterUI pnl_ = uiCotrol.GetPnlCenterUI ();
				if (target_ == EffectControl.EFFECTTARGET.PLAYER) {
					startObj_ = pnl_.GetGameObj (PnlCenterUI.OBJ_POS.MEMORY_FRAME_PLAYER);
					endObj_ = pnl_.GetGameObj (PnlCenterUI.OBJ_POS.SOUL_FRAME_PLAYER);
				} else {
					startObj_ = pnl_.GetGameObj (PnlCenterUI.OBJ_POS.MEMORY_FRAME_ENEMY);
					endObj_ = pnl_.GetGameObj (PnlCenterUI.OBJ_POS.SOUL_FRAME_ENEMY);
				}
				break;
			}

			// Built with the possibly adjusted end points and marked as a skill effect before it
			// starts.
			eData_ = new EffectData ((TCGCommon.EFFECT_ID)(int)sData.GetEfid (), target_, startObj_, endObj_);
			eData_.SetEffectOpen (EffectControl.EFFECTOPEN.SKILL);
			base_ = EffectControl.self.StartEffect (eData_, true);
			// Waits until the effect reports its event or StartEffect returned null; the SKILL_END
			// voice follows.
			while (true) {
				if(base_ == null || base_.GetIsEvent()) {
					break;
				}
				yield return null;
			}

			cData_ = new BattleData.VOICECHECKDATA (BattleData.VOICECHECKDATA.TIMING.SKILL_END, field_.GetCdid ());
			cData_ = ConnectControl.self.GetVoice_Specials (cData_);
			ConnectControl.self.StartVoice (cData_);
		}
		cor = null;
		yield break;
	}

	/// <summary>
	/// ユニット起動チャージ
	/// </summary>
	private IEnumerator Boot_Unit_Charge(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.SkillData sData = (BattleData.SkillData)ConnectControl.self.GetCommondList (0);
		BattleFieldCard field_ = GetCommondCard_Field (state_, sData.GetCdid(), true);
		if (field_ != null) {
			field_.SwitchCor (UIControl.FIELDCARD_STATE.BOOT_UNIT_CHARGE);
			while (true) {
				if (field_.GetCorEnd ()) {
					break;
				}	
				yield return null;
			}
		} 
		cor = null;
		yield break;
	}

	/// <summary>
	/// トラップ起動
	/// </summary>
	private IEnumerator Boot_Trap(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.TrapData tData_ = (BattleData.TrapData)ConnectControl.self.GetCommondList (0);
		BattleData.CARDDATA cData_ = ConnectControl.self.GetBaseCardData (tData_.GetCdid ());
		// Traps are looked up by card id among in-use trap slots only.
		BattleTrapCard trapCard_ = GetCommondCard_Trap(state_, tData_.GetCdid());
		if (trapCard_ != null) {
			trapCard_.SwitchCor (UIControl.TRAPCARD_STATE.BOOT_TRAP);
			while (true) {
				if(trapCard_.GetCorEnd()){
					break;
				}
				yield return null;
			}
		} 
		// Recounts the trap slots after the boot animation ends.
		UpdateTrapCard (state_);
		cor = null;
		yield break;
	}

	/// <summary>
	/// トリガー起動
	/// </summary>
	private IEnumerator Boot_Trigger(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.SkillData sData = (BattleData.SkillData)ConnectControl.self.GetCommondList (0);
		BattleFieldCard field_ = GetCommondCard_Field (state_, sData.GetCdid(), true);
		if (field_ != null) {
			// The TRIGGER voice starts before the animation, not after it.
			BattleData.VOICECHECKDATA cData_ = new BattleData.VOICECHECKDATA (BattleData.VOICECHECKDATA.TIMING.TRIGGER, field_.GetCdid ());
			cData_ = ConnectControl.self.GetVoice_Specials (cData_);
			ConnectControl.self.StartVoice (cData_);
			field_.SwitchCor (UIControl.FIELDCARD_STATE.BOOT_TRIGGER);
			while (true) {
				if(field_.GetCorEnd()){
					break;
				}
				yield return null;
			}
		} 
		cor = null;
		yield break;
	}

	/// <summary>
	/// トラップ破棄
	/// </summary>
	private IEnumerator Dust_Trap(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.TrapData tData_ = (BattleData.TrapData)ConnectControl.self.GetCommondList (0);
		BattleData.CARDDATA cData_ = ConnectControl.self.GetBaseCardData (tData_.GetCdid ());
		BattleTrapCard trapCard_ = GetCommondCard_Trap(state_, tData_.GetCdid());
		if (trapCard_ != null) {
			// Same flow as Boot_Trap, but with DUST_TRAP.
			trapCard_.SwitchCor (UIControl.TRAPCARD_STATE.DUST_TRAP);
			while (true) {
				if(trapCard_.GetCorEnd()){
					break;
				}
				yield return null;
			}
		} 
		UpdateTrapCard (state_);
		cor = null;
		yield break;
	}

	/// <summary>
	/// ユニット破棄
	/// </summary>
	private IEnumerator DustUnit(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		int estate_ = (state_ == 0) ? 1 : 0;
		BattleData.DustData data_ = (BattleData.DustData)ConnectControl.self.GetCommondList (0);
		BattleFieldCard card_ = null;
		GameObject[] field_ 		= (state_ == 0) ? userField : enemyField;
		card_ = GetCommondCard_Field (state_, data_.GetCdid(), true);
		if (card_ != null) {
			card_.SwitchCor (UIControl.FIELDCARD_STATE.DUST_UNIT);
			// Relayout and frame refresh of both sides run only when
			// GetCommondData(COMMOND.DUST_UNIT, false) returns false. Otherwise only the dust
			// animation starts, the field is not compacted here, and nothing is waited on.
			if (!ConnectControl.self.GetCommondData (ConnectControl.COMMOND.DUST_UNIT, false)) {
				UpdateFieldCard (state_);
				UpdateFieldPos (state_, UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL);
				UpdateFrame (state_);
				UpdateFieldCard (estate_);
				UpdateFieldPos (estate_, UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL);
				UpdateFrame (estate_);
			}
		}
		cor = null;
		yield break;
	}

	/// <summary>
	/// 手札に戻る
	/// </summary>
	private IEnumerator BackHand(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.DrawData data_ = (BattleData.DrawData)ConnectControl.self.GetCommondList (0);
		BattleFieldCard card_ = null;
		GameObject[] field_ 		= (state_ == 0) ? userField : enemyField;
		// Cards returning to hand and cards being discarded both receive DUST_UNIT.
		long[] handCard_ = data_.GetHandCdid ();
		long[] dustCard_ = data_.GetDustCdid ();
		// 手札に戻すカードを末尾に配置する
		for (int i = 0; i < handCard_.Length; i++) {
			card_ = GetCommondCard_Field (state_, handCard_ [i], true);
			if (card_ != null) {
				card_.SwitchCor (UIControl.FIELDCARD_STATE.DUST_UNIT);
			}
		}
		// 破棄するカードを末尾に配置する
		for (int i = 0; i < dustCard_.Length; i++) {
			card_ = GetCommondCard_Field (state_, dustCard_ [i], true);
			if (card_ != null) {
				card_.SwitchCor (UIControl.FIELDCARD_STATE.DUST_UNIT);
			}	
		}
		// The field is compacted once after both loops rather than once per card.
		UpdateFieldCard (state_);
		UpdateFieldPos (state_, UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL);
		UpdateFrame (state_);
		cor = null;
		yield break;
	}

	/// <summary>
	/// ユニットを山札に戻す
	/// </summary>
	/// <returns>The back deck.</returns>
	private IEnumerator UnitBackDeck(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.DrawData data_ = (BattleData.DrawData)ConnectControl.self.GetCommondList (0);
		BattleFieldCard card_ = null;
		GameObject[] field_ 		= (state_ == 0) ? userField : enemyField;
		long[] dustCard_ = data_.GetDustCdid ();
		// 破棄するカードを末尾に配置する
		for (int i = 0; i < dustCard_.Length; i++) {
			card_ = GetCommondCard_Field (state_, dustCard_ [i], true);
			if (card_ != null) {
				// Each returning card id is passed to ConnectControl.SetDetialList before its
				// DUST_UNIT animation starts.
				ConnectControl.self.SetDetialList (dustCard_ [i]);
				card_.SwitchCor (UIControl.FIELDCARD_STATE.DUST_UNIT);
			}
		}
		UpdateFieldCard (state_);
		UpdateFieldPos (state_, UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL);
		UpdateFrame (state_);
		cor = null;
		yield break;
	}

	/// <summary>
	/// ステータスボーナス++ ステータス変更 ==
	/// </summary>
	/// <returns>The bonus.</returns>
	private IEnumerator Status_Bonus(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.StatusBonusData data_ = (BattleData.StatusBonusData)ConnectControl.self.GetCommondList (0);
		BattleFieldCard card_ = null;
		card_ = GetCommondCard_Field (state_, data_.GetCdid(), true);
		if (card_ != null) {
			card_.SwitchCor (UIControl.FIELDCARD_STATE.STATUS_BOUNUS);
		}

		// The one-frame yield lets StartCoroutine return and SwitchCor store cor before this
		// coroutine sets cor to null on the next frame.
		yield return null;
		cor = null;
		yield break;
	}

	private IEnumerator Status_Change(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.StatusChangeData data_ = (BattleData.StatusChangeData)ConnectControl.self.GetCommondList (0);
		BattleFieldCard card_ = null;
		card_ = GetCommondCard_Field (state_, data_.GetCdid(), true);
		if (card_ != null) {
			card_.SwitchCor (UIControl.FIELDCARD_STATE.STATUS_CHANGE);
		}

		yield return null;
		cor = null;
		yield break;
	}

	private IEnumerator Status_Reset(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.StatusResetData data_ = (BattleData.StatusResetData)ConnectControl.self.GetCommondList (0);
		// The card id comes from the nested reset entry rather than from the command itself.
		BattleData.StatusResetData.Reset rData_ = data_.GetResetData ();
		BattleFieldCard card_ = null;
		card_ = GetCommondCard_Field (state_, rData_.GetCdid(), true);
		if (card_ != null) {
			card_.SwitchCor (UIControl.FIELDCARD_STATE.STATUS_RESET);
		}

		UpdateFrame (state_);

		yield return null;
		cor = null;
		yield break;
	}
	/// <summary>
	/// キーワードスキル付与、剝奪
	/// </summary>
	private IEnumerator Keyword_Add(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.StatusBonusData data_ = (BattleData.StatusBonusData)ConnectControl.self.GetCommondList (0);
		BattleFieldCard card_ = null;
		card_ = GetCommondCard_Field (state_, data_.GetCdid(), true);
		if (card_ != null) {
			card_.SwitchCor (UIControl.FIELDCARD_STATE.KEYWORD_ADD);
			while (true) {
				if (card_.GetCorEnd () ) {
					break;
				}
				yield return null;
			}

			// The KEY_ADD_END voice starts only after the keyword animation finishes; Keyword_Rem
			// plays no voice.
			BattleData.VOICECHECKDATA vData_ = new BattleData.VOICECHECKDATA (BattleData.VOICECHECKDATA.TIMING.KEY_ADD_END, data_.GetCdid ());
			vData_ = ConnectControl.self.GetVoice_Specials (vData_);
			ConnectControl.self.StartVoice (vData_);
		}

		UpdateFrame (state_);
		cor = null;
		yield break;
	}

	private IEnumerator Keyword_Rem(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.StatusBonusData data_ = (BattleData.StatusBonusData)ConnectControl.self.GetCommondList (0);
		BattleFieldCard card_ = null;
		card_ = GetCommondCard_Field (state_, data_.GetCdid(), true);
		if (card_ != null) {
			card_.SwitchCor (UIControl.FIELDCARD_STATE.KEYWORD_REM);
			while (true) {
				if (card_.GetCorEnd () ) {
					break;
				}
				yield return null;
			}
		}

		UpdateFrame (state_);
		cor = null;
		yield break;
	}
	/// <summary>
	/// 破棄されたユニットを蘇生させる
	/// </summary>
	private IEnumerator Revive_Unit(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.ReviveData data_ = (BattleData.ReviveData)ConnectControl.self.GetCommondList (0);
		BattleData.CARDDATA cData_ 	= ConnectControl.self.GetBaseCardData (data_.GetCdid ());
		// No command is passed, so CreateCard does not reuse a CONNECT_WAIT card.
		GameObject unitObj_ = CreateCard ((ConnectControl.STATUS)state_, cData_, data_.GetAtk (), data_.GetPos(), data_.GetAtkSt ());
		if (unitObj_ != null) {
			BattleFieldCard fieldCard_ = unitObj_.GetComponent<BattleFieldCard> ();
			UpdateFieldCard (state_);
			fieldCard_.SwitchCor (UIControl.FIELDCARD_STATE.REVIVE);
			// The revived card is excluded so that UI_MOVE_LOCAL does not replace its REVIVE
			// animation.
			UpdateFieldPos (state_, UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL, fieldCard_);
			while (true) {
				if (unitObj_.GetComponent<BattleFieldCard> ().GetCorEnd ()) {
					break;
				}
				yield return null;
			}
		}
		UpdateFrame (state_);
		cor = null;
		yield break;
	}

	private IEnumerator Trap_Count(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.TrapData tData_ = (BattleData.TrapData)ConnectControl.self.GetCommondList (0);
		BattleData.CARDDATA cData_ = ConnectControl.self.GetBaseCardData (tData_.GetCdid ());
		BattleTrapCard trapCard_ = GetCommondCard_Trap (state_, tData_.GetCdid ());
		if (trapCard_ != null) {
			// The label gets the server's count before the TRAP_COUNT animation starts.
			trapCard_.SetTrapLbl (tData_.GetCnt ());
			trapCard_.SwitchCor (UIControl.TRAPCARD_STATE.TRAP_COUNT);
		}
		UpdateTrapCard (state_);
		cor = null;
		yield break;
	}

	private IEnumerator Turn_End(){
		// ターンを終えたプレイヤーが取得。
		int state_ = (ConnectControl.self.GetTurnMID() == true) ? 0 : 1;
		// GetTurnMID true maps to side 0, the side whose turn ends.
		GameObject[] field_ 		= (state_ == 0) ? userField : enemyField;
		// Walks all seven slots. GetBattleFieldCard returns null for empty slots and for states
		// other than USE_NOW and CONNECT_WAIT, so only those cards get TURN_END.
		for (int i = 0; i < field_.Length; i++) {
			BattleFieldCard fieldCard_ = GetBattleFieldCard ((ConnectControl.STATUS)state_, i);
			if (fieldCard_ != null) {
				fieldCard_.SwitchCor (UIControl.FIELDCARD_STATE.TURN_END);
			}
		}
		yield break;
	}

	private IEnumerator Error_Cmd(){
		BattleData.ApiData aData_ 	= ConnectControl.self.GetCommondList (0).GetApiData();
		BattleData.ReciveData reData_ = ConnectControl.self.GetCommondList (0).GetReciveData ();
		long cdid_ = 0;
		// Only failed summon and attack requests name a card; any other API leaves cdid_ at 0, and
		// nothing is changed.
		switch (aData_.GetApi ()) {
		case ConnectConfig.ApiType.BATTLE_SUMMON_UNIT:
			BattleData.ReciveData.SUMMON summon_ = reData_.summon;
			cdid_ = summon_.GetCdid ();
			break;
		case ConnectConfig.ApiType.BATTLE_ATTACK_UNIT:
			BattleData.ReciveData.ATTACK attack = reData_.attack;
			cdid_ = attack.GetCdid ();
			break;
		}

		if (cdid_ != 0) {
			// Always searches the player's field, side 0.
			BattleFieldCard fieldCard_ = GetCommondCard_Field (0, cdid_, true);
			if (fieldCard_ != null) {
				fieldCard_.SwitchCor (UIControl.FIELDCARD_STATE.ERROR_CMD);
				UpdateFieldCard (0);
				UpdateFieldPos (0, UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL, fieldCard_);
			}
		}
		cor = null;
		yield break;
	}

	/// <summary>
	/// ユニット起動チャージ解除
	/// </summary>
	/// <returns>The charge.</returns>
	private IEnumerator Reset_Unit_Charge(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.SkillData sData = (BattleData.SkillData)ConnectControl.self.GetCommondList (0);
		BattleFieldCard field_ = GetCommondCard_Field (state_, sData.GetCdid(), true);
		if (field_ != null) {
			field_.SwitchCor (UIControl.FIELDCARD_STATE.RESET_UNIT_CHARGE);
			while (true) {
				if (field_.GetCorEnd ()) {
					break;
				}	
				yield return null;
			}
		} 
		cor = null;
		yield break;
	}
	/// <summary>
	/// オーバーブーストユニットコール
	/// </summary>
	private IEnumerator SummonUnit_Bolt(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.SummonData data_ = (BattleData.SummonData)ConnectControl.self.GetCommondList (0);
		BattleFieldCard fieldCard_ 	= GetCommondCard_Field (state_, data_.GetBs_Cdid(), true);

		if (fieldCard_ != null) {
			int bs_Cdid_SummonPos_ = fieldCard_.GetLeftNum ();
			fieldCard_.SwitchCor (UIControl.FIELDCARD_STATE.DUST_SUMMON_BOLT);
			while(true){
				if (fieldCard_.GetCorEnd ()) {
					break;
				}
				yield return null;
			}

			// カード情報更新
			BattleData.SummonData 		sData_			= (BattleData.SummonData)ConnectControl.self.GetCommondList (0);
			bs_Cdid_SummonPos_ 							= (sData_.GetPos () != bs_Cdid_SummonPos_) ? bs_Cdid_SummonPos_ : sData_.GetPos ();
			BattleData.CARDDATA 		newData_		= ConnectControl.self.GetBaseCardData (sData_.GetCdid ());
			BattleData.BATTLECARDDATA 	newBattleData_	= new BattleData.BATTLECARDDATA (sData_.GetUSERID (), sData_.GetAtk (), sData_.GetAtkSt (), bs_Cdid_SummonPos_, false, 0, BattleData.BATTLECARDDATA.PLACESTATE.FIELD, 0, 0);
			// Same in-place rebuild as SummonUnit_Trs, except that Init gets false as its last
			// argument.
			fieldCard_.Init (uiCotrol, gameObject.GetComponent<PnlBottomUI>(), newData_, newBattleData_, false);

			fieldCard_.SwitchCor (UIControl.FIELDCARD_STATE.SUMMON_BOLT);
			while(true){
				if (fieldCard_.GetCorEnd ()) {
					break;
				}
				yield return null;
			}

			// DrawUpdate runs after SUMMON_BOLT finishes and before the TUTORIAL_03 pass.
			fieldCard_.DrawUpdate ();

			// なぜか守護者の処理がはぶかれてしまうため発動
			fieldCard_.SwitchCor (UIControl.FIELDCARD_STATE.TUTORIAL_03);
			while (true) {
				if (fieldCard_.GetCorEnd ()) {
					break;
				}
				yield return null;
			}

			// ボイス用
			BattleData.VOICECHECKDATA vData_ = new BattleData.VOICECHECKDATA (BattleData.VOICECHECKDATA.TIMING.SUMMON_END, data_.GetCdid ());
			vData_ = ConnectControl.self.GetVoice_Specials (vData_);
			ConnectControl.self.StartVoice (vData_);
		}
		uiCotrol.UpdateFrame (UIControl.UI.BOTTOM, (ConnectControl.STATUS)state_);
		cor = null;
		yield break;
	}
	/// <summary>
	/// スキル発動後、TRIGGER設置
	/// </summary>
	private IEnumerator Set_Trigger(){
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.SkillData data_ = (BattleData.SkillData)ConnectControl.self.GetCommondList (0);
		BattleFieldCard fieldCard_	= GetCommondCard_Field(state_, data_.GetCdid(), true);
		if (fieldCard_ != null) {
			fieldCard_.SwitchCor (UIControl.FIELDCARD_STATE.SET_TRRIGER);
			while (true) {
				if (fieldCard_.GetCorEnd ()) {
					break;
				}	
				yield return null;
			}
		}
		cor = null;
		yield break;
	}
}
