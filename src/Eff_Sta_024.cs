/*
 * Waits only on EndIsEventCor(true), then hides the object and clears btg.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eff_Sta_024  : EffectBase {
	// Use this for initialization
	void Awake(){ action = StartCor; } void StartCor(){ btg = StartCoroutine( EffectMove() ); }

	IEnumerator EffectMove(){
		yield return StartCoroutine( EndIsEventCor( true ) );

		gameObject.SetActive( false );

		btg = null;
		yield break;
	}
}
