/*
 * Drives the in-game HUD. It slides panel groups in and out through PanelAnimationInfo.Animate,
 * fades the joystick, and passes points, timer, resource and popup requests on to the
 * LabelController and PopupController held in elements. The boolean fields record what was last
 * requested, and interactionOn is read again when the door button takes over or gives back the
 * interaction slot. Each showHud overload sets flags, animates its groups, plays a swipe sound and
 * shows or hides the mission button to match the controls. The ad banner follows the component's
 * enable state, and animationList holds five shake clips set in the inspector.
 */
using System;
using UnityEngine;

public class GameGUIController : MonoBehaviour
{
		/// <summary>
		/// Prefix joined to the enum member name in setInteraction, so the sprite atlas needs one
		/// sprite named with this prefix plus each InteractionType name.
		/// </summary>
		const string INTERACTION_SPRITE_BASE_NAME = "ikona ";
		bool turnControllsOn = false;
		bool turnResourcesOn = false;
		bool turnTimerOn = false;
		bool PointsOn = false;
		bool PauesOn = false;
		/// <summary>
		/// Whether the interaction button should be visible. showDoorInteractionButton reads it to
		/// hide that button while the door button is up and to restore it afterwards.
		/// </summary>
		bool interactionOn = false;
		bool recordOn = false;
		bool pauseOn = false;
		/// <summary>
		/// Backs isShopVissible. Only showInappPanel writes it.
		/// </summary>
		bool shopVissible = false;

		/// <summary>
		/// The HUD's inspector references. Array groups are animated together, e.g. every
		/// ControllsAnimations panel when the controls show.
		/// </summary>
		[Serializable]
		public class GUIElements
		{
				public JoyStickAlphaTween joyStick;
				public PanelAnimationInfo[] ControllsAnimations;
				public PanelAnimationInfo[] TimerAnimation;
				public PanelAnimationInfo[] PointsAnimation;
				public PanelAnimationInfo[] PauseAnimation;
				public PanelAnimationInfo[] ResourceAnimation;
				public PanelAnimationInfo InteractionAnimation;
				public PanelAnimationInfo DoorInteractionAnimation;
				public PanelAnimationInfo InappPanelAnimation;
				public UISprite InteractionSprite;
				public TweenAlpha loadingAnimationTween;
				public LabelController labelController;
				public PopupController popupController;
		}

		public GUIElements elements;
		public EveryplayReplayer replayer;
		/// <summary>
		/// Last type passed to setInteraction.
		/// </summary>
		InteractionController.InteractionType interactionType;

		/// <summary>
		/// fade takes a hide flag: false fades the joystick in, true fades it out. The showHud
		/// overloads pass the negation of their flag for the same reason.
		/// </summary>
		public void showJoystick ()
		{
				elements.joyStick.fade (false);
		}

		public void hideJoystick ()
		{
				elements.joyStick.fade (true);
		}

		/// <summary>
		/// Relies on inspector order: ControllsAnimations needs at least two entries, with index 0
		/// used here and index 1 used by showScratch.
		/// </summary>
		public void showJump ()
		{
				elements.ControllsAnimations [0].Animate (true);
		}

		public void showScratch ()
		{
				elements.ControllsAnimations [1].Animate (true);
		}

		public void showInteraction ()
		{
				elements.InteractionAnimation.Animate (true);
		}

		public void hideMainLoading ()
		{
				// Rewinds the tween before setting its range, so it plays a full 1 to 0 alpha fade
				// over half a second even if it has already run.
				elements.loadingAnimationTween.ResetToBeginning ();
				elements.loadingAnimationTween.from = 1f;
				elements.loadingAnimationTween.to = 0f;
				elements.loadingAnimationTween.duration = .5f;
				elements.loadingAnimationTween.PlayForward ();
		}

