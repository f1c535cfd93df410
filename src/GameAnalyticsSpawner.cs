using UnityEngine;

/// <summary>
/// Awake and spawnGAPrefab have empty bodies, so obj is never used.
/// </summary>
public class GameAnalyticsSpawner : MonoBehaviour {


	public Object obj;

	void Awake() {
	}

	private void spawnGAPrefab() {
	}
}
