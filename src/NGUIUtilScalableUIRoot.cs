using UnityEngine;

/// <summary>
/// Sits on the "UI Root" and fits the UI's design size to the screen: on a screen narrower than the
/// design's aspect, the root's height grows so that the whole width shows. isActive tells that the
/// scale is set, for those who read the screen's size after it.
/// </summary>
public class NGUIUtilScalableUIRoot : MonoBehaviour
{
	[SerializeField]
	private int designWidth = 960;

	[SerializeField]
	private int designHeight = 640;

	public bool isActive { get; private set; }

	void Start()
	{
		UIRoot root = GetComponent<UIRoot>();
		if (root != null && Screen.width > 0 && Screen.height > 0)
		{
			root.manualWidth = designWidth;
			root.manualHeight = designHeight;
			float screenAspect = (float)Screen.width / Screen.height;
			float designAspect = (float)designWidth / designHeight;
			if (screenAspect < designAspect)
			{
				root.manualHeight = Mathf.RoundToInt(designWidth / screenAspect);
			}
		}
		isActive = true;
	}
}
