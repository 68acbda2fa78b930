using System.Collections;
using UnityEngine;

/// <summary>
/// The base of the scene controllers and, through PageBaseControl, of the menu's pages. The
/// app-wide components (button lock, dialogs, sound, tap effect, session check, asset bundles) sit
/// on the "Singleton" object that the first scene keeps; init finds them there and the getters
/// hand them on.
/// </summary>
public class AppBaseControl : MonoBehaviour
{
	private GameObject singleton = null;
	private BtnManager btnManager = null;
	private CommonDialogManager commonDialogManager = null;
	private SoundManager soundManager = null;
	private TapScreenEffectManager tapEffectManager = null;
	private SessionCheck sessionCheck = null;
	private AssetBundleControl assetBundleControl = null;

	public virtual void Awake()
	{
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Finds the "Singleton" object and its components. A controller calls it in its Start, once
	/// the Singleton is built.
	/// </summary>
	protected void init()
	{
		singleton = GameObject.Find("Singleton");
		if (singleton == null)
		{
			Debug.LogError("Singleton not found");
			return;
		}
		btnManager = singleton.GetComponentInChildren<BtnManager>();
		commonDialogManager = singleton.GetComponentInChildren<CommonDialogManager>();
		soundManager = singleton.GetComponentInChildren<SoundManager>();
		tapEffectManager = singleton.GetComponentInChildren<TapScreenEffectManager>();
		sessionCheck = singleton.GetComponentInChildren<SessionCheck>();
		assetBundleControl = singleton.GetComponentInChildren<AssetBundleControl>();
	}

	/// <summary>Drops the references that init took; the components stay on the Singleton.</summary>
	protected void destroy()
	{
		singleton = null;
		btnManager = null;
		commonDialogManager = null;
		soundManager = null;
		tapEffectManager = null;
		sessionCheck = null;
		assetBundleControl = null;
	}

	private T Find<T>(ref T cache) where T : Component
	{
		if (cache == null)
		{
			if (singleton == null) singleton = GameObject.Find("Singleton");
			if (singleton != null) cache = singleton.GetComponentInChildren<T>();
		}
		return cache;
	}

	public BtnManager GetBtnManager()
	{
		return Find(ref btnManager);
	}

	public CommonDialogManager GetCommonDialogManager()
	{
		return Find(ref commonDialogManager);
	}

	public SoundManager GetSoundManager()
	{
		return Find(ref soundManager);
	}

	public TapScreenEffectManager GetTapEffectManager()
	{
		return Find(ref tapEffectManager);
	}

	/// <summary>The same manager, for the pages that hand it to their dialogs.</summary>
	public TapScreenEffectManager GetScreenTapEffectManager()
	{
		return GetTapEffectManager();
	}

	public SessionCheck GetSessionCheck()
	{
		return Find(ref sessionCheck);
	}

	public AssetBundleControl GetAssetBundleControl()
	{
		return Find(ref assetBundleControl);
	}

	/// <summary>
	/// Loads the bundle at assetPath (folder and file) through AssetBundleControl and hands the clip named assetName
	/// to callback (null on a failed load). Ends when the load is done.
	/// </summary>
	protected IEnumerator GetAssetBundleVoice(string assetPath, string assetName, System.Action<AudioClip> callback)
	{
		bool done = false;
		AudioClip clip = null;
		AssetBundleCallback acb = (AssetBundleCallbackStatus stat, ref AssetBundleContainer container) =>
		{
			switch (stat)
			{
			case AssetBundleCallbackStatus.DONE:
				clip = container.assetBundle.LoadAsset(assetName) as AudioClip;
				done = true;
				break;
			case AssetBundleCallbackStatus.ERROR:
				done = true;
				break;
			}
		};
		// The bundles are kept under their folder, then the platform's: "sound/" + "Android/" + file.
		int slash = assetPath.LastIndexOf('/') + 1;
		string url = UserConfig.html_base + "res/assetbundles/" + assetPath.Substring(0, slash) + UserConfig.assetBundle + assetPath.Substring(slash);
		GetAssetBundleControl().RegisterDownloadQueue(url, UpdateQueueManager.PRIORITY.FILE, acb, assetName);
		while (!done) yield return null;
		if (callback != null) callback(clip);
	}
}
