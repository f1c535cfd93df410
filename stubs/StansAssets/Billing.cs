// Stand-in for Stan's Assets Android Native billing (Google Play in-app purchases): answers unpaid. Setup succeeds, every
// purchase ends as cancelled by the user and the inventory is empty; only a test's own call may make one purchase succeed.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each answer reaches the static actions through Engine.NextFrame, not during the call. A purchase
/// armed by SetNextPurchasePaidForTests uses that order once. It takes the SKU and DateTime.UtcNow
/// counted in milliseconds since year 1, and stays in the inventory until consume removes the first
/// entry with that SKU. Consuming an SKU that is not held answers 8, Google Play's item-not-owned
/// code.
/// </summary>
public class BillingResult
{
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;

	public bool isSuccess
	{
		get { return response == 0; }
	}
}

public class GooglePurchaseTemplate
{
	public string SKU;
	public string orderId;
	public string token;
	public string originalJson;
	public long time;
}

public class AndroidInventory
{
	public readonly List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();
}

public class AndroidInAppPurchaseManager : MonoBehaviour
{
	public static Action<BillingResult> ActionBillingSetupFinished = delegate { };
	public static Action<BillingResult> ActionProductPurchased = delegate { };
	public static Action<BillingResult> ActionProductConsumed = delegate { };

	static AndroidInAppPurchaseManager manager;
	static GooglePurchaseTemplate paidForTest;

	public readonly AndroidInventory inventory = new AndroidInventory();
	readonly List<string> products = new List<string>();

	public static AndroidInAppPurchaseManager instance
	{
		get
		{
			if (manager == null)
			{
				GameObject go = new GameObject("AndroidInAppPurchaseManager");
				DontDestroyOnLoad(go);
				manager = go.AddComponent<AndroidInAppPurchaseManager>();
			}
			return manager;
		}
	}

	/// <summary>For tests only: the next purchase succeeds with this order, as if the player had paid.</summary>
	public static void SetNextPurchasePaidForTests(string orderId, string token)
	{
		paidForTest = new GooglePurchaseTemplate { orderId = orderId, token = token };
	}

	public void addProduct(string sku)
	{
		products.Add(sku);
	}

	public void loadStore()
	{
		Debug.Log("[billing] connect, " + products.Count + " products");
		Engine.NextFrame(() => ActionBillingSetupFinished(new BillingResult { response = 0, message = "Setup successful." }));
	}

	public void purchase(string sku)
	{
		Debug.Log("[billing] purchase " + sku);
		GooglePurchaseTemplate paid = paidForTest;
		paidForTest = null;
		if (paid == null)
		{
			Engine.NextFrame(() => ActionProductPurchased(new BillingResult { response = 1, message = "User canceled." }));
			return;
		}
		paid.SKU = sku;
		paid.time = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
		paid.originalJson = "{\"orderId\":\"" + paid.orderId + "\",\"productId\":\"" + sku + "\",\"purchaseToken\":\"" + paid.token + "\"}";
		inventory.purchases.Add(paid);
		Engine.NextFrame(() => ActionProductPurchased(new BillingResult { response = 0, message = "Purchase successful.", purchase = paid }));
	}

	public void consume(string sku)
	{
		GooglePurchaseTemplate owned = inventory.purchases.Find(p => p.SKU == sku);
		Debug.Log("[billing] consume " + sku);
		if (owned == null)
		{
			Engine.NextFrame(() => ActionProductConsumed(new BillingResult { response = 8, message = "Item not owned." }));
			return;
		}
		inventory.purchases.Remove(owned);
		Engine.NextFrame(() => ActionProductConsumed(new BillingResult { response = 0, message = "Consume successful.", purchase = owned }));
	}
}
