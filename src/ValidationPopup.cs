/*
 * Maps a validation or session result to a localized message, writes it to the label and animates
 * the panel in. okPressed and hidePopup animate the panel out again.
 */
using UnityEngine;

public class ValidationPopup : MonoBehaviour {
	public UILabel popupText;
	public PanelAnimationInfo panelAnimation;

	/// <summary>
	/// Each member selects one message in showText.
	/// </summary>
	public enum ValidationResponse
	{
		emailIncorrect,
		emailNotRegistered,
		passwordTooShort,
		passwordDoNotMatch,
		passwordIncorrect,
		accountAlreadyExists,
		userDoesntExist,
		checkEmailPassword,
		registrationSuccess,
		signInSuccess,
		sessionNotFound,
		sessionExpired,
		loggedOutByOtherUser,
		internetConnectionError,
		universalError
	}

	void showPopup(bool show) {
		this.panelAnimation.Animate(show);
	}

	public void showText(ValidationResponse response) {
		// Each case looks up a fixed key through Localization.Get. An int cast to this enum that
		// matches no case leaves the previous label text, and the popup is still shown.
		switch(response) {
		case ValidationResponse.emailIncorrect:
			this.popupText.text = Localization.Get("email address is incorrect");
			break;
		case ValidationResponse.emailNotRegistered:
			this.popupText.text = Localization.Get("given email address has not been registered");
			break;
		case ValidationResponse.passwordTooShort:
			this.popupText.text = Localization.Get("password should be at least 6 characters long");
			break;
		case ValidationResponse.passwordDoNotMatch:
			this.popupText.text = Localization.Get("passwords do not match");
			break;
		case ValidationResponse.passwordIncorrect:
			this.popupText.text = Localization.Get("password incorrect");
			break;
		case ValidationResponse.accountAlreadyExists:
			this.popupText.text = Localization.Get("This email address is already taken!");
			break;
		case ValidationResponse.userDoesntExist:
			this.popupText.text = Localization.Get("account does not exist");
			break;
		case ValidationResponse.checkEmailPassword:
			this.popupText.text = Localization.Get("Check your email for new password");
			break;
		case ValidationResponse.registrationSuccess:
			// Both success cases add PhotonNetwork.player.name. Registration puts the name first
			// with a space, and sign-in appends it right after the localized text with no
			// separator.
			this.popupText.text = PhotonNetwork.player.name + " " + Localization.Get("account has been created");
			break;
		case ValidationResponse.signInSuccess:
			this.popupText.text = Localization.Get("successfully logged in as") + PhotonNetwork.player.name;
			break;
		case ValidationResponse.sessionNotFound:
			this.popupText.text = Localization.Get("Connection errror. Restart the app and try again later.");
			break;
		case ValidationResponse.sessionExpired:
			this.popupText.text = Localization.Get("Session expired. Restart the app and try again later.");
			break;
		case ValidationResponse.loggedOutByOtherUser:
			this.popupText.text = Localization.Get("Yo're logged in on another device. Plaese logout.");
			break;
		case ValidationResponse.internetConnectionError:
			this.popupText.text = Localization.Get("Network error. Check your internet connection and try again later.");
			break;
		case ValidationResponse.universalError:
			this.popupText.text = Localization.Get("Something went wrong. Please try again later");
			break;
		}

		showPopup(true);
	}

	/// <summary>
	/// OK does nothing more than hide the panel, since the popup holds no callback.
	/// </summary>
	public void okPressed() {
		hidePopup();
	}

	public void hidePopup() {
		showPopup(false);
	}
}
