/*
 * Base for effects. Init stores the effect data, maps the start and target objects to flattened
 * local positions, and spawns hidden copies of the part prefabs. StartEffect then reparents and
 * shows the object, sets the event flag from the data's trigger timing, restarts the real-time
 * timer and invokes the action delegate that a subclass assigns in Awake. Subclass coroutines
 * share the timing helpers, which measure from StartTimer, and they poll isEvent. A coroutine
 * reports that it has finished by setting btg to null, which GetEffectEnd checks. Init or
 * SetEffData must run before StartEffect or GetEffectOpen, because both read data.
 */
using UnityEngine;
using System.Collections;
using static TCGCommon;

public class EffectBase : MonoBehaviour
{
	/// <summary>
	/// Indexes effectPos; MAX is used as the array length.
	/// </summary>
	protected enum EFFECTPOS
	{
		START,
		END,
		MAX
	}

	/// <summary>
	/// Two-state flag; GetEffectLbl returns true only for TRUE, and the EFFECTTEX pair below works
	/// the same way through GetEffectTex.
	/// </summary>
	protected enum EFFECTLBL
	{
		FALSE,
		TRUE,
		MAX
	}

	protected enum EFFECTTEX
	{
		FALSE,
		TRUE,
		MAX
	}

	/// <summary>
	/// Set by Init or SetEffData; StartEffect and GetEffectOpen dereference it, so it must be
	/// non-null before either is called.
	/// </summary>
	private EffectData data = null;				//エフェクト用HP更新データ
	/// <summary>
	/// Assigned by a subclass in Awake; while it is null StartEffect does nothing at all.
	/// </summary>
	protected EffectAction action = null;		//イベント(エフェクト用)
	[SerializeField] protected GameObject[] effectObj = null;		//エフェクト用オブジェクト
	[SerializeField] protected EFFECT_ID effect_id = EFFECT_ID.MAX;		//エフェクトタイプ
	[SerializeField] protected EffectControl.EFFECTTARGET effectTarget = EffectControl.EFFECTTARGET.NONE;		//エフェクトの対象
	[SerializeField] protected GameObject startObj = null;		//開始地点のオブジェクト
	[SerializeField] protected GameObject targetObj = null;		//終了地点のオブジェクト
	[SerializeField] protected Vector3[] effectPos = new Vector3[(int)EFFECTPOS.MAX];		//エフェクトが使う[Start][End]位置
	[SerializeField] protected GameObject effectCardQuad = null;//エフェクト用3Dカードクワッド
	[SerializeField] protected Texture effectCardTex = null;		//エフェクト用3Dカードテクスチャ
	[SerializeField] protected GameObject effectLblObj = null;		//エフェクト用Lblのオブジェクト
	/// <summary>
	/// Limit that GetEndTimer compares elapsed time against; StartEffect restores it from endTime_
	/// on every start.
	/// </summary>
	private float allTime = 0.0f;									//エフェクト総合時間
	private float actionNowTime = 0.0f;								//アクション現在時間
	private float actionStartTime = 0.0f;								//アクション開始時間
	/// <summary>
	/// Non-null while a subclass coroutine is running; each coroutine sets it back to null when it
	/// ends, and that null is what GetEffectEnd reports as finished.
	/// </summary>
	protected Coroutine btg = null;							//コルーチン開始用
	protected IEnumerator ienum = null;						//コルーチン
	/// <summary>
	/// Reset to 0 by Init and incremented by each GetEnableCount call.
	/// </summary>
	private int enableCount = 0;							//イベントが有効になったら加算
	protected bool initF = false;							//Init完了フラグ
	/// <summary>
	/// How many GetValueEffectCheck calls per StartEffect return true.
	/// </summary>
	protected int MaxDamageEffect = 1;						//最大Damageリソース
	protected EFFECTTEX effectTex = EFFECTTEX.FALSE;			//Texを使うフラグ
	protected EFFECTLBL effectLbl = EFFECTLBL.FALSE;			//Lblを使うフラグ
	private int parme = 0;									//Damage処理などの引数
	/// <summary>
	/// Press times relative to the last StartTimer, written by Update into the first slot that
	/// still holds 0.
	/// </summary>
	[SerializeField] private float[] inputTime_ = new float[10];//入力時間
	private int damageEffectCount = 0;						//DamageEffect回数
	private bool isEvent = false;							//Event発生のフラグ
	/// <summary>
	/// Copy of the total time made by Init. Because it is serialized, an Inspector edit changes the
	/// limit that the next StartEffect restores into allTime.
	/// </summary>
	[SerializeField] private float endTime_ = 0.0f;									//エフェクト総合時間

