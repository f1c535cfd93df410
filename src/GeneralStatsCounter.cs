/*
 * Records app-wide statistics into prefs and forwards some of them to AnalyticsController.
 * Instance finds or creates a "GeneralStatsCounter" object and marks it DontDestroyOnLoad, so a
 * single counter survives scene changes. Active time is tracked as real time between resets of
 * timeStarted: pausing or quitting adds the elapsed span, and resuming sets a new baseline. The
 * add* methods forward counts to the prefs helpers. Point methods also update the per-level total
 * in LevelStatsManager and trigger mission checks.
 */
using UnityEngine;

public class GeneralStatsCounter : MonoBehaviour {
	
	static GeneralStatsCounter instance = null;
	/// <summary>
	/// Baseline in real time since startup for the current active span; StartStatsCounter,
	/// saveTimeActive and startTimeActive set it.
	/// </summary>
	float timeStarted;
	/// <summary>
	/// Controls only the scene-launched analytics report; it is false until enableAnalytics(true)
	/// is called.
	/// </summary>
	bool enabledAnalytics;
	
	public static GeneralStatsCounter Instance {
		get {
			if (instance == null) {
				// Both the found path and the created path call DontDestroyOnLoad, so Instance as
				// shown returns a live object.
				GameObject go = GameObject.Find("GeneralStatsCounter");
				if(go != null){
					DontDestroyOnLoad(go);
					GeneralStatsCounter script = go.GetComponent<GeneralStatsCounter>();
					if(script != null){
						instance = script;
					}else{
						instance = go.AddComponent<GeneralStatsCounter>();
					}
				}else{
					go = new GameObject("GeneralStatsCounter");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<GeneralStatsCounter>();
				}
			}
			return instance;
		}
	}

	public void StartStatsCounter(){
		PrefsKeysMain.addLaunchCnt(1);
		timeStarted = Time.realtimeSinceStartup;
	}

	void OnLevelWasLoaded(){
		// Uses the static field, which stays null until Instance is first read, so scene loads
		// before that are not counted.
		if(instance != null){
			instance.addTotalScenesLoaded(1);
		}
		if(enabledAnalytics){
			AnalyticsController.reportSceneLaunched(Application.loadedLevelName);
		}
	}

	void saveTimeActive(){
		// Adds the elapsed time and then moves the baseline, so the next save does not count the
		// same span twice. Example: baseline 100 and pause at 160 add 60 and leave the baseline at
		// 160.
		addTotalTimeActive(Time.realtimeSinceStartup - timeStarted);
		timeStarted = Time.realtimeSinceStartup;
	}
	void startTimeActive(){
		timeStarted = Time.realtimeSinceStartup;
	}

	void OnApplicationPause (bool pause) {
		// On pause, milestones are checked against total played time, then active time is saved.
		// On resume, the baseline is reset so paused time is excluded, the activation is counted,
		// and sound is re-enabled now and again 3 seconds later.
		if(pause){
			checkAndSendTimeMilestone();
			saveTimeActive();
		}else{
			startTimeActive();
			Instance.addTotalAppActivations(1);
			reenableSound();
			Invoke("reenableSound", 3f);
		}
	}
	void OnApplicationQuit () {
		saveTimeActive();
	}
	void OnApplicationFocus(bool focus){
		if(focus){
			reenableSound();
		}
	}

	/// <summary>
	/// Unpauses global audio and sets the listener volume back to full.
	/// </summary>
	void reenableSound(){
		AudioListener.pause = false;
		AudioListener.volume = 1;
	}

	public void addLoadedLevelCount(int cnt){
		PrefsKeysMain.addLevelsLoaded(cnt);
	}
	public void addTimeChallengesStarted(int cnt){
		// A read-modify-write through the getter with a default of 0.
		PrefsKeys.setTimeChallengesStarted(cnt + PrefsKeys.getTimeChallengesStarted(0));
	}
	public void addTimeChallengesFinished(int cnt){
		PrefsKeys.increaseTimeChallengesFinished(cnt);
	}
	public void addLaunchCount(int cnt){
		PrefsKeysMain.addLaunchCnt(cnt);
	}

	public void addTotalTimePlayed(float timeToAdd){
		PrefsKeysMain.addTotalTimePlayed(timeToAdd);
		// In multiplayer, the same time is also added to a separate multiplayer total.
		if(GameState.MultiplayerMode){
			PrefsKeysMultiplayer.addMultiplayerTotalTimePlayed(timeToAdd);
		}
	}
	public void addTotalTimeActive(float timeToAdd){
		PrefsKeysMain.addTotalTimeAppActive(timeToAdd);
	}
	public void addTotalScenesLoaded(int cnt){
		PrefsKeysMain.addScenesLoaded(cnt);
	}
	public void addTotalAppActivations(int cnt){
		PrefsKeysMain.addTotalAppActiveCnt(cnt);
	}
	public void addTotalGoldBought(int cnt){
		PrefsKeysMain.addTotalGoldBought(cnt);
	}
	public void addTotalGemsBought(int cnt){
		PrefsKeysMain.addTotalGemsBought(cnt);
	}
	
