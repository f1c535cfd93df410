/*
 * Keeps the game's main persistent values as static get and set pairs, each behind a private key
 * string, that pass straight to SimpleCrypt with a default for that value. Counters and totals
 * also have add methods, which read the current value through the getter and write back the sum,
 * so a first add starts from the getter's default. The gold and gem collected and spent totals
 * also keep a per-source or per-category total under a composed key through addDetailed. Bools go
 * through getBool and setBool as ints. Apart from the build version and the default quality, every
 * getter reads storage, and the class holds no state of its own.
 */
using UnityEngine;

/// <summary>
/// Main stored values through SimpleCrypt: versions and launches, resources and their lifetime
/// totals, in-app purchase counters, the first in-app special offer, settings and shares. The
/// statistic keys are the same strings as CloudStatisticsKeys, and the detailed totals are the
/// total's key followed by the source or category name (e.g. "totalGoldSpentHat"), which is how
/// CloudStatistics reads them back.
/// </summary>
public static class PrefsKeysMain {

	/// <summary>
	/// Member names, not their numeric values, become part of the detailed spent keys. Adding or
	/// reordering members keeps existing totals. Renaming one, say Hat, starts a new key and leaves
	/// the old totalGoldSpentHat total unread by this class.
	/// </summary>
	public enum PurchaseCategory
	{
		Character,
		Collar,
		Glasses,
		Hat,
		Level,
		Shoes
	}

	/// <summary>
	/// Only names the detailed collected totals: addTotalGemsCollected(3, ResourcesSource.Combo)
	/// adds 3 to totalGemsCollected and 3 to totalGemsCollectedCombo. None is an ordinary member
	/// here and gets its own totalGoldCollectedNone and totalGemsCollectedNone keys.
	/// </summary>
	public enum ResourcesSource
	{
		Bonus,
		Collected,
		Combo,
		Interaction,
		Mission,
		Multiplayer,
		None,
		SocialReward,
		TimeChallege
	}

	/// <summary>
	/// The version of this build. It is the highest version the code compares against (missions
	/// came with 2100, multiplayer with 2000).
	/// </summary>
	private const int thisVersion = 2100;

	/// <summary>
	/// What a fresh install starts with.
	/// </summary>
	private const int startGold = 100;
	/// <summary>
	/// Default of getGems, as startGold is of getGold. The cloud tests expect getGold to read 100
	/// on a new data folder and again after a logout.
	/// </summary>
	private const int startGems = 5;
	/// <summary>
	/// Fallback of getQuality through getDefaultQuality. getQuality takes no caller default, so
	/// changing this constant changes what every unset install reads.
	/// </summary>
	private const int defaultQuality = 1;

	/// <summary>
	/// These strings are the stored keys themselves. Changing one leaves the value saved under the
	/// old string behind, and the getter then reads its default. Several differ from their constant
	/// names (timeMilestone is stored as lastMilestoneAchieved), so match stored data by the
	/// string.
	/// </summary>
	private const string firstLaunch = "firstLaunch";
	private const string firstVersion = "firstVersion";
	private const string lastVersion = "lastVersion";
	private const string launchedVersion = "launchedVersion";

	private const string adsEnabled = "adsEnabled";
	private const string quality = "quality";
	private const string musicVolume = "musicVolume";
	private const string soundVolume = "soundVolume";
	private const string sensitivity = "sensitivity";
	private const string replaysOn = "replaysOn";
	private const string unlockAllLevels = "unlockAllLevels";
	private const string timeMilestone = "lastMilestoneAchieved";

	private const string gold = "gold";
	private const string gems = "gems";

	private const string launchCnt = "launch_cnt";
	private const string totalTimePlayed = "totalTimePlayed";
	private const string totalTimeAppActive = "totalTimeAppActive";
	private const string levelsLoaded = "totalLevelsLoaded";
	private const string scenesLoaded = "totalScenessLoaded";
	private const string totalAppActiveCnt = "totalAppActivated";

	private const string totalGoldCollected = "totalGoldCollected";
	private const string totalGemsCollected = "totalGemsCollected";
	private const string totalGoldSpent = "totalGoldSpent";
	private const string totalGemsSpent = "totalGemsSpent";
	private const string totalGoldBought = "totalGoldBought";
	private const string totalGemsBought = "totalGemsBought";

