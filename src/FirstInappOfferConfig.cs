using UnityEngine;
using System;

public class FirstInappOfferConfig : MonoBehaviour {

	#region CONFIG

	public const float CONDITION_CHECK_REPEAT_RATE = 5.0f;
	
	public static bool showSpecialOffer = true;

	public static float minTimePlayed = 420.0f;				//time that player has to play in order to get this offer shown when he enters an excluded scene
	/// <summary>
	/// Holds a single scene name, not a list.
	/// </summary>
	public static string excludedScenes = "levels";	//scenes that player cannot exit while taking an offer, while this offer COUNTER runs

	public static bool inited = false;
	public static Texture offerTexture = null;
	public static int gems = 0;
	public static int gold = 0;
	public static bool isFirstInapp = true;

	public static bool addStuff = false;
	public static PrefsKeys.StuffType stuff = PrefsKeys.StuffType.Hat;
	public static int stuffIndex = -1;
	
	#endregion	


	#region INITIALIZE

	public static void setInappOffers( 	
		Texture firstOfferTexture, int firstGems, int firstGold, bool firstAddStuff, string firstStuff, int firstStuffIndex,
		Texture secondOfferTexture, int secondGems, int secondGold, bool secondAddStuff, string secondStuff, int secondStuffIndex	) {

		//Decide which offer is to be used
		bool asFirstOffer = true;

		// The choice between the two offers is made once and saved; later calls reuse the saved
		// choice.
		if ( !PrefsKeysMain.getInappSpecialOfferValueSet( false ) )
		{
			Debug.Log("<color=magenta>  [ 1 ] </color>");
			PrefsKeysMain.setInappSpecialOfferValueSet( true );	//Indicate that is was decided which offer will be shown
			if ( PrefsKeysMain.getAdsEnabled() ) {				//If ads were enabled
				Debug.Log("<color=magenta>  [ 2 ] </color>");
				PrefsKeysMain.setInappSpecialOfferIsCheaper( true );//First offer is the cheaper one --> disable ads
				asFirstOffer = true;
			} else {											//otherwise ads are already disabled
				Debug.Log("<color=magenta>  [ 3 ] </color>");
				PrefsKeysMain.setInappSpecialOfferIsCheaper( false );//first offer is not the cheaper one --> use second offer to 
				asFirstOffer = false;								//	avoid disabling ads that are already disabled
			}
		} else
		{
			Debug.Log("<color=magenta>  [ 4 ] </color>");
			// A saved "cheaper" flag means the first offer is used.
			asFirstOffer = PrefsKeysMain.getInappSpecialOfferIsCheaper( true );	//get saved info what is the offer to be used
		}

		//Assign offer to be shown
		if ( asFirstOffer )											//This is the apropriate offer
		{
			Debug.Log("<color=magenta>  [ 5 ] </color>");
			offerTexture = firstOfferTexture;
			gems = firstGems;
			gold = firstGold;
			isFirstInapp = true;

			stuffIndex = firstStuffIndex;
			addStuff = firstAddStuff;
			stuff = stringToStuffType( firstStuff );

		} else							//This is not the apropriate offer
		{
			Debug.Log("<color=magenta>  [ 6 ] </color>");

			offerTexture = secondOfferTexture;
			gems = secondGems;
			gold = secondGold;
			isFirstInapp = false;

			stuffIndex = secondStuffIndex;
			addStuff = secondAddStuff;
			stuff = stringToStuffType( secondStuff );
		}
		// Fails with a null reference if the chosen offer texture is null.
		Debug.Log("<color=cyan> offerTexture" + offerTexture.name + " </color>");
		Debug.Log("<color=cyan> gems" + gems + " </color>");
		Debug.Log("<color=cyan> gold" + gold + " </color>");
		Debug.Log("<color=cyan> isFirstInapp" + isFirstInapp + " </color>");
		Debug.Log("<color=cyan> stuffIndex" + stuffIndex + " </color>");
		Debug.Log("<color=cyan> addStuff" + addStuff + " </color>");
		Debug.Log("<color=cyan> stuff" + stuff + " </color>");
		inited = true;
	}
	
