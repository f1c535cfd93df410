using UnityEngine;

/// <summary>
/// Static feature switches and tuning values. The first group is fixed in the build; the second is
/// what the game uses until brainCloud answers, after which BrainCloudStats.readGlobalSettings sets
/// it (and caches it, so BraincloudPrefsManager.readGlobalSettingsFromPrefs applies the last known
/// values at the next boot).
/// </summary>
public static class ConfigData {

	#region build switches

	public static bool ACHIEVEMENTS_ENABLED = true;
	public static bool LEADERBOARDS_ENABLED = true;

	/// <summary>
	/// ENABLED keeps the Everyplay settings row; VISIBLE puts the Everyplay button in the main menu.
	/// </summary>
	public static bool EVERYPLAY_ENABLED = true;
	public static bool EVERYPLAY_VISIBLE = true;

	/// <summary>
	/// Off: MaterialChangersForScene has no materials to swap from bundles.
	/// </summary>
	public static bool USE_ASSET_BUNDLES = false;

	/// <summary>
	/// On: every notification replaces the ones already scheduled, and the extra 31-day
	/// notification is not scheduled on pause.
	/// </summary>
	public static bool NOTIFICATION_SAFE = true;

	/// <summary>
	/// Caps on a combo's money reward after its random roll, the first time a combo is rewarded
	/// and every later time.
	/// </summary>
	public static int MAX_GEMS_FOR_COMBO_FIRST_TIME = 3;
	public static int MAX_GOLD_FOR_COMBO_FIRST_TIME = 500;
	public static int MAX_GEMS_FOR_COMBO_NEXT_TIME = 1;
	public static int MAX_GOLD_FOR_COMBO_NEXT_TIME = 100;

	#endregion

	#region set from brainCloud ("global_" + name)

	/// <summary>
	/// The backend can switch these per platform and app version.
	/// </summary>
	public static bool MULTIPLAYER_ENABLED = true;
	public static bool USE_CLOUD_LOGIN = false;

	public static bool LOCAL_NOTIFICATION_ENABLED = true;

	/// <summary>
	/// On: until the first level is played, single player starts it with the default character
	/// instead of opening the customization scene.
	/// </summary>
	public static bool SKIP_CUSTOMIZATION_FIRST_LAUNCH = false;

	public static float GEM_PROBABILITY_MULTIPLIER = 1f;
	public static float GOLD_PROBABILITY_MULTIPLIER = 1f;
	public static float GLOBAL_POINTS_MULTIPLIER = 1f;

	/// <summary>
	/// Most gems paid for each star earned for the first time.
	/// </summary>
	public static int MAX_GEMS_FOR_STARS = 5;

	#endregion
}
