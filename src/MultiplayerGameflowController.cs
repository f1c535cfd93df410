/*
 * Drives the local player through a multiplayer level: delayed scene initialization, delayed game
 * start, HUD changes and leaving the level. initialize stores the music player and schedules
 * actualSceneInitialized after the quality-dependent launch time. That method hides the loading
 * screen and schedules actualGameStart two seconds later, which resets time scale and audio, hands
 * the player object to the movement controller and shows the HUD. The quit paths leave the network
 * room in multiplayer mode, save level stats, unload the level and load another scene.
 */
using UnityEngine;
using System;

public class MultiplayerGameflowController : MonoBehaviour
{
	public PanelAnimationInfo MultiplayerQuitPanel;

	/// <summary>
	/// Set by the first Awake or lazily by Instance and never cleared here; Unity's == null treats
	/// a destroyed component as null, so Instance searches again afterwards.
	/// </summary>
	private static MultiplayerGameflowController instance;
	private MovementController moveController;
	private NetworkGameStateMachine gameStateMachine;
	private GameGUIController guiController;
    private GameObject playerObject;
	private MusicPlayer musicPlayer;
    private float startTime;
    private float currentTime;
    private int currentCountdown;

	/// <summary>
	/// Both delays start at 1 second and are overwritten by the invoke methods before their Invoke
	/// calls.
	/// </summary>
	private float timeToInitializeGame = 1f;
	private float timeToStartGameForCoroutine = 1f;

	public static MultiplayerGameflowController Instance
	{
		get
		{
			if (instance == null)
			{
				// Lookup by exact object name; if the object or its component is missing, Instance
				// stays null.
				GameObject result = GameObject.Find("MultiplayerGameflowController");
				if (result != null)
				{
					MultiplayerGameflowController item = result.GetComponent<MultiplayerGameflowController>();
					
					if (item != null)
					{
						instance = item;
					}
				}
			}
			
			return instance;
		}
	}

	public MovementController MoveController
	{
		get
		{
			return this.moveController;
		}
	}

	void Awake()
	{
		// These lookups can return null if the objects are not in the scene yet; actualGameStart
		// repeats the search for the movement and GUI controllers but not for the state machine.
		this.moveController = FindObjectOfType<MovementController>();
		this.gameStateMachine = FindObjectOfType<NetworkGameStateMachine>();
		this.guiController = FindObjectOfType<GameGUIController>();
		
		// The first instance to wake wins; a later one does not replace it.
		if (instance == null)
			instance = this;

		// The flag is cleared before the analytics event is sent, so the event fires once per
		// purchase flag.
		if (PrefsKeys.getBoughtNotPlayed (false)) 
		{			
			PrefsKeys.setBoughtNotPlayed (false);
			AnalyticsTutorials.timeToUpgradeLevelOpenedAfter (AnalyticsTutorials.TimeToUpgradeLevelOpenedAfter.always, 
			                                                  MainCharacters.Instance.characters [PrefsKeys.getSelectedStuff (PrefsKeys.StuffType.Character, 0)].displayName,
			                                                  Levels.Instance.getActiveLevel ()
			                                                  );
		}

		if (PrefsKeys.getcollectLevelLaunchedAfterTimeToUpgrade (0)) {
			int buyCharacterIndex = PrefsKeys.getCharacterForceToBuyIndex (-1);
			// Index 0 logs nothing, 1 logs friend1Promoted and any other value logs nothing; both
			// prefs are reset afterwards so this check runs only once.
			if (buyCharacterIndex == 0) {
				//no increase in attempt in the Time To Level Upgrade Panel
			} else if (buyCharacterIndex == 1) {
				AnalyticsTutorials.timeToUpgradeLevelOpenedAfter (AnalyticsTutorials.TimeToUpgradeLevelOpenedAfter.friend1Promoted, 
				                                                  MainCharacters.Instance.characters [PrefsKeys.getSelectedStuff (PrefsKeys.StuffType.Character, 0)].displayName,
				                                                  Levels.Instance.getActiveLevel ()
				                                                  );
			}
			PrefsKeys.setCollectLevelLaunchedAfterTimeToUpgrade (false);
			PrefsKeys.setCharacterForceToBuyIndex (-1);
		}
	}

    public void initialize(MusicPlayer music)
    {
		musicPlayer = music;
        invokeInitializationSaved(QualityController.Instance.getTimeToLaunchGame());
    }

    public void invokeInitializationSaved(float timeToInitialize)
    {
		timeToInitializeGame = timeToInitialize;
        this.startTime = Time.realtimeSinceStartup;
		// Invoke takes the method name as a string, so renaming actualSceneInitialized is not
		// caught by the compiler.
		Invoke("actualSceneInitialized", timeToInitialize);
    }

    public void invokeGameStart(float timeToStartGame)
    {
		timeToStartGameForCoroutine = timeToStartGame;
		// Same string-based Invoke; the name must match actualGameStart.
		Invoke("actualGameStart",timeToStartGameForCoroutine);
    }