	private const string successFBShares = "successFBShares";
	private const string rewardedFBShares = "rewardedFBShares";
	private const string successTwitterShares = "successTwitterShares";
	private const string rewardedTwitterShares = "rewardedTwitterShares";

	private const string inapsBought = "inappBoughtCount";
	private const string inapsValue = "totalInappsValue";
	private const string lastInappValue = "lastInappValue";
	private const string lastInappGameplayTime = "lastInappGameplayTime";

	/// <summary>
	/// The verified counterparts use the same strings prefixed with v, so verified and unverified
	/// purchases are counted side by side and neither set updates the other.
	/// </summary>
	private const string inapsVerifiedBought = "vinappBoughtCount";
	private const string inapsVerifiedValue = "vtotalInappsValue";
	private const string lastinappVerifiedValue = "vlastInappValue";
	private const string lastinappVerifiedGameplayTime = "vlastInappGameplayTime";

	private const string purchaseMadeSinceLastInapp = "purchaseSinceLastInapp";
	private const string purchaseMadeSinceLastinappVerified = "purchaseSinceLastVerifiedInapp";

	private const string inappSpecialOffer = "inappSpecialOffer";
	private const string inappSpecialOfferBought = "inappSpecialOfferBought";
	private const string inappSpecialOfferDisplayed = "inappSpecialOfferDisplayed";
	private const string inappSpecialOfferIsCheaper = "inappSpecialOfferIsCheaper";
	private const string inappSpecialOfferValueSet = "inappSpecialOfferValueSet";
	private const string firstSpecialOfferTime = "firstSpecialOfferTime";
	private const string specialOfferGold = "specialOfferGold";
	private const string specialOfferGems = "specialOfferGems";

