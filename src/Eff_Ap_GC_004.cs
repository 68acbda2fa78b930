/*
 * Plays a single-span effect. It zeroes its local position, moves each effect object to
 * effectPos[0] at unit scale and hides it, then plays a sound and shows effectObj[1] at once.
 * After limitTimes[0] (2 seconds by default) it sets the event flag, then waits for GetEndTimer
 * and hides itself and both effect objects.
 */
using System.Collections;
using UnityEngine;

public class Eff_Ap_GC_004 : EffectBase
{
	public enum PARTS
	{
		PARTS_01 = 0,
		PARTS_02 ,
	}

	[SerializeField]
	private float[] limitTimes = {
		2.0f
	};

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

		gameObject.transform.localPosition = Vector3.zero;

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


		ConnectControl.self.StartSe( SoundConfig.SE_Type.GCAPR_04 );
		// effectObj[1] is shown before any wait, while effectObj[0] stays hidden for the whole
		// coroutine.
		effectObj[1].SetActive( true );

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

			switch( i )
			{

			case 0:

				SetIsEvent(true);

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
		effectObj[1].SetActive( false );

		btg = null;
		yield break;
	}
}
