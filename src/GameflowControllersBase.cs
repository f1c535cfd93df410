/*
 * Base MonoBehaviour of game-flow hooks for starting, timers, pausing, time challenges and popups,
 * whose bodies only log a warning asking a derived GameFlowController to supply the behaviour. The
 * working pieces are togglePause and the static formatTime helper, which turns seconds into mm:ss
 * text. togglePause reads GameState.Instance.pausedGame and dispatches pauseGame or resumeGame by
 * name through SendMessage, so whichever component on this GameObject defines them receives the
 * call. No method here is virtual, so a derived class declaring a same-named method hides it
 * rather than overriding it, and calls made through a base-typed reference still land on these
 * stubs.
 */
using UnityEngine;

public class GameflowControllersBase : MonoBehaviour {

	/// <summary>
	/// Unity calls Start by name once before the object's first frame; here it only warns that no
	/// real initialization exists.
	/// </summary>
	void Start () {
		Debug.LogWarning("GamefloController.Start() function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should initialize proper GameState " +
				"and invoke start of the game");
	}
	
	public void setPlayerObject(GameObject go){
		Debug.LogWarning("GameflowController.setPlayerObject function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should set active player's object components in proper controllers");
	}

	public void startTimer(){
		Debug.LogWarning("GameflowController. startTimer() function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should start countdown");
	}

	private void countTime(){
		Debug.LogWarning("GameflowController. countTime() function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should count time down to make time challenges work");
	}

	/// <summary>
	/// Splits whole minutes from the remainder: 125.7 gives minutes 2, time 5.7 after the modulo,
	/// seconds 5, so "02:05". Minutes above 99 print in full, so 6000 gives "100:00".
	/// </summary>
	private static string formatTime(float time){
		// The int cast truncates toward zero, dropping the fractional minute before the modulo
		// takes the leftover seconds.
		int minutes = (int)(time / 60);
		time %= 60;
		int seconds = (int)time;
		
		return minutes.ToString("00") + ":" + seconds.ToString("00");
	}

	public void TimeOver(){
		Debug.LogWarning("GameflowController. TimeOver() function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should process the end of time challenge");
	}

	public void endTimeChallenge(){
		Debug.LogWarning("GameflowController. endTimeChallenge() function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should process completion of time challenge to make timeChallengesWork");
	}

	/// <summary>
	/// Sends the opposite of the current pause state, so repeated calls alternate between pausing
	/// and resuming as long as the receiver updates pausedGame.
	/// </summary>
	public void togglePause(){
		// SendMessage goes to every component on this GameObject that has a method of that name,
		// not just this class.
		if(GameState.Instance.pausedGame)
			SendMessage("resumeGame");
		else
			SendMessage("pauseGame");
	}
	
	public void pauseGame(){
		Debug.LogWarning("GameflowController.pauseGame() function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should pause the game and change GameState");
	}
	
	/// <summary>
	/// Always returns false after logging, so a caller in this class would treat time as not
	/// paused.
	/// </summary>
	private bool pauseTime(){
		Debug.LogWarning("GameflowController. pauseTime() function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should pause the time and save stats");
		return false;
	}
	
	private void hideHud(){
		Debug.LogWarning("GameflowController.hideHud() function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should hide hud");
	}
	
	
	public void resumeGame(){
		Debug.LogWarning("GameflowController. resumeGame() function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should resume game, restore time and show proper hud or other GUI stuff");
	}

	/// <summary>
	/// The delay argument is ignored; only the warning is logged.
	/// </summary>
	public void invokeInitializationSaved(float timeToInitialize){
		Debug.LogWarning("GameflowController.invokeInitializationSaved() function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should invoke scene initialization that changes GameState");
	}

	/// <summary>
	/// timeToStartGame is ignored here; a real implementation would schedule the start after that
	/// delay.
	/// </summary>
	public void invokeGameStart(float timeToStartGame){
		Debug.LogWarning("GameflowController. invokeGameStart() function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should invoke game start after specified time");
	}

	public void actualGameStart(){
		Debug.LogWarning("GameflowController. actualGameStart function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should start the game");
	}

	private void actualSceneInitialized(){
		Debug.LogWarning("GameflowController. actualSceneInitialized function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should save that the scene has been initialized and allowed movement");
	}
	
	public void timeChallengeActivatorEntered(){
		Debug.LogWarning("GameflowController. timeChallengeActivatorEntered function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should process what happend when player enters time challenge trigger");
	}

	public void startTimeChallengeCount(){
		Debug.LogWarning("GameflowController.startTimeChallengeCount function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should start time challenge timer");
	}

	/// <summary>
	/// timeToActivate is ignored; this stub neither schedules nor reactivates anything.
	/// </summary>
	public void reactivateTimeChallengeActivator(float timeToActivate){
		Debug.LogWarning("GameflowController.reactivateTimeChallengeActivator() function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should be created to make time challenge work");
	}

	


	public void reactivateTC(){
		Debug.LogWarning("GameflowController.reactivateTC() function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should reactivate time cahllenge object on the scene");

	}

	public void startTimeChallenge(){
		Debug.LogWarning("GameflowController.startTimeChallenge() function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should startTimeChallenge");
	}

	private void sendEmptyStringsAfterCountdown(){
		Debug.LogWarning("GameflowController.sendEmptyStringsAfterCountdown() function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should sent empty string after countdown to hide label");
	}

	public void toggleInteraction(){
		Debug.LogWarning("GameflowController. toggleInteraction function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It should be used to activate and desactivate interaction");
	}
	
	/// <summary>
	/// All arguments, including the optional priority that defaults to
	/// PopupInfoPriority.POPUP_PRIOTITY_LOW, are ignored; no popup is shown.
	/// </summary>
	public void showInfoPopup(PopupInfo.infoPopupCloseType closeType, string text, PopupInfo.infoPopupPictureType picture, int priority = PopupInfoPriority.POPUP_PRIOTITY_LOW){
		Debug.LogWarning("GameflowController. showInfoPopup function not set, using parent method which does nothing."
			+ "To make this method work create it in GameFlowController. It shouldshow info popup");
	}
}
