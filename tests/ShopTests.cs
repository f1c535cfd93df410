/*
 * Drives the in-app shop in the customization screen through UI messages and checks grants,
 * feedback popups, receipt verification, its retry queue, the fraud policy and the first in-app
 * offer. Customization boots a fresh game with chosen backend flags cached, OpenShop opens the
 * panel, and Buy clicks a pack tile and returns the log. Buy can first mark the next store answer
 * as paid; without that the store answers cancelled. Boots of SignedIn seconds reach the
 * verification call, while 5 s boots queue the purchase instead. Dispose puts back every static
 * these flows change.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>The in-app shop from customization: packs the store answers, the receipt check and its policy, the first in-app offer.</summary>
public class ShopTests : IDisposable
{
	const float SignedIn = 35;

	// Statics the cached settings and the offer change; set back after each test.
	public void Dispose()
	{
		// xUnit calls Dispose after each test; these values are the defaults the tests assume:
		// verification off, no grant on fraud, three retries, offer off and not yet set up.
		VerifiedPurchaseConfigData.IAP_VERIFICATION_ENABLED = false;
		VerifiedPurchaseConfigData.FRAUD_ADD_RESOURCES = false;
		VerifiedPurchaseConfigData.MAX_VERIFICATION_RETRY_ATTEMPTS = 3;
		FirstInapBackendConfig.showSpecialOffer = false;
		FirstInapBackendConfig.firstGems = 0;
		FirstInapBackendConfig.firstGold = 0;
		FirstInappOfferConfig.showSpecialOffer = true;
		FirstInappOfferConfig.inited = false;
		// Services.Web and the offer test set this variable process-wide, so it is cleared here.
		Environment.SetEnvironmentVariable("GAME_WEB_DIR", null);
	}

	/// <summary>A fresh data folder, the given settings cached as the backend left them, boot for that long, then customization.</summary>
	static void Customization(float boot, params string[] cachedFlags)
	{
		Game.Fresh();
		foreach (string flag in cachedFlags)
		{
			// Each named flag is stored as a cached backend setting before Game.Start, so the boot
			// reads it as if the backend had sent it.
			PrefsKeysBackend.setBackendKeyBool(flag, true, true);
		}
		Game.Start(boot);
		GameObject.Find("MainMenuController").SendMessage("goToCatCustomization");
		Engine.Run(1);
	}

	static void OpenShop()
	{
		GameObject.Find("CharacterCustomization").SendMessage("openShop");
		// The 3 s run lets the panel open before Shown reads its visibility.
		Engine.Run(3);
	}

	/// <summary>Presses the pack's tile, paid as a test's own call on the store says, and returns what the game logged.</summary>
	static string Buy(string pack, bool paid)
	{
		if (paid)
		{
			// The order and token are the values the verification log line reports as the order
			// id.
			AndroidInAppPurchaseManager.SetNextPurchasePaidForTests("GPA.1234", "token-1234");
		}
		return Game.Log(() =>
		{
			GameObject.Find(pack).SendMessage("OnClick");
			Engine.Run(1);
		});
	}


	static bool Shown(PanelAnimationInfo panel)
	{
		// The visibility field is private, so it is read by reflection, with its name spelled
		// exactly as declared.
		return (bool)typeof(PanelAnimationInfo).GetField("isVissible", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
	}

	static InfoFeedbackGUI Feedback()
	{
		return UnityEngine.Object.FindObjectOfType<InfoFeedbackGUI>();
	}

	static SinglePurchaseToVerify Queued()
	{
		// Assert.Single fails unless exactly one purchase is queued, and returns that one.
		return Assert.Single(PurchasesToVerify.getAllPurchases());
	}

	const string verification = "INAPPVERIVICATION_IAP_VERIFICATION_ENABLED";

	// The shop and a pack the store answers cancelled.

	[Fact]
	public void CancelledPackShowsTheFailureAndAddsNothing()
	{
		Customization(5);
		OpenShop();
		Assert.True(Shown(UnityEngine.Object.FindObjectOfType<CharacterCustomizationGUI>().inAppsPanel));
		InAppController shop = UnityEngine.Object.FindObjectOfType<InAppController>();
		// A fresh game starts with 5 gems and 100 gold; the InApp_2 tile offers 75 gems for 4.99$.
		Assert.Equal("5", shop.Gems.text);
		Assert.Equal("100", shop.Gold.text);
		InAppData tile = GameObject.Find("InApp_2").GetComponent<InAppData>();
		Assert.Equal("75", tile.InAppGUI.Gems.text);
		Assert.Equal("4.99$", tile.InAppGUI.Cost.text);

		// An unpaid answer still logs a request for gem_pack_5 but grants nothing and counts no
		// purchase.
		string log = Buy("InApp_2", false);
		Assert.Contains("[billing] purchase gem_pack_5", log);
		Assert.Equal(5, PrefsKeysMain.getGems());
		Assert.Equal(100, PrefsKeysMain.getGold());
		Assert.Equal("no money was taken from your account", Feedback().generalInfo.text);
		Assert.True(Shown(Feedback().popupPanelAnimation));
		Assert.Equal(0, PrefsKeysMain.getInapsBought());
		Assert.Equal(0, Engine.ExceptionCount);
	}

	// A paid pack, its receipt check and the policy.

	[Fact]
	public void PaidPackSignedOutIsGrantedUnverifiedAndQueued()
	{
		Customization(5, verification);
		OpenShop();
		Buy("InApp_1", true);
		Assert.Equal(0, Engine.ExceptionCount);
		// InApp_1 is mixed_pack_2, worth 15 gems and 3000 gold at 1.99; signed out, it is granted
		// at once and queued with hasGivenResources true and verifyIteration 1.
		Assert.Equal(5 + 15, PrefsKeysMain.getGems());
		Assert.Equal(100 + 3000, PrefsKeysMain.getGold());
		Assert.Equal("20", UnityEngine.Object.FindObjectOfType<InAppController>().Gems.text);
		Assert.Equal("3000", Feedback().goldValue.text);
		Assert.False(PrefsKeysMain.getAdsEnabled());
		Assert.Equal(1, PrefsKeysMain.getInapsBought());
		Assert.Equal(1.99f, PrefsKeysMain.getInapsValue());
		Assert.Equal(1.99f, PrefsKeysMain.getLastInappValue());
		SinglePurchaseToVerify queued = Queued();
		Assert.Equal("mixed_pack_2", queued.productIdentifier);
		Assert.True(queued.hasGivenResources);
		Assert.False(queued.duringVerification);
		Assert.Equal(1, queued.verifyIteration);
		// Quit writes the prefs, and the queued purchase must be in that file.
		Engine.Quit();
		Assert.Contains("mixed_pack_2", File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerprefs.json")));
	}

	[Fact]
	public void PaidPackSignedInFailsTheCheckAndTheFraudPopupAsks()
	{
		Customization(SignedIn, verification);
		OpenShop();
		string log = Buy("InApp_2", true);
		Assert.Equal(0, Engine.ExceptionCount);
		// Signed in, the purchase goes to verification first; the check fails and nothing is
		// granted, so gems stay at 5.
		Assert.Contains("[brainCloud] Product.ConfirmGooglePlayPurchase gem_pack_5 order GPA.1234", log);
		Assert.Contains("HANDLE FRAUD : gem_pack_5", log);
		Assert.Equal(5, PrefsKeysMain.getGems());
		Assert.True(Shown(Feedback().FraudulentPopup));

		log = Game.Log(() =>
		{
			// Yes retries the check ahead of the queue; it fails again, and verifyIteration stays
			// at 1.
			GameObject.Find("InfoFeedback").SendMessage("fraudulentPopupYesPressed");
			Engine.Run(1);
		});
		Assert.Contains("RETRYING IN FRONT : gem_pack_5", log);
		Assert.Contains("HANDLE FRAUD : gem_pack_5", log);
		Assert.Equal(1, Queued().verifyIteration);
		Assert.True(Shown(Feedback().FraudulentPopup));

		// No drops the queued purchase and closes the popup without granting anything.
		GameObject.Find("InfoFeedback").SendMessage("fraudulentPopupNoPressed");
		Assert.Empty(PurchasesToVerify.getAllPurchases());
		Assert.False(Shown(Feedback().FraudulentPopup));
		Assert.Equal(5, PrefsKeysMain.getGems());
		Assert.Equal(0, PrefsKeysMain.getInapsBought());
	}

	[Fact]
	public void FraudKeepsItsResourcesWhenThePolicySaysSo()
	{
		Customization(SignedIn, verification, "INAPPVERIVICATION_FRAUD_ADD_RESOURCES");
		OpenShop();
		Buy("InApp_2", true);
		// With the fraud policy flag cached, a failed check still grants the 75 gems and counts
		// the purchase, and it shows no popup and queues nothing.
		Assert.Equal(5 + 75, PrefsKeysMain.getGems());
		Assert.Equal(1, PrefsKeysMain.getInapsBought());
		Assert.Empty(PurchasesToVerify.getAllPurchases());
		Assert.False(Shown(Feedback().FraudulentPopup));
	}

	[Fact]
	public void QueuedPurchaseIsRetriedOnceSignedInAndNeverGrantedTwice()
	{
		Customization(5, verification);
		OpenShop();
		Buy("InApp_1", true);
		// 70 s is long enough to sign in and let the retrier send the queued purchase; gems stay
		// at 20, so the retry never grants a second time.
		string log = Game.Log(() => Engine.Run(70));
		Assert.Equal(0, Engine.ExceptionCount);
		Assert.Contains("IapVerifyRetrier: retrying mixed_pack_2, retry 1", log);
		Assert.Contains("[brainCloud] Product.ConfirmGooglePlayPurchase mixed_pack_2", log);
		Assert.Equal(5 + 15, PrefsKeysMain.getGems());
		Assert.Equal(1, PrefsKeysMain.getInapsBought());
	}

	[Fact]
	public void QueuedPurchaseOutOfRetriesIsDropped()
	{
		Customization(5, verification);
		// Set after the boot; with a limit of 1, the queued purchase already at iteration 1 is
		// dropped without a verification call.
		VerifiedPurchaseConfigData.MAX_VERIFICATION_RETRY_ATTEMPTS = 1;
		OpenShop();
		Buy("InApp_1", true);
		string log = Game.Log(() => Engine.Run(70));
		Assert.Contains("IapVerifyRetrier: no more retries for mixed_pack_2 after 1", log);
		Assert.DoesNotContain("ConfirmGooglePlayPurchase", log);
		Assert.Empty(PurchasesToVerify.getAllPurchases());
		Assert.Equal(5 + 15, PrefsKeysMain.getGems());
	}

	// The first in-app offer.

	[Fact]
	public void OfferFromTheBackendShowsItsButtonAndBuysThroughTheStore()
	{
		string dir = Game.Fresh();
		// The web folder's host directory matches the host in the absoluteUrl values written
		// below.
		string web = Path.Combine(dir, "web", "cdn.example.com");
		Directory.CreateDirectory(web);
		JsonArray files = new JsonArray();
		JsonObject globals = new JsonObject();
		foreach (string name in new[] { "ChristmasOfferFirst", "ChristmasOfferNext" })
		{
			File.WriteAllText(Path.Combine(web, name), "png");
			files.Add(new JsonObject { ["fileName"] = name, ["absoluteUrl"] = "http://cdn.example.com/" + name });
		}
		// The global properties turn the offer on with 30 gems and 5000 gold.
		foreach (string[] p in new[] { new[] { "FirstOffer_showSpecialOffer", "1" }, new[] { "FirstOffer_firstGems", "30" }, new[] { "FirstOffer_firstGold", "5000" } })
		{
			globals[p[0]] = new JsonObject { ["name"] = p[0], ["value"] = p[1] };
		}
		File.WriteAllText(Path.Combine(dir, "braincloud.json"), new JsonObject { ["profiles"] = new JsonObject(), ["globalProperties"] = globals, ["files"] = files }.ToJsonString());
		Environment.SetEnvironmentVariable("GAME_WEB_DIR", Path.Combine(dir, "web"));
		Game.Start(5);
		GameObject.Find("MainMenuController").SendMessage("goToCatCustomization");
		// Running SignedIn seconds gives time to sign in, download the offer pictures and set up
		// the offer.
		Engine.Run(SignedIn);

		Assert.Equal(0, Engine.ExceptionCount);
		Assert.True(File.Exists(Path.Combine(dir, "ChristmasOfferFirst")));
		Assert.True(PrefsKeysMain.getInappSpecialOfferValueSet());
		Assert.Equal(30, FirstInappOfferConfig.gems);
		Assert.True(SpecialOfferButton.Instance.button.activeSelf);

		GameObject.Find("SpecialOfferButton").SendMessage("buttonPressed");
		Assert.True(Feedback().firstInappOfferController.IsVisible);
		Assert.Equal("5000", Feedback().firstInappOfferController.goldLabel.text);
		string log = Game.Log(() =>
		{
			GameObject.Find("FirstInappOffer").SendMessage("buyPressed");
			Engine.Run(1);
		});
		// The offer is bought as mixed_pack_2 through the store; no paid answer was set, so it is
		// cancelled and gold stays at 100.
		Assert.Contains("[billing] purchase mixed_pack_2", log);
		Assert.Equal(100, PrefsKeysMain.getGold());
		Assert.Equal("no money was taken from your account", Feedback().generalInfo.text);
	}

	// The rules the jobs rest on.

	[Fact]
	public void OfferIsChosenOnceAndKeptWhenAdsGoOff()
	{
		Game.Fresh();
		Texture2D first = new Texture2D(2, 2, TextureFormat.ARGB32, false);
		Texture2D next = new Texture2D(2, 2, TextureFormat.ARGB32, false);
		// The first offer is 30 gems and 5000 gold, and the next is 60 gems and 0 gold; with no
		// offer set yet, the first is chosen.
		FirstInappOfferConfig.setInappOffers(first, 30, 5000, false, "Hat", -1, next, 60, 0, false, "Hat", -1);
		Assert.Same(first, FirstInappOfferConfig.offerTexture);
		PrefsKeysMain.setAdsEnabled(false);
		// With ads off but the chosen flag still set, the first offer is kept.
		FirstInappOfferConfig.setInappOffers(first, 30, 5000, false, "Hat", -1, next, 60, 0, false, "Hat", -1);
		Assert.True(FirstInappOfferConfig.isFirstInapp);
		Assert.Equal(30, FirstInappOfferConfig.gems);

		PrefsKeysMain.setInappSpecialOfferValueSet(false);
		// Once the flag is cleared, and with ads still off, the next offer is chosen instead.
		FirstInappOfferConfig.setInappOffers(first, 30, 5000, false, "Hat", -1, next, 60, 0, false, "Hat", -1);
		Assert.False(FirstInappOfferConfig.isFirstInapp);
		Assert.Equal(60, FirstInappOfferConfig.gems);
	}

	[Fact]
	public void BoughtOfferGrantsTheOffersValuesNotThePacks()
	{
		Customization(5);
		PrefsKeysMain.setInappSpecialOffer(true);
		PrefsKeysMain.setSpecialOfferGems(30);
		PrefsKeysMain.setSpecialOfferGold(5000);
		// With the offer flagged, buying InApp_1 grants the offer's 30 gems and 5000 gold instead
		// of the pack's 15 and 3000, marks the offer bought and hides its button.
		InAppController.InApp_Bought(InAppValues.InApp_1_Key);
		Assert.Equal(5 + 30, PrefsKeysMain.getGems());
		Assert.Equal(100 + 5000, PrefsKeysMain.getGold());
		Assert.True(PrefsKeysMain.getInappSpecialOfferBought());
		Assert.False(SpecialOfferButton.Instance.button.activeSelf);
	}
}
