/*
 * Keeps one card's battle state in basecardData, answers queries about it and draws its cost, HP
 * and attack labels. Most getters and setters forward to basecardData. Setters that touch the
 * nested battle-card data read it, change it and write it back. SetLbl chooses which labels are
 * visible from the card type and then calls UpdataLbl, which writes either base or current values
 * and tints them. STATUS_UPDATE first refreshes the labels and then pulses the size of the changed
 * ones. The detail and text queries go through the ConnectControl.self singleton and mostly return
 * empty results when it is null. basecardData, and for UpdataLbl also uiControl, must be assigned
 * before these methods run.
 */
using System.Collections;
using UnityEngine;

public class BattleBaseCard : MonoBehaviour {
    [Header("------------------------BattleBaseCard")]
    [SerializeField] protected UILabel[] cardStatusLbl = new UILabel[(int)LBLPARTS.MAX];
    /// <summary>
    /// Source of the label colours used by UpdataLbl. It must be assigned before any label is
    /// updated; BattleBootCard.Init assigns it.
    /// </summary>
    protected UIControl uiControl;
    /// <summary>
    /// The card state that nearly every getter and setter here reads or writes.
    /// </summary>
    protected BattleData.CARDDATA basecardData;
    protected bool isAbility = false; //アビリティーカード済
    private int count;

    //card_data
    [SerializeField] private long cdid;                               //カードデータID
    [SerializeField] private string comment;                          //アビリティー説明文
    [SerializeField] private string comment2;                         //口上テキスト
    [SerializeField] private string devname_;                         //製作者
    [SerializeField] private int cost;                                //コスト
    [SerializeField] private int cost_b;                              //効果による値
    [SerializeField] private int cost_Bonus;                          //体制による値
    [SerializeField] private int cost_Master;                         //カード本体
    [SerializeField] private TCGCommon.COUNTRY country_id;            //国ID
    [SerializeField] private int hp;                                  //HP
    [SerializeField] private int hp_b;                                //効果による値
    [SerializeField] private int hp_Bonus;                            //体制による値
    [SerializeField] private int hp_Master;                           //カード本体
    [SerializeField] private int power;                               //アタック
    [SerializeField] private int power_b;                             //効果による値
    [SerializeField] private int power_Bonus;                         //体制による値
    [SerializeField] private int power_Master;                        //カード本体
    [SerializeField] private TCGCommon.CARDKEYWORD[] keywords;        //キーワード
    [SerializeField] private int triggerBit;                          //トリガーの状態ビット
    [SerializeField] private int[] trigger;                           //トリガー効果
    [SerializeField] private TCGCommon.CARDKIND kind;                 //カード種類
    [SerializeField] private TCGCommon.CARDRARE rareid;               //レアリティ
    [SerializeField] private TCGCommon.CARDEDU subjectid;             //教科
    [SerializeField] private TCGCommon.CARDTYPE typeid;               //カードタイプ
    [SerializeField] private TCGCommon.CARDTARGET targetId;           //効果対象
    [SerializeField] private TCGCommon.CARDTARGET targetId2;          //効果対象
    [SerializeField] private TCGCommon.CARDTARGET targetId3;          //効果対象
    [SerializeField] private TCGCommon.CARDHANDTRIGGER handTriggerId; //起動能力

    //BattleCardData
    [SerializeField] private BattleData.BATTLECARDDATA.USESTATE useState_;//使用中のスキルのステータス
    //PlaceStateはcardDataに記載※変更なし
    //battleGroupはcardDataに記載※変更なし

