// Stand-in for the game's Google Play achievements wrapper: no Google Play here, so each call is logged. Ids are the game's AchievementsController.AchievementId values.
using System;
using UnityEngine;

public static class AchievementsAndroid
{
	public static void Init()
	{
		Debug.Log("[achievements] Init");
	}

	public static void UnlockAchievement(Enum achievementId)
	{
		Debug.Log("[achievements] UnlockAchievement " + GetAchiementAndroidId(achievementId));
	}

	public static void ShowAchievements()
	{
		Debug.Log("[achievements] ShowAchievements");
	}

	public static void ResetAchievements()
	{
		Debug.Log("[achievements] ResetAchievements");
	}

	public static string GetAchiementAndroidId(Enum achievementId)
	{
		return "achievement_" + achievementId;
	}
}
