/*
 * Raises the event flag and plays the status-down sound. It tracks the effect position every frame
 * until the flag is cleared elsewhere, then hides the object.
 */
using UnityEngine;
using System.Collections;

public class Eff_Sta_Bad_003  : EffectBase {
	// Use this for initialization
	void Awake(){ action = StartCor; } void StartCor(){ btg = StartCoroutine( EffectMove() ); }

	IEnumerator EffectMove(){
		SetIsEvent( true );
		ConnectControl.self.StartSe( SoundConfig.SE_Type.STATUS_DOWN , false );

		while( true ){
			UpdateEffectPos();
			if( GetIsEvent() == false ) { break; } 
			yield return null;
		}
		
		gameObject.SetActive( false );

		btg = null;
		yield break;
	}
}
