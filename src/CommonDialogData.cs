/*
 * Plain data carrier for a dialog: title, body text, button layout, reward items, color,
 * close-button visibility and the callbacks for OK, cancel and close.
 * CommonDialogManager.CreateCommonDialog passes it to the dialog component's Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonDialogData
{
    public enum BUTTON_NUM_TYPE
    {
        NONE,
        ONE,
        TWO,
    }
    public enum COLOR_TYPE
    {
        RED,
        GREEN,
        BLUE
    }

    public string title;
    public string text;

    public BUTTON_NUM_TYPE buttonNumType;
    public int degreeID = 0;
    public string degreeGetText = string.Empty;
    public List<PresentItemData> itemDataList = new List<PresentItemData>();

    public COLOR_TYPE colorType = COLOR_TYPE.BLUE;
    public bool btnCloseActive = true;

    public OkCallBack okCallback;
    public CancelCallBack cancelCallback;
    public CloseCallBack closeCallback;
    public delegate void OkCallBack();
    public delegate void CancelCallBack();
    public delegate void CloseCallBack();
}
