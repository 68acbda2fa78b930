/*
 * Raises the event flag at once and tracks the effect position every frame. Once the flag is
 * cleared elsewhere, it hides the object and clears btg.
 */
using UnityEngine;
using System.Collections;

public class Eff_Sta_014  : EffectBase {
	[SerializeField]
	float[]	limitTimes = new float[2];

	// Use this for initialization
	void Awake(){ action = StartCor; } void StartCor(){ btg = StartCoroutine( EffectMove() ); }
	
	IEnumerator EffectMove(){
		SetIsEvent( true );

		while( true ){ 
			UpdateEffectPos();
			if( GetIsEvent() == false ){ break; } 
			yield return null; 
		}
		gameObject.SetActive( false );

		btg = null;
		yield break;
	}
}
