/*
 * Persists across scenes and, each time a scene named MainMenu loads, logs and calls playAd.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class VungleTest : MonoBehaviour {



	void Awake () {
	DontDestroyOnLoad(gameObject);
	}


	public void OnLevelWasLoaded()
	{
		if(Application.loadedLevelName == "MainMenu")
		{
			Debug.Log("PlayAdCalled");
			playAd();
		}
	}



	void playAd()
	{
	}
		
}
