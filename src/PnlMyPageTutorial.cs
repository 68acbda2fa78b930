using UnityEngine;

/// <summary>
/// The my page's first guide: pages shown one after another on the my page until the last one is
/// passed. Until then (UserConfig's tutorial id 0) the my page waits with its login bonuses and
/// popups; the end is kept in UserConfig, so the guide shows once.
/// </summary>
public class PnlMyPageTutorial : MonoBehaviour
{
	private const string PREFAB_PATH = "Prefabs/SceneMenu/Tutorial/PnlMyPageTutorial";

	[SerializeField]
	private GameObject[] pages = null;

	private int pageNo = 0;
	private System.Action onEnd = null;

	public static bool IsTutorial()
	{
		return UserConfig.GetTutorialID() == 0;
	}

	/// <summary>
	/// Opens the guide under parent when it is due and returns true; onEnd runs once it is passed.
	/// Returns false, with nothing opened, when it is not due.
	/// </summary>
	public static bool CheckInitMypageTutorial(GameObject parent, NaviCharacterController navi, System.Action on_end)
	{
		if (!IsTutorial()) return false;
		GameObject dialog = NGUITools.AddChild(parent, Resources.Load(PREFAB_PATH) as GameObject);
		PnlMyPageTutorial tutorial = dialog.GetComponent<PnlMyPageTutorial>();
		tutorial.onEnd = on_end;
		return true;
	}

	void Start()
	{
		ShowPage();
	}

	private void ShowPage()
	{
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].SetActive(i == pageNo);
		}
	}

	public void OnClickNext()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		pageNo++;
		if (pageNo < pages.Length)
		{
			ShowPage();
			return;
		}
		UserConfig.SetTutorialID(1);
		Destroy(gameObject);
		if (onEnd != null) onEnd();
	}
}
