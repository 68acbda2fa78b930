using UnityEngine;

/// <summary>
/// The story screen's controller. Its pages; StoryGlobal.NextPage names the one to open.
/// </summary>
public class MainStoryControl : MonoBehaviour
{
	public enum Page
	{
		SelectChapter
	}
}
