/*
 * Plays music from its own AudioSource, optionally swapping in a clip loaded from Resources, and
 * only when the saved music volume is above zero. A menu player survives scene loads; after each
 * load it stops in level scenes and otherwise resumes if silent.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {

	public bool testPlayMusic;

	public bool menuMusicPlayer;
	public bool playMusicOnStart;

	public bool tryToReplace = true;

	public string pathToFullMusic = "Music/175_full_clowning-around_0105";

	public string fullMusicClip = "175_full_clowning-around_0105";
	public string fullMusicBundle = "MusicBundle";


	public void playMusic()
	{
		if( tryToReplace )
		{
			Object pfbObj = Resources.Load(pathToFullMusic);
			if(pfbObj != null){
				AudioClip clip = (AudioClip) pfbObj;
				if(clip != null){
					audio.clip = clip;
				}
			}
		}

		if( PrefsKeysMain.getMusicVolume() > 0f ) {
			audio.Play();
		}
	}

	public void stopMusic()
	{
		audio.Stop();
	}
	
	private void Start ()
	{	
		if( menuMusicPlayer )
		{
			DontDestroyOnLoad(gameObject);
		}
		
		if( playMusicOnStart )
		{
			playMusic();
		}
	}

	private void OnLevelWasLoaded( int level )
	{
		if( menuMusicPlayer )
		{
			// A scene counts as a level when its name matches any sceneName in
			// Levels.Instance.levels.
			for(int i = 0; i < Levels.Instance.levels.Count; i++)
			{
				if(Application.loadedLevelName == Levels.Instance.levels[i].sceneName)
				{
					stopMusic();
					return;
				}
			}
			
			// An already-playing clip is left running, so returning to a non-level scene does not
			// restart it.
			if( !audio.isPlaying )//fine for map (not change when exitting from game)
			{
				playMusic();
			}
		}
	}
}
