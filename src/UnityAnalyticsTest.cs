/*
 * Starts the Unity Analytics SDK on Start. It then sends one custom event carrying three fields,
 * one transaction, and the user's gender and birth year, all from fixed local values.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;

public class UnityAnalyticsTest : MonoBehaviour {

	void Start () {
		UnityAnalytics.StartSDK("YOUR_UNITY_ANALYTICS_PROJECT_ID");

		int potions = 5;
		int coins = 100;
		string activeWeapon = "Weapon_102";
		string eventName = "gameOver";

		// Keys become the custom event's parameter names; adding a duplicate key throws.
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("potions", potions);
		eventData.Add("coins", coins);
		eventData.Add("activeWeapon", activeWeapon);
		UnityAnalytics.CustomEvent(eventName, eventData);

		UnityAnalytics.Transaction("12345abcde", 0.99m, "USD", null, null);

		Gender gender = Gender.Female;
		UnityAnalytics.SetUserGender(gender);

		int birthYear = 2014;
		UnityAnalytics.SetUserBirthYear(birthYear);
	}

	void Update () {
	}
}
