/*
 * Scrolls 13 line textures and 4 large line textures sideways, each at its own period, for as long
 * as the object lives. Start launches one endless coroutine. The coroutine builds a start time and
 * a period for each line, then every frame turns elapsed time into a 0–1 progress value and writes
 * it as that texture's horizontal UV offset. When a line finishes a period, its start time resets,
 * so it loops. The per-line arrays stay null until that coroutine has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BGAnim : MonoBehaviour {
	private bool testF;
	private float[] startTime_Line;
	private float[] startTime_Line_Big;
	private float[] limitTime_Line;
	private float[] limitTime_Line_Big;
	/// <summary>
	/// Must hold at least 13 entries, since the coroutine reads one texture for each entry of
	/// limitBaseTime_Line; a value set in the Inspector replaces this default.
	/// </summary>
	[SerializeField]
	private UITexture[] bg_Line = new UITexture[13];
	[SerializeField]
	private UITexture[] bg_Line_Big = new UITexture[4];
	/// <summary>
	/// Seconds for one full scroll of each small line; for example, entry 0 (30) moves its UV
	/// offset one texture width every 30 seconds.
	/// </summary>
	private float[] limitBaseTime_Line = new float[] { 
				30f,
				36.9f,
				28.8f,
				31.2f,
				41.4f,
				25.8f,
				22.8f,
				42.3f,
				33f,
				60f,
				22.8f,
				46.8f,
				13.2f };
	private float[] limitBaseTime_LineBig = new float[] { 
				64.8f,
				58.5f,
				54f,
				62.1f };

	/// <summary>
	/// The sign for each line sets its scroll direction: 1 moves the UV offset up from 0, -1 moves
	/// it down.
	/// </summary>
	[SerializeField]
	private float[] itera_ = new float[] { 
				1f,
				-1f,
				-1f,
				-1f,
				1f,
				-1f,
				1f,
				1f,
				-1f,
				1f,
				1f,
				-1f,
				-1f,
				1f,
				-1f,
				-1f,
				1f  };

	void Start () {
		StartCoroutine (Bg_Coroutine());
	}

	/// <summary>
	/// Cuts every period to 1/200 of its base and restarts all lines; for example, 30 s becomes
	/// 0.15 s.
	/// </summary>
	private void TestReset() {
		for(int i = 0;i < startTime_Line.Length;i ++) {
			startTime_Line[i] = Time.realtimeSinceStartup;
			limitTime_Line[i] = limitBaseTime_Line [i] /200f;
		}

		for(int i = 0;i < startTime_Line_Big.Length;i ++) {

			startTime_Line_Big[i] = Time.realtimeSinceStartup;
			limitTime_Line_Big[i] = limitBaseTime_LineBig [i] /200f;
		}
	}

	private IEnumerator Bg_Coroutine() {
		startTime_Line = new float[limitBaseTime_Line.Length];
		startTime_Line_Big = new float[limitBaseTime_LineBig.Length];

		limitTime_Line = new float[limitBaseTime_Line.Length];
		limitTime_Line_Big = new float[limitBaseTime_LineBig.Length];

		for (int i = 0; i < startTime_Line.Length; i++) {
			startTime_Line [i] = Time.realtimeSinceStartup;
			limitTime_Line [i] = limitBaseTime_Line [i];
		}
		for (int i = 0; i < startTime_Line_Big.Length; i++) {
			startTime_Line_Big [i] = Time.realtimeSinceStartup;
			limitTime_Line_Big [i] = limitBaseTime_LineBig [i];
		}

		while (true) {
		float rate_ = 0;
		for (int i = 0; i < startTime_Line.Length; i++) {
			rate_ = (Time.realtimeSinceStartup - startTime_Line[i]) / (limitTime_Line[i]);

			bg_Line[i].uvRect = new Rect(rate_ * itera_[i], 0, 1, 1);
			
			// Restarting from the current time drops any overshoot past 1, so the offset snaps
			// back to 0.
			if (rate_ >= 1) {
				startTime_Line[i] = Time.realtimeSinceStartup;
				// When testF is true, each finished loop also restores the line's base period,
				// undoing a shortened one such as TestReset sets.
				if (testF) {
					startTime_Line[i] = Time.realtimeSinceStartup;
					limitTime_Line[i] = limitBaseTime_Line [i];
				}
			}
		}

		for (int i = 0; i < startTime_Line_Big.Length; i++) {
			rate_ = (Time.realtimeSinceStartup - startTime_Line_Big[i]) / (limitTime_Line_Big[i]);
			bg_Line_Big[i].uvRect = new Rect(rate_ * itera_[i], 0, 1, 1);
			
			if (rate_ >= 1) {
				startTime_Line_Big[i] = Time.realtimeSinceStartup;
				if (testF) {
					startTime_Line_Big[i] = Time.realtimeSinceStartup;
					limitTime_Line_Big[i] = limitBaseTime_LineBig [i];
				}
			}
		}

			yield return null;
		}
	}
}
