// Stands in for NGUI's UIRoot: the top of a UI tree, sized to a fixed virtual height.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	/// <summary>The enabled roots.</summary>
	public static List<UIRoot> list = new List<UIRoot>();

	public int manualWidth = 1280;
	public int manualHeight = 720;

	/// <summary>Virtual pixels per screen pixel for a screen of the given height.</summary>
	public float GetPixelSizeAdjustment(int height) { return (float)manualHeight / Mathf.Max(1, height); }

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }
}
