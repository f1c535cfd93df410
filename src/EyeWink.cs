using UnityEngine;

/// <summary>
/// One pair of eyes: shows the open or the closed eyes object.
/// </summary>
public class EyeWink : MonoBehaviour {

	public GameObject openedEyes;
	public GameObject closedEyes;

	public void openEyes()
	{
		openedEyes.SetActive(true);
		closedEyes.SetActive(false);
	}

	public void closeEyes()
	{
		openedEyes.SetActive(false);
		closedEyes.SetActive(true);
	}
}
