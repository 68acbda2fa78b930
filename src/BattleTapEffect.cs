/*
 * Plays the particle system for one second of real time per StartEffect call; calls made during a
 * run are ignored, because cor stays non-null until the coroutine stops the particles and clears
 * it.
 */
using UnityEngine;
using System.Collections;

public class BattleTapEffect : EffectBase
{
	[SerializeField] private ParticleSystem effectSystem = null;

	private Coroutine cor = null;

	void Awake()
	{
		effectSystem.Stop();
	}

	public void StartEffect()
	{
		if(GetEndCor())
		{
			cor = StartCoroutine(StartCor());
		}
	}

	private IEnumerator StartCor()
	{
        float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 1.0f;
		float rate_ = 0.0f;

		effectSystem.Play();

		while(true)
		{
			var nowTime_ = Time.realtimeSinceStartup - startTime_;
			rate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);

			if(rate_ >= 1.0f)
			{
				break;
			}

			yield return null;
		}

		effectSystem.Stop();

		this.cor = null;
	}

	public bool GetEndCor()
	{
		return cor == null;
	}

	void OnDestroy()
	{

	}
}
