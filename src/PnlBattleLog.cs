/*
 * Runs an NGUI battle log window that opens over other UI and lists entries read from
 * ConnectControl. Init caches the sprites, panels and scroll parts from the serialized obj array,
 * then hides the window. SwitchStatus starts one coroutine per transition: WINDOW_IN fades and
 * expands the window, then hands off to LOG_IN, which rebuilds and reveals the rows. WINDOW_OUT
 * starts LOG_OUT and then fades the window away. The status field is shared state: running
 * coroutines poll it to stop early when the opposite transition begins. Row widgets are pooled in
 * logList and logLine, reused by index, and hidden when not needed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PnlBattleLog : MonoBehaviour {
	private UIControl uiControl;
	private PnlTopUI topUI;

	[SerializeField]
	private GameObject[] obj = new GameObject[(int)OBJ.MAX];
	private UILabel[] lbl = new UILabel[(int)LBL.MAX];
	private UISprite[] spr = new UISprite[(int)SPR.MAX];
	[SerializeField]
	private WgtLogParts logParts;
	[SerializeField]
	private List<WgtLogParts> logList = new List<WgtLogParts>();
	[SerializeField]
	private WgtLogParts_Line logLines;
	[SerializeField]
	private List<WgtLogParts_Line> logLine = new List<WgtLogParts_Line>();

	public enum OBJ {
		SPR_BG
	,	SPR_MAIN_PLATE
	,	SPR_BUTTON_LOG
	,	SPR_BUTTON_CLOSE
	,	PNL_MAIN
	,	PNL_SCROLL
	,	OBJ_SCROLLBAR
	,	MAX
	}

	public enum LBL {
		MAX
	}

	public enum SPR {
		BG
	,	MAIN_PLATE
	,	BUTTON_LOG
	,	BUTTON_CLOSE
	,	MAX
	}

	public enum STATUS {
		WINDOW_IN
	,	WINDOW_OUT
	,	LOG_IN
	,	LOG_OUT
	,	MAX
	}
	[SerializeField]
	private STATUS status = STATUS.MAX;

	private UIPanel pnl_;
	private UIPanel pnl_Scroll;
	private UIScrollView Scroll_View;
	private UIScrollBar Scroll_Bar;

	/// <summary>
	/// Entries and headers filled by the last UpdateLog call; Log_In and Log_Out only walk this
	/// many.
	/// </summary>
	private int logCount = 0;
	private int lineCount = 0;

	/// <summary>
	/// Peak alpha of the background dim, which fades between 0 and 0.3.
	/// </summary>
	private float mask_ = 0.3f;

	//------------------------------------------------------------------
	public void Init(UIControl uiControl_, PnlTopUI topUI_) {
		uiControl = uiControl_;
		topUI = topUI_;
		status = STATUS.MAX;
		InitParts(true);
		gameObject.SetActive(false);
	}
	//------------------------------------------------------------------
	private void OnDestroy() {
		logList.Clear();
		logLine.Clear();
	}
	//------------------------------------------------------------------
	private void InitParts(bool initF) {
		// Component references are resolved only when initF is true, while the second loop resets
		// the visuals on every call. The templates are hidden so only their clones show.
		if (initF) {
			logParts.gameObject.SetActive(false);
			logLines.gameObject.SetActive(false);
			for(int i=0;i<(int)OBJ.MAX;i++) {
				OBJ obj_ = (OBJ)i;
				switch(obj_) {
					case OBJ.SPR_BG: spr[(int)SPR.BG] = obj[i].GetComponent<UISprite>(); break;
					case OBJ.SPR_MAIN_PLATE: spr[(int)SPR.MAIN_PLATE] = obj[i].GetComponent<UISprite>(); break;
					case OBJ.SPR_BUTTON_LOG: spr[(int)SPR.BUTTON_LOG] = obj[i].GetComponent<UISprite>(); break;
					case OBJ.SPR_BUTTON_CLOSE: spr[(int)SPR.BUTTON_CLOSE] = obj[i].GetComponent<UISprite>(); break;
					case OBJ.PNL_MAIN: pnl_ = obj[i].GetComponent<UIPanel>(); break;
					case OBJ.PNL_SCROLL: pnl_Scroll = obj[i].GetComponent<UIPanel>(); Scroll_View = obj[i].GetComponent<UIScrollView>(); break;
					case OBJ.OBJ_SCROLLBAR: Scroll_Bar = obj[i].GetComponent<UIScrollBar>(); Scroll_Bar.alpha = 0f; break;
					default: break;
				}
			}
		}

		for (int i=0;i<(int)SPR.MAX;i++) {
			SPR spr_ = (SPR)i;
			switch (spr_) {
				case SPR.BG: spr[i].alpha = 0f; break;
				case SPR.MAIN_PLATE:
					spr[i].alpha = 0f;
					// Collapses the plate vertically so Window_In can grow it from nothing.
					spr[i].transform.localScale = new Vector3(1f, 0f, 1f);
					break;
				case SPR.BUTTON_LOG: break;
				case SPR.BUTTON_CLOSE: break;
				default: break;
			}
		}
	}

	//------------------------------------------------------------------
	// ステータス
	//------------------------------------------------------------------
	private void SetStatus(STATUS status_) {
		status = status_;
	}
	private STATUS GetStatus() {
		return status;
	}

	/// <summary>
	/// Status is set before the coroutine starts, so older coroutines that poll it see the change.
	/// WINDOW_IN activates the GameObject first because Unity cannot start a coroutine on an
	/// inactive object.
	/// </summary>
	public void SwitchStatus(STATUS status_) {
		SetStatus(status_);
		switch (GetStatus()) {
			case STATUS.WINDOW_IN: gameObject.SetActive(true); StartCoroutine(Window_In()); break;
			case STATUS.WINDOW_OUT: StartCoroutine(Window_Out()); break;
			case STATUS.LOG_IN: StartCoroutine(Log_In()); break;
			case STATUS.LOG_OUT: StartCoroutine(Log_Out()); break;
		}
	}
	//------------------------------------------------------
	private IEnumerator Window_In() {
		AndroidBackButtonMgr.self.Push(this, "OnClick_Cancel");

		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		float rate_ = 0f;
		while(true) {
			// Stops the opening animation if a close was requested partway through.
			if((int)GetStatus() == (int)STATUS.WINDOW_OUT) { break; }

			Scroll_View.SetDragAmount(0f,0f,true);
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			rate_ = Mathf.Min(nowTime_/limitTime_, 1f);
			// Rate goes from 0 to 1 over 0.2 s of real time, so timeScale has no effect. Example:
			// at rate 0.5, deg is 90 and sin is 1, giving y scale 1 + 0.2 = 1.2. At rate 1,
			// sin(180°) is about 0, so the scale settles at 1 and the plate overshoots before
			// settling.
			float deg_ = 180f * rate_;
			float sin_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);
			Vector3 baseVec3_ = new Vector3(1f,0f,1f);
			Vector3 changeVec3_ = Vector3.up + Vector3.up * sin_ * 0.2f;
			spr[(int)SPR.BG].alpha = rate_ * mask_;
			spr[(int)SPR.MAIN_PLATE].alpha = rate_;
			spr[(int)SPR.MAIN_PLATE].transform.localScale = baseVec3_ + changeVec3_;

			// With fewer than six entries the scrollbar stays invisible.
			if(logList.Count < 6) { Scroll_Bar.alpha = 0f; }

			if(rate_ >= 1f) { SwitchStatus(STATUS.LOG_IN);break; }
			yield return null;
		}

		yield break;
	}
	//------------------------------------------------------
	private IEnumerator Window_Out() {
		// Removes the back-button handler that Window_In pushed.
		AndroidBackButtonMgr.self.Pop();

		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		float rate_ = 0f;
		// Sets status to LOG_OUT right away, so the entries animate out while the window fades.
		SwitchStatus(STATUS.LOG_OUT);
		while(true) {
			if((int)GetStatus() == (int)STATUS.WINDOW_IN) { yield break; }
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			rate_ = Mathf.Min(nowTime_/limitTime_, 1f);
			spr[(int)SPR.BG].alpha = (1f - rate_) * mask_;
			spr[(int)SPR.MAIN_PLATE].alpha = 1f - rate_;
			spr[(int)SPR.MAIN_PLATE].transform.localScale = new Vector3(1f,1f - rate_,1f);
			if(rate_ >= 1f) { break; }
			yield return null;
		}

		// Deactivating after the fade also stops any coroutines still running on this object.
		gameObject.SetActive(false);
		yield break;
	}
	//------------------------------------------------------
	private IEnumerator Log_In() {
		// Rebuilds the rows first, then reveals one entry per frame. A header is revealed with the
		// entry whose GetCount matches its own, and the scroll is kept pinned at the top each
		// frame.
		UpdateLog();
		int nowLogCount_ = logCount;
		int loglineCount_ = 0;
		for(int i=0;i<nowLogCount_;i++) {
			WgtLogParts parts_ = logList[i];
			WgtLogParts_Line partLines_ = null;
			parts_.SwitchWindow(WgtLogParts.LOGPARTS.IN);
			if(loglineCount_ < lineCount) {
				partLines_ = logLine[loglineCount_];
				int partsCount =  parts_.GetCount();
				int partsLineCount = partLines_.GetCount();
				if(partsCount == partsLineCount){
					partLines_.SwitchWindow(WgtLogParts_Line.LOGPARTS.IN);
					loglineCount_++;
				}
			}
			Scroll_View.SetDragAmount(0f,0f,true);
			yield return null;
		}

		yield break;
	}
	//------------------------------------------------------
	private IEnumerator Log_Out() {
		int nowLogCount_ = logCount;
		int loglineCount_ = 0;
		// Unlike Log_In, the loop never yields, so every row is switched out in one frame.
		for(int i=0;i<nowLogCount_;i++) {
			WgtLogParts parts_ = logList[i];
			WgtLogParts_Line partLines_ = null;
			parts_.SwitchWindow(WgtLogParts.LOGPARTS.OUT);
			if(loglineCount_ < lineCount) {
				partLines_ = logLine[loglineCount_];
				int partsCount =  parts_.GetCount();
				int partsLineCount = partLines_.GetCount();
				if(partsCount == partsLineCount){
					partLines_.SwitchWindow(WgtLogParts_Line.LOGPARTS.OUT);
					loglineCount_++;
				}
			}
		}
		yield break;
	}
	//------------------------------------------------------
	private void UpdateLog() {
		// Walks the records in order, keeping a running Y offset. A record with indent 0 and
		// battle count 0 first places a new header and advances the offset by the header's height.
		// Every record then places an entry at the offset. The loop stops right after placing the
		// record that created the tenth header, so at most ten headers appear.
		int logData_Count = ConnectControl.self.GetLogCount();
		int block = logList.Count;
		int line = logLine.Count;

		UIScrollView Scroll_View = pnl_Scroll.GetComponent<UIScrollView>();
		int lineBlock = 0;
		logCount = 0;
		lineCount = 0;
		float offsetY_ = 0f;
		WgtLogParts wgl = null;
		WgtLogParts_Line wgl_l = null;
		for(int i=0;i<logData_Count;i++) {
			BattleData.LogData logData_ = ConnectControl.self.GetLogList(i);
			// Stamps each record with its list index.
			logData_.SetCount(i);
			if(logData_.GetIndent() == 0 && logData_.GetBattleCount() == 0) {
				wgl_l = UpdateLine(logData_, lineCount);
				lineCount++;
				if(wgl_l != null) {
					wgl_l.Init(uiControl, logData_, offsetY_);
					offsetY_ += wgl_l.GetOffsetY(WgtLogParts_Line.SPR.MAX);
				}
				wgl_l.SetOffsetY(wgl_l.GetOffsetY(WgtLogParts_Line.SPR.MAX), false);
				lineBlock ++;
			}
			// Reuses the pooled widget at this index, or clones the template under the scroll
			// panel when the pool is too short.
			if(i >= block) {
				wgl = NGUITools.AddChild(obj[(int)OBJ.PNL_SCROLL],logParts.gameObject).GetComponent<WgtLogParts>();
				logList.Add(wgl);
			}else{
				wgl = logList[i];
			}
			logCount++;

			wgl.Init(uiControl, logData_, Scroll_View, offsetY_);

			// Reports each entry's height to the header that is currently open.
			wgl_l.SetOffsetY(wgl.GetOffsetY(WgtLogParts.SPR.MAX), true);
			if(lineBlock == 10) { break; }
			offsetY_ += wgl.GetOffsetY(WgtLogParts.SPR.MAX);
		}

		// Hides pooled widgets left over from an earlier, longer log.
		if(block > logCount) {
			for(int i=logCount;i<block;i++) {
				logList[i].gameObject.SetActive(false);
			}
		}

		if(line > lineCount) {
			for(int i=lineCount;i<line;i++) {
				logLine[i].gameObject.SetActive(false);
			}
		}
	}
	//------------------------------------------------------
	private WgtLogParts_Line UpdateLine(BattleData.LogData logData_, int lineCount) {
		// Called with lineCount values that rise by one each time, so a clone is only added when
		// the pool size equals lineCount, and it lands at that index.
		int block = logLine.Count;
		WgtLogParts_Line wgl = null;
		if(block <= lineCount) {
			wgl = NGUITools.AddChild(obj[(int)OBJ.PNL_SCROLL],logLines.gameObject).GetComponent<WgtLogParts_Line>();
			logLine.Add(wgl);
		}else{
			wgl = logLine[lineCount];
		}

		return wgl;
	}

	//------------------------------------------------------------------
	// クリック
	//------------------------------------------------------------------
	public void OnClickLog() {
		// A UIButton name takes precedence over a UIEventTrigger name. The plate closes the card
		// detail, while the close button and the background go through OnClick_Cancel.
		string msg = UIEventTrigger.current != null ? UIEventTrigger.current.name : string.Empty;
		msg = UIButton.current != null ? UIButton.current.name : msg;
		switch(msg) {
			case "ButtonLog": break;
			case "SprPlate": uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_OUT, new BattleData.CARDDATA()); break;
			case "ButtonClose": case "BG": OnClick_Cancel(); break;
		}
	}

	public void OnClick_Cancel() {
		// Also the Android back-button handler. It acts only while uiControl reports the battle
		// log UI flag: it switches to BATTLELOG_OUT, plays the close sound and closes the card
		// detail.
		if(uiControl.GetUI_F(UIControl.UI_F.BATTLELOG_UI, ConnectControl.STATUS.MAX)) {
				uiControl.SwitchUI(UIControl.UI_STATE.BATTLELOG_OUT);
				ConnectControl.self.StartSe(SoundConfig.SE_Type.WINDOW_CLOSE,false);
				uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_OUT, new BattleData.CARDDATA());
		}
	}

	//------------------------------------------------------------------
}
