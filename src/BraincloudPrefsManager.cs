/*
 * Restores cached backend values into the game's static settings, the character list and the level
 * list. Every assignment has one shape: the target gets readCached(key, target), so the current
 * value is the fallback and a key with nothing cached writes the value back unchanged. readCached
 * is overloaded by type and forwards to the matching PrefsKeysBackend getter, so a field's
 * declared type decides which getter runs. The group readers work on statics alone;
 * readAllCharactersData and readLevelDataFromPrefs go through MainCharacters.Instance and
 * Levels.Instance, which must exist when they are called.
 */
using UnityEngine;

/// <summary>
/// Applies at boot the brainCloud global properties that BrainCloudStats cached in prefs the last
/// time the backend answered, so the game starts with the last known settings before (or without)
/// a new answer. Each reader mirrors the BrainCloudStats reader of the same group: same cache keys
/// (stored as "cached_" + key through PrefsKeysBackend), same targets. A value never cached leaves
/// the current one as it is. Values BrainCloudStats reads without caching (the ad limits, the
/// per-region multiplayer switches, the A/B test definitions) are not read here.
/// </summary>
public static class BraincloudPrefsManager {

	/// <summary>
	/// Put before LevelParams.makeString() by getPrefsPrefixForLevel; the same text heads the level
	/// keys on the backend, so changing it leaves every cached level value unreachable.
	/// </summary>
	private const string levelPrefix = "level_";

	/// <summary>
	/// Each call is independent of the others, so an uncached key leaves only its own field
	/// unchanged.
	/// </summary>
	public static void readGlobalSettingsFromPrefs()
	{
		// The overload is chosen from the type of the ConfigData field passed as fallback; if
		// GEM_PROBABILITY_MULTIPLIER is a float, getBackendKeyFloat does the read.
		ConfigData.GEM_PROBABILITY_MULTIPLIER = readCached("global_GEM_PROBABILITY_MULTIPLIER", ConfigData.GEM_PROBABILITY_MULTIPLIER);
		ConfigData.GOLD_PROBABILITY_MULTIPLIER = readCached("global_GOLD_PROBABILITY_MULTIPLIER", ConfigData.GOLD_PROBABILITY_MULTIPLIER);
		// The live values come from per-platform, per-version keys but are cached under these.
		ConfigData.MULTIPLAYER_ENABLED = readCached("global_MULTIPLAYER_ENABLED", ConfigData.MULTIPLAYER_ENABLED);
		ConfigData.USE_CLOUD_LOGIN = readCached("global_USE_CLOUD_LOGIN", ConfigData.USE_CLOUD_LOGIN);
		ConfigData.GLOBAL_POINTS_MULTIPLIER = readCached("global_GLOBAL_POINTS_MULTIPLIER", ConfigData.GLOBAL_POINTS_MULTIPLIER);
		ConfigData.LOCAL_NOTIFICATION_ENABLED = readCached("global_LOCAL_NOTIFICATION_ENABLED", ConfigData.LOCAL_NOTIFICATION_ENABLED);
		ConfigData.SKIP_CUSTOMIZATION_FIRST_LAUNCH = readCached("global_SKIP_CUSTOMIZATION_FIRST_LAUNCH", ConfigData.SKIP_CUSTOMIZATION_FIRST_LAUNCH);
		ConfigData.MAX_GEMS_FOR_STARS = readCached("global_MAX_GEMS_FOR_STARS", ConfigData.MAX_GEMS_FOR_STARS);
	}

