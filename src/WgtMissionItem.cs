/*
 * Mission row widget with description, reward count and icon references, where Start and Init do
 * nothing.
 */
using UnityEngine;

public class WgtMissionItem : MonoBehaviour
{
	[SerializeField]
	private UILabel			lblDesc;
	[SerializeField]
	private UILabel			lblRewardItemNum;
	[SerializeField]
	private UISprite		sprItemIcon;


	void Start()
	{
	}

	public void Init()
	{
	}
}
