/*
 * Drives the main menu scene. Awake chooses which optional buttons join mainButtons from
 * ConfigData flags and lays them out in a centred row. Start resets game state, registers this
 * object for social results and activates the single-player or multiplayer entry. Button handlers
 * leave for customization, multiplayer or settings, each first removing the auth popup's
 * listeners. The social callbacks show result popups, and OnGUI draws a contact label plus privacy
 * and tip buttons once their downloads finish.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuController : MonoBehaviour, SocialControllerInterface{
	private const float BUTTON_DISTANCE_X = 110f;

	public RewardPopup rewardPopup;	
	public SocialPopupController socialPopup;
	public UILabel freeVersion;

	private bool rewardFBShare = false;

	/// <summary>
	/// The reward on offer: fetched in Start and replaced in postSuccess by the one just granted.
	/// </summary>
	private SocialRewardController.socialRewardData reward;

	public List<PanelAnimationInfo> mainButtons;

	public PanelAnimationInfo leaderBoards;
	public PanelAnimationInfo everyplayButton;
	public PanelAnimationInfo signInButton;
	public PanelAnimationInfo achievementsButton;


	public GameObject singlePlayerObject;
	public GameObject multiplayerObject;

	private AuthenticatationPopupController authPopup;

	public PanelAnimationInfo tutorialBeforeMultiplayerPopup;
	public PanelAnimationInfo rateOurGamePanelAnimation;

	/// <summary>
	/// Set in Start on first launch when multiplayer is enabled. While true, OpenMultiplayerScene
	/// shows the tutorial offer instead of connecting.
	/// </summary>
	private bool showTutorialBeforeMultiplayerPopup = false;

	public ForceUpdateController updateController;





	private void Awake (){

		// A disabled button stays active but is parked at (1000,1000,0) instead of joining the
		// row.
		if( ConfigData.ACHIEVEMENTS_ENABLED )
		{
			mainButtons.Add(achievementsButton);
		}
		else
		{
			achievementsButton.transform.position = new Vector3(1000,1000,0);
		}
		
		if( ConfigData.EVERYPLAY_VISIBLE )
		{
			mainButtons.Add(everyplayButton);
		}
		else
		{
			everyplayButton.transform.position = new Vector3(1000,1000,0);
		}

		// cloudLogin

		if( ConfigData.USE_CLOUD_LOGIN )
		{
			// Inserted at index 0, so this button takes the leftmost slot.
			mainButtons.Insert(0,signInButton);
		}
		else
		{
			signInButton.transform.position = new Vector3(1000,1000,0);
		}
		
		if( ConfigData.LEADERBOARDS_ENABLED )
		{
			mainButtons.Add(leaderBoards);
		}
		else
		{
			leaderBoards.transform.position = new Vector3(1000,1000,0);
		}
		
		// Null when no such controller exists in the scene, which is why every use checks it
		// first.
		authPopup = FindObjectOfType<AuthenticatationPopupController>();
		
		// Must run after all the conditional Add and Insert calls above, since it lays out
		// whatever mainButtons holds.
		sortButtons();

		PrefsKeysMain.setUnlockAllLevels(true);
	}

	private void Start()
	{
		GameState.MultiplayerMode = false;

		PrefsKeysBackend.setBundlesDownloadedForCurrentVersion(true);

		SettingsController.applySettingsFromPrefs();
		// Time.timeScale is global and persists across scene loads, so it is reset to normal speed
		// here.
		Time.timeScale = 1f;

		InfoFeedback.Instance.init();

		SocialControllerPro.Instance.setReceiver(this);

		reward = SocialRewardController.getReward();
		
		freeVersion.text = Localization.Get("more games");
        
		NotificationController.Instance.StartState();

		// Only one of the two entry objects is left active.
		if( ConfigData.MULTIPLAYER_ENABLED )
		{
			NGUITools.SetActive( multiplayerObject , true );
			NGUITools.SetActive( singlePlayerObject , false );

			if( PrefsKeysMain.getFirstLaunch() )
			{
				showTutorialBeforeMultiplayerPopup = true;
			}
		}
		else
		{
			NGUITools.SetActive( singlePlayerObject , true );
			NGUITools.SetActive( multiplayerObject , false );
		}

		IapVerifyRetrier.Instance.startRetryCoroutine();

		tryToShowRater ();

		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// When the rater is due, it records the rater as not displayed and an ad as shown, then
	/// animates the rate panel in.
	/// </summary>
	private void tryToShowRater(){
		if (RaterController.shouldAskForRaterInMainMenu()) {
			RaterController.saveRaterDisplayed(false);
			AdvancedAds.Instance.SaveAdShown(true);
			showRateUs(true);
		}
		
	}
	
	/// <summary>
	/// Sets only x in each button's local position, keeping y and z. It then hides some buttons by
	/// name and the free-version label's parent, and localizes the tap label.
	/// </summary>
	private void sortButtons()
	{
		int numberOfButtons = mainButtons.Count;
		
		float buttonsLength = BUTTON_DISTANCE_X * numberOfButtons;
		
		// The row is centred on x = 0 with step buttonsLength/(n-1). For n = 3, n/2 is 1, so the
		// start is -165 and x runs -165, 0, 165. For n = 4 the start is 2*(-440)/3 + 440/6 = -220,
		// giving -220, -73.3, 73.3, 220. The even-count correction offsets the integer division of
		// n/2.
		float startPos = numberOfButtons/2 * (-buttonsLength) / (numberOfButtons - 1);
		
		if(numberOfButtons%2 == 0)
			startPos += buttonsLength / ( 2 *(numberOfButtons - 1) );
		
		for(int i = 0; i < numberOfButtons; i++)
		{
			mainButtons[i].transform.localPosition = new Vector3(startPos, mainButtons[i].transform.localPosition.y, mainButtons[i].transform.localPosition.z);
			
			startPos += buttonsLength / ( (numberOfButtons - 1) );

			// Buttons with these names still take a slot in the row before being deactivated, so
			// their gaps remain.
			if (mainButtons[i].gameObject.name.Equals("SignInAnimation"))
			{
				mainButtons[i].gameObject.SetActive(false);
			}

			if (mainButtons[i].gameObject.name.Equals("FacebookAnimation"))
			{
				mainButtons[i].gameObject.SetActive(false);
			}

			if (mainButtons[i].gameObject.name.Equals("TwitterAnimation"))
			{
				mainButtons[i].gameObject.SetActive(false);
			}
		}

		freeVersion.transform.parent.gameObject.SetActive(false);

		// Relies on the child path TapToPlay/Pulse/Label under singlePlayerObject; Find returns
		// null without it, and GetComponent then throws.
		singlePlayerObject.transform.Find("TapToPlay/Pulse/Label").GetComponent<UILabel>().text = Localization.Get("tap to play");
	}
	
	/// <summary>
	/// The single-player exit: disconnects, clears multiplayer mode and detaches the auth listeners
	/// before loading a scene.
	/// </summary>
	public void goToCatCustomization()
	{
		NetworkConnector.Instance.Disconnect();
		GameState.MultiplayerMode = false;
		
		MultiplayerPrefsAndReporting.singleplayerClicked();
		
		if( authPopup != null )
       	{
			authPopup.removeListenersFromBCConnect();
        }
		
		// Customization is skipped only when the skip flag is set and the first House level (0,0)
		// has not been played. In that case it stores character 0 and -1 for hat, collar and
		// glasses, then loads the first level directly.
		if( !ConfigData.SKIP_CUSTOMIZATION_FIRST_LAUNCH || PrefsKeys.getLevelKeyBool (new LevelParams(PrefsKeys.LevelType.House,0,0),PrefsKeys.LevelKey.Played) )
		{
			Application.LoadLevel(SceneManager.catCustomization);
		}
		else
		{
			PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Character,0);
			PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Hat,-1);
			PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Collar,-1);
			PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Glasses,-1);
			
			Levels.Instance.loadLevel(Levels.Instance.firstLevelParams,true,false);
		}
	}
	
	public void OpenMultiplayerScene () {
		
		MultiplayerPrefsAndReporting.multiplayerClicked();

		// A shown force-update popup ends the flow here, before the tutorial check.
		if( updateController.showForceUpdatePopup( MultiplayerConfigData.versionsForceingUpdate ) )
		{
			return;
		}
		if( showTutorialBeforeMultiplayerPopup ){
			tutorialBeforeMultiplayerPopup.Animate(true,false);
		}
		else
		{
			NetworkConnector.Instance.Connect();
			GameState.MultiplayerMode = true;
			
			if( authPopup != null )
			{
				authPopup.removeListenersFromBCConnect();
			}
			
			Application.LoadLevel(SceneManager.catCustomization);
		}
	}
	
	public void goToSettings(){
		if( authPopup != null )
       	{
			authPopup.removeListenersFromBCConnect();
     	}
		
		Application.LoadLevel(SceneManager.settings);
	}
	
	private void showFBReward(bool rewardIngGold, int rewardValue)
	{
		// Without an internet connection, nothing is shown.
		if (!ConnectionChecker.isConnectedToInternet())
			return;

		rewardPopup.showReward(rewardIngGold, rewardValue);
	}
	
	public void shareFacebook()
	{
		AnalyticsController.reportFacebookClicked (Application.loadedLevelName);
	}
	
	public void shareTwitter()
	{
		AnalyticsController.reportTwitterClicked (Application.loadedLevelName);
		
		Application.OpenURL (Localization.Get("https://social.example/gamepage"));
	}
	
	public void openEveryplay()
	{
	}
	
	public void buyFullTouch()
	{
		StaticHelpers.Log("buyfulltouch : " + GlobalURLs.getOtherGamesLinkWithPlatform());
		AnalyticsController.reportBuyFullClicked (Application.loadedLevelName);
		Application.OpenURL(GlobalURLs.getOtherGamesLinkWithPlatform());
	}
	
	public void authorizationFailed()
	{
		StaticHelpers.Log("MainMenu, authorizationFailed()");
		socialPopup.showPopup( Localization.Get("authorization failed") ,  false, true, 0, true );
	}
	
	/// <summary>
	/// The post succeeded, so the reward on offer is granted and then shown (none once every reward was given).
	/// </summary>
	public void postSuccess()
	{
		AnalyticsController.reportFacebookShareRewarded (Application.loadedLevelName);
		AnalyticsController.reportFacebookShareSuccess (Application.loadedLevelName);
		StaticHelpers.Log("MainMenu, postSuccess()");
		reward = SocialRewardController.grantCurrentReward();
		// With a null reward, the popup receives value 0 and a gold flag of true.
		socialPopup.showPopup(Localization.Get("purchase success"), false , true, reward != null ? reward.RewardValue : 0, reward == null || reward.RewardInGold);
		rewardPopup.closeRewardPanel();
		rewardFBShare = false;
	}
	
	public void postCanceled()
	{
		StaticHelpers.Log("MainMenu, postCanceled()");
		socialPopup.showPopup(Localization.Get("post not send"),  true, false, 0, true );
	}
	
	public void postFailed()
	{
		StaticHelpers.Log("MainMenu, postFailed()");
		socialPopup.showPopup(Localization.Get("authorization failed"),  false, true, 0, true );
	}

	/// <summary>
	/// Accepting marks the tutorial as coming from multiplayer and follows the single-player path
	/// into customization.
	/// </summary>
	public void yesTutorialBeforeMultiplayerPressed ()
	{
		MultiplayerPrefsAndReporting.multiplayerTutorialYesClicked();

		GameState.TutorialFromMultiplayer = true;
		goToCatCustomization();
	}

	public void noTutorialBeforeMultiplayerPressed ()
	{
		MultiplayerPrefsAndReporting.multiplayerTutorialNoClicked();

		// Clearing the flag first makes the following OpenMultiplayerScene call connect and load
		// the scene instead of showing the offer again.
		showTutorialBeforeMultiplayerPopup = false; 
		GameState.TutorialFromMultiplayer = false;
		OpenMultiplayerScene();
	}

	public void showRateUs ( bool show )
	{
		rateOurGamePanelAnimation.Animate(show, false);
	}

	public void rateUsYesPressed ()
	{
		RaterController.raterYesClicked();
		showRateUs(false);
	}

	public void rateUsNoPressed ()
	{
		showRateUs(false);
	}

	public void achievementsButtonPressed ()
	{
		AchievementsController.Instance.ShowAchievements();
	}

	public void Update(){
		// Unity also reports the Android back button as Escape, so either one opens the exit
		// prompt.
		if ( Input.GetKeyDown (KeyCode.Escape) ){
			AMenu.mInstance.showExit ();
		}
	}

	void OnGUI() {

        // Immediate-mode GUI runs every frame. A white 30-point contact label is drawn 40 pixels
        // above the bottom-left corner.
        Rect btnContactRect0;
        btnContactRect0 = new Rect(25.0f, Screen.height - 40f, 200f, 30f);
        GUIStyle Bg3DMsyContact = new GUIStyle()
        {
            fontSize = 30
        };
        Bg3DMsyContact.normal.textColor = new Color(1f, 1f, 1f);

        GUI.Label(btnContactRect0, "客服邮箱：service@contact.example", Bg3DMsyContact);
		
		// Each button is drawn only after its download finishes. Its texture is copied into the
		// static field once and reused on later frames.
		if (AMenu.BtnPrivacyWww.isDone) {
			if (AMenu.BtnPrivacyTexture==null) {
				AMenu.BtnPrivacyTexture = AMenu.BtnPrivacyWww.texture;
			}
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			// A square 6% of the screen width on each side, at 90% across and 10% down. The tip
			// button below uses the same width and 1.27 times that height.
			Rect btnPrivacyRect = new Rect (0.9f * Screen.width, 0.1f * Screen.height, 0.06f * Screen.width, 0.06f * Screen.width);
            if (GUI.Button(btnPrivacyRect, AMenu.BtnPrivacyTexture, AMenu.Bg3DMsy)) {
				AMenu.mInstance.showPrivacy();
			}
		}
		
		if (AMenu.BtnTipWww.isDone) {
			if (AMenu.BtnTipTexture==null) {
				AMenu.BtnTipTexture = AMenu.BtnTipWww.texture;
			}
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			Rect btnTipRect = new Rect (0.9f * Screen.width, 0.8f * Screen.height, 0.06f * Screen.width, 0.06f * Screen.width * 1.27f);
			GUI.Button(btnTipRect, AMenu.BtnTipTexture, AMenu.Bg3DMsy);
		}
	}
}
