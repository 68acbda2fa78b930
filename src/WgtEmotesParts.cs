/*
 * Drives one emote icon of an emote selector. Init names the icon's sprite from its emote index
 * and hides it. SwitchWindow then plays coroutine animations for showing (IN), hiding (OUT), a
 * selection burst (EMOTE_IN, which chains into EMOTE_OUT) and a pulsing highlight
 * (WAIT_IN/WAIT_OUT). Each coroutine first writes its own type into windowType and checks it every
 * frame, so starting another state makes the running one quit on its next frame. Outside tutorial
 * game types, the trigger callbacks tell PnlEmotes which emote touches a BASE_EMOTES collider and
 * start or stop the pulse, while GetPos and GetScale supply each state's start and end values as
 * two-element arrays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WgtEmotesParts : MonoBehaviour {
	private PnlTopUI pnlTopUI;
	private PnlEmotes pnlEmotes;
	private CollBase collBase;
	private BoxCollider boxCollider;
	/// <summary>
	/// Holds the last IN, OUT, EMOTE_IN or EMOTE_OUT coroutine; the Wait coroutines are not stored
	/// here. It is set back to null only when a coroutine runs to its end, not when it quits
	/// because windowType changed.
	/// </summary>
	private Coroutine cor;
	[SerializeField]
	private TCGCommon.EMOTES emotes = TCGCommon.EMOTES.MAX;
	[SerializeField]
	private ConnectControl.STATUS status = ConnectControl.STATUS.MAX;
	[SerializeField]
	private WIDNOWTYPE windowType = WIDNOWTYPE.MAX;

	[SerializeField]
	private UISprite[] spr = new UISprite[(int)SPR.MAX];

	public enum WIDNOWTYPE
	{
		IN,
		OUT,
		EMOTE_IN,
		EMOTE_OUT,
		WAIT_IN,	// 常に大きさが1.0f〜1.5fを行き来する
		WAIT_OUT,	// 大きさを1.0fにする
		MAX
	}

	public enum SPR
	{
		EMOTES,
		MAX
	}

	/// <summary>
	/// Must run before any SwitchWindow, since the coroutines use the boxCollider and pnlEmotes
	/// captured here. The object is left inactive until an IN or EMOTE_IN activates it.
	/// </summary>
	public void Init(PnlTopUI pnlTopUI_, PnlEmotes pnlEmotes_, TCGCommon.EMOTES emotes_, ConnectControl.STATUS status_)
	{
		this.pnlTopUI = pnlTopUI_;
		this.pnlEmotes = pnlEmotes_;
		this.status = status_;
		this.collBase = this.GetComponent<CollBase>();
		this.boxCollider = this.GetComponent<BoxCollider>();

		this.SwitchEmotes(emotes_);
		this.PartsInit();

		this.gameObject.SetActive(false);
	}

	public void PartsInit()
	{
		// Places the icon at the start point of the current state; for states GetPos has no case
		// for, such as MAX or the WAIT types, that is Vector3.zero.
		this.gameObject.transform.localPosition = this.GetPos(this.windowType)[0];

		for (int i = 0; i < this.spr.Length; i++)
		{
			SPR temp = (SPR)i;

			switch (temp)
			{
				case SPR.EMOTES:
					this.spr[i].alpha = 0.0f;
					break;
			}
		}
	}

	#region [ウィンドウ状態による更新 ]
	/// <summary>
	/// 遷移タイプ切替
	/// </summary>
	/// <param name="window_"></param>
	public void SwitchWindowType(WIDNOWTYPE window_)
	{
		this.windowType = window_;
	}

	/// <summary>
	/// 種類切替
	/// </summary>
	/// <param name="emotes_"></param>
	public void SwitchEmotes(TCGCommon.EMOTES emotes_)
	{
		this.emotes = emotes_;

		// Sprite names are 1-based and two digits: emote index 0 gives "emotes_01", index 11 gives
		// "emotes_12".
		int temp = (int)emotes_ + 1;

		for (int i = 0; i < this.spr.Length; i++)
		{
			SPR sprTemp = (SPR)i;

			switch (sprTemp)
			{
				case SPR.EMOTES:
					this.spr[i].spriteName = "emotes_" + temp.ToString("D2");
					break;
			}
		}
	}

	/// <summary>
	/// ウィンドウ切替
	/// </summary>
	/// <param name="window_"></param>
	public void SwitchWindow(WIDNOWTYPE window_)
	{
		// Most cases skip a request for the state already set, and the OUT-type cases also require
		// the object to be active.
		switch (window_)
		{
			#region [IN]
			case WIDNOWTYPE.IN:
			{
				if (window_ != this.GetWindowType())
				{
					this.gameObject.SetActive(true);
					this.cor = this.StartCoroutine(this.IN(window_));
				}
				break;
			}
			#endregion

			#region [OUT]
			case WIDNOWTYPE.OUT:
			{
				if (this.gameObject.activeSelf == true && window_ != this.GetWindowType())
				{
					this.cor = this.StartCoroutine(this.OUT(window_));
				}
				break;
			}
			#endregion

			#region [Emotes_In]
			case WIDNOWTYPE.EMOTE_IN:
			{
				// EMOTE_IN has no same-state guard, so every request starts a new burst from the
				// centre.
				this.gameObject.SetActive(true);
				this.cor = this.StartCoroutine(this.Emotes_In(window_));

				break;
			}
			#endregion

			#region [Emotes_Out]
			case WIDNOWTYPE.EMOTE_OUT:
			{
				if (this.gameObject.activeSelf == true && window_ != this.GetWindowType())
				{
					this.cor = this.StartCoroutine(this.Emotes_Out(window_));
				}
				break;
			}
			#endregion

			#region [Wait_In]
			case WIDNOWTYPE.WAIT_IN:
			{
				if (window_ != this.GetWindowType())
				{
					// The pulse loops without end, so its coroutine is not kept in cor; it stops
					// only when another state replaces WAIT_IN.
					this.StartCoroutine(this.Wait_In(window_));
				}
				break;
			}
			#endregion

			#region [Wait_Out]
			case WIDNOWTYPE.WAIT_OUT:
			{
				if (this.gameObject.activeSelf == true && window_ != this.GetWindowType())
				{
					this.StartCoroutine(this.Wait_Out(window_));
				}
				break;
			}
				#endregion
		}
	}

	/// <summary>
	/// 生成演出
	/// </summary>
	/// <param name="window_"></param>
	/// <returns></returns>
	private IEnumerator IN(WIDNOWTYPE window_)
	{
		this.SwitchWindowType(window_);

		float startTime_ = Time.realtimeSinceStartup;
		// Timing uses realtimeSinceStartup, so the 0.2 s slide is not affected by Time.timeScale.
		float limitTime_ = 0.2f;

		Vector3[] pos_ = this.GetPos(window_);
		Vector3[] scale_ = this.GetScale(window_);

		// The collider stays off until half the duration (0.1 s) has passed, so the icon takes no
		// trigger events while it is still near the centre.
		this.boxCollider.enabled = false;
		this.transform.localScale = Vector3.one;

		while (true)
		{
			// If another SwitchWindow changed windowType, this run stops without touching cor or
			// the object.
			if (window_ == this.GetWindowType())
			{
				float nowTime_ = Time.realtimeSinceStartup - startTime_;
				float rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0.0f, 1.0f, nowTime_, limitTime_);

				this.transform.localPosition = Vector3.Lerp(pos_[0], pos_[1], rate_);

				this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_);

				this.spr[(int)SPR.EMOTES].alpha = rate_;

				// Progress is recomputed linearly from time, so the collider switch and the end of
				// the loop depend on elapsed time, not on the eased value.
				rate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);

				if (rate_ >= 0.5f)
				{
					this.boxCollider.enabled = true;
				}

				if (rate_ >= 1.0f)
				{
					break;
				}

				yield return null;
			}
			else
			{
				yield break;
			}
		}

		Debug.Log("WgtEmotesParts::IN::EMOTES::" + this.emotes.ToString());

		this.cor = null;

		yield break;
	}

	/// <summary>
	/// 終了演出
	/// </summary>
	/// <param name="window_"></param>
	/// <returns></returns>
	private IEnumerator OUT(WIDNOWTYPE window_)
	{
		this.SwitchWindowType(window_);

		float startTime_ = Time.realtimeSinceStartup;
		// OUT neither moves nor rescales: GetPos and GetScale return the current values as both
		// ends, so only the alpha changes, over 0.1 s.
		float limitTime_ = 0.1f;

		Vector3[] pos_ = this.GetPos(window_);
		Vector3[] scale_ = this.GetScale(window_);

		while (true)
		{
			if (window_ == this.GetWindowType())
			{
				float nowTime_ = Time.realtimeSinceStartup - startTime_;
				float rate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);

				this.transform.localPosition = Vector3.Lerp(pos_[0], pos_[1], rate_);

				this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], 1.0f);

				// The minimum keeps the fade from brightening an icon whose IN was cut short:
				// starting at alpha 0.3, it stays 0.3 until 1 − rate drops below it at 70 % (0.07
				// s). spr[0] is the same EMOTES sprite.
				this.spr[(int)SPR.EMOTES].alpha = Mathf.Min(this.spr[0].alpha, 1.0f - rate_);

				if (rate_ >= 1.0f)
				{
					break;
				}

				yield return null;
			}
			else
			{
				yield break;
			}
		}

		// Hidden at the end, so the OUT-type guards in SwitchWindow reject further hide requests
		// until an IN or EMOTE_IN shows it again.
		this.gameObject.SetActive(false);

		Debug.Log("WgtEmotesParts::OUT::EMOTES::" + this.emotes.ToString());

		this.cor = null;

		yield break;
	}

	/// <summary>
	/// Emotesを実行するパーツにあたった瞬間の演出
	/// </summary>
	/// <param name="window_"></param>
	/// <returns></returns>
	private IEnumerator Emotes_In(WIDNOWTYPE window_)
	{
		this.SwitchWindowType(window_);

		float startTime_ = Time.realtimeSinceStartup;
		float actionLimitTime_ = 1.0f;
		// Motion is eased over 1.0 s while the loop ends by linear time at 1.2 s, leaving about
		// 0.2 s after the eased span before EMOTE_OUT starts.
		float limitTime_ = 1.2f;

		// The burst is tied to the emote count at its start; if PnlEmotes reports a different
		// count while it runs, the burst stops where it is.
		int emotesCount_ = this.pnlEmotes.GetEmotesCount();

		Vector3[] pos_ = this.GetPos(window_);
		Vector3[] scale_ = this.GetScale(window_);

		ConnectControl.self.StartSe(SoundConfig.SE_Type.SLIDE, false);

		while (true)
		{
			if (window_ == this.GetWindowType())
			{
				if (this.pnlEmotes.GetEmotesCount() == emotesCount_)
				{
					float nowTime_ = Time.realtimeSinceStartup - startTime_;
					float rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0.0f, 1.0f, nowTime_, actionLimitTime_);
					// sin(180° × rate) is 0 at both ends and 1 in the middle, so it adds an arc
					// without changing where the motion starts or ends.
					float sin_ = Mathf.Sin((180.0f * rate_) * Mathf.Deg2Rad);

					Vector3 newVec3_ = Vector3.Lerp(pos_[0], pos_[1], rate_);
					// Adding half the displacement times the sine overshoots: at rate 0.5 the icon
					// is already at the full end point (0.5 + 0.5 × 1), peaks near 1.1 times it
					// around rate 0.72, and settles back to the end at rate 1.
					newVec3_ += (pos_[1] - pos_[0]) * 0.5f * sin_;
					this.transform.localPosition = newVec3_;

					this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_);

					this.spr[(int)SPR.EMOTES].alpha = rate_;

					rate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);

					if (rate_ >= 1.0f)
					{
						break;
					}

					yield return null;
				}
				else
				{
					yield break;
				}
			}
			else
			{
				yield break;
			}
		}

		// Started while windowType is still EMOTE_IN and the object active, so the EMOTE_OUT guard
		// passes and the fade begins from wherever the burst left the icon.
		this.SwitchWindow(WIDNOWTYPE.EMOTE_OUT);

		Debug.Log("WgtEmotesParts::Emotes_In::EMOTES::" + this.emotes.ToString());

		this.cor = null;

		yield break;
	}

	/// <summary>
	/// Emotesを実行するパーツから離れて瞬間の演出
	/// </summary>
	/// <param name="window_"></param>
	/// <returns></returns>
	private IEnumerator Emotes_Out(WIDNOWTYPE window_)
	{
		this.SwitchWindowType(window_);

		float startTime_ = Time.realtimeSinceStartup;
		// The fade lasts 0.2 s; GetPos and GetScale give the current values as both ends, so
		// position and scale hold and the arc term adds zero.
		float limitTime_ = 0.2f;

		Vector3[] pos_ = this.GetPos(window_);
		Vector3[] scale_ = this.GetScale(window_);

		while (true)
		{
			if (window_ == this.GetWindowType())
			{
				float nowTime_ = Time.realtimeSinceStartup - startTime_;
				float rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0.0f, 1.0f, nowTime_, limitTime_);
				float sin_ = Mathf.Sin((180.0f * rate_) * Mathf.Deg2Rad);

				Vector3 newVec3_ = Vector3.Lerp(pos_[0], pos_[1], rate_);
				newVec3_ += (pos_[1] - pos_[0]) * sin_;
				this.transform.localPosition = newVec3_;

				this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], rate_);

				this.spr[(int)SPR.EMOTES].alpha = 1.0f - rate_;

				if (rate_ >= 1.0f)
				{
					break;
				}

				yield return null;
			}
			else
			{
				yield break;
			}
		}

		Debug.Log("WgtEmotesParts::Emotes_Out::EMOTES::" + this.emotes.ToString());

		// Deactivation ends the burst cycle; showing the icon again needs another IN or EMOTE_IN.
		this.gameObject.SetActive(false);

		this.cor = null;

		yield break;
	}

	/// <summary>
	/// Emotes実行可能演出
	/// </summary>
	/// <param name="window_"></param>
	/// <returns></returns>
	private IEnumerator Wait_In(WIDNOWTYPE window_)
	{
		this.SwitchWindowType(window_);

		float startTime_ = Time.realtimeSinceStartup;
		// One pulse lasts 0.8 s: the sine makes the scale go 1.0 → 1.5 → 1.0 as the eased rate
		// goes from 0 to 1.
		float limitTime_ = 0.8f;

		Vector3[] scale_ = this.GetScale(window_);

		while (true)
		{
			if (window_ == this.GetWindowType())
			{
				float nowTime_ = Time.realtimeSinceStartup - startTime_;
				float rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0.0f, 1.0f, nowTime_, limitTime_);
				float sin_ = Mathf.Sin((180.0f * rate_) * Mathf.Deg2Rad);

				this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], sin_);

				if (rate_ >= 1.0f)
				{
					// Restarting the clock begins the next pulse, so the loop never finishes by
					// itself.
					startTime_ = Time.realtimeSinceStartup;
				}

				yield return null;
			}
			else
			{
				yield break;
			}
		}
	}

	/// <summary>
	/// Emotes実行不可能演出
	/// </summary>
	/// <param name="window_"></param>
	/// <returns></returns>
	private IEnumerator Wait_Out(WIDNOWTYPE window_)
	{
		this.SwitchWindowType(window_);

		Vector3[] scale_ = this.GetScale(window_);

		while (true)
		{
			if (window_ == this.GetWindowType())
			{
				// Holds the scale at 1.0 every frame while WAIT_OUT is the state, undoing a pulse
				// left midway.
				this.transform.localScale = Vector3.Lerp(scale_[0], scale_[1], 1.0f);

				yield return null;
			}
			else
			{
				yield break;
			}
		}
	}
	#endregion

	#region [トリガー入力]
	/// <summary>
	/// 進入
	/// </summary>
	/// <param name="col_"></param>
	void OnTriggerEnter(Collider col_)
	{
		// Emote triggers are ignored in all five tutorial game types.
		switch (ConnectControl.self.GetGameType(false))
		{
			case TCGCommon.GAMETYPE.TUTORIAL_01:
			case TCGCommon.GAMETYPE.TUTORIAL_02:
			case TCGCommon.GAMETYPE.TUTORIAL_03:
			case TCGCommon.GAMETYPE.TUTORIAL_04:
			case TCGCommon.GAMETYPE.TUTORIAL_05:
				break;
			default:
				this.OnTrrigerEnter_Normal(col_);
				break;
		}
	}

	/// <summary>
	/// 進入
	/// </summary>
	/// <param name="col_"></param>
	private void OnTrrigerEnter_Normal(Collider col_)
	{
		CollBase colTemp_ = col_.gameObject.GetComponent<CollBase>();

		if (colTemp_ != null)
		{
			CollControl.COLLTYPE collType_ = colTemp_.GetCollType();

			switch (collType_)
			{
				case CollControl.COLLTYPE.BASE_EMOTES:
				{
					// Entering a BASE_EMOTES collider makes this emote the current choice in
					// PnlEmotes and starts the pulse; colliders without CollBase or of other types
					// are ignored.
					this.pnlEmotes.SwitchEmotes(this.emotes);

					this.SwitchWindow(WIDNOWTYPE.WAIT_IN);
					break;
				}
			}
		}
	}

	/// <summary>
	/// 退出
	/// </summary>
	/// <param name="col_"></param>
	void OnTriggerExit(Collider col_)
	{
		switch (ConnectControl.self.GetGameType(false))
		{
			case TCGCommon.GAMETYPE.TUTORIAL_01:
			case TCGCommon.GAMETYPE.TUTORIAL_02:
			case TCGCommon.GAMETYPE.TUTORIAL_03:
			case TCGCommon.GAMETYPE.TUTORIAL_04:
			case TCGCommon.GAMETYPE.TUTORIAL_05:
				break;
			default:
				this.OnTrrigerExit_Normal(col_);
				break;
		}
	}

	/// <summary>
	/// 退出
	/// </summary>
	/// <param name="col_"></param>
	private void OnTrrigerExit_Normal(Collider col_)
	{
		CollBase colTemp_ = col_.gameObject.GetComponent<CollBase>();

		if (colTemp_ != null)
		{
			CollControl.COLLTYPE collType_ = colTemp_.GetCollType();

			switch (collType_)
			{
				case CollControl.COLLTYPE.BASE_EMOTES:
				{
					// Leaving passes MAX to PnlEmotes instead of this icon's emote and brings the
					// scale back to 1.0.
					this.pnlEmotes.SwitchEmotes(TCGCommon.EMOTES.MAX);
					this.SwitchWindow(WIDNOWTYPE.WAIT_OUT);
					break;
				}
			}
		}
	}
	#endregion

	#region [取得系]
	/// <summary>
	/// ウィンドウ状態取得
	/// </summary>
	/// <returns></returns>
	public WIDNOWTYPE GetWindowType()
	{
		return this.windowType;
	}

	/// <summary>
	/// ウィンドウ状態ごとの座標群取得
	/// </summary>
	/// <param name="window_"></param>
	/// <returns></returns>
	public Vector3[] GetPos(WIDNOWTYPE window_)
	{
		Vector3[] vec3_ = new Vector3[2] { Vector3.zero, Vector3.zero };

		float radius = 125.0f;
		// mirro is +1 for the player and −1 otherwise; only the EMOTE_IN case uses it.
		float mirro = (this.status == ConnectControl.STATUS.PLAYER) == true ? 1.0f : -1.0f;

		switch (window_)
		{
			case WIDNOWTYPE.IN:
			{
				// IN places icons on a 125-unit circle, 45° apart, going leftward from the x axis:
				// emote 0 ends at (−125, 0), emote 1 at about (−88.4, 88.4) and emote 2 at about
				// (0, 125).
				float angle = 45.0f * (int)emotes;

				float cos = radius * Mathf.Cos(angle * Mathf.Deg2Rad);
				float sin = radius * Mathf.Sin(angle * Mathf.Deg2Rad);

				vec3_ = new Vector3[] { Vector3.zero, new Vector3(-cos, sin, 0.0f) };
				break;
			}
			case WIDNOWTYPE.OUT:
			{
				vec3_ = new Vector3[] { this.gameObject.transform.localPosition, this.gameObject.transform.localPosition };
				break;
			}
			case WIDNOWTYPE.EMOTE_IN:
			{
				float angle = 70.0f;

				float cos = radius * Mathf.Cos(angle * Mathf.Deg2Rad);
				float sin = radius * Mathf.Sin(angle * Mathf.Deg2Rad);

				radius = 100.0f;

				// From a 125-unit radius at 70°, EMOTE_IN ends at about (42.8, 117.5) for the
				// player and (42.8, −117.5) otherwise.
				vec3_ = new Vector3[] { Vector3.zero, new Vector3(cos, sin * mirro, 0.0f) };

				break;
			}
			case WIDNOWTYPE.EMOTE_OUT:
			{
				vec3_ = new Vector3[] { this.gameObject.transform.localPosition, this.gameObject.transform.localPosition };
				break;
			}
		}

		// WAIT_IN, WAIT_OUT and MAX have no case and return two zero vectors.
		return vec3_;
	}

	/// <summary>
	/// ウィンドウ状態ごとの大きさ群取得
	/// </summary>
	/// <param name="window_"></param>
	/// <returns></returns>
	public Vector3[] GetScale(WIDNOWTYPE window_)
	{
		// MAX returns two zero vectors, and the OUT-type cases return the current scale at both
		// ends so they never rescale.
		Vector3[] vec3_ = new Vector3[2] { Vector3.zero, Vector3.zero };

		switch (window_)
		{
			case WIDNOWTYPE.IN:
			{
				vec3_ = new Vector3[] { Vector3.one, Vector3.one };
				break;
			}
			case WIDNOWTYPE.OUT:
			{
				vec3_ = new Vector3[] { this.gameObject.transform.localScale, this.gameObject.transform.localScale };
				break;
			}
			case WIDNOWTYPE.EMOTE_IN:
			{
				vec3_ = new Vector3[] { Vector3.one, Vector3.one * 1.5f };
				break;
			}
			case WIDNOWTYPE.EMOTE_OUT:
			{
				vec3_ = new Vector3[] { this.gameObject.transform.localScale, this.gameObject.transform.localScale };
				break;
			}
			case WIDNOWTYPE.WAIT_IN:
			{
				vec3_ = new Vector3[] { Vector3.one, Vector3.one * 1.5f };
				break;
			}
			case WIDNOWTYPE.WAIT_OUT:
			{
				vec3_ = new Vector3[] { Vector3.one, Vector3.one };
				break;
			}
		}

		return vec3_;
	}

	/// <summary>
	/// Coroutineの実行状態
	/// </summary>
	/// <returns></returns>
	public bool GetCorEnd()
	{
		// True once cor is null; see the cor field for when that happens.
		return this.cor == null ? true : false;
	}
	#endregion
}
