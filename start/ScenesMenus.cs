// The menus' scenes: the main menu's popups, the settings, character customization with its item shop, and the level choice.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Hands each menu builder to Engine under its SceneManager name. The builders below create
	/// their objects from code and take no arguments.
	/// </summary>
	static void RegisterMenus()
	{
		Engine.AddScene(SceneManager.settings, Settings);
		Engine.AddScene(SceneManager.catCustomization, CatCustomization);
		Engine.AddScene(SceneManager.chooseLevel, ChooseLevel);
	}

	/// <summary>The settings: a parent receiver per setting, with a slider (sound, music, sensitivity) or a checkbox (quality, replays) under it; the email field keeps its text in the prefs, where the sign-in reads it.</summary>
	static void Settings()
	{
		// Each SettingsController field gets the parent receiver returned by Setting, not the
		// slider or checkbox inside it.
		SettingsController settings = new GameObject("SettingsController").AddComponent<SettingsController>();
		settings.GameSound = Setting("GameSound", "SoundSlider", true);
		settings.GameMusic = Setting("GameMusic", "MusicSlider", true);
		settings.GameQuality = Setting("GameQuality", "QualityCheckbox", false);
		settings.GameSensitivity = Setting("GameSensitivity", "SensitivitySlider", true);
		settings.GameEveryplay = Setting("GameEveryplay", "ReplaysCheckbox", false);
		// The turn-off component goes on the replays parent object, beside its
		// SettingsGUIReceiverParent, not on the checkbox child.
		settings.GameEveryplay.gameObject.AddComponent<SettingsEveryplayTurnOff>();

		GameObject email = new GameObject("EmailInput");
		email.AddComponent<UIInput>();
		email.AddComponent<UIInputPrefs>().SaveAs = "user_email";
	}

	/// <summary>
	/// The flag picks the pair of components on the child. Setting("GameQuality",
	/// "QualityCheckbox", false) gives a GameQuality parent whose QualityCheckbox child holds a
	/// UIToggle and a SettingsGUIReceiverCheckbox. True gives a UISlider with a
	/// SettingsGUIReceiverSlider instead.
	/// </summary>
	static SettingsGUIReceiverParent Setting(string name, string control, bool slider)
	{
		SettingsGUIReceiverParent parent = new GameObject(name).AddComponent<SettingsGUIReceiverParent>();
		GameObject child = Child(parent.gameObject, control);
		if (slider)
		{
			child.AddComponent<UISlider>();
			child.AddComponent<SettingsGUIReceiverSlider>();
		}
		else
		{
			child.AddComponent<UIToggle>();
			child.AddComponent<SettingsGUIReceiverCheckbox>();
		}
		return parent;
	}

	/// <summary>Customization: a character for each of MainCharacters and an item for each of StuffSingleton; the view and its popups.</summary>
	static void CatCustomization()
	{
		CharacterCustomization customization = new GameObject("CharacterCustomization").AddComponent<CharacterCustomization>();
		customization.CharacterPosition = new GameObject("CharacterPosition").transform;
		customization.LockedCharacter = new GameObject("LockedCharacter").transform;
		customization.CharacterList = new GameObject("CharacterList").transform;
		// One child per character index, named Character0, Character1 and so on, and
		// characterNumber ties each to the entry at the same index in MainCharacters. With three
		// characters the list holds Character0 to Character2.
		for (int i = 0; i < MainCharacters.Instance.characters.Count; i++)
		{
			GameObject character = Child(customization.CharacterList.gameObject, "Character" + i);
			character.AddComponent<CharacterCustomizationInitializer>().characterNumber = i;
			CharacterStats stats = character.AddComponent<CharacterStats>();
			// Seven attachment points are created under each character and handed to its
			// CharacterStats: one each for hat, collar and glasses, and one per shoe.
			stats.hatGrip = Child(character, "HatGrip").transform;
			stats.collarGrip = Child(character, "CollarGrip").transform;
			stats.glassesGrip = Child(character, "GlassesGrip").transform;
			stats.shoesFrontLeft = Child(character, "ShoesFrontLeft").transform;
			stats.shoesFrontRight = Child(character, "ShoesFrontRight").transform;
			stats.shoesBackLeft = Child(character, "ShoesBackLeft").transform;
			stats.shoesBackRight = Child(character, "ShoesBackRight").transform;
			character.AddComponent<Animation>();
			// The manager gets two focus animation names and an idle name as plain strings.
			// Nothing here checks them against the Animation component added just before.
			InteractionAnimationManager animations = character.AddComponent<InteractionAnimationManager>();
			animations.focusAnimations = new string[] { "lookAround", "roar" };
			animations.idleAnimation = "idle";
		}
		customization.HatList = ItemList("HatList", StuffSingleton.Instance.hats);
		customization.CollarList = ItemList("CollarList", StuffSingleton.Instance.collars);
		customization.GlassesList = ItemList("GlassesList", StuffSingleton.Instance.glasses);
		// Shoes are not built by ItemList because each shoe item also needs four placement points,
		// kept in its own ShoesList component.
		customization.ShoesList = new GameObject("ShoesList").transform;
		foreach (StuffData item in StuffSingleton.Instance.shoes)
		{
			GameObject shoes = Child(customization.ShoesList.gameObject, item.displayName);
			ShoesList points = shoes.AddComponent<ShoesList>();
			points.frontLeft = Child(shoes, "FrontLeft").transform;
			points.frontRight = Child(shoes, "FrontRight").transform;
			points.backLeft = Child(shoes, "BackLeft").transform;
			points.backRight = Child(shoes, "BackRight").transform;
		}

		customization.characterZoom = new GameObject("CustomizationCamera").AddComponent<CharacterCustomizationZoom>();
		// zoomedIn is a separate root object, not a child of the camera.
		customization.characterZoom.zoomedIn = new GameObject("CollarZoom").transform;

		CharacterStatsController statBars = new GameObject("CharacterStats").AddComponent<CharacterStatsController>();
		statBars.speed = Child(statBars.gameObject, "Speed").AddComponent<UISlider>();
		statBars.jump = Child(statBars.gameObject, "Jump").AddComponent<UISlider>();
		statBars.power = Child(statBars.gameObject, "Power").AddComponent<UISlider>();
		// The three stat bars are children of the CharacterStats object, and the controller is
		// then handed to the customization.
		customization.characterStats = statBars;

		CharacterCustomizationGUI gui = new GameObject("CharacterCustomizationGUI").AddComponent<CharacterCustomizationGUI>();
		gui.displayName = Child(gui.gameObject, "DisplayName").AddComponent<UILabel>();
		gui.price = Child(gui.gameObject, "Price");
		gui.priceLabel = Child(gui.price, "Label").AddComponent<UILabel>();
		gui.characterRadioButton = Child(gui.gameObject, "CharacterRadioButton").AddComponent<UIToggle>();
		gui.fakeShop = Child(gui.gameObject, "FakeShop");
		gui.fakeShopGold = Child(gui.fakeShop, "Gold").AddComponent<UILabel>();
		gui.fakeShopGems = Child(gui.fakeShop, "Gems").AddComponent<UILabel>();
		gui.inAppsPanel = Panel("InAppsPanel", gui.transform);
		gui.wouldYouLikeToBuyPopup = Panel("WouldYouLikeToBuyPopup", gui.transform);
		gui.chooseGameModePopup = Panel("ChooseGameModePopup", gui.transform);
		gui.forceUpgradeAddMoneyPopup = Panel("ForceUpgradeAddMoneyPopup", gui.transform);
		gui.forceUpgradeAddMoneyLabel = Child(gui.forceUpgradeAddMoneyPopup.gameObject, "Label").AddComponent<UILabel>();
		// The reward and social popups come from the builders below and are objects of their own,
		// not children of the GUI.
		gui.rewardPopup = RewardPopup("RewardPopup");
		gui.socialPopup = SocialPopup("SocialPopup");
		customization.customizationGUI = gui;
		// Both calls come last, after every field of gui and customization has been assigned.
		InAppShop(gui.inAppsPanel);
		CustomizationController(customization);
	}

	/// <summary>An item list: a child for each item.</summary>
	static Transform ItemList(string name, System.Collections.Generic.List<StuffData> items)
	{
		// Children are named by each item's displayName, in list order. The list object gets no
		// components of its own.
		GameObject list = new GameObject(name);
		foreach (StuffData item in items)
		{
			Child(list, item.displayName);
		}
		return list.transform;
	}

	static SocialPopupController SocialPopup(string name)
	{
		// The reward label sits under the Reward container rather than directly under the popup.
		SocialPopupController popup = new GameObject(name).AddComponent<SocialPopupController>();
		popup.messageLabel = Child(popup.gameObject, "Message").AddComponent<UILabel>();
		popup.rewardContainer = Child(popup.gameObject, "Reward");
		popup.rewardLabel = Child(popup.rewardContainer, "Label").AddComponent<UILabel>();
		return popup;
	}

	static RewardPopup RewardPopup(string name)
	{
		RewardPopup popup = new GameObject(name).AddComponent<RewardPopup>();
		popup.rewardLabel = Child(popup.gameObject, "Label").AddComponent<UILabel>();
		return popup;
	}

	/// <summary>The level choice: its controller, a centred list of levels with their stars and records (a tile's button presses its level), and the popup for a level not yet reached.</summary>
	static void ChooseLevel()
	{
		// The controller is created first because each level tile's button below targets it.
		ChooseLevelController controller = new GameObject("ChooseLevelController").AddComponent<ChooseLevelController>();
		GameObject list = new GameObject("LevelList");
		list.AddComponent<UICenterOnChild>();
		// LevelSelectPrefs on the list object keeps the selection under the selected_level key.
		list.AddComponent<LevelSelectPrefs>().SaveAs = "selected_level";
		foreach (LevelData level in Levels.Instance.levels)
		{
			// One tile per entry of Levels, named by its displayName and given that level's
			// levelParams.
			ChooseLevelInfo info = Child(list, level.displayName).AddComponent<ChooseLevelInfo>();
			info.level = level.levelParams;
			info.record = Child(info.gameObject, "Record").AddComponent<UILabel>();
			// Stars are created and stored in order, so stars[0] is Star1 and stars[2] is Star3.
			info.stars = new UISprite[] { Child(info.gameObject, "Star1").AddComponent<UISprite>(), Child(info.gameObject, "Star2").AddComponent<UISprite>(), Child(info.gameObject, "Star3").AddComponent<UISprite>() };
			// Each tile gets its own delegate, which calls the controller's levelPressed method by
			// name with the tile's ChooseLevelInfo as its one argument. Renaming that method means
			// changing this string too.
			EventDelegate pressed = new EventDelegate(controller, "levelPressed");
			pressed.parameters = new[] { new EventDelegate.Parameter(info, null) };
			info.gameObject.AddComponent<UIButton>().onClick.Add(pressed);
		}
		// The popup for a level not yet reached is built once for the whole list, not per tile.
		LevelRequiredPopup popup = Panel("LevelRequiredPopup").gameObject.AddComponent<LevelRequiredPopup>();
		popup.mainText = Child(popup.gameObject, "Text").AddComponent<UILabel>();
	}
}
