/*
 * Plays the battle result sequence. Init hides every win and lose sprite, texture and holder,
 * along with the panel and label. Then, if the topUI field is already set, it activates the WIN or
 * LOSE holder and starts WinMove or LoseMove; DRAW leaves the object inactive. Each sequence runs
 * a core effect, two screen quakes and a sound, starts Sound, and fades the panel in. It then
 * fires the NGUI tweens, shows the TAP SCREEN label and registers OnClick_End with the back button
 * manager. The running coroutine is held in cor and cleared at the end, and OnClick_End waits for
 * that.
 */
using System.Collections;
using UnityEngine;
using static SoundConfig;
using static TCGCommon;
using BattleData;

/// <summary>
/// 戦闘リザルト
/// </summary>
public class BattleEffectRezult : MonoBehaviour {

	/// <summary>
	/// Prompt text written into base_Lbl by Init; the label stays invisible until the end of a
	/// sequence.
	/// </summary>
	const string baseStr = "TAP SCREEN";

	/// <summary>
	/// Values index Win_Spr, and MAX sizes the array; the LOSE enums work the same way for the lose
	/// arrays.
	/// </summary>
	enum WIN_SPRITE {
		WIN_USER,
		WIN_LEFT,
		WIN_RIGHT,
		WIN_BAR,
		MAX
	};

	enum WIN_TEXTURE {
		WIN_BACK,
		MAX
	};

	enum LOSE_SPRITE {
		LOSE_USER,
		LOSE_LEFT,
		LOSE_RIGHT,
		LOSE_BAR,
		MAX
	};

	enum LOSE_TEXTURE {
		LOSE_BACK,
		MAX
	};

	UIControl uiControl;

	PnlTopUI topUI;

	[SerializeField]
	UIPanel pnl;

	/// <summary>
	/// Handle of the running WinMove or LoseMove. Null means no sequence is running, which is also
	/// the case before any Init.
	/// </summary>
	Coroutine cor = null;

	[SerializeField]
	UILabel base_Lbl;

	AudioClip seClip = null;

	/// <summary>
	/// Sound branches on this value; anything other than WIN or LOSE makes Sound do nothing.
	/// </summary>
	EndData.REZULT rezult = EndData.REZULT.MAX;

	/// <summary>
	/// Indexed by the EndData.REZULT value, so this code uses only the WIN and LOSE slots.
	/// </summary>
	[SerializeField]
	GameObject[] holder_ = new GameObject[(int)EndData.REZULT.MAX];

	[SerializeField]
	UISprite[] Win_Spr = new UISprite[(int)WIN_SPRITE.MAX];

	[SerializeField]
	UITexture[] Win_Tex = new UITexture[(int)WIN_TEXTURE.MAX];

	[SerializeField]
	UISprite[] Lose_Spr = new UISprite[(int)LOSE_SPRITE.MAX];

	[SerializeField]
	UITexture[] Lose_Tex = new UITexture[(int)LOSE_TEXTURE.MAX];

    void OnDestroy() 
    {
        // Drops the main texture of every back texture when the object is destroyed, skipping
        // empty slots.
        for(int i = 0; i < Win_Tex.Length; i++)
        {
            if(Win_Tex[i] != null)
            {
                Win_Tex[i].mainTexture = null;
            }
        }
        for(int j = 0; j < Lose_Tex.Length; j++)
        {
            if(Lose_Tex[j] != null)
            {
                Lose_Tex[j].mainTexture = null;
            }
        }
    }

	void Start () {
		
	}

	/// <summary>
	/// Editor context menu entries that rerun Init with the stored UIControl and a PnlTopUI taken
	/// from this GameObject.
	/// </summary>
	[ContextMenu("WIN")]
	void Win() {
		Init(uiControl, GetComponent<PnlTopUI>(), EndData.REZULT.WIN);
	}

