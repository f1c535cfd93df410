using UnityEngine;

/// <summary>
/// Writes the main prefs at each start, before anything reads them: the versions, and on the first
/// start of an install the starting values.
/// </summary>
public class MainPrefsInitializer : MonoBehaviour {

	public void initializeAll()
	{
		// The version stored by the previous start becomes the last version, so it stays 0 through
		// the first start of an install and holds the old version through the first start after an
		// update (SecondSplashScreen and the return-session reports read it that way).
		int previousVersion = PrefsKeysMain.getLaunchedVersion(0);
		PrefsKeysMain.setLastVersion(previousVersion);
		PrefsKeysMain.setLaunchedVersion(PrefsKeysMain.getCurrentVersion());

		if (previousVersion != 0)
		{
			return;
		}

		// First start of this install: what the getters give now (their starting values, or what
		// was already stored) is written down, so a later build with other defaults leaves it as
		// it was.
		PrefsKeysMain.setFirstVersion(PrefsKeysMain.getFirstVersion());
		PrefsKeysMain.setFirstLaunch(PrefsKeysMain.getFirstLaunch());
		PrefsKeysMain.setAdsEnabled(PrefsKeysMain.getAdsEnabled());
		PrefsKeysMain.setGold(PrefsKeysMain.getGold());
		PrefsKeysMain.setGems(PrefsKeysMain.getGems());
		PrefsKeysMain.setMusicVolume(PrefsKeysMain.getMusicVolume());
		PrefsKeysMain.setSoundVolume(PrefsKeysMain.getSoundVolume());
		PrefsKeysMain.setQuality(PrefsKeysMain.getQuality());
		PrefsKeysMain.setReplaysOn(PrefsKeysMain.getReplaysOn());
		PrefsKeysMain.setTimeMilestone(PrefsKeysMain.getTimeMilestone());
	}
}
