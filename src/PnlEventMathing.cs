/*
 * Plays a timed intro for an event match on a UI panel: a red background pulses, a frame spins in
 * and widens, a message fades in, a blur pulses three times, a column of scrolling bars slides in,
 * and the MAIN_CHIKIN sprite opens and bounces. Init stores the three room objects and calls
 * InitParts, which resets every widget, builds the bar clones and turns both room backgrounds
 * blue. SwitchCor(IN) then runs In, which starts each step as its own coroutine and waits out that
 * step's duration before starting the next. GetCorEnd reports whether the sequence handle has been
 * cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// イベントマッチングパネル.
/// </summary>
public class PnlEventMathing: MonoBehaviour
{
	//====================================================================================
	// [PRIVATE]EXCEL_IMPORTに使う要素(つけることで生成時、自動で代入されます).
	//====================================================================================
	[SerializeField] private UISprite[] uiSprites = new UISprite[(int)SPRITE.MAX];
	/// <summary>
	/// Indexed by TEXTURE in the same way as uiSprites; OnDestroy clears each entry's material and
	/// texture.
	/// </summary>
	[SerializeField] private UITexture[] uiTextures = new UITexture[(int)TEXTURE.MAX];
	[SerializeField] private UILabel[] uiLabels = new UILabel[(int)LABEL.MAX];

	//====================================================================================
	// [PROTECTED]EXCEL_IMPORTの要素以外で使うもの(SerializeField).
	//====================================================================================
	[SerializeField] private MAINSTATE mainState;
	/// <summary>
	/// Its window height decides how many bars InitParts creates, and it is handed to each bar for
	/// sizing.
	/// </summary>
	[SerializeField] private UIPanel pnl;
	/// <summary>
	/// Parent of every bar clone; InitParts moves it to (-130, 600) and tilts it 15 degrees, and
	/// each bar then sits below the previous one in its local space.
	/// </summary>
	[SerializeField] private GameObject barObj;
	[SerializeField] private UIWidget chikenWgt;
	/// <summary>
	/// Template bar: it is cloned to fill eventParts and then deactivated, so only the clones are
	/// shown.
	/// </summary>
	[SerializeField] private PnlEventMathing_Parts eventParts_Base;

	//====================================================================================
	// [PROTECTED]その他.
	//====================================================================================
	private Coroutine cor;
	private PnlRoomMathing pnlRoom;
	private PnlRoomMathing_BG pnlRoomBG;
	private RoomMathing_BG roomBG;
	/// <summary>
	/// Allocated only on the first InitParts call; later calls keep its length and re-initialise
	/// the same clones.
	/// </summary>
	private PnlEventMathing_Parts[] eventParts;
	//====================================================================================
	// [PRIVATE]固定の値.
	//====================================================================================
	private int frameWidth_Start = 375;
	private int frameWidth_End = 800;
	/// <summary>
	/// Starting z angle in degrees: the main frame starts at +135 and its parts sprite at -135, and
	/// Frame_In turns them to +180 and -180.
	/// </summary>
	private float startRot = 135;

	//==================================================================================
	// 列挙.
	//==================================================================================
	public enum MAINSTATE
	{
		IN,
		OUT,
		MAX,
	}

	/// <summary>
	/// Index into uiSprites; MAX is the array size, not a sprite.
	/// </summary>
	public enum SPRITE
	{
		MAIN_FRAME,
		MAIN_FRAME_PARTS,
		MAIN_FRAME_BLUR,
		BG,
		MAIN_CHIKIN,
		MAIN_CHIKIN_FRAME_01,
		MAIN_CHIKIN_FRAME_02,
		MAIN_CHIKIN_FRAME,
		MAX,
	}

	public enum TEXTURE
	{
		MAIN_FRAME_BLUR,

		MAX,
	}

	public enum LABEL
	{
		MAIN_TEXT,

		MAX,
	}

	//==================================================================================
	// 破棄時の処理.
	//==================================================================================
	private void OnDestroy()
	{
		// Drops each UITexture's material and texture references as the panel is destroyed.
		for(int texture_=0;texture_< uiTextures.Length; texture_++)
		{
			uiTextures[texture_].material = null;
			uiTextures[texture_].mainTexture = null;
		}
	}
	//==================================================================================
	// 初期化時の処理.
	//==================================================================================
	public void Init(PnlRoomMathing pnlRoom_,PnlRoomMathing_BG pnlRoomBg_, RoomMathing_BG roomBG_,string text_)
	{
		// The room references must be stored before InitParts runs, because it switches both room
		// backgrounds at its end.
		SetPnlRoom(pnlRoom_);
		SetPnlRoomBG(pnlRoomBg_);
		SetRoomBG(roomBG_);
		InitParts(text_);
	}

	//==================================================================================
	// パーツの初期化.
	//==================================================================================
	public void InitParts(string text_)
	{
		//!===========================================================================.
		//! スプライト.
		//!===========================================================================.
		for(int sprite_=0;sprite_<uiSprites.Length; sprite_++)
		{
			SPRITE sprite = (SPRITE)sprite_;
			UISprite uiSprite = uiSprites[sprite_];
			switch (sprite)
			{
				//============================
				// メインフレーム.
				//============================
			case SPRITE.MAIN_FRAME:
				// The frame starts as a transparent 375-pixel square turned 135 degrees; Frame_In
				// shows, rotates and widens it.
				uiSprite.width = frameWidth_Start;
				uiSprite.height = frameWidth_Start;
				uiSprite.transform.localRotation = Quaternion.Euler(Vector3.forward * startRot);
				uiSprite.alpha = 0;
				break;
			//============================
			// メインフレームのパーツ.
			//============================
			case SPRITE.MAIN_FRAME_PARTS:
				// Turned the opposite way to the main frame so the two counter-rotate in Frame_In.
				uiSprite.transform.localRotation = Quaternion.Euler(Vector3.back * startRot);
				uiSprite.alpha = 1;
				break;
			//============================
			// メインフレームのぼかし.
			//============================
			case SPRITE.MAIN_FRAME_BLUR:
				// The blur sprite starts hidden; Frame_In sets it to full alpha on its first frame
				// and then fades it out.
				uiSprite.transform.localScale = Vector3.one;
				uiSprite.alpha = 0;
				break;
			//============================
			// 赤い背景.
			//============================
			case SPRITE.BG:
				// The background colour stays red; Bg_In only drives its alpha.
				uiSprite.color = Color.red;
				uiSprite.alpha = 0;
				break;
			//============================
			// ELECHIKI画像.
			//============================
			case SPRITE.MAIN_CHIKIN:
				// A zero y-scale collapses the image vertically until Elechiki_In grows it back to
				// scale one.
				uiSprite.transform.localScale = new Vector3(1, 0, 1);
				break;
			//============================
			// ELECHIKI枠01.
			//============================
			case SPRITE.MAIN_CHIKIN_FRAME_01:
			case SPRITE.MAIN_CHIKIN_FRAME_02:
				// Both frame halves start empty and are filled together by Elechiki_In.
				uiSprite.fillAmount = 0;
				break;
			//============================
			// ELECHIKI枠.
			//============================
			case SPRITE.MAIN_CHIKIN_FRAME:
				// A zero x-scale collapses the frame horizontally until Elechiki_In opens it.
				uiSprite.transform.localScale = new Vector3(0, 1, 1);
				break;
			}
		}

		//!===========================================================================.
		//! テクスチャ.
		//!===========================================================================.
		for(int texture_=0;texture_< uiTextures.Length; texture_++)
		{
			TEXTURE texture = (TEXTURE)texture_;
			UITexture uiTexture = uiTextures[texture_];
			switch (texture)
			{
			//============================
			// フレームブラー.
			//============================
			case TEXTURE.MAIN_FRAME_BLUR:
				// The blur texture stays hidden until FaramWait pulses it.
				uiTexture.alpha = 0;
				break;
			}
		}
		//!===========================================================================.
		//! ラベル.
		//!===========================================================================.
		for(int label_=0;label_< uiLabels.Length; label_++)
		{
			LABEL label = (LABEL)label_;
			UILabel uiLabel = uiLabels[label_];
			switch (label)
			{
			case LABEL.MAIN_TEXT:
				// Only an exact empty string selects the built-in message; any other value,
				// including null, is used as given. In passes the label's current text back in, so
				// the text chosen here survives a replay.
				uiLabel.text = text_==string.Empty? "侵入者[Electric Chicken Service]と遭遇しました!!\n\n[Electric Chicken Service]はスゴ腕のハッカー集団。\nウォーブレ世界の秩序を乱す存在です。\nあなたの力で、このならず者集団を撃退して下さい!!\n見事撃退に成功した暁には特別報酬を付与させて頂きます!!\n\nGood Luck!!" : text_;
				uiLabel.alpha = 0;
				break;
			}
		}

		chikenWgt.alpha = 1;

		float startPosX_ = -130;
		float startPosY_ = 600;

		// Bars are offset downward from this origin by their index times their height, as set in
		// each bar's InitParts.
		barObj.transform.localPosition = new Vector3(startPosX_, startPosY_, 0);
		barObj.transform.localRotation = Quaternion.Euler(Vector3.forward * 15);

		// Counts the bars needed to reach from the start height down past the bottom edge, plus
		// one. Example: a window height of 720 gives a limit of -360; with bars 100 high, pos_
		// steps through 600, 500 … -300, ten passes, so count_ ends at 11.
		int count_ = 1;

		float pos_ = startPosY_;
		float limitPosY_ = -1.0f * GetPnl().GetWindowSize().y / 2;
		PnlEventMathing_Parts parts_ = eventParts_Base;
		float partsHeight = parts_.GetBgHeight();

		while(pos_ > limitPosY_)
		{
			count_++;
			pos_ -= partsHeight;
		}

		// The array is sized only once, so a later change in window size or bar height does not
		// change the number of bars.
		if(eventParts==null)
		{
			eventParts = new PnlEventMathing_Parts[count_];
		}
		for(int parts_num = 0;parts_num < eventParts.Length;parts_num++)
		{
			// Clones are made only for empty slots, so a repeated InitParts reuses the existing
			// bars.
			if(eventParts[parts_num]==null)
			{
				eventParts[parts_num] = Instantiate(parts_);
			}

			// Parenting to barObj makes each bar inherit its tilt; the bar's Init then places and
			// hides it according to its index.
			eventParts[parts_num].transform.SetParent(barObj.transform);
			eventParts[parts_num].Init(pnl, parts_num);
		}

		// Hiding the template after cloning keeps it from ever showing as a bar itself.
		eventParts_Base.gameObject.SetActive(false);

		// Resets both room backgrounds to blue; Frame_In turns them red when the frame appears.
		GetRoomBG().SwitchCor(RoomMathing_BG.MAINSTATE.CHANGE_COLOR, RoomMathing_BG.COLORSTATE.BLUE);
		GetPnlRoomBG().SwitchCor(PnlRoomMathing_BG.MAINSTATE.CHANGE_COLOR, PnlRoomMathing_BG.COLORSTATE.BLUE);
	}

	//==================================================================================
	// コルーチン切り替え.
	//==================================================================================
	public void SwitchCor(MAINSTATE mainState_)
	{
		switch (mainState_)
		{
		case MAINSTATE.IN:
			// Each call starts a new In sequence and stores its handle in cor.
			cor = StartCoroutine(In());
			break;
		}
	}

	//==================================================================================
	// 登場.
	//==================================================================================
	private IEnumerator In()
	{
		// These step durations add up to 12 seconds: 3 for the background, 1.0 for the frame, 0.2
		// for the label, 4.5 for the blur pulses, 0.5 for the bars, 1.5 for the MAIN_CHIKIN entry,
		// a 0.5 pause and 0.8 for the bounce.
		float bgLimitTime = 3.0f;
		float frameBlurTime = 0.2f;
		float frameRotTime = 0.6f;
		float frameInTime = 0.2f;
		float lblInTime = 0.2f;

		float farameWaitTime_01 = 1.5f;
		float farameWaitTime_02 = 1.5f;
		float farameWaitTime_03 = 1.5f;

		float barCreateTime = 0.5f;
		float elechikiFrameInTime = 0.5f;
		float elechikiFrame_Parts_InTime = 0.5f;
		float elechikiMainTime = 0.5f;

		float endWaitTime = 0.5f;

		float elechikiUpTime = 0.5f;
		float elechikiDownTime = 0.3f;

		// Resets every widget before playing, reusing the current label text so a replay starts
		// from the same state; existing bars are reused, not recreated.
		InitParts(uiLabels[(int)LABEL.MAIN_TEXT].text);

		// The sound plays across the whole sequence and is stopped by StopSe at the end.
		GetPnlRoom().StartSE(GetPnlRoom().GetSeType(), true);

		// Each step runs as its own coroutine while this one waits exactly that step's total time,
		// so the steps play back to back; changing a step's duration means keeping the matching
		// wait sum in line with it.
		StartCoroutine(Bg_In(bgLimitTime));
		yield return new WaitForSeconds(bgLimitTime);
		StartCoroutine(Frame_In(frameBlurTime, frameRotTime, frameInTime));
		yield return new WaitForSeconds(frameBlurTime + frameRotTime + frameInTime);
		StartCoroutine(Lbl_In(lblInTime));
		yield return new WaitForSeconds(lblInTime);
		StartCoroutine(FaramWait(farameWaitTime_01, farameWaitTime_02, farameWaitTime_03));
		yield return new WaitForSeconds(farameWaitTime_01 + farameWaitTime_02 + farameWaitTime_03);
		StartCoroutine(Bar_In(barCreateTime));
		yield return new WaitForSeconds(barCreateTime);
		StartCoroutine(Elechiki_In(elechikiFrameInTime, elechikiFrame_Parts_InTime, elechikiMainTime));
		yield return new WaitForSeconds(elechikiFrameInTime + elechikiFrame_Parts_InTime + elechikiMainTime);
		yield return new WaitForSeconds(endWaitTime);
		StartCoroutine(Elechiki_Out(elechikiUpTime, elechikiDownTime));
		yield return new WaitForSeconds(elechikiUpTime + elechikiDownTime);

		GetPnlRoom().StopSe();
		
		// cor is cleared only here, after the last step, so GetCorEnd turns true once the whole
		// sequence has played.
		cor = null;
		yield break;
	}

	//==================================================================================
	// 背景.
	//==================================================================================
	private IEnumerator Bg_In(float bgLimitTime_)
	{
		// Plays three sine pulses of the red background, each a third of bgLimitTime_, with peaks
		// growing by fadeBase_. At 3 s, each pulse lasts 1 s and peaks at alpha 0.25, 0.5 and then
		// 0.75.
		int count_ = 1;
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = bgLimitTime_ / 3;

		float fadeBase_ = 0.25f;
		UISprite bg_ = uiSprites[(int)SPRITE.BG];

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = Mathf.Min(1, nowTime_ / limitTime_);

			// The sine over 0 to 180 degrees rises from 0 to 1 and back to 0, so each pulse starts
			// and ends nearly invisible.
			float sin_ = Mathf.Sin(Mathf.Deg2Rad * 180 * (rate_)) * fadeBase_ * count_;

			bg_.alpha = sin_;

			// The timer restarts after each pulse, and the loop ends after the third one.
			if (rate_ >= 1)
			{
				startTime_ = Time.realtimeSinceStartup;
				if (count_ == 3)
				{
					break;
				}
				count_++;
			}

			yield return null;
		}

		yield break;
	}

	//==================================================================================
	// フレーム.
	//==================================================================================
	private IEnumerator Frame_In(float frameBlurTime_,float frameRotTime_, float frameInTime_)
	{
		// Switching both room backgrounds to red here makes the colour change coincide with the
		// frame appearing.
		GetRoomBG().SwitchCor(RoomMathing_BG.MAINSTATE.CHANGE_COLOR, RoomMathing_BG.COLORSTATE.RED);
		GetPnlRoomBG().SwitchCor(PnlRoomMathing_BG.MAINSTATE.CHANGE_COLOR, PnlRoomMathing_BG.COLORSTATE.RED);
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = frameBlurTime_;

		UISprite mainFrame = uiSprites[(int)SPRITE.MAIN_FRAME];
		UISprite mainFrame_Blur = uiSprites[(int)SPRITE.MAIN_FRAME_BLUR];
		UISprite mainFrame_Parts = uiSprites[(int)SPRITE.MAIN_FRAME_PARTS];

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			// Phase 1: the frame becomes fully visible at once while the blur sprite fades from 1
			// to 0 on a quartic ease-in; each phase ends once its eased value reaches 1.
			float rate_ = TCGCommon.GetEasing(TCGCommon.EASING.Quartic_IN, 0, 1.0f, nowTime_, limitTime_);

			mainFrame.alpha = 1;
			mainFrame_Blur.alpha = 1 - rate_;

			if (rate_ >= 1)
			{
				break;
			}

			yield return null;
		}
		startTime_ = Time.realtimeSinceStartup;
		limitTime_ = frameRotTime_;

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = TCGCommon.GetEasing(TCGCommon.EASING.Exponential_OUT, 0, 1.0f, nowTime_, limitTime_);

			// Phase 2: both sprites turn a further 45 degrees in opposite directions, from +135 to
			// +180 and from -135 to -180, easing out.
			Vector3 mainFrame_Vec3_ = Vector3.Lerp(Vector3.forward * startRot, Vector3.forward * 180,rate_);
			Vector3 mainFrame_Parts_Vec3_ = Vector3.Lerp(Vector3.back * startRot, Vector3.back * 180, rate_);

			mainFrame.transform.localRotation = Quaternion.Euler(mainFrame_Vec3_);
			mainFrame_Parts.transform.localRotation = Quaternion.Euler(mainFrame_Parts_Vec3_);

			if (rate_ >= 1)
			{
				break;
			}

			yield return null;
		}

		startTime_ = Time.realtimeSinceStartup;
		limitTime_ = frameInTime_;

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = TCGCommon.GetEasing(TCGCommon.EASING.Quartic_OUT, 0, 1.0f, nowTime_, limitTime_);

			// Phase 3: only the width grows, from 375 to 800, so the square frame stretches into a
			// wide box; the cast truncates to whole pixels.
			mainFrame.width =(int)Mathf.Lerp(frameWidth_Start,frameWidth_End, rate_);

			if (rate_ >= 1)
			{
				break;
			}

			yield return null;
		}
		
		yield break;
	}

	//==================================================================================
	// ラベル.
	//==================================================================================
	private IEnumerator Lbl_In(float windowInTime_)
	{
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = windowInTime_;

		UILabel mainText = uiLabels[(int)LABEL.MAIN_TEXT];
		UISprite mainFrame_Parts = uiSprites[(int)SPRITE.MAIN_FRAME_PARTS];

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			// Linear over windowInTime_: the text fades from 0 to 1 while the frame parts dim from
			// 1 to 0.5.
			float rate_ = Mathf.Min(1, nowTime_ / limitTime_);

			mainFrame_Parts.alpha = 1 - (rate_ *0.5f);
			mainText.alpha = rate_;

			if (rate_ >= 1)
			{
				break;
			}

			yield return null;
		}
		
		yield break;
	}

	//==================================================================================
	// 待機.
	//==================================================================================
	private IEnumerator FaramWait(float farameWaitTime_01_,float farameWaitTime_02_,float farameWaitTime_03_)
	{
		// Pulses the blur texture three times, each a sine from 0 up to 1 and back to 0 over its
		// own duration, 1.5 s each when called from In.
		float startTime_ = Time. realtimeSinceStartup;
		float limitTime_ = farameWaitTime_01_;

		UITexture mainFrame_Blur_ = uiTextures[(int)TEXTURE.MAIN_FRAME_BLUR];

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = Mathf.Min(1, nowTime_ / limitTime_);

			float sin_ = Mathf.Sin(Mathf.Deg2Rad * 180 * (rate_));

			mainFrame_Blur_.alpha = sin_;

			if (rate_ >= 1)
			{
				break;
			}

			yield return null;
		}

		startTime_ = Time.realtimeSinceStartup;
		limitTime_ = farameWaitTime_02_;

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = Mathf.Min(1, nowTime_ / limitTime_);

			float sin_ = Mathf.Sin(Mathf.Deg2Rad * 180 * (rate_));

			mainFrame_Blur_.alpha = sin_;

			if (rate_ >= 1)
			{
				break;
			}

			yield return null;
		}

		startTime_ = Time.realtimeSinceStartup;
		limitTime_ = farameWaitTime_03_;

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = Mathf.Min(1, nowTime_ / limitTime_);

			float sin_ = Mathf.Sin(Mathf.Deg2Rad * 180 * (rate_));

			mainFrame_Blur_.alpha = sin_;

			if (rate_ >= 1)
			{
				break;
			}

			yield return null;
		}
		
		yield break;
	}

	//==================================================================================
	// バー生成.
	//==================================================================================
	private IEnumerator Bar_In(float barCreateTime_)
	{
		// Spreads the bar starts evenly: 0.5 s across 11 bars starts one about every 0.045 s.
		float waitTime_ = barCreateTime_ / eventParts.Length;
		int count_ = 0;

		for (int access_Num = 0; access_Num < eventParts.Length; access_Num++)
		{
			// Picks bars alternately from the two ends toward the middle: with 5 bars, access_Num
			// 0 to 4 maps to 0, 4, 1, 3, 2.
			int access_ = (access_Num % 2 == 0) ? access_Num - ((int)(access_Num / 2)) : (eventParts.Length - 1) - ((int)(access_Num / 2));
			
			// Each bar's own In slides it in and starts its texture scrolling; this loop does not
			// wait for that to finish.
			eventParts[access_].SwitchCor(PnlEventMathing_Parts.MAINSTATE.IN);

			if (access_Num % 2 == 1)
			{
				count_++;
			}

			yield return new WaitForSeconds(waitTime_);
		}

		yield break;
	}

	//==================================================================================
	// ELECHIKIを表示.
	//==================================================================================
	private IEnumerator Elechiki_In(float elechikiFrameInTime_, float elechikiFrame_Parts_InTime_, float elechikiMainTime_)
	{
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = elechikiFrameInTime_;

		//!========================================================================.
		//! ELECHIKIのフレーム.
		//!========================================================================.
		UISprite elechikiFrame_ = uiSprites[(int)SPRITE.MAIN_CHIKIN_FRAME];
		// Captured start scale is (0,1,1) from InitParts, so the lerp to one opens the frame
		// horizontally.
		Vector3 elechikiFrame_Scale_ = elechikiFrame_.transform.localScale;

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = TCGCommon.GetEasing(TCGCommon.EASING.Exponential_OUT, 0, 1.0f, nowTime_, limitTime_);

			elechikiFrame_.transform.localScale = Vector3.Lerp(elechikiFrame_Scale_,Vector3.one, rate_);

			if (rate_ >= 1)
			{
				break;
			}

			yield return null;
		}

		startTime_ = Time.realtimeSinceStartup;
		limitTime_ = elechikiFrame_Parts_InTime_;

		//!========================================================================.
		//! ELECHIKIのフレームのパーツ.
		//!========================================================================.
		UISprite elechikiFrame_01_ = uiSprites[(int)SPRITE.MAIN_CHIKIN_FRAME_01];
		UISprite elechikiFrame_02_ = uiSprites[(int)SPRITE.MAIN_CHIKIN_FRAME_02];

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = TCGCommon.GetEasing(TCGCommon.EASING.Exponential_OUT, 0, 1.0f, nowTime_, limitTime_);

			// Both halves fill from 0 to 1 in step.
			elechikiFrame_01_.fillAmount = Mathf.Lerp(0, 1.0f, rate_);
			elechikiFrame_02_.fillAmount = Mathf.Lerp(0, 1.0f, rate_);

			if (rate_ >= 1)
			{
				break;
			}

			yield return null;
		}

		startTime_ = Time.realtimeSinceStartup;
		limitTime_ = elechikiMainTime_;

		//!========================================================================.
		//! ELECHIKI画像.
		//!========================================================================.
		UISprite elechiki_ = uiSprites[(int)SPRITE.MAIN_CHIKIN];
		// Starting from (1,0,1), the image grows vertically to full size after the frame is open.
		Vector3 elechikiFrameMain_Scale_ = elechiki_.transform.localScale;

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = TCGCommon.GetEasing(TCGCommon.EASING.Exponential_OUT, 0, 1.0f, nowTime_, limitTime_);

			elechiki_.transform.localScale = Vector3.Lerp(elechikiFrameMain_Scale_, Vector3.one , rate_);

			if (rate_ >= 1)
			{
				break;
			}

			yield return null;
		}

		yield break;
	}

	//==================================================================================
	// ELECHIKIを非表示.
	//==================================================================================
	private IEnumerator Elechiki_Out(float elechikiUpTime_, float elechikiDownTime_)
	{
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = elechikiUpTime_;
		
		// This variable holds the MAIN_CHIKIN image: its y-scale stretches from 1 to 1.2 here,
		// then returns to 1 in the second loop, leaving it visible at full size.
		UISprite elechikiFrame_ = uiSprites[(int)SPRITE.MAIN_CHIKIN];

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = TCGCommon.GetEasing(TCGCommon.EASING.Exponential_OUT, 0, 1.0f, nowTime_, limitTime_);
			
			elechikiFrame_.transform.localScale = Vector3.one + (Vector3.up * 0.2f * rate_);

			if (rate_ >= 1)
			{
				break;
			}

			yield return null;
		}

		startTime_ = Time.realtimeSinceStartup;
		limitTime_ = elechikiDownTime_;

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = TCGCommon.GetEasing(TCGCommon.EASING.Exponential_OUT, 0, 1.0f, nowTime_, limitTime_);

			// (1 - rate_) takes the stretch back from 0.2 to 0, ending at exactly scale one.
			elechikiFrame_.transform.localScale = Vector3.one + (Vector3.up * 0.2f * (1- rate_));

			if (rate_ >= 1)
			{
				break;
			}

			yield return null;
		}

		yield break;
	}

	//==================================================================================
	// 取得.
	//==================================================================================
	private void SetPnlRoom(PnlRoomMathing pnlRoom_)
	{
		pnlRoom = pnlRoom_;
	}

	private void  SetRoomBG(RoomMathing_BG roomBG_)
	{
		roomBG = roomBG_;
	}

	private void SetPnlRoomBG(PnlRoomMathing_BG pnlRoomBG_)
	{
		pnlRoomBG = pnlRoomBG_;
	}

	private void SetMainState(MAINSTATE mainState_)
	{
		mainState = mainState_;
	}

	private PnlRoomMathing GetPnlRoom()
	{
		return pnlRoom;
	}

	private RoomMathing_BG GetRoomBG()
	{
		return roomBG;
	}

	private PnlRoomMathing_BG GetPnlRoomBG()
	{
		return pnlRoomBG;
	}
	
	private MAINSTATE GetMainState()
	{
		return mainState;
	}
	
	private UIPanel GetPnl()
	{
		return pnl;
	}

	//==================================================================================
	// 設定.
	//==================================================================================
	public bool GetCorEnd()
	{
		// True before SwitchCor(IN) is first called and after In finishes; false only while a
		// sequence is playing.
		return cor == null ? true : false;
	}
}
