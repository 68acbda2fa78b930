// Stands in for NGUI's UIPanel: a group of widgets with its own alpha, depth and view; its view is the whole window.
using UnityEngine;

public class UIPanel : UIRect
{
	public int depth = 0;
	public Vector2 clipOffset = Vector2.zero;

	[SerializeField] float mAlpha = 1f;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	/// <summary>The screen's size in the root's virtual pixels.</summary>
	public Vector2 GetWindowSize()
	{
		UIRoot rt = root;
		float adjust = rt != null ? rt.GetPixelSizeAdjustment(Screen.height) : 1f;
		return new Vector2(Screen.width * adjust, Screen.height * adjust);
	}

	/// <summary>The size of what the panel shows: it clips nothing, so the window.</summary>
	public Vector2 GetViewSize() { return GetWindowSize(); }

	/// <summary>The view's corners in world space: bottom left, top left, top right, bottom right.</summary>
	public Vector3[] worldCorners
	{
		get
		{
			Vector2 size = GetViewSize() * 0.5f;
			float x0 = clipOffset.x - size.x, x1 = clipOffset.x + size.x, y0 = clipOffset.y - size.y, y1 = clipOffset.y + size.y;
			return new Vector3[]
			{
				transform.TransformPoint(new Vector3(x0, y0, 0f)),
				transform.TransformPoint(new Vector3(x0, y1, 0f)),
				transform.TransformPoint(new Vector3(x1, y1, 0f)),
				transform.TransformPoint(new Vector3(x1, y0, 0f)),
			};
		}
	}
}
