/*
 * Debug button handler that writes a fixed test string to the system clipboard through
 * Platform.SetClipboard.
 */
using UnityEngine;

public class DebugClipboard : MonoBehaviour {

	public DebugClipboard() {
	}

	//---------------------------------------------------------------------------------
	/// <summary>
	/// DEBUG クリックボード　クリック
	/// </summary>
	//---------------------------------------------------------------------------------
	public void OnClickClip() {
		Platform.SetClipboard("AbcDef test");
	}
}
