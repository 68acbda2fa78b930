/*
 * Plays the three-stage next-item animation from Start, and input cannot skip it. Each stage
 * activates one scale tween and waits its duration: the first 0.05 s less, the second 0.25 s more.
 * After that, the parent WgtContinueLoginItem gets FinishNextEffect.
 */
using UnityEngine;
using System.Collections;

public class WgtConLoginItemNextEffect : MonoBehaviour
{
	[SerializeField]
	private TweenScale[]	tweenObjArray		= new TweenScale[3];


	void Awake()
	{
		for (int i = 0; i < tweenObjArray.Length; ++i){
			tweenObjArray[i].gameObject.SetActive(false);
		}
	}

	IEnumerator Start()
	{
		float	waitTime	= 0.0f;
		
		tweenObjArray[0].gameObject.SetActive(true);
		waitTime		= tweenObjArray[0].duration;
		yield return new WaitForSeconds(waitTime - 0.05f);

		tweenObjArray[1].gameObject.SetActive(true);
		waitTime		= tweenObjArray[1].duration + 0.25f;
		yield return new WaitForSeconds(waitTime);

		tweenObjArray[2].gameObject.SetActive(true);
		waitTime		= tweenObjArray[2].duration;
		yield return new WaitForSeconds(waitTime);

		GetComponentInParent<WgtContinueLoginItem>().FinishNextEffect();
	}
}