		/// <summary>
		/// Touches only the joystick, the control panels and the mission button. Timer, points,
		/// pause, resource and interaction panels keep their current state.
		/// </summary>
		public void showHud (bool controllsOn)
		{
				turnControllsOn = controllsOn;
				elements.joyStick.fade (!turnControllsOn);
				for (int a=0; a<elements.ControllsAnimations.Length; a++) {
						elements.ControllsAnimations [a].Animate (turnControllsOn);
				}
				// The swipe sound plays on every call, even when no panel actually changes state.
				SoundManager.PlayCappedSFX (SoundManager.LoadFromGroup ("swipeGUI"), "gameGUISounds", SoundManager.GetVolumeSFX (), SoundManager.GetPitchSFX ());
				// The mission button tracks the controls: showing controls asks MissionController
				// to try to show it, and hiding them hides it.
				if(controllsOn) MissionController.Instance.tryToShowMissionButton ();
				else MissionController.Instance.hideMissionButton();
		}

		public void showHud (bool controllsOn, bool timmerOn)
		{
				turnControllsOn = controllsOn;
				turnTimerOn = timmerOn;
				elements.joyStick.fade (!turnControllsOn);
				for (int a=0; a<elements.ControllsAnimations.Length; a++) {
						elements.ControllsAnimations [a].Animate (turnControllsOn);
				}
				for (int a=0; a<elements.TimerAnimation.Length; a++) {
						elements.TimerAnimation [a].Animate (turnTimerOn);
				}			
				SoundManager.PlayCappedSFX (SoundManager.LoadFromGroup ("swipeGUI"), "gameGUISounds", SoundManager.GetVolumeSFX (), SoundManager.GetPitchSFX ());
				if(controllsOn) MissionController.Instance.tryToShowMissionButton ();
				else MissionController.Instance.hideMissionButton();
		}

		/// <summary>
		/// Adds the interaction button and stores its flag, so a later
		/// showDoorInteractionButton(false) knows whether to bring it back.
		/// </summary>
		public void showHud (bool controllsOn, bool timmerOn, bool interactionOn)
		{
				turnControllsOn = controllsOn;
				turnTimerOn = timmerOn;
				this.interactionOn = interactionOn;
				elements.joyStick.fade (!turnControllsOn);
				for (int a=0; a<elements.ControllsAnimations.Length; a++) {
						elements.ControllsAnimations [a].Animate (turnControllsOn);
				}
				for (int a=0; a<elements.TimerAnimation.Length; a++) {
						elements.TimerAnimation [a].Animate (turnTimerOn);
				}
				elements.InteractionAnimation.Animate (interactionOn);	
				SoundManager.PlayCappedSFX (SoundManager.LoadFromGroup ("swipeGUI"), "gameGUISounds", SoundManager.GetVolumeSFX (), SoundManager.GetPitchSFX ());
				if(controllsOn) MissionController.Instance.tryToShowMissionButton ();
				else MissionController.Instance.hideMissionButton();
		}

		/// <summary>
		/// The last flag drives the points, pause and resource groups together. The joystick still
		/// follows controllsOn.
		/// </summary>
		public void showHud (bool controllsOn, bool timmerOn, bool interactionOn, bool pausePointsResourcesOn)
		{
				turnControllsOn = controllsOn;
				turnTimerOn = timmerOn;
				this.interactionOn = interactionOn;
				// The chained assignment gives PauesOn, PointsOn and turnResourcesOn all the value
				// of pausePointsResourcesOn.
				PauesOn = PauesOn = PointsOn = turnResourcesOn = pausePointsResourcesOn;
				elements.joyStick.fade (!turnControllsOn);
				for (int a=0; a<elements.ControllsAnimations.Length; a++) {
						elements.ControllsAnimations [a].Animate (controllsOn);
				}
				for (int a=0; a<elements.TimerAnimation.Length; a++) {
						elements.TimerAnimation [a].Animate (turnTimerOn);
				}
				elements.InteractionAnimation.Animate (interactionOn);
				for (int i=0; i<elements.PointsAnimation.Length; i++) {
						elements.PointsAnimation [i].Animate (PointsOn);
				}
				for (int i=0; i<elements.PauseAnimation.Length; i++) {
						elements.PauseAnimation [i].Animate (PauesOn);
				}
				for (int i=0; i<elements.ResourceAnimation.Length; i++) {
						elements.ResourceAnimation [i].Animate (turnResourcesOn);
				}
				SoundManager.PlayCappedSFX (SoundManager.LoadFromGroup ("swipeGUI"), "gameGUISounds", SoundManager.GetVolumeSFX (), SoundManager.GetPitchSFX ());
				if(controllsOn) MissionController.Instance.tryToShowMissionButton ();
				else MissionController.Instance.hideMissionButton();
		}

