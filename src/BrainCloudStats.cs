using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BrainCloudStats : BrainCloudDataReceiver {

    #region data stored in assetBundle , not the cloud

    private string bundle_urlSource1 = string.Empty;
    private string bundle_urlSource2 = string.Empty;
    private string bundle_urlSource3 = string.Empty;
    private bool bundle_isTestMode = false;
    private bool bundle_testSpeed = false;
    private int bundle_primary = 1;
    private int max_source_count = 3;
    private bool assetBundleInitialized = false;

    private string bundle_test_name = "unknown";

    private string more_games_android = string.Empty;
    private string more_games_ios = string.Empty;
    private int app_version = 1000;
    private string platformName = "ios";

    [SerializeField]
    private List<string> inHouseAdsNames = new List<string>();
    #endregion

    private static BrainCloudStats instance;

    public static BrainCloudStats Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<BrainCloudStats>();
                if (instance == null) {
                    GameObject gameObject = new GameObject("BrainCloudStats");
                    instance = gameObject.AddComponent<BrainCloudStats>();
                }
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    public void ReadGlobalProperties() {
        BrainCloudAnalytics.reportReadPropertiesTry();
        BrainCloudWrapper.GetBC().GlobalAppService.ReadProperties(PropertiesSuccess_Callback, PropertiesFailure_Callback);
    }

    private void Awake() {
        assetBundleInitialized = false;

        DontDestroyOnLoad(gameObject);

        ReadDataFromPrefs();
    }

    private void ReadDataFromPrefs() {
        GlobalURLs.OTHER_GAMES_LINK = PrefsKeysBackend.getIOSMoreGamesLink(GlobalURLs.OTHER_GAMES_LINK);
        more_games_ios = GlobalURLs.OTHER_GAMES_LINK;

        GlobalURLs.OTHER_GAMES_LINK_GP = PrefsKeysBackend.getAndroidMoreGamesLink(GlobalURLs.OTHER_GAMES_LINK_GP);
        more_games_android = GlobalURLs.OTHER_GAMES_LINK_GP;
    }

    private void SetAppVersionAndPlatformName() {
        app_version = PrefsKeysMain.getCurrentVersion(1000);
        platformName = "ios";

#if UNITY_ANDROID
        platformName = "android";
#endif
    }

    private void PropertiesSuccess_Callback(string responseData, object cbObject) {
        BrainCloudAnalytics.reportReadPropertiesSuccess();

        Debug.Log("propertiess Success");
        LitJson.JsonData jsonResponse = LitJson.JsonMapper.ToObject(responseData);
        if (BrainCloudJsonHelper.JsonDataContainsKey(jsonResponse, "data") == false) {
            if (Application.loadedLevelName == SceneManager.backendConnector) {
                BrainCloudConnect.Instance.loadNextSceneAfterConnector();
            }
            return;
        }

        LitJson.JsonData data = jsonResponse["data"];
        responseJsonData = data;

        IDictionary dictionary = BrainCloudJsonHelper.getDictionaryFromJsonData(data);
        responseDictionary = dictionary;

        SetAppVersionAndPlatformName();
        BraincloudPrefsManager.readABTestSettingsFromPrefs();
        CustomABTestController.ApplyActiveCustomTests();
        readMultipleABtests();

        string moregames_ios_prop = "more_games_link" + "_ios";
        string moregames_android_prop = "more_games_link" + "_android";


        more_games_ios = getPropertyIfKeyExists(moregames_ios_prop, GlobalURLs.OTHER_GAMES_LINK);
        more_games_android = getPropertyIfKeyExists(moregames_android_prop, GlobalURLs.OTHER_GAMES_LINK_GP);
        setOtherGamesLinks();


        string active_campaigns_json = "in_house_ads_active_names" + "_" + platformName;
        if (BrainCloudJsonHelper.tDictionaryContainsKey(dictionary, active_campaigns_json)) {
            setInHouseAdsUrls(data[active_campaigns_json]["value"].ToString());
        }
        BraincloudPrefsManager.readInappValuesFromPrefs();
        readInappValues();

        BraincloudPrefsManager.readInappVerificationFromPrefs();
        readInappVerification();


        BraincloudPrefsManager.readFirstInapOfferSettingsFromPrefs();
        readFirstInappOffer();

        BraincloudPrefsManager.readGlobalSettingsFromPrefs();
        readGlobalSettings();

        BraincloudPrefsManager.readAdSettingsFromPrefs();
        readAdSettings();
        
        BraincloudPrefsManager.readRaterSettingsFromPrefs();
        readRaterSettings();

        BraincloudPrefsManager.readMultiplayerSettingsFromPrefs();
        readMultiplayerSettings();

        BraincloudPrefsManager.readAnalyticsSettingsFromPrefs();
        readAnalyticsSettings();

        BraincloudPrefsManager.readAllCharactersData();
        readAllCharactersData();

        BraincloudPrefsManager.readMissionSettingsFromPrefs();
        readMissionSettings();

        readDailyBonusSettings();

        readLevelsSettingsIfPossible();

        if (CloudPrefsManager.Instance != null)
            CloudPrefsManager.Instance.updateAttributesAfterReadProperties();

        AchievementsController.Instance.UpdateWithEmailAuthenticated();

        if (Application.loadedLevelName == SceneManager.backendConnector) {
            BrainCloudConnect.Instance.loadNextSceneAfterConnector();
        }

        MissionController.Instance.savePropertiesRead(true);
    }

    private void setInHouseAdsUrls(string activeCampaigns) {
        if (activeCampaigns == null || activeCampaigns == string.Empty || activeCampaigns == "NONE" || activeCampaigns == "none") {
            return;
        }

        string[] campNames = activeCampaigns.Split(',');
        if (campNames.Length > 0) {

            for (int i = 0; i < campNames.Length; i++) {
                if (!campNames[i].Contains(".")) {
                    campNames[i] += ".txt";
                }
                inHouseAdsNames.Add(campNames[i]);
            }

            InHouseAdController.Instance.loadAdDataNames(inHouseAdsNames);
        }
    }

    private void setOtherGamesLinks() {
        if (more_games_android != string.Empty && more_games_android != "-") {
            GlobalURLs.OTHER_GAMES_LINK_GP = more_games_android;
            PrefsKeysBackend.setAndroidMoreGamesLink(more_games_android);
        }

        if (more_games_ios != string.Empty && more_games_ios != "-") {
            GlobalURLs.OTHER_GAMES_LINK = more_games_ios;
            PrefsKeysBackend.setIOSMoreGamesLink(more_games_ios);
        }
    }

    private void readGlobalSettings() {
        ConfigData.GEM_PROBABILITY_MULTIPLIER = getPropertyIfKeyExistsAndCache("global_GEM_PROBABILITY_MULTIPLIER", ConfigData.GEM_PROBABILITY_MULTIPLIER);
        ConfigData.GOLD_PROBABILITY_MULTIPLIER = getPropertyIfKeyExistsAndCache("global_GOLD_PROBABILITY_MULTIPLIER", ConfigData.GOLD_PROBABILITY_MULTIPLIER);
        ConfigData.MULTIPLAYER_ENABLED = getPropertyIfKeyExistsAndCache("global_MULTIPLAYER_ENABLED", "global_MULTIPLAYER_ENABLED_" + platformName + "_" + app_version, ConfigData.MULTIPLAYER_ENABLED);
        ConfigData.USE_CLOUD_LOGIN = getPropertyIfKeyExistsAndCache("global_USE_CLOUD_LOGIN", "global_USE_CLOUD_LOGIN_" + platformName + "_" + app_version, ConfigData.USE_CLOUD_LOGIN);
        ConfigData.GLOBAL_POINTS_MULTIPLIER = getPropertyIfKeyExistsAndCache("global_GLOBAL_POINTS_MULTIPLIER", ConfigData.GLOBAL_POINTS_MULTIPLIER);
        ConfigData.LOCAL_NOTIFICATION_ENABLED = getPropertyIfKeyExistsAndCache("global_LOCAL_NOTIFICATION_ENABLED", ConfigData.LOCAL_NOTIFICATION_ENABLED);
        ConfigData.SKIP_CUSTOMIZATION_FIRST_LAUNCH = getPropertyIfKeyExistsAndCache("global_SKIP_CUSTOMIZATION_FIRST_LAUNCH", ConfigData.SKIP_CUSTOMIZATION_FIRST_LAUNCH);
        ConfigData.MAX_GEMS_FOR_STARS = getPropertyIfKeyExistsAndCache("global_MAX_GEMS_FOR_STARS", ConfigData.MAX_GEMS_FOR_STARS);
    }

    private void readAdSettings() {
        AdSettings.threshold_start_first_inter_IOS = getPropertyIfKeyExistsAndCache("ads_threshold_start_first_inter_IOS", AdSettings.threshold_start_first_inter_IOS);
        AdSettings.threshold_start_next_inter_IOS = getPropertyIfKeyExistsAndCache("ads_threshold_start_next_inter_IOS", AdSettings.threshold_start_next_inter_IOS);
        AdSettings.threshold_normal_inter_IOS = getPropertyIfKeyExistsAndCache("ads_threshold_normal_inter_IOS", AdSettings.threshold_normal_inter_IOS);

        AdSettings.threshold_start_first_video_IOS = getPropertyIfKeyExistsAndCache("ads_threshold_start_first_video_IOS", AdSettings.threshold_start_first_video_IOS);
        AdSettings.threshold_start_next_video_IOS = getPropertyIfKeyExistsAndCache("ads_threshold_start_next_video_IOS", AdSettings.threshold_start_next_video_IOS);
        AdSettings.threshold_normal_video_IOS = getPropertyIfKeyExistsAndCache("ads_threshold_normal_video_IOS", AdSettings.threshold_normal_video_IOS);



        AdSettings.threshold_start_first_inter_android = getPropertyIfKeyExistsAndCache("ads_threshold_start_first_inter_android", AdSettings.threshold_start_first_inter_android);
        AdSettings.threshold_start_next_inter_android = getPropertyIfKeyExistsAndCache("ads_threshold_start_next_inter_android", AdSettings.threshold_start_next_inter_android);
        AdSettings.threshold_normal_inter_android = getPropertyIfKeyExistsAndCache("ads_threshold_normal_inter_android", AdSettings.threshold_normal_inter_android);

        AdSettings.threshold_start_first_video_android = getPropertyIfKeyExistsAndCache("ads_threshold_start_first_video_android", AdSettings.threshold_start_first_video_android);
        AdSettings.threshold_start_next_video_android = getPropertyIfKeyExistsAndCache("ads_threshold_start_next_video_android", AdSettings.threshold_start_next_video_android);
        AdSettings.threshold_normal_video_android = getPropertyIfKeyExistsAndCache("ads_threshold_normal_video_android", AdSettings.threshold_normal_video_android);

        AdSettings.hard_admob_ads = getPropertyIfKeyExists("ads_hard_admob_ads", AdSettings.hard_admob_ads);
        AdSettings.min_level_count = getPropertyIfKeyExists("ads_min_level_count", AdSettings.min_level_count);
        AdSettings.min_gameplay_time = getPropertyIfKeyExists("ads_min_gameplay_time", AdSettings.min_gameplay_time);
    }

    public void readAnalyticsSettings() {
        AnalyticsSettings.REPORTING_ENABLED = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORTING_ENABLED", AnalyticsSettings.REPORTING_ENABLED);

        AnalyticsSettings.REPORT_BRAINCLOUD = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_BRAINCLOUD", AnalyticsSettings.REPORT_BRAINCLOUD);

        AnalyticsSettings.REPORT_STARS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_STARS", AnalyticsSettings.REPORT_STARS);
        AnalyticsSettings.REPORT_SCENES = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_SCENES", AnalyticsSettings.REPORT_SCENES);
        AnalyticsSettings.REPORT_SOCIAL = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_SOCIAL", AnalyticsSettings.REPORT_SOCIAL);
        AnalyticsSettings.REPORT_GAMEFLOW = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_GAMEFLOW", AnalyticsSettings.REPORT_GAMEFLOW);
        AnalyticsSettings.REPORT_BUNDLE = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_BUNDLE", AnalyticsSettings.REPORT_BUNDLE);
        AnalyticsSettings.REPORT_SCORE = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_SCORE", AnalyticsSettings.REPORT_SCORE);

        AnalyticsSettings.REPORT_INAPPS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_INAPPS", AnalyticsSettings.REPORT_INAPPS);
        AnalyticsSettings.REPORT_BUY = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_BUY", AnalyticsSettings.REPORT_BUY);

        AnalyticsSettings.REPORT_INTERACTIONS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_INTERACTIONS", AnalyticsSettings.REPORT_INTERACTIONS);
        AnalyticsSettings.REPORT_ADS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_ADS", AnalyticsSettings.REPORT_ADS);

        AnalyticsSettings.REPORT_TIME_MILESTONE = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_TIME_MILESTONE", AnalyticsSettings.REPORT_TIME_MILESTONE);

        AnalyticsSettings.REPORT_RATER = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_RATER", AnalyticsSettings.REPORT_RATER);
        AnalyticsSettings.REPORT_PHOTON = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_PHOTON", AnalyticsSettings.REPORT_PHOTON);
        AnalyticsSettings.REPORT_MULTIPLAYER = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_MULTIPLAYER", AnalyticsSettings.REPORT_MULTIPLAYER);

        AnalyticsSettings.REPORT_VERIFIED_INAPPS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_VERIFIED_INAPPS", AnalyticsSettings.REPORT_VERIFIED_INAPPS);

        AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_MULTIPLAYER_REGIONS", AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS);
        AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_MULTIPLAYER_DETAILS", AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS);
        AnalyticsSettings.REPORT_MULTIPLAYER_LEVELS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_MULTIPLAYER_LEVELS", AnalyticsSettings.REPORT_MULTIPLAYER_LEVELS);
        AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_MULTIPLAYER_ERROS", AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS);

        AnalyticsSettings.REPORT_BRAINCLOUD_NEXT_ATTEMPTS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_BRAINCLOUD_NEXT_ATTEMPTS", AnalyticsSettings.REPORT_BRAINCLOUD_NEXT_ATTEMPTS);
        AnalyticsSettings.REPORT_BRAINCLOUD_ERRORS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_BRAINCLOUD_ERRORS", AnalyticsSettings.REPORT_BRAINCLOUD_ERRORS);

        AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_UPGRADE_AND_NIGHTMODE", AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE);
        AnalyticsSettings.REPORT_FIRST_OFFER = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_FIRST_OFFER", AnalyticsSettings.REPORT_FIRST_OFFER);

        AnalyticsSettings.REPORT_ACHIEVEMENTS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_ACHIEVEMENTS", AnalyticsSettings.REPORT_ACHIEVEMENTS);

        AnalyticsSettings.REPORT_RESOURCES_PARTIAL = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_RESOURCES_PARTIAL", AnalyticsSettings.REPORT_RESOURCES_PARTIAL);
        AnalyticsSettings.REPORT_RESOURCES_GAMEPLAY = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_RESOURCES_GAMEPLAY", AnalyticsSettings.REPORT_RESOURCES_GAMEPLAY);

        AnalyticsSettings.REPORT_MISSIONS = getPropertyIfKeyExistsAndCache("ANALYTICS_REPORT_MISSIONS", AnalyticsSettings.REPORT_MISSIONS);
    }

    public void readRaterSettings() {
        RaterController.requiredLevelLoadsFirstTime = getPropertyIfKeyExistsAndCache("rater_requiredLevelLoadsFirstTime", RaterController.requiredLevelLoadsFirstTime);
        RaterController.requiredLevelLoadsNextTime = getPropertyIfKeyExistsAndCache("rater_requiredLevelLoadsNextTime", RaterController.requiredLevelLoadsNextTime);
        RaterController.maxAskCount = getPropertyIfKeyExistsAndCache("rater_maxAskCount", RaterController.maxAskCount);
        RaterController.recordRequired = getPropertyIfKeyExistsAndCache("rater_recordRequired", RaterController.recordRequired);
        RaterController.starsRequired = getPropertyIfKeyExistsAndCache("rater_starsRequired", RaterController.starsRequired);
        RaterController.showRaterInMenu = getPropertyIfKeyExistsAndCache("rater_showRaterInMenu", RaterController.showRaterInMenu);
        RaterController.requiredMultiRoundsFirstTime = getPropertyIfKeyExistsAndCache("rater_requiredMultiRoundsFirstTime", RaterController.requiredMultiRoundsFirstTime);
        RaterController.requiredMultiWinsFirstTime = getPropertyIfKeyExistsAndCache("rater_requiredMultiWinsFirstTime", RaterController.requiredMultiWinsFirstTime);
        RaterController.requiredMultiRoundsNextTime = getPropertyIfKeyExistsAndCache("rater_requiredMultiRoundsNextTime", RaterController.requiredMultiRoundsNextTime);
        RaterController.requiredMultiWinsNextTime = getPropertyIfKeyExistsAndCache("rater_requiredMultiWinsNextTime", RaterController.requiredMultiWinsNextTime);
    }

    public void readMultiplayerSettings() {
        MultiplayerConfigData.SendRate = getPropertyIfKeyExistsAndCache("multiplayer_sendRate", MultiplayerConfigData.SendRate);
        MultiplayerConfigData.versionsForceingUpdate = getPropertyIfKeyExistsAndCache("multiplayer_versionsForceingUpdate", MultiplayerConfigData.versionsForceingUpdate);

        MultiplayerConfigData.autokickForPing = getPropertyIfKeyExistsAndCache("multiplayer_autokickForPing", MultiplayerConfigData.autokickForPing);
        MultiplayerConfigData.MinPingToKick = getPropertyIfKeyExistsAndCache("multiplayer_minPingToKick", MultiplayerConfigData.MinPingToKick);
        MultiplayerConfigData.MinPingAvgFactor = getPropertyIfKeyExistsAndCache("multiplayer_minPingAvgFactor", MultiplayerConfigData.MinPingAvgFactor);
        MultiplayerConfigData.MinTimeToKick = getPropertyIfKeyExistsAndCache("multiplayer_minTimeToKick", MultiplayerConfigData.MinTimeToKick);

        MultiplayerGameRewards.goldPerPlayer = getPropertyIfKeyExistsAndCache("multiplayer_goldPerPlayer", MultiplayerGameRewards.goldPerPlayer);
        MultiplayerGameRewards.goldPerGem = getPropertyIfKeyExistsAndCache("multiplayer_goldPerGem", MultiplayerGameRewards.goldPerGem);
        MultiplayerGameRewards.gemsProbability = getPropertyIfKeyExistsAndCache("multiplayer_gemsProbability", MultiplayerGameRewards.gemsProbability);
        MultiplayerGameRewards.minPlayersForGems = getPropertyIfKeyExistsAndCache("multiplayer_minPlayersForGems", MultiplayerGameRewards.minPlayersForGems);

        MatchmakingConfigData.tier1enabled = getPropertyIfKeyExistsAndCache("multiplayer_tier1enabled", MatchmakingConfigData.tier1enabled);
        MatchmakingConfigData.tier3enabled = getPropertyIfKeyExistsAndCache("multiplayer_tier3enabled", MatchmakingConfigData.tier3enabled);

        MatchmakingConfigData.maxGamesWonTier1A = getPropertyIfKeyExistsAndCache("multiplayer_maxGamesWonTier1A", MatchmakingConfigData.maxGamesWonTier1A);
        MatchmakingConfigData.maxCharacterPowerTier1A = getPropertyIfKeyExistsAndCache("multiplayer_maxCharacterPowerTier1A", MatchmakingConfigData.maxCharacterPowerTier1A);
        MatchmakingConfigData.maxGamesWonTier1B = getPropertyIfKeyExistsAndCache("multiplayer_maxGamesWonTier1B", MatchmakingConfigData.maxGamesWonTier1B);
        MatchmakingConfigData.maxCharacterPowerTier1B = getPropertyIfKeyExistsAndCache("multiplayer_maxCharacterPowerTier1B", MatchmakingConfigData.maxCharacterPowerTier1B);
        MatchmakingConfigData.minCharacterPowerTier3 = getPropertyIfKeyExistsAndCache("multiplayer_minCharacterPowerTier3", MatchmakingConfigData.minCharacterPowerTier3);

        MultiplayerConfigData.privateGamesEnabled = getPropertyIfKeyExistsAndCache("multiplayer_privateGamesEnabled", MultiplayerConfigData.privateGamesEnabled);
        MultiplayerConfigData.freePlayEnabled = getPropertyIfKeyExistsAndCache("multiplayer_freePlayEnabled", MultiplayerConfigData.freePlayEnabled);
        MultiplayerConfigData.customGamesEnabled = getPropertyIfKeyExistsAndCache("multiplayer_customGamesEnabled", MultiplayerConfigData.customGamesEnabled);
        
        MultiplayerConfigData.modifyRegions = getPropertyIfKeyExistsAndCache("multiplayer_modifyRegions", MultiplayerConfigData.modifyRegions);
        if (MultiplayerConfigData.modifyRegions) {
            NetworkRegionManager.SetAvailableRegions(getPropertyIfKeyExistsAndCache("multiplayer_regionFlag", NetworkRegionManager.GetAvailableRegions()));
        }

        

        MultiplayerConfigData.CanConnectToLockedLevels = getPropertyIfKeyExistsAndCache("multiplayer_canConnectToLockedLevels", MultiplayerConfigData.CanConnectToLockedLevels);
        MultiplayerConfigData.RoundTime = getPropertyIfKeyExistsAndCache("multiplayer_roundTime", MultiplayerConfigData.RoundTime);
        MultiplayerConfigData.idleTimeToKick = getPropertyIfKeyExistsAndCache("multiplayer_idleTimeToKick", MultiplayerConfigData.idleTimeToKick);

        MultiplayerConfigData.copyOtherPlayersToInstantMask = getPropertyIfKeyExistsAndCache("multiplayer_copyOtherPlayersToInstantMask", MultiplayerConfigData.copyOtherPlayersToInstantMask);

        readRegionSettings("eu");
        readRegionSettings("us");
        readRegionSettings("jp");
        readRegionSettings("au");
        readRegionSettings("asia");
    }

    public void readRegionSettings(string region) {
        MultiplayerConfigData.SetCanConnectToLockedLevels(region, getPropertyIfKeyExists("multiplayer_canConnectToLockedLevels_"+region, MultiplayerConfigData.GetCanConnectToLockedLevels(region)));
        MatchmakingConfigData.SetTier1Enabled(region, getPropertyIfKeyExists("multiplayer_tier1enabled_" + region, MatchmakingConfigData.GetTier1Enabled(region)));
        MatchmakingConfigData.SetTier3Enabled(region, getPropertyIfKeyExists("multiplayer_tier3enabled_" + region, MatchmakingConfigData.GetTier3Enabled(region)));
        MultiplayerConfigData.SetCustomGamesEnabled(region, getPropertyIfKeyExists("multiplayer_customGamesEnabled_" + region, MultiplayerConfigData.GetCustomGamesEnabled(region)));
        MultiplayerConfigData.SetFreePlayEnabled(region, getPropertyIfKeyExists("multiplayer_freePlayEnabled_" + region, MultiplayerConfigData.GetFreePlayEnabled(region)));
        MultiplayerConfigData.SetPrivateGamesEnabled(region, getPropertyIfKeyExists("multiplayer_privateGamesEnabled_" + region, MultiplayerConfigData.GetPrivateGamesEnabled(region)));
    }

    public void readLevelSettings(LevelParams level) {
        string prefs_prefix = BraincloudPrefsManager.getPrefsPrefixForLevel(level);
        int index = Levels.Instance.getLevelIndex(level);
        if (index < 0 || index > Levels.Instance.levels.Count) {
            return;
        }
        Levels.Instance.levels[index].pointMultiplier = getPropertyIfKeyExistsAndCache(prefs_prefix + "pointMultiplier", Levels.Instance.levels[index].pointMultiplier);

        Levels.Instance.levels[index].pointsForOneGold = getPropertyIfKeyExistsAndCache(prefs_prefix + "pointsForOneGold", Levels.Instance.levels[index].pointsForOneGold);

        Levels.Instance.levels[index].gemsOneStar = getPropertyIfKeyExistsAndCache(prefs_prefix + "gemsOneStar", Levels.Instance.levels[index].gemsOneStar);
        Levels.Instance.levels[index].gemsTwoStar = getPropertyIfKeyExistsAndCache(prefs_prefix + "gemsTwoStar", Levels.Instance.levels[index].gemsTwoStar);
        Levels.Instance.levels[index].gemsThreeStar = getPropertyIfKeyExistsAndCache(prefs_prefix + "gemsThreeStar", Levels.Instance.levels[index].gemsThreeStar);

        Levels.Instance.levels[index].pointsOneStar = getPropertyIfKeyExistsAndCache(prefs_prefix + "pointsOneStar", Levels.Instance.levels[index].pointsOneStar);
        Levels.Instance.levels[index].pointsTwoStar = getPropertyIfKeyExistsAndCache(prefs_prefix + "pointsTwoStar", Levels.Instance.levels[index].pointsTwoStar);
        Levels.Instance.levels[index].pointsThreeStar = getPropertyIfKeyExistsAndCache(prefs_prefix + "pointsThreeStar", Levels.Instance.levels[index].pointsThreeStar);

        Levels.Instance.levels[index].gold = getPropertyIfKeyExistsAndCache(prefs_prefix + "gold", Levels.Instance.levels[index].gold);
        Levels.Instance.levels[index].gems = getPropertyIfKeyExistsAndCache(prefs_prefix + "gems", Levels.Instance.levels[index].gems);

        Levels.Instance.levels[index].displayName = getPropertyIfKeyExistsAndCache(prefs_prefix + "displayName", Levels.Instance.levels[index].displayName);

        Levels.Instance.levels[index].multiplayerParams.availableInMultiplayer = getPropertyIfKeyExistsAndCache(prefs_prefix + "availableInMultiplayer", Levels.Instance.levels[index].multiplayerParams.availableInMultiplayer);
        Levels.Instance.levels[index].multiplayerParams.randomRoomProbability = getPropertyIfKeyExistsAndCache(prefs_prefix + "randomRoomProbability", Levels.Instance.levels[index].multiplayerParams.randomRoomProbability);

        Levels.Instance.levels[index].multiplayerParams.pointRewardForHit = getPropertyIfKeyExistsAndCache(prefs_prefix + "pointRewardForHit", Levels.Instance.levels[index].multiplayerParams.pointRewardForHit);
        Levels.Instance.levels[index].multiplayerParams.pointsRequiredToGetReward = getPropertyIfKeyExistsAndCache(prefs_prefix + "pointsRequiredToGetReward", Levels.Instance.levels[index].multiplayerParams.pointsRequiredToGetReward);
        Levels.Instance.levels[index].multiplayerParams.MaxRoomSize = getPropertyIfKeyExistsAndCache(prefs_prefix + "maxRoomSize", Levels.Instance.levels[index].multiplayerParams.maxRoomSize);

    }

    private void readLevelsSettingsIfPossible() {
        if (Levels.Instance == null || Levels.Instance.levels == null || Levels.Instance.levels.Count < 1) {
            return;
        }

        int count = Levels.Instance.levels.Count;

        for (int i = 0; i < count; i++) {
            BraincloudPrefsManager.readLevelDataFromPrefs(Levels.Instance.levels[i].levelParams);
            readLevelSettings(Levels.Instance.levels[i].levelParams);
        }
    }

    private void PropertiesFailure_Callback(int status, int reasonCode, string responseData, object cbObject) {
        StaticHelpers.Log("propertiess FAILURE");
        BrainCloudAnalytics.reportReadPropertiesError(status, reasonCode);

        Debug.LogError(responseData);
        if (Application.loadedLevelName == SceneManager.backendConnector) {
            BrainCloudConnect.Instance.loadNextSceneAfterConnector();
        }
    }

    public void readCharacterData(int index) {
        CharacterData character = MainCharacters.Instance.characters[index];
        string prefs_prefix = "character";
        prefs_prefix += character.prefsParams.number.ToString();
        prefs_prefix += "_";

        character.Gold = getPropertyIfKeyExistsAndCache(prefs_prefix + "gold", character.gold);
        character.Gems = getPropertyIfKeyExistsAndCache(prefs_prefix + "gems", character.gems);

        character.Mass = getPropertyIfKeyExistsAndCache(prefs_prefix + "mass", character.mass);

        character.stats._RUN_SPEED = getPropertyIfKeyExistsAndCache(prefs_prefix + "RUN_SPEED", character.stats.RUN_SPEED);
        character.stats._ACCELERATION = getPropertyIfKeyExistsAndCache(prefs_prefix + "ACCELERATION", character.stats.ACCELERATION);
        character.stats._JUMP_SPEED = getPropertyIfKeyExistsAndCache(prefs_prefix + "JUMP_SPEED", character.stats.JUMP_SPEED);
        character.stats._ROTATE_SPEED = getPropertyIfKeyExistsAndCache(prefs_prefix + "ROTATE_SPEED", character.stats.ROTATE_SPEED);

        character.attackStats.Range = getPropertyIfKeyExistsAndCache(prefs_prefix + "range", character.attackStats.range);

        character.attackStats.Force = getPropertyIfKeyExistsAndCache(prefs_prefix + "force", character.attackStats.force);

        character.attackStats.AttackSphereRadius = getPropertyIfKeyExistsAndCache(prefs_prefix + "attackSphereRadius", character.attackStats.attackSphereRadius);

        character.attackStats.PlayAttackSound = getPropertyIfKeyExistsAndCache(prefs_prefix + "playAttackSound", character.attackStats.playAttackSound);

        MainCharacters.Instance.characters[index] = character;
    }

    public void readAllCharactersData() {
        int count = MainCharacters.Instance.characters.Count;
        for (int i = 0; i < count; i++) {
            readCharacterData(i);
        }
    }

    private void readAppliedAbTests() {
        string abIDs = getPropertyIfKeyExists("ABtest_AppliedIDS_" + platformName, string.Empty);
        string[] parts = abIDs.Split(',');

        List<string[]> appliedTests = new List<string[]>();

        for (int i = 0; i < parts.Length; i++) {
            string variant = getPropertyIfKeyExists("ABtest_" + parts[i] + "_appliedVariant", "NONE");
            if (variant != "NONE") {
                string[] newAppliedTest = new string[2];
                newAppliedTest[0] = parts[i];
                newAppliedTest[1] = variant;
                appliedTests.Add(newAppliedTest);
            }
        }

        ABTestSettings.setAppliedTests(appliedTests);
    }

    private void readMultipleABtests()
    {
        readAppliedAbTests();

        string abIDs = getPropertyIfKeyExists("ABtest_IDS_" + platformName , string.Empty);
        List<ABTest> tests = new List<ABTest>();

        string[] parts = abIDs.Split(',');
        for(int i=0;i<parts.Length;i++)
        {
            ABTest newTest = readAbTest(parts[i]);
            if (newTest.id != "EMPTY_TEST" && !tests.Contains(newTest))
            {
                tests.Add(newTest);
            }
        }

        ABTestSettings.applyMultipleABTests(tests);
    }

    private ABTest readAbTest(string id) {
        ABTest newTest = new ABTest();
        if (id != string.Empty && id!="-" && id != "NONE") {

            bool isActive = getPropertyIfKeyExists("ABtest_" + id + "_isActive", false);
            bool isActiveForNew = getPropertyIfKeyExists("ABtest_" + id + "_isActiveForNew", false);
            int dimensionIndex = getPropertyIfKeyExists("ABtest_" + id + "_dimensionIndex", -1);
            string variantNames = getPropertyIfKeyExists("ABtest_" + id + "_variantNames", string.Empty);
            int minVersion = -1;
            minVersion = getPropertyIfKeyExists("ABtest_" + id + "_minVersion_" + platformName, minVersion);
            int currentVersion = PrefsKeysMain.getCurrentVersion(1000);

            if (currentVersion < minVersion) {
                isActive = false;
            }
            minVersion = getPropertyIfKeyExists("ABtest_" + id + "_minFirstVersion_" + platformName, -1);
            if (PrefsKeysMain.getFirstVersion() < minVersion) {
                isActive = false;
            }
            int maxVersion = 999999;
            maxVersion = getPropertyIfKeyExists("ABtest_" + id + "_maxVersion_" + platformName, maxVersion);
            if (currentVersion > maxVersion) {
                isActive = false;
            }
            maxVersion = getPropertyIfKeyExists("ABtest_" + id + "_maxFirstVersion_" + platformName, 999999);
            if (PrefsKeysMain.getFirstVersion() > maxVersion) {
                isActive = false;
            }

            string[] abVariantsStr = variantNames.Split(',');
            string pickedVariant = "inactive";
            List<ABVariant> abVariants = new List<ABVariant>();
            if (abVariantsStr.Length > 0) {
                for (int i = 0; i < abVariantsStr.Length; i++) {
                    float variantWeight = getPropertyIfKeyExists("ABtest_" + id + "_" + abVariantsStr[i] + "_weight", 1.0f);
                    if (abVariantsStr[i] != string.Empty) {
                        abVariants.Add(new ABVariant(abVariantsStr[i], variantWeight));
                        Debug.Log("<color='red'>abVariant:</color> " + abVariantsStr[i] + "weight : "+variantWeight);
                    }
                }
                if (abVariants.Count > 0) {
                    pickedVariant = ABTestSettings.pickVariant(abVariants);
                    Debug.Log("<color='red'>abVariants.Count:</color> " + abVariants.Count+" VARIANT : "+pickedVariant);
                    newTest.id = id;
                    newTest.dimension = dimensionIndex;
                    newTest.variant = pickedVariant;
                    newTest.isActive = isActive;
                    newTest.isActiveForNew = isActiveForNew;
                }
            }
        }
        return newTest;
    }

    

    public void readInappValues() {
        InAppValues.InApp_1_Gems = getPropertyIfKeyExistsAndCache("InApp_1_Gems", "InApp_1_Gems" + "_" + platformName, InAppValues.InApp_1_Gems);
        InAppValues.InApp_1_Gold = getPropertyIfKeyExistsAndCache("InApp_1_Gold", "InApp_1_Gold" + "_" + platformName, InAppValues.InApp_1_Gold);

        InAppValues.InApp_2_Gems = getPropertyIfKeyExistsAndCache("InApp_2_Gems", "InApp_2_Gems" + "_" + platformName, InAppValues.InApp_2_Gems);
        InAppValues.InApp_2_Gold = getPropertyIfKeyExistsAndCache("InApp_2_Gold", "InApp_2_Gold" + "_" + platformName, InAppValues.InApp_2_Gold);

        InAppValues.InApp_3_Gems = getPropertyIfKeyExistsAndCache("InApp_3_Gems", "InApp_3_Gems" + "_" + platformName, InAppValues.InApp_3_Gems);
        InAppValues.InApp_3_Gold = getPropertyIfKeyExistsAndCache("InApp_3_Gold", "InApp_3_Gold" + "_" + platformName, InAppValues.InApp_3_Gold);

        InAppValues.InApp_4_Gems = getPropertyIfKeyExistsAndCache("InApp_4_Gems", "InApp_4_Gems" + "_" + platformName, InAppValues.InApp_4_Gems);
        InAppValues.InApp_4_Gold = getPropertyIfKeyExistsAndCache("InApp_4_Gold", "InApp_4_Gold" + "_" + platformName, InAppValues.InApp_4_Gold);

        InAppValues.InApp_5_Gems = getPropertyIfKeyExistsAndCache("InApp_5_Gems", "InApp_5_Gems" + "_" + platformName, InAppValues.InApp_5_Gems);
        InAppValues.InApp_5_Gold = getPropertyIfKeyExistsAndCache("InApp_5_Gold", "InApp_5_Gold" + "_" + platformName, InAppValues.InApp_5_Gold);

        InAppValues.InApp_6_Gems = getPropertyIfKeyExistsAndCache("InApp_6_Gems", "InApp_6_Gems" + "_" + platformName, InAppValues.InApp_6_Gems);
        InAppValues.InApp_6_Gold = getPropertyIfKeyExistsAndCache("InApp_6_Gold", "InApp_6_Gold" + "_" + platformName, InAppValues.InApp_6_Gold);

        InAppValues.InApp_7_Gems = getPropertyIfKeyExistsAndCache("InApp_7_Gems", "InApp_7_Gems" + "_" + platformName, InAppValues.InApp_7_Gems);
        InAppValues.InApp_7_Gold = getPropertyIfKeyExistsAndCache("InApp_7_Gold", "InApp_7_Gold" + "_" + platformName, InAppValues.InApp_7_Gold);
    }

    public void readInappVerification() {
        VerifiedPurchaseConfigData.IAP_VERIFICATION_ENABLED = getPropertyIfKeyExistsAndCache("INAPPVERIVICATION_IAP_VERIFICATION_ENABLED", VerifiedPurchaseConfigData.IAP_VERIFICATION_ENABLED);
        VerifiedPurchaseConfigData.NO_RESPONSE_TIMEOUT = getPropertyIfKeyExistsAndCache("INAPPVERIVICATION_NO_RESPONSE_TIMEOUT", VerifiedPurchaseConfigData.NO_RESPONSE_TIMEOUT);
        VerifiedPurchaseConfigData.FRAUD_ADD_RESOURCES = getPropertyIfKeyExistsAndCache("INAPPVERIVICATION_FRAUD_ADD_RESOURCES", VerifiedPurchaseConfigData.FRAUD_ADD_RESOURCES);
        VerifiedPurchaseConfigData.FRAUD_MARK_AS_HACKER = getPropertyIfKeyExistsAndCache("INAPPVERIVICATION_FRAUD_MARK_AS_HACKER", VerifiedPurchaseConfigData.FRAUD_MARK_AS_HACKER);
        VerifiedPurchaseConfigData.BC_ERROR_ADD_RESOURCES = getPropertyIfKeyExistsAndCache("INAPPVERIVICATION_BC_ERROR_ADD_RESOURCES", VerifiedPurchaseConfigData.BC_ERROR_ADD_RESOURCES);
        VerifiedPurchaseConfigData.TREAT_ALL_UNKNOWN_ERRORS_AS_FRAUD = getPropertyIfKeyExistsAndCache("INAPPVERIVICATION_TREAT_ALL_UNKNOWN_ERRORS_AS_FRAUD", VerifiedPurchaseConfigData.TREAT_ALL_UNKNOWN_ERRORS_AS_FRAUD);
        VerifiedPurchaseConfigData.TREAT_TIMEOUT_AS_FRAUD = getPropertyIfKeyExistsAndCache("INAPPVERIVICATION_TREAT_TIMEOUT_AS_FRAUD", VerifiedPurchaseConfigData.TREAT_TIMEOUT_AS_FRAUD);
        VerifiedPurchaseConfigData.RETRY_AUTHENTICATE_TIMEOUT = getPropertyIfKeyExistsAndCache("INAPPVERIVICATION_RETRY_AUTHENTICATE_TIMEOUT", VerifiedPurchaseConfigData.RETRY_AUTHENTICATE_TIMEOUT);
        VerifiedPurchaseConfigData.MAX_VERIFICATION_RETRY_ATTEMPTS = getPropertyIfKeyExistsAndCache("INAPPVERIVICATION_MAX_VERIFICATION_RETRY_ATTEMPTS", VerifiedPurchaseConfigData.MAX_VERIFICATION_RETRY_ATTEMPTS);
    }

    public void readFirstInappOffer() {
        FirstInapBackendConfig.showSpecialOffer = getPropertyIfKeyExistsAndCache("FirstOffer_showSpecialOffer", FirstInapBackendConfig.showSpecialOffer);
        FirstInapBackendConfig.minTimePlayed = getPropertyIfKeyExistsAndCache("FirstOffer_minTimePlayed", FirstInapBackendConfig.minTimePlayed);
        FirstInappOfferConfig.minTimePlayed = FirstInapBackendConfig.minTimePlayed;
        FirstInapBackendConfig.excludedScenes = getPropertyIfKeyExistsAndCache("FirstOffer_excludedScenes", FirstInapBackendConfig.excludedScenes);
        FirstInappOfferConfig.excludedScenes = FirstInapBackendConfig.excludedScenes;

        FirstInapBackendConfig.firstTextureNameBase = getPropertyIfKeyExistsAndCache("FirstOffer_firstTextureNameBase", FirstInapBackendConfig.firstTextureNameBase);
        FirstInapBackendConfig.nextTextureNameBase = getPropertyIfKeyExistsAndCache("FirstOffer_nextTextureNameBase", FirstInapBackendConfig.nextTextureNameBase);

        FirstInapBackendConfig.firstGems = getPropertyIfKeyExistsAndCache("FirstOffer_firstGems", FirstInapBackendConfig.firstGems);
        FirstInapBackendConfig.nextGems = getPropertyIfKeyExistsAndCache("FirstOffer_nextGems", FirstInapBackendConfig.nextGems);
        FirstInapBackendConfig.firstGold = getPropertyIfKeyExistsAndCache("FirstOffer_firstGold", FirstInapBackendConfig.firstGold);
        FirstInapBackendConfig.nextGold = getPropertyIfKeyExistsAndCache("FirstOffer_nextGold", FirstInapBackendConfig.nextGold);
        FirstInapBackendConfig.firstAddStuff = getPropertyIfKeyExistsAndCache("FirstOffer_firstAddStuff", FirstInapBackendConfig.firstAddStuff);
        FirstInapBackendConfig.nextAddStuff = getPropertyIfKeyExistsAndCache("FirstOffer_nextAddStuff", FirstInapBackendConfig.nextAddStuff);

        FirstInapBackendConfig.firstStuffType = getPropertyIfKeyExistsAndCache("FirstOffer_firstStuffType", FirstInapBackendConfig.firstStuffType);

        FirstInapBackendConfig.nextStuffType = getPropertyIfKeyExistsAndCache("FirstOffer_nextStuffType", FirstInapBackendConfig.nextStuffType);
        FirstInapBackendConfig.firstStuffIndex = getPropertyIfKeyExistsAndCache("FirstOffer_firstStuffIndex", FirstInapBackendConfig.firstStuffIndex);
        FirstInapBackendConfig.nextStuffIndex = getPropertyIfKeyExistsAndCache("FirstOffer_nextStuffIndex", FirstInapBackendConfig.nextStuffIndex);

        if (FirstInapBackendConfig.showSpecialOffer) {
            FirstInappBackendManager.Instance.LocateOrDownloadTexturesForOffer();
        } else {
            FirstInappOfferConfig.showSpecialOffer = false;
        }
    }

    public void readDailyBonusSettings() {
        DailyBonusConfig.DAILY_BONUS_ENABLED = getPropertyIfKeyExistsAndCache("DAILY_BONUS_ENABLED", DailyBonusConfig.DAILY_BONUS_ENABLED);
        DailyBonusConfig.BASE_GEMS_REWARD = getPropertyIfKeyExistsAndCache("BASE_GEMS_REWARD", DailyBonusConfig.BASE_GEMS_REWARD);
        DailyBonusConfig.BASE_GOLD_REWARD = getPropertyIfKeyExistsAndCache("BASE_GOLD_REWARD", DailyBonusConfig.BASE_GOLD_REWARD);
        DailyBonusConfig.GOLD_PER_DAY = getPropertyIfKeyExistsAndCache("GOLD_PER_DAY", DailyBonusConfig.GOLD_PER_DAY);
    }

    public void readMissionSettings() {
        MissionConfigData.MISSIONS_ENABLED = getPropertyIfKeyExistsAndCache("Missions_MISSIONS_ENABLED", MissionConfigData.MISSIONS_ENABLED);
        MissionConfigData.missionRewardMultiplier = getPropertyIfKeyExistsAndCache("Missions_missionRewardMultiplier", MissionConfigData.missionRewardMultiplier);
        MissionConfigData.minGameplayTimeRequiredToActivateMissions = getPropertyIfKeyExistsAndCache("Missions_minGameplayTimeRequiredToActivateMissions", MissionConfigData.minGameplayTimeRequiredToActivateMissions);
    }

    public class Stat {
        public Stat(string aName, int aValue) { m_statName = aName; m_statValue = aValue; }
        public string m_statName { get; set; }
        public int m_statValue { get; set; }
    }

}
