/*
 * Carries player settings between local prefs and a cloud JSON attribute set. loadFromCurrentPrefs
 * fills the fields from the prefs classes and hands them to toJson, which writes each value as
 * text under a CloudAttributeKeys name. saveAttributesFromCloudToPrefs goes the other way, parsing
 * each key it finds and writing only successfully parsed values back to prefs. The two OS fields
 * act once: toJson clears them after building its output.
 */
using UnityEngine;
using LitJson;

public class CloudAttributes {

	public bool firstLaunch = false;
	
	public bool adsEnabled;
	
	public int lastVersion;
	public int currentVersion;
	public int firstVersion;
	
	public int quality;
	public int defaultQuality;
	
	public bool isHacker = false;
	
	public string registrationOS = string.Empty;
	public string currentOS = string.Empty;
	
	public string abtest_name;
	public bool abtest_active;
	public string abtest_id;
	public int abtest_dimension;
	
	public bool missionsInitialized;

	/// <summary>
	/// Every value is written as text, so a bool becomes "True" or "False" and an int such as 42
	/// becomes "42"; readers must parse them back.
	/// </summary>
	public JsonData toJson() {

		JsonData attributes = new JsonData();
		
		attributes[CloudAttributeKeys.firstLaunch] = firstLaunch.ToString();
		attributes[CloudAttributeKeys.lastVersion] = lastVersion.ToString();
		attributes[CloudAttributeKeys.currentVersion] = currentVersion.ToString();
		attributes[CloudAttributeKeys.firstVersion] = firstVersion.ToString();
		attributes[CloudAttributeKeys.adsEnabled] = adsEnabled.ToString();
		attributes[CloudAttributeKeys.quality] = quality.ToString();
		attributes[CloudAttributeKeys.defaultQuality] = defaultQuality.ToString();
		attributes[CloudAttributeKeys.isHacker] = isHacker.ToString();
		attributes[CloudAttributeKeys.abtest_name] = abtest_name;
		attributes[CloudAttributeKeys.abtest_active] = abtest_active.ToString();
		attributes[CloudAttributeKeys.abtest_id] = abtest_id;
		attributes[CloudAttributeKeys.abtest_dimension] = abtest_dimension.ToString();
		attributes[CloudAttributeKeys.missionsInitialized] = missionsInitialized.ToString();

		// The region key is included only while Photon reports a ready connection; otherwise it is
		// absent from the output.
		if (PhotonNetwork.connectedAndReady) {
			attributes[CloudAttributeKeys.lastPhotonRegion] = NetworkUtils.CurrentRegion;
		}
		
		currentOS = "Android";

		// registrationOS is written only when set before the call, as loadFromCurrentPrefs does;
		// currentOS is assigned just above, so its key is always written.
		if (registrationOS != string.Empty) {
			attributes[CloudAttributeKeys.registrationOS] = registrationOS;
		}

		if (currentOS != string.Empty) {
			attributes[CloudAttributeKeys.currentOS] = currentOS;
		}
		
		// Clearing both fields means a later toJson call omits registrationOS unless a caller sets
		// it again.
		registrationOS = string.Empty;
		currentOS = string.Empty;
		
		// ToJson yields a string, which LitJson's implicit conversion wraps in a JsonData to match
		// the return type.
		return attributes.ToJson();
	} 
	
