// Stand-in for EasyTouch's MovingJoystick (Hedgehog Team): the state of a joystick move.
using UnityEngine;

public class MovingJoystick
{
	public Vector2 joystickValue;
}
