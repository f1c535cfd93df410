using Prime31;
using UnityEngine;

/// <summary>
/// Receives messages from all *GUIReceiver scripts
/// and saves them to PlayerPrefs
/// </summary>
public class SettingsController : MonoBehaviour
{
	public bool GameSoundEnabled = true;
	public bool GameMusicEnabled = true;
	public bool GameQualityEnabled = true;
	public bool GameSensitivityEnabled = true;
	public bool GameEveryplayEnabled = true;
	
	public SettingsGUIReceiverParent GameSound;
	public SettingsGUIReceiverParent GameMusic;
	public SettingsGUIReceiverParent GameQuality;
	public SettingsGUIReceiverParent GameSensitivity; 
	public SettingsGUIReceiverParent GameEveryplay;

	public float	SoundVolume	= 1f;
	public float	MusicVolume	= 1f;
	public int		Quality		= 0;
	public float	Sensitivity	= 0.5f;
	public int		EveryPlay	= 0; //0 = off, 1 = on

	private static bool isInited = false;

	/// <summary>
	/// Disabled settings are nulled first so later init and read steps skip them in scenes lacking
	/// those controls.
	/// </summary>
	void Start()
	{
		// Disabling unused settings in this scene
		// We do it because of the missing some settings in some scenes (for example no quality settings in main menu)
		// This eliminates annoying "missing init method" errors
		if(!GameSoundEnabled) {
			GameSound = null;
		}
		if(!GameMusicEnabled) {
			GameMusic = null;
		}
		if(!GameQualityEnabled) {
			GameQuality = null;
		}
		if(!GameSensitivityEnabled) {
			GameSensitivity = null;
		}
		if(!GameEveryplayEnabled) {
			GameEveryplay = null;
		}

		// Load all settings from PlayerPrefs
		loadSettings();

		// Apply values to all appropriate settings and show GUI
		if(GameSound != null) {
			GameSound.init(SoundVolume);
		}
		if(GameMusic != null) {
			GameMusic.init(MusicVolume);
		}
		if(GameQuality != null) {
			GameQuality.init(Quality);
		}
		if(GameSensitivity != null) {
			GameSensitivity.init(Sensitivity);
		}
		if(GameEveryplay != null) {
			GameEveryplay.init(EveryPlay);
		}	
	}

	/// <summary>
	/// Copies setting values from appropriate receivers
	/// </summary>
	private void readSettings ()
	{
		if(GameSound != null) {
			SoundVolume = GameSound.floatValue;
		}
		if(GameMusic != null) {
			MusicVolume = GameMusic.floatValue;
		}
		if(GameQuality != null) {
			// Quality and replay values come from the parent's float and are truncated to int.
			Quality = (int)GameQuality.floatValue;
		}
		if(GameSensitivity != null) {
			Sensitivity = GameSensitivity.floatValue;	
		}
		if(GameEveryplay != null) {
			EveryPlay = (int)GameEveryplay.floatValue;
		}
	}

	/// <summary>
	/// Loads all stored values from PlayerPrefs 
	/// </summary>
	private void loadSettings ()
	{
		MusicVolume = PrefsKeysMain.getMusicVolume ();
		SoundVolume = PrefsKeysMain.getSoundVolume ();
		Quality 	= PrefsKeysMain.getQuality ();
		Sensitivity	= PrefsKeysMain.getSensitivity ();
		// Replays are stored as a bool but kept here as 0 or 1 to match the checkbox receiver.
		EveryPlay 	= (PrefsKeysMain.getReplaysOn () == true) ? 1 : 0;
	}

	/// <summary>
	/// Saves all stored values to PlayerPrefs and applied it to the game 
	/// </summary>
	private void saveSettings ()
	{
		PrefsKeysMain.setMusicVolume (MusicVolume);
		PrefsKeysMain.setSoundVolume (SoundVolume);
		PrefsKeysMain.setQuality (Quality);
		PrefsKeysMain.setSensitivity (Sensitivity);
		PrefsKeysMain.setReplaysOn(EveryPlay == 1);
		
		applySettings (MusicVolume, SoundVolume, Quality, EveryPlay == 1);
	}

	/// <summary>
	/// Applies settings to Quality, Sound and Everyplay
	/// </summary>
	/// <param name="musicVolume_">Music volume value</param>
	/// <param name="soundVolume_">Sound volume value (0 mutes sound effects)</param>
	/// <param name="qualityLevel_">Quality value to be set</param>
	/// <param name="enableEveryplay_">Everyplay value to be set (set to true if EveryPlay is enabled)</param>
	public static void applySettings (float musicVolume_, float soundVolume_, int qualityLevel_, bool enableEveryplay_)
	{
		// Only sound volume is applied; a sound volume of exactly 0 mutes effects, and music
		// volume is not used.
		SoundManager.MuteSFX (soundVolume_ == 0 ? true : false);
		QualitySettings.SetQualityLevel (qualityLevel_);
		PrefsKeysMain.setReplaysOn (enableEveryplay_);	
	}

	/// <summary>
	/// Applies stored settings once
	/// </summary>
	public static void applySettingsFromPrefs ()
	{
		// Runs once per application session because the flag is static.
		if (isInited == false) {
			applySettings (PrefsKeysMain.getMusicVolume (), PrefsKeysMain.getSoundVolume (), PrefsKeysMain.getQuality (), PrefsKeysMain.getReplaysOn (false));
			isInited = true;
		}
	}
	
	public void exit ()
	{
		// Values must be read from the controls before saving, or stale loaded values are written
		// back.
		readSettings ();
		saveSettings ();
		Application.LoadLevel (SceneManager.mainMenu);
	}
}
