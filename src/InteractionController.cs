using UnityEngine;

/// <summary>
/// The level's interactions: which one the player can use now (activeInteraction, shown by the
/// HUD's interaction button), starting and stopping it, and what happens when it ends. While an
/// interaction runs the character is held (MoveState Interaction); a cinematic also hides the HUD.
/// The cinematic that opens a level hands over to the game start when it ends.
/// </summary>
public class InteractionController : MonoBehaviour {

	public enum InteractionType
	{
		Interact,
		Cinematic
	}

	static InteractionController instance;

	public GameGUIController guiController;

	GameObject player;
	Interaction active;
	bool interactionActive;
	bool buttonVisible;
	bool introCinematic;

	/// <summary>
	/// The scene's InteractionController, or null in a scene without one.
	/// </summary>
	public static InteractionController Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<InteractionController>();
			}
			return instance;
		}
	}

	/// <summary>
	/// Setting another interaction (or none) stops the running one. The button shows for any
	/// interaction but a cinematic.
	/// </summary>
	public Interaction activeInteraction {
		get {
			return active;
		}
		set {
			if (interactionActive) {
				stopActiveInteraction();
			}
			active = value;

			if (value == null) {
				buttonVisible = false;
				guiController.showInteraction(false);
			} else {
				guiController.setInteraction(value.type);
				buttonVisible = value.type != InteractionType.Cinematic;
				if (buttonVisible) {
					guiController.showInteraction(true);
				}
			}
		}
	}

	public bool InteractionActive {
		get {
			return interactionActive;
		}
	}

	public bool InteractionButtonVisible {
		get {
			return buttonVisible;
		}
	}

	public void setPlayer(GameObject go)
	{
		player = go;
	}

	/// <summary>
	/// Whether the collider belongs to the player's character.
	/// </summary>
	public bool isPlayer(Collider col)
	{
		return player != null && col.transform.IsChildOf(player.transform);
	}

	/// <summary>
	/// A cinematic started while the scene still counts as in its intro (cinematicAcive already
	/// set by the scene initialization) is the level's opening one.
	/// </summary>
	public void startActiveInteraction()
	{
		if (active == null || interactionActive) {
			return;
		}
		interactionActive = true;
		MoveState.Instance.currentMoveState = MoveState.moveState.Interaction;

		if (active.type == InteractionType.Cinematic) {
			introCinematic = GameState.Instance.cinematicAcive;
			GameState.Instance.cinematicAcive = true;
			guiController.hideHud();
		}
		active.startInteraction();
	}

	public void stopActiveInteraction()
	{
		if (!interactionActive) {
			return;
		}
		interactionActive = false;
		active.stopInteraction();
		MoveState.Instance.currentMoveState = MoveState.moveState.Walk;
	}

	/// <summary>
	/// Called by the interaction when it has run its course. The opening cinematic starts the
	/// game; any other interaction gives the character back to the player.
	/// </summary>
	public void interactionFinished(Interaction interaction)
	{
		interactionActive = false;
		if (active == interaction) {
			activeInteraction = null;
		}

		if (interaction.type == InteractionType.Cinematic && introCinematic) {
			introCinematic = false;
			GameflowController gameflow = FindObjectOfType<GameflowController>();
			if (gameflow != null) {
				gameflow.invokeGameStart(0f);
			}
		} else {
			MoveState.Instance.currentMoveState = MoveState.moveState.Walk;
			if (interaction.type == InteractionType.Cinematic) {
				guiController.showHud(true, GameState.Instance.timeChallenge, buttonVisible, true);
			}
		}
	}
}
