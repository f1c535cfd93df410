// Stand-in for Unity Cloud Analytics (UnityEngine.Cloud.Analytics): nothing is sent; each call logs one line "[analytics] NAME {fields}".
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Cloud.Analytics
{
	public enum AnalyticsResult
	{
		Ok
	}

	public enum Gender
	{
		Male,
		Female,
		Unknown
	}

	public static class UnityAnalytics
	{
		static AnalyticsResult log(string name, IEnumerable<KeyValuePair<string, object>> fields)
		{
			List<string> parts = new List<string>();
			if (fields != null)
			{
				foreach (KeyValuePair<string, object> field in fields)
				{
					parts.Add(field.Key + "=" + System.Convert.ToString(field.Value, CultureInfo.InvariantCulture));
				}
			}
			Debug.Log("[analytics] " + name + " {" + string.Join(", ", parts) + "}");
			// Every call reports Ok here, while the real SDK can return other results.
			return AnalyticsResult.Ok;
		}

		static KeyValuePair<string, object> field(string key, object value)
		{
			return new KeyValuePair<string, object>(key, value);
		}

		public static AnalyticsResult StartSDK(string appId)
		{
			return log("UnityAnalytics.StartSDK", new[] { field("appId", appId) });
		}

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			List<KeyValuePair<string, object>> fields = new List<KeyValuePair<string, object>>();
			fields.Add(field("name", customEventName));
			if (eventData != null)
			{
				fields.AddRange(eventData);
			}
			return log("UnityAnalytics.CustomEvent", fields);
		}

		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData = null, string signature = null)
		{
			return log("UnityAnalytics.Transaction", new[] { field("productId", productId), field("amount", amount), field("currency", currency), field("receipt", receiptPurchaseData), field("signature", signature) });
		}

		public static AnalyticsResult SetUserGender(Gender gender)
		{
			return log("UnityAnalytics.SetUserGender", new[] { field("gender", gender) });
		}

		public static AnalyticsResult SetUserBirthYear(int birthYear)
		{
			return log("UnityAnalytics.SetUserBirthYear", new[] { field("birthYear", birthYear) });
		}
	}
}
