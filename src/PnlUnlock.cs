using UnityEngine;

/// <summary>
/// Tells the player that a battle has unlocked a country's deck. The battle result waits while it
/// is up (IsDispUnlockActive); tapping it closes it.
/// </summary>
public class PnlUnlock : MonoBehaviour
{
	private const string PREFAB_PATH = "Prefabs/SceneMenu/Common/PnlUnlock";

	private static PnlUnlock active = null;

	[SerializeField]
	private UISprite sprCountry = null;

	public static void DispUnlock(GameObject parent, AppConfig.COUNTRY_TYPE country)
	{
		GameObject obj = NGUITools.AddChild(parent, Resources.Load(PREFAB_PATH) as GameObject);
		active = obj.GetComponent<PnlUnlock>();
		active.sprCountry.spriteName = "unlock_country_0" + ((int)country).ToString();
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
	}

	public static bool IsDispUnlockActive()
	{
		return active != null;
	}

	public void OnClickClose()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
		Destroy(gameObject);
	}

	void OnDestroy()
	{
		if (active == this) active = null;
	}
}
