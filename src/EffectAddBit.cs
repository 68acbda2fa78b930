/*
 * Destroys its own object once the assigned particle system stops playing.
 */
using UnityEngine;

/// <summary>
/// ビットを加算するときのエフェクト
/// </summary>
public class EffectAddBit : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem effect;

	void Start()
	{
	}

	void Update()
	{
		if(!effect.isPlaying)
		{
			Destroy (gameObject);
		}
	}
}
