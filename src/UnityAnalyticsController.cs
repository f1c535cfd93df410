/*
 * Sends game events to Unity Analytics. One long-lived component starts the SDK, and each public
 * method packs its arguments into a string-keyed dictionary and posts it as a named custom event;
 * one method posts a currency transaction instead. The static Instance getter reuses any component
 * already in the scene. If there is none, it creates a new GameObject to hold one, marks it to
 * survive scene loads and clears its started flag. Awake goes through Instance, so the SDK start
 * call reaches that shared component, and the sdkStarted flag makes later Awake calls skip the
 * start. Many events also carry app version numbers turned into text.
 */
using UnityEngine;using System.Collections;using UnityEngine.Cloud.Analytics;using System.Collections.Generic;using UnityEngine.Advertisements;public class UnityAnalyticsController : MonoBehaviour {private static UnityAnalyticsController instance;private bool sdkStarted;public static UnityAnalyticsController Instance {  get {   if (instance == null)   {    instance = FindObjectOfType<UnityAnalyticsController>();if (instance == null) {GameObject container = new GameObject("UnityAnalyticsController");instance = container.AddComponent<UnityAnalyticsController>();}if(instance != null) {DontDestroyOnLoad(instance.gameObject);instance.SdkStarted = false;}   }   return instance;  } }void StartSDK(){    if (!sdkStarted)    {            UnityEngine.Cloud.Analytics.UnityAnalytics.StartSDK("PUT_YOUR_PROJECT_ID_HERE");   }   sdkStarted=true;}void Awake () {Instance.StartSDK();}


/// <summary>
/// Posts one event listing which report groups are switched on, together with the current and first
/// app versions.
/// </summary>
public void sendReportingEnabled(bool gameflow,bool behaviour,bool scenes, 
                                 bool stars,bool leaderboards,bool firstinaps, bool timeMilestone,int appVersion,int firstAppVersion)
{
    string eventName = "ReportingEnabled";
    // A new dictionary is built on every call, so nothing carries over between events.
    // Dictionary.Add throws on a repeated key, and each key appears only once in this payload.
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("gameflow", gameflow);
    eventData.Add("behaviour", behaviour);
    eventData.Add("scenes", scenes);
    eventData.Add("stars", stars);
    eventData.Add("leaderboards", leaderboards);
    eventData.Add("firstinaps", firstinaps);
    // The key is "timeMilestones" with a trailing s, while the argument is timeMilestone; the key
    // string is what the collected data shows.
    eventData.Add("timeMilestones", timeMilestone);
    // Adding "_" turns the int into a string, e.g. 12 becomes "12_", so the version arrives as
    // text rather than as a number; the later events use the same pattern.
    eventData.Add("appVersion", appVersion+"_");
    eventData.Add("firstAppVersion", firstAppVersion + "_");
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

/// <summary>
/// Posts the stars earned on a level. The finished time-challenge count goes out under the
/// "attempts" key.
/// </summary>
public void reportStarsAchieved(string level,int starsCount,int timChallengesFinished,string characterName,int appVersion,int firstAppVersion)
{
    string eventName = "StarsAchievedFirstTime";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("level", level);
    eventData.Add("stars", starsCount);
    eventData.Add("attempts", timChallengesFinished);
    eventData.Add("character", characterName);
    eventData.Add("appVersion", appVersion + "_");
    eventData.Add("firstAppVersion", firstAppVersion + "_");
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

/// <summary>
/// Posts a score together with the record and the isRecord flag exactly as the caller supplies
/// them; the method does not compare score with recordScore itself. Unlike most events here, it
/// carries no first app version.
/// </summary>
public void reportScore(string level, int score_int,string characterName,bool isRecord, int recordScore, int timeChallengesFinishedInThisLevel, float totalTimePlayed,int appVersion)
{
    string eventName = "Score";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("level", level);
    eventData.Add("score", score_int);
    eventData.Add("record", recordScore);
    eventData.Add("isRecord", isRecord);
    eventData.Add("attempts", timeChallengesFinishedInThisLevel);
    eventData.Add("character",characterName);
    eventData.Add("totalTimePlayed",totalTimePlayed);
    eventData.Add("appVersion", appVersion + "_");
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

/// <summary>
/// Posts level flow events. When firstTime is set and value is above 1, the count is split into two
/// events: a first-time event of 1 and a repeat event for the rest. For example, value 3 first
/// makes a recursive call with value 1, which sends isFirstTime true with value 1; then valueTosend
/// drops to 2 and isFirstTime false is sent with value 2.
/// </summary>
public void reportLevelGameflow(string level,bool launched,bool tcStarted,bool tcFinished,bool firstTime, int value, 
                             float totalTimePlayed,int appVersion,int firstAppVersion)
{
    // Flow type priority: tcStarted wins over tcFinished. With both false the type stays
    // "launched", whatever the launched argument holds.
    string flowType = "launched";
    if (tcStarted)
    {
        flowType = "timeChallengeStarted";
    }
    else if (tcFinished)
    {
        flowType = "timeChallengeFinished";
    }

    // valueTosend is the count this call's own event reports; it shrinks only when the first-time
    // unit is split off.
    int valueTosend = value;
    if (firstTime && value > 1)
    {
        // The recursive call passes value 1, so its own split test is false and the recursion
        // stops after one level.
        reportLevelGameflow(level, launched, tcStarted, tcFinished, true, 1,totalTimePlayed,appVersion,firstAppVersion);
            
        valueTosend -= 1;
        // Clearing firstTime makes the remaining count go out as repeat play in the event below.
        firstTime = false;
    }
    // The guard tests the original value, so a value of 0 or below posts nothing. A value of 1
    // with firstTime posts a single event with isFirstTime true.
    if (value > 0)
    {
        string eventName = "LevelGameflow";
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("level", level);
        eventData.Add("flowType", flowType);
        eventData.Add("isFirstTime", firstTime);
        eventData.Add("value", valueTosend);
        eventData.Add("totalTimePlayed", totalTimePlayed);
        eventData.Add("appVersion", appVersion + "_");
        eventData.Add("firstAppVersion", firstAppVersion + "_");
        UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
    }    
}

/// <summary>
/// Posts an item purchase together with in-app purchase totals. Counts and values are floats here,
/// and the two first-after flags come straight from the caller.
/// </summary>
public void reportBuy(string category, string name, bool isFirstAfterInap,bool isFirstAfterVerifiedInap,float lastInappValue, 
                      float totalInapsCount, float totalInapsValues, 
                      float totalTimePlayed,int appVersion,int firstAppVersion)
{
    string eventName = "ItemPurchased";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("category", category);
    eventData.Add("name",name);
    eventData.Add("isFirstAfterInapp",isFirstAfterInap);
    eventData.Add("isFirstAfterVerifiedInapp", isFirstAfterVerifiedInap);
    // The count is a float parameter, so it is sent as a float value, e.g. 3 arrives as 3.0 rather
    // than as an integer.
    eventData.Add("totalInapsCount", totalInapsCount);
    eventData.Add("totalInapsValues", totalInapsValues);
    eventData.Add("lastInappValue", lastInappValue);
    eventData.Add("totalTimePlayed", totalTimePlayed);
    eventData.Add("appVersion", appVersion + "_");
    eventData.Add("firstAppVersion", firstAppVersion + "_");
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

/// <summary>
/// Posts an in-app purchase with its price and scene. The payload has the same keys as the verified
/// variant below; only the event name differs.
/// </summary>
public void reportInapp(string sceneName,float price, float totalInapsCount, float totalInapsValues, 
                        float totalTimePlayed,int appVersion, int firstAppVersion)
{
    string eventName = "InappPurchase";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("price", price);
    eventData.Add("sceneName", sceneName);
    eventData.Add("totalInapsCount", totalInapsCount);
    eventData.Add("totalInapsValues", totalInapsValues);
    eventData.Add("totalTimePlayed", totalTimePlayed);
    eventData.Add("appVersion", appVersion + "_");
    eventData.Add("firstAppVersion", firstAppVersion + "_");
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

/// <summary>
/// Same payload as reportInapp, posted under the "VerifiedInappPurchase" name.
/// </summary>
public void reportVerifiedInappEvent(string sceneName,float price, float totalInapsCount, float totalInapsValues, 
                        float totalTimePlayed,int appVersion, int firstAppVersion)
{
    string eventName = "VerifiedInappPurchase";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("price", price);
    eventData.Add("sceneName", sceneName);
    eventData.Add("totalInapsCount", totalInapsCount);
    eventData.Add("totalInapsValues", totalInapsValues);
    eventData.Add("totalTimePlayed", totalTimePlayed);
    eventData.Add("appVersion", appVersion + "_");
    eventData.Add("firstAppVersion", firstAppVersion + "_");
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

/// <summary>
/// Posts a fraud verdict for a purchase. The payload leaves out the scene name that the two events
/// above include.
/// </summary>
public void reportVerifiedFraudEvent(float price, float totalInapsCount, float totalInapsValues,
                        float totalTimePlayed, int appVersion, int firstAppVersion)
{
    string eventName = "VerifiedFraud";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("price", price);
    eventData.Add("totalInapsCount", totalInapsCount);
    eventData.Add("totalInapsValues", totalInapsValues);
    eventData.Add("totalTimePlayed", totalTimePlayed);
    eventData.Add("appVersion", appVersion + "_");
    eventData.Add("firstAppVersion", firstAppVersion + "_");
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

/// <summary>
/// Posts a revenue transaction instead of a custom event. The float price is converted to decimal
/// by formatting it as text and parsing it back, and the transaction is sent only when that parse
/// succeeds.
/// </summary>
public void reportVerifiedInapp(float value,string id, string receipt)
{
    decimal val = new decimal(0);
    Debug.Log("reportVerifiedInapp REPORT1: ");
    // float.ToString and decimal.TryParse both use the current culture by default, so the decimal
    // separators match. For example, 0.99f formats as "0.99" and parses to 0.99m. On a failed
    // parse, val is set to 0 and nothing is posted.
    if (decimal.TryParse(value.ToString(), out val))
    {
        Debug.Log("reportVerifiedInapp PARSE CORRECT: "+val);
        // The transaction is keyed by the product id and always uses USD as the currency code,
        // whatever currency the price was charged in.
        UnityEngine.Cloud.Analytics.UnityAnalytics.Transaction(id, val, "USD");
    }
    
}

/// <summary>
/// Posts the account login state at the moment a purchase succeeds.
/// </summary>
public void reportPurchaseSuccessful(bool isLoggedIn,bool loggedAsEmail)
{
    string eventName = "PurchaseSuccessful";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("loggedInToBC", isLoggedIn);
    eventData.Add("loggedInAsEmail", loggedAsEmail);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

/// <summary>
/// Posts a verification attempt. The price is an int here, unlike the float prices in the purchase
/// events above.
/// </summary>
public void reportInappVerifyAttempt(int inapp_price, bool isLoggedIn, bool loggedAsEmail)
{
    string eventName = "InappVerifyAttempt";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("price", inapp_price);
    eventData.Add("loggedInToBC", isLoggedIn);
    eventData.Add("loggedInAsEmail", loggedAsEmail);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

/// <summary>
/// Posts a failed verification. Status and reason get text prefixes, e.g. status 2 and reasonCode
/// 40 become "status_2" and "reasonCode_40", so they are grouped as categories rather than summed
/// as numbers.
/// </summary>
public void reportInappVerifyError(int inapp_price,bool isLoggedIn,bool loggedAsEmail,int status,int reasonCode)
{
    string eventName = "InappVerifyError";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("price", inapp_price);
    eventData.Add("loggedInToBC", isLoggedIn);
    eventData.Add("loggedInAsEmail", loggedAsEmail);
    eventData.Add("errorStatus", "status_"+status);
    eventData.Add("reasonCode", "reasonCode_" + reasonCode);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

/// <summary>
/// Same payload as the attempt event, posted when verification times out.
/// </summary>
public void reportInappVerifyTimeout(int inapp_price, bool isLoggedIn, bool loggedAsEmail)
{
    string eventName = "InappVerifyTimeout";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("price", inapp_price);
    eventData.Add("loggedInToBC", isLoggedIn);
    eventData.Add("loggedInAsEmail", loggedAsEmail);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

/// <summary>
/// Posts the three flags under the "MarkedAsCheater" name whatever their values, so an all-false
/// call still produces the event.
/// </summary>
public void reportHacker(bool isCheater, bool isChanged, bool isFromInapp)
{
    string eventName = "MarkedAsCheater";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("isCheater", isCheater);
    eventData.Add("isChanged", isChanged);
    eventData.Add("isFromInapp", isFromInapp);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

/// <summary>
/// avgPing defaults to 0 when omitted, so callers with no ping data still send the key. tierNr is
/// sent as text, e.g. 3 becomes "Tier_3".
/// </summary>
public void reportPlayerWait(bool success, float time, bool fromQuickPlay, bool timeChallenge, bool isPrivate,
                             int tierNr, string levelName,string regionCode,int avgPing = 0)
{
    string eventName = "PlayerWaitForOthers";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("success", success);
    eventData.Add("time", time);
    eventData.Add("fromQuickPlay", fromQuickPlay);
    eventData.Add("timeChallenge", timeChallenge);
    eventData.Add("isPrivate", isPrivate);
    eventData.Add("tierNr", "Tier_" + tierNr);
    eventData.Add("levelName",levelName);
    eventData.Add("regionCode", regionCode);
    eventData.Add("avgPing", avgPing);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

/// <summary>
/// Posts a player leaving a multiplayer game. The same timeFromLevelLaunched value is sent under
/// both the "time" key and the "timeFromLevelLaunched" key.
/// </summary>
public void reportLeaveMultiplayerGame(string regionCode, float avgPing,
                                       float timeFromLevelLaunched, bool createdGame, bool isFromQuickPlay, bool isTimeChallenge,
                                       bool hasSomeoneJoied, int numberOfPlayersIncludingSelf)
{
    string eventName = "PlayerLeftMultiplayerGame";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("time", timeFromLevelLaunched);
    eventData.Add("hasSomeoneJoied", hasSomeoneJoied);
    eventData.Add("isTimeChallenge", isTimeChallenge);
    eventData.Add("isFromQuickPlay", isFromQuickPlay);
    eventData.Add("createdGame", createdGame);
    eventData.Add("timeFromLevelLaunched", timeFromLevelLaunched);
    eventData.Add("regionCode", regionCode);
    eventData.Add("avgPing", avgPing);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

/// <summary>
/// level.makeString() is called on the argument, so a null level throws before any event is posted.
/// </summary>
public void reportMultiplayerLevelLoaded(string regionCode, float waitTime, LevelParams level, bool isFromQuickPlay, 
                                        bool createdRoom, bool isPrivate, bool isTimeChallenge, int numberOfPlayers)
{
    string eventName = "PlayerJoinedMultiplayerGame";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("waitTime", waitTime);
    eventData.Add("numberOfPlayers", numberOfPlayers);
    eventData.Add("isTimeChallenge", isTimeChallenge);
    eventData.Add("isFromQuickPlay", isFromQuickPlay);
    eventData.Add("createdRoom", createdRoom);
    eventData.Add("isPrivate", isPrivate);
    eventData.Add("level", level.makeString());
    eventData.Add("regionCode", regionCode);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

public void reportMultiOrSingleClicked(bool multi,bool isFirstTime,
                                       bool isFirstLaunch,bool isFirstAfterUpdate)
{
    // The event name carries the choice: false gives "SingleplayerClicked" and true gives
    // "MultiplayerClicked". The payload holds only the first-time flags.
    string eventName = !multi? "SingleplayerClicked": "MultiplayerClicked";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("isFirstTime", isFirstTime);
    eventData.Add("isFirstLaunch", isFirstLaunch);
    eventData.Add("isFirstAfterUpdate", isFirstAfterUpdate);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);        
}

public void reportAttemptedToCreateQuickPlay(string regionCode, float waitTime, bool connected,float ping)
{
    string eventName = "AttemptCreateQuickPlay";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("waitTime", waitTime);
    eventData.Add("regionCode", regionCode);
    // The key string is sent exactly as written, so renaming it would produce a different
    // parameter name in the collected data.
    eventData.Add("cisCnnected", connected);
	eventData.Add("ping", ping);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

public void reportAttemptedToJoinOrCreateGame(string regionCode, bool created,float ping,bool isQuickPlay,int tier,
                                              bool isTimeChallenge,bool isPrivate,string levelString = "undefined")
{
    // Quick-play games created by this player are not reported as attempts. Every other
    // combination is posted, including quick-play joins and all non-quick-play games.
    if (isQuickPlay)
    {
        if (created) return;
    }

    string eventName = "AttemptedStartGame";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("CreateGame", created);
    eventData.Add("isQuickPlay", isQuickPlay);
    eventData.Add("regionCode", regionCode);
    eventData.Add("ping", ping);
    // The tier is sent as text, e.g. 2 becomes "Tier_2", matching the tier format of the other
    // multiplayer events.
    eventData.Add("tier", ("Tier_" + tier));
    eventData.Add("isTimeChallenge", isTimeChallenge);
    eventData.Add("isPrivate", isPrivate);
    eventData.Add("Level", levelString);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

public void reportStartedMultiGame(string regionCode, bool created, float ping, bool isQuickPlay, int tier,
                                              bool isTimeChallenge, bool isPrivate,float waitTime, string levelString = "undefined")
{
    
    // Unlike the attempt and failure reports, this success report has no filter, and it adds the
    // wait time.
    string eventName = "StartGameSuccess";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("CreateGame", created);
    eventData.Add("isQuickPlay", isQuickPlay);
    eventData.Add("waitTime", waitTime);
    eventData.Add("regionCode", regionCode);
    eventData.Add("ping", ping);
    eventData.Add("tier", ("Tier_" + tier));
    eventData.Add("isTimeChallenge", isTimeChallenge);
    eventData.Add("isPrivate", isPrivate);
    eventData.Add("Level", levelString);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

public void reportFailedToStartMultiGame(string regionCode, bool created, float ping, bool isQuickPlay, int tier,
                                              bool isTimeChallenge, bool isPrivate, float waitTime, string error = "unknown",string levelString = "undefined")
{
    // This filter is the reverse of the attempt report's: quick-play joins (created false) are
    // dropped, while quick-play creates and all non-quick-play cases are posted.
    // reportFailedToJoinQuickPlay posts a separate JoinQuickplayFailure event with no such filter.
    if(!created)
    {
        if (isQuickPlay) return;
    }

    string eventName = "StartGameFailure";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("CreateGame", created);
    eventData.Add("isQuickPlay", isQuickPlay);
    eventData.Add("waitTime", waitTime);
    eventData.Add("regionCode", regionCode);
    eventData.Add("ping", ping);
    eventData.Add("tier", ("Tier_" + tier));
    eventData.Add("isTimeChallenge", isTimeChallenge);
    eventData.Add("isPrivate", isPrivate);
    eventData.Add("error", error);
    eventData.Add("Level", levelString);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

public void reportFailedToJoinQuickPlay(string regionCode, float ping, int tier,bool isTimeChallenge, float waitTime, 
                                         string error = "unknown")
{
    // error defaults to "unknown", so the key is present even when the caller has no error text.
    string eventName = "JoinQuickplayFailure";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("waitTime", waitTime);
    eventData.Add("regionCode", regionCode);
    eventData.Add("ping", ping);
    eventData.Add("tier", ("Tier_" + tier));
    eventData.Add("isTimeChallenge", isTimeChallenge);
    eventData.Add("error", error);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

public void reportTutorialPopupMulti(bool yesClicked)
{
    // Posts the yes or no answer to the multiplayer tutorial prompt as a single flag.
    string eventName = "TutorialPopupMulti";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("YesClicked", yesClicked);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

public void reportMultiplayerSceneOpenedFirst()
{
    // The payload is empty, so the event name alone carries the information.
    string eventName = "MSSceneFirst";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);
}

// ---------- BC REPORTS ------------
public void reportAuthenticate(bool isResult, bool isFirst, bool isSuccess = false, int reasonCode = 0)
{
	// Each BC report takes one flag that chooses between a result and an attempt; isSuccess and
	// reasonCode matter only for results. For example, reportAuthenticate(true, false, true, 0)
	// posts "AuthResult" and reportAuthenticate(false, true) posts "AuthTry".
	if (isResult) {
		reportBrainCloudResult ("Auth", isFirst, isSuccess, reasonCode);
	} else {
		reportBrainCloudAttempt ("Auth", isFirst);
	}
}

public void reportAuthenticateEmail(bool isResult, bool isFirst, bool isSuccess = false, int reasonCode = 0)
{
	if (isResult) {
		reportBrainCloudResult ("AuthEmail", isFirst, isSuccess, reasonCode);
	} else {
		reportBrainCloudAttempt ("AuthEmail", isFirst);
	}
}

public void reportReadProperties(bool isResult, bool isFirst, bool isSuccess = false, int reasonCode = 0)
{
	if (isResult) {
		reportBrainCloudResult("ReadProperties", isFirst,isSuccess,reasonCode);
	} else {
		reportBrainCloudAttempt("ReadProperties",isFirst);
	}
}

public void reportReadFiles(bool isResult, bool isFirst, bool isSuccess = false, int reasonCode = 0)
{
	if (isResult) {
		reportBrainCloudResult("ReadFiles", isFirst,isSuccess,reasonCode);
	} else {
		reportBrainCloudAttempt("ReadFiles",isFirst);
	}
}

public void reportUpgradeAccount(bool isResult, bool isFirst, bool isSuccess = false, int reasonCode = 0)
{
	if (isResult) {
		reportBrainCloudResult("UpgradeAcc", isFirst,isSuccess,reasonCode);
	} else {
		reportBrainCloudAttempt("UpgradeAcc",isFirst);
	}
}

public void reportMergeAccount(bool isResult, bool isFirst, bool isSuccess = false, int reasonCode = 0)
{
	if (isResult) {
		reportBrainCloudResult("MergeAcc", isFirst,isSuccess,reasonCode);
	} else {
		reportBrainCloudAttempt("MergeAcc",isFirst);
	}
}

public void reportLogout(bool isResult,bool isFirst,bool isSuccess = false, int reasonCode = 0)
{
	if (isResult) {
		reportBrainCloudResult("BCLogout", isFirst,isSuccess,reasonCode);
	} else {
		reportBrainCloudAttempt("BCLogout",isFirst);
	}
}

private void reportBrainCloudResult(string eventName, bool isFirst, bool isSuccess, int reasonCode = 0)
{
	// The result event name is the base name plus "Result", so the base names passed in above must
	// differ for their events to stay apart.
	string finalEventName = eventName + "Result";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("isSuccess", isSuccess);
    eventData.Add("isFirst", isFirst);
	// reasonCode is sent as text with a prefix, e.g. 0 becomes "reason 0", so a default result
	// with no code still reads as its own category.
	eventData.Add("reasonCode", ("reason "+reasonCode));
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(finalEventName, eventData);
}

private void reportBrainCloudAttempt(string eventName, bool isFirst)
{
    // The attempt event name is the base name plus "Try", and its payload holds only the
    // first-attempt flag.
    string finalEventName = eventName +"Try";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("isFirst", isFirst);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(finalEventName, eventData);
}

// -------- TTU -----------

public void timeToUpgradeDisplayed(int displayNumber)
{
    // The TTu events share the displayNumber key, so display, click, customisation, purchase and
    // level-open events can be grouped by that number in the collected data.
    string eventName = "TTuDisplayed";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("displayNumber", displayNumber);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);        
}

public void timeToUpgradeDisplayedError()
{
    // The error variant posts an empty payload.
    string eventName = "TTuError";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);        
}

public void timeToUpgradeClicked(int displayNumber)
{
    string eventName = "TTuClicked";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("displayNumber", displayNumber);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);                
}

public void timeToUpgradeCustomisationOpened(int displayNumber)
{
    string eventName = "TTuCustomisationOpen";
    Dictionary<string, object> eventData = new Dictionary<string, object>();
    eventData.Add("displayNumber", displayNumber);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, eventData);                        
}

public void timeToUpgradeBoughtCharacter(int displayNumber, string characterName)
{
    string eventName = "TTuBoughtCharacter";
    Dictionary <string, object> eventData = new Dictionary<string, object>();
    eventData.Add ("displayNumber", displayNumber);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent (eventName, eventData);
}

public void timeToUpgradeLevelOpenedAfter(int displayNumber, string characterName, string levelName)
{
    string eventName = "TTuLevelOpened";
    Dictionary <string, object> eventData = new Dictionary<string, object>();
    eventData.Add ("displayNumber", displayNumber);
    UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent (eventName, eventData);
}

//NM
public void nightModeUnlocked()
{
	// The night mode events post empty payloads except the level-open event, which adds the level
	// name.
	string eventName = "NMunlocked";
	Dictionary <string, object> eventData = new Dictionary<string, object>();
	UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent (eventName, eventData);
}

public void nightModeUnlockedLevelDisplayed()
{
	string eventName = "NMdisplayed";
	Dictionary <string, object> eventData = new Dictionary<string, object>();
	UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent (eventName, eventData);
}

public void nightModeUnlockedYesClicked()
{
	string eventName = "NMyesClicked";
	Dictionary <string, object> eventData = new Dictionary<string, object>();
	UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent (eventName, eventData);
}

public void nightModeUnlockedChooseLevelOpen()
{
	string eventName = "NMchooseLevel";
	Dictionary <string, object> eventData = new Dictionary<string, object>();
	UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent (eventName, eventData);
}

public void nightModeUnlockedNightButtonClicked()
{
	string eventName = "NMbuttonClicked";
	Dictionary <string, object> eventData = new Dictionary<string, object>();
	UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent (eventName, eventData);
}

public void nightModeUnlockedNightLevelOpened(string level)
{
	string eventName = "NMlevelOpen";
	Dictionary <string, object> eventData = new Dictionary<string, object>();
	eventData.Add ("Level", level);
	UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent (eventName, eventData);
}

//MULTIPLAYER KICKED
public void reportKickedForPing(string region, float ping, float avgPing)
{
	// Posts the region with the current and average ping; reportKicked below posts the same values
	// plus whether the game was paused.
	string eventName = "KickedForPing";
	Dictionary <string, object> eventData = new Dictionary<string, object>();
	eventData.Add ("region", region);
	eventData.Add ("ping", ping);
	eventData.Add ("avgPing", avgPing);
	UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent (eventName, eventData);
}

public void reportKicked(bool isPause, string region, float ping, float avgPing)
{
	string eventName = "Kicked";
	Dictionary <string, object> eventData = new Dictionary<string, object>();
	eventData.Add ("isOnPause", isPause);
	eventData.Add ("region", region);
	eventData.Add ("ping", ping);
	eventData.Add ("avgPing", avgPing);
	UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent (eventName, eventData);
}

// ------------ TIME MILESTONES ---------------
public void reportTimeMilestone(string milestoneValue, float gameplayTime, float multiplayerTime, 
	float verifiedInapsValue, int verifiedinappsBought, int inappsBought, int applaunches, int appactivations, int missionsCompleted)
{
	// Posts a snapshot at each milestone. The milestone label goes in as given, and the times and
	// counts are sent as raw numbers.
	string eventName = "TimeMilestone";
	Dictionary <string, object> eventData = new Dictionary<string, object>();
	eventData.Add ("Milestone", milestoneValue);
	eventData.Add ("GameplayTime", gameplayTime);
	eventData.Add ("MultiplayerTime", multiplayerTime);
	eventData.Add ("VInapsValue", verifiedInapsValue);
	eventData.Add ("VerifiedInaps", verifiedinappsBought);
	eventData.Add ("Inaps", inappsBought);
	eventData.Add ("Launches", applaunches);
	eventData.Add ("Activations", appactivations);
	eventData.Add ("MissionsCompleted", missionsCompleted);
	UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent (eventName, eventData);
}

//ABTESTING
public void reportAbTestApplied(string testID, string variantName)
{
	// The applied and authenticated A/B test events use the same keys and differ only in their
	// names.
	string eventName = "ABTestApplied";
	Dictionary <string, object> eventData = new Dictionary<string, object>();
	eventData.Add ("TestID", testID);
	eventData.Add ("Variant", variantName);
	UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent (eventName, eventData);
}

public void reportAbTestAppAuthenticated(string testID, string variantName)
{
	string eventName = "ABTestAuthed";
	Dictionary <string, object> eventData = new Dictionary<string, object>();
	eventData.Add ("TestID", testID);
	eventData.Add ("Variant", variantName);
	UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent (eventName, eventData);
}

public void reportAdDisplayed(string network, int cnt)
{
	// The network string is appended to the event name, so each network gets its own event, e.g.
	// network "X" gives "AdDisplayedX". cnt is sent as text, e.g. 3 becomes "Daily_3".
	string eventName = "AdDisplayed"+network;
	Dictionary <string, object> eventData = new Dictionary<string, object>();
	eventData.Add ("DisplayCnt", ("Daily_"+cnt));
	UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent (eventName, eventData);

}
public void reportAdCompleted(string network, int cnt)
{
	// Builds its name and count the same way as reportAdDisplayed, under the "AdCompleted" prefix.
	string eventName = "AdCompleted"+ network;
	Dictionary <string, object> eventData = new Dictionary<string, object>();
	eventData.Add ("DisplayCnt", ("Daily_"+cnt));
	UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent (eventName, eventData);

}

/// <summary>
/// Exposes the started flag so the Instance getter can clear it on a newly found or created
/// component. Setting it back to false lets the next Awake call start the SDK again.
/// </summary>
public bool SdkStarted {
	get {
		return sdkStarted;
	}
	set {
		sdkStarted = value;
	}
}


}
