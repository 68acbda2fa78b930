using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dialog of the story scenes, which draw with uGUI rather than NGUI: a title, a message or a
/// content object of the caller's, an OK and a close button. The static Open methods build one
/// under the given parent; either button closes it, OK running its callback first.
/// </summary>
public class UGUICommonDialogManager : MonoBehaviour
{
	private const string PREFAB_PATH = "Prefabs/Common/UGUICommonDialog";

	[SerializeField] private Text txtTitle = null;
	[SerializeField] private Text txtMessage = null;
	[SerializeField] private Transform contentRoot = null;
	[SerializeField] private GameObject btnOk = null;
	[SerializeField] private GameObject btnClose = null;

	private System.Action okCallback = null;
	private System.Action closeCallback = null;

	/// <summary>Asks a yes-or-no question; onOk runs on yes.</summary>
	public static UGUICommonDialogManager OpenSelectDialog(Transform parent, string title, string message, System.Action onOk)
	{
		return OpenCommonDialog(parent, title, message, null, onOk, null, true, true);
	}

	/// <summary>
	/// Opens a dialog under parent with message, or with content put in its body, and the buttons
	/// asked for.
	/// </summary>
	public static UGUICommonDialogManager OpenCommonDialog(Transform parent, string title, string message, GameObject content, System.Action onOk, System.Action onClose, bool isOkButton, bool isCloseButton)
	{
		GameObject obj = Instantiate(Resources.Load<GameObject>(PREFAB_PATH)) as GameObject;
		obj.transform.SetParent(parent, false);
		UGUICommonDialogManager dialog = obj.GetComponent<UGUICommonDialogManager>();
		dialog.txtTitle.text = title;
		dialog.txtMessage.text = message ?? string.Empty;
		if (content != null) content.transform.SetParent(dialog.contentRoot, false);
		dialog.okCallback = onOk;
		dialog.closeCallback = onClose;
		dialog.btnOk.SetActive(isOkButton);
		dialog.btnClose.SetActive(isCloseButton);
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
		return dialog;
	}

	public void OnClickOk()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		Destroy(gameObject);
		if (okCallback != null) okCallback();
	}

	public void OnClickClose()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
		Destroy(gameObject);
		if (closeCallback != null) closeCallback();
	}
}
