/*
 * Performs a logout on scene start: it destroys every GameObject that carries none of the listed
 * components, wipes PlayerPrefs but keeps the used-login flag, active A/B tests,
 * first-in-app-offer prefs and daily-bonus prefs, clears the stored brainCloud identity, and loads
 * the pre-splash scene after two seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class LogoutHandler : MonoBehaviour {
	
	void Start()
	{
		MissionGUISpawner mgs = GameObject.FindObjectOfType<MissionGUISpawner>();
		if(mgs != null)
		{
			// DestroyImmediate is used so the FindObjectsOfType scan below no longer returns this
			// object.
			GameObject.DestroyImmediate(mgs.gameObject);
		}
		
		MonoBehaviour[] objs = GameObject.FindObjectsOfType<MonoBehaviour>();
		
		for(int i =0; i< objs.Length;i++)
		{
			// A GameObject holding any listed component survives, and so does this handler's own
			// object, which the delayed Invoke needs.
			if(	objs[i].gameObject!= gameObject &&
				objs[i].GetComponent<BrainCloudWrapper>() == null &&
				objs[i].GetComponent<IOSNotificationController>() == null &&
				objs[i].GetComponent<GoogleAnalytics>() == null &&
				objs[i].GetComponent<UIPanel>() == null &&
				objs[i].GetComponent<UILabel>() == null &&
				objs[i].GetComponent<UIRoot>() == null &&
				objs[i].GetComponent<UICamera>() == null &&
				objs[i].GetComponent<AndroidInAppPurchaseManager>() == null &&
				objs[i].GetComponent<AchievementsController>() == null &&
				objs[i].GetComponent<GCState>() == null &&
				objs[i].GetComponent<BundleDownloader>() == null &&
				objs[i].GetComponent<PhotonHandler>() == null &&
				objs[i].GetComponent<GooglePlayConnection>() == null &&
				objs[i].GetComponent<GooglePlayManager>() == null &&
				objs[i].GetComponent<GoogleCloudMessageService>() == null &&
				objs[i].GetComponent<PushNotificationsController>()==null &&
				objs[i].GetComponent<GPGameServices>()==null &&
				objs[i].GetComponent<Everyplay>()==null &&
				objs[i].GetComponent<EveryplayController>()==null &&
				objs[i].GetComponent<GameAnalyticsSDK.GameAnalytics>()==null &&
				objs[i].GetComponent<IOSAdMobController>()==null

				)
			{
				GameObject.Destroy(objs[i].gameObject);
			}
		}

		
		bool wasUsedLogin = PrefsKeysCloudFlags.getUsedLogin();
		List<ABTest> activeSaveTests = new List<ABTest>();
		// Tests are copied into a separate list before the prefs wipe and reapplied after
		// DeleteAll.
		for(int i=0;i<ABTestSettings.activeTests.Count;i++)
		{
			activeSaveTests.Add(ABTestSettings.activeTests[i]);
		}
		
		// These cache calls must run before DeleteAll, and their matching save calls after it, or
		// those prefs are lost.
		FirstInappOfferConfig.cacheFirstInappOfferPrefs();
		
		PrefsKeysDailyBonus.cachePrefs();
		
		PlayerPrefs.DeleteAll();
		
		if(activeSaveTests.Count > 0)
		{
			ABTestSettings.applyMultipleABTests(activeSaveTests);
		}
		StaticHelpers.Log("Applied multiple Abtest on logout");
		PrefsKeysCloudFlags.setUsedLogin(wasUsedLogin);
		
		BrainCloudWrapper.GetBC().AuthenticationService.ClearSavedProfileID();
		BrainCloudWrapper.GetInstance().ResetStoredAuthenticationType();
		BrainCloudWrapper.GetInstance().ResetStoredAnonymousId();
		BrainCloudWrapper.GetInstance().ResetStoredProfileId();
		
		FirstInappOfferConfig.saveFirstInappPrefsFromCache();
		PrefsKeysDailyBonus.savePrefsFromCache();
		
		// Invoke waits in scaled time, so a time scale left at 0 would stop loadNextScene from
		// ever firing.
		Time.timeScale = 1;

		Invoke("loadNextScene",2.0f);
	}
	
	void loadNextScene()
	{
		BrainCloudAnalytics.reportLogoutSuccess();
		Application.LoadLevel(SceneManager.preSplashScreen);
	}
}
