/*
 * Tracks play statistics for the active level, changing both activeLevelData.levelPrefs in memory
 * and the matching PrefsKeys entries. Awake caches the active LevelData from Levels, and
 * startLevelStats reloads it, counts the play, measures the gap since the last play and starts the
 * timer. The countingTime flag guards start and stop so that each span is added once. While
 * counting, checkTimeMilestones repeats every regularTimeMilestoneCheck seconds, flushing the
 * elapsed time to the level and global totals before checking global milestones.
 */
using UnityEngine;
using System;

public class LevelStatsManager : MonoBehaviour {
	
	static LevelStatsManager instance = null;
	public bool firstTimePlaying;
	public LevelData activeLevelData;
	public long secondsFromLastPlayed;
	float timeStarted;
	bool countingTime;

	public float regularTimeMilestoneCheck = 10f;

	
	
	public static LevelStatsManager Instance {
		get {
			if (instance == null) {
				// Creates the object when none is found, but without DontDestroyOnLoad.
				GameObject go = GameObject.Find("LevelStatsManager");
				if(go != null){
					LevelStatsManager script = go.GetComponent<LevelStatsManager>();
					if(script != null){
						instance = script;
					}else{
						instance = go.AddComponent<LevelStatsManager>();
					}
				}else{
					go = new GameObject("LevelStatsManager");
					instance = go.AddComponent<LevelStatsManager>();
				}
			}
			return instance;
		}
	}

	void Awake(){
		activeLevelData = Levels.Instance.getActiveLevelData();
	}


	public LevelParams getActiveLevel(){
		return activeLevelData.levelParams;
	}

	public LevelPrefs getActiveLevelPrefs(){
		return activeLevelData.levelPrefs;
	}

	public void startLevelStats(){
		Levels.Instance.loadActiveLevelData();
		activeLevelData = Levels.Instance.getActiveLevelData();
		
		// firstTimePlaying is true only on a level's first start, and the Played key is written
		// only then.
		if(activeLevelData.levelPrefs.played){
			firstTimePlaying = false;
		}else{
			activeLevelData.levelPrefs.played = true;
			firstTimePlaying = true;
			PrefsKeys.setLevelKeyBool(activeLevelData.levelParams, PrefsKeys.LevelKey.Played, true);
		}
		activeLevelData.levelPrefs.timesPlayed++;
		PrefsKeys.setLevelKeyInt(activeLevelData.levelParams, PrefsKeys.LevelKey.TotalPlayedCnt, activeLevelData.levelPrefs.timesPlayed);
		
		// Seconds counted from DateTime ticks in local time. With a stored lastPlayedTime of 0,
		// the gap equals this whole count.
		long secondsFromPlayerActivation = DateTime.Now.Ticks/TimeSpan.TicksPerSecond;
		
		secondsFromLastPlayed = secondsFromPlayerActivation - activeLevelData.levelPrefs.lastPlayedTime;
		activeLevelData.levelPrefs.lastPlayedTime = secondsFromPlayerActivation;
		PrefsKeys.setLevelKeyString(activeLevelData.levelParams, PrefsKeys.LevelKey.LastPlayedTime, 
		                              secondsFromPlayerActivation.ToString());
		
		startCountingTime();

		AnalyticsController.reportLevelLaunched(activeLevelData.levelParams.makeString(), 1);

		GeneralStatsCounter.Instance.addLoadedLevelCount(1);
		if(GameState.MultiplayerMode){
			PrefsKeysMultiplayer.addMultiplayerGamesStarted(1);
		}
	}
	
	public void increaseTimeChallengesStarted(){
		activeLevelData.levelPrefs.timeChallengesStarted++;
		PrefsKeys.setLevelKeyInt(activeLevelData.levelParams, PrefsKeys.LevelKey.TotalTimeChallengeStarted, 
		                         activeLevelData.levelPrefs.timeChallengesStarted);
		MissionController.Instance.checkActiveMissionsProgressWithType(Mission.Type.StartTimeChallange);
	}
	
	
	public void increaseTimeChallengesFinished(){
		// Reads through Levels.Instance each time instead of the cached activeLevelData.
		Levels.Instance.getActiveLevelData().levelPrefs.timeChallengesFinished++;
		PrefsKeys.setLevelKeyInt(Levels.Instance.getActiveLevelData().levelParams, PrefsKeys.LevelKey.TotalTimeChallengeFinished,
		                         Levels.Instance.getActiveLevelData().levelPrefs.timeChallengesFinished);
	}

	public void startCountingTime(){
		// The guard keeps a second call from moving the baseline. CancelInvoke prevents two
		// repeating schedules from stacking up.
		if(countingTime){
			return ;
		}
		countingTime = true;

		timeStarted = Time.time;
		CancelInvoke("checkTimeMilestones");
		InvokeRepeating("checkTimeMilestones", regularTimeMilestoneCheck, regularTimeMilestoneCheck);
	}

	public void stopCountingTimeAndSave(){
		if(!countingTime){
			return ;
		}
		countingTime = false;
		CancelInvoke("checkTimeMilestones");
		// Uses scaled game time. Example: a start at 30 and a stop at 40 add 10 seconds to the
		// level total and the global total.
		activeLevelData.levelPrefs.totalTime += Time.time - timeStarted;
		PrefsKeys.setLevelKeyFloat(activeLevelData.levelParams, PrefsKeys.LevelKey.TotalTimePlayed, activeLevelData.levelPrefs.totalTime);
		GeneralStatsCounter.Instance.addTotalTimePlayed(Time.time - timeStarted);
		timeStarted = Time.time;
	}

	public void checkTimeMilestones(){
		// Stop and restart write the elapsed time once per interval, so the milestone check that
		// follows sees an up-to-date total played.
		stopCountingTimeAndSave();
		startCountingTime();
		GeneralStatsCounter.Instance.checkAndSendTimeMilestone();
	}

	void OnApplicationPause (bool pause) {
		if(pause){
			stopCountingTimeAndSave();
		}else{
			// On resume, counting restarts only after the first half second of game time.
			if(Time.time > .5f){
				startCountingTime();
			}
		}
	}


	public void LoadLevelStats(){

	}

	public void addTotalPointsCollected(int pts){
		activeLevelData.levelPrefs.totalPointsCollected += pts;
		PrefsKeys.setLevelKeyInt(activeLevelData.levelParams, PrefsKeys.LevelKey.PointsCollected, activeLevelData.levelPrefs.totalPointsCollected);
	}
}
