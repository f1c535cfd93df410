using UnityEngine;

/// <summary>
/// Each level has its own score leaderboard, named after the level's prefs string: House 2, part 1
/// gives "leaderboard_House_2_1".
/// </summary>
public static class LeaderboardIDMaker {

	private const string leaderboardPrefix = "leaderboard_";

	public static string getLeaderboardIdForLevel(LevelParams level)
	{
		return leaderboardPrefix + level.makeString();
	}
}
