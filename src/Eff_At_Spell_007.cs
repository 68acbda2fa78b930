/*
 * Plays a gas spout effect: EffectMove clears the event flag, moves to effectPos[1], waits half of
 * GetAllTime and sets the flag, then hides the object after GetEndTimer returns true.
 */
using UnityEngine;
using System.Collections;
 
/// <summary>
/// Eff at spell 007.
/// </summary>
public class Eff_At_Spell_007 : EffectBase {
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
		this.transform.localPosition = effectPos[1];
		ConnectControl.self.StartSe(SoundConfig.SE_Type.GAS_SPOUT);
		for (int i = 0; i < limitTimes.Length; baseTime_ += limitTime_, i++) {
			limitTime_ = limitTimes[i];
			rate_ = 0;
			while (true) {
				// Mathf.Min caps the ratio at 1, so the break happens on the first frame that
				// elapsed time reaches the phase length.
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