	/// <summary>
	/// Both the iOS and the Android thresholds are restored whatever platform the game runs on.
	/// </summary>
	public static void readAdSettingsFromPrefs()
	{
		AdSettings.threshold_start_first_inter_IOS = readCached("ads_threshold_start_first_inter_IOS", AdSettings.threshold_start_first_inter_IOS);
		AdSettings.threshold_start_next_inter_IOS = readCached("ads_threshold_start_next_inter_IOS", AdSettings.threshold_start_next_inter_IOS);
		AdSettings.threshold_normal_inter_IOS = readCached("ads_threshold_normal_inter_IOS", AdSettings.threshold_normal_inter_IOS);

		// Video thresholds follow the same first, next and normal triple as the interstitial ones
		// above.
		AdSettings.threshold_start_first_video_IOS = readCached("ads_threshold_start_first_video_IOS", AdSettings.threshold_start_first_video_IOS);
		AdSettings.threshold_start_next_video_IOS = readCached("ads_threshold_start_next_video_IOS", AdSettings.threshold_start_next_video_IOS);
		AdSettings.threshold_normal_video_IOS = readCached("ads_threshold_normal_video_IOS", AdSettings.threshold_normal_video_IOS);

		AdSettings.threshold_start_first_inter_android = readCached("ads_threshold_start_first_inter_android", AdSettings.threshold_start_first_inter_android);
		AdSettings.threshold_start_next_inter_android = readCached("ads_threshold_start_next_inter_android", AdSettings.threshold_start_next_inter_android);
		AdSettings.threshold_normal_inter_android = readCached("ads_threshold_normal_inter_android", AdSettings.threshold_normal_inter_android);

		AdSettings.threshold_start_first_video_android = readCached("ads_threshold_start_first_video_android", AdSettings.threshold_start_first_video_android);
		AdSettings.threshold_start_next_video_android = readCached("ads_threshold_start_next_video_android", AdSettings.threshold_start_next_video_android);
		AdSettings.threshold_normal_video_android = readCached("ads_threshold_normal_video_android", AdSettings.threshold_normal_video_android);
	}

