/*
 * Wraps SimpleCrypt reads and writes for multiplayer statistics and flags stored under fixed keys.
 * Counters follow a get/set/add pattern in which add reads the current value, adds to it and
 * writes the sum back. Booleans are stored as the ints 1 and 0. Separately, the win streak has a
 * combined add-or-reset rule.
 */
using UnityEngine;

public static class PrefsKeysMultiplayer
{
    /// <summary>
    /// The key constants are public, so other code can use them directly as storage keys. Changing
    /// a value makes earlier saved data unreachable under the new key.
    /// </summary>
    public const string isHacker = "zhaczyu";
    public const string multiplayerGamesStarted = "multiplayerGamesStarted";
    public const string multiplayerRoundsStarted = "multiplayerRoundsStarted";
    public const string multiplayerRoundsCompleted = "multiplayerRoundsCompleted";
    public const string multiplayerRoundsWon = "multiplayerRoundsWon";
    public const string multiplayerTotalTimePlayed = "multiplayerTotalTimePlayed";

	public const string totalPointsMultiplayer = "totalPointsMultiplayer";

	public const string playedMultiplayer = "playedMultiplayer";
	public const string attemptedToPlayMultiplayer = "attemptedToPlayMultiplayer";
	public const string playedMultiplayerWithOthers = "playedMultiplayerWithOthers";
	
	public const string multiButtonClicked = "multiButtonClicked";
	public const string singleButtonClicked = "singleButtonClicked";	
	public const string multiPlayerSceneOpened = "multiPlayerSceneOpened";

	public const string multiplayerOptionPresented = "multiplayerOptionPresented";

	public const string gamesWonInTheRow = "wonInTheRowCnt";
	
	#region fixers

	public static void setMultiplayerGamesStarted(int val)
	{
		SimpleCrypt.SetInt(multiplayerGamesStarted, val);
	}
	/// <summary>
	/// defaultVal is returned only when the key is absent. The add methods call this with the
	/// default of 0.
	/// </summary>
	public static int getMultiplayerGamesStarted(int defaultVal = 0)
	{
		return SimpleCrypt.GetInt(multiplayerGamesStarted, defaultVal);
	}
	/// <summary>
	/// Read-modify-write: if 5 is stored and val is 2, it stores 7. A negative val lowers the
	/// count, and nothing clamps the result.
	/// </summary>
	public static void addMultiplayerGamesStarted(int val)
	{
		val += getMultiplayerGamesStarted();
		
		setMultiplayerGamesStarted(val);
	}
	
	public static void setMultiplayerRoundsStarted(int val)
	{
		SimpleCrypt.SetInt(multiplayerRoundsStarted, val);
	}
	public static int getMultiplayerRoundsStarted(int defaultVal = 0)
	{
		return SimpleCrypt.GetInt(multiplayerRoundsStarted, defaultVal);
	}
	/// <summary>
	/// Same add pattern as the games counter, applied to rounds started.
	/// </summary>
	public static void addMultiplayerRoundsStarted(int val)
	{
		val += getMultiplayerRoundsStarted();
		
		setMultiplayerRoundsStarted(val);
	}
    
    public static void setMultiplayerRoundsCompleted(int val)
    {
        SimpleCrypt.SetInt(multiplayerRoundsCompleted, val);
    }
    public static int getMultiplayerRoundsCompleted(int defaultVal = 0)
    {
        return SimpleCrypt.GetInt(multiplayerRoundsCompleted, defaultVal);
    }
    /// <summary>
    /// Same add pattern, applied to rounds completed.
    /// </summary>
    public static void addMultiplayerRoundsCompleted(int val)
    {
        val += getMultiplayerRoundsCompleted();
        setMultiplayerRoundsCompleted(val);
    }
    public static void setMultiplayerRoundsWon(int val)
    {
        SimpleCrypt.SetInt(multiplayerRoundsWon, val);
    }
    public static int getMultiplayerRoundsWon(int defaultVal = 0)
    {
        return SimpleCrypt.GetInt(multiplayerRoundsWon, defaultVal);
    }
    /// <summary>
    /// Same add pattern, applied to rounds won. TestPrefsSetter writes this counter directly
    /// through the setter.
    /// </summary>
    public static void addMultiplayerRoundsWon(int val)
    {
        val += getMultiplayerRoundsWon();
        setMultiplayerRoundsWon(val);
    }
    public static void setMultiplayerTotalTimePlayed(float val)
    {
        SimpleCrypt.SetFloat(multiplayerTotalTimePlayed, val);
    }
    public static float getMultiplayerTotalTimePlayed(float defaultVal = 0)
    {
        return SimpleCrypt.GetFloat(multiplayerTotalTimePlayed, defaultVal);
    }
    /// <summary>
    /// Float version of the add pattern. Example: 12.5 stored plus 3 gives 15.5.
    /// </summary>
    public static void addMultiplayerTotalTimePlayed(float val)
    {
        val += getMultiplayerTotalTimePlayed();
        setMultiplayerTotalTimePlayed(val);
    }

