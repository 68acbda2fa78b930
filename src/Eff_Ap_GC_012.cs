/*
 * Runs a timed effect with no object setup. StartCor starts EffectMove and keeps its handle in
 * btg. The coroutine plays a sound, waits one stage per limitTimes entry (2.5 by default) and then
 * sets the event flag, waits for GetEndTimer, and deactivates the object.
 */
using System.Collections;
using UnityEngine;

public class Eff_Ap_GC_012 : EffectBase {
	[SerializeField]
	private float[] limitTimes = new float[] {
		2.5f,
	};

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

		ConnectControl.self.StartSe(SoundConfig.SE_Type.GCAPR_12);

		/* ここからエフェクトを動かす */

		for (int i = 0; i < limitTimes.Length; i++) {
			limitTime_ = limitTimes[i];
			rate_ = 0.00f;

			while (true) {
				// The clamp stops the wait once GetNowTime(baseTime_) reaches limitTime_.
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

			baseTime_ = baseTime_ + limitTime_;
		}

		while (true) {
			if (GetEndTimer()) {
				break;
			}
			yield return null;
		}

		gameObject.SetActive(false);

		btg = null;
		yield break;
	}
}
