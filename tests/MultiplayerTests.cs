/*
 * Plays multiplayer from the main menu through room selection into a match, with the number of
 * other simulated players set through the PHOTON_PEERS variable. Fresh resets the network's
 * private statics by reflection along with the multiplayer config statics, since both outlive a
 * test in the same process; ToSelection, ToMatch and ToCountdown build on it, each reaching
 * further: the selection scene, a started match, a running countdown. Later tests check rewards,
 * tiers and the debug scenes, partly by calling their rules directly.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Multiplayer against the Photon stand-in: connecting from the main menu, the room selection, the match, its round and summary.</summary>
public class MultiplayerTests
{
	/// <summary>
	/// The House, the only level left open to multiplayer in the mission test, where that test
	/// reads the per-level counters.
	/// </summary>
	static readonly LevelParams house = new LevelParams(PrefsKeys.LevelType.House, 0, 0);

	/// <summary>A fresh game with the Photon stand-in disconnected and emptied, and the multiplayer statics as at a first start.</summary>
	static void Fresh(int peers)
	{
		Game.Fresh();
		// With 0 the player is alone in any room; with 1 a second player joins, as the two-player
		// round below shows.
		Environment.SetEnvironmentVariable("PHOTON_PEERS", peers.ToString());
		Type photon = typeof(PhotonNetwork);
		// The fields are private statics, so they are reached by reflection; GetField returns null
		// for a field it cannot find, and the SetValue call then throws.
		BindingFlags flags = BindingFlags.Static | BindingFlags.NonPublic;
		photon.GetField("state", flags).SetValue(null, ConnectionState.Disconnected);
		photon.GetField("ready", flags).SetValue(null, false);
		photon.GetField("currentRoom", flags).SetValue(null, null);
		photon.GetField("queueRunning", flags).SetValue(null, true);
		photon.GetField("flushScheduled", flags).SetValue(null, false);
		photon.GetField("handler", flags).SetValue(null, null);
		photon.GetField("region", flags).SetValue(null, CloudRegionCode.none);
		((IList)photon.GetField("rooms", flags).GetValue(null)).Clear();
		((IList)photon.GetField("instantiated", flags).GetValue(null)).Clear();
		// The queue's type is not named here, so its Clear method is looked up on the field's own
		// type.
		photon.GetField("incoming", flags).FieldType.GetMethod("Clear").Invoke(photon.GetField("incoming", flags).GetValue(null), null);
		// Cleared so a test does not inherit a room name, a create request, an error or a pause
		// time from the one before.
		GameState.MultiplayerMode = false;
		MultiplayerGameConfig.RoomName = null;
		MultiplayerGameConfig.Create = false;
		RoomConnectionController.ErrorMsg = null;
		ReconnectDialog.PauseTime = 0f;
	}

	/// <summary>Boots (after seeding the prefs, if given), answers the first launch's tutorial prompt with no (which opens multiplayer), and plays from customization.</summary>
	static void ToSelection(int peers, Action seed = null)
	{
		Fresh(peers);
		// The seed runs after the reset and before Game.Start, so the prefs it writes are in place
		// when the game boots.
		if (seed != null) seed();
		Game.Start(10);
		// On a fresh game the tutorial prompt comes first; answering no goes on to multiplayer.
		GameObject.Find("MainMenuController").SendMessage("noTutorialBeforeMultiplayerPressed");
		Engine.Run(2);
		GameObject.Find("CharacterCustomization").SendMessage("play");
		Engine.Run(2);
	}

	/// <summary>Quick play from the selection until the match has started.</summary>
	static void ToMatch(int peers)
	{
		ToSelection(peers);
		// With no room name set, TryToConnect quick-plays; eight seconds cover finding or creating
		// a room and loading its level.
		GameObject.Find("RoomConnectionController").SendMessage("TryToConnect");
		Engine.Run(8);
	}

	/// <summary>Quick play with one simulated peer, until the round's countdown begins.</summary>
	static void ToCountdown(Action seed = null)
	{
		ToSelection(1, seed);
		GameObject.Find("RoomConnectionController").SendMessage("TryToConnect");
		// Frames are stepped until the state machine exists and is in Countdown, at most 300 of
		// them; the null test must come first, since State dereferences the machine.
		for (int i = 0; i < 300 && (UnityEngine.Object.FindObjectOfType<NetworkGameStateMachine>() == null || State != NetworkGameState.Countdown); i++)
		{
			Engine.Frame();
		}
	}

	static NetworkGameState State
	{
		get { return UnityEngine.Object.FindObjectOfType<NetworkGameStateMachine>().CurrentState; }
	}

	/// <summary>The message a dialog of the selection scene shows, or null while its panel is closed.</summary>
	static string Dialog(string name)
	{
		GameObject panel = GameObject.Find(name + "/Panel");
		// Null both when the panel is missing and when it is inactive.
		return panel != null && panel.activeSelf ? panel.transform.Find("Message").GetComponent<UILabel>().text : null;
	}

	[Fact]
	public void OpeningMultiplayerConnectsAndGoesToCustomization()
	{
		Fresh(0);
		Game.Start(10);
		GameObject.Find("MainMenuController").SendMessage("OpenMultiplayerScene");
		Engine.Run(1);
		// Opening multiplayer alone does not connect while the prompt is open; the no answer
		// connects, applies the configured send rate, turns on multiplayer mode and opens
		// customization, and play then loads the selection scene.
		Assert.False(PhotonNetwork.connected);
		GameObject.Find("MainMenuController").SendMessage("noTutorialBeforeMultiplayerPressed");
		Engine.Run(2);
		Assert.True(PhotonNetwork.connectedAndReady);
		Assert.Equal(MultiplayerConfigData.SendRate, PhotonNetwork.sendRate);
		Assert.True(GameState.MultiplayerMode);
		Assert.Equal(SceneManager.catCustomization, Application.loadedLevelName);
		GameObject.Find("CharacterCustomization").SendMessage("play");
		Engine.Run(2);
		Assert.Equal(SceneManager.multiplayerGameSelect, Application.loadedLevelName);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void QuickPlayWithNoRoomCreatesOneWithARandomLevelAndLoadsIt()
	{
		ToMatch(0);
		Assert.NotNull(PhotonNetwork.room);
		// With no peers no room exists, so quick play creates one: C0 holds the level's string,
		// drawn from the available levels, and C2 the player's tier, Tier1 for a fresh player.
		LevelParams level = Levels.Instance.getLevelByString((string)PhotonNetwork.room.customProperties["C0"]);
		Assert.Contains(Matchmaking.getAvailableLevels(), l => l.makeString() == level.makeString());
		Assert.Equal(Levels.Instance.getLevelScene(level), Application.loadedLevelName);
		Assert.Equal((int)Tier.Tier1, (int)PhotonNetwork.room.customProperties["C2"]);
		Assert.True(PhotonNetwork.isMessageQueueRunning);
		Assert.Equal("Player", NetworkPlayer.MyInstance.name);
		// The level's props now carry the network versions of their points components, and with
		// one player the match stays in Freerun.
		Assert.IsType<NetworkPoints>(GameObject.Find("Vase").GetComponent<Points>());
		Assert.IsType<NetworkPointsOnCollision>(GameObject.Find("Plate").GetComponent<Points>());
		Assert.Equal(NetworkGameState.Freerun, State);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void JoiningAnUnknownRoomShowsItDoesNotExist()
	{
		ToSelection(0);
		// A room name turns the connect into a join of that room, which fails here with the dialog
		// message.
		MultiplayerGameConfig.RoomName = "nosuchroom";
		GameObject.Find("RoomConnectionController").SendMessage("TryToConnect");
		Engine.Run(3);
		Assert.Equal("Room does not exist", Dialog("ConnectionDialog"));
		Assert.Equal(SceneManager.multiplayerGameSelect, Application.loadedLevelName);
	}

	[Fact]
	public void QuittingTheMatchLeavesTheRoomAndGoesToCustomization()
	{
		ToMatch(0);
		// Quitting leaves the room and goes to customization, not back to the selection scene.
		GameObject.Find("MultiplayerGameflowController").SendMessage("quitGamePressed");
		Engine.Run(2);
		Assert.Null(PhotonNetwork.room);
		Assert.Equal(SceneManager.catCustomization, Application.loadedLevelName);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void ALostConnectionInTheMatchGoesBackToTheSelectionWithTheMessage()
	{
		ToMatch(0);
		// The lost connection brings back the selection scene within a second; the dialog shows
		// its message a second after that.
		PhotonNetwork.Disconnect();
		Engine.Run(1);
		Assert.Equal(SceneManager.multiplayerGameSelect, Application.loadedLevelName);
		Engine.Run(1);
		Assert.Equal("disconnected from server", Dialog("ConnectionDialog"));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void PausingTheMatchLeavesItAndOffersToRejoin()
	{
		ToMatch(0);
		// A pause leaves the room and the match; resuming a few seconds later offers to rejoin.
		Engine.SendToAll("OnApplicationPause", true);
		Engine.Run(1);
		Assert.Null(PhotonNetwork.room);
		Assert.Equal(SceneManager.multiplayerGameSelect, Application.loadedLevelName);
		Engine.SendToAll("OnApplicationPause", false);
		Engine.Run(3);
		Assert.Equal("would you like to join the previous game?", Dialog("ReconnectDialog"));
		GameObject.Find("ReconnectDialog").SendMessage("Reconnect");
		Engine.Run(4);
		// The room closed when the player left it.
		Assert.Equal("Room does not exist", Dialog("ConnectionDialog"));
	}

	[Fact]
	public void ARoundWithTwoPlayersRunsToTheSummaryAndPaysTheWinner()
	{
		// One peer plus this player makes two, so a countdown starts.
		ToCountdown();
		Assert.Equal(2, UnityEngine.Object.FindObjectOfType<NetworkPlayerList>().NumPlayers);
		Assert.Equal(NetworkGameState.Countdown, State);
		// The countdown keeps the player still for its first three seconds; by the fourth the
		// round runs and movement is allowed.
		Engine.Run(3);
		Assert.False(MoveState.Instance.isMoving);
		Engine.Run(1);
		Assert.Equal(NetworkGameState.Round, State);
		Assert.True(MoveState.Instance.isMoving);
		Engine.Run(10);
		// Only the first five characters of the timer label, minutes and seconds, are compared.
		Assert.Equal("01:19", GameObject.Find("Timer").GetComponent<UILabel>().text.Substring(0, 5));
		// Setting 1500 points makes this player the winner; running out the rest of the round
		// reaches the summary.
		PointController.Instance.Points = 1500;
		Engine.Run(MultiplayerConfigData.RoundTime - 10);
		Assert.Equal(NetworkGameState.Summary, State);
		// Worked: 100 starting gold plus 140, the first-place gold for two players that
		// RewardsShareThePoolByPlaceAndPlayerCount checks.
		Assert.Equal(100 + 140, PrefsKeysMain.getGold(0));
		Assert.Equal(140, SimpleCrypt.GetInt("totalGoldCollectedMultiplayer", 0));
		SummaryEntryController[] rows = UnityEngine.Object.FindObjectsOfType<SummaryEntryController>();
		Assert.Equal(2, rows.Length);
		// Both players get a row; this player's is ranked first, showing 1500 points and +140.
		Assert.Contains(rows, r => r.playerName.text.StartsWith("1. ") && r.playerPoints.text == ": 1500" && r.rewardValue.text == "+140");
		Assert.Equal(1, PrefsKeysMultiplayer.getMultiplayerRoundsStarted());
		Assert.Equal(1, PrefsKeysMultiplayer.getMultiplayerRoundsCompleted());
		Assert.Equal(1, PrefsKeysMultiplayer.getMultiplayerRoundsWon());
		// Six seconds after the summary the next countdown begins.
		Engine.Run(6);
		Assert.Equal(NetworkGameState.Countdown, State);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void ARoomWithOnePlayerStaysInFreerun()
	{
		ToMatch(0);
		Engine.Run(10);
		Assert.Equal(NetworkGameState.Freerun, State);
		Assert.True(MoveState.Instance.isMoving);
	}

	[Fact]
	public void ACountdownFallsBackToFreerunWhenAPlayerLeaves()
	{
		ToCountdown();
		NetworkPlayerList list = UnityEngine.Object.FindObjectOfType<NetworkPlayerList>();
		NetworkPlayer peer = list.players.Find(p => p != NetworkPlayer.MyInstance);
		// The leave is delivered straight to the state object with the peer's owner; the list
		// drops to one player, the state falls back to Freerun at once and stays there.
		GameObject.Find("NetworkGameState").SendMessage("OnPhotonPlayerDisconnected", peer.photonView.owner);
		Assert.Equal(1, list.NumPlayers);
		Assert.Equal(NetworkGameState.Freerun, State);
		Engine.Run(5);
		Assert.Equal(NetworkGameState.Freerun, State);
		Assert.True(MoveState.Instance.isMoving);
	}

	[Fact]
	public void AHitPropScoresForItsLastToucherThroughChainHits()
	{
		ToMatch(0);
		GameObject vase = GameObject.Find("Vase");
		GameObject chair = GameObject.Find("Chair");
		GameObject plate = GameObject.Find("Plate");
		GameObject player = GameObject.Find("Player");
		int points = PointController.Instance.Points;
		// The vase hits the chair before any player has touched the vase, so nothing is scored.
		chair.SendMessage("OnCollisionEnter", new Collision(vase.GetComponent<Collider>()));
		chair.transform.position += new Vector3(1, 0, 0);
		Engine.Run(1);
		Assert.Equal(points, PointController.Instance.Points);
		// The player touches the vase, the chair's points are reset so it can be hit again, and
		// the vase hitting it passes this player's ID on as the chair's last toucher.
		vase.SendMessage("OnCollisionEnter", new Collision(player.GetComponent<Collider>()));
		chair.GetComponent<NetworkPoints>().Reset();
		chair.SendMessage("OnCollisionEnter", new Collision(vase.GetComponent<Collider>()));
		Assert.Equal(NetworkPlayer.MyInstance.photonView.ownerId, chair.GetComponent<NetworkPoints>().LastPlayerID);
		// The chair is moved and the plate touched; a second later the two scores together add 150
		// points, 100 plus 50.
		chair.transform.position += new Vector3(1, 0, 0);
		plate.SendMessage("OnCollisionEnter", new Collision(player.GetComponent<Collider>()));
		Engine.Run(1);
		Assert.Equal(points + 100 + 50, PointController.Instance.Points);
	}

	[Fact]
	public void ThePlayerGetsAnUnusedSkinAndLandsBackInIdle()
	{
		ToMatch(0);
		GameObject player = GameObject.Find("Player");
		NetworkCatMaterialManager skins = UnityEngine.Object.FindObjectOfType<NetworkCatMaterialManager>();
		NetworkCatMaterial skin = player.GetComponent<NetworkCatMaterial>();
		// The skin ID indexes the manager's materials, and that material is on the character's
		// renderer.
		Assert.InRange(skin.MaterialID, 0, skins.CatMaterials.Count - 1);
		Assert.Same(skins.CatMaterials[skin.MaterialID], player.GetComponent<CharacterStats>().characterRenderer.material);
		// A second material holder gets its own renderer; after one frame it has been given a
		// different ID.
		NetworkCatMaterial other = new GameObject("Other").AddComponent<NetworkCatMaterial>();
		other.renderer = other.gameObject.AddComponent<Renderer>();
		Engine.Frame();
		Assert.NotEqual(skin.MaterialID, other.MaterialID);

		Animation animation = player.GetComponentInChildren<Animation>();
		// The animation's current clip is a private field, read by reflection.
		FieldInfo playing = typeof(Animation).GetField("playing", BindingFlags.Instance | BindingFlags.NonPublic);
		Input.Hold("Jump", 1f);
		Engine.Frame();
		Assert.Equal("jump", playing.GetValue(animation));
		// Three seconds after the jump the animation is back to idle.
		Engine.Run(3);
		Assert.Equal("idle", playing.GetValue(animation));
	}

	[Fact]
	public void SwitchingRegionReconnectsThereAndADropRetries()
	{
		ToSelection(0);
		// The us region button reconnects in that region.
		GameObject.Find("Regionus").SendMessage("OnClick");
		Engine.Run(1);
		Assert.True(PhotonNetwork.connectedAndReady);
		Assert.Equal("us", NetworkUtils.CurrentRegion);
		// A drop through PhotonNetwork is retried and connected again two seconds later; after
		// NetworkConnector's own Disconnect the connection stays down.
		PhotonNetwork.Disconnect();
		Engine.Run(1);
		Assert.False(PhotonNetwork.connected);
		Engine.Run(2);
		Assert.True(PhotonNetwork.connected);
		NetworkConnector.Instance.Disconnect();
		Engine.Run(4);
		Assert.False(PhotonNetwork.connected);
	}

	// The multiplayer prefs, the multiplayer mission and the reports.

	[Fact]
	public void ARoundCountsTowardTheMultiplayerMissionAndEachStepIsReported()
	{
		// The seed enables missions through backend prefs, which end up in the mission statics;
		// the finally block restores them, since this class has no Dispose.
		try
		{
			string log = Game.Log(() =>
			{
				ToCountdown(() =>
				{
					PrefsKeysBackend.setBackendKeyBool("Missions_MISSIONS_ENABLED", true, true);
					PrefsKeysBackend.setBackendKeyFloat("Missions_minGameplayTimeRequiredToActivateMissions", 5, true);
					// Only the House is offered, so the random room's level is known.
					PrefsKeysBackend.setBackendKeyBool(BraincloudPrefsManager.getPrefsPrefixForLevel(new LevelParams(PrefsKeys.LevelType.Garden, 0, 0)) + "availableInMultiplayer", false, true);
					PrefsKeysBackend.setBackendKeyBool(BraincloudPrefsManager.getPrefsPrefixForLevel(new LevelParams(PrefsKeys.LevelType.Map, 0, 0)) + "availableInMultiplayer", false, true);
				});
				// Three seconds of countdown, the round and one more second reach the summary; the
				// pause then kicks the player out of the match.
				Engine.Run(3 + MultiplayerConfigData.RoundTime + 1);
				Engine.SendToAll("OnApplicationPause", true);
				Engine.Run(1);
			});
			// The round completes multi1 and raises the House's started, finished and won counters
			// to 1.
			Assert.Equal(Mission.State.Completed, PrefsKeysMissions.getState("multi1"));
			Assert.Equal(1, PrefsKeys.getLevelKeyInt(house, PrefsKeys.LevelKey.MultiGamesStarted));
			Assert.Equal(1, PrefsKeys.getLevelKeyInt(house, PrefsKeys.LevelKey.MultiRoundsFinished));
			Assert.Equal(1, PrefsKeys.getLevelKeyInt(house, PrefsKeys.LevelKey.MultiRoundsWon));
			Assert.True(PrefsKeysMultiplayer.getMultiplayerPlayedWithOthers());
			// Each report must appear in the log, in any order; the join fails before the create
			// because no room exists yet.
			foreach (string report in new[] { "multiplayerClicked", "quickPlayClicked_tryToJoinRoom", "quickPlayClicked_OnJoinRoomFailed", "quickPlayClicked_tryToCreateRoom", "quickPlayClicked_OnCreateRoomSuccess", "multiplayerLevelLoaded", "firstPersonJoinedRoomCreatedByMe", "roundStarted", "roundCompleted", "kickedOnPause", "multiplayerLevelExit" })
			{
				Assert.Contains("MultiplayerPrefsAndReporting." + report, log);
			}
			// The create report carries the room's level, the House, as its label.
			Assert.Contains("action=QuickPlayCreateSuccess, label=House_0_0", log);
			Assert.Equal(0, Engine.ExceptionCount);
		}
		finally
		{
			MissionConfigData.MISSIONS_ENABLED = true;
			MissionConfigData.minGameplayTimeRequiredToActivateMissions = 180;
		}
	}

	// The debug tools, each from its scene.

	[Fact]
	public void TheMatchmakingToolListsTheLevelsAndDrawsOne()
	{
		Fresh(0);
		Game.Start(10);
		Engine.LoadScene("TestMatchmaking");
		Engine.Frame();
		TestMatchmaking tool = GameObject.Find("TestMatchmaking").GetComponent<TestMatchmaking>();
		// The tool lists three levels and draws one of them.
		Assert.False(tool.check);
		Assert.Equal(3, tool.availableLeels.Count);
		Assert.Contains(tool.availableLeels, l => l.makeString() == tool.randomLevel.makeString());
	}

	[Fact]
	public void TheDebugToolGivesPropsAViewAndKeepsOnePointsOfAPair()
	{
		Fresh(0);
		Engine.LoadScene("TestAddPhotonView");
		Engine.Frame();
		// The view tool adds a PhotonView to the vase and leaves the plate with a single Points
		// component, the PointsOnCollision one.
		Assert.NotNull(GameObject.Find("Vase").GetComponent<PhotonView>());
		Assert.IsType<PointsOnCollision>(Assert.Single(GameObject.Find("Plate").GetComponents<Points>()));
	}

	[Fact]
	public void TheViewSearcherLogsTheObjectWithTheId()
	{
		Fresh(0);
		string log = Game.Log(() =>
		{
			Engine.LoadScene("photonViewSearcher");
			Engine.Frame();
		});
		// The searcher logs the vase's name and not the chair's.
		Assert.Contains("Vase", log);
		Assert.DoesNotContain("Chair", log);
	}

	[Fact]
	public void TheBackendSettingsHolderLoadsAndRunsClean()
	{
		Fresh(0);
		Engine.LoadScene("MultiplayerBackendTest");
		Engine.Run(1);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<MultiplayerBackendTest>());
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void RewardsShareThePoolByPlaceAndPlayerCount()
	{
		// Worked: with two players first place gets 140 and second 60, 200 in all; with six, first
		// gets 300 and third 120; seventh of eight gets nothing.
		Assert.Equal(140, MultiplayerGameRewards.getRewardForPlace(1, 2, 0, 0, false).gold);
		Assert.Equal(60, MultiplayerGameRewards.getRewardForPlace(2, 2, 0, 0, false).gold);
		Assert.Equal(300, MultiplayerGameRewards.getRewardForPlace(1, 6, 0, 0, false).gold);
		Assert.Equal(120, MultiplayerGameRewards.getRewardForPlace(3, 6, 0, 0, false).gold);
		Assert.Equal(0, MultiplayerGameRewards.getRewardForPlace(7, 8, 0, 0, false).gold);
		// With the third and fourth arguments at 1000 and 999, first place gets no gold.
		Assert.Equal(0, MultiplayerGameRewards.getRewardForPlace(1, 2, 1000, 999, false).gold);
		// With the last flag set, first of four gets one gem and no gold, and second gets none.
		RewardData gems = MultiplayerGameRewards.getRewardForPlace(1, 4, 0, 0, true);
		Assert.Equal(1, gems.gems);
		Assert.Equal(0, gems.gold);
		Assert.Equal(0, MultiplayerGameRewards.getRewardForPlace(2, 4, 0, 0, true).gems);
	}

	[Fact]
	public void TierComesFromCharacterStrengthAndWins()
	{
		Fresh(0);
		Engine.LoadScene(SceneManager.secondSplashScreen);
		// A fresh player is Tier1 and an argument of 2500 gives Tier3; after 10 wins, 400 gives
		// Tier1 and 600 gives Tier2.
		Assert.Equal(Tier.Tier1, PlayerTierManager.getTierForPlayer());
		Assert.Equal(Tier.Tier3, PlayerTierManager.getTierForPlayer(2500));
		PrefsKeysMultiplayer.setMultiplayerRoundsWon(10);
		Assert.Equal(Tier.Tier1, PlayerTierManager.getTierForPlayer(400));
		Assert.Equal(Tier.Tier2, PlayerTierManager.getTierForPlayer(600));
	}
}