		/// <summary>
		/// Separates the joystick from the control buttons. For example, showHud(true, false, …)
		/// fades the joystick in while hiding the control panels and the mission button.
		/// </summary>
		public void showHud (bool joystickOn, bool controllsOn, bool timmerOn, bool interactionOn, bool pausePointsResourcesOn)
		{
				turnControllsOn = controllsOn;
				turnTimerOn = timmerOn;
				this.interactionOn = interactionOn;
				PauesOn = PauesOn = PointsOn = turnResourcesOn = pausePointsResourcesOn;
				elements.joyStick.fade (!joystickOn);
				for (int a=0; a<elements.ControllsAnimations.Length; a++) {
						elements.ControllsAnimations [a].Animate (controllsOn);
				}
				for (int a=0; a<elements.TimerAnimation.Length; a++) {
						elements.TimerAnimation [a].Animate (turnTimerOn);
				}
				elements.InteractionAnimation.Animate (interactionOn);
				for (int i=0; i<elements.PointsAnimation.Length; i++) {
						elements.PointsAnimation [i].Animate (PointsOn);
				}
				for (int i=0; i<elements.PauseAnimation.Length; i++) {
						elements.PauseAnimation [i].Animate (PauesOn);
				}
				for (int i=0; i<elements.ResourceAnimation.Length; i++) {
						elements.ResourceAnimation [i].Animate (turnResourcesOn);
				}
				SoundManager.PlayCappedSFX (SoundManager.LoadFromGroup ("swipeGUI"), "gameGUISounds", SoundManager.GetVolumeSFX (), SoundManager.GetPitchSFX ());
				if(controllsOn) MissionController.Instance.tryToShowMissionButton ();
				else MissionController.Instance.hideMissionButton();
		}

		/// <summary>
		/// Passes false for all four flags, so the joystick fades out, every group is hidden and
		/// the mission button is hidden.
		/// </summary>
		public void hideHud ()
		{
				showHud (false, false, false, false);
		}

		/// <summary>
		/// Animates only the resource group and leaves points and pause alone, although showHud
		/// drives all three together.
		/// </summary>
		public void showResources (bool resourcesOn)
		{		
				turnResourcesOn = resourcesOn;
				for (int i=0; i<elements.ResourceAnimation.Length; i++) {
						elements.ResourceAnimation [i].Animate (turnResourcesOn);
				}
		}

		/// <summary>
		/// Only changes the sprite. The button stays hidden until showInteraction(true) or a
		/// showHud call shows it.
		/// </summary>
		public void setInteraction (InteractionController.InteractionType type)
		{
				this.interactionType = type;
				elements.InteractionSprite.spriteName = INTERACTION_SPRITE_BASE_NAME + type.ToString ();
		}

		/// <summary>
		/// Stores the flag before animating. The "event" cue plays only when the button is shown,
		/// never when it is hidden.
		/// </summary>
		public void showInteraction (bool interactionOn)
		{		
				this.interactionOn = interactionOn;
				elements.InteractionAnimation.Animate (interactionOn);
				if (interactionOn)
						SoundManager.PlayCappedSFX ("event", "gameGUISounds", SoundManager.GetVolumeSFX (), SoundManager.GetPitchSFX ());
		}
		
		public void showDoorInteractionPopup (LevelParams levelToUnlock, LevelParams levelRequired, int starsRequired)
		{
				elements.popupController.showUnlockLevelPopup (levelToUnlock, levelRequired, starsRequired);
		}
		
		public void hideDoorInteractionPopup ()
		{
				elements.popupController.hideUnlockLevelPopup ();
		}

		/// <summary>
		/// The door button and the interaction button replace each other. Showing the door button
		/// hides the interaction button if it was on. Hiding the door button shows the interaction
		/// button again only if interactionOn is still true. The door cue uses 0.66 of the SFX
		/// pitch.
		/// </summary>
		public void showDoorInteractionButton (bool show)
		{
				if (show)
						SoundManager.PlayCappedSFX ("event", "gameGUISounds", SoundManager.GetVolumeSFX (), .66f * SoundManager.GetPitchSFX ());
				elements.DoorInteractionAnimation.Animate (show);
				if (show) {
						if (interactionOn) {	
								elements.InteractionAnimation.Animate (false);
						}
				} else {		
						if (interactionOn)
								elements.InteractionAnimation.Animate (interactionOn);
				}
		}

