using UnityEngine;

/// <summary>
/// Game progress stored through SimpleCrypt: per-level values, the selected and owned stuff, the
/// level selected and the doors passed, time challenge and point totals, and the time-to-upgrade
/// flags. A level's keys start with its LevelParams.makeString() ("House_2_1_Record"); a stuff
/// item's keys hold its type and number ("stuff_Hat_3_Unlocked").
/// </summary>
public static class PrefsKeys {

	public enum LevelKey
	{
		LastNewStarsAchieved,
		LastPlayedTime,
		MultiGamesStarted,
		MultiRoundsFinished,
		MultiRoundsStarted,
		MultiRoundsWon,
		Played,
		PointsCollected,
		Purchased,
		Record,
		Stars,
		TotalPlayedCnt,
		TotalTimeChallengeFinished,
		TotalTimeChallengeStarted,
		TotalTimePlayed,
		Unlocked
	}

	public enum LevelType
	{
		Garden,
		House,
		Map,
		None,
		TimeChallenge
	}

	public enum StuffKey
	{
		Unlocked,
		Visible
	}

	/// <summary>
	/// Cat and Character are the same kind of stuff, the characters: both are stored under one key.
	/// </summary>
	public enum StuffType
	{
		Cat,
		Character,
		Collar,
		Glasses,
		Hat,
		Shoes
	}

	private const string levelInitialized = "_Initialized";

	private const string stuffBase = "stuff_";
	private const string stuffInitialized = "_Initialized";
	private const string stuffPurchased = "_Purchased";
	private const string stuffUsed = "_Used";
	private const string selectedStuff = "selected_";

	private const string levelSelected = "levelSelected";
	private const string levelPreviousPlayed = "levelPreviousPlayed";
	private const string doorFrom = "doorFrom";
	private const string doorTo = "doorTo";
	private const string doorDisplayed = "doorDisplayed_";
	/// <summary>
	/// What a level key reads when no level was stored.
	/// </summary>
	private const string noLevel = "None_0_0";

	private const string timeChallengeActive = "timeChallengeActive";
	private const string timeChallengesStarted = "totalTimeChallengesStarted";
	private const string timeChallengesFinished = "totalTimeChallengesFinished";
	private const string totalPointsFreePlay = "totalPointsFreePlay";
	private const string totalPointsTimeChallenge = "totalPointsTimeChallenge";

	private const string boughtNotPlayed = "boughtNotPlayed";
	private const string characterForceToBuyIndex = "characterForceToBuyIndex";
	private const string collectLevelLaunchedAfterTimeToUpgrade = "collectLevelLaunchedAfterTimeToUpgrade";
	private const string forceBuyGoldAdded = "forceBuyGoldAdded";
	private const string forceingCharacterUpgrade = "forceingCharacterUpgrade";
	private const string timeToUpgradeShown = "timeToUpgradeShown";

