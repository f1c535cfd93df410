using UnityEngine;

/// <summary>
/// Plays a character's focus animations (the clips it plays when it draws attention, such as a
/// roar) by their index, and its idle again, on the Animation of the character or its children.
/// </summary>
public class InteractionAnimationManager : MonoBehaviour {

	public string[] focusAnimations;
	public string idleAnimation;

	public void playFocusAnimation(int index)
	{
		GetComponentInChildren<Animation>().Play(focusAnimations[index]);
	}

	public void backToIdle()
	{
		GetComponentInChildren<Animation>().Play(idleAnimation);
	}
}
