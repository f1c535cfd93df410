/*
 * Reports the start, finish and error of asset bundle downloads to Google Analytics under the
 * AssetBundles category, as long as REPORT_BUNDLE is on. Every call sends a running hit. A
 * PrefsKeysAnalytics counter keyed by event and bundle name adds a First variant the first time
 * that bundle reaches that event.
 */
using UnityEngine;

public class AssetBundleAnalytics : MonoBehaviour {

	public static void reportBundleDownloadStarted(string bundleName)
	{
		if (!AnalyticsSettings.REPORT_BUNDLE)
			return;

		// The key is per bundle; for example, a bundle named levels uses key
		// AssetBundleDownloadStartedlevels, so each bundle gets its own first hit.
		if (PrefsKeysAnalytics.addEventsReported("AssetBundleDownloadStarted" + bundleName, 1) == 1) {
			AnalyticsController.SendEventHitToGoogleAnalytics("AssetBundles",
				                                  "BundleDownloadStartedFirst",
				                                  bundleName);
		}
		AnalyticsController.SendEventHitToGoogleAnalytics("AssetBundles",
			                                  "BundleDownloadStarted",
			                                  bundleName);
	}

	public static void reportBundleDownloadFinished(string bundleName, float timeInSeconds)
	{
		if (!AnalyticsSettings.REPORT_BUNDLE)
			return;

		// The duration is sent as whole seconds; for example, 12.6 becomes 13.
		int time = Mathf.RoundToInt(timeInSeconds);
		if (PrefsKeysAnalytics.addEventsReported("AssetBundleDownloadFinished" + bundleName, 1) == 1) {
			AnalyticsController.SendEventHitToGoogleAnalytics("AssetBundles",
				"BundleDownloadFinishedFirst",
				bundleName,
				time);
		}
		AnalyticsController.SendEventHitToGoogleAnalytics("AssetBundles",
			                                  "BundleDownloadFinished",
			                                  bundleName, time);
	}

	public static void reportBundleDownloadError(string bundleName, float timeInSeconds, string error)
	{
		if (!AnalyticsSettings.REPORT_BUNDLE)
			return;

		int time = Mathf.RoundToInt(timeInSeconds);
		if (PrefsKeysAnalytics.addEventsReported("AssetBundleDownloadError" + bundleName, 1) == 1) {
			AnalyticsController.SendEventHitToGoogleAnalytics("AssetBundles",
				"BundleDownloadErrorFirst",
				bundleName,
				time);
			// The Errorcodes actions put the error text in the label, for example levels_timeout,
			// while the plain Error actions group by bundle name only.
			AnalyticsController.SendEventHitToGoogleAnalytics("AssetBundles",
				"BundleDownloadErrorcodesFirst",
				bundleName + "_" + error,
				time);
		}
		AnalyticsController.SendEventHitToGoogleAnalytics("AssetBundles",
			"BundleDownloadError",
			bundleName, time);
		AnalyticsController.SendEventHitToGoogleAnalytics("AssetBundles",
			"BundleDownloadErrorcodes",
			bundleName + "_" + error, time);
	}
}
