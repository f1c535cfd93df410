/*
 * Polls the first joystick each frame and turns its state into calls on inputBindings. The six raw
 * axes are stored in axisInput, and every KeyCode is scanned to find one button pressed this frame
 * and one held, each mapped through a fixed table to a Down or Pressed callback. Each stick and
 * the D-pad has its own moving flag: the first frame outside the dead zone calls the Start or Down
 * variant, later frames the continuous one, and the frame it returns to rest calls Stop or Return
 * once. OnGUI can show the raw values for tuning the thresholds.
 */
using System;
using UnityEngine;

public class WirelessControllerInputReceiver : MonoBehaviour {
	public WirelessControllerInputBindings inputBindings;
	public bool showDebugGUI;
	/// <summary>
	/// Dead-zone half-width per axis: the stick counts as moving when either axis exceeds this in
	/// absolute value, so 0.03 on both left axes stays idle while 0.06 on one axis starts movement.
	/// </summary>
	public float leftStickDisableThreshold = 0.05f;
	public float rightStickDisableThreshold = 0.1f;
	
	/// <summary>
	/// Indexed by EInput.
	/// </summary>
	private float[] axisInput = new float[6];
	
	/// <summary>
	/// Name of the key that went down this frame, latest in Enum.GetValues order; only one button
	/// per frame reaches the bindings.
	/// </summary>
	private string currentButton;
	/// <summary>
	/// Held keys include a key on its first frame, so a new press calls both a Down and a Pressed
	/// callback in the same frame.
	/// </summary>
	private string pressedButton;
	
	private bool leftStickMoving = false;
	private bool rightStickMoving = false;
	private bool dPadMoving = false;
	
	void Start(){
		for(int i = 0;i < axisInput.Length; i++){
			axisInput[i] = 0;
		}
	}