	[ContextMenu("LOSE")]
	void Lose() {
		Init(uiControl, GetComponent<PnlTopUI>(), EndData.REZULT.LOSE);
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init ( UIControl uiContorol_, PnlTopUI topUI_, EndData.REZULT rezult_ ) {

		uiControl = uiContorol_;

		// Everything starts invisible, so a second Init fully resets a previous result before a
		// new one plays.
		pnl.alpha = 0.0f;

		base_Lbl.text = baseStr;
		base_Lbl.alpha = 0.0f;

		InitWin();
		InitLose();

		// Hidden by default; only the WIN and LOSE cases turn the object back on, so DRAW shows
		// nothing.
		gameObject.SetActive(false);

		if (topUI != null) {

			rezult = rezult_;

			switch (rezult_){
				case EndData.REZULT.DRAW:
					break;
				case EndData.REZULT.WIN:
					gameObject.SetActive(true);

					holder_[(int)rezult_].SetActive(true);

					// Keeping the handle lets GetCorEnd block OnClick_End until the sequence sets
					// cor back to null.
					cor = StartCoroutine(WinMove());
					break;
				case EndData.REZULT.LOSE:
					gameObject.SetActive(true);

					holder_[(int)rezult_].SetActive(true);

					cor = StartCoroutine(LoseMove());
					break;
			}

		}

		topUI = topUI_;

	}

	void InitWin () {

		// Every sprite gets alpha 0; an index past WIN_BAR matches no case and is left as it is.
		for (int i = 0; i < Win_Spr.Length; i++) {

			switch ((WIN_SPRITE)i) {
				case WIN_SPRITE.WIN_USER:
					Win_Spr[i].alpha = 0.0f;
					break;
				case WIN_SPRITE.WIN_LEFT:
					Win_Spr[i].alpha = 0.0f;
					break;
				case WIN_SPRITE.WIN_RIGHT:
					Win_Spr[i].alpha = 0.0f;
					break;
				case WIN_SPRITE.WIN_BAR:
					Win_Spr[i].alpha = 0.0f;
					break;
			}

		}
		for( int i = 0; i < Win_Tex.Length; i++)
		{
			switch( (WIN_TEXTURE)i)
			{
				case WIN_TEXTURE.WIN_BACK:
				Win_Tex[i].alpha = 0.0f;
				break;
			}
		}
		holder_[(int)EndData.REZULT.WIN].SetActive(false);

	}

	void InitLose () {

		for (int i = 0; i < Lose_Spr.Length; i++) {

			switch ((LOSE_SPRITE)i) {
				case LOSE_SPRITE.LOSE_USER:
					Lose_Spr[i].alpha = 0.0f;
					break;
				case LOSE_SPRITE.LOSE_LEFT:
					Lose_Spr[i].alpha = 0.0f;
					break;
				case LOSE_SPRITE.LOSE_RIGHT:
					Lose_Spr[i].alpha = 0.0f;
					break;
				case LOSE_SPRITE.LOSE_BAR:
					Lose_Spr[i].alpha = 0.0f;
					break;
			}

		}
		for( int i = 0; i < Lose_Tex.Length; i++)
		{
			switch( (LOSE_TEXTURE)i)
			{
				case LOSE_TEXTURE.LOSE_BACK:
				Lose_Tex[i].alpha = 0.0f;
				break;
			}
		}
		holder_[(int)EndData.REZULT.LOSE].SetActive(false);

	}

	/// <summary>
	/// 勝ち
	/// </summary>
	/// <returns></returns>
	IEnumerator WinMove () {

		// The fade is timed in real time, so Time.timeScale does not affect it, while the
		// WaitForSeconds pauses are scaled.
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.0f;

		PnlBottomUI bottomUI_ = uiControl.GetPnlBottomUI();
		Vector3 vec3_ = bottomUI_.GetGameObj(PnlBottomUI.GAMEOBJ_POS.ENEMY_CORE).transform.position;
		EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.BATTLE_END_ENEMY, vec3_);

		yield return new WaitForSeconds (0.8f);

		// A light quake (1.1, 0.05) is followed by the HP_0 sound, then a stronger quake (2.0,
		// 0.08). With the waits this adds up to 4.2 seconds before Sound starts.
		BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE_WEEKLY, 1.1f, 0.05f);

