/*
 * Checks touch, the wireless controller, localization and the developer tools by driving the
 * game's own components. Player and Touch build a bare player and touch layer by hand, while the
 * menu, customization and language tests boot the whole game. Commands.Run then feeds in simulated
 * gestures, keys and axis values as strings such as "touch joystick 0 1" or "key
 * Joystick1Button0". Static settings that a test changes, such as the system language variable,
 * Localization.language and ConfigData.EVERYPLAY_ENABLED, are restored in finally blocks so that
 * later tests start from the defaults.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Touch, the wireless controller, localization and the developer tools, through the game's own classes.</summary>
public class InputTests
{
	/// <summary>The player's side of a level as the input reaches it: a character on its MovementController, walking, and the InputController over them.</summary>
	static InputController Player()
	{
		// The name matters: At and Game.Trigger find the player by it.
		GameObject player = new GameObject("Player");
		CharacterStats stats = player.AddComponent<CharacterStats>();
		// Run and jump speeds are set by hand so that movement input has an effect to measure.
		stats.walkStats.data.RUN_SPEED = 3f;
		stats.walkStats.data.JUMP_SPEED = 5f;
		MovementController movement = new GameObject("MovementController").AddComponent<MovementController>();
		movement.setPlayerObject(player);
		InputController input = movement.gameObject.AddComponent<InputController>();
		input.moveController = movement;
		// The move state is set to walking by hand, since no level sets it here.
		MoveState.Instance.isMoving = true;
		MoveState.Instance.currentMoveState = MoveState.moveState.Walk;
		// One frame runs so the new components start before any input is sent.
		Engine.Frame();
		return input;
	}

	/// <summary>The touch layer of a level: EasyTouch, the receiver with its bindings, the joystick sending to the receiver.</summary>
	static TouchInputReceiver Touch(InputController input)
	{
		new GameObject("EasyTouch").AddComponent<EasyTouch>();
		GameObject touch = new GameObject("TouchInput");
		TouchInputReceiver receiver = touch.AddComponent<TouchInputReceiver>();
		receiver.touchBindings = touch.AddComponent<TouchBindings>();
		receiver.touchBindings.inputController = input;
		GameObject joystick = new GameObject("Joystick");
		joystick.AddComponent<EasyJoystick>().receiverGameObject = touch;
		joystick.AddComponent<JoyStickScale>();
		// The scale and alpha tween are what the reserved-area test relies on for the joystick's
		// size and its fading.
		joystick.AddComponent<JoyStickAlphaTween>();
		return receiver;
	}

	static Vector3 At(InputController input)
	{
		return GameObject.Find("Player").transform.position;
	}

	[Fact]
	public void TouchGesturesMoveJumpAndTurn()
	{
		Game.Fresh();
		InputController input = Player();
		TouchInputReceiver receiver = Touch(input);
		try
		{
			Commands.Run("touch joystick 0 1");
			Assert.True(At(input).z > 0f);

			Commands.Run("touch swipe 800 500 100 0");
			// A swipe that starts at (800, 500), outside the lower-left joystick zone, turns the
			// camera.
			Assert.True(input.moveController.camController.camera3Person.yaw > 0f);

			// The jump comes first, so the double tap that follows counts as the second jump.
			input.jump();
			Commands.Run("touch doubletap 800 500");
			Assert.Equal(MoveState.moveState.DoubleJump, MoveState.Instance.currentMoveState);
			Assert.Equal(0, Engine.ExceptionCount);
		}
		finally
		{
			// The touch layer is destroyed in finally, so it is gone whether or not an assert
			// failed.
			UnityEngine.Object.DestroyImmediate(receiver.gameObject);
		}
	}

	[Fact]
	public void TouchesInReservedAreasAreDropped()
	{
		Game.Fresh();
		InputController input = Player();
		TouchInputReceiver receiver = Touch(input);
		try
		{
			// The lower-left joystick zone is 0.36 of the width by 0.54 of the height (460 by 388 on 1280x720).
			input.jump();
			Commands.Run("touch doubletap 100 100");
			Assert.Equal(MoveState.moveState.Jump, MoveState.Instance.currentMoveState);
			// The zone is 460.8 by 388.8 pixels on 1280x720, so (100, 100) lies inside it and
			// (470, 100) lies just to its right.
			Assert.False(receiver.IsTouchReservedArea(new Vector2(470, 100)));

			// EasyTouch's rects: a screen rect as it is, a GUI rect flipped from the top.
			EasyTouch easyTouch = GameObject.Find("EasyTouch").GetComponent<EasyTouch>();
			easyTouch.reservedAreas.Add(new Rect(1000, 600, 100, 100));
			easyTouch.reservedGuiAreas.Add(new Rect(600, 0, 100, 50));
			Assert.True(receiver.IsTouchReservedArea(new Vector2(1050, 650)));
			// On a screen 720 high, the GUI rect's y of 0 to 50 from the top becomes 670 to 720
			// from the bottom, so y 690 is reserved and y 20 is not.
			Assert.True(receiver.IsTouchReservedArea(new Vector2(650, 690)));
			Assert.False(receiver.IsTouchReservedArea(new Vector2(650, 20)));

			// A swipe starting in a reserved area turns nothing, nor do its later moves.
			Commands.Run("touch swipe 100 100 100 0");
			Assert.Equal(0f, input.moveController.camController.camera3Person.yaw);

			// With the check turned off, the same double tap at (100, 100) is no longer dropped.
			receiver.checkReservedAreas = false;
			Commands.Run("touch doubletap 100 100");
			Assert.Equal(MoveState.moveState.DoubleJump, MoveState.Instance.currentMoveState);

			// The joystick is sized for the screen (1280x720 at 160 dpi is over 8 inches: a tablet's), and once faded out it takes no touch.
			EasyJoystick joystick = GameObject.Find("Joystick").GetComponent<EasyJoystick>();
			Assert.Equal(100f, joystick.ZoneRadius);
			joystick.GetComponent<JoyStickAlphaTween>().fade(false);
			joystick.GetComponent<JoyStickAlphaTween>().fade(true);
			// 1.1 seconds let both fade tweens finish before the joystick is touched.
			Engine.Run(1.1f);
			Vector3 before = At(input);
			Commands.Run("touch joystick 0 1");
			Assert.Equal(before, At(input));
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(receiver.gameObject);
		}
	}

	[Fact]
	public void ControllerConfirmInTheMainMenuPressesTheHighlightedMode()
	{
		Game.Fresh();
		Game.Start(10);
		// Button 0 confirms; single player is highlighted after boot, and pressing it leads to the
		// cat customization scene.
		Commands.Run("key Joystick1Button0");
		Engine.Frame();
		Assert.Equal(SceneManager.catCustomization, Application.loadedLevelName);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void ControllerInCustomizationCyclesTabsAndBrowses()
	{
		Game.Fresh();
		Game.Start(10);
		Engine.LoadScene(SceneManager.catCustomization);
		Engine.Run(1);
		CharacterCustomizationGUI gui = UnityEngine.Object.FindObjectOfType<CharacterCustomizationGUI>();
		// Button 5 moves one tab to the right, off the character tab, and button 4 moves one tab
		// to the left, back onto it.
		Commands.Run("key Joystick1Button5");
		Assert.False(gui.characterRadioButton.value);
		Commands.Run("key Joystick1Button4");
		Assert.True(gui.characterRadioButton.value);

		string shown = gui.displayName.text;
		// A full push on axis 1 browses to another item, which changes the name shown.
		Commands.Run("key \"Axis 1\" 1");
		Assert.NotEqual(shown, gui.displayName.text);

		// Confirm presses the cat model, which asks to buy; confirm again presses the popup's yes.
		GameObject popup = gui.wouldYouLikeToBuyPopup.transform.GetChild(0).gameObject;
		Assert.False(popup.activeInHierarchy);
		Commands.Run("key Joystick1Button0");
		Engine.Run(1);
		Assert.True(popup.activeInHierarchy);
		Commands.Run("key Joystick1Button0");
		Engine.Run(1);
		Assert.False(popup.activeInHierarchy);

		// Button 3 is back, which returns to the main menu.
		Commands.Run("key Joystick1Button3");
		Engine.Frame();
		Assert.Equal(SceneManager.mainMenu, Application.loadedLevelName);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void ControllerInALevelMovesJumpsAndAttacks()
	{
		Game.Fresh();
		InputController input = Player();
		GameObject controller = new GameObject("WirelessController");
		WirelessControllerGameplayInputBindings bindings = controller.AddComponent<WirelessControllerGameplayInputBindings>();
		bindings.inputController = input;
		controller.AddComponent<WirelessControllerInputReceiver>().inputBindings = bindings;

		// The first frame past the dead zone starts the move; the stick held on moves the player.
		Commands.Run("key \"Axis 1\" 1");
		Commands.Run("key \"Axis 1\" 1");
		Assert.True(At(input).x > 0f);

		// Axis 3 turns the camera, and it is sent twice for the same dead-zone reason as axis 1.
		Commands.Run("key \"Axis 3\" 1");
		Commands.Run("key \"Axis 3\" 1");
		Assert.True(input.moveController.camController.camera3Person.yaw > 0f);

		Commands.Run("key Joystick1Button0");
		Assert.Equal(MoveState.moveState.Jump, MoveState.Instance.currentMoveState);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void ControllerRules()
	{
		Game.Fresh();
		Game.Start(10);
		WirelessControllerMainMenuBindings menu = UnityEngine.Object.FindObjectOfType<WirelessControllerMainMenuBindings>();
		// The highlight colour is taken from single player's tween, since single player is
		// highlighted after boot.
		Color highlight = menu.singleplayerTween.from;

		// Inside the dead zone the stick is at rest; past it, left picks multiplayer.
		Commands.Run("key \"Axis 1\" -0.04");
		Assert.Equal(highlight, menu.singleplayerTween.from);
		Commands.Run("key \"Axis 1\" -1");
		// Left moves the highlight to multiplayer, and single player's tween returns to its plain
		// colour, with from equal to to.
		Assert.Equal(highlight, menu.multiplayerTween.from);
		Assert.Equal(menu.singleplayerTween.to, menu.singleplayerTween.from);

		Engine.LoadScene(SceneManager.catCustomization);
		Engine.Run(1);
		CharacterCustomizationGUI gui = UnityEngine.Object.FindObjectOfType<CharacterCustomizationGUI>();
		WirelessControllerCatCustomizationBindings bindings = UnityEngine.Object.FindObjectOfType<WirelessControllerCatCustomizationBindings>();

		// LB from the first tab wraps to the last; RB from the last wraps to the first.
		Commands.Run("key Joystick1Button4");
		Assert.False(gui.characterRadioButton.value);
		Commands.Run("key Joystick1Button5");
		Assert.True(gui.characterRadioButton.value);

		// A tab without an enabled collider is not pressed, but still counts as the current one.
		bindings.tabs[1].GetComponent<Collider>().enabled = false;
		Commands.Run("key Joystick1Button5");
		Assert.True(gui.characterRadioButton.value);
		Commands.Run("key Joystick1Button5");
		Assert.False(gui.characterRadioButton.value);

		// Back presses the first button that is active and on a visible panel.
		bindings.backwardButtons[0].gameObject.AddComponent<UIPanel>().alpha = 0f;
		Commands.Run("key Joystick1Button3");
		Engine.Frame();
		Assert.Equal(SceneManager.catCustomization, Application.loadedLevelName);
	}

	[Fact]
	public void KnownSystemLanguageIsTakenAtBootAndLabelsChangeFont()
	{
		Game.Fresh();
		// The variable is set before Start because the language is picked at boot.
		Environment.SetEnvironmentVariable("GAME_SYSTEM_LANGUAGE", "French");
		try
		{
			Game.Start(10);
			Assert.Equal(Language.FRENCH, Localization.language);
			Assert.Equal("Plus de jeux", UnityEngine.Object.FindObjectOfType<MainMenuController>().freeVersion.text);
			UILabel label = GameObject.Find("SinglePlayerButton/Label").GetComponent<UILabel>();
			Assert.Equal(FontStyle.Bold, label.fontStyle);
			Assert.NotNull(label.trueTypeFont);
			// 16 * 0.6 = 9.6, which the cast cuts down to 9.
			Assert.Equal((int)(16 * 0.6f), label.fontSize);
			Assert.Equal(0, Engine.ExceptionCount);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SYSTEM_LANGUAGE", null);
			// Localization.language is static, so it is set back to English for later tests.
			Localization.language = Language.ENGLISH;
		}
	}

	[Fact]
	public void UnknownSystemLanguageLeavesEnglish()
	{
		Game.Fresh();
		Environment.SetEnvironmentVariable("GAME_SYSTEM_LANGUAGE", "Dutch");
		try
		{
			Game.Start(10);
			Assert.Equal(Language.ENGLISH, Localization.language);
			UILabel label = GameObject.Find("SinglePlayerButton/Label").GetComponent<UILabel>();
			Assert.Equal(16, label.fontSize);
			// English keeps the label's own 16-point size and no TrueType font.
			Assert.Null(label.trueTypeFont);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SYSTEM_LANGUAGE", null);
		}
	}

	[Fact]
	public void EachToolsTickDoesItsWorkOnce()
	{
		Game.Fresh();
		Game.Start(10);
		GameObject tools = new GameObject("Tools");

		TestPrefsSetter setter = tools.AddComponent<TestPrefsSetter>();
		setter.multiGamesWon = 7;
		setter.isHacker = false;
		setter.selectedCharacter = 2;
		setter.calculate = true;

		// The missions are given out of tier order, so the sort has to move mission a, of tier 1,
		// to the front.
		MissionSingleton.Instance.missionsStack = new List<Mission> { new Mission { ID = "b", tier = 2 }, new Mission { ID = "a", tier = 1 } };
		MissionSorter sorter = tools.AddComponent<MissionSorter>();
		sorter.sort = true;

		UILabel label = new GameObject("Label").AddComponent<UILabel>();
		LocalizationLabelModifier modifier = tools.AddComponent<LocalizationLabelModifier>();
		modifier.change = true;

		// One frame runs all three tools; each then clears its own flag, so a later frame does not
		// repeat the work.
		Engine.Frame();
		Assert.False(setter.calculate);
		Assert.Equal(7, PrefsKeysMultiplayer.getMultiplayerRoundsWon());
		Assert.False(PrefsKeysMultiplayer.getIsHacker());
		Assert.Equal(PlayerTierManager.getCharacterStrength(MainCharacters.Instance.characters[2]), setter.charPower);
		Assert.Equal("a", MissionSingleton.Instance.missionsStack[0].ID);
		Assert.False(sorter.sort);
		Assert.NotNull(label.GetComponent<LocalizationFontChange>());
		Assert.False(modifier.change);

		WriteMissionsToFile writer = tools.AddComponent<WriteMissionsToFile>();
		writer.WRITE = true;
		// The writer's output is checked after two frames; it lists the two missions, with a first
		// as sorted above.
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(2, writer.writeSingletonLabel.Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
		Assert.StartsWith("a;", writer.writeSingletonLabel);

		ReadDemo demo = new GameObject("ReadDemo").AddComponent<ReadDemo>();
		demo.csv = new TextAsset { text = "a,b\nc,d\n" };
		// ReadDemo prints each CSV row with its cells joined by " | "; carriage returns are
		// removed so the check does not depend on the platform's newline.
		Assert.Equal("a | b\nc | d\n", Game.Log(Engine.Frame).Replace("\r", ""));

		PlayerPrefs.SetInt("kept", 1);
		// The deleter clears the prefs on its next frame, so the key set just before is gone.
		tools.AddComponent<PrefsDeleter>();
		Engine.Frame();
		Assert.False(PlayerPrefs.HasKey("kept"));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void SmallPartsDoTheirWorkWhereTheyStand()
	{
		Game.Fresh();
		Game.Start(10);
		ConfigData.EVERYPLAY_ENABLED = false;
		try
		{
			// With Everyplay disabled, the settings scene creates no GameEveryplay object; the
			// static flag is set back in finally.
			Engine.LoadScene(SceneManager.settings);
			Engine.Frame();
			Assert.Null(GameObject.Find("GameEveryplay"));
		}
		finally
		{
			ConfigData.EVERYPLAY_ENABLED = true;
		}

		// A rotation runs only at or above its quality level.
		PrefsKeysMain.setQuality(0);
		SimpleRotate rotate = new GameObject("Gem").AddComponent<SimpleRotate>();
		rotate.gameObject.AddComponent<QualityRotationEnabler>().requiredLevelToRotate = 1;
		Engine.Frame();
		Assert.False(rotate.enabled);
		Assert.Equal(0, Engine.ExceptionCount);
	}
}
