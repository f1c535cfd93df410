using UnityEngine;

/// <summary>
/// A pair of doors shown closed until a trigger opens them: open() swaps the closed doors for the
/// open ones, for good.
/// </summary>
public class OpenDoors : MonoBehaviour {

	public GameObject closedDoors;
	public GameObject openedDoors;

	public void open()
	{
		closedDoors.SetActive(false);
		openedDoors.SetActive(true);
	}
}
