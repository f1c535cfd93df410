using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reports of the video ads AdvancedAds shows through Unity Ads and AdMob. Each display or
/// completion sends one Google Analytics hit labelled with the number of ads of that network shown
/// today, one with the scene, and a once-per-install "First" hit; Unity Analytics gets one event
/// with the same data.
/// </summary>
public static class AdsAnalytics {

	private const string adsTag = "VideoAds";
	private const string unityAds = "UnityAds";
	private const string admob = "Admob";
	private const string displayed = "Displayed";
	private const string completed = "Completed";

	public static void reportUnityAdDisplayed(int displayCntToday)
	{
		reportAd(unityAds, displayed, displayCntToday);
	}

	public static void reportUnityAdCompleted(int displayCntToday)
	{
		reportAd(unityAds, completed, displayCntToday);
	}

	public static void reportAdmobAdDisplayed(int displayCntToday)
	{
		reportAd(admob, displayed, displayCntToday);
	}

	public static void reportAdmobAdCompleted(int displayCntToday)
	{
		reportAd(admob, completed, displayCntToday);
	}

	/// <summary>
	/// For a Unity ad displayed the third time today the action is "UnityAdsDisplayed" and the
	/// label "today_3".
	/// </summary>
	private static void reportAd(string network, string action, int displayCntToday)
	{
		if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ADS)
			return;

		string eventName = network + action;

		if (PrefsKeysAnalytics.addEventsReported(adsTag + eventName, 1) == 1)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(adsTag, eventName + "First", Application.loadedLevelName, Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed()));
		}

		AnalyticsController.SendEventHitToGoogleAnalytics(adsTag, eventName, "today_" + displayCntToday, 1);
		AnalyticsController.SendEventHitToGoogleAnalytics(adsTag, eventName, Application.loadedLevelName, 1);

		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("network", network);
		eventData.Add("countToday", displayCntToday);
		eventData.Add("scene", Application.loadedLevelName);

		AnalyticsController.SendUnityAnalyticsEvent("VideoAd" + action, eventData);
	}
}
