/*
 * Turns game events into analytics reports and sends them to Google Analytics as event and
 * transaction hits, to Unity Analytics as custom events, and to the UnityAnalyticsController and
 * GameAnalyticsController wrappers. Most report methods first check global switches in
 * AnalyticsSettings and per-category consent flags in PrefsKeysAnalytics, then read player totals
 * from the PrefsKeys classes and send one or more hits. First-occurrence reports rely on
 * persistent counters: a method adds to a counter through PrefsKeysAnalytics.addEventsReported and
 * sends a ...First hit only when the returned count equals the amount just added, while ...Total
 * hits go out on every call. All Google Analytics event traffic goes through
 * SendEventHitToGoogleAnalytics, which applies the master switch and attaches active A/B test
 * dimensions.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Static facade with no per-instance state: its fields are string tags plus one numeric cap, and
/// each method reads whatever it needs from the preference classes at call time.
/// </summary>
public class AnalyticsController {


#region [ Common ]

    /// <summary>
    /// Categories for score hits: score_tag for ordinary results and highscore_tag for new records;
    /// record_tag_action becomes the label of record hits in reportScore.
    /// </summary>
    private const string score_tag = "score";
    private const string highscore_tag = "highScore";
    private const string score_tag_action = "timeChallengeScore";
    private const string record_tag_action = "timeChallengeRecord";
#endregion

#region [ Stars ]

    /// <summary>
    /// Categories for first-time star hits, one per star count from 1 to 3; reportStarsAchieved
    /// picks one by starsCount and always pairs it with stars_tag as the label.
    /// </summary>
    private const string starsAchieved1 = "1StarAchievedFirstTime";
    private const string starsAchieved2 = "2StarsAchievedFirstTime";
    private const string starsAchieved3 = "3StarsAchievedFirstTime";

    /// <summary>
    /// Each string is used as category, action and label at once by the hit that
    /// enableStarsReporting or enableStarsReportingV2 sends when its flag was off before the call.
    /// </summary>
    private const string starsReportingEnabled = "starsReportingEnabled";
    private const string starsReportingEnabledV2 = "starsReportingEnabledV2";
#endregion

#region [ Behaviour ]

    private const string behaviour_tag = "behaviour";

    //scenes
    private const string sceneLaunched = "sceneLaunched";
    /// <summary>
    /// Suffixes appended to a scene or level name to form both counter keys and hit labels; for
    /// example level L1 gives the counter key gameflowL1_launchedTotal in reportLevelLaunched.
    /// </summary>
    private const string launchedFirst = "_launchedFirst";
    private const string launchedTotal = "_launchedTotal";

    private const string sceneReportingEnabled = "sceneReportingEnabled";

    //levels
    private const string gameflow = "gameflow";
    private const string gameflowReportingEnabled = "GameflowReportingEnabled";

    /// <summary>
    /// Level suffixes for gameflow counters and labels, covering launch, time challenge start and
    /// time challenge finish; each has a First form used as a label and a Total form used in the
    /// counter key.
    /// </summary>
    private const string lvlLaunchedFirst = "_launchedFirst";
    private const string lvlLaunchedTotal = "_launchedTotal";
    private const string lvlTCStartedFirst = "_TCStartedFirst";
    private const string lvlTCStartedTotal = "_TCStartedTotal";

    private const string lvlTCFinishedFirst = "_TCFinishedFirst";
    private const string lvlTCFinishedTotal = "_TCFinishedTotal";

#endregion

#region [ Interactions ]
    private const string interaction_tag = "interactions";
#endregion

#region [ Social ]
    private const string social_tag = "social";

    private const string socialReportingEnabled = "SocialReportingEnabled";

    /// <summary>
    /// Social action names come in pairs: the ...First one is sent when that button's persistent
    /// counter returns 1, the ...Total one on every click.
    /// </summary>
    private const string facebookClickedFirst = "facebook_ClickedFirst";
    private const string facebookClickedCnt = "facebook_ClickedTotal";

    private const string twitterClickedFirst = "twitter_ClickedFirst";
    private const string twitterkClickedCnt = "twitter_ClickedTotal";

    private const string everyplayButtonClickedFirst = "everyplay_ClickedFirst";
    private const string everyplayButtonClickedTotal = "everyplay_ClickedTotal";

    private const string facebookShareClickedFirst = "facebook_ShareClickedFirst";
    private const string facebookShareClickedTotal = "facebook_ShareClickedTotal";

    private const string facebookShareSuccessFirst = "facebook_ShareSuccessFirst";
    private const string facebookShareSuccessTotal = "facebook_ShareSuccessTotal";

    private const string facebookShareRewardedFirst = "facebook_ShareRewardedFirst";
    private const string facebookShareRewardedTotal = "facebook_ShareRewardedTotal";

    private const string twitterShareClickedFirst = "twitter_ShareClickedFirst";
    private const string twitterShareClickedTotal = "twitter_ShareClickedTotal";

    private const string everyplayReplayClickedFirst = "everyplay_ReplayFirst";
    private const string everyplayReplayClickedTotal = "everyplay_ReplayTotal";

    private const string moregamesClickedFirst = "moregames_ClickedFirst";
    private const string moregamesClickedCnt = "moregames_ClickedTotal";

    private const string buyFullClickedFirst = "buyfull_ClickedFirst";
    private const string buyFullClickedCnt = "buyfull_ClickedTotal";

    //behaviour reporting enabled
    private const string leaderboardsReportingEnabled = "leaderboardsReportingEnabled";
    private const string firstInapsReportingEnabled = "firstInapsReportingEnabled";
    private const string behaviourReportingEnabled = "behaviourReportingEnabled";

    /// <summary>
    /// Category shared by the leaderboard, achievement and leaderboard-auth hits.
    /// </summary>
    private const string LeaderboardsAndMore = "leaderboards";
    private const string leaderboardsClickedFirst = "leaderboards_ClickedFirst";
    private const string leaderboardsClickedCnt = "leaderboards_ClickedTotal";

    private const string leaderboardsAuthedFirst = "leaderboards_ClickedAuthedFirst";
    private const string leaderboardsAuthedCnt = "leaderboards_ClickedAuthedTotal";
#endregion

    /// <summary>
    /// Label attached to every first-time star hit.
    /// </summary>
    private const string stars_tag = "firstTimeStars";

    private const string facebook_link_post_tag = "facebook link post";
    private const string facebook_tag = "facebook";

    private const string buy_tag = "buyItem";

#region [ Buy ]
    /// <summary>
    /// Public category names that other classes can read; the buy methods here only pass through
    /// whatever category string they receive.
    /// </summary>
    public const string character_tag = "character";
    public const string hat_tag = "hat";
    public const string collar_tag = "collar";
    public const string shoes_tag = "shoes";
    public const string glasses_tag = "glasses";
    public const string level_tag = "level";
#endregion

    /// <summary>
    /// Upper bound for reported scores: reportScore drops any score above 2000000 without sending
    /// anything.
    /// </summary>
    public const int maxScoreValue = 2000000;

#region [ In App ]

    private const string in_app_tag = "inAppPurchase";
    private const string in_app_bought_tag = "inappBought";
    /// <summary>
    /// Category of the unverified first in-app hits; the first_inapp_* constants below serve as
    /// labels or actions of those hits and, in reportBuy, as suffixes appended to the item name.
    /// </summary>
    private const string first_inapp = "FirstInappv1000";
    private const string first_inapp_time_played = "timePlayed";
    private const string first_inapp_tc_finished = "tcFinished";
    private const string first_inapp_levels_launched = "levelsLaunched";
    private const string first_inapp_gems_owned = "gemsOwned";
    private const string first_inapp_gems_collected = "gemsCollected";
    private const string first_inapp_scene = "scene";


    #endregion

#region [ Bundle ]

    /// <summary>
    /// Bundle download category and actions; each action is sent once globally and once with the
    /// app version appended, giving both an all-time and a per-version series.
    /// </summary>
    private const string bundle_tag = "bundleDownload";
    private const string bundle_started_first = "startedFirst";
    private const string bundle_started_total = "startedTotal";
    private const string bundle_completed_first = "completedFirst";
    private const string bundle_completed_total = "completedTotal";
    private const string bundle_app_quit_first = "leftAppFirst";
    private const string bundle_app_quit_total = "leftAppTotal";
    /// <summary>
    /// Suffix inserted after a quit or resume action to mark hits whose value is download progress
    /// instead of elapsed milliseconds.
    /// </summary>
    private const string bundle_app_quit_total_progress = "_progress";
    private const string bundle_app_resume_first = "reopenedAppFirst";
    private const string bundle_app_resume_total = "reopenedAppTotal";

#endregion


    /// <summary>
    /// Generic suffixes appended to action names; the ad hits and the achievement button also send
    /// them as a label on their own.
    /// </summary>
    private const string first = "First";
    private const string total = "Total";

    /// <summary>
    /// Categories for the first shop purchase after an unverified in-app; the second is chosen when
    /// exactly one unverified in-app has been bought. The two value tags are appended to the item
    /// name to form labels.
    /// </summary>
    private const string buy_after_inapp_tag = "FirstBuyAfterInapp";  
    private const string buy_after_first_inapp_tag = "FirstBuyAfterFirstInapp";
    private const string total_inaps_values = "totalSpent";
    private const string last_inap_value = "lastInappValue";

#region [ In house ads ]
    /// <summary>
    /// Categories for in-house ad hits: one for data and graphic loading, and one each for banner
    /// and interstitial display and click events.
    /// </summary>
    private const string in_house_ads_connection_tag = "InHouseAdConnection";
    private const string in_house_ads_banner_tag = "InHouseAdBanner";
    private const string in_house_ads_interstitial_tag = "InHouseAdInterstitial";
    private const string in_house_ads_banner_displayed = "BannerDisplayed";
    private const string in_house_ads_banner_clicked = "BannerClicked";
    private const string in_house_ads_interstitial_clicked = "InterstitialClicked";
    private const string in_house_ads_interstitial_displayed = "InterstitialDisplayed";
    private const string in_house_ads_ad_id = "AdID";
    private const string in_house_ads_game_name = "TargetGameName";


    private const string in_house_ads_load_ad_data = "LoadAdData";

    /// <summary>
    /// Outcome suffixes appended to LoadAdData or LoadGraphic to form the connection hit actions,
    /// for example LoadAdDataFailed.
    /// </summary>
    private const string failed = "Failed";
    private const string succeeded = "Succeeded";
    private const string attempted = "Attempted";

    
        
    private const string in_house_ads_load_graphic = "LoadGraphic";
    private const string in_house_ads_graphic_name = "GraphicName";
#endregion

#region [ Rater ]
    /// <summary>
    /// Rater action names, chosen by whether the prompt was only displayed or its yes button was
    /// clicked, plus label names for the context values sent with them.
    /// </summary>
    private const string raterDisplayed = "RaterDisplayed";
    private const string raterYesClicked = "RaterYesClicked";
    private const string raterTag = "Rater";
    private const string sceneName = "SceneName";
    private const string levelsLoaded = "LevelsLoaded";
    private const string timePlayed = "TimePlayed";
    private const string displayCount = "DisplayCount";
#endregion


public const string multiplayerGamesStarted = "multiplayerGamesStarted";

public const string kickedForPing = "kickedForPing";

#region [ Time Milestone ]

    /// <summary>
    /// Time milestone category and labels; these are static fields rather than constants, and
    /// multiplayerTimePlayed also serves as a label in reportRater and in the login snapshots.
    /// </summary>
    private static string timeMilestone_tag = "TimeMilestone";
	private static string timeMilestoneReportingEnabled = "TimeMilestoneReportingEnabled";
	private static string multiplayerTimePlayed = "MultiplayerTimePlayed";
	private static string multiplayerRoundsStarted = "multiplayerRoundsStarted";
	private static string multiplayerRoundsFinished = "multiplayerRoundsFinished";
	private static string multiplayerRoundsWon = "multiplayerRoundsWon";
#endregion

#region [ Score reporting ]


    /// <summary>
    /// Sends one score hit per result. A record goes to category highScore with label
    /// timeChallengeRecord, so records from all characters land together; an ordinary score goes to
    /// category score with the character name as label. The level is the action and the score the
    /// value in both cases. Example: 2000001 sends nothing, while 2000000 is sent.
    /// </summary>
    public static void reportScore(string level, int score_int, string characterName, bool isRecord)
    {
        // The master switch and the score switch must both be on.
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SCORE)
            return;

        if (score_int > maxScoreValue)
        {
            return;
        }
        
        if (isRecord)
        {
            SendEventHitToGoogleAnalytics(highscore_tag, level, record_tag_action, score_int);
        }
        else
        {
            SendEventHitToGoogleAnalytics(score_tag, level, characterName, score_int);
        }
        
    }

    /// <summary>
    /// Forwards a richer score record to Unity Analytics, adding total time played and the current
    /// version; no AnalyticsSettings switch is checked here.
    /// </summary>
    public static void reportScoreAdvanced(string level, int score_int, string characterName, bool isRecord, int lastRecord, int TCFinishedThisLevel)
    {

        UnityAnalyticsController.Instance.reportScore(level, score_int, characterName, isRecord, lastRecord, TCFinishedThisLevel, PrefsKeysMain.getTotalTimePlayed(0), PrefsKeysMain.getCurrentVersion(100));

    }

#endregion

#region [ Stars reporting ]

	/// <summary>
	/// Reports stars earned on a level to Google Analytics and to Unity Analytics under separate
	/// consent flags. Star counts outside 0 to 3 are ignored; a count of 0 passes the range check
	/// but matches no Google Analytics branch, so only the Unity path can send it.
	/// </summary>
	public static void reportStarsAchieved(string level, int starsCount, int timeChallengesFinished)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_STARS)
            return;

        if (starsCount > 3 || starsCount < 0)
            return;

        {
            // The flag read with argument false gates the Google Analytics hits and the one read
            // with true gates the Unity call below, so either path can be on without the other.
            if (PrefsKeysAnalytics.GetStarsReportingEnabled(false))
            {
                if (starsCount == 1)
                {
                    SendEventHitToGoogleAnalytics(starsAchieved1, level, stars_tag, timeChallengesFinished);
                }
                else if (starsCount == 2)
                {
                    SendEventHitToGoogleAnalytics(starsAchieved2, level, stars_tag, timeChallengesFinished);
                }
                else if (starsCount == 3)
                {
                    SendEventHitToGoogleAnalytics(starsAchieved3, level, stars_tag, timeChallengesFinished);
                }
            }

            if (PrefsKeysAnalytics.GetStarsReportingEnabled(true))
            {
                // The character name falls back to unknown when the character list is null or not
                // long enough for the selected index.
                string characterName = "unknown";
                int selectedCharacter = PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character, 0);

                if (MainCharacters.Instance.characters != null && MainCharacters.Instance.characters.Count > selectedCharacter)
                {
                    characterName = MainCharacters.Instance.characters[selectedCharacter].displayName;
                }

                UnityAnalyticsController.Instance.reportStarsAchieved(level, starsCount, timeChallengesFinished, characterName, PrefsKeysMain.getCurrentVersion(1000), PrefsKeysMain.getFirstVersion());
            }
        }

    }

    /// <summary>
    /// Records one star attempt as two hits in category StarsAttempts followed by the star count.
    /// One is labelled with the padded attempt number and the outcome, the other with the padded
    /// number and _attempt, and both carry the floored strength of the selected character. Negative
    /// attempt numbers and a switched-off V2 stars flag send nothing.
    /// </summary>
    public static void reportStarsAttempt(string level, int starsCount, int attemptNr, bool isSuccess)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_STARS)
            return;
        
        if (!PrefsKeysAnalytics.GetStarsReportingEnabledV2(false))
            return;
        
        if (attemptNr < 0)
            return;

        // Left-pads the attempt number to four digits: 7 becomes 0007, 42 becomes 0042, 123
        // becomes 0123 and 1234 stays as is. Labels up to 9999 therefore compare as text in
        // numeric order, while larger numbers keep their own width.
        string attemptNrStr = attemptNr.ToString();
        if (attemptNr < 10)
        {
            attemptNrStr = "000" + attemptNrStr;
        }
        else if (attemptNr < 100)
        {
            attemptNrStr = "00" + attemptNrStr;
        }else if (attemptNr < 1000)
        {
            attemptNrStr = "0" + attemptNrStr;
        }

        int strValue = 0;
        

        int selectedCharacter = PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character);
        // A negative selection is treated as the first character before the list lookup.
        if (selectedCharacter < 0)
        {
            selectedCharacter = 0;
        }

        float charStrRes = PlayerTierManager.getCharacterStrength(MainCharacters.Instance.characters[selectedCharacter]);

        // Strength is floored, so 12.9 is reported as 12.
        strValue = Mathf.FloorToInt(charStrRes);


        // Example: starsCount 2, attempt 5 and a failure give category StarsAttempts2 with labels
        // 0005_failure and 0005_attempt; the second hit lets all attempts be counted whatever the
        // outcome.
        SendEventHitToGoogleAnalytics("StarsAttempts" + starsCount.ToString(), level, attemptNrStr + (!isSuccess ? "_failure" : "_success"), strValue);
        SendEventHitToGoogleAnalytics("StarsAttempts" + starsCount.ToString(), level, attemptNrStr + "_attempt", strValue);

    }

#endregion

#region [ Behaviour reporting ]

    /// <summary>
    /// Reports a scene opening. The GameAnalytics call and the Unity SceneOpen event run before the
    /// scene consent check and depend only on the two AnalyticsSettings switches; the consent flag
    /// gates only the first-visit Google Analytics hit.
    /// </summary>
    public static void reportSceneLaunched(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SCENES)
            return;

        GameAnalyticsController.reportSceneLaunched(sceneName);

        string unityAnalyticsEventName = "SceneOpen";

        Dictionary<string, object> analyticsData = new Dictionary<string, object>();

        analyticsData.Add("sceneName", sceneName);
        
        SendUnityAnalyticsCustomEvent(unityAnalyticsEventName, analyticsData);

        if (PrefsKeysAnalytics.GetSceneReportingEnabled(false))
        {
            // The counter key is behavioursceneLaunched plus the scene name, one per scene, and
            // the hit is sent only when the returned count equals 1.
            if (PrefsKeysAnalytics.addEventsReported("behavioursceneLaunched" + sceneName, 1, false) == 1)
            {
                //first time reaching scene {given scene} - there should be one for each scene
                SendEventHitToGoogleAnalytics(behaviour_tag, sceneLaunched, sceneName + "_launchedFirst", 1);
            }
        }
    }

    /// <summary>
    /// Reports a level launch on two paths with separate counters. The Unity and GameAnalytics path
    /// is gated only by the gameflow flag read with true and keeps its counter under a key prefixed
    /// with unity. The Google Analytics path needs the flag read with false plus both
    /// AnalyticsSettings switches. Example for level L1 with value 1: keys
    /// unitygameflowL1_launchedTotal and gameflowL1_launchedTotal, and a _launchedFirst hit only
    /// when the second returns 1.
    /// </summary>
    public static void reportLevelLaunched(string levelName, int value = 1)
    {

        if (PrefsKeysAnalytics.GetGameflowReportingEnabled(true))
        {
            bool isFirst = false;

            // isFirst is true when the counter returns exactly the added value, so a call with
            // value 3 counts as first only if the counter returns 3.
            if (PrefsKeysAnalytics.addEventsReported("unity" + gameflow + levelName + launchedTotal, value, false) == value)
            {
                isFirst = true;
            }

            UnityAnalyticsController.Instance.reportLevelGameflow(levelName, true, false, false, isFirst, value, PrefsKeysMain.getTotalTimePlayed(0), PrefsKeysMain.getCurrentVersion(1000), PrefsKeysMain.getFirstVersion());

            GameAnalyticsController.reportLevelLaunched(levelName);
        }

        // From here on only the Google Analytics first-launch hit remains; levels get no
        // per-launch total hit.
        if (!PrefsKeysAnalytics.GetGameflowReportingEnabled(false))
            return;

        //NOTE level index is valid only for old version of the app - so do not use
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_GAMEFLOW)
            return;

        if (PrefsKeysAnalytics.addEventsReported(gameflow + levelName + launchedTotal, value, false) == value)
        {
            //first time user has launched {given level}
            SendEventHitToGoogleAnalytics(gameflow, levelName, launchedFirst, 1);
        }
    }

    /// <summary>
    /// Same two-path scheme as reportLevelLaunched, applied to time challenges. isFinished selects
    /// the _TCFinishedTotal or _TCStartedTotal counter and, for Unity, sets either the finished or
    /// the started argument while the launched argument stays false.
    /// </summary>
    public static void reportTimeChallenge(string levelName, bool isFinished, int value = 1)
    {

        if (PrefsKeysAnalytics.GetGameflowReportingEnabled(true))
        {
            bool isFirst = false;

            if (PrefsKeysAnalytics.addEventsReported("unity" + gameflow + levelName + (!isFinished ? lvlTCStartedTotal : lvlTCFinishedTotal), value, false) == value)
            {
                isFirst = true;
            }

            UnityAnalyticsController.Instance.reportLevelGameflow(levelName, false, !isFinished, isFinished, isFirst, value, PrefsKeysMain.getTotalTimePlayed(0), PrefsKeysMain.getCurrentVersion(1000), PrefsKeysMain.getFirstVersion());
        }

        if (!PrefsKeysAnalytics.GetGameflowReportingEnabled(false))
            return;

        //NOTE level index is valid only for old version of the app - so do not use
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_GAMEFLOW)
            return;

        // Started and finished use separate counters, so a level can send both its first-start and
        // its first-finish hit.
        if (isFinished)
        {
            //time challenge finished for first time
            if (PrefsKeysAnalytics.addEventsReported(gameflow + levelName + lvlTCFinishedTotal, value, false) == value)
            {
                SendEventHitToGoogleAnalytics(gameflow, levelName, lvlTCFinishedFirst, 1);
            }
        }
        else 
        {
            //time challenge started for first time
            if (PrefsKeysAnalytics.addEventsReported(gameflow + levelName + lvlTCStartedTotal, value, false) == value)
            {
                SendEventHitToGoogleAnalytics(gameflow, levelName, lvlTCStartedFirst, 1);
            }
        }
    }
	#endregion

#region [ Interactions reporting ]
	/// <summary>
	/// Sends a one-off hit the first time an interaction completes on a level, keyed by
	/// interactions plus level plus interaction ID. It is gated by the social consent flag, not by
	/// a separate interactions flag.
	/// </summary>
	public static void reportInteractionCompleted(string interactionID, string level)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_INTERACTIONS)
            return;

        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;

        if (PrefsKeysAnalytics.addEventsReported(interaction_tag + level + interactionID, 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(interaction_tag, level, interactionID + "_launchedFirst", 1);
        }
    }

#endregion

#region [ Social reporting ]
    /// <summary>
    /// Each social method below follows one pattern. It checks the master and social switches and
    /// the social consent flag, then bumps a persistent counter whose key is social plus the Total
    /// action. It sends the First action when that counter returns 1 and the Total action on every
    /// call, with the scene name as label and value 1.
    /// </summary>
    public static void reportTwitterShareClicked(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;

        // This key string equals social_tag plus twitterShareClickedTotal, written out in full.
        if (PrefsKeysAnalytics.addEventsReported("socialtwitter_ShareClickedTotal", 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, twitterShareClickedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, twitterShareClickedTotal, sceneName, 1);
    }

    /// <summary>
    /// The checks run in the opposite order from the share method, but both must pass either way,
    /// so the result is the same.
    /// </summary>
    public static void reportTwitterClicked(string sceneName)
    {
        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;
        
        if (PrefsKeysAnalytics.addEventsReported("socialtwitter_ClickedTotal", 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, twitterClickedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, twitterkClickedCnt, sceneName, 1);
    }

    public static void reportFacebookClicked(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;

        if (PrefsKeysAnalytics.addEventsReported("socialfacebook_ClickedTotal", 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, facebookClickedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, facebookClickedCnt, sceneName, 1);

    }

    /// <summary>
    /// Unlike its neighbours, this method checks only the master switch and the social consent
    /// flag, not REPORT_SOCIAL.
    /// </summary>
    public static void reportMoregamesClicked(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;

        if (PrefsKeysAnalytics.addEventsReported("socialmoregames_ClickedTotal", 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, moregamesClickedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, moregamesClickedCnt, sceneName, 1);

    }

    /// <summary>
    /// Same gating as reportMoregamesClicked: the master switch and social consent, without
    /// REPORT_SOCIAL.
    /// </summary>
    public static void reportBuyFullClicked(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;

        if (PrefsKeysAnalytics.addEventsReported("socialbuyfull_ClickedTotal", 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, buyFullClickedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, buyFullClickedCnt, sceneName, 1);

    }

    /// <summary>
    /// Counts taps on the share button; reportFacebookShareSuccess and reportFacebookShareRewarded
    /// record the success and rewarded stages with their own counters.
    /// </summary>
    public static void reportFacebookShareClicked(string sceneName)
    {
        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;

        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        if (PrefsKeysAnalytics.addEventsReported("socialfacebook_ShareClickedTotal", 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, facebookShareClickedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, facebookShareClickedTotal, sceneName, 1);

    }

    public static void reportFacebookShareSuccess(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;
        
        if (PrefsKeysAnalytics.addEventsReported("socialfacebook_ShareSuccessTotal", 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, facebookShareSuccessFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, facebookShareSuccessTotal, sceneName, 1);

    }

    public static void reportFacebookShareRewarded(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;

        if (PrefsKeysAnalytics.addEventsReported("socialfacebook_ShareRewardedTotal", 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, facebookShareRewardedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, facebookShareRewardedTotal, sceneName, 1);
    }

    public static void reportEveryplayButtonClicked(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;

        if (PrefsKeysAnalytics.addEventsReported("socialeveryplay_ClickedTotal", 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, everyplayButtonClickedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, everyplayButtonClickedTotal, sceneName, 1);
    }

    //leaderboards button clicked
    //leaderboards button authed
    public static void reportLeaderboardsButtonClicked(string sceneName)
    {
        // Leaderboard click hits use REPORT_ACHIEVEMENTS and the leaderboards consent flag instead
        // of the social ones; the counter key is leaderboards plus the Total action.
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ACHIEVEMENTS)
            return;

        if (!PrefsKeysAnalytics.GetLeaderboardsReportingEnabled(false))
            return;

        if (PrefsKeysAnalytics.addEventsReported("leaderboardsleaderboards_ClickedTotal", 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(LeaderboardsAndMore, leaderboardsClickedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(LeaderboardsAndMore, leaderboardsClickedCnt, sceneName, 1);
    }

    /// <summary>
    /// Achievement button clicks use the fixed action AchievementsClicked with First or Total as
    /// the label; only the two switches are checked, with no consent flag.
    /// </summary>
    public static void reportAchievementsButtonClicked()
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ACHIEVEMENTS)
            return;

        if (PrefsKeysAnalytics.addEventsReported("leaderboardsAchievementsClickednew", 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(LeaderboardsAndMore, "AchievementsClicked", first, 1);
        }
        SendEventHitToGoogleAnalytics(LeaderboardsAndMore, "AchievementsClicked", total, 1);
    }

    /// <summary>
    /// Each achievement ID has its own counter. The first completion sends
    /// AchievementCompletedFirst and any later one sends AchievementCompletedNext, both valued with
    /// total time played rounded to an integer, e.g. 3600.4 gives 3600.
    /// </summary>
    public static void reportAchievementCompleted(string id)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ACHIEVEMENTS)
            return;

        if (PrefsKeysAnalytics.addEventsReported("leaderboardsAchievementCompletedFirst" + id, 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(LeaderboardsAndMore, "AchievementCompletedFirst", id, Mathf.RoundToInt(PrefsKeysMain.getTotalTimePlayed(0)));
        }
        else
        {
            SendEventHitToGoogleAnalytics(LeaderboardsAndMore, "AchievementCompletedNext", id, Mathf.RoundToInt(PrefsKeysMain.getTotalTimePlayed(0)));
        }
    }

    /// <summary>
    /// Auth hits use REPORT_SOCIAL with the leaderboards consent flag, unlike
    /// reportLeaderboardsButtonClicked, which uses REPORT_ACHIEVEMENTS.
    /// </summary>
    public static void reportLeaderboardsButtonAuthed(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        if (!PrefsKeysAnalytics.GetLeaderboardsReportingEnabled(false))
            return;

        if (PrefsKeysAnalytics.addEventsReported("leaderboardsleaderboards_ClickedAuthedTotal", 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(LeaderboardsAndMore, leaderboardsAuthedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(LeaderboardsAndMore, leaderboardsAuthedCnt, sceneName, 1);
    }

    //every play replay button clicked
    public static void reportEveryplayReplayClicked(string sceneName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
            return;

        if (PrefsKeysAnalytics.addEventsReported("socialeveryplay_ReplayTotal", 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(social_tag, everyplayReplayClickedFirst, sceneName, 1);
        }
        SendEventHitToGoogleAnalytics(social_tag, everyplayReplayClickedTotal, sceneName, 1);
    }

    
#endregion

    //facebook link post - action target url; label - fb user id
    public static void reportFacebookTry(string facebook_userid)
    {
        // Passes facebook_link_post_tag and the user ID twice straight to SendSocialHit. This
        // bypasses SendEventHitToGoogleAnalytics, so no A/B test dimensions are attached.
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_SOCIAL)
            return;

        GoogleAnalytics.Client.SendSocialHit(facebook_link_post_tag, facebook_userid, facebook_userid);
    }

    /// <summary>
    /// Reports a shop purchase made with game currency. Unity and GameAnalytics receive it
    /// unconditionally; Google Analytics gets a buyItem hit and, for the first purchase after an
    /// in-app, extra hits about spending and progress. The two purchase-since-in-app flags are read
    /// before the hits and set to true at the end on every path, including the early return, so
    /// later purchases read them as true until they are set false elsewhere.
    /// </summary>
    public static void reportBuy(string category, string item_name, int gold, int gems)
    {

        UnityAnalyticsController.Instance.reportBuy(category, item_name, PrefsKeysMain.getPurchaseMadeSinceLastInapp(true), PrefsKeysMain.getPurchaseMadeSinceLastinappVerified(true), PrefsKeysMain.getLastinappVerifiedValue(0), PrefsKeysMain.getinapsVerifiedBought(0), PrefsKeysMain.getinapsVerifiedValue(0), PrefsKeysMain.getTotalTimePlayed(0), PrefsKeysMain.getCurrentVersion(1000), PrefsKeysMain.getFirstVersion());

        GameAnalyticsController.reportItemBought(item_name, category, gold, gems);

        // A false flag marks the first purchase since the last verified in-app; GameAnalytics gets
        // a separate event carrying the last verified value.
        if (!PrefsKeysMain.getPurchaseMadeSinceLastinappVerified(true))
        {
            GameAnalyticsController.reportFirstPurchaseAfterInapp(item_name, category, PrefsKeysMain.getLastinappVerifiedValue());
        }


        // With Google Analytics reporting off, the flags are still set to true, so the next
        // purchase is not treated as the first after the in-app.
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BUY)
        {
            PrefsKeysMain.setPurchaseMadeSinceLastInappVerified(true);
            PrefsKeysMain.setPurchaseMadeSinceLastInapp(true);
            return;
        }

        // Every purchase that reaches this point sends buyItem, with the purchase category as
        // action and the item name as label.
        SendEventHitToGoogleAnalytics(buy_tag, category, item_name, 1);
        // The verified branch takes precedence: when both flags are false, only the verified hits
        // go out. The unverified ones are then never sent for that in-app, because both flags are
        // set to true below.
        if (!PrefsKeysMain.getPurchaseMadeSinceLastinappVerified(true))
        {
            string bupAppTag = "FirstBuyAfterVerifiedInapp";

            float timePlayedVerifiedBuyAfterInsapp = PrefsKeysMain.getTotalTimePlayed();
            // With exactly one verified in-app, the tag switches to
            // FirstBuyAfterFIRSTVerifiedInapp and the total-spent hit is skipped; otherwise the
            // total-spent hit goes out under FirstBuyAfterVerifiedInapp. Labels are the item name
            // plus a suffix, e.g. hat1lastInappValue.
            if (PrefsKeysMain.getinapsVerifiedBought(0) == 1)
            {
                //first inapp for all versions
                bupAppTag = "FirstBuyAfterFIRSTVerifiedInapp";
            }
            else
            {
                SendEventHitToGoogleAnalytics(bupAppTag, category, item_name + total_inaps_values, Mathf.RoundToInt(PrefsKeysMain.getinapsVerifiedValue()));
            }
            SendEventHitToGoogleAnalytics(bupAppTag, category, item_name + last_inap_value, Mathf.RoundToInt(PrefsKeysMain.getLastinappVerifiedValue()));

            SendEventHitToGoogleAnalytics(bupAppTag, category, item_name, 1);

            SendEventHitToGoogleAnalytics(bupAppTag, category, item_name + first_inapp_gems_collected, PrefsKeysMain.getTotalGemsCollected());
            SendEventHitToGoogleAnalytics(bupAppTag, category, item_name + first_inapp_time_played, Mathf.RoundToInt(PrefsKeysMain.getTotalTimePlayed()));
        }
        else if (!PrefsKeysMain.getPurchaseMadeSinceLastInapp(true))
        {
            // Unverified counterpart: with exactly one unverified in-app, the tag becomes
            // FirstBuyAfterFirstInapp and both value hits are skipped. Otherwise total spent and
            // last value are sent, each rounded to an integer, e.g. 4.99 gives 5.
            string bupAppTag = buy_after_inapp_tag;

            float timePlayedBuyAfterInsapp = PrefsKeysMain.getTotalTimePlayed();
            if (PrefsKeysMain.getInapsBought(0) == 1)
            {
                //first inapp for all versions
                bupAppTag = buy_after_first_inapp_tag;
            }
            else
            {
                SendEventHitToGoogleAnalytics(bupAppTag, category, item_name + total_inaps_values, Mathf.RoundToInt(PrefsKeysMain.getInapsValue()));
                SendEventHitToGoogleAnalytics(bupAppTag, category, item_name + last_inap_value, Mathf.RoundToInt(PrefsKeysMain.getLastInappValue()));
            }

            SendEventHitToGoogleAnalytics(bupAppTag, category, item_name, 1);

            SendEventHitToGoogleAnalytics(bupAppTag, category, item_name + first_inapp_gems_collected, PrefsKeysMain.getTotalGemsCollected());
            SendEventHitToGoogleAnalytics(bupAppTag, category, item_name + first_inapp_time_played, Mathf.RoundToInt(PrefsKeysMain.getTotalTimePlayed()));
        }

        PrefsKeysMain.setPurchaseMadeSinceLastInappVerified(true);
        PrefsKeysMain.setPurchaseMadeSinceLastInapp(true);
        
    }

    /// <summary>
    /// Before reporting a bought level, checks whether the level named in its unlock requirements
    /// had a failed last attempt. If so, it sends a StarsAttempts hit with the number of finished
    /// time challenges since that level last gave a new star. These hits go out before reportBuy,
    /// which sets both purchase flags to true at its end, so the in-app checks here see the state
    /// from before this purchase.
    /// </summary>
    public static void reportBuyLevel(string category, LevelParams level)
    {
        //report last played level failed but last attempt was failure - not necessarily retry on the same
        LevelUnlockRequirments ulr = new LevelUnlockRequirments(level, 0, 0);
        // The out argument replaces the initial ulr value. The stars hits need both a found
        // requirement and a failed last attempt on its level, plus the V2 stars flag and
        // REPORT_STARS.
        if (Levels.Instance.findUnlockRequirements(level, out ulr) &&
            Levels.Instance.getIfLevelFailed(ulr.level, true))
        {
            if (PrefsKeysAnalytics.GetStarsReportingEnabledV2(false) && AnalyticsSettings.REPORT_STARS)
            {
                int levelIndex = Levels.Instance.getLevelIndex(ulr.level);
                // Attempts since the last new star, e.g. 27 finished challenges minus 15 at the
                // last new star gives 12. That is padded to 0012 and sent as label
                // Z_0012_failure_buy_Level, in category StarsAttempts plus the level's current
                // star count.
                int attemptsCntForNew3Stars =
                    Levels.Instance.levels[levelIndex].levelPrefs.timeChallengesFinished -
                    Levels.Instance.levels[levelIndex].levelPrefs.lastNewStarAchievedTCFinished;
                string attemptsCnt = attemptsCntForNew3Stars.ToString();
                if (attemptsCntForNew3Stars < 10)
                {
                    attemptsCnt = "000" + attemptsCnt;
                }
                else if (attemptsCntForNew3Stars < 100)
                {
                    attemptsCnt = "00" + attemptsCnt;
                }else if (attemptsCntForNew3Stars < 1000)
                {
                    attemptsCnt = "0" + attemptsCnt;
                }

                SendEventHitToGoogleAnalytics("StarsAttempts" + Levels.Instance.levels[levelIndex].levelPrefs.stars, Levels.Instance.levels[levelIndex].levelParams.makeString(), "Z_" + attemptsCnt + "_failure_buy_Level", 1);

                // A follow-up hit tags the same label with the in-app that preceded this purchase,
                // valued with its rounded price. The verified in-app takes precedence, and neither
                // hit fires if a purchase has already been made since the last in-app or none was
                // ever bought.
                if (!PrefsKeysMain.getPurchaseMadeSinceLastinappVerified(true) &&
                    PrefsKeysMain.getinapsVerifiedBought(0) > 0)
                {
                    SendEventHitToGoogleAnalytics("StarsAttempts" + Levels.Instance.levels[levelIndex].levelPrefs.stars, Levels.Instance.levels[levelIndex].levelParams.makeString(), "Z_" + attemptsCnt + "_failure_buy_Level_VERIFIED_INAPP", Mathf.RoundToInt(PrefsKeysMain.getLastinappVerifiedValue()));
                }
                else if (!PrefsKeysMain.getPurchaseMadeSinceLastInapp(true) && PrefsKeysMain.getInapsBought(0) > 0)
                {
                    SendEventHitToGoogleAnalytics("StarsAttempts" + Levels.Instance.levels[levelIndex].levelPrefs.stars, Levels.Instance.levels[levelIndex].levelParams.makeString(), "Z_" + attemptsCnt + "_failure_buy_Level_INAPP", Mathf.RoundToInt(PrefsKeysMain.getLastInappValue()));
                }
            }
        }


        // The purchase itself is reported last, passing the level data's gold and gems amounts on
        // to GameAnalytics through reportBuy.
        LevelData levelData = Levels.Instance.getLevelData(level);
        reportBuy(category, level.makeString(), levelData.gold, levelData.gems);
    }

    /// <summary>
    /// Reports a character purchase by index. Then, when the last attempt overall was a failure, it
    /// sends the same kind of StarsAttempts hit as reportBuyLevel for the previously played level,
    /// valued with the bought character's strength rounded to an integer. catNr must be a valid
    /// index into the character list.
    /// </summary>
    public static void reportBuyCat(string category, int catNr)
    {
        reportBuy(category, MainCharacters.Instance.characters[catNr].displayName, MainCharacters.Instance.characters[catNr].gold, MainCharacters.Instance.characters[catNr].gems);
        if (PrefsKeysAnalytics.GetStarsReportingEnabledV2(false) && AnalyticsSettings.REPORT_STARS)
        {
            if (Levels.Instance.getIfLastAttemptWasAFailure())
            {
                int levelIndex = Levels.Instance.getLevelIndex(PrefsKeys.getLevelPreviousPlayed());
                // Same count and padding as in reportBuyLevel; e.g. 3 attempts become 0003 and the
                // label Z_0003_failure_buy_cat.
                int attemptsCntForNew3Stars =
                    Levels.Instance.levels[levelIndex].levelPrefs.timeChallengesFinished -
                    Levels.Instance.levels[levelIndex].levelPrefs.lastNewStarAchievedTCFinished;
                string attemptsCnt = attemptsCntForNew3Stars.ToString();
                if (attemptsCntForNew3Stars < 10)
                {
                    attemptsCnt = "000" + attemptsCnt;
                }
                else if (attemptsCntForNew3Stars < 100)
                {
                    attemptsCnt = "00" + attemptsCnt;
                }else if (attemptsCntForNew3Stars < 1000)
                {
                    attemptsCnt = "0" + attemptsCnt;
                }

                SendEventHitToGoogleAnalytics("StarsAttempts" + Levels.Instance.levels[levelIndex].levelPrefs.stars, Levels.Instance.levels[levelIndex].levelParams.makeString(), "Z_" + attemptsCnt + "_failure_buy_cat", Mathf.RoundToInt(PlayerTierManager.getCharacterStrength(MainCharacters.Instance.characters[catNr])));

                // Same choice of follow-up hit as in reportBuyLevel, with the verified in-app
                // checked first.
                if (!PrefsKeysMain.getPurchaseMadeSinceLastinappVerified(true) &&
                    PrefsKeysMain.getinapsVerifiedBought(0) > 0)
                {
                    SendEventHitToGoogleAnalytics("StarsAttempts" + Levels.Instance.levels[levelIndex].levelPrefs.stars, Levels.Instance.levels[levelIndex].levelParams.makeString(), "Z_" + attemptsCnt + "_failure_buy_cat_VERIFIED_INAPP", Mathf.RoundToInt(PrefsKeysMain.getLastinappVerifiedValue()));
                }
                else if (!PrefsKeysMain.getPurchaseMadeSinceLastInapp(true) && PrefsKeysMain.getInapsBought(0) > 0)
                {
                    SendEventHitToGoogleAnalytics("StarsAttempts" + Levels.Instance.levels[levelIndex].levelPrefs.stars, Levels.Instance.levels[levelIndex].levelParams.makeString(), "Z_" + attemptsCnt + "_failure_buy_cat_INAPP", Mathf.RoundToInt(PrefsKeysMain.getLastInappValue()));
                }
            }
        }
    }

    /// <summary>
    /// Sends a snapshot of player progress at the first in-app purchase. Because &amp;&amp; binds
    /// tighter than ||, it returns early when reporting is off, when an unverified report has
    /// REPORT_INAPPS off, or when a verified one has REPORT_VERIFIED_INAPPS off. The verified path
    /// uses category FirstVerifedInappPurchase; the unverified path uses FirstInappv1000 and also
    /// needs social consent.
    /// </summary>
    public static void reportFirstInapp(string inapp_name, bool verified = false)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || (!verified && !AnalyticsSettings.REPORT_INAPPS || verified && !AnalyticsSettings.REPORT_VERIFIED_INAPPS))
            return;

        if (verified)
        {
            string bupAppTag = "FirstVerifedInappPurchase";
            SendEventHitToGoogleAnalytics(bupAppTag, inapp_name, first_inapp_gems_collected, PrefsKeysMain.getTotalGemsCollected(0));
            SendEventHitToGoogleAnalytics(bupAppTag, inapp_name, first_inapp_gems_owned, PrefsKeysMain.getGems(0));
            SendEventHitToGoogleAnalytics(bupAppTag, inapp_name, first_inapp_levels_launched, PrefsKeysMain.getLevelsLoaded(0));
            // The scene hit swaps roles: first_inapp_scene is the action and the current scene
            // name the label, with value 1.
            SendEventHitToGoogleAnalytics(bupAppTag, first_inapp_scene, Application.loadedLevelName, 1);
            SendEventHitToGoogleAnalytics(bupAppTag, inapp_name, first_inapp_tc_finished, PrefsKeys.getTimeChallengesFinished(0));
            SendEventHitToGoogleAnalytics(bupAppTag, inapp_name, "TotalTimePlayed", Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed()));

            // Multiplayer figures are added only when ConfigData enables multiplayer;
            // isMultiplayer is 1 if the game is in multiplayer mode at the time of the report,
            // else 0.
            if (ConfigData.MULTIPLAYER_ENABLED)
            {
				SendEventHitToGoogleAnalytics(bupAppTag, inapp_name, "isMultiplayer", (GameState.MultiplayerMode) ? 1 : 0);
                SendEventHitToGoogleAnalytics(bupAppTag, inapp_name, "TotalTimePlayedMultiplayer", Mathf.FloorToInt(PrefsKeysMultiplayer.getMultiplayerTotalTimePlayed()));
                SendEventHitToGoogleAnalytics(bupAppTag, inapp_name, "TotalRoundsFinishedMultiplayer", PrefsKeysMultiplayer.getMultiplayerRoundsCompleted());
                SendEventHitToGoogleAnalytics(bupAppTag, inapp_name, "TotalRoundsWonMultiplayer", PrefsKeysMultiplayer.getMultiplayerRoundsWon());
			}
        }
        else
        {
            if (!PrefsKeysAnalytics.GetSocialReportingEnabled(false))
                return;

            SendEventHitToGoogleAnalytics(first_inapp, inapp_name, first_inapp_gems_collected, PrefsKeysMain.getTotalGemsCollected(0));
            SendEventHitToGoogleAnalytics(first_inapp, inapp_name, first_inapp_gems_owned, PrefsKeysMain.getGems(0));
            SendEventHitToGoogleAnalytics(first_inapp, inapp_name, first_inapp_levels_launched, PrefsKeysMain.getLevelsLoaded(0));
            SendEventHitToGoogleAnalytics(first_inapp, first_inapp_scene, Application.loadedLevelName, 1);
            SendEventHitToGoogleAnalytics(first_inapp, inapp_name, first_inapp_tc_finished, PrefsKeys.getTimeChallengesFinished(0));
            // Time played is floored and sent only when positive, so a value under 1 such as 0.8
            // gives 0 and no hit.
            int timePlayed = 0;
            timePlayed = Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed());
            if (timePlayed > 0)
            {
                SendEventHitToGoogleAnalytics(first_inapp, inapp_name, first_inapp_time_played, timePlayed);
            }
        }

    }

    /// <summary>
    /// Reports an unverified in-app. Unity gets the float price together with in-app totals and
    /// time played. Google Analytics gets an inAppPurchase hit with the scene as action, the item
    /// as label and the integer price as value, subject only to the master switch inside
    /// SendEventHitToGoogleAnalytics.
    /// </summary>
    public static void reportInapp(string item_name, int inapp_price, string sceneName, float price)
    {

        UnityAnalyticsController.Instance.reportInapp(Application.loadedLevelName, price, PrefsKeysMain.getInapsBought(0), PrefsKeysMain.getInapsValue(0), PrefsKeysMain.getTotalTimePlayed(0), PrefsKeysMain.getCurrentVersion(1000), PrefsKeysMain.getFirstVersion());

        SendEventHitToGoogleAnalytics(in_app_tag, sceneName, item_name, inapp_price);
    }

    /// <summary>
    /// Stores the social consent flag and, when the flag was off before the call, sends a
    /// SocialReportingEnabled hit. Whether the hit is sent depends only on the stored value before
    /// the call, not on the new one.
    /// </summary>
    public static void enableSocialReporting(bool enabled)
    {

        bool consentBefore = PrefsKeysAnalytics.GetSocialReportingEnabled(false);
        PrefsKeysAnalytics.SetSocialReportingEnabled(enabled, false);

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        if (!consentBefore)
        {
            SendEventHitToGoogleAnalytics(social_tag, socialReportingEnabled, socialReportingEnabled, 1);
        }
    }

    /// <summary>
    /// Same pattern as enableSocialReporting, for the gameflow flag read with false; the hit uses
    /// category behaviour and action gameflow.
    /// </summary>
    public static void enableGameflowReporting(bool enabled)
    {

        bool consentBefore = PrefsKeysAnalytics.GetGameflowReportingEnabled(false);
        PrefsKeysAnalytics.SetGameflowReportingEnabled(enabled, false);
        
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        if (!consentBefore)
        {
            SendEventHitToGoogleAnalytics(behaviour_tag, gameflow, gameflowReportingEnabled, 1);
        }
    }

    /// <summary>
    /// Same pattern, for the scene flag; the hit uses category behaviour and action sceneLaunched.
    /// </summary>
    public static void enableSceneReporting(bool enabled)
    {

        bool consentBefore = PrefsKeysAnalytics.GetSceneReportingEnabled(false);
        PrefsKeysAnalytics.SetSceneReportingEnabled(enabled, false);
        
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        if (!consentBefore)
        {
            SendEventHitToGoogleAnalytics(behaviour_tag, sceneLaunched, sceneReportingEnabled, 1);
        }
    }

    /// <summary>
    /// Same pattern, for the first stars flag; category, action and label are all
    /// starsReportingEnabled.
    /// </summary>
    public static void enableStarsReporting(bool enabled)
    {

        bool consentBefore = PrefsKeysAnalytics.GetStarsReportingEnabled(false);
        PrefsKeysAnalytics.SetStarsReportingEnabled(enabled, false);
        
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        if (!consentBefore)
        {
            SendEventHitToGoogleAnalytics(starsReportingEnabled, starsReportingEnabled, starsReportingEnabled, 1);
        }
    }

    /// <summary>
    /// Same pattern, for the V2 stars flag that gates reportStarsAttempt and the StarsAttempts hits
    /// in the buy methods.
    /// </summary>
    public static void enableStarsReportingV2(bool enabled)
    {

        bool consentBefore = PrefsKeysAnalytics.GetStarsReportingEnabledV2(false);
        PrefsKeysAnalytics.SetStarsReportingEnabledV2(enabled, false);
        
        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        if (!consentBefore)
        {
            SendEventHitToGoogleAnalytics(starsReportingEnabledV2, starsReportingEnabledV2, starsReportingEnabledV2, 1);
        }
    }

    /// <summary>
    /// The leaderboards, first-inaps and behaviour variants skip the master switch check here.
    /// SendEventHitToGoogleAnalytics applies it anyway, so they behave like the other enable
    /// methods: the flag is always stored, and the hit needs the master switch.
    /// </summary>
    public static void enableLeaderboardsReporting(bool enabled)
    {
        bool consentBefore = PrefsKeysAnalytics.GetLeaderboardsReportingEnabled(false);
        PrefsKeysAnalytics.SetLeaderboardsReportingEnabled(enabled, false);

        if (!consentBefore)
        {
            SendEventHitToGoogleAnalytics(leaderboardsReportingEnabled, leaderboardsReportingEnabled, leaderboardsReportingEnabled, 1);
        }
    }

    public static void enableFirstInapsReporting(bool enabled)
    {

        bool consentBefore = PrefsKeysAnalytics.GetFirstInapsReportingEnabled(false);
        PrefsKeysAnalytics.SetFirstInapsReportingEnabled(enabled, false);

        if (!consentBefore)
        {
            SendEventHitToGoogleAnalytics(firstInapsReportingEnabled, firstInapsReportingEnabled, firstInapsReportingEnabled, 1);
        }
    }

    public static void enableBehaviourReporting(bool enabled)
    {

        bool consentBefore = PrefsKeysAnalytics.GetBehaviourReportingEnabled(false);
        PrefsKeysAnalytics.SetBehaviourReportingEnabled(enabled, false);

        if (!consentBefore)
        {
            SendEventHitToGoogleAnalytics(behaviourReportingEnabled, behaviourReportingEnabled, behaviourReportingEnabled, 1);
        }
    }

    /// <summary>
    /// Batch consent setter for the flags read with true. It only turns flags on: a flag is written
    /// when it is requested and not yet stored, and a false argument never clears one. Unity
    /// Analytics then receives, for each flag, whether it changed in this call; e.g. gameflow true
    /// with gameflow already stored gives false for that entry.
    /// </summary>
    public static void enableReporting(bool gameflow, bool behaviour, bool scenes, bool stars, bool leaderboards, bool firstinaps, bool timeMilestone)
    {

        bool behaviourConsentStored = PrefsKeysAnalytics.GetBehaviourReportingEnabled(true);
        bool gameflowConsentStored = PrefsKeysAnalytics.GetGameflowReportingEnabled(true);
        bool scenesConsentStored = PrefsKeysAnalytics.GetSceneReportingEnabled(true);
        bool starsConsentStored = PrefsKeysAnalytics.GetStarsReportingEnabled(true);
        bool leaderboardsConsentStored = PrefsKeysAnalytics.GetLeaderboardsReportingEnabled(true);
        bool firstinapsConsentStored = PrefsKeysAnalytics.GetFirstInapsReportingEnabled(true);
        bool timeMilestoneConsentStored = PrefsKeysAnalytics.GetTimeMilestioneReportingEnabled(true);


        if (gameflow && !gameflowConsentStored)
            PrefsKeysAnalytics.SetGameflowReportingEnabled(gameflow, true);
        if (behaviour && !behaviourConsentStored)
            PrefsKeysAnalytics.SetBehaviourReportingEnabled(behaviour, true);
        if (scenes && !scenesConsentStored)
            PrefsKeysAnalytics.SetSceneReportingEnabled(scenes, true);
        if (stars && !starsConsentStored)
            PrefsKeysAnalytics.SetStarsReportingEnabled(stars, true);
        if (leaderboards && !leaderboardsConsentStored)
            PrefsKeysAnalytics.SetLeaderboardsReportingEnabled(leaderboards, true);
        if (firstinaps && !firstinapsConsentStored)
            PrefsKeysAnalytics.SetFirstInapsReportingEnabled(firstinaps, true);
        if (timeMilestone && !timeMilestoneConsentStored)
            PrefsKeysAnalytics.SetTimeMilestoneReportingEnabled(timeMilestone, true);

        // This is sent on every call, even when nothing changed and every entry is false.
        UnityAnalyticsController.Instance.sendReportingEnabled((gameflow && !gameflowConsentStored), (behaviour && !behaviourConsentStored), (scenes && !scenesConsentStored), (stars && !starsConsentStored), (leaderboards && !leaderboardsConsentStored), (firstinaps && !firstinapsConsentStored), (timeMilestone && !timeMilestoneConsentStored), PrefsKeysMain.getCurrentVersion(1000), PrefsKeysMain.getFirstVersion());
    }



    /// <summary>
    /// Counts a bundle download start twice: in an all-time counter and in one for the current
    /// version. Example with version 105: keys bundleDownloadstartedTotal and
    /// bundleDownloadstartedTotal105, and hits startedFirst, startedTotal, startedFirst105 and
    /// startedTotal105, all labelled with the version text and valued 1.
    /// </summary>
    public static void reportBundleDownloadStarted()
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BUNDLE)
            return;

        string bundleVersion = PrefsKeysMain.getCurrentVersion(1000).ToString();

        if (PrefsKeysAnalytics.addEventsReported(bundle_tag + "started" + total, 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_started_first, bundleVersion, 1);
        }
        SendEventHitToGoogleAnalytics(bundle_tag, bundle_started_total, bundleVersion, 1);

        if (PrefsKeysAnalytics.addEventsReported(bundle_tag + "started" + total + bundleVersion, 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_started_first + bundleVersion, bundleVersion, 1);
        }
        SendEventHitToGoogleAnalytics(bundle_tag, bundle_started_total + bundleVersion, bundleVersion, 1);
    }

    /// <summary>
    /// Works like reportBundleDownloadStarted, but the value is the download time in whole
    /// milliseconds, and the per-version hits use sourceName as label instead of the version.
    /// </summary>
    public static void reportBundleDownloadCompleted(float timeInSeconds, string sourceName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BUNDLE)
            return;

        // Converts seconds to milliseconds and floors the result: 2.3456 s gives 2345.
        int timeInMilliSeconds = Mathf.FloorToInt(timeInSeconds * 1000);
        string bundleVersion = PrefsKeysMain.getCurrentVersion(1000).ToString();

        if (PrefsKeysAnalytics.addEventsReported(bundle_tag + "completed" + total, 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_completed_first, bundleVersion, timeInMilliSeconds);
        }
        SendEventHitToGoogleAnalytics(bundle_tag, bundle_completed_total, bundleVersion, timeInMilliSeconds);

        if (PrefsKeysAnalytics.addEventsReported(bundle_tag + "completed" + total + bundleVersion, 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_completed_first + bundleVersion, sourceName, timeInMilliSeconds);
        }
        SendEventHitToGoogleAnalytics(bundle_tag, bundle_completed_total + bundleVersion, sourceName, timeInMilliSeconds);
    }

    /// <summary>
    /// Reports leaving the app during a download. Each series sends a time hit and a progress hit
    /// whose action carries _progress, and the per-version series also sends the url as label with
    /// value 1. Example with version 105: leftAppTotal105 labelled 105 with the milliseconds,
    /// leftAppTotal105 labelled with the url, and leftAppTotal_progress105 with the progress.
    /// </summary>
    public static void reportBundleDownloadAppQuit(float timeInSeconds, int progress, string url = "-")
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BUNDLE)
            return;

        int timeInMilliSeconds = Mathf.FloorToInt(timeInSeconds * 1000);
        string bundleVersion = PrefsKeysMain.getCurrentVersion(1000).ToString();

        if (PrefsKeysAnalytics.addEventsReported(bundle_tag + "leftApp" + total, 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_first, bundleVersion, timeInMilliSeconds);
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_first + bundle_app_quit_total_progress, bundleVersion, progress);
        }
        SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_total, bundleVersion, timeInMilliSeconds);
        SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_total + bundle_app_quit_total_progress, bundleVersion, progress);

        // The per-version counter key adds the version to the end, e.g.
        // bundleDownloadleftAppTotal105, so each version gets its own first-quit hits.
        if (PrefsKeysAnalytics.addEventsReported(bundle_tag + "leftApp" + total + bundleVersion, 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_first + bundleVersion, bundleVersion, timeInMilliSeconds);
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_first + bundleVersion, url, 1);
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_first + bundle_app_quit_total_progress + bundleVersion, bundleVersion, progress);
        }
        SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_total + bundleVersion, bundleVersion, timeInMilliSeconds);
        SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_total + bundleVersion, url, 1);
        SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_quit_total + bundle_app_quit_total_progress + bundleVersion, bundleVersion, progress);
    }

    /// <summary>
    /// Mirror of reportBundleDownloadAppQuit for reopening the app, with reopenedApp actions and no
    /// url hit.
    /// </summary>
    public static void reportBundleDownloadAppResume(float timeInSeconds, int progress)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_BUNDLE)
            return;

        int timeInMilliSeconds = Mathf.FloorToInt(timeInSeconds * 1000);
        string bundleVersion = PrefsKeysMain.getCurrentVersion(1000).ToString();

        if (PrefsKeysAnalytics.addEventsReported(bundle_tag + "reopenedApp" + total, 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_first, bundleVersion, timeInMilliSeconds);
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_first + bundle_app_quit_total_progress, bundleVersion, progress);
        }
        SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_total, bundleVersion, timeInMilliSeconds);
        SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_total + bundle_app_quit_total_progress, bundleVersion, progress);

        if (PrefsKeysAnalytics.addEventsReported(bundle_tag + "reopenedApp" + total + bundleVersion, 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_first + bundleVersion, bundleVersion, timeInMilliSeconds);
            SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_first + bundle_app_quit_total_progress + bundleVersion, bundleVersion, progress);
        }
        SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_total + bundleVersion, bundleVersion, timeInMilliSeconds);
        SendEventHitToGoogleAnalytics(bundle_tag, bundle_app_resume_total + bundle_app_quit_total_progress + bundleVersion, bundleVersion, progress);
    }

#region [ In house ads reporting ]
    /// <summary>
    /// Reports one banner or interstitial display or click as five hits under category
    /// InHouseAdBanner, one per label: event name, texture name, game name, ad ID and the word
    /// Total. The action is one of four names plus Total, with a First copy of all five when that
    /// action's counter returns 1. Example: a clicked banner gives action BannerClickedTotal and,
    /// on the first report, BannerClickedFirst.
    /// </summary>
    public static void reportInHouseAdBanner(string adID, string gameName, bool clicked, bool isInterstitial, string texName = "unknown", string eventName = "NONE")
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ADS)
            return;

        string actionName = string.Empty;
        if (isInterstitial)
        {
            actionName += (!clicked ? in_house_ads_interstitial_displayed : in_house_ads_interstitial_clicked);
        }
        else
        {
            actionName += (!clicked ? in_house_ads_banner_displayed : in_house_ads_banner_clicked);
        }

        // A null event name, the default NONE or an empty string falls back to the current scene
        // name.
        if (eventName == null || eventName == "NONE" || eventName == string.Empty)
        {
            eventName = Application.loadedLevelName;
        }

        if (PrefsKeysAnalytics.addEventsReported(in_house_ads_banner_tag + actionName + total, 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, actionName + first, eventName, 1);
            SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, actionName + first, texName, 1);
            SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, actionName + first, gameName, 1);
            SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, actionName + first, adID, 1);
            SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, actionName + first, total, 1);
        }
        SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, actionName + total, eventName, 1);
        SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, actionName + total, texName, 1);
        SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, actionName + total, gameName, 1);
        SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, actionName + total, adID, 1);
        SendEventHitToGoogleAnalytics(in_house_ads_banner_tag, actionName + total, total, 1);
    }

    /// <summary>
    /// Interstitial-only variant with its own category InHouseAdInterstitial and its own counters,
    /// so interstitials reported here and through reportInHouseAdBanner with isInterstitial true
    /// are counted separately.
    /// </summary>
    public static void reportInHouseAdInterstitial(string adID, string gameName, bool clicked, string texNameInterstitial = "unknown", string eventName = "NONE")
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ADS)
            return;

        string actionName = (!clicked ? in_house_ads_interstitial_displayed : in_house_ads_interstitial_clicked);

        if (eventName == null || eventName == "NONE" || eventName == string.Empty)
        {
            eventName = Application.loadedLevelName;
        }

        string texName = texNameInterstitial;

        if (PrefsKeysAnalytics.addEventsReported(in_house_ads_interstitial_tag + actionName + total, 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, actionName + first, eventName, 1);
            SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, actionName + first, texName, 1);
            SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, actionName + first, gameName, 1);
            SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, actionName + first, adID, 1);
            SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, actionName + first, total, 1);
        }
        SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, actionName + total, eventName, 1);
        SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, actionName + total, texName, 1);
        SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, actionName + total, gameName, 1);
        SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, actionName + total, adID, 1);
        SendEventHitToGoogleAnalytics(in_house_ads_interstitial_tag, actionName + total, total, 1);
    }

    /// <summary>
    /// Connection hits have no counter and no First copy: category InHouseAdConnection, action
    /// LoadAdData plus Attempted, Succeeded or Failed, and the ad ID as label.
    /// </summary>
    public static void reportInHouseAdLoadAdDataAttempt(string adID)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ADS)
            return;

        SendEventHitToGoogleAnalytics(in_house_ads_connection_tag, in_house_ads_load_ad_data + attempted, adID, 1);
    }

    public static void reportInHouseAdLoadAdDataSuccess(string adID)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ADS)
            return;

        SendEventHitToGoogleAnalytics(in_house_ads_connection_tag, in_house_ads_load_ad_data + succeeded, adID, 1);
    }

    public static void reportInHouseAdLoadAdDataFailure(string adID)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ADS)
            return;

        SendEventHitToGoogleAnalytics(in_house_ads_connection_tag, in_house_ads_load_ad_data + failed, adID, 1);
    }

    /// <summary>
    /// Graphic load hits use the graphic name and the ad ID joined by _id_ as the label, e.g.
    /// banner1_id_42.
    /// </summary>
    public static void reportInHouseAdLoadGraphicsAttempt(string adID, string graphicName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ADS)
            return;

        SendEventHitToGoogleAnalytics(in_house_ads_connection_tag, in_house_ads_load_graphic + attempted, graphicName + "_id_" + adID, 1);
    }

    public static void reportInHouseAdLoadGraphicsSuccess(string adID, string graphicName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ADS)
            return;

        SendEventHitToGoogleAnalytics(in_house_ads_connection_tag, in_house_ads_load_graphic + succeeded, graphicName + "_id_" + adID, 1);
    }

    public static void reportInHouseAdLoadGraphicsFailure(string adID, string graphicName)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_ADS)
            return;

        SendEventHitToGoogleAnalytics(in_house_ads_connection_tag, in_house_ads_load_graphic + failed, graphicName + "_id_" + adID, 1);
    }
#endregion

#region [ Time milestone ]
    /// <summary>
    /// Stores the milestone consent flag and, while the master switch is on, sends a
    /// TimeMilestoneReportingEnabled hit labelled with the current version on every call. Unlike
    /// the other enable methods, it does not look at the previous value.
    /// </summary>
    public static void enableTimeMilestoneReporting(bool enabled)
    {

        PrefsKeysAnalytics.SetTimeMilestoneReportingEnabled(enabled, false);
        
        int version = PrefsKeysMain.getCurrentVersion();
        string tagName = "unknown";
        

        tagName = version.ToString();

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        SendEventHitToGoogleAnalytics(timeMilestone_tag, timeMilestoneReportingEnabled, tagName, 1);
    }

    /// <summary>
    /// Sends a progress snapshot for the milestone index. Google Analytics gets hits with the
    /// milestone name as action and one counter per label, Unity Analytics then gets the same
    /// figures, and GameAnalytics gets the multiplayer share and a payer flag. This needs the
    /// master and milestone switches and the milestone consent flag.
    /// </summary>
    public static void reportTimeMilestone(int milestoneIndex)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_TIME_MILESTONE)
            return;

        if (!PrefsKeysAnalytics.GetTimeMilestioneReportingEnabled(false))
            return;

        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), "TimeChallengesFinished", PrefsKeys.getTimeChallengesFinished());
        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), "TimeChallengesStarted", PrefsKeys.getTimeChallengesStarted());
        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), "AppLaunches", PrefsKeysMain.getLaunchCnt(0));
        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), "AppActivations", PrefsKeysMain.getTotalAppActiveCnt(0));
        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), "GoldCollected", PrefsKeysMain.getTotalGoldCollected(0));
        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), "GemsCollected", PrefsKeysMain.getTotalGemsCollected(0));
        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), "VerifiedInaps", PrefsKeysMain.getinapsVerifiedBought(0));
        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), "VerifiedInapsValue", Mathf.RoundToInt(PrefsKeysMain.getinapsVerifiedValue(0)));
        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), "UnverifiedInaps", PrefsKeysMain.getInapsBought(0));

        // Payer means at least one verified in-app; unverified purchases alone count as NonPayer.
        if (PrefsKeysMain.getinapsVerifiedBought(0) > 0)
        {
            SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), "Payer", 1);
        }
        else
        {
            SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), "NonPayer", 1);
        }
        SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), "MissionsCompleted", PrefsKeysMissions.getMissionsCompleted(0));

		SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), multiplayerRoundsStarted, PrefsKeysMultiplayer.getMultiplayerRoundsStarted(0));
		SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), multiplayerRoundsFinished, PrefsKeysMultiplayer.getMultiplayerRoundsCompleted(0));
		SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), multiplayerRoundsWon, PrefsKeysMultiplayer.getMultiplayerRoundsWon(0));
		SendEventHitToGoogleAnalytics(timeMilestone_tag, TimeMilestones.getMilestoneName(milestoneIndex), multiplayerTimePlayed, Mathf.FloorToInt(PrefsKeysMultiplayer.getMultiplayerTotalTimePlayed(0)));

        //reporting to Unity analytics
        {
            UnityAnalyticsController.Instance.reportTimeMilestone(
                TimeMilestones.getMilestoneName(milestoneIndex), 
                PrefsKeysMain.getTotalTimePlayed(0), 
                PrefsKeysMultiplayer.getMultiplayerTotalTimePlayed(0), 
                PrefsKeysMain.getinapsVerifiedValue(0), 
                PrefsKeysMain.getinapsVerifiedBought(0), 
                PrefsKeysMain.getInapsBought(0), 
                PrefsKeysMain.getLaunchCnt(0), 
                PrefsKeysMain.getTotalAppActiveCnt(0), 
                PrefsKeysMissions.getMissionsCompleted(0));
        }

		//reporting to GA
		{
            // Total play time is raised to 1 when it is zero or negative, so the ratio below
            // cannot divide by zero; e.g. 300 multiplayer over 1200 total gives 0.25, and 5
            // multiplayer with 0 total gives 5.
            float timePlayed = PrefsKeysMain.getTotalTimePlayed();
            if (timePlayed <= 0)
                timePlayed = 1;
			GameAnalyticsController.reportTimeMilestone(TimeMilestones.getMilestoneName(milestoneIndex), (PrefsKeysMultiplayer.getMultiplayerTotalTimePlayed(0f) / timePlayed), PrefsKeysMain.getinapsVerifiedBought(0) > 0);
		}
    }
#endregion

#region [ Rater ]
    /// <summary>
    /// Sends the rater context as seven hits under one action, RaterDisplayed or RaterYesClicked.
    /// The display count and the scene name are carried as labels with value 1; levels loaded, time
    /// played and three multiplayer totals are carried as values under their own labels.
    /// </summary>
    public static void reportRater(bool clicked, int displayCount, bool fromMulti = false)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED || !AnalyticsSettings.REPORT_RATER)
            return;

        SendEventHitToGoogleAnalytics(raterTag, (!clicked ? raterDisplayed : raterYesClicked), displayCount.ToString(), 1);
        SendEventHitToGoogleAnalytics(raterTag, (!clicked ? raterDisplayed : raterYesClicked), Application.loadedLevelName, 1);
        SendEventHitToGoogleAnalytics(raterTag, (!clicked ? raterDisplayed : raterYesClicked), levelsLoaded, PrefsKeysMain.getLevelsLoaded(0));
        SendEventHitToGoogleAnalytics(raterTag, (!clicked ? raterDisplayed : raterYesClicked), timePlayed, Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed()));
        
        SendEventHitToGoogleAnalytics(raterTag, (!clicked ? raterDisplayed : raterYesClicked), "MultiGamesWon", PrefsKeysMultiplayer.getMultiplayerRoundsWon(0));
        SendEventHitToGoogleAnalytics(raterTag, (!clicked ? raterDisplayed : raterYesClicked), "MultiGamesCompleted", PrefsKeysMultiplayer.getMultiplayerRoundsCompleted(0));
        SendEventHitToGoogleAnalytics(raterTag, (!clicked ? raterDisplayed : raterYesClicked), multiplayerTimePlayed, Mathf.FloorToInt(PrefsKeysMultiplayer.getMultiplayerTotalTimePlayed(0)));
    }
#endregion

#region [ Analytics reporting ]

    /// <summary>
    /// Single exit for Google Analytics event hits: nothing is sent when the master switch is off,
    /// and while any A/B test is active the active tests are attached as custom dimensions. The
    /// defaults are an empty label and a value of -1.
    /// </summary>
    public static void SendEventHitToGoogleAnalytics(string category, string action, string label = "", int val = -1)
    {

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        if (ABTestSettings.getIfAnyTestIsActive())
        {
            GoogleAnalytics.Client.SendEventHitWithDimensions(category, action, label, val, ABTestSettings.activeTests);
        }
        else
        {
            GoogleAnalytics.Client.SendEventHit(category, action, label, val, false);
        }
    }

    /// <summary>
    /// Sends a USD transaction hit with the float price and two zero amounts, adding A/B dimensions
    /// when a test is active. Unlike SendEventHitToGoogleAnalytics, it does not check the master
    /// switch.
    /// </summary>
    public static void reportTransactionToGoogleAnalytics(string item_name, int inapp_price, string sceneName, float price)
    {
        if (ABTestSettings.getIfAnyTestIsActive())
        {
            GoogleAnalytics.Client.SendTransactionHitWithDimensions(item_name, string.Empty, "USD", (price),0, 0, ABTestSettings.activeTests);
        }
        else
        {
            GoogleAnalytics.Client.SendTransactionHit(item_name, string.Empty, "USD", (price), 0, 0);
        }
    }

    /// <summary>
    /// Public wrapper that sends a Unity Analytics custom event and discards the AnalyticsResult.
    /// </summary>
    public static void SendUnityAnalyticsEvent(string customEventName, IDictionary<string, object> eventData)
    {
        SendUnityAnalyticsCustomEvent(customEventName, eventData);
    }


    /// <summary>
    /// Calls UnityAnalytics.CustomEvent and returns its result without checking any
    /// AnalyticsSettings switch, so callers must gate it.
    /// </summary>
    private static AnalyticsResult SendUnityAnalyticsCustomEvent(string customEventName, IDictionary<string, object> eventData)
    {
		return UnityAnalytics.CustomEvent(customEventName, eventData);
	}

	#endregion

	#region [ Stop analytics reporting ]

	/// <summary>
	/// Sends a snapshot of account totals under action LoginLocalAccount: total and multiplayer
	/// time played, floored; gem and gold totals computed as spent plus currently held, e.g. 40
	/// spent and 10 held gives 50; total in-app value, rounded; and both in-app counts.
	/// </summary>
	public static void disableAnalyticsBeforeLogin()
    {

        {
            SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginLocalAccount", timePlayed, Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed()));
            SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginLocalAccount", multiplayerTimePlayed, Mathf.FloorToInt(PrefsKeysMultiplayer.getMultiplayerTotalTimePlayed()));
            SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginLocalAccount", "totalGems", PrefsKeysMain.getTotalGemsSpent() + PrefsKeysMain.getGems());
            SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginLocalAccount", "totalGold", PrefsKeysMain.getTotalGoldSpent() + PrefsKeysMain.getGold());
            SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginLocalAccount", "totalGems", PrefsKeysMain.getTotalGemsSpent() + PrefsKeysMain.getGems());
            SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginLocalAccount", "totalInappValues", Mathf.RoundToInt(PrefsKeysMain.getInapsValue()));
            SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginLocalAccount", "InappCount", PrefsKeysMain.getInapsBought(0));
            SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginLocalAccount", "VerifiedInappCount", PrefsKeysMain.getinapsVerifiedBought(0));
        }

    }

    /// <summary>
    /// Sends the same snapshot under LoginServerAccount, then calls each enable method with the
    /// values shown. Each of those stores its flag and sends its enabled hit only when the flag was
    /// off before, except enableTimeMilestoneReporting, which sends its hit on every call.
    /// </summary>
    public static void disableAnalyticsAfterLogin()
    {

        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginServerAccount", timePlayed, Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed()));
        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginServerAccount", multiplayerTimePlayed, Mathf.FloorToInt(PrefsKeysMultiplayer.getMultiplayerTotalTimePlayed()));
        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginServerAccount", "totalGems", PrefsKeysMain.getTotalGemsSpent() + PrefsKeysMain.getGems());
        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginServerAccount", "totalGold", PrefsKeysMain.getTotalGoldSpent() + PrefsKeysMain.getGold());
        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginServerAccount", "totalInappValues", Mathf.RoundToInt(PrefsKeysMain.getInapsValue()));
        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginServerAccount", "InappCount", PrefsKeysMain.getInapsBought(0));
        SendEventHitToGoogleAnalytics("BrainCloudLogin", "LoginServerAccount", "VerifiedInappCount", PrefsKeysMain.getinapsVerifiedBought(0));





        {
            enableBehaviourReporting(false);
            enableFirstInapsReporting(false);
            enableGameflowReporting(false);
            enableLeaderboardsReporting(false);
            enableSceneReporting(true);
            enableSocialReporting(false);
            enableStarsReporting(false);
            enableStarsReportingV2(false);
            enableTimeMilestoneReporting(false);
        }

    }

#endregion


    /// <summary>
    /// A/B test status hits use category ABTestActivated or ABTestDesactivated, the test ID as
    /// action and the variant as label.
    /// </summary>
    public static void reportDesactivateTest(int dim, string activeVariant, string testID)
    {
        SendEventHitToGoogleAnalytics("ABTestDesactivated", testID, activeVariant, 1);
    }

    public static void reportActivateTest(int dim, string activeVariant, string testID)
    {
        SendEventHitToGoogleAnalytics("ABTestActivated", testID, activeVariant, 1);
    }



	/// <summary>
	/// Verified inapp
	/// </summary>
	/// <param name="item_name"></param>
	/// <param name="inapp_price"></param>
	/// <param name="sceneName"></param>
	/// <param name="price"></param>
	public static void reportVerifiedInapp(string item_name, int inapp_price, string sceneName, float price, int attempts, bool loggedInToBC, bool loggedAsEmail, string receipt)
    {
        // Unity Analytics and GameAnalytics are told about every verified purchase before the
        // REPORT_VERIFIED_INAPPS check; the Google Analytics transaction and event hits follow
        // only when that switch is on.
        UnityAnalyticsController.Instance.reportVerifiedInapp(price, item_name, receipt);
        UnityAnalyticsController.Instance.reportVerifiedInappEvent(Application.loadedLevelName, price, PrefsKeysMain.getinapsVerifiedBought(0), PrefsKeysMain.getinapsVerifiedValue(0), PrefsKeysMain.getTotalTimePlayed(0), PrefsKeysMain.getCurrentVersion(1000), PrefsKeysMain.getFirstVersion());

        GameAnalyticsController.reportVerifiedInapp(price, item_name, receipt);


        if (!AnalyticsSettings.REPORT_VERIFIED_INAPPS)
        {
            return;
        }


        reportTransactionToGoogleAnalytics(item_name, inapp_price, sceneName, price);
        
        SendEventHitToGoogleAnalytics("VerifiedInappPurchase", item_name, sceneName, inapp_price);
        SendEventHitToGoogleAnalytics("VerifiedInappPurchase", item_name, "isMultiplayer", (GameState.MultiplayerMode) ? 1 : 0);
        // The attempt label includes the count, e.g. Attempt 3, and the value is the integer
        // price.
        SendEventHitToGoogleAnalytics("VerifiedInappPurchaseAttempts", "Attempts", "Attempt " + attempts, inapp_price);

        // Login status is one of three labels: LoggedAsEmail or LoggedAsAnonymous when logged in,
        // NotLoggedToBC otherwise.
        if (loggedInToBC)
        {
            SendEventHitToGoogleAnalytics("VerifiedInappPurchase", "LoginStatus", loggedAsEmail == true ? "LoggedAsEmail" : "LoggedAsAnonymous", inapp_price);
        }
        else
        {
            SendEventHitToGoogleAnalytics("VerifiedInappPurchase", "LoginStatus", "NotLoggedToBC", inapp_price);
        }
    }

    /// <summary>
    /// Fraud reports: Unity receives the event unconditionally, while the Google Analytics hits
    /// need REPORT_VERIFIED_INAPPS. Status and reason are embedded in strings, e.g. status 2 and
    /// reason 7 give action _error: 2 and label _reasonCode: 7.
    /// </summary>
    public static void reportVerifiedFraud(string item_name, int inapp_price, string sceneName, float price, int status, int reasonCode, int attempts, bool loggedInToBC, bool loggedAsEmail)
    {


        UnityAnalyticsController.Instance.reportVerifiedFraudEvent(price, PrefsKeysMain.getinapsVerifiedBought(0), PrefsKeysMain.getinapsVerifiedValue(0), PrefsKeysMain.getTotalTimePlayed(0), PrefsKeysMain.getCurrentVersion(1000), PrefsKeysMain.getFirstVersion());


        if (!AnalyticsSettings.REPORT_VERIFIED_INAPPS)
            return;

        SendEventHitToGoogleAnalytics("VerifiedFraud", item_name, sceneName, inapp_price);
        SendEventHitToGoogleAnalytics("VerifiedFraud", "_error: " + status, "_reasonCode: " + reasonCode, inapp_price);
        if (loggedInToBC)
        {
            SendEventHitToGoogleAnalytics("VerifiedFraud", "LoggedToBC", "reason: " + reasonCode, inapp_price);
        }
        else
        {
            SendEventHitToGoogleAnalytics("VerifiedFraud", "NotLoggedToBC", "reason: " + reasonCode, inapp_price);
        }
        // The email hit does not depend on the login branch above, so a logged-in email user
        // produces both a LoggedToBC and a LoggedAsEmail hit.
        if (loggedAsEmail)
        {
            SendEventHitToGoogleAnalytics("VerifiedFraud", "LoggedAsEmail", "reason: " + reasonCode, inapp_price);
        }
        
    }

    /// <summary>
    /// Success hits: a total label, a login-state label, and LoggedAsEmail when that is set, each
    /// valued 1.
    /// </summary>
    public static void reportPurchaseSuccessful(bool loggedInToBC, bool loggedAsEmail)
    {

        UnityAnalyticsController.Instance.reportPurchaseSuccessful(loggedInToBC, loggedAsEmail);


        if (!AnalyticsSettings.REPORT_VERIFIED_INAPPS)
            return;

        SendEventHitToGoogleAnalytics("InappVerification", "PurchaseSuccessful", "total", 1);
        if (loggedInToBC)
        {
            SendEventHitToGoogleAnalytics("InappVerification", "PurchaseSuccessful", "LoggedToBC", 1);
        }
        else
        {
            SendEventHitToGoogleAnalytics("InappVerification", "PurchaseSuccessful", "NotLoggedToBC", 1);
        }
        if (loggedAsEmail)
        {
            SendEventHitToGoogleAnalytics("InappVerification", "PurchaseSuccessful", "LoggedAsEmail", 1);
        }
    }

    /// <summary>
    /// The attempt, error and timeout reports share one shape: Unity first, then, under
    /// REPORT_VERIFIED_INAPPS, a per-attempt label such as attempt 2, a total label, the item name
    /// and login-state labels, all valued with the integer price.
    /// </summary>
    public static void reportVerificationAttempt(string item_name, int attempts, int inapp_price, bool loggedInToBC, bool loggedAsEmail)
    {
        UnityAnalyticsController.Instance.reportInappVerifyAttempt(inapp_price, loggedInToBC, loggedAsEmail);

        if (!AnalyticsSettings.REPORT_VERIFIED_INAPPS)
            return;

        SendEventHitToGoogleAnalytics("InappVerification", "Attempt", "attempt " + attempts, inapp_price);
        SendEventHitToGoogleAnalytics("InappVerification", "Attempt", "total", inapp_price);
        SendEventHitToGoogleAnalytics("InappVerification", "Attempt", item_name, inapp_price);
        if (loggedInToBC)
        {
            SendEventHitToGoogleAnalytics("InappVerification", "Attempt", "LoggedToBC", inapp_price);
        }
        else
        {
            SendEventHitToGoogleAnalytics("InappVerification", "Attempt", "NotLoggedToBC", inapp_price);
        }
        if (loggedAsEmail)
        {
            SendEventHitToGoogleAnalytics("InappVerification", "Attempt", "LoggedAsEmail", inapp_price);
        }
    }

    /// <summary>
    /// Error reports add two ErrorStatus hits, labelled status N and reason M with the actual
    /// codes.
    /// </summary>
    public static void reportVerificationError(string item_name, int status, int reasonCode, int attempts, int inapp_price, bool loggedInToBC, bool loggedAsEmail)
    {
        UnityAnalyticsController.Instance.reportInappVerifyError(inapp_price, loggedInToBC, loggedAsEmail, status, reasonCode);

        if (!AnalyticsSettings.REPORT_VERIFIED_INAPPS)
            return;

        SendEventHitToGoogleAnalytics("InappVerification", "Error", "attempt " + attempts, inapp_price);
        
        SendEventHitToGoogleAnalytics("InappVerification", "Error", "total", inapp_price);
        SendEventHitToGoogleAnalytics("InappVerification", "Error", item_name, inapp_price);
        SendEventHitToGoogleAnalytics("InappVerification", "ErrorStatus", "status " + status, inapp_price);
        SendEventHitToGoogleAnalytics("InappVerification", "ErrorStatus", "reason " + reasonCode, inapp_price);
        if (loggedInToBC)
        {
            SendEventHitToGoogleAnalytics("InappVerification", "Error", "LoggedToBC", inapp_price);
        }
        else
        {
            SendEventHitToGoogleAnalytics("InappVerification", "Error", "NotLoggedToBC", inapp_price);
        }
        if (loggedAsEmail)
        {
            SendEventHitToGoogleAnalytics("InappVerification", "Error", "LoggedAsEmail", inapp_price);
        }
    }

    public static void reportVerificationTimeout(string item_name, int attempts, int inapp_price, bool loggedInToBC, bool loggedAsEmail)
    {

        UnityAnalyticsController.Instance.reportInappVerifyTimeout(inapp_price, loggedInToBC, loggedAsEmail);


        if (!AnalyticsSettings.REPORT_VERIFIED_INAPPS)
            return;

        SendEventHitToGoogleAnalytics("InappVerification", "Timeout", "attempt " + attempts, inapp_price);
        SendEventHitToGoogleAnalytics("InappVerification", "Timeout", "total", inapp_price);
        SendEventHitToGoogleAnalytics("InappVerification", "Timeout", item_name, inapp_price);
        
        if (loggedInToBC)
        {
            SendEventHitToGoogleAnalytics("InappVerification", "Timeout", "LoggedToBC", inapp_price);
        }
        else
        {
            SendEventHitToGoogleAnalytics("InappVerification", "Timeout", "NotLoggedToBC", inapp_price);
        }
        if (loggedAsEmail)
        {
            SendEventHitToGoogleAnalytics("InappVerification", "Timeout", "LoggedAsEmail", inapp_price);
        }
    }

    /// <summary>
    /// Label matrix for a flagged cheater: new or repeat depending on change, with _inapp appended
    /// when isFromInapp is set. A player who is not flagged sends Uncheatered only when change is
    /// true; otherwise only Unity receives the call.
    /// </summary>
    public static void reportHacker(bool isHacker, bool change, bool isFromInapp = false)
    {
        UnityAnalyticsController.Instance.reportHacker(isHacker, change, isFromInapp);

        string category_name = "Cheaters";
        if (isHacker)
        {
            SendEventHitToGoogleAnalytics(category_name, "Cheater", (!change ? (!isFromInapp ? "repeat" : "repeat_inapp") : (!isFromInapp ? "new" : "new_inapp")), 1);
        }
        else if (change)
        {
            SendEventHitToGoogleAnalytics(category_name, "Uncheatered", "new", 1);
        }
    }

    /// <summary>
    /// Filters resource grants before GameAnalytics. Purchase sources always pass the first check,
    /// other sources need REPORT_RESOURCES_GAMEPLAY, and Partial sources also need
    /// REPORT_RESOURCES_PARTIAL. Example: with gameplay on and partial off, Quest passes and
    /// Partial is dropped.
    /// </summary>
    public static void reportResourcesReceived(string sourceCategory, string sourceName, int gold, int gems)
    {
        if (!AnalyticsSettings.REPORT_RESOURCES_GAMEPLAY && sourceCategory != "Purchase")
            return;
        if (!AnalyticsSettings.REPORT_RESOURCES_PARTIAL && sourceCategory == "Partial")
            return;

        GameAnalyticsController.reportResourcesReceived(sourceCategory, sourceName, gold, gems);
    }

    /// <summary>
    /// Pass-through to GameAnalyticsController, with no switch check.
    /// </summary>
    public static void reportTimeChallengeGA(string level, bool started, bool achievedOneStar, int score)
    {
        GameAnalyticsController.reportTimeChallenge(level, started, achievedOneStar, score);
    }

    /// <summary>
    /// Tracks the PuppyFood step sequence, with a counter key of PuppyFood plus the step number for
    /// each step. The first report of a step sends a Google Analytics hit valued with floored play
    /// time, a PuppyFoodOnce Unity event and a GameAnalytics step with true. Every call sends a
    /// PuppyFood Unity event and a GameAnalytics step with false.
    /// </summary>
    public static void reportPuppyStep(int step)
    {

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        string key = "PuppyFood" + step.ToString();
        // Any step other than 1 to 3, including 0, keeps the label 0openLevel while the counter
        // key still uses the raw number; e.g. step 7 uses key PuppyFood7 with label 0openLevel.
        string value = "0openLevel";

        switch (step)
        {
            

            case 1:
                value = "1puppyMet";
                break;
            case 2:
                value = "2wrongFood";
                break;
            case 3:
                value = "3puppyFed";
                break;
            default:
                break;
        }

        // Floored once and reused in the Google Analytics hit and both Unity events; the
        // GameAnalytics calls take the unfloored float instead.
        int playedTime = Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed());

        if (PrefsKeysAnalytics.addEventsReported(key, 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics("Specials", "PuppyFood", value, playedTime);
            string unityAnalyticsEventName = "PuppyFoodOnce";
            Dictionary<string, object> analyticsData = new Dictionary<string, object>();
            analyticsData.Add("gameplayTime", playedTime);
            analyticsData.Add("step", value);
            SendUnityAnalyticsEvent(unityAnalyticsEventName, analyticsData);

            GameAnalyticsController.reportSpecialStep(true, "PuppyFood", value, PrefsKeysMain.getTotalTimePlayed(0));
        }

        {
            string unityAnalyticsEventName = "PuppyFood";
            Dictionary<string, object> analyticsData = new Dictionary<string, object>();
            analyticsData.Add("gameplayTime", playedTime);
            analyticsData.Add("step", value);
            SendUnityAnalyticsEvent(unityAnalyticsEventName, analyticsData);

            GameAnalyticsController.reportSpecialStep(false, "PuppyFood", value, PrefsKeysMain.getTotalTimePlayed(0));
        }

    }

    /// <summary>
    /// Same structure as reportPuppyStep, for OpenShed with steps 1 to 5; any other step is
    /// labelled 0openLevel.
    /// </summary>
    public static void reportShedStep(int step)
    {

        if (!AnalyticsSettings.REPORTING_ENABLED)
            return;

        string key = "OpenShed" + step.ToString();
        string value = "0openLevel";

        switch (step)
        {
            
            case 1:
                value = "1NearShed";
                break;
            case 2:
                value = "2NearDog";
                break;
            case 3:
                value = "3DogFed";
                break;
            case 4:
                value = "4KeyTaken";
                break;
            case 5:
                value = "5ShedOpen";
                break;
            default:
                break;
        }

        int playedTime = Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed());

        // Google Analytics only sees the first report of each step; repeated steps reach only
        // Unity Analytics and GameAnalytics.
        if (PrefsKeysAnalytics.addEventsReported(key, 1, false) == 1)
        {
            SendEventHitToGoogleAnalytics("Specials", "OpenShed", value, playedTime);
            string unityAnalyticsEventName = "OpenShedOnce";
            Dictionary<string, object> analyticsData = new Dictionary<string, object>();
            analyticsData.Add("gameplayTime", playedTime);
            analyticsData.Add("step", value);
            SendUnityAnalyticsEvent(unityAnalyticsEventName, analyticsData);

            GameAnalyticsController.reportSpecialStep(true, "OpenShed", value, PrefsKeysMain.getTotalTimePlayed(0));
        }

        {
            string unityAnalyticsEventName = "OpenShed";
            Dictionary<string, object> analyticsData = new Dictionary<string, object>();
            analyticsData.Add("gameplayTime", playedTime);
            analyticsData.Add("step", value);
            SendUnityAnalyticsEvent(unityAnalyticsEventName, analyticsData);

            GameAnalyticsController.reportSpecialStep(false, "OpenShed", value, PrefsKeysMain.getTotalTimePlayed(0));
        }

    }
}
