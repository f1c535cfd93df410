// Stand-in for EasyTouch (Hedgehog Team): the data of one touch gesture.
using UnityEngine;

public class Gesture
{
	public int fingerIndex;
	public Vector2 position;
	public Vector2 startPosition;
	public Vector2 deltaPosition;
}
