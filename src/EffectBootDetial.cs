/*
 * Shows a booted card on its own panel. SwitchCor activates the object and runs BootCardCor, which
 * starts bootCard's animation, waits for it to finish, then fades the panel out over 0.2 seconds
 * and deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class EffectBootDetial : MonoBehaviour
{
	public enum GAMEOBJ_POS
	{
		BOOT_CARD_POS = 0,
		MAX
	}

	Coroutine cor = null;

	[SerializeField] UIPanel pnl = null;
	[SerializeField] BattleBootCard bootCard = null;

	public void Init(UIControl uicontrol_)
	{
		pnl.alpha = 0;
		bootCard.Init(uicontrol_);
		gameObject.SetActive(false);
	}

	public void SwitchCor(BattleData.CARDDATA cData)
	{
		gameObject.SetActive(true);
		cor = StartCoroutine(BootCardCor(cData));
	}

	private IEnumerator BootCardCor(BattleData.CARDDATA cData)
	{
		float limitTime_ = 0.2f;
		pnl.alpha = 1;
		float rate_ = 0.0f;

		bootCard.SwitchCor(cData);

		while (true)
		{
			if (bootCard.GetCorEnd())
			{
				break;
			}
			yield return null;
		}

		float startTime_ = Time.realtimeSinceStartup;
		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			rate_ = nowTime_ / limitTime_;

			pnl.alpha = 1f - rate_;

			if (rate_ >= 1f)
			{
				break;
			}

			yield return null;
		}

		// Cleared only after the fade, so GetCorEnd reports true only once the whole sequence, not
		// just the card animation, is done.
		cor = null;
		gameObject.SetActive(false);
		yield break;
	}

	public bool GetCorEnd()
	{
		return cor == null;
	}

	public GameObject GetGameObj(GAMEOBJ_POS state_)
	{
		// Values without a case return null.
		GameObject obj_ = null;

		switch (state_)
		{
			case GAMEOBJ_POS.BOOT_CARD_POS:
				obj_ = bootCard.GetGameObj(BattleBootCard.GAMEOBJ_POS.BOOT_CARD_POS);
				break;

			default:
				break;
		}

		return obj_;
	}
}
