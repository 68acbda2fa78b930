/*
 * Raises the event flag, then waits limitTimes[0] seconds of scaled time, 1.5 by default. After
 * that it hides the object and clears btg.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eff_Sta_025  : EffectBase {
	[SerializeField]
	float[]	limitTimes = new float[]{ 1.5f };

	// Use this for initialization
	void Awake(){ action = StartCor; } void StartCor(){ btg = StartCoroutine( EffectMove() ); }

	IEnumerator EffectMove(){
		yield return StartCoroutine( Move_One() );

		gameObject.SetActive( false );

		btg = null;
		yield break;
	}

//戦闘開始
	IEnumerator Move_One(){
		// x分の１秒間の長さを取得
		float limitTime_ = limitTimes[ 0 ];
		
		// The flag is raised at the start of the wait, not at its end.
		SetIsEvent( true );
		yield return new WaitForSeconds( limitTime_ );

		yield break;
	}
}
