/*
 * Manages a settings window with two on/off options stored in PlayerPrefs as NICO_MODE and
 * NICO_DISP, placed behind an agreement window that needs two checkboxes ticked. OpenNicoDialog
 * picks the agreement window until NICO_AGREE is saved as 1; accepting it closes that window and
 * opens the settings window when the close tween ends. Both windows open and close with paired
 * scale and alpha tweens and register a back-button entry on open. Checkbox state is read from
 * sprite names: checkbox_01 is ticked and checkbox_02 unticked. nowObj records the last window
 * opened and is hidden when a close tween finishes.
 */
using UnityEngine;

public class PnlNicoMenu : MonoBehaviour
{
    private GameObject nowObj;
    [SerializeField] private GameObject winNicoMain;
    [SerializeField] private UIButton btnNicoStart;
    [SerializeField] private UIButton btnDispName;
	[SerializeField] private GameObject winAgreement;
    [SerializeField] private GameObject btnRulesCheck1;
    [SerializeField] private GameObject btnRulesCheck2;
    [SerializeField] private UIButton btnAgree;
    [SerializeField] private GameObject btnAgreeBright;

    /// <summary>
    /// The first three hold 0 or 1 and mirror PlayerPrefs; agreeCnt counts the ticked agreement
    /// boxes.
    /// </summary>
    private int nicoAgree;
    private int nicoMode;
    private int nicoName;
    private int agreeCnt;


    public void Init()
    {
        // Debug builds clear the saved agreement on every Init, so the agreement window appears
        // each time there.
        if (Debug.isDebugBuild)
        {
            PlayerPrefs.SetInt("NICO_AGREE", 0);
        }

        nicoAgree = PlayerPrefs.GetInt("NICO_AGREE", 0);
        nicoMode = PlayerPrefs.GetInt("NICO_MODE", 0);
        nicoName = PlayerPrefs.GetInt("NICO_DISP", 0);

        winNicoMain.SetActive(false);
        winAgreement.SetActive(false);
    }

    /// <summary>
    /// Scales from 0 to 1 and fades from 0 to 1; the object needs both TweenScale and TweenAlpha.
    /// EventDelegate.Set replaces any earlier finished handler, and the back-button entry is bound
    /// to this object so the back key closes it through OnClickCloseDialog.
    /// </summary>
    public void SetTweenOpen(GameObject obj)
    {
        obj.gameObject.SetActive(true);
        TweenScale ts = obj.GetComponent<TweenScale>();
        TweenAlpha ta = obj.GetComponent<TweenAlpha>();

        ts.enabled = true;
        ts.from = Vector3.zero;
        ts.to = Vector3.one;
        ts.ResetToBeginning();

        ta.enabled = true;
        ta.from = 0.0f;
        ta.to = 1.0f;
        ta.ResetToBeginning();

        EventDelegate.Set(ts.onFinished, OnFinished_OpenNowObj);

        // SE
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN, false, 1f, false);

