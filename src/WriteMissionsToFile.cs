/*
 * Ticking WRITE serializes missions from MissionSingleton into one text line each and appends them
 * to the writeSingletonLabel string; no file is written. The component survives scene loads, so
 * the text keeps growing across runs. Each line holds semicolon-separated fields, and list fields
 * are joined with "$".
 */
using System;
using UnityEngine;

public class WriteMissionsToFile : MonoBehaviour
{
	private static string fieldSeparator = ";";

	private static string listSeparator = "$";

	public string writeSingletonLabel;

	public bool WRITE;

	public int rangeFrom = -1;

	public int rangeTo = -1;

	private void Start()
	{
		// Kept alive across scene loads, so writeSingletonLabel keeps accumulating.
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	private void Update()
	{
		if (this.WRITE)
		{
			// Reset first, so one tick writes exactly one batch.
			this.WRITE = false;
			this.writeToLabel();
		}
	}

	private void writeToLabel()
	{
		int startIndex = 0;
		int endIndex = MissionSingleton.Instance.missionsStack.Count - 1;
		// The range replaces the full list only when rangeFrom > -1 and rangeTo is below the
		// count. With 10 missions and a range of 2 to 4, missions 2, 3 and 4 are written. With
		// rangeFrom 0 and rangeTo -1, the end is -1 and nothing is written.
		if (this.rangeFrom > -1 && this.rangeTo < MissionSingleton.Instance.missionsStack.Count)
		{
			startIndex = this.rangeFrom;
			endIndex = this.rangeTo;
		}
		for (int i = startIndex; i <= endIndex; i++)
		{
			string itemsString = string.Empty;
			string levelsString = string.Empty;
			// The bool is written as 1 or 0 rather than as True or False.
			int exactItemNames = 0;
			if (MissionSingleton.Instance.missionsStack[i].exactItemNames)
			{
				exactItemNames = 1;
			}
			// A null or empty list leaves this field empty, but its separators stay, so the column
			// count does not change.
			if (MissionSingleton.Instance.missionsStack[i].requiredItems != null && MissionSingleton.Instance.missionsStack[i].requiredItems.Count > 0)
			{
				for (int j = 0; j < MissionSingleton.Instance.missionsStack[i].requiredItems.Count; j++)
				{
					itemsString = itemsString + MissionSingleton.Instance.missionsStack[i].requiredItems[j];
					if (j < MissionSingleton.Instance.missionsStack[i].requiredItems.Count - 1)
					{
						itemsString += "$";
					}
				}
			}
			if (MissionSingleton.Instance.missionsStack[i].requiredLevels != null && MissionSingleton.Instance.missionsStack[i].requiredLevels.Count > 0)
			{
				for (int k = 0; k < MissionSingleton.Instance.missionsStack[i].requiredLevels.Count; k++)
				{
					levelsString += MissionSingleton.Instance.missionsStack[i].requiredLevels[k].makeString();
					if (k < MissionSingleton.Instance.missionsStack[i].requiredLevels.Count - 1)
					{
						levelsString += "$";
					}
				}
			}
			// The field order here is the line format: ID, nr, exclusiveID, tier, description,
			// gems, type, requiredValue, items, exactItemNames, step, cap, condition, levels.
			this.writeSingletonLabel = string.Concat(new object[]
			{
				this.writeSingletonLabel,
				MissionSingleton.Instance.missionsStack[i].ID,
				";",
				MissionSingleton.Instance.missionsStack[i].nr,
				";",
				MissionSingleton.Instance.missionsStack[i].exclusiveID,
				";",
				MissionSingleton.Instance.missionsStack[i].tier,
				";",
				MissionSingleton.Instance.missionsStack[i].description,
				";",
				MissionSingleton.Instance.missionsStack[i].gems,
				";",
				MissionSingleton.Instance.missionsStack[i].type,
				";",
				MissionSingleton.Instance.missionsStack[i].requiredValue,
				";",
				itemsString,
				";",
				exactItemNames,
				";",
				MissionSingleton.Instance.missionsStack[i].dynamicValueStep,
				";",
				MissionSingleton.Instance.missionsStack[i].dynamicValueCap,
				";",
				MissionSingleton.Instance.missionsStack[i].condition,
				";",
				levelsString,
				"\n"
			});
		}
	}
}
