/*
 * Empty virtual callbacks that WirelessControllerInputReceiver calls on its bindings; subclasses
 * override only the ones they need, and any callback left alone ignores the input.
 */
using UnityEngine;

public class WirelessControllerInputBindings : MonoBehaviour {
	/// <summary>
	/// Pressed callbacks run on every frame a button is held, including the frame it goes down.
	/// </summary>
	public virtual void Button1Pressed(){}
	public virtual void Button2Pressed(){}
	public virtual void Button3Pressed(){}
	public virtual void Button4Pressed(){}
	public virtual void ButtonLBPressed(){}
	public virtual void ButtonRBPressed(){}
	public virtual void ButtonLTPressed(){}
	public virtual void ButtonRTPressed(){}
	public virtual void ButtonAPressed(){}
	public virtual void ButtonBPressed(){}
	
	/// <summary>
	/// Down callbacks run once, on the frame the press begins.
	/// </summary>
	public virtual void Button1Down (){}
	public virtual void Button2Down (){}
	public virtual void Button3Down (){}
	public virtual void Button4Down (){}
	public virtual void ButtonLBDown (){}
	public virtual void ButtonRBDown (){}
	public virtual void ButtonLTDown (){}
	public virtual void ButtonRTDown (){}
	public virtual void ButtonADown (){}
	public virtual void ButtonBDown (){}
	
	/// <summary>
	/// Called on each frame after the first while the stick stays outside its dead zone; the first
	/// such frame calls MoveStart instead.
	/// </summary>
	public virtual void LeftStickMove (Vector2 moveDirection){}
	public virtual void RightStickMove (Vector2 moveDirection){}
	
	/// <summary>
	/// Called on each frame after the first while the D-pad is off centre; the first such frame
	/// calls DpadArrowDown.
	/// </summary>
	public virtual void DpadArrowPressed (Vector2 direction){}
	
	public virtual void LeftStickMoveStart (Vector2 moveDirection){}
	public virtual void RightStickMoveStart (Vector2 moveDirection){}
	
	public virtual void DpadArrowDown (Vector2 direction){}
	
	/// <summary>
	/// Receives the last raw reading, which is already inside the dead zone, not the last moving
	/// direction.
	/// </summary>
	public virtual void LeftStickStop (Vector2 direction){}
	
	public virtual void RightStickStop (Vector2 direction){}
	
	/// <summary>
	/// Receives a zero vector, because it runs only when both D-pad axes read exactly 0.
	/// </summary>
	public virtual void DPadReturn (Vector2 direction){}
}
