using UnityEngine;

/// <summary>
/// 通信コンテナの共通部分: リトライ回数と待ち時間、エラーダイアログ、エラーシーン.
/// </summary>
public class ConnectContainerBase
{
	// 残りリトライ回数
	public int isRetry = 0;

	// 次の試行までの待ち時間(秒). 負になると次を始める
	public float delay = 0.0f;

	// 通信エラーでダイアログを出すか
	public bool isDispErrorDialog = false;

	// リトライを使い切ったときに遷移するシーン(空なら遷移しない)
	public string errorScene = null;

	public Color errorFadeColor = Color.white;

	public ConnctCallback connectCallback = null;

	// リトライ回数の上限(待ち時間の計算に使う)
	protected int retryMax = 4;

	/// <summary>
	/// 通信が途切れた表示を出す. 成功時の Connect.reachabilityOff で消える.
	/// </summary>
	protected void waveOn()
	{
		Connect.reachabilityOn();
	}

	/// <summary>
	/// 次の試行までの待ち時間: 1回目のリトライは1秒、以後1秒ずつ延ばす.
	/// </summary>
	protected void setNextDelay()
	{
		delay = retryMax - isRetry;
	}

	/// <summary>
	/// エラーシーンへ遷移. errorScene が空なら呼び出し側に任せる.
	/// </summary>
	public void gotoErrorScene()
	{
		if (string.IsNullOrEmpty(errorScene)) {
			return;
		}
		Connect.enterError = true;
		ErrorSceneManager.GotoErrorScene(errorScene, errorFadeColor, null);
	}

	/// <summary>
	/// 通信が戻ったときにリトライ回数を数え直す.
	/// </summary>
	public void resetRetry(int retry)
	{
		isRetry = retry;
		retryMax = retry;
		delay = 0.0f;
	}
}
