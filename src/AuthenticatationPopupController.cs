/*
 * Runs the account popup: button presses pass the typed email and password to BrainCloudConnect,
 * which answers later through its events, not through return values. Each event handler maps one
 * answer to one ValidationPopup message; the two success handlers also close the panel, while the
 * error handlers leave it open with the inputs kept. The logout button's visibility is worked out
 * again from IsEmailAuthenticated on Start, on open and on each authentication-state event.
 * addListenersToBCConnect and removeListenersFromBCConnect must stay exact mirrors, and both set
 * ListenersAdded on the shared BrainCloudConnect.
 */
using UnityEngine;

/// <summary>
/// The sign-in popup of the main menu: register (attach an email to the anonymous account), log in
/// (merge with an email account), reset the password and log out, all through BrainCloudConnect.
/// Its answers come back as BrainCloudConnect events and are shown in the ValidationPopup. The
/// listeners stay until removeListenersFromBCConnect, which the menu calls before it loads another
/// scene.
/// </summary>
public class AuthenticatationPopupController : MonoBehaviour {

	public GameObject panel;

	public UIInput emailInput;
	public UIInput passwordInput;

	/// <summary>
	/// Shown only while the player is logged in with an email.
	/// </summary>
	public GameObject logoutButton;

	public ValidationPopup validationPopup;

	/// <summary>
	/// Subscribes before reading the login state, so a state change reported after this point still
	/// reaches refreshLoginState.
	/// </summary>
	void Start()
	{
		addListenersToBCConnect();
		refreshLoginState();
	}

	/// <summary>
	/// C# events keep duplicates: running this twice on one instance would make every handler fire
	/// twice and would need two removals to undo.
	/// </summary>
	void addListenersToBCConnect()
	{
		BrainCloudConnect connect = BrainCloudConnect.Instance;

		connect.WrongPasswordEvent += onWrongPassword;
		connect.EmailNotRegisteredEvent += onEmailNotRegistered;
		connect.OnRegistrationCompletedEvent += onRegistrationCompleted;
		connect.OnEmailAlreadyTakenEvent += onEmailAlreadyTaken;
		// First and later logins share onLoginCompleted, so the player sees signInSuccess either
		// way.
		connect.OnLoginFirstTimeCompletedEvent += onLoginCompleted;
		connect.OnLoginNextTimeCompletedEvent += onLoginCompleted;
		connect.OnEmailAuthenticatedStateEvent += refreshLoginState;
		connect.PasswordResetSuccessEvent += onPasswordReset;
		connect.UserDoesNotExistEvent += onUserDoesNotExist;
		connect.InvalidEmailEvent += onInvalidEmail;
		connect.PasswordTooShortEvent += onPasswordTooShort;
		connect.LoggedOutByOtherLogin += onLoggedOutByOtherLogin;
		connect.SessionExpired += onSessionExpired;
		connect.InternetConnectionError += onInternetConnectionError;
		connect.SessionNotFound += onSessionNotFound;
		connect.UniversalError += onUniversalError;

		// Set only after every subscription is in place; removeListenersFromBCConnect sets it back
		// to false.
		connect.ListenersAdded = true;
	}

	/// <summary>
	/// Unsubscribes the same sixteen handlers; removing a handler that is not subscribed does
	/// nothing, so a second call changes nothing but the flag.
	/// </summary>
	public void removeListenersFromBCConnect()
	{
		BrainCloudConnect connect = BrainCloudConnect.Instance;

		connect.WrongPasswordEvent -= onWrongPassword;
		connect.EmailNotRegisteredEvent -= onEmailNotRegistered;
		connect.OnRegistrationCompletedEvent -= onRegistrationCompleted;
		connect.OnEmailAlreadyTakenEvent -= onEmailAlreadyTaken;
		connect.OnLoginFirstTimeCompletedEvent -= onLoginCompleted;
		connect.OnLoginNextTimeCompletedEvent -= onLoginCompleted;
		connect.OnEmailAuthenticatedStateEvent -= refreshLoginState;
		connect.PasswordResetSuccessEvent -= onPasswordReset;
		connect.UserDoesNotExistEvent -= onUserDoesNotExist;
		connect.InvalidEmailEvent -= onInvalidEmail;
		connect.PasswordTooShortEvent -= onPasswordTooShort;
		connect.LoggedOutByOtherLogin -= onLoggedOutByOtherLogin;
		connect.SessionExpired -= onSessionExpired;
		connect.InternetConnectionError -= onInternetConnectionError;
		connect.SessionNotFound -= onSessionNotFound;
		connect.UniversalError -= onUniversalError;

		connect.ListenersAdded = false;
	}

