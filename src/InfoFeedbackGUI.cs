/*
 * Forwards calls to the feedback popup, the loading panel, the in-house ads, the
 * fraudulent-purchase popup, the special offer and the daily bonus, each toggled through a
 * PanelAnimationInfo or handed to its own controller. Calls arrive from the InfoFeedback
 * singleton. The close and yes/no button handlers go back through InfoFeedback.Instance, so the
 * receiver or verifier it holds is notified before the panel hides.
 */
using UnityEngine;

public class InfoFeedbackGUI : MonoBehaviour
{
	public PanelAnimationInfo loadingPanelAnimation;
	public PanelAnimationInfo popupPanelAnimation;
	
	public UILabel goldValue;
	public UILabel gemsValue;
	
	public GameObject goldContainer;
	public GameObject gemsContainer;
	
	public UILabel mainTitle;
	
	public UILabel generalInfo;
	
	private Vector3 valuePosition;

	public InHouseAdGUIController inHouseAds;
	
	public PanelAnimationInfo FraudulentPopup;
	
	public FirstInappOfferController firstInappOfferController;
	
	public DailyBonusGUIController dailyBonus;
	
	private MissionGUIController missionController;
	
	void Start ()
	{
		// Offset used only when both gold and gems are shown: gold sits at (0,-50,0) and gems at
		// (0,50,0).
		valuePosition = new Vector3 (0, 50, 0);
	}
	
	
	
	/// <summary>
	/// Shows a feedback with the title and a clickable button to close it.
	/// </summary>
	/// <param name='title'>
	/// Title.
	/// </param>
	public void showFeedback (string title, int goldValue = 0, int gemValue = 0)
	{
	
		// Both labels are written before any branch, so they hold the values even when their
		// containers end up hidden.
		this.goldValue.text = goldValue.ToString ();
		gemsValue.text = gemValue.ToString ();
		
		// With no reward, the popup is text only: the title goes into generalInfo, mainTitle is
		// cleared, and the method returns before any container is placed.
		if (goldValue == 0 && gemValue == 0) {
			NGUITools.SetActive (goldContainer, false);
			NGUITools.SetActive (gemsContainer, false);
			
			generalInfo.text = title;
			mainTitle.text = string.Empty;
			
			popupPanelAnimation.Animate (true);	
			
			return;
		}
		
		// If exactly one value is nonzero, only that container is shown, centred at the origin.
		// For example, gold 0 and gems 5 shows only gems at (0,0,0).
		if (goldValue == 0) {
			NGUITools.SetActive (goldContainer, false);
			NGUITools.SetActive (gemsContainer, true);
			
			gemsContainer.transform.localPosition = Vector3.zero;
		} else if (gemValue == 0) {
			NGUITools.SetActive (goldContainer, true);
			NGUITools.SetActive (gemsContainer, false);
			
			goldContainer.transform.localPosition = Vector3.zero;;
		} else {
			NGUITools.SetActive (goldContainer, true);
			NGUITools.SetActive (gemsContainer, true);
			
			goldContainer.transform.localPosition = -valuePosition;
			gemsContainer.transform.localPosition = valuePosition;
		}
		
		// In any reward layout the title moves to mainTitle and generalInfo is cleared, which is
		// the reverse of the text-only case.
		mainTitle.text = title;
		generalInfo.text = string.Empty;
		
		popupPanelAnimation.Animate (true);	
	}
	
	/// <summary>
	/// Shows a loading bar
	/// </summary>
	public void showLoadingBar ()
	{
		loadingPanelAnimation.Animate (true);			
	}
	
	public void hideFeedbackLoading ()
	{
		loadingPanelAnimation.Animate (false);
	}
	
	public void hideFeedbackPopup ()
	{
		popupPanelAnimation.Animate (false);
	}
	
	/// <summary>
	/// Called from the close button of the feedback.
	/// </summary>
	public void hideFeedbackButtonCall ()
	{
		// Goes through InfoFeedback so that its registered close receiver is messaged and cleared
		// before this popup animates out.
		InfoFeedback.Instance.hideFeedback ();
	}
	
	#region inhouse ad methods
	
	public void showInHouseAd_Interstitial (Texture adTexture)
	{		
		StaticHelpers.Log ("showInHouseAd_Interstitial");
		inHouseAds.showInHouseAdPanelInterstitial (adTexture);
	}
	
	public void showInHouseAd_Banner (Texture banner)
	{		
		inHouseAds.showInHouseAdPanelBanner (banner);
	}
	
	public void hideInHouseAd_Interstitial ()
	{
		StaticHelpers.Log ("InfoFeedback.hideInterstitial");
		inHouseAds.hideInHouseAdInterstitial ();
		
		// The ad panel is hidden first, and then the ad controller is told the interstitial
		// closed.
		InHouseAdController.Instance.interstitialClosed ();
	}
	
	public void hideInHouseAd_Banner ()
	{
		inHouseAds.hideInHouseAdBanner ();
	}
	
	public void inHouseAdBannerPressed ()
	{
		inHouseAds.inHouseAdPressed_Banner ();
	}
	
	#endregion
	
	#region fraudulent popup methods

	public void showFradulentPopup ()
	{
		FraudulentPopup.Animate (true);
	}
	
	public void hideFraudulentPopup ()
	{
		FraudulentPopup.Animate (false);
	}
	
	public void fraudulentPopupYesPressed ()
	{
		// InfoFeedback passes the answer to InAppVerifier and then calls hideFraudulentPopup here.
		InfoFeedback.Instance.fraudulentPopupYesPressed ();
	}
	
	public void fraudulentPopupNoPressed ()
	{
		InfoFeedback.Instance.fraudulentPopupNoPressed ();
	}
	
	#endregion
	
	#region special offer methods

	public void addFirstInappGift ()
	{
		firstInappOfferController.addGift ();		
	}
	
	public bool canShowSpecialOfferButton ()
	{	
		return firstInappOfferController.canShowSpecialOfferButton ();
	}
	
	public string getDayPassed ()
	{
		return firstInappOfferController.getDayPassed ();
	}
	
	public void specialOfferButtonPressed ()
	{
		firstInappOfferController.specialOfferButtonPressed();
	}

	public bool isSpecialOfferVisible ()
	{
		return firstInappOfferController.IsVisible;
	}

	#endregion	
	
	#region daily bonus
	
	public void showDailyBonus (int day)
	{
		dailyBonus.showDay(day);		
	}

	#endregion

}
