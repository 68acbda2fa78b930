/*
 * Shows information pages in a shared web view inside a dialog. The web view's margins are scaled
 * from a 1136x640 layout to the current screen. Opening registers OnClick_WindowClose with the
 * Android back button manager, and closing pops that entry, blanks the page and closes the web
 * view. The support button opens a platform dialog that can send the user to a contact form built
 * from userData and device information.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class PnlInfoN : MonoBehaviour
{
	//===============================================================
	[SerializeField] private TweenScale windowBase;				//トゥイーン
	UserData userData;											//ユーザーデータ
	[SerializeField] private  MainWebView m_InfoWebView;		//インフォメーションWEBView
	[SerializeField]	NGUIUtilScalableUIRoot uiRootScale = null ;	//UIスケール

	float WINDOW_WIDTH ;										//WEBビュー用幅
	float WINDOW_HEIGHT ;										//WEBビュー用高さ
	
	MenuDiaLogCallBack menuInfo_CB = null;										// information 呼び出しモーダルの結果受取用CB
	private JsonData jsonData;
	AudioClip seClip;
	int pageId;
	//===============================================================

	IEnumerator Start()
	{
		//シングルトン
		GameObject singleton = GameObject.Find( "Singleton" ) ;
		// Replaces the serialized reference with the MainWebView found under the "Singleton"
		// object.
		m_InfoWebView = singleton.GetComponentInChildren<MainWebView>() ;

        uiRootScale = GameObject.Find( "UI Root" ).GetComponent<NGUIUtilScalableUIRoot>() ;
		while( !uiRootScale.isActive ) yield return null ;

		WINDOW_WIDTH = Screen.width;
		WINDOW_HEIGHT = Screen.height;
	}

	void OnDestroy()
	{
		if( m_InfoWebView != null )
		{
			m_InfoWebView.CloseWebViewFromClient();
		}
	}

	//===============================================================
	public void OpenInfoDialog( UserData _userData,  int id = 0)	
	{
		//キーイベント用クラス
		AndroidBackButtonMgr.self.Push( this, "OnClick_WindowClose" );

		userData = _userData;

		// An id above 0 opens that page as INFORMATION_DETAIL. 0 or less opens the INFORMATION
		// list.
		pageId = id;
		
		windowBase.gameObject.SetActive(true);
		windowBase.enabled = true;
        windowBase.ResetToBeginning();

        WINDOW_WIDTH = Screen.width;
        WINDOW_HEIGHT = Screen.height;
        
        float BASE_WIDTH	= 1136f;  // 取説テキストが飛び出さない程度の最低解像度とWebViewの枠サイズ
        float BASE_HEGHT	= 640f;
        
        float WINDOW_LEFT	 = 180f;
        float WINDOW_RIGHT   = 180f;
        float WINDOW_UP 	 = 140f;
        float WINDOW_DOWN    = 40f;
        
        // Worked example on a 1136x640 screen: both ratios are 1, POS_W is 776 and POS_H is 460.
        // The spare space is 360 by 180, which gives margins of 180, 180, 140 and 40. On a
        // 2272x1280 screen every margin doubles.
        float HSM = WINDOW_HEIGHT / BASE_HEGHT ;
        float WSM = WINDOW_WIDTH  / BASE_WIDTH ;
        
        // UnityPlugin WebViewObject.SetMarginsの引数がLeft,Right,Top,Bottomで
        // Coordinates in DIP (it's an alias of UnityEngine.Rect) top left corner of the webview: (left, top),
        // bottom right corner of the webview: (screen.width - right, screen.height - bottom))
        
        float POS_W = BASE_WIDTH - ( WINDOW_LEFT + WINDOW_RIGHT ) ;
        float POS_H = BASE_HEGHT - ( WINDOW_UP + WINDOW_DOWN ) ;
        
        float screen_width  = WINDOW_WIDTH  - POS_W * WSM ;
        float screen_height = WINDOW_HEIGHT - POS_H * HSM ;
        // The spare height is split between top and bottom in the ratio 140:40, and the spare
        // width between the sides in the ratio 180:180.
        float addLerft      = screen_height * ( WINDOW_UP    / ( WINDOW_UP   + WINDOW_DOWN ) ) ;
        float addBottom     = screen_height * ( WINDOW_DOWN  / ( WINDOW_UP   + WINDOW_DOWN ) ) ;
        float addRight      = screen_width  * ( WINDOW_LEFT  / ( WINDOW_LEFT + WINDOW_RIGHT ) ) ;
        float addLeft       = screen_width  * ( WINDOW_RIGHT / ( WINDOW_LEFT + WINDOW_RIGHT ) ) ;
        
        // iPhone標準の黒枠も考慮して、上下とか左右をあえて非対称にしているみたい
        
        m_InfoWebView.SetMargins( ( int )addRight  + 0 ,
                                 ( int )addLerft + 0 ,
                                 ( int )addLeft  - 0 ,
                                 ( int )addBottom ) ;
        
		if (pageId > 0)
		{
			m_InfoWebView.SetPage(pageId);
			m_InfoWebView.Open(WebViewConfig.URLID.INFORMATION_DETAIL, WebViewCallback, null);
		
		}
		else
		{
			m_InfoWebView.Open(WebViewConfig.URLID.INFORMATION, WebViewCallback, null);
        }

	}
	
	/// <summary>
	/// Logs each status and, for JS_CMD, the received jsonCmd. It always returns CONTINUE.
	/// </summary>
	public WEBVIEW_CB_RESULT WebViewCallback(BaseWebView webview, WEBVIEW_CB status, object obj)
	{
		Debug.Log("*** WebViewCallback.status=" + status);
		
		switch (status)
		{
			case WEBVIEW_CB.JS_CMD:
				Debug.Log("*** WebViewCallback.webview.jsonCmd="+webview.jsonCmd);
				break;
		}
		return WEBVIEW_CB_RESULT.CONTINUE;
	}
	
    /// <summary>
    /// //ウィンドウクローズ
    /// </summary>
	public void OnClick_WindowClose()
	{
		AndroidBackButtonMgr.self.Pop();
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
		windowBase.gameObject.SetActive (false);

		// The page is blanked with empty HTML before the view is closed, so old content is not
		// shown when it opens again.
		m_InfoWebView.LoadHTML(string.Empty , null );
		m_InfoWebView.CloseWebViewFromClient();
	}


	public void OnFinishedTweenDialog()
	{
	}

	public void OnClick_Support()
	{
		//          OK        : ３件読んだよ
		//          Contact   : お問い合わせを送る
		Platform.OpenDialog( (stat) => {
			switch(stat)
			{
			case PLATFORM_DIALOG_STATUS.BTN_YES:
				break;
			case PLATFORM_DIALOG_STATUS.BTN_NO:
				break;
			case PLATFORM_DIALOG_STATUS.BTN_YESNO:

		        //=お問い合わせ=== ユーザIDuserid, ユーザ名nickname, アプリバージョンapp_version, デバイスdevice, OSバージョンos_version
		        {	string url ;
					url  = "https://support.example/contact/app/?" ;
					// The URL uses userData stored by the most recent OpenInfoDialog. The nickname
					// and OS string are URL-escaped, but the id and device model are not.
					url += "userid=" + userData.userID ;
					url += "&nickname=" + WWW.EscapeURL( userData.userName );
					url += "&app_version=1.0.2" ;
					url += "&device=" + SystemInfo.deviceModel ;
					url += "&os_version=" + WWW.EscapeURL( SystemInfo.operatingSystem ) ;

					Application.OpenURL( url );
	                //お問い合わせモーダルが複数箇所で呼ばれるようになったので、モーダルを閉じる呼び出しをここに移動
	                Platform.CloseDialog(); 
	                break;
				
				}
			case PLATFORM_DIALOG_STATUS.BTN_OK:
				Platform.CloseDialog(); 
				break;
			}
		},"Dialog.Check","Dialog.Contact","Dialog.OK","Dialog.Cancel");
		
		
	}
	
	/// <summary>
	/// True only while windowBase exists and its GameObject is active itself, which ignores whether
	/// its parents are active.
	/// </summary>
	public bool IsOpen()
	{
		if( windowBase != null && windowBase.gameObject.activeSelf )
		{
			return true;
		}
		return false;
	}
}
