/*
 * Holds one mission's definition, read from CSV columns, and its progress, which is saved to prefs
 * under the key built by GetID. Gameplay reports events through customCall or increaseProgress,
 * and each change to progress or state is written back at once with saveToPrefs. loadFromPrefs
 * restores the saved fields and, for some states, raises requiredValue past the recorded value.
 * getMissionEntry turns the current numbers and the description into the object used for display.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class Mission
{
    public enum PickupType
    {
        Gold,
        Gems
    }

    public enum Type
    {
        ScoreTotal=0,
        Combos=1,
        PlayMultiRounds=2,
        WinMultiRounds=3,
        Custom=4,
        Purchase=5,
        WinInARow=6,
        Destroy=7,
        ScoreOneRun=8,
        StartTimeChallange=9,
        CompleteTimeChallange=10
    }




    public enum State
    {
        Inactive,
        Active,
        Completed,
        Claimed,
        Skipped
    }

    /// <summary>
    /// customCall uses this: Single counts only outside multiplayer, Multi only inside it, Level
    /// only when the passed level matches a required one, and All counts any call.
    /// </summary>
    public enum Condition
    {
        All,
        Single,
        Multi,
        Level,
    }

    // csv-in
    public string ID;
    public int nr;
    public string exclusiveID;
    public int tier;
    public string description;
    public int gems = 1;
    public Mission.Type type;
    public int requiredValue = 1;
    public List<string> requiredItems;
    public bool exactItemNames;
    public int dynamicValueStep;
    public int dynamicValueCap;
    public Condition condition;
    public List<LevelParams> requiredLevels;
    
    // progress tracking
    public Mission.State state;
    public int progress;
    public int valueOnActivation;
    public int lastSeenProgress;
    public float gameplayTimeWhenActivated;
    public float gameplayTimeWhenCompleted;

    /// <summary>
    /// Prefs key for this mission, made of ID plus nr, so "A" with nr 3 gives "A3".
    /// </summary>
    public string GetID()
    {
        return ID + nr.ToString();
    }

    public void changeState(Mission.State newState)
    {
        state = newState;
        saveToPrefs();
    }

    public void increaseProgress(int val)
    {
        // Progress is dropped entirely while missions are disabled on the controller; each
        // accepted increment is saved immediately.
        if (!MissionController.Instance.missionsEnabled) return;
        progress += val;
        saveToPrefs();
    }

    public void customCall(LevelParams level, string id)
    {
        // Uses exact list membership, so an id not in requiredItems never counts.
        if (!requiredItems.Contains(id)) return;
       
        if ((condition == Condition.Single && GameState.MultiplayerMode) ||
            (condition == Condition.Multi && !GameState.MultiplayerMode))
        {
            return;
        }
        
        if (condition == Condition.Level)
        {
            int levelCount = requiredLevels.Count;
            for (int i = 0; i < levelCount; i++)
            {
                // Levels are compared by their string forms, so two distinct objects with equal
                // parameters match.
                if (requiredLevels[i].makeString() == level.makeString())
                {
                    increaseProgress(1);
                    return;
                }
            }
            //no match whatsoever
        }
        else
        {
            increaseProgress(1);
        }

    }

    public void customCall(string id) //mission without level attached
    {
        if (!requiredItems.Contains(id)) return;

        if ((condition == Condition.Single && GameState.MultiplayerMode) ||
            (condition == Condition.Multi && !GameState.MultiplayerMode))
        {
            return;
        }

        // Level missions need a level, so this overload never counts them.
        if (condition == Condition.Level)
        {
            return;
        }
        else
        {
            increaseProgress(1);
        }
    }



    public void loadFromPrefs()
    {
        progress = PrefsKeysMissions.getProgress(GetID());
        state = PrefsKeysMissions.getState(GetID());
        valueOnActivation = PrefsKeysMissions.getInitialValue(GetID());
        lastSeenProgress = PrefsKeysMissions.getLastSeenProgress(GetID());

        gameplayTimeWhenActivated = PrefsKeysMissions.getGameplayTimeActivated(GetID());
        gameplayTimeWhenCompleted = PrefsKeysMissions.getGameplayTimeCompleted(GetID());

        // Completed missions of any type, and active ScoreOneRun missions, get their requirement
        // raised from the saved activation value; every other case keeps the CSV value.
        if ((type == Type.ScoreOneRun && state == State.Active) || state == State.Completed)
            adjustDynamicProgressOneRun();
    }

    public void adjustDynamicProgressOneRun()
    {
        requiredValue = adjustRequirementsWithRecord();

    }

    public int adjustRequirementsWithRecord()
    {
        // Steps the requirement by dynamicValueStep until it exceeds valueOnActivation or another
        // step would pass dynamicValueCap. Example: required 10, activation 25, step 10, cap 50
        // gives 20, then 30, which stops since 30 > 25.
        int oldRequired = requiredValue;
        while (oldRequired <= valueOnActivation && oldRequired <= (dynamicValueCap - dynamicValueStep)) oldRequired += dynamicValueStep;
        return oldRequired;
    }

    
    public void saveToPrefs()
    {
        PrefsKeysMissions.setProgress(GetID(), progress);
        PrefsKeysMissions.setState(GetID(), state);
        PrefsKeysMissions.setInitialValue(GetID(), valueOnActivation);
        PrefsKeysMissions.setLastSeenProgress(GetID(), lastSeenProgress);
        PrefsKeysMissions.setGameplayTimeActivated(GetID(), gameplayTimeWhenActivated);
        PrefsKeysMissions.setGameplayTimeCompleted(GetID(),gameplayTimeWhenCompleted);
    }

    public int getReward()
    {
        // Scales the gem count by the global multiplier and rounds, but never pays below 1, so
        // gems 0 gives 1.
        return Mathf.Max(Mathf.RoundToInt(gems * MissionConfigData.missionRewardMultiplier), 1);
    }

    public MissionEntryObject getMissionEntry()
    {
        
        int total = requiredValue;
        int current = Mathf.Min(progress, requiredValue);
        int lastSeen = lastSeenProgress;

        if (type == Type.ScoreOneRun)
        {
            // A one-run score mission is pass or fail, so it is shown as 0 or 1 of 1, with
            // lastSeen likewise reduced to whether the target had already been seen.
            if (current == total)
            {
                current = 1;
                if (lastSeen >= total)
                {
                    lastSeen = 1;
                }
                else
                {
                    lastSeen = 0;
                }
            }
            else
            {
                current = 0;
                lastSeen = 0;
            }
            total = 1;

        }

        LevelParams levelParams = new LevelParams(PrefsKeys.LevelType.None, 0, 0);
        string l_desc = description;
        if (MissionConfigData.LOCALIZE_MISSIONS)
        {
            l_desc = Localization.Get(l_desc);
        }
        //adjust mission description 
        //level params
        if (requiredLevels.Count > 0 && requiredLevels[0] != null && description.Contains("<LEVEL_NAME>"))
        {
            levelParams = requiredLevels[0];
            l_desc=l_desc.Replace("<LEVEL_NAME>",string.Empty);
        }
        
        //number of items
        if (requiredValue != MissionConfigData.DEFAULT_VALUE_COUNT)
        {
            // Swaps every occurrence of the text "10" for the real requirement, e.g. "Score 10
            // points" with requiredValue 25 becomes "Score 25 points".
            l_desc = l_desc.Replace(MissionConfigData.DEFAULT_VALUE_COUNT.ToString(), requiredValue.ToString());
        }


        return new MissionEntryObject(l_desc, getReward(), false, current, total,levelParams,lastSeen);
    }
}
