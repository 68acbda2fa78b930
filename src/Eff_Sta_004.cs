/*
 * Plays a two-phase effect. Awake marks the effect label and registers StartCor as the base
 * action. StartCor starts EffectMove, which runs Move_One and then Move_Two in turn. Each phase
 * waits on UpdateLimitPosCor for its limitTimes entry. At the end the object is hidden and btg is
 * cleared.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class Eff_Sta_004  : EffectBase {
	[SerializeField]
	float[]	limitTimes = new float[]{ 0.75f, 0.75f };	// 消費SP赤
	[SerializeField]
	float[]	damageLimitTimes = new float[]{ 0.2f, 0.6f, 0.2f };	// 消費SP赤

	// Use this for initialization
	void Awake(){
		SetEffectLbl( EFFECTLBL.TRUE );
		action = StartCor;
	} 

	void StartCor(){
		if( GetEffectOpen() == EffectControl.EFFECTOPEN.DAMAGE ){ btg = StartCoroutine( EffectMove() ); return; }
		btg = StartCoroutine( EffectMove() );
	}

	IEnumerator EffectMove(){
		yield return StartCoroutine( Move_One() );
		yield return StartCoroutine( Move_Two() );

		gameObject.SetActive( false );

		btg = null;
		yield break;
	}
//赤 青
	IEnumerator Move_One(){
		// x分の１秒間の長さを取得
		float limitTime_ = limitTimes[ 0 ];
		ConnectControl.self.StartSe( SoundConfig.SE_Type.RECOVERY , false );
		yield return StartCoroutine( UpdateLimitPosCor( limitTime_,0f ) );
		yield break;
	}
//赤 青
	IEnumerator Move_Two(){
		// x分の１秒間の長さを取得
		float limitTime_ = limitTimes[ 1 ];
		// The event flag goes up only at the start of the second phase, after the recovery sound
		// has played through the first.
		SetIsEvent( true );
		// Move_One passes 0 as the second argument, while this phase passes limitTimes[0], which
		// is 0.75 by default.
		yield return StartCoroutine( UpdateLimitPosCor( limitTime_, limitTimes[0] ) );
		yield break;
	}
}
