/*
 * Plays a two-stage effect over the time from GetAllTime. Awake gives StartCor to the base class's
 * action. StartCor runs EffectMove as a coroutine held in btg. EffectMove calls UpdateEffectPos
 * every frame until each stage's time is up, calls SetIsEvent after the first stage, then hides
 * the object and clears btg.
 */
using UnityEngine;

// ガンダム-通常射撃
public class Eff_At_GC_031 : EffectBase
{
    // 経過時間
    [SerializeField]
    float[] limitTimes = new float[2];

    private void Awake() 
    {
        // 開始
        action = StartCor;
    }

    // 開始
    private void StartCor()
    {
        // エフェクト移動
        btg = StartCoroutine(EffectMove());
    }

    // 移動
    System.Collections.IEnumerator EffectMove()
    {
        // カウント
        float baseTime_ = 0.0f;

        // 経過時間
        float limitTime_ = 0.0f;

        // 比率
        float rate_ = 0.0f;

        // 時間
        limitTimes[0] = GetAllTime() / 2.0f;
        // Both limits are overwritten here, so inspector values are replaced. With a total of 2.0
        // s the limits are 1.0 and 2.0. baseTime_ becomes 1.0 after the first stage, and the
        // second stage ends when GetNowTime(1.0) reaches 2.0.
        limitTimes[1] = GetAllTime();

        Transform trs_ = transform.GetChild(0);
        if (trs_ != null) { trs_ = trs_.GetChild(0); }
        if (trs_ != null)
        {
            // The grandchild is turned half a turn about Y before any movement starts.
            trs_.transform.localRotation = Quaternion.Euler(0, -180, 0);
        }
        // 時間分動かす
        for(int i = 0 ; i < limitTimes.Length ; i++ ) {
            // 経過時間
            limitTime_ = limitTimes[i];

            // 比率
            rate_ = 0.0f;

            // エフェクト表現
            while(true) {
                // 比率
                rate_ = Mathf.Min(1.0f, GetNowTime(baseTime_) / limitTime_);

                // 位置更新
                UpdateEffectPos();

                // break判定
                if(rate_ >= 1.0f)
                    { break; }

                // 後処理を待つ
                yield return null;
            }

            // 演出終了
            switch(i) {
                case 0 :
                    SetIsEvent();
                    break;
                case 1 :
                    break;
            }

            // カウント
            baseTime_ = baseTime_ + limitTime_;
        }

        // 非表示
        this.gameObject.SetActive(false);

        // 実行可能
        btg = null;
    }
}
