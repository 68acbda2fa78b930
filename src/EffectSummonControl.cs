/*
 * Plays the entrance animation for a summoned card and then hands control back through a callback.
 * StartSummonMove picks a side from ConnectControl's current commanding user, maps the effect id
 * to one of many coroutines and starts it. Each coroutine typically hides the card's first child,
 * starts an EffectControl effect, and polls that effect's event and end flags once per frame. It
 * then reveals and animates the card with one of the Move_ helpers, plays the summon voice, and
 * finally calls the SummonWaitAction. The Move_ helpers time themselves with
 * Time.realtimeSinceStartup, while voice delays and fixed pauses use WaitForSeconds, so the two
 * drift apart whenever Time.timeScale is not 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every sequence here runs as a coroutine on this component, so it must sit on an active
/// GameObject; deactivating or destroying that object stops any sequence in progress, and its
/// pending summon callback is then never called.
/// </summary>
public class EffectSummonControl : MonoBehaviour {
	[SerializeField]
	TCGCommon.EFFECT_ID		id;
	[SerializeField]
	GameObject				effectObj;

	/// <summary>
	/// Starts the entrance sequence and returns at once; the caller's summon work happens later,
	/// when the chosen coroutine invokes summon. effectObj_ must have at least one child, because
	/// every sequence reads child 0 either directly or through Move_01_, and Unity throws on an
	/// out-of-range GetChild. cdid_ is only passed on to the voice lookup.
	/// </summary>
	public void StartSummonMove(SummonWaitAction summon, TCGCommon.EFFECT_ID id_,GameObject effectObj_,long cdid_){
		// The commanding user is read once here, so a change of turn while the sequence runs does
		// not change the target side it was given.
		ConnectControl.STATUS commondUser_ = ConnectControl.self.GetCommondUser();
		// PLAYER_UNIT is the fallback, so any status other than PLAYER or ENEMY is treated as the
		// player's side.
		EffectControl.EFFECTTARGET eTarget_ = EffectControl.EFFECTTARGET.PLAYER_UNIT;
		switch (commondUser_) {
		case ConnectControl.STATUS.PLAYER:
			eTarget_ = EffectControl.EFFECTTARGET.PLAYER_UNIT;
			break;
		case ConnectControl.STATUS.ENEMY:
			eTarget_ = EffectControl.EFFECTTARGET.ENEMY_UNIT;
			break;
		}
		// Several ids share one sequence: APPEAR_NORMAL_003, 004, 006, STATUS_005, STATUS_010 and
		// BLANK_SPECIAL_001 all run APPEAR_NORMAL_002, and APPEAR_NORMAL_005 runs
		// APPEAR_NORMAL_001. The id itself is still passed on, so the EffectData built inside
		// carries the caller's id, not the name of the shared sequence.
		switch(id_){
		//通常
		case TCGCommon.EFFECT_ID.NONE:
			// NONE gets the only sequence that starts no EffectControl effect: a pop, a one-second
			// pause and the summon.
			StartCoroutine(APPEAR_NORMAL_000(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_NORMAL_001:
			StartCoroutine(APPEAR_NORMAL_001(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_NORMAL_003:
		case TCGCommon.EFFECT_ID.APPEAR_NORMAL_004:
			StartCoroutine(APPEAR_NORMAL_002(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_NORMAL_005:
			StartCoroutine(APPEAR_NORMAL_001(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_NORMAL_006:
			StartCoroutine(APPEAR_NORMAL_002(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_NORMAL_007:
			StartCoroutine(APPEAR_NORMAL_007(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_NORMAL_008:
			StartCoroutine(APPEAR_NORMAL_008(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_NORMAL_009:
			StartCoroutine(APPEAR_NORMAL_009(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_NORMAL_010:
			StartCoroutine(APPEAR_NORMAL_010(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_NORMAL_011:
			StartCoroutine(APPEAR_NORMAL_011(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_NORMAL_012:
			StartCoroutine(APPEAR_NORMAL_012(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_NORMAL_020:
			StartCoroutine(APPEAR_NORMAL_020(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_NORMAL_021_001:
		case TCGCommon.EFFECT_ID.APPEAR_NORMAL_021_002:
			StartCoroutine(APPEAR_NORMAL_021(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_NORMAL_022:
			StartCoroutine(APPEAR_NORMAL_022(summon,id_,eTarget_,effectObj_,cdid_));
			break;
			//ゲームチェンジャー
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_001:
			StartCoroutine(APPEAR_GAMECHANGER_001(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_002:
			StartCoroutine(APPEAR_GAMECHANGER_002(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_004:
			StartCoroutine(APPEAR_GAMECHANGER_004(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_005:
			StartCoroutine(APPEAR_GAMECHANGER_005(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_006:
			StartCoroutine(APPEAR_GAMECHANGER_006(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_007:
			StartCoroutine(APPEAR_GAMECHANGER_007(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_008:
			StartCoroutine(APPEAR_GAMECHANGER_008(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_009:
			StartCoroutine(APPEAR_GAMECHANGER_009(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_010:
			StartCoroutine(APPEAR_GAMECHANGER_010(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_011:
			StartCoroutine(APPEAR_GAMECHANGER_011(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_012:
			StartCoroutine(APPEAR_GAMECHANGER_012(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_013:
			StartCoroutine(APPEAR_GAMECHANGER_013(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_014:
			StartCoroutine(APPEAR_GAMECHANGER_014(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_015:
			StartCoroutine(APPEAR_GAMECHANGER_015(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_016:
			StartCoroutine(APPEAR_GAMECHANGER_016(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_017:
			StartCoroutine(APPEAR_GAMECHANGER_017(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_018:
			StartCoroutine(APPEAR_GAMECHANGER_018(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_019:
			StartCoroutine(APPEAR_GAMECHANGER_019(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_020:
			StartCoroutine(APPEAR_GAMECHANGER_020(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_021:
			StartCoroutine(APPEAR_GAMECHANGER_021(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_022:
			StartCoroutine(APPEAR_GAMECHANGER_022(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_023:
			StartCoroutine(APPEAR_GAMECHANGER_023(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_024:
			StartCoroutine(APPEAR_GAMECHANGER_024(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_025:
			StartCoroutine(APPEAR_GAMECHANGER_025(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_026:
			StartCoroutine(APPEAR_GAMECHANGER_026(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_027:
			StartCoroutine(APPEAR_GAMECHANGER_027(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_028:
			StartCoroutine(APPEAR_GAMECHANGER_028(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_029:
			StartCoroutine(APPEAR_GAMECHANGER_029(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_030:
			StartCoroutine(APPEAR_GAMECHANGER_030(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_031:
			StartCoroutine(APPEAR_GAMECHANGER_031(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_032:
			StartCoroutine(APPEAR_GAMECHANGER_032(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_033:
			StartCoroutine(APPEAR_GAMECHANGER_033(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_034:
			StartCoroutine(APPEAR_GAMECHANGER_034(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_035:
			StartCoroutine(APPEAR_GAMECHANGER_035(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_036:
			StartCoroutine(APPEAR_GAMECHANGER_036(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_037:
			StartCoroutine(APPEAR_GAMECHANGER_037(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.APPEAR_GAMECHANGER_038:
			StartCoroutine(APPEAR_GAMECHANGER_038(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		// The attack id goes through the same entry point and also receives the summon callback;
		// its sequence spins the card instead of revealing it.
		case TCGCommon.EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_038:
			StartCoroutine(ATTACK_GAMECHANGER_NORMAL_038(summon,id_,eTarget_,effectObj_,cdid_));
			break;
			//特殊
		case TCGCommon.EFFECT_ID.STATUS_005:
			StartCoroutine(APPEAR_NORMAL_002(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.STATUS_010:
			StartCoroutine(APPEAR_NORMAL_002(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		case TCGCommon.EFFECT_ID.BLANK_SPECIAL_001:
			StartCoroutine(APPEAR_NORMAL_002(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		// Any id not listed falls back to APPEAR_NORMAL_001, so an unmapped id still gets the
		// pop-then-effect sequence rather than no animation and no callback.
		default:
			StartCoroutine(APPEAR_NORMAL_001(summon,id_,eTarget_,effectObj_,cdid_));
			break;
		}
	}

	//特殊エフェクトなし
	IEnumerator APPEAR_NORMAL_000(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		// Switching child 0 off and back on in the same frame makes Unity run OnDisable and then
		// OnEnable on it and its components, so anything they start on enable replays even if the
		// child was already visible.
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		obj_.gameObject.SetActive (false);
		obj_.gameObject.SetActive(true);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		// Move_01_ with its default 0.3 s limit pushes the card out along negative z and back,
		// about 0.6 s in total; the voice coroutine started just before runs alongside and is not
		// awaited.
		yield return StartCoroutine(Move_01_(effectObj));
		// This pause counts scaled time, unlike the realtime clock used inside Move_01_.
		yield return new WaitForSeconds(1.0f);
		//召喚処理へ
		if (summon != null) {
			// summon is checked for null, so a caller may pass null just to play the animation.
			summon();
		}
	}
	/// <summary>
	/// The order is reversed from most other sequences: the card pops first and the effect is
	/// created only after Move_01_ has finished.
	/// </summary>
	IEnumerator APPEAR_NORMAL_001(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		obj_.gameObject.SetActive (false);
		obj_.gameObject.SetActive(true);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		yield return StartCoroutine(Move_01_(effectObj));
		// This is the only call using the five-argument EffectData form, with null as the last
		// argument; the other sequences use the four-argument form.
		EffectData eData_ = new EffectData (id_, target_, effectObj, effectObj,null);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		// The returned EffectBase is dereferenced without a check below, so StartEffect is
		// expected to return a live effect here.
		EffectBase eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			// Polled once per frame through yield return null; if the effect never raises its
			// event flag, this loop and therefore the summon callback wait indefinitely.
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//召喚処理へ
		while (true) {
			// A second, separate wait: summon fires only after the effect reports its end, not
			// merely its event.
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if (summon != null) {
			summon();
		}
	}
	/// <summary>
	/// The card stays hidden while the effect plays up to its event, then appears and fades in; the
	/// ids routed here include several status and special ids as well as normal ones.
	/// </summary>
	IEnumerator APPEAR_NORMAL_002(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		obj_.gameObject.SetActive (false);
		EffectData eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		// SetEffectOpen is called before StartEffect so the open kind is already part of eData_
		// when the effect is created.
		EffectBase eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		// The card is reactivated only after the event, so its appearance follows the effect's
		// timing rather than a fixed delay.
		obj_.gameObject.SetActive(true);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		// Move_02_ fades the child's UIPanel alpha from 0 to 1 over 0.2 s; the card's position is
		// not touched.
		yield return StartCoroutine(Move_02_(effectObj));
		//召喚処理へ
		while (true) {
			// The fade may finish before or after the effect ends; either way the callback waits
			// for the end flag.
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if (summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Same steps and timing as APPEAR_NORMAL_002, reached only through the APPEAR_NORMAL_007 id.
	/// </summary>
	IEnumerator APPEAR_NORMAL_007(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		obj_.gameObject.SetActive (false);
		EffectData eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		EffectBase eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		yield return StartCoroutine(Move_02_(effectObj));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if (summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Same order as APPEAR_NORMAL_002, but the reveal uses Move_01_ with a 0.5 s limit, so the
	/// push out and back takes about 1.0 s.
	/// </summary>
	IEnumerator APPEAR_NORMAL_008(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		obj_.gameObject.SetActive (false);
		EffectData eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		EffectBase eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		yield return StartCoroutine(Move_01_(effectObj,0.5f));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if (summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Reveal by Move_01_ at its default 0.3 s limit, about 0.6 s of out-and-back motion on z.
	/// </summary>
	IEnumerator APPEAR_NORMAL_009(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		obj_.gameObject.SetActive (false);
		EffectData eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		EffectBase eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		yield return StartCoroutine(Move_01_(effectObj));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if (summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Reveal by Move_04_ over 1.0 s: the card starts 200 units lower on z and eases onto its
	/// current z.
	/// </summary>
	IEnumerator APPEAR_NORMAL_010(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		obj_.gameObject.SetActive (false);
		EffectData eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		EffectBase eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		yield return StartCoroutine(Move_04_(effectObj,1.0f));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if (summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Same fade-in reveal through Move_02_ as APPEAR_NORMAL_002.
	/// </summary>
	IEnumerator APPEAR_NORMAL_011(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		obj_.gameObject.SetActive (false);
		EffectData eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		EffectBase eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		yield return StartCoroutine(Move_02_(effectObj));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if (summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Same steps as APPEAR_NORMAL_009: event wait, reveal, default-length Move_01_, end wait.
	/// </summary>
	IEnumerator APPEAR_NORMAL_012(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		obj_.gameObject.SetActive (false);
		EffectData eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		EffectBase eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		yield return StartCoroutine(Move_01_(effectObj));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if (summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Same steps as APPEAR_NORMAL_012.
	/// </summary>
	IEnumerator APPEAR_NORMAL_020(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		obj_.gameObject.SetActive (false);
		EffectData eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		EffectBase eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		yield return StartCoroutine(Move_01_(effectObj));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if (summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Shared by APPEAR_NORMAL_021_001 and APPEAR_NORMAL_021_002; it differs from APPEAR_NORMAL_020
	/// only by hiding a node inside the spawned effect.
	/// </summary>
	IEnumerator APPEAR_NORMAL_021(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		obj_.gameObject.SetActive (false);
		EffectData eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		// The node under the new effect's transform is hidden in the same frame StartEffect ran,
		// before the first poll; RemoveCardTexture skips a path that does not resolve.
		EffectBase eBase_ = EffectControl.self.StartEffect(eData_);
		//画像イメージ入れ替え
		RemoveCardTexture (eBase_,"offset/Chara_image");
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		yield return StartCoroutine(Move_01_(effectObj));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if (summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Same steps as APPEAR_NORMAL_020.
	/// </summary>
	IEnumerator APPEAR_NORMAL_022(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		obj_.gameObject.SetActive (false);
		EffectData eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		EffectBase eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		yield return StartCoroutine(Move_01_(effectObj));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if (summon != null) {
			summon();
		}
	}



//	ゲームチェンジャー
	IEnumerator APPEAR_GAMECHANGER_001(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		// The game changer sequences follow the hidden-card pattern and most add a drop-in, a
		// sound effect or a screen quake after the reveal.
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		obj_.gameObject.SetActive(true);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_,0.5f));
		// The voice waits 0.5 s of scaled time while Move_04_ runs for 0.5 s of real time, so at a
		// time scale of 1 the voice starts about as the card lands.
		yield return StartCoroutine(Move_04_(effectObj,0.5f));
		//SE+ジャーク演出
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		// The sound effect and the QUAKE post effect fire right after the landing, before the end
		// wait; the two float values go to EffectControl unchanged.
		BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE,0.1f,0.03f);
		EffectControl.self.StartPostEffect(iData_);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Instead of a Move_ helper, this sequence animates effectObj's scale in four inline phases
	/// after the reveal.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_002(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		// The panel is fetched once here and used again after the reveal.
		UIPanel pnl_ = obj_.GetComponent<UIPanel>();
		obj_.gameObject.SetActive (false);
		EffectData eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		EffectBase eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		// Alpha is forced to 1 on reveal, so the card is fully opaque whatever alpha the panel had
		// before.
		pnl_.alpha = 1.0f;
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		{
			// Four 0.3 s phases each set the scale to 0.75 + 0.375 × a sine or cosine, and each
			// phase starts where the last one ended. Phase one runs sin 0° to 90°, scale 0.75 to
			// 1.125.
			float limitTime_ = 0.3f;
			// Each phase restarts its clock, so the phases run back to back even when a frame
			// overshoots a limit.
			float startTime_ = Time.realtimeSinceStartup;
			float moveRate = 0;
			Vector3 baseScale_ = Vector3.one * 0.75f;
			while (true){
				float nowTime_ = Time.realtimeSinceStartup - startTime_;
				// Quartic_OUT makes the growth fast at first and slow near the peak; phases two
				// and four use Quadratic_IN, which starts slow.
				moveRate = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT,0.0f,1.0f,nowTime_,limitTime_);
				float mDeg = 90 * moveRate;
				float mSin = Mathf.Sin(mDeg * Mathf.Deg2Rad);
				// baseScale_ / 2 is 0.375 per axis; the scale is overwritten every frame, not
				// multiplied, so the starting scale of effectObj plays no part.
				effectObj.transform.localScale = baseScale_ + baseScale_ / 2 * mSin;
				if(moveRate >= 1.0f){break;}
				yield return null;
			}
		}
		{
			// Phase two runs cos 0° to 80°: scale falls from 1.125 to 0.75 + 0.375 × 0.174 ≈
			// 0.815, where phase three begins.
			float limitTime_ = 0.3f;
			float startTime_ = Time.realtimeSinceStartup;
			float moveRate = 0;
			Vector3 baseScale_ = Vector3.one * 0.75f;
			while (true){
				float nowTime_ = Time.realtimeSinceStartup - startTime_;
				moveRate = EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_IN,0.0f,1.0f,nowTime_,limitTime_);
				float mDeg = 80 * moveRate;
				float mSin = Mathf.Cos(mDeg * Mathf.Deg2Rad);
				effectObj.transform.localScale = baseScale_ + baseScale_ / 2 * mSin;
				if(moveRate >= 1.0f){break;}
				yield return null;
			}
		}
		{
			// Phase three runs sin 10° to 20°, a small rebound from ≈ 0.815 to 0.75 + 0.375 ×
			// 0.342 ≈ 0.878.
			float limitTime_ = 0.3f;
			float startTime_ = Time.realtimeSinceStartup;
			float moveRate = 0;
			Vector3 baseScale_ = Vector3.one * 0.75f;
			while (true){
				float nowTime_ = Time.realtimeSinceStartup - startTime_;
				moveRate = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT,0.0f,1.0f,nowTime_,limitTime_);
				float mDeg = (10 + 10 * moveRate);
				float mSin = Mathf.Sin(mDeg * Mathf.Deg2Rad);
				effectObj.transform.localScale = baseScale_ + baseScale_ / 2 * mSin;
				if(moveRate >= 1.0f){break;}
				yield return null;
			}
		}
		{
			// Phase four runs cos 70° to 90°, from ≈ 0.878 back to exactly 0.75, so the card ends
			// at a uniform scale of 0.75.
			float limitTime_ = 0.3f;
			float startTime_ = Time.realtimeSinceStartup;
			float moveRate = 0;
			Vector3 baseScale_ = Vector3.one * 0.75f;
			while (true){
				float nowTime_ = Time.realtimeSinceStartup - startTime_;
				moveRate = EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_IN,0.0f,1.0f,nowTime_,limitTime_);
				float mDeg = 70 + 20 * moveRate;
				float mSin = Mathf.Cos(mDeg * Mathf.Deg2Rad);
				effectObj.transform.localScale = baseScale_ + baseScale_ / 2 * mSin;
				if(moveRate >= 1.0f){break;}
				yield return null;
			}
		}
		//召喚処理へ
		while (true) {
			// The four phases take about 1.2 s of real time before this end wait starts.
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if (summon != null) {
			summon();
		}
	}
	/// <summary>
	/// The voice here is played inline instead of through SummonVoiceCor, so it starts in the same
	/// frame as the reveal with no delay and no type filter.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_004(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		BattleData.VOICECHECKDATA cData_ = (BattleData.VOICECHECKDATA)new BattleData.VOICECHECKDATA(BattleData.VOICECHECKDATA.TIMING.SUMMON,cdid_);
		// The record returned by GetVoice_Specials replaces the request and is what StartVoice
		// receives.
		cData_ = ConnectControl.self.GetVoice_Specials(cData_);
		ConnectControl.self.StartVoice(cData_);
		//SE+ジャーク演出
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		// Here the sound and quake come before the fade-in, so they accompany the card appearing
		// rather than follow it.
		BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE,0.1f,0.03f);
		EffectControl.self.StartPostEffect(iData_);
		yield return StartCoroutine(Move_02_(effectObj));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if (summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Reveal by Move_03_: the card slides down 150 units onto its position while fading in over
	/// 0.5 s.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_005(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		BattleData.VOICECHECKDATA cData_ = (BattleData.VOICECHECKDATA)new BattleData.VOICECHECKDATA(BattleData.VOICECHECKDATA.TIMING.SUMMON,cdid_);
		cData_ = ConnectControl.self.GetVoice_Specials(cData_);
		ConnectControl.self.StartVoice(cData_);
		yield return StartCoroutine(Move_03_(effectObj));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Same steps as APPEAR_GAMECHANGER_011 and 015: inline voice, then the 0.2 s fade.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_006(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		BattleData.VOICECHECKDATA cData_ = (BattleData.VOICECHECKDATA)new BattleData.VOICECHECKDATA(BattleData.VOICECHECKDATA.TIMING.SUMMON,cdid_);
		cData_ = ConnectControl.self.GetVoice_Specials(cData_);
		ConnectControl.self.StartVoice(cData_);
		yield return StartCoroutine(Move_02_(effectObj));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// The voice is delayed 0.3 s of scaled time and not awaited, so it can start after the 0.2 s
	/// fade has ended.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_007(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_,0.3f));
		yield return StartCoroutine(Move_02_(effectObj));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// The card is shown at full alpha right after the event and held still for 2.6 s before the
	/// voice and the pop.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_008(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		UIPanel pnl_ = obj_.GetComponent<UIPanel>();
		obj_.gameObject.SetActive(true);
		pnl_.alpha = 1.0f;
		// Scaled-time hold; nothing here pauses the effect, which keeps playing meanwhile.
		yield return new WaitForSeconds(2.6f);
		//音声
		BattleData.VOICECHECKDATA cData_ = (BattleData.VOICECHECKDATA)new BattleData.VOICECHECKDATA(BattleData.VOICECHECKDATA.TIMING.SUMMON,cdid_);
		cData_ = ConnectControl.self.GetVoice_Specials(cData_);
		ConnectControl.self.StartVoice(cData_);
		// Move_01_ at 0.5 s gives about 1.0 s of z motion, after which the sound and quake fire.
		yield return StartCoroutine(Move_01_(effectObj,0.5f));
		//SE+ジャーク
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE,0.1f,0.03f);
		EffectControl.self.StartPostEffect(iData_);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Same steps as APPEAR_GAMECHANGER_007: voice delayed 0.3 s and the 0.2 s fade.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_009(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_,0.3f));
		yield return StartCoroutine(Move_02_(effectObj));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Inline voice, a 0.3 s Move_04_ drop, then sound and quake.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_010(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		obj_.gameObject.SetActive (false);
		EffectData eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		EffectBase eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		BattleData.VOICECHECKDATA cData_ = (BattleData.VOICECHECKDATA)new BattleData.VOICECHECKDATA(BattleData.VOICECHECKDATA.TIMING.SUMMON,cdid_);
		cData_ = ConnectControl.self.GetVoice_Specials(cData_);
		ConnectControl.self.StartVoice(cData_);
		yield return StartCoroutine(Move_04_(effectObj,0.3f));
		//SE+ジャーク
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE,0.1f,0.03f);
		EffectControl.self.StartPostEffect(iData_);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Inline voice and the Move_02_ fade, with no sound effect or quake.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_011(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		BattleData.VOICECHECKDATA cData_ = (BattleData.VOICECHECKDATA)new BattleData.VOICECHECKDATA(BattleData.VOICECHECKDATA.TIMING.SUMMON,cdid_);
		cData_ = ConnectControl.self.GetVoice_Specials(cData_);
		ConnectControl.self.StartVoice(cData_);
		yield return StartCoroutine(Move_02_(effectObj));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Like APPEAR_GAMECHANGER_008 without the 2.6 s hold: inline voice, a 0.5 s Move_01_, sound
	/// and quake.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_012(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		BattleData.VOICECHECKDATA cData_ = (BattleData.VOICECHECKDATA)new BattleData.VOICECHECKDATA(BattleData.VOICECHECKDATA.TIMING.SUMMON,cdid_);
		cData_ = ConnectControl.self.GetVoice_Specials(cData_);
		ConnectControl.self.StartVoice(cData_);
		yield return StartCoroutine(Move_01_(effectObj,0.5f));
		//SE+ジャーク
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE,0.1f,0.03f);
		EffectControl.self.StartPostEffect(iData_);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Same steps as APPEAR_GAMECHANGER_005, sliding down from 150 units above with the fade.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_013(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		BattleData.VOICECHECKDATA cData_ = (BattleData.VOICECHECKDATA)new BattleData.VOICECHECKDATA(BattleData.VOICECHECKDATA.TIMING.SUMMON,cdid_);
		cData_ = ConnectControl.self.GetVoice_Specials(cData_);
		ConnectControl.self.StartVoice(cData_);
		yield return StartCoroutine(Move_03_(effectObj));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Same steps as APPEAR_GAMECHANGER_010.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_014(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		BattleData.VOICECHECKDATA cData_ = (BattleData.VOICECHECKDATA)new BattleData.VOICECHECKDATA(BattleData.VOICECHECKDATA.TIMING.SUMMON,cdid_);
		cData_ = ConnectControl.self.GetVoice_Specials(cData_);
		ConnectControl.self.StartVoice(cData_);
		yield return StartCoroutine(Move_04_(effectObj,0.3f));
		//SE+ジャーク
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE,0.1f,0.03f);
		EffectControl.self.StartPostEffect(iData_);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Same steps as APPEAR_GAMECHANGER_011.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_015(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		BattleData.VOICECHECKDATA cData_ = (BattleData.VOICECHECKDATA)new BattleData.VOICECHECKDATA(BattleData.VOICECHECKDATA.TIMING.SUMMON,cdid_);
		cData_ = ConnectControl.self.GetVoice_Specials(cData_);
		ConnectControl.self.StartVoice(cData_);
		yield return StartCoroutine(Move_02_(effectObj));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// The voice starts right after StartEffect, before the event, so it overlaps the effect's
	/// build-up rather than the reveal.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_016(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		// A 0.5 s drop, then sound and quake.
		yield return StartCoroutine(Move_04_(effectObj,0.5f));
		//SE+ジャーク
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE,0.1f,0.03f);
		EffectControl.self.StartPostEffect(iData_);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Two filtered voice requests are scheduled: type 1 at once and type 2 after 1.0 s. Each
	/// repeats the lookup, so as long as GetVoice_Specials yields the same voice value both times
	/// exactly one plays: the first when GetVoice() is non-zero, the second when it is zero.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_017(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		//音声
		StartCoroutine(SummonVoiceCor(cdid_,0.0f,1));
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		yield return StartCoroutine(Move_04_(effectObj,0.5f));
		//数秒後
		StartCoroutine(SummonVoiceCor(cdid_,1.0f,2));
		// This landing gets a quake but no sound effect.
		BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE,0.1f,0.03f);
		EffectControl.self.StartPostEffect(iData_);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// No Move_ helper runs; the card appears at the event, and the voice follows 3.0 s later in
	/// its own coroutine.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_018(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_,3.0f));
		//召喚処理へ
		while (true) {
			// The voice coroutine is not awaited, so summon can run before the voice if the effect
			// ends within those 3 s.
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// The voice starts with the effect; the reveal is a slow 1.5 s Move_04_ drop with no sound or
	/// quake.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_019(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//召喚処理へ
		yield return StartCoroutine(Move_04_(effectObj,1.5f));
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// The voice is scheduled 0.5 s after the event and the card simply appears, with no movement.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_020(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//音声
		StartCoroutine(SummonVoiceCor(cdid_,0.5f));
		//演出
		obj_.gameObject.SetActive(true);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Voice with the effect, then the fade-in at the event.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_021(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		yield return StartCoroutine(Move_02_(effectObj));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Voice with the effect, a 0.5 s pop, then a different quake kind.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_022(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		yield return StartCoroutine(Move_01_(effectObj,0.5f));
		//振動
		BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE_WEEKLY,0.3f,0.09f);
		EffectControl.self.StartPostEffect(iData_);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// The only sequence whose voice starts after the effect's end, in the same frame summon is
	/// called.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_023(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		yield return StartCoroutine(Move_02_(effectObj));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Voice with the effect and a 0.5 s Move_01_ pop, with no sound or quake.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_024(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		yield return StartCoroutine(Move_01_(effectObj,0.5f));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Voice with the effect and a bare reveal; no movement, sound or quake.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_025(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Same steps as APPEAR_GAMECHANGER_021.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_026(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//音声
		StartCoroutine(SummonVoiceCor(cdid_));
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		yield return StartCoroutine(Move_02_(effectObj));
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Hides the character image node inside the effect and times the voice from the effect's
	/// start.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_027(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//画像イメージ入れ替え
		RemoveCardTexture (eBase_,"offset/Chara_image");
		// 1.9 s of scaled time from StartEffect, independent of when the event arrives.
		StartCoroutine(SummonVoiceCor(cdid_,1.9f));
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		// After this landing only the sound effect plays; there is no quake.
		yield return StartCoroutine(Move_04_(effectObj,0.5f));
		//SE
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Hides one nested node and switches off the SpriteRenderer of another, then follows the usual
	/// drop-and-sound reveal.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_028(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		// Both nodes are found by path under the effect's transform; a path that does not resolve
		// is skipped without error.
		eBase_ = EffectControl.self.StartEffect(eData_);
		//画像イメージ入れ替え
		RemoveCardTexture (eBase_,"offset/Chara_image/Eff_GAp_028_kapai");
		RendererOff (eBase_,"offset/Chara_image/cardlight");
		// The voice comes 3.0 s after the effect starts and is not awaited.
		StartCoroutine(SummonVoiceCor(cdid_,3.0f));
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		yield return StartCoroutine(Move_04_(effectObj,0.5f));
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Hides the character image node, voice at 3.0 s, a 0.5 s drop and a sound on landing.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_029(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//画像イメージ入れ替え
		RemoveCardTexture (eBase_,"offset/Chara_image");
		StartCoroutine(SummonVoiceCor(cdid_,3.0f));
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		yield return StartCoroutine(Move_04_(effectObj,0.5f));
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Switches off renderers rather than hiding nodes, before the usual drop and sound.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_030(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		// Only the renderers are disabled, not their objects, so any scripts or children on those
		// nodes stay active.
		eBase_ = EffectControl.self.StartEffect(eData_);
		//画像イメージ入れ替え
		RendererOff (eBase_,"offset/Chara_image /xx");
		RendererOff (eBase_,"offset/Chara_image /cardlight");
		StartCoroutine(SummonVoiceCor(cdid_,3.0f));
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		yield return StartCoroutine(Move_04_(effectObj,0.5f));
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Same steps as APPEAR_GAMECHANGER_029.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_031(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//画像イメージ入れ替え
		RemoveCardTexture (eBase_,"offset/Chara_image");
		StartCoroutine(SummonVoiceCor(cdid_,3.0f));
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		yield return StartCoroutine(Move_04_(effectObj,0.5f));
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// The only sequence with a fixed wait before the event polling and a restore step after
	/// summon.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_032(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		// card_anim is hidden at once; Eff_broken_stone stays visible for a fixed 2.0 s of scaled
		// time before it is hidden.
		eBase_ = EffectControl.self.StartEffect(eData_);
		//画像イメージ入れ替え
		RemoveCardTexture (eBase_,"offset/card_anim");
		StartCoroutine(SummonVoiceCor(cdid_,3.0f));
		// Event polling starts only after this wait.
		yield return new WaitForSeconds (2.0f);
		RemoveCardTexture (eBase_,"offset/Eff_broken_stone");
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		yield return StartCoroutine(Move_04_(effectObj,0.5f));
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
		// The stone node is reactivated after summon returns, so it is visible again on this
		// effect instance afterward.
		RestoreCardTexture (eBase_,"offset/Eff_broken_stone");
	}
	/// <summary>
	/// Same steps as APPEAR_GAMECHANGER_031.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_033(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//画像イメージ入れ替え
		RemoveCardTexture (eBase_,"offset/Chara_image");
		StartCoroutine(SummonVoiceCor(cdid_,3.0f));
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		yield return StartCoroutine(Move_04_(effectObj,0.5f));
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Same steps as APPEAR_GAMECHANGER_033.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_034(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//画像イメージ入れ替え
		RemoveCardTexture (eBase_,"offset/Chara_image");
		StartCoroutine(SummonVoiceCor(cdid_,3.0f));
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		yield return StartCoroutine(Move_04_(effectObj,0.5f));
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Same pattern as APPEAR_GAMECHANGER_033, with the voice at 3.4 s.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_035(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//画像イメージ入れ替え
		RemoveCardTexture (eBase_,"offset/Chara_image ");
		StartCoroutine(SummonVoiceCor(cdid_,3.4f));
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		yield return StartCoroutine(Move_04_(effectObj,0.5f));
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Same pattern as APPEAR_GAMECHANGER_035, with the voice at 3.0 s.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_036(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//画像イメージ入れ替え
		RemoveCardTexture (eBase_,"offset/Chara_image ");
		StartCoroutine(SummonVoiceCor(cdid_,3.0f));
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		yield return StartCoroutine(Move_04_(effectObj,0.5f));
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Same steps as APPEAR_GAMECHANGER_033.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_037(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//画像イメージ入れ替え
		RemoveCardTexture (eBase_,"offset/Chara_image");
		StartCoroutine(SummonVoiceCor(cdid_,3.0f));
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		yield return StartCoroutine(Move_04_(effectObj,0.5f));
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	/// <summary>
	/// Switches off two renderers like APPEAR_GAMECHANGER_030, with the voice at 3.5 s.
	/// </summary>
	IEnumerator APPEAR_GAMECHANGER_038(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		obj_.gameObject.SetActive (false);
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//画像イメージ入れ替え
		RendererOff (eBase_,"offset/Chara_image /xx");
		RendererOff (eBase_,"offset/Chara_image /cardlight");
		StartCoroutine(SummonVoiceCor(cdid_,3.5f));
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		obj_.gameObject.SetActive(true);
		yield return StartCoroutine(Move_04_(effectObj,0.5f));
		ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_SET_2);
		//召喚処理へ
		while (true) {
			if (eBase_.GetEffectEnd()){//エフェクトの終了チェック
				break;
			}
			yield return null;
		}
		if(summon != null) {
			summon();
		}
	}
	//ゲームチェンジャー用攻撃
	IEnumerator ATTACK_GAMECHANGER_NORMAL_038(SummonWaitAction summon,TCGCommon.EFFECT_ID id_, EffectControl.EFFECTTARGET target_,GameObject effectObj,long cdid_){
		// Leaves child 0's active state as it is and plays no voice; the effect is still opened
		// with the APPEAR kind.
		EffectData eData_ = new EffectData ();
		EffectBase eBase_ = null;
		eData_ = new EffectData (id_, target_, effectObj, effectObj);
		//効果概要のセット
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.APPEAR);
		eBase_ = EffectControl.self.StartEffect(eData_);
		//エフェクトイベント待ち
		while (true) {
			if (eBase_.GetIsEvent()){//エフェクト側からのイベントチェック
				break;
			}
			yield return null;
		}
		//演出
		StartCoroutine(Move_05_(effectObj,0.5f));
		// Move_05_ spins for 0.5 s in parallel while Move_01_ pushes out and back over about 1.1
		// s, so the spin and its redraw finish during the push-out.
		yield return StartCoroutine(Move_01_(effectObj,0.55f));
		//召喚処理へ
		if(summon != null) {
			// Here summon runs after the event and the motion without waiting for the effect's end
			// flag.
			summon();
		}
	}

//***********************************************************************************************

	IEnumerator Move_01_(GameObject effectObj,float limit_ = 0.3f) {
		// Moves effectObj to z = -150 and back while keeping x and y; each half lasts limit_
		// seconds of real time, so the default gives 0.6 s in total.
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		UIPanel pnl_ = obj_.GetComponent<UIPanel>();
		float limitTime_ = limit_;
		float startTime_ = Time.realtimeSinceStartup;
		float moveRate = 0;
		// Forces the panel opaque, so this helper also works as the reveal after child 0 is
		// re-enabled.
		pnl_.alpha = 1.0f;
		while (true){
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			// Quartic_OUT front-loads the outward motion; the loop ends only once GetEasing
			// returns at least 1.0.
			moveRate = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT,0.0f,1.0f,nowTime_,limitTime_);
			float mSin = Mathf.Sin(90 * moveRate * Mathf.Deg2Rad);
			// z is written as an absolute value, not an offset. Example: at rate 0.5, z = -150 ×
			// sin 45° ≈ -106.
			float z_ = -150f * mSin;
			Vector3 newVec3_ = new Vector3(effectObj.transform.localPosition.x,effectObj.transform.localPosition.y,z_);
			effectObj.transform.localPosition = newVec3_;
			if(moveRate >= 1.0f){break;}
			yield return null;
		}

		// Restarting the clock makes the return half last a full limit_, however far the first
		// loop overshot.
		startTime_ = Time.realtimeSinceStartup;
		while (true){
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			moveRate = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN,0.0f,1.0f,nowTime_,limitTime_);
			// Feeding 1 − rate into the sine mirrors the first half, so z runs from -150 back to
			// exactly 0 at rate 1.
			float mSin = Mathf.Sin(90 * (1.0f - moveRate) * Mathf.Deg2Rad);
			float z_ = -150f * mSin;
			Vector3 newVec3_ = new Vector3(effectObj.transform.localPosition.x,effectObj.transform.localPosition.y,z_);
			effectObj.transform.localPosition = newVec3_;
			if(moveRate >= 1.0f){break;}
			yield return null;
		}
	}

	/// <summary>
	/// Fades child 0's UIPanel alpha linearly from 0 to 1 over 0.2 s of real time; at 0.1 s alpha
	/// is 0.5. Position and scale stay untouched.
	/// </summary>
	IEnumerator Move_02_(GameObject effectObj) {
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		UIPanel pnl_ = obj_.GetComponent<UIPanel>();
		float limitTime_ = 0.2f;
		float startTime_ = Time.realtimeSinceStartup;
		float moveRate = 0;
		while (true){
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			// Min clamps alpha at 1 after a long frame, and the same value ends the loop.
			moveRate = Mathf.Min(1.0f,nowTime_ / limitTime_);
			pnl_.alpha = moveRate;
			if(moveRate >= 1.0f){break;}
			yield return null;
		}
	}

	/// <summary>
	/// Slides effectObj down from 150 units above its current local position to that position while
	/// fading in, both linear over 0.5 s; at 0.25 s it is 75 units above with alpha 0.5.
	/// </summary>
	IEnumerator Move_03_(GameObject effectObj) {
		GameObject obj_ = effectObj.transform.GetChild (0).gameObject;
		UIPanel pnl_ = obj_.GetComponent<UIPanel>();

		// Both endpoints are captured once, so the target is the position effectObj had when the
		// helper started.
		Vector3 startVec3 = effectObj.transform.localPosition + Vector3.up * 150f;
		Vector3 endVec3 = effectObj.transform.localPosition;


		float limitTime_ = 0.5f;
		float startTime_ = Time.realtimeSinceStartup;
		float moveRate = 0;
		while (true){
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			moveRate = Mathf.Min(1.0f,nowTime_ / limitTime_);
			pnl_.alpha = moveRate;
			// The first frame already places the card at the raised start, so it jumps up 150
			// units before sliding down.
			effectObj.transform.localPosition = Vector3.Lerp(startVec3,endVec3,moveRate);
			if(moveRate >= 1.0f){break;}
			yield return null;
		}
	}


	/// <summary>
	/// Brings effectObj in along z from 200 units below its current z to that z, with Quartic_IN
	/// easing, so it starts slow and arrives fast.
	/// </summary>
	IEnumerator Move_04_(GameObject effectObj,float limit_ = 0.3f) {
		TCGCommon.BattleDebugLog ("Move_04_");
		// Vector3.back is (0, 0, -1), so the start z is the current z minus 200; a card at z 0
		// starts at -200.
		Vector3 startVec3 = effectObj.transform.localPosition + Vector3.back * 200f;
		Vector3 endVec3 = effectObj.transform.localPosition;
		float limitTime_ = limit_;
		float startTime_ = Time.realtimeSinceStartup;
		float moveRate = 0;
		while (true){
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			moveRate = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN,0.0f,1.0f,nowTime_,limitTime_);
			Vector3 vec3_ = Vector3.Lerp(startVec3,endVec3,moveRate);
			// Only the lerped z is applied; x and y are reread each frame and left as they are.
			effectObj.transform.localPosition = new Vector3(effectObj.transform.localPosition.x,effectObj.transform.localPosition.y,vec3_.z);
			// Logs the easing rate every frame through TCGCommon.BattleDebugLog.
			TCGCommon.BattleDebugLog ("Move_04_::RATE::" + moveRate.ToString());
			if(moveRate >= 1.0f){break;}
			yield return null;
		}
	}
	/// <summary>
	/// Spins effectObj two full turns about y over limit_ seconds with Quadratic_OUT easing, and
	/// calls BattleFieldCard.DrawUpdate on the first frame the angle passes 90°.
	/// </summary>
	IEnumerator Move_05_(GameObject effectObj,float limit_ = 0.3f) {
		TCGCommon.BattleDebugLog ("Move_05_");
		float limitTime_ = limit_;
		float startTime_ = Time.realtimeSinceStartup;
		bool isChangeTexF_ = false;
		while (true){
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float moveRate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_OUT,0.0f,1.0f,nowTime_,limitTime_);
			float endY_ = 720.0f * moveRate_;
			// The rotation is replaced, not added, so any x or z tilt is dropped, and the card
			// ends at 720°, the same as no rotation. Example: rate 0.25 gives 180°.
			Quaternion endQua_ = Quaternion.Euler(new Vector3(0,endY_,0));
			effectObj.transform.localRotation = endQua_;
			// The flag makes the redraw happen once, although the angle stays above 90° for the
			// rest of the spin.
			if(isChangeTexF_ == false && endY_ > 90f){
				isChangeTexF_ = true;
				// effectObj needs a BattleFieldCard component; without one GetComponent returns
				// null, this line throws and the coroutine stops.
				effectObj.GetComponent<BattleFieldCard>().DrawUpdate();
			}
			TCGCommon.BattleDebugLog ("Move_05_::RATE::" + moveRate_.ToString());
			if(moveRate_ >= 1.0f){break;}
			yield return null;
		}
	}

	/// <summary>
	/// Looks up and plays the summon voice for cdid after a delay; type_ 0 always plays, 1 plays
	/// only when GetVoice() is non-zero, 2 only when it is zero.
	/// </summary>
	IEnumerator SummonVoiceCor(long cdid,float limitTime = 0.0f, int type_ = 0){
		// The delay counts scaled time, so it stretches or shrinks with Time.timeScale.
		yield return new WaitForSeconds (limitTime);
		bool isF_ = true;
		BattleData.VOICECHECKDATA cData_ = (BattleData.VOICECHECKDATA)new BattleData.VOICECHECKDATA(BattleData.VOICECHECKDATA.TIMING.SUMMON,cdid);
		cData_ = ConnectControl.self.GetVoice_Specials(cData_);
		// Any type_ other than 1 or 2 behaves like 0.
		switch(type_){
		case 1:
			if(cData_.GetVoice() == 0){ isF_ = false;}
			break;
		case 2:
			if(cData_.GetVoice() != 0){ isF_ = false;}
			break;
		}
		if(isF_ == true){
			ConnectControl.self.StartVoice(cData_);
		}
	}



	//**********************************************************************************************

	void RemoveCardTexture(EffectBase eBase_,string changeCardObjectPath){
		Transform imgObj = eBase_.transform.FindChild (changeCardObjectPath);
		if(imgObj != null){
			imgObj.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Reactivates the node that RemoveCardTexture hid, also skipping a missing path.
	/// </summary>
	void RestoreCardTexture(EffectBase eBase_,string changeCardObjectPath){
		Transform imgObj = eBase_.transform.FindChild (changeCardObjectPath);
		if(imgObj != null){
			imgObj.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Disables only the SpriteRenderer; the GameObject stays active, and a node without a
	/// SpriteRenderer is left alone.
	/// </summary>
	void RendererOff(EffectBase eBase_,string changeCardObjectPath){
		Transform imgObj = eBase_.transform.FindChild (changeCardObjectPath);
		if(imgObj != null){
			SpriteRenderer renderer = imgObj.GetComponent<SpriteRenderer> ();
			if(renderer != null){
				renderer.enabled = false;
			}
		}
	}

	/// <summary>
	/// Puts the card's HAND texture for cdid_ into the SpriteRenderer at the given path and
	/// rescales the node to match.
	/// </summary>
	void ChangeCardTexture(EffectBase eBase_,string changeCardObjectPath,long cdid_){
		SpriteRenderer renderer = null;
		Transform imgObj = eBase_.transform.FindChild (changeCardObjectPath);
		if (imgObj != null) {
			renderer = imgObj.GetComponent<SpriteRenderer>();
		}
		else{
			// Unlike the other path helpers, a missing node is reported through Debug.LogError;
			// the method then returns without changing anything.
			Debug.LogError("ChangeCardTexture object not found: " + eBase_.name + ", " + changeCardObjectPath);
		}


		if (renderer != null) {
			// The card data and texture are looked up only when a SpriteRenderer was found.
			BattleData.CARDDATA cData_ = ConnectControl.self.GetBaseCardData (cdid_);
			Texture tex_ = ConnectControl.self.GetTexData(cData_.GetMID()).GetTexture(BattleData.TEXDATA.TEX.HAND);
			if(renderer != null && tex_ != null){
				// The node's scale is multiplied by 789 / width and 1068 / height: a 1578 × 2136
				// texture halves both axes and a 789 × 1068 one leaves them unchanged. Because it
				// multiplies, calling this twice on one node compounds the factor.
				Vector2 size1 = new Vector2 (789f, 1068f);
				Vector2 size2 = new Vector2 (tex_.width, tex_.height);
				imgObj.localScale = new Vector3(imgObj.localScale.x * size1.x / size2.x,imgObj.localScale.y * size1.y / size2.y,imgObj.localScale.z); 
				// The sprite covers the whole texture, pivots at the centre and uses 100 pixels
				// per unit; the cast requires the texture to be a Texture2D.
				renderer.sprite = Sprite.Create((Texture2D)tex_, new Rect(0, 0, tex_.width,tex_.height), new Vector2(0.5f, 0.5f),100.0f);
				// The sprite name carries the card id, so the swapped sprite can be told apart in
				// the hierarchy.
				renderer.sprite.name = "ChangedCard_" + cdid_;
			}
		}
	}

	/// <summary>
	/// Bundles an object, a time limit, an id, a voice flag and a voice delay; the fields are
	/// private with getters only, so a value cannot change after construction and is copied on
	/// assignment as a struct.
	/// </summary>
	public struct MOVEDATA{
		GameObject obj;
		float limitTime;
		float cdid;
		bool voice;
		float voiceTime;

		/// <summary>
		/// The constructor assigns every field, the only way to give this struct values other than
		/// its defaults.
		/// </summary>
		public MOVEDATA(GameObject Obj_, float limitTime_,float cdid_,bool voice_,float voiceTime_){
			obj = Obj_;
			limitTime = limitTime_;
			cdid = cdid_;
			voice = voice_;
			voiceTime = voiceTime_;
		}

		/// <summary>
		/// The getters return the stored values as they were passed to the constructor.
		/// </summary>
		public GameObject GetObj(){ return obj; }
		public float GetLimitTime(){ return limitTime; }
		public float GetCdid(){ return cdid; }
		public bool GetVoice(){ return voice; }
		public float GetVoiceTime(){ return voiceTime; }
	}


}
