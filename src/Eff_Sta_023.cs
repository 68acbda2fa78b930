/*
 * Runs in stages. The first child stays hidden for limitTimes[0] seconds. It is then shown with
 * the virus sound for limitTimes[1] seconds. Next, the root eases from effectPos[0] to
 * effectPos[1] over limitTimes[2] seconds and sets moveEnd. Finally, EndIsEventCor(true) is
 * awaited before the object hides itself. moveEnd is reset at each start, so GetMoveEnd reflects
 * only the current run.
 */
using UnityEngine;
using System.Collections;

public class Eff_Sta_023  : EffectBase {
	[SerializeField]
	float[]	limitTimes = new float[]{ 2.0f, 0.8f, 0.5f };
	bool moveEnd = false;

	// Use this for initialization
	void Awake(){ action = StartCor; } void StartCor(){ btg = StartCoroutine( EffectMove() ); }

	IEnumerator EffectMove(){
		#region 固有オブジェクトの初期化

		SetMoveEnd( false );

		#endregion
		#region 固有オブジェクトの取得
		Transform trs_ = gameObject.transform.GetChild( 0 );
		#endregion
		yield return StartCoroutine( Move_One( trs_ ) );
		yield return StartCoroutine( Move_Two( trs_ ) );

		yield return StartCoroutine( Move_Three() );

		yield return StartCoroutine( EndIsEventCor( true ) );


		gameObject.SetActive( false );


		btg = null;
		yield break;
	}

	IEnumerator Move_One( Transform trs_ ){
		// x分の１秒間の長さを取得
		float limitTime_ = limitTimes[ 0 ];

		trs_.gameObject.SetActive( false );
		yield return new WaitForSeconds( limitTime_ );

		yield break;
	}

	IEnumerator Move_Two( Transform trs_ ){
		// x分の１秒間の長さを取得
		float limitTime_ = limitTimes[ 1 ];

		// SE
		
		ConnectControl.self.StartSe( SoundConfig.SE_Type.VIRUS , false );
		trs_.gameObject.SetActive( true );

		yield return new WaitForSeconds( limitTime_ );

		yield break;
	}

	IEnumerator Move_Three(){
		// x分の１秒間の長さを取得
		float limitTime_ = limitTimes[ 2 ];

		while( true ){
			// The value passed is the length of the first two stages, 2.0 + 0.8 = 2.8 by default,
			// since this stage begins after both waits.
			float nowTime_ = GetNowTime( limitTimes[ 0 ] + limitTimes[ 1 ] );
			
			float rate_ = EffectControl.self.GetEasing( EffectControl.EASING.Exponential_OUT, 0.0f, 1.0f, nowTime_, limitTime_ );
			// effectPos is read every frame, so changes made to it during the move are followed.
			Vector3 startVec3_ = effectPos[ 0 ];
			Vector3 endVec3_ = effectPos[ 1 ];
			
			gameObject.transform.localPosition = Vector3.Lerp( startVec3_, endVec3_, rate_ );

			if( rate_ >= 1.0f ){ break; }
			yield return null;
		}

		// 終わった時の処理
		SetMoveEnd( true );

		yield break;
	}

	public void SetMoveEnd( bool isF_ ){
		moveEnd = isF_;
		return;
	}
	
	public bool GetMoveEnd(){
		return moveEnd;
	}
}
