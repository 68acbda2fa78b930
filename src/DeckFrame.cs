/*
 * Opens and closes a side's deck UI when this frame's collider meets a BASE collider. OnPress sets
 * a press flag; while it is set, entering a BASE collider switches the player or enemy deck UI in,
 * depending on this object's own CollBase type, and leaving switches it out whether or not the
 * frame is pressed. UIControl's deck flags are checked first so the UI is not switched in or out
 * twice, and a sound plays only when the state actually changes. Init must run before any trigger
 * event, because it caches UIControl and this object's CollBase.
 */
using UnityEngine;

public class DeckFrame : MonoBehaviour 
{
	UIControl uiControl;
    CollBase collBase;

    /// <summary>
    /// True from a press until its release; only OnTriggerEnter checks it.
    /// </summary>
    bool isPush;

	public void Init(UIControl uiControl_)
	{
		uiControl = uiControl_;
		collBase = GetComponent<CollBase>();
        SetIsPush(false);
	}

    private void SetIsPush(bool isPush_)
    {
        isPush = isPush_;
    }
    private bool GetIsPush()
    {
        return isPush;
    }

    public void SetCollType(CollControl.COLLTYPE type_)
    {
        collBase.SetCollType(type_);
    }
    private CollControl.COLLTYPE GetCollType()
    {
        return collBase.GetCollType();
    }

	void OnTriggerEnter(Collider col_)
	{
        if (GetIsPush())
        {
            OnTrrigerEnter_Normal(col_);
        }
	}
    void OnTrrigerEnter_Normal(Collider col_)
    {
        CollBase coll = col_.gameObject.GetComponent<CollBase>();
        if (coll != null)
        {
            switch (coll.GetCollType())
            {
                case CollControl.COLLTYPE.BASE:
                    OnEnter_BASE();
                    break;
            }
        }
    }
    void OnEnter_BASE()
    {
        CollControl.COLLTYPE my = GetCollType();

        bool isSuccess = false;

        switch(my)
        {
			case CollControl.COLLTYPE.DECK_FRAME_PLAYER:
				// Switches in only if the player's deck flag is clear, so entering again while
				// open does nothing and plays no sound.
				if (!uiControl.GetUI_F(UIControl.UI_F.DECK_PLAYER, ConnectControl.STATUS.PLAYER))
				{
					uiControl.SwitchUI(UIControl.UI_STATE.DECK_IN, ConnectControl.STATUS.PLAYER);
                    isSuccess = true;
				}
				break;
			case CollControl.COLLTYPE.DECK_FRAME_ENEMY:
				if (!uiControl.GetUI_F(UIControl.UI_F.DECK_ENEMY, ConnectControl.STATUS.ENEMY))
				{
					uiControl.SwitchUI(UIControl.UI_STATE.DECK_IN, ConnectControl.STATUS.ENEMY);
                    isSuccess = true;
				}
				break;
        }
        if (isSuccess)
        {
            ConnectControl.self.StartSe(SoundConfig.SE_Type.OK);
        }
	}

	void OnTriggerExit(Collider col_)
	{
        // Exit is not gated by isPush, so releasing first and then leaving the collider still
        // closes the deck UI.
        OnTrrigerExit_Normal(col_);
	}
    void OnTrrigerExit_Normal(Collider col_)
    {
        CollBase coll = col_.gameObject.GetComponent<CollBase>();
        if (coll != null)
        {
            switch (coll.GetCollType())
            {
                case CollControl.COLLTYPE.BASE:
                    OnExit_BASE();
                    break;
            }
        }
    }
    void OnExit_BASE()
    {
        CollControl.COLLTYPE my = GetCollType();

        bool isSuccess = false;

        switch (my)
        {
			case CollControl.COLLTYPE.DECK_FRAME_PLAYER:
				if (uiControl.GetUI_F(UIControl.UI_F.DECK_PLAYER, ConnectControl.STATUS.PLAYER))
				{
					uiControl.SwitchUI(UIControl.UI_STATE.DECK_OUT, ConnectControl.STATUS.PLAYER);
                    isSuccess = true;
				}
				break;
			case CollControl.COLLTYPE.DECK_FRAME_ENEMY:
				if (uiControl.GetUI_F(UIControl.UI_F.DECK_ENEMY, ConnectControl.STATUS.ENEMY))
				{
					uiControl.SwitchUI(UIControl.UI_STATE.DECK_OUT, ConnectControl.STATUS.ENEMY);
                    isSuccess = true;
				}
				break;
        }
        if (isSuccess)
        {
            ConnectControl.self.StartSe(SoundConfig.SE_Type.WINDOW_CLOSE);
        }
    }

    void OnPress(bool isDown)
    {
        if (isDown)
        {
            OnPressEvent();
        }
        else
        {
            OnReleaseEvent();
        }
    }
    void OnPressEvent()
    {
        SetIsPush(true);
    }
    void OnReleaseEvent()
    {
        SetIsPush(false);
    }
}
