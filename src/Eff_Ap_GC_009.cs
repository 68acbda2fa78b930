/*
 * Runs a timed effect. Awake registers StartCor as the action, and StartCor starts the EffectMove
 * coroutine and keeps its handle in btg. The coroutine resets the first child and the effectObj
 * parts, turns part 003 for enemy targets, and plays a sound. It then waits out each limitTimes
 * stage, raising the event flag after the first one, and waits for GetEndTimer before deactivating
 * everything and clearing btg.
 */
using System.Collections;
using UnityEngine;

public class Eff_Ap_GC_009 : EffectBase {
	[SerializeField]
	private float[] limitTimes = new float[] {
		2.00f,
	};
	/// <summary>
	/// These values index effectObj, so effectObj needs at least three elements.
	/// </summary>
	private enum EFFECT_PARTS : int {
		PARTS_001 = 0,
		PARTS_002 = 1,
		PARTS_003 = 2,
	}

	private void Awake() {
		action = new EffectAction(StartCor);
	}


	/* エフェクト開始時に実行するコルーチン生成関数 */
	private void StartCor() {
		btg = StartCoroutine(EffectMove());
	}

	/* エフェクトのメインコルーチン */
	private IEnumerator EffectMove() {
		float baseTime_ = 0.00f, limitTime_ = 0.00f, rate_ = 0.00f;
		Transform trs_ = null;

		/* 初期化等 */

		gameObject.transform.localPosition = Vector3.zero;
		trs_ = gameObject.transform.GetChild(0);
		trs_.transform.localPosition = Vector3.zero;
		trs_.transform.gameObject.SetActive(false);

		if (effectObj != null) {
			for (int i = 0; i < effectObj.Length; i++) {
				effectObj[i].transform.position = transform.position;
				effectObj[i].transform.localScale = Vector3.one;
				effectObj[i].SetActive(false);
			}

			Quaternion qua_ = Quaternion.identity;

			// Enemy targets get a 180-degree Z rotation on part 003, while player targets keep
			// identity.
			switch (effectTarget) {
				case EffectControl.EFFECTTARGET.PLAYER_UNIT:
					break;
				case EffectControl.EFFECTTARGET.ENEMY_UNIT:
					qua_ = Quaternion.Euler(new Vector3(0.00f, 0.00f, 180.00f));
					break;
			}

			effectObj[(int)EFFECT_PARTS.PARTS_003].transform.localPosition = effectPos[0];
			effectObj[(int)EFFECT_PARTS.PARTS_003].transform.localRotation = qua_;
		}

		ConnectControl.self.StartSe(SoundConfig.SE_Type.GCAPR_09);

		/* ここからエフェクトを動かす */
		trs_.gameObject.SetActive(true);
		effectObj[(int)EFFECT_PARTS.PARTS_003].SetActive(true);

		for (int i = 0; i < limitTimes.Length; i++) {
			limitTime_ = limitTimes[i];
			rate_ = 0.00f;

			while (true) {
				// rate_ reaches 1 once GetNowTime(baseTime_) is at least limitTime_. With 2.00, a
				// result of 1.00 gives 0.5 and the coroutine yields another frame.
				rate_ = Mathf.Min(1.00f, GetNowTime(baseTime_) / limitTime_);
				if (rate_ >= 1.00f) {
					break;
				}
				yield return null;
			}

			switch (i) {
				//ダメージイベント発行
				case 0:
					SetIsEvent(true);
					break;
			}

			// baseTime_ accumulates the earlier stage lengths for the next GetNowTime call.
			baseTime_ = baseTime_ + limitTime_;
		}

		while (true) {
			if (GetEndTimer()) {
				break;
			}
			yield return null;
		}

		gameObject.SetActive(false);
		effectObj[(int)EFFECT_PARTS.PARTS_001].SetActive(false);
		effectObj[(int)EFFECT_PARTS.PARTS_002].SetActive(false);
		effectObj[(int)EFFECT_PARTS.PARTS_003].SetActive(false);

		// A null btg marks the coroutine as finished.
		btg = null;
		yield break;
	}
}
