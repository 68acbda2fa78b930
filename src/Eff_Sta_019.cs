/*
 * Tracks the effect position until GetEndTimer reports true, then raises the event flag. It keeps
 * tracking until something else clears the flag, and then hides the object.
 */
using UnityEngine;
using System.Collections;

public class Eff_Sta_019  : EffectBase {
	// Use this for initialization
	void Awake(){ action = StartCor; } void StartCor(){ btg = StartCoroutine( EffectMove() ); }

	IEnumerator EffectMove(){
		SetIsEvent( false );
		while( true ){
			UpdateEffectPos();
			if( GetEndTimer() ) {
				SetIsEvent( true );
				break;
			}
			yield return null;
		}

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
