/*
 * Drives one degree slot in the picker and tells a tap, a long press and a swipe apart. Pressing
 * starts a timer counted in Update; holding an owned degree past 0.3 seconds opens its conditions
 * window and sets PreesF, a short tap on an owned degree selects it, and any tap on an unowned one
 * opens the conditions window. Drags over the slot feed their start and end x into the dialog for
 * FrickPage. SetDegreeIconStatus must run before any input, since the handlers use
 * degreeSelectDialog and degreeData.
 */
using UnityEngine;

public class WgtDegree : MonoBehaviour
{
    private const float OVER_TIME = 0.3f;
    //-------------------------------------------------------------------------
    //-- Member Field
    //-------------------------------------------------------------------------
    [SerializeField] private UITexture texDegreeIcon;
    [SerializeField] private GameObject sprSelect;

    private DegreeData degreeData;

    private PnlDegreeSelectDialog degreeSelectDialog;
    private BtnManager btnManager;

    private float time;
    /// <summary>
    /// True from a press until its release, a drag start or the long-press trigger; Update counts
    /// time only then.
    /// </summary>
    private bool flagT;

    //-------------------------------------------------------------------------
    //-- Unity Event
    //-------------------------------------------------------------------------
    private void Start()
    {
        PnlProfileControl profileControl = GetComponentInParent<PnlProfileControl>();
        btnManager = profileControl.GetBtnManager();
    }

    private void Update()
    {
        if (flagT == true)
        {
            time += Time.deltaTime;
            UnityEngine.Debug.Log(time);
            // Unowned degrees never trigger here; their window opens on release instead.
            if (time > OVER_TIME && degreeData.have)
            {
                degreeSelectDialog.OpenConditionsDialog(degreeData);
                flagT = false;
                // Tells the dialog the coming drag end belongs to this long press, not to a swipe.
                degreeSelectDialog.PreesF = true;
            }
        }
    }

    //-------------------------------------------------------------------------
    //-- Member method
    //-------------------------------------------------------------------------
    private void OnDestroy()
    {
        btnManager = null;
    }

    public void SetDegreeIconStatus(PnlDegreeSelectDialog degree_select_dialog, DegreeData data)
    {
        degreeData = data;
        degreeSelectDialog = degree_select_dialog;

        texDegreeIcon.mainTexture = data.texIcon;
        // The selection mark follows the used flag the dialog set when drawing the page.
        sprSelect.SetActive(degreeData.used);
    }

    //肩書き選択窓に表示しているのアイコンが選ばれたことをさせる
    public void SetDegreeSelectIcon(bool active)
    {
        degreeData.used = active;
        sprSelect.SetActive(active);
    }

    public DegreeData GetDegreeData()
    {
        return degreeData;
    }

    //肩書きのアイコンが押された時
    public void OnPreesDegreeIcon()
    {
        time = 0;
        flagT = true;

        UnityEngine.Debug.Log("Prees");
    }

    //肩書きのアイコンが押された時
    public void OnClickDegreeIcon()
    {
        if (!degreeSelectDialog.DragF)
        {
            if (!btnManager.GetUsedBtn())
            {
                if (degreeData.have)
                {
                    // After a long press, time is already past 0.3, so the release does not also
                    // select the degree.
                    if (degreeSelectDialog && time <= OVER_TIME)
                    {
                        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CURSOR_MOVE);
                        degreeSelectDialog.SetSelectDegreeData(degreeData);
                    }
                }
                else
                {
                    SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
                    degreeSelectDialog.OpenConditionsDialog(degreeData);
                }
            }
        }
        else
        {
            // The release that ends a drag only clears the flag; no selection happens.
            degreeSelectDialog.DragF = false;
        }

        flagT = false;
        time = 0;
    }

    //スワイプ（タッチ）を押した座標の取得
    public void DragStart()
    {
        degreeSelectDialog.Start_ = Input.mousePosition.x;
        degreeSelectDialog.DragF = true;
        // A drag is not a long press, so the hold timer stops here.
        flagT = false;
    }

    //スワイプ（タッチ）を離した座標の取得
    public void DragEnd()
    {
        if (degreeSelectDialog.PreesF)
        {
            degreeSelectDialog.PreesF = false;
        }
        else
        {
            degreeSelectDialog.End_ = Input.mousePosition.x;

            degreeSelectDialog.FrickPage();
        }
    }

    //--------------------------------------------------------------------
    //-- End of file.
    //--------------------------------------------------------------------
}
