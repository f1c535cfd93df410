/*
 * Builds the end-of-round scoreboard in a Photon match. When the game state becomes Summary, the
 * owner of this PhotonView decides once whether gems are awarded and sends that decision by RPC to
 * all clients. Each client then rebuilds the entries, sorted by score. The entry for the local
 * player also grants that player's reward and records statistics. Leaving Summary hides and clears
 * the panel. Entering Round snapshots the player count, which OnPlayerRegistered can raise but
 * never lower.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RoundSummary : Photon.PunBehaviour
{
	const float SUMMARY_ENTRY_SIZE = 70;
	/// <summary>
	/// Local y position of the first entry; each later entry is placed 63 units below the one
	/// before it.
	/// </summary>
	const float SUMMARY_FIRST_PLAYER_POSITION = 160;
		
	public PanelAnimationInfo SummaryPanel;
	public Transform SpawnSummaryEntryParent;
	public GameObject SummaryEntryPrefab;
	
	NetworkPlayerList playerList;
	PhotonView photonView;

	/// <summary>
	/// Highest player count seen since the Round state began. It is passed to the reward lookup, so
	/// a player leaving mid-round does not lower it.
	/// </summary>
	int maxPlayers;
	
	void Awake()
	{
		photonView = GetComponent<PhotonView>();
		playerList = FindObjectOfType<NetworkPlayerList>();
	}
	
	void Start()
	{
		ClearSummaryContent();
	}
	
	void OnGameStateChanged(NetworkGameStateTransition transition)
	{
		if (transition.CurrentState == NetworkGameState.Summary)
		{
			SummaryPanel.Animate(true);
			SoundManager.PlaySFX("mission_completed");

			// Only the owner evaluates checkIfAwardGems, so every client receives the same
			// rewardGems value through the RPC rather than each computing its own.
			if (photonView.isMine)
				AddSummaryContent();
		}
		else
		{
			SummaryPanel.Animate(false);
			ClearSummaryContent();
		}
		
		if (transition.CurrentState == NetworkGameState.Round)
		{
			maxPlayers = playerList.NumPlayers;
		}
	}
	
	void OnPlayerRegistered(NetworkPlayer player)
	{
		if (player != null)
		{
			// Mathf.Max keeps the count from dropping. Example: 4 players at round start followed
			// by a registration with 5 present gives 5.
			maxPlayers = Mathf.Max(maxPlayers, playerList.NumPlayers);
		}
	}
	
	void AddSummaryContent()
	{		
		bool rewardGems = MultiplayerGameRewards.checkIfAwardGems();		
		photonView.RPC("addSummaryContent", PhotonTargets.All, rewardGems);		
	}
	
	[PunRPC]
	void addSummaryContent(bool rewardGems)
	{
		// Clears first, so if this RPC arrives again the entries are rebuilt rather than
		// duplicated.
		ClearSummaryContent();
		
		// Highest score first. OrderByDescending is stable, so tied players keep the order in
		// which GetNetworkPlayers returned them.
		List<NetworkPlayer> players = playerList.GetNetworkPlayers().OrderByDescending(x => x.Score).ToList();
		
		float currentPos = SUMMARY_FIRST_PLAYER_POSITION;
		
		for (int i = 0; i < players.Count(); i++)
		{
			NetworkPlayer player = players[i];

			GameObject summaryEntryObject = (GameObject) Instantiate(SummaryEntryPrefab);
			SummaryEntryController sum = summaryEntryObject.GetComponent<SummaryEntryController>();

			summaryEntryObject.transform.parent = SpawnSummaryEntryParent;
			// Entries are placed at y = 160, 97, 34 and so on as currentPos drops by 63 each pass.
			summaryEntryObject.transform.localPosition = new Vector3(0, currentPos, 0);
			summaryEntryObject.transform.localRotation = Quaternion.identity;
								
            // Place is one-based: index 0 becomes place 1. Reward data is looked up for every
            // player so that each row can show its amount.
            RewardData reward = MultiplayerGameRewards.getRewardForPlace(i + 1, maxPlayers, Levels.Instance.getActiveLevelData().multiplayerParams.pointsRequiredToGetReward, player.Score, rewardGems);


            if (reward.type == RewardData.RewardType.Money)
            {
                // Gems take precedence. The gold amount is shown only when no gems are awarded,
                // and the boolean marks which currency is displayed.
                if (reward.gems > 0)
                    sum.setReward(reward.gems, false);
                else if (reward.gold > 0)
                    sum.setReward(reward.gold, true);

                // Only the local player's own entry credits resources and reports the round, so
                // each client credits only itself.
                if (player.photonView.isMine)
                {
                    GameplayResources.Instance.addReward(reward, PrefsKeysMain.ResourcesSource.Multiplayer, false, false);
                    // The winner is whoever sorted first; among tied top scores, that is the
                    // earlier one in the list order.
                    bool isWinner = i == 0 ? true : false;
                    MultiplayerPrefsAndReporting.roundCompleted(players.Count, Levels.Instance.getActiveLevel(), isWinner);
                    AchievementsController.Instance.UpdateAfterMultiplayerRound(MainCharacters.Instance.characters[PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character, 0)],isWinner );

                        CloudPrefsManager.Instance.tryToUpdateAllData();                   
                }
            }

			if (player.photonView.isMine)
				sum.markAsActualPlayer();

			sum.setPlayerData((i + 1) + ". " + player.Nickname, player.Score.ToString());

			// Only the first entry gets the crown, both on its scoreboard row and on the player
			// object.
			if (players.IndexOf(player) == 0)
			{
				sum.showCrown(true);
                players[i].showCrown(true);
			}
			else
			{
				sum.showCrown(false);
                players[i].showCrown(false);
			}

			summaryEntryObject.transform.localScale = Vector3.one;
			currentPos -= 63;
		}
	}
	
	void ClearSummaryContent()
	{
		// DestroyImmediate removes the old entries at once, so new entries created in the same
		// call never sit alongside stale ones.
		foreach (SummaryEntryController item in SpawnSummaryEntryParent.GetComponentsInChildren<SummaryEntryController>())
			DestroyImmediate(item.gameObject);
	}
}
