using UnityEngine;

/// <summary>
/// Moves the customization camera close to the character's neck to show collars, and back.
/// </summary>
public class CharacterCustomizationZoom : MonoBehaviour {

	public Transform zoomedIn;

	private Vector3 normalPosition;

	void Awake()
	{
		normalPosition = transform.localPosition;
	}

	public void zoom(bool zoomIn)
	{
		transform.localPosition = zoomIn ? zoomedIn.localPosition : normalPosition;
	}
}