	public static void readAnalyticsSettingsFromPrefs()
	{
		// This switch works together with an area switch: AdsAnalytics.reportAd returns early
		// unless both REPORTING_ENABLED and REPORT_ADS are true.
		AnalyticsSettings.REPORTING_ENABLED = readCached("ANALYTICS_REPORTING_ENABLED", AnalyticsSettings.REPORTING_ENABLED);

		AnalyticsSettings.REPORT_BRAINCLOUD = readCached("ANALYTICS_REPORT_BRAINCLOUD", AnalyticsSettings.REPORT_BRAINCLOUD);

		AnalyticsSettings.REPORT_STARS = readCached("ANALYTICS_REPORT_STARS", AnalyticsSettings.REPORT_STARS);
		AnalyticsSettings.REPORT_SCENES = readCached("ANALYTICS_REPORT_SCENES", AnalyticsSettings.REPORT_SCENES);
		AnalyticsSettings.REPORT_SOCIAL = readCached("ANALYTICS_REPORT_SOCIAL", AnalyticsSettings.REPORT_SOCIAL);
		AnalyticsSettings.REPORT_GAMEFLOW = readCached("ANALYTICS_REPORT_GAMEFLOW", AnalyticsSettings.REPORT_GAMEFLOW);
		AnalyticsSettings.REPORT_BUNDLE = readCached("ANALYTICS_REPORT_BUNDLE", AnalyticsSettings.REPORT_BUNDLE);
		AnalyticsSettings.REPORT_SCORE = readCached("ANALYTICS_REPORT_SCORE", AnalyticsSettings.REPORT_SCORE);

		AnalyticsSettings.REPORT_INAPPS = readCached("ANALYTICS_REPORT_INAPPS", AnalyticsSettings.REPORT_INAPPS);
		AnalyticsSettings.REPORT_BUY = readCached("ANALYTICS_REPORT_BUY", AnalyticsSettings.REPORT_BUY);

		AnalyticsSettings.REPORT_INTERACTIONS = readCached("ANALYTICS_REPORT_INTERACTIONS", AnalyticsSettings.REPORT_INTERACTIONS);
		// A cached false here stops AdsAnalytics from sending any video-ad hits or Unity Analytics
		// events, whatever REPORTING_ENABLED holds.
		AnalyticsSettings.REPORT_ADS = readCached("ANALYTICS_REPORT_ADS", AnalyticsSettings.REPORT_ADS);

		AnalyticsSettings.REPORT_TIME_MILESTONE = readCached("ANALYTICS_REPORT_TIME_MILESTONE", AnalyticsSettings.REPORT_TIME_MILESTONE);

		AnalyticsSettings.REPORT_RATER = readCached("ANALYTICS_REPORT_RATER", AnalyticsSettings.REPORT_RATER);
		AnalyticsSettings.REPORT_PHOTON = readCached("ANALYTICS_REPORT_PHOTON", AnalyticsSettings.REPORT_PHOTON);
		AnalyticsSettings.REPORT_MULTIPLAYER = readCached("ANALYTICS_REPORT_MULTIPLAYER", AnalyticsSettings.REPORT_MULTIPLAYER);

		AnalyticsSettings.REPORT_VERIFIED_INAPPS = readCached("ANALYTICS_REPORT_VERIFIED_INAPPS", AnalyticsSettings.REPORT_VERIFIED_INAPPS);

		AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS = readCached("ANALYTICS_REPORT_MULTIPLAYER_REGIONS", AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS);
		AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS = readCached("ANALYTICS_REPORT_MULTIPLAYER_DETAILS", AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS);
		AnalyticsSettings.REPORT_MULTIPLAYER_LEVELS = readCached("ANALYTICS_REPORT_MULTIPLAYER_LEVELS", AnalyticsSettings.REPORT_MULTIPLAYER_LEVELS);
		// The backend key is spelled "ERROS"; the cache uses the same spelling.
		AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS = readCached("ANALYTICS_REPORT_MULTIPLAYER_ERROS", AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS);

		AnalyticsSettings.REPORT_BRAINCLOUD_NEXT_ATTEMPTS = readCached("ANALYTICS_REPORT_BRAINCLOUD_NEXT_ATTEMPTS", AnalyticsSettings.REPORT_BRAINCLOUD_NEXT_ATTEMPTS);
		AnalyticsSettings.REPORT_BRAINCLOUD_ERRORS = readCached("ANALYTICS_REPORT_BRAINCLOUD_ERRORS", AnalyticsSettings.REPORT_BRAINCLOUD_ERRORS);

		AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE = readCached("ANALYTICS_REPORT_UPGRADE_AND_NIGHTMODE", AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE);
		AnalyticsSettings.REPORT_FIRST_OFFER = readCached("ANALYTICS_REPORT_FIRST_OFFER", AnalyticsSettings.REPORT_FIRST_OFFER);

		AnalyticsSettings.REPORT_ACHIEVEMENTS = readCached("ANALYTICS_REPORT_ACHIEVEMENTS", AnalyticsSettings.REPORT_ACHIEVEMENTS);

		AnalyticsSettings.REPORT_RESOURCES_PARTIAL = readCached("ANALYTICS_REPORT_RESOURCES_PARTIAL", AnalyticsSettings.REPORT_RESOURCES_PARTIAL);
		AnalyticsSettings.REPORT_RESOURCES_GAMEPLAY = readCached("ANALYTICS_REPORT_RESOURCES_GAMEPLAY", AnalyticsSettings.REPORT_RESOURCES_GAMEPLAY);

		AnalyticsSettings.REPORT_MISSIONS = readCached("ANALYTICS_REPORT_MISSIONS", AnalyticsSettings.REPORT_MISSIONS);
	}

	/// <summary>
	/// The A/B tests are not cached as properties: ABTestSettings saves the active and applied tests
	/// itself, and this restores its lists from those prefs.
	/// </summary>
	public static void readABTestSettingsFromPrefs()
	{
		// Unlike the other readers, this one uses no readCached key.
		ABTestSettings.readActiveAbtestList();
	}

