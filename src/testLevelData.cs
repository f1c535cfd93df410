/*
 * Sets up a level scene started directly. Awake can load saved level data, write test selections
 * when no LoadingController exists and start ads. It then either loads thisLevelParams or only
 * marks that level active and hides LoadingPanel.
 */
using UnityEngine;

public class testLevelData : MonoBehaviour
{
	public bool useTestData;

	public int selectedCat;

	public int selectedHat = -1;

	public int selectedCollar = -1;

	public int selectedGlasses = -1;

	public bool useTestLevelLoading;

	public LevelParams thisLevelParams;

	public bool timeChallenge;

	private void Awake()
	{
		if (this.useTestData)
		{
			Levels.Instance.loadDataFromPrefs();
			// The selections are written only when there is no LoadingController.
			if (LoadingController.Instance == null)
			{
				PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Character, this.selectedCat);
				PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Hat, this.selectedHat);
				PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Collar, this.selectedCollar);
				PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Glasses, this.selectedGlasses);
			}
			AdvancedAds.Instance.Init();
		}
		// Without test level loading, the level is only marked active; nothing is loaded.
		if (this.useTestLevelLoading)
		{
			if (LoadingController.Instance == null)
			{
				Levels.Instance.loadLevel(this.thisLevelParams, true, this.timeChallenge);
				PrefsKeys.setTimeChallengeActive(this.timeChallenge);
			}
		}
		else
		{
			Levels.Instance.activeLevelIndex = Levels.Instance.getLevelIndex(this.thisLevelParams);
			Levels.Instance.isLevelActive = true;
			GameObject loadingPanel = GameObject.Find("LoadingPanel");
			if (loadingPanel != null)
			{
				loadingPanel.SetActive(false);
			}
		}
	}
}
