// The input's part of the scene table: the wireless controller in the main menu and in customization, with the labels that change font for a language other than English; touch and the controller in a level.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The main menu's controller: left and right pick multiplayer or single player (each a button with its highlight tween), confirm presses the picked one; their labels change font for another language.</summary>
	static void MenuController(MainMenuController menu)
	{
		WirelessControllerMainMenuBindings bindings = Controller<WirelessControllerMainMenuBindings>();
		bindings.singleplayerButton = Button("SinglePlayerButton", menu, "goToCatCustomization");
		bindings.singleplayerTween = bindings.singleplayerButton.gameObject.AddComponent<TweenColor>();
		bindings.multiplayerButton = Button("MultiplayerButton", menu, "OpenMultiplayerScene");
		bindings.multiplayerTween = bindings.multiplayerButton.gameObject.AddComponent<TweenColor>();
		bindings.singleplayerTween.from = bindings.multiplayerTween.from = new Color(1f, 0.8f, 0f, 1f);
		foreach (UIButton button in new[] { bindings.singleplayerButton, bindings.multiplayerButton })
		{
			Child(button.gameObject, "Label").AddComponent<UILabel>().gameObject.AddComponent<LocalizationFontChange>();
		}
	}

	/// <summary>Customization's controller: the shoulder buttons cycle the five tabs, left and right step the arrows, back returns to the menu, confirm presses the cat model, or the buy popup's yes when it shows.</summary>
	static void CustomizationController(CharacterCustomization customization)
	{
		WirelessControllerCatCustomizationBindings bindings = Controller<WirelessControllerCatCustomizationBindings>();
		bindings.characterCustomization = customization;
		foreach (string tab in new[] { "radioButtonChooseCharacter", "radioButtonChooseHat", "radioButtonChooseCollar", "radioButtonChooseGlasses", "radioButtonChooseShoes" })
		{
			bindings.tabs.Add(Button(tab, customization, tab));
		}
		bindings.leftArrow = Button("LeftArrow", customization, "changeItemPrevious");
		bindings.rightArrow = Button("RightArrow", customization, "changeItemNext");
		bindings.backwardButtons.Add(Button("BackButton", customization, "backToMenu"));
		customization.customizationGUI.wouldYouLikeToBuyPopup.Fade = true;
		WirelessControllerGUIGameplayButtons popup = customization.customizationGUI.wouldYouLikeToBuyPopup.gameObject.AddComponent<WirelessControllerGUIGameplayButtons>();
		popup.forwardButtons = new List<UIButton> { Button("BuyCatYes", customization, "BuyCatYesPressed") };
		popup.forwardButtons[0].transform.parent = popup.transform.GetChild(0);
	}

	/// <summary>
	/// A level's input over its InputController (the engine's fill, the one GuiBindings has): EasyTouch with the touch receiver
	/// and its bindings, the HUD's joystick (sized for the screen) sending to the receiver, the camera a tap's ray starts from, the
	/// controller's gameplay bindings;
	/// the popups the challenge and the pause show take the controller's confirm (their ok or yes) and back (their no, the pause's return).
	/// </summary>
	static void LevelInput(GameGUIController gui)
	{
		new GameObject("EasyTouch").AddComponent<EasyTouch>();
		GameObject touch = new GameObject("TouchInput");
		touch.AddComponent<TouchInputReceiver>().touchBindings = touch.AddComponent<TouchBindings>();
		gui.elements.joyStick.GetComponent<EasyJoystick>().receiverGameObject = touch;
		gui.elements.joyStick.gameObject.AddComponent<JoyStickScale>();
		// A tap's ray starts at the main camera.
		GameObject.FindWithTag("MainCamera").AddComponent<Camera>();
		Controller<WirelessControllerGameplayInputBindings>();
		PopupController popups = gui.elements.popupController;
		WirelessControllerGUIGameplayButtons info = popups.infoPopup.gameObject.AddComponent<WirelessControllerGUIGameplayButtons>();
		info.forwardButtons = new List<UIButton> { PopupButton(popups.infoPopup.elements.ok, "InfoOk", popups, "infoPopupYesPressed"), PopupButton(popups.infoPopup.elements.yes, "InfoYes", popups, "infoPopupYesPressed") };
		info.backwardButtons = new List<UIButton> { PopupButton(popups.infoPopup.elements.no, "InfoNo", popups, "infoPopupNoPressed") };
		WirelessControllerGUIGameplayButtons tip = popups.tipPopup.gameObject.AddComponent<WirelessControllerGUIGameplayButtons>();
		tip.forwardButtons = new List<UIButton> { PopupButton(popups.tipPopup.guiElements.yesAnimation, "TipYes", popups.tipPopup, "tipYesPressed") };
		tip.backwardButtons = new List<UIButton> { PopupButton(popups.tipPopup.guiElements.noAnimation, "TipNo", popups.tipPopup, "tipNoPressed") };
		WirelessControllerGUIGameplayButtons pause = popups.pausePopup.gameObject.AddComponent<WirelessControllerGUIGameplayButtons>();
		pause.backwardButtons = new List<UIButton> { PopupButton(popups.pausePopup.elements.returnButtonAnimation, "PauseReturn", popups.guiBindings, "resumePressed") };
	}

	/// <summary>A popup's button on its panel's GUI, faded in and out with it (hidden at first), so the controller presses it only while it shows.</summary>
	static UIButton PopupButton(PanelAnimationInfo panel, string name, MonoBehaviour target, string method)
	{
		UIButton button = Button(name, target, method);
		button.transform.parent = panel.transform.GetChild(0);
		panel.Fade = true;
		return button;
	}

	/// <summary>The object that reads the first joystick (WirelessController) with the screen's bindings.</summary>
	static T Controller<T>() where T : WirelessControllerSimpleMenuBindings
	{
		GameObject controller = new GameObject("WirelessController");
		T bindings = controller.AddComponent<T>();
		controller.AddComponent<WirelessControllerInputReceiver>().inputBindings = bindings;
		return bindings;
	}

	/// <summary>A button with its collider (NGUI clicks only a button with one) that calls the target's method.</summary>
	static UIButton Button(string name, MonoBehaviour target, string method)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<Collider>();
		UIButton button = go.AddComponent<UIButton>();
		button.onClick.Add(new EventDelegate(target, method));
		return button;
	}
}
