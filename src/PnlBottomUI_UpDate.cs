/*
 * Sets up the bottom panel and runs its long-lived presentation. Init stores the UIControl, loads
 * the card and trap templates, builds the frame materials and starts two endless coroutines
 * through SwitchUI(FRAME_START). FrameStart publishes the rates read through GetFrameRate, and
 * SprFrameStart eases each frame sprite toward the color state set with SetColorStateUpdate.
 * SwitchUI also starts short coroutines for selection windows, HP flashes, barriers, trap bans,
 * the unit placement line and boost skills.
 */
using UnityEngine;
using System.Collections;
public partial class PnlBottomUI : MonoBehaviour {
	void OnDestroy(){
		TCGCommon.BattleDebugLog("PnlBottomUI::OnDestroy");
		// Only clears the array references; the materials are not passed to Destroy here.
		for (int i = 0; i < baseMat.Length; i++) {
			if (baseMat [i] != null) {
				baseMat [i] = null;
			}
		}
	}

	public void Init(UIControl uiControl_){
		// Stored first because InitMat and the field and core Init calls read it.
		uiCotrol = uiControl_;
		// Prefab読込系
		InitResLoad ();
		// Mat系
		InitMat ();
		// The endless frame coroutines start only after the materials exist.
		SwitchUI (UIControl.UI_STATE.FRAME_START);
		pnlSelect.Init (uiCotrol);
		// 場にだすカードのスケール
		for (int i = 0; i < wgtField.Length; i++) {
			// Side 0 initializes userFieldBase, while side 1 uses wgtField[1].
			if (i == 0) {
				userFieldBase.GetComponent<UserField> ().Init (uiCotrol, gameObject.GetComponent<PnlBottomUI>());
			} else {
				wgtField [i].GetComponent<UserField> ().Init (uiCotrol, gameObject.GetComponent<PnlBottomUI>());
			}
			wgtUserCore [i].GetComponent<UserCore> ().Init (uiCotrol, gameObject.GetComponent<PnlBottomUI>());
		}
		// Cached for GetFieldCardPos, which scales unit line positions by it.
		uiScaleX = uiCotrol.GetLayer2D (UIControl.LAYER.BOTTOM).localScale.x;
	}

	/// <summary>
	/// Prefab読込系初期化
	/// </summary>
	private void InitResLoad () {
		string folder = "Prefabs/SceneBattle/new/BottomObj/";
		string[] name = new string[]{
			"FieldCard",
			"TrapCard"
		};
		for (int i = 0; i < name.Length; i++) {
			// Each prefab is instantiated under the panel and deactivated. This replaces the
			// serialized cardBase and trapBase with templates that CreateCard and CreateTrapCard
			// clone.
			GameObject objTemp = Resources.Load<GameObject> (folder + name [i]);
			GameObject objMake = NGUITools.AddChild (gameObject, objTemp);
			switch (i) {
			case 0:
				cardBase = objMake;
				cardBase.gameObject.SetActive (false);
				break;
			case 1:
				trapBase = objMake;
				trapBase.gameObject.SetActive (false);
				break;
			}
		}		
	}