		/// <summary>
		/// Unity's GetComponent returns null if the joystick object has no EasyJoystick component.
		/// </summary>
		public EasyJoystick getJoystick ()
		{
				return elements.joyStick.gameObject.GetComponent<EasyJoystick> ();
		}
		public void updatePoints (int total)
		{
				elements.labelController.updatePoints (total);
		}
		/// <summary>
		/// Builds the small label text as name, " +" and value. For example, ("Coin", 10) gives
		/// "Coin +10".
		/// </summary>
		public void showSinglePoints (int value, string objName, Color color)
		{
				elements.labelController.updateSmallLabel (objName + " +" + value, color);
		}
		public void showSinglePoints (int value, string objName)
		{
				showSinglePoints (value, objName, Color.white);
		}
		/// <summary>
		/// A multiplier of 0 shows the value and any other multiplier replaces it. For example,
		/// value 50 on "Jump" gives "Jump +50" with multiplier 0 and "Jump x3" with multiplier 3.
		/// </summary>
		public void showPartialComboPoints (int value, string objName, int multiplier, Color color)
		{
				elements.labelController.updateMediumLabel (objName + (multiplier == 0 ? " +" + value : " x" + multiplier), color);
		}
	
		public void showPartialComboPoints (int value, string objName, int multiplier)
		{
				showPartialComboPoints (value, objName, multiplier, Color.white);
		}
		public void showCompletedComboLabel (string name, Color color)
		{
				elements.labelController.updateBigLabel (name, color, 40);
		}
		/// <summary>
		/// The two-argument overload defaults to red, while the point labels default to white.
		/// </summary>
		public void showCompletedComboLabel (string name)
		{
				showCompletedComboLabel (name, Color.red);
		}
	
		public void updatePoints (int total, int added)
		{
				elements.labelController.updatePoints (total, added);
		}

		public void updateTimer (string formattedTime, Color color)
		{
				elements.labelController.updateTimer (formattedTime, color);
		}
		
		public void updateGold (int total, int added)
		{
				elements.labelController.updateGold (total, added);
		}
		
		public void updateGems (int total, int added)
		{
				elements.labelController.updateGems (total, added);
		}
		
		public void setResources (int totalGold, int totalGems)
		{
				elements.labelController.setResources (totalGold, totalGems);
		}
		
		/// <summary>
		/// Closes the info popup and its background so the counter is not covered.
		/// </summary>
		public void showCountDown (string text)
		{
				elements.labelController.showCounter (text);
				elements.popupController.showInfoPopup (false);
				elements.popupController.showPopupBackground (false);
		}
		public void hideBigLabel ()
		{
				elements.labelController.fadeBigLabelOut ();
		}
		/// <summary>
		/// Hides the door and interaction buttons whether show is true or false. It leaves
		/// interactionOn as it was, so a later showDoorInteractionButton(false) can restore the
		/// interaction button.
		/// </summary>
		public void showRecord (bool show)
		{
				elements.popupController.showRecord (show, replayer);
				showDoorInteractionButton (false);
				elements.InteractionAnimation.Animate (false);
		}
		public void setRecordData (int points, int oneStarThreshold, int twoStarThreshol, int threeStarThreshold, int goldAward, int gemAwardFirstStar, int gemAwardSecondStar, int gemAwardThirdStar, int previousRecord, int previousStars, bool isNewRecord, bool showRewardPopup = false, bool rewardInGold = false, int rewardValue = 0)
		{
				elements.popupController.setRecordData (points, oneStarThreshold, twoStarThreshol, threeStarThreshold, goldAward, gemAwardFirstStar, gemAwardSecondStar, gemAwardThirdStar, previousRecord, previousStars, isNewRecord, showRewardPopup, rewardInGold, rewardValue);
		}
		/// <summary>
		/// The replayer's answer is used only when pausing. When unpausing, the replayer is hidden
		/// and the pause popup is closed with isReplayValid still false.
		/// </summary>
		public void showPausePopup (bool show)
		{
				bool isReplayValid = false;
				if (show)
						isReplayValid = replayer.showReplayerInPosition (0, true);
				else
						replayer.hideReplayer ();
				elements.popupController.showPause (show, isReplayValid);
		}
		public void showInfoPopup (bool show)
		{
				elements.popupController.showInfoPopup (show);
		}
		public bool showPopupInQueue ()
		{
				return elements.popupController.showPopupInQueue ();
		}
		
