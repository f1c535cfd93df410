/*
 * Door trigger that passes player entries and exits to the DoorController on its parent. It also
 * remembers whether its unlock popup has been shown, stored per pair of current level and target
 * level when saveDisplayInPrefs is set.
 */
using UnityEngine;

public class Doors : MonoBehaviour 
{	
	public LevelParams levelToOpen;
	
	public bool autoDisplayNextTime;
	public bool autoDisplayFirstTime = true;
	
	public bool hasBeenDisplayed;
	
	public bool saveDisplayInPrefs = true;
	
	private DoorController doorController;
	
	private void Start()
	{
		// Without a DoorController on the direct parent, both trigger handlers return at once and
		// the door does nothing.
		if ( doorController == null)
		{
			Transform parent = transform.parent;
			
			if ( parent != null)
			{
				DoorController con = parent.gameObject.GetComponent<DoorController>();

				if ( con )
				{
					doorController = con;	
				} 
			}
		}
		
		if ( saveDisplayInPrefs)	
			hasBeenDisplayed = PrefsKeys.getDoorDisplayed(Levels.Instance.getActiveLevelData().levelParams, levelToOpen);
	
	}
	
	public void saveDisplayed()
	{
		hasBeenDisplayed = true;
		
		if ( saveDisplayInPrefs )
		{
			PrefsKeys.setDoorDisplayed(Levels.Instance.getActiveLevelData().levelParams, levelToOpen, true);	
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (doorController == null)
			return;
			
		int layer = col.gameObject.layer;
		
		// Same layer bit test as the item triggers: the object's layer bit must be set in the
		// controller's playerLayer mask.
		if ( ((1<<layer) & doorController.playerLayer.value) != 0 )
		{
			doorController.doorsEntered(this);
		}
	} 
	
	void OnTriggerExit(Collider col)
	{
		if (doorController == null)
			return;
			
		int layer = col.gameObject.layer;
		
		if ( ((1<<layer) & doorController.playerLayer.value) != 0 )
		{
			doorController.doorsExit(this);
		}
	} 
}
