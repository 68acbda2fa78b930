/*
 * Plays an ice sound. From then on it sets the event flag on every frame once elapsed time passes
 * GetAllTime minus half a second, and it hides itself when GetEndTimer reports the end.
 */
using System.Collections;
using UnityEngine;

public class Eff_Ap_GC_003 : EffectBase
{

	void Awake()
	{
		action = new EffectAction( StartCor );
	}

	void StartCor()
	{

		btg = StartCoroutine( EffectMove() );
	}
	// イベント演出用のコルーチン
	IEnumerator EffectMove()
	{

		float[] limitTime_ = {
			GetAllTime() - 0.5f,
		};
		int count_ = 0;

		ConnectControl.self.StartSe( SoundConfig.SE_Type.ATTACK_ICE_ALL );


		while (true)
		{
			if( GetNowTime(0f) > limitTime_[count_] )
			{
				SetIsEvent(true);
			}


			if (GetEndTimer())
			{
				// 終了判定

				break;
			}

			yield return null;
		}

		gameObject.SetActive( false );
		btg = null;
		yield break;
	}
}
