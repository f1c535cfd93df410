using UnityEngine;

/// <summary>
/// The popup at the end of a time challenge: the score against the level's record, the stars the
/// score reaches, what was earned for new stars, the share buttons with the reward a share would
/// earn, and the Everyplay replay of the run. setRecordData fills it; showPopup animates it.
/// </summary>
public class RecordPopup : MonoBehaviour {

	/// <summary>
	/// Where the replay frame sits in this popup, in EveryplayReplayer.positions (0 is the pause
	/// popup).
	/// </summary>
	private const int REPLAYER_POSITION = 1;

	public PanelAnimationInfo backgroundAnimation;
	public PanelAnimationInfo restartButtonAnimation;
	public PanelAnimationInfo mainMenuButtonAnimation;
	public PanelAnimationInfo returnButtonAnimation;

	public UILabel pointsLabel;
	public UILabel recordLabel;
	public GameObject newRecord;

	/// <summary>
	/// One entry per star, first to third: the star, a mark for a star reached for the first time,
	/// the points it needs and the gems it paid.
	/// </summary>
	public UISprite[] stars;
	public GameObject[] newStarMarks;
	public UILabel[] starThresholdLabels;
	public UILabel[] starGemsLabels;

	/// <summary>
	/// The row of what the stars paid in this run, gold and gems together.
	/// </summary>
	public GameObject resources;
	public GameObject goldReward;
	public UILabel goldLabel;
	public GameObject gemsReward;
	public UILabel gemsLabel;

	public GameObject share;
	public GameObject facebookButton;
	public GameObject twitterButton;

	/// <summary>
	/// The offer of a reward for sharing, hidden by hideRewardPopup once a share has earned it.
	/// </summary>
	public GameObject shareWithFriends;
	public UILabel shareRewardLabel;
	public GameObject shareRewardGoldIcon;
	public GameObject shareRewardGemsIcon;

	/// <summary>
	/// Stars are counted from the thresholds as PointController counts them. The gem awards are
	/// non-zero only for stars reached for the first time; goldAward is what the stars paid when the
	/// level pays gold instead of gems.
	/// </summary>
	public void setRecordData(int points, int oneStarThreshold, int twoStarThreshold, int threeStarThreshold, int goldAward, int gemAwardFirstStar, int gemAwardSecondStar, int gemAwardThirdStar, int previousRecord, int previousStars, bool isNewRecord, bool showRewardPopup, bool rewardInGold, int rewardValue)
	{
		int[] thresholds = new int[] { oneStarThreshold, twoStarThreshold, threeStarThreshold };
		int[] gemAwards = new int[] { gemAwardFirstStar, gemAwardSecondStar, gemAwardThirdStar };

		pointsLabel.text = points.ToString();
		// The record shown is the level's best, which this run is when it beat the old one.
		recordLabel.text = (isNewRecord ? points : previousRecord).ToString();
		NGUITools.SetActive(newRecord, isNewRecord);

		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].enabled = points >= thresholds[i];
		}

		for (int i = 0; i < newStarMarks.Length; i++)
		{
			NGUITools.SetActive(newStarMarks[i], points >= thresholds[i] && previousStars < i + 1);
		}

		for (int i = 0; i < starThresholdLabels.Length; i++)
		{
			starThresholdLabels[i].text = thresholds[i].ToString();
		}

		for (int i = 0; i < starGemsLabels.Length; i++)
		{
			starGemsLabels[i].text = "+" + gemAwards[i];
			NGUITools.SetActive(starGemsLabels[i].gameObject, gemAwards[i] > 0);
		}

		int gems = gemAwardFirstStar + gemAwardSecondStar + gemAwardThirdStar;

		goldLabel.text = "+" + goldAward;
		gemsLabel.text = "+" + gems;
		NGUITools.SetActive(goldReward, goldAward > 0);
		NGUITools.SetActive(gemsReward, gems > 0);
		NGUITools.SetActive(resources, goldAward > 0 || gems > 0);

		if (showRewardPopup)
		{
			shareRewardLabel.text = "+" + rewardValue;
			NGUITools.SetActive(shareRewardGoldIcon, rewardInGold);
			NGUITools.SetActive(shareRewardGemsIcon, !rewardInGold);
		}
		NGUITools.SetActive(shareWithFriends, showRewardPopup);
	}

	/// <summary>
	/// On show the replay is offered: the run is over, so the recording is stopped to make it
	/// playable, and the frame appears once it is. On hide the frame goes with the popup.
	/// </summary>
	public void showPopup(bool show, EveryplayReplayer replayer)
	{
		if (show)
		{
			replayer.showReplayerInPosition(REPLAYER_POSITION, true);
		}
		else
		{
			replayer.stopShowFrameCoroutine();
			replayer.hideReplayer();
		}

		NGUITools.SetActive(share, show);
		NGUITools.SetActive(facebookButton, show);
		NGUITools.SetActive(twitterButton, show);

		backgroundAnimation.Animate(show);
		restartButtonAnimation.Animate(show);
		mainMenuButtonAnimation.Animate(show);
		returnButtonAnimation.Animate(show);
	}

	public void hideRewardPopup()
	{
		NGUITools.SetActive(shareWithFriends, false);
	}
}
