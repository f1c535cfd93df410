using UnityEngine;

/// <summary>
/// The Photon regions offered to players, in the form of the brainCloud property
/// multiplayer_regionFlag: region codes separated by commas. brainCloud replaces them when
/// multiplayer_modifyRegions is set.
/// </summary>
public static class NetworkRegionManager {

	private static string availableRegions = "eu, us, asia, jp, au";

	public static string GetAvailableRegions()
	{
		return availableRegions;
	}

	public static void SetAvailableRegions(string regions)
	{
		availableRegions = regions;
	}
}
