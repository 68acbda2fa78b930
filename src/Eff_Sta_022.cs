/*
 * Animates two pairs of parts held under the first child. EffectMove hides all four parts and
 * zeroes the root position. MoveOne then shows the two flash parts at effectPos[0] and
 * effectPos[1] for limitTimes[0] seconds. MoveTwo moves the two main parts past each other between
 * those points along an arc and then raises the event flag. Parts are fetched by PARTS index, so
 * the child order under the first child must match the enum.
 */
using UnityEngine;
using System.Collections;

public class Eff_Sta_022  : EffectBase {
	/// <summary>
	/// These values are child indices under the first child. MAX must stay last, because the hide
	/// loop uses it as the part count.
	/// </summary>
	public enum PARTS{
		MEMORY_FLASH = 0,
		MEMORY_MAIN,
		SOUL_FLASH,
		SOUL_MAIN,
		MAX
	};

	[SerializeField]
	float[]	limitTimes = new float[]{ 0.3f, 0.5f, 0.3f };

	// Use this for initialization
	void Awake(){ action = StartCor; } void StartCor(){ btg = StartCoroutine( EffectMove() ); }

	IEnumerator EffectMove(){
		#region 固有オブジェクトの初期化

		Transform trs_Parent_ = gameObject.transform.GetChild( 0 );
		for( int i = 0; i < (int)PARTS.MAX; i++ ){

			trs_Parent_.GetChild( i ).gameObject.SetActive( false );
		}
		// Zeroing the root keeps any earlier placement of this object from shifting the part
		// positions set from effectPos.
		gameObject.transform.localPosition = Vector3.zero;

		#endregion

		yield return StartCoroutine( MoveOne( trs_Parent_ ) );
		yield return StartCoroutine( MoveTwo( trs_Parent_ ) );
		
		gameObject.SetActive( false );

		btg = null;
		yield break;
	}

	IEnumerator MoveOne( Transform trs_ ){
		// x分の１秒間の長さを取得
		float limitTime_ = limitTimes[ 0 ];
		

		// キャラ取得
		Transform memoryFlash_ = trs_.GetChild( (int)PARTS.MEMORY_FLASH );
		Transform soulFlash_ = trs_.GetChild( (int)PARTS.SOUL_FLASH );

		// 座標取得
		Vector3 startVec3_ = effectPos[ 0 ];
		Vector3 endVec3_ = effectPos[ 1 ];

		memoryFlash_.localPosition = startVec3_;
		soulFlash_.localPosition = endVec3_;

		memoryFlash_.gameObject.SetActive( true );
		soulFlash_.gameObject.SetActive( true );

		yield return new WaitForSeconds( limitTime_ );

		yield break;
	}

	IEnumerator MoveTwo( Transform trs_ ){
		// x分の１秒間の長さを取得
		float limitTime_ = limitTimes[ 1 ];
		// itera_ sets the side of the arc: 1 for the player and -1 for the enemy. Any other target
		// keeps the default of 1.
		float itera_ = 1.0f;

		// キャラ取得
		Transform memoryMain_ = trs_.GetChild( (int)PARTS.MEMORY_MAIN );
		Transform soulMain_ = trs_.GetChild( (int)PARTS.SOUL_MAIN );

		// 座標取得
		Vector3 startVec3_ = effectPos[ 0 ];
		Vector3 endVec3_ = effectPos[ 1 ];
		
		switch( effectTarget ){
			case EffectControl.EFFECTTARGET.PLAYER:	itera_ = 1.0f;	break;
			case EffectControl.EFFECTTARGET.ENEMY:	itera_ = -1.0f;	break;
		}

		memoryMain_.gameObject.SetActive( true );
		soulMain_.gameObject.SetActive( true );


		memoryMain_.localPosition = startVec3_;
		soulMain_.localPosition = endVec3_;

		while( true ){
			// The time is measured with limitTimes[0] passed in, which is the length of the
			// MoveOne hold that came before.
			float nowTime_ = GetNowTime( limitTimes[ 0 ] );
			float rate_ = EffectControl.self.GetEasing( EffectControl.EASING.Quartic_OUT, 0.0f, 1.0f, nowTime_, limitTime_ );
			float radRate_ = EffectControl.self.GetEasing( EffectControl.EASING.Exponential_OUT, 0.0f, 1.0f, nowTime_, limitTime_ );
			// The sine of 180° times radRate_ is 0 at the start, peaks at 1 when radRate_ is 0.5,
			// and falls back near 0 at radRate_ 1. At the peak the offset is (0, 3, -1)·itera_.
			float rad_ = Mathf.Sin( 180.0f * radRate_ * Mathf.Deg2Rad ) * itera_;

			// Each main part lerps from its own start toward the other part's start plus the same
			// arc offset, so both bow toward the same side.
			memoryMain_.localPosition = Vector3.Lerp( startVec3_, endVec3_ + rad_ * new Vector3( 0.0f,3.0f,-1.0f), rate_ );
			soulMain_.localPosition = Vector3.Lerp( endVec3_, startVec3_ + rad_ * new Vector3( 0.0f,3.0f,-1.0f), rate_ );

			// The loop exits only once rate_ reaches 1, so the event flag is raised after the swap
			// completes.
			if( rate_ >= 1.0f ){ break; }
			yield return null;
		}

		SetIsEvent( true );

		yield break;
	}

	/// <summary>
	/// Places the flash parts at swapped ends, memory at effectPos[1] and soul at effectPos[0]. It
	/// toggles them off and back on, then holds for limitTimes[2] seconds.
	/// </summary>
	IEnumerator MoveThree( Transform trs_ ){
		// x分の１秒間の長さを取得
		float limitTime_ = limitTimes[ 2 ];

		// キャラ取得
		Transform memoryFlash_ = trs_.GetChild( (int)PARTS.MEMORY_FLASH );
		Transform soulFlash_ = trs_.GetChild( (int)PARTS.SOUL_FLASH );

		// 座標取得
		Vector3 startVec3_ = effectPos[ 0 ];
		Vector3 endVec3_ = effectPos[ 1 ];

		memoryFlash_.gameObject.SetActive( false );
		soulFlash_.gameObject.SetActive( false );

		memoryFlash_.localPosition = endVec3_;
		soulFlash_.localPosition = startVec3_;

		memoryFlash_.gameObject.SetActive( true );
		soulFlash_.gameObject.SetActive( true );

		yield return new WaitForSeconds( limitTime_ );

		yield break;
	}
}