	/// <summary>
	/// 初期化処理
	/// </summary>
	/// <param name="data_">エフェクト用ステータス更新データ</param>
	/// <param name="parts_">エフェクト用パーツ</param>
	/// <param name="allTime_">エフェクト総合時間</param>
	/// <param name="parme_">Damage処理などの引数</param>
	public void Init(EffectData data_, GameObject[] parts_, float allTime_, int parme_)
	{
		//エフェクト更新データ設定
		SetEffData(data_);

		//エフェクトを非表示に
		gameObject.SetActive(false);

		//effectタイプ設定
		effect_id = data.effect_id_;

		//エフェクトターゲット設定
		SetEffectTarget(data.effect_target_);

		//Pos設定
		SetPos(data.startObj_, data.endObj_);

		//Parme設定
		SetParme(parme_);

		//エフェクトに使うパーツオブジェクト
		if (parts_ != null)
		{
			// Each Init creates new instances of the parts into a new array.
			effectObj = new GameObject[parts_.Length];
			for (int i = 0; i < parts_.Length; i++)
			{
				// Each part gets its own id: the effect id times 1000 plus the 1-based part index,
				// so effect 5 with index 0 gives 5001. That id is used to look up the part's
				// parent and layer.
				int miniID = ((int)data.effect_id_ * 1000) + (i + 1);
				EFFECT_ID id = (EFFECT_ID)miniID;

				effectObj[i] = Instantiate(parts_[i]);
				effectObj[i].transform.localPosition = Vector3.zero;

				//親子関係、位置調整
				effectObj[i].transform.parent = EffectControl.self.GetParent(id);
				NGUITools.SetChildLayer(effectObj[i].gameObject.transform, EffectControl.self.GetObjLayer(id));
				// Scale is reset after reparenting because assigning parent keeps the world scale,
				// which changes the local scale.
				effectObj[i].transform.localScale = Vector3.one;

				//エフェクト用オブジェクト非表示に
				effectObj[i].SetActive(false);
			}
		}

		//エフェクト総合時間
		this.allTime = allTime_;

		//エフェクト総合時間リセット
		endTime_ = allTime;

		//enableCount初期化
		enableCount = 0;

		//初期化完了
		initF = true;
	}

