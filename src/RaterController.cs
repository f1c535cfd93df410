using UnityEngine;

/// <summary>
/// "Rate this app" logic. The thresholds are set by BrainCloudStats.readRaterSettings ("rater_" +
/// name) and cached for the next boot. The rater is asked at most maxAskCount times and never again
/// once the player said yes. The first ask needs the "FirstTime" amount of level loads (after a
/// time challenge) or of multiplayer rounds and wins (in the main menu); every later ask needs the
/// "NextTime" amount more since the previous display. Its counters are kept in prefs.
/// </summary>
public static class RaterController {

	public static int requiredLevelLoadsFirstTime = 5;
	public static int requiredLevelLoadsNextTime = 15;
	public static int maxAskCount = 3;

	/// <summary>
	/// After a time challenge the rater is asked only for a new record, when recordRequired, and for
	/// at least starsRequired stars.
	/// </summary>
	public static bool recordRequired = true;
	public static int starsRequired = 2;

	public static bool showRaterInMenu = false;
	public static int requiredMultiRoundsFirstTime = 5;
	public static int requiredMultiWinsFirstTime = 1;
	public static int requiredMultiRoundsNextTime = 15;
	public static int requiredMultiWinsNextTime = 3;

	private const string raterDisplayCnt = "rater_displayCnt";
	private const string raterAccepted = "rater_accepted";
	private const string raterLevelsLoadedAtDisplay = "rater_levelsLoadedAtDisplay";
	private const string raterMultiRoundsAtDisplay = "rater_multiRoundsAtDisplay";
	private const string raterMultiWinsAtDisplay = "rater_multiWinsAtDisplay";

	public static bool shouldAskForRater(bool recordAchieved, int starsReceived)
	{
		if (!canAskAgain())
			return false;

		if (recordRequired && !recordAchieved)
			return false;

		if (starsReceived < starsRequired)
			return false;

		int required = (getDisplayCnt() == 0) ? requiredLevelLoadsFirstTime : requiredLevelLoadsNextTime;
		int levelLoadsSinceDisplay = PrefsKeysMain.getLevelsLoaded(0) - SimpleCrypt.GetInt(raterLevelsLoadedAtDisplay, 0);

		return levelLoadsSinceDisplay >= required;
	}

	/// <summary>
	/// Example with the defaults: a player who never saw the rater is asked in the menu after 5
	/// finished multiplayer rounds with at least 1 won, once showRaterInMenu is on.
	/// </summary>
	public static bool shouldAskForRaterInMainMenu()
	{
		if (!showRaterInMenu || !canAskAgain())
			return false;

		bool firstTime = (getDisplayCnt() == 0);
		int requiredRounds = firstTime ? requiredMultiRoundsFirstTime : requiredMultiRoundsNextTime;
		int requiredWins = firstTime ? requiredMultiWinsFirstTime : requiredMultiWinsNextTime;

		int roundsSinceDisplay = PrefsKeysMultiplayer.getMultiplayerRoundsCompleted(0) - SimpleCrypt.GetInt(raterMultiRoundsAtDisplay, 0);
		int winsSinceDisplay = PrefsKeysMultiplayer.getMultiplayerRoundsWon(0) - SimpleCrypt.GetInt(raterMultiWinsAtDisplay, 0);

		return roundsSinceDisplay >= requiredRounds && winsSinceDisplay >= requiredWins;
	}

	/// <summary>
	/// Counts one display and remembers the progress at it, so the next ask is measured from here.
	/// accepted also records that the player agreed to rate, which stops all later asks.
	/// </summary>
	public static void saveRaterDisplayed(bool accepted)
	{
		int displayCnt = getDisplayCnt() + 1;

		SimpleCrypt.SetInt(raterDisplayCnt, displayCnt);
		SimpleCrypt.SetInt(raterLevelsLoadedAtDisplay, PrefsKeysMain.getLevelsLoaded(0));
		SimpleCrypt.SetInt(raterMultiRoundsAtDisplay, PrefsKeysMultiplayer.getMultiplayerRoundsCompleted(0));
		SimpleCrypt.SetInt(raterMultiWinsAtDisplay, PrefsKeysMultiplayer.getMultiplayerRoundsWon(0));

		if (accepted)
		{
			SimpleCrypt.SetInt(raterAccepted, 1);
		}

		AnalyticsController.reportRater(false, displayCnt);
	}

	/// <summary>
	/// The player agreed: never ask again, and open the game's store page.
	/// </summary>
	public static void raterYesClicked()
	{
		SimpleCrypt.SetInt(raterAccepted, 1);

		AnalyticsController.reportRater(true, getDisplayCnt());

#if UNITY_ANDROID
		Application.OpenURL(GlobalURLs.ANDROID_GAME_LINK);
#else
		Application.OpenURL(GlobalURLs.IOS_GAME_LINK);
#endif
	}

	private static int getDisplayCnt()
	{
		return SimpleCrypt.GetInt(raterDisplayCnt, 0);
	}

	private static bool canAskAgain()
	{
		return SimpleCrypt.GetInt(raterAccepted, 0) != 1 && getDisplayCnt() < maxAskCount;
	}
}
