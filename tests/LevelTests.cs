/*
 * Drives the game through whole level sessions and checks what they leave in the prefs, the GUI
 * labels and the scene. Most tests start from Game.PlayHouse, act through the trigger helpers or
 * by sending GUI button messages to the GuiBindings object, then step the engine clock with
 * Engine.Frame or Engine.Run before asserting. Levels are compared through their makeString forms.
 * Most tests end by checking that the engine logged no exception, so an error in any script of the
 * scene fails them.
 */
using UnityEngine;
using Xunit;

/// <summary>Level play: from Levels.loadLevel through "Loading" into the level scene, then what a player's touches, the physics and the buttons do there.</summary>
public class LevelTests
{
	/// <summary>
	/// House and Garden entries with both numbers zero; the House's DoorsGarden1 leads into
	/// Garden1.
	/// </summary>
	static readonly LevelParams house = new LevelParams(PrefsKeys.LevelType.House, 0, 0);
	static readonly LevelParams garden = new LevelParams(PrefsKeys.LevelType.Garden, 0, 0);

	/// <summary>
	/// Presses an on-screen button by sending its handler name to GuiBindings, the object the
	/// level's buttons report to.
	/// </summary>
	static void Send(string method)
	{
		GameObject.Find("GuiBindings").SendMessage(method);
	}

	/// <summary>
	/// Looked up on every read, because each test loads its own scene and so gets a new GUI.
	/// </summary>
	static LabelController Labels
	{
		get { return Object.FindObjectOfType<GameGUIController>().elements.labelController; }
	}

