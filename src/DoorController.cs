/*
 * Tracks which door trigger the player is standing in and decides what the GUI shows. An unlocked
 * target level gets an interaction button. A locked one gets, depending on the door's flags,
 * either the button or a popup listing the unlock requirements, and the popup also pauses play.
 * Doors report entries and exits here. Other code reads GoToLevelData and the display flags, and
 * can block map doors or one level's doors.
 */
using UnityEngine;

public class DoorController : MonoBehaviour 
{
	public LayerMask playerLayer;	
	public GameGUIController guiController;
	
	public Doors activeDoors;
	public LevelData goToLevelData;
	
	private bool popupWasDisplayed;
	private bool buttonWasDisplayed;
	
	private bool mapDoorsEnabled;
	
	public void doorsEntered(Doors doors)
	{
		activeDoors = doors;
		goToLevelData = Levels.Instance.getLevelData(doors.levelToOpen);
		
		if ( activeDoors != null )
		{
			// Map doors stay silent until setMapDoorsEnabled(true). Blocked doors and doors
			// entered during a parent switch or an active interaction leave activeDoors set but
			// show nothing.
			if ( goToLevelData.levelParams.type == PrefsKeys.LevelType.Map && !mapDoorsEnabled )
			{
				return;
			}

			// Only type and number are compared, so every part of the disabled level is blocked.
			if ( levelToDisable != null && 
				( goToLevelData.levelParams.type == levelToDisable.type && 
				 goToLevelData.levelParams.number == levelToDisable.number))
			{
				return;		
			}
			
			
			if ( GameState.Instance.parentSwitched || InteractionController.Instance.activeInteraction != null)
				return;
		}

		
		if (goToLevelData.levelPrefs.unlocked)
		{
			guiController.showDoorInteractionButton(true);
			buttonWasDisplayed = true;
		}
		else
		{
			// The popup opens by itself when the door was seen before and autoDisplayNextTime is
			// set, or was never seen and autoDisplayFirstTime is set; otherwise only the button
			// shows.
			if ( ( doors.hasBeenDisplayed && doors.autoDisplayNextTime ) ||  
				 ( !doors.hasBeenDisplayed && doors.autoDisplayFirstTime ))
			{
				showUnlockPopup(activeDoors.levelToOpen);
				
				doors.saveDisplayed();
				
				popupWasDisplayed = true;
				buttonWasDisplayed = true;
			}
			else
			{
				guiController.showDoorInteractionButton(true);
				buttonWasDisplayed = true;
			}
		}
	}
	
	public void showUnlockPopup(LevelParams level)
	{
		LevelUnlockRequirments levelUnlockReq = new LevelUnlockRequirments(activeDoors.levelToOpen, 0, 0);
		
		if ( findUnlockRequirements(level,out levelUnlockReq) )
		{
			guiController.showDoorInteractionPopup(activeDoors.levelToOpen, levelUnlockReq.level, levelUnlockReq.stars );
			
			guiController.hideHud();
			// A tiny positive time scale slows scaled game time almost to a stop.
			Time.timeScale = (float) 0.0000001;
			GameState.Instance.pausedGame = true;
			
			popupWasDisplayed = true;
			buttonWasDisplayed = true;
		}		
	}
	
	
	private bool findUnlockRequirements(LevelParams levelToUnlock, out LevelUnlockRequirments unlockRequirements)
	{
		unlockRequirements = new LevelUnlockRequirments(levelToUnlock, 0,0);
		
		// The out value from Levels replaces the one built above. When no requirements are found,
		// no popup opens.
		if ( Levels.Instance.findUnlockRequirements(levelToUnlock, out unlockRequirements) )
		{
			return true;
		}

		return false;
	}
	
	public void doorsExit(Doors doors)
	{
		// Exits from any door other than the active one are ignored, so overlapping triggers do
		// not clear each other's state.
		if ( doors == activeDoors)
		{
			activeDoors = null;
			goToLevelData = null;
			guiController.showDoorInteractionButton(false);	
			popupWasDisplayed = false;
			buttonWasDisplayed = false;
		}
	}
	
	public LevelData GoToLevelData
	{
		get {return goToLevelData;}
	}
	
	public bool PopupWasDisplayed
	{
		get { return popupWasDisplayed;}
		set { popupWasDisplayed =value;}
	}
	
	public bool ButtonWasDisplayed
	{
		get { return buttonWasDisplayed;}
		set { buttonWasDisplayed =value;}
	}
	
	private LevelParams levelToDisable;
	
	/// <summary>
	/// Only one level can be blocked at a time. Disabling another level replaces it, and enabling
	/// clears it whatever level is passed.
	/// </summary>
	public void enableDoors(bool enable, LevelParams level = null)
	{
		if ( enable == true )
		{
			levelToDisable = null;
		}
		else
		{
			levelToDisable = level;
		}
	}
	
	public void setMapDoorsEnabled(bool enabled)
	{
		mapDoorsEnabled = enabled;
	}
	

}
