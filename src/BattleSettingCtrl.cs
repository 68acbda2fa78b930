using UnityEngine;

/// <summary>
/// The battle settings page's modes, as UserConfig keeps them (BATTLE_SETTING_MODE): 0 the
/// player battle, 1 practice against the computer, 2 the story's battle.
/// </summary>
public class BattleSettingCtrl : MonoBehaviour
{
	public static class MODE
	{
		public const int PVP = 0;
		public const int PRACTICE = 1;
	}
}