    /// <summary>
    /// Only a stored 1 reads as true. Any other int, or a missing key (which defaults to 0), reads
    /// as false.
    /// </summary>
    public static bool getIsHacker()
    {
        return SimpleCrypt.GetInt(isHacker, 0) == 1 ? true : false;
    }

    /// <summary>
    /// Writes 1 for true and 0 for false, matching what the getter expects.
    /// </summary>
    public static void setIsHacker(bool val)
    {
        SimpleCrypt.SetInt(isHacker, val == true ? 1 : 0);
    }
	
	public static void setTotalPointsMultiplayer(int val)
	{
		SimpleCrypt.SetInt(totalPointsMultiplayer, val);
	}

	public static int getTotalPointsMultiplayer(int defaultVal = 0)
	{
		return SimpleCrypt.GetInt(totalPointsMultiplayer, defaultVal);
	}

	/// <summary>
	/// Same result as the add pattern, with the missing-key default fixed at 0 inline rather than
	/// passed in.
	/// </summary>
	public static void addTotalPointsMultiplayer(int val)
	{
		SimpleCrypt.SetInt(totalPointsMultiplayer, SimpleCrypt.GetInt(totalPointsMultiplayer, 0) + val);
	}

	/// <summary>
	/// The same 1/0 encoding is used by every flag getter and setter pair below.
	/// </summary>
	public static bool getMultiplayerPlayed()
	{
		return SimpleCrypt.GetInt(playedMultiplayer, 0) == 1 ? true : false;
	}

	public static void setMultiplayerPlayed(bool val)
	{
		SimpleCrypt.SetInt(playedMultiplayer, val == true ? 1 : 0);
	}

	public static bool getMultiplayerPlayedWithOthers()
	{
		return SimpleCrypt.GetInt(playedMultiplayerWithOthers, 0) == 1 ? true : false;
	}

	public static void setMultiplayerPlayedWithOthers(bool val)
	{
		SimpleCrypt.SetInt(playedMultiplayerWithOthers, val == true ? 1 : 0);
	}

	public static bool getMultiplayerButtonClicked()
	{
		return SimpleCrypt.GetInt(multiButtonClicked, 0) == 1 ? true : false;
	}
	
	public static void setMultiplayerButtonClicked(bool val)
	{
		SimpleCrypt.SetInt(multiButtonClicked, val == true ? 1 : 0);
	}

	public static bool getSingleplayerButtonClicked()
	{
		return SimpleCrypt.GetInt(singleButtonClicked, 0) == 1 ? true : false;
	}
	
	public static void setSingleplayerButtonClicked(bool val)
	{
		SimpleCrypt.SetInt(singleButtonClicked, val == true ? 1 : 0);
	}

	public static bool getMultiplayerSceneOpened()
	{
		return SimpleCrypt.GetInt(multiPlayerSceneOpened, 0) == 1 ? true : false;
	}
	
	public static void setMultiplayerSceneOpened(bool val)
	{
		SimpleCrypt.SetInt(multiPlayerSceneOpened, val == true ? 1 : 0);
	}

	public static bool getMultiplayerOptionPresented()
	{
		return SimpleCrypt.GetInt(multiplayerOptionPresented, 0) == 1 ? true : false;
	}
	
	public static void setMultiplayerOptionPresented(bool val)
	{
		SimpleCrypt.SetInt(multiplayerOptionPresented, val == true ? 1 : 0);
	}

	public static bool getAttemptedToPlayMultiplayer()
	{
		return SimpleCrypt.GetInt(attemptedToPlayMultiplayer, 0) == 1 ? true : false;
	}
	
	public static void setAttemptedToPlayMultiplayer(bool val)
	{
		SimpleCrypt.SetInt(attemptedToPlayMultiplayer, val == true ? 1 : 0);
	}

	public static int getGamesWonInTheRow(int defaultVal = 0)
	{
		return SimpleCrypt.GetInt(gamesWonInTheRow, defaultVal);
	}
	/// <summary>
	/// A positive wonCnt extends the stored streak; zero or a negative value resets it. Examples:
	/// stored 2 with a call of 1 gives 3; a call with no argument gives 0; a call of -5 also gives
	/// 0 because of the clamp.
	/// </summary>
	public static void addOrResetGamesWonInTheRow(int wonCnt = 0)
	{
		int valToSave = wonCnt;
		if(wonCnt > 0)
		{
			valToSave += getGamesWonInTheRow();
		}
		// Catches a negative wonCnt, and also a sum that comes out negative when a negative streak
		// was stored through setGamesWonInTheRow.
		if(valToSave < 0)
		{
			valToSave = 0;
		}
		SimpleCrypt.SetInt(gamesWonInTheRow, valToSave);
	}
	/// <summary>
	/// Writes the value as given, with no clamp, unlike addOrResetGamesWonInTheRow.
	/// </summary>
	public static void setGamesWonInTheRow(int val)
	{
		SimpleCrypt.SetInt(gamesWonInTheRow, val);
	}
	#endregion
}
