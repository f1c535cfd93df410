/*
 * Serializable containers for a level: LevelData holds its configuration (scene, point thresholds
 * for gold and stars, gem rewards, reward list, multiplayer stats), and LevelPrefs holds its
 * persisted progress, which LevelStatsManager changes and mirrors into PrefsKeys.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelData{		
	public string displayName;
	public string sceneName;

	public int gold;
	public int gems;

	public int pointsStartGivingGold, pointsForOneGold;
	public int pointsOneStar, pointsTwoStar, pointsThreeStar;

	public bool goldInsteadGemsForStars;
	public int gemsOneStar, gemsTwoStar, gemsThreeStar;

	public bool unlockedByDefault = false;

	[SerializeField]	public LevelParams levelParams;
	[SerializeField]	public LevelPrefs levelPrefs;

	public List<RewardData> rewards;

	public MultiplayerLevelStats multiplayerParams;

	/// <summary>
	/// Defaults to 1 when the serialized data does not set it.
	/// </summary>
	public float pointMultiplier = 1;
}

[System.Serializable]
public class LevelPrefs{
	#region fields
	public bool initialized;
	public bool unlocked;
	public bool purchased;
	public bool played;
	/// <summary>
	/// LevelStatsManager stores this in seconds counted from DateTime ticks.
	/// </summary>
	public long lastPlayedTime;
	public int record;
	public int stars;
	public int timesPlayed;
	public float totalTime;
	public int timeChallengesStarted, timeChallengesFinished;
	public int lastNewStarAchievedTCFinished;
	public int roundsStartedMultiplayer, roundsFinishedMultiplayer, roundsWonMultiplayer, gamesStartedMultiplayer;
	public int totalPointsCollected;
	#endregion fields
}
