/*
 * Stores daily ad display counts and the date they belong to, keeping separate keys for Unity Ads
 * and AdMob; a true bool argument picks the Unity keys. Values are written and read through
 * SimpleCrypt, with reads passing a default of 0 or "unknown".
 */
using UnityEngine;

public class PrefsKeysAds : MonoBehaviour {

	private const string adShownTodayUnity = "adsShownTodayUnity";
	private const string lastAdShowndateUnity = "adShownDateUnity";

	private const string adShownTodayAdmob = "adsShownTodayAdmob";
	private const string lastAdShowndateAdmob = "adShownDateAdmob";

	public static void setAdShownCount(bool unity, int value) {
		string key = unity?adShownTodayUnity:adShownTodayAdmob;
		SimpleCrypt.SetInt(key, value);
	}
	
	public static int getAdShownCount(bool unity, int defaultValue=0) {
		string key = unity?adShownTodayUnity:adShownTodayAdmob;
		return SimpleCrypt.GetInt(key, defaultValue);
	}

	public static void setAdShownDate(bool unity, string value) {
		string key = unity?lastAdShowndateUnity:lastAdShowndateAdmob;
		SimpleCrypt.SetString(key, value);
	}
	
	public static string getAdShownDate(bool unity, string defaultValue="unknown") {
		string key = unity?lastAdShowndateUnity:lastAdShowndateAdmob;
		return SimpleCrypt.GetString(key, defaultValue);
	}

}
