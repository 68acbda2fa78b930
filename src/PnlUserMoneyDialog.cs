/*
 * Dialog closed by OK or cancel. Clearing btnManager on the first click makes a second click
 * before destruction do nothing, and the open tween's finish clears the manager's busy flag.
 */
using UnityEngine;

public class PnlUserMoneyDialog : MonoBehaviour
{
    private BtnManager btnManager;

    void Start ()
    {
    
    }

    public void Init( BtnManager btn )
    {
        btnManager = btn;
    }

    public void OnClickOk()
    {
        if (btnManager) {
            Destroy(this.gameObject);
            btnManager = null;
        }
    }

    public void OnClickCancel()
    {
        if (btnManager) {
            Destroy(this.gameObject);
            btnManager = null;
        }
    }

    public void OnFinishedTweenOpenDialog()
    {
        btnManager.SetUsedBtn(false);
    }
}
