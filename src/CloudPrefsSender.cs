using UnityEngine;
using System.Collections;
using BrainCloud;
using LitJson;

/// <summary>
/// Static wrappers around brainCloud calls; every result arrives through a callback, so none of
/// these methods return data.
/// </summary>
public class CloudPrefsSender : MonoBehaviour {

	public static string BCresponseJsonKey = "data"; // Key for brainCloud response data key
	public static string BCresponseJsonEntityTypeKey = "entityType"; // Key for brainCloud response entityType
	private static string BCresponseJsonStatsKey = "statistics"; // Key for brainCloud response statistics key
	private static string BCresponseJsonAttributesKey = "attributes"; // Key for brainCloud response attributes key
	private static string BCresponseJsonEntitiesKey = "entities"; // Key for brainCloud response entities key
	private static string BCresponseJsonEntityIdKey = "entityId"; // Keyf for brainCloud response entityId key

	/* ************** ATTRIBUTES START ***************** */

	// independent settings are not related to other user data in prefs. 
	// they are related to user settings read it from prefs.
	// when user logs in prefs for those are not changed.

	/// <summary>
	/// Reads the initial attributes when after login next time.  This is initial attributes reading.
	/// assume they are all write in prefs except independent settings.
	/// </summary>
	public static void readInitialAttributes() {
		// A new service object is built per call over the shared client from BrainCloudWrapper.
		BrainCloudPlayerState playerState = new BrainCloudPlayerState(BrainCloudWrapper.GetBC());
		playerState.GetAttributes(OnReadInitialAttributesSuccess, OnReadInitialAttributesFailure, null);
	}

	/// <summary>
	/// OnReadInitialAttributes success function
	/// </summary>
	public static void OnReadInitialAttributesSuccess(string responseData, object cbObject) {
		JsonData jsonData = JsonMapper.ToObject(responseData);
		
		if (BrainCloudJsonHelper.JsonDataContainsKey(jsonData, BCresponseJsonKey)) {
			JsonData dataJsonData = jsonData[BCresponseJsonKey];
			if (BrainCloudJsonHelper.JsonDataContainsKey(dataJsonData, BCresponseJsonAttributesKey)) {
				JsonData attributesJsonData = dataJsonData[BCresponseJsonAttributesKey];
				// Overwrites local attribute prefs with the cloud values; success is reported only
				// when the data.attributes path exists.
				CloudAttributes.saveAttributesFromCloudToPrefs(attributesJsonData);
				CloudPrefsManager.Instance.readFromCloudSuccess();
			} else {
				CloudPrefsManager.Instance.cloudReadError();
			}
		} else {
			CloudPrefsManager.Instance.cloudReadError();
		}
		// Marked read even after a malformed response, so the mission controller does not wait
		// forever; the failure callback does not mark it.
		MissionController.Instance.saveAttributesRead(true);
	}
	
	/// <summary>
	/// OnReadInitialAttributes failure function
	/// </summary>
	public static void OnReadInitialAttributesFailure(int error, int error2, string responseData, object cbObject) {
		CloudPrefsManager.Instance.cloudReadError();
	}
	
	/// <summary>
	/// Sends the attributes to cloud.
	/// </summary>
	/// <param name="attributes">Attributes that will be sended to cloud.</param>
	public static void sendAttributes(string attributes) {
		BrainCloudPlayerState playerState = new BrainCloudPlayerState(BrainCloudWrapper.GetBC());
		// The false flag keeps attributes not in this payload on the server instead of wiping
		// them.
		playerState.UpdateAttributes(attributes, false, OnUpdateAttributesSuccess, OnUpdateAttributesFailure, null);
	}

	/// <summary>
    /// OnUpdateAttributesSuccess event function
	/// </summary>
	public static void OnUpdateAttributesSuccess(string responseData, object cbObject) {
		CloudPrefsManager.Instance.attributesSentSuccess();
	}

	/// <summary>
    /// OnUpdateAttributesFailure event function
	/// </summary>
	public static void OnUpdateAttributesFailure(int error, int error2, string responseData, object cbObject) {
	}

	/* ************** ATTRIBUTES END ***************** */

	/* ************** STATISTICS START ***************** */

	/// <summary>
	/// Reads the initial stats from cloud.  This is initial stat reading
	/// </summary>
	public static void readInitialStatistics() {
		BrainCloudPlayerStatistics playerStatistics = new BrainCloudPlayerStatistics(BrainCloudWrapper.GetBC());
		playerStatistics.ReadAllPlayerStats(OnReadInitialStatsSuccess, OnReadInitialStatsFailed, null);
	}
	
