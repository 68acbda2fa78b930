/*
 * Clears the event flag and takes the first stage length from GetNowTime(0). It then rotates the
 * effect according to the target's side and waits out that stage. Afterwards it raises the event
 * flag, waits for GetEndTimer, and deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class Eff_Sta_016 : EffectBase {
	
	[SerializeField]
	private float[] limitTimes = new float[1];

	// Awake
	private void Awake() {
		action = new EffectAction(StartCor);
	}

	// Start
	private void StartCor() {
		btg = StartCoroutine(EffectMove());
	}

	// エフェクト移動
	private IEnumerator EffectMove() {
		float baseTime_	= 0;
		float limitTime_= 0;
		float rate_		= 0;
		SetIsEvent (false);
		limitTimes[0] = GetNowTime (0) - 0.0f;
		switch (effectTarget) {
			case EffectControl.EFFECTTARGET.PLAYER:
			case EffectControl.EFFECTTARGET.PLAYER_UNIT:
				// Player-side targets are turned 180 degrees about Z and enemy-side targets face
				// 0; any other target keeps its current rotation.
				transform.localRotation = Quaternion.Euler(0,0,-180);
				break;
			case EffectControl.EFFECTTARGET.ENEMY:
			case EffectControl.EFFECTTARGET.ENEMY_UNIT:
				transform.localRotation = Quaternion.Euler(0,0, 0);
				break;
		}
		// エフェクトタイマー処理
		for (int i = 0; i < limitTimes.Length; baseTime_ += limitTime_, ++i) {
			switch (i) {
				case 0:
					limitTime_ = limitTimes [i];
					rate_ = 0;
					while (true) {
						rate_ = Mathf.Min (1, GetNowTime (baseTime_) / limitTime_);
						if (rate_ >= 1) break;
						yield return null;
					}
					break;
				case 1:
					// This runs only if the serialized array has at least two entries; it waits
					// until the event flag is cleared again.
					while (true) {
						if (!GetIsEvent()) break;
						yield return null;
					}
					break;
			}

			switch (i) {
			case 0:
				// イベント処理
				SetIsEvent (true);
				break;
			default:
				break;
			}
		}
		while (true) {
			if (GetEndTimer ()) break;
			yield return null;
		}
		gameObject.SetActive (false);
		btg = null;
	}
}
