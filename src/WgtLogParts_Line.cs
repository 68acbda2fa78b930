/*
 * Draws a connector line and background strip for a battle log entry. It slides in from the right
 * and fades like WgtLogParts, but each indent step is 20 units. Init stores the data and hides the
 * object, and SwitchWindow activates it and starts the appear or disappear coroutine, which stops
 * early when the opposite state is requested. The background is tinted from the acting member id
 * through UIControl.GetColorState, and callers set or lengthen its height through SetOffsetY.
 */
using UnityEngine;
using System.Collections;

public class WgtLogParts_Line : MonoBehaviour {
	public enum LOGPARTS
	{
		IN,
		OUT,
		
		MAX
	}
	public enum SPR
	{
		LINE,
		BG,
		
		MAX
	}
	
	private UIControl uiControl;
	private BattleData.LogData logData;
	private LOGPARTS state;
	private Coroutine cor = null;
	[SerializeField]
	private UISprite[] spr = new UISprite[(int)SPR.MAX];
	
	private Vector3[] moveVec = new Vector3[2];
	/// <summary>
	/// The line fades in only to 30% opacity while the background reaches full opacity.
	/// </summary>
	private float lineAlpha = 0.3f;
	
	public void Init(UIControl uiControl_, BattleData.LogData logData_,  float moveY_)
	{
		uiControl = uiControl_;
		logData = logData_;

		this.gameObject.SetActive(false);
		
		moveVec[0] = new Vector3(300, moveY_, 0);
		// Indent 3 gives a rest x of 60, while the start x is always 300.
		moveVec[1] = new Vector3(logData_.GetIndent() * 20f, moveVec[0].y, 0);
	}
	//******************************************************************************
	// ウィンドウ状態変更
	//******************************************************************************
	private void SwitchState(LOGPARTS state_)
	{
		state = state_;
	}
	public void SwitchWindow(LOGPARTS state_)
	{
		SwitchState(state_);
		this.gameObject.SetActive(true);
		
		switch(state_)
		{
		case LOGPARTS.IN:
			cor = StartCoroutine(IN());
			break;
		case LOGPARTS.OUT:
			cor = StartCoroutine(OUT());
			break;
		}
	}
	//******************************************************************************
	// ウィンドウ状態別処理
	//******************************************************************************
	// 出現
	private IEnumerator IN()
	{
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		float rate_ = 0f;
		UpdateParts();
		while(true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			if (GetLogParts () == LOGPARTS.OUT) {break;}
			rate_ = Mathf.Min(1f, nowTime_ / limitTime_);
			// At rate 0.5 the line alpha is 0.15 and the background alpha is 0.5.
			spr[(int)SPR.LINE].alpha = rate_ * lineAlpha;
			spr[(int)SPR.BG].alpha = rate_;
			this.transform.localPosition = Vector3.Lerp(moveVec[0], moveVec[1], rate_);
			if(rate_ >= 1f)
			{
				cor = null;
				break;
			}
			yield return null;
		}
		yield break;
	}
	// 退場
	private IEnumerator OUT()
	{
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.1f;
		float rate_ = 0f;
		while(true)
		{	
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			if (GetLogParts () == LOGPARTS.IN) {break;}
			rate_ = Mathf.Min (1f, nowTime_ / limitTime_);
			spr [(int)SPR.LINE].alpha = 1f - rate_;
			spr [(int)SPR.BG].alpha = 1f - rate_;
			if (rate_ >= 1f) {
				cor = null;
				break;
			}
			yield return null;
		}
		yield break;
	}
	// パーツ反映
	private void UpdateParts()
	{
		for (int i = 0; i < (int)SPR.MAX; i++) {
			switch ((SPR)i) {
			case SPR.LINE:
				spr [i].alpha = 0;
				break;
			case SPR.BG:
				spr [i].alpha = 0;
				// The background is tinted by the acting member's colour, so different members'
				// entries can be told apart.
				spr [i].color = uiControl.GetColorState(UIControl.COLORSTATE.PLAYER, logData.GetActMid ());
				break;
			}
		}
	}
	// ログ状態取得
	public LOGPARTS GetLogParts()
	{
		return state;
	}
	
	public float GetOffsetY(SPR spr_ = SPR.MAX)
	{
		float offsetY_ = 0;
		switch (spr_) {
		case SPR.LINE:
			// Returns twice the line height as a downward step, and the default MAX gives the same
			// value; with a height of 40 the result is -80.
			offsetY_ = (-2f * spr[(int)SPR.LINE].height);
			break;
		case SPR.MAX:
			offsetY_ = GetOffsetY (SPR.LINE);
			break;
		}
		return offsetY_;
	}
	public void SetOffsetY(float length_ ,bool add_ = false)
	{
		// The sign is dropped, so -80 and 80 both set a height of 80. With add_ the value is added
		// to the current background height.
		int setHeight_ = Mathf.Abs ((int)length_);
		if (add_) {
			spr[(int)SPR.BG].height += setHeight_;
		} else {
			spr[(int)SPR.BG].height = setHeight_;
		}
	}
	public int GetCount()
	{
		return logData.GetCount ();
	}
}