	/// <summary>
	/// OnReadInitialStats success function
	/// </summary>
	public static void OnReadInitialStatsSuccess(string responseData, object cbObject) {
		JsonData jsonData = JsonMapper.ToObject(responseData);
		
		if (BrainCloudJsonHelper.JsonDataContainsKey(jsonData, BCresponseJsonKey)) {
			JsonData dataJsonData = jsonData[BCresponseJsonKey];
			if (BrainCloudJsonHelper.JsonDataContainsKey(dataJsonData, BCresponseJsonStatsKey)) {
				JsonData statsJsonData = dataJsonData[BCresponseJsonStatsKey];
				CloudStatistics.saveStatsFromCloudToPrefs(statsJsonData);
			} else {
				CloudPrefsManager.Instance.cloudReadError();
			}
		} else {
			CloudPrefsManager.Instance.cloudReadError();
		}
		// As with attributes, the read flag is set whether or not statistics were found in the
		// response.
		MissionController.Instance.saveStatisticsRead(true);
	}
	
	/// <summary>
	/// OnReadInitialStats failure function
	/// </summary>
	public static void OnReadInitialStatsFailed(int error1, int error2, string responseData, object cbObject) {
		CloudPrefsManager.Instance.cloudReadError();
	}
	
	/// <summary>
	/// Sends the initial stats to cloud.
	/// </summary>
	/// <param name="stats">Stats that will be sended to cloud.</param>
	public static void sendInitialStatistics(string statistics) {
		BrainCloudPlayerStatistics playerStatistics = new BrainCloudPlayerStatistics(BrainCloudWrapper.GetBC());
		// Uses increment, not set: on a new account the starting values are zero, so the
		// increments equal the local totals.
		playerStatistics.IncrementPlayerStats(statistics, OnInitStatsSuccess, OnInitStatsFailed, null);
	}

	/// <summary>
	/// reads current stats, calculate difference and send it up.
	/// </summary>
	public static void updateStatistics() {
		BrainCloudPlayerStatistics playerStatistics = new BrainCloudPlayerStatistics(BrainCloudWrapper.GetBC());
		// Two-step update: read cloud totals, then in OnReadStatsSuccess send only the difference.
		// Example: cloud 10, local 14 gives an increment of 4.
		playerStatistics.ReadAllPlayerStats(OnReadStatsSuccess, OnReadStatsFailed, null);
	}

	/// <summary>
	/// OnReadStats success function
	/// </summary>
	public static void OnReadStatsSuccess(string responseData, object cbObject) {
		BrainCloudPlayerStatistics playerStatistics = new BrainCloudPlayerStatistics(BrainCloudWrapper.GetBC());
		JsonData jsonData = JsonMapper.ToObject(responseData);
		
		if (BrainCloudJsonHelper.JsonDataContainsKey(jsonData, BCresponseJsonKey)) {
			JsonData dataJsonData = jsonData[BCresponseJsonKey];
			if (BrainCloudJsonHelper.JsonDataContainsKey(dataJsonData, BCresponseJsonStatsKey)) {
				JsonData statsJsonData = dataJsonData[BCresponseJsonStatsKey];
				IDictionary cloudStats = BrainCloudJsonHelper.getDictionaryFromJsonData(statsJsonData);
				string incrementStats = CloudPrefsManager.Instance.getStatsIncrementValues(cloudStats);
				// A response without data.statistics sends nothing and reports no error.
				playerStatistics.IncrementPlayerStats(incrementStats, OnUpdateStatsSuccess, OnUpdateStatsFailed, null);
			}
		}
	}

	/// <summary>
	/// OnReadStats failed function
	/// </summary>
	public static void OnReadStatsFailed(int error1, int error2, string responseData, object cbObject) {
	}

	/// <summary>
    /// OnUpdateStats success function
	/// </summary>
	public static void OnUpdateStatsSuccess(string responseData, object cbObject) {
	}

	/// <summary>
    /// OnUpdateStats failed function
	/// </summary>
	public static void OnUpdateStatsFailed(int error1, int error2, string responseData, object cbObject) {
	}

	/// <summary>
	/// OnInitStats success function
	/// </summary>
	public static void OnInitStatsSuccess(string responseData, object cbObject) {
	}
	
	/// <summary>
	/// OnInitStats failed function
	/// </summary>
	public static void OnInitStatsFailed(int error1, int error2, string responseData, object cbObject) {
	}

