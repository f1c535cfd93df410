using System;
using UnityEngine;
using UnityEngine.Advertisements;

using UnionAssets.FLE;

public class AdvancedAds : MonoBehaviour {

	private static AdvancedAds instance;
	private bool first_impression = true;

	private bool admob_intestitial_loaded = false;
	private bool chartboost_intestitial_loaded = false;
	private bool chartboost_video_loaded = false;

	
	private float video_time_stamp;
	private float ad_time_stamp;
	public static bool debug_logs_enabled = false;

	bool try_show_admob = false;

	int unityAdDisplayCntToday = 0;
	int admobAdDisplayCntToday = 0;

	string unityLastDisplayTime = "";
	string admobLastDisplayTime = "";



	public static AdvancedAds Instance {

				get {
						if (instance == null) {
								instance = (AdvancedAds)FindObjectOfType (typeof(AdvancedAds));
								
								if (instance == null) {
										GameObject frameworkObject = GameObject.Find ("AdvancedAds");
										if (frameworkObject != null) {
												instance = frameworkObject.GetComponent<AdvancedAds> ();
										}
								}
								if (instance == null) {
										GameObject frameworkObject = new GameObject ("AdvancedAds");
										instance = frameworkObject.AddComponent<AdvancedAds> ();
										
								}
								
								if (instance != null) {
										DontDestroyOnLoad (instance.gameObject);
								}
						}
						return instance;
				}
		}

	public static bool getAdsEnabled(){
		if (ConnectionChecker.isConnectedToInternet () && PrefsKeysMain.getAdsEnabled ()) {
			return true;
		}
		return false; 
	}

		public void showAd()
		{


		if (PrefsKeysMain.getTotalTimePlayed(0)< AdSettings.min_gameplay_time) {
			return;
		}

		if (PrefsKeysMain.getLevelsLoaded(0)< AdSettings.min_level_count) {
			return;
		}


		bool firstLaunch = PrefsKeysMain.getFirstLaunch();
		try_show_admob = false;
		float video_threshold = 9000;
		float inter_threshold = 9000;

		showDebugLog ("show ad method");
		if(firstLaunch && first_impression)
		{
#if UNITY_ANDROID
			video_threshold = AdSettings.threshold_start_first_video_android;
			inter_threshold = AdSettings.threshold_start_first_inter_android;
#elif UNITY_IOS				
		video_threshold = AdSettings.threshold_start_first_video_IOS;
		inter_threshold = AdSettings.threshold_start_first_inter_IOS;
#endif
		} 
		else if(first_impression)
		{
		#if UNITY_ANDROID
			video_threshold = AdSettings.threshold_start_next_video_android;
			inter_threshold = AdSettings.threshold_start_next_inter_android;
		#elif UNITY_IOS				
		video_threshold = AdSettings.threshold_start_next_video_IOS;
		inter_threshold = AdSettings.threshold_start_next_inter_IOS;
		#endif
		} else 
		{
		#if UNITY_ANDROID
			video_threshold = AdSettings.threshold_normal_video_android;
			inter_threshold = AdSettings.threshold_normal_inter_android;
		#elif UNITY_IOS				
		video_threshold = AdSettings.threshold_normal_video_IOS;
		inter_threshold = AdSettings.threshold_normal_inter_IOS;	
		#endif
		}

		tryToShowAd (video_threshold, inter_threshold);

		if (!try_show_admob) {
			videoNotifyExternalSingletons ();
		}

		}


		void tryToShowAd(float videoThreshold, float interstitialThreshold)
		{
		showDebugLog ("tryShowAd videothreshold : " + videoThreshold + " inter: "+interstitialThreshold + " time: " + Time.realtimeSinceStartup+ " ad_time_stamp: "+ad_time_stamp + "video_time_stamp: "+video_time_stamp);


		if(!checkThresholdAndShowVideo(videoThreshold))
		{
			if (Time.realtimeSinceStartup - ad_time_stamp > interstitialThreshold) {
				try_show_admob = true;
				showInterstitial();
			}	
		}		
	}

bool checkThresholdAndShowVideo (float threshold)
{
	showDebugLog ("checkThresholdVideo");

	bool result = false;
	if (Time.realtimeSinceStartup - video_time_stamp > threshold) {
		showDebugLog ("checkThresholdVideo. threshold correct");
		result = showVideo ();
		if (!result) {
			showDebugLog ("checkThresholdVideo. wrong result - show interstitial");
			return false;
		}
		return true;
	} 
	return false;
}

	void showInterstitial()
	{
		try_show_admob = true;
		if (admob_intestitial_loaded) {
			showDebugLog ("try show admob interstitial loaded");
			GoogleMobileAd.ShowInterstitialAd ();
		} else {
			if(AdSettings.hard_admob_ads){
				GoogleMobileAd.StartInterstitialAd ();
			}
			videoNotifyExternalSingletons();
		}
	}

		bool showVideo()
		{

		showDebugLog ("show video method");


		if (Advertisement.isReady()) {
			showDebugLog ("unity ad is ready");
			showUnityAd ();
			return true;
		}

		return false;

		}


		void showUnityAd()
		{
			 ShowOptions options = new ShowOptions();

				options.pause = true;
				options.resultCallback = result => {
				if(result == ShowResult.Failed)
				{
					showInterstitial();
				} else {
					saveUnityAdShown();
					if (result == ShowResult.Finished) {
						saveUnityAdFinished();
					}
					video_time_stamp = Time.realtimeSinceStartup;
					ad_time_stamp = Time.realtimeSinceStartup;
					first_impression = false;
					videoNotifyExternalSingletons();
				}
				
				showDebugLog ("UnityAd response LOG " + result.ToString ());
			};

			Advertisement.Show (null, options);
		}

