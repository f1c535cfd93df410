/*
 * Keeps one persistent Unity object that signs the player in to brainCloud, anonymously or with a
 * stored email and password, and retries that sign-in in the background. StartConnection sets up
 * the brainCloud client and starts the retry coroutine, which calls TryAuthenticate whenever the
 * client or the local flags report no session. Upgrade, merge and password-reset requests go to
 * brainCloud with callbacks, and these callbacks update the shared flags, PlayerPrefs and the
 * Photon player name. Outcomes reach the UI only through the events declared at the top, and most
 * error reason codes that no case handles end up in processUniversalError.
 */
using System.Diagnostics;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using BrainCloud;
using System;
using System.Text.RegularExpressions;
using Debug = UnityEngine.Debug;

public class BrainCloudConnect : MonoBehaviour {

	public delegate void MergeErrorDelegate();
	public event MergeErrorDelegate WrongPasswordEvent, EmailNotRegisteredEvent;

	public delegate void RegistrationDelegate();
	public event RegistrationDelegate OnRegistrationCompletedEvent, OnEmailAlreadyTakenEvent;
	public delegate void LoginDelegate();
	public event LoginDelegate OnLoginFirstTimeCompletedEvent, OnLoginNextTimeCompletedEvent, OnEmailAuthenticatedStateEvent;

	public delegate void ResetPasswordDelegate();
	public event ResetPasswordDelegate PasswordResetSuccessEvent, UserDoesNotExistEvent;

	public delegate void InvalidCredentialsDelegate();
	public event InvalidCredentialsDelegate InvalidEmailEvent, PasswordTooShortEvent;

	//universal Errors:
	public delegate void GeneralErrorDelegate();
	/// <summary>
	/// processUniversalError raises LoggedOutByOtherLogin, SessionExpired, InternetConnectionError,
	/// SessionNotFound and UniversalError when an upgrade or merge error is not handled by a
	/// specific case.
	/// </summary>
	public event GeneralErrorDelegate LoggedOutByOtherLogin, SessionExpired, InternetConnectionError, MissingIdentityLogin, MissingIdentityRegister, SessionNotFound, UniversalError;

	public delegate void LogoutDelegate();
	public event LogoutDelegate LogoutEvent;

	/// <summary>
	/// Status text; AppendLog adds new entries to the front of it.
	/// </summary>
	private string m_authStatus = "Welcome to brainCloud";
	private float timeAuthenticateStarted = 0;
	private float lastAuthenticateAttemptTime = 0;

	/// <summary>
	/// One-shot guard, so the scene after the connector is loaded only once even if timeout and
	/// error paths both ask for it.
	/// </summary>
	bool didLeftBackendConnector = false;

	#region variables brainCloud
	private string m_email;
	private string m_password;
	private BrainCloudIdentity identity;
	private bool isEmailAuthenticated = false;
	private bool isAnonymousAuthenticated = false;
	/// <summary>
	/// Set by a successful merge so that the email login that follows raises
	/// OnLoginFirstTimeCompletedEvent rather than OnLoginNextTimeCompletedEvent.
	/// </summary>
	private bool isLoginFirstTime = false;
	
	#endregion

	// Singleton instance
	static BrainCloudConnect instance = null;


    private void Awake()
	{
		DontDestroyOnLoad(gameObject);
		// Instance resolves to this component when it is the only BrainCloudConnect in the scene,
		// so StartConnection runs on the singleton.
		Instance.StartConnection();
		
	}

	/// <summary>
	/// Lazy singleton: it uses an existing component if one is in the scene, and otherwise creates
	/// a GameObject to hold one, keeping either across scene loads.
	/// </summary>
	public static BrainCloudConnect Instance
	{
		get{
		
			if(instance == null){
				instance = FindObjectOfType<BrainCloudConnect>();
				
				// No instance found find/create one!
				if(instance == null)
				{
						GameObject go = new GameObject("BrainCloudConnect");
						instance = go.AddComponent<BrainCloudConnect>();
				}
				
				// Keep running
				DontDestroyOnLoad(instance.gameObject);
			}
		
		return instance;
		}

	}

