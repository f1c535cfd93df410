/*
 * Moves gameplay, currency, sharing, purchase, multiplayer and mission counters between local
 * prefs and a statistics record held as a dictionary or JsonData. getIncrementValues reads the
 * local totals from the prefs classes and parses the passed dictionary through the IDictionary
 * constructor. It subtracts dictionary values from local values field by field and returns the
 * differences as JSON. saveStatsFromCloudToPrefs goes the other way: it writes each parsable value
 * from a JsonData into the matching prefs setter, then stores the per-source detailed counters
 * through SimpleCrypt. Both directions use one key scheme: CloudStatisticsKeys constants, literal
 * field-name strings, and the detailed keys built by initEmptyDetailedStats.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// One type fills three roles: a snapshot of local prefs (after loadFromCurrentPrefs), a snapshot
/// parsed from a dictionary (the IDictionary constructor), and a holder of differences (the object
/// built inside getIncrementValues). Scalar fields and detailedStats are public and mutable, and
/// toJson serializes whatever they hold when it is called.
/// </summary>
public class CloudStatistics
{
	/// <summary>
	/// Every scalar starts at 0. When a parsed dictionary lacks a key, its field stays 0, and
	/// getIncrementValues then sends the whole local value as the increment. For example, local
	/// launchCnt 7 against a missing key gives 7.
	/// </summary>
	public int launchCnt = 0;
	/// <summary>
	/// Fields declared float, the times and in-app values, are parsed with float.TryParse, and int
	/// fields with int.TryParse. Changing a field's type means changing its parse calls in the
	/// constructor and in saveStatsFromCloudToPrefs, along with its prefs getter and setter.
	/// </summary>
	public float totalTimePlayed = 0;
	public float totalTimeApplicationActive = 0;
	public int totalLevelsLoaded = 0;
	public int totalScenesLoaded = 0;
	public int totalApplicationActivations = 0;

	public int totalGoldCollected = 0;
	public int totalGemsCollected = 0;

	public int totalGoldSpent = 0;
	public int totalGemsSpent = 0;
	public int totalGoldBought = 0;
	public int totalGemsBought = 0;

	public int successFBShares = 0;
	public int rewardedFBShares = 0;

	public int successTwitterShares = 0;
	public int rewardedTwitterShares = 0;

	/// <summary>
	/// This in-app group and the verified group below mirror each other. The verified fields are
	/// read and written through CloudStatisticsKeys members spelled with a lowercase inapp, such as
	/// totalinappVerifiedValue. The JSON key is whatever those constants hold, not these field
	/// names.
	/// </summary>
	public int inappBoughtCount = 0;
	public float totalInappValue = 0;
	public float lastInappValue = 0;
	public float lastInappGameplayTime = 0;

	public int inappVerifiedBoughtCount = 0;
	public float totalInappVerifiedValue = 0;
	public float lastInappVerifiedValue = 0;
	public float lastInappVerifiedGameplayTime = 0;

	public int totalTimeChallengesStarted = 0;
	public int totalTimeChallengesFinished = 0;
	public int totalPointsTimeChallenge = 0;
	public int totalPointsFreePlay = 0;
	
	/// <summary>
	/// The multiplayer fields and everything after them are keyed by string literals equal to the
	/// field names rather than by CloudStatisticsKeys constants. The same literals appear in the
	/// constructor, saveStatsFromCloudToPrefs and toJson, so renaming one means changing all three
	/// places.
	/// </summary>
	public int multiplayerGamesStarted = 0;
	public int multiplayerRoundsStarted = 0;
	public int multiplayerRoundsCompleted = 0;
	public int multiplayerRoundsWon = 0;
	public float multiplayerTotalTimePlayed = 0;
	public int totalPointsMultiplayer = 0;

	/// <summary>
	/// Mission counters are stored through PrefsKeysMissions and totalCombosCompleted through
	/// PrefsKeysCombo, on both the read and the write side.
	/// </summary>
	public int missionsCompleted = 0;
	public int missionsClaimed = 0;
	public int missionsPanelOpened = 0;
	public int totalCombosCompleted = 0;
    
	/// <summary>
	/// Stored through PrefsKeysMultiplayer and subtracted like the running totals in
	/// getIncrementValues. For example, local 1 against a parsed 4 gives -3.
	/// </summary>
	public int gamesWonInTheRow = 0;

	/// <summary>
	/// Per-source and per-category breakdowns of the gold and gem totals, keyed by a base name plus
	/// an enum member name. It is null after the parameterless constructor until
	/// initEmptyDetailedStats or loadFromCurrentPrefs runs. Its key set comes from the
	/// initEmptyDetailedStats template, and every method that fills it iterates that template, so
	/// keys outside it are never read or written.
	/// </summary>
	public Dictionary<string,int> detailedStats;

	/// <summary>
	/// Result of the latest getIncrementValues call on this instance. Each call replaces it with a
	/// fresh object, and it is used only to build the JSON returned by that same call.
	/// </summary>
	private CloudStatistics cloudStatsIncrementValues;
	
	/// <summary>
	/// Leaves every scalar at 0 and detailedStats null. toJson iterates detailedStats, so call
	/// initEmptyDetailedStats or loadFromCurrentPrefs before serializing an object made here.
	/// </summary>
	public CloudStatistics()
	{
		this.cloudStatsIncrementValues = null;
	}

	/// <summary>
	/// Parses a statistics dictionary into a new instance, reading each value through its ToString
	/// text. Absent keys keep the field default of 0. No prefs are read or written here, so the
	/// result reflects only the input.
	/// </summary>
	public CloudStatistics(IDictionary statistics)
	{
		this.cloudStatsIncrementValues = null;
		bool success = true;
		// Each block checks the key with BrainCloudJsonHelper, then parses the value's text
		// straight into the field. TryParse writes 0 on failure, so a present but unparsable value
		// zeroes the field. For example, "12" gives 12, while "12.5" or "3000000000" (beyond int
		// range) gives 0 for an int field.
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.launchCnt))
		{
			success = int.TryParse(statistics[CloudStatisticsKeys.launchCnt].ToString(), out launchCnt);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.rewardedFBShares))
		{
			success = int.TryParse(statistics[CloudStatisticsKeys.rewardedFBShares].ToString(), out rewardedFBShares);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.rewardedTwitterShares))
		{
			success = int.TryParse(statistics[CloudStatisticsKeys.rewardedTwitterShares].ToString(), out rewardedTwitterShares);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.successFBShares))
		{
			success = int.TryParse(statistics[CloudStatisticsKeys.successFBShares].ToString(), out successFBShares);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.successTwitterShares))
		{
			success = int.TryParse(statistics[CloudStatisticsKeys.successTwitterShares].ToString(), out successTwitterShares);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.totalApplicationActivations))
		{
			success = int.TryParse(statistics[CloudStatisticsKeys.totalApplicationActivations].ToString(), out totalApplicationActivations);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.totalGemsBought))
		{
			success = int.TryParse(statistics[CloudStatisticsKeys.totalGemsBought].ToString(), out totalGemsBought);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.totalGemsCollected))
		{
			success = int.TryParse(statistics[CloudStatisticsKeys.totalGemsCollected].ToString(), out totalGemsCollected);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.totalGemsSpent))
		{
			success = int.TryParse(statistics[CloudStatisticsKeys.totalGemsSpent].ToString(), out totalGemsSpent);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.totalGoldBought))
		{
			success = int.TryParse(statistics[CloudStatisticsKeys.totalGoldBought].ToString(), out totalGoldBought);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.totalGoldCollected))
		{
			success = int.TryParse(statistics[CloudStatisticsKeys.totalGoldCollected].ToString(), out totalGoldCollected);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.totalGoldSpent))
		{
			success = int.TryParse(statistics[CloudStatisticsKeys.totalGoldSpent].ToString(), out totalGoldSpent);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.totalLevelsLoaded))
		{
			success = int.TryParse(statistics[CloudStatisticsKeys.totalLevelsLoaded].ToString(), out totalLevelsLoaded);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.totalScenesLoaded))
		{
			success = int.TryParse(statistics[CloudStatisticsKeys.totalScenesLoaded].ToString(), out totalScenesLoaded);
		}
		// Float fields accept decimals, so "93.5" yields 93.5 here, where an int field would get
		// 0.
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.totalTimeApplicationActive))
		{
			success = float.TryParse(statistics[CloudStatisticsKeys.totalTimeApplicationActive].ToString(), out totalTimeApplicationActive);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.totalTimePlayed))
		{
			success = float.TryParse(statistics[CloudStatisticsKeys.totalTimePlayed].ToString(), out totalTimePlayed);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.inappBoughtCount))
		{
			success = int.TryParse(statistics[CloudStatisticsKeys.inappBoughtCount].ToString(), out inappBoughtCount);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.totalInappValue))
		{
			success = float.TryParse(statistics[CloudStatisticsKeys.totalInappValue].ToString(), out totalInappValue);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.lastInappValue))
		{
			success = float.TryParse(statistics[CloudStatisticsKeys.lastInappValue].ToString(), out lastInappValue);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.lastInappGameplayTime))
		{
			success = float.TryParse(statistics[CloudStatisticsKeys.lastInappGameplayTime].ToString(), out lastInappGameplayTime);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.inappVerifiedBoughtCount))
		{
			success = int.TryParse(statistics[CloudStatisticsKeys.inappVerifiedBoughtCount].ToString(), out inappVerifiedBoughtCount);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.totalinappVerifiedValue))
		{
			success = float.TryParse(statistics[CloudStatisticsKeys.totalinappVerifiedValue].ToString(), out totalInappVerifiedValue);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.lastinappVerifiedValue))
		{
			success = float.TryParse(statistics[CloudStatisticsKeys.lastinappVerifiedValue].ToString(), out lastInappVerifiedValue);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.lastinappVerifiedGameplayTime))
		{
			success = float.TryParse(statistics[CloudStatisticsKeys.lastinappVerifiedGameplayTime].ToString(), out lastInappVerifiedGameplayTime);
		}
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.totalTimeChallengesStarted))
        {
            success = int.TryParse(statistics[CloudStatisticsKeys.totalTimeChallengesStarted].ToString(), out totalTimeChallengesStarted);
        }
        if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.totalTimeChallengesFinished))
        {
            success = int.TryParse(statistics[CloudStatisticsKeys.totalTimeChallengesFinished].ToString(), out totalTimeChallengesFinished);
        }
        if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.totalPointsTimeChallenge))
        {
            success = int.TryParse(statistics[CloudStatisticsKeys.totalPointsTimeChallenge].ToString(), out totalPointsTimeChallenge);
        }
        if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,CloudStatisticsKeys.totalPointsFreePlay))
        {
            success = int.TryParse(statistics[CloudStatisticsKeys.totalPointsFreePlay].ToString(), out totalPointsFreePlay);
        }
		// The keys from here on are string literals, not CloudStatisticsKeys constants. They must
		// match the literals in saveStatsFromCloudToPrefs and toJson exactly, including case.
		if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,"multiplayerGamesStarted"))
        { 
            success = int.TryParse(statistics["multiplayerGamesStarted"].ToString(), out multiplayerGamesStarted);
        }
        if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,"multiplayerRoundsCompleted"))
        {
            success = int.TryParse(statistics["multiplayerRoundsCompleted"].ToString(), out multiplayerRoundsCompleted);
        }
        if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,"multiplayerRoundsStarted"))
        {
            success = int.TryParse(statistics["multiplayerRoundsStarted"].ToString(), out multiplayerRoundsStarted);
        }
        if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,"multiplayerRoundsWon"))
        {
            success = int.TryParse(statistics["multiplayerRoundsWon"].ToString(), out multiplayerRoundsWon);
        }
        if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,"multiplayerTotalTimePlayed"))
        {
            success = float.TryParse(statistics["multiplayerTotalTimePlayed"].ToString(), out multiplayerTotalTimePlayed);
        }
        if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,"totalPointsMultiplayer"))
        {
            success = int.TryParse(statistics["totalPointsMultiplayer"].ToString(), out totalPointsMultiplayer);
        }
        if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,"missionsCompleted"))
        {
            success = int.TryParse(statistics["missionsCompleted"].ToString(), out missionsCompleted);
        }
        if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,"missionsClaimed"))
        {
            success = int.TryParse(statistics["missionsClaimed"].ToString(), out missionsClaimed);
        }
        if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,"missionsPanelOpened"))
        {
            success = int.TryParse(statistics["missionsPanelOpened"].ToString(), out missionsPanelOpened);
        }
        if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,"totalCombosCompleted"))
        {
            success = int.TryParse(statistics["totalCombosCompleted"].ToString(), out totalCombosCompleted);
        }
        if(BrainCloudJsonHelper.tDictionaryContainsKey(statistics,"gamesWonInTheRow"))
        {
            success = int.TryParse(statistics["gamesWonInTheRow"].ToString(), out gamesWonInTheRow);
        }
		// Detailed stats come last. The template supplies the key list and each key is looked up
		// in the input, so input keys outside the template are ignored and template keys missing
		// from the input become 0.
		initEmptyDetailedStats();
		// Filling a separate dictionary and swapping it in at the end avoids writing into
		// detailedStats while the foreach below enumerates it.
		Dictionary<string,int> tempStats = new Dictionary<string, int>();
		foreach(KeyValuePair<string,int> stat in detailedStats)
		{
			readDetailedStats(statistics,stat.Key,tempStats);
		}
		detailedStats = tempStats;
	}

    /// <summary>
    /// Builds the fixed key template for detailedStats by joining a base stat name with an enum
    /// member name, and sets each entry to 0. For example, "totalGoldCollected" +
    /// ResourcesSource.Bonus.ToString() gives "totalGoldCollectedBonus". Any previous detailedStats
    /// contents are discarded. The constructor, loadFromCurrentPrefs, getIncrementValues and
    /// saveDetailedStatsToPrefs all take their keys from this list, so a key added here is picked
    /// up by all of them and by toJson.
    /// </summary>
    void initEmptyDetailedStats()
    {
		Dictionary<string,int> tempDetailedStats = new Dictionary<string, int>();
		// Gold collected, split by ResourcesSource. This list has no Mission entry while the gems
		// list below does, so only gems get a mission breakdown.
		setEmptyDetailedStat(tempDetailedStats,"totalGoldCollected" + PrefsKeysMain.ResourcesSource.Bonus.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGoldCollected" + PrefsKeysMain.ResourcesSource.Collected.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGoldCollected" + PrefsKeysMain.ResourcesSource.Combo.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGoldCollected" + PrefsKeysMain.ResourcesSource.Interaction.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGoldCollected" + PrefsKeysMain.ResourcesSource.Multiplayer.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGoldCollected" + PrefsKeysMain.ResourcesSource.SocialReward.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGoldCollected" + PrefsKeysMain.ResourcesSource.TimeChallege.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGoldCollected" + PrefsKeysMain.ResourcesSource.Multiplayer.ToString());
		
		// Gems collected, split by ResourcesSource, with the same base-name-plus-member key format
		// as gold.
		setEmptyDetailedStat(tempDetailedStats,"totalGemsCollected" + PrefsKeysMain.ResourcesSource.Multiplayer.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGemsCollected" + PrefsKeysMain.ResourcesSource.Mission.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGemsCollected" + PrefsKeysMain.ResourcesSource.Bonus.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGemsCollected" + PrefsKeysMain.ResourcesSource.Collected.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGemsCollected" + PrefsKeysMain.ResourcesSource.Combo.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGemsCollected" + PrefsKeysMain.ResourcesSource.Interaction.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGemsCollected" + PrefsKeysMain.ResourcesSource.Multiplayer.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGemsCollected" + PrefsKeysMain.ResourcesSource.SocialReward.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGemsCollected" + PrefsKeysMain.ResourcesSource.TimeChallege.ToString());
	
		// Gold and gems spent are both split by PurchaseCategory over the same six categories:
		// Character, Collar, Glasses, Hat, Level and Shoes.
		setEmptyDetailedStat(tempDetailedStats,"totalGoldSpent" + PrefsKeysMain.PurchaseCategory.Character.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGoldSpent" + PrefsKeysMain.PurchaseCategory.Collar.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGoldSpent" + PrefsKeysMain.PurchaseCategory.Glasses.ToString());	
		setEmptyDetailedStat(tempDetailedStats,"totalGoldSpent" + PrefsKeysMain.PurchaseCategory.Hat.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGoldSpent" + PrefsKeysMain.PurchaseCategory.Level.ToString());	
		setEmptyDetailedStat(tempDetailedStats,"totalGoldSpent" + PrefsKeysMain.PurchaseCategory.Shoes.ToString());
		
		setEmptyDetailedStat(tempDetailedStats,"totalGemsSpent" + PrefsKeysMain.PurchaseCategory.Character.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGemsSpent" + PrefsKeysMain.PurchaseCategory.Collar.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGemsSpent" + PrefsKeysMain.PurchaseCategory.Glasses.ToString());	
		setEmptyDetailedStat(tempDetailedStats,"totalGemsSpent" + PrefsKeysMain.PurchaseCategory.Hat.ToString());
		setEmptyDetailedStat(tempDetailedStats,"totalGemsSpent" + PrefsKeysMain.PurchaseCategory.Level.ToString());	
		setEmptyDetailedStat(tempDetailedStats,"totalGemsSpent" + PrefsKeysMain.PurchaseCategory.Shoes.ToString());

		// The reference is replaced rather than the old dictionary cleared, so code still holding
		// the previous dictionary keeps its values.
		detailedStats = tempDetailedStats;
    }

	/// <summary>
	/// Uses the indexer rather than Add, so listing a key twice sets it to 0 again instead of
	/// throwing.
	/// </summary>
	void setEmptyDetailedStat(Dictionary<string,int> stats, string key)
	{
		stats[key] = 0;
	}

	/// <summary>
	/// Copies one detailed value from input into tempDict, so every requested key ends up present
	/// in tempDict. A missing key gives 0. A present value that int.TryParse rejects also gives 0,
	/// because TryParse sets its out value to 0 on failure.
	/// </summary>
	void readDetailedStats(IDictionary input,string key,Dictionary<string,int> tempDict)
	{
			if(BrainCloudJsonHelper.tDictionaryContainsKey(input,key))
			{
				int val = 0;
				bool success = int.TryParse(input[key].ToString(),out val);
				tempDict[key] = val;
			}
			else
			{
				tempDict[key] = 0;
			}
	}

	/// <summary>
	/// Writes this instance's detailed values minus those of currentCloudStats into
	/// cloudIncrementValues. It looks up every key of this.detailedStats in
	/// currentCloudStats.detailedStats, so both must come from the initEmptyDetailedStats template.
	/// A key present only on this side would throw KeyNotFoundException.
	/// </summary>
	void setIncrementValuesForDetailedStats(CloudStatistics currentCloudStats, CloudStatistics cloudIncrementValues)
	{
		Dictionary<string,int> tempStats = new Dictionary<string, int>();
        foreach(KeyValuePair<string,int> stat in detailedStats)
        {
            // For example, local totalGemsSpentHat 40 against a parsed 25 gives 15. If the parsed
            // side is ahead, say 30 against a local 25, the increment is -5.
            tempStats[stat.Key] = stat.Value - currentCloudStats.detailedStats[stat.Key];
        }
        // Replaces the empty template that getIncrementValues gave the increment object.
        cloudIncrementValues.detailedStats = tempStats;
	}
	
	/// <summary>
	/// Computes how far the local prefs have moved past the given totals and returns the
	/// differences as JSON. As side effects, it overwrites every field of this instance with
	/// current prefs values and replaces cloudStatsIncrementValues. The dictionary is parsed by the
	/// IDictionary constructor, so a missing or unparsable value there counts as 0 and the whole
	/// local value becomes the increment.
	/// </summary>
	public JsonData getIncrementValues(IDictionary cloudStats)
    {
        // Loading prefs first makes this object the local side of every subtraction below. Without
        // it, the fields would hold whatever they held before this call.
        loadFromCurrentPrefs();
        CloudStatistics cloudStatsDict = new CloudStatistics(cloudStats);
        // A fresh object per call. It gets the detailed template right away, so its detailedStats
        // is non-null until setIncrementValuesForDetailedStats replaces it at the end.
        this.cloudStatsIncrementValues = new CloudStatistics();
		this.cloudStatsIncrementValues.initEmptyDetailedStats();
        // Each scalar increment is local minus parsed. For example, local launchCnt 12 against a
        // parsed 10 gives 2. With no launchCnt key in the dictionary, the increment is the full
        // 12.
        cloudStatsIncrementValues.launchCnt = this.launchCnt - cloudStatsDict.launchCnt;
        cloudStatsIncrementValues.rewardedFBShares = this.rewardedFBShares - cloudStatsDict.rewardedFBShares;
        cloudStatsIncrementValues.rewardedTwitterShares = this.rewardedTwitterShares - cloudStatsDict.rewardedTwitterShares;
        cloudStatsIncrementValues.successFBShares = this.successFBShares - cloudStatsDict.successFBShares;
        cloudStatsIncrementValues.successTwitterShares = this.successTwitterShares - cloudStatsDict.successTwitterShares;
        cloudStatsIncrementValues.totalApplicationActivations = this.totalApplicationActivations - cloudStatsDict.totalApplicationActivations;
        cloudStatsIncrementValues.totalGemsBought = this.totalGemsBought - cloudStatsDict.totalGemsBought;
        cloudStatsIncrementValues.totalGemsCollected = this.totalGemsCollected - cloudStatsDict.totalGemsCollected;
        cloudStatsIncrementValues.totalGemsSpent = this.totalGemsSpent - cloudStatsDict.totalGemsSpent;
        cloudStatsIncrementValues.totalGoldBought = this.totalGoldBought - cloudStatsDict.totalGoldBought;
        cloudStatsIncrementValues.totalGoldCollected = this.totalGoldCollected - cloudStatsDict.totalGoldCollected;
        cloudStatsIncrementValues.totalGoldSpent = this.totalGoldSpent - cloudStatsDict.totalGoldSpent;
        cloudStatsIncrementValues.totalLevelsLoaded = this.totalLevelsLoaded - cloudStatsDict.totalLevelsLoaded;
        cloudStatsIncrementValues.totalScenesLoaded = this.totalScenesLoaded - cloudStatsDict.totalScenesLoaded;
        // Float fields subtract the same way. For example, local totalTimePlayed 540.5 against a
        // parsed 500 gives 40.5.
        cloudStatsIncrementValues.totalTimeApplicationActive = this.totalTimeApplicationActive - cloudStatsDict.totalTimeApplicationActive;
        cloudStatsIncrementValues.totalTimePlayed = this.totalTimePlayed - cloudStatsDict.totalTimePlayed;
        cloudStatsIncrementValues.inappBoughtCount = this.inappBoughtCount - cloudStatsDict.inappBoughtCount;
        cloudStatsIncrementValues.totalInappValue = this.totalInappValue - cloudStatsDict.totalInappValue;
        // The last-purchase value and gameplay-time fields are sent as local minus parsed, the
        // same way as the running totals.
        cloudStatsIncrementValues.lastInappValue = this.lastInappValue - cloudStatsDict.lastInappValue;
        cloudStatsIncrementValues.lastInappGameplayTime = this.lastInappGameplayTime - cloudStatsDict.lastInappGameplayTime;
        cloudStatsIncrementValues.inappVerifiedBoughtCount = this.inappVerifiedBoughtCount - cloudStatsDict.inappVerifiedBoughtCount;
        cloudStatsIncrementValues.totalInappVerifiedValue = this.totalInappVerifiedValue - cloudStatsDict.totalInappVerifiedValue;
        cloudStatsIncrementValues.lastInappVerifiedValue = this.lastInappVerifiedValue - cloudStatsDict.lastInappVerifiedValue;
        cloudStatsIncrementValues.lastInappVerifiedGameplayTime = this.lastInappVerifiedGameplayTime - cloudStatsDict.lastInappVerifiedGameplayTime;
        cloudStatsIncrementValues.totalTimeChallengesStarted = this.totalTimeChallengesStarted - cloudStatsDict.totalTimeChallengesStarted;
        cloudStatsIncrementValues.totalTimeChallengesFinished = this.totalTimeChallengesFinished - cloudStatsDict.totalTimeChallengesFinished;
        cloudStatsIncrementValues.totalPointsTimeChallenge = this.totalPointsTimeChallenge - cloudStatsDict.totalPointsTimeChallenge;
        cloudStatsIncrementValues.totalPointsFreePlay = this.totalPointsFreePlay - cloudStatsDict.totalPointsFreePlay;
        cloudStatsIncrementValues.multiplayerGamesStarted = this.multiplayerGamesStarted - cloudStatsDict.multiplayerGamesStarted;
        cloudStatsIncrementValues.multiplayerRoundsCompleted = this.multiplayerRoundsCompleted - cloudStatsDict.multiplayerRoundsCompleted;
        cloudStatsIncrementValues.multiplayerRoundsStarted = this.multiplayerRoundsStarted - cloudStatsDict.multiplayerRoundsStarted;
        cloudStatsIncrementValues.multiplayerRoundsWon = this.multiplayerRoundsWon - cloudStatsDict.multiplayerRoundsWon;
        cloudStatsIncrementValues.multiplayerTotalTimePlayed = this.multiplayerTotalTimePlayed - cloudStatsDict.multiplayerTotalTimePlayed;
        cloudStatsIncrementValues.totalPointsMultiplayer = this.totalPointsMultiplayer - cloudStatsDict.totalPointsMultiplayer;
        cloudStatsIncrementValues.missionsCompleted = this.missionsCompleted - cloudStatsDict.missionsCompleted;
        cloudStatsIncrementValues.missionsClaimed = this.missionsClaimed - cloudStatsDict.missionsClaimed;
        cloudStatsIncrementValues.missionsPanelOpened = this.missionsPanelOpened - cloudStatsDict.missionsPanelOpened;
		cloudStatsIncrementValues.totalCombosCompleted = this.totalCombosCompleted - cloudStatsDict.totalCombosCompleted;
        cloudStatsIncrementValues.gamesWonInTheRow = this.gamesWonInTheRow - cloudStatsDict.gamesWonInTheRow;
		// Detailed stats are differenced last, against cloudStatsDict's parsed values. Both sides
		// were built from the same template, so every key lookup finds a match.
		setIncrementValuesForDetailedStats(cloudStatsDict,cloudStatsIncrementValues);
		return cloudStatsIncrementValues.toJson();
    }

    /// <summary>
    /// Copies a statistics JsonData into local prefs one stat at a time, then refreshes the mission
    /// summary and stores the detailed per-source values. Unlike the IDictionary constructor, this
    /// skips a value that fails to parse, so the existing pref keeps its value instead of becoming
    /// 0. Keys absent from stats leave their prefs untouched as well.
    /// </summary>
    public static void saveStatsFromCloudToPrefs(JsonData stats)
    {
        // This instance only serves as the target for the out arguments. It is never returned or
        // serialized.
        CloudStatistics cloudStats = new CloudStatistics();
        bool success = true;
        // Every block follows this pattern: JsonDataContainsKey checks presence, TryParse reads
        // the value's text into cloudStats, and only a successful parse calls the prefs setter.
        // For example, "5" stores 5, while "five" leaves the pref as it was.
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.inappBoughtCount))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.inappBoughtCount].ToString(), out cloudStats.inappBoughtCount);
            if (success)
                PrefsKeysMain.setInapsBought(cloudStats.inappBoughtCount);

        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.totalInappValue))
        {
            success = float.TryParse(stats[CloudStatisticsKeys.totalInappValue].ToString(), out cloudStats.totalInappValue);
            if (success)
                PrefsKeysMain.setInapsValue(cloudStats.totalInappValue);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.lastInappValue))
        {
            success = float.TryParse(stats[CloudStatisticsKeys.lastInappValue].ToString(), out cloudStats.lastInappValue);
            if (success)
                PrefsKeysMain.setLastInappValue(cloudStats.lastInappValue);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.lastInappGameplayTime))
        {
            success = float.TryParse(stats[CloudStatisticsKeys.lastInappGameplayTime].ToString(), out cloudStats.lastInappGameplayTime);
            if (success)
                PrefsKeysMain.setLastInappGameplayTime(cloudStats.lastInappGameplayTime);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.inappVerifiedBoughtCount))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.inappVerifiedBoughtCount].ToString(), out cloudStats.inappVerifiedBoughtCount);
            if (success)
                PrefsKeysMain.setinapsVerifiedBought(cloudStats.inappVerifiedBoughtCount);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.totalinappVerifiedValue))
        {
            success = float.TryParse(stats[CloudStatisticsKeys.totalinappVerifiedValue].ToString(), out cloudStats.totalInappVerifiedValue);
            if (success)
                PrefsKeysMain.setinapsVerifiedValue(cloudStats.totalInappVerifiedValue);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.lastinappVerifiedValue))
        {
            success = float.TryParse(stats[CloudStatisticsKeys.lastinappVerifiedValue].ToString(), out cloudStats.lastInappVerifiedValue);
            if (success)
                PrefsKeysMain.setLastinappVerifiedValue(cloudStats.lastInappVerifiedValue);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.lastinappVerifiedGameplayTime))
        {
            success = float.TryParse(stats[CloudStatisticsKeys.lastinappVerifiedGameplayTime].ToString(), out cloudStats.lastInappVerifiedGameplayTime);
            if (success)
                PrefsKeysMain.setLastinappVerifiedGameplayTime(cloudStats.lastInappVerifiedGameplayTime);

        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.launchCnt))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.launchCnt].ToString(), out cloudStats.launchCnt);
            if (success)
                PrefsKeysMain.setLaunchCnt(cloudStats.launchCnt);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.rewardedFBShares))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.rewardedFBShares].ToString(), out cloudStats.rewardedFBShares);
            if (success)
                PrefsKeysMain.setRewardedFBShares(cloudStats.rewardedFBShares);

        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.rewardedTwitterShares))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.rewardedTwitterShares].ToString(), out cloudStats.rewardedTwitterShares);
            if (success)
                PrefsKeysMain.setRewardedTwitterShares(cloudStats.rewardedTwitterShares);

        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.successFBShares))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.successFBShares].ToString(), out cloudStats.successFBShares);
            if (success)
                PrefsKeysMain.setSuccessFBShares(cloudStats.successFBShares);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.successTwitterShares))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.successTwitterShares].ToString(), out cloudStats.successTwitterShares);
            if (success)
                PrefsKeysMain.setSuccessTwitterShares(cloudStats.successTwitterShares);

        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.totalApplicationActivations))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.totalApplicationActivations].ToString(), out cloudStats.totalApplicationActivations);

            if (success)
                PrefsKeysMain.setTotalAppActiveCnt(cloudStats.totalApplicationActivations);

        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.totalGemsBought))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.totalGemsBought].ToString(), out cloudStats.totalGemsBought);

            if (success)
                PrefsKeysMain.setTotalGemsBought(cloudStats.totalGemsBought);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.totalGemsCollected))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.totalGemsCollected].ToString(), out cloudStats.totalGemsCollected);

            if (success)
                PrefsKeysMain.setTotalGemsCollected(cloudStats.totalGemsCollected);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.totalGemsSpent))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.totalGemsSpent].ToString(), out cloudStats.totalGemsSpent);
            if (success)
                PrefsKeysMain.setTotalGemsSpent(cloudStats.totalGemsSpent);

        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.totalGoldBought))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.totalGoldBought].ToString(), out cloudStats.totalGoldBought);

            if (success)
                PrefsKeysMain.setTotalGoldBought(cloudStats.totalGoldBought);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.totalGoldCollected))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.totalGoldCollected].ToString(), out cloudStats.totalGoldCollected);

            if (success)
                PrefsKeysMain.setTotalGoldCollected(cloudStats.totalGoldCollected);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.totalGoldSpent))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.totalGoldSpent].ToString(), out cloudStats.totalGoldSpent);
            if (success)
                PrefsKeysMain.setTotalGoldSpent(cloudStats.totalGoldSpent);

        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.totalLevelsLoaded))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.totalLevelsLoaded].ToString(), out cloudStats.totalLevelsLoaded);

            if (success)
                PrefsKeysMain.setLevelsLoaded(cloudStats.totalLevelsLoaded);
        }

        // Free-play and time-challenge stats are written through PrefsKeys, not PrefsKeysMain.
        // loadFromCurrentPrefs reads them from the same class, so the write and read sides stay
        // paired.
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.totalPointsFreePlay))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.totalPointsFreePlay].ToString(), out cloudStats.totalPointsFreePlay);

            if (success)
                PrefsKeys.setTotalPointsFreePlay(cloudStats.totalPointsFreePlay);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.totalPointsTimeChallenge))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.totalPointsTimeChallenge].ToString(), out cloudStats.totalPointsTimeChallenge);

            if (success)
                PrefsKeys.setTotalPointsTimeChallenge(cloudStats.totalPointsTimeChallenge);

        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.totalScenesLoaded))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.totalScenesLoaded].ToString(), out cloudStats.totalScenesLoaded);

            if (success)
                PrefsKeysMain.setScenesLoaded(cloudStats.totalScenesLoaded);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.totalTimeApplicationActive))
        {
            success = float.TryParse(stats[CloudStatisticsKeys.totalTimeApplicationActive].ToString(), out cloudStats.totalTimeApplicationActive);

            if (success)
                PrefsKeysMain.setTotalTimeAppActive(cloudStats.totalTimeApplicationActive);


        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.totalTimeChallengesFinished))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.totalTimeChallengesFinished].ToString(), out cloudStats.totalTimeChallengesFinished);

            if (success)
                PrefsKeys.setTimeChallengesFinished(cloudStats.totalTimeChallengesFinished);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.totalTimeChallengesStarted))
        {
            success = int.TryParse(stats[CloudStatisticsKeys.totalTimeChallengesStarted].ToString(), out cloudStats.totalTimeChallengesStarted);

            if (success)
                PrefsKeys.setTimeChallengesStarted(cloudStats.totalTimeChallengesStarted);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, CloudStatisticsKeys.totalTimePlayed))
        {
            success = float.TryParse(stats[CloudStatisticsKeys.totalTimePlayed].ToString(), out cloudStats.totalTimePlayed);

            if (success)
                PrefsKeysMain.setTotalTimePlayed(cloudStats.totalTimePlayed);
        }
        // The literal keys must match those in the constructor and toJson. Each stat is written
        // through the same prefs class loadFromCurrentPrefs reads it from: PrefsKeysMultiplayer,
        // PrefsKeysMissions or PrefsKeysCombo.
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, "multiplayerGamesStarted"))
        {
            success = int.TryParse(stats["multiplayerGamesStarted"].ToString(), out cloudStats.multiplayerGamesStarted);

            if (success)
                PrefsKeysMultiplayer.setMultiplayerGamesStarted(cloudStats.multiplayerGamesStarted);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, "multiplayerRoundsCompleted"))
        {
            success = int.TryParse(stats["multiplayerRoundsCompleted"].ToString(), out cloudStats.multiplayerRoundsCompleted);

            if (success)
                PrefsKeysMultiplayer.setMultiplayerRoundsCompleted(cloudStats.multiplayerRoundsCompleted);

        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, "multiplayerRoundsStarted"))
        {
            success = int.TryParse(stats["multiplayerRoundsStarted"].ToString(), out cloudStats.multiplayerRoundsStarted);

            if (success)
                PrefsKeysMultiplayer.setMultiplayerRoundsStarted(cloudStats.multiplayerRoundsStarted);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, "multiplayerRoundsWon"))
        {
            success = int.TryParse(stats["multiplayerRoundsWon"].ToString(), out cloudStats.multiplayerRoundsWon);

            if (success)
                PrefsKeysMultiplayer.setMultiplayerRoundsWon(cloudStats.multiplayerRoundsWon);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, "multiplayerTotalTimePlayed"))
        {
            success = float.TryParse(stats["multiplayerTotalTimePlayed"].ToString(), out cloudStats.multiplayerTotalTimePlayed);

            if (success)
                PrefsKeysMultiplayer.setMultiplayerTotalTimePlayed(cloudStats.multiplayerTotalTimePlayed);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, "totalPointsMultiplayer"))
        {
            success = int.TryParse(stats["totalPointsMultiplayer"].ToString(), out cloudStats.totalPointsMultiplayer);

            if (success)
                PrefsKeysMultiplayer.setTotalPointsMultiplayer(cloudStats.totalPointsMultiplayer);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, "missionsCompleted"))
        {
            success = int.TryParse(stats["missionsCompleted"].ToString(), out cloudStats.missionsCompleted);

            if (success)
                PrefsKeysMissions.setMissionsCompleted(cloudStats.missionsCompleted);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, "missionsClaimed"))
        {
            success = int.TryParse(stats["missionsClaimed"].ToString(), out cloudStats.missionsClaimed);

            if (success)
                PrefsKeysMissions.setMissionsClaimed(cloudStats.missionsClaimed);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, "missionsPanelOpened"))
        {
            success = int.TryParse(stats["missionsPanelOpened"].ToString(), out cloudStats.missionsPanelOpened);

            if (success)
                PrefsKeysMissions.setMissionsPanelOpened(cloudStats.missionsPanelOpened);
        }
        if (BrainCloudJsonHelper.JsonDataContainsKey(stats, "totalCombosCompleted"))
        {
            success = int.TryParse(stats["totalCombosCompleted"].ToString(), out cloudStats.totalCombosCompleted);

            if (success)
								PrefsKeysCombo.setTotalCombosCompleted(cloudStats.totalCombosCompleted);
        }
        if(BrainCloudJsonHelper.JsonDataContainsKey(stats,"gamesWonInTheRow"))
        {
            success = int.TryParse(stats["gamesWonInTheRow"].ToString(), out cloudStats.gamesWonInTheRow);

            if (success)
                PrefsKeysMultiplayer.setGamesWonInTheRow(cloudStats.gamesWonInTheRow);
        }
		// Runs after all the scalar prefs above, including the mission counters, have been
		// written, but before the detailed stats are saved.
		MissionController.Instance.refreshMissionSummaryAfterLogin();
		saveDetailedStatsToPrefs(stats);		
    }

	/// <summary>
	/// Writes each detailed stat found in stats to SimpleCrypt under its template key. For example,
	/// a "totalGoldSpentHat" value of "150" is stored as 150 under totalGoldSpentHat. The key list
	/// comes from a throwaway instance's initEmptyDetailedStats, so keys in stats outside that
	/// template are ignored. Missing or unparsable values leave the stored value unchanged.
	/// </summary>
	static void saveDetailedStatsToPrefs(JsonData stats)
	{
		CloudStatistics cloudStats = new CloudStatistics();
		cloudStats.initEmptyDetailedStats();
		foreach(KeyValuePair<string,int> entry in cloudStats.detailedStats)
		{
			if (BrainCloudJsonHelper.JsonDataContainsKey(stats, entry.Key))
			{
				int val = 0;
				bool success = int.TryParse(stats[entry.Key].ToString(), out val);
				if (success)
					SimpleCrypt.SetInt(entry.Key, val);
			}
		}
	}

	/// <summary>
	/// Fills every field of this instance from local prefs, passing 0 as the default to the getters
	/// that take one, and rebuilds detailedStats from SimpleCrypt. getIncrementValues calls this
	/// first, so these getters supply the local side of every difference.
	/// </summary>
	public void loadFromCurrentPrefs()
	{
        // The template must be built first, because the loop at the end reads only the keys it
        // contains.
        initEmptyDetailedStats();
        launchCnt = PrefsKeysMain.getLaunchCnt(0);
        totalTimePlayed = PrefsKeysMain.getTotalTimePlayed(0);
        totalTimeApplicationActive = PrefsKeysMain.getTotalTimeAppActive();
        totalLevelsLoaded = PrefsKeysMain.getLevelsLoaded(0);
        totalScenesLoaded = PrefsKeysMain.getScenesLoaded(0);
        totalApplicationActivations = PrefsKeysMain.getTotalAppActiveCnt(0);

        totalGoldCollected = PrefsKeysMain.getTotalGoldCollected(0);
        totalGemsCollected = PrefsKeysMain.getTotalGemsCollected(0);
      
        totalGoldBought = PrefsKeysMain.getTotalGoldBought(0);
        totalGemsBought = PrefsKeysMain.getTotalGemsBought(0);
	
        totalGemsSpent = PrefsKeysMain.getTotalGemsSpent(0);
        totalGoldSpent = PrefsKeysMain.getTotalGoldSpent(0);
	
        successFBShares = PrefsKeysMain.getSuccessFBShares(0);
        rewardedFBShares = PrefsKeysMain.getRewardedFBShares(0);
	
        successTwitterShares = PrefsKeysMain.getSuccessTwitterShares(0);
        rewardedTwitterShares = PrefsKeysMain.getRewardedTwitterShares(0);
	
        inappBoughtCount = PrefsKeysMain.getInapsBought(0);
        totalInappValue = PrefsKeysMain.getInapsValue(0);
        lastInappValue = PrefsKeysMain.getLastInappValue(0);
        lastInappGameplayTime = PrefsKeysMain.getLastInappGameplayTime(0);
	
        inappVerifiedBoughtCount = PrefsKeysMain.getinapsVerifiedBought(0);
        totalInappVerifiedValue = PrefsKeysMain.getinapsVerifiedValue(0);
        lastInappVerifiedValue = PrefsKeysMain.getLastinappVerifiedValue(0);
        lastInappVerifiedGameplayTime = PrefsKeysMain.getLastinappVerifiedGameplayTime(0);
	
        // Time-challenge and free-play values come from PrefsKeys, matching the setters that
        // saveStatsFromCloudToPrefs uses.
        totalTimeChallengesStarted = PrefsKeys.getTimeChallengesStarted(0);
        totalTimeChallengesFinished = PrefsKeys.getTimeChallengesFinished(0);
        totalPointsTimeChallenge = PrefsKeys.getTotalPointsTimeChallenge(0);
        totalPointsFreePlay = PrefsKeys.getTotalPointsFreePlay(0);

		multiplayerGamesStarted = PrefsKeysMultiplayer.getMultiplayerGamesStarted(0);
		multiplayerRoundsCompleted = PrefsKeysMultiplayer.getMultiplayerRoundsCompleted(0);
		multiplayerRoundsStarted = PrefsKeysMultiplayer.getMultiplayerRoundsStarted(0);
		multiplayerRoundsWon = PrefsKeysMultiplayer.getMultiplayerRoundsWon(0);
		multiplayerTotalTimePlayed = PrefsKeysMultiplayer.getMultiplayerTotalTimePlayed(0);
		totalPointsMultiplayer = PrefsKeysMultiplayer.getTotalPointsMultiplayer(0);

		missionsCompleted = PrefsKeysMissions.getMissionsCompleted(0);
		missionsClaimed = PrefsKeysMissions.getMissionsClaimed(0);
		missionsPanelOpened = PrefsKeysMissions.getMissionsPanelOpened(0);

		totalCombosCompleted = PrefsKeysCombo.getTotalCombosCompleted(0);

		gamesWonInTheRow = PrefsKeysMultiplayer.getGamesWonInTheRow(0);
			
		// Each detailed key is read from SimpleCrypt with a default of 0 into a new dictionary.
		// That dictionary then replaces the template, so detailedStats is never written during its
		// own enumeration.
		Dictionary<string,int> tempDict = new Dictionary<string, int>();
		foreach(KeyValuePair<string,int> stat in detailedStats)
		{
			tempDict[stat.Key] = SimpleCrypt.GetInt(stat.Key,0);
		}
		detailedStats = tempDict;
	}

	/// <summary>
	/// Serializes every scalar, followed by every detailedStats entry, into a LitJson object.
	/// detailedStats must be non-null, so an instance from the parameterless constructor needs
	/// initEmptyDetailedStats or loadFromCurrentPrefs first. The key names written here are the
	/// ones the IDictionary constructor and saveStatsFromCloudToPrefs look up.
	/// </summary>
	public JsonData toJson()
	{
		JsonData jsonCloudStats = new JsonData();

		// Assigning through the string indexer turns the empty JsonData into a JSON object, with
		// one property per key.
		jsonCloudStats[CloudStatisticsKeys.launchCnt] = this.launchCnt;
		jsonCloudStats[CloudStatisticsKeys.rewardedFBShares] = this.rewardedFBShares;
		jsonCloudStats[CloudStatisticsKeys.rewardedTwitterShares] = this.rewardedTwitterShares;
		jsonCloudStats[CloudStatisticsKeys.successFBShares] = this.successFBShares;
		jsonCloudStats[CloudStatisticsKeys.successTwitterShares] = this.successTwitterShares;
		jsonCloudStats[CloudStatisticsKeys.totalApplicationActivations] = this.totalApplicationActivations;
		jsonCloudStats[CloudStatisticsKeys.totalGemsBought] = this.totalGemsBought;
		jsonCloudStats[CloudStatisticsKeys.totalGemsCollected] = this.totalGemsCollected;
		jsonCloudStats[CloudStatisticsKeys.totalGemsSpent] = this.totalGemsSpent;
		jsonCloudStats[CloudStatisticsKeys.totalGoldBought] = this.totalGoldBought;
		jsonCloudStats[CloudStatisticsKeys.totalGoldCollected] = this.totalGoldCollected;
		jsonCloudStats[CloudStatisticsKeys.totalGoldSpent] = this.totalGoldSpent;
		jsonCloudStats[CloudStatisticsKeys.totalLevelsLoaded] = this.totalLevelsLoaded;
		jsonCloudStats[CloudStatisticsKeys.totalScenesLoaded] = this.totalScenesLoaded;
		jsonCloudStats[CloudStatisticsKeys.totalTimeApplicationActive] = this.totalTimeApplicationActive;
		jsonCloudStats[CloudStatisticsKeys.totalTimePlayed] = this.totalTimePlayed;
		jsonCloudStats[CloudStatisticsKeys.inappBoughtCount] = this.inappBoughtCount;
		jsonCloudStats[CloudStatisticsKeys.totalInappValue] = this.totalInappValue;
		jsonCloudStats[CloudStatisticsKeys.lastInappValue] = this.lastInappValue;
		jsonCloudStats[CloudStatisticsKeys.lastInappGameplayTime] = this.lastInappGameplayTime;
		jsonCloudStats[CloudStatisticsKeys.inappVerifiedBoughtCount] = this.inappVerifiedBoughtCount;
		jsonCloudStats[CloudStatisticsKeys.totalinappVerifiedValue] = this.totalInappVerifiedValue;
		jsonCloudStats[CloudStatisticsKeys.lastinappVerifiedValue] = this.lastInappVerifiedValue;
		jsonCloudStats[CloudStatisticsKeys.lastinappVerifiedGameplayTime] = this.lastInappVerifiedGameplayTime;
		jsonCloudStats[CloudStatisticsKeys.totalTimeChallengesStarted] = this.totalTimeChallengesStarted;
		jsonCloudStats[CloudStatisticsKeys.totalTimeChallengesFinished] = this.totalTimeChallengesFinished;
		jsonCloudStats[CloudStatisticsKeys.totalPointsTimeChallenge] = this.totalPointsTimeChallenge;
		jsonCloudStats[CloudStatisticsKeys.totalPointsFreePlay] = this.totalPointsFreePlay;
		jsonCloudStats["multiplayerGamesStarted"] = this.multiplayerGamesStarted;
		jsonCloudStats["multiplayerRoundsCompleted"] = this.multiplayerRoundsCompleted;
		jsonCloudStats["multiplayerRoundsStarted"] = this.multiplayerRoundsStarted;
		jsonCloudStats["multiplayerRoundsWon"] = this.multiplayerRoundsWon;
		jsonCloudStats["multiplayerTotalTimePlayed"] = this.multiplayerTotalTimePlayed;
		jsonCloudStats["totalPointsMultiplayer"] = this.totalPointsMultiplayer;
		jsonCloudStats["missionsCompleted"] = this.missionsCompleted;
		jsonCloudStats["missionsClaimed"] = this.missionsClaimed;
		jsonCloudStats["missionsPanelOpened"] = this.missionsPanelOpened;
		jsonCloudStats["totalCombosCompleted"] = this.totalCombosCompleted;
		jsonCloudStats["gamesWonInTheRow"] = this.gamesWonInTheRow;
        // Detailed keys go into the same flat object as the scalars. If one ever equals a scalar
        // key, the later write here wins.
        foreach(KeyValuePair<string,int> entry in detailedStats)
		{
            jsonCloudStats[entry.Key] = entry.Value;
		} 
		// ToJson returns the serialized text as a string, which LitJson's implicit string
		// conversion wraps for the JsonData return type. Callers therefore receive a JsonData
		// holding that JSON text rather than the object built above.
		return jsonCloudStats.ToJson();
	}
}
