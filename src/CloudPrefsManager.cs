using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Singleton that keeps game prefs in step with brainCloud: uploads after registration, downloads
/// on first login, pushes changes on later logins and after purchases, levels and missions.
/// </summary>
public class CloudPrefsManager : MonoBehaviour {

	public const string BCLevelsEntityCategoryKey = "levels"; // Key for brainCloud levels category
	public const string BCCharactersEntityCategoryKey = "characters"; // Key for brainCloud characters category
	public const string BCStuffEntityCategoryKey = "stuff"; // Key for brainCloud stuff category
	public const string BCPlayerKeysCategoryKey = "playerKeys"; // Key for brainCloud playerKeys category
	public const string BCMultipleABTestsCategoryKey = "multipleABTests";
	public const string BCMissionsCategoryKey = "missions";

	private static CloudPrefsManager instance;
	
	private bool areEventsInitliazed = false; // Are Connect Events initializeded
	private CloudAttributes cloudAttributes;
	private CloudStatistics cloudStatistics;

	public static CloudPrefsManager Instance {
		get {
			// Lazily finds an existing manager or creates one, so callers never get null; the
			// object survives scene loads either way.
			if(instance == null) {
				instance = FindObjectOfType<CloudPrefsManager>();
				if (instance == null)
				{
					var obj = new GameObject("CloudPrefsManager");
					obj.AddComponent<CloudPrefsManager>();
					instance = obj.GetComponent<CloudPrefsManager>();
				}
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}
	
	/// <summary>
	/// Also marks scene-placed instances persistent, since Instance only does so for the one it
	/// finds or creates.
	/// </summary>
	void Awake() {
		DontDestroyOnLoad(this.gameObject);
		if (cloudAttributes == null) cloudAttributes = new CloudAttributes();
		if (cloudStatistics == null) cloudStatistics = new CloudStatistics();
	}

	/// <summary>
	/// Subscribe function to the events in BrainCloudConnect
	/// </summary>
	public void initConnectEvents() {
		// Guard keeps repeated calls from subscribing the handlers twice, which would run every
		// sync twice per event.
		if (areEventsInitliazed) return;
		BrainCloudConnect.Instance.OnRegistrationCompletedEvent += OnRegistrationCompleted;
		BrainCloudConnect.Instance.OnLoginFirstTimeCompletedEvent += OnLoginFirstTimeCompleted; 
		BrainCloudConnect.Instance.OnLoginNextTimeCompletedEvent += OnLoginNextTimeCompleted;
		areEventsInitliazed = true;
	}
	
	/// <summary>
	/// OnRegistrationCompleted event function
	/// </summary>
	private void OnRegistrationCompleted() {
		if (!ConfigData.USE_CLOUD_LOGIN) {
			return;
		}

		sendAllUserDataToCloud();
	}
	
	/// <summary>
    /// OnLoginFirstTimeCompleted event function
	/// </summary>
	private void OnLoginFirstTimeCompleted() {
		// The login flag and analytics change happen even when cloud login is off; only the data
		// sync below is gated.
		PrefsKeysCloudFlags.setUsedLogin(true);
		AnalyticsController.disableAnalyticsBeforeLogin();

		if (!ConfigData.USE_CLOUD_LOGIN) {
			return;
		}
		// Reads are started before the temporary prefs are cleared, but the reads finish
		// asynchronously, so their results land in prefs after this clearing.
		readAllUserDataFromCloud();

		clearTemporaryPrefs();
	}
	
	/// <summary>
    /// OnLoginNextTimeCompleted event function
	/// </summary>
	private void OnLoginNextTimeCompleted() {
		if (!ConfigData.USE_CLOUD_LOGIN) {
			return;
		}
		// Later logins push local state up rather than reading it down; the cloud copy is
		// overwritten by the device.
		updateAllData();
	}

	public void updateAttributesAfterReadProperties() {
		// Sync requires an email-authenticated account, an internet connection and cloud login
		// enabled; any one missing skips the upload silently.
		if (!shouldSyncCloudData()) return;

		updateAttributes();
	}

	/// <summary>
	/// Checks if cloud sync should be done.
	/// </summary>
	/// <returns><c>true</c>, if cloud sync should be done, <c>false</c> otherwise.</returns>
	bool shouldSyncCloudData() {
		if (!BrainCloudConnect.Instance.IsEmailAuthenticated()) return false;
		if (!ConnectionChecker.isConnectedToInternet()) return false;
		if (!ConfigData.USE_CLOUD_LOGIN) return false;
		return true;
	}

	/// <summary>
	/// Reads the all user data from cloud.
	/// </summary>
	private void readAllUserDataFromCloud() {
		CloudPrefsSender.readInitialEntity(CloudPrefsManager.BCLevelsEntityCategoryKey);
		CloudPrefsSender.readInitialEntity(CloudPrefsManager.BCCharactersEntityCategoryKey);
		CloudPrefsSender.readInitialEntity(CloudPrefsManager.BCStuffEntityCategoryKey);
		CloudPrefsSender.readInitialEntity(CloudPrefsManager.BCPlayerKeysCategoryKey);
		CloudPrefsSender.readInitialEntity(CloudPrefsManager.BCMultipleABTestsCategoryKey);
		CloudPrefsSender.readInitialEntity(CloudPrefsManager.BCMissionsCategoryKey);
		CloudPrefsSender.readInitialStatistics();
		CloudPrefsSender.readInitialAttributes();
	}

	/// <summary>
	/// Clears the temporary prefs that are not need from being first login.
	/// </summary>
	void clearTemporaryPrefs() {
		// prapare the charatcer and stuffs selection for the cloud login
		PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Character, 0);
		// -1 means no accessory selected, while the character slot is reset to index 0.
		PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Collar, -1);
		PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Glasses, -1);
		PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Hat, -1);
		
		PrefsKeys.setForceingCharacterUpgrade(false);
		PrefsKeys.setCharacterForceToBuyIndex(-1);

		PurchasesToVerify.clearAllPurchasesToVerify();

		IapVerifyRetrier.Instance.stopRetryCoroutine();

		// Pending purchase checks and the retry loop are dropped so receipts from before login are
		// not verified against the newly loaded account.
		FirstInappOfferConfig.handleFirstTimeLogin();
	}

	/// <summary>
	/// Sends all user data to cloud.
	/// </summary>
	private void sendAllUserDataToCloud() {
		// Only five categories are created here; A/B tests are created later by updateEntity when
		// no cached id exists for them.
		sendAllCurrentEntities();
		updateAttributes();
		sendAllCurrentStatistics();
	}

	/// <summary>
	/// Sends specific entities to cloud.  This is initial sending.
	/// </summary>
	private void sendAllCurrentEntities(){

		// Each call creates a new entity; the id returned is cached in prefs by
		// OnSendInitialEntitySuccess and is needed before updateEntity can work.
		CloudPrefsSender.sendInitialEntity(CloudEntity.loadAllLevelsFromPrefs().ToString(), BCLevelsEntityCategoryKey);
		CloudPrefsSender.sendInitialEntity(CloudEntity.loadAllCharactersFromPrefs().ToString(), BCCharactersEntityCategoryKey);
		CloudPrefsSender.sendInitialEntity(CloudEntity.loadAllStuffFromPrefs().ToString(), BCStuffEntityCategoryKey);
		CloudPrefsSender.sendInitialEntity(CloudEntity.loadAllPlayerKeysFromPrefs().ToString(), BCPlayerKeysCategoryKey);
		CloudPrefsSender.sendInitialEntity(CloudEntity.loadAllMissionsFromPrefs().ToString(), BCMissionsCategoryKey);
	}

	/// <summary>
	/// Updates all the entity in cloud.
	/// </summary>
	public void tryToUpdateAllData(){
		if (!shouldSyncCloudData()) {
			return;
		}
		updateAllData();
	}

	/// <summary>
	/// Updates the all data in cloud.
	/// </summary>
	private void updateAllData(){
		CloudPrefsSender.updateEntity(CloudEntity.loadAllLevelsFromPrefs().ToString(), BCLevelsEntityCategoryKey);
		CloudPrefsSender.updateEntity(CloudEntity.loadAllCharactersFromPrefs().ToString(), BCCharactersEntityCategoryKey);
		CloudPrefsSender.updateEntity(CloudEntity.loadAllStuffFromPrefs().ToString(), BCStuffEntityCategoryKey);
		CloudPrefsSender.updateEntity(CloudEntity.loadAllPlayerKeysFromPrefs().ToString(), BCPlayerKeysCategoryKey);
		CloudPrefsSender.updateEntity(CloudEntity.loadAllMissionsFromPrefs().ToString(), BCMissionsCategoryKey);
		// Statistics are sent as increments computed against the cloud values, not as absolute
		// values, so this starts with a read.
		updateStatistics();
		updateAttributes();
	}

	public void updateMultipleABTests(List<ABTest> abtests) {
		if (!shouldSyncCloudData()) return;
		
		CloudPrefsSender.updateEntity(CloudEntity.parseABTestsToJson(abtests).ToString(), BCMultipleABTestsCategoryKey);
	}

	// gets called from CloudPrefsSender when read from cloud is up-to-date
	public void readFromCloudSuccess(){
		// Called only after attributes are read, so this runs once per first login, not once per
		// category.
		AnalyticsController.disableAnalyticsAfterLogin();
	}

	public void cloudReadError() {
	}

	// menu buyin call this function to update player keys because we dont have a keeper class here.

	public void inAppCompleted(){
		if(!shouldSyncCloudData()){
			return;
		}
		// Keys and attributes are pushed after an in-app purchase because this class holds no
		// keeper that tracks those prefs.
		CloudPrefsSender.updateEntity(CloudEntity.loadAllPlayerKeysFromPrefs().ToString(), BCPlayerKeysCategoryKey);
		updateAttributes();
	}

	public void stuffBought(){
		if(!shouldSyncCloudData()){
			return;
		}
		CloudPrefsSender.updateEntity(CloudEntity.loadAllCharactersFromPrefs().ToString(), BCCharactersEntityCategoryKey);
		CloudPrefsSender.updateEntity(CloudEntity.loadAllStuffFromPrefs().ToString(), BCStuffEntityCategoryKey);
		CloudPrefsSender.updateEntity(CloudEntity.loadAllPlayerKeysFromPrefs().ToString(), BCPlayerKeysCategoryKey);
	}

	public void levelBought(){
		if(!shouldSyncCloudData()){
			return;
		}
		CloudPrefsSender.updateEntity(CloudEntity.loadAllLevelsFromPrefs().ToString(), BCLevelsEntityCategoryKey);
		CloudPrefsSender.updateEntity(CloudEntity.loadAllPlayerKeysFromPrefs().ToString(), BCPlayerKeysCategoryKey);
	}

	public void missionCompleted(){
		if (!shouldSyncCloudData()) return;

		CloudPrefsSender.updateEntity(CloudEntity.loadAllMissionsFromPrefs().ToString(), BCMissionsCategoryKey);
	}

	private void updateAttributes() {
		CloudPrefsSender.sendAttributes(cloudAttributes.loadFromCurrentPrefs().ToString());
	}

	/// <summary>
	/// Increments the player stat in brain cloud.
	/// </summary>
	private void updateStatistics(){
		CloudPrefsSender.updateStatistics();
	}

	/// <summary>
	/// Turns the cloud's current values into the increments still needed; the result is sent as a
	/// JSON string.
	/// </summary>
	public string getStatsIncrementValues(IDictionary cloudStats) { // Get stats to which should be increased
		return cloudStatistics.getIncrementValues(cloudStats).ToString();
	}

	/// <summary>
	/// Sends the statistics to braincloud.  This is initial stat sending.
	/// </summary>
	private void sendAllCurrentStatistics(){
		// Prefs are loaded before toJson so the snapshot is current; on a fresh account the whole
		// value becomes the first increment.
		cloudStatistics.loadFromCurrentPrefs();
		CloudPrefsSender.sendInitialStatistics(cloudStatistics.toJson().ToString());
	}

	public void attributesSentSuccess(){
	}

	public void setFirstLaunch(bool isFirst) {
	}

	public void setLastVersion(int val) {
	}

	public void setCurrentVersion(int val) {
	}

	public void setFirstVersion(int val) {
	}
	
	public void setAdsEnabled(bool isEnabled) {
	}

	public void setQuality(int val) {
	}

	public void setDefaultQuality(int val) {
	}

}
