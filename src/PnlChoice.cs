/*
 * Drives a two-sided choice panel in which a played card offers a left and a right option. Init
 * and FInit read the card's skill-check data into skillF_, which records whether each side is
 * selectable, and texInit restyles both sides from it. SwitchChoiceCor is the single entry point:
 * it records the state and starts the coroutine for it. CHOICE_IN fades the panel in and keeps the
 * circles rotating until the state becomes CHOICE_OUT. A tap or cancel moves the flow on, and
 * Select_OK finally asks UIControl to close the panel. All timing uses real time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PnlChoice : MonoBehaviour
{
	/// <summary>
	/// Indexes into each side's eight-slot holder array; texInit, Frame_Start and Select_OK rely on
	/// this order, so the inspector arrays must follow it.
	/// </summary>
	public enum CHOICEPARTS
	{
		OBJ_HOLDER,
		OBJ_CIRCLE_HOLDER,
		TEX_CIRCLE_MAIN,
		TEX_CIRCLE_MAIN_FOG,
		TEX_LBL_FRAME,
		LBL_COMMENT,
		TEX_CIRCLE_MAIN_BLUR,
		TEX_LBL_FRAME_BLUR,
		MAX
	}

	/// <summary>
	/// Its four real values index windowF_, so MAX must never reach SetWindowF or GetWindowF.
	/// </summary>
	public enum CHOICESTATE
	{
		FRAME_START,
		CHOICE_IN,
		CHOICE_OUT,
		SELECT_OK,
		MAX
	}

	// What a tapped hand card asks the player for: a choice between two effects, or a target.
	public enum SELECT
	{
		CHOICE,
		SKILL,
		MAX
	}

	private UIControl uiControl;

	private PnlCenterUI centerUI;

	[SerializeField]
	private UIPanel pnl;

	[SerializeField]
	private PnlChoice.CHOICESTATE state;

	/// <summary>
	/// Eight parts for the left option, one per CHOICEPARTS value; choiceHolder_Right mirrors it
	/// for the right option.
	/// </summary>
	[SerializeField]
	private GameObject[] choiceHolder_Left = new GameObject[8];

	[SerializeField]
	private GameObject[] choiceHolder_Right = new GameObject[8];

	/// <summary>
	/// Slot 0 styles a selectable side and slot 1 a side that cannot be chosen.
	/// </summary>
	[SerializeField]
	private Shader[] shader = new Shader[2];

	/// <summary>
	/// Entry 0 is the left side and entry 1 the right; a false entry greys that side out and
	/// disables its collider.
	/// </summary>
	private bool[] skillF_ = new bool[2];

	/// <summary>
	/// One flag per CHOICESTATE, set true once SwitchChoiceCor has entered that state and cleared
	/// by FInit.
	/// </summary>
	private bool[] windowF_ = new bool[4];

	/// <summary>
	/// Replays the current state from the inspector context menu, passing LEFT in case the state is
	/// SELECT_OK.
	/// </summary>
	[ContextMenu("DEBUG")]
	private void DebugMove()
	{
		this.SwitchChoiceCor(this.state, BattleData.SKILLCHECKDATA.CHOICE.LEFT);
	}

	/// <summary>
	/// The panel starts invisible and inactive; the comment labels stay empty because texInit gets
	/// true here.
	/// </summary>
	public void Init(UIControl uiControl_, PnlCenterUI centerUI_)
	{
		this.uiControl = uiControl_;
		this.centerUI = centerUI_;
		this.pnl.alpha = 0f;
		this.FInit();
		this.texInit(true);
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Resets every part of both sides. Each part is deactivated, restyled and then reactivated. f_
	/// true leaves the comment labels empty; false fills them from the current card.
	/// </summary>
	public void texInit(bool f_)
	{
		BattleData.SKILLCHECKDATA skillCheckData = this.uiControl.GetSkillCheckData();
		for (int i = 0; i < 2; i++)
		{
			GameObject[] obj_ = (i != 0) ? this.choiceHolder_Right : this.choiceHolder_Left;
			for (int j = 0; j < 8; j++)
			{
				obj_[j].gameObject.SetActive(false);
				switch ((PnlChoice.CHOICEPARTS)j)
				{
				case PnlChoice.CHOICEPARTS.OBJ_HOLDER:
					obj_[j].transform.localScale = new Vector3(1f, 1f, 1f);
					break;
				case PnlChoice.CHOICEPARTS.OBJ_CIRCLE_HOLDER:
					obj_[j].transform.localRotation = Quaternion.identity;
					break;
				// An unselectable side gets the not-select colour, the second shader and a
				// disabled BoxCollider, so taps on it do not reach OnClickChoice_Left or
				// OnClickChoice_Right.
				case PnlChoice.CHOICEPARTS.TEX_CIRCLE_MAIN:
				{
					UITexture component = obj_[j].GetComponent<UITexture>();
					BoxCollider component2 = obj_[j].GetComponent<BoxCollider>();
					Color mColor = this.uiControl.GetColorState(UIControl.COLORSTATE.CHOICE_MAIN_FRAME, -1L);
					Shader shader = this.shader[0];
					bool flag = true;
					if (!this.skillF_[i])
					{
						mColor = this.uiControl.GetColorState(UIControl.COLORSTATE.CHOICE_NOT_SELECT, -1L);
						shader = this.shader[1];
						flag = false;
					}
					component.color = mColor;
					component.shader = shader;
					component2.enabled = flag;
					component.alpha = 1f;
					break;
				}
				case PnlChoice.CHOICEPARTS.TEX_CIRCLE_MAIN_FOG:
				{
					UITexture component3 = obj_[j].GetComponent<UITexture>();
					Color mColor2 = this.uiControl.GetColorState(UIControl.COLORSTATE.CHOICE_MAIN_FOG, -1L);
					Shader shader2 = this.shader[0];
					if (!this.skillF_[i])
					{
						mColor2 = this.uiControl.GetColorState(UIControl.COLORSTATE.CHOICE_NOT_SELECT, -1L);
						shader2 = this.shader[1];
					}
					component3.color = mColor2;
					component3.shader = shader2;
					break;
				}
				case PnlChoice.CHOICEPARTS.TEX_LBL_FRAME:
				{
					UITexture component4 = obj_[j].GetComponent<UITexture>();
					Color mColor3 = this.uiControl.GetColorState(UIControl.COLORSTATE.CHOICE_LBL_FRAME, -1L);
					Shader shader3 = this.shader[0];
					if (!this.skillF_[i])
					{
						mColor3 = this.uiControl.GetColorState(UIControl.COLORSTATE.CHOICE_NOT_SELECT, -1L);
						shader3 = this.shader[1];
					}
					component4.color = mColor3;
					component4.shader = shader3;
					component4.alpha = 1f;
					break;
				}
				case PnlChoice.CHOICEPARTS.LBL_COMMENT:
				{
					string text = string.Empty;
					if (!f_)
					{
						BattleData.CARDDATA cardData = ConnectControl.self.GetCardData(skillCheckData.GetCDID());
						text = cardData.GetComment(i);
					}
					obj_[j].GetComponent<UILabel>().text = text;
					break;
				}
				// The blur copy takes its shader from TEX_CIRCLE_MAIN (slot 2), which this loop
				// already styled at j = 2. It starts invisible and at unit scale, ready for
				// Select_OK to animate it.
				case PnlChoice.CHOICEPARTS.TEX_CIRCLE_MAIN_BLUR:
				{
					UITexture component5 = obj_[2].GetComponent<UITexture>();
					UITexture component6 = obj_[j].GetComponent<UITexture>();
					component6.transform.localScale = Vector3.one;
					component6.color = Color.white;
					component6.shader = component5.shader;
					component6.alpha = 0f;
					break;
				}
				// Copies the shader of TEX_LBL_FRAME (slot 4), which was set earlier in the same
				// pass because j runs in ascending order.
				case PnlChoice.CHOICEPARTS.TEX_LBL_FRAME_BLUR:
				{
					UITexture component7 = obj_[4].GetComponent<UITexture>();
					UITexture component8 = obj_[j].GetComponent<UITexture>();
					component8.color = Color.white;
					component8.shader = component7.shader;
					component8.alpha = 0f;
					break;
				}
				}
				obj_[j].gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Fills skillF_ by asking UIControl whether each side has a valid target, then clears every
	/// windowF_ flag.
	/// </summary>
	private void FInit()
	{
		BattleData.SKILLCHECKDATA.CHOICE[] array = new BattleData.SKILLCHECKDATA.CHOICE[]
		{
			BattleData.SKILLCHECKDATA.CHOICE.LEFT,
			BattleData.SKILLCHECKDATA.CHOICE.RIGHT
		};
		for (int i = 0; i < this.skillF_.Length; i++)
		{
			this.skillF_[i] = this.uiControl.GetSkillTarget(TCGCommon.CARDTARGET.NONE, array[i]);
		}
		BattleData.SKILLCHECKDATA skillCheckData = this.uiControl.GetSkillCheckData();
		BattleData.CARDDATA cardData = ConnectControl.self.GetCardData(skillCheckData.GetCDID());
		long num = cardData.GetMID();
		// For these two card master IDs, both sides are forced selectable whatever GetSkillTarget
		// returned.
		if (num == 500143L || num == 500144L)
		{
			for (int j = 0; j < this.skillF_.Length; j++)
			{
				this.skillF_[j] = true;
			}
		}
		for (int k = 0; k < this.windowF_.Length; k++)
		{
			this.SetWindowF((PnlChoice.CHOICESTATE)k, false);
		}
	}

	public void SwitchChoiceState(PnlChoice.CHOICESTATE state_)
	{
		TCGCommon.BattleDebugLog("SwitchChoiceState::" + state_.ToString());
		this.state = state_;
	}

	/// <summary>
	/// choice_ matters only for SELECT_OK. CHOICE_IN activates the GameObject before starting its
	/// coroutines, because Unity cannot start a coroutine on an inactive object.
	/// </summary>
	public void SwitchChoiceCor(PnlChoice.CHOICESTATE state_, BattleData.SKILLCHECKDATA.CHOICE choice_ = BattleData.SKILLCHECKDATA.CHOICE.NONE)
	{
		this.SwitchChoiceState(state_);
		switch (this.state)
		{
		case PnlChoice.CHOICESTATE.FRAME_START:
			base.StartCoroutine(this.Frame_Start());
			break;
		case PnlChoice.CHOICESTATE.CHOICE_IN:
			base.gameObject.SetActive(true);
			base.StartCoroutine(this.Frame_Start());
			base.StartCoroutine(this.Choice_In());
			break;
		case PnlChoice.CHOICESTATE.CHOICE_OUT:
			base.StartCoroutine(this.Choice_Out());
			break;
		case PnlChoice.CHOICESTATE.SELECT_OK:
			base.StartCoroutine(this.Select_OK(choice_));
			break;
		}
		this.SwitchChoiceState(state_);
		this.SetWindowF(state_, true);
	}

	/// <summary>
	/// Re-reads the card data and restyles both sides, then animates them every frame until the
	/// state becomes CHOICE_OUT.
	/// </summary>
	private IEnumerator Frame_Start()
	{
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 60f;
		this.FInit();
		this.texInit(false);
		float rotStartTime_ = Time.realtimeSinceStartup;
		float rotLimitTime_ = 1f;
		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rotNowTime = Time.realtimeSinceStartup - rotStartTime_;
			// Gives one full 360° Z turn every 60 s. For example, at 30 s rate_ is 0.5 and deg_ is
			// 180. startTime_ is reset below so the spin repeats.
			float rate_ = Mathf.Min(1f, nowTime_ / limitTime_);
			float rotRate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, rotNowTime, rotLimitTime_);
			float deg_ = 360f * rate_;
			for (int i = 0; i < 2; i++)
			{
				int itera_ = (i != 0) ? -1 : 1;
				GameObject[] obj_ = (i != 0) ? this.choiceHolder_Right : this.choiceHolder_Left;
				// Swings each side in on Y over 1 s with an exponential ease, mirrored by itera_.
				// The left side goes from -190 (-15 - 175) to -15, and the right side from +190 to
				// +15.
				float vecY_ = -15f * (float)itera_ + -175f * (float)itera_ * (1f - rotRate_);
				float vecZ_ = deg_ * (float)itera_;
				Vector3 objVec3 = new Vector3(0f, vecY_, 0f);
				Vector3 lblVec3 = new Vector3(0f, vecY_, 0f);
				// Only a selectable side spins on Z; the label frame (slot 4) only ever gets the Y
				// swing.
				if (this.skillF_[i])
				{
					objVec3 = new Vector3(0f, vecY_, vecZ_);
				}
				obj_[1].transform.localRotation = Quaternion.Euler(objVec3);
				obj_[4].transform.localRotation = Quaternion.Euler(lblVec3);
			}
			if (rate_ >= 1f)
			{
				startTime_ = Time.realtimeSinceStartup;
			}
			if (this.state == PnlChoice.CHOICESTATE.CHOICE_OUT)
			{
				break;
			}
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Registers OnClickCancel as the back-button handler, then fades the panel alpha from 0 to 1
	/// over 0.2 s.
	/// </summary>
	private IEnumerator Choice_In()
	{
		AndroidBackButtonMgr.self.Push(this, "OnClickCancel");
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = Mathf.Min(1f, nowTime_ / limitTime_);
			this.pnl.alpha = rate_;
			if (rate_ >= 1f)
			{
				break;
			}
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Pops the back-button handler pushed by Choice_In. It then fades out over 0.2 s and
	/// deactivates the object, which also stops any coroutine still running on it.
	/// </summary>
	private IEnumerator Choice_Out()
	{
		AndroidBackButtonMgr.self.Pop();
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = Mathf.Min(1f, nowTime_ / limitTime_);
			this.pnl.alpha = 1f - rate_;
			if (rate_ >= 1f)
			{
				break;
			}
			yield return null;
		}
		base.gameObject.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Plays the confirm effect. The other side's main circle and label frame fade out over 0.2 s.
	/// At the same time, the chosen side's blur copies grow to 1.2× scale and fade over 0.5 s with
	/// a quartic ease. After 1 s the panel asks UIControl to close. For example, at 0.1 s the
	/// unchosen side has alpha 0.5.
	/// </summary>
	private IEnumerator Select_OK(BattleData.SKILLCHECKDATA.CHOICE choice_)
	{
		float startTime_ = Time.realtimeSinceStartup;
		float nonSelect_limitTime_ = 0.2f;
		float select_limitTime_ = 0.5f;
		float endLimit_ = 1f;
		// Any choice other than RIGHT, including NONE, treats the left side as the selected one.
		GameObject[] nonSelect_obj_ = (choice_ != BattleData.SKILLCHECKDATA.CHOICE.RIGHT) ? this.choiceHolder_Right : this.choiceHolder_Left;
		UITexture nonSelect_texMain_ = nonSelect_obj_[2].GetComponent<UITexture>();
		UITexture nonSelect_texBG_ = nonSelect_obj_[4].GetComponent<UITexture>();
		GameObject[] select_obj_ = (choice_ != BattleData.SKILLCHECKDATA.CHOICE.RIGHT) ? this.choiceHolder_Left : this.choiceHolder_Right;
		UITexture select_texMain_ = select_obj_[6].GetComponent<UITexture>();
		UITexture select_texBG_ = select_obj_[7].GetComponent<UITexture>();
		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = Mathf.Min(1f, nowTime_ / nonSelect_limitTime_);
			nonSelect_texMain_.alpha = 1f - rate_;
			nonSelect_texBG_.alpha = 1f - rate_;
			rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT, 0f, 1f, nowTime_, select_limitTime_);
			select_texMain_.transform.localScale = Vector3.one + Vector3.one * rate_ * 0.2f;
			select_texBG_.transform.localScale = Vector3.one + Vector3.one * rate_ * 0.2f;
			select_texMain_.alpha = 1f - rate_;
			select_texBG_.alpha = 1f - rate_;
			rate_ = Mathf.Min(1f, nowTime_ / endLimit_);
			if (rate_ >= 1f)
			{
				break;
			}
			yield return null;
		}
		this.uiControl.SwitchUI(UIControl.UI_STATE.CHOICE_OUT, ConnectControl.STATUS.MAX, null, default(Vector3), 0L);
		yield break;
	}

	private void SetWindowF(PnlChoice.CHOICESTATE choice_, bool f_)
	{
		this.windowF_[(int)choice_] = f_;
	}

	public bool GetWindowF(PnlChoice.CHOICESTATE choice_)
	{
		return this.windowF_[(int)choice_];
	}

	/// <summary>
	/// Ignored unless the panel is in CHOICE_IN. Entering SELECT_OK therefore turns a second tap
	/// into a no-op. The choice is stored on the skill-check data and written back before the
	/// effect starts.
	/// </summary>
	public void OnClickChoice_Left()
	{
		if (this.state != PnlChoice.CHOICESTATE.CHOICE_IN)
		{
			return;
		}
		BattleData.SKILLCHECKDATA skillCheckData = this.uiControl.GetSkillCheckData();
		skillCheckData.SetChoiceID(BattleData.SKILLCHECKDATA.CHOICE.LEFT);
		this.uiControl.SetSkillCheckData(skillCheckData);
		this.SwitchChoiceCor(PnlChoice.CHOICESTATE.SELECT_OK, BattleData.SKILLCHECKDATA.CHOICE.LEFT);
		ConnectControl.self.StartSe(SoundConfig.SE_Type.OK, false);
	}

	public void OnClickChoice_Right()
	{
		if (this.state != PnlChoice.CHOICESTATE.CHOICE_IN)
		{
			return;
		}
		BattleData.SKILLCHECKDATA skillCheckData = this.uiControl.GetSkillCheckData();
		skillCheckData.SetChoiceID(BattleData.SKILLCHECKDATA.CHOICE.RIGHT);
		this.uiControl.SetSkillCheckData(skillCheckData);
		this.SwitchChoiceCor(PnlChoice.CHOICESTATE.SELECT_OK, BattleData.SKILLCHECKDATA.CHOICE.RIGHT);
		ConnectControl.self.StartSe(SoundConfig.SE_Type.OK, false);
	}

	/// <summary>
	/// Also reached through the back button registered in Choice_In. The panel closes through
	/// UIControl rather than by calling Choice_Out directly.
	/// </summary>
	public void OnClickCancel()
	{
		if (this.state != PnlChoice.CHOICESTATE.CHOICE_IN)
		{
			return;
		}
		this.uiControl.SwitchUI(UIControl.UI_STATE.CHOICE_OUT, ConnectControl.STATUS.MAX, null, default(Vector3), 0L);
		ConnectControl.self.StartSe(SoundConfig.SE_Type.WINDOW_CLOSE, false);
	}
}
