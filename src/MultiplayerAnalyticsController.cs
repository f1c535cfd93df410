/*
 * Turns multiplayer menu and matchmaking events into analytics reports. Most public methods first
 * hand their full data to UnityAnalyticsController.Instance. Then, if reportingEnabled allows,
 * they send one or more Google Analytics event hits through
 * AnalyticsController.SendEventHitToGoogleAnalytics, all under the "Multiplayer" category. The
 * hits for one event share an action name and differ in label, which splits the same event by
 * tier, connection, region, level or error. Three private helpers build the hits: reportClick for
 * buttons, reportGame for join and create attempts and their outcomes, and reportKick for kicks.
 * The class holds no state, so its calls may come in any order.
 */
using UnityEngine;

/// <summary>
/// Reports the multiplayer funnel: the mode and menu clicks, each attempt to join or create a quick
/// play or custom game and how it ended, waiting for other players, leaving, kicks and region
/// switches. As in BrainCloudAnalytics, Unity Analytics gets its event (UnityAnalyticsController)
/// before the switches are checked; the Google Analytics hits follow the AnalyticsSettings
/// switches: REPORT_MULTIPLAYER for every hit, then DETAILS (connection and name), REGIONS, LEVELS
/// and ERRORS for the extra hits of an event, and REPORT_PHOTON for the kicks.
/// </summary>
public static class MultiplayerAnalyticsController {

	/// <summary>
	/// Category of every hit sent from this class.
	/// </summary>
	private const string multiplayerTag = "Multiplayer";

	/// <summary>
	/// Action names for the quick play and custom game hits. reportGame uses one of them for all
	/// hits of an event, so each kind of attempt and outcome is counted apart.
	/// </summary>
	private const string quickPlayJoinAttempt = "QuickPlayJoinAttempt";
	private const string quickPlayJoinSuccess = "QuickPlayJoinSuccess";
	private const string quickPlayJoinFailure = "QuickPlayJoinFailure";
	private const string quickPlayCreateAttempt = "QuickPlayCreateAttempt";
	private const string quickPlayCreateSuccess = "QuickPlayCreateSuccess";
	private const string quickPlayCreateFailure = "QuickPlayCreateFailure";
	private const string customGameJoinAttempt = "CustomGameJoinAttempt";
	private const string customGameJoinSuccess = "CustomGameJoinSuccess";
	private const string customGameJoinFailure = "CustomGameJoinFailure";
	private const string customGameCreateAttempt = "CustomGameCreateAttempt";
	private const string customGameCreateSuccess = "CustomGameCreateSuccess";
	private const string customGameCreateFailure = "CustomGameCreateFailure";

	#region [ Clicks ]

