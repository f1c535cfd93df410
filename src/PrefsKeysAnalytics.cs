using UnityEngine;

/// <summary>
/// Analytics consent flags and event counters. Every consent flag has two separate stores: the
/// bool argument picks the Unity Analytics one (true) or the Google Analytics one (false), so each
/// can be granted on its own. Flags are stored as 1 or 0 and read as false until granted.
/// Event counters count how many times an event was reported, so a result of 1 after adding one
/// means the first time.
/// </summary>
public static class PrefsKeysAnalytics {

	private const string keyBase = "analytics_";
	private const string unityStore = "unity_";

	private const string behaviourReportingEnabled = "behaviourReportingEnabled";
	private const string gameflowReportingEnabled = "gameflowReportingEnabled";
	private const string sceneReportingEnabled = "sceneReportingEnabled";
	private const string socialReportingEnabled = "socialReportingEnabled";
	private const string starsReportingEnabled = "starsReportingEnabled";
	private const string starsReportingEnabledV2 = "starsReportingEnabledV2";
	private const string leaderboardsReportingEnabled = "leaderboardsReportingEnabled";
	private const string firstInapsReportingEnabled = "firstInapsReportingEnabled";
	private const string timeMilestoneReportingEnabled = "timeMilestoneReportingEnabled";

	private const string eventsReported = "eventsReported_";

	/// <summary>
	/// For the scene flag the keys are "analytics_sceneReportingEnabled" and
	/// "analytics_unity_sceneReportingEnabled".
	/// </summary>
	private static string makeKey(string name, bool unity)
	{
		return keyBase + (unity ? unityStore : string.Empty) + name;
	}

	private static bool getFlag(string name, bool unity)
	{
		return SimpleCrypt.GetInt(makeKey(name, unity), 0) == 1;
	}

	private static void setFlag(string name, bool enabled, bool unity)
	{
		SimpleCrypt.SetInt(makeKey(name, unity), enabled ? 1 : 0);
	}

	public static bool GetBehaviourReportingEnabled(bool unity)
	{
		return getFlag(behaviourReportingEnabled, unity);
	}

	public static void SetBehaviourReportingEnabled(bool enabled, bool unity)
	{
		setFlag(behaviourReportingEnabled, enabled, unity);
	}

	public static bool GetGameflowReportingEnabled(bool unity)
	{
		return getFlag(gameflowReportingEnabled, unity);
	}

	public static void SetGameflowReportingEnabled(bool enabled, bool unity)
	{
		setFlag(gameflowReportingEnabled, enabled, unity);
	}

	public static bool GetSceneReportingEnabled(bool unity)
	{
		return getFlag(sceneReportingEnabled, unity);
	}

	public static void SetSceneReportingEnabled(bool enabled, bool unity)
	{
		setFlag(sceneReportingEnabled, enabled, unity);
	}

	public static bool GetSocialReportingEnabled(bool unity)
	{
		return getFlag(socialReportingEnabled, unity);
	}

	public static void SetSocialReportingEnabled(bool enabled, bool unity)
	{
		setFlag(socialReportingEnabled, enabled, unity);
	}

	public static bool GetStarsReportingEnabled(bool unity)
	{
		return getFlag(starsReportingEnabled, unity);
	}

	public static void SetStarsReportingEnabled(bool enabled, bool unity)
	{
		setFlag(starsReportingEnabled, enabled, unity);
	}

	public static bool GetStarsReportingEnabledV2(bool unity)
	{
		return getFlag(starsReportingEnabledV2, unity);
	}

	public static void SetStarsReportingEnabledV2(bool enabled, bool unity)
	{
		setFlag(starsReportingEnabledV2, enabled, unity);
	}

	public static bool GetLeaderboardsReportingEnabled(bool unity)
	{
		return getFlag(leaderboardsReportingEnabled, unity);
	}

	public static void SetLeaderboardsReportingEnabled(bool enabled, bool unity)
	{
		setFlag(leaderboardsReportingEnabled, enabled, unity);
	}

	public static bool GetFirstInapsReportingEnabled(bool unity)
	{
		return getFlag(firstInapsReportingEnabled, unity);
	}

	public static void SetFirstInapsReportingEnabled(bool enabled, bool unity)
	{
		setFlag(firstInapsReportingEnabled, enabled, unity);
	}

	/// <summary>
	/// The getter's name is misspelled as the callers use it; it reads the flag the setter below
	/// writes.
	/// </summary>
	public static bool GetTimeMilestioneReportingEnabled(bool unity)
	{
		return getFlag(timeMilestoneReportingEnabled, unity);
	}

	public static void SetTimeMilestoneReportingEnabled(bool enabled, bool unity)
	{
		setFlag(timeMilestoneReportingEnabled, enabled, unity);
	}

	/// <summary>
	/// How many times the event was counted in the Google Analytics store; 0 when never.
	/// </summary>
	public static int getEventsReported(string eventName)
	{
		return SimpleCrypt.GetInt(makeKey(eventsReported + eventName, false), 0);
	}

	/// <summary>
	/// Adds value to the event's counter and returns the new count: a counter at 0 given 3 returns
	/// 3, so a result equal to value means the event was counted for the first time. The bool picks
	/// the store as for the consent flags.
	/// </summary>
	public static int addEventsReported(string eventName, int value = 1, bool unity = false)
	{
		string key = makeKey(eventsReported + eventName, unity);

		int count = SimpleCrypt.GetInt(key, 0) + value;

		SimpleCrypt.SetInt(key, count);

		return count;
	}
}
