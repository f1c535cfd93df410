/*
 * Gold pickup. When a collider on a player layer enters the trigger, addGold maps the chosen
 * GoldValue to an amount, reports a PickupGold mission event, credits the gold as collected and
 * plays the capped gold sound. collectCoin then notifies a parent RandomSpawner and destroys the
 * pickup.
 */
using UnityEngine;

public class GoldScript : MonoBehaviour {
	public enum GoldValue
	{
		value10,
		value20,
		value50,
		value100
	}
	
	public GoldValue value;

	private void Start()
	{
	}
	
	public void addGold()
	{
		// Stays 0 only if value holds none of the four members, such as an out-of-range cast.
		int goldValue = 0;

		switch (value)
		{
			case GoldValue.value10:
				goldValue = 10;
				break;
			case GoldValue.value20:
				goldValue = 20;
				break;
			case GoldValue.value50:
				goldValue = 50;
				break;
			case GoldValue.value100:
				goldValue = 100;
				break;

		}

		// With an active level the mission event is scoped to that level; otherwise the overload
		// without a level is called.
		if( Levels.Instance.isLevelActive )
		{
			MissionController.Instance.callCustomMissions(Levels.Instance.getActiveLevel(),"PickupGold");
		}
		else
		{
			MissionController.Instance.callCustomMissions("PickupGold");
		}	
		
		GameplayResources.Instance.addGold(goldValue, PrefsKeysMain.ResourcesSource.Collected);

		// Uses SoundManager's instance volume and pitch, and plays at the world origin rather than
		// at the pickup.
		SoundManager.PlayCappedSFX
		(
			GAMESounds.goldSound,
			GAMESounds.CAPPED_ID,
			SoundManager.Instance.volumeSFX,
			SoundManager.Instance.pitchSFX,
			new Vector3()
		);
	}
	
	private void collectCoin()
	{
		addGold();
		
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
		
		if( ((1 << colLayer) & GameplayResources.Instance.playerLayer.value) != 0 )
		{		
			collectCoin();
		}
	}
}
