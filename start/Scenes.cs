// The scene table: for each scene the game loads, the objects it holds, their components and the inspector values the game reads.
// An inspector reference left unset here is filled by the engine with the scene's object of that type, or a new one.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Engine.AddScene(SceneManager.preSplashScreen, () =>
		{
			new GameObject("SplashScreenOnlyLoading").AddComponent<SplashScreenOnlyLoading>();
		});
		Engine.AddScene(SceneManager.splashScreen, () =>
		{
			new GameObject("SplashScreen").AddComponent<SplashScreen>();
		});
		Engine.AddScene(SceneManager.secondSplashScreen, SecondSplashScreen);
		Engine.AddScene(SceneManager.mainMenu, MainMenu);
		Engine.AddPrefab("FeedbackGUI", FeedbackGUI);
		RegisterCloud();
		RegisterMenus();
		RegisterLevels();
		RegisterServices();
		RegisterMeta();
		RegisterMultiplayer();
	}

	/// <summary>The boot: prefs initializers, and the level, character and item lists that live on from here.</summary>
	static void SecondSplashScreen()
	{
		GameObject splash = new GameObject("SecondSplashScreen");
		PrefsInitializer initializer = splash.AddComponent<PrefsInitializer>();
		initializer.mainPrefsInitializer = splash.AddComponent<MainPrefsInitializer>();
		splash.AddComponent<SecondSplashScreen>().initializer = initializer;

		Levels levels = new GameObject("Levels").AddComponent<Levels>();
		LevelParams house = new LevelParams(PrefsKeys.LevelType.House, 0, 0);
		LevelParams garden = new LevelParams(PrefsKeys.LevelType.Garden, 0, 0);
		LevelParams map = new LevelParams(PrefsKeys.LevelType.Map, 0, 0);
		levels.firstLevelParams = house;
		levels.levels = new List<LevelData>
		{
			Level("House", "House1", house, true, new RewardData { type = RewardData.RewardType.Level, pointsToUnlock = 100, levelParams = garden }),
			Level("Garden", "Garden1", garden, false, new RewardData { type = RewardData.RewardType.Level, pointsToUnlock = 2000, levelParams = map }),
			Level("Map", "Map1", map, false, new RewardData { type = RewardData.RewardType.Money, starsToUnlock = 3, gold = 500 }),
		};

		MainCharacters characters = new GameObject("MainCharactersSingleton").AddComponent<MainCharacters>();
		characters.characters = new List<CharacterData> { Character("Tabby", 0, 0, true), Character("Ginger", 1, 500, false), Character("Black", 2, 1500, false) };

		StuffSingleton stuff = new GameObject("StuffSingleton").AddComponent<StuffSingleton>();
		stuff.hats = Items("Hat", PrefsKeys.StuffType.Hat);
		stuff.collars = Items("Collar", PrefsKeys.StuffType.Collar);
		stuff.shoes = Items("Shoes", PrefsKeys.StuffType.Shoes);
		stuff.glasses = Items("Glasses", PrefsKeys.StuffType.Glasses);

		new GameObject("InfoFeedback").AddComponent<InfoFeedback>();
		Backend();
		Services();
		Meta();
	}

	/// <summary>The main menu: its controller with one object for each of its buttons and panels.</summary>
	static void MainMenu()
	{
		MainMenuController menu = new GameObject("MainMenuController").AddComponent<MainMenuController>();
		menu.leaderBoards = Panel("leaderBoards");
		menu.everyplayButton = Panel("everyplayButton");
		menu.signInButton = Panel("signInButton");
		menu.achievementsButton = Panel("achievementsButton");
		menu.tutorialBeforeMultiplayerPopup = Panel("tutorialBeforeMultiplayerPopup");
		menu.rateOurGamePanelAnimation = Panel("rateOurGamePanelAnimation");
		menu.singlePlayerObject = new GameObject("singlePlayerObject");
		Child(menu.singlePlayerObject, "TapToPlay/Pulse/Label").AddComponent<UILabel>();
		menu.multiplayerObject = new GameObject("multiplayerObject");
		menu.freeVersion = Child(new GameObject("FreeVersion"), "Label").AddComponent<UILabel>();
		SignInPopup(menu);
		menu.socialPopup = SocialPopup("SocialPopup");
		menu.rewardPopup = RewardPopup("RewardPopup");
		MenuController(menu);
		MetaMenu();
	}

	/// <summary>The persistent feedback popups: loading bar, messages, the fraud popup.</summary>
	static GameObject FeedbackGUI()
	{
		InfoFeedbackGUI gui = new GameObject("FeedbackGUI").AddComponent<InfoFeedbackGUI>();
		gui.loadingPanelAnimation = Panel("LoadingPanel", gui.transform);
		gui.popupPanelAnimation = Panel("PopupPanel", gui.transform);
		gui.FraudulentPopup = Panel("FraudulentPopup", gui.transform);
		ShopFeedback(gui);
		return gui.gameObject;
	}

	static PanelAnimationInfo Panel(string name, Transform parent)
	{
		PanelAnimationInfo panel = Panel(name);
		panel.transform.parent = parent;
		return panel;
	}

	/// <summary>An animated panel: the object with its GUI as the first child.</summary>
	static PanelAnimationInfo Panel(string name)
	{
		GameObject panel = new GameObject(name);
		Child(panel, "GUI");
		return panel.AddComponent<PanelAnimationInfo>();
	}

	/// <summary>The object at the path under the parent, made with every object on the way.</summary>
	static GameObject Child(GameObject parent, string path)
	{
		Transform current = parent.transform;
		foreach (string name in path.Split('/'))
		{
			GameObject child = new GameObject(name);
			child.transform.parent = current;
			current = child.transform;
		}
		return current.gameObject;
	}

	static LevelData Level(string name, string scene, LevelParams levelParams, bool unlockedByDefault, RewardData reward)
	{
		return new LevelData
		{
			displayName = name,
			sceneName = scene,
			levelParams = levelParams,
			levelPrefs = new LevelPrefs(),
			unlockedByDefault = unlockedByDefault,
			gems = 6,
			pointsOneStar = 50,
			pointsTwoStar = 100,
			pointsThreeStar = 150,
			gemsOneStar = 1,
			gemsTwoStar = 2,
			gemsThreeStar = 3,
			rewards = new List<RewardData> { reward },
			multiplayerParams = new MultiplayerLevelStats(),
		};
	}

	static CharacterData Character(string name, int number, int gold, bool unlocked)
	{
		return new CharacterData
		{
			displayName = name,
			gold = gold,
			stats = new WalkingStatsSerializable { RUN_SPEED = 5, ACCELERATION = 10, JUMP_SPEED = 5, ROTATE_SPEED = 180 },
			attackStats = new AttackPlayerStatsSerial { range = 1, force = 10 + number * 5, attackSphereRadius = 1, playAttackSound = true },
			prefsParams = new StuffParams { type = PrefsKeys.StuffType.Character, number = number, visible = true, unlocked = unlocked, purchased = unlocked },
			mass = 5,
			cameraDistance = 4,
			lookatHeight = 1,
			characterPrefab = Resources.Load("Cat"),
		};
	}

	/// <summary>The items of a kind, each with its blank prefab and its centre point there: a "Center" child, or for shoes a ShoesList of four shoes with a "Center" each.</summary>
	static List<StuffData> Items(string name, PrefsKeys.StuffType type)
	{
		List<StuffData> items = new List<StuffData>();
		for (int i = 0; i < 3; i++)
		{
			string prefab = name + (i + 1);
			Transform[] centers = null;
			Engine.AddPrefab(prefab, () =>
			{
				GameObject item = new GameObject(prefab);
				if (type != PrefsKeys.StuffType.Shoes)
				{
					centers = new Transform[] { Child(item, "Center").transform };
					return item;
				}
				ShoesList shoes = item.AddComponent<ShoesList>();
				shoes.frontLeft = Child(item, "FrontLeft").transform;
				shoes.frontRight = Child(item, "FrontRight").transform;
				shoes.backLeft = Child(item, "BackLeft").transform;
				shoes.backRight = Child(item, "BackRight").transform;
				centers = new Transform[] { Child(shoes.frontLeft.gameObject, "Center").transform, Child(shoes.frontRight.gameObject, "Center").transform, Child(shoes.backLeft.gameObject, "Center").transform, Child(shoes.backRight.gameObject, "Center").transform };
				return item;
			});
			Object model = Resources.Load(prefab);
			items.Add(new StuffData { displayName = name + " " + (i + 1), Prefab = model, CenterPoint = centers, gold = i * 200, prefsParams = new StuffParams { type = type, number = i, visible = true, unlocked = i == 0 } });
		}
		return items;
	}
}
