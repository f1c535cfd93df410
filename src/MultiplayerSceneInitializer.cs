using UnityEngine;

/// <summary>
/// Turns a level scene into the match: its props score through the network (a NetworkPoints or
/// NetworkPointsOnCollision takes the settings of each single-player Points), the local player is
/// spawned through Photon with the selected character, then the multiplayer gameflow starts and the
/// level load is reported. ResetScene gives the props back their points for a new round.
/// </summary>
public class MultiplayerSceneInitializer : MonoBehaviour {

	const string NETWORK_PLAYER_PREFAB = "NetworkPlayer";

	static MultiplayerSceneInitializer instance;

	public MusicPlayer musicPlayer;
	public StuffInitializer stuffInitializer;

	public static MultiplayerSceneInitializer Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<MultiplayerSceneInitializer>();
			}
			return instance;
		}
	}

	void Start()
	{
		GameState.Instance.StartState(false);
		makePropsNetworked();
		spawnPlayer();
		MultiplayerGameflowController.Instance.initialize(musicPlayer);
		NetworkAnalyticsHelper.Instance.LevelLoaded();
	}

	void makePropsNetworked()
	{
		foreach (Points points in FindObjectsOfType<Points>())
		{
			if (points is NetworkPoints || points is NetworkPointsOnCollision)
			{
				continue;
			}
			GameObject prop = points.gameObject;
			if (prop.GetComponent<PhotonView>() == null)
			{
				prop.AddComponent<PhotonView>();
			}
			if (points is PointsOnCollision)
			{
				prop.AddComponent<NetworkPointsOnCollision>().setBaseClassVariables((PointsOnCollision)points);
			}
			else
			{
				prop.AddComponent<NetworkPoints>().setBaseClassVariables(points);
			}
			// Late joiners get the prop's pose from its owner.
			if (prop.rigidbody != null && prop.GetComponent<NetworkInitRigidbody>() == null)
			{
				prop.AddComponent<NetworkInitRigidbody>();
			}
			DestroyImmediate(points);
		}
	}

	void spawnPlayer()
	{
		CharacterData character = MainCharacters.Instance.characters[PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character)];
		Transform spawnPoint = FindObjectOfType<NetworkSpawnController>().getRandomSpawnPoint();

		GameObject player = PhotonNetwork.Instantiate(NETWORK_PLAYER_PREFAB, spawnPoint.position, spawnPoint.rotation, 0);
		MainCharacterInitializer.setCharacterDataFromPrefab(player, character);
		player.name = "Player";
		player.tag = "Player";
		player.GetComponent<CollisionHandler>().moveController = MultiplayerGameflowController.Instance.MoveController;

		stuffInitializer.setPlayer(player.GetComponent<CharacterStats>());
		stuffInitializer.initializeStuff();
	}

	public void ResetScene()
	{
		foreach (NetworkPoints points in FindObjectsOfType<NetworkPoints>())
		{
			points.Reset();
		}
		foreach (NetworkPointsOnCollision points in FindObjectsOfType<NetworkPointsOnCollision>())
		{
			points.Reset();
		}
	}
}
