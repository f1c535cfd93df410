using UnityEngine;

/// <summary>
/// Disables this object if Everyplay is disabled
/// </summary>
public class SettingsEveryplayTurnOff : MonoBehaviour
{
	void Start()
	{
		// Hides the Everyplay settings row when the feature is switched off in config.
		if(!ConfigData.EVERYPLAY_ENABLED) {
			NGUITools.SetActive(this.gameObject, false);
		}
	}
}
