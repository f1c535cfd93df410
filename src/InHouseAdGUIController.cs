using UnityEngine;

/// <summary>
/// The in-house ad panels of the feedback GUI: a banner and a full-screen interstitial, each
/// showing the picture InHouseAdController picked. Presses go back to InHouseAdController.
/// </summary>
public class InHouseAdGUIController : MonoBehaviour {

	public GameObject bannerPanel;
	public UITexture bannerTexture;

	public GameObject interstitialPanel;
	public UITexture interstitialTexture;

	public void showInHouseAdPanelBanner(Texture banner)
	{
		bannerTexture.mainTexture = banner;
		NGUITools.SetActive(bannerPanel, true);
	}

	public void showInHouseAdPanelInterstitial(Texture interstitial)
	{
		interstitialTexture.mainTexture = interstitial;
		NGUITools.SetActive(interstitialPanel, true);
	}

	public void hideInHouseAdBanner()
	{
		NGUITools.SetActive(bannerPanel, false);
	}

	public void hideInHouseAdInterstitial()
	{
		NGUITools.SetActive(interstitialPanel, false);
	}

	/// <summary>
	/// The controller closes the banner and opens the same campaign's interstitial.
	/// </summary>
	public void inHouseAdPressed_Banner()
	{
		InHouseAdController.Instance.bannerClicked();
	}

	/// <summary>
	/// Opens the ad's store page, then closes the interstitial through InfoFeedback so the
	/// controller hears it closed.
	/// </summary>
	public void inHouseAdPressed_Interstitial()
	{
		InHouseAdController.Instance.interstitialClicked();
		InfoFeedback.Instance.hideInHouseAd_Interstitial();
	}
}
