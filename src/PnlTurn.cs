/*
 * Drives the turn timer and the turn-end button. SwitchTurnCor maps each state to a coroutine and
 * never stops earlier ones, so the endless FrameStart spin runs alongside whichever timer or
 * button animation is active. Time_Start follows ConnectControl's elapsed-time value against the
 * phase limit. It turns the timer hand, pulses colours faster at two thresholds and shows a
 * countdown in the last stage. TIME_OK and TIME_NG only flip time_OKF, which Time_Start polls to
 * fade the button highlight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PnlTurn : MonoBehaviour {
	public enum SPRTURN {
		BUTTON_MAIN,	//	ボタンのメイン表示
		BUTTON_FRAME,   //	ボタンの枠
		BUTTON_LBL,   //	ターン終了の文字
		TIME_MAIN,		//	残り時間の表示
		TIME_BASE,		//	残り時間の表示を減らしていく際の一段階前
		TIME_OUT,		//	残り時間の外枠
		MAX
	}

	public enum TEXTURN {
		TIME_MAIN,		//	残り時間の表示
		TIME_OUT,		//	残り時間の外枠
		BUTTON_MAIN,	//	ボタンのメイン表示
		MAX
	}

	public enum LBLTURN {
		TIME_LBL_MAIN,      //	残り時間の表示
		TIME_LBL_BACK,		//	残り時間の表示を減らしていく際の一段階前
		MAX
	}

	public enum TURNSTATE {
		FRAME_START,	//	残り時間の外枠
		TIME_START,		//	残り時間が減っている状態
		TIME_END,       //	残り時間の外枠
		BUTTON_IN,		//	ボタンの導入
		BUTTON_OUT,		//	ボタンの退場
		TIME_OK,		//	ターンボタンを押す
		TIME_NG,		//	ターンボタンを押せない
		MAX
	}

	private UIControl uiCotrol;
	private PnlCenterUI centerUI;
	[SerializeField] private GameObject buttonHolder;
	[SerializeField] private UISprite[] spr = new UISprite[(int)SPRTURN.MAX];
	[SerializeField] private UITexture[] tex = new UITexture[(int)TEXTURN.MAX];
	[SerializeField] private UILabel[] lbl = new UILabel[(int)LBLTURN.MAX];
	[SerializeField] private TURNSTATE state = TURNSTATE.MAX;
	[SerializeField] private float DEBUGRate_;
	/// <summary>
	/// Set by Init, Time_End, TIME_OK and TIME_NG. Time_Start compares its own copy against this
	/// each frame to detect changes.
	/// </summary>
	private bool time_OKF;
	/// <summary>
	/// Timer hand start angle. Time_Start adds one 360° turn to it over the limit, and Time_End
	/// winds the hand to it plus 360.
	/// </summary>
	private Vector3 startTimeEuler = new Vector3(0.0f, 0.0f, 90.0f);
	/// <summary>
	/// Button holder angle while shown. Button_IN turns to it, and Button_OUT turns back to 360 on
	/// Y.
	/// </summary>
	private Vector3 endButtonHolderEuler = new Vector3(0.0f, -80.0f, 0.0f);

	void OnDestroy() {
		for(int i = 0; i < tex.Length; ++i) {
			tex[i].material = null;
			tex[i].mainTexture = null;
		}
	}

	/*************************************************
	*	Public
	*************************************************/
	public void Init(UIControl uiControl_, PnlCenterUI centerUI_) {
		// Must run before any SwitchTurnCor, because the coroutines read uiCotrol.
		uiCotrol = uiControl_;
		centerUI = centerUI_;
		SetTimeOkF(false);
		FrameInit();
	}

	/// <summary>
	/// Hides the textures, labels and the button caption, and sets the timer hand to its start
	/// angle. Array indices are cast to the enums, so entries map by position.
	/// </summary>
	private void FrameInit() {
		for (int i = 0; i < spr.Length; ++i) {
			switch ((SPRTURN)i) {
			case SPRTURN.BUTTON_MAIN:
				break;
			case SPRTURN.BUTTON_FRAME:
				break;
			case SPRTURN.BUTTON_LBL:
				spr[(int)SPRTURN.BUTTON_LBL].alpha = 0.0f;
				break;
			case SPRTURN.TIME_MAIN:
				spr[i].transform.localRotation = Quaternion.Euler(startTimeEuler);
				break;
			case SPRTURN.TIME_BASE:
				break;
			case SPRTURN.TIME_OUT:
				break;
			}
		}
		for (int i = 0; i < tex.Length; ++i) {
			switch ((TEXTURN)i) {
			case TEXTURN.TIME_MAIN:
				tex[(int)TEXTURN.TIME_MAIN].alpha = 0.0f;
				break;
			case TEXTURN.TIME_OUT:
				tex[(int)TEXTURN.TIME_OUT].alpha = 0.0f;
				break;
			case TEXTURN.BUTTON_MAIN:
				tex[(int)TEXTURN.BUTTON_MAIN].alpha = 0.0f;
				break;
			}
		}
		for (int i = 0; i < lbl.Length; ++i) {
			switch ((LBLTURN)i) {
			case LBLTURN.TIME_LBL_MAIN:
				lbl[(int)LBLTURN.TIME_LBL_MAIN].alpha = 0.0f;
				break;
			case LBLTURN.TIME_LBL_BACK:
				lbl[(int)LBLTURN.TIME_LBL_BACK].alpha = 0.0f;
				break;
			}
		}
	}

	private void SwitchTurnState(TURNSTATE state_) {
		state = state_;
	}

	/// <summary>
	/// Each animated state records itself and starts a new coroutine without stopping those already
	/// running. TIME_OK and TIME_NG only change the flag.
	/// </summary>
	public void SwitchTurnCor(TURNSTATE state_) {
		switch (state_) {
		case TURNSTATE.FRAME_START:
			SwitchTurnState(state_);
			StartCoroutine(FrameStart());
			break;
		case TURNSTATE.TIME_START:
			SwitchTurnState(state_);
			StartCoroutine(Time_Start());
			break;
		case TURNSTATE.TIME_END:
			SwitchTurnState(state_);
			StartCoroutine(Time_End());
			break;
		case TURNSTATE.BUTTON_IN:
			SwitchTurnState(state_);
			StartCoroutine(Button_IN());
			break;
		case TURNSTATE.BUTTON_OUT:
			SwitchTurnState(state_);
			StartCoroutine(Button_OUT());
			break;
		case TURNSTATE.TIME_OK:
			SetTimeOkF(true);
			break;
		case TURNSTATE.TIME_NG:
			SetTimeOkF(false);
			break;
		}
	}

	/// <summary>
	/// Rotates the outer ring one full turn in negative Z every 30 seconds and the button frame
	/// every 15 seconds, restarting each clock once its turn completes. It has no exit of its own.
	/// </summary>
	private IEnumerator FrameStart() {
		float timeOut_startTime_ = Time.realtimeSinceStartup;
		float timeOut_LimitTime_ = 30.0f;
		float buttonFrame_StartTime = Time.realtimeSinceStartup;
		float buttonFrame_LimitTime_ = 15.0f;
		while (true) {
			float rate_ = (Time.realtimeSinceStartup - timeOut_startTime_) / timeOut_LimitTime_;
			Vector3 euler_ = Vector3.back * (360.0f * rate_);
			float deg_ = 0.0f;
			float sin_ = 0.0f;
			//	外周
			spr[(int)SPRTURN.TIME_OUT].transform.localRotation = Quaternion.Euler(euler_);
			tex[(int)TEXTURN.TIME_OUT].transform.localRotation = Quaternion.Euler(euler_);
			if (rate_ >= 1.0f) {
				timeOut_startTime_ = Time.realtimeSinceStartup;
			}
			//	ボタン枠
			rate_ = (Time.realtimeSinceStartup - buttonFrame_StartTime) / buttonFrame_LimitTime_;
			euler_ = Vector3.back * (360.0f * rate_);
			spr[(int)SPRTURN.BUTTON_FRAME].transform.localRotation = Quaternion.Euler(euler_);
			if (rate_ >= 1.0f) {
				buttonFrame_StartTime = Time.realtimeSinceStartup;
			}
			yield return null;
		}
	}

	/// <summary>
	/// The colour pulse, size pulse and countdown are timed from ConnectControl's value rather than
	/// the local clock. Only the 0.2 second OK fades use real time.
	/// </summary>
	private IEnumerator Time_Start() {
		Color baseColor_ = uiCotrol.GetColorState(UIControl.COLORSTATE.TIME_0_3_BASE);
		Color changeColor_ = uiCotrol.GetColorState(UIControl.COLORSTATE.TIME_0_3);
		float substractTime_ = (float)ConnectControl.self.GetTimeSubstract();
		float limitTime_ = (float)ConnectControl.self.GetLimitTime(uiCotrol.GetNowPhase());
		float[] baseTime_ = new float[4];	//	激しくするのに使う
		float colorStartTime_ = substractTime_;
		int colorCount = 1;
		float colorLimitTime_ = 2.5f;
		float degStartTime_ = substractTime_;
		float degLimitTime_ = 0.2f;
		// time_okfが作用しているか
		bool isIimeOKF_ = false;
		bool isTimeOkChangeF_ = isIimeOKF_;	// 外枠が表示されるのか
		float timeOkStart_ = Time.realtimeSinceStartup;
		float timeOkLimit_ = 0.2f;
		float countDownStartTime_ = substractTime_;
		float countDownLimitTime_ = 1.0f;
		float countDownRate_ = 0.0f;
		bool isCountDownF_ = false;
		// Stage thresholds. Mulligan and reboot split the limit into thirds, e.g. 30 gives 0, 10,
		// 20, 30. Other phases switch 30 and 10 seconds before the end, e.g. 90 gives 0, 60, 80,
		// 90. With a limit under 30 the first threshold is negative, so stage 1 fires on the first
		// frame.
		switch (uiCotrol.GetNowPhase()) {
		case TCGCommon.PHASE.MULLIGUN:
		case TCGCommon.PHASE.REBOOT:
			baseTime_[0] = 0.0f;
			baseTime_[1] = limitTime_ / 3.0f;
			baseTime_[2] = limitTime_ / 3.0f * 2.0f;
			baseTime_[3] = limitTime_;
			break;
		default:
			baseTime_[0] = 0.0f;
			baseTime_[1] = limitTime_ - 30.0f;
			baseTime_[2] = limitTime_ - 10.0f;
			baseTime_[3] = limitTime_;
			break;
		}
		lbl[(int)LBLTURN.TIME_LBL_MAIN].alpha = 0.0f;
		lbl[(int)LBLTURN.TIME_LBL_BACK].alpha = 0.0f;
		while (true) {
			if (ConnectControl.self == null) { yield break; }
			// rate_ uses the value read on the previous pass, so the hand and the exit test lag
			// the fresh read by one frame. Half the limit elapsed puts the hand at 270°.
			float rate_ = Mathf.Min(substractTime_ / limitTime_, 1.0f);
			substractTime_ = (float)ConnectControl.self.GetTimeSubstract();
			Vector3 euler_ = startTimeEuler + Vector3.forward * (360.0f * rate_);
			//	時間UI表示
			spr[(int)SPRTURN.TIME_MAIN].transform.localRotation = Quaternion.Euler(euler_);
			tex[(int)TEXTURN.TIME_MAIN].transform.localRotation = Quaternion.Euler(euler_);
			// 色の変更
			float nowTime_ = substractTime_ - colorStartTime_;
			// Sine over 0 to 180° takes the colour from base to change and back once per
			// colorLimitTime_. That period shrinks from 2.5 to 1.0 to 0.5 seconds as stages pass.
			float colorRate_ = Mathf.Min(nowTime_ / colorLimitTime_, 1.0f);
			float colorDeg_ = 180.0f * colorRate_;
			float colorRad_ = Mathf.Sin(colorDeg_ * Mathf.Deg2Rad);
			spr[(int)SPRTURN.TIME_MAIN].color = Color.Lerp(baseColor_, changeColor_, colorRad_);
			tex[(int)TEXTURN.TIME_MAIN].color = Color.Lerp(baseColor_, changeColor_, colorRad_);
			if (isIimeOKF_) {
				// 時間OKフラグがあった状態の変色
				tex[(int)TEXTURN.BUTTON_MAIN].color = Color.Lerp(baseColor_, changeColor_, colorRad_);
			}
			if (colorRate_ >= 1.0f) {
				colorStartTime_ = substractTime_;
			}
			// 色の基準
			if (baseTime_[colorCount] <= substractTime_) {
				// 表示色と変化色の入れ替わりタイミング
				spr[(int)SPRTURN.TIME_MAIN].color = baseColor_;
				// Stages 1 and 2 restart the size pulse, speed up the colour cycle and load the
				// next colour pair. Stage 2 also starts the countdown. colorCount caps at 3, so
				// past the last threshold the block re-enters without changing stage.
				switch (colorCount) {
				case 1:
					// tex[0]のサイズを変更する
					degStartTime_ = substractTime_;
					colorLimitTime_ = 1.0f;
					baseColor_ = uiCotrol.GetColorState(UIControl.COLORSTATE.TIME_1_3_BASE);
					changeColor_ = uiCotrol.GetColorState(UIControl.COLORSTATE.TIME_1_3);
					break;
				case 2:
					degStartTime_ = substractTime_;
					colorLimitTime_ = 0.5f;
					baseColor_ = uiCotrol.GetColorState(UIControl.COLORSTATE.TIME_2_3_BASE);
					changeColor_ = uiCotrol.GetColorState(UIControl.COLORSTATE.TIME_2_3);
					isCountDownF_ = true;
					countDownStartTime_ = substractTime_;
					break;
				case 3:
					break;
				}
				colorCount = Mathf.Min(baseTime_.Length - 1, colorCount + 1);
			}
			// サイズの拡大縮小変更
			nowTime_ = substractTime_ - degStartTime_;
			// Size pulse over 0.2 seconds from the start or a stage change: alpha rises to 1 and
			// scale goes 1 → 1.5 → 1. For example, at 0.1 seconds the rate is 0.5, sine is 1 and
			// scale is 1.5. Afterwards it rests at alpha 1, scale 1.
			float degRate_ = Mathf.Min(nowTime_ / degLimitTime_, 1.0f);
			float deg_ = 180.0f * degRate_;
			float rad_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);
			//	tex[0]
			tex[(int)TEXTURN.TIME_MAIN].alpha = degRate_;
			tex[(int)TEXTURN.TIME_MAIN].transform.localScale = Vector3.one + (Vector3.one * rad_ * 0.5f);
			//	tex[1]
			tex[(int)TEXTURN.TIME_OUT].alpha = degRate_;
			tex[(int)TEXTURN.TIME_OUT].transform.localScale = Vector3.one + (Vector3.one * rad_ * 0.5f);
			// Watches for the flag turning on, finishing any fade-out in progress. On the change
			// it resets the button scale and starts a 0.2 second fade-in.
			if (!isIimeOKF_) {
				isIimeOKF_ = GetTimeOkF();
				if (isTimeOkChangeF_) {
					//	tex[2]
					float nowTime_rate_ = (Time.realtimeSinceStartup - timeOkStart_) / timeOkLimit_;
					tex[(int)TEXTURN.BUTTON_MAIN].alpha = Mathf.Min(1.0f - nowTime_rate_, tex[(int)TEXTURN.BUTTON_MAIN].alpha);
					if (nowTime_rate_ >= 1.0f) {
						isTimeOkChangeF_ = false;
					}
				}
				if (isIimeOKF_) {
					//	tex[2]
					tex[(int)TEXTURN.BUTTON_MAIN].transform.localScale = Vector3.one;
					timeOkStart_ = Time.realtimeSinceStartup;
					isTimeOkChangeF_ = true;
				}
			}
			// While the flag is on, the button fades in with Max and then follows the size pulse
			// at a 0.2 swell and the colour pulse. When the flag drops, the Min fade-out above
			// takes over on the next frame.
			if (isIimeOKF_) {
				isIimeOKF_ = GetTimeOkF();
				if (isTimeOkChangeF_) {
					float nowTime_rate_ = (Time.realtimeSinceStartup - timeOkStart_) / timeOkLimit_;
					tex[(int)TEXTURN.BUTTON_MAIN].alpha = Mathf.Max(tex[(int)TEXTURN.BUTTON_MAIN].alpha, nowTime_rate_);
					if (nowTime_rate_ >= 1.0f) {
						isTimeOkChangeF_ = false;
					}
				}
				else {
					//	tex[2]
					tex[(int)TEXTURN.BUTTON_MAIN].alpha = degRate_;
					tex[(int)TEXTURN.BUTTON_MAIN].transform.localScale = Vector3.one + (Vector3.one * rad_ * 0.2f);
				}
				if (!isIimeOKF_) {
					timeOkStart_ = Time.realtimeSinceStartup;
					isTimeOkChangeF_ = true;
				}
			}
			// Each one-second cycle, the back label fades out and swells to 1.2 over 0.3 seconds.
			// The caption fading out and the front label fading in happen only once, because Min
			// and Max hold their reached values.
			if (isCountDownF_) {
				float cdNowTime_ = substractTime_ - countDownStartTime_;
				countDownRate_ = cdNowTime_ / countDownLimitTime_;
				float cdRate_ = Mathf.Min(1.0f, cdNowTime_ / 0.3f);
				float cdDeg_ = 180.0f * cdRate_;
				float cdrad_ = Mathf.Sin(cdDeg_ * Mathf.Deg2Rad);
				// sprをフェードアウト
				spr[(int)SPRTURN.BUTTON_LBL].alpha = Mathf.Min(spr[(int)SPRTURN.BUTTON_LBL].alpha, Mathf.Lerp(1.0f, 0.0f, cdRate_));
				// lblをフェードイン
				lbl[(int)LBLTURN.TIME_LBL_MAIN].alpha = Mathf.Max(lbl[(int)LBLTURN.TIME_LBL_MAIN].alpha, Mathf.Lerp(0.0f, 1.0f, cdRate_));
				// 時間表示UIをラベルの後ろで少し大きくせながらフェードアウトさせる
				lbl[(int)LBLTURN.TIME_LBL_BACK].alpha = 1.0f - cdRate_;
				lbl[(int)LBLTURN.TIME_LBL_BACK].transform.localScale = Vector3.one + (Vector3.one * cdrad_ * 0.2f);
				//　前に表示するデジタル
				lbl[(int)LBLTURN.TIME_LBL_MAIN].text = (((int)baseTime_[colorCount]) - ((int)substractTime_)).ToString();
				//　後ろに表示するデジタル
				lbl[(int)LBLTURN.TIME_LBL_BACK].text = (((int)baseTime_[colorCount]) - ((int)substractTime_)).ToString();
				// Both labels show the threshold minus whole elapsed seconds. colorCount is
				// already 3 by this point, so a limit of 90 with 83.4 elapsed shows 7.
				if (countDownRate_ >= 1.0f) {
					countDownStartTime_ = substractTime_;
				}
			}
			// Ends on a TIME_END or BUTTON_OUT request or at the limit. The null check at the top
			// ends it if ConnectControl.self is gone.
			if (state == TURNSTATE.TIME_END ||
				state == TURNSTATE.BUTTON_OUT ||
				rate_ >= 1.0f) {
				break;
			}
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Over 0.2 seconds this winds the hand to the start angle plus 360, shifts its colour and
	/// fades out the rings, button and labels while doubling their size. A 40° sine overshoot on
	/// the hand lasts 0.5 seconds and decides the end.
	/// </summary>
	private IEnumerator Time_End() {
		// スコアを止めてフェードアウト
		Color baseColor_ = spr[(int)SPRTURN.TIME_MAIN].color;
		Color changeColor_ = uiCotrol.GetColorState(UIControl.COLORSTATE.MAX);
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		float eulerlimitTime_ = 0.5f;
		Vector3 nowEuler_ = spr[(int)SPRTURN.TIME_MAIN].transform.localRotation.eulerAngles;
		// eulerAngles reports 0 to 360, so the hand always travels forward to 450°. For example,
		// from 300° it turns 150° more.
		Vector3 baseEuler_ = startTimeEuler + Vector3.forward * 360.0f;
		SetTimeOkF(false);
		while (true) {
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = Mathf.Min(nowTime_ / limitTime_, 1.0f);
			//	回転を止める
			Vector3 euler_ = nowEuler_ + Vector3.forward * ((baseEuler_.z - nowEuler_.z) * rate_);
			float eulerRate_ = Mathf.Min(nowTime_ / eulerlimitTime_, 1.0f);
			float deg_ = 180.0f * eulerRate_;
			float rad_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);
			Vector3 calcEuler_ = Vector3.forward * (40.0f * rad_);
			euler_ += calcEuler_;
			spr[(int)SPRTURN.TIME_MAIN].transform.localRotation = Quaternion.Euler(euler_);
			//	赤くなっていく
			spr[(int)SPRTURN.TIME_MAIN].color = Color.Lerp(baseColor_, changeColor_, rate_);
			//	他のUIを消していく
			spr[(int)SPRTURN.BUTTON_LBL].alpha = Mathf.Min(spr[(int)SPRTURN.BUTTON_LBL].alpha, Mathf.Lerp(1.0f, 0.0f, rate_));
			//	time内
			tex[(int)TEXTURN.TIME_MAIN].alpha = 1.0f - rate_;
			tex[(int)TEXTURN.TIME_MAIN].transform.localScale = Vector3.one + (Vector3.one * rate_);
			//	外枠
			tex[(int)TEXTURN.TIME_OUT].alpha = 1.0f - rate_;
			tex[(int)TEXTURN.TIME_OUT].transform.localScale = Vector3.one + (Vector3.one * rate_);
			//	ターンボタン
			tex[(int)TEXTURN.BUTTON_MAIN].alpha = 1.0f - rate_;
			tex[(int)TEXTURN.BUTTON_MAIN].transform.localScale = Vector3.one + (Vector3.one * rate_);
			lbl[(int)LBLTURN.TIME_LBL_MAIN].alpha = Mathf.Min(1.0f - rate_, lbl[(int)LBLTURN.TIME_LBL_MAIN].alpha);
			lbl[(int)LBLTURN.TIME_LBL_BACK].alpha = Mathf.Min(1.0f - rate_, lbl[(int)LBLTURN.TIME_LBL_BACK].alpha);
			if (eulerRate_ >= 1.0f) {
				break;
			}
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Blends the holder's Euler angles from their current values to -80 on Y over 0.2 seconds
	/// while the caption fades in.
	/// </summary>
	private IEnumerator Button_IN() {
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		Vector3 nowEuler_ = buttonHolder.transform.localRotation.eulerAngles;
		Vector3 changeEuler_ = endButtonHolderEuler;
		spr[(int)SPRTURN.BUTTON_LBL].alpha = 1.0f;
		while (true) {
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = Mathf.Min(nowTime_ / limitTime_, 1.0f);
			Vector3 euler_ = Vector3.Lerp(nowEuler_, changeEuler_, rate_);
			buttonHolder.transform.localRotation = Quaternion.Euler(euler_);
			spr[(int)SPRTURN.BUTTON_LBL].alpha = Mathf.Lerp(0.0f, 1.0f, rate_);
			if (rate_ >= 1.0f) {
				break;
			}
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// A holder left at -80 reads back as 280 from eulerAngles, so it turns 80° forward to 360 and
	/// faces front again.
	/// </summary>
	private IEnumerator Button_OUT() {
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		Vector3 nowEuler_ = buttonHolder.transform.localRotation.eulerAngles;
		Vector3 changeEuler_ = Vector3.up * 360.0f;
		while (true) {
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = Mathf.Min(nowTime_ / limitTime_, 1.0f);
			Vector3 euler_ = Vector3.Lerp(nowEuler_, changeEuler_, rate_);
			buttonHolder.transform.localRotation = Quaternion.Euler(euler_);
			if (rate_ >= 1.0f) {
				break;
			}
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Acts only when the current phase's flag is unset and GetSendCor is true. If ConnectControl's
	/// error type 0 flag is set, it opens the caution dialog instead. MAIN always ends the turn,
	/// the tutorial phases only when the tutorial step accepts it, and other phases do nothing.
	/// </summary>
	public void OnClick_Phase() {
		Debug.Log("OnClick_Phase");
		bool debugF = true;
		// 押せないフラグが立っているのなら、押せない場所をおしている
		bool phaseMyF = uiCotrol.GetPhaseF(uiCotrol.GetNowPhase());
		// まだパケットが送られてはいない
		bool sendF = uiCotrol.GetSendCor();
		bool errorF = ConnectControl.self != null ? ConnectControl.self.GetErrorTypeF(0) : false;
		if (debugF) {
			if (phaseMyF) { debugF = false; }
		}
		if (debugF) {
			if (!sendF) { debugF = false; }
		}
		if (debugF && errorF) {
			PnlBattleCaution_Dialog.STATE state = PnlBattleCaution_Dialog.STATE.WINDOW_IN;
			PnlBattleCaution_Dialog.MAINSTATUS mainState = PnlBattleCaution_Dialog.MAINSTATUS.ERRORNOT_USE;
			uiCotrol.SetCautionDialog(state, mainState);
			debugF = false;
		}
		if (debugF) {
			TCGCommon.PHASE phase = uiCotrol.GetNowPhase();
			switch (phase) {
			case TCGCommon.PHASE.REBOOT:
				break;
			case TCGCommon.PHASE.MAIN:
				Vector3 pos = CollControl.self.GetCollBase().GetPos(Input.mousePosition);
				EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.TAPEFFECT, pos);
				uiCotrol.SetPhaseF(TCGCommon.PHASE.MAIN, true);
				ConnectControl.self.StartSe(SoundConfig.SE_Type.TURN_END);
				break;
			case TCGCommon.PHASE.TUTORIAL_01:
				bool okf = ConnectControl.self.TutorialSelectOK(TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_11_MAIN_END, 0, false, false, false);
				if (okf) {
					Vector3 pos_ = CollControl.self.GetCollBase().GetPos(Input.mousePosition);
					EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.TAPEFFECT, pos_);
					uiCotrol.SetPhaseF(TCGCommon.PHASE.TUTORIAL_01, true);
					ConnectControl.self.StartSe(SoundConfig.SE_Type.TURN_END, false);
				}
				break;
			case TCGCommon.PHASE.TUTORIAL_02:
				bool okf_01 = ConnectControl.self.TutorialSelectOK(TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_10_MAIN_END, 0, false, false, false);
				// Later checks run only if the earlier ones failed, so the first accepting
				// tutorial step ends the turn.
				bool okf_02 = okf_01 || ConnectControl.self.TutorialSelectOK(TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_22_MAIN_END, 0, false, false, false);
				bool okf_03 = okf_02 || ConnectControl.self.TutorialSelectOK(TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_35_MAIN_END, 0, false, false, false);
				bool okf_04 = okf_03 || ConnectControl.self.TutorialSelectOK(TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_50_MAIN_END, 0, false, false, false);
				if (okf_04) {
					Vector3 pos_ = CollControl.self.GetCollBase().GetPos(Input.mousePosition);
					EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.TAPEFFECT, pos_);
					ConnectControl.self.StartSe(SoundConfig.SE_Type.TURN_END, false);
					uiCotrol.SetPhaseF(TCGCommon.PHASE.TUTORIAL_02, true);
				}
				break;
			default:
				break;
			}
		}
	}

	private void SetTimeOkF(bool f_) {
		time_OKF = f_;
	}

	private bool GetTimeOkF() {
		return time_OKF;
	}

	public Vector3 GetWorldPos(PnlCenterUI.WORLD_POS state_) {
		Vector3 pos = Vector3.zero;
		switch (state_) {
		case PnlCenterUI.WORLD_POS.TURN_BUTTON_POS:
			//	.frame01はbuttonHolderにつけている
			pos = spr[(int)SPRTURN.BUTTON_MAIN].transform.position;
			// Moves the world X 10% toward zero, e.g. 5 becomes 4.5. Any other request returns
			// zero.
			pos = new Vector3(pos.x - (pos.x / 10.0f), pos.y, pos.z);
			break;
		}
		return pos;
	}
}
