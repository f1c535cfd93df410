/*
 * Keeps the player's gold and gem counts in memory, writes them to PrefsKeysMain and passes each
 * change to the GUI controller. Instance looks up a scene object named "GameplayResources" on
 * first use and adds the component if it is missing; it returns null when no such object exists.
 * addGold and addGems raise negative amounts to zero, save, refresh the GUI, optionally play a
 * capped sound and record positive amounts in GeneralStatsCounter. addReward picks a branch by
 * reward type: it unlocks a level or a stuff item and shows a popup outside multiplayer, or it
 * grants money through addGold and addGems. Start fills gfController and the popup texts that
 * addReward reads.
 */
using UnityEngine;
using System;

public class GameplayResources : MonoBehaviour{
	/// <summary>
	/// Cached singleton; Instance fills it lazily, and it stays null until a matching scene object
	/// is found.
	/// </summary>
	static GameplayResources instance;

	/// <summary>
	/// Localized popup texts read by addReward; they stay null until Start runs.
	/// </summary>
	string newLevelText, newCatText, newStuffText;

	int gold = 0;
	int gems = 0;

	public GameGUIController guiController;

	GameflowController gfController;

	public LayerMask playerLayer;

	// Use this for initialization
	void Start(){
		GameObject go = GameObject.Find("GameflowController");
		// When no object has this name, gfController stays null, and the popup calls in addReward
		// depend on it.
		if(go != null){
			gfController = go.GetComponent<GameflowController>();
		}

		newLevelText = Localization.Get("new level unlocked");
		newCatText = Localization.Get("new cat unlocked");
		newStuffText = Localization.Get("new stuff unlocked");
        
	}
	
	
	public static GameplayResources Instance {
		get {
			// The scene lookup only runs while the cache is empty; unlike LevelStatsManager, no
			// object is created when the name is not found.
			if (instance == null) {
				GameObject go = GameObject.Find("GameplayResources");
				if(go != null){
					GameplayResources script = go.GetComponent<GameplayResources>();
					if(script != null){
						instance = script;
					}else{
						instance = go.AddComponent<GameplayResources>();
					}
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// Overwrites the in-memory values from prefs without notifying the GUI.
	/// </summary>
	public void LoadFromPrefs(){
		gold = PrefsKeysMain.getGold(0);
		gems = PrefsKeysMain.getGems(0);
	}

	public void saveResources(bool saveGold, bool saveGems){
		if(saveGold){
			// The clamp also changes the in-memory field, so a gold value of -5 becomes 0 both
			// here and in prefs.
			if(gold < 0){
				gold = 0;
			}
			PrefsKeysMain.setGold(gold);
		}
		if(saveGems){
			if(gems < 0){
				gems = 0;
			}
			PrefsKeysMain.setGems(gems);
		}
	}

	/// <summary>
	/// No clamp and no save, so a negative amount subtracts and the new totals live only in memory
	/// until saveResources runs. The GUI receives the new total and the delta.
	/// </summary>
	public void addResourcesWithoutPrefs(int addedGold, int addedGems){
		gold += addedGold;
		guiController.updateGold(gold, addedGold);
		
		gems += addedGems;
		guiController.updateGems(gems, addedGems);
		TimeToUpgradeController.checkConditions(gold);
	}

	/// <summary>
	/// This overload plays no sound by default, unlike addGems.
	/// </summary>
	public void addGold(int goldToAdd, PrefsKeysMain.ResourcesSource source = PrefsKeysMain.ResourcesSource.None){
		addGold(goldToAdd, false, source);
	}

	public void addGold(int goldToAdd, bool playSound, PrefsKeysMain.ResourcesSource source = PrefsKeysMain.ResourcesSource.None){
		// The clamp means this path can only add. Saving happens before the GUI update, so the
		// stored value matches the one displayed.
		if(goldToAdd < 0){
			goldToAdd = 0;
		}
		gold += goldToAdd;
		saveResources(true, false);
		guiController.updateGold(gold, goldToAdd);
		if(playSound){
			SoundManager.PlayCappedSFX(GAMESounds.goldSound, GAMESounds.CAPPED_ID, SoundManager.Instance.volumeSFX,
			                           SoundManager.Instance.pitchSFX, transform.position);
		}
		// Only positive amounts are counted, so a grant that was clamped to zero leaves no stats
		// entry.
		if(GeneralStatsCounter.Instance != null && goldToAdd > 0){
			GeneralStatsCounter.Instance.addTotalGoldCollected(goldToAdd, source);
		}
	}

	/// <summary>
	/// This overload plays the sound by default, unlike addGold.
	/// </summary>
	public void addGems(int gemsToAdd, PrefsKeysMain.ResourcesSource source = PrefsKeysMain.ResourcesSource.None){
		addGems(gemsToAdd, true, source);
	}

	public void addGems(int gemsToAdd, bool playSound, PrefsKeysMain.ResourcesSource source = PrefsKeysMain.ResourcesSource.None){
		if(gemsToAdd < 0){
			gemsToAdd = 0;
		}
		gems += gemsToAdd;
		saveResources(false, true);
		guiController.updateGems(gems, gemsToAdd);
		if(playSound){
			SoundManager.PlayCappedSFX(GAMESounds.gemSound, GAMESounds.CAPPED_ID, SoundManager.Instance.volumeSFX,
			                           SoundManager.Instance.pitchSFX, transform.position);
		}
		if(GeneralStatsCounter.Instance != null && gemsToAdd > 0){
			GeneralStatsCounter.Instance.addTotalGemsCollected(gemsToAdd, source);
		}
	}

	public void addReward(RewardData reward, PrefsKeysMain.ResourcesSource source = PrefsKeysMain.ResourcesSource.None, bool comboReward = false, bool rewardFirstTime = false){
		// A reward of type None has no effect.
		if(reward.type == RewardData.RewardType.None){
			return ;
		}
		if(reward.type == RewardData.RewardType.Level){ // level
			if(reward.levelParams == null){
				return ;
			}
			// Unlocks only while the Unlocked key reads 0, so a repeated reward for a level that
			// is already open does nothing. Levels then reloads that level from prefs so its
			// in-memory data matches.
			if(PrefsKeys.getLevelKeyInt(reward.levelParams, PrefsKeys.LevelKey.Unlocked, 0) == 0){
				PrefsKeys.setLevelKeyInt(reward.levelParams, PrefsKeys.LevelKey.Unlocked, 1);
				
				Levels.Instance.loadDataFromPrefs(reward.levelParams);
				
				if(GameState.MultiplayerMode){
					Debug.Log("<color=yellow> GamePlayResources, addReward(), RewardType == Level, MULTIPLAYER MODE </color>");
				}
				else{
					// The level counts as the first night-mode level only when type, number and
					// partNumber all match. It then gets an analytics event and a popup whose
					// callback opens level selection. Any other level gets a popup whose callback
					// opens that level, with levelParams passed along.
					if(reward.levelParams.type == Levels.Instance.firstNightModeLevelParams.type && reward.levelParams.number == Levels.Instance.firstNightModeLevelParams.number && reward.levelParams.partNumber == Levels.Instance.firstNightModeLevelParams.partNumber){
						AnalyticsTutorials.nightModeUnlocked();
						gfController.showInfoPopup(PopupInfo.infoPopupCloseType.YesNo, newLevelText, PopupInfo.levelParamsToPopupPictureType(reward.levelParams), 50, false, new PopupCallbackManager.popupCallbackMethod(PopupCallbackManager.openChooseLevel), gfController);
					}else{
						gfController.showInfoPopup(PopupInfo.infoPopupCloseType.YesNo, newLevelText, PopupInfo.levelParamsToPopupPictureType(reward.levelParams), 50, false, new PopupCallbackManager.popupCallbackMethod(PopupCallbackManager.openLevel), reward.levelParams, gfController);
					}
					
				}
				
				
			}
		}else if(reward.type == RewardData.RewardType.Stuff){ // stuff
			// The item is marked unlocked and visible only the first time, so a duplicate reward
			// shows no popup.
			if(!PrefsKeys.getStuffParam(reward.stuffType, reward.stuffIndex, PrefsKeys.StuffKey.Unlocked)){
				PrefsKeys.saveStuffKey(reward.stuffType, reward.stuffIndex, PrefsKeys.StuffKey.Unlocked, true);
				PrefsKeys.saveStuffKey(reward.stuffType, reward.stuffIndex, PrefsKeys.StuffKey.Visible, true);
				
				if(GameState.MultiplayerMode){
					Debug.Log("<color=yellow> GamePlayResources, addReward(). RewardType == Stuff, MULTIPLAYER MODE </color>");
				}else{
					gfController.showInfoPopup(PopupInfo.infoPopupCloseType.Ok, newStuffText, PopupInfo.infoPopupPictureType.NewStuffUnlocked, 50, false, null);
				}
				
				
			}
		}else if(reward.type == RewardData.RewardType.Money){
			int rewardGold = reward.gold;
			int rewardGems = reward.gems;
			// Random.Range for ints excludes its maximum, so the +1 makes the upper bound
			// inclusive: minGold 10 and gold 20 give a value from 10 to 20. A configured amount of
			// zero skips the roll and stays zero.
			if(reward.resourcesRandom){
				if(rewardGold != 0){
					rewardGold = UnityEngine.Random.Range(reward.minGold, reward.gold + 1);
				}
				if(rewardGems != 0){
					rewardGems = UnityEngine.Random.Range(reward.minGems, reward.gems + 1);
				}
			}
			
			// Combo rewards are capped, with separate limits for the first time and for later
			// times. For example, a roll above the cap is reduced to exactly the cap.
			if(comboReward){
				if(rewardFirstTime){
					if(rewardGems > ConfigData.MAX_GEMS_FOR_COMBO_FIRST_TIME){
						rewardGems = ConfigData.MAX_GEMS_FOR_COMBO_FIRST_TIME;
					}
					if(rewardGold > ConfigData.MAX_GOLD_FOR_COMBO_FIRST_TIME){
						rewardGold = ConfigData.MAX_GOLD_FOR_COMBO_FIRST_TIME;
					}
				}else{
					if(rewardGems > ConfigData.MAX_GEMS_FOR_COMBO_NEXT_TIME){
						rewardGems = ConfigData.MAX_GEMS_FOR_COMBO_NEXT_TIME;
					}
					if(rewardGold > ConfigData.MAX_GOLD_FOR_COMBO_NEXT_TIME){
						rewardGold = ConfigData.MAX_GOLD_FOR_COMBO_NEXT_TIME;
					}
				}

			}
			// Only positive amounts are granted, and both are granted with sound.
			if(rewardGold > 0){
				addGold(rewardGold, true, source);
			}
			if(rewardGems > 0){
				addGems(rewardGems, true, source);
			}
		}
	}

	/// <summary>
	/// The setters write the fields directly, with no clamp, no save and no GUI update.
	/// </summary>
	public int Gold {
		get{
			return gold;
		}
		set{
			gold = value;
		}
	}

	public int Gems{
		get{
			return gems;
		}
		set{
			gems = value;
		}
	}
}
