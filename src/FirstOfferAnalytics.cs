/*
 * Reports the steps of a special offer to Google Analytics under the FirstOffer category:
 * displayed, button clicked, buy clicked and verified purchase. Each call sends a count hit and a
 * time hit, whose labels carry FirstPurchase or RepeatPurchase. The first call for each step,
 * judged by a PrefsKeysAnalytics counter, also sends a _First and _FirstTime pair.
 */
using UnityEngine;

public class FirstOfferAnalytics : MonoBehaviour {

	private const string firstOffer = "FirstOffer";
	private const string displayed = "displayed";
	private const string buttonClicked = "buttonClicked";
	private const string buyClicked = "buyClicked";
	private const string verifiedInapp = "verifiedInapp";
	
	public static void specialOfferVerifiedInapp(bool isFirstInapp,
		float timeFromStartInSeconds)
	{
		// Unlike the other three methods, this one does not check REPORT_FIRST_OFFER, so it sends
		// whenever it is called.
		string type = (isFirstInapp) ? "FirstPurchase" : "RepeatPurchase";
		AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, verifiedInapp, type, 1);
		// Seconds are rounded to a whole value; for example, isFirstInapp true and 93.4 seconds
		// give label FirstPurchase_Time with value 93.
		AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, verifiedInapp, type + "_Time", Mathf.RoundToInt(timeFromStartInSeconds));
		// The counter key holds only the step, not the purchase type, so the _First pair goes out
		// once per step, under whichever type comes first.
		if (PrefsKeysAnalytics.addEventsReported("FirstOffer" + verifiedInapp) == 1)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, verifiedInapp, type + "_First", 1);
			AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, verifiedInapp, type + "_FirstTime", Mathf.RoundToInt(timeFromStartInSeconds));
		}
	}

	public static void specialOfferButtonClicked(bool isFirstInapp, 
		float timeFromStartInSeconds)
	{
		if (!AnalyticsSettings.REPORT_FIRST_OFFER)
			return;

		string type = (isFirstInapp) ? "FirstPurchase" : "RepeatPurchase";
		AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, buttonClicked, type, 1);
		AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, buttonClicked, type + "_Time", Mathf.RoundToInt(timeFromStartInSeconds));
		// The key here is FirstOfferbuttonClicked, built from the lowercase step constant.
		if (PrefsKeysAnalytics.addEventsReported("FirstOffer" + buttonClicked) == 1)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, buttonClicked, type + "_First", 1);
			AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, buttonClicked, type + "_FirstTime", Mathf.RoundToInt(timeFromStartInSeconds));
		}
	}

	public static void SpecialOfferDisplayed(bool isFirstInapp, 
		float timeFromStartInSeconds)
	{
		if (!AnalyticsSettings.REPORT_FIRST_OFFER)
			return;

		string type = (isFirstInapp) ? "FirstPurchase" : "RepeatPurchase";
		AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, displayed, type, 1);
		AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, displayed, type + "_Time", Mathf.RoundToInt(timeFromStartInSeconds));
		if (PrefsKeysAnalytics.addEventsReported("FirstOffer" + displayed) == 1)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, displayed, type + "_First", 1);
			AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, displayed, type + "_FirstTime", Mathf.RoundToInt(timeFromStartInSeconds));
		}
	}

	public static void SpecialOfferBuyClicked(bool isFirstInapp, 
		float timeFromStartInSeconds)
	{
		if (!AnalyticsSettings.REPORT_FIRST_OFFER)
			return;
		
		string type = (isFirstInapp) ? "FirstPurchase" : "RepeatPurchase";
		AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, buyClicked, type, 1);
		AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, buyClicked, type + "_Time", Mathf.RoundToInt(timeFromStartInSeconds));
		if (PrefsKeysAnalytics.addEventsReported("FirstOffer" + buyClicked) == 1)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, buyClicked, type + "_First", 1);
			AnalyticsController.SendEventHitToGoogleAnalytics(firstOffer, buyClicked, type + "_FirstTime", Mathf.RoundToInt(timeFromStartInSeconds));
		}
	}
}
