/*
 * At Start, sizes the EasyJoystick by the screen's physical diagonal in inches, worked out from
 * pixel size and dpi. Screens above TabletInchSizeThreshold get the tablet radii and offset, and
 * screens below SmallPhoneInchSizeThreshold get the small-phone ones. Screens in between keep the
 * joystick's own settings.
 */
using UnityEngine;

public class JoyStickScale : MonoBehaviour
{
		EasyJoystick joystick;

		public double TabletInchSizeThreshold = 8;
		public float TabletAreaRadius = 100;
		public float TabletTouchRadius = 90;
		public Vector2 TabletOffset;

		public double SmallPhoneInchSizeThreshold = 4.6;
		public float SmallPhoneAreaRadius = 140;
		public float SmallPhoneTouchRadius = 115;
		public Vector2 SmallPhoneOffset;

		void Awake ()
		{
				joystick = GetComponent <EasyJoystick> ();
		}


		void Start ()
		{
				float screenSizeX = ((float)(Screen.width) / Screen.dpi);
				float screenSizeY = ((float)(Screen.height) / Screen.dpi);

				// A 1080×1920 screen at 440 dpi measures about 2.45 by 4.36 inches, giving a
				// diagonal near 5.0, which lies between 4.6 and 8 and so leaves the joystick
				// unchanged. A dpi of 0 makes the sizes infinite, which selects the tablet branch.
				double screenSizeDiagonal = Mathf.Sqrt (Mathf.Pow (screenSizeX, 2) + Mathf.Pow (screenSizeY, 2));

				// X goes right, Y goes up
				if (TabletOffset.sqrMagnitude == 0) {
						TabletOffset = new Vector2 (-70, 70);
				}

				// X goes right, Y goes up
				if (SmallPhoneOffset.sqrMagnitude == 0) {
						SmallPhoneOffset = new Vector2 (-115, 120);
				}

				// TABLET
				if (screenSizeDiagonal > TabletInchSizeThreshold) {
						joystick.ZoneRadius = TabletAreaRadius;
						joystick.TouchSize = TabletTouchRadius;
						joystick.JoystickPositionOffset = TabletOffset;
				}
		
				// SMALL PHONE
				else if (screenSizeDiagonal < SmallPhoneInchSizeThreshold) {
						joystick.ZoneRadius = SmallPhoneAreaRadius;
						joystick.TouchSize = SmallPhoneTouchRadius;
						joystick.JoystickPositionOffset = SmallPhoneOffset;
				}
		}

}
