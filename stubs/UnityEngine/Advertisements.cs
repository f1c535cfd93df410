// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad is ever ready; Show logs and reports Failed to its callback.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool allowPrecache;

		public static bool isSupported
		{
			get { return true; }
		}

		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode = false)
		{
			Debug.Log("[ads] Unity Ads Initialize " + appId);
			isInitialized = true;
		}

		public static bool isReady(string zoneId = null)
		{
			return false;
		}

		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			Debug.Log("[ads] Unity Ads Show " + (zoneId ?? "(default zone)") + ": no ad ready");
			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(ShowResult.Failed);
			}
		}
	}
}
