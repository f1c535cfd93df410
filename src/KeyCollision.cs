/*
 * When a collider whose layer is in the mask enters the trigger, this adds one use to a spawner,
 * sends messages that pass this key as the argument, destroys the listed objects, activates the
 * key interaction and finally destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class KeyCollision : MonoBehaviour {
	public bool isActive = true;
	public LayerMask collisionMask;
	
	public bool tagRequired = false;
	public string tagIfRequired;
	
	public GameObject eventReceiver;
	public string methodName;
	
	public Interaction keyInteraction;
	
	public List<EventReceiverData> otherObjectsToCall;
	
	public RandomSpawner spawner;
	public List<GameObject> objectsToDestroyOnCollect;
	
	public void OnTriggerEnter(Collider col)
	{
		int collisionLayer = col.gameObject.layer;
		Transform parent = this.transform.parent;
		
		// This tests the layer's bit: a collider on layer 3 passes only if bit 8 (1 << 3) is set
		// in the mask.
		if((1 << collisionLayer & collisionMask.value) !=
		   0)
		{	
			// When no spawner was assigned, a RandomSpawner on the parent is used instead, if
			// there is one.
			if(spawner == null && parent != null)
			{
				spawner = parent.gameObject.GetComponent<RandomSpawner>();
			}
			
			if(spawner)
			{
				spawner.addUsedCount(1);
			}
			
			if(eventReceiver != null)
			{
				StaticHelpers.SendCustomMessage(eventReceiver,methodName,gameObject);
			}
			if(otherObjectsToCall != null)
			{
				int count = otherObjectsToCall.Count;
				for(int i=0;i<count;i++)
				{
					// Null entries are skipped, but the receiver inside an entry is passed on
					// unchecked.
					if(otherObjectsToCall[i] != null)
					{
						StaticHelpers.SendCustomMessage(otherObjectsToCall[i].receiver,otherObjectsToCall[i].method, gameObject);
					}
				}
			}
			
			if(objectsToDestroyOnCollect != null && objectsToDestroyOnCollect.Count > 0)
			{
				
				for(int i=0;i<objectsToDestroyOnCollect.Count;i++)
				{
					if(objectsToDestroyOnCollect[i] != null)
					{
						GameObject.Destroy(objectsToDestroyOnCollect[i]);
					}
				}
			}
			
			if(keyInteraction != null)
			{
				keyInteraction.activateInteraction();
			}
				
			// Destroy is deferred to the end of the frame, so every call above runs while this
			// object is still alive.
			GameObject.Destroy(gameObject);
		}
	}
}