	/// <summary>
	/// Bools are kept as ints; only a stored 1 reads as true.
	/// </summary>
	private static bool getBool(string key, bool defaultValue)
	{
		// A bool default becomes the int default: getReplaysOn() asks for 0 and reads false until
		// setReplaysOn(true) stores 1.
		return SimpleCrypt.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	private static void setBool(string key, bool value)
	{
		// Writes only 0 or 1, so every value written here reads back unchanged through getBool.
		SimpleCrypt.SetInt(key, value ? 1 : 0);
	}

	#region versions and launches

	/// <summary>
	/// The version is the build's own, so a caller's default is never needed.
	/// </summary>
	public static int getCurrentVersion(int defaultValue = thisVersion)
	{
		return thisVersion;
	}

	/// <summary>
	/// The version the game ran at its previous launch; 0 on a first install. MainPrefsInitializer
	/// sets it at each start.
	/// </summary>
	public static int getLastVersion(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(lastVersion, defaultValue);
	}

	public static void setLastVersion(int value)
	{
		SimpleCrypt.SetInt(lastVersion, value);
	}

	/// <summary>
	/// The version the game was installed with.
	/// </summary>
	public static int getFirstVersion(int defaultValue = thisVersion)
	{
		// Unlike getLastVersion, the default is this build's 2100, so a read before anything is
		// stored reports the current build as the install version.
		return SimpleCrypt.GetInt(firstVersion, defaultValue);
	}

	public static void setFirstVersion(int value)
	{
		SimpleCrypt.SetInt(firstVersion, value);
	}

	/// <summary>
	/// The version stored by the latest start; MainPrefsInitializer moves it into the last version
	/// at the next start. 0 until the game has started once.
	/// </summary>
	public static int getLaunchedVersion(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(launchedVersion, defaultValue);
	}

	public static void setLaunchedVersion(int value)
	{
		SimpleCrypt.SetInt(launchedVersion, value);
	}

	/// <summary>
	/// True until the first gameplay starts.
	/// </summary>
	public static bool getFirstLaunch(bool defaultValue = true)
	{
		return getBool(firstLaunch, defaultValue);
	}

	public static void setFirstLaunch(bool value)
	{
		setBool(firstLaunch, value);
	}

	public static int getLaunchCnt(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(launchCnt, defaultValue);
	}

	public static void setLaunchCnt(int value)
	{
		SimpleCrypt.SetInt(launchCnt, value);
	}

	public static void addLaunchCnt(int value)
	{
		// Each add method follows this read-then-write pattern through its own getter. On empty
		// storage the first addLaunchCnt(1) reads 0 and stores 1. Nothing bounds the value, and a
		// negative argument lowers the count.
		setLaunchCnt(getLaunchCnt() + value);
	}

	public static int getLevelsLoaded(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(levelsLoaded, defaultValue);
	}

	public static void setLevelsLoaded(int value)
	{
		SimpleCrypt.SetInt(levelsLoaded, value);
	}

	public static void addLevelsLoaded(int value)
	{
		setLevelsLoaded(getLevelsLoaded() + value);
	}

	public static int getScenesLoaded(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(scenesLoaded, defaultValue);
	}

	public static void setScenesLoaded(int value)
	{
		SimpleCrypt.SetInt(scenesLoaded, value);
	}

	public static void addScenesLoaded(int value)
	{
		setScenesLoaded(getScenesLoaded() + value);
	}

	public static int getTotalAppActiveCnt(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(totalAppActiveCnt, defaultValue);
	}

	public static void setTotalAppActiveCnt(int value)
	{
		SimpleCrypt.SetInt(totalAppActiveCnt, value);
	}

	public static void addTotalAppActiveCnt(int value)
	{
		setTotalAppActiveCnt(getTotalAppActiveCnt() + value);
	}

	/// <summary>
	/// Seconds of gameplay over the whole install.
	/// </summary>
	public static float getTotalTimePlayed(float defaultValue = 0f)
	{
		return SimpleCrypt.GetFloat(totalTimePlayed, defaultValue);
	}

	public static void setTotalTimePlayed(float value)
	{
		SimpleCrypt.SetFloat(totalTimePlayed, value);
	}

	public static void addTotalTimePlayed(float value)
	{
		// Adds seconds as a float to the stored float total; 12.5 added to 100 stores 112.5.
		setTotalTimePlayed(getTotalTimePlayed() + value);
	}

	public static float getTotalTimeAppActive(float defaultValue = 0f)
	{
		return SimpleCrypt.GetFloat(totalTimeAppActive, defaultValue);
	}

	public static void setTotalTimeAppActive(float value)
	{
		SimpleCrypt.SetFloat(totalTimeAppActive, value);
	}

	public static void addTotalTimeAppActive(float value)
	{
		setTotalTimeAppActive(getTotalTimeAppActive() + value);
	}

	/// <summary>
	/// Index of the last play-time milestone reported; 0 (the start) before the first one.
	/// </summary>
	public static int getTimeMilestone(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(timeMilestone, defaultValue);
	}

	public static void setTimeMilestone(int value)
	{
		SimpleCrypt.SetInt(timeMilestone, value);
	}

	#endregion

	#region settings

	public static bool getAdsEnabled(bool defaultValue = true)
	{
		// Ads read as enabled until false is stored.
		return getBool(adsEnabled, defaultValue);
	}

	public static void setAdsEnabled(bool value)
	{
		setBool(adsEnabled, value);
	}

	/// <summary>
	/// The quality level a fresh install gets (the settings offer 0 and 1).
	/// </summary>
	public static int getDefaultQuality()
	{
		return defaultQuality;
	}

	public static int getQuality()
	{
		// The fallback comes from getDefaultQuality rather than from a parameter, so every caller
		// gets 1 on an unset install.
		return SimpleCrypt.GetInt(quality, getDefaultQuality());
	}

	public static void setQuality(int value)
	{
		SimpleCrypt.SetInt(quality, value);
	}

	public static float getMusicVolume(float defaultValue = 1f)
	{
		// Volumes default to 1 and sensitivity to 0.5. Nothing here clamps stored floats, so a
		// caller's value is stored as given.
		return SimpleCrypt.GetFloat(musicVolume, defaultValue);
	}

	public static void setMusicVolume(float value)
	{
		SimpleCrypt.SetFloat(musicVolume, value);
	}

	public static float getSoundVolume(float defaultValue = 1f)
	{
		return SimpleCrypt.GetFloat(soundVolume, defaultValue);
	}

	public static void setSoundVolume(float value)
	{
		SimpleCrypt.SetFloat(soundVolume, value);
	}

	public static float getSensitivity(float defaultValue = 0.5f)
	{
		return SimpleCrypt.GetFloat(sensitivity, defaultValue);
	}

	public static void setSensitivity(float value)
	{
		SimpleCrypt.SetFloat(sensitivity, value);
	}

	public static bool getReplaysOn(bool defaultValue = false)
	{
		return getBool(replaysOn, defaultValue);
	}

	public static void setReplaysOn(bool value)
	{
		setBool(replaysOn, value);
	}

	public static bool getUnlockAllLevels(bool defaultValue = false)
	{
		return getBool(unlockAllLevels, defaultValue);
	}

	public static void setUnlockAllLevels(bool value)
	{
		setBool(unlockAllLevels, value);
	}

	#endregion

	#region resources

	public static int getGold(int defaultValue = startGold)
	{
		return SimpleCrypt.GetInt(gold, defaultValue);
	}

	public static void setGold(int value)
	{
		SimpleCrypt.SetInt(gold, value);
	}

	/// <summary>
	/// Adds to the gold owned; the stored gold never goes below 0.
	/// </summary>
	public static void addGoldPositive(int value)
	{
		// Sums first, then clamps. With 30 gold, addGoldPositive(-50) gives -20 and stores 0,
		// while addGoldPositive(20) stores 50. Only this path clamps; setGold stores any value.
		int total = getGold() + value;
		if (total < 0)
		{
			total = 0;
		}
		setGold(total);
	}

	/// <summary>
	/// Gems have no add method here. Callers work out the new amount and store it through setGems,
	/// which does not clamp.
	/// </summary>
	public static int getGems(int defaultValue = startGems)
	{
		return SimpleCrypt.GetInt(gems, defaultValue);
	}

	public static void setGems(int value)
	{
		SimpleCrypt.SetInt(gems, value);
	}

	public static int getTotalGoldCollected(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(totalGoldCollected, defaultValue);
	}

	public static void setTotalGoldCollected(int value)
	{
		SimpleCrypt.SetInt(totalGoldCollected, value);
	}

	/// <summary>
	/// Adds to the total and to the total of that source.
	/// </summary>
	public static void addTotalGoldCollected(int value, ResourcesSource source)
	{
		// The overall total is updated before the per-source one, and both get the same value. The
		// per-source totals therefore add up to the overall total as long as every change comes
		// through this method and not through setTotalGoldCollected.
		setTotalGoldCollected(getTotalGoldCollected() + value);
		// The key is the total's own string plus the enum name, so ResourcesSource.Collected gives
		// totalGoldCollectedCollected.
		addDetailed(totalGoldCollected + source.ToString(), value);
	}

	public static int getTotalGemsCollected(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(totalGemsCollected, defaultValue);
	}

	public static void setTotalGemsCollected(int value)
	{
		SimpleCrypt.SetInt(totalGemsCollected, value);
	}

	public static void addTotalGemsCollected(int value, ResourcesSource source)
	{
		setTotalGemsCollected(getTotalGemsCollected() + value);
		addDetailed(totalGemsCollected + source.ToString(), value);
	}

	public static int getTotalGoldSpent(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(totalGoldSpent, defaultValue);
	}

	public static void setTotalGoldSpent(int value)
	{
		SimpleCrypt.SetInt(totalGoldSpent, value);
	}

	/// <summary>
	/// Adds to the total and to the total of that category.
	/// </summary>
	public static void addTotalGoldSpent(int value, PurchaseCategory category)
	{
		setTotalGoldSpent(getTotalGoldSpent() + value);
		// addTotalGoldSpent(40, PurchaseCategory.Hat) adds 40 to totalGoldSpent and 40 to
		// totalGoldSpentHat.
		addDetailed(totalGoldSpent + category.ToString(), value);
	}

	public static int getTotalGemsSpent(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(totalGemsSpent, defaultValue);
	}

	public static void setTotalGemsSpent(int value)
	{
		SimpleCrypt.SetInt(totalGemsSpent, value);
	}

	public static void addTotalGemsSpent(int value, PurchaseCategory category)
	{
		setTotalGemsSpent(getTotalGemsSpent() + value);
		addDetailed(totalGemsSpent + category.ToString(), value);
	}

	private static void addDetailed(string key, int value)
	{
		// Uses its own 0 default, so a source or category seen for the first time starts at the
		// added value. This class has no getter or setter for these composed keys.
		SimpleCrypt.SetInt(key, SimpleCrypt.GetInt(key, 0) + value);
	}

	public static int getTotalGoldBought(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(totalGoldBought, defaultValue);
	}

	public static void setTotalGoldBought(int value)
	{
		SimpleCrypt.SetInt(totalGoldBought, value);
	}

	/// <summary>
	/// Bought totals have no per-source split, unlike the collected and spent totals.
	/// </summary>
	public static void addTotalGoldBought(int value)
	{
		setTotalGoldBought(getTotalGoldBought() + value);
	}

	public static int getTotalGemsBought(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(totalGemsBought, defaultValue);
	}

	public static void setTotalGemsBought(int value)
	{
		SimpleCrypt.SetInt(totalGemsBought, value);
	}

	public static void addTotalGemsBought(int value)
	{
		setTotalGemsBought(getTotalGemsBought() + value);
	}

	#endregion

	#region shares

	/// <summary>
	/// The share counters have no add methods; callers read, change and write them back themselves.
	/// </summary>
	public static int getSuccessFBShares(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(successFBShares, defaultValue);
	}

	public static void setSuccessFBShares(int value)
	{
		SimpleCrypt.SetInt(successFBShares, value);
	}

	public static int getRewardedFBShares(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(rewardedFBShares, defaultValue);
	}

	public static void setRewardedFBShares(int value)
	{
		SimpleCrypt.SetInt(rewardedFBShares, value);
	}

	public static int getSuccessTwitterShares(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(successTwitterShares, defaultValue);
	}

	public static void setSuccessTwitterShares(int value)
	{
		SimpleCrypt.SetInt(successTwitterShares, value);
	}

	public static int getRewardedTwitterShares(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(rewardedTwitterShares, defaultValue);
	}

	public static void setRewardedTwitterShares(int value)
	{
		SimpleCrypt.SetInt(rewardedTwitterShares, value);
	}

	#endregion

	#region in-app purchases

	public static int getInapsBought(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(inapsBought, defaultValue);
	}

	public static void setInapsBought(int value)
	{
		SimpleCrypt.SetInt(inapsBought, value);
	}

	public static void addInapsBought(int value)
	{
		setInapsBought(getInapsBought() + value);
	}

	public static float getInapsValue(float defaultValue = 0f)
	{
		return SimpleCrypt.GetFloat(inapsValue, defaultValue);
	}

	public static void setInapsValue(float value)
	{
		SimpleCrypt.SetFloat(inapsValue, value);
	}

	/// <summary>
	/// In-app money values are floats and add like the time totals. Count and value are separate
	/// keys, so a caller that adds to one must add to the other itself.
	/// </summary>
	public static void addInapsValue(float value)
	{
		setInapsValue(getInapsValue() + value);
	}

	public static float getLastInappValue(float defaultValue = 0f)
	{
		return SimpleCrypt.GetFloat(lastInappValue, defaultValue);
	}

	public static void setLastInappValue(float value)
	{
		SimpleCrypt.SetFloat(lastInappValue, value);
	}

	/// <summary>
	/// Total time played when the last in-app was bought.
	/// </summary>
	public static float getLastInappGameplayTime(float defaultValue = 0f)
	{
		return SimpleCrypt.GetFloat(lastInappGameplayTime, defaultValue);
	}

	public static void setLastInappGameplayTime(float value)
	{
		SimpleCrypt.SetFloat(lastInappGameplayTime, value);
	}

	public static int getinapsVerifiedBought(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(inapsVerifiedBought, defaultValue);
	}

	public static void setinapsVerifiedBought(int value)
	{
		SimpleCrypt.SetInt(inapsVerifiedBought, value);
	}

	public static float getinapsVerifiedValue(float defaultValue = 0f)
	{
		return SimpleCrypt.GetFloat(inapsVerifiedValue, defaultValue);
	}

	public static void setinapsVerifiedValue(float value)
	{
		SimpleCrypt.SetFloat(inapsVerifiedValue, value);
	}

	public static float getLastinappVerifiedValue(float defaultValue = 0f)
	{
		return SimpleCrypt.GetFloat(lastinappVerifiedValue, defaultValue);
	}

	public static void setLastinappVerifiedValue(float value)
	{
		SimpleCrypt.SetFloat(lastinappVerifiedValue, value);
	}

	public static float getLastinappVerifiedGameplayTime(float defaultValue = 0f)
	{
		return SimpleCrypt.GetFloat(lastinappVerifiedGameplayTime, defaultValue);
	}

	public static void setLastinappVerifiedGameplayTime(float value)
	{
		SimpleCrypt.SetFloat(lastinappVerifiedGameplayTime, value);
	}

	/// <summary>
	/// Whether a shop purchase was made since the last in-app; set to false by each in-app.
	/// </summary>
	public static bool getPurchaseMadeSinceLastInapp(bool defaultValue = true)
	{
		// With the default of true, an install with nothing stored reads as having made a
		// purchase.
		return getBool(purchaseMadeSinceLastInapp, defaultValue);
	}

	public static void setPurchaseMadeSinceLastInapp(bool value)
	{
		setBool(purchaseMadeSinceLastInapp, value);
	}

	/// <summary>
	/// The verified flag has its own key and the same default of true, and updating one flag leaves
	/// the other unchanged.
	/// </summary>
	public static bool getPurchaseMadeSinceLastinappVerified(bool defaultValue = true)
	{
		return getBool(purchaseMadeSinceLastinappVerified, defaultValue);
	}

	public static void setPurchaseMadeSinceLastInappVerified(bool value)
	{
		setBool(purchaseMadeSinceLastinappVerified, value);
	}

	#endregion

	#region first in-app special offer

	public static bool getInappSpecialOffer(bool defaultValue = false)
	{
		return getBool(inappSpecialOffer, defaultValue);
	}

	public static void setInappSpecialOffer(bool value)
	{
		setBool(inappSpecialOffer, value);
	}

	public static bool getInappSpecialOfferBought(bool defaultValue = false)
	{
		return getBool(inappSpecialOfferBought, defaultValue);
	}

	public static void setInappSpecialOfferBought(bool value)
	{
		setBool(inappSpecialOfferBought, value);
	}

	/// <summary>
	/// Whether the player has opened the offer.
	/// </summary>
	public static bool getInappSpecialOfferDisplayed(bool defaultValue = false)
	{
		return getBool(inappSpecialOfferDisplayed, defaultValue);
	}

	public static void setInappSpecialOfferDisplayed(bool value)
	{
		setBool(inappSpecialOfferDisplayed, value);
	}

	/// <summary>
	/// Defaults to true, unlike the other offer flags, which default to false.
	/// </summary>
	public static bool getInappSpecialOfferIsCheaper(bool defaultValue = true)
	{
		return getBool(inappSpecialOfferIsCheaper, defaultValue);
	}

	public static void setInappSpecialOfferIsCheaper(bool value)
	{
		setBool(inappSpecialOfferIsCheaper, value);
	}

	public static bool getInappSpecialOfferValueSet(bool defaultValue = false)
	{
		return getBool(inappSpecialOfferValueSet, defaultValue);
	}

	public static void setInappSpecialOfferValueSet(bool value)
	{
		setBool(inappSpecialOfferValueSet, value);
	}

	/// <summary>
	/// DateTime ticks of the first time the offer was shown.
	/// </summary>
	public static long getFirstSpecialOfferTime(long defaultValue)
	{
		// Takes no default, so each caller chooses what an unset time reads as.
		return SimpleCrypt.GetLong(firstSpecialOfferTime, defaultValue);
	}

	public static void setFirstSpecialOfferTime(long value)
	{
		SimpleCrypt.SetLong(firstSpecialOfferTime, value);
	}

	public static int getSpecialOfferGold(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(specialOfferGold, defaultValue);
	}

	public static void setSpecialOfferGold(int value)
	{
		SimpleCrypt.SetInt(specialOfferGold, value);
	}

	public static int getSpecialOfferGems(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(specialOfferGems, defaultValue);
	}

	public static void setSpecialOfferGems(int value)
	{
		SimpleCrypt.SetInt(specialOfferGems, value);
	}

	#endregion
}
