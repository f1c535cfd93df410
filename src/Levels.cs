using UnityEngine;
using System.Collections.Generic;

//half-Singleton class, use like a static class, only one instance
//stores all data about levels, can be accessed from any script

public class Levels : MonoBehaviour
{
	//this is a Singleton
	private static Levels instance;
	public int activeLevelIndex = -1; //index, played now
	public List<LevelData> levels; //list of all levels
	public bool isLevelActive;
	public LevelParams firstLevelParams; //params of first level
	public LevelParams firstNightModeLevelParams;
	//singleton design pattern
	public static Levels Instance
	{
		get
		{
			//if instance wasn't assigned
			if (instance == null)
			{
				// Finds a scene object named "Levels", keeps it across scene loads and adds the
				// component if it is missing. Returns null while no such object exists, and tries
				// again on the next call.
				GameObject levelsObject = GameObject.Find("Levels");

				if (levelsObject != null)
				{
					DontDestroyOnLoad(levelsObject);
					Levels levels = levelsObject.GetComponent<Levels>();
					if (levels != null)
					{
						instance = levels;
					}
					else
					{
						levels = levelsObject.AddComponent<Levels>();
						instance = levels;
					}
				}
			}
			return instance;
		}
	}
	
	//unload level
	public void unloadLevel()
	{
		// Requires activeLevelIndex to be a valid position in levels.
		PrefsKeys.setDoorPointFrom(levels[activeLevelIndex].levelParams);
		PrefsKeys.setLevelPreviousPlayed(levels[activeLevelIndex].levelParams);
		isLevelActive = false;
	}
	
	//if calling loadLevel by an enemy from enemies list or by the router (when using star dust)
	public void loadLevel(LevelParams levelParams, bool useLoadingScene, bool timeChallengeOn)
	{
		//if other level is loaded
		if (isLevelActive)
		{
			SoundManager.StopMusic();
			//save that it's unloaded
			unloadLevel();
		}
		//if no level is loaded
		else
		{
			//clear "from" prefs
			PrefsKeys.setDoorPointFrom(new LevelParams(PrefsKeys.LevelType.None, 0, 0));
		}		
		//set "to" prefs
		PrefsKeys.setDoorPointTo(levelParams);
		
		PrefsKeys.setLevelSelected(levelParams);
		// Becomes -1 when levelParams matches no entry. Loading the selected scene then indexes
		// with -1, so levelParams must be one of the listed levels.
		activeLevelIndex = getLevelIndex(levelParams);
		isLevelActive = true;
		PrefsKeys.setTimeChallengeActive(timeChallengeOn);
		
		if (useLoadingScene)
		{
			//actual level changing
			Application.LoadLevel(SceneManager.loading);
		}
		else
			actualLoadSelectedLevel();
	}	
	
	//called by the loading scene
	public void actualLoadLevel(LevelParams levelParams)
	{
		Application.LoadLevel(Levels.Instance.levels[getLevelIndex(levelParams)].sceneName);
	}
	
	public void actualLoadSelectedLevel()
	{
		Application.LoadLevel(Levels.Instance.levels[activeLevelIndex].sceneName);
	}
	
	public string getSelectedLevelScene()
	{
		return Levels.Instance.levels[activeLevelIndex].sceneName;
	}
	
	public string getLevelScene(LevelParams levelParams)
	{
		int levelIndex = getLevelIndex(levelParams);
		// "error" is returned instead of a scene name for an unknown level.
		if ((levelIndex >= 0) && (levelIndex < Levels.Instance.levels.Count))
			return Levels.Instance.levels[levelIndex].sceneName;
		else
			return "error";
	}

	/// <summary>
	/// A level matches only when type, number and partNumber all match. The first match in list
	/// order wins, and -1 means not found.
	/// </summary>
	public int getLevelIndex(LevelParams levelParams)
	{
		int listSize = levels.Count;
		for (int i = 0; i < listSize; i++)
		{
			if (levelParams.partNumber == levels[i].levelParams.partNumber &&
			    levelParams.type == levels[i].levelParams.type &&
			    levelParams.number == levels[i].levelParams.number)
			{
				return i;
			}
		}
		return -1;
	}
	
	public LevelData getActiveLevelData()
	{
		if (activeLevelIndex >= 0)
			return levels[activeLevelIndex];
		else
			return new LevelData();
	}
	
	public LevelParams getActiveLevel()
	{
		// With no active level, falls back to House 1, part 0.
		if (activeLevelIndex >= 0)
			return levels[activeLevelIndex].levelParams;
		else
			return new LevelParams(PrefsKeys.LevelType.House,1,0);
	}