	/// <summary>
	/// Only the offer's settings; locating or downloading its textures, or hiding the offer, is left
	/// to BrainCloudStats.readFirstInappOffer, which runs right after this with the live values.
	/// </summary>
	public static void readFirstInapOfferSettingsFromPrefs()
	{
		// The next line copies minTimePlayed into FirstInappOfferConfig, so this read must come
		// first; reversing the two would copy the old value.
		FirstInapBackendConfig.showSpecialOffer = readCached("FirstOffer_showSpecialOffer", FirstInapBackendConfig.showSpecialOffer);
		FirstInapBackendConfig.minTimePlayed = readCached("FirstOffer_minTimePlayed", FirstInapBackendConfig.minTimePlayed);
		FirstInappOfferConfig.minTimePlayed = FirstInapBackendConfig.minTimePlayed;
		// excludedScenes is copied over in the same way, so both configs end up holding the cached
		// value.
		FirstInapBackendConfig.excludedScenes = readCached("FirstOffer_excludedScenes", FirstInapBackendConfig.excludedScenes);
		FirstInappOfferConfig.excludedScenes = FirstInapBackendConfig.excludedScenes;

		FirstInapBackendConfig.firstTextureNameBase = readCached("FirstOffer_firstTextureNameBase", FirstInapBackendConfig.firstTextureNameBase);
		FirstInapBackendConfig.nextTextureNameBase = readCached("FirstOffer_nextTextureNameBase", FirstInapBackendConfig.nextTextureNameBase);

		// Each first and next pair is restored independently, so one of them can be cached while
		// the other keeps its current value.
		FirstInapBackendConfig.firstGems = readCached("FirstOffer_firstGems", FirstInapBackendConfig.firstGems);
		FirstInapBackendConfig.nextGems = readCached("FirstOffer_nextGems", FirstInapBackendConfig.nextGems);
		FirstInapBackendConfig.firstGold = readCached("FirstOffer_firstGold", FirstInapBackendConfig.firstGold);
		FirstInapBackendConfig.nextGold = readCached("FirstOffer_nextGold", FirstInapBackendConfig.nextGold);
		FirstInapBackendConfig.firstAddStuff = readCached("FirstOffer_firstAddStuff", FirstInapBackendConfig.firstAddStuff);
		FirstInapBackendConfig.nextAddStuff = readCached("FirstOffer_nextAddStuff", FirstInapBackendConfig.nextAddStuff);

		FirstInapBackendConfig.firstStuffType = readCached("FirstOffer_firstStuffType", FirstInapBackendConfig.firstStuffType);
		FirstInapBackendConfig.nextStuffType = readCached("FirstOffer_nextStuffType", FirstInapBackendConfig.nextStuffType);
		FirstInapBackendConfig.firstStuffIndex = readCached("FirstOffer_firstStuffIndex", FirstInapBackendConfig.firstStuffIndex);
		FirstInapBackendConfig.nextStuffIndex = readCached("FirstOffer_nextStuffIndex", FirstInapBackendConfig.nextStuffIndex);
	}

	/// <summary>
	/// The live values come from "_android" or "_ios" keys but are cached without the platform.
	/// </summary>
	public static void readInappValuesFromPrefs()
	{
		// Seven packs with two amounts each; a pack whose keys were never cached keeps the amounts
		// it already had.
		InAppValues.InApp_1_Gems = readCached("InApp_1_Gems", InAppValues.InApp_1_Gems);
		InAppValues.InApp_1_Gold = readCached("InApp_1_Gold", InAppValues.InApp_1_Gold);

		InAppValues.InApp_2_Gems = readCached("InApp_2_Gems", InAppValues.InApp_2_Gems);
		InAppValues.InApp_2_Gold = readCached("InApp_2_Gold", InAppValues.InApp_2_Gold);

		InAppValues.InApp_3_Gems = readCached("InApp_3_Gems", InAppValues.InApp_3_Gems);
		InAppValues.InApp_3_Gold = readCached("InApp_3_Gold", InAppValues.InApp_3_Gold);

		InAppValues.InApp_4_Gems = readCached("InApp_4_Gems", InAppValues.InApp_4_Gems);
		InAppValues.InApp_4_Gold = readCached("InApp_4_Gold", InAppValues.InApp_4_Gold);

		InAppValues.InApp_5_Gems = readCached("InApp_5_Gems", InAppValues.InApp_5_Gems);
		InAppValues.InApp_5_Gold = readCached("InApp_5_Gold", InAppValues.InApp_5_Gold);

		InAppValues.InApp_6_Gems = readCached("InApp_6_Gems", InAppValues.InApp_6_Gems);
		InAppValues.InApp_6_Gold = readCached("InApp_6_Gold", InAppValues.InApp_6_Gold);

		InAppValues.InApp_7_Gems = readCached("InApp_7_Gems", InAppValues.InApp_7_Gems);
		InAppValues.InApp_7_Gold = readCached("InApp_7_Gold", InAppValues.InApp_7_Gold);
	}

