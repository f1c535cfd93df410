/*
 * Central dispatcher between the input sources and the game. Movement, camera, jump and attack
 * calls go straight to MovementController in every mode. Most menu and flow calls go to
 * GameflowController and are ignored while GameState.MultiplayerMode is set. Pause is the one call
 * that does something different in multiplayer. singleTap turns a screen tap into a raycast that
 * may start a time challenge.
 */
using UnityEngine;

public class InputController : MonoBehaviour {
	public MovementController moveController;
	public GameflowController gameflowController;
	public LayerMask timeChallengeLayer;
	private RaycastHit tapHit;
	private Ray tapRay;

	public void move(Vector2 moveDirection){
		moveController.tryToMove (moveDirection);
	}

	public void endMove(Vector2 moveDirection){
		moveController.endMove (moveDirection);
	}

	public void jump(){
		moveController.tryToJump ();
	}

	public void processSwipe(Vector2 moveDirection){
		moveController.rotateCamera (moveDirection);
	}

	public void endSwipeWithValue(Vector2 moveDirection){
		moveController.endCameraRotation (moveDirection);
	}
	public void doubleJump(){
		moveController.tryToDoubleJump ();
	}

	public void attack1(){
		moveController.attack();
	}

	public void pause(){
		// In multiplayer, pause opens the quit panel, and only if a MultiplayerGameflowController
		// instance exists. In single player it pauses the game.
		if (GameState.MultiplayerMode) {
			if (MultiplayerGameflowController.Instance != null) {
				MultiplayerGameflowController.Instance.showQuitGamePanel (true);
			}
		} else {
			gameflowController.pauseGame ();
		}
	}

	public void resume(){
		if (GameState.MultiplayerMode) {
			return;
		}
		gameflowController.resumeGame ();
	}

	public void togglePause(){
		if (GameState.MultiplayerMode) {
			return;
		}
		gameflowController.togglePause ();
	}


	public void interactionPressed(){
		if (GameState.MultiplayerMode) {
			return;
		}
		gameflowController.toggleInteraction ();
	}

	public void playRecording(){
		if (GameState.MultiplayerMode) {
			return;
		}
		gameflowController.playRecording ();
	}

	public void restartGame(){
		if (GameState.MultiplayerMode) {
			return;
		}
		gameflowController.restartLevel ();
	}

	public void restartTimeChallenge(){
		if (GameState.MultiplayerMode) {
			return;
		}
		gameflowController.restartTimeChallenge ();
	}

	public void openDoors(){
		if (GameState.MultiplayerMode) {
			return;
		}
		gameflowController.openDoors();
	}

	public void unlockLevel(int gemCost,LevelParams levelToUnlock){
		if (GameState.MultiplayerMode) {
			return;
		}
		gameflowController.unlockLevel (gemCost, levelToUnlock);
	}

	public void getTimeChallengeForThisLevel(LevelParams levelRequired){
		if (GameState.MultiplayerMode) {
			return;
		}
		gameflowController.getTimeChallengeForThisLevel(levelRequired);
	}

	public void FBPressed(){
		if (GameState.MultiplayerMode) {
			return;
		}
		gameflowController.FBPressed ();
	}

	public void TWPressed(){
		if (GameState.MultiplayerMode) {
			return;
		}
		gameflowController.TWPressed ();
	}

	public void exitToMenu(){
		if (GameState.MultiplayerMode) {
			return;
		}
		gameflowController.exitToMenu();
	}

	public void openShop(){
		if (GameState.MultiplayerMode) {
			return;
		}
		gameflowController.openShop();
	}


	public void singleTap(Gesture gesture){
		if (GameState.MultiplayerMode) {
			return;
		}
		// The ray is cast from the tap's screen position through the third-person camera, with z
		// set to 0 so it starts at the camera plane.
		tapRay = ((gameflowController.moveController.camController.camera3Person.camTransform.camera)).ScreenPointToRay(new Vector3(gesture.position.x,gesture.position.y,0));
		// Only colliders on timeChallengeLayer within 8 units of the camera can be hit.
		if(Physics.Raycast(tapRay,out tapHit,8f,timeChallengeLayer)){
			// Besides the exact tag string match, the activator fires only when no cinematic is
			// running, the scene is initialised, and the game is not paused.
			if(tapHit.transform.tag == "timeChallengeActiuvator" && !GameState.Instance.cinematicAcive && GameState.Instance.initializedScene
			   && !GameState.Instance.pausedGame){
				gameflowController.timeChallengeActivatorEntered();
			}
		}
	}


	public void saveTimeToUpgradePrefs(){
		// Unlike the other GameflowController calls, this one is not blocked in multiplayer mode.
		gameflowController.saveTimeToUpgradePrefs ();
	}

}
