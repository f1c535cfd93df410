using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Where and when in-house ads show beyond the campaign's own scene list: a special event (such as
/// "PAUSE" while the game is paused) counts as a scene name for the campaigns while it lasts, and the
/// banner's screen edge is set per scene, or by the event while one is on. Scenes and events not
/// listed use defaultBannerAnchor.
/// </summary>
public class InHouseAdDisplaySettings : MonoBehaviour {

	[System.Serializable]
	public class BannerAnchor {
		// A scene name for sceneBannerAnchors, an event name for eventBannerAnchors.
		public string name;
		public RectTransform.Edge anchor;
	}

	public RectTransform.Edge defaultBannerAnchor = RectTransform.Edge.Bottom;
	public List<BannerAnchor> sceneBannerAnchors = new List<BannerAnchor>();
	public List<BannerAnchor> eventBannerAnchors = new List<BannerAnchor>();

	private string currentSpecialEvent = string.Empty;

	/// <summary>
	/// The special event on now, or string.Empty when there is none.
	/// </summary>
	public string CurrentSpecialEvent {
		get { return currentSpecialEvent; }
	}

	private static InHouseAdDisplaySettings instance;
	public static InHouseAdDisplaySettings Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<InHouseAdDisplaySettings>();

				if (instance == null) {
					instance = new GameObject("InHouseAdDisplaySettings").AddComponent<InHouseAdDisplaySettings>();
				}

				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	public void enableSpecialEvent(string eventName)
	{
		currentSpecialEvent = eventName;
	}

	public void disableSpecialEvent()
	{
		currentSpecialEvent = string.Empty;
	}

	public RectTransform.Edge getBannerAnchorForSceneOrOverrideWithEvent(string sceneName)
	{
		if (currentSpecialEvent != string.Empty)
		{
			BannerAnchor eventAnchor = findAnchor(eventBannerAnchors, currentSpecialEvent);
			if (eventAnchor != null)
				return eventAnchor.anchor;
		}

		BannerAnchor sceneAnchor = findAnchor(sceneBannerAnchors, sceneName);
		if (sceneAnchor != null)
			return sceneAnchor.anchor;

		return defaultBannerAnchor;
	}

	BannerAnchor findAnchor(List<BannerAnchor> anchors, string name)
	{
		for (int i = 0; i < anchors.Count; i++)
		{
			if (anchors[i].name == name)
				return anchors[i];
		}

		return null;
	}
}