	public static void readInappVerificationFromPrefs()
	{
		// The prefix here must match the one the values were cached under letter for letter, or
		// every field falls back to its current value.
		VerifiedPurchaseConfigData.IAP_VERIFICATION_ENABLED = readCached("INAPPVERIVICATION_IAP_VERIFICATION_ENABLED", VerifiedPurchaseConfigData.IAP_VERIFICATION_ENABLED);
		VerifiedPurchaseConfigData.NO_RESPONSE_TIMEOUT = readCached("INAPPVERIVICATION_NO_RESPONSE_TIMEOUT", VerifiedPurchaseConfigData.NO_RESPONSE_TIMEOUT);
		VerifiedPurchaseConfigData.FRAUD_ADD_RESOURCES = readCached("INAPPVERIVICATION_FRAUD_ADD_RESOURCES", VerifiedPurchaseConfigData.FRAUD_ADD_RESOURCES);
		VerifiedPurchaseConfigData.FRAUD_MARK_AS_HACKER = readCached("INAPPVERIVICATION_FRAUD_MARK_AS_HACKER", VerifiedPurchaseConfigData.FRAUD_MARK_AS_HACKER);
		VerifiedPurchaseConfigData.BC_ERROR_ADD_RESOURCES = readCached("INAPPVERIVICATION_BC_ERROR_ADD_RESOURCES", VerifiedPurchaseConfigData.BC_ERROR_ADD_RESOURCES);
		VerifiedPurchaseConfigData.TREAT_ALL_UNKNOWN_ERRORS_AS_FRAUD = readCached("INAPPVERIVICATION_TREAT_ALL_UNKNOWN_ERRORS_AS_FRAUD", VerifiedPurchaseConfigData.TREAT_ALL_UNKNOWN_ERRORS_AS_FRAUD);
		VerifiedPurchaseConfigData.TREAT_TIMEOUT_AS_FRAUD = readCached("INAPPVERIVICATION_TREAT_TIMEOUT_AS_FRAUD", VerifiedPurchaseConfigData.TREAT_TIMEOUT_AS_FRAUD);
		VerifiedPurchaseConfigData.RETRY_AUTHENTICATE_TIMEOUT = readCached("INAPPVERIVICATION_RETRY_AUTHENTICATE_TIMEOUT", VerifiedPurchaseConfigData.RETRY_AUTHENTICATE_TIMEOUT);
		VerifiedPurchaseConfigData.MAX_VERIFICATION_RETRY_ATTEMPTS = readCached("INAPPVERIVICATION_MAX_VERIFICATION_RETRY_ATTEMPTS", VerifiedPurchaseConfigData.MAX_VERIFICATION_RETRY_ATTEMPTS);
	}

	public static void readRaterSettingsFromPrefs()
	{
		// Each rater threshold is read on its own key; the FirstTime and NextTime counts are
		// separate, so one can be cached without the other.
		RaterController.requiredLevelLoadsFirstTime = readCached("rater_requiredLevelLoadsFirstTime", RaterController.requiredLevelLoadsFirstTime);
		RaterController.requiredLevelLoadsNextTime = readCached("rater_requiredLevelLoadsNextTime", RaterController.requiredLevelLoadsNextTime);
		RaterController.maxAskCount = readCached("rater_maxAskCount", RaterController.maxAskCount);
		RaterController.recordRequired = readCached("rater_recordRequired", RaterController.recordRequired);
		RaterController.starsRequired = readCached("rater_starsRequired", RaterController.starsRequired);
		RaterController.showRaterInMenu = readCached("rater_showRaterInMenu", RaterController.showRaterInMenu);
		RaterController.requiredMultiRoundsFirstTime = readCached("rater_requiredMultiRoundsFirstTime", RaterController.requiredMultiRoundsFirstTime);
		RaterController.requiredMultiWinsFirstTime = readCached("rater_requiredMultiWinsFirstTime", RaterController.requiredMultiWinsFirstTime);
		RaterController.requiredMultiRoundsNextTime = readCached("rater_requiredMultiRoundsNextTime", RaterController.requiredMultiRoundsNextTime);
		RaterController.requiredMultiWinsNextTime = readCached("rater_requiredMultiWinsNextTime", RaterController.requiredMultiWinsNextTime);
	}

