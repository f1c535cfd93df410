/*
 * Loads the scene named by SceneManager.mainMenu in place of the current scene.
 */
using UnityEngine;

public class Returner : MonoBehaviour {

	public void returnToMenu()
	{
		Application.LoadLevel(SceneManager.mainMenu);
	}
}
