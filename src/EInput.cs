/// <summary>
/// The controller's axes, in the order of the receiver's axis array ("Axis 1" to "Axis 6").
/// </summary>
public enum EInput {
	LeftStickX,
	LeftStickY,
	RightStickX,
	RightStickY,
	DpadX,
	DpadY
}
