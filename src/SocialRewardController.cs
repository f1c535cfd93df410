using UnityEngine;

/// <summary>
/// Rewards for sharing on Facebook. The first shares that succeed each get the next reward of a
/// fixed list; later shares get nothing. getReward tells the reward the next share gets (the one
/// the screens offer), grantCurrentReward gives it after a successful post. The counters of shares
/// and of rewarded shares are kept in PrefsKeysMain.
/// </summary>
public static class SocialRewardController {

	public class socialRewardData
	{
		public int RewardValue;
		public bool RewardInGold;

		public socialRewardData(int rewardValue, bool rewardInGold)
		{
			RewardValue = rewardValue;
			RewardInGold = rewardInGold;
		}
	}

	private static socialRewardData[] rewards = new socialRewardData[] {
		new socialRewardData(100, true),
		new socialRewardData(200, true),
		new socialRewardData(3, false)
	};

	/// <summary>
	/// The reward on offer, or null once every reward of the list was given.
	/// </summary>
	public static socialRewardData getReward()
	{
		int rewarded = PrefsKeysMain.getRewardedFBShares(0);
		if (rewarded < rewards.Length)
		{
			return rewards[rewarded];
		}
		return null;
	}

	/// <summary>
	/// Counts a successful share and gives the reward on offer, if any: through GameplayResources
	/// in a level, straight to the saved totals elsewhere. Returns what was given, or null.
	/// </summary>
	public static socialRewardData grantCurrentReward()
	{
		PrefsKeysMain.setSuccessFBShares(PrefsKeysMain.getSuccessFBShares(0) + 1);

		socialRewardData granted = getReward();
		if (granted == null)
		{
			return null;
		}

		GameplayResources resources = GameplayResources.Instance;
		if (granted.RewardInGold)
		{
			if (resources != null)
			{
				resources.addGold(granted.RewardValue, PrefsKeysMain.ResourcesSource.SocialReward);
			}
			else
			{
				PrefsKeysMain.addGoldPositive(granted.RewardValue);
				GeneralStatsCounter.Instance.addTotalGoldCollected(granted.RewardValue, PrefsKeysMain.ResourcesSource.SocialReward);
			}
		}
		else
		{
			if (resources != null)
			{
				resources.addGems(granted.RewardValue, PrefsKeysMain.ResourcesSource.SocialReward);
			}
			else
			{
				PrefsKeysMain.setGems(PrefsKeysMain.getGems() + granted.RewardValue);
				GeneralStatsCounter.Instance.addTotalGemsCollected(granted.RewardValue, PrefsKeysMain.ResourcesSource.SocialReward);
			}
		}

		PrefsKeysMain.setRewardedFBShares(PrefsKeysMain.getRewardedFBShares(0) + 1);
		return granted;
	}
}
