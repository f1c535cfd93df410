/*
 * Each frame turns the object toward the 3rdPersonCamera around the vertical axis only, and does
 * nothing if that camera wasn't found at Start.
 */
using UnityEngine;

public class LookAtCameraAdvanced : MonoBehaviour {

	Transform _transform;
	Transform cameraTransform;
	
	Vector3 lookAtPosition = new Vector3();
	
	void Start ()
	{
		_transform = transform;
		GameObject cameraForSearch = GameObject.Find("3rdPersonCamera");
		if(cameraForSearch!=null)
		{
			cameraTransform =  cameraForSearch.transform;
		}
	}
	
	void Update () {
		
		if(cameraTransform == null)
		{
			return;
		}
		lookAtPosition = cameraTransform.position;
		// Using the object's own height keeps the look direction horizontal.
		lookAtPosition.y = _transform.position.y;
		
		_transform.LookAt(lookAtPosition); 
	}
}
