using UnityEngine;

/// <summary>
/// Every handler is empty, so this component has no effect.
/// </summary>
public class DailyBonusConditionChecker : MonoBehaviour {


	void Awake() {
	}

	void OnLevelWasLoaded(int level) {

	}

	void checkConditions() {
		
	}

	void OnApplicationPause( bool pauseStatus ) {

	}
}
