/*
 * Debug buttons that schedule, cancel and stop local notifications through the LocalNotify
 * component found under the Singleton object. Start caches that component, so the click handlers
 * only work after Start has run.
 */
using UnityEngine;
using System;

public class DebugAlarm : MonoBehaviour {

	private LocalNotify localNotify;

	void Start () {
		localNotify = GameObject.Find("Singleton").GetComponentInChildren<LocalNotify>();
	}

	void Update () {
	
	}

	/// <summary>
	/// 30秒後にアラームセット
	/// </summary>
	public void OnClickAlarmSet() {
	
		DateTime dt = DateTime.Now.AddSeconds(30);

		addLocalPush(dt, null, "タイトル", "対戦が始まります");
	}
	
	public void OnClickAlarmClear() {
		localNotify.cancelALlLocalPush();
	}

	public void OnClickAlarmPlay() {
	}	

	public void OnClickAlarmStop() {
		localNotify.stop();
	}

	/// <summary>
	/// A null sound becomes an empty string when concatenated, so OnClickAlarmSet passes the path
	/// alarm/Android/.mp3.
	/// </summary>
	private void addLocalPush(DateTime time, string sound, string title, string body) {

		// フォルダはandroid決め打ちに
		sound = "alarm/Android/" + sound + ".mp3";

		// ここで、遅れる時間差確認
		Debug.Log("==== OnClickAlarm: " + sound);
		localNotify.addLocalPush(time,
		                         sound,
		                         title,    		// PUSH通知の最初の文字
		                         body);   	// 通知内容
	}
	
}
