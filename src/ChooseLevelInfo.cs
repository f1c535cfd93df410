/*
 * Shows a level entry's earned stars and best score, and keeps the LevelParams it stands for.
 */
using UnityEngine;

public class ChooseLevelInfo : MonoBehaviour {
	
	public UISprite[] stars;
	public UILabel record;
	
	public LevelParams level;
	
	// Use this for initialization
	void Start () {

	}

	public void setLevelData(int stars, int record, LevelParams level) {
		
		// With 3 sprites and stars = 2, sprites 0 and 1 show and sprite 2 hides; a count at or
		// above the length shows them all.
		for(int i=0; i<this.stars.Length; i++){
			if (i < stars) {
				this.stars[i].enabled = true;
			} else {
				this.stars[i].enabled = false;
			}
		}
		
		this.record.text = Localization.Get("your score") + ": " + record;
		
		this.level = level;
	}
	
}