	void StartConnection()
	{

        	AndroidJavaClass activityAA = new AndroidJavaClass("com.android.killer.Log");
        	activityAA.CallStatic("LogStr", "StartConnection");

		Application.runInBackground = true;
		timeAuthenticateStarted = Time.realtimeSinceStartup;
		BrainCloudWrapper.Initialize();

		// Authentication requests get a timeout of 12, and the list sets three timeout values for
		// the other packets.
		BrainCloudWrapper.GetBC().SetAuthenticationPacketTimeout(12);
		(BrainCloudWrapper.GetBC()).SetPacketTimeouts(
			new List<int>() {
			8,
			10,
			10,
		});
		
		// Starting the clock now makes the first retry wait a full RETRY_AUTHENTICATE_TIMEOUT,
		// because StartConnection does not call TryAuthenticate itself.
		lastAuthenticateAttemptTime = Time.realtimeSinceStartup;
		
		StartCoroutine("retryAuthenticate");

		if( PushNotificationsController.Instance.registerTokenOnStart){
			
			PushNotificationsController.Instance.registerDeviceAndroid();
		}

		// The main menu loads straight away and does not wait for authentication to finish.
		Application.LoadLevel(SceneManager.mainMenu);

	}

	/// <summary>
	/// Waits until 12 seconds of real time have passed since StartConnection, then leaves the
	/// connector scene through the one-shot loader.
	/// </summary>
	public IEnumerator checkIfTimeoutReached()
	{
		while (Time.realtimeSinceStartup < timeAuthenticateStarted
		       + 12f)
		{
			yield return null;
		}
		loadNextSceneAfterConnector();
		
	}

	/// <summary>
	/// Runs for the whole life of the object. Each frame it waits until RETRY_AUTHENTICATE_TIMEOUT
	/// has passed since the last check, then tries again if either the brainCloud client or this
	/// class's own flags show no session.
	/// </summary>
	public IEnumerator retryAuthenticate()
	{
		while (true)
		{
			if (Time.realtimeSinceStartup 
			    < lastAuthenticateAttemptTime 
			    + VerifiedPurchaseConfigData.RETRY_AUTHENTICATE_TIMEOUT) 
			{
				yield return null;
			}else {
				
				// Both checks matter. The client can still hold a session while the local flags
				// were cleared by TryAuthenticate or were never set by a success callback.
				if (
					!BrainCloudWrapper.GetBC().IsAuthenticated() ||
					!this.IsAuthenticated()) 
				{
					if (ConnectionChecker.isConnectedToInternet()) {
						this.TryAuthenticate();
					}
				}
				// The timestamp is reset whether or not an attempt was made, so the next loop pass
				// waits again.
				lastAuthenticateAttemptTime = Time.realtimeSinceStartup;
			}
			
		}
	}

	public void TryAuthenticate()
	{
		Debug.Log("Try authenticate");
		// Clearing both flags first means IsAuthenticated stays false until a success callback
		// sets one of them again.
		isEmailAuthenticated = false;
		isAnonymousAuthenticated = false;
		Debug.Log("Profile Id: " + BrainCloudWrapper.GetInstance().GetStoredProfileId());
		Debug.Log("Anonymous Id: " + BrainCloudWrapper.GetInstance().GetStoredAnonymousId());
		m_authStatus = "Attempting to authenticate";
		// The path is chosen by whether credentials are saved: once an upgrade or merge stores
		// user_email, every later attempt uses email login, until Logout deletes the key.
		if (PlayerPrefs.HasKey("user_email")) {
			BrainCloudWrapper.GetInstance().AuthenticateEmailPassword(PlayerPrefs.GetString("user_email"), PlayerPrefs.GetString("user_password"), true, OnSuccess_Authenticate_Email, OnError_Authenticate_Email);
			BrainCloudAnalytics.reportAuthenticateEmailTry();
		}else{
			BrainCloudWrapper.GetInstance().AuthenticateAnonymous(OnSuccess_Authenticate, OnError_Authenticate);        
			BrainCloudAnalytics.reportAuthenticateTry();
		}
	}

