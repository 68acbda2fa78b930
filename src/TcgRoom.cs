/*
 * Debug room screen: one device creates a fixed-name room and another joins it. A Ready and
 * approval exchange over RPCs reveals the Go button, whose start RPC loads the battle scene on
 * every client. The label text follows the description array, and the static offline and connect
 * flags keep their values across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TcgRoom : MonoBehaviour {

    [SerializeField]
    private GameObject Ready;

    [SerializeField]
    private GameObject Go;

    [SerializeField]
    private UILabel Description;

    public static bool offline = false;

    public static bool connect = true;

    [SerializeField]
    private PhotonView myPhotonView;

    private RoomOptions roomOptions;

    private bool conect = false;

    /// <summary>
    /// Status texts: 1 to 4 describe the creating side and 5 to 7 the joining side, though Update
    /// shows index 1 on any client once it is in a room.
    /// </summary>
    private string[] description = new string[] {
        "部屋を作成してください",
        "部屋を作成しました\n参加者を作成してください",
        "部屋を作成しました\n参加者が現れました",
        "部屋を作成しました\n参加者が承認を求めています\nReadyをタップして\n承認してください",
        "部屋を作成しました\n参加を承認しました\nゲームを開始してください",
        "部屋に参加しました\nReadyをタップし\n承認を求めてください",
        "部屋に参加しました\n承認を求めました\nマスターの対応をお持ちください",
        "部屋に参加しました\n承認されました\nゲームが開始されます\nそのままお待ちください",
    };

    // Use this for initialization
    void Start()
    {
        roomOptions = new RoomOptions();

        // Connects only from the fresh, never-connected peer state, so returning to this scene
        // while still connected doesn't start a second connection.
        if (PhotonNetwork.connectionStateDetailed == PeerState.PeerCreated)
        {
            PhotonNetwork.ConnectUsingSettings("0.1");
        }
        conect = false;
        textUpdate(description[0]);
    }

    // Update is called once per frame
    void Update()
    {
        // Ready's active state doubles as a once-only guard, so the text switches to index 1 only
        // on the first frame in a room.
        if (PhotonNetwork.inRoom && !Ready.GetActive())
        {
            Ready.SetActive(true);
            textUpdate(description[1]);
        }
    }

    private void OnPhotonPlayerConnected()
    {
        textUpdate(description[2]);
    }

    public void OnClickCreatRoom()
    {
        if (!PhotonNetwork.inRoom)
        {
            roomOptions.isOpen = true;
            roomOptions.isVisible = true;
            roomOptions.maxPlayers = 4;
            roomOptions.cleanupCacheOnLeave = true;
            // Fixed room name for up to four players; the join button uses the same name.
            PhotonNetwork.CreateRoom("epics_DEBUG", roomOptions, TypedLobby.Default);
            Debug.Log(PhotonNetwork.connectionStateDetailed.ToString());
        }
    }

    public void OnClickJoinRoom()
    {
        if (!PhotonNetwork.inRoom)
        {
            // Joins the fixed-name room, creating it with roomOptions if it doesn't exist yet.
            PhotonNetwork.JoinOrCreateRoom("epics_DEBUG", roomOptions, null);
            textUpdate(description[5]);
        }
    }

    public void OnClickReady()
    {
        // A non-master asks for approval; when the RPC arrives at the master, conect turns true
        // there and text 3 is shown.
        if (!PhotonNetwork.isMasterClient)
        {
            textUpdate(description[6]);
            myPhotonView.RPC("ChangeConectRPC", PhotonTargets.Others);
        }

        // Once approval is pending, the next Ready tap tells the other side it is approved and
        // reveals Go; Go's active state keeps this from repeating.
        if (conect && !Go.GetActive())
        {
            myPhotonView.RPC("messegeRPC", PhotonTargets.Others);
            textUpdate(description[4]);

            Go.SetActive(true);
        }
    }

    public void OnClickStart()
    {
        // All includes the sender, so every client loads the battle scene together.
        myPhotonView.RPC("GameStartRPC", PhotonTargets.All);
    }

    public void OnClickTest()
    {
        // Sets the same state that ChangeConectRPC would, without needing a second device.
        conect = true;
        textUpdate(description[3]);
    }

    public void OnClickOffLine()
    {
        offline = true;

        SceneManager.LoadScene("BattleMain_test");
    }

    public void OnClickMoveDebug()
    {
        offline = true;
        connect = false;

        // Leaves the room and disconnects before loading the scene, with offline set to true and
        // connect to false.
        PhotonNetwork.LeaveRoom();
        PhotonNetwork.Disconnect();

        SceneManager.LoadScene("BattleMain");
    }

    public void OnClickBackMenu()
    {
        if (PhotonNetwork.inRoom)
        {
            PhotonNetwork.LeaveRoom();
        }

        PhotonNetwork.Disconnect();

        LoadTransition.Load("Menu", 0.2f);
    }

    private void textUpdate(string text)
    {
        Description.text = text;
    }

    [PunRPC]
    private void messegeRPC()
    {
        textUpdate(description[7]);
    }

    [PunRPC]
    private void GameStartRPC()
    {
        SceneManager.LoadScene("BattleMain_test");
    }

    [PunRPC]
    private void ChangeConectRPC()
    {
        conect = true;
        textUpdate(description[3]);
    }

    private void OnJoinedRoom()
    {
        Debug.Log("join room:" + PhotonNetwork.room.name);
    }

    private void OnCreatedRoom()
    {
        Debug.Log("create room:" + PhotonNetwork.room.name);
    }

    public void OnDisconnectedFromPhoton()
    {
        Debug.Log("Disconnected from Photon.");
    }

    public void OnFailedToConnectToPhoton(object parameters)
    {
        Debug.Log("OnFailedToConnectToPhoton. StatusCode: " + parameters + " ServerAddress: " + PhotonNetwork.networkingPeer.ServerAddress);
    }
}
