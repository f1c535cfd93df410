using UnityEngine;

/// <summary>
/// Point thresholds for one, two and three stars of a level, used to try other difficulties.
/// </summary>
public class LevelDifficultyModifier {

	public LevelParams levelParams;
	public int star1;
	public int star2;
	public int star3;

	public LevelDifficultyModifier(LevelParams level, int pointsOneStar, int pointsTwoStar, int pointsThreeStar)
	{
		levelParams = level;
		star1 = pointsOneStar;
		star2 = pointsTwoStar;
		star3 = pointsThreeStar;
	}
}
