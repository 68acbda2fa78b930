/*
 * Performs the same shake as ImageEffect, but draws it through immediate-mode GUI. The data's type
 * selects a coroutine that writes random offsets into two fields. While a shake type is active,
 * each OnGUI call reads the screen into a new texture, draws a full-screen black backdrop, and
 * then draws the capture shifted by the offsets. Start counting, end checks and the reset to NONE
 * when a type's last coroutine ends follow the same rules as ImageEffect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ImageEffectOnGUI : MonoBehaviour
{
	private BattleData.IMAGEEFFECTDATA imageData = null;//受取画像データ確認用
	private ImageEffect.POSTEFFECT posEffectType = ImageEffect.POSTEFFECT.NONE;//エフェクトタイプ
	private float _Flip_x_ = 0;		//反転Ｘ
	private float _Flip_y_ = 0;		//反転Y
	private Coroutine cor = null;	//コルーチン開始用
	private bool isCaptureScreenshot = false;		//描画するかのフラグ
	private Texture2D captureScreenshotTexture = null;//OnGUIで画像をDrawする用
	private Texture2D blackTexture = null;//下地画像用
	private bool isInit = false;
	/// <summary>
	/// Outstanding starts per type, indexed by the POSTEFFECT value.
	/// </summary>
	private int[] postCount = new int[(int)ImageEffect.POSTEFFECT.MAX];	//エフェクトタイプごとの発生回数

	private void Start()
	{
		Init();
	}

	public void Init()
	{
		// Guarded so the black backdrop texture is created only once per initialisation.
		if(isInit)
		{
			return;
		}
		isInit = true;

		//エフェクトに使うテクスチャの作成
		blackTexture = CreateColorTexture(Color.black);
	}

	private void OnDestroy()
	{
		// Clearing isInit lets a later Init call build the black texture again.
		isInit = false;

		//描画用画像のテクスチャを破棄し、nullにする
		DestroyCaptureScreenshot();
		// Destroys the backdrop texture this component created with CreateColorTexture.
		Destroy(blackTexture);
		blackTexture = null;
	}

	/// <summary>
	/// エフェクトのスタート関数
	/// </summary>
	public void StartEffect(BattleData.IMAGEEFFECTDATA imageData_)
	{
		//画像エフェクト情報取得
		this.imageData = imageData_;

		//エフェクトのタイプからエフェクトを開始する
		SwitchEffect();
	}

	//エフェクトタイプからエフェクトを切り替える
	private void SwitchEffect()
	{
		//画像エフェクトの種類を取得
		posEffectType = imageData.GetEffectType();

		//発生回数
		SetPostCount(posEffectType, true);

		// Switching to NONE only zeroes the offsets. OnGUI then stops capturing, and the last
		// capture is kept until the next shake or OnDestroy.
		switch (posEffectType)
		{
			//エフェクトなし
			case ImageEffect.POSTEFFECT.NONE:
				_Flip_x_ = 0;
				_Flip_y_ = 0;
				break;

			//振動エフェクト
			case ImageEffect.POSTEFFECT.QUAKE:
				// cor keeps only the newest coroutine; an earlier one runs on until its own end
				// check.
				cor = StartCoroutine(Quake_Cor());
				break;

			//一時的振動エフェクト
			case ImageEffect.POSTEFFECT.QUAKE_WEEKLY:
				cor = StartCoroutine(QuakeWeekly_Cor());
				break;
		}
	}

	//コルーチンエフェクトの終了を確認する
	public bool GetCorEnd()
	{
		return cor == null;
	}

	//振動エフェクトのコルーチン
	private IEnumerator Quake_Cor()
	{
		float startTime_ = Time.realtimeSinceStartup;
		// The duration is fixed at start, while the radius is re-read from imageData every frame.
		float LimitTime_ = imageData.GetLimitTime();

		//時間が来るまでランダムな座標を大きさを小さくしていく
		while (true)
		{
			//時間を取得
			float nowTime_ = Time.realtimeSinceStartup - startTime_;

			//0.0f～1.0fの割合
			float rate_ = Mathf.Min(1f, nowTime_ / LimitTime_);

			//画像を動かす限界値を取得
			float imageLength_ = imageData.GetLimitLength();

			//ランダムの座標を取得
			Vector2 vec2_ = Random.insideUnitCircle * imageLength_;

			//振動の終了を確認
			if ((GetTypeEnd(ImageEffect.POSTEFFECT.QUAKE) || (rate_ >= 1.0f)))
			{
				// Stops when the time is up, or when another type other than NONE has taken over.
				break;
			}

			//ランダムな座標を代入
			_Flip_x_ = vec2_.x;
			_Flip_y_ = vec2_.y;

			yield return null;
		}

		//発生回数を減らす
		SetPostCount(ImageEffect.POSTEFFECT.QUAKE, false);

		//発生回数確認
		if (GetTypeCount(ImageEffect.POSTEFFECT.QUAKE) <= 0)
		{
			//エフェクト終了したのでスイッチ更新
			imageData.SetEffectType(ImageEffect.POSTEFFECT.NONE);
			// A superseded coroutine gets a count of 1 from GetTypeCount and so never resets the
			// switch or cor.
			SwitchEffect();
			//コルーチンの終了処理
			cor = null;
		}

		yield break;
	}

	//一時的振動エフェクトのコルーチン
	private IEnumerator QuakeWeekly_Cor()
	{
		float startTime_ = Time.realtimeSinceStartup;
		// The radius shrinks linearly: a length of 0.2 at rate 0.25 gives 0.15, reaching 0 at the
		// limit.
		float LimitTime_ = imageData.GetLimitTime();

		//時間が来るまでランダムな座標を大きさを小さくしていく
		while (true)
		{
			//時間を取得
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			//0.0f～1.0fの割合
			float rate_ = Mathf.Min(1f, nowTime_ / LimitTime_);

			//画像を動かす限界値を取得
			float imageLength_ = imageData.GetLimitLength();

			//ランダムの座標を取得
			Vector2 vec2_ = Random.insideUnitCircle * (imageLength_ - (imageLength_ * rate_));

			//振動の終了を確認
			if ((GetTypeEnd(ImageEffect.POSTEFFECT.QUAKE_WEEKLY) || (rate_ >= 1.0f)))
			{
				break;
			}

			//ランダムな座標を代入
			_Flip_x_ = vec2_.x;
			_Flip_y_ = vec2_.y;

			yield return null;
		}

		//発生回数を減らす
		SetPostCount(ImageEffect.POSTEFFECT.QUAKE_WEEKLY, false);

		//発生回数確認
		if (GetTypeCount(ImageEffect.POSTEFFECT.QUAKE_WEEKLY) <= 0)
		{
			//エフェクト終了したのでスイッチ更新
			imageData.SetEffectType(ImageEffect.POSTEFFECT.NONE);
			SwitchEffect();
			//コルーチンの終了処理
			cor = null;
		}

		yield break;
	}

	/// <summary>
	/// エフェクトタイプの終了
	/// </summary>
	public bool GetTypeEnd(ImageEffect.POSTEFFECT type_)
	{
		// True only when the current type differs from type_ and is not NONE.
		bool flag = (posEffectType != type_);

		if (flag)
		{
			flag = posEffectType != ImageEffect.POSTEFFECT.NONE;
		}

		return flag;
	}

	/// <summary>
	/// エフェクトタイプの発生回数
	/// </summary>
	public int GetTypeCount(ImageEffect.POSTEFFECT type_)
	{
		// A type that is not current reports 1, so its finishing coroutine does not reset to NONE.
		int count_ = 1;

		if (type_ == posEffectType)
		{
			count_ = GetPostCount(type_);
		}

		return count_;
	}

	/// <summary>
	/// エフェクトタイプの発生回数
	/// </summary>
	private void SetPostCount(ImageEffect.POSTEFFECT type_, bool add_)
	{
		if (add_)
		{
			postCount[(int)type_]++;
		}
		else
		{
			// Decrements never go below zero.
			postCount[(int)type_] = Mathf.Max(0, postCount[(int)type_] - 1);
		}
	}

	/// <summary>
	/// エフェクトタイプの発生回数
	/// </summary>
	/// <returns></returns>
	private int GetPostCount(ImageEffect.POSTEFFECT type_)
	{
		int count_ = postCount[(int)type_];

		return count_;
	}

	//GUIの描画処理
	private void OnGUI()
	{
		//エフェクトタイプチェック
		switch (posEffectType)
		{
			//エフェクトなし
			case ImageEffect.POSTEFFECT.NONE:

				break;

			//振動エフェクト,一時的振動エフェクト
			case ImageEffect.POSTEFFECT.QUAKE:
			// Each OnGUI call during a shake destroys the previous capture and reads a new one,
			// and Unity calls OnGUI more than once per frame, for layout and repaint events.
			case ImageEffect.POSTEFFECT.QUAKE_WEEKLY:

				//今の画面をキャプチャする
				DoCaptureScreenshot();

				if (captureScreenshotTexture != null)
				{

                    //画面の半分の値を取得
                    float halfScreenX = Screen.width * 0.5f;

                    //何もない部分に黒の下地を描画
                    Rect blackRect_ = new Rect(0, 0, Screen.width, Screen.height);
                    // The stretched 1x1 black texture fills the area that the shifted capture
                    // leaves uncovered.
                    GUI.DrawTexture(blackRect_, blackTexture);

					//ランダム値を画面の大きさで掛けて、座標更新に使う。
					Rect rect_ = new Rect(_Flip_x_  * halfScreenX, _Flip_y_ * halfScreenX, Screen.width, Screen.height);
                    // Both offsets are scaled by half the screen width: on a 1920-wide screen an
                    // offset of 0.05 moves the image 48 pixels, and a positive y moves it down.
                    GUI.DrawTexture(rect_, captureScreenshotTexture);
				}
				break;
		}
	}

    //画面描画用の画像を作る
    private Texture2D CreateCaptureScreenshot()
	{
		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		// ReadPixels copies the screen-sized area from the currently active render target, and
		// Apply uploads the pixels so the texture can be drawn.
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
		texture.Apply();

		return texture;
	}

    //破棄、null処理
    private void DestroyCaptureScreenshot()
	{
		if (captureScreenshotTexture != null)
		{
            Destroy(captureScreenshotTexture);
			captureScreenshotTexture = null;
		}
	}

	//破棄、作りなおし処理
	private void DoCaptureScreenshot()
	{
        DestroyCaptureScreenshot();
        captureScreenshotTexture = CreateCaptureScreenshot();
	}

    //描画用画像とは別で下地用の単色画像を作る
    public static Texture2D CreateColorTexture(Color color)
    {
        // The Max with minSize keeps each side at least 1; with these constants the texture is
        // exactly 1x1.
        const int numCol = 1, numRow = 1, minSize = 1;

        Texture2D tex = new Texture2D(Mathf.Max(numCol, minSize), Mathf.Max(numRow, minSize));

        for (int y = 0; y < tex.height; y++)
        {
            for (int x = 0; x < tex.width; x++)
            {
                tex.SetPixel(x, y, color);
            }
        }
        tex.Apply();

        return tex;
    }
}
