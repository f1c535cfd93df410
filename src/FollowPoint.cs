/*
 * Copies a target Transform's position and, optionally, its rotation onto this object every frame.
 * The lateUpdate flag picks whether the copy runs in LateUpdate or in Update, and only one of the
 * two does the work in any frame. The public Start/Stop methods flip the two follow flags, so
 * other objects can switch following on and off while it runs.
 */
using UnityEngine;
 
public class FollowPoint : MonoBehaviour 
{
	public Transform target;
	private Transform _transform;

	//Toggle-switchers to make the script more flexible
	public bool lateUpdate = true;
	public bool shouldFollowRotation;
	public bool shouldFollow = true;

	void Start () 
	{
		_transform = GetComponent<Transform>();
	}
 
	void LateUpdate () 
	{
		// When the flag is off, Update does the copy instead, so the target is never applied twice
		// in one frame.
		if (!lateUpdate) return;
		if (target)
		{
		  	// Position and rotation are gated separately, so an object can copy rotation alone.
		  	if (shouldFollow)
				transform.position = target.transform.position;
			if (shouldFollowRotation)
				transform.rotation = target.transform.rotation;
		}
	}
	
	void Update () {
		if (lateUpdate) return;
		if (target)
		{
		  	if (shouldFollow)
				transform.position = target.transform.position;
			if (shouldFollowRotation)
				transform.rotation = target.transform.rotation;
		}
	}
	
	public void StartFollowing () 
	{
		shouldFollow = true;
	}
	
	public void StopFollowing () 
	{
		shouldFollow = false;
	}
	
	public void StartRotating ()
	{
		shouldFollowRotation = true;
	}
	
	public void StopRotating () 
	{
		shouldFollowRotation = false;
	}
	
	/// <summary>
	/// Switches both position and rotation following on in one call.
	/// </summary>
	public void StartFollowingAll () 
	{
		StartFollowing();
		StartRotating();
	}
	
	public void StopFollowingAll ()
	{
		StopFollowing();
		StopRotating();
	}
}
