using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Which levels a multiplayer game can be played on: the levels marked available in multiplayer
/// that the player has unlocked. A random level is drawn among them, weighted by each level's
/// randomRoomProbability (see MultiplayerLevelStats): an unlocked level has the game probability
/// 4, and its chance is game probability / 4 * randomRoomProbability.
/// </summary>
public static class Matchmaking {

	private const float UNLOCKED_LEVEL_GAME_PROBABILITY = 4f;

	/// <summary>
	/// In the order of Levels.levels; the unlock state is read from prefs.
	/// </summary>
	public static List<LevelParams> getAvailableLevels()
	{
		List<LevelParams> availableLevels = new List<LevelParams>();

		foreach (LevelData level in Levels.Instance.levels)
		{
			if (level.multiplayerParams.availableInMultiplayer && PrefsKeys.getLevelKeyBool(level.levelParams, PrefsKeys.LevelKey.Unlocked))
			{
				availableLevels.Add(level.levelParams);
			}
		}

		return availableLevels;
	}

	/// <summary>
	/// For example, levels with randomRoomProbability 1, 1 and 2 come up a quarter, a quarter and
	/// half of the time. With no level available the result is null.
	/// </summary>
	public static LevelParams getRandomLevel()
	{
		List<LevelParams> availableLevels = getAvailableLevels();

		float totalProbability = 0f;
		foreach (LevelParams level in availableLevels)
		{
			totalProbability += getProbability(level);
		}

		// Random.Range can return the total itself; the last level then stays chosen.
		float randomed = Random.Range(0f, totalProbability);
		LevelParams chosenLevel = null;
		foreach (LevelParams level in availableLevels)
		{
			chosenLevel = level;
			randomed -= getProbability(level);
			if (randomed < 0f)
			{
				break;
			}
		}

		return chosenLevel;
	}

	private static float getProbability(LevelParams level)
	{
		return UNLOCKED_LEVEL_GAME_PROBABILITY / 4f * Levels.Instance.getLevelData(level).multiplayerParams.randomRoomProbability;
	}
}
