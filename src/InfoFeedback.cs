using UnityEngine;
using System.Collections;

//this is a singleton that handles the feedback and all its features
//it's persistent and it's instantiated only from the PopupController, in the gameplay
//it supports 2 features: visualize a feedback for premium and the loading connection

public class InfoFeedback : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the latest instance; reading Instance before any InfoFeedback has woken logs
	/// an error and returns null.
	/// </summary>
	private static InfoFeedback instance;
	public static InfoFeedback Instance {
		get {
			if (instance == null) Debug.LogError ("RewardFeedback, instance does not exist!");
			return instance;
		}
	}

	private InfoFeedbackGUI feedbackGUI;

	private void Awake ()
	{
		//when it gets instantiated we still don't have references to anything in the scene, we're just using the resource folder
		DontDestroyOnLoad (gameObject);
		// The last InfoFeedback to wake overwrites the reference; an earlier one is left alive but
		// no longer reachable through Instance.
		instance = GetComponent<InfoFeedback> ();
	}

	private void OnLevelWasLoaded (int level)
	{	
		StaticHelpers.Log ("feedbackGuiLevelLOaded : " + Application.loadedLevelName);
		//we are destroying and creating the panel component because the panel is messing up when the scene is changed : it sets
		//the relative position of the gui in the game's coordinates, instead of the screen's coordinates
		GameObject guiRoot = GameObject.FindGameObjectWithTag ("GUIRoot");
		
		// Before init has run there is no GUI to fix, and scenes without a GUIRoot tag are
		// skipped.
		if (guiRoot != null && feedbackGUI != null) {
			// Matches the new scene's root scale so the persistent GUI keeps its on-screen size.
			feedbackGUI.transform.localScale = guiRoot.transform.localScale;
			Destroy (feedbackGUI.GetComponent<UIPanel> ());
			// Depth 31 keeps this panel stacked the same way in every scene instead of taking the
			// loaded level's depths.
			feedbackGUI.gameObject.AddComponent<UIPanel> ().depth = 31;//we need to add the panel again as soon as the scene is loaded otherwise to the depth will be the one which were there in the loaded level
		}		
	}

	/// <summary>
	/// Only one close callback is held at a time; a second setReceiverOnFeedbackClose replaces the
	/// first before it fires.
	/// </summary>
	GameObject receiver = null;
	string method = string.Empty;

	//this initialize needs to be called by the PopupController off the gameplay, in the awake of the Gameflow class
	//we can't initialize it on the awake of this one, because we don't have any reference to the persistent objects
	public void init ()
	{
		//only if it's null initiliaze this script and the feedback gui
		if (feedbackGUI == null) {
			//initialize the gui element
			GameObject feedback = Instantiate (Resources.Load ("FeedbackGUI", typeof(GameObject))) as GameObject;
			// The GUI is also parented under this persistent object, so it survives scene loads
			// either way.
			DontDestroyOnLoad (feedback);
	
			//set this game object as parent
			feedback.transform.parent = transform;

			//initialize reference to gui script			
			feedbackGUI = feedback.GetComponent<InfoFeedbackGUI> ();		
		}
	}
	
	public void setReceiverOnFeedbackClose (GameObject receiver, string method)
	{
		this.receiver = receiver;
		this.method = method;
	}
	
	/// <summary>
	/// Shows a feedback with the title and a clickable button to close it.
	/// </summary>
	public void showFeedback (string title, int goldValue = 0, int gemValue = 0)
	{		
		// Passing zero for both values shows a text-only message; see
		// InfoFeedbackGUI.showFeedback.
		feedbackGUI.showFeedback (title, goldValue, gemValue);
	}
	
	/// <summary>
	/// Show the loading bar, used when checking for the internet connection
	/// </summary>
	public void showLoadingBar ()
	{
		feedbackGUI.showLoadingBar ();
	}
	
	public void showLoadingBar (float hideAfterSeconds)
	{
		feedbackGUI.showLoadingBar ();
		
		// Started by name so it could be stopped by name; a second call starts a second timer and
		// the first one still hides the bar.
		StartCoroutine ("hideLoadingCoroutine", hideAfterSeconds);
	}
	
	private IEnumerator hideLoadingCoroutine (float afterTime)
	{
		// Real time is used so the wait still ends while Time.timeScale is zero, as during pause.
		float startTime = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < startTime + afterTime) {
			yield return null;
		}
		hideLoading ();
	}
	
	//this method shows the loading bar while checking the internet connection and notifies the receiver
	public void checkInternetConnection (GameObject receiver, string internetConnectionOnMethod, string internetConnectionOffMethod, float loadingTime = 1)
	{
		//show the loading stuff
		StartCoroutine (checkConnectionWithLoadingBar (loadingTime, receiver, internetConnectionOnMethod, internetConnectionOffMethod));
	}
	
	private IEnumerator checkConnectionWithLoadingBar (float time, GameObject receiver, string internetConnectionOnMethod, string internetConnectionOffMethod)
	{
		showLoadingBar ();
		
		// Connectivity is read once before the wait; the delay only keeps the bar visible and does
		// not retry the check.
		bool isConnectedToInternet = ConnectionChecker.isConnectedToInternet ();
		
		float startTime = Time.realtimeSinceStartup;
		// Waits at least `time` seconds even when the answer is already known, e.g. the default of
		// 1 shows the bar for about one second.
		while (Time.realtimeSinceStartup < startTime + time) {
			yield return null;
		}
		
		if (!isConnectedToInternet) {
			hideLoading ();
			showFeedback (Localization.Get ("no internet access"));
			
			// Null or empty method names mean no notification, so a caller can listen for only one
			// outcome.
			if (receiver != null && internetConnectionOffMethod != null && internetConnectionOffMethod != string.Empty)
				StaticHelpers.SendCustomMessage (receiver, internetConnectionOffMethod, gameObject);
		}
		else {
			//if we are connected to internet hide the loading bar automatically
			hideLoading ();
			if (receiver != null && internetConnectionOnMethod != null && internetConnectionOnMethod != string.Empty)
				StaticHelpers.SendCustomMessage (receiver, internetConnectionOnMethod, gameObject);
		}
	}
	
	public void hideLoading ()
	{
		feedbackGUI.hideFeedbackLoading ();
	}
	
	public void hideFeedback ()
	{
		//activate the callback
		if (receiver != null && method != null && method != string.Empty) {
			// The callback fires before the popup hides, and the receiver is cleared so it fires
			// at most once.
			StaticHelpers.SendCustomMessage (receiver, method, gameObject);
			
			receiver = null;
			method = string.Empty;
		}
		
		feedbackGUI.hideFeedbackPopup ();
	}
	
	public void showInHouseAd_Interstitial (Texture adTexture)
	{
		// Unlike the other wrappers, this one tolerates init not having run and a null texture,
		// logging instead of throwing.
		if (feedbackGUI != null) {
			if (adTexture != null) {
				feedbackGUI.showInHouseAd_Interstitial (adTexture);
			} else {
				StaticHelpers.Log ("Banner IS NULL");
			}
		} else {
			StaticHelpers.Log ("ERROR - FEEDBACK GUI IS NULL : " + Application.loadedLevelName);
		}
	}
	
	public void showInHouseAd_Banner (Texture banner)
	{
		feedbackGUI.showInHouseAd_Banner (banner);
	}
	
	public void hideInHouseAd_Interstitial ()
	{
		feedbackGUI.hideInHouseAd_Interstitial ();
	}
	
	public void hideInHouseAd_Banner ()
	{
		feedbackGUI.hideInHouseAd_Banner ();
	}
	
	public void inHouseAdBannerPressed ()
	{
		feedbackGUI.inHouseAdBannerPressed ();
	}
	
	public bool checkIfFeedbackGuiLoaded ()
	{
		return feedbackGUI != null;
	}
	
	//this method shows the fraudulent popup
	public void showFradulentPopup ()
	{
		feedbackGUI.showFradulentPopup ();
	}
	
	public void hideFraudulentPopup ()
	{
		feedbackGUI.hideFraudulentPopup ();
	}
	
	public void fraudulentPopupYesPressed ()
	{
		InAppVerifier.Instance.handleYesFraudPopup ();
		hideFraudulentPopup ();
	}
	
	public void fraudulentPopupNoPressed ()
	{
		InAppVerifier.Instance.handleNoFraudPopup ();
		hideFraudulentPopup ();
	}
	
	public void addFirstInappGift ()
	{
		feedbackGUI.addFirstInappGift ();
	}
		
	public bool canShowSpecialOfferButton ()
	{	
		// Returns false rather than throwing when the GUI has not been created yet.
		return feedbackGUI != null && feedbackGUI.canShowSpecialOfferButton ();
	}
		
	public string getDayPassed ()
	{
		return feedbackGUI.getDayPassed ();
	}
		
	public void specialOfferButtonPressed ()
	{
		// The banner is hidden first so it does not stay over the special offer.
		hideInHouseAd_Banner ();
		feedbackGUI.specialOfferButtonPressed ();
	}
		
	public bool isSpecialOfferVisible ()
	{
		return feedbackGUI.isSpecialOfferVisible ();
	}
	
	public void showDailyBonus (int day)
	{
		feedbackGUI.showDailyBonus (day);		
	}
}