	public static void reportMultiOrSingleClicked(bool multiplayer, bool isFirstTime, bool isFirstLaunch, bool isFirstAfterUpdate)
	{
		// This call comes before the switch check, so Unity Analytics gets the choice even when
		// Google Analytics reporting is off.
		UnityAnalyticsController.Instance.reportMultiOrSingleClicked(multiplayer, isFirstTime, isFirstLaunch, isFirstAfterUpdate);

		if (!reportingEnabled())
			return;

		// A first multiplayer choice sends three hits. The first is "MultiplayerClickedFirst",
		// labelled with the scene and valued with the play time. The second is
		// "MultiplayerClicked", with the scene and value 1. The third is another
		// "MultiplayerClickedFirst", labelled "FirstLaunch", "FirstAfterUpdate" or "Returning".
		// When both flags are true, the label is "FirstLaunch".
		string action = multiplayer ? "MultiplayerClicked" : "SingleplayerClicked";
		reportClick(action, isFirstTime);
		if (isFirstTime)
		{
			// Which kind of player made the first choice: a new install or one updated to
			// multiplayer.
			AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, action + "First", isFirstLaunch ? "FirstLaunch" : (isFirstAfterUpdate ? "FirstAfterUpdate" : "Returning"), 1);
		}
	}

	public static void reportMultiplayerSceneOpened()
	{
		UnityAnalyticsController.Instance.reportMultiplayerSceneOpenedFirst();

		if (!reportingEnabled())
			return;

		// The value is the total play time cut down to whole seconds, so 59.9 becomes 59.
		AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, "SceneOpenedFirst", Application.loadedLevelName, Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed()));
	}

	public static void reportMultiplayerTutorialClicked(bool yesClicked)
	{
		UnityAnalyticsController.Instance.reportTutorialPopupMulti(yesClicked);

		if (!reportingEnabled())
			return;

		AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, "TutorialPopup", yesClicked ? "Yes" : "No", 1);
	}

	public static void reportQuickPlayButtonClicked(bool isFirstAttempt)
	{
		// Unlike the mode choice, this button reaches only Google Analytics. isFirstAttempt adds
		// the "First" hit in reportClick.
		if (!reportingEnabled())
			return;

		reportClick("QuickPlayClicked", isFirstAttempt);
	}

	public static void reportJoinCustomClicked(bool isFirstAttempt)
	{
		if (!reportingEnabled())
			return;

		reportClick("JoinCustomClicked", isFirstAttempt);
	}

	public static void reportJoinCustomJoinClicked(bool isFirstAttempt)
	{
		if (!reportingEnabled())
			return;

		reportClick("JoinCustomJoinClicked", isFirstAttempt);
	}

	public static void reportCreateCustomClicked(bool isFirstAttempt)
	{
		if (!reportingEnabled())
			return;

		reportClick("CreateCustomClicked", isFirstAttempt);
	}

	public static void reportCreateCustomCreateClicked(bool isFirstAttempt)
	{
		if (!reportingEnabled())
			return;

		reportClick("CreateCustomCreateClicked", isFirstAttempt);
	}

	public static void reportRegionSwitchedClicked(string fromRegion, string toRegion)
	{
		// Also needs the region switch, since the only hit it sends is about regions.
		if (!reportingEnabled() || !AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
			return;

		// The label joins both codes, so a switch from "eu" to "us" gives "eu_to_us".
		AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, "RegionSwitched", fromRegion + "_to_" + toRegion, 1);
	}

	#endregion

	#region [ Errors before an attempt ]

	public static void reportQuickPlayError(bool connectedToPhoton, string regionCode)
	{
		// Errors are counted only when the error switch is also on. The second, region hit needs
		// the region switch on top of that.
		if (!reportingEnabled() || !AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS)
			return;

		AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, "QuickPlayError", connectedToPhoton ? "Connected" : "NotConnected", 1);
		if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, "QuickPlayError", "Region_" + regionCode, 1);
		}
	}

	public static void reportInvalidRoomName(bool isCreate, string roomName)
	{
		if (!reportingEnabled() || !AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS)
			return;

		// The label is the room name the player typed, so each distinct name shows as its own
		// label.
		AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, isCreate ? "CreateInvalidRoomName" : "JoinInvalidRoomName", roomName, 1);
	}

	#endregion

	#region [ Quick play ]

	/// <summary>
	/// Quick play only looks for time challenge rooms, so isTimeChallenge is true from its callers.
	/// </summary>
	public static void reportQuickPlayJoinAttempt(bool connectedToPhoton, string regionCode, float ping, bool isDefaultName, bool isTimeChallenge, int tier)
	{
		// Across this class, the second argument of this Unity call is true only in the create
		// calls, and the fourth only in the quick play calls. The seventh is isPrivate in the
		// custom calls and false here.
		UnityAnalyticsController.Instance.reportAttemptedToJoinOrCreateGame(regionCode, false, ping, true, tier, isTimeChallenge, false);

		// An attempt's hit value is the ping rounded to a whole number, so 87.6 gives 88.
		reportGame(quickPlayJoinAttempt, connectedToPhoton, regionCode, isDefaultName, tier, Mathf.RoundToInt(ping), null, null);
	}

	public static void reportQuickPlayJoinSuccess(bool connectedToPhoton, string regionCode, float ping, bool isDefaultName, float waitTime, bool isTimeChallenge, int tier, LevelParams level, int numberOfPlayers)
	{
		// level.makeString is called here with no null check, so a successful quick play join
		// needs a level.
		UnityAnalyticsController.Instance.reportStartedMultiGame(regionCode, false, ping, true, tier, isTimeChallenge, false, waitTime, level.makeString());

		// Outcome hits carry the wait rounded to whole seconds instead of the ping.
		reportGame(quickPlayJoinSuccess, connectedToPhoton, regionCode, isDefaultName, tier, Mathf.RoundToInt(waitTime), level, null);
		// reportGame checks the switches for its own hits only. This extra hit on the player count
		// is sent from here, so it repeats the check.
		if (reportingEnabled() && AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, quickPlayJoinSuccess, "Players_" + numberOfPlayers, 1);
		}
	}

	public static void reportQuickPlayJoinFailure(bool connectedToPhoton, string regionCode, float ping, bool isDefaultName, float waitTime, bool isTimeChallenge, int tier, string errorMessage)
	{
		UnityAnalyticsController.Instance.reportFailedToJoinQuickPlay(regionCode, ping, tier, isTimeChallenge, waitTime, errorMessage);

		// The error message reaches reportGame, which sends it as a label only when the error
		// switch is on. No level is passed, so there is no level hit.
		reportGame(quickPlayJoinFailure, connectedToPhoton, regionCode, isDefaultName, tier, Mathf.RoundToInt(waitTime), null, errorMessage);
	}

	public static void reportQuickPlayCreateAttempt(bool connectedToPhoton, string regionCode, float ping, bool isDefaultName, bool isTimeChallenge, int tier, float waitTime)
	{
		// This Unity call takes the wait and the connection rather than the tier. The Google
		// Analytics hits below still use the ping as their value.
		UnityAnalyticsController.Instance.reportAttemptedToCreateQuickPlay(regionCode, waitTime, connectedToPhoton, ping);

		reportGame(quickPlayCreateAttempt, connectedToPhoton, regionCode, isDefaultName, tier, Mathf.RoundToInt(ping), null, null);
	}

	public static void reportQuickPlayCreateSuccess(bool connectedToPhoton, string regionCode, float ping, bool isDefaultName, float waitTime, bool isTimeChallenge, int tier, LevelParams level)
	{
		UnityAnalyticsController.Instance.reportStartedMultiGame(regionCode, true, ping, true, tier, isTimeChallenge, false, waitTime, level.makeString());

		reportGame(quickPlayCreateSuccess, connectedToPhoton, regionCode, isDefaultName, tier, Mathf.RoundToInt(waitTime), level, null);
	}

	public static void reportQuickPlayCreateFailure(bool connectedToPhoton, string regionCode, float ping, bool isDefaultName, float waitTime, bool isTimeChallenge, int tier, string errorMessage)
	{
		UnityAnalyticsController.Instance.reportFailedToStartMultiGame(regionCode, true, ping, true, tier, isTimeChallenge, false, waitTime, errorMessage);

		reportGame(quickPlayCreateFailure, connectedToPhoton, regionCode, isDefaultName, tier, Mathf.RoundToInt(waitTime), null, errorMessage);
	}

	#endregion

	#region [ Custom games ]

	public static void reportCustomGameJoinAttempt(bool connectedToPhoton, string regionCode, float ping, bool isDefaultName, bool isPrivate, bool isTimeChallenge, int tier)
	{
		UnityAnalyticsController.Instance.reportAttemptedToJoinOrCreateGame(regionCode, false, ping, false, tier, isTimeChallenge, isPrivate);

		reportGame(customGameJoinAttempt, connectedToPhoton, regionCode, isDefaultName, tier, Mathf.RoundToInt(ping), null, null);
	}

	public static void reportCustomGameJoinSuccess(bool connectedToPhoton, string regionCode, float ping, bool isDefaultName, float waitTime, bool isTimeChallenge, int tier, bool isPrivate)
	{
		// No level is passed here, neither to Unity nor to reportGame, so a custom join success
		// has no level hit.
		UnityAnalyticsController.Instance.reportStartedMultiGame(regionCode, false, ping, false, tier, isTimeChallenge, isPrivate, waitTime);

		reportGame(customGameJoinSuccess, connectedToPhoton, regionCode, isDefaultName, tier, Mathf.RoundToInt(waitTime), null, null);
	}

	public static void reportCustomGameJoinFailure(bool connectedToPhoton, string regionCode, float ping, bool isDefaultName, float waitTime, bool isTimeChallenge, int tier, string errorMessage, bool isPrivate)
	{
		UnityAnalyticsController.Instance.reportFailedToStartMultiGame(regionCode, false, ping, false, tier, isTimeChallenge, isPrivate, waitTime, errorMessage);

		reportGame(customGameJoinFailure, connectedToPhoton, regionCode, isDefaultName, tier, Mathf.RoundToInt(waitTime), null, errorMessage);
	}

	public static void reportCustomGameCreateAttempt(bool connectedToPhoton, string regionCode, float ping, bool isDefaultName, bool isPrivate, bool isTimeChallenge, int tier, LevelParams level)
	{
		// A custom create is the only attempt that names its level. It is therefore the only
		// attempt with a level hit when the levels switch is on.
		UnityAnalyticsController.Instance.reportAttemptedToJoinOrCreateGame(regionCode, true, ping, false, tier, isTimeChallenge, isPrivate, level.makeString());

		reportGame(customGameCreateAttempt, connectedToPhoton, regionCode, isDefaultName, tier, Mathf.RoundToInt(ping), level, null);
	}

	public static void reportCustomGameCreateSuccess(bool connectedToPhoton, string regionCode, float ping, bool isDefaultName, float waitTime, bool isTimeChallenge, int tier, LevelParams level, bool isPrivate)
	{
		UnityAnalyticsController.Instance.reportStartedMultiGame(regionCode, true, ping, false, tier, isTimeChallenge, isPrivate, waitTime, level.makeString());

		reportGame(customGameCreateSuccess, connectedToPhoton, regionCode, isDefaultName, tier, Mathf.RoundToInt(waitTime), level, null);
	}

	public static void reportCustomGameCreateFailure(bool connectedToPhoton, string regionCode, float ping, bool isDefaultName, float waitTime, bool isTimeChallenge, int tier, string errorMessage, bool isPrivate)
	{
		UnityAnalyticsController.Instance.reportFailedToStartMultiGame(regionCode, true, ping, false, tier, isTimeChallenge, isPrivate, waitTime, errorMessage);

		reportGame(customGameCreateFailure, connectedToPhoton, regionCode, isDefaultName, tier, Mathf.RoundToInt(waitTime), null, errorMessage);
	}

	#endregion

	#region [ In the game ]

	/// <summary>
	/// A room this player created: success when someone joined, failure when the player left first.
	/// The value of the hit is the wait in whole seconds.
	/// </summary>
	public static void reportPlayerWait(bool someoneJoined, float waitTime, bool isFromQuickPlay, bool isTimeChallenge, bool isPrivate, int tier, string levelName, string regionCode, int avgPing)
	{
		// Unity gets the full details; the Google Analytics hits below keep only parts of them.
		UnityAnalyticsController.Instance.reportPlayerWait(someoneJoined, waitTime, isFromQuickPlay, isTimeChallenge, isPrivate, tier, levelName, regionCode, avgPing);

		if (!reportingEnabled())
			return;

		string action = someoneJoined ? "WaitForPlayersSuccess" : "WaitForPlayersFailure";
		// The label joins the source and the tier, so quick play at tier 2 gives
		// "QuickPlay_Tier_2". A wait of 12.4 seconds gives value 12.
		AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, action, (isFromQuickPlay ? "QuickPlay" : "Custom") + "_Tier_" + tier, Mathf.RoundToInt(waitTime));
		if (AnalyticsSettings.REPORT_MULTIPLAYER_LEVELS)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, action, levelName, Mathf.RoundToInt(waitTime));
		}
		if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
		{
			// Unlike the other two hits, this region hit carries the average ping, not the wait.
			AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, action, "Region_" + regionCode, avgPing);
		}
	}

	/// <summary>
	/// The value of the hit is the time spent in the level in whole seconds.
	/// </summary>
	public static void reportLeaveMultiplayerGame(string regionCode, float avgPing, float timeFromLevelLaunched, bool createdGame, bool isFromQuickPlay, bool isTimeChallenge, bool hasSomeoneJoined, int numberOfPlayersIncludingSelf)
	{
		UnityAnalyticsController.Instance.reportLeaveMultiplayerGame(regionCode, avgPing, timeFromLevelLaunched, createdGame, isFromQuickPlay, isTimeChallenge, hasSomeoneJoined, numberOfPlayersIncludingSelf);

		if (!reportingEnabled())
			return;

		// The label tells how the game was reached and who made the room, for example
		// "Custom_Joined".
		AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, "LeftGame", (isFromQuickPlay ? "QuickPlay" : "Custom") + (createdGame ? "_Created" : "_Joined"), Mathf.RoundToInt(timeFromLevelLaunched));
		if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, "LeftGame", "Players_" + numberOfPlayersIncludingSelf, Mathf.RoundToInt(timeFromLevelLaunched));
		}
		if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
		{
			// This region hit takes the average ping, rounded, not the time spent in the level.
			AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, "LeftGame", "Region_" + regionCode, Mathf.RoundToInt(avgPing));
		}
	}

	public static void reportKickedForPing(float ping, string regionCode, float avgPing)
	{
		UnityAnalyticsController.Instance.reportKickedForPing(regionCode, ping, avgPing);

		// reportKick also checks REPORT_PHOTON, so kick hits need that switch besides the
		// multiplayer ones. Unity Analytics is told either way.
		reportKick("KickedForPing", regionCode, avgPing);
	}

	/// <summary>
	/// Unity Analytics has no idle kick event, so only the hits are sent; their value is the time
	/// spent in the level in whole seconds.
	/// </summary>
	public static void reportKickedForIdle(float ping, string regionCode, float avgPing, float timeFromLevelStart)
	{
		if (!reportingEnabled() || !AnalyticsSettings.REPORT_PHOTON)
			return;

		// Labelled with the current scene, the same way reportKick labels the other kicks.
		AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, "KickedForIdle", Application.loadedLevelName, Mathf.RoundToInt(timeFromLevelStart));
		if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, "KickedForIdle", "Region_" + regionCode, Mathf.RoundToInt(avgPing));
		}
	}

	public static void reportKickedOnPause(float ping, string regionCode, float avgPing)
	{
		// The first argument is true for a kick on pause and false for one on disconnect; both
		// kicks share this Unity call.
		UnityAnalyticsController.Instance.reportKicked(true, regionCode, ping, avgPing);

		reportKick("KickedOnPause", regionCode, avgPing);
	}

	public static void reportKickedOnDisconnect(float ping, string regionCode, float avgPing)
	{
		UnityAnalyticsController.Instance.reportKicked(false, regionCode, ping, avgPing);

		reportKick("KickedOnDisconnect", regionCode, avgPing);
	}

	#endregion

	#region [ Helpers ]

	private static bool reportingEnabled()
	{
		// Both the master switch and the multiplayer switch must be on. Every Google Analytics hit
		// in this class goes through this check.
		return AnalyticsSettings.REPORTING_ENABLED && AnalyticsSettings.REPORT_MULTIPLAYER;
	}

	/// <summary>
	/// One hit labelled with the scene; the first time also a "First" hit whose value is the play
	/// time in whole seconds.
	/// </summary>
	private static void reportClick(string action, bool isFirstTime)
	{
		if (isFirstTime)
		{
			// The "First" hit is sent before the plain one. Its value is the play time floored to
			// whole seconds, so 125.9 gives 125.
			AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, action + "First", Application.loadedLevelName, Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed()));
		}
		// Sent on every click, first or not, so the totals include first clicks.
		AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, action, Application.loadedLevelName, 1);
	}

	/// <summary>
	/// The hits of one attempt or outcome: the tier with the given value (the ping for an attempt,
	/// the wait in seconds for an outcome), then as the switches allow the connection and the kind
	/// of name, the region, the level and the error.
	/// </summary>
	private static void reportGame(string action, bool connectedToPhoton, string regionCode, bool isDefaultName, int tier, int value, LevelParams level, string errorMessage)
	{
		if (!reportingEnabled())
			return;

		// For example, a quick play join attempt at tier 2 with ping 87.6 first sends "Tier_2"
		// with value 88. With details on, it then sends "Connected" and "OwnName" with value 1
		// each. With regions on, it sends "Region_" plus the code, again with value 88.
		AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, action, "Tier_" + tier, value);

		if (AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, action, connectedToPhoton ? "Connected" : "NotConnected", 1);
			AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, action, isDefaultName ? "DefaultName" : "OwnName", 1);
		}
		if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, action, "Region_" + regionCode, value);
		}
		// The level and error hits are skipped when the caller passes null, whatever the switches
		// say.
		if (level != null && AnalyticsSettings.REPORT_MULTIPLAYER_LEVELS)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, action, level.makeString(), value);
		}
		if (errorMessage != null && AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, action, errorMessage, 1);
		}
	}

	private static void reportKick(string action, string regionCode, float avgPing)
	{
		if (!reportingEnabled() || !AnalyticsSettings.REPORT_PHOTON)
			return;

		// Both kick hits carry the average ping rounded, so 140.3 gives 140.
		AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, action, Application.loadedLevelName, Mathf.RoundToInt(avgPing));
		if (AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(multiplayerTag, action, "Region_" + regionCode, Mathf.RoundToInt(avgPing));
		}
	}

	#endregion
}
