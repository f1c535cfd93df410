using UnityEngine;

/// <summary>
/// The player's movement state for the scene: what the character is doing and whether movement is
/// switched on. MovementController reads both before it moves, jumps or attacks.
/// </summary>
public class MoveState : MonoBehaviour {

	public enum moveState
	{
		None,
		Walk,
		Jump,
		DoubleJump,
		Interaction
	}

	static MoveState instance;

	moveState state = moveState.None;

	/// <summary>
	/// Movement is switched on once the scene is initialized.
	/// </summary>
	public bool isMoving;

	/// <summary>
	/// Finds the scene's MoveState or creates one; it belongs to the scene and is not kept across
	/// loads.
	/// </summary>
	public static MoveState Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<MoveState>();
				if (instance == null) {
					GameObject go = new GameObject("MoveState");
					instance = go.AddComponent<MoveState>();
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// Walk hands the character to the player, which ends any cinematic: the game start sets it
	/// after the intro, and jumps and interactions set it again when they end.
	/// </summary>
	public moveState currentMoveState {
		get {
			return state;
		}
		set {
			state = value;
			if (value == moveState.Walk) {
				GameState.Instance.cinematicAcive = false;
			}
		}
	}
}
