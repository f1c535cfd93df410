/*
 * Fills one row of a match summary: player name and points, a crown, a highlight for the local
 * player, and a gold or gem reward with its amount.
 */
using UnityEngine;

public class SummaryEntryController : MonoBehaviour
{
    public UISprite gemRewardSprite;
    public UISprite goldRewardSprite;
    public UILabel rewardValue;
    public UISprite crown;
    public UILabel playerName;
    public UILabel playerPoints;

    public void setPlayerData(string namePlace, string points)
    {
        playerName.text = namePlace;
        // Points follow a ": " prefix, so the label reads as a continuation of the name.
        playerPoints.text = ": " + points;
    }

    public void markAsActualPlayer()
    {
        playerName.applyGradient = true;
    }

    public void showCrown(bool show)
    {
        crown.enabled = show;
    }

    /// <summary>
    /// Exactly one of the two reward sprites is enabled, gold by default.
    /// </summary>
    public void setReward(int rewardValue, bool goldReward = true)
    {
        if (goldReward)
        {
            goldRewardSprite.enabled = true;
            gemRewardSprite.enabled = false;
        }
        else
        {
            goldRewardSprite.enabled = false;
            gemRewardSprite.enabled = true;
        }
        // The amount is shown with a plus sign, e.g. 50 becomes "+50".
        this.rewardValue.text = "+" + rewardValue.ToString();
    }

    /// <summary>
    /// Height of the name label, read directly from the widget.
    /// </summary>
    public float getNameLabelHeight()
    {
        return playerName.height;
    }
}
