/*
 * Sends the app to an error scene through a fade. The static entry points find the
 * ErrorSceneManager under the object named Singleton and pass the request to it. Only one request
 * is accepted at a time, tracked in the static _curScene. A coroutine waits for the main web
 * view's page to finish and for any running LoadTransition to end, then starts its own transition.
 * On DONE it clears _curScene and resets the connection flags.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// エラーページへの遷移
/// </summary>
public class ErrorSceneManager : MonoBehaviour
{
	/// <summary>
	/// Non-empty while an error transition is pending; requests that arrive meanwhile are logged
	/// and dropped.
	/// </summary>
	private static string _curScene;				//遷移しようとしているシーン

	public static Color errorFadeColor = Color.white;		//エラー画面への切り替え色
	public static string errorScene = "Error";				//エラー画面のシーン名

	public static void GotoErrorScene( string scene = null )
	{
		// Null falls back to errorScene, so GotoErrorScene() loads "Error" with a white fade.
		if(scene == null) scene = errorScene;
		GotoErrorScene( scene, errorFadeColor, null );
	}

	public static void GotoErrorScene( string scene, Color fadeColor, LoadingCallback callback = null )
	{
		// Needs a GameObject named Singleton with this component in its hierarchy.
		ErrorSceneManager sm = GameObject.Find("Singleton").GetComponentInChildren<ErrorSceneManager>();
		sm._GotoErrorScene( scene, fadeColor, callback );
	}

	private void _GotoErrorScene( string scene, Color fadeColor, LoadingCallback callback = null )
	{
		if(scene == null) scene = errorScene;
		Debug.Log("エラーページに遷移します。: ErrorSceneManager　" + scene );
		if(string.IsNullOrEmpty(_curScene))
		{
			_curScene = scene;
			StartCoroutine(_ErrorScene( scene, fadeColor, callback ));
		}
	}

	private IEnumerator _ErrorScene( 	string scene,
										Color fadeColor,
										LoadingCallback callback
									)
	{
		//? Webページ表示中？
		MainWebView webView = GameObject.Find("Singleton").GetComponentInChildren<MainWebView>();
		// Waits for the page to finish, then until no other LoadTransition runs, because Load
		// refuses requests while one is busy; the fade lasts 0.5 seconds.
		yield return new WaitWhile( () => !webView.IsPageFinished());
		//? すでに遷移中？
		yield return new WaitUntil( () => !LoadTransition.IsLoadTransition );
		//? エラーページへ遷移
		LoadTransition.Load( scene, 0.5f, fadeColor, delegate (LoadingCallbackStatus stat, ref object obj, float fade) {
			// The caller's callback sees every status before the DONE cleanup.
			if(callback != null)
				callback(stat,ref obj,fade);
			if(stat == LoadingCallbackStatus.DONE)
			{
				//? エラーページ遷移完了
				_curScene = null;
				Connect.reachabilityOff();
				Connect.enterError = false;
			}
		});
	}
}
