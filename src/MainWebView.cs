/*
 * Runs the app's main web view. It creates the native WebViewObject, opens pages by URL id, and
 * turns JSON commands sent from page scripts into app actions. Open builds the URL from the
 * configured base, a per-id path, a timestamp and the session id, then loads it. On first use,
 * Open also wires the script channel to jsCommandCallback. Each command goes first to the callback
 * given to Open, and the built-in handling runs only when that returns CONTINUE. Built-in actions
 * include scene loads through LoadTransition, cache clearing and achievement calls. Update
 * completes closing over several frames, reading a pending cookie first.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainWebView : BaseWebView
{
	public bool IsInit{ get{ return isInit; }}
	
	private AssetBundleControl assetBundleControl;
	private string sceneChange;
	private bool isInit;
	private int pageId;

	public override void Awake()
	{
		// Each MainWebView creates its own holder for the native view; Start later moves it under
		// Singleton.
		GameObject gameObject = new GameObject("WebViewObject");
		webViewObject = gameObject.AddComponent<WebViewObject>();
		
		base.Awake();
		
		//? WEBVIEW_ERROr 表示用にエラーフラグをリセットする
		isWebViewError = false;
	}
	
	IEnumerator Start()
	{
		GameObject singleton = GameObject.Find("Singleton");
		webViewObject.transform.parent = singleton.transform;

		// With no user agent known yet, the USER_AGENT page is opened and awaited so the native
		// view can report its agent, and then closed.
		if(string.IsNullOrEmpty(Platform.userAgent))
		{
			MainWebView sWebView = singleton.GetComponentInChildren<MainWebView>();
			sWebView.Open(WebViewConfig.URLID.USER_AGENT);
			yield return null;
			if(sWebView.IsActiveWebView)
			{
				while(!sWebView.IsPageFinished())
				{
					yield return null;
				}
			}
			// Fallback that reads the agent directly if the page did not set it.
			if(string.IsNullOrEmpty(Platform.userAgent))
			{
				Platform.userAgent = webViewObject.GetUserAgent();
				Debug.Log("User-Agent: "+Platform.userAgent);
			}
			sWebView.Close();
		}

		assetBundleControl = singleton.GetComponentInChildren<AssetBundleControl>();
		yield return null;
		
		// IsInit becomes true only after the agent and assetBundleControl are set.
		isInit = true;
	}
	
	private void Update()
	{
		// Closing happens in stages. A pending cookie read is polled first. Then closeCallback is
		// asked each frame until it returns something other than CONTINUE. With no callback, Close
		// runs at once.
		if(close)
		{
			if(waitCookieState != WaitCookieState.NONE)
			{
				GetCookieAsync();
			}
			else if(closeCallback != null)
			{
				// This path clears the flag without calling Close itself.
				if( WEBVIEW_CB_RESULT.CONTINUE != closeCallback( this, WEBVIEW_CB.CLOSED, null ))
				{
					closeCallback = null;
					close = false;
					Debug.Log("closed");
				}
			}
			else
			{
				Close();
				close = false;
				Debug.Log("closed");
			}
		}
		else if( jsWebViewElapsedTime >= 0.0f )
		{
			// A value of -1 means no timing; any value of 0 or more grows by frame time, and
			// webViewTimeOut is raised once it passes 60 seconds.
			jsWebViewElapsedTime += Time.deltaTime;
            //タイムアウト検知
			if (jsWebViewElapsedTime > 60.0f)
			{
				webViewTimeOut = true;
			}
		}

		if( webViewTimeOut )
		{
			webViewTimeOut = false;
		}
	}
	
	private void OnDestroy()
	{
		// Pairs with the jsCommandStart call made in Open.
		jsCommandEnd();
	}
	
	public override void SetClose(WebViewCallback callback = null)
	{
		// Only marks the close; Update does the work. Clearing webViewCallback stops later
		// commands and load events from reaching the Open caller.
		close = true;
		closeCallback = callback;
        webViewCallback = null;
		Debug.Log("closing...");
	}

	private void ChangeScene()
	{
		if(!string.IsNullOrEmpty(sceneChange))
		{
			if( Regex.IsMatch( sceneChange, "^[0-9]+$" ) )
			{
				int ind = int.Parse( sceneChange );
				if( SceneManager.GetActiveScene().buildIndex != ind )
					LoadTransition.Load( ind, LoadTransition.FADE_TIME, Color.white);
			}
			else
			{
                // ロード先のシーンが同じだった場合ロードしない（2016/9/7）
                if (SceneManager.GetActiveScene().name != sceneChange)
                {
                    LoadTransition.Load(sceneChange, LoadTransition.FADE_TIME, Color.white);
                }
            }
			sceneChange = null;
		}
	}

	public override void Close()
	{
		webViewObject.SetVisibility(false);
		IsActiveWebView = false;
		jsWebViewElapsedTime = -1.0f;	//計測停止
		currentUrlID = WebViewConfig.URLID.MAX;
		SetBackground( 0, 0, 0, 255 );
		
		ChangeScene();
	}
	public override void CloseWebViewFromClient()
	{
		Debug.Log("closing from client...");
		// Makes a pending cookie wait give up.
		webViewLoadCancel = true;
		// Skipped while a close is pending, so its closeCallback is not overwritten with null.
		if(!close)
			SetClose();
	}
	
	public void GetCookie()
	{
		// Only requests the read; GetCookieAsync performs it from Update, and only while close is
		// set.
		waitCookieState = WaitCookieState.WAIT;
	}
	
	private void GetCookieAsync()
	{
		string cookie = string.Empty;
		switch(waitCookieState)
		{
			default:
			case WaitCookieState.NONE:
				break;
			case WaitCookieState.WAIT:
				// Gives up on a cancel or error; otherwise it waits for the page to finish, then
				// stores the session cookie through UserConfig.SetSID.
				if(webViewLoadCancel || isWebViewError)
				{
					waitCookieState = WaitCookieState.NONE;
				}
				else if(webViewObject.IsPageFinished())
				{
					cookie = webViewObject.GetCookie( "CakeCookie[sid]" );
					Debug.Log( "- MainWebView get cookie -\nCakeCookie[sid] updated" );
					UserConfig.SetSID( cookie );
					waitCookieState = WaitCookieState.NONE;
				}
				break;
		}
	}
	
	public bool isRegistered()
	{
		bool isReg = false;
		
		return isReg;
	}
	
	public bool haveSession()
	{
		// A session exists when the stored SID is non-empty.
		bool isSession = !string.IsNullOrEmpty( UserConfig.GetSID() );
		if( !isSession )
		{
			Debug.Log("Session ID not found.");
		}
		return isSession;
	}
	
	private void jsCommandCallback(string msg)
	{
		try
		{
			// Any message from the page stops the timeout counter.
			jsWebViewElapsedTime = -1.0f;	//計測停止
			
			// Messages arrive URL-escaped; after unescaping they must be a JSON object with a cmd
			// field. Any exception in this handler is caught and only its message is logged.
			msg = WWW.UnEscapeURL(msg);
			Debug.Log(string.Format("CallFromJS[{0}]",msg));
			
			//コマンドの解析
			jsonData = JsonMapper.ToObject( msg );
			string cmd = (string)jsonData["cmd"];
			jsonCmd = JS_CMD.NONE;
			if( !string.IsNullOrEmpty( cmd ) )
			{
				try
				{
					// An unknown name throws here and is logged, leaving jsonCmd as NONE, which no
					// built-in case handles; the Open callback still receives the command.
					jsonCmd = js_cmd[ cmd ];

					if(jsonCmd == JS_CMD.MAINTENANCE)
					{
						if( Common.maintenanceMode != MaintenanceStatus.NO_MAINTENANCE )
						{
							// url is optional; a missing value leaves it empty.
							string url = string.Empty;
							try{ url = (string)jsonData["url"]; }catch(Exception){}
							Common.maintenanceMode = MaintenanceStatus.MAINTENANCE;
							Common.maintenanceUrl = url;
						}
					}
				}
				catch (Exception)
				{
					Debug.LogWarning("unknown cmd:"+cmd+"\n"+msg);
				}
			}
			

			WEBVIEW_CB_RESULT ret = WEBVIEW_CB_RESULT.CONTINUE;

			if(webViewCallback != null)
			{
				jsonData = JsonMapper.ToObject( msg );		//? JSONは読み出しで内容が失われるので、再解析
				ret = webViewCallback( this, WEBVIEW_CB.JS_CMD, callbackObj );
				jsonData = JsonMapper.ToObject( msg );		//? JSONは読み出しで内容が失われるので、再解析
			}
			// Only CONTINUE from the Open callback lets the built-in handling below run.
			if( ret == WEBVIEW_CB_RESULT.CONTINUE )
			{
				switch(jsonCmd)
				{
					case JS_CMD.WEBVIEW:
						Debug.Log("*******************web view error***********************\n"+SceneManager.GetActiveScene().name);
						ReachabilityErrorCallback();			//WEBVIEWエラー処理をここに変更
						break;
						
					case JS_CMD.CLOSE:
						// The cookie is requested before closing so Update stores the session
						// before it finishes the close.
						GetCookie();
						SetClose();
						break;
						
					case JS_CMD.LOADING:
						// "on" shows the progress indicator; any other value hides it.
						string arg = (string)jsonData["val"];
						if( arg == "on" )
							Platform.ShowProgress(PLATFORM_PROGRESS_INDEX.WEB);
						else
							Platform.HideProgress(PLATFORM_PROGRESS_INDEX.WEB);
						break;
						
					case JS_CMD.SCENE:
						sceneJson = jsonData;
						string sn = GetSceneName( jsonData );
                        Debug.Log("-MainWebView.SCENE-" + sn);
                        if ( !string.IsNullOrEmpty( sn ) )
						{
							// Set after Load because Load resets it to false; it becomes true even
							// if Load refused a busy request.
							LoadTransition.Load(	sn, LoadTransition.FADE_TIME, Color.white );
							LoadTransition.isPrevSceneWeb = true;
						}
						break;
						
					case JS_CMD.RESIZE:
						string js = (string)jsonData["response"];
						// ToJson turns the string into a quoted, escaped literal, and null is sent
						// as "".
						EvaluateJS("Util.unityApiOnResizeWindow(" + JsonMapper.ToJson(js ?? string.Empty) + ");");
						break;
						
					case JS_CMD.CACHE_CLEAR:
						// Clears the loaded bundles, the engine cache and AssetBundleCache
						// together.
						assetBundleControl.ClearAssetBundles( true );
						Caching.CleanCache();
						AssetBundleCache.ClearCache();
						break;	
						
					case JS_CMD.GET_TITLE:
						pageTitle = (string)jsonData["title"];
						break;
						
					case JS_CMD.GET_URL:
						pageUrl = (string)jsonData["url"];
						break;
					
                    case JS_CMD.GET_ELEMENT:
                        element = (string)jsonData["element"];
                        break;

                        
					case JS_CMD.OPEN_BROWSER:
						// Opens the URL outside the app.
						string urlPath = (string)jsonData["url"];
						Debug.Log("OPEN_BROWSER:"+urlPath);
						Application.OpenURL(urlPath);
						break;
						
					case JS_CMD.DEBUG_REMOVE_COOKIE:
						UserConfig.SetUUID(String.Empty);
						break;
						
					case JS_CMD.ANDROID_INPUT:
						string inputState = (string)jsonData["stat"];
						GameObject singleton = GameObject.Find("Singleton");
						AndroidInputMgr aim = singleton.GetComponentInChildren<AndroidInputMgr>();
						Debug.Log("Input:" + inputState);
						switch(inputState)
						{
						case "start":
							// "start" prepares AndroidInputMgr with the optional text and "end"
							// finishes it; other states do nothing.
							string defText = string.Empty;
							// val は省略可
							try{ defText = (string)jsonData["text"]; }catch(Exception){}
							aim.Init(defText);
							break;
						case "end":
							aim.End();
							break;
						}
						break;
					
                    case JS_CMD.VIEW_ACHIEVEMENT:
                        // INIT does nothing, CANCEL starts authentication, and LOGGEDIN shows the
                        // achievements UI.
                        switch (UserConfig.GetSocialPlatform())
                        {
                            case SOCIAL_PLATFORM.INIT:
                                break;
                            case SOCIAL_PLATFORM.CANCEL:
                                SocialPlatform.Auth(null);
                                break;
                            case SOCIAL_PLATFORM.LOGGEDIN:
                                SocialPlatform.ShowAchievementsUI();
                                break;
                        }
                        break;
					case JS_CMD.ADD_ACHIEVEMENT:
                        string aid = (string)jsonData["aid"];
                        if (!string.IsNullOrEmpty(aid))
                        {
                            SocialPlatform.AddAchievement(aid);
                        }
                        break;

					case JS_CMD.DEBUG_CMD:
						string debug = (string)jsonData["debug"];
						switch( debug )
						{
						case "user":
							// Every debug command except clearasset acts only in debug builds.
							if( Debug.isDebugBuild )
							{
								UserConfig.SetDebugBaseUrl( (string)jsonData["url"] );
								LoadTransition.Load("Login", LoadTransition.FADE_TIME, Color.white);
							}
							break;
						case "init":
                            if (Debug.isDebugBuild)
                            {
                                PlayerPrefs.DeleteAll();
                            }
                            break;
						case "clearasset":
                            assetBundleControl.ClearAssetBundles( true );
							Caching.CleanCache();
                            AssetBundleCache.ClearCache();
						break;
						case "init_achievement":
                            if (Debug.isDebugBuild)
                            {
                                Debug.Log("ResetAllAchievements");
                            }
                            break;
						}
						break;
				}
			}
		}
		catch(Exception e)
		{
			Debug.Log(e.Message);
		}
	}

	public void SetPage(int id = 0)
	{
		pageId = id;
	}
	
	public void Open( WebViewConfig.URLID id, WebViewCallback callback = null, object obj = null )
	{
		// Replaces the callback and object from any earlier Open.
		webViewCallback = callback;
		callbackObj = obj;
	
		//? WEBVIEW_ERROr 表示用にエラーフラグをリセットする
		isWebViewError = false;

		// The URL is the base plus the id's path, or empty when the id has no path. For
		// INFORMATION_DETAIL with pageId above 0, the id from SetPage is appended, e.g. 12 gives
		// ".../12".
		Debug.Log("URLID: " + id);

		//ドメイン取得
		string domain = UserConfig.html_base;
		
		//URLの再取得
		if( string.IsNullOrEmpty( WebViewConfig.webViewURL[ id ] ) )
			htmlUrl = string.Empty;
		else
			htmlUrl = domain + WebViewConfig.webViewURL[ id ];
		
		//? 特集個別ページの場合にはデータのIDを付ける
		if(id == WebViewConfig.URLID.INFORMATION_DETAIL && pageId > 0)
			htmlUrl = htmlUrl + "/" + pageId;
		
		currentUrlID = id;
		// Only the first Open starts the script channel and initializes the native view.
		if(!webViewObject.isInit())
		{
			jsCommandStart(jsCommandCallback);
			webViewObject.Init((msg) => {
				Debug.Log(string.Format("Push JS {0}",msg));
				jsCommandPush(msg);
			}, true, null);
		
			//Dogを通す際に必要予定(2016/03/03)
			string domainFilePath = Regex.Replace(UserConfig.html_base, @"(https?://[^/]+/).*", "$1" );
			webViewObject.AddPermitUrl( domainFilePath );
		}		
		
		if(string.IsNullOrEmpty(Platform.userAgent))
		{
			Platform.userAgent = webViewObject.GetUserAgent();
			Debug.Log("User-Agent: "+Platform.userAgent);
		}
		
		// NONE only initializes and loads nothing; otherwise the Open callback gets BUILD_URL
		// before the placeholders are filled.
		if(id == WebViewConfig.URLID.NONE)
		{
			return;
		}
		
		//? URLビルド
		if(webViewCallback != null)
			webViewCallback( this, WEBVIEW_CB.BUILD_URL, callbackObj );
		
		//? タイムスタンプ取得
		string timeStamp;
		DateTime now = DateTime.Now;
		// Fourteen digits, from year to second.
		timeStamp = now.ToString("yyyyMMddHHmmss");
		
		//? ビルド
		htmlUrl = Regex.Replace( htmlUrl, "__TIMESTAMP__", timeStamp );
		// Every __TIMESTAMP__ and __SID__ placeholder is filled, and the SID is also sent as a
		// header.
		htmlUrl = Regex.Replace( htmlUrl, "__SID__", UserConfig.GetSID() );
		
		
		webViewObject.SetHeader("X-Alternate-Cookie-Sid", UserConfig.GetSID());
		
		Debug.Log("open url: "+htmlUrl);
		switch(id)
		{
		case WebViewConfig.URLID.USER_AGENT:
			SetBackground( 0, 0, 0, 0 );
			SetCookie();
			LoadURL( htmlUrl, id, LoadUrlCallback );
			break;
		default:
			SetBackground( 0, 0, 0, 0 );		//透過表示に対応しました
			SetCookie();
			LoadURL( htmlUrl, id, LoadUrlCallback );
			break;
		}
		webViewObject.SetBackground( 0, 0, 0, 0 );
		webViewObject.SetVisibility(true);
		IsActiveWebView = true;
	}
	
	private WEBVIEW_CB_RESULT LoadUrlCallback( BaseWebView webview, WEBVIEW_CB stat, object obj )
	{
		WEBVIEW_CB_RESULT result = WEBVIEW_CB_RESULT.CONTINUE;
		// Load events that arrive after Close are ignored.
		if(!IsActiveWebView)
		{
			return WEBVIEW_CB_RESULT.CONTINUE;
		}
		if(webViewCallback != null)
		{
			// Margins are set only when an Open callback exists and returns CONTINUE; the result
			// is always CONTINUE.
			result = webViewCallback( this, WEBVIEW_CB.LOAD_FINISHED, callbackObj );
			if( result == WEBVIEW_CB_RESULT.CONTINUE )
			{
				WEBVIEW_SIZE size = GetViewSize(currentUrlID);
				switch(currentUrlID)
				{
					case WebViewConfig.URLID.INFORMATION:
						SetWebViewMargins( size, true );
						break;
					case WebViewConfig.URLID.INFORMATION_DETAIL:
						SetWebViewMargins( size, true );
						break;
					default:
						SetWebViewMargins( size, true );
						break;
				}
			}
		}
		return WEBVIEW_CB_RESULT.CONTINUE;
	}
}
