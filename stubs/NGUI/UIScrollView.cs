// Stands in for NGUI's UIScrollView: moves its panel over the widgets under it. Moving the content by d moves the
// panel's transform by d and its clipOffset by -d, so the view's centre in the panel's space is clipOffset.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical }

	public Movement movement = Movement.Horizontal;
	/// <summary>Share of the view that one unit of Scroll moves.</summary>
	public float scrollWheelFactor = 0.25f;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	/// <summary>Shows the top left of the content.</summary>
	public void ResetPosition() { SetDragAmount(0f, 0f, false); }

	/// <summary>Shows the content from its top left (0, 0) to its bottom right (1, 1) along the movement's axes.
	/// Content smaller than the view stays at the top left.</summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null) return;
		Vector3 min, max;
		if (!GetContentBounds(out min, out max)) return;
		Vector2 view = p.GetViewSize();
		Vector2 target = p.clipOffset;
		if (movement != Movement.Vertical) target.x = min.x + view.x * 0.5f + x * Mathf.Max(0f, max.x - min.x - view.x);
		if (movement != Movement.Horizontal) target.y = max.y - view.y * 0.5f - y * Mathf.Max(0f, max.y - min.y - view.y);
		Vector2 shift = target - p.clipOffset;
		MoveRelative(new Vector3(-shift.x, -shift.y, 0f));
	}

	/// <summary>Moves the content by delta times scrollWheelFactor of the view, along the movement's axes.</summary>
	public void Scroll(float delta)
	{
		UIPanel p = panel;
		if (p == null || delta == 0f) return;
		Vector2 view = p.GetViewSize();
		float dx = movement != Movement.Vertical ? delta * scrollWheelFactor * view.x : 0f;
		float dy = movement != Movement.Horizontal ? -delta * scrollWheelFactor * view.y : 0f;
		MoveRelative(new Vector3(dx, dy, 0f));
	}

	/// <summary>Moves the content by the given amount in the panel's space.</summary>
	void MoveRelative(Vector3 relative)
	{
		UIPanel p = panel;
		transform.localPosition += relative;
		if (p != null) p.clipOffset -= new Vector2(relative.x, relative.y);
	}

	bool GetContentBounds(out Vector3 min, out Vector3 max)
	{
		min = max = Vector3.zero;
		bool any = false;
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
		{
			if (w.gameObject == gameObject) continue;
			Vector3 c = transform.InverseTransformPoint(w.transform.position);
			Vector3 lo = new Vector3(c.x - w.width * 0.5f, c.y - w.height * 0.5f, 0f);
			Vector3 hi = new Vector3(c.x + w.width * 0.5f, c.y + w.height * 0.5f, 0f);
			if (!any) { min = lo; max = hi; any = true; continue; }
			min = Vector3.Min(min, lo);
			max = Vector3.Max(max, hi);
		}
		return any;
	}
}
