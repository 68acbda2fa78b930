/*
 * Plays the overheat sound, waits until the elapsed time strictly exceeds the total effect time,
 * then hides the object and clears btg to signal completion.
 */
using UnityEngine;
using System.Collections;

public class Eff_Key_005 : EffectBase
{
	private void Awake()
	{
		action = new EffectAction(this.StartCor);
	}

	private void StartCor()
	{
		btg = StartCoroutine(this.EffectMove());
	}

	private IEnumerator EffectMove()
	{
		// オーバーヒート音
		ConnectControl.self.StartSe(SoundConfig.SE_Type.OVER_HEAT);

		//制限時間越えまで
		while (true)
		{
			if (GetEndTimer())
			{
				break;
			}

			//１フレーム待機
			yield return null;
		}

		//エフェクト非表示に
		gameObject.SetActive(false);

		btg = null;

		yield break;
	}
}
