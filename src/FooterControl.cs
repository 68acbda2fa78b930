/*
 * Turns footer button presses into menu page changes, skipping a press of the button that is
 * already current. buttonName holds the last chosen button. Start sets it to "BtnMypage" only if
 * nothing set it first, and SetButtonName updates it without navigating. onClickButton forwards
 * the button object's name to GotoPage, which maps three known names to page names and asks
 * MenuControl to switch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FooterControl : MonoBehaviour
{
    [HideInInspector]
    public MenuControl m_MenuControl;
    private string buttonName;

	private void Awake () {
	}

	private IEnumerator Start () {
        if (this.buttonName == null)
		{
            this.buttonName = "BtnMypage";
			Debug.Log("--------------------------------------------------Start");
		}
		yield return null;
	}

    public void GotoPage(string name_)
    {
        string pageName = null;
        if (this.buttonName == name_)
        {
            return;
        }
        // The name is stored before the switch. An unrecognised name still becomes current: it
        // causes no navigation, and a second press with that same name returns early.
        this.buttonName = name_;
        switch (name_)
        {
            case "BtnMypage":
                pageName = "MyPage";
                break;
            case "BtnRoom":
                pageName = "Room";
                break;
            case "BtnShop":
                pageName = "Shop";
                break;
        }
        if (pageName != null)
        {
            this.m_MenuControl.gotoPage(pageName);
        }
    }

    public void onClickButton(GameObject btn)
    {
        GotoPage(btn.name);
    }

    // 画面遷移矢印用
    public void SetButtonName(string btn_name)
    {
        this.buttonName = btn_name;
    }
}
