/*
 * Builds string keys for saved values and reads or writes them through SimpleCrypt. Groups cover
 * per-version bundle flags, store links for each platform, per-bundle URLs and versions, bundle
 * source lists, generic backend values and A/B test state. Many keys append
 * PrefsKeysMain.getCurrentVersion(), so values saved under one version are not found after the
 * version changes. Each getter returns its fallback until the matching setter has run with the
 * same arguments.
 */
using UnityEngine;

public static class PrefsKeysBackend
{
	private const string prefix = "analyticsback_";	
	private const string cacheTag = "cache";
	private const string cachePrefix = "cached_";
	
	private const string OTHER_GAMES_LINK = "otherGames";
	private const string OTHER_GAMES_LINK_GP = "otherGamesGP";
	
	
	
	
	
	private const string bundlesDownloadedBase = "bundlesDownloaded_v_";
	
	/// <summary>
	/// Reads the flag for whatever version PrefsKeysMain reports now, so a flag saved under an
	/// earlier version does not count.
	/// </summary>
	public static bool getBundlesDownloadedForCurrentVersion ()
	{
		return ( getBundlesDownloadedForVersion ( PrefsKeysMain.getCurrentVersion () ) );
	}
	
	public static void setBundlesDownloadedForCurrentVersion ( bool val )
	{
		setBundlesDownloadedForVersion ( val, PrefsKeysMain.getCurrentVersion ());
	}
	
	public static bool getBundlesDownloadedForVersion ( int version )
	{
		// The flag is stored as an int, and only the value 1 means true. For version 12 the key is
		// "bundlesDownloaded_v_12".
		if ( SimpleCrypt.GetInt( bundlesDownloadedBase + version.ToString () ) == 1 )
		{
			return true;
		}
		return false;
	}
	
	public static void setBundlesDownloadedForVersion ( bool val, int version )
	{
		int intVal = 0 ;
		
		if ( val )
			intVal = 1;
		
		SimpleCrypt.SetInt( bundlesDownloadedBase + version.ToString (), intVal );
	}
	
	/// <summary>
	/// Android and iOS use separate keys, both behind the same prefix, and the caller's defaultLink
	/// is passed through as the fallback.
	/// </summary>
	public static string getAndroidMoreGamesLink ( string defaultLink )
	{
		return SimpleCrypt.GetString( prefix + OTHER_GAMES_LINK_GP, defaultLink );
	}
	
	public static void setAndroidMoreGamesLink ( string url )
	{
		SimpleCrypt.SetString( prefix + OTHER_GAMES_LINK_GP, url );
	}
	
	public static string getIOSMoreGamesLink ( string defaultLink )
	{
		return SimpleCrypt.GetString ( prefix + OTHER_GAMES_LINK, defaultLink );
	}
	
	public static void setIOSMoreGamesLink ( string url )
	{
		SimpleCrypt.SetString ( prefix + OTHER_GAMES_LINK, url );
	}
	
	
	
	
	
	
	private const string bundleDownloadedPrefix = "bundle_downloaded_url_";
	private const string bundleDownloadedVersionPrefix = "bundle_downloaded_version_";
	private const string bundleDownloadUrlForVersion = "bundle_download_url_v"; // and version
	
	private const string bundle_urlSource = "bundle_urlSource"; // and version
	private const string bundle_primary = "bundle_primary"; // and version
	private const string bundle_max_source_count = "bundle_max_source_count"; // and version
	
	public static string getDownloadedBundleUrl ( string bundleName )
	{
		// The key joins the prefix, the bundle name and the current version with no separator. The
		// fallback is the string "1000", while the version getter below falls back to -100.
		return SimpleCrypt.GetString ( bundleDownloadedPrefix + bundleName + PrefsKeysMain.getCurrentVersion (), "1000");
	}
	
	public static void setDownloadedBundleUrl ( string bundleName, string url  )
	{
		SimpleCrypt.SetString ( bundleDownloadedPrefix + bundleName + PrefsKeysMain.getCurrentVersion (), url );
	}
	
	public static int getDownloadedBundleVersion ( string bundleName )
	{
		return SimpleCrypt.GetInt ( bundleDownloadedVersionPrefix + bundleName + PrefsKeysMain.getCurrentVersion (), -100 );
	}
	
