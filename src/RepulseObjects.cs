/*
 * While activated, affects rigidbodies on the masked layers that stay inside the trigger along
 * world Z, either adding a force toward -Z or setting the velocity along +Z, or both, depending on
 * the flags.
 */
using UnityEngine;

public class RepulseObjects : MonoBehaviour
{
	public bool shouldAddVelocity;
	public float velocityValueToSet;
	
	
	public bool shouldAddForce;
	public float force;
	
	public LayerMask affectedLayersMask;
	
	public bool activeOnStart;
	bool activated;

	void Start ()
	{
		if(activeOnStart)
		{
			activateCollisionHandling();
		}
	}
	
	public void activateCollisionHandling()
	{
		activated = true;
	}
	
	public void deactivateCollisionHandling()
	{
		activated = false;
	}
	
	public void OnTriggerStay(Collider other)
	{
		if(!activated)
		{
			return;
		}
		
		
		if(IsInLayerMask(other.gameObject))
		{
			Rigidbody r = other.rigidbody;
			if(r!=null)
			{
				if(shouldAddForce)
				{
					r.AddForce(- force*Vector3.forward);
				}
				if(shouldAddVelocity)
				{
					// This replaces the whole velocity, so any X and Y motion is zeroed on every
					// physics step.
					r.velocity = Vector3.forward * velocityValueToSet;
				}
			}
		}
		
	}

	bool IsInLayerMask(GameObject obj){
    	// A collider on layer 9 passes only if bit 512 is set in the mask.
    	return ((affectedLayersMask.value & (1 << obj.layer)) > 0);
 	}
}
