// Stands in for NGUI's UIRect: the base of widgets and panels (alpha, anchors, the root it sits under).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

	/// <summary>One side's anchor: its pixel offset. Kept as a value.</summary>
	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint topAnchor = new AnchorPoint();
	public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

	public abstract float alpha { get; set; }

	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }

	/// <summary>The UIRoot above this object, else the first one enabled.</summary>
	public UIRoot root
	{
		get
		{
			UIRoot r = GetComponentInParent<UIRoot>();
			if (r == null && UIRoot.list.Count > 0) r = UIRoot.list[0];
			return r;
		}
	}

	/// <summary>Nothing is drawn, so there is nothing to refresh.</summary>
	public void Update() { }
}
