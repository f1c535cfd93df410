/*
 * Builds the stored-data keys for mission data and reads and writes them through SimpleCrypt.
 * Per-mission keys join the base prefix, the mission ID and a field suffix. Panel-wide counters
 * join the prefix and a suffix only. Every getter takes a default that is returned when nothing is
 * stored, and the add methods read the current value and write back the sum.
 */
using UnityEngine;

public class PrefsKeysMissions {

	/// <summary>
	/// For example, mission ID "run10" stores its state under "mission_run10_state".
	/// </summary>
	const string keyBase= "mission_";
	const string stateKey = "_state";
	const string initialValue = "_initialValue";
	const string progress = "_progress";
	const string lastSeenProgress = "_lastseenprogress";
	const string partsCompleted = "_parts";
	
	/// <summary>
	/// These counters carry no mission ID, so their keys take the form "mission__completedCnt",
	/// with two underscores.
	/// </summary>
	const string missionsCompleted = "_completedCnt";
	const string missionsClaimed = "_claimedCnt";
	const string missionsPanelOpened = "_openedCnt";
	const string missionsInitialized = "_initialized";
	
	const string gameplayTimeActivated = "_timeActivated";
	const string gameplayTimeCompleted = "_timeCompleted";
	
	public static void setState(string missionID, Mission.State state) {
		
		string key = keyBase + missionID + stateKey;
		
		// The state is stored as its enum name, which lets getState parse it back.
		SimpleCrypt.SetString(key, state.ToString());
	}

	public static Mission.State getState(string missionID, Mission.State defaultState = Mission.State.Inactive) {

		string key = keyBase + missionID + stateKey;
		
		// The default state is also passed as its name, so a missing key parses to defaultState.
		string value = SimpleCrypt.GetString(key, defaultState.ToString());

		// The parse ignores case. A stored string that is not a State name makes Enum.Parse throw.
		return (Mission.State)System.Enum.Parse(typeof(Mission.State), value, true);
	}
	
	public static void setInitialValue(string missionID, int value) {
		
		string key = keyBase + missionID + initialValue;
		
		SimpleCrypt.SetInt(key, value);
		
	}

	public static int getInitialValue(string missionID, int defaultValue = 0) {
		
		string key = keyBase + missionID + initialValue;
		
		return SimpleCrypt.GetInt(key, defaultValue);
	}
	
	public static void setProgress(string missionID, int value) {
		
		string key = keyBase + missionID + progress;
		
		SimpleCrypt.SetInt(key, value);
		
	}
	
	public static int getProgress(string missionID, int defaultValue = 0) {
		
		string key = keyBase + missionID + progress;
		
		return SimpleCrypt.GetInt(key, defaultValue);
	}

	public static void setLastSeenProgress(string missionID, int value) {
		
		string key = keyBase + missionID + lastSeenProgress;
		
		SimpleCrypt.SetInt(key, value);		
	}
	
	public static int getLastSeenProgress(string missionID, int defaultValue = 0) {
		
		string key = keyBase + missionID + lastSeenProgress;
		
		return SimpleCrypt.GetInt(key, defaultValue);
	}
	
	public static void setMissionsCompleted(int value) {
		
		string key = keyBase + missionsCompleted;
		
		SimpleCrypt.SetInt(key, value);
		
	}
	
	public static int getMissionsCompleted(int defaultValue = 0) {
		
		string key = keyBase + missionsCompleted;
		
		return SimpleCrypt.GetInt(key, defaultValue);
	}

	public static void addMissionsCompleted(int value) {
		
		string key = keyBase + missionsCompleted;
		
		// Read-modify-write: with 3 stored, adding 2 stores 5.
		SimpleCrypt.SetInt(key, value + getMissionsCompleted());
		
	}
	public static void setMissionsClaimed(int value) {
		
		string key = keyBase + missionsClaimed;
		
		SimpleCrypt.SetInt(key, value);
		
	}
	
	public static int getMissionsClaimed(int defaultValue = 0) {
		
		string key = keyBase + missionsClaimed;
		
		return SimpleCrypt.GetInt(key, defaultValue);
	}
	
	public static void addMissionsClaimed(int value) {
		
		string key = keyBase + missionsClaimed;
		
		// Same accumulate pattern as the completed count, for claimed missions.
		SimpleCrypt.SetInt(key, value + getMissionsClaimed());
		
	}
	public static void setMissionsPanelOpened(int value) {
		
		string key = keyBase + missionsPanelOpened;
		
		SimpleCrypt.SetInt(key, value);
		
	}
	
	public static int getMissionsPanelOpened(int defaultValue = 0) {
		
		string key = keyBase + missionsPanelOpened;
		
		return SimpleCrypt.GetInt(key, defaultValue);
	}
	
	public static void addMissionsPanelOpened(int value) {
		
		string key = keyBase + missionsPanelOpened;
		
		// Same accumulate pattern, counting how many times the panel was opened.
		SimpleCrypt.SetInt(key, value + getMissionsPanelOpened());
		
	}
	
	public static void setMissionsInitialized(bool value) {
		
		string key = keyBase + missionsInitialized;
		
		// The bool is kept as an int, with 1 for true and 0 for false.
		SimpleCrypt.SetInt(key, (value == false? 0 : 1));
		
	}
	
	public static bool getMissionsInitialized(bool defaultvalue = false) {
		
		string key = keyBase + missionsInitialized;
		
		// Only a stored 1 reads as true. Any other stored number reads as false.
		return SimpleCrypt.GetInt(key, (defaultvalue == false? 0 : 1)) == 1;
	}
		
	/// <summary>
	/// The activation and completion times are floats, stored per mission.
	/// </summary>
	public static void setGameplayTimeActivated(string missionID, float value) {
		
		string key = keyBase + missionID + gameplayTimeActivated;
		
		SimpleCrypt.SetFloat(key, value);
		
	}
	
	public static float getGameplayTimeActivated(string missionID, float defaultValue = 0) {
		
		string key = keyBase + missionID + gameplayTimeActivated;
		
		return SimpleCrypt.GetFloat(key, defaultValue);
	}
	
	public static void setGameplayTimeCompleted(string missionID, float value) {
		
		string key = keyBase + missionID + gameplayTimeCompleted;
		
		SimpleCrypt.SetFloat(key, value);
		
	}
	
	public static float getGameplayTimeCompleted(string missionID, float defaultValue = 0) {
		
		string key = keyBase + missionID + gameplayTimeCompleted;
		
		return SimpleCrypt.GetFloat(key, defaultValue);
	}
}
