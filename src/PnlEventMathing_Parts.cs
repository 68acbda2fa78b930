/*
 * Drives one scrolling bar in the event-match intro. Init stores the shared panel and the bar's
 * index; InitParts then parks the bar off to one side, at a height set by that index, and hides
 * it. SwitchCor(IN) fades the bar in while sliding it to x 0 and starts TexMove, which scrolls its
 * texture without end. Even and odd indices enter from opposite sides and scroll in opposite
 * directions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// イベントマッチング_パーツ.
/// </summary>
public class PnlEventMathing_Parts: MonoBehaviour
{
	//====================================================================================
	// [PRIVATE]EXCEL_IMPORTに使う要素(つけることで生成時、自動で代入されます).
	//====================================================================================
	[SerializeField] private UISprite[] uiSprites = new UISprite[(int)SPRITE.MAX];
	[SerializeField] private UITexture[] uiTextures = new UITexture[(int)TEXTURE.MAX];

	//====================================================================================
	// [PROTECTED]EXCEL_IMPORTの要素以外で使うもの(SerializeField).
	//====================================================================================
	[SerializeField] private MAINSTATE mainState;

	//====================================================================================
	// [PROTECTED]その他.
	//====================================================================================
	private UIPanel pnl;
	/// <summary>
	/// This bar's position in the parent's list; it sets the bar's row and, by parity, its side.
	/// </summary>
	private int createNum;

	//==================================================================================
	// 列挙.
	//==================================================================================
	public enum MAINSTATE
	{
		IN,
		TEXMOVE,
		MAX,
	}

	public enum SPRITE
	{
		BG,
		MAX,
	}

	public enum TEXTURE
	{
		LBL,
		MAX,
	}

	//==================================================================================
	// 破棄時の処理.
	//==================================================================================
	private void OnDestroy()
	{
		for (int texture_ = 0; texture_ < uiTextures.Length; texture_++)
		{
			uiTextures[texture_].material = null;
			uiTextures[texture_].mainTexture = null;
		}
	}
	//==================================================================================
	// 初期化時の処理.
	//==================================================================================
	public void Init(UIPanel pnl_, int createNum_)
	{
		// Panel and index must be set before InitParts, which reads both.
		SetPnl(pnl_);
		SetCreateNum(createNum_);
		InitParts();
	}
	//==================================================================================
	// パーツの初期化.
	//==================================================================================
	public void InitParts()
	{
		// Deactivating first also stops any coroutine this component has running, so a
		// re-initialised bar drops an earlier In or TexMove; SetActive(true) at the end shows it
		// again.
		gameObject.SetActive(false);

		//==============================================================================
		// スプライトの初期化.
		//==============================================================================
		for(int sprite_=0;sprite_<uiSprites.Length; sprite_++)
		{
			SPRITE sprite = (SPRITE)sprite_;
			UISprite uiSprite = uiSprites[sprite_];
			switch (sprite)
			{
			//============================
			// 背景バー.
			//============================
			case SPRITE.BG:
				{
					Vector2 size_ = GetPnl().GetWindowSize();
					float itera_ = GetItera();
					// Example: window width 1000, bar height 60 and index 3 (odd, itera_ 1) place
					// the bar at (1200, -180), off to the right by 1.2 window widths and three
					// rows down.
					Vector3 pos_ = new Vector3(size_.x * 1.2f * (itera_), (-1.0f * GetCreateNum() * GetBgHeight()));
					uiSprite.transform.localScale = Vector3.one;
					uiSprite.transform.localPosition = pos_;
					uiSprite.transform.localRotation = Quaternion.identity;
					// Hidden until In fades it in.
					uiSprite.alpha = 0;
				}
				break;
			}
		}
		//============================.
		// テクスチャの初期化.
		//============================.
		for(int texture_=0;texture_< uiTextures.Length; texture_++)
		{
			TEXTURE texture = (TEXTURE)texture_;
			UITexture uiTexture = uiTextures[texture_];
			switch (texture)
			{
			//============================
			// ラベル.
			//============================
			case TEXTURE.LBL:
				// LBL needs no reset here; TexMove sets its uvRect on its first frame.
				break;
			}
		}
		gameObject.SetActive(true);
	}

	//==================================================================================
	// コルーチン切り替え.
	//==================================================================================
	public void SwitchCor(MAINSTATE mainState_)
	{
		switch (mainState_)
		{
		case MAINSTATE.IN:
			// In and TexMove are started without keeping a handle; deactivating the object in
			// InitParts is what stops them.
			StartCoroutine(In());
			break;
		case MAINSTATE.TEXMOVE:
			StartCoroutine(TexMove());
			break;
		}
	}

	//==================================================================================
	// 出現.
	//==================================================================================
	private IEnumerator In()
	{
		// Scrolling starts before the slide, so the texture is already moving as the bar enters.
		SwitchCor(MAINSTATE.TEXMOVE);

		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.5f;
		
		UISprite bg_ = uiSprites[(int)SPRITE.BG];
		Vector3 startBgPos_ = bg_.transform.localPosition;

		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = TCGCommon.GetEasing(TCGCommon.EASING.Exponential_OUT, 0, 1.0f, nowTime_, limitTime_);
			
			bg_.alpha = rate_;
			// The target keeps only the start's y, so x and z ease to 0 while the bar stays in its
			// row, over a fixed 0.5 s.
			bg_.transform.localPosition = Vector3.Lerp(startBgPos_, Vector3.up * startBgPos_.y, rate_);

			if (rate_ >= 1)
			{
				break;
			}
			
			yield return null;
		}
		
		yield break;
	}

	//==================================================================================
	// テクスチャの移動.
	//==================================================================================
	private IEnumerator TexMove()
	{
		float baseTime_ = 0.001f;
		float offsetX_ = 0;
		UITexture lbl_ = uiTextures[(int)TEXTURE.LBL];

		float itera_ = GetItera();
		// Has no exit condition; it runs until the object is deactivated or destroyed.
		while (true)
		{
			lbl_.uvRect = new Rect(offsetX_, 0, 1, 1);
			// The offset changes by 0.001 per frame, not per second, so the scroll speed follows
			// the frame rate; the sign from GetItera sets the direction.
			offsetX_ += (baseTime_ * itera_);
			
			yield return null;
		}
	}
	//==================================================================================
	// [PRIVATE]取得.
	//==================================================================================
	private void SetMainState(MAINSTATE mainState_)
	{
		mainState = mainState_;
	}

	private void SetPnl(UIPanel pnl_)
	{
		pnl = pnl_;
	}

	private void SetCreateNum(int createNum_)
	{
		createNum = createNum_;
	}

	private MAINSTATE GetMainState()
	{
		return mainState;
	}

	private UIPanel GetPnl()
	{
		return pnl;
	}

	private int GetCreateNum()
	{
		return createNum;
	}

	public float GetBgHeight()
	{
		// Sprite height in pixels; the parent reads it from the template to count bars, and
		// InitParts uses it to space the rows.
		return uiSprites[(int)SPRITE.BG].height;
	}

	/// <summary>
	/// ウィンドウサイズ*2を出した方向に調整.
	/// </summary>
	private float GetItera()
	{
		// Even indices give -1 and odd ones +1.
		return (GetCreateNum() % 2 == 0) ? -1 : 1;
	}
}
