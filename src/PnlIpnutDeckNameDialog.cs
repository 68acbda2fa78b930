/*
 * Runs the deck-name input dialog. OpenUserNameChange saves the current name, replays the open
 * tween and fills the NGUI label and input with that name. OnSubmitDeckName either commits the
 * typed text or shows an error and reverts it. OnClickOK and OnClickCancel pop the Android
 * back-button entry pushed on open, play a sound and hide the dialog. Start must run before any
 * click, because it resolves the parent control and the shared button lock that every click checks
 * first.
 */
using UnityEngine;

public class PnlIpnutDeckNameDialog : MonoBehaviour
{
	/// <summary>
	/// Set in Start, so it refers to the most recently started instance.
	/// </summary>
	public static PnlIpnutDeckNameDialog self;		//インスタンス

	public delegate void OkCallBack(string name);

	[SerializeField]
	private UILabel lblInputUserName = null;

	[SerializeField]
	private TweenScale tweenDialog = null;

	private PnlEditDeckControl control = null;
	private BtnManager btnManager = null;
	private AudioClip seClip;

	private string oldDeckName = string.Empty;		//デッキの名前を保持しておく用
	private OkCallBack okCallback = null;           //名前入力したあとに呼ぶ関数

	void Start ()
	{
		self = this;
		// The dialog must sit under a PnlEditDeckControl, or the next line fails.
		control = GetComponentInParent<PnlEditDeckControl>();
		btnManager = control.GetBtnManager();
	}

	void OnDestroy()
	{
		control = null;
	}

	/// <summary>
	/// デッキ名を入力するダイアログを開く
	/// </summary>
	public void OpenUserNameChange(string deck_name)
	{
		//Androidのバックボタン用
		AndroidBackButtonMgr.self.Push(this, "OnClickCancel");

		oldDeckName = deck_name;	//現在のデッキ名を保持しておく

		//パネル初期化
		tweenDialog.gameObject.SetActive(true);
		// Re-enabling and rewinding makes the open animation play from its start on every open,
		// not only the first.
		tweenDialog.enabled = true;
		tweenDialog.ResetToBeginning();
		lblInputUserName.text = deck_name;							//名前表示初期化
		lblInputUserName.GetComponent<UIInput>().value = deck_name;	//入力テキスト初期化
		lblInputUserName.GetComponent<UIInput>().savedAs = deck_name;	//入力テキスト初期化
	}

	/// <summary>
	/// 入力された文字を確定する
	/// </summary>
	public void OnSubmitDeckName()
	{
		// Whitespace-only input counts as empty. For example, "   " trims to length 0, shows the
		// error dialog and restores oldDeckName.
		if(lblInputUserName.text == null || lblInputUserName.text.Trim().Length == 0)
		{
			CommonDialogData DialogData = new CommonDialogData();
			DialogData.title = "エラー";
			DialogData.text = "名前が未入力です。";
			DialogData.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
			//エラー表示
			control.m_PageBaseMenuControl.GetCommonDialogManager().CreateCommonDialog(DialogData, AppConfig.DIALOG_TYPE.COMMON);

			ResetName();
		}
		else
		{
			// Writes the accepted text back into the UIInput so its stored value matches the
			// label.
			lblInputUserName.GetComponent<UIInput>().savedAs = lblInputUserName.text;
			lblInputUserName.GetComponent<UIInput>().value = lblInputUserName.text;
		}
	}

	/// <summary>
	/// 名前を更新する
	/// </summary>
	public void UpdateDeckName()
	{
		// The callback fires once and is then cleared, so another update needs a new SetOkBtn
		// call.
		okCallback(lblInputUserName.text);
		okCallback = null;
	}

	/// <summary>
	/// デッキ名を初期化する
	/// </summary>
	public void ResetName()
	{
		lblInputUserName.text		= oldDeckName;
		lblInputUserName.GetComponent<UIInput>().value = oldDeckName;
	}

	/// <summary>
	/// OKボタンを押した時の処理
	/// </summary>
	public void OnClickOK()
	{
		// Taps are ignored while the shared button lock is set by another action.
		if (!btnManager.GetUsedBtn())
		{
			//Androidのバックボタン用--------
			AndroidBackButtonMgr.self.Pop();

			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1.0f);
			// ChangeDeckName is called only when the name really changed. The lock is set first
			// and is not cleared anywhere in this class.
			if (lblInputUserName.text != oldDeckName)
			{
				btnManager.SetUsedBtn(true);
				control.ChangeDeckName(lblInputUserName.text);
			}

			//こいつだけは今すぐオブジェクトを消す
			tweenDialog.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// キャンセルボタンを押した時の処理
	/// </summary>
	public void OnClickCancel()
	{
		if (!btnManager.GetUsedBtn())
		{
			//Androidのバックボタン用--------
			AndroidBackButtonMgr.self.Pop();

			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CANCEL, false, 1.0f);
			tweenDialog.gameObject.SetActive(false);
		}
	}

	//ボタンが押された時に発動させる処理を設定する
	public void SetOkBtn(OkCallBack callback)
	{
		// A null callback is ignored, so the previously set callback stays in place.
		if(callback != null) {
			okCallback = callback;
		}
	}
}
