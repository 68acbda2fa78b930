using UnityEngine;

/// <summary>
/// The base of the pages that MenuControl loads into the menu scene. MenuControl sets
/// m_PageBaseMenuControl when it builds the page; gotoPage asks it for another page.
/// </summary>
public class PageBaseControl : AppBaseControl
{
	// Set when the page is built; never part of the page's prefab.
	[System.NonSerialized]
	public MenuControl m_PageBaseMenuControl;

	public void gotoPage(string pageName)
	{
		m_PageBaseMenuControl.gotoPage(pageName);
	}
}
