/*
 * Runs a dust effect like the craft effect, but without sound. Init stores the callbacks, and a
 * coroutine calls the flash callback after 0.2 seconds. Update calls the finish callback once when
 * no child particle system found in Start is still alive, then destroys the object.
 */
using System.Collections;
using UnityEngine;

public class DustEffectCard : MonoBehaviour
{
	public delegate void onFinishedEffect();

	public delegate void onFlashEffect();

	public onFlashEffect OnFlashEffect;

	public onFinishedEffect OnFinishedEffect;

	private ParticleSystem[] particleArray;

	private void Start()
	{
		this.particleArray = base.GetComponentsInChildren<ParticleSystem>();
	}

	private void OnDestroy()
	{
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

	/// <summary>
	/// The second parameter becomes the flash callback.
	/// </summary>
	public void Init(onFinishedEffect finish, onFlashEffect updata)
	{
		this.OnFinishedEffect = finish;
		this.OnFlashEffect = updata;
		base.StartCoroutine("SetFlashEffect");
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
		// An object with no child particle systems is destroyed on its first Update.
		if (num == this.particleArray.Length)
		{
			if (this.OnFinishedEffect != null)
			{
				this.OnFinishedEffect();
				this.OnFinishedEffect = null;
			}
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private IEnumerator SetFlashEffect()
	{
		yield return new WaitForSeconds(0.2f);
		this.OnFlashEffect();
	}
}
