// The cloud backend's part of the scene table: the backend objects in the boot, the main menu's sign-in popup, the logout scene.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterCloud()
	{
		Engine.AddScene(SceneManager.logoutHandler, () =>
		{
			new GameObject("LogoutHandler").AddComponent<LogoutHandler>();
		});
	}

	/// <summary>The backend objects, kept for the whole run: the connection, its settings and files, the sign-in events.</summary>
	static void Backend()
	{
		new GameObject("BrainCloudStats").AddComponent<BrainCloudStats>();
		new GameObject("BrainCloudFiles").AddComponent<BrainCloudFiles>();
		new GameObject("CloudLoginEvents").AddComponent<CloudLoginEvents>();
		new GameObject("BrainCloudConnect").AddComponent<BrainCloudConnect>();
	}

	/// <summary>The sign-in popup, opened by the main menu's sign-in button, with its fields and the popup that shows the outcomes.</summary>
	static void SignInPopup(MainMenuController menu)
	{
		AuthenticatationPopupController popup = new GameObject("AuthenticationPopup").AddComponent<AuthenticatationPopupController>();
		menu.signInButton.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(popup, "openPressed"));
		popup.panel = new GameObject("SignInPanel");
		popup.panel.SetActive(false);
		popup.emailInput = new GameObject("emailInput").AddComponent<UIInput>();
		popup.passwordInput = new GameObject("passwordInput").AddComponent<UIInput>();
		popup.validationPopup = new GameObject("ValidationPopup").AddComponent<ValidationPopup>();
		popup.validationPopup.popupText = Child(popup.validationPopup.gameObject, "Label").AddComponent<UILabel>();
		popup.validationPopup.panelAnimation = Panel("ValidationPanel", popup.validationPopup.transform);
	}
}
