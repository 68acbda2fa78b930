/*
 * Numeric keypad dialog for entering a room number of up to five digits. OK hands the number
 * either to a callback given to Init or to PnlMyPageControl.JoinRoomMatch. Both Init overloads
 * register OnClickClose with the Android back button manager, and closing pops that entry and
 * destroys the dialog.
 */
using UnityEngine;
using System;

public class PnlRoomMatchInput : MonoBehaviour
{
	[SerializeField]
	private UILabel lblInputNum;


	PnlMyPageControl control;
	Action<string> OnOkEvent;

	void Start()
	{
		lblInputNum.text = string.Empty;
	}

	void OnDestroy()
	{

	}

	public void Init(Action<string> onOkEvent)
	{
		OnOkEvent = onOkEvent;
		AndroidBackButtonMgr.self.Push(this, "OnClickClose");
	}

	public void Init(PnlMyPageControl con)
	{
		control = con;
		AndroidBackButtonMgr.self.Push(this, "OnClickClose");
	}

	/// <summary>
	/// 数字ボタンがクリックされました
	/// </summary>
	public void OnClickNumBer(GameObject btnObj)
	{
		if (lblInputNum.text.Length < 5)
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			// The digit is the suffix of the button name: BtnNumber_7 appends 7.
			string btnNum = btnObj.name.Replace("BtnNumber_", string.Empty);
			lblInputNum.text += btnNum;
		}
		else
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.NOT_PUSH);
		}
	}

	/// <summary>
	/// バックスペースがクリックされました
	/// </summary>
	public void OnClickBackSpace()
	{
		if (0 < lblInputNum.text.Length)
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CANCEL);
			string st = lblInputNum.text;
			lblInputNum.text = st.Substring(0, st.Length - 1);
		}
		else
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.NOT_PUSH);
		}
	}

	/// <summary>
	/// OKがクリックされました
	/// </summary>
	public void OnClickOK()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

		// A callback takes priority over the control when both are set.
		if (OnOkEvent != null)
		{
			OnOkEvent(lblInputNum.text);
		}
		else if (control != null)
		{
			control.JoinRoomMatch(lblInputNum.text);
		}
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	public void OnClickClose()
	{
		AndroidBackButtonMgr.self.Pop();
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
		Destroy(gameObject);
	}

	public void OnFinishedDaialog()
	{

	}
}
