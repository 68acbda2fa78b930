/*
 * Runs the matchmaking screen shown before a battle. A coroutine started from Start moves once per
 * frame through the PHOTONTYPE states: it calls the handler for the current state, then GetError,
 * which can send the machine to an exit state. Handlers move on by calling SetPhotonType, which
 * also refreshes the cancel button fade and the status label. Photon callbacks either raise
 * per-state flags in connectF, which the WAIT_ handlers poll through GetPhotonF, or switch the
 * state directly. Server requests are WaitForPost objects that the WAIT_ handlers step with
 * MoveNext, while the MATCHING_ callbacks add request fields and store the parsed game data in
 * TCGCommon.connectData.
 */
#pragma warning disable
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using static ConnectConfig;
using static Connect;
using LitJson;
 /// <summary>
 /// PnlRoomMathing passes itself to the PhotonRPC component on the shared Photon object (see
 /// GetPhotonObj), and its public members such as SetPhotonType and SetEnemyWait can change its
 /// state from outside ConnectCor.
 /// </summary>
 public class PnlRoomMathing : AppBaseControl {
	// ---------------------------------------------------------------------
	//   変数
	// ---------------------------------------------------------------------
	public enum BUTTONTYPE {
	                       IN = 0,
	                       OUT,

	                       MAX,
	}
	/// <summary>
	/// Order matters here: MATCHING_ENTRY casts the server's make_rm number straight to this enum,
	/// so 0 gives CHILD and 1 gives HOST.
	/// </summary>
	public enum MEMBERTYPE {
	                       CHILD,
	                       HOST,

	                       MAX,
	}
	/// <summary>
	/// IN_ states start an action, WAIT_ states poll for its result, and FAILED_ and END_ states
	/// route failures and finish. The integer values index connectF and the Awake loop, so MAX must
	/// stay last and new states must go before it.
	/// </summary>
	public enum PHOTONTYPE {
		IN_INIT_CONNECT,
		WAIT_INIT_CONNECT,
		IN_INIT_PHOTON,
		WAIT_INIT_PHOTON,
		IN_INIT_EFFECT_CONNECT,
		WAIT_INIT_EFFECT_CONNECT,

		IN_LOBBY_PHOTON,
		WAIT_LOBBY_PHOTON,
		FAILED_LOBBY_PHOTON,
		
		IN_LOBBY_CONNECT,
		WAIT_LOBBY_CONNECT,
		FAILED_LOBBY_CONNECT,
		
		IN_CREATE_ROOM_PHOTON,
		WAIT_CREATE_ROOM_PHOTON,
		FAILED_CREATE_ROOM_PHOTON,

		IN_JOIN_ROOM_PHOTON,
		WAIT_JOIN_ROOM_PHOTON,
		FAILED_JOIN_ROOM_PHOTON,

		WAIT_ENEMY,

		IN_START_EVENT_MATCHING,
		WAIT_START_EVENT_MATCHING,
		
		IN_START_MATCHING_CONNECT,
		WAIT_START_MACHING_CONNECT,
		
		IN_START_MATCHING_PHOTON,
		WAIT_START_MATCHING_PHOTON,

		IN_START_COM_MATCHING_ENTRY,
		WAIT_START_COM_MATCHING_ENTRY,
		END_START_COM_MATCHING_ENTRY,

		IN_START_COM_MATCHING_SUCCES,
		WAIT_START_COM_MATCHING_SUCCES,
		END_START_COM_MATCHING_SUCCES,

		IN_GAME,

		IN_EXIT_CANCEL_CONNECT,
		WAIT_EXIT_CANCEL_CONNECT,
		
		IN_EXIT_NG_CONNECT,
		WAIT_EXIT_NG_CONNECT,

		IN_EXIT_END_PHOTON,
		IN_EXIT_END_CONNECT,
		WAIT_EXIT_PHOTON,
		WAIT_EXIT_CONNECT,
		END_EXIT_PHOTON,
		END_EXIT_CONNECT,
		
		MAX,
	}
		
	[SerializeField]private BUTTONTYPE  buttonType = BUTTONTYPE.MAX; 				//ボタンタイプ
	[SerializeField]private MEMBERTYPE  memberType = MEMBERTYPE.MAX; 				//参加タイプ

	[SerializeField] private UILabel    LblMatching 		= null;	// マッチング中テキスト
	[SerializeField] private UISprite   SprBtnCancel 		= null;	// キャンセルボタン
	
	/// <summary>
	/// Serialized so the current state shows in the inspector. Change it only through SetPhotonType
	/// so the label and the cancel button stay in step with it.
	/// </summary>
	[SerializeField] private PHOTONTYPE photonType 			  = PHOTONTYPE.IN_INIT_CONNECT;	// 現在の状態
	/// <summary>
	/// Filled by SetGameId during In_Init. It picks the routes in Wait_Init_Effect,
	/// Wait_Start_Event_Mathing and isCancelButtonF, and MATCHING_ENTRY sends it as tp.
	/// </summary>
	[SerializeField] private TCGCommon.GAMETYPE gameID;		// ゲームモード

	/// <summary>
	/// myPhotonObj is the networked PhotonObj that carries both players' sync objects and the
	/// PhotonView used for every RPC sent here.
	/// </summary>
	private GameObject myPhotonObj = null;											//自分のフォトンオブジェクト
	private PhotonView myPhotonView = null;											//フォトンビュー
	private RoomOptions roomOptions= null;											//ルームオプション
	/// <summary>
	/// The one server request in flight. Each In_ handler replaces it, and the matching Wait_
	/// handler steps it with MoveNext until isDone.
	/// </summary>
	private WaitForPost 	 post  = null;											//ルーム通信
	/// <summary>
	/// In_Lobby sets this to "1.0" and passes it to PhotonNetwork.ConnectUsingSettings, which takes
	/// it as the game version string.
	/// </summary>
	private string lobbyName;														//ロビー名
	/// <summary>
	/// Max players for a room this client creates; In_Lobby sets it to 4.
	/// </summary>
	private byte roomMenber;														//ルーム認可人数
	/// <summary>
	/// In_Lobby clears this, and only the public SetEnemyWait raises it. The Photon half of
	/// Wait_Start_Matching sends GameRoomStartRPC from the master client only once it is true.
	/// </summary>
	private bool enemyWaitF = false;												//遊ぶ相手を待つ受付中のフラグ
	private AudioClip bgmClip;														//音楽
	private SoundConfig.SE_Type seType;												//効果音
	/// <summary>
	/// limitTimeF arms the WAIT_ENEMY timeout in GetEndTimeF. limitEndF stays true once that
	/// timeout has passed, so SetMatchingLbl shows the timeout text.
	/// </summary>
	private bool limitTimeF = false;												//時間切れ設定有りフラグ
	private bool limitEndF = false;													//時間切れ終了フラグ
	/// <summary>
	/// Realtime stamp set by StartTime; GetEndTimeF compares the time since it against limitTime.
	/// </summary>
	private float startTime = 0.0f;													//開始時間
    /// <summary>
    /// These two are used only for the intro delay, which In_Init_Effect sets to 1.5 seconds and
    /// Wait_Init_Effect checks.
    /// </summary>
    private float startCheckTime = 0f;                                              //開始時間(チェック用)
    private float limitCheckTime = 0f;                                              //開始時間(制限(チェック用)))
    private float limitTime = 60.0f;												//制限時間
	private string photonLog;														//フォトンログ
	/// <summary>
	/// Parents for the 3D room background and the background panel that In_Init builds.
	/// </summary>
	[SerializeField]private GameObject root3DObj = null;							//3Dオブジェクト親　
	[SerializeField]private GameObject rootBgObj = null;							//背景オブジェクト親　
	/// <summary>
	/// Built in In_Init or In_Start_Event_Mathing, or on first use by the Get methods near the end
	/// of the class.
	/// </summary>
	private PnlEventMathing pnlEvent = null;										//イベントパネル
	private PnlRoomMathing_BG pnlRoomBg = null;										//背景パネル
	private RoomMathing_BG roomBG = null;											//ルームBG
	/// <summary>
	/// Status label text for each state. Every PHOTONTYPE value, MAX included, has an entry, so
	/// SetMatchingLbl can index it without a key check. Add an entry whenever a state is added.
	/// </summary>
	private readonly Dictionary<PHOTONTYPE,string> connectTextDic = new Dictionary<PHOTONTYPE, string>
	{
		{PHOTONTYPE.IN_INIT_CONNECT,				"準備中…"},
		{PHOTONTYPE.WAIT_INIT_CONNECT,			"準備中…"},
		{PHOTONTYPE.IN_INIT_PHOTON,				"準備中…"},
		{PHOTONTYPE.WAIT_INIT_PHOTON,			"準備中…"},
		{PHOTONTYPE.IN_INIT_EFFECT_CONNECT,	"準備中…"},
		{PHOTONTYPE.WAIT_INIT_EFFECT_CONNECT,	"準備中…"},

		{PHOTONTYPE.IN_LOBBY_PHOTON,				"準備中…"},
		{PHOTONTYPE.WAIT_LOBBY_PHOTON,			"準備中…"},

		{PHOTONTYPE.IN_LOBBY_CONNECT,				"準備中…"},
		{PHOTONTYPE.WAIT_LOBBY_CONNECT,			"準備中…"},
		
		{PHOTONTYPE.FAILED_LOBBY_PHOTON,			"準備中…"},
		{PHOTONTYPE.FAILED_LOBBY_CONNECT,		"準備中…"},
		
		{PHOTONTYPE.IN_CREATE_ROOM_PHOTON,		"準備中…"},
		{PHOTONTYPE.WAIT_CREATE_ROOM_PHOTON,	"準備中…"},
		{PHOTONTYPE.FAILED_CREATE_ROOM_PHOTON,	"準備中…"},
		
		{PHOTONTYPE.IN_JOIN_ROOM_PHOTON,			"準備中…"},
		{PHOTONTYPE.WAIT_JOIN_ROOM_PHOTON,		"準備中…"},
		{PHOTONTYPE.FAILED_JOIN_ROOM_PHOTON,		"準備中…"},
		
		{PHOTONTYPE.WAIT_ENEMY,					"マッチング中…"},
		
		{PHOTONTYPE.IN_START_EVENT_MATCHING,		"システム異常検知・・・侵入者を発見しました"},
		{PHOTONTYPE.WAIT_START_EVENT_MATCHING,	"システム異常検知・・・侵入者を発見しました"},
		
		{PHOTONTYPE.IN_START_MATCHING_CONNECT,	"対戦を開始します"},
		{PHOTONTYPE.WAIT_START_MACHING_CONNECT,	"対戦を開始します"},
		
		{PHOTONTYPE.IN_START_MATCHING_PHOTON,	"対戦を開始します"},
		{PHOTONTYPE.WAIT_START_MATCHING_PHOTON,	"対戦を開始します"},

		{PHOTONTYPE.IN_START_COM_MATCHING_ENTRY,		"プラクティスを開始します"},
		{PHOTONTYPE.WAIT_START_COM_MATCHING_ENTRY,	"プラクティスを開始します"},
		{PHOTONTYPE.END_START_COM_MATCHING_ENTRY,	"プラクティスを開始します"},

		{PHOTONTYPE.IN_START_COM_MATCHING_SUCCES,	"プラクティスを開始します"},
		{PHOTONTYPE.WAIT_START_COM_MATCHING_SUCCES,	"プラクティスを開始します"},
		{PHOTONTYPE.END_START_COM_MATCHING_SUCCES,	"プラクティスを開始します"},
		
		{PHOTONTYPE.IN_EXIT_CANCEL_CONNECT,			"接続をキャンセルしました"},
		{PHOTONTYPE.WAIT_EXIT_CANCEL_CONNECT,		"接続をキャンセルしました"},
		
		{PHOTONTYPE.IN_EXIT_NG_CONNECT,				"接続をキャンセルしました"},
		{PHOTONTYPE.WAIT_EXIT_NG_CONNECT,			"接続をキャンセルしました"},
		
		{PHOTONTYPE.IN_GAME,						"対戦を開始します"},

		{PHOTONTYPE.IN_EXIT_END_PHOTON,				"接続をキャンセルしました"},
		{PHOTONTYPE.IN_EXIT_END_CONNECT,				"接続をキャンセルしました"},
		{PHOTONTYPE.WAIT_EXIT_PHOTON,				"接続をキャンセルしました"},
		{PHOTONTYPE.WAIT_EXIT_CONNECT,				"接続をキャンセルしました"},
		{PHOTONTYPE.END_EXIT_PHOTON,					"接続をキャンセルしました"},
		{PHOTONTYPE.END_EXIT_CONNECT,				"接続をキャンセルしました"},

		{PHOTONTYPE.MAX,				string.Empty},
	};

	/// <summary>
	/// Overrides for the computer-match states when the battle setting mode is 2. SetMatchingLbl
	/// checks ContainsKey, so any other state keeps its default text.
	/// </summary>
	private readonly Dictionary<PHOTONTYPE,string> storyConnectTextDic = new Dictionary<PHOTONTYPE, string>
	{
		{PHOTONTYPE.IN_START_COM_MATCHING_ENTRY,		"バトルを開始します"},
		{PHOTONTYPE.WAIT_START_COM_MATCHING_ENTRY,	"バトルを開始します"},
		{PHOTONTYPE.END_START_COM_MATCHING_ENTRY,	"バトルを開始します"},
		
		{PHOTONTYPE.IN_START_COM_MATCHING_SUCCES,	"バトルを開始します"},
		{PHOTONTYPE.WAIT_START_COM_MATCHING_SUCCES,	"バトルを開始します"},
		{PHOTONTYPE.END_START_COM_MATCHING_SUCCES,	"バトルを開始します"},
	};

	/// <summary>
	/// Overrides for the same computer-match states while the tutorial is unfinished.
	/// SetMatchingLbl tries this table first, and tries the story table only when the tutorial is
	/// complete.
	/// </summary>
	private readonly Dictionary<PHOTONTYPE,string> tutorialConnectTextDic = new Dictionary<PHOTONTYPE, string>
	{
		{PHOTONTYPE.IN_START_COM_MATCHING_ENTRY,		"チュートリアルを開始します"},
		{PHOTONTYPE.WAIT_START_COM_MATCHING_ENTRY,	"チュートリアルを開始します"},
		{PHOTONTYPE.END_START_COM_MATCHING_ENTRY,	"チュートリアルを開始します"},
		
		{PHOTONTYPE.IN_START_COM_MATCHING_SUCCES,	"チュートリアルを開始します"},
		{PHOTONTYPE.WAIT_START_COM_MATCHING_SUCCES,	"チュートリアルを開始します"},
		{PHOTONTYPE.END_START_COM_MATCHING_SUCCES,	"チュートリアルを開始します"},
	};

	/// <summary>
	/// One flag per state. Photon callbacks set them true and the WAIT_ handlers read them through
	/// GetPhotonF. For example, OnJoinedLobby raises the WAIT_LOBBY_PHOTON slot, which
	/// Wait_Lobby(true) is polling.
	/// </summary>
	private bool[] connectF = new bool[(int)PHOTONTYPE.MAX];	//接続フラグ
	/// <summary>
	/// Sync objects for the two players. The master client creates index 0. The other client finds
	/// that copy for index 0 and creates its own object in index 1.
	/// </summary>
	private GameObject[] photonSynchroObj = new GameObject[2];	//同期オブジェクト

	private bool isPause       = false; //ポーズフラグ
	private string isDebugText_ = string.Empty; //テスト用変数

	/// <summary>
	/// Appends text_ to isDebugText_ when add_ is true and replaces it otherwise; Awake clears it
	/// by passing an empty string with add_ false.
	/// </summary>
	private void DebugIsText( string text_ , bool add_ = true )
	{
		// テスト用
		if(add_)
			isDebugText_ += text_;
		else
			isDebugText_    = text_;
	}


	// ---------------------------------------------------------------------
	//   初期化
	// ---------------------------------------------------------------------
	public override void Awake () {
		base.Awake();

		//フォトンステータスを-1(未接続状態)にする
		for( var i = 0 ; i < (int)PHOTONTYPE.MAX ; i++ )
		{
			var type_ = (PHOTONTYPE)i;
			// GetPhotonF is given an explicit state here, so it reads that slot rather than the
			// slot of the current state.
			if(GetPhotonF(type_) == false)
			{
				SetPhotonF(type_, false);
			}
		}
		
		// Disarm the WAIT_ENEMY timeout; it stays off until StartTime runs in Wait_Create_Room.
		limitTimeF = false;
		limitEndF  = false;
		startTime = 0.0f;
		limitTime = 60.0f;

		DebugIsText(string.Empty , false);

	}

	private volatile bool isThreadError;
	private System.Threading.Thread disConnectThread;
	/// <summary>
	/// Counts frames spent in WAIT_START_MACHING_CONNECT. StartMainCor sets it to zero, and
	/// ConnectCor sends the player to the error scene once it passes 450.
	/// </summary>
	private int waitCount;
	
	// Use this for initialization
	private IEnumerator  Start () {

		// The back-button manager is reset only when one exists.
		if(AndroidBackButtonMgr.self != null)
			AndroidBackButtonMgr.self.Reset();

        init();
		
		Debug.Log("Photon ID: " + PhotonNetwork.PhotonServerSettings.AppID);
		// StartMainCor sets the first state and starts ConnectCor. StartCoroutine runs that
		// coroutine up to its first yield at once, so the first handler runs during this call.
		StartMainCor ();

		yield break;
	}
	public void OnDestroy () {
		bgmClip = null;
		destroy();
	}

	

	//チュートリアルからのゲームタイプ取得
	public void SetGameId()
	{
		// Replaces connectData with a new CONNECTDATA built from the current one, then reads the
		// game mode from it.
		TCGCommon.connectData = new BattleData.CONNECTDATA (TCGCommon.connectData);
		gameID = TCGCommon.connectData.GetGame_Id ();
	}

	// ネットワーク破棄
	public void NetworkDestroy()
	{
		// PhotonNetwork.DestroyAll is allowed only for the master client, so other clients skip it
		// and just disconnect in IN_Exit_End.
		if (PhotonNetwork.isMasterClient)
		{
			PhotonNetwork.DestroyAll();
		}
	}

	// BGMのクリップをセット
	private void SetBGMClip(SoundConfig.BGM_Type bgmType_)
	{
		// Looks up the BGM's file name and fetches the clip from DownLoadManager. An unknown type
		// leaves bgmClip unchanged, and StartBGM plays nothing while bgmClip is null.
		if (SoundConfig.BGM_Dic.ContainsKey (bgmType_))
		{
			{
				string tmpName_ 			= SoundConfig.BGM_Dic [bgmType_];
				bgmClip 					= DownLoadManager.self.GetAudioClip (tmpName_, DownLoadManager.VOICE.MAX );
			}
		}
	}

	public SoundConfig.SE_Type GetSeType()
	{
		// Returns seType. Wait_Init plays its sound only when SoundConfig.SE_Dic has an entry for
		// it.
		return seType;
	}

	// BGMを再生
	public void StartBGM(SoundConfig.BGM_Type bgmType_)
	{
		// BGM が SoundManager.BGM_Dicに入ってるかどうか
		if (SoundConfig.BGM_Dic.ContainsKey(bgmType_)&&bgmClip!=null)
		{
			// BGMの初見だけlooptrueとする
			SoundManager.Instance.PlayBGM(bgmClip, -1 , 1,0);
		}
	}

	// SEを再生
	public void StartSE(SoundConfig.SE_Type seType_ , bool loop_ = false)
	{
		SoundManager.Instance.PlaySE(seType_,loop_);
	}

	//停止処理
	public void StopSe()
	{
		SoundManager.Instance.StopLoopSe();
	}

	// ---------------------------------------------------------------------
	//   メインプログラム部分
	// ---------------------------------------------------------------------
	private void StartMainCor ()
	{
		// Set the first state and reset the frame counter together, so the machine starts with the
		// full 450-frame allowance.
		SetPhotonType(PHOTONTYPE.IN_INIT_CONNECT);
		waitCount = 0;
		StartCoroutine (ConnectCor());
	}

	//フォトン状態設定
	private void SetPhotonF( PHOTONTYPE type_ , bool f_ = false )
	{
		connectF[(int)type_] = f_;
	}

	//フォトン状態取得
	private bool GetPhotonF( PHOTONTYPE type_ = PHOTONTYPE.MAX)
	{
		PHOTONTYPE type = ( type_ == PHOTONTYPE.MAX ) ? GetPhotonType() : type_;
		return connectF[(int)type];
	}

	//ログ 現在のフォトンステータスをセット
	public void SetPhotonType(PHOTONTYPE type_)
	{
		photonLog = "_"+type_.ToString();
		Debug.Log (photonLog);

		photonType = type_;

		DebugIsText( "\nPhotonType_" + photonType );

		SwitchButton();	//キャンセルボタンの表示非表示切替
		
		SetMatchingLbl();
	}

	//ログ 現在のフォトンステータスを取得
	public PHOTONTYPE GetPhotonType()
	{
		return photonType;
	}
	
	//開始
	private IEnumerator ConnectCor()
	{
		while (true)
		{
		    // waitCount rises only in WAIT_START_MACHING_CONNECT. After 451 frames in that state
		    // the machine gives up: it shows the error scene, clears the download table and ends.
		    // At 60 frames per second that is about 7.5 seconds.
		    if ( waitCount > 450)
		    {
                ErrorSceneManager.GotoErrorScene(null);
                DownLoadManager.ResetDic();
		        SetPhotonType(PHOTONTYPE.END_EXIT_CONNECT);
		        yield break;
		    }
			// Keep the state from before the handler so the check after GetError can tell whether
			// it changed.
			PHOTONTYPE type_ = GetPhotonType();

			// Each case gives one frame of work to the current state's handler. The bool picks the
			// Photon half or the server-request half of a handler shared by two states.
			switch (type_)
			{
				case PHOTONTYPE.IN_INIT_CONNECT:
					In_Init (false);
					break;
				case PHOTONTYPE.WAIT_INIT_CONNECT:
					Wait_Init (false);
					break;
				case PHOTONTYPE.IN_INIT_PHOTON:
					In_Init (true);
					break;
				case PHOTONTYPE.WAIT_INIT_PHOTON:
					Wait_Init (true);
					break;
				case PHOTONTYPE.IN_INIT_EFFECT_CONNECT:
					In_Init_Effect (false);
					break;
				case PHOTONTYPE.WAIT_INIT_EFFECT_CONNECT:
					Wait_Init_Effect (false);
					break;
				case PHOTONTYPE.IN_LOBBY_PHOTON:
					In_Lobby (true);
					break;
				case PHOTONTYPE.WAIT_LOBBY_PHOTON:
					Wait_Lobby (true);
					break;
				case PHOTONTYPE.FAILED_LOBBY_PHOTON:
					Failed_Lobby (true);
					break;
				case PHOTONTYPE.IN_LOBBY_CONNECT:
					In_Lobby (false);
					break;
				case PHOTONTYPE.WAIT_LOBBY_CONNECT:
					Wait_Lobby (false);
					break;
				case PHOTONTYPE.FAILED_LOBBY_CONNECT:
					Failed_Lobby (false);
					break;
				case PHOTONTYPE.IN_CREATE_ROOM_PHOTON:
					In_Create_Room (true); 
					break;
				case PHOTONTYPE.WAIT_CREATE_ROOM_PHOTON:
					Wait_Create_Room (true);
					break;
				case PHOTONTYPE.FAILED_CREATE_ROOM_PHOTON:
					Failed_Create_Room (true); 
					break;
				case PHOTONTYPE.IN_JOIN_ROOM_PHOTON:
					In_Join_Room (true);
					break;
				case PHOTONTYPE.WAIT_JOIN_ROOM_PHOTON:
					Wait_Join_Room (true);
					break;
				case PHOTONTYPE.FAILED_JOIN_ROOM_PHOTON:
					Failed_Join_Room (true); 
					break;
				case PHOTONTYPE.WAIT_ENEMY:
					Wait_Enemy ();
					break;
				case PHOTONTYPE.IN_START_EVENT_MATCHING:
					In_Start_Event_Mathing ();
					break;
				case PHOTONTYPE.WAIT_START_EVENT_MATCHING:
					Wait_Start_Event_Mathing ();
					break;
				case PHOTONTYPE.IN_START_MATCHING_CONNECT:
					In_Start_Matching (false);
					break;
				case PHOTONTYPE.WAIT_START_MACHING_CONNECT:
					waitCount++;
					Wait_Start_Matching (false);
					break;
				case PHOTONTYPE.IN_START_MATCHING_PHOTON:
					In_Start_Matching (true);
					break;
				case PHOTONTYPE.WAIT_START_MATCHING_PHOTON:
					Wait_Start_Matching (true);
					break;
				// IN_GAME stops Photon message dispatch before the battle scene loads, then ends
				// the coroutine. No handler in this class sets IN_GAME.
				case PHOTONTYPE.IN_GAME:
					PhotonNetwork.isMessageQueueRunning = false;
					DownLoadManager.ResetDic();
					LoadTransition.Load ("BattleMain_test", 0.2f, Color.black);
					yield break; //ゲーム
				case PHOTONTYPE.IN_START_COM_MATCHING_ENTRY:
					In_Start_Com_Matching (true);
					break;
				case PHOTONTYPE.WAIT_START_COM_MATCHING_ENTRY:
					Wait_Start_Com_Matching (true);
					break;
				case PHOTONTYPE.END_START_COM_MATCHING_ENTRY:
					End_Start_Com_Matching (true);
					break;
				case PHOTONTYPE.IN_START_COM_MATCHING_SUCCES:
					In_Start_Com_Matching (false);
					break;
				case PHOTONTYPE.WAIT_START_COM_MATCHING_SUCCES:
					Wait_Start_Com_Matching (false);
					break;
				case PHOTONTYPE.END_START_COM_MATCHING_SUCCES:
					End_Start_Com_Matching (false);
					break;
				case PHOTONTYPE.IN_EXIT_CANCEL_CONNECT:
					In_Exit_CANCEL (false);
					break;
				case PHOTONTYPE.WAIT_EXIT_CANCEL_CONNECT:
					Wait_Exit_CANCEL (false);
					break;
				case PHOTONTYPE.IN_EXIT_NG_CONNECT:
					In_Exit_NG (false);
					break;
				case PHOTONTYPE.WAIT_EXIT_NG_CONNECT:
					Wait_Exit_NG (false);
					break;
				case PHOTONTYPE.IN_EXIT_END_PHOTON:
					IN_Exit_End (true);
					break;
				case PHOTONTYPE.WAIT_EXIT_PHOTON:
					Wait_Exit_End (true);
					break;
				// The END_ states run End_Exit_End and stop the loop, because the scene change is
				// already under way.
				case PHOTONTYPE.END_EXIT_PHOTON:
					End_Exit_End (true);
					yield break; //戻る
				case PHOTONTYPE.IN_EXIT_END_CONNECT:
					IN_Exit_End (false);
					break;
				case PHOTONTYPE.WAIT_EXIT_CONNECT:
					Wait_Exit_End (false);
					break;
				case PHOTONTYPE.END_EXIT_CONNECT:
					End_Exit_End (false);
					yield break; //戻る
			}

			//エラー取得
			GetError();
			//ループ回避
			if ( type_ != GetPhotonType() )
			{
				// GetError has already run after the handler and may have replaced its state; for
				// example, a dropped connection becomes IN_EXIT_END_PHOTON. Both branches wait one
				// frame, so at most one handler runs per frame whether or not the state changed.
				yield return null;
				continue;
			}
			else
			{
				yield return null;
			}
		}
    }

	//初期化処理 
	private void In_Init( bool photon_ )
	{
		// The Photon half only hands over to the lobby. The server half keeps the screen awake
		// (Wait_Exit_End restores the system setting), reads the game mode, and starts the loading
		// animation and BGM. It then moves to WAIT_INIT_CONNECT and builds the tap effect parent
		// and both backgrounds.
		if (photon_) 
		{
			//ローカル移行
			SetPhotonType (PHOTONTYPE.IN_LOBBY_PHOTON);
		}
		else
		{
			// ゲームが落ちないように
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			
			//ゲームモードをセット
			SetGameId ();
			
			// 演出
			PnlLoading.self.LoadStart ();
			
			//BGM再生
			SoundManager.Instance.PlayBGM (SoundConfig.BGM_Dic [SoundConfig.BGM_Type.BGM_03_LOOP]);

			//フォトン状態変更
			SetPhotonType (PHOTONTYPE.WAIT_INIT_CONNECT);

			//画面タップエフェクトに画面タップエフェクトの親フォルダを指定する
			TapScreenEffectManager tapEffectManager = GetTapEffectManager();
			tapEffectManager.SetScreenTapEffectParent();

			// Both backgrounds exist from here on, so the event panel can receive them later
			// through GetRoomBG and GetPnlRoomBg.
			SetRoomBG ();
			SetPnlRoomBg ("PnlRoomMathing_BG");
		}
	}
	
	//初期化処理中
	private void Wait_Init( bool photon_ )
	{
		// Photon half: a lost connection goes straight to END_EXIT_PHOTON. Server half: waits
		// until DownLoadManager reports every download done. It then ends the loading animation,
		// plays the seType sound if it has one, clears the download table and starts the intro
		// delay.
		if (photon_) 
		{
			if (!PhotonNetwork.connected)
			{
				//フォトン状態変更
				SetPhotonType(PHOTONTYPE.END_EXIT_PHOTON);
			}
		}
		else 
		{
			//ダウンロード完了しているときに通る
			if (DownLoadManager.self.GetLoadEnd ()) 
			{
				//演出終了
				PnlLoading.self.LoadEnd ();
	
				//SE再生
				if (SoundConfig.SE_Dic.ContainsKey (GetSeType ()))
					SoundManager.Instance.PlaySE (SoundConfig.SE_Dic [GetSeType ()]);

				// 全項目を[0]にしておく
				DownLoadManager.ResetDic();

				//フォトン状態変更
				SetPhotonType (PHOTONTYPE.IN_INIT_EFFECT_CONNECT);
			
			}
		}
	}
	
	//初期化エフェクト処理
	private void In_Init_Effect(bool photon_)
	{
		// Only the server half acts. It stamps realtime, which timeScale does not affect, and a
		// 1.5 second delay for Wait_Init_Effect.
		if (photon_) 
		{
		}
		else
		{
            startCheckTime = Time.realtimeSinceStartup;
            limitCheckTime = 1.5f;
			SetPhotonType (PHOTONTYPE.WAIT_INIT_EFFECT_CONNECT);
		}
	}
	
	//初期化エフェクト処理中
	private void Wait_Init_Effect(bool photon_)
	{
		// Example: stamped at 12.0, the check is false at 13.4 and true at 13.6, since 1.6 is
		// greater than 1.5.
		if (photon_) 
		{
            
		}
		else 
		{
            // 演出終了
            if (Time.realtimeSinceStartup - startCheckTime > limitCheckTime)
            {
                // 全項目を[0]にしておく
                DownLoadManager.ResetDic();
                
                //ローカル移行
                switch (gameID)
                {
                    // Tutorials skip the server request and go straight to
                    // END_START_COM_MATCHING_SUCCES. Practice modes request a computer match. Room
                    // matching skips the lobby and room steps. Any other mode starts Photon.
                    case TCGCommon.GAMETYPE.TUTORIAL_01:
                    case TCGCommon.GAMETYPE.TUTORIAL_02:
                    case TCGCommon.GAMETYPE.TUTORIAL_03:
                    case TCGCommon.GAMETYPE.TUTORIAL_04:
                    case TCGCommon.GAMETYPE.TUTORIAL_05:
                        SetPhotonType(PHOTONTYPE.END_START_COM_MATCHING_SUCCES);
                        break;
                    case TCGCommon.GAMETYPE.PRACTICE:
                    case TCGCommon.GAMETYPE.DEBUG_QUARATOR_PRACTICE:
                    case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_RPACTICE:
                        SetPhotonType(PHOTONTYPE.IN_START_COM_MATCHING_SUCCES);
                        break;
                    case TCGCommon.GAMETYPE.ROOM_MATCHING:
                        SetPhotonType(PHOTONTYPE.IN_START_MATCHING_CONNECT);
                        break;
                    default:
                        //フォトン状態変更
                        SetPhotonType(PHOTONTYPE.IN_INIT_PHOTON);
                        break;
                }
            }
		}
	}
	
	//ロビー開始
	private void In_Lobby(bool photon_)
	{
		// The Photon half sets the connection options, then either reuses an open connection or
		// connects and asks to join the lobby. The server half sends the entry request.
		if (photon_) 
		{
			lobbyName  	 = "1.0";
			// Used as maxPlayers when In_Create_Room creates a room.
			roomMenber 	 = 4;
			SetEnemyWait (false);
			
			PhotonNetwork.NetworkStatisticsReset ();
			PhotonNetwork.QuickResends = 3;
			PhotonNetwork.MaxResendsBeforeDisconnect = 5;
			PhotonNetwork.sendRateOnSerialize = 1;
			
			// An open connection skips straight to the server entry request.
			if (PhotonNetwork.connected)
			{
				SetPhotonType(PHOTONTYPE.IN_LOBBY_CONNECT);
			}else
			{
				// The lobby join completes through OnJoinedLobby, which raises the flag Wait_Lobby
				// polls. A failed connect raises FAILED_LOBBY_PHOTON through
				// OnFailedToConnectToPhoton, and GetError checks that flag.
				PhotonNetwork.ConnectUsingSettings (lobbyName);
				PhotonNetwork.autoJoinLobby = false;
				PhotonNetwork.JoinLobby ();
				
				SetPhotonType(PHOTONTYPE.WAIT_LOBBY_PHOTON);
			}
		} 
		else 
		{
            print (">>>>>>>> MATCHING_ENTRY");
            // MATCHING_ENTRY adds the request fields and parses the reply, while Wait_Lobby steps
            // the request.
            post = new WaitForPost(ApiType.BATTLE_MATCHING_ENTRY, ResultType.JSON,true,false, MATCHING_ENTRY );
			
			SetPhotonType(PHOTONTYPE.WAIT_LOBBY_CONNECT);
		}
	}
	//ロビー処理中
	private void Wait_Lobby( bool photon_ )
	{
		if (photon_) 
		{
			// With no argument, GetPhotonF reads the flag of the current state: here, the one
			// OnJoinedLobby raises.
			if( GetPhotonF() )
			{
				SetPhotonType(PHOTONTYPE.IN_LOBBY_CONNECT);
			}
		}
		else
		{
			// The request is stepped once per frame until isDone. On failure it is stepped once
			// more before the server exit path starts.
			if (post.isDone) 
			{
				if (post.con.errorType != ConnectError.NoError) 
				{
					post.MoveNext();
					SetPhotonType(PHOTONTYPE.IN_EXIT_END_CONNECT);
				}
				else 
				{
					// MATCHING_ENTRY has stored the server's room name in connectData, and
					// In_Create_Room reads it next.
					SetPhotonType(PHOTONTYPE.IN_CREATE_ROOM_PHOTON);
				}
			}
			else 
			{
				post.MoveNext();
			}
		}
	}
	//ロビー失敗
	private void Failed_Lobby(bool photon_)
	{
		// A lobby failure takes the exit that belongs to its own half: Photon or server.
		if (photon_) 
		{
			SetPhotonType(PHOTONTYPE.IN_EXIT_END_PHOTON);
		}
		else
		{
			SetPhotonType(PHOTONTYPE.IN_EXIT_END_CONNECT);
		}
	}
	
	//ルーム作成
	private void In_Create_Room( bool photon_ )
	{
		// Searches the cached lobby room list for the room name from the server. If no room
		// matches, this client creates it. Otherwise it takes the join path through
		// FAILED_CREATE_ROOM_PHOTON.
		if (photon_) 
		{
			//ルームが存在しているかどうか
			bool roomF = false;
			string roomName      = TCGCommon.connectData.GetRoomName();
			RoomInfo[] infoArray = PhotonNetwork.GetRoomList();
			foreach (RoomInfo info in infoArray) 
			{
				if(info.name == roomName)
				{
					roomF = true;
					break;
				}
			}

			if( roomF == false )
			{
				roomOptions = new RoomOptions();
				roomOptions.isOpen 		 						   = true;
				roomOptions.isVisible  	 						   = true;
				roomOptions.maxPlayers 	 						   = roomMenber;
				// The room name is also stored as a displayname property and listed for the lobby,
				// so other clients see it in their room list.
				roomOptions.customRoomProperties 		 		   = new ExitGames.Client.Photon.Hashtable() {{"displayname", roomName}};
				roomOptions.customRoomPropertiesForLobby = new string[] {"displayname"};
				// With cleanupCacheOnLeave false, the networked objects and buffered events of a
				// player who leaves stay in the room.
				roomOptions.cleanupCacheOnLeave          = false;
				// Success comes back through OnCreatedRoom. Failure comes through
				// OnPhotonCreateRoomFailed, which also switches to the join path.
				PhotonNetwork.CreateRoom (roomName, roomOptions, null);
			
				SetPhotonType(PHOTONTYPE.WAIT_CREATE_ROOM_PHOTON);
			}
			else
			{
				SetPhotonType(PHOTONTYPE.FAILED_CREATE_ROOM_PHOTON);
			}
		}
		else
		{
		}
	}
	
	//ルーム作成中
	private void Wait_Create_Room( bool photon_ )
	{
		if (photon_) 
		{
			if( GetPhotonF() )
			{
				// Only the room creator arms the 60 second WAIT_ENEMY timeout. A client that joins
				// enters WAIT_ENEMY with the timeout still off.
				StartTime (60.0f);
				SetPhotonType(PHOTONTYPE.WAIT_ENEMY);
			}
		}
		else
		{
		}
	}
	
	//ルーム作成失敗
	private void Failed_Create_Room(bool photon_)
	{
		if (photon_) 
		{
			// A room with that name already exists, or creating it failed, so join it instead.
			SetPhotonType(PHOTONTYPE.IN_JOIN_ROOM_PHOTON);
		}
		else
		{
		}
	}
	
	//ルームに参加
	private void In_Join_Room( bool photon_ )
	{
		if (photon_) 
		{
			//ルーム読み込み
			PhotonNetwork.JoinRoom(TCGCommon.connectData.GetRoomName());
			
			// The result arrives through OnJoinedRoom, which raises the flag polled below, or
			// through OnPhotonJoinRoomFailed, which exits.
			SetPhotonType(PHOTONTYPE.WAIT_JOIN_ROOM_PHOTON);
		}
		else
		{

		}
	}
	
	//ルームに参加中
	private void Wait_Join_Room( bool photon_ )
	{
		if (photon_) 
		{
			if( GetPhotonF() )
			{
				SetPhotonType(PHOTONTYPE.WAIT_ENEMY);
			}
		}
		else
		{
		}
	}
	
	//ルーム参加失敗
	private void Failed_Join_Room(bool photon_)
	{
		if (photon_) 
		{
			SetPhotonType(PHOTONTYPE.IN_EXIT_END_PHOTON);
		}
		else
		{
		}
	}

	//遊ぶ相手を待つ
	private void Wait_Enemy()
	{
		// Two players in the room start the match. Otherwise the client leaves through the cancel
		// request if the timeout has passed, if it is not the Photon master client, or if the
		// server did not make it HOST. A client that joined therefore goes on only if it sees two
		// players on this frame.
		if (PhotonNetwork.playerList.Length == 2) 
		{
			SetPhotonType(PHOTONTYPE.IN_START_MATCHING_CONNECT);
		}
		else 
		{
			bool   exitF = GetEndTimeF() || !GetPhotonHost() || !GetConnectHost();
			if( exitF == true )
			{
				SetPhotonType(PHOTONTYPE.IN_EXIT_CANCEL_CONNECT);
			}
		}
	}

	// 戦闘イベント
	private void In_Start_Event_Mathing()
	{
		//エベントパネル
		SetPnlEvent ("PnlEventMathing");
		// The event panel is built before the state changes, so Wait_Start_Event_Mathing can poll
		// its coroutine.
		SetPhotonType(PHOTONTYPE.WAIT_START_EVENT_MATCHING);
		
	}

	private void Wait_Start_Event_Mathing()
	{
		// Waits for the event panel's coroutine to end. Casual, rank and arena go on to
		// WAIT_START_MATCHING_PHOTON; every other mode loads the battle scene.
		if (GetPnlEvent ().GetCorEnd ()) 
		{
			switch( gameID)
			{
				case TCGCommon.GAMETYPE.CASUAL:
				case TCGCommon.GAMETYPE.RANK:
				case TCGCommon.GAMETYPE.ARENA:
					SetPhotonType(PHOTONTYPE.WAIT_START_MATCHING_PHOTON);
					break;
				default:
					LoadTransition.Load ("BattleMain_test", 0.2f, Color.black);
					break;
			}
		}
	}

	//自分と相手の情報取得
	private void In_Start_Matching(bool photon_)
	{
		// Only the server half does work. The master client first creates the shared Photon
		// objects, then starts the room request for ROOM_MATCHING or the success request for other
		// modes. Every client moves to WAIT_START_MACHING_CONNECT.
		if (photon_) 
		{
		}
		else 
		{
			if( GetPhotonHost() == true )
			{
				//フォトンオブジェクト取得
				GetPhotonObj(true);
				//ルーム作成
				TCGCommon.GAMETYPE connectMode	 = TCGCommon.connectData.GetGame_Id();
				switch (connectMode) 
				{
					// For a game room, the player is HOST when connectData's MID01 equals this
					// user's MID, and CHILD otherwise.
					case TCGCommon.GAMETYPE.ROOM_MATCHING:
						print (">>>>>>>> BATTLE_MATCHING_ROOM");
						post = new WaitForPost( ApiType.BATTLE_MATCHING_ROOM, ResultType.JSON,true,false, MATCHING_ROOM );

						//自分のタイプを取得(子か親)
						MEMBERTYPE type = ( ( TCGCommon.connectData.GetMID01() == UserConfig.GetMID() )? MEMBERTYPE.HOST: MEMBERTYPE.CHILD );
						//自分のタイプを設定
						SetMemberType(type);
						break;
					default:
						print (">>>>>>>> BATTLE_MATCHING_SUCCESS");
						post = new WaitForPost( ApiType.BATTLE_MATCHING_SUCCESS, ResultType.JSON,true,false, MATCHING_SUCCESS );
					break;
				}
			}
			
			SetPhotonType(PHOTONTYPE.WAIT_START_MACHING_CONNECT);
		}
	}
	
	//自分と相手の情報取得
	private void Wait_Start_Matching (bool photon_)  {
		// Photon half: once enemyWaitF is set, the master client picks up the other player's sync
		// object. When all three objects are present, it sends GameRoomStartRPC to every client,
		// itself included.
		if (photon_) {
			if (GetPhotonHost () && GetEnemyWait ()) {
				GetPhotonObj (false);
				if (GetPhotonCheck ()) {
					//RPCに送る
					myPhotonView.RPC ("GameRoomStartRPC", PhotonTargets.All);
				}
			}
		}else{
			// サーバから情報取得
			if (GetPhotonHost ()) {
				// Server half on the master client: after the request succeeds, it sends the game
				// data stored by the MATCHING_ callback to the other client. It then plays the
				// event intro or goes on to the Photon start, as GetEventF decides.
				if (post.isDone) {
					if (post.con.errorType != ConnectError.NoError) {
						post.MoveNext ();
					} else {
						BattleData.GAMEDATA game 	= TCGCommon.connectData.GetGameData ();
						// GID and the MIDs go as strings, while BGM and BG go as the int values of
						// their enums.
						string 		text 			= game.GetGID().ToString();
						int			tp				= game.GetTp();
						string 		mid1 			= game.GetMID01().ToString();
						string 		mid2 			= game.GetMID02().ToString();
						int			first			= game.GetFst();
						int			bgm				= (int)game.GetMainBgm();
						int			bg				= (int)game.GetMainBg();
						int			eventType		= game.GetEventType();
						string			eventDialogMes	= game.GetEventDialogMes();
						string			eventMes		= game.GetEventMes();


						// Ten values go to the other client only; PhotonTargets.Others leaves out
						// the sender.
						myPhotonView.RPC ("SendGameDataRPC", PhotonTargets.Others,text,tp,mid1, mid2, first, bgm ,bg,eventType,eventDialogMes, eventMes);
						if (GetEventF ()) {
							//フォトン状態変更
							SetPhotonType (PHOTONTYPE.IN_START_EVENT_MATCHING);
						} else {
							//フォトン状態変更
							SetPhotonType (PHOTONTYPE.WAIT_START_MATCHING_PHOTON);
						}
					}
				} else {
					post.MoveNext ();
				}
			} else {
				// The other client waits until its objects exist and connectData holds a non-zero
				// GID. It then tells the master with GameWaitRPC and takes the same next state.
				GetPhotonObj (false);
				if (GetPhotonCheck ()) {
					if (TCGCommon.connectData.GetGameData ().GetGID () != 0) {
						

						//サーバからプレイヤーデータの取得が終わったらRPCを送ります
						myPhotonView.RPC ("GameWaitRPC", PhotonTargets.Others);
						
						if (GetEventF ()) {
							//フォトン状態変更
							SetPhotonType (PHOTONTYPE.IN_START_EVENT_MATCHING);
						} else {
							//フォトン状態変更
							SetPhotonType (PHOTONTYPE.WAIT_START_MATCHING_PHOTON);
						}
					}
				}
			}
		}
	}

	//相手はコンピュータ
	private void In_Start_Com_Matching(bool entry_)
	{
		// Only the SUCCES half (entry_ false) sends anything. Battle setting mode 2 asks for a
		// story battle and any other mode for a computer battle; MATHINGE_COM answers both.
		if (entry_) 
		{
		} 
		else 
		{
            int battleMode = UserConfig.GetBattleSettingMode();
            if (battleMode == 2)
            {
                post = new WaitForPost(ApiType.BATTLE_MATCHING_STORY, ResultType.JSON, true, false, MATHINGE_COM);
            }
            else
            {
                post = new WaitForPost(ApiType.BATTLE_MATCHING_COM, ResultType.JSON, true, false, MATHINGE_COM);
            }
			SetPhotonType(PHOTONTYPE.WAIT_START_COM_MATCHING_SUCCES);
		}
	}
	
	private void Wait_Start_Com_Matching(bool entry_)
	{
		if (entry_) 
		{
		} 
		else 
		{
			// Same polling as Wait_Lobby. Success goes to END_START_COM_MATCHING_SUCCES and
			// failure to the server exit path.
			if (post.isDone) 
			{
				if (post.con.errorType != ConnectError.NoError) 
				{
					post.MoveNext ();
					SetPhotonType(PHOTONTYPE.IN_EXIT_END_CONNECT);
				}
				else 
				{
					SetPhotonType(PHOTONTYPE.END_START_COM_MATCHING_SUCCES);
				}
			}
			else 
			{
				post.MoveNext ();
			}
		}
	}

	private void End_Start_Com_Matching(bool entry_)
	{
		if (entry_) 
		{
		} 
		else 
		{
            // Tutorials reach this point without a server request. In debug builds, a BATTLEEVENT
            // player pref of 1 plays the event intro first; otherwise the battle scene loads
            // directly.
            if (Debug.isDebugBuild)
            {
                if (PlayerPrefs.GetInt("BATTLEEVENT", 0) == 1) 
                {
                    SetPhotonType(PHOTONTYPE.IN_START_EVENT_MATCHING);
                }
                else 
                {
                    LoadTransition.Load ("BattleMain_test", 0.2f, Color.black);
                }
            }
            else 
            {
                LoadTransition.Load ("BattleMain_test", 0.2f, Color.black);
            }
		}
	}

	
	//ゲーム開始以外でルームを退出(マッチングキャンセル)
	private void In_Exit_CANCEL(bool photon_)
	{
		if (photon_) 
		{
		} 
		else 
		{
			print (">>>>>>>> BATTLE_MATCHING_CANCEL");
			// Tells the server the matching was cancelled. Both the cancel button and WAIT_ENEMY's
			// timeout lead here.
			post = new WaitForPost( ApiType.BATTLE_MATCHING_CANCEL, ResultType.JSON,true,false, MATCHING_CANCEL );
			
			SetPhotonType(PHOTONTYPE.WAIT_EXIT_CANCEL_CONNECT);
		}
	}

	private void Wait_Exit_CANCEL(bool photon_)
	{
		if (photon_) 
		{
		} 
		else 
		{
			// Success leaves through the Photon exit, which ends at the menu. Failure leaves
			// through the server exit, which ends at the error scene.
			if (post.isDone) 
			{
				if (post.con.errorType != ConnectError.NoError) 
				{
					post.MoveNext ();
					SetPhotonType(PHOTONTYPE.IN_EXIT_END_CONNECT);
				}
				else 
				{
					SetPhotonType(PHOTONTYPE.IN_EXIT_END_PHOTON);
				}
			}
			else 
			{
				post.MoveNext ();
			}
		}
	}

	//フォトンエラー未同期
	private void In_Exit_NG(bool photon_)
	{
		if (photon_) 
		{
		} 
		else 
		{
			// Only the Photon master client sends the NG request and moves to
			// WAIT_EXIT_NG_CONNECT.
			if( GetPhotonHost() == true )
			{
				print (">>>>>>>> BATTLE_MATCHING_NG");
				post = new WaitForPost( ApiType.BATTLE_MATCHING_NG, ResultType.JSON,true,false, MATCHING_NG );
				
				SetPhotonType(PHOTONTYPE.WAIT_EXIT_NG_CONNECT);
			}
		}
	}
	
	private void Wait_Exit_NG(bool photon_)
	{
		if (photon_) 
		{
		} 
		else 
		{
			// Same routing as Wait_Exit_CANCEL: Photon exit on success, server exit on failure.
			if (post.isDone) 
			{
				if (post.con.errorType != ConnectError.NoError) 
				{
					post.MoveNext ();
					SetPhotonType(PHOTONTYPE.IN_EXIT_END_CONNECT);
				}
				else 
				{
					SetPhotonType(PHOTONTYPE.IN_EXIT_END_PHOTON);
				}
			}
			else 
			{
				post.MoveNext ();
			}
		}
	}

	//退出
	private void IN_Exit_End(bool photon_)
	{
		// Both halves do the same teardown. The flag only picks which WAIT_EXIT state follows, and
		// so whether the player ends at the menu or the error scene.
		if (photon_) 
		{
			//Photon Networkをルームから抜けます
			NetworkDestroy();
			PhotonNetwork.Disconnect ();
			
			//ルーム退出だけして、戻る処理はネットワーク切断以降
			SetPhotonType(PHOTONTYPE.WAIT_EXIT_PHOTON);
		}
		else
		{
			//Photon Networkをルームから抜けます
			NetworkDestroy();
			PhotonNetwork.Disconnect ();
			
			//ルーム退出だけして、戻る処理はネットワーク切断以降
			SetPhotonType(PHOTONTYPE.WAIT_EXIT_CONNECT);
		}
	}

	private void Wait_Exit_End(bool photon_)
	{
		// Undoes the NeverSleep setting from In_Init, on every frame of the exit wait.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		if(photon_)
		{
			//接続状態が切れているかどうか
			if (!PhotonNetwork.connected)
			{
                // If a download failed, the player goes to the error scene instead of the menu.
                if (DownLoadManager.isError())
                {
                    ErrorSceneManager.GotoErrorScene(null);
                    DownLoadManager.ResetDic();
                    SetPhotonType(PHOTONTYPE.END_EXIT_PHOTON);
                    return;
                }
                // post is still null when the exit starts before any request was made, for example
                // from GetError during init.
                if (post != null)
                {
                    post.MoveNext();
                }

				//ローカルに移行して、To Titleの処理
				if (LoadTransition.Load ("Menu", 0.2f, Color.black) != null) 
				{
                    // Reached only when the Menu load returned non-null; otherwise this branch
                    // runs again next frame.
                    DownLoadManager.ResetDic();
					SetPhotonType(PHOTONTYPE.END_EXIT_PHOTON);
				}
			}
		}
		else
		{
			//接続状態が切れているかどうか
			if (!PhotonNetwork.connected)
			{
                // The server exit path ends at the error scene once Photon reports the connection
                // closed.
                ErrorSceneManager.GotoErrorScene(null);
                DownLoadManager.ResetDic();
                SetPhotonType(PHOTONTYPE.END_EXIT_CONNECT);
			}
		}
	}

	/// <summary>
	/// Has no effect for either flag; ConnectCor stops right after calling it.
	/// </summary>
	private void End_Exit_End(bool photon_)
	{
		if(photon_)
		{
		}

	}

	//エラー処理
	private void GetError()
	{
		// Checks for failures that the handlers do not look for. PeerState.PeerCreated is the
		// detailed state Photon reports when no connection is open, so in the lobby, room and
		// matching states it means the connection dropped.
		PHOTONTYPE type_ = GetPhotonType();
		switch( type_ )
		{
			case PHOTONTYPE.IN_INIT_CONNECT:
			case PHOTONTYPE.WAIT_INIT_CONNECT:
			case PHOTONTYPE.IN_INIT_PHOTON:
			case PHOTONTYPE.WAIT_INIT_PHOTON:
				// During init, any download error starts the Photon exit, and Wait_Exit_End then
				// shows the error scene.
				if( DownLoadManager.isError() == true )
				{
					SetPhotonType(PHOTONTYPE.IN_EXIT_END_PHOTON);
				}
				break;
			case PHOTONTYPE.IN_LOBBY_PHOTON:
			case PHOTONTYPE.WAIT_LOBBY_PHOTON:
				// A failed connect, flagged by OnFailedToConnectToPhoton, starts the exit only
				// once the peer also reports PeerCreated.
				if ( GetPhotonF(PHOTONTYPE.FAILED_LOBBY_PHOTON) == true &&
					 PhotonNetwork.connectionStateDetailed                == PeerState.PeerCreated )
				{
					//フォトン状態変更
					SetPhotonType(PHOTONTYPE.IN_EXIT_END_PHOTON);
				}
				break;
			case PHOTONTYPE.FAILED_LOBBY_PHOTON:
			case PHOTONTYPE.IN_LOBBY_CONNECT:
			case PHOTONTYPE.WAIT_LOBBY_CONNECT:
			case PHOTONTYPE.FAILED_LOBBY_CONNECT:
			case PHOTONTYPE.IN_CREATE_ROOM_PHOTON:
			case PHOTONTYPE.WAIT_CREATE_ROOM_PHOTON:
			case PHOTONTYPE.FAILED_CREATE_ROOM_PHOTON:
			case PHOTONTYPE.IN_JOIN_ROOM_PHOTON:
			case PHOTONTYPE.WAIT_JOIN_ROOM_PHOTON:
			case PHOTONTYPE.FAILED_JOIN_ROOM_PHOTON:
                if (PhotonNetwork.connectionStateDetailed == PeerState.PeerCreated)
				{
					//フォトン状態変更
					SetPhotonType(PHOTONTYPE.IN_EXIT_END_PHOTON);
				}
				break;
			case PHOTONTYPE.WAIT_ENEMY:
                if (PhotonNetwork.connectionStateDetailed == PeerState.PeerCreated)
				{
					SetPhotonType(PHOTONTYPE.IN_EXIT_END_PHOTON);
				}
				break;
			case PHOTONTYPE.IN_START_EVENT_MATCHING:
			case PHOTONTYPE.WAIT_START_EVENT_MATCHING:
				break;
			case PHOTONTYPE.IN_START_MATCHING_CONNECT:
			case PHOTONTYPE.WAIT_START_MACHING_CONNECT:
			case PHOTONTYPE.IN_START_MATCHING_PHOTON:
			case PHOTONTYPE.WAIT_START_MATCHING_PHOTON:
                // While the match starts, a dropped connection starts the Photon exit. One player
                // or fewer left in the room sends the NG notice instead of starting.
                if (PhotonNetwork.connectionStateDetailed == PeerState.PeerCreated)
				{
					SetPhotonType(PHOTONTYPE.IN_EXIT_END_PHOTON);
				}else if (PhotonNetwork.playerList.Length <= 1)
				{
					SetPhotonType(PHOTONTYPE.IN_EXIT_NG_CONNECT);
				}
				break;
			case PHOTONTYPE.IN_EXIT_CANCEL_CONNECT:
			case PHOTONTYPE.WAIT_EXIT_CANCEL_CONNECT:
			case PHOTONTYPE.IN_EXIT_NG_CONNECT:
			case PHOTONTYPE.WAIT_EXIT_NG_CONNECT:
			case PHOTONTYPE.IN_EXIT_END_PHOTON:
			case PHOTONTYPE.IN_EXIT_END_CONNECT:
				break;
		}
	}

	//プレイヤーステータスを送る変数を取得
	public void GetPhotonObj( bool instanceF = true)
	{
		// Unity adds "(Clone)" to the names of instantiated prefabs. Sync objects created here are
		// renamed without it, so a Find for the clone name matches the copy that came from the
		// other client.
		string objName = "PhotonObj";
		string cloneObjName = objName+"(Clone)";
		string synchroObjName = "PhotonSynchroObj";
		string synchroCloneObjName = synchroObjName+"(Clone)";
		string path = "Prefabs/SceneRoom/";

		// The master client passes true from In_Start_Matching. It creates the shared PhotonObj,
		// then its own sync object in slot 0 as a child of it.
		if( instanceF == true )
		{
			//自分のオブジェクト生成
			myPhotonObj = PhotonNetwork.Instantiate (path + objName, Vector3.zero, Quaternion.identity, 0);
			
			//自分の同期オブジェクト生成
			photonSynchroObj[0] = PhotonNetwork.Instantiate (path + synchroObjName, Vector3.zero, Quaternion.identity, 0);
			//名前変更
			photonSynchroObj[0].name = synchroObjName;
			//親オブジェクト変更
			photonSynchroObj[0].transform.parent = myPhotonObj.transform;
		}else
		{
			//自分のPhotonオブジェクトを取得
			if (myPhotonObj == null) 
				myPhotonObj = GameObject.Find (cloneObjName);
			
			// A server HOST only needs the other client's sync object, for slot 1. Any other
			// client takes the master's copy for slot 0 and creates its own for slot 1.
			if( GetConnectHost () == true )
			{
				if (photonSynchroObj[1] == null) 
				{
					photonSynchroObj[1] = GameObject.Find (synchroCloneObjName);
					//親オブジェクト変更
					if( photonSynchroObj[1] != null )
						photonSynchroObj[1].transform.parent = myPhotonObj.transform;
				}
			}
			else
			{
				if (myPhotonObj != null) {
					// 同期オブジェクトを取得(0番には配列に一番最初に入る為、誰が親でも0番)
					if (photonSynchroObj[0] == null) {
						photonSynchroObj[0] = GameObject.Find (synchroCloneObjName);
						//親オブジェクト変更
						if( photonSynchroObj[0] != null )
							photonSynchroObj[0].transform.parent = myPhotonObj.transform;
					}
					// 同期オブジェクトを取得
					if (photonSynchroObj[1] == null) {
						photonSynchroObj[1] = PhotonNetwork.Instantiate (path + synchroObjName, Vector3.zero, Quaternion.identity, 0);
						// もし無かったら生成する
						if ( photonSynchroObj[1] != null ) {
							//名前変更
							photonSynchroObj[1].name = synchroObjName;
							//親オブジェクト変更
							photonSynchroObj[1].transform.parent = myPhotonObj.transform;
						}
					}
				}
			}
		}

		// Runs on every call that has the object, so each polling frame refreshes myPhotonView and
		// passes this panel to PhotonRPC.Init again.
		if( myPhotonObj != null )
		{
			//添付しているオブジェクトを取得して初期化
			myPhotonView = myPhotonObj.GetComponent < PhotonView >();

			myPhotonObj.GetComponent< PhotonRPC >().Init( GetComponent<PnlRoomMathing>() ); 


		}
	}
	
	//プレイヤーステータスを送る変数の完了チェック
	public bool GetPhotonCheck()
	{
		// True only when the shared object and both sync objects are present, meaning both
		// players' objects have reached this client.
		bool boo = false;
		if( myPhotonObj != null &&
		   photonSynchroObj[0] != null &&
		   photonSynchroObj[1] != null )
		{
			boo = true;
		}
		return boo;
	}

	//時間切れ時刻開始を刻む 引数は時間切れになる期間
	private void StartTime( float limitTime_ = 60.0f)
	{
		// Example: called at realtime 20.0 with 60, GetEndTimeF is true from 80.0 on.
		startTime 	 = Time.realtimeSinceStartup;
		limitTime 	 = limitTime_;
		limitTimeF	 = true;
		limitEndF	 = false;
	}
	
	//時間切れ判定
	private bool GetEndTimeF()
	{
		bool boo = false;
		// Returns false while the timeout is off. Once it is true it also sets limitEndF, and the
		// cancel state that Wait_Enemy sets next redraws the label with the timeout text.
		if( limitTimeF == true )
		{
			float endTime = Time.realtimeSinceStartup - startTime;
			boo			  = ( endTime >= limitTime ) ;
			if( boo == true )
				limitEndF = true;
		}
		return boo;
	}
	
	//時間切れ完了したか
	private bool GetLimitEndF()
	{
		return limitEndF;
	}
	
	// イベントがあるかどうか
	private bool GetEventF()
	{
		// Only event type 1 plays the event intro. MATCHING_SUCCESS stores 0 when the server
		// leaves out ev_type.
		return ( TCGCommon.connectData.GetGameData ().GetEventType() == 1 );
	}

	// ---------------------------------------------------------------------
	// リクエスト
	// ---------------------------------------------------------------------
	// エントリー
	public void MATCHING_ENTRY ( ConnectStatus stat, ref ConnectContainer container) 
	{
		// Each request callback follows the same pattern: INIT adds the post fields, FINISH parses
		// the JSON reply, and ERROR picks an exit state and clears container.errorScene.
		switch (stat) 
		{
			case ConnectStatus.INIT:
				//ゲームモードを取得(debug 注意:詳細はHeadMgrsのTCGCommon.GAMETYPEにて確認)
				long gameMode = (int)gameID;
                UnityEngine.Debug.Log("MATCHING_ENTRY::GAMEID_ENUM::" + gameID);
                UnityEngine.Debug.Log("MATCHING_ENTRY::GAMEID_LONG::" + gameMode);
				// The game mode goes to the server as its enum's integer value, in text form.
				container.post.Add ("tp",gameMode.ToString());
				break;
			case ConnectStatus.VALIDATE:
				break;
			case ConnectStatus.FINISH:
				string resultText_ = container.text;
				
				UnityEngine.Debug.Log("MATCHING_ENTRY:" + resultText_);
				// A reply counts as good only with response_code 1, status "ok" and a non-empty
				// data object; anything else starts the Photon exit.
				JsonData resultData_ = JsonMapper.ToObject (resultText_);
                print("matching_entry response_code:"+resultData_["response_code"]);
                print("matching_entry status:"+resultData_["status"]);
                print("matching_entry asset_version:" + resultData_["asset_version"]);

				// ゲームコード取得
				if (resultData_ ["response_code"].ToString() == "1" && 
				    resultData_ ["status"].ToString() == "ok" &&
				    resultData_.Contains ("data") &&
				    resultData_ ["data"] != null &&
				    resultData_ ["data"].Count != 0) 
				{
					//現在のルーム情報を取得
					long gameId 		= ( resultData_ ["data"] ["game_id"]   == null ) ? 0     : long.Parse(resultData_ ["data"] ["game_id"].ToString());
					// Missing fields fall back to 0 for numbers and the text "null" for the room
					// name.
					string roomName 	= ( resultData_ ["data"] ["room_name"] == null ) ? "null": resultData_ ["data"] ["room_name"].ToString();
					// make_rm is cast to MEMBERTYPE below, so 1 makes this client HOST and 0 makes
					// it CHILD.
					int makeRoom 		= ( resultData_ ["data"] ["make_rm"] == null ) ? 0       : int.Parse(resultData_ ["data"] ["make_rm"].ToString());
					
					
					//自分の情報をセット
					TCGCommon.connectData = new BattleData.CONNECTDATA( (long)(int)TCGCommon.connectData.GetGame_Id (true),
					                       							   gameId,
					                       							   roomName,
					                       							   TCGCommon.connectData.GetCountryID(),
					                                                   TCGCommon.connectData.GetIsTutorial());
                    
					//自分のタイプをセット(同期してる)
					SetMemberType((MEMBERTYPE)makeRoom);
				}
				else
				{
					print("error matching_entry");
					SetPhotonType(PHOTONTYPE.IN_EXIT_END_PHOTON);
				}
				break;
			case ConnectStatus.ERROR:
				UnityEngine.Debug.Log("Error");
				SetPhotonType(PHOTONTYPE.IN_EXIT_END_PHOTON);
				container.errorScene = null;
				break;
		}
	}
	
	// ゲーム開始(リクエスト)
	public void MATCHING_SUCCESS ( ConnectStatus stat, ref ConnectContainer container) 
	{
		switch (stat) 
		{
			case ConnectStatus.INIT:
				//ゲームコードを取得
				long roomId = TCGCommon.connectData.GetRoomID ();
				
				UnityEngine.Debug.Log("MATCHING_SUCCESS::ROOM_ID::" + roomId);
				
				// Sends the room id as gid and the room name as rn.
				container.post.Add ("gid",roomId.ToString());
				container.post.Add ("rn", TCGCommon.connectData.GetRoomName ());
				break;
			case ConnectStatus.VALIDATE:
				break;
			case ConnectStatus.FINISH:
				string resultText_ = container.text;
				UnityEngine.Debug.Log("MATCHING_SUCCESS:" + resultText_);
				JsonData resultData_ = JsonMapper.ToObject (resultText_);
				
				if (resultData_ ["response_code"].ToString() == "1" && 
				    resultData_ ["status"].ToString() == "ok" &&
				    resultData_.Contains ("data") &&
				    resultData_ ["data"] != null &&
				    resultData_ ["data"].Count != 0) {
					
					resultText_ = JsonMapper.ToJson (resultData_ ["data"]);
					
					// m_gameData新規作成
					BattleData.GAMEDATA m_gameData;
					m_gameData = new BattleData.GAMEDATA();

					//受信データをセット
					long 		id 	   = long.Parse((resultData_ ["data"] ["gid"] ).ToString() );
					int			tp	   = int .Parse((resultData_ ["data"] ["tp"]  ).ToString() );
					long		mid1   = long.Parse((resultData_ ["data"] ["mid1"]).ToString() );
					long 		mid2   = long.Parse((resultData_ ["data"] ["mid2"]).ToString() );
					int			first  = int .Parse((resultData_ ["data"] ["fst"] ).ToString() );
					// ev_type and ev_mes are optional. Without them the event type is 0 and both
					// messages stay empty.
					int			event_= ( resultData_["data"].Contains( "ev_type" ) ) ? int.Parse((resultData_ ["data"] ["ev_type"]).ToString() )  : 0;
					string[]	evMes =	{ string.Empty,string.Empty };
					int			anaMesCnt = ( resultData_["data"].Contains( "ev_mes" ) ) ? resultData_ ["data"] ["ev_mes"].Count : 0;
					// The first ev_mes entry becomes the event dialog text and the second the
					// event message. For example, ["A","B"] gives dialog A and message B.
					for( var i = 0 ; i < anaMesCnt ; i++ )
					{
						evMes[i]  = resultData_ ["data"] ["ev_mes"] [i].ToString();
					}

					m_gameData.SetGID(id);
					m_gameData.SetTP (tp);
					m_gameData.SetMID01(mid1);
					m_gameData.SetMID02(mid2);
					m_gameData.SetFst(first);
					// Matched games leave BGM and background at MAX, while MATHINGE_COM sets fixed
					// ones for computer battles.
					m_gameData.SetMainBgm(SoundConfig.BGM_Type.MAX);
					m_gameData.SetMainBg (TCGCommon.BATTLEBG_ID.MAX);
					
					//ゲームデータをセットする
					m_gameData.SetEventType( event_ );
					m_gameData.SetEventDialogMes( evMes[0] );
					m_gameData.SetEventMes( evMes[1] );
					TCGCommon.connectData.SetGameData (m_gameData);
				}else
				{
					SetPhotonType(PHOTONTYPE.IN_EXIT_END_PHOTON);
				}
				break;
			case ConnectStatus.ERROR:
				UnityEngine.Debug.Log("Error");
				SetPhotonType(PHOTONTYPE.IN_EXIT_END_CONNECT);
				container.errorScene = null;
				break;
		}
	}
	// ゲーム開始(ゲームルーム)
	public void MATCHING_ROOM ( ConnectStatus stat, ref ConnectContainer container) 
	{
		switch (stat) 
		{
			case ConnectStatus.INIT:
				//新規作成したゲームコードを取得
				string roomName = TCGCommon.connectData.GetRoomName();
				long dlMID01 = TCGCommon.connectData.GetMID01();
				long dlMID02 = TCGCommon.connectData.GetMID02();
				
				UnityEngine.Debug.Log("MATCHING_ROOM::ROOM_NAME::" + roomName);
				UnityEngine.Debug.Log("MATCHING_ROOM::MID_01::" + dlMID01);
				UnityEngine.Debug.Log("MATCHING_ROOM::MID_02::" + dlMID02);
				
				// Sends the room name and both player ids. Unlike MATCHING_SUCCESS, this reply is
				// not read for ev_type or ev_mes.
				container.post.Add ("rn", roomName);
				container.post.Add ("mid1", dlMID01.ToString());
				container.post.Add ("mid2", dlMID02.ToString());
				break;
			case ConnectStatus.VALIDATE:
				break;
			case ConnectStatus.FINISH:
				string resultText_ = container.text;
				
				UnityEngine.Debug.Log("MATCHING_ROOM:" + resultText_);
				JsonData resultData_ = JsonMapper.ToObject (resultText_);
				
				if (resultData_ ["response_code"].ToString() == "1" && 
				    resultData_ ["status"].ToString() == "ok" &&
				    resultData_.Contains ("data") &&
				    resultData_ ["data"] != null &&
				    resultData_ ["data"].Count != 0) {
					
					resultText_ = JsonMapper.ToJson (resultData_ ["data"]);
					
					// m_gameData新規作成
					BattleData.GAMEDATA m_gameData;
					m_gameData = new BattleData.GAMEDATA();
					
					//受信データをセット
					long 		id 		= long.Parse((resultData_ ["data"] ["gid"]    ).ToString() );
					int			tp	   	= int .Parse((resultData_ ["data"] ["tp"]     ).ToString() );
					long 		mid1 	= long.Parse((resultData_ ["data"] ["mid1"]  	).ToString() );
					long 		mid2 	= long.Parse((resultData_ ["data"] ["mid2"]  	).ToString() );
					int			first 	= int .Parse((resultData_ ["data"] ["fst"]    ).ToString() );
					
					m_gameData.SetGID(id);
					m_gameData.SetTP (tp);
					m_gameData.SetMID01(mid1);
					m_gameData.SetMID02(mid2);
					m_gameData.SetFst(first);
					m_gameData.SetMainBgm (SoundConfig.BGM_Type.MAX);
					m_gameData.SetMainBg (TCGCommon.BATTLEBG_ID.MAX);
					
					//ゲームデータをセットする
					TCGCommon.connectData.SetGameData (m_gameData);
				}else
				{
					SetPhotonType(PHOTONTYPE.IN_EXIT_END_PHOTON);
				}
				break;
			case ConnectStatus.ERROR:
				UnityEngine.Debug.Log("Error");
				SetPhotonType(PHOTONTYPE.IN_EXIT_END_CONNECT);
				container.errorScene = null;
				break;
		}
	}

	// ゲーム開始(コンピュータ)
	public void MATHINGE_COM ( ConnectStatus stat, ref ConnectContainer container) 
	{
		switch (stat) 
		{
			case ConnectStatus.INIT:
                DebugIsText(">>>>>>>> BATTLE_MATCHING_COM_INIT");
                int battleMode = UserConfig.GetBattleSettingMode();
                // Story mode sends country, chapter and section from StoryGlobal, with the country
                // id lowered by one; for example, selected country 3 is sent as 2.
                if (battleMode == 2)
                {
                    UnityEngine.Debug.Log("StoryGlobal.selectedCountryId: " + StoryGlobal.selectedCountryId);
                    UnityEngine.Debug.Log("StoryGlobal.selectedChapterId: " + StoryGlobal.selectedChapterId);
                    UnityEngine.Debug.Log("StoryGlobal.selectedSectionId: " + StoryGlobal.selectedSectionId);
                    container.post.Add("countryId", (StoryGlobal.selectedCountryId - 1).ToString());
                    container.post.Add("chapterId", StoryGlobal.selectedChapterId.ToString());
                    container.post.Add("sectionId", StoryGlobal.selectedSectionId.ToString());
                }
                else
                {
				    int     enemyID = (int)TCGCommon.connectData.GetCountryID();
				    // com_tp is 1 for a normal computer battle and 2 for a tutorial.
				    int  connectTp  = ( TCGCommon.connectData.GetIsTutorial() == false ) ? 1 : 2;
				    UnityEngine.Debug.Log("MATHINGE_COM::cid_::" + enemyID.ToString());
				    UnityEngine.Debug.Log("MATHINGE_COM::com_tp::" + connectTp.ToString());
				    container.post.Add ("cid", enemyID.ToString());
				    container.post.Add ("com_tp", connectTp.ToString()); //通常構成 1 or チュートリアル構成 2
                }
				break;
			case ConnectStatus.VALIDATE:
				break;
			case ConnectStatus.FINISH:
				string resultText_ = container.text;
				DebugIsText(">>>>>>>> BATTLE_MATCHING_COM_FINISH::RES::" + resultText_);
				UnityEngine.Debug.Log("MATHINGE_COM:" + resultText_);
				JsonData resultData_ = JsonMapper.ToObject (resultText_);
				
				if (resultData_ ["response_code"].ToString() == "1" && 
				    resultData_ ["status"].ToString() == "ok" &&
				    resultData_.Contains ("data") &&
				    resultData_ ["data"] != null &&
				    resultData_ ["data"].Count != 0) {
					
					resultText_ = JsonMapper.ToJson (resultData_ ["data"]);
					
					// m_gameData新規作成
					BattleData.GAMEDATA m_gameData;
					m_gameData = new BattleData.GAMEDATA();
					
					//受信データをセット
					long 		id 		= long.Parse(resultData_ ["data"] ["gid"].ToString() );
					int			tp	    = int .Parse(resultData_ ["data"] ["tp"].ToString() );
					long		mid1	= long.Parse(resultData_ ["data"] ["mid1"].ToString() );
					long 		mid2	= long.Parse(resultData_ ["data"] ["mid2"].ToString() );
					int			first	= int .Parse(resultData_ ["data"] ["fst"].ToString() );
					
					m_gameData.SetGID(id);
					m_gameData.SetTP (tp);
					m_gameData.SetMID01(mid1);
					m_gameData.SetMID02(mid2);
					m_gameData.SetFst(first);
					// Computer battles get the practice intro BGM and the MAP_3 background.
					m_gameData.SetMainBgm (SoundConfig.BGM_Type.BGM_PRACTICE_INTRO);
					m_gameData.SetMainBg (TCGCommon.BATTLEBG_ID.MAP_3);
					
					//ゲームデータをセットする
					TCGCommon.connectData.SetGameData (m_gameData);
					DebugIsText("\nBATTLE_MATCHING_COM_FINISH::POST.isDone::" + post.isDone + "::post.con.errorType::" + post.con.errorType);
				}else
				{
					// A bad reply takes the server exit path.
					SetPhotonType(PHOTONTYPE.IN_EXIT_END_CONNECT);
				}
				break;
			case ConnectStatus.ERROR:
				UnityEngine.Debug.Log("Error");
				container.errorScene = null;
				break;
		}
	}
	
	// キャンセルかゲームキャンセルかどちらでもない退出
	public void MATCHING_NG ( ConnectStatus stat, ref ConnectContainer container) 
	{
		switch (stat) 
		{
			case ConnectStatus.INIT:
				//ゲームコードを取得
				long roomId = TCGCommon.connectData.GetRoomID ();
				
				UnityEngine.Debug.Log("MATCHING_NG::ROOM_ID::" + roomId);
				
				// Same gid and rn fields as MATCHING_SUCCESS.
				container.post.Add ("gid",roomId.ToString());
				container.post.Add ("rn", TCGCommon.connectData.GetRoomName ());
				break;
			case ConnectStatus.VALIDATE:
				break;
			case ConnectStatus.FINISH:
				string resultText_ = container.text;
				UnityEngine.Debug.Log("MATCHING_NG:" + resultText_);
				JsonData resultData_ = JsonMapper.ToObject (resultText_);
				
				if (resultData_ ["response_code"].ToString() == "1" && 
				    resultData_ ["status"].ToString() == "ok" &&
				    resultData_.Contains ("data") &&
				    resultData_ ["data"] != null &&
				    resultData_ ["data"].Count != 0) {
					
					// Only the reply's status is checked; nothing from the data is stored.
					resultText_ = JsonMapper.ToJson (resultData_ ["data"]);
					
				}else
				{
					SetPhotonType(PHOTONTYPE.IN_EXIT_END_CONNECT);
				}
				break;
			case ConnectStatus.ERROR:
				UnityEngine.Debug.Log("Error");
				SetPhotonType(PHOTONTYPE.IN_EXIT_END_CONNECT);
				container.errorScene = null;
				break;
		}
	}
	// ゲームキャンセル
	public void MATCHING_CANCEL ( ConnectStatus stat, ref ConnectContainer container) 
	{
		switch (stat) 
		{
			// This request sends no fields of its own.
			case ConnectStatus.INIT:
				break;
			case ConnectStatus.VALIDATE:
				break;
			case ConnectStatus.FINISH:
				string resultText_ = container.text;
				UnityEngine.Debug.Log("MATCHING_CANCEL:" + resultText_);
				JsonData resultData_ = JsonMapper.ToObject (resultText_);
				
				if (resultData_ ["response_code"].ToString() == "1" && 
				    resultData_ ["status"].ToString() == "ok" &&
				    resultData_.Contains ("data") &&
				    resultData_ ["data"] != null &&
				    resultData_ ["data"].Count != 0) {
					
					resultText_ = JsonMapper.ToJson (resultData_ ["data"]);
				}else
				{
					SetPhotonType(PHOTONTYPE.IN_EXIT_END_CONNECT);
				}
				break;
			case ConnectStatus.ERROR:
				UnityEngine.Debug.Log("Error");
				SetPhotonType(PHOTONTYPE.IN_EXIT_END_CONNECT);
				container.errorScene = null;
				break;
		}
	}

	//デバックリセットルーム
	public void DEBUG_RESET_ROOM( ConnectStatus stat, ref ConnectContainer container )
	{
		switch (stat) 
		{
			case ConnectStatus.INIT:
				break;
			case ConnectStatus.VALIDATE:
				break;
			case ConnectStatus.FINISH:
				string resultText_ = container.text;
				// Only logs the reply; an error takes the server exit path.
				UnityEngine.Debug.Log("DEBUG_RESET_ROOM:" + resultText_);
				break;
			case ConnectStatus.ERROR:
				resultText_ = container.text;
				UnityEngine.Debug.Log("Error DEBUG_RESET_ROOM:" + resultText_);
				SetPhotonType(PHOTONTYPE.IN_EXIT_END_CONNECT);
				container.errorScene = null;
				break;
		}
	}
	
	// マッチングラベルを設定する
	private void SetMatchingLbl()
	{
		// Builds the label in this order: the state's default text, then a tutorial or story
		// override, then the timeout text, then the event dialog message, which takes over in the
		// two event states.
		var type = GetPhotonType ();

		string text = connectTextDic [type];



		// Tutorial text replaces the default while the tutorial is unfinished. Story text applies
		// only after the tutorial and only in battle setting mode 2.
		if (!TutorialControl.isCompleteTutorial())
		{
			if (tutorialConnectTextDic.ContainsKey (type)) {
				text = tutorialConnectTextDic [type];
			}
		}
		else
		{
			if (UserConfig.GetBattleSettingMode() == 2)
			{
				if (storyConnectTextDic.ContainsKey (type)) {
					text = storyConnectTextDic [type];
				}
			}
		}

		if( GetLimitEndF() == true )
			text = "接続がタイムアウトしました";
		
		if( GetPhotonType() == PHOTONTYPE.IN_START_EVENT_MATCHING || GetPhotonType() == PHOTONTYPE.WAIT_START_EVENT_MATCHING )
		{
			string evText = TCGCommon.connectData.GetGameData().GetEventDialogMes();
			if( text.Equals (evText) == false )
				text = evText;
		}
		
		LblMatching.text = text;
	}
	
	// マッチング開始ができるかどうかをセットする
	public void SetEnemyWait(bool waitF)
	{
		enemyWaitF   = waitF;
	}

	//自分のタイプをセットする
	public void SetMemberType( MEMBERTYPE type_ )
	{
		memberType = type_;
	}

	//イベントに備えてルームBG生成
	private void SetRoomBG()
	{
		// Loads the prefab from Resources and parents the copy under root3DObj. SetParent keeps
		// the world position by default, so the prefab's local position and scale are copied back
		// afterwards.
		GameObject obj = Resources.Load ("Prefabs/SceneRoom/RoomMathing_BG")as GameObject;
		roomBG 		   = GameObject.Instantiate<GameObject> (obj).GetComponent<RoomMathing_BG>();
		//親の指定
		roomBG.transform.SetParent( this.root3DObj.transform );
		roomBG.transform.localPosition =  obj.transform.localPosition;
		roomBG.transform.localScale	   =  obj.transform.localScale;
		//デフォルトはこれにすることで、
		roomBG.SwitchCor ( RoomMathing_BG.MAINSTATE.CHANGE_COLOR , RoomMathing_BG.COLORSTATE.BLUE );
	}

	private void SetPnlEvent( string pnlName_ )
	{
		GameObject obj = Resources.Load ("Prefabs/SceneRoom/" + pnlName_)as GameObject;
		// Parented beside this panel under the same parent. Init receives this panel, both
		// backgrounds and the event message, then the panel's coroutine starts in its IN state.
		pnlEvent 	   = GameObject.Instantiate<GameObject> (obj).GetComponent<PnlEventMathing>();
		//親の指定
		pnlEvent.transform.SetParent( this.transform.parent );
		pnlEvent.transform.localPosition =  obj.transform.localPosition;
		pnlEvent.transform.localScale	 =  obj.transform.localScale;
		//デフォルトはこれにすることで、
		pnlEvent.Init( GetPnlRoom() , GetPnlRoomBg(), GetRoomBG(),TCGCommon.connectData.GetGameData().GetEventMes() );
		pnlEvent.SwitchCor( PnlEventMathing.MAINSTATE.IN );
	}

	private void SetPnlRoomBg( string pnlName_ )
	{
		GameObject obj = Resources.Load ("Prefabs/SceneRoom/" + pnlName_)as GameObject;
		// Same pattern as SetRoomBG, under rootBgObj.
		pnlRoomBg 	   = GameObject.Instantiate<GameObject> (obj).GetComponent<PnlRoomMathing_BG>();
		//親の指定
		pnlRoomBg.transform.SetParent( this.rootBgObj.transform );
		pnlRoomBg.transform.localPosition =  obj.transform.localPosition;
		pnlRoomBg.transform.localScale	  =  obj.transform.localScale;
		//デフォルトはこれにすることで、
		pnlRoomBg.SwitchCor ( PnlRoomMathing_BG.MAINSTATE.CHANGE_COLOR , PnlRoomMathing_BG.COLORSTATE.BLUE );
	}

	
	//遊ぶ相手を待つ受付中状態かどうか
	private bool GetEnemyWait()
	{
		return enemyWaitF;
	}

	//自分のタイプを取得する
	private MEMBERTYPE GetMemberType()
	{
		return memberType;
	}

	//親かどうか(フォトン)
	private bool GetPhotonHost()
	{
		// The Photon side of "host": the room's master client.
		return PhotonNetwork.isMasterClient;
	}

	//親かどうか(Connect)
	private bool GetConnectHost()
	{
		// The server side of "host", set from MATCHING_ENTRY's make_rm or from In_Start_Matching's
		// MID comparison. It can differ from the Photon master client.
		return ( GetMemberType() == MEMBERTYPE.HOST );
	}
	
	//自分自身を取得する
	private  PnlRoomMathing GetPnlRoom()
	{
		return GetComponent< PnlRoomMathing >();
	}

	//自分自身のBGを取得する
	private  RoomMathing_BG GetRoomBG()
	{
		// Builds the background on first use if In_Init has not done so yet.
		if(roomBG == null)
			SetRoomBG();
		
		return roomBG;
	}

	//イベント取得する
	private  PnlEventMathing GetPnlEvent()
	{
		// Wait_Start_Event_Mathing polls through this, so a missing panel is created here instead
		// of failing.
		if(pnlEvent == null)
			SetPnlEvent("PnlEventMathing");
		
		return pnlEvent;
	}

	//自分自身のBG左取得する
	private  PnlRoomMathing_BG GetPnlRoomBg()
	{
		if(pnlRoomBg == null)
			SetPnlRoomBg("PnlRoomMathing_BG");
		
		return pnlRoomBg;
	}

	// ボタンのON処理
	public void OnClickCancel()
	{
		// Ignored unless the button is showing for this client, which isCancelButtonF limits to
		// the master client waiting in WAIT_ENEMY.
		if (GetPhotonHost() && isCancelButtonF()) 
		{

			//ゲームキャンセルステータスにしてキャンセルコネクトにいく
			SetPhotonType (PHOTONTYPE.IN_EXIT_CANCEL_CONNECT);
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.CANCEL,false);
		}
	}

	//ボタンの状態を設定する
	private void SetButtonType( BUTTONTYPE type_ )
	{
		buttonType 		 			  = type_;
	}

	//ボタンの状態を取得する
	private BUTTONTYPE GetButtonType()
	{
		return buttonType 	;
	}

	//ボタン表示切り替え
	private void SwitchButton()
	{
		// Works out the wanted button state and starts a fade only when it differs from the stored
		// one. The stored type changes first, so a fade still running sees the opposite type and
		// stops.
		var type = GetButtonType();

		if (isCancelButtonF())
		{
			type = BUTTONTYPE.IN;
		}
		else if (!isCancelButtonF())
		{
			type = BUTTONTYPE.OUT;
		}

		if( GetButtonType() != type )
		{
			switch( type )
			{
			case  BUTTONTYPE.IN:
				SetButtonType( type );
				StartCoroutine( Button_In() );
				break;
			case  BUTTONTYPE.OUT:
				SetButtonType( type );
				StartCoroutine( Button_Out() );
				break;
			}
		}
	}

	//ボタンイン
	private IEnumerator Button_In()
	{
		// Alpha rises linearly over 0.2 seconds of realtime; for example, 0.1 seconds in gives
		// 0.5. It stops at rate 1 or as soon as the button is switched OUT.
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;

		while( true )
		{
			var rate_ = (Time.realtimeSinceStartup - startTime_) / limitTime_;
			SprBtnCancel.alpha = rate_;
			if (GetButtonType () == BUTTONTYPE.OUT) 
			{
				break;
			}
			if( rate_	>= 1.0f)
			{
				break;
			}
			yield return null;
		}
		yield break;

	}
	
	//ボタンアウト
	private IEnumerator Button_Out()
	{
		// Mirror of Button_In: alpha falls from 1 over 0.2 seconds and stops early if the button
		// is switched IN.
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		
		while( true )
		{
			var rate_ = (Time.realtimeSinceStartup - startTime_) / limitTime_;
			SprBtnCancel.alpha = 1.0f - rate_;
			if (GetButtonType () == BUTTONTYPE.IN) 
			{
				break;
			}
			if( rate_	>= 1.0f)
			{
				break;
			}
			yield return null;
		}
		yield break;
	}

	//ボタンの表示非表示ステータス
	private bool isCancelButtonF()
	{
		// Practice and tutorial modes never show the button. Other modes show it only in
		// WAIT_ENEMY and only on the Photon master client.
		bool isCancel_ = false;
		//ボタンの表示非表示ステータスを判定
		switch( gameID )
		{
		case TCGCommon.GAMETYPE.PRACTICE:
		case TCGCommon.GAMETYPE.TUTORIAL_01:
		case TCGCommon.GAMETYPE.TUTORIAL_02:
		case TCGCommon.GAMETYPE.TUTORIAL_03:
		case TCGCommon.GAMETYPE.TUTORIAL_04:
		case TCGCommon.GAMETYPE.TUTORIAL_05:
		case TCGCommon.GAMETYPE.DEBUG_QUARATOR_PRACTICE:
		case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_RPACTICE:
			break;
		default:
			PHOTONTYPE type_ = GetPhotonType();
			switch( type_ )
			{
			case  PHOTONTYPE.WAIT_ENEMY:
				if( GetPhotonHost() == true )
				{
					isCancel_ = true;
				}
				break;
			}
			break;
		}
		return isCancel_;
	}

	// ---------------------------------------------------------------------
	//   フォトンの同期処理
	// ---------------------------------------------------------------------
	//<同期処理>
	private void OnConnectedToMaster()
	{
		// PUN calls the On methods below by name. Reaching the master server joins the lobby and
		// raises the IN_LOBBY_PHOTON flag.
		UnityEngine.Debug.Log("OnConnectedToMaster");
		PhotonNetwork.JoinLobby ();
		SetPhotonF(PHOTONTYPE.IN_LOBBY_PHOTON,true);
	}
	
	//<同期処理>
	private void OnJoinedLobby()
	{
		UnityEngine.Debug.Log("OnJoinedLobby");
		// Raises the flag that Wait_Lobby(true) polls.
		SetPhotonF(PHOTONTYPE.WAIT_LOBBY_PHOTON,true);
	}

	//<同期処理>
	private void OnCreatedRoom()
	{
		print ("OnCreatedRoom");
		// Raises the flag that Wait_Create_Room polls.
		SetPhotonF(PHOTONTYPE.WAIT_CREATE_ROOM_PHOTON,true);
	}

	//<同期処理>
	private void OnPhotonCreateRoomFailed (object[] codeAndMsg)
	{
		print ("OnPhotonCreateRoomFailed");
		// codeAndMsg holds the error code at index 0 and the message at index 1. Both are only
		// logged before the switch to the join path.
		int code_ 	  = Convert.ToInt32 (codeAndMsg [0]);
		string mes_ = Convert.ToString (codeAndMsg [1]);
		print ("OnPhotonCreateRoomFailed:"+ code_);
		print ("OnPhotonCreateRoomFailed:"+ mes_);
		SetPhotonType(PHOTONTYPE.FAILED_CREATE_ROOM_PHOTON);
	}

	//<同期処理>
	private void OnJoinedRoom()
	{
		print ("OnJoinedRoom");
		// Raises the flag that Wait_Join_Room polls.
		SetPhotonF(PHOTONTYPE.WAIT_JOIN_ROOM_PHOTON,true);
	}

	//<同期処理>
	private void OnPhotonJoinRoomFailed (object[] codeAndMsg)
	{
		print ("OnPhotonJoinRoomFailed");
		int code_ 	  = Convert.ToInt32 (codeAndMsg [0]);
		string mes_ = Convert.ToString (codeAndMsg [1]);
		print ("errorJoinRoomFailedCode:"+ code_ );
		print ("errorJoinRoomFailedCode:"+ mes_ );
		// A failed join ends at the Photon exit.
		SetPhotonType(PHOTONTYPE.IN_EXIT_END_PHOTON);
	}

	//<同期処理>
	private void OnLeftRoom()
	{
	}

	//<同期処理>
	private void OnLeftLobby()
	{
		print ("OnLeftLobby");
	}

	//<同期処理>
	private void OnPhotonPlayerDisconnected (PhotonPlayer player)
	{
		print ("OnPhotonPlayerDisconnected");
	}

	//<同期処理>
	public void OnDisconnectedFromPhoton()
	{
	}
	
	//<同期処理>
	public void OnFailedToConnectToPhoton(object parameters)
	{
		Debug.Log("OnFailedToConnectToPhoton. StatusCode: " + parameters + " ServerAddress: " + PhotonNetwork.networkingPeer.ServerAddress);
		// GetError reads this flag in the lobby states, together with PeerCreated.
		SetPhotonF(PHOTONTYPE.FAILED_LOBBY_PHOTON,true);
	}

	//同時接続接続数オーバー
	private void OnPhotonMaxCccuReached()
	{
		//例外処理としてキャンセル確認未同期だけ送る
		SetPhotonType(PHOTONTYPE.IN_EXIT_CANCEL_CONNECT);

	}
}
