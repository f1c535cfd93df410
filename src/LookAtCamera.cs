/*
 * Each frame rotates the object so its forward axis points directly away from the camera named
 * 3rdPersonCamera.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
	new Transform transform;
	Transform cameraTransform;
	void Start ()
	{
		transform = base.transform;
		cameraTransform = GameObject.Find("3rdPersonCamera").transform;
	}
	
	void Update ()
	{
		transform.rotation = Quaternion.LookRotation(transform.position - cameraTransform.position);
	}
}
