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
}
