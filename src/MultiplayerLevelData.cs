/*
 * Fills one level button from the level's saved prefs and data, choosing between an unlocked look
 * and a locked, grey-scale look that shows the gem price to unlock.
 */
using UnityEngine;

public class MultiplayerLevelData : MonoBehaviour {

	public UISprite buttonSprite;
	public  UILabel houseNumber;
	public UISprite levelIcon;

	public LevelParams level;
    public UILabel levelName;
    public PanelAnimationInfo buyLevelButton;
    public UILabel unlockPrice;


    private const string GREY_SCALE = "_g";
    private const string UNLOCKED_LEVEL_SPRITE_NAME = "cat_sim_levels_circle_glow_blue";
    private string baseIconName;
    

	void Start () {
		setDataFromPrefs (level, buttonSprite);
	}
	
	/// <summary>
	/// Runs the same refresh as Start, so calling it after the prefs change redraws the button.
	/// </summary>
	public void updateData(){
		setDataFromPrefs (level, buttonSprite);
  	}
	
	void setDataFromPrefs(LevelParams level, UISprite buttonSprite)
	{
		LevelPrefs levelPrefs = Levels.Instance.getLevelPrefs(level);
		int stars = levelPrefs.stars;
		bool unlocked = levelPrefs.unlocked;
		bool played = levelPrefs.played;
		int record = levelPrefs.record;

        LevelData levelData = Levels.Instance.getLevelData(level);
	  
        levelName.text = levelData.displayName;
        if (baseIconName == null) baseIconName = levelIcon.spriteName;

		if (unlocked){
			buttonSprite.spriteName = UNLOCKED_LEVEL_SPRITE_NAME;
			levelIcon.spriteName = baseIconName;
            buyLevelButton.Animate(false, false);
		}else{
            // Dark grey outline for locked levels: 52/255, about 0.2, on each channel.
            houseNumber.effectColor = new Color(52.0f/255.0f, 52.0f / 255.0f, 52.0f / 255.0f);
            // Locked levels switch to the grey-scale sprite by adding "_g" to the original icon
            // name, so repeated calls always give the same name.
            levelIcon.spriteName = baseIconName + GREY_SCALE;
            buyLevelButton.Animate(true, false);
            // The unlock price is the gems value from the level's LevelData.
            unlockPrice.text = levelData.gems.ToString();
		}
	}
}
