// Stand-in for the game's native-share wrapper: there is no share sheet here, so the share is only logged.
using UnityEngine;

public class ShareController
{
	public static readonly ShareController Instance = new ShareController();

	public void nativeShareScreenshot(string text, string url)
	{
		Debug.Log("[share] nativeShareScreenshot " + text + " " + url);
	}
}
