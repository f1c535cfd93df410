/*
 * Builds on-disk fixtures and drives the game through the Game and Engine helpers to check several
 * service paths: ad gating at level load, in-house campaign download and display and click counts,
 * bundle download analytics, boot analytics, lifetime counters and backend-driven settings. The
 * fixtures are a temporary web folder, campaign JSON with placeholder pictures, and a
 * braincloud.json backend file. Every test calls Game.Fresh first and writes its fixtures before
 * Game.Start, so the boot runs against them. Static flags such as AdvancedAds.debug_logs_enabled,
 * the AdSettings thresholds and AnalyticsSettings.REPORT_SCENES are put back in finally blocks so
 * later tests see their defaults. Text captured by Game.Log is the main evidence of which code
 * paths ran.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The web folder, backend data and log the services' tests use.</summary>
static class Services
{
	public const string AdsHost = "cdn.example";

	/// <summary>A GAME_WEB_DIR with the primary bundle and one secondary bundle (ThirdBundle is missing).</summary>
	public static string Web()
	{
		// A new Guid per call gives every test its own folder, so bundles from one test never
		// appear in another.
		string web = Path.Combine(Path.GetTempPath(), "game-web-" + Guid.NewGuid().ToString("N"));
		Uri source = new Uri(BundleConfig.sourceUrl);
		// The path mirrors the bundle source URL: its host, then its absolute path, then a fixed
		// bundle subfolder.
		string bundles = Path.Combine(web, source.Host + source.AbsolutePath + "AssetBundle/IOS/2100_3");
		Directory.CreateDirectory(bundles);
		// Only FirstBundle and SoundBundle are written, so a ThirdBundle download finds nothing;
		// BundlesDownloadAtBootAndSwapTheMaterialsTexture relies on that for its
		// BundleDownloadError event.
		File.WriteAllText(Path.Combine(bundles, "FirstBundle.assetBundle"), "bundle");
		File.WriteAllText(Path.Combine(bundles, "SoundBundle.assetBundle"), "bundle");
		// The variable is process-wide and stays set after this call returns; ShopTests.Dispose is
		// where it gets cleared.
		Environment.SetEnvironmentVariable("GAME_WEB_DIR", web);
		return web;
	}

	/// <summary>A campaign JSON and its two pictures in the web folder: free or paid users, a play-time condition, a banner display cap; banners in MainMenu, interstitials only at the PAUSE event.</summary>
	public static void Campaign(string web, string id, int priority, string showFreeUsers, string showPaidUsers, string timeGameplay, int maxDisplayCountBanner)
	{
		// Campaign files sit under web/AdsHost/inhouse, matching the URLs Backend writes; for id
		// cat2 the JSON lands at web/cdn.example/inhouse/cat2.txt.
		string folder = Path.Combine(web, AdsHost, "inhouse");
		Directory.CreateDirectory(folder);
		// Values are spliced in without escaping, so ids and condition strings must not hold
		// quotes; showFreeUsers and showPaidUsers go in unquoted as JSON numbers, while
		// timeGameplay goes in as a quoted string.
		File.WriteAllText(Path.Combine(folder, id + ".txt"), "{\"ID\":\"" + id + "\",\"targetGameName\":\"game_" + id + "\",\"priority\":" + priority
			+ ",\"allowMixingInterstitialWithLowerPriority\":0,\"allowMixingBannerWithLowerPriority\":0,\"texturesBaseUrl\":\"\""
			+ ",\"textureInterstitialNames\":\"" + id + "_inter.png\",\"textureBannerNames\":\"" + id + "_banner.png\""
			+ ",\"scenesInterstitialAvailable\":\"PAUSE\",\"scenesBannerAvailable\":\"MainMenu\""
			+ ",\"showFreeUsers\":" + showFreeUsers + ",\"showPaidUsers\":" + showPaidUsers
			+ ",\"targetUrlIOS\":\"https://store.example/" + id + "\",\"targetUrlAndroid\":\"https://play.example/" + id + "\""
			+ ",\"timeFromAppLaunch\":0,\"timeBetweenDisplays\":60,\"timeFromAppLaunchBanner\":0,\"timeBetweenDisplaysBanner\":60"
			+ ",\"saveTimeAsInterstitial\":0,\"timeFromInterstitial\":0,\"maxDisplayCountInterstitial\":5,\"maxDisplayCountBanner\":" + maxDisplayCountBanner
			+ ",\"maxClickedCountBanner\":5,\"maxClickedCountInterstitial\":5,\"conditions\":{\"timeGameplay\":\"" + timeGameplay + "\"}}");
		// The picture files hold plain text; their names match textureInterstitialNames and
		// textureBannerNames in the JSON above.
		File.WriteAllText(Path.Combine(folder, id + "_inter.png"), "png");
		File.WriteAllText(Path.Combine(folder, id + "_banner.png"), "png");
	}

	/// <summary>braincloud.json naming the campaigns in the global property and listing their files.</summary>
	public static void Backend(string dataDir, params string[] ids)
	{
		// Builds the files array by joining with commas, three entries per id; ids "a","b" give
		// a.txt, a_inter.png, a_banner.png, b.txt, b_inter.png, b_banner.png, with a comma before
		// every entry but the first.
		string files = "";
		foreach (string id in ids)
		{
			foreach (string name in new[] { id + ".txt", id + "_inter.png", id + "_banner.png" })
			{
				files += (files == "" ? "" : ",") + "{\"fileName\":\"" + name + "\",\"absoluteUrl\":\"https://" + AdsHost + "/inhouse/" + name + "\"}";
			}
		}
		Directory.CreateDirectory(dataDir);
		// The active-names value keeps the ids in the given order, such as
		// "second,first,paidonly,veterans", so any other queue order must come from the campaigns
		// themselves.
		File.WriteAllText(Path.Combine(dataDir, "braincloud.json"), "{\"globalProperties\":{\"in_house_ads_active_names_android\":{\"name\":\"in_house_ads_active_names_android\",\"value\":\""
			+ string.Join(",", ids) + "\"}},\"files\":[" + files + "]}");
	}

	/// <summary>What the game does once signed in (BrainCloudConnect.OnSuccess_Authenticate): the file list, then the global properties.</summary>
	public static void SignInAndReadBackend()
	{
		BrainCloudWrapper.Initialize();
		BrainCloudWrapper.GetInstance().AuthenticateAnonymous((response, cb) =>
		{
			BrainCloudFiles.Instance.getAllFiles();
			BrainCloudStats.Instance.ReadGlobalProperties();
		}, null);
	}


	/// <summary>The first level selected, and a loading object as the level load makes it (the level's scene is a blank one here).</summary>
	public static void LoadThroughLoadingController(string level)
	{
		// The level's scene factory only makes an empty "Level" object, so
		// Application.loadedLevelName can reach the level name without real content.
		Engine.AddScene(level, () => new GameObject("Level"));
		Levels.Instance.activeLevelIndex = 0;
		GameObject loading = new GameObject("Loading");
		loading.AddComponent<LoadingBar>();
		// levelName is set only after both components are added; the actual load then happens as
		// the caller advances frames with Engine.Run.
		loading.AddComponent<LoadingController>().levelName = level;
	}
}

public class ServicesTests
{
	[Fact]
	public void LevelLoadAsksForAnAdAndLoadsTheLevelWhenNoneIsReady()
	{
		Game.Fresh();
		// A 100 s boot plus 60 s of play time and one loaded level are the counters the ad
		// threshold check reads; the log must show "threshold correct".
		Game.Start(100);
		GeneralStatsCounter.Instance.addTotalTimePlayed(60);
		GeneralStatsCounter.Instance.addLoadedLevelCount(1);
		// Debug logs must be on for the threshold message to be written; the static is put back in
		// finally even if the load throws.
		AdvancedAds.debug_logs_enabled = true;
		string log;
		try
		{
			log = Game.Log(() =>
			{
				// LevelParams(House, 0, 0) is the level asserted below as "House1".
				Levels.Instance.loadLevel(new LevelParams(PrefsKeys.LevelType.House, 0, 0), true, false);
				Engine.Run(1);
			});
		}
		finally
		{
			AdvancedAds.debug_logs_enabled = false;
		}
		Assert.Equal("House1", Application.loadedLevelName);
		Assert.True(log.Contains("checkThresholdVideo. threshold correct"), log);
		// With no ad ready, the load goes ahead without showing one.
		Assert.DoesNotContain("unity ad is ready", log);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void CampaignIsDownloadedShownClickedAndStopsOverItsDisplayCap()
	{
		string dir = Game.Fresh();
		string web = Services.Web();
		// Campaign cat2 has priority 1 and targets free users only, with a banner cap of 0; the
		// boot's single display brings its banner count to 1.
		Services.Campaign(web, "cat2", 1, "1", "0", "", 0);
		Services.Backend(dir, "cat2");
		// A 40 s boot lets the campaign files download and the MainMenu banner appear.
		Game.Start(40);
		Assert.True(File.Exists(Path.Combine(dir, "cat2_banner.png")));
		Assert.True(InHouseAdController.Instance.isDisplayingBanner);
		Assert.Equal(1, PrefsKeysInHouseAds.getAdDisplayedCnt("cat2", false));

		// One press of each kind raises the banner and the interstitial click counts to 1 each;
		// the interstitial press opens targetUrlAndroid, not the iOS URL.
		GameObject.Find("inHouseAds").SendMessage("inHouseAdPressed_Banner");
		string log = Game.Log(() => GameObject.Find("inHouseAds").SendMessage("inHouseAdPressed_Interstitial"));
		Assert.Contains("OpenURL https://play.example/cat2", log);
		Assert.Equal(1, PrefsKeysInHouseAds.getAdClickedCnt("cat2", false));
		Assert.Equal(1, PrefsKeysInHouseAds.getAdClickedCnt("cat2", true));

		// Back in MainMenu with the count already over the cap, no banner shows and the display
		// count stays at 1.
		Application.LoadLevel(SceneManager.mainMenu);
		Engine.Run(10);
		Assert.False(InHouseAdController.Instance.isDisplayingBanner);
		Assert.Equal(1, PrefsKeysInHouseAds.getAdDisplayedCnt("cat2", false));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void BundlesDownloadAtBootAndSwapTheMaterialsTexture()
	{
		Game.Fresh();
		// The missing ThirdBundle yields the error event, while FirstBundle reports finished and
		// its material texture is replaced.
		Services.Web();
		string log = Game.Log(() => Game.Start(10));
		Assert.True(BundleDownloader.Instance.primaryDownloaded);
		Assert.True(BundleDownloader.Instance.getIfBundleWasDownloaded("SoundBundle"));
		Assert.Contains("replaceMaterialOK", log);
		Assert.Contains("action=BundleDownloadFinished, label=FirstBundle", log);
		Assert.Contains("action=BundleDownloadError, label=ThirdBundle", log);
	}

	[Fact]
	public void BundleErrorDoesNotCountAsTheFirstFinish()
	{
		Game.Fresh();
		string log = Game.Log(() =>
		{
			// The error is reported before the finish, and both "First" actions still appear, so
			// an error does not use up the first-finish event.
			AssetBundleAnalytics.reportBundleDownloadError("FirstBundle", 1f, "404 Not Found");
			AssetBundleAnalytics.reportBundleDownloadFinished("FirstBundle", 2f);
		});
		Assert.Contains("action=BundleDownloadErrorFirst, label=FirstBundle", log);
		Assert.Contains("action=BundleDownloadFinishedFirst, label=FirstBundle", log);
	}

	[Fact]
	public void BootSendsAnalyticsAndTheFirstSceneEventOnlyInTheFirstRun()
	{
		Game.Fresh();
		string first = Game.Log(() => Game.Start(10));
		// Restart reuses the same data folder; SceneOpen is sent in both runs, but the
		// launchedFirst label only in the first.
		string second = Game.Log(() => Game.Restart(10));
		Assert.Contains("[analytics] UnityAnalytics.CustomEvent {name=SceneOpen, sceneName=MainMenu}", first);
		Assert.Contains("label=MainMenu_launchedFirst", first);
		Assert.Contains("[analytics] UnityAnalytics.CustomEvent {name=SceneOpen, sceneName=MainMenu}", second);
		Assert.DoesNotContain("label=MainMenu_launchedFirst", second);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<GameAnalyticsSDK.GameAnalytics>());
	}

	[Fact]
	public void LifetimeCountersAreInThePrefsAfterTwoStarts()
	{
		string dir = Game.Fresh();
		Game.Start(10);
		Game.Restart(10);
		// Quit writes playerprefs.json, which is read before Reset; the counters then read back as
		// two launches and two scenes, and 15 to 20 s active from two 10 s runs.
		Engine.Quit();
		string prefs = File.ReadAllText(Path.Combine(dir, "playerprefs.json"));
		Engine.Reset();
		Assert.Equal(2, PrefsKeysMain.getLaunchCnt());
		Assert.InRange(PrefsKeysMain.getTotalTimeAppActive(), 15f, 20f);
		Assert.Equal(2, PrefsKeysMain.getScenesLoaded());
		Assert.NotEmpty(prefs);
	}
}

public class ServicesDebugViewsTests
{
	[Fact]
	public void DebugViewsSendTheirEventsShowTheInAppPrefsAndReactToTheMainMenu()
	{
		Game.Fresh();
		// label1 in ExampleScene shows the INAPP1 pref once 1.5 s have run.
		PlayerPrefs.SetString("INAPP1", "gold pack bought");
		Engine.LoadScene("ExampleScene");
		Engine.Run(1.5f);
		Assert.Equal("gold pack bought", GameObject.Find("label1").GetComponent<UILabel>().text);
		string log = Game.Log(() =>
		{
			// UnityAnalyticsTest emits the gameOver event, and booting after loading VungleTest
			// logs PlayAdCalled.
			Engine.LoadScene("UnityAnalyticsTest");
			Engine.Run(1);
			Engine.LoadScene("VungleTest");
			Game.Start(10);
		});
		Assert.Contains("[analytics] UnityAnalytics.CustomEvent {name=gameOver, potions=5, coins=100, activeWeapon=Weapon_102}", log);
		Assert.Contains("PlayAdCalled", log);
		Assert.Equal(0, Engine.ExceptionCount);
	}
}

public class ServicesRulesTests
{
	[Fact]
	public void NoAdIsAskedBelowTheMinimumPlayTimeSoTheLevelWaitsForTheTimeout()
	{
		Game.Fresh();
		Game.Start(100);
		// No play time is added, so play time stays under the minimum and no ad is asked for; the
		// level is still absent after 1 s and loaded by 6 s.
		GeneralStatsCounter.Instance.addLoadedLevelCount(1);
		Services.LoadThroughLoadingController("House1");
		Engine.Run(1);
		Assert.NotEqual("House1", Application.loadedLevelName);
		Engine.Run(5);
		Assert.Equal("House1", Application.loadedLevelName);
	}

	[Fact]
	public void PaidPurchaseTurnsAdsOffSoTheLevelLoadsWithoutAskingForOne()
	{
		Game.Fresh();
		Game.Start(100);
		GeneralStatsCounter.Instance.addTotalTimePlayed(60);
		GeneralStatsCounter.Instance.addLoadedLevelCount(1);
		// Buying InApp_3 turns ads off, as asserted below; the 2 s run lets the grant finish
		// before the load.
		InAppController.addResources(InAppValues.InApp_3_Key);
		Engine.Run(2);
		AdvancedAds.debug_logs_enabled = true;
		string log;
		try
		{
			log = Game.Log(() =>
			{
				Services.LoadThroughLoadingController("House1");
				Engine.Run(1);
			});
		}
		finally
		{
			AdvancedAds.debug_logs_enabled = false;
		}
		Assert.False(PrefsKeysMain.getAdsEnabled());
		Assert.Equal("House1", Application.loadedLevelName);
		// Ads being off means the load never reaches the show-ad code, so its log line is absent.
		Assert.DoesNotContain("show ad method", log);
	}

	[Fact]
	public void CampaignsAreFilteredAndQueuedByPriority()
	{
		string dir = Game.Fresh();
		string web = Services.Web();
		// second has priority 2 and first priority 1; paidonly is shown to paid users only and
		// veterans needs more than 600 of play time, so neither is kept for a fresh free player.
		Services.Campaign(web, "second", 2, "1", "0", "", 5);
		Services.Campaign(web, "first", 1, "1", "0", "", 5);
		Services.Campaign(web, "paidonly", 0, "0", "1", "", 5);
		Services.Campaign(web, "veterans", 0, "1", "0", ">600", 5);
		Services.Backend(dir, "second", "first", "paidonly", "veterans");
		Game.Start(10);
		// The backend is read only after a sign-in; the 2 s run gives time for the campaign
		// downloads.
		Services.SignInAndReadBackend();
		Engine.Run(2);
		// The queue holds first before second, ordered by ascending priority value rather than the
		// backend's name order.
		Assert.Equal(new[] { "first", "second" }, InHouseAdController.Instance.activeInHouseAdsInterstitials);
	}

	[Fact]
	public void BackendAdThresholdReplacesOnlyItsOwnDefault()
	{
		string dir = Game.Fresh();
		Directory.CreateDirectory(dir);
		// Only the normal-video threshold is set in the backend, so the other two thresholds must
		// keep their defaults of 5 and 90.
		File.WriteAllText(Path.Combine(dir, "braincloud.json"), "{\"globalProperties\":{\"ads_threshold_normal_video_android\":{\"name\":\"ads_threshold_normal_video_android\",\"value\":\"200\"}}}");
		Game.Start(10);
		try
		{
			Services.SignInAndReadBackend();
			Engine.Run(1);
			Assert.Equal(200f, AdSettings.threshold_normal_video_android);
			Assert.Equal(5f, AdSettings.threshold_start_next_video_android);
			Assert.Equal(90f, AdSettings.threshold_start_first_inter_android);
		}
		finally
		{
			// The static is shared across tests, so it goes back to 120 whatever the asserts did.
			AdSettings.threshold_normal_video_android = 120;
		}
	}

	[Fact]
	public void EachPlayTimeMilestoneIsReportedOnce()
	{
		Game.Fresh();
		Game.Start(10);
		// 650 s is 10 min 50 s, which passes the 5 and 10 minute milestones but not 15; the stored
		// milestone becomes 2, and the second call sends nothing.
		GeneralStatsCounter.Instance.addTotalTimePlayed(650);
		string first = Game.Log(() => GeneralStatsCounter.Instance.checkAndSendTimeMilestone());
		string again = Game.Log(() => GeneralStatsCounter.Instance.checkAndSendTimeMilestone());
		Assert.Equal(2, PrefsKeysMain.getTimeMilestone());
		Assert.Contains("Played_0005min", first);
		Assert.Contains("Played_0010min", first);
		Assert.DoesNotContain("Played_0015min", first);
		Assert.DoesNotContain("Played_", again);
	}

	[Fact]
	public void SceneReportingSwitchedOffByTheBackendStopsTheSceneEvents()
	{
		Game.Fresh();
		// The scene-reporting flag is cached as false before boot, so the boot starts with scene
		// reporting off.
		PrefsKeysBackend.setBackendKeyBool("ANALYTICS_REPORT_SCENES", false, true);
		try
		{
			string log = Game.Log(() => Game.Start(10));
			Assert.DoesNotContain("SceneOpen", log);
		}
		finally
		{
			// The static is set back to true so later tests send scene events.
			AnalyticsSettings.REPORT_SCENES = true;
		}
	}

	[Fact]
	public void ActiveTimeBeforeAPauseIsKept()
	{
		Game.Fresh();
		Game.Start(10);
		// The 30 s spent paused must not count, so the active time stays near the 10 s boot,
		// within 9 to 12.
		Engine.SendToAll("OnApplicationPause", true);
		Engine.Run(30);
		Engine.SendToAll("OnApplicationPause", false);
		Engine.Quit();
		float active = PrefsKeysMain.getTotalTimeAppActive();
		Assert.InRange(active, 9, 12);
	}
}
