/*
 * Plays the virus sound and tracks the effect position until GetEndTimer reports true. It then
 * raises the event flag and keeps tracking until the flag is cleared elsewhere, and finally hides
 * itself.
 */
using UnityEngine;
using System.Collections;

public class Eff_Sta_008  : EffectBase {
	// Use this for initialization
	void Awake(){ action = StartCor; } void StartCor(){ btg = StartCoroutine( EffectMove() ); }

	IEnumerator EffectMove(){
		SetIsEvent( false );
		ConnectControl.self.StartSe( SoundConfig.SE_Type.VIRUS , false );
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
