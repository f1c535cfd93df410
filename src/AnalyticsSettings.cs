/*
 * Holds global switches that the analytics reporters read before sending events: one main switch
 * and one flag per reporting area. The fields are static and not const, so code can turn an area
 * on or off at runtime, and each reporter checks its flag again on every call.
 */
using UnityEngine;

public class AnalyticsSettings : MonoBehaviour {
 
    // Main Switch
    public static bool REPORTING_ENABLED = true; 


    
    // Modules Analytics Reporting
    public static bool REPORT_BRAINCLOUD = true;
    public static bool REPORT_STARS = true;
    public static bool REPORT_SCENES = true;
    public static bool REPORT_SCORE = false;
    public static bool REPORT_INTERACTIONS = false;
    public static bool REPORT_ACHIEVEMENTS = false;
    public static bool REPORT_SOCIAL = true;
    public static bool REPORT_GAMEFLOW = true;
    public static bool REPORT_BUNDLE = true;
    public static bool REPORT_INAPPS = true;
    public static bool REPORT_BUY = true;
    public static bool REPORT_ADS = true;
    public static bool REPORT_TIME_MILESTONE = true;
    public static bool REPORT_RATER = true;
    public static bool REPORT_PHOTON = true;
 
    public static bool REPORT_MULTIPLAYER = true;
    public static bool REPORT_VERIFIED_INAPPS = true;
    public static bool REPORT_MULTIPLAYER_DETAILS = true;
    public static bool REPORT_MULTIPLAYER_ERRORS = true;
 
    public static bool REPORT_MULTIPLAYER_LEVELS = true;
    public static bool REPORT_MULTIPLAYER_REGIONS = true;
    /// <summary>
    /// This flag and REPORT_BRAINCLOUD_ERRORS are read only inside
    /// BrainCloudAnalytics.reportBrainCloud, and the errors flag has no effect unless this one is
    /// also on.
    /// </summary>
    public static bool REPORT_BRAINCLOUD_NEXT_ATTEMPTS = true;
    public static bool REPORT_BRAINCLOUD_ERRORS = true;
    public static bool REPORT_UPGRADE_AND_NIGHTMODE = true;
    public static bool REPORT_FIRST_OFFER = true;
 
    public static bool REPORT_RESOURCES_PARTIAL = true;
    public static bool REPORT_RESOURCES_GAMEPLAY = true;
 
    public static bool REPORT_MISSIONS = true;
}
