/*
 * Resets the effect parts and raises the event flag. It then waits limitTimes[0] seconds, 3 by
 * default, before hiding the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eff_Sta_020  : EffectBase {
	public enum PARTS {
		PARTS_001 = 0
	};

	[SerializeField]
	float[]	limitTimes = new float[]{ 3.0f };

	// Use this for initialization
	void Awake(){ action = StartCor; } void StartCor(){ btg = StartCoroutine( EffectMove() ); }

	IEnumerator EffectMove(){
		#region 固有オブジェクトの初期化
		// DEFINISHの子オブジェクト（具体的にはEff_uvもしくはEff_uv_atのみ）が
		InitEffectPartsObj();
		#endregion

		float baseTime_ = 0.0f;
		int limitItera_ = 0;
		
		// Move_One indexes limitTimes with limitItera_, which is 0 here, so the array needs at
		// least one entry.
		yield return StartCoroutine( Move_One( baseTime_,limitItera_ ) );

		baseTime_ += limitTimes[ limitItera_ ];
		limitItera_ += 1;
		
		gameObject.SetActive( false );
		yield break;
	}

//戦闘開始
	IEnumerator Move_One( float baseTime_, int limitItera_ ){
		// x分の１秒間の長さを取得
		float limitTime_ = limitTimes[ limitItera_ ];
		
		SetIsEvent( true );
		// WaitForSeconds counts scaled time, so a lower Time.timeScale lengthens this hold.
		yield return new WaitForSeconds( limitTime_ );

		yield break;
	}
}
