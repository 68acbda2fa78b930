using UnityEngine;

/// <summary>
/// A page's guide, shown the first time the page opens: each TUTORIAL_DISP_ID keeps in PlayerPrefs
/// (ConstData's PrefsTutoFirst keys) that its guide was seen. Tapping the guide closes it.
/// </summary>
public class PnlFirstTutorial : MonoBehaviour
{
	public enum TUTORIAL_DISP_ID
	{
		BATTLE,
		BUILD,
		DECK_1,
		DECK_2,
		DECK_3,
		PROFILE
	}

	private static readonly string[] PREFS_KEY =
	{
		ConstData.PrefsTutoFirstBATTLE,
		ConstData.PrefsTutoFirstBUILD,
		ConstData.PrefsTutoFirstDECK_1,
		ConstData.PrefsTutoFirstDECK_2,
		ConstData.PrefsTutoFirstDECK_3,
		ConstData.PrefsTutoFirstPROFILE
	};

	private const string PREFAB_PATH = "Prefabs/SceneMenu/Tutorial/PnlFirstTutorial_";

	private MenuControl menuControl = null;

	/// <summary>Opens id's guide under parent unless it was seen; returns whether it opened.</summary>
	public static bool DispFirstTimeTutorial(GameObject parent, TUTORIAL_DISP_ID id)
	{
		return Open(parent, id) != null;
	}

	/// <summary>The same, with the menu's home button hidden while the guide is up.</summary>
	public static bool DispFirstTimeTutorial(GameObject parent, MenuControl menu_control, TUTORIAL_DISP_ID id)
	{
		PnlFirstTutorial tutorial = Open(parent, id);
		if (tutorial == null) return false;
		tutorial.menuControl = menu_control;
		menu_control.SetBtnHomeActive(false);
		return true;
	}

	private static PnlFirstTutorial Open(GameObject parent, TUTORIAL_DISP_ID id)
	{
		string key = PREFS_KEY[(int)id];
		if (PlayerPrefs.GetInt(key, 0) != 0) return null;
		PlayerPrefs.SetInt(key, 1);
		PlayerPrefs.Save();
		GameObject obj = NGUITools.AddChild(parent, Resources.Load(PREFAB_PATH + id.ToString()) as GameObject);
		return obj.GetComponent<PnlFirstTutorial>();
	}

	public void OnClickClose()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		if (menuControl != null) menuControl.SetBtnHomeActive(true);
		Destroy(gameObject);
	}
}
