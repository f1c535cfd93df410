// Stand-in for EasyTouch's EasyJoystick (Hedgehog Team): the on-screen joystick keeps its settings; nothing is drawn; its moves (On_JoystickMove...) go by SendMessage to receiverGameObject when the start's "touch joystick" command moves it.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
	public Color areaColor = Color.white;
	public Color touchColor = Color.white;
	public float ZoneRadius;
	public float TouchSize;
	public Vector2 JoystickPositionOffset;
	public GameObject receiverGameObject;
}
