/*
 * Drives a sleeve carousel dialog. The Start coroutine builds ten copies of sleeveObj under a
 * centering container, waits one frame, recenters and then hides the dialog. Whenever the
 * container centers a child, OnSleeveScaleUP enlarges that child and draws it in front, while
 * OnSleeveScaleDown shrinks the previous one. Opening only plays a sound. Closing hides the panel,
 * and OnFinishedTweenDialog recenters and releases the shared button lock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PnlSleeveDialog : MonoBehaviour
{
	[SerializeField]
	private TweenScale sleeveDialog = null;

	[SerializeField]
	private GameObject sleeveObj;

	[SerializeField]
	private UICenterOnChild centerOnChild;

	/// <summary>
	/// OnSleeveScaleUP and OnSleeveScaleDown share this reference and compare it by name.
	/// </summary>
	private GameObject selectSleeveNow;         //現在センターにあるスリーブ

	private BtnManager btnManager = null;
	private AudioClip seClip;
	private PnlEditDeckControl control = null;

	// Use this for initialization
	IEnumerator Start () {
		control = GetComponentInParent<PnlEditDeckControl>();
		btnManager = control.GetBtnManager();

		// The panel is shown during setup so the ten children can be created and centered, then
		// hidden again at the end of Start.
		sleeveDialog.gameObject.SetActive(true);

        // Centeredになるときに呼ぶコールバック.
        centerOnChild.onCenter = OnSleeveScaleUP;
		for (int i = 0; i < 10; i++)
        {
			GameObject obj = GameObject.Instantiate(sleeveObj) as GameObject;
			// The index suffix gives each copy a distinct name, which OnSleeveScaleUP relies on to
			// tell them apart.
			obj.name += i.ToString();
			obj.transform.parent = centerOnChild.transform;
			obj.transform.localScale = Vector3.one;
			obj = null;
		}

        // Waiting one frame lets Recenter run once all ten children are in place.
        yield return null;

		centerOnChild.Recenter();
		sleeveDialog.gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		control = null;
	}


	/// <summary>
	/// スリーブ編集ダイアログを開く
	/// </summary>
	public void OnClickOpenSleeveDialog()
	{
		if (!btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.NOT_PUSH, false, 1.0f);
		}
	}

	public void OnSleeveScaleUP(GameObject obj)
	{
		// The previous sleeve shrinks only when a different sleeve becomes centered. Recentering
		// the same one keeps it enlarged.
		if (selectSleeveNow && obj && obj.name != selectSleeveNow.name)
		{
			OnSleeveScaleDown();
		}

		if (obj)
		{
			selectSleeveNow = obj;
		}

		// Grows only from exactly unit scale, so a sleeve already enlarged or mid-tween does not
		// restart. The target is 1.3 times size, with depth raised from 1 to 5.
		if (selectSleeveNow.transform.localScale == Vector3.one)
		{
			TweenScale scale = selectSleeveNow.GetComponent<TweenScale>();
			scale.from = Vector3.one;
			scale.to = new Vector3(1.3f, 1.3f, 1.3f);
			scale.enabled = true;
			scale.ResetToBeginning();

			selectSleeveNow.GetComponent<UITexture>().depth = 5;
		}
	}

	public void OnSleeveScaleDown()
	{
		TweenScale scale = selectSleeveNow.GetComponent<TweenScale>();
		// Starting from the current scale avoids a jump when a sleeve is shrunk partway through
		// growing.
		scale.from = scale.transform.localScale;
		scale.to = Vector3.one;
		scale.enabled = true;
		scale.ResetToBeginning();

		selectSleeveNow.GetComponent<UITexture>().depth = 1;
	}

	/// <summary>
	/// スリーブ編集ダイアログを閉じる
	/// </summary>
	public void OnClickCloseSleeveDialog()
	{
		if (!btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE, false, 1.0f);
			sleeveDialog.gameObject.SetActive(false);
		}
	}

	//完全に終了したら
	public void OnFinishedTweenDialog()
	{
		// Recentering before releasing the lock leaves the carousel aligned for the next open.
		centerOnChild.Recenter();
		btnManager.SetUsedBtn(false);
	}
}
