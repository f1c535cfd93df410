using UnityEngine;

/// <summary>
/// The popup that answers a share: a message, yes/no or ok buttons, and the reward the share
/// earned, if any.
/// </summary>
public class SocialPopupController : MonoBehaviour {

	public GameObject panel;
	public UILabel messageLabel;

	public GameObject yesButton;
	public GameObject noButton;
	public GameObject okButton;

	public GameObject rewardContainer;
	public UILabel rewardLabel;
	public GameObject goldIcon;
	public GameObject gemsIcon;

	/// <summary>
	/// A reward of 0 hides the reward part.
	/// </summary>
	public void showPopup(string text, bool showYesNoButtons, bool showOkButton, int reward = 0, bool rewardInGold = true)
	{
		messageLabel.text = text;

		NGUITools.SetActive(yesButton, showYesNoButtons);
		NGUITools.SetActive(noButton, showYesNoButtons);
		NGUITools.SetActive(okButton, showOkButton);

		NGUITools.SetActive(rewardContainer, reward > 0);
		if(reward > 0) {
			rewardLabel.text = "+" + reward;
			NGUITools.SetActive(goldIcon, rewardInGold);
			NGUITools.SetActive(gemsIcon, !rewardInGold);
		}

		NGUITools.SetActive(panel, true);
	}

	public void hidePopup()
	{
		NGUITools.SetActive(panel, false);
	}
}
