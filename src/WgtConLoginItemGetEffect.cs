/*
 * Plays the item-get animation in four stages. Each stage activates one scale tween and waits
 * about as long as that tween runs. A mouse press skips the wait and snaps the tween to its end.
 * After stage two, the first two objects fade out. When stage four ends, a flash prefab appears at
 * half scale, and after up to one more second the parent WgtContinueLoginItem is told the effect
 * has finished.
 */
using UnityEngine;
using System.Collections;

public class WgtConLoginItemGetEffect : MonoBehaviour
{
	[SerializeField]
	private TweenScale[]	tweenObjArray		= new TweenScale[4];


	void Awake()
	{
		// All stage objects start hidden, and StartEffect indexes entries 0 to 3, so all four must
		// be assigned.
		for (int i = 0; i < tweenObjArray.Length; ++i){
			tweenObjArray[i].gameObject.SetActive(false);
		}
	}

	void OnDestroy()
	{
	}


	public void Init(SoundManager sound)
	{
		StartCoroutine("StartEffect");
	}

	IEnumerator StartEffect()
	{
		float	waitTime	= 0.0f;
		float	timer		= 0.0f;

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.SLIDE);

		//--------------
		tweenObjArray[0].gameObject.SetActive(true);

		waitTime	= tweenObjArray[0].duration;
		// This stage stops 0.05 s early, so a 0.5 s tween waits 0.45 s before tweenFactor 1 snaps
		// it to its end.
		timer		= waitTime - 0.05f;
		while (timer > 0.0f){
			timer	-= Time.deltaTime;
			
			if (Input.GetMouseButtonDown(0)){
				break;
			}
			yield return null;
		}

		tweenObjArray[0].tweenFactor	= 1.0f;
		// GetMouseButtonDown stays true for the whole frame, so yielding once keeps the press that
		// ended this wait from also ending the next one.
		if (Input.GetMouseButtonDown(0)){
			yield return null;
		}

		//--------------
		tweenObjArray[1].gameObject.SetActive(true);

		// The second stage waits 0.25 s beyond its tween, so a 0.4 s tween waits 0.65 s.
		waitTime	= tweenObjArray[1].duration + 0.25f;
		timer		= waitTime;
		while (timer > 0.0f){
			timer	-= Time.deltaTime;
			
			if (Input.GetMouseButtonDown(0)){
				break;
			}
			yield return null;
		}

		tweenObjArray[1].tweenFactor	= 1.0f;
		if (Input.GetMouseButtonDown(0)){
			yield return null;
		}

		//--------------
		int waveCnt = 0;
		while (waveCnt < 2){
			// Each of the first two objects needs a TweenAlpha beside its TweenScale, or
			// GetComponent returns null here.
			TweenAlpha tweenAlphaObj	= tweenObjArray[waveCnt].GetComponent<TweenAlpha>();
			tweenAlphaObj.from			= 1.0f;
			tweenAlphaObj.to			= 0.0f;
			tweenAlphaObj.enabled		= true;
			tweenAlphaObj.ResetToBeginning();

			waveCnt++;
		}

		//--------------
		tweenObjArray[2].gameObject.SetActive(true);

		waitTime	= tweenObjArray[2].duration;
		timer		= waitTime;
		while (timer > 0.0f){
			timer	-= Time.deltaTime;
			
			if (Input.GetMouseButtonDown(0)){
				break;
			}
			yield return null;
		}

		tweenObjArray[2].tweenFactor	= 1.0f;
		if (Input.GetMouseButtonDown(0)){
			yield return null;
		}

		//--------------
		tweenObjArray[3].gameObject.SetActive(true);

		waitTime	= tweenObjArray[3].duration;
		timer		= waitTime;
		while (timer > 0.0f){
			timer	-= Time.deltaTime;
			
			if (Input.GetMouseButtonDown(0)){
				break;
			}
			yield return null;
		}

		tweenObjArray[3].tweenFactor	= 1.0f;
		if (Input.GetMouseButtonDown(0)){
			yield return null;
		}

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CREATE);

		GameObject getItemEffect			= Instantiate(Resources.Load<GameObject>("Prefabs/SceneMenu/ContinueLoginBonus/login_eff_flash")) as GameObject;
		getItemEffect.transform.parent		= gameObject.transform;
		getItemEffect.transform.localPosition	= Vector3.zero;
		getItemEffect.transform.localScale		= new Vector3(0.5f, 0.5f, 0.5f);

		// The flash gets up to one second, which a press can skip, before control goes back to the
		// parent.
		timer	= 1.0f;
		while (timer > 0.0f){
			timer	-= Time.deltaTime;
			
			if (Input.GetMouseButtonDown(0)){
				break;
			}
			yield return null;
		}

		GetComponentInParent<WgtContinueLoginItem>().FinishGetEffect();
	}
}
