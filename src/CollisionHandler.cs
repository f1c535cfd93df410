using UnityEngine;

/// <summary>
/// Sits on the player's character and passes its collisions to the movement: hitting something
/// while falling ends the jump there (on a table, a shelf, the floor).
/// </summary>
public class CollisionHandler : MonoBehaviour {

	public MovementController moveController;

	void OnCollisionEnter(Collision col)
	{
		if (moveController != null) {
			moveController.land();
		}
	}
}
