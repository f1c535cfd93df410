/*
 * Subscribes to EasyTouch's static touch, tap and swipe events according to the enable flags and
 * forwards them to touchBindings. Touch and swipe starts outside reserved screen areas are
 * recorded in gestures; later stay and end events reach the bindings only when a recorded gesture
 * has the same start position, and end events remove it. Taps are filtered by reserved area but
 * never recorded. The flags are read both when subscribing in OnEnable and when unsubscribing in
 * OnDisable and OnDestroy, so they should stay unchanged while the component is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchInputReceiver : MonoBehaviour {
	
	private EasyTouch easyTouch;
	
	public bool checkReservedAreas = true;
	
	/// <summary>
	/// Holds gestures accepted at their start; ifGestureExists matches them by startPosition rather
	/// than by reference.
	/// </summary>
	private List<Gesture> gestures; // active inputs
	
	public bool swipeWithFirstFingerOnly = false;
	
	public TouchBindings touchBindings;
	
	public bool simpleTouchEnabled = true;
	public bool singleTapEnabled = true;
	public bool doubleTapEnabled = true;
	public bool swipeEnabled;
	
	/// <summary>
	/// When set, a rectangle in the bottom-left corner of the screen, horizontalSwipeLimit wide and
	/// verticalSwipeLimit tall as fractions of the screen, is treated as reserved.
	/// </summary>
	public bool isSwipeAroundJoystickLimited = true;
	public float horizontalSwipeLimit = 0.36f;
	public float verticalSwipeLimit = 0.54f;
	/// <summary>
	/// Pixel sizes of that rectangle, fixed in Awake from the screen size at that moment; a
	/// 1920x1080 screen gives 691.2 by 583.2 with the defaults.
	/// </summary>
	private float horizontalLimitPixels;
	private float verticalLimitPixels;
	
	void OnEnable (){
		SubscribeEvents();
	}
	
	void OnDisable (){
		UnsubscribeEvents();
	}
	
	void OnDestroy (){
		UnsubscribeEvents();
	}
	
	void UnsubscribeEvents(){
		// Unsubscribe simple events
		if(swipeEnabled){
			EasyTouch.On_SwipeStart -= On_SwipeStart;
			EasyTouch.On_Swipe -= On_Swipe;
			EasyTouch.On_SwipeEnd -= On_SwipeEnd;
		}
		
		// Unsubscribe generic events
		if(simpleTouchEnabled){
			EasyTouch.On_TouchStart -= On_TouchStart;
			EasyTouch.On_TouchDown -= On_TouchDown;
			EasyTouch.On_TouchUp -= On_TouchUp;
		}
		
		if(singleTapEnabled){
			EasyTouch.On_SimpleTap -= On_SimpleTap;
		}
		
		if(doubleTapEnabled){
			EasyTouch.On_DoubleTap -= On_DoubleTap;
		}
	}
	
	void SubscribeEvents(){
		// Subscribe simple events
		if(swipeEnabled){
			EasyTouch.On_SwipeStart += On_SwipeStart;
			EasyTouch.On_Swipe += On_Swipe;
			EasyTouch.On_SwipeEnd += On_SwipeEnd;
		}
		
		// Subscribe generic events
		if(simpleTouchEnabled){
			EasyTouch.On_TouchStart += On_TouchStart;
			EasyTouch.On_TouchDown += On_TouchDown;
			EasyTouch.On_TouchUp += On_TouchUp;
		}
		
		if(singleTapEnabled){
			EasyTouch.On_SimpleTap += On_SimpleTap;
		}
		
		if(doubleTapEnabled){
			EasyTouch.On_DoubleTap += On_DoubleTap;
		}
	}
		
	void Awake(){
		verticalLimitPixels = Screen.height * verticalSwipeLimit;
		horizontalLimitPixels = Screen.width * horizontalSwipeLimit;
		// Finds the EasyTouch object by name; IsTouchReservedArea reads its reserved area lists.
		easyTouch = GameObject.Find("EasyTouch").GetComponent<EasyTouch>();
		gestures = new List<Gesture>();
	}
	
	/// <summary>
	/// A touch that starts in a reserved area is never recorded, so its later down and up events
	/// are ignored as well.
	/// </summary>
	private void On_TouchStart(Gesture gesture){
		if(!checkReservedAreas || !IsTouchReservedArea(gesture.position)){
			gestures.Add(gesture);
			touchBindings.touchDown(gesture);
		}
	}
	
	private void On_TouchDown(Gesture gesture){
		if(ifGestureExists(gesture)){
			touchBindings.touchStay(gesture);
		}
	}
	
	private void On_TouchUp(Gesture gesture){
		if(ifGestureExists(gesture)){
			// The bindings are notified before the gesture is dropped from the list.
			touchBindings.touchUp(gesture);
			gestures.Remove(gesture);
		}
	}

	private void On_SimpleTap(Gesture gesture){
		if(!checkReservedAreas || !IsTouchReservedArea(gesture.position)){	
			touchBindings.singleTap(gesture);
		}
	}
	
	private void On_DoubleTap(Gesture gesture){
		if(!checkReservedAreas || !IsTouchReservedArea(gesture.position)){
			touchBindings.doubleTap(gesture);
		}
	}
	
	private void On_SwipeStart(Gesture gesture){
		// If need a specific Finger
		if(!swipeWithFirstFingerOnly || gesture.fingerIndex ==0){
			if(!checkReservedAreas || !IsTouchReservedArea(gesture.position)){
				gestures.Add(gesture);
				touchBindings.swipeDown(gesture);
			}
		}
	}
	
	private void On_Swipe(Gesture gesture){
		if(ifGestureExists(gesture)){
			touchBindings.swipeStay(gesture);
		}
	}
	
	private void On_SwipeEnd(Gesture gesture){
		if(ifGestureExists(gesture)){
			touchBindings.swipeUp(gesture);
			gestures.Remove(gesture);
		}
	}
	
	#region Joystick
	private void On_JoystickMoveStart(MovingJoystick move){
		touchBindings.joystickMoveStart(move);
	}
	
	private void On_JoystickMove(MovingJoystick move){
		touchBindings.joystickMoveStay(move);
	}
	
	private void On_JoystickMoveEnd(MovingJoystick move){
		touchBindings.joystickMoveEnd(move);
	}
	
	#endregion

	#region Utils

	/// <summary>
	/// A gesture counts as tracked when any recorded gesture's startPosition equals its own under
	/// Vector2 ==, so two fingers starting at the same point are treated as one.
	/// </summary>
	bool ifGestureExists(Gesture gesture){
		if(gestures == null)
			return false;
		if(gestures.Count<1)
			return false;
		
		foreach(Gesture g in gestures){
			if(g.startPosition == gesture.startPosition)
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// Tests, in order and stopping at the first hit, EasyTouch's reservedAreas, the joystick
	/// swipe-limit rectangle, reservedGuiAreas and reservedVirtualAreas; returns false when none
	/// contains the point.
	/// </summary>
	public bool IsTouchReservedArea(Vector2 touchPosition){
		
		bool returnValue = false;
				
		int i = 0;
		// Check if the finger is in a Unity2D area
		while(!returnValue && i < easyTouch.reservedAreas.Count){
			Rect r = easyTouch.reservedAreas[i];
			returnValue = r.Contains(touchPosition);
			i++;
		}
			
		// check if the finger is in a swipe limit area and joystick enabled
		i=0;
		Rect rectArea = new Rect(0,0,0,0);
		if(!returnValue && isSwipeAroundJoystickLimited){
			rectArea = new Rect(0, 0, horizontalLimitPixels, verticalLimitPixels);
			returnValue = rectArea.Contains(touchPosition);
		}			
		
		// Check if the finger is in a GUI area
		while(!returnValue && i< easyTouch.reservedGuiAreas.Count){
			Rect r = easyTouch.reservedGuiAreas[i];
			// GUI rectangles measure y from the top, so y is flipped: on a 1080-pixel-high screen
			// a rectangle at y 100 with height 50 becomes y 930.
			rectArea = new Rect(r.x, Screen.height - easyTouch.reservedGuiAreas[i].y - easyTouch.reservedGuiAreas[i].height, easyTouch.reservedGuiAreas[i].width, easyTouch.reservedGuiAreas[i].height);
			returnValue = rectArea.Contains(touchPosition);
			i++;
		}
		
		//Check if the finger is in a virtual GUI area
		i=0;
		while(!returnValue && i < easyTouch.reservedVirtualAreas.Count){
			// Virtual rectangles are first converted to real screen size, then flipped the same
			// way.
			rectArea =  VirtualScreen.GetRealRect(easyTouch.reservedVirtualAreas[i]);
			rectArea = new Rect(rectArea.x, Screen.height - rectArea.y - rectArea.height, rectArea.width, rectArea.height);
			returnValue = rectArea.Contains(touchPosition);
			i++;
		}
		
		return returnValue;
	}
	
	#endregion
}
