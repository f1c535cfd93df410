using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The purchases still waiting for the server's receipt check, kept in prefs as one JSON list so they
/// survive a restart and the retrier can send them again. Every change reads the list, changes the
/// one purchase (product, receipt and time stamp together) and writes the list back.
/// </summary>
public static class PurchasesToVerify
{
	private const string purchasesToVerifyKey = "purchasesToVerify";

	public static void addInitialPurchaseToVerify(string productIdentifier, string receipt, string timestamp, string token, string order_id)
	{
		List<SinglePurchaseToVerify> purchases = getAllPurchases();

		if (findPurchase(purchases, productIdentifier, receipt, timestamp) != null)
			return;

		// The first check is sent right after this, so the purchase starts as being verified.
		SinglePurchaseToVerify purchase = new SinglePurchaseToVerify(productIdentifier, receipt, timestamp, token, order_id);
		purchase.duringVerification = true;
		purchases.Add(purchase);

		savePurchases(purchases);
	}

	/// <summary>
	/// Returns a copy read from prefs, or null when the purchase is not (or no longer) waiting.
	/// </summary>
	public static SinglePurchaseToVerify getPurchase(string productIdentifier, string receipt, string timestamp)
	{
		return findPurchase(getAllPurchases(), productIdentifier, receipt, timestamp);
	}

	public static List<SinglePurchaseToVerify> getAllPurchases()
	{
		string json = SimpleCrypt.GetString(purchasesToVerifyKey, string.Empty);

		if (json == string.Empty)
			return new List<SinglePurchaseToVerify>();

		return JsonMapper.ToObject<List<SinglePurchaseToVerify>>(json);
	}

	public static void incrementVerifyIteriation(string productIdentifier, string receipt, string timestamp)
	{
		List<SinglePurchaseToVerify> purchases = getAllPurchases();
		SinglePurchaseToVerify purchase = findPurchase(purchases, productIdentifier, receipt, timestamp);

		if (purchase == null)
			return;

		purchase.verifyIteration++;
		savePurchases(purchases);
	}

	public static void setDuringVerification(string productIdentifier, string receipt, bool value, string timestamp)
	{
		List<SinglePurchaseToVerify> purchases = getAllPurchases();
		SinglePurchaseToVerify purchase = findPurchase(purchases, productIdentifier, receipt, timestamp);

		if (purchase == null)
			return;

		purchase.duringVerification = value;
		savePurchases(purchases);
	}

	public static void setHasGivenResources(string productIdentifier, string receipt, bool value, string timestamp)
	{
		List<SinglePurchaseToVerify> purchases = getAllPurchases();
		SinglePurchaseToVerify purchase = findPurchase(purchases, productIdentifier, receipt, timestamp);

		if (purchase == null)
			return;

		purchase.hasGivenResources = value;
		savePurchases(purchases);
	}

	public static void setHasReceivedResponse(string productIdentifier, string receipt, bool value, string timestamp)
	{
		List<SinglePurchaseToVerify> purchases = getAllPurchases();
		SinglePurchaseToVerify purchase = findPurchase(purchases, productIdentifier, receipt, timestamp);

		if (purchase == null)
			return;

		purchase.hasReceivedResponse = value;
		savePurchases(purchases);
	}

	public static void removePurchaseFromVerification(string productIdentifier, string receipt, string timestamp)
	{
		List<SinglePurchaseToVerify> purchases = getAllPurchases();
		SinglePurchaseToVerify purchase = findPurchase(purchases, productIdentifier, receipt, timestamp);

		if (purchase == null)
			return;

		purchases.Remove(purchase);
		savePurchases(purchases);
	}

	public static void clearAllPurchasesToVerify()
	{
		savePurchases(new List<SinglePurchaseToVerify>());
	}

	private static SinglePurchaseToVerify findPurchase(List<SinglePurchaseToVerify> purchases, string productIdentifier, string receipt, string timestamp)
	{
		for (int i = 0; i < purchases.Count; i++)
		{
			if (purchases[i].isSamePurchase(productIdentifier, receipt, timestamp))
				return purchases[i];
		}

		return null;
	}

	private static void savePurchases(List<SinglePurchaseToVerify> purchases)
	{
		SimpleCrypt.SetString(purchasesToVerifyKey, JsonMapper.ToJson(purchases));
	}
}
