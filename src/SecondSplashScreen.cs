/*
 * This boot scene initializes prefs, levels, characters, stats and in-house ads, and adopts the
 * system language if Localization knows it. It then sets up analytics according to the last saved
 * version and reads stored settings and per-level data from prefs. All of this happens within a
 * single Start call, which then loads the main menu.
 */
using UnityEngine;

public class SecondSplashScreen : MonoBehaviour {

	public PrefsInitializer initializer;

	
	void Start()
	{
		Debug.Log("start1");
		
		
		initializer.initializeAll();
		Levels.Instance.loadDataFromPrefs();
		
		MainCharacters.Instance.loadDataFromPrefs();
		
		GeneralStatsCounter.Instance.StartStatsCounter();
		InHouseAdController.Instance.StartInHouseAds();
		StaticHelpers.Log("start2");
		
		// The loop has no break: a match sets the language to the system language's name, and
		// otherwise the previous value stays.
		for(int i=0;i<Localization.knownLanguages.Length;i++)
		{
			if(Localization.knownLanguages[i] == Application.systemLanguage.ToString())
			{
				Localization.language = Application.systemLanguage.ToString();
			}	
		}
		
		StaticHelpers.Log("start3");
		
		
		//ANALYTICS SETTINGS:
		
		//For first version, enable all reporting
		if(PrefsKeysMain.getLastVersion() == 0)
		{
			AnalyticsController.enableGameflowReporting(true);
			AnalyticsController.enableSceneReporting(true);
			AnalyticsController.enableBehaviourReporting(true);
			AnalyticsController.enableSocialReporting(true);
			AnalyticsController.enableStarsReporting(true);
			AnalyticsController.enableStarsReportingV2(true);
			AnalyticsController.enableTimeMilestoneReporting(true);
			AnalyticsController.enableFirstInapsReporting(true);
			bool crystalReportingEnabled = false;
			AnalyticsController.enableReporting(true,true,false,true,crystalReportingEnabled,true,true);
		}
		else if(PrefsKeysMain.getLastVersion() < 1240)
		{
			int levelsCount = Levels.Instance.levels.Count;
			AnalyticsController.enableReporting(false,true,false,false,false,false,false);
			if(levelsCount > 0)
			{
				for(int i=0;i<levelsCount;i++)
				{
					string levelString = Levels.Instance.levels[i].levelParams.makeString();
					LevelPrefs lp = Levels.Instance.levels[i].levelPrefs;
					
					// Launches are reported only for levels that were played, and finished time
					// challenges only where some were started.
					if(lp.timesPlayed > 0)
					{	
						AnalyticsController.reportLevelLaunched(levelString,lp.timesPlayed);
						if(lp.timeChallengesStarted > 0)
						{
							AnalyticsController.reportTimeChallenge(levelString,false,lp.timeChallengesStarted);
							if(lp.timeChallengesFinished > 0)
							{	
								AnalyticsController.reportTimeChallenge(levelString,true,lp.timeChallengesFinished);
							}
						}
					}
				}
			}
		}
		
		
		
		GeneralStatsCounter.Instance.enableAnalytics(true);
		
		StaticHelpers.Log("start3.8");
	
		int androidVersion = 0;
		
		string osVersion = SystemInfo.operatingSystem;
		// The two characters after "API-" are parsed as an API level, so "API-23" gives 23; this
		// is skipped on Mac OS and Windows.
		int apiIndex = osVersion.IndexOf("API-");
		
		if(osVersion != null && apiIndex >= 0 && !osVersion.Contains("Mac OS") && !osVersion.Contains("Windows"))
		{
			androidVersion = int.Parse(osVersion.Substring(apiIndex+4,2).ToString());
		}
		
		StaticHelpers.Log("start3.9");
		BraincloudPrefsManager.readAnalyticsSettingsFromPrefs();
		
		BraincloudPrefsManager.readAdSettingsFromPrefs();
		
		BraincloudPrefsManager.readGlobalSettingsFromPrefs();
		
		BraincloudPrefsManager.readRaterSettingsFromPrefs();
		
		BraincloudPrefsManager.readMultiplayerSettingsFromPrefs();
		
		BraincloudPrefsManager.readAllCharactersData();
		
		BraincloudPrefsManager.readABTestSettingsFromPrefs();
		
		CustomABTestController.ApplyActiveCustomTests();
		
		BraincloudPrefsManager.readInappValuesFromPrefs();
		
		BraincloudPrefsManager.readInappVerificationFromPrefs();
		

		BraincloudPrefsManager.readMissionSettingsFromPrefs();
		
		//ANALYTICS SETTINGS END:
		StaticHelpers.Log("start3.13.5");
		
		//LEVELS FILLING
		if(Levels.Instance != null && Levels.Instance.levels != null && Levels.Instance.levels.Count > 0)
		{
			for(int i=0, length = Levels.Instance.levels.Count;i<length;i++)
			{
				// Each level's stored data is looked up by its levelParams.
				BraincloudPrefsManager.readLevelDataFromPrefs(Levels.Instance.levels[i].levelParams);
			}
		}
		//LEVELS FILLING END
		
		StaticHelpers.Log("start3.14");
		// The main menu is loaded immediately, without waiting a frame.
		loadNextScene();
	}
	
	void loadNextScene()
	{
		Application.LoadLevel(SceneManager.mainMenu);
	}
}
