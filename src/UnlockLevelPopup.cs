/*
 * Fills and animates a popup for a locked level. It shows the required level's icon and number,
 * the name and gem cost of the level to unlock, and a picture for that level. panelAnimation is
 * fetched in Start, so showLockedDoorPopup and hideLockedDoorPopup depend on Start having run
 * first.
 */
using Prime31;
using UnityEngine;

public class UnlockLevelPopup : MonoBehaviour {
	private	const	string	HOUSE_NUMBER	= "cat_sim_levels_";
	
	private PanelAnimationInfo panelAnimation;
	public	UISprite	levelIconHouse;
	public	UISprite	levelIconGarden;
	public	UISprite	levelIconFloor1;
	public	UISprite	levelIconFloor2;
	public	UILabel	levelNumber;
	public	UILabel	levelToUnlockName;
	public	UILabel	levelToUnlockCost;
	public	LevelParams	levelToUnlcok;
	public	LevelParams	levelRequired;
	public	int	gemsToUnlock;

	public PopupInfo.PopupPictures[] pictures;

	// Use this for initialization
	void Start () {
		this.panelAnimation = this.GetComponent<PanelAnimationInfo>();
	}

	public void showLockedDoorPopup(LevelParams levelToUnlock, LevelParams levelRequired, int starsRequired) {
		this.panelAnimation.Animate(true);
		LevelData levelToUnlockData = Levels.Instance.getLevelData(levelToUnlock);
		LevelData levelRequiredData = Levels.Instance.getLevelData(levelRequired);
		// The icon and number come from levelRequired, while the name, cost and picture come from
		// levelToUnlock.
		setLevelIcon(levelRequired.type, levelRequired.number, levelRequired.partNumber);
		this.levelToUnlockName.text = levelToUnlockData.displayName;
		this.levelToUnlockCost.text = levelToUnlockData.gems.ToString();
		gemsToUnlock = levelToUnlockData.gems;
		this.levelToUnlcok = levelToUnlock;
		this.levelRequired = levelRequired;

		showLevelRender(this.levelToUnlcok);
	}

	private void showLevelRender(LevelParams level) {
		PopupInfo.infoPopupPictureType type = PopupInfo.levelParamsToPopupPictureType(level);
		// Every entry is switched, so only pictures whose pictureType matches stay active and any
		// picture shown before is hidden.
		for(int i = 0; i < pictures.Length; ++i) {
			if(pictures[i].pictureType == type) {
				NGUITools.SetActive(pictures[i].Picture, true);
			} else {
				NGUITools.SetActive(pictures[i].Picture, false);
			}
		}
	}

	public void hideLockedDoorPopup() {
		this.panelAnimation.Animate(false);
	}
	
	private void setLevelIcon(PrefsKeys.LevelType level, int levelNumber, int levelPart)
	{
		// The CAT helper keeps its results in shared static fields, so they are read back right
		// after the update, before any other call can change them.
		UnlockLevelHelper_CAT.updateLevelData(level, levelNumber, levelPart);

		this.levelNumber.text 		= UnlockLevelHelper_CAT.levelNumber.ToString();
		this.levelIconHouse.enabled	 	= UnlockLevelHelper_CAT.levelIconHouse;
		this.levelIconGarden.enabled 	= UnlockLevelHelper_CAT.levelIconGarden;
		this.levelIconFloor1.enabled	= UnlockLevelHelper_CAT.levelIconFloor1;
		this.levelIconFloor2.enabled 	= UnlockLevelHelper_CAT.levelIconFloor2;

		StaticHelpers.Log("UnlockLevelPopups, setLevelIcon(), levelNumber: " + UnlockLevelHelper_CAT.levelNumber);
	}
}
