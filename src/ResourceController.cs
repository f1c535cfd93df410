using UnityEngine;

/// <summary>
/// Adds resources straight to the saved totals, for scenes without GameplayResources (menus).
/// </summary>
public static class ResourceController {

	/// <summary>
	/// Saves the new gem total and counts the gems as collected, as GameplayResources does in a
	/// level.
	/// </summary>
	public static void addGems(int gemsToAdd)
	{
		PrefsKeysMain.setGems(PrefsKeysMain.getGems() + gemsToAdd);
		if (gemsToAdd > 0)
		{
			GeneralStatsCounter.Instance.addTotalGemsCollected(gemsToAdd);
		}
	}
}
