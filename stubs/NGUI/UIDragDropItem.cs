// Stands in for NGUI's UIDragDropItem: an object that can be dragged and dropped; while enabled, it follows the drag
// (OnDrag's move, here in its parent's space: nothing is on a screen).
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	void OnDrag(Vector2 delta)
	{
		if (enabled) transform.localPosition += new Vector3(delta.x, delta.y, 0f);
	}
}
