/// <summary>
/// ConnctCallback に渡される通信の段階.
/// </summary>
public enum ConnectStatus
{
	INIT,		// 送信前: post, param, add_prm, sessionID を積む
	VALIDATE,	// 応答を受け取った: isError を立てるとエラー扱い
	FINISH,		// 成功: text または bytes が入っている
	ERROR,		// リトライを使い切ったエラー
	TIMEOUT,	// リトライを使い切ったタイムアウト
}
