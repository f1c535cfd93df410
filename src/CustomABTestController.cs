/*
 * Turns A/B results into game effects: an applied entry or an active test with id DIFFICULTY001
 * passes its variant to DifficultyTestProcessor.
 */
using UnityEngine;

public class CustomABTestController : MonoBehaviour {


	public static void ApplyActiveCustomTests () {

		ABTest aBTest = new ABTest ();
		if (ABTestSettings.appliedTests != null && ABTestSettings.appliedTests.Count > 0) {
			for(int i = 0; i < ABTestSettings.appliedTests.Count; i++){
				ProcessAppliedTest (ABTestSettings.appliedTests[i]);
			}
		}
		// Runs after the applied entries, so an active test's variant overwrites the thresholds
		// they set.
		if (ABTestSettings.listContainsActiveABTestWithID (ABTestSettings.activeTests, "DIFFICULTY001", out aBTest, false)) {
			DifficultyTestProcessor.processDifficultyTest(aBTest.variant);
		}
		
	}


	
	public static void ProcessAppliedTest(string[] test) {
		if (test [0] == "DIFFICULTY001") {
			DifficultyTestProcessor.processDifficultyTest(test[1]);
		}

	}



}
