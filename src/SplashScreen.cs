/*
 * Initializes game services and ads, then immediately loads the second splash scene.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		StaticHelpers.Log("Splashscreen.start");
		GPGameServices.Instance.init();
		AdvancedAds.Instance.Init();
		loadNextScene();
	}
	
	void loadNextScene()
	{
		StaticHelpers.Log("Splashscreen.loadNextScene");
		Application.LoadLevel(SceneManager.secondSplashScreen);
	}
}
