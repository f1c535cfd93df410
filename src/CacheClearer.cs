using UnityEngine;

public class CacheClearer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Deletes every cached bundle, so the next load downloads again.
		Caching.CleanCache();
	}
	
}
