/*
 * Plays a trap banner animation on an NGUI panel. Calling SwitchTrapCor with IN resets the parts,
 * shows the object and runs two coroutines side by side: a looping frame effect and a 1.5 second
 * entrance. When the entrance ends it switches itself to OUT, which fades the panel out and
 * deactivates the object. The state field tells both loops when to stop. Callers can poll
 * GetEndCor to learn when the entrance has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PnlTrap : MonoBehaviour {
	public enum OBJPARTS {
		TRAP_HOLDER,
		MAX
	}
	public enum TEXPARTS {
		LINE,
		LINE_BLUR,
		MARK_PLATE_BLUR,
		MAX
	}
	public enum SPRPARTS {
		MARK,
		MARK_PLATE,
		MAX
	}
	public enum TRAPSTATE {
		FRAME_START,
		IN,
		OUT,
		MAX
	}

	private PnlCenterUI centerUI;
	[SerializeField] private UIPanel pnl;
	[SerializeField] private GameObject[] objParts = new GameObject[(int)OBJPARTS.MAX];
	[SerializeField] private UITexture[] texParts = new UITexture[(int)TEXPARTS.MAX];
	[SerializeField] private UISprite[] sprParts = new UISprite[(int)SPRPARTS.MAX];
	[SerializeField] private TRAPSTATE state = TRAPSTATE.FRAME_START;
	/// <summary>
	/// Holds the running IN coroutine. IN clears it itself on finishing, which is what GetEndCor
	/// reports.
	/// </summary>
	private Coroutine cor;

	void OnDestroy() {
		for (int i = 0; i < texParts.Length; ++i) {
			texParts[i].mainTexture = null;
		}
	}

	/// <summary>
	/// Keeps the center UI that FrameStart reads, so it must run before any IN. The object stays
	/// inactive until then.
	/// </summary>
	public void Init(PnlCenterUI centerUI_) {
		centerUI = centerUI_;
		PartInit();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Start pose shared by Init and every IN: the panel is invisible, the holder is flattened on
	/// Y, the mark is invisible and the plate is turned 90°. The texture cases change nothing.
	/// </summary>
	private void PartInit() {
		pnl.alpha = 0.0f;
		for (int i = 0; i < (int)OBJPARTS.MAX; ++i) {
			GameObject obj = objParts[i];
			switch ((OBJPARTS)i) {
			case OBJPARTS.TRAP_HOLDER:
				obj.transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);
				break;
			}
		}

		for (int i = 0; i < (int)TEXPARTS.MAX; ++i) {
			UITexture tex = texParts[i];
			switch ((TEXPARTS)i) {
			case TEXPARTS.LINE:
				break;
			case TEXPARTS.LINE_BLUR:
				break;
			case TEXPARTS.MARK_PLATE_BLUR:
				break;
			}
		}

		for (int i = 0; i < (int)SPRPARTS.MAX; ++i) {
			UISprite spr = sprParts[i];
			switch ((SPRPARTS)i) {
			case SPRPARTS.MARK:
				spr.alpha = 0.0f;
				break;
			case SPRPARTS.MARK_PLATE:
				Vector3 euler = new Vector3(0.0f, 0.0f, 90.0f);
				spr.transform.localRotation = Quaternion.Euler(euler);
				break;
			}
		}
	}

	private void SwitchTrapState(TRAPSTATE state_) {
		state = state_;
	}

	/// <summary>
	/// FRAME_START only starts the loop and leaves state alone. IN and OUT record the state first,
	/// so any running loop sees it on its next frame.
	/// </summary>
	public void SwitchTrapCor(TRAPSTATE state_) {
		switch (state_) {
		case TRAPSTATE.FRAME_START:
			StartCoroutine(FrameStart());
			break;
		case TRAPSTATE.IN:
			// Stopping every coroutine cancels an earlier IN, OUT or frame loop, so a repeated IN
			// does not run two copies side by side.
			StopAllCoroutines();
			PartInit();
			SwitchTrapState(state_);
			// Activation has to come before StartCoroutine, because Unity cannot start coroutines
			// on an inactive object.
			gameObject.SetActive(true);
			SwitchTrapCor(TRAPSTATE.FRAME_START);
			cor = StartCoroutine(IN());
			break;
		case TRAPSTATE.OUT:
			SwitchTrapState(state_);
			StartCoroutine(OUT());
			break;
		}
	}

	public bool GetEndCor() {
		bool ret = cor == null;
		return ret;
	}

	/// <summary>
	/// Loops until state reads OUT. The LINE texture's UV x offset scrolls from 0 to 1 each second
	/// and then restarts. Both blur textures pulse with sin(180° × the center UI value), e.g. 0.5
	/// gives alpha 1, while 0 and 1 give alpha 0.
	/// </summary>
	private IEnumerator FrameStart() {
		float startTime_ = Time.realtimeSinceStartup;
		float centerRate_ = 0.0f;
		float rate_ = 0.0f;
		float limitTime_ = 1.0f;
		while (true) {
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			rate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);
			centerRate_ = centerUI.GetFrameRate(true);
			float deg_ = 180.0f * centerRate_;
			float sin_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);
			Rect rect_ = texParts[(int)TEXPARTS.LINE].uvRect;
			rect_.x = rate_;
			texParts[(int)TEXPARTS.LINE].uvRect = rect_;
			texParts[(int)TEXPARTS.LINE_BLUR].alpha = sin_;
			texParts[(int)TEXPARTS.MARK_PLATE_BLUR].alpha = sin_;
			if (rate_ >= 1.0f) {
				startTime_ = Time.realtimeSinceStartup;
			}
			if (state == TRAPSTATE.OUT) {
				break;
			}
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Timeline in real seconds: the panel fade and the holder pulse run from 0 to 0.2, the plate
	/// turn starts at 0.2 and the mark starts at 0.3. The run ends at 1.5 seconds or as soon as
	/// state becomes OUT.
	/// </summary>
	private IEnumerator IN() {
		float startTime_ = Time.realtimeSinceStartup;
		float alphalimitTime_ = 0.2f;
		float rotlimitTime_ = 0.5f;
		float maxlimitTime_ = 1.5f;
		float rate_ = 0.0f;
		while (true) {
			// TRAP_HOLDERのスケールを0から1へ
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			rate_ = Mathf.Min(1.0f, nowTime_ / alphalimitTime_);
			pnl.alpha = rate_;
			float deg_ = rate_ * 180.0f;
			float sin_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);
			// The Y scale is 1 + sin(rate × 180°), so the holder swells from 1 to 2 and back. At
			// 0.1 seconds the rate is 0.5 and the Y scale is 2.
			Vector3 newVec3_ = Vector3.one + Vector3.up * sin_;
			objParts[(int)OBJPARTS.TRAP_HOLDER].transform.localScale = newVec3_;
			// トラップ機構に90°傾く回転アニメーション
			float calcTime_ = Mathf.Max(0.0f, nowTime_ - alphalimitTime_);
			rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN_OUT, 0.0f, 1.0f, calcTime_, rotlimitTime_);
			Vector3 oldVec3 = new Vector3(0.0f, 0.0f, 90.0f);
			Vector3 changeVec3 = Vector3.zero;
			Quaternion oldQua_ = Quaternion.Euler(oldVec3);
			Quaternion newQua_ = Quaternion.Euler(changeVec3);
			sprParts[(int)SPRPARTS.MARK_PLATE].transform.localRotation = Quaternion.Lerp(oldQua_, newQua_, rate_);
			// マーク出現
			calcTime_ = Mathf.Max(0.0f, nowTime_ - rotlimitTime_ + alphalimitTime_);
			rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN, 0.0f, 1.0f, calcTime_, rotlimitTime_);
			float markDeg = rate_ * 90.0f;
			float markSin = Mathf.Sin(markDeg * Mathf.Deg2Rad);
			Vector3 markScale = new Vector3(0.0f, 1.0f, 1.0f);
			Vector3 newMarkPos_ = markScale + markSin * Vector3.right;
			sprParts[(int)SPRPARTS.MARK].alpha = rate_;
			sprParts[(int)SPRPARTS.MARK].transform.localScale = newMarkPos_;
			rate_ = Mathf.Min(1.0f, nowTime_ / maxlimitTime_);
			if (rate_ >= 1.0f ||
				state == TRAPSTATE.OUT
				) {
				// cor is cleared before switching to OUT, so GetEndCor already reports true while
				// the fade-out runs.
				cor = null;
				SwitchTrapCor(TRAPSTATE.OUT);
				break;
			}
			yield return null;
		}
		yield break;
	}

	private IEnumerator OUT() {
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		float rate_ = 0.0f;
		while (true) {
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			// パネルを透明にする
			rate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);
			pnl.alpha = 1.0f - rate_;
			if (rate_ >= 1.0f) {
				break;
			}
			yield return null;
		}
		// Deactivating keeps the panel hidden until the next IN activates it again.
		gameObject.SetActive(false);
		yield break;
	}
}
