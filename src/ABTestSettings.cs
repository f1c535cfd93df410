/*
 * Holds the game's A/B test state in static lists and keeps it in step with player prefs,
 * analytics and cloud saves. applyMultipleABTests merges a server response into activeTests,
 * writes prefs, reports each test and then triggers CustomABTestController. readAbtestsFromPrefs
 * rebuilds the lists at startup from a comma-separated id string. parseMultipleABTestsAfterLogin
 * swaps local tests for the login result, then replays the last response.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A variant name with a relative weight for pickVariant; weights are shares of their sum, not
/// percentages.
/// </summary>
public class ABVariant {
		public string name;
		public float weight;
	
		public ABVariant (string n, float w) {
			name = n;
			weight = w;
		}
	}



public static class ABTestSettings {
	/// <summary>
	/// Entries with this id are skipped both when reading tests from prefs and when writing the id
	/// list.
	/// </summary>
	public const string DISABLED_TEST_ID = "EMPTY_TEST";
	public const string INACTIVE_VARIANT = "inactive";

	private static string id;
	private static string variant;
	private static int activeDimension = -1;
	private static bool isActive = false;


	/// <summary>
	/// Tests in force; this is the list saved to prefs, reported to analytics and searched for
	/// custom tests.
	/// </summary>
	public static List <ABTest> activeTests = new List<ABTest>();
	/// <summary>
	/// Copy of the latest server list, kept so parseMultipleABTestsAfterLogin can run it again.
	/// </summary>
	public static List <ABTest> lastServerResponse = new List<ABTest>();
	/// <summary>
	/// Each entry is a two-element array: test id at index 0, variant at index 1.
	/// </summary>
	public static List <string[]> appliedTests = new List<string[]>();


	public static void applyTest (ABTest newTest) {
		activeTests.Add(newTest);
	}

	public static void applyMultipleABTests (List <ABTest> newTests) {
		// The copy is taken before the loop below trims newTests, so it keeps every test the
		// server sent.
		lastServerResponse = new List<ABTest> ();
		for(int i = 0; i < newTests.Count; i++){
			lastServerResponse.Add (newTests[i]);	
		}

		ABTest foundTest;
		// Runs backwards so RemoveAt does not skip entries. A local test the response still lists
		// is kept and removed from newTests, so only unseen tests reach the add loop; the caller's
		// list object is changed as well.
		for (int i = activeTests.Count - 1; i >= 0; i--) {

			if (activeTests[i].isActive == false) {
				desactivateTestInPrefs(activeTests[i]);
				activeTests.RemoveAt(i);
				continue;
			}else if(listContainsActiveABTestWithID (newTests, activeTests[i].id, out foundTest, false)){
				newTests = removeTestWithIDFromList(newTests, activeTests[i].id);
				continue;
			}else{
				desactivateTestInPrefs(activeTests[i]);
				activeTests.RemoveAt(i);
			}

				
			}




		// Leftover tests are added only when active and open to new users; a kept test stays even
		// if it is no longer open to new users.
		for (int i = newTests.Count - 1; i >= 0; i--) {
			if(newTests[i].isActive && newTests[i].isActiveForNew){
				applyTest (newTests[i]);
			}
		}
		saveTestsInPrefs ();
		// Each active test is reported with its variant; GameAnalytics receives it under the
		// test's own dimension.
		for (int i = 0; i < ABTestSettings.activeTests.Count; i++) {
			UnityAnalyticsController.Instance.reportAbTestAppAuthenticated(ABTestSettings.activeTests[i].id, ABTestSettings.activeTests[i].variant);
			GameAnalyticsController.setCustomDimension(ABTestSettings.activeTests[i].dimension, ABTestSettings.activeTests[i].variant);
		}
		//after all AB tests are read and saved, we apply/reapply the ones who are not variant dependent, and need to be applied before
		//anything else starts
		CustomABTestController.ApplyActiveCustomTests();
		//save to cloud with brainCloud
		if (BrainCloudConnect.Instance.IsEmailAuthenticated()) {
			CloudPrefsManager.Instance.updateMultipleABTests(activeTests);
		}
		
	}
	public static void setAppliedTests (List <string[]> appliedList) {
		appliedTests = appliedList;
		for (int i = 0; i < appliedTests.Count; i++) {
			CustomABTestController.ProcessAppliedTest(appliedTests[i]);
		}
	}

	/// <summary>
	/// Removes at most one entry, the first active one with the id, and returns the list it was
	/// given.
	/// </summary>
	private static List<ABTest> removeTestWithIDFromList (List <ABTest> abList, string id) {
		ABTest test = new ABTest ();
		if(listContainsActiveABTestWithID(abList, id, out test, false)){
			abList.Remove (test);
		}
		return abList;
	}
	/// <summary>
	/// True whenever activeTests has any entry, whatever each entry's isActive flag says.
	/// </summary>
	public static bool getIfAnyTestIsActive () {
		if (activeTests == null || activeTests.Count < 1) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Returns true at the first active entry with the id that is also open to new users when
	/// activeForNewRequired is set. If it fails, the out value is the last entry with that id, or a
	/// new ABTest when nothing matched.
	/// </summary>
	public static bool listContainsActiveABTestWithID (List <ABTest> abList, string id, out ABTest newTest, bool activeForNewRequired = false) {
		newTest = new ABTest ();
		int cnt = abList.Count;
		for(int i = 0; i < abList.Count; i++){
			if(abList[i].id == id){
				newTest = abList[i];
				if(abList[i].isActive){
					if(abList[i].isActiveForNew || !activeForNewRequired){
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Splits the stored id string on commas and loads each id, skipping DISABLED_TEST_ID and
	/// entries already in the list.
	/// </summary>
	public static void readAbtestsFromPrefs () {
		readAppliedAbtestsFromPrefs ();
		string abIds = PrefsKeysBackend.getAbtestIDS ();
		string[] splitIds = abIds.Split (',');
			activeTests = new List<ABTest> ();
		if (splitIds.Length < 1) {
			return;
		}

		ABTest abTest = new ABTest ();

		for (int i = 0; i < splitIds.Length; i++) {
			abTest = readTestFromPrefs (splitIds [i]);
			if (abTest.id != DISABLED_TEST_ID && !activeTests.Contains (abTest)) {
				activeTests.Add (abTest);
			}
		}

	}


	private static void readAppliedAbtestsFromPrefs () {
		string abIds = PrefsKeysBackend.getAppliedTestIDs ();
		string[] splitIds = abIds.Split (',');
		appliedTests = new List<string[]>();
		if (splitIds.Length < 1) {
			return;
		}

		string abVariant = "NONE";
		for (int i = 0; i < splitIds.Length; i++) {
			string[] temp = new string[2];
			temp[0] = splitIds[i];
			abVariant = PrefsKeysBackend.getAppliedTestVariant (splitIds [i]);
			temp[1] = abVariant;
			appliedTests.Add (temp);
		}

	}

	/// <summary>
	/// The id is copied onto the test only when the stored dimension is zero or more and the test
	/// is enabled.
	/// </summary>
	private static ABTest readTestFromPrefs (string id) {
		ABTest test = new ABTest ();
		test.dimension = PrefsKeysBackend.getAbtestDimension (id);
		test.isActive = PrefsKeysBackend.getAbtestEnabled (id);
		test.variant = PrefsKeysBackend.getAbtestVariantName (id);
		if (test.dimension > -1 && test.isActive) {
			test.id = id;
		}
		return test;
	}
	private static void desactivateTestInPrefs (ABTest test) {
		PrefsKeysBackend.setAbtestEnabled (false, test.id);
		string abIds = PrefsKeysBackend.getAbtestIDS ();
		//remove id from ids field if there
		if (abIds.Contains ("," + test.id)) {
			abIds = abIds.Replace ("," + test.id, string.Empty);
		} else if (abIds.Contains (test.id)) {
			abIds = abIds.Replace (test.id, string.Empty);
		}
	}
		

	private static void saveTestInPrefs (ABTest test) {

		PrefsKeysBackend.setAbtestEnabled (test.isActive, test.id);
		PrefsKeysBackend.setAbtestDimension (test.dimension, test.id);
		PrefsKeysBackend.setAbtestVariantName (test.variant, test.id);
		string abIds = PrefsKeysBackend.getAbtestIDS ();

		if (abIds.Contains ("," + test.id)) {
			abIds = abIds.Replace ("," + test.id, string.Empty);
		} else if (abIds.Contains (test.id)) {
			abIds = abIds.Replace (test.id, string.Empty);
		}

	}
	/// <summary>
	/// Joins the ids of the active tests with commas, so tests A and B are saved as "A,B". It does
	/// the same for appliedTests, saving each variant under its id.
	/// </summary>
	private static void saveTestsInPrefs () {
		/** directly from the server */
		string abIds = string.Empty;
		for (int i = 0; i < activeTests.Count; i++) {
			if (activeTests[i].id == DISABLED_TEST_ID) {
				continue;
			}else{
				if(i > 0){
					abIds += ",";
				}
				abIds += activeTests[i].id;
			}
				saveTestInPrefs (activeTests [i]);

		}
		PrefsKeysBackend.setAbtestIDS (abIds);
	/** all AB tests applied till this point */
			abIds = string.Empty;
			for (int i = 0; i < appliedTests.Count; i++) {
					if(i > 0){
						abIds += ",";
					}
					abIds += appliedTests[i][0];
				PrefsKeysBackend.setAppliedTestVariant (appliedTests[i][0], appliedTests[i][1]);
				
			}
			PrefsKeysBackend.setAppliedTestIDs (abIds);
	}


	public static void readActiveAbtestList () {
		readAppliedAbtestsFromPrefs ();
		readAbtestsFromPrefs ();
	}

	/// <summary>
	/// Weighted pick: it draws a point between 0 and the sum of the weights, then subtracts weights
	/// in order until the point falls below one. With weights 1 and 3 the total is 4; a point of
	/// 2.5 is not below 1 and drops to 1.5, which is below 3, so the second name is picked.
	/// </summary>
	public static string pickVariant (List<ABVariant> variants) {
		
		float total;
		
		total = 0;
		
		//add to see the max value
		if(variants.Count < 1){
			return string.Empty;
		}
		
		int cnt = variants.Count;
		
		for (int i = 0; i < cnt; i++) {
			total += variants[i].weight;
		}
		
		float randomPoint = UnityEngine.Random.Range (0.0f, total);
		
		for (int i = 0; i < cnt; i++) {
			if (randomPoint < variants [i].weight) {
				return variants [i].name;
			} else {
				randomPoint -= variants [i].weight;
			}
		}
		return string.Empty;
	}


	/// <summary>
	/// Acts only when the server reports the test active and the local id, dimension and active
	/// flag all match. In that case a differing server variant replaces the local one and prefs are
	/// rewritten.
	/// </summary>
	public static void parseABTestAfterLogin (bool server_active, string server_id, string server_variant, int server_dimension) {
		if (server_active) {
			if (!isActive)
				return;
			//this means that the test active, is different than the one returned from the server
			else if (id != server_id)
				return;
			else if (server_dimension != activeDimension)
				return;
			else if (server_variant != variant) {
				//the user has different settings as a variant in his local prefs, we save the server one
				variant = server_variant;
				saveTestsInPrefs ();
			}
		}
	}

	/// <summary>
	/// Deactivates and removes every local test, adds the server's active tests and saves them.
	/// Then applyMultipleABTests runs lastServerResponse again, so tests in that response that are
	/// not yet active can be added. A null list changes nothing.
	/// </summary>
	public static void parseMultipleABTestsAfterLogin (List<ABTest> serverTests) {
		if (serverTests == null) {
			return;
		}
		Debug.Log ("parse multi ab cnt 1 :"+ activeTests.Count);
		
		for (int i = activeTests.Count - 1; i >= 0; i--) {
			desactivateTestInPrefs(activeTests[i]);
			activeTests.RemoveAt(i);
		}

		Debug.Log ("parse multi ab cnt 2 :"+ activeTests.Count);

		for (int i = 0; i < serverTests.Count; i++){
			if(serverTests[i].isActive){
				activeTests.Add (serverTests[i]);

			}
		}
		saveTestsInPrefs ();
		//this is where we can introduce the last response, to applyMultipleAB again
		Debug.Log ("parse multi ab cnt 3 :"+ activeTests.Count);
		Debug.Log ("parse multi ab cnt 4 :"+ lastServerResponse.Count);

		applyMultipleABTests (lastServerResponse);

	}
}
