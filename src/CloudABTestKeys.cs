/*
 * Holds the key names for A/B test data as shared static strings.
 */
using UnityEngine;

public class CloudABTestKeys {
	public static string isActive = "isActive";
	public static string id = "id";
	public static string variant = "variant";	
	public static string dimension = "dimension";	
}
