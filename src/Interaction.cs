using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A scripted event of the level (using something, a cut-scene). Once available (from the start,
/// or after activateInteraction, e.g. when a key is found), the player walking into its trigger
/// makes it the active interaction: an ordinary one waits for the interaction button, a cinematic
/// starts at once. A cinematic available from the start opens the level. It runs for duration
/// seconds, then calls its receivers (which may award pointsForCompletion, as
/// ChangeStateAndMoveLadder does) and is done for good.
/// </summary>
public class Interaction : MonoBehaviour {

	public InteractionController.InteractionType type;
	public int pointsForCompletion;
	public bool activeOnStart = true;
	public float duration = 2f;
	public List<EventReceiverData> receiversOnFinish;

	bool available;

	void Awake()
	{
		available = activeOnStart;
	}

	void Start()
	{
		if (available && type == InteractionController.InteractionType.Cinematic) {
			InteractionController.Instance.activeInteraction = this;
		}
	}

	public void activateInteraction()
	{
		available = true;
	}

	void OnTriggerEnter(Collider col)
	{
		InteractionController controller = InteractionController.Instance;
		if (!available || controller.activeInteraction == this || !controller.isPlayer(col)) {
			return;
		}
		controller.activeInteraction = this;
		if (type == InteractionController.InteractionType.Cinematic) {
			controller.startActiveInteraction();
		}
	}

	void OnTriggerExit(Collider col)
	{
		InteractionController controller = InteractionController.Instance;
		if (controller.activeInteraction == this && !controller.InteractionActive && controller.isPlayer(col)) {
			controller.activeInteraction = null;
		}
	}

	public void startInteraction()
	{
		Invoke("finishInteraction", duration);
	}

	public void stopInteraction()
	{
		CancelInvoke("finishInteraction");
	}

	void finishInteraction()
	{
		available = false;

		for (int i = 0; i < receiversOnFinish.Count; i++) {
			if (receiversOnFinish[i] != null) {
				StaticHelpers.SendCustomMessage(receiversOnFinish[i].receiver, receiversOnFinish[i].method, gameObject);
			}
		}

		InteractionController.Instance.interactionFinished(this);
	}
}