        EventDelegate ed = AndroidBackButtonMgr.self.Push(this, "OnClickCloseDialog");
        ed.parameters[0].value = obj;
    }

    /// <summary>
    /// Reverse of SetTweenOpen. A caller that wants a different finish action must Set it after
    /// this call, as OnClickAgree does.
    /// </summary>
    public void SetTweenClose(GameObject obj)
    {
        TweenScale ts = obj.GetComponent<TweenScale>();
        TweenAlpha ta = obj.GetComponent<TweenAlpha>();

        ts.enabled = true;
        ts.from = Vector3.one;
        ts.to = Vector3.zero;
        ts.ResetToBeginning();

        ta.enabled = true;
        ta.from = 1.0f;
        ta.to = 0.0f;
        ta.ResetToBeginning();

        EventDelegate.Set(ts.onFinished, OnFinished_CloseNowObj);

        // SE
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE, false, 1f, false);
    }

    public void OpenNicoDialog()
    {
        if (nicoAgree == 0)
        {
            OpenAgreementDialog();
        }
        else
        {
            OpenNicoSettingDialog();
        }
    }

    private void OpenNicoSettingDialog()
    {
        // Rereads the saved values, so toggles from a window closed without OK are discarded.
        nicoMode = PlayerPrefs.GetInt("NICO_MODE", 0);
        nicoName = PlayerPrefs.GetInt("NICO_DISP", 0);

        if (nicoMode > 0)
        {
            btnNicoStart.GetComponent<UIButton>().normalSprite = "checkbox_01";
            btnNicoStart.GetComponent<UISprite>().spriteName = "checkbox_01";
        }
        else
        {
            btnNicoStart.GetComponent<UIButton>().normalSprite = "checkbox_02";
            btnNicoStart.GetComponent<UISprite>().spriteName = "checkbox_02";
        }

        if (nicoName > 0)
        {
            btnDispName.GetComponent<UIButton>().normalSprite = "checkbox_01";
            btnDispName.GetComponent<UISprite>().spriteName = "checkbox_01";
        }
        else
        {
            btnDispName.GetComponent<UIButton>().normalSprite = "checkbox_02";
            btnDispName.GetComponent<UISprite>().spriteName = "checkbox_02";
        }

        nowObj = winNicoMain;
        SetTweenOpen(winNicoMain);
    }

    /// <summary>
    /// Toggles by sprite name and returns true when the box ends up ticked; any sprite other than
    /// checkbox_02 counts as ticked and becomes unticked.
    /// </summary>
    public bool SetCheckBox(GameObject checkBoxObj)
    {
        string str = checkBoxObj.GetComponent<UISprite>().spriteName;
        bool isCheckBox = (str == "checkbox_02");

        if (isCheckBox)
        {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1f, false);

            checkBoxObj.GetComponent<UIButton>().normalSprite = "checkbox_01";
            checkBoxObj.GetComponent<UISprite>().spriteName = "checkbox_01";
        }
        else
        {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CANCEL, false, 1f, false);

            checkBoxObj.GetComponent<UIButton>().normalSprite = "checkbox_02";
            checkBoxObj.GetComponent<UISprite>().spriteName = "checkbox_02";
        }

        return isCheckBox;
    }

    public void OnClickNicoLiveMode(GameObject checkBoxObj)
    {
        if (SetCheckBox(checkBoxObj))
        {
            nicoMode = 1;
        }
        else
        {
            nicoMode = 0;
        }
    }

    public void OnClickNicoDispName(GameObject checkBoxObj)
    {
        if (SetCheckBox(checkBoxObj))
        {
            nicoName = 1;
        }
        else
        {
            nicoName = 0;
        }
    }

    public void OnClickNicoDispOk()
    {
        // Pops the entry pushed by SetTweenOpen; only this OK path writes both settings.
        AndroidBackButtonMgr.self.Pop();
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE, false, 1f, false);
        PlayerPrefs.SetInt("NICO_MODE", nicoMode);
        PlayerPrefs.SetInt("NICO_DISP", nicoName);
        SetTweenClose(winNicoMain);
    }

    /// <summary>
    /// Resets both boxes, greys out the agree button and zeroes the counter, so each open starts
    /// with no ticks.
    /// </summary>
    private void OpenAgreementDialog()
    {
        nowObj = winAgreement;

        btnRulesCheck1.GetComponent<UIButton>().normalSprite = "checkbox_02";
        btnRulesCheck1.GetComponent<UISprite>().spriteName = "checkbox_02";
        btnRulesCheck2.GetComponent<UIButton>().normalSprite = "checkbox_02";
        btnRulesCheck2.GetComponent<UISprite>().spriteName = "checkbox_02";
        btnAgree.GetComponent<UISprite>().spriteName = "button_gray_m";
        btnAgree.GetComponent<UIButton>().normalSprite = "button_gray_m";
        btnAgreeBright.gameObject.SetActive(false);

        agreeCnt = 0;

        SetTweenOpen(winAgreement);

    }

    /// <summary>
    /// The counter moves by one per toggle, and the agree button lights only at exactly 2. Example:
    /// tick, tick gives 2 and a lit button; unticking one gives 1 and a grey button.
    /// </summary>
    public void OnClickCheckBox(GameObject checkBoxObj)
    {
        string str = checkBoxObj.GetComponent<UISprite>().spriteName;

        if (str == "checkbox_01")
        {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CANCEL, false, 1f, false);

            checkBoxObj.GetComponent<UIButton>().normalSprite = "checkbox_02";
            checkBoxObj.GetComponent<UISprite>().spriteName = "checkbox_02";
            agreeCnt--;
        }
        else
        {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1f, false);

            checkBoxObj.GetComponent<UIButton>().normalSprite = "checkbox_01";
            checkBoxObj.GetComponent<UISprite>().spriteName = "checkbox_01";
            agreeCnt++;
        }

        if (agreeCnt == 2)
        {
            btnAgree.GetComponent<UISprite>().spriteName = "button_b_m_01";
            btnAgree.GetComponent<UIButton>().normalSprite = "button_b_m_01";
            btnAgreeBright.SetActive(true);
        }
        else
        {
            btnAgree.GetComponent<UISprite>().spriteName = "button_gray_m";
            btnAgree.GetComponent<UIButton>().normalSprite = "button_gray_m";
            btnAgreeBright.gameObject.SetActive(false);
        }
    }

    public void OnClickOpenGotoRules()
    {
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1f, false);

        Application.OpenURL("https://account.nicovideo.jp/rules/account");
    }

    public void OnClickOpenGotoLiveRules()
    {
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1f, false);

        Application.OpenURL("http://live.nicovideo.jp/static/rule.html");
    }

    public void OnClickAgree()
    {
        // Checks the counter again because the grey button still takes clicks; below 2 only the
        // not-pushable sound plays.
        if (agreeCnt == 2)
        {
            AndroidBackButtonMgr.self.Pop();
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1f, false);

            nicoAgree = 1;
            
            PlayerPrefs.SetInt("NICO_AGREE", nicoAgree);

            SetTweenClose(winAgreement);
            TweenScale ts = winAgreement.GetComponent<TweenScale>();
            // Replaces the close tween's finished handler, so the settings window opens once the
            // agreement window has shrunk.
            EventDelegate.Set(ts.onFinished, OpenNicoSettingDialog);
        }
        else 
        {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.NOT_PUSH, false, 1f, false);
        }
    }

    /// <summary>
    /// Target of the back-button entries; closes with the tween without saving anything.
    /// </summary>
    public void OnClickCloseDialog(GameObject dialog)
    {
        AndroidBackButtonMgr.self.Pop();
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE, false, 1f, false);
        SetTweenClose(dialog);
    }

    public void OnFinishedTweenDialog()
    {

    }

    public void OnFinished_OpenNowObj()
    {

    }

    public void OnFinished_CloseNowObj()
    {
        // Hides the window opened last, as recorded by OpenNicoSettingDialog or
        // OpenAgreementDialog.
        nowObj.gameObject.SetActive(false);
    }
}
