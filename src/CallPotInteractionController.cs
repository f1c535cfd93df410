/*
 * Relays bottle hit and crash sound requests to the assigned PotInteractionController, passing
 * this object's position as read at the moment of each call.
 */
using UnityEngine;

public class CallPotInteractionController : MonoBehaviour {
	
	private Transform _transform;
	
	public PotInteractionController potInteractionController;
	
	void Awake (){
		_transform = GetComponent<Transform>();
	}
	
	public void playSoundHitBottle (){
		potInteractionController.playSoundHitBottled(_transform.position);
	}
	
	public void playSoundCrashBottle (){
		potInteractionController.playSoundCrashBottle(_transform.position);
	}
}
