using UnityEngine;

/// <summary>
/// Per-campaign counters of the in-house ads, kept apart for the interstitial (bool true) and the
/// banner (bool false), plus the highest priority clicked for each target game. Keys take the form
/// "inhouseads_" + campaign ID + suffix, e.g. "inhouseads_cat2_clicked_interstitial".
/// </summary>
public static class PrefsKeysInHouseAds {

	private const string keyBase = "inhouseads_";
	private const string clickedCnt = "_clicked";
	private const string displayedCnt = "_displayed";
	private const string lastShownIndex = "_lastShownIndex";
	private const string highestPriorityClicked = "_highestPriorityClicked";

	private const string interstitial = "_interstitial";
	private const string banner = "_banner";

	/// <summary>
	/// Lower numbers are higher priorities. With nothing clicked yet the stored value is higher
	/// than any campaign's priority, so no campaign is blocked.
	/// </summary>
	private const int noPriorityClicked = int.MaxValue;

	private static string makeKey(string id, string suffix, bool isInterstitial)
	{
		return keyBase + id + suffix + (isInterstitial ? interstitial : banner);
	}

	public static int getAdClickedCnt(string id, bool isInterstitial)
	{
		return SimpleCrypt.GetInt(makeKey(id, clickedCnt, isInterstitial), 0);
	}

	public static void addAdClickedCnt(string id, bool isInterstitial)
	{
		SimpleCrypt.SetInt(makeKey(id, clickedCnt, isInterstitial), getAdClickedCnt(id, isInterstitial) + 1);
	}

	public static int getAdDisplayedCnt(string id, bool isInterstitial)
	{
		return SimpleCrypt.GetInt(makeKey(id, displayedCnt, isInterstitial), 0);
	}

	public static void addAdDisplayedCnt(string id, bool isInterstitial)
	{
		SimpleCrypt.SetInt(makeKey(id, displayedCnt, isInterstitial), getAdDisplayedCnt(id, isInterstitial) + 1);
	}

	/// <summary>
	/// -1 when nothing was shown yet, so the caller's next index (last + 1) starts at picture 0.
	/// </summary>
	public static int getLastShownIndex(string id, bool isInterstitial)
	{
		return SimpleCrypt.GetInt(makeKey(id, lastShownIndex, isInterstitial), -1);
	}

	public static void setLastShownIndex(string id, int index, bool isInterstitial)
	{
		SimpleCrypt.SetInt(makeKey(id, lastShownIndex, isInterstitial), index);
	}

	public static int getHighestPriorityClicked(string targetGameName)
	{
		return SimpleCrypt.GetInt(keyBase + targetGameName + highestPriorityClicked, noPriorityClicked);
	}

	/// <summary>
	/// Stores the priority only when it is higher (a lower number) than the one already stored:
	/// stored 5, given 3, stores 3; given 7, keeps 5.
	/// </summary>
	public static void setHighestPriorityClickedIfPossible(string targetGameName, int priority)
	{
		if (priority < getHighestPriorityClicked(targetGameName))
		{
			SimpleCrypt.SetInt(keyBase + targetGameName + highestPriorityClicked, priority);
		}
	}
}
