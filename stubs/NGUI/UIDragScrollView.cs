// Stands in for NGUI's UIDragScrollView: names the scroll view that dragging this object would move (nothing is dragged here).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
