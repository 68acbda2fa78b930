// Stands in for NGUI's UIGrid: lays its active children out in cells, sorted by onCustomSort when it is set.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal }

	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>Cells per line; 0 puts all of them on one line.</summary>
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public Comparison<Transform> onCustomSort;

	/// <summary>Puts the object under the grid and lays the grid out again.</summary>
	public void AddChild(Transform trans)
	{
		if (trans == null) return;
		trans.parent = transform;
		Reposition();
	}

	/// <summary>Places the children from the first cell at (0, 0) rightwards (Horizontal) or downwards (Vertical),
	/// starting a new line after maxPerLine cells.</summary>
	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (onCustomSort != null) list.Sort(onCustomSort);
		for (int i = 0; i < list.Count; ++i)
		{
			int along = maxPerLine > 0 ? i % maxPerLine : i;
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			float x = arrangement == Arrangement.Horizontal ? along * cellWidth : line * cellWidth;
			float y = arrangement == Arrangement.Horizontal ? -line * cellHeight : -along * cellHeight;
			list[i].localPosition = new Vector3(x, y, list[i].localPosition.z);
		}
	}
}
