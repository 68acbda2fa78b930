using UnityEngine;

/// <summary>
/// The plain dialog (CommonDialogManager's COMMON type): a title, a text and one or two buttons,
/// with the callbacks of CommonDialogData. The buttons are locked while the window opens; OK and
/// Cancel run their callback once and close the dialog, as does the close button.
/// </summary>
public class CommonDialog : MonoBehaviour
{
	[SerializeField] private UILabel lblTitle;
	[SerializeField] private UILabel lblText;
	[SerializeField] private TweenScale tweenWindowBg;
	[SerializeField] private GameObject btnOk;
	[SerializeField] private GameObject btnCancel;
	[SerializeField] private GameObject btnClose;

	private CommonDialogData commonDialogData;
	private BtnManager btnManager;
	private SoundManager soundManager;

	public void Init(CommonDialogData data, BtnManager btn_manager, SoundManager sound_manager)
	{
		AndroidBackButtonMgr.self.Push(this, "OnClickClose");
		commonDialogData = data;
		btnManager = btn_manager;
		soundManager = sound_manager;
		btnManager.SetUsedBtn(true);
		soundManager.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);

		lblTitle.text = data.title;
		lblText.text = data.text;
		btnOk.SetActive(data.buttonNumType != CommonDialogData.BUTTON_NUM_TYPE.NONE);
		btnCancel.SetActive(data.buttonNumType == CommonDialogData.BUTTON_NUM_TYPE.TWO);
		btnClose.SetActive(data.btnCloseActive);

		EventDelegate.Set(tweenWindowBg.onFinished, OnFinishedTweenDialog);
		tweenWindowBg.ResetToBeginning();
		tweenWindowBg.enabled = true;
	}

	public void OnFinishedTweenDialog()
	{
		btnManager.SetUsedBtn(false);
	}

	public void OnClickOk()
	{
		if (btnManager.GetUsedBtn()) return;
		soundManager.PlaySE(SoundConfig.SE_Type.OK);
		if (commonDialogData.okCallback != null)
		{
			// Locked so that a second tap during the callback does nothing.
			btnManager.SetUsedBtn(true);
			commonDialogData.okCallback();
			commonDialogData.okCallback = null;
		}
		Close();
	}

	public void OnClickCancel()
	{
		if (btnManager.GetUsedBtn()) return;
		soundManager.PlaySE(SoundConfig.SE_Type.CANCEL);
		if (commonDialogData.cancelCallback != null)
		{
			btnManager.SetUsedBtn(true);
			commonDialogData.cancelCallback();
			commonDialogData.cancelCallback = null;
		}
		Close();
	}

	public void OnClickClose()
	{
		if (btnManager.GetUsedBtn()) return;
		soundManager.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
		if (commonDialogData.closeCallback != null)
		{
			btnManager.SetUsedBtn(true);
			commonDialogData.closeCallback();
			commonDialogData.closeCallback = null;
		}
		Close();
	}

	private void Close()
	{
		AndroidBackButtonMgr.self.Pop();
		Destroy(gameObject);
	}
}
