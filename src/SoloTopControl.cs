using UnityEngine;

/// <summary>
/// The solo top, the "Solo" scene (PageManager.Pages.SoloTop) that my page's solo button and the
/// practice settings' return open: its two buttons, the story and practice.
/// </summary>
public class SoloTopControl : MonoBehaviour
{
	/// <summary>The story button: the story's top.</summary>
	public void OnClickStory()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		PageManager.LoadPage(PageManager.Pages.StoryTop);
	}

	/// <summary>The practice button: the battle settings in practice mode.</summary>
	public void OnClickPractice()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		UserConfig.SetBattleSettingMode(BattleSettingCtrl.MODE.PRACTICE);
		PageManager.LoadPage(PageManager.Pages.BattleSetting);
	}
}
