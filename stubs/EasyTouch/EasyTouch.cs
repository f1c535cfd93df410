// Stand-in for EasyTouch (Hedgehog Team): the touch events and reserved areas; there is no touch screen, so the events never fire by themselves.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
	public static event Action<Gesture> On_TouchStart;
	public static event Action<Gesture> On_TouchDown;
	public static event Action<Gesture> On_TouchUp;
	public static event Action<Gesture> On_SimpleTap;
	public static event Action<Gesture> On_DoubleTap;
	public static event Action<Gesture> On_SwipeStart;
	public static event Action<Gesture> On_Swipe;
	public static event Action<Gesture> On_SwipeEnd;

	public List<Rect> reservedAreas = new List<Rect>();
	public List<Rect> reservedGuiAreas = new List<Rect>();
	public List<Rect> reservedVirtualAreas = new List<Rect>();

	/// <summary>The touch screen's part (the start's "touch" command): fires the event of that name (e.g. "On_SimpleTap") with the gesture.</summary>
	public static void Raise(string eventName, Gesture gesture)
	{
		Action<Gesture> handler = null;
		switch (eventName)
		{
			case "On_TouchStart": handler = On_TouchStart; break;
			case "On_TouchDown": handler = On_TouchDown; break;
			case "On_TouchUp": handler = On_TouchUp; break;
			case "On_SimpleTap": handler = On_SimpleTap; break;
			case "On_DoubleTap": handler = On_DoubleTap; break;
			case "On_SwipeStart": handler = On_SwipeStart; break;
			case "On_Swipe": handler = On_Swipe; break;
			case "On_SwipeEnd": handler = On_SwipeEnd; break;
		}
		if (handler != null)
		{
			handler(gesture);
		}
	}
}