	/// <summary>
	/// Bools are kept as ints; only a stored 1 reads as true.
	/// </summary>
	private static bool getBool(string key, bool defaultValue)
	{
		return SimpleCrypt.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	private static void setBool(string key, bool value)
	{
		SimpleCrypt.SetInt(key, value ? 1 : 0);
	}

	#region levels

	private static string levelKey(LevelParams level, LevelKey key)
	{
		return level.makeString() + "_" + key.ToString();
	}

	public static bool getLevelKeyBool(LevelParams level, LevelKey key, bool defaultValue = false)
	{
		return getBool(levelKey(level, key), defaultValue);
	}

	/// <summary>
	/// Stored as 1 or 0, so the int getter reads the same value.
	/// </summary>
	public static void setLevelKeyBool(LevelParams level, LevelKey key, bool value)
	{
		setBool(levelKey(level, key), value);
	}

	public static int getLevelKeyInt(LevelParams level, LevelKey key, int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(levelKey(level, key), defaultValue);
	}

	public static void setLevelKeyInt(LevelParams level, LevelKey key, int value)
	{
		SimpleCrypt.SetInt(levelKey(level, key), value);
	}

	public static void setLevelKeyFloat(LevelParams level, LevelKey key, float value)
	{
		SimpleCrypt.SetFloat(levelKey(level, key), value);
	}

	public static void setLevelKeyString(LevelParams level, LevelKey key, string value)
	{
		SimpleCrypt.SetString(levelKey(level, key), value);
	}

	/// <summary>
	/// Runs once per level: a level never initialized starts unlocked or locked as given. Later
	/// calls leave its values alone.
	/// </summary>
	public static void initializeLevel(LevelParams level, bool unlockedByDefault)
	{
		string initializedKey = level.makeString() + levelInitialized;
		if (getBool(initializedKey, false))
		{
			return;
		}
		setLevelKeyBool(level, LevelKey.Unlocked, unlockedByDefault);
		setBool(initializedKey, true);
	}

	/// <summary>
	/// Reads every stored value of the level; missing ones read as 0 or false.
	/// </summary>
	public static LevelPrefs loadLevelData(LevelParams level)
	{
		LevelPrefs prefs = new LevelPrefs();

		prefs.initialized = getBool(level.makeString() + levelInitialized, false);
		prefs.unlocked = getLevelKeyBool(level, LevelKey.Unlocked);
		prefs.purchased = getLevelKeyBool(level, LevelKey.Purchased);
		prefs.played = getLevelKeyBool(level, LevelKey.Played);
		// Written as text by LevelStatsManager (seconds), since it does not fit an int.
		prefs.lastPlayedTime = long.Parse(SimpleCrypt.GetString(levelKey(level, LevelKey.LastPlayedTime), "0"));
		prefs.record = getLevelKeyInt(level, LevelKey.Record);
		prefs.stars = getLevelKeyInt(level, LevelKey.Stars);
		prefs.timesPlayed = getLevelKeyInt(level, LevelKey.TotalPlayedCnt);
		prefs.totalTime = SimpleCrypt.GetFloat(levelKey(level, LevelKey.TotalTimePlayed), 0f);
		prefs.timeChallengesStarted = getLevelKeyInt(level, LevelKey.TotalTimeChallengeStarted);
		prefs.timeChallengesFinished = getLevelKeyInt(level, LevelKey.TotalTimeChallengeFinished);
		prefs.lastNewStarAchievedTCFinished = getLevelKeyInt(level, LevelKey.LastNewStarsAchieved);
		prefs.roundsStartedMultiplayer = getLevelKeyInt(level, LevelKey.MultiRoundsStarted);
		prefs.roundsFinishedMultiplayer = getLevelKeyInt(level, LevelKey.MultiRoundsFinished);
		prefs.roundsWonMultiplayer = getLevelKeyInt(level, LevelKey.MultiRoundsWon);
		prefs.gamesStartedMultiplayer = getLevelKeyInt(level, LevelKey.MultiGamesStarted);
		prefs.totalPointsCollected = getLevelKeyInt(level, LevelKey.PointsCollected);

		return prefs;
	}

	/// <summary>
	/// Writes every value of the level's LevelPrefs under its LevelParams.
	/// </summary>
	public static void saveLevelData(LevelData levelData)
	{
		LevelParams level = levelData.levelParams;
		LevelPrefs prefs = levelData.levelPrefs;

		setBool(level.makeString() + levelInitialized, prefs.initialized);
		setLevelKeyBool(level, LevelKey.Unlocked, prefs.unlocked);
		setLevelKeyBool(level, LevelKey.Purchased, prefs.purchased);
		setLevelKeyBool(level, LevelKey.Played, prefs.played);
		setLevelKeyString(level, LevelKey.LastPlayedTime, prefs.lastPlayedTime.ToString());
		setLevelKeyInt(level, LevelKey.Record, prefs.record);
		setLevelKeyInt(level, LevelKey.Stars, prefs.stars);
		setLevelKeyInt(level, LevelKey.TotalPlayedCnt, prefs.timesPlayed);
		setLevelKeyFloat(level, LevelKey.TotalTimePlayed, prefs.totalTime);
		setLevelKeyInt(level, LevelKey.TotalTimeChallengeStarted, prefs.timeChallengesStarted);
		setLevelKeyInt(level, LevelKey.TotalTimeChallengeFinished, prefs.timeChallengesFinished);
		setLevelKeyInt(level, LevelKey.LastNewStarsAchieved, prefs.lastNewStarAchievedTCFinished);
		setLevelKeyInt(level, LevelKey.MultiRoundsStarted, prefs.roundsStartedMultiplayer);
		setLevelKeyInt(level, LevelKey.MultiRoundsFinished, prefs.roundsFinishedMultiplayer);
		setLevelKeyInt(level, LevelKey.MultiRoundsWon, prefs.roundsWonMultiplayer);
		setLevelKeyInt(level, LevelKey.MultiGamesStarted, prefs.gamesStartedMultiplayer);
		setLevelKeyInt(level, LevelKey.PointsCollected, prefs.totalPointsCollected);
	}

	#endregion

	#region level selected and doors

	/// <summary>
	/// A level is kept as its makeString() text, e.g. "House_2_1".
	/// </summary>
	private static void setLevel(string key, LevelParams level)
	{
		SimpleCrypt.SetString(key, level.makeString());
	}

	/// <summary>
	/// Reads back a level kept by setLevel; with none stored it gives None, 0, 0.
	/// </summary>
	private static LevelParams getLevel(string key)
	{
		string[] parts = SimpleCrypt.GetString(key, noLevel).Split('_');
		LevelType type = (LevelType)System.Enum.Parse(typeof(LevelType), parts[0]);
		return new LevelParams(type, int.Parse(parts[1]), int.Parse(parts[2]));
	}

	public static LevelParams getLevelSelected()
	{
		return getLevel(levelSelected);
	}

	public static void setLevelSelected(LevelParams level)
	{
		setLevel(levelSelected, level);
	}

	public static LevelParams getLevelPreviousPlayed()
	{
		return getLevel(levelPreviousPlayed);
	}

	public static void setLevelPreviousPlayed(LevelParams level)
	{
		setLevel(levelPreviousPlayed, level);
	}

	/// <summary>
	/// The level the player came from into the loaded one; None when not through a level.
	/// </summary>
	public static LevelParams getDoorFrom()
	{
		return getLevel(doorFrom);
	}

	public static void setDoorPointFrom(LevelParams level)
	{
		setLevel(doorFrom, level);
	}

	public static void setDoorPointTo(LevelParams level)
	{
		setLevel(doorTo, level);
	}

	/// <summary>
	/// Whether the door from one level to another has been shown, kept per pair of levels.
	/// </summary>
	public static bool getDoorDisplayed(LevelParams from, LevelParams to)
	{
		return getBool(doorDisplayed + from.makeString() + "_" + to.makeString(), false);
	}

	public static void setDoorDisplayed(LevelParams from, LevelParams to, bool value)
	{
		setBool(doorDisplayed + from.makeString() + "_" + to.makeString(), value);
	}

	public static bool getTimeChallengeActiv()
	{
		return getBool(timeChallengeActive, false);
	}

	public static void setTimeChallengeActive(bool value)
	{
		setBool(timeChallengeActive, value);
	}

	#endregion

	#region stuff

	/// <summary>
	/// The selected character is read as Cat in some places and written as Character in others,
	/// so both name the same stored values.
	/// </summary>
	private static string stuffTypeKey(StuffType type)
	{
		if (type == StuffType.Cat)
		{
			return StuffType.Character.ToString();
		}
		return type.ToString();
	}

	private static string stuffKey(StuffType type, int number, string suffix)
	{
		return stuffBase + stuffTypeKey(type) + "_" + number + suffix;
	}

	/// <summary>
	/// The index of the selected item of that type; -1 is used for no item.
	/// </summary>
	public static int getSelectedStuff(StuffType type, int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(selectedStuff + stuffTypeKey(type), defaultValue);
	}

	public static void setSelectedStuff(StuffType type, int value)
	{
		SimpleCrypt.SetInt(selectedStuff + stuffTypeKey(type), value);
	}

	public static bool getStuffParam(StuffType type, int number, StuffKey key)
	{
		return getBool(stuffKey(type, number, "_" + key.ToString()), false);
	}

	public static void saveStuffKey(StuffType type, int number, StuffKey key, bool value)
	{
		setBool(stuffKey(type, number, "_" + key.ToString()), value);
	}

	/// <summary>
	/// Reads the stored state of one item; missing values read as false.
	/// </summary>
	public static StuffParams getStuffParams(StuffType type, int number)
	{
		StuffParams stuff = new StuffParams();
		stuff.type = type;
		stuff.number = number;
		stuff.unlocked = getStuffParam(type, number, StuffKey.Unlocked);
		stuff.visible = getStuffParam(type, number, StuffKey.Visible);
		stuff.purchased = getBool(stuffKey(type, number, stuffPurchased), false);
		stuff.used = getBool(stuffKey(type, number, stuffUsed), false);
		return stuff;
	}

	/// <summary>
	/// Writes the item's state under its type and number and marks it initialized.
	/// </summary>
	public static void saveStuff(StuffParams stuff)
	{
		saveStuffKey(stuff.type, stuff.number, StuffKey.Unlocked, stuff.unlocked);
		saveStuffKey(stuff.type, stuff.number, StuffKey.Visible, stuff.visible);
		setBool(stuffKey(stuff.type, stuff.number, stuffPurchased), stuff.purchased);
		setBool(stuffKey(stuff.type, stuff.number, stuffUsed), stuff.used);
		setBool(stuffKey(stuff.type, stuff.number, stuffInitialized), true);
	}

	/// <summary>
	/// An item never saved gets the given state (its defaults); a saved one is left alone.
	/// </summary>
	public static void initializeStuff(StuffParams stuff)
	{
		if (getBool(stuffKey(stuff.type, stuff.number, stuffInitialized), false))
		{
			return;
		}
		saveStuff(stuff);
	}

	#endregion

	#region totals

	public static int getTimeChallengesStarted(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(timeChallengesStarted, defaultValue);
	}

	public static void setTimeChallengesStarted(int value)
	{
		SimpleCrypt.SetInt(timeChallengesStarted, value);
	}

	public static int getTimeChallengesFinished(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(timeChallengesFinished, defaultValue);
	}

	public static void setTimeChallengesFinished(int value)
	{
		SimpleCrypt.SetInt(timeChallengesFinished, value);
	}

	public static void increaseTimeChallengesFinished(int value)
	{
		setTimeChallengesFinished(getTimeChallengesFinished() + value);
	}

	public static int getTotalPointsFreePlay(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(totalPointsFreePlay, defaultValue);
	}

	public static void setTotalPointsFreePlay(int value)
	{
		SimpleCrypt.SetInt(totalPointsFreePlay, value);
	}

	public static void addTotalPointsFreePlay(int value)
	{
		setTotalPointsFreePlay(getTotalPointsFreePlay() + value);
	}

	public static int getTotalPointsTimeChallenge(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(totalPointsTimeChallenge, defaultValue);
	}

	public static void setTotalPointsTimeChallenge(int value)
	{
		SimpleCrypt.SetInt(totalPointsTimeChallenge, value);
	}

	public static void addTotalPointsTimeChallenge(int value)
	{
		setTotalPointsTimeChallenge(getTotalPointsTimeChallenge() + value);
	}

	#endregion

	#region time to upgrade

	/// <summary>
	/// Set when a character was bought from the time-to-upgrade offer and no level was played
	/// since.
	/// </summary>
	public static bool getBoughtNotPlayed(bool defaultValue = false)
	{
		return getBool(boughtNotPlayed, defaultValue);
	}

	public static void setBoughtNotPlayed(bool value)
	{
		setBool(boughtNotPlayed, value);
	}

	/// <summary>
	/// The character the player is pushed to buy; -1 for none.
	/// </summary>
	public static int getCharacterForceToBuyIndex(int defaultValue = -1)
	{
		return SimpleCrypt.GetInt(characterForceToBuyIndex, defaultValue);
	}

	public static void setCharacterForceToBuyIndex(int value)
	{
		SimpleCrypt.SetInt(characterForceToBuyIndex, value);
	}

	public static bool getForceingCharacterUpgrade()
	{
		return getBool(forceingCharacterUpgrade, false);
	}

	public static void setForceingCharacterUpgrade(bool value)
	{
		setBool(forceingCharacterUpgrade, value);
	}

	public static bool getForceBuyGoldAdded()
	{
		return getBool(forceBuyGoldAdded, false);
	}

	public static void setForceBuyGoldAdded(bool value)
	{
		setBool(forceBuyGoldAdded, value);
	}

	/// <summary>
	/// The default is the stored form: 1 for true, 0 for false.
	/// </summary>
	public static bool getcollectLevelLaunchedAfterTimeToUpgrade(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(collectLevelLaunchedAfterTimeToUpgrade, defaultValue) == 1;
	}

	public static void setCollectLevelLaunchedAfterTimeToUpgrade(bool value)
	{
		setBool(collectLevelLaunchedAfterTimeToUpgrade, value);
	}

	/// <summary>
	/// The default is the stored form: 1 for true, 0 for false.
	/// </summary>
	public static bool getTimeToUpgradeShown(int defaultValue = 0)
	{
		return SimpleCrypt.GetInt(timeToUpgradeShown, defaultValue) == 1;
	}

	public static void setTimeToUpgradeShown(bool value)
	{
		setBool(timeToUpgradeShown, value);
	}

	#endregion
}