	public static void readMultiplayerSettingsFromPrefs()
	{
		// The matchmaking tiers and rewards below go into other static classes but share the
		// "multiplayer_" key prefix.
		MultiplayerConfigData.SendRate = readCached("multiplayer_sendRate", MultiplayerConfigData.SendRate);
		MultiplayerConfigData.versionsForceingUpdate = readCached("multiplayer_versionsForceingUpdate", MultiplayerConfigData.versionsForceingUpdate);

		MultiplayerConfigData.autokickForPing = readCached("multiplayer_autokickForPing", MultiplayerConfigData.autokickForPing);
		MultiplayerConfigData.MinPingToKick = readCached("multiplayer_minPingToKick", MultiplayerConfigData.MinPingToKick);
		MultiplayerConfigData.MinPingAvgFactor = readCached("multiplayer_minPingAvgFactor", MultiplayerConfigData.MinPingAvgFactor);
		MultiplayerConfigData.MinTimeToKick = readCached("multiplayer_minTimeToKick", MultiplayerConfigData.MinTimeToKick);

		MultiplayerGameRewards.goldPerPlayer = readCached("multiplayer_goldPerPlayer", MultiplayerGameRewards.goldPerPlayer);
		MultiplayerGameRewards.goldPerGem = readCached("multiplayer_goldPerGem", MultiplayerGameRewards.goldPerGem);
		MultiplayerGameRewards.gemsProbability = readCached("multiplayer_gemsProbability", MultiplayerGameRewards.gemsProbability);
		MultiplayerGameRewards.minPlayersForGems = readCached("multiplayer_minPlayersForGems", MultiplayerGameRewards.minPlayersForGems);

		MatchmakingConfigData.tier1enabled = readCached("multiplayer_tier1enabled", MatchmakingConfigData.tier1enabled);
		MatchmakingConfigData.tier3enabled = readCached("multiplayer_tier3enabled", MatchmakingConfigData.tier3enabled);

		MatchmakingConfigData.maxGamesWonTier1A = readCached("multiplayer_maxGamesWonTier1A", MatchmakingConfigData.maxGamesWonTier1A);
		MatchmakingConfigData.maxCharacterPowerTier1A = readCached("multiplayer_maxCharacterPowerTier1A", MatchmakingConfigData.maxCharacterPowerTier1A);
		MatchmakingConfigData.maxGamesWonTier1B = readCached("multiplayer_maxGamesWonTier1B", MatchmakingConfigData.maxGamesWonTier1B);
		MatchmakingConfigData.maxCharacterPowerTier1B = readCached("multiplayer_maxCharacterPowerTier1B", MatchmakingConfigData.maxCharacterPowerTier1B);
		MatchmakingConfigData.minCharacterPowerTier3 = readCached("multiplayer_minCharacterPowerTier3", MatchmakingConfigData.minCharacterPowerTier3);

		MultiplayerConfigData.privateGamesEnabled = readCached("multiplayer_privateGamesEnabled", MultiplayerConfigData.privateGamesEnabled);
		MultiplayerConfigData.freePlayEnabled = readCached("multiplayer_freePlayEnabled", MultiplayerConfigData.freePlayEnabled);
		MultiplayerConfigData.customGamesEnabled = readCached("multiplayer_customGamesEnabled", MultiplayerConfigData.customGamesEnabled);

		// The cached region flag is applied only while the cached settings say regions are modified.
		MultiplayerConfigData.modifyRegions = readCached("multiplayer_modifyRegions", MultiplayerConfigData.modifyRegions);
		// modifyRegions is assigned on the line before, so this check sees the cached value rather
		// than the built-in one.
		if (MultiplayerConfigData.modifyRegions)
		{
			// The current regions are the fallback, so with nothing cached SetAvailableRegions is
			// given back what GetAvailableRegions returned.
			NetworkRegionManager.SetAvailableRegions(readCached("multiplayer_regionFlag", NetworkRegionManager.GetAvailableRegions()));
		}

		// None of the lines from here on reads a field another one writes, so their order among
		// themselves does not matter.
		MultiplayerConfigData.CanConnectToLockedLevels = readCached("multiplayer_canConnectToLockedLevels", MultiplayerConfigData.CanConnectToLockedLevels);
		MultiplayerConfigData.RoundTime = readCached("multiplayer_roundTime", MultiplayerConfigData.RoundTime);
		MultiplayerConfigData.idleTimeToKick = readCached("multiplayer_idleTimeToKick", MultiplayerConfigData.idleTimeToKick);

		MultiplayerConfigData.copyOtherPlayersToInstantMask = readCached("multiplayer_copyOtherPlayersToInstantMask", MultiplayerConfigData.copyOtherPlayersToInstantMask);
	}