	/* ************** STATISTICS END ***************** */

	/* ************** ENTITIES START ***************** */

	/// <summary>
	/// Reads the initial entity from cloud.  This is initial entity reading.
	/// </summary>
	/// <param name="category">Category for the current entity.</param>
	public static void readInitialEntity(string category) {
		BrainCloudEntity entityService = new BrainCloudEntity(BrainCloudWrapper.GetBC());
		// Returns all entities of this type; only the first is used, so duplicate entities of one
		// category are ignored.
		entityService.GetEntitiesByType(category, OnReadInitialEntitySuccess, OnReadInitialEntityFailure, null);
	}
	
	/// <summary>
	/// OnReadInitialEntity success function
	/// </summary>
	public static void OnReadInitialEntitySuccess(string responseData, object cbObject) {
		JsonData jsonData = JsonMapper.ToObject(responseData);
		
		if (BrainCloudJsonHelper.JsonDataContainsKey(jsonData, BCresponseJsonKey)) {
			JsonData dataJsonData = jsonData[BCresponseJsonKey];
			if (BrainCloudJsonHelper.JsonDataContainsKey(dataJsonData, BCresponseJsonEntitiesKey)) {
				JsonData entitiesJsonData = dataJsonData[BCresponseJsonEntitiesKey];
				// An empty list means the cloud has nothing for this category, and local prefs are
				// left untouched.
				if (entitiesJsonData.Count > 0) {
					JsonData entityJsonData = entitiesJsonData[0];
					// The id is cached first; the entity data is saved to prefs only if both
					// entityId and entityType are present.
					if (saveEntityIdToPrefs(entityJsonData)) {
						CloudEntity.saveEntityToPrefs(entityJsonData);
					} else {
						CloudPrefsManager.Instance.cloudReadError();
					}
				}
			}
			
		} else {
			CloudPrefsManager.Instance.cloudReadError();
		}
	}
	
	/// <summary>
	/// OnReadInitialEntity failure function
	/// </summary>
	public static void OnReadInitialEntityFailure(int err1, int err2, string responseData, object cbObject) {
		CloudPrefsManager.Instance.cloudReadError();
	}
	
	/// <summary>
	/// Sends the initial entity to cloud.
	/// </summary>
	/// <param name="data">Entity data that will be sended to cloud.</param>
	/// <param name="category">Category of the entity.</param>
	public static void sendInitialEntity(string data, string category) {
		BrainCloudEntity entityService = new BrainCloudEntity(BrainCloudWrapper.GetBC());
		// Creates a new entity each call; calling it again for a category already created makes a
		// duplicate in the cloud.
		entityService.CreateEntity(category, data, null, OnSendInitialEntitySuccess, OnSendInitialEntityFailure, null);
	}
	
	/// <summary>
	/// Updates the current entity in the cloud.
	/// </summary>
	/// <param name="data">Data to be changed in the entity.</param>
	/// <param name="category">Category of the entity.</param>
	public static void updateEntity(string data, string category) {
		BrainCloudEntity entityService = new BrainCloudEntity(BrainCloudWrapper.GetBC());
		string entityId = getCachedEntityIdByCategory(category);
		// Without a cached id no update is possible. Only A/B tests and missions fall back to
		// creating the entity, since those categories can be added after registration; the others
		// are skipped.
		if (entityId == string.Empty) {
			if (category == CloudPrefsManager.BCMultipleABTestsCategoryKey || category == CloudPrefsManager.BCMissionsCategoryKey) sendInitialEntity(data, category);
			return;
		}
		// -1 as version skips the version check, so the device copy always replaces the cloud
		// copy.
		entityService.UpdateEntity(entityId, category, data, null, -1,  OnUpdateLevelsSuccess, OnUpdateLevelsFailure, null);
		
	}
	
	/// <summary>
	/// Returns the cached entity id by category
	/// </summary>
	/// <returns>The cached entity identifier by category.</returns>
	/// <param name="category">Category.</param>
	private static string getCachedEntityIdByCategory(string category) {
		// Empty string is the fallback default when no id is stored and is what updateEntity tests
		// for.
		if (category == CloudPrefsManager.BCLevelsEntityCategoryKey) {
			return PrefsKeysCloudEntities.getLevelsCloudEntityId(string.Empty);
		} else if (category == CloudPrefsManager.BCCharactersEntityCategoryKey) {
			return PrefsKeysCloudEntities.getCharactersCloudEntityId(string.Empty);
		} else if (category == CloudPrefsManager.BCStuffEntityCategoryKey) {
			return PrefsKeysCloudEntities.getStuffCloudEntityId(string.Empty);
		} else if (category == CloudPrefsManager.BCPlayerKeysCategoryKey) {
			return PrefsKeysCloudEntities.getPlayerKeysCloudEntityId(string.Empty);
		} else if (category == CloudPrefsManager.BCMultipleABTestsCategoryKey) {
			return PrefsKeysCloudEntities.getMultipleABTestsCloudEntityId(string.Empty);
		} else if (category == CloudPrefsManager.BCMissionsCategoryKey) {
			return PrefsKeysCloudEntities.getMissionsCloudEntityId(string.Empty);
		} else {
			return string.Empty;
		}
	}

