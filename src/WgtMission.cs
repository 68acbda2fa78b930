/*
 * Displays one mission row. Init fills the name, count, progress bar, reward icon and remaining
 * time, then ChangeButton styles the reward button from status. Tapping the row opens a
 * confirmation dialog. OnClickGetReward requests the reward over HTTP; on success it marks the row
 * claimed and hands the data back through the stored callback.
 */
using System;
using UnityEngine;

public class WgtMission : MonoBehaviour
{
	[SerializeField]
	private UILabel lblMissionName;
	[SerializeField]
	private UILabel lblMissionNum;
	[SerializeField]
	private UITexture texRewardIcon;
	[SerializeField]
	private UIButton buttonState;
	[SerializeField]
	private UISprite buttonBright;
	[SerializeField]
	private UILabel lblBtnText;
	[SerializeField]
	private UISlider progressBar;
	[SerializeField]
	private UIWidget widget;
	[SerializeField]
	private UILabel lblLimit;
	[SerializeField]
	private GameObject confirmDialogPrefab;
	
	private Action<MissionListData> _onClickCallBack;
	private MissionListData missionData;
	private PnlMissionControl _controller;
	
	public void Init(MissionListData data, Texture texture, Action<MissionListData> onClickCallBack,PnlMissionControl controller)
	{
		missionData = data;
		_onClickCallBack = onClickCallBack;
		_controller = controller;
		
		// Line breaks are stripped so the name shows on one line.
		lblMissionName.text = data.name.Replace(Environment.NewLine, string.Empty);
		lblMissionNum.text = string.Format("{0}/{1}", data.num, data.max);
		// Set only while incomplete with a positive max, e.g. 3 of 10 gives 0.3; a finished
		// mission or a max of 0 leaves the slider untouched.
		if (data.max>0&&data.num<data.max)
			progressBar.value = (float)data.num / (float)data.max;
		texRewardIcon.mainTexture = texture;
		if (!string.IsNullOrEmpty(data.limit))
		{
			// The limit must match "yyyy-MM-dd HH:mm:ss" exactly or ParseExact throws, and it is
			// compared with local time. Whole days are counted as hours, so 1 day 2 h 5 min reads as
			// 26時間5分. Under an hour shows in yellow.
			var limit = DateTime.ParseExact(data.limit, "yyyy-MM-dd HH:mm:ss", null);
			var rest = limit - DateTime.Now;
			var hours = (int)rest.TotalHours > 0 ? ((int)rest.TotalHours).ToString() + "時間" : string.Empty;
			lblLimit.text = string.Format("残り時間：{0}{1}分", hours, rest.Minutes);
			lblLimit.color = (int)rest.TotalHours > 0 ? Color.white : Color.yellow;
		}
		
		ChangeButton();
	}
	
	void ChangeButton()
	{
		// 0 (not achieved): button disabled and faded, row opaque. 1 (achieved): button enabled
		// and highlighted. 2 (claimed): button disabled and the whole row at half alpha. Any other
		// value hides the button object.
		switch (missionData.status)
		{
			case 0:
				lblBtnText.text = "未達成";
				buttonState.disabledColor = new Color(1f, 1f, 1f, 0.5f);
				buttonState.isEnabled = false;
				buttonBright.enabled = false;
				widget.alpha = 1f;
				break;
			case 1:
				lblBtnText.text = "達成";
				buttonState.disabledColor = Color.white;
				buttonState.isEnabled = true;
				buttonBright.enabled = true;
				widget.alpha = 1f;
				break;
			case 2:
				lblBtnText.text = "達成済";
				buttonState.disabledColor = Color.white;
				buttonState.isEnabled = false;
				buttonBright.enabled = false;
				widget.alpha = 0.5f;
				break;
			default:
				lblBtnText.GetComponentInParent<UIButton>().gameObject.SetActive(false);
				break;
		}
	}
	
	public void OnClickWidgetArea()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK,false,1f,false);
		
		// The dialog is parented under the scene object named "UI Root" and receives this row's
		// mission data, icon texture and controller.
		var closeConfirmDialogObj = Instantiate(confirmDialogPrefab,GameObject.Find("UI Root").transform) as GameObject;
		closeConfirmDialogObj.GetComponent<PnlMissionConfirmDialog>().Init(missionData,texRewardIcon.mainTexture,_controller);
		closeConfirmDialogObj.transform.localPosition = Vector3.zero;
		closeConfirmDialogObj.transform.localScale = Vector3.one;
	}
	
	public void OnClickGetReward()
	{
		var apiType = ConnectConfig.ApiType.MISSION_GET_REWARD;
		// Achievement lists use the achievements reward API; every other mission type uses the
		// mission reward API, with the ID sent as a query parameter.
		if (_controller.missionType == PnlMissionControl.MISSION_TYPE.ACHIEVEMENT)
			apiType = ConnectConfig.ApiType.PLAYER_ACHIEVEMENTS_GET_REWARD;
		
		HttpClient.Get(
			UserConfig.html_base + ConnectConfig.apiUrl[apiType] + "?id=" + missionData.id
			, (www) =>
			{
				// Marks the row claimed locally and restyles the button before the callback
				// receives the updated data.
				missionData.status = 2;
				ChangeButton();
				_onClickCallBack(missionData);
			}
			, (www) => ErrorSceneManager.GotoErrorScene(null)
		);
	}
}