	public void TryUpgradeAccount(string emailAddress, string password)
	{
		StaticHelpers.Log("Try upgrade");
		// m_email and m_password are set before validation because OnSuccess_Upgrade reads them to
		// store the credentials and name the player.
		identity = new BrainCloudIdentity(BrainCloudClient.Get());
		m_email = emailAddress;
		m_password = password;
		
		// If validation fails, no request is sent, and ValidateCredentials reports the reason
		// through its events.
		if(ValidateCredentials(emailAddress, password)) {
			BrainCloudAnalytics.reportUpgradeAccountTry();
			identity.AttachEmailIdentity(m_email,m_password, OnSuccess_Upgrade, OnError_Upgrade);
		}
	}

	public void TryMergeAccount(string emailAddress, string password)
	{
		StaticHelpers.Log("Try merge");
		identity = new BrainCloudIdentity(BrainCloudClient.Get());
		m_email = emailAddress;
		m_password = password;
        StaticHelpers.Log("TryMergeAccount email:" + m_email + "|cnt:" + emailAddress.Length + "||: password |cnt:" + m_password.Length);
		StaticHelpers.Log("Profile Id: " + BrainCloudWrapper.GetInstance().GetStoredProfileId());
		StaticHelpers.Log("Anonymous Id: " + BrainCloudWrapper.GetInstance().GetStoredAnonymousId());
        if (ValidateCredentials(emailAddress, password))
        {
            BrainCloudAnalytics.reportMergeAccountTry();
            // If it succeeds, OnSuccess_Merge saves these credentials and starts a fresh email
            // login.
            identity.MergeEmailIdentity(m_email, m_password, OnSuccess_Merge, OnError_Merge);
        }
	}

	/// <summary>
	/// The checks run in order: email format, then length, then password characters, and the first
	/// failure returns false. Only the first two raise events. For example, "abc 123" passes the
	/// length check with 7 characters but fails the regex, which allows printable ASCII from '!' to
	/// '~' and no spaces, so it is rejected without any event.
	/// </summary>
	private bool ValidateCredentials(string email, string password) {
		Regex emailRegex = new Regex("^[\\w._-]+@[\\w._-]+\\.[a-z0-9]+$", RegexOptions.IgnoreCase);
		Regex passwordRegex = new Regex("^[!-~]+$");
		if(!emailRegex.Match(email).Success) {
			StaticHelpers.Log("<color='red'>Invalid email</color>");
			if(InvalidEmailEvent != null)
				InvalidEmailEvent();
			return false;
		}
		if(password.Length < 6) {
			StaticHelpers.Log("<color='red'>Password too short</color>");
			if(PasswordTooShortEvent != null)
				PasswordTooShortEvent();
			return false;
		}
		if(!passwordRegex.Match(password).Success) {
			StaticHelpers.Log("<color='red'>Invalid password format</color>");
			return false;
		}
		return true;
	}

	public void Logout()
	{
		m_authStatus = "Logging out";
		
		BrainCloudWrapper.GetBC().PlayerStateService.Logout();
		// Clearing the saved profile and the stored ids, plus deleting user_email, makes the retry
		// coroutine's next TryAuthenticate take the anonymous path with a fresh identity.
		BrainCloudWrapper.GetBC().AuthenticationService.ClearSavedProfileID();
		isEmailAuthenticated = false;
		PhotonNetwork.player.name = "anonymous";		
		PlayerPrefs.DeleteKey("user_email");
		PlayerPrefs.DeleteKey("user_password");
		BrainCloudWrapper.GetInstance().ResetStoredAuthenticationType();
		BrainCloudWrapper.GetInstance().ResetStoredAnonymousId();
		BrainCloudWrapper.GetInstance().ResetStoredProfileId();

		BrainCloudAnalytics.reportLogoutTry();

		Application.LoadLevel(SceneManager.logoutHandler);
	}


