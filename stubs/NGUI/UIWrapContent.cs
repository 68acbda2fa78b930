// Stands in for NGUI's UIWrapContent: lays its children out itemSize apart on one line, and moves those that are
// more than half the line away from the view's centre to the other end, so the line wraps around.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public int itemSize = 100;

	List<Transform> mChildren = new List<Transform>();

	/// <summary>Orders the children by name and lays them out from 0.</summary>
	public void SortAlphabetically()
	{
		mChildren.Clear();
		for (int i = 0; i < transform.childCount; ++i) mChildren.Add(transform.GetChild(i));
		mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < mChildren.Count; ++i)
			mChildren[i].localPosition = new Vector3(i * itemSize, 0f, 0f);
	}

	public void WrapContent()
	{
		UIPanel panel = GetComponentInParent<UIPanel>();
		if (panel == null || mChildren.Count == 0) return;
		Vector3[] corners = panel.worldCorners;
		float center = transform.InverseTransformPoint((corners[0] + corners[2]) * 0.5f).x;
		float extent = itemSize * mChildren.Count;
		foreach (Transform t in mChildren)
		{
			if (t == null) continue;
			Vector3 pos = t.localPosition;
			while (pos.x - center > extent * 0.5f) pos.x -= extent;
			while (center - pos.x > extent * 0.5f) pos.x += extent;
			t.localPosition = pos;
		}
	}
}
