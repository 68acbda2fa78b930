// Stands in for NGUI's UIToggle: an on/off value flipped by a click; toggles of one group (group != 0) let one be on.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	static List<UIToggle> mList = new List<UIToggle>();

	public int group = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] bool mValue;

	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			if (value && group != 0)
				foreach (UIToggle t in mList.ToArray())
					if (t != this && t.group == group) t.value = false;
			EventDelegate.Execute(onChange);
		}
	}

	void OnEnable() { if (!mList.Contains(this)) mList.Add(this); }
	void OnDisable() { mList.Remove(this); }

	void OnClick()
	{
		if (!enabled) return;
		value = group != 0 ? true : !value;
	}
}
