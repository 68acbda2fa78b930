/*
 * Camera image effect that shakes the picture. StartEffect asks EffectControl to capture the
 * screen and starts a shake coroutine chosen by the data's type. That coroutine writes a random
 * offset into two fields every frame, and OnRenderImage blits the captured texture through a
 * shader material carrying those offsets. postCount tracks outstanding starts per type. When the
 * last coroutine of the current type finishes, it switches back to NONE, which zeroes the offsets
 * and resets the capture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ImageEffect : MonoBehaviour
{
	public enum POSTEFFECT
	{
		NONE = 0,		//なし
		QUAKE,			//振動エフェクト
		QUAKE_WEEKLY,	//一時的振動エフェクト
		MAX
	}

	[SerializeField] private BattleData.IMAGEEFFECTDATA imageData = null;//受取画像データ確認用
	[SerializeField] private POSTEFFECT posEffectType = POSTEFFECT.NONE;//エフェクトタイプ
	[SerializeField] private Shader shader_ = null;	//シェーダー
	private Material mat = null;	//マテリアル
	[SerializeField] private float _Flip_x_ = 0;
	[SerializeField] private float _Flip_y_ = 0;		//反転
	private Coroutine cor = null;					//コルーチン開始用
	[SerializeField] private int[] postCount = new int[(int)POSTEFFECT.MAX];	//エフェクトタイプごとの発生回数
	private bool isInit = false;

	private void Start()
	{
		Init();
    }

	public void Init()
	{
		// Guarded so that the calls from Start and UpdateMat create the material and set the depth
		// mode only once.
		if (isInit)
		{
			return;
		}
		isInit = true;

        mat = new Material(shader_);
        Camera camera = GetComponent<Camera>();
		camera.depthTextureMode = DepthTextureMode.Depth;
	}

    private void OnDestroy()
    {
        Destroy(mat);
    }

    /// <summary>
    /// エフェクトがOFFの時に毎回描画画像をクリアする
    /// </summary>
    private void OnPreRender()
	{
		// Clears colour and depth to black before every render of this camera.
		GL.Clear(true, true, Color.black);
	}

    private void OnRenderImage( RenderTexture source,RenderTexture destination)
	{
		// Without a captured texture, the method returns before writing to destination.
		if(EffectControl.self.GetRenderTexture() == null){return;}

        switch (posEffectType)
        {
            case POSTEFFECT.NONE:
                break;

            //振動エフェクト,一時的振動エフェクト
            case POSTEFFECT.QUAKE:
            // Draws the captured frame rather than source, shifted by the material's _Flip_x and
            // _Flip_y values.
            case POSTEFFECT.QUAKE_WEEKLY:
            {
                //EffectControlから今の画面を受け取る
                RenderTexture tex = EffectControl.self.GetRenderTexture();

                //matにパラメータ反映
                UpdateMat();

                //RenderTextureにマテリアルを割り当てて、画像エフェクトを適応
                Graphics.Blit(tex, destination, mat);
				
                break;
            }
        }
	}

	/// <summary>
	/// エフェクトのスタート関数
	/// </summary>
	public void StartEffect(BattleData.IMAGEEFFECTDATA imageData_)
	{
		//画像エフェクト情報取得
		imageData = imageData_;

		//今の画面をとDrawする
		EffectControl.self.SetRenderTexture();

		//エフェクトのタイプからエフェクトを開始する
		SwitchEffect();
	}

	/// <summary>
	/// エフェクトタイプからエフェクトを切り替える
	/// </summary>
	private void SwitchEffect()
	{
		//画像エフェクトの種類を取得
		posEffectType = imageData.GetEffectType();

		//発生回数
		SetPostCount(posEffectType, true);

		// Every call increments the count for the chosen type, including the switch back to NONE.
		switch (posEffectType)
		{
			//エフェクトなし
			case POSTEFFECT.NONE:
				_Flip_x_ = 0;
				_Flip_y_ = 0;
				EffectControl.self.ResetRenderTexture();
				break;

			//振動エフェクト
			case POSTEFFECT.QUAKE:
				// cor keeps only the newest coroutine; an earlier one keeps running until its own
				// end check.
				cor = StartCoroutine(Quake_Cor());
				break;

			//一時的振動エフェクト
			case POSTEFFECT.QUAKE_WEEKLY:
				cor = StartCoroutine(QuakeWeekly_Cor());
				break;
		}
	}

	/// <summary>
	/// コルーチンエフェクトの終了を確認する
	/// </summary>
	/// <returns></returns>
	public bool GetCorEnd()
	{
		// Becomes true when the last coroutine of the current type resets to NONE and clears cor.
		return cor == null;
	}

	/// <summary>
	/// マテリアルの情報を更新する
	/// </summary>
	private void UpdateMat()
	{
        // Ensures the material exists even if OnRenderImage runs before Start.
        Init();

		switch (posEffectType)
		{
			//振動エフェクト、一時的振動エフェクト
			case POSTEFFECT.QUAKE:
			case POSTEFFECT.QUAKE_WEEKLY:

				if (mat == null)
				{
					mat = new Material(shader_);
				}

				mat.SetFloat("_Flip_x", _Flip_x_);
				mat.SetFloat("_Flip_y", _Flip_y_);

				break;
		}
	}

	/// <summary>
	/// 振動エフェクトのコルーチン
	/// </summary>
	private IEnumerator Quake_Cor()
	{
		float startTime_ = Time.realtimeSinceStartup;
		// The duration is read once, but the radius is re-read from the shared imageData every
		// frame, so a later StartEffect changes the radius of a running shake.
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
			if ((GetTypeEnd(POSTEFFECT.QUAKE) || (rate_ >= 1.0f)))
			{
				// Stops when the time is up, or when another type other than NONE has replaced
				// QUAKE.
				break;
			}

			//Matにランダムな座標を代入
			_Flip_x_ = vec2_.x;
			_Flip_y_ = vec2_.y;

			yield return null;
		}

		//発生回数を減らす
		SetPostCount(POSTEFFECT.QUAKE, false);

		//発生回数確認
		if(GetTypeCount(POSTEFFECT.QUAKE) <= 0)
		{
			//エフェクト終了したのでスイッチ更新
			imageData.SetEffectType(POSTEFFECT.NONE);
			// Only a coroutine whose type is still current and whose count has dropped to zero
			// resets to NONE. GetTypeCount returns 1 for a replaced type, so a superseded
			// coroutine leaves the switch and cor to the newer one.
			SwitchEffect();
			//コルーチンの終了処理
			cor = null;
		}

		yield break;
	}

	/// <summary>
	/// 一時的振動エフェクトのコルーチン
	/// </summary>
	private IEnumerator QuakeWeekly_Cor()
	{
		float startTime_ = Time.realtimeSinceStartup;
		// The radius shrinks linearly with time: a length of 0.1 at rate 0.5 gives 0.05, and it
		// reaches 0 at the limit.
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
			if ((GetTypeEnd(POSTEFFECT.QUAKE_WEEKLY) || (rate_ >= 1.0f)))
			{
				break;
			}

			//Matにランダムな座標を代入
			_Flip_x_ = vec2_.x;
			_Flip_y_ = vec2_.y;

			yield return null;
		}

		//発生回数を減らす
		SetPostCount(POSTEFFECT.QUAKE_WEEKLY, false);

		//発生回数確認
		if(GetTypeCount(POSTEFFECT.QUAKE_WEEKLY) <= 0)
		{
			//エフェクト終了したのでスイッチ更新
			imageData.SetEffectType(POSTEFFECT.NONE);
			SwitchEffect();
			//コルーチンの終了処理
			cor = null;
		}

		yield break;
	}

	/// <summary>
	/// エフェクトタイプの終了
	/// </summary>
	public bool GetTypeEnd(POSTEFFECT type_)
	{
		// True only when the current type differs from type_ and is not NONE. With QUAKE_WEEKLY
		// current, GetTypeEnd(QUAKE) is true; with NONE current it is false.
		bool flag = (posEffectType != type_);

		if(flag)
		{
			flag = posEffectType != POSTEFFECT.NONE;
		}

		return flag;
	}

	/// <summary>
	/// エフェクトタイプの発生回数
	/// </summary>
	public int GetTypeCount(POSTEFFECT type_)
	{
		// A type that is not current reports 1, which keeps its finishing coroutine from resetting
		// to NONE.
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
	private void SetPostCount(POSTEFFECT type_, bool add_)
	{
		if (add_)
		{
			postCount[(int)type_]++;
		}
		else
		{
			// Decrements stop at zero.
			postCount[(int)type_] = Mathf.Max(0, postCount[(int)type_] - 1);
		}
	}

	/// <summary>
	/// エフェクトタイプの発生回数
	/// </summary>
	/// <returns></returns>
	private int GetPostCount(POSTEFFECT type_)
	{
		int count_ = postCount[(int)type_];

		return count_;
	}
}
