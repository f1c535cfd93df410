/*
 * Runs one gameplay level from scene start to exit: Start configures doors, tutorial, resources
 * and time-challenge triggers, then schedules actualSceneInitialized, which in turn schedules
 * actualGameStart. A time challenge goes from an activator trigger through
 * startTimeChallengeCount, a real-time Countdown coroutine and startTimeChallenge into a
 * once-per-second countTime timer that ends in endTimeChallenge, where score, stars, rewards and
 * analytics are settled. Pausing sets a near-zero Time.timeScale plus GameState.pausedGame, and
 * resuming restores both. GameState flags (timeChallenge, timeChallengeStarting,
 * timeChallengeFinished, pausedGame) are the shared state that lets pause, resume, restart and
 * exit pick the right branch.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameflowController : GameflowControllersBase, SocialControllerInterface {
	
	/// <summary>
	/// Shown on the countdown label once the count reaches zero; the two popup strings below are
	/// replaced with localized text in Start.
	/// </summary>
	string TIME_CHALLENGE_START_STRING = "GO!";
	string	TIME_CHALLENGE_POPUP_TEXT = " Score as many points as possible in 2 minutes";
	string	TIME_CHALLENGE_POPUP_TEXT_SHORT = "Start Time Challenge?";
	
	/// <summary>
	/// Length of a time challenge in seconds; 120 is shown as "02:00" by formatTime.
	/// </summary>
	static float	TIME_CHALLENGE_DURATION	= 120f;
	/// <summary>
	/// Starting value of the countdown: 3 makes Countdown show 3, 2 and 1, each for one real-time
	/// second.
	/// </summary>
	static int	TIME_CHALLENGE_COUNTDOWN_CNT = 3;
	
	#region DECLARATION
	
	/// <summary>
	/// Raised at the end of Start, after the scene, resources and activators are set up.
	/// </summary>
	public delegate 	void OnLevelSet();
	public event 		OnLevelSet onLevelSet;
	
	/// <summary>
	/// Seconds left in the running time challenge, reset to TIME_CHALLENGE_DURATION and lowered by
	/// one on each countTime call.
	/// </summary>
	float currentTime;
	/// <summary>
	/// Countdown step still to show; Countdown lowers it after each second and starts the challenge
	/// once it reaches zero.
	/// </summary>
	int currentCountdown;
	
	float timeToInitializeGame = 1f;
	float timeToStartGameForCoroutine = 1f;
	
	/// <summary>
	/// Read from prefs in Start; while it is true and a tutorial exists, the tutorial drives game
	/// start and time-challenge activators are ignored.
	/// </summary>
	bool isFirstLaunch = false;
	
	public ObjectInitializer 		initializer;
	public MovementController 		moveController;
	public GameObject 				playerObject;
	public NPCController 			npcController;
	public GameGUIController 		guiController;
	public InteractionController	interController;
	public TimeChallengeActivator[]	timeChallengeActivators;
	public DoorController			doorController;
	public GameplayResources		resourcesController;
	
	float startTime;
	
	public MusicPlayer musicPlayer;
	
	/// <summary>
	/// True only while the rate-the-game popup raised by endTimeChallenge is pending, so resumeGame
	/// can record that it was shown.
	/// </summary>
	bool ratemeAvailable = false;
	
	bool pauseCountDown = false;
	/// <summary>
	/// Real-time moment (Time.realtimeSinceStartup) when the current countdown step ends;
	/// pauseCountdown and resumeCountdown move it.
	/// </summary>
	float pauseEndTime = 0;
	/// <summary>
	/// Remaining seconds of a countdown step saved by pauseCountdown and given back by
	/// resumeCountdown.
	/// </summary>
	float tempPauseTime = 0;
	
	#endregion DECLARATION
	
	void Start () {		
		// Leaving the previous scene may have left time near zero or audio paused, so both are
		// reset before anything else runs.
		Time.timeScale = 1;
		ratemeAvailable = false;
		
		AudioListener.volume = 1;
		AudioListener.pause = false;

		timeToInitializeGame = 1f;
		isFirstLaunch = PrefsKeysMain.getFirstLaunch();
		
		// On first launch the tutorial is handed this controller and all doors are closed; on
		// later launches doors are open and the tutorial is switched off.
		if (isFirstLaunch) {
			if(TutorialSingleton.Instance != null)
				TutorialSingleton.Instance.setGameFlowController(this);
			
			doorController.setMapDoorsEnabled(false);
			doorController.enableDoors(false, new LevelParams( PrefsKeys.LevelType.Garden, 0, 0 ));
		}
		else
        {
			doorController.setMapDoorsEnabled(true);
			doorController.enableDoors(true, null);
			if(TutorialSingleton.Instance != null)
				TutorialSingleton.Instance.disableTutorial();
		}

        LevelStatsManager.Instance.startLevelStats();		
		
		TIME_CHALLENGE_POPUP_TEXT = Localization.Get("time challenge description");
		TIME_CHALLENGE_POPUP_TEXT_SHORT = Localization.Get("start time challenge");
		
		// GameState picks up whether this level was loaded to go straight into a time challenge;
		// later checks of GameState.timeChallenge depend on this call.
		GameState.Instance.StartState(PrefsKeys.getTimeChallengeActiv());
		initializer.initializeScene(this);
		
		timeToStartGameForCoroutine = 1f;
		timeToInitializeGame = 1f;
		
		// Schedules actualSceneInitialized after a delay taken from the quality settings; the rest
		// of the start chain runs from there.
		invokeInitializationSaved(QualityController.Instance.getTimeToLaunchGame());
        moveController.endMove(Vector2.zero);
		
		GameplayResources.Instance.LoadFromPrefs();
		
		guiController.setResources(GameplayResources.Instance.Gold, GameplayResources.Instance.Gems);

        // Activators are armed only when the level is not already in a time challenge; otherwise
        // they are disabled so the player cannot trigger a second one.
        if (timeChallengeActivators.Length > 0)
        {
			if(!GameState.Instance.timeChallenge)
            {
				for(int c = 0; c < timeChallengeActivators.Length; ++c)
                {
					timeChallengeActivators[c].activate(this);
				}
			} else {
				for(int c = 0; c < timeChallengeActivators.Length; ++c) {
					timeChallengeActivators[c].desactivate();
				}
			}
		}
		
		guiController.hideHud();
		
		EveryplayController.Instance.setReplayer(guiController.replayer);
		SocialControllerPro.Instance.setReceiver(this);
		
		// A one-shot flag: it is cleared first so the analytics event is sent for only one level
		// opening after the purchase.
		if (PrefsKeys.getBoughtNotPlayed (false)) {
			PrefsKeys.setBoughtNotPlayed (false);
			
			AnalyticsTutorials.timeToUpgradeLevelOpenedAfter(1, MainCharacters.Instance.characters[PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character, 0)].displayName, Levels.Instance.getActiveLevel ());
		}

		if(onLevelSet != null) {
			onLevelSet();
		}
	}
	
	/// <summary>
	/// Passes the spawned player to every controller that tracks it; interaction and NPC
	/// controllers are optional and skipped when unset.
	/// </summary>
	public void setPlayerObject(GameObject go) {
		playerObject = go;
		moveController.setPlayerObject(playerObject);
		
		if(interController != null) {
			interController.setPlayer(playerObject);
		}
		
		if(npcController != null) {
			npcController.setPlayerObject(playerObject.transform);
		}
	}
	
	/// <summary>
	/// Unity's InvokeRepeating runs on scaled time, so the first tick comes one second after the
	/// call and ticks all but stop while Time.timeScale is near zero.
	/// </summary>
	public void startTimer() {
		InvokeRepeating("countTime", 1, 1);		
	}
	
	/// <summary>
	/// Lowers the remaining time by one second and updates the timer label. Below 10 seconds the
	/// colour is white only on even values of 4 or more, so 9 red, 8 white, 7 red, 6 white, 5 red,
	/// 4 white, then 3, 2, 1 and 0 stay red. The clock sound plays on 3, 2 and 1, and reaching 0
	/// ends the challenge.
	/// </summary>
	private void countTime() {
		currentTime--;
		
		if(currentTime < 10) {
			guiController.updateTimer(formatTime(currentTime), (currentTime % 2 != 1 && currentTime >= 4) ? Color.white : Color.red);
			if(currentTime <= 3 && currentTime > 0) {
				SoundManager.PlaySFX("clock_loop");
			}
		} else {
			guiController.updateTimer(formatTime(currentTime), Color.white);
		}
		
		if(currentTime <= 0) {
			SoundManager.PlaySFX("gentle_end");
			TimeOver();
		}
	}
	
	/// <summary>
	/// Turns whole seconds into "MM:SS", dropping any fraction: 120 gives 2 minutes and 0 seconds,
	/// "02:00"; 75 gives "01:15".
	/// </summary>
	static string formatTime(float time) {
		int min = ((int)time)/60;
		time %= 60;
		
		int sec = ((int)time);
		
		return min.ToString("00") + ":" + sec.ToString("00");
	}
	
	/// <summary>
	/// Called by countTime at zero; after the results are settled, a video is shown when the AMenu
	/// flag is set.
	/// </summary>
	public void TimeOver() {
		endTimeChallenge();
		
		if (AMenu.off_ctr)
		{
			Debug.Log("取消游戏结束的视频");
			AMenu.mInstance.showVideo(2);
		}
	}
	
	/// <summary>
	/// Settles a finished time challenge. The timer is cancelled first so countTime cannot call
	/// this again, then the result is saved, rewards are computed, stars and record are stored,
	/// resources are granted, time is frozen and the record screen is shown. The order matters
	/// because several steps read stored values that later steps overwrite.
	/// </summary>
	public void endTimeChallenge() {
		CancelInvoke("countTime");
		
		doorController.setMapDoorsEnabled(true);
		doorController.enableDoors(true, null);
		
		TimeChallengeData tcData = PointController.Instance.saveAndGetTimeChallengeFinishedData();
		
		// Rewards are worked out from the record and stars stored before this run, which must
		// happen before the stars and record are raised further down.
		List<RewardData> rewards = Levels.Instance.getRewardsFromScore(
			Levels.Instance.getActiveLevelData().levelPrefs.record,
			Levels.Instance.getActiveLevelData().levelPrefs.stars, 
			tcData.score,
            Levels.Instance.getActiveLevel());
		
		// Falls back to "unknown" when the saved index is outside the character list.
		int selectedChar = PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Cat, 0);
		string selectedCharName = "unknown";
		string levelNameString;
			levelNameString = Levels.Instance.getActiveLevel().makeString();
			
			if(selectedChar >= 0 && selectedChar < MainCharacters.Instance.characters.Count) {
				selectedCharName = MainCharacters.Instance.characters[selectedChar].displayName;
			}
			
			AnalyticsController.reportScore(levelNameString, tcData.score, selectedCharName, tcData.recordAchieved);
			LevelStatsManager.Instance.increaseTimeChallengesFinished();
			
			// send every time a timeChallenge is finished
			AnalyticsController.reportTimeChallenge(levelNameString, true, 1);
			AnalyticsController.reportTimeChallengeGA(levelNameString, false, tcData.starsReceived >= 1, tcData.score);
			
			// Each star threshold newly crossed gets its own event: going from 0 to 3 stars sends
			// events for 1, 2 and 3.
			if(tcData.starsReceived >= 1 && tcData.previousStarsReceived < 1) {
            	AnalyticsController.reportStarsAchieved(levelNameString, 1, Levels.Instance.getActiveLevelData().levelPrefs.timeChallengesFinished);
			}
			
			if(tcData.starsReceived >= 2 && tcData.previousStarsReceived < 2) {
				AnalyticsController.reportStarsAchieved(levelNameString, 2, Levels.Instance.getActiveLevelData().levelPrefs.timeChallengesFinished);
			}
			
			if(tcData.starsReceived == 3 && tcData.previousStarsReceived < 3) {
				AnalyticsController.reportStarsAchieved(levelNameString, 3, Levels.Instance.getActiveLevelData().levelPrefs.timeChallengesFinished);
			}
			
			// Number of finished challenges since the last new star, taken as the stored finished
			// total minus the total stored when the last new star was won, e.g. 12 - 7 = 5. The
			// stored total is read here before it is rewritten further down, so it does not yet
			// count this run.
			int tcStarsToNewStar;
			
			// Each branch reports one attempt at the next star for the star count held before this
			// run; on success the current finished total is kept as the new starting point. A
			// level already at 3 stars can only report a non-success.
			if(tcData.previousStarsReceived == 0) {
				if(tcData.starsReceived > 0) {
					AnalyticsController.reportStarsAttempt(levelNameString, 0, Levels.Instance.getActiveLevelData().levelPrefs.timeChallengesFinished, true);
					Levels.Instance.getActiveLevelData().levelPrefs.lastNewStarAchievedTCFinished = Levels.Instance.getActiveLevelData().levelPrefs.timeChallengesFinished;
					PrefsKeys.setLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.LastNewStarsAchieved, PrefsKeys.getLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.TotalTimeChallengeFinished));
				} else {
					AnalyticsController.reportStarsAttempt(levelNameString, 0, Levels.Instance.getActiveLevelData().levelPrefs.timeChallengesFinished, false);
				}
			} else if(tcData.previousStarsReceived == 1) {
				int lastNewStarsAchieved = PrefsKeys.getLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.LastNewStarsAchieved);
				tcStarsToNewStar = PrefsKeys.getLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.TotalTimeChallengeFinished) - lastNewStarsAchieved;
				
				if(tcData.starsReceived > 1) {
					AnalyticsController.reportStarsAttempt(levelNameString, 1, tcStarsToNewStar, true);
					Levels.Instance.getActiveLevelData().levelPrefs.lastNewStarAchievedTCFinished = Levels.Instance.getActiveLevelData().levelPrefs.timeChallengesFinished;
					PrefsKeys.setLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.LastNewStarsAchieved, PrefsKeys.getLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.TotalTimeChallengeFinished));
				} else {
					AnalyticsController.reportStarsAttempt(levelNameString, 1, tcStarsToNewStar, false);
				}
			} else if(tcData.previousStarsReceived == 2) {
				int lastNewStarsAchieved = PrefsKeys.getLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.LastNewStarsAchieved);
				tcStarsToNewStar = PrefsKeys.getLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.TotalTimeChallengeFinished) - lastNewStarsAchieved;
				
				if(tcData.starsReceived > 2) {
					AnalyticsController.reportStarsAttempt(levelNameString, 2, tcStarsToNewStar, true);
					Levels.Instance.getActiveLevelData().levelPrefs.lastNewStarAchievedTCFinished = Levels.Instance.getActiveLevelData().levelPrefs.timeChallengesFinished;
					PrefsKeys.setLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.LastNewStarsAchieved, PrefsKeys.getLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.TotalTimeChallengeFinished));
				} else {
					AnalyticsController.reportStarsAttempt(levelNameString, 2, tcStarsToNewStar, false);
				}
			} else if(tcData.previousStarsReceived == 3) {
			 	int lastNewStarsAchieved = PrefsKeys.getLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.LastNewStarsAchieved);
				tcStarsToNewStar = PrefsKeys.getLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.TotalTimeChallengeFinished) - lastNewStarsAchieved;
				AnalyticsController.reportStarsAttempt(levelNameString, 3, tcStarsToNewStar, false);
			}
			
			// Stars are only ever raised, never lowered, both in memory and in prefs.
			if (tcData.starsReceived > Levels.Instance.getActiveLevelData().levelPrefs.stars)
			{
				Levels.Instance.getActiveLevelData().levelPrefs.stars = tcData.starsReceived;
				PrefsKeys.setLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.Stars, tcData.starsReceived);
			}
		
		if(tcData.recordAchieved) {
				AnalyticsController.reportScore(Levels.Instance.getActiveLevel().makeString(), tcData.score, selectedCharName, true);
			Levels.Instance.getActiveLevelData().levelPrefs.record = tcData.score;
			PrefsKeys.setLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.Record, tcData.score);
		}
		
		// Missions are checked only after the record has been written, so score-based missions see
		// this run's result.
		MissionController.Instance.checkActiveMissionsProgressWithType(Mission.Type.ScoreOneRun);

		GCController.Instance.reportScore(LeaderboardIDMaker.getLeaderboardIdForLevel( Levels.Instance.getActiveLevel() ) ,
		                                  tcData.score);
		
		// Gems from all three star thresholds are added together, and gold for stars is added
		// separately.
		resourcesController.addGems(tcData.gemsReceived1Star + tcData.gemsReceived2Star + tcData.gemsReceived3Star, false, PrefsKeysMain.ResourcesSource.TimeChallege);
		resourcesController.addGold(tcData.goldReceivedForStars, PrefsKeysMain.ResourcesSource.TimeChallege);
		
		// The stored finished total is updated last, after the star analytics above have read the
		// old value.
		PrefsKeys.setLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.TotalTimeChallengeFinished, Levels.Instance.getActiveLevelData().levelPrefs.timeChallengesFinished);
		
		LevelStatsManager.Instance.stopCountingTimeAndSave();
		
		// Clearing timeChallenge and setting timeChallengeFinished makes pauseTime refuse and
		// makes the next resume hide the record screen and re-arm the activators.
		GameState.Instance.timeChallenge = false;
		GameState.Instance.timeChallengeFinished = true;
		
		AnalyticsController.reportScoreAdvanced(levelNameString, tcData.score, selectedCharName, tcData.recordAchieved, tcData.previousRecord, Levels.Instance.getActiveLevelData().levelPrefs.timeChallengesFinished);
		
		GeneralStatsCounter.Instance.checkAndSendTimeMilestone();
		
		guiController.hideHud();
		
		// A near-zero time scale is how this class freezes play; actualGameResume and
		// startTimeChallenge set it back to 1.
		Time.timeScale = 0.0000001f;
		GameState.Instance.pausedGame = true;
		
		
		// When a social-share reward is on offer, the record screen gets the extra reward values;
		// otherwise the shorter overload is used.
		SocialRewardController.socialRewardData data = SocialRewardController.getReward();
		
		if(data != null) {
			guiController.setRecordData(tcData.score, Levels.Instance.getActiveLevelData().pointsOneStar, Levels.Instance.getActiveLevelData().pointsTwoStar, Levels.Instance.getActiveLevelData().pointsThreeStar, tcData.goldReceivedForStars, tcData.gemsReceived1Star, tcData.gemsReceived2Star, tcData.gemsReceived3Star, tcData.previousRecord, tcData.previousStarsReceived, tcData.recordAchieved, true, 
			                            data.RewardInGold,
				                        data.RewardValue);
			
		} else {
			guiController.setRecordData(tcData.score, Levels.Instance.getActiveLevelData().pointsOneStar, Levels.Instance.getActiveLevelData().pointsTwoStar, Levels.Instance.getActiveLevelData().pointsThreeStar, tcData.goldReceivedForStars, tcData.gemsReceived1Star, tcData.gemsReceived2Star, tcData.gemsReceived3Star, tcData.previousRecord, tcData.previousStarsReceived, tcData.recordAchieved);
		}
		
		if(EveryplayController.Instance.getRecording() || EveryplayController.Instance.getRecordingFinished()) {
			Everyplay.SetMetadata("level", Levels.Instance.getActiveLevelData().displayName);
			Everyplay.SetMetadata("score", tcData.score);
		}
		
		GeneralStatsCounter.Instance.addTimeChallengesFinished(1);
		MissionController.Instance.checkActiveMissionsProgressWithType(Mission.Type.CompleteTimeChallange);
		
		
		
		guiController.showRecord(true);
		
		// When the rater condition holds, the prompt goes through showInfoPopup; since
		// timeChallengeFinished is already set, its pauseTime call returns false and only the
		// popup data is stored.
		if(RaterController.shouldAskForRater(tcData.recordAchieved, tcData.starsReceived))
		{
			showInfoPopup(PopupInfo.infoPopupCloseType.YesNo, "", PopupInfo.infoPopupPictureType.RateOurGame, PopupInfoPriority.POPUP_PRIOTITY_RATER, false, PopupCallbackManager.ratemeYesClicked);
			ratemeAvailable = true;
		}
		else
			ratemeAvailable = false;
		
		TimeToUpgradeController.checkConditions(resourcesController.Gold);
		
		// Rewards added for finishing or beating time challenge level
		if(rewards != null && rewards.Count > 0)
		{
			foreach(RewardData reward in rewards)
            {
				resourcesController.addReward(reward);
			}
		}
		
		AchievementsController.Instance.CheckGeneralLevelAchievements();
	
		CloudPrefsManager.Instance.tryToUpdateAllData();
	}
	
	/// <summary>
	/// Chooses between pause and resume from GameState.pausedGame alone.
	/// </summary>
	public void togglePause() {
		if(GameState.Instance.pausedGame) {
			resumeGame();
		} else {
			pauseGame();
		}
	}
	
	/// <summary>
	/// The pause popup and the pause ad event are shown only when pauseTime succeeds, so nothing
	/// opens during a countdown or on the record screen; the native interstitial call is made
	/// either way.
	/// </summary>
	public void pauseGame() {
		GeneralStatsCounter.Instance.checkAndSendTimeMilestone();
		
		if (pauseTime())
        {
			hideHud();
			guiController.showPausePopup(true);
			
			InHouseAdDisplaySettings.Instance.enableSpecialEvent("PAUSE");
		}
		
		AMenu.mInstance.showNativeInterstitial(4);
	}
	
	/// <summary>
	/// Opens the daily bonus only when play could be paused.
	/// </summary>
	public void showDailyReward() {
		GeneralStatsCounter.Instance.checkAndSendTimeMilestone();
		
		if(pauseTime())
        {
			hideHud();
			InfoFeedback.Instance.showDailyBonus(DailyBonusController.DaysInRow);
		}
	}
	
	/// <summary>
	/// Pause time, and pause any recording
	/// </summary>
	/// <returns>Returns true time could successfully be paused</returns>
	bool pauseTime()
    {
		// The countdown and the record screen already hold time frozen and own the screen, so
		// pausing is refused and callers skip their popups.
		if(GameState.Instance.timeChallengeStarting || GameState.Instance.timeChallengeFinished)
			return false;
		
		TimeToUpgradeController.checkConditions(0);
		
		Time.timeScale = 0.0000001f;
		GameState.Instance.pausedGame = true;
		
		// Recording metadata is written with the current level name and point total before
		// recording is paused.
		if(EveryplayController.Instance.getRecording() || EveryplayController.Instance.getRecordingFinished()) {
			Everyplay.SetMetadata("level", Levels.Instance.getActiveLevelData().displayName);
			Everyplay.SetMetadata("score", PointController.Instance.Points);
		}
		
		EveryplayController.Instance.pauseRecording();
		
		LevelStatsManager.Instance.stopCountingTimeAndSave();
		
		return true;
	}
	
	/// <summary>
	/// Hides the HUD and the separate door button, which hideHud on the GUI controller alone does
	/// not cover.
	/// </summary>
	void hideHud() 
    {
		guiController.hideHud();
		guiController.showDoorInteractionButton(false);
	}
	
	public void resumeGame()
	{
		// Nothing resumes during the countdown; Countdown and startTimeChallenge restore time
		// themselves.
		if(GameState.Instance.timeChallengeStarting)
			return;
		
		InHouseAdDisplaySettings.Instance.disableSpecialEvent();
		
		// Leaving the rate prompt open through a resume records it as displayed.
		if(ratemeAvailable)
        {			
			ratemeAvailable = false;
			RaterController.saveRaterDisplayed(false);
		}

		StaticHelpers.Log("gameflow.resumeGame calls resume recording");
		
		// An open social popup is closed on its own, and play stays paused.
		if (guiController.isSocialPopupVisible ())
		{
			guiController.hideSocialPopup ();
		} else
		{	
		
		guiController.replayer.stopStopCoroutine();
		guiController.replayer.stopShowFrameCoroutine();
		guiController.replayer.hideReplayer();
		EveryplayController.Instance.resumeRecording();
		
		// Closing the shop after a door popup retries the pending gem unlock: if the player now
		// has enough gems, they are deducted, saved and the level is opened. Play resumes in
		// either case.
		if (guiController.isShopVissible())
        {
			guiController.showInappPanel(false);
			
			if (doorController.PopupWasDisplayed && doorController.goToLevelData != null)
            {
				int cost = doorController.goToLevelData.gems;
				
				if (resourcesController.Gems >= cost)
				{
					resourcesController.addResourcesWithoutPrefs(0, -cost);
					resourcesController.saveResources(false, true);
					LevelUnlockController.unlockLevel(cost, doorController.goToLevelData.levelParams);
					
					openLevel(doorController.goToLevelData.levelParams);
				}
			}
			
			actualGameResume();
		}
		else if (guiController.showPopupInQueue())
        {
			if (GameState.Instance.timeChallengeFinished)
            {
				GameState.Instance.timeChallengeFinished = false;
				guiController.showRecord(false);
				guiController.hideDoorInteractionPopup();
				
				reactivateTimeChallengeActivator(3);
			}
            else
            {
				guiController.showPausePopup(false);
			}
		}
		else if (guiController.isSocialPopupVisible ())
		{
			guiController.hideSocialPopup ();
		}
        else
        {
			actualGameResume();
		}			
	}
	}
	
	/// <summary>
	/// Brings play back from any paused state: replay views are closed, recording, audio and time
	/// scale are restored, the HUD is rebuilt from GameState and level-time counting restarts.
	/// </summary>
	void actualGameResume() {
		
		guiController.replayer.stopStopCoroutine();
		guiController.replayer.stopShowFrameCoroutine();
		StaticHelpers.Log("gameflow.actualGameResume calls resume recording");
		guiController.replayer.hideReplayer();
		
		EveryplayController.Instance.resumeRecording();
		AudioListener.volume = 1;
		AudioListener.pause = false;
		
		Time.timeScale = 1;
		guiController.showHud(!GameState.Instance.cinematicAcive, GameState.Instance.timeChallenge, interController.InteractionButtonVisible, true);
		GameState.Instance.pausedGame = false;

		
		LevelStatsManager.Instance.startCountingTime();
		
		guiController.hideDoorInteractionPopup();
		
		// The door button comes back only if a door popup or button had been shown and a target
		// level is still set.
		if ((doorController.PopupWasDisplayed && doorController.GoToLevelData != null) ||
		    (doorController.ButtonWasDisplayed && doorController.GoToLevelData != null))
		{
			guiController.showDoorInteractionButton(true);
		}
		
		// Coming back from the record screen closes it and re-arms activators after 3 seconds;
		// otherwise the pause popup is hidden.
		if (GameState.Instance.timeChallengeFinished)
		{
			GameState.Instance.timeChallengeFinished = false;
			guiController.showRecord(false);
			reactivateTimeChallengeActivator(3);
		}
		else
			guiController.showPausePopup(false);
		
		// The upgrade offer is checked against the current gold and may pause play again at once;
		// the on-start case is left to actualSceneInitialized.
		TimeToUpgradeController.checkConditions(GameplayResources.Instance.Gold);
		if(TimeToUpgradeController.shouldAppear() && !TimeToUpgradeController.shouldAppearOnStart()) {
			pauseTime();
			hideHud();
			
			InteractionController.Instance.activeInteraction = null;
			
			guiController.showUpgradeCharacterPopup();
		}
	}
	
	/// <summary>
	/// First step of the start chain; Invoke runs on scaled time, so the delay only counts down
	/// while the time scale is normal.
	/// </summary>
	public void invokeInitializationSaved(float timeToInitialize) {
		timeToInitializeGame = timeToInitialize;
		startTime = Time.realtimeSinceStartup;
		
		Invoke("actualSceneInitialized", timeToInitialize);
	}
	
	/// <summary>
	/// Delays actualGameStart; called from actualSceneInitialized when no cinematic opens the
	/// level.
	/// </summary>
	public void invokeGameStart(float timeToStartGame) {
		timeToStartGameForCoroutine = timeToStartGame;
		Invoke ("actualGameStart",timeToStartGameForCoroutine);
	}
		
	/// <summary>
	/// With a tutorial present, only a first launch does anything here: time is frozen and the
	/// tutorial moves to its next state. Without one, play starts at full speed, the first-launch
	/// flag is cleared, the timer is reset to the full duration and, if the level was loaded for a
	/// time challenge and has activators, the countdown begins at once.
	/// </summary>
	public void actualGameStart() {
			
		if (TutorialSingleton.Instance != null)
        {
			if(isFirstLaunch && TutorialSingleton.Instance != null) {
				Time.timeScale = 0.0000001f;
				
				TutorialSingleton.Instance.nextState();
			}
		}
        else
        {
			Time.timeScale = 1;
			PrefsKeysMain.setFirstLaunch(false);
			MoveState.Instance.currentMoveState = MoveState.moveState.Walk;

			currentTime = TIME_CHALLENGE_DURATION;
			guiController.updateTimer(formatTime (currentTime), Color.white);
			
			guiController.showHud(true,GameState.Instance.timeChallenge,false,true);
			guiController.updatePoints(0);
		
			LevelStatsManager.Instance.startCountingTime();
		
			EveryplayController.Instance.tryToStartRecordingWithRandomThumbnail(5, 25, 60);
			
			if(GameState.Instance.timeChallenge && timeChallengeActivators.Length > 0)
				startTimeChallengeCount();
		}
		
		AchievementsController.Instance.UpdateWithLevelStart();
		
		MissionController.Instance.callCustomMissions(Levels.Instance.getActiveLevel(), "OpenLevel");
	}
	
	
	
	/// <summary>
	/// Runs once the scene is ready: music starts only when the saved volume is above zero. An
	/// upgrade offer due on start pauses play and replaces the rest of the start chain; otherwise
	/// the scene is marked initialized and play begins through a cinematic interaction or, failing
	/// that, actualGameStart after 2 seconds.
	/// </summary>
	void actualSceneInitialized() {
		
		if (PrefsKeysMain.getMusicVolume(0.0f) > 0.0f && musicPlayer != null)
			musicPlayer.playMusic();
		
		guiController.hideMainLoading();
		MoveState.Instance.currentMoveState = MoveState.moveState.Walk;
		
		TimeToUpgradeController.checkConditions(GameplayResources.Instance.Gold);
		
		if(TimeToUpgradeController.shouldAppearOnStart()) {
			pauseTime();
			hideHud();
			
			InteractionController.Instance.activeInteraction = null;
			
			guiController.showUpgradeCharacterPopup();
		}
        else
        {
			GameState.Instance.initializedScene = true;
			GameState.Instance.cinematicAcive = true;
			if(interController.activeInteraction != null && interController.activeInteraction.type == InteractionController.InteractionType.Cinematic)
				interController.startActiveInteraction();
			else
				invokeGameStart(2f);
			
			MoveState.Instance.isMoving = true;
		}
	}
	
	/// <summary>
	/// Called when the player enters an activator. It is ignored during the first-launch tutorial.
	/// A player who has never started a time challenge gets a paused full popup with the long
	/// description; later players get a short tip. Both confirm through
	/// PopupCallbackManager.startTimeChallenge with this controller as the argument.
	/// </summary>
	public void timeChallengeActivatorEntered() {
		
		if(TutorialSingleton.Instance != null && isFirstLaunch && TutorialSingleton.Instance != null) {
			return;
		}
		
		object[] args = new object[1];
		args[0] = this;
		
		if(PrefsKeys.getTimeChallengesStarted(0) == 0)
        {
			Time.timeScale = 0.0000001f;
			GameState.Instance.pausedGame = true;
			
			guiController.hideHud();
			
			guiController.setInfoData(PopupInfo.infoPopupCloseType.Ok, TIME_CHALLENGE_POPUP_TEXT, PopupInfo.infoPopupPictureType.FirstTimeChallenge, PopupInfoPriority.POPUP_PRIOTITY_TIME_CHALLENGE, false, PopupCallbackManager.startTimeChallenge, args);
			
			guiController.showInfoPopup(true);
		}
        else
        {
			guiController.showTip(true, false, TIME_CHALLENGE_POPUP_TEXT_SHORT, 0.0f, PopupCallbackManager.startTimeChallenge, args);
		}
	}
	
	/// <summary>
	/// Leaving the activator withdraws only the short tip, not the full first-time popup.
	/// </summary>
	public void timeChallengeActivatorLeft() {
		guiController.hideTip();
	}
	
	/// <summary>
	/// Starts the lead-in to a challenge: recording restarts, play freezes and
	/// timeChallengeStarting is set, which blocks pauseTime and resumeGame until startTimeChallenge
	/// clears it. Activators are disabled so the trigger cannot fire again. With a count of 3 the
	/// Countdown coroutine runs; a negative count would start the challenge at once.
	/// </summary>
	public void startTimeChallengeCount()
	{
		guiController.hideTip();
		MissionController.Instance.hideMissionPanel(true);
		
		if(LoadingController.Instance != null)
			LoadingController.Instance.hideLoadingForce();
		
		
		EveryplayController.Instance.restartRecording();
		
		GeneralStatsCounter.Instance.addTimeChallengesStarted(1);
		currentCountdown = TIME_CHALLENGE_COUNTDOWN_CNT;
		
		Time.timeScale = 0.0000001f;
		GameState.Instance.pausedGame = true;
		GameState.Instance.timeChallengeStarting = true;

		for (int c= 0; c < timeChallengeActivators.Length; ++c) {
			timeChallengeActivators[c].desactivate();
		}
		
		if (currentCountdown >= 0)
			StartCoroutine("Countdown");
		else
			startTimeChallenge();
		
	}
	
	/// <summary>
	/// Uses Invoke, so the delay is in scaled time and stalls while play is frozen.
	/// </summary>
	public void reactivateTimeChallengeActivator(float timeToActivate) {
		Invoke("reactivateTC", timeToActivate);
	}
	
	public void reactivateTC() {
		for(int c = 0; c < timeChallengeActivators.Length; ++c) {
			timeChallengeActivators[c].activate(this);
		}
	}
	
	/// <summary>
	/// Ends the countdown and begins timed play: time and pause flags are restored, the timer is
	/// reset to 120 seconds and started, stats and analytics are updated, and PointController
	/// creates the challenge data that endTimeChallenge later saves and reads.
	/// </summary>
	public void startTimeChallenge()
	{
		guiController.showCountDown(TIME_CHALLENGE_START_STRING);
		guiController.hideBigLabel();
		
		Time.timeScale = 1;
		GameState.Instance.pausedGame = false;
		GameState.Instance.timeChallenge = true;
		GameState.Instance.timeChallengeStarting = false;
		
		currentTime = TIME_CHALLENGE_DURATION;
		guiController.updateTimer(formatTime (currentTime), Color.white);
		startTimer();
		
		
		guiController.showHud(true, true, interController.InteractionButtonVisible);
		
		LevelStatsManager.Instance.increaseTimeChallengesStarted();
		PrefsKeys.setLevelKeyInt(Levels.Instance.getActiveLevel(), PrefsKeys.LevelKey.TotalTimeChallengeStarted, Levels.Instance.getActiveLevelData().levelPrefs.timeChallengesStarted);
		
		AnalyticsController.reportTimeChallenge(Levels.Instance.getActiveLevel().makeString(), false, 1);
		AnalyticsController.reportTimeChallengeGA(Levels.Instance.getActiveLevel().makeString(), true, false, 1);
		
		PointController.Instance.createActiveTimeChallengeData();
	}

	/// <summary>
	/// Shows one countdown step and waits one second of real time, because scaled time is frozen
	/// during the countdown. The coroutine then lowers the count and either starts the challenge or
	/// starts itself again for the next step: 3, 2, 1, then start. The label is cleared one second
	/// after the start.
	/// </summary>
	IEnumerator Countdown()
	{
		guiController.showCountDown(currentCountdown.ToString());
		SoundManager.PlaySFX("beep_one", false, 0f, 0.25f);
		pauseEndTime = Time.realtimeSinceStartup + 1;
		while (Time.realtimeSinceStartup < pauseEndTime)
        {
			yield return 0;
		}
		currentCountdown--;
		if (currentCountdown <= 0) {
			SoundManager.PlaySFX("beep_end", false, 0f, 0.15f);
			startTimeChallenge();
			Invoke("sendEmptyStringsAfterCountdown", 1);
		}
        else
        {
			StartCoroutine("Countdown");
		}
	}
	
	/// <summary>
	/// Keeps the unfinished part of the current step and pushes its end far into the future, so the
	/// Countdown wait loop keeps waiting.
	/// </summary>
	public void pauseCountdown() {
		
		tempPauseTime = pauseEndTime - Time.realtimeSinceStartup;
		pauseEndTime = Time.realtimeSinceStartup + 9999999f;
	}
	
	/// <summary>
	/// Restores the saved remainder from now, so the step resumes where it stopped.
	/// </summary>
	public void resumeCountdown() {
		
		Debug.Log ("resume countdown");
		pauseEndTime = Time.realtimeSinceStartup + tempPauseTime;
		tempPauseTime = 0;
	}
	
	void sendEmptyStringsAfterCountdown() {
		guiController.showCountDown(string.Empty);
	}
	
	/// <summary>
	/// Stops an active interaction or starts the pending one; the tip is hidden only when starting.
	/// </summary>
	public void toggleInteraction() {
		if(interController.InteractionActive) {
			interController.stopActiveInteraction();
		} else {
			interController.startActiveInteraction();
			guiController.hideTip();
		}
	}
	
	/// <summary>
	/// The popup data is always stored, but it is shown, and the HUD hidden, only when pauseTime
	/// succeeds and the queue reports a popup shown; on the record screen or during a countdown the
	/// data is just stored.
	/// </summary>
	public void showInfoPopup(PopupInfo.infoPopupCloseType closeType, string text, PopupInfo.infoPopupPictureType picture, int priority = PopupInfoPriority.POPUP_PRIOTITY_LOW, bool titleOnly = false, PopupCallbackManager.popupCallbackMethod callbackMethod = null, params object[] args)
	{
		guiController.setInfoData(closeType, text, picture, priority, titleOnly, callbackMethod, args);
		
		if (pauseTime())
        {
			if (guiController.showPopupInQueue())
            {
				hideHud();
			}
		}
	}
	
	/// <summary>
	/// A paused time challenge goes through restartTimeChallenge; any other case reloads the active
	/// level as it is.
	/// </summary>
	public void restartLevel() {
		if(GameState.Instance.timeChallenge && GameState.Instance.pausedGame) {
			restartTimeChallenge();
		} else {
			openLevel(Levels.Instance.getActiveLevel());
		}
	}
	/// <summary>
	/// A level with no stars and a pending upgrade offer is resumed rather than reloaded; otherwise
	/// it reloads with the time challenge starting at once.
	/// </summary>
	public void restartTimeChallenge() {
		if (TimeToUpgradeController.shouldAppear() && Levels.Instance.getActiveLevelData().levelPrefs.stars == 0)
        {
			resumeGame();
		}
        else
        {		
			openLevel(Levels.Instance.getActiveLevel(), true);
		}
	}
	
	/// <summary>
	/// Gems are deducted in memory and saved before the unlock is recorded and the level opened;
	/// with too few gems the shop opens instead.
	/// </summary>
	public void unlockLevel(int gemCost, LevelParams levelToUnlock)
    {		
		if (resourcesController.Gems >= gemCost)
		{
			resourcesController.addResourcesWithoutPrefs(0, -gemCost);
			resourcesController.saveResources(false, true);
			LevelUnlockController.unlockLevel(gemCost, levelToUnlock);
			
			openLevel(levelToUnlock);
		}
        else
        {
			guiController.showInappPanel(true);
			guiController.hideDoorInteractionPopup();
		}
	}
	
	/// <summary>
	/// If the required level is already unlocked the player is offered to go there; otherwise the
	/// search moves back along its unlock requirements.
	/// </summary>
	public void getTimeChallengeForThisLevel(LevelParams levelRequired) {
		LevelPrefs lp = Levels.Instance.getLevelPrefs(levelRequired);
		
		if (lp.unlocked)
        {
			guiController.hideDoorInteractionPopup();
			
			object[] args = new object[2];
			args[0] = levelRequired;
			args[1] = this;

			LevelData data = Levels.Instance.getLevelData(levelRequired);
			string levelName = string.Empty;
			if(data != null)
				levelName = data.displayName;
		
			showInfoPopup(PopupInfo.infoPopupCloseType.YesNo, Localization.Get("complete previous time challenge") + " " + levelName + ". \n" + Localization.Get("would you like to go there"), PopupInfo.infoPopupPictureType.None, PopupInfoPriority.POPUP_PRIOTITY_LOW, false, PopupCallbackManager.openLevelWithTimeChallenge, args);
		}
        else
        {
			findTimeChallengeForThisLevel(levelRequired, 18);
		}
	}

	/// <summary>
	/// Walks back along the chain of unlock requirements until it reaches an unlocked level and
	/// offers that one. Starting from 18, calls run with 18 down to 0, so at most 19 levels are
	/// checked; if none is unlocked, nothing is shown.
	/// </summary>
	void findTimeChallengeForThisLevel(LevelParams levelRequired, int maxRecursions)
	{
		if(maxRecursions >= 0)
		{
			LevelUnlockRequirments levelUnlockRequirements = null;
			Levels.Instance.findUnlockRequirements(levelRequired, out levelUnlockRequirements);
			LevelPrefs lp = Levels.Instance.getLevelPrefs(levelUnlockRequirements.level);
			
			if (lp.unlocked)
			{
				guiController.hideDoorInteractionPopup();
				
				object[] args = new object[2];
				args[0] = levelUnlockRequirements.level;
				args[1] = this;
				
				LevelData data = Levels.Instance.getLevelData(levelUnlockRequirements.level);
				string levelName = string.Empty;
				if(data != null)
					levelName = data.displayName;
				
				showInfoPopup(PopupInfo.infoPopupCloseType.YesNo, Localization.Get("complete previous time challenge") + " " + levelName + ". \n" + Localization.Get("would you like to go there"), PopupInfo.infoPopupPictureType.None, PopupInfoPriority.POPUP_PRIOTITY_LOW, false, PopupCallbackManager.openLevelWithTimeChallenge, args);
				
				maxRecursions = 0;
			}
			else
			{
				maxRecursions -= 1;
				findTimeChallengeForThisLevel(levelUnlockRequirements.level, maxRecursions);
			}
		}
	}
	
	
	/// <summary>
	/// For an unlocked target, a running time challenge asks first whether to abort it; without one
	/// the level opens directly. A locked target shows the unlock popup and hides the door button.
	/// </summary>
	public void openDoors() {
		if (doorController.GoToLevelData.levelPrefs.unlocked)
        {
			if(GameState.Instance.timeChallenge)
            {
				if(pauseTime())
                {
					hideHud();
					
					UnityEngine.Object[] args = new UnityEngine.Object[1];
					args[0] = this;
					
					showInfoPopup(PopupInfo.infoPopupCloseType.YesNo, Localization.Get("time challenge abort"), PopupInfo.infoPopupPictureType.AbortTimeChallenge, 100, false, PopupCallbackManager.doorAbortTimeChallenge, args);
				}
			}
            else
            {
				openDoorLevel();
			}
		}
        else
        {
			doorController.showUnlockPopup(doorController.activeDoors.levelToOpen);
			guiController.showDoorInteractionButton(false);
		}
	}

	public void openDoorLevel() {
		openLevel(doorController.activeDoors.levelToOpen);
	}
	
	/// <summary>
	/// Tears down the current level before loading the next: music and recording stop, time is
	/// reset to 1, level time is saved, and points of an unfinished time challenge are saved. The
	/// flag is passed on so the new level can start its time challenge at once.
	/// </summary>
	public void openLevel(LevelParams levelToOpen, bool autoTimeChallenge = false) {

		stopMusic();
		
		
		finishRecording();
		guiController.replayer.stopStopCoroutine();
		guiController.replayer.stopShowFrameCoroutine();
		EveryplayController.Instance.stopRecording();
		
		Time.timeScale = 1;

		LevelStatsManager.Instance.stopCountingTimeAndSave();
		
		if(GameState.Instance.timeChallenge && !GameState.Instance.timeChallengeFinished) {
			PointController.Instance.saveTimeChallengePoints();
		}
		
		Levels.Instance.loadLevel(levelToOpen, true, autoTimeChallenge);
	}
	
	/// <summary>
	/// Shares a screenshot with the game link through the native share sheet and logs the click
	/// with the scene name.
	/// </summary>
	public void FBPressed()
	{		
		AnalyticsController.reportFacebookShareClicked(Application.loadedLevelName);
		
		ShareController.Instance.nativeShareScreenshot(Localization.Get("twitter title"), GlobalURLs.getGameLinkWithPlatform());
	}
	
	public void TWPressed() {
		AnalyticsController.reportTwitterShareClicked(Application.loadedLevelName);
		SocialControllerPro.Instance.postTWScreenShot(GlobalURLs.getTwitterGameLinkWithPlatform(), Localization.Get("twitter title"), Localization.Get("twitter description"));
	}
	
	/// <summary>
	/// Called back through SocialControllerInterface; this controller is registered as the receiver
	/// in Start.
	/// </summary>
	public void authorizationFailed() {
		guiController.showSocialPopup(Localization.Get("authorization failed"), false, true, 0, true);
	}
	
	/// <summary>
	/// A granted share reward is reported and shown in the popup; without one only the share itself
	/// is reported.
	/// </summary>
	public void postSuccess() {
		
		SocialRewardController.socialRewardData rewardData = SocialRewardController.grantCurrentReward();
		
		AnalyticsController.reportFacebookShareSuccess(Application.loadedLevelName);
		
		if(rewardData != null)
        {
			AnalyticsController.reportFacebookShareRewarded(Application.loadedLevelName);
			guiController.showSocialPopup(Localization.Get("congratulations"), false, true, rewardData.RewardValue, rewardData.RewardInGold);
			guiController.hideRewardPopup();
		}
	}
	
	public void postCanceled() {
		guiController.showSocialPopup(Localization.Get("post not send"), true, false, 0, true);
	}
	
	public void postFailed() {
		guiController.showSocialPopup(Localization.Get("post not send"), false, true, 0, true);
	}
	
	/// <summary>
	/// During a time challenge the abort confirmation is stored and resumeGame is called to surface
	/// it; otherwise the level is left at once.
	/// </summary>
	public void exitToMenu()
	{
		
		guiController.replayer.stopStopCoroutine();
		guiController.replayer.stopShowFrameCoroutine();
		EveryplayController.Instance.stopRecording();
		if(GameState.Instance.timeChallenge)
        {
			
			UnityEngine.Object[] args = new UnityEngine.Object[1];
			args[0] = this;
			guiController.setInfoData(PopupInfo.infoPopupCloseType.YesNo, Localization.Get("time challenge abort"), PopupInfo.infoPopupPictureType.AbortTimeChallenge, 100, false, PopupCallbackManager.abortTimeChallenge, args);
			resumeGame();
		}
		else
        {
			actualExitToMenu();
		}
	}
	
	public void saveTimeToUpgradePrefs() {
		TimeToUpgradeController.savePrefs();
		
		// Only force-buy indexes 0 and 1 are reported, as 1 and 2; any other value sends nothing.
		int charForceIndex = PrefsKeys.getCharacterForceToBuyIndex(-1);
		if(charForceIndex == 0) {
			AnalyticsTutorials.timeToUpgradeClicked(1);
		} else if(charForceIndex == 1) {
			AnalyticsTutorials.timeToUpgradeClicked(2);
		}
	}
	
	/// <summary>
	/// Leaves the level for the customization scene: points of an unfinished time challenge are
	/// saved before the level is unloaded and the scene changes.
	/// </summary>
	public void actualExitToMenu() {
		
		EveryplayController.Instance.stopRecording();
		Time.timeScale = 1;
		
		LevelStatsManager.Instance.stopCountingTimeAndSave();
		
		SoundManager.SetPitch(1f);

		if(GameState.Instance.timeChallenge && !GameState.Instance.timeChallengeFinished) {
			PointController.Instance.saveTimeChallengePoints();
		}
		
		Levels.Instance.unloadLevel();
		
		Application.LoadLevel(SceneManager.catCustomization);
		
		finishRecording();
		stopMusic();
		
		AMenu.mInstance.showNativeInterstitial(5);
	}
	
	/// <summary>
	/// Same teardown as actualExitToMenu, but loads the level-selection scene.
	/// </summary>
	public void actualExitToChooseLevel() {
		
		EveryplayController.Instance.stopRecording();
		Time.timeScale = 1;
		SoundManager.SetPitch(1f);

		LevelStatsManager.Instance.stopCountingTimeAndSave();
		
		if(GameState.Instance.timeChallenge && !GameState.Instance.timeChallengeFinished) {
			PointController.Instance.saveTimeChallengePoints();
		}
		
		Levels.Instance.unloadLevel();
		
		Application.LoadLevel(SceneManager.chooseLevel);
		
		finishRecording();
		stopMusic();
		
		AMenu.mInstance.showNativeInterstitial(5);
	}
	
	/// <summary>
	/// The shop opens only after pausing succeeds and the internet check passes; on failure
	/// resumeGame is called by name.
	/// </summary>
	public void openShop() {

		if (pauseTime())
        {
			guiController.hideHud();
			InAppController.checkInternetConnectionWithInit(this.gameObject, "openShopGUI", "resumeGame", 1.0f, "resumeGame");
		}
	}
	
	public void openShopGUI() {
		guiController.showInappPanel(true);
	}
	
	public void playRecording() {
		AnalyticsController.reportEveryplayReplayClicked(Application.loadedLevelName);
		EveryplayController.Instance.tryToPlayLastRecording();
	}
	
	public void finishRecording() {
		EveryplayController.Instance.removeRecording();
	}
	
	/// <summary>
	/// Safe to call with no music player set; the call is skipped.
	/// </summary>
	public void stopMusic() {
		
		if (musicPlayer != null)
			musicPlayer.stopMusic();
	}
}