    public void actualGameStart()
    {
        Time.timeScale = 1f;
		PrefsKeysMain.setFirstLaunch(false);
        MoveState.Instance.currentMoveState = MoveState.moveState.Walk;
        LevelStatsManager.Instance.startCountingTime();
        Time.timeScale = 1f;
		AudioListener.volume = 1f;
		AudioListener.pause = false;
        
		if (this.moveController == null) 
		{
			this.moveController = FindObjectOfType<MovementController>();				
		}
		if (this.guiController == null) 
		{
			this.guiController = FindObjectOfType<GameGUIController>();				
		}
	   	this.moveController.endMove(Vector2.zero);
        // Resources are loaded from prefs before the GUI is given the gold and gem counts.
        GameplayResources.Instance.LoadFromPrefs();
        this.guiController.setResources(GameplayResources.Instance.Gold, GameplayResources.Instance.Gems);
        // Requires an object tagged Player in the scene; the lookup yields null if none is found.
        this.playerObject = GameObject.FindGameObjectWithTag("Player");
        this.moveController.setPlayerObject(this.playerObject);
        this.guiController.updateTimer(formatTime(this.currentTime), Color.white);

        // gameStateMachine is only found in Awake, so a state machine must exist when this object
        // wakes or this line throws.
        bool roundState = gameStateMachine.CurrentState == NetworkGameState.Round;

        this.guiController.showHud(true,roundState,false,true);
        this.guiController.updatePoints(0);

        LevelStatsManager.Instance.startLevelStats();
        AchievementsController.Instance.UpdateWithLevelStart();
        MissionController.Instance.callCustomMissions(Levels.Instance.getActiveLevel(),
            "OpenLevel");
    }

    private void actualSceneInitialized()
    {
		// Music plays only when the stored volume is above zero (zero if never set) and initialize
		// was given a player.
		if (PrefsKeysMain.getMusicVolume (0f) > 0f && musicPlayer != null) {
			musicPlayer.playMusic();
		}
		guiController.hideMainLoading();
		MoveState.Instance.currentMoveState = MoveState.moveState.Walk;
		TimeToUpgradeController.checkConditions(GameplayResources.Instance.Gold);
		GameState.Instance.initializedScene = true;
		// The start delay is a fixed 2 seconds here, whatever value earlier callers passed to
		// invokeGameStart.
		invokeGameStart(2f);
        MoveState.Instance.isMoving = true;
    }

    /// <summary>
    /// Example: 125.7 gives min 2 and seg 5, so "02:05"; minutes are not capped, so 3600 gives
    /// "60:00".
    /// </summary>
    private static string formatTime(float time)
    {
        int min = (int)time / 60;
        time %= 60f;
        int seg = (int)time;
        return min.ToString("00") + ":" + seg.ToString("00");
    }

    public void showTimmer(bool show)
    {
        this.guiController.showHud(true, true, false);
    }

    private void hideShop()
    {
        this.guiController.showResources(false);
    }

    public void restartRound()
    {
        PointController.Instance.Points = 0;
        this.guiController.updatePoints(0);
    }

    public void showCountdown(string value)
    {
        this.guiController.showCountDown(value);
    }

    public void showHUD(bool show,bool round = true)
    {       
        // While the mission panel is visible, the HUD is shown with different flags and the
        // mission button is hidden.
        if (show)
        {
			if (MissionController.Instance.panelVisible) 
			{
				this.guiController.showHud (false, true, round, false,true);	
				MissionController.Instance.hideMissionButton();
			} 
			else 
			{
				this.guiController.showHud (true, round,  false, true);
			}
        }
        else
        {
            this.guiController.hideHud();
        }
    }

	public void quitGamePressed()
	{
        // The room is left only if one exists; the player then returns to the customization scene.
        if (GameState.MultiplayerMode) 
        {
            NetworkAnalyticsHelper.Instance.LeaveLevel();
            if (PhotonNetwork.room != null)
            {
                PhotonNetwork.LeaveRoom();
            }
		}		
		SoundManager.SetPitch(1f);
		LevelStatsManager.Instance.stopCountingTimeAndSave();
		Levels.Instance.unloadLevel();  		
		Application.LoadLevel(SceneManager.catCustomization);
	}

    public void resumeGamePressed()
    {
        showQuitGamePanel(false);
    }

	public void showQuitGamePanel(bool show)
	{
		MultiplayerQuitPanel.Animate(show,false);
	}

    public void quitWithError(string errorMsg)
    {
        if (GameState.MultiplayerMode)
        {
            NetworkAnalyticsHelper.Instance.LeaveLevel();
            if (PhotonNetwork.room != null)
            {
                PhotonNetwork.LeaveRoom();
            }
        }
        SoundManager.SetPitch(1f);
        LevelStatsManager.Instance.stopCountingTimeAndSave();
        Levels.Instance.unloadLevel();
        // The message is kept in a static field, which survives the scene load that follows.
        RoomConnectionController.ErrorMsg = errorMsg;
        Application.LoadLevel(SceneManager.multiplayerGameSelect);
    }

    public void quitWithErrorAndReconnect(string errorMsg, string roomName)
    {
        // Room name and pause time are stored before quitWithError loads another scene;
        // realtimeSinceStartup is unaffected by timeScale.
        ReconnectDialog.RoomName = roomName;
        ReconnectDialog.PauseTime = Time.realtimeSinceStartup;
        quitWithError(errorMsg);
    }
}
