/*
 * Clears every saved PlayerPrefs key when this component starts.
 */
using UnityEngine;

public class PrefsDeleter : MonoBehaviour
{
	private void Start()
	{
		PlayerPrefs.DeleteAll();
	}

	private void Update()
	{
	}
}
