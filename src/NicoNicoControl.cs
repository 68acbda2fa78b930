/*
 * Connects the game to the NicoNico live broadcast SDK. It registers SDK view and publishing event
 * handlers, tracks whether a broadcast is running or paused, and creates the broadcast panel from
 * a Resources prefab. The instance stores itself in the static self field, so LoadNicoPanel and
 * PnlNiconico can reach it. When a broadcast starts for the first time in a run, a delivery API
 * request is sent, and if it fails the player is sent to the error scene.
 */
using UnityEngine;
using NicoSdk;
using System.Collections.Generic;

public class NicoNicoControl : MonoBehaviour
{
	public const string DEFAULT_PREFAB = "Prefabs/Niconico/PnlNicoNico";
	public const string NEW_SCENE_PREFAB = "Prefabs/Niconico/NiconicoPanelNew";

	public static NicoNicoControl self;
	/// <summary>
	/// Static, so only one panel exists at a time; CreateNicoPanel destroys the previous one before
	/// making a new one.
	/// </summary>
	private static GameObject pnlNico = null;

	/// <summary>
	/// Static, so the delivery request is sent once per run rather than once per instance; it is
	/// set back to true when that request fails.
	/// </summary>
	static bool IsFirstPublishing = true;

	[Header("Nicolive DefaultParams")]
	public string ProgramTitle = "WAR OF BRAINS";
	public string ProgramDescription = "WAR OF BRAINSの実況です";
	public List<string> ProgramTags = new List<string>() { "WAR OF BRAINS", "ウォーブレゲーム", "ゲーム", "実況" };

	[Header("PortalView DefaultParams")]
	public List<string> PickupContents = new List<string>() { "sm9" };

    private void Awake()
    {
        self = this;
    }

    private void Start()
	{

		// Clears the broadcast mode flag that PnlNiconico reads to decide whether to show its
		// start button.
		PlayerPrefs.SetInt( "NICO_MODE" , 0 );

		// Reference: https://developer.nicovideo.jp/sdkref/unity/0.5.0/en/html/classNicoSdk_1_1NicoNico.html

		// リスナ登録
		NicoNico.SharedInstance.WillOpenView += OnWillOpenView;
		NicoNico.SharedInstance.OpenedView += OnOpenedView;
		NicoNico.SharedInstance.WillCloseView += OnWillCloseView;
		NicoNico.SharedInstance.ClosedView += OnClosedView;

		NicoNico.SharedInstance.ReadyForPublishing += OnReadyForPublishing;
		NicoNico.SharedInstance.StartedPublishing += OnStartedPublishing;
		NicoNico.SharedInstance.PausedPublishing += OnPausedPublishing;
		NicoNico.SharedInstance.StoppedPublishing += OnStoppedPublishing;
	}



	private void Destory()
	{

		PlayerPrefs.SetInt("NICO_MODE", 0);

		// リスナ解除
		NicoNico.SharedInstance.ReadyForPublishing -= OnReadyForPublishing;
		NicoNico.SharedInstance.StartedPublishing -= OnStartedPublishing;
		NicoNico.SharedInstance.PausedPublishing -= OnPausedPublishing;
		NicoNico.SharedInstance.StoppedPublishing -= OnStoppedPublishing;
	}



    public static GameObject LoadNicoPanel(Transform root = null, string prefabPath = null)
    {
        // Returns null and logs a warning when no instance has run Awake yet.
        if (self)
        {
            return self.CreateNicoPanel(root,prefabPath);
        }
        else
        {
            Debug.LogWarning(StringHelper.Blue("NicoNicoControlが初期配置されていないため、パネルの生成を行いませんでした\nInitplatformシーンにNicoNicoControl付きのプレハブが配置されていない\nもしくはInitplatformシーンからゲームを開始しなかった可能性があります"));
            return null;
        }
    }

