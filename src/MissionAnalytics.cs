/*
 * Sends mission funnel events to three analytics backends: a Google Analytics hit, a Unity
 * Analytics event with a parameter dictionary, and GameAnalyticsController. Every method first
 * returns unless both reporting and mission reporting are enabled in AnalyticsSettings. The button
 * and panel reports also go through a counter kept in PrefsKeysAnalytics and send only while the
 * count it returns is at most 1, while activation and completion are sent on every call. Gameplay
 * time comes from PrefsKeysMain and is floored to whole units for the first two backends.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionAnalytics:MonoBehaviour  {

    public static void reportButtonShown(string missionCompletedID="NONE")
    {
        if (!AnalyticsSettings.REPORTING_ENABLED) return;
        if (!AnalyticsSettings.REPORT_MISSIONS) return;

        // The counter is updated before the check, so suppressed calls still add to it.
        int reported = PrefsKeysAnalytics.addEventsReported("MissionButtonShown", 1);
        if (reported > 1) return;

        // The label is the completed mission id, or "NONE" when the caller gives none.
        AnalyticsController.SendEventHitToGoogleAnalytics("Misions", "SeenButton", missionCompletedID, Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed()));

        string eventName = "MissionButtonSeen";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("gameplayTime", Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed()));
        parameters.Add("scene", Application.loadedLevelName);
        parameters.Add("missionCompleted", missionCompletedID);

        AnalyticsController.SendUnityAnalyticsEvent(eventName, parameters);
        GameAnalyticsController.reportButtonShown(PrefsKeysMain.getTotalTimePlayed(), missionCompletedID);
    }

    public static void reportSeenPanel(bool isTutorial, bool isMenuAuto, string missionCompletedID = "NONE") 
    {
        if (!AnalyticsSettings.REPORTING_ENABLED) return;
        if (!AnalyticsSettings.REPORT_MISSIONS) return;

        int reported = PrefsKeysAnalytics.addEventsReported("MissionPanelShown", 1);
        if (reported > 1) return;

        string placement = "Tutorial";

        // A tutorial placement overrides isMenuAuto, which is only read when isTutorial is false.
        if (!isTutorial)
        {
            if (isMenuAuto)
            {
                placement = "MenuAuto";
            }
            else
            {
                placement = "Other";
            }
        }

        AnalyticsController.SendEventHitToGoogleAnalytics("Misions", "SeenPanel", placement, Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed()));

        string eventName = "MissionPanelSeen";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("placement", placement);
        parameters.Add("gameplayTime", Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed()));
        parameters.Add("scene", Application.loadedLevelName);
        parameters.Add("missionCompleted", missionCompletedID);

        AnalyticsController.SendUnityAnalyticsEvent(eventName, parameters);
        GameAnalyticsController.reportSeenPanel(placement, PrefsKeysMain.getTotalTimePlayed(), missionCompletedID);

    }

    public static void reportMissionActivated(string id, int missionsCompleted)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED) return;
        if (!AnalyticsSettings.REPORT_MISSIONS) return;

        // The value slot of this hit carries the completed-mission count rather than a time.
        AnalyticsController.SendEventHitToGoogleAnalytics("Misions", "Received", id, missionsCompleted);

        string eventName = "MissionActivated";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("id", id);
        parameters.Add("gameplayTime", Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed()));
        parameters.Add("missionCnt", missionsCompleted);

        AnalyticsController.SendUnityAnalyticsEvent(eventName, parameters);
        GameAnalyticsController.reportMissionActivated(id, missionsCompleted, PrefsKeysMain.getTotalTimePlayed());
    }

    public static void reportMissionCompleted(string id, int missionsCompleted, float duration)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED) return;
        if (!AnalyticsSettings.REPORT_MISSIONS) return;

        // Three hits are sent: the count by id, the duration by id, and the duration labelled by
        // the count, so completions can be grouped either way.
        AnalyticsController.SendEventHitToGoogleAnalytics("Misions", "Completed", id, missionsCompleted);
        AnalyticsController.SendEventHitToGoogleAnalytics("Misions", "CompletedTime", id, Mathf.FloorToInt(duration));
        AnalyticsController.SendEventHitToGoogleAnalytics("Misions", "CompletedCnt", missionsCompleted.ToString(), Mathf.FloorToInt(duration));

        string eventName = "MissionCompleted";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("id", id);
        parameters.Add("gameplayTime", Mathf.FloorToInt(PrefsKeysMain.getTotalTimePlayed()));
        // Duration is floored for the first two backends but passed unrounded to
        // GameAnalyticsController.
        parameters.Add("duration", Mathf.FloorToInt(duration));
        parameters.Add("missionCnt", missionsCompleted);

        AnalyticsController.SendUnityAnalyticsEvent(eventName, parameters);
        GameAnalyticsController.reportMissionCompleted(id, missionsCompleted, duration);
    }
}
