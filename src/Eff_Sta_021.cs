/*
 * Plays the virus sound, then waits for EndIsEventCor(true) to finish before hiding the object and
 * clearing btg.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eff_Sta_021  : EffectBase {
	// Use this for initialization
	void Awake(){ action = StartCor; } void StartCor(){ btg = StartCoroutine( EffectMove() ); }

	IEnumerator EffectMove(){
		ConnectControl.self.StartSe( SoundConfig.SE_Type.VIRUS , false );

		yield return StartCoroutine( EndIsEventCor( true ) );

		gameObject.SetActive( false );

		btg = null;
		yield break;
	}
}