	public void ResetPassword(string emailAddress){
		// Same pattern as ValidateCredentials, so the two must change together.
		Regex emailRegex = new Regex("^[\\w._-]+@[\\w._-]+\\.[a-z0-9]+$", RegexOptions.IgnoreCase);
		if(!emailRegex.Match(emailAddress).Success) {
			StaticHelpers.Log("<color='red'>Invalid email</color>");
			if(InvalidEmailEvent != null)
				InvalidEmailEvent();
			return;
		}
		BrainCloudWrapper.GetBC().AuthenticationService.ResetEmailPassword(emailAddress, OnSuccess_Reset, OnError_Reset);
	}
	
	#region private
	private void AppendLog(string log, bool error = false)
	{
		// Newest entry goes first: with status "A", logging "B" gives "\nB\nA".
		m_authStatus = "\n" + log + "\n" + m_authStatus;
		if(error)
			UnityEngine.Debug.LogError(log);
		else
			StaticHelpers.Log(log);
	}
	#endregion


	//Method called by brainCloud if the connection succeeds.
	public void OnSuccess_Authenticate(string responseData, object cbObject)
	{
			BrainCloudAnalytics.reportAuthenticateSuccess();
			Debug.Log("OnSuccess_Authenticate");
			Application.runInBackground = true;
			m_authStatus = "Authenticate successful!";
			StaticHelpers.Log(m_authStatus);
			// Only the anonymous flag is set, so IsEmailAuthenticated stays false for this
			// session.
			isEmailAuthenticated = false;
			isAnonymousAuthenticated = true;
			StaticHelpers.Log("name : " + PhotonNetwork.player.name);
			BrainCloudFiles.Instance.getAllFiles();
			BrainCloudStats.Instance.ReadGlobalProperties();
	}

	//Method called by brainCloud if the connection succeeds.
	public void OnSuccess_Authenticate_Email(string responseData, object cbObject)
	{
			BrainCloudAnalytics.reportAuthenticateEmailSuccess();
			Debug.Log("OnSuccess_AuthenticateEmail");
			Application.runInBackground = true;
			m_authStatus = "Authenticate with email successful!";
			StaticHelpers.Log(m_authStatus);
			isEmailAuthenticated = true;
			isAnonymousAuthenticated = false;
			// Credentials are read back from PlayerPrefs because TryAuthenticate sent exactly
			// these values.
			m_email = PlayerPrefs.GetString("user_email");
			m_password = PlayerPrefs.GetString("user_password");

			PhotonNetwork.player.name = m_email;
			BrainCloudWrapper.GetBC().PlayerStateService.UpdatePlayerName(m_email);

			// After a merge, isLoginFirstTime is true, so this email login skips the next-time
			// event once, and the following line clears the flag for later logins.
			if (OnLoginNextTimeCompletedEvent != null && !isLoginFirstTime){
				OnLoginNextTimeCompletedEvent();
			}
			isLoginFirstTime = false;
			if ( OnEmailAuthenticatedStateEvent != null )
				OnEmailAuthenticatedStateEvent ();

			StaticHelpers.Log("name : " + PhotonNetwork.player.name);
			BrainCloudFiles.Instance.getAllFiles();
			BrainCloudStats.Instance.ReadGlobalProperties();
}

	public void OnSuccess_Upgrade(string responseData, object cbObject)
	{
		BrainCloudAnalytics.reportUpgradeAccountSuccess();
		StaticHelpers.Log("OnSuccess_Upgrade");
		Application.runInBackground = true;
		m_authStatus = "Upgrade successful!";
		StaticHelpers.Log(m_authStatus);
		
		// Saving the credentials switches every later TryAuthenticate to the email path.
		PlayerPrefs.SetString("user_email",m_email);
		PlayerPrefs.SetString("user_password",m_password);
		BrainCloudWrapper.GetBC().PlayerStateService.UpdatePlayerName(m_email);
		
		PhotonNetwork.player.name = m_email;
		isEmailAuthenticated = true;
		isAnonymousAuthenticated = false;
		BrainCloudStats.Instance.ReadGlobalProperties();

		if (OnRegistrationCompletedEvent != null)
			OnRegistrationCompletedEvent();
		
		if ( OnEmailAuthenticatedStateEvent != null )
			OnEmailAuthenticatedStateEvent ();
			
	}

