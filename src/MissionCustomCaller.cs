/*
 * Fires custom mission calls for each configured id, either on Start, or once whenever testCall is
 * ticked. When a level is active, each id is sent again with an underscore and the level's string
 * appended.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionCustomCaller : MonoBehaviour {

	public bool testCall = false;
	public bool callOnStart = true;
	public List<string> callIds = new List<string> { string.Empty };

	public bool callWithLevelNameAlso = true;

	void Start() {
		if(callOnStart) {
			callMissions();
		}
	}

	// Update is called once per frame
	void Update () {

		if(testCall) {

			// The flag resets itself, so ticking it in the inspector fires exactly one round of
			// calls.
			testCall=false;

			callMissions();

		}
	}

	public void callMissions() {

		for(int n=0; n<callIds.Count; n++) {
			Call(callIds[n]);
		}
		
		if(callWithLevelNameAlso && Levels.Instance.isLevelActive) {

			LevelParams activelevel = Levels.Instance.getActiveLevel();

			if(activelevel != null) {
				for(int n=0; n<callIds.Count; n++) {
					// For example, id "collect" with a level string "L2" is sent as "collect_L2".
					Call(callIds[n]+"_"+activelevel.makeString());
				}
			}
		}
	}
	
	void Call(string id)
	{
		// Uses the overload that also takes the level whenever a level is active.
		if(Levels.Instance.isLevelActive) {
			MissionController.Instance.callCustomMissions(Levels.Instance.getActiveLevel(), id);
		} else {
			MissionController.Instance.callCustomMissions(id);
		}
	}
}
