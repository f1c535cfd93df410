using UnityEngine;

/// <summary>
/// The NGUI view of the customization scene and its item shop: the name and price of the shown
/// item, the play, photo, share, buy and arrow buttons, the popups, the in-app shop panel and,
/// while a character upgrade is forced, the fake shop with the player's gold and gems.
/// CharacterCustomization decides; this only shows.
/// </summary>
public class CharacterCustomizationGUI : MonoBehaviour {

	public UILabel displayName;

	public GameObject price;
	public UILabel priceLabel;
	public GameObject priceGoldIcon;
	public GameObject priceGemsIcon;

	public GameObject playButton;
	public GameObject photoButton;
	public GameObject facebookShareButton;
	public GameObject leftArrow;
	public GameObject rightArrow;
	public GameObject catButton;
	public GameObject buyTip;
	public GameObject buyButtonPulse;
	public UIToggle characterRadioButton;

	/// <summary>
	/// Everything but the character and its buy button: hidden in photo mode and while a character
	/// upgrade is forced.
	/// </summary>
	public GameObject mainGUI;
	public GameObject photoModeGUI;
	public GameObject fakeRadioButtons;
	public GameObject fakeShop;
	public UILabel fakeShopGold;
	public UILabel fakeShopGems;

	public PanelAnimationInfo inAppsPanel;
	public PanelAnimationInfo wouldYouLikeToBuyPopup;
	public PanelAnimationInfo chooseGameModePopup;
	public PanelAnimationInfo forceUpgradeAddMoneyPopup;
	public UILabel forceUpgradeAddMoneyLabel;

	public RewardPopup rewardPopup;
	public SocialPopupController socialPopup;

	public void changeDisplayName(string name)
	{
		displayName.text = name;
	}

	/// <summary>
	/// The price of the shown item, in gold or in gems.
	/// </summary>
	public void setPrice(bool inGold, int value)
	{
		priceLabel.text = value.ToString();
		NGUITools.SetActive(priceGoldIcon, inGold);
		NGUITools.SetActive(priceGemsIcon, !inGold);
	}

	public void showPrice(bool show)
	{
		NGUITools.SetActive(price, show);
	}

	public void showPlay(bool show)
	{
		NGUITools.SetActive(playButton, show);
	}

	public void showPhotoButton(bool show)
	{
		NGUITools.SetActive(photoButton, show);
	}

	public void showFacebookShareButton(bool show)
	{
		NGUITools.SetActive(facebookShareButton, show);
	}

	public void showLeftArrow(bool show)
	{
		NGUITools.SetActive(leftArrow, show);
	}

	public void showRightArrow(bool show)
	{
		NGUITools.SetActive(rightArrow, show);
	}

	public void showCatButton(bool show)
	{
		NGUITools.SetActive(catButton, show);
	}

	public void showBuyTip(bool show)
	{
		NGUITools.SetActive(buyTip, show);
	}

	public void showBuyButtonPulse(bool show)
	{
		NGUITools.SetActive(buyButtonPulse, show);
	}

	public void CharacterRadioButtonActive(bool active)
	{
		characterRadioButton.value = active;
	}

	public void showPhotoMode(bool show)
	{
		NGUITools.SetActive(mainGUI, !show);
		NGUITools.SetActive(photoModeGUI, show);
	}

	public void showInApps(bool show)
	{
		inAppsPanel.Animate(show);
	}

	public void showWouldYouLikeToBuyPopup(bool show)
	{
		wouldYouLikeToBuyPopup.Animate(show);
	}

	public void showChooseGameModePopup(bool show)
	{
		chooseGameModePopup.Animate(show);
	}

	public void showRewardPopup(bool rewardInGold, int rewardValue)
	{
		rewardPopup.showReward(rewardInGold, rewardValue);
	}

	/// <summary>
	/// A forced upgrade leaves only the character and its buy button.
	/// </summary>
	public void forceBuyhideGUI()
	{
		NGUITools.SetActive(mainGUI, false);
	}

	public void showFakeRadioButtons(bool show)
	{
		NGUITools.SetActive(fakeRadioButtons, show);
	}

	public void showFakeShop(bool show)
	{
		NGUITools.SetActive(fakeShop, show);
	}

	/// <summary>
	/// The popup that gives the forced character's price in gold.
	/// </summary>
	public void showForceUpgradeAddMoney(int gold)
	{
		forceUpgradeAddMoneyLabel.text = "+" + gold;
		forceUpgradeAddMoneyPopup.Animate(true);
	}

	/// <summary>
	/// The fake shop's gold and gems, from the prefs.
	/// </summary>
	public void refreshForceUpdateResources()
	{
		fakeShopGold.text = PrefsKeysMain.getGold().ToString();
		fakeShopGems.text = PrefsKeysMain.getGems().ToString();
	}

	public void authorizationFailed()
	{
		socialPopup.showPopup(Localization.Get("authorization failed"), false, true, 0, true);
	}

	public void postSuccess()
	{
		socialPopup.showPopup(Localization.Get("congratulations"), false, true, 0, true);
	}

	public void postCanceled()
	{
		socialPopup.showPopup(Localization.Get("post not send"), true, false, 0, true);
	}

	public void postFailed()
	{
		socialPopup.showPopup(Localization.Get("post not send"), false, true, 0, true);
	}

	public void hideSocialInfoPopup()
	{
		socialPopup.hidePopup();
	}
}
