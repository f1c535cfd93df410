/*
 * Computes end-of-game gold or gem rewards from finishing place and player count. The pot is
 * goldPerPlayer times playerCnt, split by a place share from huRewards with two or fewer players
 * and from rewards otherwise. A random roll can turn gold into gems for top places in games of
 * four or more.
 */
using UnityEngine;

public class MultiplayerGameRewards : MonoBehaviour {

	public static float[] rewards = new float[6] {
		0.5f,0.3f,0.2f,0.1f,0.1f,0.1f};
	public static float[] huRewards = new float[2] {
		0.7f,0.3f
	};
	public static int goldPerPlayer = 100;
	public static float goldPerGem = 125;
	public static float gemsProbability = 0.08f;
	public static int minPlayersForGems = 4;
	public static RewardData getRewardForPlace(int place, int playerCnt, int minPoints,int points)
	{
		// The roll succeeds with probability gemsProbability, 8% by default.
		bool isGem =  UnityEngine.Random.value<gemsProbability?true:false;
		return getRewardForPlace (place, playerCnt, minPoints, points, isGem);
	}

	public static bool checkIfAwardGems()
	{
		return UnityEngine.Random.value<gemsProbability?true:false;
	}
	                                                   
	public static RewardData getRewardForPlace(int place, int playerCnt,int minPoints,int points,bool isGem=false)
	{
		RewardData reward = new RewardData ();
		reward.type = RewardData.RewardType.Money;
		reward.gold = 0;
		reward.gems = 0;
		// Places 1 to 6 are paid; place 7, or points below minPoints, yields zero gold and gems.
		if (place > rewards.Length || points < minPoints)
			return reward;

		// Example: with 2 players, place 1 gets 0.7*100*2 = 140 gold and any other place gets 60.
		if (playerCnt <= 2) {
			if (place == 1) {
				reward.gold = (int)(huRewards[0] * goldPerPlayer * playerCnt);
			} else {
				reward.gold = (int)(huRewards[1] * goldPerPlayer * playerCnt);
			}
		} else {
			reward.gold = (int)(rewards [place - 1] * goldPerPlayer * playerCnt);
			if (isGem) {
					// Example: 5 players, place 1 gives 250 gold, so gems = floor(250/125) = 2 and
					// gold drops to 0; with 4 players only place 1 qualifies and its 200 gold
					// gives 1 gem.
					if (playerCnt >= minPlayersForGems && place <= playerCnt-3) {
					reward.gems = Mathf.FloorToInt (reward.gold / goldPerGem);
					if(reward.gems > 1 && playerCnt==4)
						reward.gems = 1;
				if(reward.gems > 0)
					reward.gold = 0;
					}
		}
		}
		return reward;
	}
}