	/// <summary>
	/// Mat系初期化
	/// </summary>
	private void InitMat(){
		string dName = gameObject.name + "::";
		string rName = string.Empty;
		for (int i = 0; i < baseMat.Length; i++) {
			Material ret = null;
			// Each material is named after the object followed by "::" and its index.
			rName = dName + i;
			switch (i) {
			// These four TEX_STATE values are cast to UIControl.TEX_STATE unchanged, so both enums
			// must keep this order.
			case (int)TEX_STATE.SELECT_PLAYER_OK:
			case (int)TEX_STATE.SELECT_PLAYER_NOW:
			case (int)TEX_STATE.SELECT_ENEMY_OK:
			case (int)TEX_STATE.SELECT_ENEMY_NOW:
				ret = uiCotrol.GetBaseFrameMaterial (UIControl.MATERIAL_STATE.FIELD);
				ret.name = rName;
				ret.SetTexture ("_MainTex", uiCotrol.GetBaseFrameTex ((UIControl.TEX_STATE)i));
				break;
			// The core frames use the USER_CORE material with the matching player or enemy
			// texture.
			case (int)TEX_STATE.SELECT_PLAYER_USER_OK:
				ret = uiCotrol.GetBaseFrameMaterial (UIControl.MATERIAL_STATE.USER_CORE);
				ret.name = rName;
				ret.SetTexture ("_MainTex", uiCotrol.GetBaseFrameTex (UIControl.TEX_STATE.SELECT_PLAYER_OK));
				break;
			case (int)TEX_STATE.SELECT_PLAYER_USER_NOW:
				ret = uiCotrol.GetBaseFrameMaterial (UIControl.MATERIAL_STATE.USER_CORE);
				ret.name = rName;
				ret.SetTexture ("_MainTex", uiCotrol.GetBaseFrameTex (UIControl.TEX_STATE.SELECT_PLAYER_NOW));
				break;
			case (int)TEX_STATE.SELECT_ENEMY_USER_OK:
				ret = uiCotrol.GetBaseFrameMaterial (UIControl.MATERIAL_STATE.USER_CORE);
				ret.name = rName;
				ret.SetTexture ("_MainTex", uiCotrol.GetBaseFrameTex (UIControl.TEX_STATE.SELECT_ENEMY_OK));
				break;
			case (int)TEX_STATE.SELECT_ENEMY_USER_NOW:
				ret = uiCotrol.GetBaseFrameMaterial (UIControl.MATERIAL_STATE.USER_CORE);
				ret.name = rName;
				ret.SetTexture ("_MainTex", uiCotrol.GetBaseFrameTex (UIControl.TEX_STATE.SELECT_ENEMY_NOW));
				break;
			// The GC frames use the GC_FRAME material with one texture per country.
			case (int)TEX_STATE.SELECT_NONE_GC_FRAME:
				ret = uiCotrol.GetBaseFrameMaterial (UIControl.MATERIAL_STATE.GC_FRAME);
				ret.name = rName;
				ret.SetTexture ("_MainTex", uiCotrol.GetFieldFrameTex(TCGCommon.COUNTRY.NONE, true));
				break;
			case (int)TEX_STATE.SELECT_LAPIS_GC_FARAM:
				ret = uiCotrol.GetBaseFrameMaterial (UIControl.MATERIAL_STATE.GC_FRAME);
				ret.name = rName;
				ret.SetTexture ("_MainTex", uiCotrol.GetFieldFrameTex(TCGCommon.COUNTRY.LAPIS, true));
				break;
			case (int)TEX_STATE.SELECT_TAOSIN_GC_FRAME:
				ret = uiCotrol.GetBaseFrameMaterial (UIControl.MATERIAL_STATE.GC_FRAME);
				ret.name = rName;
				ret.SetTexture ("_MainTex", uiCotrol.GetFieldFrameTex(TCGCommon.COUNTRY.TAOSIN, true));
				break;
			case (int)TEX_STATE.SELECT_SHEDO_GC_FRAME:
				ret = uiCotrol.GetBaseFrameMaterial (UIControl.MATERIAL_STATE.GC_FRAME);
				ret.name = rName;
				ret.SetTexture ("_MainTex", uiCotrol.GetFieldFrameTex(TCGCommon.COUNTRY.SHEDO, true));
				break;
			case (int)TEX_STATE.SELECT_MAGNA_GC_FRAME:
				ret = uiCotrol.GetBaseFrameMaterial (UIControl.MATERIAL_STATE.GC_FRAME);
				ret.name = rName;
				ret.SetTexture ("_MainTex", uiCotrol.GetFieldFrameTex(TCGCommon.COUNTRY.MAGNA, true));
				break;
			case (int)TEX_STATE.SELECT_UNION_GC_FRAME:
				ret = uiCotrol.GetBaseFrameMaterial (UIControl.MATERIAL_STATE.GC_FRAME);
				ret.name = rName;
				ret.SetTexture ("_MainTex", uiCotrol.GetFieldFrameTex(TCGCommon.COUNTRY.UNION, true));
				break;
			}
			baseMat [i] = ret;
		}
	}
	//-----------------
	// Scene Battle
	//-----------------
	/// <summary>
	/// カードを出す時のプレインフレームを調整する。一枚目のみ
	/// </summary>
	public void SwitchSendCor(UIControl.FIELDCARD_STATE state_){
		switch (state_) {
		case UIControl.FIELDCARD_STATE.ATTACK_UNIT:
			// Only ATTACK_UNIT starts a send coroutine; other states do nothing.
			sendCor = StartCoroutine (SEND_ATTACK ());
			break;
		}
	}

