/*
 * Sets the effect label, then sizes the middle stage so that all three stages add up to GetAllTime
 * before running DamageEffectMove.
 */
using UnityEngine;

public class Eff_Sta_017 : EffectBase {

	[SerializeField]
	private float[] limitTimes = new float[3]{0.2f, 0f, 0.2f};

	// Awake
	private void Awake() {
		SetEffectLbl (EFFECTLBL.TRUE);
		action = new EffectAction(StartCor);
	}

	// Start
	private void StartCor() {
		limitTimes[1] = GetAllTime() - limitTimes[0] - limitTimes[2];
		btg = StartCoroutine(DamageEffectMove(limitTimes));
	}
}
