/*
 * Runs the mission system as one persistent Unity component. On startup it decides whether
 * missions are enabled from the config flag, total play time and whether the panel was ever
 * opened, then fills activeMissions from MissionSingleton, first with tier 0 missions and later
 * with next-tier missions up to maxActiveMissions. Gameplay code reports events through the
 * increase, call and check methods. Each mission's progress is measured against a baseline taken
 * at activation, and the mission completes once it reaches requiredValue. Completion drives the
 * badge, the notification counter or the tutorial. Claiming pays gems, puts the next mission into
 * the same slot and holds the cloud save until no slot is mid-claim; after login, a set of read
 * flags gates a full reset and re-initialization.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionController : MonoBehaviour {

	/// <summary>
	/// Set while the in-level tutorial runs; hideMissionPanel ends the tutorial when it finds this
	/// set, and claimMission forwards claims to the tutorial.
	/// </summary>
	public bool tutorialActive;

	/// <summary>
	/// One-shot triggers read in Update; each is cleared before its action runs, so setting one
	/// fires the action once.
	/// </summary>
	public bool initialize;
	public bool checkProgress;
	public bool loadTier0Missions;

	public bool panelVisible;
	public bool buttonVisible;

	/// <summary>
	/// Persisted counters, reloaded by loadFromPrefs; missionsCompleted minus missionsClaimed is
	/// the number shown on the mission notification.
	/// </summary>
	public bool missionsInitialized;
	public int missionsCompleted;
	public int missionsClaimed;
	public bool hasSeenMissions;

	/// <summary>
	/// Set when missions first switch on outside the main menu, so that OnLevelWasLoaded opens the
	/// panel on the next main menu load.
	/// </summary>
	bool showOnMenuStart;
	bool showButtonOnMenuStart;

	public List<Mission> activeMissions;

	public bool missionsEnabled;


	static MissionController instance;

	GameGUIController gameGui;
	GameflowController gameflow;

	/// <summary>
	/// Set on the multiplayer tutorial path so that missionButtonShown shows the completed badge
	/// once the button appears, instead of pausing the match for the tutorial.
	/// </summary>
	bool willingToShowBadge;
	bool rewardAnimationActive;

	public bool willingToRefreshMissionsAfterLogin;

	/// <summary>
	/// Login read flags; conditionsAfterLogin needs all of them, together with
	/// willingToRefreshMissionsAfterLogin, before it refreshes missions.
	/// </summary>
	public bool entitiesReadAb;
	public bool entitiesReadMissions;
	public bool statiscticsRead;
	public bool attributesRead;
	public bool globalPropertiesRead;

	NetworkGameStateMachine gameStateMachine;

	/// <summary>
	/// claiming1 to claiming3 mark slots 0 to 2 whose claim is in progress; updateCloud marks a
	/// pending cloud save that waits until all three are clear.
	/// </summary>
	bool updateCloud;
	bool claiming1;
	bool claiming2;
	bool claiming3;


	/// <summary>
	/// Returns the scene's existing controller, or creates one on a new GameObject, and keeps it
	/// across scene loads; OnDestroy clears the cached reference.
	/// </summary>
	public static MissionController Instance {
		get {
			if(instance == null){
				instance = FindObjectOfType(typeof(MissionController)) as MissionController;

				if (instance == null) {
					GameObject obj = new GameObject("MissionController");
					instance = obj.AddComponent<MissionController>();
				}

				DontDestroyOnLoad(instance.gameObject);
			}

			return instance;
		}
	}
	
	void Awake () {
		// Resets the config flag before the saved mission settings are read, then prepares
		// MissionSingleton before this controller, because Initialize and everything after it read
		// missions from it.
		MissionConfigData.MISSIONS_ENABLED = false;
		BraincloudPrefsManager.readMissionSettingsFromPrefs();

		MissionSingleton.Instance.Initialize();
		Instance.Initialize();
	}

	void Initialize(){

		loadFromPrefs();

		// Enabled needs the config flag plus either enough play time or a panel opened before; for
		// example, with a threshold of 300 and 120 played, missions stay off until the panel has
		// been seen.
		missionsEnabled = MissionConfigData.MISSIONS_ENABLED && (PrefsKeysMain.getTotalTimePlayed() > MissionConfigData.minGameplayTimeRequiredToActivateMissions || hasSeenMissions);

		if(missionsEnabled){
			StaticHelpers.Log("MissionController.Initialize. enabled");
			LoadAllActiveMissions(true);

		} else if(MissionConfigData.MISSIONS_ENABLED) {

			StaticHelpers.Log("MissionController.Initialize. Config ENABLED");
			// The config allows missions but play time is short, so checkEnabled polls every 5
			// seconds, after a first 5-second delay, until the threshold passes.
			InvokeRepeating("checkEnabled", 5, 5);

		} else {

			// Config disables missions: every controller field is cleared and all missions are
			// deactivated in MissionSingleton.
			reset(true);

			StaticHelpers.Log("MissionController.Initialize. all DISABLED");
		}
	}

	/// <summary>
	/// Polling target started by Initialize; it stops itself and loads missions once the enabled
	/// rule holds.
	/// </summary>
	void checkEnabled(){

		StaticHelpers.Log("MissionController.CheckEnabled");

		missionsEnabled = MissionConfigData.MISSIONS_ENABLED && (PrefsKeysMain.getTotalTimePlayed() > MissionConfigData.minGameplayTimeRequiredToActivateMissions || hasSeenMissions);

		if(missionsEnabled){

			CancelInvoke("checkEnabled");
			// Passes false, so a first load reached by polling activates only tier 0 missions.
			LoadAllActiveMissions(false);
		}
	}

	void loadFromPrefs(){

		missionsCompleted = PrefsKeysMissions.getMissionsCompleted();
		missionsClaimed = PrefsKeysMissions.getMissionsClaimed();
		hasSeenMissions = PrefsKeysMissions.getMissionsPanelOpened() > 0;
		missionsInitialized = PrefsKeysMissions.getMissionsInitialized();

	}

	/// <summary>
	/// On first setup, builds the active list from tier 0 missions; on later launches, restores
	/// saved missions and tops them up.
	/// </summary>
	void LoadAllActiveMissions(bool firstTime){

		StaticHelpers.Log("MissionController.loadAllActiveMissions");
		// When every mission was skipped, missions are disabled and their UI hidden; execution
		// still continues into the loading below.
		if(MissionSingleton.Instance.checkIfAllMissionsWhereSkipped()){
			missionsEnabled = false;

			CancelInvoke("checkEnabled");

			hideMissionPanel(false);
			hideMissionButton();

		}

		if(!missionsInitialized) {

			StaticHelpers.Log("MissionController.loadAllActiveMissions NOT INITIALIZED");

			// Tier 0 only, when play time is below the threshold (enabled because the panel was
			// seen) or the load came from polling. Otherwise tier 0 missions are activated, all
			// skipped and replaced with next-tier missions.
			if(PrefsKeysMain.getTotalTimePlayed() < MissionConfigData.minGameplayTimeRequiredToActivateMissions || !firstTime) {
				activateAllTier0Missions();
				StaticHelpers.Log("MissionController.loadAllActiveMissions activate iter 0");
			} else {
				activateAllTier0Missions();
				skipTier0Missions(true);
				loadAndActivateAllMissions();
				StaticHelpers.Log("MissionController.loadAllActiveMissions activate next tiers");

				if(MissionConfigData.MISSIONS_ENABLED){
					StaticHelpers.Log("MissionController.loadAllActiveMissions. MISSIONS ENABLED. show gui");

					// Outside the main menu, the panel opens on the next main menu load; inside
					// it, only the button is queued.
					if(Application.loadedLevelName != SceneManager.mainMenu){
						showOnMenuStart = true;
					} else {
						showButtonOnMenuStart = true;
					}
				}
			}

			missionsInitialized = true;
			// Persisted so the next launch takes the restore branch below.
			PrefsKeysMissions.setMissionsInitialized(true);

		} else {

			StaticHelpers.Log("MissionController.loadAllActiveMissions INITIALIZED");
			// Restores the saved active missions first, so loadAndActivateAllMissions only adds
			// missions for the empty slots.
			loadActiveMissions();
			loadAndActivateAllMissions();

			if(MissionConfigData.MISSIONS_ENABLED && activeMissions.Count <= MissionConfigData.maxActiveMissions){

				StaticHelpers.Log("MissionController.loadAllActiveMissions SHOW BUTTON ON MENU START");
				showButtonOnMenuStart = true;
			}
		}
	}

	/// <summary>
	/// Scene controllers are looked up again on every load because they belong to the scene; the
	/// mission UI is hidden and then shown again after a short delay that depends on the scene.
	/// </summary>
	void OnLevelWasLoaded () {

		Debug.Log("level was loaded: " + Application.loadedLevelName);


		//If we're going to logout we don't want to wire the Gui Controller. In this case, mission's GUI Controller
		//will be already destroyed and wire process will fail
		if (Application.loadedLevelName == SceneManager.logoutHandler)
			return;
		
		// Drops a button show still pending from the previous scene before scheduling a new one.
		CancelInvoke("tryToShowMissionButton");

		gameGui = (GameGUIController) FindObjectOfType(typeof(GameGUIController));
		gameflow = (GameflowController) FindObjectOfType(typeof(GameflowController));
		gameStateMachine = (NetworkGameStateMachine) FindObjectOfType(typeof(NetworkGameStateMachine));


		// Closes the panel if open (which may show the button), then the next call hides the
		// button, so each scene starts with both hidden.
		hideMissionPanel(true);
		hideMissionButton();

		if(Application.loadedLevelName == "MainMenu"){
			if(showOnMenuStart){
				Invoke("showMissionPanelFirstTime", .25f);
			} else {
				Invoke("tryToShowMissionButton", .2f);
			}
			// After the first main menu load, the button flag just follows missionsEnabled and the
			// one-time panel request is used up.
			showButtonOnMenuStart = missionsEnabled;
			showOnMenuStart = false;

		} else if(Application.loadedLevelName == "ChooseLevel"){
			Invoke("tryToShowMissionButton", .25f);
		} else if(Application.loadedLevelName == "CatCustomization"){
			Invoke("tryToShowMissionButton", .25f);
		} else if(Application.loadedLevelName == "MultiplayerSelection"){
			Invoke("tryToShowMissionButton", .03f);
		}
	}

	void showMissionPanelFirstTime(){
		showOnMenuStart = false;
		MissionAnalytics.reportSeenPanel(false, true, "NONE");

		showMissionPanel();
	}

	/// <summary>
	/// Asks MissionSingleton for the next mission until maxActiveMissions is reached or none
	/// remain; for example, with a maximum of 3 and 2 active, one call is made and a false answer
	/// leaves 2 missions.
	/// </summary>
	public void loadAndActivateAllMissions(){

		// Placeholder only; getNextMission assigns mission through its out parameter.
		Mission mission = new Mission();

		activeMissions = MissionSingleton.Instance.getActiveMissions();

		while(activeMissions.Count < MissionConfigData.maxActiveMissions && MissionSingleton.Instance.getNextMission(activeMissions, out mission)){
			addActiveMission(mission);
		}

	}

	/// <summary>
	/// Debug hooks: the three flags above, and forceComplete entries 0 to 2 that map to
	/// activeMissions slots 0 to 2.
	/// </summary>
	void Update () {
	
		if(initialize){
			initialize = false;
			Instance.setAllActivatedMissionParams();
		}

		if(checkProgress){
			checkProgress = false;
			Instance.checkAllActiveMissionsProgress();
		}

		if(loadTier0Missions){
			loadTier0Missions = false;
			instance.activateAllTier0Missions();
		}

		if(forceComplete[0] && activeMissions.Count > 0 && activeMissions[0] != null){
			// Overrides progress with a large value, so the completion check passes for any
			// smaller requiredValue.
			checkMissionProgress(activeMissions[0], 999999999);
			forceComplete[0] = false;
		}

		if(forceComplete[1] && activeMissions.Count > 1 && activeMissions[1] != null){
			checkMissionProgress(activeMissions[1], 999999999);
			forceComplete[1] = false;
		}

		if(forceComplete[2] && activeMissions.Count > 2 && activeMissions[2] != null){
			checkMissionProgress(activeMissions[2], 999999999);
			forceComplete[2] = false;
		}
	}

	/// <summary>
	/// Takes each mission's baseline: the counter's value at activation, which checkMissionProgress
	/// later subtracts. For example, 40 combos at activation and 45 later give progress 5.
	/// </summary>
	public void setActivatedMissionParams(Mission mission){

		mission.progress = 0;

		switch (mission.type) {
			case Mission.Type.Combos:
				mission.valueOnActivation = PrefsKeysCombo.getTotalCombosCompleted();
				break;	
			case Mission.Type.CompleteTimeChallange:				
				mission.valueOnActivation = PrefsKeys.getTimeChallengesFinished();
				break;
			case Mission.Type.Custom:
				mission.valueOnActivation = 0;
				break;
			case Mission.Type.Destroy:
				mission.valueOnActivation = 0;
				break;
			case Mission.Type.PlayMultiRounds:
				mission.valueOnActivation = PrefsKeysMultiplayer.getMultiplayerRoundsCompleted();				
				break;
			case Mission.Type.Purchase:
				mission.valueOnActivation = 0;
				break;
			case Mission.Type.ScoreOneRun:	
				// ScoreOneRun uses the level's absolute record rather than a difference, so
				// progress starts at the current record.
				mission.progress = PrefsKeys.getLevelKeyInt(mission.requiredLevels[0], PrefsKeys.LevelKey.Record);
				mission.valueOnActivation = PrefsKeys.getLevelKeyInt(mission.requiredLevels[0], PrefsKeys.LevelKey.Record);
				mission.adjustDynamicProgressOneRun();

				// A record already at or above the target completes the mission on activation.
				if(mission.progress >= mission.requiredValue){ //Complete when it is already reached
					CompleteMission(mission);
				}

				break;
			case Mission.Type.ScoreTotal:
				if(mission.condition == Mission.Condition.All){					
					mission.valueOnActivation = PrefsKeys.getTotalPointsFreePlay() + PrefsKeys.getTotalPointsTimeChallenge() + PrefsKeysMultiplayer.getTotalPointsMultiplayer();
				} else if(mission.condition == Mission.Condition.Multi) {
					mission.valueOnActivation = PrefsKeysMultiplayer.getTotalPointsMultiplayer();					
				} else if(mission.condition == Mission.Condition.Single) {
					mission.valueOnActivation = PrefsKeys.getTotalPointsFreePlay() + PrefsKeys.getTotalPointsTimeChallenge();
				} else if(mission.condition == Mission.Condition.Level) {

					// The Level condition's baseline is the sum of PointsCollected over every
					// required level.
					mission.valueOnActivation = 0;
					foreach(LevelParams level in mission.requiredLevels) {
						mission.valueOnActivation += PrefsKeys.getLevelKeyInt(level, PrefsKeys.LevelKey.PointsCollected);
					}
				}
				break;
			case Mission.Type.StartTimeChallange:
				mission.valueOnActivation = PrefsKeys.getTimeChallengesStarted();
				break;
			case Mission.Type.WinInARow:
				mission.valueOnActivation = PrefsKeysMultiplayer.getGamesWonInTheRow();
				break;
			case Mission.Type.WinMultiRounds:
				mission.valueOnActivation = PrefsKeysMultiplayer.getMultiplayerRoundsWon();
				break;
		}

		// Stored so CompleteMission can compute the play time taken to finish.
		mission.gameplayTimeWhenActivated = PrefsKeysMain.getTotalTimePlayed();
		mission.saveToPrefs();
	}

	/// <summary>
	/// Recomputes progress from the current counters minus the baseline, saves it and refreshes the
	/// panel row when it changed, and completes the mission when it is active and has reached
	/// requiredValue.
	/// </summary>
	public void checkMissionProgress(Mission mission, int overrideprogress = -1){


		// Reads the flag on Instance, not on this component.
		if(!Instance.missionsEnabled)
			return;

		switch (mission.type) {
			case Mission.Type.Combos:
				mission.progress = PrefsKeysCombo.getTotalCombosCompleted() - mission.valueOnActivation;
				break;

			case Mission.Type.CompleteTimeChallange:
				mission.progress = PrefsKeys.getTimeChallengesFinished() - mission.valueOnActivation;
				break;

			// Custom, Destroy and Purchase keep the progress built up through customCall or
			// increaseProgress; it is only clamped and checked here.
			case Mission.Type.Custom:
				break;

			case Mission.Type.Destroy:
				break;
			
			case Mission.Type.PlayMultiRounds:
				mission.progress = PrefsKeysMultiplayer.getMultiplayerRoundsCompleted() - mission.valueOnActivation;
				break;

			case Mission.Type.Purchase:
				break;

			case Mission.Type.ScoreOneRun:
				int pointsInCurrentRun = 0;
				// Live points count only in single-player while the required level is the active
				// one; the larger of the stored record and the current run wins.
				if(!GameState.MultiplayerMode && Levels.Instance.isLevelActive && Levels.Instance.getActiveLevel().makeString() == mission.requiredLevels[0].makeString()){
					pointsInCurrentRun = PointController.Instance.Points;
				}
				mission.progress = Mathf.Max(PrefsKeys.getLevelKeyInt(mission.requiredLevels[0], PrefsKeys.LevelKey.Record),pointsInCurrentRun);
				break;

			case Mission.Type.ScoreTotal:
				if(mission.condition == Mission.Condition.All){
					mission.progress = PrefsKeys.getTotalPointsFreePlay() + PrefsKeys.getTotalPointsTimeChallenge() + PrefsKeysMultiplayer.getTotalPointsMultiplayer() - mission.valueOnActivation;
				} else if(mission.condition == Mission.Condition.Multi) {
					mission.progress = PrefsKeysMultiplayer.getTotalPointsMultiplayer() - mission.valueOnActivation;
				} else if(mission.condition == Mission.Condition.Single) {
					mission.progress = PrefsKeys.getTotalPointsFreePlay() + PrefsKeys.getTotalPointsTimeChallenge() - mission.valueOnActivation;
				} else if(mission.condition == Mission.Condition.Level) {
					
					// Starts at the negative baseline and adds each level's points, which mirrors
					// how setActivatedMissionParams built that baseline.
					mission.progress = -mission.valueOnActivation;
					foreach(LevelParams level in mission.requiredLevels) {
						mission.progress += PrefsKeys.getLevelKeyInt(level, PrefsKeys.LevelKey.PointsCollected);
					}
				}

				break;

			case Mission.Type.StartTimeChallange:
				mission.progress = PrefsKeys.getTimeChallengesStarted() - mission.valueOnActivation;
				break;

			case Mission.Type.WinInARow:
				mission.progress = PrefsKeysMultiplayer.getGamesWonInTheRow() - mission.valueOnActivation;
				break;

			case Mission.Type.WinMultiRounds:
				mission.progress = PrefsKeysMultiplayer.getMultiplayerRoundsWon() - mission.valueOnActivation;
				break;
		}

		// The default of -1 means no override; any value of 0 or more replaces the computed
		// progress.
		if(overrideprogress >= 0){
			mission.progress = overrideprogress;
		}

		// Clamps drops below the baseline to 0; for example, a win streak reset to 2 against a
		// baseline of 5 gives -3, which becomes 0.
		mission.progress = Mathf.Max(0,mission.progress);

		// Saves only when progress differs from the last shown value. With the panel open and the
		// mission in the list, its row is redrawn and marked as seen.
		if((mission.progress != mission.lastSeenProgress)){
			mission.saveToPrefs();	

			if(panelVisible){

				int index = getActiveMissionIndex(mission);

				if(index >= 0){
					mission.lastSeenProgress = mission.progress;
					setMission(index, mission);
				}
			}
		}

		// Only Active missions complete, so repeated checks never complete a mission twice.
		if(mission.progress >= mission.requiredValue && mission.state == Mission.State.Active){
			CompleteMission(mission);
		}
	}

	/// <summary>
	/// A null mission, or one whose description is null or empty, clears the GUI slot; otherwise
	/// the slot is filled and the mission saved.
	/// </summary>
	void setMission(int index, Mission mission){

		if(!MissionConfigData.MISSIONS_ENABLED)
			return;

		if(mission == null || mission.description == string.Empty || mission.description == null){
			MissionGUIController.Instance.setMission(index, null);
		} else {
			MissionGUIController.Instance.setMission(index, mission.getMissionEntry());
			mission.saveToPrefs();			
		}
	}

	/// <summary>
	/// Records the play time from activation to completion and raises the completed counter. The
	/// first completion trims extra tier 0 missions, and the result is a badge, or the tutorial
	/// when the panel was never opened.
	/// </summary>
	public void CompleteMission(Mission mission){

		mission.gameplayTimeWhenCompleted = PrefsKeysMain.getTotalTimePlayed() - mission.gameplayTimeWhenActivated;
		mission.changeState(Mission.State.Completed);

		if(missionsCompleted == 0){
			skipTier0Missions();
		}

		missionsCompleted ++;
		PrefsKeysMissions.setMissionsCompleted(missionsCompleted);

		if(hasSeenMissions){
			if(!panelVisible){
				showMissionCompletedBadge();			
			}
		} else {
			startMissionTutorial();
		}

		// Tier 0 activation is reported here, at completion, because activateMission reports only
		// tiers above 0.
		if(mission.tier <= 0){
			MissionAnalytics.reportMissionActivated(mission.GetID(), missionsCompleted);
		}

		MissionAnalytics.reportMissionCompleted(mission.GetID(), missionsCompleted, mission.gameplayTimeWhenCompleted);
	}

	void showMissionCompletedBadge(){

		if(!MissionConfigData.MISSIONS_ENABLED)
			return;

		if(MissionGUIController.Instance != null){
			MissionGUIController.Instance.showMissionCompletedBadge(true);		
			// The notification shows unclaimed completions; for example, 5 completed and 3 claimed
			// show 2.
			showMissionNotification(missionsCompleted - missionsClaimed);
		}
	}

	public void missionBadgeHidden(){
	}


	/// <summary>
	/// When the button appears, a deferred badge from the multiplayer tutorial path wins; otherwise
	/// the unclaimed count is shown unless a reward animation is running.
	/// </summary>
	public void missionButtonShown(){
		if(willingToShowBadge){

			hasSeenMissions = true;
			showMissionCompletedBadge();
			willingToShowBadge = false;
		} else {
			if(!rewardAnimationActive){
				showMissionNotification(missionsCompleted - missionsClaimed);
			}
		}
	}

	void showMissionNotification(int number){
		if(!MissionConfigData.MISSIONS_ENABLED)
			return;

		MissionGUIController.Instance.showMissionNotificationNumber(number > 0, number);
	}

	/// <summary>
	/// In a single-player level, hides the joystick and slows time nearly to a stop before the
	/// tutorial. Multiplayer instead counts a panel opening, shows the button and defers the badge.
	/// </summary>
	public void startMissionTutorial(){
		if(!MissionConfigData.MISSIONS_ENABLED)
			return;

		MissionGUIController.Instance.setMissionsCompleted(missionsClaimed);

		if(Levels.Instance.isLevelActive){
			if(gameGui != null && !GameState.MultiplayerMode){
				gameGui.hideJoystick();
			}

			if(!GameState.MultiplayerMode){
				Time.timeScale = .0000001f;
			}
		}

		// Moves the completed mission to slot 0 before the tutorial or analytics look at
		// activeMissions[0].
		correctOrderForTutorial();

		if(GameState.MultiplayerMode){
			willingToShowBadge = true;
			PrefsKeysMissions.addMissionsPanelOpened(1);
			showMissionButton();

			if(activeMissions[0] != null && activeMissions[0].state == Mission.State.Completed){
				MissionAnalytics.reportButtonShown(activeMissions[0].GetID());
			} else {
				MissionAnalytics.reportButtonShown("NONE");
			}
		} else {
			if(MissionTutorial.Instance != null) {
				MissionTutorial.Instance.startTutorial();
			}
			
			tutorialActive = true;
		}
	}

	public void finishTutorial(){

		tutorialActive = false;

		if(MissionTutorial.Instance != null) {
			MissionTutorial.Instance.finishTutorial();
		}

	}

	/// <summary>
	/// Rotates the list so that the first Completed mission sits at index 0, with the earlier
	/// missions appended in order. For example, [A active, B completed, C active] becomes [B, C,
	/// A]. The list is expected to hold a Completed mission.
	/// </summary>
	public void correctOrderForTutorial(){
		if(activeMissions[0].state != Mission.State.Completed){
			List<Mission> notCompleted = new List<Mission>();
			notCompleted.Add(activeMissions[0]);
			activeMissions.RemoveAt(0);
			
			while(activeMissions[0].state != Mission.State.Completed){
				notCompleted.Add(activeMissions[0]);
				activeMissions.RemoveAt(0);
			}
			
			foreach(Mission m in notCompleted){
				activeMissions.Add(m);
			}
		}
	}

	/// <summary>
	/// Opens the panel: marks missions as seen and counts the opening, fills every row and syncs
	/// lastSeenProgress, clears the notification, hides the button and pauses single-player play.
	/// </summary>
	public void showMissionPanel(){

		if(!MissionConfigData.MISSIONS_ENABLED)
			return;

		hasSeenMissions = true;

		PrefsKeysMissions.addMissionsPanelOpened(1);

		MissionGUIController.Instance.showPanel(true);

		for(int i = 0; i < activeMissions.Count; i++){

			// Empty slots left by claimMission are shown as cleared rows.
			if(activeMissions[i] == null)
				setMission(i, null);
			else {
				setMission(i, activeMissions[i]);
				activeMissions[i].lastSeenProgress = activeMissions[i].progress;
			}
		}

		showMissionNotification(0);
		hideMissionButton();

		panelVisible = true;

		MissionGUIController.Instance.setMissionsCompleted(missionsClaimed);

		if(Levels.Instance.isLevelActive) {

			if(gameGui != null) {
				if(GameState.MultiplayerMode)
					gameGui.hideJoystick();
				else
					gameGui.showHud(false, false, GameState.Instance.timeChallenge, false, true);
			}

			if(!GameState.MultiplayerMode){

				Time.timeScale = .0000001f;
				// A time challenge countdown is paused along with time, and hideMissionPanel
				// resumes it.
				if(gameflow != null && GameState.Instance.timeChallengeStarting) {
					gameflow.pauseCountdown();
				}
			}
		}

		if(tutorialActive) {
			if(MissionTutorial.Instance != null) {
				MissionTutorial.Instance.showPanel();
			}

			// Analytics receives slot 0's ID only when that mission is completed, otherwise NONE.
			MissionAnalytics.reportSeenPanel(true, false, activeMissions[0] == null || activeMissions[0].state != Mission.State.Completed ? "NONE" : activeMissions[0].GetID());
		} else {
			MissionAnalytics.reportSeenPanel(false, false, activeMissions[0] == null || activeMissions[0].state != Mission.State.Completed ? "NONE" : activeMissions[0].GetID());
		}

	}

	/// <summary>
	/// Does nothing unless the panel is open; otherwise it reverses showMissionPanel's HUD,
	/// joystick and time changes, ends the tutorial and may run a pending cloud save.
	/// </summary>
	public void hideMissionPanel(bool shouldShowButtonAfter = true){

		if(!panelVisible)
			return;

		if(MissionGUIController.Instance != null){
			MissionGUIController.Instance.showPanel(false);
		}

		if(!MissionConfigData.MISSIONS_ENABLED)
			return;

		if(shouldShowButtonAfter){
			showMissionButton();
		}

		panelVisible = false;

		if(Levels.Instance.isLevelActive) {

			if(gameGui != null) {
				if(GameState.MultiplayerMode){
					if(gameStateMachine != null){
						// In multiplayer the joystick returns only during Round or Countdown;
						// without a state machine in the scene it always returns.
						if(gameStateMachine.CurrentState == NetworkGameState.Round || gameStateMachine.CurrentState == NetworkGameState.Countdown) {
							gameGui.showJoystick();
						}
					} else {
						gameGui.showJoystick();
					}

				} else {
					gameGui.showHud(!GameState.Instance.cinematicAcive, !GameState.Instance.cinematicAcive, GameState.Instance.timeChallenge, InteractionController.Instance.activeInteraction != null && !GameState.Instance.cinematicAcive, true);
				}
			}

			if(!GameState.MultiplayerMode){

				if(gameflow != null && GameState.Instance.timeChallengeStarting) {
					gameflow.resumeCountdown();
				}

				// While a time challenge is starting, time scale is left alone and only the
				// countdown resumes.
				if(!GameState.Instance.timeChallengeStarting){
					Time.timeScale = 1f;
				}
			}
		}

		if(tutorialActive) {
			finishTutorial();
		}

		// A pending save runs now when no claim is in progress. If claims are in progress and no
		// save is pending, one is marked pending for claimMission to run later.
		if(updateCloud){
			if(!claiming1 && !claiming2 && !claiming3){
				updateCloud = false;
				CloudPrefsManager.Instance.tryToUpdateAllData();
			}
		} else if(claiming1 || claiming2 || claiming3){
			updateCloud = true;
		}
	}

	public void showMissionButton(){

		if(!MissionConfigData.MISSIONS_ENABLED)
			return;

		MissionGUIController.Instance.showMissionButton(true);
		buttonVisible = true;
	}

	public void hideMissionButton(){

		if(MissionGUIController.Instance != null){
			MissionGUIController.Instance.showMissionButton(false);
		}

		buttonVisible = false;
	}

	/// <summary>
	/// The button appears only after the panel has been opened at least once.
	/// </summary>
	public void tryToShowMissionButton(){
		if(missionsEnabled && hasSeenMissions)
			showMissionButton();
	}

	public void setAllActivatedMissionParams(){

		int count = activeMissions.Count;

		for(int i = 0; i < count; i++){
			
			setActivatedMissionParams(activeMissions[i]);
		}
	}

	/// <summary>
	/// Walks the list backwards with a bounds check, because a completion can reach
	/// skipTier0Missions and remove entries mid-loop.
	/// </summary>
	public void checkAllActiveMissionsProgress(){

		int count = activeMissions.Count - 1;

		for(int i = count; i >= 0; i--){
			
			if(i < activeMissions.Count && activeMissions[i] != null){
				checkMissionProgress(activeMissions[i]);
			}
		}
	}

	public void checkActiveMissionsProgressWithType(Mission.Type type){

		int count = activeMissions.Count - 1;

		for(int i = count; i >= 0; i--){
			
			if(i < activeMissions.Count && activeMissions[i] != null && activeMissions[i].type == type){
				checkMissionProgress(activeMissions[i]);
			}
		}
	}

	/// <summary>
	/// Adds val to active Destroy missions whose mode and level conditions match and whose required
	/// items match itemId.
	/// </summary>
	public void increaseDestroyMissions(string itemId, int val){

		int count = activeMissions.Count;

		for(int i = count - 1; i >= 0; i--){

			if(i >= activeMissions.Count) continue;

			if(activeMissions[i] != null && activeMissions[i].type == Mission.Type.Destroy && activeMissions[i].state == Mission.State.Active){

				// Multi missions count only in multiplayer, and Single missions only outside it.
				if((activeMissions[i].condition == Mission.Condition.Multi && !GameState.MultiplayerMode) || (activeMissions[i].condition == Mission.Condition.Single && GameState.MultiplayerMode)){
					continue;
				}

				// Level missions count only while the active level is one of the required levels,
				// compared through makeString.
				if(activeMissions[i].condition == Mission.Condition.Level){
					if(!Levels.Instance.isLevelActive){
						continue;
					}

					bool notInTheList = true;

					LevelParams foundItLevel = Levels.Instance.getActiveLevel();
					for(int lvls = 0; lvls < activeMissions[i].requiredLevels.Count; lvls++){
						if(activeMissions[i].requiredLevels[lvls].makeString() == foundItLevel.makeString()){
							notInTheList = false;
							break;
						}
					}

					if(notInTheList){
						continue;
					}

				}

				// The exact test compares the lowercased ID with the entries as stored. The
				// fallback lowercases both sides and matches by substring, so "Crate" matches
				// "wooden_crate" when exactItemNames is false. Several matching entries still add
				// progress only once.
				if(activeMissions[i].requiredItems.Contains(itemId.ToLower())){

					increaseMissionProgress(activeMissions[i], val);
				} else if(!activeMissions[i].exactItemNames){

					int reqItmsCount = activeMissions[i].requiredItems.Count;

					for(int j = 0; j < reqItmsCount; j++){

						if(activeMissions[i].requiredItems[j].ToLower().Contains(itemId.ToLower())){
							increaseMissionProgress(activeMissions[i], val);
							break;						
						}
					}
				}
			}
		}
	}

	public void increaseMissionProgress(Mission mission, int val){
		
		mission.increaseProgress(val);
		checkMissionProgress(mission);
	}

	/// <summary>
	/// Forwards a custom event with its level to each active Custom mission, then rechecks it.
	/// </summary>
	public void callCustomMissions(LevelParams levelOrig, string customId){

		int count = activeMissions.Count - 1;

		for(int i = count; i >= 0; i--){

			if(i >= activeMissions.Count) continue;

			if(activeMissions[i] != null && activeMissions[i].type == Mission.Type.Custom && activeMissions[i].state == Mission.State.Active){
				activeMissions[i].customCall(levelOrig, customId);

				checkMissionProgress(activeMissions[i]);
			}
		}
	}

	/// <summary>
	/// Same as the overload above, but for events without a level.
	/// </summary>
	public void callCustomMissions(string customId){

		int count = activeMissions.Count - 1;

		for(int i = count; i >= 0; i--){
			
			if(i >= activeMissions.Count) continue;

			if(activeMissions[i] != null && activeMissions[i].type == Mission.Type.Custom && activeMissions[i].state == Mission.State.Active){
				activeMissions[i].customCall(customId);
				checkMissionProgress(activeMissions[i]);
			}
		}
	}

	/// <summary>
	/// Takes a new baseline from the current streak, so the progress of each active WinInARow
	/// mission restarts at 0.
	/// </summary>
	public void resetWonInTheRow(){

		int count = activeMissions.Count - 1;

		for(int i = count; i >= 0; i--){

			if(i >= activeMissions.Count) continue;

			if(activeMissions[i] != null && activeMissions[i].type == Mission.Type.WinInARow && activeMissions[i].state == Mission.State.Active){
				setActivatedMissionParams(activeMissions[i]);
				checkMissionProgress(activeMissions[i]);
			}
		}
	}

	/// <summary>
	/// A purchase counts by 1 for active Purchase missions whose requiredItems contain the enum
	/// value's name.
	/// </summary>
	public void increaseBuyStuff(PrefsKeys.StuffType stuffType){

		int count = activeMissions.Count - 1;

		for(int i = count; i >= 0; i--){
			
			if(i >= activeMissions.Count) continue;
			
			if(activeMissions[i] != null && activeMissions[i].type == Mission.Type.Purchase && activeMissions[i].state == Mission.State.Active && activeMissions[i].requiredItems.Contains(stuffType.ToString())){
				increaseMissionProgress(activeMissions[i], 1);
			}
		}
	}

	/// <summary>
	/// Replaces activeMissions with every tier 0 mission. activateMission already sets each
	/// baseline, and the final call sets them all again.
	/// </summary>
	public void activateAllTier0Missions() {

		activeMissions = MissionSingleton.Instance.getTier0Missions();

		for(int i = 0; i < activeMissions.Count; i++) {
			activateMission(activeMissions[i]);
		}

		setAllActivatedMissionParams();
	}

	/// <summary>
	/// Skips active missions from the end until at most the limit remain: 0 with skipAll, else
	/// maxActiveMissions. For example, 5 missions and a maximum of 3 skip indexes 4 and 3. The
	/// remaining active missions are then reported as activated.
	/// </summary>
	public void skipTier0Missions(bool skipAll = false){

		int count = activeMissions.Count - 1;
		int iter = skipAll ? 0 : MissionConfigData.maxActiveMissions;

		for(int i = count; activeMissions.Count > iter && i >= 0; i--){

			if(activeMissions[i].state == Mission.State.Active)
				skipMission(activeMissions[i]);
		}

		count = activeMissions.Count;

		for(int i = 0; i < count; i++){

			if(i >= activeMissions.Count) continue;

			if(activeMissions[i].state == Mission.State.Active){
				MissionAnalytics.reportMissionActivated(activeMissions[i].GetID(), missionsCompleted);
			}
		}
	}


	/// <summary>
	/// Skipped missions leave activeMissions, which is why callers iterate with bounds checks.
	/// </summary>
	public void skipMission(Mission mission){
		mission.changeState(Mission.State.Skipped);
		activeMissions.Remove(mission);
	}

	public void loadActiveMissions(){
		activeMissions = MissionSingleton.Instance.getActiveMissions();
	}

	void addActiveMission(Mission mission){
		activeMissions.Add(mission);
		activateMission(mission);
	}
	
	void activateMission(Mission mission){
		mission.changeState(Mission.State.Active);
		setActivatedMissionParams(mission);

		// Tier 0 activations are reported at completion instead, in CompleteMission.
		if(mission.tier > 0){
			MissionAnalytics.reportMissionActivated(mission.GetID(), missionsCompleted);
		}
	}

	/// <summary>
	/// Claims the mission in one slot, pays its gems and puts the next mission in the same slot, or
	/// null when none is left, so the other slots keep their positions. Only indexes past the end
	/// are rejected.
	/// </summary>
	public void claimMission(int index){
		if(index > activeMissions.Count - 1) return;

		rewardAnimationActive = false;

		activeMissions[index].changeState(Mission.State.Claimed);
		addMissionReward(activeMissions[index].getReward());

		//Make a new mission for next tier
		Mission newMission = new Mission();
		// The candidate list leaves out the claimed mission, so getNextMission sees only the
		// missions that stay active.
		List<Mission> activeMissionsWithoutOneClaimed = new List<Mission>();
		for(int i = 0; i < activeMissions.Count; i++){
			activeMissionsWithoutOneClaimed.Add(activeMissions[i]);
		}
		activeMissionsWithoutOneClaimed.RemoveAt(index);
		if(MissionSingleton.Instance.getNextMission(activeMissionsWithoutOneClaimed, out newMission)){

			activateMission(newMission);
			activeMissions[index] = newMission;

			if(panelVisible){
				// With the panel open the slot is switched in place and marked as seen; otherwise
				// it is just stored for the next panel opening.
				MissionGUIController.Instance.switchMission(index, activeMissions[index].getMissionEntry());
				activeMissions[index].lastSeenProgress = activeMissions[index].progress;
				activeMissions[index].saveToPrefs();
			} else {
				setMission(index, activeMissions[index]);
			}
		} else {
			activeMissions[index] = null;

			if(panelVisible){
				MissionGUIController.Instance.switchMission(index, null);
			} else {
				setMission(index, null);
			}
		}

		//Increase counters
		missionsClaimed ++;
		PrefsKeysMissions.setMissionsClaimed(missionsClaimed);

		MissionGUIController.Instance.setMissionsCompleted(missionsClaimed);

		if(!panelVisible){
			showMissionNotification(missionsCompleted - missionsClaimed);
		}

		//Check tutorial
		if(tutorialActive){
			if(MissionTutorial.Instance != null) {
				MissionTutorial.Instance.missionClaimed();
			}
		}

		// Clears this slot's claim flag, set by claimMissionPressed.
		if(index == 0){
			claiming1 = false;
		} else if(index == 1){
			claiming2 = false;
		} else if(index == 2){
			claiming3 = false;
		}
		
		// A pending save runs when the panel is closed and no claims remain. In every other case a
		// save is marked pending, so a claim made with the panel open is saved when
		// hideMissionPanel runs.
		if(updateCloud && !panelVisible){
			if(!claiming1 && !claiming2 && !claiming3){
				updateCloud = false;
				CloudPrefsManager.Instance.tryToUpdateAllData();
			}
		} else {
			updateCloud = true;
		}
	}

	/// <summary>
	/// Starts the claim animation for a slot and marks the slot as claiming; the claim itself
	/// happens in claimMission.
	/// </summary>
	public void claimMissionPressed(int index){

		MissionGUIController.Instance.setMenuResources(PrefsKeysMain.getGold(), PrefsKeysMain.getGems());
		MissionGUIController.Instance.missionClaimPressed(index);

		if(index == 0){
			claiming1 = true;
		} else if(index == 1){
			claiming2 = true;
		} else if(index == 2){
			claiming3 = true;
		}

		MissionGUIController.Instance.showRewardAnimation(index);
		rewardAnimationActive = true;


		if(MissionTutorial.Instance != null) {
			MissionTutorial.Instance.claimPressed();
		}
	}

	/// <summary>
	/// In a gameplay scene the gems go through GameplayResources; otherwise they are added directly
	/// and the menu display is refreshed.
	/// </summary>
	void addMissionReward(int gems){
		if (GameplayResources.Instance != null) {
			GameplayResources.Instance.addGems(gems, PrefsKeysMain.ResourcesSource.Mission);
		} else {
			// Direct add in case no gameplay scene.
			ResourceController.addGems(gems);
			MissionGUIController.Instance.setMenuResources(PrefsKeysMain.getGold(), PrefsKeysMain.getGems());
			ResourcesAddGUI.Instance.showGemsAdded(gems);
		}
	}

	/// <summary>
	/// Matches missions by GetID and skips null slots; returns -1 when none matches.
	/// </summary>
	int getActiveMissionIndex(Mission mission){

		for(int i = 0; i < activeMissions.Count; i++){

			if(activeMissions[i] != null && mission.GetID() == activeMissions[i].GetID()){
				return i;
			}
		}

		return -1;
	}

	public void refreshMissionSummaryAfterLogin() {
	}
	/// <summary>
	/// Rebuilds mission state after login: hides the UI, clears fields without deactivating
	/// missions, runs Initialize again from prefs, shows the panel or button as requested and
	/// clears the refresh request.
	/// </summary>
	public void actualRefreshMissionSumary() {

		StaticHelpers.Log("actualRefreshMissionSumary");

		if(panelVisible){
			hideMissionPanel(false);
		}

		if(buttonVisible){
			hideMissionButton();
		}

		// reset clears the counters, but Initialize reloads them through loadFromPrefs.
		reset();

		Initialize();

		if(showOnMenuStart){
			showMissionPanel();
		} else if(showButtonOnMenuStart){
			showMissionButton();
		}

		showOnMenuStart = false;
		showButtonOnMenuStart = true;

		saveWillingToRefreshMissions(false);
	}

	/// <summary>
	/// Clears every controller field and stops polling; only with desactivateMissions are the
	/// missions in MissionSingleton deactivated.
	/// </summary>
	void reset(bool desactivateMissions = false){
		CancelInvoke("checkEnabled");

		tutorialActive = false;

		initialize = false;
		checkProgress = false;
		loadTier0Missions = false;

		hideMissionPanel(false);
		hideMissionButton();

		missionsInitialized = false;
		missionsCompleted = 0;
		missionsClaimed = 0;
		hasSeenMissions = false;

		showOnMenuStart = false;
		showButtonOnMenuStart = false;

		activeMissions = new List<Mission>();

		if(desactivateMissions){
			MissionSingleton.Instance.desactivateAllMissions();
		}

		missionsEnabled = false;
		willingToShowBadge = false;

		rewardAnimationActive = false;
	}


	/// <summary>
	/// Debug flags for slots 0 to 2, read and cleared in Update.
	/// </summary>
	public bool[] forceComplete = new bool[3];

	/// <summary>
	/// A false read is ignored. Otherwise the flag takes conditionsAfterLogin's result, which may
	/// refresh missions right away.
	/// </summary>
	public void savePropertiesRead(bool read){
		if(read) {
			globalPropertiesRead = read && conditionsAfterLogin(true);
		}
	}

	public void saveEntitiesReadAb(bool read){
		entitiesReadAb = read;
		if(entitiesReadAb){
			conditionsAfterLogin();	
		}
	}

	public void saveEntitiesReadMissions(bool read){
		entitiesReadMissions = read;
		if(entitiesReadMissions){
			conditionsAfterLogin();
		}
	}

	public void saveStatisticsRead(bool read){
		statiscticsRead = read;
		if(statiscticsRead){
			conditionsAfterLogin();	
		}
	}

	public void saveAttributesRead(bool read){
		attributesRead = read;
		if(attributesRead){
			conditionsAfterLogin();	
		}
	}

	/// <summary>
	/// Needs the refresh request plus the A/B, attributes and statistics reads; the missions entity
	/// read is not needed when the last version is below MISSIONS_FIRST_VERSION. With properties
	/// already read, global properties are read again and false is returned. Otherwise, when
	/// canCall allows it, missions are refreshed.
	/// </summary>
	bool conditionsAfterLogin(bool canCall = false){

		if(willingToRefreshMissionsAfterLogin && entitiesReadAb && (entitiesReadMissions || PrefsKeysMain.getLastVersion() < MissionConfigData.MISSIONS_FIRST_VERSION) && attributesRead && statiscticsRead){
			if(globalPropertiesRead){
				BrainCloudStats.Instance.ReadGlobalProperties();
				return false;
			} else if(canCall){
				actualRefreshMissionSumary();	
			}
		}

		// Any result except the new global-properties request returns true; when the properties
		// arrive before the other reads, the flag becomes true and the last of the other reads
		// requests them again.
		return true;

	}

	/// <summary>
	/// Clears every login read flag and records whether a refresh is wanted; wanting one also stops
	/// the enable polling.
	/// </summary>
	public void saveWillingToRefreshMissions(bool willing){
		globalPropertiesRead = false;
		statiscticsRead = false;
		attributesRead = false;
		entitiesReadAb = false;
		entitiesReadMissions = false;
		willingToRefreshMissionsAfterLogin = willing;
		if(willing) {
			CancelInvoke("checkEnabled");
		}
	}


	private void OnDestroy()
	{
		// Clears the static reference, so the next Instance access searches for a controller again
		// or creates one.
		instance = null;
	}


}
