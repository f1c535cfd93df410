/*
 * Rolls once on start for how many gems to place, caps that count in the GoatMapFree scene by the
 * saved gem count, and instantiates each gem at a different spawn point.
 */
using UnityEngine;
using System.Collections.Generic;

public class GemSpawner : MonoBehaviour {

	public Object gemObject;
	public List<Transform> spawnPoints;
	
	public float spawnProbability = 0.8f;
	public float spawn2Probability = 0.17f;
	public float spawn3Probability = 0.05f;
	
	private void Start()
	{
		float ran = Random.value;
		
		int numberOfGems = 0;
		
		// One roll is checked from the highest count down: with the defaults, 0.03 gives 3, 0.10
		// gives 2, 0.5 gives 1 and 0.9 gives none.
		if(ran < spawn3Probability)
			numberOfGems = 3;
		else if(ran < spawn2Probability)
			numberOfGems = 2;
		else if(ran < spawnProbability)
			numberOfGems = 1;
		

		if( Application.loadedLevelName == "GoatMapFree" )
		{
			const int maxGemsForSpawn = 20;
			const int minGemsForReducedSpawn = 9;

			// With no saved count the default of 100 exceeds 20, so nothing spawns. From 9 to 20,
			// one gem spawns only when ran times 4 is below spawnProbability, which is ran below
			// 0.2 by default. Below 9 the normal roll stands.
			int gems = PlayerPrefs.GetInt( "GEMS", 100 );
			if( gems > maxGemsForSpawn )
				return;
			
			if( gems >= minGemsForReducedSpawn )
			{
				int reducedSpawnProbabilityDenominator = 4;
				if( ran * reducedSpawnProbabilityDenominator < spawnProbability )
					numberOfGems = 1;
				else
					return;
			}	
		}

		
		if(numberOfGems == 0)
			return;
		
		while(numberOfGems > 0 && spawnPoints.Count > 0)
		{
			// A random point is taken while more points than gems remain, then points are taken
			// from the front. Used points are removed, so each point gets at most one gem.
			if(spawnPoints.Count > numberOfGems)
			{
				int indexToSpawn = Random.Range(0, spawnPoints.Count);
				spawnGemInPosition(spawnPoints[indexToSpawn].position);
				
				spawnPoints.RemoveAt(indexToSpawn);
				numberOfGems--;
			}
			else
			{
				spawnGemInPosition(spawnPoints[0].position);
				spawnPoints.RemoveAt(0);
				numberOfGems--;
			}
		}
	}
	
	private void spawnGemInPosition(Vector3 gemPosition)
	{
		GameObject gemGO = Instantiate(gemObject) as GameObject;
		gemGO.transform.position = gemPosition;
	}
}
