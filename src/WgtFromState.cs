/*
 * Shows a card's cause as a banner. Init fills it only when the card data has a nonzero cause card
 * id, taking the name, icon and frame colour from that cause card. The banner then runs a fixed
 * chain of coroutines, IN → WAIT → OUT, each starting the next once its eased rate reaches 1, so
 * callers only trigger IN. Positions come from GetVec3StartPos and GetVec3EndPos, which stack
 * banners 70 units apart by the index PnlFromState gives this card. GetCorEnd turns true only
 * after OUT finishes, because each stage nulls cor just before the next stage stores its own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//==============================================================
// @ WgtFromState
//--------------------------------------------------------------
public class WgtFromState : BattleBaseCard {
	private PnlFromState pnlFromState;
	/// <summary>
	/// Current stage; SwicthWindow sets it and then starts the matching coroutine.
	/// </summary>
	private WINDOW window;
	private Coroutine cor;

	[SerializeField]
	private UISprite[] sprs = new UISprite[(int)SPRITE.MAX];

	[SerializeField]
	private UILabel[] lbls = new UILabel[(int)LABEL.MAX];

	[SerializeField]
	private UITexture[] texs = new UITexture[(int)TEXTURE.MAX];

	public enum SPRITE
	{
		MAIN_FRAME,
		MAX
	}

	public enum LABEL
	{
		NAME,
		MAX
	}

	public enum TEXTURE
	{
		ICON,
		MAX
	}

	public enum WINDOW
	{
		IN,		// 生成演出
		WAIT,	// 待機演出
		OUT,	// 終了演出
		MAX
	}

	public void Init(UIControl uiControl_, PnlFromState pnlFromState_, BattleData.CARDDATA cData_)
	{
		this.uiControl = uiControl_;
		this.pnlFromState = pnlFromState_;
		this.basecardData = cData_;

		// With a cause id of 0 the widget is neither filled nor animated, and its active state is
		// left as it was.
		if (cData_.GetCauseCdid() != 0)
		{
			this.gameObject.SetActive(true);

			FrameInit();

			SwicthWindow(WINDOW.IN);
		}
	}

	public void FrameInit()
	{
		BattleData.BATTLECARDDATA battleCardData = basecardData.GetBattleCardData();

		long mid = battleCardData.GetUserID();
		ConnectControl.STATUS status = mid == ConnectControl.self.GetMiD() ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY;
		// The name and icon come from the cause card, looked up by its cdid, not from basecardData
		// itself.
		BattleData.CARDDATA cdata = ConnectControl.self.GetCardData(basecardData.GetCauseCdid());

		for (int i = 0; i < sprs.Length; i++)
		{
			UISprite spr = sprs[i];
			SPRITE temp = (SPRITE)i;

			switch (temp)
			{
				case SPRITE.MAIN_FRAME:
					// The frame colour is picked from the cause card's owner id, and the frame
					// starts invisible for the IN fade.
					mid = basecardData.GetCauseMid();

					spr.alpha = 0.0f;
					spr.color = uiControl.GetColorState(UIControl.COLORSTATE.PLAYER, mid);
					break;
			}
		}

		for (int i = 0; i < lbls.Length; i++)
		{
			UILabel lbl = lbls[i];
			LABEL temp = (LABEL)i;

			switch (temp)
			{
				case LABEL.NAME:
					lbl.text = cdata.GetName();
					break;
			}
		}

		for (int i = 0; i < texs.Length; i++)
		{
			UITexture tex = texs[i];
			TEXTURE temp = (TEXTURE)i;

			switch (temp)
			{
				case TEXTURE.ICON:
					// The icon is the HAND texture of the cause card's MID.
					BattleData.TEXDATA texData = ConnectControl.self.GetTexData(cdata.GetMID());
					tex.mainTexture = texData.GetTexture(BattleData.TEXDATA.TEX.HAND);
					break;
			}
		}
	}

	#region [ウィンドウ切替]
	/// <summary>
	/// ウィンドウ切替え
	/// </summary>
	/// <param name="window_"></param>
	private void SwicthWindow(WINDOW window_)
	{
		this.SetWindow(window_);

		switch (this.GetWindow())
		{
			case WINDOW.IN:
				this.cor = this.StartCoroutine(this.Window_In());
				break;
			case WINDOW.WAIT:
				this.cor = this.StartCoroutine(this.Window_Wait());
				break;
			case WINDOW.OUT:
				this.cor = this.StartCoroutine(this.Window_Out());
				break;
		}
	}

	/// <summary>
	/// 生成演出
	/// </summary>
	/// <returns></returns>
	private IEnumerator Window_In()
	{
		float startTime_ = Time.realtimeSinceStartup;
		// Slides in over 0.5 s of real time while the frame fades from 0 to 1.
		float limitTime_ = 0.5f;

		Vector3[] sprMainvec3 = new Vector3[] { GetVec3StartPos(WINDOW.IN, SPRITE.MAIN_FRAME), GetVec3EndPos(WINDOW.IN, SPRITE.MAIN_FRAME) };

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0.0f, 1.0f, nowTime_, limitTime_);

			// The end point is re-read every frame, so the banner follows if PnlFromState gives it
			// a new index midway through the slide; the start point stays as read before the loop.
			sprMainvec3[1] = GetVec3EndPos(WINDOW.IN, SPRITE.MAIN_FRAME);

			this.sprs[(int)SPRITE.MAIN_FRAME].alpha = Mathf.Lerp(0.0f, 1.0f, rate_);

			this.gameObject.transform.localPosition = Vector3.Lerp(sprMainvec3[0], sprMainvec3[1], rate_);

			if (rate_ >= 1.0f)
			{
				break;
			}
			yield return null;
		}

		// cor is nulled before starting WAIT, which stores its own coroutine, so GetCorEnd stays
		// false across the hand-off.
		this.cor = null;

		this.SwicthWindow(WINDOW.WAIT);

		yield break;
	}

	/// <summary>
	/// 待機演出
	/// </summary>
	/// <returns></returns>
	private IEnumerator Window_Wait()
	{
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.5f;

		// WAIT starts and ends at the same stacked slot, so it only holds the banner for 0.5 s,
		// gliding to a new slot if its index changes.
		Vector3[] sprMainvec3 = new Vector3[] { GetVec3StartPos(WINDOW.WAIT, SPRITE.MAIN_FRAME), GetVec3EndPos(WINDOW.WAIT, SPRITE.MAIN_FRAME) };

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0.0f, 1.0f, nowTime_, limitTime_);

			sprMainvec3[1] = GetVec3EndPos(WINDOW.WAIT, SPRITE.MAIN_FRAME);

			this.gameObject.transform.localPosition = Vector3.Lerp(sprMainvec3[0], sprMainvec3[1], rate_);

			if (rate_ >= 1.0f)
			{
				break;
			}
			yield return null;
		}

		this.cor = null;

		this.SwicthWindow(WINDOW.OUT);

		yield break;
	}

	/// <summary>
	/// 終了演出
	/// </summary>
	/// <returns></returns>
	private IEnumerator Window_Out()
	{
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.5f;

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			// OUT only fades the frame out, with Exponential_IN easing over 0.5 s; the position
			// stays and the object is left active.
			float rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_IN, 0.0f, 1.0f, nowTime_, limitTime_);

			this.sprs[(int)SPRITE.MAIN_FRAME].alpha = Mathf.Lerp(1.0f, 0.0f, rate_);

			if (rate_ >= 1.0f)
			{
				break;
			}
			yield return null;
		}

		this.cor = null;

		yield break;
	}
	#endregion

	#region [セット・ゲット系]
	/// <summary>
	/// ウィンドウステータスセット
	/// </summary>
	/// <param name="window_"></param>
	private void SetWindow(WINDOW window_)
	{ window = window_; }

	/// <summary>
	/// Coroutine
	/// </summary>
	/// <returns></returns>
	public bool GetCorEnd()
	{ return cor == null; }

	/// <summary>
	/// ウィンドウステータスゲット
	/// </summary>
	/// <returns></returns>
	private WINDOW GetWindow()
	{ return window; }

	/// <summary>
	/// 開始地点
	/// </summary>
	/// <param name="window_"></param>
	/// <param name="spr_"></param>
	/// <returns></returns>
	public Vector3 GetVec3StartPos(WINDOW window_, SPRITE spr_)
	{ 
		Vector3 vec3_ = Vector3.zero;

		switch (spr_)
		{
			case SPRITE.MAIN_FRAME:
			{
				// fromStateNum is this card's index in PnlFromState; each step moves the slot 70
				// units down, so index 2 gives y = −140.
				int fromStateNum = pnlFromState.GetWgtFromNum(this.GetCardData());

				float posY = -70.0f;

				switch (window_)
				{
					case WINDOW.IN:
					{
						long mid = GetCardData().GetBattleCardData().GetUserID();
						ConnectControl.STATUS status_ = mid == ConnectControl.self.GetMiD() ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY;

						// IN starts off to the side: x −500 when the card's user is the local
						// player, +500 otherwise.
						float x_ = status_ == ConnectControl.STATUS.PLAYER ? -500.0f : 500.0f;

						vec3_ = new Vector3(x_, fromStateNum * posY, 0.0f);
						break;
					}
					case WINDOW.WAIT:
					{
						vec3_ = new Vector3(0.0f, fromStateNum * posY, 0.0f);
						break;
					}
					case WINDOW.OUT:
					{
						vec3_ = new Vector3(0.0f, 100.0f, 0.0f);
						break;
					}
				}
				break;
			}
		}

		return vec3_;
	}

	/// <summary>
	/// 終点地点
	/// </summary>
	/// <param name="window_"></param>
	/// <param name="spr_"></param>
	/// <returns></returns>
	public Vector3 GetVec3EndPos(WINDOW window_, SPRITE spr_)
	{
		Vector3 vec3_ = Vector3.zero;

		switch (spr_)
		{
			case SPRITE.MAIN_FRAME:
			{
				int fromStateNum = pnlFromState.GetWgtFromNum(this.GetCardData());

				float posY = -70.0f;

				switch (window_)
				{
					case WINDOW.IN:
					{
						// IN ends at the same slot that WAIT starts from, so the hand-off from IN
						// to WAIT causes no jump.
						vec3_ = new Vector3(0.0f, fromStateNum * posY, 0.0f);
						break;
					}
					case WINDOW.WAIT:
					{
						vec3_ = new Vector3(0.0f, fromStateNum * posY, 0.0f);
						break;
					}
					case WINDOW.OUT:
					{
						vec3_ = new Vector3(0.0f, 100.0f, 0.0f);
						break;
					}
				}
				break;
			}
		}

		return vec3_;
	}
	#endregion
}
