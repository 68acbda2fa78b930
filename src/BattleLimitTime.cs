/*
 * Shows the battle countdown on a panel that drops open and closes with short real-time
 * animations. Init must run first: it stores the UI references, binds the sprite and label arrays
 * from obj, sets the starting look and leaves the object hidden. SwitchBattleLimitTime_Cor records
 * the requested state in the shared state field and starts LimitTime_In or LimitTime_Out, and each
 * coroutine stops once that field holds the opposite value. While open, LimitTime_In refreshes the
 * remaining seconds every frame through UpdateTime, pulses the blurred label on each change and
 * moves the frame colour through three stages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleLimitTime : MonoBehaviour
{
	//ここからPanel制御系 --------------------
	private UIControl uiControl;
	private PnlTopUI topUI;

    [SerializeField] private UIPanel pnl;
	/// <summary>
	/// Starts at MAX, which neither coroutine reacts to; the coroutines read DIALOG_IN and
	/// DIALOG_OUT here as their signal to stop.
	/// </summary>
	[SerializeField] private BATTLE_LIMIT_TIME_STATE state = BATTLE_LIMIT_TIME_STATE.MAX;
	public enum BATTLE_LIMIT_TIME_STATE
	{
		DIALOG_IN,
		DIALOG_OUT,

		MAX
	}
	//ここまでPanel制御系 --------------------

	//ここからParts管理系 --------------------
	[SerializeField] private GameObject[] obj = new GameObject[(int)BATTLE_LIMIT_TIME_PARTS.MAX];
	/// <summary>
	/// Indexes obj: InitParts fetches each entry's UISprite or UILabel in this order, so the
	/// inspector array must follow it.
	/// </summary>
	public enum BATTLE_LIMIT_TIME_PARTS
	{
		SPR_MAIN_FRAME,
		LBL_TIME,
		LBL_TIME_BLUR,

		MAX
	}

	//SPRITE
	[SerializeField] private UISprite[] spr = new UISprite[(int)SPR_PARTS.MAX];
	public enum SPR_PARTS
	{
		MAIN_FRAME,

		MAX
	}

	//LABEL
	[SerializeField] private UILabel[] lbl = new UILabel[(int)LBL_PARTS.MAX];
	public enum LBL_PARTS
	{
		TIME,
		TIME_BLUR,

		MAX
	}
    //ここまでParts管理系 --------------------

	//ここから　演出 --------------------
	//基準となる拡大率と各エフェクトの状態
	private Vector3[] baseScale_ = new Vector3[] {
		new Vector3(1.0f, 0.0f, 1.0f),
		new Vector3(1.0f, 1.0f, 1.0f),
	};
	//ここまで　演出 --------------------

	/// <summary>
	/// 基本となる初期化　全てのParts群の初期化関数等を格納
	/// </summary>
	public void Init(UIControl uiControl_, PnlTopUI topUI_)
	{
        uiControl = uiControl_;
		topUI = topUI_;

        pnl.alpha = 0.0f;

		InitParts(true);
		gameObject.SetActive(false);
	}

	private void InitParts(bool initf_ = true)
	{
		// Only the call from Init fetches components; LimitTime_In passes false to reuse them and
		// just reset scale, colour and text.
		if(initf_)
		{
			for (int i = 0; i < (int)BATTLE_LIMIT_TIME_PARTS.MAX; ++i)
			{
				BATTLE_LIMIT_TIME_PARTS now_ = ((BATTLE_LIMIT_TIME_PARTS)i);
				switch (now_)
				{
				case BATTLE_LIMIT_TIME_PARTS.SPR_MAIN_FRAME:
					spr[(int)SPR_PARTS.MAIN_FRAME] = obj[i].GetComponent<UISprite>();
					break;
				case BATTLE_LIMIT_TIME_PARTS.LBL_TIME:
					lbl[(int)LBL_PARTS.TIME] = obj[i].GetComponent<UILabel>();
					break;
				case BATTLE_LIMIT_TIME_PARTS.LBL_TIME_BLUR:
					lbl[(int)LBL_PARTS.TIME_BLUR] = obj[i].GetComponent<UILabel>();
					break;
				}
			}
		}

		// baseScale_[0] has zero Y, so the frame starts collapsed vertically, and its colour goes
		// back to the first time stage.
		spr[(int) SPR_PARTS.MAIN_FRAME].transform.localScale = baseScale_[0];
		spr[(int) SPR_PARTS.MAIN_FRAME].color = this.uiControl.GetColorState(UIControl.COLORSTATE.TIME_0_3);

		UpdateTime();
	}


	private float UpdateTime()
	{
		var time_ = (float)ConnectControl.self.GetTimeSubstract();
		var lTime = (float)ConnectControl.self.GetLimitTime(this.uiControl.GetNowPhase());

		// Adding 1 before flooring rounds the display up: with a 30 s limit and 29.5 s elapsed, 30
		// - 29.5 + 1 = 1.5 floors to 1, and 0 appears only after 30 s. At 0 s elapsed the sum 31
		// is clamped to 30 by the Min below, and the Max keeps overrun time from going negative.
		var now_ =  Mathf.Max(0.0f, lTime - time_ + 1);
		now_ = Mathf.Min(lTime, Mathf.Floor(now_));

		lbl[(int)LBL_PARTS.TIME].text = now_.ToString();
		lbl[(int)LBL_PARTS.TIME_BLUR].text = now_.ToString();

		return now_;
	}

	/// <summary>
	/// ココからダイアログの演出管理系
	/// </summary>
	/// <param name="state_"></param>
	public void SwitchBattleLimitTime_State(BATTLE_LIMIT_TIME_STATE state_)
	{
		TCGCommon.BattleDebugLog("SwitchLimitTime_DialogState::" + state_.ToString());
		this.state = state_;
	}

	public void SwitchBattleLimitTime_Cor(BATTLE_LIMIT_TIME_STATE state_)
	{
		this.SwitchBattleLimitTime_State(state_);
		switch (this.state)
		{
		case BATTLE_LIMIT_TIME_STATE.DIALOG_IN:
			gameObject.SetActive(true);
			// Activated first because Unity cannot start a coroutine on an inactive GameObject.
			StartCoroutine(LimitTime_In());
			break;

		case BATTLE_LIMIT_TIME_STATE.DIALOG_OUT:
			gameObject.SetActive(true);
			StartCoroutine(LimitTime_Out());
			break;
		}
	}

	private IEnumerator LimitTime_In()
	{
		InitParts(false);

        float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;

		float nowTime_ = Time.realtimeSinceStartup;
		float rate_ = 0.0f;
		float deg_ = 0.0f;
		float sin_ = 0.0f;
		Vector3 answerVec3_ = Vector3.zero;

		float startLimiTime_ = (float)ConnectControl.self.GetLimitTime(this.uiControl.GetNowPhase());
		// oldLimitTime_ holds the last shown second so each change can be detected; startLimiTime_
		// above is the full limit used for the colour thresholds.
		float oldLimitTime_ = UpdateTime();
		float actionStartTime_ = Time.realtimeSinceStartup;
		float actionLimitTime_ = 0.3f;
		float limitTimescale_ = 0.0f; 
		// Remaining colour steps; each threshold crossing uses one.
		int actionCount = 2;

		Color dialogColor = spr[(int) SPR_PARTS.MAIN_FRAME].color;

		while (true)
		{
			nowTime_ = Time.realtimeSinceStartup - startTime_;
			rate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);
			pnl.alpha = rate_;

			deg_ = 180.0f * rate_;
			sin_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);
			// The sine adds a bump to Y: at rate 0.5 the Lerp gives 0.5 and sin 90° adds 1, so the
			// frame peaks at 1.5 before settling at 1 where sin 180° is 0.
			Vector3 calcvec3_ = Vector3.Lerp(baseScale_[0], baseScale_[1], rate_);
			answerVec3_ = calcvec3_ + (Vector3.up * sin_);

			spr[(int)SPR_PARTS.MAIN_FRAME].transform.localScale = answerVec3_;

			var nowLimitTime_ = UpdateTime();
		
			// A second, 0.3 s timer drives the per-second pulse and restarts whenever the shown
			// number changes.
			nowTime_ = Time.realtimeSinceStartup - actionStartTime_;
			rate_ = Mathf.Min(1.0f, nowTime_ / actionLimitTime_);
			if (nowLimitTime_ != oldLimitTime_)
			{
				oldLimitTime_ = nowLimitTime_;

				actionStartTime_ = Time.realtimeSinceStartup;
				limitTimescale_ = 0.2f;

				// Integer division comes first: a 30 s limit gives 30 / 3 = 10, so the thresholds
				// are 20 (TIME_1_3), then 10 (TIME_2_3), then 0, where no colour case matches but
				// the full pulse still plays. Only one step is taken per change of the shown
				// number.
				float calcTime_ = (int)startLimiTime_ / 3 * actionCount;

				if (calcTime_ >= oldLimitTime_)
				{
					switch (actionCount)
					{
					case 2:
						dialogColor = uiControl.GetColorState(UIControl.COLORSTATE.TIME_1_3);
						break;
					case 1:
						dialogColor = uiControl.GetColorState(UIControl.COLORSTATE.TIME_2_3);
						break;
					}
					actionCount--;
					limitTimescale_ = 1.0f;
				}
			}

			deg_ = 180.0f * rate_;
			sin_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);
			answerVec3_ = (Vector3.one * sin_) * limitTimescale_;

			// The blur label swells to 1 plus the pulse size at mid-pulse and shrinks back while
			// fading out.
			lbl[(int)LBL_PARTS.TIME_BLUR].transform.localScale = Vector3.one + answerVec3_;
			lbl[(int)LBL_PARTS.TIME_BLUR].alpha = 1.0f - rate_;

			// Lerping from the current colour each frame eases the frame toward dialogColor,
			// reaching it once the pulse rate hits 1.
			spr[(int)SPR_PARTS.MAIN_FRAME].color = Color.Lerp(spr[(int)SPR_PARTS.MAIN_FRAME].color, dialogColor, rate_);

			// No time limit: the countdown stays live until DIALOG_OUT is requested.
			if (this.state == BATTLE_LIMIT_TIME_STATE.DIALOG_OUT)
			{
				break;
			}	
			yield return null;
        }
	}

	private IEnumerator LimitTime_Out()
	{
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;

		float nowTime_ = Time.realtimeSinceStartup;
		float rate_ = 0.0f;

		while (true)
		{
			nowTime_ = Time.realtimeSinceStartup - startTime_;
			rate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);
			pnl.alpha = 1.0f - rate_;

			Vector3 calcvec3_ = Vector3.Lerp(baseScale_[1], baseScale_[0], rate_);
			Vector3 answerVec3_ = calcvec3_;

			spr[(int)SPR_PARTS.MAIN_FRAME].transform.localScale = answerVec3_;

			// A new DIALOG_IN request leaves the panel to the LimitTime_In coroutine just started.
			if(this.state == BATTLE_LIMIT_TIME_STATE.DIALOG_IN)
			{
				break;
			}

			if (rate_ >= 1.0f)
			{
				// The object is hidden only when the close runs to the end uninterrupted.
				gameObject.SetActive(false);
				break;
			}
			yield return null;
		}
	}
	//ここまで　演出 --------------------
}
