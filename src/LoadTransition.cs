/*
 * Fades the screen out, loads a scene and fades back in, all in one coroutine on a temporary
 * GameObject that survives the scene change. The static Load overloads refuse new requests while
 * isLoadTransition is set. They register a single static callback and create the object. Start
 * then runs the sequence and reports INIT, FADE_OUT, SCENE_CHANGE, PAUSE, FADE_IN and DONE to the
 * callback. The LoadTransition slot of MutexTool is held around the load and is given up while
 * Pause is true. At the end the callback is cleared, the object destroyed, the fade removed and
 * the busy flag reset.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadTransition : MonoBehaviour
{
	private const string m_name = "LoadTransition";
	public const float FADE_TIME = 0.2f;
	public const float FADE_ERROR_TIME = 0.5f;
	
	/// <summary>
	/// Set by the Load overloads and cleared only as Start's last step, so at most one Load-started
	/// transition runs; InstantiateWithLevel leaves it unchanged.
	/// </summary>
	private static bool isLoadTransition;
	
	[HideInInspector]
	public float fadeOutSeconds;
	[HideInInspector]
	public float fadeInSeconds;
	private bool fadeEnd;
	
	/// <summary>
	/// Fraction shown: 1 minus the percent while fading in, the percent itself while fading out.
	/// </summary>
	private float showingPercent
	{
		get { return fadingIn ? 1.0f - percentFadeInOrOut : percentFadeInOrOut; }
	}
	/// <summary>
	/// Holds a build index as text when isIndex is true, otherwise a scene name; Start parses it
	/// with int.Parse in the index case.
	/// </summary>
	[HideInInspector]
	public string levelIndexOrName = "0";
	[HideInInspector]
	public bool isIndex = true;
	[HideInInspector]
	public Color imageOpaqueColor = Color.white;
	
	private float percentFadeInOrOut; // this will represent percent faded in or out. e.g. 1% or 88%
	private bool fadingIn;
	/// <summary>
	/// Static, so only the latest registration is kept; the Load overloads replace it and Start
	/// clears it after DONE.
	/// </summary>
	private static LoadingCallback callback_func		= null;
	private static object callback_object				= null;
	
	/// <summary>
	/// While true, Start releases its lock and reports PAUSE each frame, both before and after the
	/// scene load.
	/// </summary>
	private static bool is_pause = false;
	public static bool Pause{
		get{
			return is_pause;
		}
		set{
			is_pause = value;
		}
	}
	
	public static bool IsLoadTransition {
		get { return isLoadTransition; }
	}
	
	public static bool isPrevSceneWeb = false;
	public static string prevScene = string.Empty;

	void Awake()
	{
	}
	
	/// <summary>
	/// Polls until no MutexTool slot of any type is held, then until the LoadTransition slot is
	/// free, then takes it, so the load never begins while other locked work runs.
	/// </summary>
	private IEnumerator WaitOne()
	{
		while(MutexTool.IsAnyLock())
		{
			yield return null;
		}
		while(MutexTool.IsLock(MutexTool.Type.LoadTransition))
		{
			yield return null;
		}
		MutexTool.Lock(MutexTool.Type.LoadTransition);
		yield return null;
	}
	private void Release()
	{
		MutexTool.Release(MutexTool.Type.LoadTransition);
	}

	/// <summary>
	/// Passed to Platform.FadeOn; its argument is ignored, and it only ends the wait loop in Fade.
	/// </summary>
	private void FadeCallback( float last )
	{
		fadeEnd = true;
	}
	public bool GetFadeEnd()
	{
		return fadeEnd;
	}

	private IEnumerator Fade( bool fade_in, float seconds )
	{
		// Reports progress each frame as a percent of elapsed time, e.g. 0.1 of 0.2 seconds gives
		// 50. The value is unclamped, and the loop ends only when the platform fade calls back,
		// after which 100 is sent.
		LoadingCallbackStatus stat = fade_in?LoadingCallbackStatus.FADE_IN: LoadingCallbackStatus.FADE_OUT;
		fadeEnd = false;
		// Fading in runs the overlay from opacity 1 to 0, fading out from 0 to 1.
		if( fade_in )
			Platform.FadeOn(imageOpaqueColor, 1f, 0,	seconds, FadeCallback);
		else
			Platform.FadeOn(imageOpaqueColor, 0, 1f,	seconds, FadeCallback);
					
		float fade = 0;
		float time = 0;
		while(!fadeEnd)
		{
			if(callback_func != null)
				callback_func(stat, ref callback_object, fade);
			
			yield return null;
			time+=Time.deltaTime;
			fade = time / seconds * 100;
		}
		if(callback_func != null)
			callback_func(stat, ref callback_object, 100);
	}
	
	IEnumerator Start()
	{
		Debug.Log( "LoadTransition Start. " + levelIndexOrName );
		// Keeps this object alive through LoadScene so the rest of the coroutine runs in the new
		// scene.
		DontDestroyOnLoad(gameObject);
		
		yield return new WaitForEndOfFrame();
		if(callback_func != null)
			callback_func(LoadingCallbackStatus.INIT, ref callback_object, 0);
		
		// fade out starts now...
		if(fadeOutSeconds != 0)
		{
			// A zero duration skips the fade and its FADE_OUT reports.
			yield return StartCoroutine(Fade(false,fadeOutSeconds));
		}
		yield return new WaitForEndOfFrame();
		
		yield return null;
		
		// The lock is taken only once the screen is covered.
		yield return StartCoroutine(WaitOne());
		
		//キャッシュの掃除
		AssetBundleCache.FlushCacheTime();
		
		// now we're faded out, the scene is about to be loaded...
		if(callback_func != null)
			callback_func(LoadingCallbackStatus.SCENE_CHANGE, ref callback_object, 0);
		
		//? pause 処理
		if( is_pause )
		{
			// The lock is given up during the pause so other locked work can proceed, then taken
			// back through WaitOne.
			Release();
			while(is_pause)
			{
				if(callback_func != null)
					callback_func(LoadingCallbackStatus.PAUSE, ref callback_object, 0);
				yield return null;
			}
			yield return StartCoroutine(WaitOne());
		}
		
		//? ロード開始
		prevScene = SceneManager.GetActiveScene().name;
		if(isIndex)
			SceneManager.LoadScene(int.Parse( levelIndexOrName ) );
		else
			SceneManager.LoadScene( levelIndexOrName );
		Debug.Log(levelIndexOrName);
		
		// Collects garbage after the load, and waits two frames before the second pause check and
		// the fade in.
		System.GC.Collect();
		yield return null;
		yield return null;
		
		//? pause 処理
		if( is_pause )
		{
			Release();
			while(is_pause)
			{
				if(callback_func != null)
					callback_func(LoadingCallbackStatus.PAUSE, ref callback_object, 0);
				yield return null;
			}
			yield return StartCoroutine(WaitOne());
		}
		if(fadeInSeconds != 0)
		{
			yield return StartCoroutine(Fade(true,fadeInSeconds));
		}
	
		if(callback_func != null)
			callback_func(LoadingCallbackStatus.DONE, ref callback_object, 0);
		
		yield return new WaitForEndOfFrame();
		yield return null;
		
		// Cleared after DONE so no stale callback or object stays in the statics.
		callback_func = null;
		callback_object = null;
		
		// Destroy is deferred to the end of the frame, so the following lines still run.
		Destroy(this.gameObject);
		Release();
		
		//フェードを解除する
		Platform.FadeOff();
		// Reset last, so a Load made from the DONE callback is still refused.
		isLoadTransition = false;
	}
	
	public static LoadTransition InstantiateManually( float secondsFade, Color color )
	{
		// Start runs on the next frame, after the caller has set the target scene fields.
		GameObject lt = new GameObject("loadTransition", typeof(LoadTransition));
		LoadTransition trans = lt.GetComponent<LoadTransition>();
		trans.fadeInSeconds = secondsFade;
		trans.fadeOutSeconds = secondsFade;
		trans.imageOpaqueColor = color;
		// Alpha is forced to 1 so the overlay fully hides the load.
		trans.imageOpaqueColor.a = 1;
		
		return trans;
	}
	public static void SetCallback( LoadingCallback func, object obj )
	{
		callback_func		= func;
		callback_object		= obj;
	}
	
	
	public static LoadTransition Load(
										string levelName,
										string panelName,
										float secondsFade,
										Color color,
										LoadingCallback callback = null,object obj = null
	                                 )
	{
		// Set even when the inner Load returns null because a transition is running.
		AppConfig.gotoPageName = panelName;
		return Load( levelName, secondsFade, color, callback, obj );
	}
	public static LoadTransition Load(
										string levelName,
										MenuManager.MenuPage menuPage,
										float secondsFade,
										Color color,
										LoadingCallback callback = null, object obj = null
	)
	{
		// Also set even when the inner Load refuses the request.
		MenuManager.ReservePage = menuPage;
		return Load( levelName, secondsFade, color, callback, obj );
	}
	// The callers that name no fade get the usual one: 0.2 seconds, through black.
	public static LoadTransition Load( string levelName, float secondsFade = 0.2f )
	{
		return Load( levelName, secondsFade, Color.black );
	}
	public static LoadTransition Load( string levelName, string panelName, float secondsFade = 0.2f )
	{
		return Load( levelName, panelName, secondsFade, Color.black );
	}
	public static LoadTransition Load(
										string levelName,
										float secondsFade,
										Color color,
										LoadingCallback callback = null, object obj = null
									 )
	{
		Debug.Log( "LoadTransition Load: " + levelName + " (" + !isLoadTransition + ")" );
		
		// The request is dropped, not queued, and callers get null.
		if(isLoadTransition)
		{
			return null;
		}
	
		//ダウンロードテーブルの削除 ※ロード時には不要
		DownLoadManager.ResetDic();
		// Replaces any earlier callback; a null callback means no reports.
		SetCallback( callback, obj );
		
		isLoadTransition = true;
		// MainWebView sets this to true right after its own Load call.
		isPrevSceneWeb = false;
		LoadTransition trans = InstantiateManually( secondsFade, color );
		trans.isIndex = false;
		trans.levelIndexOrName = levelName;
		return trans;
	}
	
	public static LoadTransition Load(
										int levelIndex,
										float secondsFade,
										Color color,
										LoadingCallback callback = null, object obj = null
									 )
	{
		Debug.Log( "LoadTransition Load: " + levelIndex + " (" + !isLoadTransition + ")" );
		
		if(isLoadTransition)
		{
			return null;
		}
	
		//ダウンロードテーブルの削除 ※ロード時には不要
		DownLoadManager.ResetDic();
		SetCallback( callback, obj );
		
		isLoadTransition = true;
		isPrevSceneWeb = false;
		LoadTransition trans = InstantiateManually( secondsFade, color );
		trans.isIndex = true;
		trans.levelIndexOrName = levelIndex.ToString();
		return trans;
	}
	
	private IEnumerator WaitUntilFinishedProc()
	{
		while(true)yield return null;
	}
	public YieldInstruction WaitUntilFinished()
	{
		return StartCoroutine(WaitUntilFinishedProc());
	}

	
	public static LoadTransition InstantiateWithLevel(LoadTransition prefab, string levelName)
	{
		// Unlike Load, this sets only the target and leaves the busy flag, callback and fade
		// settings as they were.
		LoadTransition trans = Instantiate<LoadTransition>(prefab);
		trans.isIndex = false;
		trans.levelIndexOrName = levelName;
		return trans;
	}
	
	public static LoadTransition InstantiateWithLevel(LoadTransition prefab, int levelIndex)
	{
		LoadTransition trans = Instantiate<LoadTransition>(prefab);
		trans.isIndex = true;
		trans.levelIndexOrName = levelIndex.ToString();
		return trans;
	}
}
