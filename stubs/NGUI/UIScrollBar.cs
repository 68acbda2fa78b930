// Stands in for NGUI's UIScrollBar: a slider whose alpha is given to the widgets under it.
using UnityEngine;

public class UIScrollBar : UISlider
{
	[SerializeField] float mAlpha = 1f;

	public float alpha
	{
		get { return mAlpha; }
		set
		{
			mAlpha = Mathf.Clamp01(value);
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) w.alpha = mAlpha;
		}
	}
}