	/// <summary>
	/// On each left-button press, stores the time elapsed since StartTimer in the first empty slot;
	/// once every slot is filled, further presses are not recorded.
	/// </summary>
	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			for (int i = 0; i < inputTime_.Length; i++)
			{
				//入力時間に何もなければ加算
				if (inputTime_[i] == 0)
				{
					inputTime_[i] = GetNowTime(0);
					break;
				}
			}
		}
	}

	/// <summary>
	/// エフェクト開始
	/// </summary>
	public void StartEffect()
	{
		// Without a subclass action the call does nothing: no reparenting, no showing and no timer
		// reset. Otherwise the timer restarts before the action runs, so coroutine timing counts
		// from this call.
		if (action != null)
		{
			//親子関係、位置調整
			gameObject.transform.parent = EffectControl.self.GetParent(data.effect_id_);
			NGUITools.SetChildLayer(gameObject.transform, EffectControl.self.GetObjLayer(data.effect_id_));

			//エフェクト表示
			gameObject.SetActive(true);

            //発動タイミング
            switch (GetEffectOpen())
            {
                // 即時
                case EffectControl.EFFECTOPEN.NONE:
					// Immediate, damage and status timings start with the event on, skill and
					// appear timings start with it off, and any other value keeps the previous
					// flag.
					SetIsEvent(true);
                    break;

                // ダメージ合わせ
                case EffectControl.EFFECTOPEN.DAMAGE:
					SetIsEvent(true);
                    break;

                // スキル発動
                case EffectControl.EFFECTOPEN.SKILL:
					SetIsEvent(false);
                    break;

                // モンスター召喚
                case EffectControl.EFFECTOPEN.APPEAR:
					SetIsEvent(false);
                    break;

                // 付与
                case EffectControl.EFFECTOPEN.STATUS:
					SetIsEvent(true);
                    break;
            }

			//DamageEffectCount初期化
			damageEffectCount = 0;

			//ダメージエフェクトリミット時間リセット
			allTime = endTime_;

			//チカラ表示用の開始時間
			StartTimer();

			//エフェクト開始
			action.Invoke();
		}
	}

	/// <summary>
	/// Both stamps use real time, so effect timing ignores Time.timeScale.
	/// </summary>
	protected void StartTimer()
	{
		actionNowTime = Time.realtimeSinceStartup;
		actionStartTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// エフェクト更新データ設定関数
	/// </summary>
	/// <param name="data">エフェクト用ステータス更新データ</param>
	public void SetEffData(EffectData data_)
	{
		data = data_;
	}

	/// <summary>
	/// [Start][End]位置設定
	/// </summary>
	/// <param name="startObj_">開始地点のオブジェクト</param>
	/// <param name="targetObj_">終了地点のオブジェクト</param>
	public void SetPos(GameObject startObj_, GameObject targetObj_)
	{
		// Uses the object itself as a probe: it is moved to each mapped point and its local
		// position is read back with z set to 0. END is computed first, so the object is left at
		// the START position. Both objects must be non-null.
		startObj = startObj_;
		targetObj = targetObj_;

		//カードのゲーム内座標から２Ｄ座標へ計算し[End]位置を算出
		gameObject.transform.position = EffectControl.self.GetWorldPoint(transform, targetObj.transform.position);
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,
														 gameObject.transform.localPosition.y, 0);
		effectPos[(int)EFFECTPOS.END] = gameObject.transform.localPosition;
	  
		//カードのゲーム内座標から２Ｄ座標へ計算し[Start]位置を算出
		gameObject.transform.position = EffectControl.self.GetWorldPoint(transform, startObj.transform.position);
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,
														 gameObject.transform.localPosition.y, 0);
		effectPos[(int)EFFECTPOS.START] = gameObject.transform.localPosition;
	}

	/// <summary>
	/// parmeパラメータのセッター
	/// </summary>
	/// <param name="parme">Damage処理などの引数</param>
	public void SetParme(int parme_)
	{
		parme = parme_;
	}

	/// <summary>
	/// effectTargetのセッター
	/// </summary>
	/// <param name="effectTarget">エフェクトの対象</param>
	public void SetEffectTarget(EffectControl.EFFECTTARGET effectTarget_)
	{
		effectTarget = effectTarget_;
	}

	/// <summary>
	/// effectTexのセッター
	/// </summary>
	/// <param name="tex_">テクスチャを使うか</param>
	protected void SetEffectTex(EFFECTTEX tex_)
	{
		effectTex = tex_;
	}

	/// <summary>
	/// effectCardTexオブジェクトのセッター
	/// </summary>
	/// <param name="obj_">オブジェクト本体</param>
	/// <param name="tex_">テクスチャ</param>
	public void Set3DTex(GameObject obj_, Texture tex_)
	{
		//カードQuadオブジェクト
		effectCardQuad = Instantiate(obj_) as GameObject;
		// Parented to this effect and reset to the local origin, identity rotation and the
		// camera-derived scale, so the quad follows the effect.
		effectCardQuad.transform.parent = transform;
		effectCardQuad.transform.localPosition = Vector3.zero;
		effectCardQuad.transform.localRotation = Quaternion.identity;
		effectCardQuad.transform.localScale = EffectControl.self.GetCameraScale();

		//取得したカードテクスチャをQuadに適用
		effectCardTex = tex_;
		// Renderer.material returns a per-renderer material instance, so this texture assignment
		// does not change other renderers sharing the source material.
		effectCardQuad.GetComponent<MeshRenderer>().material.mainTexture = effectCardTex;

		//エフェクト用Quadを非表示に
		effectCardQuad.SetActive(false);
	}

	/// <summary>
	/// effectLblのセッター
	/// </summary>
	/// <param name="Lbl">歓声などを表示するか</param>
	protected void SetEffectLbl(EFFECTLBL Lbl_)
	{
		effectLbl = Lbl_;
	}

	/// <summary>
	/// effectLblObjオブジェクトのセッター
	/// </summary>
	/// <param name="obj_">オブジェクト本体</param>
	public void SetLbl(GameObject obj_)
	{
		//LblObj
		effectLblObj = NGUITools.AddChild(EffectControl.self.GetLayer2D(UIControl.LAYER.TOP).gameObject, obj_);

		//エフェクト用Lblを非表示に
		effectLblObj.SetActive(false);
	}

	/// <summary>
	/// True only once elapsed time strictly exceeds allTime; with allTime 1.5 it is still false at
	/// exactly 1.5 seconds.
	/// </summary>
	protected bool GetEndTimer()
	{
		bool isEnd = GetNowTime() > GetAllTime();

		return isEnd;
	}

	/// <summary>
	/// Returns the real time since StartTimer minus baseTime_, clamped at zero. Started at 10.0 and
	/// now 10.8, a base of 0.5 gives 0.3 and a base of 1.0 gives 0. It also refreshes
	/// actionNowTime.
	/// </summary>
	protected float GetNowTime(float baseTime_ = 0)
	{
		actionNowTime = Time.realtimeSinceStartup;
		float time = actionNowTime - actionStartTime;
		time = Mathf.Max(0, time - baseTime_);

		return time;
	}

	/// <summary>
	/// allTimeパラメータのゲッター
	/// </summary>
	/// <returns>アクション総合時間</returns>
	protected float GetAllTime()
	{
		float time = allTime;

		return time;
	}

	/// <summary>
	/// enableCountパラメータのゲッター
	/// </summary>
	/// <returns>イベント発生回数</returns>
	protected int GetEnableCount()
	{
		//加算し返す
		enableCount++;

		// The counter is incremented before it is returned, so the first call after Init returns 1
		// and each later call returns one more.
		return enableCount;
	}

	/// <summary>
	/// ダメージエフェクトが１回しか出ないようにしているチェック
	/// </summary>
	/// <returns>OnかOff</returns>
	protected bool GetValueEffectCheck()
	{
		//発生回数チェック
		damageEffectCount++;

		// Counts calls since the last StartEffect; with MaxDamageEffect 1, the first call returns
		// true and every later call returns false.
		return damageEffectCount <= MaxDamageEffect;
	}

	/// <summary>
	/// parmeパラメータのゲッター
	/// </summary>
	/// <returns>Damage処理などの引数</returns>
	protected int GetParme()
	{
		return parme;
	}

	/// <summary>
	/// GetEffectEndのゲッター
	/// </summary>
	/// <returns>コルーチンの終了フラグ</returns>
	public bool GetEffectEnd()
	{
		//コルーチンが終わったか？
		return btg == null;
	}

	/// <summary>
	/// effect_idパラメータのゲッター
	/// </summary>
	/// <returns>エフェクトタイプ</returns>
	public EFFECT_ID GetEffectID()
	{
		return effect_id;
	}

	/// <summary>
	/// effectTexのゲッター
	/// </summary>
	/// <returns>テクスチャを使うか</returns>
	public bool GetEffectTex()
	{
		return (EFFECTTEX.TRUE == effectTex) ? true : false;
	}

	/// <summary>
	/// effectLblゲッター
	/// </summary>
	/// <returns>歓声等を使うか</returns>
	public bool GetEffectLbl()
	{
		return (EFFECTLBL.TRUE == effectLbl) ? true : false;
	}

	/// <summary>
	/// isEventのセッター
	/// </summary>
	/// <param name="flag">Eventのフラグ</param>
	public void SetIsEvent(bool flag = true)
	{
		isEvent = flag;
	}

	/// <summary>
	/// isEventのゲッター
	/// </summary>
	/// <returns>Eventのフラグ</returns>
	public bool GetIsEvent()
	{
		return isEvent;
	}

	/// <summary>
	/// 発動タイミング
	/// </summary>
	public EffectControl.EFFECTOPEN GetEffectOpen()
	{
		// Requires data to have been set by Init or SetEffData.
		return data.GetEffectOpen();
	}

	/// <summary>
	/// Update内の座標
	/// </summary>
	protected void UpdateEffectPos(GameObject[] objs_ = null, Vector3[] vec3s_ = null)
	{
		//エフェクト座標
		gameObject.transform.position = EffectControl.self.GetWorldPoint(transform, targetObj.transform.position);

		//エフェクトの頭のエフェクト座標
		if (objs_ != null)
		{
			// Each object is placed at the effect's world position plus the offset with the same
			// index. A missing array or index counts as zero, so three objects with two offsets
			// leave the third exactly on the effect.
			for (int i = 0; i < objs_.Length; i++)
			{
				Vector3 pos = Vector3.zero;
				if (vec3s_ != null)
				{
					pos = (i < vec3s_.Length) ? vec3s_[i] : pos;
				}
				objs_[i].transform.position = gameObject.transform.position + pos;
			}
		}
	}

	/// <summary>
	/// ダメージ値エフェクトの移動コルーチン
	/// </summary>
	/// <returns></returns>
	protected IEnumerator DamageEffectMove(float[] limitTimes_)
	{
		//基準時間
		float baseTime_ = 0;
		//制限時間
		float limitTime_ = 0;
		//割合時間
		float rate_ = 0;

		//Eventを使わない
		SetIsEvent(false);

		//ダメージ値用のObjを移動
		UILabel label_ = effectLblObj.transform.GetChild(0).GetComponent<UILabel>();
		Vector3 offset_ = Vector3.zero;
		label_.transform.localPosition = startObj.transform.localPosition;
		label_.transform.localScale = Vector3.one;
		label_.alpha = 1;
		// Shows the parme value as text. effectLblObj must already exist from SetLbl, with the
		// label as its first child.
		label_.text = "" + GetParme();

		//エフェクトを非表示に
		effectLblObj.SetActive(false);

		// ダメージ音
		ConnectControl.self.StartSe(SoundConfig.SE_Type.DAMAGE);

		//エフェクト表示
		effectLblObj.SetActive(true);

		// Player targets shift the label up by 0.1 and enemy targets down by 0.1; any other target
		// gets no offset.
		switch (effectTarget)
		{
		case EffectControl.EFFECTTARGET.PLAYER:
			offset_ = Vector3.up * 0.1f;
			break;

		case EffectControl.EFFECTTARGET.ENEMY:
			offset_ = Vector3.down * 0.1f;
			break;
		}

		//時間ごとにアニメーション処理
		for (int i = 0; i < limitTimes_.Length; i++, baseTime_ += limitTime_)
		{
			//基準時間からの制限時間を算出
			limitTime_ = limitTimes_[i];

			// 上昇処理
			switch (i)
			{
				// baseTime_ adds up the previous limits. With {0.2, 0.5, 0.3}, phase 0 runs from 0
				// to 0.2 s, phase 1 from 0.2 over 0.5 s, and phase 2 from 0.7 over 0.3 s. Entries
				// past index 2 only advance baseTime_ without waiting.
				case 0:
					while (true)
					{
						//イージング判定
						rate_ = Mathf.Min(GetNowTime(baseTime_) / limitTime_, 1.0f);

						//位置更新
						UpdateEffectPos(null, null);

						//エフェクト座標
						label_.transform.position = startObj.transform.position + offset_;

						//スケールを下げる
						Vector3 scale = (Vector3.one + ((Vector3.one - (Vector3.one * 0.75f))));
						// Evaluates to 1.25 on every axis.
						label_.transform.localScale = scale;

						//座標をばらけさせる
						Vector2 scatter = (Random.insideUnitCircle * 15f * Mathf.Min(10, GetParme()));
						// The jitter radius is 15 times parme capped at 10, so parme 4 gives up to
						// 60 and parme 12 gives 150. The label is placed back at startObj each
						// frame, so the jitter does not accumulate.
						label_.transform.localPosition += new Vector3(scatter.x, scatter.y, 1);

						//アルファを上げる
						label_.alpha = rate_;

						//[制限時間 >= 現在の時間] loop終了
						if (rate_ >= 1.0f)
						{
							break;
						}

						yield return null;
					}
					break;

				// 間
				case 1:

					// Keeps the label on startObj; the phase ends once the Quartic-out easing of
					// the phase time reaches 1.
					while (true)
					{
						//イージング判定
						rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT,
							0f,
							1f,
							GetNowTime(baseTime_),
							limitTime_);

						//エフェクト座標
						label_.transform.position = startObj.transform.position + offset_;

						//[制限時間 >= 現在の時間] loop終了
						if (rate_ >= 1.0f)
						{
							break;
						}

						yield return null;
					}
					break;

				//消滅
				case 2:

					// Fades the alpha from 1 to 0 along the exponential-in easing of the phase
					// time.
					while (true)
					{
						//イージング判定
						rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_IN,
							0f,
							1f,
							GetNowTime(baseTime_),
							limitTime_);

						//エフェクト座標
						label_.transform.position = startObj.transform.position + offset_;

						//アルファを下げる
						label_.alpha = 1 - rate_;
						//[制限時間 >= 現在の時間] loop終了
						if (rate_ >= 1.0f)
						{
							break;
						}

						yield return null;
					}
					break;
			}

			// 変更フレーム
			switch (i)
			{
				// The event flag turns on only after the fade-in phase, so isEvent stays false for
				// the whole of phase 0.
				case 0:
					//EventをOnに
					SetIsEvent(true);
					break;
			}
		}

		//制限時間越えまで
		while (true)
		{
			// After the phases, holds until the total effect time has passed, measured from
			// StartEffect's timer rather than from the end of the phases.
			if (GetEndTimer())
			{
				break;
			}

			//１フレーム待機
			yield return null;
		}

		//lblをα値0にし、非表示にする
		label_.alpha = 0;
		effectLblObj.SetActive(false);

		//エフェクト非表示に
		gameObject.SetActive(false);

		//対応したコルーチン結果で終了通知
		btg = null;

		yield break;
	}
	
	/// <summary>
	/// アクションリミット終了までのコルーチン
	/// </summary>
	/// <returns></returns>
	protected IEnumerator EndLimitWaitCor()
	{
		//制限時間越えまで
		while (true)
		{
			if (GetEndTimer())
			{
				break;
			}

			//１フレーム待機
			yield return null;
		}

		yield break;
	}

	/// <summary>
	/// Event終了までのコルーチン
	/// </summary>
	/// <returns></returns>
	protected IEnumerator EndIsEventCor(bool moveUpdate_ = false)
	{
		while (true)
		{
			//位置更新
			if (moveUpdate_)
			{
				// With moveUpdate_ set, the effect keeps following its target while it waits.
				UpdateEffectPos(null, null);
			}

			// Returns immediately for the immediate, damage, skill and appear timings. Only status
			// timing waits for isEvent to become false. Any other value goes to the frame wait and
			// is checked again.
			switch (GetEffectOpen())
			{
				// 即時
				case EffectControl.EFFECTOPEN.NONE:
					yield break;

				// ダメージ合わせ
				case EffectControl.EFFECTOPEN.DAMAGE:
					yield break;

				// スキル発動
				case EffectControl.EFFECTOPEN.SKILL:
					yield break;

				// モンスター召喚
				case EffectControl.EFFECTOPEN.APPEAR:
					yield break;

				// 付与
				case EffectControl.EFFECTOPEN.STATUS:
					if (!GetIsEvent())
					{
						yield break;
					}
					break;
			}

			//１フレーム待機
			yield return null;
		}
	}

	/// <summary>
	/// 指定した時間内まで指定したオブジェクトの座標をカードの座標にリンクするコルーチン
	/// </summary>
	/// <param name="limitTime_">指定時間</param>
	/// <param name="baseTime_">基準時間</param>
	/// <param name="obj_">座標を更新するオブジェクト</param>
	/// <param name="vec3_">座標を更新するオブジェクトの座標調整用</param>
	/// <returns>寿命までの経過</returns>
	protected IEnumerator UpdateLimitPosCor(float limitTime_, float baseTime_ = 0f, GameObject[] obj_ = null, Vector3[] vec3_ = null)
	{
		// Positions are updated at least once before the limit check; the loop ends on the first
		// frame where the time past baseTime_ exceeds limitTime_.
		while (true)
		{
			//無限ループで位置を更新
			UpdateEffectPos(obj_, vec3_);

			//[制限時間 >= 現在の時間] loop終了
			if (limitTime_ < GetNowTime(baseTime_))
			{
				break;
			}

			//１フレーム待機
			yield return null;
		}

		yield break;
	}

	/// <summary>
	/// エフェクト終了時にオブジェクトを再利用できるように戻す関数
	/// </summary>
	public void InitEffectPartsObj()
	{
		if (effectObj != null)
		{
			for (int i = 0; i < effectObj.Length; i++)
			{
				// Each part goes back to this object's position, unit scale and the hidden state,
				// so the next run can show it again.
				effectObj[i].transform.position = transform.position;
				effectObj[i].transform.localScale = Vector3.one;
				effectObj[i].SetActive(false);
			}
		}
	}
}
