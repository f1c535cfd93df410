/*
 * Turns multiplayer menu clicks, matchmaking results, level and round events, and kicks into
 * analytics reports and saved counters. Each public method writes a tagged debug line through Log,
 * then passes selected arguments to MultiplayerAnalyticsController, adding two values it works out
 * itself: whether the player name is a default one (isDefaultName) and the player's tier
 * (getTier). Several methods read a one-shot flag from PrefsKeysMultiplayer before setting it, so
 * only the first call after the flag is stored as false reports "first time" as true. The level
 * and round methods also raise counters on the active level's levelPrefs and save them through
 * PrefsKeys, and the round methods drive LevelStatsManager timing and MissionController checks.
 */
using UnityEngine;

public static class MultiplayerPrefsAndReporting
{
	/// <summary>
	/// When false, Log returns at once; the analytics reports and prefs writes in every method
	/// still run.
	/// </summary>
	private static bool logsEnabled = true;

	/// <summary>
	/// Rich-text colour name used by Log to wrap its output; setting it to an empty string turns
	/// the wrapping off.
	/// </summary>
	private static string color = "lime";

	public static void singleplayerClicked()
	{
		Log("singleplayerClicked");
		// Example: a last version of 1500 and a current version of 2100 gives true. A last version
		// of 0 gives false. A last version of 2050 with a current version of 2100 also gives
		// false, because the last version must be below 2000. The current version must also be
		// strictly greater than the last one.
		bool isReturnSession = PrefsKeysMain.getLastVersion(1000) > 0 && PrefsKeysMain.getLastVersion(1000) < 2000 && PrefsKeysMain.getCurrentVersion(1000) >= 2000 && PrefsKeysMain.getCurrentVersion(1000) > PrefsKeysMain.getLastVersion(1000);
		// The second argument is true only while the multiplayer-option flag is unset, so it must
		// be read before the flag is set on the next line.
		MultiplayerAnalyticsController.reportMultiOrSingleClicked(false, !PrefsKeysMultiplayer.getMultiplayerOptionPresented(), PrefsKeysMain.getFirstLaunch(), isReturnSession);
		// singleplayerClicked and multiplayerClicked share this flag, so only the first click on
		// either button is reported as the first one.
		PrefsKeysMultiplayer.setMultiplayerOptionPresented(true);
	}

	public static void multiplayerClicked()
	{
		Log("multiplayerClicked");
		bool isReturnSession = PrefsKeysMain.getLastVersion(1000) > 0 && PrefsKeysMain.getLastVersion(1000) < 2000 && PrefsKeysMain.getCurrentVersion(1000) >= 2000 && PrefsKeysMain.getCurrentVersion(1000) > PrefsKeysMain.getLastVersion(1000);
		// Same report as singleplayerClicked, but with true as the first argument to mark the
		// multiplayer choice.
		MultiplayerAnalyticsController.reportMultiOrSingleClicked(true, !PrefsKeysMultiplayer.getMultiplayerOptionPresented(), PrefsKeysMain.getFirstLaunch(), isReturnSession);
		PrefsKeysMultiplayer.setMultiplayerOptionPresented(true);
	}

