using UnityEngine;

/// <summary>
/// Holds the local player still outside Freerun and Round: while locked, movement stays off (also
/// when the scene's start-up switches it on) and the HUD is hidden; unlocking gives both back, with
/// the round timer shown only during a round.
/// </summary>
public class PlayerLock : MonoBehaviour {

	bool locked;

	public void Lock()
	{
		locked = true;
		MoveState.Instance.isMoving = false;
		MultiplayerGameflowController.Instance.MoveController.endMove(Vector2.zero);
		MultiplayerGameflowController.Instance.showHUD(false);
	}

	public void Unlock(bool round)
	{
		locked = false;
		MoveState.Instance.isMoving = true;
		MultiplayerGameflowController.Instance.showHUD(true, round);
	}

	void LateUpdate()
	{
		if (locked)
		{
			MoveState.Instance.isMoving = false;
		}
	}
}
