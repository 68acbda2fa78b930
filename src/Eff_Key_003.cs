/*
 * Plays the shadow sound and keeps the effect on its target's screen-mapped position every frame
 * until the event flag is cleared, then hides the object and clears btg to signal completion.
 */
using UnityEngine;
using System.Collections;

public class Eff_Key_003 : EffectBase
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
		//EventをOnに
		SetIsEvent(true);

		// シャドー音
		ConnectControl.self.StartSe(SoundConfig.SE_Type.SHADOW);

		//EventがOffになるまで移動
		while (true)
		{
			//位置更新
			UpdateEffectPos();

			//Update終了チェック
			if (!GetIsEvent())
			{
				break;
			}

			yield return null;
		}

		//エフェクト非表示に
		gameObject.SetActive(false);

		btg = null;

		yield break;
	}
}
