/*
 * A coroutine that ends at once when UserConfig.deviceToken is empty and otherwise only logs the
 * token.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// プッシュ通知のデバイストークン(UserConfig.deviceToken)をサーバーへ送る.
/// プッシュ通知の仕組みはここには無く、トークンが無いので送るものは無い.
/// </summary>
public class DeviceToken : MonoBehaviour
{
	public IEnumerator PostDeviceToken()
	{
		if (string.IsNullOrEmpty(UserConfig.deviceToken)) {
			yield break;
		}
		Debug.Log("DeviceToken: " + UserConfig.deviceToken);
	}
}