		EffectControl.self.StartPostEffect(iData_);

		yield return new WaitForSeconds (0.4f);

		ConnectControl.self.StartSe (SE_Type.HP_0, false);

		yield return new WaitForSeconds (1.2f);

		iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE_WEEKLY, 2.0f, 0.08f);

		EffectControl.self.StartPostEffect(iData_);

		yield return new WaitForSeconds (1.8f);

		// Sound runs as its own coroutine, so the result sound and its 5.5 second wait do not hold
		// up the visuals.
		StartCoroutine (Sound (false));

		// The clock is restarted so the 0.2 second fade is measured from this point.
		startTime_ = Time.realtimeSinceStartup;

		while (true) {

			limitTime_ = 0.2f;

			float nowTime_ = Time.realtimeSinceStartup-startTime_;

			// Eases from 0.0 toward 1.0 with limit 0.2. Min caps the panel alpha, and the loop
			// ends on the first frame the rate reaches 1.
			float rate_ = EffectControl.self.GetEasing ( EffectControl.EASING.Quartic_OUT, 0.0f, 1.0f, nowTime_, limitTime_ );

			pnl.alpha = Mathf.Min(rate_, 1.0f);

			if (rate_ >= 1.0f) {
				break;
			}

			yield return null;

		}
		{
			// Each tween is enabled, rewound and played forward, so a rerun starts from its first
			// value. The back texture goes first, then the bar 0.5 seconds later.
			TweenAlpha _twa = Win_Tex[(int)WIN_TEXTURE.WIN_BACK].GetComponent<TweenAlpha>();
			_twa.enabled = true;
			_twa.ResetToBeginning();
			_twa.Play( true );
		}
		yield return new WaitForSeconds (0.5f);
		{
			TweenAlpha _twa = Win_Spr[(int)WIN_SPRITE.WIN_BAR].GetComponent<TweenAlpha>();
			_twa.enabled = true;
			_twa.ResetToBeginning();
			_twa.Play( true );
		}
		{
			TweenScale _tws = Win_Spr[(int)WIN_SPRITE.WIN_BAR].GetComponent<TweenScale>();
			_tws.enabled = true;
			_tws.ResetToBeginning();
			_tws.Play( true );
		}

		yield return new WaitForSeconds (0.4f);

		{
			// After another 0.4 seconds three sprites animate at once: WIN_USER in alpha and
			// scale, and WIN_LEFT and WIN_RIGHT in alpha and position.
			TweenAlpha _twa = Win_Spr[(int)WIN_SPRITE.WIN_USER].GetComponent<TweenAlpha>();
			_twa.enabled = true;
			_twa.ResetToBeginning();
			_twa.Play( true );
		}
		{
			TweenScale _tws = Win_Spr[(int)WIN_SPRITE.WIN_USER].GetComponent<TweenScale>();
			_tws.enabled = true;
			_tws.ResetToBeginning();
			_tws.Play( true );
		}
		{
			TweenAlpha _twa = Win_Spr[(int)WIN_SPRITE.WIN_LEFT].GetComponent<TweenAlpha>();
			_twa.enabled = true;
			_twa.ResetToBeginning();
			_twa.Play( true );
		}
		{
			TweenPosition _twp = Win_Spr[(int)WIN_SPRITE.WIN_LEFT].GetComponent<TweenPosition>();
			_twp.enabled = true;
			_twp.ResetToBeginning();
			_twp.Play( true );
		}
		{
			TweenAlpha _twa = Win_Spr[(int)WIN_SPRITE.WIN_RIGHT].GetComponent<TweenAlpha>();
			_twa.enabled = true;
			_twa.ResetToBeginning();
			_twa.Play( true );
		}
		{
			TweenPosition _twp = Win_Spr[(int)WIN_SPRITE.WIN_RIGHT].GetComponent<TweenPosition>();
			_twp.enabled = true;
			_twp.ResetToBeginning();
			_twp.Play( true );
		}

		// Two status effects are spawned on the WIN holder, which serves as both source and
		// target.
		GameObject obj_ = holder_[(int)EndData.REZULT.WIN];

		EffectData eData_ = new EffectData(EFFECT_ID.STATUS_018, EffectControl.EFFECTTARGET.NONE, obj_, obj_, null, 0);
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.NONE);
		EffectControl.self.StartEffect(eData_, true);

		eData_ = new EffectData(EFFECT_ID.STATUS_019, EffectControl.EFFECTTARGET.NONE, obj_, obj_, null, 0);
		eData_.SetEffectOpen(EffectControl.EFFECTOPEN.NONE);
		EffectControl.self.StartEffect(eData_, true);

		yield return new WaitForSeconds (0.4f);

		// After a final 0.4 seconds the prompt appears. The top back-button entry is popped, and
		// this component's OnClick_End is pushed in its place.
		base_Lbl.alpha = 1.0f;
		base_Lbl.gameObject.SetActive(true);

		AndroidBackButtonMgr.self.Pop ();
		AndroidBackButtonMgr.self.Push (this, "OnClick_End");

		// Clearing cor is what lets OnClick_End proceed.
		cor = null;

	}

	/// <summary>
	/// 負け
	/// </summary>
	/// <returns></returns>
	IEnumerator LoseMove () {

		// Same timeline as WinMove, but the end effect sits at the user's core and the LOSE
		// sprites, texture and holder are used. LoseMove spawns no status effects.
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.0f;

		PnlBottomUI bottomUI_ = uiControl.GetPnlBottomUI();
		Vector3 vec3_ = bottomUI_.GetGameObj(PnlBottomUI.GAMEOBJ_POS.USER_CORE).transform.position;
		EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.BATTLE_END_PLAYER, vec3_);

		yield return new WaitForSeconds (0.8f);

		BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE_WEEKLY, 1.1f, 0.05f);

		EffectControl.self.StartPostEffect(iData_);

		yield return new WaitForSeconds (0.4f);

		ConnectControl.self.StartSe (SE_Type.HP_0, false);

		yield return new WaitForSeconds (1.2f);

		iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE_WEEKLY, 2.0f, 0.08f);

		EffectControl.self.StartPostEffect(iData_);

		yield return new WaitForSeconds (1.8f);

		StartCoroutine (Sound (false));

		startTime_ = Time.realtimeSinceStartup;

		while (true) {

			limitTime_ = 0.2f;

			float nowTime_ = Time.realtimeSinceStartup-startTime_;

			float rate_ = EffectControl.self.GetEasing ( EffectControl.EASING.Quartic_OUT, 0.0f, 1.0f, nowTime_, limitTime_ );

			pnl.alpha = Mathf.Min(rate_, 1.0f);

			if (rate_ >= 1.0f) {
				break;
			}

			yield return null;

		}
		{
			TweenAlpha _twa = Lose_Tex[(int)LOSE_TEXTURE.LOSE_BACK].GetComponent<TweenAlpha>();
			_twa.enabled = true;
			_twa.ResetToBeginning();
			_twa.Play( true );
		}
		yield return new WaitForSeconds (0.5f);
		{
			TweenAlpha _twa = Lose_Spr[(int)LOSE_SPRITE.LOSE_BAR].GetComponent<TweenAlpha>();
			_twa.enabled = true;
			_twa.ResetToBeginning();
			_twa.Play( true );
		}
		{
			TweenScale _tws = Lose_Spr[(int)LOSE_SPRITE.LOSE_BAR].GetComponent<TweenScale>();
			_tws.enabled = true;
			_tws.ResetToBeginning();
			_tws.Play( true );
		}

		yield return new WaitForSeconds (0.4f);

		{
			TweenAlpha _twa = Lose_Spr[(int)LOSE_SPRITE.LOSE_USER].GetComponent<TweenAlpha>();
			_twa.enabled = true;
			_twa.ResetToBeginning();
			_twa.Play( true );
		}
		{
			TweenScale _tws = Lose_Spr[(int)LOSE_SPRITE.LOSE_USER].GetComponent<TweenScale>();
			_tws.enabled = true;
			_tws.ResetToBeginning();
			_tws.Play( true );
		}
		{
			TweenAlpha _twa = Lose_Spr[(int)LOSE_SPRITE.LOSE_LEFT].GetComponent<TweenAlpha>();
			_twa.enabled = true;
			_twa.ResetToBeginning();
			_twa.Play( true );
		}
		{
			TweenPosition _twp = Lose_Spr[(int)LOSE_SPRITE.LOSE_LEFT].GetComponent<TweenPosition>();
			_twp.enabled = true;
			_twp.ResetToBeginning();
			_twp.Play( true );
		}
		{
			TweenAlpha _twa = Lose_Spr[(int)LOSE_SPRITE.LOSE_RIGHT].GetComponent<TweenAlpha>();
			_twa.enabled = true;
			_twa.ResetToBeginning();
			_twa.Play( true );
		}
		{
			TweenPosition _twp = Lose_Spr[(int)LOSE_SPRITE.LOSE_RIGHT].GetComponent<TweenPosition>();
			_twp.enabled = true;
			_twp.ResetToBeginning();
			_twp.Play( true );
		}

		yield return new WaitForSeconds (0.4f);

		base_Lbl.alpha = 1.0f;
		base_Lbl.gameObject.SetActive(true);

		AndroidBackButtonMgr.self.Pop ();
		AndroidBackButtonMgr.self.Push (this, "OnClick_End");

		cor = null;

	}

	/// <summary>
	/// サウンド
	/// </summary>
	/// <param name="skipF_"></param>
	/// <returns></returns>
	IEnumerator Sound ( bool skipF_ ) {

		// Without skip, the result sound plays and the BGM waits 5.0 seconds on LOSE or 5.5 on
		// WIN; with skip, the BGM starts at once. The BGM starts only if none is playing, so a tap
		// after it has begun does not restart it.
		switch (rezult) {
			case EndData.REZULT.LOSE:

				if (skipF_ == false) {
					ConnectControl.self.StartSe (SE_Type.LOSE_R, false);
					yield return new WaitForSeconds (5.0f);
				}

				if (SoundManager.Instance.isPlayingBgm == false) {
					ConnectControl.self.StartSound (0, ConnectControl.SOUNDSTATE.LOSE);
				}

				break;
			case EndData.REZULT.WIN:

				if (skipF_ == false) {
					ConnectControl.self.StartSe (SE_Type.WIN_R, false);
					yield return new WaitForSeconds (5.5f);
				}

				if (SoundManager.Instance.isPlayingBgm == false) {
					ConnectControl.self.StartSound (0, ConnectControl.SOUNDSTATE.WIN);
				}

				break;
		}

	}

	/// <summary>
	/// True when no sequence is running, including before the first Init.
	/// </summary>
	public bool GetCorEnd () {
		return cor == null;
	}

	/// <summary>
	/// 戻る
	/// </summary>
	public void OnClick_End() {

		// Ignored while a sequence runs or once the END phase flag is set. Otherwise the result
		// BGM starts without waiting and the game is ended through topUI.
		if ( uiControl.GetPhaseF(TCGCommon.PHASE.END) == false &&
			GetCorEnd () ) {
			StartCoroutine (Sound (true));
			topUI.EndGame ();
		}
	}

}
