using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Places collectibles (gold, gems, keys, stuff) at random spawn points, as its own children. A
/// collectible reports its pickup through addUsedCount; once every placed one is used, a new
/// round is placed after respawnTime.
/// </summary>
public class RandomSpawner : MonoBehaviour {

	public List<Object> objectsToSpawn;
	public List<Transform> spawnPoints;
	public int spawnCount = 1;
	public float respawnTime = 30f;

	int spawnedCount;
	int usedCount;

	void Start()
	{
		spawn();
	}

	/// <summary>
	/// Each object goes to a free point, picked at random, so no point holds two.
	/// </summary>
	void spawn()
	{
		List<Transform> freePoints = new List<Transform>(spawnPoints);
		spawnedCount = 0;
		usedCount = 0;

		while (spawnedCount < spawnCount && freePoints.Count > 0 && objectsToSpawn.Count > 0)
		{
			int pointIndex = Random.Range(0, freePoints.Count);
			Object toSpawn = objectsToSpawn[Random.Range(0, objectsToSpawn.Count)];
			GameObject spawned = Instantiate(toSpawn, freePoints[pointIndex].position, freePoints[pointIndex].rotation) as GameObject;
			spawned.transform.parent = transform;
			freePoints.RemoveAt(pointIndex);
			spawnedCount++;
		}
	}

	public void addUsedCount(int count)
	{
		usedCount += count;

		if (spawnedCount > 0 && usedCount >= spawnedCount)
		{
			Invoke("spawn", respawnTime);
		}
	}
}
