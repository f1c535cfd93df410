// The scene table: for each scene the game loads, the objects it holds, their components and the inspector values a job needs.
// An inspector reference left unset here is filled by the engine with the scene's object of that type, or a new one.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.AddScene(SceneManager.preSplashScreen, () =>
		{
			new GameObject("SplashScreenOnlyLoading").AddComponent<SplashScreenOnlyLoading>();
		});
		Engine.AddScene(SceneManager.splashScreen, () =>
		{
			new GameObject("SplashScreen").AddComponent<SplashScreen>();
		});
	}
}
