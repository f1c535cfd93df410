/*
 * Holds process-wide multiplayer settings as static values that live until the process ends.
 * Clamping properties keep the send rate, round time and ping-averaging window inside fixed
 * ranges, and give the autokick ping threshold, average factor and kick time a lower floor only.
 * Per-region switches for locked levels, private, free-play and custom games sit in dictionaries.
 * Each Get method looks up the region and falls back to the global default when no override was
 * stored, and setters may be called in any order.
 */
using UnityEngine;
using System.Collections.Generic;

public static class MultiplayerConfigData
{
	public static string Version = "2.1.1";
	public static float ReconnectDelay = 2f;

	/// <summary>
	/// Kept between minSendRate and maxSendRate only by the SendRate setter; the starting value of
	/// 15 is already inside that range.
	/// </summary>
	private static int sendRate = 15;
	private static int minSendRate = 5;
	private static int maxSendRate = 60;

	private static float minRoundTime = 60;
	private static float maxRoundTime = 120;		
	private static float roundTime = 90;

	private static bool canConnectToLockedLevels = false;
	/// <summary>
	/// Keys use the default string comparer, so region names match exactly and case-sensitively.
	/// </summary>
	private static Dictionary<string, bool> canConnectToLockedLevelsPerRegion = new Dictionary<string, bool>();

	// autokick
	public static bool autokickForPing = false;
	private static int minPingToKick = 1000;
	private static int minMinPingToKick = 100;
	private static float minPingAvgFactor = 2.75f;
	private static float minMinPingAvgFactor = 2.5f;
	private static float minTimeToKick = 10f;
	private static float minMinTimeToKick = 3f;

	// antiafk
	public static float idleTimeToKick = 100f; //in seconds
	private static float timeCalculatingAvgPing = 4f;
	private static float minTimeCalculatingAvgPing = 2f;
	private static float maxTimeCalculatingAvgPing = 60f;

	// overriding registered region hosts
	public static bool modifyRegions = false;

	public static string versionsForceingUpdate = string.Empty;	

	public static bool copyOtherPlayersToInstantMask = true;


	// setting to restrict creating new private/free/custom games per region
	public static bool privateGamesEnabled = false;
	/// <summary>
	/// Same override-then-default pattern as the locked-level table, read by
	/// GetPrivateGamesEnabled.
	/// </summary>
	private static Dictionary<string, bool> privateGamesEnabledPerRegion = new Dictionary<string, bool>();
	public static bool freePlayEnabled = false;
	private static Dictionary<string, bool> freePlayEnabledPerRegion = new Dictionary<string, bool>();
	public static bool customGamesEnabled = true;
	private static Dictionary<string, bool> customGamesEnabledPerRegion = new Dictionary<string, bool>();

	public static int SendRate
	{
		get
		{
			return sendRate;
		}
		set
		{
			// Example: setting 100 stores 60, setting 0 stores 5, and setting 30 stores 30
			// unchanged.
			if(value < minSendRate)
			{
				sendRate = minSendRate;
			}
			else if(value > maxSendRate)
			{
				sendRate = maxSendRate;
			}
			else
			{
				sendRate = value;
			}
		}
	}

	public static int MinPingToKick
	{
		get
		{
			return minPingToKick;
		}
		set
		{
			// Only a floor is enforced: 50 becomes 100, while any larger value is stored as given.
			if(value < minMinPingToKick)
			{
				minPingToKick = minMinPingToKick;
			}
			else
			{
				minPingToKick = value;
			}
		}
	}

	public static float MinPingAvgFactor
	{
		get
		{
			return minPingAvgFactor;
		}

		set
		{
			// Example: 2.0 is raised to 2.5; values of 2.5 and above pass through with no upper
			// limit.
			if(value < minMinPingAvgFactor)
			{
				minPingAvgFactor = minMinPingAvgFactor;
			}
			else
			{
				minPingAvgFactor = value;
			}
		}
	}

	public static float MinTimeToKick
	{
		get
		{
			return minTimeToKick;
		}

		set
		{
			// Example: 1 second is raised to 3; longer times are kept as given.
			if(value < minMinTimeToKick)
			{
				minTimeToKick = minMinTimeToKick;
			}
			else
			{
				minTimeToKick = value;
			}
		}
	}

	public static float TimeCalculatingAvgPing
	{
		get
		{
			return timeCalculatingAvgPing;
		}

		set
		{
			// Example: 90 becomes 60 and 1 becomes 2; because min is below max, checking max first
			// gives the same result as checking min first.
			if(value > maxTimeCalculatingAvgPing)
			{
				timeCalculatingAvgPing = maxTimeCalculatingAvgPing;
			}
			else if(value < minTimeCalculatingAvgPing)
			{
				timeCalculatingAvgPing = minTimeCalculatingAvgPing;
			}
			else
			{
				timeCalculatingAvgPing = value;
			}
		}
	}

	public static float RoundTime
	{
		get
		{
			return roundTime;
		}
		set
		{
			// Example: 30 becomes 60, 200 becomes 120, and 90 stays 90.
			if(value < minRoundTime)
			{
				roundTime = minRoundTime;
			}
			else if(value > maxRoundTime)
			{
				roundTime = maxRoundTime;
			}
			else
			{
				roundTime = value;
			}
		}
	}

	/// <summary>
	/// Global default that GetCanConnectToLockedLevels returns for any region without its own
	/// entry.
	/// </summary>
	public static bool CanConnectToLockedLevels
	{
		get 
		{
			return canConnectToLockedLevels;
		}
		set
		{
			canConnectToLockedLevels = value;
		}
	}

	public static void SetCanConnectToLockedLevels(string region, bool value)
	{
		// Indexer assignment adds or overwrites, so calling this twice for one region keeps the
		// last value; a null region throws ArgumentNullException.
		canConnectToLockedLevelsPerRegion[region] = value;
	}

	public static bool GetCanConnectToLockedLevels(string region)
	{
		// A stored override wins even when it is false: a region set to false returns false
		// although the global default is true.
		if(canConnectToLockedLevelsPerRegion.ContainsKey(region))
		{
			return canConnectToLockedLevelsPerRegion[region];
		}
		else
		{
			return CanConnectToLockedLevels;
		}
	}

	public static void SetPrivateGamesEnabled(string region, bool value)
	{
		privateGamesEnabledPerRegion[region] = value;
	}

	public static bool GetPrivateGamesEnabled(string region)
	{
		if(privateGamesEnabledPerRegion.ContainsKey(region))
		{
			return privateGamesEnabledPerRegion[region];
		}
		else
		{
			return privateGamesEnabled;
		}
	}

	public static void SetFreePlayEnabled(string region, bool value)
	{
		freePlayEnabledPerRegion[region] = value;
	}

	public static bool GetFreePlayEnabled(string region)
	{
		if(freePlayEnabledPerRegion.ContainsKey(region))
		{
			return freePlayEnabledPerRegion[region];
		}
		else
		{
			return freePlayEnabled;
		}
	}

	public static void SetCustomGamesEnabled(string region, bool value)
	{
		customGamesEnabledPerRegion[region] = value;
	}

	public static bool GetCustomGamesEnabled(string region)
	{
		if(customGamesEnabledPerRegion.ContainsKey(region))
		{
			return customGamesEnabledPerRegion[region];
		}
		else
		{
			return customGamesEnabled;
		}
	}
}
