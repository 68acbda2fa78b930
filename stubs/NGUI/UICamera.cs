// Stands in for NGUI's UICamera: the UI's input. Nothing is touched here; the host delivers taps with Click.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>Where the last touch hit, in world space.</summary>
	public static Vector3 lastWorldPosition = Vector3.zero;

	/// <summary>Taps the object the NGUI way: it gets OnPress(true), OnPress(false) and OnClick, so its UIButton,
	/// UIToggle or UIEventTrigger and its own scripts answer. Does nothing for an inactive object.</summary>
	public static void Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return;
		lastWorldPosition = go.transform.position;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}
