using UnityEngine;

/// <summary>
/// The App Store side of the shop. This build targets Android, where there is no App Store to ask:
/// init only says so, and a purchase fails at once the way a failed App Store purchase is handed on
/// (InAppController.InAppIOS_Failed names the pack that was not bought).
/// </summary>
public static class InAppIOS
{
	public static void init()
	{
		Debug.Log("InAppIOS: no App Store on this build");
	}

	public static void purchase(string productId)
	{
		Debug.Log("InAppIOS: purchase of " + productId + " failed, no App Store on this build");
		InAppController.InAppIOS_Failed(productId);
	}
}
