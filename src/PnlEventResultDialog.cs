/*
 * Sets up and closes an event result popup, with a sound cue on each; closing destroys the dialog
 * object outright.
 */
using UnityEngine;

public class PnlEventResultDialog : MonoBehaviour {

	[SerializeField]
	private UISprite sprTitle;

	[SerializeField]
	private UILabel lblMessage;

	void Start () {
	
	}

	public void OpenEventDialog(int result_id, string message){

		// The result id is zero-padded to two digits, so 3 gives event_title_03 and 12 gives
		// event_title_12.
		sprTitle.spriteName = "event_title_" + result_id.ToString("D2");
		lblMessage.text = message;
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
	}

	public void OnClickCloseEventDialog(){
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
		this.gameObject.SetActive(false);
		GameObject.Destroy(this.gameObject);
	}

	public void OnFinishedTweenDialog(){

	}
}
