using UnityEngine;

/// <summary>
/// What happens to a purchase after its receipt check, once InAppVerifier has decided the outcome:
/// each outcome is logged and reported to analytics (Google Analytics hits only while
/// REPORT_VERIFIED_INAPPS is on, as AnalyticsController does), a verified purchase is counted in the
/// verified-inapp prefs, and a fraud that still got its resources marks the player as a cheater when
/// VerifiedPurchaseConfigData.FRAUD_MARK_AS_HACKER says so.
/// The whole number sent as "inapp_price" is 1 per purchase, as InAppController does for unverified
/// inapps; the price in dollars goes where a float price is asked for.
/// </summary>
public static class VerifiedPurchaseController
{
	private const int inappCountValue = 1;

	public static void TryVerify(bool loggedInToBC, bool loggedAsEmail, string playerName, string productIdentifier, int verifyIteration)
	{
		log("try", loggedInToBC, loggedAsEmail, playerName, productIdentifier, "attempt " + verifyIteration);

		AnalyticsController.reportVerificationAttempt(productIdentifier, verifyIteration, inappCountValue, loggedInToBC, loggedAsEmail);
	}

	/// <summary>
	/// The receipt passed the check: the purchase is counted as verified, then reported, with the
	/// first-offer report when it was bought through the special offer (the cheaper offer is the
	/// first-inapp one).
	/// </summary>
	public static void VerifiedInapp(bool loggedInToBC, bool loggedAsEmail, string playerName, string productIdentifier, string receipt, int attempts, bool resourcesGiven, bool specialOffer, bool specialOfferCheaper, float specialOfferTime)
	{
		log("verified", loggedInToBC, loggedAsEmail, playerName, productIdentifier, "attempt " + attempts + ", resources given " + resourcesGiven + ", special offer " + specialOffer);

		if (PrefsKeysMain.getinapsVerifiedBought(0) == 0)
		{
			AnalyticsController.reportFirstInapp(productIdentifier, true);
		}

		float cost = InAppValues.getCost(productIdentifier);

		PrefsKeysMain.setinapsVerifiedBought(PrefsKeysMain.getinapsVerifiedBought(0) + 1);
		PrefsKeysMain.setinapsVerifiedValue(PrefsKeysMain.getinapsVerifiedValue(0) + cost);
		PrefsKeysMain.setLastinappVerifiedValue(cost);
		PrefsKeysMain.setLastinappVerifiedGameplayTime(PrefsKeysMain.getTotalTimePlayed(0));
		PrefsKeysMain.setPurchaseMadeSinceLastInappVerified(false);

		AnalyticsController.reportVerifiedInapp(productIdentifier, inappCountValue, Application.loadedLevelName, cost, attempts, loggedInToBC, loggedAsEmail, receipt);
		AnalyticsController.reportPurchaseSuccessful(loggedInToBC, loggedAsEmail);

		if (specialOffer)
		{
			FirstOfferAnalytics.specialOfferVerifiedInapp(specialOfferCheaper, specialOfferTime);
		}
	}

	/// <summary>
	/// The check says the receipt is not genuine (or the policy treats the error as such).
	/// </summary>
	public static void VerifiedFraud(bool loggedInToBC, bool loggedAsEmail, string playerName, string productIdentifier, int verifyIteration, int errorStatus, int reasonCode, bool addResources)
	{
		log("fraud", loggedInToBC, loggedAsEmail, playerName, productIdentifier, "attempt " + verifyIteration + ", status " + errorStatus + ", reason " + reasonCode + ", resources added " + addResources);

		AnalyticsController.reportVerifiedFraud(productIdentifier, inappCountValue, Application.loadedLevelName, InAppValues.getCost(productIdentifier), errorStatus, reasonCode, verifyIteration, loggedInToBC, loggedAsEmail);

		// A player who keeps the resources of a fraudulent purchase is marked, when the policy asks.
		if (addResources && VerifiedPurchaseConfigData.FRAUD_MARK_AS_HACKER)
		{
			bool wasHacker = PrefsKeysMultiplayer.getIsHacker();
			PrefsKeysMultiplayer.setIsHacker(true);
			AnalyticsController.reportHacker(true, !wasHacker, true);
		}
	}

	public static void VerificationError(bool loggedInToBC, bool loggedAsEmail, string playerName, string productIdentifier, int verifyIteration, int errorStatus, int reasonCode, bool responseReceived, bool addResources)
	{
		log("error", loggedInToBC, loggedAsEmail, playerName, productIdentifier, "attempt " + verifyIteration + ", status " + errorStatus + ", reason " + reasonCode + ", response received " + responseReceived + ", resources added " + addResources);

		AnalyticsController.reportVerificationError(productIdentifier, errorStatus, reasonCode, verifyIteration, inappCountValue, loggedInToBC, loggedAsEmail);
	}

	public static void NoResponseTimeout(bool loggedInToBC, bool loggedAsEmail, string playerName, string productIdentifier, int verifyIteration)
	{
		log("timeout", loggedInToBC, loggedAsEmail, playerName, productIdentifier, "attempt " + verifyIteration + ", treated as fraud " + VerifiedPurchaseConfigData.TREAT_TIMEOUT_AS_FRAUD);

		AnalyticsController.reportVerificationTimeout(productIdentifier, verifyIteration, inappCountValue, loggedInToBC, loggedAsEmail);
	}

	/// <summary>
	/// The resources were given without a passed check (not signed in, or an error the policy lets
	/// through); the purchase stays in the list for the retrier.
	/// </summary>
	public static void UnverifiedInapp(bool loggedInToBC, bool loggedAsEmail, string playerName, string productIdentifier, int verifyIteration, bool resourcesGiven)
	{
		log("unverified", loggedInToBC, loggedAsEmail, playerName, productIdentifier, "attempt " + verifyIteration + ", resources given " + resourcesGiven);

		if (!AnalyticsSettings.REPORT_VERIFIED_INAPPS)
			return;

		AnalyticsController.SendEventHitToGoogleAnalytics("InappVerification", "Unverified", "attempt " + verifyIteration, inappCountValue);
		AnalyticsController.SendEventHitToGoogleAnalytics("InappVerification", "Unverified", "total", inappCountValue);
		AnalyticsController.SendEventHitToGoogleAnalytics("InappVerification", "Unverified", productIdentifier, inappCountValue);
		AnalyticsController.SendEventHitToGoogleAnalytics("InappVerification", "Unverified", loggedInToBC ? "LoggedToBC" : "NotLoggedToBC", inappCountValue);
		if (loggedAsEmail)
		{
			AnalyticsController.SendEventHitToGoogleAnalytics("InappVerification", "Unverified", "LoggedAsEmail", inappCountValue);
		}
	}

	private static void log(string outcome, bool loggedInToBC, bool loggedAsEmail, string playerName, string productIdentifier, string details)
	{
		Debug.Log("VerifiedPurchase " + outcome + ": " + productIdentifier + " (" + details + "), player "
			+ (playerName == string.Empty ? "unknown" : playerName)
			+ (loggedInToBC ? (loggedAsEmail ? ", logged in by email" : ", logged in anonymously") : ", not logged in"));
	}
}
