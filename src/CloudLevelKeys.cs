/*
 * Names the JSON fields of one level entry, which CloudEntity uses both when writing levels and
 * when reading them back. levelType, levelNumber and levelPartNumber identify the level; the other
 * fields are its stored progress. Changing a value stops previously saved data from matching. The
 * fields are static but not readonly, so any code can reassign them.
 */
using UnityEngine;

public class CloudLevelKeys : MonoBehaviour
{
    public static string initialized = "initialized";
    public static string unlocked = "unlocked";
    public static string purchased = "purchased";
    public static string played = "played";
    public static string lastPlayedTime = "lastPlayedTime";
    public static string record = "record";
    public static string stars = "stars";
    public static string timesPlayed = "timesPlayed";
    public static string totalTime = "totalTime";
    public static string timeChallengesStarted = "timeChallengesStarted";
    public static string timeChallengesFinished = "timeChallengesFinished";
    public static string lastNewStarAchievedTCFinished = "lastNewStarAchievedTCFinished";
    public static string levelType = "levelType";
    public static string levelNumber = "levelNumber";
    public static string levelPartNumber = "levelPartNumber";    

    public static string roundsStartedMultiplayer = "roundsStartedMultiplayer";
    public static string roundsFinishedMultiplayer = "roundsFinishedMultiplayer";
    public static string roundsWonMultiplayer = "roundsWonMultiplayer";
    public static string gamesStartedMultiplayer = "gamesStartedMultiplayer";
    public static string totalPointsCollected = "totalPointsCollected";
}
