/*
 * Collects a gem when a collider on a player layer enters its trigger. It reports a PickupGem
 * mission event, adds gemValue gems as collected, tells a parent RandomSpawner that one item was
 * used, then destroys itself.
 */
using UnityEngine;

public class GemScript : MonoBehaviour {

	public int gemValue = 1;
	
	public void addGems() 
	{
		if( Levels.Instance.isLevelActive )
		{
			MissionController.Instance.callCustomMissions(Levels.Instance.getActiveLevel(),"PickupGem");
		}
		else
		{
			MissionController.Instance.callCustomMissions("PickupGem");
		}	
		
		GameplayResources.Instance.addGems(gemValue, PrefsKeysMain.ResourcesSource.Collected);
	}

	private void collectGem()
	{
		addGems();
		
		Transform spawnerTransform = this.transform.parent;
		
		if( spawnerTransform != null )
		{
			RandomSpawner spawner = spawnerTransform.gameObject.GetComponent<RandomSpawner>();
			if( spawner )
				spawner.addUsedCount(1);
		}
		
		Destroy( gameObject );
	}

	private void OnTriggerEnter(Collider col)
	{		
		int colLayer = col.gameObject.layer;
		
		// Layer mask test: layer 8 gives bit 256, so this passes only if the player mask has that
		// bit set.
		if( ((1 << colLayer) & GameplayResources.Instance.playerLayer.value) != 0 )
		{		
			collectGem();
		}
	}
}
