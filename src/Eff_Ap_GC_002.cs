/*
 * Plays a hover-then-land effect driven by seven timed spans in limitTimes. It moves every effect
 * object to this object's position and hides it, tilts the first child to (60,180,0) and plays a
 * sound. During span 1 the tilt eases back toward upright. At the ends of later spans it sets the
 * event flag, shows then hides effectObj[0], and finally shows effectObj[1]. After the spans it
 * waits for GetEndTimer and hides everything.
 */
using System.Collections;
using UnityEngine;

public class Eff_Ap_GC_002 : EffectBase
{

	[SerializeField]
	private float[] limitTimes = {
		1.5f ,
		0.5f,
		0.3f,		
		0.6f ,
		0.5f,
		0.3f,
		1f
	};

	private enum EFFECT_PARTS
	{
		HOVER_SMOKE = 0,
		LAND_SMOKE,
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

		// オブジェクトを初期化
		if( effectObj != null )
		{
			for (int i = 0; i < effectObj.Length; i++)
			{
				// Base位置を初期化
				effectObj[i].transform.position = transform.position;

				// 大きさを初期化
				effectObj[i].transform.localScale = Vector3.one;

				// 消しておく
				effectObj[i].SetActive( false );
			}
		}

		// キャラ側のエフェクトを初期化
		transform.GetChild(0).transform.localRotation =   Quaternion.Euler( new Vector3(60,180,0));

		ConnectControl.self.StartSe( SoundConfig.SE_Type.GCAPR_02 );

		// The start angles are read back from the rotation just applied, so the end pose keeps the
		// same yaw and only clears pitch and roll.
		Vector3 startEuler_ = transform.GetChild(0).transform.localEulerAngles;
		Vector3 endEuler_ = new Vector3(0,startEuler_.y,0);

		Vector3 changeEuler = startEuler_;


		for (int i = 0; i < limitTimes.Length; i++ , baseTime_ += limitTime_)
		{

			limitTime_ = limitTimes[i];

			rate_ = 0f;
			while (true)
			{
				// With the default spans, the post-wait actions fire at cumulative times 1.5, 2.0,
				// 2.3, 2.9, 3.4, 3.7 and 4.7 seconds.
				rate_ = Mathf.Min(1f, GetNowTime(baseTime_) / limitTime_);
				switch( i )
				{

				case 1:

					// In span 1 the eased value replaces the linear rate, so it drives both the
					// rotation and the check that ends the wait.
					rate_ = EffectControl.self.GetEasing(
						EffectControl.EASING.Quartic_OUT,
						0f,
						1f,

						GetNowTime(baseTime_),
						limitTime_
					);


					changeEuler= Vector3.Lerp( startEuler_ , endEuler_ , rate_ );

					transform.GetChild(0).transform.localEulerAngles = changeEuler;


					break;
				}

				if (rate_ >= 1f)
				{
					// 時間がきっかり終わった
					break;
				}

				yield return null;
			}

			switch (i)
			{

			case 2:

				SetIsEvent(true);

				break;

			case 3:

				effectObj[0].SetActive( true );// 落下エフェクト

				break;

			case 4:


				effectObj[0].SetActive( false );// 落下エフェクト

				break;

			case 5:

				effectObj[1].SetActive(true);

				break;

			}

		}


		while (true)
		{
			if (GetEndTimer())
			{
				
				break;
			}

			yield return null;
		}

		effectObj[0].SetActive( false );
		effectObj[1].SetActive( false );
		gameObject.SetActive( false );

		btg = null;
		yield break;
	}
}
