/*
 * Recomputes the middle of three durations so that they fill GetAllTime(), then hands all three to
 * DamageEffectMove.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Eff_Sta_006  : EffectBase {
	[SerializeField]
	float[]	limitTimes = new float[]{ 0.2f, 0f, 0.2f };	// 通常回復

	// Use this for initialization
	void Awake(){
		SetEffectLbl( EFFECTLBL.TRUE );
		action = StartCor;
	}

	void StartCor(){
		// For example, a total of 1.0 gives 1.0 − 0.2 − 0.2 = 0.6, and that value is written back
		// into the serialized array.
		limitTimes[1] = GetAllTime() - limitTimes[0] - limitTimes[2];
		btg = StartCoroutine( DamageEffectMove( limitTimes ) );
	}
}
