// Stands in for NGUI's UISlider: a value from 0 to 1, kept and read back; onChange runs when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour
{
	/// <summary>The slider whose onChange is being executed.</summary>
	public static UISlider current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			UISlider before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}

	/// <summary>Nothing is drawn, so there is no bar to refresh.</summary>
	public void ForceUpdate() { }
}
