using UnityEngine;

public class FirstInapBackendConfig : MonoBehaviour
{
	/// <summary>
	/// All fields are static, so every instance of this component shares one set of offer settings.
	/// </summary>
	public static bool showSpecialOffer = false;
	public static Texture offerTexture = null;

	public static float minTimePlayed = 60.0f; // minimum time played for offer to appear
	public static string excludedScenes = "levels"; // scenes, where we will not show offer at all
	
	public static string firstTextureNameBase = "ChristmasOfferFirst";
	public static string nextTextureNameBase = "ChristmasOfferNext";

	public static int firstGems = 0;
	public static int nextGems = 0;
	
	public static int firstGold = 0;
	public static int nextGold = 0;
	
	public static bool firstAddStuff = false;
	public static bool nextAddStuff = false;
	
	public static string firstStuffType = "Hat";
	public static string nextStuffType = "Hat";
	
	/// <summary>
	/// Both item indices start at -1, which is never a valid array index.
	/// </summary>
	public static int firstStuffIndex = -1;
	public static int nextStuffIndex = -1;
}
