// Stands in for NGUI's UIButtonColor: a button's state and the colour for each state, kept as values and
// given to the widget on its object.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public Color hover = Color.white;
	public Color pressed = Color.white;
	public Color disabledColor = Color.gray;

	[SerializeField] protected State mState = State.Normal;
	[SerializeField] Color mDefaultColor = Color.white;

	/// <summary>The colour of the Normal state; given to the widget at once when the button is in it.</summary>
	public Color defaultColor
	{
		get { return mDefaultColor; }
		set { mDefaultColor = value; if (mState == State.Normal) SetState(State.Normal, true); }
	}

	/// <summary>Sets the state at once (nothing is drawn, so there is no fade).</summary>
	public virtual void SetState(State state, bool instant)
	{
		mState = state;
		UIWidget w = GetComponent<UIWidget>();
		if (w == null) return;
		switch (state)
		{
			case State.Hover: w.color = hover; break;
			case State.Pressed: w.color = pressed; break;
			case State.Disabled: w.color = disabledColor; break;
			default: w.color = mDefaultColor; break;
		}
	}
}
