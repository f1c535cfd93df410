/*
 * Converts local game progress to and from LitJson JSON for cloud storage. The load methods read
 * player keys, missions, A/B tests, accessories, characters and levels from prefs through their
 * singletons, and each wraps its array under a named key. The save path starts at
 * saveEntityToPrefs, which picks a handler from the response's entity type. Each handler reads the
 * payload under CloudPrefsSender.BCresponseJsonKey, merges it into the live singletons and writes
 * prefs back. Both directions share the private key constants at the end of the class and the
 * Cloud…Keys field names, so a key renamed on one side must be renamed on the other.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;


public class CloudEntity : MonoBehaviour
{
    //save changes to server
    public static JsonData loadAllPlayerKeysFromPrefs()
    {
        // Reads the four player values straight from PrefsKeysMain into one flat JSON object.
        JsonData jsonPlayerKeysData = new JsonData();
        
        jsonPlayerKeysData[unlockAllLevels] = PrefsKeysMain.getUnlockAllLevels();
        jsonPlayerKeysData[gold] = PrefsKeysMain.getGold();
        jsonPlayerKeysData[gems] = PrefsKeysMain.getGems();
        // The milestone goes out as whatever getTimeMilestone returns, and savePlayerKeysToPrefs
        // stores it back through setTimeMilestone.
        jsonPlayerKeysData[lastMilestoneAchieved] = PrefsKeysMain.getTimeMilestone();

        JsonData mainFinalPlayerKeysJson = new JsonData();

        mainFinalPlayerKeysJson[jsonPlayerKeysKey] = jsonPlayerKeysData;

        // The method returns JSON text, which LitJson's implicit string conversion turns into a
        // JsonData string value; the other load methods return the same way.
        return jsonPlayerKeysData.ToJson();
    }

    public static JsonData loadAllMissionsFromPrefs()
    {
        // Add on a fresh JsonData makes it a JSON array, one object per mission.
        JsonData jsonMissionsData = new JsonData();
        for (int index = 0; index < MissionSingleton.Instance.missionsStack.Count; index++)
        {
            // Each mission is refreshed from prefs before its fields are read, so the values sent
            // are the stored ones.
            MissionSingleton.Instance.missionsStack[index].loadFromPrefs();

            JsonData missionJsonData = new JsonData();
            missionJsonData[CloudMissionsKeys.id]                       = MissionSingleton.Instance.missionsStack[index].ID;
            missionJsonData[CloudMissionsKeys.nr]                       = MissionSingleton.Instance.missionsStack[index].nr; 
            // The state goes out as the enum name, for example Active, and saveAllMissionsToPrefs
            // matches it back by that name.
            missionJsonData[CloudMissionsKeys.state]                    = MissionSingleton.Instance.missionsStack[index].state.ToString();
            missionJsonData[CloudMissionsKeys.progress]                 = MissionSingleton.Instance.missionsStack[index].progress;
            missionJsonData[CloudMissionsKeys.valueOnActivation]        = MissionSingleton.Instance.missionsStack[index].valueOnActivation;
            missionJsonData[CloudMissionsKeys.lastSeenProgress]         = MissionSingleton.Instance.missionsStack[index].lastSeenProgress;
            missionJsonData[CloudMissionsKeys.gameplayTimeWhenActivated]        = MissionSingleton.Instance.missionsStack[index].gameplayTimeWhenActivated;
            missionJsonData[CloudMissionsKeys.gameplayTimeWhenCompleted]        = MissionSingleton.Instance.missionsStack[index].gameplayTimeWhenCompleted;

            jsonMissionsData.Add(missionJsonData);
        }
        JsonData mainFinalMissionsJson = new JsonData();
        // Resulting shape: {"missions": [ {id, nr, state, progress, ...}, ... ]}.
        mainFinalMissionsJson[jsonMissionsKey] = jsonMissionsData;
        return mainFinalMissionsJson.ToJson();
    }

    public static JsonData loadAllMultipleABTestsFromPrefs()
    {
        return parseABTestsToJson(ABTestSettings.activeTests);
    }

    public static JsonData parseABTestsToJson(List<ABTest> activeTests)
    {
        JsonData jsonActiveTestsData = new JsonData();
        // The type is set to array first, so a null or empty list still produces an array under
        // the key.
        jsonActiveTestsData.SetJsonType(JsonType.Array);
        // A null list is skipped and yields an empty array.
        if (activeTests != null)
        {
            for (int index = 0; index < activeTests.Count; index++)
            {
                JsonData abTestData = new JsonData();
                ABTest testdata = activeTests[index];
                abTestData[CloudABTestKeys.dimension] = testdata.dimension;
                abTestData[CloudABTestKeys.id] = testdata.id;
                abTestData[CloudABTestKeys.isActive] = testdata.isActive;
                abTestData[CloudABTestKeys.variant] = testdata.variant;

                jsonActiveTestsData.Add(abTestData);
            }
        }
        JsonData mainJsonABtestsData = new JsonData();
        mainJsonABtestsData[jsonMultipleABTestsKey] = jsonActiveTestsData;
        // Resulting shape: {"multipleABTests": [ {dimension, id, isActive, variant}, ... ]}.
        return mainJsonABtestsData.ToJson();
    }

    public static JsonData loadAllStuffFromPrefs()
    {
        JsonData jsonAllStuffData = new JsonData();

        // Loading from prefs first makes the prefsParams read below match the stored data.
        StuffSingleton.Instance.loadDataFromPrefs();

        // All four categories append to one array, giving a flat list ordered hats, collars,
        // glasses, shoes. Each entry carries its type name, so the reader can tell the categories
        // apart.
        readStuffData(StuffSingleton.Instance.hats, jsonAllStuffData);
        readStuffData(StuffSingleton.Instance.collars, jsonAllStuffData);
        readStuffData(StuffSingleton.Instance.glasses, jsonAllStuffData);
        readStuffData(StuffSingleton.Instance.shoes, jsonAllStuffData);
        
        JsonData mainFinalStuffJsonData = new JsonData();

        mainFinalStuffJsonData[jsonStuffListKey] = jsonAllStuffData;
        return mainFinalStuffJsonData.ToJson();
    }

    /// <summary>
    /// Appends one object per item to finalStuff, which the caller owns and may fill from several
    /// lists. An empty list adds nothing, and the source list itself is not modified.
    /// </summary>
    public static void readStuffData(List<StuffData> stuff, JsonData finalStuff)
    {
        for (int index = 0; index < stuff.Count; index++)
        {
            StuffParams stuffParams = stuff[index].prefsParams;

            JsonData stuffJsonData = new JsonData();
            stuffJsonData[CloudStuffKeys.id] = stuffParams.id;
            stuffJsonData[CloudStuffKeys.number] = stuffParams.number;
            stuffJsonData[CloudStuffKeys.purchased] = stuffParams.purchased;
            // The type is written as its enum name, which savelAllStuffToPrefs compares against
            // each StuffType name when reading.
            stuffJsonData[CloudStuffKeys.type.ToString()] = stuffParams.type.ToString();
            stuffJsonData[CloudStuffKeys.unlocked] = stuffParams.unlocked;
            stuffJsonData[CloudStuffKeys.used] = stuffParams.used;
            stuffJsonData[CloudStuffKeys.visible] = stuffParams.visible;

            finalStuff.Add(stuffJsonData);
        }
    }

    /// <summary>
    /// Characters use the same StuffParams fields and CloudStuffKeys names as accessories, so
    /// savelAllStuffToPrefs reads both with one loop.
    /// </summary>
    public static JsonData loadAllCharactersFromPrefs()
    {
        JsonData jsonAllCharactersData = new JsonData();

        MainCharacters.Instance.loadDataFromPrefs();

        for (int index = 0; index < MainCharacters.Instance.characters.Count; index++)
        {
            StuffParams characterParams = MainCharacters.Instance.characters[index].prefsParams;

            JsonData charJsonData = new JsonData();
            charJsonData[CloudStuffKeys.id] = characterParams.id;
            charJsonData[CloudStuffKeys.number] = characterParams.number;
            charJsonData[CloudStuffKeys.purchased] = characterParams.purchased;
            charJsonData[CloudStuffKeys.type.ToString()] = characterParams.type.ToString();
            charJsonData[CloudStuffKeys.unlocked] = characterParams.unlocked;
            charJsonData[CloudStuffKeys.used] = characterParams.used;
            charJsonData[CloudStuffKeys.visible] = characterParams.visible;

            jsonAllCharactersData.Add(charJsonData);
        }

        JsonData mainCharactersJsonData = new JsonData();
        // Wrapped under the characters list key, which the reader checks before the stuff list
        // key.
        mainCharactersJsonData[jsonCharactersListKey] = jsonAllCharactersData;
        return mainCharactersJsonData.ToJson();
    }

    //read from server
    public static void saveEntityToPrefs(JsonData entity)
    {
        // The entity type selects one handler; a type matching no branch is ignored. The A/B test
        // and mission branches also report to MissionController with true once their data is
        // stored.
        string singleEntityType = entity[CloudPrefsSender.BCresponseJsonEntityTypeKey].ToString();

        if (singleEntityType == "levels")
        {
            saveAllLevelsToPrefs(entity);
            return;
        }

        // Characters and accessories share one handler, which tells them apart by the list key
        // inside the payload.
        if (singleEntityType == "characters" ||
       singleEntityType == "stuff")
        {
            savelAllStuffToPrefs(entity);
            return;
        }

        //PLAYER KEYS
        if (singleEntityType == jsonPlayerKeysKey)
        {
            savePlayerKeysToPrefs(entity);
            return;
        }

        if (singleEntityType == jsonMultipleABTestsKey)
        {
            saveMultipleABTestsToPrefs(entity);
            // Called only after the parsed tests have been handed to ABTestSettings.
            MissionController.Instance.saveEntitiesReadAb(true);
        }

        if (singleEntityType == jsonMissionsKey)
        {
            saveAllMissionsToPrefs(entity);
            // Called only after every matching mission has been updated and saved.
            MissionController.Instance.saveEntitiesReadMissions(true);
        }
    }

    public static void saveMultipleABTestsToPrefs(JsonData multipleABTests)
    {
        // The list is always passed to ABTestSettings.parseMultipleABTestsAfterLogin, even when
        // the response key or the tests key is missing; in that case it is empty.
        List<ABTest> finalABTetsList = new List<ABTest>();
        if (BrainCloudJsonHelper.JsonDataContainsKey(multipleABTests, CloudPrefsSender.BCresponseJsonKey))
        {
            JsonData BCJsonData = multipleABTests[CloudPrefsSender.BCresponseJsonKey];
            if (BrainCloudJsonHelper.JsonDataContainsKey(BCJsonData, jsonMultipleABTestsKey))
            {
                JsonData multipleABTestsList = BCJsonData[jsonMultipleABTestsKey];
                if (multipleABTestsList != null)
                {
                    for (int index = 0; index < multipleABTestsList.Count; index++)
                    {

                        JsonData abTestJson = multipleABTestsList[index];
                        ABTest test = new ABTest();
                        bool parse = true;
                        if (BrainCloudJsonHelper.JsonDataContainsKey(abTestJson, CloudABTestKeys.dimension))
                        {
                            // A dimension that is present but not an integer becomes 0 through
                            // TryParse, and the test is still added.
                            parse = int.TryParse(abTestJson[CloudABTestKeys.dimension].ToString(), out test.dimension);
                        }
                        if (BrainCloudJsonHelper.JsonDataContainsKey(abTestJson, CloudABTestKeys.isActive))
                        {
                            parse = bool.TryParse(abTestJson[CloudABTestKeys.isActive].ToString(), out test.isActive);
                        }
                        if (BrainCloudJsonHelper.JsonDataContainsKey(abTestJson, CloudABTestKeys.id))
                        {
                            // ToJson gives the value's JSON form, so a string "B" arrives as
                            // "\"B\"" and stripping the quotes leaves B. A number 7 becomes "7".
                            test.id = abTestJson[CloudABTestKeys.id].ToJson().Replace("\"", string.Empty);
                        }
                        if (BrainCloudJsonHelper.JsonDataContainsKey(abTestJson, CloudABTestKeys.variant))
                        {
                            test.variant = abTestJson[CloudABTestKeys.variant].ToJson().Replace("\"", string.Empty);
                        }
                        //store variants
                        finalABTetsList.Add(test);
                    }
                }
            }
        }
        //update tests
        ABTestSettings.parseMultipleABTestsAfterLogin(finalABTetsList);
        return;
    }


    /// <summary>
    /// Each player value is written only when its key is present and parses. Any other value keeps
    /// what PrefsKeysMain already holds, and a payload without the response key changes nothing.
    /// </summary>
    private static void savePlayerKeysToPrefs(JsonData playerKeys)
    {
        if (BrainCloudJsonHelper.JsonDataContainsKey(playerKeys, CloudPrefsSender.BCresponseJsonKey))
        {
            bool parse = true;
            JsonData BCJsonData = playerKeys[CloudPrefsSender.BCresponseJsonKey];
            if (BrainCloudJsonHelper.JsonDataContainsKey(BCJsonData, unlockAllLevels))
            {
                bool unlockAllLevelsLocal = false;
                parse = bool.TryParse(BCJsonData[unlockAllLevels].ToString(), out unlockAllLevelsLocal);
                if (parse == true)
                {
                    PrefsKeysMain.setUnlockAllLevels(unlockAllLevelsLocal);
                }
            }
            if (BrainCloudJsonHelper.JsonDataContainsKey(BCJsonData, gold))
            {
                int goldLocal = 100;
                parse = int.TryParse(BCJsonData[gold].ToString(), out goldLocal);
                if (parse == true)
                {
                    PrefsKeysMain.setGold(goldLocal);
                }
            }
            if (BrainCloudJsonHelper.JsonDataContainsKey(BCJsonData, gems))
            {
                int gemsLocal = 5;
                parse = int.TryParse(BCJsonData[gems].ToString(), out gemsLocal);
                if (parse == true)
                {
                    PrefsKeysMain.setGems(gemsLocal);
                }
            }
            if (BrainCloudJsonHelper.JsonDataContainsKey(BCJsonData, lastMilestoneAchieved))
            {
                int milestoneID = -1;
                parse = int.TryParse(BCJsonData[lastMilestoneAchieved].ToString(), out milestoneID);

                if (parse == true)
                {
                    PrefsKeysMain.setTimeMilestone(milestoneID);
                }
            }
            

        }
    }

    /// <summary>
    /// Parses a characters or accessories list into StuffParams keyed by type name plus number,
    /// then merges them into the live lists. The characters key wins if both keys are present; with
    /// neither key, nothing happens.
    /// </summary>
    private static void savelAllStuffToPrefs(JsonData stuffPrefsList)
    {
        if (BrainCloudJsonHelper.JsonDataContainsKey(stuffPrefsList, CloudPrefsSender.BCresponseJsonKey))
        {
            Dictionary<string, StuffParams> stuffParamsDictData = new Dictionary<string, StuffParams>();
            // typeStuff ends as the type of the last entry that had a type key. If no entry had
            // one it stays Cat, and saveStuffToSingletonAndPrefs then updates neither list but
            // still saves both.
            PrefsKeys.StuffType typeStuff = PrefsKeys.StuffType.Cat;
            JsonData BCJsonData = stuffPrefsList[CloudPrefsSender.BCresponseJsonKey];

            JsonData characterListData = new JsonData();
            if (BrainCloudJsonHelper.JsonDataContainsKey(BCJsonData, jsonCharactersListKey))
            {
                characterListData = BCJsonData[jsonCharactersListKey];
            }
            else if (BrainCloudJsonHelper.JsonDataContainsKey(BCJsonData, jsonStuffListKey))
            {
                characterListData = BCJsonData[jsonStuffListKey];
            }
            else
            {
                return;
            }

            for (int index = 0; index < characterListData.Count; index++)
            {
                JsonData characterData = characterListData[index];
                // A new StuffParams is created per entry, so fields absent from the JSON take its
                // defaults rather than the local values once this object replaces the local one.
                StuffParams stuffParams = new StuffParams();
                bool parse = true;

                //READ DATA
                if (BrainCloudJsonHelper.JsonDataContainsKey(characterData, CloudStuffKeys.number))
                {
                    // A number that is present but not an integer becomes 0 through TryParse.
                    parse = int.TryParse(characterData[CloudStuffKeys.number].ToString(), out stuffParams.number);
                }
                if (BrainCloudJsonHelper.JsonDataContainsKey(characterData, CloudStuffKeys.visible))
                {
                    parse = bool.TryParse(characterData[CloudStuffKeys.visible].ToString(), out stuffParams.visible);
                }
                if (BrainCloudJsonHelper.JsonDataContainsKey(characterData, CloudStuffKeys.unlocked))
                {
                    parse = bool.TryParse(characterData[CloudStuffKeys.unlocked].ToString(), out stuffParams.unlocked);
                }
                if (BrainCloudJsonHelper.JsonDataContainsKey(characterData, CloudStuffKeys.purchased))
                {
                    parse = bool.TryParse(characterData[CloudStuffKeys.purchased].ToString(), out stuffParams.purchased);
                }
                if (BrainCloudJsonHelper.JsonDataContainsKey(characterData, CloudStuffKeys.used))
                {
                    parse = bool.TryParse(characterData[CloudStuffKeys.used].ToString(), out stuffParams.used);
                }
                if (BrainCloudJsonHelper.JsonDataContainsKey(characterData, CloudStuffKeys.type))
                {
                    string typeString = characterData[CloudStuffKeys.type].ToString();
                    // A type name matching none of these five leaves stuffParams.type as
                    // constructed, and typeStuff still takes that value.
                    if (typeString == PrefsKeys.StuffType.Character.ToString())
                    {
                        stuffParams.type = PrefsKeys.StuffType.Character;
                    }
                    else if (typeString == PrefsKeys.StuffType.Collar.ToString())
                    {
                        stuffParams.type = PrefsKeys.StuffType.Collar;
                    }
                    else if (typeString == PrefsKeys.StuffType.Glasses.ToString())
                    {
                        stuffParams.type = PrefsKeys.StuffType.Glasses;
                    }
                    else if (typeString == PrefsKeys.StuffType.Hat.ToString())
                    {
                        stuffParams.type = PrefsKeys.StuffType.Hat;
                    }
                    else if (typeString == PrefsKeys.StuffType.Shoes.ToString())
                    {
                        stuffParams.type = PrefsKeys.StuffType.Shoes;
                    }
                    typeStuff = stuffParams.type;
                }

                // The key is the enum name followed by the number, so Hat and 3 give "Hat3". The
                // merge methods build the same key from local items to find a match.
                string key = stuffParams.type.ToString() + stuffParams.number.ToString();

                // Dictionary.Add throws ArgumentException if two entries share both type and
                // number.
                stuffParamsDictData.Add(key, stuffParams);
            }

            // An empty list skips the merge and both saves.
            if (stuffParamsDictData.Count > 0)
            {
                saveStuffToSingletonAndPrefs(stuffParamsDictData, typeStuff);
            }
        }
    }

    /// <summary>
    /// Chooses which live collection to update from the single type passed in. Character updates
    /// only MainCharacters, and any accessory type updates all four accessory lists. Items with no
    /// matching key keep their current params.
    /// </summary>
    private static void saveStuffToSingletonAndPrefs(Dictionary<string, StuffParams> stuffParamsDict, PrefsKeys.StuffType cloudStuffType)
    {
        if (cloudStuffType == PrefsKeys.StuffType.Character)
        {
            //update prefs from characters
            for (int index = 0; index < MainCharacters.Instance.characters.Count; index++)
            {
                string key = MainCharacters.Instance.characters[index].prefsParams.type.ToString() + MainCharacters.Instance.characters[index].prefsParams.number.ToString();
                if (stuffParamsDict.ContainsKey(key))
                {
                    // The dictionary's instance is assigned directly, so the character now holds
                    // the parsed object.
                    MainCharacters.Instance.characters[index].prefsParams = stuffParamsDict[key];
                }
            }
        }
        else if (cloudStuffType == PrefsKeys.StuffType.Collar ||
        cloudStuffType == PrefsKeys.StuffType.Glasses ||
        cloudStuffType == PrefsKeys.StuffType.Hat ||
        cloudStuffType == PrefsKeys.StuffType.Shoes)
        {
            //update prefs from stuff
            writeStuffPrefsToSingleton(StuffSingleton.Instance.collars, stuffParamsDict);
            writeStuffPrefsToSingleton(StuffSingleton.Instance.glasses, stuffParamsDict);
            writeStuffPrefsToSingleton(StuffSingleton.Instance.hats, stuffParamsDict);
            writeStuffPrefsToSingleton(StuffSingleton.Instance.shoes, stuffParamsDict);
        }
        // Both collections are saved whichever branch ran, including when neither did.
        StuffSingleton.Instance.saveAllStuff();
        MainCharacters.Instance.saveCharacters();
    }

    /// <summary>
    /// The key includes the type name, so passing the same dictionary to all four lists only
    /// touches items of the matching type; for example, "Hat3" never matches a collar.
    /// </summary>
    private static void writeStuffPrefsToSingleton(List<StuffData> stuffData, Dictionary<string, StuffParams> stuffParamsDict)
    {
        for (int index = 0; index < stuffData.Count; index++)
        {
            string key = stuffData[index].prefsParams.type.ToString() + stuffData[index].prefsParams.number.ToString();
            if (stuffParamsDict.ContainsKey(key))
            {
                stuffData[index].prefsParams = stuffParamsDict[key];
            }
        }
    }

    /// <summary>
    /// Only existing local missions are updated. A cloud entry with no local match on both id and
    /// nr is dropped, nothing is added to missionsStack, and entries missing id or nr are skipped
    /// without a log.
    /// </summary>
    private static void saveAllMissionsToPrefs(JsonData missionsList)
    {
        if (BrainCloudJsonHelper.JsonDataContainsKey(missionsList, CloudPrefsSender.BCresponseJsonKey))
        {            
            JsonData BCJsonData = missionsList[CloudPrefsSender.BCresponseJsonKey];
            if (BrainCloudJsonHelper.JsonDataContainsKey(BCJsonData, jsonMissionsKey))
            {
               JsonData listMisions = BCJsonData[jsonMissionsKey];
               
               bool parse = true;

               for (int index = 0; index < listMisions.Count; index++)
                {
                    JsonData missionJson = listMisions[index];
                    if (BrainCloudJsonHelper.JsonDataContainsKey(missionJson, CloudMissionsKeys.id) &&
                        BrainCloudJsonHelper.JsonDataContainsKey(missionJson, CloudMissionsKeys.nr))
                    {
                        string missionID = missionJson[CloudMissionsKeys.id].ToString();
                        int missionNR = -1;
                        // An nr that is not an integer sends the entry to the error log instead of
                        // matching.
                        parse = int.TryParse(missionJson[CloudMissionsKeys.nr].ToString(), out missionNR);

                        if (parse == true)
                        {
                            for (int localMissionindex = 0; localMissionindex < MissionSingleton.Instance.missionsStack.Count; localMissionindex ++)
                            {
                                // Every local mission with this id and nr is updated, because the
                                // loop does not stop at the first match.
                                if (MissionSingleton.Instance.missionsStack[localMissionindex].ID == missionID &&
                                    MissionSingleton.Instance.missionsStack[localMissionindex].nr == missionNR)
                                {
                                    if (BrainCloudJsonHelper.JsonDataContainsKey(missionJson, CloudMissionsKeys.state))
                                    {
                                        string stateMission = missionJson[CloudMissionsKeys.state].ToString();
                                        // Unknown state names fall back to Inactive, so a present
                                        // state key always overwrites the local state.
                                        Mission.State stateMissionData = Mission.State.Inactive;
                                        if (stateMission == Mission.State.Active.ToString())
                                        {
                                            stateMissionData = Mission.State.Active;
                                        }
                                        else if (stateMission == Mission.State.Claimed.ToString())
                                        {
                                            stateMissionData = Mission.State.Claimed;
                                        }
                                        else if (stateMission == Mission.State.Completed.ToString())
                                        {
                                            stateMissionData = Mission.State.Completed;
                                        }
                                        else if (stateMission == Mission.State.Skipped.ToString())
                                        {
                                            stateMissionData = Mission.State.Skipped;
                                        }
                                        else if (stateMission == Mission.State.Inactive.ToString())
                                        {
                                            stateMissionData = Mission.State.Inactive;
                                        }
                                        MissionSingleton.Instance.missionsStack[localMissionindex].state = stateMissionData;
                                    }

                                    // Each remaining field is written only if it is present and
                                    // parses; otherwise the local value stays.
                                    if (BrainCloudJsonHelper.JsonDataContainsKey(missionJson, CloudMissionsKeys.progress))
                                    {
                                        int progressInt = -1;
                                        parse = int.TryParse(missionJson[CloudMissionsKeys.progress].ToString(), out progressInt);
                                        if (parse == true)
                                        {
                                            MissionSingleton.Instance.missionsStack[localMissionindex].progress = progressInt;
                                        }
                                    }
                                    if (BrainCloudJsonHelper.JsonDataContainsKey(missionJson, CloudMissionsKeys.valueOnActivation))
                                    {
                                        int valueOnActivationInt = -1;
                                        parse = int.TryParse(missionJson[CloudMissionsKeys.valueOnActivation].ToString(), out valueOnActivationInt);
                                        if (parse == true)
                                        {
                                            MissionSingleton.Instance.missionsStack[localMissionindex].valueOnActivation = valueOnActivationInt;
                                        }
                                    }
                                    if (BrainCloudJsonHelper.JsonDataContainsKey(missionJson, CloudMissionsKeys.lastSeenProgress))
                                    {
                                        int lastSeenProgressInt = -1;
                                        parse = int.TryParse(missionJson[CloudMissionsKeys.lastSeenProgress].ToString(), out lastSeenProgressInt);
                                        if (parse == true)
                                        {
                                            MissionSingleton.Instance.missionsStack[localMissionindex].lastSeenProgress = lastSeenProgressInt;
                                        }
                                    }
                                    if (BrainCloudJsonHelper.JsonDataContainsKey(missionJson, CloudMissionsKeys.gameplayTimeWhenActivated))
                                    {
                                        float gameplayActivateTimeFloat = -1;
                                        // float.TryParse without a format provider uses the
                                        // current culture's number format.
                                        parse = float.TryParse(missionJson[CloudMissionsKeys.gameplayTimeWhenActivated].ToString(), out gameplayActivateTimeFloat);
                                        if (parse == true)
                                        {
                                            MissionSingleton.Instance.missionsStack[localMissionindex].gameplayTimeWhenActivated = gameplayActivateTimeFloat;
                                        }
                                    }

                                    if (BrainCloudJsonHelper.JsonDataContainsKey(missionJson, CloudMissionsKeys.gameplayTimeWhenCompleted))
                                    {
                                        float gameplayCompleteTimeFloat = -1;
                                        parse = float.TryParse(missionJson[CloudMissionsKeys.gameplayTimeWhenCompleted].ToString(), out gameplayCompleteTimeFloat);
                                        if (parse == true)
                                        {
                                            MissionSingleton.Instance.missionsStack[localMissionindex].gameplayTimeWhenCompleted = gameplayCompleteTimeFloat;
                                        }
                                    }

                                    // Saved once per matched mission, after all of its fields are
                                    // set.
                                    MissionSingleton.Instance.missionsStack[localMissionindex].saveToPrefs();
                                }
                            }

                        }
                        else
                        {
                            Debug.LogError("error parsing json mission id " + missionID + " mission nr is not an integer");
                        }
                    }
                }                
            }  
        }
    }

    /// <summary>
    /// Builds a fresh LevelPrefs per cloud entry keyed by LevelParams.makeString, then replaces the
    /// prefs of each local level whose key matches. Local levels without a cloud entry keep their
    /// data, and cloud entries without a local level are dropped.
    /// </summary>
    private static void saveAllLevelsToPrefs(JsonData levelPrefsList)
    {
        Dictionary<string, LevelPrefs> levelPrefsDict = new Dictionary<string, LevelPrefs>();

        if (BrainCloudJsonHelper.JsonDataContainsKey(levelPrefsList, CloudPrefsSender.BCresponseJsonKey))
        {
            JsonData BCJsonData = levelPrefsList[CloudPrefsSender.BCresponseJsonKey];
            if (BrainCloudJsonHelper.JsonDataContainsKey(BCJsonData, jsonLevelsListKey))
            {
                JsonData levelListData = BCJsonData[jsonLevelsListKey];
                for (int index = 0; index < levelListData.Count; index++)
                {
                    JsonData levelData = levelListData[index];
                    // A new LevelPrefs per entry means fields absent from the JSON get its
                    // defaults, not the local values.
                    LevelPrefs level = new LevelPrefs();
                    bool parse = true;

                    //READ DATA
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.initialized))
                    {
                        // bool.Parse accepts only "true" or "false" text, ignoring case, and
                        // throws FormatException for anything else.
                        level.initialized = bool.Parse(levelData[CloudLevelKeys.initialized].ToString());
                    }
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.lastNewStarAchievedTCFinished))
                    {
                        parse = int.TryParse(levelData[CloudLevelKeys.lastNewStarAchievedTCFinished].ToString(), out level.lastNewStarAchievedTCFinished);
                    }
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.lastPlayedTime))
                    {
                        // The last played time is read as a long, matching the type that
                        // loadAllLevelsFromPrefs writes.
                        parse = long.TryParse(levelData[CloudLevelKeys.lastPlayedTime].ToString(), out level.lastPlayedTime);
                    }
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.played))
                    {
                        level.played = bool.Parse(levelData[CloudLevelKeys.played].ToString());
                    }
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.purchased))
                    {
                        level.purchased = bool.Parse(levelData[CloudLevelKeys.purchased].ToString());
                    }
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.record))
                    {
                        parse = int.TryParse(levelData[CloudLevelKeys.record].ToString(), out level.record);
                    }
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.stars))
                    {
                        parse = int.TryParse(levelData[CloudLevelKeys.stars].ToString(), out level.stars);
                    }
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.timeChallengesFinished))
                    {
                        parse = int.TryParse(levelData[CloudLevelKeys.timeChallengesFinished].ToString(), out level.timeChallengesFinished);
                    }
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.timeChallengesStarted))
                    {
                        parse = int.TryParse(levelData[CloudLevelKeys.timeChallengesStarted].ToString(), out level.timeChallengesStarted);
                    }
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.timesPlayed))
                    {
                        parse = int.TryParse(levelData[CloudLevelKeys.timesPlayed].ToString(), out level.timesPlayed);
                    }
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.totalTime))
                    {
                        parse = float.TryParse(levelData[CloudLevelKeys.totalTime].ToString(), out level.totalTime);
                    }
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.unlocked))
                    {
                        level.unlocked = bool.Parse(levelData[CloudLevelKeys.unlocked].ToString());
                    }
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.roundsStartedMultiplayer))
                    {
                        parse = int.TryParse(levelData[CloudLevelKeys.roundsStartedMultiplayer].ToString(), out level.roundsStartedMultiplayer);
                    }
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.roundsFinishedMultiplayer))
                    {
                        parse = int.TryParse(levelData[CloudLevelKeys.roundsFinishedMultiplayer].ToString(), out level.roundsFinishedMultiplayer);
                    }
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.roundsWonMultiplayer))
                    {
                        parse = int.TryParse(levelData[CloudLevelKeys.roundsWonMultiplayer].ToString(), out level.roundsWonMultiplayer);
                    }
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.gamesStartedMultiplayer))
                    {
                        parse = int.TryParse(levelData[CloudLevelKeys.gamesStartedMultiplayer].ToString(), out level.gamesStartedMultiplayer);
                    }
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.totalPointsCollected))
                    {
                        parse = int.TryParse(levelData[CloudLevelKeys.totalPointsCollected].ToString(), out level.totalPointsCollected);
                    }

                    // Missing identity fields default to None, 0 and 0, so entries lacking all
                    // three share one key.
                    int levelNUmber = 0;
                    int levelPart = 0;
                    PrefsKeys.LevelType levelTypeToKey = PrefsKeys.LevelType.None;
                    //LEVEL NUMBER
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.levelNumber))
                    {
                        parse = int.TryParse(levelData[CloudLevelKeys.levelNumber].ToString(), out levelNUmber);
                    }
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.levelPartNumber))
                    {
                        parse = int.TryParse(levelData[CloudLevelKeys.levelPartNumber].ToString(), out levelPart);
                    }
                    if (BrainCloudJsonHelper.JsonDataContainsKey(levelData, CloudLevelKeys.levelType))
                    {
                        string levelTypeString = levelData[CloudLevelKeys.levelType].ToString();
                        // An unrecognised type name leaves the type as None.
                        if (levelTypeString == PrefsKeys.LevelType.House.ToString())
                        {
                            levelTypeToKey = PrefsKeys.LevelType.House;
                        }
                        else if (levelTypeString == PrefsKeys.LevelType.Garden.ToString())
                        {
                            levelTypeToKey = PrefsKeys.LevelType.Garden;
                        }
                        else if (levelTypeString == PrefsKeys.LevelType.Map.ToString())
                        {
                            levelTypeToKey = PrefsKeys.LevelType.Map;
                        }
                        else if (levelTypeString == PrefsKeys.LevelType.None.ToString())
                        {
                            levelTypeToKey = PrefsKeys.LevelType.None;
                        }
                    }
                    //add levels to dictionary to alter in level script
                    LevelParams levelParams = new LevelParams(levelTypeToKey, levelNUmber, levelPart);
                                        
                    // Indexer assignment, not Add, so a later entry with the same key replaces an
                    // earlier one instead of throwing.
                    levelPrefsDict[levelParams.makeString()] = level;
                }
                //update prefs from levels
                for (int index = 0; index < Levels.Instance.levels.Count; index++)
                {    
                    string levelKey = Levels.Instance.levels[index].levelParams.makeString();
                    if (levelPrefsDict.ContainsKey(levelKey))
                    {
                        Levels.Instance.levels[index].levelPrefs = levelPrefsDict[levelKey];
                    }
                }
                // Runs only when the levels list key was present; otherwise no level changes and
                // nothing is saved.
                Levels.Instance.saveLevelsDataToPrefs();
            }
        }
    }

    /// <summary>
    /// Refreshes Levels from prefs, then writes one object per level. Each object holds every
    /// LevelPrefs field plus the type name, number and part that saveAllLevelsToPrefs needs to
    /// match entries back.
    /// </summary>
    public static JsonData loadAllLevelsFromPrefs()
    {
        JsonData jsonAllLevelsData = new JsonData();

        Levels.Instance.loadDataFromPrefs();

        for (int index = 0; index < Levels.Instance.levels.Count; index++)
        {
            LevelPrefs levelPrefs = Levels.Instance.levels[index].levelPrefs;
            LevelParams levelParams = Levels.Instance.levels[index].levelParams;

            JsonData levJsonData = new JsonData();
            levJsonData[CloudLevelKeys.initialized] = levelPrefs.initialized;
            levJsonData[CloudLevelKeys.lastNewStarAchievedTCFinished] = levelPrefs.lastNewStarAchievedTCFinished;
            levJsonData[CloudLevelKeys.lastPlayedTime] = levelPrefs.lastPlayedTime;
            levJsonData[CloudLevelKeys.played] = levelPrefs.played;
            levJsonData[CloudLevelKeys.purchased] = levelPrefs.purchased;
            levJsonData[CloudLevelKeys.record] = levelPrefs.record;
            levJsonData[CloudLevelKeys.stars] = levelPrefs.stars;
            levJsonData[CloudLevelKeys.timeChallengesFinished] = levelPrefs.timeChallengesFinished;
            levJsonData[CloudLevelKeys.timeChallengesStarted] = levelPrefs.timeChallengesStarted;
            levJsonData[CloudLevelKeys.timesPlayed] = levelPrefs.timesPlayed;
            levJsonData[CloudLevelKeys.totalTime] = levelPrefs.totalTime;
            levJsonData[CloudLevelKeys.unlocked] = levelPrefs.unlocked;
            levJsonData[CloudLevelKeys.levelType] = levelParams.type.ToString();
            levJsonData[CloudLevelKeys.levelNumber] = levelParams.number;
            levJsonData[CloudLevelKeys.levelPartNumber] = levelParams.partNumber;
            levJsonData[CloudLevelKeys.roundsStartedMultiplayer] = levelPrefs.roundsStartedMultiplayer;
            levJsonData[CloudLevelKeys.roundsFinishedMultiplayer] = levelPrefs.roundsFinishedMultiplayer;
            levJsonData[CloudLevelKeys.roundsWonMultiplayer] = levelPrefs.roundsWonMultiplayer;
            levJsonData[CloudLevelKeys.gamesStartedMultiplayer] = levelPrefs.gamesStartedMultiplayer;
            levJsonData[CloudLevelKeys.totalPointsCollected] = levelPrefs.totalPointsCollected;

            jsonAllLevelsData.Add(levJsonData);
        }

        JsonData mainLevelsJsonData = new JsonData();
        mainLevelsJsonData[jsonLevelsListKey] = jsonAllLevelsData;
        // Resulting shape: {"levelsList": [ {...}, ... ]}.
        return mainLevelsJsonData.ToJson();
    }

    /// <summary>
    /// The list keys wrap each uploaded array and are looked up again inside the response payload.
    /// </summary>
    private const string jsonLevelsListKey = "levelsList";

    private const string jsonCharactersListKey = "charactersList";
    private const string jsonStuffListKey = "stuffList";
    /// <summary>
    /// playerKeys, multipleABTests and missions are also the entity type strings that
    /// saveEntityToPrefs compares.
    /// </summary>
    private const string jsonPlayerKeysKey = "playerKeys";
    private const string jsonMultipleABTestsKey = "multipleABTests";
    private const string jsonMissionsKey = "missions";

    //player keys
    private const string unlockAllLevels = "unlockAllLevels";
    /// <summary>
    /// These names are the JSON keys written by loadAllPlayerKeysFromPrefs and read back by
    /// savePlayerKeysToPrefs.
    /// </summary>
    private const string gold = "gold";
    private const string gems = "gems";
    private const string lastMilestoneAchieved = "lastMilestoneAchieved";
}
