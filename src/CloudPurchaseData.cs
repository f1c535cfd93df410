/*
 * Holds one store purchase record as strings: product id, receipt and timestamp, plus token and
 * order id, which the three-argument constructor sets to empty strings rather than leaving them
 * null.
 */
using UnityEngine;

public class CloudPurchaseData
{
	public string productIdentifier;
	public string receipt;
	public string timeStamp;
	public string token;
	public string order_id;

	public CloudPurchaseData(string _productId, string _receipt, string _timestamp)
	{
		productIdentifier = _productId;
		receipt = _receipt;
		timeStamp = _timestamp;
		token = string.Empty;
		order_id = string.Empty;
	}

	public CloudPurchaseData(string _productId, string _receipt, string _timestamp, string _token, string _order_id)
	{
		productIdentifier = _productId;
		receipt = _receipt;
		timeStamp = _timestamp;
		token = _token;
		order_id = _order_id;
	}
}
