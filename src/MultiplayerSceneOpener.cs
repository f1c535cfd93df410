/*
 * Loads the scene named by SceneManager.multiplayerGameSelect in place of the current scene.
 */
using UnityEngine;

public class MultiplayerSceneOpener : MonoBehaviour {

	public void OpenMultiplayerScene()
	{
		Application.LoadLevel(SceneManager.multiplayerGameSelect);
	}

}