	public bool GetSendCorEnd(){
		return (sendCor == null);
	}

	private IEnumerator SEND_ATTACK(){
		// プレイヤー側でプチフリしてしまうのでCoroutineを置き換える
		uiCotrol.StartApi (ConnectConfig.ApiType.BATTLE_ATTACK_UNIT);
		sendCor = null;
		yield break;
	}
	//-----------------
	// ステータス
	//-----------------

	public void SwitchUI(UIControl.UI_STATE ui_, ConnectControl.STATUS status_ = ConnectControl.STATUS.MAX){
		switch (ui_) {
		// フレームスタート
		case UIControl.UI_STATE.FRAME_START:
			StartCoroutine (FrameStart());
			StartCoroutine (SprFrameStart ());
			// Sets every frame on both sides to COLORSTATE.MAX once the two frame coroutines have
			// started.
			SetColorStateUpdate (ConnectControl.STATUS.MAX, UIControl.COLORSTATE.MAX);
			break;
		// フレームイニット
		case UIControl.UI_STATE.FRAME_INIT:
			// This and the cases below start coroutines without keeping a reference, so they
			// cannot be polled or stopped from here.
			StartCoroutine (FrameInit ());
			break;
		// ユーザーのセレクトウィンドウ
		case UIControl.UI_STATE.SELECT_START:
			StartCoroutine (Select_Start());
			break;
		// ユーザーのセレクトウィンドウ終了
		case UIControl.UI_STATE.SELECT_END:
			StartCoroutine (Select_End());
			break;
		// ユーザーのHPが変化した
		case UIControl.UI_STATE.HP_CHANGE:
			StartCoroutine (Hp_Change(status_));
			break;
		// バリアが張られる
		case UIControl.UI_STATE.BATTLEBARRIER_IN:
			StartCoroutine (Barrier_In(status_));
			break;
		// バリアが消える
		case UIControl.UI_STATE.BATTLEBARRIER_OUT:
			StartCoroutine (Barrier_Out(status_));
			break;
		// トラップが出現する
		case UIControl.UI_STATE.BATTLETRAP_IN:
			StartCoroutine (Trap_In(status_));
			break;
		// トラップが消滅する
		case UIControl.UI_STATE.BATTLETRAP_OUT:
			StartCoroutine (Trap_Out(status_));
			break;
		// ユニットライン
		case UIControl.UI_STATE.BATLLEUNITLINE_IN:
			StartCoroutine (UnitLine_In());
			break;
		// ユニットライン更新
		case UIControl.UI_STATE.BATLLEUNITLINE_UPDATE:
			StartCoroutine (UnitLine_Update());
			break;
		// ユニットライン終了
		case UIControl.UI_STATE.BATLLEUNITLINE_OUT:
			StartCoroutine (UnitLine_Out());
			break;
		// ブーストスキル
		case UIControl.UI_STATE.BOOST_IN:
			StartCoroutine (Boost_In());
			break;
		}
	}
	/// <summary>
	/// フレームエフェクトの事前呼び出し
	/// </summary>
	private IEnumerator FrameStart(){

		// Uses realtimeSinceStartup, so the cycle is unaffected by Time.timeScale.
		float startTime_ 		= Time.realtimeSinceStartup;
		float limitTime_ 		= 1.0f;

		float startTime_Gc_		= Time.realtimeSinceStartup;
		float limitTime_Gc_		= 1.0f;

		float rate_				= 0.0f;
		float rate_Gc_			= 0.0f;
		
		bool isRate_Gc_			= true;
		int count_Gc_			= 0;

		while (true) {

			float nowTime_ 	= Time.realtimeSinceStartup - startTime_;

			// Linear rate over a one-second cycle: 0.25 s in gives 0.25.
			rate_			= Mathf.Min (1.0f, nowTime_ / limitTime_);
			frameRate_ = rate_;

			rate_			= EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT, 0.0f, 1.0f, nowTime_, limitTime_);
			frameRateEasing_ = rate_;

			rate_Gc_		= EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT, 0.0f, 1.0f, nowTime_, limitTime_Gc_);

