/*
 * Gesture and joystick event handlers that pass input on to InputController. Touch and swipe
 * deltas rotate the camera, and joystick values drive movement. A single tap goes through
 * InputController's time-challenge raycast, and a double tap always requests a double jump.
 */
using UnityEngine;

public class TouchBindings : MonoBehaviour
{
		public InputController inputController;
		public float doubleJumpTime = 0.3f;
		float lastJumpTime = -50;

		public void touchDown (Gesture gesture)
		{
		}

		public void touchStay (Gesture gesture)
		{
				inputController.processSwipe (gesture.deltaPosition);
		}

		public void touchUp (Gesture gesture)
		{
				inputController.endSwipeWithValue (gesture.deltaPosition);
		}

		public void swipeDown (Gesture gesture)
		{
				inputController.processSwipe (gesture.deltaPosition);
		}

		public void buttonJumpDown ()
		{
				// With doubleJumpTime 0.3, a jump at 5.0 followed by a press at 5.25 double-jumps
				// because 5.25 < 5.3. The reset to -50 then makes the next press a single jump.
				if (Time.time < lastJumpTime + doubleJumpTime) {
						inputController.doubleJump ();
						lastJumpTime = -50;
				} else {
						inputController.jump ();
						lastJumpTime = Time.time;
				}
		}

		public void swipeStay (Gesture gesture)
		{
				inputController.processSwipe (gesture.deltaPosition);
		}

		public void swipeUp (Gesture gesture)
		{
				inputController.endSwipeWithValue (gesture.deltaPosition);
		}

		public void singleTap (Gesture gesture)
		{
				inputController.singleTap (gesture);
		}

		public void doubleTap (Gesture gesture)
		{
				inputController.doubleJump ();
		}

		public void joystickMoveStart (MovingJoystick move)
		{

		}

		public void joystickMoveStay (MovingJoystick move)
		{
				inputController.move (move.joystickValue);
		}

		public void joystickMoveEnd (MovingJoystick move)
		{
				// The joystick's last value is passed along when movement ends.
				inputController.endMove (move.joystickValue);
		}
}
