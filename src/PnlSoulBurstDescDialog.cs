using UnityEngine;

/// <summary>
/// The dialog that tells what a deck's soul bursts (its extra pon) do, one line each. The caller
/// takes the button lock before it builds the dialog; the dialog gives it back once it is up, and
/// closing it destroys it.
/// </summary>
public class PnlSoulBurstDescDialog : MonoBehaviour
{
	[SerializeField]
	private UILabel[] lblDesc = null;

	private BtnManager btnManager;
	private SoundManager soundManager;

	public void Init(string[] ponDesc, BtnManager btn, SoundManager sound)
	{
		btnManager = btn;
		soundManager = sound;
		for (int i = 0; i < lblDesc.Length; i++)
		{
			bool isDesc = (ponDesc != null && i < ponDesc.Length);
			lblDesc[i].text = isDesc ? ponDesc[i] : string.Empty;
			lblDesc[i].gameObject.SetActive(isDesc);
		}
		soundManager.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
		AndroidBackButtonMgr.self.Push(this, "OnClickClose");
		btnManager.SetUsedBtn(false);
	}

	public void OnClickClose()
	{
		if (btnManager.GetUsedBtn()) return;
		AndroidBackButtonMgr.self.Pop();
		soundManager.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
		Destroy(gameObject);
	}
}
