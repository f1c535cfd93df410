using UnityEngine;

/// <summary>
/// Shows an ad a short moment after its scene starts, unless cancelled first; RoomConnectionController
/// cancels it when a room is joined so no ad covers the level load.
/// </summary>
public class AdDisplayer : MonoBehaviour {

	private const float AD_DISPLAY_DELAY = 1f;

	void Start()
	{
		Invoke("displayAd", AD_DISPLAY_DELAY);
	}

	private void displayAd()
	{
		if (AdvancedAds.getAdsEnabled())
		{
			AdvancedAds.Instance.showAd();
		}
	}

	public void cancelAdDisplay()
	{
		CancelInvoke("displayAd");
	}
}
