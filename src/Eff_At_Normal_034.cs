/*
 * Plays an all-target dark attack effect through the same Awake, StartCor and EffectMove chain:
 * SetIsEvent(true) fires at half of GetAllTime, and the object is deactivated once GetEndTimer is
 * true.
 */
using UnityEngine;
using System.Collections;
 
/// <summary>
/// Eff at normal 034.
/// </summary>
public class Eff_At_Normal_034 : EffectBase {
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
		// Halves the total time for the first phase; for example, a GetAllTime of 2 sets the event
		// to fire when GetNowTime reaches 1.
		limitTimes[0] = GetAllTime()/2;
		ConnectControl.self.StartSe(SoundConfig.SE_Type.ATTACK_DARK_ALL);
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
		// Resets the stored coroutine handle after the object is hidden.
		btg = null;
		yield break;
	}
}