	/// <summary>
	/// Saves the credentials, names the player, raises the first-time event, then re-authenticates.
	/// Because user_email is now set, TryAuthenticate goes to OnSuccess_Authenticate_Email, where
	/// isLoginFirstTime holds back the next-time event.
	/// </summary>
	public void OnSuccess_Merge(string responseData, object cbObject) {
		BrainCloudAnalytics.reportMergeAccountSuccess();
		StaticHelpers.Log("Merge succesful!");
		PlayerPrefs.SetString("user_email",m_email);
		PlayerPrefs.SetString("user_password",m_password);
		BrainCloudWrapper.GetBC().PlayerStateService.UpdatePlayerName(m_email);

		PhotonNetwork.player.name = m_email;
		isEmailAuthenticated = true;
		isAnonymousAuthenticated = false;
		isLoginFirstTime = true;
		//Events and reactions
		if (OnLoginFirstTimeCompletedEvent != null){
			// Missions are flagged for refresh only when something listens for the first-time
			// login.
			MissionController.Instance.saveWillingToRefreshMissions(true);
			OnLoginFirstTimeCompletedEvent();
			
		}

		BrainCloudFiles.Instance.getAllFiles();
		BrainCloudStats.Instance.ReadGlobalProperties();

		TryAuthenticate();
	}

	public void OnSuccess_Reset(string responseData, object cbObject){
		StaticHelpers.Log("Password reset successful!");
		
		if (PasswordResetSuccessEvent != null)
			PasswordResetSuccessEvent();
	}

	//Method called by brainCloud if there is an error connecting.
	public void OnError_Authenticate(int statusCode, int reasonCode, string responseData, object cbObject)
	{
		BrainCloudAnalytics.reportAuthenticateError(statusCode, reasonCode);
		AppendLog(responseData, false);
		StaticHelpers.Log(m_authStatus);
		StaticHelpers.Log("<color='red'>Error authenticating ANonymous: " + statusCode + "</color> reason: " + reasonCode);
		if(statusCode == 202){
			//No anonymous user available - reset the stored ids
			BrainCloudWrapper.GetInstance().ResetStoredAnonymousId();
			BrainCloudWrapper.GetInstance().ResetStoredProfileId();
		}

		// The app still moves on from the connector scene when sign-in fails; the one-shot guard
		// stops a second scene load.
		if(Application.loadedLevelName == SceneManager.backendConnector){
			loadNextSceneAfterConnector();
		}

	}

	//Method called by brainCloud if there is an error connecting.
	public void OnError_Authenticate_Email(int statusCode, int reasonCode, string responseData, object cbObject)
	{
		BrainCloudAnalytics.reportAuthenticateEmailError(statusCode, reasonCode);
		AppendLog(responseData, false);
		StaticHelpers.Log(m_authStatus);
		StaticHelpers.Log("<color='red'>Error authenticating EMAIL : " + statusCode + "</color> reason: " + reasonCode);
		if(statusCode == 202){
			//No anonymous user available - reset the stored ids
			BrainCloudWrapper.GetInstance().ResetStoredAnonymousId();
			BrainCloudWrapper.GetInstance().ResetStoredProfileId();
		}

		if(Application.loadedLevelName == SceneManager.backendConnector){
			loadNextSceneAfterConnector();
		}
	}

