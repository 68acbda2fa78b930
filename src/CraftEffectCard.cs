/*
 * Plays one crafting effect. Init stores the finish and flash callbacks, keeps whichever clips are
 * non-null, and starts three coroutines: the flash callback fires after half a second, and the
 * sound effect and voice clips play after delays chosen by rare_id. Each frame, Update checks the
 * child particle systems collected in Start. Once none is alive, it calls the finish callback once
 * and destroys the object. OnDestroy then destroys the child renderers and particle systems
 * immediately.
 */
using System.Collections;
using UnityEngine;

public class CraftEffectCard : MonoBehaviour
{
	public delegate void onFinishedEffect();

	public delegate void onFlashEffect();

	public onFlashEffect OnFlashEffect;

	public onFinishedEffect OnFinishedEffect;

	private AudioClip seClip;

	private AudioClip voiceClip;

	private ParticleSystem[] particleArray;

	private void Start()
	{
		this.particleArray = base.GetComponentsInChildren<ParticleSystem>();
	}

	private void OnDestroy()
	{
		this.voiceClip = null;
		Renderer[] componentsInChildren = base.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			UnityEngine.Object.DestroyImmediate(componentsInChildren[i]);
		}
		ParticleSystem[] array = this.particleArray;
		for (int j = 0; j < array.Length; j++)
		{
			UnityEngine.Object.DestroyImmediate(array[j]);
		}
		this.particleArray = null;
	}

	public void Init(onFinishedEffect onFinish, onFlashEffect onFlash, SoundManager sound, AudioClip se_clip, AudioClip voice_clip, int rare_id)
	{
		this.OnFinishedEffect = onFinish;
		this.OnFlashEffect = onFlash;
		// A null clip leaves the field unset, so the matching coroutine skips playback.
		if ((bool)se_clip)
		{
			this.seClip = se_clip;
		}
		if ((bool)voice_clip)
		{
			this.voiceClip = voice_clip;
		}
		base.StartCoroutine("StartFlashEffect");
		base.StartCoroutine(this.StartSE(rare_id));
		base.StartCoroutine(this.StartVoice(rare_id));
	}

	private void Update()
	{
		int num = 0;
		for (int i = 0; i < this.particleArray.Length; i++)
		{
			if (!this.particleArray[i].IsAlive())
			{
				num++;
			}
		}
		// With no child particle systems, 0 equals Length, so the object destroys itself on its
		// first Update.
		if (num == this.particleArray.Length)
		{
			if (this.OnFinishedEffect != null)
			{
				this.OnFinishedEffect();
				// Cleared because Destroy only takes effect at the end of the frame, so this keeps
				// the callback from running more than once.
				this.OnFinishedEffect = null;
			}
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private IEnumerator StartFlashEffect()
	{
		yield return new WaitForSeconds(0.5f);
		this.OnFlashEffect();
	}

	private IEnumerator StartSE(int rare_id)
	{
        // The delay before the sound effect: 104 waits 1 s, 103 waits 0.7 s, 102 waits 0.8 s, and
        // any other id plays at once.
        if (rare_id == 104) {
            yield return new WaitForSeconds(1f);
        } else if (rare_id == 103) {
            yield return new WaitForSeconds(0.7f);
        } else if (rare_id == 102) {
            yield return new WaitForSeconds(0.8f);
        }
		if ((bool)this.seClip)
		{
			SoundManager.Instance.PlaySE(this.seClip, false, 1f, false);
		}
	}

	private IEnumerator StartVoice(int rare_id)
	{
        // The delay before the voice: 104 waits 3 s, 103 waits 1.7 s, and every other id waits 1
        // s.
        if (rare_id == 104) {
            yield return new WaitForSeconds(3f);
        } else if (rare_id == 103) {
            yield return new WaitForSeconds(1.7f);
        } else if (rare_id == 102) {
            yield return new WaitForSeconds(1f);
        } else {
            yield return new WaitForSeconds(1f);
        }
		if ((bool)this.voiceClip)
		{
			SoundManager.Instance.PlayVOICE(this.voiceClip, true);
		}
	}
}
