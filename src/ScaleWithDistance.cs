/*
 * Every 0.1 s, after a random start delay, sets a uniform scale that grows from the object's
 * initial x scale as the camera moves farther away.
 */
using UnityEngine;

public class ScaleWithDistance : MonoBehaviour {

	private const float REPEAT_RATE = 0.1f;
	private const float MAX_SIZE = 0.3f;
	private const float MAX_DISTANCE = 50.0f;
	private const float MIN_DISTANCE = 10.0f;
	private float minSize;
	
	private float currentScale;
	private float currentDistance;
	
	private Transform  _cameraTransform;
	
	private Transform _transform ;
	
	void Awake () 
	{
		_transform =  GetComponent<Transform>();
		_cameraTransform = GameObject.Find("3rdPersonCamera").transform;
	}
	
	void Start()
	{
		minSize = _transform.localScale.x;
		
		// The random delay of up to one second staggers the timed updates across instances.
		InvokeRepeating("changeScaleBasedOnDistance",Random.Range(0.0f,1.0f),REPEAT_RATE);
	}
	
	void changeScaleBasedOnDistance()
	{
		currentDistance = (_transform.position-_cameraTransform.position).magnitude;
		// With a starting scale of 0.1 at distance 30, (30-10)*(0.2/50) = 0.08, giving a scale of
		// 0.18; within 10 units the scale stays at its starting value.
		currentScale = minSize + Mathf.Clamp((currentDistance-MIN_DISTANCE)*((MAX_SIZE - minSize)/MAX_DISTANCE),0.0f,MAX_SIZE);
		
		_transform.localScale = Vector3.one * currentScale;
	}
}
