// Stands in for NGUI's UIButton: executes its onClick list when its object is clicked (UICamera.Click) and it is
// enabled; the sprite name for each state is kept and given to the sprite on its object.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	/// <summary>The button whose onClick is being executed.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	[SerializeField] string mNormalSprite;
	[SerializeField] bool mIsEnabled = true;

	public string normalSprite
	{
		get { return mNormalSprite; }
		set { mNormalSprite = value; if (mState == State.Normal) SetSprite(value); }
	}

	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set
		{
			mIsEnabled = value;
			SetState(value ? State.Normal : State.Disabled, true);
		}
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		switch (state)
		{
			case State.Hover: SetSprite(hoverSprite); break;
			case State.Pressed: SetSprite(pressedSprite); break;
			case State.Disabled: SetSprite(disabledSprite); break;
			default: SetSprite(mNormalSprite); break;
		}
	}

	void SetSprite(string sprite)
	{
		UISprite sp = GetComponent<UISprite>();
		if (sp != null && !string.IsNullOrEmpty(sprite)) sp.spriteName = sprite;
	}

	void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}
