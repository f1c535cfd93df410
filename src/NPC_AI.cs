using UnityEngine;

/// <summary>
/// An NPC's behaviour state; changeState switches it and plays the animation of the state's name.
/// </summary>
public class NPC_AI : MonoBehaviour {

	public enum AiState
	{
		Idle,
		Walk,
		Run
	}

	public AiState state = AiState.Idle;

	public void changeState(AiState newState)
	{
		state = newState;

		if (animation != null)
		{
			animation.Play(state.ToString());
		}
	}
}
