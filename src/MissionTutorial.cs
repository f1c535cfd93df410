/*
 * Steps the player through a first mission with timed tap-icon hints. startTutorial shows a
 * blocker and a popup. The UI then calls showPanel, claimPressed, missionClaimed and
 * finishTutorial in that order, and each call stops the previous hint coroutine and starts the
 * next. Every wait uses real time, so it still runs when the game's time scale is 0. Tap positions
 * are given relative to half the GUI anchor.
 */
using UnityEngine;
using System.Collections;

public class MissionTutorial : MonoBehaviour {

	static MissionTutorial instance;
	
	/// <summary>
	/// Awake sets the instance. The getter only searches the scene and returns null when no
	/// component exists.
	/// </summary>
	public static MissionTutorial Instance {
		get {
			if(instance == null) {
				instance = FindObjectOfType(typeof (MissionTutorial)) as MissionTutorial;
			}
			return instance;
		}
	}

	public MissionTutorialGUI tutorialGUI;

	bool tutorialStarted= false;

	void Awake() {
		instance = this;
	}

	public void startTutorial() {
		
			tutorialStarted = true;
			
			showTouchBlocker(true);
			tutorialGUI.firstMissionPopup.transform.localPosition = MissionGUISpawner.getAnchor()/2f;
			showFirstMissionPopup(true);
			// Coroutines are started by name so that the later StopCoroutine calls by name can
			// stop them.
			StartCoroutine("tutorialFirstStep");

	}
	
	public void showPanel() {
		
		StopCoroutine("tutorialFirstStep");
		showTapIcon(false);
		StartCoroutine("showTapClaimButton");
	}
	
	public void claimPressed() {
		
		StopCoroutine("showTapClaimButton");
		showTapIcon(false);
	}
	
	public void missionClaimed() {

		MissionGUIController.Instance.enableCloseCollider(true);
		StartCoroutine("showTapCloseButton");
	}
	
	public void finishTutorial() {
		
		StopCoroutine("showTapCloseButton");
		showTouchBlocker(false);
		showTapIcon(false);
		tutorialStarted = false;
	}
	
	IEnumerator tutorialFirstStep()
	{
		// The close collider stays off until missionClaimed turns it back on, which keeps the
		// player from closing the panel mid-tutorial.
		MissionGUIController.Instance.enableCloseCollider(false);

		float time= Time.realtimeSinceStartup;
		// The sequence waits 2 s and hides the popup, waits 1 s and shows the mission button, then
		// waits 1 s and points the tap icon at it.
		while(Time.realtimeSinceStartup < time + 2f) 
		{
			yield return null;	
		}
		showFirstMissionPopup(false);

		time= Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < time + 1f) 
		{
			yield return null;	
		}

		MissionGUIController.Instance.showMissionButton(true);

		time= Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < time + 1f) 
		{
			yield return null;	
		}

		moveTapAnchor(MissionGUIController.Instance.getMissionButtonPosition() - MissionGUISpawner.getAnchor()/2f);
		showTapIcon(true);
	}

	IEnumerator showTapClaimButton() {
		
		float time = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < time + 1f) 
		{
			yield return null;	
		}
		
		// Targets the first mission entry's claim button, shifted 40 units right.
		moveTapAnchor(StaticHelpers.getObjectRealPosition(MissionGUIController.Instance.missions[0].claimButtonSprite.transform) - MissionGUISpawner.getAnchor()/2f + new Vector3(40, 0, 0));
		showTapIcon(true);
	}
	
	IEnumerator showTapCloseButton() {
		
		float time= Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < time + 1f) 
		{
			yield return null;	
		}
		
		moveTapAnchor(MissionGUIController.Instance.getClosePosition() - MissionGUISpawner.getAnchor()/2f);
		showTapIcon(true);
	}

	[System.Serializable]
	public class MissionTutorialGUI{

		public UISprite tapIconSprite;

		public PanelAnimationInfo tapIconAnimation;

		public Transform tapAnchor;

		public PanelAnimationInfo touchBlocker;

		public PanelAnimationInfo firstMissionPopup;
	}

	void showTapIcon(bool show) {

		tutorialGUI.tapIconAnimation.Animate(show);
		
	}
	
	void moveTapAnchor(Vector3 position) {
		
		// Callers subtract anchor/2 and this adds the full anchor, so the icon ends at the target
		// plus anchor/2. For example, anchor (100,50,0) and target (30,20,0) give (80,45,0).
		tutorialGUI.tapAnchor.localPosition = position + MissionGUISpawner.getAnchor();
	}

	void showTouchBlocker(bool show) {
		
		tutorialGUI.touchBlocker.Animate(show);
	}

	void showFirstMissionPopup(bool show) {

		// The popup appearing plays the mission-finished sound.
		if(show)
			MissionGUIController.Instance.playSound(MissionGUIController.missionSoundType.missionFinished);
		
		tutorialGUI.firstMissionPopup.Animate(show);
	}

	public bool TutorialStarted {
		get {
			return tutorialStarted;
		}
	}
}
