/*
 * Wraps a native Android plugin object behind a MonoBehaviour. It forwards device queries such as
 * storage paths, IDs, clipboard, free storage and battery to the plugin through AndroidJavaObject
 * calls, along with UI requests such as dialogs, the progress indicator, fades and the browser.
 * Init must run first because it creates the plugin object: most methods return a default when
 * that object is null, but the path and ID getters use it without checking. Asynchronous results
 * come back through methods taking a string (_CallbackDialog, _ProgressFinished, _FadeCallback),
 * which forward to the stored callback or update state. Progress requests are queued in fields and
 * applied from Update, each waiting for the previous native show or hide to finish, and Update
 * also turns the Escape key into a quit dialog plus the registered back-button callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;

public class PlatformUtilObject : MonoBehaviour
{
    [SerializeField]
    private GameObject pnlNetworkDisConnectOff;

    /// <summary>
    /// Count of running battery polling loops; a loop keeps running while this is above zero, and
    /// GetBatteryStatusStart only starts one when it is exactly zero.
    /// </summary>
    private int BatteryStatusFlag = 0;
    private int currentBatteryPlug = 0;
    private float currentBatteryLevel = 0.0f;

    /// <summary>
    /// Pending progress request and the visibility it asks for; ShowProgressExec and
    /// HideProgressExec overwrite both, so only the latest request survives until Update applies
    /// it.
    /// </summary>
    private bool progressReq;
    private bool progressReqVisible;
    /// <summary>
    /// Whether the native indicator is shown, as last reported through _ProgressFinished.
    /// </summary>
    private bool progressVisibility;
    /// <summary>
    /// True while a native show or hide is in flight; Update holds the pending request until
    /// _ProgressFinished clears this.
    /// </summary>
    private bool progressNativeDelay;
    private int progressPrio;
    private bool _waveVisibility;

    private BackButtonCallback backbuttonCallback;
    private FadeCallback fadeCallback;
    private DialogCallback dialogCallback;

    private AndroidJavaObject _platformUtil;

    private bool isEnableBackButton = true;
    private bool isEnableBackButtonDialog = true;

    /// <summary>
    /// Which callers currently want the indicator; it is hidden only once every entry is false.
    /// </summary>
    private Dictionary<PLATFORM_PROGRESS_INDEX, bool> progressState = new Dictionary<PLATFORM_PROGRESS_INDEX, bool>();

    [System.NonSerialized]
    public string quitDlgTitle = "Quit";
    [System.NonSerialized]
    public string quitDlgMess = "Quit?";
    [System.NonSerialized]
    public string quitDlgYes = "Quit";
    [System.NonSerialized]
    public string quitDlgNo = "Cancel";

    public Texture2D[] waveTex = new Texture2D[5];

    private float waveCount;

    /// <summary>
    /// Setting this also activates or deactivates the disconnect panel, so the panel must be
    /// assigned before Init runs.
    /// </summary>
    private bool waveVisibility
    {
        set
        {
            _waveVisibility = value;

            pnlNetworkDisConnectOff.SetActive(_waveVisibility);
        }

        get
        {
            return _waveVisibility;
        }
    }

    void Update()
    {
        // The request is left pending, not cleared, while a native transition runs, so it is
        // applied on a later frame.
        if (progressReq)
        {
            if (!progressNativeDelay)
            {
                if (progressReqVisible)
                {
                    _ShowProgress();
                }
                else
                {
                    _HideProgress();
                }
                progressReq = false;
            }
        }
        
        switch (GetDialogStatus ()) {
        case PLATFORM_DIALOG_STATUS.INIT:
            break;
        default:
            break;
        }

        // Unity reports the Android back button as Escape. With the dialog enabled, both the quit
        // dialog and the callback run; disabling isEnableBackButton suppresses both.
        if (Input.GetKeyUp(KeyCode.Escape))
        {        
                                    Debug.Log("Push - Android BackButton - " + (isEnableBackButton ? "true" : "false") + 
                                        " Dialog:" + (isEnableBackButtonDialog ? "true" : "false"));
            
                                    if (isEnableBackButton)
                                    {
                                        
                                        if (isEnableBackButtonDialog) //強制ダイアログ
                                        {
                                            OpenDialog(this.QuitDialogCallback, quitDlgTitle, quitDlgMess, quitDlgYes, quitDlgNo);
                                        }
            
                                        if (backbuttonCallback != null)
                                        {
                                            backbuttonCallback();
                                        }
                                        
                                    }

        }
    }

    /// <summary>
    /// Button 1 closes the dialog and quits; button 2 only closes it; other statuses are ignored.
    /// </summary>
    void QuitDialogCallback(PLATFORM_DIALOG_STATUS stat)
    {
        switch(stat)
        {     
        case PLATFORM_DIALOG_STATUS.OPEN:
            break;
        case PLATFORM_DIALOG_STATUS.BUTTON1:
            CloseDialog();
            Application.Quit();
            break;
        case PLATFORM_DIALOG_STATUS.BUTTON2:
            CloseDialog();
            break;           
        default:
            break;
        }
    }

    /*****************************************
     * Androidメニュー関連
    ******************************************/
    public void CallFromAndroidMenu(string message)
    {
        // Only the exact string quit is handled; any other menu message is ignored.
        if (message == "quit")
        {
            OpenDialog(this.QuitDialogCallback, quitDlgTitle, quitDlgMess, quitDlgYes, quitDlgNo);

        }
    }

    /*****************************************
     * 初期化・終了
    ******************************************/
    public void Init()
    {
        // Resets the queued progress state; setting waveVisibility also hides the disconnect
        // panel.
        progressReq = false;
        progressReqVisible = false;
        progressVisibility = false;
        progressNativeDelay = false;
        waveVisibility = false;

        _platformUtil = new AndroidJavaObject("jp.epics.unityplatformutil.PlatformUtilPlugin");
        // Passes this GameObject's name to the native side.
        _platformUtil.Call("Init",base.name);
    
        // The returned ID is discarded here.
        GetUniqID();
    }

    void OnDestroy(){
        // Skips the native Destroy when Init never ran.
        if (_platformUtil == null) return;
        _platformUtil.Call("Destroy");
    }

    /*****************************************
     * MACアドレスの取得
    ******************************************/
    public string GetMacAddress()
    {
        string str = null;
        
        if (_platformUtil == null) return null;
        str = _platformUtil.Call<string>("GetMacAddress");

        return (str);
    }

    /*****************************************
     * ローカルストレージのパスの取得
    ******************************************/
    public string GetLocalStragePath()
    {
        string str=string.Empty;
		
		// Uses _platformUtil without a null check, so Init must have run. A trailing slash is
		// appended so callers can concatenate file names, and the directory is created if missing.
		str = _platformUtil.Call<string>("GetLocalStragePath");
		str+= "/";
		
		bool isExists = System.IO.Directory.Exists(str);
		if (!isExists){
			System.IO.Directory.CreateDirectory(str);
		}
		
        return (str);
    }

     /*****************************************
     * キャッシュ（コンパレッション用途）のパスの取得
    ******************************************/
    public string GetLocalTemporaryPath()
    {
        string str=string.Empty;
        
        // Same steps as GetLocalStragePath, applied to the temporary directory.
        str = _platformUtil.Call<string>("GetLocalTemporaryPath");
        str+= "/";
        
        bool isExists = System.IO.Directory.Exists(str);
        if (!isExists){
            System.IO.Directory.CreateDirectory(str);
        }
        
        return (str);
    }

    /*****************************************
     * UDIDの取得
    ******************************************/
    public string GetUniqID()
    {
		string str=string.Empty;
		
		// Requires Init; every hyphen is removed, so a-b-c becomes abc.
		str = _platformUtil.Call<string>("GetUniqID");
		str = Regex.Replace (str, "-", string.Empty);
		
		return (str);
    }

    /*****************************************
     * 端末画面の高DPIの近似値を取得
    ******************************************/
	public float GetScaleFactor()
	{
		float factor = (float)1;
		
		// Returns 1 with or without the plugin.
		if (_platformUtil == null) return (factor);		
	
		return (factor);
	}

    /*****************************************
     * バージョンの取得
    ******************************************/
    public string GetAppVersion()
    {
        string str = string.Empty;

        if (_platformUtil == null) return (str);
        str = _platformUtil.Call<string>("GetAppVersion");

        return (str);
    }

    /*****************************************
     * ブラウザを開く
    ******************************************/
    public void OpenBrowser(string url)
    {
        if (_platformUtil == null) return;
        _platformUtil.Call("OpenBrowser", url);
    }
    /*****************************************
     * Push
    ******************************************/
    public void SetBadge(int num)
    {
    }

    public void CancelAllLocalNotification()
    {
    }

    /*****************************************
     * ダイアログ周り
    ******************************************/
    public PLATFORM_DIALOG_STATUS GetDialogStatus()
    {
        PLATFORM_DIALOG_STATUS stat = PLATFORM_DIALOG_STATUS.INIT;

        if (_platformUtil == null) return stat;
        // The native int is cast straight to the enum without a range check.
        stat = (PLATFORM_DIALOG_STATUS)_platformUtil.Call<int>("GetDialogStatus");

        return stat;
    }

    public void OpenDialog(DialogCallback callback, string title, string msg, string button1, string button2 = "")
    {
        // The callback is stored even when no plugin exists, so a later _CallbackDialog still
        // reaches it.
        dialogCallback = callback;
        if (_platformUtil == null) return;
        _platformUtil.Call("OpenDialog", title, msg, button1, button2);
    }

    public void _CallbackDialog(string stat)
    {
        if (dialogCallback != null)
        {
            // The status string must be an integer, since int.Parse throws otherwise.
            PLATFORM_DIALOG_STATUS tmp = (PLATFORM_DIALOG_STATUS) int.Parse(stat);
            Debug.Log ("_CallbackDialog " + stat);
            dialogCallback(tmp);
        }
    }

    public void CloseDialog()
    {
        if (_platformUtil == null) return;
        _platformUtil.Call("CloseDialog");
    }

    /*****************************************
     * Androidメニュー
    ******************************************/
    public void OpenMenu()
    {
        if (_platformUtil == null) return;
        _platformUtil.Call("OpenMenu",base.name);
    }

    /*****************************************
     * 端末情報
    ******************************************/
    public bool IsRooted()
    {
        bool rootFlag = false;
        if (_platformUtil == null) return rootFlag;

        rootFlag = _platformUtil.Call<bool>("IsRooted");

        // A rooted device ends the application, and true is still returned to the caller.
        if (rootFlag == true) Application.Quit();

        return rootFlag;
    }

    /*****************************************
     * プログレス関連
    ******************************************/
    private void ShowProgress(string index)
    {
        // Maps webview to WEBVIEW and every other string to NATIVE.
        switch(index)
        {
        case "webview":
            ShowProgress(PLATFORM_PROGRESS_INDEX.WEBVIEW);
            break;
        default:
            ShowProgress(PLATFORM_PROGRESS_INDEX.NATIVE);
            break;
        }
    }

    public bool IsProgress()
    {
        return progressVisibility;
    }
    
    public void ShowProgress(PLATFORM_PROGRESS_INDEX index)
    {
        // Marks this index as wanting the indicator; the native call is deferred to Update.
        progressState[index] = true;
        Debug.Log("ShowProgress: " + index);
        
        ShowProgressExec();
    }
    
    private void ShowProgressExec()
    {
        progressReq = true;
        progressReqVisible = true;
    }

    private void HideProgress(string index)
    {
        switch(index)
        {
        case "webview":
            HideProgress(PLATFORM_PROGRESS_INDEX.WEBVIEW);
            break;
        default:
            HideProgress(PLATFORM_PROGRESS_INDEX.NATIVE);
            break;
        }
    }
    
    public void HideProgress(PLATFORM_PROGRESS_INDEX index)
    {
        Debug.Log("HideProgress: check " + index);
        // ALL clears every index and hides unconditionally. A single index hides only when no
        // other index still wants it: for example, hiding NATIVE while WEBVIEW is true returns
        // early.
        if (index == PLATFORM_PROGRESS_INDEX.ALL)
        {
            // Keys are copied first because writing to the dictionary while enumerating its own
            // Keys would invalidate the enumerator.
            List<PLATFORM_PROGRESS_INDEX> tmp = new List<PLATFORM_PROGRESS_INDEX>(progressState.Keys);
            foreach (PLATFORM_PROGRESS_INDEX key in tmp)
            {
                progressState[key] = false;
            }
        }
        else
        {
            progressState[index] = false;
            
            foreach(KeyValuePair<PLATFORM_PROGRESS_INDEX, bool> elem in progressState) 
            {
                if (elem.Value) return; // ひとつでもtrueなら非表示にしない
            }
        }
        
        Debug.Log("HideProgress: true " + index);
        
        HideProgressExec();
    }
    
    private void HideProgressExec()
    {
        progressReq = true;
        progressReqVisible = false;
    }

    private void _ShowProgress()
    {
	    // Nothing happens if the indicator is already visible, and Update still consumes the
	    // request.
	    if (!progressVisibility)
	    {
	        // Holds back further requests until _ProgressFinished is called.
	        progressNativeDelay =true;
	        StartCoroutine ("_DelayShowProgress");
		}
    }
    private IEnumerator _DelayShowProgress()
    {
        if (_platformUtil == null)
        {
            yield break;
        }

        // This coroutine does not clear progressNativeDelay; that waits for _ProgressFinished.
        _platformUtil.Call("ShowProgress");
        yield return null;
    }

    private void _HideProgress()
    {
	    if (progressVisibility) {
	        progressNativeDelay =true;
	        StartCoroutine ("_DelayHideProgress");
	    }
    }
    private IEnumerator _DelayHideProgress()
    {
        // Waits one second so that a show requested meanwhile cancels the hide: the native hide is
        // skipped and the state is reported as shown.
        yield return new WaitForSeconds(1);

        if (progressReq && progressReqVisible)
        {
            _ProgressFinished ("show");
            yield break;
        }

        if (_platformUtil == null)
        {
            yield break;
        }
        
        _platformUtil.Call("HideProgress");
        yield return null;
    }

    public void _ProgressFinished(string msg)
    {
        // Releases queued progress requests; any message other than show counts as hidden.
        progressNativeDelay = false;

        switch(msg)
        {
        case "show":
            progressVisibility = true;
            break;
        default:
            progressVisibility = false;
            break;
        }
    }

    public void FadeOn(Color col, float fromAlpha, float toAlpha, float d, FadeCallback callback)
    {
        int r, g, b, f, t;
        // Each channel is scaled to 0–255 and truncated, so 0.5 becomes 127 (127.5 truncated).
        Vector4 colset = (Vector4)col * 255;
        r = (int)colset.x;
        g = (int)colset.y;
        b = (int)colset.z;

        f = (int)(fromAlpha * 255.0f);
        t = (int)(toAlpha * 255.0f);

        fadeCallback = callback;
        // The duration in seconds is sent as milliseconds, so 0.25 becomes 250.
        int diff = (int)(d * 1000.0f);

        if (_platformUtil == null) return;
        _platformUtil.Call("FadeOn", r, g, b, f, t, diff);
    }

    void _FadeCallback(string val)
    {
        if (fadeCallback!=null)
        {     
            // The native alpha arrives as a 0–255 string and is scaled back, so 255 becomes 1.0
            // and 51 becomes 0.2.
            float a = (float.Parse(val) / 255.0f);
            fadeCallback(a);
        }
    }

    public void FadeOff()
    {
        if (_platformUtil == null) return;
        _platformUtil.Call("FadeOff");
    }

    public bool isNetworkDisConnect()
    {
        // Reports whether the disconnect panel is currently shown.
        return (waveVisibility);
    }

    public void NetworkDisConnectOn()
    {
        Debug.Log("NetworkDisConnectOn: " + waveVisibility);
        waveVisibility = true;
    }
    
    public void NetworkDisConnectOff()
    {
        Debug.Log("NetworkDisConnectOff: " + waveVisibility);
        waveVisibility = false;
    }

    public string GetLaunchURL()
    {
        string url=string.Empty;
        
        // Returns null rather than an empty string when the plugin is missing.
        if (_platformUtil == null) return null;
        url = _platformUtil.Call<string>("GetLaunchURL");
        
        return(url);
    }

    public void ClearLaunchURL()
    {
        if (_platformUtil == null) return;
        _platformUtil.Call("ClearLaunchURL");
    }

    public void SetClipboard(string str)
    {
        if (_platformUtil == null) return;
        _platformUtil.Call("ClipboardSet", str);
    }

    public string GetClipboard()
    {
        string str = string.Empty;
        
        if (_platformUtil == null) return null;
        str = _platformUtil.Call<string>("ClipboardGet");
        
        return (str);
    }

    /*****************************************
     * ストレージの空き容量
    ******************************************/
    public long GetAvailableStorage()
    {
        long freeSpace=0;

        if (_platformUtil == null) return 0;
        // Queries free space for the volume holding the persistent data path.
        freeSpace = _platformUtil.Call<long>("GetAvailableStorage", Application.persistentDataPath);

        return(freeSpace);
    }

    public string GetEeulator()
    {
        string str=string.Empty;
        
        // Falls back to Android when the plugin is missing.
        str = "Android";

        if (_platformUtil == null) return(str);
        str = _platformUtil.Call<string>("GetEmulator");

        return (str);
    }

    public float GetBatteryLevel()
    {
        // Returns the last polled value, which is 0 until polling has run once.
        return currentBatteryLevel;
    }
    
    public int GetBatteryPlug()
    {
        return currentBatteryPlug;
    }

    private float _GetBatteryLevel()
    {
        float blevel = 0.0f;

        if (_platformUtil == null) return 0.0f ;
        blevel = _platformUtil.Call<float>("GetBatteryLevel");

        return (blevel);
    }

    private int _GetBatteryPlug(){
        int bplug = 0;

        if (_platformUtil == null) return 0;
        bplug = _platformUtil.Call<int>("GetBatteryPlug");

        return (bplug);
    }

    public void GetBatteryStatusStart()
    {
        if (BatteryStatusFlag == 0)
        {
            // StartCoroutine runs the coroutine up to its first yield at once, so the counter is
            // incremented before this returns and a second call does not start another loop.
            StartCoroutine(_GetBatteryStatus());
        }
    }

    public void GetBatteryStatusStop()
    {
        // The loop sees this at its next half-second wake-up and exits once the counter is no
        // longer above zero.
        BatteryStatusFlag--;
    }
    
    private IEnumerator _GetBatteryStatus()
    {
        BatteryStatusFlag++;
        while (BatteryStatusFlag > 0)
        {          
            // Polled every half second while a loop is active.
            currentBatteryLevel = _GetBatteryLevel();
            currentBatteryPlug = _GetBatteryPlug();
            yield return new WaitForSeconds(0.5f);
        }
        yield return null;
    }

    public bool IsEnableBackButton
    {
        get { return isEnableBackButton; }
        set { isEnableBackButton = value; }
    }
    
    public void RegisterForRemoteNotification()
    {
    }

    public bool IsEnableBackButtonDialog
    {
        get { return isEnableBackButtonDialog; }
        set { isEnableBackButtonDialog = value; }
    }
    
    /// <summary>
    /// Write-only; read the callback through GetBackButtonCallback.
    /// </summary>
    public BackButtonCallback SetBackButtonCallback
    {
        set { backbuttonCallback = value; }
    }

    public BackButtonCallback GetBackButtonCallback
    {
        get { return backbuttonCallback;}
    }

    /*****************************************
     * Memory Purge
    ******************************************/
    public void MemoryPurge()
    {
        // Logs managed heap size before and after collection. The asset unload returns an
        // operation that is not awaited, so the second figure reflects only GC.Collect.
        Debug.LogWarning("MemoryPurge:" + GC.GetTotalMemory(false));
        GC.Collect();
        Resources.UnloadUnusedAssets();
        Debug.LogWarning("MemoryPurge:" + GC.GetTotalMemory(false));
    }
}
