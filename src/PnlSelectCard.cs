/*
 * Shows a card-selection dialog. SelectCardMain reads command 0 as draw data, creates the drawn
 * cards through the center UI in SELECT_CARD mode, waits for the given hand cards to finish their
 * coroutines, then fades the panel in. SelectCardOut waits until that insertion is done, clears
 * the caution state and debug text, fades the panel out with easing and re-enables the hand.
 * isSelectCardAction marks the insertion in progress, and SelectCardOut waits on it. Init must run
 * first, and it hides the object.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class PnlSelectCard : MonoBehaviour
{

    /*******************************************************/
    /*************** Start Panel Variable ******************/
    /// <summary> 画像付の初期設定</summary>
    [SerializeField] private UISprite spriteBg;
    [SerializeField] private UILabel labelTitle;
    [SerializeField] private UIPanel pnl;

    //Set
    private UIControl uiControl;
    private PnlCenterUI centerUI;


    int cardCount;

    private bool isSelectCardAction = false;

    /****************** End Panel Variable *****************/
    /*******************************************************/

    /*******************************************************/
    /****************** Start Panel Function ***************/
    private void OnDestroy()
    {
    }
    public void Init( UIControl uiControl_, PnlCenterUI centerUI_ )
    {
        // Set
        uiControl = uiControl_;
        centerUI = centerUI_;
        cardCount = 0;
        // Init
        DialogInit();


        this.gameObject.SetActive( false );
    }
    /// <summary>初期化処理</summary>
    private void DialogInit()
    {
        pnl.alpha = 0;
        spriteBg.alpha = 0.25f;
        labelTitle.text = uiControl.GetSelectCardText();
    }
    /// <summary> カード挿入処理</summary>
    /// <param name="hand_">カード</param>
    public IEnumerator SelectCardMain(GameObject[] hand_)
    {
        isSelectCardAction = true;
        // Command 0 is cast to DrawData; for another user's draw (USERID differs from
        // UserConfig.GetMID), the cards are created hidden and the panel stays inactive.
        BattleData.DrawData data_ = (BattleData.DrawData)ConnectControl.self.GetCommondList(0);
        bool isActive = true;
        if (data_.GetUSERID() != UserConfig.GetMID())
        {
            isActive = false;
        }
        else
        {
            centerUI.HandCardAllEnabled(false);
        }
        //ハンドカードの生成
        long[] hnd_cdid_ = data_.GetHandCdid();
        cardCount = hnd_cdid_.Length;
        if (hnd_cdid_ != null && hnd_cdid_.Length > 0)
        {
            for ( int i_ = 0; i_ < hnd_cdid_.Length; i_++)
            {
                BattleData.CARDDATA cData_ = ConnectControl.self.GetBaseCardData(hnd_cdid_[i_]);
                // Passes both a reverse index and a forward index: with 3 cards, i_ 0 gives 3 and
                // 0, and i_ 2 gives 1 and 2.
                var handObj_ = centerUI.CreateCard(data_.GetUSERID(), cData_, hnd_cdid_.Length - i_, true, i_, hnd_cdid_.Length);
                if( handObj_ != null)
                {
                    handObj_.GetComponent<BattleHandCard>().SwitchCor(UIControl.HANDCARD_STATE.SELECT_CARD);
                    if (!isActive)
                        handObj_.SetActive(false);
                }
            }
        }
        centerUI.UpdateFieldCard(ConnectControl.STATUS.MAX);

        // Waits until every non-null hand card reports its coroutine finished before the dialog
        // fades in.
        for (int i_ = 0; i_ < hand_.Length; i_++)
        {
            if (hand_[i_] != null)
            {
                BattleHandCard handCard_ = hand_[i_].GetComponent<BattleHandCard>();
                while (!handCard_.GetCorEnd())
                    yield return null;
            }
        }

        //Frame Init
        DialogInit();
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;
        float rate_ = 0;
        float nowTime_ = 0;

        if (isActive)
            this.gameObject.SetActive(true);

        while( rate_ < 1 )
        {
            nowTime_ = Time.realtimeSinceStartup - startTime_;
            // Clamped, so the last frame sets alpha to exactly 1.
            rate_ = Mathf.Min( 1, nowTime_/ limitTime_ );
            pnl.alpha = rate_;
            yield return null;
        }
        isSelectCardAction = false;
    }

    /// <summary> カード削除処理</summary>
    public IEnumerator SelectCardOut()
    {        
        // Waits until SelectCardMain has finished, so the fade-out can't overlap the fade-in.
        yield return new WaitWhile( () => isSelectCardAction );

        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;
        float rate_ = 0;
        float nowTime_ = 0;

        uiControl.CheckCautionState(ConnectControl.STATUS.PLAYER, false);
        ConnectControl.self.DebugGUI7(string.Empty);
        ConnectControl.self.DebugGUI9(string.Empty);
        uiControl.SetPhaseCoroutinNull();

        while (rate_ < 1)
        {
            nowTime_ = Time.realtimeSinceStartup - startTime_;
            // Eased fade-out; the loop ends once the easing value reaches 1.
            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN, 0, 1, nowTime_, limitTime_);
            pnl.alpha = 1- rate_;
            yield return null;
        }

        // Hand cards are re-enabled only after the fade completes.
        centerUI.HandCardAllEnabled(true);
        this.gameObject.SetActive(false);
    }



    public int GetCount()
    {
        return cardCount;
    }


    public bool IsSelectCardAction()
    {
        return isSelectCardAction;
    }
    /****************** End Panel Function *****************/
    /*******************************************************/


}
