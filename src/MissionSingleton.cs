/*
 * Keeps the game's mission list and answers queries on it by state and tier. Instance finds an
 * existing component or creates one, and keeps it across scene loads. Initialize reloads every
 * mission's stored data. getNextMission picks the lowest-tier inactive mission, and it prefers one
 * that clashes with none of the given missions.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionSingleton : MonoBehaviour {

	static MissionSingleton instance;
	
	public static MissionSingleton Instance {
		get {
			if(instance == null) {
				instance = FindObjectOfType(typeof (MissionSingleton)) as MissionSingleton;
				if(instance == null) {
					GameObject go = new GameObject("MissionSingleton");
					instance = go.AddComponent<MissionSingleton>();
				}
				// Runs for both a found and a newly created instance. OnDestroy clears the static
				// field, so the next access searches again.
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}
	
	public List<Mission> missionsStack;
	
	public void Initialize(){
		loadAllFromPrefs();
	}

	public List<Mission> getTier0Missions()
	{
		List<Mission> tier0Missions= new List<Mission>();
		
		for(int i= 0; i<missionsStack.Count; i++) {
			
			// Tier 0 or below counts as tier 0, and only missions still Inactive are returned.
			if(missionsStack[i].tier <= 0 && missionsStack[i].state == Mission.State.Inactive){
				tier0Missions.Add(missionsStack[i]);
			}
		}

		return tier0Missions;
	}

	public void loadAllFromPrefs() {

		int missionsStackCount= missionsStack.Count;
		for(int i=0; i<missionsStackCount; i++){
			missionsStack[i].loadFromPrefs();
		}
	}

	public List<Mission> getActiveMissions() {

		List<Mission> activeMissions= new List<Mission>();
		int missionsStackCount= missionsStack.Count;
		for(int i=0; i<missionsStackCount; i++){
			// Completed missions are kept with Active ones, so missions that are done but not yet
			// claimed still show up.
			if(missionsStack[i].state == Mission.State.Completed ||
			   missionsStack[i].state == Mission.State.Active) {
			
				activeMissions.Add(missionsStack[i]);
			}
		}
		return activeMissions;
	}

	bool isMissionTypeAllowed(List<Mission> oldMissions, Mission newMission)
	{
		// The new mission is rejected when either its ID or its exclusiveID equals either field of
		// any old mission. With an empty list it is always allowed.
		for(int j= 0; j<oldMissions.Count; j++)
		{
			// if mission excluded or is mission, return true
			if(newMission.ID == oldMissions[j].ID ||
			   newMission.exclusiveID == oldMissions[j].exclusiveID ||
			   newMission.ID == oldMissions[j].exclusiveID ||
			   newMission.exclusiveID == oldMissions[j].ID)
				return false;
		}
		
		return true;
	}

	public bool getNextMission(List<Mission> oldMissions, out Mission mission)
	{
		int missionsStackCount= missionsStack.Count;
		int nextMissionTier= 9999999;
		
		bool found= false;
		mission= new Mission();

		for(int i= 0; i<missionsStackCount; i++) {
			
			// The strict less-than keeps the first mission found among equal tiers. For example,
			// inactive tiers [2, 1, 1] pick index 1.
			if(missionsStack[i].state == Mission.State.Inactive &&
			   missionsStack[i].tier < nextMissionTier &&
			   isMissionTypeAllowed(oldMissions, missionsStack[i])) {

				
				nextMissionTier = missionsStack[i].tier;
				mission = missionsStack[i];
				found = true;
			}
		}

		// no mission found with exclusion, then try again but accepting exclusion
		if(!found)
		{
			// nextMissionTier is still at its start value here, because nothing matched in the
			// first pass, so this pass takes the lowest-tier inactive mission whatever its
			// exclusions. When nothing is found, the out value is a new, empty Mission.
			for(int i= 0; i<missionsStackCount; i++) {
				
				if(missionsStack[i].state == Mission.State.Inactive &&
				   missionsStack[i].tier < nextMissionTier) {
					
					
					nextMissionTier = missionsStack[i].tier;
					mission = missionsStack[i];
					found = true;
				}
			}
		}
		return found;
	}
	
	public void desactivateAllMissions() {
		
		for(int i=0; i<missionsStack.Count; i++)
		{
			// Claimed missions keep their state, and every other state becomes Skipped.
			if(missionsStack[i].state != Mission.State.Claimed) {
				missionsStack[i].changeState(Mission.State.Skipped);
			}
		}
		
	}

	public bool checkIfAllMissionsWhereSkipped()
	{

		for (int i=0; i<missionsStack.Count; i++)
		{
			// Returns true only when every mission is Claimed or Skipped, which includes an empty
			// list.
			if(missionsStack[i].state != Mission.State.Claimed &&
			   missionsStack[i].state != Mission.State.Skipped )
			{
				return false;
			}
		}
		return true;
	}
	void OnDestroy()
	{
		instance = null;
	}
}
