/*
 * Controls a tweened panel of preset chat messages for the room. OpenMessageDialog shows the panel
 * and registers OnClickCloseMessageDialog for the back key. Picking a button sends that button's
 * label text through PnlRoomMatchControl.SendRoomMessage and hides the panel. Init must run first
 * to supply the control and its BtnManager.
 */
using UnityEngine;

public class PnlMessageDialog : MonoBehaviour 
{
	[SerializeField] TweenScale tweenDialog;
	
	PnlRoomMatchControl control;
	string sendMessage;
	BtnManager btnManager;
	
	AudioClip seClip;
	
	void Start () 
	{	
	}
	
	public void Init(PnlRoomMatchControl con)
	{
		control 	= con;
		btnManager 	= control.GetBtnManager();
	}
	
	// ウィンドウを開く
	public void OpenMessageDialog()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
		
		AndroidBackButtonMgr.self.Push(this, "OnClickCloseMessageDialog");
		tweenDialog.gameObject.SetActive(true);
		tweenDialog.enabled = true;
		// Rewinds the tween so the scale-in plays from the start each time the panel opens.
		tweenDialog.ResetToBeginning();
	}
	
	// ダイアログを閉じるボタン
	public void OnClickCloseMessageDialog()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);

		AndroidBackButtonMgr.self.Pop();
		tweenDialog.gameObject.SetActive(false);
	}
	
	// メッセージ
	public void OnClickMessage(GameObject btn_obj)
	{
		if(!btnManager.GetUsedBtn())
		{
			AndroidBackButtonMgr.self.Pop();
			
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			
			// The message is the text of the first UILabel under the clicked button.
			sendMessage = btn_obj.GetComponentInChildren<UILabel>().text;
			
			control.SendRoomMessage(sendMessage);

			tweenDialog.gameObject.SetActive(false);
		}
	}
	
	public void OnFinishedMessageDialog()
	{
		btnManager.SetUsedBtn(false);	
	}
}
