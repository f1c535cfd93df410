using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The Google Play side of the shop, over Stan's Assets' AndroidInAppPurchaseManager. The packs are
/// consumables: a bought pack is consumed, and only a consumed purchase is handed on, to the
/// receipt check (InAppVerifier.TryVerify, which gives the resources) or, with the check switched
/// off in VerifiedPurchaseConfigData, straight to InAppController.InApp_Bought. A purchase that
/// fails or is cancelled goes to InAppController.InAppAndroid_Failed. A pack left bought but not
/// consumed (the app stopped in between) is consumed, and so handed on, by consumeInventory.
/// </summary>
public static class InAppAndroid
{
	// True once the billing service is connected.
	public static bool isInited;

	private static bool listenersAdded;

	public static void init()
	{
		if (!listenersAdded)
		{
			listenersAdded = true;

			AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingSetupFinished;
			AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
			AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;

			AndroidInAppPurchaseManager.instance.addProduct(InAppValues.InApp_1_Key);
			AndroidInAppPurchaseManager.instance.addProduct(InAppValues.InApp_2_Key);
			AndroidInAppPurchaseManager.instance.addProduct(InAppValues.InApp_3_Key);
			AndroidInAppPurchaseManager.instance.addProduct(InAppValues.InApp_4_Key);
			AndroidInAppPurchaseManager.instance.addProduct(InAppValues.InApp_5_Key);
			AndroidInAppPurchaseManager.instance.addProduct(InAppValues.InApp_6_Key);
			AndroidInAppPurchaseManager.instance.addProduct(InAppValues.InApp_7_Key);
		}

		Debug.Log("InAppAndroid: connecting to Google Play billing");
		AndroidInAppPurchaseManager.instance.loadStore();
	}

	public static void purchase(string productId)
	{
		Debug.Log("InAppAndroid: purchase " + productId);
		AndroidInAppPurchaseManager.instance.purchase(productId);
	}

	/// <summary>
	/// Consumes every pack the store still holds as bought.
	/// </summary>
	public static void consumeInventory()
	{
		// A copy, as a consumed purchase leaves the inventory's list.
		List<GooglePurchaseTemplate> boughtPurchases = new List<GooglePurchaseTemplate>(AndroidInAppPurchaseManager.instance.inventory.purchases);

		foreach (GooglePurchaseTemplate boughtPurchase in boughtPurchases)
		{
			Debug.Log("InAppAndroid: consuming " + boughtPurchase.SKU + " left in the inventory");
			AndroidInAppPurchaseManager.instance.consume(boughtPurchase.SKU);
		}
	}

	private static void OnBillingSetupFinished(BillingResult result)
	{
		isInited = result.isSuccess;
		Debug.Log("InAppAndroid: billing " + (result.isSuccess ? "connected" : "not connected: " + result.response + " " + result.message));
	}

	private static void OnProductPurchased(BillingResult result)
	{
		if (result.isSuccess)
		{
			Debug.Log("InAppAndroid: bought " + result.purchase.SKU + ", order " + result.purchase.orderId);
			AndroidInAppPurchaseManager.instance.consume(result.purchase.SKU);
		}
		else
		{
			Debug.Log("InAppAndroid: purchase failed: " + result.response + " " + result.message);
			InAppController.InAppAndroid_Failed();
		}
	}

	private static void OnProductConsumed(BillingResult result)
	{
		if (!result.isSuccess)
		{
			Debug.Log("InAppAndroid: consume failed: " + result.response + " " + result.message);
			return;
		}

		GooglePurchaseTemplate boughtPurchase = result.purchase;
		Debug.Log("InAppAndroid: consumed " + boughtPurchase.SKU + ", order " + boughtPurchase.orderId);

		if (VerifiedPurchaseConfigData.IAP_VERIFICATION_ENABLED)
		{
			InAppVerifier.Instance.TryVerify(new CloudPurchaseData(boughtPurchase.SKU, boughtPurchase.originalJson, boughtPurchase.time.ToString(), boughtPurchase.token, boughtPurchase.orderId));
		}
		else
		{
			InAppController.InApp_Bought(boughtPurchase.SKU);
		}
	}
}
