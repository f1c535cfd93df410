// The scene table's level play: the "Loading" scene, one level scene for every level's sceneName, and the player's character prefab.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The layer of the player's character; the pickups, doors and triggers react to it alone.</summary>
	const int PlayerLayer = 8;

	/// <summary>
	/// Registers the loading scene, the three level scenes and two prefabs. Every level scene is
	/// built by the same Level method, so differences between levels come only from its checks
	/// against Application.loadedLevelName.
	/// </summary>
	static void RegisterLevels()
	{
		// The loading scene is one panel that carries both the loading bar and its controller.
		Engine.AddScene(SceneManager.loading, () =>
		{
			GameObject loading = Panel("LoadingPanel").gameObject;
			loading.AddComponent<LoadingBar>();
			loading.AddComponent<LoadingController>();
		});
		// The sceneNames of the level list that SecondSplashScreen gives the "Levels" object.
		foreach (string scene in new[] { "House1", "Garden1", "Map1" })
		{
			Engine.AddScene(scene, Level);
		}
		// "Gold20" is the name the coin spawner in Level passes to Resources.Load, and it is the
		// only gold pickup built as a prefab.
		Engine.AddPrefab("Cat", Cat);
		Engine.AddPrefab("Gold20", () =>
		{
			GameObject coin = Pickup("Gold20");
			coin.AddComponent<GoldScript>().value = GoldScript.GoldValue.value20;
			return coin;
		});
	}

	/// <summary>
	/// A level: its controllers, the HUD (with its control buttons and the shop) and popups, spawn points, a door to each other
	/// level, gold, a gem, a coin spawner, a hat, a key that opens doors and makes an interaction available (its end runs the
	/// ladder), a custom trigger with a label and points, a few of the scene's helpers, and in the first level the tutorial.
	/// </summary>
	static void Level()
	{
		GameflowController flow = new GameObject("GameflowController").AddComponent<GameflowController>();
		// An empty array rather than null: the level has no time-challenge activators, so the
		// field holds zero entries.
		flow.timeChallengeActivators = new TimeChallengeActivator[0];
		new GameObject("LevelStatsManager").AddComponent<LevelStatsManager>();
		new GameObject("GameState").AddComponent<GameState>();
		new GameObject("PointController").AddComponent<PointController>();
		GameObject camera = new GameObject("3rdPersonCamera");
		// LevelInput finds this object with FindWithTag("MainCamera"), so the tag has to be set
		// before LevelInput runs further down.
		camera.tag = "MainCamera";
		camera.AddComponent<CameraEyes>().eyes = new List<EyeWink> { Child(camera, "Eyes").AddComponent<EyeWink>() };
		// This is a mask, not a layer index: 1 << 8 = 256 sets only bit 8, matching the cat's
		// layer 8 set in Cat.
		new GameObject("GameplayResources").AddComponent<GameplayResources>().playerLayer = 1 << PlayerLayer;

		MainCharacterInitializer characters = new GameObject("ObjectInitializer").AddComponent<MainCharacterInitializer>();
		// The initializer's object also carries an ObjectInitializer that points back to it, and a
		// StuffInitializer. Both spawn points are bare transforms at the origin.
		characters.gameObject.AddComponent<ObjectInitializer>().characterInit = characters;
		characters.defaultSpawnPoint = new GameObject("DefaultSpawnPoint").transform;
		characters.timeChallengeSpawnPoint = new GameObject("TimeChallengeSpawnPoint").transform;
		characters.gameObject.AddComponent<StuffInitializer>();

		GameGUIController gui = new GameObject("GameGUIController").AddComponent<GameGUIController>();
		GameObject joystick = new GameObject("Joystick");
		joystick.AddComponent<EasyJoystick>();
		// The joystick is assigned before Widgets runs, so Widgets skips this field because it is
		// already set. LevelInput later reads it.
		gui.elements.joyStick = joystick.AddComponent<JoyStickAlphaTween>();
		gui.elements.ControllsAnimations = new[] { Panel("JumpButton", gui.transform), Panel("ScratchButton", gui.transform) };
		Widgets(gui.elements, gui.transform);
		// InAppShop needs the shop panel that the Widgets call above filled in if it was unset. It
		// takes the panel's first child as the shop's GUI.
		InAppShop(gui.elements.InappPanelAnimation);
		// labelController has to be non-null here. The Widgets call on gui.elements creates it
		// when it is a Component field.
		Widgets(gui.elements.labelController.elements, gui.elements.labelController.transform);
		PopupController popups = gui.elements.popupController;
		GameObject record = Child(popups.gameObject, "RecordPanel/GUI");
		Child(record, "Resources");
		GameObject share = Child(record, "StaticElements/Background/BackgroundAnimation/GUI");
		Child(share, "Share");
		Child(share, "ShareWithFriends");
		GameObject buttons = Child(record, "Buttons");
		Child(buttons, "AnimationTwitter");
		Child(buttons, "AnimationFacebook");
		// Each popup is an animated panel under the popup controller, and Widgets fills its unset
		// elements. The unlock popup is passed itself, not an elements object.
		popups.pausePopup = Panel("PausePopup", popups.transform).gameObject.AddComponent<PausePopup>();
		Widgets(popups.pausePopup.elements, popups.pausePopup.transform);
		popups.tipPopup = Panel("TipPopup", popups.transform).gameObject.AddComponent<TipPopup>();
		Widgets(popups.tipPopup.guiElements, popups.tipPopup.transform);
		popups.unlockLevelPopup = Panel("UnlockLevelPopup", popups.transform).gameObject.AddComponent<UnlockLevelPopup>();
		Widgets(popups.unlockLevelPopup, popups.unlockLevelPopup.transform);
		popups.infoPopup = Panel("InfoPopup", popups.transform).gameObject.AddComponent<PopupInfo>();
		Widgets(popups.infoPopup.elements, popups.infoPopup.transform);
		popups.PopupBackground = Panel("PopupBackground", popups.transform);
		// guiBindings has to exist before Challenge and LevelInput run. LevelInput points the
		// pause popup's return button at it and reads the popups assigned above.
		popups.guiBindings = new GameObject("GuiBindings").AddComponent<GuiBindings>();
		Challenge(flow, popups);
		popups.guiBindings.gameObject.AddComponent<KeyboardInputReceiver>();
		LevelInput(gui);
		UIButton unlock = new GameObject("UnlockButton").AddComponent<UIButton>();
		EventDelegate unlockPressed = new EventDelegate(popups.guiBindings, "unlockLevelPressed");
		// The two parameters name members of the unlock popup. The delegate reads them when the
		// button is clicked, so the popup's values at click time are passed to unlockLevelPressed.
		unlockPressed.parameters = new[] { new EventDelegate.Parameter(popups.unlockLevelPopup, "gemsToUnlock"), new EventDelegate.Parameter(popups.unlockLevelPopup, "levelToUnlcok") };
		unlock.onClick.Add(unlockPressed);
		new GameObject("ResourcesAddGUI").AddComponent<ResourcesAddGUI>();
		new GameObject("ButtonResourcesAnchor");
		GameObject music = new GameObject("MusicPlayer");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicPlayer>();

		DoorController doors = new GameObject("DoorController").AddComponent<DoorController>();
		doors.playerLayer = 1 << PlayerLayer;
		foreach (LevelData other in Levels.Instance.levels)
		{
			// Skipping the loaded scene leaves one door per other level. If the list holds the
			// three registered scenes, loading Garden1 gives DoorsHouse1 and DoorsMap1.
			if (other.sceneName != Application.loadedLevelName)
			{
				Doors door = new GameObject("Doors" + other.sceneName).AddComponent<Doors>();
				door.transform.parent = doors.transform;
				door.levelToOpen = other.levelParams;
			}
		}

		Pickup("Gold10").AddComponent<GoldScript>().value = GoldScript.GoldValue.value10;
		Pickup("Gold100").AddComponent<GoldScript>().value = GoldScript.GoldValue.value100;
		GameObject gem = Pickup("Gem");
		gem.AddComponent<GemScript>();
		gem.AddComponent<SimpleRotate>();
		gem.AddComponent<QualityRotationEnabler>().requiredLevelToRotate = 1;
		GameObject coins = new GameObject("CoinSpawner");
		RandomSpawner spawner = coins.AddComponent<RandomSpawner>();
		// The spawner loads the Gold20 prefab registered in RegisterLevels and has two child
		// points to place it at.
		spawner.objectsToSpawn = new List<Object> { Resources.Load("Gold20") };
		spawner.spawnPoints = new List<Transform> { Child(coins, "Point1").transform, Child(coins, "Point2").transform };

		// The ladder chain works like this: the interaction starts inactive, the key below is
		// given it, and finishing it sends "proceed" to the ladder, which switches the NPC to Run
		// and uses the cellar doors.
		ChangeStateAndMoveLadder ladder = new GameObject("Ladder").AddComponent<ChangeStateAndMoveLadder>();
		ladder.aiToChange = new GameObject("NPC").AddComponent<NPC_AI>();
		ladder.aiToChange.transform.parent = new GameObject("NPCController").AddComponent<NPCController>().transform;
		Child(ladder.aiToChange.gameObject, "Head").AddComponent<simpleLookat>();
		ladder.aiToChange.gameObject.AddComponent<Animation>();
		ladder.doors = new GameObject("CellarDoors").AddComponent<OpenDoors>();
		ladder.aiToChange.gameObject.AddComponent<NPCAnimationSound>();
		ladder.stateToChange = NPC_AI.AiState.Run;
		ladder.finishString = "Ladder down!";
		Interaction interaction = new GameObject("Interaction").AddComponent<Interaction>();
		interaction.gameObject.AddComponent<Collider>();
		interaction.activeOnStart = false;
		interaction.pointsForCompletion = 100;
		interaction.receiversOnFinish = new List<EventReceiverData> { new EventReceiverData { receiver = ladder.gameObject, method = "proceed" } };
		ladder.interaction = interaction;

		// Only objects on the player layer count for the key. It sends "open" to the KeyDoors
		// object and holds the interaction that the ladder waits on.
		KeyCollision key = Pickup("Key").AddComponent<KeyCollision>();
		key.collisionMask = 1 << PlayerLayer;
		key.keyInteraction = interaction;
		key.eventReceiver = new GameObject("KeyDoors").AddComponent<OpenDoors>().gameObject;
		key.methodName = "open";
		key.gameObject.AddComponent<ScaleWithDistance>();
		// The trigger fires once for the player layer, saves that it fired in prefs, shows its
		// text and gives 50 points. Its sound is set not to play when the level starts.
		CustomTrigger trigger = Pickup("CustomTrigger").AddComponent<CustomTrigger>();
		trigger.triggerMask = 1 << PlayerLayer;
		trigger.textWhenEntered = "You found the basket";
		trigger.points = 50;
		trigger.saveInPrefs = true;
		trigger.isOneTime = true;
		trigger.playSound = true;
		trigger.gameObject.AddComponent<PlaySimpleSound>().playOnStart = false;
		trigger.gameObject.AddComponent<LookAtCamera>();
		AddCustomStuff hat = Pickup("HatPickup").AddComponent<AddCustomStuff>();
		// The reward is the hat at stuff index 2. The pickup waits for a trigger hit by the player
		// layer and is destroyed when it collides.
		hat.rewardToGive = new RewardData { type = RewardData.RewardType.Stuff, stuffType = PrefsKeys.StuffType.Hat, stuffIndex = 2 };
		hat.isInstant = false;
		hat.useTrigger = true;
		hat.destroyOnCollision = true;
		hat.triggerMask = 1 << PlayerLayer;
		MetaLevel();
		new GameObject("Pot").AddComponent<CallPotInteractionController>().potInteractionController = new GameObject("PotInteraction").AddComponent<PotInteractionController>();
		// Only the scene of the first level's params gets the tutorial singleton.
		if (Application.loadedLevelName == Levels.Instance.getLevelScene(Levels.Instance.firstLevelParams)) new GameObject("TutorialSingleton").AddComponent<TutorialSingleton>();
		// Match turns the single-player flow off and adds the networked objects, which is why it
		// is given flow.
		if (GameState.MultiplayerMode) Match(flow);
	}

	/// <summary>A pickup or trigger standing in the level, with its collider.</summary>
	static GameObject Pickup(string name)
	{
		GameObject pickup = new GameObject(name);
		pickup.AddComponent<Collider>();
		return pickup;
	}

	/// <summary>The player's character: its stats with the item grips, its collision handler, a collider, on the player layer.</summary>
	static GameObject Cat()
	{
		GameObject cat = new GameObject("Cat");
		// This is a layer index (8), unlike the masks built as 1 << PlayerLayer in Level.
		cat.layer = PlayerLayer;
		cat.AddComponent<Collider>();
		cat.AddComponent<CollisionHandler>();
		cat.AddComponent<Footsteps>();
		CharacterStats stats = cat.AddComponent<CharacterStats>();
		stats.hatGrip = Child(cat, "HatGrip").transform;
		stats.collarGrip = Child(cat, "CollarGrip").transform;
		stats.glassesGrip = Child(cat, "GlassesGrip").transform;
		return cat;
	}

	/// <summary>
	/// Gives each unset widget of a GUI's elements a child object of its own: an animated panel for a PanelAnimationInfo, else
	/// the component (label, sprite, tween...).
	/// </summary>
	static void Widgets(object elements, Transform parent)
	{
		foreach (FieldInfo field in elements.GetType().GetFields())
		{
			// Fields whose type is not a Component, and fields already holding an object, are left
			// alone. The cast to UnityEngine.Object uses Unity's overloaded !=, so a destroyed
			// object counts as unset.
			if (!typeof(Component).IsAssignableFrom(field.FieldType) || field.GetValue(elements) as Object != null)
			{
				continue;
			}
			// Only a field whose type is exactly PanelAnimationInfo gets an animated panel named
			// after the field.
			Component widget = field.FieldType == typeof(PanelAnimationInfo) ? Panel(field.Name, parent) : null;
			if (widget == null)
			{
				GameObject holder = new GameObject(field.Name);
				holder.transform.parent = parent;
				// A Transform cannot be added with AddComponent, so the holder's own transform is
				// used. For example, a UILabel field named "title" gets a child "title" carrying a
				// new UILabel.
				widget = field.FieldType == typeof(Transform) ? holder.transform : holder.AddComponent(field.FieldType);
			}
			field.SetValue(elements, widget);
		}
	}
}
