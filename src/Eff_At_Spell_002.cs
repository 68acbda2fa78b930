/*
 * Plays spell effect 02 without moving the object: EffectMove clears the event flag, waits half of
 * GetAllTime and sets the flag, then waits on GetEndTimer and deactivates.
 */
using UnityEngine;
using System.Collections;
 
/// <summary>
/// Eff at spell 002.
/// </summary>
public class Eff_At_Spell_002 : EffectBase {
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
		SetIsEvent(false);
		limitTimes[0] = GetAllTime()/2;
		ConnectControl.self.StartSe(SoundConfig.SE_Type.SPELL_EFFECT_02);
		// Each loop step adds the finished phase length to baseTime_, so any extra serialized
		// elements are timed from the end of the previous phase.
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
