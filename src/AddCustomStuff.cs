/*
 * Grants a stuff reward when addStuff is called directly, or when a collider on a layer in
 * triggerMask enters this trigger while useTrigger is set. An instant grant first puts a hat,
 * glasses or collar on the live character through stuffInitializer and then writes the unlock
 * flags. A non-instant grant either writes the flags and selects the item, or passes the reward to
 * GameplayResources. After the grant, a RandomSpawner on the parent is told one spawn was used,
 * and an optional sound plays.
 */
using UnityEngine;

public class AddCustomStuff : MonoBehaviour {

	public RewardData rewardToGive;
	
	public bool isSelecting;
	public bool isInstant = true;
	public bool isUnlocking = true;
	
	public StuffInitializer stuffInitializer;
	
	public bool useTrigger;
	public bool destroyOnCollision;
	public LayerMask triggerMask;
	
	public bool playSound;
	public AnimationSoundSerialized sound;
	
	public void addStuff () {
	  
		// Non-stuff rewards return here, so for them no spawner count is added and no sound plays.
		if ( rewardToGive.type != RewardData.RewardType.Stuff)
		{
			return;		
		}
		
		if (isInstant)
		{
			if (stuffInitializer != null)
			{
				// Other stuff types, such as shoes, are not put on the character here but are
				// still unlocked below when isUnlocking is set.
				if ( rewardToGive.stuffType == PrefsKeys.StuffType.Hat)
				{
					stuffInitializer.initializeHat(rewardToGive.stuffIndex);
				}
				else if ( rewardToGive.stuffType == PrefsKeys.StuffType.Glasses)			
				{
					stuffInitializer.initializeGlasses(rewardToGive.stuffIndex);
				}
				else if ( rewardToGive.stuffType == PrefsKeys.StuffType.Collar)
				{
					stuffInitializer.initializeCollar(rewardToGive.stuffIndex);
				}
			
			}
			
			if( isUnlocking)
			{
				PrefsKeys.saveStuffKey(rewardToGive.stuffType, rewardToGive.stuffIndex, PrefsKeys.StuffKey.Unlocked, true);
				PrefsKeys.saveStuffKey(rewardToGive.stuffType, rewardToGive.stuffIndex, PrefsKeys.StuffKey.Visible, true);	
				
				if ( isSelecting )
					PrefsKeys.setSelectedStuff(rewardToGive.stuffType, rewardToGive.stuffIndex); 
			}
			
		}
		else
		{
			if( isUnlocking)
			{
				// Without isSelecting, the reward goes through GameplayResources instead of the
				// stuff keys being written directly.
				if ( isSelecting )
				{
					PrefsKeys.saveStuffKey(rewardToGive.stuffType, rewardToGive.stuffIndex, PrefsKeys.StuffKey.Unlocked, true);
					PrefsKeys.saveStuffKey(rewardToGive.stuffType, rewardToGive.stuffIndex, PrefsKeys.StuffKey.Visible, true);
					PrefsKeys.setSelectedStuff(rewardToGive.stuffType, rewardToGive.stuffIndex); 
				}
				else 
				{
					GameplayResources.Instance.addReward(rewardToGive, PrefsKeysMain.ResourcesSource.None, false, false);
				}
				// add a reward ( this object is not meant only for stuff)
			}
		}
		
		Transform parent = transform.parent;
	
		if ( parent != null)
		{
			RandomSpawner spawner = parent.GetComponent<RandomSpawner>();
			if ( spawner != null)
			{
				spawner.addUsedCount(1);	
			}
		}
		
		if ( playSound && sound != null )
		{
			CharacterSounds.playCustomSound(sound, gameObject.transform.position);			
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if ( !useTrigger )
			return;

		int layer = col.gameObject.layer;

		// A collider on layer 8 gives bit 1<<8 = 256, and the item is granted only if that bit is
		// set in triggerMask.
		if ( ((1<<layer) & triggerMask.value) != 0 )
		{
			addStuff();
				
			if ( destroyOnCollision )
			{
				Destroy(gameObject);
			}
		}
	} 
}
