/*
 * Runs the bulk-break dialog: it shows card counts and bit totals per rarity from server JSON,
 * then plays the break effects and reports completion. OpenAllBreakDialog fills cardNum and bitNum
 * from data[rarity][use] and opens the dialog, and OnClickAllBreak asks PnlEditDeckControl to
 * break. StartAllBreakEffect then runs AllBreckEffect, which plays the effects rarity by rarity,
 * covers cards left at zero, and opens a completion dialog whose callbacks rebuild the card list.
 * StartAddBitEffect adds a rarity's bits to the user total on screen.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class PnlCraftAllBreakDialog : MonoBehaviour
{
    // Instance
    public static PnlCraftAllBreakDialog self;
    [SerializeField]
    private TweenScale tweenAllBreakDialog;
    [SerializeField]
    private UILabel[] lblCardNum_GC = new UILabel[2];
    [SerializeField]
    private UILabel[] lblCardNum_SR = new UILabel[2];
    [SerializeField]
    private UILabel[] lblCardNum_R = new UILabel[2];
    [SerializeField]
    private UILabel[] lblCardNum_C = new UILabel[2];
    [SerializeField]
    private UILabel[] lblCardNum_PR = new UILabel[2];
    [SerializeField]
    private UILabel[] lblBitNum = new UILabel[5];
    [SerializeField]
    private GameObject wgtBit = null;
    [SerializeField]
    private UILabel lblTotalBitNum = null;
    [SerializeField]
    private UILabel lblUserBitNum = null;
    [SerializeField]
    private UIWidget[] wgtRarity = new UIWidget[5];

    [SerializeField]
    private GameObject btnAllBreakCover = null;

    /// <summary>
    /// cardNum[rarity, use] holds card_num for five rarity rows and two use columns, and
    /// bitNum[rarity] sums kona_num over both columns; rows 0 to 4 show in the C, R, SR, GC and PR
    /// labels.
    /// </summary>
    private int[,] cardNum;
    private int[] bitNum;

    /// <summary>
    /// Set by OnClickAllBreak and cleared when the completion dialog opens; read through
    /// GetUseAllBreak.
    /// </summary>
    private bool useAllBreakFlg = false;

    private PnlEditDeckControl control;
    private BtnManager btnManager;

    /// <summary>
    /// User bit total shown in the dialog; StartAddBitEffect raises it as each rarity's effect
    /// lands.
    /// </summary>
    private int userBit = 0;

    AudioClip seClip;

    GameObject effectObj;

    // Use this for initialization
    void Awake()
    {
        // The static self points at the last instance to run Awake.
        self = this;
    }

    void OnDestroy()
    {
        control = null;
        btnManager = null;

        cardNum = null;
        bitNum = null;
    }

    /// <summary>
    /// Builds fresh arrays on every open, so sums from an earlier open do not carry over. It
    /// registers the close handler with the back-button stack by its name as a string, which must
    /// match the method name.
    /// </summary>
    public void OpenAllBreakDialog(PnlEditDeckControl con, JsonData jsonData)
    {
        control = con;
        btnManager = control.GetBtnManager();

        cardNum = null;
        bitNum = null;

        cardNum = new int[5, 2];
        bitNum = new int[5];

        AndroidBackButtonMgr.self.Push(this, "OnClickCloseAllBreakDialog");

        #region データ取得

        for (int rareCnt = 0; rareCnt < 5; rareCnt++)
        {
            for (int useCnt = 0; useCnt < 2; useCnt++)
            {
                // bitNum adds up over both columns, so each rarity's label is written twice and
                // ends on the sum: kona_num 100 and 50 gives 150, and 1234 shows as "1,234".
                cardNum[rareCnt, useCnt] = int.Parse(jsonData["data"][rareCnt][useCnt]["card_num"].ToString());
                bitNum[rareCnt] += int.Parse(jsonData["data"][rareCnt][useCnt]["kona_num"].ToString());
                lblBitNum[rareCnt].text = string.Format("{0:#,##0}", bitNum[rareCnt]);
            }
        }

        for (int useCnt = 0; useCnt < 2; useCnt++)
        {
            lblCardNum_C[useCnt].text = cardNum[0, useCnt].ToString();
        }

        for (int useCnt = 0; useCnt < 2; useCnt++)
        {
            lblCardNum_R[useCnt].text = cardNum[1, useCnt].ToString();
        }

        for (int useCnt = 0; useCnt < 2; useCnt++)
        {
            lblCardNum_SR[useCnt].text = cardNum[2, useCnt].ToString();
        }

        for (int useCnt = 0; useCnt < 2; useCnt++)
        {
            lblCardNum_GC[useCnt].text = cardNum[3, useCnt].ToString();
        }

        for (int useCnt = 0; useCnt < 2; useCnt++)
        {
            lblCardNum_PR[useCnt].text = cardNum[4, useCnt].ToString();
        }

        int TotalBit = 0;
        for (int i = 0; i < bitNum.Length; i++)
        {
            TotalBit += bitNum[i];
        }
        lblTotalBitNum.text = "+" + string.Format("{0:#,##0}", TotalBit);

        userBit = control.m_PageBaseMenuControl.GetUserData().bitNum;
        lblUserBitNum.text = string.Format("{0:#,##0}", userBit);

        // The break button's cover shows unless the total is positive, so a zero total blocks the
        // break.
        if (0 < TotalBit)
        {
            btnAllBreakCover.SetActive(false);
        }
        else
        {
            btnAllBreakCover.SetActive(true);
        }
        tweenAllBreakDialog.gameObject.SetActive(true);

        tweenAllBreakDialog.enabled = true;
        tweenAllBreakDialog.ResetToBeginning();
        #endregion
    }

    /// <summary>
    /// 一括ブレイクダイアログを閉じる
    /// </summary>
    public void OnClickCloseAllBreakDialog()
    {
        // Works only while buttons are free: it pops the back-button entry pushed on open and
        // hides the dialog.
        if (btnManager && !btnManager.GetUsedBtn())
        {
            AndroidBackButtonMgr.self.Pop();
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
            tweenAllBreakDialog.gameObject.SetActive(false);
        }

    }



    /// <summary>
    /// 一括ブレイクボタンを押した際の処理
    /// </summary>
    public void OnClickAllBreak()
    {
        // Sets the lock and the in-progress flag; the break itself is requested through the
        // control.
        if (btnManager && !btnManager.GetUsedBtn())
        {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
            btnManager.SetUsedBtn(true);
            control.StartAllCardBreak();
            useAllBreakFlg = true;
        }
    }

    /// <summary>
    /// ビットに変換するエフェクトスタート
    /// </summary>
    public void StartAllBreakEffect()
    {
        // Starts the coroutine by name, so the string must match the method's spelling exactly.
        StartCoroutine("AllBreckEffect");
    }

    /// <summary>
    /// 一括ブレイクで消えていくカードエフェクトを生成
    /// </summary>
    private IEnumerator AllBreckEffect()
    {
        btnManager.SetUsedBtn(true);
        // Plays rarity rows in the order 3, 2, 1, 0, 4 (GC, SR, R, C, PR), skipping rows with no
        // bits and pausing half a second after each.
        int[] turn = new int[] { 3, 2, 1, 0, 4 };
        for (int i = 0; i < bitNum.Length; i++)
        {
            if (0 < bitNum[turn[i]])
            {
                SoundManager.Instance.PlaySE(SoundConfig.SE_Type.BREAK);
                GameObject sprAllBreak = Instantiate(Resources.Load("Prefabs/SceneMenu/EditDeck/CardList/AllBreakEffect/SprAllBreakEffect")) as GameObject;
                sprAllBreak.transform.parent = wgtRarity[turn[i]].transform;
                sprAllBreak.transform.localPosition = Vector3.zero;
                sprAllBreak.transform.localScale = Vector3.one;
                sprAllBreak.GetComponent<SprAllBreakEffect>().Init(turn[i]);

                GameObject craftEffect = Resources.Load("Prefabs/SceneMenu/EditDeck/CardList/AllBreakEffect/allbreak_06") as GameObject;
                effectObj = Instantiate(craftEffect) as GameObject;
                effectObj.transform.parent = wgtBit.transform;
                effectObj.transform.localPosition = lblBitNum[turn[i]].transform.localPosition;
                effectObj.transform.localScale = Vector3.one;
                effectObj.GetComponent<EffectAllBreak>().Init(this, turn[i], effectObj.transform.localPosition, lblUserBitNum.transform.localPosition);

                ParticleSystem[] particles = effectObj.GetComponentsInChildren<ParticleSystem>();
                // Particle start sizes are multiplied by 320 divided by the UI root's pixel size
                // adjustment.
                float particleOffset = 320f / wgtRarity[0].root.GetPixelSizeAdjustment(1);
                for (int p = 0; p < particles.Length; p++)
                {
                    particles[p].startSize *= particleOffset;
                }
                // A rarity's label is zeroed once its effect starts; bitNum keeps the value for
                // StartAddBitEffect.
                lblBitNum[turn[i]].text = "0";

                yield return new WaitForSeconds(0.5f);
            }
        }

        PnlCardList wgtCardListPage = GetComponentInParent<PnlCardList>();
        List<GameObject> cardList = wgtCardListPage.GetCardList();

        // After all effects, covers each pooled card whose data shows zero copies, then waits two
        // seconds before opening the completion dialog.
        for (int i = 0; i < cardList.Count; i++)
        {
            WgtCraftCard card = cardList[i].GetComponent<WgtCraftCard>();

            if (card.craftCardData.cardNum == 0)
            {
                card.SetCardCover(true);
            }
        }

        yield return new WaitForSeconds(2f);

        OpenAllBreakFinishDialog();
    }

    /// <summary>
    /// Spawns the gain effect 130 units left of the user-bit label and adds that rarity's bitNum to
    /// userBit, so 1,000 plus 150 shows "1,150"; bitNum must still hold the values set on open.
    /// </summary>
    public void StartAddBitEffect(int rare_id)
    {
        GameObject craftEffect = Resources.Load("Prefabs/SceneMenu/EditDeck/CardList/AllBreakEffect/allbreak_07") as GameObject;
        effectObj = Instantiate(craftEffect) as GameObject;
        effectObj.transform.parent = lblUserBitNum.transform;
        effectObj.transform.localPosition = Vector3.zero;
        effectObj.transform.localScale = Vector3.one;
        effectObj.transform.localPosition = new Vector3(effectObj.transform.localPosition.x - 130, effectObj.transform.localPosition.y, effectObj.transform.localPosition.z);

        ParticleSystem[] particles = effectObj.GetComponentsInChildren<ParticleSystem>();
        float particleOffset = 320f / lblUserBitNum.root.GetPixelSizeAdjustment(1);
        for (int p = 0; p < particles.Length; p++)
        {
            particles[p].startSize *= particleOffset;
        }

        userBit = userBit + bitNum[rare_id];
        lblUserBitNum.text = string.Format("{0:#,##0}", userBit);
    }

    /// <summary>
    /// Hides the break dialog, shows a one-button completion dialog, sets both its OK and close
    /// callbacks to InitCardList, and clears the in-progress flag.
    /// </summary>
    private void OpenAllBreakFinishDialog()
    {
        tweenAllBreakDialog.gameObject.SetActive(false);

        CommonDialogData commonDialogData = new CommonDialogData();
        commonDialogData.title = "一括ブレイク完了";
        commonDialogData.text = "一括ブレイクが完了しました。";
        commonDialogData.colorType = CommonDialogData.COLOR_TYPE.BLUE;
        commonDialogData.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;

        control.GetCommonDialogManager().CreateCommonDialog(commonDialogData, AppConfig.DIALOG_TYPE.COMMON);

        commonDialogData.okCallback = InitCardList;
        commonDialogData.closeCallback = InitCardList;

        useAllBreakFlg = false;
    }

    private void InitCardList()
    {
        // Turns every pooled card face down, then has the control rebuild the list.
        List<GameObject> cardList = GetComponentInParent<PnlCardList>().GetCardList();

        for (int i = 0; i < cardList.Count; i++)
        {
            cardList[i].GetComponent<WgtCraftCard>().SetTurnCard(WgtCraftCard.TURN_TYPE.REVERSE);
        }
        control.InitCardList();
    }

    public bool GetUseAllBreak()
    {
        return useAllBreakFlg;
    }

    public void OnFinishedTweenDialog()
    {
        btnManager.SetUsedBtn(false);
    }
}
