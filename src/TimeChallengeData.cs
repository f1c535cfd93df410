using UnityEngine;

/// <summary>
/// Result of a finished time challenge: the score and stars, the level's record and stars before
/// it, whether the record was beaten, and the gold and gems earned for the stars.
/// </summary>
public class TimeChallengeData {

	public int score;
	public int starsReceived;
	public bool recordAchieved;

	public int previousRecord;
	public int previousStarsReceived;

	public int goldReceivedForStars;
	public int gemsReceived1Star;
	public int gemsReceived2Star;
	public int gemsReceived3Star;
}
