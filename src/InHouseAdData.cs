using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One in-house cross-promotion campaign: serverData is what its JSON file from brainCloud says
/// (InHouseAdController.saveAdInfo fills it), processedData what the controller worked out at run
/// time (whether it may show, which pictures are still to fetch and which are on disk).
/// </summary>
[System.Serializable]
public class InHouseAdData {

	public InHouseAdServerData serverData;
	public InHouseAdProcessedData processedData;

	/// <summary>
	/// Bounds read from the "conditions" object; 0 means no bound. Times are seconds of gameplay.
	/// </summary>
	[System.Serializable]
	public class InHouseAdCondition {
		public float minTimeGameplay;
		public float maxTimeGameplay;
		public float minVersion;
		public float maxVersion;
		public float minTimeSinceLastInapp;
		public float maxTimeSinceLastInapp;
	}

	[System.Serializable]
	public class InHouseAdServerData {
		public string ID;
		public string targetGameName;
		// A lower number comes first in the queues.
		public int priority;

		public bool allowMixingInterstitialWithLowerPriority;
		public bool allowMixingBannerWithLowerPriority;

		public string texturesBaseUrl;
		public List<string> textureInterstitialNames = new List<string>();
		public List<string> textureBannerNames = new List<string>();

		// Scene names, "ALL", or a special event name (see InHouseAdDisplaySettings).
		public List<string> scenesInterstitialAvailable = new List<string>();
		public List<string> scenesBannerAvailable = new List<string>();

		public bool showFreeUsers;
		public bool showPaidUsers;

		public string targetUrlIOS;
		public string targetUrlAndroid;

		public float timeFromAppLaunch;
		public float timeBetweenDisplays;
		public float timeFromAppLaunchBanner;
		public float timeBetweenDisplaysBanner;

		public bool saveTimeAsInterstitial;
		public float timeFromInterstitial;

		// -1 means no limit.
		public int maxDisplayCountInterstitial;
		public int maxDisplayCountBanner;
		public int maxClickedCountBanner;
		public int maxClickedCountInterstitial;

		public InHouseAdCondition conditions = new InHouseAdCondition();
	}

	[System.Serializable]
	public class InHouseAdProcessedData {
		public bool isActive;
		public bool isInterstitialActive;
		public bool isBannerActive;

		public List<string> textureInterstitialNamesToDownload = new List<string>();
		public List<string> texturesBannerNamesToDownload = new List<string>();

		// Full paths in persistentDataPath of the pictures that are ready to show.
		public List<string> textureInterstitialActivePaths = new List<string>();
		public List<string> textureBannerActivePaths = new List<string>();

		public bool allGraphicsLoadedInterstitial;
		public bool allGraphicsLoadedBanner;
	}
}