	public void addTotalGemsCollected(int cnt, PrefsKeysMain.ResourcesSource source = PrefsKeysMain.ResourcesSource.None){
		PrefsKeysMain.addTotalGemsCollected(cnt, source);
		// Every amount is stored in prefs, but a source of None is not reported to analytics.
		// Multiplayer and TimeChallege report the current scene name; other sources report
		// "Partial" with the source name. The gem count goes in the fourth argument.
		if(source == PrefsKeysMain.ResourcesSource.None){
			return ;
		}
		if(source == PrefsKeysMain.ResourcesSource.Multiplayer || source == PrefsKeysMain.ResourcesSource.TimeChallege){
			AnalyticsController.reportResourcesReceived(source.ToString(), Application.loadedLevelName, 0, cnt);
		}else{
			AnalyticsController.reportResourcesReceived("Partial", source.ToString(), 0, cnt);
		}
	}

	public void addTotalGoldCollected(int cnt, PrefsKeysMain.ResourcesSource source = PrefsKeysMain.ResourcesSource.None){
		PrefsKeysMain.addTotalGoldCollected(cnt, source);
		if(source == PrefsKeysMain.ResourcesSource.None){
			return ;
		}
		if(source == PrefsKeysMain.ResourcesSource.Multiplayer || source == PrefsKeysMain.ResourcesSource.TimeChallege){
			// Same split as for gems, with gold in the third argument.
			AnalyticsController.reportResourcesReceived(source.ToString(), Application.loadedLevelName, cnt, 0);
		}else{
			AnalyticsController.reportResourcesReceived("Partial", source.ToString(), cnt, 0);
		}
	}
	
	public void addTotalGoldSpent(int cnt, PrefsKeysMain.PurchaseCategory category){
		PrefsKeysMain.addTotalGoldSpent(cnt, category);
	}
	public void addTotalGemsSpent(int cnt, PrefsKeysMain.PurchaseCategory category){
		PrefsKeysMain.addTotalGemsSpent(cnt, category);
	}
	
	/// <summary>
	/// Each point method stores its own mode total, adds to the active level's total and rechecks
	/// ScoreTotal missions; only the time-challenge version also rechecks ScoreOneRun.
	/// </summary>
	public void addTotalPointsFreePlay(int cnt){
		PrefsKeys.addTotalPointsFreePlay(cnt);
		LevelStatsManager.Instance.addTotalPointsCollected(cnt);
		MissionController.Instance.checkActiveMissionsProgressWithType(Mission.Type.ScoreTotal);
	}
	public void addTotalPointsTimeChallenge(int cnt){
		PrefsKeys.addTotalPointsTimeChallenge(cnt);
		LevelStatsManager.Instance.addTotalPointsCollected(cnt);
		MissionController.Instance.checkActiveMissionsProgressWithType(Mission.Type.ScoreTotal);
		MissionController.Instance.checkActiveMissionsProgressWithType(Mission.Type.ScoreOneRun);
	}
	public void addTotalPointsMultiplayer(int cnt){
		PrefsKeysMultiplayer.addTotalPointsMultiplayer(cnt);
		LevelStatsManager.Instance.addTotalPointsCollected(cnt);
		MissionController.Instance.checkActiveMissionsProgressWithType(Mission.Type.ScoreTotal);
	}

	public void enableAnalytics(bool enable){
		enabledAnalytics = enable;
	}
	
	public void checkAndSendTimeMilestone(){
		// Caps the loop at 100 steps per call so it ends even if the check keeps passing. Each
		// passed milestone is saved and reported one at a time. Example: with 3 stored and two
		// more milestones passed, events 4 and 5 are sent and 5 is stored.
		int maxPossibleKeysToSendEv = 100;
		int currentTimeMil = PrefsKeysMain.getTimeMilestone();
		
		while(TimeMilestones.getNextMilestonePassed(currentTimeMil, Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed(0)))
		      && maxPossibleKeysToSendEv > 0){
			currentTimeMil++;
			PrefsKeysMain.setTimeMilestone(currentTimeMil);
			AnalyticsController.reportTimeMilestone(currentTimeMil);
			maxPossibleKeysToSendEv--;
		}
		
	}

	public void addTotalCombosCompleted(int val = 1){
		PrefsKeysCombo.addTotalCombosCompleted(val);
		MissionController.Instance.checkActiveMissionsProgressWithType(Mission.Type.Combos);
	}
}
