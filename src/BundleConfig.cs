using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BundleWithVersion
{
	public string name;
	public int version;

	public BundleWithVersion(string n, int v)
	{
		name = n;
		version = v;
	}
}
public class BundleConfig : MonoBehaviour
{
	public static float timeToDownloadAllBundles = 8;
	public static float maxTimeForDownloadPrimary = 10.0f;

	public static string sourceUrl = "https://cdn.example/DogSimulator/";

	/// <summary>
	/// Raising a version number makes LoadFromCacheOrDownload fetch that bundle again instead of
	/// using the cached copy.
	/// </summary>
	public static List<BundleWithVersion> PRIMARY_BUNDLES = new List<BundleWithVersion>()
	{
		new BundleWithVersion("FirstBundle",	5),
	};
	public static List<BundleWithVersion> SECONDARY_BUNDLES = new List<BundleWithVersion>()
	{
		new BundleWithVersion("SoundBundle",	1),
		new BundleWithVersion("ThirdBundle",	2)
	};

}
