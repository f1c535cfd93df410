/*
 * Holds the string keys for statistics, stuff fields and cloud sync bookkeeping. It also has
 * static getters and setters that read and write cloud entity ids, change flags and a login flag
 * through SimpleCrypt. Booleans are stored as the integers 1 and 0, and the getters treat only 1
 * as true. The classes derive from MonoBehaviour, but everything here is reached through static
 * members.
 */
using UnityEngine;

#region basic storage keys

public class CloudStatisticsKeys : MonoBehaviour 
{
	/// <summary>
	/// Statistic key names. The static string fields can be reassigned at runtime, while the const
	/// fields further down are fixed at compile time.
	/// </summary>
	public static string launchCnt				      		= "launch_cnt";

	public static string totalTimePlayed			  		= "totalTimePlayed";
	public static string totalTimeApplicationActive   		= "totalTimeAppActive";
	
	public static string totalLevelsLoaded			  		= "totalLevelsLoaded";
	/// <summary>
	/// The stored key text differs from the field name here and in several other entries, such as
	/// totalTimeAppActive and totalInappsValue. Match stored data against the string values, not
	/// the field names.
	/// </summary>
	public static string totalScenesLoaded			  		= "totalScenessLoaded";
	public static string totalApplicationActivations   		= "totalAppActivated";
	
	public static string totalGoldCollected  		  		= "totalGoldCollected";
	public static string totalGemsCollected   		   		= "totalGemsCollected";

	public static string totalGoldSpent					   	= "totalGoldSpent";
	public static string totalGemsSpent					    = "totalGemsSpent";

	public static string totalGoldBought				    = "totalGoldBought";
	public static string totalGemsBought				    = "totalGemsBought";
			
	public static string successFBShares					= "successFBShares";
	public static string rewardedFBShares					= "rewardedFBShares";
	
	public static string successTwitterShares				 = "successTwitterShares";
	public static string rewardedTwitterShares				= "rewardedTwitterShares";

	public static string inappBoughtCount					= "inappBoughtCount";
	public static string totalInappValue					= "totalInappsValue";
	public static string lastInappValue						= "lastInappValue";
	public static string lastInappGameplayTime				= "lastInappGameplayTime";

	/// <summary>
	/// The verified purchase keys reuse the unverified key text with a leading v.
	/// </summary>
	public static string inappVerifiedBoughtCount			= "vinappBoughtCount";
	public static string totalinappVerifiedValue			= "vtotalInappsValue";
	public static string lastinappVerifiedValue				= "vlastInappValue";
	public static string lastinappVerifiedGameplayTime		= "vlastInappGameplayTime";
	
	// time challenge statistics...
	public static string totalTimeChallengesStarted			= "totalTimeChallengesStarted";
	public static string totalTimeChallengesFinished		= "totalTimeChallengesFinished";
	public static string totalPointsTimeChallenge			= "totalPointsTimeChallenge";
	public static string totalPointsFreePlay				= "totalPointsFreePlay";
	
	// multiplayer statistics...
	public const string multiplayerGamesStarted				= "multiplayerGamesStarted";
	public const string multiplayerRoundsStarted			= "multiplayerRoundsStarted";
	public const string multiplayerRoundsCompleted			= "multiplayerRoundsCompleted";
	public const string multiplayerRoundsWon				= "multiplayerRoundsWon";
	public const string multiplayerTotalTimePlayed			= "multiplayerTotalTimePlayed";
	public const string totalPointsMultiplayer				= "totalPointsMultiplayer";
	
	/// <summary>
	/// These detailed keys hold the same text as totalGoldCollected, totalGoldSpent,
	/// totalGemsCollected and totalGemsSpent above, so both names resolve to the same key string.
	/// </summary>
	public const string totalGoldCollectedDetailed			= "totalGoldCollected";
	public const string totalGoldSpentDetailed				= "totalGoldSpent";	
	
	public const string totalGemsCollectedDetailed			= "totalGemsCollected";
	public const string totalGemsSpentDetailed				= "totalGemsSpent";	
	
	public const string missionsCompleted					= "missionsCompleted";
	public const string missionsClaimed						= "missionsClaimed";
	public const string missionsPanelOpened					= "missionsPanelOpened";
	public const string totalCombosCompleted				= "totalCombosCompleted";
	public const string gamesWonInTheRow				    = "gamesWonInTheRow";
	
}

public class CloudStuffKeys : MonoBehaviour
{
	/// <summary>
	/// Key strings for the fields of one stuff entry. Nothing in this class reads or writes storage
	/// with them.
	/// </summary>
	public static string type				= "type";
	public static string number				= "number";
	public static string visible			= "visible";
	public static string unlocked			= "unlocked";
	public static string purchased			= "purchased";
	public static string used				= "used";
	public static string id					= "id";
}



public class PrefsKeysCloudEntities : MonoBehaviour
{
	/// <summary>
	/// Each synced group has a key for its cloud entity id. Levels, characters and stuff also have
	/// a key for a changed flag.
	/// </summary>
	public static string levelsCloudEntityId	= "levelsCloudEntityId";
	public static string levelsCloudEntityChanged = "levelsEntityChanged";

	public static string charactersCloudEntityId	 = "charactersCloudEntityId";
	public static string charactersCloudEntityChanged = "charactersEntityChanged";

	public static string stuffCloudEntityId	    = "stuffCloudEntityId";
	public static string stuffCloudEntityChanged = "stuffEntityChanged";
	
	public static string playerKeysCloudEntityId	= "playerKeysCloudEntityId";

	public static string multipleABTestsCloudEntityId	= "multipleABTestsCloudEntityId";

