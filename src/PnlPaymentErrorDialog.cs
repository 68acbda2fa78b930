/*
 * Error dialog that closes itself with a sound on OK or close, ignoring clicks while the shared
 * BtnManager reports a button in use. The open tween's finish clears that flag, and Init must run
 * first to set btnManager.
 */
using UnityEngine;

public class PnlPaymentErrorDialog : MonoBehaviour
{
    private BtnManager btnManager;

    void Start ()
    {
    
    }

    public void Init( BtnManager btn, SoundManager sound )
    {
        btnManager = btn;
    }

    void OnDestroy()
    {
        btnManager = null;
    }

    public void OnClickOk()
    {
        if (!btnManager.GetUsedBtn()) {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
            Destroy(this.gameObject);
        }
    }

    public void OnClickClose()
    {
        if (!btnManager.GetUsedBtn()) {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CANCEL);
            Destroy(this.gameObject);
        }
    }

    public void OnFinishedTweenDialog()
    {
        btnManager.SetUsedBtn(false);
    }
}
