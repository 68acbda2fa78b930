using UnityEngine;

/// <summary>Shows the application's version (Platform.GetAppVersion) on the title screen.</summary>
public class DispAppVersion : MonoBehaviour
{
	[SerializeField]
	private UILabel lblVersion = null;

	void OnEnable()
	{
		lblVersion.text = "Ver." + Platform.GetAppVersion();
	}
}