	public static void multiplayerSelectSceneOpened(bool connectedToPhoton, string regionCode, float ping)
	{
		Log("multiplayerSelectSceneOpened isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping);
		// The scene-opened event is reported only while its stored flag is false; the connection,
		// region and ping arguments only reach the log line.
		if (!PrefsKeysMultiplayer.getMultiplayerSceneOpened())
		{
			MultiplayerAnalyticsController.reportMultiplayerSceneOpened();
			PrefsKeysMultiplayer.setMultiplayerSceneOpened(true);
		}
	}

	public static void quickPlayClicked(bool connectedToPhoton, string regionCode, float ping, string playerName)
	{
		Log("quickPlayClicked isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + string.Empty);
		// The attempted-to-play flag is shared with joinCustomGameClicked and
		// createCustomGameClicked, so whichever of the three runs first reports the first attempt.
		MultiplayerAnalyticsController.reportQuickPlayButtonClicked(!PrefsKeysMultiplayer.getAttemptedToPlayMultiplayer());
		PrefsKeysMultiplayer.setAttemptedToPlayMultiplayer(true);
	}

	public static void quickPlayClicked_error(bool connectedToPhoton, string regionCode, float ping, string playerName, string errorMessage, int errorCode = 0)
	{
		Log("quickPlayClicked_error isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + string.Empty);
		// Only the connection state and the region reach this report.
		MultiplayerAnalyticsController.reportQuickPlayError(connectedToPhoton, regionCode);
	}

	public static void quickPlayClicked_tryToJoinRoom(bool connectedToPhoton, string regionCode, float ping, string playerName)
	{
		Log("quickPlayClicked_tryToJoinRoom isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + string.Empty);
		// isDefaultName and getTier are evaluated at call time, so a name or tier change between
		// attempt and result shows up in the later report.
		MultiplayerAnalyticsController.reportQuickPlayJoinAttempt(connectedToPhoton, regionCode, ping, isDefaultName(playerName), true, getTier());
	}

	public static void quickPlayClicked_OnJoinRoomSuccess(bool connectedToPhoton, string regionCode, float ping, string playerName, float waitTime, int numberOfPlayers, LevelParams level)
	{
		Log("quickPlayClicked_OnJoinRoomSuccess isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "waitTime: " + waitTime);
		// Only the success report carries the level and the player count; the attempt and failure
		// reports do not.
		MultiplayerAnalyticsController.reportQuickPlayJoinSuccess(connectedToPhoton, regionCode, ping, isDefaultName(playerName), waitTime, true, getTier(), level, numberOfPlayers);
	}

	public static void quickPlayClicked_OnJoinRoomFailed(bool connectedToPhoton, string regionCode, float ping, string playerName, float waitTime, string errorMessage, int errorCode = 0)
	{
		Log("quickPlayClicked_OnJoinRoomFailed isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "waitTime: " + waitTime);
		MultiplayerAnalyticsController.reportQuickPlayJoinFailure(connectedToPhoton, regionCode, ping, isDefaultName(playerName), waitTime, true, getTier(), errorMessage);
	}

	public static void quickPlayClicked_tryToCreateRoom(bool connectedToPhoton, string regionCode, float ping, string playerName, float waitTime, LevelParams level, bool isTimeChallenge)
	{
		Log("quickPlayClicked_tryToCreateRoom isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "waitTime: " + waitTime);
		// The create attempt carries the time already spent waiting, for example after a failed
		// join.
		MultiplayerAnalyticsController.reportQuickPlayCreateAttempt(connectedToPhoton, regionCode, ping, isDefaultName(playerName), true, getTier(), waitTime);
	}

	public static void quickPlayClicked_OnCreateRoomSuccess(bool connectedToPhoton, string regionCode, float ping, string playerName, float waitTime, LevelParams level, bool isTimeChallenge)
	{
		Log("quickPlayClicked_OnCreateRoomSuccess isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "waitTime: " + waitTime);
		MultiplayerAnalyticsController.reportQuickPlayCreateSuccess(connectedToPhoton, regionCode, ping, isDefaultName(playerName), waitTime, true, getTier(), level);
	}

	public static void quickPlayClicked_OnCreateRoomFailed(bool connectedToPhoton, string regionCode, float ping, string playerName, float waitTime, LevelParams level, bool isTimeChallenge, string errorMessage, int errorCode = 0)
	{
		Log("quickPlayClicked_OnCreateRoomFailed isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "waitTime: " + waitTime);
		MultiplayerAnalyticsController.reportQuickPlayCreateFailure(connectedToPhoton, regionCode, ping, isDefaultName(playerName), waitTime, true, getTier(), errorMessage);
	}

	public static void menuJoinCustomGameClicked(bool connectedToPhoton, string regionCode, float ping, string playerName)
	{
		Log("menuJoinCustomGameClicked isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + string.Empty);
		// Reads the attempted flag without setting it, so opening the join menu alone leaves the
		// first real join or create click counted as the first attempt.
		MultiplayerAnalyticsController.reportJoinCustomClicked(!PrefsKeysMultiplayer.getAttemptedToPlayMultiplayer());
	}

	public static void joinCustomGameClicked(bool connectedToPhoton, string regionCode, float ping, string playerName, string roomName)
	{
		Log("joinCustomGameClicked isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + string.Empty);
		// The click is reported with the first-attempt value before the flag is set on the next
		// line; the join attempt report follows.
		MultiplayerAnalyticsController.reportJoinCustomJoinClicked(!PrefsKeysMultiplayer.getAttemptedToPlayMultiplayer());
		PrefsKeysMultiplayer.setAttemptedToPlayMultiplayer(true);
		// Custom joins pass false for the two flags that createCustomGameClicked fills from
		// isPrivate and isTimeChallenge.
		MultiplayerAnalyticsController.reportCustomGameJoinAttempt(connectedToPhoton, regionCode, ping, isDefaultName(playerName), false, false, getTier());
	}

	public static void joinCustomGame_invalidRoomName(bool connectedToPhoton, string regionCode, float ping, string playerName, string roomName)
	{
		Log("joinCustomGame_invalidRoomName isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + string.Empty);
		// The first argument is false for an invalid name when joining;
		// createCustomGame_invalidRoomName passes true.
		MultiplayerAnalyticsController.reportInvalidRoomName(false, roomName);
	}

	public static void menuCreateCustomGameClicked(bool connectedToPhoton, string regionCode, float ping, string playerName)
	{
		Log("menuCreateCustomGameClicked isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + string.Empty);
		// Like the join menu, this only reads the attempted flag and leaves it unchanged.
		MultiplayerAnalyticsController.reportCreateCustomClicked(!PrefsKeysMultiplayer.getAttemptedToPlayMultiplayer());
	}

	public static void createCustomGameClicked(bool connectedToPhoton, string regionCode, float ping, string playerName, bool isTimeChallenge, bool isPrivate, LevelParams level, string roomName)
	{
		Log("createCustomGameClicked isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + string.Empty);
		MultiplayerAnalyticsController.reportCreateCustomCreateClicked(!PrefsKeysMultiplayer.getAttemptedToPlayMultiplayer());
		PrefsKeysMultiplayer.setAttemptedToPlayMultiplayer(true);
		// Unlike the join path, the create attempt passes the real isPrivate and isTimeChallenge
		// values and the chosen level.
		MultiplayerAnalyticsController.reportCustomGameCreateAttempt(connectedToPhoton, regionCode, ping, isDefaultName(playerName), isPrivate, isTimeChallenge, getTier(), level);
	}

	public static void createCustomGame_invalidRoomName(bool connectedToPhoton, string regionCode, float ping, string playerName, bool isTimeChallenge, bool isPrivate, LevelParams level, string roomName)
	{
		Log("createCustomGame_invalidRoomName isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + string.Empty);
		MultiplayerAnalyticsController.reportInvalidRoomName(true, roomName);
	}

	public static void joinCustomGame_success(bool connectedToPhoton, string regionCode, float ping, string playerName, string roomName, float waitTime)
	{
		Log("joinCustomGame_success isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "waitTime: " + waitTime);
		// The custom-game success and failure reports pass false where the quick-play reports pass
		// true.
		MultiplayerAnalyticsController.reportCustomGameJoinSuccess(connectedToPhoton, regionCode, ping, isDefaultName(playerName), waitTime, false, getTier(), false);
	}

	public static void joinCustomGame_error(bool connectedToPhoton, string regionCode, float ping, string playerName, string roomName, float waitTime, string errorMessage, int errorCode = 0)
	{
		Log("joinCustomGame_error isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "waitTime: " + waitTime);
		MultiplayerAnalyticsController.reportCustomGameJoinFailure(connectedToPhoton, regionCode, ping, isDefaultName(playerName), waitTime, false, getTier(), errorMessage, false);
	}

	public static void createCustomGame_success(bool connectedToPhoton, string regionCode, float ping, string playerName, string roomName, float waitTime, LevelParams level)
	{
		Log("createCustomGame_success isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "waitTime: " + waitTime);
		MultiplayerAnalyticsController.reportCustomGameCreateSuccess(connectedToPhoton, regionCode, ping, isDefaultName(playerName), waitTime, false, getTier(), level, false);
	}

	public static void createCustomGame_error(bool connectedToPhoton, string regionCode, float ping, string playerName, string roomName, float waitTime, string errorMessage, int errorCode = 0)
	{
		Log("createCustomGame_error isConnected: " + connectedToPhoton + " region:" + regionCode + "ping: " + ping + " playerName" + playerName + "waitTime: " + waitTime);
		MultiplayerAnalyticsController.reportCustomGameCreateFailure(connectedToPhoton, regionCode, ping, isDefaultName(playerName), waitTime, false, getTier(), errorMessage, false);
	}

	public static void multiplayerLevelLoaded(string regionCode, float ping, float waitTime, LevelParams level, bool isFromQuickPlay, bool createdRoom, bool isPrivate, bool isTimeChallenge, int numberOfPlayers)
	{
		// level.makeString() is called with no null check, so a null level throws here before any
		// prefs are written.
		Log("multiplayerLevelLoaded region:" + regionCode + "ping: " + ping + "waitTime: " + waitTime + "Level: " + level.makeString() + "quickPlay: " + isFromQuickPlay + " created: " + createdRoom + " numberOfPlayers: " + numberOfPlayers);
		PrefsKeysMultiplayer.setMultiplayerPlayed(true);
		// Marks play with others unless this player created the room and is still alone. Example:
		// created with 1 player gives no mark; created with 3 players gives a mark; a joined room
		// always gives a mark.
		if (!createdRoom || numberOfPlayers > 1)
		{
			PrefsKeysMultiplayer.setMultiplayerPlayedWithOthers(true);
		}
		// The global games counter rises by one, then the per-level counter is raised and saved.
		PrefsKeysMultiplayer.addMultiplayerGamesStarted(1);
		// The in-memory counter is raised first and the new value then saved, so the saved value
		// matches levelPrefs. Both lines use the active level from Levels.Instance, not the level
		// argument.
		Levels.Instance.getActiveLevelData().levelPrefs.gamesStartedMultiplayer++;
		PrefsKeys.setLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.MultiGamesStarted, Levels.Instance.getActiveLevelData().levelPrefs.gamesStartedMultiplayer);
	}

	public static void multiplayerLevelExit(string regionCode, float avgPing, float timeFromLevelLaunched, LevelParams level, bool isFromQuickPlay, bool createdRoom, bool isPrivate, bool isTimeChallenge, bool hasSomeoneJoied, int numberOfPlayersIncludingSelf)
	{
		Log("multiplayerLevelExit region:" + regionCode + "avgping: " + avgPing + "timeInLevel: " + timeFromLevelLaunched + "Level: " + level.makeString() + "quickPlay: " + isFromQuickPlay + " created: " + createdRoom + " numberOfPlayers: " + numberOfPlayersIncludingSelf);
		// A creator leaving before anyone joined gets a wait report with false;
		// firstPersonJoinedRoomCreatedByMe sends the matching report with true.
		if (createdRoom && !hasSomeoneJoied)
		{
			// The average ping is rounded to a whole number for this report, for example 42.6
			// becomes 43; the leave report below gets the raw float.
			MultiplayerAnalyticsController.reportPlayerWait(false, timeFromLevelLaunched, isFromQuickPlay, isTimeChallenge, isPrivate, getTier(), level.makeString(), regionCode, Mathf.RoundToInt(avgPing));
		}
		// Sent on every exit, whether or not the wait report above was sent.
		MultiplayerAnalyticsController.reportLeaveMultiplayerGame(regionCode, avgPing, timeFromLevelLaunched, createdRoom, isFromQuickPlay, isTimeChallenge, hasSomeoneJoied, numberOfPlayersIncludingSelf);
	}

	public static void firstPersonJoinedRoomCreatedByMe(string regionCode, float avgPing, float timeFromLevelLaunched, LevelParams level, bool isFromQuickPlay, bool isPrivate, bool isTimeChallenge)
	{
		Log("firstPersonJoinedRoomCreatedByMe region:" + regionCode + "avgPing: " + avgPing + "timeInLevel: " + timeFromLevelLaunched + "Level: " + level.makeString() + "quickPlay: " + isFromQuickPlay);
		// Sets the same played-with-others flag that multiplayerLevelLoaded sets for joiners and
		// for rooms with more than one player.
		PrefsKeysMultiplayer.setMultiplayerPlayedWithOthers(true);
		MultiplayerAnalyticsController.reportPlayerWait(true, timeFromLevelLaunched, isFromQuickPlay, isTimeChallenge, isPrivate, getTier(), level.makeString(), regionCode, Mathf.RoundToInt(avgPing));
	}

	public static void roundStarted(int numberOfPlayers, LevelParams level)
	{
		Log("roundStarted numberOfPlayers:" + numberOfPlayers + " Level: " + level.makeString());
		// Raises the global rounds-started counter, then the per-level counter in the same
		// raise-then-save order as multiplayerLevelLoaded.
		PrefsKeysMultiplayer.addMultiplayerRoundsStarted(1);
		Levels.Instance.getActiveLevelData().levelPrefs.roundsStartedMultiplayer++;
		PrefsKeys.setLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.MultiRoundsStarted, Levels.Instance.getActiveLevelData().levelPrefs.roundsStartedMultiplayer);
		// Stopping and saving before starting closes any running timing span, so each round starts
		// a fresh count.
		LevelStatsManager.Instance.stopCountingTimeAndSave();
		LevelStatsManager.Instance.startCountingTime();
	}

	public static void roundCompleted(int numberOfPlayers, LevelParams level, bool hasWon)
	{
		Log("roundCompleted numberOfPlayers:" + numberOfPlayers + " Level: " + level.makeString() + " hasWon: " + hasWon);
		// The global completed and won counters are updated before level stats timing stops.
		PrefsKeysMultiplayer.addMultiplayerRoundsCompleted(1);
		if (hasWon)
		{
			PrefsKeysMultiplayer.addMultiplayerRoundsWon(1);
		}
		// Timing stops here and is not restarted in this method; roundStarted starts it again.
		LevelStatsManager.Instance.stopCountingTimeAndSave();
		Levels.Instance.getActiveLevelData().levelPrefs.roundsFinishedMultiplayer++;
		PrefsKeys.setLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.MultiRoundsFinished, Levels.Instance.getActiveLevelData().levelPrefs.roundsFinishedMultiplayer);
		// The rounds mission check runs after the per-level finished counter has been raised and
		// saved.
		MissionController.Instance.checkActiveMissionsProgressWithType(Mission.Type.PlayMultiRounds);
		if (hasWon)
		{
			Levels.Instance.getActiveLevelData().levelPrefs.roundsWonMultiplayer++;
			PrefsKeys.setLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.MultiRoundsWon, Levels.Instance.getActiveLevelData().levelPrefs.roundsWonMultiplayer);
			// A win passes 1 to the streak method and a loss passes 0; the WinInARow check runs
			// only after the streak update.
			PrefsKeysMultiplayer.addOrResetGamesWonInTheRow(1);
			MissionController.Instance.checkActiveMissionsProgressWithType(Mission.Type.WinMultiRounds);
			MissionController.Instance.checkActiveMissionsProgressWithType(Mission.Type.WinInARow);
		}
		else
		{
			// A loss also calls resetWonInTheRow on MissionController besides the prefs streak
			// update.
			PrefsKeysMultiplayer.addOrResetGamesWonInTheRow(0);
			MissionController.Instance.resetWonInTheRow();
		}
	}

	private static void Log(string key)
	{
		if (!logsEnabled)
		{
			return;
		}
		// Adds the class name in front of the event key, so every line from this class shares one
		// searchable prefix.
		string text = "MultiplayerPrefsAndReporting." + key;
		if (color != string.Empty)
		{
			// Example: with "lime" the output becomes
			// <color='lime'>MultiplayerPrefsAndReporting.roundStarted ...</color>, which the Unity
			// console shows in colour.
			text = "<color='" + color + "'>" + text + "</color>";
		}
		Debug.Log(text);
	}

	/// <summary>
	/// Returns the tier's number.
	/// </summary>
	private static int getTier()
	{
		// The tier is cast to int here, and this int is what every analytics call receives as its
		// tier argument.
		return (int)PlayerTierManager.getTierForPlayer();
	}

	private static bool isDefaultName(string playerName)
	{
		// Only an exact match with "player" or "Player" counts; "PLAYER", "player " and null all
		// give false, and null does not throw.
		return (playerName == "player" || playerName == "Player") ? true : false;
	}

	public static void multiplayerTutorialYesClicked()
	{
		// The tutorial choices write no log line and no prefs; they only forward true or false.
		MultiplayerAnalyticsController.reportMultiplayerTutorialClicked(true);
	}

	public static void multiplayerTutorialNoClicked()
	{
		MultiplayerAnalyticsController.reportMultiplayerTutorialClicked(false);
	}

	public static void kickedForPing(float ping, string region, float avgPings)
	{
		Log("kickedForPing ping: " + ping + " region: " + region + " avgPings: " + avgPings);
		// Each kick method logs the current ping, region and average ping, then forwards them
		// unchanged to its own report.
		MultiplayerAnalyticsController.reportKickedForPing(ping, region, avgPings);
	}

	public static void kickedForIdle(float ping, string region, float avgPings, float timeFromLevelStart)
	{
		Log("kickedForIdle ping: " + ping + " region: " + region + " avgPings: " + avgPings);
		// timeFromLevelStart is included in the idle-kick report but not in the log line.
		MultiplayerAnalyticsController.reportKickedForIdle(ping, region, avgPings, timeFromLevelStart);
	}

	public static void kickedOnPause(float ping, string region, float avgPings)
	{
		Log("kickedOnPause ping: " + ping + " region: " + region + " avgPings: " + avgPings);
		MultiplayerAnalyticsController.reportKickedOnPause(ping, region, avgPings);
	}

	public static void kickedOnDisconnect(float ping, string region, float avgPings)
	{
		Log("kickedOnDisconnect ping: " + ping + " region: " + region + " avgPings: " + avgPings);
		MultiplayerAnalyticsController.reportKickedOnDisconnect(ping, region, avgPings);
	}
}
