using UnityEngine;

/// <summary>
/// Parent of the level's NPCs. Once the player's character is spawned, the NPCs' heads
/// (simpleLookat components below this object) follow it.
/// </summary>
public class NPCController : MonoBehaviour {

	Transform playerObject;

	public void setPlayerObject(Transform player)
	{
		playerObject = player;

		foreach (simpleLookat look in GetComponentsInChildren<simpleLookat>(true)) {
			look.target = playerObject;
		}
	}
}
