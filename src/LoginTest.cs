/*
 * Loads the Room scene when this component's click handler fires.
 */
using UnityEngine;

public class LoginTest : MonoBehaviour 
{
	public void OnClick ()
	{
        // RoomSceneへ移動する
        UnityEngine.SceneManagement.SceneManager.LoadScene("Room");
	}
}