	void Update () {
        // The axis names must exist in Unity's Input Manager, otherwise GetAxisRaw throws; raw
        // values skip the manager's smoothing.
        axisInput[(int)EInput.LeftStickX] = Input.GetAxisRaw("Axis 1");
        axisInput[(int)EInput.LeftStickY] = Input.GetAxisRaw("Axis 2");
        axisInput[(int)EInput.RightStickX] = Input.GetAxisRaw("Axis 3");
        axisInput[(int)EInput.RightStickY] = Input.GetAxisRaw("Axis 4");
        axisInput[(int)EInput.DpadX] = Input.GetAxisRaw("Axis 5");
        axisInput[(int)EInput.DpadY] = Input.GetAxisRaw("Axis 6");

        // Cleared each frame so that, with no key down, the null string matches no switch case and
        // no button callback runs.
        currentButton = null;
        pressedButton = null;

		// Every KeyCode, keyboard and mouse included, is tested each frame; a later key in this
		// order pressed in the same frame replaces an earlier one, and only the Joystick1 names
		// below are acted on.
		Array wireInputKeys = Enum.GetValues(typeof(KeyCode));

		for(int i = 0; i < wireInputKeys.Length; i++){
			if(Input.GetKeyDown((KeyCode)wireInputKeys.GetValue(i))){
				currentButton = wireInputKeys.GetValue(i).ToString();
			}
			if(Input.GetKey((KeyCode)wireInputKeys.GetValue(i))){
				pressedButton = wireInputKeys.GetValue(i).ToString();
			}
		}
		
		// Several physical buttons share a callback: buttons 0 and 14 both call Button4Down, and 2
		// and 15 both call Button1Down.
		switch(currentButton){
		case "Joystick1Button0": inputBindings.Button4Down(); break;
		case "Joystick1Button1": inputBindings.Button3Down(); break;
		case "Joystick1Button2": inputBindings.Button1Down(); break;
		case "Joystick1Button3": inputBindings.Button2Down(); break;
		case "Joystick1Button4": inputBindings.ButtonLBDown(); break;
		case "Joystick1Button5": inputBindings.ButtonRBDown(); break;
		case "Joystick1Button6": inputBindings.ButtonADown(); break;
		case "Joystick1Button7": inputBindings.ButtonBDown(); break;
		case "Joystick1Button8": inputBindings.ButtonLTDown(); break;
		case "Joystick1Button9": inputBindings.ButtonRTDown(); break;
		case "Joystick1Button10": inputBindings.ButtonLBDown(); break;
		case "Joystick1Button11": inputBindings.ButtonRBDown(); break;
		case "Joystick1Button12": inputBindings.Button2Down(); break;
		case "Joystick1Button13": inputBindings.Button3Down(); break;
		case "Joystick1Button14": inputBindings.Button4Down(); break;
		case "Joystick1Button15": inputBindings.Button1Down(); break;
		}
		
		// Same table as above, run on every frame a button is held.
		switch(pressedButton){
		case "Joystick1Button0": inputBindings.Button4Pressed(); break;
		case "Joystick1Button1": inputBindings.Button3Pressed(); break;
		case "Joystick1Button2": inputBindings.Button1Pressed(); break;
		case "Joystick1Button3": inputBindings.Button2Pressed(); break;
		case "Joystick1Button4": inputBindings.ButtonLBPressed(); break;
		case "Joystick1Button5": inputBindings.ButtonRBPressed(); break;
		case "Joystick1Button6": inputBindings.ButtonAPressed(); break;
		case "Joystick1Button7": inputBindings.ButtonBPressed(); break;
		case "Joystick1Button8": inputBindings.ButtonLTPressed(); break;
		case "Joystick1Button9": inputBindings.ButtonRTPressed(); break;
		case "Joystick1Button10": inputBindings.ButtonLBPressed(); break;
		case "Joystick1Button11": inputBindings.ButtonRBPressed(); break;
		case "Joystick1Button12": inputBindings.Button2Pressed(); break;
		case "Joystick1Button13": inputBindings.Button3Pressed(); break;
		case "Joystick1Button14": inputBindings.Button4Pressed(); break;
		case "Joystick1Button15": inputBindings.Button1Pressed(); break;
		}
		
		// Either axis beyond the threshold counts as moving, and the vector passed on carries both
		// raw values.
		if(axisInput[(int)EInput.LeftStickX] > leftStickDisableThreshold || axisInput[(int)EInput.LeftStickX] < -leftStickDisableThreshold || axisInput[(int)EInput.LeftStickY] > leftStickDisableThreshold || axisInput[(int)EInput.LeftStickY] < -leftStickDisableThreshold){
			if(leftStickMoving){
				inputBindings.LeftStickMove(new Vector2(axisInput[(int)EInput.LeftStickX], axisInput[(int)EInput.LeftStickY]));
			}
			else{
				inputBindings.LeftStickMoveStart(new Vector2(axisInput[(int)EInput.LeftStickX], axisInput[(int)EInput.LeftStickY]));
			}
			// Set after the call so that only the first frame outside the dead zone gets
			// MoveStart.
			leftStickMoving = true;
		}
		else if(leftStickMoving){
			inputBindings.LeftStickStop(new Vector2(axisInput[(int)EInput.LeftStickX], axisInput[(int)EInput.LeftStickY]));
			leftStickMoving = false;
			// Zeroed after Stop; Update overwrites them next frame, so until then this only
			// changes what OnGUI shows.
			axisInput[(int)EInput.LeftStickX] = 0;
			axisInput[(int)EInput.LeftStickY] = 0;
		}
		
		// The right stick uses its own, larger threshold, 0.1 by default.
		if(axisInput[(int)EInput.RightStickX] > rightStickDisableThreshold || axisInput[(int)EInput.RightStickX] < -rightStickDisableThreshold || axisInput[(int)EInput.RightStickY] > rightStickDisableThreshold || axisInput[(int)EInput.RightStickY] < -rightStickDisableThreshold){
			if(rightStickMoving){
				inputBindings.RightStickMove(new Vector2(axisInput[(int)EInput.RightStickX], axisInput[(int)EInput.RightStickY]));
			}
			else{
				inputBindings.RightStickMoveStart(new Vector2(axisInput[(int)EInput.RightStickX], axisInput[(int)EInput.RightStickY]));
			}
			rightStickMoving = true;
		}
		else if(rightStickMoving){
			inputBindings.RightStickStop(new Vector2(axisInput[(int)EInput.RightStickX], axisInput[(int)EInput.RightStickY]));
			rightStickMoving = false;
			axisInput[(int)EInput.RightStickX] = 0;
			axisInput[(int)EInput.RightStickY] = 0;
		}
		
		// The D-pad has no dead zone: any nonzero reading, even 0.01, counts as pressed.
		if(axisInput[(int)EInput.DpadX] != 0 || axisInput[(int)EInput.DpadY] != 0){
			if(dPadMoving){
				inputBindings.DpadArrowPressed(new Vector2(axisInput[(int)EInput.DpadX], axisInput[(int)EInput.DpadY]));
			}
			else{
				inputBindings.DpadArrowDown(new Vector2(axisInput[(int)EInput.DpadX], axisInput[(int)EInput.DpadY]));
			}
			dPadMoving = true;
		}
		else if(dPadMoving){
			inputBindings.DPadReturn(new Vector2(axisInput[(int)EInput.DpadX], axisInput[(int)EInput.DpadY]));
			dPadMoving = false;
		}
	}

	void OnGUI () {
		if(showDebugGUI){
			// Seven 250x40 boxes are stacked 50 pixels apart down the left edge of the screen.
			GUI.TextArea(new Rect(0, 0, 250, 40), "Pressed Button : " + pressedButton);
			GUI.TextArea(new Rect(0, 50, 250, 40), "Axis 1 : " + axisInput[(int)EInput.LeftStickX]);
			GUI.TextArea(new Rect(0, 100, 250, 40), "Axis 2 : " + axisInput[(int)EInput.LeftStickY]);
			GUI.TextArea(new Rect(0, 150, 250, 40), "Axis 3 : " + axisInput[(int)EInput.RightStickX]);
			GUI.TextArea(new Rect(0, 200, 250, 40), "Axis 4 : " + axisInput[(int)EInput.RightStickY]);
			GUI.TextArea(new Rect(0, 250, 250, 40), "Axis 5 : " + axisInput[(int)EInput.DpadX]);
			GUI.TextArea(new Rect(0, 300, 250, 40), "Axis 6 : " + axisInput[(int)EInput.DpadY]);
		}
	}
}
