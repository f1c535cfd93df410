/*
 * Methods that UI buttons call, each passing the press on to the assigned InputController. Only
 * the jump handler adds logic of its own: two presses less than doubleJumpTime seconds apart
 * become a double jump.
 */
using UnityEngine;

public class GuiBindings : MonoBehaviour {
	public InputController inputController;
	public bool doubleJumpEnabled = true;
	public float doubleJumpTime = 0.3f;
	/// <summary>
	/// Starts far in the past so the first press can never count as the second half of a double
	/// jump. It is reset to this value after a double jump, so a third quick press becomes a new
	/// single jump.
	/// </summary>
	float lastJumpTime = -50;
	

	public void jumpPressed(){
		if (doubleJumpEnabled) {
			float timeNow = Time.time;
			// With doubleJumpTime 0.3, presses at 10.0 and 10.2 differ by 0.2, which is below 0.3,
			// so the second press double-jumps. A press at 10.3 instead differs by exactly 0.3 and
			// becomes a second single jump.
			if(timeNow - lastJumpTime < doubleJumpTime){
				inputController.doubleJump();
				lastJumpTime = -50;
			}else{
				lastJumpTime =timeNow;
				inputController.jump();
			}
		} else {
			inputController.jump();
		}
	}

	public void pausePressed(){
		inputController.pause ();
	}

	public void shopPressed(){
		inputController.openShop ();
	}

	public void interactionPressed(){
		inputController.interactionPressed ();
	}

	public void hitPressed(){
		inputController.attack1 ();
	}

	public void resumePressed(){
		inputController.resume ();
	}

	public void restartPressed(){
		inputController.restartGame ();
	}

	public void restartTimeChallengePressed(){
		inputController.restartTimeChallenge ();
	}

	public void everyplayPressed(){
		inputController.playRecording ();
	}

	public void mainMenuPressed(){
		inputController.exitToMenu ();
	}

	public void mainMenuPressedWithForceCharacterUpgrade(){
		// The upgrade time is saved before the menu exit is requested.
		inputController.saveTimeToUpgradePrefs ();
		inputController.exitToMenu ();
	}

	public void doorsPressed(){
		inputController.openDoors ();
	}

	public void unlockLevelPressed(int gemCost,LevelParams levelToUnlock){
		inputController.unlockLevel (gemCost, levelToUnlock);
	}

	public void getTimeChallengeForThisLevel(LevelParams levelRequired){		
		inputController.getTimeChallengeForThisLevel(levelRequired);
	}

	public void FBPressed(){
		inputController.FBPressed();
	}

	public void TWPressed(){
		inputController.TWPressed ();
	}


}
