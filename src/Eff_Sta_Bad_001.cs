/*
 * Raises the event flag and plays the status-down sound. Each frame, after UpdateEffectPos, it
 * scales the local y by 0.92, pulling it toward 0, until the flag is cleared elsewhere.
 */
using UnityEngine;
using System.Collections;

public class Eff_Sta_Bad_001  : EffectBase {
	// Use this for initialization
	void Awake(){ action = StartCor; } void StartCor(){ btg = StartCoroutine( EffectMove() ); }

	IEnumerator EffectMove(){
		SetIsEvent( true );

		ConnectControl.self.StartSe( SoundConfig.SE_Type.STATUS_DOWN , false );
		Vector3 vec3_ = transform.localPosition;
		vec3_.x = 0.0f;
		vec3_.z = 0.0f;
		// Adding y·-0.08 leaves x and z unchanged and gives y·0.92. For example, a y of 10 becomes
		// 9.2.
		transform.localPosition = transform.localPosition + vec3_ * -0.08f;

		while( true ){
			UpdateEffectPos();
				vec3_ = transform.localPosition;
				vec3_.x = 0.0f;
				vec3_.z = 0.0f;
				transform.localPosition = transform.localPosition + vec3_ * -0.08f;

			if( GetIsEvent() == false ) { break; } 
			yield return null;
		}

		gameObject.SetActive( false );

		btg = null;
		yield break;
	}
}
