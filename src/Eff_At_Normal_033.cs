/*
 * Plays a dark attack effect. Awake registers StartCor as the effect action, and the EffectMove
 * coroutine that StartCor starts sets SetIsEvent(true) once the full GetAllTime span has passed.
 * It then hides the object when GetEndTimer reports true.
 */
using UnityEngine;
using System.Collections;
 
/// <summary>
/// Eff at normal 033.
/// </summary>
public class Eff_At_Normal_033 : EffectBase {
	[SerializeField]
	private float[] limitTimes = new float[1];

	//初期化時に最初に呼ばれる.
	void Awake() {
		action = new EffectAction(StartCor);
	}

	//発動時の処理.
	private void StartCor() {
		btg = StartCoroutine(EffectMove());
	}

	//演出の処理.
	IEnumerator EffectMove() {
		float baseTime_ = 0;
		float limitTime_ = 0;
		float rate_ = 0;
		// Overwrites element 0 on every run, so its inspector value is ignored.
		limitTimes[0] = GetAllTime();
		ConnectControl.self.StartSe(SoundConfig.SE_Type.ATTACK_DARK);
		this.transform.localPosition = effectPos[1];
		for (int i = 0; i < limitTimes.Length; baseTime_ += limitTime_, i++) {
			limitTime_ = limitTimes[i];
			rate_ = 0;
			while (true) {
				rate_ = Mathf.Min(1, GetNowTime(baseTime_) / limitTime_);
				if (rate_ >= 1) {
					break;
				}
				yield return null;
			}
			switch (i) {
			case 0:
				SetIsEvent(true);
				break;
			}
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
