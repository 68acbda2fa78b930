/*
 * Plays spell effect 08: EffectMove clears the event flag, waits the serialized first phase length
 * and sets the flag, then waits for GetEndTimer and hides the object.
 */
using UnityEngine;
using System.Collections;
 
/// <summary>
/// Eff at spell 008.
/// </summary>
public class Eff_At_Spell_008 : EffectBase {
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
		this.transform.localPosition = effectPos[1];
		ConnectControl.self.StartSe(SoundConfig.SE_Type.SPELL_EFFECT_08);
		// limitTimes[0] is not recomputed here, so the inspector value alone decides how far
		// GetNowTime must run before SetIsEvent(true) fires.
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
