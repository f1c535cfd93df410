/*
 * Fades the alpha of an EasyJoystick's area and touch colours over fadeDuration seconds of
 * unscaled time. A fade-out disables the joystick when it ends, and a fade-in enables it before it
 * starts. fade ignores a request in the direction already set, so with fadeOut starting true the
 * first fade(true) does nothing.
 */
using UnityEngine;

public class JoyStickAlphaTween : MonoBehaviour
{
		EasyJoystick joystick;
		bool fadeAnimation;
		bool fadeOut = true;
		float fadeValue;
		public float fadeDuration = 1.0f;
		float currentTime;
		float fromValue;
		float toValue = 1.0f;
		
		
		void Awake ()
		{
				joystick = GetComponent <EasyJoystick> ();
		}

		void Start ()
		{
		
		}
		
		void Update ()
		{
				if (fadeAnimation) {
						// The lerp uses currentTime before it is advanced, so the last animated
						// frame stops short of the target. On a fade-in, the end step sets both
						// alphas to exactly 1.
						fadeValue = Mathf.Lerp (fromValue, toValue, currentTime);
						joystick.areaColor.a = fadeValue;
						joystick.touchColor.a = fadeValue;

						// Unscaled time keeps the fade running while Time.timeScale is 0. With
						// fadeDuration 1 at 60 frames per second, currentTime grows by about
						// 0.0167 per frame and ends after roughly 60 frames.
						currentTime += Time.unscaledDeltaTime / fadeDuration;
						if (currentTime >= 1.0f) {
								fadeAnimation = false;
								if (fadeOut) {
										joystick.enabled = false;
								} else {
										joystick.areaColor.a = 1;
										joystick.touchColor.a = 1;
								}
						}
				}
		}
		
		public void fade (bool fadeOut)
		{
				if (this.fadeOut == fadeOut) {
						return;
				}
				currentTime = 0f;
				fadeAnimation = true;
				this.fadeOut = fadeOut;
				if (fadeOut) {
						fromValue = 1f;
						toValue = 0f;

				} else {
						joystick.enabled = true;
						fromValue = 0f;
						toValue = 1f;

				}
		}
		
	
	
}
