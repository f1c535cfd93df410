/*
 * Forwards a completed achievement to analytics under its Android id, unless reporting is switched
 * off.
 */
using UnityEngine;


public class AchievementsAnalytics : MonoBehaviour {

	public static void reportAchievementSubmission(AchievementsController.AchievementId achievementId)
	{
		if (!AnalyticsSettings.REPORTING_ENABLED) {
			return;
		}
		string androidId = AchievementsAndroid.GetAchiementAndroidId (achievementId);
		AnalyticsController.reportAchievementCompleted (androidId);
	}
}
