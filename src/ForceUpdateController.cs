using UnityEngine;

/// <summary>
/// The "update the game" popup of the main menu, shown when the installed version is one of the
/// versions the backend forces to update.
/// </summary>
public class ForceUpdateController : MonoBehaviour {

	public GameObject panel;
	public UILabel infoLabel;

	/// <summary>
	/// versions is a comma-separated list of version numbers, e.g. "2000,2050"; returns whether the
	/// current version is in it and the popup was shown.
	/// </summary>
	public bool showForceUpdatePopup(string versions)
	{
		string currentVersion = PrefsKeysMain.getCurrentVersion().ToString();

		foreach(string version in versions.Split(',')) {
			if(version.Trim() == currentVersion) {
				infoLabel.text = Localization.Get("please update the game");
				NGUITools.SetActive(panel, true);
				return true;
			}
		}

		return false;
	}

	public void updatePressed()
	{
		Application.OpenURL(GlobalURLs.getGameLinkWithPlatform());
	}

	public void closePressed()
	{
		NGUITools.SetActive(panel, false);
	}
}