	/// <summary>
	/// Matching ignores case; an unknown name logs an error, returns Hat and sets stuffIndex to -1
	/// so no item is granted.
	/// </summary>
	static PrefsKeys.StuffType stringToStuffType( string type ) {
		if ( type.ToLower() == "cat" ) {
			return PrefsKeys.StuffType.Cat;
		}
		if ( type.ToLower() == "character" ) {
			return PrefsKeys.StuffType.Character;
		}
		if ( type.ToLower() == "collar" ) {
			return PrefsKeys.StuffType.Collar;
		}
		if ( type.ToLower() == "glasses" ) {
			return PrefsKeys.StuffType.Glasses;
		}
		if ( type.ToLower() == "hat" ) {
			return PrefsKeys.StuffType.Hat;
		}
		if ( type.ToLower() == "shoes" ) {
			return PrefsKeys.StuffType.Shoes;
		}
		
		Debug.LogError( "wrong stuff type!" );
		// This runs while setInappOffers is still working, before it assigns stuffIndex, so that
		// assignment overwrites the -1.
		stuffIndex = -1;
		
		return PrefsKeys.StuffType.Hat;
	}
	
	#endregion
	
	
	#region OTHER


	private static bool isInappSpecialOffer = false;
	private static int inappSpecialOfferGems = 0;
	private static int inappSpecialOfferGold = 0;
	/// <summary>
	/// The first-shown time defaults to the moment the class is first loaded, until
	/// cacheFirstInappOfferPrefs overwrites it.
	/// </summary>
	private static long inappSpecialOfferFirstTimeShown = DateTime.Now.Ticks;
	private static bool inappSpecialOfferBought = false;
	
	private static bool inappSpecialOfferValueSet = false;
	private static bool inappSpecialOfferCheaper = true;

	private static void clearStaticVariables() {
		isInappSpecialOffer = false;
		inappSpecialOfferGems = 0;
		inappSpecialOfferGold = 0;
		inappSpecialOfferFirstTimeShown = DateTime.Now.Ticks;
		inappSpecialOfferBought = false;
		
		
		inappSpecialOfferValueSet = false;
		inappSpecialOfferCheaper = true;
		
		inited = false;
	}
	
	/// <summary>
	/// Logged in with new profile, gets rid of old data.
	/// </summary>
	public static void handleFirstTimeLogin() {
		Debug.Log("<color=cyan> handleFirstTimeLogin </color>");
		
		if ( SpecialOfferButton.Instance != null ) {
			SpecialOfferButton.Instance.show( false );
		}
		
		clearStaticVariables();

		//reseting taken first offer only when player had NOT opened Special Offer before (so cache wasnt dropped)
		if ( !PrefsKeysMain.getInappSpecialOfferDisplayed( false ) ) {
			Debug.Log("<color=cyan> reset special offer value </color>");
			PrefsKeysMain.setInappSpecialOfferValueSet( false );
		}
	}
	
	/// <summary>
	/// Copies the offer prefs into memory before the account changes; saveFirstInappPrefsFromCache
	/// writes them back afterwards.
	/// </summary>
	public static void cacheFirstInappOfferPrefs() {
		inappSpecialOfferFirstTimeShown = PrefsKeysMain.getFirstSpecialOfferTime( DateTime.Now.Ticks );
		inappSpecialOfferBought = PrefsKeysMain.getInappSpecialOfferBought( false );
		
		inappSpecialOfferValueSet = PrefsKeysMain.getInappSpecialOfferValueSet( false );
		inappSpecialOfferCheaper = PrefsKeysMain.getInappSpecialOfferIsCheaper( true );
	}
	
	/// <summary>
	/// Saves the first inapp prefs from cache. Use just when returning to game after loggin in with new account.
	/// </summary>
	public static void saveFirstInappPrefsFromCache() {
		PrefsKeysMain.setFirstSpecialOfferTime( inappSpecialOfferFirstTimeShown );
		PrefsKeysMain.setInappSpecialOfferBought( inappSpecialOfferBought );
		
		PrefsKeysMain.setInappSpecialOfferValueSet( inappSpecialOfferValueSet );
		PrefsKeysMain.setInappSpecialOfferIsCheaper( inappSpecialOfferCheaper );
	}
	
	#endregion
}
