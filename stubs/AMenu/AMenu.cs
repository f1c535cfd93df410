// Stand-in for the AMenu ad and privacy menu SDK: no ad is ever ready; show calls log one line and do nothing; flags keep their values.
using UnityEngine;

public class AMenu
{
	public static AMenu mInstance = new AMenu();
	public static bool ads_ctr;
	public static bool off_ctr;
	public static bool debugRaycast;
	public static GUIStyle Bg3DMsy = new GUIStyle();
	public static Texture2D BtnPrivacyTexture;
	public static Texture2D BtnTipTexture;

	private static WWW privacyWww;
	private static WWW tipWww;

	// The SDK downloads its button images; the main menu reads these without a null check. No server here:
	// the download ends with an error unless GAME_WEB_DIR serves the host.
	public static WWW BtnPrivacyWww
	{
		get
		{
			if (privacyWww == null)
			{
				privacyWww = new WWW("http://amenu.invalid/privacy.png");
			}
			return privacyWww;
		}
	}

	public static WWW BtnTipWww
	{
		get
		{
			if (tipWww == null)
			{
				tipWww = new WWW("http://amenu.invalid/tip.png");
			}
			return tipWww;
		}
	}

	public void showBanner(int placement, int option)
	{
		Debug.Log("[ads] AMenu.showBanner(" + placement + ", " + option + "): no ad");
	}

	public void hideBanner()
	{
		Debug.Log("[ads] AMenu.hideBanner");
	}

	public void showNativeInterstitial(int placement, int option = 0)
	{
		Debug.Log("[ads] AMenu.showNativeInterstitial(" + placement + ", " + option + "): no ad");
	}

	public void showVideo(int placement)
	{
		Debug.Log("[ads] AMenu.showVideo(" + placement + "): no ad");
	}

	public void showExit()
	{
		Debug.Log("[ads] AMenu.showExit");
	}

	public void showPrivacy()
	{
		Debug.Log("[ads] AMenu.showPrivacy");
	}
}