    public GameObject CreateNicoPanel(Transform root = null, string prefabPath = null) 
	{

		if (pnlNico != null)
		{
			GameObject.Destroy( pnlNico );
			pnlNico = null;
		}

		GameObject obj = null;

		if( obj == null )
		{

			// A null or empty path falls back to the default panel prefab.
			if (string.IsNullOrEmpty(prefabPath))
			{
				prefabPath = DEFAULT_PREFAB;
			}


			GameObject prefab = Resources.Load<GameObject>( prefabPath );

			if( prefab == null )
			{
				Debug.LogError("Resources not found: " + prefabPath);
			}

			obj = GameObject.Instantiate( 
				prefab ,
				Vector3.zero ,
				Quaternion.identity
			) as GameObject;
			// Local position and scale are reset after parenting, so the panel sits at the root's
			// origin at unit scale; a null root leaves it at the top level of the scene.
			obj.transform.parent = root;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;

			pnlNico = obj;
		}

		return obj;
	}

    public void ShowPortalView()
	{
        // The portal view opens only while no broadcast is running.
        if (!isPublishing)
        {
            NicoNico.SharedInstance.ShowPortalView(PickupContents, ProgramTitle, ProgramDescription, ProgramTags);
        }
	}

	private void OnWillOpenView()
	{
		Debug.Log("will open niconico dialog");
	}

	private void OnOpenedView()
	{
		Debug.Log("opened niconico dialog");
	}

	private void OnWillCloseView()
	{
		Debug.Log("will close niconico dialog");
	}

	private void OnClosedView()
	{
		Debug.Log("closed niconico dialog");
	}

	public void ShowPublishMenu()
	{
		NicoNico.SharedInstance.ShowPublishMenu();
	}

	private void OnReadyForPublishing(NicoNicoPublisher publisher)
	{
		Debug.Log("Ready for Publishing !");

		// Limits comments to a full-width band half the screen high; on a 1920x1080 screen this is
		// Rect(0, 540, 1920, 540). Publishing starts as soon as the SDK reports it is ready.
		NicoNico.SharedInstance.Publisher.CommentStageRect = new Rect( 0 , Screen.height / 2f , Screen.width , Screen.height / 2f );
		NicoNico.SharedInstance.Publisher.StartPublishing();
	}

	bool isPublishing = false;
	bool isPublishingPaused = false;

	private void OnStartedPublishing()
	{

		isPublishing = true;
		isPublishingPaused = false;


		// The success callback does nothing. On error the flag is restored so the next broadcast
		// tries again, and the error scene is shown.
		if (IsFirstPublishing)
		{
			IsFirstPublishing = false;

			HttpClient.Get(UserConfig.html_base + ConnectConfig.apiUrl[ConnectConfig.ApiType.SET_DELIVERY]
				, www =>
				{
				}, www =>
				{
					IsFirstPublishing = true;
					ErrorSceneManager.GotoErrorScene();
				});
		}

	}

	private void OnPausedPublishing()
	{
		// Pausing keeps isPublishing true; a later start clears the pause flag.
		isPublishingPaused = true;
	}

	private void OnStoppedPublishing()
	{
		// isPublishingPaused is left as it was, but PnlNiconico reads it only while isPublishing
		// is true.
		isPublishing = false;
	}

	private void OnUpdateProgramStatistics(NicoNicoPublisher.Program.Statistics statistics)
	{
		Debug.Log("statistics: watch=" + statistics.WatchCount + ", comment=" + statistics.CommentCount + ", ts=" + statistics.TimeshiftReservationCount);
	}

	private void OnUpdatePublishTimes(float elapsedTime, float remainingTime)
	{
	}

	private void OnReceiveComment(NicoNicoPublisher.Comment comment)
	{
		Debug.Log("comment: num=" + comment.Number + ", text=" + comment.Text);
	}

	private void OnReceiveCommentWhileDisconnected(NicoNicoPublisher.Comment comment)
	{
		Debug.Log("commentWhileDisconnected: num=" + comment.Number + ", text=" + comment.Text);
	}

	private void OnFinishedAuthentication(NicoNico.User user)
	{
		Debug.Log("user: id = " + user.UserId + ", nickname = " + user.NickName);
	}

	public bool getPublishingFlag()
	{

		return isPublishing;
	}

	public bool getPublishingPausedFlag()
	{
		return isPublishingPaused;
	}
}
