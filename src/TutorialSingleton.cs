using UnityEngine;

/// <summary>
/// The first-launch tutorial of the level it is placed in. While it exists the game starts
/// frozen and the tutorial walks the player through the controls, one tip at a time; confirming a
/// tip moves on. After the last tip the doors open, the tutorial removes itself and the
/// GameflowController starts the game normally. On later launches it removes itself at once.
/// </summary>
public class TutorialSingleton : MonoBehaviour {

	static TutorialSingleton instance;

	/// <summary>
	/// The tips in order: the joystick, the jump button, the scratch button, then what scores.
	/// </summary>
	static readonly string[] steps = {
		StringKeys.TUTORIAL_JOYSTICK,
		StringKeys.TUTORIAL_JUMP_BUTTON,
		StringKeys.TUTORIAL_SCRATCH_BUTTON,
		StringKeys.TUTORIAL_GET_POINTS
	};

	GameflowController gameflow;
	int state = -1;

	/// <summary>
	/// The scene's tutorial, or null when the level has none (or it was removed).
	/// </summary>
	public static TutorialSingleton Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<TutorialSingleton>();
			}
			return instance;
		}
	}

	public void setGameFlowController(GameflowController gf)
	{
		gameflow = gf;
	}

	public void disableTutorial()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Shows the next tip, with the control it explains; after the last one the tutorial ends.
	/// </summary>
	public void nextState()
	{
		state++;

		if (state >= steps.Length) {
			finishTutorial();
			return;
		}

		if (steps[state] == StringKeys.TUTORIAL_JOYSTICK) {
			gameflow.guiController.showJoystick();
		} else if (steps[state] == StringKeys.TUTORIAL_JUMP_BUTTON) {
			gameflow.guiController.showJump();
		} else if (steps[state] == StringKeys.TUTORIAL_SCRATCH_BUTTON) {
			gameflow.guiController.showScratch();
		}

		gameflow.guiController.showTip(false, true, Localization.Get(steps[state]), 0f, tipConfirmed);
	}

	void tipConfirmed(params object[] args)
	{
		nextState();
	}

	/// <summary>
	/// The tutorial is removed at once, so the game start invoked here finds no tutorial any more
	/// and runs the normal start.
	/// </summary>
	void finishTutorial()
	{
		GameflowController gf = gameflow;
		gf.doorController.setMapDoorsEnabled(true);
		gf.doorController.enableDoors(true, null);

		DestroyImmediate(gameObject);
		gf.invokeGameStart(0f);
	}
}