	[Fact]
	public void LoadLevelGoesThroughLoadingIntoTheLevelSceneDressedAndAFirstLaunchShowsTheTipsOneByOne()
	{
		// A fresh game still counts as a first launch, which is why the four tips show after the
		// load and why the test ends with the first-launch flag cleared.
		Game.Fresh();
		Game.Start(10);
		// Choosing hat and shoes 0 before the load is what lets the test find Hat1(Clone) under
		// the player's hat grip once the level is up.
		PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Hat, 0);
		PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Shoes, 0);
		Levels.Instance.loadLevel(house, true, false);
		// One frame reaches the loading scene; the selected level is already stored, and no door
		// is recorded because the level was not entered through one.
		Engine.Frame();
		Assert.Equal(SceneManager.loading, Application.loadedLevelName);
		Assert.Equal(house.makeString(), PrefsKeys.getLevelSelected().makeString());
		Assert.Equal(PrefsKeys.LevelType.None, PrefsKeys.getDoorFrom().type);
		// Six more seconds carry the loading scene over into House1.
		Engine.Run(6);
		Assert.Equal("House1", Application.loadedLevelName);
		Assert.Equal(GameObject.Find("Player").GetComponent<CharacterStats>().hatGrip, GameObject.Find("Hat1(Clone)").transform.parent);
		Engine.Run(4);
		// The tips come in this order; each yes press hides the current one, and a second later
		// the next one is in the popup.
		foreach (string tip in new[] { StringKeys.TUTORIAL_JOYSTICK, StringKeys.TUTORIAL_JUMP_BUTTON, StringKeys.TUTORIAL_SCRATCH_BUTTON, StringKeys.TUTORIAL_GET_POINTS })
		{
			Assert.Equal(Localization.Get(tip), GameObject.Find("TipPopup").GetComponent<TipPopup>().guiElements.tipText.text);
			Game.Send("TipPopup", "tipYesPressed");
			Engine.Run(1);
		}
		// Once the fourth tip is gone, time runs at normal speed again.
		Assert.Equal(1f, Time.timeScale);
		Assert.False(PrefsKeysMain.getFirstLaunch());
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void PlayingALevelSpawnsTheDressedPlayerAndCountsThePlay()
	{
		Game.PlayHouse();
		GameObject player = GameObject.Find("Player");
		Assert.NotNull(player.GetComponent<CharacterStats>());
		Assert.Equal(GameObject.Find("DefaultSpawnPoint").transform.position, player.transform.position);
		Assert.True(PrefsKeys.getLevelKeyBool(house, PrefsKeys.LevelKey.Played));
		Assert.Equal(1, PrefsKeys.getLevelKeyInt(house, PrefsKeys.LevelKey.TotalPlayedCnt));
		// These starting amounts, 100 gold and 5 gems, are what the pickup and door tests below
		// count from.
		Assert.Equal("100", Labels.elements.ResourcesGoldLabel.text);
		Assert.Equal("5", Labels.elements.ResourcesGemsLabel.text);
		Assert.True(GameObject.Find("MusicPlayer").GetComponent<AudioSource>().isPlaying);
		Engine.Run(11);
		// After eleven seconds of play the stored total play time has reached at least ten.
		Assert.True(SimpleCrypt.GetFloat("House_0_0_TotalTimePlayed", 0f) >= 10f);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void KeysMoveAndJumpThePlayer()
	{
		Game.PlayHouse();
		Transform player = GameObject.Find("Player").transform;
		Vector3 start = player.position;
		// Fifteen frames with the vertical axis held must carry the player more than one unit from
		// the spawn point.
		for (int i = 0; i < 15; i++)
		{
			Input.Hold("VerticalMain", 1f);
			Engine.Frame();
		}
		Assert.True((player.position - start).magnitude > 1f);
		float ground = player.position.y;
		// Jump is held for one frame and the height is checked two frames on, against the height
		// where the walk ended.
		Input.Hold("Jump", 1f);
		Engine.Frame();
		Engine.Frame();
		Assert.True(player.position.y > ground);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void PickupsAddTheirValuesAndTheirStats()
	{
		Game.PlayHouse();
		// Worked: 100 at the start plus 10 plus 100 gives 210 gold; 5 gems plus one gives 6.
		// Picked-up objects are gone from the scene.
		Game.Trigger("Gold10");
		Game.Trigger("Gold100");
		Game.Trigger("Gem");
		Engine.Frame();
		Assert.Equal(210, PrefsKeysMain.getGold(0));
		Assert.Equal(6, PrefsKeysMain.getGems(0));
		Assert.Equal("210", Labels.elements.ResourcesGoldLabel.text);
		Assert.Null(GameObject.Find("Gold10"));
		Assert.Null(GameObject.Find("Gem"));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void KeyOpensItsDoorsAndMakesTheInteractionAvailable()
	{
		Game.PlayHouse();
		// Taking the key opens the doors it belongs to; entering the interaction zone then makes
		// that interaction the active one, so the interaction button has something to act on.
		Game.Trigger("Key");
		Engine.Frame();
		Assert.Null(GameObject.Find("Key"));
		Assert.True(GameObject.Find("KeyDoors").GetComponent<OpenDoors>().openedDoors.activeSelf);
		Game.Trigger("Interaction");
		Assert.Equal("Interaction", InteractionController.Instance.activeInteraction.name);
		Send("interactionPressed");
		// Four seconds after the press the NPC is running, the cellar doors are open and 100
		// points have been scored.
		Engine.Run(4);
		Assert.Equal(NPC_AI.AiState.Run, GameObject.Find("NPC").GetComponent<NPC_AI>().state);
		Assert.False(GameObject.Find("CellarDoors").GetComponent<OpenDoors>().closedDoors.activeSelf);
		Assert.Equal(100, PointController.Instance.Points);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void CustomTriggerShowsItsTextSavesItsStateAndGivesPoints()
	{
		Game.PlayHouse();
		// The trigger is entered twice; afterwards the label text, the saved finished state, 50
		// points and the disabled collider are checked.
		Commands.Run("trigger CustomTrigger Player");
		Commands.Run("trigger CustomTrigger Player");
		Engine.Frame();
		Assert.Equal("You found the basket", Labels.elements.bigLabel.text);
		Assert.True(PrefsKeysInteractions.getInteractionFinished("CustomTrigger"));
		Assert.Equal(50, PointController.Instance.Points);
		Assert.False(GameObject.Find("CustomTrigger").GetComponent<Collider>().enabled);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void StuffPickupUnlocksItsItem()
	{
		Game.PlayHouse();
		Game.Trigger("HatPickup");
		Engine.Frame();
		Assert.True(PrefsKeys.getStuffParam(PrefsKeys.StuffType.Hat, 2, PrefsKeys.StuffKey.Unlocked));
		Assert.Null(GameObject.Find("HatPickup"));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void SpawnedCoinReportsItsPickupAndTheSpawnerPlacesANewOne()
	{
		Game.PlayHouse();
		// The coin under the spawner is a clone; 100 starting gold plus 20 gives 120.
		Game.Trigger("Gold20(Clone)");
		Engine.Frame();
		Assert.Equal(120, PrefsKeysMain.getGold(0));
		Assert.Null(GameObject.Find("Gold20(Clone)"));
		// After 31 seconds a new clone stands under CoinSpawner again.
		Engine.Run(31);
		Assert.Equal("CoinSpawner", GameObject.Find("Gold20(Clone)").transform.parent.name);
	}

	/// <summary>The boot unlocks every level (Levels.loadDataFromPrefs); the Garden is locked again as a fresh game would have it.</summary>
	static void LockGarden()
	{
		// Both flags are cleared and the level data is reloaded from the prefs, so Levels treats
		// the Garden as locked.
		PrefsKeys.setLevelKeyBool(garden, PrefsKeys.LevelKey.Unlocked, false);
		PrefsKeys.setLevelKeyBool(garden, PrefsKeys.LevelKey.Purchased, false);
		Levels.Instance.loadDataFromPrefs(garden);
	}

	[Fact]
	public void LockedDoorWithTooFewGemsOpensTheShop()
	{
		Game.PlayHouse();
		LockGarden();
		// A locked door pauses the game for its unlock offer; with only the starting 5 gems the
		// unlock button opens the shop and takes nothing.
		Game.Trigger("DoorsGarden1");
		Assert.True(GameState.Instance.pausedGame);
		GameObject.Find("UnlockButton").SendMessage("OnClick");
		Assert.True(Object.FindObjectOfType<GameGUIController>().isShopVissible());
		Assert.Equal(5, PrefsKeysMain.getGems(0));
		Assert.False(PrefsKeys.getLevelKeyBool(garden, PrefsKeys.LevelKey.Unlocked));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void LockedDoorWithEnoughGemsTakesThemAndOpensTheLevel()
	{
		Game.PlayHouse();
		LockGarden();
		// One picked-up gem raises the balance to 6, and the unlock takes all 6, leaving 0.
		Game.Trigger("Gem");
		Game.Trigger("DoorsGarden1");
		GameObject.Find("UnlockButton").SendMessage("OnClick");
		Assert.Equal(0, PrefsKeysMain.getGems(0));
		Assert.True(PrefsKeys.getLevelKeyBool(garden, PrefsKeys.LevelKey.Unlocked));
		Assert.True(PrefsKeys.getLevelKeyBool(garden, PrefsKeys.LevelKey.Purchased));
		// Eight seconds later the Garden is loaded and the House is stored as the level the player
		// came from.
		Engine.Run(8);
		Assert.Equal("Garden1", Application.loadedLevelName);
		Assert.Equal(house.makeString(), PrefsKeys.getDoorFrom().makeString());
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void UnlockedDoorShowsItsButtonAndOpensTheLevel()
	{
		Game.PlayHouse();
		// An unlocked door shows no offer and does not pause; the doors button alone loads the
		// level.
		Game.Trigger("DoorsGarden1");
		Assert.False(GameState.Instance.pausedGame);
		Send("doorsPressed");
		Engine.Run(10);
		Assert.Equal("Garden1", Application.loadedLevelName);
		Assert.True(GameState.Instance.initializedScene);
		Assert.Equal(house.makeString(), PrefsKeys.getDoorFrom().makeString());
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void PauseFreezesTimeAndResumeRestoresIt()
	{
		Game.PlayHouse();
		// Pause drops the time scale to almost zero; resume puts it back to exactly 1.
		Send("pausePressed");
		Assert.True(Time.timeScale < 0.001f);
		Assert.True(GameState.Instance.pausedGame);
		Assert.True(GameObject.Find("PausePopup").GetComponent<PausePopup>().elements.backgroundAnimation.GetComponent<PanelAnimationInfo>() != null);
		Send("resumePressed");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameState.Instance.pausedGame);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void PauseIsRefusedDuringTheCountdown()
	{
		Game.PlayHouse();
		// With the countdown flag set by hand, a pause press changes neither the time scale nor
		// the paused flag.
		GameState.Instance.timeChallengeStarting = true;
		Send("pausePressed");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameState.Instance.pausedGame);
	}

	[Fact]
	public void RestartLoadsTheLevelAgain()
	{
		Game.PlayHouse();
		// Restart goes back through the loading scene, and the second load raises the play count
		// from 1 to 2.
		Send("restartPressed");
		Engine.Frame();
		Assert.Equal(SceneManager.loading, Application.loadedLevelName);
		Engine.Run(6);
		Assert.Equal("House1", Application.loadedLevelName);
		Assert.Equal(2, PrefsKeys.getLevelKeyInt(house, PrefsKeys.LevelKey.TotalPlayedCnt));
	}

	[Fact]
	public void ExitUnloadsTheLevel()
	{
		Game.PlayHouse();
		// Leaving for the main menu deactivates the level at once, stores the House both as the
		// door source and as the previous level played, and resets the time scale to 1.
		Send("mainMenuPressed");
		Assert.False(Levels.Instance.isLevelActive);
		Assert.Equal(house.makeString(), PrefsKeys.getDoorFrom().makeString());
		Assert.Equal(house.makeString(), PrefsKeys.getLevelPreviousPlayed().makeString());
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void SceneHelpersFollowThePlayerAndTheQuality()
	{
		Game.PlayHouse();
		// The head's look-at targets the player, and the gem's rotation is enabled exactly when
		// the quality level is 1 or above.
		Assert.Equal(GameObject.Find("Player").transform, GameObject.Find("Head").GetComponent<simpleLookat>().target);
		Assert.Equal(QualityController.Instance.QualityLevel >= 1, GameObject.Find("Gem").GetComponent<SimpleRotate>().enabled);
		Assert.Equal(0, Engine.ExceptionCount);
	}
}
