using UnityEngine;

/// <summary>
/// The app-wide button lock, kept on the "Singleton" object. A tap handler acts only while no
/// button is in use, takes the lock with SetUsedBtn(true), and the end of what it started gives it
/// back with SetUsedBtn(false), so a second tap meanwhile does nothing.
/// </summary>
public class BtnManager : MonoBehaviour
{
	public static BtnManager self = null;

	private bool usedBtn = false;

	// The Singleton's, made first, stays the app's lock while it lives.
	void Awake()
	{
		if (self == null) self = this;
	}

	void OnDestroy()
	{
		if (self == this) self = null;
	}

	public bool GetUsedBtn()
	{
		return usedBtn;
	}

	public void SetUsedBtn(bool used)
	{
		usedBtn = used;
	}
}