	public void OnError_Upgrade(int statusCode, int reasonCode, string responseData, object cbObject)
	{
		BrainCloudAnalytics.reportUpgradeAccountError(statusCode, reasonCode);
		AppendLog(responseData, false);
		StaticHelpers.Log(m_authStatus);
		StaticHelpers.Log("<color='red'>Error upgrading account : " + statusCode + "</color> reason : " + reasonCode);
		StaticHelpers.Log("<color='red'>This e-mail address is already taken!</color>");
		//Check error code for appropriate response
		if( (reasonCode == 40212) || (reasonCode == 40307)){
			
			if( OnEmailAlreadyTakenEvent != null)
				OnEmailAlreadyTakenEvent();
			
			
		}else{
			processUniversalError(reasonCode);
		}

	}

	public void OnError_Merge(int statusCode, int reasonCode, string responseData, object cbObject)
	{
		BrainCloudAnalytics.reportMergeAccountError(statusCode, reasonCode);
		StaticHelpers.Log("<color='red'>Error merging : " + statusCode + " (reason code: " + reasonCode + ")</color>");
		AppendLog(responseData, false);
		StaticHelpers.Log(responseData);
		//Check error code for appropriate response
		if(reasonCode == 40307) {
			StaticHelpers.Log("<color='red'>Wrong password!</color>");
			if(WrongPasswordEvent != null)
				WrongPasswordEvent();
		}
		else if (reasonCode == 40206 ){
			
			if( EmailNotRegisteredEvent != null)
				EmailNotRegisteredEvent();
			
		} else {
			processUniversalError(reasonCode);
		}
	}


	public void OnError_Reset(int statusCode, int reasonCode, string responseData, object cbObject){
		StaticHelpers.Log("<color='red'>Error resetting password</color>");
		// Only 40209 raises an event; any other reset failure is only logged.
		if(reasonCode == 40209) {
			if(UserDoesNotExistEvent != null)
				UserDoesNotExistEvent();
		}
	}

	public void actualLoadNextSceneAfterConnector()
	{
		if (didLeftBackendConnector)
			return;
		didLeftBackendConnector = true;
		
		// Stops the 12-second timeout coroutine so it cannot call back after the scene has
		// changed.
		StopCoroutine("checkIfTimeoutReached");
		Application.LoadLevel(SceneManager.mainMenu);

	}
	public void loadNextSceneAfterConnector(){
		actualLoadNextSceneAfterConnector();
	}

/// <summary>
/// When the app resumes, it re-initialises the client if needed and signs in again if the client
/// has no session, without waiting for the retry interval.
/// </summary>
void OnApplicationPause(bool pause) {
		if ( pause ){
			
		}else {
			if (!BrainCloudWrapper.GetBC().IsInitialized()) {
				BrainCloudWrapper.Initialize();
			}
			if(!BrainCloudWrapper.GetBC().IsAuthenticated())
			{
				TryAuthenticate();
			}
		}
	}

/// <summary>
/// A specific event fires only when its code matches and the event has subscribers. Otherwise
/// control falls to UniversalError, so 40303 with no SessionExpired listeners raises
/// UniversalError.
/// </summary>
private void processUniversalError(int code){
		if(code == 40356 && LoggedOutByOtherLogin != null) {
			LoggedOutByOtherLogin();
		}
		else if(code == 40303 && SessionExpired != null) {
			SessionExpired();
		}
		else if(code == 90001 && InternetConnectionError != null) {
			InternetConnectionError();
		}
		else if(code == 40304 && SessionNotFound != null) {
			SessionNotFound();
		}
		else {
			if(UniversalError != null)
				UniversalError();
		}
	}

	public bool IsEmailAuthenticated() {
		return isEmailAuthenticated;
	}
	/// <summary>
	/// Reflects this class's flags only, which TryAuthenticate clears before each attempt.
	/// </summary>
	public bool IsAuthenticated() {
		return isEmailAuthenticated || isAnonymousAuthenticated;
	}
	bool listenersAdded = false;
	/// <summary>
	/// Stored for callers; nothing in this class reads or sets it.
	/// </summary>
	public bool ListenersAdded
	{
		get { return listenersAdded; }
		set { listenersAdded = value; }
	}
}
