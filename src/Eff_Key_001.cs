/*
 * Plays the guardian sound and keeps the effect on its target, lifted 0.23 units, until the event
 * flag is cleared, then hides the object and clears btg.
 */
using UnityEngine;
using System.Collections;

public class Eff_Key_001 : EffectBase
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

		// ガーディアン音
		ConnectControl.self.StartSe(SoundConfig.SE_Type.GUARDIAN);

		//位置調整
		gameObject.transform.position += Vector3.up * 0.23f;

		//EventがOffになるまで移動
		while (true)
		{
			//位置更新
			UpdateEffectPos();

			//位置調整
			gameObject.transform.position += Vector3.up * 0.23f;

			//Update終了チェック
			if (!GetIsEvent())
			{
				break;
			}

			// UpdateEffectPos puts the object back on the target every frame, so the 0.23 lift is
			// applied fresh each frame and never builds up.
			yield return null;
		}

		//エフェクト非表示に
		gameObject.SetActive(false);

		btg = null;

		yield break;
	}
}
