/*
 * Fades a UI background texture between white, blue and red. SwitchCor starts a ChangeColor
 * coroutine. That coroutine stores the target in colorState, then lerps the texture's color from
 * its current value toward the target over 0.2 seconds of real time. Each run checks colorState
 * against the target it captured, so a newer request for a different color ends the older runs and
 * only the latest fade keeps updating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PnlRoomMathing_BG : MonoBehaviour {
	[SerializeField]
	private MAINSTATE mainState;
	[SerializeField]
	private COLORSTATE colorState;
	[SerializeField]
	private UITexture[] uiTextures = new UITexture[(int)TEXTURE.MAX];

	public enum MAINSTATE :int {
		CHANGE_COLOR = 0,
		MAX,
	}
	public enum COLORSTATE :int {
		WHITE = 0,
		BLUE,
		RED,
		MAX,
	}

	public enum TEXTURE :int {
		BG = 0,
		MAX,
	}

	void OnDestroy()
	{
		for (int i = 0; i < uiTextures.Length; i++) {
			uiTextures[i].material = null;
			uiTextures[i].mainTexture = null;
		}
	}

	public void Init()
	{
		InitParts();
	}

	private void InitParts()
	{
		for (var i = 0; i < uiTextures.Length; i++) {
			var textureType = (TEXTURE)i;
			switch(textureType)
			{
			case TEXTURE.BG:
				break;
			}
		}
	}

	/// <summary>
	/// Only CHANGE_COLOR starts work; MAX or any other value does nothing.
	/// </summary>
	public void SwitchCor(MAINSTATE mainState_, COLORSTATE colorState_)
	{
		switch (mainState_) {
		case MAINSTATE.CHANGE_COLOR:
			StartCoroutine(ChangeColor(colorState_));
			break;
		}
	}

	//色の変更
	IEnumerator ChangeColor(COLORSTATE colorState_)
	{
		//ステートが違ったらセット
		if(GetColorState() != colorState_)
		{
			SetMainColor(colorState_);
		}
		//今のステートを持っておく
		var afterColorState_ = COLORSTATE.MAX;
		afterColorState_ = GetColorState();

		var texBG_ = uiTextures[(int)TEXTURE.BG];
		// Starting from the texture's current color lets a fade that was cut off midway continue
		// smoothly from where it stopped.
		var color_ = texBG_.color;
		//開始時間
		var startTime_ = Time.realtimeSinceStartup;
		//終了時間
		var limitTime_ = 0.2f;
		// Each frame the loop stops if colorState no longer matches the captured target. Otherwise
		// it blends by rate = elapsed real seconds / 0.2, capped at 1. For example, 0.1 s gives a
		// half blend, and reaching 1 ends the run. Real time ignores Time.timeScale.
		while(true)
		{
			if(GetColorState() != afterColorState_)
			{
				break;
			}
			//経過時間
			var nowTime_ = Time.realtimeSinceStartup - startTime_;
			//比率取得
			var rate_ = Mathf.Min(1, nowTime_ / limitTime_);
			//色を変える
			texBG_.color = Color.Lerp(color_, GetColor(afterColorState_), rate_);

			//終了処理
			if(rate_ >= 1.0f)
			{
				break;
			}

			yield return null;
		}
	}

	/// <summary>
	/// メインステートの変更
	/// </summary>
	private void SetMainState(MAINSTATE mainState_)
	{
		mainState = mainState_;
	}

	/// <summary>
	/// カラーステートの変更
	/// </summary>
	private void SetMainColor(COLORSTATE colorState_)
	{
		colorState = colorState_;
	}

	/// <summary>
	/// メインステートの取得
	/// </summary>
	private MAINSTATE GetMainState()
	{
		return mainState;
	}

	/// <summary>
	/// カラーステートの取得なのだわ
	/// </summary>
	private COLORSTATE GetColorState()
	{
		return colorState;
	}

	/// <summary>
	/// 色の取得
	/// </summary>
	private Color GetColor(COLORSTATE state_ = COLORSTATE.MAX)
	{
		//引数にカラーステート入れててそれを使う
		var colorState_ = state_;
		//値が無かったら今のカラーステートを使う
		if(colorState_ == COLORSTATE.MAX)
		{
			// Omitting the argument, or passing MAX, uses the stored colorState.
			colorState_ = GetColorState();
		}
		// Any state without a case below yields white.
		var color_ = Color.white;
		switch(colorState_)
		{
		case COLORSTATE.WHITE:             //白
			color_ = Color.white;
			break;
		case COLORSTATE.BLUE:              //青
			color_ = new Color(8 / 255.0f, 110 / 255.0f, 169 / 255.0f);
			break;
		case COLORSTATE.RED:               //赤
			color_ = new Color(163 / 255.0f, 35 / 255.0f, 0 / 255.0f);
			break;
		}

		return color_;
	}

}
