using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps the login session alive while it runs: on the "Singleton" object, started after login
/// and stopped on the title and error screens. Each interval it posts the player data request,
/// whose reply renews the session id (UserConfig) or, on a timeout, sends Connect to the error
/// scene.
/// </summary>
public class SessionCheck : MonoBehaviour
{
	public float interval = 300f;

	private bool isCheck = false;
	private float elapsed = 0f;

	public void StartSessionCheck()
	{
		isCheck = true;
		elapsed = 0f;
	}

	public void StopSessionCheck()
	{
		isCheck = false;
	}

	void Update()
	{
		if (!isCheck) return;
		elapsed += Time.deltaTime;
		if (elapsed < interval) return;
		elapsed = 0f;
		StartCoroutine(Check());
	}

	private IEnumerator Check()
	{
		yield return new Connect.WaitForPost(ConnectConfig.ApiType.GET_PLAYER_DATA, Connect.ResultType.JSON, true, false);
	}
}
