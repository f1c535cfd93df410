/*
 * JSON key names for each mission entry. CloudEntity writes missions under these keys and matches
 * them back by id and nr.
 */
using UnityEngine;

public class CloudMissionsKeys
{
    public static string id = "id";
    public static string nr = "nr";  
    public static string state = "state";
    public static string progress = "progress";
    public static string valueOnActivation = "valueOnActivation";
    public static string lastSeenProgress = "lastSeenProgress";
    public static string gameplayTimeWhenActivated = "gameplayTimeWhenActivated";
    public static string gameplayTimeWhenCompleted = "gameplayTimeWhenCompleted";
}
