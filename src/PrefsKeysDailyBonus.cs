/*
 * Reads and writes daily bonus state (last date, consecutive-day count and collected flag) through
 * SimpleCrypt under fixed key strings. It can also snapshot all three values into static fields
 * and write them back later. cachePrefs must run before savePrefsFromCache; otherwise the cache
 * still holds false, 0 and 0, and those values overwrite the stored ones.
 */
using UnityEngine;

public class PrefsKeysDailyBonus
{
	/// <summary>
	/// These literal names are the storage keys, so renaming any of them stops it from finding
	/// previously saved values.
	/// </summary>
	private const string dailyBonusLastDate = "keregoWidziolCodziennoNagrodo";
	private const string dailyBonusDayInRow = "keryDzienBonusa";
	private const string dailyBonusCollected = "zebrolCodziennoNagrodo";
    private static bool CACHED_dailyBonusCollected;
    private static int CACHED_dailyBonusDayInRow;
    private static long CACHED_dailyBonusLastDate;
	
	public static void setDailyBonusLastDate(long val)
	{
		SimpleCrypt.SetLong(dailyBonusLastDate, val);
	}
	public static long getDailyBonusLastDate(long defaultVal)
	{
		return SimpleCrypt.GetLong(dailyBonusLastDate, defaultVal);
	}
	
	public static void setDailyBonusDayInRow(int val)
	{
        SimpleCrypt.SetInt(dailyBonusDayInRow, val);
	}
	public static int getDailyBonusDaysInRow(int defaultVal)
	{
		return SimpleCrypt.GetInt(dailyBonusDayInRow, defaultVal);
	}

	/// <summary>
	/// Stores the flag as 1 or 0. The getter counts only a stored 1 as true.
	/// </summary>
	public static void setDailyBonusCollected(bool collected)
	{
		if(collected)
			SimpleCrypt.SetInt(dailyBonusCollected, 1);
		else
			SimpleCrypt.SetInt(dailyBonusCollected, 0);
	}
	public static bool getDailyBonusCollected()
	{if(SimpleCrypt.GetInt(dailyBonusCollected, 0) == 1)
			return true;
		return false;
	}
	
    public static void cachePrefs()
    {
        CACHED_dailyBonusCollected = getDailyBonusCollected();
        // Missing keys are cached as 0, and savePrefsFromCache then writes that 0 back explicitly.
        CACHED_dailyBonusDayInRow = getDailyBonusDaysInRow(0);
        CACHED_dailyBonusLastDate = getDailyBonusLastDate(0);
    }
    public static void savePrefsFromCache()
    {
        setDailyBonusCollected(CACHED_dailyBonusCollected);
        setDailyBonusDayInRow(CACHED_dailyBonusDayInRow);
        setDailyBonusLastDate(CACHED_dailyBonusLastDate);
    }
    
    /// <summary>
    /// Removes two of the three keys through PlayerPrefs; the collected-flag key is left in place.
    /// </summary>
    public static void deletePrefs()
	{
		PlayerPrefs.DeleteKey(dailyBonusLastDate);
		PlayerPrefs.DeleteKey(dailyBonusDayInRow);
	}
	
}
