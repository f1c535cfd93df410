using UnityEngine;

/// <summary>
/// The score of the current run. Points come in scaled by the level's and the global point
/// multipliers and are shown on the HUD. They count towards the player's lifetime totals at once
/// in free play and multiplayer; a time challenge's points count when it is saved (at its end, or
/// when the player leaves it). The time challenge's result (TimeChallengeData) is built here.
/// </summary>
public class PointController : MonoBehaviour {

	static PointController instance;

	public GameGUIController guiController;

	int points;
	TimeChallengeData activeTimeChallenge;

	/// <summary>
	/// Finds the scene's PointController or creates one; it belongs to the scene.
	/// </summary>
	public static PointController Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<PointController>();
				if (instance == null) {
					GameObject go = new GameObject("PointController");
					instance = go.AddComponent<PointController>();
				}
			}
			return instance;
		}
	}

	void Awake()
	{
		if (guiController == null) {
			guiController = FindObjectOfType<GameGUIController>();
		}
	}

	public int Points {
		get {
			return points;
		}
		set {
			points = value;
		}
	}

	/// <summary>
	/// For example, 10 points in a level with multiplier 1.5 give 15.
	/// </summary>
	int scale(int pts)
	{
		return Mathf.RoundToInt(pts * Levels.Instance.getActiveLevelData().pointMultiplier * ConfigData.GLOBAL_POINTS_MULTIPLIER);
	}

	/// <summary>
	/// A time challenge keeps its points until it is saved.
	/// </summary>
	void countInTotals(int pts)
	{
		if (GameState.MultiplayerMode) {
			GeneralStatsCounter.Instance.addTotalPointsMultiplayer(pts);
		} else if (!GameState.Instance.timeChallenge) {
			GeneralStatsCounter.Instance.addTotalPointsFreePlay(pts);
		}
	}

	public void addPoints(int pts, string label)
	{
		addPoints(pts, label, Color.white);
	}

	/// <summary>
	/// An empty label adds the points without the "name +points" label.
	/// </summary>
	public void addPoints(int pts, string label, Color color)
	{
		int added = scale(pts);
		points += added;
		countInTotals(added);

		if (guiController != null) {
			if (label != null && label != string.Empty) {
				guiController.showSinglePoints(added, label, color);
			}
			guiController.updatePoints(points, added);
		}
	}

	/// <summary>
	/// Points for finishing a combo (or an interaction), shown with the big label and the combo
	/// sound. Only a real combo (isCombo) counts towards the combos completed.
	/// </summary>
	public void addComboFinishedPoints(int pts, string comboName, Color color, bool isCombo)
	{
		int added = scale(pts);
		points += added;
		countInTotals(added);

		if (guiController != null) {
			guiController.showCompletedComboLabel(comboName, color);
			guiController.updatePoints(points, added);
		}
		SoundManager.PlaySFX(GAMESounds.completedCombo);

		if (isCombo) {
			GeneralStatsCounter.Instance.addTotalCombosCompleted(1);
		}
	}

	/// <summary>
	/// A time challenge starts from zero points; the level's record and stars before it are kept
	/// to judge the result.
	/// </summary>
	public void createActiveTimeChallengeData()
	{
		LevelPrefs levelPrefs = Levels.Instance.getActiveLevelData().levelPrefs;

		activeTimeChallenge = new TimeChallengeData();
		activeTimeChallenge.previousRecord = levelPrefs.record;
		activeTimeChallenge.previousStarsReceived = levelPrefs.stars;

		points = 0;
		if (guiController != null) {
			guiController.updatePoints(0);
		}
	}

	/// <summary>
	/// The result of the finished time challenge, its points counted in the totals. Stars come
	/// from the level's thresholds, as in Levels.getRewardsFromScore. Each star earned for the
	/// first time pays the level's gems for it (at most ConfigData.MAX_GEMS_FOR_STARS each), or
	/// the same amount in gold when the level pays gold instead of gems for stars.
	/// </summary>
	public TimeChallengeData saveAndGetTimeChallengeFinishedData()
	{
		LevelData level = Levels.Instance.getActiveLevelData();
		TimeChallengeData data = activeTimeChallenge;

		data.score = points;
		data.recordAchieved = points > data.previousRecord;

		int stars = 0;
		if (points >= level.pointsThreeStar) {
			stars = 3;
		} else if (points >= level.pointsTwoStar) {
			stars = 2;
		} else if (points >= level.pointsOneStar) {
			stars = 1;
		}
		data.starsReceived = stars;

		int star1 = newStarReward(1, stars, data.previousStarsReceived, level.gemsOneStar);
		int star2 = newStarReward(2, stars, data.previousStarsReceived, level.gemsTwoStar);
		int star3 = newStarReward(3, stars, data.previousStarsReceived, level.gemsThreeStar);

		int gold = 0;
		int gems1 = 0;
		int gems2 = 0;
		int gems3 = 0;
		if (level.goldInsteadGemsForStars) {
			gold += star1 + star2 + star3;
		} else {
			gems1 = Mathf.Min(star1, ConfigData.MAX_GEMS_FOR_STARS);
			gems2 = Mathf.Min(star2, ConfigData.MAX_GEMS_FOR_STARS);
			gems3 = Mathf.Min(star3, ConfigData.MAX_GEMS_FOR_STARS);
		}

		data.gemsReceived1Star = gems1;
		data.gemsReceived2Star = gems2;
		data.gemsReceived3Star = gems3;
		data.goldReceivedForStars = gold;

		saveTimeChallengePoints();

		return data;
	}

	int newStarReward(int star, int stars, int previousStars, int reward)
	{
		if (stars >= star && previousStars < star) {
			return reward;
		}
		return 0;
	}

	/// <summary>
	/// Counts the time challenge's points in the lifetime totals.
	/// </summary>
	public void saveTimeChallengePoints()
	{
		GeneralStatsCounter.Instance.addTotalPointsTimeChallenge(points);
	}
}
