/*
 * Mission dialog panel. Start gets the button manager from the parent PnlMyPageControl, and
 * OpenMissionDialog shows the window and replays its scale tween. The close handler plays a sound
 * and hides the window only while no button is marked in use.
 */
using UnityEngine;

public class PnlMission : MonoBehaviour
{
	[SerializeField]
	private GameObject		missionItem;
	[SerializeField]
	private TweenScale		tweenWindow;
	[SerializeField]
	private UIGrid			gridMissionItem;

	BtnManager	btnManager;

	void Start()
	{
		PnlMyPageControl mypageControll	= GetComponentInParent<PnlMyPageControl>();
		btnManager						= mypageControll.GetBtnManager();
		mypageControll					= null;
	}

	void OnDestroy()
	{
		btnManager	= null;
	}


	public void OpenMissionDialog()
	{
		tweenWindow.gameObject.SetActive(true);
		tweenWindow.enabled	= true;
		tweenWindow.ResetToBeginning();
	}

	public void OnClickMissionWindowClose()
	{
		if (!btnManager.GetUsedBtn()){
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
			tweenWindow.gameObject.SetActive(false);
		}
	}
}
