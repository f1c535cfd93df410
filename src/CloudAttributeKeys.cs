/*
 * Holds the key names under which CloudAttributes writes and reads its values in cloud JSON.
 */
using UnityEngine;

public class CloudAttributeKeys : MonoBehaviour {
	
	public static string firstLaunch = "firstLaunch";		
	public static string lastVersion = "lastVersion";	
	public static string currentVersion = "currentVersion";	
	public static string firstVersion = "firstVersion";
	
	public static string adsEnabled = "adsEnabled";
	
	public static string quality = "quality";
	public static string defaultQuality = "defaultQuality";
	
	public static string isHacker = "isHacker";
	
	/// <summary>
	/// These A/B test keys have values that differ from their field names, such as abtest_id
	/// mapping to "abtestID".
	/// </summary>
	public static string abtest_name = "abtestVariantName";
	public static string abtest_active = "abtestActive";
	public static string abtest_id = "abtestID";
	public static string abtest_dimension = "abtestDimension";
	
	/// <summary>
	/// Declared const unlike the others, so its value is fixed at compile time and usable where a
	/// constant is required.
	/// </summary>
	public const string missionsInitialized = "missionsInitialized";
	
	public static string registrationOS = "registrationOS";	
	public static string currentOS = "currentOS";
	
	public static string lastPhotonRegion = "lastPhotonRegion";	
}
