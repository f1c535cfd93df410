using UnityEngine;

/// <summary>
/// Turns the object about an axis at a steady speed, in degrees per second of game time.
/// </summary>
public class SimpleRotate : MonoBehaviour {

	public Vector3 axis = new Vector3(0f, 1f, 0f);
	public float speed = 90f;

	void Update()
	{
		transform.Rotate(axis, speed * Time.deltaTime);
	}
}
