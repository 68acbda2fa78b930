/*
 * Shows an error screen chosen by the response code that the last connection left in
 * ConnectConfig, then moves the player on when the button is tapped. Start first stops the session
 * check, resets the tap effect parent, leaves Photon if it is joined, joining or in the lobby, and
 * deletes the stored room match values. It then enables the message object for the code, sets the
 * button caption, ends both loading panels, resets the download error and clears the button lock
 * flag. onClickLogin reads the same code again, so the tap acts on whatever code is set at that
 * moment.
 */
using UnityEngine;
using System.Collections;

public class ErrorControl : AppBaseControl
{
    [SerializeField]
    private GameObject errorText;           // エラー表示テキスト

    [SerializeField]
    private GameObject timeoutText;         // タイムアウト表示テキスト

    [SerializeField]
    private UILabel lblMaintenanceText;     // メンテナンス表示テキスト

    [SerializeField]
    private GameObject versionUpText;       // バージョンアップ表示テキスト

    [SerializeField]
    private GameObject accountBan;          // アカウントBAN表示テキスト

    [SerializeField]
    private GameObject btnObj;              // タイトルボタン

    [SerializeField]
    private UILabel lblBtnText;             // ボタン表示テキスト

    public override void Awake()
    {
        Debug.Log("*** ErrorControl.Awake()");

        base.Awake();
    }

    IEnumerator Start()
    {
        Debug.Log("*** ErrorControl.Start()");

        // 初期化.
        init();

        // セッションチェック停止.
        GetSessionCheck().StopSessionCheck();

        //画面タップエフェクト表示管理処理(親情報の初期化)
        TapScreenEffectManager tapEffect = GetTapEffectManager();
        tapEffect.SetScreenTapEffectParent();

        // 一時的対応！Photon解除
        if (PhotonNetwork.connectionStateDetailed == PeerState.Joined
            || PhotonNetwork.connectionStateDetailed == PeerState.JoinedLobby
            || PhotonNetwork.connectionStateDetailed == PeerState.Joining)
        {
            // Disconnects only in these three states; any other connection state is left as it is.
            PhotonNetwork.Disconnect();
        }

        // All four stored room match values are deleted, so no match settings outlive the error.
        UserConfig.DeleteRoomMatchParentType();
        UserConfig.DeleteRoomMatchType();
        UserConfig.DeleteRoomMatchNo();
        UserConfig.DeleteRoomMatchName();


        // One message object is enabled per code; any code not listed here takes the default
        // branch and gets the same generic error as NG.
        switch (ConnectConfig.m_ResponseCode)
        {
            case Connect.RESPONSE_CODE.NG:

                // エラー表示
                errorText.SetActive(true);
                lblBtnText.text = "OK";

                break;

            case Connect.RESPONSE_CODE.SESSION_TIMEOUT:

                // タイムアウト表示
                timeoutText.SetActive(true);
                lblBtnText.text = "OK";

                break;

            case Connect.RESPONSE_CODE.MAINTENANCE:

                // メンテナンス表示
                lblMaintenanceText.gameObject.SetActive(true);
                // The maintenance label shows the comment text the server sent rather than a fixed
                // message.
                lblMaintenanceText.text = ConnectConfig.m_MaintComment;   // メンテナンスコメント

                lblBtnText.text = "OK";

                break;

            case Connect.RESPONSE_CODE.CLIENT_VERSION_UP:

                // バージョンアップ表示
                versionUpText.SetActive(true);
                // Only the version-up case changes the caption, matching the store branch in
                // onClickLogin.
                lblBtnText.text = "ストアへ";

                break;

            case Connect.RESPONSE_CODE.ACCOUNT_BAN:
                accountBan.SetActive(true);
                lblBtnText.text = "OK";
                break;

            default:

                // エラー表示
                errorText.SetActive(true);
                lblBtnText.text = "OK";

                break;
        }

        // ロード終了
        PnlLoadingShort.self.LoadEnd();
        // Both the short and the full loading panels are ended, whichever one was showing.
        PnlLoading.self.LoadEnd();

        // DLエラーリセット
        DownLoadManager.resetError();

        // ボタン操作停止フラグ
        GetBtnManager().SetUsedBtn(false);

        // The single yield only makes Start a coroutine; no work follows it.
        yield return null;
    }

    void OnDestroy()
    {
        Debug.Log("*** ErrorControl.OnDestroy()");

        // 破棄処理呼出.
        destroy();
    }

    // ログインボタンタップイベント
    public void onClickLogin()
    {
        // ACCOUNT_BAN has no case here, so like NG, SESSION_TIMEOUT and MAINTENANCE it loads the
        // Login scene through the default branch.
        switch (ConnectConfig.m_ResponseCode)
        {
            case Connect.RESPONSE_CODE.SESSION_TIMEOUT:
            case Connect.RESPONSE_CODE.NG:

                // Loginシーンへ遷移する
                LoadTransition.Load("Login", 0.2f, Color.black, null, null);

                break;
            case Connect.RESPONSE_CODE.MAINTENANCE:

                // Loginシーンへ遷移する
                LoadTransition.Load("Login", 0.2f, Color.black, null, null);

                break;
            case Connect.RESPONSE_CODE.CLIENT_VERSION_UP:

                // ストア遷移
                Platform.OpenBrowser(ConnectConfig.m_StoreUrl);

                break;

            default:

                LoadTransition.Load("Login", 0.2f, Color.black, null, null);

                break;
        }
    }
}
