/*
 * Parses a CSV TextAsset into Mission objects in the editor and hands the list to MissionSingleton
 * as its missionsStack. The inspector toggle read acts as a button: Update sees it, clears it and
 * runs one parse. Each data row becomes a Mission via readMissionFromString.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[ExecuteInEditMode]
public class MissionCSVReader : MonoBehaviour
{
    public TextAsset sourceFile;
    public List<Mission> missionsRead;
    public bool read;//GUI use only
    public bool validate;//GUI use only
    public bool replaceExisting=true;//GUI use only

	public MissionCSVReader()
	{
	}

    void Start()
    {
    }

    void Update()
    {
        if (read)
        {
            // Cleared before parsing so one toggle triggers exactly one read, even if parsing
            // throws.
            read = false;
            readMissions();
        }
    }

    private void readMissions()
    {
        // With replaceExisting off, new rows are appended to the previous list.
        if (replaceExisting)
        {
            missionsRead = new List<Mission>();
        }
        string[][] splitByLines = CSVReader.SplitCSVGRidToJaggedArray(sourceFile.text);
             
        int length = splitByLines.Length;
        Mission temp;
        // Starts at 1 to skip the header row.
        for (int i = 1; i < length; i++)
        {
            temp = readMissionFromString(splitByLines[i]);
            if (validate)
            {
                for (int j=0;j<missionsRead.Count;j++)
                {
                    // Duplicates are only logged; the row is still added.
                    if (missionsRead[j].GetID() == temp.GetID())
                    {
                        Debug.LogError("DUPLICATE MISSION ID: " + temp.GetID() + " indexes: " + j + "," + i);
                    }

                }
            }
            missionsRead.Add(temp);
        }
        MissionSingleton.Instance.missionsStack = missionsRead;
    }

    private Mission readMissionFromString(string[] source)
    {
        Mission temp = new Mission();
        int length = source.Length;
        // Rows with fewer than 14 columns yield a default Mission with no ID, items or levels.
        if (length < 14)
        {
            Debug.LogError("WRONG LENGTH: " + length);
            return temp;
        }



        temp.ID = source[0];
        temp.nr = int.Parse(source[1]);
        temp.exclusiveID = source[2];
        temp.tier = int.Parse(source[3]);
        temp.description = source[4];
        temp.gems = int.Parse(source[5]);
        // Enum names are parsed ignoring case; an unknown name or a non-numeric number column
        // throws and stops the whole read.
        temp.type = (Mission.Type)Enum.Parse(typeof(Mission.Type), source[6], true);
        temp.requiredValue = int.Parse(source[7]);

        List<string> req = new List<string>();
        if (source[8] != null && source[8] != String.Empty)
        {
            // List columns hold '$'-separated values; an empty cell gives an empty list rather
            // than one empty entry.
            string[] reqSplit = source[8].Split('$');
            foreach (string s in reqSplit)
            {
                req.Add(s);
            }
        }
        temp.requiredItems = req;
        
        
        
        // Only the exact text "1" sets the flag.
        temp.exactItemNames = (source[9] == "1");
        temp.dynamicValueStep = int.Parse(source[10]);
        temp.dynamicValueCap = int.Parse(source[11]);

        temp.condition = (Mission.Condition)Enum.Parse(typeof(Mission.Condition), source[12], true);

        List<LevelParams> levels = new List<LevelParams>();
        if (source[13] != null && source[13] != String.Empty)
        {
            string[] levelsSplit = source[13].Split('$');
            foreach (string s in levelsSplit)
            {
                levels.Add(LevelParams.getLevelParamsFromString(s));
            }
        }
        temp.requiredLevels = levels;


        return temp;

    }
}
