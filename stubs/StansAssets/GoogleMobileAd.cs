// Stand-in for Stan's Assets Google Mobile Ad (AdMob): no ad is ever ready; each load or show logs one line and fails on the next frame.
using UnityEngine;
using UnionAssets.FLE;

public static class GoogleMobileAd
{
	public static bool IsInited { get; private set; }
	public static GoogleMobileAdInterface controller { get; private set; }

	public static void Init()
	{
		Debug.Log("[ads] GoogleMobileAd.Init");
		controller = new GoogleMobileAdInterface();
		IsInited = true;
	}

	public static void LoadInterstitialAd()
	{
		Debug.Log("[ads] GoogleMobileAd.LoadInterstitialAd: no ad");
		failLoading();
	}

	// Loads and shows once loaded; the load fails.
	public static void StartInterstitialAd()
	{
		Debug.Log("[ads] GoogleMobileAd.StartInterstitialAd: no ad");
		failLoading();
	}

	// Nothing was ever loaded, so the show fails like a load.
	public static void ShowInterstitialAd()
	{
		Debug.Log("[ads] GoogleMobileAd.ShowInterstitialAd: no ad loaded");
		failLoading();
	}

	private static void failLoading()
	{
		GoogleMobileAdInterface target = controller;
		Engine.NextFrame(() => target.dispatch("on_interstitial_ad_failed_loading"));
	}
}

public class GoogleMobileAdInterface : EventDispatcher
{
}

public class IOSAdMobController : MonoBehaviour
{
}
