/*
 * Exposes the same static icon flags and levelNumber as the CAT helper, but takes them from a
 * fixed table. Each level number from 0 to 4, or from 1000 to 1004, sets the flags and levelNumber
 * outright.
 */
using UnityEngine;

public static class UnlockLevelHelper_DOG
{
	public static bool levelIconHouse = true;
	public static bool levelIconGarden = false;
	public static bool levelIconFloor1 = false;
	public static bool levelIconFloor2 = false;

	public static int levelNumber = 0;
	
	public static void updateLevelData(PrefsKeys.LevelType _level, int _levelNumber, int _levelPart)
	{
		// A number outside 0 to 4 and 1000 to 1004 leaves all flags and levelNumber unchanged, so
		// callers read the previous call's values.
		if(_levelNumber == 0 || _levelNumber == 1000)
		{
			if(_level == PrefsKeys.LevelType.House)
			{
				levelIconHouse = true;
				levelIconGarden = false;
				levelIconFloor1 = false;
				levelIconFloor2 = false;

				levelNumber = 1;
			}
			
			if(_level == PrefsKeys.LevelType.Garden)
			{
				levelIconHouse = false;
				levelIconGarden = true;
				levelIconFloor1 = false;
				levelIconFloor2 = false;

				levelNumber = 1;
			}
		}
		else if(_levelNumber == 1 || _levelNumber == 1001)
		{
			levelIconHouse = true;
			levelIconGarden = false;
			levelIconFloor1 = false;
			levelIconFloor2 = false;
			
			levelNumber = 2;
		}
		else if(_levelNumber == 2 || _levelNumber == 1002)
		{
			levelIconHouse = false;
			levelIconGarden = true;
			levelIconFloor1 = false;
			levelIconFloor2 = false;
			
			// Levels 1 and 2 both display 2 and differ only by the House or Garden icon.
			levelNumber = 2;
		}
		else if(_levelNumber == 3 || _levelNumber == 1003)
		{
			levelIconHouse = false;
			levelIconGarden = true;
			levelIconFloor1 = false;
			levelIconFloor2 = false;
			
			levelNumber = 3;
		}
		else if(_levelNumber == 4 || _levelNumber == 1004)
		{
			levelIconHouse = false;
			levelIconGarden = true;
			levelIconFloor1 = false;
			levelIconFloor2 = false;
			
			levelNumber = 4;
		}
	}
}
