using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class PopupController : MonoBehaviour
{	
	/// <summary>
	/// Seconds, in real time, that the info popup stays hidden between two queued popups.
	/// </summary>
	private const float SHOW_INFO_POPUP_TIME = 0.5f;

	private bool popUpIsVisible = false;
	private bool infoPopUpIsVisible = false;
	private bool socialPopUpIsVisible = false;
	
	public RecordPopup recordPopup;
	public PausePopup pausePopup;
	public PopupInfo infoPopup;
	public PopupInfoPriority currentInfoPopup;
	public TipPopup tipPopup;
	public SocialPopupController socialPopup;
	public UnlockLevelPopup unlockLevelPopup;
	
	public PanelAnimationInfo PopupBackground;
	
	public List<PopupInfoPriority> infoPopupsPriorityList;
	
	public GuiBindings guiBindings;
	
	private bool isFirstTime;
	
	public TimeToUpgradeCharacter timeToUpgrade;

	// Use this for initialization
	void Start ()
	{
		// The queue is created in Start; setInfoData called before Start throws on the null list.
		infoPopupsPriorityList = new List<PopupInfoPriority> ();
		isFirstTime = true;
		
		popUpIsVisible = false;
		infoPopUpIsVisible = false;		

		//RESOURCES
		transform.Find ("RecordPanel/GUI/Resources").gameObject.SetActive (false);
		//SHARE
		transform.Find ("RecordPanel/GUI/StaticElements/Background/BackgroundAnimation/GUI/Share").gameObject.SetActive (false);
		transform.Find ("RecordPanel/GUI/StaticElements/Background/BackgroundAnimation/GUI/ShareWithFriends").gameObject.SetActive (false);
		//SHARE ANIMATION
		transform.Find ("RecordPanel/GUI/Buttons/AnimationTwitter").gameObject.SetActive (false);
		transform.Find ("RecordPanel/GUI/Buttons/AnimationFacebook").gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Sets the info popup parameters.
	/// </summary>
	/// <param name='closeType'>
	/// If a popup is closed with OK/CONTINUE, it's required to press a button. If it is on a delay it's not required to press anything
	/// </param>
	/// <param name='text'>
	/// Text that will appear in the popup
	/// </param>
	/// <param name='picture'>
	/// Picture, decide which icon needs to be loaded
	/// </param>
	/// <param name='priority'>
	/// priority handles in which order to display the popup, lower numbers are shown first
	/// </param>	
	/// <param name='titleOnly'>
	/// This is used for popups with almost no text and just one title (that has to be vertically centered)
	/// </param>
	/// <param name='args'>
	/// The callback receives 1 argument must remember to cast it to PopupController
	/// </param>
	public void setInfoData (PopupInfo.infoPopupCloseType closeType, string text, PopupInfo.infoPopupPictureType picture, int priority = PopupInfoPriority.POPUP_PRIOTITY_LOW, bool titleOnly = false, PopupCallbackManager.popupCallbackMethod callbackMethod = null, params object[] args)
	{
		StaticHelpers.Log("PopupController, setInfoData(), Popup: " + picture);
		
		// Default priority is 50; a lower value is shown sooner.
		infoPopupsPriorityList.Add (new PopupInfoPriority (priority, closeType, text, picture, titleOnly, callbackMethod, args));		
		
		//order the list so that the lower numbers (higher priority) are first
		infoPopupsPriorityList = infoPopupsPriorityList.OrderBy (x => x.Priority).ToList ();
		
		// The first queued item is promoted to current right away, so current is not compared with
		// later, more urgent entries.
		if (currentInfoPopup == null) {
			StaticHelpers.Log ("PopupController, setInfoData(), currentPopup == null");
			currentInfoPopup = infoPopupsPriorityList [0];
			infoPopupsPriorityList.RemoveAt (0);
		}
	}
	
	public void showInfoPopup (bool show)
	{
		if (show) {
			if (currentInfoPopup != null) {
				
                // if required show nigth mode tutorial
                if (currentInfoPopup.Picture == PopupInfo.infoPopupPictureType.NewLevelUnlocked_House_0_0_NIGHT)
                {
                    AnalyticsTutorials.nightModeUnlockedLevelDisplayed();
                }
				
				infoPopup.setInfoData (currentInfoPopup);
				showPopupBackground (true);
				infoPopup.showPopup (true);	
				// Current is cleared once shown so the next showPopupInQueue takes the head of the
				// list.
				currentInfoPopup = null;
				infoPopUpIsVisible = true;

				// The tip is hidden so it never overlaps an info popup.
				hideTipPopup ();
			}
		} else {
			infoPopup.showPopup (false);
			infoPopUpIsVisible = false;
		}
	}
	
	public void showPopupBackground (bool show)
	{
		PopupBackground.Animate (show);	
	}
	
	/// <summary>
	/// Sets the record data.
	/// </summary>
	/// <param name='points'>
	/// if this is only one value, it will only replay the seconds passed value
	/// </param>
	public void setRecordData (int points, int oneStarThreshold, int twoStarThreshol, int threeStarThreshold, int goldAward, int gemAwardFirstStar, int gemAwardSecondStar, int gemAwardThirdStar, int previousRecord, int previousStars, bool isNewRecord, bool showRewardPopup = false, bool rewardInGold = false, int rewardValue = 0)
	{		
		recordPopup.setRecordData (points, oneStarThreshold, twoStarThreshol, threeStarThreshold, goldAward, gemAwardFirstStar, gemAwardSecondStar, gemAwardThirdStar, previousRecord, previousStars, isNewRecord, showRewardPopup, rewardInGold, rewardValue);
	}
	
	public void showRecord (bool show, EveryplayReplayer replayer)
	{
		if (show) {
			// The record screen replaces any info popup and its shared background.
			showInfoPopup (false);
			showPopupBackground (false);

			hideTipPopup ();
		}

		recordPopup.showPopup (show, replayer);
		popUpIsVisible = show;
	}

	public void showPause (bool show, bool everyPlayOn)
	{
		showPopupBackground (show);
		pausePopup.showPopup (show, everyPlayOn);
		showInfoPopup (false);
		popUpIsVisible = show;

		hideTipPopup ();
	}
	
	public bool showPopupInQueue ()
	{
		// Returns true only when a popup is pending and none is on screen; while one is visible
		// this returns false even with a queue.
		if (currentInfoPopup != null || infoPopupsPriorityList.Count > 0) {
			if (!infoPopUpIsVisible) {
				StartCoroutine (showNextQueuedPopup ());
				return true;
			}
		} else {
			return false;
		}
		
		return false;
	}
	
	public IEnumerator showNextQueuedPopup ()
	{
		// Closes the current popup and waits so the next one animates in afresh.
		infoPopup.showPopup (false);
		showPopupBackground (false);
		
		float startTime = Time.realtimeSinceStartup;
		// Real time so the gap also passes while the game is paused.
		while (Time.realtimeSinceStartup < startTime + SHOW_INFO_POPUP_TIME) {
			yield return null;
		}
		
		if (currentInfoPopup != null) {						
			showInfoPopup (true);
			showPopupBackground (true);
		} else {
			if (infoPopupsPriorityList.Count > 0) {
				currentInfoPopup = infoPopupsPriorityList [0];
				infoPopupsPriorityList.RemoveAt (0);
				
				showInfoPopup (true);
				showPopupBackground (true);
			} else {
				showInfoPopup (false);
				showPopupBackground (false);
				
				// With an empty queue the visible flag is cleared so later calls can show new
				// popups.
				infoPopUpIsVisible = false;
			}
		}
	}

	public void infoPopupYesPressed ()
	{
		// The flag is cleared before the callback, so a callback that queues a popup can show it.
		infoPopUpIsVisible = false;
		infoPopup.callbackIfExist ();
		
		// Both buttons resume the game; only yes runs the popup's callback.
		guiBindings.resumePressed ();
	}
	
	public void infoPopupNoPressed ()
	{
		infoPopUpIsVisible = false;
		guiBindings.resumePressed ();
	}
	
	public void showTip (bool isTimeChallenge, bool closeWithOk, string text, float autoFadeDuration = 0, PopupCallbackManager.popupCallbackMethod callbackMethod = null, params object[] args)
	{
		if (isTimeChallenge) {
			tipPopup.showTimeChallengeTip (closeWithOk, text, callbackMethod, args);
		} else {
			tipPopup.showTip (closeWithOk, text, autoFadeDuration, callbackMethod, args);
		}
	}
	
	public void hideTipPopup ()
	{		
		tipPopup.hideTip ();		
	}
	
	public void showUnlockLevelPopup (LevelParams levelToUnlock, LevelParams levelRequired, int starsRequired){
		unlockLevelPopup.showLockedDoorPopup(levelToUnlock, levelRequired, starsRequired);		
	}

	public void hideUnlockLevelPopup (){
		unlockLevelPopup.hideLockedDoorPopup();
	}
	
	public void showSocialPopup (string text, bool showYesNoButtons, bool showOkButton, int reward = 0, bool rewardInGold = true)
	{
		// Visibility is tracked here and not read from the popup, so hiding it by another path
		// leaves this flag set.
		socialPopUpIsVisible = true;
		socialPopup.showPopup (text, showYesNoButtons, showOkButton, reward, rewardInGold);
	}
		
	public void hideSocialPopup ()
	{	
		socialPopUpIsVisible = false;
		socialPopup.hidePopup ();
	}
	
	public bool isSocialPopupVisible ()
	{	
		return socialPopUpIsVisible;
	}
	
	public void hideRewardPopup ()
	{
		recordPopup.hideRewardPopup ();
	}
	
	#region upgradecharacter
	public void showUpgradeCharacterPopup(){
		showInfoPopup (false);
		showPopupBackground(false);
		hideTipPopup();
		// Closes pause as well, leaving only the upgrade popup visible.
		showPause(false, false);
		timeToUpgrade.show();
	}
	
	public void hideCharacterPopup (){
		timeToUpgrade.hide();
	}
	#endregion
	
}
