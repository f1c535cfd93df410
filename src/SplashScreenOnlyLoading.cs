/*
 * On Start this only logs and then immediately loads the splash scene.
 */
using UnityEngine;

public class SplashScreenOnlyLoading : MonoBehaviour {
	
	void Start ()
	{
		StaticHelpers.Log("splashscreenonlyloadingStart");
		loadNextScene();
	}
	
	void loadNextScene()
	{
		StaticHelpers.Log("splashscreenonlyloading.LoadNextScene");
		Application.LoadLevel(SceneManager.splashScreen);
	}
}
