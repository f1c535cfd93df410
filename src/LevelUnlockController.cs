/*
 * unlockLevel marks a level as purchased and unlocked in prefs, records gemCost as spent gems,
 * reports the purchase, reloads the level into Levels and notifies CloudPrefsManager; it does not
 * change the gems held in GameplayResources. LevelUnlockRequirments pairs a level with point and
 * star thresholds.
 */
using UnityEngine;

public class LevelUnlockController {
	
	
	public static void unlockLevel(int gemCost, LevelParams levelToUnlock){
		PrefsKeys.setLevelKeyBool(levelToUnlock, PrefsKeys.LevelKey.Purchased, true);
		PrefsKeys.setLevelKeyBool(levelToUnlock, PrefsKeys.LevelKey.Unlocked, true);
		GeneralStatsCounter.Instance.addTotalGemsSpent(gemCost, PrefsKeysMain.PurchaseCategory.Level);
		AnalyticsController.reportBuyLevel("level", levelToUnlock);
		
		Levels.Instance.loadDataFromPrefs(levelToUnlock);
		
		CloudPrefsManager.Instance.levelBought();
	}
}

public class LevelUnlockRequirments{
	public LevelParams level;
	public int points, stars;
	
	public LevelUnlockRequirments(LevelParams lvl, int pointsToUnlock, int starsToUnlock){
		level = lvl;
		points = pointsToUnlock;
		stars = starsToUnlock;
	}
}
