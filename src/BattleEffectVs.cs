/*
 * Animates a two-sided versus display for a player and an enemy, driven by one of three coroutines
 * started through SwitchCoroutine. Init resets every widget to a hidden pose using the per-side
 * data from ConnectControl.self.GetPcData, then either hides the object or starts the fade-in.
 * UserIn repeats that reset and, over 3.8 seconds of real time, tweens each side's frames,
 * textures and labels toward targets supplied by the Get...Pos and Get...Rot helpers. Part-way
 * through it starts IconFrameRot spinners, which run until the panel alpha is zero. Out slides
 * both sides apart, fades the panel and deactivates the object, and each main coroutine clears cor
 * when it finishes, which GetCorEnd reports to callers that poll for completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleEffectVs : MonoBehaviour
{
	private PnlTopUI topUI;

	/// <summary>
	/// Handle of the running main coroutine (UserWait, UserIn or Out), and each of them sets it
	/// back to null when it completes. IconFrameRot is started without being stored here.
	/// </summary>
	private Coroutine cor;

	[SerializeField]
	private UIPanel pnl;

	[SerializeField]
	private GameObject user_Obj;

	[SerializeField]
	private GameObject enemy_Obj;

	/// <summary>
	/// Indexed by OTHER_SPRITE: 0 and 1 are the sliding VS frames, 2 and 3 the VS letters, 4 the
	/// fog. Each widget array is sized to the MAX of its enum, and entries must follow enum order
	/// because the code casts loop indices to the enums and also reads fixed slots such as sprS_[7]
	/// directly.
	/// </summary>
	[SerializeField]
	private UISprite[] other_Spr = new UISprite[5];

	/// <summary>
	/// Player sprites indexed by USER_SPRITE; enemy_Spr holds the same slots for the other side.
	/// </summary>
	[SerializeField]
	private UISprite[] user_Spr = new UISprite[15];

	[SerializeField]
	private UISprite[] enemy_Spr = new UISprite[15];

	/// <summary>
	/// Indexed by USER_TEXTURE: 0 avatar icon, 1 rank, 2 title; enemy_Tex matches.
	/// </summary>
	[SerializeField]
	private UITexture[] user_Tex = new UITexture[3];

	[SerializeField]
	private UITexture[] enemy_Tex = new UITexture[3];

	/// <summary>
	/// Indexed by USER_LABEL: 0 name, 1 wins, 2 rank name, 3 battle points, 4 regal rank; enemy_Lbl
	/// matches.
	/// </summary>
	[SerializeField]
	private UILabel[] user_Lbl = new UILabel[5];

	[SerializeField]
	private UILabel[] enemy_Lbl = new UILabel[5];

	/// <summary>
	/// Last state passed to SwitchState; Init(true) sets MAX when hiding the display.
	/// </summary>
	private BattleEffectVs.STATE state = BattleEffectVs.STATE.MAX;

	/// <summary>
	/// Inspector context-menu entry that starts the fade-in without going through Init.
	/// </summary>
	[ContextMenu("TEST")]
	private void TEST()
	{
		this.SwitchCoroutine(BattleEffectVs.STATE.USER_WAIT);
	}

	/// <summary>
	/// Both sides and the centre widgets are reset first, so every widget begins hidden either way.
	/// With initF_ true, the panel goes to alpha 0, the state to MAX and the object is deactivated;
	/// with false, the USER_WAIT fade-in starts at once.
	/// </summary>
	public void Init(bool initF_)
	{
		this.FrameInit(ConnectControl.STATUS.PLAYER);
		this.FrameInit(ConnectControl.STATUS.ENEMY);
		this.OtherInit();
		if (initF_)
		{
			this.pnl.alpha = 0f;
			this.SwitchState(BattleEffectVs.STATE.MAX);
			base.gameObject.SetActive(false);
		}
		else
		{
			this.SwitchCoroutine(BattleEffectVs.STATE.USER_WAIT);
		}
	}

	/// <summary>
	/// Puts one side's widgets into their pre-animation pose and loads that side's data. Frames and
	/// labels go transparent, the two top lines collapse to zero height and the side and bottom
	/// lines empty their fill. The country sprite, the icon, rank and title textures and the stat
	/// label texts are filled from PCDATA, and the win, regal-rank and rank widgets are shown or
	/// hidden by PCDATA flags.
	/// </summary>
	private void FrameInit(ConnectControl.STATUS user_)
	{
		BattleData.PCDATA pcData = ConnectControl.self.GetPcData(user_);
		// Any status other than PLAYER selects the enemy arrays.
		UISprite[] sprS_ = (user_ != ConnectControl.STATUS.PLAYER) ? this.enemy_Spr : this.user_Spr;
		UITexture[] texS_ = (user_ != ConnectControl.STATUS.PLAYER) ? this.enemy_Tex : this.user_Tex;
		UILabel[] lblS_ = (user_ != ConnectControl.STATUS.PLAYER) ? this.enemy_Lbl : this.user_Lbl;
		for (int i = 0; i < sprS_.Length; i++)
		{
			UISprite spr_ = sprS_[i];
			switch ((BattleEffectVs.USER_SPRITE)i)
			{
			case BattleEffectVs.USER_SPRITE.ICON_FRAME_MAIN:
			case BattleEffectVs.USER_SPRITE.ICON_FRAME_01:
			case BattleEffectVs.USER_SPRITE.ICON_FRAME_02:
			case BattleEffectVs.USER_SPRITE.ICON_FRAME_03:
			case BattleEffectVs.USER_SPRITE.ICON_FRAME_04:
			case BattleEffectVs.USER_SPRITE.NAME_FRAME:
			case BattleEffectVs.USER_SPRITE.COUNTORY_FRAME:
				spr_.alpha = 0f;
				break;
			case BattleEffectVs.USER_SPRITE.COUNTORY_MAIN:
				spr_.spriteName = this.GetSpriteName(user_, BattleEffectVs.USER_SPRITE.COUNTORY_MAIN);
				break;
			case BattleEffectVs.USER_SPRITE.WIN_FARME:
				// Visibility comes from the WIN_F flag, queried with MAX for both game type and
				// status rather than with the current game type and this side.
				spr_.gameObject.SetActive(pcData.GetBool(BattleData.PCDATA.BOOL.WIN_F, 0L, TCGCommon.GAMETYPE.MAX, ConnectControl.STATUS.MAX));
				spr_.alpha = 0f;
				break;
			case BattleEffectVs.USER_SPRITE.LINE_TOP_00:
			case BattleEffectVs.USER_SPRITE.LINE_TOP_01:
				// A Y scale of 0 collapses the line; UserIn grows it back to (1,1,1).
				spr_.transform.localScale = new Vector3(1f, 0f, 1f);
				break;
			case BattleEffectVs.USER_SPRITE.LINE_LEFT_00:
			case BattleEffectVs.USER_SPRITE.LINE_LEFT_01:
			case BattleEffectVs.USER_SPRITE.LINE_BOTTOM_00:
				spr_.fillAmount = 0f;
				break;
			case BattleEffectVs.USER_SPRITE.REGAL_RANK:
				spr_.gameObject.SetActive(pcData.GetBool(BattleData.PCDATA.BOOL.REGAL_RANK_F, 0L, ConnectControl.self.GetGameType(false), user_));
				spr_.alpha = 0f;
				break;
			}
		}
		for (int j = 0; j < texS_.Length; j++)
		{
			UITexture tex_ = texS_[j];
			switch ((BattleEffectVs.USER_TEXTURE)j)
			{
			case BattleEffectVs.USER_TEXTURE.ICON:
			case BattleEffectVs.USER_TEXTURE.TITLE:
				// ICON + j equals (USER_TEXTURE)j, so each case loads its own texture kind through
				// GetTex.
				tex_.mainTexture = this.GetTex(user_, BattleEffectVs.USER_TEXTURE.ICON + j);
				tex_.alpha = 0f;
				break;
			case BattleEffectVs.USER_TEXTURE.RANK:
				// The rank texture is hidden when RANK_F is false for the current game type, but
				// its texture is still assigned.
				tex_.gameObject.SetActive(pcData.GetBool(BattleData.PCDATA.BOOL.RANK_F, 0L, ConnectControl.self.GetGameType(false), user_));
				tex_.alpha = 0f;
				tex_.mainTexture = this.GetTex(user_, BattleEffectVs.USER_TEXTURE.ICON + j);
				break;
			}
		}
		for (int k = 0; k < lblS_.Length; k++)
		{
			UILabel lbl_ = lblS_[k];
			switch ((BattleEffectVs.USER_LABEL)k)
			{
			case BattleEffectVs.USER_LABEL.NAME:
				// Only the alpha is reset; UserIn writes the text every frame through the
				// scrambled reveal.
				lbl_.alpha = 0f;
				break;
			case BattleEffectVs.USER_LABEL.WIN:
			case BattleEffectVs.USER_LABEL.RANK_NAME:
			case BattleEffectVs.USER_LABEL.RANK_POINT:
			case BattleEffectVs.USER_LABEL.REGAL_RANK:
				// The rate argument affects only NAME, so these labels get their final text here.
				lbl_.text = this.GetLbl(user_, BattleEffectVs.USER_LABEL.NAME + k, 0f);
				lbl_.alpha = 0f;
				break;
			}
		}
	}

	/// <summary>
	/// Resets the shared centre widgets. The VS letters, fog and frames become transparent and the
	/// frames return to unit scale, undoing Out's enlargement. Both side containers return to the
	/// origin, undoing Out's slide.
	/// </summary>
	private void OtherInit()
	{
		UISprite[] osprS_ = this.other_Spr;
		for (int i = 0; i < osprS_.Length; i++)
		{
			UISprite obj_ = osprS_[i];
			switch ((BattleEffectVs.OTHER_SPRITE)i)
			{
			case BattleEffectVs.OTHER_SPRITE.VS_MAIN_V:
			case BattleEffectVs.OTHER_SPRITE.VS_MAIN_S:
			case BattleEffectVs.OTHER_SPRITE.VS_FOG:
				obj_.alpha = 0f;
				break;
			case BattleEffectVs.OTHER_SPRITE.VS_FRAME_V:
			case BattleEffectVs.OTHER_SPRITE.VS_FRAME_S:
				obj_.alpha = 0f;
				obj_.transform.localScale = Vector3.one;
				break;
			}
		}
		this.user_Obj.transform.localPosition = Vector3.zero;
		this.enemy_Obj.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Records the state, then starts the matching coroutine; MAX only records it. Starting one
	/// does not stop a coroutine that is already running, and cor then holds only the newest
	/// handle.
	/// </summary>
	public void SwitchCoroutine(BattleEffectVs.STATE state_)
	{
		this.SwitchState(state_);
		switch (state_)
		{
		case BattleEffectVs.STATE.USER_WAIT:
			// Activated first because Unity cannot start a coroutine on an inactive GameObject,
			// and both Init(true) and Out leave it inactive.
			base.gameObject.SetActive(true);
			this.cor = base.StartCoroutine(this.UserWait());
			break;
		case BattleEffectVs.STATE.USER_IN:
			this.cor = base.StartCoroutine(this.UserIn());
			break;
		case BattleEffectVs.STATE.OUT:
			this.cor = base.StartCoroutine(this.Out());
			break;
		}
	}

	private void SwitchState(BattleEffectVs.STATE state_)
	{
		this.state = state_;
	}

	/// <summary>
	/// Fades the panel in linearly over 0.2 s of real time, so Time.timeScale does not affect it.
	/// For example, at 0.1 s the rate is 0.5 and the alpha is 0.5. The rate is not clamped, so the
	/// last value written is the first one at or above 1.
	/// </summary>
	private IEnumerator UserWait()
	{
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		float rate_ = 0f;
		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			rate_ = nowTime_ / limitTime_;
			this.pnl.alpha = rate_;
			if (rate_ >= 1f)
			{
				break;
			}
			yield return null;
		}
		this.cor = null;
		yield break;
	}

	/// <summary>
	/// The main intro, lasting 3.8 s of real time. Every track is recomputed each frame from the
	/// elapsed time, so a slow frame skips ahead rather than stretching the animation. Start times
	/// are staggered: 0 s inner frames and name frame, 0.3 s frames 01/02 and main frame, 0.8 s
	/// avatar, 1.3 s name reveal, 1.8 s stats, 3.0 s VS frames, 3.3 s VS letters and fog. The lines
	/// run over the whole 3.8 s.
	/// </summary>
	private IEnumerator UserIn()
	{
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 3.8f;
		float rate_ = 0f;
		// Resetting here makes every tween start from its initial values even after an earlier
		// run, or Out, has moved or scaled widgets.
		this.FrameInit(ConnectControl.STATUS.PLAYER);
		this.FrameInit(ConnectControl.STATUS.ENEMY);
		this.OtherInit();
		Vector3[] poss = new Vector3[2];
		Quaternion[] rots = new Quaternion[2];
		// Shared by both sides: the spinners for both sides are started once, from whichever pass
		// first sees the threshold.
		bool rotStartF = false;
		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			// Clamped overall progress, used only to end the loop once 3.8 s have passed.
			rate_ = Mathf.Min(1f, nowTime_ / limitTime_);
			for (int n = 0; n < 2; n++)
			{
				ConnectControl.STATUS user_ = (ConnectControl.STATUS)n;
				UISprite[] sprS_ = (user_ != ConnectControl.STATUS.PLAYER) ? this.enemy_Spr : this.user_Spr;
				UITexture[] texS_ = (user_ != ConnectControl.STATUS.PLAYER) ? this.enemy_Tex : this.user_Tex;
				UILabel[] lblS_ = (user_ != ConnectControl.STATUS.PLAYER) ? this.enemy_Lbl : this.user_Lbl;
				UISprite[] osprS_ = this.other_Spr;
				if (nowTime_ >= 0f)
				{
					float limitTime_00_ = 0.5f;
					float nowTime_00_ = Time.realtimeSinceStartup - startTime_;
					// First track, 0.5 s long from the start: inner frames 03 and 04 turn from
					// ±45° to 0 and fade in, while the name frame slides 30 units toward x = 0 and
					// fades in.
					float rate_00_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_00_, limitTime_00_);
					rots[0] = this.GetSprStartRot(user_, BattleEffectVs.USER_SPRITE.ICON_FRAME_03);
					rots[1] = this.GetSprEndRot(user_, BattleEffectVs.USER_SPRITE.ICON_FRAME_03);
					sprS_[3].transform.localRotation = Quaternion.Lerp(rots[0], rots[1], rate_00_);
					sprS_[3].alpha = Mathf.Lerp(0f, 1f, rate_00_);
					rots[0] = this.GetSprStartRot(user_, BattleEffectVs.USER_SPRITE.ICON_FRAME_04);
					rots[1] = this.GetSprEndRot(user_, BattleEffectVs.USER_SPRITE.ICON_FRAME_04);
					sprS_[4].transform.localRotation = Quaternion.Lerp(rots[0], rots[1], rate_00_);
					sprS_[4].alpha = Mathf.Lerp(0f, 1f, rate_00_);
					poss[0] = this.GetSprStartPos(user_, BattleEffectVs.USER_SPRITE.NAME_FRAME);
					poss[1] = this.GetSprEndPos(user_, BattleEffectVs.USER_SPRITE.NAME_FRAME);
					sprS_[5].transform.localPosition = Vector3.Lerp(poss[0], poss[1], rate_00_);
					sprS_[5].alpha = Mathf.Lerp(0f, 1f, rate_00_);
				}
				float limitTime_01_ = 0.5f;
				// This track starts 0.3 s later; Max keeps the time fed to the easing at 0 until
				// then instead of letting it go negative.
				float nowTime_01_ = Mathf.Max(Time.realtimeSinceStartup - startTime_ - 0.3f, 0f);
				float rate_01_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_01_, limitTime_01_);
				if (!rotStartF)
				{
					// At 90% the tween for frames 01 and 02 is abandoned, and IconFrameRot for
					// both sides takes over from their current rotation. Because this happens
					// inside one side's pass, the other side's frames 01/02 stay at whatever tween
					// step they had already reached.
					if (rate_01_ >= 0.9f)
					{
						rotStartF = true;
						base.StartCoroutine(this.IconFrameRot(ConnectControl.STATUS.PLAYER));
						base.StartCoroutine(this.IconFrameRot(ConnectControl.STATUS.ENEMY));
					}
					else
					{
						rots[0] = this.GetSprStartRot(user_, BattleEffectVs.USER_SPRITE.ICON_FRAME_01);
						rots[1] = this.GetSprEndRot(user_, BattleEffectVs.USER_SPRITE.ICON_FRAME_01);
						sprS_[1].transform.localRotation = Quaternion.Lerp(rots[0], rots[1], rate_01_);
						sprS_[1].alpha = Mathf.Lerp(0f, 1f, rate_01_);
						rots[0] = this.GetSprStartRot(user_, BattleEffectVs.USER_SPRITE.ICON_FRAME_02);
						rots[1] = this.GetSprEndRot(user_, BattleEffectVs.USER_SPRITE.ICON_FRAME_02);
						sprS_[2].transform.localRotation = Quaternion.Lerp(rots[0], rots[1], rate_01_);
						sprS_[2].alpha = Mathf.Lerp(0f, 1f, rate_01_);
					}
				}
				// The main frame shrinks from scale 2 to 1, turns from ±45° to 0 and fades in.
				// Once the eased rate reaches 1, these writes stop and the last values remain.
				if (rate_01_ < 1f)
				{
					rots[0] = this.GetSprStartRot(user_, BattleEffectVs.USER_SPRITE.ICON_FRAME_MAIN);
					rots[1] = this.GetSprEndRot(user_, BattleEffectVs.USER_SPRITE.ICON_FRAME_MAIN);
					sprS_[0].transform.localScale = Vector3.Lerp(Vector3.one * 2f, Vector3.one, rate_01_);
					sprS_[0].transform.localRotation = Quaternion.Lerp(rots[0], rots[1], rate_01_);
					sprS_[0].alpha = Mathf.Lerp(0f, 1f, rate_01_);
				}
				float limitTime_02_ = 0.5f;
				float nowTime_02_ = Mathf.Max(Time.realtimeSinceStartup - startTime_ - 0.8f, 0f);
				// The avatar texture fades in over 0.5 s starting at 0.8 s.
				float rate_02_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_02_, limitTime_02_);
				texS_[0].alpha = Mathf.Lerp(0f, 1f, rate_02_);
				float limitTime_03_ = 1f;
				float nowTime_03_ = Mathf.Max(Time.realtimeSinceStartup - startTime_ - 1.3f, 0f);
				// The name text uses a linear reveal rate while its alpha uses the eased curve,
				// both over 1 s starting at 1.3 s. GetLbl rebuilds the string every frame, so the
				// characters not yet revealed keep changing.
				float rate_Lbl_ = Mathf.Min(1f, nowTime_03_ / limitTime_03_);
				float rate_Alpha_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_03_, limitTime_03_);
				lblS_[0].text = this.GetLbl(user_, BattleEffectVs.USER_LABEL.NAME, rate_Lbl_);
				lblS_[0].alpha = rate_Alpha_;
				float limitTime_04_ = 0.5f;
				float nowTime_04_ = Mathf.Max(Time.realtimeSinceStartup - startTime_ - 1.8f, 0f);
				// From 1.8 s, the country and win frames, the regal-rank sprite, the title and
				// rank textures and the four stat labels all share one 0.5 s eased rate. The label
				// texts are rewritten from PCDATA on every frame.
				float rate_04_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_04_, limitTime_04_);
				poss[0] = this.GetSprStartPos(user_, BattleEffectVs.USER_SPRITE.COUNTORY_FRAME);
				poss[1] = this.GetSprEndPos(user_, BattleEffectVs.USER_SPRITE.COUNTORY_FRAME);
				sprS_[7].transform.localPosition = Vector3.Lerp(poss[0], poss[1], rate_04_);
				sprS_[7].alpha = Mathf.Lerp(0f, 1f, rate_04_);
				poss[0] = this.GetSprStartPos(user_, BattleEffectVs.USER_SPRITE.WIN_FARME);
				poss[1] = this.GetSprEndPos(user_, BattleEffectVs.USER_SPRITE.WIN_FARME);
				sprS_[8].transform.localPosition = Vector3.Lerp(poss[0], poss[1], rate_04_);
				sprS_[8].alpha = Mathf.Lerp(0f, 1f, rate_04_);
				poss[0] = this.GetTexStartPos(user_, BattleEffectVs.USER_TEXTURE.TITLE);
				poss[1] = this.GetTexEndPos(user_, BattleEffectVs.USER_TEXTURE.TITLE);
				texS_[2].transform.localPosition = Vector3.Lerp(poss[0], poss[1], rate_04_);
				texS_[2].alpha = Mathf.Lerp(0f, 1f, rate_04_);
				poss[0] = this.GetTexStartPos(user_, BattleEffectVs.USER_TEXTURE.RANK);
				poss[1] = this.GetTexEndPos(user_, BattleEffectVs.USER_TEXTURE.RANK);
				texS_[1].transform.localPosition = Vector3.Lerp(poss[0], poss[1], rate_04_);
				texS_[1].alpha = Mathf.Lerp(0f, 1f, rate_04_);
				sprS_[14].alpha = Mathf.Lerp(0f, 1f, rate_04_);
				lblS_[1].text = this.GetLbl(user_, BattleEffectVs.USER_LABEL.WIN, 0f);
				lblS_[1].alpha = Mathf.Lerp(0f, 1f, rate_04_);
				lblS_[2].text = this.GetLbl(user_, BattleEffectVs.USER_LABEL.RANK_NAME, 0f);
				lblS_[2].alpha = Mathf.Lerp(0f, 1f, rate_04_);
				lblS_[3].text = this.GetLbl(user_, BattleEffectVs.USER_LABEL.RANK_POINT, 0f);
				lblS_[3].alpha = Mathf.Lerp(0f, 1f, rate_04_);
				lblS_[4].text = this.GetLbl(user_, BattleEffectVs.USER_LABEL.REGAL_RANK, 0f);
				lblS_[4].alpha = Mathf.Lerp(0f, 1f, rate_04_);
				// The centre VS frames are shared, so only the PLAYER pass animates them, starting
				// at 3.0 s: V slides in from x = -100 and S from x = +100, both ending at the
				// origin.
				if (user_ == ConnectControl.STATUS.PLAYER && nowTime_ >= 3f)
				{
					float limitTime_05_ = 0.5f;
					float nowTime_05_ = Mathf.Max(Time.realtimeSinceStartup - startTime_ - 3f, 0f);
					float rate_05_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_05_, limitTime_05_);
					poss[0] = this.GetOtherSprStartPos(BattleEffectVs.OTHER_SPRITE.VS_FRAME_V);
					poss[1] = this.GetOtherSprEndPos(BattleEffectVs.OTHER_SPRITE.VS_FRAME_V);
					osprS_[0].transform.localPosition = Vector3.Lerp(poss[0], poss[1], rate_05_);
					osprS_[0].alpha = Mathf.Lerp(0f, 1f, rate_05_);
					poss[0] = this.GetOtherSprStartPos(BattleEffectVs.OTHER_SPRITE.VS_FRAME_S);
					poss[1] = this.GetOtherSprEndPos(BattleEffectVs.OTHER_SPRITE.VS_FRAME_S);
					osprS_[1].transform.localPosition = Vector3.Lerp(poss[0], poss[1], rate_05_);
					osprS_[1].alpha = Mathf.Lerp(0f, 1f, rate_05_);
				}
				// From 3.3 s, the VS letters fade in while the fog grows from scale 1 to 5 and
				// fades out.
				if (user_ == ConnectControl.STATUS.PLAYER && nowTime_ >= 3.3f)
				{
					float limitTime_06_ = 0.5f;
					float nowTime_06_ = Mathf.Max(Time.realtimeSinceStartup - startTime_ - 3.3f, 0f);
					float rate_06_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_06_, limitTime_06_);
					poss[0] = this.GetOtherSprStartPos(BattleEffectVs.OTHER_SPRITE.VS_MAIN_V);
					poss[1] = this.GetOtherSprEndPos(BattleEffectVs.OTHER_SPRITE.VS_MAIN_V);
					osprS_[2].alpha = Mathf.Lerp(0f, 1f, rate_06_);
					poss[0] = this.GetOtherSprStartPos(BattleEffectVs.OTHER_SPRITE.VS_MAIN_S);
					poss[1] = this.GetOtherSprEndPos(BattleEffectVs.OTHER_SPRITE.VS_MAIN_S);
					osprS_[3].alpha = Mathf.Lerp(0f, 1f, rate_06_);
					osprS_[4].transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * 5f, rate_06_);
					osprS_[4].alpha = Mathf.Lerp(1f, 0f, rate_06_);
				}
				// The four lines use the whole 3.8 s with the same easing: the top lines grow in Y
				// scale, and the side and bottom lines fill.
				float rate_07_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_, limitTime_);
				sprS_[9].transform.localScale = Vector3.Lerp(new Vector3(1f, 0f, 1f), Vector3.one, rate_07_);
				sprS_[10].transform.localScale = Vector3.Lerp(new Vector3(1f, 0f, 1f), Vector3.one, rate_07_);
				sprS_[11].fillAmount = Mathf.Lerp(0f, 1f, rate_07_);
				sprS_[12].fillAmount = Mathf.Lerp(0f, 1f, rate_07_);
				sprS_[13].fillAmount = Mathf.Lerp(0f, 1f, rate_07_);
			}
			if (rate_ >= 1f)
			{
				break;
			}
			yield return null;
		}
		// This extra second uses scaled time, unlike the tweens, so it stretches with
		// Time.timeScale before cor is cleared.
		yield return new WaitForSeconds(1f);
		this.cor = null;
		yield break;
	}

	/// <summary>
	/// Exit over 0.5 s of real time with an ease-in curve. The player container slides to x = -100
	/// and the enemy to +100, the panel fades as 1 - rate, and both VS frames grow to scale 5.
	/// Deactivating the object afterwards also makes Unity stop any coroutines still running on it,
	/// including IconFrameRot.
	/// </summary>
	private IEnumerator Out()
	{
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.5f;
		float rate_ = 0f;
		UISprite[] osprS_ = this.other_Spr;
		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_IN, 0f, 1f, nowTime_, limitTime_);
			this.user_Obj.transform.localPosition = Vector3.Lerp(Vector3.zero, Vector3.left * 100f, rate_);
			this.enemy_Obj.transform.localPosition = Vector3.Lerp(Vector3.zero, Vector3.right * 100f, rate_);
			this.pnl.alpha = 1f - rate_;
			osprS_[0].transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * 5f, rate_);
			osprS_[1].transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * 5f, rate_);
			if (rate_ >= 1f)
			{
				break;
			}
			yield return null;
		}
		base.gameObject.SetActive(false);
		this.cor = null;
		yield break;
	}

	/// <summary>
	/// Spins frames 01 and 02 of one side, with the enemy mirrored by itera_. Frame 01 turns 0.3°
	/// and frame 02 turns 0.5° per frame in opposite z directions, so the speed follows the frame
	/// rate. The angles accumulate in local Euler vectors seeded from the current rotation. The
	/// loop ends when the panel alpha is exactly 0, or when the object is deactivated.
	/// </summary>
	private IEnumerator IconFrameRot(ConnectControl.STATUS user_)
	{
		float itera_ = (user_ != ConnectControl.STATUS.PLAYER) ? -1f : 1f;
		UISprite[] sprS_ = (user_ != ConnectControl.STATUS.PLAYER) ? this.enemy_Spr : this.user_Spr;
		Vector3 frame_01_rot_ = sprS_[1].transform.localRotation.eulerAngles;
		Vector3 frame_02_rot_ = sprS_[2].transform.localRotation.eulerAngles;
		while (true)
		{
			frame_01_rot_ += Vector3.back * 0.3f * itera_;
			frame_02_rot_ += Vector3.forward * 0.5f * itera_;
			sprS_[1].transform.localRotation = Quaternion.Euler(frame_01_rot_);
			sprS_[2].transform.localRotation = Quaternion.Euler(frame_02_rot_);
			if (this.pnl.alpha == 0f)
			{
				break;
			}
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// True when no main coroutine is in progress, including before the first one has ever run.
	/// </summary>
	public bool GetCorEnd()
	{
		return this.cor == null;
	}

	/// <summary>
	/// Builds label text from the side's PCDATA. For NAME, rate_ reveals characters left to right
	/// and fills the rest with random letters or digits. A 4-character name at rate 0.5 gives step
	/// 0.25, shows characters 0 and 1 and randomises 2 and 3; rate 0 gives all random characters
	/// and rate 1 the full name. An empty name yields an empty string. RANK_POINT appends BP to the
	/// points.
	/// </summary>
	private string GetLbl(ConnectControl.STATUS user_, BattleEffectVs.USER_LABEL lbl_, float rate_)
	{
		BattleData.PCDATA pcData = ConnectControl.self.GetPcData(user_);
		string result = string.Empty;
		switch (lbl_)
		{
		case BattleEffectVs.USER_LABEL.NAME:
		{
			string chars_ = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
			string name_ = pcData.GetString(BattleData.PCDATA.STRING.NAME);
			float step_ = 1f / (float)name_.Length;
			for (int i = 0; i < name_.Length; i++)
			{
				// The comparison is strictly less-than, so character i appears only once rate_
				// exceeds i divided by the length.
				if (step_ * (float)i < rate_)
				{
					result += name_[i].ToString();
				}
				else
				{
					int index = UnityEngine.Random.Range(0, chars_.Length);
					result += chars_[index].ToString();
				}
			}
			break;
		}
		case BattleEffectVs.USER_LABEL.WIN:
			result = pcData.GetInt(BattleData.PCDATA.INTGER.WINS).ToString();
			break;
		case BattleEffectVs.USER_LABEL.RANK_NAME:
			result = pcData.GetString(BattleData.PCDATA.STRING.CLASS_NAME);
			break;
		case BattleEffectVs.USER_LABEL.RANK_POINT:
			result = pcData.GetInt(BattleData.PCDATA.INTGER.BTL_POINT).ToString() + "BP";
			break;
		case BattleEffectVs.USER_LABEL.REGAL_RANK:
			result = pcData.GetString(BattleData.PCDATA.STRING.REGAL_RANK);
			break;
		}
		return result;
	}

	/// <summary>
	/// For COUNTORY_MAIN, returns the side's country icon name from PCDATA. For any other value,
	/// returns the current spriteName of slot 6, so assigning the result back changes nothing.
	/// </summary>
	private string GetSpriteName(ConnectControl.STATUS user_, BattleEffectVs.USER_SPRITE spr_)
	{
		BattleData.PCDATA pcData = ConnectControl.self.GetPcData(user_);
		UISprite[] sprS_ = (user_ != ConnectControl.STATUS.PLAYER) ? this.enemy_Spr : this.user_Spr;
		string result = string.Empty;
		if (spr_ != BattleEffectVs.USER_SPRITE.COUNTORY_MAIN)
		{
			result = sprS_[6].spriteName;
		}
		else
		{
			result = pcData.GetString(BattleData.PCDATA.STRING.COUNTORY_ICON);
		}
		return result;
	}

	/// <summary>
	/// Maps each texture slot to its PCDATA texture; MAX returns null.
	/// </summary>
	private Texture GetTex(ConnectControl.STATUS user_, BattleEffectVs.USER_TEXTURE tex_)
	{
		BattleData.PCDATA pcData = ConnectControl.self.GetPcData(user_);
		Texture result = null;
		switch (tex_)
		{
		case BattleEffectVs.USER_TEXTURE.ICON:
			result = pcData.GetTexture(BattleData.PCDATA.TEXTURE.AVATER);
			break;
		case BattleEffectVs.USER_TEXTURE.RANK:
			result = pcData.GetTexture(BattleData.PCDATA.TEXTURE.RANK);
			break;
		case BattleEffectVs.USER_TEXTURE.TITLE:
			result = pcData.GetTexture(BattleData.PCDATA.TEXTURE.TITLE);
			break;
		}
		return result;
	}

	/// <summary>
	/// The start is the end position pushed 30 units farther from x = 0, and dir_ flips the push
	/// for the enemy, so RANK and TITLE slide 30 units inward while fading in. For example, the
	/// player's TITLE ends at (815, 50) and starts at (845, 50). Other slots return their current
	/// position, so their start and end coincide.
	/// </summary>
	private Vector3 GetTexStartPos(ConnectControl.STATUS user_, BattleEffectVs.USER_TEXTURE tex_)
	{
		Vector3 result = Vector3.zero;
		UITexture[] texS_ = (user_ != ConnectControl.STATUS.PLAYER) ? this.enemy_Tex : this.user_Tex;
		float dir_ = (user_ != ConnectControl.STATUS.PLAYER) ? -1f : 1f;
		switch (tex_)
		{
		case BattleEffectVs.USER_TEXTURE.RANK:
		{
			Vector3 offset_ = Vector3.right * 30f * dir_;
			result = this.GetTexEndPos(user_, tex_) + offset_;
			break;
		}
		case BattleEffectVs.USER_TEXTURE.TITLE:
		{
			Vector3 offset_ = Vector3.right * 30f * dir_;
			result = this.GetTexEndPos(user_, tex_) + offset_;
			break;
		}
		default:
			result = texS_[(int)tex_].transform.localPosition;
			break;
		}
		return result;
	}

	/// <summary>
	/// Fixed end points: RANK differs per side, (625, -70) for the player and (-825, 70) for the
	/// enemy, while TITLE is mirrored through the origin at (815, 50) or (-815, -50).
	/// </summary>
	private Vector3 GetTexEndPos(ConnectControl.STATUS user_, BattleEffectVs.USER_TEXTURE tex_)
	{
		Vector3 result = Vector3.zero;
		UITexture[] texS_ = (user_ != ConnectControl.STATUS.PLAYER) ? this.enemy_Tex : this.user_Tex;
		float dir_ = (user_ != ConnectControl.STATUS.PLAYER) ? -1f : 1f;
		switch (tex_)
		{
		case BattleEffectVs.USER_TEXTURE.RANK:
			result = ((user_ != ConnectControl.STATUS.PLAYER) ? new Vector3(-825f, 70f, 0f) : new Vector3(625f, -70f, 0f));
			break;
		case BattleEffectVs.USER_TEXTURE.TITLE:
			result = new Vector3(815f, 50f, 0f) * dir_;
			break;
		default:
			result = texS_[(int)tex_].transform.localPosition;
			break;
		}
		return result;
	}

	/// <summary>
	/// Uses the same outward 30-unit offset as GetTexStartPos; COUNTORY_FRAME uses Vector3.left
	/// because its end lies on the other side of x = 0. For example, the enemy's COUNTORY_FRAME
	/// ends at (115, -110) and starts at (145, -110).
	/// </summary>
	private Vector3 GetSprStartPos(ConnectControl.STATUS user_, BattleEffectVs.USER_SPRITE spr_)
	{
		Vector3 result = Vector3.zero;
		UISprite[] sprS_ = (user_ != ConnectControl.STATUS.PLAYER) ? this.enemy_Spr : this.user_Spr;
		float dir_ = (user_ != ConnectControl.STATUS.PLAYER) ? -1f : 1f;
		switch (spr_)
		{
		case BattleEffectVs.USER_SPRITE.NAME_FRAME:
		{
			Vector3 offset_ = Vector3.right * 30f * dir_;
			result = this.GetSprEndPos(user_, spr_) + offset_;
			break;
		}
		case BattleEffectVs.USER_SPRITE.WIN_FARME:
		{
			Vector3 offset_ = Vector3.right * 30f * dir_;
			result = this.GetSprEndPos(user_, spr_) + offset_;
			break;
		}
		case BattleEffectVs.USER_SPRITE.COUNTORY_FRAME:
		{
			Vector3 offset_ = Vector3.left * 30f * dir_;
			result = this.GetSprEndPos(user_, spr_) + offset_;
			break;
		}
		default:
			result = sprS_[(int)spr_].transform.localPosition;
			break;
		}
		return result;
	}

	/// <summary>
	/// End points are mirrored by dir_: NAME_FRAME at x = ±190, WIN_FARME at (155, -60) or (-155,
	/// 60), and COUNTORY_FRAME at (-115, 110) or (115, -110). Unlisted slots keep their current
	/// position.
	/// </summary>
	private Vector3 GetSprEndPos(ConnectControl.STATUS user_, BattleEffectVs.USER_SPRITE spr_)
	{
		Vector3 result = Vector3.zero;
		UISprite[] sprS_ = (user_ != ConnectControl.STATUS.PLAYER) ? this.enemy_Spr : this.user_Spr;
		float dir_ = (user_ != ConnectControl.STATUS.PLAYER) ? -1f : 1f;
		switch (spr_)
		{
		case BattleEffectVs.USER_SPRITE.NAME_FRAME:
			result = Vector3.right * 190f * dir_;
			break;
		case BattleEffectVs.USER_SPRITE.WIN_FARME:
			result = new Vector3(155f, -60f, 0f) * dir_;
			break;
		case BattleEffectVs.USER_SPRITE.COUNTORY_FRAME:
			result = new Vector3(-115f, 110f, 0f) * dir_;
			break;
		default:
			result = sprS_[(int)spr_].transform.localPosition;
			break;
		}
		return result;
	}

	/// <summary>
	/// The frames start turned 45° about z, with MAIN, 01 and 03 one way and 02 and 04 the other,
	/// and dir_ mirrors the enemy side. Other slots return their current rotation.
	/// </summary>
	private Quaternion GetSprStartRot(ConnectControl.STATUS user_, BattleEffectVs.USER_SPRITE spr_)
	{
		Vector3 vector = Vector3.zero;
		Quaternion result = Quaternion.identity;
		UISprite[] sprS_ = (user_ != ConnectControl.STATUS.PLAYER) ? this.enemy_Spr : this.user_Spr;
		float dir_ = (user_ != ConnectControl.STATUS.PLAYER) ? -1f : 1f;
		switch (spr_)
		{
		case BattleEffectVs.USER_SPRITE.ICON_FRAME_MAIN:
			vector = Vector3.forward * 45f * dir_;
			break;
		case BattleEffectVs.USER_SPRITE.ICON_FRAME_01:
			vector = Vector3.forward * 45f * dir_;
			break;
		case BattleEffectVs.USER_SPRITE.ICON_FRAME_02:
			vector = Vector3.back * 45f * dir_;
			break;
		case BattleEffectVs.USER_SPRITE.ICON_FRAME_03:
			vector = Vector3.forward * 45f * dir_;
			break;
		case BattleEffectVs.USER_SPRITE.ICON_FRAME_04:
			vector = Vector3.back * 45f * dir_;
			break;
		default:
			vector = sprS_[(int)spr_].transform.localRotation.eulerAngles;
			break;
		}
		return result = Quaternion.Euler(vector);
	}

	/// <summary>
	/// All five icon frames end unrotated, so UserIn's Lerp turns each of them through 45° to rest.
	/// </summary>
	private Quaternion GetSprEndRot(ConnectControl.STATUS user_, BattleEffectVs.USER_SPRITE spr_)
	{
		Vector3 vector = Vector3.zero;
		Quaternion result = Quaternion.identity;
		UISprite[] sprS_ = (user_ != ConnectControl.STATUS.PLAYER) ? this.enemy_Spr : this.user_Spr;
		switch (spr_)
		{
		case BattleEffectVs.USER_SPRITE.ICON_FRAME_MAIN:
		case BattleEffectVs.USER_SPRITE.ICON_FRAME_01:
		case BattleEffectVs.USER_SPRITE.ICON_FRAME_02:
		case BattleEffectVs.USER_SPRITE.ICON_FRAME_03:
		case BattleEffectVs.USER_SPRITE.ICON_FRAME_04:
			vector = Vector3.zero;
			break;
		default:
			vector = sprS_[(int)spr_].transform.localRotation.eulerAngles;
			break;
		}
		return result = Quaternion.Euler(vector);
	}

	/// <summary>
	/// VS_FRAME_V enters from x = -100 and VS_FRAME_S from x = +100; the letters and fog start
	/// where they already are.
	/// </summary>
	private Vector3 GetOtherSprStartPos(BattleEffectVs.OTHER_SPRITE spr_)
	{
		Vector3 result = Vector3.zero;
		UISprite[] osprS_ = this.other_Spr;
		switch (spr_)
		{
		case BattleEffectVs.OTHER_SPRITE.VS_FRAME_V:
			result = Vector3.left * 100f;
			break;
		case BattleEffectVs.OTHER_SPRITE.VS_FRAME_S:
			result = Vector3.right * 100f;
			break;
		default:
			result = osprS_[(int)spr_].transform.localPosition;
			break;
		}
		return result;
	}

	/// <summary>
	/// Both VS frames come to rest at the origin; the other centre sprites stay where they are.
	/// </summary>
	private Vector3 GetOtherSprEndPos(BattleEffectVs.OTHER_SPRITE spr_)
	{
		Vector3 result = Vector3.zero;
		UISprite[] osprS_ = this.other_Spr;
		switch (spr_)
		{
		case BattleEffectVs.OTHER_SPRITE.VS_FRAME_V:
			result = Vector3.zero;
			break;
		case BattleEffectVs.OTHER_SPRITE.VS_FRAME_S:
			result = Vector3.zero;
			break;
		default:
			result = osprS_[(int)spr_].transform.localPosition;
			break;
		}
		return result;
	}

	/// <summary>
	/// Slot order of user_Spr and enemy_Spr; MAX equals their length of 15.
	/// </summary>
	private enum USER_SPRITE
	{
		ICON_FRAME_MAIN,
		ICON_FRAME_01,
		ICON_FRAME_02,
		ICON_FRAME_03,
		ICON_FRAME_04,
		NAME_FRAME,
		COUNTORY_MAIN,
		COUNTORY_FRAME,
		WIN_FARME,
		LINE_TOP_00,
		LINE_TOP_01,
		LINE_LEFT_00,
		LINE_LEFT_01,
		LINE_BOTTOM_00,
		REGAL_RANK,
		MAX
	}

	/// <summary>
	/// Slot order of user_Tex and enemy_Tex; MAX equals their length of 3.
	/// </summary>
	private enum USER_TEXTURE
	{
		ICON,
		RANK,
		TITLE,
		MAX
	}

	/// <summary>
	/// Slot order of user_Lbl and enemy_Lbl; MAX equals their length of 5.
	/// </summary>
	private enum USER_LABEL
	{
		NAME,
		WIN,
		RANK_NAME,
		RANK_POINT,
		REGAL_RANK,
		MAX
	}

	/// <summary>
	/// Slot order of other_Spr; MAX equals its length of 5.
	/// </summary>
	private enum OTHER_SPRITE
	{
		VS_FRAME_V,
		VS_FRAME_S,
		VS_MAIN_V,
		VS_MAIN_S,
		VS_FOG,
		MAX
	}

	/// <summary>
	/// Passed to SwitchCoroutine; MAX starts no coroutine.
	/// </summary>
	public enum STATE
	{
		USER_WAIT,
		USER_IN,
		OUT,
		MAX
	}
}
