/*
 * Builds dialogs from prefabs loaded from Resources. CreateCommonDialog picks a prefab by dialog
 * type, passes the CommonDialogData, the serialized BtnManager and SoundManager.Instance to that
 * prefab's Init, and parents the result under the scene object named "UI Root". The static self is
 * set only in Start, so a caller reaching the manager through self before Start has run gets null.
 */
using UnityEngine;

public class CommonDialogManager : MonoBehaviour
{
    public static CommonDialogManager self = null;
    [SerializeField]
    private BtnManager btnManager;
    void Start()
    {
        self = this;
    }

    //-------------------------------------------------------------------------------

    public GameObject CreateCommonDialog( CommonDialogData data, AppConfig.DIALOG_TYPE type = AppConfig.DIALOG_TYPE.COMMON )
    {
        GameObject obj;

        // PRESENT, DEGREE, CARD and SP_LOGIN share one prefab and pass their own type to Init.
        // RECEIPT has its own prefab but initializes it as PRESENT. Any unlisted type falls back
        // to the common dialog.
        switch (type)
        {
            case AppConfig.DIALOG_TYPE.COMMON: {
                    obj = Instantiate(Resources.Load<GameObject>("Prefabs/Common/PnlCommonDialog")) as GameObject;
                    obj.GetComponent<CommonDialog>().Init(data, btnManager, SoundManager.Instance);
                    break;
                }
            case AppConfig.DIALOG_TYPE.PRESENT:
            case AppConfig.DIALOG_TYPE.DEGREE:
            case AppConfig.DIALOG_TYPE.CARD:
            case AppConfig.DIALOG_TYPE.SP_LOGIN: {
                    obj = Instantiate(Resources.Load<GameObject>("Prefabs/Common/PresentDialog/PnlPresentDialog")) as GameObject;
                    obj.GetComponent<PnlPresentDialog>().Init(type, data, btnManager, SoundManager.Instance);
                    break;
                }
            case AppConfig.DIALOG_TYPE.REWARD_CARD: {
                    obj = Instantiate(Resources.Load<GameObject>("Prefabs/Common/PresentDialog/PnlRewardCardDialog")) as GameObject;
                    obj.GetComponent<PnlRewardCardDialog>().Init(type, data, btnManager, SoundManager.Instance);
                    break;
                }
            case AppConfig.DIALOG_TYPE.RECEIPT: {
                    obj = Instantiate(Resources.Load<GameObject>("Prefabs/Common/PresentDialog/PnlReceiptDialog")) as GameObject;
                    obj.GetComponent<PnlPresentDialog>().Init(AppConfig.DIALOG_TYPE.PRESENT, data, btnManager, SoundManager.Instance);
                    break;
                }
            default: {
                    obj = Instantiate(Resources.Load<GameObject>("Prefabs/Common/PnlCommonDialog")) as GameObject;
                    obj.GetComponent<CommonDialog>().Init(data, btnManager, SoundManager.Instance);
                    break;
                }
        }

        // Assigning transform.parent keeps world position, so local position and scale are reset
        // afterwards to center the dialog at unit scale under the root. An active object named "UI
        // Root" must exist in the scene.
        obj.transform.parent = GameObject.Find("UI Root").transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        return obj;
    }
}
