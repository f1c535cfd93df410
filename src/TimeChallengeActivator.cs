using UnityEngine;

/// <summary>
/// A trigger in the level (tagged "timeChallengeActiuvator", so a tap on it works too) that offers
/// the time challenge when the player walks in. GameflowController arms it with activate and
/// disarms it while a challenge counts down or runs.
/// </summary>
public class TimeChallengeActivator : MonoBehaviour {

	GameflowController gameflow;
	bool isActive;

	public void activate(GameflowController gf)
	{
		gameflow = gf;
		isActive = true;
		if (collider != null) {
			collider.enabled = true;
		}
	}

	public void desactivate()
	{
		isActive = false;
		if (collider != null) {
			collider.enabled = false;
		}
	}

	bool isPlayer(Collider col)
	{
		return ((1 << col.gameObject.layer) & GameplayResources.Instance.playerLayer.value) != 0;
	}

	/// <summary>
	/// The same conditions as a tap on the activator: not during a cinematic, before the scene is
	/// initialized or while paused.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if (!isActive || !isPlayer(col)) {
			return;
		}
		if (GameState.Instance.cinematicAcive || !GameState.Instance.initializedScene || GameState.Instance.pausedGame) {
			return;
		}
		gameflow.timeChallengeActivatorEntered();
	}

	void OnTriggerExit(Collider col)
	{
		if (isActive && isPlayer(col)) {
			gameflow.timeChallengeActivatorLeft();
		}
	}
}
