/*
 * Keeps a list of local notification times: adding one stores only the time and logs the title and
 * body, cancelling empties the list, and stop drops entries whose time is now or earlier.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 端末のローカル通知の予約. 通知を出すのは端末で、ここでは予約を持つだけ(stand-in).
/// </summary>
public class LocalNotify : MonoBehaviour
{
	struct Push
	{
		public DateTime time;
	}

	List<Push> pushes = new List<Push>();

	public void addLocalPush(DateTime time, string sound, string title, string body)
	{
		Push p;
		p.time = time;
		pushes.Add(p);
		Debug.Log("LocalNotify: " + time + " " + title + " " + body);
	}

	public void cancelALlLocalPush()
	{
		pushes.Clear();
	}

	/// <summary>
	/// 鳴っている通知の音を止める.
	/// </summary>
	public void stop()
	{
		pushes.RemoveAll(p => p.time <= DateTime.Now);
	}
}
