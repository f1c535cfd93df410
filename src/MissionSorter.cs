/*
 * Runs in edit mode: ticking sort orders the singleton's mission list by ascending tier, once.
 * List.Sort is not stable, so missions with equal tiers may change order.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class MissionSorter : MonoBehaviour {
	public bool sort = false;
	
	void Update () {
		if(sort) {
			sort = false;
			sortMissions();
		}
	}
	
	void sortMissions() {
		if(MissionSingleton.Instance.missionsStack.Count < 1) {
			return;
		}
		MissionSingleton.Instance.missionsStack.Sort (
										  delegate(Mission a, Mission b)
										  {
											  return a.tier.CompareTo(b.tier);
										  }
										  );
	}

};
