using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Matchmaking tier thresholds and switches, set by BrainCloudStats.readMultiplayerSettings
/// ("multiplayer_" + name). Tier 1A takes players with at most 3 wins and power up to 2000, tier 1B
/// up to 15 wins but power only up to 500; tier 3 starts at power 800.
/// </summary>
public static class MatchmakingConfigData {

	public static bool tier1enabled = true;
	public static bool tier3enabled = true;

	private static Dictionary<string, bool> tier1enabledPerRegion = new Dictionary<string, bool>();
	private static Dictionary<string, bool> tier3enabledPerRegion = new Dictionary<string, bool>();

	public static int maxGamesWonTier1A = 3;
	public static float maxCharacterPowerTier1A = 2000;

	public static int maxGamesWonTier1B = 15;
	public static float maxCharacterPowerTier1B = 500;

	public static float minCharacterPowerTier3 = 800;

	public static void SetTier1Enabled(string region, bool value)
	{
		tier1enabledPerRegion[region] = value;
	}

	/// <summary>
	/// A region with no value of its own follows the global switch.
	/// </summary>
	public static bool GetTier1Enabled(string region)
	{
		if (tier1enabledPerRegion.ContainsKey(region))
		{
			return tier1enabledPerRegion[region];
		}
		return tier1enabled;
	}

	public static void SetTier3Enabled(string region, bool value)
	{
		tier3enabledPerRegion[region] = value;
	}

	public static bool GetTier3Enabled(string region)
	{
		if (tier3enabledPerRegion.ContainsKey(region))
		{
			return tier3enabledPerRegion[region];
		}
		return tier3enabled;
	}
}