		/// <summary>
		/// The callback and its arguments pass straight through, so the PopupController decides
		/// when and how the callback runs.
		/// </summary>
		public void showTip (bool isTimeChallenge, bool closeWithOk, string text, float autoFadeDuration = 0f, PopupCallbackManager.popupCallbackMethod callbackMethod = null, params object[] args)
		{
				elements.popupController.showTip (isTimeChallenge, closeWithOk, text, autoFadeDuration, callbackMethod, args);
		}
		
		public void hideTip ()
		{
				elements.popupController.hideTipPopup ();
		}
		
		public void setInfoData (PopupInfo.infoPopupCloseType closeType, string text, PopupInfo.infoPopupPictureType picture, int priority = PopupInfoPriority.POPUP_PRIOTITY_LOW, bool titleOnly=false, PopupCallbackManager.popupCallbackMethod callbackMethod = null, params object[] args)
		{
				elements.popupController.setInfoData (closeType, text, picture, priority, titleOnly,callbackMethod, args);
		}
		
		public void showSocialPopup (string text, bool showYesNoButtons, bool showOkButton, int reward = 0, bool rewardInGold = true)
		{
				elements.popupController.showSocialPopup (text, showYesNoButtons, showOkButton, reward, rewardInGold);
		}
		
		public void hideSocialPopup ()
		{
				elements.popupController.hideSocialPopup ();
		}

		public bool isSocialPopupVisible ()
		{
				return elements.popupController.isSocialPopupVisible ();
		}

		/// <summary>
		/// Records visibility before starting the animation, so isShopVissible reports the
		/// requested state while the panel is still moving.
		/// </summary>
		public void showInappPanel (bool show)
		{
				shopVissible = show;
				elements.InappPanelAnimation.Animate (show);
		}

		public bool isShopVissible ()
		{
				return shopVissible;
		}

		public void hideRewardPopup ()
		{
				elements.popupController.hideRewardPopup ();
		}

		/// <summary>
		/// The first force flag that is set picks the analytics event, and the first character wins
		/// if both are set. If neither flag is set, an error event is logged. The upgrade popup
		/// opens in every case.
		/// </summary>
		public void showUpgradeCharacterPopup ()
		{
				if (TimeToUpgradeController.forceFirstCharacter) {
						AnalyticsTutorials.timeToUpgradeDisplayed (1);
				} else if (TimeToUpgradeController.forceSecondCharacter) {
						AnalyticsTutorials.timeToUpgradeDisplayed (2);
				} else {
						AnalyticsTutorials.timeToUpgradeDisplayedError ();		
				}
				elements.popupController.showUpgradeCharacterPopup ();
		}
		
		public void hideCharacterPopup ()
		{
				elements.popupController.hideCharacterPopup ();
		}

		/// <summary>
		/// GameObject.Find returns only active objects, so this anchor must be active and present
		/// when Start runs, or the SetActive call throws.
		/// </summary>
		public void Start() {
				GameObject.Find ("ButtonResourcesAnchor").SetActive (false);
		}
		
		/// <summary>
		/// The banner is hidden whenever this HUD is disabled and brought back in OnEnable.
		/// </summary>
		public void OnDisable ()
		{
				AMenu.mInstance.hideBanner ();
		}
		
		public void OnEnable ()
		{
				// The banner is shown on enable only when AMenu.ads_ctr is false.
				if (!AMenu.ads_ctr) {
						AMenu.mInstance.showBanner (1, 1);
				}
		}


}
/// <summary>
/// Inspector-filled set of five shake clips. The empty constructor leaves every clip null until
/// assigned.
/// </summary>
[Serializable]
public class animationList {
		
		public AnimationClip shakeTop;
		public AnimationClip shakeDown;
		public AnimationClip shakeLeft;
		public AnimationClip shakeRight;
		public AnimationClip shakeScale;
		
		public animationList() {
				
		}	
}
