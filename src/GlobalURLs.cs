/*
 * Holds fixed store, social and promo links, and getters that return a link variant for the
 * platform. Each getter, as written, returns the Android or Google Play variant.
 */
using UnityEngine;

public static class GlobalURLs  {

	public const string TWITTER_PAGE = "https://social.example/gamepage";

	public const string FACEBOOK_PAGE = "https://social.example/pages/gamepage";
	public const string FACEBOOK_PAGE_ID = "YOUR_FACEBOOK_PAGE_ID";

	public const string PROMO_SCREEN_LINK = "http://game.example/promo.jpg";
	public const string RECORD_SCREEN_LINK = "http://game.example/record.jpg";	
	
	public const string FULL_GAME_LINK = "https://store.example/app/game?mt=8";	
	public static string OTHER_GAMES_LINK = "https://store.example/artist/developer"; // iOS itunes link

	public static string OTHER_GAMES_LINK_GP = "https://play.example/store/apps/developer?id=Developer";

	public static string IOS_GAME_LINK = "https://store.example/app/game?mt=8";

	public static string ANDROID_GAME_LINK = "https://play.example/store/apps/details?id=com.example.game";

	//social links
	public static string TWITTER_IOS_GAME_LINK = "https://store.example/app/game?ct=Twitter%20Share&mt=8";

	public static string TWITTER_ANDROID_GAME_LINK = "https://play.example/store/apps/details?id=com.example.game&referrer=utm_source%3DTwitter%2520Share";

	public static string NATIVE_IOS_GAME_LINK = "https://store.example/app/game?ct=Native%20Share&mt=8";

	public static string NATIVE_ANDROID_GAME_LINK = "https://play.example/store/apps/details?id=com.example.game&referrer=utm_source%3DNative%2520Share";

	/// <summary>
	/// Always returns NATIVE_ANDROID_GAME_LINK, the store link tagged for native sharing.
	/// </summary>
	public static string getGameLinkWithPlatform(){
		string result = OTHER_GAMES_LINK;
		result = NATIVE_ANDROID_GAME_LINK;
		return result;
	}

	/// <summary>
	/// Always returns TWITTER_ANDROID_GAME_LINK, the store link tagged for Twitter sharing.
	/// </summary>
	public static string getTwitterGameLinkWithPlatform(){
        string result = OTHER_GAMES_LINK;
		result = TWITTER_ANDROID_GAME_LINK;
        return result;
	}
	
	/// <summary>
	/// Always returns OTHER_GAMES_LINK_GP. MainMenuController.buyFullTouch logs and opens this
	/// value.
	/// </summary>
	public static string getOtherGamesLinkWithPlatform(){
		string result = OTHER_GAMES_LINK;
		result = OTHER_GAMES_LINK_GP;
		return result;
	}
}
