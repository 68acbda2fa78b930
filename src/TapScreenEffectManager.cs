using UnityEngine;

/// <summary>
/// Shows the tap effect where the screen is touched. It sits on the "Singleton" object; each scene
/// points it at its own UI root with SetScreenTapEffectParent, and a screen that plays its own
/// effects turns it off for a while with SetTapScreenEffectActive(false). An effect hides itself
/// (TapScreenEffect) once its particles stop, and a hidden one is used again.
/// </summary>
public class TapScreenEffectManager : MonoBehaviour
{
	[SerializeField]
	private GameObject effectPrefab;

	[SerializeField]
	private int effectMax = 5;

	private Transform effectParent = null;
	private GameObject[] effects;
	private bool isActive = true;

	public static TapScreenEffectManager FindEffectManager()
	{
		GameObject singleton = GameObject.Find("Singleton");
		if (singleton == null) return null;
		return singleton.GetComponentInChildren<TapScreenEffectManager>();
	}

	/// <summary>Puts the effects under the present scene's UI root, made anew there.</summary>
	public void SetScreenTapEffectParent()
	{
		GameObject root = GameObject.Find("UI Root");
		effectParent = (root != null) ? root.transform : null;
		effects = new GameObject[effectMax];
		isActive = true;
	}

	public void SetTapScreenEffectActive(bool active)
	{
		isActive = active;
	}

	void Update()
	{
		if (!isActive || effectParent == null || effectPrefab == null) return;
		if (!Input.GetMouseButtonDown(0)) return;
		for (int i = 0; i < effects.Length; i++)
		{
			if (effects[i] == null)
			{
				effects[i] = Instantiate(effectPrefab) as GameObject;
				effects[i].transform.parent = effectParent;
				effects[i].transform.localScale = Vector3.one;
			}
			else if (effects[i].activeSelf)
			{
				continue;
			}
			effects[i].transform.position = Input.mousePosition;
			effects[i].SetActive(true);
			return;
		}
	}
}
