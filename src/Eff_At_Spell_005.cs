/*
 * Plays spell effect 05: EffectMove clears the event flag, waits nine tenths of GetAllTime and
 * sets the flag, then waits for GetEndTimer and deactivates the object.
 */
using UnityEngine;
using System.Collections;
 
/// <summary>
/// Eff at spell 005.
/// </summary>
public class Eff_At_Spell_005 : EffectBase {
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
		// Nine tenths of the total; for example, a GetAllTime of 2 gives 2 - 0.2 = 1.8 before the
		// event.
		limitTimes[0] = GetAllTime()-GetAllTime()/10;
		this.transform.localPosition = effectPos[1];
		ConnectControl.self.StartSe(SoundConfig.SE_Type.SPELL_EFFECT_05);
		for (int i = 0; i < limitTimes.Length; baseTime_ += limitTime_, i++) {
			limitTime_ = limitTimes[i];
			rate_ = 0;
			while (true) {
				rate_ = Mathf.Min(1, GetNowTime(baseTime_) / limitTime_);
				if (rate_ >= 1) {
					break;
				}
				// Yields one frame per check, so the event fires on the first frame the ratio
				// reaches 1.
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
