/// <summary>
/// Holds ad configuration as static fields. It sets a game id per platform and per-platform delays
/// in seconds, measured against Time.realtimeSinceStartup, that must pass before a video or
/// interstitial shows. The delays differ for a first launch, later launches and normal play. The
/// minimum play time and loaded-level count gate any ad.
/// </summary>
public class AdSettings {
	public const string unity_ads_android = "UNITY_ADS_ANDROID_GAME_ID";
	public const string unity_ads_IOS = "UNITY_ADS_IOS_GAME_ID";
	public static bool hard_admob_ads = false;

	public static float threshold_start_first_inter_IOS = 150; 
	public static float threshold_start_next_inter_IOS = 10; 
	public static float threshold_normal_inter_IOS = 150; 
	public static float threshold_start_first_video_IOS = 150; 
	public static float threshold_start_next_video_IOS = 10; 
	public static float threshold_normal_video_IOS = 150; 

	public static float threshold_start_first_inter_android = 90; 
	public static float threshold_start_next_inter_android = 5; 
	public static float threshold_normal_inter_android = 120; 
	public static float threshold_start_first_video_android = 90; 
	public static float threshold_start_next_video_android = 5; 
	public static float threshold_normal_video_android = 120; 

	public static int min_level_count = 1;
	public static float min_gameplay_time = 30; 

}