	public void loadLevelData(LevelParams levelParams)
	{
		//iteration in case an enemy was created in a way that its level prefs data is different than the ones in db from levels (a level was changed so that it now uses different dice amounts)
		int levelIndex = getLevelIndex(levelParams);
		loadLevelData(levelIndex);
	}

	public void loadActiveLevelData()
	{
		loadLevelData(activeLevelIndex);
	}

	public void loadLevelData(int levelIndex)
	{
		// Also catches the -1 returned by getLevelIndex for unknown levels. The request is logged
		// and ignored.
		if (levelIndex >= levels.Count || levelIndex < 0)
		{
			Debug.LogError("Levels.loadLevelData  : levels index is out of range");
			return;
		}

		levels[levelIndex].levelPrefs = PrefsKeys.loadLevelData(levels[levelIndex].levelParams);
	}
	
	public LevelData getLevelData(LevelParams level)
	{
		int index = getLevelIndex(level);
		LevelData levelData = new LevelData();

		if (index >= 0 && index < levels.Count)
			levelData = levels[index];
		
		return levelData;
	}
	
	public LevelPrefs getLevelPrefs(LevelParams level)
	{
		int index = getLevelIndex(level);
		LevelPrefs levelPrefs = new LevelPrefs();
		
		if (index >= 0 && index < levels.Count)
			levelPrefs = levels[index].levelPrefs;
		
		return levelPrefs;
	}

	public LevelParams getLevelByString(string levelParamsString)
	{
		int listSize = levels.Count;
		for(int i = 0; i < listSize; ++i)
		{
			// Compares against makeString keys such as "House_2_1". Returns null when nothing
			// matches.
			if( levels[i].levelParams.makeString() == levelParamsString )
				return levels[i].levelParams;
		}
		
		return null;
	}
	
	#region Save/Load
	//save
	public void saveLevelData(LevelData level)
	{
		PrefsKeys.saveLevelData(level);
	}

	//load
	public void loadDataFromPrefs()
	{
		int levelsCount = levels.Count;
		for (int i = 0; i < levelsCount; i++)
		{
			levels[i].levelPrefs = PrefsKeys.loadLevelData(levels[i].levelParams);
		}

		// activeLevelIndex ends up -1 if the saved selection is no longer in the list.
		LevelParams levelSelectedParams = PrefsKeys.getLevelSelected();
		activeLevelIndex = getLevelIndex(levelSelectedParams);
		
		//ONLY FOR DEV PURPOSES!!!
		UnlockAll();
	}
	
	public void loadDataFromPrefs(LevelParams level)
	{
		int index = getLevelIndex(level);
		
		if (index >= 0 && index < levels.Count)
		{
			levels[index].levelPrefs = PrefsKeys.loadLevelData(levels[index].levelParams);
		}
		else
		{
			Debug.LogWarning("Levels, loadLevelFromPrefs(), level [" + index + "] < 0 or >= levels.Count!");
		}
	}

	//save data and children into prefs
	public void saveLevelDataToPrefs(LevelParams level)
	{
		int index = getLevelIndex(level);
		
		if (index >= 0 && index < levels.Count)
		{
			PrefsKeys.saveLevelData(levels[index]);
 		}
		else
		{
			Debug.LogWarning("Levels, saveLevelDataToPrefs(), level [" + index + "] < 0 or >= levels.Count!");
		}
	}
	

	//save data and children into prefs
	public void saveLevelsDataToPrefs()
	{
		int listSize = levels.Count;
		for (int i = 0; i < listSize; i++)
		{
			PrefsKeys.saveLevelData(levels[i]);
		}
	}
	#endregion
	
