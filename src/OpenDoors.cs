using UnityEngine;

/// <summary>
/// A pair of doors that a trigger opens once, by playing their opening animation.
/// </summary>
public class OpenDoors : MonoBehaviour {

	public Animation doorAnimation;
	public string openAnimationName = "open";

	bool opened;

	public void open()
	{
		if (opened)
			return;

		opened = true;
		doorAnimation.Play(openAnimationName);
	}
}