	/// <summary>
	/// Sets the entity identifier.
	/// </summary>
	/// <param name="entityId">Entity identifier.</param>
	/// <param name="category">Category of the entity.</param>
	private static void setEntityId(string entityId, string category) {
		// The category comes from the response entityType, so an unknown type stores nothing. Only
		// levels, characters and stuff also clear their changed flag.
		if (category == CloudPrefsManager.BCLevelsEntityCategoryKey) {
			PrefsKeysCloudEntities.setLevelsCloudEntityId(entityId.ToString());
			PrefsKeysCloudEntities.setlevelsCloudEntityChanged(false);
		} else if (category == CloudPrefsManager.BCCharactersEntityCategoryKey) {
			PrefsKeysCloudEntities.setCharactersCloudEntityId(entityId.ToString());
			PrefsKeysCloudEntities.setCharactersCloudEntityChanged(false);
		} else if (category == CloudPrefsManager.BCStuffEntityCategoryKey) {
			PrefsKeysCloudEntities.setStuffCloudEntityId(entityId.ToString());
			PrefsKeysCloudEntities.setStuffCloudEntityChanged(false);
		} else if (category == CloudPrefsManager.BCPlayerKeysCategoryKey) {
			PrefsKeysCloudEntities.setPlayerKeysCloudEntityId(entityId.ToString());
		} else if (category == CloudPrefsManager.BCMultipleABTestsCategoryKey) {
			PrefsKeysCloudEntities.setMultipleABTestsCloudEntityId(entityId.ToString());
		} else if (category == CloudPrefsManager.BCMissionsCategoryKey) {
			PrefsKeysCloudEntities.setMissionsCloudEntityId(entityId.ToString());
		}
	}
	
	/// <summary>
	/// OnSendInitialEntity success function
	/// </summary>
	public static void OnSendInitialEntitySuccess(string responseData, object cbObject) {
		checkAndSaveEntityIdToPrefs(responseData);
	}
	
	/// <summary>
	/// OnSendInitialEntity failure function
	/// </summary>
	public static void OnSendInitialEntityFailure(int err1, int err2, string responseData, object cbObject) {
	}
	
	/// <summary>
	/// OnUpdateLevels success function
	/// </summary>
	public static void OnUpdateLevelsSuccess(string responseData, object cbObject) {
	}
	
	/// <summary>
	/// OnUpdateLevels failure function
	/// </summary>
	public static void OnUpdateLevelsFailure(int err1, int err2, string responseData, object cbObject) {
	}
	
	/// <summary>
	/// Checks the entity identifier from the response data and save the identifier to prefs.
	/// </summary>
	/// <param name="response data.">Response data.</param>
	private static void checkAndSaveEntityIdToPrefs(string responseData) {
		// The create response carries entityId and entityType under data, so one parser serves all
		// categories.
		JsonData jsonData = JsonMapper.ToObject(responseData);
		
		if (BrainCloudJsonHelper.JsonDataContainsKey(jsonData, BCresponseJsonKey)) {
			JsonData dataJsonData = jsonData[BCresponseJsonKey];
			saveEntityIdToPrefs(dataJsonData);
		}
	}
	
	/// <summary>
	/// Saves the entity identifier to prefs.
	/// </summary>
	/// <param name="json">Entity identifier.</param>
	private static bool saveEntityIdToPrefs(JsonData json) {
		if (BrainCloudJsonHelper.JsonDataContainsKey(json, BCresponseJsonEntityIdKey) && BrainCloudJsonHelper.JsonDataContainsKey(json, BCresponseJsonEntityTypeKey)) {
			setEntityId(json[BCresponseJsonEntityIdKey].ToString(), json[BCresponseJsonEntityTypeKey].ToString());
			return true;
		} else {
			return false;
		}
	}
	
	/* ************** ENTITIES END ***************** */
}
