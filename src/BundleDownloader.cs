/*
 * Downloads asset bundles in two stages through a lazily created singleton and keeps the loaded
 * bundles for lookup by name. loadOrDownloadBundles starts one coroutine per primary bundle. Each
 * downloadSingleBundle coroutine stores its bundle and applies material replacements for it. Once
 * the primary count is reached, it starts the secondary bundles. In parallel,
 * checkIfTimeoutReached waits for LoadScenePossibleFromBraincloud and for the downloads or a time
 * limit, then calls bundleDownloadingSceneCompleted, which leaves the connector scene at most
 * once. Paused time is added to the stage start times, so the durations reported to analytics
 * leave it out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BundleDownloader : MonoBehaviour {

	public class BundleContainer
	{
		public string bundleName;
		public AssetBundle bundle;

		public BundleContainer()
		{
			bundleName = "ERROR";
		}

		public BundleContainer(string newname, AssetBundle newBundle)
		{
			bundleName = newname;
			bundle = newBundle;
		}
	}

    public string bundleUrl = "https://cdn.example/DogSimulator/AssetBundle/IOS/2100_3/";
    public string bundleSuffix = ".assetBundle";

    /// <summary>
    /// Bundles in completion order; stage progress is judged by this list's Count, not by which
    /// names it holds.
    /// </summary>
    public List<BundleContainer> downloadedBundles = new List<BundleContainer>();

    public List<string> bundlesDownloading = new List<string>();

    private static int primaryVersion = 3;
    private static int secondaryVersion;

    private bool callBrainCloud = false;

    public float progressOfBundles = 0.0f;

    public bool canLoadNextSceneFromBraincloud = false;

    public bool primaryDownloaded = false;
    public bool secondaryDownloaded = false;
    public bool primaryError = false;
    public bool secondaryError = false;

    /// <summary>
    /// Lets bundleDownloadingSceneCompleted act only once, although both the timeout coroutine and
    /// a failed primary download call it.
    /// </summary>
    public bool bundleDownloadSceneCompleted = false;

    private float timeStartedDownloadingBundles = 0f;

    /// <summary>
    /// Stage start times, used only to compute download durations for analytics; OnApplicationPause
    /// moves them forward by the paused span.
    /// </summary>
    private float timeStartedDownloadingPrimary = 0f;
    private float timeStartedDownloadingSecondary = 0f;

    /// <summary>
    /// Tell OnApplicationPause which start times to shift; each is true from the start of its stage
    /// until that stage's bundle count is reached.
    /// </summary>
    public bool countingPrimary = false;
    public bool countingSecondary = false;

    private float timePaused = 0f;

    private static BundleDownloader instance;
	/// <summary>
	/// Returns the cached instance, else one found in the loaded scenes, else a new GameObject
	/// carrying this component; in each case the object survives scene loads.
	/// </summary>
	public static BundleDownloader Instance
    {
        get
        {
            if (instance == null)
            {
				BundleDownloader tempInstance = FindObjectOfType(typeof(BundleDownloader)) as BundleDownloader;
                if (tempInstance == null)
                {
                    GameObject go = new GameObject("BundleDownloader");
					instance = go.AddComponent(typeof(BundleDownloader)) as BundleDownloader;
                    DontDestroyOnLoad(go);
                }
                else
                {
					DontDestroyOnLoad(tempInstance.gameObject);
					instance = tempInstance;
                }
               
            }
            return instance;
        }
    }

	/// <summary>
	/// Returns null when the name is not among downloadedBundles; otherwise loads the named asset
	/// with the legacy AssetBundle.Load call.
	/// </summary>
	public Object getObjectFromBundle(string bundleName, string objectName)
	{
		int bundleIndex = getAssetBundleIndex(bundleName);
		if(bundleIndex < 0 || bundleIndex > downloadedBundles.Count - 1)
		{
			return null;
		}
		return downloadedBundles[bundleIndex].bundle.Load(objectName);
	}

	/// <summary>
	/// Linear search by exact name; gives the first match's index, or -1 for a null or empty list.
	/// </summary>
	int getAssetBundleIndex(string bundleName)
	{
		if(downloadedBundles == null || downloadedBundles.Count < 1)
		{
			return -1;
		}
		for(int i = 0; i < downloadedBundles.Count; i++)
		{
			if(downloadedBundles[i].bundleName == bundleName)
			{
				return i;
			}
		}
		return -1;
	}
	
    /// <summary>
    /// Starts only the first unfinished stage. The timeout coroutine starts on every call, even
    /// when both stages are already done.
    /// </summary>
    public void loadOrDownloadBundles(bool callBraincloud)
    {
        timeStartedDownloadingBundles = Time.realtimeSinceStartup;
        if (!primaryDownloaded)
        {
            timeStartedDownloadingPrimary = Time.realtimeSinceStartup;
            downloadPrimaryBundles();
        }
        else if(!secondaryDownloaded)
        {
            timeStartedDownloadingSecondary = Time.realtimeSinceStartup;
            downloadSecondaryBundles();
        }
        StartCoroutine("checkIfTimeoutReached");
    }

    void downloadPrimaryBundles()
    {
        countingPrimary = true;
        int supposedLength = BundleConfig.PRIMARY_BUNDLES.Count;
        for (int i = 0; i < BundleConfig.PRIMARY_BUNDLES.Count && i < 100; i++)
        {
            // Names listed in bundlesDownloading are skipped; downloadSingleBundle removes a name
            // from that list when its request ends.
            if (!bundlesDownloading.Contains(BundleConfig.PRIMARY_BUNDLES[i].name))
            {
                StartCoroutine(downloadSingleBundle(BundleConfig.PRIMARY_BUNDLES[i].name, BundleConfig.PRIMARY_BUNDLES[i].version, true));
                AssetBundleAnalytics.reportBundleDownloadStarted(BundleConfig.PRIMARY_BUNDLES[i].name);
            }
        }
    }

    void downloadSecondaryBundles()
    {
        countingSecondary = true;
        StaticHelpers.Log("downloadSecondaryBundles");
        foreach (BundleWithVersion bundle in BundleConfig.SECONDARY_BUNDLES)
        {
            if (!bundlesDownloading.Contains(bundle.name))
            {
                StartCoroutine(downloadSingleBundle(bundle.name, bundle.version, false));
                AssetBundleAnalytics.reportBundleDownloadStarted(bundle.name);
            }
        }
    }

    public bool getIfBundleWasDownloaded(string bundleName)
    {
        if (downloadedBundles != null && downloadedBundles.Count > 0)
        {
            int mdlsLen = downloadedBundles.Count;
            for (int i = 0; i < downloadedBundles.Count; i++)
            {
                if (downloadedBundles[i].bundleName == bundleName)
                {
                    return true;
                }
            }

        }
        return false;
    }

    /// <summary>
    /// Builds the URL as bundleUrl + name + bundleSuffix, so FirstBundle becomes
    /// .../2100_3/FirstBundle.assetBundle. The coroutine yields a frame at a time until
    /// Caching.ready, because the cache must be ready before LoadFromCacheOrDownload is called.
    /// </summary>
    public IEnumerator downloadSingleBundle(string name, int version, bool isPrimary)
    {
        string bundleToLoad = this.bundleUrl + name + this.bundleSuffix;
        while (!Caching.ready)
            yield return null;

        WWW bundleDownloader = WWW.LoadFromCacheOrDownload(bundleToLoad, version);
        yield return bundleDownloader;

        StaticHelpers.Log("Loaded bundle: " + name);

        if (this.bundlesDownloading.Contains(name))
        {
            this.bundlesDownloading.Remove(name);
        }

        float timeToDownload = 0f;
        // Elapsed time since the stage start, already shifted past pauses: a stage started at 3.0
        // s, paused from 5.0 s to 7.0 s and finished at 9.0 s gives a start of 5.0 s and a
        // duration of 4.0 s.
        timeToDownload = isPrimary ? Time.realtimeSinceStartup - timeStartedDownloadingPrimary : Time.realtimeSinceStartup - timeStartedDownloadingSecondary;
        if (bundleDownloader.error != null)
        {
            Debug.LogError("WWW download had an error: " + bundleDownloader.error);
            AssetBundleAnalytics.reportBundleDownloadError(name, timeToDownload, bundleDownloader.error);
            // A failed primary bundle ends the loading scene at once. A failed secondary bundle is
            // only logged and reported, and its stage flags stay unset.
            if (isPrimary)
            {
                bundleDownloadingSceneCompleted();
            }
        }
        else
        {
            AssetBundle bundle = bundleDownloader.assetBundle;

            // Avoids a second entry for the same name, which would inflate the Count used by the
            // stage checks below.
            if (!getIfBundleWasDownloaded(name))
            {
                this.downloadedBundles.Add(new BundleContainer(name, bundle));
            }

			// Runs after the bundle is stored, because replaceMaterial looks textures up in
			// downloadedBundles.
			MaterialChangerFromResources.replaceMaterialsInBundle(name);

            AssetBundleAnalytics.reportBundleDownloadFinished(name, timeToDownload);

            // Counts are cumulative: with one primary and two secondary bundles, the primary stage
            // is done at Count 1 and the secondary stage at Count 3.
            if (!primaryDownloaded && downloadedBundles.Count >= BundleConfig.PRIMARY_BUNDLES.Count)
            {
                primaryDownloaded = true;
                countingPrimary = false;
                this.downloadSecondaryBundles();
            }
            else if (primaryDownloaded && !secondaryDownloaded && downloadedBundles.Count >= (BundleConfig.PRIMARY_BUNDLES.Count + BundleConfig.SECONDARY_BUNDLES.Count))
            {
                secondaryDownloaded = true;
                countingSecondary = false;
            }
        }
    }

    /// <summary>
    /// Loops while BrainCloud has not allowed the scene change. It also loops while the time limit
    /// since timeStartedDownloadingBundles is unspent and the primary stage, or after it the
    /// secondary stage, is unfinished. For example, with a 10 s limit, a start at 2.0 s and
    /// permission given, it ends by 12.0 s at the latest. This limit is not shifted for pauses.
    /// </summary>
    public IEnumerator checkIfTimeoutReached()
    {
        while (!this.canLoadNextSceneFromBraincloud || (
            (primaryDownloaded && !secondaryDownloaded && Time.realtimeSinceStartup < timeStartedDownloadingBundles + BundleConfig.maxTimeForDownloadPrimary ) ||
         (!primaryDownloaded && Time.realtimeSinceStartup < timeStartedDownloadingBundles + BundleConfig.maxTimeForDownloadPrimary )) )
        {
            yield return null;
        }
        bundleDownloadingSceneCompleted();
    }

    /// <summary>
    /// Acts only when the loaded level is the one named by SceneManager.backendConnector and has
    /// not already been left.
    /// </summary>
    public void bundleDownloadingSceneCompleted()
    {
        StaticHelpers.Log("<color='yellow'>bundleDownloadingSceneCompleted</color>");
        if (Application.loadedLevelName == SceneManager.backendConnector && !bundleDownloadSceneCompleted)
        {
            bundleDownloadSceneCompleted = true;
            BrainCloudConnect.Instance.actualLoadNextSceneAfterConnector();
        }
    }

    public void LoadScenePossibleFromBraincloud()
    {
        canLoadNextSceneFromBraincloud = true;
    }

    /// <summary>
    /// Pausing records the real time. Resuming shifts each active stage's start time forward by the
    /// paused span.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            timePaused = Time.realtimeSinceStartup;
        }
        else
        {
            if (countingPrimary)
                timeStartedDownloadingPrimary += Time.realtimeSinceStartup - timePaused;
            if (countingSecondary)
                timeStartedDownloadingSecondary += Time.realtimeSinceStartup - timePaused;
        }
    }



}
