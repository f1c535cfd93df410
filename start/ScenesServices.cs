// The services' part of the scene table: the boot scene with the bundle download and the GameAnalytics object, and that object's prefab.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterServices()
	{
		Engine.AddScene(SceneManager.secondSplashScreen, SecondSplashScreenWithServices);
		Engine.AddPrefab("GameAnalytics", () => new GameObject("GameAnalytics").AddComponent<GameAnalyticsSDK.GameAnalytics>().gameObject);
	}

	/// <summary>The boot scene, plus the objects that start the bundle download and make the GameAnalytics object.</summary>
	static void SecondSplashScreenWithServices()
	{
		SecondSplashScreen();
		new GameObject("BundleDownloadInitializer").AddComponent<BundleDownloadInitializer>();
		new GameObject("GameAnalyticsSpawner").AddComponent<GameAnalyticsSpawner>().obj = Resources.Load("GameAnalytics");
	}
}
