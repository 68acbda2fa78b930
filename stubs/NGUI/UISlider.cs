// Stands in for NGUI's UISlider: a value from 0 to 1, kept and read back; onChange runs when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour
{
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
			EventDelegate.Execute(onChange);
		}
	}

	/// <summary>Nothing is drawn, so there is no bar to refresh.</summary>
	public void ForceUpdate() { }
}
