using UnityEngine;

/// <summary>
/// Marks where the "+N" resources labels of ResourcesAddGUI appear in a scene.
/// </summary>
public class ResourcesAnchor : MonoBehaviour {

	/// <summary>
	/// The anchor's position from the GUI root's centre, moved into the space of the spawned missions
	/// GUI, whose origin is the bottom-left corner (half of MissionGUISpawner's anchor away).
	/// </summary>
	public Vector3 returnRealPosition()
	{
		return StaticHelpers.getObjectRealPosition(transform) + MissionGUISpawner.getAnchor()/2f;
	}
}
