// The multiplayer part of the scene table: the room selection, what a level scene adds in multiplayer mode (the match), the networked player and summary row prefabs, and the debug tools.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void RegisterMultiplayer()
	{
		Engine.AddScene(SceneManager.multiplayerGameSelect, MultiplayerSelection);
		Engine.AddPrefab("NetworkPlayer", () =>
		{
			GameObject cat = Cat();
			cat.name = "NetworkPlayer";
			cat.AddComponent<PhotonView>();
			cat.AddComponent<NetworkPlayer>().crown = Child(cat, "Crown");
			Child(cat, "Nickname");
			Renderer body = Child(cat, "Body").AddComponent<SkinnedMeshRenderer>();
			cat.GetComponent<CharacterStats>().characterRenderer = body;
			cat.AddComponent<NetworkCatMaterial>().renderer = body;
			WalkAnimations clips = cat.AddComponent<WalkAnimations>();
			clips.idle = "idle";
			clips.walk = "walk";
			clips.run = "run";
			clips.jump = "jump";
			clips.attackAnimations = new List<string> { "attack" };
			Animation animation = Child(cat, "Model").AddComponent<Animation>();
			foreach (string clip in new[] { clips.idle, clips.walk, clips.run, clips.jump, clips.attackAnimations[0] })
			{
				animation.AddClip(new AnimationClip(), clip);
			}
			cat.AddComponent<NetworkAnimationManager>();
			return cat;
		});
		// The debug tools, each a scene of its own object with its inspector switch ticked, so its Update does its work once.
		Engine.AddScene("TestMatchmaking", () => new GameObject("TestMatchmaking").AddComponent<TestMatchmaking>().check = true);
		Engine.AddScene("TestAddPhotonView", PhotonViewAdder);
		Engine.AddScene("photonViewSearcher", PhotonViewSearcher);
		Engine.AddScene("MultiplayerBackendTest", () => new GameObject("MultiplayerBackendTest").AddComponent<MultiplayerBackendTest>());
		Engine.AddPrefab("SummaryEntry", () =>
		{
			SummaryEntryController entry = new GameObject("SummaryEntry").AddComponent<SummaryEntryController>();
			Widgets(entry, entry.transform);
			return entry.gameObject;
		});
	}

	/// <summary>The PhotonView tool with a prop of each case: a lone Points (no view yet) and a pair of Points on a networked prop.</summary>
	static void PhotonViewAdder()
	{
		new GameObject("TestAddPhotonView").AddComponent<TestAddPhotonView>().RUN = true;
		Pickup("Vase").AddComponent<Points>();
		GameObject plate = Pickup("Plate");
		plate.AddComponent<PhotonView>();
		plate.AddComponent<Points>();
		plate.AddComponent<PointsOnCollision>();
	}

	/// <summary>The view searcher looking for the id of a networked prop.</summary>
	static void PhotonViewSearcher()
	{
		photonViewSearcher searcher = new GameObject("photonViewSearcher").AddComponent<photonViewSearcher>();
		searcher.idToLookFor = 7;
		searcher.change = true;
		Pickup("Vase").AddComponent<PhotonView>().viewID = 7;
		Pickup("Chair").AddComponent<PhotonView>();
	}

	/// <summary>
	/// The room selection: the controller (`TryToConnect` is quick play, or the room MultiplayerGameConfig names) with its
	/// connection and rejoin dialogs, the room connector, a tile per level, and the region dialog with a button per region.
	/// </summary>
	static void MultiplayerSelection()
	{
		RoomConnectionController rooms = new GameObject("RoomConnectionController").AddComponent<RoomConnectionController>();
		rooms.ConnectionDialog = new GameObject("ConnectionDialog").AddComponent<ConnectionDialog>();
		rooms.ConnectionDialog.panel = Child(rooms.ConnectionDialog.gameObject, "Panel");
		rooms.ConnectionDialog.messageLabel = Child(rooms.ConnectionDialog.panel, "Message").AddComponent<UILabel>();
		rooms.ConnectionDialog.retryButton = Child(rooms.ConnectionDialog.panel, "Retry");
		rooms.ConnectionDialog.panel.SetActive(false);
		rooms.ReconnectDialog = new GameObject("ReconnectDialog").AddComponent<ReconnectDialog>();
		rooms.ReconnectDialog.panel = Child(rooms.ReconnectDialog.gameObject, "Panel");
		rooms.ReconnectDialog.messageLabel = Child(rooms.ReconnectDialog.panel, "Message").AddComponent<UILabel>();
		rooms.ReconnectDialog.panel.SetActive(false);
		new GameObject("RoomConnector").AddComponent<RoomConnector>();

		foreach (LevelData level in Levels.Instance.levels)
		{
			MultiplayerLevelData tile = new GameObject("Level" + level.sceneName).AddComponent<MultiplayerLevelData>();
			tile.level = level.levelParams;
			Widgets(tile, tile.transform);
		}

		RegionDialogController regions = Panel("RegionDialog").gameObject.AddComponent<RegionDialogController>();
		regions.RegionBtnGrid = Child(regions.gameObject, "Grid").AddComponent<UIGrid>();
		List<RegionButton> buttons = new List<RegionButton>();
		foreach (CloudRegionCode code in new[] { CloudRegionCode.eu, CloudRegionCode.us, CloudRegionCode.asia, CloudRegionCode.jp, CloudRegionCode.au })
		{
			RegionButton button = Child(regions.RegionBtnGrid.gameObject, "Region" + code).AddComponent<RegionButton>();
			button.region = code;
			button.highlight = Child(button.gameObject, "Highlight");
			buttons.Add(button);
		}
		regions.regionButtons = buttons.ToArray();
	}

	/// <summary>
	/// A level scene in multiplayer mode is the match: the single-player flow stays off; the multiplayer gameflow, the
	/// scene initializer (props made networked, the player spawned through Photon) and the room's connection handler; the
	/// round's state machine with its controller, handler, timer, player lock and summary under the player list, and the
	/// skins; the reset with its spawn points.
	/// </summary>
	static void Match(GameflowController flow)
	{
		flow.enabled = false;
		new GameObject("NetworkReset").AddComponent<NetworkReset>();
		NetworkSpawnController spawns = new GameObject("NetworkSpawnController").AddComponent<NetworkSpawnController>();
		spawns.spawnPoints = new List<Transform> { Child(spawns.gameObject, "Spawn1").transform, Child(spawns.gameObject, "Spawn2").transform };

		GameObject state = new GameObject("NetworkGameState");
		state.AddComponent<NetworkPlayerList>();
		state.AddComponent<PhotonView>();
		NetworkCatMaterialManager skins = state.AddComponent<NetworkCatMaterialManager>();
		foreach (string skin in new[] { "Tabby", "Ginger", "Black" })
		{
			skins.CatMaterials.Add(new Material { name = skin });
		}
		state.AddComponent<NetworkGameStateMachine>();
		state.AddComponent<NetworkTimer>();
		state.AddComponent<PlayerLock>();
		state.AddComponent<NetworkGameStateController>();
		state.AddComponent<NetworkGameStateHandler>();
		state.AddComponent<RoundTimer>().TimerLabel = Child(state, "Timer").AddComponent<UILabel>();
		RoundSummary summary = state.AddComponent<RoundSummary>();
		summary.SummaryPanel = Panel("SummaryPanel", state.transform);
		summary.SpawnSummaryEntryParent = summary.SummaryPanel.transform.GetChild(0);
		summary.SummaryEntryPrefab = (GameObject)Resources.Load("SummaryEntry");

		MultiplayerGameflowController gameflow = new GameObject("MultiplayerGameflowController").AddComponent<MultiplayerGameflowController>();
		gameflow.MultiplayerQuitPanel = Panel("MultiplayerQuitPanel");
		MultiplayerSceneInitializer initializer = new GameObject("MultiplayerSceneInitializer").AddComponent<MultiplayerSceneInitializer>();
		initializer.musicPlayer = flow.musicPlayer;
		new GameObject("RoomConnectionHandler").AddComponent<RoomConnectionHandler>();

		// Props that score through the network once the initializer has turned them.
		foreach (string name in new[] { "Vase", "Chair" })
		{
			GameObject prop = Pickup(name);
			prop.AddComponent<Rigidbody>();
			prop.AddComponent<Points>().PointsForMess = 100;
		}
		GameObject plate = Pickup("Plate");
		plate.AddComponent<Rigidbody>();
		PointsOnCollision crash = plate.AddComponent<PointsOnCollision>();
		crash.PointsForMess = 50;
		crash.instantPointsMask = 1 << PlayerLayer;
	}
}
