using UnityEngine;

/// <summary>
/// Kept across scene loads: reads the server time at each scene load (the answer comes through
/// DailyBonusController.onSuccessTime/onFailureTime) and checks the daily bonus against the time read
/// last when the main menu loads and when the player comes back to the app.
/// </summary>
public class DailyBonusConditionChecker : MonoBehaviour {


	void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	void OnLevelWasLoaded(int level) {
		if ( Application.loadedLevelName == SceneManager.mainMenu ) {
			checkConditions();
		}
		BrainCloudWrapper.GetBC().TimeService.ReadServerTime(DailyBonusController.onSuccessTime, DailyBonusController.onFailureTime, null);
	}

	void checkConditions() {
		DailyBonusController.checkConditions();
	}

	void OnApplicationPause( bool pauseStatus ) {
		if ( !pauseStatus ) {
			checkConditions();
		}
	}
}
