/*
 * Tests drive the menus as a player would: each test boots a fresh game to the main menu, or from
 * there to customization, then sends button messages by object and method name. The tests read the
 * results back from saved prefs, scene names and UI widgets. Engine.Run(1) after a message that
 * changes scene lets the new scene load before anything is checked. Tests that end with
 * Engine.ExceptionCount also check that no script threw along the way. Statics changed by a test,
 * such as the skip flag, are restored before its asserts.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The menus from the main menu on: its buttons, the settings, customization and its item shop, the upgrade nudge.</summary>
public class MenusTests
{
	/// <summary>Boots to the main menu. BrainCloudConnect loads the main menu when it is first made; the boot is to make it (issue on the cloud backend), so it is made here first.</summary>
	static MainMenuController MainMenu()
	{
		Game.Fresh();
		Game.Start(10);
		BrainCloudConnect connect = BrainCloudConnect.Instance;
		// One run loads the main menu; the assert fails straight away if boot ended anywhere else.
		Engine.Run(1);
		Assert.Equal(SceneManager.mainMenu, Application.loadedLevelName);
		return UnityEngine.Object.FindObjectOfType<MainMenuController>();
	}

	/// <summary>
	/// Opens customization from a booted main menu, so each customization test also goes through
	/// the menu's button.
	/// </summary>
	static CharacterCustomization Customization()
	{
		MainMenu();
		Game.Send("MainMenuController", "goToCatCustomization");
		Engine.Run(1);
		return UnityEngine.Object.FindObjectOfType<CharacterCustomization>();
	}


	/// <summary>
	/// The loop counts from -1, so it steps number + 1 times: ShowHat(1) steps twice. Starting from
	/// no hat (-1), the default the first-launch test expects, that lands on hat index number.
	/// </summary>
	static void ShowHat(int number)
	{
		Game.Send("CharacterCustomization", "radioButtonChooseHat");
		for (int i = -1; i < number; i++)
		{
			Game.Send("CharacterCustomization", "changeItemNext");
		}
	}

	// The main menu's buttons.

	[Fact]
	public void CustomizationButtonLoadsTheCustomization()
	{
		CharacterCustomization customization = Customization();
		Assert.Equal(SceneManager.catCustomization, Application.loadedLevelName);
		Assert.NotNull(customization);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void FirstLaunchWithSkippingWritesTheDefaultsAndAsksForTheFirstLevel()
	{
		MainMenu();
		// A hat is chosen first so that reading -1 afterwards proves the first-launch defaults
		// overwrote it.
		PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Hat, 2);
		ConfigData.SKIP_CUSTOMIZATION_FIRST_LAUNCH = true;
		// The finally resets the static flag even if the send throws, so later tests don't skip
		// customization too.
		try
		{
			Game.Send("MainMenuController", "goToCatCustomization");
		}
		finally
		{
			ConfigData.SKIP_CUSTOMIZATION_FIRST_LAUNCH = false;
		}
		Assert.Equal(-1, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Hat));
		Assert.True(Levels.Instance.isLevelActive);
		Assert.Equal(Levels.Instance.firstLevelParams, Levels.Instance.getActiveLevel());
	}

	[Fact]
	public void ButtonsOpenTheirLinksAndTheRaterKeepsTheAnswer()
	{
		MainMenu();
		// Game.Log gathers what the three sends write, so the link, the achievements call and the
		// rater are checked in one pass.
		string log = Game.Log(() =>
		{
			Game.Send("MainMenuController", "buyFullTouch");
			Game.Send("MainMenuController", "rateUsYesPressed");
			Game.Send("MainMenuController", "achievementsButtonPressed");
		});
		Assert.Contains("OpenURL " + GlobalURLs.getOtherGamesLinkWithPlatform(), log);
		Assert.Contains("[achievements] ShowAchievements", log);
		Assert.Equal(1, PlayerPrefs.GetInt("rater_accepted"));
	}

	[Fact]
	public void ShareSuccessShowsAndGrantsTheNextRewardAndNothingAfterTheLast()
	{
		MainMenuController menu = MainMenu();
		int gold = PrefsKeysMain.getGold();
		Game.Send("MainMenuController", "postSuccess");
		// The first share pays 100 and the label shows it; the second pays 200.
		Assert.Equal("+100", menu.socialPopup.rewardLabel.text);
		Assert.Equal(gold + 100, PrefsKeysMain.getGold());
		Game.Send("MainMenuController", "postSuccess");
		Assert.Equal("+200", menu.socialPopup.rewardLabel.text);
		Game.Send("MainMenuController", "postSuccess");
		Game.Send("MainMenuController", "postSuccess");
		// After the fourth share there is no further reward, so the container is hidden while the
		// share count still reaches 4.
		Assert.False(menu.socialPopup.rewardContainer.activeSelf);
		Assert.Equal(4, PrefsKeysMain.getSuccessFBShares(0));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	// The settings.

	[Fact]
	public void SettingsExitSavesAndAppliesTheControlsAndReopeningShowsThem()
	{
		MainMenu();
		Game.Send("MainMenuController", "goToSettings");
		Engine.Run(1);
		// A slider value reaches the settings only on notifyParent, so each set is paired with it.
		Game.Send("SoundSlider", "setSliderValue", 0f);
		Game.Send("SoundSlider", "notifyParent");
		Game.Send("MusicSlider", "setSliderValue", 0.4f);
		Game.Send("MusicSlider", "notifyParent");
		Game.Send("SensitivitySlider", "setSliderValue", 0.8f);
		Game.Send("SensitivitySlider", "notifyParent");
		Game.Send("ReplaysCheckbox", "toggleCheckBox");
		Game.Send("SettingsController", "exit");
		Engine.Run(1);
		Assert.Equal(SceneManager.mainMenu, Application.loadedLevelName);
		Assert.Equal(0f, PrefsKeysMain.getSoundVolume());
		Assert.Equal(0.4f, PrefsKeysMain.getMusicVolume());
		Assert.True(PrefsKeysMain.getReplaysOn());
		Assert.Equal(0.8f, PrefsKeysMain.getSensitivity());
		// With the sound volume saved as 0, a click sound plays nothing, which shows the volume
		// was applied as well as saved.
		Assert.DoesNotContain("[sound] click", Game.Log(() => SoundManager.PlaySFX("click")));

		// Reopening builds the sliders again from prefs, so matching values prove the settings
		// were read back.
		Game.Send("MainMenuController", "goToSettings");
		Engine.Run(1);
		Assert.Equal(0.4f, GameObject.Find("MusicSlider").GetComponent<UISlider>().value);
		Assert.Equal(0.8f, GameObject.Find("SensitivitySlider").GetComponent<UISlider>().value);
		Assert.True(GameObject.Find("ReplaysCheckbox").GetComponent<UIToggle>().value);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void CheckboxAndSliderReceiversPassTheirValuesThroughTheParent()
	{
		MainMenu();
		// Quality 1 must show the checkbox ticked; toggling it then gives the parent 0.
		PrefsKeysMain.setQuality(1);
		Game.Send("MainMenuController", "goToSettings");
		Engine.Run(1);
		SettingsController settings = UnityEngine.Object.FindObjectOfType<SettingsController>();
		Assert.True(GameObject.Find("QualityCheckbox").GetComponent<UIToggle>().value);
		Game.Send("QualityCheckbox", "toggleCheckBox");
		Assert.Equal(0f, settings.GameQuality.floatValue);
		// 1.5 is outside a slider's usual 0 to 1 range; the parent still gets 1.5 as sent.
		Game.Send("SoundSlider", "setSliderValue", 1.5f);
		Game.Send("SoundSlider", "notifyParent");
		Assert.Equal(1.5f, settings.GameSound.floatValue);
		// init pushes a value from the parent down to the slider, the way opposite to
		// notifyParent.
		settings.GameSound.init(1.5f);
		Assert.Equal(1.5f, GameObject.Find("SoundSlider").GetComponent<UISlider>().value);
		settings.GameSound.init(0.25f);
		Assert.Equal(0.25f, GameObject.Find("SoundSlider").GetComponent<UISlider>().value);
	}

	// Customization and the item shop.

	[Fact]
	public void BuyingAHatPaysItsGoldAndSavesItPurchased()
	{
		Customization();
		PrefsKeysMain.setGold(300);
		// With 300 gold, buying hat 1 leaves 100, so it costs 200.
		ShowHat(1);
		Game.Send("CharacterCustomization", "buyCurrentItem");
		Assert.Equal(100, PrefsKeysMain.getGold());
		Assert.True(PrefsKeys.getStuffParams(PrefsKeys.StuffType.Hat, 1).purchased);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void TooLittleMoneyKeepsTheBalanceAndOpensTheShop()
	{
		Customization();
		PrefsKeysMain.setGold(300);
		// With billing not yet set up, opening the shop logs its connect message, which is how the
		// test sees the shop open.
		InAppAndroid.isInited = false;
		ShowHat(2);
		string log = Game.Log(() => Game.Send("CharacterCustomization", "buyCurrentItem"));
		// Hat 2 costs more than 300: nothing is paid and nothing is marked purchased.
		Assert.Equal(300, PrefsKeysMain.getGold());
		Assert.False(PrefsKeys.getStuffParams(PrefsKeys.StuffType.Hat, 2).purchased);
		Assert.Contains("InAppAndroid: connecting to Google Play billing", log);
	}

	[Fact]
	public void AnItemPricedInGemsIsPaidInGemsNotGold()
	{
		Customization();
		PrefsKeysMain.setGold(300);
		PrefsKeysMain.setGems(5);
		// Giving hat 1 a gem price makes it cost 3 gems: 5 - 3 leaves 2, and the 300 gold is
		// untouched.
		StuffSingleton.Instance.hats[1].gems = 3;
		ShowHat(1);
		Game.Send("CharacterCustomization", "buyCurrentItem");
		Assert.Equal(2, PrefsKeysMain.getGems());
		Assert.Equal(300, PrefsKeysMain.getGold());
		Assert.True(PrefsKeys.getStuffParams(PrefsKeys.StuffType.Hat, 1).purchased);
	}

	[Fact]
	public void TooFewGemsOpensTheShopEvenWithGoldEnough()
	{
		Customization();
		PrefsKeysMain.setGold(300);
		// 2 gems is one short of 3, so the buy fails even though gold would cover the hat's gold
		// price.
		PrefsKeysMain.setGems(2);
		StuffSingleton.Instance.hats[1].gems = 3;
		ShowHat(1);
		Game.Send("CharacterCustomization", "buyCurrentItem");
		Assert.Equal(2, PrefsKeysMain.getGems());
		Assert.Equal(300, PrefsKeysMain.getGold());
		Assert.False(PrefsKeys.getStuffParams(PrefsKeys.StuffType.Hat, 1).purchased);
	}

	[Fact]
	public void PlayWritesTheSelectionAndAsksForTheFirstLevel()
	{
		Customization();
		// With no radio button pressed, changeItemNext moves the character, so this picks
		// character 1.
		Game.Send("CharacterCustomization", "changeItemNext");
		ShowHat(1);
		Game.Send("CharacterCustomization", "play");
		Assert.Equal(1, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character));
		Assert.Equal(1, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Hat));
		Assert.True(Levels.Instance.isLevelActive);
		Assert.Equal(Levels.Instance.firstLevelParams, Levels.Instance.getActiveLevel());
	}

	[Fact]
	public void ChosenCharacterAndItemsAreSavedOnTheWayBackToTheMenu()
	{
		Customization();
		Game.Send("CharacterCustomization", "changeItemNext");
		Game.Send("CharacterCustomization", "radioButtonChooseGlasses");
		// One step from no glasses (-1) gives glasses 0.
		Game.Send("CharacterCustomization", "changeItemNext");
		Game.Send("CharacterCustomization", "backToMenu");
		Engine.Run(1);
		Assert.Equal(SceneManager.mainMenu, Application.loadedLevelName);
		Assert.Equal(1, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character));
		Assert.Equal(0, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Glasses));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void ChoosingSinglePlayerInThePopupLoadsTheLevelChoice()
	{
		Customization();
		Game.Send("CharacterCustomization", "chooseGameModeSinglePlayerPressed");
		Engine.Run(1);
		Assert.Equal(SceneManager.chooseLevel, Application.loadedLevelName);
		// The level choice scene shows three level tiles.
		Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<ChooseLevelInfo>().Length);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void OnceTheFirstLevelWasPlayedPlayOpensTheLevelChoiceWhosePickStartsAnUnlockedLevel()
	{
		LevelParams house = new LevelParams(PrefsKeys.LevelType.House, 0, 0);
		Customization();
		// Marking House played makes play open the level choice instead of starting the first
		// level.
		PrefsKeys.setLevelKeyBool(house, PrefsKeys.LevelKey.Played, true);
		PrefsKeys.setLevelKeyInt(house, PrefsKeys.LevelKey.Stars, 2);
		PrefsKeys.setLevelKeyInt(house, PrefsKeys.LevelKey.Record, 120);
		// Map is locked so that clicking it shows the level-required popup instead of a level.
		PrefsKeys.setLevelKeyBool(new LevelParams(PrefsKeys.LevelType.Map, 0, 0), PrefsKeys.LevelKey.Unlocked, false);
		Game.Send("CharacterCustomization", "play");
		Engine.Run(1);
		Assert.Equal(SceneManager.chooseLevel, Application.loadedLevelName);
		ChooseLevelInfo tile = GameObject.Find("House").GetComponent<ChooseLevelInfo>();
		Assert.Equal("your score: 120", tile.record.text);
		// Stars are indexed from 0: with 2 stars, stars[1] is lit and stars[2] is not.
		Assert.True(tile.stars[1].enabled);
		Assert.False(tile.stars[2].enabled);
		Game.Send("Map", "OnClick");
		Engine.Run(1);
		Assert.Equal(SceneManager.chooseLevel, Application.loadedLevelName);
		// The popup names the locked level as "Map_0_0", and the scene stays on the level choice.
		Assert.Equal("Map_0_0", UnityEngine.Object.FindObjectOfType<LevelRequiredPopup>().levelTimeChallenge.makeString());
		Game.Send("Garden", "OnClick");
		Engine.Run(1);
		// Garden is unlocked: its pick saves 1 as the selected level, makes Garden_0_0 active and
		// goes on to the loading scene.
		Assert.Equal(1, PlayerPrefs.GetInt("selected_level"));
		Assert.Equal("Garden_0_0", Levels.Instance.getActiveLevel().makeString());
		Assert.Equal(SceneManager.loading, Application.loadedLevelName);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void PhotoModeHidesTheMenuAndTheCanceledShareSaysSo()
	{
		CharacterCustomization customization = Customization();
		// Photo mode hides the main GUI until the social popup is closed.
		Game.Send("CharacterCustomization", "photoTouched");
		Assert.False(customization.customizationGUI.mainGUI.activeSelf);
		Game.Send("CharacterCustomization", "facebookShare");
		// One frame lets the share finish as canceled before the popup message is read.
		Engine.Frame();
		Assert.Equal("post not send", customization.customizationGUI.socialPopup.messageLabel.text);
		Game.Send("CharacterCustomization", "closeSocialPopup");
		Assert.True(customization.customizationGUI.mainGUI.activeSelf);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	// The upgrade nudge.

	[Fact]
	public void NudgeIsDroppedWhenABetterCharacterIsOwned()
	{
		MainMenu();
		// The nudge is switched on for character 0 before customization opens.
		PrefsKeys.setForceingCharacterUpgrade(true);
		PrefsKeys.setCharacterForceToBuyIndex(0);
		int gold = PrefsKeysMain.getGold();
		Game.Send("MainMenuController", "goToCatCustomization");
		Engine.Run(1);
		Game.Send("CharacterCustomization", "addMoneyForFirstForceBuy");
		Assert.False(PrefsKeys.getForceingCharacterUpgrade());
		Assert.Equal(-1, PrefsKeys.getCharacterForceToBuyIndex());
		// Gold stays as it was, so dropping the nudge added no money.
		Assert.Equal(gold, PrefsKeysMain.getGold());
	}
}
