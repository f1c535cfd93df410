/*
 * Turns a level type, number and part into one of four icon flags and a displayed level number.
 * The results are kept in static fields that the caller reads right after updateLevelData. Numbers
 * from 1000 up are treated as the same levels moved up by 1000.
 */
using UnityEngine;

public static class UnlockLevelHelper_CAT
{
	public static bool levelIconHouse = true;
	public static bool levelIconGarden = false;
	public static bool levelIconFloor1 = false;
	public static bool levelIconFloor2 = false;

	public static int levelNumber = 0;
	
	public static void updateLevelData(PrefsKeys.LevelType _level, int _levelNumber, int _levelPart)
	{
		StaticHelpers.Log("UnlockLevelHelper_CAT, _level: " + _level.ToString());
		StaticHelpers.Log("UnlockLevelHelper_CAT, _levelNumber: " + (_levelNumber));
		StaticHelpers.Log("UnlockLevelHelper_CAT, _levelPart: " + _levelPart);

		// Example: 1003 gives 3 + 1 = 4, and 0 gives 1, so the displayed number starts at 1.
		levelNumber = (_levelNumber >= 1000 ? _levelNumber - 1000 : _levelNumber) + 1;

		// For level 0 only House and Garden change the flags. Any other type keeps the flags from
		// the previous call.
		if(_levelNumber == 0 || _levelNumber == 1000) // unlock Level 1
		{
			if(_level == PrefsKeys.LevelType.House)
			{
				levelIconHouse = true;
				levelIconGarden = false;
				levelIconFloor1 = false;
				levelIconFloor2 = false;
				
				StaticHelpers.Log("UnlockLevelHelper_CAT, HOUSE");
			}
			
			if(_level == PrefsKeys.LevelType.Garden)
			{
				levelIconHouse = false;
				levelIconGarden = true;
				levelIconFloor1 = false;
				levelIconFloor2 = false;
				
				StaticHelpers.Log("UnlockLevelHelper_CAT, GARDEN");
			}
		}
		else if(_levelNumber == 3 || _levelNumber == 1003)
		{
			// Level 3 picks a floor icon by part. A part other than 0 or 1 clears House and Garden
			// and leaves both floor flags as they were.
			levelIconHouse = false;
			levelIconGarden = false;

			if (_levelPart == 0)
			{
				levelIconFloor1 = true;
				levelIconFloor2 = false;
			}
			if (_levelPart == 1)
			{
				levelIconFloor1 = false;
				levelIconFloor2 = true;
			}
			
			StaticHelpers.Log("UnlockLevelHelper_CAT, HOUSE");
		}
		else if(_level == PrefsKeys.LevelType.Garden)
		{
			levelIconHouse = false;
			levelIconGarden = true;
			levelIconFloor1 = false;
			levelIconFloor2 = false;
			
			StaticHelpers.Log("UnlockLevelHelper_CAT, GARDEN");
		}
		else if(_levelPart == 0)
		{
			levelIconHouse = false;
			levelIconGarden = false;
			levelIconFloor1 = true;
			levelIconFloor2 = false;
			
			StaticHelpers.Log("UnlockLevelHelper_CAT, FLOOR 1");
		}
		else if(_levelPart == 1)
		{
			levelIconHouse = false;
			levelIconGarden = false;
			levelIconFloor1 = false;
			levelIconFloor2 = true;
			
			StaticHelpers.Log("UnlockLevelHelper_CAT, FLOOR 2");
		}
	}
}