    protected void SetLbl(bool f_, bool detialF_ = false) {
        //LBL
        if (f_) {        //LBLを表示
            //カードStatusUI設定
            switch (( TCGCommon.CARDTYPE )basecardData.GetTypeID()) {
                // Unit cards show all three labels.
                case TCGCommon.CARDTYPE.UNIT: // ユニット
                    for(int i = 0; i < cardStatusLbl.Length; i++) {
                        if(cardStatusLbl[i] != null) {
                            switch((LBLPARTS)i) {
                                case LBLPARTS.COST: cardStatusLbl[i].gameObject.SetActive(true); break;
                                case LBLPARTS.HP: cardStatusLbl[i].gameObject.SetActive(true); break;
                                case LBLPARTS.ATK: cardStatusLbl[i].gameObject.SetActive(true); break;
                            }
                        }
                    }
                    break;
                // Spell and virus cards show only the cost label.
                case TCGCommon.CARDTYPE.SPELL:
                case TCGCommon.CARDTYPE.VIRUS: // ウィルス
                    for(int i = 0; i < cardStatusLbl.Length; i++) {
                        if(cardStatusLbl[i] != null) {
                            switch((LBLPARTS)i) {
                                case LBLPARTS.COST: cardStatusLbl[i].gameObject.SetActive(true); break;
                                case LBLPARTS.HP: cardStatusLbl[i].gameObject.SetActive(false); break;
                                case LBLPARTS.ATK: cardStatusLbl[i].gameObject.SetActive(false); break;
                            }
                        }
                    }
                    break;
                // Trap cards hide all three labels.
                case TCGCommon.CARDTYPE.TRAP: // トラップ
                    for(int i = 0; i < cardStatusLbl.Length; i++) {
                        if(cardStatusLbl[i] != null) {
                            switch((LBLPARTS)i) {
                                case LBLPARTS.COST: cardStatusLbl[i].gameObject.SetActive(false); break;
                                case LBLPARTS.HP: cardStatusLbl[i].gameObject.SetActive(false); break;
                                case LBLPARTS.ATK: cardStatusLbl[i].gameObject.SetActive(false); break;
                            }
                        }
                    }
                    break;
            }
            // This runs for every card type, including traps and types not listed above, so hidden
            // labels still receive current text.
            UpdataLbl(detialF_);
        } else {        //LBLを非表示
            // Hiding only deactivates the label objects. Their text and colour stay as they were.
            for(int i = 0; i < cardStatusLbl.Length; i++) {
                if(cardStatusLbl[i] != null) {
                    cardStatusLbl[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// detialF_ true shows the card's base values in whatever colour the label already has. false
    /// shows the current values, tinted by their change state. Both paths reset the scale to one,
    /// which undoes any pulse left by STATUS_UPDATE.
    /// </summary>
    protected void UpdataLbl(bool detialF_ = false) {
        if(ConnectControl.self != null) {
            // Pushes the current card data to ConnectControl under this card's id before the
            // labels are redrawn.
            ConnectControl.self.SetCardData(GetCdid(), basecardData);
        }

        //ステータスアップ
        for(int i = 0; i < 3; i++) {
            // MAX is the starting value. If GetStatusState returns something other than NONE, UP
            // or DOWN, color_ keeps the all-zero Color built on the next line.
            BattleData.STATUS_UPDATE flag_ = BattleData.STATUS_UPDATE.MAX;
            Color color_ = new Color();
            //需要な情報を取得
            if(cardStatusLbl[i] != null) {
                switch((LBLPARTS)i) {//ステータスの状態を確認して色情報を設定する
                    case LBLPARTS.COST:
                        flag_ = basecardData.GetStatusState(BattleData.STATUS_UPDATE.COST);
                        break;
                    case LBLPARTS.HP:
                        flag_ = basecardData.GetStatusState(BattleData.STATUS_UPDATE.HP);
                        break;
                    case LBLPARTS.ATK:
                        flag_ = basecardData.GetStatusState(BattleData.STATUS_UPDATE.POWER);
                        break;
                }
                switch(flag_) {
                    // An unmodified stat uses the COLORSTATE.MAX colour entry.
                    case BattleData.STATUS_UPDATE.NONE: // ステータス補正なし
                        color_ = uiControl.GetColorState(UIControl.COLORSTATE.MAX);
                        break;
                    case BattleData.STATUS_UPDATE.UP: // 上昇
                        color_ = uiControl.GetColorState(UIControl.COLORSTATE.STATUS_UP);
                        break;
                    case BattleData.STATUS_UPDATE.DOWN: // 減少
                        color_ = uiControl.GetColorState(UIControl.COLORSTATE.STATUS_DOWN);
                        break;
                }
                // When the cost is paid with HP, this colour replaces the up/down tint on all
                // three labels, not only on cost.
                if(GetPaymentMethodOfCost() == ConnectControl.PAYMENT_METHOD_OF_COST.HP) {//支払い方法がhpだった場合
                    color_ = uiControl.GetColorState(UIControl.COLORSTATE.PAYMENT_METHOD_OF_COST_HP);
                }

                //ステータスをアップデートしていく
                if(detialF_) {
                    // Detail mode writes base values and leaves the colour unchanged.
                    switch((LBLPARTS)i) {
                        case LBLPARTS.COST: // コスト
                            cardStatusLbl[0].text = basecardData.GetMaster(BattleData.STATUS_UPDATE.COST).ToString();
                            cardStatusLbl[0].transform.localScale = Vector3.one;
                            break;
                        case LBLPARTS.HP: // HP
                            cardStatusLbl[1].text = basecardData.GetMaster(BattleData.STATUS_UPDATE.HP).ToString();
                            cardStatusLbl[1].transform.localScale = Vector3.one;
                            break;
                        case LBLPARTS.ATK: // ATK
                            cardStatusLbl[2].text = basecardData.GetMaster(BattleData.STATUS_UPDATE.POWER).ToString();
                            cardStatusLbl[2].transform.localScale = Vector3.one;
                            break;
                    }
                } else {
                    // Normal mode writes current values and applies the colour chosen above.
                    switch((LBLPARTS)i) {
                        case LBLPARTS.COST: // コスト
                            cardStatusLbl[0].text = basecardData.GetNow(BattleData.STATUS_UPDATE.COST).ToString();
                            cardStatusLbl[0].color = color_;
                            cardStatusLbl[0].transform.localScale = Vector3.one;
                            break;
                        case LBLPARTS.HP: // HP
                            cardStatusLbl[1].text = basecardData.GetNow(BattleData.STATUS_UPDATE.HP).ToString();
                            cardStatusLbl[1].color = color_;
                            cardStatusLbl[1].transform.localScale = Vector3.one;
                            break;
                        case LBLPARTS.ATK: // ATK
                            cardStatusLbl[2].text = basecardData.GetNow(BattleData.STATUS_UPDATE.POWER).ToString();
                            cardStatusLbl[2].color = color_;
                            cardStatusLbl[2].transform.localScale = Vector3.one;
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// ステータスアップデート,ステータス処理でCOR実行
    /// </summary>
    /// <returns></returns>
    protected IEnumerator STATUS_UPDATE() {
        // Real time is used, so the pulse runs at the same speed whatever Time.timeScale is.
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.5f;
        float rate_ = 0.0f;
        // Records which stats changed. The flags are read once, so changes made while the pulse
        // runs are not picked up.
        bool[] updateF = {
            basecardData.GetF(BattleData.STATUS_UPDATE.COST),
            basecardData.GetF(BattleData.STATUS_UPDATE.HP),
            basecardData.GetF(BattleData.STATUS_UPDATE.POWER)
        };
        Vector3[] baseScale_ = { Vector3.one, Vector3.one, Vector3.one };
        UILabel[] lbl_ = new UILabel[3];

        // ステータスの数字だけ先に直しておく
        UpdataLbl();

        // ターゲットに指定されたら、アニメーションをして、ターゲットがでかくなるようにする
        while(true) {
            // rate_の計算
            float calcTime_ = Time.realtimeSinceStartup - startTime_;
            // Multiplying by 1.5 makes the animation finish after limitTime_/1.5, about 0.33 s.
            // For example, at 0.1 s rate_ is 0.2 × 1.5 = 0.3.
            rate_ = Mathf.Min((calcTime_ / limitTime_) * 1.5f, 1.0f);
            // A half sine wave times 0.8. The extra scale peaks at 0.8 (total 1.8) when rate_ is
            // 0.5, about 0.17 s in, and drops back to about zero when rate_ reaches 1.
            Vector3 add_ = ( Mathf.Sin(180f * rate_ * Mathf.Deg2Rad) * (80f / 100f) ) * Vector3.one;

            // ターゲット値の処理
            for(int i = 0; i < updateF.Length; i++) {
                // Targetかどうか、ターゲットの対象かどうか
                if(updateF[i] && cardStatusLbl[i] != null) {
                    // ターゲットならば、拡縮を行う
                    lbl_[i] = cardStatusLbl[i];
                    // Only flagged labels are scaled. The others keep the scale of one that
                    // UpdataLbl gave them.
                    lbl_[i].transform.localScale = baseScale_[i] + add_;
                }
            }

            // The frame at rate_ 1 is applied before the loop exits, so flagged labels end at
            // roughly their base scale.
            if(rate_ >= 1.0f) {
                break;
            }
            yield return null;
        }// while end;
        yield break;
    }// Coroutine end;

    //----------use-------------
    /// <summary>
    ///使用され済 ゲーム終了まで
    /// </summary>
    public bool GetUse() {
        return basecardData.GetUseF();
    }

    /// <summary>
    ///使用されているか
    /// </summary>
    public bool GetUse(BattleData.BATTLECARDDATA.USESTATE state_) {
        bool use_ = false;
        // True only when the given state equals the current use state.
        if(state_ == GetUseState()) {
            use_ = true;
        }
        return use_;
    }

    /// <summary>
    ///使用されているか
    /// </summary>
    public BattleData.BATTLECARDDATA.USESTATE GetUseState() {
        return basecardData.GetBattleCardData().GetUseState();
    }

    /// <summary>
    /// あと１ターンしか、出せないよ
    /// </summary>
    public int GetLeftNum() {
        return basecardData.GetLeftNum();
    }

    /// <summary>
    /// 起動したターンはスキップ em:1-召喚酔い 0-召喚酔いなし
    /// </summary>
    public int GetSummonLeftNum() {
        return basecardData.GetSummonLeftNum();
    }

    public int GetSameNum() {
        // Returns the stored value plus one, so a stored 0 reads as 1.
        return basecardData.GetSameNum() + 1;
    }

    public int GetSameLength() {
        return basecardData.GetSameLength();
    }

    public long GetUserID() {
        return basecardData.GetBattleCardData().GetUserID();
    }

    public long GetCdid() {
        return basecardData.GetId();
    }

    public long GetCdmid() {
        return basecardData.GetMID();
    }

    /// <summary>
    /// Only indexes 0, 1 and 2 are forwarded. Any other index returns NONE.
    /// </summary>
    public TCGCommon.CARDTARGET GetSkillTarget(int i = 0) {
        TCGCommon.CARDTARGET ret = TCGCommon.CARDTARGET.NONE;
        switch(i) {
            case 0:
                ret = ( TCGCommon.CARDTARGET )basecardData.GetSkillTarget(0);
                break;
            case 1:
                ret = ( TCGCommon.CARDTARGET )basecardData.GetSkillTarget(1);
                break;
            case 2:
                ret = ( TCGCommon.CARDTARGET )basecardData.GetSkillTarget(2);
                break;
        }
        return ret;
    }

    public BattleData.CARDDATA GetCardData() {
        return basecardData;
    }

    public bool GetKind(TCGCommon.CARDKIND kind_) {
        bool ret = false;
        // Compares the requested kind with the card's kind id cast to the enum.
        if(kind_ == ( TCGCommon.CARDKIND )basecardData.GetKindID()) {
            ret = true;
        }
        return ret;
    }

    public bool GetKeyWord(TCGCommon.CARDKEYWORD key_) {
        bool ret = false;

        // Scans the type-0 keyword list. An empty list gives false. The first match ends the scan.
        long[] ints = GetKeyWords();
        for(int i = 0; i < ints.Length; i++) {
            TCGCommon.CARDKEYWORD id = ( TCGCommon.CARDKEYWORD )ints[i];
            if(key_ == id) {
                ret = true;
                break;
            }
        }
        return ret;
    }

    public bool GetOldKeyWord(TCGCommon.CARDKEYWORD key_) {
        bool ret = false;

        // Same scan as GetKeyWord, but over the old keyword list.
        long[] ints = GetOldKeyWords();
        for(int i = 0; i < ints.Length; i++) {
            TCGCommon.CARDKEYWORD id = ( TCGCommon.CARDKEYWORD )ints[i];
            if(key_ == id) {
                ret = true;
                break;
            }
        }
        return ret;
    }

    public long[] GetKeyWords(int type_ = 0) {
        // Returns an empty array only when the parameterless GetKeyWordIDS returns null. Otherwise
        // it returns the list for type_ unchanged.
        long[] keyWords_ = basecardData.GetKeyWordIDS() == null ? new long[0] : basecardData.GetKeyWordIDS(type_);
        return keyWords_;
    }

    public int[] GetTriggers(int type_ = 0) {
        // Same pattern for triggers: empty only when the parameterless call is null, otherwise the
        // list for type_.
        int[] triggerId_ = basecardData.GetTriggerIDS() == null ? new int[0] : basecardData.GetTriggerIDS(type_);
        return triggerId_;
    }

    public ConnectControl.PAYMENT_METHOD_OF_COST GetPaymentMethodOfCost() {
        return basecardData.GetPaymentMethodOfCost();
    }

    public long GetPaymentMethodOfCostByUserId() {
        return basecardData.GetPaymentMethodOfCostByUserId();
    }

    public long GetPaymentMethodOfCostByCdid() {
        return basecardData.GetPaymentMethodOfCostByCdid();
    }

    public long[] GetOldKeyWords() {
        long[] keyWords_ = basecardData.GetOldKeyWordIDS() == null ? new long[0] : basecardData.GetOldKeyWordIDS();
        return keyWords_;
    }

    public ConnectControl.STATUS[] GetDetialStatus() {
        ConnectControl.STATUS[] ret = new ConnectControl.STATUS[0];

        // With no ConnectControl the result is an empty array. Otherwise the lookup uses the card
        // id, the owner and the current place.
        if(ConnectControl.self != null) {
            BattleData.BATTLECARDDATA.PLACESTATE place_ = GetCardData().GetBattleCardData().GetPlaceState();
            ret = ConnectControl.self.GetDetialStatusList(GetCdid(), GetUserID(), place_);
        }
        return ret;
    }

    public long[] GetDetialKey() {
        long[] ret = new long[0];
        //項目ごとの要素数に応じて、項目のKeyを決定する
        int fromCount_ = GetFrom().Length;
        int statusCount_ = GetStatus().Length;
        int tokenCount_ = GetToken().Length;
        int triggerCount_ = GetTriggers(2).Length;
        int keyWordCount_ = GetKeyWords(3).Length;
        // The payment section holds one entry when GetPaymentMethodOfCostString returns non-empty
        // text, otherwise none.
        int paymentMethodOfCostCount_ = string.IsNullOrEmpty(
            GetPaymentMethodOfCostString(GetPaymentMethodOfCost(), GetPaymentMethodOfCostByUserId(), GetPaymentMethodOfCostByCdid())
        ) ? 0 : 1;
        // ret is still the empty array here, so its length adds nothing.
        ret = new long[( ret.Length ) + fromCount_ + statusCount_ + tokenCount_ + triggerCount_ + keyWordCount_ + paymentMethodOfCostCount_];
        for(int i = 0; i < ret.Length; i++) {
            if(i < fromCount_) {//from
                ret[i] = 1L;
            } else if(i < fromCount_ + statusCount_) {//status
                ret[i] = 2L;
            } else if(i < fromCount_ + statusCount_ + tokenCount_) {//token
                ret[i] = 3L;
            } else if(i < fromCount_ + statusCount_ + tokenCount_ + triggerCount_) {//trigger
                // The trigger section comes before the keyword section, so code 5 appears ahead of
                // code 4.
                ret[i] = 5L;
            } else if(i < fromCount_ + statusCount_ + tokenCount_ + triggerCount_ + keyWordCount_) {//keyword
                ret[i] = 4L;
            } else if(i < fromCount_ + statusCount_ + tokenCount_ + triggerCount_ + keyWordCount_ + paymentMethodOfCostCount_) {//paymentMethodOfCost
                ret[i] = 6L;
            }
        }
        return ret;
    }

    /// <summary>
    /// キーワードの文章取得
    /// </summary>
    /// <param name="key_">キー</param>
    /// <returns>文章</returns>
    public string GetKeyString(TCGCommon.CARDKEYWORD key_) {
        string ret = string.Empty;

        if(ConnectControl.self != null) {
            // Without ConnectControl the result is empty.
            ret = ConnectControl.self.GetKeyString(key_);
        }

        return ret;
    }

    public string GetPaymentMethodOfCostString(ConnectControl.PAYMENT_METHOD_OF_COST payment_, long byUserId_, long byCdid_) {
        string ret = string.Empty;
        // Only the HP payment method adds the bold header line. The [b] tags are label markup.
        switch(payment_) {
            case ConnectControl.PAYMENT_METHOD_OF_COST.HP://コストをメモリーではなくHPで支払う
                ret += "[b]このカードのコストはメモリーではなくHPで支払う:[/b]\n";
                break;
        }

        // A payer given only by user id appends "あなた" when it matches the local id and "相手"
        // otherwise. A payer given by card id appends that card's name. When both ids are 0, only
        // the header, or nothing, remains.
        if (byUserId_ != 0 && byCdid_ == 0) {
            ret += ConnectControl.self.GetMiD() == byUserId_ ? "あなた" : "相手";
        } else if(byCdid_ != 0) {
            ret += ConnectControl.self.GetCardData(byCdid_).GetName();
        }

        return ret;
    }

    /// <summary>
    /// トリガーの文章
    /// </summary>
    /// <param name="trigger_">キー</param>
    /// <returns>文章</returns>
    public string GetTriggerString(TCGCommon.CARDTRIGGER trigger_) {
        string ret = string.Empty;

        if(ConnectControl.self != null) {
            // Without ConnectControl the result is empty.
            ret = ConnectControl.self.GetTriggerString(trigger_);
        }

        return ret;
    }

    /// <summary>
    /// トークンの文章取得
    /// </summary>
    /// <returns>文章</returns>
    public string[] GetToken() {
        return basecardData.GetTokenText();
    }


    public string[] GetStatus() {
        string[] ret = new string[0];

        if(ConnectControl.self != null) {
            BattleData.BATTLECARDDATA.PLACESTATE place_ = GetCardData().GetBattleCardData().GetPlaceState();
            // Without ConnectControl the result is empty. Otherwise the text list is fetched for
            // this card id and its current place.
            ret = ConnectControl.self.GetDetialMidList(GetCdid(), place_);
        }

        return ret;
    }

    public string[] GetFrom() {
        string[] ret = new string[0];

        if(ConnectControl.self != null) {
            long mid_ = basecardData.GetCauseMid();
            long cdid_ = basecardData.GetCauseCdid();
            // A non-zero cause mid produces exactly one line: a bold header plus the name of the
            // causing card, or "SOULBURST" when that name is null.
            if(mid_ != 0) {
                BattleData.CARDDATA data = ConnectControl.self.GetCardData(cdid_);
                ret = new string[1];
                string t = "[b]以下から入手:[/b]\n";
                string name = data.GetName() == null ? "SOULBURST" : data.GetName();
                ret[0] = t + name;
            }
        }
        return ret;
    }

    public ConnectControl.STATUS GetFromStatus() {
        ConnectControl.STATUS stat = ConnectControl.STATUS.PLAYER;

        if(ConnectControl.self != null) {
            long mid_ = basecardData.GetCauseMid();
            if(mid_ != 0) {
                // Defaults to PLAYER. The result is ENEMY only when a non-zero cause mid differs
                // from the local id.
                stat = mid_ == ConnectControl.self.GetMiD() ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY;
            }
        }

        return stat;
    }


    public int GetAtk() {
        int atk = basecardData.GetAtk();
        int stackAtk = basecardData.GetStackAtk();
        // The stacked attack is subtracted and the result is clamped at zero. For example, 5 − 2
        // gives 3 and 3 − 5 gives 0.
        int retAtk = Mathf.Max(0, atk - stackAtk);
        return retAtk;
    }

    public int GetAtk_St() {
        return basecardData.GetAtkSt();
    }

    //x-点数以上ならダメージにボーナス 
    public int GetChargeCount() {
        // Read from the nested battle-card data, not from basecardData directly.
        return basecardData.GetBattleCardData().GetChargeCount();
    }

    public bool GetBgmChange(ConnectControl.SOUNDSTATE state_) {
        bool ret = false;

        // Tries the lookup with flags (false, true) first and falls back to (true, true). MAX
        // means no special BGM. ConnectControl.self must be set here.
        SoundConfig.BGM_Type bgm_ = ConnectControl.self.GetBgm_Special(GetCdid(), false, true);
        bgm_ = bgm_ == SoundConfig.BGM_Type.MAX ? ConnectControl.self.GetBgm_Special(GetCdid(), true, true) : bgm_;

        switch(state_) {
            // SP_ADD, SP_SUB and SP_SUB_REP report true whenever a special BGM exists.
            case ConnectControl.SOUNDSTATE.SP_ADD://特殊アクションいらない以外は関わらない
                if(bgm_ != SoundConfig.BGM_Type.MAX) {
                    ret = true;
                }
                break;
            // SP_ADD_TRS, SP_SUB_TRS and STOP also require the special BGM to differ from the
            // entry GetBgmSaveList(-1) returns. Any state not listed gives false.
            case ConnectControl.SOUNDSTATE.SP_ADD_TRS://アクティブ、アタック、行動済みになった場合、特殊bgmを再生する
                if(bgm_ != SoundConfig.BGM_Type.MAX) {
                    ret = true;
                    if(bgm_ == ConnectControl.self.GetBgmSaveList(-1)) {
                        ret = false;
                    }
                }
                break;
            case ConnectControl.SOUNDSTATE.SP_SUB://特殊アクションいらない以外は関わらない
                if(bgm_ != SoundConfig.BGM_Type.MAX) {
                    ret = true;
                }
                break;
            case ConnectControl.SOUNDSTATE.SP_SUB_TRS://特殊bgmの終了処理
                if(bgm_ != SoundConfig.BGM_Type.MAX) {
                    ret = true;
                    if(bgm_ == ConnectControl.self.GetBgmSaveList(-1)) {
                        ret = false;
                    }
                }
                break;
            case ConnectControl.SOUNDSTATE.STOP://特殊bgmの消去とbgm退避消去：再生を繰り返させる
                if(bgm_ != SoundConfig.BGM_Type.MAX) {
                    ret = true;
                    if(bgm_ == ConnectControl.self.GetBgmSaveList(-1)) {
                        ret = false;
                    }
                }
                break;
            case ConnectControl.SOUNDSTATE.SP_SUB_REP://特殊BGMのリプレイ
                if(bgm_ != SoundConfig.BGM_Type.MAX) {
                    ret = true;
                }
                break;
        }

        return ret;
    }


    /// <summary>
    /// ハンドトリガーIDを取得
    /// </summary>
    public TCGCommon.CARDHANDTRIGGER GetHandTriggerID() {
        TCGCommon.CARDHANDTRIGGER id_ = ( TCGCommon.CARDHANDTRIGGER )basecardData.GetHandTriggerId();
        return id_;
    }

    //カード使用済設定
    public void SetUse(bool useF_) {
        basecardData.SetUseF(useF_);
    }

    //カード使用済設定
    public void SetUse(BattleData.BATTLECARDDATA.USESTATE state_) {
        // Reads the nested data, changes it and writes it back, so the change is stored in
        // basecardData even if GetBattleCardData returns a copy.
        BattleData.BATTLECARDDATA bcData_ = basecardData.GetBattleCardData();
        bcData_.SetUse(state_);
        basecardData.SetBattleCardData(bcData_);

        TCGCommon.BattleDebugLog("SetUse::newSTATE::" + state_.ToString() + "::oldSTATE::" + GetUseState().ToString());
    }

    public void SetLeftNum(int i) {
        basecardData.SetLeftNum(i);
    }

    public void SetSummonLeftNum(int i) {
        basecardData.SetSummonLeftNum(i);
    }


    public void SetAtk(int atk_, BattleData.BATTLECARDDATA.ATKSTATE atkState_) {
        basecardData.SetAtk(atk_, atkState_);
    }

    public void SetAtk_St(int atk_St_) {
        basecardData.SetAtkSt(atk_St_);
    }


    public void SetAbilityCount(int count) {
        // Writes the field on basecardData directly.
        basecardData.ability_count = count;
    }

    public void SetChargeCount(int count_) {
        // Same read–modify–write pattern as SetUse(state_).
        BattleData.BATTLECARDDATA bcData_ = basecardData.GetBattleCardData();
        bcData_.SetChargeCount(count_);
        basecardData.SetBattleCardData(bcData_);
    }

    /// <summary>
    /// ハンドトリガーIDを設定
    /// </summary>
    public void SetHandTriggerID(TCGCommon.CARDHANDTRIGGER id_) {
        int id = ( int )id_;
        basecardData.SetHandTriggerId(id);
    }

    public bool GetSilentF() {
        return GetKeyWord(TCGCommon.CARDKEYWORD.SILENT);
    }

    /// <summary>
    /// Adds an "UPDATA" entry to the inspector's context menu. SwitchCor also calls this method.
    /// </summary>
    [ContextMenu("UPDATA")]
    protected void DebugCard() { }

    /// <summary>
    /// Values index cardStatusLbl, and MAX gives its length.
    /// </summary>
    public enum LBLPARTS : int {
        COST,
        HP,
        ATK,
        MAX
    }
}
