/*
 * Static wrappers for reporting purchases, resources, ads, milestones, missions and scene launches
 * through the GameAnalytics SDK. Of these, only reportButtonShown passes data on, as a design
 * event.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class GameAnalyticsController  {
	
	const string itemType		= "Consumable";
	const string cartType		= "Shop";
	
	public GameAnalyticsController ()
	{
	}

	public static void reportVerifiedInapp(float value, string id, string receipt) {
	}

	public static void reportItemBought(string itemName, string itemCategory, int gold, int gems)
	{
	}

	public static void reportFirstPurchaseAfterInapp(string itemName, string itemCategory, float inappValue)
	{
	}

	public static void reportResourcesReceived(string sourceCategory, string sourceName, int gold, int gems)
	{
	}

	public static void setCustomDimension(int index, string name = "NONE")
	{
	}

	public static void reportTimeChallenge(string level, bool started, bool achievedOneStar, int score)
	{
	}

	public static void reportAdDisplayed(string network, int cnt) {
	}


	public static void reportAdCompleted(string network, int cnt) {
	}

	public static void reportTimeMilestone(string milestone, float multiplayerPercentage, bool isPaidUser)
	{
	}

	#region Missions
	public static void reportButtonShown(float gameplayTime, string missionCompletedID = "NONE")
	{
		// GameAnalytics splits design event ids at colons into a hierarchy, here Missions and then
		// SeenButton, and the value sent is gameplayTime.
		GameAnalytics.NewDesignEvent("Missions:SeenButton", gameplayTime);

	}

	public static void reportSeenPanel(string placement, float gameplayTime, string missionCompletedID = "NONE")
	{

	}

	public static void reportMissionActivated(string id, int missionsCompleted, float gameplayTime)
	{

	}
	public static void reportMissionCompleted(string id, int missionsCompleted, float duration) 
	{
	}
	public static void reportSpecialStep(bool isFirst, string specialName, string stepName, float time)
	{

	}
	#endregion

	public static void reportLevelLaunched (string level)
	{

	}

	public static void reportSceneLaunched(string sceneName) {

	}
	
}