	public static void setDownloadedBundleVersion ( string bundleName, int ver )
	{
		SimpleCrypt.SetInt ( bundleDownloadedVersionPrefix + bundleName + PrefsKeysMain.getCurrentVersion (), ver );
	}
	
	public static void setBundleDownloadUrl ( string url )
	{
		SimpleCrypt.SetString ( bundleDownloadUrlForVersion + PrefsKeysMain.getCurrentVersion (), url );
	}
	
	public static string getBundleDownloadUrl ()
	{
		return SimpleCrypt.GetString ( bundleDownloadUrlForVersion + PrefsKeysMain.getCurrentVersion (), "1000" );
	}
	
	/// <summary>
	/// The key is the prefix, then the version, then the source number. For version 5 and source 2
	/// it becomes "bundle_urlSource52".
	/// </summary>
	public static void setBundleUrlSource ( int number, int version, string url  )
	{
		SimpleCrypt.SetString ( bundle_urlSource + version + number.ToString (), url );
	}
	
	public static string getBundleUrlSource ( int number, int version, string defaultUrl )
	{
		return SimpleCrypt.GetString ( bundle_urlSource + version + number.ToString (), defaultUrl );
	}
	
	public static void setBundleMaxSources ( int cnt, int version )
	{
		SimpleCrypt.SetInt ( bundle_max_source_count + version, cnt );
	}
	
	public static int getBundleMaxSources ( int version )
	{
		// This uses the one-argument overload, so the fallback is whatever SimpleCrypt.GetInt
		// returns for a missing key.
		return SimpleCrypt.GetInt ( bundle_max_source_count + version );
	}
	
	public static void setBundlePrimarySource ( int cnt, int version )
	{
		SimpleCrypt.SetInt ( bundle_primary + version, cnt );
	}
	
	public static int getBundlePrimarySource ( int version )
	{
		// Falls back to source 0 when no primary source has been saved for this version.
		return SimpleCrypt.GetInt ( bundle_primary + version, 0 );
	}
	
	#region Backend Data 
	////backend stuff
	////getters
	public static string getBackendKeyString ( string key, string defaultValue = "", bool cached = true )
	{
		// The cached flag chooses the key prefix: "cached_" when true and "analyticsback_" when
		// false. Getters default to cached = true.
		return SimpleCrypt.GetString( (!cached ? prefix : cachePrefix) + key, defaultValue);
	}
	
	public static int getBackendKeyInt ( string key, int defaultValue = 0, bool cached = true )
	{
		return SimpleCrypt.GetInt( (!cached ? prefix : cachePrefix) +  key, defaultValue);
	}
	
	public static float getBackendKeyFloat ( string key, float defaultValue = 0, bool cached = true)
	{
		return SimpleCrypt.GetFloat((!cached ? prefix : cachePrefix) +  key, defaultValue);
	}
	
	public static bool getBackendKeyBool ( string key, bool defaultValue = false, bool cached = true ) 
	{
		// A bool is stored as 1 or 0. The default is mapped the same way, so an unset key returns
		// defaultValue.
		return (SimpleCrypt.GetInt( (!cached ? prefix : cachePrefix) + key, defaultValue ? 1 : 0 ) == 1 ? true : false);
	}
	
	//setters
	public static void setBackendKeyString ( string key, string value, bool cached = false )
	{
		// Setters default to cached = false, the opposite of the getters. A value written with
		// defaults is read back only by a getter called with cached: false.
		SimpleCrypt.SetString((!cached ? prefix : cachePrefix) +  key, value);
	}
	
	public static void setBackendKeyInt ( string key, int value, bool cached = false)
	{
		SimpleCrypt.SetInt((!cached ? prefix : cachePrefix) +  key, value);
	}
	
	public static void setBackendKeyFloat( string key, float value, bool cached = false)
	{
		SimpleCrypt.SetFloat((!cached ? prefix : cachePrefix) +  key, value);
	}
	
	public static void setBackendKeyBool( string key, bool value, bool cached = false)
	{
		SimpleCrypt.SetInt((!cached ? prefix : cachePrefix) +  key, (value ? 1 : 0) );
	}
	#endregion
	
