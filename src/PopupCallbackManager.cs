using UnityEngine;

public class PopupCallbackManager : MonoBehaviour {

    /// <summary>
    /// Callbacks receive loose arguments; each handler checks the count and casts by position.
    /// </summary>
    public delegate void popupCallbackMethod (params object[] args);

    public GameflowController gameflowController;
	
	// Use this for initialization
	void Start () {
        if (gameflowController == null) gameflowController = gameObject.GetComponent<GameflowController>();
	}

    /// <summary>
    /// args[0] = instance of game flow controller
    /// </summary>
    /// <param name="args"></param>
	public static void startTimeChallenge(object[] args)
	{	
		// A wrong argument count makes the call do nothing; a non-GameflowController in args[0]
		// becomes null and throws on use.
		if (args != null && args.Length == 1) {		
			GameflowController gfController = args[0] as GameflowController;
			gfController.startTimeChallengeCount();
			
			// show native interstitial
			AMenu.mInstance.showNativeInterstitial(11);
		}
	}	

    /// <summary>
    /// Called by clicking open level in chooselevelGUI
    /// Args[0] = LevelParameters
    /// Args[1] = instance of game flow controller
    /// </summary>
    /// <param name="args"></param>
    public static void openLevel(object[] args)
    {
        // Order matters: args[0] is the level, args[1] the controller.
        if (args != null && args.Length == 2)
        {
            LevelParams levelToOpen = args[0] as LevelParams ;
            GameflowController gfController = args[1] as GameflowController;

            gfController.openLevel(levelToOpen, false);
        }
    }

	public static void openChooseLevel(object[] args)
	{
		if (args != null && args.Length == 1)
		{	
			// close tutorial for 0_0_N
            AnalyticsTutorials.nightModeUnlockedYesClicked();
			
            GameflowController gfController = args[0] as GameflowController;
            gfController.actualExitToChooseLevel();
		}	
	}

	public static void openLevelWithTimeChallenge (object[] args)
	{
		if (args != null && args.Length == 2) {
			LevelParams levelToOpen = args [0] as LevelParams;
			GameflowController gfController = args [1] as GameflowController;
			
			// Same as openLevel but with true to start the level in time challenge mode.
			gfController.openLevel (levelToOpen, true);
		}
	}
	
	public static void abortTimeChallenge (object[] args)
	{
		if (args != null && args.Length == 1) {
			GameflowController gfController = args [0] as GameflowController;			
			gfController.actualExitToMenu ();
		}
	}

	public static void doorAbortTimeChallenge (object[] args)
	{
		if (args != null && args.Length == 1) {
			GameflowController gfController = args [0] as GameflowController;			
			gfController.openDoorLevel ();
		}
	}

	// Called when getting yes click in rate me!
	public static void ratemeYesClicked (object[] args)
	{
		// Arguments are ignored, so this can be registered with any argument list.
		RaterController.raterYesClicked ();
	}
}
