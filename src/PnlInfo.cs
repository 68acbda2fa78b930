/*
 * Controls an info dialog inside my page and uses the parent's BtnManager as a busy flag. Opening
 * sets the flag and replays the scale tween. A close click hides the dialog only when the flag is
 * false, and OnFinishedTweenDialog clears the flag once the tween ends.
 */
using UnityEngine;

public class PnlInfo : MonoBehaviour {

	[SerializeField]
    private TweenScale windowBase;          //ダイアログ処理用
	
	PnlMyPageControl control;				//親のコントロール
	BtnManager btnManager;					//親のボタンマネージャー

    // Use this for initialization
	void Start()
    {
		// Start needs a PnlMyPageControl on a parent. The BtnManager is taken from it rather than
		// looked up separately.
		control = GetComponentInParent<PnlMyPageControl>();		//親のマイページコントロールを取得
		btnManager = control.GetBtnManager();                   //こっちは親のマイページコンロールから取得
	}
    //インフォを開く
	public void OpenInfoDialog()
    {
		btnManager.SetUsedBtn(true);							//ボタンの使用状態を変更
		windowBase.gameObject.SetActive(true);					//ウィンドウベースゲームオブジェクトをアクティブにする
		windowBase.enabled = true;
        windowBase.ResetToBeginning();							//ウィンドウベースのトルウィーンを最初に戻す
	}
	
    //インフォを消すボタン
	public void OnClick_WindowClose()
    {
		if (!btnManager.GetUsedBtn())							//ボタンの使用者がfalseだったらアクティブをオフにする
			windowBase.gameObject.SetActive(false);
	}
	
    //インフォを消す
	public void OnFinishedTweenDialog()
    {
		btnManager.SetUsedBtn(false);							//ボタンの使用者をfalseにする
	}
}
