/*
 * Global mission settings that other classes read as static fields.
 */
using UnityEngine;


public class MissionConfigData
{
    public static bool MISSIONS_ENABLED = true;
    public static bool LOCALIZE_MISSIONS = true;

    public static bool unlimitedTier0 = true;

    public static int maxActiveMissions = 3;

    public static float minGameplayTimeRequiredToActivateMissions = 180;//gameplay runtime
    public static float missionRewardMultiplier = 1;

    public const string DEFAULT_LEVEL_NAME = "<LEVEL_NAME>";
    /// <summary>
    /// Placeholder count written in descriptions; getMissionEntry replaces it with the mission's
    /// actual requiredValue.
    /// </summary>
    public const int DEFAULT_VALUE_COUNT = 10;
    public const int MISSIONS_FIRST_VERSION=2100;
}
