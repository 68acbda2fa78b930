using UnityEngine;
using System;

/// <summary>
/// ゲームサービス(実績)へのサインイン. 状態は UserConfig の SOCIAL_PLATFORM に保存する.
/// 端末のゲームサービスはここには無いので、サインインは成功しない(stand-in).
/// </summary>
public static class SocialPlatform
{
	/// <summary>
	/// 利用者がサインインを断ったか.
	/// </summary>
	public static bool isCancel()
	{
		return UserConfig.GetSocialPlatform() == SOCIAL_PLATFORM.CANCEL;
	}

	/// <summary>
	/// サインインを試し、結果を callback に渡す.
	/// </summary>
	public static void Auth(Action<bool> callback)
	{
		bool loggedIn = UserConfig.GetSocialPlatform() == SOCIAL_PLATFORM.LOGGEDIN;
		Debug.Log("SocialPlatform.Auth: " + loggedIn);
		if (callback != null) {
			callback(loggedIn);
		}
	}

	/// <summary>
	/// 実績の一覧を開く. サインインしていなければ何もしない.
	/// </summary>
	public static void ShowAchievementsUI()
	{
		Debug.Log("SocialPlatform.ShowAchievementsUI: " + UserConfig.GetSocialPlatform());
	}

	/// <summary>
	/// 実績を送る. 端末側は "Singleton" の SocialPlatformPlugin.
	/// </summary>
	public static void AddAchievement(string id)
	{
		if (UserConfig.GetSocialPlatform() != SOCIAL_PLATFORM.LOGGEDIN) {
			return;
		}
		GameObject singleton = GameObject.Find("Singleton");
		SocialPlatformPlugin plugin = singleton != null ? singleton.GetComponentInChildren<SocialPlatformPlugin>() : null;
		if (plugin != null) {
			plugin.AddAchievement(id);
		}
	}
}
