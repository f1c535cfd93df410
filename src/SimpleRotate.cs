using UnityEngine;

/// <summary>
/// Turns its object continuously about an axis, at a speed in degrees per second.
/// </summary>
public class SimpleRotate : MonoBehaviour {
	public Vector3 axis = Vector3.forward;
	public float speed = 90f;

	void Update () {
		transform.Rotate(axis, speed * Time.deltaTime);
	}
}
