/*
 * Gives every sprite in the array the effect sprite name built from the rarity ID, such as rarity
 * 2 giving eff_allbreak_2, and destroys its object when the tween-finished callback fires.
 */
using UnityEngine;

/// <summary>
/// 同一カード破壊サービスのビットエフェクト
/// </summary>
public class SprAllBreakEffect : MonoBehaviour {
	[SerializeField]
	private	UISprite[]			sprEffect = new UISprite[3];			//-- レアリティごとのBITエフェクト.

	void Start () {
	}

	/// <summary>初期化.</summary>
	/// <param name="rare_id">Rare identifier.</param>
	public void Init(int rare_id)
	{
		for(int i = 0; i < sprEffect.Length; ++i)
		{
			sprEffect[i].spriteName = "eff_allbreak_" + rare_id.ToString();
		}
	}

	/// <summary>ビットエフェクトが終了したときに呼ばれる.</summary>
	public void OnFinishTweenEffect()
	{
		Destroy (gameObject);
	}
}