	public static void readMissionSettingsFromPrefs()
	{
		MissionConfigData.MISSIONS_ENABLED = readCached("Missions_MISSIONS_ENABLED", MissionConfigData.MISSIONS_ENABLED);
		MissionConfigData.missionRewardMultiplier = readCached("Missions_missionRewardMultiplier", MissionConfigData.missionRewardMultiplier);
		MissionConfigData.minGameplayTimeRequiredToActivateMissions = readCached("Missions_minGameplayTimeRequiredToActivateMissions", MissionConfigData.minGameplayTimeRequiredToActivateMissions);
	}

	public static void readAllCharactersData()
	{
		// The count is taken once; readCharacterData replaces entries in place and never adds or
		// removes any, so every index stays valid. An empty list reads nothing.
		int count = MainCharacters.Instance.characters.Count;
		for (int i = 0; i < count; i++)
		{
			readCharacterData(i);
		}
	}

	/// <summary>
	/// Keys take the form "character" + the character's stuff number + "_" + name, e.g.
	/// "character2_gold"; gold, gems and mass go through the clamping properties.
	/// </summary>
	private static void readCharacterData(int index)
	{
		// The character is taken from the list, changed and stored back at its index at the end,
		// so the list holds the result whatever kind of type CharacterData is.
		CharacterData character = MainCharacters.Instance.characters[index];
		// The key uses prefsParams.number, not the list index: a character at index 0 whose number
		// is 2 reads "character2_gold", so reordering the list does not mix up cached values.
		string prefs_prefix = "character" + character.prefsParams.number.ToString() + "_";

		// Gold, Gems and Mass get the raw fields as fallback and are written through the clamping
		// properties, so a cached value outside the allowed range is pulled back inside it.
		character.Gold = readCached(prefs_prefix + "gold", character.gold);
		character.Gems = readCached(prefs_prefix + "gems", character.gems);

		character.Mass = readCached(prefs_prefix + "mass", character.mass);

		character.stats._RUN_SPEED = readCached(prefs_prefix + "RUN_SPEED", character.stats.RUN_SPEED);
		character.stats._ACCELERATION = readCached(prefs_prefix + "ACCELERATION", character.stats.ACCELERATION);
		character.stats._JUMP_SPEED = readCached(prefs_prefix + "JUMP_SPEED", character.stats.JUMP_SPEED);
		character.stats._ROTATE_SPEED = readCached(prefs_prefix + "ROTATE_SPEED", character.stats.ROTATE_SPEED);

		// Range clamps to CharacterClampedData.minRange..maxRange: a cached range above maxRange
		// is stored as maxRange, and with nothing cached the current range itself goes through the
		// clamp.
		character.attackStats.Range = readCached(prefs_prefix + "range", character.attackStats.range);
		character.attackStats.Force = readCached(prefs_prefix + "force", character.attackStats.force);
		character.attackStats.AttackSphereRadius = readCached(prefs_prefix + "attackSphereRadius", character.attackStats.attackSphereRadius);
		// PlayAttackSound has no limits, so the bool is stored as read.
		character.attackStats.PlayAttackSound = readCached(prefs_prefix + "playAttackSound", character.attackStats.playAttackSound);

		MainCharacters.Instance.characters[index] = character;
	}

