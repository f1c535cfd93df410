/*
 * Reports the steps of the time-to-upgrade prompt and of the night-mode unlock to Google
 * Analytics, through AnalyticsController, and to Unity Analytics. Each public method checks
 * REPORT_UPGRADE_AND_NIGHTMODE. It then calls PrefsKeysAnalytics.addEventsReported with a key
 * built from the step name, plus the display number where one is passed, and sends only when that
 * call returns 1, so each key is reported once. Hits are filed under the TimeToUpgrade or
 * NightMode category. The timeToUpgradeLevelOpenedAfter overloads narrow an enum or a LevelParams
 * down to the string overload, which does the sending.
 */
using UnityEngine;

public class AnalyticsTutorials {

    private const bool logsEnabled = false;
    private static string color = "red";

    /// <summary>
    /// These category strings are the first argument of every Google Analytics hit sent from this
    /// class.
    /// </summary>
    public const string upgradeTag = "TimeToUpgrade";
    public const string nightModeTag = "NightMode";

    public static void timeToUpgradeDisplayed(int displayNumber) {

        Log("timeToUpgradeDisplayed: " + displayNumber);

        if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE)
            return;

        // The key includes displayNumber, so each display number has its own once-only gate; for
        // example, the second display uses key TimeToUpgradeDisplayed2.
        if (PrefsKeysAnalytics.addEventsReported("TimeToUpgradeDisplayed" + displayNumber, 1) == 1) {
            AnalyticsController.SendEventHitToGoogleAnalytics(upgradeTag, "Displayed", displayNumber.ToString());
            UnityAnalyticsController.Instance.timeToUpgradeDisplayed(displayNumber);
        }
    }

    public static void timeToUpgradeDisplayedError() {

        Log("timeToUpgradeDisplayedError: ");

        if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE)
            return;

        // Only the call whose counter returns 1 sends the First hit. The Unity Analytics call and
        // the Total hit below run on every call that passes the flag, so the two Google Analytics
        // labels give a first count and a total count.
        if (PrefsKeysAnalytics.addEventsReported("TimeToUpgradeupgradeDisplayedEror") == 1) {
            AnalyticsController.SendEventHitToGoogleAnalytics(upgradeTag, "upgradeDisplayedEror", "First");
        }

        UnityAnalyticsController.Instance.timeToUpgradeDisplayedError();

        AnalyticsController.SendEventHitToGoogleAnalytics(upgradeTag, "upgradeDisplayedEror", "Total");
    }

    public static void timeToUpgradeClicked(int displayNumber) {

        Log("timeToUpgradeClicked: " + displayNumber);

        if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE)
            return;

        if (PrefsKeysAnalytics.addEventsReported("TimeToUpgradeClicked" + displayNumber, 1) == 1) {
            AnalyticsController.SendEventHitToGoogleAnalytics(upgradeTag, "Clicked", displayNumber.ToString());
            UnityAnalyticsController.Instance.timeToUpgradeClicked(displayNumber);
        }
    }

    public static void timeToUpgradeCustomisationOpened(int displayNumber) {
        Log("timeToUpgradeCustomisationOpened: " + displayNumber);

        if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE)
            return;

        if (PrefsKeysAnalytics.addEventsReported("TimeToUpgradeCustomisationOpen" + displayNumber, 1) == 1) {
            AnalyticsController.SendEventHitToGoogleAnalytics(upgradeTag, "CustomisationOpen", displayNumber.ToString());
            UnityAnalyticsController.Instance.timeToUpgradeCustomisationOpened(displayNumber);
        }
    }

    public static void timeToUpgradeBoughtCharacter(int displayNumber, string characterName) {

		// This sets a PrefsKeys value rather than sending a hit. It runs before the reporting flag
		// check, so for display 1 it happens even when REPORT_UPGRADE_AND_NIGHTMODE is off.
		if (displayNumber == 1)
		{
			PrefsKeys.setBoughtNotPlayed(true);
		}

        Log("timeToUpgradeBoughtCharacter: " + displayNumber + " Character Name: " + characterName);

        if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE)
            return;

        if (PrefsKeysAnalytics.addEventsReported("TimeToUpgradeBoughtCharacter" + displayNumber, 1) == 1) {

            AnalyticsController.SendEventHitToGoogleAnalytics(upgradeTag, "BoughtCharacter", displayNumber.ToString());

            // This second hit puts the display number and the character together in the label; for
            // example, display 2 with character Ninja gives 2_Ninja.
            AnalyticsController.SendEventHitToGoogleAnalytics(upgradeTag,
                                              "BoughtCharacterCharacter",
                                              displayNumber.ToString() + "_" + characterName);

            UnityAnalyticsController.Instance.timeToUpgradeBoughtCharacter(displayNumber, characterName);
        }
    }

    /// <summary>
    /// The enum values are cast to int and used as display numbers, so always reports under key
    /// TimeToUpgradeLevelOpened1 and friend1Promoted under TimeToUpgradeLevelOpened2.
    /// </summary>
    public enum TimeToUpgradeLevelOpenedAfter { always = 1, friend1Promoted = 2 }

    public static void timeToUpgradeLevelOpenedAfter(TimeToUpgradeLevelOpenedAfter openedAfter, string characterName, LevelParams level) {
        timeToUpgradeLevelOpenedAfter((int)openedAfter, characterName, level);
    }

    public static void timeToUpgradeLevelOpenedAfter(int displayNumber, string characterName, LevelParams level) {

        Log("timeToUpgradeLevelOpenedAfter: " + displayNumber + " Character Name: " + characterName + " Level: " + (level != null ? level.makeString() : "null"));

        // A null level is logged as null and nothing is reported.
        if (level != null) {
            timeToUpgradeLevelOpenedAfter(displayNumber, characterName, level.makeString());
        }
    }

    public static void timeToUpgradeLevelOpenedAfter(int displayNumber, string characterName, string levelName) {

        Log("timeToUpgradeLevelOpenedAfter: " + displayNumber + " Character Name: " + characterName + " Level: " + levelName);

        if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE)
            return;

        // The key holds only the display number, not the level, so for each display number only
        // the first level opened is sent. Both hits share the LevelOpened action, with labels such
        // as 1 and 1_levelName.
        if (PrefsKeysAnalytics.addEventsReported("TimeToUpgradeLevelOpened" + displayNumber, 1) == 1) {
            AnalyticsController.SendEventHitToGoogleAnalytics(upgradeTag, "LevelOpened", displayNumber.ToString());
            AnalyticsController.SendEventHitToGoogleAnalytics(upgradeTag, "LevelOpened", displayNumber.ToString() + "_" + levelName);
            UnityAnalyticsController.Instance.timeToUpgradeLevelOpenedAfter(displayNumber, characterName, levelName);
        }
    }

    public static void nightModeUnlocked() {

        Log("nightModeUnlocked");

        if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE)
            return;

        // Each night-mode step uses a fixed key with no parameter, so it is sent only on the call
        // where that counter returns 1, and its label is always Count.
        if (PrefsKeysAnalytics.addEventsReported("NightModeUnlocked", 1) == 1) {
            AnalyticsController.SendEventHitToGoogleAnalytics(nightModeTag, "Unlocked", "Count");
            UnityAnalyticsController.Instance.nightModeUnlocked();
        }
    }

    public static void nightModeUnlockedLevelDisplayed() {
        Log("nightModeUnlockedLevelDisplayed");

        if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE)
            return;

        if (PrefsKeysAnalytics.addEventsReported("NightModeDisplayed", 1) == 1) {
            AnalyticsController.SendEventHitToGoogleAnalytics(nightModeTag, "Displayed", "Count");
            UnityAnalyticsController.Instance.nightModeUnlockedLevelDisplayed();
        }
    }

    public static void nightModeUnlockedYesClicked() {

        Log("nightModeUnlockedYesClicked");

        if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE)
            return;

        if (PrefsKeysAnalytics.addEventsReported("NightModeYesClicked", 1) == 1) {
            AnalyticsController.SendEventHitToGoogleAnalytics(nightModeTag, "YesClicked", "Count");
            UnityAnalyticsController.Instance.nightModeUnlockedYesClicked();
        }
    }

    public static void nightModeUnlockedChooseLevelOpen() {

        Log("nightModeUnlockedChooseLevelOpen");

        if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE)
            return;

        if (PrefsKeysAnalytics.addEventsReported("NightModeChooseLevelOpen", 1) == 1) {
            AnalyticsController.SendEventHitToGoogleAnalytics(nightModeTag, "ChooseLevelOpen", "Count");
            UnityAnalyticsController.Instance.nightModeUnlockedChooseLevelOpen();
        }
    }

    public static void nightModeUnlockedNightButtonClicked() {
        Log("nightModeUnlockedNightButtonClicked");

        if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE)
            return;

        if (PrefsKeysAnalytics.addEventsReported("NightModeNightButtonClicked", 1) == 1) {
            AnalyticsController.SendEventHitToGoogleAnalytics(nightModeTag, "NightButtonClicked", "Count");
            UnityAnalyticsController.Instance.nightModeUnlockedNightButtonClicked();
        }
    }

    public static void nightModeUnlockedNightLevelOpened(LevelParams level) {
        Log("nightModeUnlockedNightLevelOpened Level: " + level);

        if (!AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE)
            return;

        // The key does not include the level, so only the first night level opened is sent, and
        // makeString is called only inside this gate.
        if (PrefsKeysAnalytics.addEventsReported("NightModeNightLevelOpen", 1) == 1) {
            AnalyticsController.SendEventHitToGoogleAnalytics(nightModeTag, "NightLevelOpen", level.makeString());
            UnityAnalyticsController.Instance.nightModeUnlockedNightLevelOpened(level.makeString());
        }
    }

    static void Log(string key) {
    }
}
