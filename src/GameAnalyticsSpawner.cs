/*
 * On Awake, instantiates obj and keeps it across scene loads, unless a GameAnalytics object
 * already exists.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class GameAnalyticsSpawner : MonoBehaviour {


	public Object obj;

	void Awake() {
		spawnGAPrefab();
	}

	private void spawnGAPrefab() {
		if (FindObjectOfType<GameAnalytics>() == null) {
			DontDestroyOnLoad(Instantiate(obj));
		}
	}
}
