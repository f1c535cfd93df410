// The services' part of the scene table: the boot scene's bundle download and the GameAnalytics object, that object's prefab, and the services' debug views.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterServices()
	{
		Engine.AddPrefab("GameAnalytics", () => new GameObject("GameAnalytics").AddComponent<GameAnalyticsSDK.GameAnalytics>().gameObject);
		// The debug views, each a scene of its own object; nothing in the game loads them.
		Engine.AddScene("StartExample", () => new GameObject("StartExample").AddComponent<StartExample>());
		Engine.AddScene("VungleTest", () => new GameObject("VungleTest").AddComponent<VungleTest>());
		Engine.AddScene("UnityAnalyticsTest", () => new GameObject("UnityAnalyticsTest").AddComponent<UnityAnalyticsTest>());
		Engine.AddScene("ExampleScene", InAppPrefsView);
		Engine.AddScene("CloudSaveExample", () => new GameObject("CloudSaveExample").AddComponent<CloudSaveExample>());
	}

	/// <summary>In the boot scene: the objects that start the bundle download and make the GameAnalytics object.</summary>
	static void Services()
	{
		new GameObject("BundleDownloadInitializer").AddComponent<BundleDownloadInitializer>();
		new GameObject("GameAnalyticsSpawner").AddComponent<GameAnalyticsSpawner>().obj = Resources.Load("GameAnalytics");
	}

	/// <summary>The in-app prefs view: a label for each of the seven prefs it shows.</summary>
	static void InAppPrefsView()
	{
		ExampleScene view = new GameObject("ExampleScene").AddComponent<ExampleScene>();
		view.label1 = new GameObject("label1").AddComponent<UILabel>();
		view.label2 = new GameObject("label2").AddComponent<UILabel>();
		view.label3 = new GameObject("label3").AddComponent<UILabel>();
		view.label4 = new GameObject("label4").AddComponent<UILabel>();
		view.label5 = new GameObject("label5").AddComponent<UILabel>();
		view.label6 = new GameObject("label6").AddComponent<UILabel>();
		view.label7 = new GameObject("label7").AddComponent<UILabel>();
	}
}