	public bool findUnlockRequirements(LevelParams levelToUnlock, out LevelUnlockRequirments unlockRequirements)
	{
		// When nothing is found, the out value keeps levelToUnlock with 0 stars and 0 points. The
		// first Level reward in list order that unlocks the level decides the requirements.
		unlockRequirements = new LevelUnlockRequirments(levelToUnlock, 0, 0);

		if (levels == null)
			return false;
		
		int count = levels.Count;
		if (levels.Count < 1)
			return false;
		
		for (int i = 0; i < count; ++i)
		{
			if (levels[i].rewards != null && levels[i].rewards.Count > 0)
				foreach (RewardData singleReward in levels[i].rewards)
			{
				if (singleReward.type == RewardData.RewardType.Level &&
				    singleReward.levelParams.type == levelToUnlock.type &&
				    singleReward.levelParams.number == levelToUnlock.number &&
				    singleReward.levelParams.partNumber == levelToUnlock.partNumber)
				{
					unlockRequirements.stars = singleReward.starsToUnlock;
					unlockRequirements.points = singleReward.pointsToUnlock;
					unlockRequirements.level = levels[i].levelParams;

					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Scans from the end of the list. It picks a level with no stars but at least one finished
	/// time challenge, then a 1-star and then a 2-star level with finished challenges since its
	/// last new star. Otherwise it returns the first level.
	/// </summary>
	public LevelParams getLastUnfinishedAttemptedLevel()
	{
		if (levels == null || levels.Count < 1)
			return firstLevelParams;
		
		int count = levels.Count;
		for (int i = count - 1; i >= 0; --i)
		{
			if (levels[i].levelPrefs.stars < 1 &&
			    levels[i].levelPrefs.timeChallengesFinished > 0)
				return levels[i].levelParams;
		}
		
		//we have no levels attepmted, but not finished! Find the latest "0 new stars achieved" record
		
		//1 star levels first
		for (int i = count - 1; i >= 0; --i)
		{
			if (levels[i].levelPrefs.stars == 1 &&
			    levels[i].levelPrefs.timeChallengesFinished - levels[i].levelPrefs.lastNewStarAchievedTCFinished > 0)
				return levels[i].levelParams;
		}
		
		//2 star levels then
		for (int i = count - 1; i >= 0; --i)
		{
			if (levels[i].levelPrefs.stars == 2 &&
			    levels[i].levelPrefs.timeChallengesFinished - levels[i].levelPrefs.lastNewStarAchievedTCFinished > 0)
				return levels[i].levelParams;
		}
		
		//"if we dont have ny unfinished levels, return first level"
		return levels[0].levelParams;
	}

	public bool getIfLastAttemptWasAFailure()
	{
		return getIfLevelFailed(PrefsKeys.getLevelPreviousPlayed(), false);
	}

	public bool getIfLevelFailed(LevelParams level, bool oneStarOnly=true)
	{
		int levelIndex = getLevelIndex(level);
		
		if (levelIndex >= 0 && levelIndex < levels.Count)
		{
			// A level counts as failed only if it was played since its last new star. With
			// oneStarOnly it must also have 0 stars; without it, fewer than 3.
			if (levels[levelIndex].levelPrefs.timeChallengesFinished - levels[levelIndex].levelPrefs.lastNewStarAchievedTCFinished > 0)
			{
				if (levels[levelIndex].levelPrefs.stars < (oneStarOnly ? 1 : 3))
				{
					return true;
				}
			}
			return false;
		}
		return false;
	}

	//based on old & new record, find rewards that we should've gotten
	public List<RewardData> getRewardsFromScore(int prevRecord, int prevStars, int newRecord, LevelParams level)
	{
		List<RewardData> rewards = new List<RewardData>();
		int index = getLevelIndex(level);
		
		if (index >= 0 && index < levels.Count)
		{
			int rewardsNumber = levels[index].rewards.Count;
			
			//calculate star level. if "newRecord" is higher or equal to the star point threshold - use this star level. starting from the highest star level available.
			int starCount = 0;
			// Thresholds are checked from the highest down, so they are expected to rise from one
			// to three stars. For example, 100/200/300 with newRecord 250 gives 2 stars.
			if (newRecord >= levels[index].pointsThreeStar)
			{
				starCount = 3;
			}
			else if (newRecord >= levels[index].pointsTwoStar)
			{
				starCount = 2;
			}
			else if (newRecord >= levels[index].pointsOneStar)
			{
				starCount = 1;
			}
			
			foreach (RewardData singleReward in levels[index].rewards)
			{
				//if the reward is points reward and its returns of "not set" or if the reward is a star reward and we made more stars, award it
				if ( ( singleReward.pointsToUnlock != 0 && singleReward.pointsToUnlock <= newRecord && singleReward.pointsToUnlock > prevRecord )  
				    ||
				    (singleReward.starsToUnlock != 0 && singleReward.starsToUnlock <= starCount && singleReward.starsToUnlock > prevStars))
				{
					rewards.Add(singleReward);
				}
			}
		}
		
		return rewards;
	}

	public void RecheckUnlockRequirements()
	{
		int levelsCount = levels.Count;

		List<RewardData> rewardDatums= new List<RewardData>();

		for (int i = 0; i < levelsCount; i++)
		{
			rewardDatums = getRewardsFromScore(0, 0, PrefsKeys.getLevelKeyInt(levels[i].levelParams, PrefsKeys.LevelKey.Record), levels[i].levelParams);
			if (rewardDatums != null && rewardDatums.Count > 0)
				for (int j = 0; j < rewardDatums.Count;j++)
				{
					// TimeChallenge levels are not unlocked here. Other unlocked levels are
					// written both to memory and to prefs, and the rewarded level must exist in
					// the list.
					if (rewardDatums[j].type == RewardData.RewardType.Level && rewardDatums[j].levelParams.type != PrefsKeys.LevelType.TimeChallenge)
					{
						int index = getLevelIndex(rewardDatums[j].levelParams);
						levels [getLevelIndex(rewardDatums[j].levelParams)].levelPrefs.unlocked = true;
						PrefsKeys.setLevelKeyBool(rewardDatums[j].levelParams, PrefsKeys.LevelKey.Unlocked, true);
					}
				}
		}
	}

	public void UnlockAll()
	{
		foreach (LevelData l in levels)
		{
			l.levelPrefs.purchased = true;
			l.levelPrefs.unlocked = true;
		}
		
		saveLevelsDataToPrefs();
	}
}


[System.Serializable]
public class MultiplayerLevelStats
{
	public bool availableInMultiplayer = true;
	public float randomRoomProbability = 1f; //probability = game probability/4 * randomRoomProbability. Normal unlock level is probabilty 4
	public int pointRewardForHit = 100;
	public int pointsRequiredToGetReward = 1000;

	public int maxRoomSize = 6;
	public int hardMaxPlayersLimit = 6; //8 to 2 players - under this number id doesn't get applied anywhere, doesnt really need a good description

	private int hardMinPlayerLimit = 2; //8 to 2 players - under this number id doesn't get applied anywhere, doesnt really need a good description


	public int HardMinPlayersLimit
	{
		get { return this.hardMinPlayerLimit; }
	}

	public int MaxRoomSize
	{
		get 
		{ 
			// Reading also clamps the stored field. A serialized value outside
			// [hardMinPlayerLimit, hardMaxPlayersLimit] is corrected on first read, for example 10
			// becomes 6 with the default max.
			if (maxRoomSize > hardMaxPlayersLimit)
			{
				maxRoomSize = hardMaxPlayersLimit;
			}
			else if (maxRoomSize < hardMinPlayerLimit)
			{
				maxRoomSize = hardMinPlayerLimit;
			}

			return maxRoomSize; 
		}
		set 
		{
			// The max check comes first, so if hardMaxPlayersLimit were below 2 the max would win.
			if (value > hardMaxPlayersLimit)
			{
				maxRoomSize = hardMaxPlayersLimit;
			}
			else if (value < hardMinPlayerLimit)
			{
				maxRoomSize = hardMinPlayerLimit;
			}
			else
			{
				this.maxRoomSize = value; 
			}
		}
	}

}

[System.Serializable]
public class LevelParams
{
	//constructors
	public LevelParams(PrefsKeys.LevelType typ, int nr, int floorNr)
	{
		type = typ;
		number = nr;
		partNumber = floorNr;
	}
	
	public PrefsKeys.LevelType type;
	public int number;
	public int partNumber;

	//make string from params (e.g.House, 2, 1   makes "House_2_1" and can be used to get data from prefs
	public string makeString()
	{
		string resultString = "unknown";
		
		// Produces the enum name, number and part joined by underscores. These strings serve as
		// prefs keys.
		resultString = type.ToString() + "_" + number + "_" + partNumber;
		
		return resultString;
	}

	public static LevelParams getLevelParamsFromString(string levelString)
	{

		string typeString = "None";
		
		// Only House, Garden and Map prefixes are recognised, checked in this order. Any other
		// string gets type None.
		if (levelString.Contains("House"))
		{
			typeString = "House";
			levelString = levelString.Replace("House_", string.Empty);
		}
		else if (levelString.Contains("Garden"))
		{
			typeString = "Garden";
			levelString = levelString.Replace("Garden_", string.Empty);
		}
		else if (levelString.Contains("Map"))
		{
			typeString = "Map";
			levelString = levelString.Replace("Map_", string.Empty);
		}
		
		string[] stringArray =  levelString.Split('_');
		
		PrefsKeys.LevelType type = PrefsKeys.LevelType.None;
		type = (PrefsKeys.LevelType) System.Enum.Parse(typeof(PrefsKeys.LevelType), typeString, true);
		
		// int.Parse throws if the number or part is not an integer.
		int number = int.Parse (stringArray[0]);
		int partNumber = int.Parse (stringArray[1]);
		
		return new LevelParams(type, number, partNumber);
	}

}