			// The Gc rate is published only while isRate_Gc_ is set. Every second time the eased
			// rate reaches 1 the flag flips, so the value alternates between following the curve
			// for two cycles and holding its last value for two.
			if (isRate_Gc_) {
				frameRateEasing_Gc = rate_Gc_;
			} 
			if (rate_Gc_ >= 1.0f) {
				count_Gc_++;
				if (count_Gc_ > 1) {
					count_Gc_ = 0;
					isRate_Gc_ = !isRate_Gc_;
				}
			}

			// Both checks reset the same start time; the two eased rates share nowTime_ and a
			// one-second limit.
			if (rate_ >= 1.0f) {
				startTime_ = Time.realtimeSinceStartup;
			}
			if (rate_Gc_ >= 1.0f) {
				startTime_ = Time.realtimeSinceStartup;
			}
			yield return null;
		}
	}

	private IEnumerator SprFrameStart(){

		float rate_ = 0.0f;
		float limitTime_ = 0.2f;
		float nowTime_ = 0.0f;

		// Per-side bookkeeping for each frame: blend start time, start color, whether a blend is
		// running, and the state last seen.
		float[] userStartTime = new float[(int)SPR_FRAME.MAX];
		Color[] userBaseColor = new Color[(int)SPR_FRAME.MAX];
		bool[] 	userBaseF = new bool[(int)SPR_FRAME.MAX];
		UIControl.COLORSTATE[] userColorState_ = new UIControl.COLORSTATE[(int)SPR_FRAME.MAX];
		for (int i = 0; i < (int)SPR_FRAME.MAX; i++) {
			userStartTime [i] = Time.realtimeSinceStartup;
			userBaseColor [i] = sprUserFrame [i].color;
			userColorState_ [i] = UIControl.COLORSTATE.MAX;
			userBaseF [i] = false;
		}

		float[] enemyStartTime = new float[(int)SPR_FRAME.MAX];
		Color[] enemyBaseColor = new Color[(int)SPR_FRAME.MAX];
		bool[] 	enemyBaseF = new bool[(int)SPR_FRAME.MAX];
		UIControl.COLORSTATE[] enemyColorState_ = new UIControl.COLORSTATE[(int)SPR_FRAME.MAX];
		for (int i = 0; i < (int)SPR_FRAME.MAX; i++) {
			enemyStartTime [i] = Time.realtimeSinceStartup;
			enemyBaseColor [i] = sprEnemyFrame [i].color;
			enemyColorState_ [i] = UIControl.COLORSTATE.MAX;
			enemyBaseF [i] = false;
		}

		while (true) {

			for(int i = 0; i < (int)SPR_FRAME.MAX; i++){
				SPR_FRAME userFrame_ = (SPR_FRAME)i;
				UIControl.COLORSTATE changeColorState_ = GetColorStateUpdate(ConnectControl.STATUS.PLAYER, (SPR_FRAME)i);
				UISprite spr_ = sprUserFrame[i];
				Color color_ = spr_.color;
				Color ChangeColor_ = uiCotrol.GetColorState(changeColorState_);

				// A changed target state restarts the blend from the sprite's current color, so a
				// change in mid-blend continues from wherever the color is.
				if (userColorState_ [i] != changeColorState_) {
					userStartTime[i] = Time.realtimeSinceStartup;
					userBaseColor[i] = color_;
					userColorState_[i] = changeColorState_;
					userBaseF [i] = true;
				}
				if (!userBaseF [i]) {
					continue;
				}
				nowTime_ = Time.realtimeSinceStartup - userStartTime[i];
				// The blend lasts 0.2 s: 0.1 s after a change, the color is halfway to the target.
				rate_ = Mathf.Min (1.0f, nowTime_ / limitTime_);
				spr_.color = Color.Lerp (userBaseColor[i], ChangeColor_, rate_);
				if (rate_ >= 1.0f) {
					userBaseF [i] = false;
				}
			}

			for(int i = 0; i < (int)SPR_FRAME.MAX; i++){
				SPR_FRAME userFrame_ = (SPR_FRAME)i;
				// Enemy sprites read the enemyFrame_ argument, so the frame goes in the third
				// parameter.
				UIControl.COLORSTATE changeColorState_ = GetColorStateUpdate(ConnectControl.STATUS.ENEMY, SPR_FRAME.MAX, (SPR_FRAME)i);
				UISprite spr_ = sprEnemyFrame[i];
				Color color_ = spr_.color;
				Color ChangeColor_ = uiCotrol.GetColorState(changeColorState_);

				if (enemyColorState_ [i] != changeColorState_) {
					enemyStartTime [i] = Time.realtimeSinceStartup;
					enemyBaseColor [i] = color_;
					enemyColorState_ [i] = changeColorState_;
					enemyBaseF [i] = true;
				}
				if (!enemyBaseF [i]) {
					continue;
				}
				nowTime_ = Time.realtimeSinceStartup - enemyStartTime[i];
				rate_ = Mathf.Min (1.0f, nowTime_ / limitTime_);
				spr_.color = Color.Lerp (enemyBaseColor[i], ChangeColor_, rate_);
				if (rate_ >= 1.0f) {
					enemyBaseF [i] = false;
				}
			}
			yield return null;
		}
	}
	/// <summary>
	/// フレームの色味を初期化
	/// </summary>
	private IEnumerator FrameInit(){
		// Setting distinct player and enemy states starts SprFrameStart's blends toward those
		// colors.
		SetColorStateUpdate (ConnectControl.STATUS.PLAYER, UIControl.COLORSTATE.PLAYER);
		SetColorStateUpdate (ConnectControl.STATUS.ENEMY, UIControl.COLORSTATE.ENEMY);
		yield break;
	}
	/// <summary>
	/// ウィンドウを閉じる開く
	/// </summary>
	private IEnumerator Select_Start(){
		pnlSelect.SwitchCorWindow (PnlSelect.WINDOW.START);
		yield break;
	}
	/// <summary>
	/// ウィンドウを閉じる開く
	/// </summary>
	private IEnumerator Select_End(){
		pnlSelect.SwitchCorWindow (PnlSelect.WINDOW.END);
		yield break;
	}
	/// <summary>
	/// HP変化
	/// </summary>
	/// <param name="status_">Status.</param>
	private IEnumerator Hp_Change(ConnectControl.STATUS status_){
		int state_ = (int)status_;
		int itera_ = 0;
		BattleData.PCDATA		pData_ 		= ConnectControl.self.GetPcData (status_);
		BattleData.CommondData 	cmd_		= ConnectControl.self.GetCommondList (0);
		int nowHp_ = pData_.GetInt (BattleData.PCDATA.INTGER.HP);
		// itera_ picks the effect: 0 flashes for damage, status change or any other command; 1
		// runs the recover timing; 2, when there is no command, does nothing.
		if (cmd_ != null) {
			switch (cmd_.GetCommond ()) {
			case ConnectControl.COMMOND.DAMAGE_USER:
				BattleData.DamageData bCmd_ = (BattleData.DamageData)cmd_;
				itera_ = 0;
				break;

			case ConnectControl.COMMOND.RECOVER_USER:
				BattleData.RecoverData 	rCmd_ 		= (BattleData.RecoverData)cmd_;
				itera_ = 1;
				break;

			case ConnectControl.COMMOND.STATUS_CHANGE_USER:
				itera_ = 0;
				break;
			}
		} else {
			itera_ = 2;
		}

		switch (itera_) {
		// 被ダメ
		case 0:

			int count_ = 0;
			float limitTime_ = 0.1f;
			float startTime_ = Time.realtimeSinceStartup;
			// rate_ starts at 1, so the first flash step runs on the first frame.
			float rate_ = 1.0f;

			UISprite[] spr_ =  (state_ == (int)ConnectControl.STATUS.PLAYER) ? sprUserFrame : sprEnemyFrame;
			Color[] baseColor_ = new Color[spr_.Length];
			for (int i = 0; i < spr_.Length; i++) {
				baseColor_ [i] = spr_ [i].color;
			}

			while (true) {
				float nowTime_ = Time.realtimeSinceStartup - startTime_;
				if (rate_ >= 1.0f) {
					count_++;
					startTime_ = Time.realtimeSinceStartup;

					for (int i = 0; i < spr_.Length; i++) {
						// Odd steps show the damage color and even steps the saved color, one step
						// per 0.1 s; step 6 ends the flash after about 0.5 s.
						spr_ [i].color = (count_ % 2 == 1) ? uiCotrol.GetColorState (UIControl.COLORSTATE.DAMAGE) : baseColor_ [i];
					}

					if (count_ == 6) {
						for (int i = 0; i < spr_.Length; i++) {
							// Passing i as both frame arguments lets GetColorStateUpdate read the
							// right array for either side.
							UIControl.COLORSTATE colorState_ = GetColorStateUpdate ((ConnectControl.STATUS)state_, (SPR_FRAME)i, (SPR_FRAME)i);
							spr_ [i].color = uiCotrol.GetColorState (colorState_);
						}
						break;
					}
				}
				rate_ = nowTime_ / limitTime_;
				yield return null;
			}
			break;

		// 回復
		case 1:
			float scaleAdd_ = 0.5f;
			float easingTime_ = Time.realtimeSinceStartup;
			float easingRate_ = 1.0f;
			while (true) {
				float calcTime_ = Time.realtimeSinceStartup - easingTime_;
				// For example, 0.2 s gives 0.2 / 0.5 * 1.5 = 0.6, so the loop ends after about a
				// third of a second.
				easingRate_ = Mathf.Min(calcTime_ / scaleAdd_ * 1.5f, 1.0f);
				Vector3 add_ = Mathf.Sin (180.0f * easingRate_ * Mathf.Deg2Rad) * 0.8f * Vector3.one;
				if (easingRate_ >= 1.0f) {
					break;
				}
				yield return null;
			}
			break;

		}
	}
	/// <summary>
	///  バリアの始動
	/// </summary>
	private IEnumerator Barrier_In(ConnectControl.STATUS status_){
		int state_ = (int)status_;
		// Created once per side at the core's world position and reused on later calls.
		if (battleEffectBarrier [state_] == null) {
			GameObject core_ = wgtUserCore [state_];
			battleEffectBarrier [state_] = EffectControl.self.StartClientEffect (EffectControl.EFFECT_CLIENT.BARRIER, core_.transform.position).GetComponent<BattleEffectBarrier> ();
		}
		battleEffectBarrier [state_].EffectOn ();
		battleEffectBarrier [state_].UpdateRootPos (status_);
		yield break;
	}

	private IEnumerator Barrier_Out(ConnectControl.STATUS status_){
		int state_ = (int)status_;
		// Does nothing when no barrier was created for this side.
		if (battleEffectBarrier [state_] != null) {
			battleEffectBarrier [state_].EffectOff ();
		}
		yield break;
	}
	/// <summary>
	/// トラップ設置、解除
	/// </summary>
	private IEnumerator Trap_In(ConnectControl.STATUS status_){
		int state_ = (int)status_;
		// Walks the first GetTrapCard slots; only USE_NOW or CONNECT_WAIT traps get the ban state.
		for (int i = 0; i < GetTrapCard (state_); i++) {
			BattleTrapCard trapCard_ = GetBattleTrapCard (status_, i);
			if (trapCard_ != null) {
				trapCard_.SwitchCor (UIControl.TRAPCARD_STATE.TRAP_BAN_IN);
			}
		}
		yield break;
	}

	private IEnumerator Trap_Out(ConnectControl.STATUS status_){
		int state_ = (int)status_;
		for (int i = 0; i < GetTrapCard (state_); i++) {
			BattleTrapCard trapCard_ = GetBattleTrapCard (status_, i);
			if (trapCard_ != null) {
				trapCard_.SwitchCor (UIControl.TRAPCARD_STATE.TRAP_BAN_OUT);
			}
		}
		yield break;
	}
	/// <summary>
	/// ユニットライン
	/// </summary>
	private IEnumerator UnitLine_In(){
		// Each unit line coroutine creates the effect lazily, so any of them can be the first
		// call.
		if (battleEffectUnitLine == null) {
			GameObject obj_ = EffectControl.self.StartClientEffect (EffectControl.EFFECT_CLIENT.UNITLINE, Vector3.zero);
			battleEffectUnitLine = obj_.GetComponent<BattleEffectUnitLine>();
		}

		CollBase collBase_ = uiCotrol.GetSelectStart ();
		if (collBase_ != null) {
			BattleBaseCard base_ = collBase_.GetComponent<BattleBaseCard> ();
			if (base_ != null) {
				int sumNum_ = base_.GetSummonLeftNum ();
				long uMid_ = ConnectControl.self.GetMiD ();
				// Turned on with false, while UnitLine_Update passes true and also positions the
				// line.
				battleEffectUnitLine.EffectOn (false);
			}
		}
		yield break;
	}

	private IEnumerator UnitLine_Update(){
		if (battleEffectUnitLine == null) {
			GameObject obj_ = EffectControl.self.StartClientEffect (EffectControl.EFFECT_CLIENT.UNITLINE, Vector3.zero);
			battleEffectUnitLine = obj_.GetComponent<BattleEffectUnitLine>();
		}

		CollBase collBase_ = uiCotrol.GetSelectStart ();
		if (collBase_ != null) {
			BattleBaseCard base_ = collBase_.GetComponent<BattleBaseCard> ();
			if (base_ != null) {
				int sumNum_ = base_.GetSummonLeftNum ();
				long uMid_ = ConnectControl.self.GetMiD ();
				// The local MID makes GetFieldCardPos use side 0, and the slot comes from the
				// selected card's summon slot.
				Vector3[] vec3_ = GetFieldCardPos(UIControl.FIELDCARD_STATE.EFFECT_UNITLINE, uMid_, sumNum_);
				battleEffectUnitLine.EffectOn (true);
				battleEffectUnitLine.UpdatePos (vec3_[0]);
			}
		}
		yield break;
	}

	private IEnumerator UnitLine_Out(){
		if (battleEffectUnitLine == null) {
			GameObject obj_ = EffectControl.self.StartClientEffect (EffectControl.EFFECT_CLIENT.UNITLINE, Vector3.zero);
			battleEffectUnitLine = obj_.GetComponent<BattleEffectUnitLine>();
		}
		// May create the effect only to switch it off.
		battleEffectUnitLine.EffectOff ();
		yield break;
	}
	/// <summary>
	/// ブーストスキル
	/// </summary>
	private IEnumerator Boost_In(){
		BattleData.CommondData cData_ = ConnectControl.self.GetCommondList (0);
		// Runs only when the current command is BoostData.
		if (cData_ is BattleData.BoostData) {
			int state_ = (int)ConnectControl.self.GetCommondUser ();
			BattleData.BoostData bData_ = (BattleData.BoostData)cData_;
			// The boosted field card is found by the command's sid, while the card data comes from
			// its cdid.
			BattleFieldCard fieldCard_ = GetCommondCard_Field (state_, bData_.GetSid (), true);
			if (fieldCard_ != null) {
				Debug.Log ("##### fieldCard_.GetCdid1()" + fieldCard_.GetCdid ());
				Debug.Log ("##### fieldCard_.GetCdid2()" + bData_.GetCdid ());

				BattleData.CARDDATA card = ConnectControl.self.GetCardData (bData_.GetCdid ());
				Debug.Log ("##### card.GetRareID()" + card.GetRareID ());
				Debug.Log ("##### card.GetCountryID()" + card.GetCountryID ());

				// Add時、かつレアリティがトリックの場合はリスト削除
				if (fieldCard_.GetBgmChange (ConnectControl.SOUNDSTATE.SP_ADD) && card.GetRareID () == 104 && card.GetCountryID () != 1) {
					Debug.Log ("##### DeleteBgmSaveList" + fieldCard_.GetCdid ());
					uiCotrol.DeleteBgmSaveList (fieldCard_.GetCdid ());
				}
				// BOOT_BOOST starts whether or not the list entry was removed.
				fieldCard_.SwitchCor (UIControl.FIELDCARD_STATE.BOOT_BOOST);
			}
		}
		yield break;
	}
}