	public static string missionsCloudEntityId	 = "missionsCloudEntityId";
	
	#region cloud entities
	
	public static void setLevelsCloudEntityId(string val)
	{
		SimpleCrypt.SetString(levelsCloudEntityId, val);
	}	
	
	/// <summary>
	/// Without a default, what a missing key returns is up to SimpleCrypt.GetString. The overload
	/// below lets the caller choose the fallback.
	/// </summary>
	public static string getLevelsCloudEntityId()
	{
		return SimpleCrypt.GetString(levelsCloudEntityId);
	}	
	
	public static string getLevelsCloudEntityId(string defaultVal)
	{
		return SimpleCrypt.GetString(levelsCloudEntityId, defaultVal);
	}
	
	// levels ( changes the ones that are unlocked, locked, etc)
	public static void setlevelsCloudEntityChanged(bool isEnabled)
	{
	  // The flag is written as 1 or 0, and getlevelsCloudEntityChanged reads any stored value
	  // other than 1 as false.
	  if ( isEnabled )
		  SimpleCrypt.SetInt(levelsCloudEntityChanged, 1);
	  else
		  SimpleCrypt.SetInt(levelsCloudEntityChanged, 0);	  	
	}
	
	public static bool getlevelsCloudEntityChanged()
	{
		if (SimpleCrypt.GetInt(levelsCloudEntityChanged) == 1)
			return true;
		return false;
	}
	
	// characters
	
	public static void setCharactersCloudEntityId(string val)
	{
		SimpleCrypt.SetString(charactersCloudEntityId, val);
	}
	
	
	public static string getCharactersCloudEntityId()
	{
		return SimpleCrypt.GetString(charactersCloudEntityId);
	}
	
	public static string getCharactersCloudEntityId(string defaultVal)
	{
		return SimpleCrypt.GetString(charactersCloudEntityId, defaultVal);
	}

	public static void setCharactersCloudEntityChanged(bool isEnabled)
	{
		// Same 1/0 encoding as the levels flag. The characters, levels and stuff flags use
		// separate keys, so setting one leaves the others unchanged.
		if ( isEnabled )
			SimpleCrypt.SetInt(charactersCloudEntityChanged, 1);
		else
			SimpleCrypt.SetInt(charactersCloudEntityChanged, 0);	  	
	}
	
	public static bool getCharactersCloudEntityChanged()
	{
		if (SimpleCrypt.GetInt(charactersCloudEntityChanged) == 1)
			return true;
		return false;
	}

	
	// stuff
	
	public static void setStuffCloudEntityId(string val)
	{
		SimpleCrypt.SetString(stuffCloudEntityId, val);
	}
	
	
	public static string getStuffCloudEntityId()
	{
		return SimpleCrypt.GetString(stuffCloudEntityId);
	}
	
	public static string getStuffCloudEntityId(string defaultVal)
	{
		return SimpleCrypt.GetString(stuffCloudEntityId, defaultVal);
	}
	
	public static void setStuffCloudEntityChanged(bool isEnabled)
	{
		if ( isEnabled )
			SimpleCrypt.SetInt(stuffCloudEntityChanged, 1);
		else
			SimpleCrypt.SetInt(stuffCloudEntityChanged, 0);	  	
	}
	
	public static bool getStuffCloudEntityChanged()
	{
		if (SimpleCrypt.GetInt(stuffCloudEntityChanged) == 1)
			return true;
		return false;
	}
	
	// player keys as file
	
	public static void setPlayerKeysCloudEntityId(string val)
	{
		// Player keys, AB tests and missions store only an id, with no changed flag. AB tests and
		// missions have no getter without a default, so callers always supply the fallback.
		SimpleCrypt.SetString(playerKeysCloudEntityId, val);
	}	
	
	public static string getPlayerKeysCloudEntityId()
	{
		return SimpleCrypt.GetString(playerKeysCloudEntityId);
	}	
	
	public static string getPlayerKeysCloudEntityId(string defaultVal)
	{
		return SimpleCrypt.GetString(playerKeysCloudEntityId, defaultVal);
	}	
	
	// multiple ABTests
	
	public static void setMultipleABTestsCloudEntityId(string val)
	{
		SimpleCrypt.SetString(multipleABTestsCloudEntityId, val);
	}
	
	public static string getMultipleABTestsCloudEntityId(string defaultVal)
	{
		return SimpleCrypt.GetString(multipleABTestsCloudEntityId, defaultVal);
	}
	
	// missions
	
	public static void setMissionsCloudEntityId(string val)
	{
		SimpleCrypt.SetString(missionsCloudEntityId, val);
	}
	
	public static string getMissionsCloudEntityId(string defaultVal)
	{
		return SimpleCrypt.GetString(missionsCloudEntityId, defaultVal);
	}
	
	#endregion

}



public class PrefsKeysCloudFlags : MonoBehaviour
{
	static string last_flag_key = "_XMostRecent";
	
	/// <summary>
	/// The setter's parameter has the same name as this field, so setUsedLogin reaches the key
	/// through the class name.
	/// </summary>
	static string usedLogin 		= "usedLogin";
	
	public static void setUsedLogin(bool usedLogin)
	{
		if ( usedLogin )
			SimpleCrypt.SetInt(PrefsKeysCloudFlags.usedLogin,  1);
		else
			SimpleCrypt.SetInt(PrefsKeysCloudFlags.usedLogin,  0);
	}
	
	public static bool getUsedLogin()
	{
		// True only when the stored integer is exactly 1.
		if (SimpleCrypt.GetInt(usedLogin) == 1)
			return true;
		return false;
	}

}

#endregion
