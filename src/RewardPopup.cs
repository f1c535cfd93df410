using UnityEngine;

/// <summary>
/// The popup of the main menu that offers a reward, in gold or gems, for sharing the game.
/// </summary>
public class RewardPopup : MonoBehaviour {

	public GameObject panel;
	public UILabel rewardLabel;
	public GameObject goldIcon;
	public GameObject gemsIcon;

	public void showReward(bool rewardInGold, int rewardValue)
	{
		rewardLabel.text = "+" + rewardValue;
		NGUITools.SetActive(goldIcon, rewardInGold);
		NGUITools.SetActive(gemsIcon, !rewardInGold);
		NGUITools.SetActive(panel, true);
	}

	public void closeRewardPanel()
	{
		NGUITools.SetActive(panel, false);
	}
}
