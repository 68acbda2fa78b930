/*
 * Shows a card being booted. The card fades in and turns and slides into a pose beside the screen
 * centre, mirrored for the opponent. Init activates the object, marks the card as in use now and
 * shows its labels. SwitchCor swaps in new card data and, for unit, spell, trap and virus cards,
 * starts the entry animation. The animation refreshes the labels and texture, plays a sound and
 * then moves the card. GetCorEnd lets callers poll for the end.
 */
using System.Collections;
using UnityEngine;

public class BattleBootCard : BattleBaseCard {
    [SerializeField] UIPanel pnl;
    [SerializeField] UITexture tex;
    private Vector3 detial_pos;
    private Vector3 detial_Euler;
    private Coroutine cor;

    void OnDestroy() {
        // Drops the texture reference when the object is destroyed.
        tex.mainTexture = null;
    }

    /// <summary>
    /// 前のゲームとデータを引き継いで起動するように
    /// </summary>
    public void Init(UIControl uiControl_) {
        gameObject.SetActive(true);
        uiControl = uiControl_;

        // The card image is drawn at 1.3 times its normal size.
        tex.transform.localScale = Vector3.one * 1.3f;

        InitDetial(true);

        // Sets the use state and the used flag before the labels are shown.
        SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
        SetUse(true);
        SetLbl(true);//１度表示したらそのままにしておく。

    }

    void InitDetial(bool init_) {
        Vector2 wSize_ = pnl.GetWindowSize();
        // The horizontal offset is one sixth of the window width; for a 1200-wide window, x is
        // 200.
        Vector3 dis_ = new Vector3(wSize_.x / 6.0f, -1.0f, 0f);
        Vector3 detialEuler_ = new Vector3(0, 6, -4);
        BattleData.PCDATA pc_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
        // Any card not owned by the local player gets the position and rotation negated, which
        // mirrors it to the other side.
        if(GetUserID() != pc_.GetLong(BattleData.PCDATA.LONG.MID)) {
            detial_pos = dis_ * -1;
            detial_Euler = detialEuler_ * -1;
        } else {
            detial_pos = dis_;
            detial_Euler = detialEuler_;
        }

        // The init path only computes the pose. The boot path also refreshes the labels and loads
        // the hand texture.
        if(!init_) {
            //表示情報を修正
            SetLbl(true);
            UpdataLbl();
            BattleData.TEXDATA tData = ConnectControl.self.GetTexData(basecardData.GetMID());
            tex.mainTexture = tData.GetTexture(BattleData.TEXDATA.TEX.HAND);
        }
    }

    public void SwitchCor(BattleData.CARDDATA cData_) {
        basecardData = cData_;
        switch(( TCGCommon.CARDTYPE )basecardData.GetTypeID()) {
            case TCGCommon.CARDTYPE.UNIT:
            case TCGCommon.CARDTYPE.SPELL:
            case TCGCommon.CARDTYPE.TRAP:
            case TCGCommon.CARDTYPE.VIRUS:
                // Other card types start no animation, and cor keeps its previous value.
                cor = StartCoroutine(Boot_Card());
                break;
        }
        DebugCard();
    }


    /// <summary>
    /// ッブート処理
    /// </summary>
    private IEnumerator Boot_Card() {
        // 情報初期化
        InitDetial(false);

        // 開始時間をとる
        float startTime_ = Time.realtimeSinceStartup;

        Vector3 base_Euler_ = Vector3.down * 180;
        // The start point is 100 units past the final point. The player's y is −1, so it starts
        // 100 lower; the opponent's y is +1, so it starts 100 higher.
        Vector3 base_Pos_ = detial_pos.y > 0 ? detial_pos + new Vector3(0, 100, 0) : detial_pos - new Vector3(0, 100, 0);

        float alphaLimitTime_ = 0.2f;
        float rotLimitTime_ = 0.3f;
        float moveLimitTime_ = 0.5f;
        // Fade-in ends at 0.2 s, the turn at 0.3 s and the slide at 0.5 s. The loop stops once the
        // elapsed time divided by 1.5 reaches 0.5, that is after 0.75 s.
        float actionLimitTime_ = 1.5f;

        ConnectControl.self.StartSe(SoundConfig.SE_Type.CARD_MOVE);

        while(true) {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            float rate_ = Mathf.Min(nowTime_ / alphaLimitTime_, 1.0f);
            tex.alpha = rate_;
            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quadratic_IN, 0.0f, 1.0f, nowTime_, rotLimitTime_);
            Quaternion baseQua_ = Quaternion.Euler(base_Euler_);
            Quaternion changeQua_ = Quaternion.Euler(detial_Euler);
            tex.transform.localRotation = Quaternion.Lerp(baseQua_, changeQua_, rate_);
            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT, 0.0f, 1.0f, nowTime_, moveLimitTime_);
            tex.transform.localPosition = Vector3.Lerp(base_Pos_, detial_pos, rate_);
            // rate_の計算
            rate_ = nowTime_ / actionLimitTime_;
            if(rate_ >= 0.5f) {
                break;
            }
            yield return null;
        }// while end;

        // Snaps to the exact final pose in case the last eased frame fell short.
        tex.transform.localPosition = detial_pos;
        tex.transform.localRotation = Quaternion.Euler(detial_Euler);

        // Clearing cor is how GetCorEnd learns the animation has finished.
        cor = null;
        yield break;
    }// Coroutine end;

    public bool GetCorEnd() {
        return cor == null;
    }

    public GameObject GetGameObj(GAMEOBJ_POS state_) {
        GameObject ret = null;
        switch(state_) {
            // Only BOOT_CARD_POS is handled. Any other value returns null.
            case GAMEOBJ_POS.BOOT_CARD_POS:
                ret = tex.gameObject;
                break;
        }
        return ret;
    }

    public enum GAMEOBJ_POS : int {
        BOOT_CARD_POS,
        MAX
    }
}
