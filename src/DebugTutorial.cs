/*
 * Debug-build panel that resets or skips the tutorial both locally and on the server. Each reset
 * or skip handler sets tutoStatus and tutoText, writes tutorial flags to PlayerPrefs, then starts
 * SetTutorialStatus, which posts through Connect.WaitForPost with RESET_TUTORIAL_STATUS as its
 * callback. That callback adds tutoStatus to the request on INIT and parses the reply into
 * jsonData on FINISH, which the coroutine then checks before closing the dialog through
 * LoginControl. The step buttons only write the TUTO_CLEAR preference.
 */
using UnityEngine;
using System.Collections;

public class DebugTutorial : MonoBehaviour {
	
	private MainWebView mainWebView;
	
	[SerializeField] private LoginControl loginControl;
	
	[SerializeField] private UILabel label;

	[SerializeField] private bool isVisible = false;					///< WEBVIEWが表示されているか

	/// <summary>
	/// 0 for reset, 99 for skip; set by the click handler before the coroutine starts and read by
	/// RESET_TUTORIAL_STATUS on INIT.
	/// </summary>
	private int tutoStatus;
	private string tutoText;
	/// <summary>
	/// Written by RESET_TUTORIAL_STATUS on FINISH and read by SetTutorialStatus after the post
	/// completes.
	/// </summary>
	private LitJson.JsonData jsonData;

	public DebugTutorial() {
		
	}

	private void Awake() {
		gameObject.SetActive(Debug.isDebugBuild);
		label.text = string.Empty;
	}
	
	/// <summary>
	/// Runs only in debug builds, because Awake deactivates the object otherwise.
	/// </summary>
	private IEnumerator Start() {
		// MainWebViewを探してくる
		mainWebView = GameObject.Find("Singleton").GetComponentInChildren<MainWebView>();
		
		//WebView初期化待ち
		while( !mainWebView.IsInit ) {
			yield return null;
		}
		
		// WebViewを非表示にする
		if (!isVisible) {
			mainWebView.SetVisible(false, null);
		}

		label.text = string.Empty;
	}
	
	private void Update(){
	}

	private IEnumerator SetTutorialStatus(){
		label.text = tutoText + " Tutorial";

		// TutorialControl gets the new step before the server answers, so a failed post still
		// leaves it changed.
		TutorialControl.setStep(tutoStatus);

		Connect.WaitForPost post = null;
		post = new Connect.WaitForPost(
		ConnectConfig.ApiType.SET_TUTORIAL_STATUS,
		Connect.ResultType.JSON,
		true,
		false,
		RESET_TUTORIAL_STATUS,
		null,
		3f);
		
		
		yield return post;
		
		// On a connection error the coroutine ends quietly: the label keeps the text without Ok
		// and the dialog stays open.
		if(post.con.errorType != HTTP_ERROR.SUCCESS) {
			yield break;
		}

		string status = jsonData["status"].ToString();
		
		// Any status other than ok sends the player to the error scene.
		if(status != "ok") {
			ErrorSceneManager.GotoErrorScene();
			yield break;
		} else {
			label.text = tutoText + " Tutorial Ok";
		}
		// The short wait keeps the Ok label visible before LoginControl closes the dialog.
		yield return new WaitForSeconds(0.8f);

		loginControl.OnClickCloseCacheClearDialog();
	}
	
	/// <summary>
	/// Connect calls this at each stage; INIT adds tutoStatus as the status form field and FINISH
	/// parses the raw reply text into jsonData.
	/// </summary>
	private void RESET_TUTORIAL_STATUS(ConnectStatus stat, ref ConnectContainer container) {
		switch(stat) {
		case ConnectStatus.INIT:
			container.post.Add("status", tutoStatus.ToString());
			break;
			
		case ConnectStatus.VALIDATE:
			// 特に何もしない
			break;
			
		case ConnectStatus.FINISH:
			string text = container.text;
			jsonData = LitJson.JsonMapper.ToObject(text);
			break;
			
		case ConnectStatus.ERROR:
			break;
		}
	}

	/// <summary>
	/// チュートリアルReset {0}
	/// </summary>
	public void OnClickDebugReset() {
		tutoStatus = 0;

		PlayerPrefs.SetInt("TUTO_CLEAR", 0);
		PlayerPrefs.SetInt("TUTO_BATTLE", 0);
		PlayerPrefs.SetInt("TUTO_BUILD", 0);
		PlayerPrefs.SetInt("TUTO_DECK_1", 0);
		PlayerPrefs.SetInt("TUTO_DECK_2", 0);
		PlayerPrefs.SetInt("TUTO_DECK_3", 0);
		PlayerPrefs.SetInt("TUTO_PROFILE", 0);
		PlayerPrefs.SetInt("TUTO_SHOP", 0);

		tutoText = "Restart";
		// The coroutine is started by its name string, so renaming SetTutorialStatus breaks this
		// call without a compile error.
		StartCoroutine("SetTutorialStatus");
	}
	/// <summary>
	/// チュートリアルスキップ {99}
	/// </summary>
	public void OnClickDebugClear() {
		// Skip sends status 99 and writes 1 to the tutorial flags.
		tutoStatus = 99;

		PlayerPrefs.SetInt("TUTO_CLEAR", 1);
		PlayerPrefs.SetInt("TUTO_BATTLE", 1);
		PlayerPrefs.SetInt("TUTO_BUILD", 1);
		PlayerPrefs.SetInt("TUTO_DECK_1", 1);
		PlayerPrefs.SetInt("TUTO_DECK_2", 1);
		PlayerPrefs.SetInt("TUTO_PROFILE", 1);
		PlayerPrefs.SetInt("TUTO_SHOP", 1);

		tutoText = "Skip";
		StartCoroutine("SetTutorialStatus");
	}

	/// <summary>
	/// The step buttons write 0 to 4 into TUTO_CLEAR, the key reset and skip also write, and do not
	/// contact the server.
	/// </summary>
	public void OnClickStep1(){
		UserConfig.SetTutorialID(0);
	}
	
	public void OnClickStep2(){
		UserConfig.SetTutorialID(1);
	}
	
	public void OnClickStep3(){
		UserConfig.SetTutorialID(2);
		
	}
	
	public void OnClickStep4(){
		UserConfig.SetTutorialID(3);
	}
	
	public void OnClickStep5(){
		UserConfig.SetTutorialID(4);
	}
}
