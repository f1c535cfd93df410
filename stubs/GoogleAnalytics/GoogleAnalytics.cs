// Stand-in for the Google Analytics plugin: each hit is one log line "[analytics] NAME {fields}"; nothing is sent.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	private static GoogleAnalyticsClient client;

	public static GoogleAnalyticsClient Client
	{
		get
		{
			if (client == null)
			{
				client = new GoogleAnalyticsClient();
			}
			return client;
		}
	}
}

public class GoogleAnalyticsClient
{
	public void SendEventHit(string category, string action, string label, int value, bool nonInteraction)
	{
		Debug.Log(FormattableString.Invariant($"[analytics] SendEventHit {{category={category}, action={action}, label={label}, value={value}, nonInteraction={nonInteraction}}}"));
	}

	public void SendEventHitWithDimensions<T>(string category, string action, string label, int value, List<T> dimensions)
	{
		Debug.Log(FormattableString.Invariant($"[analytics] SendEventHitWithDimensions {{category={category}, action={action}, label={label}, value={value}, dimensions={describe(dimensions)}}}"));
	}

	public void SendSocialHit(string network, string action, string target)
	{
		Debug.Log($"[analytics] SendSocialHit {{network={network}, action={action}, target={target}}}");
	}

	public void SendTransactionHit(string transactionId, string affiliation, string currencyCode, float revenue, int shipping, int tax)
	{
		Debug.Log(FormattableString.Invariant($"[analytics] SendTransactionHit {{transactionId={transactionId}, affiliation={affiliation}, currencyCode={currencyCode}, revenue={revenue}, shipping={shipping}, tax={tax}}}"));
	}

	public void SendTransactionHitWithDimensions<T>(string transactionId, string affiliation, string currencyCode, float revenue, int shipping, int tax, List<T> dimensions)
	{
		Debug.Log(FormattableString.Invariant($"[analytics] SendTransactionHitWithDimensions {{transactionId={transactionId}, affiliation={affiliation}, currencyCode={currencyCode}, revenue={revenue}, shipping={shipping}, tax={tax}, dimensions={describe(dimensions)}}}"));
	}

	// Each item by its own ToString() if it has one, else by its public fields (the game's ABTest has none).
	private static string describe<T>(List<T> items)
	{
		List<string> parts = new List<string>();
		foreach (T item in items)
		{
			Type type = item.GetType();
			if (type.GetMethod("ToString", Type.EmptyTypes).DeclaringType != typeof(object))
			{
				parts.Add(item.ToString());
				continue;
			}
			List<string> fields = new List<string>();
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				fields.Add(FormattableString.Invariant($"{field.Name}={field.GetValue(item)}"));
			}
			parts.Add("{" + string.Join(", ", fields) + "}");
		}
		return "[" + string.Join(", ", parts) + "]";
	}
}
