using UnityEngine;
using System;

/// <summary>
/// The special offer panel of the feedback GUI: the offer FirstInappOfferConfig holds (picture, gems,
/// gold and an optional item), whether its button may show, and the gift once it is bought.
/// </summary>
public class FirstInappOfferController : MonoBehaviour {

	public GameObject offerPanel;
	public UITexture offerTexture;
	public UILabel gemsLabel;
	public UILabel goldLabel;

	bool isVisible;

	public bool IsVisible {
		get {
			return isVisible;
		}
	}

	/// <summary>
	/// Only a ready offer that was not bought yet. In the excluded scene the player must also have
	/// played minTimePlayed seconds.
	/// </summary>
	public bool canShowSpecialOfferButton()
	{
		if(!FirstInappOfferConfig.showSpecialOffer || !FirstInappOfferConfig.inited || PrefsKeysMain.getInappSpecialOfferBought(false))
			return false;

		if(Application.loadedLevelName == FirstInappOfferConfig.excludedScenes)
			return PrefsKeysMain.getTotalTimePlayed() >= FirstInappOfferConfig.minTimePlayed;

		return true;
	}

	/// <summary>
	/// Whole days since the offer was first shown, e.g. "0" on the first day.
	/// </summary>
	public string getDayPassed()
	{
		long ticks = DateTime.Now.Ticks - PrefsKeysMain.getFirstSpecialOfferTime(DateTime.Now.Ticks);

		return (ticks / TimeSpan.TicksPerDay).ToString();
	}

	float secondsSinceFirstShown()
	{
		long ticks = DateTime.Now.Ticks - PrefsKeysMain.getFirstSpecialOfferTime(DateTime.Now.Ticks);

		return (float)(ticks / TimeSpan.TicksPerSecond);
	}

	/// <summary>
	/// Opens the offer. Once it has been displayed, a new login keeps the offer chosen for this
	/// player (see FirstInappOfferConfig.handleFirstTimeLogin).
	/// </summary>
	public void specialOfferButtonPressed()
	{
		float time = secondsSinceFirstShown();

		FirstOfferAnalytics.specialOfferButtonClicked(FirstInappOfferConfig.isFirstInapp, time);

		offerTexture.mainTexture = FirstInappOfferConfig.offerTexture;
		gemsLabel.text = FirstInappOfferConfig.gems.ToString();
		goldLabel.text = FirstInappOfferConfig.gold.ToString();

		NGUITools.SetActive(offerPanel, true);
		isVisible = true;

		PrefsKeysMain.setInappSpecialOfferDisplayed(true);
		FirstOfferAnalytics.SpecialOfferDisplayed(FirstInappOfferConfig.isFirstInapp, time);
	}

	/// <summary>
	/// The purchase's resources and the gift come through InAppController once the store answers.
	/// </summary>
	public void buyPressed()
	{
		FirstOfferAnalytics.SpecialOfferBuyClicked(FirstInappOfferConfig.isFirstInapp, secondsSinceFirstShown());

		InAppController.specialOfferInAppBuy(FirstInappOfferConfig.gems, FirstInappOfferConfig.gold, FirstInappOfferConfig.isFirstInapp);
	}

	public void closePressed()
	{
		hideOffer();
	}

	/// <summary>
	/// Unlocks the offer's item, if it has one, and puts the offer and its button away.
	/// </summary>
	public void addGift()
	{
		if(FirstInappOfferConfig.addStuff && FirstInappOfferConfig.stuffIndex >= 0) {
			PrefsKeys.saveStuffKey(FirstInappOfferConfig.stuff, FirstInappOfferConfig.stuffIndex, PrefsKeys.StuffKey.Unlocked, true);
			PrefsKeys.saveStuffKey(FirstInappOfferConfig.stuff, FirstInappOfferConfig.stuffIndex, PrefsKeys.StuffKey.Visible, true);
		}

		hideOffer();

		if(SpecialOfferButton.Instance != null) {
			SpecialOfferButton.Instance.show(false);
		}
	}

	void hideOffer()
	{
		NGUITools.SetActive(offerPanel, false);
		isVisible = false;
	}
}