	/// <summary>
	/// Each key is handled on its own: a missing key or a failed parse leaves that pref untouched.
	/// bool.TryParse ignores case, so "True" from toJson reads back as true. quality,
	/// defaultQuality, currentVersion and the OS keys are not read here.
	/// </summary>
	public static void saveAttributesFromCloudToPrefs(JsonData jsonAtt) {
		
		CloudAttributes att = new CloudAttributes();
		
		bool result = true;
		
		if (BrainCloudJsonHelper.JsonDataContainsKey(jsonAtt, CloudAttributeKeys.adsEnabled)) {
			result = bool.TryParse(jsonAtt[CloudAttributeKeys.adsEnabled].ToString(), out att.adsEnabled);
			if (result) {
				PrefsKeysMain.setAdsEnabled(att.adsEnabled);
			}
		}
		
		if (BrainCloudJsonHelper.JsonDataContainsKey(jsonAtt, CloudAttributeKeys.firstLaunch)) {
			result = bool.TryParse(jsonAtt[CloudAttributeKeys.firstLaunch].ToString(), out att.firstLaunch);
			if (result) {
				PrefsKeysMain.setFirstLaunch(att.firstLaunch);
			}
		}
		
		if (BrainCloudJsonHelper.JsonDataContainsKey(jsonAtt, CloudAttributeKeys.firstVersion)) {
			result = int.TryParse(jsonAtt[CloudAttributeKeys.firstVersion].ToString(), out att.firstVersion);
			if (result) {
				PrefsKeysMain.setFirstVersion(att.firstVersion);
			}
		}
		
		if (BrainCloudJsonHelper.JsonDataContainsKey(jsonAtt, CloudAttributeKeys.lastVersion)) {
			result = int.TryParse(jsonAtt[CloudAttributeKeys.lastVersion].ToString(), out att.lastVersion);
			if (result) {
				PrefsKeysMain.setLastVersion(att.lastVersion);
			}
		} 
		
		// Unlike the other flags, isHacker is stored in the multiplayer prefs.
		if (BrainCloudJsonHelper.JsonDataContainsKey(jsonAtt, CloudAttributeKeys.isHacker)) {
			result = bool.TryParse(jsonAtt[CloudAttributeKeys.isHacker].ToString(), out att.isHacker);
			if (result) {
				PrefsKeysMultiplayer.setIsHacker(att.isHacker);
			}
		}
		
		// parseSafe turns false if any of the four A/B keys is missing or fails to parse; the &&
		// then skips later TryParse calls, leaving those fields at their defaults.
		bool parseSafe = true;
		
		if (BrainCloudJsonHelper.JsonDataContainsKey(jsonAtt, CloudAttributeKeys.abtest_active)) {
			parseSafe = parseSafe && bool.TryParse(jsonAtt[CloudAttributeKeys.abtest_active].ToString(), out att.abtest_active);
		} 
		else {
			parseSafe = false;
		}
		
		if (BrainCloudJsonHelper.JsonDataContainsKey(jsonAtt, CloudAttributeKeys.abtest_dimension)) {
			parseSafe = parseSafe && int.TryParse(jsonAtt[CloudAttributeKeys.abtest_dimension].ToString(), out att.abtest_dimension);
		} else {
			parseSafe = false;
		}
		
		if (BrainCloudJsonHelper.JsonDataContainsKey(jsonAtt, CloudAttributeKeys.abtest_id)) {
			att.abtest_id = jsonAtt[CloudAttributeKeys.abtest_id].ToString();
		} else {
			parseSafe = false;
		}
		
		if (BrainCloudJsonHelper.JsonDataContainsKey(jsonAtt, CloudAttributeKeys.abtest_name)) {
			att.abtest_name = jsonAtt[CloudAttributeKeys.abtest_name].ToString();
		} else {
			parseSafe = false;
		}
		
		// When a key is missing or a parse fails, the A/B test is not applied, but the method
		// still goes on to missionsInitialized.
		if (parseSafe) {
			ABTestSettings.parseABTestAfterLogin(att.abtest_active, att.abtest_id, att.abtest_name, att.abtest_dimension);	
		}	
		
		if (BrainCloudJsonHelper.JsonDataContainsKey(jsonAtt, CloudAttributeKeys.missionsInitialized)) {
			result = bool.TryParse(jsonAtt[CloudAttributeKeys.missionsInitialized].ToString(), out att.missionsInitialized);
			if (result) {
				PrefsKeysMissions.setMissionsInitialized(att.missionsInitialized);
			}
		}
	}
	
	
	/// <summary>
	/// Builds the upload payload from stored prefs; isHacker is not read from prefs, so it keeps
	/// whatever value the instance already holds, false on a new one.
	/// </summary>
	public JsonData loadFromCurrentPrefs() {

		firstLaunch = PrefsKeysMain.getFirstLaunch();
		adsEnabled = PrefsKeysMain.getAdsEnabled();
		lastVersion = PrefsKeysMain.getLastVersion();
		currentVersion = PrefsKeysMain.getCurrentVersion();
		firstVersion = PrefsKeysMain.getFirstVersion();
		quality = PrefsKeysMain.getQuality();
		defaultQuality = PrefsKeysMain.getDefaultQuality();
		abtest_active = PrefsKeysBackend.getAbtestEnabled();
		abtest_dimension = PrefsKeysBackend.getAbtestDimension();
		abtest_name = PrefsKeysBackend.getAbtestVariantName();
		abtest_id = PrefsKeysBackend.getAbtestID();
		missionsInitialized = PrefsKeysMissions.getMissionsInitialized(false);
		
		// Set here so that toJson includes the registrationOS key for this call only.
		registrationOS = "Android";
		return this.toJson();
	}
}
