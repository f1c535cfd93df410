using UnityEngine;

/// <summary>
/// The graphics quality level the player runs at (the settings' quality, which starts at the
/// device default) and how long a level scene waits before it starts: the lower the quality, the
/// slower the device is taken to be, and the longer the scene is given to settle.
/// </summary>
public class QualityController : MonoBehaviour {

	static QualityController instance;

	/// <summary>
	/// Seconds before the game scene starts, by quality level (0 = lowest). Levels above the last
	/// entry use the last one.
	/// </summary>
	public float[] timesToLaunchGame = { 2f, 1.5f, 1f };

	/// <summary>
	/// Finds the QualityController or creates one, kept across scene loads.
	/// </summary>
	public static QualityController Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<QualityController>();
				if (instance == null) {
					GameObject go = new GameObject("QualityController");
					instance = go.AddComponent<QualityController>();
				}
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	public int QualityLevel {
		get {
			return PrefsKeysMain.getQuality();
		}
	}

	public float getTimeToLaunchGame()
	{
		int index = Mathf.Max(0, Mathf.Min(QualityLevel, timesToLaunchGame.Length - 1));
		return timesToLaunchGame[index];
	}
}
