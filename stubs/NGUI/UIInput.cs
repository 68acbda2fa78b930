// Stands in for NGUI's UIInput: a text input whose value is kept and shown on its label.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	UILabel mLabel;
	/// <summary>A text that the game keeps with the input (set and read by its callers).</summary>
	public string savedAs;

	[SerializeField] string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			if (mLabel == null) mLabel = GetComponentInChildren<UILabel>();
			if (mLabel != null) mLabel.text = mValue;
		}
	}
}
