using UnityEngine;
using System.Collections;

/// <summary>
/// Polls every frame until an object named "Singleton" exists, with no timeout, and only then opens
/// Login.
/// </summary>
public class InitPlatform : MonoBehaviour {

	MainWebView mainWebView;

	// Use this for initialization
	IEnumerator Start () {
		yield return null;

		GameObject singleton = null;
		while(singleton == null)
		{
			singleton = GameObject.Find("Singleton");
			yield return null;
		}
		if (Common.hasUnityPro) {
			LoadTransition.Load("Login", 0.2f, Color.black);
		} else {
			UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