	/// <summary>
	/// These names serve both as storage keys and as parts of the applied-test keys built further
	/// down.
	/// </summary>
	public const string abtest_id = "abtestID";
	public const string abtest_dimension = "abtestDimension";
	public const string abtest_name = "abtestVariantName";
	public const string abtest_active = "abtestActive";
	
	public const string appliedABTest = "AppliedABTest";
	
	public  static string getAbtestID()
	{
		return SimpleCrypt.GetString(abtest_id,"EMPTY_TEST");
	}
	
	public static void setAbtestID(string val)
	{
		SimpleCrypt.SetString(abtest_id,val);
	}
	
	public  static string getAbtestIDS()
	{
		// Returns its own fallback string when no ID list has been saved.
		return SimpleCrypt.GetString("abtestIDs","zjebany_string");
	}
	
	public static void setAbtestIDS(string val)
	{
		SimpleCrypt.SetString("abtestIDs",val);
	}
	
	public  static int getAbtestDimension()
	{
		return SimpleCrypt.GetInt(abtest_dimension,-1);
	}
	
	public static void setAbtestDimension(int val)
	{
		SimpleCrypt.SetInt(abtest_dimension,val);
	}
	
	public  static string getAbtestVariantName()
	{
		return SimpleCrypt.GetString(abtest_name, "inactive");
	}
	
	public static void setAbtestVariantName(string val)
	{
		SimpleCrypt.SetString(abtest_name, val);
	}
	
		
	public  static bool getAbtestEnabled()
	{
		return SimpleCrypt.GetInt(abtest_active,0) == 1;
	}
	
	/// <summary>
	/// Disabling stores empty strings and -1 in place of the name, ID and dimension. After that,
	/// getAbtestVariantName returns "" rather than "inactive". Enabling leaves those values as they
	/// are.
	/// </summary>
	public static void setAbtestEnabled(bool val)
	{
		SimpleCrypt.SetInt(abtest_active,val ? 1 : 0);
		
		if (!val)
		{
			setAbtestVariantName(string.Empty);
			setAbtestID(string.Empty);
			setAbtestDimension(-1);
		}
	}
	
	
	/// <summary>
	/// These overloads keep separate state for each test by appending "_" and the id. For id "x"
	/// the key is "abtestDimension_x", which never clashes with the keys that have no id.
	/// </summary>
	public  static int getAbtestDimension(string id)
	{
		return SimpleCrypt.GetInt("abtestDimension_" + id,-1);
	}
	
	public static void setAbtestDimension(int val, string id)
	{
		SimpleCrypt.SetInt("abtestDimension_" + id,val);
	}
	
	public  static string getAbtestVariantName(string id)
	{
		return SimpleCrypt.GetString("abtestVariantName_" + id, "EMPTY_TEST");
	}
	
	public static void setAbtestVariantName(string val, string id)
	{
		SimpleCrypt.SetString("abtestVariantName_" + id, val);
	}
	
		
	public  static bool getAbtestEnabled(string id)
	{
		return SimpleCrypt.GetInt("abtestActive_" + id,0) == 1;
	}
	
	/// <summary>
	/// Disabling one test clears only its variant name and dimension, because there is no ID key
	/// for each test.
	/// </summary>
	public static void setAbtestEnabled(bool val, string id)
	{
		SimpleCrypt.SetInt("abtestActive_" + id,val ? 1 : 0);
		
		if (!val)
		{
			setAbtestVariantName(string.Empty, id);
			setAbtestDimension(-1, id);
		}
	}
	
	public static string getAppliedTestVariant(string id)
	{
		// The key is "AppliedABTest", then the id, then "abtestVariantName". For id "t1" it is
		// "AppliedABTestt1abtestVariantName".
		return SimpleCrypt.GetString(PrefsKeysBackend.appliedABTest +id+PrefsKeysBackend.abtest_name,"NONE");
	}
	
	public static void setAppliedTestVariant(string id,string val)
	{
		SimpleCrypt.SetString(PrefsKeysBackend.appliedABTest +id+PrefsKeysBackend.abtest_name, val);
	}
	
	public static string getAppliedTestIDs()
	{
		// The literal key equals appliedABTest followed by abtest_id, written out in full.
		return SimpleCrypt.GetString("AppliedABTestabtestID","NONE");
	}
	
	public static void setAppliedTestIDs(string val)
	{
		SimpleCrypt.SetString("AppliedABTestabtestID", val);
	}
	
}
