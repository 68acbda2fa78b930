using UnityEngine;

/// <summary>
/// The story's deck choice: the deck picked for the story's battle, which the battle settings page
/// takes up in story mode (mode 2).
/// </summary>
public class PnlDeckSelectControl : MonoBehaviour
{
	public static BattleSettingDeckData selectDeckData = null;
}
