using UnityEngine;

/// <summary>
/// Asks a player whose age the server does not know yet (payment "-1") for the birthday before
/// paying. The entered year, month and day go to MenuControl.SaveBirthDay, which closes the dialog
/// once the server has kept them; until then the dialog stays for another try.
/// </summary>
public class PnlAgeCheckDialog : MonoBehaviour
{
	[SerializeField]
	private UIInput inputYear = null;
	[SerializeField]
	private UIInput inputMonth = null;
	[SerializeField]
	private UIInput inputDay = null;

	private MenuControl menuControl;

	public void Init(MenuControl menu_control)
	{
		menuControl = menu_control;
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
	}

	public void OnClickOk()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		menuControl.SaveBirthDay(this, new string[] { inputYear.value, inputMonth.value, inputDay.value });
	}
}
