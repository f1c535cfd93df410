using UnityEngine;

/// <summary>
/// One purchase waiting for the server's receipt check, as PurchasesToVerify keeps it in prefs. A
/// purchase is known by its product, receipt and time stamp together; token and order id are what
/// the Google Play check needs to send it again.
/// </summary>
public class SinglePurchaseToVerify {

	public string productIdentifier;
	public string receipt;
	public string timeStamp;
	public string token;
	public string order_id;

	// How many times the receipt has been sent again after the first try.
	public int verifyIteration;
	// Set once the server answered (or the wait for it ran out), so the timeout check lets it be.
	public bool hasReceivedResponse;
	// Set once the gold and gems of the pack were added, so a later answer never adds them twice.
	public bool hasGivenResources;
	// Set while a check is on its way; the retrier leaves such a purchase alone.
	public bool duringVerification;

	public SinglePurchaseToVerify()
	{
	}

	public SinglePurchaseToVerify(string _productId, string _receipt, string _timestamp, string _token, string _order_id)
	{
		productIdentifier = _productId;
		receipt = _receipt;
		timeStamp = _timestamp;
		token = _token;
		order_id = _order_id;
	}

	public bool isSamePurchase(string _productId, string _receipt, string _timestamp)
	{
		return productIdentifier == _productId && receipt == _receipt && timeStamp == _timestamp;
	}
}
