public static class DailyBonusConfig {
	//CONFIG
	public const bool TEST_MODE = true; //TRUE for seconds, FALSE for days
	public static bool DAILY_BONUS_ENABLED = false;
	public static int BASE_GEMS_REWARD = 3;
	public static int BASE_GOLD_REWARD = 250;
	public static int GOLD_PER_DAY = 250;
	/// <summary>
	/// A negative value means there is no delay before showing.
	/// </summary>
	public static float SHOW_AFTER = -1f;
}
