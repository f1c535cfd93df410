using UnityEngine;

/// <summary>
/// The level choice: each level's tile shows its saved stars and record; a tile's press keeps
/// it as the chosen level and starts it when it is unlocked, else tells which level opens it.
/// </summary>
public class ChooseLevelController : MonoBehaviour {

	public LevelSelectPrefs levelList;
	public LevelRequiredPopup levelRequiredPopup;

	void Start()
	{
		foreach (ChooseLevelInfo info in levelList.GetComponentsInChildren<ChooseLevelInfo>())
		{
			info.setLevelData(PrefsKeys.getLevelKeyInt(info.level, PrefsKeys.LevelKey.Stars), PrefsKeys.getLevelKeyInt(info.level, PrefsKeys.LevelKey.Record), info.level);
		}
	}

	public void levelPressed(ChooseLevelInfo info)
	{
		levelList.GetComponent<UICenterOnChild>().CenterOn(info.transform);
		levelList.SaveToPrefs();
		if (PrefsKeys.getLevelKeyBool(info.level, PrefsKeys.LevelKey.Unlocked))
		{
			Levels.Instance.loadLevel(info.level, true, false);
		}
		else
		{
			LevelUnlockRequirments required;
			Levels.Instance.findUnlockRequirements(info.level, out required);
			levelRequiredPopup.showPopup(Localization.Get("complete previous time challenge") + " " + Levels.Instance.getLevelData(required.level).displayName, info.level);
		}
	}

	public void backPressed()
	{
		Application.LoadLevel(SceneManager.catCustomization);
	}
}
