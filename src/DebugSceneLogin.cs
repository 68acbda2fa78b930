/*
 * Hides its own GameObject on Awake unless this is a debug build.
 */
using UnityEngine;

public class DebugSceneLogin : MonoBehaviour {

	public DebugSceneLogin() {
	}

	private void Awake() {
		gameObject.SetActive(Debug.isDebugBuild);
	}
}
