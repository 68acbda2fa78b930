/*
 * Completion screen for the continuous login bonus. Init stores the shared button manager, sets
 * the message and starts a coroutine that shows two effects after 0.2 s and releases the button
 * lock 1.0 s after that. A tap is accepted only while the lock is free. The tap takes the lock,
 * fades the item widget from 1 to 0 and asks the parent PnlContinueLogin to fade out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PnlContinueLoginComplete : MonoBehaviour
{
	[SerializeField]
	private TweenAlpha	wgtCompleteItem;
	[SerializeField]
	private UILabel		lblMessage;
	[SerializeField]
	private GameObject	titleEffect;
	[SerializeField]
	private GameObject	fallEffect;

	private BtnManager btnManager;


	void Awake()
	{
		// The effects stay hidden until StartEffect turns them on.
		titleEffect.SetActive(false);
		fallEffect.SetActive(false);
	}

	void Start ()
	{
	
	}

	public void Init(BtnManager btn, string message)
	{
		btnManager		= btn;
		lblMessage.text	= message;

		StartCoroutine("StartEffect");
	}

	IEnumerator StartEffect()
	{
		yield return new WaitForSeconds(0.2f);

		titleEffect.SetActive(true);
		fallEffect.SetActive(true);

		yield return new WaitForSeconds(1.0f);
		btnManager.SetUsedBtn(false);

	}

	public void OnClickScreen()
	{
		if (btnManager.GetUsedBtn() == false){
			btnManager.SetUsedBtn(true);

			wgtCompleteItem.from	= 1.0f;
			wgtCompleteItem.to		= 0.0f;
			wgtCompleteItem.enabled	= true;
			wgtCompleteItem.ResetToBeginning();

			GetComponentInParent<PnlContinueLogin>().FeadOutLogin();
		}
	}
}
