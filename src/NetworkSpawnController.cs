using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The match's spawn points. Each client places its own player, whose pose then reaches the others
/// through its PhotonView.
/// </summary>
public class NetworkSpawnController : MonoBehaviour {

	public List<Transform> spawnPoints;

	public Transform getRandomSpawnPoint()
	{
		return spawnPoints[Random.Range(0, spawnPoints.Count)];
	}

	/// <summary>
	/// Moves the local player to a random spawn point; stopPlayers also takes the speed it had.
	/// </summary>
	public void ResetPlayersToRandomSpawnPoints(bool stopPlayers)
	{
		if (NetworkPlayer.MyInstance == null)
		{
			return;
		}
		Transform player = NetworkPlayer.MyInstance.transform;
		Transform spawnPoint = getRandomSpawnPoint();
		player.position = spawnPoint.position;
		player.rotation = spawnPoint.rotation;
		if (stopPlayers && player.rigidbody != null)
		{
			player.rigidbody.velocity = Vector3.zero;
			player.rigidbody.angularVelocity = Vector3.zero;
		}
	}
}