	void refreshLoginState()
	{
		// Only the button's visibility; the panel itself is opened and closed by the buttons and
		// the success handlers.
		NGUITools.SetActive(logoutButton, BrainCloudConnect.Instance.IsEmailAuthenticated());
	}

	#region buttons

	public void openPressed()
	{
		// Refreshing here covers a state change that raised no event since Start.
		refreshLoginState();
		NGUITools.SetActive(panel, true);
	}

	public void closePressed()
	{
		NGUITools.SetActive(panel, false);
	}

	/// <summary>
	/// BrainCloudConnect checks the email and the password's length.
	/// </summary>
	public void registerPressed()
	{
		// The inputs are passed as typed; the outcome comes back as one of the events subscribed
		// above.
		BrainCloudConnect.Instance.TryUpgradeAccount(emailInput.value, passwordInput.value);
	}

	public void loginPressed()
	{
		BrainCloudConnect.Instance.TryMergeAccount(emailInput.value, passwordInput.value);
	}

	public void resetPasswordPressed()
	{
		// Only the email is sent; the password field is not read.
		BrainCloudConnect.Instance.ResetPassword(emailInput.value);
	}

	/// <summary>
	/// Logging out loads the logout scene, so the listeners go first.
	/// </summary>
	public void logoutPressed()
	{
		removeListenersFromBCConnect();
		BrainCloudConnect.Instance.Logout();
	}

	#endregion

	#region BrainCloudConnect events

	/// <summary>
	/// Successes close the panel first; the error handlers below leave it open so the player can
	/// edit the inputs and try again.
	/// </summary>
	void onRegistrationCompleted()
	{
		NGUITools.SetActive(panel, false);
		validationPopup.showText(ValidationPopup.ValidationResponse.registrationSuccess);
	}

	void onLoginCompleted()
	{
		NGUITools.SetActive(panel, false);
		validationPopup.showText(ValidationPopup.ValidationResponse.signInSuccess);
	}

	void onWrongPassword()
	{
		validationPopup.showText(ValidationPopup.ValidationResponse.passwordIncorrect);
	}

	void onEmailNotRegistered()
	{
		validationPopup.showText(ValidationPopup.ValidationResponse.emailNotRegistered);
	}

	void onEmailAlreadyTaken()
	{
		validationPopup.showText(ValidationPopup.ValidationResponse.accountAlreadyExists);
	}

	void onPasswordReset()
	{
		validationPopup.showText(ValidationPopup.ValidationResponse.checkEmailPassword);
	}

	void onUserDoesNotExist()
	{
		validationPopup.showText(ValidationPopup.ValidationResponse.userDoesntExist);
	}

	void onInvalidEmail()
	{
		validationPopup.showText(ValidationPopup.ValidationResponse.emailIncorrect);
	}

	void onPasswordTooShort()
	{
		validationPopup.showText(ValidationPopup.ValidationResponse.passwordTooShort);
	}

	void onLoggedOutByOtherLogin()
	{
		validationPopup.showText(ValidationPopup.ValidationResponse.loggedOutByOtherUser);
	}

	void onSessionExpired()
	{
		validationPopup.showText(ValidationPopup.ValidationResponse.sessionExpired);
	}

	void onInternetConnectionError()
	{
		validationPopup.showText(ValidationPopup.ValidationResponse.internetConnectionError);
	}

	void onSessionNotFound()
	{
		validationPopup.showText(ValidationPopup.ValidationResponse.sessionNotFound);
	}

	void onUniversalError()
	{
		validationPopup.showText(ValidationPopup.ValidationResponse.universalError);
	}

	#endregion
}
