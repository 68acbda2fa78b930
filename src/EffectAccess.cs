/*
 * Plays the connecting effect on an NGUI panel. Init with initF_ true lays out the frame and hides
 * the object. SwitchCoroutine later runs Load, which fades in, slides the frame into place and
 * sweeps a row of cloned sprites, or Out, which fades and slides the frame away over 0.2 seconds.
 * Both coroutines read the shared state field, so a newer call ends the running one on a following
 * frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 接続中エフェクト
/// </summary>
public class EffectAccess : MonoBehaviour
{
	public enum STATE
	{
		LOAD = 0,
		OUT,
		MAX,
	}

	private PnlTopUI topUi = null;
	private Coroutine cor = null;

	[SerializeField] UIPanel pnl = null;
	[SerializeField] GameObject user_Obj = null;

	private STATE state = STATE.MAX;
	private ConnectControl.STATUS status = ConnectControl.STATUS.MAX;
	private Vector3 startPos_ = Vector3.zero;

	private enum USER_SPRITE
	{
		MAIN_FRAME = 0,
		MAIN_01,
		MAX,
	}
	[SerializeField] UISprite[] user_Spr = new UISprite[(int)USER_SPRITE.MAX];

	private enum LOAD_SPRITE
	{
		LOAD_01 = 0,
		LOAD_02,
		LOAD_03,
		LOAD_04,
		LOAD_05,
		MAX,
	}
	[SerializeField] UISprite[] loadUser_Spr = new UISprite[(int)LOAD_SPRITE.MAX];

	[ContextMenu("TEST_IN")]
	public void TEST_In()
	{
		SwitchCoroutine(STATE.LOAD);
	}
	[ContextMenu("TEST_OUT")]
	public void TEST_Out()
	{
		SwitchCoroutine(STATE.OUT);
	}

	/// <summary>
	/// With initF_ false, the stored topUi, status and layout from an earlier true call are left as
	/// they are, and only the LOAD animation is started.
	/// </summary>
	public void Init(PnlTopUI topUi_, bool initF_, ConnectControl.STATUS status_ = ConnectControl.STATUS.MAX)
	{
		if (initF_)
		{
			topUi = topUi_;
			status = status_;
			pnl.alpha = 0;
			SwitchState(STATE.MAX);
			FrameInit();
			gameObject.SetActive(false);
		}
		else
		{
			SwitchCoroutine(STATE.LOAD);
		}
	}

	/// <summary>
	/// 枠を生成する
	/// </summary>
	private void FrameInit()
	{
		var user_Spr_ = user_Spr;
		var load_Spr_ = loadUser_Spr;
		GameObject userObj_ = user_Obj;
		// PLAYER gives -1, so the frame rests below the panel centre at 85% of half the window
		// height; any other status puts it above.
		float dirX_ = (int)status == (int)ConnectControl.STATUS.PLAYER ? -1 : 1;
		startPos_ = new Vector3(0, pnl.GetWindowSize().y / 2 * 0.85f, 0) * dirX_;

		for (int i = 0; i < user_Spr_.Length; i++)
		{
			switch ((USER_SPRITE)i)
			{
				case USER_SPRITE.MAIN_01:
					user_Spr_[i].gameObject.SetActive(false);
					break;

				case USER_SPRITE.MAIN_FRAME:
					user_Spr_[i].alpha = 1;
					break;
			}
		}

		for (int i = 0; i < load_Spr_.Length; i++)
		{
			UISprite sprite_ = load_Spr_[i];
			// Only empty slots get a clone of MAIN_01, spaced 10 units apart. GetAlpha(-100, i)
			// places the row at x = -1110 (or 1110), which is outside ±110, so each new clone
			// starts invisible.
			if (sprite_ == null)
			{
				load_Spr_[i] = NGUITools.AddChild(user_Obj, user_Spr_[(int)USER_SPRITE.MAIN_01].gameObject).GetComponent<UISprite>();
				load_Spr_[i].gameObject.SetActive(true);
				sprite_ = load_Spr_[i];
				sprite_.transform.localPosition = Vector3.right * (i * 10);
				sprite_.alpha = GetAlpha(-100, i);
			}
		}// for (int i = 0; i < load_Spr_.Length; i++)

		userObj_.transform.localPosition = Vector3.right * 110;
	}

	public void SwitchCoroutine(STATE state_)
	{
		switch (state_)
		{
			case STATE.LOAD:
				// Asking for the current state again is ignored, so the same coroutine is not
				// started twice in a row.
				if (state_ != state)
				{
					gameObject.SetActive(true);
					SwitchState(state_);
					StartCoroutine(Load());
				}
				break;

			case STATE.OUT:
				if (state_ != state)
				{
					SwitchState(state_);
					StartCoroutine(Out());
				}
				break;
		}
	}

	private void SwitchState(STATE state_)
	{
		state = state_;
	}

	private IEnumerator Load()
	{
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		// count_ advances every second frame from -5 to 27 and then wraps, moving the row 10 units
		// per step; for PLAYER the row's x runs from -160 to 160.
		int count_ = -5;
		bool countF_ = false;
		GameObject mainObj_ = user_Obj;
		UISprite mainFrame_ = user_Spr[(int)USER_SPRITE.MAIN_FRAME];
		UISprite[] loadSpr_ = loadUser_Spr;

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = Mathf.Min(nowTime_ / limitTime_, 1);

			pnl.alpha = Mathf.Lerp(0f, 1f, rate_);
			float rate_00_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_, 0.5f);
			mainFrame_.transform.localPosition = Vector3.Lerp(startPos_ * 1.5f, startPos_, rate_00_);

			mainObj_.transform.localPosition = GetLoadPos(count_);

			for (int i = 0; i < loadSpr_.Length; i++)
			{
				loadSpr_[i].alpha = GetAlpha(count_, i);
			}

			if (countF_)
			{
				countF_ = false;
				count_++;
				if (count_ > 27)
				{
					count_ = -5;
				}
			}
			else
			{
				countF_ = true;
			}

			if (state != STATE.LOAD)
			{
				break;
			}

			yield return null;
		}// while (true)

		yield break;
	}

	private IEnumerator Out()
	{
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		UISprite mainFrame_ = user_Spr[(int)USER_SPRITE.MAIN_FRAME];

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = Mathf.Min(nowTime_ / limitTime_, 1);

			pnl.alpha = Mathf.Lerp(1f, 0f, rate_);
			mainFrame_.transform.localPosition = Vector3.Lerp(startPos_, startPos_ * 1.5f, rate_);

			if (rate_ >= 1f)
			{
				break;
			}

			if (state != STATE.OUT)
			{
				break;
			}

			yield return null;
		}

		// If a LOAD call arrived during the fade, the object stays active so the new Load
		// coroutine keeps running.
		if (state != STATE.LOAD)
		{
			gameObject.SetActive(false);
		}
		yield break;
	}

	private Vector3 GetLoadPos(int count_)
	{
		Vector3 pos_ = Vector3.zero;
		int count__ = count_;
		// The sign is the opposite of FrameInit's; for example, count_ 0 with PLAYER gives x =
		// -110.
		float dirX_ = (int)status == (int)ConnectControl.STATUS.PLAYER ? 1 : -1;
		pos_ = Vector3.right * -110 + Vector3.right * (10 * count__);
		pos_ *= dirX_;

		return pos_;
	}

	private float GetAlpha(int count_, int i)
	{
		float alpha_ = 0.0f;
		Vector3 pos_ = GetLoadPos(count_);
		// For i = 0 to 4 this gives about 0.33, 0.66, 0.99, 0.68 and 0.35. A sprite whose x (row x
		// plus i*10) falls outside ±110 is hidden; for example, count_ -1 hides i 0 at -120 but
		// shows i 1 at -110.
		alpha_ = Mathf.PingPong((i + 1) * 0.33f, 1);

		if (pos_.x + (i * 10) > 110)
		{
			alpha_ = 0;
		}

		if (pos_.x + (i * 10) < -110)
		{
			alpha_ = 0;
		}

		return alpha_;
	}
}
