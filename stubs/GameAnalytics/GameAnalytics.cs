// Stand-in for the GameAnalytics Unity SDK: each event is one log line "[analytics] NAME {fields}"; nothing is sent.
using System;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public class GameAnalytics : MonoBehaviour
	{
		public static void NewDesignEvent(string eventName, float eventValue)
		{
			Debug.Log(FormattableString.Invariant($"[analytics] NewDesignEvent {{eventName={eventName}, eventValue={eventValue}}}"));
		}
	}
}