		void saveUnityAdShown()
		{
			resolveDates();
			unityAdDisplayCntToday++;
			PrefsKeysAds.setAdShownCount(true, unityAdDisplayCntToday);
			PrefsKeysAds.setAdShownDate(true, DateTime.Today.ToString());
		AdsAnalytics.reportUnityAdDisplayed (unityAdDisplayCntToday);
		}

		void saveUnityAdFinished()
		{
			AdsAnalytics.reportUnityAdCompleted (unityAdDisplayCntToday);
		}

		void saveAdmobAdShown()
		{
			resolveDates();
			admobAdDisplayCntToday++;
			PrefsKeysAds.setAdShownCount(false, admobAdDisplayCntToday);
			PrefsKeysAds.setAdShownDate(false, DateTime.Today.ToString());
		AdsAnalytics.reportAdmobAdDisplayed (admobAdDisplayCntToday);
		}
		
		void saveAdmobAdFinished()
		{
			AdsAnalytics.reportAdmobAdCompleted (admobAdDisplayCntToday);
		}

	void videoNotifyExternalSingletons()
	{
		if (LoadingController.Instance != null && !GameState.MultiplayerMode) {
			LoadingController.Instance.adsFeedBack();
		}
	}

		void tryToLoadAdMobInterstitial()
		{
		if (!admob_intestitial_loaded) {
			initAdmobAds();
		}
	}

	void tryToLoadUnityAd()
	{
		initUnityAds ();
	}



	
	void Awake() {

		DontDestroyOnLoad (this);			
		AMenu.debugRaycast = true;

	}

	void OnEnable () {
		
	}




	public void Init(){
					
		ad_time_stamp = Time.realtimeSinceStartup;
		video_time_stamp = Time.realtimeSinceStartup;
				
				initAdmob ();
				initUnityAds ();


		InvokeRepeating("tryToLoadAdMobInterstitial",10f,25f);
		InvokeRepeating("tryToLoadUnityAd",20f,30f);
		
		
	}

	void resolveDates(){
		unityAdDisplayCntToday = PrefsKeysAds.getAdShownCount(true);
		admobAdDisplayCntToday = PrefsKeysAds.getAdShownCount(false);

		string today = DateTime.Today.ToString();
		if (PrefsKeysAds.getAdShownDate(true) != today) {
			unityAdDisplayCntToday = 0; 
			PrefsKeysAds.setAdShownDate(true, today);
		}
		if (PrefsKeysAds.getAdShownDate(false) != today) {
			 admobAdDisplayCntToday = 0; 
			PrefsKeysAds.setAdShownDate(false, today);
		}
		PrefsKeysAds.setAdShownCount(true, unityAdDisplayCntToday);
		PrefsKeysAds.setAdShownCount(false, admobAdDisplayCntToday);
	}


	void 	initAdmob()
	{
		admob_intestitial_loaded = false;
		initAdmobAds ();
	}

	void initAdmobAds()
	{
		
	if (!GoogleMobileAd.IsInited) {
			GoogleMobileAd.Init ();
			GoogleMobileAd.controller.addEventListener ("on_interstitial_ad_loaded", OnAdMobInterstisialsLoaded);
			GoogleMobileAd.controller.addEventListener ("on_interstitial_ad_opened", OnAdMobInterstisialsOpen);
			GoogleMobileAd.controller.addEventListener ("on_interstitial_ad_closed", OnAdMobInterstisialsClosed);
			GoogleMobileAd.controller.addEventListener ("on_interstitial_ad_failed_loading", OnAdMobInterstisialsFailedLoading);

			GoogleMobileAd.LoadInterstitialAd ();

		} else {
			if(!admob_intestitial_loaded)
				GoogleMobileAd.LoadInterstitialAd();
		}

	}

		void initUnityAds()
		{
		showDebugLog("Unity ads initUnityAds");
			if (Advertisement.isSupported) {
				Advertisement.allowPrecache=true;
				if(!Advertisement.isInitialized)
				{
			#if UNITY_ANDROID
					Advertisement.Initialize (AdSettings.unity_ads_android);
			#elif UNITY_IOS	
			Advertisement.Initialize (AdSettings.unity_ads_IOS);
			#endif
				}else {
				showDebugLog("Unity ads initUnityAds : ads is initialized");
				}
			} else {
				showDebugLog("Platform not supported");
			}
	}
	

	
	void OnAdMobInterstisialsLoaded ()
	{
		admob_intestitial_loaded = true;
		showDebugLog("admob interstitial loaded");
		
	}
	
	void OnAdMobInterstisialsOpen ()
	{
		if (LoadingController.Instance != null) {
			LoadingController.Instance.adsFeedbackAdmobPressed();
		}

		ad_time_stamp = Time.realtimeSinceStartup;
		admob_intestitial_loaded = false;
		first_impression = false;
		showDebugLog("admob interstitial open");
	}
	
	void  OnAdMobInterstisialsClosed ()
	{
		if (LoadingController.Instance != null) {
			LoadingController.Instance.adsFeedbackAdmobClosed();
		}
		
		videoNotifyExternalSingletons ();
		admob_intestitial_loaded = false;
		showDebugLog("admob interstitial closed");
	}
	
	void OnAdMobInterstisialsFailedLoading ()
	{
		videoNotifyExternalSingletons ();
		admob_intestitial_loaded = false;
		showDebugLog("admob interstitial failed loading");
	}



	void showDebugLog (string message) {
		if (debug_logs_enabled) {
			Debug.Log (message);
		}
	}

	public void SaveAdShown(bool isVideo) {
		ad_time_stamp = Time.realtimeSinceStartup;
		if (isVideo) {
			video_time_stamp = Time.realtimeSinceStartup;
		}
	}


}
