using System.Collections;
using UnityEngine;

/// <summary>
/// The player's tutorial step, as the server keeps it (UserData.tutorialStatus). Login sets it,
/// each tutorial battle moves it on by one, and from COMPLETE_STEP on the tutorial is done.
/// On the Menu scene (MenuControl's tutorialControl), the Tutorial page's start hands on to the
/// tutorial's battle: a practice battle against the computer's tutorial lineup (the tutorial flag),
/// chosen on the battle settings as any practice battle is. It is the tutorial's last step: the
/// status is saved as done as it starts, and the battle's end (UIControl) completes the step here.
/// </summary>
public class TutorialControl : MonoBehaviour
{
	public const int COMPLETE_STEP = 99;

	private static int step = 0;

	public static void setStep(int step_)
	{
		step = step_;
	}

	public static void setNextStep()
	{
		step++;
	}

	public static bool isCompleteTutorial()
	{
		return step >= COMPLETE_STEP;
	}

	/// <summary>
	/// チュートリアルページの開始ボタン
	/// </summary>
	public void OnClickStart()
	{
		if (!isCompleteTutorial())
		{
			StartCoroutine(StartTutorialBattle());
		}
	}

	private IEnumerator StartTutorialBattle()
	{
		LitJson.JsonData jsonData = null;
		var post = new Connect.WaitForPost(ConnectConfig.ApiType.SET_TUTORIAL_STATUS, Connect.ResultType.JSON, true, false,
			(ConnectStatus stat, ref ConnectContainer container) =>
			{
				switch (stat)
				{
					case ConnectStatus.INIT:
						container.post.Add("status", COMPLETE_STEP.ToString());
						break;
					case ConnectStatus.FINISH:
						jsonData = LitJson.JsonMapper.ToObject(container.text);
						break;
				}
			}, null, 3f);
		yield return post;

		if (post.con.errorType != ConnectConfig.ErrorType.NONE || jsonData["status"].ToString() != "ok")
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}

		setStep(COMPLETE_STEP - 1);
		TCGCommon.connectData.SetIsTutorial(true);
		UserConfig.SetBattleSettingMode(UserConfig.BATTLE_MODE.PRACTICE);
		GetComponentInParent<MenuControl>().gotoPage("BattleSetting");
	}
}
