using UnityEngine;

/// <summary>
/// Spawns the missions GUI (the "MissionGUI" prefab from Resources) once and keeps it across scene
/// loads. Scenes that carry a spawner of their own drop it when one is already alive.
/// </summary>
public class MissionGUISpawner : MonoBehaviour {

	const string MISSION_GUI_PREFAB = "MissionGUI";

	static MissionGUISpawner instance;

	void Awake()
	{
		if(instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad(gameObject);

		GameObject gui = Instantiate(Resources.Load(MISSION_GUI_PREFAB, typeof(GameObject))) as GameObject;
		gui.transform.parent = transform;
		// The GUI's origin is the screen's bottom-left corner, so its positions run from 0 to the
		// anchor.
		gui.transform.localPosition = -getAnchor()/2f;
	}

	void OnDestroy()
	{
		if(instance == this) {
			instance = null;
		}
	}

	/// <summary>
	/// The top-right corner seen from the bottom-left one: the screen's size in GUI units (one unit
	/// a pixel). Half of it moves a position between the GUI root's centre and the corner.
	/// </summary>
	public static Vector3 getAnchor()
	{
		return new Vector3(Screen.width, Screen.height, 0f);
	}
}
