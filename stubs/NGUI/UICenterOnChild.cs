// Stands in for NGUI's UICenterOnChild: springs its scroll view so that a child of this object is at the centre
// of the view, and tells onCenter which one.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;
	public SpringPanel.OnFinished onFinished;

	GameObject mCenteredObject;

	/// <summary>Centres on the active child nearest to the view's centre.</summary>
	public void Recenter()
	{
		UIScrollView sv = GetComponentInParent<UIScrollView>();
		if (sv == null || sv.panel == null) return;
		Vector3 center = ViewCenter(sv.panel);
		Transform closest = null;
		float best = float.MaxValue;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float d = (t.position - center).sqrMagnitude;
			if (d < best) { best = d; closest = t; }
		}
		if (closest != null) CenterOn(closest);
	}

	/// <summary>Springs the scroll view (along its movement's axes) so that the target is at the view's centre.</summary>
	public void CenterOn(Transform target)
	{
		UIScrollView sv = GetComponentInParent<UIScrollView>();
		if (target == null || sv == null || sv.panel == null) return;
		Transform pt = sv.panel.cachedTransform;
		Vector3 offset = pt.InverseTransformPoint(target.position) - pt.InverseTransformPoint(ViewCenter(sv.panel));
		if (sv.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
		if (sv.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
		offset.z = 0f;
		SpringPanel.Begin(sv.panel.cachedGameObject, pt.localPosition - offset, springStrength).onFinished = onFinished;
		mCenteredObject = target.gameObject;
		if (onCenter != null) onCenter(mCenteredObject);
	}

	static Vector3 ViewCenter(UIPanel panel)
	{
		Vector3[] corners = panel.worldCorners;
		return (corners[0] + corners[2]) * 0.5f;
	}
}
