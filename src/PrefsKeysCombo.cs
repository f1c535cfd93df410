using UnityEngine;

/// <summary>
/// Lifetime count of completed combos, under the same key name as the cloud statistic
/// (CloudStatisticsKeys.totalCombosCompleted).
/// </summary>
public static class PrefsKeysCombo {

	private const string totalCombosCompleted = "totalCombosCompleted";

	public static void setTotalCombosCompleted(int value)
	{
		SimpleCrypt.SetInt(totalCombosCompleted, value);
	}

	public static int getTotalCombosCompleted(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(totalCombosCompleted, defaultValue);
	}

	/// <summary>
	/// Adds to the stored total: stored 4, add 1, stores 5.
	/// </summary>
	public static void addTotalCombosCompleted(int value)
	{
		SimpleCrypt.SetInt(totalCombosCompleted, getTotalCombosCompleted() + value);
	}
}
