/*
 * Runs in-house cross-promotion ads (full-screen interstitials and banners) for the game.
 * loadAdDataNames resolves file names to URLs through BrainCloudFiles, downloads each JSON
 * description, and saveAdInfo parses it into an InHouseAdData record in inHouseAds. processAdData
 * filters each record against the player's purchases, stored click and display counters, play time
 * and version, then finds or downloads its textures into persistentDataPath. Once the graphics are
 * ready, the ad's ID goes into one of two priority-ordered queues. A self-rescheduling
 * checkIfShouldShowAd loop takes the head of each queue, checks scene, timing and UI state, and
 * hands the texture to InfoFeedback; saveAdShown then updates counters and re-queues the ad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using UnityEngine;

public class InHouseAdController : MonoBehaviour
{
	//TEST VARIABLES
	public static bool 	TEST_SCENE 		= true;
	public static string TEST_SCENE_NAME	= "TestInHouseAds";
	
	/// <summary>
	/// Only these scenes get adDisplayPossible set on load, and only these can trigger the
	/// throttled full data recheck in OnLevelWasLoaded.
	/// </summary>
	public List<string> levelNamesWhenRecheckAdData		= new List<string>() {"MainMenu", "CatCustomization", "ChooseLevel"};
	/// <summary>
	/// Seconds between polls of checkIfShouldShowAd while the loop is running.
	/// </summary>
	public float adCheckPeriod							=   1.5f;
	
	/// <summary>
	/// Minimum seconds between full rechecks triggered by scene loads.
	/// </summary>
	public float timeBetweenDataChecks					= 60f;
	/// <summary>
	/// Starting at -999 makes the first listed scene load pass the gap test, since Time.time -
	/// (-999) exceeds 60 right away.
	/// </summary>
	private float lastRecheckTime						= -999f;
	
	public bool    			checkAdOnLevelLoaded	= true;
	/// <summary>
	/// A banner may not appear until this many seconds after the last scene load, checked against
	/// timeLastLevelLoaded.
	/// </summary>
	public float    		showBannerOnLeveloadedDelay	=   5f;
	/// <summary>
	/// Delay before the first ad check after a scene load when checkAdOnLevelLoaded is set.
	/// </summary>
	public float    		showInterstitialOnLeveloadedDelay =  1f;
	
	/// <summary>
	/// Both start far in the future so nothing can show until recheckTimingConditions computes real
	/// times from a queued ad.
	/// </summary>
	public float    		nextBannerDisplayPossibleTime	= 9999999f;
	public float    		nextInterstitialDisplayPossibleTime	= 9999999f;
	/// <summary>
	/// Indexes into inHouseAds for the ad last shown as each kind, -1 until one is shown;
	/// saveAdShown sets them and the click handlers read them.
	/// </summary>
	public int    			currentlyShowingInterstitial	= -1;
	public int    			currentlyShowingBanner			= -1;
	
	/// <summary>
	/// Texture names relative to persistentDataPath, sent with analytics events.
	/// </summary>
	public string    		currentlyShowingInterstitialTexture	= "unknown";
	public string    		currentlyShowingbannerTexture		= "unknown";
	//TEST VARIABLES END

	
	public List<string>		activeInHouseAdsInterstitials	= new List<string>();
	/// <summary>
	/// Queues of ad IDs sorted by ascending priority value, built by addActiveCampaign; only
	/// element 0 of each is ever considered for display.
	/// </summary>
	public List<string>		activeInHouseAdsBanners			= new List<string>();
	
	/// <summary>
	/// Cached singleton, filled lazily by Instance and cleared by disableAllAds.
	/// </summary>
	private static InHouseAdController instance;
	public List<InHouseAdData> inHouseAds;			//CONTAINS ALL DOWNLOADED DATA
	/// <summary>
	/// Holds the record last handled by saveAdInfo.
	/// </summary>
	public InHouseAdData tempAdData;
	
	/// <summary>
	/// A value of -1 means nothing shown yet, so recheckTimingConditions measures from app launch
	/// instead of from the last display.
	/// </summary>
	public float	timeLastAdShownInterstitial;
	public float 	timeLastAdShownBanner;
	/// <summary>
	/// Stamped on every scene load for the banner delay check.
	/// </summary>
	public float	timeLastLevelLoaded;
	
	public int		interstitialShownCountThisLaunch;
	public int		bannerShownCountThisLaunch;
	
	public bool		isDisplayingInterstitial;
	/// <summary>
	/// Set when the interstitial was opened by clicking a banner; it switches which analytics call
	/// reports views and clicks.
	/// </summary>
	public bool 	isDisplayingInterstitialFromBanner;
	public bool 	isDisplayingBanner;
	
	public bool 	adDisplayPossible;			//CAN DISPLAY ADS IN THE SCENE
	
	/// <summary>
	/// Start of the 12-second real-time wait in loadAdDataFiles.
	/// </summary>
	private float	adDataTryDownloadTime;

	/// <summary>
	/// Finds an existing controller or creates one on a new GameObject, and marks it
	/// DontDestroyOnLoad so its queues and OnLevelWasLoaded survive scene changes.
	/// </summary>
	public static InHouseAdController Instance
	{
		get
		{
			if (instance == null) 
			{
                instance = FindObjectOfType<InHouseAdController>();

                if (instance == null) 
				{
                    instance = new GameObject("InHouseAdController").AddComponent<InHouseAdController>();
				}
				
                if (instance != null)
				{
                    DontDestroyOnLoad(instance.gameObject);
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// Cancels every pending Invoke on this component, runs one check at once, and then starts the
	/// polling loop. The last-shown times are reset to -1 after that first check, so the next
	/// recheckTimingConditions run uses the ads' timeFromAppLaunch values.
	/// </summary>
	public void StartInHouseAds()
	{
		CancelInvoke();
		
		checkIfShouldShowAd();
		timeLastAdShownInterstitial = -1;
		timeLastAdShownBanner = -1;
		
		Invoke("checkIfShouldShowAd", adCheckPeriod);
	}
	
	/// <summary>
	/// Polling loop body, and the only place ads are chosen. The interstitial is tried first; if
	/// one shows, isDisplayingInterstitial blocks the banner branch in the same pass.
	/// </summary>
	public void checkIfShouldShowAd()
	{
		// Cancelling first leaves only the one Invoke scheduled below, even when several sources
		// (scene load, resume, start) have queued a call.
		CancelInvoke("checkIfShouldShowAd");
		
		// Returning before rescheduling stops the loop while offline; it only restarts when
		// something calls this method again, such as a scene load, a resume or StartInHouseAds.
		if(!ConnectionChecker.isConnectedToInternet())
			return;
		
		// Rescheduling before the adDisplayPossible gate keeps the loop polling in scenes where
		// display is switched off.
		Invoke("checkIfShouldShowAd", adCheckPeriod);
		
		if(!adDisplayPossible)
			return;
		
		//INTERSTITIAL CHECK
		if(!isDisplayingInterstitial && activeInHouseAdsInterstitials.Count > 0)
		{
			// Only the queue head is considered; lower entries wait until the head is removed or
			// moved back.
			InHouseAdData tempData = inHouseAds[getAdDataIndexFromId(activeInHouseAdsInterstitials[0])];
			
			if(tempData.processedData.isActive && tempData.processedData.isInterstitialActive)
			{
				// The scene matches if it is listed for this ad, if it is the test scene, if the
				// list has "ALL", or if the list contains the current special event name.
				if(tempData.serverData.scenesInterstitialAvailable.Contains(Application.loadedLevelName) 
				   || (Application.loadedLevelName == TEST_SCENE_NAME && TEST_SCENE)
				   || tempData.serverData.scenesInterstitialAvailable.Contains("ALL")
				   || tempData.serverData.scenesInterstitialAvailable.Contains(InHouseAdDisplaySettings.Instance.CurrentSpecialEvent))
				{
					// Besides the timing gate, InfoFeedback must exist, have its GUI loaded and
					// show no special offer.
					if(Time.time >= nextInterstitialDisplayPossibleTime && InfoFeedback.Instance != null && InfoFeedback.Instance.checkIfFeedbackGuiLoaded() && !InfoFeedback.Instance.isSpecialOfferVisible())
					{
						showInHouseAdInterstital(tempData, false);
					}
				}
			}
		}
		
		//BANNER CHECK
		if(!isDisplayingInterstitial && !isDisplayingBanner && activeInHouseAdsBanners.Count > 0)
		{
			InHouseAdData tempData = inHouseAds[getAdDataIndexFromId(activeInHouseAdsBanners[0])];
			
			if(tempData.processedData.isActive && tempData.processedData.isBannerActive)
			{
				if(tempData.serverData.scenesBannerAvailable.Contains(Application.loadedLevelName) 
				   || (Application.loadedLevelName == TEST_SCENE_NAME && TEST_SCENE)
				   || tempData.serverData.scenesBannerAvailable.Contains("ALL")
				   || tempData.serverData.scenesBannerAvailable.Contains(InHouseAdDisplaySettings.Instance.CurrentSpecialEvent))
				{
					// Banners also wait for showBannerOnLeveloadedDelay after a scene load: with a
					// load at 20 s and a delay of 5, nothing shows before 25 s.
					if(Time.time >= nextBannerDisplayPossibleTime && Time.time > timeLastLevelLoaded + showBannerOnLeveloadedDelay && InfoFeedback.Instance != null && InfoFeedback.Instance.checkIfFeedbackGuiLoaded() && !InfoFeedback.Instance.isSpecialOfferVisible())
					{
						showInHouseAdBanner(tempData, false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Rotates through the ad's banner textures. The stored last index plus one, modulo the path
	/// count, picks the next one: with 3 paths and last index 2 it wraps to 0. Display is skipped
	/// when offline, or when a forced character upgrade is pending in the customization or level
	/// choice scenes.
	/// </summary>
	void showInHouseAdBanner(InHouseAdData adData, bool clickedFromBanner)
	{
		if(!ConnectionChecker.isConnectedToInternet() 
		   || (PrefsKeys.getForceingCharacterUpgrade() && 
			(Application.loadedLevelName == SceneManager.catCustomization 
			 || Application.loadedLevelName == SceneManager.chooseLevel)))
		{
			return;
		}
		
		int showIndex = PrefsKeysInHouseAds.getLastShownIndex(adData.serverData.ID, false);
		
		showIndex ++;
		showIndex = showIndex % adData.processedData.textureBannerActivePaths.Count;
		
		string path = getTexturePath(adData.processedData.textureBannerActivePaths, showIndex);
		currentlyShowingbannerTexture = getTextureNameFromPath(path);
		Texture2D textureToShow = LoadImage(path);
		
		// LoadImage returns null for a missing file, and then nothing is shown, counted or
		// recorded.
		if(textureToShow != null)
		{
			actualShowBanner(textureToShow);
			
			saveAdShown(false, adData, showIndex, currentlyShowingbannerTexture);
		}
	}
	
	/// <summary>
	/// Strips the persistentDataPath prefix, turning a full path back into the file name used for
	/// analytics.
	/// </summary>
	string getTextureNameFromPath(string path)
	{
		path = path.Replace(Application.persistentDataPath+"/", string.Empty);
		
		return path;
	}
	
	/// <summary>
	/// Same rotation as the banner version, but over interstitial textures and their own stored
	/// index. clickedFromBanner is passed through so analytics can tell the two sources apart.
	/// </summary>
	void showInHouseAdInterstital(InHouseAdData adData, bool clickedFromBanner)
	{
		if(!ConnectionChecker.isConnectedToInternet() 
		   || (PrefsKeys.getForceingCharacterUpgrade() && 
			(Application.loadedLevelName == SceneManager.catCustomization 
			 || Application.loadedLevelName == SceneManager.chooseLevel)))
		{
			return;
		}
		
		int showIndex = PrefsKeysInHouseAds.getLastShownIndex(adData.serverData.ID, true);
		
		showIndex ++;
		showIndex = showIndex % adData.processedData.textureInterstitialActivePaths.Count;
		
		
		string path = getTexturePath(adData.processedData.textureInterstitialActivePaths, showIndex);
		currentlyShowingInterstitialTexture = getTextureNameFromPath(path);
		
		Texture2D textureToShow = LoadImage(path);
		
		if(textureToShow != null)
		{
			actualShowInterstitial(textureToShow);
			
			saveAdShown(true, adData, showIndex, currentlyShowingInterstitialTexture, clickedFromBanner);
			
			// A shown interstitial replaces any visible banner; closing the banner also stamps its
			// close time.
			if(isDisplayingBanner)
				closeBanner();
		}
	}
	
	/// <summary>
	/// Opens the ad's targetUrlAndroid, counts the click, reports it, and then drops the ad and
	/// rebuilds both queues. The bounds check uses the index that saveAdShown stored.
	/// </summary>
	public void interstitialClicked()
	{
		if(currentlyShowingInterstitial >= 0 && currentlyShowingInterstitial <= inHouseAds.Count)
		{
			string targetUrl = string.Empty;
			
			targetUrl = inHouseAds[currentlyShowingInterstitial].serverData.targetUrlAndroid;
			
			Application.OpenURL(targetUrl);
			
			PrefsKeysInHouseAds.addAdClickedCnt(inHouseAds[currentlyShowingInterstitial].serverData.ID, true);
			
			// The click limit is reached with a count at or above maxClickedCountInterstitial; a
			// limit of -1 (saveAdInfo's form for values below 1) never matches. With a limit of 1,
			// the first click records this ad's priority for its target game.
			if(PrefsKeysInHouseAds.getAdClickedCnt(inHouseAds[currentlyShowingInterstitial].serverData.ID, true) 
			   >= inHouseAds[currentlyShowingInterstitial].serverData.maxClickedCountInterstitial 
			   && inHouseAds[currentlyShowingInterstitial].serverData.maxClickedCountInterstitial >= 0)
			{
				PrefsKeysInHouseAds.setHighestPriorityClickedIfPossible(inHouseAds[currentlyShowingInterstitial].serverData.targetGameName, inHouseAds[currentlyShowingInterstitial].serverData.priority);
			}
			
			if(isDisplayingInterstitialFromBanner)
			{
				AnalyticsController.reportInHouseAdBanner(
					inHouseAds[currentlyShowingInterstitial].serverData.ID, 
					inHouseAds[currentlyShowingInterstitial].serverData.targetGameName, 
					true,		//CLICK
					true,		//INTERSTITIAL
					currentlyShowingInterstitialTexture,
					(InHouseAdDisplaySettings.Instance.CurrentSpecialEvent==string.Empty)?"NONE":InHouseAdDisplaySettings.Instance.CurrentSpecialEvent);
			}
			else
			{
				AnalyticsController.reportInHouseAdInterstitial(
					inHouseAds[currentlyShowingInterstitial].serverData.ID, 
					inHouseAds[currentlyShowingInterstitial].serverData.targetGameName,
					true,		//CLICK
					currentlyShowingInterstitialTexture,
					(InHouseAdDisplaySettings.Instance.CurrentSpecialEvent==string.Empty)?"NONE":InHouseAdDisplaySettings.Instance.CurrentSpecialEvent);
			}
				
			
			// The ad is dropped first, and then recheckAllData reprocesses every ad against the
			// updated click counters and priority records.
			desactivateAd(inHouseAds[currentlyShowingInterstitial].serverData.ID);

			recheckAllData();

		}
	}
	
	/// <summary>
	/// Empties both queues and reprocesses every ad. Ads come back into the queues through
	/// processAdData and the graphics readiness checks, whether their files are already on disk or
	/// arrive later by download. The stamped time throttles rechecks from OnLevelWasLoaded.
	/// </summary>
	public void recheckAllData()
	{
		lastRecheckTime = Time.time;
		
		if(activeInHouseAdsBanners != null)
		{
			activeInHouseAdsBanners.RemoveRange(0, activeInHouseAdsBanners.Count);
		}
		
		if(activeInHouseAdsInterstitials != null)
		{
			activeInHouseAdsInterstitials.RemoveRange(0, activeInHouseAdsInterstitials.Count);
		}
		
		if(inHouseAds == null || inHouseAds.Count < 1)
			return;
		
		for(int i=0;i<inHouseAds.Count;i++)
		{
			processAdData(i);
		}
	}
	
	/// <summary>
	/// Called when the interstitial is closed. Stamping the close time makes the
	/// timeBetweenDisplays gap count from the close rather than from the open.
	/// </summary>
	public void interstitialClosed()
	{
		isDisplayingInterstitial = false;
		isDisplayingInterstitialFromBanner = false;
		
		timeLastAdShownInterstitial = Time.time;
		
		recheckTimingConditions();
	}

	/// <summary>
	/// Closes the banner first (which stamps its close time), counts the banner click and reports
	/// it. It then opens the same ad's interstitial flagged as coming from the banner, so that
	/// interstitial's view and click go to the banner analytics report.
	/// </summary>
	public void bannerClicked()
	{
		closeBanner();
		
		if(currentlyShowingBanner >= 0 && currentlyShowingBanner <= inHouseAds.Count)
		{
			PrefsKeysInHouseAds.addAdClickedCnt(inHouseAds[currentlyShowingBanner].serverData.ID, false);
			
			AnalyticsController.reportInHouseAdBanner(
				inHouseAds[currentlyShowingBanner].serverData.ID, 
				inHouseAds[currentlyShowingBanner].serverData.targetGameName, 
				true,		//CLICK
				false,		//INTERSTITIAL
				currentlyShowingbannerTexture,
				(InHouseAdDisplaySettings.Instance.CurrentSpecialEvent==string.Empty)?"NONE":InHouseAdDisplaySettings.Instance.CurrentSpecialEvent);
			
			showInHouseAdInterstital(inHouseAds[currentlyShowingBanner], true);
		}
	}
	
	/// <summary>
	/// Does nothing when no banner is showing, so it is harmless to call from several paths.
	/// </summary>
	public void closeBanner()
	{
		if(!isDisplayingBanner)
			return;
		
		isDisplayingBanner = false;
		
		if(InfoFeedback.Instance != null && InfoFeedback.Instance.checkIfFeedbackGuiLoaded())
			InfoFeedback.Instance.hideInHouseAd_Banner();
		
		timeLastAdShownBanner = Time.time;
		
		recheckTimingConditions();
	}
	
	/// <summary>
	/// Runs after a texture is actually shown. It persists the rotation index and display count,
	/// sets the display flags, reports the view, then takes the ad out of both queues and
	/// reprocesses it. While reprocessing, checkIfAllGraphicsReady appends the just-shown ad to the
	/// end of its queue when allowMixing is set; otherwise the ad goes back to its priority slot.
	/// </summary>
	void saveAdShown(bool isInterstitial, InHouseAdData adData, int shownIndex, string texname, bool isInterstitialFromBanner = false)
	{
		PrefsKeysInHouseAds.setLastShownIndex(adData.serverData.ID, shownIndex, isInterstitial);
		
		PrefsKeysInHouseAds.addAdDisplayedCnt(adData.serverData.ID, isInterstitial);
		
		if(isInterstitial)
		{
			timeLastAdShownInterstitial = Time.time;
			
			// When the server sets saveTimeAsInterstitial, the display is also reported to
			// AdvancedAds.Instance.SaveAdShown(false).
			if(adData.serverData.saveTimeAsInterstitial)
				AdvancedAds.Instance.SaveAdShown(false);
			
			isDisplayingInterstitialFromBanner = isInterstitialFromBanner;
			isDisplayingInterstitial = true;
			
			if(isDisplayingInterstitialFromBanner)
			{
				AnalyticsController.reportInHouseAdBanner(
					adData.serverData.ID, 
					adData.serverData.targetGameName, 
					false,		//CLICK
					true,		//INTERSTITIAL
					texname,
					(InHouseAdDisplaySettings.Instance.CurrentSpecialEvent==string.Empty)?"NONE":InHouseAdDisplaySettings.Instance.CurrentSpecialEvent);
			}
			else
			{
				AnalyticsController.reportInHouseAdInterstitial(
					adData.serverData.ID, 
					adData.serverData.targetGameName, 
					false,		//CLICK
					texname,
					(InHouseAdDisplaySettings.Instance.CurrentSpecialEvent==string.Empty)?"NONE":InHouseAdDisplaySettings.Instance.CurrentSpecialEvent);
			}
			
			currentlyShowingInterstitial = getAdDataIndexFromId(adData.serverData.ID);
		}
		else
		{
			timeLastAdShownBanner = Time.time;
			
			isDisplayingBanner = true;
			
			currentlyShowingBanner = getAdDataIndexFromId(adData.serverData.ID);
			
			AnalyticsController.reportInHouseAdBanner(
				adData.serverData.ID, 
				adData.serverData.targetGameName, 
				false,		//CLICK
				false,		//INTERSTITIAL
				texname,
				(InHouseAdDisplaySettings.Instance.CurrentSpecialEvent==string.Empty)?"NONE":InHouseAdDisplaySettings.Instance.CurrentSpecialEvent);
		}
		
		// addActiveCampaign skips IDs already queued, so the ID must be removed here for
		// reprocessing to re-insert it at the right place.
		activeInHouseAdsInterstitials.Remove(adData.serverData.ID);
		activeInHouseAdsBanners.Remove(adData.serverData.ID);
		
		// When currentlyShowingInterstitial is still -1, processAdData returns at its bounds
		// check.
		processAdData(currentlyShowingInterstitial);
		if(!isInterstitial)
		{
			processAdData(currentlyShowingBanner);
		}
		
		// Recomputes the next allowed times from the new last-shown stamp and the new queue heads.
		recheckTimingConditions();
	}
	
	void actualShowInterstitial(Texture2D textureToShow)
	{
		InfoFeedback.Instance.showInHouseAd_Interstitial(textureToShow);
	}
	
	void actualShowBanner(Texture2D textureToShow)
	{
		string levelName = Application.loadedLevelName;
		
		//NOT USED CURRENTLY
		RectTransform.Edge rectEdge = InHouseAdDisplaySettings.Instance.getBannerAnchorForSceneOrOverrideWithEvent(levelName);
		
		// The banner is shown through InfoFeedback, which the caller's checks require to be
		// loaded.
		InfoFeedback.Instance.showInHouseAd_Banner(textureToShow);
	}
	
	//===================================================================================================================================
	//================================================   HELPING 	=====================================================================

	string getTexturePath(List<string> paths, int showIndex)
	{
		// A null or empty list yields the placeholder "error" instead of throwing; showIndex is
		// expected to be already in range.
		if(paths == null || paths.Count < 1)
			return "error";
		
		return paths[showIndex];
	}
	
	/// <summary>
	/// Starts one download coroutine per URL. They run concurrently, so the order they finish in
	/// decides the order new ads are appended to inHouseAds.
	/// </summary>
	void loadAdData(List<string> adDataUrls)
	{
		for(int i=0;i<adDataUrls.Count;i++)
		{
			AnalyticsController.reportInHouseAdLoadAdDataAttempt(getFilenameFromUrl(adDataUrls[i]));
			StartCoroutine(downloadAdInfo(adDataUrls[i]));
		}
	}
	
	/// <summary>
	/// Entry point for loading ad data. Empty or null input is ignored; the stamped real time
	/// starts the 12-second wait for the file list.
	/// </summary>
	public void loadAdDataNames(List<string> adDataNames)
	{
		if(adDataNames == null || adDataNames.Count < 1)
			return;
		
		adDataTryDownloadTime = Time.realtimeSinceStartup;
		
		StartCoroutine(loadAdDataFiles(adDataNames));
	}
	
	/// <summary>
	/// Waits each frame until the file list is downloaded or 12 real seconds pass. If the list
	/// never arrives, the load is dropped without retry. Names that resolve to a null or empty URL
	/// are skipped.
	/// </summary>
	IEnumerator loadAdDataFiles(List<string> adDataNames)
	{
		while(!BrainCloudFiles.Instance.filesDownloaded && Time.realtimeSinceStartup < adDataTryDownloadTime + 12f)
		{
			yield return null;
		}
		
		if(BrainCloudFiles.Instance.filesDownloaded)
		{
			List<string> adDataUrls = new List<string>();
			
			for(int i=0;i<adDataNames.Count;i++)
			{
				string fileUrl = BrainCloudFiles.Instance.getFileUrlFromName(adDataNames[i]);
				
				if(fileUrl != string.Empty && fileUrl != null)
				{
					adDataUrls.Add(fileUrl);
				}
			}
			
			loadAdData(adDataUrls);
		}
	}
	
	/// <summary>
	/// Polls the request every frame until it is done. On success the JSON is merged through
	/// saveAdInfo and success is reported even if parsing produced nothing; on error only the
	/// failure is reported.
	/// </summary>
	IEnumerator downloadAdInfo(string url)
	{
		WWW www = new WWW (url);

		while (!www.isDone) {
			yield return null;
		}

		if (www.error == null) 
		{
			JsonData jsonData = JsonMapper.ToObject(www.text);
			
			if(jsonData != null)
				saveAdInfo(jsonData);
			
			AnalyticsController.reportInHouseAdLoadAdDataSuccess(url);
		}
		else
		{
			AnalyticsController.reportInHouseAdLoadAdDataFailure(url);
		}
	}
	
	/// <summary>
	/// Returns the text after the last '/': "a/b/c.json" gives "c.json". Split always returns at
	/// least one element, so the branch is always taken.
	/// </summary>
	string getFilenameFromUrl(string url)
	{
		string[] urlSplit = url.Split('/');
		
		if(urlSplit.Length > 0)
		{
			url = urlSplit[urlSplit.Length-1];
		}
		
		return url;
	}
	
	/// <summary>
	/// Linear search by ID, returning the live record or null.
	/// </summary>
	InHouseAdData getAdDataFromId(string id)
	{
		if(inHouseAds == null || inHouseAds.Count < 1)
			return null;
		
		for(int i=0;i<inHouseAds.Count;i++)
		{
			if(inHouseAds[i].serverData.ID == id)
				return inHouseAds[i];
		}
		
		return null;
	}
	
	/// <summary>
	/// Linear search by ID, returning its position or -1 when missing or when the list is empty.
	/// </summary>
	int getAdDataIndexFromId(string id)
	{
		if(inHouseAds == null || inHouseAds.Count < 1)
			return -1;
		
		for(int i=0;i<inHouseAds.Count;i++)
		{
			if(inHouseAds[i].serverData.ID == id)
				return i;
		}
		
		return -1;
	}

	/// <summary>
	/// Reads the keys in a fixed order and returns at the first missing one. For a known ID this
	/// mutates the live record in place, so a partial update leaves earlier fields changed. Numbers
	/// go through int.Parse and float.Parse, which throw on malformed text; flags are true only for
	/// the integer 1.
	/// </summary>
	void saveAdInfo(JsonData jsonData)
	{
		IDictionary jsonDict = BrainCloudJsonHelper.getDictionaryFromJsonData(jsonData);
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "ID"))
			return;
		
		string adId = jsonData["ID"].ToString();
		int adIndex = getAdDataIndexFromId(adId);
		
		InHouseAdData tempAdData = getAdDataFromId(adId);

		// A new record gets fresh server and processed parts; it is only added to inHouseAds
		// further down.
		if(tempAdData == null)
		{
			tempAdData = new InHouseAdData();
			tempAdData.serverData 	= new InHouseAdData.InHouseAdServerData();
			tempAdData.processedData= new InHouseAdData.InHouseAdProcessedData();
		}

		this.tempAdData = tempAdData;
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "targetGameName"))
			return;
		tempAdData.serverData.targetGameName = jsonData["targetGameName"].ToString();
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "ID"))
			return;
		tempAdData.serverData.ID = jsonData["ID"].ToString();
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "priority"))
			return;
		tempAdData.serverData.priority = int.Parse(jsonData["priority"].ToString());
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "allowMixingInterstitialWithLowerPriority"))
			return;
		tempAdData.serverData.allowMixingInterstitialWithLowerPriority = (int.Parse(jsonData["allowMixingInterstitialWithLowerPriority"].ToString()) == 1);
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "allowMixingBannerWithLowerPriority"))
			return;
		tempAdData.serverData.allowMixingBannerWithLowerPriority = (int.Parse(jsonData["allowMixingBannerWithLowerPriority"].ToString()) == 1);
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "texturesBaseUrl"))
			return;
		tempAdData.serverData.texturesBaseUrl = jsonData["texturesBaseUrl"].ToString();
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "textureInterstitialNames"))
			return;
		tempAdData.serverData.textureInterstitialNames = separateListOfStringsWithComma(jsonData["textureInterstitialNames"].ToString());
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "textureBannerNames"))
			return;
		tempAdData.serverData.textureBannerNames = separateListOfStringsWithComma(jsonData["textureBannerNames"].ToString());
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "scenesInterstitialAvailable"))
			return;
		tempAdData.serverData.scenesInterstitialAvailable = separateListOfStringsWithComma(jsonData["scenesInterstitialAvailable"].ToString());
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "scenesBannerAvailable"))
			return;
		tempAdData.serverData.scenesBannerAvailable = separateListOfStringsWithComma(jsonData["scenesBannerAvailable"].ToString());
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "showFreeUsers"))
			return;
		tempAdData.serverData.showFreeUsers = (int.Parse(jsonData["showFreeUsers"].ToString()) == 1);
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "showPaidUsers"))
			return;
		tempAdData.serverData.showPaidUsers = (int.Parse(jsonData["showPaidUsers"].ToString()) == 1);
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "targetUrlIOS"))
			return;
		tempAdData.serverData.targetUrlIOS = jsonData["targetUrlIOS"].ToString();
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "targetUrlAndroid"))
			return;
		tempAdData.serverData.targetUrlAndroid = jsonData["targetUrlAndroid"].ToString();
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "timeFromAppLaunch"))
			return;
		tempAdData.serverData.timeFromAppLaunch = float.Parse(jsonData["timeFromAppLaunch"].ToString());
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "timeBetweenDisplays"))
			return;
		tempAdData.serverData.timeBetweenDisplays = float.Parse(jsonData["timeBetweenDisplays"].ToString());
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "timeFromAppLaunchBanner"))
			return;
		tempAdData.serverData.timeFromAppLaunchBanner = float.Parse(jsonData["timeFromAppLaunchBanner"].ToString());
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "timeBetweenDisplaysBanner"))
			return;
		tempAdData.serverData.timeBetweenDisplaysBanner = float.Parse(jsonData["timeBetweenDisplaysBanner"].ToString());
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "saveTimeAsInterstitial"))
			return;
		tempAdData.serverData.saveTimeAsInterstitial = (int.Parse(jsonData["saveTimeAsInterstitial"].ToString()) == 1);
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "timeFromInterstitial"))
			return;
		tempAdData.serverData.timeFromInterstitial = float.Parse(jsonData["timeFromInterstitial"].ToString());
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "maxDisplayCountInterstitial"))
			return;
		tempAdData.serverData.maxDisplayCountInterstitial = int.Parse(jsonData["maxDisplayCountInterstitial"].ToString());
		
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "maxDisplayCountBanner"))
			return;
		tempAdData.serverData.maxDisplayCountBanner = int.Parse(jsonData["maxDisplayCountBanner"].ToString());
		
		
		//CLICK COUNTS
		if(!BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "maxClickedCountBanner"))
			return;
		tempAdData.serverData.maxClickedCountBanner = int.Parse(jsonData["maxClickedCountBanner"].ToString());
		
		// This key is optional. When absent it defaults to 1; values below 1 become -1, which the
		// click checks treat as unlimited.
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "maxClickedCountInterstitial"))
		{
			tempAdData.serverData.maxClickedCountInterstitial = int.Parse(jsonData["maxClickedCountInterstitial"].ToString());
			if(tempAdData.serverData.maxClickedCountInterstitial < 1)
				tempAdData.serverData.maxClickedCountInterstitial = -1;
		}
		else
			tempAdData.serverData.maxClickedCountInterstitial = 1;
		
		
		// A record is stored only when "conditions" is present, so a new ad without it is never
		// added. A known ad still keeps the in-place field updates made above.
		if(BrainCloudJsonHelper.tDictionaryContainsKey(jsonDict, "conditions"))
		{
			tempAdData.serverData.conditions = getConditionsFromConditionsList(jsonData["conditions"]);
			
			if(inHouseAds != null && adIndex >= 0 && inHouseAds.Count >= adIndex+1)
			{
				inHouseAds[adIndex].serverData = tempAdData.serverData;
			}
			else
			{
				if(inHouseAds == null)
					inHouseAds = new List<InHouseAdData>();
				
				inHouseAds.Add(tempAdData);
			}
		}
		
		// Processes the stored ad; if it was never stored, the lookup gives -1 and processAdData
		// returns at once.
		processAdData(getAdDataIndexFromId(tempAdData.serverData.ID));
	}
	
	/// <summary>
	/// Rebuilds an ad's active flags and, if it survives every gate, queues its graphics. The gates
	/// run in this order: audience (free or paying), the ads-enabled setting, the stored priority
	/// for this ID, gameplay time and version conditions, time since the last purchase, click
	/// limits, the target game's stored priority, and display limits. Any failed whole-ad gate
	/// calls desactivateAd.
	/// </summary>
	void processAdData(int dataIndex)
	{
		if(inHouseAds == null || dataIndex < 0 || dataIndex >= inHouseAds.Count)
			return;
		
		InHouseAdData tempAdData = inHouseAds[dataIndex];
		
		tempAdData.processedData.isActive = false;
		tempAdData.processedData.isBannerActive = true;
		tempAdData.processedData.isInterstitialActive = true;
		
		//CHECK IF AD IS ACTIVE
		if((tempAdData.serverData.showFreeUsers && PrefsKeysMain.getInapsBought() == 0)
		   || (tempAdData.serverData.showPaidUsers && PrefsKeysMain.getInapsBought() > 0))
		{
			//CHECK IF ADVANCED ADS NOT DISABLED, BUT CAN SHOW FOR PAYING USERS IF THE FLAG
			if(PrefsKeysMain.getAdsEnabled() || !PrefsKeysMain.getAdsEnabled() && tempAdData.serverData.showPaidUsers)
			{
				//CHECK IF CAN SHOW BECAUSE WE DONT HAVE HIGHER PRIORITY AD CLICKED
				int highestPriorityClicked = PrefsKeysInHouseAds.getHighestPriorityClicked(tempAdData.serverData.ID);
				
				// Continues only when the value stored for this ad's ID is greater than the ad's
				// own priority.
				if(highestPriorityClicked > tempAdData.serverData.priority)
				{
					//CHECK CONDITIONS
					if(tempAdData.serverData.conditions.minTimeGameplay > 0 
					   && tempAdData.serverData.conditions.minTimeGameplay > PrefsKeysMain.getTotalTimePlayed())
					{
						desactivateAd(tempAdData.serverData.ID);
					}
					else if(tempAdData.serverData.conditions.maxTimeGameplay > 0 
					   && tempAdData.serverData.conditions.maxTimeGameplay <= PrefsKeysMain.getTotalTimePlayed())
					{
						desactivateAd(tempAdData.serverData.ID);
					}
					else if(tempAdData.serverData.conditions.minVersion != 0 
					   && tempAdData.serverData.conditions.minVersion > PrefsKeysMain.getCurrentVersion() 
					   || tempAdData.serverData.conditions.maxVersion != 0 
					   && tempAdData.serverData.conditions.maxVersion < PrefsKeysMain.getCurrentVersion())
					{
						desactivateAd(tempAdData.serverData.ID);
					}
					else 
					{
						//CHECK INAPP TIMINGS
						if(PrefsKeysMain.getInapsBought() > 0)
						{
							// Purchase timing is measured in gameplay time, not wall time. With
							// 5000 played and the last purchase at 4000 the difference is 1000, so
							// a minimum of 1800 deactivates the ad.
							float gameplayDifference = PrefsKeysMain.getTotalTimePlayed() - PrefsKeysMain.getLastInappGameplayTime();
							
							if(tempAdData.serverData.conditions.minTimeSinceLastInapp > 0 
							   && tempAdData.serverData.conditions.minTimeSinceLastInapp > gameplayDifference)
							{
								desactivateAd(tempAdData.serverData.ID);
								return;
							}
							else if(tempAdData.serverData.conditions.maxTimeSinceLastInapp > 0 
							   && tempAdData.serverData.conditions.maxTimeSinceLastInapp <= gameplayDifference)
							{
								desactivateAd(tempAdData.serverData.ID);
								return;
							}
						}
						
						//CHECK CLICK COUNTS
						if(PrefsKeysInHouseAds.getAdClickedCnt(tempAdData.serverData.ID, true) >= tempAdData.serverData.maxClickedCountInterstitial 
						   && tempAdData.serverData.maxClickedCountInterstitial > 0)
						{
							desactivateAd(tempAdData.serverData.ID);
						}
						else if(PrefsKeysInHouseAds.getHighestPriorityClicked(tempAdData.serverData.targetGameName) <= tempAdData.serverData.priority)
						{
							desactivateAd(tempAdData.serverData.ID);
						}
						else
						{
							
							// Exceeding the banner click limit disables only the banner side, and
							// -1 means no limit.
							if(PrefsKeysInHouseAds.getAdClickedCnt(tempAdData.serverData.ID, false) > tempAdData.serverData.maxClickedCountBanner 
							   && tempAdData.serverData.maxClickedCountBanner > -1)
							{
								tempAdData.processedData.isBannerActive = false;
							}
							
							if(PrefsKeysInHouseAds.getAdClickedCnt(tempAdData.serverData.ID, true) > tempAdData.serverData.maxClickedCountInterstitial 
							   && tempAdData.serverData.maxClickedCountInterstitial > -1)
							{
								tempAdData.processedData.isBannerActive = false;
							}
							
							//CHECK DISPLAY COUNTS
							if(tempAdData.serverData.maxDisplayCountBanner < PrefsKeysInHouseAds.getAdDisplayedCnt(tempAdData.serverData.ID, false) 
							   && tempAdData.serverData.maxDisplayCountBanner > -1 || tempAdData.serverData.textureBannerNames.Count < 1)
							{
								tempAdData.processedData.isBannerActive = false;
							}
							
							
							//IF INTERSTITIAL LINKS ARE NOT AVAILABLE
							if(tempAdData.serverData.textureInterstitialNames.Count < 1)
							{
								desactivateAd(tempAdData.serverData.ID);
								
							}
							else
							{
								//CONTINUE CHECKS
								if(tempAdData.serverData.maxDisplayCountInterstitial <= PrefsKeysInHouseAds.getAdDisplayedCnt(tempAdData.serverData.ID, true)
								   && tempAdData.serverData.maxDisplayCountInterstitial > -1)
								{
									tempAdData.processedData.isInterstitialActive = false;
								}
								
								//CHECK AVAILABLE SCENES
								if(tempAdData.serverData.scenesInterstitialAvailable.Count < 1)
									tempAdData.processedData.isInterstitialActive = false;
								if(tempAdData.serverData.scenesBannerAvailable.Count < 1)
									tempAdData.processedData.isBannerActive = false;
								
								//PREPARE GRAPHICS LISTS
								if(tempAdData.processedData.isBannerActive)
								{
									if(tempAdData.serverData.textureBannerNames != null)
									{
										for(int i=0;i<tempAdData.serverData.textureBannerNames.Count;i++)
										{
											tempAdData.processedData.texturesBannerNamesToDownload.Add(tempAdData.serverData.textureBannerNames[i]);
										}
									}
								}

								tempAdData.processedData.textureInterstitialNamesToDownload = new List<string>();
								if(tempAdData.serverData.textureInterstitialNames != null)
								{
									for(int i=0;i<tempAdData.serverData.textureInterstitialNames.Count;i++)
									{
										tempAdData.processedData.textureInterstitialNamesToDownload.Add(tempAdData.serverData.textureInterstitialNames[i]);
									}
								}
								
								inHouseAds[dataIndex] = tempAdData;
								// Locating graphics is what eventually queues the ad, through
								// saveTextureAsReady and checkIfAllGraphicsReady.
								locateOrDownloadGraphics(dataIndex);
							}
						}
					}
				}
				else
				{
					desactivateAd(tempAdData.serverData.ID);
				}
			}
			else
			{
				desactivateAd(tempAdData.serverData.ID);
			}
		}
		else
		{
			desactivateAd(tempAdData.serverData.ID);
		}
	}
	
	/// <summary>
	/// Names are copied first because saveTextureAsReady removes entries from the lists being
	/// walked, and changing a List during foreach throws. Files already on disk are marked ready at
	/// once; others are downloaded, or marked as errors when no URL exists.
	/// </summary>
	void locateOrDownloadGraphics(int dataIndex)
	{
		List<string> tempList = new List<string>();
		
		foreach(string pName in inHouseAds[dataIndex].processedData.textureInterstitialNamesToDownload)
		{
			tempList.Add(pName);
		}
			
		foreach(string pName in tempList)
		{
			if(checkIfPictureExists(pName))
			{
				saveTextureAsReady(dataIndex, true, pName);
			}
			else
			{
				AnalyticsController.reportInHouseAdLoadGraphicsAttempt(inHouseAds[dataIndex].serverData.ID, pName);
				downloadImgIfExists(pName, dataIndex, true);
			}
		}
		
		tempList.RemoveRange(0, tempList.Count);
		
		foreach(string pName in inHouseAds[dataIndex].processedData.texturesBannerNamesToDownload)
		{
			tempList.Add(pName);
		}
		
		foreach(string pName in tempList)
		{
			if(checkIfPictureExists(pName))
			{
				saveTextureAsReady(dataIndex, false, pName);
			}
			else
			{
				AnalyticsController.reportInHouseAdLoadGraphicsAttempt(inHouseAds[dataIndex].serverData.ID, pName);
				downloadImgIfExists(pName, dataIndex, false);
			}
		}
	}
	
	/// <summary>
	/// Moves a name from the pending list to the active paths without duplicates, then re-evaluates
	/// readiness. This can happen synchronously inside locateOrDownloadGraphics or later from a
	/// download.
	/// </summary>
	void saveTextureAsReady(int dataIndex, bool isInterstitial, string pictureName)
	{
		string path = Application.persistentDataPath+"/"+pictureName;
		
		if(isInterstitial)
		{
			if(inHouseAds[dataIndex].processedData.textureInterstitialNamesToDownload.Contains(pictureName))
				inHouseAds[dataIndex].processedData.textureInterstitialNamesToDownload.Remove(pictureName);
			
			if(!inHouseAds[dataIndex].processedData.textureInterstitialActivePaths.Contains(path))
				inHouseAds[dataIndex].processedData.textureInterstitialActivePaths.Add(path);
			
		}
		else
		{
			if(inHouseAds[dataIndex].processedData.texturesBannerNamesToDownload.Contains(pictureName))
				inHouseAds[dataIndex].processedData.texturesBannerNamesToDownload.Remove(pictureName);
			
			if(!inHouseAds[dataIndex].processedData.textureBannerActivePaths.Contains(path))
				inHouseAds[dataIndex].processedData.textureBannerActivePaths.Add(path);
		}
		
		checkIfAllGraphicsReady(dataIndex);
	}
	
	/// <summary>
	/// Drops the name without adding a path, so a failed texture counts as resolved but never
	/// becomes showable.
	/// </summary>
	void saveTextureAsError(int dataIndex, bool isInterstitial, string pictureName)
	{
		string path = Application.persistentDataPath+"/"+pictureName;
		
		if(isInterstitial)
		{
			if(inHouseAds[dataIndex].processedData.textureInterstitialNamesToDownload.Contains(pictureName))
				inHouseAds[dataIndex].processedData.textureInterstitialNamesToDownload.Remove(pictureName);
		}
		else
		{
			if(inHouseAds[dataIndex].processedData.texturesBannerNamesToDownload.Contains(pictureName))
				inHouseAds[dataIndex].processedData.texturesBannerNamesToDownload.Remove(pictureName);
		}
		
		checkIfAllGraphicsReady(dataIndex);
	}
	
	/// <summary>
	/// A kind counts as loaded when nothing is pending and at least one path works. Both queues are
	/// filled only once the interstitial graphics are loaded; the banner also needs its own
	/// graphics and its active flag.
	/// </summary>
	void checkIfAllGraphicsReady(int dataIndex)
	{
		if(inHouseAds[dataIndex].processedData.textureInterstitialNamesToDownload.Count == 0 
		   && inHouseAds[dataIndex].processedData.textureInterstitialActivePaths.Count > 0)
		{
			inHouseAds[dataIndex].processedData.allGraphicsLoadedInterstitial = true;
		}
		
		if(inHouseAds[dataIndex].processedData.texturesBannerNamesToDownload.Count == 0 
		   && inHouseAds[dataIndex].processedData.textureBannerActivePaths.Count > 0)
		{
			inHouseAds[dataIndex].processedData.allGraphicsLoadedBanner = true;
		}
			
		
		if(inHouseAds[dataIndex].processedData.allGraphicsLoadedInterstitial)
		{
			if(inHouseAds[dataIndex].processedData.isInterstitialActive || inHouseAds[dataIndex].processedData.isBannerActive)
			{
				inHouseAds[dataIndex].processedData.isActive = true;
				
				// Passing placeOnEnd true for the ad that was just shown, when mixing is allowed,
				// lets lower-priority ads move ahead of it.
				if(inHouseAds[dataIndex].processedData.isInterstitialActive)
					addActiveCampaign(true, inHouseAds[dataIndex].serverData.ID, (currentlyShowingInterstitial == dataIndex && inHouseAds[dataIndex].serverData.allowMixingInterstitialWithLowerPriority));
					
			}

			if(inHouseAds[dataIndex].processedData.allGraphicsLoadedBanner && inHouseAds[dataIndex].processedData.isBannerActive)
			{
				inHouseAds[dataIndex].processedData.isActive = true;
				addActiveCampaign(false, inHouseAds[dataIndex].serverData.ID, (currentlyShowingBanner == dataIndex && inHouseAds[dataIndex].serverData.allowMixingBannerWithLowerPriority));
			}
		}
	}
	
	/// <summary>
	/// Inserts an ID into a queue unless it is already there. A placeOnEnd insert or an empty queue
	/// appends; otherwise the ID goes right after the last entry with priority at or below its own.
	/// With priorities [1,2,5] and a new 2, that is index 2, giving [1,2,2new,5].
	/// </summary>
	void addActiveCampaign(bool isInterstitial, string id, bool placeOnEnd = false)
	{
		if(isInterstitial)
		{
			if(!activeInHouseAdsInterstitials.Contains(id))
			{
				if(activeInHouseAdsInterstitials.Count == 0 || placeOnEnd)
				{
					activeInHouseAdsInterstitials.Add(id);
				}
				else
				{
					activeInHouseAdsInterstitials = AddObjectAtIndex(activeInHouseAdsInterstitials, id, getLastAdIndexWithHigherPriority(inHouseAds[getAdDataIndexFromId(id)].serverData.priority, true)+1);
				}
			}
		}
		else
		{
			if(!activeInHouseAdsBanners.Contains(id))
			{
				if(activeInHouseAdsBanners.Count == 0 || placeOnEnd)
				{
					activeInHouseAdsBanners.Add(id);
				}
				else
				{
					activeInHouseAdsBanners = AddObjectAtIndex(activeInHouseAdsBanners, id, getLastAdIndexWithHigherPriority(inHouseAds[getAdDataIndexFromId(id)].serverData.priority, false)+1);
				}
			}
		}
		
		recheckTimingConditions();
	}
	
	/// <summary>
	/// Derives the next allowed display times from the queue heads. An empty queue pushes the time
	/// about 999999 s ahead. Before any display, timeFromAppLaunch is used directly as a Time.time
	/// value; after one, it is the last display plus the gap, for example 100 + 180 = 280.
	/// </summary>
	void recheckTimingConditions()
	{
		
		if(activeInHouseAdsInterstitials.Count < 1)
		{
			nextInterstitialDisplayPossibleTime = 999999f + Time.time;
		}
		else
		{
			InHouseAdData tempAdData = inHouseAds[getAdDataIndexFromId(activeInHouseAdsInterstitials[0])];
			
			if(timeLastAdShownInterstitial < 0)
			{
				nextInterstitialDisplayPossibleTime = tempAdData.serverData.timeFromAppLaunch;
			}
			else
			{
				nextInterstitialDisplayPossibleTime = tempAdData.serverData.timeBetweenDisplays + timeLastAdShownInterstitial;
			}
		}
		
		if(activeInHouseAdsBanners.Count < 1)
		{
			nextBannerDisplayPossibleTime = 999999f + Time.time;
		}
		else
		{
			InHouseAdData tempAdData = inHouseAds[getAdDataIndexFromId(activeInHouseAdsBanners[0])];
			
			if(timeLastAdShownBanner < 0)
			{
				nextBannerDisplayPossibleTime = tempAdData.serverData.timeFromAppLaunchBanner;
			}
			else
			{
				nextBannerDisplayPossibleTime = tempAdData.serverData.timeBetweenDisplaysBanner + timeLastAdShownBanner;
			}
		}
	}
	
	/// <summary>
	/// Scans from the end for the last entry with priority at or below the given value. Returning
	/// -1 makes the caller insert at index 0, ahead of all higher values.
	/// </summary>
	int getLastAdIndexWithHigherPriority(int priority, bool isInterstitial)
	{
		if(isInterstitial)
		{
			if(activeInHouseAdsInterstitials.Count == 0)
				return -1;
			
			//SEARCH FROM THE END
			for(int i=activeInHouseAdsInterstitials.Count-1;i>=0;i--)
			{
				if(inHouseAds[getAdDataIndexFromId(activeInHouseAdsInterstitials[i])].serverData.priority <= priority)
					return i;
			}
		}
		else
		{
			if(activeInHouseAdsBanners.Count == 0)
				return -1;
			
			//SEARCH FROM THE END
			for(int i=activeInHouseAdsBanners.Count-1;i>=0;i--)
			{
				if(inHouseAds[getAdDataIndexFromId(activeInHouseAdsBanners[i])].serverData.priority <= priority)
					return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// When the index is at or past the end, the same list is appended to and returned; otherwise a
	/// new list is built. Callers must store the returned list.
	/// </summary>
	List<string> AddObjectAtIndex(List<string> objList, string obj, int index)
	{
		if(objList == null)
			objList = new List<string>();
		
		if(index >= objList.Count)
		{
			objList.Add(obj);
			return objList;
		}
		
		List<string> tempList = new List<string>();
		
		for(int i=0;i<index;i++)
		{
			tempList.Add(objList[i]);
		}
		
		tempList.Add(obj);
		
		for(int i=index;i<objList.Count;i++)
		{
			tempList.Add(objList[i]);
		}
		
		return tempList;
	}
	
	/// <summary>
	/// Inserts newObject right after the first match of behindObject, or at the front when it is
	/// not found.
	/// </summary>
	List<string> PutObjectBehind(List<string> objList, string behindObject, string newObject)
	{
		for(int i=0;i<objList.Count;i++)
		{
			if(objList[i] == behindObject)
			{
				objList = AddObjectAtIndex(objList, newObject, i+1);
				return objList;
			}
		}
		
		objList = AddObjectAtIndex(objList, newObject, 0);
		
		return objList;
	}
	
	void disableIOSBackupFlag(string path)
	{
	}

	
	//SETS ERROR IF THE IMG DOESNT EXIST
	void downloadImgIfExists(string pictureName, int dataIndex, bool isInterstitial)
	{
		// Without a file list or URL the texture is marked as an error at once, so readiness for
		// the ad can still settle.
		if(!BrainCloudFiles.Instance.filesDownloaded)
		{
			saveTextureAsError(dataIndex, isInterstitial, pictureName);
			return;
		}
		
		string fullUrl = BrainCloudFiles.Instance.getFileUrlFromName(pictureName);
		
		if(fullUrl != null && fullUrl != string.Empty)
			StartCoroutine(downloadImg(fullUrl, pictureName, dataIndex, isInterstitial));
		else
			saveTextureAsError(dataIndex, isInterstitial, pictureName);
	}
	
	/// <summary>
	/// The file is written only if its name resolves inside persistentDataPath. dataIndex is
	/// captured before the download and used afterwards; the shown code only appends to inHouseAds,
	/// so the index stays valid.
	/// </summary>
	IEnumerator downloadImg(string fullUrl, string pictureName, int dataIndex, bool isInterstitial)
	{
		WWW www = new WWW (fullUrl);
		
		while (!www.isDone) {
			yield return null;
		}
		
		if (www.error == null && isPictureInsideDataFolder(pictureName)) 
		{
			string path = Application.persistentDataPath+"/"+pictureName;
			System.IO.File.WriteAllBytes(path, www.bytes);
			
			disableIOSBackupFlag(path);

			saveTextureAsReady(dataIndex, isInterstitial, pictureName);
			
			AnalyticsController.reportInHouseAdLoadGraphicsSuccess(inHouseAds[dataIndex].serverData.ID, pictureName);
		}
		else
		{
			saveTextureAsError(dataIndex, isInterstitial, pictureName);
			
			AnalyticsController.reportInHouseAdLoadGraphicsFailure(inHouseAds[dataIndex].serverData.ID, pictureName);
		}
	}

	/// <summary>
	/// Returns null when the file is missing. The 2x2 size is only a starting point, since
	/// Texture2D.LoadImage resizes the texture to the decoded image.
	/// </summary>
	public static Texture2D LoadImage(string filePath) {
		
		Texture2D Tex2D = null;
		
		if(System.IO.File.Exists(filePath))
		{
			byte[] FileData = System.IO.File.ReadAllBytes(filePath);
			Tex2D = new Texture2D(2, 2, TextureFormat.ARGB32, false);                           
			Tex2D.LoadImage(FileData);       
		}
		
		return Tex2D;
	}
	
	/// <summary>
	/// Names that would resolve outside persistentDataPath report as missing.
	/// </summary>
	public bool checkIfPictureExists(string pictureName)
	{
		if(!isPictureInsideDataFolder(pictureName))
			return false;
		
		return System.IO.File.Exists(Application.persistentDataPath+"/"+pictureName);
	}
	
	/// <summary>
	/// Normalizes both paths and requires an ordinal prefix match, so "../x.png" fails. The
	/// trailing separator stops a sibling folder whose name merely starts with the same text from
	/// matching. Any path exception returns false.
	/// </summary>
	bool isPictureInsideDataFolder(string pictureName)
	{
		if(string.IsNullOrEmpty(pictureName))
			return false;
		
		try
		{
			string basePath = System.IO.Path.GetFullPath(Application.persistentDataPath);
			string fullPath = System.IO.Path.GetFullPath(Application.persistentDataPath+"/"+pictureName);
			
			if(!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
				basePath += System.IO.Path.DirectorySeparatorChar;
			
			return fullPath.StartsWith(basePath, StringComparison.Ordinal);
		}
		catch(Exception)
		{
			return false;
		}
	}

	/// <summary>
	/// Clears all three active flags and removes the ID from both queues; the ad can return only
	/// through a later processAdData run.
	/// </summary>
	void desactivateAd(string id)
	{
		int tempIndex = getAdDataIndexFromId(id);
		
		inHouseAds[tempIndex].processedData.isActive = false;
		inHouseAds[tempIndex].processedData.isBannerActive = false;
		inHouseAds[tempIndex].processedData.isInterstitialActive = false;
		
		removeAdFromCue(id, true, true);
	}
	
	/// <summary>
	/// List.Remove ignores IDs that are not present.
	/// </summary>
	void removeAdFromCue(string id, bool interstitial, bool banner)
	{
		if(interstitial)
		{
			if(activeInHouseAdsInterstitials != null || activeInHouseAdsInterstitials.Contains(id))
				activeInHouseAdsInterstitials.Remove(id);
		}
		
		if(banner)
		{
			if(activeInHouseAdsBanners != null  || activeInHouseAdsBanners.Contains(id))
				activeInHouseAdsBanners.Remove(id);
		}
	}

	/// <summary>
	/// Parses text conditions. timeGameplay and timeSinceLastInapp take "&gt;N" for a minimum or
	/// "&lt;N" for a maximum. requiredVersion takes "=N" for both bounds, otherwise "&gt;" or
	/// "&lt;". Numbers use the invariant culture and allow thousands separators, so "&gt;1,200"
	/// gives 1200. Negatives clamp to 0, and unparseable or missing values leave the default.
	/// </summary>
	InHouseAdData.InHouseAdCondition getConditionsFromConditionsList(JsonData conditions)
	{
		InHouseAdData.InHouseAdCondition resultCond = new InHouseAdData.InHouseAdCondition();
		
		string timeGp	= string.Empty;
		string timeInapp= string.Empty;
		string version	= string.Empty;
		
		if(BrainCloudJsonHelper.JsonDataContainsKey(conditions, "timeGameplay"))
			timeGp	= conditions["timeGameplay"].ToString();
		
		if(BrainCloudJsonHelper.JsonDataContainsKey(conditions, "timeSinceLastInapp"))
			timeInapp = conditions["timeSinceLastInapp"].ToString();
		
		if(BrainCloudJsonHelper.JsonDataContainsKey(conditions, "requiredVersion"))
			version	= conditions["requiredVersion"].ToString();
		
		//HANDLE GP TIME CONDITIONS
		if(timeGp.Contains(">"))
		{
			timeGp = timeGp.Replace(">", string.Empty);
			
			float time = 0;
			
			if(float.TryParse(timeGp, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out time))
			{
				if(time < 0)
					time = 0;
				
				resultCond.minTimeGameplay = time;
			}
		}
		else if(timeGp.Contains("<"))
		{
			timeGp = timeGp.Replace("<", string.Empty);

			float time = 0;

			if(float.TryParse(timeGp, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out time))
			{
				if(time < 0)
					time = 0;
				
				resultCond.maxTimeGameplay = time;
			}
		}

		//HANDLE INAPP TIME CONDITIONS
		if(timeInapp.Contains(">"))
		{
			timeInapp = timeInapp.Replace(">", string.Empty);
			
			float time = 0;
			
			if(float.TryParse(timeInapp, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out time))
			{
				if(time < 0)
					time = 0;
				
				resultCond.minTimeSinceLastInapp = time;
			}
		}
		else if(timeInapp.Contains("<"))
		{
			timeInapp = timeInapp.Replace("<", string.Empty);
			
			float time = 0;
			
			if(float.TryParse(timeInapp, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out time))
			{
				if(time < 0)
					time = 0;
				
				resultCond.maxTimeSinceLastInapp = time;
			}
		}
		
		//HANDLE VERSIONS
		if(version.Contains("="))
		{
			version = version.Replace("=", string.Empty);
			
			float versioning = 0;
			
			if(float.TryParse(version, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out versioning))
			{
				if(versioning < 0)
					versioning = 0;
				
				resultCond.minVersion = versioning;
				resultCond.maxVersion = versioning;
			}
		}
		else if(version.Contains(">"))
		{
			version = version.Replace(">", string.Empty);
			
			float versioning = 0;
			
			if(float.TryParse(version, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out versioning))
			{
				if(versioning < 0)
					versioning = 0;
				
				resultCond.minVersion = versioning;
				
			}
		}
		else if(version.Contains("<"))
		{
			version = version.Replace("<", string.Empty);
			
			float versioning = 0;
			
			if(float.TryParse(version, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out versioning))
			{
				if(versioning < 0)
					versioning = 0;
				
				resultCond.maxVersion = versioning;
			}
		}

		return resultCond;
	}
	
	/// <summary>
	/// Splits on commas and drops empty pieces without trimming: "A,,B" gives [A, B], while "A, B"
	/// keeps the space in " B".
	/// </summary>
	List<string> separateListOfStringsWithComma(string inputData)
	{
		string[] separatedData = inputData.Split(',');
		
		List<string> resultList = new List<string>();
		
		if(separatedData != null && separatedData.Length > 0)
		{
			for(int i=0;i<separatedData.Length;i++)
			{
				if(separatedData[i].Length > 0)
					resultList.Add(separatedData[i]);
			}
		}
		
		return resultList;
	}

	/// <summary>
	/// Scenes start with display disabled; the listed scenes turn it back on. A full data recheck
	/// runs at most once per timeBetweenDataChecks and only in the listed scenes.
	/// </summary>
	void OnLevelWasLoaded()
	{
		// A banner from the previous scene is closed, and the special event is cleared on each
		// load. The scheduled check below also runs in unlisted scenes, but stops at the
		// adDisplayPossible gate there.
		if(isDisplayingBanner)
			closeBanner();
		
		adDisplayPossible = false;
		
		
		//SPECIAL EVENTS DECTECTOR
		InHouseAdDisplaySettings.Instance.disableSpecialEvent();
		//SPECIAL EVENTS DECTECTOR
		
		
		timeLastLevelLoaded = Time.time;
		
		if((Time.time - lastRecheckTime) > timeBetweenDataChecks && levelNamesWhenRecheckAdData.Contains(Application.loadedLevelName))
		{
			recheckAllData();
		}
		
		if(levelNamesWhenRecheckAdData.Contains(Application.loadedLevelName))
			enableShowingAdsInThisScene();
		
		// This may leave a second pending check beside the polling one; the next run's
		// CancelInvoke collapses them.
		if(checkAdOnLevelLoaded)
			Invoke("checkIfShouldShowAd", showInterstitialOnLeveloadedDelay);
	}
	
	
	/// <summary>
	/// On resume, checks at once; this also restarts the loop if it stopped while offline.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if(!pause)
		{
			checkIfShouldShowAd();
		}
	}
	
	/// <summary>
	/// Empties both queues, drops the singleton and destroys the object; the next Instance access
	/// creates a fresh controller with no ad data.
	/// </summary>
	public void disableAllAds()
	{
		if(activeInHouseAdsBanners.Count > 0)
			activeInHouseAdsBanners.RemoveRange(0, activeInHouseAdsBanners.Count);
		
		if(activeInHouseAdsInterstitials.Count > 0)
			activeInHouseAdsInterstitials.RemoveRange(0, activeInHouseAdsInterstitials.Count);
		
		instance = null;
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Blocks display in the current scene until the next listed scene load or an enable call.
	/// </summary>
	public void disableShowingAdsInThisScene()
	{
		adDisplayPossible = false;
	}
	
	/// <summary>
	/// Allows display in the current scene; the next scene load clears it again.
	/// </summary>
	public void enableShowingAdsInThisScene()
	{
		adDisplayPossible = true;
	}
}
