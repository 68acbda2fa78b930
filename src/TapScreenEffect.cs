/*
 * Hides its object as soon as its particle system stops playing.
 */
using UnityEngine;

public class TapScreenEffect : MonoBehaviour
{
	private void Start ()
	{}

	private void Update ()
	{
		if(!GetComponent<ParticleSystem>().isPlaying)
		{
			this.gameObject.SetActive(false);
		}
	}
}
