/*
 * Plays a timed landing effect with a sound and screen quakes. It puts the first child at the
 * height of effectPos[0], then moves each effect object to effectPos[0] at unit scale and hides
 * it, and plays a sound. The coroutine then waits out each span in limitTimes in turn and runs
 * that step's action: step 0 sets the event flag and shows the smoke, and steps 2 and 3 start two
 * quake post effects. Finally it polls GetEndTimer each frame, then hides itself and the smoke.
 */
using System.Collections;
using UnityEngine;

public class Eff_Ap_GC_001 : EffectBase
{

	[SerializeField]
	private float[] limitTimes = {
		0.5f ,
		0.5f ,
		0.7f ,
		0.3f ,
	};

	private enum EFFECT_PARTS
	{
		LAND_SMOKE = 0,
	}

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

		float baseTime_ = 0;
		float limitTime_ = 0;
		float rate_ = 0;

		Transform trs_ = null;

		Vector3 vec3_ = new Vector3( 0, effectPos[0].y, 0 );

		gameObject.transform.position = Vector3.zero;

		trs_ = gameObject.transform.GetChild(0);

		trs_.gameObject.transform.localPosition = vec3_;

		// オブジェクトを初期化
		if( effectObj != null )
		{
			for (int i = 0; i < effectObj.Length; i++)
			{

				// 位置を初期化
				effectObj[i].transform.localPosition = effectPos[0];

				// 大きさを初期化
				effectObj[i].transform.localScale = Vector3.one;

				effectObj[i].SetActive(false);
			}
		}


		ConnectControl.self.StartSe( SoundConfig.SE_Type.SCRATCH_2 );

		// baseTime_ grows by each finished span, so with the default spans the steps fire at 0.5,
		// 1.0, 1.7 and 2.0 seconds.
		for (int i = 0; i < limitTimes.Length; i++ , baseTime_ += limitTime_)
		{

			limitTime_ = limitTimes[i];

			rate_ = 0f;
			while (true)
			{

				rate_ = Mathf.Min(1f, GetNowTime(baseTime_) / limitTime_);

				if (rate_ >= 1f)
				{
					// 時間がきっかり終わった
					break;
				}

				yield return null;
			}

			switch (i)
			{

			case 0:

				SetIsEvent(true);
				effectObj[0].SetActive( true );

				break;

			case 1:
				break;

			case 2:

				BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(
					ImageEffect.POSTEFFECT.QUAKE,
					0.3f, 0.05f
				);

				EffectControl.self.StartPostEffect( iData_ );


				break;

			case 3:

				BattleData.IMAGEEFFECTDATA iData2_ = new BattleData.IMAGEEFFECTDATA(
					ImageEffect.POSTEFFECT.QUAKE_WEEKLY,
					0.95f, 0.05f
				);

				EffectControl.self.StartPostEffect( iData2_ );

				break;

			}

		}


		while (true)
		{
			if (GetEndTimer())
			{
				// 終了判定

				break;
			}

			yield return null;
		}

		gameObject.SetActive( false );
		effectObj[0].SetActive( false );

		btg = null;
		yield break;
	}
}