	/// <summary>
	/// A level not in Levels is skipped.
	/// </summary>
	public static void readLevelDataFromPrefs(LevelParams level)
	{
		// An index below zero or past the end means the level is not in Levels; both ends are
		// checked so the list is never indexed out of range.
		int index = Levels.Instance.getLevelIndex(level);
		if (index < 0 || index >= Levels.Instance.levels.Count)
		{
			return;
		}

		// The prefix is built once and shared by every key of this level, solo and multiplayer
		// alike.
		string prefs_prefix = getPrefsPrefixForLevel(level);
		LevelData levelData = Levels.Instance.levels[index];

		// Each field takes its present value as fallback, so a level with no cached keys keeps
		// what it already holds.
		levelData.pointMultiplier = readCached(prefs_prefix + "pointMultiplier", levelData.pointMultiplier);

		levelData.pointsForOneGold = readCached(prefs_prefix + "pointsForOneGold", levelData.pointsForOneGold);

		levelData.gemsOneStar = readCached(prefs_prefix + "gemsOneStar", levelData.gemsOneStar);
		levelData.gemsTwoStar = readCached(prefs_prefix + "gemsTwoStar", levelData.gemsTwoStar);
		levelData.gemsThreeStar = readCached(prefs_prefix + "gemsThreeStar", levelData.gemsThreeStar);

		levelData.pointsOneStar = readCached(prefs_prefix + "pointsOneStar", levelData.pointsOneStar);
		levelData.pointsTwoStar = readCached(prefs_prefix + "pointsTwoStar", levelData.pointsTwoStar);
		levelData.pointsThreeStar = readCached(prefs_prefix + "pointsThreeStar", levelData.pointsThreeStar);

		levelData.gold = readCached(prefs_prefix + "gold", levelData.gold);
		levelData.gems = readCached(prefs_prefix + "gems", levelData.gems);

		levelData.displayName = readCached(prefs_prefix + "displayName", levelData.displayName);

		// The multiplayer parameters use the same level prefix, so one level's solo and
		// multiplayer keys sit side by side.
		levelData.multiplayerParams.availableInMultiplayer = readCached(prefs_prefix + "availableInMultiplayer", levelData.multiplayerParams.availableInMultiplayer);
		levelData.multiplayerParams.randomRoomProbability = readCached(prefs_prefix + "randomRoomProbability", levelData.multiplayerParams.randomRoomProbability);

		levelData.multiplayerParams.pointRewardForHit = readCached(prefs_prefix + "pointRewardForHit", levelData.multiplayerParams.pointRewardForHit);
		levelData.multiplayerParams.pointsRequiredToGetReward = readCached(prefs_prefix + "pointsRequiredToGetReward", levelData.multiplayerParams.pointsRequiredToGetReward);
		// The room size is written through the MaxRoomSize property, with the maxRoomSize field as
		// the fallback.
		levelData.multiplayerParams.MaxRoomSize = readCached(prefs_prefix + "maxRoomSize", levelData.multiplayerParams.maxRoomSize);
	}

	/// <summary>
	/// The start of a level's property keys, both on brainCloud and in the cache: House 2, part 1
	/// gives "level_House_2_1_", so its gold is "level_House_2_1_gold".
	/// </summary>
	public static string getPrefsPrefixForLevel(LevelParams level)
	{
		return levelPrefix + level.makeString() + "_";
	}

	// One overload per value type, as BrainCloudDataReceiver.getPropertyIfKeyExistsAndCache has,
	// each reading what that overload cached; the current value stands when nothing was cached.

	private static string readCached(string key, string currentValue)
	{
		// Each overload only forwards to the PrefsKeysBackend getter of its type, and all four
		// pass true as the last argument.
		return PrefsKeysBackend.getBackendKeyString(key, currentValue, true);
	}

	/// <summary>
	/// C# picks the overload from the fallback's static type: an int field resolves here even
	/// though an int would also convert to float, since an exact match wins.
	/// </summary>
	private static int readCached(string key, int currentValue)
	{
		return PrefsKeysBackend.getBackendKeyInt(key, currentValue, true);
	}

	private static float readCached(string key, float currentValue)
	{
		return PrefsKeysBackend.getBackendKeyFloat(key, currentValue, true);
	}

	private static bool readCached(string key, bool currentValue)
	{
		return PrefsKeysBackend.getBackendKeyBool(key, currentValue, true);
	}
}
